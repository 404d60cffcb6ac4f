// Stand-in for the game server: where a new character is based, read from the galaxy data the client ships.
using System;
using System.Collections.Generic;
using System.IO;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace GameServer
{
    /// <summary>
    /// The space stations of the galaxy (GDBSolarSystemInfoList_*.asset under the config data
    /// folder, each the protobuf bytes of a List&lt;GDBSolarSystemInfo&gt;, as ClientGDBDataLoader
    /// reads them). A new character is based at the first station of its grand faction, or at the
    /// first station at all when its faction has none.
    /// </summary>
    public class GalaxyStartLocations
    {
        public const string ConfigDataFolder = "Assets/GameProject/RuntimeAssets/ConfigData_ABS";

        public struct StartLocation
        {
            public int SolarSystemId;
            public int SpaceStationId;
        }

        // Ordered by solar system id, then station id.
        private readonly List<KeyValuePair<GDBSpaceStationInfo, int>> m_stations = new List<KeyValuePair<GDBSpaceStationInfo, int>>();

        public int StationCount
        {
            get { return m_stations.Count; }
        }

        /// <summary>
        /// Reads every solar system list under dataRoot; a missing folder leaves no station.
        /// </summary>
        public static GalaxyStartLocations Load(string dataRoot, Action<string> log)
        {
            var galaxy = new GalaxyStartLocations();
            if (string.IsNullOrEmpty(dataRoot))
            {
                return galaxy;
            }
            var folder = Path.Combine(dataRoot, ConfigDataFolder);
            if (!Directory.Exists(folder))
            {
                return galaxy;
            }
            var systems = new List<GDBSolarSystemInfo>();
            foreach (var file in Directory.GetFiles(folder, "GDBSolarSystemInfoList_*.asset"))
            {
                systems.AddRange(ConfigDataFiles.ReadFile<GDBSolarSystemInfo>(file, "galaxy", log));
            }
            systems.Sort((a, b) => a.Id.CompareTo(b.Id));
            foreach (var system in systems)
            {
                if (system.SpaceStations == null)
                {
                    continue;
                }
                var stations = new List<GDBSpaceStationInfo>(system.SpaceStations);
                stations.Sort((a, b) => a.Id.CompareTo(b.Id));
                foreach (var station in stations)
                {
                    galaxy.m_stations.Add(new KeyValuePair<GDBSpaceStationInfo, int>(station, system.Id));
                }
            }
            return galaxy;
        }

        /// <summary>
        /// False when the galaxy has no station at all.
        /// </summary>
        public bool TryGetStartLocation(GrandFaction faction, out StartLocation location)
        {
            location = default(StartLocation);
            if (m_stations.Count == 0)
            {
                return false;
            }
            var found = m_stations[0];
            foreach (var pair in m_stations)
            {
                if (pair.Key.GrandFaction == faction)
                {
                    found = pair;
                    break;
                }
            }
            location.SolarSystemId = found.Value;
            location.SpaceStationId = found.Key.Id;
            return true;
        }
    }
}

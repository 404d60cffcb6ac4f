// Stand-in for the game server: the solar systems ships fly in, run by the game's own simulation (SimSolarSystemNs).
using System;
using System.Collections.Generic;
using System.IO;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.SimSolarSystemNs;

namespace GameServer
{
    /// <summary>
    /// One SimSolarSystem a solar system of the shipped galaxy, with its stations and star gates
    /// as the client builds them (their 3D and template rows by the galaxy's ids), and the ships
    /// in space. Time is counted in milliseconds from the galaxy's start, in frames of
    /// FrameSize.
    /// </summary>
    public partial class FlightGalaxy
    {
        public const uint FrameSize = 100;
        // The client's solar systems take object ids below this too.
        public const int MaxObjCount = 1048576;
        public const double WormholeGateSceneDistance = 30000;

        public class SolarSystem
        {
            public GDBSolarSystemInfo Info;
            // The starfield whose galaxy file holds it.
            public int StarfieldId;
            public SimSolarSystem Sim;
            // The station's and star gate's object ids by their galaxy ids.
            public readonly Dictionary<int, uint> StationObjIds = new Dictionary<int, uint>();
            public readonly Dictionary<int, uint> StarGateObjIds = new Dictionary<int, uint>();
            // What a ship in the system sees of its stations and gates.
            public readonly List<ProSpaceObjectEnterInfo> Celestials = new List<ProSpaceObjectEnterInfo>();
            // The global scenes in it: a wormhole gate scene for each of its wormhole gates.
            public readonly List<ProGlobalSceneInfo> GlobalScenes = new List<ProGlobalSceneInfo>();
            private uint m_lastObjId;

            public uint NextObjId()
            {
                return ++m_lastObjId;
            }
        }

        private readonly Dictionary<int, SolarSystem> m_systems = new Dictionary<int, SolarSystem>();
        private readonly Dictionary<int, ConfigDataSpaceShipInfo> m_shipInfos = new Dictionary<int, ConfigDataSpaceShipInfo>();
        private readonly Dictionary<int, ConfigDataSpaceShip3DInfo> m_ship3DInfos = new Dictionary<int, ConfigDataSpaceShip3DInfo>();
        private List<ConfigDataWormholeStarGroupInfo> m_wormholeStarGroups = new List<ConfigDataWormholeStarGroupInfo>();
        private readonly DateTime m_start;

        private FlightGalaxy(DateTime start)
        {
            m_start = start;
        }

        public static FlightGalaxy Load(string dataRoot, DateTime now, Action<string> log)
        {
            var galaxy = new FlightGalaxy(now);
            // The simulation logs through the game's common log, as the client sets it.
            if (CommonLogHelper.LogImp == null)
            {
                CommonLogHelper.LogImp = new EllaLio.ProjectX.PlayerContext.ClientCommonLog();
            }
            if (string.IsNullOrEmpty(dataRoot))
            {
                return galaxy;
            }
            var station3D = ById(ConfigDataFiles.ReadRows<ConfigDataSpaceStation3DInfo>(dataRoot, "ConfigDataSpaceStation3DInfo.asset", log), r => r.ID);
            var stationRes = ById(ConfigDataFiles.ReadRows<ConfigDataSpaceStationResInfo>(dataRoot, "ConfigDataSpaceStationResInfo.asset", log), r => r.ID);
            var gate3D = ById(ConfigDataFiles.ReadRows<ConfigDataStargate3DInfo>(dataRoot, "ConfigDataStargate3DInfo.asset", log), r => r.ID);
            var gateTemplates = ById(ConfigDataFiles.ReadRows<ConfigDataStarGateInfo>(dataRoot, "ConfigDataStarGateInfo.asset", log), r => r.ID);
            foreach (var row in ConfigDataFiles.ReadRows<ConfigDataSpaceShipInfo>(dataRoot, "ConfigDataSpaceShipInfo.asset", log))
            {
                galaxy.m_shipInfos[row.ID] = row;
            }
            foreach (var row in ConfigDataFiles.ReadRows<ConfigDataSpaceShip3DInfo>(dataRoot, "ConfigDataSpaceShip3DInfo.asset", log))
            {
                galaxy.m_ship3DInfos[row.ID] = row;
            }
            var wormholeGateScene = ConfigDataFiles.ReadRows<ConfigDataSceneInfo>(dataRoot, "ConfigDataSceneInfo.asset", log).Find(r => r.SceneType == SceneType.SceneType_WormholeGate);
            galaxy.m_wormholeStarGroups = ConfigDataFiles.ReadRows<ConfigDataWormholeStarGroupInfo>(dataRoot, "ConfigDataWormholeStarGroupInfo.asset", log);
            var folder = Path.Combine(dataRoot, GalaxyStartLocations.ConfigDataFolder);
            foreach (var file in Directory.GetFiles(folder, "GDBSolarSystemInfoList_*.asset"))
            {
                foreach (var info in ConfigDataFiles.ReadFile<GDBSolarSystemInfo>(file, "galaxy", log))
                {
                    // The galaxy's files are GDBSolarSystemInfoList_<starfield id>.
                    var system = new SolarSystem { Info = info, Sim = new SimSolarSystem(), StarfieldId = int.Parse(Path.GetFileNameWithoutExtension(file).Substring("GDBSolarSystemInfoList_".Length)) };
                    system.Sim.Initlize(info, MaxObjCount, FrameSize, 0, false);
                    foreach (var station in info.SpaceStations ?? new List<GDBSpaceStationInfo>())
                    {
                        var objId = system.NextObjId();
                        system.Sim.AddSpaceStation(station.Id, new SimSpaceStation(objId, station, Find(station3D, station.ResId), Find(stationRes, station.ResId)));
                        system.StationObjIds[station.Id] = objId;
                        system.Celestials.Add(new ProSpaceObjectEnterInfo { ObjectId = objId, GDBSolarSystemObjectId = station.Id, SpaceObjectType = (int)SpaceObjectType.SpaceObjectType_SpaceStation });
                    }
                    foreach (var gate in info.StarGates ?? new List<GDBStargateInfo>())
                    {
                        var objId = system.NextObjId();
                        system.Sim.AddStarGate(gate.Id, new SimStarGate(objId, gate, Find(gate3D, gate.ConfTempleteId), Find(gateTemplates, gate.ConfTempleteId)));
                        system.StarGateObjIds[gate.Id] = objId;
                        system.Celestials.Add(new ProSpaceObjectEnterInfo { ObjectId = objId, GDBSolarSystemObjectId = gate.Id, SpaceObjectType = (int)SpaceObjectType.SpaceObjectType_StarGate });
                    }
                    foreach (var wormhole in wormholeGateScene != null && info.SpaceStations != null && info.SpaceStations.Count > 0 ? info.WormholeGates : new List<GDBWormholeGateInfo>())
                    {
                        // The gate's scene lies beyond the first station, on the side away from the NPC ships.
                        var station = info.SpaceStations[0];
                        var objId = system.NextObjId();
                        var scene = new ProGlobalSceneInfo
                        {
                            ObjId = objId, SceneId = wormholeGateScene.ID, SceneInstanceId = objId, HasWormholeGate = true,
                            Location = new ProVectorDouble { X = station.LocationX, Y = station.LocationY, Z = station.LocationZ - WormholeGateSceneDistance * (system.GlobalScenes.Count + 1) },
                        };
                        scene.WormholeStarGroupId = galaxy.WormholeStarGroupId(wormhole);
                        scene.WormholeDestSolarSystemIdList.Add(wormhole.DestSolarSystemId);
                        system.GlobalScenes.Add(scene);
                    }
                    galaxy.m_systems[info.Id] = system;
                }
            }
            return galaxy;
        }

        /// <summary>
        /// A keeper at each wormhole gate scene of the system: an NPC ship of the first building
        /// monster row (NpcShipFunctionType FakeBuilding) at the scene's place, whose teleport
        /// interaction leads through the gate.
        /// </summary>
        private void AddWormholeGateKeepers(SolarSystem system, CombatConfig config, List<NpcShip> ships, Action<string> log)
        {
            var keeper = config.Monsters.Find(m => m.NpcShipFunctionType == NpcShipFunctionType.NpcShipFunctionType_FakeBuilding);
            foreach (var scene in keeper != null ? system.GlobalScenes.FindAll(g => g.HasWormholeGate) : new List<ProGlobalSceneInfo>())
            {
                var npc = AddNpcShip(system, config, keeper, new Dest.Math.Vector3D(scene.Location.X, scene.Location.Y, scene.Location.Z), ships, log);
                if (npc != null)
                {
                    npc.WormholeGateScene = scene;
                }
            }
        }

        /// <summary>
        /// The star group a wormhole gate leads into: the one whose entries hold its destination; 0 for none.
        /// </summary>
        public int WormholeStarGroupId(GDBWormholeGateInfo gate)
        {
            var group = m_wormholeStarGroups.Find(g => g.EntrySolarSystemIdListForFrigate.Contains(gate.DestSolarSystemId));
            return group != null ? group.ID : 0;
        }

        public IEnumerable<SolarSystem> SolarSystems
        {
            get { return m_systems.Values; }
        }

        public SolarSystem GetSolarSystem(int solarSystemId)
        {
            SolarSystem system;
            return m_systems.TryGetValue(solarSystemId, out system) ? system : null;
        }

        /// <summary>
        /// The galaxy's time now, as the solar systems count it.
        /// </summary>
        public uint CurrTime(DateTime now)
        {
            return (uint)Math.Max(0, (now - m_start).TotalMilliseconds);
        }

        public void Tick(DateTime now)
        {
            var time = CurrTime(now);
            foreach (var system in m_systems.Values)
            {
                system.Sim.Tick(time);
            }
        }

        /// <summary>
        /// A ship of this config put into the system as the pose request says (out of a station,
        /// out of a gate); null when the config or the object is unknown.
        /// </summary>
        public SimSpaceShip AddShip(SolarSystem system, int shipConfigId, ShipPoseRequest pose, ISimSpaceShipEventListener events)
        {
            ConfigDataSpaceShipInfo info;
            if (!m_shipInfos.TryGetValue(shipConfigId, out info))
            {
                return null;
            }
            var ship = new SimSpaceShip(system.NextObjId(), info, Find(m_ship3DInfos, shipConfigId),
                new SimSpaceShipInstanceInfo(Dest.Math.Vector3D.zero, Dest.Math.Quaternion.identity), pose,
                events, system.Sim, new ShipMovementParams(info));
            return system.Sim.AddSpaceObject(ship) ? ship : null;
        }

        public void RemoveShip(SolarSystem system, SimSpaceShip ship)
        {
            system.Sim.RemoveSpaceObject(ship);
        }

        private static Dictionary<int, T> ById<T>(List<T> rows, Func<T, int> id)
        {
            var map = new Dictionary<int, T>();
            foreach (var row in rows)
            {
                map[id(row)] = row;
            }
            return map;
        }

        private static T Find<T>(Dictionary<int, T> map, int id) where T : class
        {
            T row;
            return map.TryGetValue(id, out row) ? row : null;
        }

        /// <summary>
        /// What a ship's simulation tells its owner: the end of a move command, of the hold after
        /// leaving a station or gate, and of a jump, each as a line of the server's log.
        /// </summary>
        public class ShipEvents : ISimSpaceShipEventListener
        {
            private readonly Action<string> m_log;
            private readonly Action m_onMoveStateChanged;
            private readonly Action m_onJumpPrepareEnd;
            private readonly Action<SimSpaceShip.MoveCmd.CmdType> m_onMoveCmdComplete;

            /// <param name="onMoveStateChanged">Called where the ship's move state turns (a jump
            /// starts or ends, a move ends), so its owner can sync it.</param>
            /// <param name="onJumpPrepareEnd">Called once the ship is turned for its jump; the owner
            /// lets it jump (SimSpaceShip.ContinueJumping).</param>
            /// <param name="onMoveCmdComplete">Called with the command that has ended (a jump at its
            /// destination), where a navigation goes on from there.</param>
            public ShipEvents(Action<string> log, Action onMoveStateChanged, Action onJumpPrepareEnd, Action<SimSpaceShip.MoveCmd.CmdType> onMoveCmdComplete = null)
            {
                m_log = log;
                m_onMoveStateChanged = onMoveStateChanged;
                m_onJumpPrepareEnd = onJumpPrepareEnd;
                m_onMoveCmdComplete = onMoveCmdComplete;
            }

            public void OnMoveCmdComplete(SimSpaceShip.MoveCmd.CmdType cmdType, SimSpaceShip.MoveCmd moveCmd) { m_log("move " + cmdType + " complete"); m_onMoveStateChanged(); m_onMoveCmdComplete?.Invoke(cmdType); }
            public void OnStartJumpPrepare() { m_log("jump prepare"); }
            public void OnJumpPrepareEnd() { m_log("jump prepare end"); m_onJumpPrepareEnd(); }
            public void OnStartJumping(Dest.Math.Vector3D dest) { m_log("jumping to " + dest); m_onMoveStateChanged(); }
            public void OnEnterHighSpeedJumping() { m_log("high speed jumping"); }
            public void OnLeaveHighSpeedJumping() { m_log("jump end"); m_onMoveStateChanged(); }
            public void OnArroundTargetMovementModuleStartToCloseToTarget(double radius, uint targetObjId) { m_log(string.Format("closing to object {0} ({1:F0} m)", targetObjId, radius)); }
            public void OnArroundTargetMovementModuleStartToArroundToTarget(double radius, uint targetObjId) { m_log(string.Format("around object {0} ({1:F0} m)", targetObjId, radius)); }
            public void OnHoldMoveStateEnd() { m_log("hold end"); }
        }

        /// <summary>
        /// A ship's movement as its config gives it (no equipment fitted changes it here).
        /// </summary>
        private class ShipMovementParams : ISimMovemnetParamProvider
        {
            private readonly ConfigDataSpaceShipInfo m_info;

            public ShipMovementParams(ConfigDataSpaceShipInfo info)
            {
                m_info = info;
            }

            public double GetInertiaParam() { return m_info.MassInertiaParam; }
            public double GetMaxCruiseSpeed() { return m_info.CruiseSpeedMax; }
            public double GetDefaultMaxCruiseSpeed() { return m_info.CruiseSpeedMax; }
            public double GetJumpAccelerationParam() { return m_info.JumpAccelerateParam; }
            public double GetJumpMaxSpeed() { return m_info.JumpMaxSpeed; }
            public bool IsShipMoveDisabled() { return false; }
        }
    }
}

using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The solar system the player is in: the client's copy of it and the player's own ship in
    /// it, both null while the player is not in space.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        private ClientSolarSystem m_clientSolarSystem;
        private ClientSelfPlayerSpaceShip m_selfShip;

        public ClientSelfPlayerSpaceShip SelfShip
        {
            get { return m_selfShip; }
        }

        /// <summary>
        /// The solar system the character is in, as the character logic block holds it.
        /// </summary>
        public int CurrSolarSystemId
        {
            get { return m_lbCharacter.GetSolarSystemId(); }
        }

        public GDBSolarSystemInfo CurrSolarSystemInfo
        {
            get { return GDBDataLoader.GetGDBSolarSystemInfo(CurrSolarSystemId); }
        }

        public LogicBlockStarMapGuildOccupyClient GetLBStarMapGuildOccupy()
        {
            return m_lbStarMapGuildOccupy;
        }

        public LogicBlockCompInfectClient GetLBInfect()
        {
            return m_lbInfect;
        }

        /// <summary>
        /// The moon with this id among the current solar system's planets, or null.
        /// </summary>
        private GDBMoonInfo GetGDBMoonInfoById(int moonId)
        {
            GDBSolarSystemInfo solarSystemInfo = CurrSolarSystemInfo;
            if (solarSystemInfo == null || solarSystemInfo.Planets == null)
            {
                return null;
            }
            foreach (GDBPlanetInfo planet in solarSystemInfo.Planets)
            {
                if (planet.Moons == null)
                {
                    continue;
                }
                foreach (GDBMoonInfo moon in planet.Moons)
                {
                    if (moon.Id == moonId)
                    {
                        return moon;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The star gate with this id in the current solar system, or null.
        /// </summary>
        private GDBStargateInfo GetGDBStarGateInfoById(int starGateId)
        {
            GDBSolarSystemInfo solarSystemInfo = CurrSolarSystemInfo;
            if (solarSystemInfo == null || solarSystemInfo.StarGates == null)
            {
                return null;
            }
            return solarSystemInfo.StarGates.Find(starGate => starGate.Id == starGateId);
        }
    }
}

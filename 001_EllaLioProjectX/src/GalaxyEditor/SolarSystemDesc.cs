using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.GalaxyEditor
{
    /// <summary>
    /// Editor component for one solar system; its list fields hold the descs of the objects placed
    /// in it, and it is the parent that StarDesc, StargateDesc and SpaceStationDesc look up as
    /// their owner.
    /// </summary>
    public class SolarSystemDesc : GalaxyObjectDescBase
    {
        public StarDesc m_starDesc;

        public int TemplateID;

        /// <summary>
        /// Counter for child object ids; starts at zero, and it stays unique only if it is never
        /// lowered.
        /// </summary>
        public int m_currChildObjId = 0;

        public AsteroidBeltOrbitDesc m_asteroidBeltDesc;

        public string m_ownerStarGroupID;

        /// <summary>
        /// Change counter; being unsigned, it wraps to zero after uint.MaxValue instead of going
        /// negative.
        /// </summary>
        public uint m_stationChangedCnt = 0;

        /// <summary>
        /// Hide or Show in editor flag
        /// </summary>
        public bool m_isHide = false;
        /// <summary>
        /// BackToMotherShip
        /// </summary>
        public bool m_isBackToMotherShip = false;
        /// <summary>
        /// StargateDesc list
        /// </summary>
        public List<StargateDesc> m_stargateDescList = new List<StargateDesc>();
        /// <summary>
        /// current solarSystem PlanetDesc list
        /// </summary>
        public List<PlanetDesc> m_planetDescs = new List<PlanetDesc>();
        /// <summary>
        /// current solarSystem PlanetLikeBuildingDesc list
        /// </summary>
        public List<PlanetLikeBuildingDesc> m_planetLikeBuildingDescs = new List<PlanetLikeBuildingDesc>();
        /// <summary>
        /// current solarSystem SpaceStationDesc list
        /// </summary>
        public List<SpaceStationDesc> m_spaceStationDescs = new List<SpaceStationDesc>();
        /// <summary>
        /// current solarSystem SolarSystemSceneDesc list
        /// </summary>
        public List<SolarSystemSceneDesc> m_solarSystemScenes = new List<SolarSystemSceneDesc>();

        public bool m_changeBackToMotherShipOptition;

        /// <summary>
        /// current solarSystem GuildBuildingDesc list
        /// </summary>
        public List<GuildBuildingDesc> m_guildBuildingDescs = new List<GuildBuildingDesc>();

        public bool m_isCurrOccupyByNpcFollowCulture = true;

        public bool m_isCurrOccupyByNpc;

        /// <summary>
        /// Defaults to 1, the same default used by StarfieldDesc and StargroupDesc.
        /// </summary>
        public int m_solarsystemType = 1;
        public bool m_isInfectable = true;
        /// <summary>
        /// Hidden from the inspector; -1 means no name id has been assigned.
        /// </summary>
        [HideInInspector]
        public int m_nameId = -1;
    }
}

using System;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    /// <summary>
    /// A building the size of a planet. Its galaxy data carries no position, so it stays where
    /// SetLocation puts it (the origin until then).
    /// </summary>
    [Serializable]
    public class SimPlanetLikeBuilding : SimSpaceObject
    {
        public SimPlanetLikeBuilding(uint objId, GDBPlanetLikeBuildingInfo info) : base(objId)
        {
            m_confInfo = info;
            m_smoothLocation = Location;
        }

        public override float GetSpaceObjectRadiusMax()
        {
            return m_confInfo.Radius;
        }

        [NonSerialized]
        private GDBPlanetLikeBuildingInfo m_confInfo;
    }
}

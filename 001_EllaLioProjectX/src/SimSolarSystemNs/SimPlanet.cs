using System;
using EllaLio.ProjectX.Common;
using Dest.Math;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    /// <summary>
    /// A planet, fixed at the location its galaxy data gives it.
    /// </summary>
    [Serializable]
    public class SimPlanet : SimSpaceObject
    {
        public SimPlanet(uint objId, GDBPlanetInfo info) : base(objId)
        {
            m_confInfo = info;
            SetLocation(new Vector3D(info.LocationX, info.LocationY, info.LocationZ));
            // Planets do not move, so the smoothed location is the real one from the start.
            m_smoothLocation = Location;
        }

        public override float GetSpaceObjectRadiusMax()
        {
            return (float)m_confInfo.Radius;
        }

        [NonSerialized]
        private GDBPlanetInfo m_confInfo;
    }
}

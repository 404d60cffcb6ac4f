using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A guild flag ship in a solar system: a player ship that also has fuel and belongs to a
    /// solar system. Its weapons and middle slots come from its config, so of its fitting only
    /// the low slots are kept.
    /// </summary>
    [Serializable]
    public class SolarSystemFlagShipInstanceInfo : SolarSystemPlayerShipInstanceInfo
    {
        public int m_solarSystemId;
        public uint m_currFuel;
    }
}

using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The space signals found in one solar system, by signal type.
    /// </summary>
    [Serializable]
    public class SolarSystemSpaceSignalInfo
    {
        public int m_solarSystemId;
        public Dictionary<SignalType, SpaceSignalResultInfo> m_spaceSignalResultInfoMap = new Dictionary<SignalType, SpaceSignalResultInfo>();
    }
}

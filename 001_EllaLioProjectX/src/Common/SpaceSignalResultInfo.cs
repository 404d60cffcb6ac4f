using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The space signals of one type found in a solar system, valid until m_expiryTime.
    /// </summary>
    [Serializable]
    public class SpaceSignalResultInfo
    {
        public SignalType m_type;
        public DateTime m_expiryTime;
        public List<SignalInfo> m_infoList = new List<SignalInfo>();
    }
}

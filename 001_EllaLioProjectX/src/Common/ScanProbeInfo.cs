using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The probes of one type the player holds and when their cooldown started.
    /// </summary>
    [Serializable]
    public class ScanProbeInfo
    {
        public ScanProbeType m_type;
        public int m_currCount;
        public DateTime m_cdStartTime;
    }
}

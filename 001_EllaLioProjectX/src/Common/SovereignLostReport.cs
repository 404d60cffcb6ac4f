using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Report of a guild losing the sovereignty of a solar system, with what the loss cost.
    /// </summary>
    [Serializable]
    public class SovereignLostReport
    {
        public ulong m_instanceId;
        public int m_solarSystemId;
        public DateTime m_generateTime;
        public List<CostInfo> m_lostItemList = new List<CostInfo>();
    }
}

using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Report of a guild building lost in a solar system, with what its loss cost.
    /// </summary>
    [Serializable]
    public class BuildingLostReport
    {
        public ulong m_instanceId;
        public int m_solarSystemId;
        public GuildBuildingType m_buildType;
        public DateTime m_generateTime;
        public List<CostInfo> m_lostItemList = new List<CostInfo>();
    }
}

using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// This value type holds a List reference, so copies share the same destination list and an
    /// edit shows in both.
    /// </summary>
    [Serializable]
    public struct WormholeGateInfo
    {
        /// <summary>
        /// 脑波星域组Id
        /// </summary>
        public int m_wormholeStarGroupId;

        /// <summary>
        /// 目的扇区Id列表
        /// </summary>
        public List<int> m_destSolarSystemIdList;

        /// <summary>
        /// 时间戳
        /// </summary>
        public DateTime m_timeStamp;

        /// <summary>
        /// 是否为稀有的实例
        /// </summary>
        public bool m_isRareWormhole;
    }
}

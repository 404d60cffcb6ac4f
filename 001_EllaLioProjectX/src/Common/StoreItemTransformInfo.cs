using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Each entry maps one source index to one destination index, plus the instance id of the new
    /// item.
    /// </summary>
    [Serializable]
    public struct StoreItemTransformInfo
    {
        /// <summary>
        /// 原仓库位置
        /// </summary>
        public int m_fromIndex;

        /// <summary>
        /// 新仓库位置
        /// </summary>
        public int m_toIndex;

        /// <summary>
        /// 新仓库物品的实例id
        /// </summary>
        public ulong m_toInstanceId;
    }
}

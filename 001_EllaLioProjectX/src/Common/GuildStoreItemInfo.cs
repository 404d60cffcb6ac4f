/*
 * Guild storage items built on StoreItemInfo, with accessors for the count and slot index, plus a
 * list of them that carries a start index and a version.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class GuildStoreItemInfo : StoreItemInfo
    {
        public int GetItemCount()
        {
            return this.m_itemInfo.m_count;
        }

        public int GetItemIndex()
        {
            return this.m_index;
        }

        /// <summary>
        /// Resets config id, type and count but keeps m_index, so the entry still names its slot.
        /// </summary>
        public void ClearForDelete()
        {
            this.m_itemInfo.m_configId = 0;
            this.m_itemInfo.m_type = ConfigData.StoreItemType.StoreItemType_Max;
            this.m_itemInfo.m_count = 0;
        }
    }

    [Serializable]
    public class GuildStoreItemListInfo
    {
        public List<GuildStoreItemInfo> m_itemList;
        public int m_startIndex;

        public ushort m_version; // 版本号，仅用于判断数据是否已经过时

        public GuildStoreItemListInfo()
        {
            m_itemList = new List<GuildStoreItemInfo>();
        }
    }
}

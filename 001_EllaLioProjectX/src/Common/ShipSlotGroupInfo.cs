using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// What is fitted in one slot group of a hangar ship: the item's type and config id, where it
    /// sits in the store, and whether it is bound or frozen.
    /// </summary>
    [Serializable]
    public class ShipSlotGroupInfo
    {
        public StoreItemType m_itemType;
        public int m_configId;
        public bool m_itemIsBind;
        public int m_storeIndex;
        public bool m_itemIsFreezing;

        public ShipSlotGroupInfo()
        {
        }

        public ShipSlotGroupInfo(ShipSlotGroupInfo info)
        {
            m_itemType = info.m_itemType;
            m_configId = info.m_configId;
            m_itemIsBind = info.m_itemIsBind;
            m_storeIndex = info.m_storeIndex;
            m_itemIsFreezing = info.m_itemIsFreezing;
        }

        /// <summary>
        /// The slot holds the item kept at this store index.
        /// </summary>
        public ShipSlotGroupInfo(StoreItemInfo storeItem)
        {
            m_itemType = storeItem.m_itemInfo.m_type;
            m_configId = storeItem.m_itemInfo.m_configId;
            m_itemIsBind = storeItem.m_itemInfo.m_isBind;
            m_itemIsFreezing = storeItem.m_itemInfo.m_isFreezing;
            m_storeIndex = storeItem.m_index;
        }
    }
}

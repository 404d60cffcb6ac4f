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
    }
}

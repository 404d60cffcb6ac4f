using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Ammo kept in a store, with the store index and instance it sits in.
    /// </summary>
    [Serializable]
    public class AmmoStoreItemInfo
    {
        public StoreItemType m_ammoType;
        public int m_ammoConfigId;
        public int m_ammoCount;
        public int m_index;
        public ulong m_instanceId;
    }
}

using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The ammo loaded in one high slot. A slot with no count and no config id holds no AmmoInfo.
    /// </summary>
    [Serializable]
    public class AmmoInfo
    {
        public StoreItemType m_ammoType;
        public int m_ammoConfigId;
        public int m_ammoCount;

        public AmmoInfo()
        {
        }

        public AmmoInfo(AmmoInfo info)
        {
            m_ammoType = info.m_ammoType;
            m_ammoConfigId = info.m_ammoConfigId;
            m_ammoCount = info.m_ammoCount;
        }
    }
}

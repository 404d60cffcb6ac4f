using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Another player's ship in space, over the instance info its enter view gave: the client
    /// keeps the ship's fitting, hold, bufs and current values there and changes them as the
    /// server's notices come in. What only the owner's client knows (launch timers, wing ship,
    /// hate targets, auto fight) the view does not carry, so it reads as not set.
    /// </summary>
    [System.Serializable]
    public class InSpacePlayerShipDataContainerDefault : IInSpacePlayerShipDataContainer
    {
        protected SolarSystemPlayerShipInstanceInfo m_shipInstanceInfo;

        public InSpacePlayerShipDataContainerDefault()
        {
        }

        /// <summary>
        /// The info must be non-null; false when it is null.
        /// </summary>
        public bool Initialize(SolarSystemPlayerShipInstanceInfo info)
        {
            m_shipInstanceInfo = info;
            return info != null;
        }

        #region Implementation of IShipDataContainer

        public int GetShipConfId()
        {
            return m_shipInstanceInfo.m_shipConfId;
        }

        public string GetShipName()
        {
            return m_shipInstanceInfo.m_shipName;
        }

        public void UpdateShipName(string shipName)
        {
            m_shipInstanceInfo.m_shipName = shipName;
        }

        public string GetOwnerName()
        {
            return m_shipInstanceInfo.m_ownerPlayerName;
        }

        /// <summary>
        /// Current values are kept as whole numbers, as the instance info holds them.
        /// </summary>
        public void UpdateCurrEnergy(float energy)
        {
            m_shipInstanceInfo.m_energyCurr = (uint)energy;
        }

        public void UpdateCurrShield(float shield)
        {
            m_shipInstanceInfo.m_shieldCurr = (uint)shield;
        }

        public void UpdateCurrArmor(float armor)
        {
            m_shipInstanceInfo.m_armorCurr = (uint)armor;
        }

        public float GetCurrEnergy()
        {
            return m_shipInstanceInfo.m_energyCurr;
        }

        public float GetCurrShield()
        {
            return m_shipInstanceInfo.m_shieldCurr;
        }

        public float GetCurrArmor()
        {
            return m_shipInstanceInfo.m_armorCurr;
        }

        #endregion

        #region Implementation of ISpaceWeaponEquipDataContainer

        public virtual ShipSlotGroupInfo[] GetHighSoltGroupItemList()
        {
            return m_shipInstanceInfo.m_highSlotList;
        }

        public virtual AmmoInfo[] GetHighSoltAmmoList()
        {
            return m_shipInstanceInfo.m_highSlotAmmoList;
        }

        public virtual List<ShipSlotGroupInfo> GetMiddleSlotItemList()
        {
            return m_shipInstanceInfo.m_middleSlotList;
        }

        public List<ShipSlotGroupInfo> GetLowSlotItemList()
        {
            return m_shipInstanceInfo.m_lowSlotList;
        }

        /// <summary>
        /// Puts the hold item at storeItemIndex into the slot group; a negative index empties the
        /// group.
        /// </summary>
        public void UpdateSlotGroupInfo(ShipEquipSlotType slotType, int groupIndex, int storeItemIndex)
        {
            ShipSlotGroupInfo groupInfo = null;
            if (storeItemIndex >= 0 && storeItemIndex < m_shipInstanceInfo.m_shipStoreItemList.Count)
            {
                ShipStoreItemInfo item = m_shipInstanceInfo.m_shipStoreItemList[storeItemIndex];
                groupInfo = new ShipSlotGroupInfo
                {
                    m_configId = item.m_itemInfo.m_configId,
                    m_itemType = item.m_itemInfo.m_type,
                    m_itemIsBind = item.m_itemInfo.m_isBind,
                    m_itemIsFreezing = item.m_isFreezing,
                    m_storeIndex = storeItemIndex,
                };
            }
            switch (slotType)
            {
                case ShipEquipSlotType.ShipEquipSlotType_High:
                    m_shipInstanceInfo.m_highSlotList[groupIndex] = groupInfo;
                    break;
                case ShipEquipSlotType.ShipEquipSlotType_Middle:
                    SetListSlot(m_shipInstanceInfo.m_middleSlotList, groupIndex, groupInfo);
                    break;
                case ShipEquipSlotType.ShipEquipSlotType_Low:
                    SetListSlot(m_shipInstanceInfo.m_lowSlotList, groupIndex, groupInfo);
                    break;
            }
        }

        /// <summary>
        /// A count of 0 or less empties the high slot's ammo.
        /// </summary>
        public virtual void UpdateSlotGroupAmmoInfo(int groupIndex, StoreItemType ammoType, int ammoConfigId, int ammoCount)
        {
            if (ammoCount <= 0)
            {
                m_shipInstanceInfo.m_highSlotAmmoList[groupIndex] = null;
                return;
            }
            m_shipInstanceInfo.m_highSlotAmmoList[groupIndex] = new AmmoInfo
            {
                m_ammoType = ammoType,
                m_ammoConfigId = ammoConfigId,
                m_ammoCount = ammoCount,
            };
        }

        private static void SetListSlot(List<ShipSlotGroupInfo> slotList, int groupIndex, ShipSlotGroupInfo groupInfo)
        {
            while (slotList.Count <= groupIndex)
            {
                slotList.Add(null);
            }
            slotList[groupIndex] = groupInfo;
        }

        #endregion

        #region Implementation of IShipItemStoreDataContainer

        public List<ShipStoreItemInfo> GetShipStoreItemList()
        {
            return m_shipInstanceInfo.m_shipStoreItemList;
        }

        /// <summary>
        /// A count of 0 or less takes the item out of the hold.
        /// </summary>
        public void UpdataShipStoreItem(ShipStoreItemInfo shipItemInfo, int count, bool isFreezing = false)
        {
            if (count <= 0)
            {
                RemoveShipStoreItem(shipItemInfo);
                return;
            }
            shipItemInfo.m_itemInfo.m_count = count;
            shipItemInfo.m_isFreezing = isFreezing;
        }

        public void AddShipStoreItem(ShipStoreItemInfo shipItemInfo)
        {
            m_shipInstanceInfo.m_shipStoreItemList.Add(shipItemInfo);
        }

        public void RemoveShipStoreItem(ShipStoreItemInfo shipItemInfo)
        {
            m_shipInstanceInfo.m_shipStoreItemList.Remove(shipItemInfo);
        }

        #endregion

        #region Implementation of IInSpaceShipDataContainer

        public List<int> GetStaticBufList()
        {
            return m_shipInstanceInfo.m_staticBufList;
        }

        /// <summary>
        /// A new list each call; the entries are the info's buf objects.
        /// </summary>
        public List<object> GetDynamicBufList()
        {
            var list = new List<object>();
            foreach (var buf in m_shipInstanceInfo.m_dynamicBufList)
            {
                list.Add(buf);
            }
            return list;
        }

        public void AddGuildSolarSystemBuf(List<int> bufList)
        {
            m_shipInstanceInfo.m_staticBufList.AddRange(bufList);
        }

        #endregion

        #region Implementation of IInSpacePlayerShipDataContainer

        public ulong GetInstanceId()
        {
            return m_shipInstanceInfo.m_instanceId;
        }

        public List<uint> GetHigSlotWeaponReadyForLaunchTime()
        {
            return new List<uint>();
        }

        public List<uint> GetEquipGroupReadyForLaunchTime()
        {
            return new List<uint>();
        }

        public float GetSuperWeaponEnergy()
        {
            return 0f;
        }

        public bool IsWingShipEnable()
        {
            return false;
        }

        public uint GetLastWingShipOpTime()
        {
            return 0;
        }

        public uint GetCurrWingShipObjId()
        {
            return 0;
        }

        public bool IsAutoFight()
        {
            return false;
        }

        public IEnumerable<KeyValuePair<uint, uint>> GetHateTagetInitInfoList()
        {
            return new List<KeyValuePair<uint, uint>>();
        }

        /// <summary>
        /// The hold as the view gave it, in a new list.
        /// </summary>
        public List<ShipStoreItemInfo> GetInSpaceShipStoreItemList()
        {
            return new List<ShipStoreItemInfo>(m_shipInstanceInfo.m_shipStoreItemList);
        }

        public ulong GetGuildFleetId()
        {
            return m_shipInstanceInfo.m_currGuildFleetId;
        }

        #endregion
    }
}

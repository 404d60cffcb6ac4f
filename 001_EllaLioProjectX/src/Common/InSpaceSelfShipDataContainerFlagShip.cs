/*
 * Supplies the in-space data for the player's own flag ship on top of the default container. Fuel
 * and solar system id are read from and written to the enter notification that the base class
 * holds in m_enterMsg. The high and middle slot contents are built from the flag ship's config,
 * not from stored items; GetConfRelativeData reaches that config in two lookups starting from the
 * ship config id that the base class returns. Energy, slot ammo updates and the ship store are
 * overridden so that they have no effect.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class InSpaceSelfShipDataContainerFlagShip : InSpaceSelfShipDataContainerDefault, IInSpaceFlagShipDataContainer
    {
        public InSpaceSelfShipDataContainerFlagShip()
        {
        }

        /// <summary>
        /// Hands both arguments to the base Initialize and returns its result, so success has the
        /// same meaning as in the default container.
        /// </summary>
        public bool Initialize(IStaticFlagShipDataContainer shipDC, SpaceEnterNtf enterMsg)
        {
            return base.Initialize(shipDC, enterMsg);
        }

        /// <summary>
        /// The cast to uint drops the fraction, so a fuel of 12.9 is stored as 12.
        /// </summary>
        public void UpdateCurrShipFuel(double fuel)
        {
            this.m_enterMsg.FlagShipInfo.FuelCurr = (uint)fuel;
        }

        /// <summary>
        /// Widens the stored uint, so this returns the whole number last written, for example 12.0
        /// after an update of 12.9.
        /// </summary>
        public double GetCurrShipFuel()
        {
            return this.m_enterMsg.FlagShipInfo.FuelCurr;
        }

        /// <summary>
        /// Looks up the ship config by id, then the flag ship data it names; returns null when the
        /// ship config id has no entry.
        /// </summary>
        public ConfigDataFlagShipRelativeData GetConfRelativeData()
        {
            ConfigDataSpaceShipInfo confSpaceShipInfo = ConfigDataLoader.GetConfigDataSpaceShipInfo(base.GetShipConfId());
            if (confSpaceShipInfo == null)
            {
                return null;
            }
            return ConfigDataLoader.GetConfigDataFlagShipRelativeData(confSpaceShipInfo.RelativeFlagShipDataId);
        }

        public int GetSolarSystemId()
        {
            return this.m_enterMsg.SolarySystemId;
        }

        public void SetSolarSystemId(int solarSystemId)
        {
            this.m_enterMsg.SolarySystemId = solarSystemId;
        }

        /// <summary>
        /// Position i of the result matches position i of HighSlotWeaponInfo. An id with no weapon
        /// config leaves null at that position, as do any of the three positions past the list's
        /// count; for example, the ids [a, b] with only a configured give [slot, null, null].
        /// </summary>
        public override ShipSlotGroupInfo[] GetHighSoltGroupItemList()
        {
            ShipSlotGroupInfo[] shipSlotGroupInfoArray = new ShipSlotGroupInfo[3];
            ConfigDataFlagShipRelativeData confRelativeData = this.GetConfRelativeData();
            for (int i = 0; i < confRelativeData.HighSlotWeaponInfo.Count; i++)
            {
                int key = confRelativeData.HighSlotWeaponInfo[i];
                if (ConfigDataLoader.GetConfigDataWeaponInfo(key) != null)
                {
                    shipSlotGroupInfoArray[i] = new ShipSlotGroupInfo();
                    shipSlotGroupInfoArray[i].m_configId = key;
                    // These slots are built from config, so they are neither bound nor freezing
                    // and are given a store index of -1.
                    shipSlotGroupInfoArray[i].m_itemIsBind = false;
                    shipSlotGroupInfoArray[i].m_itemIsFreezing = false;
                    shipSlotGroupInfoArray[i].m_itemType = StoreItemType.StoreItemType_Weapon;
                    shipSlotGroupInfoArray[i].m_storeIndex = -1;
                }
                else
                {
                    shipSlotGroupInfoArray[i] = null;
                }
            }
            return shipSlotGroupInfoArray;
        }

        /// <summary>
        /// Adds one entry for each MiddleSlotEquipInfo id, with null for an id that has no equip
        /// config, so the list's length and order match the config list.
        /// </summary>
        public override List<ShipSlotGroupInfo> GetMiddleSlotItemList()
        {
            List<ShipSlotGroupInfo> list = new List<ShipSlotGroupInfo>();
            ConfigDataFlagShipRelativeData confRelativeData = this.GetConfRelativeData();
            using (List<int>.Enumerator enumerator = confRelativeData.MiddleSlotEquipInfo.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    int current = enumerator.Current;
                    if (ConfigDataLoader.GetConfigDataShipEquipInfo(current) != null)
                    {
                        ShipSlotGroupInfo item = new ShipSlotGroupInfo();
                        item.m_configId = current;
                        item.m_itemIsBind = false;
                        item.m_itemIsFreezing = false;
                        item.m_itemType = StoreItemType.StoreItemType_Equip;
                        item.m_storeIndex = -1;
                        list.Add(item);
                    }
                    else
                    {
                        list.Add(null);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Follows the same positions as GetHighSoltGroupItemList. The ammo id comes through the
        /// weapon's FlagShipWeaponRelativeId, and the ammo type is derived from the weapon config.
        /// </summary>
        public override AmmoInfo[] GetHighSoltAmmoList()
        {
            AmmoInfo[] infoArray = new AmmoInfo[3];
            ConfigDataFlagShipRelativeData confRelativeData = this.GetConfRelativeData();
            for (int i = 0; i < confRelativeData.HighSlotWeaponInfo.Count; i++)
            {
                int key = confRelativeData.HighSlotWeaponInfo[i];
                ConfigDataWeaponInfo configDataWeaponInfo = ConfigDataLoader.GetConfigDataWeaponInfo(key);
                if (configDataWeaponInfo != null)
                {
                    ConfigDataFlagShipWeaponRelativeInfo configDataFlagShipWeaponRelativeInfo = ConfigDataLoader.GetConfigDataFlagShipWeaponRelativeInfo(configDataWeaponInfo.FlagShipWeaponRelativeId);
                    infoArray[i] = new AmmoInfo();
                    infoArray[i].m_ammoConfigId = configDataFlagShipWeaponRelativeInfo.AmmoId;
                    // The count is set to int.MaxValue.
                    infoArray[i].m_ammoCount = 0x7fffffff;
                    infoArray[i].m_ammoType = CommonLogicUtil.GetAmmoTypeByWeaponConfInfo(configDataWeaponInfo);
                }
                else
                {
                    infoArray[i] = null;
                }
            }
            return infoArray;
        }

        public override void UpdateSlotGroupAmmoInfo(int groupIndex, StoreItemType ammoType, int ammoConfigId, int ammoCount)
        {
        }

        /// <summary>
        /// The value passed in is ignored, and GetCurrEnergy returns 0 whatever was last passed
        /// here.
        /// </summary>
        public override void UpdateCurrEnergy(float energy)
        {
        }

        public override float GetCurrEnergy()
        {
            return 0f;
        }

        public override void UpdataShipStoreItem(ShipStoreItemInfo shipItemInfo, int count, bool isFreezing = false)
        {
        }

        public override void AddShipStoreItem(ShipStoreItemInfo shipItemInfo)
        {
        }

        public override void RemoveShipStoreItem(ShipStoreItemInfo shipItemInfo)
        {
        }
    }
}

/*
 * Presents a guild's static flagship through the ship data container interface. Hull data (name,
 * captain, shield, armor, state and ids) is read from and written to the
 * GuildStaticFlagShipInstanceInfo passed to Initialize. High-slot weapons, their ammo and
 * middle-slot equipment come from configuration through GetConfRelativeData, and each call builds
 * new result objects. Low slots are different: they hold guild item store indexes, which
 * GetLowSlotItemList resolves through the store container that Initialize also supplies.
 * Initialize must therefore run before GetLowSlotItemList.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        [Serializable]
        public partial class DataSectionGuildStaticFlagShipInfo : IStaticFlagShipDataContainerClient
        {
            /// <summary>
            /// Set only by Initialize; the constructor leaves it null.
            /// </summary>
            private IGuildItemStoreDataContainer m_itemStoreDC;
            /// <summary>
            /// Starts as an empty instance so the field is never null; Initialize replaces it with
            /// the ship's real data.
            /// </summary>
            public GuildStaticFlagShipInstanceInfo m_shipInfo;

            public DataSectionGuildStaticFlagShipInfo()
            {
                m_shipInfo = new GuildStaticFlagShipInstanceInfo();
            }

            public void Initialize(GuildStaticFlagShipInstanceInfo shipInfo, IGuildItemStoreDataContainer dc)
            {
                 m_shipInfo = shipInfo;
                 m_itemStoreDC = dc;
            }

            public int GetShipConfId()
            {
                return m_shipInfo.m_shipConfId;
            }

            public string GetShipName()
            {
                return m_shipInfo.m_shipName;
            }

            public void UpdateShipName(string shipName)
            {
                m_shipInfo.m_shipName = shipName;
            }

            public string GetOwnerName()
            {
                return m_shipInfo.m_captainInfo.m_name;
            }

            public void UpdateCurrEnergy(float energy)
            {
            }

            public void UpdateCurrShield(float shield)
            {
                // The cast to uint drops the fraction, so 123.9 is stored as 123.
                m_shipInfo.m_shieldCurr = (uint)shield;
            }

            public void UpdateCurrArmor(float armor)
            {
                // The armor value is truncated to uint in the same way as shield.
                m_shipInfo.m_armorCurr = (uint)armor;
            }

            public void UpdateShipState(ShipState state)
            {
                m_shipInfo.m_shipState = state;
            }

            public float GetCurrEnergy()
            {
                return 0;
            }

            public float GetCurrShield()
            {
                // Returns the stored uint, so any fraction dropped on update is already gone.
                return m_shipInfo.m_shieldCurr;
            }

            public float GetCurrArmor()
            {
                return m_shipInfo.m_armorCurr;
            }

            public ShipSlotGroupInfo[] GetHighSoltGroupItemList()
            {
                // Always has three entries. Entry i matches position i in the configured high-slot
                // list, and any position the loop does not reach stays null.
                var highSoltList = new ShipSlotGroupInfo[3];
                var confRelativeData = GetConfRelativeData();
                for (int i = 0; i < confRelativeData.HighSlotWeaponInfo.Count; i++)
                {
                    var weaponConfInfoId = confRelativeData.HighSlotWeaponInfo[i];
                    var weaponConfInfo =
                        Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(weaponConfInfoId);
                    //根据配置，如果位置上没有放置武器则为null
                    if (weaponConfInfo != null)
                    {
                        // Weapons placed by configuration are not store items, so m_storeIndex is
                        // -1 and they are marked neither bound nor freezing.
                        highSoltList[i] = new ShipSlotGroupInfo()
                        {
                            m_configId = weaponConfInfoId,
                            m_itemIsBind = false,
                            m_itemIsFreezing = false,
                            m_itemType = StoreItemType.StoreItemType_Weapon,
                            m_storeIndex = -1,
                        };
                    }
                    else
                    {
                        highSoltList[i] = null;
                    }
                }
                return highSoltList;
            }

            public AmmoInfo[] GetHighSoltAmmoList()
            {
                // Runs parallel to GetHighSoltGroupItemList: entry i describes the ammo for the
                // weapon at position i, and is null where that position has no weapon.
                var ammoInfoList = new AmmoInfo[3];

                var confRelativeData = GetConfRelativeData();
                for (int i = 0; i < confRelativeData.HighSlotWeaponInfo.Count; i++)
                {
                    var weaponConfInfoId = confRelativeData.HighSlotWeaponInfo[i];
                    var weaponConfInfo =
                        Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(weaponConfInfoId);
                    if (weaponConfInfo != null)
                    {
                        var confInfoRelativeInfo = Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataFlagShipWeaponRelativeInfo(weaponConfInfo.FlagShipWeaponRelativeId);
                        // The ammo id comes from the weapon's flagship relative config. The count
                        // is set to int.MaxValue, the largest value the field can hold.
                        ammoInfoList[i] = new AmmoInfo()
                        {
                            m_ammoConfigId = confInfoRelativeInfo.AmmoId,
                            m_ammoCount = int.MaxValue,
                            m_ammoType = Common.CommonLogicUtil.GetAmmoTypeByWeaponConfInfo(weaponConfInfo),
                        };
                    }
                    else
                    {
                        ammoInfoList[i] = null;
                    }
                }
                return ammoInfoList;
            }

            public List<ShipSlotGroupInfo> GetMiddleSlotItemList()
            {
                // Unlike the high-slot array, this list grows with the configured entries. It
                // keeps a null for each id that has no equipment config, so positions still line
                // up with the configuration.
                var middleSlotList = new List<ShipSlotGroupInfo>();
                var confRelativeData = GetConfRelativeData();
                foreach ( var middleSlotEquip in confRelativeData.MiddleSlotEquipInfo)
                {
                    var equipConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(middleSlotEquip);
                    if (equipConfInfo != null)
                    {
                        middleSlotList.Add(new ShipSlotGroupInfo()
                        {
                            m_configId = middleSlotEquip,
                            m_itemIsBind = false,
                            m_itemIsFreezing = false,
                            m_itemType = StoreItemType.StoreItemType_Equip,
                            m_storeIndex = -1,
                        });
                    }
                    else
                    {
                        middleSlotList.Add(null);
                    }
                }
                return middleSlotList;
            }

            public List<ShipSlotGroupInfo> GetLowSlotItemList()
            {
                var lowSlotList = new List<ShipSlotGroupInfo>();
                // Each value is a guild store index. A null is added wherever the store returns
                // nothing, so list positions stay equal to slot indexes.
                foreach(int storeItemIndex in m_shipInfo.m_moduleSlotList)
                {
                    var storeItemInfo = m_itemStoreDC.GetGuildStoreItemInfoByIndex(storeItemIndex);
                    if (storeItemInfo != null)
                    {
                        lowSlotList.Add(new ShipSlotGroupInfo(storeItemInfo));
                    }
                    else
                    {
                        lowSlotList.Add(null);
                    }
                }
                return lowSlotList;
            }

            public void UpdateSlotGroupInfo(ShipEquipSlotType slotType, int groupIndex,int storeItemIndex)
            {
                // Only low slots are stored per ship, because high and middle slots come from
                // configuration. Any other slot type is logged and ignored.
                if (slotType != ShipEquipSlotType.ShipEquipSlotType_Low)
                {
                    CommonLogHelper.LogImp.ErrorLog(false, "GuildStaticFlagShipDataSection.UpdateSlotGroupInfo failed, slotType only can be ShipEquipSlotType_Low");
                    return;
                }
                // Pads the list with -1 up to groupIndex so the assignment below stays in range.
                // For example, with 2 entries and groupIndex 4, indexes 2, 3 and 4 are added as
                // -1, then index 4 gets storeItemIndex.
                if (groupIndex >= m_shipInfo.m_moduleSlotList.Count)
                {
                    for(int i= m_shipInfo.m_moduleSlotList.Count;i<=groupIndex;i++)
                    {
                        m_shipInfo.m_moduleSlotList.Add(-1);
                    }
                }
                m_shipInfo.m_moduleSlotList[groupIndex] = storeItemIndex;
            }

            public void UpdateSlotGroupAmmoInfo(int groupIndex, StoreItemType ammoType, int ammoConfigId, int ammoCount)
            {
            }

            public List<ShipStoreItemInfo> GetShipStoreItemList()
            {
                return null;
            }

            public void UpdataShipStoreItem(ShipStoreItemInfo shipItemInfo, int count, bool isFreezing = false)
            {
            }

            public void AddShipStoreItem(ShipStoreItemInfo shipItemInfo)
            {
            }

            public void RemoveShipStoreItem(ShipStoreItemInfo shipItemInfo)
            {
            }

            public ulong GetInstanceId()
            {
                return m_shipInfo.m_instanceId;
            }

            public ShipState GetShipState()
            {
                return m_shipInfo.m_shipState;
            }

            public ShipDestroyState GetShipDestroyState()
            {
                return ShipDestroyState.None;
            }

            /// <summary>
            /// Returns the ship's own index in the store, read from the instance info; this is
            /// separate from the module slot indexes in m_moduleSlotList.
            /// </summary>
            public int GetShipStoreItemIndex()
            {
                return m_shipInfo.m_storeItemIndex;
            }
        }
    }
}

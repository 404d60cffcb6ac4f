/*
 * Keeps client-side copies of a player's recharge items, custom ship templates, hangar ships and
 * daily ship-salvage count as versioned data sections, plus a container that links hangar ship
 * sections to the item store. Sections are filled wholesale from server notifications or lists,
 * which also record the version through SetVersion. After that, getters and mutators work on the
 * in-memory lists. Hangar ship sections store slot and cargo contents as item-store indices and
 * resolve them through an item store container fetched in InitializeDC.
 * ShipHangarListDataContainerDefault.Initialize makes that call, and it must run before any slot
 * or store-item getter is used.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        private partial class DataSectionRechargeItem : DataSection, IRechargeItemDataContainerClient, IRechargeItemDataContainer
        {
            /// <summary>
            /// Converts every protocol entry to a RechargeItemInfo, then hands the list to
            /// RefreshAllData. That call replaces the whole section and narrows the version to
            /// ushort.
            /// </summary>
            public void InitDataDataSection(DSPlayerRechargeItemNtf ntf)
            {
                List<RechargeItemInfo> rechargeItemList = new List<RechargeItemInfo>();
                foreach (ProRechargeItem pro in ntf.RechargeItemList)
                {
                    rechargeItemList.Add(CommonLogicUtil.Convert2RechargeItem(pro));
                }
                this.RefreshAllData(rechargeItemList, (int)ntf.Version);
            }

            /// <summary>
            /// Returns the live backing list rather than a copy, so a caller that adds or removes
            /// entries changes the section itself.
            /// </summary>
            public List<RechargeItemInfo> GetRechargeItemList()
            {
                return this.m_rechargeItemList;
            }

            /// <summary>
            /// Linear search by m_id that returns the first match, or null when no item has that
            /// id.
            /// </summary>
            public RechargeItemInfo GetRechargeItem(int itemId)
            {
                foreach (RechargeItemInfo rechargeItemInfo in this.m_rechargeItemList)
                {
                    if (rechargeItemInfo.m_id == itemId)
                    {
                        return rechargeItemInfo;
                    }
                }
                return null;
            }

            /// <summary>
            /// Items whose id is already present are ignored without any signal, so the first entry
            /// with a given id is kept.
            /// </summary>
            public void AddRechargeItem(RechargeItemInfo item)
            {
                if (this.GetRechargeItem(item.m_id) != null)
                {
                    return;
                }
                this.m_rechargeItemList.Add(item);
            }

            /// <summary>
            /// Reports the version last stored by RefreshAllData or InitDataDataSection through the
            /// base section.
            /// </summary>
            public int GetRechargeItemListVersion()
            {
                return Version;
            }

            /// <summary>
            /// An unknown id is a no-op. Passing false lets a caller clear the bought flag again.
            /// </summary>
            public void SetRechargeItemBought(int itemId, bool isBought = true)
            {
                RechargeItemInfo rechargeItem = this.GetRechargeItem(itemId);
                if (rechargeItem == null)
                {
                    return;
                }
                rechargeItem.m_isBoughtBefore = isBought;
            }

            /// <summary>
            /// Sets the version, clears the list and then copies the entries, so the section never
            /// shares the caller's list object. The item objects themselves are still shared. If
            /// itemList is this section's own list, Clear empties it before the copy and the
            /// section ends up empty.
            /// </summary>
            public void RefreshAllData(List<RechargeItemInfo> itemList, int version)
            {
                base.SetVersion((ushort)version);
                this.m_rechargeItemList.Clear();
                foreach (RechargeItemInfo item in itemList)
                {
                    this.m_rechargeItemList.Add(item);
                }
            }
        }

        [Serializable]
        public class DataSectionShipCustomTemplateInfo : DataSection, IShipCustomTemplateDataContainer
        {
            /// <summary>
            /// Templates are kept so that list position equals m_index up to the first gap in
            /// indices, which AddTemplate relies on to find a free index.
            /// </summary>
            private readonly List<ShipCustomTemplateInfo> m_selfTemplateList;

            public DataSectionShipCustomTemplateInfo()
            {
                this.m_selfTemplateList = new List<ShipCustomTemplateInfo>();
            }

            /// <summary>
            /// Full replacement in the order the message gives. AddTemplate's gap search assumes
            /// that order is ascending by m_index.
            /// </summary>
            public void InitShipCustomTemplateInfo(DSShipCustomTemplateNtf msg)
            {
                base.SetVersion((ushort)msg.Version);
                this.m_selfTemplateList.Clear();
                foreach (ProShipCustomTemplateInfo pro in msg.TemplateList)
                {
                    this.m_selfTemplateList.Add(CommonLogicUtil.Convert2ShipCustomTemplateInfo(pro));
                }
            }

            public List<ShipCustomTemplateInfo> GetTemplateList()
            {
                return this.m_selfTemplateList;
            }

            /// <summary>
            /// Looks up by the template's m_index field, not by list position; the two differ once
            /// an index gap exists.
            /// </summary>
            public ShipCustomTemplateInfo GetTemplateByIndex(int index)
            {
                foreach (ShipCustomTemplateInfo shipCustomTemplateInfo in this.m_selfTemplateList)
                {
                    if (shipCustomTemplateInfo.m_index == index)
                    {
                        return shipCustomTemplateInfo;
                    }
                }
                return null;
            }

            /// <summary>
            /// Renames only the first template with that index; an unknown index changes nothing.
            /// </summary>
            public void UpdateTemplateName(int index, string name)
            {
                foreach (ShipCustomTemplateInfo shipCustomTemplateInfo in this.m_selfTemplateList)
                {
                    if (shipCustomTemplateInfo.m_index == index)
                    {
                        shipCustomTemplateInfo.m_name = name;
                        break;
                    }
                }
            }

            /// <summary>
            /// The break right after Remove is required, because continuing a foreach over a List
            /// after changing it throws InvalidOperationException. Removing a template leaves a gap
            /// in indices that the next AddTemplate fills.
            /// </summary>
            public void RemoveTemplate(int index)
            {
                foreach (ShipCustomTemplateInfo shipCustomTemplateInfo in this.m_selfTemplateList)
                {
                    if (shipCustomTemplateInfo.m_index == index)
                    {
                        this.m_selfTemplateList.Remove(shipCustomTemplateInfo);
                        break;
                    }
                }
            }

            /// <summary>
            /// Picks the lowest free index by finding the first position whose m_index differs from
            /// the position. For indices [0,1,3], position 2 holds 3, so newIndex is 2 and the list
            /// becomes [0,1,2,3]. For [0,1,2] there is no gap, so newIndex is 3. An empty list
            /// gives 0.
            /// </summary>
            public ShipCustomTemplateInfo AddTemplate(ShipCustomTemplateInfo info)
            {
                int newIndex = -1;
                for (int i = 0; i < this.m_selfTemplateList.Count; i++)
                {
                    if (this.m_selfTemplateList[i].m_index != i)
                    {
                        newIndex = i;
                        break;
                    }
                }
                if (newIndex == -1)
                {
                    newIndex = this.m_selfTemplateList.Count;
                }
                // A new object is built and returned instead of the argument, and any m_index
                // already on info is replaced by the allocated one.
                ShipCustomTemplateInfo shipCustomTemplateInfo = new ShipCustomTemplateInfo
                {
                    m_index = newIndex,
                    m_shipConfId = info.m_shipConfId,
                    m_name = info.m_name,
                    m_canBeDelete = info.m_canBeDelete
                };
                shipCustomTemplateInfo.m_highSlot.AddRange(info.m_highSlot);
                shipCustomTemplateInfo.m_middleSlot.AddRange(info.m_middleSlot);
                shipCustomTemplateInfo.m_lowSlot.AddRange(info.m_lowSlot);
                // Inserting at position newIndex keeps list position equal to m_index for every entry
                // before the gap, which the gap search depends on.
                this.m_selfTemplateList.Insert(newIndex, shipCustomTemplateInfo);
                return shipCustomTemplateInfo;
            }
        }

        [Serializable]
        public class DataSectionShipHangarInfo : DataSection, IStaticPlayerShipDataContainer, IShipDataContainer, ISpaceWeaponEquipDataContainer, IShipItemStoreDataContainer
        {
            /// <summary>
            /// Assigned only by InitializeDC; every slot and store-item getter below dereferences
            /// it.
            /// </summary>
            private IItemStoreDataContainer m_itemStoreDC;
            /// <summary>
            /// Position of this ship in the hangar, returned by GetShipHangarIndex.
            /// </summary>
            public int m_index;
            /// <summary>
            /// Ships flagged deleted are skipped by ShipHangarListDataContainerDefault.Initialize
            /// and so get no item store container.
            /// </summary>
            public bool m_deleted;
            /// <summary>
            /// Starts at -1 from the constructor until a caller sets it.
            /// </summary>
            public int m_storeItemIndex;
            public PlayerShipInstanceInfo m_shipInfo;
            /// <summary>
            /// Starts at DateTime.MinValue until a caller sets it.
            /// </summary>
            public DateTime m_unpackTime;

            public DataSectionShipHangarInfo()
            {
                this.m_storeItemIndex = -1;
                this.m_shipInfo = new PlayerShipInstanceInfo();
                this.m_unpackTime = DateTime.MinValue;
            }

            public void InitializeDC(ILBPlayerContextDCProvider provider)
            {
                this.m_itemStoreDC = provider.GetItemStoreDC();
            }

            public void UpdateSlotGroupAmmoInfo(int groupIndex, int ammoConfigId, int ammoCount)
            {
            }

            public int GetShipConfId()
            {
                return this.m_shipInfo.m_shipConfId;
            }

            public int GetConfId()
            {
                return this.m_shipInfo.m_shipConfId;
            }

            public string GetShipName()
            {
                return this.m_shipInfo.m_shipName;
            }

            public void UpdateShipName(string shipName)
            {
                this.m_shipInfo.m_shipName = shipName;
            }

            public string GetOwnerName()
            {
                return null;
            }

            public string GetOwnerGuildCodeName()
            {
                return null;
            }

            /// <summary>
            /// The float is truncated toward zero when stored as uint, so 12.9 becomes 12. The
            /// matching getters widen the stored uint back to float.
            /// </summary>
            public void UpdateCurrEnergy(float energy)
            {
                this.m_shipInfo.m_energyCurr = (uint)energy;
            }

            public void UpdateCurrShield(float shield)
            {
                this.m_shipInfo.m_shieldCurr = (uint)shield;
            }

            public void UpdateCurrArmor(float armor)
            {
                this.m_shipInfo.m_armorCurr = (uint)armor;
            }

            public float GetCurrEnergy()
            {
                return m_shipInfo.m_energyCurr;
            }

            public float GetCurrShield()
            {
                return m_shipInfo.m_shieldCurr;
            }

            public float GetCurrArmor()
            {
                return m_shipInfo.m_armorCurr;
            }

            /// <summary>
            /// Builds a fixed three-element array. An index of -1 and an index the store cannot
            /// resolve both leave that element null. For example, high slots [5,-1,9] with only
            /// index 5 in the store give [group for 5, null, null].
            /// </summary>
            public ShipSlotGroupInfo[] GetHighSoltGroupItemList()
            {
                ShipSlotGroupInfo[] array = new ShipSlotGroupInfo[3];
                for (int i = 0; i < this.m_shipInfo.m_highSlotList.Length; i++)
                {
                    int storeItemIndex = this.m_shipInfo.m_highSlotList[i];
                    if (storeItemIndex != -1)
                    {
                        StoreItemInfo storeItemInfoByIndex = this.m_itemStoreDC.GetStoreItemInfoByIndex(storeItemIndex);
                        if (storeItemInfoByIndex == null)
                        {
                            continue;
                        }
                        array[i] = new ShipSlotGroupInfo(storeItemInfoByIndex);
                    }
                    else
                    {
                        array[i] = null;
                    }
                }
                return array;
            }

            /// <summary>
            /// Each ammo entry is copied through the AmmoInfo copy constructor, so callers get new
            /// objects rather than the section's own.
            /// </summary>
            public AmmoInfo[] GetHighSoltAmmoList()
            {
                AmmoInfo[] array = new AmmoInfo[3];
                for (int i = 0; i < this.m_shipInfo.m_highSlotAmmoList.Length; i++)
                {
                    AmmoInfo ammoInfo = this.m_shipInfo.m_highSlotAmmoList[i];
                    if (ammoInfo != null)
                    {
                        array[i] = new AmmoInfo(ammoInfo);
                    }
                    else
                    {
                        array[i] = null;
                    }
                }
                return array;
            }

            /// <summary>
            /// Unlike the high slots there is no -1 check: every index, -1 included, is looked up
            /// in the store, and an unresolved one adds null. The result therefore has one element
            /// per middle slot and keeps slot positions.
            /// </summary>
            public List<ShipSlotGroupInfo> GetMiddleSlotItemList()
            {
                List<ShipSlotGroupInfo> middleSlotGroupList = new List<ShipSlotGroupInfo>();
                foreach (int storeItemIndex in this.m_shipInfo.m_middleSlotList)
                {
                    StoreItemInfo storeItemInfoByIndex = this.m_itemStoreDC.GetStoreItemInfoByIndex(storeItemIndex);
                    if (storeItemInfoByIndex != null)
                    {
                        middleSlotGroupList.Add(new ShipSlotGroupInfo(storeItemInfoByIndex));
                    }
                    else
                    {
                        middleSlotGroupList.Add(null);
                    }
                }
                return middleSlotGroupList;
            }

            /// <summary>
            /// Same mapping as the middle slots: one element per low slot, with null where the
            /// store returns nothing.
            /// </summary>
            public List<ShipSlotGroupInfo> GetLowSlotItemList()
            {
                List<ShipSlotGroupInfo> lowSlotGroupList = new List<ShipSlotGroupInfo>();
                foreach (int storeItemIndex in this.m_shipInfo.m_lowSlotList)
                {
                    StoreItemInfo storeItemInfoByIndex = this.m_itemStoreDC.GetStoreItemInfoByIndex(storeItemIndex);
                    if (storeItemInfoByIndex != null)
                    {
                        lowSlotGroupList.Add(new ShipSlotGroupInfo(storeItemInfoByIndex));
                    }
                    else
                    {
                        lowSlotGroupList.Add(null);
                    }
                }
                return lowSlotGroupList;
            }

            /// <summary>
            /// High slots are written straight into their array. Middle and low lists are first
            /// padded with -1 up to groupIndex. For example, a middle list of count 1 with
            /// groupIndex 3 gets -1 appended at positions 1, 2 and 3, and then position 3 is set.
            /// Slot types other than these three are ignored.
            /// </summary>
            public void UpdateSlotGroupInfo(ShipEquipSlotType slotType, int groupIndex, int storeItemIndex)
            {
                switch (slotType)
                {
                    case ShipEquipSlotType.ShipEquipSlotType_High:
                        this.m_shipInfo.m_highSlotList[groupIndex] = storeItemIndex;
                        break;
                    case ShipEquipSlotType.ShipEquipSlotType_Middle:
                        if (groupIndex >= this.m_shipInfo.m_middleSlotList.Count)
                        {
                            for (int i = this.m_shipInfo.m_middleSlotList.Count; i <= groupIndex; i++)
                            {
                                this.m_shipInfo.m_middleSlotList.Add(-1);
                            }
                        }
                        this.m_shipInfo.m_middleSlotList[groupIndex] = storeItemIndex;
                        break;
                    case ShipEquipSlotType.ShipEquipSlotType_Low:
                        if (groupIndex >= this.m_shipInfo.m_lowSlotList.Count)
                        {
                            for (int j = this.m_shipInfo.m_lowSlotList.Count; j <= groupIndex; j++)
                            {
                                this.m_shipInfo.m_lowSlotList.Add(-1);
                            }
                        }
                        this.m_shipInfo.m_lowSlotList[groupIndex] = storeItemIndex;
                        break;
                }
            }

            /// <summary>
            /// Creates the ammo entry on demand. When both count and config id end up 0, the entry
            /// is set back to null, so GetHighSoltAmmoList reports that group as empty.
            /// </summary>
            public void UpdateSlotGroupAmmoInfo(int groupIndex, StoreItemType ammoType, int ammoConfigId, int ammoCount)
            {
                AmmoInfo ammoInfo = this.m_shipInfo.m_highSlotAmmoList[groupIndex];
                if (ammoInfo == null)
                {
                    ammoInfo = new AmmoInfo();
                    this.m_shipInfo.m_highSlotAmmoList[groupIndex] = ammoInfo;
                }
                ammoInfo.m_ammoType = ammoType;
                ammoInfo.m_ammoConfigId = ammoConfigId;
                ammoInfo.m_ammoCount = ammoCount;
                if (ammoInfo.m_ammoCount == 0 && ammoInfo.m_ammoConfigId == 0)
                {
                    this.m_shipInfo.m_highSlotAmmoList[groupIndex] = null;
                }
            }

            /// <summary>
            /// Cargo indices the store cannot resolve are skipped, so the result can be shorter
            /// than m_storeItemList. m_isFreezing is true when bit value 16 is set in the store
            /// item's flag.
            /// </summary>
            public List<ShipStoreItemInfo> GetShipStoreItemList()
            {
                List<ShipStoreItemInfo> shipStoreItemList = new List<ShipStoreItemInfo>();
                foreach (int storeItemIndex in this.m_shipInfo.m_storeItemList)
                {
                    StoreItemInfo storeItemInfoByIndex = this.m_itemStoreDC.GetStoreItemInfoByIndex(storeItemIndex);
                    if (storeItemInfoByIndex == null)
                    {
                        continue;
                    }
                    shipStoreItemList.Add(new ShipStoreItemInfo
                    {
                        m_itemInfo = new ItemInfo(storeItemInfoByIndex.m_itemInfo),
                        m_storeIndex = storeItemInfoByIndex.m_index,
                        m_isFreezing = ((storeItemInfoByIndex.m_flag & 16U) > 0U)
                    });
                }
                return shipStoreItemList;
            }

            public void UpdataShipStoreItem(ShipStoreItemInfo itemInfo, int count, bool isFreezing = false)
            {
            }

            /// <summary>
            /// An index of -1 is ignored. Duplicates are not checked, so adding the same store
            /// index twice lists it twice.
            /// </summary>
            public void AddShipStoreItem(ShipStoreItemInfo itemInfo)
            {
                if (itemInfo.m_storeIndex != -1)
                {
                    this.m_shipInfo.m_storeItemList.Add(itemInfo.m_storeIndex);
                }
            }

            /// <summary>
            /// List.Remove deletes only the first occurrence, so a duplicated index needs one call
            /// per copy.
            /// </summary>
            public void RemoveShipStoreItem(ShipStoreItemInfo itemInfo)
            {
                if (itemInfo.m_storeIndex != -1)
                {
                    this.m_shipInfo.m_storeItemList.Remove(itemInfo.m_storeIndex);
                }
            }

            public ulong GetInstanceId()
            {
                return this.m_shipInfo.m_instanceId;
            }

            public ShipState GetShipState()
            {
                return this.m_shipInfo.m_state;
            }

            public ShipDestroyState GetShipDestroyState()
            {
                return this.m_shipInfo.m_destroyState;
            }

            public void UpdateShipState(ShipState state)
            {
                this.m_shipInfo.m_state = state;
            }

            public int GetShipStoreItemIndex()
            {
                return this.m_storeItemIndex;
            }

            public DateTime GetUnpackTime()
            {
                return this.m_unpackTime;
            }

            public bool IsDeleted()
            {
                return this.m_deleted;
            }

            public int GetShipHangarIndex()
            {
                return this.m_index;
            }

            public void UpdateShipDestroyState(ShipDestroyState state)
            {
                this.m_shipInfo.m_destroyState = state;
            }
        }

        /// <summary>
        /// Holds a single counter, loaded from the server notification and then adjusted locally by
        /// increment and clear.
        /// </summary>
        public class DataSectionShipSalvage : DataSection, IShipSalvageDataContainer
        {
            public DataSectionShipSalvage()
            {
            }

            /// <summary>
            /// Stores the count before recording the version; no other state is read from the
            /// notification.
            /// </summary>
            public void InitDataDataSection(DSShipSalvageNtf ntf)
            {
                this.m_usedDailyShipSalvageCount = ntf.UsedDailyShipSalvageCount;
                base.SetVersion((ushort)ntf.Version);
            }

            public int GetUsedDailyShipSalvageCount()
            {
                return this.m_usedDailyShipSalvageCount;
            }

            /// <summary>
            /// No upper bound is checked here; any daily limit has to be enforced by the caller.
            /// </summary>
            public void AddUsedDailyShipSalvageCount()
            {
                this.m_usedDailyShipSalvageCount++;
            }

            public void ClearUsedDailyShipSalvageCount()
            {
                this.m_usedDailyShipSalvageCount = 0;
            }

            private int m_usedDailyShipSalvageCount;
        }

        public partial class ShipHangarListDataContainerDefault : IShipHangarListDataContainer
        {
            public ShipHangarListDataContainerDefault()
            {
            }

            /// <summary>
            /// Keeps the caller's list object instead of copying it, so later changes to that list
            /// are visible here. Each non-null, non-deleted ship gets its item store container. The
            /// method returns true in every case.
            /// </summary>
            public bool Initialize(List<ProjectXPlayerContext.DataSectionShipHangarInfo> shipDataList, ILBPlayerContextDCProvider provider)
            {
                this.m_shipDataContainerList = shipDataList;
                this.m_playerContextDCProvider = provider;
                foreach (ProjectXPlayerContext.DataSectionShipHangarInfo dataSectionShipHangarInfo in this.m_shipDataContainerList)
                {
                    if (dataSectionShipHangarInfo != null && !dataSectionShipHangarInfo.m_deleted)
                    {
                        dataSectionShipHangarInfo.InitializeDC(provider);
                    }
                }
                return true;
            }

            protected List<ProjectXPlayerContext.DataSectionShipHangarInfo> m_shipDataContainerList;
            protected ILBPlayerContextDCProvider m_playerContextDCProvider;
        }
    }
}

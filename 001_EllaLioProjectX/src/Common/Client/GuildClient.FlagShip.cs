using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The guild's flagship hangars: the flagship component holds the logic, this piece creates
    /// it and hands the guild block's calls on to it. The guild is also the item store the
    /// component packs ships into and takes fuel from.
    /// </summary>
    public partial class GuildClient : IGuildCompItemStoreBase, IGuildItemStoreClient
    {
        private GuildCompFlagShipClient m_compFlagShip;
        // The hangars' unlocked slot count is a property of the hangar's solar system.
        private GuildCompPropertiesCalculaterClient m_compPropertiesCalculater;

        /// <summary>
        /// Runs from the constructor, once the data container is set.
        /// </summary>
        private void InitFlagShip()
        {
            m_compPropertiesCalculater = new GuildCompPropertiesCalculaterClient(this);
            m_compFlagShip = new GuildCompFlagShipClient(this);
            m_compPropertiesCalculater.PostInitlialize();
            m_compFlagShip.PostInitlialize();
        }

        public IGuildCompFlagShipBase GetCompFlagShip()
        {
            return m_compFlagShip;
        }

        IGuildCompPropertiesCalculaterBase IGuildCompOwnerBase.GetCompPropertiesCalculater()
        {
            return m_compPropertiesCalculater;
        }

        #region Hangars

        public IGuildFlagShipHangarDataContainer GetGuildFlagShipHangarById(ulong instanceId)
        {
            return m_compFlagShip.GetGuildFlagShipHangarById(instanceId);
        }

        public IGuildFlagShipHangarDataContainer GetGuildFlagShipHangarBySolarSystemId(int solarSystemId)
        {
            return m_compFlagShip.GetGuildFlagShipHangarBySolarSystemId(solarSystemId);
        }

        public List<IGuildFlagShipHangarDataContainer> GetAllFlagShipHangarList()
        {
            return m_compFlagShip.GetAllFlagShipHangarList();
        }

        public void AddOrUpdateGuildFlagShipHangarInfo(ProGuildFlagShipHangarDetailInfo shipHangarDetailInfo, string hangarLocker)
        {
            m_compFlagShip.AddOrUpdateGuildFlagShipHangarInfo(shipHangarDetailInfo, hangarLocker);
        }

        public bool IsHangarSlotUnlock(IGuildFlagShipHangarDataContainer shipHangarDC, int index)
        {
            return m_compFlagShip.IsHangarSlotUnlock(shipHangarDC, index);
        }

        public int GetHangarUnlockSlotCount(IGuildFlagShipHangarDataContainer shipHangarDC)
        {
            return m_compFlagShip.GetHangarUnlockSlotCount(shipHangarDC);
        }

        public RankType GetHangarSlotRankType(IGuildFlagShipHangarDataContainer shipHangarDC, int index)
        {
            return m_compFlagShip.GetHangarSlotRankType(shipHangarDC, index);
        }

        public void UpdateShipHangarLockMaster(string masterId)
        {
            m_compFlagShip.UpdateShipHangarLockMaster(masterId);
        }

        public string GetShipHangarLockMaster()
        {
            return m_compFlagShip.GetShipHangarLockMaster();
        }

        public List<IStaticFlagShipDataContainer> GetShipHangarFlagShipInstanceInfoList(ulong shipHangarInsId)
        {
            return m_compFlagShip.GetShipHangarFlagShipInstanceInfoList(shipHangarInsId);
        }

        #endregion

        #region Flagships

        public ILBStaticFlagShip GetStaticFlagShip(ulong shipHangarInsId, int slotIndex)
        {
            return m_compFlagShip.GetStaticFlagShip(shipHangarInsId, slotIndex);
        }

        public List<ILBStaticFlagShip> GetStaticFlagShipList(ulong shipHangarInsId)
        {
            return m_compFlagShip.GetStaticFlagShipList(shipHangarInsId);
        }

        public bool UnpackShipFromItemStore(ulong shipHangarInsId, ulong shipPackedItemInsId, int hangarIndex, ulong shipUnpackedItemInsId, int unpackedItemIndex, DateTime currTime)
        {
            return m_compFlagShip.UnpackShipFromItemStore(shipHangarInsId, shipPackedItemInsId, hangarIndex, shipUnpackedItemInsId, unpackedItemIndex, currTime);
        }

        public bool PackShipToItemStore(ulong shipHangarInsId, int hangarIndex, int resumeStoreItemIndex, ulong resumeItemInsId, List<StoreItemTransformInfo> resumedShipEquipInfoList, out LBStoreItem toItem)
        {
            return m_compFlagShip.PackShipToItemStore(shipHangarInsId, hangarIndex, resumeStoreItemIndex, resumeItemInsId, resumedShipEquipInfoList, out toItem);
        }

        public bool ChangeFlagShipFuel(ulong shipHangarInsId, int slotIndex, ulong fuelInstanceId, int fuelIndex, int fuelSupplementCount, out int errCode)
        {
            return m_compFlagShip.ChangeFlagShipFuel(shipHangarInsId, slotIndex, fuelInstanceId, fuelIndex, fuelSupplementCount, out errCode);
        }

        public void RegisterFlagShipDriver(ulong shipHangarInsId, int slotIndex, PlayerSimplestInfo driverInfo)
        {
            m_compFlagShip.RegisterFlagShipDriver(shipHangarInsId, slotIndex, driverInfo);
        }

        public void UnregisterFlagShipDriver(ulong shipHangarInsId, int slotIndex, string optGameUserId)
        {
            m_compFlagShip.UnregisterFlagShipDriver(shipHangarInsId, slotIndex, optGameUserId);
        }

        public PlayerSimplestInfo GetFlagShipDriverInfo(ulong shipHangarInsId, int slotIndex)
        {
            return m_compFlagShip.GetFlagShipDriverInfo(shipHangarInsId, slotIndex);
        }

        public void SetFlagShipCustomName(ulong shipHangarInsId, int slotIndex, string name)
        {
            m_compFlagShip.SetFlagShipCustomName(shipHangarInsId, slotIndex, name);
        }

        #endregion

        #region Flagship checks

        public bool CheckForGuildFlagShipHangarInfoReq(string gameUserId, int solarSystemId, out int errCode)
        {
            return m_compFlagShip.CheckForGuildFlagShipHangarInfoReq(gameUserId, solarSystemId, out errCode);
        }

        public bool CheckForGuildFlagShipHangarScanning(string gameUserId, out int errCode)
        {
            return m_compFlagShip.CheckForGuildFlagShipHangarScanning(gameUserId, out errCode);
        }

        public bool CheckForGuildFlagShipHangarLocking(string gameUserId, out int errCode)
        {
            return m_compFlagShip.CheckForGuildFlagShipHangarLocking(gameUserId, out errCode);
        }

        public bool CheckForGuildFlagShipHangarUnlocking(string gameUserId, out int errCode)
        {
            return m_compFlagShip.CheckForGuildFlagShipHangarUnlocking(gameUserId, out errCode);
        }

        public bool CheckForGuildFlagShipUnpack(string gameUserId, ulong shipHangarInsId, int hangarSlotIndex, ulong shipItemStoreInsId, out int errCode)
        {
            return m_compFlagShip.CheckForGuildFlagShipUnpack(gameUserId, shipHangarInsId, hangarSlotIndex, shipItemStoreInsId, out errCode);
        }

        public bool CheckForGuildFlagShipPack(string gameUserId, ulong shipHangarInsId, int hangarSlotIndex, DateTime currTime, out int errCode)
        {
            return m_compFlagShip.CheckForGuildFlagShipPack(gameUserId, shipHangarInsId, hangarSlotIndex, currTime, out errCode);
        }

        public bool CheckForGuildFlagShipAddModuleEquip(string gameUserId, ulong shipHangarInsId, int hangarSlotIndex, int equipSlotIndex, int equipItemStoreIndex, DateTime currTime, out int errCode)
        {
            return m_compFlagShip.CheckForGuildFlagShipAddModuleEquip(gameUserId, shipHangarInsId, hangarSlotIndex, equipSlotIndex, equipItemStoreIndex, currTime, out errCode);
        }

        public bool CheckForGuildFlagShipRemoveModuleEquip(string gameUserId, ulong shipHangarInsId, int hangarSlotIndex, int equipSlotIndex, DateTime currTime, out int errCode)
        {
            return m_compFlagShip.CheckForGuildFlagShipRemoveModuleEquip(gameUserId, shipHangarInsId, hangarSlotIndex, equipSlotIndex, currTime, out errCode);
        }

        public bool CheckForGuildFlagShipSupplementFuel(string gameUserId, ulong shipHangarInsId, int hangarSlotIndex, int supplementCount, int applySupplementCount, DateTime currTime, out int errCode)
        {
            return m_compFlagShip.CheckForGuildFlagShipSupplementFuel(gameUserId, shipHangarInsId, hangarSlotIndex, supplementCount, applySupplementCount, currTime, out errCode);
        }

        public bool CheckForGuildFlagShipCaptainRegister(string gameUserId, ulong shipHangarInsId, int hangarSlotIndex, DateTime currTime, List<int> drivingLicenseIdList, out int errCode)
        {
            return m_compFlagShip.CheckForGuildFlagShipCaptainRegister(gameUserId, shipHangarInsId, hangarSlotIndex, currTime, drivingLicenseIdList, out errCode);
        }

        public bool CheckForGuildFlagShipCaptainUnregister(string gameUserId, ulong shipHangarInsId, int hangarSlotIndex, DateTime currTime, out int errCode)
        {
            return m_compFlagShip.CheckForGuildFlagShipCaptainUnregister(gameUserId, shipHangarInsId, hangarSlotIndex, currTime, out errCode);
        }

        public bool CheckForGuildFlagShipRename(string gameUserId, ulong shipHangarInsId, int hangarSlotIndex, string name, DateTime currTime, out int errCode)
        {
            return m_compFlagShip.CheckForGuildFlagShipRename(gameUserId, shipHangarInsId, hangarSlotIndex, name, currTime, out errCode);
        }

        #endregion

        #region Item store operations

        // The store's slots are the container's; m_storeItemList holds one store item for each
        // slot, reading the slot's live record.

        IGuildCompItemStoreBase IGuildCompOwnerBase.GetCompItemStore()
        {
            return this;
        }

        /// <summary>
        /// The store item with that instance id; null when no live slot holds it.
        /// </summary>
        public LBStoreItem GetItemInfoByItemInsId(ulong instanceId)
        {
            return m_storeItemList.Find(item => IsLiveStoreItem(item) && item.GetInstanceId() == instanceId);
        }

        /// <summary>
        /// Marks the item's slot deleted; the slot stays and can take another item later. The log
        /// cause and location are the server's; the client keeps no item log.
        /// </summary>
        public void RemoveItemDirectly(LBStoreItem item, OperateLogItemChangeType operateLogCauseId = OperateLogItemChangeType.None, string operateLogLocation = null)
        {
            if (item == null)
            {
                return;
            }
            m_dc.UpdateGuildStoreItemInfo(item.GetStoreItemIndex(), true);
            item.ClearForDelete();
        }

        /// <summary>
        /// True when the live item in that slot is of the same kind (type, config id, bind) as
        /// comparedItemInfo, and has its instance id when comparedItemInfo names one.
        /// </summary>
        public bool IsGuildStoreItemMatched(int storeItemIndex, ItemInfo comparedItemInfo)
        {
            LBStoreItem item = GetItemInfoByIndex(storeItemIndex);
            if (item == null || comparedItemInfo == null)
            {
                return false;
            }
            if (item.GetItemType() != comparedItemInfo.m_type || item.GetConfId() != comparedItemInfo.m_configId || item.IsBind() != comparedItemInfo.m_isBind)
            {
                return false;
            }
            return comparedItemInfo.m_instanceId == 0 || item.GetInstanceId() == comparedItemInfo.m_instanceId;
        }

        /// <summary>
        /// Adds count to the live stack in that slot, or puts a new stack there when the slot is
        /// empty, deleted or not made yet.
        /// </summary>
        public bool AddItemInMSStoreAutoOverlay(int itemIndex, ulong instanceId, StoreItemType itemType, int itemConfigId, int count)
        {
            if (itemIndex < 0 || count < 0)
            {
                return false;
            }
            ItemInfo itemInfo = new ItemInfo
            {
                m_type = itemType,
                m_configId = itemConfigId,
                m_count = count,
                m_instanceId = instanceId
            };
            AddToStoreItemSlot(itemIndex, itemInfo, (uint)ItemSuspendReason.Invalid);
            return true;
        }

        /// <summary>
        /// Takes count from the live item in that slot; taking all of it, or a negative count,
        /// deletes the item. False when the slot holds no item or fewer than count.
        /// </summary>
        public bool RemoveGuildStoreItemByIndex(int index, int count)
        {
            LBStoreItem item = GetItemInfoByIndex(index);
            if (item == null)
            {
                return false;
            }
            int itemCount = item.GetItemCount();
            if (count < 0 || count == itemCount)
            {
                RemoveItemDirectly(item);
                return true;
            }
            if (count > itemCount)
            {
                return false;
            }
            m_dc.UpdateGuildStoreItemInfo(index, itemCount - count);
            return true;
        }

        /// <summary>
        /// Takes count items of that kind from the stacks in the store (suspended ones left out),
        /// one stack after the other; a negative count deletes them all. Nothing is taken when
        /// the stacks hold fewer than count together.
        /// </summary>
        public bool RemoveGuildStoreItemById(StoreItemType itemType, int itemId, int count)
        {
            List<LBStoreItem> stacks = new List<LBStoreItem>();
            int total = 0;
            foreach (LBStoreItem item in m_storeItemList)
            {
                if (item.IsInBaseStore() && item.GetItemCount() > 0 && item.GetItemType() == itemType && item.GetConfId() == itemId)
                {
                    stacks.Add(item);
                    total += item.GetItemCount();
                }
            }
            if (count >= 0 && total < count)
            {
                return false;
            }
            int left = count;
            foreach (LBStoreItem item in stacks)
            {
                if (count >= 0 && left == 0)
                {
                    break;
                }
                int itemCount = item.GetItemCount();
                if (count < 0 || left >= itemCount)
                {
                    RemoveItemDirectly(item);
                    left -= itemCount;
                }
                else
                {
                    m_dc.UpdateGuildStoreItemInfo(item.GetStoreItemIndex(), itemCount - left);
                    left = 0;
                }
            }
            return true;
        }

        /// <summary>
        /// Moves count of the item into the slot suspendedItemIndex as a suspended item (the
        /// reason is its flag; a freezing item stays freezing). to is the suspended item.
        /// </summary>
        public bool SuspendItem(LBStoreItem from, int count, ItemSuspendReason reason, int suspendedItemIndex, ulong instanceId, out LBStoreItem to)
        {
            uint flag = (from != null && from.IsFreezing() ? (uint)ItemSuspendReason.Freezing : 0u) | (uint)reason;
            return MoveItem(from, count, suspendedItemIndex, instanceId, flag, out to);
        }

        /// <summary>
        /// Moves count of a suspended item back into the store at resumedItemIndex; a freezing
        /// item keeps only its freezing flag. to is the resumed item.
        /// </summary>
        public bool ResumeItem(LBStoreItem from, int count, int resumedItemIndex, ulong instanceId, out LBStoreItem to)
        {
            uint flag = from != null && from.IsFreezing() ? (uint)ItemSuspendReason.Freezing : (uint)ItemSuspendReason.Invalid;
            return MoveItem(from, count, resumedItemIndex, instanceId, flag, out to);
        }

        /// <summary>
        /// Takes count from the item's slot and adds it to the slot toIndex: to the stack there
        /// when it is live, or as a new item with the given flag.
        /// </summary>
        private bool MoveItem(LBStoreItem from, int count, int toIndex, ulong instanceId, uint flag, out LBStoreItem to)
        {
            to = null;
            if (from == null || toIndex < 0)
            {
                return false;
            }
            // Read before the removal, which can delete the source.
            ItemInfo itemInfo = new ItemInfo
            {
                m_type = from.GetItemType(),
                m_configId = from.GetConfId(),
                m_isBind = from.IsBind(),
                m_count = count,
                m_instanceId = instanceId
            };
            if (!RemoveGuildStoreItemByIndex(from.GetStoreItemIndex(), count))
            {
                return false;
            }
            to = AddToStoreItemSlot(toIndex, itemInfo, flag);
            return true;
        }

        /// <summary>
        /// Adds the item's count to the live stack in that slot, or puts the item there (with the
        /// flag) when the slot is empty, deleted or not made yet; the slot's store item.
        /// </summary>
        private LBStoreItem AddToStoreItemSlot(int index, ItemInfo itemInfo, uint flag)
        {
            LBStoreItem item = GetStoreItemSlot(index);
            if (item != null && IsLiveStoreItem(item))
            {
                m_dc.UpdateGuildStoreItemInfo(index, item.GetItemCount() + itemInfo.m_count);
                return item;
            }
            return SetStoreItemSlot(index, itemInfo, flag);
        }

        /// <summary>
        /// The store item of that slot, deleted or not; null when the slot is not made yet.
        /// </summary>
        private LBStoreItem GetStoreItemSlot(int index)
        {
            return m_storeItemList.Find(item => item.GetStoreItemIndex() == index);
        }

        /// <summary>
        /// A store item that is there: not deleted and not empty.
        /// </summary>
        private static bool IsLiveStoreItem(LBStoreItem item)
        {
            return !item.IsDeleted() && item.GetItemCount() > 0;
        }

        /// <summary>
        /// Puts the item into that slot. Slots up to it that the container does not hold yet
        /// are made first (the ones before it stay deleted, empty ones).
        /// </summary>
        private LBStoreItem SetStoreItemSlot(int index, ItemInfo itemInfo, uint flag)
        {
            while (m_dc.GetGuildStoreItemInfoByIndex(index) == null)
            {
                GuildStoreItemInfo emptyInfo = m_dc.CreateEmptyGuildStoreItemInfo();
                if (emptyInfo.m_index != index)
                {
                    m_dc.UpdateGuildStoreItemInfo(emptyInfo.m_index, true);
                }
                m_storeItemList.Add(new LBStoreItemClient(emptyInfo));
            }
            m_dc.UpdateGuildStoreItemInfo(index, itemInfo, false, flag);
            GuildStoreItemInfo info = m_dc.GetGuildStoreItemInfoByIndex(index);
            LBStoreItem item = GetStoreItemSlot(index);
            if (item == null)
            {
                item = new LBStoreItemClient(info);
                m_storeItemList.Add(item);
            }
            else
            {
                // The slot's type and config id changed: the item reads its config again.
                item.Reinitlize(info);
            }
            return item;
        }

        #endregion
    }
}

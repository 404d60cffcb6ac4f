/*
 * Keeps an in-memory list of LBStoreItem wrappers over the item records held by the player's
 * item-store data container, and answers lookups and capacity checks against that list. Initialize
 * must run first to capture the player context, data container and instance-id allocator, and
 * PostInitialize then builds the list and computes used space. The Check methods only validate and
 * return error codes, while the Directly methods write through the data container without
 * validating. A write to an item that is not suspended marks the cached used size dirty, so
 * GetStoreSpaceUsed recomputes it lazily. Freezing-time expiry merges temporary items into base
 * items and reflags ship weapons and hidden ships.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public partial class LogicBlockItemStoreBase
    {
        protected ILBPlayerContext m_playerContext;
        protected IItemStoreDataContainer m_itemStoreDC;

        /// <summary>
        /// Called by AddNewItemDirectly only when the caller passes instanceId 0.
        /// </summary>
        protected Func<ulong> m_instanceIdAllocator;

        /// <summary>
        /// Cached sum of GetSelfOccupySize over items in the base store; read it through
        /// GetStoreSpaceUsed, not directly.
        /// </summary>
        protected ulong m_itemStoreCurrUsedSize;
        /// <summary>
        /// Set by the Directly write methods for non-suspended items and cleared when
        /// GetStoreSpaceUsed recomputes the size.
        /// </summary>
        protected bool m_itemStoreCurrUsedSizeDirty;

        /// <summary>
        /// Deleted entries stay in this list and are reused by FindFreeItemOrCreateEmpty.
        /// GetItemByIndex addresses list position, while CreateEmptyItemForIndex matches
        /// GetStoreItemIndex.
        /// </summary>
        protected List<LBStoreItem> m_itemList = new List<LBStoreItem>();

        //----------------------------------------------------------
        public virtual bool Initialize(ILBPlayerContext playerCtx)
        {
            // Everything else in this class reads these three fields, so this must run before
            // PostInitialize or any query.
            m_playerContext = playerCtx;
            m_itemStoreDC = playerCtx.GetItemStoreDC();
            m_instanceIdAllocator = playerCtx.GetInstanceIdAllocator();
            return true;
        }

        public virtual bool PostInitialize()
        {
            // The list must be filled before the size is summed, because CalcItemStoreCurrUsedSize
            // iterates m_itemList.
            InitStoreItemList();
            CalcItemStoreCurrUsedSize();
            return true;
        }

        //----------------------------------------------------------
        public ulong GetStoreSpaceMax()
        {
            // Capacity is read from config on every call rather than cached, so a changed constant
            // takes effect immediately.
            return (ulong)ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(
                ConfigableConstId.ItemStore_TotalCapacity).Value;
        }

        public ulong GetStoreSpaceUsed()
        {
            // The flag is cleared before recomputing; the recompute always rebuilds the full sum
            // from m_itemList.
            if (m_itemStoreCurrUsedSizeDirty)
            {
                m_itemStoreCurrUsedSizeDirty = false;
                CalcItemStoreCurrUsedSize();
            }

            return m_itemStoreCurrUsedSize;
        }

        public bool HasSpace(ulong size)
        {
            // A size of 0 always passes, since free space is never negative.
            return this.GetStoreSpaceFree() >= size;
        }

        public bool HasSpace(float size)
        {
            // Fractional sizes are rounded up, so 2.1 needs 3 free units.
            return this.HasSpace((ulong) Math.Ceiling(size));
        }

        public ulong GetStoreSpaceFree()
        {
            var max = GetStoreSpaceMax();
            var currUsed = GetStoreSpaceUsed();
            // Clamps to 0 when usage exceeds capacity, e.g. max 100 and used 120 yields 0 instead
            // of an unsigned wraparound.
            if (max >= currUsed)
            {
                return max - currUsed;
            }

            return 0;
        }

        public LBStoreItem GetItemByInstanceId(ulong instanceId)
        {
            // Linear scan over every entry, including items outside the base store; the first
            // match wins.
            foreach (var item in m_itemList)
            {
                if (item.GetInstanceId() == instanceId)
                {
                    return item;
                }
            }

            return null;
        }

        public LBStoreItem GetItemByIndex(int index)
        {
            // An out-of-range index returns null instead of throwing.
            if (index >= 0 && m_itemList.Count > index)
            {
                return m_itemList[index];
            }

            return null;
        }

        public LBStoreItem GetMSStoreItemById(StoreItemType itemType, int itemConfigId, bool isBind = false,
            bool isFreezing = false)
        {
            // Only base-store items are considered, and the match must agree on type, config id,
            // bind flag and freezing flag together.
            foreach (var item in m_itemList)
            {
                if (!item.IsInBaseStore())
                {
                    continue;
                }

                if (item.IsSameItem(itemType, itemConfigId, isBind, isFreezing))
                {
                    return item;
                }
            }

            return null;
        }

        public int GetMSStoreItemCountById(StoreItemType itemType, int itemConfigId)
        {
            // Sums three separate stacks: bound, unbound frozen, and unbound. A stack that is both
            // bound and frozen is not among the three lookups.
            var bind = GetMSStoreItemById(itemType, itemConfigId, true);
            var bindValue = bind != null ? bind.GetItemCount() : 0;
            var freezingBind = GetMSStoreItemById(itemType, itemConfigId, false, true);
            var freezingBindValue = freezingBind != null ? freezingBind.GetItemCount() : 0;
            var unBind = GetMSStoreItemById(itemType, itemConfigId, false);
            var unBindValue = unBind != null ? unBind.GetItemCount() : 0;
            return bindValue + unBindValue + freezingBindValue;
        }

        public List<LBStoreItem> GetMSStoreItemListByItemType(StoreItemType itemType)
        {
            // Stays null when nothing matches, so callers get null rather than an empty list.
            List<LBStoreItem> lbItems = null;
            foreach (var item in m_itemList)
            {
                if (!item.IsInBaseStore())
                {
                    continue;
                }

                if (item.GetItemType() == itemType)
                {
                    if (lbItems == null)
                    {
                        lbItems = new List<LBStoreItem>();
                    }

                    lbItems.Add(item);
                }
            }

            return lbItems;
        }

        public List<LBStoreItem> GetMSStoreItemListByNormalItemType(NormalItemType normalItemType)
        {
            List<LBStoreItem> lbItems = null;
            foreach (var item in m_itemList)
            {
                if (!item.IsInBaseStore())
                {
                    continue;
                }

                if (item.GetItemType() != StoreItemType.StoreItemType_Normal)
                {
                    continue;
                }

                ConfigDataNormalItemInfo normalInfo = item.GetConfigInfo<ConfigDataNormalItemInfo>();
                // Items whose normal-item config cannot be loaded are skipped rather than failing
                // the query.
                if (normalInfo == null || normalInfo.NormalItemType != normalItemType)
                {
                    continue;
                }

                if (lbItems == null)
                {
                    lbItems = new List<LBStoreItem>();
                }

                lbItems.Add(item);
            }

            return lbItems;
        }

        public int GetItemCount()
        {
            return m_itemList.Count;
        }

        public void LogAllItemStoreItems()
        {
        }

        public void ForeachItems(Func<LBStoreItem, bool> fun)
        {
            // Iteration stops as soon as the callback returns true.
            foreach (var item in m_itemList)
            {
                if (fun(item))
                {
                    break;
                }
            }
        }

        public int CheckAddItem(StoreItemType itemType, int itemConfigId, int count, bool needCheckStoreSpace = true)
        {
            // The space check runs before the type and config checks, so with space checking on, a
            // full store reports space-not-enough even for an unknown config id.
            if (needCheckStoreSpace)
            {
                ulong totalSize = CalcTotalSizeForItem(itemConfigId, itemType, count);
                if (!this.HasSpace(totalSize))
                {
                    return (int) ErrorCodes.ItemStore_StoreSpaceNotEnough;
                }
            }

            // Currency is always rejected here, reported with the same code as a full store.
            if (itemType == StoreItemType.StoreItemType_Currency)
            {
                return (int) ErrorCodes.ItemStore_StoreSpaceNotEnough;
            }

            if (LBStoreItem.GetStoreItemConfigData(itemConfigId, itemType) == null)
            {
                return (int) ErrorCodes.ItemStore_LoadItemConfigFailed;
            }

            return (int) ErrorCodes.OK;
        }

        public bool CheckAddItem(List<ItemInfo> items, out int errCode)
        {
            ulong totalSize = 0;
            errCode = (int) ErrorCodes.OK;
            // Sizes of all entries are summed and checked once, so the batch must fit as a whole;
            // an empty list passes. Type and config are not checked in this overload.
            foreach (var item in items)
            {
                totalSize += CalcTotalSizeForItem(item.m_configId, item.m_type, item.m_count);
            }

            if (!HasSpace(totalSize))
            {
                errCode = (int) ErrorCodes.ItemStore_StoreSpaceNotEnough;
                return false;
            }

            return true;
        }

        public int CheckRemoveMSStoreItem(int index, int count)
        {
            // Index here is a list position, as used by GetItemByIndex.
            if (index < 0 || count <= 0)
            {
                return (int) ErrorCodes.ItemStore_NotExistItem;
            }

            var item = GetItemByIndex(index);
            if (item == null)
            {
                return (int) ErrorCodes.ItemStore_NotExistItem;
            }

            if (item.GetItemCount() < count)
            {
                return (int) ErrorCodes.ItemStore_CountNotEnough;
            }

            // Checked after existence and count, so an item outside the base store with too few
            // units reports CountNotEnough first.
            if (!item.IsInBaseStore())
            {
                return (int) ErrorCodes.ItemStore_ItemNotCanFreezing;
            }

            return (int) ErrorCodes.OK;
        }

        protected bool CheckUseMSStoreItemByIndex(int index, int count, out LBStoreItem item, out int errCode)
        {
            item = null;
            // Reuses the removal rules: the index must exist, hold enough units and be in the base
            // store.
            errCode = CheckRemoveMSStoreItem(index, count);
            if (errCode != (int) ErrorCodes.OK)
            {
                return false;
            }

            item = GetItemByIndex(index);
            var normalItemInfo = item.GetConfigInfo<ConfigDataNormalItemInfo>();
            if (item.GetItemType() != StoreItemType.StoreItemType_Normal)
            {
                errCode = (int) ErrorCodes.ItemStore_ItemNotCanUse;
                return false;
            }

            // Only these eight normal-item kinds can be used; anything else, like any non-normal
            // item, gets ItemNotCanUse.
            if (normalItemInfo.NormalItemType != NormalItemType.NormalItemType_ZipMineral
                && normalItemInfo.NormalItemType != NormalItemType.NormalItemType_UsableBox
                && normalItemInfo.NormalItemType != NormalItemType.NormalItemType_ExploreTicket
                && normalItemInfo.NormalItemType != NormalItemType.NormalItemType_ManualScanProbe
                && normalItemInfo.NormalItemType != NormalItemType.NormalItemType_DelegateScanProbe
                && normalItemInfo.NormalItemType != NormalItemType.NormalItemType_HiredCaptainAdd
                && normalItemInfo.NormalItemType != NormalItemType.NormalItemType_PVPScanProbe
                && normalItemInfo.NormalItemType != NormalItemType.NormalItemType_PlayerExpAdd)
            {
                errCode = (int) ErrorCodes.ItemStore_ItemNotCanUse;
                return false;
            }

            if (normalItemInfo.NormalItemType == NormalItemType.NormalItemType_ExploreTicket)
            {
                // For explore tickets, Param is looked up as an explore-ticket config id.
                var exploreTicket = ConfigDataHelper.ConfigDataLoader.GetConfigDataExploreTicketInfo(normalItemInfo.Param);
                if (exploreTicket == null)
                {
                    errCode = (int)ErrorCodes.ItemStore_ItemExploreTicketNotExist;
                    return false;
                }
            }
            else if (normalItemInfo.NormalItemType == NormalItemType.NormalItemType_ZipMineral
                     || normalItemInfo.NormalItemType == NormalItemType.NormalItemType_UsableBox)
            {
                // For mineral packs and usable boxes, Param is looked up as an item-drop config
                // id.
                var itemDropInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataItemDropInfo(normalItemInfo.Param);
                if (itemDropInfo == null)
                {
                    errCode = (int) ErrorCodes.ItemStore_ItemDropBoxNotExist;
                    return false;
                }

                // Only requires at least one free unit, not room for the whole drop.
                if (GetStoreSpaceFree() <= 0)
                {
                    errCode = (int) ErrorCodes.ItemStore_ItemDrop_NoSpace;
                    return false;
                }
            }
            else if (normalItemInfo.NormalItemType == NormalItemType.NormalItemType_HiredCaptainAdd)
            {
                // The captain list plus the items used may not exceed 100; e.g. 98 captains and
                // count 3 gives 101 and is rejected.
                if (m_playerContext.GetLBHiredCaptainManagement().GetCaptainList().Count + count > 100)
                {
                    errCode = (int)ErrorCodes.ItemStore_HiredCaptainAddSpaceNotEnough;
                    return false;
                }
            }

            return true;
        }

        // 冻结某个临时物品，用来制造和修理等
        public int CheckSuspendItem(LBStoreItem from, int count, ItemSuspendReason reason, LBStoreItem to)
        {
            // The source must be a live, not yet suspended stack holding at least count units.
            if (count <= 0 || from == null)
            {
                return (int)ErrorCodes.ArgumentError;
            }

            if (from.IsSuspend() || from.IsDeleted())
            {
                return (int)ErrorCodes.ItemStore_ItemNotCanFreezing;
            }

            if (count > from.GetItemCount())
            {
                return (int)ErrorCodes.ItemStore_CountNotEnough;
            }

            if (to != null)
            {
                // When a target is given, it must be the same kind of item, not deleted, and
                // already suspended, so suspended units join an existing suspended stack.
                if (!from.IsSameItem(to.GetItemType(),to.GetConfId(),to.IsBind(),to.IsFreezing()) ||
                    to.IsDeleted() || !to.IsSuspend())
                {
                    return (int) ErrorCodes.ItemStore_ItemNotCanFreezing;
                }
            }


            return (int)ErrorCodes.OK;
        }

        public int CheckResumeItem(LBStoreItem from, int count, bool needCheckStoreSpace = true)
        {
            // Unlike CheckSuspendItem, the source is not required to be suspended here; only
            // existence, count and optionally space for count units are checked.
            if (count <= 0 || from == null)
            {
                return (int)ErrorCodes.ArgumentError;
            }

            if (from.IsDeleted())
            {
                return (int)ErrorCodes.ItemStore_ItemNotCanFreezing;
            }

            if (from.GetItemCount() < count)
            {
                return (int)ErrorCodes.ItemStore_CountNotEnough;
            }

            if (needCheckStoreSpace)
            {
                var totalSize = CalcTotalSizeForItem(from.GetConfId(), from.GetItemType(), count);
                if (!this.HasSpace(totalSize))
                {
                    return (int)ErrorCodes.ItemStore_StoreSpaceNotEnough;
                }
            }

            return (int)ErrorCodes.OK;
        }

        /// <summary>
        /// Performs no validation; run the Check methods first. Index -1 reuses the first deleted
        /// entry or creates a new one, while an explicit index takes whatever entry already holds
        /// that store index.
        /// </summary>
        public virtual LBStoreItem AddNewItemDirectly(StoreItemType itemType, int itemConfigId, int count,
            bool isBind = true, ItemSuspendReason suspendReason = ItemSuspendReason.Invalid, int index = -1,
            ulong instanceId = 0, OperateLogItemChangeType operateLogCauseId = OperateLogItemChangeType.None,
            string operateLogLocation = null)
        {
            LBStoreItem dest;
            if (index != -1)
            {
                dest = CreateEmptyItemForIndex(index);
            }
            else
            {
                dest = FindFreeItemOrCreateEmpty();
            }

            // An instanceId of 0 means "allocate a new one"; any other value is written unchanged.
            if (instanceId == 0)
            {
                instanceId = m_instanceIdAllocator();
            }

            ItemInfo itemInfo = new ItemInfo
            {
                m_configId = itemConfigId,
                m_count = count,
                m_isBind = isBind,
                m_type = itemType,
                m_instanceId = instanceId
            };

            var flag = GenerateStoreItemSuspendFlag(suspendReason);
            m_itemStoreDC.UpdateStoreItemInfo(dest.GetStoreItemIndex(), itemInfo, false, flag);
            // Refreshes the wrapper from its record after the container write so its cached state
            // matches the container.
            dest.Reinitlize(dest.GetInternalStoreItemInfo());

            if (suspendReason == ItemSuspendReason.Invalid)
            {
                // 以suspend形态添加到store里的物品不立即计算，只在流出市集仓库时才计算
                m_itemStoreCurrUsedSizeDirty = true;
            }

            return dest;
        }

        // count 最终物品数量
        // changeCount 此次改变物品数量
        public virtual void UpdateItemDirectly(LBStoreItem item, int count, int changeCount = 0,
            OperateLogItemChangeType operateLogCauseId = OperateLogItemChangeType.None,
            string operateLogLocation = null)
        {
            // Requesting the count the item already has returns without writing or dirtying the
            // size cache.
            var currCount = item.GetItemCount();
            if (currCount == count)
            {
                return;
            }

            m_itemStoreDC.UpdateStoreItemInfo(item.GetStoreItemIndex(), count);
            if (item.GetSuspendReason() == ItemSuspendReason.Invalid)
            {
                m_itemStoreCurrUsedSizeDirty = true;
            }
        }

        public virtual void RemoveItemDirectly(LBStoreItem item,
            OperateLogItemChangeType operateLogCauseId = OperateLogItemChangeType.None,
            string operateLogLocation = null)
        {
            // The suspend reason is read before ClearForDelete so the dirty check sees the item as
            // it was; the wrapper then stays in m_itemList as a free slot.
            m_itemStoreDC.UpdateStoreItemInfo(item.GetStoreItemIndex(), true);

            if (item.GetSuspendReason() == ItemSuspendReason.Invalid)
            {
                m_itemStoreCurrUsedSizeDirty = true;
            }

            item.ClearForDelete();
        }

        protected LBStoreItem FindFreeItemOrCreateEmpty()
        {
            LBStoreItem lbStoreItem = null;
            // Reuses the first deleted entry; only when none exists does the container create a
            // new record, which is appended to the list.
            lbStoreItem = m_itemList.Find(elem => elem.IsDeleted());
            if (lbStoreItem == null)
            {
                var storeItemInfo = m_itemStoreDC.CreateEmptyStoreItemInfo();
                lbStoreItem = CreateLBStoreItemByItemInfo(storeItemInfo);
                m_itemList.Add(lbStoreItem);
            }

            return lbStoreItem;
        }

        protected LBStoreItem CreateEmptyItemForIndex(int itemIndex)
        {
            // Returns the entry at that store index whether or not it is deleted.
            foreach (var item in m_itemList)
            {
                if (item.GetStoreItemIndex() == itemIndex)
                {
                    return item;
                }
            }

            // Otherwise the container must hand back a record with exactly the requested index;
            // the new entry is appended before the check, so it remains in m_itemList even when
            // the exception is thrown.
            var storeItemInfo = m_itemStoreDC.CreateEmptyStoreItemInfo();
            var lbStoreItem = CreateLBStoreItemByItemInfo(storeItemInfo);
            m_itemList.Add(lbStoreItem);
            if (lbStoreItem.GetStoreItemIndex() == itemIndex)
            {
                return lbStoreItem;
            }
            else
            {
                throw new ApplicationException("CreateEmptyItemForIndex index error");
            }
        }

        public virtual void FireEventItemChange(ItemInfo destItem, int changeCount, bool isFreezing = false,
            OperateLogItemChangeType operateLogCauseId = OperateLogItemChangeType.None,
            string operateLogLocation = null)
        {
        }

        public void UpdateItemFreezingTime(StoreItemType itemType, int itemId, DateTime itemFreezingTime)
        {
            m_itemStoreDC.UpdateItemFreezingTime(itemType, itemId, itemFreezingTime);
        }

        // 过期时间确认
        public bool FreezingItemTimeOutConfirm(int itemType, int itemId, out int errCode)
        {
            // Argument rejections return false with errCode left at int.MinValue rather than a
            // named error code.
            errCode = int.MinValue;
            // Accepts only values from Equipment up to, but not including, Max.
            if (itemType < (int) StoreItemType.StoreItemType_Equipment ||
                itemType >= (int) StoreItemType.StoreItemType_Max)
            {
                return false;
            }

            if (itemId < 0)
            {
                return false;
            }

            StoreItemType storeItemType = (StoreItemType) itemType;
            var time = m_itemStoreDC.GetItemFreezingTime(storeItemType, itemId);
            var serverTime = m_playerContext.GetCurrServerTime();
            // Allows one minute of slack: a freezing end 30 seconds after server time is accepted,
            // one 90 seconds after is rejected with ItemStillFreezing.
            if (serverTime.AddMinutes(1) < time)
            {
                errCode = (int) ErrorCodes.ItemStore_ItemStillFreezing;
                return false;
            }

            FreezingItemTimeoutImpl(itemId, storeItemType);

            errCode = (int) ErrorCodes.OK;
            return true;
        }

        /// <summary>
        /// Does no time check of its own. It drops the freezing-time record, merges the
        /// market-store stacks, then visits every ship's store, weapon slots and hidden ship.
        /// </summary>
        public void FreezingItemTimeoutImpl(int itemId, StoreItemType storeItemType)
        {
            // 物品过期删除
            m_itemStoreDC.RemoveItemFreezingTime(storeItemType, itemId);
            // Only the market store is handled here; each ship store is merged by its own store
            // below.
            MergeFreezingItemInMsStore(storeItemType, itemId);

            var shipHangarList = m_playerContext.GetLBShipHangars().GetShipHangarList();
            foreach (var ship in shipHangarList)
            {
                if (ship == null)
                {
                    continue;
                }

                LogicBlockShipCompItemStoreBase shipItemStore = ship.GetLBShipItemStore();
                shipItemStore.MergeFreezingItemInShipStore(storeItemType, itemId);

                var weaponequip = ship.GetLBWeaponEquip();
                foreach (var weapon in weaponequip.GetAllWeaponEquipSlotGroups())
                {
                    // Each weapon slot holding this type and config id is told its freezing ended,
                    // and its store item is reflagged as equipped on a ship.
                    if (weapon != null && weapon.GetItemType() == storeItemType && weapon.GetItemConfId() == itemId)
                    {
                        weapon.FreezingItemTimeout();
                        UpdateStoreItemFlag(weapon.GetEquipedItemStoreIndex(), ItemSuspendReason.EquipOnShip);
                    }
                }

                //隐藏的临时舰船
                if (storeItemType == StoreItemType.StoreItemType_Ship && ship.GetShipConfInfo().ID == itemId)
                {
                    // The hidden ship's store item is found by the ship's instance id and
                    // reflagged as an unpacked ship.
                    var storeItem = GetItemByInstanceId(ship.GetInstanceId());
                    UpdateStoreItemFlag(storeItem.GetStoreItemIndex(), ItemSuspendReason.UnpackedShip);
                }
            }
        }

        // 合并市集仓库里临时和固有同类物品，并清除临时物品的时间标志
        private void MergeFreezingItemInMsStore(StoreItemType storeItemType, int itemId)
        {
            // Looks up the unbound frozen stack; bound frozen stacks are not merged here.
            var freezingItem = GetMSStoreItemById(storeItemType, itemId, false, true);
            if (freezingItem == null)
            {
                // freezing item may be taken-away, or it's in equip or forge not in msStore
                return;
            }

            var formerItem = GetMSStoreItemById(storeItemType, itemId, false);
            // With no unbound base stack to merge into, the frozen record is kept and its suspend
            // flag is rewritten to Invalid in place.
            if (formerItem == null)
            {
                // if itemStore holds no non-frozen item
                m_itemStoreDC.UpdateStoreItemInfo(
                    freezingItem.GetStoreItemIndex(),
                    GenerateStoreItemSuspendFlag(ItemSuspendReason.Invalid));
            }
            else
            {
                // Otherwise the frozen record is deleted and its count added to the base stack,
                // e.g. 3 frozen plus 5 base leaves one stack of 8.
                var totalCount = freezingItem.GetItemCount();
                m_itemStoreDC.UpdateStoreItemInfo(freezingItem.GetStoreItemIndex(), true);
                m_itemStoreDC.UpdateStoreItemInfo(formerItem.GetStoreItemIndex(), formerItem.GetItemCount() + totalCount);
            }
        }

        public DateTime GetItemFreezingTime(StoreItemType storeItemType, int itemId)
        {
            return m_itemStoreDC.GetItemFreezingTime(storeItemType, itemId);
        }

        public void UpdateStoreItemFlag(int index, ItemSuspendReason flag)
        {
            m_itemStoreDC.UpdateStoreItemInfo(index, GenerateStoreItemSuspendFlag(flag));
        }

        protected void InitStoreItemList()
        {
            // Appends without clearing m_itemList, so a second call would add every record again.
            foreach (var itemInfo in m_itemStoreDC.GetStoreItemInfoList())
            {
                var lbStoreItem = CreateLBStoreItemByItemInfo(itemInfo);
                m_itemList.Add(lbStoreItem);
            }
        }

        /// <summary>
        /// Every path that creates a wrapper goes through this factory, so an override changes the
        /// wrapper type for loaded, reused and newly created items alike.
        /// </summary>
        protected virtual LBStoreItem CreateLBStoreItemByItemInfo(StoreItemInfo itemInfo)
        {
            return new LBStoreItem(itemInfo);
        }

        protected ulong CalcTotalSizeForItem(int configId, StoreItemType itemType, int count)
        {
            // Occupied space depends on the item's config data and the count together.
            return LBStoreItem.GetStoreItemOccupySize(LBStoreItem.GetStoreItemConfigData(configId, itemType), count);
        }

        protected uint GenerateStoreItemSuspendFlag(ItemSuspendReason reason)
        {
            // The stored flag is simply the enum's integer value.
            return (uint) ((int) reason);
        }

        protected void CalcItemStoreCurrUsedSize()
        {
            m_itemStoreCurrUsedSize = 0;
            foreach (var item in m_itemList)
            {
                // Only base-store items count, which is why suspended additions do not dirty the
                // cache.
                if (item.IsInBaseStore())
                {
                    m_itemStoreCurrUsedSize += item.GetSelfOccupySize();
                }
            }
        }
    }
}

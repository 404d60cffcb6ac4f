/*
 * Keeps the client's copy of the player's item store in step with server data, and tracks
 * recommendation marks and newly gained items for display. Adds and updates go by slot index: a
 * live slot has its count raised, a deleted slot is reinitialized in place, and an index with no
 * item gets a new one from the base class. Removal by item id empties stacks in a fixed order,
 * bound first, then freezing, then unbound. Most changes stamp LastItemStoreUpdateTime with server
 * time and set the used-size dirty flag. Initialize must run before the recommend-mark methods,
 * because it sets the container they read.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client {
  [Serializable]
  public class LogicBlockItemStoreClient : LogicBlockItemStoreBase {
    /// <summary>
    /// Source of the recommendation mark records. It stays null until Initialize assigns it.
    /// </summary>
    protected IItemStoreRecommendMarkDataContainer m_itemStoreRecommendMarkDC;
    /// <summary>
    /// Scratch list reused by RefreshRecommendMarkInfo. Marks to drop are gathered here first, so
    /// the container is not changed while its records are being enumerated.
    /// </summary>
    protected readonly List<StoreItemRecommendMarkInfo> m_removeItemRecommedMarkInfoList;
    /// <summary>
    /// Items gained since the last ClearNewGetItemInfos, in arrival order. Duplicates are kept.
    /// GetNewGetItemInfos hands out this same list instance.
    /// </summary>
    protected readonly List<ItemInfo> m_newGetItemCacheList;
    /// <summary>
    /// Server time of the last change made through this class. Initialize seeds it, and the add,
    /// update, remove, suspend and resume paths refresh it.
    /// </summary>
    public DateTime LastItemStoreUpdateTime;
    /// <summary>
    /// Time of the last freezing-item scan. It starts at the default DateTime, so the first
    /// TickForFreezingItem call always scans.
    /// </summary>
    public DateTime m_lastTickTimeForFreezingItem;
    /// <summary>
    /// TickForFreezingItem uses its own literal 5000.0 rather than this constant, so the two must
    /// be changed together.
    /// </summary>
    public const int TickPeriodForFreezingItem = 5000;

    /// <summary>
    /// Receives the store item type and the key of each freezing entry whose time has passed. It
    /// fires on every scan for as long as that entry remains, not only once.
    /// </summary>
    public event Action<StoreItemType, int> EventOnFreezingItemTimeout;

    public LogicBlockItemStoreClient() {
      this.m_removeItemRecommedMarkInfoList = new List<StoreItemRecommendMarkInfo>();
      this.m_newGetItemCacheList = new List<ItemInfo>();
    }

    /// <summary>
    /// playerCtx must also implement ILBPlayerContextClient. Otherwise the `as` cast yields null
    /// and the call throws before the mark container is set. The base result is returned unchanged.
    /// </summary>
    public override bool Initialize(ILBPlayerContext playerCtx) {
      bool isInitialized = base.Initialize(playerCtx);
      this.m_itemStoreRecommendMarkDC =
          (playerCtx as ILBPlayerContextClient).GetItemStoreRecommendMarkDC();
      this.LastItemStoreUpdateTime = playerCtx.GetCurrServerTime();
      return isInitialized;
    }

    /// <summary>
    /// Adds count units to the slot at itemIndex. For example, a live slot holding 5 with count 2
    /// is updated to 7. When the slot is live, only its count changes, and the given instanceId and
    /// isBind are not applied. Always returns true.
    /// </summary>
    public bool AddItemInMSStoreAutoOverlay(
        int itemIndex,
        ulong instanceId,
        StoreItemType itemType,
        int itemConfigId,
        bool isBind,
        int count,
        LogicBlockItemStoreClient.ItemUpdateReason updateReason = LogicBlockItemStoreClient.ItemUpdateReason.Default) {
      // Items that bind on pickup are stored as bound whatever the caller passed.
      if (LBStoreItem.IsBindOnPick(itemConfigId, itemType))
        isBind = true;
      LBStoreItem itemByIndex = this.GetItemByIndex(itemIndex);
      if (itemByIndex != null) {
        // A deleted slot is revived at the same index as a non-freezing item carrying the Invalid
        // suspend flag, instead of adding a second item.
        if (itemByIndex.IsDeleted()) {
          uint suspendFlag =
              this.GenerateStoreItemSuspendFlag(ItemSuspendReason.Invalid);
          this.ReInitStoreItem(itemIndex, itemType, itemConfigId, count, isBind, false,
              instanceId, suspendFlag);
        } else
          this.m_itemStoreDC.UpdateStoreItemInfo(itemIndex,
              itemByIndex.GetItemCount() + count);
      } else
        itemByIndex = this.AddStoreItemDirectly(itemType, itemConfigId, count, isBind,
            ItemSuspendReason.Invalid, itemIndex, instanceId);
      this.LastItemStoreUpdateTime = this.m_playerContext.GetCurrServerTime();
      this.m_itemStoreCurrUsedSizeDirty = true;
      // ItemUpdateReason is a flag set, so this checks the GetNewItem bit. A zero or negative
      // count never raises a new-item notice.
      if ((updateReason & LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem) != LogicBlockItemStoreClient.ItemUpdateReason.Default && (itemByIndex != null && count > 0))
        this.OnGetNewItem(itemByIndex.GetItemInfoCopy());
      return true;
    }

    /// <summary>
    /// Applies up to three slot snapshots in order: normal, bind, then freezing. destItem ends as
    /// the last one applied. For example, if m_item and m_bindItem are both set, m_changeValue is 0
    /// and m_bindItemChangeValue is 3, the notice carries a copy of the bind slot. Always returns
    /// true.
    /// </summary>
    public bool UpdateItemByStoreItemInfo(
        StoreItemUpdateInfo itemUpdateInfo,
        LogicBlockItemStoreClient.ItemUpdateReason updateReason = LogicBlockItemStoreClient.ItemUpdateReason.Default) {
      LBStoreItem destItem = null;
      if (itemUpdateInfo.m_item != null)
        this.UpdateItemByStoreItemInfo(itemUpdateInfo.m_item, out destItem);
      if (itemUpdateInfo.m_bindItem != null)
        this.UpdateItemByStoreItemInfo(itemUpdateInfo.m_bindItem, out destItem);
      if (itemUpdateInfo.m_freezingItem != null)
        this.UpdateItemByStoreItemInfo(itemUpdateInfo.m_freezingItem, out destItem);
      if ((updateReason & LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem) != LogicBlockItemStoreClient.ItemUpdateReason.Default && destItem != null && (itemUpdateInfo.m_changeValue > 0 || itemUpdateInfo.m_bindItemChangeValue > 0 || itemUpdateInfo.m_freezingItemChangeValue > 0))
        this.OnGetNewItem(destItem.GetItemInfoCopy());
      return true;
    }

    /// <summary>
    /// Mirrors one server slot snapshot. An existing slot is rewritten from the snapshot, including
    /// its deleted state and raw flag word, and destItem is that same slot object. A missing slot
    /// is created, with the flag word read as a suspend reason.
    /// </summary>
    protected bool UpdateItemByStoreItemInfo(StoreItemInfo itemInfo, out LBStoreItem destItem) {
      int index = itemInfo.m_index;
      destItem = this.GetItemByIndex(index);
      if (destItem != null) {
        this.ReInitStoreItem(index, itemInfo.m_itemInfo, itemInfo.m_deleted,
            itemInfo.m_flag);
      } else {
        ItemSuspendReason reason = (ItemSuspendReason)(int)itemInfo.m_flag;
        destItem = this.AddStoreItemDirectly(itemInfo.m_itemInfo.m_type,
            itemInfo.m_itemInfo.m_configId, itemInfo.m_itemInfo.m_count,
            itemInfo.m_itemInfo.m_isBind, reason, index, itemInfo.m_itemInfo.m_instanceId);
      }
      this.LastItemStoreUpdateTime = this.m_playerContext.GetCurrServerTime();
      this.m_itemStoreCurrUsedSizeDirty = true;
      return true;
    }

    /// <summary>
    /// The log parameters are ignored, and errCode is always 0 on the client.
    /// </summary>
    public override bool RemoveMSStoreItemByIndex(
        int index,
        int count,
        out int errCode,
        OperateLogItemChangeType operateLogCauseId = OperateLogItemChangeType.None,
        string operateLogLocation = null) {
      errCode = 0;
      return this.RemoveMSStoreItemByIndex(index, count);
    }

    /// <summary>
    /// The caller must pass an index that holds an item and a count no larger than its stack. No
    /// null check is made. An exact count deletes the item, and a smaller count leaves the
    /// remainder in place.
    /// </summary>
    protected bool RemoveMSStoreItemByIndex(int index, int count) {
      LBStoreItem lbStoreItem = this.GetItemByIndex(index);
      int itemCount = lbStoreItem.GetItemCount();
      if (count == itemCount)
        this.RemoveItemDirectly(lbStoreItem, OperateLogItemChangeType.None, null);
      else
        this.UpdateItemDirectly(lbStoreItem, itemCount - count, 0,
            OperateLogItemChangeType.None, null);
      this.LastItemStoreUpdateTime = this.m_playerContext.GetCurrServerTime();
      this.m_itemStoreCurrUsedSizeDirty = true;
      return true;
    }

    public override bool RemoveMSStoreItem(
        StoreItemType itemType,
        int itemId,
        int itemCount,
        out int errCode,
        OperateLogItemChangeType operateLogCauseId = OperateLogItemChangeType.None,
        string operateLogLocation = null) {
      errCode = 0;
      return this.RemoveMSStoreItemById(itemType, itemId, itemCount);
    }

    /// <summary>
    /// Removes count units across three stacks of one item id, taken with the bind and freezing
    /// arguments (true,false), (false,true) and (false,false). If the total is short, it returns
    /// false and changes nothing. Example: bound 2, freezing 3, unbound 10 and count 6 empties the
    /// bound and freezing stacks and takes 1 unbound.
    /// </summary>
    public bool RemoveMSStoreItemById(StoreItemType itemType, int itemId, int count) {
      int boundCount = 0;
      LBStoreItem boundItem = this.GetMSStoreItemById(itemType, itemId, true, false);
      if (boundItem != null)
        boundCount = boundItem.GetItemCount();
      int freezingCount = 0;
      LBStoreItem freezingItem = this.GetMSStoreItemById(itemType, itemId, false,
          true);
      if (freezingItem != null)
        freezingCount = freezingItem.GetItemCount();
      int unboundCount = 0;
      LBStoreItem unboundItem = this.GetMSStoreItemById(itemType, itemId, false, false);
      if (unboundItem != null)
        unboundCount = unboundItem.GetItemCount();
      if (count > unboundCount + freezingCount + boundCount)
        return false;
      // The bound stack alone covers the request.
      if (boundCount >= count) {
        this.RemoveMSStoreItem(boundItem, count);
      } else if (boundCount + freezingCount >= count) {
        if (boundCount != 0)
          this.RemoveMSStoreItem(boundItem, boundCount);
        this.RemoveMSStoreItem(freezingItem, count - boundCount);
      } else {
        if (boundCount != 0)
          this.RemoveMSStoreItem(boundItem, boundCount);
        if (freezingCount != 0)
          this.RemoveMSStoreItem(freezingItem, freezingCount);
        this.RemoveMSStoreItem(unboundItem, count - freezingCount - boundCount);
      }
      return true;
    }

    /// <summary>
    /// Returns false, without touching the timestamp, for a zero count or a null stack. This lets
    /// the caller above pass a stack it never found. A count at or above the stack size deletes the
    /// whole item.
    /// </summary>
    protected bool RemoveMSStoreItem(LBStoreItem item, int count) {
      if (count == 0 || item == null)
        return false;
      int itemCount = item.GetItemCount();
      if (count >= itemCount)
        this.RemoveItemDirectly(item, OperateLogItemChangeType.None, null);
      else
        this.UpdateItemDirectly(item, itemCount - count, 0,
            OperateLogItemChangeType.None, null);
      this.LastItemStoreUpdateTime = this.m_playerContext.GetCurrServerTime();
      this.m_itemStoreCurrUsedSizeDirty = true;
      return true;
    }

    /// <summary>
    /// The price is read from the item's config before removal, because removal may delete the
    /// item. The index must hold an item.
    /// </summary>
    public bool SaleMSStoreItemByIndex(int index, int count, out double price) {
      price = 0.0;
      LBStoreItem itemByIndex = this.GetItemByIndex(index);
      int confId = itemByIndex.GetConfId();
      StoreItemType itemType = itemByIndex.GetItemType();
      price = LBStoreItem.GetSaleItemPrice(confId, itemType, count);
      return this.RemoveMSStoreItemByIndex(index, count);
    }

    /// <summary>
    /// Indices with no item are skipped without notice. The price sums each sold entry, and the
    /// result is true even when individual removals fail.
    /// </summary>
    public bool SaleMSStoreItemListByIndex(
        List<KeyValuePair<int, int>> storeItemIndexCountList,
        out double price) {
      price = 0.0;
      foreach (KeyValuePair<int, int> storeItemIndexCount in storeItemIndexCountList) {
        int storeItemIndex = storeItemIndexCount.Key;
        int saleCount = storeItemIndexCount.Value;
        LBStoreItem itemByIndex = this.GetItemByIndex(storeItemIndex);
        if (itemByIndex != null) {
          price += LBStoreItem.GetSaleItemPrice(itemByIndex.GetConfId(),
              itemByIndex.GetItemType(), saleCount);
          this.RemoveMSStoreItemByIndex(storeItemIndex, saleCount);
        }
      }
      return true;
    }

    /// <summary>
    /// Moves count units from `from` into the slot at suspendedItemIndex. The source's type,
    /// config, bind and freezing state are read first, because removal may delete it. A live target
    /// only gains count. A deleted target is revived with the flag built below.
    /// </summary>
    public bool SuspendItem(
        LBStoreItem from,
        int count,
        ItemSuspendReason reason,
        int suspendedItemIndex,
        ulong instanceId,
        out LBStoreItem to) {
      to = null;
      StoreItemType itemType = from.GetItemType();
      int confId = from.GetConfId();
      bool isBind = from.IsBind();
      bool isFreezing = from.IsFreezing();
      if (!this.RemoveMSStoreItemByIndex(from.GetStoreItemIndex(), count))
        return false;
      to = this.GetItemByIndex(suspendedItemIndex);
      if (to != null) {
        if (to.IsDeleted()) {
          // When the source is freezing, 16 is OR'd into the flag generated from the suspend
          // reason.
          uint suspendFlag =
              (uint)(isFreezing ? 16 : 0) | this.GenerateStoreItemSuspendFlag(reason);
          this.ReInitStoreItem(suspendedItemIndex, itemType, confId, count, isBind,
              isFreezing, instanceId, suspendFlag);
        } else {
          this.m_itemStoreDC.UpdateStoreItemInfo(suspendedItemIndex,
              to.GetItemCount() + count);
        }
      } else {
        to = this.AddStoreItemDirectly(itemType, confId, count, isBind, reason,
            suspendedItemIndex, instanceId);
      }
      this.LastItemStoreUpdateTime = this.m_playerContext.GetCurrServerTime();
      return true;
    }

    /// <summary>
    /// The reverse of SuspendItem. Units move to resumedItemIndex, and the target's reason is
    /// Freezing when the source was freezing and Invalid otherwise, so freezing status survives
    /// resumption.
    /// </summary>
    public bool ResumeItem(
        LBStoreItem from,
        int count,
        int resumedItemIndex,
        ulong instanceId,
        out LBStoreItem to) {
      to = null;
      StoreItemType itemType = from.GetItemType();
      int confId = from.GetConfId();
      bool isBind = from.IsBind();
      bool isFreezing = from.IsFreezing();
      if (!this.RemoveMSStoreItemByIndex(from.GetStoreItemIndex(), count))
        return false;
      to = this.GetItemByIndex(resumedItemIndex);
      if (to != null) {
        if (to.IsDeleted()) {
          uint suspendFlag =
              this.GenerateStoreItemSuspendFlag(isFreezing ? ItemSuspendReason.Freezing : ItemSuspendReason.Invalid);
          this.ReInitStoreItem(resumedItemIndex, itemType, confId, count, isBind,
              isFreezing, instanceId, suspendFlag);
        } else {
          this.m_itemStoreDC.UpdateStoreItemInfo(resumedItemIndex,
              to.GetItemCount() + count);
        }
      } else {
        to = this.AddStoreItemDirectly(itemType, confId, count, isBind,
            isFreezing ? ItemSuspendReason.Freezing : ItemSuspendReason.Invalid,
            resumedItemIndex, instanceId);
      }
      this.LastItemStoreUpdateTime = this.m_playerContext.GetCurrServerTime();
      return true;
    }

    /// <summary>
    /// Returns live, non-suspended items for which every filter returns true. Checking stops at the
    /// first filter that fails, and an empty filter list returns all live items. Every stored item
    /// must be an LBStoreItemClient, which CreateLBStoreItemByItemInfo ensures.
    /// </summary>
    public List<ILBStoreItemClient> GetFilteredItemList(
        List<Func<ILBStoreItemClient, bool>> filterlist) {
      List<ILBStoreItemClient> lbStoreItemClientList = new List<ILBStoreItemClient>();
      foreach (LBStoreItem storeItem in this.m_itemList) {
        LBStoreItemClient lbStoreItemClient = storeItem as LBStoreItemClient;
        if (!lbStoreItemClient.IsDeleted() && !lbStoreItemClient.IsSuspend()) {
          bool isFilteredOut = false;
          foreach (Func<ILBStoreItemClient, bool> func in filterlist) {
            if (!func(lbStoreItemClient)) {
              isFilteredOut = true;
              break;
            }
          }
          if (!isFilteredOut)
            lbStoreItemClientList.Add(lbStoreItemClient);
        }
      }
      return lbStoreItemClientList;
    }

    /// <summary>
    /// Builds a fresh list of live, non-suspended items on each call, in m_itemList order.
    /// </summary>
    public List<LBStoreItemClient> GetItemList() {
      List<LBStoreItemClient> lbStoreItemClientList = new List<LBStoreItemClient>();
      foreach (LBStoreItem storeItem in this.m_itemList) {
        LBStoreItemClient lbStoreItemClient = storeItem as LBStoreItemClient;
        if (!lbStoreItemClient.IsDeleted() && !lbStoreItemClient.IsSuspend())
          lbStoreItemClientList.Add(lbStoreItemClient);
      }
      return lbStoreItemClientList;
    }

    /// <summary>
    /// Returns the first live, non-suspended normal item whose config is an explore ticket, in
    /// m_itemList order, or null.
    /// </summary>
    public ILBStoreItemClient GetFristExploreTicket() {
      foreach (LBStoreItem storeItem in this.m_itemList) {
        LBStoreItemClient lbStoreItemClient = (LBStoreItemClient)storeItem;
        if (!lbStoreItemClient.IsDeleted() && !lbStoreItemClient.IsSuspend() && (lbStoreItemClient.GetItemType() == StoreItemType.StoreItemType_Normal && lbStoreItemClient.GetConfigInfo<ConfigDataNormalItemInfo>().NormalItemType == NormalItemType.NormalItemType_ExploreTicket))
          return lbStoreItemClient;
      }
      return null;
    }

    /// <summary>
    /// Scans only when more than 5000 ms have passed since the last scan. With the last scan at t,
    /// a call at t+5s returns early and one at t+5.001s scans. The scan time is only advanced when
    /// a scan runs.
    /// </summary>
    public void TickForFreezingItem(DateTime currTime) {
      if (this.m_lastTickTimeForFreezingItem.AddMilliseconds(5000.0) >= currTime)
        return;
      foreach (KeyValuePair<StoreItemType, Dictionary<int, DateTime>> keyValuePair in this.m_itemStoreDC.GetAllFreezingItem()) {
        foreach (KeyValuePair<int, DateTime> keyValuePair1 in keyValuePair.Value) {
          if (keyValuePair1.Value <= currTime && this.EventOnFreezingItemTimeout != null)
            this.EventOnFreezingItemTimeout(keyValuePair.Key, keyValuePair1.Key);
        }
      }
      this.m_lastTickTimeForFreezingItem = currTime;
    }

    /// <summary>
    /// Caches nothing while the new-item hint function is closed or itemInfo is null.
    /// </summary>
    public void OnGetNewItem(ItemInfo itemInfo) {
      if (!this.m_playerContext.GetLBFunctionOpenState().IsFunctionOpen(SystemFuncType.SystemFuncType_NewItemHint))
        return;
      if (itemInfo == null)
        return;
      this.m_newGetItemCacheList.Add(itemInfo);
    }

    /// <summary>
    /// Picks the unvisited weapon or equip mark with the highest rank, breaking ties by sub-rank. A
    /// mark only counts while the store holds that item with the same bind state. Equal rank and
    /// sub-rank keep the earlier mark. For example, rank 3/sub 1 and rank 3/sub 2 give the latter.
    /// Returns null when nothing qualifies.
    /// </summary>
    public StoreItemRecommendMarkInfo GetImportantWeaponEquipRecommendMarkInfo() {
      int bestRankLevel = -1;
      int bestSubRankLevel = -1;
      StoreItemRecommendMarkInfo bestMarkInfo = null;
      foreach (StoreItemRecommendMarkInfo markInfo in this.m_itemStoreRecommendMarkDC.GetStoreItemRecommendMarkInfos()) {
        if (!markInfo.IsRecommendMarkVisited() && (markInfo.m_itemType == StoreItemType.StoreItemType_Weapon || markInfo.m_itemType == StoreItemType.StoreItemType_Equip)) {
          object itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(markInfo.m_itemType, markInfo.m_configId);
          int rankLevel = (int)ClientStoreItemBaseHelper.GetItemRankLevel(itemConfigData);
          int subRankLevel = (int)ClientStoreItemBaseHelper.GetItemSubRankLevel(itemConfigData);
          if ((rankLevel > bestRankLevel || rankLevel == bestRankLevel && subRankLevel > bestSubRankLevel) && this.GetMSStoreItemById(markInfo.m_itemType, markInfo.m_configId, markInfo.m_isBind, false) != null) {
            bestMarkInfo = markInfo;
            bestRankLevel = rankLevel;
            bestSubRankLevel = subRankLevel;
          }
        }
      }
      return bestMarkInfo;
    }

    /// <summary>
    /// Uses the same ranking as the weapon and equip lookup, restricted to chip marks.
    /// </summary>
    public StoreItemRecommendMarkInfo GetImportantChipRecommendMarkInfo() {
      int bestRankLevel = -1;
      int bestSubRankLevel = -1;
      StoreItemRecommendMarkInfo bestMarkInfo = null;
      foreach (StoreItemRecommendMarkInfo markInfo in this.m_itemStoreRecommendMarkDC.GetStoreItemRecommendMarkInfos()) {
        if (!markInfo.IsRecommendMarkVisited() && markInfo.m_itemType == StoreItemType.StoreItemType_Chip) {
          object itemConfigData = ClientStoreItemBaseHelper.GetItemConfigData(markInfo.m_itemType, markInfo.m_configId);
          int rankLevel = (int)ClientStoreItemBaseHelper.GetItemRankLevel(itemConfigData);
          int subRankLevel = (int)ClientStoreItemBaseHelper.GetItemSubRankLevel(itemConfigData);
          if ((rankLevel > bestRankLevel || rankLevel == bestRankLevel && subRankLevel > bestSubRankLevel) && this.GetMSStoreItemById(markInfo.m_itemType, markInfo.m_configId, markInfo.m_isBind, false) != null) {
            bestMarkInfo = markInfo;
            bestRankLevel = rankLevel;
            bestSubRankLevel = subRankLevel;
          }
        }
      }
      return bestMarkInfo;
    }

    /// <summary>
    /// True when some unvisited mark of the same type is recommended for the given item by
    /// IsStoreItemRecommend, and GetMSStoreItemCountById reports a nonzero count for the marked
    /// item.
    /// </summary>
    public bool HasAnyRecommendStoreItemForCertainItem(
        StoreItemType itemType,
        int configId) {
      foreach (StoreItemRecommendMarkInfo recommendMarkInfo in this.m_itemStoreRecommendMarkDC.GetStoreItemRecommendMarkInfos()) {
        if (recommendMarkInfo.m_itemType == itemType && !recommendMarkInfo.IsRecommendMarkVisited() && (ClientStoreItemBaseHelper.IsStoreItemRecommend(itemType, configId, recommendMarkInfo.m_itemType, recommendMarkInfo.m_configId) && !recommendMarkInfo.IsRecommendMarkVisited()) && this.GetMSStoreItemCountById(recommendMarkInfo.m_itemType, recommendMarkInfo.m_configId) != 0)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Looks the mark up by exact type, config and bind state. Setting ingoreCheckVisit counts
    /// visited marks as well.
    /// </summary>
    public bool IsStoreItemAlreadyHaveRecommendMark(
        StoreItemType itemType,
        int configId,
        bool isBind,
        bool ingoreCheckVisit = false) {
      StoreItemRecommendMarkInfo recommendMarkInfo = this.m_itemStoreRecommendMarkDC.GetStoreItemRecommendMarkInfo(itemType, configId, isBind);
      return recommendMarkInfo != null && (ingoreCheckVisit || !recommendMarkInfo.IsRecommendMarkVisited());
    }

    public void AddStoreItemRecommendMark(StoreItemType itemType, int configId, bool isBind) {
      this.m_itemStoreRecommendMarkDC.AddStoreItemRecommendMarkInfo(itemType, configId, isBind);
    }

    /// <summary>
    /// Matches on type and config only, so unvisited marks for both bind states are set visited.
    /// isBind is not used.
    /// </summary>
    public void SetStoreItemRecommendMarkVisited(
        StoreItemType itemType,
        int configId,
        bool isBind) {
      foreach (StoreItemRecommendMarkInfo recommendMarkInfo in this.m_itemStoreRecommendMarkDC.GetStoreItemRecommendMarkInfos()) {
        if (recommendMarkInfo.m_itemType == itemType && recommendMarkInfo.m_configId == configId && !recommendMarkInfo.IsRecommendMarkVisited())
          this.m_itemStoreRecommendMarkDC.SetRecommendMarkInfoVisited(recommendMarkInfo);
      }
    }

    /// <summary>
    /// Sets visited both the item's own marks and every mark that IsStoreItemRecommend links to
    /// this item.
    /// </summary>
    public void SetAllRecommendMarkVisitedForCertainItem(
        StoreItemType itemType,
        int configId) {
      foreach (StoreItemRecommendMarkInfo recommendMarkInfo in this.m_itemStoreRecommendMarkDC.GetStoreItemRecommendMarkInfos()) {
        if ((ClientStoreItemBaseHelper.IsStoreItemRecommend(itemType, configId, recommendMarkInfo.m_itemType, recommendMarkInfo.m_configId) || recommendMarkInfo.m_itemType == itemType && recommendMarkInfo.m_configId == configId) && !recommendMarkInfo.IsRecommendMarkVisited())
          this.m_itemStoreRecommendMarkDC.SetRecommendMarkInfoVisited(recommendMarkInfo);
      }
    }

    /// <summary>
    /// Drops every mark whose item, with the same bind state, is no longer in the store. The
    /// scratch list is cleared first, so earlier runs leave nothing behind.
    /// </summary>
    public void RefreshRecommendMarkInfo() {
      this.m_removeItemRecommedMarkInfoList.Clear();
      foreach (StoreItemRecommendMarkInfo recommendMarkInfo in this.m_itemStoreRecommendMarkDC.GetStoreItemRecommendMarkInfos()) {
        if (this.GetMSStoreItemById(recommendMarkInfo.m_itemType, recommendMarkInfo.m_configId, recommendMarkInfo.m_isBind, false) == null)
          this.m_removeItemRecommedMarkInfoList.Add(recommendMarkInfo);
      }
      foreach (StoreItemRecommendMarkInfo recommendMarkInfo in this.m_removeItemRecommedMarkInfoList)
        this.m_itemStoreRecommendMarkDC.RemoveStoreItemRecommendMarkInfo(recommendMarkInfo);
    }

    /// <summary>
    /// Returns the live cache rather than a copy, so a caller that needs it after
    /// ClearNewGetItemInfos must copy it first.
    /// </summary>
    public List<ItemInfo> GetNewGetItemInfos() {
      return this.m_newGetItemCacheList;
    }

    public void ClearNewGetItemInfos() {
      this.m_newGetItemCacheList.Clear();
    }

    /// <summary>
    /// Makes every store item an LBStoreItemClient, which the casts in the list and lookup methods
    /// rely on.
    /// </summary>
    protected override LBStoreItem CreateLBStoreItemByItemInfo(StoreItemInfo itemInfo) {
      return new LBStoreItemClient(itemInfo);
    }

    /// <summary>
    /// Adds a new item through the base class with no operation-log cause or location. The default
    /// index of -1 is passed through as given.
    /// </summary>
    public LBStoreItem AddStoreItemDirectly(
        StoreItemType itemType,
        int itemConfigId,
        int count,
        bool isBind = true,
        ItemSuspendReason suspendReason = ItemSuspendReason.Invalid,
        int index = -1,
        ulong instanceId = 0) {
      return this.AddNewItemDirectly(itemType, itemConfigId, count, isBind, suspendReason,
          index, instanceId, OperateLogItemChangeType.None, null);
    }

    /// <summary>
    /// Builds a fresh ItemInfo and always passes isDelete false, so the slot comes back as live.
    /// </summary>
    protected LBStoreItem ReInitStoreItem(
        int index,
        StoreItemType itemType,
        int itemConfigId,
        int count,
        bool isBind,
        bool isFreezing,
        ulong instanceId,
        uint flag) {
      ItemInfo itemInfo = new ItemInfo() {
            m_configId = itemConfigId,
            m_count = count,
            m_isBind = isBind,
            m_type = itemType,
            m_instanceId = instanceId,
            m_isFreezing = isFreezing
          };
      return this.ReInitStoreItem(index, itemInfo, false, flag);
    }

    /// <summary>
    /// Requires an existing item at index, and the callers only reach it after finding one. The
    /// container is written first, and the cached item is then reinitialized from
    /// GetInternalStoreItemInfo.
    /// </summary>
    protected LBStoreItem ReInitStoreItem(
        int index,
        ItemInfo itemInfo,
        bool isDelete,
        uint flag) {
      LBStoreItem itemByIndex = this.GetItemByIndex(index);
      this.m_itemStoreDC.UpdateStoreItemInfo(index, itemInfo, isDelete, flag);
      itemByIndex.Reinitlize(itemByIndex.GetInternalStoreItemInfo());
      return itemByIndex;
    }

    /// <summary>
    /// Callers test the GetNewItem bit with bitwise AND against Default (zero), so more bits can be
    /// combined.
    /// </summary>
    [Flags]
    public enum ItemUpdateReason {
      Default = 0,
      GetNewItem = 1
    }
  }
}

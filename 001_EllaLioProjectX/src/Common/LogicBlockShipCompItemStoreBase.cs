/*
 * Keeps a ship's cargo hold as a list of item wrappers that mirror entries in the ship's data
 * container. It also keeps a separate contraband list and a cached used-space total. Initialize
 * must run first to bind the owner ship, its data container and an optional base item store;
 * PostInitialize then loads the saved items, picks out contraband and computes used space. The
 * Check methods only validate moves between the hold and the base store, returning 0 or a negative
 * code without changing state. The changing paths keep the data container, both lists and the
 * dirty flag in step, so GetSpaceUsed recomputes the total only when needed.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public partial class LogicBlockShipCompItemStoreBase
    {
        /// <summary>
        /// Raised at the end of OnEmptyShipItemStore, after both lists are cleared; NonSerialized
        /// on the backing field keeps handlers out of serialization.
        /// </summary>
        [field: NonSerialized]
        public event Action EventOnEmptyShipItemStore;

       
        /// <summary>
        /// Optional base store from Initialize. RemoveItemImpl tests it for null, but the transfer
        /// checks and the linked-item branch of DestoryAllShipStoreItems call it directly, so they
        /// need it set.
        /// </summary>
        protected LogicBlockItemStoreBase lbItemStore;

        /// <summary>
        /// Optional allocator given to Initialize; stays null when the caller passes none.
        /// </summary>
        protected Func<ulong> m_instanceIdAllocator = null;

        /// <summary>
        /// One wrapper per stack in the hold, in load and add order; every lookup below scans it
        /// linearly and returns the first match.
        /// </summary>
        protected List<LBShipStoreItemBase> m_shipStoreItemList = new List<LBShipStoreItemBase>();
        // contraband
        protected List<LBShipStoreItemBase> m_shipStoreContrabandList = new List<LBShipStoreItemBase>();
        // ship item store space
        protected ulong m_shipItemStoreCurrUsedSize = 0;
        /// <summary>
        /// When true, GetSpaceUsed recomputes m_shipItemStoreCurrUsedSize before returning it;
        /// RemoveItemImpl, OnEmptyShipItemStore and DestoryAllShipStoreItems set it.
        /// </summary>
        protected bool m_shipItemStoreCurrUsedSizeDirty = false;
  
        protected ILBSpaceShipBasic m_ownerShip = null;
        /// <summary>
        /// Either cast may yield null; GetSpaceMax picks its size source by which one succeeded,
        /// and the transfer checks require the static form.
        /// </summary>
        protected ILBStaticPlayerShip m_ownerShipStatic = null;
        protected ILBInSpaceShip m_ownerShipInSpace = null;
        /// <summary>
        /// Cached from the owner; all stored adds, count updates and removals in this class go
        /// through it.
        /// </summary>
        protected IShipDataContainer m_shipDC = null;

        #region StoreSpace

        public bool Initialize(ILBSpaceShipBasic ownerShip, LogicBlockItemStoreBase lbItemStore = null, Func<ulong> InstanceIdAllocator = null)
        {
            m_ownerShip = ownerShip;
            m_ownerShipStatic = m_ownerShip as ILBStaticPlayerShip;
            m_ownerShipInSpace = m_ownerShip as ILBInSpaceShip;
            m_shipDC = ownerShip.GetShipDataContainer();

            // The check runs after the fields are assigned, so a rejected owner leaves this
            // instance partly set when the exception propagates; otherwise the method returns
            // true.
            if (!(m_ownerShip is ILBShipItemStoreContainer))
            {
                throw new ApplicationException("ownerShip must be a impl of ILBShipItemStoreContainer");
            }

            this.lbItemStore = lbItemStore;
            

            m_instanceIdAllocator = InstanceIdAllocator;
 
            return true;
        }


        public virtual bool PostInitialize()
        {
            var shipStoreItemInfos = m_ownerShip.GetShipDataContainer().GetShipStoreItemList();
            foreach (var shipStoreItemInfo in shipStoreItemInfos)
            {
                // Wrappers come from the virtual factory, so a subclass override decides their
                // concrete type.
                m_shipStoreItemList.Add(CreateLBShipStoreItemByShipStoreItemInfo(shipStoreItemInfo));
            }
            // fetch contraband
            foreach (var lbSSItem in m_shipStoreItemList)
            {
                if (IsContraband(lbSSItem))
                {
                    m_shipStoreContrabandList.Add(lbSSItem);
                }
            }
            // Computes the total directly rather than through the dirty flag, so the cache is
            // valid as soon as PostInitialize returns.
            CalcShipItemStoreCurrUsedSize();
            return true;
        }

        public ulong GetSpaceMax()
        {
            // The static interface is tested first, so an owner implementing both uses its static
            // properties calculator; an owner implementing neither falls back to the config
            // StoreSize.
            if (m_ownerShipStatic != null)
            {
                return (ulong)m_ownerShipStatic.GetLBPropertiesCalc().CalcPropertiesById(EllaLio.ConfigData.PropertiesId.PropertiesId_ShipItemStoreSize_Final);
            }
            else if (m_ownerShipInSpace != null)
            {
                return (ulong)m_ownerShipInSpace.GetLBPropertiesCalc().CalcPropertiesById(EllaLio.ConfigData.PropertiesId.PropertiesId_ShipItemStoreSize_Final);
            }
            else
            {
                return (ulong)m_ownerShip.GetShipConfInfo().StoreSize;
            }
        }

        public ulong GetSpaceUsed()
        {
            if (m_shipItemStoreCurrUsedSizeDirty)
            {
                // The flag is cleared before recomputing, and the recomputation runs only on the
                // first read after a change.
                m_shipItemStoreCurrUsedSizeDirty = false;
                CalcShipItemStoreCurrUsedSize();
            }
            return m_shipItemStoreCurrUsedSize;
        }

        public ulong GetSpaceFree()
        {
            ulong max = GetSpaceMax();
            ulong used = GetSpaceUsed();
            // Clamped at zero: max 100 and used 120 gives 0 instead of wrapping around as unsigned
            // subtraction would.
            if (max > used)
            {
                return max - used;
            }
            else
            {
                return 0;
            }
        }

        public bool HasSpace(ulong size)
        {
            return GetSpaceFree() >= size;
        }

        public bool HasSpace(float size)
        {
            // Fractional sizes round up, so HasSpace(2.1f) asks for 3 free units.
            return HasSpace((ulong)Math.Ceiling(size));
        }

        public bool HasSpace()
        {
            // True whenever at least one unit is free, whatever size the next item needs.
            return GetSpaceFree() != 0;
        }

        #endregion

        #region ShipStoreItemQuery

        public LBShipStoreItemBase GetShipStoreItemByStoreIndex(int index)
        {
            foreach (var item in m_shipStoreItemList)
            {
                // RemoveItemImpl treats -1 as "not linked to the base store", so asking for index
                // -1 returns the first unlinked stack.
                if (item.GetStoreIndex() == index)
                {
                    return item;
                }
            }

            return null;
        }

        public List<LBShipStoreItemBase> GetShipStoreItemList()
        {
            // Returns the live list rather than a copy; changes made through it skip the
            // contraband list, the data container and the dirty flag.
            return m_shipStoreItemList;
        }

        public LBShipStoreItemBase GetShipStoreItemByInsId(ulong insId)
        {
            foreach (var item in m_shipStoreItemList)
            {
                if (item.GetInstanceId() == insId)
                {
                    return item;
                }
            }

            return null;
        }
        public LBShipStoreItemBase GetShipStoreItemByConfigId(StoreItemType itemType, int itemId, bool isBind = false, bool isFreezing = false)
        {
            foreach (var item in m_shipStoreItemList)
            {
                // All four keys must match, so bound, freezing and plain stacks of one config id
                // are separate entries.
                if (item.GetItemType() == itemType &&
                    item.GetConfigId() == itemId &&
                    item.IsBind() == isBind &&
                    item.IsFreezing() == isFreezing)
                {
                    return item;
                }
            }

            return null;
        }
        public int GetShipStoreItemCountByConfigId(StoreItemType itemType, int itemId)
        {
            // Sums the first bound stack, the first freezing stack and the first plain stack: 3
            // bound, 2 freezing and 5 plain gives 10. A stack that is both bound and freezing is
            // not counted.
            var bindedItem = GetShipStoreItemByConfigId(itemType, itemId, true, false);
            int bindedCount = bindedItem != null ? bindedItem.GetItemCount() : 0;

            var freezingItem = GetShipStoreItemByConfigId(itemType, itemId, false, true);
            int freezingCount = freezingItem != null ? freezingItem.GetItemCount() : 0;

            var normalItem = GetShipStoreItemByConfigId(itemType, itemId, false, false);
            int normalCount = normalItem != null ? normalItem.GetItemCount() : 0;

            return bindedCount + normalCount + freezingCount;
        }

        public bool HasContraband()
        {
            // Reads only the cached list, so it reflects contraband added or removed through this
            // class's own paths.
            return m_shipStoreContrabandList != null && m_shipStoreContrabandList.Count > 0;
        }

        #endregion
       
        #region StoreItemOperate

        public int CheckTransformItemFromMSStore2Ship(LBStoreItem srcMSStoreItem, int count)
        {
            // Checks run in a fixed order and the first failure decides the code: count 0 on a
            // ship in space returns -104, not -202.
            if (count <= 0)
            {
                return -104;
            }

            // Passes only for static ships in the InHangar state; an in-space owner leaves
            // m_ownerShipStatic null and gets -202.
            if (m_ownerShipStatic == null || m_ownerShipStatic.GetLBStaticBasicCtx().GetShipState() != ShipState.InHangar)
            {
                return -202;
            }

            if (!srcMSStoreItem.IsInBaseStore())
            {
                return -105;
            }

            if (srcMSStoreItem.GetItemCount() < count)
            {
                return -103;
            }

            // Space for count units of the source item is tested against this hold, so partial
            // stacks can be moved.
            ulong spaceSize = srcMSStoreItem.GetSelfSingleItemOccupySize(count);
            if (!HasSpace(spaceSize))
            {
                return -111;
            }

            return 0;
        }

        public int CheckTransformItemListFromMSStore2Ship(List<int> storeItemIndexList, out List<LBStoreItem> srcMSStoreItemList)
        {
            srcMSStoreItemList = null;
            ulong spaceSize = 0;

            if (storeItemIndexList == null || storeItemIndexList.Count == 0)
            {
                return -101;
            }

            if (m_ownerShipStatic == null || m_ownerShipStatic.GetLBStaticBasicCtx().GetShipState() != ShipState.InHangar)
            {
                return -202;
            }

            // The out list is allocated only after the early checks, so -101 and -202 leave it
            // null, while a failure inside the loop leaves the items gathered so far.
            srcMSStoreItemList = new List<LBStoreItem>();
            foreach (var idx in storeItemIndexList)
            {
                // Indices refer to the base store, not the hold; a repeated index adds its stack
                // twice to both the list and the space total.
                var item = lbItemStore.GetItemByIndex(idx);
                if (item == null)
                {
                    return -101;
                }

                if (!item.IsInBaseStore())
                {
                    return -105;
                }

                if (item.GetItemCount() <= 0)
                {
                    return -104;
                }

                srcMSStoreItemList.Add(item);
                // The full stack's size is added, so each listed index is checked as a whole-stack
                // move.
                spaceSize += item.GetSelfOccupySize();
            }

            if (!HasSpace(spaceSize))
            {
                return -111;
            }

            return 0;
        }

        public int CheckTransformItemFromShip2MSStore(LBShipStoreItemBase srcShipStoreItem, int count)
        {
            if (count <= 0)
            {
                return -104;
            }

            if (m_ownerShipStatic == null || m_ownerShipStatic.GetLBStaticBasicCtx().GetShipState() != ShipState.InHangar)
            {
                return -202;
            }

            if (srcShipStoreItem.GetItemCount() < count)
            {
                return -103;
            }

            // space check
            object itemConfigInfo = LBStoreItem.GetStoreItemConfigData(srcShipStoreItem.GetConfigId(), srcShipStoreItem.GetItemType());
            // Space is measured from the item's config and the requested count, and tested against
            // the base store, which fails with -102 rather than the hold's -111.
            ulong spaceSizeNeed = LBStoreItem.GetStoreItemOccupySize(itemConfigInfo, count);
            if (!lbItemStore.HasSpace(spaceSizeNeed))
            {
                return -102;
            }

            return 0;
        }

        public int CheckTransformItemListFromShip2MSStore(List<int> srcShipStoreItemIndexList, out List<LBShipStoreItemBase> srcShipStoreItemList)
        {
            srcShipStoreItemList = null;
            ulong spaceSize = 0;

            if (srcShipStoreItemIndexList == null || srcShipStoreItemIndexList.Count == 0)
            {
                return -101;
            }

            if (m_ownerShipStatic == null || m_ownerShipStatic.GetLBStaticBasicCtx().GetShipState() != ShipState.InHangar)
            {
                return -202;
            }

            srcShipStoreItemList = new List<LBShipStoreItemBase>();
            foreach (var idx in srcShipStoreItemIndexList)
            {
                // These indices are hold store indices, matched through
                // GetShipStoreItemByStoreIndex.
                var shipStoreItem = GetShipStoreItemByStoreIndex(idx);
                // A missing wrapper, a wrapper without info and an empty stack all give the same
                // code, -105.
                if (shipStoreItem == null || shipStoreItem.GetShipStoreItemInfo() == null ||
                   shipStoreItem.GetItemCount() == 0)
                {
                    return -105;
                }

                srcShipStoreItemList.Add(shipStoreItem);

                object itemConfigInfo = LBStoreItem.GetStoreItemConfigData(shipStoreItem.GetConfigId(), shipStoreItem.GetItemType());
                // Each stack is sized at its full count, so the whole stack is treated as moving.
                spaceSize += LBStoreItem.GetStoreItemOccupySize(itemConfigInfo, shipStoreItem.GetItemCount());
            }

            if (!lbItemStore.HasSpace(spaceSize))
            {
                return -102;
            }
            
            return 0;
        }



        public int CheckTransformAllItemFromShip2MSStore()
        {
            if (m_ownerShipStatic == null || m_ownerShipStatic.GetLBStaticBasicCtx().GetShipState() != ShipState.InHangar)
            {
                return -202;
            }

            ulong spaceSize = 0;
            // Every stack is sized at full count and tested against the base store as one total,
            // so a single oversized stack fails the whole move.
            foreach (var shipStoreItem in this.m_shipStoreItemList)
            {
                object itemConfigInfo = LBStoreItem.GetStoreItemConfigData(shipStoreItem.GetConfigId(), shipStoreItem.GetItemType());
                ulong storeItemSpaceSize = LBStoreItem.GetStoreItemOccupySize(itemConfigInfo, shipStoreItem.GetItemCount());

                spaceSize += storeItemSpaceSize;
            }

            if (!lbItemStore.HasSpace(spaceSize))
            {
                return -102;
            }

            return 0;
        }

        public int CheckAddItemAutoOverlay(StoreItemType itemType, int configId, int count, bool fill2JustFull, bool skipSpaceCheck, out int erroCode)
        {
            // The return value is how many units fit, and erroCode carries the failure; every
            // failure returns 0 units.
            erroCode = 0;

            if (count <= 0)
            {
                erroCode = -104;
                return 0;
            }

            object itemConfigInfo = LBStoreItem.GetStoreItemConfigData(configId, itemType);
            if (itemConfigInfo == null)
            {
                erroCode = -106;
                return 0;
            }

            // Unless skipSpaceCheck is set, a full hold fails here before any item size is looked
            // at.
            if (!skipSpaceCheck && !this.HasSpace())
            {
                erroCode = -111;
                return 0;
            }

            if (fill2JustFull)
            {
                float siglenItemOccupySize = LBStoreItem.GetOneSingleStoreItemOccupySize(itemConfigInfo);
                var checkTransform = GetSpaceMax() - GetSpaceUsed();
                // Items with zero unit size always fit, so the full count is returned.
                if (siglenItemOccupySize == 0)
                {
                    return count;
                }
                else
                {
                    // Ceiling rounds up: 10 free units at 3 per item gives Ceiling(3.33) = 4, then
                    // Min with count, so count 2 returns 2.
                    return (int)Math.Min(Math.Ceiling(checkTransform / siglenItemOccupySize), count);
                }
            }
            else
            {
                // Without fill2JustFull the request is all or nothing: either the whole count fits
                // or 0 is returned with -111.
                ulong storeItemOccupySize = LBStoreItem.GetStoreItemOccupySize(itemConfigInfo, count);
                if (!skipSpaceCheck && !this.HasSpace(storeItemOccupySize))
                {
                    erroCode = -111;
                    return 0;
                } 
                else
                {
                    return count;
                }
            }
        }

        public int CheckRemoveItem(LBShipStoreItemBase shipStoreItem, int count)
        {
            if (count <= 0)
            {
                // Order decides the reported code: count, then stack size, then the quest-item
                // rule, so quest items never pass this check.
                return -104;
            }

            if (shipStoreItem.GetItemCount() < count)
            {
                return -103;
            }

            if (shipStoreItem.GetItemType() == StoreItemType.StoreItemType_QuestItem)
            {
                return -109;
            }

            return 0;
        }
        #endregion

        #region Interior

        protected bool CheckContraband(List<LBShipStoreItemBase> itemList)
        {
            foreach (var itemInfo in itemList)
            {
                // Stops at the first contraband item; an empty list gives false.
                if (IsContraband(itemInfo))
                {
                    return true;
                }
            }

            return false;
        }

        protected bool IsContraband(LBShipStoreItemBase lbItemInfo)
        {
            if (lbItemInfo != null)
            {
                // Only Normal-type items whose config resolves to ConfigDataNormalItemInfo with
                // the illegal trade good type count; null wrappers and every other type give
                // false.
                if (lbItemInfo.GetItemType() == StoreItemType.StoreItemType_Normal)
                {
                    var lbStoreItem = LBStoreItem.GetStoreItemConfigData(lbItemInfo.GetConfigId(), lbItemInfo.GetItemType())
                        as ConfigDataNormalItemInfo;
                    if (lbStoreItem != null)
                    {
                        return lbStoreItem.NormalItemType == NormalItemType.NormalItemType_TradeIllegalGood;
                    }
                }
            }

            return false;
        }

        protected void CalcShipItemStoreCurrUsedSize()
        {
            m_shipItemStoreCurrUsedSize = 0;
            // Each stack's size is looked up from its config and count, so the cost grows with the
            // number of stacks.
            foreach (var lbItem in m_shipStoreItemList)
            {
                object itemConfigInfo = LBStoreItem.GetStoreItemConfigData(lbItem.GetConfigId(), lbItem.GetItemType());
                m_shipItemStoreCurrUsedSize += LBStoreItem.GetStoreItemOccupySize(itemConfigInfo, lbItem.GetItemCount());
            }
        }

        protected virtual LBShipStoreItemBase CreateLBShipStoreItemByShipStoreItemInfo(ShipStoreItemInfo itemInfo)
        {
            // Factory hook used by PostInitialize and AddShipStoreItemImpl; overriding it changes
            // the wrapper type in both.
            return new LBShipStoreItemBase(itemInfo);
        }

        protected virtual void RemoveItemImpl(LBShipStoreItemBase destItem, int count, OperateLogItemChangeType operateLogCauseId = OperateLogItemChangeType.None, string operateLogLocation = null)
        {
            if (destItem == null)
            {
                return;
            }

            // Null wrappers and non-positive counts return silently, with no change logged.
            if (count <= 0)
            {
                return;
            }

            // Only a count strictly below the stack size reduces it; an equal or larger count
            // removes the whole stack, so removing 10 from a stack of 7 removes 7.
            if (destItem.GetItemCount() > count)
            {
                // A stack linked to a base store index is updated in the base store, which does
                // the logging; an unlinked one is reported through OutShipStoreItemChange.
                if (destItem.GetStoreIndex() != -1 && lbItemStore != null)
                {
                    var itemInMSStore = lbItemStore.GetItemByIndex(destItem.GetStoreIndex());
                    lbItemStore.UpdateItemDirectly(itemInMSStore, destItem.GetItemCount() - count, -1 * count,
                        operateLogCauseId, operateLogLocation);
                }
                else
                {
                    OutShipStoreItemChange(destItem.GetItemInfo(), -1 * count, destItem.IsFreezing(),
                        operateLogCauseId, operateLogLocation);
                }

                // The new count is computed from the wrapper's current count, so the container
                // update must come before ReduceItemCount.
                m_shipDC.UpdataShipStoreItem(destItem.GetShipStoreItemInfo(), destItem.GetItemCount() - count, destItem.IsFreezing());        
                destItem.ReduceItemCount(count);
                m_shipItemStoreCurrUsedSizeDirty = true;
            }
            else
            {
                if (destItem.GetStoreIndex() != -1 && lbItemStore != null)
                {
                    var itemInMSStore = lbItemStore.GetItemByIndex(destItem.GetStoreIndex());
                    lbItemStore.RemoveItemDirectly(itemInMSStore, operateLogCauseId, operateLogLocation);
                }
                else
                {
                    OutShipStoreItemChange(destItem.GetItemInfo(), -1* destItem.GetItemCount(), 
                        destItem.IsFreezing(), operateLogCauseId, operateLogLocation);
                }
                // A full removal must update the data container, the item list and the contraband
                // list together so later lookups and HasContraband agree.
                m_shipDC.RemoveShipStoreItem(destItem.GetShipStoreItemInfo());
                m_shipStoreItemList.Remove(destItem);
                // IsContraband reads config data, so it still works on the wrapper just taken out
                // of the list.
                if (IsContraband(destItem))
                {
                    m_shipStoreContrabandList.Remove(destItem);
                }

                m_shipItemStoreCurrUsedSizeDirty = true;
            }
        }

        protected LBShipStoreItemBase AddShipStoreItemImpl(int storeItemIndex, StoreItemType itemType, int configId,
            bool isBind, bool isFreezing, int count, ulong instanceId)
        {
            // Builds the stored info, registers it with the data container, wraps it and tracks
            // contraband. It neither checks space nor merges with a matching stack, so repeated
            // calls create separate stacks.
            ShipStoreItemInfo storeItemInfo = new ShipStoreItemInfo();

            storeItemInfo.m_itemInfo = new ItemInfo()
            {
                m_configId = configId,
                m_type = itemType,
                m_count = count,
                m_isBind = isBind, 
                m_instanceId = instanceId
            };

            storeItemInfo.m_storeIndex = storeItemIndex;
            storeItemInfo.m_isFreezing = isFreezing;

            this.m_shipDC.AddShipStoreItem(storeItemInfo);
            var lbStoreItem = CreateLBShipStoreItemByShipStoreItemInfo(storeItemInfo);
            this.m_shipStoreItemList.Add(lbStoreItem);
            if (IsContraband(lbStoreItem))
            {
                this.m_shipStoreContrabandList.Add(lbStoreItem);
            }

            return lbStoreItem;
        }

        /// <summary>
        /// Wipes the hold with no base store updates and marks the used size dirty. The
        /// change count is reported as the positive stack size, unlike the removal paths.
        /// </summary>
        public void OnEmptyShipItemStore( int sceneId=0)
        {
            foreach (var si in m_shipStoreItemList)
            {
                this.m_shipDC.RemoveShipStoreItem(si.GetShipStoreItemInfo());
                // sceneId becomes the log location string, so the default 0 is logged as "0".
                OutShipStoreItemChange(si.GetItemInfo(), si.GetItemCount(), si.IsFreezing(),
                    OperateLogItemChangeType.EmptyShipItemStore, sceneId.ToString());
            }

            // Both lists are cleared only after the loop, because changing m_shipStoreItemList
            // inside the foreach would throw.
            this.m_shipStoreItemList.Clear();
            this.m_shipStoreContrabandList.Clear();
            m_shipItemStoreCurrUsedSizeDirty = true;

            // Raised after the state is cleared, so handlers see an empty hold.
            if (EventOnEmptyShipItemStore != null)
            {
                EventOnEmptyShipItemStore();
            }
        }

        /// <summary>
        /// Reporting hook for unlinked stack changes; the base version does nothing, so reports are
        /// dropped unless a subclass overrides it.
        /// </summary>
        public virtual void OutShipStoreItemChange(ItemInfo shipStoreItem, int changeCount, bool isFreezing,
            OperateLogItemChangeType operateLogCauseId = OperateLogItemChangeType.None, string operateLogLocation = null)
        {
            return;
        }

        public void MergeFreezingItemInShipStore(StoreItemType storeItemType, int itemId)
        {
            // Only unbound stacks take part; bound stacks of the same id are left alone.
            var freezingItem = GetShipStoreItemByConfigId(storeItemType, itemId, false, true);
            if (freezingItem == null)
            {
                return;
            }

            var normalItem = GetShipStoreItemByConfigId(storeItemType, itemId, false, false);
            if (normalItem == null)
            {
                // With no plain stack, the freezing stack becomes plain in place: the container
                // entry is rewritten with isFreezing false, then the wrapper is told via
                // FreezingItemTimeout.
                m_shipDC.UpdataShipStoreItem(freezingItem.GetShipStoreItemInfo(), freezingItem.GetItemCount(), false);
                freezingItem.FreezingItemTimeout();
            }
            else
            {
                // The count is read before the freezing stack is removed; 4 freezing plus 6 plain
                // leaves one plain stack of 10. The total size does not change, so the dirty flag
                // is not set.
                int freezingCount = freezingItem.GetItemCount();

                this.m_shipDC.RemoveShipStoreItem(freezingItem.GetShipStoreItemInfo());
                this.m_shipStoreItemList.Remove(freezingItem);
                if (IsContraband(freezingItem))
                {
                    this.m_shipStoreContrabandList.Remove(freezingItem);
                }
               
                m_shipDC.UpdataShipStoreItem(normalItem.GetShipStoreItemInfo(),
                    normalItem.GetItemCount() + freezingCount, normalItem.IsFreezing());
               
                normalItem.AddItemCount(freezingCount);
            }

            return;
        }

        /// <summary>
        /// Every item is removed from the data container, and only items linked to a base store
        /// index are removed from the base store. The item list and the contraband list are both
        /// cleared.
        /// </summary>
        public void DestoryAllShipStoreItems(OperateLogItemChangeType operateLogCauseId = OperateLogItemChangeType.None)
        {
            foreach (var destItem in m_shipStoreItemList)
            {
                int msStoreIndex = destItem.GetStoreIndex();
                this.m_shipDC.RemoveShipStoreItem(destItem.GetShipStoreItemInfo());
                // A negative index means the stack has no base store entry, so only its container
                // record is removed.
                if (msStoreIndex < 0)
                {
                    continue;
                }

                // Any linked stack needs lbItemStore set, since it is called here without a null
                // test.
                var itemInMSStore = lbItemStore.GetItemByIndex(msStoreIndex);
                lbItemStore.RemoveItemDirectly(itemInMSStore, operateLogCauseId);
            }
            // Cleared after the loop for the same reason as in OnEmptyShipItemStore; unlike that
            // method, no change is reported and no event is raised.
            m_shipStoreItemList.Clear();
            m_shipStoreContrabandList.Clear();
            m_shipItemStoreCurrUsedSizeDirty = true;
        }
        #endregion

    }
}

using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The client's copy of a ship's cargo hold. It applies what the server has already decided:
    /// moves between the hold and the mother ship's item store, picks, sales, removals and the
    /// hold's sync events. For a ship in the hangar each cargo stack is also a suspended stack of
    /// the item store (StoreOnShip) at the stack's store index.
    /// </summary>
    [Serializable]
    public class LogicBlockShipCompItemStoreClient : LogicBlockShipCompItemStoreBase
    {
        [field: NonSerialized]
        public event Action<List<ShipStoreItemInfo>> EventOnSyncEventShipItemStoreAddItem;

        [field: NonSerialized]
        public event Action<List<ShipStoreItemInfo>> EventOnSyncEventShipItemStoreRemoveItem;

        /// <summary>
        /// The server time of the hold's last change; lists built from the hold compare it to
        /// know they are stale.
        /// </summary>
        public DateTime LastItemStoreUpdateTime;

        protected override LBShipStoreItemBase CreateLBShipStoreItemByShipStoreItemInfo(ShipStoreItemInfo itemInfo)
        {
            return new LBShipStoreItemClient(itemInfo);
        }

        /// <summary>
        /// Moves count items of an item store stack into the hold: they become the suspended stack
        /// at destIndex (instance id destInstanceId), which the hold lists as its stack of that
        /// index. isDeleteSrcItem tells whether the whole source stack went.
        /// </summary>
        /// <summary>
        /// Loads the self ship's hold from the in-space store item list the server sent, replacing
        /// whatever the block held before, and refreshes the contraband list and the used space.
        /// </summary>
        public bool InitializeShipStoreItem(List<ShipStoreItemInfo> shipStoreItemInfoList)
        {
            m_shipStoreItemList.Clear();
            m_shipStoreContrabandList.Clear();
            if (shipStoreItemInfoList != null)
            {
                foreach (ShipStoreItemInfo shipStoreItemInfo in shipStoreItemInfoList)
                {
                    LBShipStoreItemBase item = CreateLBShipStoreItemByShipStoreItemInfo(shipStoreItemInfo);
                    m_shipStoreItemList.Add(item);
                    if (IsContraband(item))
                    {
                        m_shipStoreContrabandList.Add(item);
                    }
                }
            }
            CalcShipItemStoreCurrUsedSize();
            MarkUpdated();
            return true;
        }

        public bool TransformItemFromMSStore2Ship(LBStoreItem srcItem, int count, int destIndex, ulong destInstanceId,
            out LBShipStoreItemClient destItem, out bool isDeleteSrcItem)
        {
            destItem = null;
            isDeleteSrcItem = false;
            LogicBlockItemStoreClient msStore = lbItemStore as LogicBlockItemStoreClient;
            if (srcItem == null || msStore == null || count <= 0)
            {
                return false;
            }

            StoreItemType itemType = srcItem.GetItemType();
            int configId = srcItem.GetConfId();
            bool isBind = srcItem.IsBind();
            bool isFreezing = srcItem.IsFreezing();
            isDeleteSrcItem = count >= srcItem.GetItemCount();

            LBStoreItem suspendedItem;
            if (!msStore.SuspendItem(srcItem, count, ItemSuspendReason.StoreOnShip, destIndex, destInstanceId, out suspendedItem))
            {
                isDeleteSrcItem = false;
                return false;
            }

            destItem = AddToShipStack(destIndex, itemType, configId, isBind, isFreezing, count, destInstanceId);
            MarkUpdated();
            return true;
        }

        /// <summary>
        /// Moves count items of a cargo stack back into the item store, to the stack at destIndex
        /// (instance id destInstanceId). isDeleteSrcItem tells whether the whole cargo stack went.
        /// </summary>
        public bool TransformItemFromShip2MSStore(LBShipStoreItemClient srcItem, int count, int destIndex, ulong destInstanceId,
            out LBStoreItem destItem, out bool isDeleteSrcItem)
        {
            destItem = null;
            isDeleteSrcItem = false;
            LogicBlockItemStoreClient msStore = lbItemStore as LogicBlockItemStoreClient;
            if (srcItem == null || msStore == null || count <= 0)
            {
                return false;
            }

            LBStoreItem suspendedItem = msStore.GetItemByIndex(srcItem.GetStoreIndex());
            if (suspendedItem == null || !msStore.ResumeItem(suspendedItem, count, destIndex, destInstanceId, out destItem))
            {
                return false;
            }

            isDeleteSrcItem = count >= srcItem.GetItemCount();
            TakeFromShipStack(srcItem, count);
            MarkUpdated();
            return true;
        }

        /// <summary>
        /// Adds items to the hold: onto the stack of the same kind that is neither frozen nor of
        /// the other binding, or as a new stack at storeIndex.
        /// </summary>
        public bool AddItemAutoOverlay(StoreItemType itemType, int configId, int count, int storeIndex, bool isBind,
            ulong instanceId, out LBShipStoreItemClient item)
        {
            item = null;
            if (count <= 0)
            {
                return false;
            }

            item = GetShipStoreItemByConfigId(itemType, configId, isBind, false) as LBShipStoreItemClient;
            if (item != null)
            {
                m_shipDC.UpdataShipStoreItem(item.GetShipStoreItemInfo(), item.GetItemCount() + count, false);
                item.AddItemCount(count);
                m_shipItemStoreCurrUsedSizeDirty = true;
                MarkUpdated();
                return true;
            }

            item = AddShipStoreItemImpl(storeIndex, itemType, configId, isBind, false, count, instanceId) as LBShipStoreItemClient;
            m_shipItemStoreCurrUsedSizeDirty = true;
            MarkUpdated();
            return item != null;
        }

        /// <summary>
        /// Removes items from the hold of a ship in space, from the stack of that kind, binding
        /// and frozen state. isDeleteSrcItem tells whether the whole stack went.
        /// </summary>
        public bool InspaceShipStoreItemRemove(StoreItemType itemType, int configId, bool isBind, bool isFreezing, int count,
            out bool isDeleteSrcItem)
        {
            isDeleteSrcItem = false;
            LBShipStoreItemBase item = GetShipStoreItemByConfigId(itemType, configId, isBind, isFreezing);
            if (item == null || CheckRemoveItem(item, count) != 0)
            {
                return false;
            }

            isDeleteSrcItem = count >= item.GetItemCount();
            RemoveItemImpl(item, count);
            MarkUpdated();
            return true;
        }

        /// <summary>
        /// Takes the sold items out of the hold; price is what they sell for together. Items the
        /// hold does not have enough of are skipped and add nothing to the price.
        /// </summary>
        public bool ShipStoreItemSale(List<ItemInfo> itemInfoList, out double price)
        {
            price = 0;
            bool allSold = true;
            foreach (ItemInfo itemInfo in itemInfoList)
            {
                LBShipStoreItemBase item = GetShipStoreItemByConfigId(itemInfo.m_type, itemInfo.m_configId, itemInfo.m_isBind, itemInfo.m_isFreezing);
                if (item == null || CheckRemoveItem(item, itemInfo.m_count) != 0)
                {
                    allSold = false;
                    continue;
                }
                price += LBStoreItem.GetSaleItemPrice(itemInfo.m_configId, itemInfo.m_type, itemInfo.m_count);
                RemoveItemImpl(item, itemInfo.m_count);
            }
            MarkUpdated();
            return allSold;
        }

        /// <summary>
        /// Sets the hold's stacks named in an update to the counts the server sent: a stack with a
        /// count of 0 goes, an unknown one is added.
        /// </summary>
        public void UpdateItemByStoreItemInfo(ShipStoreItemUpdateInfo updateInfo)
        {
            UpdateItemByShipStoreItemInfo(updateInfo.m_shipItem);
            UpdateItemByShipStoreItemInfo(updateInfo.m_shipFreezingItem);
            UpdateItemByShipStoreItemInfo(updateInfo.m_shipBindItem);
            MarkUpdated();
        }

        /// <summary>
        /// Empties the hold of a ship in the hangar into the item store: each cargo stack (by its
        /// store index) goes to the item store stack the server named.
        /// </summary>
        public void TransformAllItemFromShip2MSStore(List<StoreItemTransformInfo> resumedItemInfoList)
        {
            foreach (StoreItemTransformInfo transformInfo in resumedItemInfoList)
            {
                LBShipStoreItemClient srcItem = GetShipStoreItemByStoreIndex(transformInfo.m_fromIndex) as LBShipStoreItemClient;
                if (srcItem == null)
                {
                    continue;
                }
                LBStoreItem destItem;
                bool isDeleteSrcItem;
                TransformItemFromShip2MSStore(srcItem, srcItem.GetItemCount(), transformInfo.m_toIndex, transformInfo.m_toInstanceId,
                    out destItem, out isDeleteSrcItem);
            }
        }

        /// <summary>
        /// The hold's stacks that pass every filter (all of them for an empty filter list).
        /// </summary>
        public List<ILBStoreItemClient> GetFilteredItemList(List<Func<ILBStoreItemClient, bool>> filterlist)
        {
            List<ILBStoreItemClient> itemList = new List<ILBStoreItemClient>();
            foreach (LBShipStoreItemBase shipStoreItem in m_shipStoreItemList)
            {
                LBShipStoreItemClient item = shipStoreItem as LBShipStoreItemClient;
                if (item == null)
                {
                    continue;
                }
                bool passed = true;
                foreach (Func<ILBStoreItemClient, bool> filter in filterlist)
                {
                    if (!filter(item))
                    {
                        passed = false;
                        break;
                    }
                }
                if (passed)
                {
                    itemList.Add(item);
                }
            }
            return itemList;
        }

        /// <summary>
        /// The server added items to the hold in space; each is laid onto its stack.
        /// </summary>
        public void OnSyncEventShipItemStoreAddItem(List<ShipStoreItemInfo> itemList)
        {
            foreach (ShipStoreItemInfo itemInfo in itemList)
            {
                ItemInfo info = itemInfo.m_itemInfo;
                LBShipStoreItemBase item = GetShipStoreItemByConfigId(info.m_type, info.m_configId, info.m_isBind, itemInfo.m_isFreezing);
                if (item != null)
                {
                    m_shipDC.UpdataShipStoreItem(item.GetShipStoreItemInfo(), item.GetItemCount() + info.m_count, item.IsFreezing());
                    item.AddItemCount(info.m_count);
                }
                else
                {
                    AddShipStoreItemImpl(itemInfo.m_storeIndex, info.m_type, info.m_configId, info.m_isBind,
                        itemInfo.m_isFreezing, info.m_count, info.m_instanceId);
                }
            }
            m_shipItemStoreCurrUsedSizeDirty = true;
            MarkUpdated();

            if (EventOnSyncEventShipItemStoreAddItem != null)
            {
                EventOnSyncEventShipItemStoreAddItem(itemList);
            }
        }

        /// <summary>
        /// The server took items out of the hold in space; each count is taken from its stack.
        /// </summary>
        public void OnSyncEventShipItemStoreRemoveItem(List<ShipStoreItemInfo> itemList)
        {
            foreach (ShipStoreItemInfo itemInfo in itemList)
            {
                ItemInfo info = itemInfo.m_itemInfo;
                LBShipStoreItemBase item = GetShipStoreItemByConfigId(info.m_type, info.m_configId, info.m_isBind, itemInfo.m_isFreezing);
                if (item != null)
                {
                    RemoveItemImpl(item, info.m_count);
                }
            }
            MarkUpdated();

            if (EventOnSyncEventShipItemStoreRemoveItem != null)
            {
                EventOnSyncEventShipItemStoreRemoveItem(itemList);
            }
        }

        protected void UpdateItemByShipStoreItemInfo(ShipStoreItemInfo itemInfo)
        {
            if (itemInfo == null || itemInfo.m_itemInfo == null)
            {
                return;
            }

            ItemInfo info = itemInfo.m_itemInfo;
            LBShipStoreItemBase item = GetShipStoreItemByConfigId(info.m_type, info.m_configId, info.m_isBind, itemInfo.m_isFreezing);
            if (item == null)
            {
                if (info.m_count > 0)
                {
                    AddShipStoreItemImpl(itemInfo.m_storeIndex, info.m_type, info.m_configId, info.m_isBind,
                        itemInfo.m_isFreezing, info.m_count, info.m_instanceId);
                }
            }
            else if (info.m_count <= 0)
            {
                m_shipDC.RemoveShipStoreItem(item.GetShipStoreItemInfo());
                m_shipStoreItemList.Remove(item);
                m_shipStoreContrabandList.Remove(item);
            }
            else
            {
                m_shipDC.UpdataShipStoreItem(item.GetShipStoreItemInfo(), info.m_count, item.IsFreezing());
                item.SetItemCount(info.m_count);
            }
            m_shipItemStoreCurrUsedSizeDirty = true;
        }

        protected void MarkUpdated()
        {
            if (m_ownerShipStatic != null)
            {
                LastItemStoreUpdateTime = m_ownerShipStatic.GetLBPlayerContext().GetCurrServerTime();
            }
            else if (m_ownerShipInSpace != null)
            {
                LastItemStoreUpdateTime = m_ownerShipInSpace.GetSpaceCtx().GetCurrServerTime();
            }
        }

        /// <summary>
        /// Adds count to the hold's stack at storeIndex, or makes that stack.
        /// </summary>
        protected LBShipStoreItemClient AddToShipStack(int storeIndex, StoreItemType itemType, int configId, bool isBind,
            bool isFreezing, int count, ulong instanceId)
        {
            LBShipStoreItemClient item = GetShipStoreItemByStoreIndex(storeIndex) as LBShipStoreItemClient;
            if (item != null)
            {
                m_shipDC.UpdataShipStoreItem(item.GetShipStoreItemInfo(), item.GetItemCount() + count, item.IsFreezing());
                item.AddItemCount(count);
            }
            else
            {
                item = AddShipStoreItemImpl(storeIndex, itemType, configId, isBind, isFreezing, count, instanceId) as LBShipStoreItemClient;
            }
            m_shipItemStoreCurrUsedSizeDirty = true;
            return item;
        }

        /// <summary>
        /// Takes count from a cargo stack whose item store side has already been moved, so only
        /// the hold's own records change.
        /// </summary>
        protected void TakeFromShipStack(LBShipStoreItemBase item, int count)
        {
            if (item.GetItemCount() > count)
            {
                m_shipDC.UpdataShipStoreItem(item.GetShipStoreItemInfo(), item.GetItemCount() - count, item.IsFreezing());
                item.ReduceItemCount(count);
            }
            else
            {
                m_shipDC.RemoveShipStoreItem(item.GetShipStoreItemInfo());
                m_shipStoreItemList.Remove(item);
                m_shipStoreContrabandList.Remove(item);
            }
            m_shipItemStoreCurrUsedSizeDirty = true;
        }
    }
}

/*
 * Handles server acknowledgements and notifications for the player's main item store, the item
 * stores of hangar ships, store sales and ship salvage. Each ack handler logs the message. When
 * the result is OK, it replays the same change on the local client logic blocks, using the slot
 * indices and instance ids that the server sent, so local state matches the server. It then raises
 * the matching event with the result, whatever that result was. Notification handlers have no
 * result to check and apply their changes directly. The shared state is the player context's item
 * store, hangars, character, sail report and salvage block.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient
    {

        #region 船库系统逻辑

        /// <summary>
        /// Removes a batch of main-store items after the server confirms. Each index in
        /// StoreItemIndex loses its whole stack, because the count is read from the local item
        /// itself. Listeners are notified on success and on failure alike.
        /// </summary>
        protected void OnStoreItemBatchRemoveAck(StoreItemBatchRemoveAck msg)
        {
            Debug.Log(string.Format("OnStoreItemBatchRemoveAck msg.Result == {0}", msg.Result));
            if (msg.Result == ErrorCode.OK)
            {
                // The store is reached through the global player context from GameManager, not
                // through this instance directly.
                var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

                var lbStore = context.GetLBItemStore() as LogicBlockItemStoreClient;
                int deleteIndex = 0;
                foreach (var itemId in msg.StoreItemIndex)
                {
                    var lbStoreItem = lbStore.GetItemByIndex(itemId);
                    // An index the local store no longer holds is skipped, so the remaining
                    // indices in the batch are still removed.
                    if (lbStoreItem == null)
                    {
                        continue;
                    }
                    lbStore.RemoveMSStoreItemByIndex(itemId, lbStoreItem.GetItemCount(), out deleteIndex, OperateLogItemChangeType.None,null);     
                }
            }

            if (EventOnStoreItemBatchRemoveAck != null)
            {
                EventOnStoreItemBatchRemoveAck(msg.Result);
            }
        }

        /// <summary>
        /// Applies a confirmed batch sale to the main store. On success it credits the sale
        /// proceeds as bind money, then always reports the result.
        /// </summary>
        protected void OnStoreItemBatchSaleAck(StoreItemBatchSaleAck msg)
        {
            Debug.Log(string.Format("OnStoreItemBatchSaleAck msg.Result == {0}", msg.Result));
            if (msg.Result == ErrorCode.OK)
            {
                var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var lbStore = context.GetLBItemStore() as LogicBlockItemStoreClient;
                var storeItemIndexCountlist = new List<KeyValuePair<int, int>>();

                // Each protocol entry becomes a pair of store index and count. The Value is cast
                // to int.
                foreach (var keyValue in msg.StoreItemIndexCountList)
                {
                    storeItemIndexCountlist.Add(new KeyValuePair<int, int>(keyValue.Id, (int)keyValue.Value)); 
                }

                double oper = 0;
                // The store returns the sale total through oper. Money is only credited when the
                // store reports success. The cast to long drops any fraction, so 1234.9 becomes
                // 1234.
                if (lbStore.SaleMSStoreItemListByIndex(storeItemIndexCountlist, out oper))
                { 
                    m_lbCharacter.ModifyBindMoney((long)oper, OperatieLogMoneyChangeType.None);
                }
            }
            if (EventOnStoreItemBatchSaleAck != null)
            {
                EventOnStoreItemBatchSaleAck(msg.Result);
            }
        }

        /// <summary>
        /// Moves items from a hangar ship's store into the main store. The ship is found by the
        /// hangar index in the ack.
        /// </summary>
        protected void OnHangarShipTransformBatchItemToMSStoreAck(HangarShipTransformBatchItemToMSStoreAck msg)
        {
            Debug.Log(string.Format("OnHangarShipTransformBatchItemToMSStoreAck msg.Result == {0} HangarShipIndex == {1}", msg.Result, msg.HangarShipIndex));
            bool neeSaveItemDura = false;
            if (msg.Result == ErrorCode.OK)
            {
                var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                ILBStaticPlayerShip ss = context.GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(msg.HangarShipIndex);
                var lbShipStore = ss.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
                // Each transform moves the whole stack at FromIndex. It is placed at the
                // server-chosen ToIndex with the server-issued ToInstanceId, so later messages
                // that use those ids resolve locally.
                foreach (var itemTransformInfo in msg.ItemTransformInfo)
                {
                    var sourceItem = lbShipStore.GetShipStoreItemByStoreIndex(itemTransformInfo.FromIndex) as LBShipStoreItemClient;
                    LBStoreItem msItem = null;
                    lbShipStore.TransformItemFromShip2MSStore(sourceItem, sourceItem.GetItemCount(), itemTransformInfo.ToIndex, itemTransformInfo.ToInstanceId, out msItem,out neeSaveItemDura);
                }
            }
            if (EventOnHangarShipTransformBatchItemToMSStoreAck != null)
            {
                EventOnHangarShipTransformBatchItemToMSStoreAck(msg.Result);
            }
        }

        /// <summary>
        /// Moves items from the main store into a hangar ship's store. The source is looked up in
        /// the main store and the target is the ship store at ToIndex.
        /// </summary>
        protected void OnHangarShipTransformBatchItemFromMSStoreAck(HangarShipTransformBatchItemFromMSStoreAck msg)
        {
            Debug.Log(string.Format("OnHangarShipTransformBatchItemFromMSStoreAck msg.Result == {0} HangarShipIndex == {1}", msg.Result, msg.HangarShipIndex));
            bool neeSaveItemDura = false;
            if (msg.Result == ErrorCode.OK)
            {
                var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                var lbMsItemStore = context.GetLBItemStore() as LogicBlockItemStoreClient;
                ILBStaticPlayerShip ss = context.GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(msg.HangarShipIndex);
                var lbShipStore = ss.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;

                foreach (var itemTransformInfo in msg.ItemTransformInfo)
                {                
                    // The source index refers to the main store here, not the ship store, which is
                    // the reverse of the ship-to-store handlers.
                    var sourceItem = lbMsItemStore.GetItemByIndex(itemTransformInfo.FromIndex);

                    LBShipStoreItemClient steoreItem = null;
                    lbShipStore.TransformItemFromMSStore2Ship(sourceItem, sourceItem.GetItemCount(), itemTransformInfo.ToIndex, itemTransformInfo.ToInstanceId, out steoreItem, out neeSaveItemDura);
                }
            }

            if (EventOnHangarShipTransformBatchItemFromMSStoreAck != null)
            {
                EventOnHangarShipTransformBatchItemFromMSStoreAck(msg.Result);
            }
        }

        /// <summary>
        /// Handles the "move all" ack with the same per-item steps as the batch ship-to-store
        /// handler. Only the message type and the event raised differ.
        /// </summary>
        protected void OnHangarShipTransforAllItemToMSStoreAck(HangarShipTransformAllItemToMSStoreAck msg)
        {
            Debug.Log(string.Format("OnHangarShipTransforAllItemToMSStoreAck msg.Result == {0} HangarShipIndex == {1}", msg.Result, msg.HangarShipIndex));
            bool neeSaveItemDura = false;
            if (msg.Result == ErrorCode.OK)
            {
                var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                ILBStaticPlayerShip ss = context.GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(msg.HangarShipIndex);
                var lbShipStore = ss.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
                foreach (var itemTransformInfo in msg.ItemTransformInfo)
                {
                    var sourceItem = lbShipStore.GetShipStoreItemByStoreIndex(itemTransformInfo.FromIndex) as LBShipStoreItemClient;
                    LBStoreItem msItem = null;
                    lbShipStore.TransformItemFromShip2MSStore(sourceItem, sourceItem.GetItemCount(), itemTransformInfo.ToIndex, itemTransformInfo.ToInstanceId, out msItem,out neeSaveItemDura);
                }
            }
            if (EventOnHangarShipTransforAllItemToMSStoreAck != null)
            {
                EventOnHangarShipTransforAllItemToMSStoreAck(msg.Result);
            }
        }

        /// <summary>
        /// Moves ship items into the main store when the ship enters a station. It also records the
        /// moved items in the sail report.
        /// </summary>
        protected void OnHangarShipTransformItemToForStationEnterAck(HangarShipTransformItemToForStationEnterAck msg)
        {
            Debug.Log(string.Format("HangarShipTransformItemToForStationEnterAck msg.Result == {0}  HangarShipIndex == {1}", msg.Result, msg.HangarShipIndex));   
            bool neeSaveItemDura = false;
            if (msg.Result == ErrorCode.OK)
            {
                var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                ILBStaticPlayerShip ss = context.GetLBShipHangars().GetLBStaticPlayerShipByHangarIndex(msg.HangarShipIndex);
                var lbShipStore = ss.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
                List<ItemInfo> gatherItemList = new List<ItemInfo>(); //用于表示玩家驾驶飞船后获取到的任务物品，关闭任务界面表现会需要用到
                foreach (var itemTransformInfo in msg.ItemTransformInfo)
                {
                    var sourceItem = lbShipStore.GetShipStoreItemByStoreIndex(itemTransformInfo.FromIndex) as LBShipStoreItemClient;
                    // The copy of the item info is taken before the transfer, so the recorded
                    // entry reflects the item as it sat in the ship store.
                    gatherItemList.Add(new ItemInfo(sourceItem.GetItemInfo()));
                    LBStoreItem msItem = null;
                    lbShipStore.TransformItemFromShip2MSStore(sourceItem, sourceItem.GetItemCount(), itemTransformInfo.ToIndex, itemTransformInfo.ToInstanceId, out msItem, out neeSaveItemDura);
                }
                //添加统计需要统计此drop信息
                m_lbSailReport.AddSailGatherItem(gatherItemList);
            }
             
            // The event receives the result and the number of transfer entries in the message.
            // That count is reported even when the result is not OK.
            if (EventOnHangarShipTransformItemToForStationEnterAck != null)
            {
                EventOnHangarShipTransformItemToForStationEnterAck(msg.Result, msg.ItemTransformInfo.Count);
            }
        }


        /// <summary>
        /// Forwards the updated hangar info to UpdateShipHangarDetailInfo, which refreshes both the
        /// stored data section and the hangar logic block.
        /// </summary>
        protected void OnHangarShipDetailInfoUpdateNtf(HangarShipDetailInfoUpdateNtf msg)
        {
            Debug.Log(string.Format("OnHangarShipDetailInfoUpdateNtf: " + msg.HangarInfo));

            UpdateShipHangarDetailInfo(msg.HangarInfo);
        }

        /// <summary>
        /// Applies item updates to the ship the character currently flies.
        /// </summary>
        protected void OnShipStoreItemInfoSyncNtf(ShipStoreItemInfoSyncNtf msg)
        {
            Debug.Log(string.Format("OnShipStoreItemInfoSyncNtf: " + msg.ShipItemUpdateList.Count));
            var currShip = GetLBCharacter().GetCurrShip();
            var lbShipItemStoreClient = currShip == null ? null : currShip.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
            // If there is no current ship, or its store is not the client store type, the whole
            // update list is dropped.
            if(lbShipItemStoreClient != null)
            { 
                foreach (var itemInfo in msg.ShipItemUpdateList)
                {
                    // Each protocol entry is converted by CommonLogicUtil before the ship store
                    // applies it.
                    lbShipItemStoreClient.UpdateItemByStoreItemInfo(CommonLogicUtil.Convert2ShipStoreItemUpdateInfo(itemInfo));
                }
            }
        }

        /// <summary>
        /// Casts the raw state number from the message to ShipDestroyState and hands it to the
        /// hangars logic block, keyed by ship instance id.
        /// </summary>
        protected void OnShipDestroyStateSyncNtf(ShipDestroyStateSyncNtf msg)
        {
            Debug.Log(string.Format("OnShipDestroySyncNtf: " + msg.ShipInstanceId + " State: " + msg.ShipDestroyState));

            m_lbShipHanars.ShipDestroyStateSyncNtf(msg.ShipInstanceId, (ShipDestroyState)msg.ShipDestroyState);
        }

        /// <summary>
        /// On success, passes the hangar index, the salvage flag, the daily count used, the item id
        /// used and the real-money count to the salvage logic block. The event fires with the
        /// result in every case.
        /// </summary>
        private void OnHangarShipSalvageAck(HangarShipSalvageAck ack)
        {
            Debug.Log(string.Format("OnHangarShipSalvageAck: " + ack.HangarIndex + " IsSalvageShip: " + ack.IsSalvageShip));

            if (ack.Result == ErrorCode.OK)
            {
                m_lbShipSalavge.SalvageHangarShip(ack.HangarIndex, ack.IsSalvageShip, ack.UseSalvageDailyCount, ack.UseSalvageItemId, ack.UseRealMoneyCount);
            }

            if (EventOnHangarShipSalvageAck != null)
            {
                EventOnHangarShipSalvageAck(ack.Result);
            }
        }

        #endregion

        #region ShipStore部分

        /// <summary>
        /// Removes an item from the ship in space. The item is identified by type, id, bind and
        /// freezing flags and a count, not by slot index.
        /// </summary>
        protected void OnInSpaceShipSingleItemRemoveAck(InSpaceShipSingleItemRemoveAck msg)
        {
            Debug.Log(string.Format("OnInSpaceShipSingleItemRemoveAck: " + msg.Result));
            // This flag stays false unless the result is OK and the ship store exists. Listeners
            // always receive it alongside the result.
            bool needSaveDirtyItem = false;
            if (msg.Result == ErrorCode.OK)
            {
                // This handler uses SelfShip, while the sale and sync handlers use the character's
                // current ship.
                var lbShipItemStorecClient = SelfShip == null ? null : SelfShip.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;

                if (lbShipItemStorecClient != null)
                {
                    lbShipItemStorecClient.InspaceShipStoreItemRemove((StoreItemType)msg.StoreItemType, msg.StoreItemId, msg.StoreItemIsBind,msg.StoreItemIsFreezing, msg.StoreItemCount,out needSaveDirtyItem);
                }
            }

            if (EventOnInSpaceShipSingleItemRemoveAck != null)
            {
                EventOnInSpaceShipSingleItemRemoveAck(msg.Result, needSaveDirtyItem);
            }
        }

        /// <summary>
        /// Applies a confirmed ship-store sale. A Result of 0 is treated as success here.
        /// </summary>
        protected void OnShipStoreItemSaleAck(ShipStoreItemSaleAck msg)
        {
            Debug.Log(string.Format("ShipStoreItemSaleAck: " + msg.StoreItemList.Count));
            if (msg.Result == 0)
            {
                List<ItemInfo> itemInfoList = new List<ItemInfo>();
                // The protocol items are converted to ItemInfo first, because the ship store's
                // sale call takes that list.
                foreach (var shipItemInfo in msg.StoreItemList)
                {
                    itemInfoList.Add(CommonLogicUtil.Convert2ItemInfo(shipItemInfo));
                }

                var currShip = GetLBCharacter().GetCurrShip();

                var lbShipItemStorecClient = currShip == null ? null : currShip.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
                if (lbShipItemStorecClient != null)
                {
                    double oper = 0;
                    // As with the main-store sale, the proceeds come back through oper and are
                    // credited as bind money only when the sale call returns true.
                    if (lbShipItemStorecClient.ShipStoreItemSale(itemInfoList, out oper))
                    { 
                        m_lbCharacter.ModifyBindMoney((long)oper, OperatieLogMoneyChangeType.None);
                    }
                }
            }

            if (EventOnShipStoreItemSaleAck != null)
            {
                EventOnShipStoreItemSaleAck(msg.Result);
            }
        }

        /// <summary>
        /// Applies each update to the main store with the GetNewItem reason, whatever change the
        /// entry carries.
        /// </summary>
        protected void OnStoreItemUpdateNtf(StoreItemUpdateNtf msg)
        {
            Debug.Log(string.Format("OnStoreItemUpdateNtf: " + msg.UpdateList.Count));
            foreach (var proStoreItemUpdateInfo in msg.UpdateList)
            {
                var itemInfo = CommonLogicUtil.Convert2StoreItemUpdateInfo(proStoreItemUpdateInfo);
                m_lbItemStore.UpdateItemByStoreItemInfo(itemInfo, LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
            }
        }

        /// <summary>
        /// Moves quest items into the main store when a ship enters a station, on server
        /// notification. The ship is found by instance id rather than hangar index. Unlike the ack
        /// version, nothing is added to the sail report.
        /// </summary>
        protected void OnHangarShipTransformAllQuestItemForStationEnterNtf(HangarShipTransformAllQuestItemForStationEnterNtf ntf)
        {
            Debug.Log(string.Format("OnHangarShipTransformAllQuestItemForStationEnterNtf ShipInstanceId:{0}", ntf.ShipInstanceId));
            var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ILBStaticPlayerShip ss = context.GetLBShipHangars().GetILBStaticPlayerShipByInstanceId(ntf.ShipInstanceId, false);
            var lbShipStore = ss.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
            foreach (var itemTransformInfo in ntf.ItemTransformInfo)
            {
                var sourceItem = lbShipStore.GetShipStoreItemByStoreIndex(itemTransformInfo.FromIndex) as LBShipStoreItemClient;
                LBStoreItem msItem = null;
                bool neeSaveItemDura = false;
                lbShipStore.TransformItemFromShip2MSStore(sourceItem, sourceItem.GetItemCount(), itemTransformInfo.ToIndex, itemTransformInfo.ToInstanceId, out msItem, out neeSaveItemDura);
            }
            if (EventOnHangarShipTransformAllQuestItemForStationEnterNtf != null)
            {
                // The event carries only whether any item was moved. An empty list gives false.
                EventOnHangarShipTransformAllQuestItemForStationEnterNtf(ntf.ItemTransformInfo.Count != 0);
            }  
        }

        /// <summary>
        /// 飞船离开局内停泊超市接收
        /// </summary>
        protected void OnHangarShipTransformAllQuestItemForStationLeaveNtf(HangarShipTransformAllQuestItemForStationLeaveNtf ntf)
        {
            // This is the reverse of the enter notification: items leave the main store at
            // FromIndex and land in the ship store at ToIndex with the server's instance ids.
            Debug.Log(string.Format("OnHangarShipTransformAllQuestItemForStationLeaveNtf ShipInstanceId:{0}", ntf.ShipInstanceId));
            var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            ILBStaticPlayerShip ss = context.GetLBShipHangars().GetILBStaticPlayerShipByInstanceId(ntf.ShipInstanceId, false);
            var lbShipStore = ss.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;

            var lbItemStore = context.GetLBItemStore() as LogicBlockItemStoreClient;

            foreach (var itemTransformInfo in ntf.ItemTransformInfo)
            {
                // Looked up in the main store, since items flow from the main store to the ship
                // here.
                var sourceItem = lbItemStore.GetItemByIndex(itemTransformInfo.FromIndex);

                LBShipStoreItemClient steoreItem = null;
                bool neeSaveItemDura = false;
                lbShipStore.TransformItemFromMSStore2Ship(sourceItem, sourceItem.GetItemCount(), itemTransformInfo.ToIndex, itemTransformInfo.ToInstanceId, out steoreItem, out neeSaveItemDura);
            }
            if (EventOnHangarShipTransformAllQuestItemForStationLeaveNtf != null)
            {
                EventOnHangarShipTransformAllQuestItemForStationLeaveNtf(ntf.ItemTransformInfo.Count != 0);
            }   
        }

        /// <summary>
        /// Refreshes one hangar's cached data from the server's hangar info. The existing data
        /// section for that index is fetched first.
        /// </summary>
        private void UpdateShipHangarDetailInfo(ProDSShipHangarInfo updateHangarInfo)
        {
            DataSectionShipHangarInfo hangarInfo = GetDataSectionShipHangarInfoByIndex(updateHangarInfo.Index);
            Debug.Log("更新停机坪的详细信息:");
            // The high, middle and low slot contents are only logged; they change no state here.
            foreach (var highSlot in updateHangarInfo.ShipInfo.HighSlotList)
            {
                Debug.Log(string.Format("高槽:{0}", highSlot));
            }
            foreach (var middleSlot in updateHangarInfo.ShipInfo.MiddleSlotList)
            {
                Debug.Log(string.Format("中槽:{0}", middleSlot));
            }
            foreach (var lowSlot in updateHangarInfo.ShipInfo.LowSlotList)
            {
                Debug.Log(string.Format("低槽:{0}", lowSlot));
            }
            // The stored data section is overwritten first. After that, the hangars logic block is
            // renewed for the same index.
            UpdateDataSectionShipHangarInfo(hangarInfo, updateHangarInfo);
            m_lbShipHanars.RenewShipHangerInfo(updateHangarInfo.Index);
        }

        #endregion

        /// <summary>
        /// Because these are declared as C# events, code outside this class can only subscribe or
        /// unsubscribe; only this class can raise them.
        /// </summary>
        public event Action<int> EventOnHangarUnpackShipAck;

        public event Action<int, int> EventOnHangarPackShipAck;

        public event Action<int> EventOnHangarShipChangeNameAck;

        public event Action<int, bool> EventOnHangarShipAddWeaponEquip2SlotAck;

        public event Action<int, bool> EventOnHangarShipRemoveWeaponEquip2SlotAck;

        public event Action<int, int> EventOnHangarShipReloadAmmoAck;
    
    }
}

/*
 * Client-side handling of recharge purchases for the player context. The send methods build a
 * request from an id or a cached list version and push it through the shared network client. The
 * On... handlers take server acks and notifications, update the recharge item, order, item store
 * and character blocks, and then raise a matching event with the result code or an order instance
 * id. A successful buy ack records a new order, a successful cancel ack drops it, and a delivery
 * notification swaps in the delivered order and applies item and currency gains. Every member
 * first checks a static bridge field and, if it is set, hands the call to it instead of running
 * its own body.
 */
using System.Collections.Generic;
using System.Threading;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using UnityEngine;
using System;

// ReSharper disable once CheckNamespace
namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// Each static bridge field here is checked at the top of the member with the matching
        /// name. A non-null value receives the call (this plus the member's arguments), and the
        /// member returns at once, skipping all of its own code below.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_OnRechargeItemBuyAck;
        private static IL.DelegateBridge __Hotfix_OnRechargeItemBuyCancelAck;
        private static IL.DelegateBridge __Hotfix_OnRechargeItemDeliverNtf;
        private static IL.DelegateBridge __Hotfix_OnRechargeItemListAck;
        private static IL.DelegateBridge __Hotfix_SendRechargeGiftPackageBuyCancelReq;
        private static IL.DelegateBridge __Hotfix_SendRechargeGiftPackageListReq;
        private static IL.DelegateBridge __Hotfix_add_EventOnRechargeItemBuyAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnRechargeItemBuyCancelAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnRechargeItemDeliverNtf;
        private static IL.DelegateBridge __Hotfix_add_EventOnRechargeItemListAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnRechargeItemBuyAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnRechargeItemBuyCancelAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnRechargeItemDeliverNtf;
        private static IL.DelegateBridge __Hotfix_remove_EventOnRechargeItemListAck;
        #region NetMessage
        /// <summary>
        /// Asks for a pending order to be cancelled by its instance id. Returns false only when the
        /// network client reports that the send failed. True means the message was handed off, not
        /// that the cancel succeeded; nothing here waits for a reply.
        /// </summary>
        public bool SendRechargeGiftPackageBuyCancelReq(ulong orderInstanceId)
        {
            if (__Hotfix_SendRechargeGiftPackageBuyCancelReq != null)
                return __Hotfix_SendRechargeGiftPackageBuyCancelReq.__Gen_Delegate_Imp1414(this, orderInstanceId);
            Debug.Log(string.Format("SendMessage SendRechargeGiftPackageBuyCancelReq  orderInstanceId: {0}", orderInstanceId));
            var req = new RechargeGiftPackageBuyCancelReq()
            {
                OrderInstanceId = orderInstanceId,
            };
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendRechargeGiftPackageBuyCancelReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// The request carries only the list version cached by m_lbRechargeGiftPackage, not any
        /// list data.
        /// </summary>
        public bool SendRechargeGiftPackageListReq()
        {
            if (__Hotfix_SendRechargeGiftPackageListReq != null)
                return __Hotfix_SendRechargeGiftPackageListReq.__Gen_Delegate_Imp9(this);
            Debug.Log("SendMessage SendRechargeGiftPackageListReq");
            var req = new RechargeGiftPackageListReq
            {
                Version = m_lbRechargeGiftPackage.GetRechargeGiftPackageListVersion(),
            };
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendRechargeGiftPackageListReq fail");
                return false;
            }
            return true;
        }



        /// <summary>
        /// Raised by OnRechargeItemBuyAck with the result code and the order instance id. The id is
        /// 0 when the ack carries no order.
        /// </summary>
        public event Action<int, ulong> EventOnRechargeItemBuyAck
        {
            add
            {
                if (__Hotfix_add_EventOnRechargeItemBuyAck != null)
                {
                    __Hotfix_add_EventOnRechargeItemBuyAck.__Gen_Delegate_Imp5(this, value);
                    return;
                }


                // Lock-free subscribe: read the current delegate, build a combined one, and swap
                // it in only if the field still holds what was read. If another thread changed the
                // field in between, CompareExchange returns the newer value and the loop retries
                // with it, so concurrent subscriptions are not lost.
                Action<int, ulong> action;
                Action<int, ulong> comparand = this.m_eventOnRechargeItemBuyAck;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<int, ulong>>(ref this.m_eventOnRechargeItemBuyAck, (Action<int, ulong>)Delegate.Combine(action, value), comparand);
                }
                while (comparand != action);
            }
            remove
            {
                if (__Hotfix_remove_EventOnRechargeItemBuyAck != null)
                {
                    __Hotfix_remove_EventOnRechargeItemBuyAck.__Gen_Delegate_Imp5(this, value);
                    return;
                }

                // Same retry loop as add, but using Delegate.Remove. Removing a handler that was
                // never added yields the same delegate back, so the exchange succeeds and the loop
                // ends after one pass.
                Action<int, ulong> action;
                Action<int, ulong> comparand = this.m_eventOnRechargeItemBuyAck;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<int, ulong>>(ref this.m_eventOnRechargeItemBuyAck, (Action<int, ulong>)Delegate.Remove(action, value), comparand);
                }
                while (comparand != action);
            }
        }

        /// <summary>
        /// Raised by OnRechargeItemBuyCancelAck with the ack's result code alone.
        /// </summary>
        public event Action<int> EventOnRechargeItemBuyCancelAck
        {
            add
            {
                if (__Hotfix_add_EventOnRechargeItemBuyCancelAck != null)
                {
                    __Hotfix_add_EventOnRechargeItemBuyCancelAck.__Gen_Delegate_Imp5(this, value);
                    return;
                }


                // Same compare-and-swap retry as the buy event's accessors, here on
                // m_eventOnRechargeItemBuyCancelAck.
                Action<int> action;
                Action<int> comparand = this.m_eventOnRechargeItemBuyCancelAck;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnRechargeItemBuyCancelAck, (Action<int>)Delegate.Combine(action, value), comparand);
                }
                while (comparand != action);
            }
            remove
            {
                if (__Hotfix_remove_EventOnRechargeItemBuyCancelAck != null)
                {
                    __Hotfix_remove_EventOnRechargeItemBuyCancelAck.__Gen_Delegate_Imp5(this, value);
                    return;
                }

                Action<int> action;
                Action<int> comparand = this.m_eventOnRechargeItemBuyCancelAck;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnRechargeItemBuyCancelAck, (Action<int>)Delegate.Remove(action, value), comparand);
                }
                while (comparand != action);
            }
        }

        /// <summary>
        /// Raised by OnRechargeItemListAck with the result code, whether or not the local list was
        /// actually rebuilt.
        /// </summary>
        public event Action<int> EventOnRechargeItemListAck
        {
            add
            {
                if (__Hotfix_add_EventOnRechargeItemListAck != null)
                {
                    __Hotfix_add_EventOnRechargeItemListAck.__Gen_Delegate_Imp5(this, value);
                    return;
                }


                Action<int> action;
                Action<int> comparand = this.m_eventOnRechargeItemListAck;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnRechargeItemListAck, (Action<int>)Delegate.Combine(action, value), comparand);
                }
                while (comparand != action);
            }
            remove
            {
                if (__Hotfix_remove_EventOnRechargeItemListAck != null)
                {
                    __Hotfix_remove_EventOnRechargeItemListAck.__Gen_Delegate_Imp5(this, value);
                    return;
                }

                Action<int> action;
                Action<int> comparand = this.m_eventOnRechargeItemListAck;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnRechargeItemListAck, (Action<int>)Delegate.Remove(action, value), comparand);
                }
                while (comparand != action);
            }
        }

        /// <summary>
        /// Raised by OnRechargeItemDeliverNtf with the delivered order's instance id, after all
        /// local state has been updated.
        /// </summary>
        public event Action<ulong> EventOnRechargeItemDeliverNtf
        {
            add
            {
                if (__Hotfix_add_EventOnRechargeItemDeliverNtf != null)
                {
                    __Hotfix_add_EventOnRechargeItemDeliverNtf.__Gen_Delegate_Imp5(this, value);
                    return;
                }


                Action<ulong> action;
                Action<ulong> comparand = this.m_eventOnRechargeItemDeliverNtf;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<ulong>>(ref this.m_eventOnRechargeItemDeliverNtf, (Action<ulong>)Delegate.Combine(action, value), comparand);
                }
                while (comparand != action);
            }
            remove
            {
                if (__Hotfix_remove_EventOnRechargeItemDeliverNtf != null)
                {
                    __Hotfix_remove_EventOnRechargeItemDeliverNtf.__Gen_Delegate_Imp5(this, value);
                    return;
                }

                Action<ulong> action;
                Action<ulong> comparand = this.m_eventOnRechargeItemDeliverNtf;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<ulong>>(ref this.m_eventOnRechargeItemDeliverNtf, (Action<ulong>)Delegate.Remove(action, value), comparand);
                }
                while (comparand != action);
            }
        }

        public void OnRechargeItemBuyAck(RechargeItemBuyAck ack)
        {
            if (__Hotfix_OnRechargeItemBuyAck != null)
            {
                __Hotfix_OnRechargeItemBuyAck.__Gen_Delegate_Imp5(this, ack);
                return;
            }

            Debug.Log(string.Format("OnRechargeItemBuyAck result {0}", ack.Result));
            // Result 0 counts as success. Only then is the ack's order converted once and given
            // both to the item block as a purchase and to the order store as a new order. Any
            // other code leaves local state untouched.
            if (ack.Result == 0)
            {
                RechargeOrderInfo orderInfo = CommonLogicUtil.Convert2RechargeOrder(ack.Order);
                m_lbRechargeItem.OnRechargeItemBuy(orderInfo);
                m_lbRechargeOrder.AddRechargeOrder(orderInfo);
            }
            // Listeners hear every result. The null check on ack.Order lets a failed buy with no
            // order report 0 as its id, e.g. Result 5 with no order gives (5, 0).
            if (m_eventOnRechargeItemBuyAck != null)
                m_eventOnRechargeItemBuyAck(ack.Result, ack.Order == null ? 0 : ack.Order.OrderInstanceId);
        }

        public void OnRechargeItemBuyCancelAck(RechargeItemBuyCancelAck ack)
        {
            if (__Hotfix_OnRechargeItemBuyCancelAck != null)
            {
                __Hotfix_OnRechargeItemBuyCancelAck.__Gen_Delegate_Imp5(this, ack);
                return;
            }
            Debug.Log(string.Format("OnRechargeItemBuyCancelAck result {0}", ack.Result));
            // On success the item block and the order store both drop the order by the ack's
            // instance id. On failure only the event fires.
            if (ack.Result == 0)
            {
                m_lbRechargeItem.OnRechargeItemBuyCancel(ack.OrderInstanceId);
                m_lbRechargeOrder.RemoveRechargeOrder(ack.OrderInstanceId);
            }
            if (m_eventOnRechargeItemBuyCancelAck != null)
                m_eventOnRechargeItemBuyCancelAck(ack.Result);
        }

        public void OnRechargeItemListAck(RechargeItemListAck ack)
        {
            if (__Hotfix_OnRechargeItemListAck != null)
            {
                __Hotfix_OnRechargeItemListAck.__Gen_Delegate_Imp5(this, ack);
                return;
            }

            Debug.Log(string.Format("OnRechargeItemListAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                // The list is rebuilt only when the server's version differs from the cached one.
                // With cached 3 and ack 3 the copy is skipped; with ack 4 every server entry is
                // converted, and the list is stored together with version 4.
                if (ack.Version != m_lbRechargeItem.GetRechargeItemListVersion())
                {
                    List<RechargeItemInfo> serverRechargeItems = new List<RechargeItemInfo>();
                    foreach (ProRechargeItem rechargeItem in ack.RechargeItemList)
                    {
                        serverRechargeItems.Add(CommonLogicUtil.Convert2RechargeItem(rechargeItem));
                    }
                    m_lbRechargeItem.RefreshAllRechargeItems(serverRechargeItems, ack.Version);
                }
            }
            if (m_eventOnRechargeItemListAck != null)
                m_eventOnRechargeItemListAck(ack.Result);
        }

        public void OnRechargeItemDeliverNtf(RechargeItemDeliverNtf ntf)
        {
            if (__Hotfix_OnRechargeItemDeliverNtf != null)
            {
                __Hotfix_OnRechargeItemDeliverNtf.__Gen_Delegate_Imp5(this, ntf);
                return;
            }

            Debug.Log("OnRechargeItemDeliverNtf received");
            // Delivery has no result code to check, so it is applied unconditionally.
            RechargeOrderInfo orderInfo = CommonLogicUtil.Convert2RechargeOrder(ntf.Order);
            // The order is removed by its instance id and then re-added from the notification, so
            // the delivered copy takes the place of the one stored when the buy ack arrived.
            m_lbRechargeOrder.RemoveRechargeOrder(orderInfo.m_orderInstanceId);
            m_lbRechargeOrder.AddRechargeOrder(orderInfo);
            m_lbRechargeItem.OnRechargeItemDeliver(ntf.ItemId,ntf.IsFirstTimeBuy);

            // Each granted item goes to the item store tagged with GetNewItem as its update
            // reason. Empty update lists simply skip these loops.
            foreach (var itemUpdate in ntf.ItemUpdateList)
            {
                m_lbItemStore.UpdateItemByStoreItemInfo(CommonLogicUtil.Convert2StoreItemUpdateInfo(itemUpdate), LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
            }

            foreach (var currencyUpdate in ntf.CurrencyUpdateList)
            {
                m_lbCharacter.OnUpdateCurrencyInfo(CommonLogicUtil.Convert2CurrencyUpdateInfo(currencyUpdate));
            }

            // Fired last, so listeners see the order, item, store and currency changes already in
            // place.
            if (m_eventOnRechargeItemDeliverNtf != null)
                m_eventOnRechargeItemDeliverNtf(orderInfo.m_orderInstanceId);
        }
        #endregion
    }
}

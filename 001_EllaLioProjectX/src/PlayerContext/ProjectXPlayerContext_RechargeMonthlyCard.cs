/*
 * Client side of monthly-card recharges. The send methods issue buy, cancel, list and daily-reward
 * requests, and the handlers apply the server's acks and notifications to the monthly card block,
 * the order store, the item store and character currencies before raising a matching event. A
 * successful buy records a new order and a successful cancel removes it. A delivery notification
 * swaps in the delivered order and card, and an expiry notification overwrites the stored card
 * state. List replies rebuild the card list only when the server's version differs from the cached
 * one, and every member first hands the call to its static bridge field when that field is set.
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
        /// Each static bridge field, when non-null, takes over the member with the matching name.
        /// That member passes this and its arguments to the bridge and returns without running its
        /// own body.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_OnRechargeMonthlyCardBuyAck;
        private static IL.DelegateBridge __Hotfix_OnRechargeMonthlyCardBuyCancelAck;
        private static IL.DelegateBridge __Hotfix_OnRechargeMonthlyCardDailyRewardReceiveAck;
        private static IL.DelegateBridge __Hotfix_OnRechargeMonthlyCardDeliverNtf;
        private static IL.DelegateBridge __Hotfix_OnRechargeMonthlyCardExpireNtf;
        private static IL.DelegateBridge __Hotfix_OnRechargeMonthlyCardListAck;
        private static IL.DelegateBridge __Hotfix_SendRechargeMonthlyCardBuyCancelReq;
        private static IL.DelegateBridge __Hotfix_SendRechargeMonthlyCardBuyReq;
        private static IL.DelegateBridge __Hotfix_SendRechargeMonthlyCardDailyRewardReceiveReq;
        private static IL.DelegateBridge __Hotfix_SendRechargeMonthlyCardListReq;
        private static IL.DelegateBridge __Hotfix_add_EventOnRechargeMonthlyCardBuyAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnRechargeMonthlyCardBuyCancelAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnRechargeMonthlyCardDailyRewardReceiveAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnRechargeMonthlyCardDeliverNtf;
        private static IL.DelegateBridge __Hotfix_add_EventOnRechargeMonthlyCardExpiredNtf;
        private static IL.DelegateBridge __Hotfix_add_EventOnRechargeMonthlyCardListAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnRechargeMonthlyCardBuyAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnRechargeMonthlyCardBuyCancelAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnRechargeMonthlyCardDailyRewardReceiveAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnRechargeMonthlyCardDeliverNtf;
        private static IL.DelegateBridge __Hotfix_remove_EventOnRechargeMonthlyCardExpiredNtf;
        private static IL.DelegateBridge __Hotfix_remove_EventOnRechargeMonthlyCardListAck;
        #region event
        /// <summary>
        /// Raised by OnRechargeMonthlyCardBuyAck with the result code and the order instance id,
        /// which is 0 when the ack carries no order.
        /// </summary>
        public event Action<int,ulong> EventOnRechargeMonthlyCardBuyAck
        {
            add
            {
                if (__Hotfix_add_EventOnRechargeMonthlyCardBuyAck != null)
                {
                    __Hotfix_add_EventOnRechargeMonthlyCardBuyAck.__Gen_Delegate_Imp5(this, value);
                    return;
                }

                // Compare-and-swap loop: combine the handler into the value read, and swap it in
                // only if the field is unchanged. Otherwise CompareExchange hands back the newer
                // delegate and the loop retries, so two threads subscribing at once both end up in
                // the list.
                Action<int,ulong> action;
                Action<int,ulong> comparand = this.m_eventOnRechargeMonthlyCardBuyAck;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<int,ulong>>(ref this.m_eventOnRechargeMonthlyCardBuyAck, (Action<int,ulong>)Delegate.Combine(action, value), comparand);
                }
                while (comparand != action);
            }
            remove
            {
                if (__Hotfix_remove_EventOnRechargeMonthlyCardBuyAck != null)
                {
                    __Hotfix_remove_EventOnRechargeMonthlyCardBuyAck.__Gen_Delegate_Imp5(this, value);
                    return;
                }

                // Mirror of add using Delegate.Remove. A handler that is not subscribed leaves the
                // delegate as it was, and the loop exits after one pass.
                Action<int,ulong> action;
                Action<int,ulong> comparand = this.m_eventOnRechargeMonthlyCardBuyAck;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<int,ulong>>(ref this.m_eventOnRechargeMonthlyCardBuyAck, (Action<int,ulong>)Delegate.Remove(action, value), comparand);
                }
                while (comparand != action);
            }
        }

        /// <summary>
        /// Raised by OnRechargeMonthlyCardBuyCancelAck with only the result code; the cancelled
        /// order's id is not passed on.
        /// </summary>
        public event Action<int> EventOnRechargeMonthlyCardBuyCancelAck
        {
            add
            {
                if (__Hotfix_add_EventOnRechargeMonthlyCardBuyCancelAck != null)
                {
                    __Hotfix_add_EventOnRechargeMonthlyCardBuyCancelAck.__Gen_Delegate_Imp5(this, value);
                    return;
                }

                // Same retry loop as the buy event, here on
                // m_eventOnRechargeMonthlyCardBuyCancelAck.
                Action<int> action;
                Action<int> comparand = this.m_eventOnRechargeMonthlyCardBuyCancelAck;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnRechargeMonthlyCardBuyCancelAck, (Action<int>)Delegate.Combine(action, value), comparand);
                }
                while (comparand != action);
            }
            remove
            {
                if (__Hotfix_remove_EventOnRechargeMonthlyCardBuyCancelAck != null)
                {
                    __Hotfix_remove_EventOnRechargeMonthlyCardBuyCancelAck.__Gen_Delegate_Imp5(this, value);
                    return;
                }

                // Removal retries on contention exactly like add does.
                Action<int> action;
                Action<int> comparand = this.m_eventOnRechargeMonthlyCardBuyCancelAck;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnRechargeMonthlyCardBuyCancelAck, (Action<int>)Delegate.Remove(action, value), comparand);
                }
                while (comparand != action);
            }
        }

        /// <summary>
        /// Raised by OnRechargeMonthlyCardListAck with the result code, whether or not the cached
        /// list was replaced.
        /// </summary>
        public event Action<int> EventOnRechargeMonthlyCardListAck
        {
            add
            {
                if (__Hotfix_add_EventOnRechargeMonthlyCardListAck != null)
                {
                    __Hotfix_add_EventOnRechargeMonthlyCardListAck.__Gen_Delegate_Imp5(this, value);
                    return;
                }

                // Same lock-free combine-and-retry pattern as the other events.
                Action<int> action;
                Action<int> comparand = this.m_eventOnRechargeMonthlyCardListAck;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnRechargeMonthlyCardListAck, (Action<int>)Delegate.Combine(action, value), comparand);
                }
                while (comparand != action);
            }
            remove
            {
                if (__Hotfix_remove_EventOnRechargeMonthlyCardListAck != null)
                {
                    __Hotfix_remove_EventOnRechargeMonthlyCardListAck.__Gen_Delegate_Imp5(this, value);
                    return;
                }

                Action<int> action;
                Action<int> comparand = this.m_eventOnRechargeMonthlyCardListAck;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnRechargeMonthlyCardListAck, (Action<int>)Delegate.Remove(action, value), comparand);
                }
                while (comparand != action);
            }
        }

        /// <summary>
        /// Raised by OnRechargeMonthlyCardDailyRewardReceiveAck with its result code, after the
        /// reward's item and currency updates have been applied.
        /// </summary>
        public event Action<int> EventOnRechargeMonthlyCardDailyRewardReceiveAck
        {
            add
            {
                if (__Hotfix_add_EventOnRechargeMonthlyCardDailyRewardReceiveAck != null)
                {
                    __Hotfix_add_EventOnRechargeMonthlyCardDailyRewardReceiveAck.__Gen_Delegate_Imp5(this, value);
                    return;
                }

                // Same lock-free pattern, on m_eventOnRechargeMonthlyCardDailyRewardReceiveAck.
                Action<int> action;
                Action<int> comparand = this.m_eventOnRechargeMonthlyCardDailyRewardReceiveAck;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnRechargeMonthlyCardDailyRewardReceiveAck, (Action<int>)Delegate.Combine(action, value), comparand);
                }
                while (comparand != action);
            }
            remove
            {
                if (__Hotfix_remove_EventOnRechargeMonthlyCardDailyRewardReceiveAck != null)
                {
                    __Hotfix_remove_EventOnRechargeMonthlyCardDailyRewardReceiveAck.__Gen_Delegate_Imp5(this, value);
                    return;
                }

                Action<int> action;
                Action<int> comparand = this.m_eventOnRechargeMonthlyCardDailyRewardReceiveAck;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnRechargeMonthlyCardDailyRewardReceiveAck, (Action<int>)Delegate.Remove(action, value), comparand);
                }
                while (comparand != action);
            }
        }

        /// <summary>
        /// Raised by OnRechargeMonthlyCardDeliverNtf with the delivered order's instance id.
        /// </summary>
        public event Action<ulong> EventOnRechargeMonthlyCardDeliverNtf
        {
            add
            {
                if (__Hotfix_add_EventOnRechargeMonthlyCardDeliverNtf != null)
                {
                    __Hotfix_add_EventOnRechargeMonthlyCardDeliverNtf.__Gen_Delegate_Imp5(this, value);
                    return;
                }

                // Same compare-and-swap subscribe loop as the other events.
                Action<ulong> action;
                Action<ulong> comparand = this.m_eventOnRechargeMonthlyCardDeliverNtf;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<ulong>>(ref this.m_eventOnRechargeMonthlyCardDeliverNtf, (Action<ulong>)Delegate.Combine(action, value), comparand);
                }
                while (comparand != action);
            }
            remove
            {
                if (__Hotfix_remove_EventOnRechargeMonthlyCardDeliverNtf != null)
                {
                    __Hotfix_remove_EventOnRechargeMonthlyCardDeliverNtf.__Gen_Delegate_Imp5(this, value);
                    return;
                }

                Action<ulong> action;
                Action<ulong> comparand = this.m_eventOnRechargeMonthlyCardDeliverNtf;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<ulong>>(ref this.m_eventOnRechargeMonthlyCardDeliverNtf, (Action<ulong>)Delegate.Remove(action, value), comparand);
                }
                while (comparand != action);
            }
        }

        /// <summary>
        /// Raised by OnRechargeMonthlyCardExpireNtf with the id of the card in the notification.
        /// </summary>
        public event Action<int> EventOnRechargeMonthlyCardExpiredNtf
        {
            add
            {
                if (__Hotfix_add_EventOnRechargeMonthlyCardExpiredNtf != null)
                {
                    __Hotfix_add_EventOnRechargeMonthlyCardExpiredNtf.__Gen_Delegate_Imp5(this, value);
                    return;
                }

                // Same compare-and-swap subscribe loop as the other events.
                Action<int> action;
                Action<int> comparand = this.m_eventOnRechargeMonthlyCardExpiredNtf;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnRechargeMonthlyCardExpiredNtf, (Action<int>)Delegate.Combine(action, value), comparand);
                }
                while (comparand != action);
            }
            remove
            {
                if (__Hotfix_remove_EventOnRechargeMonthlyCardExpiredNtf != null)
                {
                    __Hotfix_remove_EventOnRechargeMonthlyCardExpiredNtf.__Gen_Delegate_Imp5(this, value);
                    return;
                }

                Action<int> action;
                Action<int> comparand = this.m_eventOnRechargeMonthlyCardExpiredNtf;
                do
                {
                    action = comparand;
                    comparand = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnRechargeMonthlyCardExpiredNtf, (Action<int>)Delegate.Remove(action, value), comparand);
                }
                while (comparand != action);
            }
        }

        #endregion

        #region NetMessageAck
        public void OnRechargeMonthlyCardBuyAck(RechargeMonthlyCardBuyAck ack)
        {
            if (__Hotfix_OnRechargeMonthlyCardBuyAck != null)
            {
                __Hotfix_OnRechargeMonthlyCardBuyAck.__Gen_Delegate_Imp5(this, ack);
                return;
            }

            Debug.Log(string.Format("OnRechargeMonthlyCardBuyAck result {0}", ack.Result));
            // Result 0 counts as success. Only then is the order converted once and shared by the
            // monthly card block and the order store. Any other result leaves both blocks as they
            // were.
            if (ack.Result == 0)
            {
                RechargeOrderInfo orderInfo = CommonLogicUtil.Convert2RechargeOrder(ack.Order);
                m_lbRechargeMonthlyCard.OnRechargeMonthlyCardBuy(orderInfo);
                m_lbRechargeOrder.AddRechargeOrder(orderInfo);
            }
            // Every result reaches listeners. A failure with no order in the ack, e.g. Result 3,
            // is reported as (3, 0).
            if (m_eventOnRechargeMonthlyCardBuyAck != null)
                m_eventOnRechargeMonthlyCardBuyAck(ack.Result, ack.Order == null ? 0 : ack.Order.OrderInstanceId);
        }

        public void OnRechargeMonthlyCardBuyCancelAck(RechargeMonthlyCardBuyCancelAck ack)
        {
            if (__Hotfix_OnRechargeMonthlyCardBuyCancelAck != null)
            {
                __Hotfix_OnRechargeMonthlyCardBuyCancelAck.__Gen_Delegate_Imp5(this, ack);
                return;
            }
            Debug.Log(string.Format("OnRechargeMonthlyCardBuyCancelAck result {0}", ack.Result));
            // A successful cancel removes the order from both the card block and the order store
            // by the ack's instance id. A failed one only raises the event.
            if (ack.Result == 0)   
            {
                m_lbRechargeMonthlyCard.OnRechargeMonthlyCardBuyCancel(ack.OrderInstanceId);
                m_lbRechargeOrder.RemoveRechargeOrder(ack.OrderInstanceId);
            }
            if (m_eventOnRechargeMonthlyCardBuyCancelAck != null)
                m_eventOnRechargeMonthlyCardBuyCancelAck(ack.Result);
        }

        public void OnRechargeMonthlyCardListAck(RechargeMonthlyCardListAck ack)
        {
            if (__Hotfix_OnRechargeMonthlyCardListAck != null)
            {
                __Hotfix_OnRechargeMonthlyCardListAck.__Gen_Delegate_Imp5(this, ack);
                return;
            }

            Debug.Log(string.Format("OnRechargeMonthlyCardListAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                // Rebuild only on a version mismatch. With cached 7 and ack 7 nothing changes;
                // with ack 8 each ProRechargeMonthlyCard is converted and the whole list is
                // replaced along with version 8.
                if (ack.Version != m_lbRechargeMonthlyCard.GetRechargeMonthlyCardVersion())
                {
                    List<RechargeMonthlyCardInfo> serverRechargeMonthlyCards = new List<RechargeMonthlyCardInfo>();
                    foreach (ProRechargeMonthlyCard rechargeMonthlyCard in ack.RechargeMonthlyCardList)
                    {
                        serverRechargeMonthlyCards.Add(CommonLogicUtil.Convert2RechargeMonthlyCard(rechargeMonthlyCard));
                    }
                    m_lbRechargeMonthlyCard.RefreshAllRechargeMonthlyCards(serverRechargeMonthlyCards, ack.Version);
                }
            }
            if (m_eventOnRechargeMonthlyCardListAck != null)
                m_eventOnRechargeMonthlyCardListAck(ack.Result);
        }

        public void OnRechargeMonthlyCardDailyRewardReceiveAck(RechargeMonthlyCardDailyRewardReceiveAck ack)
        {
            if (__Hotfix_OnRechargeMonthlyCardDailyRewardReceiveAck != null)
            {
                __Hotfix_OnRechargeMonthlyCardDailyRewardReceiveAck.__Gen_Delegate_Imp5(this, ack);
                return;
            }

            Debug.Log(string.Format("RechargeMonthlyCardDailyRewardReceiveAck result {0}", ack.Result));
            // Only the card block's record of the received reward depends on a zero result.
            if (ack.Result == 0)
            {
                m_lbRechargeMonthlyCard.OnRechargeMonthlyCardDailyRewardReceive(ack.MonthlyCardId);
            }

            // Item and currency updates, and the event below, run whatever the result is. Empty
            // update lists leave the item store and character untouched.
            foreach (var itemUpdate in ack.ItemUpdateList)
            {
                m_lbItemStore.UpdateItemByStoreItemInfo(CommonLogicUtil.Convert2StoreItemUpdateInfo(itemUpdate), LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
            }

            foreach (var currencyUpdate in ack.CurrencyUpdateList)
            {
                m_lbCharacter.OnUpdateCurrencyInfo(CommonLogicUtil.Convert2CurrencyUpdateInfo(currencyUpdate));
            }

            if (m_eventOnRechargeMonthlyCardDailyRewardReceiveAck != null)
                m_eventOnRechargeMonthlyCardDailyRewardReceiveAck(ack.Result);
        }

        #endregion

        #region NetMessageNtf
        public void OnRechargeMonthlyCardDeliverNtf(RechargeMonthlyCardDeliverNtf ntf)
        {
            if (__Hotfix_OnRechargeMonthlyCardDeliverNtf != null)
            {
                __Hotfix_OnRechargeMonthlyCardDeliverNtf.__Gen_Delegate_Imp5(this, ntf);
                return;
            }
            
            Debug.Log("OnRechargeMonthlyCardDeliverNtf received");
            // A delivery notification carries no result code, so it is applied unconditionally.
            RechargeOrderInfo orderInfo = CommonLogicUtil.Convert2RechargeOrder(ntf.Order);
            // Remove by instance id, then re-add from the notification, so the delivered copy
            // replaces the order that was stored when the buy ack arrived.
            m_lbRechargeOrder.RemoveRechargeOrder(orderInfo.m_orderInstanceId);
            m_lbRechargeOrder.AddRechargeOrder(orderInfo);
            // The card's stored state is then overwritten from the notification's card.
            m_lbRechargeMonthlyCard.UpdateMonthlyCard(CommonLogicUtil.Convert2RechargeMonthlyCard(ntf.MonthlyCard));

            // Granted items are tagged GetNewItem as their update reason, the same tag the daily
            // reward path uses.
            foreach (var itemUpdate in ntf.ItemUpdateList)
            {
                m_lbItemStore.UpdateItemByStoreItemInfo(CommonLogicUtil.Convert2StoreItemUpdateInfo(itemUpdate), LogicBlockItemStoreClient.ItemUpdateReason.GetNewItem);
            }

            foreach (var currencyUpdate in ntf.CurrencyUpdateList)
            {
                m_lbCharacter.OnUpdateCurrencyInfo(CommonLogicUtil.Convert2CurrencyUpdateInfo(currencyUpdate));
            }

            // Fired after all updates, so listeners read the already-refreshed order, card, items
            // and currency.
            if (m_eventOnRechargeMonthlyCardDeliverNtf != null)
                m_eventOnRechargeMonthlyCardDeliverNtf(orderInfo.m_orderInstanceId);
        }

        public void OnRechargeMonthlyCardExpireNtf(RechargeMonthlyCardExpireNtf ntf)
        {
            if (__Hotfix_OnRechargeMonthlyCardExpireNtf != null)
            {
                __Hotfix_OnRechargeMonthlyCardExpireNtf.__Gen_Delegate_Imp5(this, ntf);
                return;
            }
            // ntf.MonthlyCard is read directly here and again for the event, so the notification
            // must carry a card.
            Debug.Log(string.Format("OnRechargeMonthlyCardExpireNtf monthlyCardId {0}",ntf.MonthlyCard.Id));
            // Expiry has no separate removal step; the card's stored state is simply replaced with
            // the notification's copy.
            m_lbRechargeMonthlyCard.UpdateMonthlyCard(CommonLogicUtil.Convert2RechargeMonthlyCard(ntf.MonthlyCard));
           
            if (m_eventOnRechargeMonthlyCardExpiredNtf != null)
                m_eventOnRechargeMonthlyCardExpiredNtf(ntf.MonthlyCard.Id);
        }
        #endregion

        #region Monthlycard NetMessage

        /// <summary>
        /// Starts a monthly-card purchase by card id. True only means the network client accepted
        /// the message.
        /// </summary>
        public bool SendRechargeMonthlyCardBuyReq(int monthlyCardId)
        {
            if (__Hotfix_SendRechargeMonthlyCardBuyReq != null)
                return __Hotfix_SendRechargeMonthlyCardBuyReq.__Gen_Delegate_Imp158(this, monthlyCardId);
            Debug.Log(string.Format("SendMessage SendRechargeMonthlyCardBuyReq  monthlyCardId: {0}", monthlyCardId));
            var req = new RechargeMonthlyCardBuyReq()
            {
                MonthlyCardId = monthlyCardId,
            };
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendRechargeMonthlyCardBuyReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Requests cancellation of a pending monthly-card order. The outcome is not known until a
        /// reply is handled.
        /// </summary>
        public bool SendRechargeMonthlyCardBuyCancelReq(ulong orderInstanceId)
        {
            if (__Hotfix_SendRechargeMonthlyCardBuyCancelReq != null)
                return __Hotfix_SendRechargeMonthlyCardBuyCancelReq.__Gen_Delegate_Imp1414(this, orderInstanceId);
            Debug.Log(string.Format("SendMessage SendRechargeMonthlyCardBuyCancelReq  orderInstanceId: {0}", orderInstanceId));
            var req = new RechargeMonthlyCardBuyCancelReq()
            {
                OrderInstanceId = orderInstanceId,
            };
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendRechargeMonthlyCardBuyCancelReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends only the card list version cached in m_lbRechargeMonthlyCard, the same value the
        /// list ack compares against.
        /// </summary>
        public bool SendRechargeMonthlyCardListReq()
        {
            if (__Hotfix_SendRechargeMonthlyCardListReq != null)
                return __Hotfix_SendRechargeMonthlyCardListReq.__Gen_Delegate_Imp9(this);
            Debug.Log("SendMessage SendRechargeGiftPackageListReq");
            var req = new RechargeMonthlyCardListReq
            {
                Version = m_lbRechargeMonthlyCard.GetRechargeMonthlyCardVersion(),
            };
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendRechargeMonthlyCardListReq fail");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks for one card's daily reward. The reply's item and currency lists are applied by
        /// OnRechargeMonthlyCardDailyRewardReceiveAck.
        /// </summary>
        public bool SendRechargeMonthlyCardDailyRewardReceiveReq(int monthlyCardId)
        {
            if (__Hotfix_SendRechargeMonthlyCardDailyRewardReceiveReq != null)
                return __Hotfix_SendRechargeMonthlyCardDailyRewardReceiveReq.__Gen_Delegate_Imp158(this, monthlyCardId);
            var req = new RechargeMonthlyCardDailyRewardReceiveReq
            {
                MonthlyCardId = monthlyCardId,
            };
            bool ret = m_networkClient.SendMessage(req);
            if (!ret)
            {
                Debug.LogError("SendMessage SendRechargeMonthlyCardDailyRewardReq fail");
                return false;
            }
            return true;
        }


        #endregion
    }
}

/*
 * Handles the server's replies for guild purchase orders. Each handler logs the result. For Result
 * 0, most handlers forward the order data to the guild logic block before raising their event. The
 * list handler's event carries no result. The commit-for-sale reply only raises its event. Create
 * and modify convert protocol orders with CommonLogicUtil before passing them on.
 */
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// Guild purchase orders: the list, creating, modifying, cancelling and selling to an order,
    /// and the auction prices the orders are made at.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        public void OnGuildPurchaseOrderListAck(GuildPurchaseOrderListAck ack)
        {
            Debug.Log(string.Format("OnGuildPurchaseOrderListAck result {0} count {1}", ack.Result, ack.OrderList.Count));
            if (ack.Result == 0)
            {
                m_lbGuild.GuildPurchaseOrderListUpdate(ack.OrderList);
            }
            // The list event takes no argument, so listeners cannot tell a failed reply from a
            // successful one through it.
            EventGuildPurchaseOrderListAck?.Invoke();
        }

        public void OnGuildPurchaseOrderCreateAck(GuildPurchaseOrderCreateAck ack)
        {
            Debug.Log(string.Format("OnGuildPurchaseOrderCreateAck result {0}", ack.Result));
            // A success without OrderInfo stores nothing but still reports Result 0 to listeners.
            if (ack.Result == 0 && ack.OrderInfo != null)
            {
                m_lbGuild.GuildPurchaseOrderCreate(CommonLogicUtil.Convert2GuildPurchaseOrderInfo(ack.OrderInfo));
            }
            EventGuildPurchaseOrderCreateAck?.Invoke(ack.Result);
        }

        public void OnGuildPurchaseOrderModifyAck(GuildPurchaseOrderModifyAck ack)
        {
            Debug.Log(string.Format("OnGuildPurchaseOrderModifyAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                // On a cancel, nothing is converted and null goes to the logic block with the
                // order instance id. For example, IsCancel true and id 42 pass (true, 42, null).
                // Otherwise the order from the reply is converted and passed on.
                m_lbGuild.GuildPurchaseOrderModify(ack.IsCancel, ack.OrderInstanceId, ack.IsCancel ? null : CommonLogicUtil.Convert2GuildPurchaseOrderInfo(ack.OrderInfo));
            }
            EventGuildPurchaseOrderModifyAck?.Invoke(ack.Result);
        }

        public void OnGuildPurchaseOrderCancelAck(GuildPurchaseOrderCancelAck ack)
        {
            Debug.Log(string.Format("OnGuildPurchaseOrderCancelAck result {0} order {1}", ack.Result, ack.OrderInstanceId));
            if (ack.Result == 0)
            {
                // Removal is keyed only by OrderInstanceId from the reply.
                m_lbGuild.CancelGuildPurchaseOrder(ack.OrderInstanceId);
            }
            EventGuildPurchaseOrderCancelAck?.Invoke(ack.Result);
        }

        public void OnGuildPurchaseOrderCommitForSellAck(GuildPurchaseOrderCommitForSaleAck ack)
        {
            Debug.Log(string.Format("OnGuildPurchaseOrderCommitForSellAck result {0}", ack.Result));
            // Selling to an order changes no local order data here; listeners get only the result
            // code.
            GuildPurchaseOrderCommitForSellAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// Each entry pairs an auction item id (Id) with its price (Value); they merge into the
        /// prices the guild logic block keeps.
        /// </summary>
        public void OnGuildPurchaseAuctionIdAndPriceListAck(GuildPurchaseAuctionIdAndPriceListAck ack)
        {
            Debug.Log(string.Format("OnGuildPurchaseAuctionIdAndPriceListAck result {0} count {1}", ack.Result, ack.AuctionIdAndPriceList.Count));
            if (ack.Result == 0)
            {
                m_lbGuild.GuildPurchaseAuctionIdAndPriceListSet(ack.AuctionIdAndPriceList);
            }
            GuildPurchaseAuctionIdAndPriceListAck?.Invoke(ack.Result);
        }
    }
}

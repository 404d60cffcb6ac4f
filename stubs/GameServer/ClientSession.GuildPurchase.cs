// Stand-in for the game server: the guild purchase requests of one client connection.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   GuildPurchaseOrderListReq -> GuildPurchaseOrderListAck: the guild's open orders (an order
    ///       the client holds at the same version is named without its body)
    ///   GuildPurchaseOrderCreateReq -> GuildPurchaseOrderCreateAck: an order placed
    ///       (AccountStore.CreateGuildPurchaseOrder's checks and the client's error codes)
    ///   GuildPurchaseOrderModifyReq -> GuildPurchaseOrderModifyAck: an open order's count set
    ///       again (0 cancels it), with the order as it now stands
    ///   GuildPurchaseOrderCancelReq -> GuildPurchaseOrderCancelAck: the chosen open orders cancelled
    ///   GuildPurchaseOrderCommitForSaleReq -> GuildPurchaseOrderCommitForSaleAck: a member's items sold
    ///       into an order at the price list's price (StoreItemUpdateNtf, PlayerCurrencyInfoNtf)
    ///   GuildPurchaseAuctionIdAndPriceListReq -> GuildPurchaseAuctionIdAndPriceListAck: the price
    ///       of each row the guild may buy: the auction's cheapest sale, else the row's market price
    /// </summary>
    public partial class ClientSession
    {
        private bool HandleGuildPurchase(object msg, DateTime now)
        {
            switch (msg)
            {
                case GuildPurchaseOrderListReq req:
                    OnGuildPurchaseOrderListReq(req);
                    return true;
                case GuildPurchaseOrderCreateReq req:
                    OnGuildPurchaseOrderCreateReq(req, now);
                    return true;
                case GuildPurchaseOrderModifyReq req:
                    OnGuildPurchaseOrderModifyReq(req, now);
                    return true;
                case GuildPurchaseOrderCancelReq req:
                    ulong cancelled;
                    var cancel = new GuildPurchaseOrderCancelAck { Result = m_store.CancelGuildPurchaseOrders(m_account, req.OrderInstanceId, now, out cancelled) };
                    cancel.OrderInstanceId = cancelled;
                    m_log(string.Format("{0}: GuildPurchaseOrderCancelReq orders [{1}] -> {2}", m_name, string.Join(",", req.OrderInstanceId), cancel.Result));
                    Send(cancel);
                    return true;
                case GuildPurchaseOrderCommitForSaleReq req:
                    OnGuildPurchaseOrderCommitForSaleReq(req, now);
                    return true;
                case GuildPurchaseAuctionIdAndPriceListReq _:
                    OnGuildPurchaseAuctionIdAndPriceListReq();
                    return true;
            }
            return false;
        }

        private void OnGuildPurchaseOrderListReq(GuildPurchaseOrderListReq req)
        {
            var ack = new GuildPurchaseOrderListAck { Result = MemberGuild(out _) };
            foreach (var order in m_store.ListGuildPurchaseOrders(m_account))
            {
                var known = req.Info.Exists(info => info.OrderInstanceID == order.InstanceId && info.Version == order.Version);
                ack.OrderList.Add(new ProGuildPurchaseOrderListItemInfo { OrderInstanceId = order.InstanceId, OrderInfo = known ? null : order });
            }
            m_log(string.Format("{0}: GuildPurchaseOrderListReq -> {1}, {2} orders", m_name, ack.Result, ack.OrderList.Count));
            Send(ack);
        }

        private void OnGuildPurchaseOrderCreateReq(GuildPurchaseOrderCreateReq req, DateTime now)
        {
            ConfigDataAuctionItemInfo row;
            AuctionRows.TryGetValue(req.AuctionItemId, out row);
            var ack = new GuildPurchaseOrderCreateAck();
            ProGuildPurchaseOrderInfo order;
            ack.Result = m_store.CreateGuildPurchaseOrder(m_account, row, req.ItemCount, now, out order);
            ack.OrderInfo = order;
            m_log(string.Format("{0}: GuildPurchaseOrderCreateReq {1} x{2} -> {3}{4}", m_name, req.AuctionItemId, req.ItemCount, ack.Result,
                order != null ? ", order " + order.InstanceId : string.Empty));
            Send(ack);
        }

        private void OnGuildPurchaseOrderModifyReq(GuildPurchaseOrderModifyReq req, DateTime now)
        {
            ProGuildPurchaseOrderInfo order;
            bool cancelled;
            var ack = new GuildPurchaseOrderModifyAck { OrderInstanceId = req.OrderInstanceId };
            ack.Result = m_store.ModifyGuildPurchaseOrder(m_account, req.OrderInstanceId, req.ItemCount, now, out order, out cancelled);
            ack.IsCancel = cancelled;
            ack.OrderInfo = ack.Result == 0 && !cancelled ? order : null;
            m_log(string.Format("{0}: GuildPurchaseOrderModifyReq order {1} x{2} -> {3}{4}", m_name, req.OrderInstanceId, req.ItemCount, ack.Result,
                ack.Result != 0 ? string.Empty : cancelled ? ", cancelled" : ", " + order.RestItemCount + " to buy, version " + order.Version));
            Send(ack);
        }

        private void OnGuildPurchaseOrderCommitForSaleReq(GuildPurchaseOrderCommitForSaleReq req, DateTime now)
        {
            ConfigDataAuctionItemInfo row;
            AuctionRows.TryGetValue(req.AuctionItemId, out row);
            long price = 0;
            if (row != null)
            {
                var onSale = m_store.ListAuctionOrders(order => order.AuctionItemId == row.ID && order.Count > 0);
                price = onSale.Count > 0 ? onSale[0].Price : row.MarketPrice;
            }
            var updates = new List<ProStoreItemUpdateInfo>();
            var ack = new GuildPurchaseOrderCommitForSaleAck { Result = m_store.SellToGuildPurchaseOrder(m_account, req.OrderInstanceId, row, req.ItemCount, price, now, updates) };
            m_log(string.Format("{0}: GuildPurchaseOrderCommitForSaleReq order {1} item {2} x{3} -> {4}{5}", m_name, req.OrderInstanceId, req.AuctionItemId, req.ItemCount, ack.Result,
                ack.Result == 0 ? ", paid " + price * req.ItemCount : string.Empty));
            if (ack.Result == 0)
            {
                SendItemUpdates(updates);
                var character = m_store.GetCharacter(m_account);
                Send(new PlayerCurrencyInfoNtf { UpdateInfo = new ProCurrencyUpdateInfo { CurrencyType = (int)CurrencyType.CurrencyType_TradeMoney, ChangeValue = price * req.ItemCount,
                    CurrencyNum = character.GetCurrency(CurrencyType.CurrencyType_TradeMoney) } });
            }
            Send(ack);
        }

        private void OnGuildPurchaseAuctionIdAndPriceListReq()
        {
            var ack = new GuildPurchaseAuctionIdAndPriceListAck { Result = MemberGuild(out _) };
            foreach (var row in AuctionRows.Values)
            {
                if (row.IsGuildPurchase)
                {
                    var onSale = m_store.ListAuctionOrders(order => order.AuctionItemId == row.ID && order.Count > 0);
                    ack.AuctionIdAndPriceList.Add(new ProIdValueInfo { Id = row.ID, Value = onSale.Count > 0 ? onSale[0].Price : row.MarketPrice });
                }
            }
            m_log(string.Format("{0}: GuildPurchaseAuctionIdAndPriceListReq -> {1}, {2}", m_name, ack.Result,
                string.Join(", ", ack.AuctionIdAndPriceList.ConvertAll(p => p.Id + " at " + p.Value))));
            Send(ack);
        }
    }
}

// Stand-in for the game server: the guild's trade ports, their purchase orders and transports on one
// client connection.
using System;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   GuildTradePortExtraInfoListReq -> GuildTradePortExtraInfoListAck: the guild's trade ports
    ///       (AccountStore.GuildTradePorts) with the order standing at each, when the client's
    ///       version is not the current one.
    ///   GuildTradePortTradeInfoReq -> GuildTradePortTradeInfoAck: one port and its order (no
    ///       transport plans: the stand-in runs none).
    ///   GuildTradePurchaseOrderCreateReq, GuildTradePurchaseOrderUpdateReq -> their acks: an order
    ///       placed at a port or edited (AccountStore.CreateGuildTradePurchaseOrder, ...Update...).
    ///   GuildTradePurchaseOrderDeleteReq -> GuildTradePurchaseOrderDeleteAck: the order withdrawn
    ///       (AccountStore.DeleteGuildTradePurchaseOrder).
    ///   GuildTradePurchaseOrderListInfoReq -> GuildTradePurchaseOrderListInfoAck: the orders standing
    ///       for one good at every guild's ports (the trade screen's guild tab).
    ///   GuildTradeTransportCreateReq -> GuildTradeTransportCreateAck: goods of the guild store sent
    ///       from a port to another guild's purchase order (AccountStore.CreateGuildTradeTransport);
    ///       its route over the star gates from the port to the order's system.
    ///   GuildTradeTransportInfoListReq -> GuildTradeTransportInfoListAck: the guild's transports on
    ///       their way; those the client holds that have arrived are named for removal.
    /// Each request first brings the transports under way up to the time (arrivals deliver).
    /// </summary>
    public partial class ClientSession
    {
        private bool HandleGuildTrade(object msg, DateTime now)
        {
            m_store.SettleGuildTradeTransports(now, line => m_log(m_name + ": " + line));
            switch (msg)
            {
                case GuildTradePortExtraInfoListReq req:
                    AccountStore.Guild guild;
                    var list = new GuildTradePortExtraInfoListAck { Result = MemberGuild(out guild) };
                    if (guild != null)
                    {
                        int version;
                        var ports = m_store.GuildTradePorts(guild.Id, now, out version);
                        list.Version = version;
                        if (version != req.Version)
                        {
                            ports.ForEach(port => list.GuildTradePortExtraInfoList.Add(TradePortExtraInfo(port, now)));
                        }
                    }
                    m_log(string.Format("{0}: GuildTradePortExtraInfoListReq version {1} -> {2}, version {3}, {4} trade ports", m_name, req.Version, list.Result, list.Version, list.GuildTradePortExtraInfoList.Count));
                    Send(list);
                    return true;
                case GuildTradePortTradeInfoReq req:
                    ProGuildTradePurchaseInfo standing;
                    var info = new GuildTradePortTradeInfoAck { Result = m_store.FindGuildTradePort(m_account, req.SolarSystemId, now, out standing) };
                    info.GuildTradePortExtraInfo = TradePortExtraInfo(req.SolarSystemId, now);
                    info.GuildTradePurchaseInfo = standing;
                    info.GuildTradeTransportInfo = info.Result == 0 ? m_store.FindGuildTradeTransport(m_account, req.SolarSystemId) : null;
                    m_log(string.Format("{0}: GuildTradePortTradeInfoReq solar system {1} -> {2}, {3}, {4}", m_name, req.SolarSystemId, info.Result, DescribeTradeOrder(standing), DescribeTradeTransport(info.GuildTradeTransportInfo)));
                    Send(info);
                    return true;
                case GuildTradePurchaseOrderCreateReq req:
                    ProGuildTradePurchaseInfo created;
                    var create = new GuildTradePurchaseOrderCreateAck { Result = m_store.CreateGuildTradePurchaseOrder(m_account, req.SolarSystemId, (StoreItemType)req.ItemType, req.ConfigId, req.Count, req.Price, now, out created) };
                    create.GuildTradePurchaseInfo = created;
                    m_log(string.Format("{0}: GuildTradePurchaseOrderCreateReq solar system {1} item {2} x{3} at {4} -> {5}, {6}", m_name, req.SolarSystemId, req.ConfigId, req.Count, req.Price, create.Result, DescribeTradeOrder(created)));
                    Send(create);
                    return true;
                case GuildTradePurchaseOrderUpdateReq req:
                    ProGuildTradePurchaseInfo updated;
                    var update = new GuildTradePurchaseOrderUpdateAck { Result = m_store.UpdateGuildTradePurchaseOrder(m_account, req.SolarSystemId, req.InstanceId, req.Version, req.Count, req.Price, now, out updated) };
                    update.GuildTradePurchaseInfo = updated;
                    m_log(string.Format("{0}: GuildTradePurchaseOrderUpdateReq solar system {1} order {2} x{3} at {4} -> {5}, {6}", m_name, req.SolarSystemId, req.InstanceId, req.Count, req.Price, update.Result, DescribeTradeOrder(updated)));
                    Send(update);
                    return true;
                case GuildTradePurchaseOrderDeleteReq req:
                    var delete = new GuildTradePurchaseOrderDeleteAck { SolarSystemId = req.SolarSystemId, InstanceId = req.InstanceId };
                    delete.Result = m_store.DeleteGuildTradePurchaseOrder(m_account, req.SolarSystemId, req.InstanceId, req.Version, now);
                    m_log(string.Format("{0}: GuildTradePurchaseOrderDeleteReq solar system {1} order {2} version {3} -> {4}", m_name, req.SolarSystemId, req.InstanceId, req.Version, delete.Result));
                    Send(delete);
                    return true;
                case GuildTradePurchaseOrderListInfoReq req:
                    var orders = new GuildTradePurchaseOrderListInfoAck { ItemType = req.ItemType, ConfigId = req.ConfigId };
                    orders.Result = m_store.ListGuildTradePurchaseOrders(m_account, (StoreItemType)req.ItemType, req.ConfigId, req.IdVersionList, orders.GuildTradePurchaseInfoList, orders.RemoveList);
                    m_log(string.Format("{0}: GuildTradePurchaseOrderListInfoReq item {1} -> {2}, {3} orders, {4} removed", m_name, req.ConfigId, orders.Result, orders.GuildTradePurchaseInfoList.Count, orders.RemoveList.Count));
                    Send(orders);
                    return true;
                case GuildTradeTransportCreateReq req:
                    var route = FindRoute(req.SolarSystemId, req.PurchaseSolarSystemId);
                    var from = Flight.GetSolarSystem(req.SolarSystemId);
                    var to = Flight.GetSolarSystem(req.PurchaseSolarSystemId);
                    ProGuildTradeTransportInfo transport;
                    var transportCreate = new GuildTradeTransportCreateAck();
                    transportCreate.Result = m_store.CreateGuildTradeTransport(m_account, req, from != null && to != null && from.StarfieldId == to.StarfieldId, route, now, out transport);
                    transportCreate.GuildTradeTransportInfo = transport;
                    m_log(string.Format("{0}: GuildTradeTransportCreateReq solar system {1} item {2} x{3} at {4} to order {5} at {6} -> {7}, {8}", m_name, req.SolarSystemId, req.ConfigId, req.Count, req.Price,
                        req.PurchaseInstanceId, req.PurchaseSolarSystemId, transportCreate.Result, DescribeTradeTransport(transport)));
                    Send(transportCreate);
                    return true;
                case GuildTradeTransportInfoListReq req:
                    var transports = new GuildTradeTransportInfoListAck();
                    transports.Result = m_store.ListGuildTradeTransports(m_account, req.TrasnportVersions, transports.GuildTradeTransportInfos, transports.NeedRemoveTransportInstanceIdList);
                    m_log(string.Format("{0}: GuildTradeTransportInfoListReq -> {1}, {2} transports{3}, {4} removed", m_name, transports.Result, transports.GuildTradeTransportInfos.Count,
                        string.Join("", transports.GuildTradeTransportInfos.Select(t => "; " + DescribeTradeTransport(t))), transports.NeedRemoveTransportInstanceIdList.Count));
                    Send(transports);
                    return true;
            }
            return false;
        }

        private ProGuildTradePortExtraInfo TradePortExtraInfo(int solarSystemId, DateTime now)
        {
            ProGuildTradePurchaseInfo order;
            m_store.FindGuildTradePort(m_account, solarSystemId, now, out order);
            var transport = m_store.FindGuildTradeTransport(m_account, solarSystemId);
            return new ProGuildTradePortExtraInfo { SolarSystemId = solarSystemId, PurchaseInstanceId = order != null ? order.InstanceId : 0, TransportInstanceId = transport != null ? transport.InstanceId : 0 };
        }

        private static string DescribeTradeTransport(ProGuildTradeTransportInfo transport)
        {
            return transport != null ? string.Format("transport {0}: item {1} x{2} at {3}, jump {4}/{5} at {6}, version {7}", transport.InstanceId, transport.ConfigId, transport.Count, transport.Price,
                transport.CurrJumpDist, transport.TotalJumpDist, transport.CurrSolarSystem, transport.Version) : "no transport";
        }

        private static string DescribeTradeOrder(ProGuildTradePurchaseInfo order)
        {
            return order != null ? string.Format("order {0}: item {1} x{2} at {3}, version {4}", order.InstanceId, order.ConfigId, order.Count, order.Price, order.Version) : "no order";
        }
    }
}

// Stand-in for the game server: the guilds' trade ports, their purchase orders and transports, kept in
// memory for the server's run.
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class AccountStore
    {
        // The purchase order standing at each trade port, by the port's solar system.
        private readonly Dictionary<int, ProGuildTradePurchaseInfo> m_guildTradePurchases = new Dictionary<int, ProGuildTradePurchaseInfo>();
        private readonly Dictionary<uint, int> m_guildTradeOrderChanges = new Dictionary<uint, int>();
        private ulong m_lastGuildTradePurchaseId;
        private List<ConfigDataGuildTradeItemInfo> m_guildTradeItemRows;
        // The transport under way from each trade port, by the port's solar system.
        private readonly Dictionary<int, GuildTradeTransport> m_guildTradeTransports = new Dictionary<int, GuildTradeTransport>();
        private ulong m_lastGuildTradeTransportId;

        private class GuildTradeTransport
        {
            public ProGuildTradeTransportInfo Info;
            public uint GuildId;
            public uint PurchaseGuildId;
            public List<int> Route;
            public DateTime Start;
            public double OneJumpSeconds;
        }

        /// <summary>
        /// The guild's trade ports: the solar systems it holds where its trade port building stands
        /// (level 1 or more, not recycling), and the version of what they show, which moves when a
        /// building or an order of the guild's changes.
        /// </summary>
        public List<int> GuildTradePorts(uint guildId, DateTime now, out int version)
        {
            lock (m_lock)
            {
                var systems = GuildSolarSystems(guildId, now);
                int changes;
                m_guildTradeOrderChanges.TryGetValue(guildId, out changes);
                version = changes + systems.Sum(s => s.BuildingVersion);
                return systems.Where(s => s.Buildings.Exists(b => b.Type == (int)GuildBuildingType.GuildBuildingType_GuildTradePort && b.Level >= 1
                    && b.Status != (int)GuildBuildingStatus.Recycling)).Select(s => s.SolarSystemId).ToList();
            }
        }

        /// <summary>
        /// A trade port of the member's guild and the purchase order standing there (null when
        /// none). 0 or the client's error code.
        /// </summary>
        public int FindGuildTradePort(Account account, int solarSystemId, DateTime now, out ProGuildTradePurchaseInfo order)
        {
            lock (m_lock)
            {
                order = null;
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrorCodeGuildTradeNotHaveGuild;
                }
                int version;
                if (!GuildTradePorts(guild.Id, now, out version).Contains(solarSystemId))
                {
                    return ErrorCode.ErrorCodeGuildTradePortNotFound;
                }
                m_guildTradePurchases.TryGetValue(solarSystemId, out order);
                return 0;
            }
        }

        /// <summary>
        /// A member with the trade permission places a purchase order at one of the guild's trade
        /// ports that has none: a guild trade good (GuildTradeItemInfo) at a price within its row's
        /// range, more than 0 of it. 0 or the client's error code.
        /// </summary>
        public int CreateGuildTradePurchaseOrder(Account account, int solarSystemId, StoreItemType itemType, int configId, int count, long price, DateTime now, out ProGuildTradePurchaseInfo order)
        {
            lock (m_lock)
            {
                var result = CheckGuildTradePurchaseOrder(account, solarSystemId, now, out order);
                if (result != 0)
                {
                    return result;
                }
                if (order != null)
                {
                    order = null;
                    return ErrorCode.ErrorCodeGuildTradePortAlreadyHavePurchaseOrder;
                }
                var row = GuildTradeItemRows().FirstOrDefault(r => r.ItemType == itemType && r.ItemId == configId);
                if (row == null)
                {
                    return ErrorCode.ErrorCodeGuildTradePurchaseItemCheckFail;
                }
                result = CheckGuildTradePurchase(row, count, price);
                if (result != 0)
                {
                    return result;
                }
                var guild = m_guilds[account.Character.GuildId];
                order = new ProGuildTradePurchaseInfo
                {
                    InstanceId = ++m_lastGuildTradePurchaseId, SolarSystemId = solarSystemId, ItemType = (int)itemType, ConfigId = configId,
                    Count = count, Price = price, Version = 1, GuildInfo = BuildGuildSimplest(guild),
                };
                m_guildTradePurchases[solarSystemId] = order;
                GuildTradeOrderChanged(guild.Id);
                return 0;
            }
        }

        /// <summary>
        /// A member with the trade permission sets the count and price of the order standing at a
        /// port, as the client last saw it (its version). 0 or the client's error code.
        /// </summary>
        public int UpdateGuildTradePurchaseOrder(Account account, int solarSystemId, ulong instanceId, ushort version, int count, long price, DateTime now, out ProGuildTradePurchaseInfo order)
        {
            lock (m_lock)
            {
                var result = CheckGuildTradePurchaseOrder(account, solarSystemId, now, out order);
                if (result == 0 && (order == null || order.InstanceId != instanceId))
                {
                    result = ErrorCode.ErrorCodeGuildTradePurchaseOrderNotFound;
                }
                else if (result == 0 && order.Version != version)
                {
                    result = ErrorCode.ErrorCodeGuildTradePurchaseOrderVersionError;
                }
                if (result == 0)
                {
                    var standing = order;
                    result = CheckGuildTradePurchase(GuildTradeItemRows().First(r => (int)r.ItemType == standing.ItemType && r.ItemId == standing.ConfigId), count, price);
                }
                if (result != 0)
                {
                    order = null;
                    return result;
                }
                order.Count = count;
                order.Price = price;
                order.Version++;
                GuildTradeOrderChanged(account.Character.GuildId);
                return 0;
            }
        }

        /// <summary>
        /// A member with the trade permission withdraws the order standing at a port, as the client
        /// last saw it (its version). 0 or the client's error code.
        /// </summary>
        public int DeleteGuildTradePurchaseOrder(Account account, int solarSystemId, ulong instanceId, ushort version, DateTime now)
        {
            lock (m_lock)
            {
                ProGuildTradePurchaseInfo order;
                var result = CheckGuildTradePurchaseOrder(account, solarSystemId, now, out order);
                if (result == 0 && (order == null || order.InstanceId != instanceId))
                {
                    result = ErrorCode.ErrorCodeGuildTradePurchaseOrderNotFound;
                }
                else if (result == 0 && order.Version != version)
                {
                    result = ErrorCode.ErrorCodeGuildTradePurchaseOrderVersionError;
                }
                if (result == 0)
                {
                    m_guildTradePurchases.Remove(solarSystemId);
                    GuildTradeOrderChanged(account.Character.GuildId);
                }
                return result;
            }
        }

        /// <summary>
        /// The purchase orders of every guild's trade ports for one good, which the member's guild
        /// may supply; those the client holds at the same version (known) are left out and those
        /// it holds that stand no more are named in removed. 0 or the client's "you have no guild".
        /// </summary>
        public int ListGuildTradePurchaseOrders(Account account, StoreItemType itemType, int configId, List<ProUInt64IdValueInfo> known,
            List<ProGuildTradePurchaseInfo> changed, List<ulong> removed)
        {
            lock (m_lock)
            {
                if (!m_guilds.ContainsKey(account.Character.GuildId))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                var standing = m_guildTradePurchases.Values.Where(o => o.ItemType == (int)itemType && o.ConfigId == configId).ToList();
                changed.AddRange(standing.Where(o => !known.Exists(k => k.Id == o.InstanceId && k.Value == o.Version)));
                removed.AddRange(known.Where(k => !standing.Exists(o => o.InstanceId == k.Id)).Select(k => k.Id));
                return 0;
            }
        }

        /// <summary>
        /// A member with the trade permission sends goods of the guild store from one of its trade
        /// ports to another guild's purchase order in the same star field, as the client saw the
        /// order (its price): one transport a port, no more than the order still wants, what the
        /// store holds and the port's transport ship carries (the ship the port's buildings give,
        /// GuildPropertiesId_SolarSystemTradeTransportShipLevel; the goods' size as the game's
        /// LBStoreItem reckons it). The goods leave the store at once; the transport runs the
        /// route (route: the port's system first) one jump each ConfigableConst 86 seconds, and
        /// on arrival the buyer's store gets the goods and the seller's wallet the price from the
        /// buyer's. 0 or the client's error code.
        /// </summary>
        public int CreateGuildTradeTransport(Account account, GuildTradeTransportCreateReq req, bool sameStarField, List<int> route, DateTime now,
            out ProGuildTradeTransportInfo transport)
        {
            lock (m_lock)
            {
                transport = null;
                ProGuildTradePurchaseInfo standing;
                var result = CheckGuildTradePurchaseOrder(account, req.SolarSystemId, now, out standing);
                if (result != 0)
                {
                    return result;
                }
                var guild = m_guilds[account.Character.GuildId];
                ProGuildTradePurchaseInfo order;
                if (m_guildTradeTransports.ContainsKey(req.SolarSystemId))
                {
                    return ErrorCode.ErrorCodeGuildTradePortAlreadyHaveTransportPlan;
                }
                if (!m_guildTradePurchases.TryGetValue(req.PurchaseSolarSystemId, out order) || order.InstanceId != req.PurchaseInstanceId)
                {
                    return ErrorCode.ErrorCodeGuildTradePurchaseOrderNotFound;
                }
                if (order.GuildInfo.Guid == guild.Id)
                {
                    return ErrorCode.ErrorCodeGuildTradeCanNotTransportForSelfGuild;
                }
                if (order.ItemType != req.ItemType || order.ConfigId != req.ConfigId || order.Price != req.Price)
                {
                    return ErrorCode.ErrorCodeGuildTradePurchaseOrderVersionError;
                }
                if (!sameStarField)
                {
                    return ErrorCode.ErrorCodeGuildTradeNotInSameStarField;
                }
                if (route == null)
                {
                    return ErrorCode.ErrorCodeGuildTradeTransportCanNotFindPath;
                }
                var wanted = order.Count - m_guildTradeTransports.Values.Where(t => t.Info.PurchaseInstanceId == order.InstanceId).Sum(t => t.Info.Count);
                if (req.Count <= 0 || req.Count > wanted)
                {
                    return ErrorCode.ErrorCodeGuildTradePurchaseOrderItemCountError;
                }
                var slot = guild.StoreItems.Find(i => !i.Deleted && i.ItemInfo.ItemType == req.ItemType && i.ItemInfo.ConfigId == req.ConfigId);
                if (slot == null || slot.ItemInfo.Count < req.Count)
                {
                    return ErrorCode.ErrorCodeGuildTradeTransportItemNotEnough;
                }
                var port = m_guildSolarSystems[req.SolarSystemId].Buildings.First(b => b.Type == (int)GuildBuildingType.GuildBuildingType_GuildTradePort && b.Level >= 1);
                var levelRow = GuildBuildingLevel(GuildBuildingType.GuildBuildingType_GuildTradePort, port.Level);
                var shipId = levelRow != null ? (int)levelRow.GuildLogicEffectList.Where(e => e.P1 == (int)GuildPropertiesId.GuildPropertiesId_SolarSystemTradeTransportShipLevel).Sum(e => e.P2) : 0;
                var loader = ServerConfigDataLoader.CommonLoader(m_settings.FindDataRoot());
                var ship = shipId > 0 ? loader.GetConfigDataSpaceShipInfo(shipId) : null;
                if (ship == null)
                {
                    return ErrorCode.ErrorCodeGuildTradeTransportPlanCreateFail;
                }
                if (LBStoreItem.GetOneSingleStoreItemOccupySize(LBStoreItem.GetStoreItemConfigData(req.ConfigId, (StoreItemType)req.ItemType)) * req.Count > ship.StoreSize)
                {
                    return ErrorCode.ErrorCodeGuildTradeTransportShipCapacityNotEnough;
                }
                ChangeGuildStoreItem(guild, (StoreItemType)req.ItemType, req.ConfigId, -req.Count);
                transport = new ProGuildTradeTransportInfo
                {
                    InstanceId = ++m_lastGuildTradeTransportId, SolarSystemId = req.SolarSystemId, GuildInfo = BuildGuildSimplest(guild), TradePortLevel = port.Level,
                    ConfigId = req.ConfigId, ItemType = req.ItemType, Count = req.Count, Price = req.Price, PurchaseInstanceId = order.InstanceId,
                    PurchaseSolarSystemId = order.SolarSystemId, PurchaseGuildInfo = order.GuildInfo, TotalJumpDist = route.Count - 1,
                    CurrSolarSystem = route[0], Version = 1,
                };
                m_guildTradeTransports[req.SolarSystemId] = new GuildTradeTransport
                {
                    Info = transport, GuildId = guild.Id, PurchaseGuildId = order.GuildInfo.Guid, Route = route, Start = now,
                    OneJumpSeconds = m_constants.Get(ConfigableConstId.ConfigableConstId_DelegateTransportOneJumpTime),
                };
                GuildTradeOrderChanged(guild.Id);
                return 0;
            }
        }

        /// <summary>
        /// The transports of the member's guild that are on their way, those the client holds at
        /// the same version (known) left out, and those it holds that run no more named in
        /// removed. 0 or the client's "you have no guild".
        /// </summary>
        public int ListGuildTradeTransports(Account account, List<ProUInt64IdValueInfo> known, List<ProGuildTradeTransportInfo> changed, List<ulong> removed)
        {
            lock (m_lock)
            {
                if (!m_guilds.ContainsKey(account.Character.GuildId))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                var running = m_guildTradeTransports.Values.Where(t => t.GuildId == account.Character.GuildId).Select(t => t.Info).ToList();
                changed.AddRange(running.Where(t => !known.Exists(k => k.Id == t.InstanceId && k.Value == t.Version)));
                removed.AddRange(known.Where(k => !running.Exists(t => t.InstanceId == k.Id)).Select(k => k.Id));
                return 0;
            }
        }

        /// <summary>
        /// The transport that leaves a port of the member's guild (null when none).
        /// </summary>
        public ProGuildTradeTransportInfo FindGuildTradeTransport(Account account, int solarSystemId)
        {
            lock (m_lock)
            {
                GuildTradeTransport transport;
                return m_guildTradeTransports.TryGetValue(solarSystemId, out transport) && transport.GuildId == account.Character.GuildId ? transport.Info : null;
            }
        }

        /// <summary>
        /// Each transport moves one jump a period from its start; one that has made its last jump
        /// delivers: the goods into the buyer guild's store, the price (no more than the buyer's
        /// wallet holds) from its wallet to the seller's, and the order wants that many fewer (it
        /// stands no more at 0). Each arrival is logged.
        /// </summary>
        public void SettleGuildTradeTransports(DateTime now, Action<string> log)
        {
            lock (m_lock)
            {
                foreach (var transport in m_guildTradeTransports.Values.ToList())
                {
                    var jumps = transport.OneJumpSeconds > 0 ? (int)((now - transport.Start).TotalSeconds / transport.OneJumpSeconds) : transport.Info.TotalJumpDist;
                    jumps = Math.Min(jumps, transport.Info.TotalJumpDist);
                    if (jumps != transport.Info.CurrJumpDist)
                    {
                        transport.Info.CurrJumpDist = jumps;
                        transport.Info.CurrSolarSystem = transport.Route[jumps];
                        transport.Info.Version++;
                    }
                    if (jumps < transport.Info.TotalJumpDist)
                    {
                        continue;
                    }
                    m_guildTradeTransports.Remove(transport.Info.SolarSystemId);
                    GuildTradeOrderChanged(transport.GuildId);
                    Guild buyer, seller;
                    m_guilds.TryGetValue(transport.PurchaseGuildId, out buyer);
                    m_guilds.TryGetValue(transport.GuildId, out seller);
                    if (buyer != null)
                    {
                        ChangeGuildStoreItem(buyer, (StoreItemType)transport.Info.ItemType, transport.Info.ConfigId, transport.Info.Count);
                        var paid = Math.Min(buyer.TradeMoney, (ulong)(transport.Info.Count * transport.Info.Price));
                        buyer.TradeMoney -= paid;
                        if (seller != null)
                        {
                            seller.TradeMoney += paid;
                        }
                        GuildTradeOrderChanged(buyer.Id);
                    }
                    ProGuildTradePurchaseInfo order;
                    if (m_guildTradePurchases.TryGetValue(transport.Info.PurchaseSolarSystemId, out order) && order.InstanceId == transport.Info.PurchaseInstanceId)
                    {
                        order.Count -= transport.Info.Count;
                        order.Version++;
                        if (order.Count <= 0)
                        {
                            m_guildTradePurchases.Remove(order.SolarSystemId);
                        }
                    }
                    log(string.Format("guild trade transport {0} arrived at {1}: {2} x{3} for {4}", transport.Info.InstanceId, transport.Info.PurchaseSolarSystemId,
                        transport.Info.ConfigId, transport.Info.Count, transport.Info.Count * transport.Info.Price));
                }
            }
        }

        // The member's guild, its trade permission and the port; the order standing there.
        private int CheckGuildTradePurchaseOrder(Account account, int solarSystemId, DateTime now, out ProGuildTradePurchaseInfo order)
        {
            var result = FindGuildTradePort(account, solarSystemId, now, out order);
            if (result == 0 && !HasGuildPermission(m_guilds[account.Character.GuildId], account.GameUserId, GuildPermission.GuildPermission_GuildTradeManager))
            {
                result = ErrorCode.ErrCodeGuildPermissionDenied;
            }
            return result;
        }

        private static int CheckGuildTradePurchase(ConfigDataGuildTradeItemInfo row, int count, long price)
        {
            if (count <= 0)
            {
                return ErrorCode.ErrorCodeGuildTradePurchaseOrderItemCountError;
            }
            return price < row.MinPurchasePrice || price > row.MaxPurchasePrice ? ErrorCode.ErrorCodeGuildTradePurchaseItemPriceCheckFail : 0;
        }

        private void GuildTradeOrderChanged(uint guildId)
        {
            int changes;
            m_guildTradeOrderChanges.TryGetValue(guildId, out changes);
            m_guildTradeOrderChanges[guildId] = changes + 1;
        }

        private List<ConfigDataGuildTradeItemInfo> GuildTradeItemRows()
        {
            return m_guildTradeItemRows ?? (m_guildTradeItemRows = ConfigDataFiles.ReadRows<ConfigDataGuildTradeItemInfo>(m_settings.FindDataRoot(), "ConfigDataGuildTradeItemInfo.asset", line => { }));
        }
    }
}

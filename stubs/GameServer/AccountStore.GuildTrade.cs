// Stand-in for the game server: the guilds' trade ports and their purchase orders, kept in memory
// for the server's run.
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

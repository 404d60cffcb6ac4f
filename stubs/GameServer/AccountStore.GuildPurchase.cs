// Stand-in for the game server: the guilds' purchase orders, kept in memory for the server's run.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class AccountStore
    {
        // Each guild's purchase orders by guild id, oldest first.
        private readonly Dictionary<uint, List<ProGuildPurchaseOrderInfo>> m_guildPurchaseOrders = new Dictionary<uint, List<ProGuildPurchaseOrderInfo>>();
        private ulong m_lastGuildPurchaseOrderId;

        /// <summary>
        /// A member with the purchase order permission orders count of an auction row the guild may
        /// buy (IsGuildPurchase); one open order an item. Its log starts with the creation. 0 or the
        /// client's error code.
        /// </summary>
        public int CreateGuildPurchaseOrder(Account account, ConfigDataAuctionItemInfo row, int count, DateTime now, out ProGuildPurchaseOrderInfo order)
        {
            order = null;
            lock (m_lock)
            {
                var character = account.Character;
                Guild guild;
                if (!m_guilds.TryGetValue(character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_GuildPurchaseOrderManage))
                {
                    return ErrorCode.ErrCodeGuildPermissionDenied;
                }
                if (row == null || !row.IsGuildPurchase)
                {
                    return ErrorCode.ErrCodeGuildPurchaseAuctionItemCannotAsPurchase;
                }
                if (count <= 0)
                {
                    return ErrorCode.ErrCodeGuildPurchaseNumLessZero;
                }
                var orders = GuildPurchaseOrders(guild.Id);
                if (orders.Exists(o => o.AuctionItemId == row.ID && o.RestItemCount > 0))
                {
                    return ErrorCode.ErrCodeGuildDuplicateGuildPurchaseOrder;
                }
                var jobs = MemberJobs(guild, account.GameUserId);
                order = new ProGuildPurchaseOrderInfo { Version = 1, AuctionItemId = row.ID, RestItemCount = count, InstanceId = ++m_lastGuildPurchaseOrderId };
                order.LogList.Add(new ProGuildPurchaseLogInfo
                {
                    Type = (int)GuildPurchaseLogType.Create,
                    OperatorJob = jobs.Count > 0 ? (int)jobs[0] : 0,
                    OperatorName = character.Name,
                    RestCount = count,
                    Time = now.Ticks,
                });
                orders.Add(order);
                return 0;
            }
        }

        /// <summary>
        /// A member with the purchase order permission sets the count an open order still buys; 0
        /// cancels it (cancelled). The order's version rises and its log tells of the change. 0 or
        /// the client's error code.
        /// </summary>
        public int ModifyGuildPurchaseOrder(Account account, ulong instanceId, int count, DateTime now, out ProGuildPurchaseOrderInfo order, out bool cancelled)
        {
            order = null;
            cancelled = false;
            lock (m_lock)
            {
                var character = account.Character;
                Guild guild;
                if (!m_guilds.TryGetValue(character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_GuildPurchaseOrderManage))
                {
                    return ErrorCode.ErrCodeGuildPermissionDenied;
                }
                order = GuildPurchaseOrders(guild.Id).Find(o => o.InstanceId == instanceId && o.RestItemCount > 0);
                if (order == null)
                {
                    return ErrorCode.ErrCodeGuildPurchaseCannotFindOrder;
                }
                if (count < 0)
                {
                    order = null;
                    return ErrorCode.ErrCodeGuildPurchaseNumLessZero;
                }
                var jobs = MemberJobs(guild, account.GameUserId);
                order.RestItemCount = count;
                order.Version++;
                order.LogList.Add(new ProGuildPurchaseLogInfo
                {
                    Type = (int)GuildPurchaseLogType.Modify,
                    OperatorJob = jobs.Count > 0 ? (int)jobs[0] : 0,
                    OperatorName = character.Name,
                    RestCount = count,
                    Time = now.Ticks,
                });
                cancelled = count == 0;
                return 0;
            }
        }

        /// <summary>
        /// A member with the purchase order permission cancels open orders (each logged as set to
        /// 0); the first cancelled one's id. 0, or the client's error code when one is not open.
        /// </summary>
        public int CancelGuildPurchaseOrders(Account account, List<ulong> instanceIds, DateTime now, out ulong first)
        {
            first = 0;
            lock (m_lock)
            {
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_GuildPurchaseOrderManage))
                {
                    return ErrorCode.ErrCodeGuildPermissionDenied;
                }
                var orders = GuildPurchaseOrders(guild.Id);
                if (instanceIds.Count == 0 || !instanceIds.TrueForAll(id => orders.Exists(o => o.InstanceId == id && o.RestItemCount > 0)))
                {
                    return ErrorCode.ErrCodeGuildPurchaseCannotFindOrder;
                }
                var jobs = MemberJobs(guild, account.GameUserId);
                foreach (var order in orders.FindAll(o => instanceIds.Contains(o.InstanceId)))
                {
                    order.RestItemCount = 0;
                    order.Version++;
                    order.LogList.Add(new ProGuildPurchaseLogInfo
                    {
                        Type = (int)GuildPurchaseLogType.Modify,
                        OperatorJob = jobs.Count > 0 ? (int)jobs[0] : 0,
                        OperatorName = account.Character.Name,
                        RestCount = 0,
                        Time = now.Ticks,
                    });
                }
                first = instanceIds[0];
                return 0;
            }
        }

        /// <summary>
        /// A member sells count of an order's item to the guild at price each: the items leave the
        /// member's store for the guild's, the guild's wallet pays the member (its log tells of
        /// it) and the order buys that many fewer. 0 or the client's error code.
        /// </summary>
        public int SellToGuildPurchaseOrder(Account account, ulong instanceId, ConfigDataAuctionItemInfo row, int count, long price, DateTime now, List<ProStoreItemUpdateInfo> updates)
        {
            lock (m_lock)
            {
                var character = account.Character;
                Guild guild;
                if (!m_guilds.TryGetValue(character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                var order = GuildPurchaseOrders(guild.Id).Find(o => o.InstanceId == instanceId && o.RestItemCount > 0);
                if (order == null || row == null || order.AuctionItemId != row.ID)
                {
                    return ErrorCode.ErrCodeGuildPurchaseCannotFindOrder;
                }
                if (count <= 0 || count > order.RestItemCount)
                {
                    return ErrorCode.ErrCodeGuildPurchaseMatchCountInvalid;
                }
                if (character.GetItemCount(row.ItemType, row.ItemId) < count)
                {
                    return ErrorCode.ErrCodeGuildPurchaseMatchItemNotEnough;
                }
                var income = price * count;
                if (guild.TradeMoney < (ulong)income)
                {
                    return ErrorCode.ErrCodeGuildPurchaseNotEnoughTradeMoney;
                }
                updates.AddRange(character.ChangeItemCount(row.ItemType, row.ItemId, -count));
                ChangeGuildStoreItem(guild, row.ItemType, row.ItemId, count);
                guild.TradeMoney -= (ulong)income;
                guild.CurrencyLog.Add(new ProGuildCurrencyLogInfo
                {
                    Type = (int)GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyPurchaseOutcome,
                    Time = now.Ticks,
                    GameUserId = account.GameUserId,
                    OperatorName = character.Name,
                    ChangeCount = -income,
                    CurrBalance = guild.TradeMoney,
                });
                character.ChangeCurrency(CurrencyType.CurrencyType_TradeMoney, income);
                order.RestItemCount -= count;
                order.AddUpCount += count;
                order.Version++;
                order.LogList.Add(new ProGuildPurchaseLogInfo
                {
                    Type = (int)GuildPurchaseLogType.Match,
                    OperatorName = character.Name,
                    AddUpCount = count,
                    RestCount = order.RestItemCount,
                    CompletedCount = order.AddUpCount,
                    Time = now.Ticks,
                });
                return 0;
            }
        }

        /// <summary>
        /// The guild's open orders (none for a player without a guild).
        /// </summary>
        public List<ProGuildPurchaseOrderInfo> ListGuildPurchaseOrders(Account account)
        {
            lock (m_lock)
            {
                Guild guild;
                return m_guilds.TryGetValue(account.Character.GuildId, out guild)
                    ? GuildPurchaseOrders(guild.Id).FindAll(o => o.RestItemCount > 0) : new List<ProGuildPurchaseOrderInfo>();
            }
        }

        private List<ProGuildPurchaseOrderInfo> GuildPurchaseOrders(uint guildId)
        {
            List<ProGuildPurchaseOrderInfo> orders;
            if (!m_guildPurchaseOrders.TryGetValue(guildId, out orders))
            {
                m_guildPurchaseOrders[guildId] = orders = new List<ProGuildPurchaseOrderInfo>();
            }
            return orders;
        }
    }
}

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

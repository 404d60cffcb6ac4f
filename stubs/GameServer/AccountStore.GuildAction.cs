// Stand-in for the game server: each guild's information points and the guild actions it started,
// kept for the server's run.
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
        public partial class Guild
        {
            // The guild's information points, which pay for its actions; in the game its held
            // systems bring them each day (GuildCompSolarSystemCtxBase.CalcDailyIncomeInformationPoint),
            // which the stand-in does not run: the GM panel's GMGUILDADDINFORMATIONPOINT gives them.
            public ulong InformationPoint;
            // The actions the guild started, oldest first.
            public readonly List<ProGuildActionInfo> Actions = new List<ProGuildActionInfo>();
        }

        private Dictionary<int, ConfigDataGuildActionInfo> m_guildActionRows;
        private ulong m_lastGuildActionId;

        /// <summary>
        /// The GM panel's information points for the member's guild; 0 or the client's error code.
        /// </summary>
        public int AddGuildInformationPoint(Account account, long count)
        {
            lock (m_lock)
            {
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                guild.InformationPoint += (ulong)count;
                return 0;
            }
        }

        /// <summary>
        /// A member with the guild action admin permission starts an action of the config table in
        /// a low-security solar system the guild holds, at the system's flourish level, paying its
        /// information point cost; it runs for the row's expiry time. 0 or the client's error code.
        /// </summary>
        public int CreateGuildAction(Account account, int configId, int solarSystemId, GDBSolarSystemInfo system, DateTime now, out ProGuildActionInfo action)
        {
            lock (m_lock)
            {
                action = null;
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_GuildActionAdmin))
                {
                    return ErrorCode.ErrCodeGuildPermissionDenied;
                }
                if (m_guildActionRows == null)
                {
                    m_guildActionRows = ConfigDataFiles.ReadRows<ConfigDataGuildActionInfo>(m_settings.FindDataRoot(), "ConfigDataGuildActionInfo.asset", line => { }).ToDictionary(r => r.ID);
                }
                ConfigDataGuildActionInfo row;
                if (!m_guildActionRows.TryGetValue(configId, out row))
                {
                    return ErrorCode.ErrCodeGuildActionConfigIdNotFound;
                }
                if (system == null)
                {
                    return ErrorCode.ErrCodeGuildActionSolarSystemIdNotFound;
                }
                if (CommonLogicUtil.GetSolarSystemSecurityLevel(solarSystemId, system) >= 0.01f)
                {
                    return ErrorCode.ErrCodeGuildActionCanNotCreateInSecuritySolarSystem;
                }
                var held = FindGuildSolarSystem(solarSystemId, now);
                if (held == null || held.GuildId != guild.Id)
                {
                    return ErrorCode.ErrCodeGuildActionNeedSolarSystemSovereign;
                }
                if (CommonLogicUtil.GetFlourishLevelByValue(held.FlourishValue, solarSystemId) < row.NeedSolarSystemSovereignLevel)
                {
                    return ErrorCode.ErrCodeGuildActionSolarSystemFlourisValueNotEnoughError;
                }
                // A held system is 0 jumps from the guild's space: the cost is the row's, with no
                // share added per jump, and within any jump range.
                var cost = (ulong)Math.Max(0L, row.InformationPointCost);
                if (guild.InformationPoint < cost)
                {
                    return ErrorCode.ErrCodeGuildInformationPointNotEnoughError;
                }
                guild.InformationPoint -= cost;
                guild.CurrencyLog.Add(new ProGuildCurrencyLogInfo
                {
                    Type = (int)GuildCurrencyLogType.GuildCurrencyLogType_InformationPointGuildActionOutcome,
                    Time = now.Ticks,
                    GameUserId = account.GameUserId,
                    OperatorName = account.Character.Name,
                    ChangeCount = -(long)cost,
                    CurrBalance = guild.InformationPoint,
                    Param = configId,
                });
                action = new ProGuildActionInfo
                {
                    InstanceId = ++m_lastGuildActionId,
                    ConfigId = configId,
                    SolarSystemId = solarSystemId,
                    ExpiryTime = now.AddSeconds(row.ExpiryTime).Ticks,
                };
                guild.Actions.Add(action);
                return 0;
            }
        }

        /// <summary>
        /// The member's guild's actions; an action that outlived its expiry time has failed (the
        /// stand-in runs none of their fights, which would complete them).
        /// </summary>
        public int GuildActions(Account account, DateTime now, out List<ProGuildActionInfo> actions)
        {
            lock (m_lock)
            {
                actions = new List<ProGuildActionInfo>();
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                foreach (var action in guild.Actions)
                {
                    action.IsFail = action.ExpiryTime < now.Ticks;
                    actions.Add(action);
                }
                return 0;
            }
        }

        /// <summary>
        /// One of the guild's actions before a strike to it: -1949 (closed) with the action when it
        /// has failed; 0 or the client's error code.
        /// </summary>
        public int GuildActionForStrike(Account account, ulong instanceId, DateTime now, out ProGuildActionInfo action)
        {
            List<ProGuildActionInfo> actions;
            var result = GuildActions(account, now, out actions);
            action = actions.Find(a => a.InstanceId == instanceId);
            if (result != 0)
            {
                return result;
            }
            if (action == null)
            {
                return ErrorCode.ErrCodeGuildActionInstanceIdNotFound;
            }
            return action.IsFail ? ErrorCode.ErrCodeGuildActionInstanceClosed : 0;
        }

        /// <summary>
        /// A failed action is forgotten by the guild action admin permission; 0 or the client's
        /// error code.
        /// </summary>
        public int DeleteGuildAction(Account account, ulong instanceId, DateTime now)
        {
            lock (m_lock)
            {
                ProGuildActionInfo action;
                var result = GuildActionForStrike(account, instanceId, now, out action);
                if (result == 0)
                {
                    return ErrorCode.ErrCodeGuildActionNotFailedError;
                }
                if (result != ErrorCode.ErrCodeGuildActionInstanceClosed)
                {
                    return result;
                }
                var guild = m_guilds[account.Character.GuildId];
                if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_GuildActionAdmin))
                {
                    return ErrorCode.ErrCodeGuildPermissionDenied;
                }
                guild.Actions.Remove(action);
                return 0;
            }
        }
    }
}

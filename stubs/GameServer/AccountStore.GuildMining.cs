// Stand-in for the game server: each guild's daily mining balance time and the end of its battles'
// reinforcement time, kept for the server's run.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class AccountStore
    {
        // The time of day the guild's mining is balanced, and the end of the mining cycle in which
        // it was last reset (it may be reset once a cycle).
        private class GuildMiningBalance
        {
            public int Hour;
            public int Minute;
            public DateTime ResetLockedUntil;
            // The daily end of the reinforcement time of the guild's battles, once it is set.
            public bool ReinforcementTimeSet;
            public int ReinforcementEndHour;
            public int ReinforcementEndMinute;
        }

        private readonly Dictionary<uint, GuildMiningBalance> m_guildMiningBalances = new Dictionary<uint, GuildMiningBalance>();

        /// <summary>
        /// The member's guild's mining balance time (0:00 until it is set); 0 or the client's error code.
        /// </summary>
        public int GetGuildMiningBalanceTime(Account account, out int hour, out int minute)
        {
            lock (m_lock)
            {
                hour = minute = 0;
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                var balance = FindMiningBalance(guild);
                hour = balance.Hour;
                minute = balance.Minute;
                return 0;
            }
        }

        /// <summary>
        /// A member with the mining admin permission sets the balance time, once in a mining cycle
        /// (the day that ends at the balance time in force when it is reset); 0 or the client's
        /// error code (-1972 for a second reset in the cycle).
        /// </summary>
        public int ResetGuildMiningBalanceTime(Account account, int hour, int minute, DateTime now)
        {
            lock (m_lock)
            {
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_GuildMiningAdmin))
                {
                    return ErrorCode.ErrCodeGuildPermissionDenied;
                }
                var balance = FindMiningBalance(guild);
                if (now < balance.ResetLockedUntil)
                {
                    return ErrorCode.ErrCodeGuildMiningBalanceTimeResetCDError;
                }
                var cycleEnd = now.Date.AddHours(balance.Hour).AddMinutes(balance.Minute);
                balance.ResetLockedUntil = cycleEnd > now ? cycleEnd : cycleEnd.AddDays(1);
                balance.Hour = hour;
                balance.Minute = minute;
                return 0;
            }
        }

        /// <summary>
        /// A member with the battle setting permission sets the daily end of the guild's
        /// reinforcement time, which its basic info carries; 0 or the client's error code.
        /// </summary>
        public int SetGuildReinforcementEndTime(Account account, int hour, int minute)
        {
            lock (m_lock)
            {
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_BattleSet))
                {
                    return ErrorCode.ErrCodeGuildPermissionDenied;
                }
                var balance = FindMiningBalance(guild);
                balance.ReinforcementTimeSet = true;
                balance.ReinforcementEndHour = hour;
                balance.ReinforcementEndMinute = minute;
                guild.Version++;
                return 0;
            }
        }

        // The reinforcement time in the guild's basic info.
        private void FillReinforcementTime(Guild guild, ProGuildBasicInfo info)
        {
            var balance = FindMiningBalance(guild);
            info.ReinforcementTimeHasSetted = balance.ReinforcementTimeSet;
            info.ReinforcementEndHour = balance.ReinforcementEndHour;
            info.ReinforcementEndMinuts = balance.ReinforcementEndMinute;
        }

        private GuildMiningBalance FindMiningBalance(Guild guild)
        {
            GuildMiningBalance balance;
            if (!m_guildMiningBalances.TryGetValue(guild.Id, out balance))
            {
                balance = new GuildMiningBalance();
                m_guildMiningBalances.Add(guild.Id, balance);
            }
            return balance;
        }
    }
}

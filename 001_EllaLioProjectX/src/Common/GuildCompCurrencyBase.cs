/*
 * Each Modify call reads the current balance from the data container, applies the signed change
 * through AddClamped, writes the result back and then raises EventOnCurrencyChange. Listeners get
 * the log type, player name, requested change, resulting balance, param and user id.
 * ModifyWalletAnnouncement rewrites the basic-info texts, carrying the other two over unchanged.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's wallet: trade money, information points and tactical points. Every change
    /// goes through the Modify calls, which keep balances from going below zero and tell
    /// listeners what changed, why, by whom and what is left.
    /// </summary>
    [Serializable]
    public class GuildCompCurrencyBase : GuildCompBase, IGuildCompCurrencyBase
    {
        /// <summary>
        /// Arguments in order: log type, player name, requested signed change, balance after the
        /// change, param and game user id.
        /// </summary>
        public event Action<GuildCurrencyLogType, string, long, ulong, int, string> EventOnCurrencyChange;

        public GuildCompCurrencyBase(IGuildCompOwnerBase owner)
            : base(owner)
        {
        }

        public GuildCurrencyInfo GetCurrencyInfo()
        {
            return DC.GetCurrencyInfo();
        }

        public ulong GetTradeMoney()
        {
            return DC.GetTradeMoney();
        }

        public ulong GetInformationPoint()
        {
            return DC.GetInformationPoint();
        }

        public ulong GetTacticalPoint()
        {
            return DC.GetTacticalPoint();
        }

        /// <summary>
        /// The event reports addValue as asked, not as applied: a balance of 100 with addValue -250
        /// stores 0, and listeners see -250 and 0.
        /// </summary>
        public void ModifyGuildTradeMoney(long addValue, GuildCurrencyLogType type = GuildCurrencyLogType.GuildCurrencyLogType_Invalid, string playerName = "", int param = 0, string gameUserId = "")
        {
            ulong balance = AddClamped(DC.GetTradeMoney(), addValue);
            DC.UpdateTradeMoney(balance);
            // Raised after the write, so a listener reading the container already sees the new
            // balance.
            OnCurrencyChange(type, playerName, addValue, balance, param, gameUserId);
        }

        public void ModifyGuildInformationPoint(long addValue, GuildCurrencyLogType type = GuildCurrencyLogType.GuildCurrencyLogType_Invalid, string playerName = "", int param = 0, string gameUserId = "")
        {
            ulong balance = AddClamped(DC.GetInformationPoint(), addValue);
            DC.UpdateInformationPoint(balance);
            OnCurrencyChange(type, playerName, addValue, balance, param, gameUserId);
        }

        public void ModifyGuildTacticalPoint(long addValue, GuildCurrencyLogType type = GuildCurrencyLogType.GuildCurrencyLogType_Invalid, string playerName = "", int param = 0, string gameUserId = "")
        {
            ulong balance = AddClamped(DC.GetTacticalPoint(), addValue);
            DC.UpdateTacticalPoint(balance);
            OnCurrencyChange(type, playerName, addValue, balance, param, gameUserId);
        }

        /// <summary>
        /// Sets the wallet's notice, keeping the guild's manifesto and announcement.
        /// </summary>
        protected void ModifyWalletAnnouncement(string walletAnnouncement)
        {
            GuildBasicInfo basicInfo = DC.GetGuildBasicInfo();
            // The container call sets all three texts together, so the current manifesto and
            // announcement are passed back in to keep them.
            DC.UpdateGuildBasicInfo(basicInfo.m_manifesto, basicInfo.m_announcement, walletAnnouncement);
        }

        /// <summary>
        /// balance + addValue, floored at 0 and capped at ulong.MaxValue.
        /// </summary>
        private static ulong AddClamped(ulong balance, long addValue)
        {
            if (addValue >= 0)
            {
                ulong add = (ulong)addValue;
                // The gap to the top is compared first so the sum cannot wrap: with a balance of
                // ulong.MaxValue - 5 and add 10, the gap of 5 is less than 10, giving
                // ulong.MaxValue.
                return ulong.MaxValue - balance < add ? ulong.MaxValue : balance + add;
            }
            // Negating long.MinValue does not fit in a long, so its magnitude 2^63 is built as
            // long.MaxValue + 1 in ulong. With a balance of 30 and addValue -50, sub is 50 and the
            // result floors at 0.
            ulong sub = addValue == long.MinValue ? long.MaxValue + 1UL : (ulong)(-addValue);
            return balance < sub ? 0UL : balance - sub;
        }

        protected void OnCurrencyChange(GuildCurrencyLogType type, string playerName, long addValue, ulong balance, int param, string gameUserId)
        {
            // With no handlers attached the event field is null, and invoking it would throw.
            if (EventOnCurrencyChange != null)
            {
                EventOnCurrencyChange(type, playerName, addValue, balance, param, gameUserId);
            }
        }
    }
}

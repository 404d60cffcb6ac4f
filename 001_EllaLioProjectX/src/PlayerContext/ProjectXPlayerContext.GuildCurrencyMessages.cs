using System;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The guild wallet: its info (with the player's own donations today and this week), the
    /// currency log and the wallet announcement; and the mining balance time.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The player's daily and weekly donation figures take the server's values; the wallet
        /// screen reads the rest of the reply itself.
        /// </summary>
        public void OnGuildWalletInfoAck(GuildWalletInfoAck ack)
        {
            Debug.Log(string.Format("OnGuildWalletInfoAck result {0}", ack.Result));
            if (ack.Result == 0)
            {
                m_lbGuild.OnGuildWalletInfoAck(ack.DonateTradeMoneyToday, ack.DonateTradeMoneyWeek);
            }
            EventOnGuildWalletInfoAck?.Invoke(ack);
        }

        public void OnGuildCurrencyLogInfoAck(GuildCurrencyLogInfoAck ack)
        {
            Debug.Log(string.Format("OnGuildCurrencyLogInfoAck result {0} count {1}", ack.Result, ack.CurrencyLogInfoList.Count));
            m_eventOnGuildCurrencyLogInfoAck?.Invoke(ack);
        }

        public void OnGuildWalletAnnouncementSetAck(GuildWalletAnnouncementSetAck ack)
        {
            Debug.Log(string.Format("OnGuildWalletAnnouncementSetAck result {0}", ack.Result));
            EventOnGuildWalletAnnouncementSetAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// The hour and minute at which the guild's mining is balanced each day.
        /// </summary>
        public void OnGuildMiningBalanceTimeInfoAck(GuildMiningBalanceTimeInfoAck ack)
        {
            Debug.Log(string.Format("OnGuildMiningBalanceTimeInfoAck result {0} {1}:{2}", ack.Result, ack.BalanceHour, ack.BalanceMinute));
            if (ack.Result == 0)
            {
                m_dsGuild.ModifyMiningBalanceSetting(ack.BalanceHour, ack.BalanceMinute);
            }
            m_eventOnGuildMiningBalanceTimeInfoAck?.Invoke(ack.Result);
        }

        public void OnGuildMiningBalanceTimeResetAck(GuildMiningBalanceTimeResetAck ack)
        {
            Debug.Log(string.Format("OnGuildMiningBalanceTimeResetAck result {0} {1}:{2}", ack.Result, ack.BalanceHour, ack.BalanceMinute));
            if (ack.Result == 0)
            {
                m_dsGuild.ModifyMiningBalanceSetting(ack.BalanceHour, ack.BalanceMinute);
            }
            m_eventOnGuildMiningBalanceTimeResetAck?.Invoke(ack.Result);
        }
    }
}

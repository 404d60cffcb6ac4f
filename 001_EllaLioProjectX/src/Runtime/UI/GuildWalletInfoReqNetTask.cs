/*
 * Fetches the guild wallet summary in one request and copies the ack into public fields: the
 * donation ranking, currency log, announcement, solar system count and information point value.
 * The handler is hooked on the player context, and the request carries no parameters. The ack
 * fills every field before the task stops, so callers read them once the task has finished.
 * m_result stays -1 if no ack arrives.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildWalletInfoReqNetTask : NetWorkTransactionTask
    {
        public List<ProGuildDonateRankingItemInfo> m_guildDonateRankingList = new List<ProGuildDonateRankingItemInfo>();
        public List<GuildCurrencyLogInfo> m_guildDonateLogList = new List<GuildCurrencyLogInfo>();
        public string m_walletAnnouncement;
        public int m_solarSystemCount;
        public ulong m_informationPointAddValue;

        public int m_result;

        public GuildWalletInfoReqNetTask() :
            base(10f, true, false, false)
        {
            // Set here rather than at the declaration; -1 means no ack has arrived.
            m_result = -1;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            if (GameManager.Instance.PlayerContext is ProjectXPlayerContext playerCtx)
            {
                playerCtx.EventOnGuildWalletInfoAck += OnGuildWalletInfoAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            if (GameManager.Instance.PlayerContext is ProjectXPlayerContext playerCtx)
            {
                playerCtx.EventOnGuildWalletInfoAck -= OnGuildWalletInfoAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            if (GameManager.Instance.PlayerContext is ProjectXPlayerContext playerCtx)
            {
                // Unlike the other guild tasks, this request takes no force-send flag or payload.
                return playerCtx.SendGuildWalletInfoReq();
            }

            return false;
        }

        void OnGuildWalletInfoAck(GuildWalletInfoAck ack)
        {
            m_result = ack.Result;

            // Appends to the list created at construction instead of replacing it, so the ack's
            // own list object is not kept.
            m_guildDonateRankingList.AddRange(ack.DonateRankingList);
            m_walletAnnouncement = ack.WalletAnnouncement;
            m_solarSystemCount = ack.SolarSystemCount;
            m_informationPointAddValue = ack.CountInformationPoints;

            // Each log entry from the ack is converted one at a time, so m_guildDonateLogList
            // keeps the ack's order.
            foreach (var logItem in ack.CurrencyLogInfo)
            {
                m_guildDonateLogList.Add(CommonLogicUtil.Convert2GuildCurrencyLogInfo(logItem));
            }

            // Stop comes last, so every field is filled by the time the task ends.
            this.Stop();
        }
    }
}

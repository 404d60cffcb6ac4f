/*
 * Fetches one page of the guild's currency log as a network transaction task. The constructor
 * stores the requested start index and filter mask. RegisterNetworkEvent subscribes to the player
 * context's log-info ack, and StartNetWorking sends the request. The ack handler copies the
 * result, start index, page count and converted records, then stops the task.
 */
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Asks for one page of the guild's currency log, of the record types whose bits the filter
    /// mask sets; keeps the page the server answered with, the page count and the records.
    /// </summary>
    public class GuildCurrencyLogInfoReqNetTask : NetWorkTransactionTask
    {
        private readonly int m_reqStartIndex;
        private readonly ulong m_filterMask;
        /// <summary>
        /// Cleared and refilled by each ack, so it holds only the last reply's records;
        /// CurrencyLogInfo hands out this same list, not a copy.
        /// </summary>
        private readonly List<GuildCurrencyLogInfo> m_currencyLogInfo = new List<GuildCurrencyLogInfo>();

        /// <summary>
        /// -1 until the reply comes.
        /// </summary>
        public int Result { get; private set; }
        /// <summary>
        /// Taken from the ack, separately from the start index given to the constructor.
        /// </summary>
        public int StartIndex { get; private set; }
        public int TotalPages { get; private set; }
        public List<GuildCurrencyLogInfo> CurrencyLogInfo
        {
            get { return m_currencyLogInfo; }
        }

        public GuildCurrencyLogInfoReqNetTask(int startIndex, ulong filterMask)
            : base(10f, true, false, false)
        {
            m_reqStartIndex = startIndex;
            m_filterMask = filterMask;
            Result = -1;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // The pattern match fails for a null or different player context; then no handler is
            // added, and StartNetWorking returns false without sending.
            if (GameManager.Instance.PlayerContext is ProjectXPlayerContext playerCtx)
            {
                playerCtx.EventOnGuildCurrencyLogInfoAck += OnGuildCurrencyLogInfoAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            if (GameManager.Instance.PlayerContext is ProjectXPlayerContext playerCtx)
            {
                playerCtx.EventOnGuildCurrencyLogInfoAck -= OnGuildCurrencyLogInfoAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            if (GameManager.Instance.PlayerContext is ProjectXPlayerContext playerCtx)
            {
                return playerCtx.SendGuildCurrencyLogInfoReq(m_reqStartIndex, (int)m_filterMask);
            }
            return false;
        }

        private void OnGuildCurrencyLogInfoAck(GuildCurrencyLogInfoAck ack)
        {
            Result = ack.Result;
            StartIndex = ack.StartIndex;
            TotalPages = ack.TotalPages;
            m_currencyLogInfo.Clear();
            foreach (var logInfo in ack.CurrencyLogInfoList)
            {
                // CommonLogicUtil converts each protocol record into a GuildCurrencyLogInfo before
                // it is kept.
                m_currencyLogInfo.Add(CommonLogicUtil.Convert2GuildCurrencyLogInfo(logInfo));
            }
            Stop();
        }
    }
}

/*
 * Sends four top-1 ranking queries (continue kill count, kill record bind money value, kill record
 * count, character evaluate score) and waits for four ranking-list acks before stopping. Each
 * ack's result code is folded into one combined Result, so the caller sees a single outcome for
 * the whole batch.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class RankingFirstPlayerRankingInfoNetworkTask : NetWorkTransactionTask
    {
        private int m_result;
        /// <summary>
        /// Counts acks from every ranking-list response received while registered, whatever list
        /// each one answers.
        /// </summary>
        private int m_receivedAckCount;
        private int m_receivedAckCountMax;

        public RankingFirstPlayerRankingInfoNetworkTask() : base(10f, true, false, false)
        {
            // Matches the four requests sent in StartNetWorking; Stop runs only when the count
            // reaches exactly this value.
            this.m_receivedAckCountMax = 4;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = (ProjectXPlayerContext) GameManager.Instance.PlayerContext;
            playerCtx.EventOnGetRankingListInfoAck += new Action<int>(this.OnGetRankingListInfoAck);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerCtx = (ProjectXPlayerContext) GameManager.Instance.PlayerContext;
            playerCtx.EventOnGetRankingListInfoAck -= new Action<int>(this.OnGetRankingListInfoAck);
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerCtx = (ProjectXPlayerContext) GameManager.Instance.PlayerContext;
            // The && chain short-circuits, so if one send returns false the later queries are
            // never sent and the method returns false.
            return playerCtx.SendRankingListInfoQueryReq(RankingListType.ContinueKillCount, 1) && (playerCtx.SendRankingListInfoQueryReq(RankingListType.KillRecordBindMoneyValue, 1) && (playerCtx.SendRankingListInfoQueryReq(RankingListType.KillRecordCount, 1) && playerCtx.SendRankingListInfoQueryReq(RankingListType.CharacterEvaluateScore, 1)));
        }

        private void OnGetRankingListInfoAck(int result)
        {
            // Zero results never change the stored code. A nonzero code replaces a stored 0 or -3,
            // a stored -1 is replaced only by -2, and any other stored code is kept. For example,
            // acks of 0, -1, -2, 0 give 0, then -1, then -2, and -2 is kept at the end.
            if (result != 0)
            {
                switch (this.m_result)
                {
                    case 0:
                        this.m_result = result;
                        break;

                    case -1:
                        this.m_result = (result != -2) ? this.m_result : result;
                        break;

                    case -3:
                        this.m_result = result;
                        break;
                }
            }
            int receivedAckCount = this.m_receivedAckCount + 1;
            this.m_receivedAckCount = receivedAckCount;
            if (receivedAckCount == this.m_receivedAckCountMax)
            {
                base.Stop();
            }
        }

        public int Result =>
            this.m_result;
    }
}

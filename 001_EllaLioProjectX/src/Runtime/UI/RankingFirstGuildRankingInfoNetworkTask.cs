/*
 * Asks the server for the top entry of the guild evaluate-score ranking list through the player
 * context, then waits for the ranking-list ack. The ack's result code is stored and the task stops
 * itself, after which Result can be read. The handler is attached in RegisterNetworkEvent and
 * detached in UnregisterNetworkEvent, so it only reacts while the task is registered.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class RankingFirstGuildRankingInfoNetworkTask : NetWorkTransactionTask
    {
        private int m_result;

        public RankingFirstGuildRankingInfoNetworkTask() : base(10f, true, false, false)
        {
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerCtx = (ProjectXPlayerContext) GameManager.Instance.PlayerContext;
            // The handler does not check which list an ack answers, so any ranking-list ack that
            // arrives while registered completes this task.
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
            // The trailing 1 is the query's top count, so only the first-ranked guild is
            // requested.
            return playerCtx.SendRankingListInfoQueryReq(RankingListType.GuildEvaluateScore, 1);
        }

        private void OnGetRankingListInfoAck(int result)
        {
            this.m_result = result;
            base.Stop();
        }

        public int Result =>
            this.m_result;
    }
}

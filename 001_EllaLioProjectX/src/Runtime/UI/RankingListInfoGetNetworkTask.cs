/*
 * Runs one ranking-list query whose list type and top count are fixed at construction, then stops
 * on the first ranking-list ack and exposes its result code through Result. It registers its ack
 * handler only while the task is registered with the network events.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class RankingListInfoGetNetworkTask : NetWorkTransactionTask
    {
        private int m_result;
        /// <summary>
        /// Public fields, so they can be changed after construction; StartNetWorking reads them
        /// when the request is sent.
        /// </summary>
        public RankingListType m_rankingListType;
        public int m_queryTopNum;

        public RankingListInfoGetNetworkTask(RankingListType type, int queryTopNum) : base(10f, true, false, false)
        {
            this.m_rankingListType = type;
            this.m_queryTopNum = queryTopNum;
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
            // The send's success becomes the start result; if it fails, no ack is expected from
            // this request.
            return playerCtx.SendRankingListInfoQueryReq(this.m_rankingListType, this.m_queryTopNum);
        }

        private void OnGetRankingListInfoAck(int result)
        {
            // Whatever ack arrives first ends the task, because the handler does not check that
            // the ack matches m_rankingListType.
            this.m_result = result;
            base.Stop();
        }

        public int Result =>
            this.m_result;
    }
}

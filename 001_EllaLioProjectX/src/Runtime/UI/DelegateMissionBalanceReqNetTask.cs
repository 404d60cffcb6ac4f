/*
 * Sends a balance (settlement) request for one delegate mission and records the reply. While
 * registered, the task listens on the shared player context's balance event, and StartNetWorking
 * sends the request for the stored instance id. When the reply comes, its result code and reward
 * list are kept on the task, and the task stops.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DelegateMissionBalanceReqNetTask : NetWorkTransactionTask
    {
        ulong m_missionInstanceId;

        public DelegateMissionBalanceReqNetTask(ulong missionInstanceId) : base(10f, true, false, false)
        {
            m_missionInstanceId = missionInstanceId;
            // -1 means no reply has been handled; it stays -1 if the task ends before
            // OnMissionBalance runs.
            ReqResult = -1;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The player context holds this delegate until UnregisterNetworkEvent removes the same
            // handler, so both methods must stay paired.
            playerCtx.EventOnDelegateMissionBalance += OnMissionBalance;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnDelegateMissionBalance -= OnMissionBalance;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The return value only says whether the send succeeded; the reply arrives later
            // through OnMissionBalance.
            return playerCtx.SendDelegateMissionBalanceReq(m_missionInstanceId);
        }

        protected void OnMissionBalance(int result, List<ItemInfo> rewardList)
        {
            // Any reply ends the task, whatever its result code, so callers read ReqResult and
            // RewardList once it stops.
            ReqResult = result;
            RewardList = rewardList;
            Stop();
        }

        /// <summary>
        /// Null until a reply has been handled.
        /// </summary>
        public List<ItemInfo> RewardList { get; private set; }
        public int ReqResult { get; private set; }
    }
}

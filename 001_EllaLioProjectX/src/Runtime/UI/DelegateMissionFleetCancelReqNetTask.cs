/*
 * Asks the server to cancel one delegate mission at the player's request, and reports the server's
 * result code. The handler is added to the player context's cancel event on register and removed
 * on unregister. StartNetWorking sends the request for the stored instance id. The first reply
 * stores its code and stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DelegateMissionFleetCancelReqNetTask : NetWorkTransactionTask
    {
        ulong m_missionInstanceId;

        public DelegateMissionFleetCancelReqNetTask(ulong missionInstanceId) : base(10f, true, false, false)
        {
            m_missionInstanceId = missionInstanceId;
            // Stays -1 when the task ends without a cancel reply.
            ReqResult = -1;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Removed again in UnregisterNetworkEvent; without that, the shared context would keep
            // calling this task on later cancel replies.
            playerCtx.EventOnDelegateMissionCancelByPlayer += OnMissionCancel;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventOnDelegateMissionCancelByPlayer -= OnMissionCancel;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // True only means the request was sent; the outcome comes back through
            // OnMissionCancel.
            return playerCtx.SendDelegateMissionCancelByPlayerReq(m_missionInstanceId);
        }

        protected void OnMissionCancel(int result)
        {
            // Every reply stops the task; callers tell success from failure only by this code.
            ReqResult = result;
            Stop();
        }

        public int ReqResult { get; private set; }
    }
}

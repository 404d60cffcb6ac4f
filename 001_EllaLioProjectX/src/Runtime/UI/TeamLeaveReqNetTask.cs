/*
 * Sends a team-leave request through the ProjectXPlayerContext and waits for the acknowledgement.
 * When the ack arrives, its result code is stored in m_result and the task stops. If the game's
 * player context is not a ProjectXPlayerContext, no handler is subscribed and StartNetWorking
 * returns false.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TeamLeaveReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Server result code, valid once the task has stopped without a network error; callers
        /// compare it with ErrorCodes.OK.
        /// </summary>
        public int m_result;

        public TeamLeaveReqNetTask() : base(10.0f, true)
        {
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if(projectXPlayerContext != null)
            {
                projectXPlayerContext.EventOnTeamLeaveAck += OnTeamLeaveAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectXPlayerContext != null)
            {
                projectXPlayerContext.EventOnTeamLeaveAck -= OnTeamLeaveAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // False when the context has the wrong type or SendTeamLeaveReq reports failure.
            return projectXPlayerContext != null && projectXPlayerContext.SendTeamLeaveReq();
        }

        void OnTeamLeaveAck(int result)
        {
            m_result = result;
            // Stopping the task fires its EventOnStop listeners, which read m_result, so the
            // result must be stored first.
            Stop();
        }
    }
}

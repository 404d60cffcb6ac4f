/*
 * Sends one guild staffing log list request through the player context and ends when the matching
 * acknowledgement arrives. RegisterNetworkEvent attaches the acknowledgement handler and
 * UnregisterNetworkEvent detaches it. StartNetWorking sends the request.
 * OnGuildMemberStaffingLogInfo stores the server's result code in Result and stops the task, so
 * stop listeners read Result after it is set.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildMemberStaffingLogReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Passed unchanged to SendGuildStaffingLogListReq; the UI task passes true for its initial
        /// load and false for the get-more button.
        /// </summary>
        private bool m_reqFromZero;
        public int Result { get; private set; }

        public GuildMemberStaffingLogReqNetTask(bool reqFromZero)
            : base(10, true, false, false)
        {
            m_reqFromZero = reqFromZero;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnStaffingLogListAck += OnGuildMemberStaffingLogInfo;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnStaffingLogListAck -= OnGuildMemberStaffingLogInfo;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // If the current player context is not a ProjectXPlayerContext, this returns false
            // without sending anything; otherwise it returns whatever the send call reports.
            return playerCtx != null && playerCtx.SendGuildStaffingLogListReq(m_reqFromZero);
        }

        protected void OnGuildMemberStaffingLogInfo(int result)
        {
            Result = result;
            Stop();
        }
    }
}

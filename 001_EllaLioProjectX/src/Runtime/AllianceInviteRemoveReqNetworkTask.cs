/*
 * Removes an invitation from an alliance, identified by alliance id and invitation id, through one
 * request/ack exchange. StartTask builds the task, attaches a stop handler and starts it.
 * RegisterNetworkEvent listens for the removal ack, StartNetWorking sends the request, and
 * OnAllianceInviteRemoveAck records the code, shows an error tip for a nonzero code and stops the
 * task so the handler can report success as code 0.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using GameManager = EllaLio.ZendaNex.Runtime.GameManager;

namespace EllaLio.ProjectX.Runtime
{
    public class AllianceInviteRemoveReqNetworkTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Ack result; 0 means the invitation was removed.
        /// </summary>
        private int m_result;

        private readonly uint   m_allianceId;
        private readonly ulong  m_invitationId;

        public AllianceInviteRemoveReqNetworkTask(uint allianceId, ulong invitationId) :
            base(10, true, false)
        {
            m_allianceId = allianceId;
            m_invitationId = invitationId;
        }
        
        public static void StartTask(uint allianceId, ulong invitationId, System.Action<bool> callBack = null)
        {
            var task = new AllianceInviteRemoveReqNetworkTask(allianceId, invitationId);
            task.EventOnStop += (Task t) =>
            {
                var tk = t as AllianceInviteRemoveReqNetworkTask;
                // A network error ends here, so the callback is never invoked for it.
                if (tk == null || tk.IsNetworkError)
                {
                    return;
                }

                if (callBack != null) {
                    // True for a code of exactly 0; any nonzero error code maps to false.
                    callBack(tk.m_result == 0);
                }
            };
            task.Start();
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                context.EventOnAllianceInviteRemoveAck += OnAllianceInviteRemoveAck;
            }

        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                context.EventOnAllianceInviteRemoveAck -= OnAllianceInviteRemoveAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                // Returns false if there is no ProjectXPlayerContext or the send is refused.
                if (context.SendAllianceInviteRemoveReq(m_allianceId, m_invitationId))
                {
                    return true;
                }
            }

            return false;
        }

        private void OnAllianceInviteRemoveAck(int result)
        {
            // Assigned before Stop() so the stop handler reads this ack's code.
            m_result = result;
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
            }

            Stop();
        }

        public int Result
        {
            get { return m_result; }
        }
    }
}

/*
 * Accepts an alliance invitation, identified by the alliance id and invitation id, through one
 * request/ack exchange. StartTask builds the task, hooks a stop handler that turns the result code
 * into a bool, and starts it. Networking subscribes OnAllianceInviteAcceptAck to the player
 * context and sends the request. The ack stores the code, shows an error tip when it is nonzero,
 * and stops the task, which lets the stop handler report back.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using GameManager = EllaLio.ZendaNex.Runtime.GameManager;

namespace EllaLio.ProjectX.Runtime
{
    public class AllianceInviteAcceptReqNetworkTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Code from the accept ack; 0 means accepted.
        /// </summary>
        private int m_result;

        private readonly uint   m_allianceId;
        /// <summary>
        /// Invitation id sent with the request alongside the alliance id.
        /// </summary>
        private readonly ulong  m_invitationId;

        public AllianceInviteAcceptReqNetworkTask(uint allianceId, ulong invitationId) :
            base(10, true, false)
        {
            m_allianceId = allianceId;
            m_invitationId = invitationId;
        }
        
        public static void StartTask(uint allianceId, ulong invitationId, System.Action<bool> callBack = null)
        {
            var task = new AllianceInviteAcceptReqNetworkTask(allianceId, invitationId);
            task.EventOnStop += (Task t) =>
            {
                var tk = t as AllianceInviteAcceptReqNetworkTask;
                // No callback runs after a network error or if the stopped task is not this type.
                if (tk == null || tk.IsNetworkError)
                {
                    return;
                }

                if (callBack != null)
                {
                    // Reads the field directly; it holds the same value as Result.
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
                context.EventOnAllianceInviteAcceptAck += OnAllianceInviteAcceptAck;
            }

        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                context.EventOnAllianceInviteAcceptAck -= OnAllianceInviteAcceptAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                // False when the context is missing or the send fails.
                if (context.SendAllianceInviteAcceptReq(m_allianceId, m_invitationId))
                {
                    return true;
                }
            }

            return false;
        }

        private void OnAllianceInviteAcceptAck(int result)
        {
            // Stored before Stop() so the handler added in StartTask sees it.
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

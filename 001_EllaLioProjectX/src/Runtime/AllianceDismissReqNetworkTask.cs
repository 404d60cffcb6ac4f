/*
 * Asks the server to dismiss the alliance with the given id and passes the outcome to an optional
 * callback. StartTask creates the task, attaches a stop handler and starts it. The task listens
 * for the dismiss ack on the player context, sends the request when networking starts, and on the
 * ack stores the code, shows an error tip for any nonzero code and stops.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using GameManager = EllaLio.ZendaNex.Runtime.GameManager;

namespace EllaLio.ProjectX.Runtime
{
    public class AllianceDismissReqNetworkTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Ack result code; 0 means the dismissal succeeded.
        /// </summary>
        private int m_result;

        private readonly uint m_allianceId;

        public AllianceDismissReqNetworkTask(uint allianceId) :
            base(10, true, false)
        {
            m_allianceId = allianceId;
        }

        public static void StartTask(uint allianceId, System.Action<bool> callBack = null)
        {
            var task = new AllianceDismissReqNetworkTask(allianceId);
            task.EventOnStop += (Task t) =>
            {
                var tk = t as AllianceDismissReqNetworkTask;
                // A null cast or a network error returns without calling the callback.
                if (tk == null || tk.IsNetworkError)
                {
                    return;
                }

                if (callBack != null)
                {
                    // Only a result of exactly 0 is reported as true.
                    callBack(tk.Result == 0);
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
                context.EventOnAllianceDismissAck += OnAllianceDismissAck;
            }

        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                context.EventOnAllianceDismissAck -= OnAllianceDismissAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                // Without a ProjectXPlayerContext, or if the send is refused, this returns false.
                if (context.SendAllianceDismissReq(m_allianceId))
                {
                    return true;
                }
            }

            return false;
        }

        private void OnAllianceDismissAck(int result)
        {
            // Set before Stop() so the stop handler sees this ack's code.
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

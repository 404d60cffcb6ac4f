/*
 * Fetches the list of alliances from the server and hands it to an optional callback. StartTask
 * builds the task, attaches a stop handler and starts it. The task subscribes to the list ack on
 * the player context and sends a parameterless request. The ack handler stores both the result
 * code and the list, then stops the task so the handler can pass the list on.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using GameManager = EllaLio.ZendaNex.Runtime.GameManager;

namespace EllaLio.ProjectX.Runtime
{
    public class AllianceListReqNetworkTask : NetWorkTransactionTask
    {
        private int m_result;

        /// <summary>
        /// List from the last ack; it is stored even when the code is nonzero.
        /// </summary>
        private List<AllianceBasicInfo> m_list;

        public AllianceListReqNetworkTask() :
            base(10, true, false)
        {
        }

        public static void StartTask(System.Action<List<AllianceBasicInfo>> callBack = null)
        {
            var task = new AllianceListReqNetworkTask();
            task.EventOnStop += (Task t) =>
            {
                var tk = t as AllianceListReqNetworkTask;
                // After a network error the callback is not called at all, not even with null.
                if (tk == null || tk.IsNetworkError)
                {
                    return;
                }

                if (callBack != null) {
                    // A nonzero code yields null, so the list kept on failure never reaches the
                    // caller. A successful ack that carried a null list also yields null.
                    callBack(tk.Result == 0 ? tk.m_list : null);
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
                context.EventOnAllianceListAck += OnAllianceListAck;
            }

        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                context.EventOnAllianceListAck -= OnAllianceListAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                // False when there is no ProjectXPlayerContext or the send fails.
                if (context.SendAllianceListReq())
                {
                    return true;
                }
            }

            return false;
        }

        private void OnAllianceListAck(int result, List<AllianceBasicInfo> list)
        {
            m_result = result;
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
            }

            // Set before Stop() so the stop handler can read it.
            m_list = list;
            Stop();
        }

        public int Result
        {
            get { return m_result; }
        }
    }
}

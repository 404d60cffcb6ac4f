/*
 * Sends an alliance mail with a title and body as a network transaction task, then reports the
 * server's integer result. StartTask builds the task, subscribes to its stop event and starts it.
 * During the networking phase the ack handler is attached to the ProjectX player context and
 * StartNetWorking sends the request. The ack stores its result and stops the task, and the stop
 * handler passes Result to the caller's callback unless the task recorded a network error.
 */
using EllaLio.ProjectX.Protocol;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AllianceMailSendReqNetTask : EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask
    {
        readonly string m_title;
        readonly string m_content;
        /// <summary>
        /// Holds int.MinValue from construction until OnMailSendAck or the public setter overwrites
        /// it, so it keeps that value if the task stops without an ack.
        /// </summary>
        int m_result;

        public AllianceMailSendReqNetTask(
            string title,
            string content)
            : base(10f, true)
        {
            m_result = int.MinValue;
            m_title = title;
            m_content = content;
        }

        public static void StartTask(string title, string content, Action<int> callBack)
        {
            var task = new AllianceMailSendReqNetTask(title, content);
            // The callback is skipped on a network error or when callBack is null, and the caller
            // hears nothing in those cases.
            task.EventOnStop += (ZendaNex.Runtime.TaskNs.Task task2) =>
            {
                var t = task2 as AllianceMailSendReqNetTask;
                if (t != null && !task.IsNetworkError)
                {
                    if (callBack != null)
                    {
                        callBack(task.Result);
                    }
                }
            };
            task.Start(null);
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (null != playerCtx)
            {
                // If the player context is not a ProjectXPlayerContext, no handler is added and no
                // ack can reach this task.
                playerCtx.EventOnAllianceMailSendAck += OnMailSendAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnAllianceMailSendAck -= OnMailSendAck;
            }
        }

        private void OnMailSendAck(int result)
        {
            this.m_result = result;
            // The result is written before Stop so code reacting to the stop, such as StartTask's
            // handler, reads the acknowledged value.
            Stop();
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (null == playerCtx)
                return false;

            return playerCtx.SendAllianceMailSendReq(m_title, m_content);
        }	

		public int Result
        {
            get
            {
                return this.m_result;
            }
            set
            {
                this.m_result = value;
            }
        }
        
    }
}

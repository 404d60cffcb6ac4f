/*
 * Sends a guild mail made of a title and body through a network transaction task and returns the
 * server's integer result to a callback. The guild ack handler is attached to and detached from
 * the ProjectX player context around the networking phase, and StartNetWorking issues the send.
 * When the ack arrives it records the result and stops the task. The stop handler that StartTask
 * installs then forwards Result, unless a network error was flagged.
 */
using EllaLio.ProjectX.Protocol;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildMailSendReqNetTask : EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask
    {
        readonly string m_title;
        readonly string m_content;
        /// <summary>
        /// Starts at int.MinValue and changes only through OnMailSendAck or the Result setter.
        /// </summary>
        int m_result;

        public GuildMailSendReqNetTask(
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
            var task = new GuildMailSendReqNetTask(title, content);
            task.EventOnStop += (ZendaNex.Runtime.TaskNs.Task task2) =>
            {
                var t = task2 as GuildMailSendReqNetTask;
                // The check uses the captured task rather than t for the error flag and result;
                // both refer to this task instance here.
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
                // Detaching in UnregisterNetworkEvent uses the same instance method, which is what
                // lets the -= remove this exact handler.
                playerCtx.EventOnGuildMailSendAck += OnMailSendAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnGuildMailSendAck -= OnMailSendAck;
            }
        }

        private void OnMailSendAck(int result)
        {
            this.m_result = result;
            Stop();
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            // The return value of base.StartNetWorking is not used. The outcome is false without a
            // ProjectX player context, and otherwise whatever SendGuildMailSendReq returns.
            if (null == playerCtx)
                return false;

            return playerCtx.SendGuildMailSendReq(m_title, m_content);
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

/*
 * Sends a mail to one player, with optional item attachments, as a network transaction task and
 * reports the server's integer result. The receiver id, title, body and attachment list sit in
 * public fields that StartNetWorking passes to SendMailSendReq, so changes to them before the send
 * go out with the request. The ack handler stores the result and stops the task. StartTask wraps
 * this for callers that only need the result through a callback, and it passes null as the
 * attachment list.
 */
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
   
    public class MailSendReqNetTask : EllaLio.ZendaNex.Runtime.TaskNs.NetWorkTransactionTask
    {
        public string m_receiverGameUserId;
        public string m_title;
        public string m_content;
        /// <summary>
        /// May be null, as StartTask sets it, and it is forwarded to SendMailSendReq as is.
        /// </summary>
        public List<ProItemInfo> m_attachmentList;
        /// <summary>
        /// Holds int.MinValue until the ack handler or the Result setter writes it.
        /// </summary>
        int m_result;
        
        public MailSendReqNetTask(
            string receiverGameUserId,
            string title,
            string content,
            List<ProItemInfo> attachmentList)
            : base(10f,true)
        {
            m_result = int.MinValue;

            m_receiverGameUserId = receiverGameUserId;
            m_title = title;
            m_content = content;
            m_attachmentList = attachmentList;
        }

        public static void StartTask(string receiverGameUserId, string title, string content, Action<int> callBack)
        {
            var task = new MailSendReqNetTask(receiverGameUserId, title, content, null);
            // The callback runs only when the task recorded no network error and callBack is set;
            // otherwise the caller gets no notification.
            task.EventOnStop += (ZendaNex.Runtime.TaskNs.Task task2) =>
            {
               var t = task2 as MailSendReqNetTask;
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
                // UnregisterNetworkEvent removes the same instance method, which is what lets its
                // -= detach this handler.
                playerCtx.EventOnMailSendAck += OnMailSendAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (null != playerCtx)
            {
                playerCtx.EventOnMailSendAck -= OnMailSendAck;
            }
        }

        private void OnMailSendAck(int result)
        {
            this.m_result = result;
            // The result is set before Stop so StartTask's stop handler reads the server's value.
            Stop();
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = ZendaNex.Runtime.GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            // No ProjectX player context means no request and a false return.
            if (null == playerCtx)
                return false;

            return playerCtx.SendMailSendReq(m_receiverGameUserId, m_title, m_content,m_attachmentList);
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

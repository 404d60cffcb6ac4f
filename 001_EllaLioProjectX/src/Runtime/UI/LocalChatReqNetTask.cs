/*
 * Sends a local-channel chat message as a network task and keeps the server's reply code.
 * OnLocalChatAck is attached to the player context on registration, StartNetWorking sends the
 * ChatInfo, and the ack stores the code and then calls Stop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class LocalChatReqNetTask : NetWorkTransactionTask
    {
        readonly ChatInfo m_chatInfo;
        /// <summary>
        /// Int32.MinValue stands for no ack received; Result keeps it if the task ends without
        /// OnLocalChatAck running.
        /// </summary>
        int m_result = Int32.MinValue;

        public LocalChatReqNetTask(ChatInfo chatInfo):base(10f, true, false, false)
        {
            m_chatInfo = chatInfo;
        }

        /// <summary>
        /// 注册网络事件
        /// </summary>
        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnLocalChatAck += OnLocalChatAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnLocalChatAck -= OnLocalChatAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Yields false without sending when PlayerContext is not a ProjectXPlayerContext;
            // otherwise it yields the send call's result.
            return playerCtx != null && playerCtx.SendLocalChatMsgReq(m_chatInfo);
        }

        private void OnLocalChatAck(int result)
        {
            // Stored before Stop, so Result holds the server code as soon as the task ends.
            m_result = result;
            Stop();
        }

        /// <summary>
        /// 任务完成后，返回的错误码
        /// </summary>
        public int Result
        {
            get { return m_result; }
            set { m_result = value; }
        }
    }
}

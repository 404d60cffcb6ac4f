/*
 * Sends a private chat message to one user as a network task and keeps the server's reply code.
 * The target user id and the ChatInfo are both passed to SendWisperChatMsgReq in StartNetWorking.
 * OnWisperChatAck, attached to the player context during registration, stores the code and calls
 * Stop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class WisperChatReqNetTask : NetWorkTransactionTask
    {
        readonly ChatInfo m_chatInfo;
        readonly string m_destGameUserId;
        /// <summary>
        /// Int32.MinValue means no ack was received; Result keeps it if the task ends without
        /// OnWisperChatAck running.
        /// </summary>
        int m_result = Int32.MinValue;

        public WisperChatReqNetTask(string destGameUserId, ChatInfo chatInfo):base(10f, true, false, false)
        {
            m_chatInfo = chatInfo;
            m_destGameUserId = destGameUserId;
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
                playerCtx.EventOnWisperChatAck += OnWisperChatAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnWisperChatAck -= OnWisperChatAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // False with nothing sent if PlayerContext is not a ProjectXPlayerContext; otherwise
            // it is the send call's result, with the target user id passed first.
            return playerCtx != null && playerCtx.SendWisperChatMsgReq(m_destGameUserId, m_chatInfo);
        }

        private void OnWisperChatAck(int result)
        {
            // The code is stored before Stop so Result is set once the task ends.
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

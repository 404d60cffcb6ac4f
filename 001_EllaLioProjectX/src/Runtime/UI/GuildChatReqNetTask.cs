/*
 * Sends a guild chat message as a network task and keeps the server's reply code. OnGuildChatAck
 * is hooked onto the player context during registration, StartNetWorking sends the stored
 * ChatInfo, and the ack stores the code and calls Stop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildChatReqNetTask : NetWorkTransactionTask
    {
        readonly ChatInfo m_chatInfo;
        /// <summary>
        /// Int32.MinValue marks that no ack has arrived; it remains in Result if the task finishes
        /// without one.
        /// </summary>
        int m_result = Int32.MinValue;

        public GuildChatReqNetTask(ChatInfo chatInfo):base(10f, true, false, false)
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
                playerCtx.EventOnGuildChatAck += OnGuildChatAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildChatAck -= OnGuildChatAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // This is false without any send when the context cast fails; otherwise it is the
            // result of SendGuildChatMsgReq.
            return playerCtx != null && playerCtx.SendGuildChatMsgReq(m_chatInfo);
        }

        private void OnGuildChatAck(int result)
        {
            // The code is saved before Stop so it can be read from Result once the task is done.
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

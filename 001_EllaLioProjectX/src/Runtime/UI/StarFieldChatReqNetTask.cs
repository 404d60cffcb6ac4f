/*
 * Sends a star-field chat message as a network task and keeps the server's reply code.
 * OnStarFieldChatAck is attached to the player context during registration, StartNetWorking sends
 * the stored ChatInfo, and the ack stores the code and calls Stop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarFieldChatReqNetTask : NetWorkTransactionTask
    {
        readonly ChatInfo m_chatInfo;
        /// <summary>
        /// Int32.MinValue means no ack arrived, and Result keeps this value if the task ends
        /// without one.
        /// </summary>
        int m_result = Int32.MinValue;

        public StarFieldChatReqNetTask(ChatInfo chatInfo):base(10f, true, false, false)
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
                playerCtx.EventOnStarFieldChatAck += OnStarFieldChatAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnStarFieldChatAck -= OnStarFieldChatAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // False without sending when PlayerContext is not a ProjectXPlayerContext; otherwise
            // the result of SendStarFieldChatMsgReq.
            return playerCtx != null && playerCtx.SendStarFieldChatMsgReq(m_chatInfo);
        }

        private void OnStarFieldChatAck(int result)
        {
            // The code is set before Stop so it is readable through Result once the task ends.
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

/*
 * Sends an alliance chat message as a network task and keeps the server's reply code.
 * RegisterNetworkEvent attaches OnAllianceChatAck to the player context, StartNetWorking sends the
 * stored ChatInfo, and the ack handler records the code and calls Stop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AllianceChatReqNetTask : NetWorkTransactionTask
    {
        readonly ChatInfo m_chatInfo;
        /// <summary>
        /// Int32.MinValue means no ack was received, so Result still holds it if the task ends any
        /// other way.
        /// </summary>
        int m_result = Int32.MinValue;

        public AllianceChatReqNetTask(ChatInfo chatInfo):base(10f, true, false, false)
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
                playerCtx.EventOnAllianceChatAck += OnAllianceChatAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnAllianceChatAck -= OnAllianceChatAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns false without sending when PlayerContext is not a ProjectXPlayerContext;
            // otherwise it returns what the send call reports.
            return playerCtx != null && playerCtx.SendAllianceChatMsgReq(m_chatInfo);
        }

        private void OnAllianceChatAck(int result)
        {
            // The code is stored before Stop so Result already holds it once the task ends.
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

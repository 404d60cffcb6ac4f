/*
 * Sends a team chat message as a network task and keeps the server's reply code. Registration
 * attaches OnTeamChatAck to the player context, StartNetWorking sends the stored ChatInfo, and the
 * ack records the code and calls Stop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TeamChatReqNetTask : NetWorkTransactionTask
    {
        readonly ChatInfo m_chatInfo;
        /// <summary>
        /// Int32.MinValue is the value meaning no ack; it stays in Result if the task finishes
        /// without OnTeamChatAck.
        /// </summary>
        int m_result = Int32.MinValue;

        public TeamChatReqNetTask(ChatInfo chatInfo):base(10f, true, false, false)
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
                playerCtx.EventOnTeamChatAck += OnTeamChatAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnTeamChatAck -= OnTeamChatAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns false without sending when the context cast fails; otherwise it returns what
            // SendTeamChatMsgReq reports.
            return playerCtx != null && playerCtx.SendTeamChatMsgReq(m_chatInfo);
        }

        private void OnTeamChatAck(int result)
        {
            // The code is stored ahead of Stop so Result holds it when the task ends.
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

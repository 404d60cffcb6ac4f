/*
 * Sends a solar-system chat message as a network task and keeps the server's reply code.
 * Registration hooks OnSolarSystemChatAck onto the player context, StartNetWorking sends the
 * stored ChatInfo, and the ack handler records the code before calling Stop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSystemChatReqNetTask : NetWorkTransactionTask
    {
        readonly ChatInfo m_chatInfo;
        /// <summary>
        /// Int32.MinValue is the no-ack value; it stays in Result when the task ends without
        /// OnSolarSystemChatAck being called.
        /// </summary>
        int m_result = Int32.MinValue;

        public SolarSystemChatReqNetTask(ChatInfo chatInfo):base(10f, true, false, false)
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
                playerCtx.EventOnSolarSystemChatAck += OnSolarSystemChatAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnSolarSystemChatAck -= OnSolarSystemChatAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns false with nothing sent if the cast to ProjectXPlayerContext fails;
            // otherwise it returns SendSolarSystemChatMsgReq's own result.
            return playerCtx != null && playerCtx.SendSolarSystemChatMsgReq(m_chatInfo);
        }

        private void OnSolarSystemChatAck(int result)
        {
            // The code is written before Stop so Result is already set when the task ends.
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

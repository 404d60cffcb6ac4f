/*
 * Asks the server for the guild's trade port extra-info list, sending a version number, and keeps
 * the integer result the server returns. On register the task hooks the player context's ack
 * event, and StartNetWorking sends the request. The ack handler stores the result and stops the
 * task, and unregister removes the hook.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GetGuildTradePortExtraInfoListNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Stays int.MinValue until an ack arrives, so a task that stops without a reply reports
        /// that value.
        /// </summary>
        private int m_result = int.MinValue;
        readonly private ushort m_version;

       public GetGuildTradePortExtraInfoListNetTask(ushort version) : base(10f, true, false, false)
       {
            m_version = version;
       }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null) { playerCtx.EventOnGuildTradePortExtraInfoListAck += OnGetAck; }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null) { playerCtx.EventOnGuildTradePortExtraInfoListAck -= OnGetAck; }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx != null && playerCtx.SendGuildTradePortExtraInfoListReq(m_version);
        }

        private void OnGetAck(int result)
        {
            m_result = result;
            // The result is stored before Stop so that code reacting to the stop can already read
            // it.
            Stop();
        }

        public int Result
        {
            get { return m_result; }
        }
    }
}

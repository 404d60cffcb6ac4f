/*
 * Requests trade info for one guild trade port, picked by its solar system id, and sends purchase
 * and transport version numbers with it. The task keeps the server's integer result. It hooks the
 * ack event on register and sends on StartNetWorking. On ack it stores the result and stops, and
 * it unhooks on unregister.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GetGuildTradePortTradeInfoNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// int.MinValue means no ack has been received, and a real result from OnGetAck overwrites
        /// it.
        /// </summary>
        private int m_result = int.MinValue;
        readonly private int m_solarSystemId;
        readonly private ushort m_purchaseVersion;
        readonly private ushort m_transportVersion;

        public GetGuildTradePortTradeInfoNetTask(int solarSystemId, ushort purchaseVersion, ushort transportVersion) : base(10f, true, false, false)
        {
            m_solarSystemId = solarSystemId;
            m_purchaseVersion = purchaseVersion;
            m_transportVersion = transportVersion;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // If the player context is not a ProjectXPlayerContext, nothing is hooked and the task
            // can only end without an ack.
            if (playerCtx != null) { playerCtx.EventOnGuildTradePortTradeInfoAck += OnGetAck; }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null) { playerCtx.EventOnGuildTradePortTradeInfoAck -= OnGetAck; }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns false when the context is missing or when the send call reports failure.
            return playerCtx != null && playerCtx.SendGuildTradePortTradeInfoReq(m_solarSystemId, m_purchaseVersion, m_transportVersion);
        }

        private void OnGetAck(int result)
        {
            m_result = result;
            Stop();
        }

        public int Result
        {
            get { return m_result; }
        }
    }
}

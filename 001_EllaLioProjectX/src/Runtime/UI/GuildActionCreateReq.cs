/*
 * Sends a guild action creation request for a config id and solar system id as a network
 * transaction task. The task keeps the reply and stops itself. StartNetWorking sends the request
 * through the player context. The handler subscribed in RegisterNetworkEvent stores the reply and
 * stops the task. UnregisterNetworkEvent removes that handler again.
 */
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildActionCreateReq : NetWorkTransactionTask
    {
        /// <summary>
        /// Both values are sent as given, with no range checks.
        /// </summary>
        private int m_configId;
        private int m_solarSystemId;

        public GuildActionCreateReq(int configId,int solarSystemId)
            : base(10, true, false, false)
        {
            this.m_configId = configId;
            this.m_solarSystemId = solarSystemId;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The task's start result is whatever the send call returns; the reply itself comes
            // later through OnGuildActionCreateAck.
            return playerCtx.SendGuildActionCreateReq(this.m_configId, m_solarSystemId);
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventGuildActionCreateAck += OnGuildActionCreateAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventGuildActionCreateAck -= OnGuildActionCreateAck;
        }

        private void OnGuildActionCreateAck(GuildActionCreateAck ack)
        {
            ActionCreateAck = ack;
            this.Stop();
        }

        /// <summary>
        /// Only OnGuildActionCreateAck sets this, just before stopping, so callers read it after
        /// the task stops.
        /// </summary>
        public GuildActionCreateAck ActionCreateAck { get; set; }
    }

}

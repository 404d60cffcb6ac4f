/*
 * Asks the server to delete a guild action by instance id. StartNetWorking sends the request
 * through the player context. The subscribed handler stores the delete reply in ActionCreateAck
 * and stops the task. Register and Unregister add and remove that same handler.
 */
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildActionDeleteReq : NetWorkTransactionTask
    {
        private ulong m_instanceId;

        public GuildActionDeleteReq(ulong instanceId)
            : base(10, true, false, false)
        {
            this.m_instanceId = instanceId;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The send result becomes the start result. The reply arrives later through
            // OnGuildActionDeleteAck.
            return playerCtx.SendGuildActionDeleteReq(this.m_instanceId);
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventGuildActionDeleteAck += OnGuildActionDeleteAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventGuildActionDeleteAck -= OnGuildActionDeleteAck;
        }

        private void OnGuildActionDeleteAck(GuildActionDeleteAck ack)
        {
            ActionCreateAck = ack;
            this.Stop();
        }

        /// <summary>
        /// Holds a GuildActionDeleteAck despite its name. It is only set by OnGuildActionDeleteAck,
        /// right before the task stops.
        /// </summary>
        public GuildActionDeleteAck ActionCreateAck { get; set; }
    }

}

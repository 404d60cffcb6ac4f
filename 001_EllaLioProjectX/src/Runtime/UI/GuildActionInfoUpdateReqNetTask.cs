/*
 * Requests updated info for one guild action, chosen by instance id. StartNetWorking sends the
 * request through the player context. The handler registered in RegisterNetworkEvent stores the
 * reply in the public Ack field and stops the task. UnregisterNetworkEvent removes the handler.
 */
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildActionInfoUpdateReqNetTask : NetWorkTransactionTask
    {
        public GuildActionInfoUpdateReqNetTask(ulong instanceId)
            : base(10, true, false, false)
        {
            this.InstanceId = instanceId;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Reads InstanceId at send time, so a change to the property before the task starts
            // changes which action is requested.
            return playerCtx.SendGuildActionInfoUpdateReq(this.InstanceId);
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventGuildActionInfoUpdateAck += OnGuildActionInfoUpdateAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventGuildActionInfoUpdateAck -= OnGuildActionInfoUpdateAck;
        }

        private void OnGuildActionInfoUpdateAck(GuildActionInfoUpdateAck ack)
        {
            Ack = ack;
            this.Stop();
        }

        /// <summary>
        /// A public field rather than a property. Only OnGuildActionInfoUpdateAck sets it, just
        /// before Stop.
        /// </summary>
        public GuildActionInfoUpdateAck Ack;

        public ulong InstanceId { get; set; }
    }
}

/*
 * Fetches the guild action info from the server. The request carries no parameters.
 * StartNetWorking sends it through the player context. The handler registered in
 * RegisterNetworkEvent keeps the reply in ActionInfoAck and stops the task. UnregisterNetworkEvent
 * detaches that handler.
 */
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildActionInfoReq : NetWorkTransactionTask
    {
        public GuildActionInfoReq()
            : base(10, true, false, false)
        {
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return playerCtx.SendGuildActionInfoReq();
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventGuildActionInfoAck += OnGuildActionInfoAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCtx.EventGuildActionInfoAck -= OnGuildActionInfoAck;
        }

        /// <summary>
        /// The reply is stored before Stop, so it is already set when the task ends.
        /// </summary>
        private void OnGuildActionInfoAck(GuildActionInfoAck ack)
        {
            ActionInfoAck = ack;
            this.Stop();
        }

        /// <summary>
        /// Only set by OnGuildActionInfoAck, so read it after the task stops.
        /// </summary>
        public GuildActionInfoAck ActionInfoAck { get; set; }
    }

}

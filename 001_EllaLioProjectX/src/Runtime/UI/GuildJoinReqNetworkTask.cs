/*
 * Sends a join request for one guild id through the player context and finishes when the join
 * acknowledgement arrives. It follows the same register, send, acknowledge and unregister steps as
 * the other guild request tasks, but unlike the create task it keeps the whole acknowledgement
 * object.
 */
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildJoinReqNetworkTask : NetWorkTransactionTask
    {

        /// <summary>
        /// Null until the acknowledgement arrives, so callers reading Result.Result must first make
        /// sure the task did not stop without one.
        /// </summary>
        private GuildJoinAck m_result;
        private readonly uint m_guildId;

        public GuildJoinReqNetworkTask(uint guildId)
            : base(10f, true)
        {
            m_guildId = guildId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildJoinAck += OnGuildJoinAck;
            }

        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            var playerCtx = GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (playerCtx != null)
            {
                playerCtx.EventOnGuildJoinAck -= OnGuildJoinAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            var playerCtx = GameManager.Instance.PlayerContext as PlayerContext.ProjectXPlayerContext;
            if (playerCtx != null)
            {
                return playerCtx.SendGuildJoinReq(m_guildId);
            }
            else
            {
                return false;
            }
        }

        void OnGuildJoinAck(GuildJoinAck ack)
        {
            m_result = ack;
            if (ack.Result != 0)
            {
                // A nonzero result code is shown as an error tip; the acknowledgement is still
                // stored and the task still stops.
                TipWindowUITask.ShowTipWindowWithErrorCode(ack.Result, true);
            }
            this.Stop();
        }

        public GuildJoinAck Result
        {
            get
            {
                return m_result;
            }
        }
    }
}

/*
 * Sends a guild sentry probe use request for one solar system id through the player context, then
 * waits for the matching acknowledgement. RegisterNetworkEvent subscribes OnGuildSentryProbeUseAck
 * to the context's event. StartNetWorking sends the request. The handler stores the returned code
 * in m_result and then calls Stop.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildSentryProbeUseReqNetTask : NetWorkTransactionTask
    {
        public GuildSentryProbeUseReqNetTask(int solarSytemId)
            : base(10f, true, false, false)
        {
            this.m_solarSyetmId = solarSytemId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // The as-cast with a null check means that if the context is not a
            // ProjectXPlayerContext, no handler is subscribed and no ack can reach this task.
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (null != playerContext)
            {
                playerContext.EventOnGuildSentryProbeUseAck += OnGuildSentryProbeUseAck;
            }
           
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            playerContext.EventOnGuildSentryProbeUseAck -= OnGuildSentryProbeUseAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            // The bool returned by the send call becomes the start result, after the base call
            // above has already run.
            return playerContext.SendGuildSentryProbeUseReq(this.m_solarSyetmId);
        }

        private void OnGuildSentryProbeUseAck(int result)
        {
            this.m_result = result;
            this.Stop();
        }

        private readonly int m_solarSyetmId;
        /// <summary>
        /// Public so a caller can read the result code once the task has stopped; it stays 0 until
        /// an ack arrives.
        /// </summary>
        public int m_result;
    }
}

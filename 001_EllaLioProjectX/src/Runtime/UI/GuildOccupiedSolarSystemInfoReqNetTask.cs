/*
 * Sends a single argument-free request for guild occupied solar system information and stores the
 * server's reply code in the public m_result field. Register and unregister attach and detach the
 * acknowledgement handler on the player context. The handler then stops the task, so anything
 * waiting on its stop event reads m_result afterwards.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ProjectX.PlayerContext;
    using System;

    public class GuildOccupiedSolarSystemInfoReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Stays 0 until the acknowledgement writes it; only the code is kept here, not any reply
        /// data.
        /// </summary>
        public int m_result;

        public GuildOccupiedSolarSystemInfoReqNetTask() : base(10f, true, false, false)
        {
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildOccupiedSolarSystemInfoAck += new Action<int>(this.OnGuildOccupiedSolarSystemInfoAck);
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
            {
                playerContext.EventOnGuildOccupiedSolarSystemInfoAck -= new Action<int>(this.OnGuildOccupiedSolarSystemInfoAck);
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            return ((playerContext != null) && playerContext.SendGuildOccupiedSolarSystemInfoReq());
        }

        private void OnGuildOccupiedSolarSystemInfoAck(int result)
        {
            // Any code, including a failure, is recorded without an error tip, and the task stops
            // either way.
            this.m_result = result;
            base.Stop();
        }
    }
}

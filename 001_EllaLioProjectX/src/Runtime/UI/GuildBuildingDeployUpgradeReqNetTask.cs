/*
 * Sends one guild-building deploy/upgrade request for a solar system and building type through the
 * player context, then waits for the acknowledgement. RegisterNetworkEvent and
 * UnregisterNetworkEvent attach and detach the ack handler, and StartNetWorking sends the request.
 * The ack stores its code in m_result and calls Stop.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildBuildingDeployUpgradeReqNetTask : NetWorkTransactionTask
    {
        private readonly int m_solarSystemId;
        private readonly int m_buildingType;

        /// <summary>
        /// Holds the code from the ack. It stays at its default of 0 until an ack arrives.
        /// </summary>
        public int m_result;

        public GuildBuildingDeployUpgradeReqNetTask(int solarSytemId, int buildingType)
            : base(10f, true, false, false)
        {
            this.m_solarSystemId = solarSytemId;
            this.m_buildingType = buildingType;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
                playerContext.EventOnGuildBuildingDeployUpgradeAck += new Action<int>(this.OnGuildBuildingDeployUpgradeAck);
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null)
                playerContext.EventOnGuildBuildingDeployUpgradeAck -= new Action<int>(this.OnGuildBuildingDeployUpgradeAck);
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Returns false when there is no ProjectX player context or when
            // SendGuildBuildingDeployUpgradeReq reports failure.
            return playerContext != null && playerContext.SendGuildBuildingDeployUpgradeReq(this.m_solarSystemId, this.m_buildingType);
        }

        /// <summary>
        /// The ack is not checked against m_solarSystemId or m_buildingType, so any ack raised
        /// while this task is registered completes it.
        /// </summary>
        private void OnGuildBuildingDeployUpgradeAck(int result)
        {
            this.m_result = result;
            this.Stop();
        }
    }
}

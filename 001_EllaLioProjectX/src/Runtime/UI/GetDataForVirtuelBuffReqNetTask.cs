/*
 * Asks the server for a solar system's pool count info and, when requested, its guild delegate
 * mission reward multiplier, then finishes once every requested ack has arrived. Handlers are
 * attached to the player context in RegisterNetworkEvent and removed in UnregisterNetworkEvent.
 * StartNetWorking sends the requests. Each ack handler sets its own completion flag. Whichever ack
 * arrives last calls Stop, so the two replies may come back in either order.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GetDataForVirtuelBuffReqNetTask : NetWorkTransactionTask
    {
        private bool m_solarSystemPoolCountInfoAckComplete;
        private bool m_guildSolarSystemDelegateMissionRewardMultiAckComplete;
        private int m_solarSystemId;

        public GetDataForVirtuelBuffReqNetTask(int solarSystemId, bool requestGuildSolarSystemDelegateMissionRewardMulti = false)
            : base(10f)
        {
            m_solarSystemId = solarSystemId;
            // When the guild request is not wanted, its flag starts out true. The pool ack alone
            // then completes the task, and StartNetWorking skips sending the second request.
            m_guildSolarSystemDelegateMissionRewardMultiAckComplete = !requestGuildSolarSystemDelegateMissionRewardMulti;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            ProjectXPlayerContext projectXPlayerContext = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            projectXPlayerContext.EventOnSolarSystemPoolCountInfoAck += OnStarFieldSolarSystemPoolCountInfoAck;
            projectXPlayerContext.EventOnGuildSolarSystemDelegateMissionRewardMultiAck += OnGuildSolarSystemDelegateMissionRewardMultiAck;
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            ProjectXPlayerContext projectXPlayerContext = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            projectXPlayerContext.EventOnSolarSystemPoolCountInfoAck -= OnStarFieldSolarSystemPoolCountInfoAck;
            projectXPlayerContext.EventOnGuildSolarSystemDelegateMissionRewardMultiAck -= OnGuildSolarSystemDelegateMissionRewardMultiAck;
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();
            ProjectXPlayerContext projectXPlayerContext = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            // The pool request is always sent first. If it fails, the && short-circuits, so the
            // guild request is not sent and false is returned. The guild request goes out only
            // when its flag is still false.
            return projectXPlayerContext.SendStarFieldSolarSystemPoolCountInfoReq(m_solarSystemId) && (m_guildSolarSystemDelegateMissionRewardMultiAckComplete || projectXPlayerContext.SendGuildSolarSystemDelegateMissionRewardMultiReq(m_solarSystemId));
        }

        /// <summary>
        /// Stops only if the guild ack is already done or was never requested. Otherwise the guild
        /// handler stops the task later.
        /// </summary>
        private void OnStarFieldSolarSystemPoolCountInfoAck(StarFieldSolarSystemPoolCountInfoAck ack)
        {
            m_solarSystemPoolCountInfoAckComplete = true;
            if (m_guildSolarSystemDelegateMissionRewardMultiAckComplete)
            {
                Stop();
            }
        }

        /// <summary>
        /// The result code is not read, so any ack counts as completion. Stop is called only if the
        /// pool ack has already arrived.
        /// </summary>
        private void OnGuildSolarSystemDelegateMissionRewardMultiAck(int result)
        {
            m_guildSolarSystemDelegateMissionRewardMultiAckComplete = true;
            if (m_solarSystemPoolCountInfoAckComplete)
            {
                Stop();
            }
        }
    }
}

/*
 * Sends three requests together to prepare the guild fleet detail panel: player guild fleet
 * setting, detail for one fleet id and the guild member list. The task finishes only when all
 * three acks have arrived. Each ack handler records its result code and sets its own flag, then
 * calls Stop if IsNetTaskEnd sees every flag set. Acks may arrive in any order; whichever
 * completes the set stops the task.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using System;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class OpenGuildFleetDetailInfoPanelNetTask : NetWorkTransactionTask
    {

        private readonly UInt64 m_fleetId;
        /// <summary>
        /// The flags start false and are never reset, so an instance handles one round of requests.
        /// </summary>
        private Boolean m_isGuildFleetDetailInfoAck;
        private Boolean m_isGuildMemberListAck;
        private Boolean m_isPlayerGuildFleetSettingAck;

        /// <summary>
        /// If the task ends before all acks arrive, the results still at -1 show which replies were
        /// missing, unless the server itself sent -1.
        /// </summary>
        private Int32 m_fleetDetailResult = -1;
        private Int32 m_memberListResult = -1;
        private Int32 m_playerGuildFleetSettingResult = -1;

        public OpenGuildFleetDetailInfoPanelNetTask(UInt64 fleetId)
            :base(10f, true, false, false)
        {
            m_fleetId = fleetId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc != null)
            {
                pc.EventOnGuildFleetDetailInfoAck += OnGuildFleetDetailInfoAck;
                pc.EventOnGuildMemberListAck += OnGuildMemberListInfoAck;
                pc.EventOnPlayerGuildFleetSettingAck += OnPlayerGuildFleetSettingAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc != null)
            {
                pc.EventOnGuildFleetDetailInfoAck -= OnGuildFleetDetailInfoAck;
                pc.EventOnGuildMemberListAck -= OnGuildMemberListInfoAck;
                pc.EventOnPlayerGuildFleetSettingAck -= OnPlayerGuildFleetSettingAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Sent in this order with short-circuit &&: if the setting request fails, the other
            // two are not sent and false is returned, so their flags can never be set.
            return pc != null
                && pc.SendPlayerGuildFleetSettingReq()
                && pc.SendGuildFleetDetailInfoReq(m_fleetId)
                && pc.SendGuidMemberListInfoReq();
        }

        private void OnGuildFleetDetailInfoAck(int result)
        {
            m_fleetDetailResult = result;
            m_isGuildFleetDetailInfoAck = true;
            // Example: acks arrive as detail, then settings, then member list; the first two only
            // set flags, and the check in OnGuildMemberListInfoAck is the one that calls Stop.
            if (IsNetTaskEnd())
            {
                Stop();
            }
        }

        private void OnGuildMemberListInfoAck(int result)
        {
            m_memberListResult = result;
            m_isGuildMemberListAck = true;
            if (IsNetTaskEnd())
            {
                Stop();
            }
        }

        private void OnPlayerGuildFleetSettingAck(int result)
        {
            m_playerGuildFleetSettingResult = result;
            m_isPlayerGuildFleetSettingAck = true;
            if (IsNetTaskEnd())
            {
                Stop();
            }
        }

        /// <summary>
        /// True only when all three flags are set; one missing ack keeps the task running.
        /// </summary>
        private Boolean IsNetTaskEnd()
            => m_isGuildFleetDetailInfoAck
                && m_isGuildMemberListAck
                && m_isPlayerGuildFleetSettingAck;

        public Int32 FleetDetailResult => m_fleetDetailResult;

        public Int32 MemberListResult => m_memberListResult;

        public Int32 PlayerGuildFleetSettingResult => m_playerGuildFleetSettingResult;
    }
}

/*
 * Defines six guild fleet request tasks. Each one sends a single request through the
 * ProjectXPlayerContext and finishes when the matching acknowledgement arrives. They share one
 * cycle: RegisterNetworkEvent attaches an ack handler to the player context, and StartNetWorking
 * sends the values captured by the constructor. The handler then stores the result code and calls
 * Stop, and UnregisterNetworkEvent detaches it again. Result reads -1 until an ack has been
 * handled. If the game's player context is not a ProjectXPlayerContext, no handler is attached and
 * StartNetWorking returns false.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Requests detail info for one fleet; only the integer result code of the ack reaches this
    /// task.
    /// </summary>
    public class GuildFleetDetailInfoReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Captured at construction and sent unchanged when StartNetWorking runs.
        /// </summary>
        private readonly UInt64 m_fleetId;
        /// <summary>
        /// -1 means no ack has been handled yet; the ack's result code overwrites it.
        /// </summary>
        private int m_result = -1;


        /// <summary>
        /// The second base argument is the flag GuildFleetSetFormationTypeReqNetTask exposes as
        /// blockGlobalUIInput; this task passes true for it.
        /// </summary>
        public GuildFleetDetailInfoReqNetTask(UInt64 fleetId) : base(10f, true, false, false)
        {
            m_fleetId = fleetId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();
            // The as-cast yields null when the player context is another type; the handler is then
            // never attached and this task cannot receive its ack.
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc != null)
            {
                // Any EventOnGuildFleetDetailInfoAck raised while attached ends this task, because
                // the handler receives only a result code and does not compare it with m_fleetId.
                pc.EventOnGuildFleetDetailInfoAck += OnGuildFleetDetailInfoAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();
            // Removes the same handler so later acks no longer reach this task; the null check
            // mirrors the one in RegisterNetworkEvent.
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc != null)
            {
                pc.EventOnGuildFleetDetailInfoAck -= OnGuildFleetDetailInfoAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            // The && short-circuits: with no ProjectXPlayerContext nothing is sent and false is
            // returned; otherwise the send call's return value is the result.
            return pc != null && pc.SendGuildFleetDetailInfoReq(m_fleetId);
        }

        private void OnGuildFleetDetailInfoAck(int result)
        {
            // Set before Stop so the result is already in place when the task ends.
            m_result = result;

            Stop();
        }

        /// <summary>
        /// The server result code from the ack, or -1 if none was handled.
        /// </summary>
        public int Result => m_result;
    }


    /// <summary>
    /// Sets the member given by gameUserId as commander of the fleet; this class does no check on
    /// the id string.
    /// </summary>
    public class GuildFleetSetCommanderReqNetTask : NetWorkTransactionTask
    {
        private readonly UInt64 m_fleetId;
        private readonly String m_gameUserId;
        private int m_result = -1;

        public GuildFleetSetCommanderReqNetTask(UInt64 fleetId,
            String gameUserId)
            : base(10f, true, false, false)
        {
            m_fleetId = fleetId;
            m_gameUserId = gameUserId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc != null)
            {
                // Same single-ack cycle as the detail request: the first ack of this kind after
                // registration ends the task.
                pc.EventOnGuildFleetSetCommanderAck += OnGuildFleetSetCommanderAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc != null)
            {
                pc.EventOnGuildFleetSetCommanderAck -= OnGuildFleetSetCommanderAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            // True only means the request was sent; the outcome arrives later through
            // OnGuildFleetSetCommanderAck.
            return pc != null && pc.SendGuildFleetSetCommanderReq(
                m_fleetId,
                m_gameUserId);
        }

        private void OnGuildFleetSetCommanderAck(int result)
        {
            m_result = result;
            Stop();
        }

        public Int32 Result => m_result;
    }



    /// <summary>
    /// Sends a GuildFleetMemberInfo for the fleet; the object is stored as given and only read when
    /// StartNetWorking runs.
    /// </summary>
    public class GuildFleetSetInternalPositionsReqNetTask : NetWorkTransactionTask
    {
        private readonly UInt64 m_fleetId;
        private readonly GuildFleetMemberInfo m_fleetMemberInfo;
        private int m_result = -1;

        public GuildFleetSetInternalPositionsReqNetTask(UInt64 fleetId,
            GuildFleetMemberInfo guildFleetMemberBasicInfo)
            : base(10f, true, false, false)
        {
            m_fleetId = fleetId;
            m_fleetMemberInfo = guildFleetMemberBasicInfo;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc != null)
            {
                // The event name is singular (EventOnGuildFleetSetInternalPositionAck) while the
                // handler and send method names are plural.
                pc.EventOnGuildFleetSetInternalPositionAck += OnGuildFleetSetInternalPositionsAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc != null)
            {
                pc.EventOnGuildFleetSetInternalPositionAck -= OnGuildFleetSetInternalPositionsAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            return pc != null && pc.SendGuildFleetSetInternalPositionsReq(
                m_fleetId,
                m_fleetMemberInfo);
        }

        private void OnGuildFleetSetInternalPositionsAck(int result)
        {
            // The result code is stored without interpretation; callers compare Result themselves.
            m_result = result;
            Stop();
        }

        public Int32 Result => m_result;
    }

    /// <summary>
    /// Asks for the member given by gameUserId to retire from the fleet positions in the list.
    /// </summary>
    public class GuildFleetMemberRetireReqNetTask : NetWorkTransactionTask
    {
        private readonly UInt64 m_fleetId;
        private readonly String m_gameUserId;
        /// <summary>
        /// The list reference is kept, not copied, so caller changes made before StartNetWorking
        /// runs are what gets sent.
        /// </summary>
        private readonly List<UInt32> m_fleetPosition;
        private int m_result = -1;
        public GuildFleetMemberRetireReqNetTask(UInt64 fleetId,
            String gameUserId,
            List<UInt32> fleetPosition)
            : base(10f, true, false, false)
        {
            m_fleetId = fleetId;
            m_gameUserId = gameUserId;
            m_fleetPosition = fleetPosition;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc != null)
            {
                pc.EventOnGuildFleetMemberRetireAck += OnGuildFleetMemberRetireAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc != null)
            {
                pc.EventOnGuildFleetMemberRetireAck -= OnGuildFleetMemberRetireAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            return pc != null && pc.SendGuildFleetMemberRetireReq(
                m_fleetId,
                m_gameUserId,
                m_fleetPosition);
        }

        /// <summary>
        /// Runs for any retire ack while registered; the first one ends the task.
        /// </summary>
        private void OnGuildFleetMemberRetireAck(int result)
        {
            m_result = result;
            Stop();
        }

        public Int32 Result => m_result;
    }


    /// <summary>
    /// Transfers the given FleetPosition in the fleet to the member given by gameUserId.
    /// </summary>
    public class GuildFleetTransferPositionReqNetTask : NetWorkTransactionTask
    {
        private readonly UInt64 m_fleetId;
        private readonly String m_gameUserId;
        /// <summary>
        /// Stored at construction and sent unchanged in the transfer request.
        /// </summary>
        private readonly FleetPosition m_guildFleetPosition;
        private int m_result = -1;

        public GuildFleetTransferPositionReqNetTask(UInt64 fleetId,
            String gameUserId,
            FleetPosition fleetPosition)
            : base(10f, true, false, false)
        {
            m_fleetId = fleetId;
            m_gameUserId = gameUserId;
            m_guildFleetPosition = fleetPosition;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc != null)
            {
                pc.EventOnGuildFleetTransferPositionAck += OnGuildFleetTransferPositionAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc != null)
            {
                pc.EventOnGuildFleetTransferPositionAck -= OnGuildFleetTransferPositionAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            return pc != null && pc.SendGuildFleetTransferPositionReq(
                m_fleetId,
                m_gameUserId,
                m_guildFleetPosition);
        }

        private void OnGuildFleetTransferPositionAck(int result)
        {
            // -1 stays only if no transfer ack was handled before the task ended.
            m_result = result;
            Stop();
        }

        public Int32 Result => m_result;
    }
    /// <summary>
    /// 公会队伍修改阵法
    /// </summary>
    public class GuildFleetSetFormationTypeReqNetTask : NetWorkTransactionTask
    {
        private readonly UInt64 m_fleetId;
        /// <summary>
        /// Passed through as a plain int; no range check is made here.
        /// </summary>
        private readonly Int32 m_formationType;

        /// <summary>
        /// -1 until the formation ack is handled.
        /// </summary>
        private int m_result = -1;

        /// <summary>
        /// blockGlobalUIInput false leaves the UI input to the caller, which blocks its own.
        /// </summary>
        public GuildFleetSetFormationTypeReqNetTask(UInt64 fleetId, Int32 formationType, bool blockGlobalUIInput = true)
            : base(10f, blockGlobalUIInput, false, false)
        {
            m_fleetId = fleetId;
            m_formationType = formationType;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc != null)
            {
                // With blockGlobalUIInput false the registration is unchanged; only the base
                // constructor flag differs from the other tasks.
                pc.EventOnGuildFleetSetFormationTypeAck += OnGuildFleetSetFormationTypeAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc != null)
            {
                pc.EventOnGuildFleetSetFormationTypeAck -= OnGuildFleetSetFormationTypeAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            // Both arguments are sent as passed to the constructor.
            return pc != null && pc.SendGuildFleetSetFormationTypeReq(
                m_fleetId,
                m_formationType);
        }

        private void OnGuildFleetSetFormationTypeAck(int result)
        {
            // Same ending as the other tasks: record the code, then Stop.
            m_result = result;
            Stop();
        }

        public Int32 Result => m_result;
    }
    /// <summary>
    /// 公会踢人
    /// </summary>
    public class GuildFleetKickOutReqNetTask : NetWorkTransactionTask
    {
        /// <summary>
        /// Fleet whose member is removed; paired with m_gameUserId in the request.
        /// </summary>
        private readonly UInt64 m_fleetId;
        private readonly String m_gameUserId;

        private int m_result = -1;

        public GuildFleetKickOutReqNetTask(UInt64 fleetId, String gameUserId)
            : base(10f, true, false, false)
        {
            m_fleetId = fleetId;
            m_gameUserId = gameUserId;
        }

        protected override void RegisterNetworkEvent()
        {
            base.RegisterNetworkEvent();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc != null)
            {
                pc.EventOnGuildFleetKickOutAck += OnGuildFleetKickOutAck;
            }
        }

        protected override void UnregisterNetworkEvent()
        {
            base.UnregisterNetworkEvent();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc != null)
            {
                pc.EventOnGuildFleetKickOutAck -= OnGuildFleetKickOutAck;
            }
        }

        protected override bool StartNetWorking()
        {
            base.StartNetWorking();

            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            // True only if the send succeeded; the kick result arrives later through
            // OnGuildFleetKickOutAck.
            return pc != null && pc.SendGuildFleetKickOutReq(m_fleetId, m_gameUserId);
        }

        private void OnGuildFleetKickOutAck(int result)
        {
            m_result = result;
            Stop();
        }

        /// <summary>
        /// -1 until the kick ack is handled, otherwise the server's code.
        /// </summary>
        public Int32 Result => m_result;
    }
}

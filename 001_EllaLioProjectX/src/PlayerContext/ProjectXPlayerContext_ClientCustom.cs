/*
 * Adds a set of public events to the partial player-context class, each an Action<int> that passes
 * one integer to its subscribers. Field-like events can be raised only from inside the class, so
 * any firing happens in another part of this partial class. Handlers attach with += and detach
 * with -=.
 */
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        /// <summary>
        /// Until a handler is added, the event's backing delegate is null, so code inside the class
        /// that raises it has to allow for that.
        /// </summary>
        public event System.Action<int> EventOnGetGuildProductionInfoAck;

        public event System.Action<int> EventOnGuildProductionLineStartAck;

        public event System.Action<int> EventOnGuildProductionLineCancelAck;

        public event System.Action<int> EventOnGuildProductionLineCompleteComfirmAck;

        public event System.Action<int> EventOnGuildProductionLineSpeedUpByTradeMoneyAck;

        public event System.Action<int> EventOnLostReportGetAck;

        public event System.Action<int> EventOnSolarSystemLostReportListGetAck;

        public event System.Action<int> EventOnGuildProductionLostReportReadComfirmAck;

        public event System.Action<int> EventOnGuildFleetListSimpleInfoAck;

        /// <summary>
        /// Each handler added with += runs once per raise, in the order added, and adding the same
        /// handler twice makes it run twice.
        /// </summary>
        public event System.Action<int> EventOnGuildFleetCreateAck;

        public event System.Action<int> EventOnGuildFleetSetFormationTypeAck;

        public event System.Action<int> EventOnGuildFleetSetAllowToJoinFleetManualAck;

        public event System.Action<int> EventOnGuildFleetSetFormationActiveAck;

        public event System.Action<int> EventOnGuildFleetMemberJoinAck;

        public event System.Action<int> EventOnGuildFleetMemberLeaveAck;

        public event System.Action<int> EventOnGuildFleetKickOutAck;

        public event System.Action<int> EventOnGuildFleetDismissAck;

        public event System.Action<int> EventOnGuildFleetRenameAck;

        /// <summary>
        /// Removing a handler with -= takes out its last added instance, and does nothing if that
        /// handler was never added.
        /// </summary>
        public event System.Action<int> EventOnGuildFleetDetailInfoAck;

        public event System.Action<int> EventOnGuildFleetSetCommanderAck;

        public event System.Action<int> EventOnGuildFleetSetInternalPositionAck;

        public event System.Action<int> EventOnGuildFleetMemberRetireAck;

        public event System.Action<int> EventOnGuildFleetTransferPositionAck;

        public event System.Action<int> EventOnGuildFleetMembersJumpingAck;

        public event System.Action<int> EventOnGuildFleetMembersUseStargateAck;

        public event System.Action<int> EventOnPlayerGuildFleetSettingAck;

        /// <summary>
        /// Any handler that is never removed stays referenced by this context, along with its
        /// target object, for as long as the context lives.
        /// </summary>
        public event System.Action<int> EventOnPlayerGuildFleetSettingUpdateAck;
    }
}

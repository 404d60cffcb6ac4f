/*
 * Holds the delegate storage behind the player context's events and gives the message handlers
 * read access to it. Subscriber lists for custom-accessor events live in private delegate fields,
 * and private get-only properties return either those fields or the backing delegates of
 * field-like events. Because delegates are immutable, each read returns the combined subscriber
 * list at that moment. Public field-like events are declared here for subscribers to attach to
 * directly. Two static events are shared by every instance rather than held per player context.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The delegates behind the player context's events. The events with add/remove accessors
    /// keep their subscribers in the m_event fields below; the message handlers that raise an
    /// event under another name reach the same subscriber list through the read-only properties.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// These are plain delegate fields, not events, so only code in this class can invoke or
        /// overwrite them. Subscribing and unsubscribing through += and -= builds a new combined
        /// delegate each time. A field is null while it has no subscribers.
        /// </summary>
        private Action<int> m_eventGuildChangeBasicInfoAck;
        private Action<int> m_eventGuildChangeNameAndCodeAck;
        private Action<int> m_eventGuildDismissAck;
        private Action<int> m_eventGuildLeaveAck;
        private Action m_eventGuildLeaveNtf;
        private Action<int> m_eventGuildUndismissAck;
        /// <summary>
        /// Listeners on this field receive the whole result list in one call rather than one call
        /// per entry.
        /// </summary>
        private Action<List<AllianceBasicInfo>> m_eventOnAllianceSearchAck;
        private Action<int> m_eventOnGuildBaseSolarSystemSetAck;
        /// <summary>
        /// This is the only guild ack delegate in this group with two arguments, an int followed by
        /// a long.
        /// </summary>
        private Action<int, long> m_eventOnGuildBattleDeclareCostAck;
        private Action<int> m_eventOnGuildBattleReportInfoAck;
        private Action<int> m_eventOnGuildBattleSimpleReportInfoAck;
        private Action<int> m_eventOnGuildBuildingBattleStartAck;
        private Action<int> m_eventOnGuildBuildingDeployUpgradeAck;
        private Action<int> m_eventOnGuildBuildingRecycleAck;
        /// <summary>
        /// Listeners receive a language type and two strings in one call.
        /// </summary>
        private Action<GuildAllianceLanguageType, string, string> m_eventOnGuildChangeBasicInfoNtf;
        private Action<string, string> m_eventOnGuildChangeNameAndCodeNtf;
        private Action<int> m_eventOnGuildCreateAck;
        private Action<GuildCurrencyLogInfoAck> m_eventOnGuildCurrencyLogInfoAck;
        private Action<int> m_eventOnGuildDiplomacyDetailInfoAck;
        private Action<int> m_eventOnGuildDiplomacyUpdateAck;
        private Action<GuildDiplomacyUpdateNtf> m_eventOnGuildDiplomacyUpdateNtf;
        private Action<GuildFleetBasicInfoUpdateNtf> m_eventOnGuildFleetBasicInfoUpdateNtf;
        private Action<GuildFleetDismissNtf> m_eventOnGuildFleetDismissNtf;
        /// <summary>
        /// The focus-target and protect-target delegates both pass a single uint.
        /// </summary>
        private Action<uint> m_eventOnGuildFleetFireFocusTargetNtf;
        private Action<GuildFleetKickOutNtf> m_eventOnGuildFleetKickOutNtf;
        private Action<GuildFleetMemberJoinNtf> m_eventOnGuildFleetMemberJoinNtf;
        private Action<GuildFleetMemberLeaveNtf> m_eventOnGuildFleetMemberLeaveNtf;
        private Action<GuildFleetMemberListUpdateNtf> m_eventOnGuildFleetMemberListUpdateNtf;
        /// <summary>
        /// The jumping and stargate notifications pass no arguments, so listeners learn only that
        /// the notification arrived.
        /// </summary>
        private Action m_eventOnGuildFleetMembersJumpingNtf;
        private Action m_eventOnGuildFleetMembersUseStargateNtf;
        private Action<uint> m_eventOnGuildFleetProtectTargetNtf;
        private Action<GuildFleetRenameNtf> m_eventOnGuildFleetRenameNtf;
        private Action<GuildJoinAck> m_eventOnGuildJoinAck;
        private Action<int> m_eventOnGuildJoinApplyConfirmAck;
        private Action<GuildJoinNtf> m_eventOnGuildJoinNtf;
        private Action<int> m_eventOnGuildMainPanelInfoAck;
        private Action<int> m_eventOnGuildMemberListAck;
        private Action<int> m_eventOnGuildMemberRemoveAck;
        private Action<int> m_eventOnGuildOccupiedSolarSystemInfoAck;
        private Action<List<GuildSimplestInfo>> m_eventOnGuildSearchAck;
        private Action<int> m_eventOnGuildSolarSystemBasicInfoAck;
        private Action<int> m_eventOnGuildSolarSystemBattleInfoAck;
        private Action<int> m_eventOnGuildSolarSystemBuildingInfoAck;
        private Action<int> m_eventOnGuildSovereignBattleStartReqAck;
        private Action<GuildJoinApplyListAck> m_eventOnJoinApplyListAck;
        private Action<PlayerSimplestInfo> m_eventOnPlayerSearchAck;
        /// <summary>
        /// Both buy acks pass an int followed by a ulong. The deliver notifications pass only a
        /// ulong.
        /// </summary>
        private Action<int, ulong> m_eventOnRechargeItemBuyAck;
        private Action<int> m_eventOnRechargeItemBuyCancelAck;
        /// <summary>
        /// Recharge item delivery and monthly card delivery are held in separate fields, so a
        /// listener must subscribe to each to hear both.
        /// </summary>
        private Action<ulong> m_eventOnRechargeItemDeliverNtf;
        private Action<int> m_eventOnRechargeItemListAck;
        private Action<int, ulong> m_eventOnRechargeMonthlyCardBuyAck;
        private Action<int> m_eventOnRechargeMonthlyCardBuyCancelAck;
        private Action<int> m_eventOnRechargeMonthlyCardDailyRewardReceiveAck;
        private Action<ulong> m_eventOnRechargeMonthlyCardDeliverNtf;
        private Action<int> m_eventOnRechargeMonthlyCardExpiredNtf;
        private Action<int> m_eventOnRechargeMonthlyCardListAck;
        private Action<int> m_eventOnStaffingLogListAck;

        /// <summary>
        /// Each read returns the delegate held at that moment, which may be null. A handler that
        /// invokes it with ?.Invoke reaches whoever is subscribed then. If the value were stored
        /// once and reused, later subscribers would be missed.
        /// </summary>
        private Action<int> GuildSolarSystemBasicInfoChangedEvent
        {
            get { return m_eventOnGuildSolarSystemBasicInfoAck; }
        }

        private Action<int> GuildSolarSystemBuildingInfoChangedEvent
        {
            get { return m_eventOnGuildSolarSystemBuildingInfoAck; }
        }

        private Action<int> GuildSolarSystemBattleInfoChangedEvent
        {
            get { return m_eventOnGuildSolarSystemBattleInfoAck; }
        }

        private Action<int> GuildBattleSimpleReportInfoChangedEvent
        {
            get { return m_eventOnGuildBattleSimpleReportInfoAck; }
        }

        private Action<int> GuildBattleReportInfoChangedEvent
        {
            get { return m_eventOnGuildBattleReportInfoAck; }
        }

        /// <summary>
        /// Inside the class a field-like event's name refers to its backing delegate, so this
        /// property exposes EventOnGuildSearch4JoinAck's current subscribers under another name
        /// without copying them.
        /// </summary>
        private Action<int> GuildSearch4JoinAckEvent
        {
            get { return EventOnGuildSearch4JoinAck; }
        }

        private Action<int> GuildChangeNameAndCodeAckEvent
        {
            get { return m_eventGuildChangeNameAndCodeAck; }
        }

        private Action<int> GuildChangeBasicInfoAckEvent
        {
            get { return m_eventGuildChangeBasicInfoAck; }
        }

        /// <summary>
        /// The property name is used as it stands. It returns the same delegate as
        /// m_eventGuildLeaveAck, and anything that invokes it reaches that field's subscribers.
        /// </summary>
        private Action<int> GuildLeavelAckEvent
        {
            get { return m_eventGuildLeaveAck; }
        }

        private Action<GuildJoinAck> GuildJoinAckEvent
        {
            get { return m_eventOnGuildJoinAck; }
        }

        private Action<GuildJoinNtf> GuildJoinNtfEvent
        {
            get { return m_eventOnGuildJoinNtf; }
        }

        private Action<int> GuildCreateAckEvent
        {
            get { return m_eventOnGuildCreateAck; }
        }

        private Action<int> GuildMemberListInfoAckEvent
        {
            get { return m_eventOnGuildMemberListAck; }
        }

        private Action<int> GuildMemberRemoveAckEvent
        {
            get { return m_eventOnGuildMemberRemoveAck; }
        }

        private Action<int> GuildMainPanelInfoAckEvent
        {
            get { return m_eventOnGuildMainPanelInfoAck; }
        }

        /// <summary>
        /// Two properties can return the same list under different types. This one passes two
        /// strings, while GuildChangeBasicInfoNtfEvent below passes the language type first.
        /// </summary>
        private Action<string, string> GuildChangeNameAndCodeNtfEvent
        {
            get { return m_eventOnGuildChangeNameAndCodeNtf; }
        }

        private Action<int> GuildLogoSetAckEvent
        {
            get { return EventOnGuildLogoSetAck; }
        }

        private Action<GuildAllianceLanguageType, string, string> GuildChangeBasicInfoNtfEvent
        {
            get { return m_eventOnGuildChangeBasicInfoNtf; }
        }

        /// <summary>
        /// Invoking this property's value passes no arguments, matching the parameterless field it
        /// returns.
        /// </summary>
        private Action GuildLeaveNtfEvent
        {
            get { return m_eventGuildLeaveNtf; }
        }

        private Action<PlayerSimplestInfo> PlayerSearchAckEvent
        {
            get { return m_eventOnPlayerSearchAck; }
        }

        private Action<List<GuildSimplestInfo>> GuildSearchAckEvent
        {
            get { return m_eventOnGuildSearchAck; }
        }

        private Action<List<AllianceBasicInfo>> AllianceSearchAckEvent
        {
            get { return m_eventOnAllianceSearchAck; }
        }

        private Action<int> GuildDiplomacyUpdateAckEvent
        {
            get { return m_eventOnGuildDiplomacyUpdateAck; }
        }

        private Action<GuildDiplomacyUpdateNtf> GuildDiplomacyUpdateNtfEvent
        {
            get { return m_eventOnGuildDiplomacyUpdateNtf; }
        }

        private Action<int> GuildDismissAckEvent
        {
            get { return m_eventGuildDismissAck; }
        }

        private Action<int> GuildUndismissAckEvent
        {
            get { return m_eventGuildUndismissAck; }
        }

        private Action<int> GuildDiplomacyDetailInfoAckEvent
        {
            get { return m_eventOnGuildDiplomacyDetailInfoAck; }
        }

        private Action<int> GuildBaseSolarSystemSetAckEvent
        {
            get { return m_eventOnGuildBaseSolarSystemSetAck; }
        }

        private Action<int> GuildStaffingLogListAckEvent
        {
            get { return m_eventOnStaffingLogListAck; }
        }

        /// <summary>
        /// This returns EventOnGuildJobUpdateNtf's subscribers under a name with On in it. That
        /// differs from GuildMemberJobUpdateAckEvent, which wraps EventOnGuildMemberJobUpdateAck.
        /// </summary>
        private Action<GuildMemberJobUpdateNtf> OnGuildMemberJobUpdateNtfEvent
        {
            get { return EventOnGuildJobUpdateNtf; }
        }

        private Action<GuildMemberJobUpdateAck> GuildMemberJobUpdateAckEvent
        {
            get { return EventOnGuildMemberJobUpdateAck; }
        }

        private Action<int> GuildJoinApplyConfirmAckEvent
        {
            get { return m_eventOnGuildJoinApplyConfirmAck; }
        }

        private Action<GuildJoinApplyListAck> GuildJoinApplyListAckEvent
        {
            get { return m_eventOnJoinApplyListAck; }
        }

        private Action<int> GuildMessageGetAckEvent
        {
            get { return EventOnGuildMessageGetAck; }
        }

        private Action<int> GuildMessageWriteAckEvent
        {
            get { return EventOnGuildMessageWriteAck; }
        }

        private Action<int> GuildMessageDeleteAckEvent
        {
            get { return EventOnGuildMessageDeleteAck; }
        }

        private Action<int> GuildLeaderTransferAbortAckEvent
        {
            get { return EventOnGuildLeaderTransferAbortAck; }
        }

        private Action<int> GuildItemStoreInfoAckEvent
        {
            get { return EventOnGuildItemStoreInfoAck; }
        }

        private Action<int> OnGuildCurrencyInfoAckEvent
        {
            get { return EventOnGuildCurrencyInfoAck; }
        }

        private Action<int> GuildDonateTradeMoneyAckEvent
        {
            get { return EventGuildDonateTradeMoneyAck; }
        }

        /// <summary>
        /// The names of this property and the next begin in lower case but are used as they stand.
        /// Each is read like the others and yields null when nothing is subscribed.
        /// </summary>
        private Action<int> onGetGuildMiningBalanceTimeInfoAck
        {
            get { return m_eventOnGuildMiningBalanceTimeInfoAck; }
        }

        /// <summary>
        /// This returns the backing delegate of EventOnGuildAndSelfDynamicInfoAck, so invoking it
        /// calls that event's subscribers.
        /// </summary>
        private Action<int> onGetDynamicInfoResp
        {
            get { return EventOnGuildAndSelfDynamicInfoAck; }
        }

        /// <summary>
        /// From here on the events are field-like, and each one stores its own subscribers in a
        /// compiler-generated backing delegate. Subscribers of a multicast delegate are called in
        /// the order they were added. An exception thrown by one stops the later ones in that call.
        /// </summary>
        public event Action<int, int> EventOnDrivingAssessmentStartQuestResultAck;
        public event Action<int> EventOnGuildCurrStarfieldGuildBattleInfoAck;
        /// <summary>
        /// Listeners receive a bool and then an int.
        /// </summary>
        public event Action<bool, int> EventOnGuildFlagShipBroadingOrLeaveFailNtf;
        public event Action<int, bool> EventOnGuildFlagShipHangarShipRemoveModuleEquip2SlotAck;
        public event Action<int> EventOnHangarShipSalvageAck;
        public event Action<int> EventOnHangarShipTransforAllItemToMSStoreAck;
        public event Action<bool> EventOnHangarShipTransformAllQuestItemForStationEnterNtf;
        public event Action<bool> EventOnHangarShipTransformAllQuestItemForStationLeaveNtf;
        public event Action<int> EventOnHangarShipTransformBatchItemFromMSStoreAck;
        public event Action<int> EventOnHangarShipTransformBatchItemToMSStoreAck;
        public event Action<int, int> EventOnHangarShipTransformItemToForStationEnterAck;
        public event Action EventOnInSpaceBackgroundRoomCloseNtf;
        public event Action<int> EventOnInSpaceBackgroundRoomOpenNtf;
        public event Action<int> EventOnInSpaceErrorCodeNtf;
        public event Action<int, bool> EventOnInSpaceShipSingleItemRemoveAck;
        public event Action<NpcInteractionTeleportConfirmInfoNtf> EventOnInteractionTeleportConfirmInfoNtf;
        public event Action<PlayerCurrencyInfoNtf> EventOnPlayerCurrencyInfoNtf;
        public event Action EventOnReplaceShipInSpacePrepareNtf;
        /// <summary>
        /// EventOnOnShipNavigationCmdAck adds and removes its handlers here, so the two names share
        /// one subscriber list.
        /// </summary>
        public event Action<int> EventOnShipNavigationCmdAck;
        public event Action<int> EventOnShipStoreItemSaleAck;
        public event Action<bool> EventOnSolarSystemInfectNtf;
        public event Action<int> EventOnSolarSystemPlayerCountAck;
        public event Action<StarFieldPoolCountInfoAck> EventOnStarFieldPoolCountInfoAck;
        /// <summary>
        /// EventOnSolarSystemPoolCountInfoAck forwards to this event, and
        /// EventOnSolarSystemInfectInfoAck forwards to EventOnStarfieldSolarSystemInfectInfoAck
        /// below. Raising either backing event reaches subscribers made under both names.
        /// </summary>
        public event Action<StarFieldSolarSystemPoolCountInfoAck> EventOnStarFieldSolarSystemPoolCountInfoAck;
        /// <summary>
        /// Listeners receive three values in one call: two ints and a bool.
        /// </summary>
        public event Action<int, int, bool> EventOnStarMapGuildOccupyInfoAck;
        public event Action<StarFieldInfectInfoAck> EventOnStarfieldInfectInfoAck;
        public event Action<StarFieldSolarSystemInfectInfoAck> EventOnStarfieldSolarSystemInfectInfoAck;
        public event Action<StarFieldWormholeGateInfoAck> EventOnStarfieldWormholeGateInfoAck;
        public event Action<int> EventOnStoreItemBatchRemoveAck;
        public event Action<int> EventOnStoreItemBatchSaleAck;
        /// <summary>
        /// Listeners receive an int, a string and a list of format parameters together, so they can
        /// build the text from the parameters.
        /// </summary>
        public event Action<int, string, List<FormatStringParamInfo>> EventOnSystemAnnouncementNtf;

        /// <summary>
        /// Raised when a guild item store refresh is asked for again within its 10 second cooldown.
        /// </summary>
        public static event Action<int> s_regainInfoErrorEvent;

        /// <summary>
        /// Raised when a guild currency refresh is asked for again within its cooldown.
        /// </summary>
        public static event Action<int> s_guildCurrencyRefreshErrorEvent;
    }
}

using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common.Client
{
    public partial class LogicBlockGuildClient
    {
        /// <summary>
        /// Seconds that must pass between two mining balance time requests.
        /// </summary>
        private const int MiningBalanceTimeRefreshCDSeconds = 60;

        /// <summary>
        /// How long a viewed guild's main panel stays fresh in the cache.
        /// </summary>
        private const int OtherGuildMainPanelInfoCacheSeconds = 60;

        /// <summary>
        /// How long the friendly and enemy lists stay fresh before they are asked for again.
        /// </summary>
        private const float DiplomacyViewInfoRefreshSeconds = 60f;

        /// <summary>
        /// Seconds between two posts on the guild message board.
        /// </summary>
        private const float GuildMessageSendIntervalSeconds = 10f;

        private ILBPlayerContextClient m_playerCtxClient;
        // The player's own guild; null while the player is in no guild.
        private GuildClient m_guild;
        // The guild's data container; null while the player is in no guild.
        private IGuildDataContainerClient m_guildDC;
        private uint m_currGuildMessageVersion;
        private readonly GuildStaffingLogFullInfo m_staffingLogInfo = new GuildStaffingLogFullInfo();
        private readonly GuildApplyListInfo m_applyForListInfo = new GuildApplyListInfo();
        private readonly Dictionary<uint, OtherGuildMainPanelInfo> m_guildId2GuildMainPanelInfoDic = new Dictionary<uint, OtherGuildMainPanelInfo>();
        // Search results: the guilds found and the ids of those the player has applied to.
        private readonly List<ProGuildSimplestInfo> m_searchGuildList = new List<ProGuildSimplestInfo>();
        private readonly List<uint> m_selfApplyGuildIdList = new List<uint>();
        // Own guild's finished battles, oldest first, and the full reports fetched so far.
        private readonly List<GuildBattleSimpleReportInfo> m_guildBattleCompletedSimpleReportInfos = new List<GuildBattleSimpleReportInfo>();
        private readonly List<GuildBattleSimpleReportInfo> m_guildBattleProcessingSimpleReportInfos = new List<GuildBattleSimpleReportInfo>();
        private readonly Dictionary<ulong, GuildBattleReportInfo> m_guildBattleReportInfoDict = new Dictionary<ulong, GuildBattleReportInfo>();
        private DateTime m_nextMiningBalanceTimeRefreshTime = DateTime.MinValue;
        private DateTime m_nextOtherGuildMainPanelCleanTime = DateTime.MinValue;

        // Member list view preferences the guild screens keep between openings.
        private bool m_sortByMemberList;
        private bool m_selfAtMemberListFirst;
        private MemberTitleArrowState m_memberListMainArrowState = MemberTitleArrowState.Empty;
        private MemberTitleType m_memberListMainTitleType = MemberTitleType.LastOnLine;
        private string m_guildJobCtrlEditUseId;

        // Other guilds and alliances seen lately, each kept 60 seconds.
        private readonly Dictionary<uint, GuildSimplestInfo> m_guildSimpleInfosCache = new Dictionary<uint, GuildSimplestInfo>();
        private readonly Dictionary<uint, AllianceBasicInfo> m_allianceBasicInfosCache = new Dictionary<uint, AllianceBasicInfo>();

        // The alliance of the player's guild; null while the guild is in no alliance.
        private AllianceClient m_alliance;
        private readonly List<AllianceMemberInfo> m_emptyAllianceMemberList = new List<AllianceMemberInfo>();
        private readonly List<GuildAllianceInviteInfo> m_emptyGuildAllianceInviteList = new List<GuildAllianceInviteInfo>();
        private readonly List<AllianceInviteInfo> m_emptyAllianceInviteList = new List<AllianceInviteInfo>();
        private readonly List<GuildBattleSimpleReportInfo> m_allianceProcessingGuildBattleSimpleReportInfos = new List<GuildBattleSimpleReportInfo>();

        // Diplomacy lists and when each may be asked for again.
        private readonly GuildDiplomacyFriendlyViewInfo m_guildDiplomacyFriendlyViewInfo = new GuildDiplomacyFriendlyViewInfo();
        private readonly GuildDiplomacyEnemyViewInfo m_guildDiplomacyEnemyViewInfo = new GuildDiplomacyEnemyViewInfo();
        private readonly float m_updateFriendViewInfoIntervalTime = DiplomacyViewInfoRefreshSeconds;
        private readonly float m_updateEnemyViewInfoIntervalTime = DiplomacyViewInfoRefreshSeconds;
        private DateTime m_nextUpdateFriendViewInfoTime = DateTime.MinValue;
        private DateTime m_nextUpdateEnenmyViewInfoTime = DateTime.MinValue;

        // The message board shown last and the cooldown between two posts.
        private readonly GuildMessageCacheInfo m_guildMessageCacheInfo = new GuildMessageCacheInfo();
        private readonly float m_nextSendMessageIntervalTime = GuildMessageSendIntervalSeconds;
        private DateTime m_nextSendGuildMessageDateTime = DateTime.MinValue;

        // Guild actions by solar system id.
        private readonly Dictionary<int, List<GuildActionInfo>> m_actionInfos = new Dictionary<int, List<GuildActionInfo>>();

        // Guild fleets: the list, the own fleet's members, the member dynamic infos by fleet id,
        // the operation cooldowns by GuildFleetOperationType and the own fleet's target ids.
        private bool m_guildFleetDSInitialized;
        private List<GuildFleetSimpleInfo> m_guildFleetSimpleInfoList = new List<GuildFleetSimpleInfo>();
        private readonly HashSet<string> m_ownFleetMemberDict = new HashSet<string>();
        private readonly Dictionary<ulong, List<GuildFleetMemberDynamicInfo>> m_guildFleetId2MemberDynamicInfoDict = new Dictionary<ulong, List<GuildFleetMemberDynamicInfo>>();
        private readonly Dictionary<int, GuildFleetOperationCDInfo> m_fleetOperationCdInfoDic = new Dictionary<int, GuildFleetOperationCDInfo>();
        private readonly List<FleetPosition> m_newFleetPositions = new List<FleetPosition>();
        private readonly List<FleetPosition> m_removeFleetPositions = new List<FleetPosition>();
        private uint m_fireFoucsTargetId;
        private uint m_protectTargetId;

        // Purchase order prices by auction item id.
        private readonly Dictionary<int, long> m_priceDict = new Dictionary<int, long>();

        // Guild trade: the billboard's purchases by instance id, the own guild's purchase and
        // transport by solar system id, and the transports heading to the own guild.
        private readonly Dictionary<ulong, GuildTradePurchaseInfo> m_billboardGuildTradePurchaseInfoDict = new Dictionary<ulong, GuildTradePurchaseInfo>();
        private readonly Dictionary<int, GuildTradePurchaseInfo> m_selfGuildTradePurchaseInfoDict = new Dictionary<int, GuildTradePurchaseInfo>();
        private readonly Dictionary<int, GuildTradeTransportInfo> m_selfGuildTradeTransportInfoDict = new Dictionary<int, GuildTradeTransportInfo>();
        private readonly List<GuildTradeTransportInfo> m_guildTradeTransportInfoList2Self = new List<GuildTradeTransportInfo>();

        // Solar systems: cached guild infos, battle status by starfield id (with its data
        // version) and delegate mission reward multipliers.
        private readonly Dictionary<int, GuildSolarSystemInfoClient> m_guildSolarSystemCachedInfos = new Dictionary<int, GuildSolarSystemInfoClient>();
        private readonly Dictionary<int, uint> m_solarSytemGuildBattleStatusDataVersionDict = new Dictionary<int, uint>();
        private readonly Dictionary<int, Dictionary<int, ProSolarSystemGuildBattleStatusInfo>> m_solarSystemGuildBattleStatusDict = new Dictionary<int, Dictionary<int, ProSolarSystemGuildBattleStatusInfo>>();
        private readonly Dictionary<int, float> m_solarSystemDelegateMissionRewardMultiDict = new Dictionary<int, float>();

        /// <summary>
        /// The player's own fleet positions changed: the positions gained, then those lost.
        /// </summary>
        public event Action<List<FleetPosition>, List<FleetPosition>> PositionChangedEvent;

        /// <summary>
        /// The own fleet's formation was switched on or off.
        /// </summary>
        public event Action<bool> FormationActiveChangedEvent;

        /// <summary>
        /// A fleet is gone: its custom name and sequence id.
        /// </summary>
        public event Action<string, int> FleetDisappearedEvent;

        /// <summary>
        /// Server time of the last change to the guild's purchase orders.
        /// </summary>
        public DateTime LastPurchaseOrderListUpdateTime { get; private set; }

        public override bool Initialize(ILBPlayerContext lbPlayerCtx)
        {
            if (!base.Initialize(lbPlayerCtx))
            {
                return false;
            }
            Initialize_GuildFleetOperationCdInfo();
            return true;
        }

        /// <summary>
        /// Runs after every logic block is initialized: binds the guild data container when the
        /// player already belongs to a guild.
        /// </summary>
        public bool PostInitialize()
        {
            m_playerCtxClient = m_playerCtx as ILBPlayerContextClient;
            BindGuildDC();
            return true;
        }

        /// <summary>
        /// Drops the viewed guilds' main panels whose cache time is over, once per cache period.
        /// </summary>
        public void Tick(DateTime currTime)
        {
            if (currTime < m_nextOtherGuildMainPanelCleanTime)
            {
                return;
            }
            m_nextOtherGuildMainPanelCleanTime = currTime.AddSeconds(OtherGuildMainPanelInfoCacheSeconds);

            List<uint> expiredIds = null;
            foreach (var pair in m_guildId2GuildMainPanelInfoDic)
            {
                if (pair.Value.m_nextUpdateTime <= currTime)
                {
                    if (expiredIds == null)
                    {
                        expiredIds = new List<uint>();
                    }
                    expiredIds.Add(pair.Key);
                }
            }
            if (expiredIds != null)
            {
                foreach (uint guildId in expiredIds)
                {
                    m_guildId2GuildMainPanelInfoDic.Remove(guildId);
                }
            }
        }

        /// <summary>
        /// The player's own jobs in the guild; empty while the player is in no guild.
        /// </summary>
        public override List<GuildJobType> GetGuildJob()
        {
            GuildMemberBasicInfo selfBasicInfo = m_guildPlayerDC.GetSelfMemberBasicInfo();
            if (selfBasicInfo == null || selfBasicInfo.m_jobs == null)
            {
                return new List<GuildJobType>();
            }
            return selfBasicInfo.m_jobs;
        }

        /// <summary>
        /// The guilds the last search found, as the server sent them.
        /// </summary>
        public List<ProGuildSimplestInfo> GuildList
        {
            get { return m_searchGuildList; }
        }

        /// <summary>
        /// Ids of the guilds the player has applied to, from the last search.
        /// </summary>
        public List<uint> SelfApplyList
        {
            get { return m_selfApplyGuildIdList; }
        }

        public GuildClient GetSelfGuild()
        {
            return m_guild;
        }

        /// <summary>
        /// An NPC guild's id is the id of its config row; null for an id no NPC guild has.
        /// </summary>
        public ConfigDataNpcGuildInfo GetNpcGuildInfo(uint guildId)
        {
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcGuildInfo((int)guildId);
        }

        /// <summary>
        /// Null while the player has no guild: the caller then asks for the whole list.
        /// </summary>
        public GuildMemberListInfo GetMemberListInfo()
        {
            if (m_guildDC == null)
            {
                return null;
            }
            return m_guildDC.GetMemberListInfo();
        }

        public void RemoveGuildMember(string gameUserId)
        {
            if (m_guildDC == null)
            {
                return;
            }
            m_guildDC.RemoveMember(gameUserId, m_playerCtx.GetCurrServerTime());
        }

        public void UpdateGuildDynamicInfo(GuildDynamicInfo info)
        {
            if (m_guildDC == null || info == null)
            {
                return;
            }
            m_guildDC.SetGuildDynamicInfo(info);
        }

        public void UpdateSelfMemberDynamicInfo(GuildMemberDynamicInfo info)
        {
            if (info == null)
            {
                return;
            }
            m_guildPlayerDC.UpdateSelfMemberDynamicInfo(info);
        }

        #region Benefits

        public void AddBenefits(GuildBenefitsInfoBase benefits)
        {
            if (m_guildDC == null || benefits == null)
            {
                return;
            }
            m_guildDC.AddBenefits(benefits);
        }

        public GuildBenefitsInfoBase GetBenefits(ulong benefitsInstanceId)
        {
            if (m_guildDC == null)
            {
                return null;
            }
            return m_guildDC.GetBenefits(benefitsInstanceId);
        }

        /// <summary>
        /// The list version plus the number of benefits this user has already received, so a
        /// claim changes the version the server is told even when the list itself did not change.
        /// </summary>
        public int GetFinalBenefitsListVersion(string gameUserId)
        {
            if (m_guildDC == null)
            {
                return 0;
            }
            int receivedCount = 0;
            foreach (GuildBenefitsInfoBase benefits in m_guildDC.GetAllBenefitsList())
            {
                if (benefits.m_receivedGameUserIdList.Contains(gameUserId))
                {
                    receivedCount++;
                }
            }
            return m_guildDC.GetBenefitsListVersion() + receivedCount;
        }

        /// <summary>
        /// Replaces the whole list. The received marks for gameUserId are already in the entries.
        /// </summary>
        public void RefreshBenefitsList(List<GuildBenefitsInfoBase> benefitsList, int listVersion, string gameUserId)
        {
            if (m_guildDC == null)
            {
                return;
            }
            m_guildDC.RefreshBenefitsList(benefitsList, listVersion);
        }

        public void ReceiveBenefits(ulong benefitsInstanceId, string gameUserId)
        {
            if (m_guildDC == null)
            {
                return;
            }
            m_guildDC.AddUserToBenefitsReceivedList(gameUserId, benefitsInstanceId);
        }

        #endregion

        #region Battle reports and mining

        public List<GuildBattleSimpleReportInfo> GetGuildBattleCompletedSimpleReportInfos()
        {
            return m_guildBattleCompletedSimpleReportInfos;
        }

        /// <summary>
        /// Null when the report has not been fetched yet.
        /// </summary>
        public GuildBattleReportInfo GetGuildBattleReportInfo(ulong reportId)
        {
            GuildBattleReportInfo report;
            m_guildBattleReportInfoDict.TryGetValue(reportId, out report);
            return report;
        }

        /// <summary>
        /// Keeps the report the server sent, in place of the one fetched before.
        /// </summary>
        public void OnGuildBattleReportInfoAck(GuildBattleReportInfoAck ack)
        {
            GuildBattleReportInfo report = CommonLogicUtil.Convert2GuildBattleReportInfo(ack.ReportInfo);
            m_guildBattleReportInfoDict[report.m_guildBattleInstanceId] = report;
        }

        /// <summary>
        /// True when the cooldown is over; the next cooldown then starts at currTime.
        /// </summary>
        public bool CheckMiningBalanceTimeRefreashCD(DateTime currTime)
        {
            if (currTime < m_nextMiningBalanceTimeRefreshTime)
            {
                return false;
            }
            m_nextMiningBalanceTimeRefreshTime = currTime.AddSeconds(MiningBalanceTimeRefreshCDSeconds);
            return true;
        }

        #endregion

        #region Guild messages

        public void OnGuildSelfInfoNtf(GuildSelfInfoNtf ntf)
        {
            if (ntf.BasicInfo == null)
            {
                return;
            }
            GuildBasicInfo basicInfo = CommonLogicUtil.Convert2GuildBasicInfo(ntf.BasicInfo);
            m_guildPlayerDC.UpdateGuildBasicInfo(basicInfo);
            if (basicInfo.m_guildId == 0)
            {
                ClearSelfGuild();
            }
            else
            {
                BindGuildDC();
            }
        }

        public void OnPlayerGuildInfoInitAck(PlayerGuildInfoInitAck ack)
        {
            if (ack.Result != 0)
            {
                return;
            }
            BindGuildDC();
            if (ack.DynamicInfo != null)
            {
                UpdateGuildDynamicInfo(CommonLogicUtil.Convert2GuildDynamicInfo(ack.DynamicInfo));
            }
            if (ack.SelfDynamicInfo != null)
            {
                UpdateSelfMemberDynamicInfo(CommonLogicUtil.Convert2GuildMemberDynamicInfo(ack.SelfDynamicInfo));
            }
            if (ack.SelfFleetInfo != null)
            {
                List<GuildFleetMemberDynamicInfo> dynamicInfoList;
                GuildFleetInfo fleetInfo = CommonLogicUtil.Convert2GuildFleetInfo(ack.SelfFleetInfo, out dynamicInfoList);
                InitGuildFleetDS(fleetInfo.m_fleetInstanceId, ack.SelfFleetInfo.BasicInfoVersion, ack.SelfFleetInfo.MemberListVersion, fleetInfo, dynamicInfoList);
            }
        }

        public void OnGuildSearch4JoinAck(GuildSearch4JoinAck ack)
        {
            m_searchGuildList.Clear();
            m_searchGuildList.AddRange(ack.GuildList);
            m_selfApplyGuildIdList.Clear();
            m_selfApplyGuildIdList.AddRange(ack.SelfApplyList);

            // The found guilds also refresh the simple info cache the other guild views read.
            var simpleInfoList = new List<GuildSimplestInfo>();
            foreach (ProGuildSimplestInfo proInfo in ack.GuildList)
            {
                simpleInfoList.Add(CommonLogicUtil.Convert2GuildSimplestInfo(proInfo));
            }
            UpdateGuildSimpleInfoCache(simpleInfoList);
        }

        public void OnGuildJoinNtf(GuildJoinNtf ntf)
        {
            if (ntf.BasicInfo == null)
            {
                return;
            }
            OnEnterGuild(CommonLogicUtil.Convert2GuildBasicInfo(ntf.BasicInfo));
        }

        public void OnGuildCreateAck(GuildCreateAck ack)
        {
            if (ack.GuildInfo == null || ack.GuildInfo.BasicInfo == null)
            {
                return;
            }
            OnEnterGuild(CommonLogicUtil.Convert2GuildBasicInfo(ack.GuildInfo.BasicInfo));
        }

        public void OnSelfLeaveGuild(string gameUserId)
        {
            RemoveGuildMember(gameUserId);
            m_guildPlayerDC.UpdateGuildBasicInfo(new GuildBasicInfo());
            ClearSelfGuild();
        }

        public void OnGuildMemberListInfoAck(GuildMemberListInfoAck ack)
        {
            if (ack.Result != 0 || m_guildDC == null)
            {
                return;
            }
            GuildMemberListInfo memberListInfo = m_guildDC.GetMemberListInfo();
            if (memberListInfo == null)
            {
                return;
            }
            foreach (ProGuildMemberInfo proMember in ack.MemberList)
            {
                GuildMemberInfo member = CommonLogicUtil.Convert2GuildMemberInfo(proMember);
                GuildMemberInfo cached = m_guildDC.GetMemberInfo(member.m_basicInfo.m_gameUserId);
                if (cached != null)
                {
                    memberListInfo.m_members.Remove(cached);
                }
                m_guildDC.AddMember(member);
            }
            memberListInfo.m_basicVersion = (ushort)ack.BasicVersion;
            memberListInfo.m_dynamicVersion = (ushort)ack.DynamicVersion;
            memberListInfo.m_runtimeVersion = (ushort)ack.RuntimeVersion;
        }

        /// <summary>
        /// The panel of the player's own guild: everything goes to the guild's own data.
        /// </summary>
        public void OnGuildMainPanelInfoAck(GuildBasicInfo basicInfo, GuildSimpleRuntimeInfo simpleRuntimeInfo, GuildDynamicInfo dynamicInfo, int messageBoardVersion, List<GuildMomentsInfo> momentsBriefList, int momentsBriefInfoVersion)
        {
            if (basicInfo != null)
            {
                m_guildPlayerDC.UpdateGuildBasicInfo(basicInfo);
            }
            BindGuildDC();
            if (m_guildDC == null)
            {
                return;
            }
            if (simpleRuntimeInfo != null)
            {
                m_guildDC.UpdateGuildSimpleRuntimeInfo(simpleRuntimeInfo);
            }
            UpdateGuildDynamicInfo(dynamicInfo);
            m_guildDC.UpdateGuildMessageVersion((uint)messageBoardVersion);
            m_guildDC.UpdateGuildMomentsBriefInfoList(momentsBriefList, (uint)momentsBriefInfoVersion);
        }

        /// <summary>
        /// Another guild's panel is only cached, for OtherGuildMainPanelInfoCacheSeconds.
        /// </summary>
        public void OnTargetGuildMainPanelInfoAck(GuildBasicInfo basicInfo, GuildSimpleRuntimeInfo simpleRuntimeInfo, GuildDynamicInfo dynamicInfo, List<GuildMomentsInfo> momentsBriefList)
        {
            if (basicInfo == null)
            {
                return;
            }
            OtherGuildMainPanelInfo panelInfo;
            if (!m_guildId2GuildMainPanelInfoDic.TryGetValue(basicInfo.m_guildId, out panelInfo))
            {
                panelInfo = new OtherGuildMainPanelInfo();
                m_guildId2GuildMainPanelInfoDic.Add(basicInfo.m_guildId, panelInfo);
            }
            panelInfo.m_basicInfo = basicInfo;
            panelInfo.m_simpleRuntimeInfo = simpleRuntimeInfo;
            panelInfo.m_dynamicInfo = dynamicInfo;
            panelInfo.m_momentsBriefInfoList.Clear();
            if (momentsBriefList != null)
            {
                panelInfo.m_momentsBriefInfoList.AddRange(momentsBriefList);
            }
            panelInfo.m_nextUpdateTime = m_playerCtx.GetCurrServerTime().AddSeconds(OtherGuildMainPanelInfoCacheSeconds);
        }

        public void OnGuildChangeNameAndCodeNtf(string name, string code)
        {
            m_guildPlayerDC.UpdateName(name);
            m_guildPlayerDC.UpdateCodeName(code);
            if (m_guildDC != null)
            {
                m_guildDC.UpdateName(name);
                m_guildDC.UpdateCodeName(code);
            }
        }

        public void OnGuildLogoInfoNtf(GuildLogoInfo logo)
        {
            m_guildPlayerDC.UpdateGuildLogoInfo(logo);
            if (m_guildDC != null)
            {
                m_guildDC.UpdateGuildLogoInfo(logo);
            }
        }

        public void OnGuildChangeBasicInfoNtf(GuildAllianceLanguageType languageType, string manifesto, string announcement, GuildJoinPolicy joinPolicy)
        {
            GuildBasicInfo basicInfo = m_guildPlayerDC.GetGuildBasicInfo();
            if (basicInfo != null)
            {
                basicInfo.m_languageType = languageType;
                basicInfo.m_joinPllicy = joinPolicy;
                basicInfo.m_manifesto = manifesto;
                basicInfo.m_announcement = announcement;
            }
            if (m_guildDC != null)
            {
                GuildBasicInfo dcBasicInfo = m_guildDC.GetGuildBasicInfo();
                m_guildDC.UpdateGuildBasicInfo(languageType, joinPolicy);
                m_guildDC.UpdateGuildBasicInfo(manifesto, announcement, dcBasicInfo == null ? null : dcBasicInfo.m_walletAnnouncement);
            }
        }

        /// <summary>
        /// The request carries no location: the base becomes the station the player is docked in.
        /// </summary>
        public void OnGuildBaseSolarSystemSetAck()
        {
            ICharacterDataContainer characterDC = m_playerCtx.GetCharacterDC();
            int solarSystemId = characterDC.GetSolarSystemId();
            int stationId = characterDC.GetSpaceStationId();
            m_guildPlayerDC.UpdateGuildBasicInfo(solarSystemId, stationId);
            if (m_guildDC != null)
            {
                m_guildDC.UpdateGuildBasicInfo(solarSystemId, stationId);
            }
        }

        /// <summary>
        /// dismissEndTimeTicks of DateTime.MinValue.Ticks cancels a pending dismissal.
        /// </summary>
        public void OnSetDismissEndTime(long dismissEndTimeTicks)
        {
            DateTime dismissEndTime = new DateTime(dismissEndTimeTicks);
            GuildBasicInfo basicInfo = m_guildPlayerDC.GetGuildBasicInfo();
            if (basicInfo != null)
            {
                basicInfo.m_dismissEndTime = dismissEndTime;
            }
            if (m_guildDC != null)
            {
                m_guildDC.UpdateGuildBasicInfo(dismissEndTime);
            }
        }

        public void OnGuildLeaderTransferAbortAck(GuildLeaderTransferAbortAck ack)
        {
            GuildBasicInfo basicInfo = m_guildPlayerDC.GetGuildBasicInfo();
            if (basicInfo != null)
            {
                basicInfo.m_leaderTransferEndTime = DateTime.MinValue;
                basicInfo.m_leaderTransferTargetUserId = null;
            }
            if (m_guildDC != null)
            {
                m_guildDC.UpdateGuildLeaderTransferEndTime(DateTime.MinValue, null);
            }
        }

        /// <summary>
        /// The server tells the player their own jobs after a change.
        /// </summary>
        public void OnGuildMemberJobUpdateNtf(GuildMemberJobUpdateNtf ntf)
        {
            var jobs = new List<GuildJobType>();
            foreach (int job in ntf.Jobs)
            {
                jobs.Add((GuildJobType)job);
            }
            m_guildPlayerDC.UpdateSelfMemberJob(jobs);
        }

        /// <summary>
        /// Confirms a job appointed to or taken from one member.
        /// </summary>
        public void OnGuildMemberJobUpdateAck(GuildMemberJobUpdateAck ack)
        {
            if (m_guildDC == null)
            {
                return;
            }
            GuildMemberInfo member = m_guildDC.GetMemberInfo(ack.PlayerGameUserId);
            if (member == null)
            {
                return;
            }
            if ((GuildJobType)ack.Jobs == GuildJobType.GuildJobType_Leader && ack.IsAppoint)
            {
                // The leader's job is not given at once: a handover to the member starts and ends
                // after the config's waiting time (ConfigableConst 192, seconds).
                DateTime endTime = PlayerCtxClient.GetCurrServerTime().AddSeconds(ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.ConfigableConstId_GuildLeaderTransferWaitingTime).Value);
                GuildBasicInfo basicInfo = m_guildPlayerDC.GetGuildBasicInfo();
                if (basicInfo != null)
                {
                    basicInfo.m_leaderTransferEndTime = endTime;
                    basicInfo.m_leaderTransferTargetUserId = ack.PlayerGameUserId;
                }
                m_guildDC.UpdateGuildLeaderTransferEndTime(endTime, ack.PlayerGameUserId);
                return;
            }
            m_guildDC.UpdateMemberJobInfo(member, (GuildJobType)ack.Jobs, ack.IsAppoint);
        }

        /// <summary>
        /// An equal version means the cached list is current and the ack carries no list.
        /// </summary>
        public void OnGuildApplyForListAck(GuildJoinApplyListAck ack)
        {
            if (ack.Result != 0 || ack.Version == m_applyForListInfo.version)
            {
                return;
            }
            m_applyForListInfo.applyList.Clear();
            foreach (ProGuildJoinApplyViewInfo proInfo in ack.ApplyList)
            {
                m_applyForListInfo.applyList.Add(CommonLogicUtil.Convert2GuildJoinApplyViewInfo(proInfo));
            }
            m_applyForListInfo.version = ack.Version;
        }

        /// <summary>
        /// Logs come newest first. A new version means the cache is stale and starts over;
        /// otherwise the page is older logs and is appended.
        /// </summary>
        public void OnStaffingLogListAck(GuildStaffingLogListAck ack)
        {
            if (ack.Result != 0)
            {
                return;
            }
            GuildStaffingLogListInfo listInfo = m_staffingLogInfo.listInfo;
            if (listInfo.m_version != (ushort)ack.Version)
            {
                m_staffingLogInfo.Clear();
                listInfo.m_version = (ushort)ack.Version;
            }
            foreach (ProGuildStaffingLogInfo proLog in ack.LogList)
            {
                listInfo.m_logList.Add(CommonLogicUtil.Convert2GuildStaffingLogInfo(proLog));
            }
            m_staffingLogInfo.earliestLogTime = new DateTime(ack.EarliestLogTime);
        }

        #endregion

        #region Screens

        public GuildMemberInfo GetMemberInfo(string gameUserId)
        {
            if (m_guildDC == null)
            {
                return null;
            }
            return m_guildDC.GetMemberInfo(gameUserId);
        }

        public GuildMemberDynamicInfo GetSelfMemberDynamicInfo()
        {
            return m_guildPlayerDC.GetSelfMemberDynamicInfo();
        }

        /// <summary>
        /// False until the cooldown started by the last accepted post is over.
        /// </summary>
        public bool CanSendGuildMessage()
        {
            return DateTime.Now >= m_nextSendGuildMessageDateTime;
        }

        /// <summary>
        /// The own guild is always asked again: the request carries the cached versions, so the
        /// server sends only what changed. Another guild's panel is asked again once its cache
        /// time is over.
        /// </summary>
        public bool NeedUpdateGuildInfo(uint guildId)
        {
            if (guildId == GetGuildId())
            {
                return true;
            }
            OtherGuildMainPanelInfo panelInfo;
            if (!m_guildId2GuildMainPanelInfoDic.TryGetValue(guildId, out panelInfo))
            {
                return true;
            }
            return panelInfo.m_nextUpdateTime <= m_playerCtx.GetCurrServerTime();
        }

        /// <summary>
        /// The main panel of a guild: the own guild's from its data, another's from the panel
        /// cache. False (and nulls) when nothing is held for the guild.
        /// </summary>
        public bool GetGuildGeneralInfoByGuildId(uint guildId, out GuildBasicInfo basicInfo, out GuildSimpleRuntimeInfo simpleRuntimeInfo, out GuildDynamicInfo dynamicInfo, out List<GuildMomentsInfo> momentsBriefInfoList)
        {
            basicInfo = null;
            simpleRuntimeInfo = null;
            dynamicInfo = null;
            momentsBriefInfoList = null;
            if (guildId != 0 && guildId == GetGuildId())
            {
                basicInfo = m_guildPlayerDC.GetGuildBasicInfo();
                if (m_guildDC != null)
                {
                    simpleRuntimeInfo = m_guildDC.GetGuildSimpleRuntimeInfo();
                    dynamicInfo = m_guildDC.GetGuildDynamicInfo();
                    momentsBriefInfoList = m_guildDC.GetGuildMomentsBriefInfoList();
                }
                return true;
            }
            OtherGuildMainPanelInfo panelInfo;
            if (!m_guildId2GuildMainPanelInfoDic.TryGetValue(guildId, out panelInfo))
            {
                return false;
            }
            basicInfo = panelInfo.m_basicInfo;
            simpleRuntimeInfo = panelInfo.m_simpleRuntimeInfo;
            dynamicInfo = panelInfo.m_dynamicInfo;
            momentsBriefInfoList = panelInfo.m_momentsBriefInfoList;
            return true;
        }

        #endregion

        #region Battle reports

        /// <summary>
        /// Only a guild member may ask for the guild's battle reports.
        /// </summary>
        public bool CheckForGuildBattleSimpleReportReq(out int errCode)
        {
            if (GetGuildId() == 0)
            {
                errCode = -1800;
                return false;
            }
            errCode = 0;
            return true;
        }

        /// <summary>
        /// Ended battles join the completed list (oldest first, so its last entry is the newest
        /// the server has sent); the others replace the list of battles still going on.
        /// </summary>
        public void OnGuildBattleSimpleReportInfoAck(GuildBattleSimpleReportInfoAck ack)
        {
            if (ack.Result != 0)
            {
                return;
            }
            m_guildBattleProcessingSimpleReportInfos.Clear();
            foreach (ProGuildBattleSimpleReportInfo proInfo in ack.GuildBattleSimpleReportInfoList)
            {
                GuildBattleSimpleReportInfo info = CommonLogicUtil.Convert2GuildBattleSimpleReportInfo(proInfo);
                if (info.m_status == GuildBattleStatus.BattleEnd)
                {
                    m_guildBattleCompletedSimpleReportInfos.RemoveAll(item => item.m_guildBattleInstanceId == info.m_guildBattleInstanceId);
                    m_guildBattleCompletedSimpleReportInfos.Add(info);
                }
                else
                {
                    m_guildBattleProcessingSimpleReportInfos.Add(info);
                }
            }
            m_guildBattleCompletedSimpleReportInfos.Sort((lhs, rhs) => lhs.m_endTime.CompareTo(rhs.m_endTime));
            m_guildBattleProcessingSimpleReportInfos.Sort((lhs, rhs) => rhs.m_currStatusStartTime.CompareTo(lhs.m_currStatusStartTime));
        }

        /// <summary>
        /// The battles going on, latest started first, then the ended ones, newest first.
        /// </summary>
        public List<GuildBattleSimpleReportInfo> GetGuildBattleSimpleReportInfos()
        {
            var infos = new List<GuildBattleSimpleReportInfo>(m_guildBattleProcessingSimpleReportInfos);
            for (int i = m_guildBattleCompletedSimpleReportInfos.Count - 1; i >= 0; i--)
            {
                infos.Add(m_guildBattleCompletedSimpleReportInfos[i]);
            }
            return infos;
        }

        #endregion

        private void OnEnterGuild(GuildBasicInfo basicInfo)
        {
            m_guildPlayerDC.UpdateGuildBasicInfo(basicInfo);
            m_guildId2GuildMainPanelInfoDic.Remove(basicInfo.m_guildId);
            m_selfApplyGuildIdList.Clear();
            BindGuildDC();
        }

        private void BindGuildDC()
        {
            if (m_playerCtxClient == null || m_guildPlayerDC.GetGuildId() == 0)
            {
                return;
            }
            m_guildDC = m_playerCtxClient.GetGuildDC();
            // The guild's container reads the basic info the player's guild record holds.
            m_guildDC?.UpdateGuildBasicInfo(m_guildPlayerDC.GetGuildBasicInfo());
            if (m_guild == null && m_guildDC != null)
            {
                m_guild = new GuildClient(m_guildDC);
            }
            // The fleet DS starts empty; the login's guild info (OnPlayerGuildInfoInitAck) brings
            // the player's fleet, the fleet's join and detail acks fill it later.
            if (!IsGuildFleetDSInitialized())
            {
                InitGuildFleetDS(0, 0, 0, null, null);
            }
        }

        /// <summary>
        /// Forgets everything kept for the guild the player has left.
        /// </summary>
        private void ClearSelfGuild()
        {
            m_guild = null;
            m_guildDC = null;
            m_currGuildMessageVersion = 0;
            m_staffingLogInfo.Clear();
            m_staffingLogInfo.listInfo.m_version = 0;
            m_applyForListInfo.Clear();
            m_guildBattleCompletedSimpleReportInfos.Clear();
            m_guildBattleProcessingSimpleReportInfos.Clear();
            m_guildBattleReportInfoDict.Clear();
        }
    }
}

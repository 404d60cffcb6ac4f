/*
 * Owns one instance of each guild data section and forwards each request to the section that holds
 * that part of the guild's data. Teleport tunnel effects and the currently available tunnel list
 * are kept directly in the container's own fields, not in a section. The constructor creates every
 * section, and the store section must exist before it is handed to the flag ship hangar list.
 * Compensation calls fill in a missing close time or item time from Timer.m_currTime before
 * forwarding. The list-returning getters differ: some hand back the container's own list, others a
 * list built by a search.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The guild data container's sections and the interface members that hand each request
        /// on to the section holding that part of the guild's data.
        /// </summary>
        public partial class GuildDataContainer
        {
            /// <summary>
            /// Each section field is set in the constructor. Several can later be replaced through
            /// the DS properties below.
            /// </summary>
            private GuildBasicInfoDataSection m_dsBasicInfo;
            private GuildMemberListInfoDataSection m_dsMemberListInfo;
            private GuildDiplomacyInfoDataSection m_dsDiplomacyInfo;
            private GuildCurrencyInfoDataSection m_dsGuildCurrencyInfo;
            private GuildSolarSystemInfoListDataContainer m_dsGuildSolarSystemInfo;
            private GuildPurchaseInfoDataSection m_dsGuildPurchaseInfo;
            private GuildMiningDataSection m_dsGuildMiningDataSection;
            private GuildMomentsDataSection m_dsGuildMomentsDataSecrion;
            private GuildFlagShipOptLogDataSection m_dsGuildFlagShipOptLogDataSection;
            /// <summary>
            /// Has no setter. It must stay the same object the hangar list received in the
            /// constructor.
            /// </summary>
            private GuildItemStoreDataSection m_dsStore;
            private GuildCompensationListInfoDataSection m_dsGuildCompensationListInfo;
            private GuildBenefitsListDataSection m_dsGuildBenefitsList;
            private GuildProduceDataSection m_dsGuildProduce;
            private GuildFleetListDataSection m_dsGuildFleetListInfo;
            private DataSectionGuildFlagShipHangarListInfo m_dsGuildFlagShipHangarListInfo;
            private GuildDynamicInfoDataSection m_dsGuildDynamicInfo;
            private GuildAllianceInviteListDataSection m_dsAllianceInviteList;
            private GuildTradeDataSection m_dsGuildTrade;
            private DateSectionGuildAntiTeleportInfo m_dsAntiTeleportInfo;
            private GuildSimpleRuntimeInfo m_simpleRuntimeInfo;
            /// <summary>
            /// Both lost-report caches start empty in the constructor.
            /// </summary>
            private List<SovereignLostReport> m_sovereignLostReportCache;
            private Dictionary<ulong, BuildingLostReport> m_buildingLostReportCache;
            /// <summary>
            /// Readonly, so the list object is never swapped. Tunnels are added and removed in
            /// place.
            /// </summary>
            private readonly List<GuildTeleportTunnelEffectInfo> m_teleportTunnelEffectList;
            /// <summary>
            /// Not readonly, because UpdateCurrAvailableTeleportTunnelInfo replaces the whole list.
            /// </summary>
            private List<GuildTeleportTunnelEffectInfoClient> m_currAvailableTeleportTunnelList;

            /// <summary>
            /// Every section exists from the start, so the player context can load cached sections
            /// into them and Init can fill them without null checks.
            /// </summary>
            public GuildDataContainer()
            {
                m_dsBasicInfo = new GuildBasicInfoDataSection();
                m_dsMemberListInfo = new GuildMemberListInfoDataSection();
                m_dsDiplomacyInfo = new GuildDiplomacyInfoDataSection();
                m_dsGuildCurrencyInfo = new GuildCurrencyInfoDataSection();
                m_dsGuildSolarSystemInfo = new GuildSolarSystemInfoListDataContainer();
                m_dsGuildPurchaseInfo = new GuildPurchaseInfoDataSection();
                m_dsGuildMiningDataSection = new GuildMiningDataSection();
                m_dsGuildMomentsDataSecrion = new GuildMomentsDataSection();
                m_dsGuildFlagShipOptLogDataSection = new GuildFlagShipOptLogDataSection();
                // The store is created before the hangar list, because the hangar list's
                // Initialize is handed this object.
                m_dsStore = new GuildItemStoreDataSection();
                m_dsGuildCompensationListInfo = new GuildCompensationListInfoDataSection();
                m_dsGuildBenefitsList = new GuildBenefitsListDataSection();
                m_dsGuildProduce = new GuildProduceDataSection();
                m_dsGuildFleetListInfo = new GuildFleetListDataSection();
                // Initialize receives m_dsStore, which is already built above. Creating the store
                // after this point would hand it null.
                m_dsGuildFlagShipHangarListInfo = new DataSectionGuildFlagShipHangarListInfo();
                // The hangar list keeps the store section its flag ships' items lie in.
                m_dsGuildFlagShipHangarListInfo.Initialize(m_dsStore);
                m_dsGuildDynamicInfo = new GuildDynamicInfoDataSection();
                m_dsAllianceInviteList = new GuildAllianceInviteListDataSection();
                m_dsGuildTrade = new GuildTradeDataSection();
                m_dsAntiTeleportInfo = new DateSectionGuildAntiTeleportInfo();
                m_simpleRuntimeInfo = new GuildSimpleRuntimeInfo();
                m_sovereignLostReportCache = new List<SovereignLostReport>();
                m_buildingLostReportCache = new Dictionary<ulong, BuildingLostReport>();
                m_teleportTunnelEffectList = new List<GuildTeleportTunnelEffectInfo>();
                // Starts empty rather than null, and UpdateCurrAvailableTeleportTunnelInfo also
                // turns null into an empty list. Callers of the getter therefore always get a
                // list.
                m_currAvailableTeleportTunnelList = new List<GuildTeleportTunnelEffectInfoClient>();
            }

            /// <summary>
            /// The setters replace the section that every forwarding member below then calls
            /// without a null check, so a value set here must not be null.
            /// </summary>
            public GuildBasicInfoDataSection DSBasicInfo
            {
                get { return m_dsBasicInfo; }
                set { m_dsBasicInfo = value; }
            }

            public GuildMemberListInfoDataSection DSMemberListInfo
            {
                get { return m_dsMemberListInfo; }
                set { m_dsMemberListInfo = value; }
            }

            public GuildDiplomacyInfoDataSection DSDiplomacyInfo
            {
                get { return m_dsDiplomacyInfo; }
                set { m_dsDiplomacyInfo = value; }
            }

            public GuildCurrencyInfoDataSection DSGuildCurrencyInfo
            {
                get { return m_dsGuildCurrencyInfo; }
                set { m_dsGuildCurrencyInfo = value; }
            }

            public GuildSolarSystemInfoListDataContainer DSGuildSolarSystemInfo
            {
                get { return m_dsGuildSolarSystemInfo; }
                set { m_dsGuildSolarSystemInfo = value; }
            }

            public GuildPurchaseInfoDataSection DSGuildPurchaseInfo
            {
                get { return m_dsGuildPurchaseInfo; }
                set { m_dsGuildPurchaseInfo = value; }
            }

            public GuildMiningDataSection DSGuildMiningDataSection
            {
                get { return m_dsGuildMiningDataSection; }
                set { m_dsGuildMiningDataSection = value; }
            }

            public GuildMomentsDataSection DSGuildMomentsDataSecrion
            {
                get { return m_dsGuildMomentsDataSecrion; }
                set { m_dsGuildMomentsDataSecrion = value; }
            }

            public GuildFlagShipOptLogDataSection DSGuildFlagShipOptLogDataSection
            {
                get { return m_dsGuildFlagShipOptLogDataSection; }
                set { m_dsGuildFlagShipOptLogDataSection = value; }
            }

            /// <summary>
            /// Read-only, so the store stays the section the hangar list was initialized with.
            /// </summary>
            public GuildItemStoreDataSection DSStore
            {
                get { return m_dsStore; }
            }

            /// <summary>
            /// Read-only: the compensation section is changed only through the members in the
            /// compensation region.
            /// </summary>
            public GuildCompensationListInfoDataSection DSGuildCompensationListInfo
            {
                get { return m_dsGuildCompensationListInfo; }
            }

            #region basic info

            /// <summary>
            /// The result comes straight from the basic info section.
            /// </summary>
            public GuildBasicInfo GetGuildBasicInfo()
            {
                return m_dsBasicInfo.GetBasicInfo();
            }

            public uint GetGuildId()
            {
                return m_dsBasicInfo.GetGuildId();
            }

            /// <summary>
            /// Each UpdateGuildBasicInfo overload passes one group of fields to the basic info
            /// section, and the argument types select which. (language, policy) goes here, three
            /// strings set the manifesto, announcement and wallet announcement, and (int, int) sets
            /// base solar system and station.
            /// </summary>
            public void UpdateGuildBasicInfo(GuildAllianceLanguageType languageType, GuildJoinPolicy policy)
            {
                m_dsBasicInfo.UpdateGuildBasicInfo(languageType, policy);
            }

            /// <summary>
            /// Passes the reinforcement end hour and minute together. For example, (22, 30) hands
            /// 22 and 30 to the basic info section.
            /// </summary>
            public void UpdateGuildBattleSetting(int reinforcementEndHour, int reinforcementEndMinuts)
            {
                m_dsBasicInfo.UpdateGuildBattleSetting(reinforcementEndHour, reinforcementEndMinuts);
            }

            public void UpdateGuildBasicInfo(string guildManifesto, string announcement, string walletAnnouncement)
            {
                m_dsBasicInfo.UpdateGuildBasicInfo(guildManifesto, announcement, walletAnnouncement);
            }

            public void UpdateGuildBasicInfo(int baseSolarSystem, int baseStation)
            {
                m_dsBasicInfo.UpdateGuildBasicInfo(baseSolarSystem, baseStation);
            }

            /// <summary>
            /// The DateTime overload carries only the dismiss end time.
            /// </summary>
            public void UpdateGuildBasicInfo(DateTime dismissEndTime)
            {
                m_dsBasicInfo.UpdateGuildBasicInfo(dismissEndTime);
            }

            /// <summary>
            /// Id, name and logo are passed together, so the alliance fields change in one call.
            /// </summary>
            public void UpdateGuildBasicInfo(uint allianceId, string allianceName, AllianceLogoInfo allianceLogo)
            {
                m_dsBasicInfo.UpdateGuildBasicInfo(allianceId, allianceName, allianceLogo);
            }

            public GuildDynamicInfo GetGuildDynamicInfo()
            {
                // Reads the section's field directly, so the caller gets the object the section
                // holds, not a copy.
                return m_dsGuildDynamicInfo.m_dynamicInfo;
            }

            public void SetGuildDynamicInfo(GuildDynamicInfo info)
            {
                // Writes go through the section's own setter, unlike the direct field read above.
                m_dsGuildDynamicInfo.SetGuildDynamicInfo(info);
            }

            /// <summary>
            /// The version set through SetVersion (the container's own).
            /// </summary>
            public ushort GetVersion()
            {
                return Version;
            }

            #endregion

            #region members

            /// <summary>
            /// The member info and this week's information points are passed unchanged to the
            /// member list section.
            /// </summary>
            public void UpdateMemberDynamicInfo(GuildMemberInfo readOnlyInfo, long informationPointCurrWeek)
            {
                m_dsMemberListInfo.UpdateMemberDynamicInfo(readOnlyInfo, informationPointCurrWeek);
            }

            public void UpdateMemberGuildFleetId(GuildMemberInfo readOnlyInfo, ulong fleetId)
            {
                // Forwards to the member section's UpdateMemberFleetId with the fleet id.
                m_dsMemberListInfo.UpdateMemberFleetId(readOnlyInfo, fleetId);
            }

            #endregion

            #region production and solar systems

            /// <summary>
            /// A line whose factory was lost is gone with it.
            /// </summary>
            public void UpdateGuildProductionLineLost(ulong lineId)
            {
                m_dsGuildProduce.RemoveGuildProductionLine(lineId);
            }

            public void RemoveSolarSystemBuilding(int solarSystemId, ulong instanceId)
            {
                // A building is identified by its solar system id together with its instance id.
                m_dsGuildSolarSystemInfo.RemoveSolarSystemBuilding(solarSystemId, instanceId);
            }

            public void AddOccupiedSolarSystem(GuildSolarSystemInfo info)
            {
                // Forwards the whole solar system info to the solar system container.
                m_dsGuildSolarSystemInfo.AddOccupiedSolarSystem(info);
            }

            public void RemoveOccupiedSolarSystem(int solarSystemId)
            {
                // Removal needs only the solar system id.
                m_dsGuildSolarSystemInfo.RemoveOccupiedSolarSystem(solarSystemId);
            }

            #endregion

            #region purchase and trade

            public List<GuildPurchaseOrderInfo> GetGuildPurchaseOrderListInfo()
            {
                // Returns whatever list the purchase section returns.
                return m_dsGuildPurchaseInfo.GetGuildPurchaseOrderList();
            }

            public void AddGuildPurchaseOrder(GuildPurchaseOrderInfo info)
            {
                m_dsGuildPurchaseInfo.AddGuildPurchaseOrder(info);
            }

            public bool UpdateGuildPurchaseOrder(GuildPurchaseOrderInfo info)
            {
                // The bool from the purchase section is returned unchanged. The same holds for the
                // cancel and modify calls below.
                return m_dsGuildPurchaseInfo.UpdateGuildPurchaseOrder(info);
            }

            public bool CancelGuildPurchaseOrder(ulong orderInstanceId)
            {
                return m_dsGuildPurchaseInfo.CancelGuildPurchaseOrder(orderInstanceId);
            }

            public bool ModifyGuildPurchaseOrder(ulong instanceId, long itemCount, GuildPurchaseLogInfo log)
            {
                // The log entry goes to the section with the new item count for the order.
                return m_dsGuildPurchaseInfo.ModifyGuildPurchaseOrder(instanceId, itemCount, log);
            }

            public void AccomplishPartialGuildPurchaseOrder(ulong instanceId, long num, GuildPurchaseLogInfo log)
            {
                // Passes the partially completed count and its log entry. No result is returned to
                // the caller.
                m_dsGuildPurchaseInfo.AccomplishPartialGuildPurchaseOrder(instanceId, num, log);
            }

            public bool GetSingleOrderNums(ulong instanceId, ref long num)
            {
                // The ref parameter lets the purchase section write the order's count into the
                // caller's variable. The bool is passed back as the section returns it.
                return m_dsGuildPurchaseInfo.GetSingleOrderNums(instanceId, ref num);
            }

            public GuildPurchaseOrderInfo GetGuildPurchaseOrderByInstanceId(ulong orderInstanceId)
            {
                return m_dsGuildPurchaseInfo.GetGuildPurchaseOrderByInstanceId(orderInstanceId);
            }

            /// <summary>
            /// Every trade add and remove call below forwards a solar system id with one instance
            /// id and returns the trade section's bool unchanged.
            /// </summary>
            public bool GuildTradePurchaseOrderAdd(int solarSystemId, ulong purchaseInstanceId)
            {
                return m_dsGuildTrade.GuildTradePurchaseOrderAdd(solarSystemId, purchaseInstanceId);
            }

            public bool GuildTradePurchaseOrderRemove(int solarSystemId, ulong purchaseInstanceId)
            {
                return m_dsGuildTrade.GuildTradePurchaseOrderRemove(solarSystemId, purchaseInstanceId);
            }

            public bool GuildTradeTransportPlanAdd(int solarSystemId, ulong transportInstanceId)
            {
                return m_dsGuildTrade.GuildTradeTransportPlanAdd(solarSystemId, transportInstanceId);
            }

            public bool GuildTradeTransportPlanRemove(int solarSystemId, ulong transportInstanceId)
            {
                return m_dsGuildTrade.GuildTradeTransportPlanRemove(solarSystemId, transportInstanceId);
            }

            public GuildTradePortExtraInfo GetGuildTradePortExtraInfoBySolarSystemId(int solarSystemId)
            {
                // Lookup by solar system id is done by the trade section.
                return m_dsGuildTrade.GetGuildTradePortExtraInfoBySolarSystemId(solarSystemId);
            }

            public List<GuildTradePortExtraInfo> GetGuildTradePortExtraInfoList()
            {
                return m_dsGuildTrade.GetGuildTradePortExtraInfoList();
            }

            public void GuildTradePortExtraInfoUpdate(GuildTradePortExtraInfo guildTradePortExtraInfo)
            {
                m_dsGuildTrade.GuildTradePortExtraInfoUpdate(guildTradePortExtraInfo);
            }

            public void GuildTradePortExtraInfoListUpdate(List<GuildTradePortExtraInfo> guildTradePortExtraInfoList, ushort dataVersion)
            {
                // The list and its data version are handed over in one call, so the section
                // receives both together.
                m_dsGuildTrade.GuildTradePortExtraInfoListUpdate(guildTradePortExtraInfoList, dataVersion);
            }

            public ushort GetGuildTradePortDataVersion()
            {
                // Reads the version through the trade section's GetDataVersion.
                return m_dsGuildTrade.GetDataVersion();
            }

            #endregion

            #region fleets

            public GuildFleetListInfo GetGuildFleetlist()
            {
                // Returns the fleet list object the fleet section returns.
                return m_dsGuildFleetListInfo.GetGuildFleetlist();
            }

            public int GetGuildFleetCount()
            {
                // The count comes from the fleet section.
                return m_dsGuildFleetListInfo.GetGuildFleetCount();
            }

            public GuildFleetInfo GetGuildFleetById(ulong fleetInsId)
            {
                return m_dsGuildFleetListInfo.GetGuildFleetById(fleetInsId);
            }

            public void UpdateGuildSolarSystemVersionInfo(int solarSystemId, ushort dynamicDataVersion, ushort buildingDataVersion)
            {
                // Passes both version numbers of one solar system to the solar system container.
                m_dsGuildSolarSystemInfo.UpdateSolarSystemVersionInfo(solarSystemId, dynamicDataVersion, buildingDataVersion);
            }

            public void RefreshCompensationList(List<LossCompensation> compensations, int version)
            {
                // Forwards to the compensation section, which clears its list and stores the
                // version after refilling.
                m_dsGuildCompensationListInfo.RefreshCompensationList(compensations, version);
            }

            public void UpdateFleetVersionInfo(ulong fleetInsId, uint basicInfoVersion, uint memberListVersion)
            {
                // Passes a fleet's basic info and member list versions together.
                m_dsGuildFleetListInfo.UpdateFleetVersionInfo(fleetInsId, basicInfoVersion, memberListVersion);
            }

            /// <summary>
            /// The message board version is kept with the guild's basic info.
            /// </summary>
            public uint GetGuildMessageVersion()
            {
                // Read from the basic info section.
                return m_dsBasicInfo.GeteGuildMessgageVersion();
            }

            public void UpdateGuildMessageVersion(uint version)
            {
                m_dsBasicInfo.UpdateGuildMessgageVersion(version);
            }

            public bool GetGuildFleetDataVersion(ulong fleetInsId, out uint basicInfoVersion, out uint memberListVersion)
            {
                // The fleet section fills both out values. The bool it returns is passed back
                // unchanged.
                return m_dsGuildFleetListInfo.GetGuildFleetDataVersion(fleetInsId, out basicInfoVersion, out memberListVersion);
            }

            public GuildFleetMemberInfo GetGuildFleetMemberInfo(ulong fleetInsId, string gameUserId)
            {
                // A fleet member is found by fleet instance id together with the member's game
                // user id.
                return m_dsGuildFleetListInfo.GetGuildFleetMemberInfo(fleetInsId, gameUserId);
            }

            /// <summary>
            /// The sequence id comes from the fleet section.
            /// </summary>
            public int GetCurrGuildFleetSeqId()
            {
                return m_dsGuildFleetListInfo.GetCurrGuildFleetSeqId();
            }

            public void AddGuildFleetInfo(GuildFleetInfo fleetInfo)
            {
                // Forwards the whole fleet info to the fleet section.
                m_dsGuildFleetListInfo.AddGuildFleetInfo(fleetInfo);
            }

            public void RemoveGuildFleetInfo(ulong fleetInsId)
            {
                // Removal needs only the fleet instance id.
                m_dsGuildFleetListInfo.RemoveGuildFleetInfo(fleetInsId);
            }

            public void UpdateGuildFleetName(ulong fleetInsId, string newName)
            {
                m_dsGuildFleetListInfo.UpdateGuildFleetName(fleetInsId, newName);
            }

            public void UpdateGuildFleetBasicInfo(ulong fleetInsId, string fleetName, int formationConfId, bool allowToJoinFleetManual)
            {
                // Name, formation config id and manual join flag are forwarded in one call. The
                // two calls below each change just one of them.
                m_dsGuildFleetListInfo.UpdateGuildFleetBasicInfo(fleetInsId, fleetName, formationConfId, allowToJoinFleetManual);
            }

            public void UpdateGuildFleetFormation(ulong fleetInsId, int formationConfId)
            {
                m_dsGuildFleetListInfo.UpdateGuildFleetFormation(fleetInsId, formationConfId);
            }

            public void UpdateGuildFleetAllowToJoinFleetManual(ulong fleetInsId, bool allowToJoinFleetManual)
            {
                m_dsGuildFleetListInfo.UpdateGuildFleetAllowToJoinFleetManual(fleetInsId, allowToJoinFleetManual);
            }

            public void UpdateGuildFleetMemberInfo(ulong fleetInsId, GuildFleetMemberInfo memberInfo)
            {
                // Passes one member's info for the given fleet; the next method passes a whole
                // member list.
                m_dsGuildFleetListInfo.UpdateGuildFleetMemberInfo(fleetInsId, memberInfo);
            }

            public void UpdateGuildFleetMemberListInfo(ulong fleetInsId, List<GuildFleetMemberInfo> memberList)
            {
                m_dsGuildFleetListInfo.UpdateGuildFleetMemberListInfo(fleetInsId, memberList);
            }

            public void AddGuildFleetMemberPosition(ulong fleetInsId, string gameUserId, FleetPosition position)
            {
                // Adding, removing and clearing positions each name the fleet and the member's
                // game user id. Clearing takes no position.
                m_dsGuildFleetListInfo.AddGuildFleetMemberPosition(fleetInsId, gameUserId, position);
            }

            public void RemoveGuildFleetMemberPosition(ulong fleetInsId, string gameUserId, FleetPosition position)
            {
                m_dsGuildFleetListInfo.RemoveGuildFleetMemberPosition(fleetInsId, gameUserId, position);
            }

            public void ClearGuildFleetMemberPosition(ulong fleetInsId, string gameUserId)
            {
                m_dsGuildFleetListInfo.ClearGuildFleetMemberPosition(fleetInsId, gameUserId);
            }

            public void UpdateGuildFleetMemberNavigatorSubstituteSeq(ulong fleetInsId, string gameUserId, int seq)
            {
                // The navigator and fire controller substitute sequences are set through separate
                // calls with the same parameter shape.
                m_dsGuildFleetListInfo.UpdateGuildFleetMemberNavigatorSubstituteSeq(fleetInsId, gameUserId, seq);
            }

            public void UpdateGuildFleetMemberFireControllerSubstituteSeq(ulong fleetInsId, string gameUserId, int seq)
            {
                m_dsGuildFleetListInfo.UpdateGuildFleetMemberFireControllerSubstituteSeq(fleetInsId, gameUserId, seq);
            }

            public void AddGuildFleetMemberInfo(ulong fleetInsId, GuildFleetMemberInfo memberInfo)
            {
                // Adding takes the full member info; removing below needs only the game user id.
                m_dsGuildFleetListInfo.AddGuildFleetMemberInfo(fleetInsId, memberInfo);
            }

            public void RemoveGuildFleetMemberInfo(ulong fleetInsId, string gameUserId)
            {
                m_dsGuildFleetListInfo.RemoveGuildFleetMemberInfo(fleetInsId, gameUserId);
            }

            public void SetFormationActive(ulong fleetInsId, bool isActive)
            {
                // Forwards the formation's active flag for one fleet.
                m_dsGuildFleetListInfo.SetFormationActive(fleetInsId, isActive);
            }

            #endregion

            #region compensation

            public List<LossCompensation> GetCompensationList()
            {
                // The section builds a new list on each call, so changing the returned list does
                // not change the held compensations.
                return m_dsGuildCompensationListInfo.GetCompensationList();
            }

            /// <summary>
            /// Without a close time the compensation is closed at the current time.
            /// </summary>
            public void CloseCompensation(ulong instanceId, CompensationCloseReason reason, DateTime? closeTime = null)
            {
                // Timer.m_currTime is read at the moment of the call. CloseCompensation(id,
                // reason) therefore stamps the time of closing, not a time fixed when the code was
                // loaded.
                m_dsGuildCompensationListInfo.CloseCompensation(instanceId, reason, closeTime ?? Timer.m_currTime);
            }

            public void DoItemCompensation(ulong compensationId, int itemIndex, ItemCompensationDonatorType donatorType, string donatorName, ItemCompensationStatus itemCompensationStatus = ItemCompensationStatus.CompensationDone, DateTime? compensationTime = null)
            {
                // Calling DoItemCompensation(7, 0, type, name) marks item 0 of compensation 7 as
                // CompensationDone at the current timer time. An index outside the item list is
                // ignored by the section.
                m_dsGuildCompensationListInfo.DoItemCompensation(compensationId, itemIndex, donatorType, donatorName, itemCompensationStatus, compensationTime ?? Timer.m_currTime);
            }

            public void SetGuildAutoCompensation(bool autoCompensation)
            {
                // The flag is stored in the basic info section through its bool overload, not in
                // the compensation section.
                m_dsBasicInfo.UpdateGuildBasicInfo(autoCompensation);
            }

            public void UpdateCompensation(LossCompensation compensation)
            {
                // UpdateCompensation and AddCompensation both reach the same section method.
                // Adding a compensation whose id is already held replaces it instead of adding a
                // second entry.
                m_dsGuildCompensationListInfo.UpdateCompensation(compensation);
            }

            public void AddCompensation(LossCompensation c)
            {
                m_dsGuildCompensationListInfo.UpdateCompensation(c);
            }

            /// <summary>
            /// Sets what the member donated today; an unknown member is ignored.
            /// </summary>
            public void UpdateCompensationDonateToday(string playerUserId, int compensationDonateToday)
            {
                // The member is looked up by user id first, because the section's update takes the
                // member info object.
                GuildMemberInfo member = m_dsMemberListInfo.GetMemberInfo(playerUserId);
                if (member == null)
                {
                    return;
                }
                m_dsMemberListInfo.UpdateMemberDynamicInfoCompensationDonateToday(member, compensationDonateToday);
            }

            public int GetCompensationListVersion()
            {
                // Read from the compensation section; it is 0 until a list or version has been
                // set.
                return m_dsGuildCompensationListInfo.GetListVersion();
            }

            #endregion

            #region mining, moments, benefits, alliance invites

            public int GetMiningBalanceTimeHour()
            {
                // The hour and minute are read through separate calls to the mining section.
                return m_dsGuildMiningDataSection.GetMiningBalanceTimeHour();
            }

            public int GetMiningBalanceTimeMinute()
            {
                return m_dsGuildMiningDataSection.GetMiningBalanceTimeMinute();
            }

            public void ModifyMiningBalanceSetting(int balanceHour, int balanceMinute)
            {
                // Both values are written together through a single call to the mining section.
                m_dsGuildMiningDataSection.ModifyMiningBalanceSetting(balanceHour, balanceMinute);
            }

            public List<GuildMomentsInfo> GetGuildMomentsInfoList()
            {
                // The full and the brief moments lists are read through separate section methods.
                return m_dsGuildMomentsDataSecrion.GetGuildMomentsInfoList();
            }

            public List<GuildMomentsInfo> GetGuildMomentsBriefInfoList()
            {
                return m_dsGuildMomentsDataSecrion.GetGuildMomentsBriefInfoList();
            }

            public void UpdateGuildMomentsInfoList(List<GuildMomentsInfo> momentsInfoList, bool isOlder)
            {
                // isOlder is passed through to the section with the list.
                m_dsGuildMomentsDataSecrion.UpdateGuildMomentsInfoList(momentsInfoList, isOlder);
            }

            public void UpdateGuildMomentsBriefInfoList(List<GuildMomentsInfo> momentsBriefInfoList, uint momentsBriefInfoVersion)
            {
                // The brief list is stored with its own version number.
                m_dsGuildMomentsDataSecrion.UpdateGuildMomentsBriefInfoList(momentsBriefInfoList, momentsBriefInfoVersion);
            }

            public GuildBenefitsInfoBase GetBenefits(ulong instanceId)
            {
                // Lookup by instance id is done by the benefits section.
                return m_dsGuildBenefitsList.GetBenefits(instanceId);
            }

            public List<GuildBenefitsInfoBase> GetAllBenefitsList()
            {
                return m_dsGuildBenefitsList.GetBenefitsList();
            }

            public void AddUserToBenefitsReceivedList(string gameUserId, ulong benefitsInstanceId)
            {
                // Records the user against one benefits instance.
                m_dsGuildBenefitsList.AddUserToReceivedList(gameUserId, benefitsInstanceId);
            }

            public int GetBenefitsListVersion()
            {
                // The version comes from the benefits section.
                return m_dsGuildBenefitsList.GetListVersion();
            }

            public void AddBenefits(GuildBenefitsInfoBase benefits)
            {
                m_dsGuildBenefitsList.AddBenefits(benefits);
            }

            public void RemoveBenefits(ulong instanceId)
            {
                m_dsGuildBenefitsList.RemoveBenefits(instanceId);
            }

            public void RefreshBenefitsList(List<GuildBenefitsInfoBase> benefitsList, int listVersion)
            {
                // The list is replaced first and the version set after. A reader between the two
                // calls would see the new list with the old version.
                m_dsGuildBenefitsList.Init(benefitsList);
                m_dsGuildBenefitsList.SetListVersion(listVersion);
            }

            public void RemoveAllianceInvite(ulong instanceId)
            {
                // Removal by instance id is done by the invite section.
                m_dsAllianceInviteList.RemoveInvite(instanceId);
            }

            public void AddAllianceInvite(GuildAllianceInviteInfo invite)
            {
                m_dsAllianceInviteList.AddInvite(invite);
            }

            public List<GuildAllianceInviteInfo> GetAllianceInviteList()
            {
                return m_dsAllianceInviteList.GetInviteList();
            }

            public GuildAllianceInviteInfo GetAllianceInvite(ulong instanceId)
            {
                // Searches the list the invite section returns and gives the first invite with
                // that id, or null when none matches.
                return m_dsAllianceInviteList.GetInviteList().Find(invite => invite.m_instanceId == instanceId);
            }

            public void RefreshAllianceInviteList(List<GuildAllianceInviteInfo> inviteList)
            {
                // A null list becomes an empty one, so the section is always initialized with a
                // list.
                m_dsAllianceInviteList.Init(inviteList ?? new List<GuildAllianceInviteInfo>());
            }

            #endregion

            #region flagship hangars and their log

            public bool AddNewFlagShipHangarInfo(GuildFlagShipHangarBasicInfo basicInfo)
            {
                // The bool from the hangar list is passed back unchanged.
                return m_dsGuildFlagShipHangarListInfo.AddNewFlagShipHangarInfo(basicInfo);
            }

            public IGuildFlagShipHangarDataContainer GetFlagShipHangarDSByInsId(ulong instanceId)
            {
                // Returns the hangar's data container as the interface type. Lookup is by instance
                // id here and by solar system id below.
                return m_dsGuildFlagShipHangarListInfo.GetFlagShipHangarDSByInsId(instanceId);
            }

            public IGuildFlagShipHangarDataContainer GetFlagShipHangarDSBySolarSystemId(int solarSystemId)
            {
                return m_dsGuildFlagShipHangarListInfo.GetFlagShipHangarDSBySolarSystemId(solarSystemId);
            }

            public List<IGuildFlagShipHangarDataContainer> GetAllFlagShipHangarDS()
            {
                // Returns the list the hangar list section gives.
                return m_dsGuildFlagShipHangarListInfo.GetAllFlagShipHangarDS();
            }

            public bool AddGuildFlagShipHangarInfo(GuildFlagShipHangarDetailInfo info)
            {
                // Adds from the detail info, not the basic info taken by AddNewFlagShipHangarInfo.
                // Both return the section's bool.
                return m_dsGuildFlagShipHangarListInfo.AddGuildFlagShipHangarInfo(info);
            }

            public List<GuildFlagShipOptLogInfo> GetFlagShipOptLogInfoList()
            {
                // The log list comes from the flag ship log section.
                return m_dsGuildFlagShipOptLogDataSection.GetFlagShipOptLogInfoList();
            }

            public void UpdateGuildFlagShipOptLogInfoList(List<GuildFlagShipOptLogInfo> logInfoList)
            {
                // Forwards the whole log list to the section.
                m_dsGuildFlagShipOptLogDataSection.UpdateGuildFlagShipOptLogInfoList(logInfoList);
            }

            #endregion

            #region anti teleport and teleport tunnels

            public void AddGuildAntiTeleportEffect(GuildAntiTeleportEffectInfo info)
            {
                // Anti-teleport effects live in their own section, unlike teleport tunnels, which
                // this container holds itself.
                m_dsAntiTeleportInfo.AddGuildAntiTeleportEffect(info);
            }

            public GuildAntiTeleportEffectInfo GetGuildAntiTeleportEffectBySolarSystemId(int destSolarSystemId)
            {
                // Lookup is by destination solar system id here and by instance id below.
                return m_dsAntiTeleportInfo.GetGuildAntiTeleportEffectBySolarSystemId(destSolarSystemId);
            }

            public List<GuildAntiTeleportEffectInfo> GetAllGuildAntiTeleportEffectList()
            {
                return m_dsAntiTeleportInfo.GetAllGuildAntiTeleportEffectList();
            }

            public GuildAntiTeleportEffectInfo GetGuildAntiTeleportEffectById(ulong instanceId)
            {
                return m_dsAntiTeleportInfo.GetGuildAntiTeleportEffectById(instanceId);
            }

            public void RemoveGuildAntiTeleportEffect(ulong instanceId)
            {
                m_dsAntiTeleportInfo.RemoveGuildAntiTeleportEffect(instanceId);
            }

            public bool UpdateGuildAntiTeleportTimeInfo(ulong instanceId, DateTime effectStartTime, DateTime effectEndTime, DateTime cdEndTime)
            {
                // The effect start, effect end and cooldown end times are passed together. The
                // section's bool is returned.
                return m_dsAntiTeleportInfo.UpdateGuildAntiTeleportTimeInfo(instanceId, effectStartTime, effectEndTime, cdEndTime);
            }

            public int GetAntiTeleportEffectInfoVersion()
            {
                // The version comes from the anti-teleport section.
                return m_dsAntiTeleportInfo.GetAntiTeleportEffectInfoVersion();
            }

            public void UpdateGuildAntiTeleportInfoList(List<GuildAntiTeleportEffectInfo> list, int dataVersion)
            {
                // The list and its version are handed over in one call.
                m_dsAntiTeleportInfo.UpdateGuildAntiTeleportInfoList(list, dataVersion);
            }

            /// <summary>
            /// Sets the distance of each tunnel named in the dictionary; tunnels not named keep
            /// theirs.
            /// </summary>
            public void InitAllTeleportDistanceData(Dictionary<ulong, float> teleportDistanceDict)
            {
                // A null dictionary changes nothing.
                if (teleportDistanceDict == null)
                {
                    return;
                }
                foreach (KeyValuePair<ulong, float> pair in teleportDistanceDict)
                {
                    // Ids with no tunnel make the update return false, and that result is ignored.
                    // For example, {5: 100, 8: 40} with only tunnel 5 held sets tunnel 5 to 100
                    // and skips 8.
                    UpdateGuildTeleportTunnelTeleportDistance(pair.Key, pair.Value);
                }
            }

            public List<GuildTeleportTunnelEffectInfo> GetAllGuildTeleportTunnelEffectList()
            {
                // Returns the container's own list, not a copy, so changes by the caller change
                // the held tunnels.
                return m_teleportTunnelEffectList;
            }

            public List<GuildTeleportTunnelEffectInfo> GetGuildTeleportTunnelEffectBySolarSystemId(int destSolarSystemId)
            {
                // FindAll builds a new list, empty when no tunnel targets that solar system;
                // several tunnels can share one.
                return m_teleportTunnelEffectList.FindAll(effect => effect.m_solarSystemId == destSolarSystemId);
            }

            public GuildTeleportTunnelEffectInfo GetGuildTeleportTunnelEffect(ulong instanceId)
            {
                // Returns the first tunnel with that id, or null.
                return m_teleportTunnelEffectList.Find(effect => effect.m_instanceId == instanceId);
            }

            public void RemoveGuildTeleportTunnelEffect(ulong instanceId)
            {
                // RemoveAll drops every entry with the id and does nothing when none exists.
                m_teleportTunnelEffectList.RemoveAll(effect => effect.m_instanceId == instanceId);
            }

            /// <summary>
            /// A tunnel already held under the same instance id is replaced.
            /// </summary>
            public void AddGuildTeleportTunnelEffect(GuildTeleportTunnelEffectInfo info)
            {
                if (info == null)
                {
                    return;
                }
                // Removing before adding keeps at most one entry per id. A replaced tunnel moves
                // to the end of the list.
                RemoveGuildTeleportTunnelEffect(info.m_instanceId);
                m_teleportTunnelEffectList.Add(info);
            }

            public bool UpdateGuildTeleportTunnelTeleportDistance(ulong instanceId, float distance)
            {
                GuildTeleportTunnelEffectInfo effect = GetGuildTeleportTunnelEffect(instanceId);
                if (effect == null)
                {
                    return false;
                }
                // Changes the held object in place, so any reference to it from the tunnel list
                // getters sees the new distance.
                effect.m_teleportDistance = distance;
                return true;
            }

            public void UpdateCurrAvailableTeleportTunnelInfo(List<GuildTeleportTunnelEffectInfoClient> list)
            {
                // Takes the given list itself, not a copy, and uses an empty list for null.
                m_currAvailableTeleportTunnelList = list ?? new List<GuildTeleportTunnelEffectInfoClient>();
            }

            public List<GuildTeleportTunnelEffectInfoClient> GetCurrAvailableTeleportTunnelInfo()
            {
                // Returns the held list itself, never null.
                return m_currAvailableTeleportTunnelList;
            }

            #endregion
        }
    }
}

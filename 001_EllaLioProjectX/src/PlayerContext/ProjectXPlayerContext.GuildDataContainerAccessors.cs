/*
 * Gives the nested guild data container one flat set of calls over several per-topic sections:
 * basic info, member list, diplomacy, item store, currency, production lines and solar systems.
 * Most methods forward straight to one of these sections. The container itself keeps the simple
 * runtime info and two caches of lost reports, one for sovereignty and one for buildings. Init
 * builds or resets that state, including a new production section and new empty caches, so it has
 * to run before the production and lost-report methods are used. Calling Init again discards the
 * production lines and all cached reports.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        public partial class GuildDataContainer : DataSection, IGuildDataContainerClient, IGuildDataContainerBase, IGuildDataContainerProductionClient, IGuildLostReportDataContainerClient, IGuildBenefitsDataContainerClient, IGuildMomentsDataContainerClient, IGuildAllianceInviteDataContainerClient, IGuildTradeDataContainerClient, IGuildFlagShipHangarListDataContainerClient, IGuildAntiTeleportInfoDataContainerClient, IGuildAllianceTeleportTunnelInfoDataContainerClient, IGuildFlagShipOptLogDataContainerClient, IGuildBasicDataContainer, IGuildSimpleRuntimeInfoDataContainer, IGuildMemberListDataContainer, IDiplomacyDataContainer, IGuildItemStoreDataContainer, IGuildLostReportDataContainer, IGuildCurrencyDataContainer, IGuildProductionDataContainer, IGuildSolarSystemCtxDataContainer, IGuildPurchaseDataContainer, IGuildFleetDataContainer, IGuildCompensationContainer, IGuildMiningDataContainer, IGuildBenefitsDataContainer, IGuildMomentsDataContainer, IGuildAllianceInviteDataContainer, IGuildTradeDataContainerBase, IGuildFlagShipHangarListDataContainer, IGuildDynamicDataContainer, IGuildAntiTeleportInfoDataContainer, IGuildTeleportTunnelInfoDataContainer, IGuildFlagShipOptLogDataContainer
        {
            /// <summary>
            /// Forwards the transfer end time and the target user id together, so the basic-info
            /// section gets both parts of a pending leader transfer in one call.
            /// </summary>
            public void UpdateGuildLeaderTransferEndTime(DateTime leaderTransferEndTime, string transferTargetUserId)
            {
                m_dsBasicInfo.UpdateGuildLeaderTransferEndTime(leaderTransferEndTime, transferTargetUserId);
            }

            public void UpdateGuildLeader(string leaderUserId)
            {
                m_dsBasicInfo.UpdateGuildLeader(leaderUserId);
            }
            
            public void UpdateName(string name)
            {
                m_dsBasicInfo.UpdateName(name);
            }

            public void UpdateCodeName(string codeName)
            {
                m_dsBasicInfo.UpdateCodeName(codeName);
            }

            public void UpdateGuildLogoInfo(GuildLogoInfo logo)
            {
                m_dsBasicInfo.UpdateGuildLogoInfo(logo);
            }

            /// <summary>
            /// Returns the container's own object, not a copy. Callers that keep this reference see
            /// later field updates from UpdateGuildSimpleRuntimeInfo, but they do not see an object
            /// swapped in by Init.
            /// </summary>
            public GuildSimpleRuntimeInfo GetGuildSimpleRuntimeInfo()
            {
                return m_simpleRuntimeInfo;
            }

            /// <summary>
            /// A null argument is ignored and the current values stay unchanged.
            /// </summary>
            public void UpdateGuildSimpleRuntimeInfo(GuildSimpleRuntimeInfo info)
            {
                if (info == null)
                {
                    return;
                }
                // Copies the four counters and the version into the existing object instead of
                // replacing it. References handed out earlier by GetGuildSimpleRuntimeInfo
                // therefore stay valid and show the new values.
                m_simpleRuntimeInfo.m_memberCount = info.m_memberCount;
                m_simpleRuntimeInfo.m_onlineMemberCount = info.m_onlineMemberCount;
                m_simpleRuntimeInfo.m_occupySolorSystemCount = info.m_occupySolorSystemCount;
                m_simpleRuntimeInfo.m_version = info.m_version;
            }

            /// <summary>
            /// The member-list section builds the result. Whether it returns its live data or a
            /// copy is decided there.
            /// </summary>
            public GuildMemberListInfo GetMemberListInfo()
            {
                return m_dsMemberListInfo.GetMemberListInfo();
            }

            public void RemoveMember(string gameUserId, DateTime reJoinCDEndTime)
            {
                m_dsMemberListInfo.RemoveMember(gameUserId, reJoinCDEndTime);
            }

            public void AddMember(GuildMemberInfo info)
            {
                m_dsMemberListInfo.AddMember(info);
            }

            public GuildMemberInfo GetMemberInfo(string gameUserId)
            {
                return m_dsMemberListInfo.GetMemberInfo(gameUserId);
            }

            /// <summary>
            /// Each member update passes the member record together with the new values to the
            /// member-list section. That section decides how the record is located and changed.
            /// </summary>
            public void UpdateMemberBasicInfo(GuildMemberInfo readOnlyInfo, GuildMemberBasicInfo basicInfo)
            {
                m_dsMemberListInfo.UpdateMemberBasicInfo(readOnlyInfo, basicInfo);
            }

            public void UpdateMemberJobInfo(GuildMemberInfo readOnlyInfo, GuildJobType job, bool isAppoint)
            {
                m_dsMemberListInfo.UpdateMemberJobInfo(readOnlyInfo, job, isAppoint);
            }

            /// <summary>
            /// One overload takes separate contribution and donation values, and the next takes a
            /// complete dynamic-info object. Both are forwarded unchanged.
            /// </summary>
            public void UpdateMemberDynamicInfo(GuildMemberInfo readOnlyInfo, long contribute, long donateValue, long contirbuteCurrWeek)
            {
                m_dsMemberListInfo.UpdateMemberDynamicInfo(readOnlyInfo, contribute, donateValue, contirbuteCurrWeek);
            }

            public void UpdateMemberDynamicInfo(GuildMemberInfo readOnlyInfo, GuildMemberDynamicInfo dynamicInfo)
            {
                m_dsMemberListInfo.UpdateMemberDynamicInfo(readOnlyInfo, dynamicInfo);
            }

            /// <summary>
            /// Passes the three member-list version numbers (basic, dynamic, runtime) through as
            /// they are. No version check happens at this level.
            /// </summary>
            public void UpdateMemberListVersionInfo(uint basicInfoVersion, uint dynamicVersion, uint runtimeVersion)
            {
                m_dsMemberListInfo.UpdateMemberListVersionInfo(basicInfoVersion, dynamicVersion, runtimeVersion);
            }

            public void UpdateMemberRuntimeInfo(GuildMemberInfo readOnlyInfo, GuildMemberRuntimeInfo runtimeInfo)
            {
                m_dsMemberListInfo.UpdateMemberRuntimeInfo(readOnlyInfo, runtimeInfo);
            }

            /// <summary>
            /// The twelve diplomacy add and remove calls cover friendly and enemy players, guilds
            /// and alliances. Players are keyed by game user id and guilds and alliances by numeric
            /// id. All of them forward to the diplomacy section.
            /// </summary>
            public void DiplomacyAddFriendlyPlayer(string playerGameUserId)
            {
                m_dsDiplomacyInfo.DiplomacyAddFriendlyPlayer(playerGameUserId);
            }

            public void DiplomacyAddFriendlyGuild(uint guildId)
            {
                m_dsDiplomacyInfo.DiplomacyAddFriendlyGuild(guildId);
            }

            public void DiplomacyAddFriendlyAllience(uint allienceId)
            {
                m_dsDiplomacyInfo.DiplomacyAddFriendlyAllience(allienceId);
            }

            public void DiplomacyAddEnemyPlayer(string playerGameUserId)
            {
                m_dsDiplomacyInfo.DiplomacyAddEnemyPlayer(playerGameUserId);
            }

            public void DiplomacyAddEnemyGuild(uint guildId)
            {
                m_dsDiplomacyInfo.DiplomacyAddEnemyGuild(guildId);
            }

            public void DiplomacyAddEnemyAllience(uint allienceId)
            {
                m_dsDiplomacyInfo.DiplomacyAddEnemyAllience(allienceId);
            }

            public void DiplomacyRemoveFriendlyPlayer(string playerGameUserId)
            {
                m_dsDiplomacyInfo.DiplomacyRemoveFriendlyPlayer(playerGameUserId);
            }

            public void DiplomacyRemoveFriendlyGuild(uint guildId)
            {
                m_dsDiplomacyInfo.DiplomacyRemoveFriendlyGuild(guildId);
            }

            public void DiplomacyRemoveFriendlyAllience(uint allienceId)
            {
                m_dsDiplomacyInfo.DiplomacyRemoveFriendlyAllience(allienceId);
            }

            public void DiplomacyRemoveEnemyPlayer(string playerGameUserId)
            {
                m_dsDiplomacyInfo.DiplomacyRemoveEnemyPlayer(playerGameUserId);
            }

            public void DiplomacyRemoveEnemyGuild(uint guildId)
            {
                m_dsDiplomacyInfo.DiplomacyRemoveEnemyGuild(guildId);
            }

            public void DiplomacyRemoveEnemyAllience(uint allienceId)
            {
                m_dsDiplomacyInfo.DiplomacyRemoveEnemyAllience(allienceId);
            }

            /// <summary>
            /// Reads the diplomacy state as the diplomacy section exposes it.
            /// </summary>
            public DiplomacyInfo GetDiplomacyInfo()
            {
                return m_dsDiplomacyInfo.GetDiplomacyInfo();
            }

            /// <summary>
            /// Each section whose argument is non-null is initialised from it. A null argument
            /// leaves that section as it was, so a partial refresh can pass null for parts it does
            /// not carry.
            /// </summary>
            public void Init(GuildBasicInfo basicInfo, GuildMemberListInfo memberListInfo, GuildSimpleRuntimeInfo simpleRuntimeInfo, DiplomacyInfo diplomacyInfo, GuildCurrencyInfo currencyInfo)
            {
                if (basicInfo != null)
                {
                    m_dsBasicInfo.Init(basicInfo);
                }

                if (memberListInfo != null)
                {
                    m_dsMemberListInfo.Init(memberListInfo);
                }                

                // Stores the given object by reference, unlike UpdateGuildSimpleRuntimeInfo, which
                // copies fields into the current object.
                if (simpleRuntimeInfo != null)
                {
                    m_simpleRuntimeInfo = simpleRuntimeInfo;
                }
                
               if (diplomacyInfo != null)
                {
                    m_dsDiplomacyInfo.Init(diplomacyInfo);
                }

               if (currencyInfo != null)
                {
                    m_dsGuildCurrencyInfo.Init(currencyInfo);
                }

               // The fleet section is created only once. Later Init calls keep the existing fleet
               // data.
               if(m_dsGuildFleetListInfo == null)
                {
                    m_dsGuildFleetListInfo = new GuildFleetListDataSection();
                }

               // The hangar list is given the item store section, so m_dsStore should already be
               // set when Init runs. If no hangar list exists, this step is skipped.
               if(m_dsGuildFlagShipHangarListInfo != null)
                {
                    m_dsGuildFlagShipHangarListInfo.Initialize(m_dsStore);
                }

                // The production section is always replaced. Any lines held before are dropped
                // until RefreshProductionLineList or AddGuildProductionLine fills it again.
                m_dsGuildProduce = new GuildProduceDataSection();

                // Both lost-report caches start empty on every Init. Earlier reports are
                // discarded.
                m_buildingLostReportCache = new Dictionary<ulong, BuildingLostReport>();
                m_sovereignLostReportCache = new List<SovereignLostReport>();
            }

            /// <summary>
            /// Reuses the basic section's Init for a full replacement of the basic info. A null
            /// argument changes nothing.
            /// </summary>
            public void UpdateGuildBasicInfo(GuildBasicInfo info)
            {
                if (info != null)
                {
                    m_dsBasicInfo.Init(info);
                }
            }

            /// <summary>
            /// The item store calls forward to m_dsStore, the same section that Init hands to the
            /// hangar list.
            /// </summary>
            public List<GuildStoreItemListInfo> GetGuildStoreItemInfoList()
            {
                return m_dsStore.GetGuildStoreItemInfoList();
            }

            public GuildStoreItemInfo GetGuildStoreItemInfoByIndex(int index)
            {
                return m_dsStore.GetGuildStoreItemInfoByIndex(index);
            }

            public GuildStoreItemInfo CreateEmptyGuildStoreItemInfo()
            {
                return m_dsStore.CreateEmptyGuildStoreItemInfo();
            }

            /// <summary>
            /// Three overloads update one slot by index: a full item with its delete state and
            /// flag, only the count, or only the delete state.
            /// </summary>
            public void UpdateGuildStoreItemInfo(int itemIndex, ItemInfo itemInfo, bool isDeleted, uint flag)
            {
                m_dsStore.UpdateGuildStoreItemInfo(itemIndex, itemInfo, isDeleted, flag);
            }

            public void UpdateGuildStoreItemInfo(int itemIndex, int count)
            {
                m_dsStore.UpdateGuildStoreItemInfo(itemIndex, count);
            }

            public void UpdateGuildStoreItemInfo(int itemIndex, bool isDeleted)
            {
                m_dsStore.UpdateGuildStoreItemInfo(itemIndex, isDeleted);
            }

            /// <summary>
            /// A null list is ignored, so the existing store contents stay as they are.
            /// </summary>
            public void UpdateGuildItemStoreInfo(List<GuildStoreItemListInfo> itemList)
            {
                if (itemList == null)
                {
                    return;
                }

                m_dsStore.UpdateGuildItemStoreInfo(itemList);
            }

            /// <summary>
            /// The currency getters and setters forward to the currency section. The three values
            /// are trade money, information points and tactical points, each held as an unsigned
            /// 64-bit number.
            /// </summary>
            public GuildCurrencyInfo GetCurrencyInfo()
            {
                return m_dsGuildCurrencyInfo.GetCurrencyInfo();
            }

            public ulong GetTradeMoney()
            {
                return m_dsGuildCurrencyInfo.GetTradeMoney();
            }

            public ulong GetInformationPoint()
            {
                return m_dsGuildCurrencyInfo.GetInformationPoint();
            }

            public ulong GetTacticalPoint()
            {
                return m_dsGuildCurrencyInfo.GetTacticalPoint();
            }

            public void UpdateTradeMoney(ulong tradeMoney)
            {
                m_dsGuildCurrencyInfo.UpdateTradeMoney(tradeMoney);
            }

            public void UpdateInformationPoint(ulong informationPoint)
            {
                m_dsGuildCurrencyInfo.UpdateInformationPoint(informationPoint);
            }

            public void UpdateTacticalPoint(ulong tacticalPoint)
            {
                m_dsGuildCurrencyInfo.UpdateTacticalPoint(tacticalPoint);
            }            

            /// <summary>
            /// Rebuilds the production section's lines from the given list. This is the usual way
            /// to fill the section after Init has replaced it.
            /// </summary>
            public void RefreshProductionLineList(List<GuildProductionLineInfo> lineList)
            {
                m_dsGuildProduce.Init(lineList);
            }

            public List<GuildProductionLineInfo> GetGuildProductionLineList()
            {
                return m_dsGuildProduce.GetGuildProductionLineList();
            }

            public GuildProductionLineInfo GetGuildProductionLineById(ulong lineId)
            {
                return m_dsGuildProduce.GetGuildProductionLineById(lineId);
            }

            /// <summary>
            /// Add and remove return the production section's own success flag unchanged.
            /// </summary>
            public bool AddGuildProductionLine(GuildProductionLineInfo lineInfo)
            {
                return m_dsGuildProduce.AddGuildProductionLine(lineInfo);
               
            }

            public bool RemoveGuildProductionLine(ulong lineId)
            {
                return m_dsGuildProduce.RemoveGuildProductionLine(lineId);
                
            }

            public void UpdateGuildProductionLine(GuildProductionLineInfo info)
            {
                m_dsGuildProduce.UpdateGuildProductionLine(info);
            }

            public void ClearGuildProductionLineData(ulong lineId)
            {
                m_dsGuildProduce.ClearGuildProductionLineData(lineId);
            }
            
            /// <summary>
            /// Forwarded under a slightly different name on the section,
            /// UpdateProductionLineSpeedUpTime. The reduction is given as an int amount of time.
            /// </summary>
            public void UpdateGuildProductionLineSpeedUpTime(ulong lineId, int reduceTime)
            {
                m_dsGuildProduce.UpdateProductionLineSpeedUpTime(lineId, reduceTime);
            }

            public void UpdateGuildProductionLineLevel(ulong lineId, int lineLevel)
            {
                m_dsGuildProduce.UpdateGuildProductionLineLevel(lineId, lineLevel);
            }

            /// <summary>
            /// Returns true only when the given version equals the production section's current
            /// Version exactly.
            /// </summary>
            public bool CheckGuildProductionDataVersion(uint version)
            {
                return m_dsGuildProduce.Version == version;
            }

            public uint GetGuildProductionDataVersion()
            {
                return m_dsGuildProduce.Version;
            }

            /// <summary>
            /// The section stores the version as a ushort, so the value is cast before it is passed
            /// on.
            /// </summary>
            public void SetGuildProductionDataVersion(uint version)
            {
                m_dsGuildProduce.SetVersion((ushort)version);
            }

            /// <summary>
            /// A null list leaves the current cache in place.
            /// </summary>
            public void RefleshSovereignLostReportList(List<SovereignLostReport> sovereignLostReportList)
            {
                if (sovereignLostReportList != null)
                {
                    // The caller's list object becomes the cache itself, not a copy. Changes made
                    // later through either reference are seen by both.
                    m_sovereignLostReportCache = sovereignLostReportList;
                }
            }

            /// <summary>
            /// Keeps at most one sovereignty report per solar system. For example, with reports
            /// cached for systems 5 and 7, adding a new report for system 5 removes the old one and
            /// appends the new one, leaving the order 7 then 5. The cache must exist, which Init
            /// ensures, and report must be non-null because its solar system id is read.
            /// </summary>
            public void AddSovereignLostReport(SovereignLostReport report)
            {
                SovereignLostReport existReport = null;

                // A linear search that stops at the first match. This relies on there being at
                // most one report per system, which this method maintains.
                foreach (var oldReport in m_sovereignLostReportCache)
                {
                    if (report.m_solarSystemId == oldReport.m_solarSystemId )
                    {
                        existReport = oldReport;
                        break;
                    }
                }

                // The old report is removed before the new one is added, so the system never
                // appears twice.
                if(existReport != null)
                {
                    m_sovereignLostReportCache.Remove(existReport);
                }

                m_sovereignLostReportCache.Add(report);
            }

            /// <summary>
            /// Returns the live cache list. Callers that change it change the cache.
            /// </summary>
            public List<SovereignLostReport> GetSovereignLostReportList()
            {
                return m_sovereignLostReportCache;
            }

            /// <summary>
            /// Returns the first report whose solar system id matches, or null if none does. The
            /// cost is linear in the number of cached reports.
            /// </summary>
            public SovereignLostReport GetSovereignLostReport(int solarSystemId)
            {
                foreach (var report in m_sovereignLostReportCache)
                {
                    if (solarSystemId == report.m_solarSystemId)
                    {
                        return report;
                    }
                }
                return null;
            }

            /// <summary>
            /// Building reports are keyed by the report's m_instanceId. If a report with the same
            /// id is already cached, the first one stays and the new one is ignored, unlike
            /// AddSovereignLostReport, which replaces.
            /// </summary>
            public void AddBuildingLostReport(BuildingLostReport report)
            {
                if (!m_buildingLostReportCache.ContainsKey(report.m_instanceId))
                {
                    m_buildingLostReportCache[report.m_instanceId] = report;
                }
            }

            /// <summary>
            /// The reportId looked up here is the same m_instanceId key used when adding. An
            /// unknown id returns null.
            /// </summary>
            public BuildingLostReport GetBuildingLostReport(ulong reportId)
            {
                if (m_buildingLostReportCache.ContainsKey(reportId))
                {
                    return m_buildingLostReportCache[reportId];
                }
                return null;
            }

            /// <summary>
            /// The solar system calls forward to the solar system section. Flourish values and
            /// building updates are applied by that section.
            /// </summary>
            public List<GuildSolarSystemInfo> GetGuildSolarSystemInfoList()
            {
                return m_dsGuildSolarSystemInfo.GetGuildSolarSystemInfoList();
            }

            public void UpdateSolarSystemFlourishValue(int solarSystemId, int value)
            {
                m_dsGuildSolarSystemInfo.UpdateSolarSystemFlourishValue(solarSystemId, value);
            }

            public void UpdateSolarSystemBuilding(GuildBuildingInfo info)
            {
                m_dsGuildSolarSystemInfo.UpdateSolarSystemBuilding(info);
            }
        }

        
    }
}

/*
 * Holds the player's guild-related client state as nested data sections: the player's own guild
 * and member record, the alliance invite list, the guild benefits list, and the guild purchase
 * orders. Each section keeps its data in in-memory lists or objects, and callers change it through
 * Init, Add, Remove or Update calls that find entries by instance id or alliance id. The benefits
 * list keeps two parallel lists in step, records what was removed, and bumps a version counter on
 * every change. The player guild section rebuilds its non-serialized info objects after
 * deserialization so its getters still find objects to read.
 */
#region Using Directives

using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

#endregion Using Directives

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase,
        ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider,
        ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient,
        ILBPlayerContextDCProviderClient
    {
        public partial class GuildDataContainer : DataSection, IGuildDataContainerClient,
            IGuildDataContainerBase, IGuildDataContainerProductionClient, IGuildLostReportDataContainerClient,
            IGuildBenefitsDataContainerClient, IGuildMomentsDataContainerClient, IGuildAllianceInviteDataContainerClient,
            IGuildTradeDataContainerClient, IGuildFlagShipHangarListDataContainerClient,
            IGuildAntiTeleportInfoDataContainerClient, IGuildAllianceTeleportTunnelInfoDataContainerClient,
            IGuildFlagShipOptLogDataContainerClient, IGuildBasicDataContainer, IGuildSimpleRuntimeInfoDataContainer,
            IGuildMemberListDataContainer, IDiplomacyDataContainer, IGuildItemStoreDataContainer,
            IGuildLostReportDataContainer, IGuildCurrencyDataContainer, IGuildProductionDataContainer,
            IGuildSolarSystemCtxDataContainer, IGuildPurchaseDataContainer, IGuildFleetDataContainer,
            IGuildCompensationContainer, IGuildMiningDataContainer, IGuildBenefitsDataContainer,
            IGuildMomentsDataContainer, IGuildAllianceInviteDataContainer, IGuildTradeDataContainerBase,
            IGuildFlagShipHangarListDataContainer, IGuildDynamicDataContainer, IGuildAntiTeleportInfoDataContainer,
            IGuildTeleportTunnelInfoDataContainer, IGuildFlagShipOptLogDataContainer
        {
            /// <summary>
            /// Exposes the guild container's benefits list section; the setter swaps in a whole
            /// section object, so code that read the old object keeps working on the old one.
            /// </summary>
            public ProjectXPlayerContext.GuildBenefitsListDataSection DSGuildBenefitsList
            {
                get
                {
                    return this.m_dsGuildBenefitsList;
                }
                set
                {
                    this.m_dsGuildBenefitsList = value;
                }
            }
        }

        [Serializable]
        public partial class PlayerGuildDataSection : DataSection, IIGuildDataContainerForPlayerCtxClient, IGuildDataContainerForPlayerCtx
        {
            /// <summary>
            /// Not written by serialization, so after deserialization it is null until
            /// OnDeserialized recreates it.
            /// </summary>
            [NonSerialized]
            protected GuildBasicInfo m_basicInfo;

            /// <summary>
            /// Holds the local player's own membership record, split into basic info (jobs, fleet
            /// id) and dynamic info; like m_basicInfo it is excluded from serialization.
            /// </summary>
            [NonSerialized]
            protected GuildMemberInfo SelfMemberInfo;

            /// <summary>
            /// Starts at DateTime.MinValue in the constructor and only changes through
            /// UpdateGuildSentryProbeAvailableTime.
            /// </summary>
            private DateTime m_guildSentryProbeAvailableTime;

            private GuildFleetPersonalSetting m_guildFleetSetting;

            /// <summary>
            /// Never set in the constructor, so it keeps default(DateTime) until
            /// UpdateLatestGuildBattleSimpleReportInfoTime runs.
            /// </summary>
            private DateTime m_latestGuildBattleSimpleReportInfoTime;

            /// <summary>
            /// Creates empty info objects up front, so getters such as GetGuildId return default
            /// values instead of throwing before any update arrives.
            /// </summary>
            public PlayerGuildDataSection()
            {
                this.m_basicInfo = new GuildBasicInfo();
                this.SelfMemberInfo = new GuildMemberInfo();
                this.m_guildSentryProbeAvailableTime = DateTime.MinValue;
            }

            /// <summary>
            /// Non-serialized fields come back as null after deserialization, so empty objects are
            /// put in their place; without this step GetGuildId and GetGuildFleetId would throw a
            /// NullReferenceException.
            /// </summary>
            [OnDeserialized]
            private void OnDeserialized(StreamingContext context)
            {
                if (this.m_basicInfo == null)
                {
                    this.m_basicInfo = new GuildBasicInfo();
                }
                
                if (this.SelfMemberInfo == null)
                {
                    this.SelfMemberInfo = new GuildMemberInfo();
                }
            }

            /// <summary>
            /// Returns the live object, not a copy, so changes made through the Update methods
            /// below show up in any reference a caller already holds, until
            /// UpdateGuildBasicInfo(GuildBasicInfo) replaces it.
            /// </summary>
            public GuildBasicInfo GetGuildBasicInfo()
            {
                return this.m_basicInfo;
            }

            public uint GetGuildId()
            {
                return this.m_basicInfo.m_guildId;
            }

            public uint GetAllianceId()
            {
                return this.m_basicInfo.m_allianceId;
            }

            public string GetAllianceName()
            {
                return this.m_basicInfo.m_allianceName;
            }

            /// <summary>
            /// Reads from the self member record, not from the guild info, so the value reflects
            /// only what UpdateSelfFleetId or UpdateSelfMemberBasicInfo last stored.
            /// </summary>
            public ulong GetGuildFleetId()
            {
                return this.SelfMemberInfo.m_basicInfo.m_guildFleetId;
            }

            /// <summary>
            /// Replaces the job set rather than merging it: the existing list is cleared, then
            /// every entry of job is appended in order, so duplicates in the argument are kept.
            /// </summary>
            public void UpdateSelfMemberJob(List<GuildJobType> job)
            {
                this.SelfMemberInfo.m_basicInfo.m_jobs.Clear();
                this.SelfMemberInfo.m_basicInfo.m_jobs.AddRange(job);
            }

            public void UpdateSelfFleetId(ulong fleetId)
            {
                this.SelfMemberInfo.m_basicInfo.m_guildFleetId = fleetId;
            }

            /// <summary>
            /// Changes only the base solar system and base station fields and leaves the name, ids
            /// and logo untouched.
            /// </summary>
            public void UpdateGuildBasicInfo(int baseSolarSystem, int baseStation)
            {
                this.m_basicInfo.m_baseSolarSystem = baseSolarSystem;
                this.m_basicInfo.m_baseStation = baseStation;
            }

            public void UpdateName(string name)
            {
                this.m_basicInfo.m_name = name;
            }

            public void UpdateCodeName(string codeName)
            {
                this.m_basicInfo.m_codeName = codeName;
            }

            public void UpdateGuildLogoInfo(GuildLogoInfo logo)
            {
                this.m_basicInfo.m_logoInfo = logo;
            }

            /// <summary>
            /// Swaps the whole object, unlike the field-level updates above. A null info is stored
            /// as given, and GetGuildId, GetAllianceId and GetAllianceName would then throw.
            /// </summary>
            public void UpdateGuildBasicInfo(GuildBasicInfo info)
            {
                this.m_basicInfo = info;
            }

            public GuildMemberBasicInfo GetSelfMemberBasicInfo()
            {
                return this.SelfMemberInfo.m_basicInfo;
            }

            /// <summary>
            /// Replaces the basic record wholesale, which drops the job list and fleet id set
            /// earlier through UpdateSelfMemberJob and UpdateSelfFleetId.
            /// </summary>
            public void UpdateSelfMemberBasicInfo(GuildMemberBasicInfo info)
            {
                this.SelfMemberInfo.m_basicInfo = info;
            }

            public GuildMemberDynamicInfo GetSelfMemberDynamicInfo()
            {
                return this.SelfMemberInfo.m_dynamicInfo;
            }

            public void UpdateSelfMemberDynamicInfo(GuildMemberDynamicInfo info)
            {
                this.SelfMemberInfo.m_dynamicInfo = info;
            }
            
            public void UpdateGuildSentryProbeAvailableTime(DateTime availableTime)
            {
                this.m_guildSentryProbeAvailableTime = availableTime;
            }

            public DateTime GetGuildSentryProbeAvailableTime()
            {
                return this.m_guildSentryProbeAvailableTime;
            }

            public DateTime GetLatestGuildBattleSimpleReportInfoTime()
            {
                return this.m_latestGuildBattleSimpleReportInfoTime;
            }

            public void UpdateLatestGuildBattleSimpleReportInfoTime(DateTime time)
            {
                this.m_latestGuildBattleSimpleReportInfoTime = time;
            }

            public GuildFleetPersonalSetting GetGuildFleetSetting()
            {
                return this.m_guildFleetSetting;
            }

            public void UpdateGuildFleetSetting(GuildFleetPersonalSetting settingFlag)
            {
                this.m_guildFleetSetting = settingFlag;
            }
        }

        /// <summary>
        /// Keeps the alliance invites the guild has received, with at most one entry per alliance
        /// when they are added through AddInvite.
        /// </summary>
        public class GuildAllianceInviteListDataSection : DataSection
        {
            private readonly List<GuildAllianceInviteInfo> m_inviteList;

            public GuildAllianceInviteListDataSection()
            {
                this.m_inviteList = new List<GuildAllianceInviteInfo>();
            }

            /// <summary>
            /// Copies the entries into the existing list instead of keeping the caller's list, so
            /// later changes by the caller don't reach this section. Init does not apply the
            /// alliance id check that AddInvite uses.
            /// </summary>
            public void Init(List<GuildAllianceInviteInfo> inviteList)
            {
                this.m_inviteList.Clear();
                foreach (GuildAllianceInviteInfo invite in inviteList)
                {
                    this.m_inviteList.Add(invite);
                }
            }

            /// <summary>
            /// A null invite is ignored. A second invite from an alliance already present is
            /// dropped, even when its instance id differs, so the first invite from each alliance
            /// wins.
            /// </summary>
            public void AddInvite(GuildAllianceInviteInfo invite)
            {
                if (invite == null)
                {
                    return;
                }

                // 避免重复添加
                foreach (GuildAllianceInviteInfo inviteInfo in this.m_inviteList)
                {
                    if (inviteInfo.m_allianceId == invite.m_allianceId)
                    {
                        return;
                    }
                }

                this.m_inviteList.Add(invite);
            }

            /// <summary>
            /// Removes only the first invite whose instance id matches; an unknown id leaves the
            /// list unchanged.
            /// </summary>
            public void RemoveInvite(ulong inviteInstanceId)
            {
                foreach (GuildAllianceInviteInfo inviteInfo in this.m_inviteList)
                {
                    if (inviteInfo.m_instanceId == inviteInstanceId)
                    {
                        this.m_inviteList.Remove(inviteInfo);
                        // The break is required: removing from a List during foreach makes the
                        // next enumeration step throw InvalidOperationException.
                        break;
                    }
                }
            }

            /// <summary>
            /// Returns the internal list itself, so callers see later changes and can modify it
            /// directly.
            /// </summary>
            public List<GuildAllianceInviteInfo> GetInviteList()
            {
                return this.m_inviteList;
            }
        }

        /// <summary>
        /// Tracks guild benefits in two parallel lists, one holding a GuildBenefitsDataSection per
        /// benefit and one holding the raw info objects, and every add or remove updates both. It
        /// does not derive from DataSection, unlike the other sections here.
        /// </summary>
        public class GuildBenefitsListDataSection
        {
            private readonly List<GuildBenefitsDataSection> m_benefitsDataSectionList; // 当前权益数据段

            private readonly List<GuildBenefitsInfoBase> m_removedBenefitsList; // 本次同步中移除的福利数据

            private readonly List<GuildBenefitsInfoBase> m_cachedBenefitsList; // 当前权益的缓存列表
            /// <summary>
            /// Grows by 2 on each change. Example: Init with 3 benefits gives 6, one AddBenefits
            /// then gives 8, and one RemoveBenefits gives 10.
            /// </summary>
            private int m_listVersion;

            public GuildBenefitsListDataSection()
            {
                this.m_benefitsDataSectionList = new List<GuildBenefitsDataSection>();
                this.m_removedBenefitsList = new List<GuildBenefitsInfoBase>();
                this.m_cachedBenefitsList = new List<GuildBenefitsInfoBase>();
            }

            /// <summary>
            /// Resets all three lists and the version, then wraps each benefit and raises the
            /// version by 2 per entry, so afterwards the version equals twice the number of
            /// benefits and the removed list is empty.
            /// </summary>
            public void Init(List<GuildBenefitsInfoBase> benefitsList)
            {
                this.m_benefitsDataSectionList.Clear();
                this.m_removedBenefitsList.Clear();
                this.m_cachedBenefitsList.Clear();
                this.m_listVersion = 0;

                foreach (GuildBenefitsInfoBase benefits in benefitsList)
                {
                    var guildBenefitsDataSection = new GuildBenefitsDataSection(benefits);
                    this.m_benefitsDataSectionList.Add(guildBenefitsDataSection);
                    this.m_cachedBenefitsList.Add(benefits);
                    System.Threading.Interlocked.Add(ref this.m_listVersion, 2);
                }
            }

            /// <summary>
            /// Overwrites the counter directly, so the next Add or Remove continues from the given
            /// value.
            /// </summary>
            public void SetListVersion(int listVersion)
            {
                this.m_listVersion = listVersion;
            }

            /// <summary>
            /// Does nothing for an unknown id. Otherwise it drops the entry from both lists and
            /// records the raw info in the removed list, which keeps growing until the next Init
            /// clears it.
            /// </summary>
            public void RemoveBenefits(ulong instanceId)
            {
                GuildBenefitsDataSection benefitsDS = this.GetBenefitsDataSecion(instanceId);
                if (benefitsDS == null)
                {
                    return;
                }

                this.m_benefitsDataSectionList.Remove(benefitsDS);
                this.m_cachedBenefitsList.Remove(benefitsDS.m_benefits);
                this.m_removedBenefitsList.Add(benefitsDS.m_benefits);
                System.Threading.Interlocked.Add(ref this.m_listVersion, 2);
            }

            /// <summary>
            /// Does not check for an existing instance id, so adding the same benefit twice creates
            /// two entries, and each add still raises the version by 2.
            /// </summary>
            public void AddBenefits(GuildBenefitsInfoBase benefits)
            {
                var guildBenefitsDataSection = new GuildBenefitsDataSection(benefits);
                this.m_benefitsDataSectionList.Add(guildBenefitsDataSection);
                this.m_cachedBenefitsList.Add(benefits);
                System.Threading.Interlocked.Add(ref this.m_listVersion, 2);
            }

            /// <summary>
            /// Silently ignores an unknown instance id; otherwise it hands the user id to the
            /// matching section, which keeps that list free of duplicates.
            /// </summary>
            public void AddUserToReceivedList(string gameUserId, ulong instanceId)
            {
                var bdsDS = this.GetBenefitsDataSecion(instanceId);
                if (bdsDS == null)
                {
                    return;
                }

                bdsDS.AddUserToReceivedList(gameUserId);
            }

            /// <summary>
            /// Searches the cached raw list and returns the first match, or null when the id is
            /// absent.
            /// </summary>
            public GuildBenefitsInfoBase GetBenefits(ulong instanceId)
            {
                foreach (GuildBenefitsInfoBase benefitse in this.m_cachedBenefitsList)
                {
                    if (benefitse.m_instanceId == instanceId)
                    {
                        return benefitse;
                    }
                }

                return null;
            }

            /// <summary>
            /// Both getters return the internal lists, not copies.
            /// </summary>
            public List<GuildBenefitsInfoBase> GetBenefitsList()
            {
                return this.m_cachedBenefitsList;
            }

            public List<GuildBenefitsInfoBase> GetRemovedBenefitsList()
            {
                return this.m_removedBenefitsList;
            }

            public int GetListVersion()
            {
                return this.m_listVersion;
            }

            // 根据benefitsinstanceId 查找对应的数据段
            private GuildBenefitsDataSection GetBenefitsDataSecion(ulong instanceId)
            {
                foreach (GuildBenefitsDataSection benefitsDs in this.m_benefitsDataSectionList)
                {
                    if (benefitsDs.m_benefits.m_instanceId == instanceId)
                    {
                        return benefitsDs;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Wraps one benefit and holds a reference to it, so edits made here change the same object
        /// that the cached list in GuildBenefitsListDataSection hands out.
        /// </summary>
        public class GuildBenefitsDataSection : DataSection
        {
            public GuildBenefitsInfoBase m_benefits;

            public GuildBenefitsDataSection(GuildBenefitsInfoBase benefits)
            {
                this.m_benefits = benefits;
            }

            // 完成领取后记录已领取工会成员的id
            public void AddUserToReceivedList(string gameUserId)
            {
                // Makes repeated calls for the same user harmless, since each user id is stored
                // once.
                if (this.m_benefits.m_receivedGameUserIdList.Contains(gameUserId))
                {
                    return;
                }

                this.m_benefits.m_receivedGameUserIdList.Add(gameUserId);
            }
        }

        [Serializable]
        public partial class GuildPurchaseInfoDataSection : DataSection
        {
            //订单
            public List<GuildPurchaseOrderInfoDataSection> m_listPurchaseOrderInfoDataSection;
            /// <summary>
            /// The order objects are edited in place by UpdateGuildPurchaseOrder, so references
            /// handed out by GetGuildPurchaseOrderList see the updates.
            /// </summary>
            public List<GuildPurchaseOrderInfo> m_listPurchaseOrderInfo;
            private uint m_guildId;
            protected List<ulong> m_removedInstanceIdList;
            public GuildPurchaseInfoDataSection()
            {
                this.m_listPurchaseOrderInfo = new List<GuildPurchaseOrderInfo>();
                this.m_removedInstanceIdList = new List<ulong>();
            }
            public List<GuildPurchaseOrderInfo> GetGuildPurchaseOrderList()
            {
                return this.m_listPurchaseOrderInfo;
            }

            public void ClearGuildPurchaseOrderList()
            {
                this.m_listPurchaseOrderInfo.Clear();
            }

            public void AddGuildPurchaseOrder(GuildPurchaseOrderInfo info)
            {
                this.m_listPurchaseOrderInfo.Add(info);
            }

            /// <summary>
            /// Finds the first stored order with the same instance id and copies the count, auction
            /// item, logs, remaining count and version into it, leaving the rest of its fields
            /// unchanged. It returns false and logs a message when no order matches.
            /// </summary>
            public bool UpdateGuildPurchaseOrder(GuildPurchaseOrderInfo info)
            {
                var findInfo = m_listPurchaseOrderInfo.Find((order) =>
                {
                    return order.m_instanceId == info.m_instanceId;
                });
                if (findInfo == null)
                {
                    Debug.Log("ProjectXPlayerContext_DataSectionGuildPurchaseInfo::UpdateGuildPurchaseOrder fatal error cannot find order by instanceId");
                    return false;
                }
                findInfo.m_addUpCount = info.m_addUpCount;
                findInfo.m_auctionItemId = info.m_auctionItemId;
                // Refills the existing log list instead of sharing the incoming one, so later
                // changes to info don't reach the stored order.
                findInfo.m_logList.Clear();
                findInfo.m_logList.AddRange(info.m_logList);
                findInfo.m_restItemCount = info.m_restItemCount;
                findInfo.m_version = info.m_version;
                return true;
            }

            /// <summary>
            /// Removes the first order whose instance id matches and reports whether one was found;
            /// an unknown id returns false and leaves the list unchanged.
            /// </summary>
            public bool CancelGuildPurchaseOrder(ulong orderInstanceId)
            {
                bool foundOrder = false;
                GuildPurchaseOrderInfo targetInfo = null;
                foreach (var info in m_listPurchaseOrderInfo)
                {                   
                    if (info.m_instanceId == orderInstanceId)
                    {
                        foundOrder = true;
                        targetInfo = info;                             
                        break;                        
                    }               
                }
                // The removal runs after the loop, so the list is never changed while it is being
                // enumerated.
                if (targetInfo != null)
                {
                    this.m_listPurchaseOrderInfo.Remove(targetInfo);
                }
                if (!foundOrder)
                {
                    return false;
                }
                return true;
            }
        }
    }
}

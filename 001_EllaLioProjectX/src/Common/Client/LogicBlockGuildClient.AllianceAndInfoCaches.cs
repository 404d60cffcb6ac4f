/*
 * Keeps the guild client's alliance state and several read-through caches: display preferences for
 * the member list, the guild's moments, 60 second caches of other guilds' simplest info and of
 * alliance basic info, teleport tunnel and anti-teleport data held by m_guildDC, and the alliance
 * object m_alliance. Lookups follow a fixed order: TryGetGuildSimpleInfoList reports which ids are
 * missing or expired, the caller asks the server for those, and UpdateGuildSimpleInfoCache or
 * UpdateAllianceBasicInfoCache stores the answer for the next lookup. Alliance notifications
 * create, refresh or drop m_alliance and then pass the alliance id, name and logo to m_guild
 * through OnGuildAllianceInfoChange. Anti-teleport checks and flagship hangar calls are handed on
 * to m_guild. Each member's own body runs only while its static delegate field is null.
 */
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Protocol;
using System.Linq;

namespace EllaLio.ProjectX.Common.Client
{
    public partial class LogicBlockGuildClient : LogicBlockGuildBase
    {
        // The hotfix bridges of the members below that take out or ref arguments.
        private delegate bool OtherGuildMomentsBridge(LogicBlockGuildClient self, uint guildId, out List<GuildMomentsInfo> momentsBriefInfoList);
        /// <summary>
        /// Func and Action cannot declare out or ref parameters, so members with such parameters
        /// need named delegate types. Each bridge takes the instance as its first argument,
        /// followed by the member's own parameters in the same order and with the same modifiers.
        /// </summary>
        private delegate bool TryGetGuildSimpleInfoListBridge(LogicBlockGuildClient self, List<uint> guildIdList, out List<GuildSimplestInfo> guildSimpleInfoList, ref List<uint> needReqGuildIdList);
        private delegate bool TryGetAllianceBasicInfoListBridge(LogicBlockGuildClient self, List<uint> allianceIdList, out List<AllianceBasicInfo> allianceBasicInfoList, ref List<uint> needReqAllianceIdList);
        private delegate bool CheckForAntiTeleportInfoReqBridge(LogicBlockGuildClient self, string gameUserId, out int errCode);
        private delegate bool CheckForActivateAntiTeleportEffectBridge(LogicBlockGuildClient self, string gameUserId, ulong buildingInsId, out int errCode);

        /// <summary>
        /// These fields are static, so one assigned delegate applies to every LogicBlockGuildClient
        /// instance at once. Each delegate receives the instance it runs for as its first argument.
        /// </summary>
        private static Action<LogicBlockGuildClient, ProGuildFlagShipHangarDetailInfo, string> __Hotfix_AddOrUpdateGuildFlagShipHangarInfo;
        private static CheckForActivateAntiTeleportEffectBridge __Hotfix_CheckForActivateAntiTeleportEffect;
        private static CheckForAntiTeleportInfoReqBridge __Hotfix_CheckForAntiTeleportInfoReq;
        private static Func<LogicBlockGuildClient, List<GuildAntiTeleportEffectInfo>> __Hotfix_GetAllGuildAntiTeleportEffectList;
        private static Func<LogicBlockGuildClient, AllianceBasicInfo> __Hotfix_GetAllianceBasicInfo;
        private static Func<LogicBlockGuildClient, uint, AllianceBasicInfo> __Hotfix_GetAllianceBasicInfoById;
        private static Func<LogicBlockGuildClient, List<GuildBattleSimpleReportInfo>> __Hotfix_GetAllianceGuildBattleSimpleReportInfoList;
        private static Func<LogicBlockGuildClient, AllianceInfo> __Hotfix_GetAllianceInfo;
        private static Func<LogicBlockGuildClient, List<AllianceInviteInfo>> __Hotfix_GetAllianceInviteList;
        private static Func<LogicBlockGuildClient, List<AllianceMemberInfo>> __Hotfix_GetAllianceMemberList;
        private static Func<LogicBlockGuildClient, int> __Hotfix_GetAntiTeleportEffectInfoVersion;
        private static Func<LogicBlockGuildClient, List<GuildTeleportTunnelEffectInfoClient>> __Hotfix_GetCurrAvailableTeleportTunnelInfo;
        private static Func<LogicBlockGuildClient, uint> __Hotfix_GetCurrMomentsBriefInfoVersion;
        private static Func<LogicBlockGuildClient, List<GuildAllianceInviteInfo>> __Hotfix_GetGuildAllianceInviteList;
        private static Func<LogicBlockGuildClient, ulong, GuildAntiTeleportEffectInfo> __Hotfix_GetGuildAntiTeleportEffectById;
        private static Func<LogicBlockGuildClient, int, GuildAntiTeleportEffectInfo> __Hotfix_GetGuildAntiTeleportEffectBySolarSystemId;
        private static Func<LogicBlockGuildClient, List<GuildMomentsInfo>> __Hotfix_GetGuildMomentsInfoList;
        private static Func<LogicBlockGuildClient, uint, GuildSimplestInfo> __Hotfix_GetGuildSimpleInfoById;
        private static OtherGuildMomentsBridge __Hotfix_GetOtherGuildMomentsBriefInfoListByGuildId;
        private static Func<LogicBlockGuildClient, List<GuildMomentsInfo>> __Hotfix_GetSelfGuildMomentsBriefInfoList;
        private static Action<LogicBlockGuildClient, AllianceInfo> __Hotfix_InitAlliance;
        private static Action<LogicBlockGuildClient, AllianceInfo, int> __Hotfix_OnAllianceCreate;
        private static Action<LogicBlockGuildClient> __Hotfix_OnAllianceDismiss;
        private static Action<LogicBlockGuildClient, AllianceGuildBattleSimpleReportInfoAck> __Hotfix_OnAllianceGuildBattleSimpleReportInfoAck;
        private static Action<LogicBlockGuildClient, AllianceInfo> __Hotfix_OnAllianceInviteAccept;
        private static Action<LogicBlockGuildClient, ulong> __Hotfix_OnAllianceInviteRemove;
        private static Action<LogicBlockGuildClient, AllianceInviteInfo> __Hotfix_OnAllianceInviteSend;
        private static Action<LogicBlockGuildClient, uint> __Hotfix_OnAllianceLeaderTransfer;
        private static Action<LogicBlockGuildClient, AllianceLogoInfo> __Hotfix_OnAllianceLogoSet;
        private static Action<LogicBlockGuildClient> __Hotfix_OnAllianceMemberLeave;
        private static Action<LogicBlockGuildClient, uint> __Hotfix_OnAllianceMemberRemove;
        private static Action<LogicBlockGuildClient, string> __Hotfix_OnAllianceNameSet;
        private static Action<LogicBlockGuildClient, int, string> __Hotfix_OnAllianceRegionAndAnnouncementSet;
        private static Action<LogicBlockGuildClient, uint, string, AllianceLogoInfo> __Hotfix_OnGuildAllianceInfoChange;
        private static Action<LogicBlockGuildClient, GuildAllianceInviteInfo> __Hotfix_OnGuildAllianceInviteUnread;
        private static Action<LogicBlockGuildClient, AllianceInfo> __Hotfix_RefreshAllianceInfo;
        private static Action<LogicBlockGuildClient, List<AllianceMemberInfo>> __Hotfix_RefreshAllianceMemberList;
        private static Action<LogicBlockGuildClient, List<GuildAllianceInviteInfo>> __Hotfix_RefreshGuildAllianceInviteList;
        /// <summary>
        /// The suffix does not follow the declaration order of the members. _0 has the alliance
        /// bridge type and backs the alliance overload of TryGetGuildSimpleInfoList, while _1 has
        /// the guild bridge type and backs the guild overload.
        /// </summary>
        private static TryGetAllianceBasicInfoListBridge __Hotfix_TryGetGuildSimpleInfoList_0;
        private static TryGetGuildSimpleInfoListBridge __Hotfix_TryGetGuildSimpleInfoList_1;
        private static Func<LogicBlockGuildClient, ulong, ulong, int, ulong, int, DateTime, bool> __Hotfix_UnpackFlagShipFromItemStore;
        private static Action<LogicBlockGuildClient, List<AllianceBasicInfo>> __Hotfix_UpdateAllianceBasicInfoCache;
        private static Action<LogicBlockGuildClient, List<GuildTeleportTunnelEffectInfoClient>> __Hotfix_UpdateCurrAvailableTeleportTunnelInfo;
        private static Action<LogicBlockGuildClient, string> __Hotfix_UpdateFlagShipHangarLockMaster;
        private static Action<LogicBlockGuildClient, List<GuildAntiTeleportEffectInfo>, int> __Hotfix_UpdateGuildAntiTeleportInfoList;
        private static Action<LogicBlockGuildClient, List<GuildMomentsInfo>, bool> __Hotfix_UpdateGuildMomentsInfoList;
        private static Action<LogicBlockGuildClient, List<GuildSimplestInfo>> __Hotfix_UpdateGuildSimpleInfoCache;
        private static Func<LogicBlockGuildClient, GuildDiplomacyEnemyViewInfo> __Hotfix_get_GuildDiplomacyEnemyViewInfo;
        private static Func<LogicBlockGuildClient, GuildDiplomacyFriendlyViewInfo> __Hotfix_get_GuildDiplomacyFriendlyViewInfo;
        private static Func<LogicBlockGuildClient, string> __Hotfix_get_GuildJobCtrlEditUseId;
        private static Func<LogicBlockGuildClient, IIGuildDataContainerForPlayerCtxClient> __Hotfix_get_GuildPlayerDC;
        private static Func<LogicBlockGuildClient, MemberTitleArrowState> __Hotfix_get_MemberListMainArrowState;
        private static Func<LogicBlockGuildClient, MemberTitleType> __Hotfix_get_MemberListMainTitleType;
        private static Func<LogicBlockGuildClient, ILBPlayerContextClient> __Hotfix_get_PlayerCtxClient;
        private static Func<LogicBlockGuildClient, bool> __Hotfix_get_SelfAtMemberListFirst;
        private static Func<LogicBlockGuildClient, bool> __Hotfix_get_SortByMemberList;
        private static Action<LogicBlockGuildClient, string> __Hotfix_set_GuildJobCtrlEditUseId;
        private static Action<LogicBlockGuildClient, MemberTitleArrowState> __Hotfix_set_MemberListMainArrowState;
        private static Action<LogicBlockGuildClient, MemberTitleType> __Hotfix_set_MemberListMainTitleType;
        private static Action<LogicBlockGuildClient, bool> __Hotfix_set_SelfAtMemberListFirst;
        private static Action<LogicBlockGuildClient, bool> __Hotfix_set_SortByMemberList;
        ////Prefs
        public bool SortByMemberList
        {
            // Every member below first defers to its hotfix delegate when one is set. The setters
            // then skip the field entirely.
            get
            {
                if (__Hotfix_get_SortByMemberList != null)
                {
                    return __Hotfix_get_SortByMemberList(this);
                }

                // Without a hotfix delegate the flag is a plain stored value. No check runs on set
                // and no event is raised on change, so the member list must read it again to
                // reflect a new value.
                return m_sortByMemberList;
            }
            set
            {
                if (__Hotfix_set_SortByMemberList != null)
                {
                    __Hotfix_set_SortByMemberList(this, value);
                }
                else
                {
                    m_sortByMemberList = value;
                }
            }
        }

        /// <summary>
        /// Same pattern as SortByMemberList. The value is stored as given and nothing here reorders
        /// the member list when it changes.
        /// </summary>
        public bool SelfAtMemberListFirst
        {
            get
            {
                if (__Hotfix_get_SelfAtMemberListFirst != null)
                {
                    return __Hotfix_get_SelfAtMemberListFirst(this);
                }

                return m_selfAtMemberListFirst;
            }
            set
            {
                if (__Hotfix_set_SelfAtMemberListFirst != null)
                {
                    __Hotfix_set_SelfAtMemberListFirst(this, value);
                }
                else
                {
                    m_selfAtMemberListFirst = value;
                }
            }
        }

        public LogicBlockGuildClient.MemberTitleArrowState MemberListMainArrowState
        {
            get
            {
                if (__Hotfix_get_MemberListMainArrowState != null)
                {
                    return __Hotfix_get_MemberListMainArrowState(this);
                }

                return m_memberListMainArrowState;
            }
            set
            {
                if (__Hotfix_set_MemberListMainArrowState != null)
                {
                    __Hotfix_set_MemberListMainArrowState(this, value);
                }
                else
                {
                    m_memberListMainArrowState = value;
                }
            }
        }

        /// <summary>
        /// The arrow state and the title type are separate fields, so setting one never changes the
        /// other.
        /// </summary>
        public LogicBlockGuildClient.MemberTitleType MemberListMainTitleType
        {
            get
            {
                if (__Hotfix_get_MemberListMainTitleType != null)
                {
                    return __Hotfix_get_MemberListMainTitleType(this);
                }

                return m_memberListMainTitleType;
            }
            set
            {
                if (__Hotfix_set_MemberListMainTitleType != null)
                {
                    __Hotfix_set_MemberListMainTitleType(this, value);
                }
                else
                {
                    m_memberListMainTitleType = value;
                }
            }
        }

        /// <summary>
        /// Any string is stored as given, including null and the empty string. Nothing checks that
        /// the id belongs to a guild member.
        /// </summary>
        public string GuildJobCtrlEditUseId
        {
            get
            {
                if (__Hotfix_get_GuildJobCtrlEditUseId != null)
                {
                    return __Hotfix_get_GuildJobCtrlEditUseId(this);
                }

                return m_guildJobCtrlEditUseId;
            }
            set
            {
                if (__Hotfix_set_GuildJobCtrlEditUseId != null)
                {
                    __Hotfix_set_GuildJobCtrlEditUseId(this, value);
                }
                else
                {
                    m_guildJobCtrlEditUseId = value;
                }
            }
        }

        /// <summary>
        /// On a true result the out list holds the other guild's moment briefs. On every false
        /// result it is null, so callers must check the return value before using the list.
        /// </summary>
        public bool GetOtherGuildMomentsBriefInfoListByGuildId(uint guildId, out List<GuildMomentsInfo> momentsBriefInfoList)
        {
            if (__Hotfix_GetOtherGuildMomentsBriefInfoListByGuildId != null)
            {
                return __Hotfix_GetOtherGuildMomentsBriefInfoListByGuildId(this, guildId, out momentsBriefInfoList);
            }

            // The out parameter must be assigned before any return. Setting it to null here covers
            // both false paths below.
            momentsBriefInfoList = null;
            // The player's own guild is never served from the other-guild panel cache. Callers
            // must use GetSelfGuildMomentsBriefInfoList for it. This branch applies only while
            // m_guild is loaded.
            if (guildId == this.GetGuildId() && m_guild != null)
            {
                return false;
            }

            OtherGuildMainPanelInfo otherGuildMainPanelInfo;
            // Only guilds whose main panel info is held in m_guildId2GuildMainPanelInfoDic can be
            // served. Any other id gives false with a null list.
            if (!m_guildId2GuildMainPanelInfoDic.TryGetValue(guildId, out otherGuildMainPanelInfo))
            {
                return false;
            }

            // Copies into a new list, so the caller can change the result without touching the
            // cached panel info.
            momentsBriefInfoList = new List<GuildMomentsInfo>();
            momentsBriefInfoList.AddRange(otherGuildMainPanelInfo.m_momentsBriefInfoList);
            return true;
        }

        /// <summary>
        /// m_guild is used without a null check, so this method needs the player's own guild to be
        /// loaded.
        /// </summary>
        public List<GuildMomentsInfo> GetSelfGuildMomentsBriefInfoList()
        {
            if (__Hotfix_GetSelfGuildMomentsBriefInfoList != null)
            {
                return __Hotfix_GetSelfGuildMomentsBriefInfoList(this);
            }

            return m_guild.GetGuildMomentsBriefInfoList();
        }

        /// <summary>
        /// Hands over whatever list m_guild returns, with no copy made here. Like the method above,
        /// it needs m_guild to be non-null.
        /// </summary>
        public List<GuildMomentsInfo> GetGuildMomentsInfoList()
        {
            if (__Hotfix_GetGuildMomentsInfoList != null)
            {
                return __Hotfix_GetGuildMomentsInfoList(this);
            }

            return m_guild.GetGuildMomentsInfoList();
        }

        public uint GetCurrMomentsBriefInfoVersion()
        {
            if (__Hotfix_GetCurrMomentsBriefInfoVersion != null)
            {
                return __Hotfix_GetCurrMomentsBriefInfoVersion(this);
            }

            // Version 0 means no moments are held. A later fetch can then treat every moment as
            // new.
            var curMomentsInfos = GetGuildMomentsInfoList();

            // Example: if the list holds moments with m_seqId 57, 56 and 55 in that order, the
            // version is 57. An empty list gives 0. GetGuildMomentsInfoList needs m_guild to be
            // loaded, so this method does too.
            if (curMomentsInfos.Count == 0)
            {
                return 0;
            }
            else
            {
                // first为新的动态
                return curMomentsInfos.First().m_seqId;
            }
        }

        /// <summary>
        /// isOlder is passed straight through to the guild object, which decides where the entries
        /// go.
        /// </summary>
        public void UpdateGuildMomentsInfoList(List<GuildMomentsInfo> momentsInfoList, bool isOlder = true)
        {
            if (__Hotfix_UpdateGuildMomentsInfoList != null)
            {
                __Hotfix_UpdateGuildMomentsInfoList(this, momentsInfoList, isOlder);
                return;
            }

            // m_guild is not null-checked here, unlike the alliance handlers further down.
            m_guild.UpdateGuildMomentsInfoList(momentsInfoList, isOlder);
        }

        /// <summary>
        /// Returns true only when every id was found in the cache and is still fresh. Fresh entries
        /// go to guildSimpleInfoList and the rest are added to needReqGuildIdList for a server
        /// request. That list is appended to, never cleared. If the caller passes a list that
        /// already has ids in it, the result is false even when every lookup hits.
        /// </summary>
        public bool TryGetGuildSimpleInfoList(List<uint> guildIdList, out List<GuildSimplestInfo> guildSimpleInfoList, ref List<uint> needReqGuildIdList)
        {
            // needReqGuildIdList is only added to and is never reassigned, so the ref modifier
            // changes nothing for the caller. The list must be non-null whenever an id can miss.
            if (__Hotfix_TryGetGuildSimpleInfoList_1 != null)
            {
                return __Hotfix_TryGetGuildSimpleInfoList_1(this, guildIdList, out guildSimpleInfoList, ref needReqGuildIdList);
            }

            guildSimpleInfoList = new List<GuildSimplestInfo>();
            // A null or empty id list counts as fully satisfied. It returns true with an empty
            // result and leaves needReqGuildIdList untouched.
            if (guildIdList == null || guildIdList.Count == 0)
            {
                return true;
            }

            // Example: ids [10, 20], where 10 is cached and fresh and 20 is missing or expired.
            // The result is [info for 10], needReqGuildIdList gains 20, and the method returns
            // false. A repeated id is looked up each time it appears, so it can show up twice in
            // either list.
            foreach (var guildId in guildIdList)
            {
                GuildSimplestInfo info = GetGuildSimpleInfoById(guildId);
                if (info == null)
                {
                    needReqGuildIdList.Add(guildId);
                }
                else
                {
                    guildSimpleInfoList.Add(info);
                }
            }
            return needReqGuildIdList.Count == 0;
        }

        public GuildSimplestInfo GetGuildSimpleInfoById(uint guildId)
        {
            if (__Hotfix_GetGuildSimpleInfoById != null)
            {
                return __Hotfix_GetGuildSimpleInfoById(this, guildId);
            }

            // Reads the field m_playerCtxClient directly, not the PlayerCtxClient property that
            // fills it lazily, so the field must already be non-null when a cached entry is found.
            GuildSimplestInfo info = null;
            // A cached entry counts as missing once server time passes m_CachedTime. Example: an
            // entry stored at 12:00:00 is served until 12:01:00 and returns null from 12:01:01 on.
            // The stale entry stays in the dictionary until it is overwritten.
            if (!m_guildSimpleInfosCache.TryGetValue(guildId, out info) || info == null
                || m_playerCtxClient.GetCurrServerTime() > info.m_CachedTime)
            {
                return null;
            }
            return info;
        }

        public void UpdateGuildSimpleInfoCache(List<GuildSimplestInfo> newInfoList)
        {
            if (__Hotfix_UpdateGuildSimpleInfoCache != null)
            {
                __Hotfix_UpdateGuildSimpleInfoCache(this, newInfoList);
                return;
            }

            // A null or empty list is a no-op. No entry's expiry is renewed in that case.
            if (newInfoList == null || newInfoList.Count == 0)
            {
                return;
            }

            // Null entries are skipped. If the same guild id appears twice in one list, the first
            // entry is stored as a new object and the second is copied field by field into that
            // first object, so the later values win.
            foreach (var info in newInfoList)
            {
                if (info == null)
                {
                    continue;
                }
                GuildSimplestInfo cachedInfo;
                // The cache key is m_guild. An entry held under one key always has that same id,
                // so the copy of m_guild below does not change the key.
                if (m_guildSimpleInfosCache.TryGetValue(info.m_guild, out cachedInfo) && cachedInfo != null)
                {
                    cachedInfo.m_guild = info.m_guild;
                    cachedInfo.m_name = info.m_name;
                    cachedInfo.m_codeName = info.m_codeName;
                    cachedInfo.m_languageType = info.m_languageType;
                    cachedInfo.m_memberCount = info.m_memberCount;
                    cachedInfo.m_baseSolarSystem = info.m_baseSolarSystem;
                    cachedInfo.m_baseStation = info.m_baseStation;
                    cachedInfo.m_joinType = info.m_joinType;
                    cachedInfo.m_logoInfo = info.m_logoInfo;
                    cachedInfo.m_allianceId = info.m_allianceId;
                    cachedInfo.m_allianceName = info.m_allianceName;
                    // The existing cached object is updated field by field rather than replaced.
                    // Any reference handed out earlier by GetGuildSimpleInfoById therefore sees
                    // the new values and the renewed 60 second expiry.
                    cachedInfo.m_CachedTime = m_playerCtxClient.GetCurrServerTime().AddSeconds(60);
                }
                else
                {
                    // The caller's object is stored as is, so later refreshes change that same
                    // instance in place.
                    info.m_CachedTime = m_playerCtxClient.GetCurrServerTime().AddSeconds(60);
                    // Storing by m_guild means an entry whose m_guild differs from the id it was
                    // requested under is never found by that requested id.
                    m_guildSimpleInfosCache[info.m_guild] = info;
                }
            }
        }

        /// <summary>
        /// Alliance version of the overload above, with the same return rule. The result is false
        /// whenever needReqAllianceIdList is not empty after the loop, including ids that were
        /// already in it.
        /// </summary>
        public bool TryGetGuildSimpleInfoList(List<uint> allianceIdList, out List<AllianceBasicInfo> allianceBasicInfoList, ref List<uint> needReqAllianceIdList)
        {
            if (__Hotfix_TryGetGuildSimpleInfoList_0 != null)
            {
                return __Hotfix_TryGetGuildSimpleInfoList_0(this, allianceIdList, out allianceBasicInfoList, ref needReqAllianceIdList);
            }

            // Same flow as the guild overload: a fresh result list, true for a null or empty id
            // list, and missing ids appended to a list that must be non-null.
            allianceBasicInfoList = new List<AllianceBasicInfo>();
            if (allianceIdList == null || allianceIdList.Count == 0)
            {
                return true;
            }

            foreach (var allianceId in allianceIdList)
            {
                // Expired and missing alliances are treated alike, so both go to the request list.
                AllianceBasicInfo info = GetAllianceBasicInfoById(allianceId);
                if (info == null)
                {
                    needReqAllianceIdList.Add(allianceId);
                }
                else
                {
                    allianceBasicInfoList.Add(info);
                }
            }
            return needReqAllianceIdList.Count == 0;
        }

        public AllianceBasicInfo GetAllianceBasicInfoById(uint allianceId)
        {
            if (__Hotfix_GetAllianceBasicInfoById != null)
            {
                return __Hotfix_GetAllianceBasicInfoById(this, allianceId);
            }

            // Like the guild cache, this reads m_playerCtxClient directly and compares with a
            // strict greater-than, so an entry is still served at exactly its expiry time.
            AllianceBasicInfo allianceBasicInfo = null;
            // Same 60 second rule as the guild cache, here using m_cacheExpireTime. A null entry
            // or an expired one is reported as missing so the caller asks the server again.
            if (!m_allianceBasicInfosCache.TryGetValue(allianceId, out allianceBasicInfo) || allianceBasicInfo == null
                || m_playerCtxClient.GetCurrServerTime() > allianceBasicInfo.m_cacheExpireTime)
            {
                return null;
            }
            return allianceBasicInfo;
        }

        public void UpdateAllianceBasicInfoCache(List<AllianceBasicInfo> newInfoList)
        {
            if (__Hotfix_UpdateAllianceBasicInfoCache != null)
            {
                __Hotfix_UpdateAllianceBasicInfoCache(this, newInfoList);
                return;
            }

            // A null or empty list leaves the cache untouched.
            if (newInfoList == null || newInfoList.Count == 0)
            {
                return;
            }

            foreach (var info in newInfoList)
            {
                if (info == null)
                {
                    continue;
                }
                AllianceBasicInfo cachedInfo;
                // Keyed by m_allianceId. A repeated id in one list is copied into the instance
                // stored for its first occurrence, so the last values win and the expiry is
                // renewed.
                if (m_allianceBasicInfosCache.TryGetValue(info.m_allianceId, out cachedInfo) && cachedInfo != null)
                {
                    cachedInfo.m_allianceId = info.m_allianceId;
                    cachedInfo.m_announcement = info.m_announcement;
                    cachedInfo.m_createGameUserId = info.m_createGameUserId;
                    cachedInfo.m_createGameUserName = info.m_createGameUserName;
                    cachedInfo.m_createGuildId = info.m_createGuildId;
                    cachedInfo.m_createGuildCode = info.m_createGuildCode;
                    cachedInfo.m_createGuildName = info.m_createGuildName;
                    cachedInfo.m_createTime = info.m_createTime;
                    cachedInfo.m_leaderGuildId = info.m_leaderGuildId;
                    cachedInfo.m_leaderGuildCode = info.m_leaderGuildCode;
                    cachedInfo.m_leaderGuildName = info.m_leaderGuildName;
                    cachedInfo.m_occupiedSolarSystemCount = info.m_occupiedSolarSystemCount;
                    cachedInfo.m_name = info.m_name;
                    cachedInfo.m_languageType = info.m_languageType;
                    cachedInfo.m_totalGameUserCount = info.m_totalGameUserCount;
                    cachedInfo.m_logoInfo = info.m_logoInfo;
                    cachedInfo.m_totalGuildCount = info.m_totalGuildCount;
                    // Copies field by field into the cached instance so earlier references stay
                    // current. A field added to AllianceBasicInfo must also be copied here, or it
                    // will keep its old value.
                    cachedInfo.m_cacheExpireTime = m_playerCtxClient.GetCurrServerTime().AddSeconds(60);
                }
                else
                {
                    info.m_cacheExpireTime = m_playerCtxClient.GetCurrServerTime().AddSeconds(60);
                    // The caller's instance becomes the cached object. Changing it after this call
                    // changes what later lookups return.
                    m_allianceBasicInfosCache[info.m_allianceId] = info;
                }
            }
        }

        public void UpdateCurrAvailableTeleportTunnelInfo(List<GuildTeleportTunnelEffectInfoClient> list)
        {
            if (__Hotfix_UpdateCurrAvailableTeleportTunnelInfo != null)
            {
                __Hotfix_UpdateCurrAvailableTeleportTunnelInfo(this, list);
                return;
            }

            // With no guild data container the list is dropped silently.
            // GetCurrAvailableTeleportTunnelInfo will then return null rather than an empty list.
            if (m_guildDC == null)
            {
                return;
            }
            m_guildDC.UpdateCurrAvailableTeleportTunnelInfo(list);
        }

        public List<GuildTeleportTunnelEffectInfoClient> GetCurrAvailableTeleportTunnelInfo()
        {
            if (__Hotfix_GetCurrAvailableTeleportTunnelInfo != null)
            {
                return __Hotfix_GetCurrAvailableTeleportTunnelInfo(this);
            }

            // Returns null, not a shared empty list as the alliance list getters do, so callers
            // must null-check.
            if (m_guildDC == null)
            {
                return null;
            }
            return m_guildDC.GetCurrAvailableTeleportTunnelInfo();
        }

        public void UpdateGuildAntiTeleportInfoList(List<GuildAntiTeleportEffectInfo> list, int dataVersion)
        {
            if (__Hotfix_UpdateGuildAntiTeleportInfoList != null)
            {
                __Hotfix_UpdateGuildAntiTeleportInfoList(this, list, dataVersion);
                return;
            }

            // The list and its dataVersion go to the same container that
            // GetAntiTeleportEffectInfoVersion reads from. Both are dropped when m_guildDC is
            // null.
            if (m_guildDC == null)
            {
                return;
            }
            m_guildDC.UpdateGuildAntiTeleportInfoList(list, dataVersion);
        }

        public int GetAntiTeleportEffectInfoVersion()
        {
            if (__Hotfix_GetAntiTeleportEffectInfoVersion != null)
            {
                return __Hotfix_GetAntiTeleportEffectInfoVersion(this);
            }

            // 0 is returned when no container exists, the same value as a version that was stored
            // as 0, so the two cases cannot be told apart here.
            if (m_guildDC == null)
            {
                return 0;
            }
            return m_guildDC.GetAntiTeleportEffectInfoVersion();
        }

        public List<GuildAntiTeleportEffectInfo> GetAllGuildAntiTeleportEffectList()
        {
            if (__Hotfix_GetAllGuildAntiTeleportEffectList != null)
            {
                return __Hotfix_GetAllGuildAntiTeleportEffectList(this);
            }

            // Checks m_guild, not m_guildDC, before calling through m_guildDC. A null m_guildDC is
            // not guarded here, unlike the tunnel methods above.
            if (m_guild == null)
            {
                return null;
            }
            return m_guildDC.GetAllGuildAntiTeleportEffectList();
        }

        public GuildAntiTeleportEffectInfo GetGuildAntiTeleportEffectBySolarSystemId(int destSolarSystemId)
        {
            if (__Hotfix_GetGuildAntiTeleportEffectBySolarSystemId != null)
            {
                return __Hotfix_GetGuildAntiTeleportEffectBySolarSystemId(this, destSolarSystemId);
            }

            // Returns null when no guild is loaded, whether or not a container exists.
            if (m_guild == null)
            {
                return null;
            }
            return m_guildDC.GetGuildAntiTeleportEffectBySolarSystemId(destSolarSystemId);
        }

        public GuildAntiTeleportEffectInfo GetGuildAntiTeleportEffectById(UInt64 instanceId)
        {
            if (__Hotfix_GetGuildAntiTeleportEffectById != null)
            {
                return __Hotfix_GetGuildAntiTeleportEffectById(this, instanceId);
            }

            // Same guard on m_guild as the lookup by solar system above.
            if (m_guild == null)
            {
                return null;
            }
            return m_guildDC.GetGuildAntiTeleportEffectById(instanceId);
        }

        /// <summary>
        /// Has only a getter, which returns the stored view info object itself and not a copy.
        /// </summary>
        public GuildDiplomacyFriendlyViewInfo GuildDiplomacyFriendlyViewInfo
        {
            get
            {
                if (__Hotfix_get_GuildDiplomacyFriendlyViewInfo != null)
                {
                    return __Hotfix_get_GuildDiplomacyFriendlyViewInfo(this);
                }

                return m_guildDiplomacyFriendlyViewInfo;
            }
        }

        public GuildDiplomacyEnemyViewInfo GuildDiplomacyEnemyViewInfo
        {
            get
            {
                if (__Hotfix_get_GuildDiplomacyEnemyViewInfo != null)
                {
                    return __Hotfix_get_GuildDiplomacyEnemyViewInfo(this);
                }

                return m_guildDiplomacyEnemyViewInfo;
            }
        }

        protected ILBPlayerContextClient PlayerCtxClient
        {
            get
            {
                if (__Hotfix_get_PlayerCtxClient != null)
                {
                    return __Hotfix_get_PlayerCtxClient(this);
                }

                // Resolved lazily from m_playerCtx and kept once found. The result is null if
                // m_playerCtx does not implement ILBPlayerContextClient.
                if (m_playerCtxClient == null)
                {
                    m_playerCtxClient = m_playerCtx as ILBPlayerContextClient;
                }

                return m_playerCtxClient;
            }
        }

        private IIGuildDataContainerForPlayerCtxClient GuildPlayerDC
        {
            get
            {
                if (__Hotfix_get_GuildPlayerDC != null)
                {
                    return __Hotfix_get_GuildPlayerDC(this);
                }

                // The cast is repeated on every read and its result is not kept, unlike
                // PlayerCtxClient. It gives null when m_guildPlayerDC does not implement the
                // client interface.
                return m_guildPlayerDC as IIGuildDataContainerForPlayerCtxClient;
            }
        }

        //Alliance
        public void RefreshAllianceMemberList(List<AllianceMemberInfo> memberList)
        {
            if (__Hotfix_RefreshAllianceMemberList != null)
            {
                __Hotfix_RefreshAllianceMemberList(this, memberList);
                return;
            }

            // With no alliance loaded the member list is dropped. It is not kept for an alliance
            // created later.
            if (m_alliance == null)
            {
                return;
            }
            m_alliance.RefreshMemberList(memberList);
        }

        public void RefreshAllianceInfo(AllianceInfo info)
        {
            if (__Hotfix_RefreshAllianceInfo != null)
            {
                __Hotfix_RefreshAllianceInfo(this, info);
                return;
            }

            // Goes through InitAlliance, so it creates the alliance when none exists. Unlike
            // OnAllianceCreate and OnAllianceInviteAccept, it does not pass the alliance id, name
            // or logo on to m_guild.
            InitAlliance(info);
        }

        public void RefreshGuildAllianceInviteList(List<GuildAllianceInviteInfo> inviteList)
        {
            if (__Hotfix_RefreshGuildAllianceInviteList != null)
            {
                __Hotfix_RefreshGuildAllianceInviteList(this, inviteList);
                return;
            }

            // Without a loaded guild the invites are dropped.
            if (m_guild == null)
            {
                return;
            }
            m_guild.RefreshAllianceInviteList(inviteList);
        }

        public void OnAllianceLeaderTransfer(uint newLeaderGuildId)
        {
            if (__Hotfix_OnAllianceLeaderTransfer != null)
            {
                __Hotfix_OnAllianceLeaderTransfer(this, newLeaderGuildId);
                return;
            }

            if (m_alliance == null)
            {
                return;
            }
            // Passes this player's own guild id along with the new leader's, so the alliance can
            // update both guilds' roles.
            m_alliance.AllianceLeaderTransfer(GetGuildId(), newLeaderGuildId);
        }

        public void OnAllianceInviteAccept(AllianceInfo info)
        {
            if (__Hotfix_OnAllianceInviteAccept != null)
            {
                __Hotfix_OnAllianceInviteAccept(this, info);
                return;
            }

            // Creates the alliance or refreshes it, then clears all pending guild invites, because
            // none of them still applies once one is accepted.
            InitAlliance(info);
            if (m_guild != null)
            {
                m_guild.RefreshAllianceInviteList(new List<GuildAllianceInviteInfo>());
            }
            // info.m_basicInfo is dereferenced without a check, so an accepted AllianceInfo must
            // carry its basic info.
            OnGuildAllianceInfoChange(info.m_allianceId, info.m_basicInfo.m_name, info.m_basicInfo.m_logoInfo);
        }

        public void OnAllianceInviteRemove(UInt64 instanceId)
        {
            if (__Hotfix_OnAllianceInviteRemove != null)
            {
                __Hotfix_OnAllianceInviteRemove(this, instanceId);
                return;
            }

            // Removing an invite that is not present is left to the guild object. Nothing is done
            // here when no guild is loaded.
            if (m_guild != null)
            {
                m_guild.AllianceInviteRemove(instanceId);
            }
        }

        public void OnAllianceInviteSend(AllianceInviteInfo invite)
        {
            if (__Hotfix_OnAllianceInviteSend != null)
            {
                __Hotfix_OnAllianceInviteSend(this, invite);
                return;
            }

            // Invites the alliance sends to guilds are recorded on the alliance object. Invites a
            // guild receives go through OnGuildAllianceInviteUnread.
            if (m_alliance == null)
            {
                return;
            }
            m_alliance.AllianceInvite(invite);
        }

        public void OnAllianceMemberLeave()
        {
            if (__Hotfix_OnAllianceMemberLeave != null)
            {
                __Hotfix_OnAllianceMemberLeave(this);
                return;
            }

            // Leaving and dismissal both drop the alliance object. Both tell the guild its
            // alliance id is now 0, with an empty name and no logo.
            m_alliance = null;
            OnGuildAllianceInfoChange(0, string.Empty, null);
        }

        public void OnAllianceDismiss()
        {
            if (__Hotfix_OnAllianceDismiss != null)
            {
                __Hotfix_OnAllianceDismiss(this);
                return;
            }

            // The guild still receives the cleared alliance info while m_guild is null. In that
            // case OnGuildAllianceInfoChange returns early and only m_alliance is dropped.
            m_alliance = null;
            OnGuildAllianceInfoChange(0, string.Empty, null);
        }

        public void OnAllianceMemberRemove(uint removedGuildId)
        {
            if (__Hotfix_OnAllianceMemberRemove != null)
            {
                __Hotfix_OnAllianceMemberRemove(this, removedGuildId);
                return;
            }

            // Removing another guild only changes the alliance's member data. The alliance info
            // stored on this player's guild is left as it is.
            if (m_alliance == null)
            {
                return;
            }
            m_alliance.AllianceMemberRemove(removedGuildId);
        }

        public void OnAllianceCreate(AllianceInfo alliance, int guildTradeMoneyCost = 0)
        {
            if (__Hotfix_OnAllianceCreate != null)
            {
                __Hotfix_OnAllianceCreate(this, alliance, guildTradeMoneyCost);
                return;
            }

            // The alliance is set up before the m_guild check, so it exists even when no guild is
            // loaded. In that case the trade money cost and the guild alliance info update are
            // both skipped.
            InitAlliance(alliance);
            if (m_guild == null)
            {
                return;
            }
            // The cost is passed in negated, so a positive guildTradeMoneyCost lowers the guild's
            // trade money. The default of 0 leaves the balance unchanged.
            m_guild.GuildTradeMoneyModify(-guildTradeMoneyCost, GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyAllianceCreateOutcome);
            // Runs after the trade money change, so the guild already knows the cost when it
            // learns its new alliance id.
            OnGuildAllianceInfoChange(alliance.m_allianceId, alliance.m_basicInfo.m_name, alliance.m_basicInfo.m_logoInfo);
        }

        public void OnAllianceNameSet(string name)
        {
            if (__Hotfix_OnAllianceNameSet != null)
            {
                __Hotfix_OnAllianceNameSet(this, name);
                return;
            }

            if (m_alliance == null)
            {
                return;
            }
            // Only the alliance object is renamed. This method does not call
            // OnGuildAllianceInfoChange, so the alliance name stored on m_guild keeps its old
            // value.
            m_alliance.AllianceNameSet(name);
        }

        public void OnAllianceLogoSet(AllianceLogoInfo logo)
        {
            if (__Hotfix_OnAllianceLogoSet != null)
            {
                __Hotfix_OnAllianceLogoSet(this, logo);
                return;
            }

            if (m_alliance == null)
            {
                return;
            }
            // As with the name, the new logo is not passed to m_guild here.
            m_alliance.AllianceLogoSet(logo);
        }

        public void OnAllianceRegionAndAnnouncementSet(int languageType, string announcement)
        {
            if (__Hotfix_OnAllianceRegionAndAnnouncementSet != null)
            {
                __Hotfix_OnAllianceRegionAndAnnouncementSet(this, languageType, announcement);
                return;
            }

            if (m_alliance == null)
            {
                return;
            }
            // Region is set before the announcement. Both use the one null check above.
            m_alliance.AllianceRegionSet(languageType);
            m_alliance.AllianceAnnouncementSet(announcement);
        }

        public AllianceInfo GetAllianceInfo()
        {
            if (__Hotfix_GetAllianceInfo != null)
            {
                return __Hotfix_GetAllianceInfo(this);
            }

            // Builds a new AllianceInfo on each call from the three getters below. It returns null
            // only when no alliance is loaded.
            if (m_alliance == null)
            {
                return null;
            }
            // The id is copied from the basic info after the object is built, so m_allianceId
            // always matches m_basicInfo.
            var instance = new AllianceInfo
            {
                m_basicInfo = GetAllianceBasicInfo(),
                m_memberList = GetAllianceMemberList(),
                m_inviteList = GetAllianceInviteList(),
            };
            // m_basicInfo is dereferenced here, so this relies on the alliance object returning
            // non-null basic info.
            instance.m_allianceId = instance.m_basicInfo.m_allianceId;
            return instance;
        }

        public AllianceBasicInfo GetAllianceBasicInfo()
        {
            if (__Hotfix_GetAllianceBasicInfo != null)
            {
                return __Hotfix_GetAllianceBasicInfo(this);
            }

            if (m_alliance == null)
            {
                return null;
            }
            // Returns whatever object the alliance client gives back. No copy is made here.
            return m_alliance.GetAllianceBasicInfo();
        }

        public List<AllianceMemberInfo> GetAllianceMemberList()
        {
            if (__Hotfix_GetAllianceMemberList != null)
            {
                return __Hotfix_GetAllianceMemberList(this);
            }

            // Returns a shared empty list rather than null when there is no alliance. Callers must
            // not add to it.
            if (m_alliance == null)
            {
                return m_emptyAllianceMemberList;
            }
            return m_alliance.GetAllianceMemberList();
        }

        public List<GuildAllianceInviteInfo> GetGuildAllianceInviteList()
        {
            if (__Hotfix_GetGuildAllianceInviteList != null)
            {
                return __Hotfix_GetGuildAllianceInviteList(this);
            }

            // Same shared empty list pattern as GetAllianceMemberList. Callers must not add to the
            // returned list.
            if (m_guild == null)
            {
                return m_emptyGuildAllianceInviteList;
            }
            return m_guild.GetAllianceInviteList();
        }

        private List<AllianceInviteInfo> GetAllianceInviteList()
        {
            if (__Hotfix_GetAllianceInviteList != null)
            {
                return __Hotfix_GetAllianceInviteList(this);
            }

            if (m_alliance == null)
            {
                // Shared empty invite list when no alliance exists. It must stay empty, because
                // every such call returns the same object.
                return m_emptyAllianceInviteList;
            }
            return m_alliance.GetAllianceInviteList();
        }

        private void InitAlliance(AllianceInfo info)
        {
            if (__Hotfix_InitAlliance != null)
            {
                __Hotfix_InitAlliance(this, info);
                return;
            }

            // The first AllianceInfo creates and initialises the client. Later ones refresh that
            // same instance, so references to m_alliance stay valid.
            if (m_alliance == null)
            {
                m_alliance = new AllianceClient(info);
                // Initlize runs only once, right after construction. Later AllianceInfo values go
                // through Refresh and do not initialise again.
                m_alliance.Initlize();
            }
            else
            {
                m_alliance.Refresh(info);
            }
        }

        /// <summary>
        /// OnAllianceInviteAccept, OnAllianceCreate, OnAllianceMemberLeave and OnAllianceDismiss
        /// all call this method. An allianceId of 0 with an empty name and a null logo means the
        /// guild has no alliance.
        /// </summary>
        public void OnGuildAllianceInfoChange(uint allianceId, string allianceName, AllianceLogoInfo allianceLogo)
        {
            if (__Hotfix_OnGuildAllianceInfoChange != null)
            {
                __Hotfix_OnGuildAllianceInfoChange(this, allianceId, allianceName, allianceLogo);
                return;
            }

            if (m_guild == null)
            {
                return;
            }
            m_guild.OnAllianceInfoChange(allianceId, allianceName, allianceLogo);
        }

        public void OnGuildAllianceInviteUnread(GuildAllianceInviteInfo invite)
        {
            if (__Hotfix_OnGuildAllianceInviteUnread != null)
            {
                __Hotfix_OnGuildAllianceInviteUnread(this, invite);
                return;
            }

            if (m_guild == null)
            {
                // Without a loaded guild the received invite is dropped and no unread state is
                // recorded.
                return;
            }
            m_guild.OnReceiveAllianceInvite(invite);
        }

        public void OnAllianceGuildBattleSimpleReportInfoAck(AllianceGuildBattleSimpleReportInfoAck ack)
        {
            if (__Hotfix_OnAllianceGuildBattleSimpleReportInfoAck != null)
            {
                __Hotfix_OnAllianceGuildBattleSimpleReportInfoAck(this, ack);
                return;
            }

            // Clears the old reports first, so an ack with an empty list leaves no reports at all.
            // Any caller that holds the list from GetAllianceGuildBattleSimpleReportInfoList sees
            // this change, because that getter returns this same list.
            m_allianceProcessingGuildBattleSimpleReportInfos.Clear();
            foreach (var proBattleSimpleReportInfo in ack.GuildBattleSimpleReportInfoList)
            {
                var battleSimpleReportInfo = CommonLogicUtil.Convert2GuildBattleSimpleReportInfo(proBattleSimpleReportInfo);
                m_allianceProcessingGuildBattleSimpleReportInfos.Add(battleSimpleReportInfo);
            }

            // Orders reports so battles in FirstHalf or SecondHalf come before all others. Within
            // the in-battle group, the latest m_currStatusStartTime comes first. Within the rest,
            // the latest m_currStatusEndTime comes first. The list is rebuilt from the ack each
            // time, so the order holds only until the next ack.
            m_allianceProcessingGuildBattleSimpleReportInfos.Sort((GuildBattleSimpleReportInfo lhs, GuildBattleSimpleReportInfo rhs)=>
                {
                    // List.Sort is not stable, so reports with equal keys may come out in any
                    // order. Example: A is FirstHalf started 10:00, B is SecondHalf started 10:30,
                    // C ended 09:00 and D ended 09:45. The order is B, A, D, C.
                    if (lhs.m_status == GuildBattleStatus.FirstHalf || lhs.m_status == GuildBattleStatus.SecondHalf)
                    {
                        if (rhs.m_status == GuildBattleStatus.FirstHalf || rhs.m_status == GuildBattleStatus.SecondHalf)
                        {
                            return rhs.m_currStatusStartTime.CompareTo(lhs.m_currStatusStartTime);
                        }
                        else
                        {
                            return -1; // 战斗中在最前
                        }
                    }
                    else
                    {
                        if (rhs.m_status == GuildBattleStatus.FirstHalf || rhs.m_status == GuildBattleStatus.SecondHalf)
                        {
                            return 1;
                        }
                        else
                        {
                            return rhs.m_currStatusEndTime.CompareTo(lhs.m_currStatusEndTime);
                        }
                    }
                });
        }

        public List<GuildBattleSimpleReportInfo> GetAllianceGuildBattleSimpleReportInfoList()
        {
            if (__Hotfix_GetAllianceGuildBattleSimpleReportInfoList != null)
            {
                return __Hotfix_GetAllianceGuildBattleSimpleReportInfoList(this);
            }

            // Returns the live list that the ack handler clears and refills. It is not a copy.
            return m_allianceProcessingGuildBattleSimpleReportInfos;
        }

        public bool CheckForAntiTeleportInfoReq(string gameUserId, out int errCode)
        {
            if (__Hotfix_CheckForAntiTeleportInfoReq != null)
            {
                return __Hotfix_CheckForAntiTeleportInfoReq(this, gameUserId, out errCode);
            }

            // Guild id 0 means the player is in no guild. Returns -1800 before m_guild is used.
            if (GetGuildId() == 0)
            {
                errCode = -1800;
                return false;
            }
            // A guild id other than 0 is taken to mean m_guild is loaded, since m_guild is used
            // here without a null check.
            return m_guild.CheckForAntiTeleportInfoReq(gameUserId, out errCode);
        }

        public bool CheckForActivateAntiTeleportEffect(string gameUserId, UInt64 buildingInsId, out int errCode)
        {
            if (__Hotfix_CheckForActivateAntiTeleportEffect != null)
            {
                return __Hotfix_CheckForActivateAntiTeleportEffect(this, gameUserId, buildingInsId, out errCode);
            }

            // Checks run in a fixed order: guild membership first (-1800), then the job permission
            // (-3201), then the guild's own check, which sets errCode itself. The first failing
            // check decides the code.
            if (GetGuildId() == 0)
            {
                errCode = -1800;
                return false;
            }

            // The job permission is checked here before the guild's own check runs. A player
            // without GuildPermission_AntiTeleportActivate gets -3201 and the guild check is
            // skipped.
            var guildJobs = GetGuildJob();
            if (!GuildMemberBase.HasPermission(guildJobs, GuildPermission.GuildPermission_AntiTeleportActivate))
            {
                errCode = -3201;
                return false;
            }
            return m_guild.CheckForActivateAntiTeleportEffect(gameUserId, buildingInsId, out errCode);
        }

        public void AddOrUpdateGuildFlagShipHangarInfo(ProGuildFlagShipHangarDetailInfo proShipHangarDetailInfo, string hangarLocker)
        {
            if (__Hotfix_AddOrUpdateGuildFlagShipHangarInfo != null)
            {
                __Hotfix_AddOrUpdateGuildFlagShipHangarInfo(this, proShipHangarDetailInfo, hangarLocker);
                return;
            }

            // m_guild is not null-checked. hangarLocker is passed on unchanged together with the
            // hangar details.
            m_guild.AddOrUpdateGuildFlagShipHangarInfo(proShipHangarDetailInfo, hangarLocker);
        }

        public void UpdateFlagShipHangarLockMaster(string masterId)
        {
            if (__Hotfix_UpdateFlagShipHangarLockMaster != null)
            {
                __Hotfix_UpdateFlagShipHangarLockMaster(this, masterId);
                return;
            }

            // Hands the id straight to the guild's hangar lock data. m_guild must be loaded.
            m_guild.UpdateShipHangarLockMaster(masterId);
        }

        public bool UnpackFlagShipFromItemStore(UInt64 shipHangarInsId, UInt64 shipPackedItemInsId, int hangarIndex, ulong shipUnpackedItemInsId, int unpackedItemIndex, DateTime currTime)
        {
            if (__Hotfix_UnpackFlagShipFromItemStore != null)
            {
                return __Hotfix_UnpackFlagShipFromItemStore(this, shipHangarInsId, shipPackedItemInsId, hangarIndex, shipUnpackedItemInsId, unpackedItemIndex, currTime);
            }

            // The result is the guild's own result. currTime comes from the caller and is not read
            // from server time here.
            return m_guild.UnpackShipFromItemStore(shipHangarInsId, shipPackedItemInsId, hangarIndex, shipUnpackedItemInsId, unpackedItemIndex, currTime);
        }
    }
}

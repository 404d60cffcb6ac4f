// Stand-in for the game server: the alliances of guilds, server-wide, kept in memory for the server's run.
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class AccountStore
    {
        public class Alliance
        {
            public uint Id;
            public string Name;
            public int LanguageType;
            public ProAllianceLogoInfo Logo;
            public uint LeaderGuildId;
            public uint CreateGuildId;
            public string CreateUserId;
            public DateTime CreateTime;
            public string Announcement = string.Empty;
            // The last changes of the region and the announcement, and the last alliance mail.
            public DateTime RegionTime;
            public DateTime AnnouncementTime;
            public DateTime MailTime;
            // The member guilds' ids, the leader's first, with the time each joined.
            public readonly List<uint> Members = new List<uint>();
            public readonly Dictionary<uint, DateTime> JoinTimes = new Dictionary<uint, DateTime>();
            public readonly List<AllianceInvite> Invites = new List<AllianceInvite>();
        }

        public class AllianceInvite
        {
            public ulong InstanceId;
            public uint GuildId;
            public string InviterUserId;
            public DateTime CreateTime;
            public DateTime ExpireTime;
        }

        private readonly Dictionary<uint, Alliance> m_alliances = new Dictionary<uint, Alliance>();
        // Each guild's alliance, and the time a guild last left one (the rejoin wait).
        private readonly Dictionary<uint, uint> m_guildAlliances = new Dictionary<uint, uint>();
        private readonly Dictionary<uint, DateTime> m_allianceLeaveTimes = new Dictionary<uint, DateTime>();
        private uint m_lastAllianceId;
        private ulong m_lastAllianceInviteId;

        public Alliance FindAlliance(uint allianceId)
        {
            lock (m_lock)
            {
                Alliance alliance;
                return m_alliances.TryGetValue(allianceId, out alliance) ? alliance : null;
            }
        }

        public Alliance GuildAlliance(uint guildId)
        {
            lock (m_lock)
            {
                uint allianceId;
                return m_guildAlliances.TryGetValue(guildId, out allianceId) ? FindAlliance(allianceId) : null;
            }
        }

        // The guild of the account's character when its leader asks; else the client's error code.
        private int LeaderGuild(Account account, out Guild guild)
        {
            guild = FindGuild(account.Character.GuildId);
            if (guild == null)
            {
                return ErrorCode.ErrCodeGuildYouHaveNoGuild;
            }
            return guild.LeaderUserId == account.GameUserId ? 0 : ErrorCode.ErrCodeAllianceYouAreNotGuildLeader;
        }

        /// <summary>
        /// Founds an alliance with the leader's guild as its leader guild, by the client's name rule
        /// (GuildBase.NameRegex, no leading space); the guild's wallet pays ConfigableConst 256.
        /// </summary>
        public int CreateAlliance(Account account, AllianceCreateReq req, DateTime now, out Alliance alliance, out int cost)
        {
            lock (m_lock)
            {
                alliance = null;
                cost = m_constants.Get(ConfigableConstId.ConfigableConstId_AllianceCreateGuildTradeMoneyCost);
                Guild guild;
                var result = LeaderGuild(account, out guild);
                if (result != 0)
                {
                    return result == ErrorCode.ErrCodeAllianceYouAreNotGuildLeader ? ErrorCode.ErrCodeAllianceOnlyLeaderCanCreateAlliance : result;
                }
                if (m_guildAlliances.ContainsKey(guild.Id))
                {
                    return ErrorCode.ErrCodeAllianceYouAreInAllianceAlready;
                }
                if (account.Character.IsInSpace)
                {
                    return ErrorCode.ErrCodeAllianceMustInSpaceStation;
                }
                if (string.IsNullOrEmpty(req.AllianceName) || req.AllianceName[0] == ' ' || !GuildBase.NameRegex.IsMatch(req.AllianceName))
                {
                    return ErrorCode.ErrCodeAllianceNameInvalid;
                }
                foreach (var other in m_alliances.Values)
                {
                    if (string.Equals(other.Name, req.AllianceName, StringComparison.OrdinalIgnoreCase))
                    {
                        return ErrorCode.ErrCodeAllianceNameDuplicate;
                    }
                }
                if (guild.TradeMoney < (ulong)cost)
                {
                    return ErrorCode.ErrCodeAllianceGuildTradeMoneyNotEnough;
                }
                guild.TradeMoney -= (ulong)cost;
                alliance = new Alliance
                {
                    Id = ++m_lastAllianceId,
                    Name = req.AllianceName,
                    LanguageType = req.LanguageType,
                    Logo = req.LogoInfo ?? new ProAllianceLogoInfo(),
                    LeaderGuildId = guild.Id,
                    CreateGuildId = guild.Id,
                    CreateUserId = account.GameUserId,
                    CreateTime = now,
                };
                m_alliances.Add(alliance.Id, alliance);
                AddAllianceMember(alliance, guild.Id, now);
                return 0;
            }
        }

        private void AddAllianceMember(Alliance alliance, uint guildId, DateTime now)
        {
            alliance.Members.Add(guildId);
            alliance.JoinTimes[guildId] = now;
            m_guildAlliances[guildId] = alliance.Id;
            alliance.Invites.RemoveAll(invite => invite.GuildId == guildId);
        }

        /// <summary>
        /// The leader guild's leader invites a guild with no alliance, once while an invite waits;
        /// the invite lasts ConfigableConst 265 hours.
        /// </summary>
        public int InviteToAlliance(Account account, uint guildId, DateTime now, out Alliance alliance, out AllianceInvite invite)
        {
            lock (m_lock)
            {
                invite = null;
                Guild guild;
                var result = LeaderGuild(account, out guild);
                alliance = guild != null ? GuildAlliance(guild.Id) : null;
                if (result != 0)
                {
                    return result;
                }
                if (alliance == null)
                {
                    return ErrorCode.ErrCodeAllianceYouAreNotInAlliance;
                }
                if (alliance.LeaderGuildId != guild.Id)
                {
                    return ErrorCode.ErrCodeAllianceNotLeaderInLeaderGuild;
                }
                if (FindGuild(guildId) == null)
                {
                    return ErrorCode.ErrCodeAllianceMemberGuildNotExist;
                }
                if (m_guildAlliances.ContainsKey(guildId))
                {
                    return ErrorCode.ErrCodeAllianceInviteeGuildAlreadyInAlliance;
                }
                if (alliance.Invites.Exists(i => i.GuildId == guildId && i.ExpireTime > now))
                {
                    return ErrorCode.ErrCodeAllianceGuildAlreadyInvited;
                }
                invite = new AllianceInvite
                {
                    InstanceId = ++m_lastAllianceInviteId,
                    GuildId = guildId,
                    InviterUserId = account.GameUserId,
                    CreateTime = now,
                    ExpireTime = now.AddHours(m_constants.Get(ConfigableConstId.ConfigableConstId_AllianceInviteExpireTimeHours)),
                };
                alliance.Invites.Add(invite);
                return 0;
            }
        }

        // The unexpired invites to the guild, from every alliance.
        public List<ProGuildAllianceInviteInfo> ListGuildAllianceInvites(uint guildId, DateTime now)
        {
            lock (m_lock)
            {
                var list = new List<ProGuildAllianceInviteInfo>();
                foreach (var alliance in m_alliances.Values)
                {
                    foreach (var invite in alliance.Invites)
                    {
                        if (invite.GuildId == guildId && invite.ExpireTime > now)
                        {
                            list.Add(BuildGuildAllianceInvite(alliance, invite));
                        }
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// The invited guild's leader answers an unexpired invite: accepted, the guild joins the
        /// alliance (after the rejoin wait of ConfigableConst 259 hours since it last left one);
        /// refused, the invite is gone.
        /// </summary>
        public int AnswerAllianceInvite(Account account, uint allianceId, ulong instanceId, bool accept, DateTime now, out Alliance alliance)
        {
            lock (m_lock)
            {
                Guild guild;
                var result = LeaderGuild(account, out guild);
                alliance = FindAlliance(allianceId);
                if (result != 0)
                {
                    return result;
                }
                if (alliance == null)
                {
                    return ErrorCode.ErrCodeAllianceNotExist;
                }
                var invite = alliance.Invites.Find(i => i.InstanceId == instanceId && i.GuildId == guild.Id && i.ExpireTime > now);
                if (invite == null)
                {
                    return ErrorCode.ErrCodeAllianceNotExist;
                }
                if (!accept)
                {
                    alliance.Invites.Remove(invite);
                    return 0;
                }
                if (m_guildAlliances.ContainsKey(guild.Id))
                {
                    return ErrorCode.ErrCodeAllianceYouAreInAllianceAlready;
                }
                DateTime left;
                if (m_allianceLeaveTimes.TryGetValue(guild.Id, out left) &&
                    left.AddHours(m_constants.Get(ConfigableConstId.ConfigableConstId_AllianceRejoinCDHours)) > now)
                {
                    return ErrorCode.ErrCodeAllianceInRejoinCDPeriod;
                }
                AddAllianceMember(alliance, guild.Id, now);
                return 0;
            }
        }

        /// <summary>
        /// The guild's leader takes it out of its alliance; the leader guild may not leave.
        /// </summary>
        public int LeaveAlliance(Account account, DateTime now, out Alliance alliance)
        {
            lock (m_lock)
            {
                Guild guild;
                var result = LeaderGuild(account, out guild);
                alliance = guild != null ? GuildAlliance(guild.Id) : null;
                if (result != 0)
                {
                    return result;
                }
                if (alliance == null)
                {
                    return ErrorCode.ErrCodeAllianceYouAreNotInAlliance;
                }
                if (alliance.LeaderGuildId == guild.Id)
                {
                    return ErrorCode.ErrCodeAllianceLeaderCanNotLeaveAlliance;
                }
                alliance.Members.Remove(guild.Id);
                alliance.JoinTimes.Remove(guild.Id);
                m_guildAlliances.Remove(guild.Id);
                m_allianceLeaveTimes[guild.Id] = now;
                return 0;
            }
        }

        // The alliance the account's guild leads, when its leader asks docked about this alliance;
        // else the client's error code.
        private int LeaderAlliance(Account account, uint allianceId, out Guild guild, out Alliance alliance)
        {
            var result = LeaderGuild(account, out guild);
            alliance = guild != null ? GuildAlliance(guild.Id) : null;
            if (result != 0)
            {
                return result;
            }
            if (alliance == null)
            {
                return ErrorCode.ErrCodeAllianceYouAreNotInAlliance;
            }
            if (alliance.Id != allianceId)
            {
                return ErrorCode.ErrCodeAllianceNotExist;
            }
            if (alliance.LeaderGuildId != guild.Id)
            {
                return ErrorCode.ErrCodeAllianceNotLeaderInLeaderGuild;
            }
            return account.Character.IsInSpace ? ErrorCode.ErrCodeAllianceMustInSpaceStation : 0;
        }

        // The alliances whose name holds the key, in any case (the diplomacy screen's search).
        public List<ProAllianceBasicInfo> SearchAlliances(string key)
        {
            lock (m_lock)
            {
                return m_alliances.Values.Where(alliance => alliance.Name.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0)
                    .Select(BuildAllianceBasicInfo).ToList();
            }
        }

        /// <summary>
        /// The leader guild's leader removes a member guild; the removed guild waits the rejoin
        /// time as one that left. The leader guild is not removed.
        /// </summary>
        public int RemoveAllianceMember(Account account, uint allianceId, uint guildId, DateTime now, out Alliance alliance)
        {
            lock (m_lock)
            {
                Guild guild;
                var result = LeaderAlliance(account, allianceId, out guild, out alliance);
                if (result != 0)
                {
                    return result;
                }
                if (guildId == guild.Id)
                {
                    return ErrorCode.ErrCodeAllianceLeaderCanNotLeaveAlliance;
                }
                if (!alliance.Members.Contains(guildId))
                {
                    return ErrorCode.ErrCodeAllianceMemberGuildNotExist;
                }
                alliance.Members.Remove(guildId);
                alliance.JoinTimes.Remove(guildId);
                m_guildAlliances.Remove(guildId);
                m_allianceLeaveTimes[guildId] = now;
                return 0;
            }
        }

        /// <summary>
        /// The leader guild's leader hands the alliance over to another member guild.
        /// </summary>
        public int TransferAllianceLeader(Account account, uint allianceId, uint guildId, out Alliance alliance)
        {
            lock (m_lock)
            {
                Guild guild;
                var result = LeaderAlliance(account, allianceId, out guild, out alliance);
                if (result != 0)
                {
                    return result;
                }
                if (guildId == guild.Id)
                {
                    return ErrorCode.ErrCodeAllianceCannotTransferLeaderToSelf;
                }
                if (!alliance.Members.Contains(guildId))
                {
                    return ErrorCode.ErrCodeAllianceMemberGuildNotExist;
                }
                alliance.LeaderGuildId = guildId;
                return 0;
            }
        }

        /// <summary>
        /// The leader guild's leader dismisses the alliance: its guilds are in none, its invites gone.
        /// </summary>
        public int DismissAlliance(Account account, uint allianceId, out List<uint> members)
        {
            lock (m_lock)
            {
                Guild guild;
                Alliance alliance;
                members = new List<uint>();
                var result = LeaderAlliance(account, allianceId, out guild, out alliance);
                if (result != 0)
                {
                    return result;
                }
                members.AddRange(alliance.Members);
                foreach (var guildId in members)
                {
                    m_guildAlliances.Remove(guildId);
                }
                m_alliances.Remove(alliance.Id);
                return 0;
            }
        }

        /// <summary>
        /// The leader guild's leader renames the alliance by the founding name rule; the guild's
        /// wallet pays ConfigableConst 257.
        /// </summary>
        public int SetAllianceName(Account account, uint allianceId, string name, out Alliance alliance, out int cost)
        {
            lock (m_lock)
            {
                cost = m_constants.Get(ConfigableConstId.ConfigableConstId_AllianceNameChangeGuildTradeMoneyCost);
                Guild guild;
                var result = LeaderAlliance(account, allianceId, out guild, out alliance);
                if (result != 0)
                {
                    return result;
                }
                if (string.IsNullOrEmpty(name) || name[0] == ' ' || !GuildBase.NameRegex.IsMatch(name))
                {
                    return ErrorCode.ErrCodeAllianceNameInvalid;
                }
                if (m_alliances.Values.Any(other => string.Equals(other.Name, name, StringComparison.OrdinalIgnoreCase)))
                {
                    return ErrorCode.ErrCodeAllianceNameDuplicate;
                }
                if (guild.TradeMoney < (ulong)cost)
                {
                    return ErrorCode.ErrCodeAllianceGuildTradeMoneyNotEnough;
                }
                guild.TradeMoney -= (ulong)cost;
                alliance.Name = name;
                return 0;
            }
        }

        /// <summary>
        /// The leader guild's leader sets the alliance's logo; the guild's wallet pays ConfigableConst 258.
        /// </summary>
        public int SetAllianceLogo(Account account, AllianceLogoSetReq req, out Alliance alliance)
        {
            lock (m_lock)
            {
                var cost = m_constants.Get(ConfigableConstId.ConfigableConstId_AllianceLogoChangeGuildTradeMoneyCost);
                Guild guild;
                // The request names no alliance: the one of the leader's guild.
                alliance = GuildAlliance(account.Character.GuildId);
                var result = LeaderAlliance(account, alliance != null ? alliance.Id : 0, out guild, out alliance);
                if (result != 0)
                {
                    return result;
                }
                if (guild.TradeMoney < (ulong)cost)
                {
                    return ErrorCode.ErrCodeAllianceGuildTradeMoneyNotEnough;
                }
                guild.TradeMoney -= (ulong)cost;
                // Two layers in one, as the client reads them (LogoInfoExt): the background's in the high 16 bits.
                alliance.Logo = new ProAllianceLogoInfo { LayerId = (req.BgId << 16) | (req.PaintingId & 0xFFFF), LayerColor = (req.BgColorId << 16) | (req.PaintingColorId & 0xFFFF) };
                return 0;
            }
        }

        /// <summary>
        /// The leader guild's leader sets the alliance's region (a GuildAllianceLanguageType)
        /// and announcement: a changed region waits ConfigableConst 260 minutes after its last
        /// change, a changed announcement 261.
        /// </summary>
        public int SetAllianceRegionAndAnnouncement(Account account, uint allianceId, int languageType, string announcement, DateTime now, out Alliance alliance)
        {
            lock (m_lock)
            {
                Guild guild;
                var result = LeaderAlliance(account, allianceId, out guild, out alliance);
                if (result != 0)
                {
                    return result;
                }
                announcement = announcement ?? string.Empty;
                var regionChanged = languageType != alliance.LanguageType;
                var announcementChanged = announcement != alliance.Announcement;
                if (regionChanged && (languageType <= (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Invalid
                    || languageType >= (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Max))
                {
                    return ErrorCode.ErrCodeAllianceRegionError;
                }
                if (announcementChanged && !LogicBlockMailBase.CheckStringValidation(announcement))
                {
                    return ErrorCode.ErrCodeAllianceAnnouncementInvalid;
                }
                if (regionChanged && alliance.RegionTime.AddMinutes(m_constants.Get(ConfigableConstId.ConfigableConstId_AllianceRegionChangeCDMinutes)) > now)
                {
                    return ErrorCode.ErrCodeAllianceRegionSetInCDPeriod;
                }
                if (announcementChanged && alliance.AnnouncementTime.AddMinutes(m_constants.Get(ConfigableConstId.ConfigableConstId_AllianceAnnouncementChangeCDMinutes)) > now)
                {
                    return ErrorCode.ErrCodeAllianceAnnouncementSetInCDPeriod;
                }
                if (regionChanged)
                {
                    alliance.LanguageType = languageType;
                    alliance.RegionTime = now;
                }
                if (announcementChanged)
                {
                    alliance.Announcement = announcement;
                    alliance.AnnouncementTime = now;
                }
                return 0;
            }
        }

        /// <summary>
        /// A leader or manager of a member guild mails every member of the alliance's guilds (the
        /// client's title and content rule, LogicBlockMailBase.CheckMailSendForTitleContent), once
        /// in ConfigableConst 309 seconds; the receivers' mails are added to their mailboxes.
        /// </summary>
        public int SendAllianceMail(Account account, string title, string content, DateTime now, out List<PlayerCharacter> receivers)
        {
            lock (m_lock)
            {
                receivers = new List<PlayerCharacter>();
                var guild = FindGuild(account.Character.GuildId);
                var alliance = guild != null ? GuildAlliance(guild.Id) : null;
                if (alliance == null)
                {
                    return ErrorCode.ErrCodeAllianceYouAreNotInAlliance;
                }
                var jobs = MemberJobs(guild, account.GameUserId);
                if (!jobs.Contains(GuildJobType.GuildJobType_Leader) && !jobs.Contains(GuildJobType.GuildJobType_Manager))
                {
                    return ErrorCode.ErrCodeAllianceYouAreNotGuildLeader;
                }
                int check;
                if (!LogicBlockMailBase.CheckMailSendForTitleContent(title, content, out check))
                {
                    return check == ErrorCode.ErrCodeMailSendTitleError || check == ErrorCode.ErrCodeMailSendTitleToLong
                        ? ErrorCode.ErrCodeAllianceMailTitleInvalid : ErrorCode.ErrCodeAllianceMailContentInvalid;
                }
                if (alliance.MailTime.AddSeconds(m_constants.Get(ConfigableConstId.ConfigableConstId_AllianceMailSendCDSeconds)) > now)
                {
                    return ErrorCode.ErrCodeAllianceMailSendCD;
                }
                alliance.MailTime = now;
                foreach (var guildId in alliance.Members)
                {
                    foreach (var member in FindGuild(guildId).Members)
                    {
                        receivers.Add(m_accounts[member].Character);
                    }
                }
                return 0;
            }
        }

        // The online members of the guilds, for the alliance's notices.
        public List<ClientSession> OnlineGuildMembers(IEnumerable<uint> guildIds)
        {
            lock (m_lock)
            {
                var sessions = new List<ClientSession>();
                foreach (var guildId in guildIds)
                {
                    var guild = FindGuild(guildId);
                    if (guild == null)
                    {
                        continue;
                    }
                    foreach (var member in guild.Members)
                    {
                        var session = m_accounts[member].OnlineSession as ClientSession;
                        if (session != null)
                        {
                            sessions.Add(session);
                        }
                    }
                }
                return sessions;
            }
        }

        public ProGuildSimplestInfo BuildGuildSimplest(Guild guild)
        {
            lock (m_lock)
            {
                var alliance = GuildAlliance(guild.Id);
                return new ProGuildSimplestInfo
                {
                    Guid = guild.Id, Name = guild.Name, CodeName = guild.Code, LogoInfo = BuildLogo(guild), MemberCount = guild.Members.Count,
                    LanguageType = guild.LanguageType, GuildJoinPolicy = guild.JoinPolicy, AllianceId = alliance != null ? alliance.Id : 0,
                    AllianceName = alliance != null ? alliance.Name : null, BaseSolaySystem = guild.BaseSolarSystem,
                    LeaderGameUserName = m_accounts[guild.LeaderUserId].Character.Name,
                };
            }
        }

        // The guild's friends (or enemies): guilds, alliances and players.
        public void BuildGuildDiplomacy(Guild guild, bool friends, GuildDiplomacyDetailInfoAck ack)
        {
            lock (m_lock)
            {
                var relations = Relations(guild.Id);
                ack.Version = relations.Version;
                foreach (var entry in relations.Entries)
                {
                    if ((entry.Value == DeplomacyOptType.FriendAdd) != friends)
                    {
                        continue;
                    }
                    var id = entry.Key.Substring(1);
                    switch (entry.Key[0])
                    {
                        case 'g': ack.GuildInfo.Add(BuildGuildSimplest(FindGuild(uint.Parse(id)))); break;
                        case 'a': ack.AllianceInfo.Add(BuildAllianceBasicInfo(FindAlliance(uint.Parse(id)))); break;
                        default: ack.PlayerInfo.Add(m_accounts[id].Character.BuildSimplestInfo()); break;
                    }
                }
            }
        }

        public ProPlayerSimplestInfo BuildPlayerSimplest(string gameUserId)
        {
            lock (m_lock)
            {
                return m_accounts[gameUserId].Character.BuildSimplestInfo();
            }
        }

        public ProAllianceBasicInfo BuildAllianceBasicInfo(Alliance alliance)
        {
            lock (m_lock)
            {
                var leader = FindGuild(alliance.LeaderGuildId);
                var creator = FindGuild(alliance.CreateGuildId);
                int users = 0;
                foreach (var guildId in alliance.Members)
                {
                    users += FindGuild(guildId).Members.Count;
                }
                return new ProAllianceBasicInfo
                {
                    AllianceId = alliance.Id,
                    Name = alliance.Name,
                    Announcement = alliance.Announcement,
                    LanguageType = alliance.LanguageType,
                    Logo = alliance.Logo,
                    CreateGameUserId = alliance.CreateUserId,
                    CreateGameUserName = m_accounts[alliance.CreateUserId].Character.Name,
                    CreateGuildId = alliance.CreateGuildId,
                    CreateGuildName = creator != null ? creator.Name : string.Empty,
                    CreateGuildCode = creator != null ? creator.Code : string.Empty,
                    CreateTime = alliance.CreateTime.Ticks,
                    LeaderGuildId = alliance.LeaderGuildId,
                    LeaderGuildName = leader.Name,
                    LeaderGuildCode = leader.Code,
                    TotalGuildCount = alliance.Members.Count,
                    TotalGameUserCount = users,
                };
            }
        }

        public ProAllianceInfo BuildAllianceInfo(Alliance alliance, DateTime now)
        {
            lock (m_lock)
            {
                var info = new ProAllianceInfo { AllianceId = alliance.Id, BasicInfo = BuildAllianceBasicInfo(alliance) };
                foreach (var guildId in alliance.Members)
                {
                    var guild = FindGuild(guildId);
                    info.MemberList.Add(new ProAllianceMemberInfo
                    {
                        AllianceId = alliance.Id,
                        GuildId = guildId,
                        JoinTime = alliance.JoinTimes[guildId].Ticks,
                        GuildInfo = BuildGuildSimplest(guild),
                    });
                }
                foreach (var invite in alliance.Invites)
                {
                    if (invite.ExpireTime > now)
                    {
                        info.InviteList.Add(BuildAllianceInvite(alliance, invite));
                    }
                }
                return info;
            }
        }

        public ProAllianceInviteInfo BuildAllianceInvite(Alliance alliance, AllianceInvite invite)
        {
            return new ProAllianceInviteInfo
            {
                AllianceId = alliance.Id, InstanceId = invite.InstanceId, InviteeGuildId = invite.GuildId,
                CreateTime = invite.CreateTime.Ticks, ExpireTime = invite.ExpireTime.Ticks,
            };
        }

        public ProGuildAllianceInviteInfo BuildGuildAllianceInvite(Alliance alliance, AllianceInvite invite)
        {
            lock (m_lock)
            {
                var inviter = FindGuild(alliance.LeaderGuildId);
                return new ProGuildAllianceInviteInfo
                {
                    AllianceId = alliance.Id, AllianceName = alliance.Name, AllianceLanguageType = alliance.LanguageType, AllianceLogo = alliance.Logo,
                    AllianceMemberGuildCount = alliance.Members.Count, InstanceId = invite.InstanceId, InviteeGuildId = invite.GuildId,
                    CreateTime = invite.CreateTime.Ticks, ExpireTime = invite.ExpireTime.Ticks,
                    InviterGameUserId = invite.InviterUserId, InviterGameUserName = m_accounts[invite.InviterUserId].Character.Name,
                    InviterGuildId = inviter.Id, InviterGuildName = inviter.Name, InviterGuildCode = inviter.Code,
                };
            }
        }

        // A guild's friends and enemies: guilds and alliances by id, players by game user id.
        public class GuildRelations
        {
            public readonly Dictionary<string, DeplomacyOptType> Entries = new Dictionary<string, DeplomacyOptType>();
            public int Version = 1;
        }

        private readonly Dictionary<uint, GuildRelations> m_guildRelations = new Dictionary<uint, GuildRelations>();

        public GuildRelations Relations(uint guildId)
        {
            lock (m_lock)
            {
                GuildRelations relations;
                if (!m_guildRelations.TryGetValue(guildId, out relations))
                {
                    relations = m_guildRelations[guildId] = new GuildRelations();
                }
                return relations;
            }
        }

        /// <summary>
        /// A member with the diplomacy permission sets a guild, an alliance or a player as the
        /// guild's friend or enemy, or clears it: one target, not its own guild or alliance, not
        /// listed twice.
        /// </summary>
        public int UpdateGuildDiplomacy(Account account, GuildDiplomacyUpdateReq req, out Guild guild)
        {
            lock (m_lock)
            {
                guild = FindGuild(account.Character.GuildId);
                if (guild == null)
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_DiplomacyUpdate))
                {
                    return ErrorCode.ErrCodeGuildPermissionDenied;
                }
                var targets = (req.GuildId != 0 ? 1 : 0) + (req.AllienceId != 0 ? 1 : 0) + (string.IsNullOrEmpty(req.PlayerGameUserId) ? 0 : 1);
                var opt = (DeplomacyOptType)req.OptType;
                if (targets != 1 || opt == DeplomacyOptType.Invalid || opt > DeplomacyOptType.EnemyRemove
                    || (req.GuildId != 0 && FindGuild(req.GuildId) == null) || (req.AllienceId != 0 && FindAlliance(req.AllienceId) == null)
                    || (targets == 1 && req.GuildId == 0 && req.AllienceId == 0 && !m_accounts.ContainsKey(req.PlayerGameUserId)))
                {
                    return ErrorCode.ErrCodeGuildDiplomacyUpdateInputError;
                }
                var own = GuildAlliance(guild.Id);
                if (req.GuildId == guild.Id || (own != null && req.AllienceId == own.Id))
                {
                    return ErrorCode.ErrCodeGuildDiplomacyUpdateAddSameGuildError;
                }
                if (!string.IsNullOrEmpty(req.PlayerGameUserId) && m_accounts[req.PlayerGameUserId].Character.GuildId == guild.Id)
                {
                    return ErrorCode.ErrCodeGuildDiplomacyUpdateAleardyInGuildError;
                }
                var key = req.GuildId != 0 ? "g" + req.GuildId : req.AllienceId != 0 ? "a" + req.AllienceId : "p" + req.PlayerGameUserId;
                var relations = Relations(guild.Id);
                DeplomacyOptType current;
                var listed = relations.Entries.TryGetValue(key, out current);
                if (opt == DeplomacyOptType.FriendAdd || opt == DeplomacyOptType.EnemyAdd)
                {
                    if (listed && current == opt)
                    {
                        return ErrorCode.ErrCodeGuildDiplomacyUpdateAleardyInListError;
                    }
                    relations.Entries[key] = opt;
                }
                else
                {
                    var added = opt == DeplomacyOptType.FriendRemove ? DeplomacyOptType.FriendAdd : DeplomacyOptType.EnemyAdd;
                    if (!listed || current != added)
                    {
                        return ErrorCode.ErrCodeGuildDiplomacyUpdateInputError;
                    }
                    relations.Entries.Remove(key);
                }
                relations.Version++;
                return 0;
            }
        }

        /// <summary>
        /// A sovereignty battle: a guild's declaration on a solar system another guild holds.
        /// </summary>
        public partial class SovereignBattle
        {
            public ulong InstanceId;
            public int SolarSystemId;
            public uint AttackerGuildId;
            public uint DefenderGuildId;
            public DateTime StartTime;
        }

        // By solar system id: one battle a system.
        private readonly Dictionary<int, SovereignBattle> m_sovereignBattles = new Dictionary<int, SovereignBattle>();
        private ulong m_lastGuildBattleId;

        /// <summary>
        /// Whether the member's guild may declare a sovereignty battle on the solar system, and its
        /// cost, by the client's sovereign war codes: a member with the declare war permission, a
        /// system of security 0 open to player sovereignty, not in a battle, held by another guild
        /// that is neither in its alliance nor its friend, and a wallet that pays the cost. No
        /// first-commit table or ConfigableConst gives a declaration's cost (the client reads it
        /// from GuildBattleDeclareCostAck alone): the stand-in's cost is 0.
        /// </summary>
        public int CheckSovereignBattleDeclare(Account account, GDBSolarSystemInfo system, out Guild guild, out GuildSolarSystem held, out long cost)
        {
            lock (m_lock)
            {
                cost = 0;
                held = null;
                guild = FindGuild(account.Character.GuildId);
                if (guild == null)
                {
                    return ErrorCode.ErrCodeGuildSovereignWarDeclarationPlayerNotInGuildError;
                }
                if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_DeclareWar))
                {
                    return ErrorCode.ErrCodeGuildPermissionDenied;
                }
                if (system == null || system.EditorChannelInfo == null || System.Math.Abs(system.EditorChannelInfo.SecurityLevel) > 0.01f || !system.EditorChannelInfo.EnablePlayerSovereignty)
                {
                    return ErrorCode.ErrCodeGuildSovereignWarSolarSystemIdError;
                }
                if (m_sovereignBattles.ContainsKey(system.Id))
                {
                    return ErrorCode.ErrCodeGuildSovereignWarSolarSystemBattleStatusError;
                }
                if (!m_guildSolarSystems.TryGetValue(system.Id, out held))
                {
                    return ErrorCode.ErrCodeGuildSovereignWarSolarSystemHasNoOccupiedGuild;
                }
                if (held.GuildId == guild.Id)
                {
                    return ErrorCode.ErrCodeGuildSovereignWarDestGuildIsSelf;
                }
                var alliance = GuildAlliance(guild.Id);
                DeplomacyOptType relation;
                if ((alliance != null && alliance.Members.Contains(held.GuildId))
                    || (Relations(guild.Id).Entries.TryGetValue("g" + held.GuildId, out relation) && relation == DeplomacyOptType.FriendAdd))
                {
                    return ErrorCode.ErrCodeGuildSovereignWarDestGuildIsFriendly;
                }
                return guild.TradeMoney < (ulong)cost ? ErrorCode.ErrCodeGuildSovereignWarTradeMoneyNotEnough : 0;
            }
        }

        /// <summary>
        /// The member's guild declares a sovereignty battle on the solar system (the checks above);
        /// its wallet pays the cost. 0 or the client's error code.
        /// </summary>
        public int StartSovereignBattle(Account account, GDBSolarSystemInfo system, DateTime now, out SovereignBattle battle)
        {
            lock (m_lock)
            {
                battle = null;
                Guild guild;
                GuildSolarSystem held;
                long cost;
                var result = CheckSovereignBattleDeclare(account, system, out guild, out held, out cost);
                if (result != 0)
                {
                    return result;
                }
                guild.TradeMoney -= (ulong)cost;
                battle = m_sovereignBattles[system.Id] = new SovereignBattle
                {
                    InstanceId = ++m_lastGuildBattleId, SolarSystemId = system.Id, AttackerGuildId = guild.Id, DefenderGuildId = held.GuildId, StartTime = now,
                };
                return 0;
            }
        }

        /// <summary>
        /// The battles the guild fights or fought (AccountStore.WarReports.cs ends them), attacking
        /// or defending, as its war list shows them.
        /// </summary>
        public List<ProGuildBattleSimpleReportInfo> GuildBattleReports(uint guildId, DateTime now)
        {
            lock (m_lock)
            {
                var list = new List<ProGuildBattleSimpleReportInfo>();
                foreach (var battle in m_sovereignBattles.Values.Concat(m_endedSovereignBattles))
                {
                    if (battle.AttackerGuildId != guildId && battle.DefenderGuildId != guildId)
                    {
                        continue;
                    }
                    var info = GuildBattleReport(battle, now);
                    var attacking = battle.AttackerGuildId == guildId;
                    list.Add(new ProGuildBattleSimpleReportInfo
                    {
                        GuildBattleInstanceId = battle.InstanceId, Type = info.Type, SolarSystemId = battle.SolarSystemId,
                        GroupType = (int)(attacking ? GuildBattleGroupType.Attacker : GuildBattleGroupType.Defender),
                        Status = info.Status, StartTime = info.StartTime, CurrStatusStartTime = info.CurrStatusStartTime, CurrStatusEndTime = info.CurrStatusEndTime,
                        EndTime = info.EndTime, IsWin = info.Status == (int)GuildBattleStatus.BattleEnd && info.IsAttackerWin == attacking,
                        SelfGuildInfo = attacking ? info.AttackerGuildInfo : info.DefenderGuildInfo, EnemyGuildInfo = attacking ? info.DefenderGuildInfo : info.AttackerGuildInfo,
                    });
                }
                return list;
            }
        }

        /// <summary>
        /// The solar system's battles as the client shows them. A sovereignty battle is declared for
        /// ConfigableConst 227 seconds and prepares for 225; then AccountStore.WarReports.cs ends it.
        /// </summary>
        public List<ProGuildBattleClientSyncInfo> SolarSystemBattles(int solarSystemId, DateTime now)
        {
            lock (m_lock)
            {
                var list = new List<ProGuildBattleClientSyncInfo>();
                AddBuildingBattles(solarSystemId, now, list);
                SovereignBattle battle;
                if (!m_sovereignBattles.TryGetValue(solarSystemId, out battle))
                {
                    return list;
                }
                var prepare = battle.StartTime.AddSeconds(m_constants.Get(ConfigableConstId.ConfigableConstId_GuildSovereignBattleDeclarationDuringTime));
                var fight = prepare.AddSeconds(m_constants.Get(ConfigableConstId.ConfigableConstId_GuildSovereignBattlePrepareTime));
                var info = new ProGuildBattleClientSyncInfo
                {
                    BattleType = (int)GuildBattleType.SovereignBattle, InstanceId = battle.InstanceId, StatTime = battle.StartTime.Ticks,
                    AttackerGuild = BuildGuildSimplest(FindGuild(battle.AttackerGuildId)), DefenderGuild = BuildGuildSimplest(FindGuild(battle.DefenderGuildId)),
                };
                if (now < prepare)
                {
                    info.Status = (int)GuildBattleStatus.Declaration;
                    info.CurrStatusStartTime = battle.StartTime.Ticks;
                    info.CurrStatusEndTime = prepare.Ticks;
                }
                else if (now < fight)
                {
                    info.Status = (int)GuildBattleStatus.Prepare;
                    info.CurrStatusStartTime = prepare.Ticks;
                    info.CurrStatusEndTime = fight.Ticks;
                }
                else
                {
                    // The stand-in fights no battle: it settles the battle as its preparation ends.
                    info.Status = (int)GuildBattleStatus.FirstHalf;
                    info.CurrStatusStartTime = fight.Ticks;
                    info.CurrStatusEndTime = SovereignBattleEndTime(battle).Ticks;
                }
                list.Insert(0, info);
                return list;
            }
        }
    }
}

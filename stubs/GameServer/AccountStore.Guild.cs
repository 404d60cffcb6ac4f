// Stand-in for the game server: the guilds, server-wide, kept in memory for the server's run.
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
        public partial class Guild
        {
            public uint Id;
            public string Name;
            public string Code;
            public int LanguageType;
            public int JoinPolicy;
            public int LogoLayerId;
            public int LogoLayerColor;
            public string LeaderUserId;
            public int BaseSolarSystem;
            public int BaseStation;
            public DateTime CreateTime;
            public uint Version = 1;
            // Game user ids, the leader first.
            public readonly List<string> Members = new List<string>();
            // The players who asked to join, by game user id, with the time they asked.
            public readonly Dictionary<string, DateTime> Applications = new Dictionary<string, DateTime>();
            public uint ApplyListVersion = 1;
            public string Announcement = string.Empty;
            public string Manifesto = string.Empty;
            // The message board, oldest first.
            public readonly List<ProGuildMessageInfo> Messages = new List<ProGuildMessageInfo>();
            public int MessageVersion = 1;
            // The members' jobs but the leader's (the leader's job is LeaderUserId's).
            public readonly Dictionary<string, List<GuildJobType>> Jobs = new Dictionary<string, List<GuildJobType>>();
            // The guild's moments and its staffing log, oldest first.
            public readonly List<ProGuildMomentsInfo> Moments = new List<ProGuildMomentsInfo>();
            public uint LastMomentSeqId;
            public readonly List<ProGuildStaffingLogInfo> StaffingLog = new List<ProGuildStaffingLogInfo>();
            public uint StaffingLogVersion = 1;
            // The wallet's trade money and its log (donations and spending), oldest first.
            public ulong TradeMoney;
            public readonly List<ProGuildCurrencyLogInfo> CurrencyLog = new List<ProGuildCurrencyLogInfo>();
            // The members' ship losses the guild is asked to make good, oldest first.
            public readonly List<ProLossCompensation> Compensations = new List<ProLossCompensation>();
            public int CompensationListVersion = 1;
        }

        // Moments: the admin type (ConfigDataGuildMomentsTypeInfo 1) and its predefined texts
        // (ConfigDataPredefineGuildMomentsInfo), shown in the summary for a week.
        private const int MomentFounded = 33001;
        private const int MomentJoined = 33002;
        private const int MomentAnnouncement = 33003;
        private const int MomentLeft = 33004;
        // Staffing log texts (ConfigDataSystemMessage): appoint, fire, join confirmed, leave, kick, auto join.
        private const int LogAppoint = 33001;
        private const int LogFire = 33002;
        private const int LogJoinConfirm = 33003;
        private const int LogLeave = 33004;
        private const int LogKick = 33005;
        private const int LogAutoJoin = 33006;
        // The permission that appoints each job; the stand-in makes no leader handover.
        private static readonly Dictionary<GuildJobType, GuildPermission> AppointPermissions = new Dictionary<GuildJobType, GuildPermission>
        {
            { GuildJobType.GuildJobType_Manager, GuildPermission.GuildPermission_AppointManager },
            { GuildJobType.GuildJobType_HROfficer, GuildPermission.GuildPermission_AppointHROfficer },
            { GuildJobType.GuildJobType_SupportOfficer, GuildPermission.GuildPermission_AppointSupportOfficer },
            { GuildJobType.GuildJobType_DiplomatOfficer, GuildPermission.GuildPermission_AppointDiplomatOfficer },
            { GuildJobType.GuildJobType_FleetOfficer, GuildPermission.GuildPermission_AppointFleetOfficer },
        };

        // The messages a board page holds (the stand-in's page size; the config gives none).
        private const int GuildMessagePageSize = 20;
        // The wallet log entries a page holds (the stand-in's page size).
        private const int GuildCurrencyLogPageSize = 20;
        private ulong m_lastGuildMessageId;
        private Dictionary<int, ConfigDataGuildJobInfo> m_guildJobs;

        private readonly Dictionary<uint, Guild> m_guilds = new Dictionary<uint, Guild>();
        private uint m_lastGuildId;

        /// <summary>
        /// Founds a guild with the character as its leader, by the client's rules (GuildBase's name
        /// and code patterns) and the config's level and trade money; 0 or the client's error code.
        /// The founding price leaves the character's trade money.
        /// </summary>
        public int CreateGuild(Account account, GuildCreateReq req, DateTime now, out Guild guild)
        {
            lock (m_lock)
            {
                guild = null;
                var character = account.Character;
                if (character.GuildId != 0)
                {
                    return ErrorCode.ErrCodeGuildAlreadyHasGuild;
                }
                if (character.IsInSpace)
                {
                    return ErrorCode.ErrCodeGuildCreateNotInSpaceStation;
                }
                if (character.Level < m_constants.Get(ConfigableConstId.ConfigableConstId_CreateGuildPlayerLevel))
                {
                    return ErrorCode.ErrCodeGuildCreateLevelError;
                }
                var cost = m_constants.Get(ConfigableConstId.ConfigableConstId_CreateGuildTradeMoneyCost);
                if (character.GetCurrency(CurrencyType.CurrencyType_TradeMoney) < (ulong)cost)
                {
                    return ErrorCode.ErrCodeGuildCreateTradeMoneyError;
                }
                if (string.IsNullOrEmpty(req.Name) || req.Name[0] == ' ' || !GuildBase.NameRegex.IsMatch(req.Name))
                {
                    return ErrorCode.ErrCodeGuildNameInvalid;
                }
                if (string.IsNullOrEmpty(req.CodeName) || !GuildBase.CodeNameRegex.IsMatch(req.CodeName))
                {
                    return ErrorCode.ErrCodeGuildCodeInvalid;
                }
                if (req.LanguageType <= (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Invalid
                    || req.LanguageType >= (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Max)
                {
                    return ErrorCode.ErrCodeGuildCreateLanguageTypeError;
                }
                if (req.JoinPllicy != (int)GuildJoinPolicy.AutoJoin && req.JoinPllicy != (int)GuildJoinPolicy.NeedConfirm)
                {
                    return ErrorCode.ErrCodeGuildCreateJoinPllicyError;
                }
                foreach (var other in m_guilds.Values)
                {
                    if (string.Equals(other.Name, req.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        return ErrorCode.ErrCodeGuildExistsWithSameName;
                    }
                    if (string.Equals(other.Code, req.CodeName, StringComparison.OrdinalIgnoreCase))
                    {
                        return ErrorCode.ErrCodeGuildExistsWithSameCode;
                    }
                }
                character.ChangeCurrency(CurrencyType.CurrencyType_TradeMoney, -cost);
                // A player guild's id is never one of the config's NPC guilds (ConfigDataNpcGuildInfo),
                // which the client takes for NPC guilds.
                do
                {
                    m_lastGuildId++;
                }
                while (ServerConfigDataLoader.CommonLoader(m_settings.FindDataRoot()).GetConfigDataNpcGuildInfo((int)m_lastGuildId) != null);
                guild = new Guild
                {
                    Id = m_lastGuildId,
                    Name = req.Name,
                    Code = req.CodeName,
                    LanguageType = req.LanguageType,
                    JoinPolicy = req.JoinPllicy,
                    LogoLayerId = req.LogoInfo != null ? req.LogoInfo.LayerId : 0,
                    LogoLayerColor = req.LogoInfo != null ? req.LogoInfo.LayerColor : 0,
                    LeaderUserId = account.GameUserId,
                    BaseSolarSystem = character.SolarSystemId,
                    BaseStation = character.SpaceStationId,
                    CreateTime = now,
                };
                guild.Members.Add(account.GameUserId);
                m_guilds.Add(guild.Id, guild);
                AddMoment(guild, MomentFounded, now, character.Name);
                character.GuildId = guild.Id;
                return 0;
            }
        }

        /// <summary>
        /// The guilds a player looking for one finds: with no key, those of the language; else
        /// those whose name (or code) holds the key; at most the config's search list length.
        /// </summary>
        public List<ProGuildSimplestInfo> SearchGuilds(string key, int languageType, bool byName)
        {
            lock (m_lock)
            {
                var max = m_constants.Get(ConfigableConstId.ConfigableConstId_GuildSerachListMax);
                var list = new List<ProGuildSimplestInfo>();
                foreach (var guild in m_guilds.Values)
                {
                    bool match = string.IsNullOrEmpty(key) ? guild.LanguageType == languageType
                        : (byName ? guild.Name : guild.Code).IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0;
                    if (match && list.Count < max)
                    {
                        list.Add(new ProGuildSimplestInfo
                        {
                            Guid = guild.Id,
                            Name = guild.Name,
                            CodeName = guild.Code,
                            GuildJoinPolicy = guild.JoinPolicy,
                            LanguageType = guild.LanguageType,
                            LogoInfo = BuildLogo(guild),
                            MemberCount = guild.Members.Count,
                            BaseSolaySystem = guild.BaseSolarSystem,
                            LeaderGameUserName = m_accounts[guild.LeaderUserId].Character.Name,
                        });
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// A player asks to join the guild: a guild that takes anyone (AutoJoin) takes the player
        /// at once (joined), one that confirms keeps the application for its leader; 0 or the
        /// client's error code.
        /// </summary>
        public int JoinGuild(Account account, uint guildId, DateTime now, out bool joined)
        {
            lock (m_lock)
            {
                joined = false;
                var character = account.Character;
                Guild guild;
                if (character.GuildId != 0)
                {
                    return ErrorCode.ErrCodeGuildAlreadyHasGuild;
                }
                if (!m_guilds.TryGetValue(guildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildNotExists;
                }
                if (character.Level < m_constants.Get(ConfigableConstId.ConfigableConstId_GuildJoinPlayerLevel))
                {
                    return ErrorCode.ErrCodeGuildJoinLevelError;
                }
                if (guild.Members.Count >= m_constants.Get(ConfigableConstId.ConfigableConstId_GuildMemberCountMax))
                {
                    return ErrorCode.ErrCodeGuildMemberMax;
                }
                if (guild.JoinPolicy == (int)GuildJoinPolicy.AutoJoin)
                {
                    AddMember(guild, account.GameUserId, now, null);
                    joined = true;
                    return 0;
                }
                if (guild.Applications.ContainsKey(account.GameUserId))
                {
                    return ErrorCode.ErrCodeGuildAlreadyApplyJoinReq;
                }
                if (ListApplications(account.GameUserId).Count >= m_constants.Get(ConfigableConstId.ConfigableConstId_GuildJoinReqCountMax))
                {
                    return ErrorCode.ErrCodeGuildTooManyJoinApplyReq;
                }
                guild.Applications.Add(account.GameUserId, now);
                guild.ApplyListVersion++;
                return 0;
            }
        }

        /// <summary>
        /// The guilds the player has asked to join and not yet heard from.
        /// </summary>
        public List<uint> ListApplications(string gameUserId)
        {
            lock (m_lock)
            {
                var list = new List<uint>();
                foreach (var guild in m_guilds.Values)
                {
                    if (guild.Applications.ContainsKey(gameUserId))
                    {
                        list.Add(guild.Id);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// The applications to the leader's guild, as its apply list shows them; 0 or the client's
        /// error code.
        /// </summary>
        public int BuildApplyList(Account account, GuildJoinApplyListAck ack)
        {
            lock (m_lock)
            {
                Guild guild;
                var result = FindLedGuild(account, out guild);
                if (result != 0)
                {
                    return result;
                }
                ack.Version = guild.ApplyListVersion;
                foreach (var application in guild.Applications)
                {
                    ack.ApplyList.Add(new ProGuildJoinApplyViewInfo
                    {
                        PlayerGameUserId = application.Key,
                        Time = application.Value.Ticks,
                        PlayerInfo = m_accounts[application.Key].Character.BuildSimplestInfo(),
                    });
                }
                return 0;
            }
        }

        /// <summary>
        /// The leader takes the applicant in (agree) or turns it away; the application is gone
        /// either way. 0 or the client's error code; joined is the guild the applicant is now in.
        /// </summary>
        public int ConfirmApplication(Account account, string applicantUserId, bool agree, DateTime now, out Guild joined)
        {
            lock (m_lock)
            {
                joined = null;
                Guild guild;
                var result = FindLedGuild(account, out guild);
                if (result != 0)
                {
                    return result;
                }
                if (applicantUserId == null || !guild.Applications.Remove(applicantUserId))
                {
                    return ErrorCode.ErrCodeGuildJoinApplyNotFound;
                }
                guild.ApplyListVersion++;
                if (!agree)
                {
                    return 0;
                }
                if (m_accounts[applicantUserId].Character.GuildId != 0)
                {
                    return ErrorCode.ErrCodeGuildTargetAlreadyHasGuild;
                }
                if (guild.Members.Count >= m_constants.Get(ConfigableConstId.ConfigableConstId_GuildMemberCountMax))
                {
                    return ErrorCode.ErrCodeGuildMemberMax;
                }
                AddMember(guild, applicantUserId, now, account.Character.Name);
                joined = guild;
                return 0;
            }
        }

        // The player's guild, which the player must lead.
        private int FindLedGuild(Account account, out Guild guild)
        {
            if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
            {
                return ErrorCode.ErrCodeGuildYouHaveNoGuild;
            }
            return guild.LeaderUserId == account.GameUserId ? 0 : ErrorCode.ErrCodeGuildPermissionDenied;
        }

        // A new member leaves every other guild's applicants; the moments and the staffing log tell
        // of it (with the name of the member who took it in, if any).
        private void AddMember(Guild guild, string gameUserId, DateTime now, string approverName)
        {
            guild.Members.Add(gameUserId);
            guild.Version++;
            var name = m_accounts[gameUserId].Character.Name;
            m_accounts[gameUserId].Character.GuildId = guild.Id;
            AddMoment(guild, MomentJoined, now, name);
            if (approverName != null)
            {
                AddStaffingLog(guild, GuildStaffingLogType.MemberJoinConfirm, LogJoinConfirm, now, approverName, name);
            }
            else
            {
                AddStaffingLog(guild, GuildStaffingLogType.MemberAutoAdd, LogAutoJoin, now, name);
            }
            foreach (var other in m_guilds.Values)
            {
                if (other.Applications.Remove(gameUserId))
                {
                    other.ApplyListVersion++;
                }
            }
        }

        /// <summary>
        /// The member's jobs in its guild: the leader holds the leader's job.
        /// </summary>
        public List<GuildJobType> MemberJobs(Guild guild, string gameUserId)
        {
            var jobs = new List<GuildJobType>();
            if (gameUserId == guild.LeaderUserId)
            {
                jobs.Add(GuildJobType.GuildJobType_Leader);
            }
            List<GuildJobType> others;
            if (guild.Jobs.TryGetValue(gameUserId, out others))
            {
                jobs.AddRange(others);
            }
            return jobs;
        }

        // Whether one of the member's jobs grants the permission (ConfigDataGuildJobInfo's list).
        private bool HasGuildPermission(Guild guild, string gameUserId, GuildPermission permission)
        {
            if (m_guildJobs == null)
            {
                m_guildJobs = new Dictionary<int, ConfigDataGuildJobInfo>();
                foreach (var row in ConfigDataFiles.ReadRows<ConfigDataGuildJobInfo>(m_settings.FindDataRoot(), "ConfigDataGuildJobInfo.asset", line => { }))
                {
                    m_guildJobs[row.ID] = row;
                }
            }
            foreach (var job in MemberJobs(guild, gameUserId))
            {
                ConfigDataGuildJobInfo info;
                if (m_guildJobs.TryGetValue((int)job, out info) && info.PermissionList.Contains(permission))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A member changes the guild's language, join policy, manifesto or announcement: the
        /// announcement and manifesto need that permission, the language and policy the basic
        /// info's. 0 or the client's error code; guild is the changed guild.
        /// </summary>
        public int ChangeGuildBasicInfo(Account account, GuildChangeBasicInfoReq req, DateTime now, out Guild guild)
        {
            lock (m_lock)
            {
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                var texts = (req.Announcement ?? string.Empty) != guild.Announcement || (req.Manifesto ?? string.Empty) != guild.Manifesto;
                var basic = req.LanguageType != guild.LanguageType || req.JoinPllicy != guild.JoinPolicy;
                if ((texts && !HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_ChangeAnnouncementManifesto))
                    || (basic && !HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_ChangeGuildBasicInfo)))
                {
                    return ErrorCode.ErrCodeGuildPermissionDenied;
                }
                if (req.LanguageType <= (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Invalid
                    || req.LanguageType >= (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Max)
                {
                    return ErrorCode.ErrCodeGuildCreateLanguageTypeError;
                }
                if (req.JoinPllicy != (int)GuildJoinPolicy.AutoJoin && req.JoinPllicy != (int)GuildJoinPolicy.NeedConfirm)
                {
                    return ErrorCode.ErrCodeGuildCreateJoinPllicyError;
                }
                if ((req.Announcement ?? string.Empty) != guild.Announcement)
                {
                    AddMoment(guild, MomentAnnouncement, now, account.Character.Name);
                }
                guild.Announcement = req.Announcement ?? string.Empty;
                guild.Manifesto = req.Manifesto ?? string.Empty;
                guild.LanguageType = req.LanguageType;
                guild.JoinPolicy = req.JoinPllicy;
                guild.Version++;
                return 0;
            }
        }

        /// <summary>
        /// A page of the guild's message board, newest first: from the newest, or (cacheLastTime,
        /// the oldest the client holds) the ones before it. 0 or the client's error code.
        /// </summary>
        public int GetGuildMessages(uint guildId, long cacheLastTime, GuildMessageGetAck ack)
        {
            lock (m_lock)
            {
                Guild guild;
                if (!m_guilds.TryGetValue(guildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildNotExists;
                }
                ack.Version = guild.MessageVersion;
                ack.EarliestGuildMessageTime = guild.Messages.Count > 0 ? guild.Messages[0].Time : 0;
                for (var i = guild.Messages.Count - 1; i >= 0 && ack.MessageList.Count < GuildMessagePageSize; i--)
                {
                    if (cacheLastTime == 0 || guild.Messages[i].Time < cacheLastTime)
                    {
                        ack.MessageList.Add(guild.Messages[i]);
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// A player writes on a guild's board (its own or another's); members sign with their
        /// guild. 0 or the client's error code.
        /// </summary>
        public int WriteGuildMessage(Account account, uint guildId, string content, DateTime now)
        {
            lock (m_lock)
            {
                Guild guild;
                if (!m_guilds.TryGetValue(guildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildNotExists;
                }
                if (string.IsNullOrEmpty(content))
                {
                    return ErrorCode.ErrCodeGuildTextContentInvalid;
                }
                var character = account.Character;
                var message = new ProGuildMessageInfo
                {
                    InstanceId = ++m_lastGuildMessageId,
                    PlayerUserId = account.GameUserId,
                    PlayerName = character.Name,
                    PlayerGuildId = character.GuildId,
                    Content = content,
                    Time = now.Ticks,
                    PlayerSimpleInfo = character.BuildSimplestInfo(),
                };
                Guild own;
                if (m_guilds.TryGetValue(character.GuildId, out own))
                {
                    message.PlayerGuildInfo = new ProGuildSimplestInfo { Guid = own.Id, Name = own.Name, CodeName = own.Code, LogoInfo = BuildLogo(own) };
                }
                guild.Messages.Add(message);
                guild.MessageVersion++;
                return 0;
            }
        }

        /// <summary>
        /// A member with the job's appoint permission gives another member the job (appoint) or
        /// takes it away; a member holds at most three jobs; the leader's job starts a handover.
        /// 0 or the client's error code.
        /// </summary>
        public int UpdateMemberJob(Account account, string targetUserId, GuildJobType job, bool appoint, DateTime now, out Guild guild)
        {
            lock (m_lock)
            {
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                if (targetUserId == null || !guild.Members.Contains(targetUserId))
                {
                    return ErrorCode.ErrCodeGuildTargetMemberNotFound;
                }
                if (job == GuildJobType.GuildJobType_Leader && appoint)
                {
                    return StartLeaderTransfer(account, guild, targetUserId, now);
                }
                GuildPermission permission;
                if (!AppointPermissions.TryGetValue(job, out permission) || !HasGuildPermission(guild, account.GameUserId, permission))
                {
                    return ErrorCode.ErrCodeGuildPermissionDenied;
                }
                List<GuildJobType> jobs;
                if (!guild.Jobs.TryGetValue(targetUserId, out jobs))
                {
                    guild.Jobs[targetUserId] = jobs = new List<GuildJobType>();
                }
                if (jobs.Contains(job) == appoint)
                {
                    return ErrorCode.ErrCodeGuildRepetitiveJobAppointError;
                }
                if (appoint && MemberJobs(guild, targetUserId).Count >= 3)
                {
                    return ErrorCode.ErrCodeGuildMemberJobCountMaxError;
                }
                if (appoint)
                {
                    jobs.Add(job);
                }
                else
                {
                    jobs.Remove(job);
                }
                guild.Version++;
                AddStaffingLog(guild, appoint ? GuildStaffingLogType.JobAppoint : GuildStaffingLogType.JobFire, appoint ? LogAppoint : LogFire, now,
                    account.Character.Name, m_accounts[targetUserId].Character.Name, ((int)job).ToString());
                return 0;
            }
        }

        /// <summary>
        /// A member leaves its guild (the leader may not, nor anyone out in space), or one with
        /// the remove permission sends a member without jobs out (kicker). 0 or the client's code.
        /// </summary>
        public int RemoveMember(Account account, string memberUserId, DateTime now, out Guild guild)
        {
            lock (m_lock)
            {
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                var self = memberUserId == account.GameUserId;
                if (self && memberUserId == guild.LeaderUserId)
                {
                    return ErrorCode.ErrCodeGuildLeaderCannotLeaveGuild;
                }
                if (self && account.Character.IsInSpace)
                {
                    return ErrorCode.ErrCodeGuildLeaveNotInSpaceStation;
                }
                if (!self)
                {
                    if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_RemoveMember))
                    {
                        return ErrorCode.ErrCodeGuildPermissionDenied;
                    }
                    if (memberUserId == null || !guild.Members.Contains(memberUserId))
                    {
                        return ErrorCode.ErrCodeGuildTargetMemberNotFound;
                    }
                    if (MemberJobs(guild, memberUserId).Count > 0)
                    {
                        return ErrorCode.ErrCodeGuildRemoveMemberHasJobs;
                    }
                }
                var member = m_accounts[memberUserId].Character;
                guild.Members.Remove(memberUserId);
                guild.Jobs.Remove(memberUserId);
                guild.Version++;
                member.GuildId = 0;
                AddMoment(guild, MomentLeft, now, member.Name);
                if (self)
                {
                    AddStaffingLog(guild, GuildStaffingLogType.MemberLeave, LogLeave, now, member.Name);
                }
                else
                {
                    AddStaffingLog(guild, GuildStaffingLogType.MemberKick, LogKick, now, account.Character.Name, member.Name);
                }
                return 0;
            }
        }

        /// <summary>
        /// A member gives trade money to the guild's wallet: more than 0, no more than it holds and
        /// within the config's daily sum (ConfigableConst 205). 0 or the client's error code.
        /// </summary>
        public int DonateTradeMoney(Account account, int amount, DateTime now, out Guild guild)
        {
            lock (m_lock)
            {
                var character = account.Character;
                if (!m_guilds.TryGetValue(character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                if (amount <= 0)
                {
                    return ErrorCode.ErrCodeGuildTradeMoneyDonateTooSmallOrBig;
                }
                if (character.GetCurrency(CurrencyType.CurrencyType_TradeMoney) < (ulong)amount)
                {
                    return ErrorCode.ErrCodeGuildDonateNotEnoughMoneyError;
                }
                if (DonatedSince(guild, account.GameUserId, now.Date) + amount > m_constants.Get(ConfigableConstId.ConfigableConstId_GuildDonateTradeMoneySumLimitOneDay))
                {
                    return ErrorCode.ErrCodeGuildTradeMoneyDonateExceedLimitError;
                }
                character.ChangeCurrency(CurrencyType.CurrencyType_TradeMoney, -amount);
                guild.TradeMoney += (ulong)amount;
                guild.CurrencyLog.Add(new ProGuildCurrencyLogInfo
                {
                    Type = (int)GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyDonateIncome,
                    Time = now.Ticks,
                    GameUserId = account.GameUserId,
                    OperatorName = character.Name,
                    ChangeCount = amount,
                    CurrBalance = guild.TradeMoney,
                });
                return 0;
            }
        }

        // What the member gave since the time (the start of today or of the week).
        private static long DonatedSince(Guild guild, string gameUserId, DateTime since)
        {
            long sum = 0;
            foreach (var log in guild.CurrencyLog)
            {
                if (log.Type == (int)GuildCurrencyLogType.GuildCurrencyLogType_TradeMoneyDonateIncome && log.GameUserId == gameUserId && log.Time >= since.Ticks)
                {
                    sum += log.ChangeCount;
                }
            }
            return sum;
        }

        /// <summary>
        /// The wallet screen: the week's donors, most first, the member's own gifts today and this
        /// week (from Monday), and the newest log entries.
        /// </summary>
        public void BuildWalletInfo(Guild guild, string gameUserId, DateTime now, GuildWalletInfoAck ack)
        {
            lock (m_lock)
            {
                var weekStart = now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7));
                foreach (var member in guild.Members)
                {
                    var week = DonatedSince(guild, member, weekStart);
                    if (week > 0)
                    {
                        ack.DonateRankingList.Add(new ProGuildDonateRankingItemInfo { DonateCountCurrWeek = week, Player = m_accounts[member].Character.BuildSimplestInfo() });
                    }
                }
                ack.DonateRankingList.Sort((a, b) => b.DonateCountCurrWeek.CompareTo(a.DonateCountCurrWeek));
                ack.DonateTradeMoneyToday = DonatedSince(guild, gameUserId, now.Date);
                ack.DonateTradeMoneyWeek = DonatedSince(guild, gameUserId, weekStart);
                ack.WalletAnnouncement = guild.WalletAnnouncement;
                for (var i = guild.CurrencyLog.Count - 1; i >= 0 && ack.CurrencyLogInfo.Count < GuildCurrencyLogPageSize; i--)
                {
                    ack.CurrencyLogInfo.Add(guild.CurrencyLog[i]);
                }
            }
        }

        /// <summary>
        /// A page (1-based) of the wallet's log, newest first, of the types whose bits the filter
        /// sets; a page past the last gives the last.
        /// </summary>
        public void ListCurrencyLog(Guild guild, int startIndex, int filterFlag, GuildCurrencyLogInfoAck ack)
        {
            lock (m_lock)
            {
                var logs = guild.CurrencyLog.FindAll(log => (filterFlag & (1 << log.Type)) != 0);
                logs.Reverse();
                ack.TotalPages = Math.Max(1, (logs.Count + GuildCurrencyLogPageSize - 1) / GuildCurrencyLogPageSize);
                ack.StartIndex = Math.Min(Math.Max(1, startIndex), ack.TotalPages);
                ack.CurrencyLogInfoList.AddRange(logs.GetRange((ack.StartIndex - 1) * GuildCurrencyLogPageSize,
                    Math.Min(GuildCurrencyLogPageSize, logs.Count - (ack.StartIndex - 1) * GuildCurrencyLogPageSize)));
            }
        }

        /// <summary>
        /// A member asks its guild to make good a ship it lost (its kill record, once): the lost
        /// ship and the record's lost items wait for compensation, under the record's instance id
        /// (the client opens and updates a record's compensation by it). 0 or the client's error code.
        /// </summary>
        public int CreateCompensation(Account account, ulong killRecordId, DateTime now, out ProLossCompensation compensation)
        {
            lock (m_lock)
            {
                compensation = null;
                var character = account.Character;
                Guild guild;
                if (!m_guilds.TryGetValue(character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                var record = character.KillRecords.Find(r => r.InstanceId == killRecordId);
                if (record == null || record.LostShipInstanceId == 0)
                {
                    return ErrorCode.ErrCodeGuildLossCompensationInvalidKillRecord;
                }
                if (record.LosserInfo == null || record.LosserInfo.PlayerGameUserId != account.GameUserId)
                {
                    return ErrorCode.ErrCodeGuildLossCompensationInvalidUser;
                }
                if (record.CompensationStatus != (int)CompensationStatus.NotStart)
                {
                    return ErrorCode.ErrCodeGuildLossCompensationDuplicateError;
                }
                compensation = new ProLossCompensation
                {
                    InstanceId = record.InstanceId,
                    CompensationStatus = (int)CompensationStatus.Ongoing,
                    CompensationCreateTime = now.Ticks,
                    KillSolarSystemId = record.SolarSystemId,
                    KillTime = record.Time,
                    LoserInfo = record.LosserInfo,
                    WinnerInfo = record.WinnerInfo,
                    PlayerUserId = account.GameUserId,
                    PlayerUserName = character.Name,
                    PlayerMotherShipSolarSystemId = character.SolarSystemId,
                };
                var ship = new ProLostItemInfo { IsShipStoreItem = true, Item = new ProSimpleItemInfoWithCount { ItemType = (int)StoreItemType.StoreItemType_Ship, ConfigId = record.LosserInfo.ShipId, Count = 1 } };
                foreach (var item in new[] { ship }.Concat(record.LostItemList))
                {
                    compensation.LostItemList.Add(new ProLostItem { Item = item, CompensationStatus = (int)ItemCompensationStatus.WaitForCompensation });
                }
                record.CompensationStatus = (int)CompensationStatus.Ongoing;
                character.KillRecordVersion++;
                guild.Compensations.Add(compensation);
                guild.CompensationListVersion++;
                return 0;
            }
        }

        /// <summary>
        /// The guild's compensations, or one of them (instanceId not 0); 0 or the client's code.
        /// </summary>
        public int FindCompensations(Account account, ulong instanceId, List<ProLossCompensation> found, out int version)
        {
            lock (m_lock)
            {
                version = 0;
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                version = guild.CompensationListVersion;
                found.AddRange(guild.Compensations.FindAll(c => instanceId == 0 || c.InstanceId == instanceId));
                return instanceId != 0 && found.Count == 0 ? ErrorCode.ErrCodeGuildLossCompensationNotExists : 0;
            }
        }

        /// <summary>
        /// The guild's supplies manager refuses an ongoing compensation: it closes, and the kill
        /// record with it. 0 or the client's error code.
        /// </summary>
        public int CloseCompensation(Account account, ulong instanceId, DateTime now)
        {
            lock (m_lock)
            {
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_GuildSuppliesManager))
                {
                    return ErrorCode.ErrCodeGuildPermissionDenied;
                }
                var compensation = guild.Compensations.Find(c => c.InstanceId == instanceId);
                if (compensation == null)
                {
                    return ErrorCode.ErrCodeGuildLossCompensationNotExists;
                }
                if (compensation.CompensationStatus != (int)CompensationStatus.Ongoing)
                {
                    return ErrorCode.ErrCodeGuildLossCompensationStatusNotCorrect;
                }
                compensation.CompensationStatus = (int)CompensationStatus.Closed;
                compensation.CompensationCloseReason = (int)CompensationCloseReason.ClosedByGuild;
                compensation.CompensationCloseTime = now.Ticks;
                var owner = m_accounts[compensation.PlayerUserId].Character;
                var record = owner.KillRecords.Find(r => r.LostShipInstanceId != 0 && r.Time == compensation.KillTime);
                if (record != null)
                {
                    record.CompensationStatus = (int)CompensationStatus.Closed;
                    owner.KillRecordVersion++;
                }
                guild.CompensationListVersion++;
                return 0;
            }
        }

        /// <summary>
        /// The guild's moments after latestSeqId, newest first.
        /// </summary>
        public List<ProGuildMomentsInfo> ListMoments(Guild guild, uint latestSeqId)
        {
            lock (m_lock)
            {
                var list = guild.Moments.FindAll(moment => moment.SeqId > latestSeqId);
                list.Reverse();
                return list;
            }
        }

        /// <summary>
        /// The staffing log, newest first: what the client's cache lacks. The client appends an
        /// answer of its cached version (only those before cacheLastTime, its oldest) and starts
        /// over on another version (the whole log).
        /// </summary>
        public void ListStaffingLog(Guild guild, int cachedVersion, long cacheLastTime, GuildStaffingLogListAck ack)
        {
            lock (m_lock)
            {
                ack.Version = guild.StaffingLogVersion;
                ack.EarliestLogTime = guild.StaffingLog.Count > 0 ? guild.StaffingLog[0].Time : 0;
                for (var i = guild.StaffingLog.Count - 1; i >= 0; i--)
                {
                    if (cachedVersion != (ushort)guild.StaffingLogVersion || guild.StaffingLog[i].Time < cacheLastTime)
                    {
                        ack.LogList.Add(guild.StaffingLog[i]);
                    }
                }
            }
        }

        private static void AddMoment(Guild guild, int subTypeId, DateTime now, string name)
        {
            var moment = new ProGuildMomentsInfo
            {
                SeqId = ++guild.LastMomentSeqId,
                TypeId = (int)GuildMomentsType.GuildMomentsType_Admin,
                SubTypeId = subTypeId,
                CreateTime = now.Ticks,
                ExpireTime = now.AddDays(7).Ticks,
                IsShowInSummary = true,
            };
            moment.BriefFormatStrParamList.Add(new ProFormatStringParamInfo { Index = 0, P1 = name });
            moment.ContentFormatStrParamList.Add(new ProFormatStringParamInfo { Index = 0, P1 = name });
            guild.Moments.Add(moment);
        }

        private static void AddStaffingLog(Guild guild, GuildStaffingLogType type, int template, DateTime now, params string[] values)
        {
            var log = new ProGuildStaffingLogInfo { Type = (int)type, StringTemplateId = template, Time = now.Ticks };
            for (var i = 0; i < values.Length; i++)
            {
                log.FormatStrParamList.Add(new ProFormatStringParamInfo { Index = i, P1 = values[i] });
            }
            guild.StaffingLog.Add(log);
            guild.StaffingLogVersion++;
        }

        public Guild FindGuild(uint guildId)
        {
            lock (m_lock)
            {
                Guild guild;
                return m_guilds.TryGetValue(guildId, out guild) ? guild : null;
            }
        }

        public ProGuildBasicInfo BuildGuildBasicInfo(Guild guild)
        {
            lock (m_lock)
            {
                var info = new ProGuildBasicInfo
                {
                    GuildId = guild.Id,
                    Name = guild.Name,
                    CodeName = guild.Code,
                    LanguageType = guild.LanguageType,
                    JoinPolicy = guild.JoinPolicy,
                    LogoInfo = BuildLogo(guild),
                    GuildLeader = guild.LeaderUserId,
                    BaseSolarSystem = guild.BaseSolarSystem,
                    BaseStation = guild.BaseStation,
                    Manifesto = guild.Manifesto,
                    Announcement = guild.Announcement,
                    WalletAnnouncement = guild.WalletAnnouncement,
                    DismissEndTime = guild.DismissEndTime.Ticks,
                    LeaderTransferEndTime = guild.LeaderTransferEndTime.Ticks,
                    LeaderTransferTargetUserId = guild.LeaderTransferTargetUserId,
                    IsAutomaticCompensation = guild.IsAutomaticCompensation,
                    Version = guild.Version,
                    MemberCount = guild.Members.Count,
                    CreateTime = guild.CreateTime.Ticks,
                    AllianceId = GuildAlliance(guild.Id) != null ? GuildAlliance(guild.Id).Id : 0,
                    AllianceName = GuildAlliance(guild.Id) != null ? GuildAlliance(guild.Id).Name : null,
                    AllianceLogo = GuildAlliance(guild.Id) != null ? GuildAlliance(guild.Id).Logo : null,
                };
                FillReinforcementTime(guild, info);
                return info;
            }
        }

        public ProGuildSimpleRuntimeInfo BuildGuildRuntimeInfo(Guild guild)
        {
            lock (m_lock)
            {
                int online = 0;
                foreach (var member in guild.Members)
                {
                    if (m_accounts[member].OnlineSession != null)
                    {
                        online++;
                    }
                }
                return new ProGuildSimpleRuntimeInfo { MemberCount = guild.Members.Count, OnlineMemberCount = online, Version = guild.Version };
            }
        }

        // The guild's members as its member screen lists them: the leader holds the leader's job.
        public List<ProGuildMemberInfo> BuildMemberList(Guild guild)
        {
            lock (m_lock)
            {
                var list = new List<ProGuildMemberInfo>();
                foreach (var member in guild.Members)
                {
                    var account = m_accounts[member];
                    var character = account.Character;
                    var info = new ProGuildMemberInfo
                    {
                        GameUserId = member,
                        BasicSeq = guild.Version,
                        RuntimeSeq = guild.Version,
                        Name = character.Name,
                        Level = character.Level,
                        Profession = character.Profession,
                        AvatarId = character.AvatarId,
                        LocateSolarSystem = character.SolarSystemId,
                        CurrSolarSystemId = character.SolarSystemId,
                        IsInSpace = character.IsInSpace,
                        IsOnline = account.OnlineSession != null,
                        LastOnlineTime = (account.OnlineSession != null ? DateTime.Now : account.LastOnlineTime).Ticks,
                        DynamicInfo = new ProGuildMemberDynamicInfo { Seq = guild.Version },
                    };
                    foreach (var job in MemberJobs(guild, member))
                    {
                        info.Jobs.Add((int)job);
                    }
                    list.Add(info);
                }
                return list;
            }
        }

        public static ProGuildLogoInfo BuildLogo(Guild guild)
        {
            return new ProGuildLogoInfo { LayerId = guild.LogoLayerId, LayerColor = guild.LogoLayerColor };
        }
    }
}

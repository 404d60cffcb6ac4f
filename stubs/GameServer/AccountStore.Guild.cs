// Stand-in for the game server: the guilds, server-wide, kept in memory for the server's run.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class AccountStore
    {
        public class Guild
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
        }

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
                guild = new Guild
                {
                    Id = ++m_lastGuildId,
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
                    AddMember(guild, account.GameUserId);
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
        public int ConfirmApplication(Account account, string applicantUserId, bool agree, out Guild joined)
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
                AddMember(guild, applicantUserId);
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

        // A new member leaves every other guild's applicants.
        private void AddMember(Guild guild, string gameUserId)
        {
            guild.Members.Add(gameUserId);
            guild.Version++;
            m_accounts[gameUserId].Character.GuildId = guild.Id;
            foreach (var other in m_guilds.Values)
            {
                if (other.Applications.Remove(gameUserId))
                {
                    other.ApplyListVersion++;
                }
            }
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
                return new ProGuildBasicInfo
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
                    Manifesto = string.Empty,
                    Announcement = string.Empty,
                    WalletAnnouncement = string.Empty,
                    Version = guild.Version,
                    MemberCount = guild.Members.Count,
                    CreateTime = guild.CreateTime.Ticks,
                };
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
                        DynamicInfo = new ProGuildMemberDynamicInfo { Seq = guild.Version },
                    };
                    if (member == guild.LeaderUserId)
                    {
                        info.Jobs.Add((int)GuildJobType.GuildJobType_Leader);
                    }
                    list.Add(info);
                }
                return list;
            }
        }

        private static ProGuildLogoInfo BuildLogo(Guild guild)
        {
            return new ProGuildLogoInfo { LayerId = guild.LogoLayerId, LayerColor = guild.LogoLayerColor };
        }
    }
}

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

        private static ProGuildLogoInfo BuildLogo(Guild guild)
        {
            return new ProGuildLogoInfo { LayerId = guild.LogoLayerId, LayerColor = guild.LogoLayerColor };
        }
    }
}

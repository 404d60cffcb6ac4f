// Stand-in for the game server: each guild's fleets and their members, kept for the server's run.
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class AccountStore
    {
        public class GuildFleet
        {
            public ulong Id;
            public uint GuildId;
            public int SeqId;
            public string Name;
            public bool AllowToJoinManual = true;
            public uint BasicInfoVersion = 1;
            public uint MemberListVersion = 1;
            // The members by game user id, in joining order, with their positions' bits (1 << FleetPosition).
            public readonly List<KeyValuePair<string, uint>> Members = new List<KeyValuePair<string, uint>>();
        }

        private readonly List<GuildFleet> m_guildFleets = new List<GuildFleet>();
        private ulong m_lastGuildFleetId;

        /// <summary>
        /// A member whose jobs allow it creates a fleet of its guild, numbered after the guild's
        /// highest; 0 or the client's error code.
        /// </summary>
        public int CreateGuildFleet(Account account, string name, out GuildFleet fleet)
        {
            lock (m_lock)
            {
                fleet = null;
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_FleetCreate))
                {
                    return ErrorCode.ErrCodeGuildFleetNotPermission;
                }
                var seqId = 0;
                foreach (var other in m_guildFleets)
                {
                    if (other.GuildId == guild.Id && other.SeqId >= seqId)
                    {
                        seqId = other.SeqId + 1;
                    }
                }
                fleet = new GuildFleet { Id = ++m_lastGuildFleetId, GuildId = guild.Id, SeqId = seqId, Name = name ?? string.Empty };
                m_guildFleets.Add(fleet);
                return 0;
            }
        }

        /// <summary>
        /// A member joins a fleet of its guild that takes members who ask, being in no fleet yet;
        /// the first member commands it. 0 or the client's error code.
        /// </summary>
        public int JoinGuildFleet(Account account, ulong fleetId, out ProGuildFleetMemberBasicInfo member)
        {
            lock (m_lock)
            {
                member = null;
                GuildFleet fleet;
                var result = FindGuildFleet(account, fleetId, out fleet);
                if (result != 0)
                {
                    return result;
                }
                if (FindMemberFleet(account.GameUserId) != null)
                {
                    return ErrorCode.ErrCodeGuildMemberAlreadyHasFleet;
                }
                if (!fleet.AllowToJoinManual)
                {
                    return ErrorCode.ErrCodeGuildFleetNotAllowToJoinManual;
                }
                var position = fleet.Members.Count == 0 ? 1u << (int)FleetPosition.FleetPosition_Commander : 0u;
                fleet.Members.Add(new KeyValuePair<string, uint>(account.GameUserId, position));
                fleet.MemberListVersion++;
                member = new ProGuildFleetMemberBasicInfo { GameUserId = account.GameUserId, Position = position };
                return 0;
            }
        }

        /// <summary>
        /// The member's guild's fleets, as its fleet list shows them; 0 or the client's error code.
        /// </summary>
        public int ListGuildFleets(Account account, List<ProGuildFleetSimpleInfo> list)
        {
            lock (m_lock)
            {
                if (!m_guilds.ContainsKey(account.Character.GuildId))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                foreach (var fleet in m_guildFleets)
                {
                    if (fleet.GuildId == account.Character.GuildId)
                    {
                        list.Add(BuildFleetSimpleInfo(fleet));
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// A fleet of the member's guild with its members, for its detail screen; 0 or the
        /// client's error code.
        /// </summary>
        public int BuildGuildFleetDetail(Account account, ulong fleetId, GuildFleetDetailInfoAck ack)
        {
            lock (m_lock)
            {
                GuildFleet fleet;
                var result = FindGuildFleet(account, fleetId, out fleet);
                if (result != 0)
                {
                    return result;
                }
                ack.FleetId = fleet.Id;
                ack.FleetSeqId = fleet.SeqId;
                ack.FleetCustomName = fleet.Name;
                ack.AllowToJoinFleetManual = fleet.AllowToJoinManual;
                ack.BasicInfoVersion = fleet.BasicInfoVersion;
                ack.MemberListVersion = fleet.MemberListVersion;
                foreach (var member in fleet.Members)
                {
                    var memberAccount = m_accounts[member.Key];
                    var character = memberAccount.Character;
                    ack.MemberList.Add(new ProGuildFleetMemberBasicInfo { GameUserId = member.Key, Position = member.Value });
                    var ship = character.FindShip(character.CurrShipInstanceId);
                    ack.MemberDynamicInfoList.Add(new ProGuildFleetMemberDynamicInfo { GameUserId = member.Key, CurrShipConfigId = ship != null ? ship.ConfigId : 0, CurrShipLocation = memberAccount.OnlineSession != null ? character.SolarSystemId : -1, IsInSpace = character.IsInSpace });
                }
                return 0;
            }
        }

        /// <summary>
        /// A member's own fleet setting, and a new one when settingFlag is given; 0 or the
        /// client's error code.
        /// </summary>
        public int GuildFleetSetting(Account account, uint? settingFlag, out uint currentFlag)
        {
            lock (m_lock)
            {
                if (settingFlag.HasValue && m_guilds.ContainsKey(account.Character.GuildId))
                {
                    account.Character.GuildFleetSettingFlag = settingFlag.Value;
                }
                currentFlag = account.Character.GuildFleetSettingFlag;
                return m_guilds.ContainsKey(account.Character.GuildId) ? 0 : ErrorCode.ErrCodeGuildYouHaveNoGuild;
            }
        }

        private ProGuildFleetSimpleInfo BuildFleetSimpleInfo(GuildFleet fleet)
        {
            var info = new ProGuildFleetSimpleInfo { FleetInstanceId = fleet.Id, FleetSeqId = fleet.SeqId, FleetCustomName = fleet.Name, FleetMemberCount = fleet.Members.Count };
            foreach (var member in fleet.Members)
            {
                if ((member.Value & (1u << (int)FleetPosition.FleetPosition_Commander)) != 0)
                {
                    var commander = m_accounts[member.Key].Character;
                    info.FleetCommanderGameUserId = member.Key;
                    info.FleetCommanderName = commander.Name;
                    info.FleetCommanderAvatarId = commander.AvatarId;
                }
            }
            return info;
        }

        private int FindGuildFleet(Account account, ulong fleetId, out GuildFleet fleet)
        {
            fleet = m_guildFleets.Find(f => f.Id == fleetId && f.GuildId == account.Character.GuildId);
            if (!m_guilds.ContainsKey(account.Character.GuildId))
            {
                return ErrorCode.ErrCodeGuildYouHaveNoGuild;
            }
            return fleet != null ? 0 : ErrorCode.ErrCodeGuildFleetNotExist;
        }

        private GuildFleet FindMemberFleet(string gameUserId)
        {
            return m_guildFleets.Find(f => f.Members.Exists(m => m.Key == gameUserId));
        }
    }
}

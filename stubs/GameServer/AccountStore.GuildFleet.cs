// Stand-in for the game server: each guild's fleets and their members, kept for the server's run.
using System;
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
            public int FormationType;
            public bool IsFormationActive;
            public uint FireFocusTargetId;
            public uint ProtectTargetId;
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
                ack.FormationConfId = fleet.FormationType;
                ack.IsFormationActive = fleet.IsFormationActive;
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

        /// <summary>
        /// A fleet command of a member of the fleet's guild, checked as the client's GuildClient
        /// checks it (the guild permission where one is named, the fleet, the member's own place
        /// and positions in it, the member aimed at) and applied to the fleet when it passes:
        /// 0 or the client's error code. members: the fleet's members' ids afterwards (before, for
        /// a dismissed fleet), for the notices.
        /// </summary>
        public int GuildFleetCommand(Account account, ulong fleetId, GuildPermission? permission, Func<GuildFleet, int> check, Action<GuildFleet> apply, out List<string> members)
        {
            lock (m_lock)
            {
                members = new List<string>();
                Guild guild;
                if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
                {
                    return ErrorCode.ErrCodeGuildYouHaveNoGuild;
                }
                if (!guild.Members.Contains(account.GameUserId))
                {
                    return ErrorCode.ErrCodeGuildYourGuildMemberNotFoundInGuild;
                }
                if (permission.HasValue && !HasGuildPermission(guild, account.GameUserId, permission.Value))
                {
                    return ErrorCode.ErrCodeGuildFleetNotPermission;
                }
                GuildFleet fleet;
                var result = FindGuildFleet(account, fleetId, out fleet);
                if (result == 0)
                {
                    result = check(fleet);
                }
                if (result != 0)
                {
                    return result;
                }
                members.AddRange(fleet.Members.ConvertAll(m => m.Key));
                apply(fleet);
                if (m_guildFleets.Contains(fleet))
                {
                    members = fleet.Members.ConvertAll(m => m.Key);
                }
                return 0;
            }
        }

        /// <summary>Whether one of the member's guild jobs grants the permission.</summary>
        public bool HasGuildPermission(Account account, GuildPermission permission)
        {
            lock (m_lock)
            {
                Guild guild;
                return m_guilds.TryGetValue(account.Character.GuildId, out guild) && HasGuildPermission(guild, account.GameUserId, permission);
            }
        }

        /// <summary>The member's position bits in the fleet, or null when he is not in it.</summary>
        public static uint? FleetPositions(GuildFleet fleet, string gameUserId)
        {
            var index = fleet.Members.FindIndex(m => m.Key == gameUserId);
            return index >= 0 ? fleet.Members[index].Value : null;
        }

        /// <summary>
        /// 0 when the member is in the fleet and holds one of the positions: else -2108 (not in it)
        /// or -2119 (GuildClient.GetFleetWithAnyPosition).
        /// </summary>
        public static int CheckFleetPosition(GuildFleet fleet, string gameUserId, params FleetPosition[] positions)
        {
            var held = FleetPositions(fleet, gameUserId);
            if (!held.HasValue)
            {
                return ErrorCode.ErrCodeGuildFleetPlayerNotBelowToFleet;
            }
            foreach (var position in positions)
            {
                if ((held.Value & (1u << (int)position)) != 0)
                {
                    return 0;
                }
            }
            return ErrorCode.ErrCodeGuildFleetNotPermission;
        }

        /// <summary>
        /// Sets or clears the member's positions (bits); a position set is taken from whoever held
        /// it, as one member holds each.
        /// </summary>
        public static void SetFleetPositions(GuildFleet fleet, string gameUserId, uint positions, bool set)
        {
            for (var i = 0; i < fleet.Members.Count; i++)
            {
                var member = fleet.Members[i];
                var value = member.Key == gameUserId ? (set ? member.Value | positions : member.Value & ~positions) : (set ? member.Value & ~positions : member.Value);
                fleet.Members[i] = new KeyValuePair<string, uint>(member.Key, value);
            }
            fleet.MemberListVersion++;
        }

        /// <summary>A member leaves the fleet (or is kicked out of it); the fleet stays.</summary>
        public static void RemoveFleetMember(GuildFleet fleet, string gameUserId)
        {
            fleet.Members.RemoveAll(m => m.Key == gameUserId);
            fleet.MemberListVersion++;
        }

        public void DismissGuildFleet(GuildFleet fleet)
        {
            m_guildFleets.Remove(fleet);
        }

        /// <summary>The member's fleet, if he is in one.</summary>
        public GuildFleet MemberFleet(string gameUserId)
        {
            lock (m_lock)
            {
                return FindMemberFleet(gameUserId);
            }
        }

        public List<ProGuildFleetMemberBasicInfo> FleetMemberList(GuildFleet fleet)
        {
            return fleet.Members.ConvertAll(m => new ProGuildFleetMemberBasicInfo { GameUserId = m.Key, Position = m.Value });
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
                if ((member.Value & (1u << (int)FleetPosition.FleetPosition_Navigator)) != 0)
                {
                    info.FleetNavigatorGameUserId = member.Key;
                }
                if ((member.Value & (1u << (int)FleetPosition.FleetPosition_FireController)) != 0)
                {
                    info.FleetFireControllerGameUserId = member.Key;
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

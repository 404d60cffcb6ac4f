// Stand-in for the game server: a guild's editor (dismiss, name and code, logo, wallet
// announcement, automatic compensation, base), its board's and moments' older pages and its mail.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    public partial class AccountStore
    {
        public partial class Guild
        {
            // When a dismiss started by the leader ends (MinValue: none pending).
            public DateTime DismissEndTime = DateTime.MinValue;
            // When the leader's handover to LeaderTransferTargetUserId ends (MinValue: none pending).
            public DateTime LeaderTransferEndTime = DateTime.MinValue;
            public string LeaderTransferTargetUserId;
            public string WalletAnnouncement = string.Empty;
            public bool IsAutomaticCompensation;
        }

        // The member's guild and whether one of its jobs grants the permission: 0 or the client's code.
        private int GuildWithPermission(Account account, GuildPermission permission, out Guild guild)
        {
            if (!m_guilds.TryGetValue(account.Character.GuildId, out guild))
            {
                return ErrorCode.ErrCodeGuildYouHaveNoGuild;
            }
            return HasGuildPermission(guild, account.GameUserId, permission) ? 0 : ErrorCode.ErrCodeGuildPermissionDenied;
        }

        /// <summary>
        /// The leader (dismiss permission) starts the guild's dismiss: it ends after the config's
        /// waiting time (ConfigableConst 170); one already pending is refused. 0 or the client's code.
        /// </summary>
        public int StartGuildDismiss(Account account, DateTime now, out DateTime endTime)
        {
            lock (m_lock)
            {
                endTime = DateTime.MinValue;
                Guild guild;
                var result = GuildWithPermission(account, GuildPermission.GuildPermission_DismissGuild, out guild);
                if (result != 0)
                {
                    return result;
                }
                if (guild.DismissEndTime != DateTime.MinValue)
                {
                    return ErrorCode.ErrCodeGuildDismissTimeError;
                }
                guild.DismissEndTime = endTime = now.AddSeconds(m_constants.Get(ConfigableConstId.ConfigableConstId_GuildDismissWaitingTime));
                guild.Version++;
                return 0;
            }
        }

        /// <summary>
        /// The leader takes back a pending dismiss; with none pending the client's dismiss time error.
        /// </summary>
        public int AbortGuildDismiss(Account account)
        {
            lock (m_lock)
            {
                Guild guild;
                var result = GuildWithPermission(account, GuildPermission.GuildPermission_DismissGuild, out guild);
                if (result != 0)
                {
                    return result;
                }
                if (guild.DismissEndTime == DateTime.MinValue)
                {
                    return ErrorCode.ErrCodeGuildDismissTimeError;
                }
                guild.DismissEndTime = DateTime.MinValue;
                guild.Version++;
                return 0;
            }
        }

        /// <summary>
        /// The leader (transfer permission) hands the guild over to a member: the handover ends after
        /// the config's waiting time (ConfigableConst 192); one already pending is refused.
        /// </summary>
        private int StartLeaderTransfer(Account account, Guild guild, string targetUserId, DateTime now)
        {
            if (!HasGuildPermission(guild, account.GameUserId, GuildPermission.GuildPermission_TransferGuildLeader))
            {
                return ErrorCode.ErrCodeGuildPermissionDenied;
            }
            if (targetUserId == guild.LeaderUserId)
            {
                return ErrorCode.ErrCodeGuildRepetitiveJobAppointError;
            }
            if (guild.LeaderTransferEndTime != DateTime.MinValue)
            {
                return ErrorCode.ErrCodeGuildLeaderTransferTimeError;
            }
            guild.LeaderTransferEndTime = now.AddSeconds(m_constants.Get(ConfigableConstId.ConfigableConstId_GuildLeaderTransferWaitingTime));
            guild.LeaderTransferTargetUserId = targetUserId;
            guild.Version++;
            return 0;
        }

        /// <summary>
        /// The leader takes back a pending handover; with none pending the client's transfer time error.
        /// </summary>
        public int AbortLeaderTransfer(Account account)
        {
            lock (m_lock)
            {
                Guild guild;
                var result = GuildWithPermission(account, GuildPermission.GuildPermission_TransferGuildLeader, out guild);
                if (result != 0)
                {
                    return result;
                }
                if (guild.LeaderTransferEndTime == DateTime.MinValue)
                {
                    return ErrorCode.ErrCodeGuildLeaderTransferTimeError;
                }
                guild.LeaderTransferEndTime = DateTime.MinValue;
                guild.LeaderTransferTargetUserId = null;
                guild.Version++;
                return 0;
            }
        }

        /// <summary>
        /// A new name and code by the basic info permission, GuildBase's patterns and no other
        /// guild's; the config's real money (ConfigableConst 169) leaves the member. 0 or the client's code.
        /// </summary>
        public int ChangeGuildNameAndCode(Account account, string name, string code, out Guild guild)
        {
            lock (m_lock)
            {
                var result = GuildWithPermission(account, GuildPermission.GuildPermission_ChangeGuildBasicInfo, out guild);
                if (result != 0)
                {
                    return result;
                }
                if (string.IsNullOrEmpty(name) || name[0] == ' ' || !GuildBase.NameRegex.IsMatch(name))
                {
                    return ErrorCode.ErrCodeGuildNameInvalid;
                }
                if (string.IsNullOrEmpty(code) || !GuildBase.CodeNameRegex.IsMatch(code))
                {
                    return ErrorCode.ErrCodeGuildCodeInvalid;
                }
                foreach (var other in m_guilds.Values)
                {
                    if (other != guild && string.Equals(other.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return ErrorCode.ErrCodeGuildExistsWithSameName;
                    }
                    if (other != guild && string.Equals(other.Code, code, StringComparison.OrdinalIgnoreCase))
                    {
                        return ErrorCode.ErrCodeGuildExistsWithSameCode;
                    }
                }
                var cost = m_constants.Get(ConfigableConstId.ConfigableConstId_ChangeGuildNameAndCodeRealMoneyCost);
                if (account.Character.GetCurrency(CurrencyType.CurrencyType_RealMoney) < (ulong)cost)
                {
                    return ErrorCode.ErrCodeGuildChangeNameAndCodeRealMoneyError;
                }
                account.Character.ChangeCurrency(CurrencyType.CurrencyType_RealMoney, -cost);
                guild.Name = name;
                guild.Code = code;
                guild.Version++;
                return 0;
            }
        }

        /// <summary>
        /// A new logo by the basic info permission; the config's real money (ConfigableConst 191)
        /// leaves the member (short of it: the code the editor answers with its money box).
        /// </summary>
        public int SetGuildLogo(Account account, ProGuildLogoInfo logo, out Guild guild)
        {
            lock (m_lock)
            {
                var result = GuildWithPermission(account, GuildPermission.GuildPermission_ChangeGuildBasicInfo, out guild);
                if (result != 0)
                {
                    return result;
                }
                var cost = m_constants.Get(ConfigableConstId.ConfigableConstId_ChangeGuildLogoRealMoneyCost);
                if (account.Character.GetCurrency(CurrencyType.CurrencyType_RealMoney) < (ulong)cost)
                {
                    return ErrorCode.ErrCodeGuildChangeNameAndCodeRealMoneyError;
                }
                account.Character.ChangeCurrency(CurrencyType.CurrencyType_RealMoney, -cost);
                guild.LogoLayerId = logo != null ? logo.LayerId : 0;
                guild.LogoLayerColor = logo != null ? logo.LayerColor : 0;
                guild.Version++;
                return 0;
            }
        }

        /// <summary>
        /// The wallet's announcement, by the supplies manager's permission (the wallet's editor).
        /// </summary>
        public int SetGuildWalletAnnouncement(Account account, string announcement)
        {
            lock (m_lock)
            {
                Guild guild;
                var result = GuildWithPermission(account, GuildPermission.GuildPermission_GuildSuppliesManager, out guild);
                if (result == 0)
                {
                    guild.WalletAnnouncement = announcement ?? string.Empty;
                    guild.Version++;
                }
                return result;
            }
        }

        /// <summary>
        /// Whether the guild makes its members' losses good on its own, by the supplies manager's permission.
        /// </summary>
        public int SetGuildAutoCompensation(Account account, bool isAuto)
        {
            lock (m_lock)
            {
                Guild guild;
                var result = GuildWithPermission(account, GuildPermission.GuildPermission_GuildSuppliesManager, out guild);
                if (result == 0)
                {
                    guild.IsAutomaticCompensation = isAuto;
                    guild.Version++;
                }
                return result;
            }
        }

        /// <summary>
        /// The guild's base becomes the station the member is docked at (the base permission;
        /// the client's "not in a station" in space).
        /// </summary>
        public int SetGuildBase(Account account, out Guild guild)
        {
            lock (m_lock)
            {
                var result = GuildWithPermission(account, GuildPermission.GuildPermission_BaseSolarSystemSet, out guild);
                if (result != 0)
                {
                    return result;
                }
                if (account.Character.IsInSpace)
                {
                    return ErrorCode.ErrCodeGuildCreateNotInSpaceStation;
                }
                guild.BaseSolarSystem = account.Character.SolarSystemId;
                guild.BaseStation = account.Character.SpaceStationId;
                guild.Version++;
                return 0;
            }
        }

        /// <summary>
        /// A message taken off the guild's board by the board admin's permission; an unknown one -1845.
        /// </summary>
        public int DeleteGuildMessage(Account account, ulong instanceId)
        {
            lock (m_lock)
            {
                Guild guild;
                var result = GuildWithPermission(account, GuildPermission.GuildPermission_GuildMessageAdmin, out guild);
                if (result != 0)
                {
                    return result;
                }
                if (guild.Messages.RemoveAll(message => message.InstanceId == instanceId) == 0)
                {
                    return ErrorCode.ErrCodeGuildMessageDeleteNotFindError;
                }
                guild.MessageVersion++;
                return 0;
            }
        }

        /// <summary>
        /// At most count of the guild's moments older than oldestSeqId, newest first.
        /// </summary>
        public List<ProGuildMomentsInfo> ListOlderMoments(Guild guild, uint oldestSeqId, int count)
        {
            lock (m_lock)
            {
                var list = guild.Moments.FindAll(moment => moment.SeqId < oldestSeqId);
                list.Reverse();
                return list.GetRange(0, Math.Max(0, Math.Min(count, list.Count)));
            }
        }

        /// <summary>
        /// The solar systems of a starfield (those inStarfield takes) where a sovereignty battle
        /// is on, and a version that moves with each battle declared or ended (never 0).
        /// </summary>
        public List<ProSolarSystemGuildBattleStatusInfo> StarfieldGuildBattles(Func<int, bool> inStarfield, out uint version)
        {
            lock (m_lock)
            {
                version = (uint)(m_lastGuildBattleId + (ulong)m_endedSovereignBattles.Count + 1);
                var list = new List<ProSolarSystemGuildBattleStatusInfo>();
                foreach (var battle in m_sovereignBattles.Values)
                {
                    if (inStarfield(battle.SolarSystemId))
                    {
                        list.Add(new ProSolarSystemGuildBattleStatusInfo { SolarSystemId = battle.SolarSystemId, InBattleStatus = true });
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// A guild mail (the mail permission) into every member's mailbox, the sender's too, with
        /// the client's title and content checks; the stored mails by member for their notices.
        /// </summary>
        public int SendGuildMail(Account account, string title, string content, DateTime now, Dictionary<string, ProStoredMailInfo> sent)
        {
            lock (m_lock)
            {
                Guild guild;
                var result = GuildWithPermission(account, GuildPermission.GuildPermission_MailSend, out guild);
                if (result != 0)
                {
                    return result;
                }
                if (string.IsNullOrEmpty(title))
                {
                    return ErrorCode.ErrCodeMailSendTitleError;
                }
                if (string.IsNullOrEmpty(content))
                {
                    return ErrorCode.ErrCodeMailSendContentError;
                }
                var sender = account.Character;
                foreach (var member in guild.Members)
                {
                    var character = m_accounts[member].Character;
                    character.AddMail(new ProMailInfo
                    {
                        MailType = (int)MailType.MailType_Guild,
                        DeleteType = (int)MailDeleteType.MailDeleteType_Manual,
                        Title = title,
                        Content = content,
                        SenderGameUserId = account.GameUserId,
                        SenderPlayerName = sender.Name,
                        SenderAvatarId = sender.AvatarId,
                        SendGuildCodeName = guild.Code,
                        ReciverGameUserId = member,
                        SendTime = now.Ticks,
                        DisplayTime = now.Ticks,
                        TimeoutTime = DateTime.MaxValue.Ticks,
                    });
                    sent[member] = character.Mails[character.Mails.Count - 1];
                }
                return 0;
            }
        }
    }
}

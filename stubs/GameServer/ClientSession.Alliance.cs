// Stand-in for the game server: the alliance requests of one client connection.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   AllianceCreateReq -> AllianceCreateAck: an alliance founded by a guild leader
    ///       (AccountStore.CreateAlliance's checks and the client's error codes)
    ///   AllianceInfoReq -> AllianceInfoAck: an alliance, its member guilds and its waiting invites
    ///   GuildAllianceInviteListReq -> GuildAllianceInviteListAck: the invites to the player's guild
    ///   GuildSearchReq -> GuildSearchAck: guilds by name or code (the alliance's invite search)
    ///   AllianceInviteReq -> AllianceInviteAck: the leader guild invites a guild (its online members
    ///       get GuildAllianceInviteUnreadNtf)
    ///   AllianceInviteAcceptReq, AllianceInviteRemoveReq -> their acks: the invited guild's leader
    ///       joins or refuses
    ///   AllianceMemberLeaveReq -> AllianceMemberLeaveAck: a member guild leaves
    ///   GuildDiplomacyUpdateReq -> GuildDiplomacyUpdateAck (and GuildDiplomacyUpdateNtf to the guild's
    ///       online members): a guild, alliance or player set as friend or enemy, or cleared;
    ///   GuildDiplomacyDetailInfoReq -> GuildDiplomacyDetailInfoAck: the guild's friends or enemies
    ///   GuildBattleDeclareCostReq (sovereign battle) -> GuildBattleDeclareCostAck, GuildSovereignBattleStartReq
    ///       -> GuildSovereignBattleStartAck: a guild declares a sovereignty battle on a solar system
    ///       another guild holds (AccountStore.CheckSovereignBattleDeclare's checks)
    ///   AllianceGuildBattleSimpleReportInfoReq -> its ack: the battles of the alliance's guilds
    ///   AllianceSearchReq -> AllianceSearchAck: the alliances whose name holds the key
    ///   AllianceMemberRemoveReq, AllianceLeaderTransferReq, AllianceDismissReq, AllianceNameSetReq,
    ///       AllianceLogoSetReq, AllianceSetRegionAndAnnouncementReq -> their acks: the leader guild's
    ///       leader, docked, removes a member guild, hands the alliance over, dismisses it, renames
    ///       it (ConfigableConst 257), sets its logo (258), region and announcement (CD 260, 261
    ///       minutes); the guilds concerned get GuildAllianceInfoChangeNtf
    ///   AllianceMailSendReq -> AllianceMailSendAck: a leader or manager mails every member of the
    ///       alliance's guilds (the client's mail rule, CD ConfigableConst 309 seconds); online
    ///       receivers get MailNewArrivalNtf
    ///   the other online members of a guild that founds, joins or leaves an alliance get
    ///       GuildAllianceInfoChangeNtf (alliance 0: none)
    /// </summary>
    public partial class ClientSession
    {
        private bool HandleAlliance(object msg, DateTime now)
        {
            AccountStore.Alliance alliance;
            switch (msg)
            {
                case AllianceCreateReq req:
                    int cost;
                    var created = new AllianceCreateAck { Result = m_store.CreateAlliance(m_account, req, now, out alliance, out cost) };
                    if (created.Result == 0)
                    {
                        created.AllianceInfo = m_store.BuildAllianceInfo(alliance, now);
                        created.GuildTradeMoneyCost = cost;
                    }
                    m_log(string.Format("{0}: AllianceCreateReq \"{1}\" language {2} -> {3}, alliance {4}", m_name, req.AllianceName, req.LanguageType,
                        created.Result, alliance != null ? alliance.Id : 0));
                    Send(created);
                    NotifyGuildAlliance(created.Result, alliance);
                    return true;
                case AllianceInfoReq req:
                    alliance = m_store.FindAlliance(req.AllianceId);
                    var info = new AllianceInfoAck { Result = alliance != null ? 0 : ErrorCode.ErrCodeAllianceNotExist };
                    if (alliance != null)
                    {
                        info.AllianceInfo = m_store.BuildAllianceInfo(alliance, now);
                    }
                    m_log(string.Format("{0}: AllianceInfoReq alliance {1} -> {2}, {3} guilds, {4} invites", m_name, req.AllianceId, info.Result,
                        info.AllianceInfo != null ? info.AllianceInfo.MemberList.Count : 0, info.AllianceInfo != null ? info.AllianceInfo.InviteList.Count : 0));
                    Send(info);
                    return true;
                case GuildAllianceInviteListReq req:
                    var guildId = m_store.GetCharacter(m_account).GuildId;
                    var invites = new GuildAllianceInviteListAck { Result = m_store.FindGuild(guildId) != null ? 0 : ErrorCode.ErrCodeGuildYouHaveNoGuild };
                    invites.InviteList.AddRange(m_store.ListGuildAllianceInvites(guildId, now));
                    m_log(string.Format("{0}: GuildAllianceInviteListReq -> {1}, {2} invites", m_name, invites.Result, invites.InviteList.Count));
                    Send(invites);
                    return true;
                case GuildSearchReq req:
                    var found = new GuildSearchAck();
                    found.GuildList.AddRange(string.IsNullOrEmpty(req.Key) ? new List<ProGuildSimplestInfo>() : m_store.SearchGuilds(req.Key, 0, req.SearchGuildName));
                    foreach (var guild in found.GuildList)
                    {
                        alliance = m_store.GuildAlliance(guild.Guid);
                        guild.AllianceId = alliance != null ? alliance.Id : 0;
                        guild.AllianceName = alliance != null ? alliance.Name : null;
                    }
                    m_log(string.Format("{0}: GuildSearchReq \"{1}\" by {2} -> {3} guilds", m_name, req.Key, req.SearchGuildName ? "name" : "code", found.GuildList.Count));
                    Send(found);
                    return true;
                case AllianceInviteReq req:
                    AccountStore.AllianceInvite invite;
                    var invited = new AllianceInviteAck { Result = m_store.InviteToAlliance(m_account, req.GuildId, now, out alliance, out invite) };
                    if (invited.Result == 0)
                    {
                        invited.Invite = m_store.BuildAllianceInvite(alliance, invite);
                    }
                    m_log(string.Format("{0}: AllianceInviteReq guild {1} -> {2}", m_name, req.GuildId, invited.Result));
                    Send(invited);
                    if (invited.Result == 0)
                    {
                        var unread = new GuildAllianceInviteUnreadNtf { Invite = m_store.BuildGuildAllianceInvite(alliance, invite) };
                        foreach (var session in m_store.OnlineGuildMembers(new[] { req.GuildId }))
                        {
                            session.Send(unread);
                        }
                    }
                    return true;
                case AllianceInviteAcceptReq req:
                    var accepted = new AllianceInviteAcceptAck { Result = m_store.AnswerAllianceInvite(m_account, req.AllianceId, req.InstanceId, true, now, out alliance) };
                    if (accepted.Result == 0)
                    {
                        accepted.AllianceInfo = m_store.BuildAllianceInfo(alliance, now);
                    }
                    m_log(string.Format("{0}: AllianceInviteAcceptReq alliance {1} invite {2} -> {3}", m_name, req.AllianceId, req.InstanceId, accepted.Result));
                    Send(accepted);
                    NotifyGuildAlliance(accepted.Result, alliance);
                    return true;
                case AllianceInviteRemoveReq req:
                    var refused = new AllianceInviteRemoveAck { InstanceId = req.InstanceId };
                    refused.Result = m_store.AnswerAllianceInvite(m_account, req.AllianceId, req.InstanceId, false, now, out alliance);
                    m_log(string.Format("{0}: AllianceInviteRemoveReq alliance {1} invite {2} -> {3}", m_name, req.AllianceId, req.InstanceId, refused.Result));
                    Send(refused);
                    return true;
                case AllianceMemberLeaveReq req:
                    var left = new AllianceMemberLeaveAck { Result = m_store.LeaveAlliance(m_account, now, out alliance) };
                    m_log(string.Format("{0}: AllianceMemberLeaveReq alliance {1} -> {2}", m_name, req.AllianceId, left.Result));
                    Send(left);
                    NotifyGuildAlliance(left.Result, null);
                    return true;
                case GuildDiplomacyUpdateReq req:
                    AccountStore.Guild own;
                    var updated = new GuildDiplomacyUpdateAck { Result = m_store.UpdateGuildDiplomacy(m_account, req, out own) };
                    m_log(string.Format("{0}: GuildDiplomacyUpdateReq {1} guild {2} alliance {3} player {4} -> {5}", m_name, (DeplomacyOptType)req.OptType, req.GuildId,
                        req.AllienceId, req.PlayerGameUserId, updated.Result));
                    Send(updated);
                    if (updated.Result == 0)
                    {
                        var ntf = new GuildDiplomacyUpdateNtf { OptType = (uint)req.OptType, GuildId = req.GuildId, AllienceId = req.AllienceId, PlayerGameUserId = req.PlayerGameUserId };
                        ntf.GuildInfo = req.GuildId != 0 ? m_store.BuildGuildSimplest(m_store.FindGuild(req.GuildId)) : null;
                        ntf.AllianceInfo = req.AllienceId != 0 ? m_store.BuildAllianceBasicInfo(m_store.FindAlliance(req.AllienceId)) : null;
                        ntf.PlayerInfo = !string.IsNullOrEmpty(req.PlayerGameUserId) ? m_store.BuildPlayerSimplest(req.PlayerGameUserId) : null;
                        foreach (var session in m_store.OnlineGuildMembers(new[] { own.Id }))
                        {
                            session.Send(ntf);
                        }
                    }
                    return true;
                case GuildDiplomacyDetailInfoReq req:
                    var detail = new GuildDiplomacyDetailInfoAck { FriendlyList = req.FriendlyList, EnemyList = req.EnemyList };
                    var mine = m_store.FindGuild(m_store.GetCharacter(m_account).GuildId);
                    detail.Result = mine != null ? 0 : ErrorCode.ErrCodeGuildYouHaveNoGuild;
                    if (mine != null)
                    {
                        m_store.BuildGuildDiplomacy(mine, req.FriendlyList, detail);
                    }
                    m_log(string.Format("{0}: GuildDiplomacyDetailInfoReq {1} -> {2}, {3} guilds, {4} alliances, {5} players", m_name, req.FriendlyList ? "friends" : "enemies",
                        detail.Result, detail.GuildInfo.Count, detail.AllianceInfo.Count, detail.PlayerInfo.Count));
                    Send(detail);
                    return true;
                case GuildBattleDeclareCostReq req when req.BattleType == (int)GuildBattleType.SovereignBattle:
                    AccountStore.Guild declaring;
                    AccountStore.GuildSolarSystem held;
                    var system = Flight.GetSolarSystem(req.SolarSystemId);
                    var declareCost = new GuildBattleDeclareCostAck();
                    long battleCost;
                    declareCost.Result = m_store.CheckSovereignBattleDeclare(m_account, system != null ? system.Info : null, out declaring, out held, out battleCost);
                    declareCost.Cost = battleCost;
                    m_log(string.Format("{0}: GuildBattleDeclareCostReq sovereign battle solar system {1} -> {2}, cost {3}", m_name, req.SolarSystemId, declareCost.Result, declareCost.Cost));
                    Send(declareCost);
                    return true;
                case AllianceGuildBattleSimpleReportInfoReq req:
                    alliance = m_store.FindAlliance(req.AllianceId);
                    var allianceBattles = new AllianceGuildBattleSimpleReportInfoAck { Result = alliance == null ? ErrorCode.ErrCodeAllianceNotExist : 0 };
                    foreach (var memberGuildId in alliance != null ? alliance.Members : new List<uint>())
                    {
                        allianceBattles.GuildBattleSimpleReportInfoList.AddRange(m_store.GuildBattleReports(memberGuildId, now));
                    }
                    m_log(string.Format("{0}: AllianceGuildBattleSimpleReportInfoReq alliance {1} -> {2}, {3} battles", m_name, req.AllianceId, allianceBattles.Result,
                        allianceBattles.GuildBattleSimpleReportInfoList.Count));
                    Send(allianceBattles);
                    return true;
                case AllianceSearchReq req:
                    var searched = new AllianceSearchAck();
                    searched.AllianceList.AddRange(string.IsNullOrEmpty(req.Key) ? new List<ProAllianceBasicInfo>() : m_store.SearchAlliances(req.Key));
                    m_log(string.Format("{0}: AllianceSearchReq \"{1}\" -> {2} alliances", m_name, req.Key, searched.AllianceList.Count));
                    Send(searched);
                    return true;
                case AllianceMemberRemoveReq req:
                    var removed = new AllianceMemberRemoveAck { RemovedGuildId = req.GuildId, Result = m_store.RemoveAllianceMember(m_account, req.AllianceId, req.GuildId, now, out alliance) };
                    m_log(string.Format("{0}: AllianceMemberRemoveReq alliance {1} guild {2} -> {3}", m_name, req.AllianceId, req.GuildId, removed.Result));
                    Send(removed);
                    if (removed.Result == 0)
                    {
                        NotifyAllianceGuilds(new[] { req.GuildId }, null);
                    }
                    return true;
                case AllianceLeaderTransferReq req:
                    var transferred = new AllianceLeaderTransferAck { Result = m_store.TransferAllianceLeader(m_account, req.AllianceId, req.GuildId, out alliance) };
                    transferred.NewLeaderGuildId = transferred.Result == 0 ? req.GuildId : 0;
                    m_log(string.Format("{0}: AllianceLeaderTransferReq alliance {1} guild {2} -> {3}", m_name, req.AllianceId, req.GuildId, transferred.Result));
                    Send(transferred);
                    return true;
                case AllianceDismissReq req:
                    List<uint> formerMembers;
                    var dismissed = new AllianceDismissAck { Result = m_store.DismissAlliance(m_account, req.AllianceId, out formerMembers) };
                    m_log(string.Format("{0}: AllianceDismissReq alliance {1} -> {2}, {3} guilds", m_name, req.AllianceId, dismissed.Result, formerMembers.Count));
                    Send(dismissed);
                    NotifyAllianceGuilds(formerMembers, null);
                    return true;
                case AllianceNameSetReq req:
                    int nameCost;
                    var renamed = new AllianceNameSetAck { Result = m_store.SetAllianceName(m_account, req.AllianceId, req.Name, out alliance, out nameCost) };
                    renamed.Name = renamed.Result == 0 ? req.Name : null;
                    m_log(string.Format("{0}: AllianceNameSetReq alliance {1} \"{2}\" -> {3}, cost {4}", m_name, req.AllianceId, req.Name, renamed.Result, renamed.Result == 0 ? nameCost : 0));
                    Send(renamed);
                    if (renamed.Result == 0)
                    {
                        NotifyAllianceGuilds(alliance.Members, alliance);
                    }
                    return true;
                case AllianceLogoSetReq req:
                    var logoSet = new AllianceLogoSetAck { Result = m_store.SetAllianceLogo(m_account, req, out alliance) };
                    logoSet.Logo = logoSet.Result == 0 ? alliance.Logo : null;
                    m_log(string.Format("{0}: AllianceLogoSetReq bg {1} painting {2} colors {3}/{4} -> {5}", m_name, req.BgId, req.PaintingId, req.BgColorId, req.PaintingColorId, logoSet.Result));
                    Send(logoSet);
                    if (logoSet.Result == 0)
                    {
                        NotifyAllianceGuilds(alliance.Members, alliance);
                    }
                    return true;
                case AllianceSetRegionAndAnnouncementReq req:
                    var regionSet = new AllianceSetRegionAndAnnouncementAck { Result = m_store.SetAllianceRegionAndAnnouncement(m_account, req.AllianceId, req.LanguageType, req.Announcement, now, out alliance) };
                    if (regionSet.Result == 0)
                    {
                        regionSet.LanguageType = alliance.LanguageType;
                        regionSet.Announcement = alliance.Announcement;
                    }
                    m_log(string.Format("{0}: AllianceSetRegionAndAnnouncementReq alliance {1} language {2} \"{3}\" -> {4}", m_name, req.AllianceId, req.LanguageType, req.Announcement, regionSet.Result));
                    Send(regionSet);
                    return true;
                case AllianceMailSendReq req:
                    List<PlayerCharacter> receivers;
                    var mailed = new AllianceMailSendAck { Result = m_store.SendAllianceMail(m_account, req.Title, req.Content, now, out receivers) };
                    m_log(string.Format("{0}: AllianceMailSendReq \"{1}\" -> {2}, {3} receivers", m_name, req.Title, mailed.Result, receivers.Count));
                    Send(mailed);
                    foreach (var receiver in receivers)
                    {
                        DeliverPlayerMail(receiver, MailType.MailType_Alliance, req.Title, req.Content, now);
                    }
                    return true;
                case GuildSovereignBattleStartReq req:
                    AccountStore.SovereignBattle battle;
                    system = Flight.GetSolarSystem(req.SolarSystemId);
                    var started = new GuildSovereignBattleStartAck { SolarSystemId = req.SolarSystemId, Result = m_store.StartSovereignBattle(m_account, system != null ? system.Info : null, now, out battle) };
                    m_log(string.Format("{0}: GuildSovereignBattleStartReq solar system {1} -> {2}{3}", m_name, req.SolarSystemId, started.Result,
                        battle != null ? string.Format(", battle {0}: guild {1} against guild {2}", battle.InstanceId, battle.AttackerGuildId, battle.DefenderGuildId) : string.Empty));
                    Send(started);
                    return true;
            }
            return false;
        }

        // The online members of the guilds (but this player) are told their alliance (none: null).
        private void NotifyAllianceGuilds(IEnumerable<uint> guildIds, AccountStore.Alliance alliance)
        {
            var ntf = new GuildAllianceInfoChangeNtf
            {
                AllianceId = alliance != null ? alliance.Id : 0,
                AllianceName = alliance != null ? alliance.Name : string.Empty,
                AllianceLogo = alliance != null ? alliance.Logo : null,
            };
            foreach (var session in m_store.OnlineGuildMembers(guildIds))
            {
                if (session != this)
                {
                    session.Send(ntf);
                }
            }
        }

        // The other online members of the player's guild are told its alliance (none: null).
        private void NotifyGuildAlliance(int result, AccountStore.Alliance alliance)
        {
            if (result != 0)
            {
                return;
            }
            var ntf = new GuildAllianceInfoChangeNtf
            {
                AllianceId = alliance != null ? alliance.Id : 0,
                AllianceName = alliance != null ? alliance.Name : string.Empty,
                AllianceLogo = alliance != null ? alliance.Logo : null,
            };
            foreach (var session in m_store.OnlineGuildMembers(new[] { m_store.GetCharacter(m_account).GuildId }))
            {
                if (session != this)
                {
                    session.Send(ntf);
                }
            }
        }
    }
}

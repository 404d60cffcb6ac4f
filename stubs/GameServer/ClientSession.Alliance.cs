// Stand-in for the game server: the alliance requests of one client connection.
using System;
using System.Collections.Generic;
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

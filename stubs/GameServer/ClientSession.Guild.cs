// Stand-in for the game server: the guild requests of one client connection.
using System;
using EllaLio.LibClient;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   GuildSearch4JoinReq -> GuildSearch4JoinAck: the guilds of the language, or those whose name
    ///       or code holds the key (at most ConfigableConst GuildSerachListMax)
    ///   GuildCreateReq -> GuildCreateAck: a guild founded with the character as its leader
    ///       (AccountStore.CreateGuild's checks and the client's error codes)
    ///   GuildMainPanelInfoReq -> GuildMainPanelInfoAck: a guild's basic and runtime info
    ///   GuildJoinReq -> GuildJoinAck: an application, or at once a member of a guild anyone may
    ///       join (then GuildJoinNtf)
    ///   GuildJoinApplyListReq -> GuildJoinApplyListAck: the leader's applications
    ///   GuildJoinApplyConfirmReq -> GuildJoinApplyConfirmAck: the leader takes an applicant in (the
    ///       applicant, if online, gets GuildJoinNtf) or turns it away
    ///   a member's player info init ends with GuildSelfInfoNtf (its guild); PlayerGuildInfoInitReq
    ///       -> PlayerGuildInfoInitAck
    ///   GuildActionInfoReq, GuildBattleSimpleReportInfoReq (the guild screen's prepare) -> their
    ///       acks: the stand-in runs no guild actions or battles, so none are listed
    ///   GuildMemberListInfoReq -> GuildMemberListInfoAck: the guild's members (the leader's job);
    ///   GuildStaffingLogListReq -> GuildStaffingLogListAck: no job changes yet
    ///   GuildCompensationListReq (a member's station entry) -> GuildCompensationListAck: the stand-in
    ///       records no ship losses, so no compensation
    /// </summary>
    public partial class ClientSession
    {
        private bool HandleGuild(ReceivedPackage package, DateTime now)
        {
            switch (package.Msg)
            {
                case GuildSearch4JoinReq req:
                    OnGuildSearch4JoinReq(req);
                    return true;
                case GuildCreateReq req:
                    OnGuildCreateReq(req, now);
                    return true;
                case GuildMainPanelInfoReq req:
                    OnGuildMainPanelInfoReq(req);
                    return true;
                case GuildJoinReq req:
                    OnGuildJoinReq(req, now);
                    return true;
                case GuildJoinApplyListReq req:
                    OnGuildJoinApplyListReq(req);
                    return true;
                case GuildJoinApplyConfirmReq req:
                    OnGuildJoinApplyConfirmReq(req);
                    return true;
                case GuildActionInfoReq req:
                    Send(new GuildActionInfoAck { Result = MemberResult("GuildActionInfoReq") });
                    return true;
                case GuildBattleSimpleReportInfoReq req:
                    Send(new GuildBattleSimpleReportInfoAck { Result = MemberResult("GuildBattleSimpleReportInfoReq") });
                    return true;
                case GuildCompensationListReq req:
                    Send(new GuildCompensationListAck { Result = MemberResult("GuildCompensationListReq") });
                    return true;
                case GuildMemberListInfoReq req:
                    OnGuildMemberListInfoReq();
                    return true;
                case GuildStaffingLogListReq req:
                    // The stand-in gives no jobs yet, so a guild's staffing log holds no change.
                    Send(new GuildStaffingLogListAck { Result = MemberResult("GuildStaffingLogListReq"), Version = 1 });
                    return true;
                case PlayerGuildInfoInitReq req:
                    var character = m_store.GetCharacter(m_account);
                    var ack = new PlayerGuildInfoInitAck { DynamicInfo = new ProGuildDynamicInfo() };
                    ack.Result = m_store.FindGuild(character.GuildId) != null ? 0 : ErrorCode.ErrCodeGuildYouHaveNoGuild;
                    m_log(string.Format("{0}: PlayerGuildInfoInitReq guild {1} -> {2}", m_name, character.GuildId, ack.Result));
                    Send(ack);
                    return true;
            }
            return false;
        }

        // 0 for a member of a guild, else the client's "you have no guild"; the request is logged.
        private int MemberResult(string request)
        {
            var result = m_store.FindGuild(m_store.GetCharacter(m_account).GuildId) != null ? 0 : ErrorCode.ErrCodeGuildYouHaveNoGuild;
            m_log(string.Format("{0}: {1} -> {2}, none listed", m_name, request, result));
            return result;
        }

        private void OnGuildMemberListInfoReq()
        {
            var guild = m_store.FindGuild(m_store.GetCharacter(m_account).GuildId);
            var ack = new GuildMemberListInfoAck { Result = guild != null ? 0 : ErrorCode.ErrCodeGuildYouHaveNoGuild };
            if (guild != null)
            {
                ack.MemberList = m_store.BuildMemberList(guild);
                ack.BasicVersion = ack.DynamicVersion = ack.RuntimeVersion = guild.Version;
            }
            m_log(string.Format("{0}: GuildMemberListInfoReq -> {1}, {2} members", m_name, ack.Result, ack.MemberList.Count));
            Send(ack);
        }

        private void SendGuildSelfInfo(PlayerCharacter character)
        {
            var guild = m_store.FindGuild(character.GuildId);
            if (guild != null)
            {
                Send(new GuildSelfInfoNtf { BasicInfo = m_store.BuildGuildBasicInfo(guild) });
            }
        }

        private void OnGuildSearch4JoinReq(GuildSearch4JoinReq req)
        {
            var ack = new GuildSearch4JoinAck();
            ack.GuildList.AddRange(m_store.SearchGuilds(req.Key, req.LanguageType, req.SearchGuildName));
            ack.SelfApplyList.AddRange(m_store.ListApplications(m_account.GameUserId));
            m_log(string.Format("{0}: GuildSearch4JoinReq key \"{1}\" language {2} by {3} -> {4} guilds", m_name, req.Key, req.LanguageType,
                req.SearchGuildName ? "name" : "code", ack.GuildList.Count));
            Send(ack);
        }

        private void OnGuildCreateReq(GuildCreateReq req, DateTime now)
        {
            var ack = new GuildCreateAck();
            AccountStore.Guild guild;
            ack.Result = m_store.CreateGuild(m_account, req, now, out guild);
            if (ack.Result == 0)
            {
                ack.GuildInfo = new ProGuildInfo { BasicInfo = m_store.BuildGuildBasicInfo(guild) };
            }
            m_log(string.Format("{0}: GuildCreateReq \"{1}\" [{2}] language {3} policy {4} logo {5}/{6} -> {7}, guild {8}", m_name, req.Name, req.CodeName,
                req.LanguageType, req.JoinPllicy, req.LogoInfo != null ? req.LogoInfo.LayerId : 0, req.LogoInfo != null ? req.LogoInfo.LayerColor : 0,
                ack.Result, guild != null ? guild.Id : 0));
            Send(ack);
        }

        private void OnGuildMainPanelInfoReq(GuildMainPanelInfoReq req)
        {
            var ack = new GuildMainPanelInfoAck();
            var guild = m_store.FindGuild(req.GuildId);
            if (guild == null)
            {
                ack.Result = ErrorCode.ErrCodeGuildNotExists;
            }
            else
            {
                ack.BasicInfo = m_store.BuildGuildBasicInfo(guild);
                ack.SimpleRuntimeInfo = m_store.BuildGuildRuntimeInfo(guild);
                ack.DynamicInfo = new ProGuildDynamicInfo();
            }
            m_log(string.Format("{0}: GuildMainPanelInfoReq guild {1} -> {2}", m_name, req.GuildId, ack.Result));
            Send(ack);
        }

        private void OnGuildJoinReq(GuildJoinReq req, DateTime now)
        {
            bool joined;
            var ack = new GuildJoinAck { GuildId = req.GuildId };
            ack.Result = m_store.JoinGuild(m_account, req.GuildId, now, out joined);
            m_log(string.Format("{0}: GuildJoinReq guild {1} -> {2}, {3}", m_name, req.GuildId, ack.Result,
                ack.Result != 0 ? "refused" : joined ? "joined" : "applied"));
            Send(ack);
            if (joined)
            {
                Send(new GuildJoinNtf { BasicInfo = m_store.BuildGuildBasicInfo(m_store.FindGuild(req.GuildId)) });
            }
        }

        private void OnGuildJoinApplyListReq(GuildJoinApplyListReq req)
        {
            var ack = new GuildJoinApplyListAck();
            ack.Result = m_store.BuildApplyList(m_account, ack);
            m_log(string.Format("{0}: GuildJoinApplyListReq version {1} -> {2}, {3} applications", m_name, req.Version, ack.Result, ack.ApplyList.Count));
            Send(ack);
        }

        private void OnGuildJoinApplyConfirmReq(GuildJoinApplyConfirmReq req)
        {
            AccountStore.Guild joined;
            var ack = new GuildJoinApplyConfirmAck();
            ack.Result = m_store.ConfirmApplication(m_account, req.PlayerGameUserId, req.Agree, out joined);
            m_log(string.Format("{0}: GuildJoinApplyConfirmReq {1} {2} -> {3}", m_name, req.PlayerGameUserId, req.Agree ? "agreed" : "refused", ack.Result));
            Send(ack);
            var applicant = joined != null ? m_store.FindOnlineSession(req.PlayerGameUserId) as ClientSession : null;
            if (applicant != null)
            {
                applicant.Send(new GuildJoinNtf { BasicInfo = m_store.BuildGuildBasicInfo(joined) });
            }
        }
    }
}

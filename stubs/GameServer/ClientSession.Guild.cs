// Stand-in for the game server: the guild requests of one client connection.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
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
    ///   a member's player info init ends with GuildSelfInfoNtf (its guild) and GuildMemberJobUpdateNtf
    ///       (its own jobs, as after its founding); PlayerGuildInfoInitReq
    ///       -> PlayerGuildInfoInitAck (with the details of the member's own fleet)
    ///   GuildBattleSimpleReportInfoReq (the guild screen's prepare) -> its ack: the guild's
    ///       sovereignty battles (AccountStore.GuildBattleReports); its GuildActionInfoReq is
    ///       answered in ClientSession.GuildAction.cs
    ///   GuildMemberListInfoReq -> GuildMemberListInfoAck: the guild's members and their jobs;
    ///   GuildStaffingLogListReq -> GuildStaffingLogListAck: its joins, leaves and job changes
    ///   GuildMemberJobUpdateReq -> GuildMemberJobUpdateAck (and GuildMemberJobUpdateNtf, its jobs, to
    ///       the member): a job given or taken by the appoint permissions
    ///   GuildLeaveReq -> GuildLeaveAck: the member leaves; GuildMemberRemoveReq ->
    ///       GuildMemberRemoveAck: a member sent out (it gets GuildLeaveNtf)
    ///   GuildMomentsLatestListReq -> GuildMomentsLatestListAck: the guild's moments (its founding,
    ///       joins, leaves, announcements) after the client's newest
    ///   GuildChangeBasicInfoReq -> GuildChangeBasicInfoAck (and GuildChangeBasicInfoNtf to the other
    ///       members online): the announcement, manifesto, language and join policy, by the jobs'
    ///       permissions
    ///   GuildMessageGetReq -> GuildMessageGetAck: a page of a guild's message board, newest first;
    ///   GuildMessageWriteReq -> GuildMessageWriteAck: a message written on it
    ///   GuildDonateTradeMoneyReq -> GuildDonateTradeMoneyAck: trade money leaves the member for the
    ///       guild's wallet (AccountStore.DonateTradeMoney's checks); GuildCurrencyInfoReq ->
    ///       GuildCurrencyInfoAck: the wallet's balance and information points; GuildWalletInfoReq -> GuildWalletInfoAck: the
    ///       week's donors, the member's gifts and the newest log; GuildCurrencyLogInfoReq ->
    ///       GuildCurrencyLogInfoAck: a page of the log
    ///   GuildCompensationCreateReq -> GuildCompensationCreateAck: a member's lost ship (its kill
    ///       record) for the guild to make good; GuildCompensationListReq (also at a member's station
    ///       entry) -> GuildCompensationListAck, GuildCompensationReq -> GuildCompensationAck: the
    ///       guild's compensations, or one; GuildCompensationCloseReq -> GuildCompensationCloseAck:
    ///       the supplies manager refuses one
    ///   GuildBenefitsListReq -> GuildBenefitsListAck: the guild's benefits (AccountStore.GuildBenefits.cs);
    ///       GuildBenefitsReceiveReq -> GuildBenefitsReceiveAck: one taken, its items into the store
    ///   GuildAndSelfDynamicInfoReq -> GuildAndSelfDynamicInfoAck: the guild's and the member's gifts
    ///       and the week's information points (the benefits tab)
    ///   GuildItemStoreInfoReq, GuildCompensationConfirmReq, GuildCompensationDonateReq: the guild
    ///       store and the compensations made good (ClientSession.GuildStore.cs)
    ///   GuildDismissStartReq -> GuildDismissStartAck: the leader's dismiss, ending after ConfigableConst
    ///       170 (one pending: -1837); GuildDismissAbortReq -> GuildDismissAbortAck: taken back (none: -1837);
    ///       the basic info carries the end time
    ///   GuildChangeNameAndCodeReq -> GuildChangeNameAndCodeAck (GuildChangeNameAndCodeNtf to the other
    ///       members online), GuildLogoSetReq -> GuildLogoSetAck (GuildLogoInfoNtf): by the basic info
    ///       permission, for the config's real money (ConfigableConst 169, 191; short: -1827)
    ///   GuildWalletAnnouncementSetReq, GuildCompensationSetAutoReq -> their acks: the wallet's
    ///       announcement and automatic compensation, by the supplies manager's permission
    ///   GuildBaseSolarSystemSetReq -> GuildBaseSolarSystemSetAck: the base moves to the member's station
    ///   GuildMessageDeleteReq -> GuildMessageDeleteAck: a board message taken off by the board admin
    ///   GuildMomentsOldListReq -> GuildMomentsOldListAck: the moments before the client's oldest
    ///   GuildMailSendReq -> GuildMailSendAck: a mail into every member's mailbox (MailNewArrivalNtf
    ///       to those online), by the mail permission
    ///   ChatInGuildReq -> ChatInGuildAck, ChatInGuildNtf to the members online (no guild: -1407)
    ///   GuildMemberJobUpdateReq appointing the leader's job starts a handover (ending after
    ///       ConfigableConst 192; the basic info carries its end and target; one pending: -1841);
    ///   GuildLeaderTransferAbortReq -> GuildLeaderTransferAbortAck: it is taken back (none: -1841)
    /// </summary>
    public partial class ClientSession
    {
        private bool HandleGuild(ReceivedPackage package, DateTime now)
        {
            AccountStore.Guild guild;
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
                    OnGuildJoinApplyConfirmReq(req, now);
                    return true;
                case GuildBattleSimpleReportInfoReq req:
                    var reportGuildId = m_store.GetCharacter(m_account).GuildId;
                    var reports = new GuildBattleSimpleReportInfoAck { Result = m_store.FindGuild(reportGuildId) != null ? 0 : ErrorCode.ErrCodeGuildYouHaveNoGuild };
                    reports.GuildBattleSimpleReportInfoList.AddRange(m_store.GuildBattleReports(reportGuildId, now));
                    m_log(string.Format("{0}: GuildBattleSimpleReportInfoReq -> {1}, {2} listed", m_name, reports.Result,
                        reports.GuildBattleSimpleReportInfoList.Count == 0 ? "none" : reports.GuildBattleSimpleReportInfoList.Count.ToString()));
                    Send(reports);
                    return true;
                case GuildCompensationListReq req:
                    var compensations = new GuildCompensationListAck();
                    int compensationVersion;
                    compensations.Result = m_store.FindCompensations(m_account, 0, compensations.CompensationList, out compensationVersion);
                    compensations.ListVersion = compensationVersion;
                    m_log(string.Format("{0}: GuildCompensationListReq -> {1}, {2} compensations", m_name, compensations.Result, compensations.CompensationList.Count));
                    Send(compensations);
                    return true;
                case GuildCompensationReq req:
                    var one = new List<ProLossCompensation>();
                    var compensationAck = new GuildCompensationAck { Result = m_store.FindCompensations(m_account, req.InstanceId, one, out compensationVersion) };
                    compensationAck.LossCompensation = one.Count > 0 ? one[0] : null;
                    m_log(string.Format("{0}: GuildCompensationReq {1} -> {2}", m_name, req.InstanceId, compensationAck.Result));
                    Send(compensationAck);
                    return true;
                case GuildCompensationCreateReq req:
                    ProLossCompensation created;
                    var createAck = new GuildCompensationCreateAck { InstanceId = req.InstanceId, Result = m_store.CreateCompensation(m_account, req.InstanceId, now, out created) };
                    createAck.Compensation = created;
                    m_log(string.Format("{0}: GuildCompensationCreateReq kill record {1} -> {2}, {3} lost items", m_name, req.InstanceId, createAck.Result, created != null ? created.LostItemList.Count : 0));
                    Send(createAck);
                    return true;
                case GuildCompensationCloseReq req:
                    var closeAck = new GuildCompensationCloseAck { InstanceId = req.InstanceId, Result = m_store.CloseCompensation(m_account, req.InstanceId, now) };
                    closeAck.CloseReason = closeAck.Result == 0 ? (int)CompensationCloseReason.ClosedByGuild : 0;
                    m_log(string.Format("{0}: GuildCompensationCloseReq {1} -> {2}", m_name, req.InstanceId, closeAck.Result));
                    Send(closeAck);
                    return true;
                case GuildBenefitsListReq req:
                    var benefitsList = new GuildBenefitsListAck();
                    benefitsList.Result = m_store.ListGuildBenefits(m_account, benefitsList);
                    m_log(string.Format("{0}: GuildBenefitsListReq -> {1}, {2} benefits", m_name, benefitsList.Result, benefitsList.CommonBenefitsList.Count));
                    Send(benefitsList);
                    return true;
                case GuildAndSelfDynamicInfoReq _:
                    var dynamicInfo = new GuildAndSelfDynamicInfoAck();
                    dynamicInfo.Result = m_store.BuildGuildAndSelfDynamicInfo(m_account, now, dynamicInfo);
                    m_log(string.Format("{0}: GuildAndSelfDynamicInfoReq -> {1}{2}", m_name, dynamicInfo.Result,
                        dynamicInfo.Result == 0 ? ", contribution " + dynamicInfo.SelfDynamicInfo.Contribution + ", information points this week " + dynamicInfo.GuildDynamicInfo.InformationPointCurrWeek : string.Empty));
                    Send(dynamicInfo);
                    return true;
                case GuildBenefitsReceiveReq req:
                    var benefitsItems = new List<ProStoreItemUpdateInfo>();
                    var received = new GuildBenefitsReceiveAck { BenefitsInstanceId = req.BenefitsInstanceId, BenefitsType = (int)GuildBenefitsType.GuildBenefitsType_Common };
                    received.Result = m_store.ReceiveGuildBenefits(m_account, req.BenefitsInstanceId, now, benefitsItems);
                    received.StoreItemUpdateList.AddRange(benefitsItems);
                    m_log(string.Format("{0}: GuildBenefitsReceiveReq {1} -> {2}, {3} items", m_name, req.BenefitsInstanceId, received.Result, benefitsItems.Count));
                    Send(received);
                    return true;
                case GuildItemStoreInfoReq req:
                    OnGuildItemStoreInfoReq(req);
                    return true;
                case GuildCompensationConfirmReq req:
                    OnGuildCompensationConfirmReq(req, now);
                    return true;
                case GuildCompensationDonateReq req:
                    OnGuildCompensationDonateReq(req, now);
                    return true;
                case GuildMemberListInfoReq req:
                    OnGuildMemberListInfoReq();
                    return true;
                case GuildStaffingLogListReq req:
                    var logs = new GuildStaffingLogListAck { Result = MemberGuild(out guild) };
                    if (guild != null)
                    {
                        m_store.ListStaffingLog(guild, req.Version, req.CacheLastLogTime, logs);
                    }
                    m_log(string.Format("{0}: GuildStaffingLogListReq -> {1}, {2} entries", m_name, logs.Result, logs.LogList.Count));
                    Send(logs);
                    return true;
                case GuildMomentsLatestListReq req:
                    var moments = new GuildMomentsLatestListAck { Result = MemberGuild(out guild) };
                    if (guild != null)
                    {
                        moments.GuildMomentsInfoList.AddRange(m_store.ListMoments(guild, req.LatestSeqId));
                    }
                    m_log(string.Format("{0}: GuildMomentsLatestListReq after {1} -> {2}, {3} moments", m_name, req.LatestSeqId, moments.Result, moments.GuildMomentsInfoList.Count));
                    Send(moments);
                    return true;
                case GuildMemberJobUpdateReq req:
                    OnGuildMemberJobUpdateReq(req, now);
                    return true;
                case GuildLeaveReq req:
                    var left = new GuildLeaveAck { Result = m_store.RemoveMember(m_account, m_account.GameUserId, now, out guild) };
                    m_log(string.Format("{0}: GuildLeaveReq -> {1}", m_name, left.Result));
                    Send(left);
                    return true;
                case GuildMemberRemoveReq req:
                    var removed = new GuildMemberRemoveAck { PlayerGameUserId = req.PlayerGameUserId, Result = m_store.RemoveMember(m_account, req.PlayerGameUserId, now, out guild) };
                    m_log(string.Format("{0}: GuildMemberRemoveReq {1} -> {2}", m_name, req.PlayerGameUserId, removed.Result));
                    Send(removed);
                    var kicked = removed.Result == 0 ? m_store.FindOnlineSession(req.PlayerGameUserId) as ClientSession : null;
                    if (kicked != null)
                    {
                        kicked.Send(new GuildLeaveNtf());
                    }
                    return true;
                case GuildChangeBasicInfoReq req:
                    OnGuildChangeBasicInfoReq(req, now);
                    return true;
                case GuildMessageGetReq req:
                    var messages = new GuildMessageGetAck { GuildId = req.GuildId };
                    messages.Result = m_store.GetGuildMessages(req.GuildId, req.CacheLastMessageTime, messages);
                    m_log(string.Format("{0}: GuildMessageGetReq guild {1} -> {2}, {3} messages", m_name, req.GuildId, messages.Result, messages.MessageList.Count));
                    Send(messages);
                    return true;
                case GuildMessageWriteReq req:
                    var written = new GuildMessageWriteAck { Result = m_store.WriteGuildMessage(m_account, req.GuildId, req.Content, now) };
                    m_log(string.Format("{0}: GuildMessageWriteReq guild {1} \"{2}\" -> {3}", m_name, req.GuildId, req.Content, written.Result));
                    Send(written);
                    return true;
                case GuildDonateTradeMoneyReq req:
                    var donated = new GuildDonateTradeMoneyAck { DonateTradeMoney = req.DonateTradeMoney };
                    donated.Result = m_store.DonateTradeMoney(m_account, req.DonateTradeMoney, now, out guild);
                    m_log(string.Format("{0}: GuildDonateTradeMoneyReq {1} -> {2}, wallet {3}", m_name, req.DonateTradeMoney, donated.Result, guild != null ? guild.TradeMoney : 0));
                    Send(donated);
                    return true;
                case GuildCurrencyInfoReq req:
                    var currency = new GuildCurrencyInfoAck { Result = MemberGuild(out guild), CurrencyInfo = new ProGuildCurrencyInfo() };
                    if (guild != null)
                    {
                        currency.CurrencyInfo.TradeMoney = guild.TradeMoney;
                        currency.CurrencyInfo.InformationPoint = guild.InformationPoint;
                    }
                    m_log(string.Format("{0}: GuildCurrencyInfoReq -> {1}, trade money {2}, information points {3}", m_name, currency.Result, currency.CurrencyInfo.TradeMoney, currency.CurrencyInfo.InformationPoint));
                    Send(currency);
                    return true;
                case GuildWalletInfoReq req:
                    var wallet = new GuildWalletInfoAck { Result = MemberGuild(out guild) };
                    if (guild != null)
                    {
                        m_store.BuildWalletInfo(guild, m_account.GameUserId, now, wallet);
                    }
                    m_log(string.Format("{0}: GuildWalletInfoReq -> {1}, {2} donors, today {3}", m_name, wallet.Result, wallet.DonateRankingList.Count, wallet.DonateTradeMoneyToday));
                    Send(wallet);
                    return true;
                case GuildCurrencyLogInfoReq req:
                    var currencyLog = new GuildCurrencyLogInfoAck { Result = MemberGuild(out guild) };
                    if (guild != null)
                    {
                        m_store.ListCurrencyLog(guild, req.StartIndex, req.FilterFlag, currencyLog);
                    }
                    m_log(string.Format("{0}: GuildCurrencyLogInfoReq page {1} filter {2} -> {3}, {4} entries", m_name, req.StartIndex, req.FilterFlag, currencyLog.Result, currencyLog.CurrencyLogInfoList.Count));
                    Send(currencyLog);
                    return true;
                case GuildDismissStartReq _:
                    DateTime dismissEnd;
                    var dismissed = new GuildDismissStartAck { Result = m_store.StartGuildDismiss(m_account, now, out dismissEnd) };
                    dismissed.GuildDismissEndTime = dismissEnd.Ticks;
                    m_log(string.Format("{0}: GuildDismissStartReq -> {1}{2}", m_name, dismissed.Result, dismissed.Result == 0 ? ", ends " + dismissEnd.ToString("yyyy-MM-dd HH:mm:ss") : string.Empty));
                    Send(dismissed);
                    return true;
                case GuildDismissAbortReq _:
                    var undismissed = new GuildDismissAbortAck { Result = m_store.AbortGuildDismiss(m_account) };
                    m_log(string.Format("{0}: GuildDismissAbortReq -> {1}", m_name, undismissed.Result));
                    Send(undismissed);
                    return true;
                case GuildChangeNameAndCodeReq req:
                    var renamed = new GuildChangeNameAndCodeAck { Result = m_store.ChangeGuildNameAndCode(m_account, req.NewGuildName, req.NewGuildCode, out guild) };
                    renamed.NewGuildName = req.NewGuildName;
                    renamed.NewGuildCode = req.NewGuildCode;
                    m_log(string.Format("{0}: GuildChangeNameAndCodeReq \"{1}\" [{2}] -> {3}", m_name, req.NewGuildName, req.NewGuildCode, renamed.Result));
                    Send(renamed);
                    if (renamed.Result == 0)
                    {
                        SendToOtherMembers(guild, new GuildChangeNameAndCodeNtf { NewGuildName = guild.Name, NewGuildCode = guild.Code });
                    }
                    return true;
                case GuildLogoSetReq req:
                    var logoSet = new GuildLogoSetAck { Result = m_store.SetGuildLogo(m_account, req.Logo, out guild) };
                    logoSet.Logo = logoSet.Result == 0 ? AccountStore.BuildLogo(guild) : null;
                    m_log(string.Format("{0}: GuildLogoSetReq logo {1}/{2} -> {3}", m_name, req.Logo != null ? req.Logo.LayerId : 0, req.Logo != null ? req.Logo.LayerColor : 0, logoSet.Result));
                    Send(logoSet);
                    if (logoSet.Result == 0)
                    {
                        SendToOtherMembers(guild, new GuildLogoInfoNtf { Logo = logoSet.Logo });
                    }
                    return true;
                case GuildWalletAnnouncementSetReq req:
                    var walletAnnouncement = new GuildWalletAnnouncementSetAck { Result = m_store.SetGuildWalletAnnouncement(m_account, req.WalletAnnouncement), Announcement = req.WalletAnnouncement };
                    m_log(string.Format("{0}: GuildWalletAnnouncementSetReq \"{1}\" -> {2}", m_name, req.WalletAnnouncement, walletAnnouncement.Result));
                    Send(walletAnnouncement);
                    return true;
                case GuildCompensationSetAutoReq req:
                    var auto = new GuildCompensationSetAutoAck { IsAuto = req.IsAuto, Result = m_store.SetGuildAutoCompensation(m_account, req.IsAuto) };
                    m_log(string.Format("{0}: GuildCompensationSetAutoReq {1} -> {2}", m_name, req.IsAuto ? "auto" : "manual", auto.Result));
                    Send(auto);
                    return true;
                case GuildBaseSolarSystemSetReq _:
                    var baseSet = new GuildBaseSolarSystemSetAck { Result = m_store.SetGuildBase(m_account, out guild) };
                    m_log(string.Format("{0}: GuildBaseSolarSystemSetReq -> {1}{2}", m_name, baseSet.Result, baseSet.Result == 0 ? ", solar system " + guild.BaseSolarSystem + " station " + guild.BaseStation : string.Empty));
                    Send(baseSet);
                    return true;
                case GuildMessageDeleteReq req:
                    var messageDeleted = new GuildMessageDeleteAck { InstanceId = req.InstanceId, Result = m_store.DeleteGuildMessage(m_account, req.InstanceId) };
                    m_log(string.Format("{0}: GuildMessageDeleteReq {1} -> {2}", m_name, req.InstanceId, messageDeleted.Result));
                    Send(messageDeleted);
                    return true;
                case GuildMomentsOldListReq req:
                    var oldMoments = new GuildMomentsOldListAck { Result = MemberGuild(out guild) };
                    if (guild != null)
                    {
                        oldMoments.GuildMomentsInfoList.AddRange(m_store.ListOlderMoments(guild, req.OldestSeqId, req.Count));
                    }
                    m_log(string.Format("{0}: GuildMomentsOldListReq before {1} count {2} -> {3}, {4} moments", m_name, req.OldestSeqId, req.Count, oldMoments.Result, oldMoments.GuildMomentsInfoList.Count));
                    Send(oldMoments);
                    return true;
                case GuildMailSendReq req:
                    var mails = new Dictionary<string, ProStoredMailInfo>();
                    var mailSent = new GuildMailSendAck { Result = m_store.SendGuildMail(m_account, req.Title, req.Content, now, mails) };
                    m_log(string.Format("{0}: GuildMailSendReq \"{1}\" -> {2}, {3} members", m_name, req.Title, mailSent.Result, mails.Count));
                    Send(mailSent);
                    foreach (var mail in mails)
                    {
                        var session = mail.Key == m_account.GameUserId ? this : m_store.FindOnlineSession(mail.Key) as ClientSession;
                        if (session != null)
                        {
                            var arrival = new MailNewArrivalNtf();
                            arrival.NewMailInfo.Add(mail.Value);
                            session.Send(arrival);
                        }
                    }
                    return true;
                case ChatInGuildReq req:
                    var chatGuild = m_store.GetCharacter(m_account).GuildId;
                    OnChatReq("guild", req.ChatInfo, req.ChatContent, (me, other) => other.GuildId == me.GuildId,
                        result => new ChatInGuildAck { Result = result },
                        (info, content) => new ChatInGuildNtf { ChatInfo = info, ChatContent = content },
                        me => m_store.FindGuild(chatGuild) == null ? ErrorCode.ErrCodeChatInGuildChannalHasNoGuildError : 0);
                    return true;
                case GuildLeaderTransferAbortReq _:
                    var transferAbort = new GuildLeaderTransferAbortAck { Result = m_store.AbortLeaderTransfer(m_account) };
                    m_log(string.Format("{0}: GuildLeaderTransferAbortReq -> {1}", m_name, transferAbort.Result));
                    Send(transferAbort);
                    return true;
                case PlayerGuildInfoInitReq req:
                    var character = m_store.GetCharacter(m_account);
                    var ack = new PlayerGuildInfoInitAck { DynamicInfo = new ProGuildDynamicInfo() };
                    ack.Result = m_store.FindGuild(character.GuildId) != null ? 0 : ErrorCode.ErrCodeGuildYouHaveNoGuild;
                    // The player's own fleet, which the client's fleet checks read.
                    var selfFleet = m_store.MemberFleet(m_account.GameUserId);
                    if (ack.Result == 0 && selfFleet != null)
                    {
                        ack.SelfFleetInfo = new GuildFleetDetailInfoAck();
                        m_store.BuildGuildFleetDetail(m_account, selfFleet.Id, ack.SelfFleetInfo);
                    }
                    m_log(string.Format("{0}: PlayerGuildInfoInitReq guild {1} -> {2}, fleet {3}", m_name, character.GuildId, ack.Result, selfFleet != null ? selfFleet.Id : 0));
                    Send(ack);
                    return true;
            }
            return false;
        }

        // A notice to the guild's other members online.
        private void SendToOtherMembers(AccountStore.Guild guild, object ntf)
        {
            foreach (var member in guild.Members)
            {
                var session = member != m_account.GameUserId ? m_store.FindOnlineSession(member) as ClientSession : null;
                if (session != null)
                {
                    session.Send(ntf);
                }
            }
        }

        // 0 and the player's guild, or the client's "you have no guild".
        private int MemberGuild(out AccountStore.Guild guild)
        {
            guild = m_store.FindGuild(m_store.GetCharacter(m_account).GuildId);
            return guild != null ? 0 : ErrorCode.ErrCodeGuildYouHaveNoGuild;
        }

        private void OnGuildMemberJobUpdateReq(GuildMemberJobUpdateReq req, DateTime now)
        {
            AccountStore.Guild guild;
            var ack = new GuildMemberJobUpdateAck { PlayerGameUserId = req.PlayerGameUserId, Jobs = req.Jobs, IsAppoint = req.IsAppoint };
            ack.Result = m_store.UpdateMemberJob(m_account, req.PlayerGameUserId, (GuildJobType)req.Jobs, req.IsAppoint, now, out guild);
            m_log(string.Format("{0}: GuildMemberJobUpdateReq {1} job {2} {3} -> {4}", m_name, req.PlayerGameUserId, req.Jobs, req.IsAppoint ? "appointed" : "fired", ack.Result));
            Send(ack);
            if (ack.Result == 0)
            {
                SendGuildSelfJobs(guild, req.PlayerGameUserId);
            }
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

        private void OnGuildChangeBasicInfoReq(GuildChangeBasicInfoReq req, DateTime now)
        {
            AccountStore.Guild guild;
            var ack = new GuildChangeBasicInfoAck { Result = m_store.ChangeGuildBasicInfo(m_account, req, now, out guild) };
            if (ack.Result == 0)
            {
                ack.Announcement = guild.Announcement;
                ack.Manifesto = guild.Manifesto;
                ack.LanguageType = guild.LanguageType;
                ack.JoinPllicy = guild.JoinPolicy;
            }
            m_log(string.Format("{0}: GuildChangeBasicInfoReq announcement \"{1}\" language {2} policy {3} -> {4}", m_name, req.Announcement, req.LanguageType, req.JoinPllicy, ack.Result));
            Send(ack);
            if (ack.Result == 0)
            {
                var ntf = new GuildChangeBasicInfoNtf { Announcement = ack.Announcement, Manifesto = ack.Manifesto, LanguageType = ack.LanguageType, JoinPllicy = ack.JoinPllicy };
                foreach (var member in guild.Members)
                {
                    var session = member != m_account.GameUserId ? m_store.FindOnlineSession(member) as ClientSession : null;
                    if (session != null)
                    {
                        session.Send(ntf);
                    }
                }
            }
        }

        private void SendGuildSelfInfo(PlayerCharacter character)
        {
            var guild = m_store.FindGuild(character.GuildId);
            if (guild != null)
            {
                Send(new GuildSelfInfoNtf { BasicInfo = m_store.BuildGuildBasicInfo(guild) });
                SendGuildSelfJobs(guild, m_account.GameUserId);
            }
        }

        // The member's own jobs, which the client keeps for its permission checks.
        private void SendGuildSelfJobs(AccountStore.Guild guild, string gameUserId)
        {
            var session = gameUserId == m_account.GameUserId ? this : m_store.FindOnlineSession(gameUserId) as ClientSession;
            if (session != null)
            {
                var ntf = new GuildMemberJobUpdateNtf();
                foreach (var job in m_store.MemberJobs(guild, gameUserId))
                {
                    ntf.Jobs.Add((int)job);
                }
                session.Send(ntf);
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
            if (ack.Result == 0)
            {
                SendGuildSelfJobs(guild, m_account.GameUserId);
            }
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
                // The summary: the newest moments (the info tab shows three).
                var moments = m_store.ListMoments(guild, 0);
                ack.GuildMomentsBriefInfoList.AddRange(moments.GetRange(0, Math.Min(3, moments.Count)));
                ack.MomentsBriefInfoVersion = (int)guild.LastMomentSeqId;
                ack.GuildMessageBoardInfoVersion = guild.MessageVersion;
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

        private void OnGuildJoinApplyConfirmReq(GuildJoinApplyConfirmReq req, DateTime now)
        {
            AccountStore.Guild joined;
            var ack = new GuildJoinApplyConfirmAck();
            ack.Result = m_store.ConfirmApplication(m_account, req.PlayerGameUserId, req.Agree, now, out joined);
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

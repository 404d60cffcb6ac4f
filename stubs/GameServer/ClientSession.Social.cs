// Stand-in for the game server: the social messages (chat, mail, team, player info, ranking, relations).
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.LibClient;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.LibClient;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    /// Chat: a message sent in a channel is acked to the sender and sent, with the sender's info
    /// as the server knows it, to every logged-in player the channel reaches (the sender too):
    ///   ChatInLocalReq -> ChatInLocalAck, ChatInLocalNtf to the players in the same station
    ///       (or, in space, the same solar system)
    ///   ChatInSolarSystemReq -> ChatInSolarSystemAck, ChatInSolarSystemNtf to the solar system
    ///   ChatInTeamReq -> ChatInTeamAck (no team: the client's -1402), ChatInTeamNtf to the team
    ///   ChatInWisperReq -> ChatInWisperAck (to oneself -1405, to no online player -1406),
    ///       ChatInWisperNtf to the sender and the player
    ///   ChatInAllianceReq -> ChatInAllianceAck (no alliance: the client's -2622), ChatInAllianceNtf
    ///       to the members of the alliance's guilds
    ///   ChatInStarFieldReq -> ChatInStarFieldAck (LogicBlockChatBase's rule: level 10 -1400, 30 s
    ///       -1401, a chat item -1403, which the message takes: StoreItemUpdateNtf),
    ///       ChatInStarFieldNtf to the star field
    ///   A voice message is kept with an instance id; ChatVoiceContentIn{Local,SolarSystem,
    ///       StarField}Req -> ChatVoiceContentAck with the channel's voices asked for
    /// Mail: the mailbox goes out as one mail data section page at the player info init (a new
    /// character finds two system mails in it, one with an attachment):
    ///   MailSetReadedReq -> MailSetReadedAck
    ///   MailGetAttachmentReq -> MailGetAttachmentAck: the attachment moves into the item store
    ///       (none left: the client's -1206)
    ///   MailRemoveReq -> MailRemoveAck, with the game's own checks (LBStoredMail.CheckRemove:
    ///       a mail that still holds its attachment -1203): the mails that pass are removed and
    ///       listed, answered 0; the refusal only when none passes
    ///   MailGetAllMailReq -> MailGetAllMailAck: the listed mails read, their attachments in the
    ///       item store
    ///   MailSendReq -> MailSendAck (LogicBlockMailBase's title and content rule, to oneself
    ///       -1209, an unknown player -1272): the mail enters the receiver's mailbox
    ///       (MailNewArrivalNtf when online)
    /// Ranking: RankingListInfoQueryReq -> RankingListInfoQueryAck: the server's characters in a
    ///   player list by their score, the best first (the evaluate score is the character level
    ///   row's CharacterScore; the kill lists count the character's kill records: its kills,
    ///   their ships' bind money value and its kills since its last loss),
    ///   the first QueryTopNum of them, and the asker's own score and rank; no guild or alliance
    ///   lists. A type out of range is refused with the client's -1723.
    /// Player info: CharactorObserveReq -> CharactorObserverAck: the other character's name,
    ///   avatar, profession, level, guild, evaluate score and base properties, logged in or not
    ///   (the server keeps them); an unknown user -1272.
    /// Team (the members as the server keeps them; TeamInfoReq is in ClientSession.cs):
    ///   TeamCreateReq -> TeamInfoNtf with the player alone, TeamCreateAck (in a team -1250)
    ///   TeamInviteReq -> TeamInviteNtf to the invited player, TeamInviteAck (no team -1252, a
    ///       full team -1253, no such online player -1254, already in a team -1255, in this team
    ///       -1261, oneself -1262, invited by the same player less than TeamInviteCoolDown ago -1257)
    ///   TeamInviteConfirmReq (the invited player takes the invitation) -> TeamMemberAddNtf to the
    ///       members, TeamInfoNtf to the new one, TeamInviteConfirmAck (no invitation or the team is
    ///       gone -1252, full -1253, already in a team -1255)
    ///   TeamLeaveReq -> TeamLeaveAck (no team -1256), TeamMemberLeaveNtf to the members left
    /// Relations: PlayerSearchReq -> PlayerSearchAck with the character of that name and its guild (none: no
    ///   info); PlayerSimpleInfoGetReq / GuildSimpleInfoGetReq -> the characters and guilds the
    ///   server keeps of the ids asked (no alliances: AllianceSimpleInfoGetAck is empty);
    ///   PlayerDiplomacyUpdateReq -> PlayerDiplomacyUpdateAck with the change and the version
    /// </summary>
    public partial class ClientSession
    {
        // The system mails a new character finds: a title, a text and the attachment, if any
        // (an item of the shipped config: item type, config id, count).
        private static readonly Tuple<string, string, int, int, int>[] WelcomeMails =
        {
            Tuple.Create("欢迎来到空间站", "指挥官，空间站为你准备了一些维修零件，请领取附件。", (int)StoreItemType.StoreItemType_Normal, 400101, 5),
            Tuple.Create("星系通讯已开启", "你可以在聊天频道中与附近的指挥官交流。", 0, 0, 0),
        };

        private bool HandleSocial(ReceivedPackage package)
        {
            switch (package.MsgId)
            {
                case LibClientProtoProvider.MsgId_ChatInLocalReq:
                    var local = (ChatInLocalReq)package.Msg;
                    OnChatReq("local", local.ChatInfo, local.ChatContent, IsNearby,
                        result => new ChatInLocalAck { Result = result },
                        (info, content) => new ChatInLocalNtf { ChatInfo = info, ChatContent = content });
                    return true;
                case LibClientProtoProvider.MsgId_ChatInSolarSystemReq:
                    var solar = (ChatInSolarSystemReq)package.Msg;
                    OnChatReq("solar system", solar.ChatInfo, solar.ChatContent, (me, other) => other.SolarSystemId == me.SolarSystemId,
                        result => new ChatInSolarSystemAck { Result = result },
                        (info, content) => new ChatInSolarSystemNtf { ChatInfo = info, ChatContent = content });
                    return true;
                case LibClientProtoProvider.MsgId_ChatInTeamReq:
                    var team = (ChatInTeamReq)package.Msg;
                    OnChatReq("team", team.ChatInfo, team.ChatContent, (me, other) => other.TeamInstanceId == me.TeamInstanceId,
                        result => new ChatInTeamAck { Result = result },
                        (info, content) => new ChatInTeamNtf { ChatInfo = info, ChatContent = content },
                        me => me.TeamInstanceId == 0 ? ErrorCode.ErrCodeChatInTeamChannalHasNoTeamError : 0);
                    return true;
                case LibClientProtoProvider.MsgId_ChatInWisperReq:
                    var wisper = (ChatInWisperReq)package.Msg;
                    OnChatReq("whisper", wisper.ChatInfo, wisper.ChatContent,
                        (me, other) => other == me || other.GameUserId == wisper.DestGameUserId,
                        result => new ChatInWisperAck { Result = result },
                        (info, content) => new ChatInWisperNtf { ChatInfo = info, ChatContent = content },
                        me => CheckWisper(me, wisper.DestGameUserId));
                    return true;
                case LibClientProtoProvider.MsgId_ChatInAllianceReq:
                    var allianceChat = (ChatInAllianceReq)package.Msg;
                    var myAlliance = m_store.GuildAlliance(m_store.GetCharacter(m_account).GuildId);
                    OnChatReq("alliance", allianceChat.ChatInfo, allianceChat.ChatContent,
                        (me, other) => myAlliance != null && m_store.GuildAlliance(other.GuildId) == myAlliance,
                        result => new ChatInAllianceAck { Result = result },
                        (info, content) => new ChatInAllianceNtf { ChatInfo = info, ChatContent = content },
                        me => myAlliance == null ? ErrorCode.ErrCodeChatInAllianceChannalHasNoAllianceError : 0);
                    return true;
                case LibClientProtoProvider.MsgId_ChatInStarFieldReq:
                    var starField = (ChatInStarFieldReq)package.Msg;
                    OnChatReq("star field", starField.ChatInfo, starField.ChatContent, (me, other) => StarfieldOf(other) == StarfieldOf(me),
                        result => new ChatInStarFieldAck { Result = result },
                        (info, content) => new ChatInStarFieldNtf { ChatInfo = info, ChatContent = content },
                        CheckStarFieldChat);
                    return true;
                case LibClientProtoProvider.MsgId_ChatVoiceContentInLocalReq:
                    OnChatVoiceContentReq("local", ((ChatVoiceContentInLocalReq)package.Msg).InstanceIdList);
                    return true;
                case LibClientProtoProvider.MsgId_ChatVoiceContentInSolarSystemReq:
                    OnChatVoiceContentReq("solar system", ((ChatVoiceContentInSolarSystemReq)package.Msg).InstanceIdList);
                    return true;
                case LibClientProtoProvider.MsgId_ChatVoiceContentInStarFieldReq:
                    OnChatVoiceContentReq("star field", ((ChatVoiceContentInStarFieldReq)package.Msg).InstanceIdList);
                    return true;
                case LibClientProtoProvider.MsgId_MailSendReq:
                    OnMailSendReq((MailSendReq)package.Msg, DateTime.Now);
                    return true;
                case LibClientProtoProvider.MsgId_MailGetAllMailReq:
                    OnMailGetAllMailReq((MailGetAllMailReq)package.Msg);
                    return true;
                case LibClientProtoProvider.MsgId_MailSetReadedReq:
                    OnMailSetReadedReq((MailSetReadedReq)package.Msg);
                    return true;
                case LibClientProtoProvider.MsgId_MailGetAttachmentReq:
                    OnMailGetAttachmentReq((MailGetAttachmentReq)package.Msg);
                    return true;
                case LibClientProtoProvider.MsgId_MailRemoveReq:
                    OnMailRemoveReq((MailRemoveReq)package.Msg, DateTime.Now);
                    return true;
                case LibClientProtoProvider.MsgId_CharactorObserveReq:
                    OnCharactorObserveReq((CharactorObserveReq)package.Msg);
                    return true;
                case LibClientProtoProvider.MsgId_RankingListInfoQueryReq:
                    OnRankingListInfoQueryReq((RankingListInfoQueryReq)package.Msg);
                    return true;
                case LibClientProtoProvider.MsgId_TeamCreateReq:
                    OnTeamCreateReq();
                    return true;
                case LibClientProtoProvider.MsgId_TeamInviteReq:
                    OnTeamInviteReq((TeamInviteReq)package.Msg, DateTime.Now);
                    return true;
                case LibClientProtoProvider.MsgId_TeamInviteConfirmReq:
                    OnTeamInviteConfirmReq();
                    return true;
                case LibClientProtoProvider.MsgId_TeamLeaveReq:
                    OnTeamLeaveReq();
                    return true;
                case LibClientProtoProvider.MsgId_PlayerSimpleInfoGetReq:
                    var players = (PlayerSimpleInfoGetReq)package.Msg;
                    var playerAck = new PlayerSimpleInfoGetAck();
                    playerAck.PlayerInfoList.AddRange(players.GameUserIdList.Select(id => m_store.FindCharacter(id)).Where(c => c != null).Select(c => c.BuildSimplestInfo()));
                    m_log(string.Format("{0}: PlayerSimpleInfoGetReq {1} players -> 0, {2} found", m_name, players.GameUserIdList.Count, playerAck.PlayerInfoList.Count));
                    Send(playerAck);
                    return true;
                case LibClientProtoProvider.MsgId_GuildSimpleInfoGetReq:
                    var guilds = (GuildSimpleInfoGetReq)package.Msg;
                    var guildAck = new GuildSimpleInfoGetAck();
                    guildAck.GuildSimpleInfoList.AddRange(guilds.GuildIdList.Select(id => m_store.FindGuild(id)).Where(g => g != null)
                        .Select(g => new ProGuildSimplestInfo { Guid = g.Id, Name = g.Name, CodeName = g.Code, LanguageType = g.LanguageType, GuildJoinPolicy = g.JoinPolicy }));
                    Send(guildAck);
                    return true;
                case LibClientProtoProvider.MsgId_AllianceSimpleInfoGetReq:
                    // The stand-in keeps no alliances.
                    Send(new AllianceSimpleInfoGetAck());
                    return true;
                case LibClientProtoProvider.MsgId_PlayerSearchReq:
                    var search = (PlayerSearchReq)package.Msg;
                    var found = m_store.ListCharacters().Find(c => c.Name == search.Name);
                    m_log(string.Format("{0}: PlayerSearchReq \"{1}\" -> {2}", m_name, search.Name, found != null ? found.Name : "none"));
                    var foundInfo = found != null ? found.BuildSimplestInfo() : null;
                    var foundGuild = found != null ? m_store.FindGuild(found.GuildId) : null;
                    if (foundGuild != null)
                    {
                        // The player's guild: the diplomacy row of one's own guild's member offers no relation.
                        foundInfo.GuildId = foundGuild.Id;
                        foundInfo.GuildCodeName = foundGuild.Code;
                    }
                    Send(new PlayerSearchAck { Info = foundInfo });
                    return true;
                case LibClientProtoProvider.MsgId_PlayerDiplomacyUpdateReq:
                    OnPlayerDiplomacyUpdateReq((PlayerDiplomacyUpdateReq)package.Msg);
                    return true;
            }
            return false;
        }

        private static void AddSocialDSVersions(PlayerCharacter character, PlayerInfoInitAck ack)
        {
            if (character.MailVersion == 0)
            {
                // Sent a second apart, the first the newest; the mailbox starts at a version no
                // other character used, as the other sections do.
                character.MailVersion = PlayerCharacter.NewFirstVersion();
                var sendTime = DateTime.Now;
                foreach (var mail in WelcomeMails)
                {
                    character.AddMail(BuildSystemMail(sendTime, mail.Item1, mail.Item2, mail.Item3, mail.Item4, mail.Item5));
                    sendTime = sendTime.AddSeconds(-1);
                }
            }
            ack.DSVersion.DSMailVersionList.Add((uint)character.MailVersion);
            ack.MailDSCount = 1;
        }

        private void SendSocialDataSections(PlayerInfoInitReq req, PlayerCharacter character)
        {
            SendIfStale(req.DSMailVersionList.Count > 0 ? req.DSMailVersionList[0] : 0, character.MailVersion, character.BuildMailNtf);
        }

        private static ProMailInfo BuildSystemMail(DateTime now, string title, string content, int itemType, int configId, int count)
        {
            var mail = new ProMailInfo
            {
                MailType = (int)MailType.MailType_SysNormal,
                DeleteType = (int)MailDeleteType.MailDeleteType_Manual,
                Title = title,
                Content = content,
                SendTime = now.Ticks,
                DisplayTime = now.Ticks,
                TimeoutTime = DateTime.MaxValue.Ticks,
                HasAttachment = count > 0,
            };
            if (count > 0)
            {
                mail.AttchmentList.Add(new ProItemInfo { ItemType = itemType, ConfigId = configId, Count = count });
            }
            return mail;
        }

        private void OnMailSetReadedReq(MailSetReadedReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var mail = character != null ? character.FindMail(req.StoredIndex) : null;
            var ack = new MailSetReadedAck { StoredIndex = req.StoredIndex };
            if (mail == null || mail.Deleted)
            {
                ack.Result = ErrorCode.ErrCodeMailStoredIndexError;
            }
            else
            {
                mail.MailInfo.IsReaded = true;
                mail.Version++;
                character.MailVersion++;
            }
            m_log(string.Format("{0}: MailSetReadedReq mail {1} -> {2}", m_name, req.StoredIndex, ack.Result));
            Send(ack);
        }

        private void OnMailGetAttachmentReq(MailGetAttachmentReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var mail = character != null ? character.FindMail(req.StoredIndex) : null;
            var ack = new MailGetAttachmentAck { StoredIndex = req.StoredIndex };
            if (mail == null || mail.Deleted)
            {
                ack.Result = ErrorCode.ErrCodeMailStoredIndexError;
            }
            else if (!PlayerCharacter.ToLBStoredMail(mail).HasAttachementStillInMail())
            {
                ack.Result = ErrorCode.ErrCodeMailGetAttachmentHasNoAttachmentError;
            }
            else
            {
                foreach (var item in mail.MailInfo.AttchmentList)
                {
                    var updates = character.ChangeItemCount((StoreItemType)item.ItemType, item.ConfigId, item.Count);
                    ack.StoreItemUpdateList.AddRange(updates);
                    var slot = updates[0].Item;
                    m_log(string.Format("{0}: item {1} x{2} into the item store (slot {3}, now {4})", m_name, item.ConfigId, item.Count, slot.Index, slot.ItemInfo.Count));
                }
                mail.MailInfo.AttchmentList.Clear();
                mail.Version++;
                character.MailVersion++;
            }
            m_log(string.Format("{0}: MailGetAttachmentReq mail {1} -> {2}", m_name, req.StoredIndex, ack.Result));
            Send(ack);
        }

        private void OnMailRemoveReq(MailRemoveReq req, DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new MailRemoveAck();
            foreach (var index in req.StoredIndexList)
            {
                var mail = character != null ? character.FindMail(index) : null;
                int result;
                if (mail == null)
                {
                    result = ErrorCode.ErrCodeMailStoredIndexError;
                }
                else
                {
                    PlayerCharacter.ToLBStoredMail(mail).CheckRemove(out result, now);
                }
                if (result != 0)
                {
                    ack.Result = result;
                    continue;
                }
                mail.Deleted = true;
                mail.Version++;
                character.MailVersion++;
                ack.StoredIndexList.Add(index);
            }
            // The client removes the listed mails only on 0: a refusal stands when nothing was removed.
            if (ack.StoredIndexList.Count > 0)
            {
                ack.Result = 0;
            }
            m_log(string.Format("{0}: MailRemoveReq mails [{1}] -> {2}, removed [{3}]", m_name, string.Join(",", req.StoredIndexList), ack.Result, string.Join(",", ack.StoredIndexList)));
            Send(ack);
        }

        /// <summary>
        /// A mail to one player, by the client's title and content rule
        /// (LogicBlockMailBase.CheckMailSendForTitleContent), not to oneself (-1209) and to a
        /// player the server knows (-1272); the receiver finds it in the mailbox.
        /// </summary>
        private void OnMailSendReq(MailSendReq req, DateTime now)
        {
            var me = m_store.GetCharacter(m_account);
            var receiver = m_store.FindCharacter(req.ReceiverGameUserId ?? string.Empty);
            int result;
            if (LogicBlockMailBase.CheckMailSendForTitleContent(req.Title, req.Content, out result))
            {
                result = me != null && req.ReceiverGameUserId == me.GameUserId ? ErrorCode.ErrCodeMailWriteMailSendToSelfError
                    : receiver == null ? ErrorCode.ErrCodeCharacterObserverDestGameUserIdError : 0;
            }
            m_log(string.Format("{0}: MailSendReq to {1} \"{2}\" -> {3}", m_name, receiver != null ? receiver.Name : req.ReceiverGameUserId, req.Title, result));
            Send(new MailSendAck { Result = result });
            if (result == 0)
            {
                DeliverPlayerMail(receiver, MailType.MailType_Player2Player, req.Title, req.Content, now);
            }
        }

        // A mail from this player enters the receiver's mailbox; online, the receiver gets
        // MailNewArrivalNtf.
        private void DeliverPlayerMail(PlayerCharacter receiver, MailType type, string title, string content, DateTime now)
        {
            var me = m_store.GetCharacter(m_account);
            var guild = m_store.FindGuild(me.GuildId);
            var mail = BuildSystemMail(now, title, content, 0, 0, 0);
            mail.MailType = (int)type;
            mail.SenderGameUserId = me.GameUserId;
            mail.SenderPlayerName = me.Name;
            mail.SenderAvatarId = me.BuildSimplestInfo().AvatarId;
            mail.Profession = me.BuildSimplestInfo().Profession;
            mail.SendGuildCodeName = guild != null ? guild.Code : null;
            mail.ReciverGameUserId = receiver.GameUserId;
            receiver.AddMail(mail);
            var session = m_store.FindOnlineSession(receiver.GameUserId) as ClientSession;
            if (session != null)
            {
                var ntf = new MailNewArrivalNtf();
                ntf.NewMailInfo.Add(receiver.Mails[receiver.Mails.Count - 1]);
                session.Send(ntf);
            }
        }

        // The attachments of the mails listed enter the item store; each mail is read, and one
        // that deletes itself is gone.
        private void OnMailGetAllMailReq(MailGetAllMailReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new MailGetAllMailAck();
            foreach (var index in req.StoredIndexList)
            {
                var mail = character.FindMail(index);
                if (mail == null || mail.Deleted)
                {
                    continue;
                }
                if (PlayerCharacter.ToLBStoredMail(mail).HasAttachementStillInMail())
                {
                    foreach (var item in mail.MailInfo.AttchmentList)
                    {
                        ack.StoreItemUpdateList.AddRange(character.ChangeItemCount((StoreItemType)item.ItemType, item.ConfigId, item.Count));
                    }
                    mail.MailInfo.AttchmentList.Clear();
                }
                mail.MailInfo.IsReaded = true;
                mail.Deleted = mail.MailInfo.DeleteType == (int)MailDeleteType.MailDeleteType_Auto;
                mail.Version++;
                character.MailVersion++;
                ack.StoredIndexList.Add(index);
            }
            ack.Result = ack.StoredIndexList.Count > 0 ? 0 : ErrorCode.ErrCodeMailStoredIndexError;
            m_log(string.Format("{0}: MailGetAllMailReq mails [{1}] -> {2}, {3} item updates", m_name, string.Join(",", req.StoredIndexList), ack.Result, ack.StoreItemUpdateList.Count));
            Send(ack);
        }

        private int StarfieldOf(PlayerCharacter character)
        {
            var system = Flight.GetSolarSystem(character.SolarSystemId);
            return system != null ? system.StarfieldId : 0;
        }

        private DateTime m_starFieldChatTime = DateTime.MinValue;

        // The client's star field rule (LogicBlockChatBase.CheckChatInStarFieldChannel): level 10,
        // one message in 30 seconds, a chat item (ConfigableConst 49) in the item store, which the
        // message takes.
        private int CheckStarFieldChat(PlayerCharacter me)
        {
            var propId = ConfigConstants.Load(m_settings.FindDataRoot(), m_log).Get(ConfigableConstId.ConfigableConstId_StarFieldChatPropId);
            if (me.Level < 10)
            {
                return ErrorCode.ErrCodeChatInStarFieldLevelNotEnoughError;
            }
            if (DateTime.Now < m_starFieldChatTime.AddSeconds(30))
            {
                return ErrorCode.ErrCodeChatCDIsNotReadyError;
            }
            if (me.GetItemCount(StoreItemType.StoreItemType_Normal, propId) == 0)
            {
                return ErrorCode.ErrCodeChatInStarFieldHasNoPropError;
            }
            m_starFieldChatTime = DateTime.Now;
            SendItemUpdates(me.ChangeItemCount(StoreItemType.StoreItemType_Normal, propId, -1));
            return 0;
        }

        // The channel's voice messages the server keeps among those asked for.
        private void OnChatVoiceContentReq(string channel, List<ulong> instanceIds)
        {
            var ack = new ChatVoiceContentAck();
            ack.ChatContentVoiceList.AddRange(m_store.FindChatVoices(channel, instanceIds));
            m_log(string.Format("{0}: ChatVoiceContent {1} [{2}] -> {3} voices", m_name, channel, string.Join(",", instanceIds), ack.ChatContentVoiceList.Count));
            Send(ack);
        }

        // Local chat reaches the players docked in the same station, or in space in the same
        // solar system.
        private static bool IsNearby(PlayerCharacter me, PlayerCharacter other)
        {
            return other.SolarSystemId == me.SolarSystemId && other.IsInSpace == me.IsInSpace
                && (me.IsInSpace || other.SpaceStationId == me.SpaceStationId);
        }

        private int CheckWisper(PlayerCharacter me, string destGameUserId)
        {
            if (destGameUserId == me.GameUserId)
            {
                return ErrorCode.ErrCodeChatInWisperCantSentToSelfError;
            }
            return m_store.FindOnlineSession(destGameUserId) == null ? ErrorCode.ErrCodeChatNotWisperPlayerError : 0;
        }

        private void OnChatReq(string channel, ProChatInfo info, ProChatCententInfo content, Func<PlayerCharacter, PlayerCharacter, bool> reaches,
            Func<int, object> buildAck, Func<ProChatInfo, ProChatCententInfo, object> buildNtf, Func<PlayerCharacter, int> check = null)
        {
            var me = m_store.GetCharacter(m_account);
            var result = me == null || info == null || content == null ? ErrorCode.ErrCodeChatNotWisperPlayerError : check != null ? check(me) : 0;
            var type = (ChatContentType)(info != null ? info.ChatContentType : 0);
            m_log(string.Format("{0}: Chat {1} ({2}) \"{3}\" -> {4}", m_name, channel, type,
                content == null ? null : type == ChatContentType.Item ? string.Format("item {0} {1}", (StoreItemType)content.ItemType, content.ConfigId)
                    : type == ChatContentType.Location ? string.Format("solar system {0} at ({1}, {2}, {3})", content.SolarSystemId, content.LocationX, content.LocationY, content.LocationZ)
                    : type == ChatContentType.Voice ? string.Format("voice {0} s, {1} samples at {2} Hz in {3} bytes", content.VoiceLength, content.SampleLength, content.AudioFrequency, content.Voice != null ? content.Voice.Length : 0)
                    : content.Text, result));
            Send(buildAck(result));
            if (result != 0)
            {
                return;
            }
            if (type == ChatContentType.Voice)
            {
                m_store.KeepChatVoice(channel, content);
            }
            // The sender is who the server knows this connection as, whatever the request says.
            info.ChatSrcType = (int)ChatSrcType.Player;
            info.ProPlayerInfo = me.BuildSimplestInfo();
            content.ChatContentPlayer = info.ProPlayerInfo;
            var receivers = m_store.ListOnlineSessions(other => reaches(me, other));
            foreach (ClientSession session in receivers)
            {
                session.Send(buildNtf(info, content));
            }
            m_log(string.Format("{0}: Chat {1} sent to {2} players", m_name, channel, receivers.Count));
        }

        private Dictionary<int, int> m_levelScores;

        private int GetRankingScore(RankingListType type, PlayerCharacter character)
        {
            // The kill lists read the kill records the server keeps, the character's kills as the
            // kill records screen's Kill tab lists them (the winner's records).
            Func<ProKillRecordInfo, bool> won = r => r.WinnerInfo.PlayerGameUserId == character.GameUserId;
            switch (type)
            {
                case RankingListType.KillRecordCount:
                    return character.KillRecords.Count(won);
                case RankingListType.KillRecordBindMoneyValue:
                    return (int)character.KillRecords.Where(won).Sum(r => r.LostBindMoney);
                case RankingListType.ContinueKillCount:
                    return Enumerable.Reverse(character.KillRecords).TakeWhile(won).Count();
                case RankingListType.CharacterEvaluateScore:
                    break;
                default:
                    return 0;
            }
            if (m_levelScores == null)
            {
                m_levelScores = new Dictionary<int, int>();
                foreach (var row in ConfigDataFiles.ReadRows<ConfigDataCharLevelInfo>(m_settings.FindDataRoot(), "ConfigDataCharLevelInfo.asset", m_log))
                {
                    m_levelScores[row.ID] = row.CharacterScore;
                }
            }
            int score;
            return m_levelScores.TryGetValue(character.Level, out score) ? score : 0;
        }

        private void OnRankingListInfoQueryReq(RankingListInfoQueryReq req)
        {
            var type = (RankingListType)req.RankingListType;
            var ack = new RankingListInfoQueryAck { RankingListType = req.RankingListType, QueryTopNum = req.QueryTopNum, CurrRank = int.MaxValue };
            var me = m_store.GetCharacter(m_account);
            if (me == null || type < RankingListType.KillRecordCount || type >= RankingListType.Max)
            {
                ack.Result = ErrorCode.ErrCodeRankingListQueryUnknown;
            }
            else if (type < RankingListType.GuildEvaluateScore)
            {
                // The best first; equal scores by level, then in the order the characters came.
                var ranked = m_store.ListCharacters().Select(c => Tuple.Create(c, GetRankingScore(type, c)))
                    .OrderByDescending(t => t.Item2).ThenByDescending(t => t.Item1.Level).ToList();
                for (int i = 0; i < ranked.Count; i++)
                {
                    var character = ranked[i].Item1;
                    if (character == me)
                    {
                        ack.Score = ranked[i].Item2;
                        ack.CurrRank = i + 1;
                    }
                    if (i < req.QueryTopNum)
                    {
                        ack.PlayerList.Add(new ProRankingPlayerInfo
                        {
                            GameUserId = character.GameUserId, AvatarId = character.AvatarId, Profession = character.Profession,
                            Level = character.Level, PlayerName = character.Name, GuildId = character.GuildId,
                            GuildCodeName = character.GuildId != 0 ? m_store.FindGuild(character.GuildId).Code : null, UpdateTime = DateTime.Now.Ticks, Score = ranked[i].Item2,
                        });
                    }
                }
            }
            m_log(string.Format("{0}: RankingListInfoQueryReq {1} top {2} -> {3}, [{4}], own rank {5}", m_name, type, req.QueryTopNum, ack.Result,
                string.Join(", ", ack.PlayerList.Select(p => p.PlayerName + " " + p.Score)), ack.CurrRank == int.MaxValue ? "none" : ack.CurrRank.ToString()));
            Send(ack);
        }

        private void OnCharactorObserveReq(CharactorObserveReq req)
        {
            var dest = m_store.FindCharacter(req.DestGameUserId);
            var ack = new CharactorObserverAck { DestGameUserId = req.DestGameUserId };
            if (dest == null)
            {
                ack.Result = ErrorCode.ErrCodeCharacterObserverDestGameUserIdError;
            }
            else
            {
                ack.CharacterName = dest.Name;
                ack.AvatarId = dest.AvatarId;
                ack.Profession = dest.Profession;
                ack.CharacterLevel = dest.Level;
                ack.CharacterEvaluateScore = GetRankingScore(RankingListType.CharacterEvaluateScore, dest);
                ack.GuildId = dest.GuildId;
                var guild = dest.GuildId != 0 ? m_store.FindGuild(dest.GuildId) : null;
                if (guild != null)
                {
                    ack.GuildCodeName = guild.Code;
                    ack.GuildName = guild.Name;
                }
                float value;
                ack.PropertiesCharactorAttack = ack.PropertiesTotalCharactorAttack = dest.BasicProperties.TryGetValue(PropertiesId.PropertiesId_CharactorAttack_Base, out value) ? value : 0;
                ack.PropertiesCharactorDefence = ack.PropertiesTotalCharactorDefence = dest.BasicProperties.TryGetValue(PropertiesId.PropertiesId_CharactorDefence_Base, out value) ? value : 0;
                ack.PropertiesCharactorElectron = ack.PropertiesTotalCharactorElectron = dest.BasicProperties.TryGetValue(PropertiesId.PropertiesId_CharactorElectron_Base, out value) ? value : 0;
                ack.PropertiesCharactorDrive = ack.PropertiesTotalCharactorDrive = dest.BasicProperties.TryGetValue(PropertiesId.PropertiesId_CharactorDrive_Base, out value) ? value : 0;
                if (dest.CurrChipSchemeIndex < dest.ChipSchemes.Count)
                {
                    ack.ChipSlotList.AddRange(dest.ChipSchemes[dest.CurrChipSchemeIndex].ChipSlotList);
                }
            }
            m_log(string.Format("{0}: CharactorObserveReq {1} -> {2}{3}", m_name, dest != null ? dest.Name : req.DestGameUserId, ack.Result,
                ack.Result == 0 ? string.Format(", level {0}, attack {1}", ack.CharacterLevel, ack.PropertiesCharactorAttack) : ""));
            Send(ack);
        }

        // Three members at most (the client's own check, LogicBlockTeamClient); an invitation
        // holds back the inviter's next one to the same player for half a minute.
        private const int TeamMemberMax = 3;
        private static readonly TimeSpan TeamInviteCoolDown = TimeSpan.FromSeconds(30);

        private TeamInfoNtf BuildTeamInfoNtf(uint teamInstanceId)
        {
            var ntf = new TeamInfoNtf { TeamInstanceId = teamInstanceId };
            ntf.Members.AddRange(m_store.ListTeamMembers(teamInstanceId).Select(member => member.BuildTeamMemberInfo()));
            return ntf;
        }

        // The message to the team's members but the one given, those logged in.
        private void SendToTeam(uint teamInstanceId, PlayerCharacter except, object msg)
        {
            foreach (ClientSession session in m_store.ListOnlineSessions(other => other != except && other.TeamInstanceId == teamInstanceId))
            {
                session.Send(msg);
            }
        }

        private void OnTeamCreateReq()
        {
            var me = m_store.GetCharacter(m_account);
            var ack = new TeamCreateAck();
            if (me == null || me.TeamInstanceId != 0)
            {
                ack.Result = ErrorCode.ErrCodeTeamCreateTeamAlreadyHasTeamError;
            }
            else
            {
                me.TeamInstanceId = m_store.NewTeamInstanceId();
                Send(BuildTeamInfoNtf(me.TeamInstanceId));
            }
            m_log(string.Format("{0}: TeamCreateReq -> {1}, team {2}", m_name, ack.Result, me != null ? me.TeamInstanceId : 0));
            Send(ack);
        }

        private void OnTeamInviteReq(TeamInviteReq req, DateTime now)
        {
            var me = m_store.GetCharacter(m_account);
            var dest = m_store.FindCharacter(req.DestGameUserId);
            var destSession = m_store.FindOnlineSession(req.DestGameUserId) as ClientSession;
            var ack = new TeamInviteAck { InviteGameUserId = req.DestGameUserId, InviteUserName = dest != null ? dest.Name : req.DestPlayerName };
            if (me == null || me.TeamInstanceId == 0)
            {
                ack.Result = ErrorCode.ErrCodeTeamAddMemberTeamInstanceIdError;
            }
            else if (dest == me)
            {
                ack.Result = ErrorCode.ErrCodeTeamSendTeamInviteToSelfError;
            }
            else if (dest == null || destSession == null || !dest.HasEnteredWorld)
            {
                ack.Result = ErrorCode.ErrCodeTeamAddMemberDestGameUserIdError;
            }
            else if (dest.TeamInstanceId == me.TeamInstanceId)
            {
                ack.Result = ErrorCode.ErrCodeTeamAddMemberDestGameUserHasInYourTeam;
            }
            else if (dest.TeamInstanceId != 0)
            {
                ack.Result = ErrorCode.ErrCodeTeamAddMemberDestGameUserHasTeamError;
            }
            else if (m_store.ListTeamMembers(me.TeamInstanceId).Count >= TeamMemberMax)
            {
                ack.Result = ErrorCode.ErrCodeTeamAddMemberCountMaxError;
            }
            else if (dest.PendingTeamInviterId == me.GameUserId && now - dest.PendingTeamInviteTime < TeamInviteCoolDown)
            {
                ack.Result = ErrorCode.ErrCodeTeamInviteSendCDError;
            }
            else
            {
                dest.PendingTeamInstanceId = me.TeamInstanceId;
                dest.PendingTeamInviterId = me.GameUserId;
                dest.PendingTeamInviteTime = now;
                destSession.Send(new TeamInviteNtf { InvitePlayerName = me.Name });
            }
            m_log(string.Format("{0}: TeamInviteReq {1} -> {2}", m_name, ack.InviteUserName, ack.Result));
            Send(ack);
        }

        private void OnTeamInviteConfirmReq()
        {
            var me = m_store.GetCharacter(m_account);
            var ack = new TeamInviteConfirmAck();
            var teamInstanceId = me != null ? me.PendingTeamInstanceId : 0;
            var members = teamInstanceId != 0 ? m_store.ListTeamMembers(teamInstanceId) : new List<PlayerCharacter>();
            if (me != null && me.TeamInstanceId != 0)
            {
                ack.Result = ErrorCode.ErrCodeTeamAddMemberDestGameUserHasTeamError;
            }
            else if (members.Count == 0)
            {
                ack.Result = ErrorCode.ErrCodeTeamAddMemberTeamInstanceIdError;
            }
            else if (members.Count >= TeamMemberMax)
            {
                ack.Result = ErrorCode.ErrCodeTeamAddMemberCountMaxError;
            }
            else
            {
                me.TeamInstanceId = teamInstanceId;
                SendToTeam(teamInstanceId, me, new TeamMemberAddNtf { Member = me.BuildTeamMemberInfo() });
                Send(BuildTeamInfoNtf(teamInstanceId));
            }
            if (me != null)
            {
                me.PendingTeamInstanceId = 0;
            }
            m_log(string.Format("{0}: TeamInviteConfirmReq team {1} -> {2}, members [{3}]", m_name, teamInstanceId, ack.Result,
                string.Join(", ", m_store.ListTeamMembers(teamInstanceId).Select(member => member.Name))));
            Send(ack);
        }

        private void OnTeamLeaveReq()
        {
            var me = m_store.GetCharacter(m_account);
            var ack = new TeamLeaveAck();
            var teamInstanceId = me != null ? me.TeamInstanceId : 0;
            if (teamInstanceId == 0)
            {
                ack.Result = ErrorCode.ErrCodeTeamLeaveError;
            }
            else
            {
                me.TeamInstanceId = 0;
                SendToTeam(teamInstanceId, me, new TeamMemberLeaveNtf { LeaveMemberGameUserId = me.GameUserId });
            }
            m_log(string.Format("{0}: TeamLeaveReq team {1} -> {2}, members left [{3}]", m_name, teamInstanceId, ack.Result,
                string.Join(", ", teamInstanceId != 0 ? m_store.ListTeamMembers(teamInstanceId).Select(member => member.Name) : new string[0])));
            Send(ack);
        }

        /// <summary>
        /// A personal relation with another player: FriendAdd and EnemyAdd move the player into the
        /// list (out of the other one), FriendRemove and EnemyRemove take it out; oneself -1853, a
        /// player already in the list -1850 / -1851, no such player -1853.
        /// </summary>
        private void OnPlayerDiplomacyUpdateReq(PlayerDiplomacyUpdateReq req)
        {
            var me = m_store.GetCharacter(m_account);
            var other = m_store.FindCharacter(req.PlayerGameUserId);
            var opt = (DeplomacyOptType)req.OptType;
            int result = 0;
            if (me == null || other == null || other == me)
            {
                result = ErrorCode.ErrCodePlayerDiplomacyUpdateSelfPlayerError;
            }
            else if (opt == DeplomacyOptType.FriendAdd && me.FriendPlayers.Contains(other.GameUserId))
            {
                result = ErrorCode.ErrCodePlayerDiplomacyUpdateAleardyInFriendlyListError;
            }
            else if (opt == DeplomacyOptType.EnemyAdd && me.EnemyPlayers.Contains(other.GameUserId))
            {
                result = ErrorCode.ErrCodePlayerDiplomacyUpdateAleardyInEnemyListError;
            }
            else
            {
                me.FriendPlayers.Remove(other.GameUserId);
                me.EnemyPlayers.Remove(other.GameUserId);
                if (opt == DeplomacyOptType.FriendAdd)
                {
                    me.FriendPlayers.Add(other.GameUserId);
                }
                if (opt == DeplomacyOptType.EnemyAdd)
                {
                    me.EnemyPlayers.Add(other.GameUserId);
                }
                me.DiplomacyVersion++;
            }
            m_log(string.Format("{0}: PlayerDiplomacyUpdateReq {1} {2} -> {3}, friends {4}, enemies {5}", m_name, opt, other != null ? other.Name : req.PlayerGameUserId, result,
                me != null ? me.FriendPlayers.Count : 0, me != null ? me.EnemyPlayers.Count : 0));
            Send(new PlayerDiplomacyUpdateAck { Result = result, OptType = req.OptType, PlayerGameUserId = req.PlayerGameUserId, GuildId = req.GuildId,
                AllienceId = req.AllienceId, Version = me != null ? me.DiplomacyVersion : 0 });
        }
    }
}

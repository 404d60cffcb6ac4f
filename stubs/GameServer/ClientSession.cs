// Stand-in for the game server: one client connection and its login flow.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using EllaLio.LibClient;
using EllaLio.ProjectX.LibClient;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    /// An accepted socket, framed by the client's own Connection and LibClientProtoProvider. The
    /// host ticks it on its loop thread; each request is answered from the request and the
    /// account store:
    ///   LoginByAuthTokenReq -> LoginByAuthTokenAck (a session token)
    ///   LoginBySessionTokenReq -> LoginBySessionTokenAck
    ///   PlayerInfoInitReq -> PlayerInfoInitAck (NeedCreateCharactor while there is no character),
    ///       then the data sections whose version the client lacks, then PlayerInfoInitEndNtf
    ///   CreateCharactorReq -> CreateCharactorAck
    ///   WorldEnterReq -> WorldEnterAck, then SpaceStationEnterNtf for the station the character is based at
    ///       (a character whose client quit in space docks there first, DockForWorldEnter)
    ///   TeamInfoReq (sent once the player is in the world) -> TeamInfoNtf
    ///   SolarSystemPlayerListReq, StationDynamicNpcTalkerStateReq (what the station screen asks
    ///       before it opens) -> their acks
    ///   ClientHeartBeatNtf, ClientSystemPushInfoSyncNtf: noted
    /// and every HeartbeatInterval a logged-in client gets ServerHeartBeatNtf.
    /// </summary>
    public partial class ClientSession
    {
        public const int PlayerListPageSize = 20;

        private readonly Connection m_connection;
        private readonly AccountStore m_store;
        private readonly ServerSettings m_settings;
        private readonly Action<string> m_log;
        private readonly string m_name;
        private AccountStore.Account m_account;
        private bool m_playerInfoInited;
        private DateTime m_nextHeartbeat;

        public ClientSession(Socket socket, int number, AccountStore store, ServerSettings settings, Action<string> log)
        {
            m_store = store;
            m_settings = settings;
            m_log = log;
            m_name = string.Format("client {0} ({1})", number, socket.RemoteEndPoint);
            m_connection = new Connection(new LibClientProtoProvider(), null, false);
            m_connection.Attach(socket);
        }

        public bool IsClosed { get; private set; }

        public DateTime LastClientHeartbeat { get; private set; }

        public int PushClientOSType { get; private set; }

        public int PushLanguageType { get; private set; }

        /// <summary>
        /// Handles what arrived since the last tick and sends the heartbeat when it is due.
        /// </summary>
        public void Tick(DateTime now)
        {
            TickWarReports(now);
            ReceivedPackage package;
            while (!IsClosed && m_connection.TryDequeue(out package))
            {
                try
                {
                    Handle(package, now);
                }
                catch (Exception e)
                {
                    m_log(string.Format("{0}: message {1} failed: {2}", m_name, package.MsgId, e));
                }
            }
            TickFlight(now);
            TickCombat(now);
            TickProductionTech(now);
            TickDelegateMissions(now);
            TickSpaceSignalStrike(now);
            TickProductionCrack(now);
            TickRechargeOrders(now);
            if (!IsClosed && m_account != null && now >= m_nextHeartbeat)
            {
                m_nextHeartbeat = now + m_settings.HeartbeatInterval;
                Send(new ServerHeartBeatNtf());
            }
            SendDueAnnouncements(now);
        }

        /// <summary>
        /// Tells the client why and drops the connection (the host's shutdown).
        /// </summary>
        public void Kick(int errorCode)
        {
            if (IsClosed)
            {
                return;
            }
            Send(new ServerDisconnectNtf { ErrorCode = errorCode });
            m_connection.Disconnect();
        }

        public void Close()
        {
            m_connection.Close();
            OnClosed("closed by the server");
        }

        private void Handle(ReceivedPackage package, DateTime now)
        {
            switch (package.MsgId)
            {
                case LibClientProtoProvider.MsgId_CCMSGConnectionReady:
                    m_log(m_name + ": connected");
                    return;
                case LibClientProtoProvider.MsgId_CCMSGConnectionBreak:
                case LibClientProtoProvider.MsgId_CCMSGConnectionFailure:
                case LibClientProtoProvider.MsgId_CCMSGConnectionSendFailure:
                case LibClientProtoProvider.MsgId_CCMSGConnectionRecvFailure:
                    OnClosed(package.ErrorInfo ?? "disconnected");
                    return;
                case LibClientProtoProvider.MsgId_LoginByAuthTokenReq:
                    OnLoginByAuthTokenReq((LoginByAuthTokenReq)package.Msg, now);
                    return;
                case LibClientProtoProvider.MsgId_LoginBySessionTokenReq:
                    OnLoginBySessionTokenReq((LoginBySessionTokenReq)package.Msg, now);
                    return;
                case LibClientProtoProvider.MsgId_ClientHeartBeatNtf:
                    LastClientHeartbeat = now;
                    return;
            }
            if (m_account == null)
            {
                m_log(string.Format("{0}: {1} before login, ignored", m_name, package.Msg.GetType().Name));
                return;
            }
            switch (package.MsgId)
            {
                case LibClientProtoProvider.MsgId_ClientSystemPushInfoSyncNtf:
                    var push = (ClientSystemPushInfoSyncNtf)package.Msg;
                    PushClientOSType = push.ClientOSType;
                    PushLanguageType = push.ClientLanguageType;
                    return;
                case LibClientProtoProvider.MsgId_PlayerInfoInitReq:
                    OnPlayerInfoInitReq((PlayerInfoInitReq)package.Msg, now);
                    return;
                case LibClientProtoProvider.MsgId_CreateCharactorReq:
                    OnCreateCharactorReq((CreateCharactorReq)package.Msg, now);
                    return;
                case LibClientProtoProvider.MsgId_WorldEnterReq:
                    OnWorldEnterReq();
                    return;
                case LibClientProtoProvider.MsgId_SolarSystemPlayerListReq:
                    OnSolarSystemPlayerListReq((SolarSystemPlayerListReq)package.Msg);
                    return;
                case LibClientProtoProvider.MsgId_TeamInfoReq:
                    OnTeamInfoReq();
                    return;
                case LibClientProtoProvider.MsgId_UserGuideStepCompletedNtf:
                    OnUserGuideStepCompletedNtf((UserGuideStepCompletedNtf)package.Msg);
                    return;
                case LibClientProtoProvider.MsgId_UserGuideSaveGroup4CompletedReq:
                    OnUserGuideSaveGroup4CompletedReq((UserGuideSaveGroup4CompletedReq)package.Msg);
                    return;
                case LibClientProtoProvider.MsgId_ResetCharactorInfoReq:
                    OnResetCharactorInfoReq((ResetCharactorInfoReq)package.Msg);
                    return;
                case LibClientProtoProvider.MsgId_CharBasicPropertiesAddReq:
                    OnCharBasicPropertiesAddReq((CharBasicPropertiesAddReq)package.Msg);
                    return;
                case LibClientProtoProvider.MsgId_CharBasicPropertiesClearReq:
                    OnCharBasicPropertiesClearReq();
                    return;
                case LibClientProtoProvider.MsgId_CharSkillLearnReq:
                    OnCharSkillLearnReq((CharSkillLearnReq)package.Msg);
                    return;
                case LibClientProtoProvider.MsgId_DrivingAssessmentStartReq:
                    OnDrivingAssessmentStartReq((DrivingAssessmentStartReq)package.Msg, now);
                    return;
                case LibClientProtoProvider.MsgId_CharChipSetReq:
                    OnCharChipSetReq((CharChipSetReq)package.Msg);
                    return;
                case LibClientProtoProvider.MsgId_CharChipUnSetReq:
                    OnCharChipUnSetReq((CharChipUnSetReq)package.Msg);
                    return;
                case LibClientProtoProvider.MsgId_CharChipSchemeUnlockReq:
                    OnCharChipSchemeUnlockReq();
                    return;
                case LibClientProtoProvider.MsgId_CharChipSchemeSwithReq:
                    OnCharChipSchemeSwithReq((CharChipSchemeSwithReq)package.Msg);
                    return;
                case LibClientProtoProvider.MsgId_FunctionOpenAnimationEndReq:
                    OnFunctionOpenAnimationEndReq((FunctionOpenAnimationEndReq)package.Msg);
                    return;
                case LibClientProtoProvider.MsgId_SpaceStationLeaveForCelestialReq:
                    OnSpaceStationLeaveForCelestialReq((SpaceStationLeaveForCelestialReq)package.Msg, now);
                    return;
                case LibClientProtoProvider.MsgId_SpaceStationLeaveForSpaceSignalReq:
                    OnSpaceStationLeaveForSpaceSignalReq((SpaceStationLeaveForSpaceSignalReq)package.Msg, now);
                    return;
                case LibClientProtoProvider.MsgId_SpaceStationLeaveForQuestReq:
                    OnSpaceStationLeaveForQuestReq((SpaceStationLeaveForQuestReq)package.Msg, now);
                    return;
                case LibClientProtoProvider.MsgId_ShipMoveCmdReq:
                    OnShipMoveCmdReq((ShipMoveCmdReq)package.Msg, now);
                    return;
                case LibClientProtoProvider.MsgId_ShipNavigationCmdReq:
                    OnShipNavigationCmdReq((ShipNavigationCmdReq)package.Msg, now);
                    return;
                case LibClientProtoProvider.MsgId_SolarSystemTeleportPrepareConfirmReq:
                    OnSolarSystemTeleportPrepareConfirmReq(now);
                    return;
                case LibClientProtoProvider.MsgId_NpcShipInteractionReq:
                    OnNpcShipInteractionReq((NpcShipInteractionReq)package.Msg);
                    return;
                case LibClientProtoProvider.MsgId_NpcInteractionTeleportConfirmReq:
                    OnNpcInteractionTeleportConfirmReq((NpcInteractionTeleportConfirmReq)package.Msg, now);
                    return;
                case LibClientProtoProvider.MsgId_StarFieldWormholeGateInfoReq:
                    OnStarFieldWormholeGateInfoReq((StarFieldWormholeGateInfoReq)package.Msg);
                    return;
                case LibClientProtoProvider.MsgId_HangarShipTransformItemToForStationEnterReq:
                    OnHangarShipTransformItemToForStationEnterReq((HangarShipTransformItemToForStationEnterReq)package.Msg);
                    return;
                case LibClientProtoProvider.MsgId_QuestAcceptReq:
                    OnQuestAcceptReq((QuestAcceptReq)package.Msg, now);
                    return;
                case LibClientProtoProvider.MsgId_ManualQuestAcceptReq:
                    OnManualQuestAcceptReq((ManualQuestAcceptReq)package.Msg, now);
                    return;
                case LibClientProtoProvider.MsgId_StarFieldSolarSystemPoolCountInfoReq:
                    OnStarFieldSolarSystemPoolCountInfoReq((StarFieldSolarSystemPoolCountInfoReq)package.Msg);
                    return;
                case LibClientProtoProvider.MsgId_NpcDialogQuestCommitItemReq:
                    OnNpcDialogQuestCommitItemReq((NpcDialogQuestCommitItemReq)package.Msg);
                    return;
                case LibClientProtoProvider.MsgId_QuestCancelReq:
                    OnQuestCancelReq((QuestCancelReq)package.Msg, now);
                    return;
                case LibClientProtoProvider.MsgId_QuestRetryOnFailReq:
                    OnQuestRetryOnFailReq((QuestRetryOnFailReq)package.Msg);
                    return;
                case LibClientProtoProvider.MsgId_NpcDialogQuestCondDialogCompleteReq:
                    OnNpcDialogQuestCondDialogCompleteReq((NpcDialogQuestCondDialogCompleteReq)package.Msg);
                    return;
                case LibClientProtoProvider.MsgId_QuestCompleteConfirmReq:
                    OnQuestCompleteConfirmReq((QuestCompleteConfirmReq)package.Msg);
                    return;
                case LibClientProtoProvider.MsgId_BranchStoryQuestListStartReq:
                    OnBranchStoryQuestListStartReq((BranchStoryQuestListStartReq)package.Msg, now);
                    return;
                case LibClientProtoProvider.MsgId_ChapterQuestCutsceneEndReq:
                    OnChapterQuestCutsceneEndReq(now);
                    return;
                case LibClientProtoProvider.MsgId_StationDynamicNpcTalkerStateReq:
                    // The stand-in places no dynamic NPC talker in any station.
                    Send(new StationDynamicNpcTalkerStateAck());
                    return;
            }
            if (HandleSocial(package))
            {
                return;
            }
            if (HandleHangar(package))
            {
                return;
            }
            if (HandleSettings(package))
            {
                return;
            }
            if (HandleCaptains(package.Msg) || HandleStationRequest(package.Msg))
            {
                return;
            }
            if (HandleMarkets(package.Msg, now))
            {
                return;
            }
            if (HandleAlliance(package.Msg, now) || HandleGuild(package, now) || HandleGuildPurchase(package.Msg, now) || HandleGuildMining(package.Msg, now) || HandleGuildFleet(package.Msg)
                || HandleGuildAction(package.Msg, now))
            {
                return;
            }
            if (HandleWarReports(package.Msg, now) || HandleGuildBuilding(package.Msg, now) || HandleGuildProduction(package.Msg, now) || HandleGuildFlagShip(package.Msg, now) || HandleGuildTrade(package.Msg, now) || HandleStarMapRequest(package.Msg))
            {
                return;
            }
            if (HandleCombat(package, now))
            {
                return;
            }
            if (HandleProduction(package.Msg, now))
            {
                return;
            }
            if (HandleSignals(package.Msg) || HandleFactionQuests(package.Msg, now) || HandleActivities(package.Msg) || HandleFlightRedeploy(package.Msg, now) || HandleFlight(package.Msg, now))
            {
                return;
            }
            m_log(string.Format("{0}: {1} has no answer in the stand-in", m_name, package.Msg.GetType().Name));
        }

        private void OnLoginByAuthTokenReq(LoginByAuthTokenReq req, DateTime now)
        {
            var ack = new LoginByAuthTokenAck();
            AccountStore.Account account = null;
            if (string.IsNullOrEmpty(req.ClientVersion))
            {
                ack.Result = LoginResult.AuthInvalidClientVersion;
            }
            else
            {
                ack.Result = m_store.CheckAuthToken(req.AuthToken, out account);
            }
            if (ack.Result == LoginResult.Ok)
            {
                ack.Result = TakeAccount(account, LoginResult.AuthSameAccountLogin);
            }
            if (ack.Result == LoginResult.Ok)
            {
                ack.SessionToken = m_store.IssueSessionToken(account, now);
            }
            m_log(string.Format("{0}: LoginByAuthTokenReq user {1} -> {2}", m_name, account != null ? account.GameUserId : "?", ack.Result));
            Send(ack);
        }

        private void OnLoginBySessionTokenReq(LoginBySessionTokenReq req, DateTime now)
        {
            var ack = new LoginBySessionTokenAck();
            var account = m_store.FindSessionAccount(req.SessionToken, now);
            if (string.IsNullOrEmpty(req.ClientVersion))
            {
                ack.Result = LoginResult.SessionInvalidClientVersion;
            }
            else if (account == null)
            {
                ack.Result = LoginResult.SessionTokenInvalid;
            }
            else
            {
                ack.Result = TakeAccount(account, LoginResult.SessionAccountAlreadyOnline);
            }
            m_log(string.Format("{0}: LoginBySessionTokenReq user {1} -> {2}", m_name, account != null ? account.GameUserId : "?", ack.Result));
            Send(ack);
        }

        /// <summary>
        /// Binds this connection to the account; a LoginResult code.
        /// </summary>
        private int TakeAccount(AccountStore.Account account, int onlineElsewhere)
        {
            if (m_account != null && m_account != account)
            {
                // A connection logs in one account at a time.
                m_store.SetOffline(m_account, this);
                m_account = null;
                m_playerInfoInited = false;
            }
            if (!m_store.TrySetOnline(account, this))
            {
                return onlineElsewhere;
            }
            if (m_account == null)
            {
                m_account = account;
                m_nextHeartbeat = DateTime.Now + m_settings.HeartbeatInterval;
            }
            return LoginResult.Ok;
        }

        private void OnPlayerInfoInitReq(PlayerInfoInitReq req, DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new PlayerInfoInitAck
            {
                ServerCurrTime = now.Ticks,
                ServerRealmId = m_settings.ServerRealmId,
                ServerSiteId = m_settings.ServerSiteId,
                OnlyCheckDSVerion = req.OnlyCheckDSVerion,
                NeedCreateCharactor = character == null,
                DSVersion = character != null ? character.BuildDSVersion() : new DSVersionNtf(),
            };
            if (character != null)
            {
                AddStationScreenDSVersions(ack.DSVersion, character);
                AddSocialDSVersions(character, ack);
                ack.PlayerBasicStaticInfo = character.BuildBasicStaticInfo(now, m_settings.DisconnectTimeoutMilliseconds);
                ack.ShipHangarsDSCount = character.Ships.Count;
                ack.ItemStoreDSCount = character.DSItemStoreVersionCount;
                ack.KillRecordDSCount = character.DSKillRecordCount;
                ack.HiredCaptainDSCount = character.HiredCaptains.Count;
                // The client clears each list it holds more sections of than the answer counts
                // (OnPlayerInfoInitAck): it then holds none of them, and is sent the whole list.
                ClearHeldList("hangars", req.DSMotherShipHangarVersionList, ack.ShipHangarsDSCount);
                ClearHeldList("item store", req.DSItemStoreVersionList, ack.ItemStoreDSCount);
                ClearHeldList("kill records", req.DSKillRecordVersionList, ack.KillRecordDSCount);
                ClearHeldList("captains", req.DSHiredCaptainVersionList, ack.HiredCaptainDSCount);
                ClearHeldList("mails", req.DSMailVersionList, ack.MailDSCount);
            }
            Send(ack);
            m_log(string.Format("{0}: PlayerInfoInitReq -> {1}", m_name, character == null ? "create a character" : "player " + character.Name));
            if (character == null || req.OnlyCheckDSVerion)
            {
                // A relogin whose kept data is current enters the world with it.
                m_playerInfoInited = character != null;
                return;
            }
            SendIfStale(req.DSLevelMiscVersion, character.LevelMiscVersion, character.BuildLevelMiscNtf);
            SendIfStale(req.DSSpaceBasicVersion, character.SpaceBasicVersion, character.BuildSpaceBasicNtf);
            SendIfStale(req.DSPropertiesBasicVersion, character.PropertiesBasicVersion, character.BuildPropertiesNtf);
            SendIfStale(req.DSMotherShipBasicVersion, character.MotherShipBasicVersion, character.BuildMotherShipBasicNtf);
            foreach (var ship in character.Ships)
            {
                // The client sends the version of each hangar it holds, in the order it took them.
                var held = ship.Index < req.DSMotherShipHangarVersionList.Count ? req.DSMotherShipHangarVersionList[ship.Index] : 0;
                SendIfStale(held, ship.Version, () => character.BuildHangarNtf(ship));
            }
            SendUserGuideDataSection(req, character);
            OfferQuests(character);
            RefreshBattlePassChallenge(character, now);
            SendIfStale(req.DSQuestVersion, character.QuestVersion, character.BuildQuestInfoNtf);
            SendStationScreenDataSections(req, character);
            SendIfStale(req.DSChipSlotVersion, character.ChipSlotVersion, character.BuildChipNtf);
            SendIfStale(req.DSSkillVersion, character.SkillVersion, character.BuildSkillNtf);
            SendIfStale(req.DSShipCustomTemplateVersion, character.ShipTemplateVersion, character.BuildShipTemplateNtf);
            SendSocialDataSections(req, character);
            SendHiredCaptains(req, character);
            SendProduction(req, character);
            SendFactionInfo(req, character);
            SendSignalInfo(req, character, now);
            SendSpaceSignalInfo(character, now);
            SendDelegateMissionInfo(req, character);
            SendActivityInfo(character);
            SendBattlePass(req, character);
            if (character.DSItemStoreVersionCount > 0)
            {
                SendIfStale(req.DSItemStoreVersionList.Count > 0 ? req.DSItemStoreVersionList[0] : 0, character.ItemStoreVersion, character.BuildItemStoreNtf);
            }
            if (character.DSKillRecordCount > 0)
            {
                SendIfStale(req.DSKillRecordVersionList.Count > 0 ? req.DSKillRecordVersionList[0] : 0, character.KillRecordVersion, character.BuildKillRecordNtf);
            }
            Send(new PlayerInfoInitEndNtf());
            SendGuildSelfInfo(character);
            m_playerInfoInited = true;
        }

        private void OnCreateCharactorReq(CreateCharactorReq req, DateTime now)
        {
            var result = m_store.CreateCharacter(m_account, req, now);
            m_log(string.Format("{0}: CreateCharactorReq \"{1}\" -> {2}", m_name, req.CharactorPlayerName, result));
            Send(new CreateCharactorAck { Result = result });
        }

        private void OnWorldEnterReq()
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new WorldEnterAck();
            if (character == null || !m_playerInfoInited)
            {
                ack.Result = LoginResult.WorldEnterServerInternalError;
            }
            else if (character.SpaceStationId == 0)
            {
                // The galaxy data held no station to base the character at.
                ack.Result = LoginResult.WorldEnterNoMapServer;
            }
            else
            {
                ack.IsResuming = character.HasEnteredWorld;
                character.HasEnteredWorld = true;
            }
            m_log(string.Format("{0}: WorldEnterReq -> {1}", m_name, ack.Result));
            Send(ack);
            if (ack.Result == LoginResult.Ok)
            {
                DockForWorldEnter(character);
                Send(new SpaceStationEnterNtf { SpaceStationId = character.SpaceStationId });
                m_announcementsDue = DateTime.Now + AnnouncementDelay;
            }
        }

        /// <summary>
        /// The character's team and its members as they stand now; instance 0 and no member while
        /// the character is in no team.
        /// </summary>
        private void OnTeamInfoReq()
        {
            var character = m_store.GetCharacter(m_account);
            var ntf = new TeamInfoNtf();
            if (character != null && character.TeamInstanceId != 0)
            {
                ntf.TeamInstanceId = character.TeamInstanceId;
                foreach (var member in m_store.ListTeamMembers(character.TeamInstanceId))
                {
                    ntf.Members.Add(member.BuildTeamMemberInfo());
                }
            }
            m_log(string.Format("{0}: TeamInfoReq -> team {1}, {2} members", m_name, ntf.TeamInstanceId, ntf.Members.Count));
            Send(ntf);
        }

        /// <summary>
        /// One page of the other players in the character's solar system, from the index the
        /// client asks for (back to the first page past the end).
        /// </summary>
        private void OnSolarSystemPlayerListReq(SolarSystemPlayerListReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new SolarSystemPlayerListAck();
            if (character == null || !character.HasEnteredWorld)
            {
                ack.Result = LoginResult.WorldEnterServerInternalError;
                Send(ack);
                return;
            }
            var others = m_store.ListOnlineCharactersIn(character.SolarSystemId, m_account);
            var start = req.StartIndex >= 0 && req.StartIndex < others.Count ? req.StartIndex : 0;
            for (var i = start; i < others.Count && i < start + PlayerListPageSize; i++)
            {
                ack.PlayerSimpleInfo.Add(others[i].BuildSimplestInfo());
            }
            ack.StartIndex = start;
            ack.SolarSystemPlayerCount = others.Count;
            Send(ack);
        }

        /// <summary>
        /// The versions the client sent of a list's sections (one a section, in its order), emptied
        /// where it holds more sections than the login's answer counts, as the client clears them.
        /// </summary>
        private void ClearHeldList(string listName, List<int> heldVersions, int count)
        {
            if (heldVersions.Count > count)
            {
                m_log(string.Format("{0}: PlayerInfoInitReq {1}: the client holds {2} sections, the server {3}: the whole list", m_name, listName, heldVersions.Count, count));
                heldVersions.Clear();
            }
        }

        // A data section goes out only when the version the client holds is not the server's.
        private void SendIfStale(int heldVersion, int version, Func<object> buildSection)
        {
            if (heldVersion != version)
            {
                Send(buildSection());
            }
        }

        private void Send(object msg)
        {
            if (!m_connection.SendMessage(msg))
            {
                m_log(string.Format("{0}: {1} not sent", m_name, msg.GetType().Name));
            }
        }

        private void OnClosed(string reason)
        {
            if (IsClosed)
            {
                return;
            }
            IsClosed = true;
            if (m_account != null)
            {
                m_store.SetOffline(m_account, this);
            }
            m_log(string.Format("{0}: {1}", m_name, reason));
        }
    }
}

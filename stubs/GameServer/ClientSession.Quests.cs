// Stand-in for the game server: the quest requests of one client connection.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.SimSolarSystemNs;

namespace GameServer
{
    /// <summary>
    /// Quests, from ConfigDataQuestInfo of the data the client ships:
    ///   PlayerInfoInitReq: a character's first init offers it every quest of the config that it
    ///       has neither completed nor in progress and whose accept level it has (the wait list
    ///       of DSQuestInfoNtf)
    ///   QuestAcceptReq -> QuestAcceptAck with the quest in progress; the goals the server counts
    ///       (the level) are counted at once, and a quest whose goals are all met is followed by
    ///       QuestCompleteWaitNtf; ManualQuestAcceptReq -> ManualQuestAcceptAck the same for a
    ///       manual scan's quest signal, which is used up (SignalRemoveNtf)
    ///   NpcDialogQuestCommitItemReq -> the items the goal asks leave the character's store
    ///       (StoreItemUpdateNtf), QuestCompleteCondParamUpdateNtf, QuestCompleteWaitNtf when all
    ///       goals are met, NpcDialogQuestCommitItemAck; ErrCodeQuestCommitItemError without them
    ///   NpcDialogQuestCondDialogCompleteReq -> NpcDialogQuestCondDialogCompleteAck: a talk goal
    ///       (QuestCompleteCondType_NpcDialog) whose dialog pages the client showed is met
    ///       (QuestCompleteCondParamUpdateNtf, QuestCompleteWaitNtf when all goals are met)
    ///   NpcDialogStartReq (the station's): the greeting offers the talk goals and the hand-in of the item goals the
    ///       quests in progress have at that NPC
    ///   QuestCompleteConfirmReq -> QuestCompleteConfirmAck with the rewards: currency and
    ///       experience (DSPlayerLevelMiscNtf), items into the store (StoreItemUpdateNtf), battle
    ///       pass exp
    ///   ChapterQuestCutsceneEndReq: the chapter goal quest that a confirmed quest pushed (its post
    ///       event, announced with ChapterQuestCutsceneStartNtf) is taken (QuestAcceptAck); a
    ///       chapter's "quest completed" goals are counted as its quests are confirmed; another
    ///       quest a confirmed quest pushes is offered then (QuestWaitForAcceptListAddNtf)
    ///   QuestCancelReq -> QuestCancelAck: a quest in progress whose config allows it (no
    ///       QuestFlag_CanNotCancel; a faction quest only once the last cancel's cooldown, constant
    ///       305, is over, which the cancel sets again) leaves the quests in progress and is offered
    ///       again (QuestWaitForAcceptListAddNtf); ErrCodeQuestCancelAbleCheckError otherwise
    ///   QuestRetryOnFailReq -> QuestRetryOnFailAck: a failed quest in progress is in progress
    ///       again (ErrCodeQuestRetryNotFail for one not failed, ErrCodeQuestNotRetryableOnFail
    ///       without QuestFlag_RetryOnFail, as LogicBlockQuestBase.IsQuestRetryableOnFail)
    ///   SpaceStationLeaveForQuestReq -> SpaceStationLeaveForQuestAck: for a quest in progress
    ///       with a scene (QuestSceneId; -1115 else), a ship of the hangars (-1113) of a type the
    ///       quest allows (-1116), docked in the quest's solar system (-1114): the ship leaves the
    ///       station as for a celestial (the space enter) and enters the quest's scene
    ///       (PlayerSceneEnterLeaveNtf with the quest)
    /// Every change moves the quest section's version on, so a later login gets it again.
    /// </summary>
    public partial class ClientSession
    {
        private Dictionary<int, ConfigDataQuestInfo> m_questConfigs;

        private Dictionary<int, ConfigDataQuestInfo> QuestConfigs
        {
            get
            {
                if (m_questConfigs == null)
                {
                    m_questConfigs = new Dictionary<int, ConfigDataQuestInfo>();
                    foreach (var row in ConfigDataFiles.ReadRows<ConfigDataQuestInfo>(m_settings.FindDataRoot(), "ConfigDataQuestInfo.asset", m_log))
                    {
                        m_questConfigs[row.ID] = row;
                    }
                }
                return m_questConfigs;
            }
        }

        private void OfferQuests(PlayerCharacter character)
        {
            if (character.QuestsOffered)
            {
                return;
            }
            character.QuestsOffered = true;
            var ids = new List<int>(QuestConfigs.Keys);
            ids.Sort();
            var pushedIds = new HashSet<int>();
            foreach (var quest in QuestConfigs.Values)
            {
                foreach (var postEvent in quest.PostEventList)
                {
                    if (postEvent.PostEventType == QuestPostEventType.QuestPostEventType_PushQuest)
                    {
                        pushedIds.Add(postEvent.P1);
                    }
                }
            }
            foreach (var id in ids)
            {
                var conf = QuestConfigs[id];
                // A chapter's goal quest is not offered: the chapter begins with its cutscene; nor
                // a branch story's quest, which its story's Open button starts; nor a driving
                // licence's exam, which its check starts; nor a quest that another quest pushes
                // when it is completed; nor a free signal quest, which a manual scan's signal offers;
                // nor a faction quest, which its contact's greeting offers; nor a battle pass quest,
                // which its challenge week gives.
                if (conf.QuestType != QuestType.QuestType_ChapterGoal && conf.QuestType != QuestType.QuestType_BranchStory && conf.QuestType != QuestType.QuestType_DrivingLicense && !pushedIds.Contains(id)
                    && conf.QuestType != QuestType.QuestType_BattlePass
                    && !conf.QuestType.ToString().StartsWith("QuestType_FreeSignal_") && conf.QuestType != QuestType.QuestType_Faction && !character.IsQuestCompleted(conf.StorageIndex)
                    && !character.QuestProcessingList.Exists(q => q.QuestId == id) && character.Level >= conf.Level)
                {
                    // Level 0 and no solar system: the quest as its config has it.
                    character.QuestWaitForAcceptList.Add(new ProQuestWaitForAcceptInfo { QuestId = id, QuestFactionId = conf.DefaultFactionId });
                }
            }
            character.QuestVersion++;
        }

        private void OnQuestAcceptReq(QuestAcceptReq req, DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new QuestAcceptAck();
            ConfigDataQuestInfo conf;
            var offer = character.QuestWaitForAcceptList.Find(q => q.QuestId == req.QuestId);
            if (!QuestConfigs.TryGetValue(req.QuestId, out conf))
            {
                ack.Result = ErrorCode.ErrCodeQuestUnAcceptAbleError;
            }
            else if (character.IsQuestCompleted(conf.StorageIndex))
            {
                ack.Result = ErrorCode.ErrCodeQuestAcceptAlreadyCompleteError;
            }
            else if (!conf.MultiAccept && character.QuestProcessingList.Exists(q => q.QuestId == req.QuestId))
            {
                ack.Result = ErrorCode.ErrCodeQuestAcceptSameIdInProcessError;
            }
            else if (offer == null)
            {
                ack.Result = ErrorCode.ErrCodeQuestUnAcceptAbleError;
            }
            else
            {
                character.QuestWaitForAcceptList.Remove(offer);
                ack.QuestInfo = StartQuest(character, conf, offer.QuestLevel != 0 ? offer.QuestLevel : conf.Level, offer.QuestFactionId, req.SceneSolarSystemId, now);
            }
            m_log(string.Format("{0}: QuestAcceptReq quest {1} -> {2}{3}", m_name, req.QuestId, ack.Result,
                ack.QuestInfo != null ? string.Format(", instance {0}, goals {1}", ack.QuestInfo.InstanceId, string.Join("/", ack.QuestInfo.CompleteCondParamList)) : ""));
            Send(ack);
            if (ack.QuestInfo != null && ack.QuestInfo.CompletedWaitConfirm)
            {
                Send(new QuestCompleteWaitNtf { QuestInstanceId = ack.QuestInfo.InstanceId });
            }
        }

        /// <summary>
        /// A manual scan's quest signal taken in its accept dialog (ManualQuestAcceptReq names the
        /// signal's instance): the signal's free signal quest is taken in the signal's solar system
        /// and the signal is gone (SignalRemoveNtf, before the ack); a signal the character does not
        /// hold is refused, as a quest it holds already.
        /// </summary>
        private void OnManualQuestAcceptReq(ManualQuestAcceptReq req, DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new ManualQuestAcceptAck();
            var signal = character.ManualSignals.Find(s => s.InstanceId == req.QuestInstanceId);
            ConfigDataQuestInfo conf = null;
            if (signal == null || !QuestConfigs.TryGetValue(signal.ConfId, out conf))
            {
                ack.Result = ErrorCode.ErrCodeQuestUnAcceptAbleError;
            }
            else if (!conf.MultiAccept && character.QuestProcessingList.Exists(q => q.QuestId == conf.ID))
            {
                ack.Result = ErrorCode.ErrCodeQuestAcceptSameIdInProcessError;
            }
            else
            {
                character.ManualSignals.Remove(signal);
                character.SignalVersion++;
                ack.QuestInfo = StartQuest(character, conf, conf.Level, conf.DefaultFactionId, signal.SolarSystemId, now);
                ack.QuestInfo.QuestSrcType = (int)QuestSrcType.ManualSignal;
                Send(new SignalRemoveNtf { SignalInstanceId = signal.InstanceId });
            }
            m_log(string.Format("{0}: ManualQuestAcceptReq signal {1} -> {2}{3}", m_name, req.QuestInstanceId, ack.Result,
                ack.QuestInfo != null ? string.Format(", quest {0}, instance {1}", ack.QuestInfo.QuestId, ack.QuestInfo.InstanceId) : ""));
            Send(ack);
            if (ack.QuestInfo != null && ack.QuestInfo.CompletedWaitConfirm)
            {
                Send(new QuestCompleteWaitNtf { QuestInstanceId = ack.QuestInfo.InstanceId });
            }
        }

        /// <summary>
        /// A solar system's quest and delegate mission pools, which a quest detail's reward bonus
        /// reads: each starts at the init value of the system's signal difficulty (the
        /// ConfigDataSolarSystemPoolCountInitInfo row difficulty + 1; none without a row), and the
        /// stand-in takes nothing from them.
        /// </summary>
        private void OnStarFieldSolarSystemPoolCountInfoReq(StarFieldSolarSystemPoolCountInfoReq req)
        {
            int count = SolarSystemPoolCount(req.SolarSystemId);
            m_log(string.Format("{0}: StarFieldSolarSystemPoolCountInfoReq solar system {1} -> pools {2}", m_name, req.SolarSystemId, count));
            Send(new StarFieldSolarSystemPoolCountInfoAck { SolarSystemId = req.SolarSystemId, QuestPoolCount = count, DelegateMissionPoolCount = count });
        }

        private int SolarSystemPoolCount(int solarSystemId)
        {
            var system = Flight.GetSolarSystem(solarSystemId);
            int difficulty = system != null && system.Info.EditorChannelInfo != null ? (int)system.Info.EditorChannelInfo.SignalDifficult : 0;
            var init = ConfigDataFiles.ReadRows<ConfigDataSolarSystemPoolCountInitInfo>(m_settings.FindDataRoot(), "ConfigDataSolarSystemPoolCountInitInfo.asset", m_log)
                .Find(row => row.ID == difficulty + 1);
            return init != null ? init.QuestPoolCountInitValue : 0;
        }

        /// <summary>
        /// A branch story's Open button: its first quest not completed is taken, answered with
        /// the quest's accept ack (the client's BranchStoryStartReqNetTask waits for it).
        /// </summary>
        private void OnBranchStoryQuestListStartReq(BranchStoryQuestListStartReq req, DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new QuestAcceptAck();
            var story = ConfigDataFiles.ReadRows<ConfigDataBranchStoryQuestListInfo>(m_settings.FindDataRoot(), "ConfigDataBranchStoryQuestListInfo.asset", m_log)
                .Find(row => row.ID == req.BranchStoryId);
            ConfigDataQuestInfo conf = null;
            foreach (var id in story != null ? story.QuestList : new List<int>())
            {
                ConfigDataQuestInfo quest;
                if (QuestConfigs.TryGetValue(id, out quest) && !character.IsQuestCompleted(quest.StorageIndex))
                {
                    conf = quest;
                    break;
                }
            }
            if (story == null || story.QuestList.Count == 0)
            {
                ack.Result = (int)ErrorCodes.BranchQuestListIdError;
            }
            else if (conf == null)
            {
                ack.Result = ErrorCode.ErrCodeQuestAcceptAlreadyCompleteError;
            }
            else if (character.QuestProcessingList.Exists(q => q.QuestId == conf.ID))
            {
                ack.Result = ErrorCode.ErrCodeQuestAcceptSameIdInProcessError;
            }
            else
            {
                ack.QuestInfo = StartQuest(character, conf, conf.Level, conf.DefaultFactionId, 0, now);
            }
            m_log(string.Format("{0}: BranchStoryQuestListStartReq story {1} -> {2}{3}", m_name, req.BranchStoryId, ack.Result,
                ack.QuestInfo != null ? string.Format(", quest {0}, instance {1}", ack.QuestInfo.QuestId, ack.QuestInfo.InstanceId) : ""));
            Send(ack);
            if (ack.QuestInfo != null && ack.QuestInfo.CompletedWaitConfirm)
            {
                Send(new QuestCompleteWaitNtf { QuestInstanceId = ack.QuestInfo.InstanceId });
            }
        }

        /// <summary>
        /// The quest in progress, its goals counted as the server counts them (met at once when
        /// they all are).
        /// </summary>
        private ProQuestProcessingInfo StartQuest(PlayerCharacter character, ConfigDataQuestInfo conf, int level, int factionId, int sceneSolarSystemId, DateTime now)
        {
            var quest = new ProQuestProcessingInfo
            {
                InstanceId = ++character.LastQuestInstanceId,
                QuestId = conf.ID,
                Level = level,
                QuestFactionId = factionId,
                // A puzzle quest recovers the star chart of its config's scene solar system.
                SceneSolarSystemId = sceneSolarSystemId == 0 && conf.QuestType == QuestType.QuestType_ScienceExplore_PuzzleGame ? conf.QuestSceneSolarSystemId : sceneSolarSystemId,
                AcceptTime = now.Ticks,
                QuestSrcType = (int)QuestSrcType.Common,
            };
            foreach (var cond in conf.CompleteCondList)
            {
                ConfigDataQuestInfo goalQuest;
                quest.CompleteCondParamList.Add(cond.CondType != QuestCompleteCondType.QuestCompleteCondType_QuestComplete ? character.CountQuestCond(cond)
                    : QuestConfigs.TryGetValue(cond.P1, out goalQuest) && character.IsQuestCompleted(goalQuest.StorageIndex) ? 1 : 0);
            }
            quest.CompletedWaitConfirm = AreQuestCondsMet(conf, quest);
            character.QuestProcessingList.Add(quest);
            character.QuestVersion++;
            return quest;
        }

        private void OnSpaceStationLeaveForQuestReq(SpaceStationLeaveForQuestReq req, DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            ProQuestProcessingInfo quest;
            ConfigDataQuestInfo conf;
            var solarSystemId = FindQuestScene(character, req.QuestInstanceId, out quest, out conf);
            var ship = character != null ? character.FindShip(req.ShipInstanceId) : null;
            var shipRow = ship != null ? ConfigDataFiles.ReadRows<ConfigDataSpaceShipInfo>(m_settings.FindDataRoot(), "ConfigDataSpaceShipInfo.asset", m_log).Find(row => row.ID == ship.ConfigId) : null;
            var system = Flight.GetSolarSystem(solarSystemId);
            uint stationObjId = 0;
            var ack = new SpaceStationLeaveForQuestAck { QuestInstanceId = req.QuestInstanceId };
            ack.Result = conf == null || conf.QuestSceneId == 0 ? ErrorCode.ErrCodeSpaceStationLeaveForQuestQuestIdError
                : ship == null || shipRow == null ? ErrorCode.ErrCodeSpaceStationLeaveForQuestShipInstanceIdError
                : !CommonLogicUtil.IsMatchShipTypeLimitForPlayerShip(conf.ShipTypeLimit, shipRow.Type) ? ErrorCode.ErrCodeSpaceStationLeaveForQuestShipTypeLimitError
                : character.IsInSpace || character.SolarSystemId != solarSystemId || system == null || !system.StationObjIds.TryGetValue(character.SpaceStationId, out stationObjId) ? ErrorCode.ErrCodeSpaceStationLeaveForQuestShipStateError : 0;
            SimSpaceShip simShip = null;
            if (ack.Result == 0)
            {
                Flight.Tick(now);
                simShip = Flight.AddShip(system, ship.ConfigId, new ShipPoseRequest { m_type = ShipPoseRequest.ReqType.ByLeaveStation, m_objId = stationObjId }, NewShipEvents(character, ship.InstanceId));
                ack.Result = simShip == null ? ErrorCode.ErrCodeSpaceStationLeaveForQuestShipStateError : 0;
            }
            m_log(string.Format("{0}: SpaceStationLeaveForQuestReq ship {1} quest instance {2} -> {3}{4}", m_name, req.ShipInstanceId, req.QuestInstanceId, ack.Result,
                ack.Result == 0 ? string.Format(", quest {0} scene {1} in solar system {2}", conf.ID, conf.QuestSceneId, solarSystemId) : ""));
            Send(ack);
            if (ack.Result != 0)
            {
                return;
            }
            character.IsInSpace = true;
            character.CurrShipInstanceId = ship.InstanceId;
            character.SpaceShip = simShip;
            character.Navigation = null;
            character.SpaceBasicVersion++;
            SendSpaceEnter(character, ship, system, now);
            SendNpcShipsInView(system);
            SendWormholeGateKeeperInteractions(system);
            EnterQuestScene(quest, conf, system);
        }

        /// <summary>
        /// The character's quest in progress and its row, and the solar system of its scene (the
        /// quest's, its row's or the character's own; 0 for no such quest).
        /// </summary>
        private int FindQuestScene(PlayerCharacter character, int questInstanceId, out ProQuestProcessingInfo quest, out ConfigDataQuestInfo conf)
        {
            quest = character != null ? character.FindProcessingQuest(questInstanceId) : null;
            conf = null;
            if (quest != null)
            {
                QuestConfigs.TryGetValue(quest.QuestId, out conf);
            }
            return quest == null ? 0 : quest.SceneSolarSystemId != 0 ? quest.SceneSolarSystemId : conf != null && conf.QuestSceneSolarSystemId != 0 ? conf.QuestSceneSolarSystemId : character.SolarSystemId;
        }

        /// <summary>
        /// The ship in the quest's scene solar system enters the quest's scene.
        /// </summary>
        private void EnterQuestScene(ProQuestProcessingInfo quest, ConfigDataQuestInfo conf, FlightGalaxy.SolarSystem system)
        {
            var sceneInstanceId = system.NextObjId();
            m_log(string.Format("{0}: quest {1} (instance {2}) enters scene {3} (scene {4})", m_name, conf.ID, quest.InstanceId, sceneInstanceId, conf.QuestSceneId));
            Send(new PlayerSceneEnterLeaveNtf { IsEnter = true, SceneInstanceId = sceneInstanceId, SceneId = conf.QuestSceneId, SolarSystemId = system.Info.Id, RelativeQuestInstanceId = quest.InstanceId, RelativeQuestId = quest.QuestId });
        }

        private void OnNpcDialogQuestCommitItemReq(NpcDialogQuestCommitItemReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new NpcDialogQuestCommitItemAck { QuestInstanceId = req.QuestInstanceId };
            var quest = character.FindProcessingQuest(req.QuestInstanceId);
            ConfigDataQuestInfo conf = null;
            QuestCompleteCondInfo cond = null;
            if (quest == null || !QuestConfigs.TryGetValue(quest.QuestId, out conf))
            {
                ack.Result = ErrorCode.ErrCodeQuestProcessingCheckError;
            }
            else if (req.QuestCondIndex < 0 || req.QuestCondIndex >= conf.CompleteCondList.Count)
            {
                ack.Result = ErrorCode.ErrCodeQuestCompleteCondIndexCheckError;
            }
            else if ((cond = conf.CompleteCondList[req.QuestCondIndex]).CondType != QuestCompleteCondType.QuestCompleteCondType_CommitItem)
            {
                ack.Result = ErrorCode.ErrCodeQuestCompleteCondTypeCheckError;
            }
            else if (character.GetItemCount((StoreItemType)cond.P1, cond.P2) < cond.P3)
            {
                ack.Result = ErrorCode.ErrCodeQuestCommitItemError;
            }
            m_log(string.Format("{0}: NpcDialogQuestCommitItemReq instance {1} goal {2} -> {3}", m_name, req.QuestInstanceId, req.QuestCondIndex, ack.Result));
            if (ack.Result == 0)
            {
                SendItemUpdates(character.ChangeItemCount((StoreItemType)cond.P1, cond.P2, -cond.P3));
                quest.CompleteCondParamList[req.QuestCondIndex] = cond.P3;
                character.QuestVersion++;
                Send(new QuestCompleteCondParamUpdateNtf { QuestInstanceId = quest.InstanceId, CondIndex = req.QuestCondIndex, Param = cond.P3 });
                if (!quest.CompletedWaitConfirm && AreQuestCondsMet(conf, quest))
                {
                    quest.CompletedWaitConfirm = true;
                    Send(new QuestCompleteWaitNtf { QuestInstanceId = quest.InstanceId });
                }
            }
            Send(ack);
        }

        private void OnNpcDialogQuestCondDialogCompleteReq(NpcDialogQuestCondDialogCompleteReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new NpcDialogQuestCondDialogCompleteAck { QuestInstanceId = req.QuestInstanceId };
            var quest = character.FindProcessingQuest(req.QuestInstanceId);
            ConfigDataQuestInfo conf = null;
            if (quest == null || !QuestConfigs.TryGetValue(quest.QuestId, out conf))
            {
                ack.Result = ErrorCode.ErrCodeQuestProcessingCheckError;
            }
            else if (req.QuestCondIndex < 0 || req.QuestCondIndex >= conf.CompleteCondList.Count)
            {
                ack.Result = ErrorCode.ErrCodeQuestCompleteCondIndexCheckError;
            }
            else if (conf.CompleteCondList[req.QuestCondIndex].CondType != QuestCompleteCondType.QuestCompleteCondType_NpcDialog)
            {
                ack.Result = ErrorCode.ErrCodeQuestCompleteCondTypeCheckError;
            }
            m_log(string.Format("{0}: NpcDialogQuestCondDialogCompleteReq instance {1} goal {2} -> {3}", m_name, req.QuestInstanceId, req.QuestCondIndex, ack.Result));
            if (ack.Result == 0)
            {
                quest.CompleteCondParamList[req.QuestCondIndex] = 1;
                character.QuestVersion++;
                Send(new QuestCompleteCondParamUpdateNtf { QuestInstanceId = quest.InstanceId, CondIndex = req.QuestCondIndex, Param = 1 });
                if (!quest.CompletedWaitConfirm && AreQuestCondsMet(conf, quest))
                {
                    quest.CompletedWaitConfirm = true;
                    Send(new QuestCompleteWaitNtf { QuestInstanceId = quest.InstanceId });
                }
            }
            Send(ack);
        }

        private void OnQuestCompleteConfirmReq(QuestCompleteConfirmReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new QuestCompleteConfirmAck { QuestInstanceId = req.QuestInstanceId };
            var quest = character.FindProcessingQuest(req.QuestInstanceId);
            ConfigDataQuestInfo conf = null;
            if (quest == null || !QuestConfigs.TryGetValue(quest.QuestId, out conf))
            {
                ack.Result = ErrorCode.ErrCodeQuestProcessingCheckError;
            }
            else if (!quest.CompletedWaitConfirm)
            {
                ack.Result = ErrorCode.ErrCodeQuestNotWaitForComfireCheckError;
            }
            else
            {
                ack.QuestId = quest.QuestId;
                character.QuestProcessingList.Remove(quest);
                if ((conf.QuestFlag & (int)QuestFlag.QuestFlag_RecordComplete) != 0)
                {
                    character.SetQuestCompleted(conf.StorageIndex);
                }
                character.QuestVersion++;
                foreach (var reward in conf.RewardList)
                {
                    var pro = new ProQuestRewardInfo { RewardType = (int)reward.RewardType };
                    pro.RewardParamList.AddRange(new[] { reward.P1, reward.P2, reward.P3 });
                    ack.RewardList.Add(pro);
                }
            }
            m_log(string.Format("{0}: QuestCompleteConfirmReq instance {1} quest {2} -> {3}, {4} rewards", m_name, req.QuestInstanceId, ack.QuestId, ack.Result, ack.RewardList.Count));
            if (ack.Result != 0)
            {
                Send(ack);
                return;
            }
            // The client adds the experience and currency itself as it takes the ack; the items
            // come with the store's notice.
            var items = new List<ProStoreItemUpdateInfo>();
            foreach (var reward in conf.RewardList)
            {
                switch (reward.RewardType)
                {
                    case QuestRewardType.QuestRewardType_Exp:
                        character.ExpCurr += (uint)reward.P1;
                        character.LevelMiscVersion++;
                        break;
                    case QuestRewardType.QuestRewardType_Currency:
                        character.AddCurrency((CurrencyType)reward.P1, reward.P2);
                        character.LevelMiscVersion++;
                        break;
                    case QuestRewardType.QuestRewardType_Item:
                    case QuestRewardType.QuestRewardType_BindItem:
                        items.AddRange(character.ChangeItemCount((StoreItemType)reward.P1, reward.P2, reward.P3));
                        m_log(string.Format("{0}: quest {1} gives item {2} {3} x{4}", m_name, conf.ID, (StoreItemType)reward.P1, reward.P2, reward.P3));
                        break;
                    case QuestRewardType.QuestRewardType_BattlePassExp:
                        AddBattlePassQuestExp(character, conf.ID, reward.P1);
                        break;
                }
            }
            BalanceFactionQuest(character, conf, quest);
            Send(ack);
            SendItemUpdates(items);
            CountQuestCompleteGoals(character, conf.ID);
            PushPostEventQuests(character, conf);
            PassDrivingLicenseExam(character, req.QuestInstanceId);
        }

        /// <summary>
        /// The goals "quest N completed" of the quests in progress (a chapter's story quests) that
        /// the quest just completed meets.
        /// </summary>
        private void CountQuestCompleteGoals(PlayerCharacter character, int completedQuestId)
        {
            foreach (var quest in character.QuestProcessingList)
            {
                ConfigDataQuestInfo conf;
                if (quest.CompletedWaitConfirm || !QuestConfigs.TryGetValue(quest.QuestId, out conf))
                {
                    continue;
                }
                for (var i = 0; i < conf.CompleteCondList.Count; i++)
                {
                    var cond = conf.CompleteCondList[i];
                    if (cond.CondType == QuestCompleteCondType.QuestCompleteCondType_QuestComplete && cond.P1 == completedQuestId && quest.CompleteCondParamList[i] == 0)
                    {
                        quest.CompleteCondParamList[i] = 1;
                        character.QuestVersion++;
                        Send(new QuestCompleteCondParamUpdateNtf { QuestInstanceId = quest.InstanceId, CondIndex = i, Param = 1 });
                    }
                }
                if (AreQuestCondsMet(conf, quest))
                {
                    quest.CompletedWaitConfirm = true;
                    Send(new QuestCompleteWaitNtf { QuestInstanceId = quest.InstanceId });
                }
            }
        }

        /// <summary>
        /// A completed quest's post events: a chapter goal quest it pushes begins with the
        /// chapter's cutscene (ChapterQuestCutsceneStartNtf); the quest is taken when the client
        /// reports the cutscene's end. Another quest it pushes is offered (the wait list,
        /// QuestWaitForAcceptListAddNtf).
        /// </summary>
        private void PushPostEventQuests(PlayerCharacter character, ConfigDataQuestInfo conf)
        {
            foreach (var postEvent in conf.PostEventList)
            {
                ConfigDataQuestInfo pushed;
                if (postEvent.PostEventType != QuestPostEventType.QuestPostEventType_PushQuest || !QuestConfigs.TryGetValue(postEvent.P1, out pushed)
                    || character.IsQuestCompleted(pushed.StorageIndex) || character.QuestProcessingList.Exists(q => q.QuestId == pushed.ID))
                {
                    continue;
                }
                if (pushed.QuestType == QuestType.QuestType_ChapterGoal)
                {
                    character.ChapterCutsceneQuestId = pushed.ID;
                    m_log(string.Format("{0}: ChapterQuestCutsceneStartNtf quest {1}", m_name, pushed.ID));
                    Send(new ChapterQuestCutsceneStartNtf { QuestId = pushed.ID });
                }
                else
                {
                    OfferQuest(character, pushed);
                }
            }
        }

        /// <summary>
        /// Offers a quest (the wait list, QuestWaitForAcceptListAddNtf) that the character has not
        /// completed, has not in progress and is not offered yet; false otherwise. A pushed quest
        /// and the GM's GMADDQUEST come here.
        /// </summary>
        private bool OfferQuest(PlayerCharacter character, ConfigDataQuestInfo conf)
        {
            if (character.IsQuestCompleted(conf.StorageIndex) || character.QuestProcessingList.Exists(q => q.QuestId == conf.ID)
                || character.QuestWaitForAcceptList.Exists(q => q.QuestId == conf.ID))
            {
                return false;
            }
            character.QuestWaitForAcceptList.Add(new ProQuestWaitForAcceptInfo { QuestId = conf.ID, QuestFactionId = conf.DefaultFactionId });
            character.QuestVersion++;
            m_log(string.Format("{0}: QuestWaitForAcceptListAddNtf quest {1}", m_name, conf.ID));
            Send(new QuestWaitForAcceptListAddNtf { QuestId = conf.ID });
            return true;
        }

        private void OnQuestCancelReq(QuestCancelReq req, DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new QuestCancelAck { QuestInstanceId = req.QuestInstanceId };
            var quest = character.FindProcessingQuest(req.QuestInstanceId);
            ConfigDataQuestInfo conf = null;
            if (quest == null || !QuestConfigs.TryGetValue(quest.QuestId, out conf) || (conf.QuestFlag & (int)QuestFlag.QuestFlag_CanNotCancel) != 0
                || (conf.QuestType == QuestType.QuestType_Faction && now < character.FactionQuestNextCancelableTime))
            {
                ack.Result = ErrorCode.ErrCodeQuestCancelAbleCheckError;
            }
            else
            {
                ack.QuestId = quest.QuestId;
                character.QuestProcessingList.Remove(quest);
                character.QuestVersion++;
                if (conf.QuestType == QuestType.QuestType_Faction)
                {
                    character.FactionQuestNextCancelableTime = now.AddSeconds(SignalsConst(305, 0));
                    character.FactionVersion++;
                }
            }
            m_log(string.Format("{0}: QuestCancelReq instance {1} quest {2} -> {3}", m_name, req.QuestInstanceId, quest != null ? quest.QuestId : 0, ack.Result));
            Send(ack);
            if (ack.Result == 0 && conf.QuestType != QuestType.QuestType_Faction)
            {
                OfferQuest(character, conf);
            }
        }

        private void OnQuestRetryOnFailReq(QuestRetryOnFailReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ack = new QuestRetryOnFailAck { QuestInstanceId = req.QuestInstanceId };
            var quest = character.FindProcessingQuest(req.QuestInstanceId);
            ConfigDataQuestInfo conf;
            if (quest == null || !quest.IsFail || !QuestConfigs.TryGetValue(quest.QuestId, out conf))
            {
                ack.Result = ErrorCode.ErrCodeQuestRetryNotFail;
            }
            else if ((conf.QuestFlag & (int)QuestFlag.QuestFlag_RetryOnFail) == 0)
            {
                ack.Result = ErrorCode.ErrCodeQuestNotRetryableOnFail;
            }
            else
            {
                quest.IsFail = false;
                character.QuestVersion++;
            }
            m_log(string.Format("{0}: QuestRetryOnFailReq instance {1} -> {2}", m_name, req.QuestInstanceId, ack.Result));
            Send(ack);
        }

        private void OnChapterQuestCutsceneEndReq(DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            ConfigDataQuestInfo conf;
            var questId = character.ChapterCutsceneQuestId;
            character.ChapterCutsceneQuestId = 0;
            if (questId == 0 || !QuestConfigs.TryGetValue(questId, out conf))
            {
                m_log(string.Format("{0}: ChapterQuestCutsceneEndReq with no chapter begun, ignored", m_name));
                return;
            }
            var quest = StartQuest(character, conf, conf.Level, conf.DefaultFactionId, 0, now);
            m_log(string.Format("{0}: ChapterQuestCutsceneEndReq -> chapter quest {1}, instance {2}, goals {3}", m_name, questId, quest.InstanceId, string.Join("/", quest.CompleteCondParamList)));
            Send(new QuestAcceptAck { QuestInfo = quest });
            if (quest.CompletedWaitConfirm)
            {
                Send(new QuestCompleteWaitNtf { QuestInstanceId = quest.InstanceId });
            }
        }

        /// <summary>
        /// The quest options of an NPC's greeting, before its own: each item goal not met yet of a
        /// quest in progress that is handed in to this NPC of the character's station offers its
        /// hand-in (P1 the quest instance, P2 the goal, P3 1 when the store holds the items).
        /// </summary>
        private void AddQuestDialogOptions(PlayerCharacter character, int npcId, ProNpcDialogInfo dialog)
        {
            var at = 0;
            foreach (var quest in character.QuestProcessingList)
            {
                ConfigDataQuestInfo conf;
                if (quest.CompletedWaitConfirm || !QuestConfigs.TryGetValue(quest.QuestId, out conf)
                    || conf.CompleteCondNpcNDIdNpcId != npcId || conf.CompleteCondNpcNDIdSpaceStationId != character.SpaceStationId)
                {
                    continue;
                }
                for (var i = 0; i < conf.CompleteCondList.Count; i++)
                {
                    var cond = conf.CompleteCondList[i];
                    if (cond.CondType == QuestCompleteCondType.QuestCompleteCondType_NpcDialog && !PlayerCharacter.IsQuestCondMet(cond, quest.CompleteCondParamList[i]))
                    {
                        dialog.OptList.Insert(at++, new ProNpcDialogOptInfo { OptType = (int)NpcDialogOptType.QuestCondDialog, P1 = quest.InstanceId, P2 = i });
                    }
                    if (cond.CondType == QuestCompleteCondType.QuestCompleteCondType_CommitItem && !PlayerCharacter.IsQuestCondMet(cond, quest.CompleteCondParamList[i]))
                    {
                        var enough = character.GetItemCount((StoreItemType)cond.P1, cond.P2) >= cond.P3;
                        dialog.OptList.Insert(at++, new ProNpcDialogOptInfo { OptType = (int)NpcDialogOptType.QuestCondCommitItem, P1 = quest.InstanceId, P2 = i, P3 = enough ? 1 : 0 });
                    }
                }
            }
        }

        private void SendItemUpdates(List<ProStoreItemUpdateInfo> updates)
        {
            if (updates.Count > 0)
            {
                var ntf = new StoreItemUpdateNtf();
                ntf.UpdateList.AddRange(updates);
                Send(ntf);
            }
        }

        private static bool AreQuestCondsMet(ConfigDataQuestInfo conf, ProQuestProcessingInfo quest)
        {
            for (var i = 0; i < conf.CompleteCondList.Count; i++)
            {
                if (!PlayerCharacter.IsQuestCondMet(conf.CompleteCondList[i], quest.CompleteCondParamList[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}

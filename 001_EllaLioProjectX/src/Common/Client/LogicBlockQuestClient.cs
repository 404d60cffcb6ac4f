/*
 * Client-side quest logic on top of LogicBlockQuestBase. It applies server-driven quest changes
 * (accept, cancel, condition progress, completion wait, completion, fail and retry) to the data
 * container m_questDC and the object list m_processingQuestList, then fires the matching event so
 * listeners see the updated state. Every add to or remove from the wait-for-accept list stamps
 * m_lastUnacceptQuestDataUpdateTime with server time and rebuilds
 * m_waitingAutoAcceptQuestItemList, the entries whose config carries the AutoAccept flag.
 * Read-only helpers find processing quests by kind or parameters, resolve where a quest completes,
 * and build VirtualBuffDesc entries (daily extra reward, solar system pool count, special quest
 * bonus) for display. Initialize must run before the other members, since it sets the timestamp
 * and builds the first auto-accept list.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client {
    /// <summary>
    /// Accept, cancel and completion update both m_questDC and m_processingQuestList. Fail and
    /// retry only touch m_questDC, so a failed quest stays in the processing list.
    /// </summary>
    public class LogicBlockQuestClient : LogicBlockQuestBase {
        /// <summary>
        /// Derived cache holding only wait-for-accept entries whose quest config has
        /// QuestFlag_AutoAccept, in the order GetQuestWaitForAcceptList yields them.
        /// RefreshAutoAcceptDialogQuestList clears and refills it, so any entry added here directly
        /// is lost on the next wait-list change.
        /// </summary>
        protected List<QuestWaitForAcceptInfo> m_waitingAutoAcceptQuestItemList = new List<QuestWaitForAcceptInfo>();
        /// <summary>
        /// Holds DateTime.MinValue until Initialize runs. After that it is set from
        /// m_lbPlayerCtx.GetCurrServerTime() on every wait-list add or remove, so callers can
        /// compare it with a time they saved earlier to spot changes.
        /// </summary>
        protected DateTime m_lastUnacceptQuestDataUpdateTime = DateTime.MinValue;

        public override bool Initialize(
            ILBPlayerContext lbPlayerCtx,
            Func<int> instanceIdAllocator = null) {
            // The base call runs first and its result is returned unchanged, but the timestamp and
            // the auto-accept refresh below run even when the base reports failure.
            bool result = base.Initialize(lbPlayerCtx, instanceIdAllocator);

            m_lastUnacceptQuestDataUpdateTime = m_lbPlayerCtx.GetCurrServerTime();

            // Builds the first auto-accept cache from whatever wait-for-accept list exists after
            // base initialization.
            RefreshAutoAcceptDialogQuestList();

            return result;
        }

        /// <summary>
        /// Overload used when the server supplies an environment. When envInfo is non-null it is
        /// opened first; if opening fails, the error code is logged and the quest is not added.
        /// Only success matters here: the opened LBQuestEnv is not passed on. With a null envInfo,
        /// the quest is added directly.
        /// </summary>
        public void QuestWaitForAcceptListAdd(
            int questId,
            QuestEnvirmentInfo envInfo) {
            if (envInfo != null) {
                LBQuestEnv lbQuestEnv;
                int envError;
                if (!QuestEnvOpen(
                    envInfo,
                    out lbQuestEnv,
                    out envError))
                {
                    CommonLogHelper.LogImp.ErrorLog(
                        true,
                        "LogicBlockQuestClient::QuestWaitForAcceptListAdd QuestEnvOpen error={0}",
                        envError);
                    return;
                }
            }

            // Adds with default values: faction 0, not from a cancel, level 0, solar system 0. The
            // virtual call runs the override below, which does the timestamp, refresh and event
            // work.
            QuestWaitForAcceptListAdd(
                questId,
                0,
                false,
                0,
                0);
        }

        /// <summary>
        /// Lets the base store the entry, then updates the timestamp and rebuilds the auto-accept
        /// cache before firing the add event. Because of that order, listeners that call
        /// HasAnyWaitingAutoAcceptQuest or GetFirstWaitingAutoAcceptQuest inside the event already
        /// see the new quest. The last event argument is always null on this path.
        /// </summary>
        public override void QuestWaitForAcceptListAdd(
            int questId,
            int questFactionId = 0,
            bool fromQuestCancel = false,
            int questLevel = 0,
            int questSolarSystemId = 0) {
            base.QuestWaitForAcceptListAdd(
                questId,
                questFactionId,
                fromQuestCancel,
                questLevel,
                questSolarSystemId);

            m_lastUnacceptQuestDataUpdateTime = m_lbPlayerCtx.GetCurrServerTime();

            RefreshAutoAcceptDialogQuestList();

            FireEventOnQuestWaitForAcceptListAdd(
                questId,
                questFactionId,
                questLevel,
                questSolarSystemId,
                fromQuestCancel,
                null);
        }

        /// <summary>
        /// Mirrors the add override: base removal, timestamp, cache rebuild. No event is fired
        /// here; QuestAccept fires its own accept event after calling this.
        /// </summary>
        public override void QuestWaitForAcceptListRemove(int questId) {
            base.QuestWaitForAcceptListRemove(questId);

            m_lastUnacceptQuestDataUpdateTime = m_lbPlayerCtx.GetCurrServerTime();

            RefreshAutoAcceptDialogQuestList();
        }

        public DateTime GetLastUnAcceptQuestDataUpdateTime() {
            return m_lastUnacceptQuestDataUpdateTime;
        }

        /// <summary>
        /// Public entry for opening an environment on its own. A failure is logged with the error
        /// code from the out parameter, and the opened LBQuestEnv is not kept or returned.
        /// </summary>
        public void QuestEnvOpen(QuestEnvirmentInfo envInfo) {
            LBQuestEnv lbQuestEnv;
            int envError;
            if (!QuestEnvOpen(
                envInfo,
                out lbQuestEnv,
                out envError)) {
                CommonLogHelper.LogImp.ErrorLog(
                    true,
                    "LogicBlockQuestClient::QuestEnvOpen error={0}",
                    envError);
                return;
            }
        }

        /// <summary>
        /// Accepts a quest from server data. If envInfo is given and cannot be opened, nothing
        /// changes and the error is logged. Otherwise the order is: store the processing info in
        /// m_questDC, build the logic object from it (lbQuestEnv stays null when envInfo is null),
        /// append it to m_processingQuestList, drop the config id from the wait list, and finally
        /// fire the accept event with everything consistent.
        /// </summary>
        public void QuestAccept(
            QuestProcessingInfo questProcessingInfo,
            QuestEnvirmentInfo envInfo) {
            LBQuestEnv lbQuestEnv = null;
            if (envInfo != null) {
                int envError = 0;
                if (!QuestEnvOpen(
                    envInfo,
                    out lbQuestEnv,
                    out envError)) {
                    CommonLogHelper.LogImp.ErrorLog(
                        true,
                        "LogicBlockQuestClient::QuestAccept QuestEnvOpen error={0}",
                        envError);
                    return;
                }
            }

            // The data container is filled before CreateProcessingQuest, so the new object and
            // m_questDC describe the same quest from the start.
            m_questDC.ProcessingQuestAdd(questProcessingInfo);
            LBProcessingQuestBase lbProcessingQuest =
                CreateProcessingQuest(
                    questProcessingInfo,
                    lbQuestEnv);
            m_processingQuestList.Add(lbProcessingQuest);

            // Removes by config quest id, not instance id. This goes through the override, so the
            // timestamp and the auto-accept cache are updated before the accept event below.
            QuestWaitForAcceptListRemove(questProcessingInfo.m_questId);

            FireEventOnQuestAccept(lbProcessingQuest);
        }

        /// <summary>
        /// Returns false and logs when no processing quest has this instance id, leaving all state
        /// untouched. Otherwise it removes the quest from m_questDC and the list, then fires the
        /// cancel event with the removed object. The quest is not put back on the wait list here.
        /// </summary>
        public bool QuestCancel(int questInstanceId) {
            var lbProcessingQuest =
                GetProcessingQuestByInstanceId(questInstanceId);
            if (lbProcessingQuest == null) {
                CommonLogHelper.LogImp.ErrorLog(
                    true,
                    "LogicBlockQuestClient::QuestCancel find questInstanceId={0} error",
                    questInstanceId);
                return false;
            }

            m_questDC.ProcessingQuestRemove(questInstanceId);
            m_processingQuestList.Remove(lbProcessingQuest);

            FireEventOnQuestCancel(lbProcessingQuest);

            return true;
        }

        /// <summary>
        /// Stores the new parameter of completion condition condIndex in m_questDC first, then
        /// fires the event with the logic object looked up by instance id. If the instance is not
        /// in m_processingQuestList, that lookup returns null and the event receives null.
        /// </summary>
        public void OnQuestCompleteCondParamUpdate(
            int questInstanceId,
            int condIndex,
            int param) {
            m_questDC.ProcessingQuestCompleteCondParamSet(
                questInstanceId,
                condIndex,
                param);

            FireEventOnQuestCompleteCondParamUpdate(
                GetProcessingQuestByInstanceId(questInstanceId),
                condIndex,
                param);
        }

        /// <summary>
        /// Marks the quest as waiting for completion in m_questDC; the quest stays in the
        /// processing list until OnQuestCompleteConfirm.
        /// </summary>
        public void OnQuestCompleteWait(int questInstanceId) {
            m_questDC.ProcessingQuestSetCompleteWait(questInstanceId);

            FireEventOnQuestCompleteWait(
                GetProcessingQuestByInstanceId(questInstanceId));
        }

        /// <summary>
        /// Finalizes a completed quest. There is no not-found branch here, so the instance must
        /// still be in m_processingQuestList when this is called. The steps run in this order:
        /// remove from m_questDC, record completion when flagged, remove from the list, apply
        /// rewards locally, run PostQuestComplete, then fire the completion event.
        /// </summary>
        public void OnQuestCompleteConfirm(int questInstanceId) {
            var lbProcessingQuestBase =
                GetProcessingQuestByInstanceId(questInstanceId);
            m_questDC.ProcessingQuestRemove(questInstanceId);
            if (lbProcessingQuestBase.CheckQuestFlag(
                QuestFlag.QuestFlag_RecordComplete)) {
                // Completion is recorded by config quest id and only for quests flagged
                // QuestFlag_RecordComplete; quests without the flag leave no completed record.
                m_questDC.SetQuestCompleted(lbProcessingQuestBase.GetQuestId());
            }
            m_processingQuestList.Remove(lbProcessingQuestBase);

            // Rewards are applied after the quest has left both stores, using the logic object
            // kept in the local variable.
            BalanceQuestReward(lbProcessingQuestBase);

            PostQuestComplete(lbProcessingQuestBase);

            FireEventOnQuestComplete(lbProcessingQuestBase);
        }

        /// <summary>
        /// Returns false and logs when the instance is unknown. Otherwise it only sets the fail
        /// flag in m_questDC. The quest stays in m_processingQuestList, which is what lets
        /// QuestRetryOnFail find it later, and no event is fired.
        /// </summary>
        public bool QuestFail(int questInstanceId) {
            var lbProcessingQuest =
                GetProcessingQuestByInstanceId(questInstanceId);
            if (lbProcessingQuest == null) {
                CommonLogHelper.LogImp.ErrorLog(
                    true,
                    "LogicBlockQuestClient::QuestFail find questInstanceId={0} error",
                    questInstanceId);
                return false;
            }

            m_questDC.SetQuestFail(
                questInstanceId,
                true);

            return true;
        }

        /// <summary>
        /// Reverses QuestFail for a quest still in the processing list: clears the fail flag and
        /// sets its bound scene to 0. Returns false and logs when the instance is unknown.
        /// </summary>
        public bool QuestRetryOnFail(int questInstanceId) {
            var lbProcessingQuest =
                GetProcessingQuestByInstanceId(questInstanceId);
            if (lbProcessingQuest == null) {
                CommonLogHelper.LogImp.ErrorLog(
                    true,
                    "LogicBlockQuestClient::QuestRetryOnFail find questInstanceId={0} error",
                    questInstanceId);
                return false;
            }

            m_questDC.SetQuestFail(
                questInstanceId,
                false);
            m_questDC.ProcessingQuestBindScene(questInstanceId, 0);
            return true;
        }

        /// <summary>
        /// Moves a quest that has not been accepted straight to completed. It does nothing when a
        /// processing quest already uses this config id. It drops the id from the wait list if it
        /// is there (checked with faction 0 and level 0), then records completion only when the
        /// config has QuestFlag_RecordComplete.
        /// </summary>
        public void OnGMSetUnaccept2Complete(int questId) {
            if (IsQuestInProcessingByConfigId(questId)) {
                return;
            }

            if (IsQuestInWaitForAcceptList(questId, 0, 0)) {
                QuestWaitForAcceptListRemove(questId);
            }

            var confQuest =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(
                    questId);
            if (LBProcessingQuestBase.CheckQuestFlag(
                confQuest,
                QuestFlag.QuestFlag_RecordComplete)) {
                m_questDC.SetQuestCompleted(questId);
            }
        }

        /// <summary>
        /// Returns 0 when the completion NPC cannot be resolved, for example when no config exists
        /// for questId.
        /// </summary>
        public int GetCompletedNPCSolarSystemIdByQuestId(
            int questId,
            ConfigDataQuestInfo questConf = null) {
            var npcDNId = GetCompletedNpcDNIdByQuestId(
                questId,
                questConf);
            if (npcDNId != null) {
                return npcDNId.SolarSystemId;
            }

            return 0;
        }

        /// <summary>
        /// Uses questConf when the caller passes it, to avoid a second lookup, and otherwise loads
        /// it by id. Returns null when no config is found. Otherwise it resolves the
        /// completion-condition NPC fields through GetRealNpcDNIdWithEnv using the quest's
        /// EnvTypeId.
        /// </summary>
        public NpcDNId GetCompletedNpcDNIdByQuestId(
            int questId,
            ConfigDataQuestInfo questConf = null) {
            if (questConf == null) {
                questConf = GetQuestConfigData(questId);
            }
            if (questConf == null) {
                return null;
            }

            return GetRealNpcDNIdWithEnv(
                questConf.CompleteCondNpcNDIdSolarSystemId,
                questConf.CompleteCondNpcNDIdSpaceStationId,
                questConf.CompleteCondNpcNDIdNpcId,
                questConf.EnvTypeId);
        }

        /// <summary>
        /// Same lookup as GetCompletedNpcDNIdByQuestId, but it resolves the accept NPC fields
        /// instead of the completion-condition ones.
        /// </summary>
        public NpcDNId GetAccepteNpcDNIdByQuestId(
            int questId,
            ConfigDataQuestInfo questConf = null) {
            if (questConf == null) {
                questConf = GetQuestConfigData(questId);
            }
            if (questConf == null) {
                return null;
            }

            return GetRealNpcDNIdWithEnv(
                questConf.AcceptNpcNDIdSolarSystemId,
                questConf.AcceptNpcNDIdSpaceStationId,
                questConf.AcceptNpcNDIdNpcId,
                questConf.EnvTypeId);
        }

        /// <summary>
        /// With no filter, the answer is just whether the cache is non-empty. With a filter, it
        /// returns true on the first entry the filter accepts. An empty cache gives false either
        /// way.
        /// </summary>
        public bool HasAnyWaitingAutoAcceptQuest(
            Func<QuestWaitForAcceptInfo, bool> filter = null) {
            if (filter == null) {
                return m_waitingAutoAcceptQuestItemList.Count > 0;
            } else {
                foreach (var item in m_waitingAutoAcceptQuestItemList) {
                    if (filter(item)) {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the earliest cached entry, or the earliest one the filter accepts, in wait-list
        /// order; returns null when nothing matches.
        /// </summary>
        public QuestWaitForAcceptInfo GetFirstWaitingAutoAcceptQuest(
            Func<QuestWaitForAcceptInfo, bool> filter = null) {
            if (filter == null) {
                return m_waitingAutoAcceptQuestItemList.Count > 0
                    ? m_waitingAutoAcceptQuestItemList[0]
                    : null;
            } else {
                foreach (var item in m_waitingAutoAcceptQuestItemList) {
                    if (filter(item)) {
                        return item;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Picks the solar system where a quest completes, with 0 meaning unknown. For the four
        /// FreeSignal quest types it reads the live signal whose config id equals the quest's ID,
        /// and gives 0 if no such signal exists. For other quests with a non-zero QuestSceneId it
        /// uses the scene's solar system resolved through the environment. For all remaining quests
        /// it uses the completion NPC's solar system. For example, a non-signal quest with
        /// QuestSceneId 0 gets its completion NPC's system, or 0 if that NPC is unresolved.
        /// </summary>
        public int GetQuestCompleteSolarSystemId(
            ConfigDataQuestInfo confQuest) {
            int completeSolarSystemId = 0;
            if (confQuest.QuestType == QuestType.QuestType_FreeSignal_Engineer
                || confQuest.QuestType == QuestType.QuestType_FreeSignal_Explorer
                || confQuest.QuestType == QuestType.QuestType_FreeSignal_Scientist
                || confQuest.QuestType == QuestType.QuestType_FreeSignal_Soldier) {
                var lbSignal = m_lbPlayerCtx.GetLBSignal();
                // The quest config ID is used directly as the signal config id for this lookup.
                var lbSignalBase = lbSignal.GetSignalByConfigId(confQuest.ID);
                if (lbSignalBase != null) {
                    completeSolarSystemId = lbSignalBase.GetSolarSystemId();
                }
            } else {
                if (confQuest.QuestSceneId != 0) {
                    completeSolarSystemId = GetRealScneSolarSystemIdWithEvn(
                        confQuest.QuestSceneSolarSystemId,
                        confQuest.TakeQuestSceneSolarSystemIdAsEnvIndex,
                        confQuest.EnvTypeId);
                } else {
                    completeSolarSystemId
                        = GetCompletedNPCSolarSystemIdByQuestId(confQuest.ID, confQuest);
                }
            }

            return completeSolarSystemId;
        }

        /// <summary>
        /// Scans from the end of the list, which QuestAccept appends to, so it returns the most
        /// recently added puzzle game quest. Returns 0 when there is none.
        /// </summary>
        public int GetlastPuzzleGameQuestInstanceId() {
            for (int i = m_processingQuestList.Count - 1; i >= 0; --i) {
                var quest = m_processingQuestList[i];
                if (quest.IsPuzzleGameQuest()) {
                    return quest.GetInstanceId();
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the first processing quest whose config id, level and completion solar system
        /// all match, in list order, or 0 when none does.
        /// </summary>
        public int GetQuestInstanceIdWithParam(
            int configId,
            int completeSolarSystemId,
            int questLevel) {
            foreach (LBProcessingQuestBase questItem in m_processingQuestList) {
                if (questItem.GetQuestId() == configId
                    && questItem.GetLevel() == questLevel
                    && questItem.GetCompleteSolarSystemId() == completeSolarSystemId) {
                    return questItem.GetInstanceId();
                }
            }

            return 0;
        }

        /// <summary>
        /// Scans from the start of the list, so it returns the earliest-added science explore
        /// quest, or 0; the puzzle and faction variants below follow the same rule.
        /// </summary>
        public int GetFristAcceptScienceExploreQuestInstanceId() {
            foreach (LBProcessingQuestBase questItem in m_processingQuestList) {
                if (questItem.IsScienceExploreQuest()) {
                    return questItem.GetInstanceId();
                }
            }

            return 0;
        }

        public int GetFristAcceptPuzzleGameQuestInstanceId() {
            foreach (LBProcessingQuestBase questItem in m_processingQuestList) {
                if (questItem.IsPuzzleGameQuest()) {
                    return questItem.GetInstanceId();
                }
            }

            return 0;
        }

        public int GetFristFactionQuestInstanceId() {
            foreach (LBProcessingQuestBase questItem in m_processingQuestList) {
                if (questItem.IsFactionQuest()) {
                    return questItem.GetInstanceId();
                }
            }

            return 0;
        }

        /// <summary>
        /// Matches any processing quest whose config QuestType equals questType; the earliest one
        /// in list order wins, and 0 means none.
        /// </summary>
        public int GetFristAcceptFreeQuestInstanceIdWithType(
            QuestType questType) {
            foreach (LBProcessingQuestBase questItem in m_processingQuestList) {
                if (questItem.GetConfInfo().QuestType == questType) {
                    return questItem.GetInstanceId();
                }
            }

            return 0;
        }

        /// <summary>
        /// Scans the wait-for-accept list in order and returns the first config id whose quest type
        /// matches. Entries with no config data are skipped, and 0 means none.
        /// </summary>
        public int GetFristUnaccptFreeQuestIdWithType(QuestType questType) {
            var unaccptQuestIdList = GetQuestWaitForAcceptList();
            foreach (var questWaitForAcceptInfo in unaccptQuestIdList) {
                var confInfo
                    = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(
                        questWaitForAcceptInfo.m_questId);
                if (confInfo != null && confInfo.QuestType == questType) {
                    return questWaitForAcceptInfo.m_questId;
                }
            }

            return 0;
        }

        /// <summary>
        /// Applies every reward entry of the quest in the order GetReward returns them.
        /// </summary>
        protected void BalanceQuestReward(LBProcessingQuestBase quest) {
            var rewardList = quest.GetReward();
            foreach (var reward in rewardList) {
                BalanceQuestRewardInternal(
                    reward,
                    quest);
            }
        }

        /// <summary>
        /// Applies one reward on the client. Only exp, currency, faction credit, player level exp,
        /// scan probe and battle pass exp change anything here. The item, bind item, grand faction
        /// item, buff and NPC captain cases, and any unlisted type, fall through with no effect.
        /// </summary>
        protected void BalanceQuestRewardInternal(
            QuestRewardInfo reward,
            LBProcessingQuestBase quest) {
            switch (reward.RewardType) {
                case QuestRewardType.QuestRewardType_Exp: {
                    BalanceQuestRewardExp(quest, reward.P1);
                    break;
                }
                case QuestRewardType.QuestRewardType_Currency: {
                    BalanceQuestRewardCurrency(
                        quest,
                        (CurrencyType)reward.P1,
                        reward.P2);
                    break;
                }
                case QuestRewardType.QuestRewardType_Item: {
                    break;
                }
                case QuestRewardType.QuestRewardType_BindItem: {
                    break;
                }
                case QuestRewardType.QuestRewardType_GrandFactionItem: {
                    break;
                }
                case QuestRewardType.QuestRewardType_GrandFactionBindItem: {
                    break;
                }
                case QuestRewardType.QuestRewardType_Buff: {
                    break;
                }
                case QuestRewardType.QuestRewardType_FactionCredit: {
                    BalanceQuestRewardFactionCredit(
                        quest,
                        reward.P1 * QuestRewardFactionCreditFactor);
                    break;
                }
                case QuestRewardType.QuestRewardType_PlayerLevelExp: {
                    // Unlike the other cases, the quest itself is not passed; only the amount in
                    // P1 is used.
                    BalanceQuestRewardPlayerLevelExp(reward.P1);
                    break;
                }
                case QuestRewardType.QuestRewardType_NpcCaptain: {
                    break;
                }
                case QuestRewardType.QuestRewardType_ScanProbe: {
                    BalanceQuestRewardScanProbe(
                        reward.P1,
                        reward.P2);
                    break;
                } 
                case QuestRewardType.QuestRewardType_BattlePassExp: {
                    BalanceQuestRewardBattlePassExp(
                        quest,
                        reward.P1);
                    break;
                }
                default: {
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the cache from scratch by checking each wait-for-accept entry's config for
        /// QuestFlag_AutoAccept. Initialize and both wait-list overrides call it, which keeps the
        /// cache in step with the base list.
        /// </summary>
        protected void RefreshAutoAcceptDialogQuestList() {
            m_waitingAutoAcceptQuestItemList.Clear();
            var questWaitForAcceptList =
                GetQuestWaitForAcceptList();
            foreach (var item in questWaitForAcceptList) {
                var questId = item.m_questId;
                var questInfo =
                    ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(
                        questId);
                if (LBProcessingQuestBase.CheckQuestFlag(
                    questInfo,
                    QuestFlag.QuestFlag_AutoAccept)) {
                    m_waitingAutoAcceptQuestItemList.Add(item);
                }
            }
        }

        /// <summary>
        /// Cached result of casting m_lbPlayerCtx to ILBPlayerContextClient; filled on first use by
        /// PlayerCtxClient.
        /// </summary>
        private ILBPlayerContextClient m_playerCtxClient;

        /// <summary>
        /// Lazily casts the context. If the context does not implement ILBPlayerContextClient, the
        /// cast yields null, the getter returns null, and the cast is tried again on the next
        /// access.
        /// </summary>
        protected ILBPlayerContextClient PlayerCtxClient {
            get {
                if (m_playerCtxClient == null) {
                    m_playerCtxClient
                        = m_lbPlayerCtx as ILBPlayerContextClient;
                }

                return m_playerCtxClient;
            }
        }

        /// <summary>
        /// Collects up to three descriptions for a quest not yet accepted, always in this order:
        /// daily extra reward, solar system pool count, special quest bonus. Each is added only
        /// when its builder returns non-null, so the list is empty when none applies.
        /// </summary>
        public List<VirtualBuffDesc>
            GetVirtualBuffsInfluenceToUnacceptedQuest(
            ConfigDataQuestInfo questInfo) {
            var buffDescList = new List<VirtualBuffDesc>();
            var extraRewardBuffDesc
                = GetVirtualBuffDescForDailyExtraRewardQuest(questInfo);
            if (extraRewardBuffDesc != null) {
                buffDescList.Add(extraRewardBuffDesc);
            }

            var solarSystemPoolCountInfo
                = GetSolarSystemQuestPoolCountInfoForUnacceptedQuest(questInfo);
            var questPoolCountBuffDesc
                = GetVirtualBuffDescForQuestPoolCount(solarSystemPoolCountInfo);
            if (questPoolCountBuffDesc != null) {
                buffDescList.Add(questPoolCountBuffDesc);
            }

            var specialQuestBuffDesc
                = GetVirtualBuffDescForUnacceptSpecialQuest(questInfo);
            if (specialQuestBuffDesc != null) {
                buffDescList.Add(specialQuestBuffDesc);
            }
            
            return buffDescList;
        }

        /// <summary>
        /// Accepted-quest counterpart. The daily reward check uses the quest's config, while the
        /// pool count entry comes from the pool count stored on the quest rather than from the live
        /// pool lookup.
        /// </summary>
        public List<VirtualBuffDesc>
            GetVirtualBuffsInfluenceToAcceptedQuest(
                LBProcessingQuestBase questInfo) {
            var buffDescList = new List<VirtualBuffDesc>();
            var extraRewardBuffDesc
                = GetVirtualBuffDescForDailyExtraRewardQuest(questInfo.GetConfInfo());
            if (extraRewardBuffDesc != null) {
                buffDescList.Add(extraRewardBuffDesc);
            }

            var solarSystemPoolCountInfo
                = GetSolarSystemQuestPoolCountInfoForAcceptedQuest(questInfo);
            var questPoolCountBuffDesc
                = GetVirtualBuffDescForQuestPoolCount(solarSystemPoolCountInfo);
            if (questPoolCountBuffDesc != null) {
                buffDescList.Add(questPoolCountBuffDesc);
            }

            var specialQuestBuffDesc
                = GetVirtualBuffDescForAcceptedSpecialQuest(questInfo);
            if (specialQuestBuffDesc != null) {
                buffDescList.Add(specialQuestBuffDesc);
            }
            
            return buffDescList;
        }

        /// <summary>
        /// Converts the pool count reductions from whole percent to fractions; for example,
        /// CurrencyReduce 20 gives currencyReduce 0.2f. Both outputs stay 0 when no pool info
        /// applies.
        /// </summary>
        public void GetSolarSystemPoolCountReduceForUnaccptQuest(
            ConfigDataQuestInfo quest,
            out float currencyReduce, out float expReduce) {
            currencyReduce = 0;
            expReduce = 0;
            
            var solarSystemPoolCountInfo
                = GetSolarSystemQuestPoolCountInfoForUnacceptedQuest(quest);
            if (solarSystemPoolCountInfo != null) {
                currencyReduce
                    = (float)solarSystemPoolCountInfo.CurrencyReduce / 100;
                expReduce
                    = (float)solarSystemPoolCountInfo.ExpReduce / 100;
            }
        }

        /// <summary>
        /// Returns pool info only for free signal quests whose completion solar system is known
        /// (non-zero) and has an entry in the player's solar system pool info; otherwise it returns
        /// null.
        /// </summary>
        private ConfigDataSolarSystemQuestPoolCountInfo
            GetSolarSystemQuestPoolCountInfoForUnacceptedQuest(
                ConfigDataQuestInfo quest) {
            if (!LBProcessingQuestBase.IsFreeSignalQuest(quest)) {
                return null;
            }

            var completeSolarSystemId
                = GetQuestCompleteSolarSystemId(quest);
            if (completeSolarSystemId == 0) {
                return null;
            }

            ConfigDataSolarSystemQuestPoolCountInfo
                solarSystemPoolInfo;
            if (!PlayerCtxClient.GetLBSolarSystemPoolInfo()
                .TryGetSolarSystemQuestPoolCountInfo(
                    completeSolarSystemId,
                    out solarSystemPoolInfo)) {
                return null;
            }

            return solarSystemPoolInfo;
        }

        /// <summary>
        /// Uses the pool count the accepted quest carries. Returns null when that count is 0 or
        /// less, or when the quest's completion solar system is 0.
        /// </summary>
        private ConfigDataSolarSystemQuestPoolCountInfo
            GetSolarSystemQuestPoolCountInfoForAcceptedQuest(
            LBProcessingQuestBase quest) {
            var currQuestPoolCount = quest.GetCurrQuestPoolCount();
            if (currQuestPoolCount <= 0) {
                return null;
            }

            var completeSolarSystemId = quest.GetCompleteSolarSystemId();
            if (completeSolarSystemId == 0) {
                return null;
            }

            return CommonLogicUtil.GetSolarSystemQuestPoolInfoByPoolCount(
                currQuestPoolCount,
                completeSolarSystemId);
        }

        /// <summary>
        /// Builds a description only when CheckDailyFreeQuestBurstReward is true for this config,
        /// and returns null otherwise. The three effect format strings (exp, currency, item) line
        /// up by index with the three effect values below.
        /// </summary>
        private VirtualBuffDesc GetVirtualBuffDescForDailyExtraRewardQuest(
            ConfigDataQuestInfo questInfo) {
            if (CheckDailyFreeQuestBurstReward(
                questInfo)) {
                var buffDesc = new VirtualBuffDesc() {
                    m_bufType = VirtualBufType.DailyExtraRewardQuest,
                };

                var buffTitleStrKey
                    = CommonLogicUtil.GetStringKeyInStringTableWithId(
                        StringTableId.StringTableId_DailyFreeQuestBurstReward);
                buffDesc.m_bufTitleText
                    = ConfigDataHelper.StringTableProvider
                    .GetStringInDefaultStringTable(buffTitleStrKey);

                var buffDetailDescStrKey
                    = CommonLogicUtil.GetStringKeyInStringTableWithId(
                        StringTableId.StringTableId_DailyFreeQuestDesc);
                buffDesc.m_bufDetailDesc
                    = ConfigDataHelper.StringTableProvider
                        .GetStringInDefaultStringTable(buffDetailDescStrKey);

                var buffEffectExpFmtStrKey
                    = CommonLogicUtil.GetStringKeyInStringTableWithId(
                        StringTableId.StringTableId_QuestExpRewardBonus);
                var buffEffectCurrencyFmtStrKey
                    = CommonLogicUtil.GetStringKeyInStringTableWithId(
                        StringTableId.StringTableId_QuestBindMoneyRewardBonus);
                var buffEffectItemFmtStrKey
                    = CommonLogicUtil.GetStringKeyInStringTableWithId(
                        StringTableId.StringTableId_QuestItemRewardBonus);

                // Order matters: format string i is paired with m_bufEffectValueList[i], so exp,
                // currency and item must be added in the same order to both lists.
                buffDesc.m_bufEffectFormatStrList.Add(
                    ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(
                        buffEffectExpFmtStrKey));
                buffDesc.m_bufEffectFormatStrList.Add(
                    ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(
                        buffEffectCurrencyFmtStrKey));
                buffDesc.m_bufEffectFormatStrList.Add(
                    ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(
                        buffEffectItemFmtStrKey));

                // The burst bonus values are whole percents turned into fractions; for example, an
                // exp bonus of 50 is shown as 0.5.
                buffDesc.m_bufEffectValueList.Add(
                    GetDailyFreeQuestBurstRewardForExp()
                    / 100.0f);
                buffDesc.m_bufEffectValueList.Add(
                    GetDailyFreeQuestBurstRewardForCurrency()
                    / 100.0f);
                buffDesc.m_bufEffectValueList.Add(
                    GetDailyFreeQuestBurstRewardForItemCount()
                    / 100.0f);
                buffDesc.m_bufIconPath =
                    "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_VirtualBuff_DailyExtraRewardQuest.png@Icon_VirtualBuff_DailyExtraRewardQuest";
                // The first parameter is GetDailyFreeQuestCompleteCount and the second
                // GetDailyFreeQuestBurstRewardCompleteCount, kept in that order.
                buffDesc.m_paramList.Add(
                    GetDailyFreeQuestCompleteCount());
                buffDesc.m_paramList.Add(
                    GetDailyFreeQuestBurstRewardCompleteCount());

                return buffDesc;
            }

            return null;
        }

        /// <summary>
        /// Builds the special quest description for an accepted quest from its reward bonus
        /// multiplier. A multiplier whose absolute value is 0.00001 or less is treated as zero and
        /// gives null. When present, the same multiplier is used for all three effects.
        /// </summary>
        private VirtualBuffDesc GetVirtualBuffDescForAcceptedSpecialQuest(
            LBProcessingQuestBase quest) {
            float rewardBonusMulti = quest.GetRewardBonusMulti();
            if (quest != null && Math.Abs(rewardBonusMulti) > 0.00001) {
                var buffDesc = new VirtualBuffDesc() {
                    m_bufType = VirtualBufType.SpecialQuest,
                };
                var buffTitleStrKey
                    = CommonLogicUtil.GetStringKeyInStringTableWithId(
                        StringTableId.StringTableId_SpecialQuestReward);
                buffDesc.m_bufTitleText
                    = ConfigDataHelper.StringTableProvider
                    .GetStringInDefaultStringTable(buffTitleStrKey);

                var buffDetailDescStrKey
                    = CommonLogicUtil.GetStringKeyInStringTableWithId(
                        StringTableId.StringTableId_SpecialQuestRewardDesc);
                buffDesc.m_bufDetailDesc
                    = ConfigDataHelper.StringTableProvider
                        .GetStringInDefaultStringTable(buffDetailDescStrKey);

                var buffEffectExpFmtStrKey
                    = CommonLogicUtil.GetStringKeyInStringTableWithId(
                        StringTableId.StringTableId_QuestExpRewardBonus);
                var buffEffectCurrencyFmtStrKey
                    = CommonLogicUtil.GetStringKeyInStringTableWithId(
                        StringTableId.StringTableId_QuestBindMoneyRewardBonus);
                var buffEffectItemFmtStrKey
                    = CommonLogicUtil.GetStringKeyInStringTableWithId(
                        StringTableId.StringTableId_QuestItemRewardBonus);

                buffDesc.m_bufEffectFormatStrList.Add(
                    ConfigDataHelper.StringTableProvider.
                        GetStringInDefaultStringTable(buffEffectExpFmtStrKey));
                buffDesc.m_bufEffectFormatStrList.Add(
                    ConfigDataHelper.StringTableProvider
                        .GetStringInDefaultStringTable(buffEffectCurrencyFmtStrKey));
                buffDesc.m_bufEffectFormatStrList.Add(
                    ConfigDataHelper.StringTableProvider
                        .GetStringInDefaultStringTable(buffEffectItemFmtStrKey));

                buffDesc.m_bufEffectValueList.Add(rewardBonusMulti);
                buffDesc.m_bufEffectValueList.Add(rewardBonusMulti);
                buffDesc.m_bufEffectValueList.Add(rewardBonusMulti);

                buffDesc.m_bufIconPath
                    = "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_VirtualBuff_SpecialQuest.png@Icon_VirtualBuff_SpecialQuest";
                // The parameter list is filled with the daily free quest counts, the same way as
                // in the daily extra reward description.
                buffDesc.m_paramList.Add(
                    GetDailyFreeQuestCompleteCount());
                buffDesc.m_paramList.Add(
                    GetDailyFreeQuestBurstRewardCompleteCount());
                
                return buffDesc;
            }

            return null;
        }

        /// <summary>
        /// Unaccepted counterpart. It returns null for a null config or when
        /// GetRewardBonusMultiForUnacceptQuest returns false. Otherwise it builds the same layout
        /// as the accepted version, using the multiplier from that call.
        /// </summary>
        private VirtualBuffDesc GetVirtualBuffDescForUnacceptSpecialQuest(
            ConfigDataQuestInfo questInfo) {
            if (questInfo == null) {
                return null;
            }
            
            float rewardBonusMulti = 0;
            if (!GetRewardBonusMultiForUnacceptQuest(
                questInfo,
                out rewardBonusMulti)) {
                return null;
            }
            
            var buffDesc = new VirtualBuffDesc() {
                m_bufType = VirtualBufType.SpecialQuest,
            };
            var buffTitleStrKey
                = CommonLogicUtil.GetStringKeyInStringTableWithId(
                    StringTableId.StringTableId_SpecialQuestReward);
            buffDesc.m_bufTitleText
                = ConfigDataHelper.StringTableProvider
                .GetStringInDefaultStringTable(buffTitleStrKey);

            var buffDetailDescStrKey
                = CommonLogicUtil.GetStringKeyInStringTableWithId(
                    StringTableId.StringTableId_SpecialQuestRewardDesc);
            buffDesc.m_bufDetailDesc
                = ConfigDataHelper.StringTableProvider
                    .GetStringInDefaultStringTable(buffDetailDescStrKey);

            var buffEffectExpFmtStrKey
                = CommonLogicUtil.GetStringKeyInStringTableWithId(
                    StringTableId.StringTableId_QuestExpRewardBonus);
            var buffEffectCurrencyFmtStrKey
                = CommonLogicUtil.GetStringKeyInStringTableWithId(
                    StringTableId.StringTableId_QuestBindMoneyRewardBonus);
            var buffEffectItemFmtStrKey
                = CommonLogicUtil.GetStringKeyInStringTableWithId(
                    StringTableId.StringTableId_QuestItemRewardBonus);

            buffDesc.m_bufEffectFormatStrList.Add(
                ConfigDataHelper.StringTableProvider.
                    GetStringInDefaultStringTable(buffEffectExpFmtStrKey));
            buffDesc.m_bufEffectFormatStrList.Add(
                ConfigDataHelper.StringTableProvider
                    .GetStringInDefaultStringTable(buffEffectCurrencyFmtStrKey));
            buffDesc.m_bufEffectFormatStrList.Add(
                ConfigDataHelper.StringTableProvider
                    .GetStringInDefaultStringTable(buffEffectItemFmtStrKey));

            // One shared multiplier fills all three effect slots, matching the three format
            // strings above.
            buffDesc.m_bufEffectValueList.Add(rewardBonusMulti);
            buffDesc.m_bufEffectValueList.Add(rewardBonusMulti);
            buffDesc.m_bufEffectValueList.Add(rewardBonusMulti);

            buffDesc.m_bufIconPath
                = "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_VirtualBuff_SpecialQuest.png@Icon_VirtualBuff_SpecialQuest";
            buffDesc.m_paramList.Add(
                GetDailyFreeQuestCompleteCount());
            buffDesc.m_paramList.Add(
                GetDailyFreeQuestBurstRewardCompleteCount());
            
            return buffDesc;
        }

        /// <summary>
        /// Turns pool count reductions into a description, or returns null when the info is null or
        /// both reductions are within 0.00001 of zero. Only non-zero effects are added, each as a
        /// format string and value pair, so the indexes stay aligned. With only a currency
        /// reduction, for example, index 0 is the currency entry. Values are negated reductions in
        /// fraction form, so ExpReduce 30 is shown as -0.3.
        /// </summary>
        private VirtualBuffDesc GetVirtualBuffDescForQuestPoolCount(
            ConfigDataSolarSystemQuestPoolCountInfo questPoolConfInfo) {
            if (questPoolConfInfo == null) {
                return null;
            }

            float expReduce = questPoolConfInfo.ExpReduce;
            float currencyReduce = questPoolConfInfo.CurrencyReduce;
            bool hasExpEffect
                = Math.Abs(expReduce) > 0.00001;
            bool hasCurrencyEffect
                = Math.Abs(currencyReduce) > 0.00001;

            if (hasExpEffect || hasCurrencyEffect) {
                // The title and detail text come from the pool config's own string keys, not from
                // the fixed string table ids used by the other descriptions.
                var buffDesc = new VirtualBuffDesc() {
                    m_bufType = VirtualBufType.QuestPoolCount,
                    m_bufTitleText = ConfigDataHelper.StringTableProvider
                        .GetStringInDefaultStringTable(
                            questPoolConfInfo.NameStrKey),
                    m_bufDetailDesc = ConfigDataHelper.StringTableProvider
                        .GetStringInDefaultStringTable(
                            questPoolConfInfo.DescStrKey),
                };

                if (hasExpEffect) {
                    var buffEffectExpFmtStrKey
                        = CommonLogicUtil.GetStringKeyInStringTableWithId(
                            StringTableId.StringTableId_QuestExpRewardBonus);
                    buffDesc.m_bufEffectFormatStrList.Add(
                        ConfigDataHelper.StringTableProvider
                            .GetStringInDefaultStringTable(
                                buffEffectExpFmtStrKey));
                    buffDesc.m_bufEffectValueList.Add(
                        -expReduce / 100.0f);
                }

                if (hasCurrencyEffect) {
                    var buffEffectCurrencyFmtStrKey
                        = CommonLogicUtil.GetStringKeyInStringTableWithId(
                            StringTableId.StringTableId_QuestBindMoneyRewardBonus);
                    buffDesc.m_bufEffectFormatStrList.Add(
                        ConfigDataHelper.StringTableProvider
                            .GetStringInDefaultStringTable(
                                buffEffectCurrencyFmtStrKey));
                    buffDesc.m_bufEffectValueList.Add(
                        -currencyReduce / 100.0f);
                }

                // The icon path is built from the fixed UI image folder and the pool config's
                // IconResString, instead of a full hard-coded path.
                buffDesc.m_bufIconPath
                    = CommonLogicUtil.GetIconSpriteResFullPath(
                        "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/",
                        questPoolConfInfo.IconResString);
                
                return buffDesc;
            }

            return null;
        }
    }
}

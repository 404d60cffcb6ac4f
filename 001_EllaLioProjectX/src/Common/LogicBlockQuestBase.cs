/*
 * Keeps the quest state for one player. It answers whether a quest is visible, acceptable or in
 * progress, and it works out and grants quest rewards. Initialize reads the quest data container's
 * environments and processing quests into two lists, so every other method needs Initialize to
 * have run first, because the context, container and station fields are only set there.
 * Environment open and close, and processing-quest removal, write to the container and then change
 * the matching list, which keeps the two in step. Reward methods add up bonus multipliers,
 * subtract solar-system quest-pool reductions and round. The protected Fire helpers raise the
 * public events for derived classes.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using System.Diagnostics;
using System;
using EllaLio.Utils;
using Debug = UnityEngine.Debug;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockQuestBase 
    {
        /// <summary>
        /// Only creates the two empty lists. Everything else is set by Initialize, so an instance
        /// is not usable until that call.
        /// </summary>
        public LogicBlockQuestBase()
        {
            m_processingQuestList = new List<LBProcessingQuestBase>();
            m_questEnvList = new List<LBQuestEnv>();
        }

        /// <summary>
        /// Stores the player context and the services taken from it, then rebuilds the environment
        /// and processing-quest lists from the quest data container. It always returns true.
        /// instanceIdAllocator may be null and is stored without being checked.
        /// </summary>
        public virtual bool Initialize(ILBPlayerContext lbPlayerCtx, Func<int> instanceIdAllocator = null)
        {
            m_lbPlayerCtx = lbPlayerCtx;
            m_questDC = lbPlayerCtx.GetQuestDC();
            m_lbStationCtx = m_lbPlayerCtx.GetLBStationContext();
            m_instanceIdAllocator = instanceIdAllocator;
            m_rand = lbPlayerCtx.GetRandom();

            // 先更新环境，再更新 quest
            foreach (QuestEnvirmentInfo questEnvInfo in m_questDC.GetQuestEnvList())
            {
                LBQuestEnv env = new LBQuestEnv(questEnvInfo);
                m_questEnvList.Add(env);
            }

            // 这里初始化 Quest 需要通过 Env 了，所以放在环境初始化之后
            foreach (QuestProcessingInfo processingQuestInfo in m_questDC.GetProcessingQuestList())
            {
                // GetQuestEnvByQuestId searches m_questEnvList, so this lookup only finds the
                // environment because the previous loop has already filled that list. Quests whose
                // config has no environment type get a null env.
                LBQuestEnv env = GetQuestEnvByQuestId(processingQuestInfo.m_questId);
                LBProcessingQuestBase quest = CreateProcessingQuest(processingQuestInfo, env);
                m_processingQuestList.Add(quest);
            }

            return true;
        }

        /// <summary>
        /// Factory hook that lets derived classes build a specialised processing-quest type.
        /// Initialize calls it once for each stored processing quest.
        /// </summary>
        protected virtual LBProcessingQuestBase CreateProcessingQuest(QuestProcessingInfo questInfo,
            LBQuestEnv env)
        {
            LBProcessingQuestBase quest = new LBProcessingQuestBase(questInfo, env, m_lbPlayerCtx);
            return quest;
        }

        /// <summary>
        /// Returns 0 both when the quest config is missing and when its environment type is 0 or
        /// not currently open. Callers cannot tell those cases apart from the result.
        /// </summary>
        public int GetQuestEnvInstanceIdByQuestId(int questId)
        {
            LBQuestEnv questEnv = GetQuestEnvByQuestId(questId);
            if (questEnv == null)
            {
                return 0;
            }

            return questEnv.GetEnvInstanceId();
        }

        /// <summary>
        /// Resolves quest id to config, then to environment type, then to the open environment. It
        /// returns null when the config is missing, when EnvTypeId is 0 (meaning the quest has no
        /// environment), or when no environment of that type is open.
        /// </summary>
        public LBQuestEnv GetQuestEnvByQuestId(int questId)
        {
            ConfigDataQuestInfo questConfig = GetQuestConfigData(questId);
            if (questConfig == null || questConfig.EnvTypeId == 0)
            {
                return null;
            }

            return GetQuestEnv(questConfig.EnvTypeId);
        }

        /// <summary>
        /// Linear search that returns the first environment with the given type id, or null.
        /// QuestEnvOpen refuses duplicate types, so at most one match is expected.
        /// </summary>
        protected LBQuestEnv GetQuestEnv(int envTypeId)
        {
            foreach (LBQuestEnv env in m_questEnvList)
            {
                if (env.GetTypeId() == envTypeId)
                {
                    return env;
                }
            }

            return null;
        }

        #region Quest Environment

        /// <summary>
        /// Opens an environment only if none of the same type is open. A duplicate gives errCode
        /// -1108 and false, with neither the container nor the list touched. On success the
        /// container is written first, then the in-memory env is added, and errCode becomes 0.
        /// </summary>
        protected virtual bool QuestEnvOpen(QuestEnvirmentInfo envInfo, out LBQuestEnv env, out int errCode)
        {
            env = null;
            errCode = int.MinValue;

            if (GetQuestEnv(envInfo.m_envTypeId) != null)
            {
                errCode = -1108;
                return false;
            }

            m_questDC.QuestEnvAdd(envInfo);
            env = new LBQuestEnv(envInfo);
            m_questEnvList.Add(env);

            errCode = 0;
            return true;
        }

        /// <summary>
        /// Always asks the container to remove the type, even when no matching env is in the list.
        /// </summary>
        public virtual void QuestEnvClose(int envTypeId)
        {
            m_questDC.QuestEnvRemove(envTypeId);
            foreach (LBQuestEnv env in m_questEnvList)
            {
                if (env.GetTypeId() == envTypeId)
                {
                    // The break right after Remove is required. Carrying on with the foreach after
                    // changing the list would make the enumerator throw InvalidOperationException.
                    m_questEnvList.Remove(env);
                    break;
                }
            }
        }

        #endregion

        #region Quest Wait-For-Accept List

        public List<QuestWaitForAcceptInfo> GetQuestWaitForAcceptList()
        {
            return m_questDC.GetQuestWaitForAcceptList();
        }

        /// <summary>
        /// All three fields must match. The level and solar-system arguments default to 0, so a
        /// plain call with only questId only matches entries stored with level 0 and solar system
        /// 0.
        /// </summary>
        public bool IsQuestInWaitForAcceptList(int questId, int replacedQuestLevel = 0,
            int replacedSolarSystemId = 0)
        {
            foreach (QuestWaitForAcceptInfo questInfo in GetQuestWaitForAcceptList())
            {
                if (questInfo.m_questId == questId && questInfo.m_level == replacedQuestLevel &&
                    questInfo.m_sceneSolarSystemId == replacedSolarSystemId)
                {
                    return true;
                }
            }

            return false;
        }

        public event System.Action<int, int, int, int, bool, LBQuestEnv> EventOnQuestWaitForAcceptListAdd;

        /// <summary>
        /// Only writes the entry to the container. EventOnQuestWaitForAcceptListAdd is raised
        /// separately, through FireEventOnQuestWaitForAcceptListAdd.
        /// </summary>
        public virtual void QuestWaitForAcceptListAdd(int questId, int questFactionId = 0,
            bool fromQuestCancel = false, int questLevel = 0, int questSolarSystemId = 0)
        {
            m_questDC.QuestWaitForAcceptListAdd(questId, questFactionId, fromQuestCancel,
                questLevel, questSolarSystemId);
        }

        public event System.Action<int> EventOnQuestWaitForAcceptListRemove;

        /// <summary>
        /// Removes from the container first and then notifies listeners, so handlers already see
        /// the updated wait list.
        /// </summary>
        public virtual void QuestWaitForAcceptListRemove(int questId)
        {
            m_questDC.QuestWaitForAcceptListRemove(questId);
            if (EventOnQuestWaitForAcceptListRemove != null)
            {
                EventOnQuestWaitForAcceptListRemove(questId);
            }
        }

        #endregion

        #region Quest Processing List

        /// <summary>
        /// Returns the live internal list, not a copy. Adding or removing through the result
        /// changes this object's state directly.
        /// </summary>
        public List<LBProcessingQuestBase> GetProcessingQuestList()
        {
            return m_processingQuestList;
        }

        public LBProcessingQuestBase GetProcessingQuestByInstanceId(int questInstanceId)
        {
            foreach (LBProcessingQuestBase questItem in m_processingQuestList)
            {
                if (questItem.GetInstanceId() == questInstanceId)
                {
                    return questItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Several instances of the same config id can be processing at once. This returns only the
        /// first in list order, or null.
        /// </summary>
        public LBProcessingQuestBase GetFirstProcessingQuestByConfigId(int questConfigId)
        {
            foreach (LBProcessingQuestBase questItem in m_processingQuestList)
            {
                if (questItem.GetQuestId() == questConfigId)
                {
                    return questItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Always assigns a new list, even when nothing matches, so the out value is never null. It
        /// is empty when no processing quest has that config id.
        /// </summary>
        public void GetProcessingQuestListByConfigId(int questConfigId,
            out List<LBProcessingQuestBase> questList)
        {
            questList = new List<LBProcessingQuestBase>();

            foreach (LBProcessingQuestBase questItem in m_processingQuestList)
            {
                if (questItem.GetQuestId() == questConfigId)
                {
                    questList.Add(questItem);
                }
            }
        }

        /// <summary>
        /// Returns the first processing quest flagged as a chapter goal, or null. If more than one
        /// is flagged, only the earliest in the list is seen.
        /// </summary>
        public LBProcessingQuestBase GetCurrChapterGoalQuest()
        {
            foreach (LBProcessingQuestBase questItem in m_processingQuestList)
            {
                if (questItem.IsChapterGoalQuest())
                {
                    return questItem;
                }
            }

            return null;
        }

        public LBProcessingQuestBase GetCurrStoryQuest()
        {
            foreach (LBProcessingQuestBase questItem in m_processingQuestList)
            {
                if (questItem.IsStoryQuest())
                {
                    return questItem;
                }
            }

            return null;
        }

        /// <summary>
        /// A quest that has met its conditions and waits for complete confirmation still sits in
        /// the processing list, but it counts as not in progress here.
        /// </summary>
        public bool IsQuestInProcessingByInstanceId(int questInstanceId)
        {
            LBProcessingQuestBase questInfo = GetProcessingQuestByInstanceId(questInstanceId);
            if (questInfo == null)
            {
                return false;
            }

            return !questInfo.IsCompleteWaitConfirm();
        }

        /// <summary>
        /// Looks only at the first instance with this config id. A later instance in a different
        /// state is not taken into account.
        /// </summary>
        public bool IsQuestInProcessingByConfigId(int questConfigId)
        {
            LBProcessingQuestBase questInfo = GetFirstProcessingQuestByConfigId(questConfigId);
            if (questInfo == null)
            {
                return false;
            }

            return !questInfo.IsCompleteWaitConfirm();
        }

        /// <summary>
        /// This is the reverse of IsQuestInProcessingByConfigId for an existing quest. It is true
        /// only when the first matching instance is waiting for complete confirmation.
        /// </summary>
        public bool IsQuestWaitForComplete(int questId)
        {
            LBProcessingQuestBase questInfo = GetFirstProcessingQuestByConfigId(questId);
            if (questInfo == null)
            {
                return false;
            }

            return questInfo.IsCompleteWaitConfirm();
        }

        public bool IsQuestCompleted(int questId)
        {
            return m_questDC.IsQuestCompleted(questId);
        }

        /// <summary>
        /// True for any processing instance that is not a chapter goal, chapter sub-item or
        /// battle-pass quest. It is false when the instance id is not found.
        /// </summary>
        public bool IsQuestAutoComfirmComplete(int questInstanceId)
        {
            LBProcessingQuestBase quest = GetProcessingQuestByInstanceId(questInstanceId);
            return quest != null && !quest.IsChapterGoalQuest() && !quest.IsChapterSubItemQuest() &&
                   !quest.IsBattlePassQuest();
        }

        /// <summary>
        /// Quests whose complete condition names no NPC (null) are skipped. The comparison uses
        /// NpcDNId.EqualsForQuest, not ordinary equality.
        /// </summary>
        public bool HasQuest2CompleteWithNpc(NpcDNId m_npcDNId)
        {
            foreach (LBProcessingQuestBase questItem in m_processingQuestList)
            {
                NpcDNId completeCondnpc = questItem.GetCompleteCondNpcDNId();
                if (completeCondnpc != null && NpcDNId.EqualsForQuest(completeCondnpc, m_npcDNId))
                {
                    return true;
                }
            }

            return false;
        }

        public event System.Action<LBProcessingQuestBase> EventOnQuestAccept;

        public event System.Action<LBProcessingQuestBase> EventOnQuestCompleteWait;

        public event System.Action<LBProcessingQuestBase> EventOnQuestComplete;

        public event System.Action<LBProcessingQuestBase, int, int> EventOnQuestCompleteCondParamUpdate;

        public event System.Action<LBProcessingQuestBase> EventOnQuestCancel;

        public event System.Action<QuestPostEventType, int, int> EventOnPostQuestEvent;

        /// <summary>
        /// Runs the quest's own post-complete step first. For free-signal quests it then adds one
        /// to the daily counter by reading it and writing back the value plus one. That counter
        /// decides whether later free quests get the burst bonus in CheckDailyFreeQuestBurstReward.
        /// </summary>
        public virtual void PostQuestComplete(LBProcessingQuestBase quest)
        {
            quest.PostQuestComplete();
            if (quest.IsFreeSignalQuest())
            {
                var freeQuestCompleteCount = GetDailyFreeQuestCompleteCount();
                m_questDC.UpdateDailyFreeQuestCompleteCount(freeQuestCompleteCount + 1);
            }
        }

        /// <summary>
        /// Drops the quest from both the container and the in-memory list. It raises no events and
        /// grants no rewards.
        /// </summary>
        public void RemoveProcessingQuestDirectly(LBProcessingQuestBase questInfo)
        {
            m_questDC.ProcessingQuestRemove(questInfo.GetInstanceId());
            m_processingQuestList.Remove(questInfo);
        }

        /// <summary>
        /// Setting the count back to 0 makes the next free-signal quests eligible for the burst
        /// bonus again, until the count reaches the configured threshold.
        /// </summary>
        public void OnDailyRefresh()
        {
            m_questDC.UpdateDailyFreeQuestCompleteCount(0);
        }

        #endregion

        #region Quest-Logic

        /// <summary>
        /// P1 is the store item type, P2 the config id and P3 the required count. The ship store
        /// and the main store are checked one at a time and their counts are never added together.
        /// For example, with P3=5, having 3 in the ship and 3 in the main store gives false.
        /// </summary>
        protected bool IsQuestCondCommitItemCountEnough(QuestCompleteCondInfo condInfo)
        {
            LogicBlockCharacterBase lbCharacter = m_lbPlayerCtx.GetLBCharacter();
            var currShip = lbCharacter.GetCurrShip();
            // With no current ship the ship store is skipped, and only the main store is checked.
            var currShipItemStore = currShip == null ? null : currShip.GetLBShipItemStore();
            if (currShipItemStore != null)
            {
                var storeItemCountInShipStore = currShipItemStore.GetShipStoreItemCountByConfigId((EllaLio.ConfigData.StoreItemType)condInfo.P1, condInfo.P2);
                if (storeItemCountInShipStore >= condInfo.P3)
                {
                    return true;
                }
            }

            var storeItemCountInMshStore = m_lbPlayerCtx.GetLBItemStore().GetMSStoreItemCountById((EllaLio.ConfigData.StoreItemType)condInfo.P1, condInfo.P2);
            if (storeItemCountInMshStore >= condInfo.P3)
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Already-completed quests are never visible. Otherwise every visible condition must pass,
        /// and an empty list counts as visible.
        /// </summary>
        public bool IsQuestVisiableForAccept(int questId)
        {
            if (IsQuestCompleted(questId))
            {
                return false;
            }

            ConfigDataQuestInfo questConfig = GetQuestConfigData(questId);
            foreach (QuestAcceptCondInfo condInfo in questConfig.VisibleCondList)
            {
                if (!CheckSingleAcceptCond(condInfo))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A quest that needs an environment which is not open is rejected before the NPC check.
        /// The accept NPC is resolved through the environment when the config uses the index form.
        /// Only after the NPC matches are the general visibility rules applied.
        /// </summary>
        public virtual bool IsQuestVisiableForAcceptWithNpc(int questId, NpcDNId npcDNId)
        {
            ConfigDataQuestInfo questConfig = GetQuestConfigData(questId);
            LBQuestEnv env = GetQuestEnvByQuestId(questId);
            if (questConfig == null || questConfig.EnvTypeId != 0 && env == null)
            {
                return false;
            }

            NpcDNId realAcceptNpc = (GetRealNpcDNIdWithEnv(questConfig.AcceptNpcNDIdSolarSystemId,
                questConfig.AcceptNpcNDIdSpaceStationId, questConfig.AcceptNpcNDIdNpcId,
                questConfig.EnvTypeId));
            if (!NpcDNId.EqualsForQuest(realAcceptNpc, npcDNId))
            {
                return false;
            }

            return IsQuestVisiableForAccept(questId);
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure sets errCode. Completed gives -1117.
        /// Already processing, when repeats are checked, gives -1118. The quest being offered
        /// neither by NPC dialog nor by the wait list gives -1119. A failed accept condition gives
        /// -1110. If all checks pass, errCode is 0.
        /// </summary>
        public bool IsQuestAcceptable(int questId, out int errCode, bool checkQuestSrc = true,
            bool checkQuestAcceptCnd = true, bool checkRepeatQuestId = true, int replacedQuestLevel = 0,
            int replacedSolarSystemId = 0)
        {
            errCode = int.MinValue;

            if (IsQuestCompleted(questId))
            {
                errCode = -1117;
                return false;
            }

            if (checkRepeatQuestId && IsQuestInProcessingByConfigId(questId))
            {
                errCode = -1118;
                return false;
            }

            // The source check passes if either route offers the quest. The wait-list lookup uses
            // the replaced level and solar system, so a wait-list entry with a different level
            // does not count.
            if (checkQuestSrc && !m_lbStationCtx.IsQuestAcceptableByNpcDialog(questId) &&
                !IsQuestInWaitForAcceptList(questId, replacedQuestLevel, replacedSolarSystemId))
            {
                errCode = -1119;
                return false;
            }

            if (checkQuestAcceptCnd)
            {
                var questConfig = GetQuestConfigData(questId);
                foreach (QuestAcceptCondInfo condInfo in questConfig.AcceptCondList)
                {
                    if (!CheckSingleAcceptCond(condInfo))
                    {
                        errCode = -1110;
                        return false;
                    }
                }
            }

            errCode = 0;
            return true;
        }

        public bool IsQuestRetryableOnFail(int questConfigId)
        {
            ConfigDataQuestInfo questConfig = GetQuestConfigData(questConfigId);
            if (questConfig == null)
            {
                return false;
            }

            // Uses the static flag check on the config, so it works for quests that are not
            // processing. A missing config gives false.
            return LBProcessingQuestBase.CheckQuestFlag(questConfig, QuestFlag.QuestFlag_RetryOnFail);
        }

        /// <summary>
        /// Here the environment check only applies when the accept NPC uses the index form (solar
        /// system -1). Other quests go on even when their environment is not open.
        /// </summary>
        public bool IsQuestAcceptableWithNpc(int questId, NpcDNId npcDNId)
        {
            ConfigDataQuestInfo questConfig = GetQuestConfigData(questId);
            LBQuestEnv env = GetQuestEnvByQuestId(questId);
            if (questConfig == null || (questConfig.AcceptNpcNDIdSolarSystemId == -1 && env == null))
            {
                return false;
            }

            NpcDNId realAcceptNpc = (GetRealNpcDNIdWithEnv(questConfig.AcceptNpcNDIdSolarSystemId,
                questConfig.AcceptNpcNDIdSpaceStationId, questConfig.AcceptNpcNDIdNpcId,
                questConfig.EnvTypeId));
            if (!NpcDNId.EqualsForQuest(realAcceptNpc, npcDNId))
            {
                return false;
            }

            int errCode = 0;
            // checkQuestSrc is false because the caller has already shown that the player is
            // talking to the right accept NPC. Repeat and accept-condition checks still run, and
            // the error code is thrown away.
            return IsQuestAcceptable(questId, out errCode, false);
        }

        /// <summary>
        /// Tests one accept condition against the player's current state. Any condition type not
        /// listed below, including new enum values, returns false.
        /// </summary>
        public bool CheckSingleAcceptCond(QuestAcceptCondInfo cond)
        {
            switch (cond.CondType)
            {
                case QuestAcceptCondType.QuestAcceptCondType_Level:
                {
                    if (m_lbPlayerCtx.GetLBCharacter().GetLevel() >= cond.P1)
                    {
                        return true;
                    }

                    break;
                }
                case QuestAcceptCondType.QuestAcceptCondType_PreQuest:
                {
                    if (IsQuestCompleted(cond.P1))
                    {
                        return true;
                    }

                    break;
                }
                case QuestAcceptCondType.QuestAcceptCondType_FactionCredit:
                {
                    if (m_lbPlayerCtx.GetLBCharacterFaction().GetCreditByFactionId(cond.P1) >=
                        cond.P2)
                    {
                        return true;
                    }

                    break;
                }
                // Passes when the server hour is in [P1, P2). For example, P1=8 and P2=20 passes
                // from 08:00 up to 19:59 and fails at 20:00.
                case QuestAcceptCondType.QuestAcceptCondType_TimePeriodInDay:
                {
                    var timeNow = m_lbPlayerCtx.GetCurrServerTime();
                    if (timeNow.Hour >= cond.P1 && timeNow.Hour < cond.P2)
                    {
                        return true;
                    }

                    break;
                }
                // P1 and P2 are written with a "20" prefix in front and parsed as yyyyMMddHHmm,
                // and the window is [begin, end). A failed parse is ignored and leaves that bound
                // at DateTime.MinValue. A failed end bound therefore makes the check always false.
                case QuestAcceptCondType.QuestAcceptCondType_Time:
                {
                    var timeNow = m_lbPlayerCtx.GetCurrServerTime();
                    DateTime.TryParseExact($"20{cond.P1}", "yyyyMMddHHmm", null, System.Globalization.DateTimeStyles.None,
                        out var beginTime);
                    DateTime.TryParseExact($"20{cond.P2}", "yyyyMMddHHmm", null, System.Globalization.DateTimeStyles.None,
                        out var endTime);
                    if (timeNow >= beginTime && timeNow < endTime)
                    {
                        return true;
                    }
                    break;
                }
                // Passes if any one licence has type P1, rank P2 and a level of at least P3. The
                // three fields are not combined across different licences.
                case QuestAcceptCondType.QuestAcceptCondType_DrivingLicense:
                {
                    var drivingLicenseList =
                        m_lbPlayerCtx.GetLBDrivingLicense().GetDrivingLicenseList();
                    foreach (var lbdl in drivingLicenseList)
                    {
                        var dlConfig = lbdl.GetDrivingLicenseConf();
                        if ((int) dlConfig.Type == cond.P1 && (int) dlConfig.Rank == cond.P2 &&
                            lbdl.GetLevel() >= cond.P3)
                        {
                            return true;
                        }
                    }

                    break;
                }
                case EllaLio.ConfigData.QuestAcceptCondType.QuestAcceptCondType_FactionCreditLevel:
                    {
                        if ((int)m_lbPlayerCtx.GetLBCharacterFaction().GetCreditLevelByFactionId(cond.P1) >=
                            cond.P2)
                        {
                            return true;
                        }

                        break;
                    }
                default:
                    break;
            }

            return false;
        }


        public ConfigDataQuestInfo GetQuestConfigData(int questId)
        {
            return ConfigDataLoader.GetConfigDataQuestInfo(questId);
        }

        /// <summary>
        /// A solar-system id of -1 means the NPC id is an index into the open environment's NPCs.
        /// If that environment is not open the result is null. Any other value is used to build a
        /// fixed NpcDNId directly.
        /// </summary>
        public NpcDNId GetRealNpcDNIdWithEnv(int srcNpcDNIdSolarSystemId, int srcNpcDNIdSpaceStationId,
            int srcNpcDNIdNpcId, int envTypeId)
        {
            NpcDNId realNpcDNId = null;
            if (srcNpcDNIdSolarSystemId == -1)
            {
                LBQuestEnv env = GetQuestEnv(envTypeId);
                if (env != null)
                {
                    realNpcDNId = env.GetNpcByIndex(srcNpcDNIdNpcId);
                }
            }
            else
            {
                realNpcDNId = new NpcDNId(srcNpcDNIdSolarSystemId, srcNpcDNIdSpaceStationId, srcNpcDNIdNpcId, false);
            }

            return realNpcDNId;
        }

        /// <summary>
        /// When the flag is set, the scene solar-system id is treated as an index into the
        /// environment. If the environment is not open, the raw index value is returned unchanged.
        /// </summary>
        public int GetRealScneSolarSystemIdWithEvn(int questSceneSolarSystemId,
            bool takeQuestSceneSolarSystemIdAsEnvIndex, int envTypeId)
        {
            if (takeQuestSceneSolarSystemIdAsEnvIndex)
            {
                LBQuestEnv env = GetQuestEnv(envTypeId);
                if (env != null)
                {
                    return env.GetSolarSystemByIndex(questSceneSolarSystemId);
                }

                return questSceneSolarSystemId;
            }
            else
            {
                return questSceneSolarSystemId;
            }
        }
        
        /// <summary>
        /// Only free-signal quests qualify. The burst applies while today's completed count is
        /// below the threshold. For example, a threshold of 3 gives the bonus at counts 0, 1 and 2
        /// and not at 3.
        /// </summary>
        public bool CheckDailyFreeQuestBurstReward(ConfigDataQuestInfo questConf)
        {
            if (!LBProcessingQuestBase.IsFreeSignalQuest(questConf))
            {
                return false;
            }

            var completeCount = GetDailyFreeQuestCompleteCount();
            var burstRewardQuestCompleteCount = GetDailyFreeQuestBurstRewardCompleteCount();
            if (completeCount < burstRewardQuestCompleteCount)
            {
                return true;
            }

            return false;
        }

        public int GetDailyFreeQuestCompleteCount()
        {
            return m_questDC.GetDailyFreeQuestCompleteCount();
        }

        /// <summary>
        /// Reads the completion threshold from the configurable-constant table. The three methods
        /// below read the exp, currency and item bonus rates from the same table.
        /// </summary>
        public int GetDailyFreeQuestBurstRewardCompleteCount()
        {
            return ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.ConfigableConstId_DailyFreeQuestBurstRewardCompleteCount).Value;
        }

        public float GetDailyFreeQuestBurstRewardForExp()
        {
            return ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.NoteSignalExpAdd).Value;
        }

        public float GetDailyFreeQuestBurstRewardForCurrency()
        {
            return ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.NoteSignalMoneyAdd).Value;
        }

        public float GetDailyFreeQuestBurstRewardForItemCount()
        {
            return ConfigDataLoader.GetConfigDataConfigableConst(ConfigableConstId.NoteSignalItemAdd).Value;
        }

        /// <summary>
        /// Works out the final exp, then lets the character add it. Story and branch-story quests
        /// pass accumulateAdd as true. The returned value is whatever OnAddExp reports, which may
        /// differ from the computed amount.
        /// </summary>
        protected uint BalanceQuestRewardExp(LBProcessingQuestBase quest, int confAddExp)
        {
            uint realAddExp = GetRealAddExp(quest, confAddExp);
            LogicBlockCharacterBase lbCharacter = m_lbPlayerCtx.GetLBCharacter();
            bool accumulateAdd = (quest.GetConfInfo().QuestType == QuestType.QuestType_Story)
                                 || (quest.GetConfInfo().QuestType == QuestType.QuestType_BranchStory);

            return lbCharacter.OnAddExp(realAddExp, PlayerExpAddSrcType.Quest, accumulateAdd);
        }

        protected virtual int BalanceQuestRewardBattlePassExp(LBProcessingQuestBase quest, int confAddExp)
        {
            return m_lbPlayerCtx.GetLBBattlePass().OnQuestCompleteAndBalanceReward(quest, confAddExp);
        }
        
        /// <summary>
        /// Adds the quest's own reward bonus and its guild bonus, then finds the pool-count
        /// reduction for the solar system where the quest is completed. The rounding is done by the
        /// overload below.
        /// </summary>
        public uint GetRealAddExp(LBProcessingQuestBase quest, int confAddExp)
        {
            float bonusMulti = quest.GetRewardBonusMulti();
            bonusMulti += quest.GetGuildRewardBonusMulti();
            float expReduce = GetExpReduceForSolarSystemQuestPoolCount(quest.GetCurrQuestPoolCount(),
                quest.GetCompleteSolarSystemId());
            return GetRealAddExp(quest.GetConfInfo(), confAddExp, bonusMulti, expReduce);
        }
        
        /// <summary>
        /// The burst rate is a percentage, so a configured 50 adds 0.5. For example, confAddExp=10,
        /// bonusMulti=0.5 and expReduce=0.25 give 10*1.25=12.5, rounded up to 13. The factor is
        /// clamped at 0, so a reduction larger than 1 plus the bonuses gives 0 and never a negative
        /// value.
        /// </summary>
        public uint GetRealAddExp(ConfigDataQuestInfo questInfo, int confAddExp,
            float bonusMulti, float expReduce)
        {
            if (CheckDailyFreeQuestBurstReward(questInfo))
            {
                var bonusRate = GetDailyFreeQuestBurstRewardForExp();
                bonusMulti += bonusRate / 100;
            }

            return (uint) Math.Ceiling(confAddExp * Math.Max(1.0f + bonusMulti - expReduce, 0.0f));
        }

        /// <summary>
        /// No reduction is applied for a negative pool count or a solar-system id of 0. Otherwise
        /// the configured ExpReduce percentage is turned into a fraction, so 20 becomes 0.2, and a
        /// missing pool entry also gives 0.
        /// </summary>
        public static float GetExpReduceForSolarSystemQuestPoolCount(int questPoolCount, int solarSystemId)
        {
            if (questPoolCount<0)
            {
                return 0;
            }

            if (solarSystemId == 0)
            {
                return 0;
            }

            ConfigDataSolarSystemQuestPoolCountInfo poolInfo = 
                CommonLogicUtil.GetSolarSystemQuestPoolInfoByPoolCount(questPoolCount, solarSystemId);
            return poolInfo == null ? 0 : poolInfo.ExpReduce/100f;
        }


        /// <summary>
        /// Computes the amount, applies it to the character with the quest money-change type, and
        /// returns the amount it computed.
        /// </summary>
        protected int BalanceQuestRewardCurrency(LBProcessingQuestBase quest, CurrencyType type, int confCount)
        {
            int realAddCount = GetRealAddCurrencyCount(quest, type, confCount);
            LogicBlockCharacterBase lbCharacter = m_lbPlayerCtx.GetLBCharacter();
            lbCharacter.ModifyCurrency(type, realAddCount, OperatieLogMoneyChangeType.Quest, null);

            return realAddCount;
        }

        /// <summary>
        /// On top of the reward and guild bonuses, this adds a faction factor. That factor is
        /// non-zero only for faction quests that pay in a faction-credit currency.
        /// </summary>
        public int GetRealAddCurrencyCount(LBProcessingQuestBase quest, CurrencyType type, int confCount)
        {
            float bonusMulti = quest.GetRewardBonusMulti();
            bonusMulti += quest.GetGuildRewardBonusMulti();
            bonusMulti += GetFactionCreditCurrencyFactor(quest.GetConfInfo(), type, m_lbPlayerCtx);
            float currencyReduce = GetCurrencyReduceForSolarSystemQuestPoolCount(quest.GetCurrQuestPoolCount(),
                quest.GetCompleteSolarSystemId());
            int realAddCount = GetRealAddCurrencyCount(quest.GetConfInfo(), type, confCount,
                bonusMulti, currencyReduce);
            return realAddCount;
        }
        
        /// <summary>
        /// Same shape as the exp formula, using the currency burst rate. For example, confCount=10,
        /// bonusMulti=0.5 and currencyReduce=0 give 15. A clamped factor of 0 gives 0.
        /// </summary>
        public int GetRealAddCurrencyCount(ConfigDataQuestInfo questInfo, CurrencyType type, int confCount,
            float bonusMulti, float currencyReduce)
        {
            if (CheckDailyFreeQuestBurstReward(questInfo))
            {
                var bonusRate = GetDailyFreeQuestBurstRewardForCurrency();
                bonusMulti += bonusRate / 100;
            }

            return (int) Math.Ceiling(confCount * Math.Max(1.0f + bonusMulti - currencyReduce, 0.0f));
        }

        /// <summary>
        /// Same rules as the exp reduction, but reads CurrencyReduce. Negative pool counts, solar
        /// system 0 and missing pool entries all give 0.
        /// </summary>
        public static float GetCurrencyReduceForSolarSystemQuestPoolCount(int questPoolCount, int solarSystemId)
        {
            if (questPoolCount < 0)
            {
                return 0;
            }

            if (solarSystemId == 0)
            {
                return 0;
            }

            ConfigDataSolarSystemQuestPoolCountInfo poolInfo =
                CommonLogicUtil.GetSolarSystemQuestPoolInfoByPoolCount(questPoolCount, solarSystemId);
            return poolInfo == null ? 0 : poolInfo.CurrencyReduce / 100f;
        }

        /// <summary>
        /// Returns 0 unless the quest type is Faction and the currency is a faction-credit
        /// currency. The factor is read for the quest's default faction id.
        /// </summary>
        public static float GetFactionCreditCurrencyFactor(ConfigDataQuestInfo questConf, CurrencyType type, ILBPlayerContext lbPlayerContext)
        {
            if ((questConf.QuestType == QuestType.QuestType_Faction) &&
                lbPlayerContext.GetLBCharacterFaction().IsFactionCreditCurrency(type))
            {
                return lbPlayerContext.GetLBCharacterFaction().GetFactionCreditCurrencyFactor(
                    questConf.DefaultFactionId);
            }

            return 0f;
        }

        /// <summary>
        /// The exp is the player level times the coefficient, so level 20 with a coefficient of 5
        /// gives 100. It is always added with accumulateAdd set to true.
        /// </summary>
        protected uint BalanceQuestRewardPlayerLevelExp(int coefficient)
        {
            LogicBlockCharacterBase lbCharacter = m_lbPlayerCtx.GetLBCharacter();
            uint realAddExp = (uint) (lbCharacter.GetLevel() * coefficient);

            return lbCharacter.OnAddExp(realAddExp, PlayerExpAddSrcType.Quest, true);
        }

        /// <summary>
        /// Grants nothing and returns 0 when the quest has no faction (id 0) or the faction config
        /// is missing. Faction-type quests first scale the value by the player's credit factor for
        /// that faction. The direct credit change is skipped for static-credit factions, but the
        /// change based on relative info always runs.
        /// </summary>
        protected int BalanceQuestRewardFactionCredit(LBProcessingQuestBase quest, float addValue)
        {
            LogicBlockCharacterFactionBase lbFaction =
                m_lbPlayerCtx.GetLBCharacterFaction();
            int questFactionId = quest.GetQuestFactionId();
            if (questFactionId != 0)
            {
                var factionConfig = ConfigDataLoader.GetConfigDataFactionInfo(questFactionId);
                if (factionConfig == null)
                {
                    return 0;
                }

                if (quest.GetConfInfo().QuestType == QuestType.QuestType_Faction)
                {
                    addValue = GetRealAddFactionCredit(addValue, lbFaction.GetFactionCreditFactor(questFactionId));
                }

                if (!factionConfig.FactionCreditStatic)
                {
                    lbFaction.ModifyFactionCredit(questFactionId, addValue);
                }

                lbFaction.ModifyFactionCreditByRelativeInfo(addValue, questFactionId);

                // The cast to int drops the fraction, so an applied 12.7 is reported as 12.
                return (int) addValue;
            }

            return 0;
        }
        
        /// <summary>
        /// Rounds up after scaling, with the factor clamped at 0. For example, confCount=10 and
        /// bonusMulti=0.25 give 12.5, rounded up to 13.
        /// </summary>
        public static float GetRealAddFactionCredit(float confCount, float bonusMulti)
        {
            return (float) System.Math.Ceiling(confCount * System.Math.Max(1.0f + bonusMulti, 0.0f));
        }

        protected ItemInfo CreateQuestRewardItemInfo(LBProcessingQuestBase quest, StoreItemType type,
            int configId, int confCount,
            bool isBind)
        {
            int realCount = GetRealRewardItemCount(quest, confCount);

            return new ItemInfo()
            {
                m_type = type,
                m_configId = configId,
                m_count = realCount,
                m_isBind = isBind
            };
        }

        /// <summary>
        /// Only the quest's own reward bonus is used here. Guild bonus, burst bonus and pool
        /// reductions do not affect item counts.
        /// </summary>
        public int GetRealRewardItemCount(LBProcessingQuestBase quest, int confCount)
        {
            float bonusMulti = quest.GetRewardBonusMulti();
            return GetRealRewardItemCount(quest.GetConfInfo(), confCount, bonusMulti);
        }

        /// <summary>
        /// Truncates where exp and currency round up. For example, confCount=3 and bonusMulti=0.5
        /// give 4.5, which becomes 4.
        /// </summary>
        public int GetRealRewardItemCount(ConfigDataQuestInfo quest, int confCount,
            float bonusMulti)
        {
            return (int) (confCount * (1.0f + bonusMulti));
        }

        /// <summary>
        /// Probe types outside 1 to ScanProbeType.Max are ignored. A probe that is already full
        /// gets nothing, and otherwise the full count is added directly.
        /// </summary>
        protected void BalanceQuestRewardScanProbe(int probeType, int count)
        {
            if (probeType <= 0 || probeType > (int) ScanProbeType.Max)
            {
                return;
            }

            LBScanProbe probe = m_lbPlayerCtx.GetLBSignal().GetScanProbeByType((ScanProbeType) probeType);
            if (!probe.IsFull())
            {
                probe.IncreaseScanProbeCountDirectly(count);
            }
        }

        /// <summary>
        /// Used for quests not yet accepted. The bonus comes from the matching manual-quest
        /// emergency signal. It returns false when there is no such signal or when the bonus is
        /// effectively zero (absolute value at most 1e-05).
        /// </summary>
        public bool GetRewardBonusMultiForUnacceptQuest(ConfigDataQuestInfo questInfo, out float rewardBonusMulti)
        {
            rewardBonusMulti = 0.0f;
            LBSignalManualQuest lbSignalMannualQuest =
                m_lbPlayerCtx.GetLBSignal().GetEmergencySignalByQuestId(questInfo.ID) as
                    LBSignalManualQuest;
            if (lbSignalMannualQuest == null)
            {
                return false;
            }

            rewardBonusMulti = lbSignalMannualQuest.GetQuestRewardBonusMulti();
            return System.Math.Abs(rewardBonusMulti) > 1e-05;
        }
        
        /// <summary>
        /// Picks the first reward entry whose grand faction matches the player's motherland and
        /// scales its count like any other item reward. It returns null when the config is missing
        /// or no entry matches.
        /// </summary>
        protected ItemInfo CreateQuestRewardGrandFactionItemInfo(LBProcessingQuestBase quest, int confId,
            bool isBind)
        {
            var grandFactionRewardConf = ConfigDataLoader.GetConfigDataQuestGrandFactionRewardInfo(confId);
            if (grandFactionRewardConf == null)
            {
                return null;
            }

            GrandFaction playerMotherLand = m_lbPlayerCtx.GetLBCharacter().GetMotherLand();

            foreach (var reward in grandFactionRewardConf.RewardList)
            {
                if (reward.GrandFaction != playerMotherLand)
                {
                    continue;
                }

                int realCount = GetRealRewardItemCount(quest, reward.ItemCount);

                return new ItemInfo()
                {
                    m_type = reward.ItemType,
                    m_configId = reward.ItemId,
                    m_count = realCount,
                    m_isBind = isBind
                };
            }

            return null;
        }

        /// <summary>
        /// Each Fire helper checks for null before invoking, so raising an event with no
        /// subscribers does nothing and does not throw.
        /// </summary>
        protected void FireEventOnQuestAccept(LBProcessingQuestBase acceptedQuest)
        {
            if (EventOnQuestAccept != null)
            {
                EventOnQuestAccept(acceptedQuest);
            }
        }

        protected void FireEventOnQuestComplete(LBProcessingQuestBase acceptedQuest)
        {
            if (EventOnQuestComplete != null)
            {
                EventOnQuestComplete(acceptedQuest);
            }
        }

        protected void FireEventOnQuestWaitForAcceptListAdd(int questId, int questFactionId, int questLevel,
            int questSolarSystemId, bool fromQuestCancel, LBQuestEnv questEnv)
        {
            if (EventOnQuestWaitForAcceptListAdd != null)
            {
                EventOnQuestWaitForAcceptListAdd(questId, questFactionId, questLevel, questSolarSystemId,
                    fromQuestCancel, questEnv);
            }
        }

        protected void FireEventOnQuestCompleteCondParamUpdate(LBProcessingQuestBase quest, int condIndex,
            int param)
        {
            if (EventOnQuestCompleteCondParamUpdate != null)
            {
                EventOnQuestCompleteCondParamUpdate(quest, condIndex, param);
            }
        }

        protected void FireEventOnQuestCompleteWait(LBProcessingQuestBase acceptedQuest)
        {
            if (EventOnQuestCompleteWait != null)
            {
                EventOnQuestCompleteWait(acceptedQuest);
            }
        }

        protected void FireEventOnQuestCancel(LBProcessingQuestBase quest)
        {
            if (EventOnQuestCancel != null)
            {
                EventOnQuestCancel(quest);
            }
        }

        protected void FireEventOnPostQuestEvent(QuestPostEventType postEventType, int p1, int p2)
        {
            if (EventOnPostQuestEvent != null)
            {
                EventOnPostQuestEvent(postEventType, p1, p2);
            }
        }

        #endregion

        /// <summary>
        /// Optional instance-id allocator passed to Initialize. It may be null.
        /// </summary>
        protected System.Func<int> m_instanceIdAllocator;

        #region Fields

        protected ILBPlayerContext m_lbPlayerCtx;
        protected LogicBlockStationContextBase m_lbStationCtx;
        /// <summary>
        /// Stores the persistent quest state. The lists below mirror part of it, and the methods
        /// above keep the two in step.
        /// </summary>
        protected IQuestDataContainer m_questDC;
        protected List<LBProcessingQuestBase> m_processingQuestList;
        protected List<LBQuestEnv> m_questEnvList;
        /// <summary>
        /// Random source taken from the player context during Initialize.
        /// </summary>
        protected Random m_rand;

        protected const float QuestRewardFactionCreditFactor = 0.1f;

        #endregion
    }
}

/*
 * Represents one quest the player is working on by pairing the instance's stored progress record
 * with the quest's static configuration row, which the constructor loads by quest id, and with the
 * player context used to reach the other logic blocks. Completion checks go through CheckComplete,
 * which stops early on the wait-confirm and failed flags and otherwise requires every configured
 * condition to pass CheckQuestSingleCompleteCond. That method reads either the progress counter
 * stored at the same index as the condition, or live player state such as level, tech, ships,
 * captains, items and location. Rewards start from the configured list, which is merged with an
 * addition-reward entry chosen by quest level through CombineQuestRewardInfoList. The static
 * helpers work from configuration alone, so they can be used without building an instance.
 */
using EllaLio.ConfigData;
using Dest.Math;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public class LBProcessingQuestBase
    {
        /// <summary>
        /// Configuration row for m_readOnlyInfo.m_questId, set once in the constructor. Most
        /// members dereference it without a null check.
        /// </summary>
        protected ConfigDataQuestInfo m_confInfo;
        /// <summary>
        /// Per-instance state (level, scene, accept time, fail and confirm flags, progress
        /// counters). This class only reads it.
        /// </summary>
        protected QuestProcessingInfo m_readOnlyInfo;
        protected LBQuestEnv m_questEnv;
        /// <summary>
        /// Gives access to the player's other logic blocks (quest, character, tech, hangars and so
        /// on) and to the current server time. Condition checks and post-complete events use it.
        /// </summary>
        protected ILBPlayerContext m_lbPlayerCtx;

        public LBProcessingQuestBase(
            QuestProcessingInfo info,
            LBQuestEnv env,
            ILBPlayerContext lbPlayerCtx)
        {
            m_readOnlyInfo = info;
            m_questEnv = env;
            m_lbPlayerCtx = lbPlayerCtx;

            // The result of the lookup is not checked here. If no row exists for the id,
            // m_confInfo stays null and later calls that read it will throw.
            m_confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(info.m_questId);
        }

        public LBQuestEnv GetQuestEnv()
        {
            return m_questEnv;
        }

        public ConfigDataQuestInfo GetConfInfo()
        {
            return m_confInfo;
        }

        public QuestProcessingInfo GetQuestReadOnlyInfo()
        {
            return m_readOnlyInfo;
        }

        public int GetQuestId()
        {
            return m_readOnlyInfo.m_questId;
        }
        public int GetQuestFactionId()
        {
            return m_readOnlyInfo.m_questFactionId;
        }

        public int GetInstanceId()
        {
            return m_readOnlyInfo.m_instanceId;
        }

        public List<ShipType> GetValidShipTypeList()
        {
            // Uses the row cached in m_confInfo, so the static overload skips its own loader
            // lookup.
            return GetValidShipTypeList(GetQuestId(), m_confInfo);
        }

        public List<GrandFaction> GetValidShipGrandFactionList()
        {
            return m_confInfo.GrandFactionLimit;
        }
        
        /// <summary>
        /// If no config row is passed, it is loaded by questId. The method returns null when no row
        /// is found; otherwise it returns the configured ShipTypeLimit list itself, not a copy.
        /// </summary>
        public static List<ShipType> GetValidShipTypeList(int questId, ConfigDataQuestInfo questConf = null)
        {
            if (questConf == null)
            {
                questConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(questId);
            }
            if (questConf == null)
            {
                return null;
            }

            return questConf.ShipTypeLimit;
        }

        /// <summary>
        /// A stored level of 0 means the instance carries no fixed level. In that case the level is
        /// derived from the difficulty of the solar system where the quest is completed.
        /// </summary>
        public int GetLevel()
        {
            if (m_readOnlyInfo.m_level != 0)
            {
                return m_readOnlyInfo.m_level;
            }
            else
            {
                // Resolves to the scene's solar system for scene quests, or to the completion
                // NPC's system otherwise. It can be 0 when that NPC cannot be resolved.
                int mapId = GetCompleteSolarSystemId();
                int difficultLevel = CommonLogicUtil.GetSolarSystemDifficultLevel(mapId);
                // For example, with LevelMulti = 5 and a signal-difficulty level of 10 for the
                // system's difficulty, the quest level is 15.
                return m_confInfo.LevelMulti + CommonLogicUtil.GetQuestLevelBySignalDifficult(difficultLevel);
            }
        }

        /// <summary>
        /// Currently the same value as GetLevel, including the derived-level path.
        /// </summary>
        public int GetShowLevel()
        {
            return GetLevel();
        }

        public int GetSceneSolarSystemId()
        {
            return m_readOnlyInfo.m_sceneSolarSystemId;
        }

        /// <summary>
        /// GetLevel depends on this id, and through the level it also decides which addition-reward
        /// entry applies.
        /// </summary>
        public int GetCompleteSolarSystemId()
        {
            // A nonzero QuestSceneId means the quest is completed in its own scene. The instance's
            // scene solar system is then used instead of any NPC location.
            if (m_confInfo.QuestSceneId != 0)
            {
                return m_readOnlyInfo.m_sceneSolarSystemId;
            }
            else
            {
                // This may log an error and return null when the NPC cannot be resolved for the
                // quest's environment type. The method then falls through and returns 0.
                NpcDNId npcDNId = GetCompleteCondNpcDNId();
                if (npcDNId != null)
                {
                    return npcDNId.SolarSystemId;
                }
            }

            return 0;
        }

        public Vector3D GetSceneLocation()
        {
            return m_readOnlyInfo.m_sceneLocation;
        }

        public float GetRewardBonusMulti()
        {
            return m_readOnlyInfo.m_rewardBonusMulti;
        }

        public int GetCurrQuestPoolCount()
        {
            return m_readOnlyInfo.m_currQuestPoolCount;
        }

        public float GetGuildRewardBonusMulti()
        {
            return m_readOnlyInfo.m_guildRewardBonusMulti;
        }

        public QuestSrcType GetQuestSrcType()
        {
            return m_readOnlyInfo.m_questSrcType;
        }

        public List<QuestCompleteCondInfo> GetCompleteCondList()
        {
            return m_confInfo.CompleteCondList;
        }

        public int GetQuestFlag()
        {
            return m_confInfo.QuestFlag;
        }

        public bool CheckQuestFlag(QuestFlag flag)
        {
            return CheckQuestFlag(m_confInfo, flag);
        }

        /// <summary>
        /// A bitwise test of the configured flag mask. If QuestFlag is 6 and the requested flag's
        /// value is 2, then 6 &amp; 2 = 2, which is nonzero, so the result is true. A null config
        /// always yields false.
        /// </summary>
        public static bool CheckQuestFlag(ConfigDataQuestInfo conf, QuestFlag flag)
        {
            if (conf == null)
            {
                return false;
            }

            return (conf.QuestFlag & (int)flag) != 0;
        }

        public bool IsFreeSignalQuest()
        {
            return IsFreeSignalQuest(m_confInfo);
        }

        /// <summary>
        /// Counts as a free-signal quest when the type is one of the four FreeSignal quest types. A
        /// null config gives false rather than throwing.
        /// </summary>
        public static bool IsFreeSignalQuest(ConfigDataQuestInfo conf)
        {
            return conf != null && (conf.QuestType == QuestType.QuestType_FreeSignal_Engineer
                || conf.QuestType == QuestType.QuestType_FreeSignal_Scientist
                || conf.QuestType == QuestType.QuestType_FreeSignal_Soldier
                || conf.QuestType == QuestType.QuestType_FreeSignal_Explorer);
        }

        public bool IsChapterGoalQuest()
        {
            return m_confInfo.QuestType == QuestType.QuestType_ChapterGoal;
        }

        public bool IsChapterSubItemQuest()
        {
            return m_confInfo.QuestType == QuestType.QuestType_ChapterSubItem;
        }

        public bool IsStoryQuest()
        {
            return m_confInfo.QuestType == QuestType.QuestType_Story;
        }

        public bool IsPuzzleGameQuest()
        {
            return m_confInfo.QuestType == QuestType.QuestType_ScienceExplore_PuzzleGame;
        }

        /// <summary>
        /// Only the first completion condition is examined. The quest counts as a faction game
        /// quest when that condition is one of the scan-result types listed below.
        /// </summary>
        public bool IsFactionGameQuest()
        {
            QuestCompleteCondType condType = m_confInfo.CompleteCondList[0].CondType;
            return condType == QuestCompleteCondType.QuestCompleteCondType_SolarSystemScanPlanetCount
                || condType == QuestCompleteCondType.QuestCompleteCondType_SolarSystemScanIsInfected
                || condType == QuestCompleteCondType.QuestCompleteCondType_StarScanStarAge
                || condType == QuestCompleteCondType.QuestCompleteCondType_StarScanStarRadius
                || condType == QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetType
                || condType == QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetMass
                || condType == QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetGravity;
        }

        public bool IsFactionQuest()
        {
            return m_confInfo.QuestType == QuestType.QuestType_Faction;
        }

        public bool IsBattlePassQuest()
        {
            return m_confInfo.QuestType == QuestType.QuestType_BattlePass;
        }

        public bool IsScienceExploreQuest()
        {
            return m_confInfo.QuestType == QuestType.QuestType_ScienceExplore;
        }

        /// <summary>
        /// Resolves the completion NPC through the quest logic block, which maps the configured
        /// solar system, station and NPC ids onto the instance of the quest's environment type.
        /// </summary>
        public NpcDNId GetCompleteCondNpcDNId()
        {
            LogicBlockQuestBase logicBlockQUest = m_lbPlayerCtx.GetLBQuest();
            NpcDNId npcDNId = logicBlockQUest.GetRealNpcDNIdWithEnv(m_confInfo.CompleteCondNpcNDIdSolarSystemId,
                m_confInfo.CompleteCondNpcNDIdSpaceStationId, m_confInfo.CompleteCondNpcNDIdNpcId, m_confInfo.EnvTypeId);
            if(npcDNId == null)
            {
                // The error is only logged; null is still returned, so every caller has to handle
                // a missing NPC.
                CommonLogHelper.LogImp.ErrorLog(true, "GetCompleteCondNpcDNId error: quest id: {0} can't find npcdnid, EnvTypeId = {1}",
                    this.GetConfInfo().ID, m_confInfo.EnvTypeId);
            }

            return npcDNId;
        }

        /// <summary>
        /// A quest already marked as completed and waiting for confirmation counts as complete,
        /// even if its conditions no longer hold. A failed quest is never complete. The
        /// wait-confirm check runs first, so it wins if both flags are set.
        /// </summary>
        public bool CheckComplete()
        {
            if (IsCompleteWaitConfirm())
            {
                return true;
            }
            if (IsQuestFail())
            {
                return false;
            }

            // Every condition must pass, and the loop stops at the first one that fails. A quest
            // with an empty condition list counts as complete.
            for (int i = 0; i < m_confInfo.CompleteCondList.Count; i++)
            {
                QuestCompleteCondInfo cond = m_confInfo.CompleteCondList[i];
                if (!CheckQuestSingleCompleteCond(cond, i))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Asks whether the quest can still be completed, not whether it is complete now. Apart
        /// from the two flag checks, only a TimeOut condition whose window has expired can make
        /// this false.
        /// </summary>
        public bool CheckCompleteInFuture()
        {
            if (IsCompleteWaitConfirm())
            {
                return true;
            }
            if (IsQuestFail())
            {
                return false;
            }


            for (int i = 0; i < m_confInfo.CompleteCondList.Count; i++)
            {
                QuestCompleteCondInfo cond = m_confInfo.CompleteCondList[i];
                // Passes the stored progress record explicitly. Only the TimeOut case reads it,
                // and that case uses its accept time.
                if (!CheckSingleCompleteCondInFuture(cond, i, m_readOnlyInfo))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True only when all three of the following hold: the quest has the auto-launch flag, at
        /// least one condition is an NPC dialog, and every non-dialog condition is already met. In
        /// that case the remaining step is the dialog itself.
        /// </summary>
        public bool CheckNeedAutoLaunchNpcDialogToComplete()
        {
            if (IsCompleteWaitConfirm())
            {
                return false;
            }
            if (IsQuestFail())
            {
                return false;
            }
            if(!CheckQuestFlag(QuestFlag.QuestFlag_CondDialogAutoLaunch))
            {
                return false;
            }

            // accept starts as true and only falls to false when some non-dialog condition fails.
            // dialog records whether any dialog condition exists.
            bool accept = true;
            bool dialog = false;
            for (int i = 0; i < m_confInfo.CompleteCondList.Count; i++)
            {
                QuestCompleteCondInfo cond = m_confInfo.CompleteCondList[i];
                if(!dialog && cond.CondType == QuestCompleteCondType.QuestCompleteCondType_NpcDialog)
                {
                    dialog = true;
                }
                // Dialog conditions are skipped on purpose, because they are the ones this check
                // expects to finish by launching the dialog. Once accept is false, further
                // conditions are not evaluated.
                if (accept && cond.CondType != QuestCompleteCondType.QuestCompleteCondType_NpcDialog
                    && !CheckQuestSingleCompleteCond(cond, i))
                {
                    accept = false;
                }
            }
            return dialog && accept;
        }

        public bool IsCompleteWaitConfirm()
        {
            return m_readOnlyInfo.m_completedWaitConfirm;
        }

        public bool IsQuestFail()
        {
            return m_readOnlyInfo.m_isFail;
        }

        public List<int> GetCompleteCondParamList()
        {
            return m_readOnlyInfo.m_completeCondParamList;
        }

        /// <summary>
        /// Without an addition-reward list, the configured RewardList instance is returned
        /// directly. Callers that modify the returned list would therefore modify shared
        /// configuration.
        /// </summary>
        public virtual List<QuestRewardInfo> GetReward()
        {
            List<QuestRewardInfo> orgReward = m_confInfo.RewardList;

            if (m_confInfo.AdditionRewardListId == 0)
            {
                return orgReward;
            }

            // The addition entry is chosen by the current quest level, so changes to GetLevel or
            // the completion solar system change which extra rewards apply.
            ConfigDataQuestAdditionRewardInfo additionReward = GetQuestAdditionRewardConf(m_confInfo, this.GetLevel());
            if (additionReward != null)
            {
                // The merge copies the entries of the base list into a new list, so the configured
                // RewardList is left unchanged.
                orgReward = CombineQuestRewardInfoList(orgReward, additionReward.RewardList);
            }

            return orgReward;
        }

        /// <summary>
        /// Uses the same level-ranged addition entry as GetReward. It returns 0 when the quest has
        /// no addition list or no entry covers the level.
        /// </summary>
        public int GetRandomDropId()
        {
            if (m_confInfo.AdditionRewardListId == 0)
            {
                return 0;
            }

            ConfigDataQuestAdditionRewardInfo additionReward = GetQuestAdditionRewardConf(m_confInfo, this.GetLevel());
            if (additionReward != null)
            {
                return additionReward.ItemDropInfoId;
            }

            return 0;
        }

        /// <summary>
        /// Scans the addition-reward ids of the quest's list in order and returns the first entry
        /// whose level range contains questLevel. Both ends of the range are inclusive. For
        /// example, with ranges 1–10 then 11–20, level 10 picks the first and level 11 the second.
        /// With overlapping ranges, the earlier entry wins.
        /// </summary>
        public static ConfigDataQuestAdditionRewardInfo GetQuestAdditionRewardConf(ConfigDataQuestInfo questConf, int questLevel)
        {
            if (questConf == null || questConf.AdditionRewardListId == 0)
            {
                return null;
            }

            ConfigDataQuestAdditionRewardListInfo conf =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestAdditionRewardListInfo(questConf.AdditionRewardListId);
            // Ids whose reward row cannot be loaded are skipped rather than ending the search.
            foreach (int id in conf.AdditionRewardList)
            {
                ConfigDataQuestAdditionRewardInfo info = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestAdditionRewardInfo(id);
                if (info == null)
                {
                    continue;
                }

                if (info.StartQuestLevel <= questLevel && questLevel <= info.EndQuestLevel)
                {
                    return info;
                }
            }

            return null;
        }

        /// <summary>
        /// Merges listTwo into a copy of listOne. An entry of listTwo is folded into the first
        /// entry of the same reward type that matches on its key fields; otherwise it is appended.
        /// When either list is null, the other list is returned as the same instance, not copied.
        /// </summary>
        public static List<QuestRewardInfo> CombineQuestRewardInfoList(List<QuestRewardInfo> listOne, List<QuestRewardInfo> listTwo)
        {
            if (listOne == null && listTwo == null)
            {
                return null;
            }

            if (listOne == null)
            {
                return listTwo;
            }
            if (listTwo == null)
            {
                return listOne;
            }

            //把第一个list的初始数据拷贝出来
            List<QuestRewardInfo> listResult = new List<QuestRewardInfo>();
            // The copy is needed because the merge below adds into result entries in place.
            // Without it, the caller's list (often the configuration RewardList) would grow on
            // every call.
            foreach (QuestRewardInfo orgData in listOne)
            {
                listResult.Add(new QuestRewardInfo
                {
                    RewardType = orgData.RewardType,
                    P1 = orgData.P1,
                    P2 = orgData.P2,
                    P3 = orgData.P3
                });
            }

            foreach (QuestRewardInfo info in listTwo)
            {
                bool insertNew = false;

                // For each incoming entry, only the first compatible entry in the result absorbs
                // it. Entries already appended from listTwo can absorb later ones too.
                foreach (QuestRewardInfo origInfo in listResult)
                {
                    if (info.RewardType != origInfo.RewardType)
                    {
                        continue;
                    }

                    switch (origInfo.RewardType)
                    {
                        // Amount-only rewards: P1 holds the amount and there is no key, so any
                        // entry of the same type matches. For example, Exp 100 plus Exp 50 gives a
                        // single Exp entry with 150.
                        case QuestRewardType.QuestRewardType_Exp:
                        case QuestRewardType.QuestRewardType_FactionCredit:
                        case QuestRewardType.QuestRewardType_PlayerLevelExp:
                        case QuestRewardType.QuestRewardType_BattlePassExp:
                            {
                                origInfo.P1 += info.P1;
                                insertNew = true;
                            }
                            break;
                        // Keyed by P1 with the amount in P2. Currency of the same P1 adds its P2;
                        // a different P1 does not match, and the search moves on.
                        case QuestRewardType.QuestRewardType_Currency:
                        case QuestRewardType.QuestRewardType_Buff:
                        case QuestRewardType.QuestRewardType_ScanProbe:
                            {
                                if (origInfo.P1 == info.P1)
                                {
                                    origInfo.P2 += info.P2;
                                    insertNew = true;
                                }
                            }
                            break;
                        // Keyed by item type in P1 and config id in P2, with the count in P3. For
                        // example, (type 1, id 100, count 2) plus (type 1, id 100, count 3) gives
                        // count 5. Bound and unbound items are separate reward types, so they are
                        // never merged together.
                        case QuestRewardType.QuestRewardType_Item:
                        case QuestRewardType.QuestRewardType_BindItem:
                            {
                                if (origInfo.P1 == info.P1 && origInfo.P2 == info.P2)
                                {
                                    origInfo.P3 += info.P3;
                                    insertNew = true;
                                }
                            }
                            break;
                        // These types never merge, so every such entry from listTwo ends up
                        // appended as its own entry.
                        case QuestRewardType.QuestRewardType_NpcCaptain:
                        case QuestRewardType.QuestRewardType_GrandFactionItem:
                        case QuestRewardType.QuestRewardType_GrandFactionBindItem:
                            {

                            }
                            break;
                        default:
                            {
                            }
                            break;
                    }

                    // Stops at the first entry that absorbed the reward, so the same amount is
                    // never added twice.
                    if (insertNew)
                    {
                        break;
                    }
                }

                //没有找到可以合并的
                if (!insertNew)
                {
                    // Appended as a new object, so later merges into this entry leave the caller's
                    // listTwo entries unchanged.
                    listResult.Add(new QuestRewardInfo
                    {
                        RewardType = info.RewardType,
                        P1 = info.P1,
                        P2 = info.P2,
                        P3 = info.P3
                    });
                }
            }

            return listResult;
        }

        /// <summary>
        /// Turns the item list into Item or BindItem rewards and then merges them with the general
        /// overload. The quest rewards are returned unchanged when there are no items. When
        /// listQuestReward is null, the converted list is returned as is.
        /// </summary>
        protected static List<QuestRewardInfo> CombineQuestRewardInfoList(List<QuestRewardInfo> listQuestReward, List<ItemInfo> listItemInfo)
        {
            if (listItemInfo == null)
            {
                return listQuestReward;
            }
            List<QuestRewardInfo> listTemp = new List<QuestRewardInfo>();
            foreach (ItemInfo itemInfo in listItemInfo)
            {
                // The bind flag chooses the reward type. The layout of P1 = item type, P2 = config
                // id and P3 = count is the key the Item/BindItem merge case compares on.
                if (itemInfo.m_isBind)
                {
                    listTemp.Add(new QuestRewardInfo
                    {
                        RewardType = QuestRewardType.QuestRewardType_BindItem,
                        P1 = (int)itemInfo.m_type,
                        P2 = itemInfo.m_configId,
                        P3 = itemInfo.m_count
                    });
                }
                else
                {
                    listTemp.Add(new QuestRewardInfo
                    {
                        RewardType = QuestRewardType.QuestRewardType_Item,
                        P1 = (int)itemInfo.m_type,
                        P2 = itemInfo.m_configId,
                        P3 = itemInfo.m_count
                    });
                }
            }
            return CombineQuestRewardInfoList(listQuestReward, listTemp);
        }

        public DateTime GetAcceptTime()
        {
            return m_readOnlyInfo.m_acceptTime;
        }

        /// <summary>
        /// Runs the configured post events in list order. Each event goes through the virtual
        /// single-event handler, so a derived class can replace or extend how events are handled.
        /// </summary>
        public virtual void PostQuestComplete()
        {
            foreach (QuestPostEventInfo postEvent in m_confInfo.PostEventList)
            {
                PostQuestCompleteSingleEvent(postEvent);
            }
        }

        protected virtual void PostQuestCompleteSingleEvent(QuestPostEventInfo postEvent)
        {
            QuestPostEventType postEventType = postEvent.PostEventType;

            switch (postEventType)
            {
                // Closes the quest environment recorded in the config for this quest type. Any
                // other event type is ignored here.
                case QuestPostEventType.QuestPostEventType_CloseEnv:
                    {
                        LogicBlockQuestBase logicBlockQUest = m_lbPlayerCtx.GetLBQuest();
                        logicBlockQUest.QuestEnvClose(m_confInfo.EnvTypeId);
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Tests one configured condition. index must be the condition's position in
        /// CompleteCondList, because the stored progress counters are kept in a parallel list.
        /// Counter-based types compare that counter with P1, P2 or P3, depending on which parameter
        /// holds the target. The other types read live player state through the context.
        /// </summary>
        public bool CheckQuestSingleCompleteCond(QuestCompleteCondInfo cond, int index)
        {
            // All logic blocks are fetched before the switch, whichever case runs, so the context
            // must be able to provide each of them.
            LogicBlockCharacterBase logicBlockCharacter = m_lbPlayerCtx.GetLBCharacter();
            LogicBlockTechBase logicBlockTech = m_lbPlayerCtx.GetLBTech();
            LogicBlockCharacterChipBase logicBlockCharacterChip = m_lbPlayerCtx.GetLBCharacterChip();
            LogicBlockCharacterBasicPropertiesBase logicBlockCharacterBasicProperties = m_lbPlayerCtx.GetLBCharacterBasicProperties();
            LogicBlockDrivingLicenseBase logicBlockDrivingLicense = m_lbPlayerCtx.GetLBDrivingLicense();
            LogicBlockHiredCaptainManagementBase logicBlockCaptainManager = m_lbPlayerCtx.GetLBHiredCaptainManagement();
            LogicBlockShipHangarsBase logicBlockShipHangars = m_lbPlayerCtx.GetLBShipHangars();
            LogicBlockCharacterFactionBase logicBlockCharacterFaction = m_lbPlayerCtx.GetLBCharacterFaction();

            // This assumes m_completeCondParamList is at least as long as CompleteCondList. An
            // index past the end throws even for conditions that never use the counter.
            int completeParam = m_readOnlyInfo.m_completeCondParamList[index];

            switch (cond.CondType)
            {
                // A prerequisite-quest condition. If the referenced quest has no config row or
                // does not record its completion, the condition is treated as met. Otherwise the
                // stored counter must be positive.
                case QuestCompleteCondType.QuestCompleteCondType_QuestComplete:
                    {
                        ConfigDataQuestInfo questInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(cond.P1);
                        if (questInfo == null || !CheckQuestFlag(questInfo, QuestFlag.QuestFlag_RecordComplete))
                        {
                            return true;
                        }
                        else
                        {
                            if (completeParam > 0)
                            {
                                return true;
                            }
                        }
                    }
                    break;

                // One-shot events: any positive counter means the event happened at least once.
                case QuestCompleteCondType.QuestCompleteCondType_CommitItem:
                case QuestCompleteCondType.QuestCompleteCondType_NpcDialog:
                case QuestCompleteCondType.QuestCompleteCondType_SceneEvent:
                case QuestCompleteCondType.QuestCompleteCondType_JoinGuild:
                case QuestCompleteCondType.QuestCompleteCondType_JoinUnion:
                case QuestCompleteCondType.QuestCompleteCondType_SolarSystemScanPlanetCount:
                case QuestCompleteCondType.QuestCompleteCondType_SolarSystemScanIsInfected:
                case QuestCompleteCondType.QuestCompleteCondType_StarScanStarRadius:
                case QuestCompleteCondType.QuestCompleteCondType_StarScanStarAge:
                case QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetType:
                case QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetMass:
                case QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetGravity:
                case QuestCompleteCondType.QuestCompleteCondType_EnterDifferentSpaceStation:
                    {
                        if (completeParam > 0)
                        {
                            return true;
                        }
                    }
                    break;

                // Counted progress where P1 holds the target. For example, P1 = 3 with a counter
                // of 3 passes and a counter of 2 fails.
                case QuestCompleteCondType.QuestCompleteCondType_ShipAmmoSet:
                case QuestCompleteCondType.QuestCompleteCondType_SkillLearn:
                case QuestCompleteCondType.QuestCompleteCondType_CaptainLevelup:
                case QuestCompleteCondType.QuestCompleteCondType_CaptainChallengeComplete:
                case QuestCompleteCondType.QuestCompleteCondType_CrackComplete:
                case QuestCompleteCondType.QuestCompleteCondType_TechUpgrade:
                case QuestCompleteCondType.QuestCompleteCondType_ProduceComplete:
                case QuestCompleteCondType.QuestCompleteCondType_InfectQuestComplete:
                case QuestCompleteCondType.QuestCompleteCondType_BlueprintDevelopment:
                case QuestCompleteCondType.QuestCompleteCondType_WormholeComplete:
                case QuestCompleteCondType.QuestCompleteCondType_CaptainFeatsLearn:
                case QuestCompleteCondType.QuestCompleteCondType_InvadeComplete:
                case QuestCompleteCondType.QuestCompleteCondType_PropertiesPointAddCount:
                case QuestCompleteCondType.QuestCompleteCondType_EnterSolarSystemCount:
                case QuestCompleteCondType.QuestCompleteCondType_QuestInListComplete:
                case QuestCompleteCondType.QuestCompleteCondType_KillPlayerInWormhole:
                case QuestCompleteCondType.QuestCompleteCondType_EnterWormholeDarkRoom:
                case QuestCompleteCondType.QuestCompleteCondType_PickCrackBoxInWormhole:
                case QuestCompleteCondType.QuestCompleteCondType_TradeNpcSalePrice:
                case QuestCompleteCondType.QuestCompleteCondType_GuildDonate:
                case QuestCompleteCondType.QuestCompleteCondType_GuildMessageWrite:
                case QuestCompleteCondType.QuestCompleteCondType_TechUpgradeSpeedUp:
                case QuestCompleteCondType.QuestCompleteCondType_ActiveDays:
                    {
                        if (completeParam >= cond.P1)
                        {
                            return true;
                        }
                    }
                    break;

                // For these types P1 describes what is counted and P2 holds the required count, so
                // the counter is compared with P2.
                case QuestCompleteCondType.QuestCompleteCondType_KillMonster:
                case QuestCompleteCondType.QuestCompleteCondType_ShipWeaponEquipSlotSet:
                case QuestCompleteCondType.QuestCompleteCondType_FreeSignalQuestComplete:
                case QuestCompleteCondType.QuestCompleteCondType_DelegateSignalWithCaptain:
                case QuestCompleteCondType.QuestCompleteCondType_NpcShopPurchase:
                case QuestCompleteCondType.QuestCompleteCondType_ScienceExploreQuestComplete:
                case QuestCompleteCondType.QuestCompleteCondType_ProduceItemType:
                case QuestCompleteCondType.QuestCompleteCondType_CrackCompleteSubRank:
                case QuestCompleteCondType.QuestCompleteCondType_FreeSignalQuestCompleteByShip:
                case QuestCompleteCondType.QuestCompleteCondType_ScienceExploreQuestCompleteLevel:
                case QuestCompleteCondType.QuestCompleteCondType_FactionQuestComplete:
                case QuestCompleteCondType.QuestCompleteCondType_WormholeCompleteByShip:
                case QuestCompleteCondType.QuestCompleteCondType_KillMonsterInWormhole:
                case QuestCompleteCondType.QuestCompleteCondType_TradeNpcSale:
                case QuestCompleteCondType.QuestCompleteCondType_Navigation:
                case QuestCompleteCondType.QuestCompleteCondType_AuctionSale:
                case QuestCompleteCondType.QuestCompleteCondType_Chat:
                    {
                        if (completeParam >= cond.P2)
                        {
                            return true;
                        }
                    }
                    break;

                // For these types P1 and P2 identify the item or event and P3 holds the required
                // count.
                case QuestCompleteCondType.QuestCompleteCondType_ProduceItem:
                case QuestCompleteCondType.QuestCompleteCondType_SceneTypeEvent:
                    {
                        if (completeParam >= cond.P3)
                        {
                            return true;
                        }
                    }
                    break;

                // Compared against the character's current level, not a stored counter, so it can
                // pass at any time after the quest is accepted.
                case QuestCompleteCondType.QuestCompleteCondType_Level:
                    {
                        if (logicBlockCharacter.GetLevel() >= cond.P1)
                        {
                            return true;
                        }
                    }
                    break;

                // Passes only if the tech with id P1 exists for the player and its level is at
                // least P2.
                case QuestCompleteCondType.QuestCompleteCondType_Tech:
                    {
                        LBTech tech = logicBlockTech.GetTechById(cond.P1);
                        if (tech != null && tech.GetLevel() >= cond.P2)
                        {
                            return true;
                        }
                    }
                    break;

                // P1 refers to an extra parameter row listing tech ids. Any single tech in that
                // list at level P2 or above is enough. A missing row means the condition fails.
                case QuestCompleteCondType.QuestCompleteCondType_TechInList:
                    {
                        //from quest conf
                        ConfigDataQuestCompleteCondParamEx confParamEx = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestCompleteCondParamEx(cond.P1);
                        if (confParamEx != null)
                        {
                            foreach (int techId in confParamEx.ParamList)
                            {
                                LBTech tech = logicBlockTech.GetTechById(techId);
                                if (tech != null && tech.GetLevel() >= cond.P2)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                    break;

                case QuestCompleteCondType.QuestCompleteCondType_TimeOut:
                    {
                        DateTime currTime = m_lbPlayerCtx.GetCurrServerTime();
                        // Holds while the quest is still within its time window. For example, with
                        // P1 = 600, the condition is true up to 599 seconds after acceptance and
                        // false from 600 seconds on.
                        if (m_readOnlyInfo.m_acceptTime.AddSeconds(cond.P1) > currTime)
                        {
                            return true;
                        }
                    }
                    break;

                case QuestCompleteCondType.QuestCompleteCondType_TimeDelay:
                    {
                        DateTime currTime = m_lbPlayerCtx.GetCurrServerTime();
                        // The reverse of TimeOut. It becomes true once P1 seconds have passed
                        // since acceptance. With P1 = 600, it is false at 599 seconds and true
                        // from 600 seconds on.
                        if (m_readOnlyInfo.m_acceptTime.AddSeconds(cond.P1) <= currTime)
                        {
                            return true;
                        }
                    }
                    break;

                case QuestCompleteCondType.QuestCompleteCondType_UnpackShipInHangar:
                    {
                        var listShip = logicBlockShipHangars.GetShipHangarList();
                        foreach (var ship in listShip)
                        {
                            // Passes when any non-null ship in the hangar list has a config ship
                            // type equal to P1.
                            if (ship != null && (int)ship.GetShipConfInfo().Type == cond.P1)
                            {
                                return true;
                            }
                        }
                    }
                    break;

                // Counts the chip slots that currently hold a chip. Unlike the other cases it
                // returns directly, so the shared break and the false return at the end are not
                // reached.
                case QuestCompleteCondType.QuestCompleteCondType_ChipSet:
                    {
                        List<LBCharChipSlot> lsCharChipSlot = logicBlockCharacterChip.GetSlotList();
                        int chipCount = 0;
                        foreach (var charChipSlot in lsCharChipSlot)
                        {
                            if (charChipSlot.GetChip() != null)
                            {
                                ++chipCount;
                            }
                        }

                        return chipCount >= cond.P1;
                    }

                case QuestCompleteCondType.QuestCompleteCondType_PropertiesPointAdd:
                    {
                        // P1 is cast to a property category and the basic property value is
                        // truncated to int before it is compared with P2.
                        int point = (int)logicBlockCharacterBasicProperties.GetBasicPropertiesByCategory((PropertyCategory)cond.P1);
                        if (point >= cond.P2)
                        {
                            return true;
                        }
                    }
                    break;

                case QuestCompleteCondType.QuestCompleteCondType_DrivingLicenseUpgrade:
                    {
                        List<LBDrivingLicense> drivingLicenseList = logicBlockDrivingLicense.GetDrivingLicenseList();
                        foreach (LBDrivingLicense license in drivingLicenseList)
                        {
                            ConfigDataDrivingLicenseInfo licenseConf = license.GetDrivingLicenseConf();
                            // A license matches on type P1 and rank P2 and must have a level of at
                            // least P3. P4 adds a grand-faction requirement only when it is
                            // nonzero; 0 accepts any faction.
                            if ((int)licenseConf.Type == cond.P1 && (int)licenseConf.Rank == cond.P2 && license.GetLevel() >= cond.P3)
                            {
                                //需要考虑P4再来判断
                                if (cond.P4 == 0 || (int)license.GetDrivingLicenseConf().GrandFaction == cond.P4)
                                {
                                    return true;
                                }
                            }
                        }

                    }
                    break;

                // Passes when at least one hired captain has reached level P1.
                case QuestCompleteCondType.QuestCompleteCondType_PossessOfCaptain:
                    {
                        List<LBStaticHiredCaptain> listCaptain = logicBlockCaptainManager.GetCaptainList();
                        foreach (LBStaticHiredCaptain captain in listCaptain)
                        {
                            if (captain.GetLevel() >= cond.P1)
                            {
                                return true;
                            }
                        }
                    }
                    break;

                // Searches every captain's ship list for an available ship whose resolved ship
                // config type equals P1. Entries without available-ship info are skipped.
                case QuestCompleteCondType.QuestCompleteCondType_CaptainShipUnlockShip:
                    {
                        List<LBStaticHiredCaptain> listCaptain = logicBlockCaptainManager.GetCaptainList();
                        foreach (LBStaticHiredCaptain captain in listCaptain)
                        {
                            List<LBStaticHiredCaptain.ShipInfo> listShipInfo = captain.GetShipList();
                            foreach (LBStaticHiredCaptain.ShipInfo shipInfo in listShipInfo)
                            {
                                if (shipInfo != null && shipInfo.m_avilableShipInfo != null)
                                {
                                    ConfigDataSpaceShipInfo shipConf = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(shipInfo.m_npcCaptainShipId);
                                    if (shipConf != null && (int)shipConf.Type == cond.P1)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    break;

                case QuestCompleteCondType.QuestCompleteCondType_PuzzleGameComplete:
                    {
                        if (completeParam > 0)
                        {
                            return true;
                        }
                    }
                    break;

                // Compares the player's credit with faction P1 against the threshold in P2.
                case QuestCompleteCondType.QuestCompleteCondType_FactionCredit:
                    {
                        if (logicBlockCharacterFaction.GetCreditByFactionId(cond.P1) >= cond.P2)
                        {
                            return true;
                        }
                    }
                    break;

                case QuestCompleteCondType.QuestCompleteCondType_OwnItemCount:
                    {
                        // P1 is cast to the store item type and P2 is the item id. The stored
                        // count must reach P3.
                        if (m_lbPlayerCtx.GetLBItemStore().GetMSStoreItemCountById((StoreItemType)cond.P1, cond.P2) >= cond.P3)
                        {
                            return true;
                        }
                    }
                    break;

                case QuestCompleteCondType.QuestCompleteCondType_EnterWormholeSolarSystem:
                    {
                        // Uses the difficulty of the solar system the character is in now, so the
                        // condition holds only while the character is in a system of difficulty P1
                        // or higher.
                        int difficultLevel = CommonLogicUtil.GetSolarSystemDifficultLevel(logicBlockCharacter.GetSolarSystemId());
                        if (difficultLevel >= cond.P1)
                        {
                            return true;
                        }
                    }
                    break;

                case QuestCompleteCondType.QuestCompleteCondType_EnterSpaceStation:
                    {
                        // Requires the character to be docked at the exact pair of solar system P1
                        // and space station P2 at the time of the check.
                        if (logicBlockCharacter.GetSolarSystemId() == cond.P1 && logicBlockCharacter.GetSpaceStationId() == cond.P2)
                        {
                            return true;
                        }
                    }
                    break;

                case QuestCompleteCondType.QuestCompleteCondType_QuestCompletedHistory:
                    {
                        LogicBlockQuestBase logicBlockQUest = m_lbPlayerCtx.GetLBQuest();
                        // Reads the player's history of completed quests rather than this quest's
                        // counter list.
                        if(logicBlockQUest.IsQuestCompleted(cond.P1))
                        {
                            return true;
                        }
                    }
                    break;

                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Only time limits can rule out future completion. Every other condition type returns true
        /// because it may still be met later.
        /// </summary>
        protected bool CheckSingleCompleteCondInFuture(QuestCompleteCondInfo cond, int index, QuestProcessingInfo info)
        {
            switch (cond.CondType)
            {
                case QuestCompleteCondType.QuestCompleteCondType_TimeOut:
                    {
                        DateTime currTime = m_lbPlayerCtx.GetCurrServerTime();
                        // The same test as the TimeOut case of CheckQuestSingleCompleteCond, but
                        // it uses the accept time of the record passed in.
                        return info.m_acceptTime.AddSeconds(cond.P1) > currTime;
                    }

                default:
                    return true;
            }
        }

        /// <summary>
        /// Adds one pair for each NPC dialog condition that is not yet met: the quest instance id
        /// and the condition's index. The list is only appended to and never cleared, so a caller
        /// can gather pairs from several quests into one list.
        /// </summary>
        public void GetUncomplelteCondDialog(List<KeyValuePair<int, int>> resultList)
        {
            for (int i = 0; i < m_confInfo.CompleteCondList.Count; i++)
            {
                QuestCompleteCondInfo cond = m_confInfo.CompleteCondList[i];
                if (cond.CondType == QuestCompleteCondType.QuestCompleteCondType_NpcDialog
                    && !CheckQuestSingleCompleteCond(cond, i))
                {
                    resultList.Add(new KeyValuePair<int, int>(GetInstanceId(), i));
                }
            }
        }

    }
}

/*
 * Static helpers that turn the player's live quest, signal and reward state into counts, strings
 * and icon paths for the quest UI. Most methods read the current player context from
 * GameManager.Instance, take the logic block they need (quest, signal, character or activity), and
 * combine it with config tables from ConfigDataHelper. Nothing is cached, so each call reflects
 * the context as it is at that moment. The corner-tip counts come from
 * GetAcceptAndUnAccpetQuestCount, GetSubStoryQuestCount and IsExistUnreceivedRewardInActivity,
 * with IsShowInQuestList deciding which quest types are counted. Reward helpers first rescale
 * configured QuestRewardInfo entries into real amounts; the icon, value and text helpers then read
 * those entries, whose P1–P3 meaning depends on RewardType.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Has no instance state: every member is static apart from one constant, so callers use it as
    /// a plain function library and need no setup or call order.
    /// </summary>
    public class QuestUIHelper
    {
        /// <summary>
        /// Placeholder text that GetJumpCountForQuest returns whenever a jump distance cannot be
        /// worked out (puzzle quest, unknown solar system, no context or a negative distance).
        /// </summary>
        public const string UnknownStr = "???";

        #region ConerTips

        /// <summary>
        /// 有没有没领取的签到奖励
        /// </summary>
        /// <returns></returns>
        public static bool IsExistUnreceivedRewardInActivity()
        {
            // The `as` cast yields null both when no context is set and when it is some other
            // context type; either case reports no reward.
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context == null)
            {
                return false;
            }

            // The activity function must be open for the player before the activity block is
            // queried; while it is locked the answer is always false, whatever rewards the block
            // holds.
            if (
                    context.GetLBFunctionOpenState().IsFunctionOpen(
                        SystemFuncType.SystemFuncType_Activity) == false)
            {
                return false;
            }

            // Direct cast of the activity block to its client type; it is reached only after the
            // context and function-open checks have passed.
            LogicBlockActivityClient lbActivity = (LogicBlockActivityClient)(context.GetLBActivity());

            return lbActivity.ExistUnreceivedReward();
        }

        /// <summary>
        /// 获取与目标任务相关的支援任务的个数，和是否有支援任务需要完成
        /// </summary>
        /// <returns></returns>
        public static KeyValuePair<bool, int> GetSubStoryQuestCount()
        {
            // Reads ProjectXPlayerContext.Instance instead of GameManager. The pair returned is
            // (something waits for reward confirmation, count of unfinished related story quests);
            // whenever Key is true the count is 0, because those paths return early and discard
            // the running total.
            ProjectXPlayerContext context = ProjectXPlayerContext.Instance;
            if (context == null)
            {
                return new KeyValuePair<bool, int>(false, 0);
            }

            LogicBlockQuestBase lbQuest = context.GetLBQuest();
            // Without a current chapter goal quest there is nothing to count, so the result is
            // (false, 0) and no red dot.
            LBProcessingQuestBase goalQuest = lbQuest.GetCurrChapterGoalQuest();
            if (goalQuest == null)
            {
                return new KeyValuePair<bool, int>(false, 0);
            }

            // Counts two sources: unfinished chapter sub-item quests named in the goal's
            // completion conditions, plus processing Story quests whose branch config points back
            // to the goal.
            int targetCount = 0;

            List<QuestCompleteCondInfo> completeCondList = goalQuest.GetCompleteCondList();

            foreach (QuestCompleteCondInfo completeCond in completeCondList)
            {
                // Each completion condition of the goal quest is read as naming a sub quest, with
                // P1 used as that quest's config id.
                int subQuestId = completeCond.P1;

                // Sub quests already finished drop out of the count.
                if (lbQuest.IsQuestCompleted(subQuestId))
                {
                    continue;
                }

                LBProcessingQuestBase subQuest = lbQuest.GetFirstProcessingQuestByConfigId(subQuestId);
                // Only a sub quest that is currently processing and is a chapter sub-item quest
                // counts; a condition whose quest has not been accepted yet is skipped rather than
                // counted.
                if (subQuest == null || subQuest.IsChapterSubItemQuest() == false)
                {
                    continue;
                }

                // The first sub quest waiting for confirmation ends the scan at once: with three
                // unfinished sub quests where the second waits, the result is (true, 0), not a
                // count of 1 or 3.
                if (subQuest.IsCompleteWaitConfirm())
                {
                    return new KeyValuePair<bool, int>(true, 0);
                }

                targetCount++;
            }

            // 如果自身需要领取完成奖励，那么就在右上角显示一个小红点
            if (goalQuest.IsCompleteWaitConfirm())
            {
                // Checked after the loop, so a waiting sub quest is found first; both paths give
                // the same (true, 0) answer.
                return new KeyValuePair<bool, int>(true, 0);
            }

            // Second pass over every processing quest, independent of the goal's condition list,
            // to add branch story quests tied to this chapter goal.
            foreach (LBProcessingQuestBase quest in lbQuest.GetProcessingQuestList())
            {
                // Only Story type quests are looked at here; every other type is skipped before
                // any config lookup.
                if (quest.GetConfInfo().QuestType != QuestType.QuestType_Story)
                {
                    continue;
                }

                // The branch config is looked up by the quest's id; quests with no branch entry
                // give null and are not counted.
                ConfigDataChapterBranchQuestInfo confBranchQuest = ConfigDataHelper.ConfigDataLoader.GetConfigDataChapterBranchQuestInfo(quest.GetQuestId());
                // A quest counts only when its branch entry names this exact goal quest as its
                // related chapter goal.
                if (confBranchQuest != null && confBranchQuest.RelativeChapterGoalQuestId == goalQuest.GetQuestId())
                {
                    targetCount++;
                }
            }

            // Reaching here means nothing waits for confirmation, so Key is false and Value is the
            // combined count from both passes.
            return new KeyValuePair<bool, int>(false, targetCount);
        }

        /// <summary>
        /// 主界面返回按钮角标状态：故事以及任务和签到数量
        /// </summary>
        /// <param name="showRedPint"></param>
        public static int ShowStoryAndQuestConerTip(out bool showRedPint, out bool showRedCount)
        {
            // Key is the visible processing quest count and Value the background count (signals
            // plus waiting quests). Example: Key 3, Value 2, story pair (false, 1), no sign-in
            // reward gives showRedPint false, showRedCount true and a return of 2.
            KeyValuePair<int, int> countPair = GetAcceptAndUnAccpetQuestCount();
            bool isExistSignInReward = IsExistUnreceivedRewardInActivity();
            KeyValuePair<bool, int> storyPair = GetSubStoryQuestCount();

            // The red dot is shown for an unclaimed activity reward or for a story quest waiting
            // for confirmation, independent of the counts.
            showRedPint = isExistSignInReward || storyPair.Key;
            // showRedCount follows only the background count, not the processing quest count.
            showRedCount = countPair.Value > 0;

            // With background work present its count is returned; otherwise processing quests and
            // related story quests are added. Example: Key 3, Value 0, story count 1 gives 4 with
            // showRedCount false.
            return showRedCount ? countPair.Value : (countPair.Key + storyPair.Value);
        }
        /// <summary>
        /// int 普通任务（进行中）, int 背景任务（可接取和信号）
        /// </summary>
        /// <returns> int 普通任务（进行中）, int 背景任务（可接取和信号）</returns>
        public static KeyValuePair<int, int> GetAcceptAndUnAccpetQuestCount()
        {
            // Returns (0, 0) when there is no ProjectXPlayerContext, so the corner tip shows
            // nothing rather than failing.
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context == null)
            {
                return new KeyValuePair<int, int>(0, 0);
            }

            List<LBProcessingQuestBase> questList = context.GetLBQuest().GetProcessingQuestList();

            // Starts from the full processing list size and subtracts each quest that
            // IsShowInQuestList hides, so 5 processing quests with 2 hidden give 3.
            int active = questList.Count;

            foreach (LBProcessingQuestBase quest in questList)
            {
                // A quest whose config info is null also counts as hidden, since IsShowInQuestList
                // returns false for null.
                if (IsShowInQuestList(quest.GetConfInfo()) == false)
                {
                    active--;
                }
            }

            int free = 0;

            // Every manual signal and every emergency signal is added with no type filter, unlike
            // the quests below.
            List<LBSignalManualBase> signalList = context.GetLBSignal().GetManualSignalList();
            free += signalList.Count;
            free += context.GetLBSignal().GetEmergencySignalList().Count;

            // Quests waiting to be accepted are counted only if their type would be shown in the
            // quest list.
            List<QuestWaitForAcceptInfo> waitForAcceptList = context.GetLBQuest().GetQuestWaitForAcceptList();
            int unaccpetQuest = 0;
            foreach (QuestWaitForAcceptInfo waitAccpetQuest in waitForAcceptList)
            {
                // The config is looked up by the waiting entry's quest id; a missing config gives
                // null and the quest is not counted.
                ConfigDataQuestInfo configDataQuestInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(waitAccpetQuest.m_questId);
                if (IsShowInQuestList(configDataQuestInfo))
                {
                    unaccpetQuest++;
                }
            }
            // Background count is the sum of shown waiting quests and all signals; e.g. 2 waiting
            // quests plus 1 manual and 1 emergency signal gives 4.
            int bgQuestCount = unaccpetQuest + free;

            // Key is the visible processing count, Value the background count;
            // ShowStoryAndQuestConerTip depends on this order.
            return new KeyValuePair<int, int>(active, bgQuestCount);
        }

        /// <summary>
        /// 掌控度达到可升级的大地图数量
        /// </summary>
        public static int GetFactionAcceptAndUnAccpetQuestCount()
        {
            // Adds up the values returned for four grand factions, one call each; the sum is the
            // same in any order and adds no other faction.
            int t = FactionCreditDetailUITask.GetEnouthCreditLevelRewardInfo(GrandFaction.GrandFaction_ECD);
            t += FactionCreditDetailUITask.GetEnouthCreditLevelRewardInfo(GrandFaction.GrandFaction_NEF);
            t += FactionCreditDetailUITask.GetEnouthCreditLevelRewardInfo(GrandFaction.GrandFaction_RS);
            t += FactionCreditDetailUITask.GetEnouthCreditLevelRewardInfo(GrandFaction.GrandFaction_OE);
            return t;
        }

        /// <summary>
        /// Decides which quest types belong in the quest list and its counts; any type not named
        /// below is shown by default.
        /// </summary>
        private static bool IsShowInQuestList(ConfigDataQuestInfo questInfo)
        {
            // A null config is treated as not shown, which the callers rely on when a config
            // lookup fails.
            if (questInfo != null)
            {
                // Every type listed in this group is always hidden from every part of the quest
                // list.
                switch (questInfo.QuestType)
                {
                    case QuestType.QuestType_ChapterGoal:       // 章任务     ：主界面故事期切换UI显示--章节目标信息
                    case QuestType.QuestType_DrivingLicense:    // 实习生证书 ：首次进入游戏强制引导
                    case QuestType.QuestType_ChapterSubItem:    // 章节子任务 ：主界面故事期切换UI显示--章节目标子项
                    case QuestType.QuestType_CelestialScan_SolarSystemScan://星系探索任务，只有在发现星系界面才能看到
                    case QuestType.QuestType_CelestialScan_StarScan://恒星探索任务，只有扫描界面才能看到
                    case QuestType.QuestType_CelestialScan_PlanetScan://行星探索任务，只有扫描界面才能看到
                    case QuestType.QuestType_BattlePass://BP任务界面显示
                    case QuestType.QuestType_RechargeTrigger://充值触发任务界面显示
                    case QuestType.QuestType_Activity://活动任务界面显示
                        {
                            // 这些类型的任务不能显示在任务列表的任何部分
                            return false;
                        }
                    // Branch story quests are shown only when their extra config exists and is not
                    // marked as a puzzle; a missing extra config hides them too.
                    case QuestType.QuestType_BranchStory://支线任务：只显示在故事期故事章节下，其余正常显示
                        {
                            // 谜题不显示在任务列表内
                            ConfigDataBranchStoryQuestExInfo ex = ConfigDataHelper.ConfigDataLoader.GetConfigDataBranchStoryQuestExInfo(questInfo.ID);
                            if (ex == null || ex.IsPuzzle == true)
                            {
                                return false;
                            }
                            return true;
                        }
                    default:
                        {
                            return true;
                        }
                }
            }

            return false;
        }

        #endregion

        #region QuestReward

        /// <summary>
        /// 获得接取任务时候的任务实际奖励
        /// </summary>
        /// <param name="quest"></param>
        /// <returns></returns>
        public static List<QuestRewardInfo> GetAcceptQuestRealReward(LBProcessingQuestBase quest)
        {
            // Builds a new list of real rewards for an accepted quest: each configured entry has
            // its amount rescaled by the quest block. The input quest's own reward list is not
            // changed by this method.
            List<QuestRewardInfo> reward = new List<QuestRewardInfo>();

            // These direct casts have no null check, unlike the corner-tip helpers, so this method
            // expects a ProjectXPlayerContext to be set before it is called.
            LogicBlockQuestBase lbQuest = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBQuest();
            LogicBlockCharacterBase lbChar = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBCharacter();
            LogicBlockCharacterFactionBase lbCharFaction = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBCharacterFaction();

            // Rewards are handled in their configured order and the output keeps that order,
            // except that grand faction entries can be dropped when they do not resolve.
            foreach (QuestRewardInfo r in quest.GetReward())
            {
                switch (r.RewardType)
                {
                    case QuestRewardType.QuestRewardType_Exp:
                        {

                            // For experience the amount sits in P1; it is replaced by the real
                            // value from the quest block, converted from uint to int.
                            uint expValue = lbQuest.GetRealAddExp(quest, r.P1);
                            QuestRewardInfo rInfo = new QuestRewardInfo();
                            rInfo.RewardType = r.RewardType;
                            rInfo.P1 = (int)expValue;
                            rInfo.P2 = r.P2;
                            rInfo.P3 = r.P3;
                            reward.Add(rInfo);
                            break;
                        }
                    case QuestRewardType.QuestRewardType_Currency:
                        {
                            // For currency P1 is the currency type and P2 the base amount; only P2
                            // is replaced with the real amount.
                            int currencyValue = lbQuest.GetRealAddCurrencyCount(quest, (CurrencyType)r.P1, r.P2);
                            QuestRewardInfo rInfo = new QuestRewardInfo();
                            rInfo.RewardType = r.RewardType;
                            rInfo.P1 = r.P1;
                            rInfo.P2 = currencyValue;
                            rInfo.P3 = r.P3;
                            reward.Add(rInfo);
                            break;
                        }
                    case QuestRewardType.QuestRewardType_Item:
                        {
                            // For items P1 is the item type, P2 the item id and P3 the count; only
                            // P3 is rescaled.
                            int itemCount = lbQuest.GetRealRewardItemCount(quest, r.P3);
                            QuestRewardInfo rInfo = new QuestRewardInfo();
                            rInfo.RewardType = r.RewardType;
                            rInfo.P1 = r.P1;
                            rInfo.P2 = r.P2;
                            rInfo.P3 = itemCount;
                            reward.Add(rInfo);
                            break;
                        }
                    case QuestRewardType.QuestRewardType_BindItem:
                        {
                            // Bound items use the same parameter layout and the same count
                            // rescaling as plain items.
                            int itemCount = lbQuest.GetRealRewardItemCount(quest, r.P3);
                            QuestRewardInfo rInfo = new QuestRewardInfo();
                            rInfo.RewardType = r.RewardType;
                            rInfo.P1 = r.P1;
                            rInfo.P2 = r.P2;
                            rInfo.P3 = itemCount;
                            reward.Add(rInfo);
                            break;
                        }
                    case QuestRewardType.QuestRewardType_GrandFactionItem:
                        {
                            // For grand faction rewards P1 is a config id that lists one item per
                            // grand faction; the entry matching the player's home faction becomes
                            // a plain Item reward.
                            ConfigDataQuestGrandFactionRewardInfo configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestGrandFactionRewardInfo(r.P1);
                            if (configInfo != null)
                            {
                                //在随机的几个大地图阵营的物品配置里面找到自己所属的地图阵营，然后得到物品和数量
                                foreach (QuestGrandFactionRewardInfoRewardList itemInfo in configInfo.RewardList)
                                {
                                    // The first entry whose faction equals the player's home
                                    // faction is taken; if none matches or the config is missing,
                                    // no reward is added for this entry.
                                    if (itemInfo.GrandFaction == lbChar.GetMotherLand())
                                    {
                                        // The configured ItemCount of the matched entry is the
                                        // base that gets rescaled, in the same way as P3 for plain
                                        // items.
                                        int count = lbQuest.GetRealRewardItemCount(quest, itemInfo.ItemCount);
                                        reward.Add(new QuestRewardInfo()
                                        {
                                            RewardType = QuestRewardType.QuestRewardType_Item,
                                            P1 = (int)itemInfo.ItemType,
                                            P2 = itemInfo.ItemId,
                                            P3 = count
                                        });
                                        break;
                                    }
                                }
                            }

                            break;
                        }
                    case QuestRewardType.QuestRewardType_GrandFactionBindItem:
                        {
                            // Same resolution as the previous case, but the produced entry is a
                            // BindItem reward instead of an Item reward.
                            ConfigDataQuestGrandFactionRewardInfo configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestGrandFactionRewardInfo(r.P1);
                            if (configInfo != null)
                            {
                                //在随机的几个大地图阵营的物品配置里面找到自己所属的地图阵营，然后得到物品和数量
                                foreach (QuestGrandFactionRewardInfoRewardList itemInfo in configInfo.RewardList)
                                {
                                    if (itemInfo.GrandFaction == lbChar.GetMotherLand())
                                    {
                                        int count = lbQuest.GetRealRewardItemCount(quest, itemInfo.ItemCount);
                                        reward.Add(new QuestRewardInfo()
                                        {
                                            RewardType = QuestRewardType.QuestRewardType_BindItem,
                                            P1 = (int)itemInfo.ItemType,
                                            P2 = itemInfo.ItemId,
                                            P3 = count
                                        });
                                        break;
                                    }
                                }
                            }

                            break;
                        }

                    case QuestRewardType.QuestRewardType_FactionCredit:
                        {
                            // Faction credit is copied with P1 and P2 only; P3 keeps its default,
                            // and the amount is scaled later by GetFactionCreditValByRewadInfo
                            // when shown.
                            QuestRewardInfo rInfo = new QuestRewardInfo();
                            rInfo.RewardType = r.RewardType;
                            rInfo.P1 = r.P1;
                            rInfo.P2 = r.P2;
                            reward.Add(rInfo);
                        }
                        break;
                    default:
                        {
                            // Every other reward type is added unchanged from the quest's own
                            // list.
                            reward.Add(r);
                            break;
                        }
                }
            }

            return reward;
        }

        /// <summary>
        /// 获取任务配置对应的奖励（包含任务奖励和任务附加奖励）
        /// </summary>
        /// <param name="confQuestInfo"> 任务配置 </param>
        /// <param name="level">用来计算任务奖励的玩家等级</param>
        public static void GetQuestRewardInfoByQuestConf(ConfigDataQuestInfo confQuestInfo, out List<QuestRewardInfo> realRewardList, out List<QuestRewardInfo> configRewardList, int level)
        {
            // Works from config alone, for quests not yet accepted: configured rewards plus
            // addition rewards chosen by quest level, then rescaled like GetAcceptQuestRealReward
            // but with bonus and pool factors.
            List<QuestRewardInfo> rewardList = confQuestInfo.RewardList;
            // The level goes through GetQuestShowLevelByQuestConf, so passing 0 makes the level
            // come from the config or from the completion solar system.
            ConfigDataQuestAdditionRewardInfo confQuestAdditionRewardInfo = LBProcessingQuestBase.GetQuestAdditionRewardConf(confQuestInfo, GetQuestShowLevelByQuestConf(confQuestInfo, level));
            if (confQuestAdditionRewardInfo != null)
            {
                // Addition rewards are merged only when a matching addition config exists;
                // otherwise the base list is used as is.
                rewardList = LBProcessingQuestBase.CombineQuestRewardInfoList(rewardList, confQuestAdditionRewardInfo.RewardList);
            }
            // configRewardList is set before any context lookup, so both out lists are assigned
            // even on the early return below.
            configRewardList = rewardList;

            LogicBlockQuestClient lbQuest = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBQuest();
            // Without a quest block the real list is the same list object as the config list, with
            // no rescaling.
            if (lbQuest == null)
            {
                realRewardList = configRewardList;
                return;
            }

            LogicBlockCharacterBase lbChar = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBCharacter();
            LogicBlockCharacterFactionBase lbCharFaction = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBCharacterFaction();

            float osFactor = 0;
            // The bonus multiplier for an unaccepted quest is used only when the call reports
            // success; otherwise it is forced back to 0.
            if (!lbQuest.GetRewardBonusMultiForUnacceptQuest(confQuestInfo, out osFactor))
            {
                osFactor = 0;
            }

            float solarSystemPoolFactor, globalPoolFactor;
            // Two pool factors are read: experience uses the global one and currency the solar
            // system one; item counts use neither.
            lbQuest.GetSolarSystemPoolCountReduceForUnaccptQuest(confQuestInfo, out solarSystemPoolFactor, out globalPoolFactor);

            List<QuestRewardInfo> reward = new List<QuestRewardInfo>();

            foreach (QuestRewardInfo r in rewardList)
            {
                switch (r.RewardType)
                {
                    case QuestRewardType.QuestRewardType_Exp:
                        {
                            // Experience uses osFactor and the global pool factor; the result is
                            // converted from uint to int into P1.
                            uint expValue = lbQuest.GetRealAddExp(confQuestInfo, r.P1, osFactor, globalPoolFactor);
                            QuestRewardInfo rInfo = new QuestRewardInfo();
                            rInfo.RewardType = r.RewardType;
                            rInfo.P1 = (int)expValue;
                            rInfo.P2 = r.P2;
                            rInfo.P3 = r.P3;
                            reward.Add(rInfo);
                            break;
                        }
                    case QuestRewardType.QuestRewardType_Currency:
                        {
                            // For currency a faction-credit factor for this currency type is added
                            // to osFactor before the amount is computed.
                            osFactor += LogicBlockQuestBase.GetFactionCreditCurrencyFactor(confQuestInfo, (CurrencyType)r.P1, (ProjectXPlayerContext)GameManager.Instance.PlayerContext);

                            // The real amount replaces P2, with the solar system pool factor
                            // applied on top of osFactor.
                            int currencyValue = lbQuest.GetRealAddCurrencyCount(confQuestInfo, (CurrencyType)r.P1, r.P2, osFactor, solarSystemPoolFactor);
                            QuestRewardInfo rInfo = new QuestRewardInfo();
                            rInfo.RewardType = r.RewardType;
                            rInfo.P1 = r.P1;
                            rInfo.P2 = currencyValue;
                            rInfo.P3 = r.P3;
                            reward.Add(rInfo);
                            break;
                        }
                    case QuestRewardType.QuestRewardType_Item:
                        {
                            // Item counts use osFactor only; P1 and P2 stay as configured.
                            int itemCount = lbQuest.GetRealRewardItemCount(confQuestInfo, r.P3, osFactor);
                            QuestRewardInfo rInfo = new QuestRewardInfo();
                            rInfo.RewardType = r.RewardType;
                            rInfo.P1 = r.P1;
                            rInfo.P2 = r.P2;
                            rInfo.P3 = itemCount;
                            reward.Add(rInfo);
                            break;
                        }
                    case QuestRewardType.QuestRewardType_BindItem:
                        {
                            int itemCount = lbQuest.GetRealRewardItemCount(confQuestInfo, r.P3, osFactor);
                            QuestRewardInfo rInfo = new QuestRewardInfo();
                            rInfo.RewardType = r.RewardType;
                            rInfo.P1 = r.P1;
                            rInfo.P2 = r.P2;
                            rInfo.P3 = itemCount;
                            reward.Add(rInfo);
                            break;
                        }
                    case QuestRewardType.QuestRewardType_GrandFactionItem:
                        {
                            // Resolved against the player's home faction exactly as in
                            // GetAcceptQuestRealReward, but the count is rescaled with osFactor.
                            ConfigDataQuestGrandFactionRewardInfo configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestGrandFactionRewardInfo(r.P1);
                            if (configInfo != null)
                            {
                                //在随机的几个大地图阵营的物品配置里面找到自己所属的地图阵营，然后得到物品和数量
                                foreach (QuestGrandFactionRewardInfoRewardList itemInfo in configInfo.RewardList)
                                {
                                    // Only the first matching faction entry is used; no match or a
                                    // missing config adds nothing for this reward.
                                    if (itemInfo.GrandFaction == lbChar.GetMotherLand())
                                    {
                                        int count = lbQuest.GetRealRewardItemCount(confQuestInfo, itemInfo.ItemCount, osFactor);
                                        reward.Add(new QuestRewardInfo()
                                        {
                                            RewardType = QuestRewardType.QuestRewardType_Item,
                                            P1 = (int)itemInfo.ItemType,
                                            P2 = itemInfo.ItemId,
                                            P3 = count
                                        });
                                        break;
                                    }
                                }
                            }

                            break;
                        }
                    case QuestRewardType.QuestRewardType_GrandFactionBindItem:
                        {
                            // Bind variant of the grand faction case; the resolved entry becomes a
                            // BindItem reward.
                            ConfigDataQuestGrandFactionRewardInfo configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestGrandFactionRewardInfo(r.P1);
                            if (configInfo != null)
                            {
                                //在随机的几个大地图阵营的物品配置里面找到自己所属的地图阵营，然后得到物品和数量
                                foreach (QuestGrandFactionRewardInfoRewardList itemInfo in configInfo.RewardList)
                                {
                                    if (itemInfo.GrandFaction == lbChar.GetMotherLand())
                                    {
                                        int count = lbQuest.GetRealRewardItemCount(confQuestInfo, itemInfo.ItemCount, osFactor);
                                        reward.Add(new QuestRewardInfo()
                                        {
                                            RewardType = QuestRewardType.QuestRewardType_BindItem,
                                            P1 = (int)itemInfo.ItemType,
                                            P2 = itemInfo.ItemId,
                                            P3 = count
                                        });
                                        break;
                                    }
                                }
                            }

                            break;
                        }
                    case QuestRewardType.QuestRewardType_FactionCredit:
                        {
                            // Faction credit passes through with P1 and P2; the display value is
                            // computed later.
                            QuestRewardInfo rInfo = new QuestRewardInfo();
                            rInfo.RewardType = r.RewardType;
                            rInfo.P1 = r.P1;
                            rInfo.P2 = r.P2;
                            reward.Add(rInfo);
                            break;
                        }
                    default:
                        {
                            // Other reward types are passed through untouched.
                            reward.Add(r);
                            break;
                        }
                }
            }

            realRewardList = reward;
        }

        public static int GetFactionCreditValByRewadInfo(QuestRewardInfo confRewardItem)
        {
            // Only faction credit rewards are valid input; any other type is logged as an error
            // and yields 0.
            if (confRewardItem.RewardType != QuestRewardType.QuestRewardType_FactionCredit)
            {
                Debug.LogError(" GetFactionCreditValByRewadInfo  Error  " + confRewardItem.RewardType.ToString());
                return 0;
            }

            LogicBlockCharacterFactionBase lbCharFaction = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBCharacterFaction();
            // P1 is the base credit and P2 the faction whose credit factor is applied; the real
            // value is truncated to int.
            int credit = (int)LogicBlockQuestBase.GetRealAddFactionCredit(confRewardItem.P1, lbCharFaction.GetFactionCreditFactor(confRewardItem.P2));
            // The shown value is one tenth of the credit, rounded up: a credit of 25 gives 2.5 and
            // then 3.
            return Mathf.CeilToInt(credit * 0.1f);
        }

        /// <summary>
        /// 返回指定的随机物品额外奖励
        /// </summary>
        /// <returns>ItemDropInfo中Id</returns>
        public static int GetQuestRandomRewardItemDropInfoId(ConfigDataQuestInfo confQuestInfo, int level)
        {
            // A quest with no addition reward list has no random item drop, reported as 0.
            if (confQuestInfo.AdditionRewardListId == 0)
            {
                return 0;
            }

            // The addition config is chosen by the quest's show level, so the same quest can give
            // a different drop id at different levels.
            ConfigDataQuestAdditionRewardInfo confQuestAdditionRewardInfo = LBProcessingQuestBase.GetQuestAdditionRewardConf(confQuestInfo, GetQuestShowLevelByQuestConf(confQuestInfo, level));
            if (confQuestAdditionRewardInfo != null)
            {
                // Returns the drop id stored in the addition config; a missing config also yields
                // 0.
                return confQuestAdditionRewardInfo.ItemDropInfoId;
            }

            return 0;
        }

        public static string GetQuestRewardIconResPathWithInfo(QuestRewardInfo rewardInfo)
        {
            // Read before the switch for the grand faction case; the other cases do not use it.
            LogicBlockCharacterBase lbChar = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBCharacter();

            switch (rewardInfo.RewardType)
            {
                // Item rewards use P1 as the store item type and P2 as the item id.
                case QuestRewardType.QuestRewardType_Item:
                case QuestRewardType.QuestRewardType_BindItem:
                    return ClientStoreItemBaseHelper.GetItemIconResFullPath((StoreItemType)rewardInfo.P1, rewardInfo.P2);
                case QuestRewardType.QuestRewardType_Currency:
                    // For currency, P1 (the currency type) is passed as the id under the currency
                    // store item type.
                    return ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency, rewardInfo.P1);
                case QuestRewardType.QuestRewardType_FactionCredit:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/RpIconImage.png@RpIconImage";
                case QuestRewardType.QuestRewardType_Buff:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Money4IconImage.png@Money4IconImage";
                case QuestRewardType.QuestRewardType_Exp:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/ExpIconImage.png@ExpIconImage";
                case QuestRewardType.QuestRewardType_GrandFactionItem:
                case QuestRewardType.QuestRewardType_GrandFactionBindItem:
                    {
                        // Grand faction rewards show the icon of the item for the player's home
                        // faction.
                        ConfigDataQuestGrandFactionRewardInfo configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestGrandFactionRewardInfo(rewardInfo.P1);
                        if (configInfo != null)
                        {
                            foreach (QuestGrandFactionRewardInfoRewardList rewardList in configInfo.RewardList)
                            {
                                if (rewardList.GrandFaction == lbChar.GetMotherLand())
                                {
                                    return ClientStoreItemBaseHelper.GetItemIconResFullPath(rewardList.ItemType, rewardList.ItemId);
                                }
                            }
                        }

                        // No matching faction entry or no config leaves the switch and returns an
                        // empty path.
                        break;
                    }
                case QuestRewardType.QuestRewardType_GuildTradeMoney:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Army_TradeMoney.png@Army_TradeMoney";
                case QuestRewardType.QuestRewardType_SolarSystemFlourish:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Honor.png@Honor";
            }

            // Any type not listed, such as an unknown reward type, returns an empty string rather
            // than null.
            return string.Empty;
        }

        public static string GetBattleQuestRewardIconResPathWithInfo(QuestRewardInfo rewardInfo)
        {
            // Battle UI variant: same layout as GetQuestRewardIconResPathWithInfo except for
            // currency and experience icons, and it has no case for faction credit, guild trade
            // money or solar system flourish, which therefore get an empty path.
            LogicBlockCharacterBase lbChar = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBCharacter();

            switch (rewardInfo.RewardType)
            {
                case QuestRewardType.QuestRewardType_Item:
                case QuestRewardType.QuestRewardType_BindItem:
                    return ClientStoreItemBaseHelper.GetItemIconResFullPath((StoreItemType)rewardInfo.P1, rewardInfo.P2);
                case QuestRewardType.QuestRewardType_Currency:
                    // Currency here uses the battle currency icon chosen by currency type instead
                    // of the store item icon.
                    return ClientStoreItemBaseHelper.GetBattleCurrencyIconResFullPath((CurrencyType)rewardInfo.P1);
                case QuestRewardType.QuestRewardType_Buff:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Money4IconImage.png@Money4IconImage";
                case QuestRewardType.QuestRewardType_Exp:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/ExpIconImage.png@ExpIconImage";
                case QuestRewardType.QuestRewardType_GrandFactionItem:
                case QuestRewardType.QuestRewardType_GrandFactionBindItem:
                    // Grand faction rewards resolve the icon from the home faction entry, just as
                    // in the non-battle version.
                    ConfigDataQuestGrandFactionRewardInfo configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestGrandFactionRewardInfo(rewardInfo.P1);
                    if (configInfo != null)
                    {
                        foreach (QuestGrandFactionRewardInfoRewardList rewardList in configInfo.RewardList)
                        {
                            if (rewardList.GrandFaction == lbChar.GetMotherLand())
                            {
                                return ClientStoreItemBaseHelper.GetItemIconResFullPath(rewardList.ItemType, rewardList.ItemId);
                            }
                        }
                    }

                    break;
            }

            return string.Empty;
        }

        public static string GetFactionCreditoIconResFullPath(int bigFactionId)
        {
            // Faction id 0 is logged as an error and replaced with 11 so that an icon can still be
            // looked up.
            if (bigFactionId == 0)
            {
                Debug.LogError("GetFactionCreditoIconResFullPath In Quest Error:" + bigFactionId);
                bigFactionId = 11;
            }
            ConfigDataFactionInfo factionConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataFactionInfo(bigFactionId);
            // The icon path is built from the faction credit folder and the icon path stored in
            // the faction config.
            string iconResPath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/FactionCredit/", factionConf.IconResPath);
            return iconResPath;
        }

        public static string GetRewardValueWithInfo(QuestRewardInfo rewardInfo)
        {
            // Read before the switch for the grand faction case only.
            LogicBlockCharacterBase lbChar = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBCharacter();

            switch (rewardInfo.RewardType)
            {
                // The amount field differs by type: P3 for items, P2 for currency and buffs, P1
                // for experience, guild trade money and solar system flourish.
                case QuestRewardType.QuestRewardType_Item:
                case QuestRewardType.QuestRewardType_BindItem:
                    return rewardInfo.P3.ToString();
                case QuestRewardType.QuestRewardType_Currency:
                    return rewardInfo.P2.ToString();
                case QuestRewardType.QuestRewardType_FactionCredit:
                    {
                        // Faction credit shows the scaled value, one tenth of the real credit
                        // rounded up.
                        int value = GetFactionCreditValByRewadInfo(rewardInfo);
                        return value.ToString();
                    }
                case QuestRewardType.QuestRewardType_Buff:
                    return rewardInfo.P2.ToString();
                case QuestRewardType.QuestRewardType_Exp:
                    return rewardInfo.P1.ToString();
                case QuestRewardType.QuestRewardType_GrandFactionItem:
                case QuestRewardType.QuestRewardType_GrandFactionBindItem:
                    {
                        ConfigDataQuestGrandFactionRewardInfo configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestGrandFactionRewardInfo(rewardInfo.P1);
                        if (configInfo != null)
                        {
                            foreach (QuestGrandFactionRewardInfoRewardList rewardList in configInfo.RewardList)
                            {
                                if (rewardList.GrandFaction == lbChar.GetMotherLand())
                                {
                                    // Shows the configured ItemCount of the home faction entry,
                                    // without the rescaling GetAcceptQuestRealReward applies.
                                    return rewardList.ItemCount.ToString();
                                }
                            }
                        }

                        break;
                    }
                case QuestRewardType.QuestRewardType_GuildTradeMoney:
                case QuestRewardType.QuestRewardType_SolarSystemFlourish:
                    {
                        return rewardInfo.P1.ToString();
                    }
            }

            // Unmatched grand faction rewards and unlisted types give an empty string.
            return string.Empty;
        }

        public static string GetRewardStringWithInfo(QuestRewardInfo rewardInfo)
        {
            // The pick-success string is a format that wraps the per-type description built below.
            string pickItemSuccessDesc = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_PickDropBoxItemSuccess);
            string rewardDesc = string.Empty;

            switch (rewardInfo.RewardType)
            {
                case QuestRewardType.QuestRewardType_Item:
                case QuestRewardType.QuestRewardType_BindItem:
                    // Item descriptions come from SolarSystemUIHelper using type P1, id P2 and
                    // count P3.
                    rewardDesc = global::EllaLio.ProjectX.Runtime.UI.SolarSystemUIHelper.GetDropBoxItemDescStr((StoreItemType)rewardInfo.P1, rewardInfo.P2, rewardInfo.P3);
                    break;
                case QuestRewardType.QuestRewardType_Currency:
                    // Currency text is the currency name followed by two spaces and the amount in
                    // P2.
                    rewardDesc = string.Format("{0}  {1}", StringFormatUtil.GetCurrencyTypeName((CurrencyType)rewardInfo.P1), rewardInfo.P2);
                    break;
                case QuestRewardType.QuestRewardType_Exp:
                    rewardDesc = string.Format("{0}  {1}", StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ExperienceValue), rewardInfo.P1);
                    break;
                case QuestRewardType.QuestRewardType_GrandFactionItem:
                case QuestRewardType.QuestRewardType_GrandFactionBindItem:
                    {
                        ConfigDataQuestGrandFactionRewardInfo configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestGrandFactionRewardInfo(rewardInfo.P1);

                        // This case alone checks that a player context exists before reading the
                        // character block; without one the description stays empty.
                        if (configInfo != null && GameManager.Instance.PlayerContext != null)
                        {
                            LogicBlockCharacterBase lbChar = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBCharacter();
                            foreach (QuestGrandFactionRewardInfoRewardList rewardList in configInfo.RewardList)
                            {
                                if (rewardList.GrandFaction == lbChar.GetMotherLand())
                                {
                                    // The first home faction entry supplies type, id and the
                                    // configured count for the description.
                                    rewardDesc = global::EllaLio.ProjectX.Runtime.UI.SolarSystemUIHelper.GetDropBoxItemDescStr(rewardList.ItemType, rewardList.ItemId, rewardList.ItemCount);
                                    break;
                                }
                            }
                        }
                    }
                    break;
                case QuestRewardType.QuestRewardType_FactionCredit:
                    string factionCreditSucDesc = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GetFactionCreditRewardTips);
                    // The faction credit format gets the faction name from P2 and the raw P1
                    // amount, not the scaled value shown by GetRewardValueWithInfo.
                    rewardDesc = string.Format(factionCreditSucDesc, StringFormatUtil.GetGrandFactionNameByFactionID(rewardInfo.P2), rewardInfo.P1);
                    break;
            }

            // Types with no case here, such as buffs, and unresolved grand faction rewards return
            // null, not an empty string, so callers must handle null.
            if (string.IsNullOrEmpty(rewardDesc))
            {
                return null;
            }

            // The per-type description is placed into the pick-success format as its only
            // argument.
            return string.Format(pickItemSuccessDesc, rewardDesc);
        }
        #endregion

        #region QuestPublicInfo

        public static string QuestDescParamReplaceByTypeInfo(ConfigDataQuestInfo questInfo)
        {
            // A null config returns an empty string instead of looking up a description.
            if (questInfo == null)
            {
                return string.Empty;
            }

            // The raw description comes from the default string table by the quest's key.
            string rawStr = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(questInfo.DescStrKey);
            // Parameter values are prepared from the quest's id and its configured parameter type
            // and info lists before formatting.
            List<FormatStringParamInfo> descParamInfoList = StringFormatUtil.PrepareQuestDescFormatStringParamInfos(questInfo.ID, questInfo.FormatStringParamTypeList, questInfo.FormatStringParamInfoList);
            // The raw text and the prepared parameters are combined into the final description.
            string outputStr = StringFormatUtil.ParseFormatString(rawStr, questInfo.FormatStringParamTypeList, descParamInfoList);
            return outputStr;
        }

        /// <summary>
        /// Level precedence: a nonzero level argument wins, then a nonzero configured Level, then a
        /// value derived from the completion solar system. Example: argument 0, configured Level 0,
        /// LevelMulti 2 and a level config with Level 10 give 12.
        /// </summary>
        private static int GetQuestLevelByQuestConf(ConfigDataQuestInfo confQuestInfo, int level)
        {
            int questLevel = 0;
            if (level != 0)
            {
                // Any nonzero argument is returned unchanged, so callers pass 0 to ask for the
                // quest's own level.
                return level;
            }
            if (confQuestInfo.Level != 0)
            {

                questLevel = confQuestInfo.Level;
            }
            else
            {
                // 配置表里面等级为0，那就需要根据解决方案来算
                int targerSolarSystemId = GetQuestCompleteSolarSystemId(confQuestInfo);

                // 先取行星段还是星系短，不同的距离对应不同的难度等级
                int sizeLevel = CommonLogicUtil.GetSolarSystemDifficultLevel(targerSolarSystemId);
                // The solar system's difficulty level is used as the key into the quest level
                // table.
                ConfigDataQuestLevelInfo confQuestLevelInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestLevelInfo(sizeLevel);

                if (confQuestLevelInfo != null)
                {
                    // LevelMulti is added to, not multiplied with, the table level.
                    return confQuestInfo.LevelMulti + confQuestLevelInfo.Level;
                }
            }
            // Reached with the configured Level, or with 0 when the level table has no entry for
            // the difficulty.
            return questLevel;
        }

        public static int GetQuestShowLevelByQuestConf(ConfigDataQuestInfo confQuestInfo, int level)
        {
            // Public entry point to the private level calculation; it adds no logic of its own.
            return GetQuestLevelByQuestConf(confQuestInfo, level);
        }

        public static int GetQuestCompleteSolarSystemId(ConfigDataQuestInfo confQuest)
        {
            // Returns 0 when there is no ProjectXPlayerContext or quest block, which
            // GetQuestAcceptSolarSystemId treats as no completion system.
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                LogicBlockQuestClient lbQuest = context.GetLBQuest();
                if (lbQuest != null)
                {
                    return lbQuest.GetQuestCompleteSolarSystemId(confQuest);
                }
            }

            return 0;
        }

        public static NpcDNId GetQuestCompleteNpcDNId(ConfigDataQuestInfo confQuest)
        {
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                LogicBlockQuestClient lbQuest = context.GetLBQuest();
                if (lbQuest != null)
                {
                    // Asks the quest block for the completion NPC by quest id; null is returned
                    // when no context or block exists.
                    return lbQuest.GetCompletedNpcDNIdByQuestId(confQuest.ID, confQuest);
                }
            }

            return null;
        }
        public static NpcDNId GetQuestAcceptNpcDNId(ConfigDataQuestInfo confQuest)
        {
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                LogicBlockQuestClient lbQuest = context.GetLBQuest();
                if (lbQuest != null)
                {
                    // Same lookup for the NPC that hands out the quest; null without a context or
                    // quest block.
                    return lbQuest.GetAccepteNpcDNIdByQuestId(confQuest.ID, confQuest);
                }
            }

            return null;
        }

        public static string GetQuestRecommendShipIconResPath(ConfigDataQuestInfo confQuestInfo)
        {
            ShipType shipType = confQuestInfo.RecommendShipType;

            // The recommended ship type from config is mapped to its icon path by
            // ClientStoreItemBaseHelper.
            return ClientStoreItemBaseHelper.GetShipTypeIconByShipType(shipType);
        }

        #endregion

        #region JumpCount

        public static string GetFreeSignalQuestSimpleName(ConfigDataQuestInfo confQuestInfo)
        {
            // Returns a localized short name only for the four free-signal quest types; every
            // other type returns null.
            string name = null;
            switch (confQuestInfo.QuestType)
            {
                case QuestType.QuestType_FreeSignal_Engineer:
                    name = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_QuestTypeName_FreeSingalEngineer);
                    break;
                case QuestType.QuestType_FreeSignal_Explorer:
                    name = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_QuestTypeName_FreeSingalExplorer);
                    break;
                case QuestType.QuestType_FreeSignal_Scientist:
                    name = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_QuestTypeName_FreeSingalScientist);
                    break;
                case QuestType.QuestType_FreeSignal_Soldier:
                    name = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_QuestTypeName_FreeSingalSoldier);
                    break;
                default:
                    break;
            }

            return name;
        }

        public static string GetJumpCountForAcceptQuest(LBProcessingQuestBase quest)
        {
            // An accepted quest measures jumps to its completion solar system.
            return GetJumpCountForQuest(quest.IsPuzzleGameQuest(), quest.GetCompleteSolarSystemId());
        }

        public static string GetJumpCountForUnAcceptQuest(ConfigDataQuestInfo confQuest)
        {
            // An unaccepted quest measures jumps to where it is accepted, and is a puzzle quest
            // when its type is the puzzle-game science explore type.
            return GetJumpCountForQuest(confQuest.QuestType == QuestType.QuestType_ScienceExplore_PuzzleGame, GetQuestAcceptSolarSystemId(confQuest));
        }

        private static string GetJumpCountForQuest(bool isPuzzleQuest, int solarSystemId)
        {
            // The solar system is looked up before the puzzle check, but either a puzzle quest or
            // an unknown system gives the placeholder.
            GDBSolarSystemSimpleInfo gdbSolarInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
            if (isPuzzleQuest || gdbSolarInfo == null)
            {
                return QuestUIHelper.UnknownStr;
            }

            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Without a ProjectXPlayerContext the distance cannot be measured, so the placeholder
            // is returned.
            if (context == null)
            {
                return QuestUIHelper.UnknownStr;
            }

            // Distance is measured from the player's current solar system to the target.
            int distance = context.GetGDBHelper().CalcSolarSystemJumpDistance(context.GetLBCharacter().GetSolarSystemId(), solarSystemId);
            // A negative distance is treated as unreachable or unknown and also shows the
            // placeholder.
            if (distance < 0)
            {
                return QuestUIHelper.UnknownStr;
            }

            // The distance number and the localized jump unit are joined by the string helper,
            // e.g. 4 becomes 4 plus the jump unit.
            return StringFormatUtil.GetStringByTwoNounsConcatenation(distance.ToString(), StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_DistanceUnitJump));
        }

        public static int GetQuestAcceptSolarSystemId(ConfigDataQuestInfo confQuest)
        {
            // A null config returns the player's current solar system id.
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (confQuest == null)
            {
                return context.CurrSolarSystemInfo.Id;
            }

            int targetSolarSystemId = 0;
            LogicBlockQuestClient lbQuest = context.GetLBQuest();
            // Order of choice: the accept NPC's solar system when it is nonzero, then the quest's
            // completion solar system, then the player's current one.
            NpcDNId npcDNId = lbQuest.GetAccepteNpcDNIdByQuestId(confQuest.ID, confQuest);
            if (npcDNId != null && npcDNId.SolarSystemId != 0)
            {
                targetSolarSystemId = npcDNId.SolarSystemId;
            }
            else if (GetQuestCompleteSolarSystemId(confQuest) != 0)
            {
                // Used only when the accept NPC gives no solar system and the completion system is
                // nonzero.
                targetSolarSystemId = GetQuestCompleteSolarSystemId(confQuest);
            }
            else
            {
                // Falling back to the current solar system makes the jump count 0 for quests with
                // no known location.
                targetSolarSystemId = context.CurrSolarSystemInfo.Id;
            }

            return targetSolarSystemId;
        }

        #endregion

        #region QuestCond

        public static string GetQuestCompleteCondString(ConfigDataQuestInfo confQuestInfo, List<string> criticalInfoStrList = null, bool isAbbrFaction = false)
        {
            // Returns as soon as a condition of a handled type is found, so only the first
            // describable condition is shown; conditions that hit the default case are skipped and
            // the loop moves on.
            foreach (QuestCompleteCondInfo completeCond in confQuestInfo.CompleteCondList)
            {
                switch (completeCond.CondType)
                {
                    case QuestCompleteCondType.QuestCompleteCondType_KillMonster:
                        string format = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_QuestCompleteCond_KillMonster);
                        // The monster name is read from the NPC monster config named by P1.
                        string name = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcMonsterInfo(completeCond.P1).NameStrKey);
                        // criticalInfoStrList, when supplied, receives each name or key string
                        // placed into the description, in the order they appear.
                        if (criticalInfoStrList != null)
                        {
                            criticalInfoStrList.Add(name);
                        }
                        return string.Format(format, name);
                    case QuestCompleteCondType.QuestCompleteCondType_SceneEvent:
                        if (!string.IsNullOrEmpty(confQuestInfo.SceneEventCompleteCondDescStrKey))
                        {
                            // Lazy match, so each <key>…</key> pair is captured separately even
                            // when a line holds several pairs.
                            Regex r = new Regex("<key>(.+?)</key>");

                            // The scene event description string may contain the <key> tags; the
                            // matched inner texts are collected before the tags are removed.
                            string strWithKey = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(confQuestInfo.SceneEventCompleteCondDescStrKey);
                            if (criticalInfoStrList != null)
                            {
                                // Tag contents are collected only when a list was passed; the
                                // returned string is stripped of tags either way.
                                MatchCollection matches = r.Matches(strWithKey);
                                foreach (Match match in matches)
                                {
                                    criticalInfoStrList.Add(match.Groups[1].Value);
                                }
                            }

                            // 将关键字信息替换
                            return strWithKey.Replace("<key>", string.Empty).Replace("</key>", string.Empty);
                        }
                        else
                        {
                            return string.Empty;
                        }
                    case QuestCompleteCondType.QuestCompleteCondType_NpcDialog:
                        {
                            // 完成任务的NPC
                            NpcDNId questCompNpcDNId = GetQuestCompleteNpcDNId(confQuestInfo);

                            bool isMissionNpc;

                            // Talker info for the completion NPC, resolved with the quest's
                            // environment type; isMissionNpc is then used to pick the name.
                            ConfigDataNpcTalkerInfo confNpcTalkerInfo = NPCChatHelper.GetNpcTalkerInfoByNpcDNId(questCompNpcDNId, out isMissionNpc, confQuestInfo.EnvTypeId);
                            string compNpcName = NPCChatHelper.GetNpcNameByTalkerInfo(confNpcTalkerInfo, isMissionNpc);

                            // 完成任务的NPC所在的空间站
                            GDBSolarSystemInfo gdbSolarInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(questCompNpcDNId.SolarSystemId);
                            // The space station name comes from the NPC's solar system data and
                            // station id.
                            string compNpcSpaceStationName = CommonLogicUtil.GetSpaceStationName(gdbSolarInfo, questCompNpcDNId.SpaceStationId);
                            string format1 = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_QuestListDialog_TalkToNpc);

                            if (criticalInfoStrList != null)
                            {
                                criticalInfoStrList.Add(compNpcSpaceStationName);
                                criticalInfoStrList.Add(compNpcName);
                            }

                            // Format arguments are the space station first and the NPC name
                            // second; the critical list follows the same order.
                            return string.Format(format1, compNpcSpaceStationName, compNpcName);
                        }
                    case QuestCompleteCondType.QuestCompleteCondType_CommitItem:
                        {
                            // 完成任务的NPC
                            NpcDNId questCompNpcDNId = GetQuestCompleteNpcDNId(confQuestInfo);

                            bool isMissionNpc;

                            ConfigDataNpcTalkerInfo confNpcTalkerInfo = NPCChatHelper.GetNpcTalkerInfoByNpcDNId(questCompNpcDNId, out isMissionNpc, confQuestInfo.EnvTypeId);
                            string compNpcName = NPCChatHelper.GetNpcNameByTalkerInfo(confNpcTalkerInfo, isMissionNpc);

                            string format1 = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_QuestListDialog_CommitItem);
                            // P1 is the store item type and P2 the item id of the item to hand in;
                            // its name key is resolved from the item config.
                            object questItemInfo = ClientStoreItemBaseHelper.GetItemConfigData((StoreItemType)completeCond.P1, completeCond.P2);
                            string questItemNameStrKey = ClientStoreItemBaseHelper.GetItemNameStringKey((StoreItemType)completeCond.P1, questItemInfo);
                            string questItemName = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(questItemNameStrKey);

                            if (criticalInfoStrList != null)
                            {
                                // For item hand-ins the critical list gets the NPC name first and
                                // the item name second.
                                criticalInfoStrList.Add(compNpcName);
                                criticalInfoStrList.Add(questItemName);
                            }

                            return string.Format(format1, compNpcName, questItemName);
                        }
                    case QuestCompleteCondType.QuestCompleteCondType_Level:
                    case QuestCompleteCondType.QuestCompleteCondType_Tech:
                    case QuestCompleteCondType.QuestCompleteCondType_ProduceItem:
                        // These condition types end the search with an empty string, even if a
                        // later condition could be described.
                        return string.Empty;
                    case QuestCompleteCondType.QuestCompleteCondType_SolarSystemScanPlanetCount:
                        // isAbbrFaction selects the compact range form; otherwise a localized
                        // format string is filled with the same two values.
                        if (isAbbrFaction)
                        {
                            // P1 and P2 are shown as a range, e.g. 3 and 8 give "3 - 8".
                            return string.Format("{0} - {1}", completeCond.P1.ToString(), completeCond.P2.ToString());
                        }
                        else
                        {
                            string format2 = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionQuestScanPlanetCountDesc);
                            return string.Format(format2, completeCond.P1.ToString(), completeCond.P2.ToString());
                        }
                    case QuestCompleteCondType.QuestCompleteCondType_SolarSystemScanIsInfected:
                        if (isAbbrFaction)
                        {
                            // The two infection texts differ only in which string table entry is
                            // used.
                            return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionCreditTraceQuestPlanetIsInfectedText);
                        }
                        else
                        {
                            return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionQuestScanIsInfectedDesc);
                        }
                    case QuestCompleteCondType.QuestCompleteCondType_StarScanStarRadius:
                        if (isAbbrFaction)
                        {
                            // Both bounds get the kilometre unit appended, and the range ends with
                            // a trailing space.
                            return string.Format("{0} - {1} ", completeCond.P1.ToString() + StringFormatUtil.GetUnitKmeterString(), completeCond.P2.ToString() + StringFormatUtil.GetUnitKmeterString());
                        }
                        else
                        {
                            string format3 = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionQuestStarRadiusDesc);
                            return string.Format(format3, completeCond.P1.ToString() + StringFormatUtil.GetUnitKmeterString(), completeCond.P2.ToString() + StringFormatUtil.GetUnitKmeterString());
                        }
                    case QuestCompleteCondType.QuestCompleteCondType_StarScanStarAge:
                        if (isAbbrFaction)
                        {
                            // Each bound is multiplied by 1E+09 and shown in scientific form with
                            // up to three decimals, e.g. P1 = 45 gives 4.5E+10 followed by the age
                            // unit.
                            return string.Format("{0} - {1} ", (completeCond.P1 * 1E+09).ToString("#.###E+00") + StringFormatUtil.GetAEONStringFormat(), (completeCond.P2 * 1E+09).ToString("#.###E+00") + StringFormatUtil.GetAEONStringFormat());
                        }
                        else
                        {
                            string format3 = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionQuestStarScanStarAgeDesc);
                            return string.Format(format3, (completeCond.P1 * 1E+09).ToString("#.###E+00") + StringFormatUtil.GetAEONStringFormat(), (completeCond.P2 * 1E+09).ToString("#.###E+00") + StringFormatUtil.GetAEONStringFormat());
                        }
                    case QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetType:
                        // The planet type name comes from the planet config named by P1.
                        ConfigDataGEPlanetDataInfo planetConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataGEPlanetDataInfo(completeCond.P1);
                        if (isAbbrFaction)
                        {
                            return GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(planetConf.NameStrKey);
                        }
                        else
                        {
                            string format4 = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionQuestScanPlanetTypeDesc);
                            return string.Format(format4, GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(planetConf.NameStrKey));
                        }
                    case QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetMass:
                        if (isAbbrFaction)
                        {
                            // The range bounds are both derived from P1, multiplied by 10E+21 and
                            // by 10E+22, then formatted in scientific form with the kilogram unit.
                            return string.Format("{0} - {1} ", (completeCond.P1 * 10E+21).ToString("#.###E+00") + StringFormatUtil.GetUnitKilogramString(), (completeCond.P1 * 10E+22).ToString("#.###E+00") + StringFormatUtil.GetUnitKilogramString());
                        }
                        else
                        {
                            string format5 = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionQuestScanPlanetMass);
                            return string.Format(format5,
                                (completeCond.P1 * 10E+21).ToString("#.###E+00") + StringFormatUtil.GetUnitKilogramString(),
                                (completeCond.P1 * 10E+22).ToString("#.###E+00") + StringFormatUtil.GetUnitKilogramString()
                            );
                        }
                    case QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetGravity:
                        if (isAbbrFaction)
                        {
                            // Each bound is scaled by 0.1, e.g. P1 = 15 shows as 1.5 followed by
                            // the gravity unit.
                            return string.Format("{0} - {1} ", (completeCond.P1 * 0.1f).ToString() + StringFormatUtil.GetUnitGravityUnitString(), (completeCond.P2 * 0.1f).ToString() + StringFormatUtil.GetUnitGravityUnitString());
                        }
                        else
                        {
                            string format6 = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionQuestScanPlanetGravity);
                            return string.Format(format6,
                                (completeCond.P1 * 0.1f).ToString() + StringFormatUtil.GetUnitGravityUnitString(),
                                (completeCond.P2 * 0.1f).ToString() + StringFormatUtil.GetUnitGravityUnitString()
                            );
                        }
                    default:
                        // Unhandled condition types do not end the search; the next condition is
                        // tried.
                        break;
                }
            }
            // Reached when the list is empty or no condition matched a handled type.
            return string.Empty;
        }
        /// <summary>
        /// Describes the current progress of an accepted quest: the server-side processing info is
        /// found by instance id so that kill progress can be shown next to the condition text.
        /// </summary>
        public static string GetProcessingQuestCompCondString(LBProcessingQuestBase quest, List<string> criticalInfoStrList = null)
        {
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context == null)
            {
                return string.Empty;
            }

            List<QuestProcessingInfo> processingQuestInfoList = context.GetQuestDC().GetProcessingQuestList();
            QuestProcessingInfo processingQuestInfo = null;
            foreach (QuestProcessingInfo info in processingQuestInfoList)
            {
                // Matching is by instance id, so two copies of the same quest config are told
                // apart.
                if (info.m_instanceId == quest.GetInstanceId())
                {
                    processingQuestInfo = info;
                    break;
                }
            }

            // A quest missing from the processing list gets no text at all.
            if (processingQuestInfo == null)
            {
                return string.Empty;
            }

            List<QuestCompleteCondInfo> completeCondInfoList = quest.GetCompleteCondList();
            // Index i is shared with m_completeCondParamList, so the progress list must be in the
            // same order as the condition list.
            for (int i = 0; i < completeCondInfoList.Count; ++i)
            {
                QuestCompleteCondInfo completeCond = completeCondInfoList[i];
                switch (completeCond.CondType)
                {
                    case QuestCompleteCondType.QuestCompleteCondType_ScienceExploreQuestComplete:
                        // Science explore completion conditions are skipped and the search moves
                        // on to the next condition.
                        break;
                    case QuestCompleteCondType.QuestCompleteCondType_KillMonster:
                        string format = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_QuestCompleteCond_KillMonster);
                        string name = string.Empty;
                        // A missing monster config leaves the name empty instead of failing, and
                        // the empty name still goes into the critical list.
                        ConfigDataNpcMonsterInfo npcMonsterInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcMonsterInfo(completeCond.P1);
                        if (npcMonsterInfo != null)
                        {
                            name = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(npcMonsterInfo.NameStrKey);
                        }

                        if (criticalInfoStrList != null)
                        {
                            criticalInfoStrList.Add(name);
                        }
                        // Progress below the target P2 is coloured red, otherwise green; e.g. 3
                        // kills of 5 shows red "3/5", 5 of 5 shows green.
                        if (processingQuestInfo.m_completeCondParamList[i] < completeCond.P2)
                        {
                            return string.Format(format, name) + string.Format(": <color=red>{0}/{1}</color>", processingQuestInfo.m_completeCondParamList[i], completeCond.P2);
                        }
                        else
                        {
                            return string.Format(format, name) + string.Format(": <color=green>{0}/{1}</color>", processingQuestInfo.m_completeCondParamList[i], completeCond.P2);
                        }

                    case QuestCompleteCondType.QuestCompleteCondType_NpcDialog:
                        {
                            // The NPC comes from the accepted quest itself rather than from
                            // config, unlike GetQuestCompleteCondString.
                            NpcDNId npcDNId = quest.GetCompleteCondNpcDNId();
                            if (npcDNId != null)
                            {
                                string npcName = CommonLogicUtil.GetNpcNameByNpcDNId(npcDNId);
                                GDBSolarSystemInfo npcSolarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemInfo(npcDNId.SolarSystemId);
                                string format1 = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_QuestListDialog_TalkToNpc);
                                string spaceStationName = CommonLogicUtil.GetSpaceStationName(npcSolarSystemInfo, npcDNId.SpaceStationId);

                                if (criticalInfoStrList != null)
                                {
                                    criticalInfoStrList.Add(spaceStationName);
                                    criticalInfoStrList.Add(npcName);
                                }

                                return string.Format(format1, CommonLogicUtil.GetSpaceStationName(npcSolarSystemInfo, npcDNId.SpaceStationId), npcName);
                            }

                            // Two empty entries are still added when the NPC is unknown, so the
                            // critical list always grows by two for this condition.
                            if (criticalInfoStrList != null)
                            {
                                criticalInfoStrList.Add(string.Empty);
                                criticalInfoStrList.Add(string.Empty);
                            }
                            return string.Empty;
                        }
                    case QuestCompleteCondType.QuestCompleteCondType_CommitItem:
                        {
                            NpcDNId npcDNId = quest.GetCompleteCondNpcDNId();
                            if (npcDNId != null)
                            {
                                string npcName = CommonLogicUtil.GetNpcNameByNpcDNId(npcDNId);
                                string format1 = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_QuestListDialog_CommitItem);
                                object questItemInfo = ClientStoreItemBaseHelper.GetItemConfigData((StoreItemType)completeCond.P1, completeCond.P2);
                                string questItemNameStrKey = ClientStoreItemBaseHelper.GetItemNameStringKey((StoreItemType)completeCond.P1, questItemInfo);
                                string questItemName = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(questItemNameStrKey);
                                string questItemStr = string.Format(format1, npcName, questItemName);
                                // Progress for item hand-ins is the player's current count of that
                                // item, compared against the required count in P3.
                                int currItemCount = StoreItemUIHelper.GetCurrentItemCount((StoreItemType)completeCond.P1, completeCond.P2);

                                // Holding at least P3 items shows green, e.g. 4 of 3 is green and
                                // 2 of 3 is red.
                                if (currItemCount >= completeCond.P3)
                                {
                                    questItemStr += string.Format(" <color=green>{0}/{1}</color>", currItemCount, completeCond.P3);
                                }
                                else
                                {
                                    questItemStr += string.Format(" <color=red>{0}/{1}</color>", currItemCount, completeCond.P3);
                                }

                                if (criticalInfoStrList != null)
                                {
                                    criticalInfoStrList.Add(npcName);
                                    criticalInfoStrList.Add(questItemName);
                                }

                                return questItemStr;
                            }

                            // As with NPC dialog, two empty entries keep the critical list the
                            // same length when no NPC is found.
                            if (criticalInfoStrList != null)
                            {
                                criticalInfoStrList.Add(string.Empty);
                                criticalInfoStrList.Add(string.Empty);
                            }
                            return string.Empty;
                        }
                    case QuestCompleteCondType.QuestCompleteCondType_SceneEvent:
                        if (!string.IsNullOrEmpty(quest.GetConfInfo().SceneEventCompleteCondDescStrKey))
                        {
                            Regex r = new Regex("<key>(.+?)</key>");
                            string strWithKey = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(quest.GetConfInfo().SceneEventCompleteCondDescStrKey);
                            if (criticalInfoStrList != null)
                            {
                                MatchCollection matches = r.Matches(strWithKey);
                                foreach (Match match in matches)
                                {
                                    criticalInfoStrList.Add(match.Groups[1].Value);
                                }
                            }
                            // Each matched pair is replaced by its inner text; a tag that has no
                            // matching partner stays in the string, unlike the plain Replace calls
                            // in GetQuestCompleteCondString.
                            return r.Replace(strWithKey, "$1");
                        }
                        else
                        {
                            return string.Empty;
                        }

                    case QuestCompleteCondType.QuestCompleteCondType_Level:
                    case QuestCompleteCondType.QuestCompleteCondType_Tech:
                    case QuestCompleteCondType.QuestCompleteCondType_ProduceItem:
                        // These types return empty immediately and stop the search.
                        return string.Empty;

                    case QuestCompleteCondType.QuestCompleteCondType_PuzzleGameComplete:
                        // Puzzle completion uses a fixed localized description with no parameters.
                        return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ScienceExplore_PuzzleGameCompleteCondDesc);
                    case QuestCompleteCondType.QuestCompleteCondType_SolarSystemScanPlanetCount:
                        string format2 = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionQuestScanPlanetCountDesc);
                        // Scan conditions use the same localized formats as the non-abbreviated
                        // forms in GetQuestCompleteCondString.
                        return string.Format(format2, completeCond.P1.ToString(), completeCond.P2.ToString());
                    case QuestCompleteCondType.QuestCompleteCondType_SolarSystemScanIsInfected:
                        return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionQuestScanIsInfectedDesc);
                    case QuestCompleteCondType.QuestCompleteCondType_StarScanStarRadius:
                        string format3 = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionQuestStarRadiusDesc);
                        return string.Format(format3,
                            completeCond.P1.ToString() + StringFormatUtil.GetUnitKmeterString(),
                            completeCond.P2.ToString() + StringFormatUtil.GetUnitKmeterString()
                        );
                    case QuestCompleteCondType.QuestCompleteCondType_StarScanStarAge:
                        string format4 = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionQuestStarScanStarAgeDesc);
                        // Star age bounds are scaled by 1E+09 and shown in scientific form with
                        // the age unit.
                        return string.Format(format4,
                            (completeCond.P1 * 1E+09).ToString("#.###E+00") + StringFormatUtil.GetAEONStringFormat(),
                            (completeCond.P2 * 1E+09).ToString("#.###E+00") + StringFormatUtil.GetAEONStringFormat()
                        );
                    case QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetType:
                        string format5 = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionQuestScanPlanetTypeDesc);
                        // Planet type name comes from the planet config named by P1.
                        ConfigDataGEPlanetDataInfo planetConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataGEPlanetDataInfo(completeCond.P1);
                        return string.Format(format5, GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(planetConf.NameStrKey));
                    case QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetMass:
                        string format6 = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionQuestScanPlanetMass);
                        // Both bounds are derived from P1, as in the non-abbreviated form of
                        // GetQuestCompleteCondString.
                        return string.Format(format6,
                            (completeCond.P1 * 10E+21).ToString("#.###E+00") + StringFormatUtil.GetUnitKilogramString(),
                            (completeCond.P1 * 10E+22).ToString("#.###E+00") + StringFormatUtil.GetUnitKilogramString()
                        );
                    case QuestCompleteCondType.QuestCompleteCondType_PlanetScanPlanetGravity:
                        string format7 = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_FactionQuestScanPlanetGravity);
                        // Gravity bounds are P1 and P2 scaled by 0.1 with the gravity unit.
                        return string.Format(format7,
                            (completeCond.P1 * 0.1f).ToString() + StringFormatUtil.GetUnitGravityUnitString(),
                            (completeCond.P2 * 0.1f).ToString() + StringFormatUtil.GetUnitGravityUnitString()
                        );
                    default:
                        break;
                }
            }

            // Reached when no condition produced text, including lists that hold only skipped or
            // unknown types.
            return string.Empty;
        }

        #endregion

        #region QuestIcon

        /// <summary>
        /// anyFactionId is used only for faction quests, where it picks the faction credit icon;
        /// the default of 11 applies when the caller gives none.
        /// </summary>
        public static string GetQuestIconResPath(QuestType qstType, int anyFactionId = 11)
        {
            switch (qstType)
            {
                case QuestType.QuestType_Story:
                case QuestType.QuestType_BranchStory:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/StroyQuestIconImage.png@StroyQuestIconImage";

                case QuestType.QuestType_ScienceExplore_PuzzleGame:
                case QuestType.QuestType_ScienceExplore:
                    // Puzzle and science explore quests share their icon with activity quests.
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/ActiveQuestIconImage.png@ActiveQuestIconImage";
                case QuestType.QuestType_FreeSignal_Engineer:
                case QuestType.QuestType_FreeSignal_Scientist:
                case QuestType.QuestType_FreeSignal_Soldier:
                case QuestType.QuestType_FreeSignal_Explorer:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/FreeQuestIconImage.png@FreeQuestIconImage";
                case QuestType.QuestType_Activity:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/ActiveQuestIconImage.png@ActiveQuestIconImage";
                case QuestType.QuestType_Faction:
                    // Faction quests go through GetFactionCreditoIconResFullPath, which also turns
                    // id 0 into 11.
                    return GetFactionCreditoIconResFullPath(anyFactionId);
            }
            // Quest types without an icon get an empty path.
            return string.Empty;
        }

        #endregion

        #region QuestListUtil

        /// <summary>
        /// 返回任务是否是限时类型
        /// </summary>
        public static bool IsQuestMustCompleteInTime(ConfigDataQuestInfo questInfo)
        {
            // A quest is time-limited when any of its completion conditions is a TimeOut
            // condition.
            foreach (QuestCompleteCondInfo info in questInfo.CompleteCondList)
            {
                if (info.CondType == QuestCompleteCondType.QuestCompleteCondType_TimeOut)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsEmergencySignalQuest(ConfigDataQuestInfo questInfo)
        {
            // Direct cast with no null check, so a player context must be set; the quest counts as
            // emergency when the signal block has an emergency signal for its id.
            LogicBlockSignalBase lbSignal = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBSignal();
            return lbSignal.GetEmergencySignalByQuestId(questInfo.ID) != null;
        }

        public static bool IsProcessingQuestTimeout(LBProcessingQuestBase quest, out string strLeftTime, out float leftPerc)
        {
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The limit in seconds comes from the first TimeOut condition's P1; the deadline is
            // the accept time plus that limit.
            DateTime acceptTime = quest.GetAcceptTime();
            int timeoutSecond = 0;
            foreach (QuestCompleteCondInfo confInfo in quest.GetConfInfo().CompleteCondList)
            {
                if (confInfo.CondType == QuestCompleteCondType.QuestCompleteCondType_TimeOut)
                {
                    timeoutSecond = confInfo.P1;
                    break;
                }
            }

            // With no TimeOut condition the limit stays 0, so the deadline equals the accept time.
            DateTime expiryTime = acceptTime.AddSeconds(timeoutSecond);
            // No context or a deadline that has passed reports a timeout with zero time and zero
            // fraction left.
            if (context == null || expiryTime <= context.GetCurrServerTime())
            {
                strLeftTime = "00:00:00";
                leftPerc = 0;
                return true;
            }

            TimeSpan timeSpan = expiryTime.Subtract(context.GetCurrServerTime());
            strLeftTime = StringFormatUtil.ConvertTimpSpanToString(timeSpan);
            // Fraction of the limit still left: a 3600 second limit accepted 900 seconds ago
            // leaves 2700 seconds, so 0.75.
            leftPerc = (float)(timeSpan.TotalSeconds / timeoutSecond);
            return false;
        }

        public static bool IsSignalTimeout(LBSignalBase signal, out string strLeftTime, out float leftPerc)
        {
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Signals carry their own expiry time, so no condition search is needed.
            DateTime expiryTime = signal.GetExpiryTime();
            // Expired or context-less signals report zero time left and a fraction of 0.
            if (context == null || expiryTime <= context.GetCurrServerTime())
            {
                strLeftTime = "00:00:00";
                leftPerc = 0;
                return true;
            }

            TimeSpan timeSpan = expiryTime.Subtract(context.GetCurrServerTime());
            strLeftTime = StringFormatUtil.ConvertTimpSpanToString(timeSpan);
            // Remaining seconds are divided by the configured ExpiryTime; the fraction stays
            // within 0–1 only if ExpiryTime is in seconds.
            leftPerc = (float)(timeSpan.TotalSeconds / signal.GetConfInfo().ExpiryTime);
            return false;
        }
        #endregion

        #region VirtualBuff
        public static List<string> CollectVirtualBuffIconResPath(List<string> resList)
        {
            // Appends five fixed icon paths to the caller's list and returns that same list, so
            // repeated calls add them again.
            resList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_VirtualBuff_DailyExtraRewardQuest.png@Icon_VirtualBuff_DailyExtraRewardQuest");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_VirtualBuff_PlayerSovereignty.png@Icon_VirtualBuff_PlayerSovereignty");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_VirtualBuff_PoolCount.png@Icon_VirtualBuff_PoolCount");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_VirtualBuff_PoolCount_Red.png@Icon_VirtualBuff_PoolCount_Red");
            resList.Add("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Icon_VirtualBuff_SpecialQuest.png@Icon_VirtualBuff_SpecialQuest");
            return resList;
        }

        public static Dictionary<VirtualBuffCategory, List<VirtualBuffDesc>> GetVirtualBuffSortList(List<VirtualBuffDesc> virtualBuffList)
        {
            // The dictionary is built with VirtualBuffCategoryTypeComparer as its key comparer.
            Dictionary<VirtualBuffCategory, List<VirtualBuffDesc>> VirtualBuffCategoryAndVirtualBuff = new Dictionary<VirtualBuffCategory, List<VirtualBuffDesc>>(new VirtualBuffCategoryTypeComparer());

            List<VirtualBuffDesc> militaryBuff = new List<VirtualBuffDesc>();
            List<VirtualBuffDesc> economicBuff = new List<VirtualBuffDesc>();
            List<VirtualBuffDesc> personalBuff = new List<VirtualBuffDesc>();
            List<VirtualBuffDesc> solarSystemBuff = new List<VirtualBuffDesc>();

            // Buffs whose type has no case below are left out of every category.
            foreach (VirtualBuffDesc buffInfo in virtualBuffList)
            {
                switch (buffInfo.m_bufType)
                {
                    case VirtualBufType.SpecialQuest:
                        personalBuff.Add(buffInfo);
                        break;
                    case VirtualBufType.DailyExtraRewardQuest:
                        personalBuff.Add(buffInfo);
                        break;
                    // Pool count and sovereignty buffs are placed in both the economic and the
                    // solar system lists, so one buff can appear twice in the result.
                    case VirtualBufType.QuestPoolCount:
                        economicBuff.Add(buffInfo);
                        solarSystemBuff.Add(buffInfo);
                        break;
                    case VirtualBufType.DelegateMissionPoolCount:
                        economicBuff.Add(buffInfo);
                        solarSystemBuff.Add(buffInfo);
                        break;
                    case VirtualBufType.PlayerSovereignty:
                        economicBuff.Add(buffInfo);
                        solarSystemBuff.Add(buffInfo);
                        break;
                }
            }

            // Each category list is sorted by buff type value, using VirtualBuffDescComparer.
            militaryBuff.Sort(VirtualBuffDescComparer);
            economicBuff.Sort(VirtualBuffDescComparer);
            personalBuff.Sort(VirtualBuffDescComparer);
            solarSystemBuff.Sort(VirtualBuffDescComparer);

            // All four category keys are always present in the result, each with a list that may
            // be empty.
            VirtualBuffCategoryAndVirtualBuff.Add(VirtualBuffCategory.Military, militaryBuff);
            VirtualBuffCategoryAndVirtualBuff.Add(VirtualBuffCategory.Economic, economicBuff);
            VirtualBuffCategoryAndVirtualBuff.Add(VirtualBuffCategory.Personal, personalBuff);
            VirtualBuffCategoryAndVirtualBuff.Add(VirtualBuffCategory.SolarSystem, solarSystemBuff);

            return VirtualBuffCategoryAndVirtualBuff;
        }       

        static int VirtualBuffDescComparer(VirtualBuffDesc buffA, VirtualBuffDesc buffB)
        {
            // Orders by the integer value of the buff type, ascending; e.g. values 3 and 1 give 2,
            // so the second buff sorts first.
            return (int)buffA.m_bufType - (int)buffB.m_bufType;
        }
        #endregion

        #region game over relative helper

        public static bool IsPlayerLossWhenDeadInQuest(ConfigDataQuestInfo conf)
        {
            // A null config or a missing scene counts as the player not losing the ship.
            return conf != null && IsPlayerShipDestroyInScene(conf.QuestSceneId);
        }

        public static bool IsPlayerLossWhenDeadInSignal(ConfigDataSignalInfo conf)
        {
            // Same check for a signal config, using its scene id.
            return conf != null && IsPlayerShipDestroyInScene(conf.SceneId);
        }

        public static bool IsPlayerLossWhenDeadInSpaceSignal(ConfigDataSpaceSignalInfo conf)
        {
            // Same check for a space signal config, using its scene id.
            return conf != null && IsPlayerShipDestroyInScene(conf.SceneId);
        }

        private static bool IsPlayerShipDestroyInScene(int id)
        {
            // The scene config is read by id; its PlayerShipDestroy flag decides the answer.
            ConfigDataSceneInfo sceneInfo = global::EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo(id);
            if (sceneInfo != null)
            {
                return sceneInfo.PlayerShipDestroy;
            }

            // Unknown scene ids give false rather than an error.
            return false;
        }
        #endregion
        /// <summary>
        /// 用于获取指定类型的第一个有效的信号任务
        /// </summary>
        public static LBSignalManualQuest GetFristSignalWithType(QuestType type)
        {
            // Returns the first manual signal, in list order, whose quest type matches; null when
            // none matches or there is no ProjectXPlayerContext.
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                foreach (LBSignalManualQuest item in context.GetLBSignal().GetManualSignalList())
                {
                    if (item.GetQuestInfo().QuestType == type)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

    }
}

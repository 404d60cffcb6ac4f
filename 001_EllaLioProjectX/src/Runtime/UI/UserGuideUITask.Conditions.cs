/*
 * Evaluates guide conditions read from config against the player's live state, the open UI
 * screens, or arguments supplied by the caller. The list checks combine single results with AND or
 * OR and stop as soon as the outcome is known. CheckSingleCondition and CheckExtraSingleCondition
 * dispatch on ConditionType to one predicate per kind, passing Param1 (and Param2 for store items)
 * and the caller's runtime arguments. Player-state predicates fetch the player context from
 * GameManager on every call, and UI predicates look up tasks by name through UIManager. Nothing is
 * cached between calls, so each result reflects the state at the moment of the check.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System.Linq.Expressions;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
	public partial class UserGuideUITask : UserGuideUITaskBase
	{
        /// <summary>
        /// All conditions must hold. An empty list yields true, and evaluation stops at the first
        /// false.
        /// </summary>
        protected static bool CheckConfigConditionListAnd(UITaskBase task, List<UserGuideConditionInfo> conditionList, params object[] param)
        {
            // Conditions run in config order. For example, with [LevelGreater 10, QuestFinished 5]
            // and a level 8 player, the level check fails and the quest check is never reached.
            foreach (var conditionInfo in conditionList)
            {
                var result = CheckSingleCondition(task, conditionInfo, param);
                if (result == false)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Same AND rule as the plain condition list, applied to the extra conditions. An empty
        /// list is true.
        /// </summary>
        protected static bool CheckExtraConfigConditionListAnd(UITaskBase task,
            List<ExtraUserGuideConditionInfo> conditionList, params object[] param)
        {
            // Each entry goes through CheckExtraSingleCondition, which handles only
            // StoreHasAnyItem. Entries of any other type pass, so such a list can only fail on a
            // store check.
            foreach (var conditionInfo in conditionList)
            {
                var result = CheckExtraSingleCondition(task, conditionInfo, param);
                if (result == false)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// At least one condition must hold. An empty list yields false.
        /// </summary>
        protected static bool CheckConfigConditionListOr(UITaskBase task, List<UserGuideConditionInfo> conditionList, params object[] param)
        {
            // Stops at the first true. For example, with [QuestFinished 5, LevelGreater 10], a
            // player who has finished quest 5 passes without the level being read.
            foreach (var conditionInfo in conditionList)
            {
                var result = CheckSingleCondition(task, conditionInfo, param);
                if (result == true)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Param1 and Param2 come from config and their meaning depends on ConditionType. Unknown
        /// types fail the check, so a condition that is not handled never lets a guide start by
        /// accident.
        /// </summary>
        protected static bool CheckSingleCondition(UITaskBase task, UserGuideConditionInfo condition, params object[] param)
        {
            // Every listed case overwrites this value and the default sets false, so the initial
            // true is never returned unchanged.
            var result = true;
            switch (condition.ConditionType)
            {
                case UserGuideConditionType.UserGuideConditionType_LevelGreater:
                    // Param1 is the level threshold, and both directions include the threshold
                    // itself.
                    result = CheckLevel(condition.Param1, true);
                    break;
                case UserGuideConditionType.UserGuideConditionType_LevelLess:
                    result = CheckLevel(condition.Param1, false);
                    break;
                case UserGuideConditionType.UserGuideConditionType_QuestFinished:
                    result = CheckQuestFinishedOrNot(condition.Param1, true);
                    break;
                case UserGuideConditionType.UserGuideConditionType_QuestNotFinished:
                    result = CheckQuestFinishedOrNot(condition.Param1, false);
                    break;
                case UserGuideConditionType.UserGuideConditionType_GuideStepFinished:
                    result = CheckUserGuideStepFinished(condition.Param1);
                    break;
                case UserGuideConditionType.UserGuideConditionType_WithMotherShip:
                    result = CheckIsWithMotherShip(condition.Param1);
                    break;
                case UserGuideConditionType.UserGuideConditionType_TechFinished:
                    result = CheckIsTechFinishedOrNot(condition.Param1,true);
                    break;
                case UserGuideConditionType.UserGuideConditionType_TechNotFinished:
                    result = CheckIsTechFinishedOrNot(condition.Param1, false);
                    break;
                case UserGuideConditionType.UserGuideConditionType_LicenseFinished:
                    result = CheckIsLicenseFinishedOrNot(condition.Param1, true);
                    break;
                case UserGuideConditionType.UserGuideConditionType_LicenseNotFinished:
                    result = CheckIsLicenseFinishedOrNot(condition.Param1, false);
                    break;
                case UserGuideConditionType.UserGuideConditionType_SkillFinished:
                    result = CheckIsSkillFinishedOrNot(condition.Param1, true);
                    break;
                case UserGuideConditionType.UserGuideConditionType_SkillNotFinished:
                    result = CheckIsSkillFinishedOrNot(condition.Param1, false);
                    break;
                case UserGuideConditionType.UserGuideConditionType_StoreHasItem:
                    // This is the only case that reads Param2. Param1 is cast to the store item
                    // type and Param2 is the item id, where 0 widens the check to the whole type.
                    result = CheckItemStoreHasItem(condition.Param1, condition.Param2);
                    break;
                case UserGuideConditionType.UserGuideConditionType_SceneId:
                    result = CheckInScene(condition.Param1);
                    break;
                case UserGuideConditionType.UserGuideConditionType_AcceptQuest:
                    result = CheckAccpetQuest(condition.Param1);
                    break;
                case UserGuideConditionType.UserGuideConditionType_QuestUnaccepted:
                    result = CheckUnaccpetedQuest(condition.Param1);
                    break;
                case UserGuideConditionType.UserGuideConditionType_NpcChatDialogEnd:
                    // These three conditions compare Param1 to the first runtime argument passed
                    // by the caller, not to the player's state.
                    result = CheckNpcChatDialogEnd(condition.Param1, param);
                    break;
                case UserGuideConditionType.UserGuideConditionType_TextNotice:
                    result = CheckTextNoticeDialogId(condition.Param1, param);
                    break;
                case UserGuideConditionType.UserGuideConditionType_LicenseUpgradeState:
                    // Param1 is treated as a flag. 0 expects no pending licence upgrade, and any
                    // other value expects one.
                    result = CheckDrivingLicenseUpgradeState(condition.Param1);
                    break;
                case UserGuideConditionType.UserGuideConditionType_InSpace:
                    result = CheckIsInSpce(condition.Param1);
                    break;
                case UserGuideConditionType.UserGuideConditionType_IsQuestListUITaskStop:
                    result = CheckIsQuestUITaskStop(condition.Param1);
                    break;
                case UserGuideConditionType.UserGuideConditionType_IsSolarSytemUIAvailable:
                    // Takes no parameter, so Param1 is ignored for this type.
                    result = CheckIsSolarSystemUIAvaliable();
                    break;
                case UserGuideConditionType.UserGuideConditionType_IsQuestWaitForComplete:
                    result = CheckIsQuestWaitForComplete(condition.Param1);
                    break;
                case UserGuideConditionType.UserGuideConditionType_IsQuestAcceptOrComplete:
                    result = CheckQuestAcceptOrComplete(condition.Param1);
                    break;
                case UserGuideConditionType.UserGuideConditionType_FunctionStateOpened:
                    result = CheckIsFunctionStateOpened(condition.Param1);
                    break;
                case UserGuideConditionType.UserGuideConditionType_EqualFunctionState:
                    // Unlike FunctionStateOpened, this does not read the player's function state.
                    // It only compares Param1 with the caller's first runtime argument.
                    result = CheckIsEqualFunctionState(condition.Param1,param);
                    break;
                case UserGuideConditionType.UserGuideConditionType_QuestFixedFinished:
                    // Matches Param1 against the quest id passed in by the caller, not against the
                    // quest's completion state in the player context.
                    result = CheckFixedQuestFinished(condition.Param1,param);
                    break;
                case UserGuideConditionType.UserGuideConditionType_IsSpaceStationUITaskShowEnd:
                    result = CheckIsSpaceStationUITaskShowEnd();
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Unknown extra condition types pass, which is the opposite of CheckSingleCondition.
        /// </summary>
        protected static bool CheckExtraSingleCondition(UITaskBase task, ExtraUserGuideConditionInfo condition, params object[] param)
        {
            // Starts as true and only StoreHasAnyItem can change it, so an unrecognised extra type
            // passes.
            bool result = true;
            switch (condition.ConditionType)
            {
                // Here Param1 is a string of item/count pairs, not an int, and
                // CheckStoreHasAnyItem parses it.
                case UserGuideConditionType.UserGuideConditionType_StoreHasAnyItem:
                    result = CheckStoreHasAnyItem(condition.Param1);
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Both comparisons are inclusive. With level 10, a player at level 10 passes both Greater
        /// and Less.
        /// </summary>
        protected static bool CheckLevel(int level, bool isGreater)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var playerLevel = playerCtx.GetLBCharacter().GetLevel();
            // The player context is assumed to be present. The as-cast result is used without a
            // null check here and in the checks below.
            if (isGreater)
                return  playerLevel >= level;
            else
                return playerLevel <= level;
        }

        protected static bool CheckQuestAcceptOrComplete(int questId)
        {
            // Passes if the quest is in progress or already completed. A quest that is only
            // offered and not yet accepted fails.
            return CheckAccpetQuest(questId) || CheckQuestFinishedOrNot(questId, true);
        }

        protected static bool CheckUserGuideStepFinished(int stepId)
        {
            // The config row is needed only to map the step id to its group id, which the
            // completion check below uses.
            var stepInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataUserGuideStepInfo(stepId);
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var pbUserGuide = playerCtx.GetLBUserGuide() as LogicBlockUserGuideClient;
            // This checks the step's whole group, not the single step. Any completed group counts,
            // even if this step was skipped.
            return pbUserGuide.IsStepGroupAlreadyCompleted(stepInfo.GroupId);
        }

        /// <summary>
        /// A stop value of 1 asks whether the quest list is absent, paused or stopped. Any other
        /// value asks whether it is present and active.
        /// </summary>
        protected static bool CheckIsQuestUITaskStop(int stop) 
        {
            // Looked up by task name. The two branches below give exact opposite answers for every
            // state: a paused task yields true for stop 1 and false for any other value.
            var questUITask = UIManager.Instance.FindUITaskWithName("QuestListUITask", true);
            if(stop == 1)
            {
                if (questUITask == null)
                    return true;

                if(questUITask.State == TaskState.Paused|| questUITask.State == TaskState.Stopped)
                {
                    return true;                    
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (questUITask == null)
                    return false;

                if(questUITask.State == TaskState.Paused || questUITask.State == TaskState.Stopped)
                {
                    return false;
                }
                else
                {
                    return true;                    
                }
            }
        }

        protected static bool CheckIsQuestWaitForComplete(int questId)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Delegates entirely to the quest logic block. The guide adds no extra rule here.
            return playerCtx.GetLBQuest().IsQuestWaitForComplete(questId);
        }

        protected static bool CheckQuestFinishedOrNot(int questId, bool isFinished)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The not-finished case is the exact negation of the finished case for the same quest
            // id.
            if (isFinished)
                return playerCtx.GetLBQuest().IsQuestCompleted(questId);
            else
                return !playerCtx.GetLBQuest().IsQuestCompleted(questId);
        }

        protected static bool CheckIsWithMotherShip(int isWithMotherShip)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Only a value of 1 asks for the player to be staying with the mothership. Any other
            // value, including 0 or 2, asks for the opposite.
            if (isWithMotherShip == 1)
                return playerCtx.GetLBCharacter().IsStayWithMotherShip();
            else
                return !playerCtx.GetLBCharacter().IsStayWithMotherShip();
        }

        protected static bool CheckIsInSpce(int isInSpace)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Same flag rule as the mothership check: 1 asks for being in space, and any other
            // value asks for not being in space.
            if (isInSpace == 1)
                return playerCtx.GetLBCharacter().IsInSpace();
            else
                return !playerCtx.GetLBCharacter().IsInSpace();
        }
        
        /// <summary>
        /// An unknown tech fails both the finished and not-finished checks.
        /// </summary>
        protected static bool CheckIsTechFinishedOrNot(int techId, bool isFinished)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Finished means the tech's level is above 0, and not finished means level exactly 0.
            var tech = playerCtx.GetLBTech().GetTechById(techId);
            if (tech == null)
            {
                return false;
            }

            if (isFinished)
                return tech.GetLevel() > 0;
            else
                return tech.GetLevel() == 0;
        }
        
        protected static bool CheckIsLicenseFinishedOrNot(int lincenseId, bool isFinished)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var license = playerCtx.GetLBDrivingLicense().GetDrivingLicense(lincenseId);
            // A licence the player does not have counts as not finished, unlike the tech and skill
            // checks, where a missing entry fails both ways.
            if (license == null)
            {
                return !isFinished;
            }

            if (isFinished)
                return license.GetLevel() > 0;
            else
                return license.GetLevel() == 0;
        }

        protected static bool CheckIsSkillFinishedOrNot(int skillId, bool isFinished)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Only passive skills are looked up, so the id must name a passive skill for either
            // direction to pass.
            var skill = playerCtx.GetLBCharacterSkill().GetPassiveSkill(skillId);
            if (skill == null)
            {
                return false;
            }

            if (isFinished)
                return skill.GetLevel() > 0;
            else
                return skill.GetLevel() == 0;
        }

        /// <summary>
        /// The store is searched with the third argument true, then false. An itemId of 0 means any
        /// item of that type.
        /// </summary>
        protected static bool CheckItemStoreHasItem(int itemType, int itemId)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var itemStore = playerCtx.GetLBItemStore();

            // Tries the exact item id twice, first with the third argument true and then false.
            // Either hit passes.
            var storeItem = itemStore.GetMSStoreItemById((StoreItemType)itemType, itemId, true, false);
            if (storeItem != null)
                return true;

            storeItem = itemStore.GetMSStoreItemById((StoreItemType)itemType, itemId, false, false);
            if (storeItem != null)
                return true;

            // The type-wide fallback applies only when itemId is 0. For example, id 0 with no
            // exact match passes if the store holds any item of that type. An id of 5 with no
            // match fails.
            if (itemId == 0)
            {
                return playerCtx.GetLBItemStore().GetMSStoreItemListByItemType((StoreItemType)itemType).Any();
            }
            else
                return false;
        }

        protected static bool CheckInScene(int sceneId)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var lbSpaceScene = playerCtx.GetLBSpaceScene();
            // Plain equality with the current space scene id. Any other scene, including a related
            // one, fails.
            return sceneId == lbSpaceScene.GetSpaceSceneId();
        }

        protected static bool CheckAccpetQuest(int questId)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var logicBlockQuest = playerCtx.GetLBQuest();
            // Accepted means at least one in-progress quest has this config id. Finding the first
            // match is enough.
            var lbProcessingQuestBase = logicBlockQuest.GetFirstProcessingQuestByConfigId(questId);
            return lbProcessingQuestBase != null;
        }

        protected static bool CheckUnaccpetedQuest(int questId)
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var logicBlockQuest = playerCtx.GetLBQuest();
            // Unaccepted means the quest is in the wait-for-accept list, not merely absent from
            // the in-progress list. A quest that is neither offered nor in progress therefore
            // fails both this check and the accept check.
            return logicBlockQuest.IsQuestInWaitForAcceptList(questId, 0, 0);
        }

        protected static bool CheckNpcChatDialogEnd(int dialogId, params object[] param)
        {
            // Without a runtime argument there is nothing to compare against, so the condition
            // cannot match.
            if (param == null || param.Length <= 0)
                return false;

            // The cast throws if param[0] is not a boxed int.
            return dialogId == (int) param[0];
        }

        protected static bool CheckTextNoticeDialogId(int dialogId, params object[] param)
        {
            if (param == null || param.Length <= 0)
                return false;

            // Uses the same unboxing comparison as the dialog-end check, so param[0] must be a
            // boxed int.
            return dialogId == (int) param[0];
        }

        /// <summary>
        /// A value of 0 expects no pending upgrade info, and a nonzero value expects one with a
        /// nonzero m_id. Any nonzero value acts like 1.
        /// </summary>
        protected static bool CheckDrivingLicenseUpgradeState(int value)
        {
            // For example, value 2 with a pending upgrade whose m_id is 7 gives true == true, so
            // the check passes. Value 0 with no upgrade info gives false == false, which also
            // passes. Value 0 with a pending upgrade fails.
            bool isHaveUpgradeAnimation = value == 0 ? false : true;
            bool isUpgradeAnimationFinished = false;

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var lbDrivingLicense = playerCtx.GetLBDrivingLicense();
            var upgradeInfo = lbDrivingLicense.GetUpgradeInfo();
            // A missing upgrade info and an m_id of 0 are both treated as no pending upgrade.
            if (upgradeInfo != null && upgradeInfo.m_id != 0)
            {
                isUpgradeAnimationFinished = true;
            }
            return isHaveUpgradeAnimation == isUpgradeAnimationFinished;
        }

        protected static bool CheckIsSolarSystemUIAvaliable()
        {
            // The result is null both when no task has this name and when the found task is not a
            // SolarSystemUITask. Either way the check fails.
            var task = UIManager.Instance.FindUITaskWithName("SolarSystemUITask", true) as SolarSystemUITask;
            if (task == null)
            {
                return false;
            }

            // The solar system screen must be both running and visible. A paused or hidden task
            // does not count.
            var state = task.State == TaskState.Running;
            return task.IsVisible && state;
        }

        protected static bool CheckIsFunctionStateOpened(int value)
        {
            // Param1 is cast to SystemFuncType, so it must match that enum's numbering.
            var playerCtx = (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
            var functionOpenState = playerCtx.GetLBFunctionOpenState();
            // The function must be open and its open animation must already have been shown.
            return functionOpenState.IsFunctionOpen((SystemFuncType) value) && functionOpenState.IsFunctionOpenAnimationShow((SystemFuncType) value);
        }
        
        protected static bool CheckIsEqualFunctionState(int value,params object[] param)
        {
            if (param == null || param.Length <= 0)
                return false;

            // Equality with the caller's first argument, which must be a boxed int for the cast to
            // succeed.
            return value == (int) param[0];
        }
        
	}
}

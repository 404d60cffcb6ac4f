/*
 * Connects tutorial guide steps to the game UI and decides when a step may start. The step-end
 * handlers perform the real UI action a step is waiting for, such as a button click, tab change or
 * close. Each then passes the callback result and the UI task the guide should follow next to
 * CheckUserGuideStepEndResult. The Init methods store bundles of Prepare4Step, Prepare4StepExec
 * and OnUserGuideStepEnd callbacks in m_userGuideStepFuncDict, keyed by config step name. The
 * static path runs ExecuteUserGuideTriggerPoint, then TryLaunchUserGuideStep, then
 * PrepareStartUserGuideTask, and finally OnPrepareStartUserGuideTaskEnd, which either starts,
 * skips or clears the step.
 */
using EllaLio.ZendaNex.Runtime;
using System;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using UnityEngine;
using EllaLio.Utils;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Common;
using UnityEngine.UI;
using EllaLio.ProjectX.Common.Client;
using System.Diagnostics;
using UnityEngine.EventSystems;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class UserGuideUITask : UserGuideUITaskBase
    {
        protected void OnUserGuideStepEnd_OpenStarMapAtStation(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            // The station task is used here without a null check, so the station UI must be open
            // when this step ends.
            var spaceStationUIController = GetSpaceStationUITask();
            spaceStationUIController.ClickStarMapButton((res) =>
            {
                // The star map task is looked up inside the callback because it only exists after
                // the click has opened it. The `as` cast yields null if the named task is of
                // another type.
                var targetUITask = UIManager.Instance.FindUITaskWithName("StarMapForSolarSystemUITask", true) as StarMapForSolarSystemUITask;
                CheckUserGuideStepEndResult(res, targetUITask, stepConfigInfo);
            }
            );
        }

        protected void OnUserGuideStepEnd_ItemStoreOther(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            // If targetTask is not an ItemStoreUITask, no tab change happens and
            // CheckUserGuideStepEndResult is never called for this step.
            var itemStoreUITask = targetTask as ItemStoreUITask;
            if (itemStoreUITask != null)
            {
                // Switches the store list to the Other tab. The same store task stays the guide
                // target because the tab change does not leave the store.
                itemStoreUITask.OnItemListUITabChanged(ItemStoreListUIController.ItemStoreTabType.Other,
                    (res) =>
                    {
                        CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
                    }
                    );
            }
        }

        protected void OnUserGuideStepEnd_SelectItem(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            var itemStoreUITask = targetTask as ItemStoreUITask;
            if (itemStoreUITask != null)
            {
                // Selecting an item keeps the guide on the store task, so targetTask itself is
                // reported as the next target.
                itemStoreUITask.OnItemListClick((res) =>
                    {
                        CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
                    }
                );
            }

        }

        protected void OnUserGuideStepEnd_StartRecover(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            var questListUITask = targetTask as QuestListUITask;
            if (questListUITask != null)
            {
                questListUITask.OnQuestRecoverStarMapButtonClick((res) =>
                    {
                        // The recover button moves the player into the puzzle game, so the next
                        // target is the PuzzleGameUITask found by name, not the quest list.
                        var targetUITask = UIManager.Instance.FindUITaskWithName("PuzzleGameUITask", true);
                        CheckUserGuideStepEndResult(res, targetUITask, stepConfigInfo);
                    }
                    );
            }
        }

        protected void OnUserGuideStepEnd_Assign(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            var puzzleGameUITask = targetTask as PuzzleGameUITask;
            if (puzzleGameUITask != null)
            {
                // The assist click stays inside the puzzle game, so the same task remains the
                // target.
                puzzleGameUITask.ClickAssistButton((res) =>
                {
                    CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
                }
                    );
            }
        }

        protected void OnUserGuideStepEnd_ClosePuzzleGame(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {

            var puzzleGameUITask = targetTask as PuzzleGameUITask;
            if (puzzleGameUITask != null)
            {
                // The puzzle task is still reported as the target even though the close button is
                // what ends the step.
                puzzleGameUITask.OnCloseButtonClick((res) =>
                {
                    CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
                }
                    );
            }
        }

        protected void InitUserGuideStepFuncDict4FactionCredit()
        {
            // Step keys must match the step names in config. Steps 1 and 2 block pass-through of
            // the click event before running their end actions.
            m_userGuideStepFuncDict["FactionCredit_Quest20072_Step1"] = new UserGuideUITask.UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationActivityButton
            };

            m_userGuideStepFuncDict["FactionCredit_Quest20072_Step2"] = new UserGuideUITask.UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_FactionCredit_Quest20072_Step2
            };

            m_userGuideStepFuncDict["FactionCredit_Quest20072_Step3"] = new UserGuideUITask.UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_FactionCredit_Quest20072_Step3,
                OnUserGuideStepEnd = OnUserGuideStepEnd_FactionCredit_Quest20072_Step3
            };

            // Only a Prepare4StepExec callback is set for this entry and the next two; their step
            // end is left to whatever the dictionary lookup falls back to.
            m_userGuideStepFuncDict["FactionCredit_Quest20072_Step4"] = new UserGuideUITask.UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_FactionCredit_Quest20072_Step4
            };

            // Shares the Quest20072 step 4 preparation, so this static step also highlights the
            // first NPC item in the detail UI.
            m_userGuideStepFuncDict["FactionCredit_FactionNpc_Static1"] = new UserGuideUITask.UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_FactionCredit_Quest20072_Step4
            };
            m_userGuideStepFuncDict["FactionCredit_Faction_Static1"] = new UserGuideUITask.UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_FactionCredit_Faction_Static1_Step1
            };
        }


        protected void OnUserGuideStepEnd_FactionCredit_Quest20072_Step2(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            // This is a direct cast, so the target must be an ActionPlanManagerUITask or the cast
            // throws InvalidCastException.
            var actionPlanManagerUITask = (ActionPlanManagerUITask)targetTask;
            actionPlanManagerUITask.SelectActionPlanTab(ActionPlanTabType.FactionCredit, (res) =>
            {
                // Choosing the FactionCredit tab opens the activity info UI, and that task becomes
                // the next guide target.
                var uiTask = UIManager.Instance.FindUITaskWithName("ActivityInfoUITask", true);
                CheckUserGuideStepEndResult(res, uiTask, stepConfigInfo);
                }
            );
        }

        protected void Prepare4StepExec_FactionCredit_Quest20072_Step3(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            // Per the matching comment in the ChapterGuide4 step, passing true blocks UI input
            // while the guide owns the click.
            EnableGlobalUIInputByUserGuide(true);
            // With pass-through off, the tap on the highlighted item is not forwarded.
            // OnUserGuideStepEnd_FactionCredit_Quest20072_Step3 then performs the click itself.
            stepInfo.isPassEventOnStepEnd = false;
            var factionCreditTask = UIManager.Instance.FindUITaskWithName("FactionCreditUITask", true) as FactionCreditUITask;
            if (factionCreditTask != null)
            {
                //  set layer camera info
                var camera = factionCreditTask.GetLayerCamera();
                // The highlighted area is the grand-faction item, drawn through the faction credit
                // layer camera. If either the camera or the item is missing, the default
                // preparation runs instead.
                var frameLookCtrl = factionCreditTask.GetItemRectTransByGrandFaction();
                if (camera != null && frameLookCtrl != null)
                {
                    stepInfo.SetOperationAreaInfo(camera, frameLookCtrl);
                }
                else
                {
                    DefaultPrepare4StepExec(targetUITask, stepConfigInfo, stepInfo);
                }
            }
            else
            {
                DefaultPrepare4StepExec(targetUITask, stepConfigInfo, stepInfo);
            }
        }

        protected void OnUserGuideStepEnd_FactionCredit_Quest20072_Step3(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            // Assumes the faction credit UI is still open when the step ends. There is no null
            // check here, unlike the prepare method.
            var uiTask = UIManager.Instance.FindUITaskWithName("FactionCreditUITask", true) as FactionCreditUITask;
            uiTask.OnFactionItemButtonClick_UserGuide((res) =>
                {
                    // Clicking the faction item opens the detail UI, which becomes the next guide
                    // target.
                    var targetUITask = UIManager.Instance.FindUITaskWithName("FactionCreditDetailUITask", true);
                    CheckUserGuideStepEndResult(res, targetUITask, stepConfigInfo);
                }
                );
        }

        protected void Prepare4StepExec_FactionCredit_Quest20072_Step4(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            // The step info must be a LogicUserGuideStepInfo, because the `as` result below is
            // dereferenced directly.
            var uiTask = UIManager.Instance.FindUITaskWithName("FactionCreditDetailUITask", true) as FactionCreditDetailUITask;
            if (uiTask != null)
            {
                (stepInfo as LogicUserGuideStepInfo).m_customLayerCopyPathList.Add(uiTask.GetFristNpcItemPath());
            }
            // The default preparation runs whether or not the NPC item path was added. When the
            // detail UI is missing, the step proceeds with no extra layer copy.
            DefaultPrepare4StepExec(targetUITask, stepConfigInfo, stepInfo);
        }

        protected void Prepare4StepExec_FactionCredit_Faction_Static1_Step1(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            var uiTask = UIManager.Instance.FindUITaskWithName("FactionCreditUITask", true) as FactionCreditUITask;
            if (uiTask != null)
            {
                (stepInfo as LogicUserGuideStepInfo).m_customLayerCopyPathList.Add(uiTask.GetFristFactionItemPath());
            }
            // Same pattern as step 4, but it copies the first faction item from the faction credit
            // list.
            DefaultPrepare4StepExec(targetUITask, stepConfigInfo, stepInfo);
        }

        protected void InitUserGuideStepFuncDict4Guild()
        {
            // Resets the station UI to its normal state first, so the function menu button is in
            // its usual place before it is highlighted.
            m_userGuideStepFuncDict["Station_Guild_Step1"] = new UserGuideUITask.UserGuideStepFuncInfo()
            {
                Prepare4Step = Prepare4Step_ResetToStationUINormalState,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickStationFunMenuButton    //  播放点击功能菜单的动画
            };

            // Only the start condition is customised for step 2; its execution and end use
            // whatever the lookup supplies by default.
            m_userGuideStepFuncDict["Station_Guild_Step2"] = new UserGuideUITask.UserGuideStepFuncInfo()
            {
                Prepare4Step = Prepare4Step_Station_Guild_Step2
            };
        }

        protected UserGuidePrepare4StepResultType Prepare4Step_Station_Guild_Step2(UITaskBase targetTask, int stepId)
        {
            // 如果有旧UI正在播放开放动画，等一下
            if (UIManager.Instance.IsUIActionQueueItemExist("FunctionUnlockActionItem"))
            {
                // The first retry waits 10 ticks and later retries wait 5. For example, if the
                // unlock animation ends at tick 17, the checks at ticks 10 and 15 wait and the
                // check at tick 20 starts the step.
                ExecAfterTicks(
                    () =>
                    {
                        TryStartUserGuide_Station_Guild_Step2(targetTask, stepId);
                    },
                    10);
                // ExecuteOnEvent makes OnPrepareStartUserGuideTaskEnd do nothing, so the delayed
                // retry is what finally calls StartUserGuideStep.
                return UserGuidePrepare4StepResultType.ExecuteOnEvent;
            }
            return DefaultPrepare4Step(targetTask, stepId);
        }

        /// <summary>
        /// Polls until no FunctionUnlockActionItem is queued, then starts the step directly and
        /// bypasses the Prepare4Step check. There is no retry limit, so the step waits as long as
        /// the item stays queued.
        /// </summary>
        protected void TryStartUserGuide_Station_Guild_Step2(UITaskBase targetTask, int stepId)
        {
            if (!UIManager.Instance.IsUIActionQueueItemExist("FunctionUnlockActionItem"))
            {
                StartUserGuideStep(stepId, targetTask);
            }
            else
            {
                ExecAfterTicks(
                    () =>
                    {
                        TryStartUserGuide_Station_Guild_Step2(targetTask, stepId);
                    },
                    5);
            }
        }

        protected void InitUserGuideStepFuncDict4HeadQuarter()
        {
            // The headquarters step resets the station UI, selects the headquarters, and ends by
            // clicking it.
            m_userGuideStepFuncDict["Station_HQ20010_Step1"] = new UserGuideUITask.UserGuideStepFuncInfo()
            {
                Prepare4Step = Prepare4Step_ResetToStationUINormalState,
                Prepare4StepExec = Prepare4StepExec_SelectHeadQuarter,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickHeadQuarter
            };

            m_userGuideStepFuncDict["Station_ChapterGuide4_Step1"] = new UserGuideUITask.UserGuideStepFuncInfo()
            {
                Prepare4StepExec = Prepare4StepExec_Station_ChapterGuide4_Step1,
                OnUserGuideStepEnd = OnUserGuideStepEnd_Station_ChapterGuide4_Step1
            };

        }

        protected static void Prepare4StepExec_Station_ChapterGuide4_Step1(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            // Nothing is done for targets other than a SpaceStationUITask; input blocking and the
            // highlight apply only to the station.
            var uiTask = targetUITask as SpaceStationUITask;
            if (uiTask != null)
            {
                //  屏蔽UI的输入
                EnableGlobalUIInputByUserGuide(true);
                stepInfo.isPassEventOnStepEnd = false;
                // A zero position is treated as "not found". In that case input stays blocked but
                // no operation area is set.
                var pos = uiTask.GetHeadQuarterPos43DStation();
                if (pos != Vector2.zero)
                {
                    // The highlight box is 230 by 130 (130 plus 100 wide, 130 tall) around the 3D
                    // headquarters position, as seen by the station layer camera.
                    stepInfo.SetOperationAreaInfo(uiTask.GetLayerCamera(), pos, new Vector2(130 + 100, 130));
                }
            }

        }

        protected static void OnUserGuideStepEnd_Station_ChapterGuide4_Step1(UITaskBase targetUITask, UserGuideStepInfo stepInfo)
        {
            // Passing false undoes the input block set in
            // Prepare4StepExec_Station_ChapterGuide4_Step1. It must run before the default end
            // handling continues the guide.
            EnableGlobalUIInputByUserGuide(false);
            DefaultOnUserGuideStepEnd(targetUITask, stepInfo);
        }

        public static void SkipStep(int stepId, bool isSkipGroup = false, UITaskBase targetUITask = null)
        {
            // The step id must exist in config, because step is dereferenced without a null check.
            // TryLaunchUserGuideStep checks the config before calling here.
            var step = ConfigDataHelper.ConfigDataLoader.GetConfigDataUserGuideStepInfo(stepId);
            ConfigDataUserGuideStepInfo skipStep = null;
            if (isSkipGroup)
            {
                // A group skip jumps to the group's save point step. If the group has none, an
                // error is logged and only the given step is skipped, while isSkipGroup stays
                // true.
                var gotoStep = GetSavePointUserGuideStepByGroupId(step.GroupId);
                if (gotoStep == null)
                {
                    UserGuideDebug(string.Format("UserGuideHelper SkipStep error: can't find savepoint step by groupid {0}", step.GroupId));
                    skipStep = step;
                }
                else
                {
                    skipStep = gotoStep;
                }
            }
            else
            {
                skipStep = step;
            }
            UserGuideDebug("跳过StepId: " + skipStep.ID);
            // The skip is saved as the step-end logic state first. The end handling below runs
            // only in the save callback, after the save completes.
            SaveLogicStateOnStepEnd(skipStep.ID, true, isSkipGroup, () =>
            {
                if (!isSkipGroup)   // 跳过一个步骤后，尝试该组结束时的replay（配置replay是为了文字能走下去）
                {
                    bool isEndOfGroup = IsLastStepInGroup(skipStep.ID);
                    // Builds a minimal step info holding just the id and target, enough for the
                    // default end handler. If the step is the last in its group, isEndOfGroup lets
                    // group-end processing run.
                    UserGuideStepInfo info = new UserGuideStepInfo()
                    {
                        m_stepId = skipStep.ID,
                        m_targetTask = targetUITask
                    };
                    OnStepEndInternal(info, DefaultOnUserGuideStepEnd, isEndOfGroup);
                }
            });
        }

        public static bool IsAnyUserGuideStepCanStart(UITaskBase targetUITask, UserGuideTriggerPoint triggerPointType, params object[] param)
        {
            // Only checks whether a step could start, without launching it. The DisableUserGuide
            // setting is not consulted here.
            var triggerPointCfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataUserGuideTriggerPointInfo((int)triggerPointType);
            if (triggerPointCfg == null)
                return false;
            foreach (var stepId in triggerPointCfg.UserGuideStepList)
            {
                var result = CheckUserGuideStepCanStart(targetUITask, stepId, param);
                // Only an Execute result counts; steps that would be skipped or start later on an
                // event do not make this return true.
                if (result == UserGuidePrepare4StepResultType.Execute)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool ExecuteUserGuideTriggerPoint(UITaskBase targetUITask, UserGuideTriggerPoint triggerPointType, params object[] param)
        {
            UserGuideDebug(String.Format(" 触发triggerPoint:{0}", triggerPointType.ToString()));

            // GameClientSetting must be a ProjectXGameClientSetting, since the cast result is
            // dereferenced directly. When guides are disabled, no trigger point fires.
            if ((GameManager.Instance.GameClientSetting as ProjectXGameClientSetting).DisableUserGuide)
                return false;

            var triggerPointCfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataUserGuideTriggerPointInfo((int)triggerPointType);
            if (triggerPointCfg == null)
                return false;
            // Steps are tried in config list order, and the first step that TryLaunchUserGuideStep
            // reports as launched ends the loop.
            foreach (var stepId in triggerPointCfg.UserGuideStepList)
            {
                bool result = TryLaunchUserGuideStep(targetUITask, stepId, param);
                if (result)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool TryLaunchUserGuideStep(UITaskBase targetUITask, int stepId, params object[] param)
        {
            var stepCfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataUserGuideStepInfo(stepId);
            if (stepCfg == null)
                return false;
            // Maps the check result to whether the trigger point is consumed. An ExecuteOnEvent
            // result, or any other unlisted value, goes to the default branch and returns false.
            var result = CheckUserGuideStep(targetUITask, stepId, param);
            switch (result)
            {
                case UserGuideUITask.UserGuidePrepare4StepResultType.CannotExecute:
                    return false;
                case UserGuidePrepare4StepResultType.SkipStep:
                    // Skipping one step still counts as handled, so the trigger loop stops at this
                    // step.
                    SkipStep(stepId, false, targetUITask);
                    break;
                case UserGuidePrepare4StepResultType.SkipGroup:
                    SkipStep(stepId, true, targetUITask);
                    // Skipping the whole group returns false, so ExecuteUserGuideTriggerPoint goes
                    // on to try the next step in the list.
                    return false;
                case UserGuideUITask.UserGuidePrepare4StepResultType.Execute:
                    // Returns true as soon as preparation begins, even though the step itself
                    // starts later in an asynchronous callback.
                    PrepareStartUserGuideTask(stepId, targetUITask);
                    break;
                default:
                    return false;
            }
            return true;
        }

        public static bool IsInUserGuide()
        {
            var userGuideUITask = GetUserGuideUITask();
            if (userGuideUITask == null)
                return false;
            // A group id of 0 means no guide group is active.
            if (userGuideUITask.CurrUserGuideGroupId == 0)
                return false;
            return true;
        }

        public static void ResetUserGuideUITask()
        {
            if (!IsInUserGuide())
                return;
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            ((LogicBlockUserGuideClient)playerContext.GetLBUserGuide()).ClearCurrGroup();
            UserGuideUITask userGuideUITask = GetUserGuideUITask();
            var gotoStep = GetSavePointUserGuideStepByGroupId(userGuideUITask.CurrUserGuideGroupId);
            // The skip to the save point happens only if the group has one and its config sets
            // SkipWhenStepQuit; otherwise the guide is just cleared.
            if (gotoStep != null && userGuideUITask.CurrUserGuideGroupConfigInfo.SkipWhenStepQuit)
            {
                userGuideUITask.ClearCurrUserGuideStepInfo(true);
                // Skipping with null as the target means the group-skip path never builds a step
                // info from the target.
                SkipStep(gotoStep.ID, true, null);
            }
            else
            {
                userGuideUITask.ClearCurrUserGuideStepInfo(true);
            }
        }

        protected static void PrepareStartUserGuideTask(int stepId, UITaskBase targetUITask)
        {
            // Open modal tasks are closed first so they cannot cover the guide UI. The step is
            // then prepared once the guide task has started.
            CommonUIUtil.CloseAllModalTask();
            UserGuideDebug(string.Format("PrepareStartUserGuideTask stepId = {0}", stepId));
            StartUserGuideTaskForPrepare(stepId, (res) =>
            {
                UserGuideDebug(string.Format("PrepareStartUserGuideTask end stepId = {0}", stepId));
                OnPrepareStartUserGuideTaskEnd(res, stepId, targetUITask);
            }
            );
        }

        protected static void OnPrepareStartUserGuideTaskEnd(bool isSuccess, int stepId, UITaskBase targetUITask)
        {
            if (isSuccess)
            {
                var uiTask = GetUserGuideUITask();
                // Prepare4Step runs on the guide task instance only after it has started
                // successfully; on this success path the task is not null-checked.
                var result = uiTask.Prepare4Step(targetUITask, stepId);
                UserGuideDebug(string.Format("OnPrepareStartUserGuideTaskEnd  Prepare4Step res : {0}", result));
                switch (result)
                {
                    // The step cannot run now, so both the logic block's current group and the UI
                    // step info are cleared, leaving no half-started guide.
                    case UserGuidePrepare4StepResultType.CannotExecute:
                        //  清除lb里记录的UserGuideGroup
                        {
                            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                            ((LogicBlockUserGuideClient)playerContext.GetLBUserGuide()).ClearCurrGroup();
                            uiTask.ClearCurrUserGuideStepInfo(true);
                        }
                        break;
                    case UserGuidePrepare4StepResultType.SkipStep:
                        // These branches skip through the guide task's current-step state, not the
                        // static SkipStep by id.
                        uiTask.SkipCurrStep(false, targetUITask);
                        break;
                    case UserGuidePrepare4StepResultType.SkipGroup:
                        uiTask.SkipCurrStep(true, targetUITask);
                        break;
                    case UserGuidePrepare4StepResultType.Execute:
                        uiTask.StartUserGuideStep(stepId, targetUITask);
                        break;
                    // Nothing is done here because a deferred callback, such as
                    // TryStartUserGuide_Station_Guild_Step2, starts the step later.
                    case UserGuidePrepare4StepResultType.ExecuteOnEvent:
                        break;
                    default:
                        break;
                }
            }
            else
            {
                UserGuideDebug("PrepareStartUserGuideTask failed , step won't execute");
                // If starting the guide task failed, any step info already recorded is cleared so
                // the guide does not stay half-entered.
                var uiTask = GetUserGuideUITask();
                if (uiTask != null)
                {
                    uiTask.ClearCurrUserGuideStepInfo(true);
                }
            }
        }
    }
}

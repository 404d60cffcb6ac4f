/*
 * Runs individual user-guide steps against the star map, quest dialog, character and item screens.
 * The Prepare4StepExec_ methods set up a UserGuideStepInfo before a step runs: whether the step
 * end passes the event on, whether a click on the mask quits the step, and which screen area is
 * highlighted. The OnUserGuideStepEnd_ methods perform the guided action through the target task,
 * and most of them send its result to CheckUserGuideStepEndResult, which either ends the step
 * normally or quits the guide group. The Process region builds serial UIProcess chains that reset
 * or switch solar-system and station screens and then wait some ticks.
 * PlayUserGuideProcessForPrepare plays such a chain before starting a step.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class UserGuideUITask : UserGuideUITaskBase
    {
        /// <summary>
        /// The direct cast requires the target to be a StarMapForSolarSystemUITask, or it throws
        /// InvalidCastException. The button's boolean result decides whether the step ends or the
        /// guide group quits.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickDelegateSignalButton(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            ((StarMapForSolarSystemUITask)targetTask).ClickDelegateSignalButton((bool res) =>
            {
                CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
            });
        }

        /// <summary>
        /// The list callback carries no result, so the step counts as successful whenever the
        /// callback runs.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickOpenDelegateSingnalListButton(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            ((StarMapForSolarSystemUITask)targetTask).ClickDelegateSignalList(() =>
            {
                CheckUserGuideStepEndResult(true, targetTask, stepConfigInfo);
            });
        }

        /// <summary>
        /// Turns global UI input back on and highlights the first free quest signal item, converted
        /// into screen space through the layer camera. If the task, the camera or the item rect is
        /// missing, the whole screen becomes the operation area instead.
        /// </summary>
        protected void Prepare4StepExec_SetFristQuestSignalMenuItemArea(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            // Cleared so that the click is not passed on when the step ends; the end handlers
            // below click the item through the task's own method instead.
            stepInfo.isPassEventOnStepEnd = false;

            StarMapForSolarSystemUITask solarSystemUITask = targetUITask as StarMapForSolarSystemUITask;
            if (solarSystemUITask != null)
            {
                Camera uiTaskHandleCamera = solarSystemUITask.GetLayerCamera();
                // Uses the same QuestType_None argument as
                // OnUserGuideStepEnd_ClickFristQuestSignalMenuItem, so the item that is
                // highlighted and the item that is clicked are found the same way.
                RectTransform targetRect = solarSystemUITask.GetFirstFreeQuestSignalItemRect(
                    QuestType.QuestType_None);
                if (uiTaskHandleCamera != null && targetRect != null)
                {
                    stepInfo.SetOperationAreaInfo(uiTaskHandleCamera, targetRect);
                    return;
                }
            }
            // Fallback area starts at the screen origin and spans the full screen, for example
            // 1920x1080 on a 1920x1080 display.
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
        }

        /// <summary>
        /// The target must be a StarMapForSolarSystemUITask, because the result of the as-cast is
        /// used without a null check. The click result decides whether the step ends or the group
        /// quits.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickFristQuestSignalMenuItem(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            StarMapForSolarSystemUITask starMapSolarSystemUITask = targetTask as StarMapForSolarSystemUITask;
            starMapSolarSystemUITask.ClickFirstFreeQuestSignalItem((bool res) =>
            {
                CheckUserGuideStepEndResult(res, targetTask, stepInfo);
            }, QuestType.QuestType_None);
        }

        /// <summary>
        /// Same as the handler above, except that it asks for the first free item of type
        /// QuestType_FreeSignal_Soldier.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickFristQuestSignalMenuItem4Soldier(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            StarMapForSolarSystemUITask starMapSolarSystemUITask = targetTask as StarMapForSolarSystemUITask;
            starMapSolarSystemUITask.ClickFirstFreeQuestSignalItem((bool res) =>
            {
                CheckUserGuideStepEndResult(res, targetTask, stepInfo);
            }, QuestType.QuestType_FreeSignal_Soldier);
        }

        /// <summary>
        /// Same shape as the quest signal prepare, but on the starfield map it highlights the
        /// currently selected solar system. The area size is computed here instead of being taken
        /// from the rect directly.
        /// </summary>
        protected void Prepare4StepExec_SetOrientedSolarSystemRect(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;
            StarMapForStarfieldUITask starMapStartfieldUITask = targetUITask as StarMapForStarfieldUITask;
            if (starMapStartfieldUITask != null)
            {
                Camera uiTaskHandleCamera = starMapStartfieldUITask.GetLayerCamera();
                RectTransform targetRect = starMapStartfieldUITask.GetCurrSelectSolarSystemTranform();
                if (uiTaskHandleCamera != null && targetRect != null)
                {
                    // The area size is the rect size multiplied by its local scale, so a 100x40
                    // rect at scale 1.5 gives a 150x60 area, positioned at the transform's position
                    // projected to the screen and into the layer's canvas through the layer camera.
                    Vector3 localScale = targetRect.localScale;
                    stepInfo.SetOperationAreaInfo(uiTaskHandleCamera, (Vector2)uiTaskHandleCamera.WorldToScreenPoint(targetRect.position),
                        new Vector2(targetRect.rect.width * localScale.x, targetRect.rect.height * localScale.y));
                    return;
                }
            }
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
        }

        /// <summary>
        /// The click callback also receives the UIProcess, but only its boolean result decides how
        /// the step finishes.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickOrientedSolarSystem(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            StarMapForStarfieldUITask solarSystemUITask = targetTask as StarMapForStarfieldUITask;
            solarSystemUITask.OnSolarSystemClick((UIProcess process, bool res) =>
            {
                CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
            });
        }

        /// <summary>
        /// Only clicks the first dialog option. This handler calls neither
        /// CheckUserGuideStepEndResult nor the default step end.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickQuestAcceptDlgFirstText(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            QuestAcceptDialogUITask questDialogTask = targetTask as QuestAcceptDialogUITask;
            questDialogTask.ClickFirstDialogOptionButton();
        }

        protected void OnUserGuideStepEnd_ClickCharacterSkillButton(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            CharacterInfoUITask characterInfoTask = targetTask as CharacterInfoUITask;
            // After the click, the result is checked against CharacterSkillUITask, found by name,
            // instead of the character info task. If no task with that name is found, null is
            // passed on as the target.
            characterInfoTask.ClickCharacterSkillButton((bool res) =>
            {
                UITaskBase uiTask = UIManager.Instance.FindUITaskWithName("CharacterSkillUITask", true);
                CheckUserGuideStepEndResult(res, uiTask, stepConfigInfo);
            });
        }

        protected void OnUserGuideStepEnd_UseSoleItem(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            ItemStoreUITask itemStorageTask = targetTask as ItemStoreUITask;
            // If the target is not an ItemStoreUITask, nothing happens, and the step neither ends
            // nor quits from this handler.
            if (itemStorageTask != null)
            {
                itemStorageTask.OnUseButtonClick_ForceUseOne((bool res) =>
                {
                    // The result is checked against QuestListUITask, found by name, instead of the
                    // item store task.
                    UITaskBase uiTask = UIManager.Instance.FindUITaskWithName("QuestListUITask", true);
                    CheckUserGuideStepEndResult(res, uiTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Changes only the event-passing flag; everything else comes from the default preparation.
        /// </summary>
        protected void Prepare4StepExec_DisablePassEvent(UITaskBase targetTask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            stepInfo.isPassEventOnStepEnd = false;
            DefaultPrepare4StepExec(targetTask, stepConfigInfo, stepInfo);
        }

        /// <summary>
        /// Combines both flags, no event passing and quitting on a mask click, before the default
        /// preparation.
        /// </summary>
        protected void Prepare4StepExec_DisablePassEvent_CancelWithOutsideClick(UITaskBase targetTask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            stepInfo.isPassEventOnStepEnd = false;
            stepInfo.isQuitStepWhenClickMaskArea = true;
            DefaultPrepare4StepExec(targetTask, stepConfigInfo, stepInfo);
        }

        /// <summary>
        /// Lets a click on the masked area quit the step, and otherwise uses the default
        /// preparation.
        /// </summary>
        protected void Prepare4StepExec_CancelWithOutsideClick(UITaskBase targetTask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            stepInfo.isQuitStepWhenClickMaskArea = true;
            DefaultPrepare4StepExec(targetTask, stepConfigInfo, stepInfo);
        }

        /// <summary>
        /// Sets both flags and a DefaultClickRadious by DefaultClickRadious area at the zero
        /// position. Unlike the other prepares, it does not call DefaultPrepare4StepExec.
        /// </summary>
        protected void Prepare4StepExec_SelectCenterPoint(UITaskBase targetTask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            stepInfo.isPassEventOnStepEnd = false;
            stepInfo.isQuitStepWhenClickMaskArea = true;
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(DefaultClickRadious, DefaultClickRadious));
        }

        /// <summary>
        /// These lookups return null when no task has that name or when the task found is of
        /// another type, because of the as-cast.
        /// </summary>
        protected SpaceStationUITask GetSpaceStationUITask()
        {
            return UIManager.Instance.FindUITaskWithName("SpaceStationUITask", true) as SpaceStationUITask;
        }

        protected NpcTalkerDialogUITask GetNpcTalkerDialogUITask()
        {
            return UIManager.Instance.FindUITaskWithName("NpcTalkerDialogUITask", true) as NpcTalkerDialogUITask;
        }

        protected NpcListDialogUITask GetNpcListDialogUITask()
        {
            return UIManager.Instance.FindUITaskWithName("NpcListDialogUITask", true) as NpcListDialogUITask;
        }

        protected SolarSystemUITask GetSolarSystemUITask()
        {
            return UIManager.Instance.FindUITaskWithName("SolarSystemUITask", true) as SolarSystemUITask;
        }

        /// <summary>
        /// A true result runs the default step end on targetTask. A false result quits the whole
        /// current guide group, not only the step.
        /// </summary>
        protected void CheckUserGuideStepEndResult(bool res, UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            if (res)
                DefaultOnUserGuideStepEnd(targetTask, stepConfigInfo);
            else
                this.QuitCurrUserGuideGroup(targetTask);
        }

        /// <summary>
        /// Builds a slash-separated hierarchy path. Example: root R with child A and grandchild B
        /// gives "A/B" for B, or "R/A/B" when includeRootObj is true. A null obj or rootObj returns
        /// an empty string.
        /// </summary>
        public static string GetGameObjectPath(GameObject obj, GameObject rootObj, bool includeRootObj = true)
        {
            if (obj == null || rootObj == null)
                return string.Empty;
            System.Text.StringBuilder path = new System.Text.StringBuilder();
            path.Append(obj.name);
            // The walk stops at the child of rootObj, so the root's name is added only by the flag
            // below. If rootObj is not an ancestor, the walk continues up to the top of the
            // hierarchy.
            while (obj.transform.parent != null && obj.transform.parent.gameObject != rootObj)
            {
                obj = obj.transform.parent.gameObject;
                path.Insert(0, "/");
                path.Insert(0, obj.name);
            }
            if (includeRootObj)
            {
                path.Insert(0, "/");
                path.Insert(0, rootObj.name);
            }
            return path.ToString();
        }

        /// <summary>
        /// Plays a preparation process, then starts step stepId on targetTask if it succeeded. If
        /// it failed, only the current step is quit, not the whole group.
        /// </summary>
        protected void PlayUserGuideProcessForPrepare(UIProcess process, UITaskBase targetTask, int stepId)
        {
            UserGuideDebug(string.Format("step:{0} PlayUserGuideProcess start", stepId));
            PlayUIProcess(process, true, (UIProcess p, bool res) =>
            {
                UserGuideDebug(string.Format("step:{0} PlayUserGuideProcess end", stepId));
                if (res)
                    StartUserGuideStep(stepId, targetTask);
                else
                    this.QuitCurrUserGuideStep(targetTask);
            }, false);
        }

        #region Process
        /// <summary>
        /// Returns a serial chain that resets the solar system UI to its normal state, switches the
        /// target list table, then waits 15 ticks. It returns null when SolarSystemUITask is not
        /// found, so callers must handle null.
        /// </summary>
        protected UIProcess SwitchSolarSystemUITaskTargetList(SolarSystemUITask.TargetListTableState tableState)
        {
            SolarSystemUITask solarSystemUITask = UIManager.Instance.FindUITaskWithName("SolarSystemUITask", true) as SolarSystemUITask;
            if (solarSystemUITask == null)
                return null;
            var mainProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial);
            var resetSolarSytemUIProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, SolarSystemUITask.ResetSolarSystemUITaskToNormalState);
            resetSolarSytemUIProcess.DebugOnEnd = () =>
            {
                UserGuideDebug("resetSolarSytemUIProcess end");
            };
            mainProcess.AddChild(resetSolarSytemUIProcess);
            var switchProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial,
                (Action<bool> onEnd) =>
                {
                    // onEnd is passed through, so the serial chain moves on only after the table
                    // switch reports that it is done.
                    solarSystemUITask.SetCurrTargetListTableState(tableState, onEnd);
                });
            switchProcess.DebugOnEnd = () =>
            {
                UserGuideDebug("switchProcess end");
            };
            mainProcess.AddChild(switchProcess);
            // The tick delay runs last, so the chain's end comes 15 ticks after the switch
            // finishes.
            mainProcess.AddChild(this.CreateDelayTickUIProcess(15));
            mainProcess.DebugOnEnd += () =>
            {
                UserGuideDebug("mainprocess end");
            };
            return mainProcess;
        }

        /// <summary>
        /// Overload that sets a sort rule together with the table state. Otherwise it builds the
        /// same reset, switch and 15-tick chain, and returns null when the task is missing.
        /// </summary>
        protected UIProcess SwitchSolarSystemUITaskTargetList(SolarSystemUITask.TargetListTableState tableState, SolarSystemUITask.TargetListSortState sortState)
        {
            SolarSystemUITask solarSystemUITask = UIManager.Instance.FindUITaskWithName("SolarSystemUITask", true) as SolarSystemUITask;
            if (solarSystemUITask == null)
                return null;
            var mainProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial);
            var resetSolarSytemUIProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial,
                SolarSystemUITask.ResetSolarSystemUITaskToNormalState);
            resetSolarSytemUIProcess.DebugOnEnd = () =>
            {
                UserGuideDebug("resetSolarSytemUIProcess end");
            };
            mainProcess.AddChild(resetSolarSytemUIProcess);
            var switchProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial,
                (Action<bool> onEnd) =>
                {
                    solarSystemUITask.SetCurrTargetListTableStateWithSortRule(tableState, sortState, onEnd);
                });
            switchProcess.DebugOnEnd = () =>
            {
                UserGuideDebug("switchProcess end");
            };
            mainProcess.AddChild(switchProcess);
            mainProcess.AddChild(this.CreateDelayTickUIProcess(15));
            mainProcess.DebugOnEnd += () =>
            {
                UserGuideDebug("mainprocess end");
            };
            return mainProcess;
        }

        /// <summary>
        /// Builds a chain that resets the solar system UI and then waits 5 ticks. It does not check
        /// whether SolarSystemUITask exists before building the chain.
        /// </summary>
        protected UIProcess ResetToSolarSystemUINormalState()
        {
            CustomUIProcess mainProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial);
            CustomUIProcess resetSolarSytemUIProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial,
                SolarSystemUITask.ResetSolarSystemUITaskToNormalState);
            mainProcess.AddChild(resetSolarSytemUIProcess);
            mainProcess.AddChild(this.CreateDelayTickUIProcess(5));
            return mainProcess;
        }

        /// <summary>
        /// The task is looked up when the process runs, not when it is built. SolarSystemUITask
        /// must be open at that point, because the result is used without a null check.
        /// </summary>
        protected UIProcess SolarSystemCloseMenu()
        {
            CustomUIProcess mainProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial,
                (Action<bool> onEnd) =>
                {
                    SolarSystemUITask solarSystemUITask = GetSolarSystemUITask();
                    solarSystemUITask.SolarSystemUITaskCloseMenu(onEnd);
                });
            return mainProcess;
        }

        /// <summary>
        /// Waits delayTime through PostDelayTimeExecuteAction and then reports success. This
        /// process never reports failure.
        /// </summary>
        protected UIProcess CreateDelayTimeUIProcess(float delayTime)
        {
            var process = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial,
                (Action<bool> onEnd) =>
                {
                    PostDelayTimeExecuteAction(() =>
                    {
                        // onEnd is checked for null, so the process can run without a completion
                        // callback.
                        if (onEnd != null)
                        {
                            onEnd(true);
                        }
                    }, delayTime);
                });
            return process;
        }

        //延迟指定tick数量执行主线程Action
        protected UIProcess CreateDelayTickUIProcess(uint delayTick)
        {
            // The executor schedules success delayTick ticks later, so a serial chain does not
            // continue until those ticks have passed.
            var process = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial,
                (Action<bool> onEnd) =>
                {
                    PostDelayTicksExecuteAction(() =>
                    {
                        if (onEnd != null)
                        {
                            onEnd(true);
                        }
                    }, delayTick);
                });
            process.DebugOnEnd += () =>
            {
                UserGuideDebug("DelayTickUIProcess end");
            };
            return process;
        }

        /// <summary>
        /// Station version of the reset chain: it resets the SpaceStationUITask to normal and then
        /// waits 5 ticks.
        /// </summary>
        protected UIProcess ResetToStationUINormalState()
        {
            CustomUIProcess mainProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial);
            CustomUIProcess resetStationUIProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial,
                SpaceStationUITask.ResetSpaceStationUIToNormalState);
            resetStationUIProcess.DebugOnEnd = () =>
            {
                UserGuideDebug("ResetToStationUINormalState resetStationUIProcess end");
            };
            mainProcess.AddChild(resetStationUIProcess);
            mainProcess.AddChild(this.CreateDelayTickUIProcess(5));
            return mainProcess;
        }

        /// <summary>
        /// Returns null if StarMapForStarfieldUITask is not found. Otherwise the task's own focus
        /// method is the process executor and reports its own completion.
        /// </summary>
        protected UIProcess FocusOnNearestWormholeSolarSystem()
        {
            StarMapForStarfieldUITask starfieldTask = UIManager.Instance.FindUITaskWithName("StarMapForStarfieldUITask", true) as StarMapForStarfieldUITask;
            if (starfieldTask == null)
            {
                return null;
            }
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial,
                starfieldTask.FocusOnNearestWormholeSolarSystem);
        }
        #endregion //Process
    }
}

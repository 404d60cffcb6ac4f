/*
 * Guide-step handlers for the character skill tree, the driving licence destroyer check and the
 * first chip slot. Prepare4Step methods decide whether a step runs. Prepare4StepExec methods
 * enable UI input and point the step's operation area at the control to press. OnStepEnd methods
 * press that control on the target task and pass the callback's result to
 * CheckUserGuideStepEndResult.
 */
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
        protected void OnStepEnd_Station_CharacterSkillGuide_Step3(UITaskBase targetTask, UserGuideStepInfo stepInfo)
        {
            CharacterSkillUITask characterSkillUITask = targetTask as CharacterSkillUITask;

            if (characterSkillUITask != null)
            {
                // Index 0 takes the first node of the skill tree; its config data is what gets
                // clicked.
                CharacterSkillTreeNodeUIController skillNodeCtrl = characterSkillUITask.GetSkillNodeCtrlByIndex(0);
                // The click result reaches CheckUserGuideStepEndResult asynchronously through the
                // callback, against the same target task.
                characterSkillUITask.ClickSkillTreeNode(skillNodeCtrl.SkillConfigData,
                    delegate(bool res)
                    {
                        CheckUserGuideStepEndResult(res, targetTask, stepInfo);
                    }); 
                
            }
        }

        protected UserGuidePrepare4StepResultType Prepare4Step_Station_DestroyerCheckGuide_Step4(UITaskBase targetTask,
            int stepId)
        {
            // The panel-refresh process is started here and not awaited, so Execute is returned
            // whatever the process later reports.
            UIProcess uiProcess = StationDestroyerCheckGuideUIProcess(targetTask);
            PlayUserGuideProcessForPrepare(uiProcess, targetTask, stepId);

            return UserGuidePrepare4StepResultType.Execute;
        }

        /// <summary>
        /// This method is static, so it uses only static helpers. Targets of any other type get the
        /// default setup.
        /// </summary>
        protected static void Prepare4StepExec_Station_DestroyerCheckGuide_Step4(UITaskBase targetUITask,
            ConfigDataUserGuideStepInfo stepConfigInfo,
            UserGuideStepInfo stepInfo)
        {
            var drvingLicenceUITask = targetUITask as DrivingLicenseInfoUITask;
            if (drvingLicenceUITask != null)
            {
                EnableGlobalUIInputByUserGuide(true);
                // This flag is cleared only for a DrivingLicenseInfoUITask target; other targets
                // leave it to DefaultPrepare4StepExec.
                stepInfo.isPassEventOnStepEnd = false;
                Camera camera = drvingLicenceUITask.GetLayerCamera();
                RectTransform rectTransform = drvingLicenceUITask.GetDestroyerGoToCheckButtonRect();
                // If either the camera or the button rect is missing, no operation area is set on
                // this path.
                if (camera != null && rectTransform != null)
                {
                    stepInfo.SetOperationAreaInfo(camera, rectTransform);
                }
            }
            else
            {
                DefaultPrepare4StepExec(targetUITask, stepConfigInfo, stepInfo);
            }
        }

        /// <summary>
        /// This builds a serial process with a single executor. The executor finishes either
        /// through UpdatePanel, which receives onEnd, or directly with false.
        /// </summary>
        protected UIProcess StationDestroyerCheckGuideUIProcess(UITaskBase targetTask)
        {
            CustomUIProcess.UIProcessExecutor uiProcessExec1 =
                new CustomUIProcess.UIProcessExecutor((onEnd) =>
                {
                    DrivingLicenseInfoUITask drvingLicenceUITask = targetTask as DrivingLicenseInfoUITask;
                    ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    if (drvingLicenceUITask != null && playerCtx != null)
                    {
                        // The faction toggle and the panel both follow the player's motherland, so
                        // the destroyer button is shown for that faction.
                        drvingLicenceUITask.SetFactionToggle(playerCtx.GetLBCharacter().GetMotherLand());
                        drvingLicenceUITask.UpdatePanel(playerCtx.GetLBCharacter().GetMotherLand(), onEnd); 
                    }
                    else
                    {
                        // A wrong task type or a missing ProjectXPlayerContext ends the process as
                        // failed instead of leaving it pending.
                        onEnd(false);
                    }
                });
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial,
                new CustomUIProcess.UIProcessExecutor[] {uiProcessExec1});
        }


        protected void OnUserGuideStepEnd_ClickDrivingLicenceDestroyer(UITaskBase targetTask,
            UserGuideStepInfo stepConfigInfo)
        {
            DrivingLicenseInfoUITask drvingLicenceUITask = targetTask as DrivingLicenseInfoUITask;
            if (drvingLicenceUITask != null)
            {
                drvingLicenceUITask.OnClickDestroyerCheckButton(delegate(bool res)
                {
                    // The result is checked against the task found by the name
                    // "DrivingLiscenseCheckUITask", not against the target task that was clicked.
                    var task = UIManager.Instance.FindUITaskWithName("DrivingLiscenseCheckUITask", true);
                    CheckUserGuideStepEndResult(res, task, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// CannotExecute is returned only for a CharacterInfoUITask with no equippable slot. Any
        /// other target, including null, returns Execute.
        /// </summary>
        protected static UserGuidePrepare4StepResultType Prepare4Step_Station_ChipSlot_Step1(UITaskBase targetTask,
            int stepId)
        {
            var taskCharacterInfo = targetTask as CharacterInfoUITask;
            if (taskCharacterInfo != null)
            {
                if (!taskCharacterInfo.IsExistCanEuipedSlot())
                {
                    return UserGuidePrepare4StepResultType.CannotExecute;
                }
            }
            return UserGuidePrepare4StepResultType.Execute;
        }

        protected void Prepare4StepExec_Station_ChipSlot_Step1(UITaskBase targetUITask,
            ConfigDataUserGuideStepInfo stepConfigInfo,
            UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            // Unlike the destroyer step, input is enabled and the flag is cleared whatever the
            // target type.
            stepInfo.isPassEventOnStepEnd = false;

            var taskCharacterInfo = targetUITask as CharacterInfoUITask;
            if (taskCharacterInfo != null)
            {
                Camera camera = taskCharacterInfo.GetLayerCamera();
                RectTransform rectTransform = taskCharacterInfo.GetFristCanEuipedSlotRecttransform();
                if (camera != null && rectTransform != null)
                {
                    stepInfo.SetOperationAreaInfo(camera, rectTransform);
                    // The return keeps the full-screen fallback below from replacing the slot
                    // area.
                    return;
                }
            }
            // The fallback area runs from (0,0) to the screen size. On a 1920x1080 screen it
            // covers the whole screen, so a press anywhere counts.
            stepInfo.SetOperationAreaInfo(Vector2.zero,
                new Vector2(Screen.width, Screen.height));
        }

        protected void OnUserGuideStepEnd_Station_ChipSlot_Step1(UITaskBase targetTask,
            UserGuideStepInfo stepConfigInfo)
        {
            // A target that is not a CharacterInfoUITask is not clicked; the step ends as failed
            // and the guide group is quit.
            CharacterInfoUITask taskCharacterInfo = targetTask as CharacterInfoUITask;
            if (taskCharacterInfo != null)
            {
                // The first equippable slot is also the one whose rect was used as the operation
                // area in the exec step.
                taskCharacterInfo.ClickFristCanEuipedSlot(delegate(bool res)
                {
                    CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
                });
            }
            else
            {
                CheckUserGuideStepEndResult(false, targetTask, stepConfigInfo);
            }
        }

	}
}

/*
 * Supplies the user-guide step callbacks for the quest list, the solar-system screen, the ranking
 * screen and one start-game step, and registers them in m_userGuideStepFuncDict under step-name
 * keys. Each UserGuideStepFuncInfo entry holds up to three hooks. Prepare4Step returns a
 * UserGuidePrepare4StepResultType that decides whether the step runs, is skipped or waits.
 * Prepare4StepExec sets input state and the operation area on the UserGuideStepInfo.
 * OnUserGuideStepEnd performs the UI action the step guided toward. The Init methods must run
 * before any step name is looked up in the dictionary.
 */
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class UserGuideUITask
    {
        /// <summary>
        /// Default preparation runs first; only then is global input re-enabled and
        /// isPassEventOnStepEnd cleared, so these two settings land after whatever the default step
        /// set up.
        /// </summary>
        protected static void Prepare4StepExec_Station_QuestListAccept2001_Step2(
            UITaskBase targetTask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            DefaultPrepare4StepExec(targetTask, stepConfigInfo, stepInfo);
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;// 必须在拿到UI变形参数后再设置，下同
        }

        /// <summary>
        /// Re-enables input and, only when the target really is a QuestListUITask, expands the
        /// story quest group before the default end handling runs. Any other task type gets just
        /// the default end handling.
        /// </summary>
        protected static void OnUserGuideStepEnd_Station_QuestListAccept2001_Step2(UITaskBase targetUITask, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);

            QuestListUITask questListUITask = targetUITask as QuestListUITask;
            if (questListUITask != null)
            {
                questListUITask.ExpandQuestTypeItems(QuestType.QuestType_Story);
            }
            DefaultOnUserGuideStepEnd(targetUITask, stepInfo);
        }


        //第三步  点击接取任务
        protected static void Prepare4StepExec_Station_QuestListAccept2001_Step3(
            UITaskBase targetTask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            // Tries to point the operation area at the not-yet-accepted quest item with id 2001 in
            // the quest list.
            QuestListUITask questListUITask = targetTask as QuestListUITask;
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;// 必须在拿到UI变形参数后再设置，下同
            

            // If the target is not a QuestListUITask, or either the camera or the item rect is
            // missing, control falls through to the default preparation.
            if (questListUITask != null)
            {
                Camera uiCamera = questListUITask.GetLayerCamera();
                RectTransform layoutList = questListUITask.GetUnacceptQuestItemRectById(2001);
                if (uiCamera != null && layoutList != null)
                {
                    stepInfo.SetOperationAreaInfo(uiCamera, layoutList);
                    // Returning here skips DefaultPrepare4StepExec, so the quest item rect is the
                    // operation area that stays in effect.
                    return;
                }
            }
            DefaultPrepare4StepExec(targetTask, stepConfigInfo, stepInfo);

        }

        /// <summary>
        /// Selects the not-yet-accepted quest 2001 in the list before the default end handling,
        /// continuing the accept flow from step 3.
        /// </summary>
        protected static void OnUserGuideStepEnd_Station_QuestListAccept2001_Step3(UITaskBase targetUITask, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);

            QuestListUITask questListUITask = targetUITask as QuestListUITask;
            questListUITask.SelectUnaccpetQuestById(2001);
            DefaultOnUserGuideStepEnd(targetUITask, stepInfo);
        }

        /// <summary>
        /// Turns the quest list's scroll view back on, then checks whether accepted quest 2001 is
        /// selected. If it is not, the whole group is skipped (SkipGroup), not just this step;
        /// otherwise the step executes.
        /// </summary>
        protected static UserGuidePrepare4StepResultType Prepare4Step_Station_DoQuest2001_Step1(
            UITaskBase targetTask, int stepId)
        {

            QuestListUITask questListUITask = targetTask as QuestListUITask;
            // Scrolling is enabled before the selection check, so it stays on even when the group
            // is skipped.
            questListUITask.EnableScrollView(true);
            bool questSelectState = questListUITask.GetAcceptQuestItemSelectState(2001);
            if (!questSelectState)
            {
                return UserGuidePrepare4StepResultType.SkipGroup;
            }
            return UserGuidePrepare4StepResultType.Execute;
        }

        //进入战斗界面 点击开始游戏
        protected static void Prepare4StepExec_GroupOneHundredSeventy_Step0(
            UITaskBase targetTask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            // Clears isPassEventOnStepEnd and makes the operation area the full screen, from (0,0)
            // to (Screen.width, Screen.height), for example 0,0 to 1920,1080.
            EnableGlobalUIInputByUserGuide(true);
            stepInfo.isPassEventOnStepEnd = false;
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
        }

        /// <summary>
        /// Registers the single ranking step, which pairs the ranking selection preparation with
        /// the rank-click end handler.
        /// </summary>
        protected void InitUserGuideStepFuncDict4Ranking()
        {
            m_userGuideStepFuncDict["Station_Ranking_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_SelectRanking,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickRank
            };
        }

        /// <summary>
        /// Registers the solar-system steps. Many keys reuse one trio of hooks: switch the target
        /// list to non-friendly targets, target the first entry, then click that entry on step end.
        /// Other keys first reset the solar-system UI to its normal state instead.
        /// </summary>
        protected void InitUserGuideStepFuncDict4Scene()
        {
            // 恒星系主界面 
            m_userGuideStepFuncDict["Solar_TargetList_Step2"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_SwitchToNoFriendlyTargetList,
                Prepare4StepExec = Prepare4StepExec_SelectFirstTargetInTargetList,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickFirstTargetInTargetList
            };

            m_userGuideStepFuncDict["Solar_Weapon_Step3"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_SwitchToNoFriendlyTargetList,
                Prepare4StepExec = Prepare4StepExec_SelectFirstTargetInTargetList,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickFirstTargetInTargetList
            };

            // Only a Prepare4Step hook is given here; its weapon check decides whether the step is
            // skipped.
            m_userGuideStepFuncDict["Solar_Weapon_Step5"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Solar_Weapon_Step5,
            };


            m_userGuideStepFuncDict["Solar_TargetCommune_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_SwitchToNoFriendlyTargetList,
                Prepare4StepExec = Prepare4StepExec_SelectFirstTargetInTargetList,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickFirstTargetInTargetList
            };

            m_userGuideStepFuncDict["Solar_TargetCommune_Step3"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_RestSolarSysmteUIToNormalState,
            };

            // The two activity-quest steps (2000 and 2001) share the same hooks: reset the UI to
            // its normal state, turn off passing the event at step end, and click the activity
            // button when the step ends.
            m_userGuideStepFuncDict["Solar_Activity_Quest2000_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_RestSolarSysmteUIToNormalState,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickSolarActivityButton,
            };

            m_userGuideStepFuncDict["Solar_UseRepair_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_SwitchToNoFriendlyTargetList,
                Prepare4StepExec = Prepare4StepExec_SelectFirstTargetInTargetList,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickFirstTargetInTargetList
            };

            m_userGuideStepFuncDict["Solar_Activity_Quest2001_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_RestSolarSysmteUIToNormalState,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickSolarActivityButton,
            };

            m_userGuideStepFuncDict["Solar_Navigation_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_Solar_Navigation_Step1,
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
                OnUserGuideStepEnd =  OnUserGuideStepEnd_ClickSolarNavigationPanel
            };

            // The second navigation step only turns off passing the event at step end.
            m_userGuideStepFuncDict["Solar_Navigation_Step2"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_DisablePassEvent,
            };

            // Inline version of the quest-list step 2 pattern. Default preparation comes first;
            // then input is enabled and event passing is cleared.
            m_userGuideStepFuncDict["GroupOneHundredEightyTwo_Step2"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = (targetTask, stepConfigInfo, stepInfo) =>
                {
                    DefaultPrepare4StepExec(targetTask, stepConfigInfo, stepInfo);
                    EnableGlobalUIInputByUserGuide(true);
                    stepInfo.isPassEventOnStepEnd = false;// 必须在拿到UI变形参数后再设置，下同
                },
                OnUserGuideStepEnd = (targetTask, stepInfo) =>
                {
                    // After default end handling, it looks up the starfield star map task by name
                    // and simulates its back button, returning the star map to its previous level.
                    DefaultOnUserGuideStepEnd(targetTask, stepInfo);
                    ///恒星系地图回退
                    StarMapForStarfieldUITask starMapForStarfieldUITask;
                    starMapForStarfieldUITask = UIManager.Instance.FindUITaskWithName("StarMapForStarfieldUITask", true) as StarMapForStarfieldUITask;
                    ///返回上级
                    starMapForStarfieldUITask.SimulateBackToPreviousStarMapButtonClick();
                }
            };
            // 虫洞跳转

            m_userGuideStepFuncDict["SolarSystem_InteractWithWormholeGate_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_SolarSystem_InteractWithWormholeGate_Step1,
                Prepare4StepExec = Prepare4StepExec_SelectFirstTargetInTargetList,
                OnUserGuideStepEnd = OnUserGuideStepEnd_SolarSystem_InteractWithWormholeGate_Step1
            };

            m_userGuideStepFuncDict["SolarSystem_Wormhole_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_SolarSystem_Wormhole_Step1,
            };

            m_userGuideStepFuncDict["SolarSystem_Wormhole_Step2"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_SelectFirstTargetInTargetList
            };

            m_userGuideStepFuncDict["SolarSystem_Wormhole_Step4"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_SolarSystem_Wormhole_Step4
            };

            // These Destroyer and BattleCruiser license steps reset the UI to normal state and use
            // their own end handlers, defined outside this section.
            m_userGuideStepFuncDict["DrivingLicense_Destoyer_LV3_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_RestSolarSysmteUIToNormalState,
                OnUserGuideStepEnd = OnUserGuideStepEnd_DrivingLicense_Destoyer_LV3_Step1
            };
                


            m_userGuideStepFuncDict["DrivingLicense_Cruiser_LV2_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_SwitchToNoFriendlyTargetList,
                Prepare4StepExec = Prepare4StepExec_SelectFirstTargetInTargetList,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickFirstTargetInTargetList
            };

            m_userGuideStepFuncDict["DrivingLicense_Destoyer_LV4_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_SwitchToNoFriendlyTargetList,
                Prepare4StepExec = Prepare4StepExec_SelectFirstTargetInTargetList,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickFirstTargetInTargetList
            };

            m_userGuideStepFuncDict["DrivingLicense_BattleCruiser_LV2_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_RestSolarSysmteUIToNormalState,
                OnUserGuideStepEnd = OnUserGuideStepEnd_DrivingLicense_BattleCruiser_LV2_Step1
            };

            // This step has no Prepare4Step, so only the first-target selection and click hooks
            // are set.
            m_userGuideStepFuncDict["DrivingLicense_BattleCruiser_LV2_Step2"] = new UserGuideStepFuncInfo
            {
                Prepare4StepExec = Prepare4StepExec_SelectFirstTargetInTargetList,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickFirstTargetInTargetList
            };

            m_userGuideStepFuncDict["DrivingLicense_BattleShip_LV4_Step1"] = new UserGuideStepFuncInfo
            {
                Prepare4Step = Prepare4Step_SwitchToNoFriendlyTargetList,
                Prepare4StepExec = Prepare4StepExec_SelectFirstTargetInTargetList,
                OnUserGuideStepEnd = OnUserGuideStepEnd_ClickFirstTargetInTargetList
            };
        }

	    /// <summary>
        /// 武器释放界面展示逻辑
        /// </summary>
        /// <param name="targetTask"></param>
        /// <param name="stepId"></param>
        /// <returns></returns>
	    protected UserGuidePrepare4StepResultType Prepare4Step_Solar_Weapon_Step5(UITaskBase targetTask, int stepId)
	    {

	        // Checks whether the weapon at index 0 can attack. If it cannot, only this step is
	        // skipped (SkipStep), not the group.
	        SolarSystemUITask solarSystemUiTask = targetTask as SolarSystemUITask;

	        var canAttack = solarSystemUiTask.CheckIsWeaponAbleAttack(0);

            if (canAttack == false)
            {
                return UserGuidePrepare4StepResultType.SkipStep;
            }

            return UserGuidePrepare4StepResultType.Execute;
	    }

        /// <summary>
        /// Enters the wormhole guide mode on the solar-system task, then hands off to the shared
        /// non-friendly target-list preparation and returns its result unchanged.
        /// </summary>
        protected UserGuidePrepare4StepResultType Prepare4Step_SolarSystem_InteractWithWormholeGate_Step1(UITaskBase targetTask, int stepId)
            {
                SolarSystemUITask solarSystemUiTask = targetTask as SolarSystemUITask;
                solarSystemUiTask.WormholeEnterGuideStart();
                return Prepare4Step_SwitchToNoFriendlyTargetList(targetTask, stepId);
            }

        /// <summary>
        /// Runs the shared first-target click first, and only afterwards leaves the wormhole guide
        /// mode entered in the matching Prepare4Step.
        /// </summary>
        protected void OnUserGuideStepEnd_SolarSystem_InteractWithWormholeGate_Step1(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            OnUserGuideStepEnd_ClickFirstTargetInTargetList(targetTask, stepConfigInfo);
            SolarSystemUITask solarSystemUiTask = targetTask as SolarSystemUITask;
            solarSystemUiTask.WormholeEnterGuideEnd();
        }

	    /// <summary>
	    /// Reads navigation state from the global player context rather than from the target task.
	    /// If no navigation is in progress, it returns CannotExecute instead of a skip result.
	    /// </summary>
	    protected UserGuidePrepare4StepResultType Prepare4Step_Solar_Navigation_Step1(UITaskBase targetTask, int stepId)
	    {
	        //若导航线不存在，则跳过
	        ProjectXPlayerContext playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx.GetLBNavigation().IsNavigationInProcess() == false)
            {
                return UserGuidePrepare4StepResultType.CannotExecute;
            }
	        return UserGuidePrepare4StepResultType.Execute;
	    }

	    /// <summary>
	    /// Builds a delay process of 8.3f with a child that switches the target list to buildings
	    /// and drop boxes, sorted by name ascending. It hands the process to
	    /// PlayUserGuideProcessForPrepare and returns ExecuteOnEvent, so the step waits on that
	    /// process instead of running at once.
	    /// </summary>
	    protected UserGuidePrepare4StepResultType Prepare4Step_SolarSystem_Wormhole_Step1(UITaskBase targetTask, int stepId)
            {
                // 退出虫洞踪迹扫描剧情条件需要是位置变化之后
                UIProcess delayTimeProcess = CreateDelayTimeUIProcess(8.3f);
                delayTimeProcess.AddChild(SwitchSolarSystemUITaskTargetList(SolarSystemUITask.TargetListTableState.BuildingAndDropBox
                    , SolarSystemUITask.TargetListSortState.NameUp));
                PlayUserGuideProcessForPrepare(delayTimeProcess, targetTask, stepId);
                return UserGuidePrepare4StepResultType.ExecuteOnEvent;
            }

            /// <summary>
            /// Points the operation area at the wormhole back-point rect. Unlike the quest-list
            /// step 3, its fallback is a full-screen area rather than the default preparation, and
            /// it leaves isPassEventOnStepEnd untouched.
            /// </summary>
            protected void Prepare4StepExec_SolarSystem_Wormhole_Step4(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
            {
                EnableGlobalUIInputByUserGuide(true);
                SolarSystemUITask solarSystemUITask = targetUITask as SolarSystemUITask;
                if (solarSystemUITask != null)
                {
                    Camera uiCamera = solarSystemUITask.GetLayerCamera();
                    RectTransform layoutList = solarSystemUITask.GetWormholeBackPoinRectTransform();
                    if (uiCamera != null && layoutList != null)
                    {
                        stepInfo.SetOperationAreaInfo(uiCamera, layoutList);
                        // Returning here keeps the back-point rect as the area; the full-screen
                        // setting below applies only when the task, camera or rect is missing.
                        return;
                    }
                }
                stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
            }
    }
}

/*
 * Registers the step handlers for the activity, auction, branch story and captain management user
 * guides in m_userGuideStepFuncDict, keyed by step name. Each UserGuideStepFuncInfo can carry a
 * Prepare4Step function that returns a UserGuidePrepare4StepResultType, a Prepare4StepExec action
 * that sets up the UserGuideStepInfo, and an OnUserGuideStepEnd action that drives the real UI.
 * The end handlers work asynchronously: they ask a UI task to switch tab, open a screen or click
 * an item, and its callback looks up the expected next UI task by name through UIManager. That
 * result, the found task and the step info then go to CheckUserGuideStepEndResult. The Init
 * methods must fill the dictionary before any step is looked up by name.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using System;
    using System.Timers;
    using UnityEngine;
    using UnityEngine.UI;

    public partial class UserGuideUITask : UserGuideUITaskBase
    {
        /// <summary>
        /// Builds the two Station_Activity entries. Only Step1 sets Prepare4Step, to
        /// Prepare4Step_ResetToStationUINormalState, and its end handler is the shared station
        /// activity button click. Step2 keeps only the disable-pass-event preparation and switches
        /// a tab when it ends. The indexer assignment replaces any entry already stored under the
        /// same key, so a repeat call overwrites instead of throwing.
        /// </summary>
        protected void InitUserGuideStepFuncDict4Activity()
        {
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo.Prepare4Step = new Func<UITaskBase, int, UserGuideUITask.UserGuidePrepare4StepResultType>(Prepare4Step_ResetToStationUINormalState);
            infoStepFuncInfo.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_DisablePassEvent);
            infoStepFuncInfo.OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_ClickStationActivityButton);
            this.m_userGuideStepFuncDict["Station_Activity_Step1"] = infoStepFuncInfo;
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo2 = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo2.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_DisablePassEvent);
            infoStepFuncInfo2.OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_Station_Activity_Step2);
            this.m_userGuideStepFuncDict["Station_Activity_Step2"] = infoStepFuncInfo2;
        }

        /// <summary>
        /// Treats the step target as an ActionPlanManagerUITask and selects its Explore tab. The
        /// callback passes the tab switch result on with ActivityInfoUITask as the task for the
        /// next step.
        /// </summary>
        protected void OnUserGuideStepEnd_Station_Activity_Step2(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            ActionPlanManagerUITask task = targetTask as ActionPlanManagerUITask;
            task.SelectActionPlanTab(ActionPlanTabType.Explore, (res) => {
                // The next target is found by name when the callback runs, not before the tab
                // switch, so the lookup sees the screen as it stands once the switch has finished.
                UITaskBase base2 = UIManager.Instance.FindUITaskWithName("ActivityInfoUITask", true);
                this.CheckUserGuideStepEndResult(res, base2, stepConfigInfo);
            });
        }

        /// <summary>
        /// Fills four auction entries. Station_OpenAuction_Step3 and Station_AuctionBuy_Step1 share
        /// the same buy-item preparation and have no OnUserGuideStepEnd, so no code here drives the
        /// UI when they end.
        /// </summary>
        protected void InitUserGuideStepFuncDict4Auction()
        {
            this.m_userGuideStepFuncDict["Station_OpenAuction_Step1"] = new UserGuideStepFuncInfo { Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_Station_OpenAuction_Step1), OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_Station_OpenAuction_Step1) };
            this.m_userGuideStepFuncDict["Station_OpenAuction_Step2"] = new UserGuideStepFuncInfo { Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_DisablePassEvent), OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_Station_OpenAuction_Step2) };
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_Station_AuctionBuyStaticUI);
            this.m_userGuideStepFuncDict["Station_OpenAuction_Step3"] = infoStepFuncInfo;
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo2 = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo2.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_Station_AuctionBuyStaticUI);
            this.m_userGuideStepFuncDict["Station_AuctionBuy_Step1"] = infoStepFuncInfo2;
        }

        /// <summary>
        /// Sets up the step that points at the auction spot in the station view. It turns global UI
        /// input on and keeps the click event from passing through when the step ends. A click on
        /// the mask area quits the step. The operation area is a fixed 230 by 130 region at the
        /// auction position from GetAuctionPos43DStation, mapped through the station's layer
        /// camera. If no SpaceStationUITask is found, the step info is left exactly as it came in.
        /// </summary>
        protected void Prepare4StepExec_Station_OpenAuction_Step1(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            SpaceStationUITask spaceStationUITask = GetSpaceStationUITask();
            if (spaceStationUITask != null)
            {
                EnableGlobalUIInputByUserGuide(true);
                stepInfo.isPassEventOnStepEnd = false;
                stepInfo.isQuitStepWhenClickMaskArea = true;
                Vector2 auctionPos43DStation = spaceStationUITask.GetAuctionPos43DStation();
                stepInfo.SetOperationAreaInfo(spaceStationUITask.GetLayerCamera(), auctionPos43DStation, new Vector2(230f, 130f));
            }
        }

        /// <summary>
        /// Enters the auction UI from the station. When that finishes, NpcListDialogUITask becomes
        /// the next target if it exists. If it is missing, the step reports failure against the
        /// original target whatever res was. For example, res true with no dialog open gives
        /// CheckUserGuideStepEndResult(false, targetTask, stepConfigInfo).
        /// </summary>
        protected void OnUserGuideStepEnd_Station_OpenAuction_Step1(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            SpaceStationUITask sUITask = GetSpaceStationUITask();
            sUITask.EnterAuctionUI((res) => {
                UITaskBase taskWithName = UIManager.Instance.FindUITaskWithName("NpcListDialogUITask", true);
                if (taskWithName != null)
                {
                    this.CheckUserGuideStepEndResult(res, taskWithName, stepConfigInfo);
                }
                else
                {
                    this.CheckUserGuideStepEndResult(false, targetTask, stepConfigInfo);
                }
            });
        }

        /// <summary>
        /// Continues from the NPC list dialog opened in Step1 and asks it to open the auction
        /// screen. AuctionUITask, looked up by name after the open completes, becomes the next
        /// target. No absence check is made here, so a missing task goes straight to
        /// CheckUserGuideStepEndResult.
        /// </summary>
        protected void OnUserGuideStepEnd_Station_OpenAuction_Step2(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            NpcListDialogUITask task = GetNpcListDialogUITask();
            task.OpenAuctionUITask((res) => {
                UITaskBase taskWithName = UIManager.Instance.FindUITaskWithName("AuctionUITask", true);
                this.CheckUserGuideStepEndResult(res, taskWithName, stepConfigInfo);
            });
        }

        /// <summary>
        /// When the target is an AuctionUITask, the path of its first buy item is appended to the
        /// step's custom layer copy path list. DefaultPrepare4StepExec then runs either way. The
        /// path is added before that call, so the list already holds it when the default
        /// preparation starts. Each call appends one entry, so running this twice on the same step
        /// info leaves the path in the list twice. For any other target type, only the default
        /// preparation happens.
        /// </summary>
        protected void Prepare4StepExec_Station_AuctionBuyStaticUI(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            AuctionUITask task = targetUITask as AuctionUITask;
            if (task != null)
            {
                ((LogicUserGuideStepInfo) stepInfo).m_customLayerCopyPathList.Add(task.GetFristBuyItemPath());
            }
            DefaultPrepare4StepExec(targetUITask, stepConfigInfo, stepInfo);
        }

        /// <summary>
        /// Registers four BranchStory_Quest20132 steps, all with the disable-pass-event preparation
        /// and none with a Prepare4Step. Step1 reuses the station activity button click from the
        /// activity guide. The later steps move through the branch story tab, its first category
        /// and that category's first item.
        /// </summary>
        protected void InitUserGuideStepFuncDict4BranchStory()
        {
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_DisablePassEvent);
            infoStepFuncInfo.OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_ClickStationActivityButton);
            this.m_userGuideStepFuncDict["BranchStory_Quest20132_Step1"] = infoStepFuncInfo;
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo2 = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo2.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_DisablePassEvent);
            infoStepFuncInfo2.OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_BranchStory_Quest20132_Step2);
            this.m_userGuideStepFuncDict["BranchStory_Quest20132_Step2"] = infoStepFuncInfo2;
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo3 = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo3.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_DisablePassEvent);
            infoStepFuncInfo3.OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_BranchStory_Quest20132_Step3);
            this.m_userGuideStepFuncDict["BranchStory_Quest20132_Step3"] = infoStepFuncInfo3;
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo4 = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo4.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_DisablePassEvent);
            infoStepFuncInfo4.OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_BranchStory_Quest20132_Step4);
            this.m_userGuideStepFuncDict["BranchStory_Quest20132_Step4"] = infoStepFuncInfo4;
        }

        /// <summary>
        /// Same flow as Station_Activity_Step2, but it selects the BranchStory tab instead of
        /// Explore. ActivityInfoUITask is again passed on as the next step's target.
        /// </summary>
        protected void OnUserGuideStepEnd_BranchStory_Quest20132_Step2(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            ActionPlanManagerUITask task = targetTask as ActionPlanManagerUITask;
            task.SelectActionPlanTab(ActionPlanTabType.BranchStory, (res) => {
                UITaskBase base2 = UIManager.Instance.FindUITaskWithName("ActivityInfoUITask", true);
                this.CheckUserGuideStepEndResult(res, base2, stepConfigInfo);
            });
        }

        /// <summary>
        /// Takes the BranchStoryUITask from UIManager by name instead of from targetTask, so the
        /// step works on whichever instance the manager returns. After the first category click
        /// completes, the same screen is looked up again and reported as the next target, because
        /// the guide stays on that screen.
        /// </summary>
        protected void OnUserGuideStepEnd_BranchStory_Quest20132_Step3(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            BranchStoryUITask task = UIManager.Instance.FindUITaskWithName("BranchStoryUITask", true) as BranchStoryUITask;
            task.OnBranchStoryFirstCategoryClick_UserGuide((res) => {
                UITaskBase taskWithName = UIManager.Instance.FindUITaskWithName("BranchStoryUITask", true);
                this.CheckUserGuideStepEndResult(res, taskWithName, stepConfigInfo);
            });
        }

        /// <summary>
        /// Mirrors Step3 but clicks the first item inside the first category. The next target is
        /// again BranchStoryUITask, looked up fresh inside the callback.
        /// </summary>
        protected void OnUserGuideStepEnd_BranchStory_Quest20132_Step4(UITaskBase targetTask, UserGuideStepInfo stepConfigInfo)
        {
            BranchStoryUITask task = UIManager.Instance.FindUITaskWithName("BranchStoryUITask", true) as BranchStoryUITask;
            task.OnBranchStoryFirstCategoryFirstItemClick_UserGuide((res) => {
                UITaskBase taskWithName = UIManager.Instance.FindUITaskWithName("BranchStoryUITask", true);
                this.CheckUserGuideStepEndResult(res, taskWithName, stepConfigInfo);
            });
        }

        /// <summary>
        /// Registers four captain guides of three steps each: assist, train, ship and the
        /// Staion_CaptainLeraning group. In each guide, Step1 resets the station UI and clicks the
        /// station function menu button, and Step2 clicks the crew dormitory button. Step3 is the
        /// one step specific to that guide. Lookups use the exact string, so each key must match
        /// its configured step name character for character.
        /// </summary>
        protected void InitUserGuideStepFuncDict4CaptainManage()
        {
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo.Prepare4Step = new Func<UITaskBase, int, UserGuideUITask.UserGuidePrepare4StepResultType>(Prepare4Step_ResetToStationUINormalState);
            infoStepFuncInfo.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_DisablePassEvent);
            infoStepFuncInfo.OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_ClickStationFunMenuButton);
            this.m_userGuideStepFuncDict["Station_CaptainAssist_Step1"] = infoStepFuncInfo;
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo2 = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo2.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_DisablePassEvent);
            infoStepFuncInfo2.OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_ClickCrewDormitoryButton);
            this.m_userGuideStepFuncDict["Station_CaptainAssist_Step2"] = infoStepFuncInfo2;
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo3 = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo3.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_DisablePassEvent);
            infoStepFuncInfo3.OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_CaptainWingManButtonClick);
            this.m_userGuideStepFuncDict["Station_CaptainAssist_Step3"] = infoStepFuncInfo3;
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo4 = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo4.Prepare4Step = new Func<UITaskBase, int, UserGuideUITask.UserGuidePrepare4StepResultType>(Prepare4Step_ResetToStationUINormalState);
            infoStepFuncInfo4.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_DisablePassEvent);
            infoStepFuncInfo4.OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_ClickStationFunMenuButton);
            this.m_userGuideStepFuncDict["Station_CaptainTrain_Step1"] = infoStepFuncInfo4;
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo5 = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo5.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_DisablePassEvent);
            infoStepFuncInfo5.OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_ClickCrewDormitoryButton);
            this.m_userGuideStepFuncDict["Station_CaptainTrain_Step2"] = infoStepFuncInfo5;
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo6 = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo6.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_DisablePassEvent);
            infoStepFuncInfo6.OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_CaptainTrainButtonClick);
            this.m_userGuideStepFuncDict["Station_CaptainTrain_Step3"] = infoStepFuncInfo6;
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo7 = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo7.Prepare4Step = new Func<UITaskBase, int, UserGuideUITask.UserGuidePrepare4StepResultType>(Prepare4Step_ResetToStationUINormalState);
            infoStepFuncInfo7.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_DisablePassEvent);
            infoStepFuncInfo7.OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_ClickStationFunMenuButton);
            this.m_userGuideStepFuncDict["Station_CaptainShip_Step1"] = infoStepFuncInfo7;
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo8 = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo8.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_DisablePassEvent);
            infoStepFuncInfo8.OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_ClickCrewDormitoryButton);
            this.m_userGuideStepFuncDict["Station_CaptainShip_Step2"] = infoStepFuncInfo8;
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo9 = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo9.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_DisablePassEvent);
            infoStepFuncInfo9.OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_CaptainShipButtonClick);
            this.m_userGuideStepFuncDict["Station_CaptainShip_Step3"] = infoStepFuncInfo9;
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo10 = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo10.Prepare4Step = new Func<UITaskBase, int, UserGuideUITask.UserGuidePrepare4StepResultType>(Prepare4Step_ResetToStationUINormalState);
            infoStepFuncInfo10.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_DisablePassEvent);
            infoStepFuncInfo10.OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_ClickStationFunMenuButton);
            this.m_userGuideStepFuncDict["Staion_CaptainLeraning_Step1"] = infoStepFuncInfo10;
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo11 = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo11.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_DisablePassEvent);
            infoStepFuncInfo11.OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_ClickCrewDormitoryButton);
            this.m_userGuideStepFuncDict["Staion_CaptainLeraning_Step2"] = infoStepFuncInfo11;
            UserGuideUITask.UserGuideStepFuncInfo infoStepFuncInfo12 = new UserGuideUITask.UserGuideStepFuncInfo();
            infoStepFuncInfo12.Prepare4StepExec = new Action<UITaskBase, ConfigDataUserGuideStepInfo, UserGuideStepInfo>(this.Prepare4StepExec_DisablePassEvent);
            infoStepFuncInfo12.OnUserGuideStepEnd = new Action<UITaskBase, UserGuideStepInfo>(this.OnUserGuideStepEnd_Staion_CaptainLeraning_Step3);
            this.m_userGuideStepFuncDict["Staion_CaptainLeraning_Step3"] = infoStepFuncInfo12;
        }

        /// <summary>
        /// Switches global UI input off and returns ExecuteOnEvent, whatever the target task or
        /// step id.
        /// </summary>
        protected static UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_EnterCaptainUI_Step2(UITaskBase targetTask, int stepId)
        {
            EnableGlobalUIInputByUserGuide(false);
            return UserGuideUITask.UserGuidePrepare4StepResultType.ExecuteOnEvent;
        }

        /// <summary>
        /// Asks the open CaptainUITask whether a captain can be given a wingman for the guide. If
        /// yes, global input is switched off, the CaptainManagerUITask background input is blocked
        /// when that task exists, and ExecuteOnEvent is returned. If no, SkipGroup is returned and
        /// input is left untouched. For example, with no eligible captain, nothing is disabled and
        /// the whole group is skipped.
        /// </summary>
        protected static UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_Station_CaptainUISetWingMan_Step1(UITaskBase targetTask, int stepId)
        {
            CaptainUITask taskWithName = UIManager.Instance.FindUITaskWithName("CaptainUITask", true) as CaptainUITask;
            if (taskWithName.IsCaptainCanSetWingManForUserGuide())
            {
                EnableGlobalUIInputByUserGuide(false);
                CaptainManagerUITask task2 = UIManager.Instance.FindUITaskWithName("CaptainManagerUITask", true) as CaptainManagerUITask;
                // The manager task is optional here. Without it, only the global input is disabled
                // and the result is still ExecuteOnEvent.
                if (task2 != null)
                {
                    task2.BlockBGInput(true);
                }
                return UserGuideUITask.UserGuidePrepare4StepResultType.ExecuteOnEvent;
            }
            return UserGuideUITask.UserGuidePrepare4StepResultType.SkipGroup;
        }

        /// <summary>
        /// Switches global input back on, then limits the operation area to the first ship row that
        /// is ready for activation in the ship manage screen, seen through that screen's layer
        /// camera.
        /// </summary>
        protected static void Prepare4StepExec_Station_UnLockCaptainShip_CaptainShip_step1(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            EnableGlobalUIInputByUserGuide(true);
            CaptainShipManageUITask task = targetUITask as CaptainShipManageUITask;
            if (task != null)
            {
                Camera layerCamera = task.GetLayerCamera();
                RectTransform readyForActivateShip = task.GetFristReadyForActivateShip();
                // Both the camera and the row are needed to map the area. If either one is null,
                // control falls through to the full-screen area below, the same as when the target
                // is not a CaptainShipManageUITask.
                if ((layerCamera != null) && (readyForActivateShip != null))
                {
                    stepInfo.SetOperationAreaInfo(layerCamera, readyForActivateShip);
                    // The early return keeps the full-screen area below from replacing the row
                    // area that was just set.
                    return;
                }
            }
            // Fallback when the ship list screen, its camera or its first activatable ship row is
            // missing: the operation area becomes the whole screen, from the origin to the current
            // game screen size (for example 0,0 to 1920x1080). The step can then still be finished
            // anywhere, so it does not stall on an empty list.
            stepInfo.SetOperationAreaInfo(Vector2.zero, new Vector2(Screen.width, Screen.height));
        }
    }
}

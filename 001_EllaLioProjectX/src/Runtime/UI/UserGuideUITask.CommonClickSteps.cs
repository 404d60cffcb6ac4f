/*
 * Implements user-guide (tutorial) steps that press station, hangar, star-map and related UI
 * controls for the player, then report whether the step finished. Each OnUserGuideStepEnd_ method
 * receives the current target UI task and step info and calls the matching click method on the
 * owning UI task. Its completion callback passes a success flag, and the UI task that should carry
 * the result, to CheckUserGuideStepEndResult. Prepare4StepExec_ methods set up a step's tap area
 * in the 3D station view, and Prepare4Step_ methods decide how a step proceeds by returning a
 * UserGuidePrepare4StepResultType. Star-map transitions instead register for the next task's
 * "OnInitShowEnd" notification before clicking. Every method first checks its own static
 * DelegateBridge field and, when that field is set, forwards all arguments to it instead of
 * running its body.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class UserGuideUITask : EllaLio.ZendaNex.Runtime.UI.UserGuideUITaskBase
    {
        /// <summary>
        /// There is one static DelegateBridge field for each method in this class body, named after
        /// that method. When a field is non-null, its method passes this and its arguments to it
        /// and skips its own body; when it is null, the body shown here runs. Because the fields
        /// are static, one assignment changes the behaviour of every UserGuideUITask instance at
        /// once.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickCenterSolarSystem;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickCrackButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickCrewDormitoryButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickGuildButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickHeadQuarter;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickHighSlotButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickItemStoreButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickMannualSignalButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickNpcList_StartNPCShop;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickOpenCeletialListButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickRank;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickSSNodePopMenu_EnterStarMapForSSButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickShipAssignConfirmButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickShipHangarButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickShipTemplateButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickShipTemplateCloseButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickShipTemplateConfirmButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickShipWeaponEquipReplaceButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickShop;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickSolarActivityButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickStarMapForSolarSystemBackToStarfieldButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickStationActivityButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickStationCharacterInfoPanel;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickStationDrivingLicence;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickStationFunMenuButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickStationMenuPanelActivityButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickStationStarMapButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickStationStrikeButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickWeaponEquipSetConfirmButton;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_ClickWeaponEquipSetFirstItem;
        private static IL.DelegateBridge __Hotfix_OnUserGuideStepEnd_OpenSolarMenu;
        /// <summary>
        /// The fields for the prepare methods are called through __Gen_Delegate_Imp37 or
        /// __Gen_Delegate_Imp5320 rather than __Gen_Delegate_Imp26. These match the four-argument
        /// void signature and the value-returning signature of those methods.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_Prepare4StepExec_SelectHeadQuarter;
        private static IL.DelegateBridge __Hotfix_Prepare4StepExec_SelectRanking;
        private static IL.DelegateBridge __Hotfix_Prepare4StepExec_SelectShop;
        private static IL.DelegateBridge __Hotfix_Prepare4Step_ClickMannualSignalButton;
        private static IL.DelegateBridge __Hotfix_Prepare4Step_ResetToStationUINormalState;
        /// <summary>
        /// Ends the step by clicking the solar system UI's activity button. The step is not judged
        /// here: it is judged only when ClickActivityButton calls back. The reported flag is
        /// checked against the original targetTask, so the result stays attached to the task the
        /// step started on.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickSolarActivityButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            // The static field is read once into a local, so the null test and the call below
            // always use the same delegate even if the field is reassigned between them.
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickSolarActivityButton = __Hotfix_OnUserGuideStepEnd_ClickSolarActivityButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickSolarActivityButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickSolarActivityButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                SolarSystemUITask solarSystemUITask = this.GetSolarSystemUITask();
                // The anonymous method captures targetTask and stepConfigInfo. They still reach
                // CheckUserGuideStepEndResult when the callback fires later, after this method has
                // returned.
                solarSystemUITask.ClickActivityButton(delegate (bool res)
                {
                    this.CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Same shape as the activity-button handler, but it opens the solar system menu through
        /// SolarSystemUITaskOpenMenu. The flag reported by the menu opening is what decides the
        /// step, and targetTask is again passed through unchanged.
        /// </summary>
        protected void OnUserGuideStepEnd_OpenSolarMenu(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_OpenSolarMenu = __Hotfix_OnUserGuideStepEnd_OpenSolarMenu;
            if (_Hotfix_OnUserGuideStepEnd_OpenSolarMenu != null)
            {
                _Hotfix_OnUserGuideStepEnd_OpenSolarMenu.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                SolarSystemUITask solarSystemUITask = this.GetSolarSystemUITask();
                solarSystemUITask.SolarSystemUITaskOpenMenu(delegate (bool res)
                {
                    this.CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Prepares a step by bringing the station UI back to its normal state.
        /// ResetToStationUINormalState is called on this guide task, not on targetTask, and returns
        /// a UIProcess. That process is handed to PlayUserGuideProcessForPrepare together with
        /// targetTask and stepId. The method always returns ExecuteOnEvent when the bridge is null,
        /// unlike Prepare4Step_ClickMannualSignalButton, which chooses between Execute and
        /// SkipGroup.
        /// </summary>
        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_ResetToStationUINormalState(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, int stepId)
        {
            IL.DelegateBridge _Hotfix_Prepare4Step_ResetToStationUINormalState = __Hotfix_Prepare4Step_ResetToStationUINormalState;
            if (_Hotfix_Prepare4Step_ResetToStationUINormalState != null)
            {
                // When the bridge is set, its return value becomes the method's result and no
                // reset process is created or played.
                return _Hotfix_Prepare4Step_ResetToStationUINormalState.__Gen_Delegate_Imp5320(this, targetTask, stepId);
            }
            UIProcess uiprocess = this.ResetToStationUINormalState();
            // The process must exist before it can be played, which is why the reset comes first.
            // targetTask and stepId are only passed along here and are not otherwise read.
            this.PlayUserGuideProcessForPrepare(uiprocess, targetTask, stepId);
            return UserGuideUITask.UserGuidePrepare4StepResultType.ExecuteOnEvent;
        }

        /// <summary>
        /// Ends the step by pressing the station's menu-panel button through ClickMenuPanelButton.
        /// The original targetTask is passed on, so the step result is checked against the
        /// station-side task the step began with.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickStationFunMenuButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickStationFunMenuButton = __Hotfix_OnUserGuideStepEnd_ClickStationFunMenuButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickStationFunMenuButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickStationFunMenuButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                SpaceStationUITask spaceStationUITask = this.GetSpaceStationUITask();
                spaceStationUITask.ClickMenuPanelButton(delegate (bool res)
                {
                    this.CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Opens the ship hangar from the station. Unlike the menu-panel handler, the callback
        /// looks up the task registered as "ShipHangarUITask" and reports against that task instead
        /// of targetTask, so the result is tied to the hangar screen that was opened.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickShipHangarButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickShipHangarButton = __Hotfix_OnUserGuideStepEnd_ClickShipHangarButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickShipHangarButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickShipHangarButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                SpaceStationUITask spaceStationUITask = this.GetSpaceStationUITask();
                spaceStationUITask.ClickShipHangarButton(delegate (bool res)
                {
                    // The lookup runs inside the callback, after ClickShipHangarButton reports
                    // back, not before the click. The string must match the name under which
                    // UIManager knows the hangar task.
                    UITaskBase stepTask = UIManager.Instance.FindUITaskWithName("ShipHangarUITask", true);
                    this.CheckUserGuideStepEndResult(res, stepTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Uses the same pattern for the item store: click the station's item-store button, then
        /// look up "ItemStoreUITask" after completion and report the flag against it.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickItemStoreButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickItemStoreButton = __Hotfix_OnUserGuideStepEnd_ClickItemStoreButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickItemStoreButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickItemStoreButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                SpaceStationUITask spaceStationUITask = this.GetSpaceStationUITask();
                spaceStationUITask.ClickItemStoreButton(delegate (bool res)
                {
                    UITaskBase stepTask = UIManager.Instance.FindUITaskWithName("ItemStoreUITask", true);
                    this.CheckUserGuideStepEndResult(res, stepTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Clicks the crew dormitory button. The task looked up afterwards is "CaptainUITask", not
        /// a name taken from the button. If the screen this button opens ever changes, this string
        /// has to change with it.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickCrewDormitoryButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickCrewDormitoryButton = __Hotfix_OnUserGuideStepEnd_ClickCrewDormitoryButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickCrewDormitoryButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickCrewDormitoryButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                SpaceStationUITask spaceStationUITask = this.GetSpaceStationUITask();
                spaceStationUITask.ClickCrewDormitoryButton(delegate (bool res)
                {
                    UITaskBase stepTask = UIManager.Instance.FindUITaskWithName("CaptainUITask", true);
                    this.CheckUserGuideStepEndResult(res, stepTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Clicks the activity entry of the station menu panel through ClickMenuPanelActivityButton
        /// and reports against "ActivityInfoUITask". This is a different station method and target
        /// from the ClickAvitvityButton handler below.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickStationMenuPanelActivityButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickStationMenuPanelActivityButton = __Hotfix_OnUserGuideStepEnd_ClickStationMenuPanelActivityButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickStationMenuPanelActivityButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickStationMenuPanelActivityButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                SpaceStationUITask spaceStationUITask = this.GetSpaceStationUITask();
                spaceStationUITask.ClickMenuPanelActivityButton(delegate (bool res)
                {
                    UITaskBase stepTask = UIManager.Instance.FindUITaskWithName("ActivityInfoUITask", true);
                    this.CheckUserGuideStepEndResult(res, stepTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Calls ClickAvitvityButton on the station task (the name is as it stands on
        /// SpaceStationUITask). Completion is reported against "ActionPlanManagerUITask", so this
        /// activity entry leads to a different task than the menu-panel activity button.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickStationActivityButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickStationActivityButton = __Hotfix_OnUserGuideStepEnd_ClickStationActivityButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickStationActivityButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickStationActivityButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                SpaceStationUITask spaceStationUITask = this.GetSpaceStationUITask();
                spaceStationUITask.ClickAvitvityButton(delegate (bool res)
                {
                    UITaskBase stepTask = UIManager.Instance.FindUITaskWithName("ActionPlanManagerUITask", true);
                    this.CheckUserGuideStepEndResult(res, stepTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Prepares a step whose tap target is the headquarters in the 3D station view rather than
        /// a UI widget. This only happens when a station task exists: it enables guide input,
        /// clears isPassEventOnStepEnd on stepInfo, and sets the operation area. The area uses the
        /// station's layer camera, the headquarters position and a fixed 230 by 130 size. With no
        /// station task, stepInfo is left unchanged. targetUITask and stepConfigInfo are not read.
        /// </summary>
        protected void Prepare4StepExec_SelectHeadQuarter(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            IL.DelegateBridge _Hotfix_Prepare4StepExec_SelectHeadQuarter = __Hotfix_Prepare4StepExec_SelectHeadQuarter;
            if (_Hotfix_Prepare4StepExec_SelectHeadQuarter != null)
            {
                _Hotfix_Prepare4StepExec_SelectHeadQuarter.__Gen_Delegate_Imp37(this, targetUITask, stepConfigInfo, stepInfo);
            }
            else
            {
                SpaceStationUITask spaceStationUITask = this.GetSpaceStationUITask();
                if (spaceStationUITask != null)
                {
                    // Global UI input is switched on through the user-guide switch; nothing in
                    // this method turns it back off.
                    EnableGlobalUIInputByUserGuide(true);
                    // The flag is cleared for this step only. The headquarters entry itself is
                    // then performed by OnUserGuideStepEnd_ClickHeadQuarter through
                    // EnterHeadQuarteUI.
                    stepInfo.isPassEventOnStepEnd = false;
                    // The Vector2 position from the station task and the station's layer camera
                    // are passed together, so SetOperationAreaInfo can place the area relative to
                    // that camera. The same 230 by 130 size is used by the shop and ranking
                    // prepares.
                    Vector2 headQuarterPos43DStation = spaceStationUITask.GetHeadQuarterPos43DStation();
                    stepInfo.SetOperationAreaInfo(spaceStationUITask.GetLayerCamera(), headQuarterPos43DStation, new Vector2(230f, 130f));
                }
            }
        }

        /// <summary>
        /// Enters the headquarters UI, passing 0 as the last argument of EnterHeadQuarteUI. Success
        /// depends both on the callback's flag and on whether a task named "NpcListDialogUITask"
        /// exists afterwards. For example, if res is true but that task is not found, false is
        /// reported against the original targetTask.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickHeadQuarter(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickHeadQuarter = __Hotfix_OnUserGuideStepEnd_ClickHeadQuarter;
            if (_Hotfix_OnUserGuideStepEnd_ClickHeadQuarter != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickHeadQuarter.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                SpaceStationUITask spaceStationUITask = this.GetSpaceStationUITask();
                spaceStationUITask.EnterHeadQuarteUI(delegate (bool res)
                {
                    UITaskBase uitaskBase = UIManager.Instance.FindUITaskWithName("NpcListDialogUITask", true);
                    // When the dialog task is found, its own res is reported against it, so the
                    // next step can act on the NPC list dialog.
                    if (uitaskBase != null)
                    {
                        this.CheckUserGuideStepEndResult(res, uitaskBase, stepConfigInfo);
                    }
                    else
                    {
                        // The failure path ignores res and always reports false.
                        this.CheckUserGuideStepEndResult(false, targetTask, stepConfigInfo);
                    }
                }, 0);
            }
        }

        /// <summary>
        /// Same preparation as the headquarters step, but the operation area is placed at the shop
        /// position from GetShopPos43DStation. As there, nothing is changed when no station task is
        /// found.
        /// </summary>
        protected void Prepare4StepExec_SelectShop(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            IL.DelegateBridge _Hotfix_Prepare4StepExec_SelectShop = __Hotfix_Prepare4StepExec_SelectShop;
            if (_Hotfix_Prepare4StepExec_SelectShop != null)
            {
                _Hotfix_Prepare4StepExec_SelectShop.__Gen_Delegate_Imp37(this, targetUITask, stepConfigInfo, stepInfo);
            }
            else
            {
                SpaceStationUITask spaceStationUITask = this.GetSpaceStationUITask();
                if (spaceStationUITask != null)
                {
                    EnableGlobalUIInputByUserGuide(true);
                    stepInfo.isPassEventOnStepEnd = false;
                    Vector2 shopPos43DStation = spaceStationUITask.GetShopPos43DStation();
                    stepInfo.SetOperationAreaInfo(spaceStationUITask.GetLayerCamera(), shopPos43DStation, new Vector2(230f, 130f));
                }
            }
        }

        /// <summary>
        /// Ends the shop step by calling OnShopClicked on the station task. The result is reported
        /// against the original targetTask, not against a task looked up by name as the button
        /// handlers do.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickShop(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickShop = __Hotfix_OnUserGuideStepEnd_ClickShop;
            if (_Hotfix_OnUserGuideStepEnd_ClickShop != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickShop.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                SpaceStationUITask spaceStationUITask = this.GetSpaceStationUITask();
                spaceStationUITask.OnShopClicked(delegate (bool res)
                {
                    this.CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Acts on the NPC list dialog fetched through GetNpcListDialogUITask, the dialog whose
        /// presence OnUserGuideStepEnd_ClickHeadQuarter requires. It opens the NPC shop at the
        /// option index the dialog reports, then checks the result against "NpcShopMainUITask".
        /// </summary>
        protected void OnUserGuideStepEnd_ClickNpcList_StartNPCShop(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickNpcList_StartNPCShop = __Hotfix_OnUserGuideStepEnd_ClickNpcList_StartNPCShop;
            if (_Hotfix_OnUserGuideStepEnd_ClickNpcList_StartNPCShop != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickNpcList_StartNPCShop.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                NpcListDialogUITask npcListDialogUITask = this.GetNpcListDialogUITask();
                // The option index is read from the same dialog instance right before opening, so
                // it follows that dialog's current option list rather than a fixed position.
                npcListDialogUITask.OpenNpcShopUITask(npcListDialogUITask.GetNPCShopOptIndex(), delegate (bool res)
                {
                    UITaskBase stepTask = UIManager.Instance.FindUITaskWithName("NpcShopMainUITask", true);
                    this.CheckUserGuideStepEndResult(res, stepTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Clicks the station star-map button and reports against "StarMapForSolarSystemUITask",
        /// the solar system map that the later star-map steps cast targetTask to.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickStationStarMapButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickStationStarMapButton = __Hotfix_OnUserGuideStepEnd_ClickStationStarMapButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickStationStarMapButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickStationStarMapButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                SpaceStationUITask spaceStationUITask = this.GetSpaceStationUITask();
                spaceStationUITask.ClickStarMapButton(delegate (bool res)
                {
                    UITaskBase stepTask = UIManager.Instance.FindUITaskWithName("StarMapForSolarSystemUITask", true);
                    this.CheckUserGuideStepEndResult(res, stepTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Clicks the station guild button and reports completion against the task named
        /// "GuildInfoUITask".
        /// </summary>
        protected void OnUserGuideStepEnd_ClickGuildButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickGuildButton = __Hotfix_OnUserGuideStepEnd_ClickGuildButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickGuildButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickGuildButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                SpaceStationUITask spaceStationUITask = this.GetSpaceStationUITask();
                spaceStationUITask.ClickGuildButton(delegate (bool res)
                {
                    UITaskBase stepTask = UIManager.Instance.FindUITaskWithName("GuildInfoUITask", true);
                    this.CheckUserGuideStepEndResult(res, stepTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Same preparation as the headquarters and shop steps, but the tap area is placed at the
        /// ranking position from GetRankingPos43DStation.
        /// </summary>
        protected void Prepare4StepExec_SelectRanking(UITaskBase targetUITask, ConfigDataUserGuideStepInfo stepConfigInfo, UserGuideStepInfo stepInfo)
        {
            IL.DelegateBridge _Hotfix_Prepare4StepExec_SelectRanking = __Hotfix_Prepare4StepExec_SelectRanking;
            if (_Hotfix_Prepare4StepExec_SelectRanking != null)
            {
                _Hotfix_Prepare4StepExec_SelectRanking.__Gen_Delegate_Imp37(this, targetUITask, stepConfigInfo, stepInfo);
            }
            else
            {
                SpaceStationUITask spaceStationUITask = this.GetSpaceStationUITask();
                if (spaceStationUITask != null)
                {
                    EnableGlobalUIInputByUserGuide(true);
                    stepInfo.isPassEventOnStepEnd = false;
                    Vector2 rankingPos43DStation = spaceStationUITask.GetRankingPos43DStation();
                    stepInfo.SetOperationAreaInfo(spaceStationUITask.GetLayerCamera(), rankingPos43DStation, new Vector2(230f, 130f));
                }
            }
        }

        /// <summary>
        /// Ends the ranking step through OnRankingClicked on the station task. Like the shop step,
        /// it reports against the original targetTask.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickRank(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickRank = __Hotfix_OnUserGuideStepEnd_ClickRank;
            if (_Hotfix_OnUserGuideStepEnd_ClickRank != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickRank.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                SpaceStationUITask spaceStationUITask = this.GetSpaceStationUITask();
                spaceStationUITask.OnRankingClicked(delegate (bool res)
                {
                    this.CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Clicks the station strike button. Like the star-map button handler, it reports against
        /// "StarMapForSolarSystemUITask", so both lead the guide on to the solar system star map.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickStationStrikeButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickStationStrikeButton = __Hotfix_OnUserGuideStepEnd_ClickStationStrikeButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickStationStrikeButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickStationStrikeButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                SpaceStationUITask spaceStationUITask = this.GetSpaceStationUITask();
                spaceStationUITask.ClickStrikeButton(delegate (bool res)
                {
                    UITaskBase stepTask = UIManager.Instance.FindUITaskWithName("StarMapForSolarSystemUITask", true);
                    this.CheckUserGuideStepEndResult(res, stepTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Clicks the station character info panel and reports the result against the task named
        /// "CharacterInfoUITask".
        /// </summary>
        protected void OnUserGuideStepEnd_ClickStationCharacterInfoPanel(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickStationCharacterInfoPanel = __Hotfix_OnUserGuideStepEnd_ClickStationCharacterInfoPanel;
            if (_Hotfix_OnUserGuideStepEnd_ClickStationCharacterInfoPanel != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickStationCharacterInfoPanel.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                SpaceStationUITask spaceStationUITask = this.GetSpaceStationUITask();
                spaceStationUITask.ClickCharacterInfoPanel(delegate (bool res)
                {
                    UITaskBase stepTask = UIManager.Instance.FindUITaskWithName("CharacterInfoUITask", true);
                    this.CheckUserGuideStepEndResult(res, stepTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// A two-stage transition that runs only when targetTask is a CharacterInfoUITask; for any
        /// other task nothing happens and no step result is reported. It first hides the character
        /// info UI with its animation. Only in that callback does it start
        /// "DrivingLicenseInfoUITask", and only when the start completes does it look that task up
        /// and report the result.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickStationDrivingLicence(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickStationDrivingLicence = __Hotfix_OnUserGuideStepEnd_ClickStationDrivingLicence;
            if (_Hotfix_OnUserGuideStepEnd_ClickStationDrivingLicence != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickStationDrivingLicence.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                CharacterInfoUITask characterInfoUITask = targetTask as CharacterInfoUITask;
                if (characterInfoUITask != null)
                {
                    characterInfoUITask.HideCharacterInfoUIWithAnim(delegate
                    {
                        // The returnable intent wraps m_currIntent of this guide task, not the
                        // intent of the character info task being hidden.
                        UIIntentReturnable uiintent = new UIIntentReturnable(this.m_currIntent, "DrivingLicenseInfoUITask", null);
                        // The final callback receives StartUITask's success flag; true, false and
                        // null are passed through as given.
                        UIManager.Instance.StartUITask(uiintent, true, false, null, delegate (bool res)
                        {
                            UITaskBase stepTask = UIManager.Instance.FindUITaskWithName("DrivingLicenseInfoUITask", true);
                            this.CheckUserGuideStepEndResult(res, stepTask, stepConfigInfo);
                        });
                    });
                }
            }
        }

        /// <summary>
        /// Clicks the station crack button and reports against "CrackManagerUITask".
        /// </summary>
        protected void OnUserGuideStepEnd_ClickCrackButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickCrackButton = __Hotfix_OnUserGuideStepEnd_ClickCrackButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickCrackButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickCrackButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                SpaceStationUITask spaceStationUITask = this.GetSpaceStationUITask();
                spaceStationUITask.ClickCrackButton(delegate (bool res)
                {
                    UITaskBase stepTask = UIManager.Instance.FindUITaskWithName("CrackManagerUITask", true);
                    this.CheckUserGuideStepEndResult(res, stepTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Works inside the hangar: targetTask is cast to ShipHangarUITask, and the weapon-equip
        /// slot of type ShipEquipSlotType_High at index 0 is clicked. The result is reported
        /// against the same hangar task, which the replace-button step below also expects as its
        /// target.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickHighSlotButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickHighSlotButton = __Hotfix_OnUserGuideStepEnd_ClickHighSlotButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickHighSlotButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickHighSlotButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                ShipHangarUITask shipHangarUITask = targetTask as ShipHangarUITask;
                shipHangarUITask.ClickShipWeaponEquipSlot(ShipEquipSlotType.ShipEquipSlotType_High, 0, delegate (bool res)
                {
                    this.CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Presses the hangar's replace button. The callback fetches "WeaponEquipSetUITask" and
        /// casts it with as, so a task under that name of another type would be passed on as null.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickShipWeaponEquipReplaceButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickShipWeaponEquipReplaceButton = __Hotfix_OnUserGuideStepEnd_ClickShipWeaponEquipReplaceButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickShipWeaponEquipReplaceButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickShipWeaponEquipReplaceButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                ShipHangarUITask shipHangarUITask = targetTask as ShipHangarUITask;
                shipHangarUITask.ClickShipWeaponEquipReplaceButton(delegate (bool res)
                {
                    WeaponEquipSetUITask stepTask = UIManager.Instance.FindUITaskWithName("WeaponEquipSetUITask", true) as WeaponEquipSetUITask;
                    this.CheckUserGuideStepEndResult(res, stepTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Picks the first item in the weapon equip set UI and reports against that same task,
        /// which the confirm step below casts targetTask to.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickWeaponEquipSetFirstItem(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickWeaponEquipSetFirstItem = __Hotfix_OnUserGuideStepEnd_ClickWeaponEquipSetFirstItem;
            if (_Hotfix_OnUserGuideStepEnd_ClickWeaponEquipSetFirstItem != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickWeaponEquipSetFirstItem.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                WeaponEquipSetUITask weaponEquipSetUITask = targetTask as WeaponEquipSetUITask;
                weaponEquipSetUITask.ClickFirstItem(delegate (bool res)
                {
                    this.CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Confirms the weapon equip selection and hands control back to the hangar. The callback
        /// reports against "ShipHangarUITask", so the following step targets the hangar again.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickWeaponEquipSetConfirmButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickWeaponEquipSetConfirmButton = __Hotfix_OnUserGuideStepEnd_ClickWeaponEquipSetConfirmButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickWeaponEquipSetConfirmButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickWeaponEquipSetConfirmButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                WeaponEquipSetUITask weaponEquipSetUITask = targetTask as WeaponEquipSetUITask;
                weaponEquipSetUITask.ClickConfirmButton(delegate (bool res)
                {
                    UITaskBase stepTask = UIManager.Instance.FindUITaskWithName("ShipHangarUITask", true);
                    this.CheckUserGuideStepEndResult(res, stepTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Opens the custom ship template screen from the hangar and reports against
        /// "ShipCustomTemplateUITask", which the template confirm and close steps cast targetTask
        /// to.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickShipTemplateButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickShipTemplateButton = __Hotfix_OnUserGuideStepEnd_ClickShipTemplateButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickShipTemplateButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickShipTemplateButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                ShipHangarUITask shipHangarUITask = targetTask as ShipHangarUITask;
                shipHangarUITask.ClickShipTemplateButton(delegate (bool res)
                {
                    UITaskBase stepTask = UIManager.Instance.FindUITaskWithName("ShipCustomTemplateUITask", true);
                    this.CheckUserGuideStepEndResult(res, stepTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Confirms in the custom template screen and reports against the same template task that
        /// received the click.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickShipTemplateConfirmButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickShipTemplateConfirmButton = __Hotfix_OnUserGuideStepEnd_ClickShipTemplateConfirmButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickShipTemplateConfirmButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickShipTemplateConfirmButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                ShipCustomTemplateUITask shipCustomTemplateUITask = targetTask as ShipCustomTemplateUITask;
                shipCustomTemplateUITask.ClickConfirmButton(delegate (bool res)
                {
                    this.CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Presses the template screen's close button and reports against the same task that was
        /// passed in.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickShipTemplateCloseButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickShipTemplateCloseButton = __Hotfix_OnUserGuideStepEnd_ClickShipTemplateCloseButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickShipTemplateCloseButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickShipTemplateCloseButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                ShipCustomTemplateUITask shipCustomTemplateUITask = targetTask as ShipCustomTemplateUITask;
                shipCustomTemplateUITask.ClickCloseButton(delegate (bool res)
                {
                    this.CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Presses the assign-confirm button on a ShipHangarAssignUITask. Unlike the other handlers
        /// here, no callback is passed, and CheckUserGuideStepEndResult is not called from this
        /// method.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickShipAssignConfirmButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickShipAssignConfirmButton = __Hotfix_OnUserGuideStepEnd_ClickShipAssignConfirmButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickShipAssignConfirmButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickShipAssignConfirmButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                ShipHangarAssignUITask shipHangarAssignUITask = targetTask as ShipHangarAssignUITask;
                shipHangarAssignUITask.ClickShipAssignConfirmButton();
            }
        }

        /// <summary>
        /// Leaves a solar system's star map for the starfield map. The step end is tied to the
        /// "OnInitShowEnd" notification of "StarMapForStarfieldUITask" rather than to a click
        /// callback.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickStarMapForSolarSystemBackToStarfieldButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickStarMapForSolarSystemBackToStarfieldButton = __Hotfix_OnUserGuideStepEnd_ClickStarMapForSolarSystemBackToStarfieldButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickStarMapForSolarSystemBackToStarfieldButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickStarMapForSolarSystemBackToStarfieldButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                // Registration comes before the click, so the notification is already awaited if
                // the starfield map finishes showing during ClickBackToStarfieldButton.
                this.RegisterUITaskNofityForStepEnd("StarMapForStarfieldUITask", "OnInitShowEnd", stepConfigInfo);
                StarMapForSolarSystemUITask starMapForSolarSystemUITask = targetTask as StarMapForSolarSystemUITask;
                starMapForSolarSystemUITask.ClickBackToStarfieldButton();
            }
        }

        /// <summary>
        /// Clicks the solar system centred on the starfield map. The callback receives a UIProcess
        /// and a flag, and only the flag is used for the step result against the same targetTask.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickCenterSolarSystem(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickCenterSolarSystem = __Hotfix_OnUserGuideStepEnd_ClickCenterSolarSystem;
            if (_Hotfix_OnUserGuideStepEnd_ClickCenterSolarSystem != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickCenterSolarSystem.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                StarMapForStarfieldUITask starMapForStarfieldUITask = targetTask as StarMapForStarfieldUITask;
                starMapForStarfieldUITask.OnSolarSystemClick(delegate (UIProcess process, bool res)
                {
                    this.CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// The reverse of the back-to-starfield step: it registers for "OnInitShowEnd" of
        /// "StarMapForSolarSystemUITask" and then presses the solar system node pop-menu entry that
        /// leads there. Registration again precedes the click.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickSSNodePopMenu_EnterStarMapForSSButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickSSNodePopMenu_EnterStarMapForSSButton = __Hotfix_OnUserGuideStepEnd_ClickSSNodePopMenu_EnterStarMapForSSButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickSSNodePopMenu_EnterStarMapForSSButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickSSNodePopMenu_EnterStarMapForSSButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                this.RegisterUITaskNofityForStepEnd("StarMapForSolarSystemUITask", "OnInitShowEnd", stepConfigInfo);
                StarMapForStarfieldUITask starMapForStarfieldUITask = targetTask as StarMapForStarfieldUITask;
                starMapForStarfieldUITask.ClickSSNodePopMenu_EnterStarMapForSSButton();
            }
        }

        /// <summary>
        /// Clicks the celestial tab on the solar system star map. The callback takes no parameters,
        /// so once it fires the step is always reported as successful (true) against the same task.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickOpenCeletialListButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickOpenCeletialListButton = __Hotfix_OnUserGuideStepEnd_ClickOpenCeletialListButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickOpenCeletialListButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickOpenCeletialListButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                StarMapForSolarSystemUITask starMapForSolarSystemUITask = targetTask as StarMapForSolarSystemUITask;
                starMapForSolarSystemUITask.ClickCeletialTabButton(delegate
                {
                    this.CheckUserGuideStepEndResult(true, targetTask, stepConfigInfo);
                });
            }
        }

        /// <summary>
        /// Decides whether the manual-signal step can run, using the player's LB signal state. It
        /// returns Execute when CheckScanManualSignal succeeds and SkipGroup otherwise, which skips
        /// the whole step group, not just this step. targetTask and stepId are not used.
        /// </summary>
        protected UserGuideUITask.UserGuidePrepare4StepResultType Prepare4Step_ClickMannualSignalButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, int stepId)
        {
            IL.DelegateBridge _Hotfix_Prepare4Step_ClickMannualSignalButton = __Hotfix_Prepare4Step_ClickMannualSignalButton;
            if (_Hotfix_Prepare4Step_ClickMannualSignalButton != null)
            {
                return _Hotfix_Prepare4Step_ClickMannualSignalButton.__Gen_Delegate_Imp5320(this, targetTask, stepId);
            }
            // The game's PlayerContext is cast with as to ProjectXPlayerContext to reach
            // GetLBSignal.
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            int errorCode;
            // The error code is written by the check but then discarded. Example: when the check
            // returns false, the condition becomes true and SkipGroup is returned.
            return (!projectXPlayerContext.GetLBSignal().CheckScanManualSignal(out errorCode)) ? UserGuideUITask.UserGuidePrepare4StepResultType.SkipGroup : UserGuideUITask.UserGuidePrepare4StepResultType.Execute;
        }

        /// <summary>
        /// Clicks the manual signal button on the solar system star map and reports the flag
        /// against the same task. It is paired by name with Prepare4Step_ClickMannualSignalButton,
        /// which returns SkipGroup when scanning is not possible.
        /// </summary>
        protected void OnUserGuideStepEnd_ClickMannualSignalButton(EllaLio.ZendaNex.Runtime.UI.UITaskBase targetTask, EllaLio.ZendaNex.Runtime.UI.UserGuideStepInfo stepConfigInfo)
        {
            IL.DelegateBridge _Hotfix_OnUserGuideStepEnd_ClickMannualSignalButton = __Hotfix_OnUserGuideStepEnd_ClickMannualSignalButton;
            if (_Hotfix_OnUserGuideStepEnd_ClickMannualSignalButton != null)
            {
                _Hotfix_OnUserGuideStepEnd_ClickMannualSignalButton.__Gen_Delegate_Imp26(this, targetTask, stepConfigInfo);
            }
            else
            {
                StarMapForSolarSystemUITask starMapForSolarSystemUITask = targetTask as StarMapForSolarSystemUITask;
                starMapForSolarSystemUITask.ClickMannualSignalButton(delegate (bool res)
                {
                    this.CheckUserGuideStepEndResult(res, targetTask, stepConfigInfo);
                });
            }
        }
    }
}

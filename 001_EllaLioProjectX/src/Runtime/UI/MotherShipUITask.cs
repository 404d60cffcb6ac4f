/*
 * Runs the mothership screen as a UI task that static entry points start, show and hide. The first
 * pipeline after start builds the screen and then pauses. Showing writes the guild mode and
 * immediacy into the task's current intent and starts it again; hiding plays the reverse effect
 * and pauses. UpdateDataCache caches guild data, CollectAllDynamicResForLoad gathers ship icons
 * and UpdateView fills the panels from the player context. Clicks become public events for the
 * owner, or tips for locked panels. A throttled tick refreshes tech and crack figures, and
 * announcements chain through the announcement task.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Threading;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.SDK;
using IL;
using Timer = EllaLio.ZendaNex.Runtime.Timer;

namespace EllaLio.ProjectX.Runtime.UI {
    /// <summary>
    /// The methods below override hooks of UITaskBase. They steer the pipeline through the flags in
    /// m_currPipeLineCtx, chiefly m_isInitPipeLine and m_isTaskResume, and through
    /// m_isPauseOnPostUpdateView. Every method and accessor except the constructor first reads its
    /// static DelegateBridge field. When that field is set, it hands the call over and skips its
    /// own body.
    /// </summary>
    public class MotherShipUITask : UITaskBase {
        /// <summary>
        /// Fields are set up before any pipeline runs. The layer and controller descriptions built
        /// here are what LayerDescArray and UICtrlDescArray later return.
        /// </summary>
        public MotherShipUITask(string name) : base(name) {
            // DateTime.MinValue lets the first OnTick pass its throttle check at once, since any
            // current timer time is later than it.
            this.m_nextTickTime = DateTime.MinValue;
            // There is one layer, named MotherShipUILayer and loaded from
            // MotherShipUIPrefabAssetPath. Later code reaches it as m_layerArray[0] and as
            // MainLayer, and both the resume and load hooks push it when it is not on the stack.
            this.m_layerDescArray = new UITaskBase.LayerDesc[]{new UITaskBase.LayerDesc{m_layerName = "MotherShipUILayer", m_layerResPath = MotherShipUITask.MotherShipUIPrefabAssetPath, m_isUILayer = true}};
            // The controller is created from this type name string and attached at "./", the layer
            // root. InitAllUIControllers casts the first created controller to
            // MotherShipUIController, so the string must name that class, or m_mainCtrl stays
            // null.
            this.m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]{new UITaskBase.UIControllerDesc{m_attachLayerName = "MotherShipUILayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.MotherShipUIController"), m_ctrlName = "MotherShipUIController"}};
            // Both unlock lists start empty and are filled by InitFunctionOpenStateDisplayInfos
            // before the manager starts the task.
            this.m_functionOpenStateDisplayInfos = new List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo>();
            this.m_functionOpenStateDisplayInfosForGuild = new List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo>();
            // Unlike every other member, the constructor runs its own setup first and then also
            // calls its bridge, so the bridge sees the fields already initialised.
            DelegateBridge hotfixCtor = _c__Hotfix_ctor;
            if (hotfixCtor != null) {
                hotfixCtor.__Gen_Delegate_Imp5(this, name);
            }
        }

        /// <summary>
        /// Starts the task with an intent that has no parameters. The isGuildMode argument is not
        /// put into this intent; the mode is applied by ShowMotherShipPanelInternal.
        /// </summary>
        public static MotherShipUITask StartMotherShipUITask(bool isGuildMode, Action redirectAction, Action<bool> onPipelineEnd = null) {
            // The body below runs only when this bridge field is null; the same check opens every
            // method and accessor in this class.
            DelegateBridge _c__Hotfix_StartMotherShipUITask = __Hotfix_StartMotherShipUITask;
            if (_c__Hotfix_StartMotherShipUITask != null) {
                return _c__Hotfix_StartMotherShipUITask.__Gen_Delegate_Imp4877(isGuildMode, redirectAction, onPipelineEnd);
            }
            // The intent name equals TaskName. That is the name FindUITaskWithName looks up in
            // ShowMotherShipPanel, HideMotherShipPanel and the start callback, so all of them
            // reach the task started here.
            UIIntentCustom intent = new UIIntentCustom("MotherShipUITask", null);
            // redirectAction and onPipelineEnd go to the manager unchanged. The cast gives null
            // when the manager returns no task or a task of another type, and the caller then
            // receives that null.
            return UIManager.Instance.StartUITask(intent, true, false, redirectAction, onPipelineEnd) as MotherShipUITask;
        }

        /// <summary>
        /// Shows the mothership screen, starting the task first when none exists. A freshly started
        /// task pauses itself after its first build, and the show then resumes it with the
        /// requested mode.
        /// </summary>
        public static void ShowMotherShipPanel(bool isGuildMode, bool isImmediate, Action<bool> onEnd) {
            DelegateBridge _c__Hotfix_ShowMotherShipPanel = __Hotfix_ShowMotherShipPanel;
            if (_c__Hotfix_ShowMotherShipPanel != null) {
                _c__Hotfix_ShowMotherShipPanel.__Gen_Delegate_Imp4878(isGuildMode, isImmediate, onEnd);
                return;
            }
            // The task is looked up by its literal name, not by a stored reference, so the
            // instance the manager holds at call time is the one shown.
            MotherShipUITask motherShipUITask = UIManager.Instance.FindUITaskWithName("MotherShipUITask", true) as MotherShipUITask;
            if (motherShipUITask == null) {
                // The task is looked up again inside the callback because the start pipeline runs
                // asynchronously and only the manager holds the started instance at that point.
                MotherShipUITask.StartMotherShipUITask(isGuildMode, null, delegate(bool res) {
                    // The mode and immediacy captured from the outer call are applied to this
                    // instance, whose intent has carried no parameters until now.
                    MotherShipUITask startedTask = UIManager.Instance.FindUITaskWithName("MotherShipUITask", true) as MotherShipUITask;
                    // A first show therefore runs two pipelines. The start pipeline builds the
                    // screen and pauses, and this call then starts the task again with the mode.
                    // onEnd is handed to that second start, not to the first.
                    startedTask.ShowMotherShipPanelInternal(isGuildMode, isImmediate, onEnd);
                });
                return;
            }
            // An existing task, running or paused, is reused: its intent gets the new parameters
            // and is started again.
            motherShipUITask.ShowMotherShipPanelInternal(isGuildMode, isImmediate, onEnd);
        }

        /// <summary>
        /// Hiding a task that is missing or not running counts as done, so onEnd is reported with
        /// true at once.
        /// </summary>
        public static void HideMotherShipPanel(bool isImmediate, Action<bool> onEnd) {
            DelegateBridge _c__Hotfix_HideMotherShipPanel = __Hotfix_HideMotherShipPanel;
            if (_c__Hotfix_HideMotherShipPanel != null) {
                _c__Hotfix_HideMotherShipPanel.__Gen_Delegate_Imp4734(isImmediate, onEnd);
                return;
            }
            // This is the same name lookup as ShowMotherShipPanel, so show and hide act on the
            // same registered instance.
            MotherShipUITask motherShipUITask = UIManager.Instance.FindUITaskWithName("MotherShipUITask", true) as MotherShipUITask;
            // A paused task counts as hidden. Traced: hide on a running task plays the effect and
            // pauses it, and a second hide finds it not running and reports true without playing
            // anything.
            if (motherShipUITask == null || motherShipUITask.State != UITaskBase.TaskState.Running) {
                if (onEnd != null) {
                    onEnd(true);
                }
                return;
            }
            // The hide effect plays first and the task pauses only when it finishes; see
            // HideMotherShipPanelInternal.
            motherShipUITask.HideMotherShipPanelInternal(isImmediate, onEnd);
        }

        /// <summary>
        /// Adds the main prefab path so it can be kept loaded ahead of the task starting.
        /// </summary>
        public static void CollectResPathForReserve(List<string> resList) {
            DelegateBridge _c__Hotfix_CollectResPathForReserve = __Hotfix_CollectResPathForReserve;
            if (_c__Hotfix_CollectResPathForReserve != null) {
                _c__Hotfix_CollectResPathForReserve.__Gen_Delegate_Imp1(resList);
                return;
            }
            // The same static path the layer description uses, so the reserved load and the
            // layer's own load name the same asset.
            resList.Add(MotherShipUITask.MotherShipUIPrefabAssetPath);
        }

        /// <summary>
        /// The unlock lists must be filled once before the manager starts the task, because
        /// PostUpdateViewBeforeClearContext reads them on the first resume.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt() {
            DelegateBridge _c__Hotfix_InitlizeBeforeManagerStartIt = __Hotfix_InitlizeBeforeManagerStartIt;
            if (_c__Hotfix_InitlizeBeforeManagerStartIt != null) {
                _c__Hotfix_InitlizeBeforeManagerStartIt.__Gen_Delegate_Imp1(this);
                return;
            }
            // Base setup runs first. InitFunctionOpenStateDisplayInfos appends all twelve entries
            // each time it runs, so the lists hold one set of entries only when it runs once per
            // instance.
            base.InitlizeBeforeManagerStartIt();
            this.InitFunctionOpenStateDisplayInfos();
        }

        /// <summary>
        /// The announcement task is looked up before the base start, because InitAllUIControllers,
        /// run during the start pipeline, subscribes to its events.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd) {
            DelegateBridge _c__Hotfix_OnStart = __Hotfix_OnStart;
            if (_c__Hotfix_OnStart != null) {
                return _c__Hotfix_OnStart.__Gen_Delegate_Imp43(this, intent, onPipelineEnd);
            }
            this.m_announcementUITask = (UIManager.Instance.FindUITaskWithName("SystemAnnouncementUITask", true) as SystemAnnouncementUITask);
            // onPipelineEnd goes to the base start unchanged, so the caller of
            // StartMotherShipUITask hears about the end of this start pipeline. The base result is
            // returned as it is.
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Any running announcement is cleared before pausing, so a paused screen does not keep a
        /// scroll in progress.
        /// </summary>
        protected override void OnPause() {
            DelegateBridge _c__Hotfix_OnPause = __Hotfix_OnPause;
            if (_c__Hotfix_OnPause != null) {
                _c__Hotfix_OnPause.__Gen_Delegate_Imp1(this);
                return;
            }
            // StopAnnouncementTextInfo also clears m_isInAnnouncement, so after the next resume a
            // newly added announcement can start at once.
            this.StopAnnouncementTextInfo();
            base.OnPause();
        }

        /// <summary>
        /// A paused task may have had its layer popped; it is pushed back before the resume
        /// pipeline so the UI is on the stack when it redraws.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd) {
            DelegateBridge _c__Hotfix_OnResume = __Hotfix_OnResume;
            if (_c__Hotfix_OnResume != null) {
                return _c__Hotfix_OnResume.__Gen_Delegate_Imp43(this, intent, onPipelineEnd);
            }
            // The layer state is checked first, so a layer still on the stack is not pushed a
            // second time.
            if (this.m_layerArray[0].State != SceneLayerBase.LayerState.InStack) {
                SceneManager.Instance.PushLayer(this.m_layerArray[0]);
            }
            // Resume pipelines are the ones that UpdateView and PostUpdateViewBeforeClearContext
            // recognise through m_isTaskResume; only then do they play the show effect and the
            // unlock effects.
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Removes every handler that InitAllUIControllers added on the controller, the player
        /// context and the announcement task, so a stopped task receives no further callbacks.
        /// </summary>
        protected override void OnStop() {
            DelegateBridge _c__Hotfix_OnStop = __Hotfix_OnStop;
            if (_c__Hotfix_OnStop != null) {
                _c__Hotfix_OnStop.__Gen_Delegate_Imp1(this);
                return;
            }
            // Listeners are cleared by the same prefab names they were bound with. A name here
            // that differs by one letter from its binding would leave that handler attached.
            if (this.m_mainCtrl != null) {
                this.m_mainCtrl.SetButtonClickListener("CloseButton", null);
                this.m_mainCtrl.SetButtonClickListener("TechPanelButton", null);
                this.m_mainCtrl.SetButtonClickListener("CrewDormitoryPanelButton", null);
                this.m_mainCtrl.SetButtonClickListener("ItemStorePanelButton", null);
                this.m_mainCtrl.SetButtonClickListener("HangarPanelButton", null);
                this.m_mainCtrl.SetButtonClickListener("CrackPanelButton", null);
                this.m_mainCtrl.SetButtonClickListener("BuildingPanelButton", null);
                this.m_mainCtrl.SetButtonClickListener("TechPanelOffLineButton", null);
                this.m_mainCtrl.SetButtonClickListener("ItemStorePanelOffLineButton", null);
                this.m_mainCtrl.SetButtonClickListener("CrewDormitoryPanelOffLineButton", null);
                this.m_mainCtrl.SetButtonClickListener("HangarPanelOffLineButton", null);
                this.m_mainCtrl.SetButtonClickListener("BuildingPanelOffLineButton", null);
                this.m_mainCtrl.SetButtonClickListener("CrackPanelOffLineButton", null);
                this.m_mainCtrl.SetButtonClickListener("DelegateMissonPanelButton", null);
                this.m_mainCtrl.SetButtonClickListener("DelegateMissonRecordButton", null);
                this.m_mainCtrl.SetButtonClickListener("DevelopmentButton", null);
                // Removing a method group works because a delegate for the same method on the same
                // instance compares equal to the one added in InitAllUIControllers.
                this.m_mainCtrl.EventOnDelegateMissionFleetItemClick -= this.OnDelegateMissionFleetItemClick;
                this.m_mainCtrl.EventOnAnnoucementPlayEnd -= this.OnAnnouncementEnd;
            }
            // The player context may already be gone when the task stops, hence the null check.
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (projectXPlayerContext != null) {
                projectXPlayerContext.EventOnDelegateMissionStateUpdate -= this.OnDelegateMissionStateUpdate;
                projectXPlayerContext.EventOnDelegateMissionBalance -= this.OnDelegateMissionBalanced;
                projectXPlayerContext.EventOnRedeployInCurrSpaceStationNtf -= this.OnBaseRedeployInCurrSpaceStationNtf;
            }
            this.StopAnnouncementTextInfo();
            // The announcement unsubscribe comes after StopAnnouncementTextInfo, which also uses
            // this task.
            this.m_announcementUITask.EventOnAnnouncementAdd -= this.OnAnnouncementAdd;
            // The base stop runs only after the task's own handlers are detached.
            base.OnStop();
        }

        /// <summary>
        /// Binds button names in the prefab to handlers. The names must match the prefab objects
        /// exactly, including their existing spellings.
        /// </summary>
        protected override void InitAllUIControllers() {
            DelegateBridge _c__Hotfix_InitAllUIControllers = __Hotfix_InitAllUIControllers;
            if (_c__Hotfix_InitAllUIControllers != null) {
                _c__Hotfix_InitAllUIControllers.__Gen_Delegate_Imp1(this);
                return;
            }
            // The base call builds the controllers from UICtrlDescArray, and m_uiCtrlArray is read
            // only after it returns.
            base.InitAllUIControllers();
            // The controller description array has one entry, so index 0 is the main controller.
            if (this.m_uiCtrlArray.Length > 0) {
                this.m_mainCtrl = (this.m_uiCtrlArray[0] as MotherShipUIController);
            }
            if (this.m_mainCtrl != null) {
                // Each listener receives the controller that raised the click; none of the
                // handlers bound here read that argument.
                this.m_mainCtrl.SetButtonClickListener("CloseButton", new Action<UIControllerBase>(this.OnCloseButtonClick));
                this.m_mainCtrl.SetButtonClickListener("TechPanelButton", new Action<UIControllerBase>(this.OnTechPanelButtonClick));
                this.m_mainCtrl.SetButtonClickListener("CrewDormitoryPanelButton", new Action<UIControllerBase>(this.OnCrewDormitoryPanelButtonClick));
                this.m_mainCtrl.SetButtonClickListener("ItemStorePanelButton", new Action<UIControllerBase>(this.OnItemStoreButtonClick));
                this.m_mainCtrl.SetButtonClickListener("HangarPanelButton", new Action<UIControllerBase>(this.OnHangarPanelButtonClick));
                this.m_mainCtrl.SetButtonClickListener("CrackPanelButton", new Action<UIControllerBase>(this.OnCrackPanelButtonClick));
                this.m_mainCtrl.SetButtonClickListener("BuildingPanelButton", new Action<UIControllerBase>(this.OnBuildingButtonClick));
                // The OffLine buttons are bound to handlers that explain a lock with a tip, while
                // the normal buttons beside them raise events for the owner.
                this.m_mainCtrl.SetButtonClickListener("TechPanelOffLineButton", new Action<UIControllerBase>(this.OnTechPanelOfflineButtonClick));
                this.m_mainCtrl.SetButtonClickListener("ItemStorePanelOffLineButton", new Action<UIControllerBase>(this.OnItemStorePanelOfflineButtonClick));
                this.m_mainCtrl.SetButtonClickListener("CrewDormitoryPanelOffLineButton", new Action<UIControllerBase>(this.OnCrewManagerPanelOfflineButtonClick));
                this.m_mainCtrl.SetButtonClickListener("HangarPanelOffLineButton", new Action<UIControllerBase>(this.OnShipHangarPanelOfflineButtonClick));
                this.m_mainCtrl.SetButtonClickListener("BuildingPanelOffLineButton", new Action<UIControllerBase>(this.OnProducePanelOfflineButtonClick));
                this.m_mainCtrl.SetButtonClickListener("CrackPanelOffLineButton", new Action<UIControllerBase>(this.OnCrackPanelOfflineButtonClick));
                this.m_mainCtrl.SetButtonClickListener("DelegateMissonPaneOffLineStatelButton", new Action<UIControllerBase>(this.OnDelegateMissonPanelOfflineButtonClick));
                // The announcement button raises EventOnAnnouncementButtonClick through
                // OnAnnouncementButtonClick, after the UI input check.
                this.m_mainCtrl.SetButtonClickListener("AnnouncementButton", new Action<UIControllerBase>(this.OnAnnouncementButtonClick));
                this.m_mainCtrl.SetButtonClickListener("DelegateMissonPanelButton", new Action<UIControllerBase>(this.OnDelegateMissionPanelClick));
                this.m_mainCtrl.SetButtonClickListener("DelegateMissonRecordButton", new Action<UIControllerBase>(this.OnDelegateMissonRecordButtonClick));
                this.m_mainCtrl.SetButtonClickListener("DevelopmentButton", new Action<UIControllerBase>(this.OnDevelopmentButtonClick));
                this.m_mainCtrl.SetButtonClickListener("DevelopmentOffLineStateButton", new Action<UIControllerBase>(this.OnDevelopmentOffLineButtonClick));
                // The guild buttons are looked up by these m_-prefixed names in the prefab.
                // Strategy only shows a tip, and the others raise the guild events.
                this.m_mainCtrl.SetButtonClickListener("m_GuildStrategyButton", new Action<UIControllerBase>(this.OnGuildStrategyButtonClick));
                this.m_mainCtrl.SetButtonClickListener("m_GuildGalaxyButton", new Action<UIControllerBase>(this.OnStarMapForGuildButtonClick));
                this.m_mainCtrl.SetButtonClickListener("m_GuildProduceButton", new Action<UIControllerBase>(this.OnGuildProduceButtonClick));
                this.m_mainCtrl.SetButtonClickListener("m_GuildFlagshipManagementButton", new Action<UIControllerBase>(this.OnGuildFlagshipManagementButtonClick));
                this.m_mainCtrl.SetButtonClickListener("m_guildFlagShipOptLogButton", new Action<UIControllerBase>(this.OnGuildFlagShipOptLogButtonClick));
                this.m_mainCtrl.SetButtonClickListener("m_GuildStoreButton", new Action<UIControllerBase>(this.OnGuildModeStoreButtonClick));
                this.m_mainCtrl.SetButtonClickListener("m_GuildArmamentOrderButton", new Action<UIControllerBase>(this.OnGuildArmamentOrderButtonClick));
                this.m_mainCtrl.SetButtonClickListener("m_GuildWarDamageReportButton", new Action<UIControllerBase>(this.OnGuildWarDamageReportButtonClick));
                this.m_mainCtrl.SetButtonClickListener("m_GuildFlagshipManagementOfflineButton", new Action<UIControllerBase>(this.OnGuildFlagshipOfflineButtonClick));
                // The fleet item click and the announcement end arrive as controller events, not
                // button listeners, and OnStop removes both with -=.
                this.m_mainCtrl.EventOnDelegateMissionFleetItemClick += this.OnDelegateMissionFleetItemClick;
                this.m_mainCtrl.EventOnAnnoucementPlayEnd += this.OnAnnouncementEnd;
            }
            // The context subscriptions are added on every controller init and removed in OnStop;
            // they are not guarded by the controller null check.
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            projectXPlayerContext.EventOnDelegateMissionStateUpdate += this.OnDelegateMissionStateUpdate;
            projectXPlayerContext.EventOnDelegateMissionBalance += this.OnDelegateMissionBalanced;
            projectXPlayerContext.EventOnRedeployInCurrSpaceStationNtf += this.OnBaseRedeployInCurrSpaceStationNtf;
            // From here on, each announcement added to the announcement task calls
            // OnAnnouncementAdd, which starts a message only when none is playing.
            this.m_announcementUITask.EventOnAnnouncementAdd += this.OnAnnouncementAdd;
        }

        /// <summary>
        /// Always true, so every pipeline rereads the intent parameters and refreshes the guild
        /// data.
        /// </summary>
        protected override bool IsNeedUpdateDataCache() {
            DelegateBridge _c__Hotfix_IsNeedUpdateDataCache = __Hotfix_IsNeedUpdateDataCache;
            if (_c__Hotfix_IsNeedUpdateDataCache != null) {
                return _c__Hotfix_IsNeedUpdateDataCache.__Gen_Delegate_Imp9(this);
            }
            return true;
        }

        protected override void UpdateDataCache() {
            DelegateBridge _c__Hotfix_UpdateDataCache = __Hotfix_UpdateDataCache;
            if (_c__Hotfix_UpdateDataCache != null) {
                _c__Hotfix_UpdateDataCache.__Gen_Delegate_Imp1(this);
                return;
            }
            // The intent here is always the custom intent carrying the IsImmediate and guild mode
            // parameters; a different intent type would fail on the calls below.
            UIIntentCustom uiintentCustom = this.m_currIntent as UIIntentCustom;
            // The flag is read from the custom intent. After ShowMotherShipPanelInternal it holds
            // the requested value; on a first start from StartMotherShipUITask the parameter has
            // not been set.
            bool structParam = uiintentCustom.GetStructParam<bool>("IsImmediate");
            // The mask is added to m_currPipeLineCtx, so it lasts only for this pipeline.
            // UpdateView reads it back through IsPipelineStateMaskNeedUpdate to skip the show
            // animation.
            if (structParam) {
                this.EnablePipelineStateMask(MotherShipUITask.PipeLineStateMaskType.IsImmediate);
            }
            // IsImmediate is cleared after it is read, so only the pipeline that asked for it is
            // immediate and later refreshes of the same intent animate again.
            uiintentCustom.SetParam("IsImmediate", false);
            // Guild mode is read on every pipeline, so each ShowMotherShipPanelInternal call can
            // switch mode on the same task.
            this.m_isGuildMode = uiintentCustom.GetStructParam<bool>("IsGuildModeIntentParam");
            // The guild requests below need the controller; their callbacks write to it when the
            // replies come back, possibly after this pipeline has moved on.
            if (this.m_isGuildMode && this.m_mainCtrl != null) {
                // The callback does not read bo. It rebuilds the list from whatever the guild
                // block holds when the reply arrives, then hands it to the production panel.
                this.GetGuildProductionData(delegate(bool bo) {
                    List<GuildProductionLineInfo> produceList = this.UpdateDataCache_ProduceLineSort();
                    this.m_mainCtrl.SetGuildProduceInfo(produceList);
                });
                // The occupied solar system reply feeds UpdateGuildBuildingList, and its sorted
                // buildings go to the galaxy panel. As with the production reply, the bool is not
                // read.
                GuildUIHelper.SendGuildOccupiedSolarSystemInfoReq(delegate(bool bo) {
                    List<GuildBuildingInfo> guildBuildings = this.UpdateGuildBuildingList();
                    this.m_mainCtrl.SetGuildGalaxy(guildBuildings);
                });
                // The flagship hangar counts are applied only when the request stopped without a
                // network error; otherwise the panel and the cached slot count keep their previous
                // values.
                GuildFlagShipHangarSimpleInfoReqNetTask guildFlagShipHangarSimpleInfoReqNetTask = new GuildFlagShipHangarSimpleInfoReqNetTask();
                // The stop handler is attached before Start, so it is in place however soon the
                // request stops.
                guildFlagShipHangarSimpleInfoReqNetTask.EventOnStop += delegate(Task task) {
                    // The cast guards the reads of the counts, and a stopped task of any other
                    // type is ignored.
                    GuildFlagShipHangarSimpleInfoReqNetTask stoppedReqTask = task as GuildFlagShipHangarSimpleInfoReqNetTask;
                    if (stoppedReqTask != null && !stoppedReqTask.IsNetworkError) {
                        this.m_mainCtrl.SetGuildFlagshipManagementInfo(stoppedReqTask.m_flagShipCount, stoppedReqTask.m_hangarSlotCount);
                        // Cached for the offline flagship button, which shows a different tip when
                        // the guild hangar has zero slots.
                        this.m_flagShipHangarSlotCount = stoppedReqTask.m_hangarSlotCount;
                    }
                };
                // Both Start arguments are null, so the reply is handled only through EventOnStop.
                guildFlagShipHangarSimpleInfoReqNetTask.Start(null, null);
            }
        }

        /// <summary>
        /// Always true, so the dynamic resources are recollected on every pipeline.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes() {
            DelegateBridge _c__Hotfix_IsNeedLoadDynamicRes = __Hotfix_IsNeedLoadDynamicRes;
            if (_c__Hotfix_IsNeedLoadDynamicRes != null) {
                return _c__Hotfix_IsNeedLoadDynamicRes.__Gen_Delegate_Imp9(this);
            }
            return true;
        }

        /// <summary>
        /// Collects the ship icon of the first captain of each delegate mission, skipping empty
        /// paths and duplicates, plus common item icons on the first pipeline only.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad() {
            DelegateBridge _c__Hotfix_CollectAllDynamicResForLoad = __Hotfix_CollectAllDynamicResForLoad;
            if (_c__Hotfix_CollectAllDynamicResForLoad != null) {
                return _c__Hotfix_CollectAllDynamicResForLoad.__Gen_Delegate_Imp58(this);
            }
            // A fresh list is built on each call, and Contains filters repeats. For example, three
            // missions whose first captains fly ships with the same icon add one path, not three.
            List<string> resPathList = new List<string>();
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Missions are read from the player context at collection time, so a mission added
            // later needs another pipeline before its icon is loaded.
            List<LBDelegateMission> missionList = projectXPlayerContext.GetLBDelegateMission().GetMissionList();
            foreach (LBDelegateMission lbdelegateMission in missionList) {
                List<LBStaticHiredCaptain> captainList = lbdelegateMission.GetCaptainList();
                // Missions without captains contribute no icon.
                if (captainList != null && captainList.Count > 0) {
                    // Only the first captain counts. Traced: a mission with captains A and B adds
                    // the icon of A's current ship, and B's ship adds nothing.
                    LBStaticHiredCaptain lbstaticHiredCaptain = lbdelegateMission.GetCaptainList()[0];
                    // The ship is cast to the client type because GetLBResouce, which yields the
                    // icon path, is called on that type.
                    LBStaticHiredCaptainShipClient lbstaticHiredCaptainShipClient = lbstaticHiredCaptain.GetCurrShip().m_ship as LBStaticHiredCaptainShipClient;
                    string iconArtResourcePath = lbstaticHiredCaptainShipClient.GetLBResouce().GetIconArtResourcePath();
                    // Empty or null paths are skipped, so the loader never gets a blank entry.
                    if (!string.IsNullOrEmpty(iconArtResourcePath) && !resPathList.Contains(iconArtResourcePath)) {
                        resPathList.Add(iconArtResourcePath);
                    }
                }
            }
            // The common item icons are needed once; later pipelines reuse what the init pipeline
            // loaded.
            if (this.m_currPipeLineCtx.m_isInitPipeLine) {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
            }
            // The list goes back to the base loader. UpdateViewFuncPanelState later passes
            // m_dynamicResCacheDict to the mission panel, which is where these icons are looked
            // up.
            return resPathList;
        }

        /// <summary>
        /// Pushes the main layer onto the scene stack after loading, unless it is already there.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted() {
            DelegateBridge _c__Hotfix_InitLayerStateOnLoadAllResCompleted = __Hotfix_InitLayerStateOnLoadAllResCompleted;
            if (_c__Hotfix_InitLayerStateOnLoadAllResCompleted != null) {
                _c__Hotfix_InitLayerStateOnLoadAllResCompleted.__Gen_Delegate_Imp1(this);
                return;
            }
            // Guards against a missing layer description; the task then stays unpushed and only
            // logs the error.
            if (this.m_layerArray == null || this.m_layerArray.Length < 1) {
                Debug.LogError("MotherShipUITask error: m_layerArray == null || m_layerArray.Length < 1");
                return;
            }
            // This is the same guard as OnResume, so a layer already on the stack is not pushed
            // twice.
            if (this.m_layerArray[0].State != SceneLayerBase.LayerState.InStack) {
                SceneManager.Instance.PushLayer(this.m_layerArray[0]);
            }
        }

        /// <summary>
        /// Redraws the whole screen from the current player state; order matters because the guild
        /// panels are set after the personal panels and before the show effect.
        /// </summary>
        protected override void UpdateView() {
            DelegateBridge _c__Hotfix_UpdateView = __Hotfix_UpdateView;
            if (_c__Hotfix_UpdateView != null) {
                _c__Hotfix_UpdateView.__Gen_Delegate_Imp1(this);
                return;
            }
            // Reapplies the position cached by SetPosition, which may have been called before the
            // controller existed.
            this.m_mainCtrl.SetPosition(this.m_cachedPosition);
            // Personal panels are set first, then guild panels; UpdateGuildModePanels returns at
            // once outside guild mode.
            this.UpdateViewFuncPanelState();
            this.UpdateGuildModePanels();
            // Reads the IsImmediate mask that UpdateDataCache raised from the intent; when set,
            // the show effect skips its animation.
            bool isImmediate = this.IsPipelineStateMaskNeedUpdate(MotherShipUITask.PipeLineStateMaskType.IsImmediate);
            // The show effect plays only when the task is being resumed, which is how
            // ShowMotherShipPanelInternal brings the panel in; a plain data refresh redraws
            // without replaying it.
            if (this.m_currPipeLineCtx.m_isTaskResume) {
                // true selects the show variant, and HideMotherShipPanelInternal calls the same
                // factory with false. m_isGuildMode, read by this pipeline's UpdateDataCache,
                // picks the guild or the personal layout.
                CommonUIStateEffectProcess process = this.m_mainCtrl.CreateMotherShipPanelShowProcess(this.m_isGuildMode, true, isImmediate);
                // No end callback is passed, so UpdateView does not wait for the effect before
                // setting the pause flag below.
                base.PlayUIProcess(process, true, null, false);
            }
            // On the first pipeline after start, PostUpdateView pauses the task instead of
            // finishing, so the screen is built but not shown until ShowMotherShipPanel resumes
            // it.
            this.m_isPauseOnPostUpdateView = this.m_currPipeLineCtx.m_isInitPipeLine;
        }

        /// <summary>
        /// Decides per panel whether it is unlocked and fills in its figures. Every panel except
        /// the ship hangar requires the player to stay with the mothership as well as the function
        /// being open.
        /// </summary>
        protected void UpdateViewFuncPanelState() {
            DelegateBridge _c__Hotfix_UpdateViewFuncPanelState = __Hotfix_UpdateViewFuncPanelState;
            if (_c__Hotfix_UpdateViewFuncPanelState != null) {
                _c__Hotfix_UpdateViewFuncPanelState.__Gen_Delegate_Imp1(this);
                return;
            }
            // Each panel flag ANDs location with function state, except the hangar's. Traced: a
            // player away from the mothership gets false for every panel here but the hangar,
            // whatever is open.
            bool isCrewDormitoryEnabled = this.IsStayWithMotherShip() && FunctionOpenStateUtil.IsFunctionOpen(SystemFuncType.SystemFuncType_CrewManager);
            // The hangar panel only needs the function to be open; away from the mothership it
            // stays enabled but shows fixed figures.
            bool isShipHangarEnabled = FunctionOpenStateUtil.IsFunctionOpen(SystemFuncType.SystemFuncType_ShipHangar);
            bool isItemStoreEnabled = this.IsStayWithMotherShip() && FunctionOpenStateUtil.IsFunctionOpen(SystemFuncType.SystemFuncType_ItemStore);
            bool isCrackEnabled = this.IsStayWithMotherShip() && FunctionOpenStateUtil.IsFunctionOpen(SystemFuncType.SystemFuncType_Crack);
            bool isProduceEnabled = this.IsStayWithMotherShip() && FunctionOpenStateUtil.IsFunctionOpen(SystemFuncType.SystemFuncType_Produce);
            bool isDelegateMissionEnabled = this.IsStayWithMotherShip() && FunctionOpenStateUtil.IsFunctionOpen(SystemFuncType.SystemFuncType_DelegateMisson);
            bool isTechEnabled = this.IsStayWithMotherShip() && FunctionOpenStateUtil.IsFunctionOpen(SystemFuncType.SystemFuncType_Tech);
            // enable is the development panel's flag, applied near the end through
            // EnableDevelopmentPanel.
            bool enable = this.IsStayWithMotherShip() && FunctionOpenStateUtil.IsFunctionOpen(SystemFuncType.SystemFuncType_Development);
            // Crew, hangar and item store are switched through the task's Enable* methods, and the
            // later panels straight through the controller. Both routes reach the same controller
            // methods.
            this.EnableCrewDormitoryPanel(isCrewDormitoryEnabled);
            if (isCrewDormitoryEnabled) {
                LogicBlockHiredCaptainManagementBase lbhiredCaptainManagement = this.PlayerCtx.GetLBHiredCaptainManagement();
                // The count covers all hired captains; the repair count below counts ships, so one
                // captain with two damaged ships adds 2.
                int count = lbhiredCaptainManagement.GetCaptainList().Count;
                // Traced: captains whose ship lists read [repair, ok] and [repair] give count 2
                // and needRepairShipCount 2. With [ok] and [ok, ok] the repair count stays 0 while
                // count is still 2.
                int needRepairShipCount = 0;
                foreach (LBStaticHiredCaptain lbstaticHiredCaptain in lbhiredCaptainManagement.GetCaptainList()) {
                    foreach (LBStaticHiredCaptain.ShipInfo shipInfo in lbstaticHiredCaptain.GetShipList()) {
                        if (shipInfo.m_needRepair) {
                            needRepairShipCount++;
                        }
                    }
                }
                // The captain count, the constant 100 and the repair count are passed as shown; no
                // capacity is read from data here.
                this.m_mainCtrl.UpdateCrewDormitoryPanel(count, 100, needRepairShipCount);
            }
            this.EnableShipHangarPanel(isShipHangarEnabled);
            if (isShipHangarEnabled) {
                LogicBlockShipHangarsBase lbshipHangars = this.PlayerCtx.GetLBShipHangars();
                if (this.IsStayWithMotherShip()) {
                    // Real figures are shown on the mothership: used slots and unlocked hangar
                    // count, as the hangar block reports them.
                    this.m_mainCtrl.UpdateShipHangarPanelInfo(lbshipHangars.GetSlotCountUsed(), lbshipHangars.GetHangerUnlockCount());
                } else {
                    // Away from the mothership the hangar shows 1 of 1 instead of real slot usage.
                    this.m_mainCtrl.UpdateShipHangarPanelInfo(1UL, 1);
                }
            }
            this.EnableItemStorePanel(isItemStoreEnabled);
            if (isItemStoreEnabled) {
                LogicBlockItemStoreBase lbitemStore = this.PlayerCtx.GetLBItemStore();
                // Used and maximum store space are passed through unchanged; no percentage is
                // worked out here.
                this.m_mainCtrl.UpdateItemStorePanelInfo(lbitemStore.GetStoreSpaceUsed(), lbitemStore.GetStoreSpaceMax());
            }
            // The crack panel gets no figures in this method; OnTick and UnlockCrackPanel fill
            // them.
            this.m_mainCtrl.EnableCrackPanel(isCrackEnabled);
            this.m_mainCtrl.EnableProducePanel(isProduceEnabled);
            if (isProduceEnabled) {
                // The production line list goes to the panel as the produce block returns it.
                this.m_mainCtrl.UpdateProducePanelInfo(this.PlayerCtx.GetLBProduce().GetProductionLineList());
            }
            this.m_mainCtrl.EnableDelegateMissionPanel(isDelegateMissionEnabled);
            if (isDelegateMissionEnabled) {
                // Passes the dynamic resource cache so the mission panel can use the ship icons
                // collected in CollectAllDynamicResForLoad.
                this.m_mainCtrl.UpdateDelegateMissionPanelInfo(this.PlayerCtx.GetLBDelegateMission().GetMissionList(), this.m_dynamicResCacheDict);
            }
            // Tech figures are likewise left to OnTick and UnlockTechPanel; this line only
            // switches the panel.
            this.m_mainCtrl.EnableTechPanel(isTechEnabled);
            this.m_mainCtrl.EnableDevelopmentPanel(enable);
            // The compensation count is refreshed on every redraw, whatever the panel flags are.
            this.m_mainCtrl.UpdateCompensationCount();
        }

        protected override void OnTick() {
            DelegateBridge _c__Hotfix_OnTick = __Hotfix_OnTick;
            if (_c__Hotfix_OnTick != null) {
                _c__Hotfix_OnTick.__Gen_Delegate_Imp1(this);
                return;
            }
            // Throttles the panel refresh: the Tech and Crack figures are recomputed at most once
            // per 200 ms of game timer time, not every frame.
            if (this.m_nextTickTime < Timer.m_currTime) {
                // The refresh needs a running task and a controller; otherwise only the deadline
                // below moves on.
                if (this.State == UITaskBase.TaskState.Running && this.m_mainCtrl != null) {
                    LogicBlockFunctionOpenStateBase lbfunctionOpenState = this.PlayerCtx.GetLBFunctionOpenState();
                    // Both Tech and Crack figures need the player to stay with the mothership and
                    // the function to be open; otherwise their panels are left as they were.
                    bool enable = this.IsStayWithMotherShip() && lbfunctionOpenState.IsFunctionOpen(SystemFuncType.SystemFuncType_Crack);
                    bool isTechEnabled = this.IsStayWithMotherShip() && lbfunctionOpenState.IsFunctionOpen(SystemFuncType.SystemFuncType_Tech);
                    if (isTechEnabled) {
                        // Traced throttle: after a pass at time t, the next pass needs a current
                        // time later than t + 200 ms. With 16 ms frames, the figures therefore
                        // refresh on every 13th frame, at t + 208 ms.
                        List<TechUpgradeInfo> techUpgradeList = this.PlayerCtx.GetLBTech().GetTechUpgradeList();
                        this.m_mainCtrl.UpdateTechPanelInfo(techUpgradeList);
                    }
                    if (enable) {
                        // The crack block itself is passed, and the controller reads its figures
                        // from it.
                        this.m_mainCtrl.UpdateCrackPanelInfo(this.PlayerCtx.GetLBCrack());
                    }
                }
                // The next deadline is set even when the task is not running or has no controller,
                // so a paused task still skips work until 200 ms have passed.
                this.m_nextTickTime = Timer.m_currTime.AddMilliseconds(200.0);
            }
            // The base tick runs on every call, not only when the throttle lets the refresh
            // through.
            base.OnTick();
        }

        /// <summary>
        /// Runs only on resume pipelines: plays the unlock effect for functions that became open,
        /// using the guild list or the personal list according to the mode, then queues the
        /// tutorial trigger.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext() {
            DelegateBridge _c__Hotfix_PostUpdateViewBeforeClearContext = __Hotfix_PostUpdateViewBeforeClearContext;
            if (_c__Hotfix_PostUpdateViewBeforeClearContext != null) {
                _c__Hotfix_PostUpdateViewBeforeClearContext.__Gen_Delegate_Imp1(this);
                return;
            }
            // The base runs first, so its own work comes before the unlock effects and the
            // tutorial item.
            base.PostUpdateViewBeforeClearContext();
            if (this.m_currPipeLineCtx.m_isTaskResume) {
                // Only one list is played per pipeline, chosen by the mode that UpdateDataCache
                // read for this pipeline. Switching mode on a later show plays the other list on
                // that pipeline.
                FunctionOpenStateUtil.PlayFunctionOpenEffect(this, this.m_isGuildMode ? this.m_functionOpenStateDisplayInfosForGuild : this.m_functionOpenStateDisplayInfos);
                // The tutorial item is queued right after PlayFunctionOpenEffect returns; it
                // starts later through the UI action queue, once its start check passes.
                this.CreateMotherShipUserGuideUIAction();
            }
        }

        protected override void PostUpdateView() {
            DelegateBridge _c__Hotfix_PostUpdateView = __Hotfix_PostUpdateView;
            if (_c__Hotfix_PostUpdateView != null) {
                _c__Hotfix_PostUpdateView.__Gen_Delegate_Imp1(this);
                return;
            }
            // Set by UpdateView only for the init pipeline; later update pipelines fall through to
            // the base handling.
            if (this.m_isPauseOnPostUpdateView) {
                // Pausing here ends the init pipeline without base.PostUpdateView, so the built
                // screen waits for a show call.
                this.Pause();
                return;
            }
            base.PostUpdateView();
        }

        /// <summary>
        /// Mission state changes refresh the screen only while the main layer is on the stack; a
        /// hidden screen picks the change up on its next pipeline.
        /// </summary>
        private void OnDelegateMissionStateUpdate(ulong missionInstanceId) {
            DelegateBridge _c__Hotfix_OnDelegateMissionStateUpdate = __Hotfix_OnDelegateMissionStateUpdate;
            if (_c__Hotfix_OnDelegateMissionStateUpdate != null) {
                _c__Hotfix_OnDelegateMissionStateUpdate.__Gen_Delegate_Imp311(this, missionInstanceId);
                return;
            }
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack) {
                return;
            }
            // missionInstanceId is not read; a change to any mission triggers a full refresh of
            // the screen.
            base.StartUpdatePipeLine(null, true, false, true, null);
        }

        /// <summary>
        /// Same rule as the state update: a balance result refreshes only a stacked layer.
        /// </summary>
        private void OnDelegateMissionBalanced(int rst, List<ItemInfo> rewardList) {
            DelegateBridge _c__Hotfix_OnDelegateMissionBalanced = __Hotfix_OnDelegateMissionBalanced;
            if (_c__Hotfix_OnDelegateMissionBalanced != null) {
                _c__Hotfix_OnDelegateMissionBalanced.__Gen_Delegate_Imp99(this, rst, rewardList);
                return;
            }
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack) {
                return;
            }
            // rst and rewardList are not read; the refresh rereads all mission data from the
            // player context.
            base.StartUpdatePipeLine(null, true, false, true, null);
        }

        /// <summary>
        /// A redeploy notification refreshes only a running task, unlike the mission events which
        /// check the layer state.
        /// </summary>
        private void OnBaseRedeployInCurrSpaceStationNtf() {
            DelegateBridge _c__Hotfix_OnBaseRedeployInCurrSpaceStationNtf = __Hotfix_OnBaseRedeployInCurrSpaceStationNtf;
            if (_c__Hotfix_OnBaseRedeployInCurrSpaceStationNtf != null) {
                _c__Hotfix_OnBaseRedeployInCurrSpaceStationNtf.__Gen_Delegate_Imp1(this);
                return;
            }
            if (this.State == UITaskBase.TaskState.Running) {
                // This is the same refresh call as the mission handlers, guarded by task state
                // instead of layer state.
                base.StartUpdatePipeLine(null, true, false, true, null);
            }
        }

        /// <summary>
        /// Each click handler below ignores taps while the task blocks UI input, then raises the
        /// matching event if anyone subscribed.
        /// </summary>
        private void OnCloseButtonClick(UIControllerBase controllerBase) {
            DelegateBridge _c__Hotfix_OnCloseButtonClick = __Hotfix_OnCloseButtonClick;
            if (_c__Hotfix_OnCloseButtonClick != null) {
                _c__Hotfix_OnCloseButtonClick.__Gen_Delegate_Imp5(this, controllerBase);
                return;
            }
            // The log call comes before the input check, so blocked taps are still logged.
            Debug.Log("OnCloseButtonClick");
            // IsUIInputEnable belongs to the base task; while it is false, the click is dropped
            // and no event is raised.
            if (!base.IsUIInputEnable) {
                return;
            }
            // With no subscriber the click ends here; the task itself does nothing on close.
            if (this.CloseButtonClickEvent != null) {
                this.CloseButtonClickEvent();
            }
        }

        private void OnTechPanelButtonClick(UIControllerBase controllerBase) {
            DelegateBridge _c__Hotfix_OnTechPanelButtonClick = __Hotfix_OnTechPanelButtonClick;
            if (_c__Hotfix_OnTechPanelButtonClick != null) {
                _c__Hotfix_OnTechPanelButtonClick.__Gen_Delegate_Imp5(this, controllerBase);
                return;
            }
            Debug.Log("OnTechPanelButtonClick");
            if (!base.IsUIInputEnable) {
                return;
            }
            // The event is read from its backing field at this moment, and its handlers run in the
            // order they were subscribed.
            if (this.TechButtonClickEvent != null) {
                this.TechButtonClickEvent();
            }
        }

        private void OnCrewDormitoryPanelButtonClick(UIControllerBase controllerBase) {
            DelegateBridge _c__Hotfix_OnCrewDormitoryPanelButtonClick = __Hotfix_OnCrewDormitoryPanelButtonClick;
            if (_c__Hotfix_OnCrewDormitoryPanelButtonClick != null) {
                _c__Hotfix_OnCrewDormitoryPanelButtonClick.__Gen_Delegate_Imp5(this, controllerBase);
                return;
            }
            Debug.Log("OnCrewDormitoryPanelButtonClick");
            if (!base.IsUIInputEnable) {
                return;
            }
            if (this.CrewDormitoryButtonClickEvent != null) {
                this.CrewDormitoryButtonClickEvent();
            }
        }

        private void OnItemStoreButtonClick(UIControllerBase controllerBase) {
            DelegateBridge _c__Hotfix_OnItemStoreButtonClick = __Hotfix_OnItemStoreButtonClick;
            if (_c__Hotfix_OnItemStoreButtonClick != null) {
                _c__Hotfix_OnItemStoreButtonClick.__Gen_Delegate_Imp5(this, controllerBase);
                return;
            }
            // This handler has no log line, unlike most of the click handlers in this class.
            if (!base.IsUIInputEnable) {
                return;
            }
            if (this.ItemStoreButtonClickEvent != null) {
                this.ItemStoreButtonClickEvent();
            }
        }

        private void OnHangarPanelButtonClick(UIControllerBase controllerBase) {
            DelegateBridge _c__Hotfix_OnHangarPanelButtonClick = __Hotfix_OnHangarPanelButtonClick;
            if (_c__Hotfix_OnHangarPanelButtonClick != null) {
                _c__Hotfix_OnHangarPanelButtonClick.__Gen_Delegate_Imp5(this, controllerBase);
                return;
            }
            Debug.Log("OnHangarPanelButtonClick");
            if (!base.IsUIInputEnable) {
                return;
            }
            if (this.HangarButtonClickEvent != null) {
                // The hangar panel's own lock state is not checked here; the input check is the
                // only gate.
                this.HangarButtonClickEvent();
            }
        }

        private void OnBuildingButtonClick(UIControllerBase controllerBase) {
            DelegateBridge _c__Hotfix_OnBuildingButtonClick = __Hotfix_OnBuildingButtonClick;
            if (_c__Hotfix_OnBuildingButtonClick != null) {
                _c__Hotfix_OnBuildingButtonClick.__Gen_Delegate_Imp5(this, controllerBase);
                return;
            }
            Debug.Log("OnBuildingButtonClick");
            if (!base.IsUIInputEnable) {
                return;
            }
            if (this.BuildingButtonClickEvent != null) {
                // The building button drives EventOnBuildingButtonClick. Its offline counterpart
                // is bound to OnProducePanelOfflineButtonClick and checks the produce function.
                this.BuildingButtonClickEvent();
            }
        }

        private void OnCrackPanelButtonClick(UIControllerBase controllerBase) {
            DelegateBridge _c__Hotfix_OnCrackPanelButtonClick = __Hotfix_OnCrackPanelButtonClick;
            if (_c__Hotfix_OnCrackPanelButtonClick != null) {
                _c__Hotfix_OnCrackPanelButtonClick.__Gen_Delegate_Imp5(this, controllerBase);
                return;
            }
            Debug.Log("OnCrackButtonClick");
            if (!base.IsUIInputEnable) {
                return;
            }
            if (this.CrackButtonClickEvent != null) {
                this.CrackButtonClickEvent();
            }
        }

        /// <summary>
        /// Reached through the controller's fleet item event, not a button listener, and carries
        /// the mission instance id.
        /// </summary>
        private void OnDelegateMissionFleetItemClick(ulong instanceId) {
            DelegateBridge _c__Hotfix_OnDelegateMissionFleetItemClick = __Hotfix_OnDelegateMissionFleetItemClick;
            if (_c__Hotfix_OnDelegateMissionFleetItemClick != null) {
                _c__Hotfix_OnDelegateMissionFleetItemClick.__Gen_Delegate_Imp311(this, instanceId);
                return;
            }
            Debug.Log("OnDelegateMissionButtonClick");
            if (!base.IsUIInputEnable) {
                return;
            }
            if (this.DelegateMissionButtonClickEvent != null) {
                // The instance id is passed to subscribers unchanged.
                this.DelegateMissionButtonClickEvent(instanceId);
            }
        }

        private void OnDelegateMissionPanelClick(UIControllerBase ctrl) {
            DelegateBridge _c__Hotfix_OnDelegateMissionPanelClick = __Hotfix_OnDelegateMissionPanelClick;
            if (_c__Hotfix_OnDelegateMissionPanelClick != null) {
                _c__Hotfix_OnDelegateMissionPanelClick.__Gen_Delegate_Imp5(this, ctrl);
                return;
            }
            Debug.Log("OnDelegateMissionPanelClick");
            if (!base.IsUIInputEnable) {
                return;
            }
            if (this.DelegateMissionPanelClickEvent != null) {
                // The panel click and the fleet item click are separate events, and this one
                // carries no id.
                this.DelegateMissionPanelClickEvent();
            }
        }

        private void OnDelegateMissonRecordButtonClick(UIControllerBase ctrl) {
            DelegateBridge _c__Hotfix_OnDelegateMissonRecordButtonClick = __Hotfix_OnDelegateMissonRecordButtonClick;
            if (_c__Hotfix_OnDelegateMissonRecordButtonClick != null) {
                _c__Hotfix_OnDelegateMissonRecordButtonClick.__Gen_Delegate_Imp5(this, ctrl);
                return;
            }
            Debug.Log("OnDelegateMissonRecordButtonClick");
            if (!base.IsUIInputEnable) {
                return;
            }
            if (this.DelegateMissonRecordButtonClickEvent != null) {
                this.DelegateMissonRecordButtonClickEvent();
            }
        }

        private void OnDevelopmentButtonClick(UIControllerBase ctrl) {
            DelegateBridge _c__Hotfix_OnDevelopmentButtonClick = __Hotfix_OnDevelopmentButtonClick;
            if (_c__Hotfix_OnDevelopmentButtonClick != null) {
                _c__Hotfix_OnDevelopmentButtonClick.__Gen_Delegate_Imp5(this, ctrl);
                return;
            }
            Debug.Log("OnDevelopmentButtonClick");
            if (!base.IsUIInputEnable) {
                return;
            }
            if (this.DevelopmentButtonClickEvent != null) {
                // Also reached from OnDevelopmentButtonClick_UserGuide with a null controller, and
                // the input check applies there too.
                this.DevelopmentButtonClickEvent();
            }
        }

        /// <summary>
        /// This button shows a not yet open tip and raises no event; it also does not check UI
        /// input.
        /// </summary>
        private void OnGuildStrategyButtonClick(UIControllerBase ctrl) {
            DelegateBridge _c__Hotfix_OnGuildStrategyButtonClick = __Hotfix_OnGuildStrategyButtonClick;
            if (_c__Hotfix_OnGuildStrategyButtonClick != null) {
                _c__Hotfix_OnGuildStrategyButtonClick.__Gen_Delegate_Imp5(this, ctrl);
                return;
            }
            Debug.Log("OnGuildStrategyButtonClick");
            // The empty array means the table string takes no format arguments.
            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ThisFeatureIsNotYetOpen, new object[0]));
        }

        /// <summary>
        /// The guild galaxy, produce, flagship and operation log buttons raise their events without
        /// the UI input check the other buttons use.
        /// </summary>
        private void OnStarMapForGuildButtonClick(UIControllerBase ctrl) {
            DelegateBridge _c__Hotfix_OnStarMapForGuildButtonClick = __Hotfix_OnStarMapForGuildButtonClick;
            if (_c__Hotfix_OnStarMapForGuildButtonClick != null) {
                _c__Hotfix_OnStarMapForGuildButtonClick.__Gen_Delegate_Imp5(this, ctrl);
                return;
            }
            Debug.Log("OnGuildGalaxyButtonClick");
            if (this.StarMapForGuildButtonClickEvent != null) {
                this.StarMapForGuildButtonClickEvent();
            }
        }

        private void OnGuildProduceButtonClick(UIControllerBase ctrl) {
            DelegateBridge _c__Hotfix_OnGuildProduceButtonClick = __Hotfix_OnGuildProduceButtonClick;
            if (_c__Hotfix_OnGuildProduceButtonClick != null) {
                _c__Hotfix_OnGuildProduceButtonClick.__Gen_Delegate_Imp5(this, ctrl);
                return;
            }
            Debug.Log("OnGuildProduceButtonClick");
            if (this.ProduceForGuildButtonClickEvent != null) {
                this.ProduceForGuildButtonClickEvent();
            }
        }

        private void OnGuildFlagshipManagementButtonClick(UIControllerBase ctrl) {
            DelegateBridge _c__Hotfix_OnGuildFlagshipManagementButtonClick = __Hotfix_OnGuildFlagshipManagementButtonClick;
            if (_c__Hotfix_OnGuildFlagshipManagementButtonClick != null) {
                _c__Hotfix_OnGuildFlagshipManagementButtonClick.__Gen_Delegate_Imp5(this, ctrl);
                return;
            }
            Debug.Log("OnGuildFlagshipManagementButtonClick");
            if (this.GuildFlagShipManagementButtonClickEvent != null) {
                this.GuildFlagShipManagementButtonClickEvent();
            }
        }

        private void OnGuildFlagShipOptLogButtonClick(UIControllerBase ctrl) {
            DelegateBridge _c__Hotfix_OnGuildFlagShipOptLogButtonClick = __Hotfix_OnGuildFlagShipOptLogButtonClick;
            if (_c__Hotfix_OnGuildFlagShipOptLogButtonClick != null) {
                _c__Hotfix_OnGuildFlagShipOptLogButtonClick.__Gen_Delegate_Imp5(this, ctrl);
                return;
            }
            Debug.Log("OnGuildFlagShipOptLogButtonClick");
            if (this.GuildFlagShipOptLogButtonClickEvent != null) {
                this.GuildFlagShipOptLogButtonClickEvent();
            }
        }

        private void OnGuildModeStoreButtonClick(UIControllerBase ctrl) {
            DelegateBridge _c__Hotfix_OnGuildModeStoreButtonClick = __Hotfix_OnGuildModeStoreButtonClick;
            if (_c__Hotfix_OnGuildModeStoreButtonClick != null) {
                _c__Hotfix_OnGuildModeStoreButtonClick.__Gen_Delegate_Imp5(this, ctrl);
                return;
            }
            // The store, armament order and war damage buttons check UI input, unlike the galaxy,
            // produce and flagship buttons before them.
            if (!base.IsUIInputEnable) {
                return;
            }
            if (this.GuildStoreButtonClickEvent != null) {
                this.GuildStoreButtonClickEvent();
            }
        }

        private void OnGuildArmamentOrderButtonClick(UIControllerBase ctrl) {
            DelegateBridge _c__Hotfix_OnGuildArmamentOrderButtonClick = __Hotfix_OnGuildArmamentOrderButtonClick;
            if (_c__Hotfix_OnGuildArmamentOrderButtonClick != null) {
                _c__Hotfix_OnGuildArmamentOrderButtonClick.__Gen_Delegate_Imp5(this, ctrl);
                return;
            }
            if (!base.IsUIInputEnable) {
                return;
            }
            // The armament order button raises the purchase event, which subscribers reach as
            // EventOnGuildPurchaseButtonClick.
            if (this.GuildPurchaseButtonClickEvent != null) {
                this.GuildPurchaseButtonClickEvent();
            }
        }

        private void OnGuildWarDamageReportButtonClick(UIControllerBase ctrl) {
            DelegateBridge _c__Hotfix_OnGuildWarDamageReportButtonClick = __Hotfix_OnGuildWarDamageReportButtonClick;
            if (_c__Hotfix_OnGuildWarDamageReportButtonClick != null) {
                _c__Hotfix_OnGuildWarDamageReportButtonClick.__Gen_Delegate_Imp5(this, ctrl);
                return;
            }
            if (!base.IsUIInputEnable) {
                return;
            }
            // Subscribers reach this as EventOnGuildWarDamageButotnClick and must use that
            // spelling.
            if (this.GuildWarDamageButtonClickEvent != null) {
                this.GuildWarDamageButtonClickEvent();
            }
        }

        /// <summary>
        /// The offline buttons explain why a panel is locked: with the player on the mothership the
        /// function itself is closed; otherwise the action is only allowed on the mothership.
        /// </summary>
        private void OnTechPanelOfflineButtonClick(UIControllerBase controllerBase) {
            DelegateBridge _c__Hotfix_OnTechPanelOfflineButtonClick = __Hotfix_OnTechPanelOfflineButtonClick;
            if (_c__Hotfix_OnTechPanelOfflineButtonClick != null) {
                _c__Hotfix_OnTechPanelOfflineButtonClick.__Gen_Delegate_Imp5(this, controllerBase);
                return;
            }
            Debug.Log("OnTechButtonClick");
            if (!base.IsUIInputEnable) {
                return;
            }
            // The character block is read directly instead of through IsStayWithMotherShip; both
            // read the same player context.
            if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip()) {
                // On the mothership, a locked panel can only mean a closed function, since
                // UpdateViewFuncPanelState ANDs the two conditions. The not-open tip therefore
                // names this function type.
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_Tech);
            } else {
                // Away from the mothership the tip names the location, whatever the function
                // state.
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_OnlyOperateInMotherShip, new object[0]));
            }
        }

        private void OnItemStorePanelOfflineButtonClick(UIControllerBase controllerBase) {
            DelegateBridge _c__Hotfix_OnItemStorePanelOfflineButtonClick = __Hotfix_OnItemStorePanelOfflineButtonClick;
            if (_c__Hotfix_OnItemStorePanelOfflineButtonClick != null) {
                _c__Hotfix_OnItemStorePanelOfflineButtonClick.__Gen_Delegate_Imp5(this, controllerBase);
                return;
            }
            Debug.Log("OnItemStoreButtonClick");
            if (!base.IsUIInputEnable) {
                return;
            }
            if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip()) {
                // The same two-way choice as the tech button, for the item store function type.
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_ItemStore);
            } else {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_OnlyOperateInMotherShip, new object[0]));
            }
        }

        private void OnCrackPanelOfflineButtonClick(UIControllerBase controllerBase) {
            DelegateBridge _c__Hotfix_OnCrackPanelOfflineButtonClick = __Hotfix_OnCrackPanelOfflineButtonClick;
            if (_c__Hotfix_OnCrackPanelOfflineButtonClick != null) {
                _c__Hotfix_OnCrackPanelOfflineButtonClick.__Gen_Delegate_Imp5(this, controllerBase);
                return;
            }
            Debug.Log("OnCrackButtonClick");
            if (!base.IsUIInputEnable) {
                return;
            }
            if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip()) {
                // The same choice, for the crack function type.
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_Crack);
            } else {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_OnlyOperateInMotherShip, new object[0]));
            }
        }

        private void OnCrewManagerPanelOfflineButtonClick(UIControllerBase controllerBase) {
            DelegateBridge _c__Hotfix_OnCrewManagerPanelOfflineButtonClick = __Hotfix_OnCrewManagerPanelOfflineButtonClick;
            if (_c__Hotfix_OnCrewManagerPanelOfflineButtonClick != null) {
                _c__Hotfix_OnCrewManagerPanelOfflineButtonClick.__Gen_Delegate_Imp5(this, controllerBase);
                return;
            }
            Debug.Log("OnCrewManagerButtonClick");
            if (!base.IsUIInputEnable) {
                return;
            }
            if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip()) {
                // The same choice; the crew dormitory panel is checked against the crew manager
                // function type, as in UpdateViewFuncPanelState.
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_CrewManager);
            } else {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_OnlyOperateInMotherShip, new object[0]));
            }
        }

        private void OnProducePanelOfflineButtonClick(UIControllerBase controllerBase) {
            DelegateBridge _c__Hotfix_OnProducePanelOfflineButtonClick = __Hotfix_OnProducePanelOfflineButtonClick;
            if (_c__Hotfix_OnProducePanelOfflineButtonClick != null) {
                _c__Hotfix_OnProducePanelOfflineButtonClick.__Gen_Delegate_Imp5(this, controllerBase);
                return;
            }
            Debug.Log("OnProduceButtonClick");
            if (!base.IsUIInputEnable) {
                return;
            }
            if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip()) {
                // The same choice, for the produce function type, which is also what the building
                // panel's flag uses.
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_Produce);
            } else {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_OnlyOperateInMotherShip, new object[0]));
            }
        }

        private void OnShipHangarPanelOfflineButtonClick(UIControllerBase controllerBase) {
            DelegateBridge _c__Hotfix_OnShipHangarPanelOfflineButtonClick = __Hotfix_OnShipHangarPanelOfflineButtonClick;
            if (_c__Hotfix_OnShipHangarPanelOfflineButtonClick != null) {
                _c__Hotfix_OnShipHangarPanelOfflineButtonClick.__Gen_Delegate_Imp5(this, controllerBase);
                return;
            }
            Debug.Log("OnShipHangarButtonClick");
            if (!base.IsUIInputEnable) {
                return;
            }
            if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip()) {
                // The same choice, for the ship hangar function type.
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_ShipHangar);
            } else {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_OnlyOperateInMotherShip, new object[0]));
            }
        }

        private void OnDelegateMissonPanelOfflineButtonClick(UIControllerBase controllerBase) {
            DelegateBridge _c__Hotfix_OnDelegateMissonPanelOfflineButtonClick = __Hotfix_OnDelegateMissonPanelOfflineButtonClick;
            if (_c__Hotfix_OnDelegateMissonPanelOfflineButtonClick != null) {
                _c__Hotfix_OnDelegateMissonPanelOfflineButtonClick.__Gen_Delegate_Imp5(this, controllerBase);
                return;
            }
            Debug.Log("OnDelegateMissonPanelOfflineButtonClick");
            if (!base.IsUIInputEnable) {
                return;
            }
            if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip()) {
                // The same choice, for the delegate mission function type.
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_DelegateMisson);
            } else {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_OnlyOperateInMotherShip, new object[0]));
            }
        }

        private void OnGuildFlagshipOfflineButtonClick(UIControllerBase ctrl) {
            DelegateBridge _c__Hotfix_OnGuildFlagshipOfflineButtonClick = __Hotfix_OnGuildFlagshipOfflineButtonClick;
            if (_c__Hotfix_OnGuildFlagshipOfflineButtonClick != null) {
                _c__Hotfix_OnGuildFlagshipOfflineButtonClick.__Gen_Delegate_Imp5(this, ctrl);
                return;
            }
            Debug.Log("OnGuildFlagshipOfflineButtonClick");
            // The tip depends on state in order: a zero guild id means the player has no guild;
            // then a cached slot count of zero gives the empty hangar tip; otherwise an error code
            // tip.
            if (this.PlayerCtx.GetLBGuild().GetGuildId() == 0UL) {
                // With no guild, the tip is built from an error code rather than a string table
                // id.
                TipWindowUITask.ShowTipWindowWithErrorCode(-1800, true);
            } else if (this.m_flagShipHangarSlotCount == 0) {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildFlagShipHangarListIsEmpty, new object[0]);
            } else {
                // A guild whose cached hangar slot count is not zero gets the error code tip.
                TipWindowUITask.ShowTipWindowWithErrorCode(-3014, true);
            }
        }

        /// <summary>
        /// Unlike the other offline buttons, this one does not check UI input before showing its
        /// tip.
        /// </summary>
        private void OnDevelopmentOffLineButtonClick(UIControllerBase ctrl) {
            DelegateBridge _c__Hotfix_OnDevelopmentOffLineButtonClick = __Hotfix_OnDevelopmentOffLineButtonClick;
            if (_c__Hotfix_OnDevelopmentOffLineButtonClick != null) {
                _c__Hotfix_OnDevelopmentOffLineButtonClick.__Gen_Delegate_Imp5(this, ctrl);
                return;
            }
            Debug.Log("OnDevelopmentOffLineButtonClick");
            if (this.PlayerCtx.GetLBCharacter().IsStayWithMotherShip()) {
                // The same choice, for the development function type.
                TipWindowUITask.ShowSystemFunctionNotOpenTipWindow(SystemFuncType.SystemFuncType_Development);
            } else {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_OnlyOperateInMotherShip, new object[0]));
            }
        }

        /// <summary>
        /// Writes the parameters into the task's current intent and restarts the task with that
        /// same intent, which resumes a paused task and runs UpdateDataCache and UpdateView again.
        /// </summary>
        public void ShowMotherShipPanelInternal(bool isGuildMode, bool isImmediate, Action<bool> onEnd) {
            DelegateBridge _c__Hotfix_ShowMotherShipPanelInternal = __Hotfix_ShowMotherShipPanelInternal;
            if (_c__Hotfix_ShowMotherShipPanelInternal != null) {
                _c__Hotfix_ShowMotherShipPanelInternal.__Gen_Delegate_Imp4156(this, isGuildMode, isImmediate, onEnd);
                return;
            }
            // The intent is modified in place, so these values persist for any later pipeline of
            // this task until overwritten; IsImmediate is reset by UpdateDataCache.
            UIIntentCustom uiintentCustom = this.CurrentIntent as UIIntentCustom;
            // Both values are written before the start call, so the pipeline's UpdateDataCache
            // reads the new ones.
            uiintentCustom.SetParam("IsImmediate", isImmediate);
            uiintentCustom.SetParam("IsGuildModeIntentParam", isGuildMode);
            // The task's own intent is passed, so the manager works on this instance. onEnd is
            // handed over as the pipeline end callback.
            UIManager.Instance.StartUITask(uiintentCustom, false, false, null, onEnd);
        }

        /// <summary>
        /// Plays the hide variant of the show process for the current mode, then pauses the task.
        /// onEnd receives the process result, and runs only after the effect is over.
        /// </summary>
        public void HideMotherShipPanelInternal(bool isImmediate, Action<bool> onEnd) {
            DelegateBridge _c__Hotfix_HideMotherShipPanelInternal = __Hotfix_HideMotherShipPanelInternal;
            if (_c__Hotfix_HideMotherShipPanelInternal != null) {
                _c__Hotfix_HideMotherShipPanelInternal.__Gen_Delegate_Imp73(this, isImmediate, onEnd);
                return;
            }
            // Uses m_isGuildMode from the last data update, so the hide effect matches the panels
            // that are currently shown.
            CommonUIStateEffectProcess process = this.m_mainCtrl.CreateMotherShipPanelShowProcess(this.m_isGuildMode, false, isImmediate);
            // The callback receives the process and its result; res is what onEnd gets.
            base.PlayUIProcess(process, true, delegate(UIProcess uiProcess, bool res) {
                // Pausing happens before onEnd so the caller already sees a paused task in its
                // callback.
                this.Pause();
                if (onEnd != null) {
                    onEnd(res);
                }
            }, false);
        }

        /// <summary>
        /// The position is cached so it survives until the controller exists and is reapplied on
        /// every UpdateView.
        /// </summary>
        public void SetPosition(Vector3 position) {
            DelegateBridge _c__Hotfix_SetPosition = __Hotfix_SetPosition;
            if (_c__Hotfix_SetPosition != null) {
                _c__Hotfix_SetPosition.__Gen_Delegate_Imp3616(this, position);
                return;
            }
            this.m_cachedPosition = position;
            // Before InitAllUIControllers sets m_mainCtrl, only the cache is written, and
            // UpdateView applies it later.
            if (this.m_mainCtrl != null) {
                this.m_mainCtrl.SetPosition(position);
            }
        }

        /// <summary>
        /// Only a layer that is currently on the stack can be moved to the top; otherwise nothing
        /// happens.
        /// </summary>
        public void BringLayerToTop() {
            DelegateBridge _c__Hotfix_BringLayerToTop = __Hotfix_BringLayerToTop;
            if (_c__Hotfix_BringLayerToTop != null) {
                _c__Hotfix_BringLayerToTop.__Gen_Delegate_Imp1(this);
                return;
            }
            // MainLayer is cast to UISceneLayer for SceneManager, and a layer that is not on the
            // stack is left alone.
            if (this.MainLayer != null && this.MainLayer.State == SceneLayerBase.LayerState.InStack) {
                SceneManager.Instance.BringLayerToTop(this.MainLayer as UISceneLayer);
            }
        }

        /// <summary>
        /// Requests guild production data, sending the version held locally; onEnd gets true only
        /// when the result code is 0.
        /// </summary>
        private void GetGuildProductionData(Action<bool> onEnd) {
            DelegateBridge _c__Hotfix_GetGuildProductionData = __Hotfix_GetGuildProductionData;
            if (_c__Hotfix_GetGuildProductionData != null) {
                _c__Hotfix_GetGuildProductionData.__Gen_Delegate_Imp5(this, onEnd);
                return;
            }
            Debug.Log("发送获取军团生产数据请求 GuildProduceUITask::GetGuildProductionData");
            // The version sent comes from the guild block through LbProduce.
            GetGuildProductionInfoReqNetTask getGuildProductionInfoReqNetTask = new GetGuildProductionInfoReqNetTask(this.LbProduce.GetGuildProductionDataVersion());
            getGuildProductionInfoReqNetTask.EventOnStop += delegate(Task task) {
                if (onEnd != null) {
                    // Result 0 maps to true and any other code to false; for example, a reply with
                    // result 5 gives onEnd(false).
                    onEnd((task as GetGuildProductionInfoReqNetTask).Result == 0);
                }
            };
            // The request runs on its own, so this method returns before the reply arrives.
            getGuildProductionInfoReqNetTask.Start(null, null);
        }

        /// <summary>
        /// Builds the guild production list shown on the panel: lines with no factory instance come
        /// first, then lines that have a factory but no report, each group ordered by start time.
        /// Lines with both a factory and a report are left out.
        /// </summary>
        private List<GuildProductionLineInfo> UpdateDataCache_ProduceLineSort() {
            DelegateBridge _c__Hotfix_UpdateDataCache_ProduceLineSort = __Hotfix_UpdateDataCache_ProduceLineSort;
            if (_c__Hotfix_UpdateDataCache_ProduceLineSort != null) {
                return _c__Hotfix_UpdateDataCache_ProduceLineSort.__Gen_Delegate_Imp2369(this);
            }
            List<GuildProductionLineInfo> sortedLineList = new List<GuildProductionLineInfo>();
            // The lines are read through LbProduce, the guild block, at the time the reply
            // callback runs.
            List<GuildProductionLineInfo> guildProductionLineList = this.LbProduce.GetGuildProductionLineList();
            List<GuildProductionLineInfo> idleLineList = new List<GuildProductionLineInfo>();
            List<GuildProductionLineInfo> busyLineList = new List<GuildProductionLineInfo>();
            // A null list from the logic block yields an empty result rather than an exception.
            if (guildProductionLineList != null) {
                foreach (GuildProductionLineInfo guildProductionLineInfo in guildProductionLineList) {
                    // A zero factory instance id puts the line in the first group whatever its
                    // report id is.
                    if (guildProductionLineInfo.m_factoryInstanceId == 0UL) {
                        idleLineList.Add(guildProductionLineInfo);
                    } else if (guildProductionLineInfo.m_reportId == 0UL) {
                        busyLineList.Add(guildProductionLineInfo);
                    }
                }
            }
            // Both groups are sorted separately and then joined, so the order of the groups always
            // beats start time. Example: an idle line started at 12:00 still comes before a busy
            // line started at 09:00.
            idleLineList.Sort(new Comparison<GuildProductionLineInfo>(this.LineStartTimeCompare));
            busyLineList.Sort(new Comparison<GuildProductionLineInfo>(this.LineStartTimeCompare));
            // Traced: idle lines without reports started at 12:00 and 08:00, plus a busy line at
            // 09:00, give 08:00, 12:00, 09:00. An idle line with a report id sorts after the other
            // idle lines, because LineStartTimeCompare keys it as MinValue.
            sortedLineList.AddRange(idleLineList);
            sortedLineList.AddRange(busyLineList);
            return sortedLineList;
        }

        /// <summary>
        /// Gathers buildings from every solar system the player's guild occupies and sorts them;
        /// without a guild the list is returned empty and unsorted.
        /// </summary>
        private List<GuildBuildingInfo> UpdateGuildBuildingList() {
            DelegateBridge _c__Hotfix_UpdateGuildBuildingList = __Hotfix_UpdateGuildBuildingList;
            if (_c__Hotfix_UpdateGuildBuildingList != null) {
                return _c__Hotfix_UpdateGuildBuildingList.__Gen_Delegate_Imp4879(this);
            }
            List<GuildBuildingInfo> buildingList = new List<GuildBuildingInfo>();
            LogicBlockGuildClient logicBlockGuildClient = this.PlayerCtx.GetLBGuild();
            if (logicBlockGuildClient.GetSelfGuild() != null) {
                List<GuildSolarSystemInfo> occupiedSolarSystemList = logicBlockGuildClient.GetSelfGuild().GetOccupiedSolarSystemList();
                foreach (GuildSolarSystemInfo guildSolarSystemInfo in occupiedSolarSystemList) {
                    // Buildings are appended one solar system at a time, then a single sort orders
                    // the whole list with the shared guild comparer.
                    buildingList.AddRange(guildSolarSystemInfo.m_buildingList);
                }
            } else {
                return buildingList;
            }
            buildingList.Sort(new Comparison<GuildBuildingInfo>(GuildUIHelper.CompareForGuildBuildlingList));
            return buildingList;
        }

        private int LineStartTimeCompare(GuildProductionLineInfo infoA, GuildProductionLineInfo infoB) {
            DelegateBridge _c__Hotfix_LineStartTimeCompare = __Hotfix_LineStartTimeCompare;
            if (_c__Hotfix_LineStartTimeCompare != null) {
                return _c__Hotfix_LineStartTimeCompare.__Gen_Delegate_Imp1816(this, infoA, infoB);
            }
            // Lines with a report are keyed as DateTime.MinValue, which the checks below sort
            // after every line without one. Example: A without a report started at 10:00, B with a
            // report: A keys to 10:00, B to MinValue, so A comes first.
            DateTime keyA = (infoA.m_reportId != 0x0UL) ? DateTime.MinValue : infoA.m_startTime;
            DateTime keyB = (infoB.m_reportId != 0x0UL) ? DateTime.MinValue : infoB.m_startTime;
            // Equal keys, including two lines that both already have a report, compare as 0, so
            // their relative order after List.Sort is not fixed.
            if (keyA == keyB) {
                return 0;
            }
            // Traced: keyA MinValue against keyB 10:00 returns 1, which places A after B.
            if (keyA == DateTime.MinValue) {
                return 1;
            }
            if (keyB == DateTime.MinValue) {
                return -1;
            }
            // Among lines without a report, the earlier start time sorts first; the result is only
            // -1, 0 or 1, never the raw time difference.
            return (!(keyA < keyB)) ? 1 : -1;
        }

        /// <summary>
        /// Sets the guild mode panels to their online or offline states; in personal mode nothing
        /// is touched.
        /// </summary>
        private void UpdateGuildModePanels() {
            DelegateBridge _c__Hotfix_UpdateGuildModePanels = __Hotfix_UpdateGuildModePanels;
            if (_c__Hotfix_UpdateGuildModePanels != null) {
                _c__Hotfix_UpdateGuildModePanels.__Gen_Delegate_Imp1(this);
                return;
            }
            if (!this.m_isGuildMode) {
                return;
            }
            // In guild mode these four panels are set online without any condition.
            this.m_mainCtrl.m_GuildStoreStateCtrl.SetToUIStateExtra("PanelOnLine", false, true, null);
            this.m_mainCtrl.m_GuildArmamentOrderStateCtrl.SetToUIStateExtra("PanelOnLine", false, true, null);
            this.m_mainCtrl.m_GuildWarDamageReportStateCtrl.SetToUIStateExtra("PanelOnLine", false, true, null);
            this.m_mainCtrl.m_GuildFlagshipManagementStateCtrl.SetToUIStateExtra("PanelOnLine", false, true, null);
            // Galaxy and produce panels are always shown online because isOnline never changes.
            bool isOnline = true;
            // During iOS review every child of the strategy panel is hidden instead of showing its
            // offline state.
            if (SDKHelper.IsIosReview) {
                // Children are deactivated here, and nothing in this class reactivates them.
                for (int i = 0; i < this.m_mainCtrl.m_GuildStrategyStateCtrl.transform.childCount; i++) {
                    this.m_mainCtrl.m_GuildStrategyStateCtrl.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            if (!SDKHelper.IsIosReview) {
                // Outside review, the strategy panel always shows its offline state, matching its
                // button, which only shows a not-open tip.
                this.m_mainCtrl.m_GuildStrategyStateCtrl.SetToUIStateExtra("PanelOffLine", false, true, null);
            }
            // With isOnline fixed at true, these two ternaries always pick PanelOnLine.
            this.m_mainCtrl.m_GuildGalaxyStateCtrl.SetToUIStateExtra((!isOnline) ? "PanelOffLine" : "PanelOnLine", false, true, null);
            this.m_mainCtrl.m_GuildProduceStateCtrl.SetToUIStateExtra((!isOnline) ? "PanelOffLine" : "PanelOnLine", false, true, null);
            // The armament order info is set now from local data and again when the order list
            // reply succeeds, so the panel shows something before the reply.
            GuildPurchaseOrderListReqNetTask.StartTask(delegate(bool res) {
                // Only a successful reply refreshes the armament info; after a failed one, the
                // local figures set by the call below remain.
                if (res) {
                    this.m_mainCtrl.SetGuildArmamentOrderInfo();
                }
            });
            this.m_mainCtrl.SetGuildArmamentOrderInfo();
        }

        protected bool IsStayWithMotherShip() {
            DelegateBridge _c__Hotfix_IsStayWithMotherShip = __Hotfix_IsStayWithMotherShip;
            if (_c__Hotfix_IsStayWithMotherShip != null) {
                return _c__Hotfix_IsStayWithMotherShip.__Gen_Delegate_Imp9(this);
            }
            ProjectXPlayerContext projectXPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // The location is read fresh on each call, so every check in UpdateViewFuncPanelState
            // and OnTick sees the current location.
            return projectXPlayerContext.GetLBCharacter().IsStayWithMotherShip();
        }

        /// <summary>
        /// Queues the tutorial trigger for the opened screen at tutorial priority. Global input is
        /// blocked while it waits, and it starts only while the task is running.
        /// </summary>
        protected void CreateMotherShipUserGuideUIAction() {
            DelegateBridge _c__Hotfix_CreateMotherShipUserGuideUIAction = __Hotfix_CreateMotherShipUserGuideUIAction;
            if (_c__Hotfix_CreateMotherShipUserGuideUIAction != null) {
                _c__Hotfix_CreateMotherShipUserGuideUIAction.__Gen_Delegate_Imp1(this);
                return;
            }
            UIManager.UIActionQueueItem it = new UIManager.UIActionQueueItem();
            // The item is queued at tutorial priority under a fixed name, and each resume pipeline
            // registers one new item.
            it.m_priority = UIActionQueueItemPriority.UserGuidePriorty;
            it.m_name = "MotherShipUserGuideAction";
            it.m_blockGlobalUIInputForWaiting = true;
            it.m_ignoreBlockGlobalUIInputForWaitingInProcessing = true;
            // State is read when the check runs, so an item queued just before a pause waits until
            // the task runs again.
            it.m_cbCanStart = (() => State == UITaskBase.TaskState.Running);
            it.m_cbOnStart = delegate() {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_MotherShipUIIsOpen, new object[0]);
                // The action ends right after firing the trigger point, so the queue is not held
                // while the tutorial runs.
                it.OnEnd();
            };
            // The end callback is empty; the item is ended by the it.OnEnd() call in the start
            // callback.
            it.m_cbOnEnd = delegate() {
            };
            // Registration only queues the item, and the start callback runs later.
            UIManager.Instance.RegisterUIAction(it);
        }

        /// <summary>
        /// Tells whether the current pipeline carries the given mask bit, set earlier by
        /// EnablePipelineStateMask.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(MotherShipUITask.PipeLineStateMaskType state) {
            DelegateBridge _c__Hotfix_IsPipelineStateMaskNeedUpdate = __Hotfix_IsPipelineStateMaskNeedUpdate;
            // This bridge form passes the arguments one by one and picks the call by index 1,
            // while EnablePipelineStateMask uses index 0.
            if (_c__Hotfix_IsPipelineStateMaskNeedUpdate != null) {
                _c__Hotfix_IsPipelineStateMaskNeedUpdate.InvokeSessionStart();
                _c__Hotfix_IsPipelineStateMaskNeedUpdate.InParam<MotherShipUITask>(this);
                _c__Hotfix_IsPipelineStateMaskNeedUpdate.InParam<MotherShipUITask.PipeLineStateMaskType>(state);
                _c__Hotfix_IsPipelineStateMaskNeedUpdate.Invoke(1);
                return _c__Hotfix_IsPipelineStateMaskNeedUpdate.InvokeSessionEndWithResult<bool>();
            }
            // The enum value is the mask index; IsImmediate is the first member, so its index is
            // 0.
            return this.m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        /// <summary>
        /// Marks the current pipeline with a mask bit; it applies only to this pipeline context.
        /// </summary>
        protected void EnablePipelineStateMask(MotherShipUITask.PipeLineStateMaskType state) {
            DelegateBridge _c__Hotfix_EnablePipelineStateMask = __Hotfix_EnablePipelineStateMask;
            if (_c__Hotfix_EnablePipelineStateMask != null) {
                _c__Hotfix_EnablePipelineStateMask.InvokeSessionStart();
                _c__Hotfix_EnablePipelineStateMask.InParam<MotherShipUITask>(this);
                _c__Hotfix_EnablePipelineStateMask.InParam<MotherShipUITask.PipeLineStateMaskType>(state);
                _c__Hotfix_EnablePipelineStateMask.Invoke(0);
                _c__Hotfix_EnablePipelineStateMask.InvokeSessionEnd();
            } else {
                // The mask is written to the current pipeline context only, so the next pipeline
                // starts without it.
                this.m_currPipeLineCtx.AddUpdateMask((int)state);
            }
        }

        /// <summary>
        /// Shows the next queued announcement while running. An empty message marks that no
        /// announcement is playing, so the next OnAnnouncementAdd can start one.
        /// </summary>
        public void SetAnnouncementTextInfo() {
            DelegateBridge _c__Hotfix_SetAnnouncementTextInfo = __Hotfix_SetAnnouncementTextInfo;
            if (_c__Hotfix_SetAnnouncementTextInfo != null) {
                _c__Hotfix_SetAnnouncementTextInfo.__Gen_Delegate_Imp1(this);
                return;
            }
            // Outside Running nothing is pulled, and queued messages wait for a later add or end
            // event while the task runs.
            if (this.State == UITaskBase.TaskState.Running) {
                float time;
                string msg;
                // Both out values come from the announcement task's queue, and an empty message
                // means the queue has nothing left.
                this.m_announcementUITask.GetNextAnnoucement(out time, out msg);
                // Traced: a message "A" sets the flag true and shows "A" for its time. An empty
                // message sets it false, so the next add can start at once.
                this.m_isInAnnouncement = !string.IsNullOrEmpty(msg);
                this.m_mainCtrl.SetAnnouncementTextInfo(msg, time);
            }
        }

        /// <summary>
        /// Clears the current announcement in the announcement task and on the controller; the
        /// controller may be absent during pause or stop.
        /// </summary>
        public void StopAnnouncementTextInfo() {
            DelegateBridge _c__Hotfix_StopAnnouncementTextInfo = __Hotfix_StopAnnouncementTextInfo;
            if (_c__Hotfix_StopAnnouncementTextInfo != null) {
                _c__Hotfix_StopAnnouncementTextInfo.__Gen_Delegate_Imp1(this);
                return;
            }
            this.m_isInAnnouncement = false;
            this.m_announcementUITask.ClearCurrAnnoucement();
            if (this.m_mainCtrl != null) {
                // null text and time 0 are the cleared state passed to the controller.
                this.m_mainCtrl.SetAnnouncementTextInfo(null, 0f);
            }
        }

        /// <summary>
        /// When one announcement finishes, the next one is pulled at once, which chains them until
        /// the queue is empty.
        /// </summary>
        public void OnAnnouncementEnd() {
            DelegateBridge _c__Hotfix_OnAnnouncementEnd = __Hotfix_OnAnnouncementEnd;
            if (_c__Hotfix_OnAnnouncementEnd != null) {
                _c__Hotfix_OnAnnouncementEnd.__Gen_Delegate_Imp1(this);
                return;
            }
            // The flag is cleared first. If the task is not running and SetAnnouncementTextInfo
            // pulls nothing, a later add can still start a message.
            this.m_isInAnnouncement = false;
            this.SetAnnouncementTextInfo();
        }

        /// <summary>
        /// A new announcement starts at once only when asked to show and none is playing; otherwise
        /// it waits for the current one to end.
        /// </summary>
        public void OnAnnouncementAdd(bool show) {
            DelegateBridge _c__Hotfix_OnAnnouncementAdd = __Hotfix_OnAnnouncementAdd;
            if (_c__Hotfix_OnAnnouncementAdd != null) {
                _c__Hotfix_OnAnnouncementAdd.__Gen_Delegate_Imp18(this, show);
                return;
            }
            // Traced: show true with nothing playing starts the message now. show true while one
            // is playing, or show false, leaves it queued for OnAnnouncementEnd.
            if (show && !this.m_isInAnnouncement) {
                this.SetAnnouncementTextInfo();
            }
        }

        public void OnAnnouncementButtonClick(UIControllerBase ctrl) {
            DelegateBridge _c__Hotfix_OnAnnouncementButtonClick = __Hotfix_OnAnnouncementButtonClick;
            if (_c__Hotfix_OnAnnouncementButtonClick != null) {
                _c__Hotfix_OnAnnouncementButtonClick.__Gen_Delegate_Imp5(this, ctrl);
                return;
            }
            if (!base.IsUIInputEnable) {
                return;
            }
            if (this.AnnouncementButtonClickEvent != null) {
                this.AnnouncementButtonClickEvent();
            }
        }

        /// <summary>
        /// Event accessors below combine or remove handlers with a compare and swap loop, retrying
        /// until no other thread changed the field in between.
        /// </summary>
        public event Action EventOnAnnouncementButtonClick {
            add {
                DelegateBridge _c__Hotfix_add_EventOnAnnouncementButtonClick = __Hotfix_add_EventOnAnnouncementButtonClick;
                if (_c__Hotfix_add_EventOnAnnouncementButtonClick != null) {
                    _c__Hotfix_add_EventOnAnnouncementButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.AnnouncementButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    // If another thread changed the field after it was read, CompareExchange
                    // returns that newer value, which differs from action2, and the loop retries
                    // the combine with it.
                    action = Interlocked.CompareExchange<Action>(ref this.AnnouncementButtonClickEvent, (Action)Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            remove {
                DelegateBridge _c__Hotfix_remove_EventOnAnnouncementButtonClick = __Hotfix_remove_EventOnAnnouncementButtonClick;
                if (_c__Hotfix_remove_EventOnAnnouncementButtonClick != null) {
                    _c__Hotfix_remove_EventOnAnnouncementButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.AnnouncementButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    // Delegate.Remove drops the last matching entry, and removing a handler that
                    // was never added leaves the field as it was.
                    action = Interlocked.CompareExchange<Action>(ref this.AnnouncementButtonClickEvent, (Action)Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        /// <summary>
        /// Despite its name, this returns the guild logic block; the production data and version
        /// come from there.
        /// </summary>
        private LogicBlockGuildClient LbProduce {
            get {
                DelegateBridge _c__Hotfix_get_LbProduce = __Hotfix_get_LbProduce;
                if (_c__Hotfix_get_LbProduce != null) {
                    return _c__Hotfix_get_LbProduce.__Gen_Delegate_Imp3931(this);
                }
                // The guild block is read from GameManager on every access rather than stored.
                return (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBGuild();
            }
        }

        private ProjectXPlayerContext PlayerCtx {
            get {
                DelegateBridge _c__Hotfix_get_PlayerCtx = __Hotfix_get_PlayerCtx;
                if (_c__Hotfix_get_PlayerCtx != null) {
                    return _c__Hotfix_get_PlayerCtx.__Gen_Delegate_Imp1306(this);
                }
                // The context is also read on every access, so callers always get the one
                // GameManager holds now.
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// Raised by the TechPanelButton listener after the UI input check.
        /// </summary>
        public event Action EventOnTechButtonClick {
            add {
                DelegateBridge _c__Hotfix_add_EventOnTechButtonClick = __Hotfix_add_EventOnTechButtonClick;
                if (_c__Hotfix_add_EventOnTechButtonClick != null) {
                    _c__Hotfix_add_EventOnTechButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.TechButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.TechButtonClickEvent, (Action)Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            remove {
                DelegateBridge _c__Hotfix_remove_EventOnTechButtonClick = __Hotfix_remove_EventOnTechButtonClick;
                if (_c__Hotfix_remove_EventOnTechButtonClick != null) {
                    _c__Hotfix_remove_EventOnTechButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.TechButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.TechButtonClickEvent, (Action)Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        /// <summary>
        /// Raised by the CrewDormitoryPanelButton listener after the UI input check.
        /// </summary>
        public event Action EventOnCrewDormitoryButtonClick {
            add {
                DelegateBridge _c__Hotfix_add_EventOnCrewDormitoryButtonClick = __Hotfix_add_EventOnCrewDormitoryButtonClick;
                if (_c__Hotfix_add_EventOnCrewDormitoryButtonClick != null) {
                    _c__Hotfix_add_EventOnCrewDormitoryButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.CrewDormitoryButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.CrewDormitoryButtonClickEvent, (Action)Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            remove {
                DelegateBridge _c__Hotfix_remove_EventOnCrewDormitoryButtonClick = __Hotfix_remove_EventOnCrewDormitoryButtonClick;
                if (_c__Hotfix_remove_EventOnCrewDormitoryButtonClick != null) {
                    _c__Hotfix_remove_EventOnCrewDormitoryButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.CrewDormitoryButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.CrewDormitoryButtonClickEvent, (Action)Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        /// <summary>
        /// Raised by the ItemStorePanelButton listener after the UI input check.
        /// </summary>
        public event Action EventOnItemStoreButtonClick {
            add {
                DelegateBridge _c__Hotfix_add_EventOnItemStoreButtonClick = __Hotfix_add_EventOnItemStoreButtonClick;
                if (_c__Hotfix_add_EventOnItemStoreButtonClick != null) {
                    _c__Hotfix_add_EventOnItemStoreButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.ItemStoreButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.ItemStoreButtonClickEvent, (Action)Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            remove {
                DelegateBridge _c__Hotfix_remove_EventOnItemStoreButtonClick = __Hotfix_remove_EventOnItemStoreButtonClick;
                if (_c__Hotfix_remove_EventOnItemStoreButtonClick != null) {
                    _c__Hotfix_remove_EventOnItemStoreButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.ItemStoreButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.ItemStoreButtonClickEvent, (Action)Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        /// <summary>
        /// Raised by the HangarPanelButton listener after the UI input check.
        /// </summary>
        public event Action EventOnHangarButtonClick {
            add {
                DelegateBridge _c__Hotfix_add_EventOnHangarButtonClick = __Hotfix_add_EventOnHangarButtonClick;
                if (_c__Hotfix_add_EventOnHangarButtonClick != null) {
                    _c__Hotfix_add_EventOnHangarButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.HangarButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.HangarButtonClickEvent, (Action)Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            remove {
                DelegateBridge _c__Hotfix_remove_EventOnHangarButtonClick = __Hotfix_remove_EventOnHangarButtonClick;
                if (_c__Hotfix_remove_EventOnHangarButtonClick != null) {
                    _c__Hotfix_remove_EventOnHangarButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.HangarButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.HangarButtonClickEvent, (Action)Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        /// <summary>
        /// Raised by the BuildingPanelButton listener after the UI input check.
        /// </summary>
        public event Action EventOnBuildingButtonClick {
            add {
                DelegateBridge _c__Hotfix_add_EventOnBuildingButtonClick = __Hotfix_add_EventOnBuildingButtonClick;
                if (_c__Hotfix_add_EventOnBuildingButtonClick != null) {
                    _c__Hotfix_add_EventOnBuildingButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.BuildingButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.BuildingButtonClickEvent, (Action)Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            remove {
                DelegateBridge _c__Hotfix_remove_EventOnBuildingButtonClick = __Hotfix_remove_EventOnBuildingButtonClick;
                if (_c__Hotfix_remove_EventOnBuildingButtonClick != null) {
                    _c__Hotfix_remove_EventOnBuildingButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.BuildingButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.BuildingButtonClickEvent, (Action)Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        /// <summary>
        /// Raised by the CrackPanelButton listener after the UI input check.
        /// </summary>
        public event Action EventOnCrackButtonClick {
            add {
                DelegateBridge _c__Hotfix_add_EventOnCrackButtonClick = __Hotfix_add_EventOnCrackButtonClick;
                if (_c__Hotfix_add_EventOnCrackButtonClick != null) {
                    _c__Hotfix_add_EventOnCrackButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.CrackButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.CrackButtonClickEvent, (Action)Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            remove {
                DelegateBridge _c__Hotfix_remove_EventOnCrackButtonClick = __Hotfix_remove_EventOnCrackButtonClick;
                if (_c__Hotfix_remove_EventOnCrackButtonClick != null) {
                    _c__Hotfix_remove_EventOnCrackButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.CrackButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.CrackButtonClickEvent, (Action)Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        /// <summary>
        /// Raised by the DevelopmentButton listener and by OnDevelopmentButtonClick_UserGuide.
        /// </summary>
        public event Action EventOnDevelopmentButtonClick {
            add {
                DelegateBridge _c__Hotfix_add_EventOnDevelopmentButtonClick = __Hotfix_add_EventOnDevelopmentButtonClick;
                if (_c__Hotfix_add_EventOnDevelopmentButtonClick != null) {
                    _c__Hotfix_add_EventOnDevelopmentButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.DevelopmentButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.DevelopmentButtonClickEvent, (Action)Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            remove {
                DelegateBridge _c__Hotfix_remove_EventOnDevelopmentButtonClick = __Hotfix_remove_EventOnDevelopmentButtonClick;
                if (_c__Hotfix_remove_EventOnDevelopmentButtonClick != null) {
                    _c__Hotfix_remove_EventOnDevelopmentButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.DevelopmentButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.DevelopmentButtonClickEvent, (Action)Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        /// <summary>
        /// The only event here with a parameter: the mission instance id from the controller's
        /// fleet item click.
        /// </summary>
        public event Action<ulong> EventOnDelegateMissionFleetItemClick {
            add {
                DelegateBridge _c__Hotfix_add_EventOnDelegateMissionFleetItemClick = __Hotfix_add_EventOnDelegateMissionFleetItemClick;
                if (_c__Hotfix_add_EventOnDelegateMissionFleetItemClick != null) {
                    _c__Hotfix_add_EventOnDelegateMissionFleetItemClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<ulong> action = this.DelegateMissionButtonClickEvent;
                Action<ulong> action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action<ulong>>(ref this.DelegateMissionButtonClickEvent, (Action<ulong>)Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            remove {
                DelegateBridge _c__Hotfix_remove_EventOnDelegateMissionFleetItemClick = __Hotfix_remove_EventOnDelegateMissionFleetItemClick;
                if (_c__Hotfix_remove_EventOnDelegateMissionFleetItemClick != null) {
                    _c__Hotfix_remove_EventOnDelegateMissionFleetItemClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<ulong> action = this.DelegateMissionButtonClickEvent;
                Action<ulong> action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action<ulong>>(ref this.DelegateMissionButtonClickEvent, (Action<ulong>)Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        /// <summary>
        /// Raised by the CloseButton listener; any hiding is left to whoever subscribes.
        /// </summary>
        public event Action EventOnCloseButtonClick {
            add {
                DelegateBridge _c__Hotfix_add_EventOnCloseButtonClick = __Hotfix_add_EventOnCloseButtonClick;
                if (_c__Hotfix_add_EventOnCloseButtonClick != null) {
                    _c__Hotfix_add_EventOnCloseButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.CloseButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.CloseButtonClickEvent, (Action)Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            remove {
                DelegateBridge _c__Hotfix_remove_EventOnCloseButtonClick = __Hotfix_remove_EventOnCloseButtonClick;
                if (_c__Hotfix_remove_EventOnCloseButtonClick != null) {
                    _c__Hotfix_remove_EventOnCloseButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.CloseButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.CloseButtonClickEvent, (Action)Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        /// <summary>
        /// Raised by the m_GuildStoreButton listener after the UI input check.
        /// </summary>
        public event Action EventOnGuildStoreButtonClick {
            add {
                DelegateBridge _c__Hotfix_add_EventOnGuildStoreButtonClick = __Hotfix_add_EventOnGuildStoreButtonClick;
                if (_c__Hotfix_add_EventOnGuildStoreButtonClick != null) {
                    _c__Hotfix_add_EventOnGuildStoreButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.GuildStoreButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.GuildStoreButtonClickEvent, (Action)Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            remove {
                DelegateBridge _c__Hotfix_remove_EventOnGuildStoreButtonClick = __Hotfix_remove_EventOnGuildStoreButtonClick;
                if (_c__Hotfix_remove_EventOnGuildStoreButtonClick != null) {
                    _c__Hotfix_remove_EventOnGuildStoreButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.GuildStoreButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.GuildStoreButtonClickEvent, (Action)Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        /// <summary>
        /// Raised by the armament order button after the UI input check.
        /// </summary>
        public event Action EventOnGuildPurchaseButtonClick {
            add {
                DelegateBridge _c__Hotfix_add_EventOnGuildPurchaseButtonClick = __Hotfix_add_EventOnGuildPurchaseButtonClick;
                if (_c__Hotfix_add_EventOnGuildPurchaseButtonClick != null) {
                    _c__Hotfix_add_EventOnGuildPurchaseButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.GuildPurchaseButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.GuildPurchaseButtonClickEvent, (Action)Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            remove {
                DelegateBridge _c__Hotfix_remove_EventOnGuildPurchaseButtonClick = __Hotfix_remove_EventOnGuildPurchaseButtonClick;
                if (_c__Hotfix_remove_EventOnGuildPurchaseButtonClick != null) {
                    _c__Hotfix_remove_EventOnGuildPurchaseButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.GuildPurchaseButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.GuildPurchaseButtonClickEvent, (Action)Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        /// <summary>
        /// Raised by the guild galaxy button, without the UI input check.
        /// </summary>
        public event Action EventOnStarMapForGuildButtonClick {
            add {
                DelegateBridge _c__Hotfix_add_EventOnStarMapForGuildButtonClick = __Hotfix_add_EventOnStarMapForGuildButtonClick;
                if (_c__Hotfix_add_EventOnStarMapForGuildButtonClick != null) {
                    _c__Hotfix_add_EventOnStarMapForGuildButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.StarMapForGuildButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.StarMapForGuildButtonClickEvent, (Action)Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            remove {
                DelegateBridge _c__Hotfix_remove_EventOnStarMapForGuildButtonClick = __Hotfix_remove_EventOnStarMapForGuildButtonClick;
                if (_c__Hotfix_remove_EventOnStarMapForGuildButtonClick != null) {
                    _c__Hotfix_remove_EventOnStarMapForGuildButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.StarMapForGuildButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.StarMapForGuildButtonClickEvent, (Action)Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        /// <summary>
        /// Raised by the guild produce button, without the UI input check.
        /// </summary>
        public event Action EventOnProduceForGuildButtonClick {
            add {
                DelegateBridge _c__Hotfix_add_EventOnProduceForGuildButtonClick = __Hotfix_add_EventOnProduceForGuildButtonClick;
                if (_c__Hotfix_add_EventOnProduceForGuildButtonClick != null) {
                    _c__Hotfix_add_EventOnProduceForGuildButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.ProduceForGuildButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.ProduceForGuildButtonClickEvent, (Action)Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            remove {
                DelegateBridge _c__Hotfix_remove_EventOnProduceForGuildButtonClick = __Hotfix_remove_EventOnProduceForGuildButtonClick;
                if (_c__Hotfix_remove_EventOnProduceForGuildButtonClick != null) {
                    _c__Hotfix_remove_EventOnProduceForGuildButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.ProduceForGuildButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.ProduceForGuildButtonClickEvent, (Action)Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        /// <summary>
        /// Raised by the war damage report button after the UI input check; the event name is used
        /// as spelled.
        /// </summary>
        public event Action EventOnGuildWarDamageButotnClick {
            add {
                DelegateBridge _c__Hotfix_add_EventOnGuildWarDamageButotnClick = __Hotfix_add_EventOnGuildWarDamageButotnClick;
                if (_c__Hotfix_add_EventOnGuildWarDamageButotnClick != null) {
                    _c__Hotfix_add_EventOnGuildWarDamageButotnClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.GuildWarDamageButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.GuildWarDamageButtonClickEvent, (Action)Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            remove {
                DelegateBridge _c__Hotfix_remove_EventOnGuildWarDamageButotnClick = __Hotfix_remove_EventOnGuildWarDamageButotnClick;
                if (_c__Hotfix_remove_EventOnGuildWarDamageButotnClick != null) {
                    _c__Hotfix_remove_EventOnGuildWarDamageButotnClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.GuildWarDamageButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.GuildWarDamageButtonClickEvent, (Action)Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        /// <summary>
        /// Raised by the flagship management button, without the UI input check.
        /// </summary>
        public event Action EventOnGuildFlagShipManagementButtonClick {
            add {
                DelegateBridge _c__Hotfix_add_EventOnGuildFlagShipManagementButtonClick = __Hotfix_add_EventOnGuildFlagShipManagementButtonClick;
                if (_c__Hotfix_add_EventOnGuildFlagShipManagementButtonClick != null) {
                    _c__Hotfix_add_EventOnGuildFlagShipManagementButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.GuildFlagShipManagementButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.GuildFlagShipManagementButtonClickEvent, (Action)Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            remove {
                DelegateBridge _c__Hotfix_remove_EventOnGuildFlagShipManagementButtonClick = __Hotfix_remove_EventOnGuildFlagShipManagementButtonClick;
                if (_c__Hotfix_remove_EventOnGuildFlagShipManagementButtonClick != null) {
                    _c__Hotfix_remove_EventOnGuildFlagShipManagementButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.GuildFlagShipManagementButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.GuildFlagShipManagementButtonClickEvent, (Action)Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        /// <summary>
        /// Raised by the flagship operation log button, without the UI input check.
        /// </summary>
        public event Action EventOnGuildFlagShipOptLogButtonClick {
            add {
                DelegateBridge _c__Hotfix_add_EventOnGuildFlagShipOptLogButtonClick = __Hotfix_add_EventOnGuildFlagShipOptLogButtonClick;
                if (_c__Hotfix_add_EventOnGuildFlagShipOptLogButtonClick != null) {
                    _c__Hotfix_add_EventOnGuildFlagShipOptLogButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.GuildFlagShipOptLogButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.GuildFlagShipOptLogButtonClickEvent, (Action)Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            remove {
                DelegateBridge _c__Hotfix_remove_EventOnGuildFlagShipOptLogButtonClick = __Hotfix_remove_EventOnGuildFlagShipOptLogButtonClick;
                if (_c__Hotfix_remove_EventOnGuildFlagShipOptLogButtonClick != null) {
                    _c__Hotfix_remove_EventOnGuildFlagShipOptLogButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.GuildFlagShipOptLogButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.GuildFlagShipOptLogButtonClickEvent, (Action)Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        /// <summary>
        /// Raised by the delegate mission panel click, not by fleet item clicks.
        /// </summary>
        public event Action EventOnDelegateMissionPanelClick {
            add {
                DelegateBridge _c__Hotfix_add_EventOnDelegateMissionPanelClick = __Hotfix_add_EventOnDelegateMissionPanelClick;
                if (_c__Hotfix_add_EventOnDelegateMissionPanelClick != null) {
                    _c__Hotfix_add_EventOnDelegateMissionPanelClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.DelegateMissionPanelClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.DelegateMissionPanelClickEvent, (Action)Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            remove {
                DelegateBridge _c__Hotfix_remove_EventOnDelegateMissionPanelClick = __Hotfix_remove_EventOnDelegateMissionPanelClick;
                if (_c__Hotfix_remove_EventOnDelegateMissionPanelClick != null) {
                    _c__Hotfix_remove_EventOnDelegateMissionPanelClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.DelegateMissionPanelClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.DelegateMissionPanelClickEvent, (Action)Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        /// <summary>
        /// Raised by the DelegateMissonRecordButton listener after the UI input check.
        /// </summary>
        public event Action EventOnDelegateMissonRecordButtonClick {
            add {
                DelegateBridge _c__Hotfix_add_EventOnDelegateMissonRecordButtonClick = __Hotfix_add_EventOnDelegateMissonRecordButtonClick;
                if (_c__Hotfix_add_EventOnDelegateMissonRecordButtonClick != null) {
                    _c__Hotfix_add_EventOnDelegateMissonRecordButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.DelegateMissonRecordButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.DelegateMissonRecordButtonClickEvent, (Action)Delegate.Combine(action2, value), action);
                } while (action != action2);
            }
            remove {
                DelegateBridge _c__Hotfix_remove_EventOnDelegateMissonRecordButtonClick = __Hotfix_remove_EventOnDelegateMissonRecordButtonClick;
                if (_c__Hotfix_remove_EventOnDelegateMissonRecordButtonClick != null) {
                    _c__Hotfix_remove_EventOnDelegateMissonRecordButtonClick.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.DelegateMissonRecordButtonClickEvent;
                Action action2;
                do {
                    action2 = action;
                    action = Interlocked.CompareExchange<Action>(ref this.DelegateMissonRecordButtonClickEvent, (Action)Delegate.Remove(action2, value), action);
                } while (action != action2);
            }
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray {
            get {
                DelegateBridge _c__Hotfix_get_LayerDescArray = __Hotfix_get_LayerDescArray;
                if (_c__Hotfix_get_LayerDescArray != null) {
                    return _c__Hotfix_get_LayerDescArray.__Gen_Delegate_Imp309(this);
                }
                // Returns the array built in the constructor, the same instance on every call.
                return this.m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray {
            get {
                DelegateBridge _c__Hotfix_get_UICtrlDescArray = __Hotfix_get_UICtrlDescArray;
                if (_c__Hotfix_get_UICtrlDescArray != null) {
                    return _c__Hotfix_get_UICtrlDescArray.__Gen_Delegate_Imp310(this);
                }
                // Likewise returns the constructor's single controller description.
                return this.m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// Passes the text straight to the controller without touching the announcement state flag.
        /// </summary>
        public void SetAnnouceMentTextInfo(string msg, float time) {
            DelegateBridge _c__Hotfix_SetAnnouceMentTextInfo = __Hotfix_SetAnnouceMentTextInfo;
            if (_c__Hotfix_SetAnnouceMentTextInfo != null) {
                _c__Hotfix_SetAnnouceMentTextInfo.__Gen_Delegate_Imp15(this, msg, time);
                return;
            }
            // Unlike SetAnnouncementTextInfo there is no Running check, and m_mainCtrl must
            // already be set.
            this.m_mainCtrl.SetAnnouncementTextInfo(msg, time);
        }

        /// <summary>
        /// Maps each function type to its unlock effect. The personal list is used in normal mode
        /// and the guild list in guild mode. Enable actions are left null.
        /// </summary>
        protected void InitFunctionOpenStateDisplayInfos() {
            DelegateBridge _c__Hotfix_InitFunctionOpenStateDisplayInfos = __Hotfix_InitFunctionOpenStateDisplayInfos;
            if (_c__Hotfix_InitFunctionOpenStateDisplayInfos != null) {
                _c__Hotfix_InitFunctionOpenStateDisplayInfos.__Gen_Delegate_Imp1(this);
                return;
            }
            // Eight personal entries follow, then four guild ones. Each unlock action takes a
            // callback to run when its effect ends.
            this.m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo(){m_funcType = SystemFuncType.SystemFuncType_Crack, m_enableAction = null, m_unLockAction = new Action<Action>(this.UnlockCrackPanel)});
            this.m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo(){m_funcType = SystemFuncType.SystemFuncType_CrewManager, m_enableAction = null, m_unLockAction = new Action<Action>(this.UnlockCrewDormitoryPanel)});
            this.m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo(){m_funcType = SystemFuncType.SystemFuncType_Produce, m_enableAction = null, m_unLockAction = new Action<Action>(this.UnlockProducePanel)});
            this.m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo(){m_funcType = SystemFuncType.SystemFuncType_Tech, m_enableAction = null, m_unLockAction = new Action<Action>(this.UnlockTechPanel)});
            this.m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo(){m_funcType = SystemFuncType.SystemFuncType_ShipHangar, m_enableAction = null, m_unLockAction = new Action<Action>(this.UnlockShipHangarPanel)});
            this.m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo(){m_funcType = SystemFuncType.SystemFuncType_ItemStore, m_enableAction = null, m_unLockAction = new Action<Action>(this.UnlockItemStorePanel)});
            this.m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo(){m_funcType = SystemFuncType.SystemFuncType_DelegateMisson, m_enableAction = null, m_unLockAction = new Action<Action>(this.UnlockDelegateMissonPanel)});
            this.m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo(){m_funcType = SystemFuncType.SystemFuncType_Development, m_enableAction = null, m_unLockAction = new Action<Action>(this.UnlockDevelopmentPanel)});
            // The guild list covers strategy, galaxy, produce and flagship management; store,
            // armament order and war damage have no unlock entry.
            this.m_functionOpenStateDisplayInfosForGuild.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo(){m_funcType = SystemFuncType.SystemFuncType_GuildStrategy, m_enableAction = null, m_unLockAction = new Action<Action>(this.UnlockGuildStrategyMissonPanel)});
            this.m_functionOpenStateDisplayInfosForGuild.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo(){m_funcType = SystemFuncType.SystemFuncType_GuildGalaxy, m_enableAction = null, m_unLockAction = new Action<Action>(this.UnlockGuildGalaxyMissonPanel)});
            this.m_functionOpenStateDisplayInfosForGuild.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo(){m_funcType = SystemFuncType.SystemFuncType_GuildProduce, m_enableAction = null, m_unLockAction = new Action<Action>(this.UnlockGuildProduceMissonPanel)});
            this.m_functionOpenStateDisplayInfosForGuild.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo(){m_funcType = SystemFuncType.SystemFuncType_GuildFlagshipManagement, m_enableAction = null, m_unLockAction = new Action<Action>(this.UnlockGuildFlagshipManagementMissonPanel)});
        }

        protected void EnableCrackPanel(bool enable) {
            DelegateBridge _c__Hotfix_EnableCrackPanel = __Hotfix_EnableCrackPanel;
            if (_c__Hotfix_EnableCrackPanel != null) {
                _c__Hotfix_EnableCrackPanel.__Gen_Delegate_Imp18(this, enable);
                return;
            }
            // The flag goes straight to the controller with no other work.
            this.m_mainCtrl.EnableCrackPanel(enable);
        }

        /// <summary>
        /// Each unlock method fills the panel's figures first so the effect reveals current
        /// numbers, then calls onEnd when the effect finishes, whatever its result.
        /// </summary>
        protected void UnlockCrackPanel(Action onEnd) {
            DelegateBridge _c__Hotfix_UnlockCrackPanel = __Hotfix_UnlockCrackPanel;
            if (_c__Hotfix_UnlockCrackPanel != null) {
                _c__Hotfix_UnlockCrackPanel.__Gen_Delegate_Imp5(this, onEnd);
                return;
            }
            // The crack figures are taken from the crack block itself, as in OnTick.
            this.m_mainCtrl.UpdateCrackPanelInfo(this.PlayerCtx.GetLBCrack());
            UIProcess process = this.m_mainCtrl.CreateCrackPanelUnlockUIProcess();
            base.PlayUIProcess(process, true, delegate(UIProcess uiProcess, bool res) {
                if (onEnd != null) {
                    onEnd();
                }
            }, false);
        }

        protected void EnableCrewDormitoryPanel(bool enable) {
            DelegateBridge _c__Hotfix_EnableCrewDormitoryPanel = __Hotfix_EnableCrewDormitoryPanel;
            if (_c__Hotfix_EnableCrewDormitoryPanel != null) {
                _c__Hotfix_EnableCrewDormitoryPanel.__Gen_Delegate_Imp18(this, enable);
                return;
            }
            this.m_mainCtrl.EnableCrewDormitoryPanel(enable);
        }

        protected void UnlockCrewDormitoryPanel(Action onEnd) {
            DelegateBridge _c__Hotfix_UnlockCrewDormitoryPanel = __Hotfix_UnlockCrewDormitoryPanel;
            if (_c__Hotfix_UnlockCrewDormitoryPanel != null) {
                _c__Hotfix_UnlockCrewDormitoryPanel.__Gen_Delegate_Imp5(this, onEnd);
                return;
            }
            // Repair count is passed as 0 here; UpdateViewFuncPanelState supplies the real count
            // on the next redraw.
            this.m_mainCtrl.UpdateCrewDormitoryPanel(this.PlayerCtx.GetLBHiredCaptainManagement().GetCaptainList().Count, 100, 0);
            UIProcess process = this.m_mainCtrl.CreateCrewDormitoryPanelUnlockUIProcess();
            base.PlayUIProcess(process, true, delegate(UIProcess uiProcess, bool res) {
                if (onEnd != null) {
                    onEnd();
                }
            }, false);
        }

        protected void EnableProducePanel(bool enable) {
            DelegateBridge _c__Hotfix_EnableProducePanel = __Hotfix_EnableProducePanel;
            if (_c__Hotfix_EnableProducePanel != null) {
                _c__Hotfix_EnableProducePanel.__Gen_Delegate_Imp18(this, enable);
                return;
            }
            this.m_mainCtrl.EnableProducePanel(enable);
        }

        protected void UnlockProducePanel(Action onEnd) {
            DelegateBridge _c__Hotfix_UnlockProducePanel = __Hotfix_UnlockProducePanel;
            if (_c__Hotfix_UnlockProducePanel != null) {
                _c__Hotfix_UnlockProducePanel.__Gen_Delegate_Imp5(this, onEnd);
                return;
            }
            // Same list source as UpdateViewFuncPanelState.
            this.m_mainCtrl.UpdateProducePanelInfo(this.PlayerCtx.GetLBProduce().GetProductionLineList());
            UIProcess process = this.m_mainCtrl.CreateProducePanelUnlockUIProcess();
            base.PlayUIProcess(process, true, delegate(UIProcess uiProcess, bool res) {
                if (onEnd != null) {
                    onEnd();
                }
            }, false);
        }

        protected void EnableTechPanel(bool enable) {
            DelegateBridge _c__Hotfix_EnableTechPanel = __Hotfix_EnableTechPanel;
            if (_c__Hotfix_EnableTechPanel != null) {
                _c__Hotfix_EnableTechPanel.__Gen_Delegate_Imp18(this, enable);
                return;
            }
            this.m_mainCtrl.EnableTechPanel(enable);
        }

        protected void UnlockTechPanel(Action onEnd) {
            DelegateBridge _c__Hotfix_UnlockTechPanel = __Hotfix_UnlockTechPanel;
            if (_c__Hotfix_UnlockTechPanel != null) {
                _c__Hotfix_UnlockTechPanel.__Gen_Delegate_Imp5(this, onEnd);
                return;
            }
            // Same tech source as OnTick.
            List<TechUpgradeInfo> techUpgradeList = this.PlayerCtx.GetLBTech().GetTechUpgradeList();
            this.m_mainCtrl.UpdateTechPanelInfo(techUpgradeList);
            UIProcess process = this.m_mainCtrl.CreateTechPanelUnlockUIProcess();
            base.PlayUIProcess(process, true, delegate(UIProcess uiProcess, bool res) {
                if (onEnd != null) {
                    onEnd();
                }
            }, false);
        }

        protected void EnableShipHangarPanel(bool enable) {
            DelegateBridge _c__Hotfix_EnableShipHangarPanel = __Hotfix_EnableShipHangarPanel;
            if (_c__Hotfix_EnableShipHangarPanel != null) {
                _c__Hotfix_EnableShipHangarPanel.__Gen_Delegate_Imp18(this, enable);
                return;
            }
            this.m_mainCtrl.EnableShipHangarPanel(enable);
        }

        protected void UnlockShipHangarPanel(Action onEnd) {
            DelegateBridge _c__Hotfix_UnlockShipHangarPanel = __Hotfix_UnlockShipHangarPanel;
            if (_c__Hotfix_UnlockShipHangarPanel != null) {
                _c__Hotfix_UnlockShipHangarPanel.__Gen_Delegate_Imp5(this, onEnd);
                return;
            }
            LogicBlockShipHangarsBase lbshipHangars = this.PlayerCtx.GetLBShipHangars();
            // Unlike UpdateViewFuncPanelState, the unlock always shows real hangar figures, even
            // away from the mothership.
            this.m_mainCtrl.UpdateShipHangarPanelInfo(lbshipHangars.GetSlotCountUsed(), lbshipHangars.GetHangerUnlockCount());
            UIProcess process = this.m_mainCtrl.CreateShipHangarPanelUnlockUIProcess();
            base.PlayUIProcess(process, true, delegate(UIProcess uiProcess, bool res) {
                if (onEnd != null) {
                    onEnd();
                }
            }, false);
        }

        protected void EnableItemStorePanel(bool enable) {
            DelegateBridge _c__Hotfix_EnableItemStorePanel = __Hotfix_EnableItemStorePanel;
            if (_c__Hotfix_EnableItemStorePanel != null) {
                _c__Hotfix_EnableItemStorePanel.__Gen_Delegate_Imp18(this, enable);
                return;
            }
            this.m_mainCtrl.EnableItemStorePanel(enable);
        }

        protected void UnlockItemStorePanel(Action onEnd) {
            DelegateBridge _c__Hotfix_UnlockItemStorePanel = __Hotfix_UnlockItemStorePanel;
            if (_c__Hotfix_UnlockItemStorePanel != null) {
                _c__Hotfix_UnlockItemStorePanel.__Gen_Delegate_Imp5(this, onEnd);
                return;
            }
            LogicBlockItemStoreBase lbitemStore = this.PlayerCtx.GetLBItemStore();
            // The same figures that UpdateViewFuncPanelState passes.
            this.m_mainCtrl.UpdateItemStorePanelInfo(lbitemStore.GetStoreSpaceUsed(), lbitemStore.GetStoreSpaceMax());
            UIProcess process = this.m_mainCtrl.CreateItemStoreUnlockUIProcess();
            base.PlayUIProcess(process, true, delegate(UIProcess uiProcess, bool res) {
                if (onEnd != null) {
                    onEnd();
                }
            }, false);
        }

        protected void EnableDelegateMissonPanel(bool enable) {
            DelegateBridge _c__Hotfix_EnableDelegateMissonPanel = __Hotfix_EnableDelegateMissonPanel;
            if (_c__Hotfix_EnableDelegateMissonPanel != null) {
                _c__Hotfix_EnableDelegateMissonPanel.__Gen_Delegate_Imp18(this, enable);
                return;
            }
            this.m_mainCtrl.EnableDelegateMissionPanel(enable);
        }

        /// <summary>
        /// The delegate mission, development and guild unlock effects play without refreshing
        /// figures first.
        /// </summary>
        protected void UnlockDelegateMissonPanel(Action onEnd) {
            DelegateBridge _c__Hotfix_UnlockDelegateMissonPanel = __Hotfix_UnlockDelegateMissonPanel;
            if (_c__Hotfix_UnlockDelegateMissonPanel != null) {
                _c__Hotfix_UnlockDelegateMissonPanel.__Gen_Delegate_Imp5(this, onEnd);
                return;
            }
            UIProcess process = this.m_mainCtrl.CreateDelegateMissionUnlockUIProcess();
            base.PlayUIProcess(process, true, delegate(UIProcess uiProcess, bool res) {
                if (onEnd != null) {
                    onEnd();
                }
            }, false);
        }

        protected void EnableDevelopmentPanel(bool enable) {
            DelegateBridge _c__Hotfix_EnableDevelopmentPanel = __Hotfix_EnableDevelopmentPanel;
            if (_c__Hotfix_EnableDevelopmentPanel != null) {
                _c__Hotfix_EnableDevelopmentPanel.__Gen_Delegate_Imp18(this, enable);
                return;
            }
            this.m_mainCtrl.EnableDevelopmentPanel(enable);
        }

        protected void UnlockDevelopmentPanel(Action onEnd) {
            DelegateBridge _c__Hotfix_UnlockDevelopmentPanel = __Hotfix_UnlockDevelopmentPanel;
            if (_c__Hotfix_UnlockDevelopmentPanel != null) {
                _c__Hotfix_UnlockDevelopmentPanel.__Gen_Delegate_Imp5(this, onEnd);
                return;
            }
            UIProcess process = this.m_mainCtrl.CreateDevelopmentPanelUnlockUIProcess();
            base.PlayUIProcess(process, true, delegate(UIProcess uiProcess, bool res) {
                if (onEnd != null) {
                    onEnd();
                }
            }, false);
        }

        protected void UnlockGuildStrategyMissonPanel(Action onEnd) {
            DelegateBridge _c__Hotfix_UnlockGuildStrategyMissonPanel = __Hotfix_UnlockGuildStrategyMissonPanel;
            if (_c__Hotfix_UnlockGuildStrategyMissonPanel != null) {
                _c__Hotfix_UnlockGuildStrategyMissonPanel.__Gen_Delegate_Imp5(this, onEnd);
                return;
            }
            // Strategy gets an unlock effect even though its button only shows a not-open tip.
            UIProcess process = this.m_mainCtrl.CreateGuildStrategyMissionUnlockUIProcess();
            base.PlayUIProcess(process, true, delegate(UIProcess uiProcess, bool res) {
                if (onEnd != null) {
                    onEnd();
                }
            }, false);
        }

        protected void UnlockGuildGalaxyMissonPanel(Action onEnd) {
            DelegateBridge _c__Hotfix_UnlockGuildGalaxyMissonPanel = __Hotfix_UnlockGuildGalaxyMissonPanel;
            if (_c__Hotfix_UnlockGuildGalaxyMissonPanel != null) {
                _c__Hotfix_UnlockGuildGalaxyMissonPanel.__Gen_Delegate_Imp5(this, onEnd);
                return;
            }
            UIProcess process = this.m_mainCtrl.CreateGuildGalaxyMissionUnlockUIProcess();
            base.PlayUIProcess(process, true, delegate(UIProcess uiProcess, bool res) {
                if (onEnd != null) {
                    onEnd();
                }
            }, false);
        }

        protected void UnlockGuildProduceMissonPanel(Action onEnd) {
            DelegateBridge _c__Hotfix_UnlockGuildProduceMissonPanel = __Hotfix_UnlockGuildProduceMissonPanel;
            if (_c__Hotfix_UnlockGuildProduceMissonPanel != null) {
                _c__Hotfix_UnlockGuildProduceMissonPanel.__Gen_Delegate_Imp5(this, onEnd);
                return;
            }
            UIProcess process = this.m_mainCtrl.CreateGuildProduceMissionUnlockUIProcess();
            base.PlayUIProcess(process, true, delegate(UIProcess uiProcess, bool res) {
                if (onEnd != null) {
                    onEnd();
                }
            }, false);
        }

        protected void UnlockGuildFlagshipManagementMissonPanel(Action onEnd) {
            DelegateBridge _c__Hotfix_UnlockGuildFlagshipManagementMissonPanel = __Hotfix_UnlockGuildFlagshipManagementMissonPanel;
            if (_c__Hotfix_UnlockGuildFlagshipManagementMissonPanel != null) {
                _c__Hotfix_UnlockGuildFlagshipManagementMissonPanel.__Gen_Delegate_Imp5(this, onEnd);
                return;
            }
            UIProcess process = this.m_mainCtrl.CreateGuildFlagshipManagementMissionUnlockUIProcess();
            base.PlayUIProcess(process, true, delegate(UIProcess uiProcess, bool res) {
                if (onEnd != null) {
                    onEnd();
                }
            }, false);
        }

        /// <summary>
        /// Used by the tutorial to press the development button; the UI input check still applies,
        /// and onEnd always gets true even if no event was raised.
        /// </summary>
        public void OnDevelopmentButtonClick_UserGuide(Action<bool> onEnd) {
            DelegateBridge _c__Hotfix_OnDevelopmentButtonClick_UserGuide = __Hotfix_OnDevelopmentButtonClick_UserGuide;
            if (_c__Hotfix_OnDevelopmentButtonClick_UserGuide != null) {
                _c__Hotfix_OnDevelopmentButtonClick_UserGuide.__Gen_Delegate_Imp5(this, onEnd);
                return;
            }
            // A null controller is passed, and OnDevelopmentButtonClick does not read its
            // argument.
            this.OnDevelopmentButtonClick(null);
            if (onEnd != null) {
                onEnd(true);
            }
        }

        /// <summary>
        /// Same path is used for the layer and for CollectResPathForReserve.
        /// </summary>
        protected static string MotherShipUIPrefabAssetPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/MotherShipUIVersionBusinessPrefab.prefab";

        /// <summary>
        /// Must match the literal key read and written in UpdateDataCache and
        /// ShowMotherShipPanelInternal.
        /// </summary>
        public static string ParamKey_IsImmediate = "IsImmediate";

        /// <summary>
        /// The same literal as the intent name in StartMotherShipUITask and the lookups in the show
        /// and hide methods.
        /// </summary>
        public const string TaskName = "MotherShipUITask";

        /// <summary>
        /// UpdateDataCache and ShowMotherShipPanelInternal write the same literal rather than this
        /// constant, so the two must stay equal.
        /// </summary>
        private const string IsGuildModeIntentParam = "IsGuildModeIntentParam";

        /// <summary>
        /// True while an announcement is on screen. It is set from each pulled message and cleared
        /// on end, stop and pause.
        /// </summary>
        private bool m_isInAnnouncement;

        /// <summary>
        /// Backing field of EventOnAnnouncementButtonClick, invoked by OnAnnouncementButtonClick.
        /// </summary>
        private Action AnnouncementButtonClickEvent;

        /// <summary>
        /// Deadline for OnTick's next refresh, in game timer time.
        /// </summary>
        private DateTime m_nextTickTime;

        /// <summary>
        /// Set in OnStart and used for pulls, clears and the add subscription.
        /// </summary>
        private SystemAnnouncementUITask m_announcementUITask;

        /// <summary>
        /// The mode from the latest UpdateDataCache; it also picks the hide effect and the unlock
        /// list.
        /// </summary>
        private bool m_isGuildMode;

        /// <summary>
        /// The slot count from the latest successful flagship hangar reply, or 0 before any.
        /// </summary>
        private int m_flagShipHangarSlotCount;

        /// <summary>
        /// Defaults to the zero vector until SetPosition runs; UpdateView reapplies it on each
        /// redraw.
        /// </summary>
        protected Vector3 m_cachedPosition;

        /// <summary>
        /// Set in InitAllUIControllers. It is null before that, and stays null if the first
        /// controller is not a MotherShipUIController.
        /// </summary>
        private MotherShipUIController m_mainCtrl;

        /// <summary>
        /// Backing delegates of the public events. Each click handler invokes one directly, and the
        /// accessors update them with CompareExchange.
        /// </summary>
        private Action TechButtonClickEvent;

        private Action CrewDormitoryButtonClickEvent;

        private Action ItemStoreButtonClickEvent;

        private Action HangarButtonClickEvent;

        private Action BuildingButtonClickEvent;

        private Action CrackButtonClickEvent;

        private Action DevelopmentButtonClickEvent;

        private Action<ulong> DelegateMissionButtonClickEvent;

        private Action CloseButtonClickEvent;

        private Action GuildStoreButtonClickEvent;

        private Action GuildPurchaseButtonClickEvent;

        private Action StarMapForGuildButtonClickEvent;

        private Action ProduceForGuildButtonClickEvent;

        private Action GuildWarDamageButtonClickEvent;

        private Action GuildFlagShipManagementButtonClickEvent;

        private Action GuildFlagShipOptLogButtonClickEvent;

        private Action DelegateMissionPanelClickEvent;

        private Action DelegateMissonRecordButtonClickEvent;

        /// <summary>
        /// Built in the constructor and returned by LayerDescArray.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray;

        /// <summary>
        /// Built in the constructor and returned by UICtrlDescArray.
        /// </summary>
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;

        /// <summary>
        /// Rewritten on every UpdateView. It is true only for the init pipeline, where it makes
        /// PostUpdateView pause.
        /// </summary>
        private bool m_isPauseOnPostUpdateView;

        /// <summary>
        /// Personal unlock entries, played in non-guild mode.
        /// </summary>
        protected List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo> m_functionOpenStateDisplayInfos;

        /// <summary>
        /// Guild unlock entries, played in guild mode.
        /// </summary>
        protected List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo> m_functionOpenStateDisplayInfosForGuild;

        /// <summary>
        /// One static bridge field per method or accessor; while a field is null, its member runs
        /// its own body.
        /// </summary>
        private static DelegateBridge _c__Hotfix_ctor;
        private static DelegateBridge __Hotfix_StartMotherShipUITask;
        private static DelegateBridge __Hotfix_ShowMotherShipPanel;
        private static DelegateBridge __Hotfix_HideMotherShipPanel;
        private static DelegateBridge __Hotfix_CollectResPathForReserve;
        private static DelegateBridge __Hotfix_InitlizeBeforeManagerStartIt;
        private static DelegateBridge __Hotfix_OnStart;
        private static DelegateBridge __Hotfix_OnPause;
        private static DelegateBridge __Hotfix_OnResume;
        private static DelegateBridge __Hotfix_OnStop;
        private static DelegateBridge __Hotfix_InitAllUIControllers;
        private static DelegateBridge __Hotfix_IsNeedUpdateDataCache;
        private static DelegateBridge __Hotfix_UpdateDataCache;
        private static DelegateBridge __Hotfix_IsNeedLoadDynamicRes;
        private static DelegateBridge __Hotfix_CollectAllDynamicResForLoad;
        private static DelegateBridge __Hotfix_InitLayerStateOnLoadAllResCompleted;
        private static DelegateBridge __Hotfix_UpdateView;
        private static DelegateBridge __Hotfix_UpdateViewFuncPanelState;
        private static DelegateBridge __Hotfix_OnTick;
        private static DelegateBridge __Hotfix_PostUpdateViewBeforeClearContext;
        private static DelegateBridge __Hotfix_PostUpdateView;
        private static DelegateBridge __Hotfix_OnDelegateMissionStateUpdate;
        private static DelegateBridge __Hotfix_OnDelegateMissionBalanced;
        private static DelegateBridge __Hotfix_OnBaseRedeployInCurrSpaceStationNtf;
        private static DelegateBridge __Hotfix_OnCloseButtonClick;
        private static DelegateBridge __Hotfix_OnTechPanelButtonClick;
        private static DelegateBridge __Hotfix_OnCrewDormitoryPanelButtonClick;
        private static DelegateBridge __Hotfix_OnItemStoreButtonClick;
        private static DelegateBridge __Hotfix_OnHangarPanelButtonClick;
        private static DelegateBridge __Hotfix_OnBuildingButtonClick;
        private static DelegateBridge __Hotfix_OnCrackPanelButtonClick;
        private static DelegateBridge __Hotfix_OnDelegateMissionFleetItemClick;
        private static DelegateBridge __Hotfix_OnDelegateMissionPanelClick;
        private static DelegateBridge __Hotfix_OnDelegateMissonRecordButtonClick;
        private static DelegateBridge __Hotfix_OnDevelopmentButtonClick;
        private static DelegateBridge __Hotfix_OnGuildStrategyButtonClick;
        private static DelegateBridge __Hotfix_OnStarMapForGuildButtonClick;
        private static DelegateBridge __Hotfix_OnGuildProduceButtonClick;
        private static DelegateBridge __Hotfix_OnGuildFlagshipManagementButtonClick;
        private static DelegateBridge __Hotfix_OnGuildFlagShipOptLogButtonClick;
        private static DelegateBridge __Hotfix_OnGuildModeStoreButtonClick;
        private static DelegateBridge __Hotfix_OnGuildArmamentOrderButtonClick;
        private static DelegateBridge __Hotfix_OnGuildWarDamageReportButtonClick;
        private static DelegateBridge __Hotfix_OnTechPanelOfflineButtonClick;
        private static DelegateBridge __Hotfix_OnItemStorePanelOfflineButtonClick;
        private static DelegateBridge __Hotfix_OnCrackPanelOfflineButtonClick;
        private static DelegateBridge __Hotfix_OnCrewManagerPanelOfflineButtonClick;
        private static DelegateBridge __Hotfix_OnProducePanelOfflineButtonClick;
        private static DelegateBridge __Hotfix_OnShipHangarPanelOfflineButtonClick;
        private static DelegateBridge __Hotfix_OnDelegateMissonPanelOfflineButtonClick;
        private static DelegateBridge __Hotfix_OnGuildFlagshipOfflineButtonClick;
        private static DelegateBridge __Hotfix_OnDevelopmentOffLineButtonClick;
        private static DelegateBridge __Hotfix_ShowMotherShipPanelInternal;
        private static DelegateBridge __Hotfix_HideMotherShipPanelInternal;
        private static DelegateBridge __Hotfix_SetPosition;
        private static DelegateBridge __Hotfix_BringLayerToTop;
        private static DelegateBridge __Hotfix_GetGuildProductionData;
        private static DelegateBridge __Hotfix_UpdateDataCache_ProduceLineSort;
        private static DelegateBridge __Hotfix_UpdateGuildBuildingList;
        private static DelegateBridge __Hotfix_LineStartTimeCompare;
        private static DelegateBridge __Hotfix_UpdateGuildModePanels;
        private static DelegateBridge __Hotfix_IsStayWithMotherShip;
        private static DelegateBridge __Hotfix_CreateMotherShipUserGuideUIAction;
        private static DelegateBridge __Hotfix_IsPipelineStateMaskNeedUpdate;
        private static DelegateBridge __Hotfix_EnablePipelineStateMask;
        private static DelegateBridge __Hotfix_SetAnnouncementTextInfo;
        private static DelegateBridge __Hotfix_StopAnnouncementTextInfo;
        private static DelegateBridge __Hotfix_OnAnnouncementEnd;
        private static DelegateBridge __Hotfix_OnAnnouncementAdd;
        private static DelegateBridge __Hotfix_OnAnnouncementButtonClick;
        private static DelegateBridge __Hotfix_add_EventOnAnnouncementButtonClick;
        private static DelegateBridge __Hotfix_remove_EventOnAnnouncementButtonClick;
        private static DelegateBridge __Hotfix_get_LbProduce;
        private static DelegateBridge __Hotfix_get_PlayerCtx;
        private static DelegateBridge __Hotfix_add_EventOnTechButtonClick;
        private static DelegateBridge __Hotfix_remove_EventOnTechButtonClick;
        private static DelegateBridge __Hotfix_add_EventOnCrewDormitoryButtonClick;
        private static DelegateBridge __Hotfix_remove_EventOnCrewDormitoryButtonClick;
        private static DelegateBridge __Hotfix_add_EventOnItemStoreButtonClick;
        private static DelegateBridge __Hotfix_remove_EventOnItemStoreButtonClick;
        private static DelegateBridge __Hotfix_add_EventOnHangarButtonClick;
        private static DelegateBridge __Hotfix_remove_EventOnHangarButtonClick;
        private static DelegateBridge __Hotfix_add_EventOnBuildingButtonClick;
        private static DelegateBridge __Hotfix_remove_EventOnBuildingButtonClick;
        private static DelegateBridge __Hotfix_add_EventOnCrackButtonClick;
        private static DelegateBridge __Hotfix_remove_EventOnCrackButtonClick;
        private static DelegateBridge __Hotfix_add_EventOnDevelopmentButtonClick;
        private static DelegateBridge __Hotfix_remove_EventOnDevelopmentButtonClick;
        private static DelegateBridge __Hotfix_add_EventOnDelegateMissionFleetItemClick;
        private static DelegateBridge __Hotfix_remove_EventOnDelegateMissionFleetItemClick;
        private static DelegateBridge __Hotfix_add_EventOnCloseButtonClick;
        private static DelegateBridge __Hotfix_remove_EventOnCloseButtonClick;
        private static DelegateBridge __Hotfix_add_EventOnGuildStoreButtonClick;
        private static DelegateBridge __Hotfix_remove_EventOnGuildStoreButtonClick;
        private static DelegateBridge __Hotfix_add_EventOnGuildPurchaseButtonClick;
        private static DelegateBridge __Hotfix_remove_EventOnGuildPurchaseButtonClick;
        private static DelegateBridge __Hotfix_add_EventOnStarMapForGuildButtonClick;
        private static DelegateBridge __Hotfix_remove_EventOnStarMapForGuildButtonClick;
        private static DelegateBridge __Hotfix_add_EventOnProduceForGuildButtonClick;
        private static DelegateBridge __Hotfix_remove_EventOnProduceForGuildButtonClick;
        private static DelegateBridge __Hotfix_add_EventOnGuildWarDamageButotnClick;
        private static DelegateBridge __Hotfix_remove_EventOnGuildWarDamageButotnClick;
        private static DelegateBridge __Hotfix_add_EventOnGuildFlagShipManagementButtonClick;
        private static DelegateBridge __Hotfix_remove_EventOnGuildFlagShipManagementButtonClick;
        private static DelegateBridge __Hotfix_add_EventOnGuildFlagShipOptLogButtonClick;
        private static DelegateBridge __Hotfix_remove_EventOnGuildFlagShipOptLogButtonClick;
        private static DelegateBridge __Hotfix_add_EventOnDelegateMissionPanelClick;
        private static DelegateBridge __Hotfix_remove_EventOnDelegateMissionPanelClick;
        private static DelegateBridge __Hotfix_add_EventOnDelegateMissonRecordButtonClick;
        private static DelegateBridge __Hotfix_remove_EventOnDelegateMissonRecordButtonClick;
        private static DelegateBridge __Hotfix_get_LayerDescArray;
        private static DelegateBridge __Hotfix_get_UICtrlDescArray;
        private static DelegateBridge __Hotfix_SetAnnouceMentTextInfo;
        private static DelegateBridge __Hotfix_InitFunctionOpenStateDisplayInfos;
        private static DelegateBridge __Hotfix_EnableCrackPanel;
        private static DelegateBridge __Hotfix_UnlockCrackPanel;
        private static DelegateBridge __Hotfix_EnableCrewDormitoryPanel;
        private static DelegateBridge __Hotfix_UnlockCrewDormitoryPanel;
        private static DelegateBridge __Hotfix_EnableProducePanel;
        private static DelegateBridge __Hotfix_UnlockProducePanel;
        private static DelegateBridge __Hotfix_EnableTechPanel;
        private static DelegateBridge __Hotfix_UnlockTechPanel;
        private static DelegateBridge __Hotfix_EnableShipHangarPanel;
        private static DelegateBridge __Hotfix_UnlockShipHangarPanel;
        private static DelegateBridge __Hotfix_EnableItemStorePanel;
        private static DelegateBridge __Hotfix_UnlockItemStorePanel;
        private static DelegateBridge __Hotfix_EnableDelegateMissonPanel;
        private static DelegateBridge __Hotfix_UnlockDelegateMissonPanel;
        private static DelegateBridge __Hotfix_EnableDevelopmentPanel;
        private static DelegateBridge __Hotfix_UnlockDevelopmentPanel;
        private static DelegateBridge __Hotfix_UnlockGuildStrategyMissonPanel;
        private static DelegateBridge __Hotfix_UnlockGuildGalaxyMissonPanel;
        private static DelegateBridge __Hotfix_UnlockGuildProduceMissonPanel;
        private static DelegateBridge __Hotfix_UnlockGuildFlagshipManagementMissonPanel;
        private static DelegateBridge __Hotfix_OnDevelopmentButtonClick_UserGuide;

        /// <summary>
        /// Values are used as bit indexes in the pipeline update mask.
        /// </summary>
        protected enum PipeLineStateMaskType {
            /// <summary>
            /// The only member, with value 0, used as the mask index for an immediate show.
            /// </summary>
            IsImmediate
        }
    }
}

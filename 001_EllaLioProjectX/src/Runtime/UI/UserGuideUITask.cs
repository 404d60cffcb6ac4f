/*
 * Runs one user-guide step as a UI task in two modes. Prepare reads the step and group config for
 * a step id and keeps the guide panel hidden. ExecuteStep receives the step info and an end
 * callback, loads each page's NPC icon and dialog audio, shows the panel and, when the step names
 * a custom prefab, loads and pushes a second layer. A step ends through an operation-area click, a
 * drag past the configured distance, a custom-layer button or a timed auto-stop checked every
 * tick. The end path saves progress on the client user-guide logic block, sends the completion
 * notice and analytics ids, then calls the caller's end action and raises EventOnGroupEnd on a
 * group's last step.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime.SDK;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ToolUtil;
using UnityEngine;
using UnityEngine.EventSystems;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ZendaNex.Runtime.Scene;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class UserGuideUITask : UserGuideUITaskBase
    {
        /// <summary>
        /// The order of both descriptor arrays matters: slot 0 is the main guide layer and
        /// controller and slot 1 the custom layer and controller, and later code reaches them by
        /// those indexes in m_layerArray and m_uiCtrlArray.
        /// </summary>
        public UserGuideUITask(string name) : base(name)
        {
            m_dragBeginStartPosition = Vector2.zero;
            // DateTime.MinValue is the marker for no pending auto-stop; TickForAutoStop skips the
            // check while it holds this value.
            m_autoStopOutTime = System.DateTime.MinValue;
            m_layerDescArray = new UITaskBase.LayerDesc[]
            {
                new UITaskBase.LayerDesc
                {
                    // The custom layer has an empty resource path here;
                    // CollectAllStaticResDescForLoad fills it in for each step from the step's
                    // configured asset path.
                    m_layerName = "UserGuideLayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Other_ABS/UserGuideUIPrefab.prefab",
                    m_isUILayer = true
                },
                new UITaskBase.LayerDesc
                {
                    m_layerName = "UserGuideCustomLayer",
                    m_layerResPath = string.Empty,
                    m_isUILayer = true,
                    m_isLazyLoad = true
                }
            };
            m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
            {
                new UITaskBase.UIControllerDesc
                {
                    m_attachLayerName = "UserGuideLayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.UserGuideUIController"),
                    m_ctrlName = "UserGuideUIController"
                },
                new UITaskBase.UIControllerDesc
                {
                    m_attachLayerName = "UserGuideCustomLayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CustomUserGuideUIController"),
                    m_ctrlName = "CustomUserGuideUIController"
                }
            };
            // Created empty here.
            m_userGuideStepFuncDict = new Dictionary<string, UserGuideStepFuncInfo>();
        }

        /// <summary>
        /// Static, so handlers receive the group end of whichever task instance finished the step;
        /// OnStepEndInternal raises it only when the ended step was the last one in its group.
        /// </summary>
        public static event Action EventOnGroupEnd;

        /// <summary>
        /// Looked up again on every access through the game's player context; the as cast yields
        /// null if the logic block is of another type.
        /// </summary>
        protected LogicBlockUserGuideClient LbUserGuide =>
            ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBUserGuide() as LogicBlockUserGuideClient;

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            // Declares this task's two modes, Prepare and ExecuteStep, to the base task.
            this.RegisterModesDefine(UIMode_Prepare, new string[] { UIMode_ExecuteStep });
        }

        protected override bool InitDataFromUIIntent(UIIntent uiIntent)
        {
            // Any intent that is not a UIIntentCustom is rejected by returning false, since both
            // modes read their input from its typed parameters.
            UIIntentCustom custom = uiIntent as UIIntentCustom;
            if (custom == null)
            {
                return false;
            }
            switch (uiIntent.TargetMode)
            {
                case UIMode_ExecuteStep:
                    base.m_currStepInfo = custom.GetClassParam<UserGuideStepInfo>(ParamKey_UserGuideStepInfo);
                    base.m_onEndAction = custom.GetClassParam<Action<UITaskBase, UserGuideStepInfo>>(ParamKey_OnEndAction);
                    base.m_isNeedLoadDynamicRes = true;
                    base.m_currPageIndex = 0;
                    // The callback has already been copied into m_onEndAction, so clearing the
                    // parameter leaves the intent without a reference to it.
                    custom.SetParam(ParamKey_OnEndAction, null);
                    break;

                case UIMode_Prepare:
                    // The step id resolves to the step config, which gives the group id, which
                    // resolves to the group config, so a missing step config fails at the GroupId
                    // read.
                    CurrUserGuideStepId = custom.GetStructParam<int>(ParamKey_UserGuideStepId);
                    CurrUserGuideStepConfigInfo = ConfigDataLoader.GetConfigDataUserGuideStepInfo(CurrUserGuideStepId);
                    CurrUserGuideGroupId = CurrUserGuideStepConfigInfo.GroupId;
                    CurrUserGuideGroupConfigInfo = ConfigDataLoader.GetConfigDataUserGuideGroupInfo(CurrUserGuideGroupId);
                    // Prepare shows no pages, so no NPC icons or audio are loaded.
                    base.m_isNeedLoadDynamicRes = false;
                    break;
            }
            return true;
        }

        protected override void OnTick()
        {
            base.OnTick();
            if (this.m_mainCtrl != null)
            {
                // The main controller is ticked only once it has been resolved, which
                // GetUIController does lazily.
                this.m_mainCtrl.Tick();
            }
            this.TickForAutoStop();
        }

        protected void TickForAutoStop()
        {
            // Example: a step with m_autoStopTime 5 that starts at time T gets T plus 5 seconds;
            // the first tick at or after that time resets the marker before calling AutoStopStep,
            // so the stop fires once.
            if ((this.m_autoStopOutTime != System.DateTime.MinValue) && (this.m_autoStopOutTime <= Timer.m_currTime))
            {
                this.m_autoStopOutTime = System.DateTime.MinValue;
                this.AutoStopStep();
            }
        }

        protected override void OnPause()
        {
            if (this.m_mainCtrl != null)
            {
                // The main controller is reset before the base pause runs.
                this.m_mainCtrl.Reset();
            }
            base.OnPause();
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Returning false means the base task never refreshes a data cache for this task.
            return false;
        }

        protected override bool IsNeedLoadStaticRes()
        {
            // Static resources are also loaded when the current step asks for a custom layer,
            // because that layer's prefab path changes from step to step.
            return (base.IsNeedLoadStaticRes() || this.HasCustomLayer());
        }

        protected override List<UITaskBase.LayerDesc> CollectAllStaticResDescForLoad()
        {
            List<UITaskBase.LayerDesc> layerDescList = base.CollectAllStaticResDescForLoad();
            if (this.HasCustomLayer())
            {
                // Slot 1 is the custom layer descriptor. Example: a configured path "Intro.prefab"
                // becomes the UserGuideCustomLayer folder path followed by "Intro.prefab".
                UITaskBase.LayerDesc item = this.m_layerDescArray[1];
                item.m_layerResPath = this.GetCustomLayerResPath((base.m_currStepInfo as LogicUserGuideStepInfo).m_customLayerAssetPath);
                if (layerDescList == null)
                {
                    // The base may return null, so a list is created here before the custom layer
                    // is appended.
                    layerDescList = new List<UITaskBase.LayerDesc>();
                }
                layerDescList.Add(item);
            }
            return layerDescList;
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return base.m_isNeedLoadDynamicRes;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            // The main layer's priority is set before the base initialises layer states.
            base.MainLayer.SetLayerPriority(1);
            base.InitLayerStateOnLoadAllResCompleted();
            if (this.HasCustomLayer())
            {
                SceneLayerBase customLayerBase = base.m_layerArray[1];
                // The custom layer is pushed only if it is not already in the scene stack, so a
                // repeated load completion does not push it twice.
                if (customLayerBase.State != SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PushLayer(customLayerBase);
                }
            }
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (this.m_mainCtrl.m_npcChatUICtrl != null)
            {
                // When an NPC chat ends, OnNpcChatEnd moves the guide to the next page.
                this.m_mainCtrl.m_npcChatUICtrl.EventOnNPChatEnd += new Action(this.OnNpcChatEnd);
            }
            if (this.HasCustomLayer())
            {
                // Slot 1 of the controller array matches the CustomUserGuideUIController
                // descriptor declared in the constructor.
                this.m_customCtrl = base.m_uiCtrlArray[1] as CustomUserGuideUIController;
                this.m_customCtrl.EventOnCustomLayerButtonClick = new Action<UIControllerBase>(this.OnCustomLayerButtonClick);
                // Copies the layers named in the step's copy-path list onto the custom layer, then
                // applies horizontal margin adjustment to its root.
                this.m_customCtrl.CopyLayerByPathList((base.m_currStepInfo as LogicUserGuideStepInfo).m_customLayerCopyPathList);
                GraphicSettingHelper.MarginAdjustHorizontal(this.m_customCtrl.MarginAdjustRootTransform as RectTransform);
            }
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            // With no step info, as in Prepare mode, the result is an empty list and nothing
            // dynamic is loaded.
            if (base.m_currStepInfo != null)
            {
                // Each page adds its NPC icon path and dialog audio path when they are non-empty;
                // paths shared by several pages are not deduplicated.
                foreach (UserGuideStepInfo.IPageInfo info in base.m_currStepInfo.m_pageList)
                {
                    if (!string.IsNullOrEmpty(info.GetNPCIconPath()))
                    {
                        resPathList.Add(info.GetNPCIconPath());
                    }
                    if (!string.IsNullOrEmpty(info.GetDialogAudioPath()))
                    {
                        resPathList.Add(info.GetDialogAudioPath());
                    }
                }
            }
            return resPathList;
        }

        protected override void UpdateView()
        {
            switch (base.m_currMode)
            {
                case UIMode_ExecuteStep:
                {
                    UserGuideDebug("UserGuideUITask UpdateView mode: UIMode_ExecuteStep");
                    UserGuideUIController uIController = this.GetUIController() as UserGuideUIController;
                    uIController.ShowUserGuidePanel(true);
                    // Passes the step, the current page index, whether the operation area is
                    // enabled and the loaded dynamic resources, which CollectAllDynamicResForLoad
                    // gathered.
                    uIController.UpdateView(base.m_currStepInfo, base.m_currPageIndex, base.IsEnableOperationArea(), base.m_dynamicResCacheDict);
                    if (this.HasCustomLayer() && (this.m_customCtrl != null))
                    {
                        // Wraps the custom controller's main process in a parallel effect; the
                        // first argument is true here and false in OnCustomLayerButtonClick.
                        CommonUIStateEffectProcess effect = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[0]);
                        effect.AddChild(this.m_customCtrl.GetMainUIProcess(true, false, true));
                        this.PlayUIProcess(effect, true, null, false);
                    }
                    break;
                }
                case UIMode_Prepare:
                {
                    UserGuideDebug("UserGuideUITask UpdateView mode: UIMode_Prepare");
                    UserGuideUIController userGuideCtrl = this.GetUIController() as UserGuideUIController;
                    // Prepare keeps the panel hidden; the layer is loaded but shows nothing yet.
                    userGuideCtrl.ShowUserGuidePanel(false);
                    break;
                }
            }
        }

        protected override void ClearContextOnUpdateViewEnd()
        {
            base.ClearContextOnUpdateViewEnd();
            // Cleared after each view update so later refreshes do not reload dynamic resources
            // until ExecuteStep sets the flag again.
            base.m_isNeedLoadDynamicRes = false;
        }

        protected override void OnStepStart()
        {
            // Needs m_currStepInfo already set, which is why StartUserGuideTaskForExecute calls
            // InitDataFromUIIntent first.
            LbUserGuide.OnStepStart(m_currStepInfo.m_stepId);
            LogicUserGuideStepInfo info = base.m_currStepInfo as LogicUserGuideStepInfo;
            // A zero or negative auto-stop time leaves no timer armed.
            if (info.m_autoStopTime > 0f)
            {
                this.m_autoStopOutTime = Timer.m_currTime.AddSeconds(info.m_autoStopTime);
            }
        }

        protected override void OnStepEnd(bool isClickOperationArea)
        {
            UserGuideDebug(string.Format("UserGuideTask onStepEnd stepId: {0}",CurrUserGuideStepId));
            if (this.HasCustomLayer())
            {
                // The custom layer is freed and its slot nulled at each step end, so the next step
                // with a custom layer loads it again.
                SceneLayerBase customLayerBase = base.m_layerArray[1];
                SceneManager.Instance.FreeLayer(customLayerBase);
                base.m_layerArray[1] = null;
            }
            // A step that quits on a mask click takes the quit path when the operation area was
            // not the click target; every other end saves state first.
            if (!isClickOperationArea && base.m_currStepInfo.isQuitStepWhenClickMaskArea)
            {
                this.QuitCurrUserGuideStep(base.m_currStepInfo.m_targetTask);
            }
            else
            {
                // The ending step's info, end action and group-end flag are taken into locals
                // before ClearCurrUserGuideStepInfo runs, so the values passed on are those of the
                // step that ended, whatever the clear resets.
                SaveLogicStateOnStepEnd(CurrUserGuideStepId, false, false, delegate {
                    bool isGroupEnd = IsLastStepInGroup(CurrUserGuideStepId);
                    UserGuideStepInfo stepInfo = base.m_currStepInfo;
                    Action<UITaskBase, UserGuideStepInfo> onEnd = base.m_onEndAction;
                    this.ClearCurrUserGuideStepInfo(false);
                    OnStepEndInternal(stepInfo, onEnd, isGroupEnd);
                });
            }
        }

        /// <summary>
        /// Records a step's end on the client logic block, then sends the completion notice and
        /// analytics, and calls onEnd last.
        /// </summary>
        protected static void SaveLogicStateOnStepEnd(int stepId, bool isSkip, bool isSkipGroup, Action onEnd)
        {
            ProjectXPlayerContext playerContext = (ProjectXPlayerContext) GameManager.Instance.PlayerContext;
            LogicBlockUserGuideClient logicBlockUserGuideClient = playerContext.GetLBUserGuide() as LogicBlockUserGuideClient;
            IUserGuideStepInfo stepInfo = logicBlockUserGuideClient.GetStepInfo(stepId);
            bool isCurGroupEnd = false;
            if (isSkip)
            {
                logicBlockUserGuideClient.SkipStep(stepId);
                // On a skip the group counts as ended when the skipped step is a save point;
                // isSkipGroup also clears the current group.
                isCurGroupEnd = stepInfo.GetIsSavePoint();
                if (isSkipGroup)
                {
                    logicBlockUserGuideClient.ClearCurrGroup();
                }
            }
            else
            {
                // A normal end lets the logic block decide whether the group ended.
                logicBlockUserGuideClient.OnStepEnd(out isCurGroupEnd);
            }
            playerContext.SendUserGuideStepCompletedNtf(stepId);
            // Example: step 12 gives analytics id 0x186a0 + 12 = 100012; group 3 below gives
            // 0x2ee0 + 3 = 12003.
            int stepAnalyticsId = 0x186a0 + stepId;
            SDKHelper.SDKDebug($"{stepAnalyticsId}", string.Empty);
            if (isCurGroupEnd)
            {
                int groupAnalyticsId = 0x2ee0 + stepInfo.GetGroupId();
                SDKHelper.SDKDebug($"{groupAnalyticsId}", string.Empty);
                UserGuideDebug(string.Format("Group: {0} has saveed !", stepInfo.GetGroupId()));
                // Starts the group-completed request with no callbacks, so onEnd does not wait for
                // its reply.
                new UserGuideGroupCompletedReqNetTask(stepInfo.GetGroupId(), stepInfo.GetID(), 0f).Start(null, null);
            }
            if (onEnd != null)
            {
                onEnd();
            }
        }

        /// <summary>
        /// Calls the caller's end action with the step's target task before raising the group-end
        /// event.
        /// </summary>
        protected static void OnStepEndInternal(UserGuideStepInfo stepInfo, Action<UITaskBase, UserGuideStepInfo> onEnd, bool isGroupEnd)
        {
            UserGuideDebug(string.Format("UserGuideTask OnStepEndInternal stepId: {0}", stepInfo.m_stepId));
            if (onEnd != null)
            {
                onEnd(stepInfo.m_targetTask, stepInfo);
            }
            if (isGroupEnd && (EventOnGroupEnd != null))
            {
                EventOnGroupEnd();
            }
        }

        protected override UserGuideUIControllerBase GetUIController()
        {
            if (this.m_mainCtrl == null)
            {
                // Resolved lazily from controller slot 0 and cached for later calls.
                this.m_mainCtrl = this.m_uiCtrlArray[0] as UserGuideUIController;
            }
            return this.m_mainCtrl;
        }

        /// <summary>
        /// Turns off global UI input under the "UserGuide" key before starting the task in Prepare
        /// mode; StartUserGuideTaskForExecute turns it back on. The result is null if the started
        /// task is not a UserGuideUITask.
        /// </summary>
        public static UserGuideUITask StartUserGuideTaskForPrepare(int stepId, Action<bool> onEnd)
        {
            EnableGlobalUIInputByUserGuide(false);
            UIIntentCustom intent = new UIIntentCustom(TaskName, UIMode_Prepare);
            intent.SetParam(ParamKey_UserGuideStepId, stepId);
            return (UIManager.Instance.StartUITask(intent, false, false, null, onEnd) as UserGuideUITask);
        }

        /// <summary>
        /// Reuses the running task's own intent, so Prepare must have started the task first. Data
        /// is read, the step is started and only then is the update pipeline run, so auto-stop
        /// timing begins before loading.
        /// </summary>
        public void StartUserGuideTaskForExecute(UserGuideStepInfo stepInfo, Action<UITaskBase, UserGuideStepInfo> endAction)
        {
            UserGuideDebug("StartUserGuideTaskForExecute");
            UIIntentCustom customIntent = base.m_currIntent as UIIntentCustom;
            customIntent.TargetMode = UIMode_ExecuteStep;
            customIntent.SetParam(ParamKey_UserGuideStepInfo, stepInfo);
            customIntent.SetParam(ParamKey_OnEndAction, endAction);
            this.InitDataFromUIIntent(customIntent);
            this.OnStepStart();
            base.StartUpdatePipeLine(customIntent, false, false, true, null);
            // When the solar system task is open, its flag decides whether the guide starts
            // visible.
            SolarSystemUITask task = UIManager.Instance.FindUITaskWithName("SolarSystemUITask", true) as SolarSystemUITask;
            if (task != null)
            {
                this.ShowUserGuide(task.isUserGuideCanShow);
            }
            EnableGlobalUIInputByUserGuide(true);
        }

        public static void ShowOrHideUserGuide(bool isShow)
        {
            // Does nothing unless a guide is running and the named task is found.
            if (IsInUserGuide())
            {
                UserGuideUITask task = UIManager.Instance.FindUITaskWithName(TaskName, true) as UserGuideUITask;
                if (task != null)
                {
                    task.ShowUserGuide(isShow);
                }
            }
        }

        public void PrintfMaskPanelState()
        {
            this.m_mainCtrl.PrintfPanelState();
        }

        public void ShowUserGuide(bool isShow)
        {
            if (base.MainLayer != null)
            {
                // The CanvasGroup is fetched once from the main layer and cached.
                if (this.m_canvasGroup == null)
                {
                    this.m_canvasGroup = base.MainLayer.GetComponent<CanvasGroup>();
                }
                // Hidden means fully transparent, not blocking raycasts and not interactable, so
                // input passes through the layer while it stays loaded.
                this.m_canvasGroup.alpha = isShow ? 1 : 0;
                this.m_canvasGroup.blocksRaycasts = isShow;
                this.m_canvasGroup.interactable = isShow;
            }
        }

        public void BringToTop()
        {
            if (base.MainLayer != null)
            {
                SceneManager.Instance.BringLayerToTop(base.MainLayer as UISceneLayer);
            }
        }

        /// <summary>
        /// The static flag records the current state, so repeated calls with the same value reach
        /// UIManager only once.
        /// </summary>
        public static void EnableGlobalUIInputByUserGuide(bool enable)
        {
            if (enable)
            {
                if (!m_enableUIInputByUserGuide)
                {
                    UIManager.Instance.GlobalUIInputEnable("UserGuide", true);
                    m_enableUIInputByUserGuide = true;
                }
            }
            else if (m_enableUIInputByUserGuide)
            {
                UIManager.Instance.GlobalUIInputEnable("UserGuide", false);
                m_enableUIInputByUserGuide = false;
            }
        }

        protected void AutoStopStep()
        {
            // Auto-stop applies only to steps without drag directions and ends the step as if the
            // operation area was clicked; setting the drag-end flag keeps it from firing again.
            if (!base.m_isCurrStepDragEnd && (this.m_currStepInfo.m_dragFlag == 0))
            {
                base.m_isCurrStepDragEnd = true;
                base.OnOperationAreaClicked(true);
            }
        }

        protected void OnNpcChatEnd()
        {
            // Example: with 3 pages, indexes 0 and 1 advance and index 2 stays, leaving the last
            // page to end by other means.
            if (this.m_currPageIndex < (this.m_currStepInfo.m_pageList.Count - 1))
            {
                this.OnNextPageClicked();
            }
        }

        protected void OnCustomLayerButtonClick(UIControllerBase controllerBase)
        {
            if (this.HasCustomLayer() && (this.m_customCtrl != null))
            {
                CommonUIStateEffectProcess effect = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[0]);
                effect.AddChild(this.m_customCtrl.GetMainUIProcess(false, false, true));
                // The custom layer's process is played first and the step ends only in its
                // completion callback, counted as an operation-area click.
                this.PlayUIProcess(effect, true, delegate (UIProcess p, bool r) {
                    this.OnStepEnd(true);
                }, false);
            }
        }

        protected void OnBeginDrag(Vector2 position)
        {
            if (!this.m_isCurrStepDragEnd && (this.m_currStepInfo.m_dragFlag != 0))
            {
                // The start point is recorded only for drag steps that have not already ended.
                this.m_dragBeginStartPosition = position;
            }
        }

        /// <summary>
        /// Bits 1 and 2 ask for a left or right drag, 4 and 8 for an up or down one. Horizontal
        /// checks run first, and vertical ones only when neither horizontal case matches. Example:
        /// flag 3, distance 100, start x 500, current x 380: offset -120 passes bit 1 and ends the
        /// step with type 1.
        /// </summary>
        protected void OnDrag(Vector2 position)
        {
            if (!this.m_isCurrStepDragEnd && (this.m_currStepInfo.m_dragFlag != 0))
            {
                float dragOffsetX = position.x - this.m_dragBeginStartPosition.x;
                if (((this.m_currStepInfo.m_dragFlag & 1) != 0) && ((dragOffsetX < 0f) && (Mathf.Abs(dragOffsetX) > this.m_currStepInfo.m_dragDistance)))
                {
                    this.m_isCurrStepDragEnd = true;
                    this.m_currStepInfo.m_dragFlagTypeOnStepEnd = 1;
                    base.OnOperationAreaClicked(true);
                }
                else if (((this.m_currStepInfo.m_dragFlag & 2) != 0) && ((dragOffsetX > 0f) && (Mathf.Abs(dragOffsetX) > this.m_currStepInfo.m_dragDistance)))
                {
                    this.m_isCurrStepDragEnd = true;
                    this.m_currStepInfo.m_dragFlagTypeOnStepEnd = 2;
                    base.OnOperationAreaClicked(true);
                }
                else
                {
                    float dragOffsetY = position.y - this.m_dragBeginStartPosition.y;
                    if (((this.m_currStepInfo.m_dragFlag & 4) != 0) && ((dragOffsetY > 0f) && (Mathf.Abs(dragOffsetY) > this.m_currStepInfo.m_dragDistance)))
                    {
                        this.m_isCurrStepDragEnd = true;
                        this.m_currStepInfo.m_dragFlagTypeOnStepEnd = 4;
                        base.OnOperationAreaClicked(true);
                    }
                    else if (((this.m_currStepInfo.m_dragFlag & 8) != 0) && ((dragOffsetY < 0f) && (Mathf.Abs(dragOffsetY) > this.m_currStepInfo.m_dragDistance)))
                    {
                        this.m_isCurrStepDragEnd = true;
                        this.m_currStepInfo.m_dragFlagTypeOnStepEnd = 8;
                        base.OnOperationAreaClicked(true);
                    }
                }
            }
        }

        protected void OnEndDrag()
        {
        }

        /// <summary>
        /// True only when a step is set and its custom layer asset path is non-empty.
        /// </summary>
        private bool HasCustomLayer()
        {
            return ((this.m_currStepInfo != null) && !string.IsNullOrEmpty((this.m_currStepInfo as LogicUserGuideStepInfo).m_customLayerAssetPath));
        }

        private string GetCustomLayerResPath(string configPath)
        {
            // The configured path is appended to the custom-layer folder with no separator added.
            return $"{"Assets/GameProject/RuntimeAssets/UI/Prefabs/Other_ABS/UserGuideCustomLayer/"}{configPath}";
        }

        /// <summary>
        /// The base task reads its layer and controller layouts through these overrides.
        /// </summary>
        protected override LayerDesc[] LayerDescArray =>
            this.m_layerDescArray;

        protected override UIControllerDesc[] UICtrlDescArray =>
            this.m_uiCtrlDescArray;
    }
}

/*
 * Runs the ship management screen for one hired captain and coordinates two child tasks it starts
 * in OnStart: a captain list and a hangar background that shows the selected ship. Events from the
 * buttons, the ship list, the captain list and the unlock/repair child write new values into the
 * current intent or set pipeline masks, then start an update pipeline. In that pipeline,
 * UpdateDataCache reads the intent into m_selCaptain, m_selShipIndex and m_captainShipStateList,
 * which CollectAllDynamicResForLoad and UpdateView then rely on. The masks decide which parts of
 * the view are redrawn, and the mode (Normal, UnLock or Repaire) decides whether the unlock/repair
 * child task is shown or paused. Loading completes only after this task and both children report
 * their resources loaded.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using EllaLio.ProjectX.Common;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ConfigData;
using System;
using EllaLio.ProjectX.Runtime.UI;
using StringTableId = EllaLio.ConfigData.StringTableId;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Holds the selection state shared by all handlers; most handlers ignore clicks while UI input
    /// is disabled and disable it themselves before starting a pipeline, and PostUpdateView enables
    /// it again.
    /// </summary>
    public class CaptainShipManageUITask : UITaskBase
    {
        /// <summary>
        /// The three mode names are registered in InitlizeBeforeManagerStartIt and switched on in
        /// UpdateView; setting m_currIntent.TargetMode to one of them before StartUpdatePipeLine
        /// selects what UpdateView does.
        /// </summary>
        public const string TaskModeNormal = "Normal";
        public const string TaskModeUnLock = "UnLock";
        public const string TaskModeRepaire = "Repaire";


        /// <summary>
        /// Started in OnStart, started again in OnResume if it was paused, and told which ship
        /// model to show whenever the selected or driving ship changes.
        /// </summary>
        private ShipHangarBGUITask m_bgTask;

        /// <summary>
        /// Its EventOnCaptainSelectionChanged feeds OnCaptainSelectionChanged, which starts the
        /// captain-change pipeline.
        /// </summary>
        private CaptainListUITask m_captainListTask;

        /// <summary>
        /// A new task is started each time UpdateView runs in UnLock or Repaire mode; Normal mode
        /// pauses it if it is running.
        /// </summary>
        private CaptainShipUnlockAndRepairUITask m_shipUnlockAndRepairTask;

        /// <summary>
        /// Set only in GetParamValueFromIntent and cleared on pause and stop, so the next data
        /// update after a resume sees null and marks ResumeOrStartTask.
        /// </summary>
        private LBStaticHiredCaptain m_selCaptain;

        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;

        /// <summary>
        /// One state value per ship, in the same order as m_selCaptain.GetShipList(), so
        /// m_selShipIndex indexes both; values are tested with
        /// CaptainShipStateHelper.CheckShipState.
        /// </summary>
        private List<int> m_captainShipStateList;

        /// <summary>
        /// -1 means no ship chosen; UpdateDataCache then replaces it with the index of the
        /// captain's current driving ship.
        /// </summary>
        private int m_selShipIndex;

        private CaptainShipManageUIController m_mainCtrl;

        /// <summary>
        /// Set as soon as a long press is released, possibly while the watch animation is still
        /// playing; the watch animation's callback checks it to run the unwatch step, and the
        /// unwatch animation clears it.
        /// </summary>
        private bool m_isLongPressRelead;

        /// <summary>
        /// Set by the captain list's load callback; IsLoadAllResCompleted requires both this flag
        /// and the background flag below.
        /// </summary>
        private bool m_isCaptainListUITaskResourceLoadComplete;

        private bool m_isCaptainShipBGTaskResouceLoadComplete;

        /// <summary>
        /// Refreshed from the intent on every data update; may be null, in which case
        /// OnCaptainShowButtonClick falls back to the previous task's intent.
        /// </summary>
        private UIIntent m_captainManagerIntent;

        /// <summary>
        /// One layer and one controller; InitAllUIControllers takes controller 0 as m_mainCtrl.
        /// </summary>
        private LayerDesc[] m_layerDescArray = { new LayerDesc("CaptainShipManageUILayer") };

        private UIControllerDesc[] m_uiCtrlDescArray = { new UIControllerDesc("CaptainShipManageUILayer", "CaptainShipManageUIController")
            { m_prefabResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Captain/CaptainShipManageUIPrefab.prefab" } };

        /// <summary>
        /// Read, and reset in the intent, by GetRepeatGuideFromIntent; RepeatGuideStepOne consumes
        /// it once.
        /// </summary>
        private bool m_isUnLockShipRepeatGuide;     // 解锁飞船是否重复引导
        public const string ParamKey_UnLockShipRepeatGuide = "UnLockShipRepeatGuide";   // 重复引导，解锁飞船参数

        /// <summary>
        /// Each value is cast to int and passed to the pipeline context's update mask; several can
        /// be set for one pipeline, and UpdateView checks them in a fixed precedence.
        /// </summary>
        protected enum PipeLineStateMaskType : int
        {
            ResumeOrStartTask,
            IsShipSelectionChanged,
            CurrentDrivingShipChanged,
            ReturnFromUnLockOrRepaire,
            IsCaptainSelectionChanged,
            IsShowRepairePanel,
        }

        /// <summary>
        /// Window state names passed to CreateMainWindowProcess; UIState_Watch is also compared
        /// with the controller's current state in OnLongPressRelease.
        /// </summary>
        private static string UIState_Show = "Show";
        private static string UIState_Close = "Close";
        private static string UIState_Watch = "WatchShip";
        private static string UIState_UnWatch = "Unwatch";
        private static string UIState_UnLockOrRepaire = "ShowUnLockOrRepaire";

        public const string TaskName = "CaptainShipManageUITask";

        public static string ParamKey_SelectedCaptain = "SelectedCaptain";
        /// <summary>
        /// The ship index is stored boxed and read back with an (int) cast, so callers must store
        /// an int under this key.
        /// </summary>
        public static string ParamKey_SelectedShipIndex = "SelectedShipIndex";
        public static string ParamKey_CaptainManagerIntent = "CaptainManagerIntent";

        public CaptainShipManageUITask(string name)
            : base(typeof(CaptainShipManageUITask).Name)
        {
        }

        /// <summary>
        /// Builds a returnable intent that keeps returnIntent as the previous intent, which the
        /// back button later returns to, and stores the captain, ship index, repeat-guide flag and
        /// captain manager intent as parameters read by OnStart and UpdateDataCache.
        /// </summary>
        public static UITaskBase StartCaptainShipManagerUITask(
                                        LBStaticHiredCaptain captain, 
                                        int selectShipIndex,
                                        string mode = null,
                                        bool isInCaptainUnlockShipRepeatGuide = false,
                                        UIIntent returnIntent = null, 
                                        UIIntent captainMangerIntent = null, 
                                        Action<bool> onPiplineEnd = null)
        {
            var intentReturnable = new UIIntentReturnable(returnIntent, TaskName, mode);
            intentReturnable.SetParam(ParamKey_UnLockShipRepeatGuide, isInCaptainUnlockShipRepeatGuide);
            intentReturnable.SetParam(ParamKey_SelectedCaptain, captain);
            intentReturnable.SetParam(ParamKey_SelectedShipIndex, selectShipIndex);
            intentReturnable.SetParam(ParamKey_CaptainManagerIntent, captainMangerIntent);
            return UIManager.Instance.StartUITask(intentReturnable, true, false, null, onPiplineEnd);
        }

        /// <summary>
        /// Registers the three mode names used by UpdateView's switch before the manager starts the
        /// task.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine(TaskModeNormal, TaskModeRepaire, TaskModeUnLock);
        }

        /// <summary>
        /// Reads the captain before the base start so both children can be started with that
        /// captain preselected. Each child is given a redirect callback that sets its load flag; if
        /// either child fails to start, the method returns false no matter what the base returned.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            LBStaticHiredCaptain captain = GetSelectedCaptainFromUIIntent(intent);

            GetRepeatGuideFromIntent(intent as UIIntentCustom);   // 获得重复引导参数

            var ret = base.OnStart(intent, onPipelineEnd);
            if (!StartCaptainListUITask(captain, new Action(OnLoadAllResCompletedInCaptainListUITask)))
            {
                Debug.LogError("Fail to start CaptainListUITask!");
                return false;
            }

            if (!StartShipBGUITask(captain, new Action(OnLoadAllResCompletedInCaptainShipBGTask)))
            {
                Debug.LogError("Fail to start CaptainUITask!");
                return false;
            }

            return ret;
        }

        /// <summary>
        /// Pushes the layer back if needed, reads the repeat-guide flag again and marks
        /// ResumeOrStartTask so the data cache, dynamic resources and full ship list are refreshed.
        /// Events removed in OnPause are registered again before the base resume runs the pipeline.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitLayerStateOnResume();

            GetRepeatGuideFromIntent(intent as UIIntentCustom);   // 获得重复引导参数

            EnablePipelineStateMask(PipeLineStateMaskType.ResumeOrStartTask);

            // A paused background task is replaced by a new one; when the intent carries both a
            // captain and an index, the new one is given that ship's art path, otherwise it starts
            // with no ship path.
            if (m_bgTask.State == Task.TaskState.Paused)
            {
                var bgIntent = new UIIntentCustom(ShipHangarBGUITask.TaskName, null);
                bgIntent.TargetMode = ShipHangarBGUITask.TaskModeCaptainShipManageMode;

                var selCaptain = GetSelectedCaptainFromUIIntent(intent);
                int selectShipIndex = GetSelectedShipIndexFromIntent(intent);
                if (selCaptain != null && selectShipIndex > -1)
                {
                    var curShipInfo = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(selCaptain.GetShipList()[selectShipIndex].m_npcCaptainShipId);
                    bgIntent.SetParam(ShipHangarBGUITask.ParamKey_SelectShipResPath, CommonLogicUtil.GetShipArtLOD0ResFullPath("Assets/GameProject/RuntimeAssets/Ships/", curShipInfo.ArtResource));
                }
                
                m_bgTask = UIManager.Instance.StartUITask(bgIntent) as ShipHangarBGUITask;
            }
            else
            {
                m_bgTask.UpdateCaptainShipManageBGShip(null);
            }

            if (m_captainListTask.State == Task.TaskState.Paused)
            {
                m_captainListTask.Resume(null, null);
            }

            RegisterUIEvents();

            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Clearing the captain makes the next GetParamValueFromIntent treat the captain as new and
        /// set ResumeOrStartTask.
        /// </summary>
        protected override void OnPause()
        {
            UnregisterUIEvents();

            m_selCaptain = null;
            m_selShipIndex = -1;

            base.OnPause();
        }

        /// <summary>
        /// Stops both child tasks started in OnStart, then resets the selection the same way as a
        /// pause.
        /// </summary>
        protected override void OnStop()
        {
            UnregisterUIEvents();

            if (m_captainListTask != null)
            {
                m_captainListTask.Stop();
            }

            if (m_bgTask != null)
            {
                m_bgTask.Stop();
            }

            m_selCaptain = null;
            m_selShipIndex = -1;

            base.OnStop();
        }

        /// <summary>
        /// Returning true makes UpdateDataCache run on every pipeline, including ones started only
        /// to change mode.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// Reads the intent first, then derives the index: with no index, a new captain or a
        /// changed driving ship, it becomes the position of the current ship. Example: ship list
        /// [A, B, C] with B being driven gives index 1. The ship state list is rebuilt for start or
        /// resume, captain change, driving ship change and return from unlock or repair; a plain
        /// ship selection change reuses the cached list.
        /// </summary>
        protected override void UpdateDataCache()
        {
            GetParamValueFromIntent();

            if (m_selShipIndex == -1 ||
                IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsCaptainSelectionChanged) ||
                IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.CurrentDrivingShipChanged))
            {
                m_selShipIndex = m_selCaptain.GetShipList().IndexOf(m_selCaptain.GetCurrShip());
            }

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.CurrentDrivingShipChanged) ||
                IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ResumeOrStartTask) ||
                IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsCaptainSelectionChanged) ||
                IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ReturnFromUnLockOrRepaire))
            {
                m_captainShipStateList = CaptainShipStateHelper.GetAllShipStateListWithCaptain(m_selCaptain);
            }
        }

        /// <summary>
        /// Dynamic resources are loaded only on start or resume or when the captain changes, since
        /// those are the cases that redraw the whole ship list.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ResumeOrStartTask) ||
                   IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsCaptainSelectionChanged);
        }

        /// <summary>
        /// Shared icon paths are added only on the first pipeline. For every ship of the selected
        /// captain it adds the large ship icon and the faction background icon, and then the
        /// captain's square portrait. Contains keeps each path once; for example two ships of the
        /// same grand faction give one background path. Empty paths are skipped.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resList = new List<string>();

            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);

                NpcUIHelper.CollectProfessionTypeIconResPath(resList);
            }

            foreach (var ship in m_selCaptain.GetShipList())
            {
                var clientShip = ship.m_ship as LBStaticHiredCaptainShipClient;
                string shipIconResPath = clientShip.GetLBResouce().GetShipLargeIconArtResourcePath();
                if (!string.IsNullOrEmpty(shipIconResPath) && resList.Contains(shipIconResPath) == false)
                {
                    resList.Add(shipIconResPath);
                }

                var shipInfo = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(ship.m_npcCaptainShipId);
                string bgPath = StoreItemUIHelper.GetShipBGIconPathByFaction(shipInfo.GrandFaction);
                if (!string.IsNullOrEmpty(bgPath) && resList.Contains(bgPath) == false)
                {
                    resList.Add(bgPath);
                }
            }

            int captainTableId = m_selCaptain.GetResId();
            var npcTalkerResInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(captainTableId);
            string captainIconPath = CommonLogicUtil.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", npcTalkerResInfo.ResPath);
            if (!string.IsNullOrEmpty(captainIconPath) && resList.Contains(captainIconPath) == false)
            {
                resList.Add(captainIconPath);
            }

            return resList;
        }

        /// <summary>
        /// Takes the first controller as the main controller and registers events at once, since
        /// OnResume is not called on the first start.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as CaptainShipManageUIController;
            }
            RegisterUIEvents();
        }

        /// <summary>
        /// Button listeners are set, replacing any earlier ones. The captain list handler is
        /// removed before being added, so registering here and in StartCaptainListUITask leaves one
        /// subscription.
        /// </summary>
        private void RegisterUIEvents()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener(CaptainShipManageUIController.BtnID_BackButton, OnBackButtonClick);
                m_mainCtrl.SetButtonClickListener(CaptainShipManageUIController.BtnID_ShowListButton, OnShowShipListButtonClick);
                m_mainCtrl.SetButtonClickListener(CaptainShipManageUIController.BtnID_FunctionButton, OnFunctionButtonClick);

                m_mainCtrl.EventOnShipListItemClick += OnShipListItemClick;
                m_mainCtrl.EventOnShipCaptainShowButtonClick += OnCaptainShowButtonClick;
            }

            if (m_captainListTask != null)
            {
                m_captainListTask.EventOnCaptainSelectionChanged -= OnCaptainSelectionChanged;
                m_captainListTask.EventOnCaptainSelectionChanged += OnCaptainSelectionChanged;
            }

            if (m_bgTask != null)
            {
                m_bgTask.EventOnLongPressd += OnLongPressed;
                m_bgTask.EventOnLongPressReleased += OnLongPressRelease;
            }
        }

        /// <summary>
        /// Mirrors RegisterUIEvents; passing null clears each button listener.
        /// </summary>
        private void UnregisterUIEvents()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener(CaptainShipManageUIController.BtnID_BackButton, null);
                m_mainCtrl.SetButtonClickListener(CaptainShipManageUIController.BtnID_ShowListButton, null);
                m_mainCtrl.SetButtonClickListener(CaptainShipManageUIController.BtnID_FunctionButton, null);

                m_mainCtrl.EventOnShipListItemClick -= OnShipListItemClick;
                m_mainCtrl.EventOnShipCaptainShowButtonClick -= OnCaptainShowButtonClick;
            }

            if (m_captainListTask != null)
            {
                m_captainListTask.EventOnCaptainSelectionChanged -= OnCaptainSelectionChanged;
            }

            if (m_bgTask != null)
            {
                m_bgTask.EventOnLongPressd -= OnLongPressed;
                m_bgTask.EventOnLongPressReleased -= OnLongPressRelease;
            }
        }

        /// <summary>
        /// With a captain selected, masks are checked in order and only the first matching branch
        /// runs. Start or resume and captain change redraw the whole list, and captain change also
        /// moves the background ship; on start, the background already got the current ship in
        /// StartShipBGUITask. A ship selection change moves the highlight, a driving ship change
        /// refreshes the selected ship's info, and a return from unlock or repair also refreshes
        /// the captain icon and that captain's list entry.
        /// </summary>
        protected override void UpdateView()
        {
            if (null != m_selCaptain)
            {
                if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ResumeOrStartTask) ||
                    IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsCaptainSelectionChanged))
                {
                    m_mainCtrl.UpdateShipListInfo(m_selCaptain, m_captainShipStateList, m_dynamicResCacheDict, m_selShipIndex);
                    if (!IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ResumeOrStartTask))
                    {
                        UpdateShipBGUITask();
                    }
                }
                else if(IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsShipSelectionChanged))
                {
                    m_mainCtrl.UpdateShipHangerSelectedState(m_selShipIndex);
                    UpdateShipBGUITask();
                }
                else if(IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.CurrentDrivingShipChanged))
                {
                    m_mainCtrl.UpdateSelectedShipInfo(m_selCaptain, m_captainShipStateList, m_dynamicResCacheDict);
                    UpdateShipBGUITask();
                }
                else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ReturnFromUnLockOrRepaire))
                {
                    m_mainCtrl.UpdateSelectedShipInfo(m_selCaptain, m_captainShipStateList, m_dynamicResCacheDict);
                    m_mainCtrl.UpdateCaptianIcon(m_selCaptain, m_dynamicResCacheDict);
                    if (m_captainListTask != null)
                    {
                        m_captainListTask.UpdateSingleCaptain(m_selCaptain);
                    }
                }
            }

            // The mode picks the window state: Normal hides the unlock/repair and item info
            // children, while UnLock and Repaire start the unlock/repair child and use the
            // UnLockOrRepaire state.
            var shipState = UIState_Show;
            switch (m_currMode)
            {
                case TaskModeNormal:
                    if (m_shipUnlockAndRepairTask != null && m_shipUnlockAndRepairTask.State == Task.TaskState.Running)
                    {
                        m_shipUnlockAndRepairTask.Pause();
                    }
                    if(m_itemSimpleInfoUITask != null)
                    {
                        m_itemSimpleInfoUITask.Pause();
                    }
                    break;
                case TaskModeRepaire:
                    shipState = UIState_UnLockOrRepaire;
                    StartUnlockOrRepaireShipUITask(false);
                    break;
                case TaskModeUnLock:
                    shipState = UIState_UnLockOrRepaire;
                    StartUnlockOrRepaireShipUITask(true);
                    break;
            }

            SetCurrSystemFuncDescButtonState();

            // The user guide trigger fires only after the window animation of a start or resume
            // pipeline, not after selection changes.
            bool isTaskResumeOrStart = IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ResumeOrStartTask);
            var process = m_mainCtrl.CreateMainWindowProcess(shipState, !isTaskResumeOrStart, true, UIProcess.ProcessExecMode.Parallel);
            PlayUIProcess(process, true, (p, r) =>
            {
                if (isTaskResumeOrStart)
                {
                    UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_CaptainShipUI);
                }
            }, false);
        }

        /// <summary>
        /// Layer order is main layer, then captain list, then the running unlock/repair child on
        /// top; input is enabled again here after the handlers disabled it before starting their
        /// pipelines.
        /// </summary>
        protected override void PostUpdateView()
        {
            SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
            m_captainListTask.BringLayerToTop();

            if (m_shipUnlockAndRepairTask != null && m_shipUnlockAndRepairTask.State == Task.TaskState.Running)
            {
                m_shipUnlockAndRepairTask.BringLayerToTop();
            }

            EnableUIInput(true);            
        }

        /// <summary>
        /// Pushes only when the layer is not already InStack, so a resume does not push it twice.
        /// </summary>
        void InitLayerStateOnResume()
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
        }        

        /// <summary>
        /// Base resources alone are not enough; both child tasks must also have reported their
        /// loads.
        /// </summary>
        protected override bool IsLoadAllResCompleted()
        {
            return base.IsLoadAllResCompleted()
                    && m_isCaptainListUITaskResourceLoadComplete
                    && m_isCaptainShipBGTaskResouceLoadComplete;
        }

        /// <summary>
        /// On the first pipeline both children are told to continue through
        /// ReturnFromRedirectPipLineOnLoadAllResCompleted before the base completion runs.
        /// </summary>
        protected override void PostOnLoadAllResCompleted()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                m_bgTask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                m_captainListTask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
            }

            base.PostOnLoadAllResCompleted();
        }

        /// <summary>
        /// Whichever load finishes last completes the whole load. Example: if the background
        /// reports first, its flag is set but this one is still false, so nothing happens; when
        /// this callback then runs, both flags are true and, if base resources are done,
        /// OnLoadAllResCompleted is called.
        /// </summary>
        void OnLoadAllResCompletedInCaptainListUITask()
        {
            m_isCaptainListUITaskResourceLoadComplete = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        void OnLoadAllResCompletedInCaptainShipBGTask()
        {
            m_isCaptainShipBGTaskResouceLoadComplete = true;
            if(IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        /// <summary>
        /// The enum value is cast to int to query the current pipeline context's mask.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        /// <summary>
        /// Adds the mask to the current pipeline context; handlers call this before
        /// StartUpdatePipeLine so the mask is seen by that pipeline's UpdateDataCache and
        /// UpdateView.
        /// </summary>
        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }        

        /// <summary>
        /// After the close animation, pauses this task and every child, then returns to the
        /// previous intent. The cast requires m_currIntent to be a UIIntentReturnable, as made by
        /// StartCaptainShipManagerUITask.
        /// </summary>
        public void OnBackButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            var process = m_mainCtrl.CreateMainWindowProcess(UIState_Close, false, true, UIProcess.ProcessExecMode.Parallel);
            PlayUIProcess(process, true, (p, r) =>
            {
                Pause();
                if (m_bgTask != null)
                {
                    m_bgTask.Pause();
                }

                if (m_captainListTask != null)
                {
                    m_captainListTask.Pause();
                }

                if (m_shipUnlockAndRepairTask != null)
                {
                    m_shipUnlockAndRepairTask.Pause();
                }

                UIManager.Instance.ReturnUITask(((UIIntentReturnable)m_currIntent).PrevTaskIntent);
            }, false);
        }

        /// <summary>
        /// Plays the close animation, pauses only this task and opens the captain manager for the
        /// selected captain, using the stored captain manager intent when present and otherwise the
        /// previous task's intent.
        /// </summary>
        public void OnCaptainShowButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnCaptainShowButtonClick");
            var process = m_mainCtrl.CreateMainWindowProcess(UIState_Close, false, true, UIProcess.ProcessExecMode.Parallel);
            PlayUIProcess(process, true, (p, r) =>
            {
                Pause();

                CaptainManagerUITask.StartCaptainManagerUITaskFromShipManageUI(m_captainManagerIntent ?? ((UIIntentReturnable)m_currIntent).PrevTaskIntent, m_selCaptain);
            }, false);
        }

        /// <summary>
        /// Opens the ship list scrolled to start a little before the selected ship; see
        /// GetSuitableShipListStartIndexFromCurrSelectIndex.
        /// </summary>
        public void OnShowShipListButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnShowShipListButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            int startIndex = GetSuitableShipListStartIndexFromCurrSelectIndex(m_selShipIndex);
            m_mainCtrl.ChangeShipListShowState(startIndex);
        }

        /// <summary>
        /// Plays the watch animation and hides the captain list and any running unlock/repair UI.
        /// If the press was released before the animation ended, its callback runs the unwatch step
        /// one tick later.
        /// </summary>
        public void OnLongPressed()
        {
            if (State != Task.TaskState.Running)
            {
                return;
            }
            if (!IsUIInputEnable)
            {
                return;
            }
            var process = m_mainCtrl.CreateMainWindowProcess(UIState_Watch, false, true, UIProcess.ProcessExecMode.Parallel);
            PlayUIProcess(process, true, (p,r) => 
            {
                if(m_isLongPressRelead)
                {
                    ExecAfterTicks(OnLongPressReleaseImpl, 1);
                }
            }, false);

            m_captainListTask.SetShowState(false);
            if (m_shipUnlockAndRepairTask != null && m_shipUnlockAndRepairTask.State == Task.TaskState.Running)
            {
                m_shipUnlockAndRepairTask.ShowOrHideUI(false);
            }
        }

        /// <summary>
        /// The flag is set before the checks, so a release that arrives while input is disabled or
        /// before the Watch state is reached is handled later by the watch animation's callback.
        /// </summary>
        public void OnLongPressRelease()
        {
            m_isLongPressRelead = true;
            if (!IsUIInputEnable)
            {
                return;
            }
            if (m_mainCtrl.GetShipManagerState() != UIState_Watch)
            {
                return;
            }
            OnLongPressReleaseImpl();
        }

        /// <summary>
        /// Plays the unwatch animation and shows the captain list again; when the unlock/repair
        /// child is running, its UI is shown and the ship info panel is hidden. The release flag is
        /// cleared only when the animation finishes.
        /// </summary>
        public void OnLongPressReleaseImpl()
        {
            var process = m_mainCtrl.CreateMainWindowProcess(UIState_UnWatch, false, true, UIProcess.ProcessExecMode.Parallel);
            PlayUIProcess(process, true, (p, r) =>
            {
                m_isLongPressRelead = false;
            }, false);

            m_captainListTask.SetShowState(true);
            if (m_shipUnlockAndRepairTask != null && m_shipUnlockAndRepairTask.State == Task.TaskState.Running)
            {
                m_shipUnlockAndRepairTask.ShowOrHideUI(true);
                m_mainCtrl.ShowShipInfoPanel(false);
            }
        }


        /// <summary>
        /// Acts on the selected ship's state. The index is checked against the state list first
        /// because the list is read by index below.
        /// </summary>
        public void OnFunctionButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnFunctionButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            if (m_selShipIndex >= m_captainShipStateList.Count)
            {
                Debug.LogError("Ship index out of range");
                return;
            }

            // Input is disabled before branching. The mode pipelines and
            // StartSetCurrentShipReqTask re-enable it. For an already-driving ship input is
            // re-enabled at once.
            EnableUIInput(false);

            // States are tested in this order and the first match wins: Locked opens UnLock mode,
            // Malfunction opens Repaire mode, a ship that is not Driving is requested as the
            // current ship, and the ship already being driven needs no action.
            int selShipState = m_captainShipStateList[m_selShipIndex];
            if (CaptainShipStateHelper.CheckShipState(selShipState, CaptainShipStateHelper.CaptainShipState.Locked))
            {
                m_currIntent.TargetMode = TaskModeUnLock;
                StartUpdatePipeLine(m_currIntent, true, false, true, null);
            }
            else if (CaptainShipStateHelper.CheckShipState(selShipState, CaptainShipStateHelper.CaptainShipState.Malfunction))
            {
                m_currIntent.TargetMode = TaskModeRepaire;
                StartUpdatePipeLine(m_currIntent, true, false, true, null);
            }
            else if (!CaptainShipStateHelper.CheckShipState(selShipState, CaptainShipStateHelper.CaptainShipState.Driving))
            {
                StartSetCurrentShipReqTask();
            }
            else
            {
                EnableUIInput(true);
            }
        }

        /// <summary>
        /// Clicking the already selected ship does nothing. Otherwise the new index is written into
        /// the intent, where GetParamValueFromIntent reads it, and the mode is forced to Normal so
        /// UpdateView pauses any unlock/repair child.
        /// </summary>
        void OnShipListItemClick(int idx)
        {
            Debug.Log("OnShipListItemClick");
            if (!IsUIInputEnable)
            {
                return;
            }
            if (idx > m_selCaptain.GetShipList().Count)
            {
                Debug.LogError("Ship index out of range");
                return;
            }

            if (m_selShipIndex != idx)
            {
                EnableUIInput(false);
                EnablePipelineStateMask(PipeLineStateMaskType.IsShipSelectionChanged);
                var uiCustomIntent = m_currIntent as UIIntentCustom;
                uiCustomIntent.SetParam(ParamKey_SelectedShipIndex, idx);
                uiCustomIntent.TargetMode = TaskModeNormal;
                StartUpdatePipeLine(uiCustomIntent, false, false, true, null);
            }
        }

        /// <summary>
        /// A new captain is written into the intent with Normal mode. The old ship index stays in
        /// the intent, but the IsCaptainSelectionChanged mask makes UpdateDataCache replace it with
        /// the new captain's current ship index.
        /// </summary>
        public void OnCaptainSelectionChanged(LBStaticHiredCaptain selCaptain)
        {
            if(!IsUIInputEnable)
            {
                return;
            }
            if (selCaptain != m_selCaptain)
            {
                EnableUIInput(false);

                EnablePipelineStateMask(PipeLineStateMaskType.IsCaptainSelectionChanged);
                var uiCustomIntent = m_currIntent as UIIntentCustom;
                uiCustomIntent.SetParam(ParamKey_SelectedCaptain, selCaptain);
                uiCustomIntent.TargetMode = TaskModeNormal;
                StartUpdatePipeLine(uiCustomIntent, false, false, true, null);
            }
        }

        /// <summary>
        /// Clicking the item whose info is already shown clears the reference and starts no new
        /// task. Otherwise a new item info task is started with a background manager tied to the
        /// hangar task; its events are cleared before this task subscribes.
        /// </summary>
        private void ShowItemSimpleInfo(ILBStoreItemClient item, Vector3 pos, string mode, ItemSimpleInfoUITask.PositionType posType, bool isShowItemObtainSource)
        {
            if (m_itemSimpleInfoUITask != null)
            {
                if (m_itemSimpleInfoUITask.IsTheSameItem(item.GetItemType(), item.GetItemType().GetItemConfigId(item.GetConfigInfo<object>())))
                {
                    m_itemSimpleInfoUITask = null;
                    return;
                }
            }

            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(item, m_currIntent, true, pos, mode, posType, isShowItemObtainSource, null, CreateShipHangarBgBackGroudManager());
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUItask;
            }
        }

        /// <summary>
        /// When the item info task opens another task, the star map case pauses the background,
        /// while any other task gets an empty ship path. The reference is dropped and the children
        /// are closed without pausing the background again.
        /// </summary>
        protected void OnItemSimpleInfoUITaskEnterAnotherUItask(string taskName)
        {
            if (taskName != StarMapManagerUITask.TaskName)
            {
                m_bgTask.UpdateCaptainManageBGShip(string.Empty);
            }
            else
            {
                m_bgTask.Pause();
            }
            CloseItemSimpleInfoPanel();

            PauseAndCloseAllChildTasks(false);
        }

        private void CloseItemSimpleInfoPanel()
        {
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask = null;
            }
        }

        /// <summary>
        /// Returns null when the intent is not a UIIntentCustom or has no captain parameter.
        /// </summary>
        private LBStaticHiredCaptain GetSelectedCaptainFromUIIntent(UIIntent intent)
        {
            var customIntent = intent as UIIntentCustom;
            if (customIntent == null)
            {
                return null;
            }
            object value;
            if (customIntent.TryGetParam(ParamKey_SelectedCaptain, out value))
            {
                return value as LBStaticHiredCaptain;
            }
            return null;
        }

        /// <summary>
        /// Returns -1 when the intent is not a UIIntentCustom or has no index parameter.
        /// </summary>
        private int GetSelectedShipIndexFromIntent(UIIntent intent)
        {
            var customIntent = intent as UIIntentCustom;
            if (customIntent == null)
            {
                return -1;
            }
            object value;
            if (customIntent.TryGetParam(ParamKey_SelectedShipIndex, out value))
            {
                return (int)value;
            }
            return -1;
        }


        /// <summary>
        /// Compares the intent's captain with the stored one: going from none to a captain sets
        /// ResumeOrStartTask, going from one captain to another sets IsCaptainSelectionChanged, and
        /// the same captain sets no mask. A missing or null captain leaves m_selCaptain unchanged.
        /// </summary>
        void GetParamValueFromIntent()
        {
            var intent = m_currIntent as UIIntentCustom;
            if (intent == null)
            {
                return;
            }

            object value;
            if (intent.TryGetParam(ParamKey_SelectedCaptain, out value))
            {
                var captain = value as LBStaticHiredCaptain;
                if (captain != null)
                {
                    if (m_selCaptain != captain)
                    {
                        if (m_selCaptain == null)
                        {
                            EnablePipelineStateMask(PipeLineStateMaskType.ResumeOrStartTask);
                        }
                        else
                        {
                            EnablePipelineStateMask(PipeLineStateMaskType.IsCaptainSelectionChanged);
                        }
                        m_selCaptain = captain;
                    }
                }
            }

            // A missing index becomes -1, which makes UpdateDataCache fall back to the current
            // driving ship.
            if (intent.TryGetParam(ParamKey_SelectedShipIndex, out value))
            {
                m_selShipIndex = (int)value;
            }
            else
            {
                m_selShipIndex = -1;
            }

            m_captainManagerIntent = intent.GetClassParam<UIIntent>(ParamKey_CaptainManagerIntent);
        }

        /// <summary>
        /// Uses the captain's current driving ship, not the selected index. Without a captain no
        /// ship path parameter is set. The return value reports only whether the task object was
        /// created.
        /// </summary>
        private bool StartShipBGUITask(LBStaticHiredCaptain selCaptain, Action redirectAction = null)
        {
            string resPath = string.Empty;
            if (selCaptain != null)
            {
                var curShipInfo = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(selCaptain.GetCurrShip().m_npcCaptainShipId);
                resPath = CommonLogicUtil.GetShipArtLOD0ResFullPath("Assets/GameProject/RuntimeAssets/Ships/", curShipInfo.ArtResource);
            }
            UIIntentCustom bgIntent = new UIIntentCustom(ShipHangarBGUITask.TaskName, null);
            bgIntent.TargetMode = ShipHangarBGUITask.TaskModeCaptainShipManageMode;
            if (!string.IsNullOrEmpty(resPath))
            {
                bgIntent.SetParam(ShipHangarBGUITask.ParamKey_SelectShipResPath, resPath);
            }
            m_bgTask = UIManager.Instance.StartUITask(bgIntent, false, false, redirectAction) as ShipHangarBGUITask;
            return m_bgTask != null;
        }

        /// <summary>
        /// Moves the background to the ship at m_selShipIndex, so the index must be valid for the
        /// captain's ship list when this runs.
        /// </summary>
        private void UpdateShipBGUITask()
        {
            if (m_bgTask != null)
            {
                var shipInfo = m_selCaptain.GetShipList()[m_selShipIndex];
                var shipConfInfo = LBStaticHiredCaptain.GetConfigDataSpaceShipInfoByNpcCaptainShipId(shipInfo.m_npcCaptainShipId);
                string shipPath = CommonLogicUtil.GetShipArtLOD0ResFullPath("Assets/GameProject/RuntimeAssets/Ships/", shipConfInfo.ArtResource);
                m_bgTask.UpdateCaptainShipManageBGShip(shipPath);
            }
        }

        /// <summary>
        /// Preselects the given captain when there is one; the handler is removed before being
        /// added so repeated calls keep one subscription.
        /// </summary>
        private bool StartCaptainListUITask(LBStaticHiredCaptain selCaptain, Action redirectAction = null)
        {
            var intent = new UIIntentCustom(CaptainListUITask.TaskName, null);
            if(selCaptain != null)
            {
                intent.SetParam(CaptainListUITask.ParamKey_SelectedCaptain, selCaptain);
            }            
            m_captainListTask = UIManager.Instance.StartUITask(intent, false, false, redirectAction) as CaptainListUITask;
            if (m_captainListTask != null)
            {
                m_captainListTask.EventOnCaptainSelectionChanged -= OnCaptainSelectionChanged;
                m_captainListTask.EventOnCaptainSelectionChanged += OnCaptainSelectionChanged;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks locally before sending a request. If the check fails, error -1301 shows the
        /// captain-in-mission tip, other errors show no tip, and input is enabled again.
        /// </summary>
        private void StartSetCurrentShipReqTask()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            int errorCode = 0;
            if (!playerCtx.GetLBHiredCaptainManagement().CheckSetCurrShip(m_selCaptain.GetInstanceId(), m_selCaptain.GetShipList()[m_selShipIndex].m_npcCaptainShipId, out errorCode))
            {
                if (errorCode == -1301)
                {
                    var tipStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CaptainShipManage_SetCurrentShip_CaptainInMission);
                    TipWindowUITask.ShowTipWindow(tipStr);
                }
                EnableUIInput(true);
                return;
            }

            // Input stays disabled until the request task stops.
            EnableUIInput(false);

            var task = new CaptainSetCurrShipReqNetTask(m_selCaptain.GetInstanceId(), m_selCaptain.GetShipList()[m_selShipIndex].m_npcCaptainShipId);
            // A network error only re-enables input. Result 0 shows the success tip and starts a
            // pipeline marked CurrentDrivingShipChanged, with input disabled again until
            // PostUpdateView. Any other result shows the error-code tip.
            task.EventOnStop += (stoppedTask) =>
            {
                EnableUIInput(true, true);
                var currTask = stoppedTask as CaptainSetCurrShipReqNetTask;
                if (currTask.IsNetworkError)
                {
                    return;
                }
                if (currTask.SetReqResult == 0)
                {
                    EnableUIInput(false);

                    string tipStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CaptainShipSetCurrentShipSuccess);
                    TipWindowUITask.ShowTipWindow(tipStr);

                    EnablePipelineStateMask(PipeLineStateMaskType.CurrentDrivingShipChanged);
                    StartUpdatePipeLine(null, false, false, true, null);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(currTask.SetReqResult);
                }

            };
            task.Start();
        }

        /// <summary>
        /// Copies the current captain and ship index into the child's intent and chooses its mode
        /// from isUnLock; this task's own intent is passed as well. Handlers are removed before
        /// being added so each new child gets one subscription.
        /// </summary>
        private void StartUnlockOrRepaireShipUITask(bool isUnLock)
        {
            var captain = m_selCaptain;
            var selectedShip = m_selShipIndex;

            var intent = new UIIntentCustom(CaptainShipUnlockAndRepairUITask.TaskName, null);
            intent.TargetMode = isUnLock ? CaptainShipUnlockAndRepairUITask.TaskModeUnlockShip : CaptainShipUnlockAndRepairUITask.TaskModeRepairShip;
            intent.SetParam(CaptainShipUnlockAndRepairUITask.ParamKey_SelectedCaptain, captain);
            intent.SetParam(CaptainShipUnlockAndRepairUITask.ParamKey_SelectedShip, selectedShip);
            intent.SetParam(CaptainShipUnlockAndRepairUITask.ParamKey_MainUIIntent, m_currIntent);

            m_shipUnlockAndRepairTask = UIManager.Instance.StartUITask(intent, true) as CaptainShipUnlockAndRepairUITask;
            if (m_shipUnlockAndRepairTask != null)
            {
                m_shipUnlockAndRepairTask.EventOnShowItemSimpleInfo -= ShowItemSimpleInfo;
                m_shipUnlockAndRepairTask.EventOnShowItemSimpleInfo += ShowItemSimpleInfo;

                m_shipUnlockAndRepairTask.EventOnReturnToShipManangerUITask -= ReturnFromUnLockAndRepaireUITask;
                m_shipUnlockAndRepairTask.EventOnReturnToShipManangerUITask += ReturnFromUnLockAndRepaireUITask;
            }
        }

        /// <summary>
        /// Plays the close animation, then pauses the children and this task; isPauseBg false
        /// leaves the background running, as the item info handler needs.
        /// </summary>
        public void PauseAndCloseAllChildTasks(bool isPauseBg = true)
        {
            var process = m_mainCtrl.CreateMainWindowProcess(UIState_Close, false, true, UIProcess.ProcessExecMode.Parallel);
            PlayUIProcess(process, true, (p,r) =>
            {
                if (isPauseBg)
                {
                    m_bgTask.Pause();
                }

                m_captainListTask.Pause();

                if (m_shipUnlockAndRepairTask != null)
                {
                    m_shipUnlockAndRepairTask.Pause();
                }

                Pause();
            }, false);
        }

        /// <summary>
        /// The ReturnFromUnLockOrRepaire mask is set only when the child reports a change, so an
        /// unchanged return just switches to Normal mode, which pauses the child in UpdateView.
        /// </summary>
        private void ReturnFromUnLockAndRepaireUITask(bool captainStateChnage)
        {
            if(captainStateChnage)
            {
                EnablePipelineStateMask(PipeLineStateMaskType.ReturnFromUnLockOrRepaire);
            }
            m_currIntent.TargetMode = TaskModeNormal;
            StartUpdatePipeLine(m_currIntent, false, false, true, null);
        }

        /// <summary>
        /// Starts the list two entries before the selection, clamped at 0. Example: index 5 gives
        /// 3; index 1 gives -1, clamped to 0.
        /// </summary>
        protected int GetSuitableShipListStartIndexFromCurrSelectIndex(int selectIndex)
        {
            int startIndex = selectIndex - 2;
            if (startIndex < 0)
            {
                startIndex = 0;
            }
            return startIndex;
        }

        private void SetCurrSystemFuncDescButtonState()
        {
        }

        /// <summary>
        /// Ties the new manager to the background task's current intent, so m_bgTask must exist
        /// when this is called.
        /// </summary>
        ShipHangarBGUIBackgroundManager CreateShipHangarBgBackGroudManager()
        {
            var bg = new ShipHangarBGUIBackgroundManager();
            bg.SetManagerIntent(m_bgTask.CurrentIntent);
            
            return bg;
        }

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// Called from both OnStart and OnResume, so every start or resume picks up a fresh
        /// request.
        /// </summary>
        private void GetRepeatGuideFromIntent(UIIntentCustom intent)    // 从意图中拿到重复引导数据
        {
            if (intent != null)
            {
                m_isUnLockShipRepeatGuide = intent.GetStructParam<bool>(ParamKey_UnLockShipRepeatGuide);
                intent.SetParam(ParamKey_UnLockShipRepeatGuide, false);   // 一次配置只使用一次
            }
        }

        /// <summary>
        /// An active normal user guide cancels the repeat guide. The flag is consumed before use,
        /// so the guide runs at most once per request. It points at the first ship ready for
        /// activation, and RepeatGuideStepTwo runs when that guide ends.
        /// </summary>
        public void RepeatGuideStepOne()    // 解锁飞船重复引导：第一步
        {
            if (UserGuideUITask.IsInUserGuide())
            {
                m_isUnLockShipRepeatGuide = false;
            }

            if (m_isUnLockShipRepeatGuide)
            {
                m_isUnLockShipRepeatGuide = false;

                RectTransform fristReadyForActivateShipUIRect = GetFristReadyForActivateShip();
                if (fristReadyForActivateShipUIRect == null)
                {
                    return;
                }

                RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(GetLayerCamera(), fristReadyForActivateShipUIRect, RepeatGuideStepTwo, true);
            }
        }

        /// <summary>
        /// Both branches clear the flag. Only a real click with no normal user guide running
        /// continues, and two ticks later it points at the function button.
        /// </summary>
        public void RepeatGuideStepTwo(bool isClick)    // 解锁飞船重复引导：第二步
        {
            if (isClick == false || UserGuideUITask.IsInUserGuide())
            {
                m_isUnLockShipRepeatGuide = false;
            }
            else
            {
                m_isUnLockShipRepeatGuide = false;

                ExecAfterTicks(() =>
                {
                    RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(GetLayerCamera(), m_mainCtrl.FunctionButton.transform as RectTransform, null, true);
                }, 2);
            }
        }

        /// <summary>
        /// Uses the first ReadyForActivate entry in the state list; the list is in ship order, so
        /// its index also selects the controller's rect.
        /// </summary>
        public RectTransform GetFristReadyForActivateShip()     // 第一个待激活飞船，也就是可解锁的飞船
        {
            for (int index = 0; index < m_captainShipStateList.Count; index++)
            {
                if (CaptainShipStateHelper.CheckShipState(m_captainShipStateList[index], CaptainShipStateHelper.CaptainShipState.ReadyForActivate))
                {
                    return m_mainCtrl.GetRectByIndex(index);
                }
            }

            return null;
        }

        public Camera GetLayerCamera()
        {
            return MainLayer.LayerCamera;
        }

        /// <summary>
        /// Returns false when there is no player context. Otherwise returns the result of the
        /// repair component check for the selected ship; the missing item, component list and
        /// crystal shortfall outputs are not used.
        /// </summary>
        public bool IsCurrSelectedShipHasEnoughItemForActivate()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var selectedShip = m_selCaptain.GetShipList()[m_selShipIndex];
            int missingTableItemId;
            List<ShipCompListConfInfo> compItemList;
            float lackMagicCrystalCount;
            return playerCtx != null && playerCtx.GetLBHiredCaptainManagement().CheckRepairShipCompList(selectedShip, out missingTableItemId, out compItemList, out lackMagicCrystalCount);
        }
    }
}

/*
 * Runs a captain management screen built from child UI tasks: a captain list, a captain detail
 * panel and a ship-model background, plus training, retire and item-info panels that open on
 * demand. OnStart launches the list first, so that its current selection can become the selected
 * captain when none is given, and then starts the detail panel and the background. Each of the
 * three first children reports resource loading through a callback that sets its own flag, and the
 * parent's load completes only when all flags are set. The selected captain and the panel mode are
 * stored in the current intent, so pausing, resuming and returning from other screens restore the
 * same captain and panel. Repeat-guide flags read from the intent drive a highlight of the
 * level-up button or the ship button once the detail panel has finished showing.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Owns the child task references: OnStop stops every child that exists, and OnPause,
    /// PauseCaptainManagerTask and OnItemSimpleInfoUITaskEnterAnotherUITask pause different subsets
    /// of them.
    /// </summary>
    public class CaptainManagerUITask : UITaskBase
    {
        public const string TaskName = "CaptainManagerUITask";

        /// <summary>
        /// Intent key whose value is an LBStaticHiredCaptain. OnStart, OnResume,
        /// OnCaptainSelectionChanged and StartCaptainManagerUITaskFromShipManageUI write it, and
        /// GetCurrCaptainFromUIIntent reads it back.
        /// </summary>
        public static string ParamKey_SelectedCaptain = "SelectedCaptain";

        /// <summary>
        /// Intent key holding the detail panel's mode string ("InitMode", "TrainingMode" or
        /// "RetireMode"). GetResumeUIModeFromUIIntent treats a missing or empty value as
        /// "InitMode".
        /// </summary>
        public static string ParamKey_ResumeMode = "ResumeMode";

        /// <summary>
        /// Set from the intent by GetRepeatGuideParamFromIntent. The level-up guide chains into the
        /// training panel, and the unlock-ship flag is also passed on to the ship manager screen.
        /// </summary>
        bool m_isInCaptainLevelUpRepeatGuide = false;
        bool m_isInCaptainUnlockShipRepeatGuide = false;

        /// <summary>
        /// Bool intent params that request a repeat guide. They are read once and then reset to
        /// false in the intent.
        /// </summary>
        public const string ParamKey_IsCaptainLevelUp = "IsCaptainLevelUp";

        public const string ParamKey_IsCaptainUnlockShip = "IsCaptainUnlockShip";
        
        /// <summary>
        /// The training and retire panels stay null until their buttons are first clicked, and
        /// later clicks reuse the same instances.
        /// </summary>
        private CaptainUITask m_captainUITask;
        private ShipHangarBGUITask m_shipModelBGTask;
        private CaptainListUITask m_captainListTask;
        private CaptainTrainingUITask m_captainTrainingTask;
        private CaptainRetireUITask m_captainRetireTask;
        /// <summary>
        /// Cleared on pause and stop. It is recovered from the intent on resume, or from the list's
        /// current selection when the intent holds none.
        /// </summary>
        private LBStaticHiredCaptain m_selCaptain;
        /// <summary>
        /// Non-null while an item info popup opened from training or retire is being tracked. It is
        /// dropped when the popup closes or moves to another screen.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;

        /// <summary>
        /// Only set to true, by the three load callbacks below. IsLoadAllResCompleted needs all of
        /// them.
        /// </summary>
        private bool m_isCaptainUITaskResourceLoadComplete;
        private bool m_isCaptainListUITaskResourceLoadComplete;
        private bool m_isCaptainShipBGTaskResouceLoadComplete;

        /// <summary>
        /// Exposed only through the LayerDescArray and UICtrlDescArray overrides. The visible
        /// layers belong to the child tasks.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray;
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;

        public CaptainManagerUITask(string name) :
               base(typeof(CaptainManagerUITask).Name)
        {
        }

        /// <summary>
        /// A null intent leaves both flags unchanged. Writing false back into the intent means a
        /// later resume with the same intent does not replay the guide.
        /// </summary>
        public void GetRepeatGuideParamFromIntent(UIIntentCustom intent)
        {
            if (intent != null)
            {
                m_isInCaptainLevelUpRepeatGuide = intent.GetStructParam<bool>(ParamKey_IsCaptainLevelUp);
                m_isInCaptainUnlockShipRepeatGuide = intent.GetStructParam<bool>(ParamKey_IsCaptainUnlockShip);
                intent.SetParam(ParamKey_IsCaptainLevelUp, false);
                intent.SetParam(ParamKey_IsCaptainUnlockShip, false);
            }
        }

        /// <summary>
        /// Called from OnShowWndAnimEnd. If a normal user guide is running, both flags are cleared
        /// first, so neither branch runs. In the unlock-ship branch the callback receives isClick,
        /// and StopRepeatGuide(!isClick) keeps the flag only when the ship button was actually
        /// clicked. That kept flag is what OnCaptainShipButtonClick passes to the ship manager
        /// screen.
        /// </summary>
        public void RepeatGuideStepOne()
        {
            if(UserGuideUITask.IsInUserGuide())
            {
                StopRepeatGuide(true);
            }
            if (m_isInCaptainLevelUpRepeatGuide)
            {
                RectTransform levelUpButtonRT = m_captainUITask.GetTrianButtonRect();
                RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(m_captainUITask.GetLayerCamera(), levelUpButtonRT, RepeatGuideStepTwo, true);
            }
            else if(m_isInCaptainUnlockShipRepeatGuide)
            {
                RectTransform shipModelRT = m_captainUITask.GetShipShowButton();
                RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(m_captainUITask.GetLayerCamera(), shipModelRT, (isClick)=> { this.StopRepeatGuide(!isClick); }, true);
            }
        }

        /// <summary>
        /// isInRect false means the tap missed the highlighted train button, so the level-up guide
        /// ends. Otherwise the second highlight, on the third memoirs book of the training panel,
        /// is deferred by 10 ticks through ExecAfterTicks. If m_captainTrainingTask is still null
        /// by then, no second highlight appears. Any result of the second highlight stops the
        /// guide.
        /// </summary>
        public void RepeatGuideStepTwo(bool isInRect)
        {
            if(isInRect == false)
            {
                m_isInCaptainLevelUpRepeatGuide = false;
                return;
            }
            base.ExecAfterTicks(()=> 
            {
                if (m_captainTrainingTask != null)
                {
                    RectTransform memoirsRT = m_captainTrainingTask.GetThirdMemoirsBookRect();
                    RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(m_captainTrainingTask.GetLayerCamera(), memoirsRT, (isClick)=> { this.StopRepeatGuide(true); }, true);
                }
            }, 10);
        }

        /// <summary>
        /// Passing false does nothing. Passing true clears both guide flags.
        /// </summary>
        private void StopRepeatGuide(bool stop)
        {
            if(stop)
            {
                m_isInCaptainLevelUpRepeatGuide = false;
                m_isInCaptainUnlockShipRepeatGuide = false;
            }
        }

        /// <summary>
        /// Wraps retIntent in a returnable intent so that BackToPreUI and ReturnToPrevUI can go
        /// back to it. The resume mode is forced to "InitMode" so the screen never reopens in
        /// training or retire mode. On failure it logs and returns null.
        /// </summary>
        public static CaptainManagerUITask StartReturnableCaptainManagerUITask(UIIntent retIntent, LBStaticHiredCaptain selCaptain = null, Action<bool> onEnd = null)
        {
            var intent = new UIIntentReturnable(retIntent, TaskName);
            if (selCaptain != null)
            {
                intent.SetParam(ParamKey_SelectedCaptain, selCaptain);
            }
            intent.SetParam(ParamKey_ResumeMode, "InitMode");
            CaptainManagerUITask ret = UIManager.Instance.StartUITask(intent, true, false, null, onEnd) as CaptainManagerUITask;
            if (ret == null)
            {
                Debug.Log("CapatainManagerUITask start fail");
            }
            return ret;
        }
        /// <summary>
        /// When retIntent already targets this task, the existing intent is rewritten with InitMode
        /// and the new captain and then returned to. Otherwise a fresh returnable task is started.
        /// The casts assume retIntent is a UIIntentCustom in the first branch.
        /// </summary>
        public static void StartCaptainManagerUITaskFromShipManageUI(UIIntent retIntent, LBStaticHiredCaptain selCaptain)
        {
            if (retIntent.TargetTaskName == CaptainManagerUITask.TaskName)
            {
                ((UIIntentCustom)retIntent).SetParam(ParamKey_ResumeMode, "InitMode");
                ((UIIntentCustom)retIntent).SetParam(ParamKey_SelectedCaptain, selCaptain);
                UIManager.Instance.ReturnUITask(retIntent);
            }
            else
            {
                CaptainManagerUITask.StartReturnableCaptainManagerUITask(retIntent, selCaptain);
            }
        }

        /// <summary>
        /// Does nothing until the background task has been started.
        /// </summary>
        public void BlockBGInput(bool isBlock)
        {
            if (m_shipModelBGTask != null)
            {
                m_shipModelBGTask.BlockInput(isBlock);
            }
        }

        /// <summary>
        /// The order matters. If no captain is selected yet, m_selCaptain is taken from the list
        /// task and written into the intent before the detail panel and the background are built
        /// from it. A failure of the list aborts the start, while failures of the detail panel or
        /// the background are only logged. Each child gets its load-complete callback as the
        /// redirect action.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            bool ret = base.OnStart(intent, onPipelineEnd);
            if (!ret)
            {
                Debug.LogError("Fail to start CaptainManagerUITask!");
                return false;
            }

            if (!StartCaptainListUITask(OnLoadAllResCompletedInCaptainListUITask))
            {
                Debug.LogError("Fail to start CaptainListUITask!");
                return false;
            }

            if (m_selCaptain == null)
            {
                m_selCaptain = m_captainListTask.CurrentSelectedCaptain;
                UIIntentCustom curIntent = CurrentIntent as UIIntentCustom;
                curIntent.SetParam(ParamKey_SelectedCaptain, m_selCaptain);
            }

            if (!StartCaptainUITask(OnLoadAllResCompletedInCaptainUITask,"InitMode"))
            {
                Debug.LogError("Fail to start CaptainUITask!");
            }

            if (!StartShipModelBGTask(OnLoadAllResCompletedInCaptainShipBGTask))
            {
                Debug.LogError("Fail to start CaptainManageBGTask!");
            }

            GetRepeatGuideParamFromIntent(intent as UIIntentCustom);

            return ret;
        }

        /// <summary>
        /// The mode decides which side panel to resume. "RetireMode" and "TrainingMode" are only
        /// entered after the matching button handler has created that panel. The list is restarted
        /// if it was paused; otherwise only its selection event is re-hooked, and that hook removes
        /// the handler before adding it again. The background and the detail panel are restarted
        /// without load callbacks, and the resolved captain is written back into the intent.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_selCaptain = GetCurrCaptainFromUIIntent(intent);
            GetRepeatGuideParamFromIntent(intent as UIIntentCustom);
            string resumeMode = GetResumeUIModeFromUIIntent(intent as UIIntentCustom);
            if (m_captainListTask.State == Task.TaskState.Paused)
            {
                StartCaptainListUITask();
            }
            else
            {
                RegisterCaptainListUIEvents();
            }

            if (m_selCaptain == null)
            {
                m_selCaptain = m_captainListTask.CurrentSelectedCaptain;
            }

            if (resumeMode == "RetireMode")
            {
                m_captainRetireTask.Resume();
            }
            else if (resumeMode == "TrainingMode")
            {
                m_captainTrainingTask.Resume();
            }
            StartShipModelBGTask();
            StartCaptainUITask(null, resumeMode);
            if (intent != null)
            {
                (intent as UIIntentCustom).SetParam(ParamKey_SelectedCaptain, m_selCaptain);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Looks up the intent's captain by instance id in the player's hired captains, to detect a
        /// captain that no longer exists. If it is gone, the selection is cleared, and the screen
        /// either returns (with no captains left) or restarts the list. Otherwise the update
        /// pipeline runs on the new intent with input enabled.
        /// </summary>
        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            LBStaticHiredCaptain curCaptain = GetCurrCaptainFromUIIntent(intent);
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc.GetLBHiredCaptainManagement().GetCaptainByInstanceId(curCaptain.GetInstanceId()) == null)
            {
                m_selCaptain = null;
                if (pc.GetLBHiredCaptainManagement().GetCaptainList().Count == 0)
                {
                    ReturnToPrevUI();
                    return false;
                }
                else
                {
                    return StartCaptainListUITask(OnLoadAllResCompletedInCaptainUITask);
                }
            }
            else
            {
                // we do not want to update captainUI when the UITask is need to return from ItemSimpleInfoUITaskEnterAnotherUITask
                if (m_itemSimpleInfoUITask == null || m_itemSimpleInfoUITask.State != Task.TaskState.Running)
                {
                    m_captainUITask.SwitchToMode("InitMode");
                }
                EnableUIInput(true);
                return StartUpdatePipeLine(intent, false, false, true, onPipelineEnd);
            }
        }

        /// <summary>
        /// Unhooks events and pauses the detail, training and retire panels. The list and the
        /// background are not paused here. The selection is cleared so that OnResume re-reads it
        /// from the intent.
        /// </summary>
        protected override void OnPause()
        {
            UnregisterUIEvents();
            m_captainUITask.Pause();
            if (m_captainTrainingTask != null)
            {
                m_captainTrainingTask.Pause();
            }
            if (m_captainRetireTask != null)
            {
                m_captainRetireTask.Pause();
            }
            m_selCaptain = null;
            base.OnPause();
        }

        /// <summary>
        /// Stops every child task that exists, including the training and retire panels if they
        /// were ever opened.
        /// </summary>
        protected override void OnStop()
        {
            UnregisterUIEvents();
            if (m_captainUITask != null)
            {
                m_captainUITask.Stop();
            }
            if (m_captainListTask != null)
            {
                m_captainListTask.Stop();
            }
            if (m_shipModelBGTask != null)
            {
                m_shipModelBGTask.Stop();
            }
            if (m_captainTrainingTask != null)
            {
                m_captainTrainingTask.Stop();
            }
            if (m_captainRetireTask != null)
            {
                m_captainRetireTask.Stop();
            }
            m_selCaptain = null;
            base.OnStop();
        }

        private void RegisterUIEvents()
        {
            RegisterCaptainUIEvents();
            RegisterCaptainListUIEvents();
        }

        /// <summary>
        /// Called from OnPause and OnStop. Start and resume hook the events again through
        /// StartCaptainUITask and the list registration.
        /// </summary>
        private void UnregisterUIEvents()
        {
            UnregisterCaptainUIEvents();
            UnRegisterCaptainListUIEvents();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// Re-reads the captain from m_currIntent. OnCaptainSelectionChanged stores the new captain
        /// in the intent before starting its update pipeline, so the cached value follows the list.
        /// </summary>
        protected override void UpdateDataCache()
        {
            m_selCaptain = GetCurrCaptainFromUIIntent(m_currIntent);
        }

        protected override void CheckLayerDescArray(List<LayerDesc> layerDescArray)
        {

        }

        /// <summary>
        /// Intentionally empty: the child tasks draw all captain data.
        /// </summary>
        protected override void UpdateView()
        {
        }

        /// <summary>
        /// Sets the stacking order from bottom to top: detail panel, list, function-lock overlay,
        /// the detail panel's confirm panel, then whichever of retire, training and item popup is
        /// running, with the popup on top.
        /// </summary>
        protected override void PostUpdateView()
        {
            EnableUIInput(true); // to make sure enable UI input before MessageBox show
            m_captainUITask.BringLayerToTop();
            m_captainListTask.BringLayerToTop();
            GameFunctionLockAndUnlockUITask.Instance.BringToTop(m_captainUITask);
            m_captainUITask.BringConfirmPanelLayerToTop();
            if (m_captainRetireTask != null && m_captainRetireTask.State == Task.TaskState.Running)
            {
                m_captainRetireTask.BringToTop();
            }
            if (m_captainTrainingTask != null && m_captainTrainingTask.State == Task.TaskState.Running)
            {
                m_captainTrainingTask.BringToTop();
            }
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.State == Task.TaskState.Running)
            {
                m_itemSimpleInfoUITask.BringToTop();
            }
        }

        /// <summary>
        /// Combines the base check with the three child flags. This means whichever child finishes
        /// loading last triggers completion.
        /// </summary>
        protected override bool IsLoadAllResCompleted()
        {
            return base.IsLoadAllResCompleted()
                && m_isCaptainUITaskResourceLoadComplete
                & m_isCaptainListUITaskResourceLoadComplete
                && m_isCaptainShipBGTaskResouceLoadComplete;
        }

        /// <summary>
        /// Only on the init pipeline: each child is told that its redirected load has come back
        /// before the base completes the load.
        /// </summary>
        protected override void PostOnLoadAllResCompleted()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                m_shipModelBGTask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                m_captainUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                m_captainListTask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
            }
            base.PostOnLoadAllResCompleted();
        }

        /// <summary>
        /// Builds a fresh intent carrying the selected captain (if any) and the target mode. It
        /// reassigns m_captainUITask and hooks its events. OnPause unhooks them first, so a resume
        /// adds each handler once.
        /// </summary>
        private bool StartCaptainUITask(Action redirectAction = null, string mode = "InitMode")
        {
            UIIntentCustom captainUIIntent = new UIIntentCustom(CaptainUITask.TaskName);

            if (m_selCaptain != null)
            {
                captainUIIntent.SetParam(CaptainUITask.ParamKey_SelectedCaptain, m_selCaptain);
            }
            captainUIIntent.TargetMode = mode;

            m_captainUITask = UIManager.Instance.StartUITask(captainUIIntent, false, false, redirectAction) as CaptainUITask;

            RegisterCaptainUIEvents();

            return m_captainUITask != null;
        }

        /// <summary>
        /// Uses += without a prior -=, so it relies on UnregisterCaptainUIEvents running between
        /// two calls. The normal and user-guide variants of the ship and training clicks go to the
        /// same handlers.
        /// </summary>
        private void RegisterCaptainUIEvents()
        {
            if (m_captainUITask != null)
            {
                m_captainUITask.EventOnBackButtonClick += OnBackButtonClick;
                m_captainUITask.EventOnBGButtonClick += OnBGButtonClick;
                m_captainUITask.EventOnCaptainShipButtonClick += OnCaptainShipButtonClick;
                m_captainUITask.EventOnCaptainShipButtonClickOnUserGuide += OnCaptainShipButtonClick;
                m_captainUITask.EventOnCaptainTrainingButtonClick += OnCaptainTrainingButtonClick;
                m_captainUITask.EventOnCaptainTrainingButtonClickOnUserGuide += OnCaptainTrainingButtonClick;
                m_captainUITask.EventOnCaptainRetireButtonClick += OnCaptainRetireButtonClick;
                m_captainUITask.EventOnCaptainWingManButtonClick += OnCaptainInterveneButtonClick;
                m_captainUITask.EventOnCaptainLearnFeatButtonClick += OnCaptainLearnFeatButtonClick;
                m_captainUITask.EventOnCaptainFeatItemClick += OnCaptainFeatItemClick;
                m_captainUITask.EventOnWingManShipItemClick += OnWingManShipItemClick;
                m_captainUITask.EventOnWndShowAnimEnd += OnShowWndAnimEnd;
                m_captainUITask.EventOnUpgradeButtonClick += OnUpgradeButtonClick;
            }
        }

        private void UnregisterCaptainUIEvents()
        {
            if (m_captainUITask != null)
            {
                m_captainUITask.EventOnBackButtonClick -= OnBackButtonClick;
                m_captainUITask.EventOnBGButtonClick -= OnBGButtonClick;
                m_captainUITask.EventOnCaptainShipButtonClick -= OnCaptainShipButtonClick;
                m_captainUITask.EventOnCaptainShipButtonClickOnUserGuide -= OnCaptainShipButtonClick;
                m_captainUITask.EventOnCaptainTrainingButtonClick -= OnCaptainTrainingButtonClick;
                m_captainUITask.EventOnCaptainTrainingButtonClickOnUserGuide -= OnCaptainTrainingButtonClick;
                m_captainUITask.EventOnCaptainRetireButtonClick -= OnCaptainRetireButtonClick;
                m_captainUITask.EventOnCaptainWingManButtonClick -= OnCaptainInterveneButtonClick;
                m_captainUITask.EventOnCaptainLearnFeatButtonClick -= OnCaptainLearnFeatButtonClick;
                m_captainUITask.EventOnCaptainFeatItemClick -= OnCaptainFeatItemClick;
                m_captainUITask.EventOnWingManShipItemClick -= OnWingManShipItemClick;
                m_captainUITask.EventOnWndShowAnimEnd -= OnShowWndAnimEnd;
                m_captainUITask.EventOnUpgradeButtonClick -= OnUpgradeButtonClick;
            }
        }

        /// <summary>
        /// Same pattern as StartCaptainUITask: it reassigns m_captainListTask and hooks the
        /// selection event. It returns false when the manager did not return a CaptainListUITask.
        /// </summary>
        private bool StartCaptainListUITask(Action redirectAction = null)
        {
            UIIntentCustom captainListIntent = new UIIntentCustom(CaptainListUITask.TaskName);
            if (m_selCaptain != null)
            {
                captainListIntent.SetParam(CaptainListUITask.ParamKey_SelectedCaptain, m_selCaptain);
            }

            m_captainListTask = UIManager.Instance.StartUITask(captainListIntent, false, false, redirectAction) as CaptainListUITask;

            RegisterCaptainListUIEvents();

            return m_captainListTask != null;
        }

        /// <summary>
        /// Removing the handler before adding it keeps exactly one subscription. This matters
        /// because OnResume calls it on a list that is still running.
        /// </summary>
        private void RegisterCaptainListUIEvents()
        {
            if (m_captainListTask != null)
            {
                m_captainListTask.EventOnCaptainSelectionChanged -= OnCaptainSelectionChanged;
                m_captainListTask.EventOnCaptainSelectionChanged += OnCaptainSelectionChanged;
            }
        }

        private void UnRegisterCaptainListUIEvents()
        {
            if (m_captainListTask != null)
            {
                m_captainListTask.EventOnCaptainSelectionChanged -= OnCaptainSelectionChanged;
            }
        }

        /// <summary>
        /// With a selected captain, the background gets the LOD0 art path of that captain's current
        /// ship under the Ships asset folder. Without one, no ship path is set. The background
        /// always starts in "CaptainManageMode".
        /// </summary>
        private bool StartShipModelBGTask(Action redirectAction = null)
        {
            UIIntentCustom captainManageBGIntent = new UIIntentCustom(ShipHangarBGUITask.TaskName);
            string shipResPath = string.Empty;

            if (m_selCaptain != null)
            {
                ConfigDataSpaceShipInfo configDataSpaceShipInfo = m_selCaptain.GetCurrShipConfigInfo();
                shipResPath = CommonLogicUtil.GetShipArtLOD0ResFullPath("Assets/GameProject/RuntimeAssets/Ships/", configDataSpaceShipInfo.ArtResource);
                captainManageBGIntent.SetParam(ShipHangarBGUITask.ParamKey_SelectShipResPath, shipResPath);
            }
            captainManageBGIntent.TargetMode = "CaptainManageMode";
            m_shipModelBGTask = UIManager.Instance.StartUITask(captainManageBGIntent, false, false, redirectAction) as ShipHangarBGUITask;

            return m_shipModelBGTask != null;
        }

        /// <summary>
        /// Each of the three load callbacks sets its own flag and completes the parent only when
        /// all flags and the base check pass.
        /// </summary>
        private void OnLoadAllResCompletedInCaptainListUITask()
        {
            m_isCaptainListUITaskResourceLoadComplete = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        private void OnLoadAllResCompletedInCaptainUITask()
        {
            m_isCaptainUITaskResourceLoadComplete = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        private void OnLoadAllResCompletedInCaptainShipBGTask()
        {
            m_isCaptainShipBGTaskResouceLoadComplete = true;
            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        /// <summary>
        /// A null selection, for example after the list changes, leaves the screen through
        /// BackToPreUI. Otherwise any open training or retire panel is paused because it belongs to
        /// the previous captain, and the background ship and detail panel switch to the new
        /// captain. The captain is then stored in the intent so that the update pipeline's
        /// UpdateDataCache picks it up.
        /// </summary>
        public void OnCaptainSelectionChanged(LBStaticHiredCaptain selCaptain)
        {
            if (selCaptain == null)
            {
                BackToPreUI();
                return;
            }

            if (m_captainTrainingTask != null)
            {
                m_captainTrainingTask.Pause();
            }

            if (m_captainRetireTask != null)
            {
                m_captainRetireTask.Pause();
            }

            ConfigDataSpaceShipInfo configDataSpaceShipInfo = selCaptain.GetCurrShipConfigInfo();
            string shipResPath = CommonLogicUtil.GetShipArtLOD0ResFullPath("Assets/GameProject/RuntimeAssets/Ships/", configDataSpaceShipInfo.ArtResource);
            m_shipModelBGTask.UpdateCaptainManageBGShip(shipResPath);
            m_captainUITask.UpdateSelectedCaptainInfo(selCaptain);
            EnableUIInput(true);

            UIIntentCustom currIntent = CurrentIntent as UIIntentCustom;
            currIntent.SetParam(ParamKey_SelectedCaptain, selCaptain);
            StartUpdatePipeLine(currIntent, false, false, true);
        }       

        public void OnCaptainShipButtonClick()
        {
            OnCaptainShipButtonClick(null);
        }

        /// <summary>
        /// Ignored while UI input is disabled. After the detail panel's hide animation, the captain
        /// is copied into a local before Pause(), because OnPause sets m_selCaptain to null. The
        /// ship manager then gets the index of the current ship in the captain's ship list, the
        /// unlock-ship guide flag, the previous task's intent, and this task's intent.
        /// </summary>
        public void OnCaptainShipButtonClick(Action<bool> onEnd)
        {
            if (!IsUIInputEnable) return;
            GameFunctionLockAndUnlockUITask.Instance.SetVisible(m_captainUITask, false);

            m_captainUITask.HideCaptainUI(() =>
            {
                LBStaticHiredCaptain captain = m_selCaptain;
                Pause();
                CaptainShipManageUITask.StartCaptainShipManagerUITask(captain, captain.GetShipList().IndexOf(captain.GetCurrShip()), null, m_isInCaptainUnlockShipRepeatGuide, ((UIIntentReturnable)m_currIntent).PrevTaskIntent, m_currIntent,onEnd);
            });
        }

        /// <summary>
        /// The upgrade button opens the same ship management screen.
        /// </summary>
        public void OnUpgradeButtonClick()
        {
            OnCaptainShipButtonClick();
        }

        public void OnCaptainTrainingButtonClick()
        {
            OnCaptainTrainingButtonClick(null);
        }

        /// <summary>
        /// Requires a selected captain. The detail panel is put in "TrainingMode", and the passed
        /// delegate switches it back to "InitMode". Only the first training task instance gets its
        /// item-info and training start/end handlers. Later clicks keep that instance and ignore
        /// the returned one.
        /// </summary>
        public void OnCaptainTrainingButtonClick(Action<bool> onEnd)
        {
            if (!IsUIInputEnable) return;

            EnableUIInput(false);

            m_captainUITask.SwitchToMode("TrainingMode");
            CaptainTrainingUITask ret = CaptainTrainingUITask.StartCaptainTrainingUITask(m_selCaptain.GetInstanceId(), delegate ()
              {
                  m_captainUITask.SwitchToMode("InitMode");
              },
              onEnd);
            if (m_captainTrainingTask == null)
            {
                m_captainTrainingTask = ret;
                m_captainTrainingTask.EventOnShowItemSimpleInfo += this.ShowItemSimpleInfo;
                m_captainTrainingTask.EventOnCloseItemSimpleInfo += this.CloseItemSimpleInfo;
                m_captainTrainingTask.EventOnCaptainTrainStart += OnCaptainTrainStart;
                m_captainTrainingTask.EventOnCaptainTrainEnd += OnCaptainTrainEnd;
            }

            EnableUIInput(true);
        }

        /// <summary>
        /// Blocks UI input globally, under this task's name, while training runs. OnCaptainTrainEnd
        /// restores it.
        /// </summary>
        private void OnCaptainTrainStart()
        {
            UIManager.Instance.GlobalUIInputEnable(Name, false);
        }

        private void OnCaptainTrainEnd()
        {
            UIManager.Instance.GlobalUIInputEnable(Name, true);
        }

        /// <summary>
        /// Checks run in order, and the first match shows a tip and aborts: wingman, delegate
        /// mission, station tech work, station production, then any other station work. The wingman
        /// message is read from the config string table directly, and the others through
        /// StringFormatUtil. The retire panel's first callback restores "InitMode", and the second
        /// refreshes the captain list.
        /// </summary>
        public void OnCaptainRetireButtonClick()
        {
            Debug.Log("CaptainManagerUITask OnCaptainRetireButtonClick");
            if (!IsUIInputEnable) return;
            ProjectXPlayerContext pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc.GetLBHiredCaptainManagement().IsCaptainWingMan(m_selCaptain))
            {
                ClientConfigDataLoader clientConfigDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
                string msg = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(clientConfigDataLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_HiredCaptainRetireFail_WingManRetire).ValueStrKey);
                TipWindowUITask.ShowTipWindow(msg);
                return;
            }
            else if (m_selCaptain.IsInDelegateMission())
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_HiredCaptainRetireFail_Working));
                return;
            }
            else if (m_selCaptain.IsInStationWorkingOnTech())
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_HiredCaptainRetireFail_WorkingOnTech));
                return;
            }
            else if (m_selCaptain.IsInStationWorkingOnProduction())
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_HiredCaptainRetireFail_WorkingOnProduction));
                return;
            }
            else if (m_selCaptain.IsInStationWorking())
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(EllaLio.ConfigData.StringTableId.StringTableId_HiredCaptainRetireFail_InStationWorking));
                return;
            }

            EnableUIInput(false);

            m_captainUITask.SwitchToMode("RetireMode");
            CaptainRetireUITask ret = CaptainRetireUITask.StartCaptainRetireUITask(m_selCaptain.GetInstanceId(), delegate ()
            {
                m_captainUITask.SwitchToMode("InitMode");
            },
            delegate ()
            {
                m_captainListTask.RefreshCaptainList();
            });
            if (m_captainRetireTask == null)
            {
                m_captainRetireTask = ret;
                m_captainRetireTask.EventOnShowItemSimpleInfo += this.ShowItemSimpleInfo;
                m_captainRetireTask.EventOnCloseItemSimpleInfo += this.CloseItemSimpleInfo;
            }

            EnableUIInput(true);
        }

        public void OnCaptainInterveneButtonClick()
        {
            
        }

        public void OnCaptainLearnFeatButtonClick()
        {
            
        }

        public void OnBackButtonClick()
        {
            if (!IsUIInputEnable) return;
            BackToPreUI();
        }

        /// <summary>
        /// Without a returnable intent there is no screen to return to. Everything is hidden and
        /// paused, and the space station screen is started instead.
        /// </summary>
        private void BackToPreUI()
        {
            UIIntentReturnable retIntent = m_currIntent as UIIntentReturnable;
            if (retIntent == null)
            {
                PauseCaptainManagerTask(() =>
                {
                    UIManager.Instance.StartUITask(new UIIntent(SpaceStationUITask.TaskName));
                });
            }
            else
            {
                ReturnToPrevUI();
            }
        }

        public void OnBGButtonClick()
        {
           
        }

        public void OnCaptainDetailInfoButtonClick()
        {
           
        }

        public void OnCaptainFeatItemClick(LBNpcCaptainFeats feat)
        {
           
        }

        public void OnWingManShipItemClick(ILBStoreItemClient ship, Vector3 pos)
        {

        }

        /// <summary>
        /// If the popup already shows an item of the same type and config id, the reference is only
        /// dropped and no popup opens. Otherwise the detail panel's current mode is stored as the
        /// resume mode, so that a return reopens training or retire. The popup's existing handlers
        /// are then replaced with the single enter-another-task handler.
        /// </summary>
        private void ShowItemSimpleInfo(ILBStoreItemClient item, Vector3 pos, string mode, ItemSimpleInfoUITask.PositionType posType, bool isShowItemObtainSource)
        {
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(item.GetItemType(), ClientStoreItemBaseHelper.GetItemConfigId(item.GetItemType(), item.GetConfigInfo<object>())))
            {
                m_itemSimpleInfoUITask = null;
                return;
            }
            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(item, m_currIntent, true, pos, mode, posType, isShowItemObtainSource,null,null,true);
            var curIntent = CurrentIntent as UIIntentCustom;
            if (curIntent != null)
            {
                curIntent.SetParam(ParamKey_ResumeMode, m_captainUITask.GetTaskMode());
            }
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
        }

        /// <summary>
        /// When the popup navigates away, the background is paused for the star map. For any other
        /// target it keeps running, but with its ship cleared through an empty path. The detail
        /// panel, the list and this task are then paused, and the popup reference is dropped.
        /// </summary>
        protected void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            if (taskName != StarMapManagerUITask.TaskName)
            {
                m_shipModelBGTask.UpdateCaptainManageBGShip(string.Empty);
            }
            else
            {
                m_shipModelBGTask.Pause();
            }
            m_captainUITask.Pause();
            m_captainListTask.Pause();
            m_itemSimpleInfoUITask = null;
            Pause();
        }

        /// <summary>
        /// Only forgets the popup; closing the popup's UI is not done here.
        /// </summary>
        protected void CloseItemSimpleInfo()
        {
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask = null;
            }
        }
        /// <summary>
        /// Starts the repeat guide once the detail panel's show animation has ended.
        /// </summary>
        protected void OnShowWndAnimEnd()
        {
            RepeatGuideStepOne();
        }
        /// <summary>
        /// Returns null for a non-custom intent, a missing key, or a value that is not an
        /// LBStaticHiredCaptain.
        /// </summary>
        protected LBStaticHiredCaptain GetCurrCaptainFromUIIntent(UIIntent intent)
        {
            UIIntentCustom intentCustom = intent as UIIntentCustom;
            if (intentCustom == null)
            {
                return null;
            }

            object paramObj = null;
            if (intentCustom.TryGetParam<object>(ParamKey_SelectedCaptain, out paramObj))
            {
                LBStaticHiredCaptain ret = paramObj as LBStaticHiredCaptain;
                return ret;
            }
            return null;
        }

        /// <summary>
        /// Returns null only for a null intent, and "InitMode" for a missing or empty value. For
        /// example, after ShowItemSimpleInfo stores "TrainingMode", OnResume resumes the training
        /// panel.
        /// </summary>
        protected string GetResumeUIModeFromUIIntent(UIIntentCustom intent)
        {
            if (intent == null)
            {
                return null;
            }

            string ret = intent.GetClassParam<string>(ParamKey_ResumeMode);
            if (string.IsNullOrEmpty(ret))
            {
                ret = "InitMode";
            }

            return ret;
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        static Action onh;

        /// <summary>
        /// Training and retire are paused, and the list is hidden, right away. The list, the
        /// background and this task are paused, and endAction runs, only after the detail panel's
        /// hide animation finishes. The function-lock overlay is hidden first so it does not stay
        /// on screen during the animation.
        /// </summary>
        private void PauseCaptainManagerTask(Action endAction)
        {
            GameFunctionLockAndUnlockUITask.Instance.SetVisible(m_captainUITask, false);
            if (m_captainTrainingTask != null)
            {
                m_captainTrainingTask.Pause();
            }
            if (m_captainRetireTask != null)
            {
                m_captainRetireTask.Pause();
            }
            m_captainUITask.HideCaptainUI(() =>
            {
                m_captainListTask.Pause();
                m_shipModelBGTask.Pause();
                Pause();
                if (endAction != null)
                {
                    endAction();
                }
            });
            m_captainListTask.SetShowState(false);
        }

        /// <summary>
        /// The return target is read from m_currIntent inside the callback, after this task has
        /// been paused. A non-returnable intent falls back to the space station screen.
        /// </summary>
        private void ReturnToPrevUI()
        {
            PauseCaptainManagerTask(() =>
            {
                UIIntentReturnable retIntent = m_currIntent as UIIntentReturnable;
                if (retIntent != null)
                {
                    UIManager.Instance.ReturnUITask(retIntent.PrevTaskIntent);
                }
                else
                {
                    UIManager.Instance.StartUITask(new UIIntent(SpaceStationUITask.TaskName));
                }
            });
        }
    }
}

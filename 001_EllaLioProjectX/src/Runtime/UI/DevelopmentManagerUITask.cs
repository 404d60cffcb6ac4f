/*
 * Runs the development screen by starting three child UI tasks (background, selection and
 * transformation), each with its own load-complete callback, and subscribing to their request
 * events. The init pipeline finishes only after this task's own resources and all three children
 * report loaded. UpdateView shows the manager panel and starts whichever child m_subPanelType
 * selects. Child events change m_subPanelType or the child intents and then rerun the update
 * pipeline. The ParamKeyResetTask flag on this task's intent is consumed by InitParams and passed
 * on to both sub-panel intents; stop, pause and resume are forwarded to the children.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;


namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 研发系统主界面
    /// </summary>
    public partial class DevelopmentManagerUITask : UITaskBase
    {
        /// <summary>
        /// 面板类型
        /// </summary>
        public enum SubPanelType
        {
            SelectionPanel = 0,
            TransformationPanel = 1,
        }

        #region Task

        public const string TaskName = "DevelopmentManagerUITask";
        /// <summary>
        /// Bool intent key. When true on this task's intent, InitParams switches back to the
        /// selection panel and sets the same key on both sub-panel intents;
        /// OnRequestOpenTransformationPanel also sets it on the transformation intent.
        /// </summary>
        public const string ParamKeyResetTask = "ParamKeyResetTask";

        /// <summary>
        /// State names passed to CreateDevelopmentManagerPanelProcess to pick the manager panel's
        /// show or close animation.
        /// </summary>
        private const string ManagerPanelStateShow = "Show";
        private const string ManagerPanelStateClose = "Close";

        /// <summary>
        /// The name argument is ignored; the base always gets the class name, which equals
        /// TaskName.
        /// </summary>
        public DevelopmentManagerUITask(string name)
            :base(typeof(DevelopmentManagerUITask).Name)
        {

        }

        /// <summary>
        /// The children must be created before InitParams runs, because InitParams writes into
        /// their CurrentIntent when the reset flag is set. base.OnStart comes last, once every
        /// handler is attached.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            //初始化背景面板
            UIIntentCustom backGroundIntent = new UIIntentCustom("DevelopmentBgUITask");
            // The background always starts in Idle; later states arrive through
            // OnRequestBgTaskChange.
            backGroundIntent.SetParam("ParamKeyBackGroundStateType", DevelopmentBgUITask.BackGroundStateType.Idle);
            m_backGroundUITask = UIManager.Instance.StartUITask(backGroundIntent, false, false, OnDevelopmentBgUITaskResLoadComplete) as DevelopmentBgUITask;
            m_backGroundUITask.EventOnRequestOpenPreviewHintPanel += OnRequestOpenPreviewHintPanel;
            m_backGroundUITask.EventOnRequestOpenResultHintPanel += OnRequestOpenResultHintPanel;

            //初始化选择面板
            UIIntentCustom selectionIntent = new UIIntentCustom("DevelopmentSelectionUITask");
            m_selectionPanelUITask = UIManager.Instance.StartUITask(selectionIntent, false, false, OnDevelopmentSelectionUITaskResLoadComplete) as DevelopmentSelectionUITask;
            m_selectionPanelUITask.EventOnRequestOpenTransformationPanel += OnRequestOpenTransformationPanel;
            m_selectionPanelUITask.EventOnRequestSetSystemDescriptionButtonState += OnRequestSetSystemDescriptionButtonState;

            //初始化改造界面
            UIIntentCustom transformationIntent = new UIIntentCustom("DevelopmentTransformationUITask");
            m_transformationPanelUITask = UIManager.Instance.StartUITask(transformationIntent, false, false, OnDevelopmeentTransformationUITaskResLoadComplete) as DevelopmentTransformationUITask;
            // The transformation panel drives most shared behaviour (closing, showing, background
            // changes, intent lookup) through these events rather than by calling this task
            // directly.
            m_transformationPanelUITask.EventOnRequestCloseAllPanels += OnRequestCloseDevelopmentPanel;
            m_transformationPanelUITask.EventOnRequestShowOrHideAllPanels += OnRequestShowOrHideAllPanels;
            m_transformationPanelUITask.EventOnRequestReturnToPreviousPanel += OnRequestTransformationPanelReturnToPreviousPanel;
            m_transformationPanelUITask.EventOnRequestGetIntent += OnRequestGetIntent;
            m_transformationPanelUITask.EventOnRequestGetUIBackgroundManager += OnRequestGetUIBackgroundManager;
            m_transformationPanelUITask.EventOnRequestBgTaskChange += OnRequestBgTaskChange;
            m_transformationPanelUITask.EventOnNotifyTransformationSuccess += OnTransformationSuccess;

            InitParams(intent as UIIntentCustom);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            if (m_backGroundUITask != null)
                m_backGroundUITask.Stop();
            if (m_selectionPanelUITask != null)
                m_selectionPanelUITask.Stop();
            if (m_transformationPanelUITask != null)
                m_transformationPanelUITask.Stop();    
            StopAllDevelopmentSounds();
            base.OnStop();
        }

        /// <summary>
        /// Only the two sub-panels are paused here; the background is paused separately in
        /// OnBackButtonClick.
        /// </summary>
        protected override void OnPause()
        {
            if (m_selectionPanelUITask != null)
                m_selectionPanelUITask.Pause();
            if (m_transformationPanelUITask != null)
                m_transformationPanelUITask.Pause();
            StopAllDevelopmentSounds();
            base.OnPause();
        }

        /// <summary>
        /// Re-reads the reset flag from the new intent before the update pipeline runs, so
        /// UpdateView sees the right sub-panel. MainLayer is pushed only when it is not already in
        /// the stack, so it is never pushed twice.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitParams(intent as UIIntentCustom);
            m_backGroundUITask.Resume();
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
                SceneManager.Instance.PushLayer(MainLayer);
            return base.OnResume(intent, onPipelineEnd);
        }

        #endregion Task

        #region Refresher / Listener

        protected override bool IsLoadAllResCompleted()
        {
            // On the init pipeline, all three child flags must also be set. Update and resume
            // pipelines check only the base resources, because the children are already loaded.
            if (m_currPipeLineCtx.m_isInitPipeLine)
                return base.IsLoadAllResCompleted() && m_initSelectionPanelSuccess && m_initTransformationPanelSuccess && m_initBackGroundSuccess;
            else
                return base.IsLoadAllResCompleted();
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            // Only after the init load are the children told to return from the redirected
            // pipeline, and that happens before the base sets up this task's layer state.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                m_selectionPanelUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                m_transformationPanelUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                m_backGroundUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
            }
            base.InitLayerStateOnLoadAllResCompleted();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // The controller is fetched after the base call and before the button listeners are
            // registered, because those listeners are set on it.
            AutomationInitUIControllers();
            m_developmentManagertUIController.SetButtonClickListener("m_backButton", OnBackButtonClick);
            m_developmentManagertUIController.SetButtonClickListener("m_bindMoneyAddButton", OnBindMoneyAddClick);
            m_developmentManagertUIController.SetButtonClickListener("m_tradeMoneyAddButton", OnTradeMoneyAddClick);
        }

        /// <summary>
        /// 自动匹配所有控制器
        /// </summary>
        private void AutomationInitUIControllers()
        {
            // Only the first controller is used, matching the single entry in m_uiCtrlDescArray.
            // If the array is empty, the field stays null.
            if (m_uiCtrlArray.Length >= 1)
                m_developmentManagertUIController = m_uiCtrlArray[0] as DevelopmentManagerUIController;
        }

        protected override void UpdateView()
        {
            // A serial wrapper holding a single parallel child; all the actual work runs in
            // parallel inside mainProcess.
            var newProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial);

            SetSystemDescriptionButtonState();
            // The 3D layer blur is on only while the selection panel is active; switching to
            // transformation turns it off.
            SceneManager.Instance.Enable3DLayerBlur(SubPanelType.SelectionPanel == m_subPanelType);
            // The background sound starts only on init or resume, not on updates that just switch
            // sub-panels, so it is not restarted on each switch.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_DevelopmentNormal);
            }

            //数值动画播放
            SetCurrencyValues();

            var mainProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel);
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                // The manager panel show animation plays only on init or resume; on a sub-panel
                // switch it is already visible.
                mainProcess.AddChild(m_developmentManagertUIController.CreateDevelopmentManagerPanelProcess(ManagerPanelStateShow, false));
            }
            switch (m_subPanelType)
            {
                case SubPanelType.SelectionPanel:
                    // Selection path: start the selection task with its current intent, then
                    // return the background to Idle. onEnd is handed to UpdateBgTask, so this
                    // child ends only after the background transition.
                    var selectPanelProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, new CustomUIProcess.UIProcessExecutor((onEnd) =>
                    {
                        UIManager.Instance.StartUITask(m_selectionPanelUITask.CurrentIntent, false, false, null, (res) =>
                        {
                            m_backGroundUITask.UpdateBgTask(DevelopmentBgUITask.BackGroundStateType.Idle, null, null, onEnd);
                        });
                    }));
                    mainProcess.AddChild(selectPanelProcess);
                    break;
                case SubPanelType.TransformationPanel:
                    // Transformation path: the background is left as it is, because the
                    // transformation panel changes it itself through EventOnRequestBgTaskChange.
                    var transformationPanelProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, new CustomUIProcess.UIProcessExecutor((onEnd) =>
                    {
                        UIManager.Instance.StartUITask(m_transformationPanelUITask.CurrentIntent, false, false, null, onEnd);
                    }));
                    mainProcess.AddChild(transformationPanelProcess);
                    break;
                default:
                    break;
            }
            newProcess.AddChild(mainProcess);
            PlayUIProcess(newProcess);
        }

        #endregion Refresher / Listener

        #region HandleLogic

        /// <summary>
        /// 接收：关闭所有面板
        /// </summary>
        private void OnRequestCloseDevelopmentPanel(bool immediateComplate, Action onEnd)
        {
            Debug.Log("DevelopmentManagerUITask.OnRequestCloseDevelopmentPanel");
            // Hides every panel, then pauses this task; the process result is ignored, and the
            // caller's onEnd runs after Pause.
            ShowOrHideAllPanel(false, immediateComplate, (res) => 
            {
                Pause();
                if (onEnd != null)
                    onEnd();
            });
        }

        /// <summary>
        /// 接收：显示或隐藏所有面板
        /// </summary>
        private void OnRequestShowOrHideAllPanels(bool isShow, bool immediateComplate, Action onEnd)
        {
            Debug.Log("DevelopmentManagerUITask.OnRequestShowOrHideAllPanel");
            ShowOrHideAllPanel(isShow, immediateComplate, (res) => 
            {
                if (onEnd != null)
                    onEnd();
            });
        }

        /// <summary>
        /// 接收：改造界面返回之前界面
        /// </summary>
        private void OnRequestTransformationPanelReturnToPreviousPanel()
        {
            Debug.Log("DevelopmentManagerUITask.OnRequestTransformationPanelReturnToPreviousPanel");
            // Rerunning the update pipeline with SelectionPanel restarts the selection task and
            // resets the background to Idle.
            m_subPanelType = SubPanelType.SelectionPanel;
            StartUpdatePipeLine();
        }

        /// <summary>
        /// 接收：打开改造界面
        /// </summary>
        private void OnRequestOpenTransformationPanel(object nodeInfos, object nodeInfo)
        {
            Debug.Log("DevelopmentManagerUITask.OnRequestOpenTransformationPanel");
            // The reset flag and node data are written to the transformation intent before the
            // pipeline runs, so StartUITask in UpdateView starts the panel with them. Both values
            // are passed through untyped.
            m_subPanelType = SubPanelType.TransformationPanel;
            UIIntentCustom transformationIntent = m_transformationPanelUITask.CurrentIntent as UIIntentCustom;
            transformationIntent.SetParam(ParamKeyResetTask, true);
            transformationIntent.SetParam("ParamKeySetNodeInfos", nodeInfos);
            transformationIntent.SetParam("ParamKeySetProjectInfo", nodeInfo);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Gives the caller this task's current intent through the callback; nothing is returned if
        /// the callback is null.
        /// </summary>
        private void OnRequestGetIntent(Action<UIIntent> onGetIntent)
        {
            Debug.Log("DevelopmentManagerUITask.OnRequestGetIntent");
            if (onGetIntent != null)
                onGetIntent(m_currIntent);
        }

        private void OnRequestBgTaskChange(DevelopmentBgUITask.BackGroundStateType backGroundType, string previewIconStr, FakeLBStoreItem item, Action<bool> onEnd)
        {
            Debug.Log("DevelopmentManagerUITask.OnRequestBgTaskChange");
            m_backGroundUITask.UpdateBgTask(backGroundType, previewIconStr, item, onEnd);
        }

        /// <summary>
        /// The background's hint-panel requests are sent on to the transformation panel and
        /// silently dropped if it does not exist.
        /// </summary>
        private void OnRequestOpenPreviewHintPanel()
        {
            if (m_transformationPanelUITask == null)
                return;
            Debug.Log("DevelopmentManagerUITask.OnRequestOpenPreviewHintPanel");
            m_transformationPanelUITask.OpenPreviewHintPanel();
        }

        private void OnRequestOpenResultHintPanel()
        {
            if (m_transformationPanelUITask == null)
                return;
            Debug.Log("DevelopmentManagerUITask.OnRequestOpenResultHintPanel");
            m_transformationPanelUITask.OpenResultHintPanel();
        }

        /// <summary>
        /// Lets the selection panel override the help button. The next UpdateView resets it to the
        /// default for the current sub-panel.
        /// </summary>
        private void OnRequestSetSystemDescriptionButtonState(bool isShow, SystemFuncDescType funcType)
        {
            Debug.Log("DevelopmentManagerUITask.OnRequestSetSystemDescriptionButtonState");
            m_developmentManagertUIController.m_systemDescriptionCtrl.ShowOrHideButton(isShow);
            m_developmentManagertUIController.m_systemDescriptionCtrl.SetCurrSystemFuncDescType(funcType);
        }

        /// <summary>
        /// Each request builds a new background manager bound to the background task's current
        /// intent.
        /// </summary>
        private void OnRequestGetUIBackgroundManager(System.Action<IUIBackgroundManager> onGetBackground)
        {
            Debug.Log("DevelopmentManagerUITask.OnRequestGetUIBackgroundManager");
            if (onGetBackground != null)
                onGetBackground(CreateBackgroupManager());
        }

        /// <summary>
        /// Re-reads both balances so the header matches the character's values after a
        /// transformation.
        /// </summary>
        private void OnTransformationSuccess()
        {
            //刷新头部数值
            SetCurrencyValues();
        }

        #endregion HandleLogic

        #region UIEvent

        private void OnBackButtonClick(UIControllerBase ctrl)
        {
            // Input is ignored while UI input is disabled, so the panels cannot be closed twice
            // while an animation is playing.
            if (!IsUIInputEnable)
            {
                return;
            }
            Debug.Log("DevelopmentManagerUITask.OnBackButtonClick");
            // Hide with animation first; only then pause this task and the background and leave. A
            // returnable intent goes back to its previous task, and any other intent goes to the
            // basic UI task.
            ShowOrHideAllPanel(false, false, (res) => 
            {
                Pause();
                if (m_backGroundUITask != null)
                    m_backGroundUITask.Pause();
                var returnIntent = m_currIntent as UIIntentReturnable;
                if (returnIntent != null)
                {
                    UIManager.Instance.ReturnUITask(returnIntent.PrevTaskIntent);
                }
                else
                {
                    CommonUITaskHelper.ReturnToBasicUITask();
                }
            });
        }

        private void OnBindMoneyAddClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            Debug.Log("DevelopmentManagerUITask.OnBindMoneyAddClick");
            // This task pauses only when the helper reports true; otherwise it stays active.
            CommonUITaskHelper.ToAddCurrency(CurrencyType.CurrencyType_BindMoney, CurrentIntent, (ret) => 
            {
                if (ret == true)
                {
                    Pause();
                }
            });
        }

        private void OnTradeMoneyAddClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            Debug.Log("DevelopmentManagerUITask.OnTradeMoneyAddClick");
            CommonUITaskHelper.ToAddCurrency(CurrencyType.CurrencyType_TradeMoney, CurrentIntent, (ret) => 
            {
                if (ret == true)
                {
                    Pause();
                }
            });
        }

        #endregion UIEvent

        #region Method

        /// <summary>
        /// Consumes the reset flag. When it is true, the view returns to the selection panel and
        /// both sub-panel intents get the flag so they reset the next time they are started. The
        /// key on this intent is then set to null.
        /// </summary>
        private void InitParams(UIIntentCustom intentCustom)
        {
            if (intentCustom.GetStructParam<bool>(ParamKeyResetTask))
            {
                m_subPanelType = SubPanelType.SelectionPanel;
                UIIntentCustom selectionIntent = m_selectionPanelUITask.CurrentIntent as UIIntentCustom;
                selectionIntent.SetParam(ParamKeyResetTask, true);
                UIIntentCustom transformationIntent = m_transformationPanelUITask.CurrentIntent as UIIntentCustom;
                transformationIntent.SetParam(ParamKeyResetTask, true);
                intentCustom.SetParam(ParamKeyResetTask, null);
            }
        }

        private void OnDevelopmentSelectionUITaskResLoadComplete()
        {
            // The four loads (this task plus three children) finish in any order. Whichever
            // finishes last makes IsLoadAllResCompleted pass, and that triggers
            // OnLoadAllResCompleted.
            m_initSelectionPanelSuccess = true;
            if (IsLoadAllResCompleted())
                OnLoadAllResCompleted();
        }

        private void OnDevelopmeentTransformationUITaskResLoadComplete()
        {
            m_initTransformationPanelSuccess = true;
            if (IsLoadAllResCompleted())
                OnLoadAllResCompleted();
        }

        private void OnDevelopmentBgUITaskResLoadComplete()
        {
            m_initBackGroundSuccess = true;
            if (IsLoadAllResCompleted())
                OnLoadAllResCompleted();
        }

        /// <summary>
        /// Builds one parallel process that animates the manager panel and tells both sub-panels to
        /// show or hide, whichever one is active. When the process ends, its bool result goes to
        /// onFunctionEnd.
        /// </summary>
        private void ShowOrHideAllPanel(bool isShow, bool immediateComplate, Action<bool> onFunctionEnd)
        {
            var mainProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel);
            // 显示管理面板
            mainProcess.AddChild(m_developmentManagertUIController.CreateDevelopmentManagerPanelProcess(isShow ? ManagerPanelStateShow : ManagerPanelStateClose, immediateComplate));
            // 显示选择面板
            var selectionPanelProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, new CustomUIProcess.UIProcessExecutor((onEnd) =>
            {
                m_selectionPanelUITask.ShowOrHideSelectionPanel(isShow, immediateComplate, onEnd);
            }));
            mainProcess.AddChild(selectionPanelProcess);
            // 显示改造面板
            var transformationPanelProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, new CustomUIProcess.UIProcessExecutor((onEnd) =>
            {
                m_transformationPanelUITask.ShowOrHideTransformationPanel(isShow, immediateComplate, onEnd);
            }));
            mainProcess.AddChild(transformationPanelProcess);

            // 播放流程
            PlayUIProcess(mainProcess, true, (process, b) => 
            {
                if (onFunctionEnd != null)
                    onFunctionEnd(b);
            }, false);
        }

        /// <summary>
        /// Binds a new manager to the background task's intent, so it acts on that task.
        /// </summary>
        private DevelopmentBGUIBackgroupManager CreateBackgroupManager()
        {
            var manager = new DevelopmentBGUIBackgroupManager();
            manager.SetManagerIntent(m_backGroundUITask.CurrentIntent);
            return manager;
        }

        private void SetSystemDescriptionButtonState()
        {
            // The help button is always re-shown on update, and its description type follows the
            // active sub-panel.
            m_developmentManagertUIController.m_systemDescriptionCtrl.ShowOrHideButton(true);
            switch (m_subPanelType)
            {
                case SubPanelType.SelectionPanel:
                    m_developmentManagertUIController.m_systemDescriptionCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_DevelopmentSelection);
                    break;
                case SubPanelType.TransformationPanel:
                    m_developmentManagertUIController.m_systemDescriptionCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_DevelopmentTransformation);
                    break;
                default:
                    break;
            }
        }

        private void SetCurrencyValues()
        {
            // Reads both balances from the player's character; the context is cast to
            // ProjectXPlayerContext, and the cast result is used without a check.
            var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockCharacterBase charBase = playerContext.GetLBCharacter();
            var bindMoney = charBase.GetBindMoney();
            var tradeMoney = charBase.GetTradeMoney();
            m_developmentManagertUIController.SetCurrencyValues(bindMoney, tradeMoney);
        }

        /// <summary>
        /// Stops all four development sounds, not only the Normal one started in UpdateView,
        /// because other sounds may be playing.
        /// </summary>
        private void StopAllDevelopmentSounds()
        {
            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_DevelopmentNormal);
            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_DevelopmentInProcess);
            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_DevelopmentReady);
            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_DevelopmentTransformation);
        }

        #endregion Method

        #region Property

        protected override LayerDesc[] LayerDescArray { get { return m_layerDescArray; } }
        protected override UIControllerDesc[] UICtrlDescArray { get { return m_uiCtrlDescArray; } }

        #endregion Property

        #region UIComponet

        /// <summary>
        /// One UI layer and one controller attached at its root; m_attachLayerName must match
        /// m_layerName exactly.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = { new LayerDesc { m_layerName = "DevelopmentManagerUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Development_ABS/DevelopmentManagerUIPrefab.prefab", m_isUILayer = true } };
        private readonly UIControllerDesc[] m_uiCtrlDescArray = { new UIControllerDesc { m_attachLayerName = "DevelopmentManagerUILayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.DevelopmentManagerUIController"), m_ctrlName = "DevelopmentManagerUIController" } };

        /// <summary>
        /// Set by the child load callbacks and never cleared here, so they only matter during the
        /// init pipeline check.
        /// </summary>
        private bool m_initSelectionPanelSuccess;
        private bool m_initTransformationPanelSuccess;
        private bool m_initBackGroundSuccess;

        private DevelopmentSelectionUITask m_selectionPanelUITask;
        private DevelopmentTransformationUITask m_transformationPanelUITask;
        private DevelopmentBgUITask m_backGroundUITask;

        private SubPanelType m_subPanelType;

        private DevelopmentManagerUIController m_developmentManagertUIController;

        #endregion UIComponet
    }
}

/*
 * Shows a modal hint box that carries a grade-limit text and two buttons, go-on and return. The
 * static Show packs the text and both callbacks into a custom intent under fixed keys and asks the
 * UI manager to start this task in its single mode. When the controllers are created, both buttons
 * are wired to private handlers. On a view update the text is read back from the current intent
 * and passed to the main controller, and then the show effect plays. Each button handler fetches
 * its own callback from that same intent, invokes it, then plays the close effect.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System;

namespace EllaLio.ProjectX.Runtime.UI {
    public class WormholeGradeHintBoxUITask : UITaskBase {
        public WormholeGradeHintBoxUITask(string name)
           : base(name) {
            // One layer and one controller are declared; the controller's attach layer name must
            // match the layer name exactly, and the attach path "./" puts it at the layer's root.
            this.m_layerDescArray = new LayerDesc[1]
            {
                new LayerDesc()
                {
                    m_layerName = "WormholeGradeHintBoxUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/StarMap_ABS/WormholeGradeHintBoxUIPrefab.prefab",
                    m_isUILayer = true
                }
            };
            this.m_uiCtrlDescArray = new UIControllerDesc[1]
            {
                new UIControllerDesc()
                {
                    m_attachLayerName = "WormholeGradeHintBoxUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.WormholeGradeHintBoxUIController"),
                    m_ctrlName = "WormholeGradeHintBoxUIController"
                }
            };
        }

        public const string TaskName = "WormholeGradeHintBoxUITask";

        /// <summary>
        /// Either callback may be null, since both handlers check before invoking. If no task is
        /// returned, the failure is only logged and the caller gets no signal.
        /// </summary>
        public static void Show(string normalInfo, Action onGoOnClick = null, Action onReturnClick = null) {
            UIIntentCustom uiIntent = new UIIntentCustom(TaskName, WormholeGradeHintBoxMode);
            uiIntent.SetParam(GradeLimit, normalInfo);
            uiIntent.SetParam(OnReturnClick, onReturnClick);
            uiIntent.SetParam(OnGoOnClick, onGoOnClick);
            uiIntent.TargetMode = WormholeGradeHintBoxMode;
            UITaskBase task = UIManager.Instance.StartUITask(uiIntent);
            if (task == null) {
                CommonLogHelper.LogImp.ErrorLog(true, "WormholeGradeHintBox failed!");
            }
        }

        /// <summary>
        /// The mode must be registered here because Show sets it as the intent's target mode.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt() {
            base.InitlizeBeforeManagerStartIt();

            // 注册所有支持的模式
            RegisterModesDefine(WormholeGradeHintBoxMode);
        }

        protected override void InitAllUIControllers() {
            base.InitAllUIControllers();
            // Only the first controller is used. If it is not a WormholeGradeHintBoxUIController,
            // m_mainCtrl stays null and neither button gets a listener.
            if (this.m_uiCtrlArray.Length != 0) {
                this.m_mainCtrl = this.m_uiCtrlArray[0] as WormholeGradeHintBoxUIController;
                if (this.m_mainCtrl != null) {
                    this.m_mainCtrl.SetButtonClickListener("m_goOnButton", this.GoOnButtonClick);
                    this.m_mainCtrl.SetButtonClickListener("m_returnButton", this.ReturnButtonClick);
                }
            }
        }

        /// <summary>
        /// Any mode other than the registered one leaves the view untouched.
        /// </summary>
        protected override void UpdateView() {
            switch(m_currMode) {
                case WormholeGradeHintBoxMode:
                    this.UpdateWormholeGrade();
                    break;
                default:
                    break;
            }
        }

        protected override void OnStop() {
            // The controller is cleared before the base stop logic runs, and only when it was set.
            if (m_mainCtrl) {
                m_mainCtrl.Clear();
            }
            base.OnStop();
        }

        private void UpdateWormholeGrade() {
            UIIntentCustom uiIntent = this.m_currIntent as UIIntentCustom;
            if (uiIntent == null) {
                CommonLogHelper.LogImp.ErrorLog(true, "WormholeGradeHintBoxUITask.UpdateWormholeGradeHintBoxInfo failed, the UIIntent is not a UIIntentCustom");
                return;
            }
            // This reads the text that Show stored under GradeLimit. m_mainCtrl is not
            // null-checked here, unlike in OnStop.
            var gradeLimit = uiIntent.GetClassParam<string>(GradeLimit);
            m_mainCtrl.SetRecommendGrade(gradeLimit);
            this.SetMainWindowState(true);
        }

        private void GoOnButtonClick(UIControllerBase ctrl) {
            UIIntentCustom uiIntent = this.m_currIntent as UIIntentCustom;
            if (uiIntent == null) {
                CommonLogHelper.LogImp.ErrorLog(true, "WormholeGradeHintBoxUITask.UpdateWormholeGradeHintBoxInfo failed, the UIIntent is not a UIIntentCustom");
                return;
            }
            var onGoOnClick = uiIntent.GetClassParam<Action>(OnGoOnClick);
            if (onGoOnClick != null) onGoOnClick();
            // The close effect plays after the callback, whether or not a callback was supplied.
            SetMainWindowState(false);
        }

        private void ReturnButtonClick(UIControllerBase ctrl) {
            UIIntentCustom uiIntent = this.m_currIntent as UIIntentCustom;
            if (uiIntent == null) {
                CommonLogHelper.LogImp.ErrorLog(true, "WormholeGradeHintBoxUITask.UpdateWormholeGradeHintBoxInfo failed, the UIIntent is not a UIIntentCustom");
                return;
            }
            // The local name says go-on, but it holds the return callback stored under
            // OnReturnClick.
            var onGoOnClick = uiIntent.GetClassParam<Action>(OnReturnClick);
            if (onGoOnClick != null) onGoOnClick();
            SetMainWindowState(false);
        }

        /// <summary>
        /// Wraps a single show or close effect from the controller in a parallel state process. The
        /// optional action runs in the completion callback, which ignores isComplete. No caller
        /// here passes an action.
        /// </summary>
        private void SetMainWindowState(bool isShow = true, System.Action action = null) {
            UIPlayingEffectInfo mainWidnowInOrOutHide = m_mainCtrl.CreateShowOrCloseUIEffectInfo(isShow);
            CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo[] {mainWidnowInOrOutHide}
            );
            this.PlayUIProcess(process, true, (UIProcess uiProcess, bool isComplete) => {
                if(action != null) {
                    action();
                }
            }, false);
        }

        protected override LayerDesc[] LayerDescArray {
            get {
                return this.m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray {
            get {
                return this.m_uiCtrlDescArray;
            }
        }

        // 定义所有的小模式的名字
        private const string WormholeGradeHintBoxMode = "WormholeGradeHintBox_NormalMode";

        /// <summary>
        /// These keys link Show's SetParam calls to the GetClassParam reads in the handlers, so the
        /// constant values only need to be unique among this intent's parameters.
        /// </summary>
        private const string OnGoOnClick = "OnGoOnClick";

        private const string OnReturnClick = "onReturnClick";

        private WormholeGradeHintBoxUIController m_mainCtrl;

        private const string GradeLimit = "GradeLimit";

        private readonly LayerDesc[] m_layerDescArray;

        private readonly UIControllerDesc[] m_uiCtrlDescArray;
    }
}

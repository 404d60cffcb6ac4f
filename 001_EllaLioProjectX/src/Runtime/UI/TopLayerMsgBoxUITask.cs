/*
 * Static ShowMsgBox overloads pack the message texts, the optional confirm and cancel callbacks
 * and a cancel-button flag into a UIIntentCustom under string keys, then ask UIManager to start
 * the task named TaskName. When the view updates in its one registered mode, the task pushes its
 * prefab layer onto the scene stack if it is not already there, hands the texts to the
 * MsgBoxUIController and plays a show effect. A button click reads its callback and clears both
 * callback params on the intent. It then plays a close effect, and only when that effect finishes
 * does it pause the task and run the callback. ShowMsgBoxWithErrorCode turns an error code into
 * localized text and goes through the first overload.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using System;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TopLayerMsgBoxUITask : ZendaNex.Runtime.UI.UITaskBase
    {
        public TopLayerMsgBoxUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// The cancel button appears only when isNeedCancelButton is true. No cancel callback is
        /// stored, so a cancel click in this form only plays the close effect.
        /// </summary>
        public static void ShowMsgBox(string normalInfo, bool isNeedCancelButton = false,
            Action onMsgBoxConfirm = null)
        {
            // UpdateMsgBoxInfo and the click handlers read these params back by the same string
            // keys, so the keys written here must match those reads.
            var normalInfoIntent = new ZendaNex.Runtime.UI.UIIntentCustom(TaskName);
            normalInfoIntent.SetParam(NormalMsg, normalInfo);
            normalInfoIntent.SetParam(OnMsgBoxConfirm, onMsgBoxConfirm);
            normalInfoIntent.SetParam(IsNeedCancelButton, isNeedCancelButton);

            // This is the only mode registered in InitlizeBeforeManagerStartIt, and UpdateView
            // does nothing for any other mode.
            normalInfoIntent.TargetMode = MsgBoxModeNormalMode;

            // A null result means the manager did not start the task. The failure is only logged,
            // so the caller gets no exception and no box is shown.
            var task = ZendaNex.Runtime.UI.UIManager.Instance.StartUITask(normalInfoIntent);
            if (task == null)
            {
                ProjectX.Common.CommonLogHelper.LogImp.ErrorLog(true, "ShowTopLayerMsgBoxUITask failed!");
            }
        }

        /// <summary>
        /// This form always shows the cancel button, and both callbacks are optional.
        /// </summary>
        public static void ShowMsgBox(string normalInfo,
            Action onMsgBoxConfirm = null, Action onMsgBoxCancelClick = null)
        {
            var normalInfoIntent = new ZendaNex.Runtime.UI.UIIntentCustom(TaskName);
            normalInfoIntent.SetParam(NormalMsg, normalInfo);
            normalInfoIntent.SetParam(OnMsgBoxConfirm, onMsgBoxConfirm);
            normalInfoIntent.SetParam(OnMsgBoxCancelClick, onMsgBoxCancelClick);
            normalInfoIntent.SetParam(IsNeedCancelButton, true);

            normalInfoIntent.TargetMode = MsgBoxModeNormalMode;

            var task = ZendaNex.Runtime.UI.UIManager.Instance.StartUITask(normalInfoIntent);
            if (task == null)
            {
                ProjectX.Common.CommonLogHelper.LogImp.ErrorLog(true, "ShowTopLayerMsgBoxUITask failed!");
            }
        }

        /// <summary>
        /// Adds extra and title texts to the message; the cancel button is always shown.
        /// </summary>
        public static void ShowMsgBox(string normalInfo, string extraInfo, string titleInfo,
            Action onMsgBoxConfirm = null, Action onMsgBoxCancelClick = null)
        {
            var normalInfoIntent = new ZendaNex.Runtime.UI.UIIntentCustom(TaskName);
            normalInfoIntent.SetParam(NormalMsg, normalInfo);
            normalInfoIntent.SetParam(ExtraMsg, extraInfo);
            normalInfoIntent.SetParam(TitleMsg, titleInfo);
            normalInfoIntent.SetParam(OnMsgBoxConfirm, onMsgBoxConfirm);
            normalInfoIntent.SetParam(OnMsgBoxCancelClick, onMsgBoxCancelClick);
            normalInfoIntent.SetParam(IsNeedCancelButton, true);

            normalInfoIntent.TargetMode = MsgBoxModeNormalMode;

            var task = ZendaNex.Runtime.UI.UIManager.Instance.StartUITask(normalInfoIntent);
            if (task == null)
            {
                ProjectX.Common.CommonLogHelper.LogImp.ErrorLog(true, "ShowTopLayerMsgBoxUITask failed!");
            }
        }

        /// <summary>
        /// On a missing entry the lookup falls back to the entry stored under int.MinValue and logs
        /// the missing code. For example, an unknown code 42 shows that fallback entry's text. If
        /// localizing the key yields null or empty, no box is shown and onMsgBoxConfirm is never
        /// run.
        /// </summary>
        public static void ShowMsgBoxWithErrorCode(int errCode, Action onMsgBoxConfirm = null)
        {
            var configData = ConfigDataLoader.GetConfigDataErrorCodeTip(errCode);
            if (configData == null)
            {
                configData = ConfigDataLoader.GetConfigDataErrorCodeTip(int.MinValue);
                UnityEngine.Debug.LogError("TipWindowUITask::ShowTipWindowWithErrorCode Find errCode Tip Fail: " + errCode);
            }

            string tips = StringTableProvider.GetStringInDefaultStringTable(configData.ValueStrKey);
            if (!string.IsNullOrEmpty(tips))
            {
                ShowMsgBox(tips, false, onMsgBoxConfirm);
            }
        }

        /// <summary>
        /// Registering the mode before the manager starts the task makes the TargetMode set by
        /// ShowMsgBox one that the task knows.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine(MsgBoxModeNormalMode);
        }

        /// <summary>
        /// Returns true without reading the intent or calling onPipelineEnd.
        /// </summary>
        public override bool OnNewIntent(ZendaNex.Runtime.UI.UIIntent intent, Action<bool> onPipelineEnd)
        {
            return true;
        }

        /// <summary>
        /// The null check covers the case where InitAllUIControllers found no MsgBoxUIController.
        /// </summary>
        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.Clear();
            }

            base.OnStop();
        }

        /// <summary>
        /// The first created controller becomes the main one and gets both button listeners. If the
        /// array is empty or the cast fails, m_mainCtrl stays null and no listeners are set.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length != 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as MsgBoxUIController;
                if (m_mainCtrl != null)
                {
                    m_mainCtrl.SetButtonClickListener(nameof(m_mainCtrl.m_confirmButton), OnConfirmButtonClick);
                    m_mainCtrl.SetButtonClickListener(nameof(m_mainCtrl.m_cancelButton), OnCancelButtonClick);
                }
            }
        }

        protected override void UpdateView()
        {
            switch (m_currMode)
            {
                case MsgBoxModeNormalMode:
                    // Pushing only when the layer is not already InStack keeps the same layer from
                    // being pushed twice when a new intent reaches a box that is already showing.
                    if (MainLayer.State != ZendaNex.Runtime.Scene.SceneLayerBase.LayerState.InStack)
                    {
                        ZendaNex.Runtime.Scene.SceneManager.Instance.PushLayer(MainLayer);
                    }
                    UpdateMsgBoxInfo();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The cancel flag picks between a two-button layout and a confirm-only layout. The texts
        /// go to the controller before the show effect is played.
        /// </summary>
        private void UpdateMsgBoxInfo()
        {
            ZendaNex.Runtime.UI.UIIntentCustom intent = m_currIntent as ZendaNex.Runtime.UI.UIIntentCustom;
            if (intent == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "MsgBoxUITask.UpdateMsgBoxInfo failed, the UIIntent is not a UIIntentCustom");
                return;
            }

            var normalInfo = intent.GetClassParam<string>(NormalMsg);
            var extraInfo = intent.GetClassParam<string>(ExtraMsg);
            var titleInfo = intent.GetClassParam<string>(TitleMsg);
            // The bool is read with GetStructParam, while the reference-type params are read with
            // GetClassParam.
            var isShowCannelButton = intent.GetStructParam<bool>(IsNeedCancelButton);

            m_mainCtrl.OnShowMsgBoxStart(normalInfo, extraInfo, titleInfo);
            var showProcessInfo = m_mainCtrl.CreateShowBothOrConfirmProcess(isShowCannelButton);
            var process = ZendaNex.Runtime.UI.UIProcessFactory.CreateCommonUIStateEffectProcess(
                ZendaNex.Runtime.UI.UIProcess.ProcessExecMode.Parallel, showProcessInfo);
            PlayUIProcess(process, true);
        }

        /// <summary>
        /// Clicks are ignored while UI input is disabled. The callback is read before both callback
        /// params are set to null, so the intent no longer holds either one afterwards.
        /// </summary>
        private void OnConfirmButtonClick(ZendaNex.Runtime.UI.UIControllerBase ctrl)
        {
            UnityEngine.Debug.Log("OnConfirmButtonClick");
            if (IsUIInputEnable == false)
            {
                return;
            }
            ZendaNex.Runtime.UI.UIIntentCustom intent = m_currIntent as ZendaNex.Runtime.UI.UIIntentCustom;
            if (intent == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "MsgBoxUITask.OnConfirmButtonClick failed, m_currIntent is not a UIIntentCustom");
                return;
            }
            var onMsgBoxConfirm = intent.GetClassParam<Action>(OnMsgBoxConfirm);
            intent.SetParam(OnMsgBoxConfirm, null);
            intent.SetParam(OnMsgBoxCancelClick, null);
            if (onMsgBoxConfirm == null)
            {
                CommonLogHelper.LogImp.DebugLog(false, "MsgBoxUITask.OnConfirmButtonClick has not any callback, " +
                    "do you forget to set the 'OnMsgBoxConfirm' param on UIIntent?");
                // Passing the cancel-button flag makes the close effect match the layout that was
                // shown. Without a callback the task still pauses once the effect ends.
                SetMainWindowState(intent.GetStructParam<bool>(IsNeedCancelButton), () => Pause());
                return;
            }

            // The confirm callback runs from the completion of the close process, not straight
            // away on click.
            var needCancelButton = intent.GetStructParam<bool>(IsNeedCancelButton);
            SetMainWindowState(needCancelButton, () =>
            {
                //需要在确认按钮回调前关闭任务，不然如果点击确认回调里提示弹框就会被自己关掉
                Pause();
                onMsgBoxConfirm();
            });
        }

        /// <summary>
        /// With a callback, the cancel path always closes as the two-button layout. Without one, it
        /// plays the close effect with default arguments and has no completion action.
        /// </summary>
        private void OnCancelButtonClick(ZendaNex.Runtime.UI.UIControllerBase ctrl)
        {
            UnityEngine.Debug.Log("OnCancelButtonClick");

            if (IsUIInputEnable == false)
            {
                return;
            }
            ZendaNex.Runtime.UI.UIIntentCustom intent = m_currIntent as ZendaNex.Runtime.UI.UIIntentCustom;
            if (intent == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "MsgBoxUITask.onMsgBoxCancelClick failed, m_currIntent is not a UIIntentCustom");
                return;
            }

            var onMsgBoxCancelClick = intent.GetClassParam<Action>(OnMsgBoxCancelClick);
            intent.SetParam(OnMsgBoxConfirm, null);
            intent.SetParam(OnMsgBoxCancelClick, null);
            if (onMsgBoxCancelClick == null)
            {
                CommonLogHelper.LogImp.DebugLog(false, "MsgBoxUITask.onMsgBoxCancelClick has not any callback, " +
                    "do you forget to set the 'OnMsgBoxConfirm' param on UIIntent?");
                SetMainWindowState();
                return;
            }
            SetMainWindowState(true, () =>
            {
                //所有点击事件都需要在弹框回调前关闭任务，不然如果点击确认回调里提示弹框就会被自己关掉
                Pause();
                onMsgBoxCancelClick();
            });
        }

        /// <summary>
        /// Builds the close effect for both buttons or for confirm only and plays it in parallel.
        /// The completion callback runs action whatever value isComplete has.
        /// </summary>
        private void SetMainWindowState(bool isClose = true, Action action = null)
        {
            var showProcessInfo = m_mainCtrl.CreatCloseBothOrConfirmProcess(isClose);
            var process = ZendaNex.Runtime.UI.UIProcessFactory.CreateCommonUIStateEffectProcess(
                ZendaNex.Runtime.UI.UIProcess.ProcessExecMode.Parallel, showProcessInfo);
            PlayUIProcess(process, true, (uiProcess, isComplete) =>
            {
                if (action != null)
                {
                    action();
                }
            });
        }


        /// <summary>
        /// These descriptors tell the base class which prefab layer to load and which controller to
        /// create on it.
        /// </summary>
        protected override LayerDesc[] LayerDescArray => m_layerDescArray;
        protected override UIControllerDesc[] UICtrlDescArray => m_uiCtrlDescArray;

        const string MsgBoxModeNormalMode = "MsgBoxMode_NormalMode";
        /// <summary>
        /// These are the param keys shared by the static builders, which write them, and the
        /// instance methods, which read them.
        /// </summary>
        const string NormalMsg = "NormalMsg";
        const string ExtraMsg = "ExtraMsg";
        const string TitleMsg = "TitleMsg";
        const string OnMsgBoxConfirm = "OnMsgBoxConfirm";
        const string OnMsgBoxCancelClick = "onMsgBoxCancelClick";
        const string IsNeedCancelButton = "IsNeedCancelButton";

        /// <summary>
        /// Set in InitAllUIControllers. UpdateMsgBoxInfo and SetMainWindowState use it and expect
        /// it to be set.
        /// </summary>
        MsgBoxUIController m_mainCtrl = null;

        readonly LayerDesc[] m_layerDescArray = new LayerDesc[1]
        {
            new LayerDesc()
            {
                m_layerName = "TopLayerMsgBoxUIPrefab",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/TopLayerMsgBoxUIPrefab.prefab",
                m_isUILayer = true
            }
        };

        readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[1]
        {
            new UIControllerDesc()
            {
                // This must equal m_layerName above, so the controller is created at the root of
                // that prefab and ends up as m_uiCtrlArray[0].
                m_attachLayerName = "TopLayerMsgBoxUIPrefab",
                m_attachPath = "./",
                m_ctrlTypeDNName = new ZendaNex.Runtime.TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.MsgBoxUIController"),
                m_ctrlName = "MsgBoxUIController"
            }
        };

        /// <summary>
        /// Every intent built by the ShowMsgBox overloads names this task.
        /// </summary>
        public const string TaskName = "TopLayerMsgBoxUITask";
    }
}

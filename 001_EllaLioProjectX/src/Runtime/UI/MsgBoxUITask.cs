/*
 * Shows a message box from anywhere through static helpers. They pack the texts, the confirm and
 * cancel callbacks and the cancel-button flag into a custom intent, then start this task in its
 * single normal mode. When the view updates, the task pushes its layer if needed, hands the texts
 * to MsgBoxUIController and plays the matching show state. A button click clears both stored
 * callbacks and plays the matching close state. Only after that effect finishes does it pause the
 * task and run the chosen callback.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class MsgBoxUITask : UITaskBase
    {
        /// <summary>
        /// The only mode this task registers; UpdateView does nothing for any other mode.
        /// </summary>
        private const string MsgBoxModeNormalMode = "MsgBoxMode_NormalMode";

        /// <summary>
        /// Keys for the intent parameters. The static helpers write them and the update and click
        /// handlers read them back, so both sides must use these constants.
        /// </summary>
        private const string NormalMsg = "NormalMsg";
        private const string ExtraMsg = "ExtraMsg";
        private const string TitleMsg = "TitleMsg";
        private const string OnMsgBoxConfirm = "OnMsgBoxConfirm";
        private const string OnMsgBoxCancelClick = "onMsgBoxCancelClick";
        private const string IsNeedCancelButton = "IsNeedCancelButton";

        private MsgBoxUIController m_mainCtrl = null;
        /// <summary>
        /// The layer name must equal m_attachLayerName in the controller description below, which
        /// attaches the controller at the root of this prefab.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                m_layerName = "MsgBoxUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/MsgBoxUIPrefab.prefab",
                m_isUILayer = true,
            },
        };

        /// <summary>
        /// The type name must resolve to MsgBoxUIController. InitAllUIControllers casts the first
        /// controller to that type, and if the cast fails, m_mainCtrl stays null and no buttons are
        /// wired.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                m_attachLayerName = "MsgBoxUILayer",
                m_attachPath = "./",

                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.MsgBoxUIController"),
                m_ctrlName = "MsgBoxUIController",
            },
        };

        public const string TaskName = "MsgBoxUITask";

        public MsgBoxUITask(string name) : base(name)
        {

        }

        /// <summary>
        /// This overload stores no cancel callback, so with isNeedCancelButton true a cancel click
        /// only plays the close effect. A null task from the manager is logged as an error rather
        /// than thrown.
        /// </summary>
        public static void ShowMsgBox(string normalInfo, bool isNeedCancelButton = false, Action onMsgBoxConfirm = null)
        {
            var intent = new UIIntentCustom(TaskName);
            intent.SetParam(NormalMsg, normalInfo);
            intent.SetParam(OnMsgBoxConfirm, onMsgBoxConfirm);
            intent.SetParam(IsNeedCancelButton, isNeedCancelButton);
            intent.TargetMode = MsgBoxModeNormalMode;
            UITaskBase subUITask = UIManager.Instance.StartUITask(intent, false, false);
            if (subUITask == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "ShowMsgBox failed!");
            }
        }

        /// <summary>
        /// Always asks for both buttons. Either callback may be null; the box still plays its close
        /// effect when clicked.
        /// </summary>
        public static void ShowMsgBox(
            string normalInfo,
            Action onMsgBoxConfirm = null,
            Action onMsgBoxCancelClick = null)
        {
            var intent = new UIIntentCustom(TaskName);
            intent.SetParam(NormalMsg, normalInfo);
            intent.SetParam(OnMsgBoxConfirm, onMsgBoxConfirm);
            intent.SetParam(OnMsgBoxCancelClick, onMsgBoxCancelClick);
            intent.SetParam(IsNeedCancelButton, true);
            intent.TargetMode = MsgBoxModeNormalMode;
            UITaskBase subUITask = UIManager.Instance.StartUITask(intent, false, false);
            if (subUITask == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "ShowMsgBox failed!");
            }
        }

        /// <summary>
        /// Like the overload above, but also stores extraInfo and titleInfo. A non-empty extraInfo
        /// gives the two-line layout, and a non-empty titleInfo shows the title.
        /// </summary>
        public static void ShowMsgBox(
            string normalInfo,
            string extraInfo,
            string titleInfo,
            Action onMsgBoxConfirm = null,
            Action onMsgBoxCancelClick = null)
        {
            var intent = new UIIntentCustom(TaskName);
            intent.SetParam(NormalMsg, normalInfo);
            intent.SetParam(ExtraMsg, extraInfo);
            intent.SetParam(TitleMsg, titleInfo);
            intent.SetParam(OnMsgBoxConfirm, onMsgBoxConfirm);
            intent.SetParam(OnMsgBoxCancelClick, onMsgBoxCancelClick);
            intent.SetParam(IsNeedCancelButton, true);
            intent.TargetMode = MsgBoxModeNormalMode;
            UITaskBase subUITask = UIManager.Instance.StartUITask(intent, false, false);
            if (subUITask == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "ShowMsgBox failed!");
            }
        }

        /// <summary>
        /// Looks up the tip for errCode, and when it is absent falls back to the entry stored under
        /// int.MinValue. The tip's string key is resolved in the default string table; if that
        /// gives null or empty text, no box is shown. The box shown is confirm-only.
        /// </summary>
        public static void ShowMsgBoxWithErrorCode(
            int errCode,
            Action onMsgBoxConfirm = null)
        {
            var errCodeTip = ConfigDataHelper.ConfigDataLoader.GetConfigDataErrorCodeTip(errCode);
            if (errCodeTip == null)
            {
                errCodeTip = ConfigDataHelper.ConfigDataLoader.GetConfigDataErrorCodeTip(int.MinValue);
                Debug.LogError("TipWindowUITask::ShowTipWindowWithErrorCode Find errCode Tip Fail: " + errCode);
            }
            string normalInfo = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(errCodeTip.ValueStrKey);

            if (!string.IsNullOrEmpty(normalInfo))
            {
                ShowMsgBox(normalInfo, false, onMsgBoxConfirm);
            }
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine(MsgBoxModeNormalMode);
        }

        /// <summary>
        /// Clears the controller before the base stop logic. The null check covers a stop before
        /// any controller was assigned.
        /// </summary>
        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.Clear();
            }
            
            base.OnStop();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Only the first controller is used, matching the single entry in m_uiCtrlDescArray.
            // The strings name the controller's button fields, so they must stay in step with
            // those field names.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as MsgBoxUIController;
                if (m_mainCtrl != null)
                {
                    m_mainCtrl.SetButtonClickListener("m_confirmButton", OnConfirmButtonClick);
                    m_mainCtrl.SetButtonClickListener("m_cancelButton", OnCancelButtonClick);
                }
            }
        }

        protected override void UpdateView()
        {
            switch (m_currMode)
            {
                case MsgBoxModeNormalMode:
                    // The layer is pushed only when it is not already in the stack, so showing the
                    // box again while it is open does not push it a second time.
                    if (MainLayer.State != SceneLayerBase.LayerState.InStack)
                    {
                        SceneManager.Instance.PushLayer(MainLayer);
                    }

                    UpdateMsgBoxInfo();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The cancel-button flag picks the show state: true plays "ShowBoth" and false plays
        /// "ShowConfirm". The effect is played in parallel mode with no completion callback.
        /// </summary>
        private void UpdateMsgBoxInfo()
        {
            var msgBoxIntent = m_currIntent as UIIntentCustom;
            if (msgBoxIntent == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "MsgBoxUITask.UpdateMsgBoxInfo failed, the UIIntent is not a UIIntentCustom");
                return;
            }
            var normalInfo = msgBoxIntent.GetClassParam<string>(NormalMsg);
            var extraInfo = msgBoxIntent.GetClassParam<string>(ExtraMsg);
            var titleInfo = msgBoxIntent.GetClassParam<string>(TitleMsg);
            var isNeedCancelButton = msgBoxIntent.GetStructParam<bool>(IsNeedCancelButton);

            m_mainCtrl.OnShowMsgBoxStart(normalInfo, extraInfo, titleInfo);

            var showEffect = m_mainCtrl.CreateShowBothOrConfirmProcess(isNeedCancelButton);
            var showEffectInfoProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel, 
                showEffect);

            PlayUIProcess(showEffectInfoProcess);
        }

        private void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnConfirmButtonClick");
            // Clicks are ignored while UI input is disabled.
            if (!IsUIInputEnable)
            {
                return;
            }

            var msgBoxIntent = m_currIntent as UIIntentCustom;
            if (msgBoxIntent == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "MsgBoxUITask.OnConfirmButtonClick failed, m_currIntent is not a UIIntentCustom");
                return;
            }

            Action onConfirm = msgBoxIntent.GetClassParam<Action>(OnMsgBoxConfirm);
            // 防止callback被重复调用
            msgBoxIntent.SetParam(OnMsgBoxConfirm, null);
            // The cancel callback is cleared too, so once confirm is handled, a later cancel click
            // cannot run its callback either.
            msgBoxIntent.SetParam(OnMsgBoxCancelClick, null);

            if (onConfirm == null)
            {
                CommonLogHelper.LogImp.DebugLog(false, "MsgBoxUITask.OnConfirmButtonClick has not any callback, do you forget to set the 'OnMsgBoxConfirm' param on UIIntent?");
                // With no callback, the box closes using the close state that matches how it was
                // opened.
                SetMainWindowState(msgBoxIntent.GetStructParam<bool>(IsNeedCancelButton), () => { Pause(); });
                return;
            }

            // Despite its name, isClose holds the cancel-button flag: true closes with "CloseBoth"
            // and false with "CloseConfirm".
            var isClose = msgBoxIntent.GetStructParam<bool>(IsNeedCancelButton);

            // 等待关闭动画播放完才调用callback，否则可能在回调中修改了UI，从而打断动画
            SetMainWindowState(isClose, 
                () =>
            {
                Pause();
                onConfirm();
            });
        }

        /// <summary>
        /// Cancel always closes with "CloseBoth", the state paired with the two-button "ShowBoth"
        /// layout.
        /// </summary>
        private void OnCancelButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnCancelButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            var msgBoxIntent = m_currIntent as UIIntentCustom;
            if (msgBoxIntent == null)
            {
                CommonLogHelper.LogImp.ErrorLog(true, "MsgBoxUITask.onMsgBoxCancelClick failed, m_currIntent is not a UIIntentCustom");
                return;
            }

            Action onCancelClick = msgBoxIntent.GetClassParam<Action>(OnMsgBoxCancelClick);
            // 防止callback被重复调用
            msgBoxIntent.SetParam(OnMsgBoxConfirm, null);
            msgBoxIntent.SetParam(OnMsgBoxCancelClick, null);

            if (onCancelClick == null)
            {
                CommonLogHelper.LogImp.DebugLog(false, "MsgBoxUITask.onMsgBoxCancelClick has not any callback, do you forget to set the 'OnMsgBoxConfirm' param on UIIntent?");
                SetMainWindowState(true, null);
                return;
            }

            // 等待关闭动画播放完才调用callback，否则可能在回调中修改了UI，从而打断动画
            SetMainWindowState(true, 
                () =>
                {
                    Pause();
                    onCancelClick();
                });
        }
        
        /// <summary>
        /// Plays the close state chosen by isClose and runs action from the effect's completion
        /// callback. action runs whatever isComplete reports, and a null action leaves the effect
        /// purely visual.
        /// </summary>
        private void SetMainWindowState(bool isClose = true, Action action = null)
        {
            var closeEffect = m_mainCtrl.CreatCloseBothOrConfirmProcess(isClose);
            var closeEffectInfoProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel, 
                closeEffect);

            // 等待关闭动画播放完才调用callback，否则可能在回调中修改了UI，从而打断动画
            PlayUIProcess(
                closeEffectInfoProcess,
                true,
                (uiProcess, isComplete) =>
                {
                    if (action != null)
                    {
                        action();
                    }
                });
        }

        /// <summary>
        /// Supplies the one layer description declared above, which loads the message box prefab.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        /// <summary>
        /// Supplies the single controller description; InitAllUIControllers expects the resulting
        /// controller at index 0.
        /// </summary>
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
    }
}

/*
 * Runs the confirm dialog for returning to a space station or mothership. ShowReturnToMSUIAsync
 * loads the target solar system info asynchronously and only then starts the task, with an intent
 * carrying the target, the station id, the callbacks and a mode flag. UpdateDataCache copies those
 * params into fields. UpdateView computes the jump distance and station name, fills the
 * controller, and plays the show effect before calling the shown callback. Confirm and cancel both
 * play the hide effect and then pause the task; confirm also calls the confirm callback after the
 * pause.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ReturnToMotherShipUITask : UITaskBase
    {
        /// <summary>
        /// The only mode registered; UpdateDataCache and UpdateView do nothing for any other mode.
        /// </summary>
        public const string ReturnToMotherShipUITask_NormalMode = "ReturnToMotherShipUITask_NormalMode";

        /// <summary>
        /// Intent parameter keys; each is written in ShowReturnToMSUIAsync and read back in
        /// UpdateDataCache_NormalMode with the matching class or struct getter.
        /// </summary>
        public const string ReturnMotherShipUITaskParam_TargetSolarSystem = "TargetSolarSystem";
        public const string ReturnMotherShipUITaskParam_TargetSpaceStationId = "TargetSpaceStationId";
        public const string ReturnMotherShipUITaskParam_WindowShownFinished = "WindowShownFinished";
        public const string ReturnMotherShipUITaskParam_ConfirmAction = "ConfirmAction";
        public const string ReturnMotherShipUITaskParam_CancelAction = "CancelAction";//预留
        public const string ReturnMotherShipUITaskParam_EnterMotherShip = "EnterMotherShip";

        private ReturnToMotherShipUIController m_mainCtrl;
        private GDBSolarSystemInfo m_targetSolarSystemInfo;
        private int m_targetSpaceStationId;
        private System.Action m_onWindowShownFinished;
        private System.Action m_onConfirmButtonClick;
        private System.Action m_onCancelButtonClick;

        /// <summary>
        /// Chooses the "EneterBase" detail state when true and "EnterStation" when false.
        /// </summary>
        private bool m_returnToMotherShip;

        public const string TaskName = "ReturnToMotherShipUITask";
        public ReturnToMotherShipUITask(string name)
            : base(name)
        {
            // One UI layer loaded from the prefab, with one controller attached at its root;
            // InitAllUIControllers expects that controller at index 0.
            m_layerDescArray = new LayerDesc[1]
            {
                new LayerDesc()
                {
                    m_layerName = "ReturnToMotherShipUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/ReturnToMotherShipUIPrefab.prefab",
                    m_isUILayer = true,
                }
            };

            m_uiCtrlDescArray = new UIControllerDesc[1]
            {
                new UIControllerDesc()
                {
                    m_attachLayerName = "ReturnToMotherShipUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ReturnToMotherShipUIController"),
                    m_ctrlName = "ReturnToMotherShipUIController"
                }
            };

        }

        #region UIStack接口
        /// <summary>
        /// UITask接口
        /// </summary>
        public static void ShowReturnToMSUIAsync(int solarSystemId, int spaceStationId,
                                                 System.Action onWindowShownFinished = null,
                                                 System.Action onConfirmButtonClick = null, 
                                                 System.Action onCancelButtonClick = null,
                                                 bool returnBase = true)
        {
            // The arguments are captured by the lambda below, so the intent is built and the task
            // started only once the solar system info has loaded.
            var playerCitx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            playerCitx.GDBDataLoader.GetGDBSolarSystemInfoAsync(solarSystemId, (solarSystemInfo) =>
            {
                UIIntentCustom intent = new UIIntentCustom(ReturnToMotherShipUITask.TaskName, ReturnToMotherShipUITask_NormalMode);
                intent.SetParam(ReturnMotherShipUITaskParam_TargetSolarSystem, solarSystemInfo);
                intent.SetParam(ReturnMotherShipUITaskParam_TargetSpaceStationId, spaceStationId);
                intent.SetParam(ReturnMotherShipUITaskParam_WindowShownFinished, onWindowShownFinished);
                intent.SetParam(ReturnMotherShipUITaskParam_ConfirmAction, onConfirmButtonClick);
                intent.SetParam(ReturnMotherShipUITaskParam_CancelAction, onCancelButtonClick);
                // returnBase defaults to true, so callers that omit it get the mothership state.
                intent.SetParam(ReturnMotherShipUITaskParam_EnterMotherShip,returnBase);
                UIManager.Instance.StartUITask(intent);
            });
        }
        #endregion

        #region 基类接口实现
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine(ReturnToMotherShipUITask_NormalMode);
        }

        protected override bool OnResume(UIIntent intent, System.Action<bool> onPipelineEnd)
        {
            // Pushes the main layer only if it is not already in the scene stack, so resuming a
            // paused task does not push it twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }
        protected override void OnStop()
        {
            // Clearing the controller also drops its EventOnCancelButtonClick subscribers.
            if (m_mainCtrl != null)
            {
                m_mainCtrl.Clear();
            }
            base.OnStop();
        }
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Both buttons are routed to this task's handlers, which check input state and play
            // the hide effect.
            if (m_uiCtrlArray.Length != 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as ReturnToMotherShipUIController;
                m_mainCtrl.SetButtonClickListener("m_confirmButton", OnConfirmButtonClick);
                m_mainCtrl.SetButtonClickListener("m_cancelButton", OnCancelButtonClick);
            }

       }

        protected override bool IsNeedUpdateDataCache()
        {
            // Returning true makes every start or resume re-read the current intent's params.
            return true;
        }

        protected override void UpdateDataCache()
        {
            UIIntentCustom intent = m_currIntent as UIIntentCustom;
            switch (m_currMode)
            {
                case ReturnToMotherShipUITask_NormalMode:
                    UpdateDataCache_NormalMode(intent);
                    break;
                default:
                    break;
            }
        }

        private void UpdateDataCache_NormalMode(UIIntentCustom intent)
        {
            // Reference-type params use GetClassParam and value-type params use GetStructParam;
            // the key constants must match those written in ShowReturnToMSUIAsync.
            m_targetSolarSystemInfo = intent.GetClassParam<GDBSolarSystemInfo>(ReturnMotherShipUITaskParam_TargetSolarSystem);
            m_targetSpaceStationId = intent.GetStructParam<int>(ReturnMotherShipUITaskParam_TargetSpaceStationId);
            m_onWindowShownFinished = intent.GetClassParam<System.Action>(ReturnMotherShipUITaskParam_WindowShownFinished);
            m_onConfirmButtonClick = intent.GetClassParam<System.Action>(ReturnMotherShipUITaskParam_ConfirmAction);
            m_onCancelButtonClick = intent.GetClassParam<System.Action>(ReturnMotherShipUITaskParam_CancelAction);
            m_returnToMotherShip=intent.GetStructParam<bool>(ReturnMotherShipUITaskParam_EnterMotherShip);
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            // Everything needed comes from the single prefab layer, so no extra resources are
            // loaded.
            return false;
        }

        protected override void UpdateView()
        {
            switch (m_currMode)
            {
                case ReturnToMotherShipUITask_NormalMode:
                    UpdateView_NormalMode();
                    break;
                default:
                    break;
            }
        }

        private void UpdateView_NormalMode()
        {
            // Distance is measured from the player's current solar system to the target; when it
            // is -1 the controller shows a localized message instead.
            int jumpCount=PlayerCtx.GetGDBHelper().CalcSolarSystemJumpDistance(PlayerCtx.CurrSolarSystemId, m_targetSolarSystemInfo.Id);
            string spaceStationName = CommonLogicUtil.GetSpaceStationName(m_targetSolarSystemInfo, m_targetSpaceStationId);
            m_mainCtrl.SetDestSpaceStationInfoToUI(spaceStationName, jumpCount, m_returnToMotherShip);
            // The shown callback fires only after the show effect finishes.
            PlayUIProcess(m_mainCtrl.CreateUIShowOrHideProcess(true), true, (process, pResult) =>
             {
                 if (m_onWindowShownFinished != null)
                 {
                     m_onWindowShownFinished();
                 }
             });
        }

        #endregion
        #region UI事件
        private void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnConfirmButtonClick");
            // Clicks are ignored while UI input is disabled.
            if (!IsUIInputEnable)
            {
                return;
            }
            // The order matters: the hide effect finishes, the task pauses, and only then does the
            // confirm callback run, so the callback sees the dialog already hidden.
            PlayUIProcess(m_mainCtrl.CreateUIShowOrHideProcess(false), true, (process, pResult) =>
            {
                Pause();
                if (m_onConfirmButtonClick != null)
                {
                    m_onConfirmButtonClick();
                }
            });
        }

        private void OnCancelButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnCancelButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }
            // Cancel only hides the window and pauses the task.
            PlayUIProcess(m_mainCtrl.CreateUIShowOrHideProcess(false), true, (process, pResult) =>
            {
                Pause();
            });
        }
        #endregion

        #region 依赖对象
        /// <summary>
        /// 运行时数据上下文
        /// </summary>
        ProjectXPlayerContext PlayerCtx => GameManager.Instance.PlayerContext as ProjectXPlayerContext;
        #endregion


        #region 界面资源
        /// <summary>
        /// Filled in the constructor and returned through LayerDescArray; m_uiCtrlDescArray and
        /// UICtrlDescArray below work the same way.
        /// </summary>
        LayerDesc[] m_layerDescArray;

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        UIControllerDesc[] m_uiCtrlDescArray;

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
        #endregion
    }
}

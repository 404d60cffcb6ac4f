/*
 * Shows a confirmation panel for paying real money to speed up a tech upgrade, and runs a
 * caller-supplied callback if the player confirms. StartTechUpgradeInfoUITask packs the cost and
 * the callback into an intent, and UpdateDataCache reads them back into fields.
 * InitAllUIControllers wires the panel's two buttons. UpdateView then shows the cost and plays the
 * show animation. Either button plays the close animation and pauses the task; only confirm also
 * runs the callback.
 */
using System;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class TechUpgradeSpeedUpWithRealMoneyUITask : UITaskBase
    {
        public const string TaskName = "TechUpgradeSpeedUpWithRealMoneyUITask";
        public const string ParamKeyMoneyCost = "MoneyCost";
        public const string ParamKeyConfrimAction = "ConfrimAction";
        /// <summary>
        /// Cost read from the intent by UpdateDataCache; it is only displayed here, never checked
        /// or charged.
        /// </summary>
        private int m_costMoney;
        /// <summary>
        /// Callback from the intent; may be null, in which case confirming only closes the panel.
        /// </summary>
        private Action m_onConfirmAction;

        private TechUpgradeSpeedUpWithRealMoneyUIController m_mainCtrl;
        private LayerDesc[] m_layerDescArray = { new LayerDesc("TechUpgradeSpeedUpWithRealMoneyUILayer", "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Tech/TechUpgradeSpeedUpWithRealMoneyUIPrefab.prefab") { m_isUILayer = true } };

        /// <summary>
        /// Attaches the controller at the root of the layer declared above, so m_uiCtrlArray holds
        /// it at index 0.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = { new UIControllerDesc("TechUpgradeSpeedUpWithRealMoneyUILayer", "TechUpgradeSpeedUpWithRealMoneyUIController") { m_attachPath = "./" } };

        public TechUpgradeSpeedUpWithRealMoneyUITask(string name) : base(typeof(TechUpgradeSpeedUpWithRealMoneyUITask).Name)
        {
        }

        /// <summary>
        /// Returns null and logs if the UI manager does not hand back a task of this type, so
        /// callers must null-check the result.
        /// </summary>
        static public TechUpgradeSpeedUpWithRealMoneyUITask StartTechUpgradeInfoUITask(int costMoney, Action onConfirmEnd)
        {
            var intent = new UIIntentCustom(TaskName);
            intent.SetParam(ParamKeyMoneyCost, costMoney);
            intent.SetParam(ParamKeyConfrimAction, onConfirmEnd);

            var ret = UIManager.Instance.StartUITask(intent) as TechUpgradeSpeedUpWithRealMoneyUITask;
            if (ret == null)
            {
                Debug.Log("TechUpgradeSpeedUpWithRealMoneyUITask start fail");
            }
            return ret;
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Pushes the layer only when it is not already on the scene stack, so resuming a task
            // that is still shown does not push it twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Returning true makes the base pipeline call UpdateDataCache on every start or
            // resume, so a reused task picks up the new cost and callback.
            return true;
        }

        protected override void UpdateDataCache()
        {
            var taskIntent = CurrentIntent as UIIntentCustom;
            // If the intent is not a custom intent, the fields keep whatever the previous intent
            // set.
            if (taskIntent == null)
            {
                return;
            }

            m_costMoney = taskIntent.GetStructParam<int>(ParamKeyMoneyCost);
            m_onConfirmAction = taskIntent.GetClassParam<Action>(ParamKeyConfrimAction);
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // Takes the first controller; if its type does not match, m_mainCtrl stays null and no
            // buttons are wired.
            if (m_uiCtrlArray.Length != 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as TechUpgradeSpeedUpWithRealMoneyUIController;
            }

            if(m_mainCtrl!=null)
            {
                // Listeners are bound by the controller's field names, so the names must match the
                // fields on the controller.
                m_mainCtrl.SetButtonClickListener("m_cancelButton", OnCancelButtonClick);
                m_mainCtrl.SetButtonClickListener("m_confirmButton", OnConfirmButtonClick);
            }
        }

        protected override void UpdateView()
        {
            m_mainCtrl.UpdatePanelInfo(m_costMoney);
            PlayUIProcess(m_mainCtrl.GetMainUIProcess(true));
        }

        private void OnCancelButtonClick(UIControllerBase ctrl)
        {
            PlayUIProcess(m_mainCtrl.GetMainUIProcess(false), true, (currProcess, isCompleted) =>
            {
                Pause();
            });
        }

        private void OnConfirmButtonClick(UIControllerBase ctrl)
        {
            // The callback runs inside the close animation's completion handler, after Pause, so
            // the panel has finished closing before the confirm logic runs.
            PlayUIProcess(m_mainCtrl.GetMainUIProcess(false), true, (currProcess, isCompleted) =>
            {
                Pause();
                if (m_onConfirmAction != null)
                {
                    m_onConfirmAction();
                }
            });
        }

        ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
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
    }
}

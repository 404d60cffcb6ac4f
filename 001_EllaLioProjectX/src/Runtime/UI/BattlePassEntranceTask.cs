/*
 * Shows the battle pass entrance panel as a UI task built from one layer prefab and one
 * controller. After the controllers are created, it keeps the first one and wires both its
 * continue button and its background to the same handler. On view update it fills the
 * remaining-days text and chooses "TrumpShow" or "HonorShow" by whether the pass is upgraded.
 * Start and resume turn the 3D layer blur on, and pause and stop turn it off, each only while the
 * character is not in space. Continuing pauses this task and moves on to BattlePassMainTask.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Scene;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using ProjectX.PlayerContext;
    using static EllaLio.ProjectX.Common.ConfigDataHelper;

    public class BattlePassEntranceTask : UITaskBase
    {
        private BattlePassEntranceUIController m_MainCtrl;
        private UITaskBase.LayerDesc[] m_layerDescArray;
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;
        public const string TaskName = "BattlePassEntranceTask";
        public const string BattlePassOpenFlag = "BattlePassOpenFlag";
        public const string BattlePassOpenUpgradeFlag = "BattlePassOpenUpgradeFlag";

        public BattlePassEntranceTask(string name) : base(name)
        {
            // m_layerName must equal the controller description's m_attachLayerName below, or the
            // controller has no layer to attach to.
            this.m_layerDescArray = new UITaskBase.LayerDesc[] { new UITaskBase.LayerDesc { m_layerName = "BattlePassEntranceUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/BattlePass/BattlePassEntranceUIPrefab.prefab", m_isUILayer = true } };
            // The type string must resolve to BattlePassEntranceUIController, because
            // InitAllUIControllers casts the first created controller to that type.
            this.m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[] { new UITaskBase.UIControllerDesc { m_attachLayerName = "BattlePassEntranceUILayer", m_attachPath = "BattlePassEntranceUIPrefab", m_ctrlTypeDNName = new ZendaNex.Runtime.TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.BattlePassEntranceUIController"), m_ctrlName = "BattlePassEntranceUIController" } };
        }

        protected override void ClearContextOnPause()
        {
            base.ClearContextOnPause();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Only one controller is described, so index 0 is the entrance controller.
            if (this.m_uiCtrlArray.Length >= 1)
            {
                this.m_MainCtrl = this.m_uiCtrlArray[0] as BattlePassEntranceUIController;
            }
            this.RegisterUIEvent();
        }

        protected override bool IsNeedLoadDynamicRes() => 
            false;

        protected override bool IsNeedUpdateDataCache() => 
            true;

        /// <summary>
        /// Mirrors OnStart and OnResume, turning the blur off under the same in-space check before
        /// the base pause runs.
        /// </summary>
        protected override void OnPause()
        {
            if (!this.PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }
            base.OnPause();
        }

        private void OnContinueButtonClick(UIControllerBase ctr)
        {
            // This task is paused before navigation starts, so it leaves the screen whichever
            // branch follows.
            base.Pause();
            UIIntentReturnable currIntent = this.m_currIntent as UIIntentReturnable;
            // If this task was opened from the main task, returning to that intent goes back to it
            // instead of stacking a new instance.
            if (currIntent.PrevTaskIntent.TargetTaskName.Equals("BattlePassMainTask"))
            {
                UIManager.Instance.ReturnUITask(currIntent.PrevTaskIntent, null);
            }
            else
            {
                // The new main-task intent carries the previous intent, so leaving the main task
                // later goes back to whatever opened this entrance.
                UIIntentReturnable uiIntent = new UIIntentReturnable(currIntent.PrevTaskIntent, "BattlePassMainTask", null);
                UIManager.Instance.StartUITask(uiIntent, true, false, null, null);
            }
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The layer is pushed only when it is not already in the scene stack, so resuming
            // never pushes it twice.
            if (base.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(base.MainLayer);
            }
            if (!this.PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The pipeline context is taken before base.OnStart runs the start pipeline.
            this.m_currPipeLineCtx = base.GetPipeLineCtx();
            if (!this.PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            if (!this.PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }
            base.OnStop();
        }

        private void RegisterUIEvent()
        {
            // Both the continue button and the background share one handler, so tapping outside
            // the panel also continues.
            this.m_MainCtrl.SetButtonClickListener("ContinueButton", new Action<UIControllerBase>(this.OnContinueButtonClick));
            this.m_MainCtrl.SetButtonClickListener("BGButton", new Action<UIControllerBase>(this.OnContinueButtonClick));
        }

        protected override void UpdateDataCache()
        {
        }

        protected override void UpdateView()
        {
            // The remaining-days text comes from BattlePassMainTask's static helper, so both
            // screens show the same value.
            this.m_MainCtrl.TimeText.text = BattlePassMainTask.GetRemainBattelPassDays();
            this.m_MainCtrl.PanelUIStateCtr.SetToUIStateExtra(this.PlayerCtx.GetLBBattlePass().IsUpgraded() ? "TrumpShow" : "HonorShow", false, true, null);
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray =>
            this.m_layerDescArray;

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray =>
            this.m_uiCtrlDescArray;

        private ProjectXPlayerContext PlayerCtx =>
            (ZendaNex.Runtime.GameManager.Instance.PlayerContext as ProjectXPlayerContext);
    }
}

/*
 * Shows the rebirth window after the player dies in space, then sends the player to the space
 * station UI when they confirm. The intent carries the space station and solar system info. In
 * normal mode UpdateDataCache copies that info into fields, and UpdateView uses it to fill in the
 * station name. InitAllUIControllers wires the controller's click event to OnRebirthButtonClick.
 * UpdateView fades the screen in, starts the button countdown and plays the window's show effect.
 * A click plays the close effect, then pauses and stops this task and starts the space station UI
 * task with the FromSpaceDeath entry type.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using System;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class RebirthUITask : UITaskBase
    {
        public const string TaskName = "RebirthUITask";
        public const string RebirthUITaskModeNormal = "RebirthUITaskMode_Normal";
        public const string UIIntentParamSpaceStationInfo = "UIIntentParam_SpaceStationInfo";
        public const string UIIntentParamSolarSystemInfo = "UIIntentParam_SolarSystemInfo";
        private RebirthUIController m_mainCtrl;
        /// <summary>
        /// The single layer's name matches m_attachLayerName in the controller description, which
        /// is how the controller gets attached to this prefab.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[] { new UITaskBase.LayerDesc { m_layerName = "RebirthUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InSpace_ABS/ResurgenceWindowUIPrefab.prefab", m_isUILayer = true } };
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;
        private GDBSpaceStationInfo m_spaceStationInfo;
        private GDBSolarSystemInfo m_solarSystemInfo;
        /// <summary>
        /// UpdateView passes the literal 5f, so changing this constant alone does not change the
        /// countdown.
        /// </summary>
        private const float RebirthCountDownSec = 5f;

        public RebirthUITask(string name) : base(name)
        {
            UITaskBase.UIControllerDesc[] descArray1 = new UITaskBase.UIControllerDesc[] { 
                new UITaskBase.UIControllerDesc { m_attachLayerName = "RebirthUILayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.RebirthUIController"), m_ctrlName = "RebirthUIController" }
             };
            this.m_uiCtrlDescArray = descArray1;
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            base.RegisterModesDefine("RebirthUITaskMode_Normal", new string[0]);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Pushes the layer only when it is not already in the stack, so resuming an already
            // shown task does not push it a second time.
            if (base.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(base.MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            if (this.m_mainCtrl != null)
            {
                this.m_mainCtrl.Clear();
            }
            base.OnStop();
        }

        protected override bool IsNeedUpdateDataCache() => 
            true;

        protected override void UpdateDataCache()
        {
            string m_currMode = base.m_currMode;
            if ((m_currMode != null) && (m_currMode == "RebirthUITaskMode_Normal"))
            {
                this.UpdateDataCache_NormalMode();
            }
        }

        protected void UpdateDataCache_NormalMode()
        {
            // If the intent is not a UIIntentCustom, both info fields keep their previous values.
            UIIntentCustom mCurrIntent = base.m_currIntent as UIIntentCustom;
            if (mCurrIntent != null)
            {
                this.m_spaceStationInfo = mCurrIntent.GetClassParam<GDBSpaceStationInfo>("UIIntentParam_SpaceStationInfo");
                this.m_solarSystemInfo = mCurrIntent.GetClassParam<GDBSolarSystemInfo>("UIIntentParam_SolarSystemInfo");
            }
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (base.m_uiCtrlArray.Length != 0)
            {
                // Index 0 is the only controller described in m_uiCtrlDescArray.
                this.m_mainCtrl = base.m_uiCtrlArray[0] as RebirthUIController;
                if (this.m_mainCtrl != null)
                {
                    // Subscribers are released by the controller's Clear, which OnStop calls.
                    this.m_mainCtrl.EventOnRebirthButtonClick += new Action(this.OnRebirthButtonClick);
                }
            }
        }

        protected override void UpdateView()
        {
            ScreenFadeInOutUITask.StartFadeIn(false, null, true, false);
            if (base.m_currMode == "RebirthUITaskMode_Normal")
            {
                // Needs m_spaceStationInfo to have been set from the intent; it is dereferenced
                // here without a null check.
                this.m_mainCtrl.SetSpaceStationName(CommonLogicUtil.GetSpaceStationName(this.m_solarSystemInfo, this.m_spaceStationInfo.Id));
                this.m_mainCtrl.ActivateRebirthCountDownProcess(5f);
            }
            this.SetMainWindowState(true, null);
        }

        private void OnRebirthButtonClick()
        {
            // Clicks are ignored while UI input is disabled.
            if (base.IsUIInputEnable)
            {
                // The hide effect plays first; pausing, stopping and starting the station task run
                // only once that process calls back.
                this.SetMainWindowState(false, delegate {
                    this.Pause();
                    this.Stop();
                    SpaceStationUITask.StartSpaceStationUITaskWithPrepare(delegate (bool res) {
                        if (!res)
                        {
                            // A failed start is only logged; this task has already been stopped at
                            // that point.
                            Debug.LogError("StartSpaceStationUITask error: start SpaceStationMainTask fail");
                        }
                    }, null, EnterSpaceStationType.FromSpaceDeath, null);
                });
            }
        }

        private void SetMainWindowState(bool isShow = true, Action action = null)
        {
            UIPlayingEffectInfo[] infoArray1 = new UIPlayingEffectInfo[] { this.m_mainCtrl.CreateMainWindownEffectInfo(isShow) };
            // The action runs from the process callback without checking isComplete, so it still
            // runs if the process reports that it did not complete.
            PlayUIProcess(UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial, infoArray1), true, delegate (UIProcess uiProcess, bool isComplete) {
                if (action != null)
                {
                    action();
                }
            }, false);
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray =>
            this.m_layerDescArray;

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray =>
            this.m_uiCtrlDescArray;

        /// <summary>
        /// Uses an as-cast, so this is null if the player context is some other type.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx =>
            (GameManager.Instance.PlayerContext as ProjectXPlayerContext);
    }
}

/*
 * Shows a pop-up panel with the PvP and crime flag details of one ship, at a screen position given
 * by the caller. The caller starts or resumes the task with a UIIntentCustom holding the ship and
 * the position. The task reads both, subscribes to the ship's PvP events and caches its
 * PlayerPVPInfo in one of two modes. UpdateView derives the crime state, countdowns and the local
 * ship's contraband flag, then fills the controller or pauses the task. While running, the
 * pipeline reruns every 10 seconds and on controller cooldown events; pause and stop drop the
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSystemTargetPvpFlagDetailInfoUITask : UITaskBase
    {
        /// <summary>
        /// The two mode names that m_currMode can take. Self mode keeps the limit countdowns, and
        /// Target mode hides them in UpdateView.
        /// </summary>
        public const string SolarSystemTargetPvpFlagDetailInfoSelf = "SolarSystemTargetPVPFlagDetailInfo_Self";
        public const string SolarSystemTargetPvpFlagDetailInfoTarget =
            "SolarSystemTargetPVPFlagDetailInfo_Target";

        public const string TaskName = "SolarSystemTargetPvpFlagDetailInfoUITask";

        /// <summary>
        /// Set in InitAllUIControllers and null until then, so OnTick and OnStop check it first.
        /// </summary>
        private SolarSystemTargetPvpFlagDetailInfoUIController m_mainCtrl = null;

        /// <summary>
        /// Filled by UpdateDataCache and read by UpdateView for the just-crime and criminal-hunter
        /// timeouts.
        /// </summary>
        private PlayerPVPInfo m_playerPvpInfo = null;


        /// <summary>
        /// Seconds left before the next periodic refresh. A value of 0 makes the first tick after
        /// start or resume run the pipeline at once, and after that it counts down from 10.
        /// </summary>
        private float m_refreshDelayTime = 0f;
        private const float RefreshDelayTime = 10f;

        private UITaskBase.LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new UITaskBase.LayerDesc()
            {
                // This name must match m_attachLayerName in the controller description below, or
                // the controller has no layer to attach to.
                m_layerName = "SolarSystemTargetPvpFlagDetailInfoUILayer",
                m_layerResPath =
                    "Assets/GameProject/RuntimeAssets/UI/Prefabs/InSpace_ABS/SolarSystemPVPFlagInfoUIPrefab.prefab",
                m_isUILayer = true,
            }
        };

        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc()
            {
                m_attachLayerName = "SolarSystemTargetPvpFlagDetailInfoUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName(
                    "Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SolarSystemTargetPvpFlagDetailInfoUIController"),
                m_ctrlName = "SolarSystemTargetPvpFlagDetailInfoUIController"
            }
        };

        /// <summary>
        /// Keys under which the caller puts the ship and panel position into the UIIntentCustom.
        /// </summary>
        public const string ParamKeyTargetShip = "TargetShip";
        public const string ParamKeyPosition = "Position";

        //传来的实体
        private ClientSpaceShip m_targetShip = null;

        //传来的实体的位置
        private Vector3 m_targetPvpFlagPanlePos = Vector3.zero;

        public SolarSystemTargetPvpFlagDetailInfoUITask(string name)
            : base(name)
        {
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();

            // UpdateDataCache switches on these two names.
            RegisterModesDefine(SolarSystemTargetPvpFlagDetailInfoSelf, SolarSystemTargetPvpFlagDetailInfoTarget);
        }

        protected override void OnTick()
        {
            base.OnTick();

            if (m_mainCtrl == null) return;
            m_mainCtrl.Tick();

            // Example: at a deltaTime of 0.02 s, a reset to 10 lasts about 500 ticks before the
            // next pipeline run.
            m_refreshDelayTime -= Time.deltaTime;
            if (m_refreshDelayTime > 0) return;

            m_refreshDelayTime = RefreshDelayTime;
            //刷新函数
            StartUpdatePipeLine(this.m_currIntent);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The pipeline context is fetched before base.OnStart, so IsNeedLoadDynamicRes has a
            // context to read once the pipeline runs.
            this.m_currPipeLineCtx = this.GetPipeLineCtx();
            this.InitPipeLineCtxStateFromUIIntent(intent);

            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            this.InitPipeLineCtxStateFromUIIntent(intent);
            // The paused task's layer may have left the scene stack, so it is pushed back to show
            // the panel again.
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }

            return base.OnResume(intent, onPipelineEnd);
        }


        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.Clear();
            }

            // Stops the ship's PvP component from calling into this task after it stops.
            this.UnregisterTargetPvpEvent();
            base.OnStop();
        }

        protected override void ClearContextOnPause()
        {
            // This must come before m_targetShip is nulled, because UnregisterTargetPvpEvent finds
            // the component through the ship and returns early on null.
            this.UnregisterTargetPvpEvent();
            m_targetShip = null;
            m_refreshDelayTime = 0f;
            if (m_mainCtrl != null)
            {
                m_mainCtrl.ClearOnPause();
            }

            base.ClearContextOnPause();
        }

        protected void InitPipeLineCtxStateFromUIIntent(UIIntent intent)
        {
            // A non-custom intent leaves the ship and position at their previous values, but the
            // subscription below still runs.
            var intentCustom = intent as UIIntentCustom;
            if (intentCustom != null)
            {
                m_targetShip = intentCustom.GetClassParam<ClientSpaceShip>(ParamKeyTargetShip);
                m_targetPvpFlagPanlePos = intentCustom.GetStructParam<Vector3>(ParamKeyPosition);
            }

            this.RegisterTargetPvpEvent();
        }


        protected void RegisterTargetPvpEvent()
        {
            // Only the client PvP block type exposes these events. For any other type no handlers
            // are added, and the panel changes only through pipeline runs.
            var pvpComp = m_targetShip.GetLBPVP() as LogicBlockShipCompPVPClient;
            if (pvpComp != null)
            {
                pvpComp.EventOnIncCriminalLevel += OnIncCriminalLevel;
                pvpComp.EventOnResetJustCrime += OnResetJustCrime;
                pvpComp.EventOnResetCriminalHunter += ResetCriminalHunter;
                pvpComp.EventOnCriminalHunterTimeOut += OnCriminalHunterTimeOut;
                pvpComp.EventOnJustCrimeTimeOut += OnJustCrimeTimeOut;
            }
        }

        protected void UnregisterTargetPvpEvent()
        {
            // Returns early once the ship is cleared, so a stop after ClearContextOnPause does
            // nothing here.
            if (m_targetShip == null) return;
            var pvpComp = m_targetShip.GetLBPVP() as LogicBlockShipCompPVPClient;
            if (pvpComp != null)
            {
                pvpComp.EventOnIncCriminalLevel -= OnIncCriminalLevel;
                pvpComp.EventOnResetJustCrime -= OnResetJustCrime;
                pvpComp.EventOnResetCriminalHunter -= ResetCriminalHunter;
                pvpComp.EventOnCriminalHunterTimeOut -= OnCriminalHunterTimeOut;
                pvpComp.EventOnJustCrimeTimeOut -= OnJustCrimeTimeOut;
            }
        }

        #region DataCache

        protected override bool IsNeedLoadDynamicRes()
        {
            // Icons load only on the initial pipeline, and later update pipelines reuse
            // m_dynamicResCacheDict.
            if (m_currPipeLineCtx.m_isInitPipeLine) return true;
            return false;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            // Each entry is an asset path, then "@" and a sub-asset name. The loaded assets reach
            // the controller through m_dynamicResCacheDict in UpdateView.
            return new List<string>()
            {
                "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/Tips_criminal_icon.png@Tips_criminal_icon",
                "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/Tips_samaritan_icon.png@Tips_samaritan_icon",
                "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/Tips_pvp_icon.png@Tips_pvp_icon",
                "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Battle/Group02_ABS/Tips_suspect_icon.png@Tips_suspect_icon",
            };
        }


        protected override bool IsNeedUpdateDataCache()
        {
            // Every pipeline, including the 10-second refresh, re-reads the PvP info.
            return true;
        }

        protected override void UpdateDataCache()
        {
            switch (this.m_currMode)
            {
                case SolarSystemTargetPvpFlagDetailInfoSelf:
                    this.UpdateDataCache_Self();
                    break;
                case SolarSystemTargetPvpFlagDetailInfoTarget:
                    this.UpdateDataCache_Other();
                    break;
                // Any other mode leaves m_playerPvpInfo as it was.
                default:
                    break;
            }
        }

        protected void UpdateDataCache_Self()
        {
            // If the cast fails, m_playerPvpInfo keeps its previous value.
            var pvpComp = m_targetShip.GetLBPVP() as LogicBlockShipCompPVPClient;
            if (pvpComp != null)
            {
                m_playerPvpInfo = pvpComp.GetPlayerPVPInfo();
            }
        }

        protected void UpdateDataCache_Other()
        {
            m_playerPvpInfo = m_targetShip.GetLBPVP().GetPlayerPVPInfo();
        }

        #endregion //DataCache

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length <= 0) return;

            // Only the first controller is used, and a failed cast leaves m_mainCtrl null.
            m_mainCtrl = m_uiCtrlArray[0] as SolarSystemTargetPvpFlagDetailInfoUIController;
            if (m_mainCtrl == null) return;

            m_mainCtrl.SetButtonClickListener("BackGroundButton", OnBgButtonClick);
            // Both controller countdowns end in the same handler, which reruns the pipeline so the
            // panel drops the expired timer.
            m_mainCtrl.EventOnPvpStateCoolDownTimeOut += OnPvpStateCooldownTimeOut;
            m_mainCtrl.EventOnLimitUseStarGateStateCoolDownTimeOut += OnPvpStateCooldownTimeOut;
        }


        protected override void UpdateView()
        {
            m_mainCtrl.SetPanelPos(m_targetPvpFlagPanlePos);

            // The crime state picks the timeout to show. JustCrime and CriminalHunter each have
            // one, and any other state leaves it null.
            string crimeName = SolarSystemUIHelper.GetCrimeStateName(m_targetShip);

            DateTime? pvpStateOrFlameEffectCoolDownTime = null;
            if (crimeName == UICrimeStateDefine.JustCrime)
            {
                pvpStateOrFlameEffectCoolDownTime = m_playerPvpInfo.m_justCrimeTimeOut;
            }
            else if (crimeName == UICrimeStateDefine.CriminalHunter)
            {
                pvpStateOrFlameEffectCoolDownTime = m_playerPvpInfo.m_criminalHunterTimeOut;
            }

            var pvpComp = m_targetShip.GetLBPVP();


            DateTime? solarSystemMoveTimeOut = null;
            DateTime? gateLimitTimeOut = null;
            // Countdowns start enabled only when the ship has a PvP block.
            bool isInLimitTime = pvpComp != null;
            if (m_currMode == SolarSystemTargetPvpFlagDetailInfoTarget)
                isInLimitTime = false; //对方红名框上不需要显示倒计时

            if (isInLimitTime)
            {
                isInLimitTime = false; //消息进来的时候也初始化UI的时候，isInLimitTime 首先默认为false;
                //第一个if:获取 当前时间 currTime
                var contextEx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (contextEx != null)
                {
                    // Times are uint, so the endTime > currTime test also keeps endTime - currTime
                    // from wrapping. Example: currTime 5000 and endTime 65000 give 60000, so the
                    // timeout is 60 seconds after Timer.m_currTime.
                    uint currTime = ((ILBSpaceContext)contextEx.CurrClientSolarSystem).GetCurrTime();
                    uint endTime = pvpComp.GetEndTimeForLimitLeaveSolarSystem();
                    if (endTime != 0 && endTime > currTime)
                    {
                        isInLimitTime = true;
                        solarSystemMoveTimeOut = EllaLio.ZendaNex.Runtime.Timer.m_currTime.AddMilliseconds(endTime - currTime);
                    }

                    endTime = pvpComp.GetEndTimeForLimitLeaveSolarSystem();
                    if (endTime != 0 && endTime > currTime)
                    {
                        isInLimitTime = true;
                        gateLimitTimeOut = EllaLio.ZendaNex.Runtime.Timer.m_currTime.AddMilliseconds(endTime - currTime);
                    }
                }
            }

            bool hasContraband = false;
            // Contraband is read from the local player's own ship, not from m_targetShip, in both
            // modes.
            var contextExSelf = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (contextExSelf != null && contextExSelf.SelfShip != null && contextExSelf.SelfShip.GetLBShipItemStore() != null)
            {
                hasContraband = contextExSelf.SelfShip.GetLBShipItemStore().HasContraband();
            }

            // With nothing to show (normal state, no countdown, no contraband), the task pauses
            // itself instead of showing an empty panel.
            if (crimeName == UICrimeStateDefine.Normal && !isInLimitTime && !hasContraband)
            {
                this.Pause();
            }
            else
            {
                m_mainCtrl.UpdateTargetPvpFlagInfo(crimeName, pvpStateOrFlameEffectCoolDownTime, isInLimitTime,
                    solarSystemMoveTimeOut, gateLimitTimeOut, hasContraband, base.m_dynamicResCacheDict);
                // The show effect plays after the controller holds the new values.
                this.SetMainWindowState(true);
            }
        }

        protected void OnIncCriminalLevel(float level)
        {
            RefreshPvpInfo();
        }

        protected void OnResetJustCrime(DateTime time)
        {
            RefreshPvpInfo();
        }

        protected void ResetCriminalHunter(DateTime time)
        {
            RefreshPvpInfo();
        }

        protected void OnCriminalHunterTimeOut()
        {
            RefreshPvpInfo();
        }

        protected void OnJustCrimeTimeOut()
        {
            RefreshPvpInfo();
        }

        /// <summary>
        /// Only the cache is re-read here. UpdateView is not called, so the panel shows the new
        /// values on the next update pipeline.
        /// </summary>
        protected void RefreshPvpInfo()
        {
            this.UpdateDataCache();
        }

        private void OnBgButtonClick(UIControllerBase ctrl)
        {
            // Clicks are ignored while UI input is disabled.
            if (this.IsUIInputEnable == false) return;
            // Pause is passed as the callback, so the task pauses only when the hide effect's
            // process ends.
            SetMainWindowState(false, Pause);
        }

        protected void OnPvpStateCooldownTimeOut()
        {
            // A task that is not running ignores controller timer events instead of restarting its
            // pipeline.
            if (this.State != EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running)
            {
                return;
            }

            this.StartUpdatePipeLine(this.m_currIntent);
        }

        private void SetMainWindowState(bool isShow = true, Action action = null)
        {
            // Builds a show or hide effect from the controller and plays it as a serial process
            // with UI input blocked.
            var mainCtrlEffInfo = m_mainCtrl.CreateMainWindownEffectInfo(isShow);

            var ps = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Serial, mainCtrlEffInfo
            );

            this.PlayUIProcess(ps, blockui: true, (uiProcess, isComplete) =>
            {
                // The optional action runs from the process's end callback, after the effect.
                if (action != null)
                    action();
            }, alwaysInvokeOnEnd: false);

        }

        /// <summary>
        /// The base reads these arrays to create the layer and the controller.
        /// </summary>
        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }
    }
}

/*
 * Shows a detail panel listing the buffs on one ship: equipment-effect virtual buffs plus fight
 * buffs. The ship and the panel position arrive as parameters of a custom intent. On start or
 * resume the task subscribes to the attach and detach events of both of that ship's buff
 * containers, and it unsubscribes on pause or stop. Each update pipeline rebuilds the cached list
 * from scratch, then the view pushes it to the controller. One flag,
 * m_allowRefreshBuffChangingToUI, lets a burst of buff events or tick changes start only one
 * pipeline until PostUpdateView sets it again. The window hides and pauses the task when no buff
 * is left to show, when the ship dies, or when the background is clicked.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSytemTargetBuffDetailInfoUITask : UITaskBase
    {
        /// <summary>
        /// Mode registered in InitlizeBeforeManagerStartIt and the only mode UpdateDataCache and
        /// UpdateView act on; any other mode leaves the cache cleared and the view untouched.
        /// </summary>
        public const string SolarSystemTargetBuffDetailInfoUITaskModeNormal = "SolarSystemTargetBuffDetailInfoUITaskMode_Normal";

        /// <summary>
        /// Result of IsAnyEquipEffectVirtualBufExist from the previous tick. OnTick polls it
        /// because that result depends on the currently selected target, which can change without
        /// any attach or detach event.
        /// </summary>
        bool m_lastTickEquipEffectVirtualBufExistState;

        /// <summary>
        /// Taken from the first entry of m_uiCtrlArray in InitAllUIControllers; it stays null if
        /// there is no controller or the cast fails.
        /// </summary>
        SolarSystemShipBuffDetailInfoUIController m_mainCtrl;

        /// <summary>
        /// The one layer of this task; its m_layerName must match m_attachLayerName in the
        /// controller description below.
        /// </summary>
        LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                m_layerName = "SolarSystemShipBuffDetailInfoUILayer",
                m_layerResPath =
                    "Assets/GameProject/RuntimeAssets/UI/Prefabs/InSpace_ABS/SolarSystemShipBuffDetailInfoUIPrefab.prefab",
                m_isUILayer = true
            },
        };

        /// <summary>
        /// Attaches the controller at the layer root; InitAllUIControllers casts the created
        /// instance to SolarSystemShipBuffDetailInfoUIController.
        /// </summary>
        UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc()
            {
                m_attachLayerName = "SolarSystemShipBuffDetailInfoUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SolarSystemShipBuffDetailInfoUIController"),
                m_ctrlName = "SolarSystemShipBuffDetailInfoUIController"
            }
        };

        /// <summary>
        /// Intent keys: the caller must supply the ship as a class parameter and the screen
        /// position as a Vector3 struct parameter.
        /// </summary>
        public const string UITaskModeParamTargetShip = "TargetShip";
        public const string UITaskModeParamPosition = "Position";
        
        /// <summary>
        /// These three fields are reset by UpdateDataCache_ClearBeforeUpdate at the start of every
        /// data update.
        /// </summary>
        private ClientSpaceShip m_targetShip;
        /// <summary>
        /// Virtual-buff entries come first, followed by the sorted fight-buff entries.
        /// </summary>
        private List<BufDetailUIInfo> m_targetShipBufList = new List<BufDetailUIInfo>();
        private Vector3 m_buffInfoUIPos = Vector3.zero;

        public SolarSytemTargetBuffDetailInfoUITask(string name) : base(name)
        { }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();

            RegisterModesDefine(SolarSystemTargetBuffDetailInfoUITaskModeNormal);
       }

        /// <summary>
        /// Subscribes to the ship named in the intent, because m_targetShip is not filled until the
        /// pipeline's data update runs. The mask bit makes UpdateView play the window's show
        /// effect. Clearing the flag stops buff events from starting a second pipeline while this
        /// one runs.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx = GetPipeLineCtx();
            var ship = ((UIIntentCustom) intent).GetClassParam<ClientSpaceShip>(UITaskModeParamTargetShip);
            RegisterEventsForBuffContainer(ship);

            m_currPipeLineCtx.AddUpdateMask(m_initWindowFlagIndex);

            m_allowRefreshBuffChangingToUI = false;

            return StartUpdatePipeLine(intent: intent,
                onPipelineEnd: onPipelineEnd);
        }

        /// <summary>
        /// Same subscription and mask as OnStart; the main layer is pushed back onto the scene
        /// stack if it is no longer there.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx.AddUpdateMask(m_initWindowFlagIndex);
            var ship = ((UIIntentCustom) intent).GetClassParam<ClientSpaceShip>(UITaskModeParamTargetShip);
            RegisterEventsForBuffContainer(ship);

            m_allowRefreshBuffChangingToUI = false;

            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
                SceneManager.Instance.PushLayer(MainLayer);
         
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Unsubscribes from m_targetShip, the ship cached by the last data update.
        /// </summary>
        protected override void OnPause()
        {
            UnRegisterEventsForBuffContainer(m_targetShip);

            base.OnPause();
        }

        /// <summary>
        /// Clears the controller's content before dropping the buff-container subscriptions.
        /// </summary>
        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.Clear();
            }
            
            UnRegisterEventsForBuffContainer(m_targetShip);
            
            base.OnStop();
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return false;
        }

        /// <summary>
        /// The cache is rebuilt on every pipeline run, so each refresh reads fresh buff state from
        /// the ship.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override void UpdateDataCache()
        {
            // Clearing first means a mode other than Normal ends with a null ship and an empty
            // list.
            UpdateDataCache_ClearBeforeUpdate();

            switch (m_currMode)
            {
                case SolarSystemTargetBuffDetailInfoUITaskModeNormal:
                    UpdateDataCache_Normal();
                    break;
                default: break;
            }
        }

        protected void UpdateDataCache_ClearBeforeUpdate()
        {
            m_targetShip = null;
            m_targetShipBufList.Clear();
            m_buffInfoUIPos = Vector3.zero;
        }
        
        protected void UpdateDataCache_Normal()
        {
            // Ship and position are read again from m_currIntent because the clear step has just
            // reset them.
            var currIntent = m_currIntent as UIIntentCustom;
            if (currIntent != null)
            {
                m_buffInfoUIPos = currIntent.GetStructParam<Vector3>(UITaskModeParamPosition);
                m_targetShip = currIntent.GetClassParam<ClientSpaceShip>(UITaskModeParamTargetShip);
            }

            var bufContainer = m_targetShip.GetLBBufContainer() as LogicBlockShipCompBufContainerClient;

            // Sorts a new list, so the order of the list returned by the container is left as it
            // was.
            var sortFightBufList = new List<LBShipFightBuf>();
            sortFightBufList.AddRange(bufContainer.GetAllFightBufViewList());
            // Higher DisplayPriorityLevel comes first; on a tie the earlier GetLifeEndTimeAbs
            // comes first. Example: priorities 5 and 3 give 5 first; two buffs of priority 5
            // ending at 10 and 20 give 10 first.
            sortFightBufList.Sort((buf1, buf2) =>
            {
                if (ReferenceEquals(buf1, buf2))
                    return 0;
                
                int buff1Priority = buf1.GetConfInfo().DisplayPriorityLevel;
                int buff2Priority = buf2.GetConfInfo().DisplayPriorityLevel;
                if (buff1Priority > buff2Priority)
                    return -1;
                else if (buff1Priority < buff2Priority)
                    return 1;
                else
                {
                    if (buf1.GetLifeEndTimeAbs() < buf2.GetLifeEndTimeAbs())
                        return -1;
                    else
                        return 1;
                }
            });

            // This list call takes no target argument; the selected target is instead passed to
            // the controller in UpdateView.
            var effectVirtualBufContainer = m_targetShip.GetLBEquipVirtualBufContainer();
            foreach (var bufInfo in effectVirtualBufContainer.GetEquipEffectVirtualBufList())
            {
                m_targetShipBufList.Add(new BufDetailUIInfo(bufInfo));
            }
            foreach (var bufInfo in sortFightBufList)
            {
                m_targetShipBufList.Add(new BufDetailUIInfo(bufInfo));
            }
        }

        /// <summary>
        /// Hooks the background click after the base creates the controllers.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as SolarSystemShipBuffDetailInfoUIController;
                if (m_mainCtrl != null)
                {
                    m_mainCtrl.EventOnBgButtonClick += OnBgButtonClick;
                }
            }
        }

        /// <summary>
        /// Pushes position, ship, list and current target to the controller, then plays the show
        /// effect only on a pass flagged with the init-window mask.
        /// </summary>
        protected override void UpdateView()
        {
            switch (m_currMode)
            {
                case SolarSystemTargetBuffDetailInfoUITaskModeNormal:
                    m_mainCtrl.SetBuffDetailInfoUIPos(m_buffInfoUIPos);
                    m_mainCtrl.UpdateShipBufList(m_targetShip, m_targetShipBufList,
                        GetCurrSelectTarget());
                    break;
                default: break;
            }
            
            if (m_currPipeLineCtx.IsNeedUpdate(m_initWindowFlagIndex))
                SetMainWindowState(true);
        }
        
        /// <summary>
        /// Re-enables refresh once the view has been updated, so the next buff change can start a
        /// new pipeline.
        /// </summary>
        protected override void PostUpdateView()
        {
            m_allowRefreshBuffChangingToUI = true;
            base.PostUpdateView();
        }

        protected override void OnTick()
        {
            // The death check runs before the state check, so a dead ship hides the window even
            // when the task is not Running.
            if (m_targetShip.IsDead())
            {
                m_allowRefreshBuffChangingToUI = false;
                if (m_mainCtrl != null)
                {
                    SetMainWindowState(false, Pause);
                }    
            }
            
            if (State != EllaLio.ZendaNex.Runtime.TaskNs.Task.TaskState.Running) return; //窗口挂起的时候，暂停刷新UI的逻辑
            var effectVirtualBufContainer = m_targetShip.GetLBEquipVirtualBufContainer();
            var bufContainer = m_targetShip.GetLBBufContainer() as LogicBlockShipCompBufContainerClient;
            var nowEquipEffectVirtualBufExist = effectVirtualBufContainer.IsAnyEquipEffectVirtualBufExist(GetCurrSelectTarget());
                
            // Hides and pauses when neither container has anything to show for the current target.
            if (!nowEquipEffectVirtualBufExist && !bufContainer.IsAnyFightBufExist2View())
            {
                m_allowRefreshBuffChangingToUI = false;
                if (m_mainCtrl != null)
                {
                    SetMainWindowState(false, Pause);
                }
            }
            else if (m_lastTickEquipEffectVirtualBufExistState !=  nowEquipEffectVirtualBufExist //上一帧和这一帧之间有差异变换
                && m_allowRefreshBuffChangingToUI)
            {
                StartUpdatePipeLine(intent: null,
                    onPipelineEnd: null);
                m_allowRefreshBuffChangingToUI = false;
            }
            
            // Stored on every Running tick, including ticks that hide the window, so only the next
            // real change triggers a refresh.
            m_lastTickEquipEffectVirtualBufExistState = nowEquipEffectVirtualBufExist;
        }

        /// <summary>
        /// Adds no handlers unless the player's character is in space; a null container is skipped.
        /// </summary>
        private void RegisterEventsForBuffContainer(ClientSpaceShip targetShip)
        {
            if (!PlayerCtx.GetLBCharacter().IsInSpace()) return;
            
            var bufContainer = targetShip.GetLBBufContainer() as LogicBlockShipCompBufContainerClient;
            if (bufContainer != null)
            {
                bufContainer.EventOnAttachBuf += OnSelfShipAttachBuf;
                bufContainer.EventOnDetachBuf += OnSelfShipDetachBuf;
            }
            
            var effectVirtualBufContainer = targetShip.GetLBEquipVirtualBufContainer();
            if (effectVirtualBufContainer != null)
            {
                effectVirtualBufContainer.EventOnFakeBufAttach += OnSelfShipAttachFakeBuf;
                effectVirtualBufContainer.EventOnFakeBufDetach += OnSelfShipDetachFakeBuf;
            }
        }

        /// <summary>
        /// Returns early when there is no player context or the character is not in space,
        /// mirroring the subscription condition.
        /// </summary>
        private void UnRegisterEventsForBuffContainer(ClientSpaceShip targetShip)
        {
            if (PlayerCtx== null) return;
            
            if (!PlayerCtx.GetLBCharacter().IsInSpace()) return;
            
            var bufContainer = targetShip.GetLBBufContainer() as LogicBlockShipCompBufContainerClient;
            if (bufContainer != null)
            {
                bufContainer.EventOnAttachBuf -= OnSelfShipAttachBuf;
                bufContainer.EventOnDetachBuf -= OnSelfShipDetachBuf;
            }
            
            var effectVirtualBufContainer = targetShip.GetLBEquipVirtualBufContainer();
            if (effectVirtualBufContainer != null)
            {
                effectVirtualBufContainer.EventOnFakeBufAttach -= OnSelfShipAttachFakeBuf;
                effectVirtualBufContainer.EventOnFakeBufDetach -= OnSelfShipDetachFakeBuf;
            }
        }

        /// <summary>
        /// Each handler clears the flag before starting the pipeline, so several attaches in one
        /// frame start a single refresh.
        /// </summary>
        void OnSelfShipAttachBuf(LBBufBase buf, ILBBufSource bufSource)
        {
            if (m_allowRefreshBuffChangingToUI)
            {
                m_allowRefreshBuffChangingToUI = false;
                
                StartUpdatePipeLine(intent: null,
                    onPipelineEnd: null);
            }
        }

        /// <summary>
        /// Hides and pauses when both containers report nothing to show for the current target;
        /// otherwise refreshes if allowed.
        /// </summary>
        void OnSelfShipDetachBuf(LBBufBase buf)
        {
            var bufContainer = m_targetShip.GetLBBufContainer() as LogicBlockShipCompBufContainerClient;
            var effectVirtualBufContainer = m_targetShip.GetLBEquipVirtualBufContainer();
            if (bufContainer != null && !bufContainer.IsAnyFightBufExist2View()
                                     && effectVirtualBufContainer != null && !effectVirtualBufContainer.IsAnyEquipEffectVirtualBufExist(GetCurrSelectTarget()))
            {
                m_allowRefreshBuffChangingToUI = false;
                SetMainWindowState(false, Pause);
            } 
            else if  (m_allowRefreshBuffChangingToUI)
            {
                m_allowRefreshBuffChangingToUI = false;

                StartUpdatePipeLine(intent: null,
                    onPipelineEnd: null);
            }
        }
        
        /// <summary>
        /// Refreshes on a new virtual buff under the same gate as OnSelfShipAttachBuf.
        /// </summary>
        void OnSelfShipAttachFakeBuf(EquipEffectVirtualBufInfo bufInfo)
        {
            if (m_allowRefreshBuffChangingToUI)
            {
                m_allowRefreshBuffChangingToUI = false;
                
                StartUpdatePipeLine(intent: null,
                    onPipelineEnd: null);
            }
        }

        /// <summary>
        /// Unlike the fight-buff detach, this checks only the virtual container. If no virtual buff
        /// is left for the current target, the window hides even while fight buffs remain.
        /// </summary>
        void OnSelfShipDetachFakeBuf(EquipEffectVirtualBufInfo bufInfo)
        {
            var effectVirtualBufContainer = m_targetShip.GetLBEquipVirtualBufContainer();
            if (effectVirtualBufContainer != null && effectVirtualBufContainer.IsAnyEquipEffectVirtualBufExist(GetCurrSelectTarget()))
            {
                if (m_allowRefreshBuffChangingToUI)
                {
                    m_allowRefreshBuffChangingToUI = false;

                    StartUpdatePipeLine(intent: null,
                        onPipelineEnd: null);
                }
            }
            else
            {
                m_allowRefreshBuffChangingToUI = false;
                SetMainWindowState(false, Pause);
            }
        }
        
        /// <summary>
        /// For the player's own ship, the target is the selection held by SolarSystemUITask (its
        /// ShipInfo), or null if that task is not found or nothing is selected. For any other ship,
        /// it is that ship's fire-control locked target.
        /// </summary>
        ILBSpaceTarget GetCurrSelectTarget()
        {
            if (m_targetShip.GetObjectId() == PlayerCtx.SelfShip.GetObjectId())
            {
                var solarSystemUITask =
                    UIManager.Instance.FindUITaskWithName(nameof(SolarSystemUITask), true) as SolarSystemUITask;
                if (solarSystemUITask != null)
                {
                    return solarSystemUITask.CurrentSelectTarget != null ? solarSystemUITask.CurrentSelectTarget.ShipInfo : null;
                }

                return null;
            }
            else
            {
                return m_targetShip.GetLBFireControll().GetLockedTarget();
            }
        }

        private void OnBgButtonClick()
        {
            // Clicks are ignored while UI input is disabled.
            if (!IsUIInputEnable)
            {
                return;
            }

            m_allowRefreshBuffChangingToUI = false;
            SetMainWindowState(false, Pause);
        }
        
        /// <summary>
        /// Builds the controller's show or hide effect and plays it as a serial process. The action
        /// runs in the completion callback whatever isComplete is, so passing Pause pauses the task
        /// after the hide effect. m_mainCtrl must be non-null.
        /// </summary>
        private void SetMainWindowState(bool isShow = true, Action action = null)
        {
            var mainWindownEffectInfo = m_mainCtrl.CreateMainWindownEffectInfo(isShow: isShow);
            
            var mainWindowProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Serial,
                new UIPlayingEffectInfo[] { mainWindownEffectInfo });

            PlayUIProcess(mainWindowProcess, true, (uiProcess, isComplete) =>
            {
                if (action != null)
                    action();
            }, false);
        }

        /// <summary>
        /// The new modifier hides the base class's TaskName with this task's own name.
        /// </summary>
        public new const string TaskName = "SolarSytemTargetBuffDetailInfoUITask";

        /// <summary>
        /// An as-cast, so it is null when the context is not a ProjectXPlayerContext.
        /// </summary>
        private ProjectXPlayerContext PlayerContext
        {   
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// Hands the layer and controller descriptions to the base class, which builds the UI from
        /// them.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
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

        private ProjectXPlayerContext PlayerCtx => GameManager.Instance.PlayerContext as ProjectXPlayerContext;
        /// <summary>
        /// Index of the update-mask bit that marks a pipeline pass as one that opens the window.
        /// </summary>
        private int m_initWindowFlagIndex;
        /// <summary>
        /// True only between PostUpdateView and the next refresh or hide; every path that starts a
        /// pipeline or hides the window clears it first.
        /// </summary>
        private bool m_allowRefreshBuffChangingToUI;

        /// <summary>
        /// Wraps either a fight buff or a virtual buff; IsRealBuf tells which property is set, and
        /// the other property stays null.
        /// </summary>
        public class BufDetailUIInfo
        {
            public BufDetailUIInfo(LBShipFightBuf bufInfo)
            {
                m_realBufInfo = bufInfo;
                m_isRealBuf = true;
            }

            public BufDetailUIInfo(EquipEffectVirtualBufInfo bufInfo)
            {
                m_virtualBufInfo = bufInfo;
                m_isRealBuf = false;
            }

            public bool IsRealBuf => m_isRealBuf;

            private bool m_isRealBuf;
            
            public LBShipFightBuf RealBufInfo => m_realBufInfo;
            
            private LBShipFightBuf m_realBufInfo;
            
            public EquipEffectVirtualBufInfo VirtualBufInfo => m_virtualBufInfo;
            
            private EquipEffectVirtualBufInfo m_virtualBufInfo;
        }
    }
}

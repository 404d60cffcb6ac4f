/*
 * Runs the teleport sequence between solar systems as a UI task with two layers, a UI prefab and a
 * 3D effect prefab, each driving one controller. Starting the task or giving it a new intent
 * blocks the network client. Once the fade-in finishes, OnTick switches to the loop mode and, one
 * tick later, sends the teleport prepare confirmation and unblocks the client. After
 * OnSolarSystemStartEnd is called, the task moves through a fade-out delay and then a fade-out,
 * fires EventOnTeleportCompleted once between the two, and stops itself when the fade-out ends.
 */
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.SolarSystem;
using System;
using EllaLio.ZendaNex.Runtime.Resource;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSystemTeleportUITask : UITaskBase
    {
        public const string TaskName = "SolarSystemTeleportUITask";

        public SolarSystemTeleportUITask(string name)
            : base(name)
        {
            // Each layer is loaded from its prefab path. Only the first is a UI layer; the second
            // holds the 3D teleport effect.
            m_layerDescArray = new LayerDesc[]
            {
                new LayerDesc
                {
                    m_layerName = "SolarSystemTeleportUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InSpace_ABS/SolarSystemTeleportUIPrefab.prefab",
                    m_isUILayer = true,
                },
                new LayerDesc
                {
                    m_layerName = "SolarSystemTeleport3DLayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/FX/MovementFX_ABS/Teleport/Teleport_Pfb.prefab",
                    m_isUILayer = false,
                },
            };

            // Controllers are created from their type names and attached at the root of their
            // layer. Their order here fixes the indexes 0 and 1 used in InitAllUIControllers.
            m_uiCtrlDescArray = new UIControllerDesc[]
            {
                new UIControllerDesc
                {
                    m_attachLayerName = "SolarSystemTeleportUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SolarSystemTeleportUIController"),
                    m_ctrlName = "SolarSystemTeleportUIController",
                },
                new UIControllerDesc
                {
                    m_attachLayerName = "SolarSystemTeleport3DLayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SolarSystemTeleport3DController"),
                    m_ctrlName = "SolarSystemTeleport3DController",
                },
            };
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();

            // Registers the begin mode with the four sub modes that this task later switches
            // between through SetCurrentMode.
            RegisterModesDefine(
                SolarSystemTeleportUIMode_BeginMode, new string[]
                {
                    SolarSystemTeleportUIMode_FadeInMode,
                    SolarSystemTeleportUIMode_LoopMode,
                    SolarSystemTeleportUIMode_FadeOutDelayMode,
                    SolarSystemTeleportUIMode_FadeOutMode,
                });
        }

        private SolarSystemTeleportUIController m_mainCtrl;
        private SolarSystemTeleport3DController m_threeDCtrl;
        /// <summary>
        /// Set by UpdateView, OnTick and OnSolarSystemStartEnd. OnTick only acts in FadeInOpacity,
        /// FadeOutDelay and FadeOutFromOpacity.
        /// </summary>
        private SolarSystemTeleportState m_state = SolarSystemTeleportState.NotBegin;
        private LayerDesc[] m_layerDescArray;
        private UIControllerDesc[] m_uiCtrlDescArray;

        public enum SolarSystemTeleportState
        {
            NotBegin,
            Begin,
            CameraMove,
            FadeInOpacity,
            Loop,
            FadeOutDelay,
            FadeOutFromOpacity,
            Complete,
        }

        public const string SolarSystemTeleportUIMode_BeginMode = "SolarSystemTeleportUIMode_BeginMode";
        public static string SolarSystemTeleportUIMode_FadeInMode = "SolarSystemTeleportUIMode_FadeInMode";
        public static string SolarSystemTeleportUIMode_LoopMode = "SolarSystemTeleportUIMode_LoopMode";
        public static string SolarSystemTeleportUIMode_FadeOutDelayMode = "SolarSystemTeleportUIMode_FadeOutDelayMode";
        public static string SolarSystemTeleportUIMode_FadeOutMode = "SolarSystemTeleportUIMode_FadeOutMode";

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Index 0 is the UI controller and index 1 the 3D controller, following
            // UICtrlDescArray. The as cast leaves the field null if the types do not match.
            m_mainCtrl = m_uiCtrlArray[0] as SolarSystemTeleportUIController;
            m_threeDCtrl = m_uiCtrlArray[1] as SolarSystemTeleport3DController;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            // Pushes the 3D layer before the UI layer. A layer that is already in the stack is
            // skipped, so running this again does not push it twice.
            if (m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[1]);
            }
            if (m_layerArray[0].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[0]);
            }
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_state = SolarSystemTeleportState.NotBegin;
            // Blocks the network client; OnTick unblocks it one tick after the loop mode begins.
            PlayerContext.BlockNetworkClient(true);
            return base.OnStart(intent, onPipelineEnd);
        }

        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            Debug.Log("SolarSystemTeleportUITask::OnNewIntent");
            m_state = SolarSystemTeleportState.NotBegin;
            PlayerContext.BlockNetworkClient(true);
            // The controllers exist only after InitAllUIControllers has run, so the reset is
            // skipped for a task that has not built them yet.
            if(m_mainCtrl != null)
            {
                m_mainCtrl.Reset();
            }
            if(m_threeDCtrl != null)
            {
                m_threeDCtrl.Reset();
            }
            return base.OnNewIntent(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            Debug.LogWarning("SolarSystemTeleportUITask stop");
            if(m_mainCtrl != null)
            {
                m_mainCtrl.Clear();
            }
            base.OnStop();
        }

        protected override void OnTick()
        {
            if (m_state == SolarSystemTeleportState.FadeInOpacity)
            {
                // Polled every tick. When the fade-in ends, the loop mode's view update stops the
                // fade-in and starts the teleport animation.
                if(m_mainCtrl.IsInFadeInPeriod() == false)
                {                   
                    m_state = SolarSystemTeleportState.Loop;
                    SetCurrentMode(SolarSystemTeleportUIMode_LoopMode);
                    StartUpdatePipeLine();
                    // Deferred by one tick, so the confirmation request and the unblocking come
                    // after the loop mode pipeline has been started.
                    ExecAfterTicks(() => {
                        PlayerContext.SendSolarSystemTeleportPrepareConfirmReq();
                        PlayerContext.BlockNetworkClient(false);
                    }, 1);
                }
            }
            else if (m_state == SolarSystemTeleportState.Loop)
            {
               
            }
            else if (m_state == SolarSystemTeleportState.FadeOutDelay)
            {
                if (m_mainCtrl.IsInFadeOutDelayPeriod() == false)
                {
                    m_state = SolarSystemTeleportState.FadeOutFromOpacity;
                    SetCurrentMode(SolarSystemTeleportUIMode_FadeOutMode);
                    StartUpdatePipeLine();
                    // The handlers fire once, and then the event is cleared, so subscriptions
                    // added by OnSolarSystemStartEnd never run again on a later pass.
                    if(EventOnTeleportCompleted != null)
                    {
                        EventOnTeleportCompleted();
                        EventOnTeleportCompleted = null;
                    }
                }
            }
            else if (m_state == SolarSystemTeleportState.FadeOutFromOpacity)
            {
                if (m_mainCtrl.IsInFadeOutPeriod() == false)
                {
                    // Complete is set before Stop, so any later tick matches no branch.
                    m_state = SolarSystemTeleportState.Complete;
                    Stop();
                }
            }
            base.OnTick();
        }

        protected override void UpdateView()
        {
            Debug.Log("SolarSystemTeleportUITask::UpdateView::" + m_currMode);
            // Each mode starts its own effects. Fade-in sets the state that OnTick polls. Loop
            // stops the fade-in and starts the animation. Fade-out delay starts the delay timer,
            // stops the animation and fades out the 3D effect.
            if (m_currMode == SolarSystemTeleportUIMode_FadeInMode)
            {
                m_state = SolarSystemTeleportState.FadeInOpacity;
                m_mainCtrl.PlayFadeIn();
            }
            else if (m_currMode == SolarSystemTeleportUIMode_LoopMode)
            {
                m_mainCtrl.StopFadeIn();
                m_mainCtrl.PlayTeleportAnim();
            }
            else if (m_currMode == SolarSystemTeleportUIMode_FadeOutDelayMode)
            {
                m_mainCtrl.StartFadeOutDelay();
                m_mainCtrl.StopTelportAnim();
                m_threeDCtrl.PlayFadeOut();
            }
            else if(m_currMode == SolarSystemTeleportUIMode_FadeOutMode)
            {
                m_mainCtrl.StopTelportAnim();
            }
        }

        /// <summary>
        /// Forwards to the main controller, so it needs the controllers to have been initialized.
        /// </summary>
        public float GetLoopMaintainPeriodEndTime()
        {
            return m_mainCtrl.GetLoopMaintainPeriodEndTime();
        }

        /// <summary>
        /// Called with the solar system task once that task has started. It subscribes the task's
        /// completion handler, which runs when the fade-out delay ends, and then starts the
        /// fade-out delay mode.
        /// </summary>
        public void OnSolarSystemStartEnd(SolarSystemTask solarSystemTask)
        {
            Debug.LogWarning("SolarSystemTeleportUITask On SolarSystemTask Start Success");
            EventOnTeleportCompleted += solarSystemTask.OnTeleportCompleted;
            m_state = SolarSystemTeleportState.FadeOutDelay;
            SetCurrentMode(SolarSystemTeleportUIMode_FadeOutDelayMode);
            StartUpdatePipeLine();
        }

        public event Action EventOnTeleportCompleted;

        /// <summary>
        /// The as cast gives null when the game's player context is not a ProjectXPlayerContext.
        /// </summary>
        protected ProjectXPlayerContext PlayerContext
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// Both descriptor arrays are built in the constructor and handed to the base task as they
        /// are.
        /// </summary>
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

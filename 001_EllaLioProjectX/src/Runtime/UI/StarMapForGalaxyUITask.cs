/*
 * Drives the galaxy-level star map screen: a UI task that shows one prefab layer with its main
 * controller, draws each starfield in the galaxy data as a clickable node, and turns button clicks
 * into leaving the screen. InitAllUIControllers wires the button listeners. UpdateView, in normal
 * mode, pushes the layer onto the scene stack and rebuilds every node. A click that leaves the
 * screen pauses the task and raises an event, so the subscriber can switch tasks. Orientation
 * either opens a window to choose between commander and mother ship, or goes straight to the
 * shared solar system. The node controller keeps its starfield id and plays a click state effect
 * before the task enters that starfield.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using static EllaLio.ZendaNex.Runtime.UI.UIProcess;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Supplies the layer and controller descriptor arrays below to the base task, and redraws in
    /// UpdateView according to the mode it was started with.
    /// </summary>
    public class StarMapForGalaxyUITask : UITaskBase
    {
        //--------------------- Event -----------------------


        // task mode
        public static string StarMapForGalaxyMode_NormalMode = "StarMapForGalaxyMode_NormalMode";


        public const string TaskName = "StarMapForGalaxyUITask";
        
        // task event
        public event Action EventOnBackToMainUITask;
        /// <summary>
        /// Carries the target starfield info and a solar system id; the id is 0 when a starfield is
        /// entered from a node click rather than by orientation.
        /// </summary>
        public event Action<GDBStarfieldsInfo, int> EventOnBacktoStarfieldUITask;

        //--------------------- Public -----------------------

        public StarMapForGalaxyUITask(string name) : base(name)
        {
        }

        /// <summary>
        /// The as-cast returns null if the manager hands back a task of another type.
        /// </summary>
        public static StarMapForGalaxyUITask StartStarMapForGalaxyUITask(string mode)
        {
            var intent = new UIIntentCustom(TaskName, mode);
            return UIManager.Instance.StartUITask(intent) as StarMapForGalaxyUITask;
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();

            // Only this mode is registered; any other mode falls into UpdateView's default branch
            // and draws nothing.
            RegisterModesDefine(StarMapForGalaxyMode_NormalMode);
        }


        //--------------------- Protected -----------------------

        protected override void OnStop()
        {
            // The controller is assigned only when InitAllUIControllers found controllers, so it
            // can still be null here.
            if (m_mainCtrl != null)
            {
                m_mainCtrl.Clear();
            }

            base.OnStop();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // With an empty controller array both controller fields stay null.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as StarMapForGalaxyUIController;

                // The target-select window is a child of the main controller, so it can only be
                // read after the main controller has been cast.
                m_orientedTargetSelectWndUICtrl = m_mainCtrl.m_orientedTargetSelectWndUICtrl;

                m_mainCtrl.SetButtonClickListener("m_orientationButton", this.OnOrientationButtonClick);
				m_mainCtrl.SetButtonClickListener("m_signalSearchButton", this.OnSignalSearchButtonClick);
                m_mainCtrl.SetButtonClickListener("m_mainButton", this.OnMainButtonClick);

                m_orientedTargetSelectWndUICtrl.SetButtonClickListener("m_commanderButton", this.OnOrientedTargetSelectWnd_CommanderButtonClick);
                m_orientedTargetSelectWndUICtrl.SetButtonClickListener("m_motherShipButton", this.OnOrientedTargetSelectWnd_MotherShipButtonClick);
                m_orientedTargetSelectWndUICtrl.SetButtonClickListener("m_backgroundButton", this.OnWndBackgroupClick);
            }
        }

        protected override void UpdateView()
        {
            switch (m_currMode)
            {
                case "StarMapForGalaxyMode_NormalMode":
                    {
                        // Pushing only when the layer is not already in the stack keeps repeated
                        // UpdateView calls from stacking it twice.
                        if (MainLayer.State != SceneLayerBase.LayerState.InStack)
                        {
                            SceneManager.Instance.PushLayer(MainLayer);
                        }

                        UpdateAllStarfieldNodeOnStarMap();
                    }
                    break;
                default:
                    break;
            }
        }

        protected void UpdateAllStarfieldNodeOnStarMap()
        {
            // Clearing first keeps nodes from piling up when the view is refreshed more than once.
            m_mainCtrl.ClearAllStarfieldNodeFromStarMap();

            GDBGalaxyInfo galaxyInfo = m_playerCtx.GDBDataLoader.GetGDBGalaxyInfo();
            List<GDBStarfieldsSimpleInfo> starfieldList = galaxyInfo.Starfields;
            foreach (GDBStarfieldsSimpleInfo starfieldInfo in starfieldList)
            {
                // Galaxy coordinates are scaled by 100 for the map, so GLocationX 2.3 and
                // GLocationZ -1.1 place the node at 230, -110; each node routes its click to
                // OnStarfieldNodeIconClick.
                m_mainCtrl.AddNewStarfieldNodeToStarMap(
                    starfieldInfo.Id,
                    starfieldInfo.Name,
                    0.5f,
                    starfieldInfo.GLocationX * 100,
                    starfieldInfo.GLocationZ * 100,
                    this.OnStarfieldNodeIconClick);
            }
        }

        //--------------------- Private -----------------------

        private void OnOrientationButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnOrientationButtonClick");

            // Clicks are dropped while UI input is disabled; every handler below uses the same
            // guard.
            if (!IsUIInputEnable)
            {
                return;
            }

            int motherShipSolarSystemId = this.m_playerCtx.GetLBMotherShipBasic().GetSolarSystemId();
            int commanderSolarSystemId = this.m_playerCtx.CurrSolarSystemId;
            // When the mother ship and commander are in different solar systems the player must
            // choose a target, so the window opens; otherwise both choices lead to the same
            // system, so orientation runs directly.
            if (motherShipSolarSystemId != commanderSolarSystemId)
            {
                // Differs from the background-click call only in its first argument.
                UIProcess targetSelectWndProc = m_orientedTargetSelectWndUICtrl.CreateOrientedTargetSelectWndUIProcess(true, false, true, ProcessExecMode.Parallel);
                this.PlayUIProcess(targetSelectWndProc);
            }
            else
            {
                DoOrientationBySolarSystemId(motherShipSolarSystemId);
            }
        }

        private void OnOrientedTargetSelectWnd_CommanderButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnOrientedTargetSelectWnd_CommanderButtonClick");

            if (!IsUIInputEnable)
            {
                return;
            }

            // Orients to the commander's current solar system.
            DoOrientationBySolarSystemId(this.m_playerCtx.CurrSolarSystemId);
        }

        private void OnOrientedTargetSelectWnd_MotherShipButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnOrientedTargetSelectWnd_MotherShipButtonClick");

            if (!IsUIInputEnable)
            {
                return;
            }

            // Orients to the solar system the mother ship is in.
            DoOrientationBySolarSystemId(this.m_playerCtx.GetLBMotherShipBasic().GetSolarSystemId());
        }

        private void OnSignalSearchButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnSignalSearchButtonClick");

            // Beyond logging and the input check this handler does nothing.
            if (!IsUIInputEnable)
            {
                return;
            }
        }

        private void OnStarfieldNodeIconClick(UIControllerBase ctrl)
        {
            Debug.Log("OnStarfieldNodeIconClick");

            if (!IsUIInputEnable)
            {
                return;
            }

            // The callback below runs after the node's click state effect is played and ignores
            // both arguments, so the starfield is entered whatever the process result.
            StarMapStarfieldNodeUIController starfieldNodeCtrl = ctrl as StarMapStarfieldNodeUIController;
            UIProcess proc = starfieldNodeCtrl.SetUIStateForStarfieldNodeClicked(false, false);
            PlayUIProcess(proc, true, new Action<UIProcess, bool>((p, r) =>
            {
                this.DoEnterStarfieldStarMap(starfieldNodeCtrl.GetStarfieldId());
            }));
        }

        private void OnWndBackgroupClick(UIControllerBase ctrl)
        {
            Debug.Log("OnWndBackgroupClick");

            if (!IsUIInputEnable)
            {
                return;
            }

            // Acts only when the clicked controller is the target-select window; any other sender
            // is ignored.
            var otsw = ctrl as StarMapOrientedTargetSelectWndUIController;
            if (otsw != null)
            {
                UIProcess proc = otsw.CreateOrientedTargetSelectWndUIProcess(false, false, true, ProcessExecMode.Parallel);
                PlayUIProcess(proc);
            }
        }

        private void OnMainButtonClick(UIControllerBase ctrl)
        {
            Debug.Log("OnMainButtonClick");

            if (!IsUIInputEnable)
            {
                return;
            }

            // The task is paused before the event is raised; with no subscriber it stays paused
            // and nothing takes over.
            this.Pause();

            if (EventOnBackToMainUITask != null)
            {
                EventOnBackToMainUITask();
            }
        }

        private void DoOrientationBySolarSystemId(int solarSystemId)
        {
            this.Pause();

            // Looks up the starfield that owns the solar system, so the listener gets both the
            // starfield and the system to focus on.
            GDBStarfieldsInfo info = this.m_playerCtx.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(solarSystemId);
            if (EventOnBacktoStarfieldUITask != null)
            {
                EventOnBacktoStarfieldUITask(info, solarSystemId);
            }
        }

        private void DoEnterStarfieldStarMap(int starfieldId)
        {
            // Input is turned back on here, once the click effect has finished, before the task
            // pauses and hands off.
            this.EnableUIInput(true);
            this.Pause();

            GDBStarfieldsInfo info = this.m_playerCtx.GDBDataLoader.GetGDBStarfieldsInfo(starfieldId);
            if (EventOnBacktoStarfieldUITask != null)
            {
                EventOnBacktoStarfieldUITask(info, 0);
            }
        }

        // base
        private ProjectXPlayerContext m_playerCtx
        {
            // Read from GameManager on each access; it is null if the context is not a
            // ProjectXPlayerContext.
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        // task
        private StarMapForGalaxyUIController m_mainCtrl;

        // controller
        private StarMapOrientedTargetSelectWndUIController m_orientedTargetSelectWndUICtrl;


        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        /// <summary>
        /// A single UI layer loaded from the prefab; its m_layerName is what the controller
        /// descriptor's m_attachLayerName refers to.
        /// </summary>
        private LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc() { m_layerName = "StarMapForGalaxyUILayer", m_layerResPath = "Assets/ArtAssets/UI/Prefebs/StarMap/StarMapForGalaxyUIPrefab.prefab", m_isUILayer = true },
        };

        /// <summary>
        /// The main controller type is named by assembly and full type name, and is attached at the
        /// layer root.
        /// </summary>
        private UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc() { m_attachLayerName = "StarMapForGalaxyUILayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapForGalaxyUIController"), m_ctrlName = "StarMapForGalaxyUIController" },
        };
    }

    /// <summary>
    /// One instance per starfield node on the map, remembering which starfield it stands for.
    /// </summary>
    public class StarMapStarfieldNodeUIController : UIControllerBase
    {
        public StarMapStarfieldNodeUIController()
        {
        }

        public UIProcess SetUIStateForStarfieldNodeClicked(bool immediateComplete, bool allowToRefreshSameState)
        {
            // Builds a parallel process that plays the "StarfieldNodeClick" state on m_stateCtrl,
            // passing both flags through unchanged.
            UIProcess ret = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_stateCtrl, "StarfieldNodeClick", immediateComplete, allowToRefreshSameState));

            return ret;
        }

        public void SetStarfieldId(int id)
        {
            m_starfieldId = id;
        }

        public int GetStarfieldId()
        {
            return m_starfieldId;
        }

        public void SetStarfieldNodeName(string name)
        {
            m_starfieldNameText.text = name;
        }

        public void SetStarfieldSecurityLevel(float level)
        {
            // Formatted to one decimal place, e.g. 0.72 shows "0.7" and 1 shows "1.0".
            m_starfieldSecurityLevelText.text = level.ToString("0.0");
        }

        /// <summary>
        /// Set through SetStarfieldId and read by the task's click callback to choose the starfield
        /// to enter.
        /// </summary>
        private int m_starfieldId;

        /// <summary>
        /// AutoBind paths are relative to the node's root object.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./StarfieldInfoRoot/StarfieldNameText", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Text m_starfieldNameText;

        [AutoBind("./StarfieldInfoRoot/StarfieldSecurityLevelText", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Text m_starfieldSecurityLevelText;

        [AutoBind("./StarfieldIconButtonRoot/StarfieldIconButton", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Button m_starfieldIconButton; 
    }
}

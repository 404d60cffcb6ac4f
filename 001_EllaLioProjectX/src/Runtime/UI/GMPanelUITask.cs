/*
 * Runs the GM (debug) panel as a UI task that moves between three views: the entry view, a GM
 * command list and an NPC browser. Button and toggle handlers change m_currState or m_npcState,
 * set bits in the current pipeline context's update mask, and start an update pipeline. The
 * pipeline first asks IsNeedLoadDynamicRes and CollectAllDynamicResForLoad which NPC icons to
 * load, then calls UpdateView, which redraws through the single GMPanelController. The mask bits
 * mean a view is rebuilt, or its icons reloaded, only in the pipeline run where its state actually
 * changed.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime.SDK;
using EllaLio.ProjectX.Static;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// UI task behind the GM panel; the task name, layer prefab and controller are set by the
    /// descriptor fields at the end of the class.
    /// </summary>
    public class GMPanelUITask : UITaskBase
    {
        private const string StateNormal = "Enter";
        private const string StateGM = "GM";
        private const string StateNPC = "NPC";
        /// <summary>
        /// Current view, holding one of the three State constants; UpdateView resets it to
        /// StateNormal on the initial pipeline and on resume.
        /// </summary>
        private string m_currState;
        private GMPanelController.NPCState m_npcState;
        private GMPanelController m_mainCtrl;
        /// <summary>
        /// Bit indexes passed to the pipeline context's update mask; each handler sets the bits for
        /// the parts of the view it changed.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            PanelStateChanged = 0,
            NpcStateChanged = 1,
        }

        public GMPanelUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Reuses an existing task in the Running or Init state and only raises its layer; in any
        /// other case, including no task, it starts a new task from an intent.
        /// </summary>
        public static void OpenGMPanel()
        {
            var task = UIManager.Instance.FindUITaskWithName(TaskName, true) as GMPanelUITask;
            if (task != null && (task.State == Task.TaskState.Running || task.State == Task.TaskState.Init))
            {
                task.BringTipWindowToTop();
                return;
            }

            var intent = new UIIntentCustom(TaskName);
            var talkUITask = UIManager.Instance.StartUITask(intent) as GMPanelUITask;
            if (talkUITask == null)
            {
                Debug.LogError("GMPanelUITask failed!");
            }

            if (talkUITask != null)
            {
                talkUITask.BringTipWindowToTop();
            }
        }

        /// <summary>
        /// Dynamic resources are needed only when the NPC sub-state changed, so GM or entry-view
        /// updates skip resource loading.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.NpcStateChanged);
        }

        /// <summary>
        /// Builds a list of NPC square-icon paths with no duplicates, skipping empty ones. Global
        /// takes icons from each talker's avatar id, Res builds full paths under the character
        /// image folder, and Audio loads nothing, which returns an empty list.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resToLoad = new List<string>();
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.NpcStateChanged))
            {
                switch (m_npcState)
                {
                    case GMPanelController.NPCState.Global:
                        var head = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataNpcTalkerInfo();
                        foreach (var data in head)
                        {
                            var squareIcon = CharacterUIHelper.GetSquareIconFromAvatarId(data.Value.ResId);
                            if (!string.IsNullOrEmpty(squareIcon))
                            {
                                if (!resToLoad.Contains(squareIcon))
                                {
                                    resToLoad.Add(squareIcon);
                                }
                            }
                        }

                        break;
                    case GMPanelController.NPCState.Res:
                        var talkerResInfos = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataNpcTalkerResInfo();
                        foreach (var data in talkerResInfos)
                        {
                            var squareIcon = CommonLogicUtil.GetSquareIconSpriteResFullPath(
                                "Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", data.Value.ResPath);
                            if (!string.IsNullOrEmpty(squareIcon))
                            {
                                if (!resToLoad.Contains(squareIcon))
                                {
                                    resToLoad.Add(squareIcon);
                                }
                            }
                        }

                        break;
                    case GMPanelController.NPCState.Audio:
                        break;
                }
            }

            return resToLoad;
        }

        /// <summary>
        /// m_mainCtrl is the first controller built from m_uiCtrlDescArray, and listeners are wired
        /// only if it casts to GMPanelController. UpdateView calls into it without a null check.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length >= 1)
            {
                m_mainCtrl = m_uiCtrlArray[0] as GMPanelController;
            }

            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("m_closeButton", CloseButtonClickFun);
                m_mainCtrl.SetButtonClickListener("m_submitButton", SubmitButtonClickFun);
                m_mainCtrl.SetButtonClickListener("m_gmButton", OnGMButtonClick);
                m_mainCtrl.SetButtonClickListener("m_npcButton", OnNPCButtonClick);
                m_mainCtrl.SetToggleValueChangedListener("m_globalNpcToggle", OnGlobalNpcToggleChanged);
                m_mainCtrl.SetToggleValueChangedListener("m_npcResToggle", OnNpcResToggleChanged);
                m_mainCtrl.SetToggleValueChangedListener("m_npcAudioToggle", OnNpcAudioToggleChanged);
                m_mainCtrl.SetButtonClickListener("m_review", OnReviewStateChanged);
                m_mainCtrl.SetButtonClickListener("m_huawei", OnHuaweiStateChanged);
            }
        }

        protected override void UpdateView()
        {
            // Opening or resuming the panel always starts on the entry view, so a GM or NPC view
            // left open earlier is not restored.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                m_currState = StateNormal;
            }

            m_mainCtrl.SetGMPanelState(m_currState);
            switch (m_currState)
            {
                case StateNormal:
                    break;
                case StateGM:
                    var datas = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGMInfoList();
                    m_mainCtrl.InitPanel(datas);
                    break;
                case StateNPC:
                    // The NPC list is rebuilt only when the NPC bit is set; m_dynamicResCacheDict
                    // holds the icons loaded for this run by CollectAllDynamicResForLoad.
                    if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.NpcStateChanged))
                    {
                        m_mainCtrl.InitNPCPanel(m_npcState, m_dynamicResCacheDict);
                    }
                    break;
            }

            // Runs for every view so the review and special-edition switches always show the
            // current SDKHelper values.
            m_mainCtrl.SyncSwitchStatus();
        }

        public void BringTipWindowToTop()
        {
            if (MainLayer != null)
            {
                SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
            }
        }

        /// <summary>
        /// Pauses the task rather than ending it.
        /// </summary>
        public void CloseButtonClickFun(UIControllerBase ctrl)
        {
            Pause();
        }

        /// <summary>
        /// Pauses the panel first, then passes the controller's GMCommond text to the
        /// ProjectXGameLauncher found in the scene.
        /// </summary>
        public void SubmitButtonClickFun(UIControllerBase ctrl)
        {
            CloseButtonClickFun(ctrl);
            var playerStartUp = UnityEngine.Object.FindObjectOfType<ProjectXGameLauncher>();
            playerStartUp.CmdProcess(m_mainCtrl.GMCommond);
        }

        private void OnGMButtonClick(UIControllerBase ctrl)
        {
            m_currState = StateGM;
            EnablePipelineStateMask(PipeLineStateMaskType.PanelStateChanged);
            StartUpdatePipeLine(null, true, false, true, null);
        }

        /// <summary>
        /// Sets both bits so the NPC view is drawn and its icons are loaded for whatever m_npcState
        /// already holds.
        /// </summary>
        private void OnNPCButtonClick(UIControllerBase ctrl)
        {
            m_currState = StateNPC;
            EnablePipelineStateMask(PipeLineStateMaskType.PanelStateChanged);
            EnablePipelineStateMask(PipeLineStateMaskType.NpcStateChanged);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Reacts only when the toggle turns on and the state changes, so switching a toggle off or
        /// choosing the current state again does not reload. The other two toggle handlers follow
        /// the same rule.
        /// </summary>
        private void OnGlobalNpcToggleChanged(UIControllerBase ctrl, bool isOn)
        {
            if (isOn && m_npcState != GMPanelController.NPCState.Global)
            {
                m_npcState = GMPanelController.NPCState.Global;
                EnablePipelineStateMask(PipeLineStateMaskType.NpcStateChanged);
                StartUpdatePipeLine();
            }
        }

        private void OnNpcResToggleChanged(UIControllerBase ctrl, bool isOn)
        {
            if (isOn && m_npcState != GMPanelController.NPCState.Res)
            {
                m_npcState = GMPanelController.NPCState.Res;
                EnablePipelineStateMask(PipeLineStateMaskType.NpcStateChanged);
                StartUpdatePipeLine();
            }
        }

        private void OnNpcAudioToggleChanged(UIControllerBase ctrl, bool isOn)
        {
            if (isOn && m_npcState != GMPanelController.NPCState.Audio)
            {
                m_npcState = GMPanelController.NPCState.Audio;
                EnablePipelineStateMask(PipeLineStateMaskType.NpcStateChanged);
                StartUpdatePipeLine();
            }
        }

        /// <summary>
        /// Flips the review flag on SDKHelper and refreshes the switch display at once, with no
        /// pipeline run.
        /// </summary>
        private void OnReviewStateChanged(UIControllerBase ctrl)
        {
            SDKHelper.IsIosReview = !SDKHelper.IsIosReview;
            m_mainCtrl.SyncSwitchStatus();
        }
 
        /// <summary>
        /// Flips the special-edition mark the same way as the review flag.
        /// </summary>
        private void OnHuaweiStateChanged(UIControllerBase ctrl)
        {
            SDKHelper.SetSpecialEditionMark(SDKHelper.SpecialEditionMark.HuaWei, !SDKHelper.IsSpecialEdition(SDKHelper.SpecialEditionMark.HuaWei));
            m_mainCtrl.SyncSwitchStatus();
        }

        /// <summary>
        /// Checks whether the given bit is set in the current pipeline's update mask.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        protected void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }
        
        protected override LayerDesc[] LayerDescArray => m_layerDescArray;

        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc {m_layerName = "GMUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/GMPrefab.prefab", m_isUILayer = true},
        };

        protected override UIControllerDesc[] UICtrlDescArray => m_uiCtrlDescArray;

        /// <summary>
        /// Attaches GMPanelController at the root of GMUILayer; this is the entry
        /// InitAllUIControllers reads as index 0.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc {m_attachLayerName = "GMUILayer", m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GMPanelController"), m_ctrlName = "TipWindowUIController"},
        };
        
        /// <summary>
        /// Used both to find a running instance and to start a new one in OpenGMPanel.
        /// </summary>
        const string TaskName = "GMPanelUITask";
    }
}

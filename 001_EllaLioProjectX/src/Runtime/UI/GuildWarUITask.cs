/*
 * Opens the guild war panel, loads the logo resources needed for each guild battle report, and
 * relays report clicks to outside listeners. StartGuildWarUITask starts the task by name.
 * StartGuideWarUITask restarts it with its current intent, which carries whether to play the
 * opening animation. On resume the main layer is pushed if needed and that flag is read. The
 * overrides below then supply data, resources, controller wiring and the view update.
 * HideGuildWarPanel plays the close state and pauses the task. Pause and task-switch requests are
 * only raised as events for whoever owns this task.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildWarUITask : GuildUITaskBase
    {
        /// <summary>
        /// Used as the intent name when the task is started.
        /// </summary>
        public const string TaskName = "GuildWarUITask";

        public event Action<GuildBattleSimpleReportInfo> EventOnGuildReportItemClick;
        public event Action<Action, bool> EventOnRequestGuideInfoUIPause;
        public event Action<Action<UIIntent>> EventOnRequestSwitchTask;
        private GuildWarUIController m_mainCtrl;
        /// <summary>
        /// Written into the intent by StartGuideWarUITask and read back by InitDataFromIntent.
        /// </summary>
        private const string ParamKeyPlayPanelOpenAnim = "PlayPanelOpenAnim";
        /// <summary>
        /// When false, UpdateView asks for the show process with immediate completion, so the
        /// opening animation is skipped.
        /// </summary>
        private bool m_needPlayOpenAnim;

        /// <summary>
        /// A single layer; its name matches m_attachLayerName in the controller description below.
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc
            {
                m_layerName = "GuildWarUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/War/GuildWarUIPrefab.prefab",
                m_isUILayer = true,
            },
        };

        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "GuildWarUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildWarUIController"),
                m_ctrlName = "GuildWarUIController",
            }
        };

        public GuildWarUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Returns null when StartUITask returns null or when the started task is not a
        /// GuildWarUITask.
        /// </summary>
        public static GuildWarUITask StartGuildWarUITask(Action onResLoadEnd = null)
        {
            var uiIntent = new UIIntentCustom(TaskName);
            var task = UIManager.Instance.StartUITask(uiIntent, false, false, onResLoadEnd);
            if (task == null)
            {
                Debug.LogError(
                    $"GuildWarUITask::OnActivityButtonClick Start ActivityInfoUITask Fail !");
            }
            return task as GuildWarUITask;
        }

        /// <summary>
        /// Reuses CurrentIntent, so the task must already have been started with a UIIntentCustom.
        /// Otherwise only an error is logged.
        /// </summary>
        public void StartGuideWarUITask(bool isPlayPanelOpenAnim = true, Action<bool> onPipeLineEnd = null)
        {
            var uiIntent = CurrentIntent as UIIntentCustom;

            if (uiIntent != null) {
                uiIntent.SetParam(ParamKeyPlayPanelOpenAnim, isPlayPanelOpenAnim);
                UIManager.Instance.StartUITask(uiIntent, false, false, null, onPipeLineEnd);
            }
            else
            {
                Debug.LogError("GuildWarUITask::StartGuideInfoUITask() Fail !");
            }
        }

        /// <summary>
        /// When the task is not running, onEnd(true) is called at once, so callers always get a
        /// callback. Otherwise the close process plays and then the task pauses before onEnd
        /// receives the process result.
        /// </summary>
        public void HideGuildWarPanel(bool isImmediate, Action<bool> onEnd = null)
        {
            // 只有在运行状态下才能转出状态
            if (State != Task.TaskState.Running)
            {
                if (onEnd != null)
                {
                    onEnd(true);
                }
                return;
            }
            UIProcess process = m_mainCtrl.GetGuildInfoPanelUIProcess(false, isImmediate);
            PlayUIProcess(process, true, (UIProcess process2, bool res) =>
            {
                Pause();
                if (onEnd != null)
                {
                    onEnd(res);
                }
            });
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The layer is pushed only when it is not already in the stack, which avoids pushing
            // it twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            // A null or non-custom intent leaves m_needPlayOpenAnim at its previous value.
            InitDataFromIntent(intent as UIIntentCustom);
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true; // guild模块每次进来都应该重新update内容
        }

        /// <summary>
        /// Nothing is cached; the report list is read live from LBGuild both in
        /// CollectAllDynamicResForLoad and in UpdateView.
        /// </summary>
        protected override void UpdateDataCache()
        {

        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Collects the default logo, all guild building resources and one NPC logo path per
        /// report. The enemy logo info is passed when the enemy guild info exists, and null
        /// otherwise.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var ret = new List<string>
            {
                GuildUIHelper.DefaultLogoResPath,
            };
            GuildUIHelper.CollectAllGuildBuildingRes(ret);

            foreach (var reportInfo in LBGuild.GetGuildBattleSimpleReportInfos())
            {
                GuildUIHelper.GetNpcLogoResPath(reportInfo.m_npcGuildConfigId, ret,
                    reportInfo.m_enemyGuildInfo != null ? reportInfo.m_enemyGuildInfo.m_logoInfo : null);
            }

            return ret;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Index 0 is the only controller, matching the single entry in m_uiCtrlDescArray.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as GuildWarUIController;
            }
            if (m_mainCtrl != null)
            {
                m_mainCtrl.m_eventOnItemClick = OnItemClick;
            }
            else
            {
                Debug.LogError($"GuildWarUITask m_mainCtrl == null");
            }
        }

        protected override void UpdateView()
        {
            // The show process plays only on a resume pipeline, while the list below is refilled
            // on every view update.
            if (m_currPipeLineCtx.m_isTaskResume)
            {
                UIProcess process = m_mainCtrl.GetGuildInfoPanelUIProcess(true, !m_needPlayOpenAnim);
                PlayUIProcess(process);
            }
            Debug.Log("打开军团战争界面");
            m_mainCtrl.InitPanelInfo(this.LBGuild.GetGuildBattleSimpleReportInfos(), this.m_dynamicResCacheDict);
        }

        void OnItemClick(GuildBattleSimpleReportInfo data)
        {
            if (EventOnGuildReportItemClick != null)
            {
                EventOnGuildReportItemClick(data);
            }
        }

        private void InitDataFromIntent(UIIntentCustom intent)
        {
            if (intent == null)
            {
                return;
            }
            m_needPlayOpenAnim = intent.GetStructParam<bool>(ParamKeyPlayPanelOpenAnim);
        }

        /// <summary>
        /// Only raises the event; without a subscriber, evntAfterPause is never called.
        /// </summary>
        protected void PauseGuildInfoPanel(Action evntAfterPause, bool isIgnoreAnim = false)
        {
            if (EventOnRequestGuideInfoUIPause != null)
            {
                EventOnRequestGuideInfoUIPause(evntAfterPause, isIgnoreAnim);
            }
        }

        /// <summary>
        /// Only raises the event; without a subscriber, onRequestEndAction is never called.
        /// </summary>
        protected void RequestSwitchTask(Action<UIIntent> onRequestEndAction)
        {
            if (EventOnRequestSwitchTask != null)
            {
                EventOnRequestSwitchTask(onRequestEndAction);
            }
        }

        public ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// Guild logic block that supplies the report list for both resource collection and the
        /// view.
        /// </summary>
        LogicBlockGuildClient LBGuild
        {
            get
            {
                return this.PlayerCtx.GetLBGuild();
            }
        }

        /// <summary>
        /// The base task reads its layer and controller descriptions through these two overrides.
        /// </summary>
        protected override UITaskBase.LayerDesc[] LayerDescArray {
            get {
                return this.m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray {
            get {
                return this.m_uiCtrlDescArray;
            }
        }
    }
}

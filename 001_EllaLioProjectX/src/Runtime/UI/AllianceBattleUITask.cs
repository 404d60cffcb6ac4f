/*
 * Shows the player's alliance battle reports in a blurred-background screen. Before it starts or
 * resumes, it checks that the player's guild belongs to an alliance and hands the prepare result
 * to a network request task. It then loads guild building resources and logos for the reports,
 * wires up the single controller, and fills the panel from the guild logic block. The 3D layer
 * blur stays on while the task is active and is turned off on pause and stop. Closing plays the
 * main state exit effect, pauses the task, and returns to the previous task when the intent is
 * returnable.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AllianceBattleUITask : UITaskBase
    {
        public AllianceBattleUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// The caller's intent is wrapped in a returnable intent so that Close can later return to
        /// it. onPipeLineEnd is passed through to the UI manager.
        /// </summary>
        public static void StartTask(UIIntent preIntent, Action<bool> onPipeLineEnd = null)
        {
            UIIntentReturnable uiIntent = new UIIntentReturnable(preIntent, TaskName, null);
            UIManager.Instance.StartUITaskWithPrepare(uiIntent, null, true, onPipeLineEnd, null);
        }

        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            var loGuild = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild();

            // With no guild, or an alliance id of 0, the prepare callback gets false and no
            // request is sent.
            if (loGuild == null || loGuild.GetAllianceId() == 0)
            {
                onPrepareEnd(false);
                return;
            }

            // onPrepareEnd is handed to the network task, so the pipeline waits for that request
            // instead of finishing here.
            AllianceBattleReqNetworkTask.StartTask(onPrepareEnd);
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (base.OnStart(intent, onPipelineEnd))
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
                return true;
            }

            return false;
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // When the task resumes, its layer may no longer be in the stack. It is pushed back
            // before the entry effect is replayed.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[0]);
            }

            SceneManager.Instance.Enable3DLayerBlur(true);

            // m_mainCtrl is null until InitAllUIControllers has assigned it, so the effect is
            // skipped in that case.
            if (m_mainCtrl != null)
            {
                var info = m_mainCtrl.GetMainStateEffectInfo(true);

                var uiProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                  new UIPlayingEffectInfo[] { info });

                PlayUIProcess(uiProcess, true, null, false);
            }
            
            return base.OnResume(intent, onPipelineEnd);
        }
        protected override void OnStop()
        {
            // UnregisterEvents dereferences m_mainCtrl, which is why this guard is needed.
            if (m_mainCtrl != null)
            {
                UnregisterEvents();
            }

            base.OnStop();

            SceneManager.Instance.Enable3DLayerBlur(false);
        }

        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);

            base.OnPause();
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resList = new List<string>();

            // The same report list drawn in UpdateView is walked here, so every logo the panel
            // shows is requested for loading. For each report, the NPC logo lookup gets the enemy
            // logo info when enemy guild info exists, and null otherwise.
            GuildUIHelper.CollectAllGuildBuildingRes(resList);

            foreach (GuildBattleSimpleReportInfo data in LBGuild.GetAllianceGuildBattleSimpleReportInfoList())
            {
                GuildUIHelper.GetNpcLogoResPath(data.m_npcGuildConfigId, resList, data.m_enemyGuildInfo == null ? null : data.m_enemyGuildInfo.m_logoInfo);
                if (data.m_selfGuildInfo != null)
                {
                    GuildUIHelper.GetLogoResByLogoInfo(data.m_selfGuildInfo.m_logoInfo, resList);
                }
            }

            return resList;
        }

        /// <summary>
        /// The player context is fetched again on every read, so the current guild logic block is
        /// always used.
        /// </summary>
        private LogicBlockGuildClient LBGuild { get { return PlayerCtx.GetLBGuild(); } }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray == null)
            {
                return;
            }

            // Index 0 is the only controller described in m_uiCtrlDescArray. A failed cast throws
            // instead of leaving the task without a controller.
            m_mainCtrl = m_uiCtrlArray[0] as AllianceBattleUIController;
            if (m_mainCtrl == null)
            {
                throw new Exception("AllianceInfoUITask m_mainCtrl == null");
            }
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("m_closeButton", OnCloseButtonClick);

                m_mainCtrl.m_eventOnItemClick = OnItemClick;
            }
        }

        /// <summary>
        /// Only the close button listener is cleared here. m_eventOnItemClick keeps its delegate.
        /// </summary>
        protected void UnregisterEvents()
        {
            m_mainCtrl.SetButtonClickListener("m_closeButton", null);
        }

        protected override void UpdateView()
        {
            // Without alliance info, the task shows a tip and closes instead of drawing the panel.
            if (AllianceInfo == null)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(ConfigData.StringTableId.StringTableId_AllianceDoesntExist));
                Close();
                return;
            }

            // The entry effect plays only on the initial pipeline, so later refreshes redraw the
            // panel without replaying it.
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                var info = m_mainCtrl.GetMainStateEffectInfo(true);

                var uiProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                  new UIPlayingEffectInfo[] { info });

                PlayUIProcess(uiProcess, true, null, false);
            }

            m_mainCtrl.InitPanelInfo(LBGuild.GetAllianceGuildBattleSimpleReportInfoList(), m_dynamicResCacheDict);
        }

        private void OnItemClick(GuildBattleSimpleReportInfo data)
        {
            // When the war report task starts, this task pauses, and OnPause turns the blur off.
            // The blur is then switched back on so the background stays blurred under the new
            // screen.
            WarReportManagerUITask.StartWarReportManagerUITaskWithPrepare(data.m_guildBattleInstanceId, m_currIntent, (bool result) =>
            {
                if (result)
                {
                    Pause();
                    SceneManager.Instance.Enable3DLayerBlur(true);
                }
            });
        }

        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            Close();
        }

        private void Close()
        {
            // Passing false gets the exit effect, where Open and OnResume pass true for the entry
            // effect.
            var info = m_mainCtrl.GetMainStateEffectInfo(false);

            var uiProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
              new UIPlayingEffectInfo[] { info });

            // Pause and return run in the completion callback, so the exit effect finishes first.
            // With a non-returnable intent, the task only pauses.
            PlayUIProcess(uiProcess, true, (UIProcess proc, bool bo) =>
            {
                Pause();

                var returableIntent = m_currIntent as UIIntentReturnable;
                if (returableIntent != null)
                {
                    UIManager.Instance.ReturnUITask(returableIntent.PrevTaskIntent, null);
                }
            }, false);
        }

        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        protected override LayerDesc[] LayerDescArray { get { return m_layerDescArray; } }

        protected override UIControllerDesc[] UICtrlDescArray { get { return m_uiCtrlDescArray; } }

        private AllianceInfo AllianceInfo { get { return ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild().GetAllianceInfo(); } }
        public const string TaskName = "AllianceBattleUITask";

        /// <summary>
        /// The layer name must match m_attachLayerName in the controller description.
        /// m_layerArray[0] in OnResume refers to this layer.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc()
            {
                m_layerName = "AllianceBattleUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/Alliance/AllianceBattleUIPrefab.prefab",
                m_isUILayer = true,
            },
        };

        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                m_attachLayerName = "AllianceBattleUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("EllaLio.ProjectX.Runtime.UI.AllianceBattleUIController"),
                m_ctrlName = "AllianceBattleController",
            },
        };

        /// <summary>
        /// Assigned in InitAllUIControllers and checked for null by OnResume and OnStop.
        /// </summary>
        private AllianceBattleUIController m_mainCtrl = null;     
    }
}

/*
 * Shows one alliance's details in a single UI layer with a main info controller and a guild-logo
 * controller. The alliance id travels as an intent parameter, and the alliance data itself lives
 * in the shared AllianceInfoDataDict, which the AllianceInfo property reads on every access. A
 * caller either supplies the data up front, or passes only the id so that PrepareForStartOrResume
 * fetches it over the network before the task starts. While running, the task listens for
 * alliance-change notifications to refresh itself. Closing plays an exit effect, releases the
 * cached entry and returns to the previous intent; OnStop unsubscribes and clears the dictionary.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 联盟信息界面
    /// </summary>
    public class AllianceInfoUITask : UITaskBase
    {
        /// <summary>
        /// Only one layer is declared, and both controller descriptions below attach to it by its
        /// name.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc
            {
                m_layerName = "AllianceInfoUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/Alliance/AllianceUIPrefab.prefab",
                m_isUILayer = true,
            },
        };
        /// <summary>
        /// InitAllUIControllers takes entry 0 of the built controller array as the main controller
        /// and throws if it is not an AllianceInfoUIController, so the main controller's entry must
        /// stay first.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                m_attachLayerName = "AllianceInfoUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("EllaLio.ProjectX.Runtime.UI.AllianceInfoUIController"),
                m_ctrlName = "AllianceInfoUIController",
            },
            new UIControllerDesc
            {
                m_attachLayerName = "AllianceInfoUILayer",
                m_attachPath = "./FlagGroup/SignGroup",
                m_ctrlTypeDNName = new TypeDNName("EllaLio.ProjectX.Runtime.UI.GuildLogoController"),
                m_ctrlName = "GuildLogoController",
            },
        };
        /// <summary>
        /// Stays null until InitAllUIControllers runs, which is why OnResume and OnStop check it
        /// before use.
        /// </summary>
        AllianceInfoUIController m_mainCtrl = null;

        /// <summary>
        /// Key of the intent parameter holding the alliance id, read back by the AllianceInfo
        /// property, the prepare step, the membership checks and Close.
        /// </summary>
        const string AllianceId = "AllianceId"; 

        public const string TaskName = "AllianceInfoUITask";

        public AllianceInfoUITask(string name) : base(name)
        {
        }

        /// <summary>
        /// For callers that already hold the data: it is stored in the shared dictionary before the
        /// start, and the task is started without a prepare step, so no network request is made.
        /// </summary>
        public static void StartTask(
            AllianceInfo allianceInfo,
            UIIntent prevIntent,
            Action<bool> onPipeLineEnd = null)
        {
            UIIntentReturnable newIntent = new UIIntentReturnable(prevIntent, TaskName);

            AllianceInfoDataDict.SetAllianceInfo(allianceInfo);
            newIntent.SetParam(AllianceId, allianceInfo.m_allianceId);
            UIManager.Instance.StartUITask(newIntent, true, false, null, onPipeLineEnd);
        }
        /// <summary>
        /// Id-only entry point that starts through StartUITaskWithPrepare, so
        /// PrepareForStartOrResume must fetch the data before the task can show it; onPrepareEnd
        /// receives whether that fetch succeeded.
        /// </summary>
        public static void StartTask(
            uint allianceId,
            UIIntent prevIntent,
            Action<bool> onPrepareEnd = null,
            Action<bool> onPipeLineEnd = null)
        {
            UIIntentReturnable newIntent = new UIIntentReturnable(prevIntent, TaskName);
            newIntent.SetParam(AllianceId, allianceId);
            UIManager.Instance.StartUITaskWithPrepare(newIntent, onPrepareEnd, true, onPipeLineEnd);
        }

        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            // The cast to UIIntentCustom relies on the intent built in StartTask. A null reply
            // reports failure to the prepare callback; any other reply is cached in the shared
            // dictionary first, so the view can find it when it opens.
            AllianceInfoReqNetworkTask.StartTask(
                (intent as UIIntentCustom).GetStructParam<uint>(AllianceId),
                (info) =>
                {
                    if (info == null)
                    {
                        onPrepareEnd(false);
                    }
                    else
                    {
                        AllianceInfoDataDict.SetAllianceInfo(info);

                        onPrepareEnd(true);
                    }
                });
        }

        /// <summary>
        /// Runs when the task comes back from a pause, for example after a child task opened from a
        /// button returns. It pushes the layer again if it left the stack, turns the 3D blur on
        /// only when the character is not in space, and replays the opening effect.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[0]);
            }

            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }

            if (m_mainCtrl != null)
            {
                var mainEffectInfo = m_mainCtrl.GetMainStateEffectInfo(true);
                CommonUIStateEffectProcess commonUIState = UIProcessFactory.CreateCommonUIStateEffectProcess(
                     UIProcess.ProcessExecMode.Parallel,
                     new UIPlayingEffectInfo[] { mainEffectInfo });
                PlayUIProcess(commonUIState);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// Collects logo resources only when the alliance data is available; UpdateView then hands
        /// the loaded cache to the controller. With no data the list stays empty and UpdateView
        /// closes the task.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            if (AllianceInfo != null)
            {
                GuildUIHelper.GetLogoResByLogoInfo(AllianceInfo.m_basicInfo.m_logoInfo, resPathList);
            }

            return resPathList;
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Paired with the unsubscription in OnStop, so the handler is attached only while the
            // task is started.
            PlayerCtx.EventOnGuildAllianceInfoChangeNtf += UpdateAllianceInfo;

            if (!PlayerCtx.GetLBCharacter().IsInSpace())
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
            }

            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            // Listeners are detached only if the controllers were created, because
            // UnregisterEvents dereferences m_mainCtrl.
            if (m_mainCtrl != null)
            {
                UnregisterEvents();
            }

            PlayerCtx.EventOnGuildAllianceInfoChangeNtf -= UpdateAllianceInfo;

            // Clears the whole shared dictionary, not just this alliance's entry.
            AllianceInfoDataDict.ClearAllianceInfo();

            base.OnStop();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray == null)
            {
                return;
            }

            // The main controller is mandatory; failing the cast stops initialization with an
            // exception rather than leaving the buttons unwired.
            m_mainCtrl = m_uiCtrlArray[0] as AllianceInfoUIController;
            if (m_mainCtrl == null)
            {
                throw new Exception("AllianceInfoUITask m_mainCtrl == null");
            }

            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetButtonClickListener("m_closeButton", OnCloseButtonClick);

                m_mainCtrl.SetButtonClickListener("m_manageBtn", OnManageAllianceClick);
                m_mainCtrl.SetButtonClickListener("m_memberBtn", OnMemberClick);
                m_mainCtrl.SetButtonClickListener("m_battleListBtn", OnBattleListClick);
            }
        }
        protected void UnregisterEvents()
        {
            m_mainCtrl.SetButtonClickListener("m_closeButton", null);
            m_mainCtrl.SetButtonClickListener("m_manageBtn", null);
            m_mainCtrl.SetButtonClickListener("m_memberBtn", null);
            m_mainCtrl.SetButtonClickListener("m_battleListBtn", null);
        }
        /// <summary>
        /// Missing data, such as a failed lookup or a released entry, shows a tip and closes the
        /// task. The opening effect plays only on the init pipeline, while later update pipelines
        /// just refresh the controller's data.
        /// </summary>
        protected override void UpdateView()
        {
            if (AllianceInfo == null)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AllianceDoesntExist));
                this.Close();
                return;
            }

            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                var mainEffectInfo = m_mainCtrl.GetMainStateEffectInfo(true);
                CommonUIStateEffectProcess commonUIState = UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Parallel,
                    new UIPlayingEffectInfo[] { mainEffectInfo });
                PlayUIProcess(commonUIState);
            }

            m_mainCtrl.SetData(AllianceInfo, m_dynamicResCacheDict);
        }
        /// <summary>
        /// Restarts the update pipeline only when the task is running, the controller exists, and
        /// the player's own guild belongs to the alliance being shown. The notification's id and
        /// name arguments are not used in this check.
        /// </summary>
        protected void UpdateAllianceInfo(uint allianceId, string allianceName)
        {
            if (this.State == Task.TaskState.Running
                && m_mainCtrl != null
                && PlayerCtx != null)
            {
                var gulidLB = PlayerCtx.GetLBGuild();
                if (gulidLB != null
                    && AllianceInfo != null
                    && gulidLB.GetAllianceId() == AllianceInfo.m_allianceId)
                {
                    StartUpdatePipeLine();
                }
            }
        }
        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            // Clicks are ignored while UI input is disabled.
            if (!IsUIInputEnable)
            {
                return;
            }
            this.Close();
        }

        /// <summary>
        /// True only when both the player context and its guild logic exist and the guild's
        /// alliance id equals the given id.
        /// </summary>
        private bool IsMember(uint allianceId)
        {
            if (PlayerCtx == null)
            {
                return false;
            }
            var gulidLB = PlayerCtx.GetLBGuild();

            return gulidLB != null && gulidLB.GetAllianceId() == allianceId;
        }

        private void OnManageAllianceClick(UIControllerBase ctrl)
        {
            // Each menu button first requires the player to belong to the displayed alliance.
            if (!IsMember((m_currIntent as UIIntentCustom).GetStructParam<uint>(AllianceId)))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-2605, true);
                return;
            }

            // Having any one of the three permissions is enough to open the manager.
            if (!AllianceHelper.CanOperateJoinLeaveAlliance()
                && !AllianceHelper.CanOperateInfoEdit(AllianceInfo)
                && !AllianceHelper.CanOperateMailSend(AllianceInfo))
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LessAllianceOperationPermission));
                return;
            }

            // Unlike the member and battle buttons, this task pauses only once the manager task's
            // start callback fires.
            AllianceManagerUITask.StartTask(m_currIntent, (res) => 
            {
                this.Pause();
            });
        }

        private void OnMemberClick(UIControllerBase ctrl)
        {
            if (!IsMember((m_currIntent as UIIntentCustom).GetStructParam<uint>(AllianceId)))
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CannotViewMemberForNotInAMember));
                return;
            }

            // The pause happens before the child task starts; OnResume restores the layer and
            // effect when control returns.
            this.Pause();
            AllianceMemberUITask.StartTask(AllianceInfo.m_allianceId, m_currIntent,null);
        }

        private void OnBattleListClick(UIControllerBase ctrl)
        {
            if (!IsMember((m_currIntent as UIIntentCustom).GetStructParam<uint>(AllianceId)))
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CannotViewMemberForNotInAMember));
                return;
            }

            this.Pause();
            AllianceBattleUITask.StartTask(m_currIntent);
        }
        /// <summary>
        /// Builds the closing effect and releases the cached entry by id before the effect plays.
        /// When the effect completes, the task pauses and, if the intent is returnable, hands
        /// control back to the previous task's intent.
        /// </summary>
        private void Close()
        {
            var mainEffectInfo = m_mainCtrl.GetMainStateEffectInfo(false);
            CommonUIStateEffectProcess commonUIState = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo[] {mainEffectInfo });
            var id = (m_currIntent as UIIntentCustom).GetStructParam<uint>(AllianceId);
            AllianceInfoDataDict.ReleaseAllianceInfoById(id);
            PlayUIProcess(commonUIState, true, (proc, bo) =>
            {
                this.Pause();

                var returnableIntent = m_currIntent as UIIntentReturnable;
                if (returnableIntent != null)
                {
                    UIManager.Instance.ReturnUITask(returnableIntent.PrevTaskIntent);
                }
            });
        }
        /// <summary>
        /// The "as" cast yields null if the game's context is of another type; UpdateAllianceInfo
        /// and IsMember check for this, but OnStart and OnResume do not.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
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

        /// <summary>
        /// Looks the data up again on every access, so it returns null once Close releases the
        /// entry or OnStop clears the dictionary.
        /// </summary>
        AllianceInfo AllianceInfo
        {
            get
            {
                return AllianceInfoDataDict.GetAllianceInfoById((m_currIntent as UIIntentCustom).GetStructParam<uint>(AllianceId));
            }
        }
    }
}

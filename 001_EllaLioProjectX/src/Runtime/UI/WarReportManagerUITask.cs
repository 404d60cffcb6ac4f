/*
 * Shows a guild battle report as a frame with four tab panels: overview, loss ratio, lost ships
 * and a personal kill ranking. The frame is loaded by this task, and each panel is a separate
 * child task. Before the task starts, PrepareForStartOrResume requests the report from the server
 * and caches it in m_reportInfo. OnStart then starts the four child tasks, and each reports back
 * through a load-end callback. Only when all four flags and the base resources are ready does the
 * load pipeline finish. UpdateView then hides every panel immediately and shows the selected one,
 * and the click handlers pause this task before handing control to other tasks.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;
using UnityEngine.UI;

using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class WarReportManagerUITask : GuildUITaskBase
    {
        #region 简单UI任务处理辅助

        /// <summary>
        /// Selects which child panel UpdateView shows. Each member maps to exactly one child task
        /// and one dummy transform on the frame controller.
        /// </summary>
        public enum TabType
        {
            WarOverview,
            LossRatio,
            LossShip,
            RankingList,
        }

        protected enum PipeLineStateMaskType
        {
            ClosePanel,
        }

        #endregion
        // 当前界面的加载、卸载、打开、关闭等情况

        private bool m_isWarOverviewPanelResLoadEnd = false;
        /// <summary>
        /// Each load flag is set to true by its child panel's load-end callback and read by
        /// IsLoadAllResCompleted. Nothing in this class sets a flag back to false, so after the
        /// first load they stay true for the life of the task instance.
        /// </summary>
        private bool m_isLossRatioPanelResLoadEnd = false;
        private bool m_isLossShipPanelResLoadEnd = false;
        private bool m_isRankingListPanelResLoadEnd = false;


        /// <summary>
        /// Reset to WarOverview whenever the report is prepared and whenever the back or close
        /// button is used, so a reopened report always starts on the overview tab.
        /// </summary>
        private TabType m_currTab;

        /// <summary>
        /// Server id of the report. It is read from the intent in PrepareForStartOrResume and
        /// reused by UpdateDataCache and OnBattleStatusEnd to refetch the same report.
        /// </summary>
        private ulong m_reportId;

        private WarOverviewUITask m_overviewUITask;

        private WarPersonalKillRankingListUITask m_rankingListUITask;

        private WarShipLossUITask m_shipLossUITask;

        private WarGuildKillLostUITask m_guildKillLossListUITask;

        /// <summary>
        /// Snapshot taken from the guild logic object after each fetch. Every child panel and the
        /// share link read their data from it, so OnStart and the show processes require it to be
        /// non-null.
        /// </summary>
        private GuildBattleReportInfo m_reportInfo = null;

        public const string ParamKey_ReportId4Self = "GuildBattleReportInfoId";
        /// <summary>
        /// Written by OnWarSolarSystemNameButtonClick into the current intent and read back in
        /// OnResume. The station background is restored only if it was actually running when this
        /// task left.
        /// </summary>
        public const string ParamKey_NeedResumeSpaceStaionBG = "NeedResumeSpaceStaionBG";//停放区背景是否需要还原

        public const string TaskName = "WarReportManagerUITask";
        private WarReportBgUIController m_mainCtrl;
        /// <summary>
        /// The most recent item popup opened from the lost-ship panel. OnNewIntent and
        /// OnShipIconClick consult it so that a running popup is reused instead of being opened
        /// again.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask; 

        /// <summary>
        /// A single UI layer holds the frame prefab. Its layer name must match m_attachLayerName
        /// below so that the controller can be attached to it.
        /// </summary>
        private UITaskBase.LayerDesc[] m_layerDescArray = new UITaskBase.LayerDesc[]
        {
            new UITaskBase.LayerDesc
            {
                m_layerName = "WarReportManagerUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/War/GuildWarReportUIPrefab.prefab",
                m_isUILayer = true,
            }
        };

        /// <summary>
        /// There is exactly one controller entry, which is why InitAllUIControllers can take index
        /// 0 of the controller array as the frame controller.
        /// </summary>
        private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[]
        {
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "WarReportManagerUILayer",
                m_attachPath = "GuildWarReportUIPrefab",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.WarReportBgUIController"),
                m_ctrlName = "WarReportBgUIController",
            }
        };


        public WarReportManagerUITask(string name)
            :base(name)
        {
        }

        /// <summary>
        /// Wraps the caller's intent in a returnable intent, so that the back button can later
        /// return to it, and stores the report id under ParamKey_ReportId4Self. Prepare and start
        /// are then handed to the UI manager, and onPrepareEnd receives the fetch result.
        /// </summary>
        public static void StartWarReportManagerUITaskWithPrepare(
            ulong reportId,
            UIIntent returnToIntent, 
            System.Action<bool> onPrepareEnd)
        {
            var guildIntent = new UIIntentReturnable(returnToIntent, TaskName);
            guildIntent.SetParam(ParamKey_ReportId4Self, reportId);
            UIManager.Instance.StartUITaskWithPrepare(guildIntent, null, true, onPrepareEnd, null);
        }

        /// <summary>
        /// Runs before start or resume, and the UI manager proceeds only when onPrepareEnd is
        /// invoked. When the intent is a custom intent with a non-zero id, the report is fetched
        /// and onPrepareEnd gets the network result. Any other kind of intent is rejected with
        /// false.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, System.Action<bool> onPrepareEnd)
        {
            UIIntentCustom intentCustom = intent as UIIntentCustom;
            if (intentCustom != null)
            {
                //忽略 目标tab 直接默认强行入口位置为WarOverview

                //战报id 
                m_reportId = intentCustom.GetStructParam<ulong>(ParamKey_ReportId4Self);
                if (m_reportId != 0)
                {
                    // The callback runs after the request task stops. m_reportInfo is then re-read
                    // from the guild logic object and the tab is forced back to the overview
                    // before the UI manager is told whether to continue.
                    GetGuildBattleReportInfoData(m_reportId, (result) =>
                    {
                        var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                        var guildLB = ctx.GetLBGuild();

                        m_reportInfo = guildLB.GetGuildBattleReportInfo(m_reportId);

                        m_currTab = TabType.WarOverview;

                        onPrepareEnd.Invoke(result);
                    });
                }
            }
            else
            {
                onPrepareEnd.Invoke(false);
            }
        }

        /// <summary>
        /// Needs m_reportInfo filled by the prepare step, because the overview and ranking tasks
        /// receive its data here. Each child task gets its own load-end callback, and these
        /// callbacks are what later complete this task's resource pipeline.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_overviewUITask = WarOverviewUITask.StartWarOverviewUITask(m_reportInfo, OnWarOverviewPanelResLoadEnd, null);
            m_rankingListUITask = WarPersonalKillRankingListUITask.StartGuildWarRankingListUITask(m_reportInfo.m_playerKillLostStatInfoList, 
                OnKillRankingListResLoadEnd, null);
            m_shipLossUITask = WarShipLossUITask.StartWarShipLossUITask(OnLossShipPanelResLoadEnd, null);
            m_guildKillLossListUITask = WarGuildKillLostUITask.StartWarGuildKillLostUITask(OnLossRatioPanelResLoadEnd, null);
            //设置场景管理器开启3d层的模糊
            SceneManager.Instance.Enable3DLayerBlur(true);
            // The base start runs after the four children have been started, so their load flags
            // can arrive while this task's own layer is still loading.
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// The intent is cast directly to a custom intent, so a resume with any other intent type
        /// would throw. The background flag it reads was stored just before the task left for the
        /// star map.
        /// </summary>
        protected override bool OnResume(UIIntent intent, System.Action<bool> onPipelineEnd)
        {
            if (((UIIntentCustom)intent).GetStructParam<bool>(ParamKey_NeedResumeSpaceStaionBG))
            {
                SpaceStationBGTask.ResumeStationBgTask();
            }

            // If this task's layer was removed from the scene stack while paused, it is pushed
            // back here, before the base resume runs its update pipeline.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            //设置场景管理器开启3d层的模糊
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// While the item popup is running, a new intent only brings that popup to the front and
        /// reports success, and the base handling is skipped. Otherwise the intent is processed
        /// normally.
        /// </summary>
        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (m_itemSimpleInfoUITask != null)
            {
                if (m_itemSimpleInfoUITask.State == Task.TaskState.Running)
                {
                    m_itemSimpleInfoUITask.BringToTop();
                    return true;
                }
            }

            return base.OnNewIntent(intent, onPipelineEnd);
        }

        /// <summary>
        /// Pauses all four child tasks together with this task so that none of their panels stays
        /// active, and turns the 3D layer blur off that OnStart and OnResume turned on.
        /// </summary>
        protected override void OnPause()
        {
            if (m_overviewUITask != null)
            {
                m_overviewUITask.Pause();
            }

            if (m_rankingListUITask != null)
            {
                m_rankingListUITask.Pause();
            }

            if (m_shipLossUITask != null)
            {
                m_shipLossUITask.Pause();
            }

            if (m_guildKillLossListUITask != null)
            {
                m_guildKillLossListUITask.Pause();
            }

            //设置场景管理器关闭3d层的模糊
            SceneManager.Instance.Enable3DLayerBlur(false);

            base.OnPause();
        }

        /// <summary>
        /// Detaches every handler that InitAllUIControllers attached, including the ship-loss
        /// guild-name event that is routed to OnGuildIconClick. It then stops the four child tasks
        /// and turns the blur off before the base stop.
        /// </summary>
        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnCloseButtonClick -= OnCloseButtonClick;
                m_mainCtrl.EventOnBackButtonClick -= OnBackButtonClick;
                m_mainCtrl.EventOnWarOverviewButtonClick -= OnWarOverviewButtonClick;
                m_mainCtrl.EventOnLossRatioButtonClick -= OnLossRatioButtonClick;
                m_mainCtrl.EventOnLossShipButtonClick -= OnLossShipButtonClick;
                m_mainCtrl.EventOnKillRankingListButtonClick -= OnKillRankingListButtonClick;
            }

            if (m_rankingListUITask != null)
            {
                m_rankingListUITask.EventOnPlayerIconClick -= OnPlayerIconClick;
            }

            if (m_overviewUITask != null)
            {
                m_overviewUITask.EventOnShareButtonClick -= OnShareButtonClick;
                m_overviewUITask.EventOnWarSolarSystemNameButtonClick -= OnWarSolarSystemNameButtonClick;
                m_overviewUITask.EventOnBattleStatusEnd -= OnBattleStatusEnd;
                m_overviewUITask.EventOnGuildNameClick -= OnGuildNameClick;
            }

            if (m_guildKillLossListUITask != null)
            {
                m_guildKillLossListUITask.EventOnGuildIconClick -= OnGuildIconClick;
            }

            if (m_shipLossUITask != null)
            {
                m_shipLossUITask.EventOnGuildNameClick -= OnGuildIconClick;
                m_shipLossUITask.EventOnShipIconClick -= OnShipIconClick;
            }
            // Child tasks are stopped only after their events have been detached, so no handler on
            // this task runs while the children shut down.
            if (m_rankingListUITask != null)
            {
                m_rankingListUITask.Stop();
            }

            if (m_overviewUITask != null)
            {
                m_overviewUITask.Stop();
            }

            if (m_shipLossUITask != null)
            {
                m_shipLossUITask.Stop();
            }

            if (m_guildKillLossListUITask != null)
            {
                m_guildKillLossListUITask.Stop();
            }

            //设置场景管理器关闭3d层的模糊
            SceneManager.Instance.Enable3DLayerBlur(false);

            base.OnStop();
        }

        /// <summary>
        /// Always true, so every pipeline, including the one started by a tab switch, refreshes
        /// m_reportInfo through UpdateDataCache.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// Reads the cached report from the guild logic object again without a network request. The
        /// data is only as fresh as the last fetch made by PrepareForStartOrResume or
        /// OnBattleStatusEnd.
        /// </summary>
        protected override void UpdateDataCache()
        {
            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            var guildLB = ctx.GetLBGuild();

            m_reportInfo = guildLB.GetGuildBattleReportInfo(m_reportId);
        }

        /// <summary>
        /// The pipeline counts as loaded only when the base resources and all four child panels
        /// have reported. For example, with three flags true and the ranking flag false, this
        /// returns false until OnKillRankingListResLoadEnd runs.
        /// </summary>
        protected override bool IsLoadAllResCompleted()
        {
            return base.IsLoadAllResCompleted() &&
                m_isWarOverviewPanelResLoadEnd &&
                m_isLossRatioPanelResLoadEnd &&
                m_isLossShipPanelResLoadEnd &&
                m_isRankingListPanelResLoadEnd;
        }
        /// <summary>
        /// On the first pipeline each child is told that the resource load it was waiting on has
        /// finished. Whenever layers were loaded in this pipeline, this task's layer is raised
        /// first and then each child layer, in call order.
        /// </summary>
        protected override void PostOnLoadAllResCompleted()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {   
                m_overviewUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                m_rankingListUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                m_guildKillLossListUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                m_shipLossUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
            }

            //不管哪个分支都会用到遮罩和LayerBg WarReportManagerUILayer BringToTop
            if (m_currPipeLineCtx.m_layerLoadedInPipe)
            {
                BringLayerToTop();
                m_overviewUITask.BringLayerToTop();
                m_rankingListUITask.BringLayerToTop();
                m_guildKillLossListUITask.BringLayerToTop();
                m_shipLossUITask.BringLayerToTop();
            }

            base.PostOnLoadAllResCompleted();
        }

        /// <summary>
        /// Takes the frame controller from index 0 of the controller array and attaches the tab,
        /// back and close handlers. It also subscribes to the child tasks' events, which OnStop
        /// detaches in the same pairs.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length != 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as WarReportBgUIController;
            }

            if (m_mainCtrl  != null)
            {
                m_mainCtrl.EventOnCloseButtonClick += OnCloseButtonClick;
                m_mainCtrl.EventOnBackButtonClick += OnBackButtonClick;
                m_mainCtrl.EventOnWarOverviewButtonClick += OnWarOverviewButtonClick;
                m_mainCtrl.EventOnLossRatioButtonClick += OnLossRatioButtonClick;
                m_mainCtrl.EventOnLossShipButtonClick += OnLossShipButtonClick;
                m_mainCtrl.EventOnKillRankingListButtonClick += OnKillRankingListButtonClick;
            }

            if (m_rankingListUITask != null)
            {
                m_rankingListUITask.EventOnPlayerIconClick += OnPlayerIconClick;
            }

            if (m_overviewUITask != null)
            {
                m_overviewUITask.EventOnShareButtonClick += OnShareButtonClick;
                m_overviewUITask.EventOnWarSolarSystemNameButtonClick += OnWarSolarSystemNameButtonClick;
                m_overviewUITask.EventOnBattleStatusEnd += OnBattleStatusEnd;
                m_overviewUITask.EventOnGuildNameClick += OnGuildNameClick;
            }

            if (m_guildKillLossListUITask != null)
            {
                m_guildKillLossListUITask.EventOnGuildIconClick += OnGuildIconClick;
            }

            // The ship-loss guild-name event is routed to OnGuildIconClick. It opens guild info
            // directly, without the NPC check that OnGuildNameClick performs.
            if (m_shipLossUITask != null)
            {
                m_shipLossUITask.EventOnShipIconClick += OnShipIconClick;
                m_shipLossUITask.EventOnGuildNameClick += OnGuildIconClick;
            }
        }

        /// <summary>
        /// Builds a serial process with two steps. The first hides all four panels immediately. The
        /// second, run in parallel, shows the frame (on the first pipeline or a resume) and the
        /// panel for m_currTab. Hiding everything first means that switching from any tab leaves
        /// only the selected panel visible.
        /// </summary>
        protected override void UpdateView()
        {
            m_mainCtrl.UpdateTabSelectState(m_currTab);

            CustomUIProcess parallelProcessOut = UIProcessFactory.CreateExecutorProcess(
                   UIProcess.ProcessExecMode.Serial
                   );

            //先隐藏切换到的Panel
            CustomUIProcess hideBeforeOpenProcess = GetAllUIPanelHideProcessImmediate();
            parallelProcessOut.AddChild(hideBeforeOpenProcess);

            //再进行跳转界面的打开操作
            CustomUIProcess parallelProcess = UIProcessFactory.CreateExecutorProcess(
                    UIProcess.ProcessExecMode.Parallel
                );
            //初次加载则需要同时弹出主框架和当前面板
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                // Each child panel is placed at its matching dummy transform on the frame. This
                // happens only on the first pipeline or a resume, and a plain tab switch keeps the
                // existing positions.
                m_overviewUITask.SetPanelPosition(m_mainCtrl.WarOverviewDummy.transform.position);
                m_rankingListUITask.SetPanelPosition(m_mainCtrl.RankingListDummy.transform.position);
                m_guildKillLossListUITask.SetPanelPosition(m_mainCtrl.LossRatioDummy.transform.position);
                m_shipLossUITask.SetPanelPosition(m_mainCtrl.LossShipDummy.transform.position);

                parallelProcess.AddChild(m_mainCtrl.GetPanelShowOrHideProcess(true, false));
            }

            switch (m_currTab)
            {
                case TabType.WarOverview:
                    {
                        var UIProcess = GetWarOverviewPanelOpenOrHideUIProcess(true, false);
                        parallelProcess.AddChild(UIProcess);
                        break;
                    }
                case TabType.LossRatio:
                    {
                        var UIProcess = GetLossRatioPanelOpenOrHideUIProcess(true, false);
                        parallelProcess.AddChild(UIProcess);
                        break;
                    }
                case TabType.LossShip:
                    {
                        var UIProcess = GetLossShipPanelOpenOrHideUIProcess(true, false);
                        parallelProcess.AddChild(UIProcess);
                        break;
                    }
               case TabType.RankingList:
                    {
                        var UIProcess = GetRankingListOpenOrHideUIProcess(true, false);
                        parallelProcess.AddChild(UIProcess);
                        break;
                    }
                default:
                    break; 
            }
            parallelProcessOut.AddChild(parallelProcess);
            PlayUIProcess(parallelProcessOut, true);
        }

        /// <summary>
        /// Ignored while UI input is disabled, and for the player's own entry, so no info card is
        /// opened for oneself. For anyone else, a minimal player record is built from the ranking
        /// entry and a card is anchored at the clicked row's tip dummy.
        /// </summary>
        private void OnPlayerIconClick(GuildBattlePlayerKillLostStatInfo playerInfo, UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            Debug.Log("WarReportManagerUITask::OnPlayerIconClick");

            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            if (ctx.m_gameUserId != playerInfo.m_playerInfo.m_gameUserId)
            {
                var simpleInfo = new ProPlayerSimplestInfo();

                simpleInfo.PlayerGameUserId = playerInfo.m_playerInfo.m_gameUserId;
                simpleInfo.Name = playerInfo.m_playerInfo.m_name;
                simpleInfo.AvatarId = playerInfo.m_playerInfo.m_avatarId;
                simpleInfo.Level = playerInfo.m_playerInfo.m_level;

                // The controller passed with the event is cast to the ranking row controller. Its
                // TipDummy is read without a null check, so the event must come from a row of that
                // type.
                var itemCtrl = ctrl as WarPersonalKillItemUIController;
                CharacterSimpleInfoUITask task = CharacterSimpleInfoUITask.ShowCharacterSimpleInfoPanel(
                    "StartByChatPanel", simpleInfo, itemCtrl.TipDummy.transform.position,
                    Vector2.zero, 5.0f, CharacterSimpleInfoUITask.PostionType.UseInput,
                    CharacterSimpleInfoUITask.DiplomacyPostionType.Right, null, null, false);
                if (task != null)
                {
                    RegisterCharacterSimpleInfoEvent(task);
                }
            }
        }

        /// <summary>
        /// Hides the frame and then returns to the intent this task was opened from. The failure is
        /// only logged if the return finds no task, and a non-returnable intent causes no return at
        /// all.
        /// </summary>
        private void OnBackButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            // Because the tab is set to WarOverview just before the switch, the switch below
            // always takes the WarOverview branch.
            m_currTab = TabType.WarOverview;

            CustomUIProcess parallelProcess = UIProcessFactory.CreateExecutorProcess(
                    UIProcess.ProcessExecMode.Parallel
                );

            CommonUIStateEffectProcess panelHideProcess = m_mainCtrl.GetPanelShowOrHideProcess(false, false);
            parallelProcess.AddChild(panelHideProcess);

            switch (m_currTab)
            {
                case TabType.WarOverview:
                    {
                        var UIProcess = GetWarOverviewPanelOpenOrHideUIProcess(false, false);
                        parallelProcess.AddChild(UIProcess);
                        break;
                    }
                case TabType.LossRatio:
                    {
                        var UIProcess = GetLossRatioPanelOpenOrHideUIProcess(false, false);
                        parallelProcess.AddChild(UIProcess);
                        break;
                    }
                case TabType.LossShip:
                    {
                        var UIProcess = GetLossShipPanelOpenOrHideUIProcess(false, false);
                        parallelProcess.AddChild(UIProcess);
                        break;
                    }
                case TabType.RankingList:
                    {
                        var UIProcess = GetRankingListOpenOrHideUIProcess(false, false);
                        parallelProcess.AddChild(UIProcess);
                        break;
                    }
                default:
                    break;
            }

            // The pause and the return happen only after the hide processes complete, so the
            // panels are not paused partway through their hide effect.
            PlayUIProcess(parallelProcess, true, (process, result) =>
            {
                Pause();

                UIIntentReturnable intentReturnable = m_currIntent as UIIntentReturnable;
                if (intentReturnable != null)
                {
                    UITaskBase task = UIManager.Instance.ReturnUITask(intentReturnable.PrevTaskIntent);
                    if (task == null)
                    {
                        Debug.LogError("WarReportManagerUITask::OnCloseButtonClick::Return To " 
                            + intentReturnable.PrevTaskIntent.TargetTaskName + " Fail !");
                    }
                }
            });
        }
        
        /// <summary>
        /// Hides the frame in the same way as the back button. Instead of returning to the previous
        /// intent, it clears the alliance info cache and returns to the basic UI task.
        /// </summary>
        private void OnCloseButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            m_currTab = TabType.WarOverview;

            CustomUIProcess parallelProcess = UIProcessFactory.CreateExecutorProcess(
                    UIProcess.ProcessExecMode.Parallel
                );

            CommonUIStateEffectProcess panelHideProcess = m_mainCtrl.GetPanelShowOrHideProcess(false, false);
            parallelProcess.AddChild(panelHideProcess);
            
            switch (m_currTab)
            {
                case TabType.WarOverview:
                    {
                        var UIProcess = GetWarOverviewPanelOpenOrHideUIProcess(false, false);
                        parallelProcess.AddChild(UIProcess);
                        break;
                    }
                case TabType.LossRatio:
                    {
                        var UIProcess = GetLossRatioPanelOpenOrHideUIProcess(false, false);
                        parallelProcess.AddChild(UIProcess);
                        break;
                    }
                case TabType.LossShip:
                    {
                        var UIProcess = GetLossShipPanelOpenOrHideUIProcess(false, false);
                        parallelProcess.AddChild(UIProcess);
                        break;
                    }
                case TabType.RankingList:
                    {
                        var UIProcess = GetRankingListOpenOrHideUIProcess(false, false);
                        parallelProcess.AddChild(UIProcess);
                        break;
                    }
            }

            PlayUIProcess(parallelProcess, true, (process, result) =>
            {
                Pause();
                AllianceInfoDataDict.ClearAllianceInfo();
                CommonUITaskHelper.ReturnToBasicUITask();
            });
        }

        /// <summary>
        /// Pauses this task and sends a chat link for the battle. The building type is taken from
        /// the first entry of the building list, so that list must not be empty.
        /// </summary>
        private void OnShareButtonClick()
        {
            Pause();
            ChatLinkSendUITask.SendChatContentGuildBattleReportLink(m_reportInfo.m_guildBattleInstanceId,
                m_reportInfo.m_solarSystemId, m_reportInfo.m_type, m_reportInfo.m_guildBuildingSimpleInfoList[0].m_buildingType, m_currIntent);
        }

        /// <summary>
        /// Pauses this task and pauses the station background, recording whether it was running so
        /// that OnResume knows whether to restore it. It then opens the star map on the given solar
        /// system, with the player's current system as the start point.
        /// </summary>
        private void OnWarSolarSystemNameButtonClick(int destSolarSystemId)
        {
            Pause();
            bool isResumeStationBGTask = SpaceStationBGTask.PauseStationBgTask(); // 暂停背景
            //同时设置 站停放Intent 时还原
            ((UIIntentCustom)m_currIntent).SetParam(ParamKey_NeedResumeSpaceStaionBG, isResumeStationBGTask);
           // The last star-map argument is true only when a task with this name exists and is
           // currently running.
           var starMapTaskInstance = UIManager.Instance.FindUITaskWithName("StarMapForGuildUITask", false);

            var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            StarMapManagerUITask.StartStarMapForStarfieldUITask(m_currIntent, destSolarSystemId,
                ctx.CurrSolarSystemId, destSolarSystemId, GEBrushType.GEBrushType_SecurityLevel,
                null, 0, false, null,
                starMapTaskInstance != null && starMapTaskInstance.State == Task.TaskState.Running);
        }

        /// <summary>
        /// Raised by the overview panel. A new fetch is made, and only when it succeeds is the
        /// snapshot re-read and the update pipeline rerun; on failure the view keeps the old data.
        /// </summary>
        private void OnBattleStatusEnd()
        {
            GetGuildBattleReportInfoData(m_reportId, (result) =>
            {
                if (result)
                {
                    var ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    var guildLB = ctx.GetLBGuild();

                    m_reportInfo = guildLB.GetGuildBattleReportInfo(m_reportId);

                    StartUpdatePipeLine();
                }
            });
        }
        
        /// <summary>
        /// Clicking the tab that is already selected does nothing. Otherwise the tab is changed and
        /// a full update pipeline runs, which refreshes the data cache and then UpdateView.
        /// </summary>
        private void OnWarOverviewButtonClick()
        {
            if (m_currTab == TabType.WarOverview)
            {
                return;
            }
            m_currTab = TabType.WarOverview;
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Unlike the overview tab, this tab and the two below are refused with a tip when the
        /// report's defender is an NPC guild, and m_currTab then stays unchanged.
        /// </summary>
        private void OnLossRatioButtonClick()
        {
            if (m_currTab == TabType.LossRatio)
            {
                return;
            }
            //战斗方是当前帮派 且 防御方为NPC帮派 点击界面跳转 无相关详细信息
            if (GuildUIHelper.IsNpcDefender(m_reportInfo))
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_BattleWithNpcGuildHasNoDetailInfo);
                return;
            }

            m_currTab = TabType.LossRatio;
            StartUpdatePipeLine();
        }

        private void OnLossShipButtonClick()
        {
            if (m_currTab == TabType.LossShip)
            {
                return;
            }

            //战斗方是当前帮派 且 防御方为NPC帮派 点击界面跳转 无相关详细信息
            if (GuildUIHelper.IsNpcDefender(m_reportInfo))
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_BattleWithNpcGuildHasNoDetailInfo);
                return;
            }

            m_currTab = TabType.LossShip;
            StartUpdatePipeLine();
        }

        private void OnKillRankingListButtonClick()
        {
            if (m_currTab == TabType.RankingList)
            {
                return;
            }

            //战斗方是当前帮派 且 防御方为NPC帮派 点击界面跳转 无相关详细信息
            if (GuildUIHelper.IsNpcDefender(m_reportInfo))
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_BattleWithNpcGuildHasNoDetailInfo);
                return;
            }

            m_currTab = TabType.RankingList;
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Opens the guild info page in the mode given by the string argument, with this task's
        /// intent as the return point. This task pauses only if that start reports success, so a
        /// failed open leaves the report on screen.
        /// </summary>
        private void OnGuildIconClick(uint guildId)
        {
            GuildManagerUITask.StartGuildManagerUITaskWithPrepare(guildId, CurrentIntent, "ModeInfo", (res) =>
           {
               if (res)
               {
                   Pause();
               }
           }, null);
        }

        /// <summary>
        /// The NPC flag comes from the overview panel. NPC guilds show a tip instead, because there
        /// is no guild info to open for them.
        /// </summary>
        private void OnGuildNameClick(uint guildId, bool isNpcGuild)
        {
            //战斗方是NPC帮派 和 防御方是NPC帮派 都不能跳转相关Guild Info
            if (isNpcGuild)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_GuildWarReportNpcGuildInfoCannotGet);
                return;
            }
            GuildManagerUITask.StartGuildManagerUITaskWithPrepare(guildId, CurrentIntent, "ModeInfo", (res) =>
            {
                if (res)
                {
                    Pause();
                }
            }, null);
        }

        /// <summary>
        /// Clicking the item whose popup is already running does nothing. The item is matched by
        /// its type and the config id derived from it.
        /// </summary>
        private void OnShipIconClick(
            ILBStoreItemClient item, Vector3 pos, string mode, ItemSimpleInfoUITask.PositionType posType)
        {
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.State == Task.TaskState.Running &&
                m_itemSimpleInfoUITask.IsTheSameItem(item.GetItemType(), ClientStoreItemBaseHelper.GetItemConfigId(item.GetItemType(), item.GetConfigInfo<object>())))
            {
                return;
            }

            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(item, CurrentIntent, true, pos, mode, posType, false, null, null, false, true, true);
            if (m_itemSimpleInfoUITask != null)
            {
                // Any event handlers already registered on the popup are removed first, so that
                // the only listener is this task's enter-another-task handler.
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
        }

        /// <summary>
        /// Clears the card's outside bindings before subscribing, so the detail, mail and
        /// team-invite buttons route only to this task's handlers.
        /// </summary>
        private void RegisterCharacterSimpleInfoEvent(CharacterSimpleInfoUITask task)
        {
            if (task != null)
            {
                task.UnRegisterOutSideBindUIEvent();
                task.EventOnCharacterDetailButtonClick += CharSimpleTask_CharacterDetailButtonClick;
                task.EventOnSendMailButtonClick += CharSimpleTask_SendMailButtonClick;
                task.EventOnTeamInviteButtonClick += CharSimpleTask_TeamInviteButtonClick;
            }
        }

        /// <summary>
        /// For the player's own id, this task pauses and opens the self character view. For anyone
        /// else it first requests that player's data, and it pauses and opens the view only when
        /// the reply result is 0.
        /// </summary>
        private void CharSimpleTask_CharacterDetailButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            if (PlayerCtx.m_gameUserId == playerInfo.PlayerGameUserId)
            {
                Pause();

                UIIntentReturnable intentReturnable = new UIIntentReturnable(m_currIntent, "CharacterInfoUITask", "CharacterUITaskMode_Self");
                UIManager.Instance.StartUITask(intentReturnable, true, false);
            }
            else
            {
                CharactorObserveReqNetTas netTask = new CharactorObserveReqNetTas(playerInfo.PlayerGameUserId);
                netTask.EventOnStop += (Task returnTask) =>
                {
                    CharactorObserveReqNetTas task = returnTask as CharactorObserveReqNetTas;
                    // A network error ends the handler silently, with no tip. A non-zero result
                    // shows the error code as a tip and is logged.
                    if (task.IsNetworkError)
                    {
                        return;
                    }

                    int result = task.m_ackResult;
                    if (result == 0)
                    {
                        Pause();

                        CharactorObserverAck ack = task.m_charactorObserverAckInfo;
                        UIIntentReturnable intentReturnable = new UIIntentReturnable(m_currIntent, "CharacterInfoUITask", "CharacterUITaskMode_AnotherPlayer");
                        intentReturnable.SetParam(CharacterInfoUITask.AnotherPlayerInfoParamName, ack);
                        UIManager.Instance.StartUITask(intentReturnable, true, false);
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(result);

                        Debug.LogError("SpaceStation::CharSimpleTask_CharacterDetailButtonClick CharactorObserveReqNetTas Fail: result " + result);
                    }
                };
                netTask.Start();
            }
        }

        /// <summary>
        /// Pauses this task before opening the private mail screen, with this task's intent as the
        /// return point.
        /// </summary>
        private void CharSimpleTask_SendMailButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            Pause();

            MailUITask.StartTask(m_currIntent, MailUITask.Mode.SendPrivate, playerInfo);
        }

        /// <summary>
        /// Opens the team invite window with the player's name and id. This task is not paused, so
        /// the report stays underneath.
        /// </summary>
        private void CharSimpleTask_TeamInviteButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            if (!IsUIInputEnable)
            {
                return;
            }

            UIIntentCustom intent = new UIIntentCustom("TeamInviteWindowUITask", "TeamInviteWindowUITaskMode_Normal");
            intent.SetParam("PlayerName", playerInfo.Name);
            intent.SetParam("PlayerGameUserId", playerInfo.PlayerGameUserId);    
            UIManager.Instance.StartUITask(intent, false, false);
        }
        /// <summary>
        /// 帮派是否无效
        /// </summary>
        protected override bool IsSelfGuildInvalid()
        {
            // Overrides the guild base check so that this task never reports the player's own
            // guild as invalid.
            return false;
        }

        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray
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

        /// <summary>
        /// Raises this task's layer only when it exists and is currently in the scene stack. A
        /// layer that has been popped is left alone.
        /// </summary>
        private void BringLayerToTop()
        {
            if (MainLayer != null && MainLayer.State == SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);
            }
        }

        /// <summary>
        /// Sends the report request and calls onEnd once, when the request task stops. The callback
        /// gets false on a network error and otherwise true only when the server result is 0.
        /// </summary>
        private void GetGuildBattleReportInfoData(ulong reportId, System.Action<bool> onEnd)
        {
            GuildBattleReportInfoReqNetTask netTask = new GuildBattleReportInfoReqNetTask(reportId);
            netTask.EventOnStop += (Task task) =>
            {
                if(netTask.IsNetworkError)
                {
                    onEnd(false);
                }
                else
                {
                    var typedTask = (GuildBattleReportInfoReqNetTask)task;
                    onEnd(typedTask.Result == 0);
                }
            };
            netTask.Start();
        }

        /// <summary>
        /// This callback and the three below follow the same pattern. Whichever child finishes last
        /// finds all flags set and completes the pipeline through OnLoadAllResCompleted.
        /// </summary>
        private void OnWarOverviewPanelResLoadEnd()
        {
            m_isWarOverviewPanelResLoadEnd = true;

            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        private void OnLossRatioPanelResLoadEnd()
        {
            m_isLossRatioPanelResLoadEnd = true;

            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        private void OnLossShipPanelResLoadEnd()
        {
            m_isLossShipPanelResLoadEnd = true;

            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        private void OnKillRankingListResLoadEnd()
        {
            m_isRankingListPanelResLoadEnd = true;

            if (IsLoadAllResCompleted())
            {
                OnLoadAllResCompleted();
            }
        }

        /// <summary>
        /// Wraps the show or hide call in a one-step serial process. The executor's onEnd is passed
        /// to the panel, so the process finishes only when the panel's own effect does. The
        /// isImmediately flag is forwarded unchanged.
        /// </summary>
        private CustomUIProcess GetWarOverviewPanelOpenOrHideUIProcess(bool isShow, bool isImmediately)
        {
            if (isShow)
            {
                CustomUIProcess.UIProcessExecutor executor = new CustomUIProcess.UIProcessExecutor((onEnd) =>
                {
                    // The report is read when the process runs rather than when it is built, so a
                    // snapshot refreshed in between is the one shown.
                    WarOverviewUITask.ShowWarOverviewPanel(m_reportInfo, isImmediately, onEnd);
                });

                return UIProcessFactory.CreateExecutorProcess(
                    UIProcess.ProcessExecMode.Serial,
                    executor
                    );
            }
            else
            {
                var executor = new CustomUIProcess.UIProcessExecutor((onEnd) =>
                {
                    WarOverviewUITask.HideWarOverviewPanel(isImmediately, onEnd);
                });
                return UIProcessFactory.CreateExecutorProcess(
                    UIProcess.ProcessExecMode.Serial,
                    executor
                    );
            }
        }

        /// <summary>
        /// Same pattern as the overview process, but it goes through the loss-ratio child task
        /// instance rather than a static call, so that task must already have been started.
        /// </summary>
        private CustomUIProcess GetLossRatioPanelOpenOrHideUIProcess(bool isShow, bool isImmediately)
        {
            if (isShow)
            {
                CustomUIProcess.UIProcessExecutor executor = new CustomUIProcess.UIProcessExecutor((onEnd) =>
                {
                    m_guildKillLossListUITask.ShowWarGuildKillLostPanel(m_reportInfo, isImmediately, onEnd);
                });

                return UIProcessFactory.CreateExecutorProcess(
                    UIProcess.ProcessExecMode.Serial,
                    executor
                    );
            }
            else
            {
                var executor = new CustomUIProcess.UIProcessExecutor((onEnd) =>
                {
                   m_guildKillLossListUITask.HideGuildKillLostPanel(isImmediately, onEnd);
                });
                return UIProcessFactory.CreateExecutorProcess(
                    UIProcess.ProcessExecMode.Serial,
                    executor
                    );
            }
        }

        /// <summary>
        /// Goes through the ship-loss child task instance, which OnStart must have created before
        /// this process runs.
        /// </summary>
        private CustomUIProcess GetLossShipPanelOpenOrHideUIProcess(bool isShow, bool isImmediately)
        {
            if (isShow)
            {
                CustomUIProcess.UIProcessExecutor executor = new CustomUIProcess.UIProcessExecutor((onEnd) =>
                {
                    m_shipLossUITask.ShowWarShipLossPanel(m_reportInfo, isImmediately, onEnd);
                });

                return UIProcessFactory.CreateExecutorProcess(
                    UIProcess.ProcessExecMode.Serial,
                    executor
                    );
            }
            else
            {
                var executor = new CustomUIProcess.UIProcessExecutor((onEnd) =>
                {
                    m_shipLossUITask.HideShipLossPanel(isImmediately, onEnd);
                });
                return UIProcessFactory.CreateExecutorProcess(
                    UIProcess.ProcessExecMode.Serial,
                    executor
                    );
            }
        }

        /// <summary>
        /// Passes only the player kill list from the snapshot, which is the same list the ranking
        /// task received in OnStart.
        /// </summary>
        private CustomUIProcess GetRankingListOpenOrHideUIProcess(bool isShow, bool isImmediately)
        {
            if (isShow)
            {
                CustomUIProcess.UIProcessExecutor executor = new CustomUIProcess.UIProcessExecutor((onEnd) =>
                {
                    WarPersonalKillRankingListUITask.ShowRankingListPanel(m_reportInfo.m_playerKillLostStatInfoList, isImmediately, onEnd);
                });

                return UIProcessFactory.CreateExecutorProcess(
                    UIProcess.ProcessExecMode.Serial,
                    executor
                    );
            }
            else
            {
                var executor = new CustomUIProcess.UIProcessExecutor((onEnd) =>
                {
                    WarPersonalKillRankingListUITask.HideRankingListPanel(isImmediately, onEnd);
                });
                return UIProcessFactory.CreateExecutorProcess(
                    UIProcess.ProcessExecMode.Serial,
                    executor
                    );
            }
        }

        /// <summary>
        /// Runs all four hide processes in parallel with isImmediately set to true. UpdateView uses
        /// this as its first step, so every panel is hidden before the selected one is shown.
        /// </summary>
        private CustomUIProcess GetAllUIPanelHideProcessImmediate()
        {
            CustomUIProcess overviewProces = GetWarOverviewPanelOpenOrHideUIProcess(false, true);
            CustomUIProcess LossRatioProcess = GetLossRatioPanelOpenOrHideUIProcess(false, true);
            CustomUIProcess LossShipProcess = GetLossShipPanelOpenOrHideUIProcess(false, true);
            CustomUIProcess RankingListProcess = GetRankingListOpenOrHideUIProcess(false, true);

            var tempProOut = UIProcessFactory.CreateExecutorProcess(
                    UIProcess.ProcessExecMode.Parallel
                    );
            tempProOut.AddChild(overviewProces, LossRatioProcess, LossShipProcess, RankingListProcess);

            return tempProOut;
        }

        /// <summary>
        /// Raised by the item popup when it moves on to another task. This task pauses and lets the
        /// ship-loss panel handle its own side of the transition.
        /// </summary>
        private void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            Pause();

            if (m_shipLossUITask != null)
            {
                m_shipLossUITask.EnterToOtherTaskFromSimpleInfo();
            }
        }
    }
}

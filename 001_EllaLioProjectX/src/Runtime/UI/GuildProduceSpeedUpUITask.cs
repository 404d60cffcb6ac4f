/*
 * Shows a speed-up panel for one guild production line and lets the player pay guild trade money
 * to shorten its remaining time. The static starter stores the line in a returnable intent, and
 * UpdateDataCache reads it back into m_currProduceLine. InitAllUIControllers wires the
 * controller's click events, and UpdateView fills the panel and plays its "Show" state. Each tick
 * closes the panel once the line is idle or finished. A level click checks the cost locally, may
 * ask for confirmation, then sends the request and refreshes guild currency. Closing plays "Close"
 * and returns to the previous intent, while a guild-leave notification pauses the task and resets
 * the space-station UI instead.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildProduceSpeedUpUITask : GuildUITaskBase
    {
        /// <summary>
        /// Set while the close animation plays, so repeated close triggers start only one
        /// animation. UpdateView skips refreshing while it is set, and the close callback clears
        /// it.
        /// </summary>
        private bool m_isClosing;
        public const int MinSpeedUpTime = 300;
        /// <summary>
        /// Intent parameter key shared by StartGuildProduceSpeedUpUITask, which writes the line
        /// info, and UpdateDataCache, which reads it.
        /// </summary>
        public const string ParamKey_GuildProduceLine = "GuildProduceLineSpeedUp";
        /// <summary>
        /// Cleared on pause, stop, close and at the start of every cache update, so null means the
        /// panel has no line to act on. OnTick and the confirm-box callback both test for that.
        /// </summary>
        private GuildProductionLineInfo m_currProduceLine;
        private GuildProduceSpeedUpUIController m_mainCtrl;

        /// <summary>
        /// Its layer name must equal m_attachLayerName in the controller description below, or the
        /// controller has no layer to attach to.
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray = new[]
        {
            new UITaskBase.LayerDesc
            {
                m_layerName = "GuildProduceSpeedUpUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InMS_ABS/Manufacture/GuildAccelerateUIPrefab.prefab",
                m_isUILayer = true
            }
        };
        /// <summary>
        /// InitAllUIControllers takes entry 0 of the built controller array as m_mainCtrl, so this
        /// single entry is the main controller.
        /// </summary>
        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray = new[]
        {
            new UITaskBase.UIControllerDesc
            {
                m_attachLayerName = "GuildProduceSpeedUpUILayer",
                m_attachPath = "GuildAccelerateUIPrefab",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildProduceSpeedUpUIController"),
                m_ctrlName = "GuildProduceSpeedUpUIController"
            }
        };

        public const string TaskName = "GuildProduceSpeedUpUITask";

        public GuildProduceSpeedUpUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Wrapping returnToIntent in a UIIntentReturnable is what lets CloseSpeedUpPanel return
        /// there later. The cast yields null if the manager hands back a task of another type.
        /// </summary>
        public static GuildProduceSpeedUpUITask StartGuildProduceSpeedUpUITask(
            UIIntent returnToIntent,
            GuildProductionLineInfo lineInfo)
        {
            var uiIntent = new UIIntentReturnable(returnToIntent, TaskName);
            uiIntent.SetParam(ParamKey_GuildProduceLine, lineInfo);
            return UIManager.Instance.StartUITask(uiIntent, true) as GuildProduceSpeedUpUITask;
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            return base.OnStart(intent, onPipelineEnd);
        }

        /// <summary>
        /// Re-pushes the main layer only when it is not already in the stack. It also re-subscribes
        /// the guild-leave event that OnPause removed.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
                SceneManager.Instance.PushLayer(MainLayer);
            RegisterNetWorkEvent();
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            m_currProduceLine = null;
            UnRegisterNetWorkEvent();
            base.OnPause();
        }

        /// <summary>
        /// Removes the controller handlers added in InitAllUIControllers before the base stop runs.
        /// </summary>
        protected override void OnStop()
        {
            m_currProduceLine = null;
            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnSpeedUpItemClick -= OnSpeedUpItemClick;
                m_mainCtrl.EventOnCloseButtonClick -= OnCloseButtonClick;
            }

            UnRegisterNetWorkEvent();
            base.OnStop();
        }

        /// <summary>
        /// Polls against server time while running. CloseSpeedUpPanel nulls m_currProduceLine, so
        /// after one trigger the inner checks stop firing.
        /// </summary>
        protected override void OnTick()
        {
            base.OnTick();
            if (State == Task.TaskState.Running)
            {
                if (m_currProduceLine != null)
                {
                    if (m_currProduceLine.IsIdle() ||
                        m_currProduceLine.IsProduceCompleted(PlayerCtx.GetCurrServerTime()))
                    {
                        CloseSpeedUpPanel();
                    }
                }
            }
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// The line is reset first, so it stays null when the intent is not a UIIntentCustom or
        /// lacks the key.
        /// </summary>
        protected override void UpdateDataCache()
        {
            m_currProduceLine = null;
            var intent = CurrentIntent as UIIntentCustom;
            if (intent == null)
                return;
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            object paramValue;
            if (intent.TryGetParam(ParamKey_GuildProduceLine, out paramValue))
            {
                m_currProduceLine = paramValue as GuildProductionLineInfo;
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return true;
        }

        /// <summary>
        /// An empty list, so no extra resources are requested. m_dynamicResCacheDict is still
        /// passed to the controller in UpdateView.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            return new List<string>();
        }

       
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as GuildProduceSpeedUpUIController;
            }

            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnSpeedUpItemClick += OnSpeedUpItemClick;
                m_mainCtrl.EventOnCloseButtonClick += OnCloseButtonClick;
                RegisterNetWorkEvent();
            }
        }
        
        /// <summary>
        /// The show effect plays only on the first pipeline run or a resume. A data-only refresh,
        /// such as the one started after a successful speed-up, just updates the panel contents.
        /// </summary>
        protected override void UpdateView()
        {
            if (m_isClosing)
                return;
            m_mainCtrl.UpdateSpeedUpPanelInfo(m_currProduceLine, m_dynamicResCacheDict);
            if (m_currPipeLineCtx.m_isInitPipeLine
                || m_currPipeLineCtx.m_isTaskResume)
            {
                var showEffectInfo = new UIPlayingEffectInfo(m_mainCtrl.PanelUIStateCtrl, "Show");
                var process =
                    UIProcessFactory.CreateCommonUIStateEffectProcess(
                        UIProcess.ProcessExecMode.Parallel, showEffectInfo);
                PlayUIProcess(process, true);
            }
        }

        private void RegisterNetWorkEvent()
        {
            if (PlayerCtx != null)
            {
                PlayerCtx.EventGuildLeaveNtf += OnGuildLeaveNtf;
            }
        }

        private void UnRegisterNetWorkEvent()
        {
            if (PlayerCtx != null)
            {
                PlayerCtx.EventGuildLeaveNtf -= OnGuildLeaveNtf;
            }
        }

        /// <summary>
        /// Plays "Close", then pauses this task and also pauses the "ProduceThreeDBGUITask" task if
        /// it is running. It then shows a tip and resets the space-station UI rather than returning
        /// to the previous intent. This path does not set m_isClosing.
        /// </summary>
        private void OnGuildLeaveNtf()
        {
            var closeEffectInfo = new UIPlayingEffectInfo(m_mainCtrl.PanelUIStateCtrl, "Close");
            var process =
                UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Parallel, closeEffectInfo);
            PlayUIProcess(process, true, (currProcess, isCompleted) =>
            {
                Pause();
                var guildTask = UIManager.Instance.FindUITaskWithName("ProduceThreeDBGUITask", true);
                if (guildTask != null &&
                    guildTask.State == Task.TaskState.Running)
                {
                    guildTask.Pause();
                }

                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(
                    StringTableId.StringTableId_GuildProduceSpeedUpTime));
                SpaceStationUITask.ResetSpaceStationUIToNormalState(null);
            }, false);
        }

        /// <summary>
        /// The line is nulled before the m_isClosing check, so OnTick stops triggering even when a
        /// close is already under way.
        /// </summary>
        private void CloseSpeedUpPanel()
        {
            m_currProduceLine = null;
            if (m_isClosing)
                return;
            m_isClosing = true;
            var closeEffectInfo = new UIPlayingEffectInfo(m_mainCtrl.PanelUIStateCtrl, "Close");
            var process =
                UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Parallel, closeEffectInfo);
            PlayUIProcess(process, true, (currProcess, isCompleted) =>
            {
                Pause();
                m_isClosing = false;
                // If the previous task is "TechUpgradeManageUITask", its mode is forced to
                // "NormalMode" before returning to it. Without a returnable intent the task only
                // pauses.
                var intentValue = m_currIntent as UIIntentReturnable;
                if (intentValue != null)
                {
                    if (intentValue.PrevTaskIntent.TargetTaskName == "TechUpgradeManageUITask")
                        intentValue.PrevTaskIntent.TargetMode = "NormalMode";
                    UIManager.Instance.ReturnUITask(intentValue.PrevTaskIntent);
                }
            }, false);
        }

        private void OnCloseButtonClick()
        {
            Debug.Log("GuildProduceSpeedUpUITask OnCloseButtonClick");
            CloseSpeedUpPanel();
        }

        /// <summary>
        /// Two gates run before any request is sent. The first is a local cost and eligibility
        /// check that reports its error code. The second is a confirmation when the chosen level
        /// would cut more time than remains.
        /// </summary>
        private void OnSpeedUpItemClick(GuildProductionSpeedUpLevel level)
        {
            Debug.Log("GuildProduceSpeedUpUITask OnSpeedUpItemClick: " + level);
            
            // 客户端检查加速后是不是足够化量，足够的话再发加速请求
            var guild = PlayerCtx.GetLBGuild();
            // The current trade-money balance goes into the check, which fills result with an
            // error code on failure and consumeGuildTradeMoney with the cost.
            var guildTradeMoney = guild.GetGuildCurrency().m_tradeMoney;
            int result;
            int consumeGuildTradeMoney;
            if (!guild.CheckProductionLineSpeedUpByTradeMoney(
                m_currProduceLine.m_productionLineId,
                (int) level,
                guildTradeMoney,
                PlayerCtx.GetCurrServerTime(),
                out result,
                out consumeGuildTradeMoney))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result);
                return;
            }

            // 检查加速时间是否小于加速几率的时间，若小于则弹出提示框确认
            var restTimeSpan = m_currProduceLine.GetProductionRestTime(PlayerCtx.GetCurrServerTime());
            var restTimeSeconds = restTimeSpan.TotalSeconds;
            var speedUpReduceTime = CommonLogicUtil.GetTimeReduceByGuildProductionSpeedUpLevel((int) level);
            if (restTimeSeconds < speedUpReduceTime)
            {
                // The remaining hours are rounded up: 5400 s gives 1800 left over, so 1 + 1 = 2
                // hours, while 7200 s gives exactly 2. The reduction uses integer division, so
                // 10800 s shows as 3 hours.
                var desc =
                    string.Format(
                        StringFormatUtil.GetStringInStringTableWithId(StringTableId
                            .StringTableId_GuildProductionRestTimeLessThanSpeedUpTimeDesc),
                        (int) restTimeSeconds % 3600 == 0
                            ? (int) restTimeSeconds / 3600
                            : (int) restTimeSeconds / 3600 + 1,
                        GuildUIHelper.GetGuildSpeedUpLevelDesc(level),
                        speedUpReduceTime / 3600);
                // The confirm callback checks the line again because the panel may have closed or
                // paused while the box was open. Cancelling does nothing.
                MsgBoxUITask.ShowMsgBox(desc, () =>
                {
                    if (m_currProduceLine != null)
                        SendSpeedUpReq(level);
                }, null);
            }
            else
            {
                SendSpeedUpReq(level);
            }
        }

        /// <summary>
        /// On success it shows a tip, reruns the update pipeline to redraw the panel and forces a
        /// guild-currency refresh. On failure it shows the error tip and also forces a currency
        /// refresh for code -2053 only.
        /// </summary>
        private void SendSpeedUpReq(GuildProductionSpeedUpLevel level)
        {
            SendSpeedUpWithItemNetworkReq((int) level, result =>
            {
                if (result == 0)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(
                        StringTableId.StringTableId_GuildProduceSpeedUpSuccess);
                    StartUpdatePipeLine();
                    SendGuildCurrencyDataReq(null, true);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result);
                    if (result == -2053)
                        SendGuildCurrencyDataReq(null, true);
                }
            });
        }

        /// <summary>
        /// Builds the request from the current line's id. When the request ends in a network error,
        /// onEnd is never called, so SendSpeedUpReq shows nothing in that case.
        /// </summary>
        private void SendSpeedUpWithItemNetworkReq(int level, Action<int> onEnd)
        {
            var task = new GuildProductionLineSpeedUpByGuildTradeMoneyReqNetTask(m_currProduceLine.m_productionLineId,
                level);
            task.EventOnStop += (task1) =>
            {
                var task11 = task1 as GuildProductionLineSpeedUpByGuildTradeMoneyReqNetTask;
                if (task11.IsNetworkError)
                    return;
                if (onEnd != null)
                    onEnd(task11.Result);
            };
            task.Start();
        }

        /// <summary>
        /// isForceSend is passed to the request task, and onEnd receives m_result only when there
        /// is no network error. Both shown callers pass a null onEnd.
        /// </summary>
        private void SendGuildCurrencyDataReq(Action<int> onEnd, bool isForceSend)
        {
            var guild = PlayerCtx.GetLBGuild();
            var task = new GuildCurrencyInfoReqNetTask(isForceSend);
            task.EventOnStop += (task1) =>
            {
                var task11 = task1 as GuildCurrencyInfoReqNetTask;
                if (task11.IsNetworkError)
                    return;
                if (onEnd != null)
                    onEnd(task11.m_result);
            };
            task.Start();
        }

        private void SendGuildProduceDataReq(Action<int> onEnd)
        {
            var guild = PlayerCtx.GetLBGuild();
            var task = new GetGuildProductionInfoReqNetTask(guild.GetGuildProductionDataVersion());
            task.EventOnStop += (task1) =>
            {
                var task11 = task1 as GetGuildProductionInfoReqNetTask;
                if (task11.IsNetworkError)
                    return;
                if (onEnd != null)
                    onEnd(task11.Result);
            };
            task.Start();
        }

        /// <summary>
        /// Read from GameManager on every access, so the value is null whenever the player context
        /// is not a ProjectXPlayerContext.
        /// </summary>
        public ProjectXPlayerContext PlayerCtx
        {
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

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

/*
 * Shows the trade entry panel, where the player picks guild trade or personal trade and then moves
 * on to TradeUITask in that mode, or closes the panel and returns to the previous task. Before a
 * start or resume, a player in a guild triggers a request for guild trade port extra info. A
 * successful request sets the Refresh intent flag, which UpdateDataCache uses to copy that list,
 * count purchase and transport orders and clear the flag. A repeatable user guide flag passed
 * through the intent is read on start and resume. The guide is started after the view updates. The
 * 3D layer blur is on while the task is active and off when it is paused or stopped.
 */
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.Scene;
using System.Timers;
using System.Xml.Serialization;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 交易入口界面UITask
    /// </summary>
    public sealed class TradeEntryPanelUITask : UITaskBase
    {
        #region User Guide

        //==========重复性操作引导==============
        //     1 初始开始引导
        //     2 引导条件 按钮点击  
        //     3 策划流程  C02_S09_P06 的引导内容
        //===================================

        /// <summary>
        /// 是否重复播放新手引导
        /// </summary>
        private bool m_isRepeatableUserGuide = false;
        /// <summary>
        /// StartTradeEntryPanelUITask writes this key into the intent, and
        /// InitRepatableUserGuideData reads it and resets it to false.
        /// </summary>
        private const string ParamKeyIsRepatebleUserGuide = "IsRepatebleUserGuide";

        /// <summary>
        /// 初始化 重复性操作引导 参数
        /// </summary>
        private void InitRepatableUserGuideData(UIIntent intent)
        {
            // Reset first so a value from an earlier run does not carry over when the intent is
            // not a UIIntentCustom.
            m_isRepeatableUserGuide = false;
            var custom = intent as UIIntentCustom;
            if (custom != null)
            {
                m_isRepeatableUserGuide = custom.GetStructParam<bool>(ParamKeyIsRepatebleUserGuide);
                if (m_isRepeatableUserGuide)
                {
                    // 清空标记 防止非手动返回该界面时  再次显示引导
                    custom.SetParam(ParamKeyIsRepatebleUserGuide, false);
                }
            }
        }

        /// <summary>
        /// 开始播放 重复性操作引导
        /// </summary>
        private void StartRepeatableUserGuide()
        {
            // Nothing is shown unless the intent asked for the repeatable guide.
            if (m_isRepeatableUserGuide == false)
                return;

            // While the main user guide is running, the repeatable guide is dropped for this run
            // instead of overlapping it.
            if (UserGuideUITask.IsInUserGuide())
            {
                StopRepeatableUserGuide();
                return;
            }

            // Highlights the personal trade button, so this needs the controller already bound by
            // AutomationInitUIControllers.
            RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(
                    MainLayer.LayerCamera,
                    m_tradeEntryPanelUIController.TradePersonageButton.transform as RectTransform,
                    OnClickReturn4RepeatableUserGuide);
        }

        /// <summary>
        /// A false result clears the flag, so a later HideEnterPanel passes isInRepeatableGuide as
        /// false to TradeUITask.
        /// </summary>
        private void OnClickReturn4RepeatableUserGuide(bool result)
        {
            if(result == false)
            {
                StopRepeatableUserGuide();
            }
        }

        /// <summary>
        /// 停止播放 重复性引导
        /// </summary>
        private void StopRepeatableUserGuide()
        {
            m_isRepeatableUserGuide = false;
        }

        #endregion

        /// <summary>
        /// 点击个人交易按钮
        /// </summary>
        public void ClickTradePersonageButton(Action<bool> onEnd)
        {
            // Same path as the personal button click, but it skips the IsUIInputEnable check and
            // forwards onEnd to TradeUITask.StartTradeUITask.
            HideEnterPanel("TradeUITaskMode_Personal", onEnd);
        }

        /// <summary>
        /// 启动交易入口界面
        /// </summary>
        public static void StartTradeEntryPanelUITask(UIIntent returnToIntent, Action<bool> onPipeLineEnd = null, Action<bool> onEnd = null, bool isRepeatableUserGuide = false, IUIBackgroundManager backgroundManager = null)
        {
            // A returnable intent is needed because HideEnterPanel reads PrevTaskIntent from it to
            // go back or to hand it on to TradeUITask.
            var intent = new UIIntentReturnable(returnToIntent, TaskName);

            if (isRepeatableUserGuide)
            {
                intent.SetParam(ParamKeyIsRepatebleUserGuide, isRepeatableUserGuide);
            }

            // Set even when null; UpdateDataCache reads it back on every update.
            intent.SetParam(ParamKey_BackgroundManager, backgroundManager);

            UIManager.Instance.StartUITaskWithPrepare(intent, onPipeLineEnd, true, onEnd);
        }

        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            // A player with no guild completes preparation at once with true, so no Refresh flag
            // is set and the cached order counts are left as they were.
            ProjectXPlayerContext playerContext = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            LogicBlockGuildClient guildClient = playerContext.GetLBGuild();
            if (guildClient.GetSelfGuild() != null)
            {
                // The client's cached trade port data version is sent with the request.
                var infoCache = guildClient.GetGuildTradePortDataVersion();

                PrepareForGuildTradePortExtraInfoList(infoCache, (res) =>
                {
                    // The Refresh flag set here makes IsNeedUpdateDataCache return true and makes
                    // UpdateDataCache copy the guild list.
                    UIIntentCustom custom = intent as UIIntentCustom;
                    if (res)
                    {
                        custom.SetParam(ParamKey_Refresh, true);
                    }

                    // A failed fetch reports false to the prepare callback, and the flag stays
                    // unset.
                    onPrepareEnd(res);
                });
            }
            else
            {
                onPrepareEnd(true);
            }
        }

        /// <summary>
        /// Starts the net task and reports through onEnd once it stops: true only when there is no
        /// network error and the result code is 0.
        /// </summary>
        private void PrepareForGuildTradePortExtraInfoList(ushort tradePortInfoVersion, Action<bool> onEnd)
        {
            var getGuildTradePortExtraInfoListNt = new GetGuildTradePortExtraInfoListNetTask(tradePortInfoVersion);
            getGuildTradePortExtraInfoListNt.EventOnStop += (Task task) =>
            {
                var t = task as GetGuildTradePortExtraInfoListNetTask;
                // On a network error or an unexpected task type, onEnd reports false.
                if (t != null && !t.IsNetworkError)
                {
                    int result = t.Result;
                    if (result != 0)
                    {
                        // A nonzero server result is shown to the player as an error tip before
                        // reporting failure.
                        TipWindowUITask.ShowTipWindowWithErrorCode(result);
                        onEnd.Invoke(false);
                    }
                    else
                    {
                        onEnd(true);
                    }
                }
                else
                {
                    onEnd(false);
                }
            };

            getGuildTradePortExtraInfoListNt.Start();
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Captured before base.OnStart because IsNeedUpdateDataCache and
            // PostUpdateViewBeforeClearContext read m_currPipeLineCtx.
            m_currPipeLineCtx = GetPipeLineCtx();

            // Read before base.OnStart so the flag is set by the time
            // PostUpdateViewBeforeClearContext decides whether to start the guide.
            InitRepatableUserGuideData(intent);

            var ret = base.OnStart(intent, onPipelineEnd);
            if (ret == false)
            {
                Debug.LogError("TradeEntryPanelUITask base.OnStart fail");
                return false;
            }

            // Blur is turned on only after a successful start; OnPause and OnStop turn it off and
            // OnResume turns it back on.
            SceneManager.Instance.Enable3DLayerBlur(true);

            return true;
        }

        protected override void OnStop()
        {
            base.OnStop();

            SceneManager.Instance.Enable3DLayerBlur(false);
        }

        protected override void OnPause()
        {
            base.OnPause();

            SceneManager.Instance.Enable3DLayerBlur(false);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The layer may have left the stack while paused, so it is pushed again before the
            // resume pipeline runs.
            PushAllNeedUILayer();

            InitRepatableUserGuideData(intent);

            SceneManager.Instance.Enable3DLayerBlur(true);

            return base.OnResume(intent, onPipelineEnd);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            // Init and resume pipelines always refresh the cache; other updates refresh only when
            // Refresh is set.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
                return true;

            UIIntentCustom custom = m_currIntent as UIIntentCustom;
            if (custom.GetStructParam<bool>(ParamKey_Refresh))
                return true;

            return false;
        }

        protected override void UpdateDataCache()
        {
            UIIntentCustom custom = m_currIntent as UIIntentCustom;

            // Only a pending refresh copies guild data; the background manager is re-read on every
            // update.
            if (custom.GetStructParam<bool>(ParamKey_Refresh))
            {
                ProjectXPlayerContext playerContext = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                LogicBlockGuildClient guildClient = playerContext.GetLBGuild();

                // Clear then AddRange makes the cache mirror the guild client's current list
                // before the counts are recomputed from it.
                m_cacheGuildTradePortExtraInfoList.Clear();
                m_cacheGuildTradePortExtraInfoList.AddRange(guildClient.GetGuildTradePortExtraInfoList());
                CalcGuildTradeOrderCount();
                // Clearing the flag stops later updates from copying again until another
                // successful prepare sets it.
                custom.SetParam(ParamKey_Refresh, false);
            }

            m_backgroundManager = custom.GetClassParam<IUIBackgroundManager>(ParamKey_BackgroundManager);
        }

        /// <summary>
        /// No dynamic resources are loaded, so CollectAllDynamicResForLoad can return null.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return false;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            return null;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();

            PushAllNeedUILayer();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            AutomationInitUIControllers();
        }

        private void AutomationInitUIControllers()
        {
            // Only the first controller is used; m_uiCtrlDescArray declares exactly one.
            if (m_uiCtrlArray.Length >= 1)
            {
                m_tradeEntryPanelUIController = m_uiCtrlArray[0] as TradeEntryPanelUIController;
            }

            if (m_tradeEntryPanelUIController != null)
            {
                // Each string selects which button on the controller gets the handler.
                m_tradeEntryPanelUIController.SetButtonClickListener("TradeGuildButton",
                    OnTradeGuildButtonClick);
                m_tradeEntryPanelUIController.SetButtonClickListener("TradePersonageButton",
                    OnTradePersonageButtonClick);
                m_tradeEntryPanelUIController.SetButtonClickListener("CloseButton",
                    OnCloseButtonClick);
            }
        }

        protected override void UpdateView()
        {
            // Plays the controller's show process, then writes the two order counts computed by
            // CalcGuildTradeOrderCount.
            PlayUIProcess(
                m_tradeEntryPanelUIController.GetUIProcess(true)
                , true);

            m_tradeEntryPanelUIController.UpdateGuildTradeOrderCount(m_guildTradePurchaseOrderCount, m_guildTradeTransportOrderCount);
        }

        protected override void PostUpdateView()
        {

        }

        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();

            // The guide starts only on init or resume pipelines, not on plain refresh updates.
            if (m_currPipeLineCtx.m_isTaskResume || m_currPipeLineCtx.m_isInitPipeLine)
            {
                StartRepeatableUserGuide();
            }
        }

        private void OnTradeGuildButtonClick(UIControllerBase controllerBase)
        {
            // Clicks are ignored while UI input is disabled.
            if (!IsUIInputEnable)
                return;

            ProjectXPlayerContext playerContext = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            LogicBlockGuildClient guildClient = playerContext.GetLBGuild();
            if (guildClient.GetSelfGuild() == null)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.GuildService_NotInGuild);
                return;
            }

            // Checks the guild client's live list rather than m_cacheGuildTradePortExtraInfoList;
            // a null or empty list shows a missing trade house tip.
            var exinfoCache = guildClient.GetGuildTradePortExtraInfoList();
            if (exinfoCache == null || exinfoCache.Count == 0)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.GuildService_TradeHouseNotExistOrHadLvl);
                return;
            }

            // The panel switches to guild mode only after the store info request succeeds; on
            // failure it stays open.
            SendGuildTradeStoreItemInfoReq((res) =>
            {
                if (res)
                {
                    HideEnterPanel("TradeUITaskMode_Guild");
                }
            });
        }

        private void SendGuildTradeStoreItemInfoReq(Action<bool> onEnd)
        {
            var netTask = new GuildItemStoreInfoReqNetTask(true);
            netTask.EventOnStop += (task) =>
            {
                var respTask = (GuildItemStoreInfoReqNetTask)task;
                // On a network error, no tip is shown and onEnd gets false.
                if (respTask.IsNetworkError)
                {
                    onEnd.Invoke(false);
                    return;
                }

                int ret = respTask.m_result;
                // Any code other than OK is shown as an error tip and reported as false.
                if (ret != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(ret);
                    onEnd.Invoke(false);
                    return;
                }

                onEnd.Invoke(true);
            };

            netTask.Start();
        }

        private void OnTradePersonageButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
                return;

            HideEnterPanel("TradeUITaskMode_Personal");
        }

        private void OnCloseButtonClick(UIControllerBase controllerBase)
        {
            if (!IsUIInputEnable)
                return;

            HideEnterPanel();
        }

        /// <summary>
        /// Plays the controller's hide process, and when it ends, pauses this task and then either
        /// returns to the previous task or starts TradeUITask in nextMode. A null or empty nextMode
        /// means close.
        /// </summary>
        private void HideEnterPanel(string nextMode = null, Action<bool> onEnd = null)
        {
            PlayUIProcess(
                m_tradeEntryPanelUIController.GetUIProcess(false), 
                true
                , (p, res) =>
                {
                    // Pausing first also turns the blur off through OnPause before the next task
                    // takes over.
                    Pause();
                    
                    var returnToIntent = m_currIntent as UIIntentReturnable;
                    UITaskBase uiTaskBase = null;
                    if (string.IsNullOrEmpty(nextMode))
                    {
                        // Goes back to the intent this panel was opened from; a null result is
                        // only logged.
                        uiTaskBase = UIManager.Instance.ReturnUITask(returnToIntent.PrevTaskIntent); //返回主界面
                        if (uiTaskBase == null)
                        {
                            Debug.LogError("TradeEntryPanelUITask.OnCloseButtonClick Error Return");
                        }
                    }
                    else
                    {
                        // TradeUITask gets the previous task's intent rather than this one, plus
                        // the guide flag and background manager; onEnd is used only on this path.
                        TradeUITask.StartTradeUITask(returnToIntent.PrevTaskIntent, nextMode, onEnd, isInRepeatableGuide: m_isRepeatableUserGuide, backgroundManager: m_backgroundManager);
                    }
                    
                }, false);
        }

        private void PushAllNeedUILayer()
        {
            // Pushes only when the layer is not already in the stack, so repeated calls from load
            // and resume do not push it twice.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
        }

        /// <summary>
        /// Counts ports with a nonzero purchase instance id and, separately, ports with a nonzero
        /// outgoing transport instance id. Example: purchase ids 5, 0, 7 with transport ids 0, 0, 9
        /// give 2 purchase orders and 1 transport order; the third port counts in both.
        /// </summary>
        private void CalcGuildTradeOrderCount()
        {
            m_guildTradePurchaseOrderCount = 0;
            m_guildTradeTransportOrderCount = 0;
            foreach (var info in m_cacheGuildTradePortExtraInfoList)
            {
                if (info.m_purchaseInstanceId != 0)
                {
                    m_guildTradePurchaseOrderCount++;
                }

                if (info.m_outGoingTransportInstanceId != 0)
                {
                    m_guildTradeTransportOrderCount++;
                }
            }
        }

        private const string ParamKey_Refresh = "Refresh";
        public const string ParamKey_BackgroundManager = "BackgroundManager";

        private readonly List<GuildTradePortExtraInfo> m_cacheGuildTradePortExtraInfoList = new List<GuildTradePortExtraInfo>();
        private int m_guildTradePurchaseOrderCount; //订购单数量
        private int m_guildTradeTransportOrderCount; //运输单数量
        private IUIBackgroundManager m_backgroundManager;

        private TradeEntryPanelUIController m_tradeEntryPanelUIController;

        /// <summary>
        /// The name argument is ignored; the base always gets the class name, which equals
        /// TaskName.
        /// </summary>
        public TradeEntryPanelUITask(string name)
            : base(typeof(TradeEntryPanelUITask).Name)
        {
        }

        public const string TaskName = nameof(TradeEntryPanelUITask);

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
        /// Declares one UI layer, whose name matches the m_layerName of the single controller entry
        /// below.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc() {m_layerName = "TradeEntryPanelUILayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/Trade/TradeEntryPanelUIPrefab.prefab", m_isUILayer = true },
        };

        /// <summary>
        /// The controller is attached at the layer root ("./") and created from the type named in
        /// m_ctrlTypeDNName.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc() {m_prefabPath = "UI/QuickOpen/TradeEntryPanel", m_layerName = "TradeEntryPanelUILayer", m_attachPath = "./", m_ctrlName = "TradeEntryPanelUIController", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TradeEntryPanelUIController")},
        };
    }
}

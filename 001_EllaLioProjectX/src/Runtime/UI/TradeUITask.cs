/*
 * Runs the trade screen as one UI task with two modes, personal and guild, that share one layer,
 * two controllers and one update pipeline. StartTradeUITask builds a returnable intent. The UI
 * manager then calls prepare, start or resume, which read the intent into per-mode state and set
 * update-mask bits. Each pipeline stage (data cache, dynamic resource load, view update) switches
 * on the current mode and hands off to the personal or guild partial methods, which test those
 * bits to decide what to rebuild. Controller events are routed the same way, mostly by setting
 * bits and restarting the pipeline. Pause and stop write the current tab, item and sort state to
 * client custom data so a later refresh start can restore them.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed partial class TradeUITask : UITaskBase , CommonStrikeUtil.IStrikeSrcUITask
    {
        //external param
        private int m_curSelectedItemType;

        //logic block
        private LogicBlockTradeClient m_lbTradeClient;
        /// <summary>
        /// Filled from the player context's guild logic block; the guild partial queries it for the
        /// player's guild, the guild trade port list and purchase lists.
        /// </summary>
        private LogicBlockGuildClient m_lbGuildTradeClient;

        //UI controller
        private TradeUIController m_tradeUIController;
        /// <summary>
        /// Left-hand item tree; its leaf and group click events feed OnTradeItemClick and
        /// OnTradeTypeItemClick.
        /// </summary>
        private TradeItemMenuTreeRootUIController m_tradeMenuTree;

        //dropDownCtrl
        private bool m_isDropdownExpand;

        //UIResPath & task name
        private readonly LayerDesc[] m_layerDescArray;
        /// <summary>
        /// Order matters: InitAllUIControllers reads slot 0 as the main trade controller and slot 1
        /// as the menu tree.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray;

        //背景管理器
        private IUIBackgroundManager m_backgroundManager;
        /// <summary>
        /// Intent key for an optional background manager, which is told when this task leaves its
        /// background or re-enters it.
        /// </summary>
        public const string ParamKeyBackgroundManager = "BackgroundManager";
        /// <summary>
        /// Intent flag that makes each mode's intent init set its full set of rebuild bits;
        /// StartTradeUITask sets it to true on every start.
        /// </summary>
        public const string ParamKey_Refresh = "Refresh";
        //Mode
        public const string TradeUITaskMode_Personal = "TradeUITaskMode_Personal";
        public const string TradeUITaskMode_Guild = "TradeUITaskMode_Guild";
        //TaskName
        public const string TaskName = "TradeUITask";

        /// <summary>
        /// Each member's integer value is handed to the pipeline context as an update-bit index
        /// through EnablePipelineStateMask and tested with IsPipelineStateMaskNeedUpdate, so both
        /// partials share these bits.
        /// </summary>
        private enum TradeUITaskUpdateMask
        {
            /// <summary>
            /// Set by a refresh intent; it makes UpdateView play the root show animation and reset
            /// title, toggles and lists, and in guild mode it reloads config and the recorded
            /// selection.
            /// </summary>
            IsUITaskModeChanged,
            UpdateItemState,
            ExpandTypeMenu,
            UpdateTradeList,
            UpdateMenuTree,
            UpdateSingleDropdownItem,
            UpdateAllDropDownItem,
            ExpandDropdown,
            HideDropdownBtn,
            OpenGuildPortInfo,
            CloseGuildPortInfo,
        }

        /// <summary>
        /// One sort option of the filter dropdown. Index is its key in m_dropDownInfoDict. IsUp
        /// picks the ascending or descending branch of the comparer, and clicking the active option
        /// again flips it.
        /// </summary>
        public sealed class TradeFilterInfo
        {
            public int Index;
            public TradeItemSortType SortType;
            public string ShowText;
            public bool IsUp;
        }

        /// <summary>
        /// Nearest own guild trade port for a solar system and the jump count to it, produced by
        /// GetNearestTradePortInfo.
        /// </summary>
        public sealed class TradePortJumNumInfo
        {
            public int SolarSystemID;
            public int JumpNum;
        }

        //GuildTrade
        private Dictionary<int, TradePortJumNumInfo> m_nearestTradePortDic = new Dictionary<int, TradePortJumNumInfo>();
        /// <summary>
        /// Guild trade ports grouped by the starfield that owns their solar system; rebuilt on
        /// every guild purchaser-tab cache pass and read by the nearest-port lookup and the
        /// transport button.
        /// </summary>
        private Dictionary<int, List<GuildTradePortExtraInfo>> m_tradePortExtraInfosInSameStarField = new Dictionary<int, List<GuildTradePortExtraInfo>>();
        /// <summary>
        /// Three nullable outcomes of the guild prepare requests: null means no answer yet,
        /// otherwise the request's success. OnAllPrepareEnd waits until none is null.
        /// </summary>
        private bool? m_isTradeItemStoreSuccessPrepareEnd = null;
        private bool? m_isGuildOccupyPrepareEnd = null;
        private bool? m_isGuildCurrencyPrepareEnd = null;

        private bool m_isGuildTradeInited = false;
        /// <summary>
        /// Guild mineral items that have normal item config; GetTheFirstGuildTradeItemId picks its
        /// first entry.
        /// </summary>
        private readonly List<ConfigDataNormalItemInfo> m_guildTradeItemConfigList = new List<ConfigDataNormalItemInfo>();
        private readonly List<TradeItemTypeMenuItemData> m_guildTradeItemTypeMenuItemDataList = new List<TradeItemTypeMenuItemData>();
        /// <summary>
        /// Guild menu leaves, all stored under the single type key that InitGuildTradeMenuTreeDate
        /// creates and GetItemDataFromID_GuildTrade reads.
        /// </summary>
        private readonly Dictionary<int, List<TradeItemMenuItemData>> m_guildTradeItemMenuItemDataDic = new Dictionary<int, List<TradeItemMenuItemData>>();
        private readonly List<GuildTradePurchaseInfo> m_guildTradePurchaseInfoList = new List<GuildTradePurchaseInfo>();
        /// <summary>
        /// Sort options for the dropdown of whichever mode and tab is active. Both modes share it,
        /// and each mode's build method clears and refills it.
        /// </summary>
        private readonly Dictionary<int, TradeFilterInfo> m_dropDownInfoDict = new Dictionary<int, TradeFilterInfo>();

        /// <summary>
        /// -1 means no guild item is selected; resource collection and list drawing skip their work
        /// on -1.
        /// </summary>
        private int m_curGuildTradeItemId = -1;
        private int m_curGuildTradeDropdownIndex = -1;
        private TradeUITaskTabType m_curGuildTradeTabType = TradeUITaskTabType.InValid;


        /// <summary>
        /// Found by name once OpenGuildTradePortInfoUITask has started it. Its events are bound in
        /// RegisterTradePortEvents and removed in OnStop_GuildTrade.
        /// </summary>
        private GuildTradePortInfoUITask m_guildTradePortInfoUITask;
        /// <summary>
        /// Order handed to the port info task the next time it opens; OpenGuildTradePortInfoUITask
        /// clears it straight after passing it on.
        /// </summary>
        private GuildTradeOrderEditUITask.GuildTradeOrderInfo m_editOrderInfo;
        /// <summary>
        /// Keys into the client custom trade data. They are written on pause and stop, then read
        /// back and cleared the next time guild mode restores its state.
        /// </summary>
        private const string CurSelectItemKey_G = "GuildTradeCurItemKey";
        private const string CurSelectTab_G = "GuildTradeCurTabKey";
        private const string CurSelectDropdownIndexKey_G = "GuildTradeCurDropdownIndexKey";
        private const string CurSelectDropdownIsUpKey_G = "GuildTradeCurDropdownIsUpKey";


        /// <summary>
        /// A default DateTime means no cooldown. TickForIllegalRefresh sets this two seconds ahead
        /// when it sends a request, and returns early on every tick until the time has passed.
        /// </summary>
        private DateTime m_resetTimeRefreshReqCooldownTime = new DateTime();
        /// <summary>
        /// Server refresh time of the illegal list, copied from the trade logic block each time the
        /// illegal rows are re-copied; the tick loop sends a new request once server time passes
        /// it.
        /// </summary>
        private DateTime m_illegalNextRefreshTime = new DateTime();

        //PersonalTrade
        private readonly List<TradeItemTypeMenuItemData> m_personalTradeItemTypeMenuItemDataList = new List<TradeItemTypeMenuItemData>();
        /// <summary>
        /// Group nodes for the illegal tab only, kept apart from the legal groups in the list above
        /// so each tree shows its own groups.
        /// </summary>
        private readonly List<TradeItemTypeMenuItemData> m_personalIlLegalTradeItemTypeMenuItemDataList = new List<TradeItemTypeMenuItemData>();
        /// <summary>
        /// Menu leaves keyed by the integer NormalItemType; both the legal and the illegal tree
        /// draw from this one dictionary.
        /// </summary>
        private readonly Dictionary<int, List<TradeItemMenuItemData>> m_personTradeItemMenuItemDataDic
            = new Dictionary<int, List<TradeItemMenuItemData>>();
        /// <summary>
        /// Set on the first personal cache pass, which groups configs, builds seller rows and menu
        /// data once per task instance.
        /// </summary>
        private bool m_isPersonalTradeInited = false;
        /// <summary>
        /// Buyer rows for the selected legal item, copied from the trade logic block and then
        /// sorted in place by the active dropdown option.
        /// </summary>
        private readonly List<TradeListItemInfo> m_tradeListItemPurchaseInfo = new List<TradeListItemInfo>();
        private readonly List<TradeListItemInfo> m_tradeListItemIlLegalInfo = new List<TradeListItemInfo>();
        private uint m_curPurchaseInfoVersion = 0;
        /// <summary>
        /// Trade item configs grouped by NormalItemType, limited to types that have a personal
        /// trade type config.
        /// </summary>
        private readonly Dictionary<NormalItemType, List<ConfigDataNormalItemInfo>> m_personalTradeItemConfigDics = 
            new Dictionary<NormalItemType, List<ConfigDataNormalItemInfo>>();
        /// <summary>
        /// NPC shops that sell each trade item, keyed by item id. Built once from config and sorted
        /// in place when the seller tab shows them.
        /// </summary>
        private readonly Dictionary<int, List<TradeListItemSellInfo>> m_personTradeItemSellerDics = new Dictionary<int, List<TradeListItemSellInfo>>();

        private TradeUITaskTabType m_curPersonalTradeTabType = TradeUITaskTabType.InValid;
        /// <summary>
        /// -1 means nothing is selected. The illegal tab tracks its own selection separately, so
        /// switching tabs keeps both choices.
        /// </summary>
        private int m_curPersonalTradeItemId = -1;
        private int m_curIlLegalItemId = -1;
        private int m_curPersonalTradeDropdownIndex = -1;
        /// <summary>
        /// Client custom data keys for personal mode; RecordInnerData_Personal writes all five and
        /// TryRecoverContextFromRecord_Personal clears them after restoring.
        /// </summary>
        private const string CurSelectItemKey_P = "PersonalTradeCurItemKey";
        private const string CurSelectIllegalItemKey_P = "PersonalTradeCurIllegalItemKey";
        private const string CurSelectTab_P = "PersonalTradeCurTabKey";
        private const string CurSelectDropdownIndexKey_P = "PersonalTradeCurDropdownIndexKey";
        private const string CurSelectDropdownIsUpKey_P = "PersonalTradeCurDropdownIsUpKey";

        //UserGuide
        private bool m_isRepeatableUserGuide = false;
        const string ParamKeyIsRepatebleUserGuide = "IsRepatebleUserGuide";

        /// <summary>
        /// Both descriptors target the same prefab layer: the main controller sits at the prefab
        /// root and the menu tree under the left toggle group's content.
        /// </summary>
        public TradeUITask(string name) : base(typeof(TradeUITask).Name)
        {
            const string layerName = "TradeUILayer";
            m_layerDescArray = new LayerDesc[]
            {
                new LayerDesc
                {
                    m_layerName = layerName,
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/Trade/TradeUIPrefab.prefab",
                    m_isUILayer = true,
                },
            };
            m_uiCtrlDescArray = new UIControllerDesc[]
            {
                new UIControllerDesc
                {
                    m_attachLayerName = layerName,
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TradeUIController"),
                    m_ctrlName = "TradeUIController",
                },
                new UIControllerDesc
                {
                    m_attachLayerName = layerName,
                    m_attachPath = "./TradePanel/LeftToggleGroup/Viewport/Content",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TradeItemMenuTreeRootUIController"),
                    m_ctrlName = "TradeItemMenuTreeRootUIController",
                },
            };

        }
        /// <summary>
        /// Uses a returnable intent so closing can go back to returnToIntent; mode should be one of
        /// the two mode constants. Because Refresh is set to true, a start through here rebuilds
        /// the view and restores the recorded selection.
        /// </summary>
        public static void StartTradeUITask(UIIntent returnToIntent, string mode, Action<bool> onEnd = null, bool isInRepeatableGuide = false,
            IUIBackgroundManager backgroundManager = null)
        {
            UIIntentReturnable intent = new UIIntentReturnable(returnToIntent, TaskName, mode);
            if (isInRepeatableGuide)
            {
                intent.SetParam(ParamKeyIsRepatebleUserGuide, true);
            }
            intent.SetParam(ParamKeyBackgroundManager, backgroundManager);
            intent.SetParam(ParamKey_Refresh, true);
            UIManager.Instance.StartUITaskWithPrepare(intent, null, true, onEnd);
        }

        /// <summary>
        /// Personal mode needs no server data and reports success at once. Guild mode fires three
        /// requests and reports through OnPrepareStepEnd once all of them have answered.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            switch (intent.TargetMode)
            {
                case TradeUITaskMode_Personal:
                    {
                        onPrepareEnd(true);
                        return;
                    }
                case TradeUITaskMode_Guild:
                    {
                        PrepareForStartOrResume_GuildTrade(intent,onPrepareEnd);
                        break;
                    }
            }
        }

        /// <summary>
        /// Registers both modes with the base task. If the player context is missing or of another
        /// type, the two logic blocks stay null.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine(TradeUITaskMode_Personal, TradeUITaskMode_Guild);

            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext == null)
            {
                Debug.LogError("TradeUITask:InitlizeBeforeManagerStartIt playerContex is null");
                return;
            }
            m_lbTradeClient = (LogicBlockTradeClient)playerContext.GetLBTrade();
            m_lbGuildTradeClient = playerContext.GetLBGuild();
        }
        /// <summary>
        /// Guide data is read before intent data so that the guide's list bit and the intent's
        /// rebuild bits land in the same pipeline context. The mode is stored before the pipeline
        /// runs, so every stage dispatches to the right partial.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            Debug.Log("TradeUITask OnStart");
            m_currPipeLineCtx = GetPipeLineCtx();
            InitRepatableUserGuideData(intent);
            IniteDataFromIntent(intent);
            SceneManager.Instance.Enable3DLayerBlur(true);
            return StartUpdatePipeLine(intent, isInTaskStack: false, isResume: false, isPrepare: true, onPipelineEnd: onPipelineEnd);
        }
        /// <summary>
        /// Saves the selection of the active mode before the base stop, and turns off the 3D blur
        /// that start and resume turn on.
        /// </summary>
        protected override void OnStop()
        {
            Debug.Log("TradeUITask OnStop");
            if (m_currMode == TradeUITaskMode_Guild)
            {
                OnStop_GuildTrade();
            }
            else
            {
                OnStop_Personal();
            }
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }
        /// <summary>
        /// Removes the controller event handlers added in InitAllUIControllers, so that a later
        /// re-initialisation does not subscribe them a second time.
        /// </summary>
        protected override void ClearAllContextAndRes()
        {
            base.ClearAllContextAndRes();

            if (m_tradeUIController != null)
            {
                m_tradeUIController.EventOnTabChanged -= OnTabChanged;
                m_tradeUIController.EventOnGotoButtonClick -= OnGoButtonClick;
                m_tradeUIController.EventOnOpenShopButtonClick -= OnOpenShopButtonClick;
                m_tradeUIController.EventOnTransportButtonClick -= OnTransportButtonClick;

                m_tradeUIController.EventOnRegionButtonClick -= OnRegionButtonClick;

                m_tradeUIController.EventOnDropdownItemClick -= OnDropdownItemClick;
                m_tradeUIController.EventOnTradeFilterRootBtnClick -= OnDropdownBtnClick;
                m_tradeUIController.EventOnBgImageClick -= OnBgButtonClick;
            }
            if (m_tradeMenuTree != null)
            {
                m_tradeMenuTree.EventOnTradeItemClick -= OnTradeItemClick;
                m_tradeMenuTree.EventOnTypeItemClick -= OnTradeTypeItemClick;
            }
        }
        /// <summary>
        /// Records the selection so that the next refresh start or first cache pass can restore it.
        /// </summary>
        protected override void OnPause()
        {
            Debug.Log("TradeUITask OnPause");
            RecordInnerData();
            base.OnPause();
        }
        /// <summary>
        /// Unlike OnStart, this reads the background manager from the intent and pushes the main
        /// layer back if it is no longer in the stack. Update bits come only from
        /// IniteDataFromIntent, which adds them only when the intent's refresh flag is set.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            Debug.Log("TradeUITask OnResume");

            UIIntentCustom customIntent = intent as UIIntentCustom;
            InitRepatableUserGuideData(intent);
            //进入背景
            m_backgroundManager = customIntent.GetClassParam<IUIBackgroundManager>(ParamKeyBackgroundManager);
            if (m_backgroundManager != null)
            {
                m_backgroundManager.OnReEnterBackground(TaskName);
            }
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            SceneManager.Instance.Enable3DLayerBlur(true);
            IniteDataFromIntent(intent);
            return base.OnResume(intent, onPipelineEnd);
        }
        #region updatepipeline
        /// <summary>
        /// Modes other than the two constants return false, so the stage is skipped.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            bool result = false;
            switch (m_currMode)
            {
                case TradeUITaskMode_Personal:
                    result = IsNeedUpdateDataCache_PersonalTrade();
                    break;
                case TradeUITaskMode_Guild:
                    result = IsNeedUpdateDataCache_GuildTrade();
                    break;
            }
            return result;
        }

        /// <summary>
        /// True only for pipelines started by actions inside the task, not for the first run or a
        /// resume run.
        /// </summary>
        private bool IsSameSubPanelStateSwtich()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                return false;
            }
            return true;
        }

        protected override void UpdateDataCache()
        {
            switch (m_currMode)
            {
                case TradeUITaskMode_Personal:
                    UpdateDataCache_PersonTrade();
                    break;
                case TradeUITaskMode_Guild:
                    UpdateDataCache_GuildTrade();
                    break;
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            bool result = false;
            switch (m_currMode)
            {
                case TradeUITaskMode_Personal:
                    result = IsNeedLoadDynamicRes_PersonalTrade();
                    break;
                case TradeUITaskMode_Guild:
                    result = IsNeedLoadDynamicRes_GuildTrade();
                    break;
            }
            return result;

        }
        /// <summary>
        /// The common item icon, item info and currency icon resources are added only on the first
        /// pipeline run, because later runs need only the mode-specific icons and avatars.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var prefabList = new List<string>();
            switch (m_currMode)
            {
                case TradeUITaskMode_Personal:
                    prefabList = CollectAllDynamicResForLoad_PersonalTrade();
                    break;
                case TradeUITaskMode_Guild:
                    prefabList = CollectAllDynamicResForLoad_GuildTrade();
                    break;
            }
            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(prefabList);
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(prefabList);
                StoreItemUIHelper.CollectCurrecyIconResPath(prefabList);
            }

            return prefabList;
        }

        /// <summary>
        /// Casts controllers by their position in m_uiCtrlDescArray, then wires buttons and events.
        /// Close and exchange shop go through named button listeners; everything else goes through
        /// controller events.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length >= 1)
            {
                m_tradeUIController = m_uiCtrlArray[0] as TradeUIController;
                m_tradeMenuTree= m_uiCtrlArray[1] as TradeItemMenuTreeRootUIController;
            }

            if (m_tradeUIController != null)
            {
                m_tradeUIController.SetButtonClickListener("CloseButton", OnCloseButtonClick);
                m_tradeUIController.SetButtonClickListener("ExchangeShopButton", OnExchangeShopButtonClick);

                m_tradeUIController.EventOnTabChanged += OnTabChanged;

                m_tradeUIController.EventOnTradeFilterRootBtnClick += OnDropdownBtnClick;
                m_tradeUIController.EventOnDropdownItemClick += OnDropdownItemClick;

                m_tradeUIController.EventOnGotoButtonClick += OnGoButtonClick;
                m_tradeUIController.EventOnOpenShopButtonClick += OnOpenShopButtonClick;
                m_tradeUIController.EventOnTransportButtonClick += OnTransportButtonClick;

                m_tradeUIController.EventOnRegionButtonClick += OnRegionButtonClick;
                m_tradeUIController.EventOnBgImageClick += OnBgButtonClick;
            }

            // The tree is given the controller's leaf toggle group so that its leaf items toggle
            // as one group.
            if (m_tradeMenuTree != null && m_tradeUIController != null)
            {
                m_tradeMenuTree.Initialize(m_tradeUIController.LeafMenuItemToggleGroup);
                m_tradeMenuTree.EventOnTradeItemClick += OnTradeItemClick;
                m_tradeMenuTree.EventOnTypeItemClick += OnTradeTypeItemClick;
            }
        }
        //use to dispatch pipe mask to difference task mode
        protected override void UpdateView()
        {
            // Input on both controllers stays off while the view updates and is turned back on at
            // the end. On a mode-change pass, the root and the current tab's panel play their show
            // animation together before the mode-specific update runs.
            m_tradeMenuTree.EnableUIResponse(false);
            m_tradeUIController.EnableUIResponse(false);
            if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.IsUITaskModeChanged))
            {
                var process = UIProcessFactory.CreateExecutorProcess();
                process.AddChild(m_tradeUIController.GetRootUIShowOrHideProcess(isShow: true));
                process.AddChild(GetAllSubPanelShowOrHideProcess(isShow: true));
                PlayUIProcess(process, true);
                // On a mode-change pass the dropdown is collapsed first; the mode's own view code
                // then redraws it with m_isDropdownExpand.
                if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.ExpandDropdown))
                {
                    m_tradeUIController.UnExpandDropdownMenu();
                }
                // The old rows and tree are cleared only when this pass will draw new ones.
                if (IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask.UpdateTradeList))
                {
                    m_tradeUIController.ClearTradeList();
                    m_tradeMenuTree.ClearMenuTree();
                }
                m_tradeUIController.ClearEmptyGroup();
                m_tradeUIController.UpdateTitle(m_currMode);
                m_tradeUIController.UpdateToggleGroup(m_currMode);
            }
            switch (m_currMode)
            {
                case TradeUITaskMode_Personal:
                    UpdateView_PersonalTrade();
                    break;
                case TradeUITaskMode_Guild:
                    UpdateView_GuildTrade();
                    break;
            }
            m_tradeMenuTree.EnableUIResponse(true);
            m_tradeUIController.EnableUIResponse(true);
        }

        /// <summary>
        /// Reads the tab field of the current mode, because personal and guild keep separate tab
        /// state.
        /// </summary>
        private UIProcess GetAllSubPanelShowOrHideProcess(bool isShow)
        {
            var curTab = m_currMode == TradeUITaskMode_Personal ? m_curPersonalTradeTabType : m_curGuildTradeTabType;
            var process = UIProcessFactory.CreateExecutorProcess();
            process.AddChild(m_tradeUIController.GetTradePanelProcess(isShow,m_currMode, curTab));
            return process;
        }
        /// <summary>
        /// After each view update, fires the user guide trigger for the tab just shown; guild mode
        /// fires only for the purchaser tab.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();

            switch (m_currMode)
            {
                case TradeUITaskMode_Personal:
                    if (m_curPersonalTradeTabType == TradeUITaskTabType.PurchaserInfo)
                    {
                        UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterTradeUI_PersonalSell);
                    }
                    else if(m_curPersonalTradeTabType == TradeUITaskTabType.SellerInfo)
                    {
                        UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterTradeUI_PersonalBuy);
                    }
                    break;
                case TradeUITaskMode_Guild:
                    if (m_curGuildTradeTabType == TradeUITaskTabType.PurchaserInfo)
                    {
                        UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterTradeUI_GuildSell);
                    }
                    break;
            }


            // The repeatable guide is started only after a first run or a resume run, not after
            // in-task refreshes.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                StartRepeatableUserGuide();
            }
        }
        #endregion

        #region UIEvents

        //TradeItemClick
        private void OnTradeItemClick(int tradeItemId)
        {
            // Routes the leaf click to the active mode; each mode then decides whether a server
            // request is needed first.
            Debug.Log(string.Format("TradeUITask OnTradeItemClick: {0}", tradeItemId));
            switch (m_currMode)
            {
                case TradeUITaskMode_Personal:
                    OnTradeItemClick_PersonTrade(tradeItemId);
                    break;
                case TradeUITaskMode_Guild:
                    OnTradeItemClick_GuildTrade(tradeItemId);
                    break;
            }
        }

        //Type
        private void OnTradeTypeItemClick(int typeID,bool expand)
        {
            // Stored in both modes, and it drives which group the personal tree expands and
            // refreshes; only personal mode reacts further to group clicks.
            m_curSelectedItemType = typeID;
            if (m_currMode == TradeUITaskMode_Personal)
            {
                OnTradeTypeItemClick_Personal(typeID,expand);
            }
        }
        //RegionButton
        private void OnRegionButtonClick(int solarSystemID)
        {
            // Pauses and leaves the background before opening the star map, passing this task's
            // intent to return to. Personal mode routes from the player's current solar system.
            // Guild mode routes from the nearest guild trade port recorded for that system, and
            // that entry exists only for systems of orders with a nonzero count.
            Debug.Log("TradeUITask_GuildTrade.OnRegionButtonClick");
            Pause();
            LeaveCurrBackground();
            if (m_currMode == TradeUITaskMode_Personal)
            {
                StarMapManagerUITask.StartStarMapForStarfieldUITask(CurrentIntent, solarSystemID, PlayerCtx.CurrSolarSystemId, solarSystemID,GEBrushType.GEBrushType_SecurityLevel);
            }
            else
            {
                StarMapManagerUITask.StartStarMapForStarfieldUITask(CurrentIntent, solarSystemID, m_nearestTradePortDic[solarSystemID].SolarSystemID, solarSystemID, GEBrushType.GEBrushType_SecurityLevel);
            }
        }

        //Tab
        private void OnTabChanged(TradeUITaskTabType tabType)
        {
            Debug.Log(string.Format("TradeUITask OnTabChanged: {0}", tabType));
            // Any tab change collapses the dropdown, so the new tab's menu is drawn closed.
            m_isDropdownExpand = false;

            switch (m_currMode)
            {
                case TradeUITaskMode_Personal:
                    OnTabChanged_PersonalTrade(tabType);
                    break;
                case TradeUITaskMode_Guild:
                    OnTabChanged_GuildTrade(tabType);
                    break;
            }
        }

        //DropDown
        private void OnDropdownBtnClick()
        {
            Debug.Log(string.Format("TradeUITask OnDropdownRootClick"));
            // Toggles the expanded state. Only the ExpandDropdown bit is set, so the run redraws
            // just the dropdown.
            m_isDropdownExpand = !m_isDropdownExpand;
            EnablePipelineStateMask(TradeUITaskUpdateMask.ExpandDropdown);
            StartUpdatePipeLine(m_currIntent, isInTaskStack: true, isResume: false, isPrepare: true, onPipelineEnd: null);
        }
        private void OnDropdownItemClick(int index)
        {
            Debug.Log(string.Format("TradeUITask OnDropdownChanged: {0}", index));
            switch (m_currMode)
            {
                case TradeUITaskMode_Personal:
                    OnDropdownChanged_PersonalTrade(index);
                    break;
                case TradeUITaskMode_Guild:
                    OnDropdownChanged_GuildTrade(index);
                    break;
            }
        }

        //close button
        private void OnCloseButtonClick(UIControllerBase controllerBase)
        {
            Debug.Log("TradeUITask OnCloseButtonClick");
            // Ignores the click while UI input is disabled.
            if (!IsUIInputEnable)
            {
                return;
            }
            HideTradeUIPanel();
        }

        /// <summary>
        /// Keeps the order so that the port info task can reopen with it. In space, the
        /// enter-station box gets OpenGuildTradePortInfoUITask as its callback. In a station, the
        /// black market task is started, and this task pauses only once that task reports success.
        /// </summary>
        private void OnAddTradeMoneyBtnClick(GuildTradeOrderEditUITask.GuildTradeOrderInfo info)
        {
            if (PlayerCtx.GetLBCharacter().IsInSpace())
            {
                m_editOrderInfo = info;
                CloseGuildTradePortInfoUITask();
                MsgBoxForEnterStationUITask.ShowMsgBoxForEnterStation(false, true, OpenGuildTradePortInfoUITask);
            }
            else
            {
                BlackMarketManagerUITask.StartBlackMarketManagerUITaskWithPrepare(CurrentIntent, "WeeklyGiftPackage", ret => {
                    if (ret)
                    {
                        m_editOrderInfo = info;
                        CloseGuildTradePortInfoUITask();
                        Pause();
                    }
                });
            }
        }
        //bg button
        private void OnBgButtonClick()
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            // A click on the background collapses the dropdown without running the pipeline.
            m_isDropdownExpand = false;
            m_tradeUIController.UnExpandDropdownMenu();
        }

        /// <summary>
        /// Called after a strike started from this task ends. On success the task pauses and, if
        /// the character is in space, returns to the task that opened the trade screen.
        /// </summary>
        public void OnStrikeEnd(bool success)
        {
            if (success)
            {
                Pause();
                var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (playerCtx.GetLBCharacter().IsInSpace())
                {
                    var currIntenet = m_currIntent as UIIntentReturnable;
                    if (currIntenet != null)
                    {
                        UIManager.Instance.ReturnUITask(currIntenet.PrevTaskIntent);
                    }
                }
            }
        }

        public void BeforeEnterSpaceStationUITask(Action onEnd)
        {
        }

        /// <summary>
        /// Writes into the intent the item to fast-load. The default is -1; the purchaser tab uses
        /// the legal item and the illegal tab uses the illegal item. The task then pauses and hands
        /// the intent on.
        /// </summary>
        public void BeforeChooseShipForStrike(Action<UIIntent, bool> onEnd)
        {
            UIIntentCustom intent = m_currIntent as UIIntentCustom;
            intent.SetParam("ParamKey_FastLoadTradeItemID", -1);
            //做一个战备物资筛选
            if (m_curPersonalTradeTabType == TradeUITaskTabType.PurchaserInfo)
            {
                intent.SetParam("ParamKey_FastLoadTradeItemID", m_curPersonalTradeItemId);
            }
            else if (m_curPersonalTradeTabType == TradeUITaskTabType.IlLegalInfo)
            {
                intent.SetParam("ParamKey_FastLoadTradeItemID", m_curIlLegalItemId);
            }
            Pause();
            onEnd(m_currIntent, true);
        }

        #endregion

        #region other method

        /// <summary>
        /// Any mode other than personal records the guild state.
        /// </summary>
        private void RecordInnerData()
        {
            if(m_currMode == TradeUITaskMode_Personal)
            {
                RecordInnerData_Personal();
            }
            else
            {
                RecordInnerData_GuildTrade();
            }
        }

        /// <summary>
        /// The per-mode init reads intent.TargetMode; m_currMode is switched to the new mode only
        /// afterwards.
        /// </summary>
        private void IniteDataFromIntent(UIIntent intent)
        {
            UIIntentCustom customIntent = intent as UIIntentCustom;
            if(intent.TargetMode == TradeUITaskMode_Personal)
            {
                InitDataFromIntent_Personal(intent);
            }
            else if(intent.TargetMode == TradeUITaskMode_Guild)
            {
                InitDataFromIntent_GuildTrade(intent);
            }
            m_currMode = intent.TargetMode;
        }
        /// <summary>
        /// The enum's integer value is used as the bit index in the pipeline context.
        /// </summary>
        private void EnablePipelineStateMask(TradeUITaskUpdateMask state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// Closes the port info task first, then hides the sub-panels and root. Pausing and
        /// returning to the previous task happen in the process callback, so the hide animation
        /// finishes first.
        /// </summary>
        private void HideTradeUIPanel()
        {
            CloseGuildTradePortInfoUITask();
            SceneManager.Instance.Enable3DLayerBlur(false);

            var process = UIProcessFactory.CreateExecutorProcess();
            process.AddChild(GetAllSubPanelShowOrHideProcess(isShow: false));
            process.AddChild(m_tradeUIController.GetRootUIShowOrHideProcess(isShow: false));
            PlayUIProcess(process, true, (p, ret) => {
                Pause();
                var customIntent = m_currIntent as UIIntentReturnable;
                if (customIntent != null)
                {
                    UIManager.Instance.ReturnUITask(customIntent.PrevTaskIntent);
                }
            });
        }

        private bool IsPipelineStateMaskNeedUpdate(TradeUITaskUpdateMask state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        /// <summary>
        /// Does nothing when no background manager was passed in the intent.
        /// </summary>
        private void LeaveCurrBackground()
        {
            if (m_backgroundManager != null)
            {
                m_backgroundManager.OnLeaveBackground(TaskName);
            }
        }
        #endregion

        #region property

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }
        /// <summary>
        /// Read again on each access; null if the game's player context is of another type.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
        #endregion
    }
}

/*
 * Drives the auction screen, which has a buy mode listing auction entries for one shop item type
 * and a sell mode showing the player's own listing slots. Static entry points build a returnable
 * intent that carries the item type, the selected auction id, a filter-reset flag and a background
 * manager, and InitDataFromIntent reads these back on start and on resume. Each refresh runs the
 * base task's update pipeline: network replies fill the caches, pipeline masks mark what changed,
 * UpdateDataCache rebuilds the filtered lists, CollectAllDynamicResForLoad gathers icon paths, and
 * UpdateView pushes the results into five controllers built from the descriptor arrays. Button and
 * controller events change the selection and count fields, then restart the pipeline. Leaving for
 * another screen goes through Pause, after the current item type is written back into the intent.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Client = EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The screen's state is held in instance fields. The controllers are fetched by array position
    /// in InitAllUIControllers, so the order of m_uiCtrlDescArray is part of how this class works.
    /// </summary>
    public class AuctionUITask : UITaskBase
    {
        /// <summary>
        /// Tip window state of the sell info panel. It starts at UICloseState.
        /// OnSellItemInfoPanelTipButtonClick sets it to the clicked state, or back to UICloseState
        /// when the same state is clicked twice.
        /// </summary>
        private string m_currSellItemTipState;

        /// <summary>
        /// Auction id whose purchase panel is open or being opened in buy mode. Values of -1 and 0
        /// both mean no selection. UpdateView_Buy reopens the panel only while this is above zero
        /// and no simple info popup is held.
        /// </summary>
        private int m_selectedBuyItemAuctionId;
        /// <summary>
        /// Listing whose info panel is shown in sell mode. While it is non-null,
        /// IsNeedLoadDynamicRes returns true and UpdateView_Sell shows and fills the panel. Pause
        /// and mode switches clear it.
        /// </summary>
        private AuctionItemDetailInfo m_selectedSellItemInfo;

        // 保存上一个点击的物品详情信息，用于屏蔽点击空白详情面板时，点击的物品信息
        private AuctionItemDetailInfo m_lastSelectedSellItemInfo;

        /// <summary>
        /// Step used by the add and subtract buttons, taken from the selected item's
        /// DefaultBuyCount config. Long presses multiply it by an accelerating factor.
        /// </summary>
        private int m_incrementCount;

        /// <summary>
        /// Quantity shown in the purchase panel. CheckBuyCount and the long-press handlers keep it
        /// within 1 to m_maxBuyItemCount.
        /// </summary>
        private int m_buyItemCount;
        /// <summary>
        /// Upper bound for m_buyItemCount, set by SetMaxBuyItemCount to the smaller of the summed
        /// order counts and the configured cap.
        /// </summary>
        private int m_maxBuyItemCount;
        /// <summary>
        /// Configured per-purchase cap, read in OnStart.
        /// </summary>
        private int m_maxCountInConfig;
        /// <summary>
        /// Records which limit produced m_maxBuyItemCount, so ShowMaxCountTip can pick the matching
        /// tip text.
        /// </summary>
        private MaxCountState m_maxCountState;

        /// <summary>
        /// Number of long-press ticks since the current press began. The LongPressStart handlers
        /// reset it, and GetChangeCountByLongPressingEventInvokeCount turns it into a multiplier.
        /// </summary>
        private int m_longPressingEventInvokeCount;

        /// <summary>
        /// Sell slots every player has, read from config in InitlizeBeforeManagerStartIt.
        /// </summary>
        private int m_defaultSellItemCount;
        /// <summary>
        /// Largest number of extra sell slots the monthly card privilege can add. Together with the
        /// default count, it fixes how many slots the sell panel always displays.
        /// </summary>
        private int m_maxExtraSellItemCount;

        /// <summary>
        /// Whether buy entries with zero stock are listed. Defaults to true. It can be flipped by
        /// the toggle button or set by the static SetShowZeroItemState.
        /// </summary>
        private bool m_isShowZeroItem;

        /// <summary>
        /// One-shot flag read by OnPause, which disables the 3D blur only while this is true and
        /// then sets it back to true. Handlers that open an overlay task set it to false just
        /// before Pause, so the blur stays on for that one pause.
        /// </summary>
        private bool m_cancelBlurWhenPause;
        private bool m_isClearOnPause;

        /// <summary>
        /// Earliest time the refresh button may request again. DateTime.MinValue lets the first
        /// refresh through.
        /// </summary>
        private DateTime m_nextFreshTime;
        /// <summary>
        /// Seconds added to DateTime.Now after each successful refresh, so a refresh at 12:00:00
        /// blocks the next one until 12:00:05.
        /// </summary>
        private float m_freshIntervalTime;

        /// <summary>
        /// Handle to the simple info popup opened from a buy entry. It is compared against the next
        /// click so that clicking the same item again does not open a second popup.
        /// </summary>
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask;

        /// <summary>
        /// Controllers assigned in InitAllUIControllers from m_uiCtrlArray positions 0 to 4, in the
        /// same order as m_uiCtrlDescArray.
        /// </summary>
        private AuctionUIController m_mainCtrl;
        private AuctionSellPanelUIController m_sellPanelUICtrl;
        private AuctionBuyPanelUIController m_buyPanelUICtrl;
        private AuctionSellItemInfoPanelUIController m_sellItemInfoPanelUICtrl;
        private AuctionBuyItemInfoPanelUIController m_buyItemInfoPanelUICtrl;

        /// <summary>
        /// Item type whose auction list is in m_auctionBuyItemCacheList. Before pausing for another
        /// task it is written back into the intent, because InitDataFromIntent overwrites that
        /// intent value with Invalid after reading it.
        /// </summary>
        private NpcShopItemType m_currSelectedAuctionItemType;
        /// <summary>
        /// Bit-flag filter for the buy list. AuctionBuyItemFilterType.Invalid means no filtering.
        /// It is reset whenever the type or mode changes, or when an intent asks for a reset.
        /// </summary>
        private AuctionBuyItemFilterType m_currAuctionFilter;

        /// <summary>
        /// Unfiltered entries from the last successful type-list reply. This list is replaced as a
        /// whole, not merged. Buy-mode icons are collected from it, so changing the filter needs no
        /// new resource loads.
        /// </summary>
        private List<ProAuctionItemBriefInfo> m_auctionBuyItemCacheList;
        /// <summary>
        /// Filtered and sorted view of the cache list. Its indexes match the rows the buy panel
        /// raises in click events.
        /// </summary>
        private List<ProAuctionItemBriefInfo> m_auctionBuyItemList;
        /// <summary>
        /// Player listings sorted and then padded with null entries up to the full slot count.
        /// Indexes match the sell panel's slots.
        /// </summary>
        private List<AuctionItemDetailInfo> m_auctionSellItemList;
        /// <summary>
        /// State string for each entry of m_auctionSellItemList, at the same index. The sell panel
        /// and OnSellItemClick read them side by side.
        /// </summary>
        private List<string> m_auctionSellItemStateList;

        /// <summary>
        /// Category-to-type-id maps for blueprint types and finished-product types. They are built
        /// once, lazily, in PrepareForStartOrResume. Categories with no types are removed.
        /// </summary>
        private Dictionary<NpcShopItemCategory, List<int>> m_bluePrintCatagory2TypeDic;
        private Dictionary<NpcShopItemCategory, List<int>> m_finishedProductCatagory2TypeDic;

        /// <summary>
        /// Background manager taken from the intent. It is notified on resume and passed on to
        /// every child task this screen opens.
        /// </summary>
        private IUIBackgroundManager m_backgroundManager;

        // where T : struct
        public const string ParamsKeyResetFilterState = "ResetFilterState";

        // where T : struct
        public const string ParamsKeySelectedNpcShopItemType = "SelectedItemType";

        // where T : struct
        public const string ParamsKeySelectedNpcShopItemId = "SelectedItemId";

        // where T : IUIBackgroundManager
        public const string ParamKey_BackgroundManager = "BackgroundManager";

        /// <summary>
        /// Mode names registered with the base task. Mode_Buy is an alias of UIModeBuy.
        /// </summary>
        public const string UIModeSell = "Mode_Sell";
        public const string UIModeBuy = "Mode_Buy";
        public const string Mode_Buy = UIModeBuy;

        /// <summary>
        /// State names passed to the main controller's UI process to show the buy view, show the
        /// sell view, or close.
        /// </summary>
        public const string UIShowBuyState = "ShowBuy";
        public const string UIShowSellState = "ShowSell";
        public const string UICloseState = "Close";

        public const string TaskName = "AuctionUITask";

        /// <summary>
        /// Per-slot states sent to the sell panel. SoleOut marks an expired or unshelved listing.
        /// MonthCardLock marks a slot beyond the player's unlocked count.
        /// </summary>
        public const string SellItemStateNormal = "Normal";
        public const string SellItemStateSoleOut = "SoleOut";
        public const string SellItemStateEmpty = "Empty";
        public const string SellItemStateMonthCardLock = "MonthCardLock";

        /// <summary>
        /// Which limit capped the purchase quantity: the configured cap, the total stock when every
        /// unit is on offer, or the offered count when it is below the total.
        /// </summary>
        protected enum MaxCountState
        {
            CanBuyItemCount,
            TotalItemCount,
            ShowItemCount,
        }

        /// <summary>
        /// Update flags for the pipeline context. Their int values are passed to AddUpdateMask and
        /// IsNeedUpdate.
        /// </summary>
        public enum PipeLineMaskType
        {
            BuyItemListChanged,
            SellItemListChanged,
            SwitchMode,
        }

        /// <summary>
        /// Three layers: index 0 is the main screen, 1 is the sell info panel, and 2 is the
        /// purchase panel. InitLayerState pushes 1 and 2 by index.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc
            {
                m_layerName = "AuctionUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/Bourse/AuctionUIPrefab.prefab",
                m_isUILayer = true,
            },
            new LayerDesc
            {
                m_layerName = "AuctionSellItemInfoPanelUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/Bourse/AuctionSellItemInfoPanelUIPrefab.prefab",
                m_isUILayer = true,
            },
            new LayerDesc
            {
                m_layerName = "AuctionBuyItemInfoPanelUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/Bourse/AuctionBuyItemInfoPanelUIPrefab.prefab",
                m_isUILayer = true,
            },
        };

        /// <summary>
        /// Controller descriptors. The first three attach to the main layer, at its root, its sell
        /// panel child and its buy panel child. InitAllUIControllers casts m_uiCtrlArray[0] to [4]
        /// in this order, so adding or reordering entries changes which controller each field
        /// receives.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                m_attachLayerName = "AuctionUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AuctionUIController"),
                m_ctrlName = "AuctionUIController",
            },
            new UIControllerDesc
            {
                m_attachLayerName = "AuctionUILayer",
                m_attachPath = "./SellItemPanel",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AuctionSellPanelUIController"),
                m_ctrlName = "AuctionSellPanelUIController",
            },
            new UIControllerDesc
            {
                m_attachLayerName = "AuctionUILayer",
                m_attachPath = "./BuyItemPanel",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AuctionBuyPanelUIController"),
                m_ctrlName = "AuctionBuyPanelUIController",
            },
            new UIControllerDesc
            {
                m_attachLayerName = "AuctionSellItemInfoPanelUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AuctionSellItemInfoPanelUIController"),
                m_ctrlName = "AuctionSellItemInfoPanelUIController",
            },
            new UIControllerDesc
            {
                m_attachLayerName = "AuctionBuyItemInfoPanelUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.AuctionBuyItemInfoPanelUIController"),
                m_ctrlName = "AuctionBuyItemInfoPanelUIController",
            },
        };

        /// <summary>
        /// Sets the defaults: tip closed, zero-stock items shown, blur cancelled on pause, refresh
        /// allowed at once with a 5 second interval, and empty lists so that later Clear and
        /// AddRange calls never see null.
        /// </summary>
        public AuctionUITask(string name) : base(name)
        {
            m_currSellItemTipState = UICloseState;
            m_isShowZeroItem = true;
            m_cancelBlurWhenPause = true;
            m_isClearOnPause = true;
            m_nextFreshTime = DateTime.MinValue;
            m_freshIntervalTime = 5f;

            m_auctionBuyItemCacheList = new List<ProAuctionItemBriefInfo>();
            m_auctionBuyItemList = new List<ProAuctionItemBriefInfo>();
            m_auctionSellItemList = new List<AuctionItemDetailInfo>();
            m_auctionSellItemStateList = new List<string>();
        }

        /// <summary>
        /// Finds a registered instance by TaskName and sets only its flag. It does nothing when no
        /// instance exists. The list is rebuilt with the new value on the next pipeline run that
        /// has BuyItemListChanged set.
        /// </summary>
        public static void SetShowZeroItemState(bool show)
        {
            AuctionUITask m_task = UIManager.Instance.FindUITaskWithName(TaskName, true) as AuctionUITask;
            if (m_task != null)
            {
                m_task.ShowZeroItemState(show);
            }
        }

        public void ShowZeroItemState(bool show)
        {
            m_isShowZeroItem = show;
        }

        /// <summary>
        /// Returns the first buy row's object path relative to the main controller's object, so the
        /// user guide can point at it.
        /// </summary>
        public string GetFristBuyItemPath()
        {
            return UserGuideUITask.GetGameObjectPath(m_buyPanelUICtrl.GetFristBuyItem(), m_mainCtrl.gameObject, true);
        }

        /// <summary>
        /// Base entry point. NpcShopItemType_Max stands for "no type chosen", which
        /// PrepareForStartOrResume replaces with a fallback type. The filter-reset flag is always
        /// set, so a fresh start never keeps an old filter. A selected id of -1 opens no purchase
        /// panel.
        /// </summary>
        public static void StartAuctionUITaskWithPrepare(UIIntent returnToIntent, string mode = UIModeBuy,
            NpcShopItemType itemType = NpcShopItemType.NpcShopItemType_Max, int selectedAuctionId = -1,
            Action<bool> onPreparedEnd = null, Action<bool> onPipelineEnd = null, IUIBackgroundManager backgroundManager = null)
        {
            UIIntentReturnable intent = new UIIntentReturnable(returnToIntent, TaskName, mode);
            intent.SetParam(ParamsKeySelectedNpcShopItemType, itemType);
            intent.SetParam(ParamsKeySelectedNpcShopItemId, selectedAuctionId);
            intent.SetParam(ParamsKeyResetFilterState, true);
            intent.SetParam(ParamKey_BackgroundManager, backgroundManager);
            UIManager.Instance.StartUITaskWithPrepare(intent, onPreparedEnd, showMask: true, onPipelineEnd: onPipelineEnd, onPrepareComplete: null);
        }

        /// <summary>
        /// Opens buy mode focused on a store item. Its config id is resolved first, then used with
        /// the item type to look up the auction id and the shop item type. A null item keeps the
        /// "no type" and -1 defaults.
        /// </summary>
        public static void StartAuctionUITaskWithPrepare(UIIntent returnToIntent, Client.ILBStoreItemClient item,
            Action<bool> onPreparedEnd = null, Action<bool> onPipelineEnd = null, IUIBackgroundManager backgroundManager = null)
        {
            NpcShopItemType itemType = NpcShopItemType.NpcShopItemType_Max;
            int selectedAuctionId = -1;
            if (item != null)
            {
                LogicBlockAuctionBase lbAuction = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBAuction();
                int configId = Client.ClientStoreItemBaseHelper.GetItemConfigId(item.GetItemType(), item.GetConfigInfo<object>());

                selectedAuctionId = ((LogicBlockAuctionClient)lbAuction).GetAuctionItemIdByStoreItemInfo(item.GetItemType(), configId);
                itemType = (NpcShopItemType)Client.ClientStoreItemBaseHelper.GetNpcShopItemTypeFromItemTypeInfo(item.GetItemType(), configId);
            }
            StartAuctionUITaskWithPrepare(returnToIntent, UIModeBuy, itemType, selectedAuctionId, onPreparedEnd, onPipelineEnd, backgroundManager);
        }

        /// <summary>
        /// Same as the store-item overload, but starts from a type and config id. A config id of 0
        /// or StoreItemType_Max skips the lookup and keeps the defaults.
        /// </summary>
        public static void StartAuctionUITaskWithPrepare(UIIntent returnToIntent, StoreItemType itemType, int configId,
            Action<bool> onPreparedEnd = null, Action<bool> onPipelineEnd = null, IUIBackgroundManager backgroundManager = null)
        {
            NpcShopItemType type = NpcShopItemType.NpcShopItemType_Max;
            int selectedAuctionId = -1;
            if (configId != 0 && itemType != StoreItemType.StoreItemType_Max)
            {
                LogicBlockAuctionBase lbAuction = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBAuction();
                selectedAuctionId = ((LogicBlockAuctionClient)lbAuction).GetAuctionItemIdByStoreItemInfo(itemType, configId);
                type = (NpcShopItemType)Client.ClientStoreItemBaseHelper.GetNpcShopItemTypeFromItemTypeInfo(itemType, configId);
            }
            StartAuctionUITaskWithPrepare(returnToIntent, UIModeBuy, type, selectedAuctionId, onPreparedEnd, onPipelineEnd, backgroundManager);
        }

        /// <summary>
        /// Reads the purchase cap and the intent values before base.OnStart, then turns on the 3D
        /// layer blur, which OnPause and OnStop turn off.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_maxCountInConfig = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_MaxAuctionPurchaseCount).Value;

            InitDataFromIntent(intent as UIIntentCustom);

            var ret = base.OnStart(intent, onPipelineEnd);

            SceneManager.Instance.Enable3DLayerBlur(true);

            return ret;
        }

        /// <summary>
        /// Re-reads the intent, because handlers write the current item type into it before
        /// pausing. It then tells the background manager this screen is back and re-pushes any of
        /// the three layers that left the scene stack while paused.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitDataFromIntent(intent as UIIntentCustom);

            if (m_backgroundManager != null)
            {
                m_backgroundManager.OnReEnterBackground(TaskName);
            }

            InitLayerState();

            SceneManager.Instance.Enable3DLayerBlur(true);

            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Clears both sell selections so a later resume does not reopen the info panel, and closes
        /// the filter panel if it is open.
        /// </summary>
        protected override void OnPause()
        {
            m_lastSelectedSellItemInfo = null;
            m_selectedSellItemInfo = null;

            if (m_cancelBlurWhenPause)
            {
                SceneManager.Instance.Enable3DLayerBlur(false);
            }
            // Restores the default so the next pause cancels the blur unless a handler opts out
            // again.
            m_cancelBlurWhenPause = true;

            if (m_mainCtrl.IsFilterPanelShow())
            {
                PlayUIProcess(m_mainCtrl.GetFilterPanelUIProcess(false, false, toFillLastState: true));
            }

            base.OnPause();
        }

        /// <summary>
        /// Removes the handlers added in InitAllUIControllers and the player-context notification,
        /// then turns off the blur.
        /// </summary>
        protected override void OnStop()
        {
            UnRegisterUIEvent();
            UnRegisterNetworkEvent();

            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        /// <summary>
        /// Runs before the task is shown. Buy mode needs both the player's listings and the buy
        /// list for the starting type. onPrepareEnd fires once, from whichever reply arrives
        /// second, reporting success only if both replies succeeded. Sell mode needs only the listings.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            if (intent.TargetMode == UIModeBuy)
            {
                bool requestBuyListComplete = false;
                bool requestSellListComplete = false;
                bool prepareResult = true;

                // The category maps are needed here to pick a fallback type, and this may run
                // before any view has been built.
                if (m_bluePrintCatagory2TypeDic == null)
                {
                    CollectNpcItemCategroy2TypeDic();
                }

                NpcShopItemType initBuyItemType = (intent as UIIntentCustom).GetStructParam<NpcShopItemType>(ParamsKeySelectedNpcShopItemType);
                var shopTypeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopItemTypeInfo((int)initBuyItemType);

                // An unknown type, or one hidden from the auction, is replaced by the first type
                // of the first finished-product category enumerated. This needs at least one such
                // category. The choice is written back into the intent so that InitDataFromIntent
                // selects the same type the list was requested for.
                if (shopTypeInfo == null || shopTypeInfo.IsShowInAuction == false)
                {
                    var catagory2Type = m_finishedProductCatagory2TypeDic.First();
                    initBuyItemType = (NpcShopItemType)catagory2Type.Value.First();
                    (intent as UIIntentCustom).SetParam(ParamsKeySelectedNpcShopItemType, initBuyItemType);
                }

                // The two requests run at the same time. Each callback records its own completion
                // and folds its result into prepareResult, so a failure in either one makes the
                // reported result false.
                SendPlayerAuctionItemReq((res) =>
                {
                    requestSellListComplete = true;
                    prepareResult = prepareResult && res;
                    if (requestBuyListComplete)
                    {
                        onPrepareEnd?.Invoke(prepareResult);
                    }
                });

                SendAuctionItemTypeListReq((res) =>
                {
                    requestBuyListComplete = true;
                    prepareResult = prepareResult && res;
                    if (requestSellListComplete)
                    {
                        onPrepareEnd?.Invoke(prepareResult);
                    }
                }, initBuyItemType);
            }
            else
            {
                // Sell mode needs no type list, so the listings request's callback is used
                // directly as the completion.
                SendPlayerAuctionItemReq(onPrepareEnd);
            }
        }

        /// <summary>
        /// Reads the default slot count and the monthly card's extra slot count once, then
        /// registers the two modes the task accepts.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();

            m_defaultSellItemCount = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_MaxAuctionSellCount).Value;

            var cardBriefCfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataMonthlyCardPriviledgeTypeInfo((int)MonthlyCardPriviledgeType.MonthlyCardPriviledgeType_ExtraAuctionSlotCount);
            m_maxExtraSellItemCount = cardBriefCfg.Value;

            RegisterModesDefine(UIModeSell, UIModeBuy);
        }

        /// <summary>
        /// Always true, so UpdateDataCache runs on every pipeline run and decides from the masks
        /// what to rebuild.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// The first run and each resume switch on all three masks, so every list is rebuilt and
        /// the mode's guide trigger fires. Only the current mode's list is rebuilt. The other
        /// mode's list is rebuilt when that mode is entered.
        /// </summary>
        protected override void UpdateDataCache()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                EnablePipeLineMask(PipeLineMaskType.BuyItemListChanged);
                EnablePipeLineMask(PipeLineMaskType.SellItemListChanged);
                EnablePipeLineMask(PipeLineMaskType.SwitchMode);
            }

            switch (m_currMode)
            {
                case UIModeBuy:
                    if (IsPipeLineMaskEnabled(PipeLineMaskType.BuyItemListChanged))
                    {
                        m_auctionBuyItemList = GetBuyItemList();
                    }
                    break;
                case UIModeSell:
                    if (IsPipeLineMaskEnabled(PipeLineMaskType.SellItemListChanged))
                    {
                        m_auctionSellItemList = GetSellItemSortedList();
                        m_auctionSellItemStateList = GetSellItemStateList();
                    }
                    break;
            }
        }

        /// <summary>
        /// Resources are loaded when a sell listing is selected, for its blueprint cost icons, or
        /// when either list changed.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return m_selectedSellItemInfo != null
                    || IsPipeLineMaskEnabled(PipeLineMaskType.BuyItemListChanged)
                    || IsPipeLineMaskEnabled(PipeLineMaskType.SellItemListChanged);
        }

        /// <summary>
        /// Builds the list of resource paths to preload. The first run adds the common item frames
        /// and every category icon that has a non-empty name. Sell mode adds the icons of listed
        /// items. Buy mode adds icons for the whole cache list.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> storeItemIconList = new List<string>();

            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(storeItemIconList);
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(storeItemIconList);

                var npcShopCategoryInfo = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataNpcShopItemCategoryInfo();
                foreach (var kvp in npcShopCategoryInfo)
                {
                    var iconName = kvp.Value.IconRes;
                    if (string.IsNullOrEmpty(iconName) == false)
                    {
                        var resPath = Common.CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/", iconName);
                        storeItemIconList.Add(resPath);
                    }
                }
            }

            switch (m_currMode)
            {
                case UIModeSell:
                    // Padding slots are null and are skipped. Paths are de-duplicated so repeated
                    // items load once.
                    foreach (var item in m_auctionSellItemList)
                    {
                        if (item == null)
                        {
                            continue;
                        }

                        var auctionItemData = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(item.m_auctionItemId);
                        if (auctionItemData != null)
                        {
                            string path = Client.ClientStoreItemBaseHelper.GetItemIconResFullPath(auctionItemData.ItemType, auctionItemData.ItemId);
                            if (string.IsNullOrEmpty(path) == false && storeItemIconList.Contains(path) == false)
                            {
                                storeItemIconList.Add(path);
                            }
                        }
                    }

                    // A selected blueprint listing also needs its cost icons. Item costs use P1 as
                    // the store item type and P2 as its id. Every other cost type is treated as a
                    // currency whose id is P1.
                    if (m_selectedSellItemInfo != null)
                    {
                        var auctionItemData = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(m_selectedSellItemInfo.m_auctionItemId);
                        if (auctionItemData != null && auctionItemData.ItemType == StoreItemType.StoreItemType_ProduceBlueprint)
                        {
                            var bluePrintData = ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(auctionItemData.ItemId);
                            foreach (var cost in bluePrintData.CostList)
                            {
                                if (cost.CostType == CostType.CostType_Item)
                                {
                                    var path = Client.ClientStoreItemBaseHelper.GetItemIconResFullPath((StoreItemType)cost.P1, cost.P2);
                                    if (string.IsNullOrEmpty(path) == false)
                                    {
                                        storeItemIconList.Add(path);
                                    }
                                }
                                else
                                {
                                    storeItemIconList.Add(Client.ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency, cost.P1));
                                }
                            }
                        }
                    }
                    break;
                case UIModeBuy:
                    // The unfiltered cache is used, so each later filter change can draw every row
                    // without loading again.
                    foreach (var item in m_auctionBuyItemCacheList)
                    {
                        var auctionItemData = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(item.AuctionItemId);
                        if (auctionItemData != null)
                        {
                            string path = Client.ClientStoreItemBaseHelper.GetItemIconResFullPath(auctionItemData.ItemType, auctionItemData.ItemId);
                            if (string.IsNullOrEmpty(path) == false && storeItemIconList.Contains(path) == false)
                            {
                                storeItemIconList.Add(path);
                            }
                        }
                    }
                    break;
            }
            return storeItemIconList;
        }

        /// <summary>
        /// Money and the sell tab red point refresh on every pass. The red point is lit when any
        /// listing in the logic block is expired or unshelved.
        /// </summary>
        protected override void UpdateView()
        {
            m_mainCtrl.SetMoney(PlayerCtx.GetLBCharacter().GetTradeMoney(), PlayerCtx.GetLBCharacter().GetBindMoney());
            m_mainCtrl.SetSellItemRedPoint(ExistUnShelveItemInSellList());

            switch (m_currMode)
            {
                case UIModeBuy:
                    UpdateView_Buy();
                    break;
                case UIModeSell:
                    UpdateView_Sell();
                    break;
            }
        }

        /// <summary>
        /// The category toggles are rebuilt each pass from the two maps and the loaded icons. The
        /// show-buy animation and tab button states are applied only on the first run or a resume.
        /// </summary>
        protected void UpdateView_Buy()
        {
            m_buyPanelUICtrl.CreateAllCategoryToggles(m_bluePrintCatagory2TypeDic, m_finishedProductCatagory2TypeDic, m_dynamicResCacheDict);

            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                PlayUIProcess(m_mainCtrl.GetMainUIProcess(UIShowBuyState));
                m_mainCtrl.SetBuyButtonState(true);
                m_mainCtrl.SetSellButtonState(false);
            }

            // Reopens a pending selection, for example one passed in through the entry point or
            // kept across a resume. When the id is no longer in the filtered list, null and -1 are
            // passed, and UpdateBuyItemInfo shows the not-on-sale tip.
            if (m_selectedBuyItemAuctionId > 0 && m_itemSimpleInfoUITask == null)
            {
                ProAuctionItemBriefInfo selectedBrifInfo = null;
                int selectedBrifIndex = -1;
                for (int i = 0; i < m_auctionBuyItemList.Count; i++)
                {
                    if (m_auctionBuyItemList[i].AuctionItemId == m_selectedBuyItemAuctionId)
                    {
                        selectedBrifInfo = m_auctionBuyItemList[i];
                        selectedBrifIndex = i;
                        break;
                    }
                }

                UpdateBuyItemInfo(selectedBrifInfo, selectedBrifIndex);
            }

            m_mainCtrl.ShowZeroItem(m_isShowZeroItem);

            // The type's config supplies the category and blueprint flag used to highlight the
            // current toggles. It must exist for m_currSelectedAuctionItemType.
            if (IsPipeLineMaskEnabled(PipeLineMaskType.BuyItemListChanged))
            {
                var agencyShopStypeCfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopItemTypeInfo((int)m_currSelectedAuctionItemType);
                m_buyPanelUICtrl.UpdateaCategoryAndTypeSelectState(agencyShopStypeCfg.Category, m_currSelectedAuctionItemType, agencyShopStypeCfg.IsBlueprintType);

                m_buyPanelUICtrl.UpdateBuyItemInfoList(m_auctionBuyItemList, m_dynamicResCacheDict);
            }

            m_mainCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_AuctionBuy);
        }

        /// <summary>
        /// Refreshes the slots only when the sell list changed. The info panel state follows
        /// m_selectedSellItemInfo.
        /// </summary>
        protected void UpdateView_Sell()
        {
            if (IsPipeLineMaskEnabled(PipeLineMaskType.SellItemListChanged))
            {
                m_sellPanelUICtrl.UpdateSellItem(m_auctionSellItemStateList, m_auctionSellItemList, m_dynamicResCacheDict);
            }

            // A selected listing shows and fills the panel. With no selection, a panel still
            // visible is hidden immediately, not animated.
            if (m_selectedSellItemInfo != null)
            {
                PlayUIProcess(GetSellItemInfoPanelUIProcess(true, false, false));
                m_sellItemInfoPanelUICtrl.UpdateSellItem(m_selectedSellItemInfo, m_dynamicResCacheDict);
            }
            else if (m_sellItemInfoPanelUICtrl.IsShowSellPanelInfoPanel() == true)
            {
                PlayUIProcess(GetSellItemInfoPanelUIProcess(false, true, false));
            }

            // The show-sell animation and tab button states are applied only on the first run or a
            // resume. Mode switches play their own animation in SetTaskMode.
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                PlayUIProcess(m_mainCtrl.GetMainUIProcess(UIShowSellState));
                m_mainCtrl.SetBuyButtonState(false);
                m_mainCtrl.SetSellButtonState(true);
            }

            m_mainCtrl.SetCurrSystemFuncDescType(SystemFuncDescType.SystemFuncDescType_AuctionSale);
        }

        /// <summary>
        /// The SwitchMode mask, set on the first run, on resume and on each successful mode switch,
        /// fires the guide trigger for the current mode. The enter-auction trigger fires only on
        /// the first run or a resume.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();

            if (IsPipeLineMaskEnabled(PipeLineMaskType.SwitchMode))
            {
                switch (m_currMode)
                {
                    case UIModeBuy:
                        UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_AuctionBuyUI);
                        break;
                    case UIModeSell:
                        UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_AuctionSaleUI);
                        break;
                }
            }

            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterAuction);
            }
        }

        /// <summary>
        /// After the base class creates the controllers, they are bound to fields by position, the
        /// layers are pushed, and the UI and network handlers are added once. OnStop removes them.
        /// An empty controller array leaves everything unbound.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length == 0)
            {
                return;
            }

            m_mainCtrl = m_uiCtrlArray[0] as AuctionUIController;
            m_sellPanelUICtrl = m_uiCtrlArray[1] as AuctionSellPanelUIController;
            m_buyPanelUICtrl = m_uiCtrlArray[2] as AuctionBuyPanelUIController;
            m_sellItemInfoPanelUICtrl = m_uiCtrlArray[3] as AuctionSellItemInfoPanelUIController;
            m_buyItemInfoPanelUICtrl = m_uiCtrlArray[4] as AuctionBuyItemInfoPanelUIController;

            InitLayerState();

            RegisterUIEvent();
            RegisterNetworkEvent();
        }

        /// <summary>
        /// Applies intent values on start and resume. A null or non-custom intent is ignored.
        /// </summary>
        private void InitDataFromIntent(UIIntentCustom uiIntent)
        {
            if (uiIntent == null)
            {
                return;
            }

            // The reset flag is used up once by writing false back, so a later resume with the
            // same intent keeps the player's filter.
            if (uiIntent.GetStructParam<bool>(ParamsKeyResetFilterState) == true)
            {
                m_currAuctionFilter = AuctionBuyItemFilterType.Invalid;
                uiIntent.SetParam(ParamsKeyResetFilterState, false);
            }
            m_currSelectedAuctionItemType = uiIntent.GetStructParam<NpcShopItemType>(ParamsKeySelectedNpcShopItemType);

            // The selected id is read only when the key exists. The cast expects a boxed int.
            if (uiIntent.TryGetParam(ParamsKeySelectedNpcShopItemId, out object selectId))
            {
                m_selectedBuyItemAuctionId = (int)selectId;
            }

            m_backgroundManager = uiIntent.GetClassParam<IUIBackgroundManager>(ParamKey_BackgroundManager, null);

            // Leaves Invalid in the intent. Every path that pauses this task for another screen
            // must write the current type back first, or the resume reads Invalid.
            uiIntent.SetParam(ParamsKeySelectedNpcShopItemType, NpcShopItemType.NpcShopItemType_Invalid);
        }

        /// <summary>
        /// Pushes each of the three layers that is not already in the scene stack, so repeated
        /// calls on resume do not push twice.
        /// </summary>
        private void InitLayerState()
        {
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }

            if (m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[1]);
            }

            if (m_layerArray[2].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[2]);
            }
        }

        /// <summary>
        /// Creates the pipeline context when none exists, so masks set in network callbacks survive
        /// until the following StartUpdatePipeLine call with needResetContext false uses them.
        /// </summary>
        private void EnablePipeLineMask(PipeLineMaskType maskType)
        {
            if (m_currPipeLineCtx == null)
            {
                m_currPipeLineCtx = GetPipeLineCtx();
            }

            m_currPipeLineCtx.AddUpdateMask((int)maskType);
        }

        /// <summary>
        /// Returns false when there is no context, so view code run outside a pipeline skips all
        /// masked work.
        /// </summary>
        private bool IsPipeLineMaskEnabled(PipeLineMaskType maskType)
        {
            if (m_currPipeLineCtx == null)
            {
                return false;
            }
            return m_currPipeLineCtx.IsNeedUpdate((int)maskType);
        }

        /// <summary>
        /// Binds buttons by name string on each controller and subscribes to controller events. The
        /// purchase panel's add and subtract buttons each get click, long press start, pressing and
        /// end handlers. Both the buy list icon and the purchase panel icon route to
        /// OnBuyItemIconClick.
        /// </summary>
        private void RegisterUIEvent()
        {
            m_mainCtrl.SetButtonClickListener("m_closeButton", OnCloseButtonClick);
            m_mainCtrl.SetButtonClickListener("m_buyButton", OnBuyButtonClick);
            m_mainCtrl.SetButtonClickListener("m_sellButton", OnSellButtonClick);
            m_mainCtrl.SetButtonClickListener("m_sortButton", OnSortButtonClick);
            m_mainCtrl.SetButtonClickListener("m_showZeroItemButton", OnShowZeroItemButtonClick);
            m_mainCtrl.SetButtonClickListener("m_refreshButton", OnRefreshButtonClick);
            m_mainCtrl.SetButtonClickListener("m_tradeAddButton", OnTradeMoneyGetButtonClick);
            m_mainCtrl.SetButtonClickListener("m_bindMoneyButton", OnBindMoneyGetButtonClick);

            m_mainCtrl.EventOnFilterChange += OnFilterChange;
            m_mainCtrl.EventOnFilterPanelBackGroundButtonClick += OnFilterBackGroundButtonClick;

            m_buyItemInfoPanelUICtrl.SetButtonClickListener("m_confirmButton", OnBuyItemInfoPanelConfirmButtonClick);
            m_buyItemInfoPanelUICtrl.SetButtonClickListener("m_cancelButton", OnBuyItemInfoPanelCancelButtonClick);
            m_buyItemInfoPanelUICtrl.SetButtonClickListener("m_addCountButton", OnBuyItemAddButtonClick);
            m_buyItemInfoPanelUICtrl.SetButtonLongPressStartListener("m_addCountButton", OnBuyItemAddButtonLongPressStart);
            m_buyItemInfoPanelUICtrl.SetButtonLongPressingListener("m_addCountButton", OnBuyItemAddButtonLongPressing);
            m_buyItemInfoPanelUICtrl.SetButtonLongPressEndListener("m_addCountButton", OnBuyItemAddButtonLongPressed);
            m_buyItemInfoPanelUICtrl.SetButtonClickListener("m_cutCountButton", OnBuyItemSubtractButtonClick);
            m_buyItemInfoPanelUICtrl.SetButtonLongPressStartListener("m_cutCountButton", OnBuyItemSubtractButtonLongPressStart);
            m_buyItemInfoPanelUICtrl.SetButtonLongPressingListener("m_cutCountButton", OnBuyItemSubtractButtonLongPressing);
            m_buyItemInfoPanelUICtrl.SetButtonLongPressEndListener("m_cutCountButton", OnBuyItemSubtractButtonLongPressed);
            m_buyItemInfoPanelUICtrl.EventOnBuyCountInputFiledEditEnd += OnBuyItemInfoPanelBuyCountInPutFieldEditEnd;
            m_buyItemInfoPanelUICtrl.EventOnClickItemIcon += OnBuyItemIconClick;

            m_buyPanelUICtrl.EventOnBluePrintButtonClick += OnBluePrintButtonClick;
            m_buyPanelUICtrl.EventOnFinishedProductButtonClick += OnFinishedProductButtonClick;
            m_buyPanelUICtrl.EventOnItemCategoryButtonClick += OnItemCategoryButtonClick;

            m_buyPanelUICtrl.EventOnItemTypeToggleSelected += OnItemTypeToggleSelected;
            m_buyPanelUICtrl.EventOnBuyItemClick += OnBuyItemClick;
            m_buyPanelUICtrl.EventOnBuyItemIconClick += OnBuyItemIconClick;

            m_sellItemInfoPanelUICtrl.SetButtonClickListener("m_unshelveButton", OnSellItemInfoPanelUnshelveButtonClick);
            m_sellItemInfoPanelUICtrl.SetButtonClickListener("m_itemDetailButton", OnSellItemInfoPanelItemDetailButtonClick);
            m_sellItemInfoPanelUICtrl.SetButtonClickListener("m_reshelveButton", OnSellItemInfoPanelReshelveButtonClick);
            m_sellItemInfoPanelUICtrl.SetButtonClickListener("m_callBackButton", OnSellItemInfoPanelCallBackButtonClick);
            m_sellItemInfoPanelUICtrl.EventOnTipButtonClick += OnSellItemInfoPanelTipButtonClick;
            m_sellItemInfoPanelUICtrl.EventOnTipBackGroundClick += OnSellItemInfoPanelTipBackGroundButtonClick;
            m_sellItemInfoPanelUICtrl.EventOnBackGroundClick += OnSellItemInfoPanelBackGroundButtonClick;
            m_sellItemInfoPanelUICtrl.EventOnItemDetailButtonClick += OnSellItemDetailButtonClick;
            m_sellItemInfoPanelUICtrl.EventOnItemShareButtonClick += OnSellItemShareButtonClick;

            m_sellPanelUICtrl.EventOnSellItemClick += OnSellItemClick;
        }

        /// <summary>
        /// Passes null for each named listener and removes each event handler added in
        /// RegisterUIEvent.
        /// </summary>
        private void UnRegisterUIEvent()
        {
            m_mainCtrl.SetButtonClickListener("m_closeButton", null);
            m_mainCtrl.SetButtonClickListener("m_buyButton", null);
            m_mainCtrl.SetButtonClickListener("m_sellButton", null);
            m_mainCtrl.SetButtonClickListener("m_sortButton", null);
            m_mainCtrl.SetButtonClickListener("m_showZeroItemButton", null);
            m_mainCtrl.SetButtonClickListener("m_refreshButton", null);
            m_mainCtrl.SetButtonClickListener("m_tradeAddButton", null);
            m_mainCtrl.SetButtonClickListener("m_bindMoneyButton", null);

            m_mainCtrl.EventOnFilterChange -= OnFilterChange;
            m_mainCtrl.EventOnFilterPanelBackGroundButtonClick -= OnFilterBackGroundButtonClick;

            m_buyItemInfoPanelUICtrl.SetButtonClickListener("m_backGroudButton", null);
            m_buyItemInfoPanelUICtrl.SetButtonClickListener("m_confirmButton", null);
            m_buyItemInfoPanelUICtrl.SetButtonClickListener("m_cancelButton", null);
            m_buyItemInfoPanelUICtrl.SetButtonClickListener("m_addCountButton", null);
            m_buyItemInfoPanelUICtrl.SetButtonLongPressStartListener("m_addCountButton", null);
            m_buyItemInfoPanelUICtrl.SetButtonLongPressingListener("m_addCountButton", null);
            m_buyItemInfoPanelUICtrl.SetButtonLongPressEndListener("m_addCountButton", null);
            m_buyItemInfoPanelUICtrl.SetButtonClickListener("m_cutCountButton", null);
            m_buyItemInfoPanelUICtrl.SetButtonLongPressStartListener("m_cutCountButton", null);
            m_buyItemInfoPanelUICtrl.SetButtonLongPressingListener("m_cutCountButton", null);
            m_buyItemInfoPanelUICtrl.SetButtonLongPressEndListener("m_cutCountButton", null);

            m_buyItemInfoPanelUICtrl.EventOnBuyCountInputFiledEditEnd -= OnBuyItemInfoPanelBuyCountInPutFieldEditEnd;
            m_buyItemInfoPanelUICtrl.EventOnClickItemIcon -= OnBuyItemIconClick;

            m_buyPanelUICtrl.EventOnBluePrintButtonClick -= OnBluePrintButtonClick;
            m_buyPanelUICtrl.EventOnFinishedProductButtonClick -= OnFinishedProductButtonClick;
            m_buyPanelUICtrl.EventOnItemCategoryButtonClick -= OnItemCategoryButtonClick;

            m_buyPanelUICtrl.EventOnItemTypeToggleSelected -= OnItemTypeToggleSelected;
            m_buyPanelUICtrl.EventOnBuyItemClick -= OnBuyItemClick;
            m_buyPanelUICtrl.EventOnBuyItemIconClick -= OnBuyItemIconClick;

            m_sellItemInfoPanelUICtrl.SetButtonClickListener("m_unshelveButton", null);
            m_sellItemInfoPanelUICtrl.SetButtonClickListener("m_itemDetailButton", null);
            m_sellItemInfoPanelUICtrl.SetButtonClickListener("m_reshelveButton", null);
            m_sellItemInfoPanelUICtrl.SetButtonClickListener("m_callBackButton", null);
            m_sellItemInfoPanelUICtrl.EventOnTipButtonClick -= OnSellItemInfoPanelTipButtonClick;
            m_sellItemInfoPanelUICtrl.EventOnTipBackGroundClick -= OnSellItemInfoPanelTipBackGroundButtonClick;
            m_sellItemInfoPanelUICtrl.EventOnBackGroundClick -= OnSellItemInfoPanelBackGroundButtonClick;
            m_sellItemInfoPanelUICtrl.EventOnItemDetailButtonClick -= OnSellItemDetailButtonClick;
            m_sellItemInfoPanelUICtrl.EventOnItemShareButtonClick -= OnSellItemShareButtonClick;

            m_sellPanelUICtrl.EventOnSellItemClick -= OnSellItemClick;
        }

        /// <summary>
        /// Refreshes the sell list when the server reports a change to the player's listings.
        /// </summary>
        private void RegisterNetworkEvent()
        {
            PlayerCtx.EventOnPlayerAuctionItemUpdateNtf += OnPlayerAuctionItemUpdateNtf;
        }

        /// <summary>
        /// Checks for a missing player context before unsubscribing, because OnStop may run after
        /// that context is gone.
        /// </summary>
        protected void UnRegisterNetworkEvent()
        {
            if (PlayerCtx != null)
            {
                PlayerCtx.EventOnPlayerAuctionItemUpdateNtf -= OnPlayerAuctionItemUpdateNtf;
            }
        }

        /// <summary>
        /// Switches between buy and sell. Selecting the current mode does nothing. Both selections
        /// are cleared before the request, but the mode, masks and animation change only in a
        /// successful callback. After a failed request the screen stays in the old mode.
        /// </summary>
        protected void SetTaskMode(string mode)
        {
            if (m_currMode == mode)
            {
                return;
            }

            m_selectedSellItemInfo = null;
            m_selectedBuyItemAuctionId = -1;

            if (mode == UIModeBuy)
            {
                // Buy mode re-requests the list for the current type, resets the filter and
                // restarts the pipeline, with same-mode switches allowed because TargetMode is set
                // directly.
                SendAuctionItemTypeListReq((bool res) =>
                {
                    if (res == true)
                    {
                        EnablePipeLineMask(PipeLineMaskType.SwitchMode);
                        EnablePipeLineMask(PipeLineMaskType.BuyItemListChanged);

                        m_mainCtrl.SetPanelState(true);

                        m_currIntent.TargetMode = mode;
                        m_currAuctionFilter = AuctionBuyItemFilterType.Invalid;
                        PlayUIProcess(m_mainCtrl.GetMainUIProcess(UIShowBuyState, true, false));
                        StartUpdatePipeLine(m_currIntent, allowSameModeSwitch: true, needResetContext: false);
                    }
                }, m_currSelectedAuctionItemType);
            }
            else if (mode == UIModeSell)
            {
                // Sell mode fetches the listings first, then marks the sell list changed so the
                // slots and states are rebuilt.
                SendPlayerAuctionItemReq((bool res) =>
                {
                    if (res == true)
                    {
                        EnablePipeLineMask(PipeLineMaskType.SwitchMode);
                        m_currIntent.TargetMode = mode;

                        m_mainCtrl.SetPanelState(false);
                        EnablePipeLineMask(PipeLineMaskType.SellItemListChanged);
                        PlayUIProcess(m_mainCtrl.GetMainUIProcess(UIShowSellState, true, false));
                        StartUpdatePipeLine(m_currIntent, allowSameModeSwitch: true, needResetContext: false);
                    }
                });
            }
        }

        /// <summary>
        /// Refills m_auctionBuyItemList in place and returns that same instance. Without a filter,
        /// every cached entry passes, apart from zero-stock entries when they are hidden.
        /// </summary>
        protected List<ProAuctionItemBriefInfo> GetBuyItemList()
        {
            m_auctionBuyItemList.Clear();

            if (m_currAuctionFilter == AuctionBuyItemFilterType.Invalid)
            {
                foreach (var item in m_auctionBuyItemCacheList)
                {
                    if (m_isShowZeroItem || item.TotalCount > 0)
                    {
                        m_auctionBuyItemList.Add(item);
                    }
                }
            }
            else
            {

                // With a filter, an entry's rank, sub-rank and size flags are OR-ed into one value
                // and tested with HasItemFilterType. Entries whose auction config is missing are
                // dropped.
                foreach (var item in m_auctionBuyItemCacheList)
                {
                    var auctionItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(item.AuctionItemId);
                    if (auctionItemInfo != null)
                    {
                        var auctionItemCfg = Client.ClientStoreItemBaseHelper.GetItemConfigData(auctionItemInfo.ItemType, auctionItemInfo.ItemId);
                        var itemFilterType = AuctionBuyItemFilterType.None;
                        itemFilterType |= ItemFilterUIController.GetItemRankFilter(Client.ClientStoreItemBaseHelper.GetItemRankLevel(auctionItemCfg));
                        itemFilterType |= ItemFilterUIController.GetItemSubRankFilter(Client.ClientStoreItemBaseHelper.GetItemSubRankLevel(auctionItemCfg));
                        itemFilterType |= ItemFilterUIController.GetItemSizeFilter(Client.ClientStoreItemBaseHelper.GetItemSizeType(auctionItemInfo.ItemType, auctionItemCfg));

                        if (ItemFilterUIController.HasItemFilterType(m_currAuctionFilter, itemFilterType))
                        {
                            if (m_isShowZeroItem || item.TotalCount > 0)
                            {
                                m_auctionBuyItemList.Add(item);
                            }
                        }
                    }
                }
            }

            // Orders in-stock entries first, each group by ascending auction id.
            m_auctionBuyItemList.Sort(BuyItemInfoComparer);

            return m_auctionBuyItemList;
        }

        /// <summary>
        /// Refills the list from the auction logic block, sorts it, then appends null slots up to
        /// the full slot count. With 6 default slots, 3 extra slots and 4 listings, 5 nulls are
        /// added, making 9 slots.
        /// </summary>
        private List<AuctionItemDetailInfo> GetSellItemSortedList()
        {
            m_auctionSellItemList.Clear();

            m_auctionSellItemList.AddRange(PlayerCtx.GetLBAuction().GetPlayerAuctionItemList());

            m_auctionSellItemList.Sort(SellItemInfoComparer);

            for (int i = m_auctionSellItemList.Count; i < m_defaultSellItemCount + m_maxExtraSellItemCount; i++)
            {
                m_auctionSellItemList.Add(null);
            }

            return m_auctionSellItemList;
        }

        /// <summary>
        /// Builds one state per slot. Because the nulls come after the sorted listings, locked
        /// slots always sit at the end.
        /// </summary>
        private List<string> GetSellItemStateList()
        {
            m_auctionSellItemStateList.Clear();

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            // Unlocked slots are the default count plus the player's own extra count, which can be
            // less than m_maxExtraSellItemCount.
            int extraCount = playerCtx.GetLBCustomizedParameter().GetIntValue(CustomizedParameter.CustomizedParameter_ExtraAuctionSlotCount);
            int sellItemCount = m_defaultSellItemCount + extraCount;

            for (int i = 0; i < m_auctionSellItemList.Count; i++)
            {
                var item = m_auctionSellItemList[i];
                if (item != null)
                {
                    switch (item.m_auctionItemState)
                    {
                        case AuctionItemState.OnShelve:
                            m_auctionSellItemStateList.Add(SellItemStateNormal);
                            break;
                        case AuctionItemState.UnShelve:
                        case AuctionItemState.Expire:
                            m_auctionSellItemStateList.Add(SellItemStateSoleOut);
                            break;
                        default:
                            m_auctionSellItemStateList.Add(SellItemStateEmpty);
                            break;
                    }
                }
                else
                {
                    // With 6 default slots, no extra slots owned and 9 slots in total, the null
                    // slots at indexes 6 to 8 become MonthCardLock and any earlier null slot
                    // becomes Empty.
                    m_auctionSellItemStateList.Add(i < sellItemCount ? SellItemStateEmpty : SellItemStateMonthCardLock);
                }
            }

            return m_auctionSellItemStateList;
        }

        /// <summary>
        /// Sorts zero-stock entries after in-stock ones, and by ascending auction id within each
        /// group. For A with id 5 and stock 0 and B with id 9 and stock 3, the result is 1, so B
        /// comes first.
        /// </summary>
        private int BuyItemInfoComparer(ProAuctionItemBriefInfo itemA, ProAuctionItemBriefInfo itemB)
        {
            if (itemA.TotalCount == 0 && itemB.TotalCount == 0)
            {
                return itemA.AuctionItemId - itemB.AuctionItemId;
            }

            if (itemA.TotalCount == 0)
            {
                return 1;
            }

            if (itemB.TotalCount == 0)
            {
                return -1;
            }

            return itemA.AuctionItemId - itemB.AuctionItemId;
        }

        /// <summary>
        /// Moves expired or unshelved listings toward the end. Two on-shelf listings are ordered by
        /// expiry time, latest first, because the arguments to DateTime.Compare are swapped.
        /// </summary>
        private int SellItemInfoComparer(AuctionItemDetailInfo itemA, AuctionItemDetailInfo itemB)
        {
            if (itemA.m_auctionItemState == AuctionItemState.Expire
                || itemA.m_auctionItemState == AuctionItemState.UnShelve)
            {
                return 1;
            }

            if (itemB.m_auctionItemState == AuctionItemState.Expire
                || itemB.m_auctionItemState == AuctionItemState.UnShelve)
            {
                return -1;
            }

            return DateTime.Compare(itemB.m_expireTime, itemA.m_expireTime);
        }

        /// <summary>
        /// Seeds every category except Invalid and Max with an empty list in both maps. Each type
        /// shown in the auction is then added to the blueprint or finished-product map by its
        /// IsBlueprintType flag, and empty categories are removed.
        /// </summary>
        private void CollectNpcItemCategroy2TypeDic()
        {
            m_bluePrintCatagory2TypeDic = new Dictionary<NpcShopItemCategory, List<int>>(new CommonEnumComparerUtil.NpcShopItemCategoryComparer());
            m_finishedProductCatagory2TypeDic = new Dictionary<NpcShopItemCategory, List<int>>(new CommonEnumComparerUtil.NpcShopItemCategoryComparer());

            var itemCategoryValues = System.Enum.GetValues(typeof(NpcShopItemCategory));
            foreach (var e in itemCategoryValues)
            {
                NpcShopItemCategory itemCategory = (NpcShopItemCategory)e;
                if (itemCategory == NpcShopItemCategory.NpcShopItemCategory_Invalid
                    || itemCategory == NpcShopItemCategory.NpcShopItemCategory_Max)
                {
                    continue;
                }

                m_bluePrintCatagory2TypeDic.Add(itemCategory, new List<int>());
                m_finishedProductCatagory2TypeDic.Add(itemCategory, new List<int>());
            }

            var npcShopTypeInfo = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataNpcShopItemTypeInfo();
            foreach (var typeInfo in npcShopTypeInfo)
            {
                if (typeInfo.Value.IsShowInAuction == false)
                {
                    continue;
                }

                if (typeInfo.Value.IsBlueprintType)
                {
                    NpcShopItemCategory type = typeInfo.Value.Category;
                    List<int> list;
                    if (m_bluePrintCatagory2TypeDic.TryGetValue(type, out list) == false)
                    {
                        m_bluePrintCatagory2TypeDic[type] = new List<int> { typeInfo.Key };
                    }
                    else
                    {
                        list.Add(typeInfo.Key);
                    }
                }
                else
                {
                    NpcShopItemCategory type = typeInfo.Value.Category;
                    List<int> list;
                    if (m_finishedProductCatagory2TypeDic.TryGetValue(type, out list) == false)
                    {
                        m_finishedProductCatagory2TypeDic[type] = new List<int> { typeInfo.Key };
                    }
                    else
                    {
                        list.Add(typeInfo.Key);
                    }
                }
            }

            // After this, a category key exists in a map only when it holds at least one type,
            // which OnItemCategoryButtonClick relies on for the blueprint map.
            RemoveEmptyListFromCatagory2TypeDic(m_bluePrintCatagory2TypeDic);
            RemoveEmptyListFromCatagory2TypeDic(m_finishedProductCatagory2TypeDic);
        }

        /// <summary>
        /// Keys are gathered first and removed afterwards, because removing entries from a
        /// Dictionary while enumerating it throws.
        /// </summary>
        private void RemoveEmptyListFromCatagory2TypeDic(Dictionary<NpcShopItemCategory, List<int>> catagory2TypeDic)
        {
            List<NpcShopItemCategory> emptyCategoryList = new List<NpcShopItemCategory>();
            foreach (var kvp in catagory2TypeDic)
            {
                if (kvp.Value.Count == 0)
                {
                    emptyCategoryList.Add(kvp.Key);
                }
            }

            foreach (var category in emptyCategoryList)
            {
                catagory2TypeDic.Remove(category);
            }
        }

        /// <summary>
        /// Requests the auction list for one item type. On success the whole cache list is replaced
        /// by the reply. A server error shows its tip and reports false. A network error or missing
        /// reply reports false without a tip.
        /// </summary>
        private void SendAuctionItemTypeListReq(Action<bool> onNetTaskEnd, NpcShopItemType npcShopType)
        {
            AuctionItemTypeListReqNetTask task = new AuctionItemTypeListReqNetTask(npcShopType);
            task.EventOnStop += (Task t) =>
            {
                AuctionItemTypeListReqNetTask returnTask = t as AuctionItemTypeListReqNetTask;
                if (returnTask.IsNetworkError || returnTask == null || returnTask.Ack == null)
                {
                    onNetTaskEnd?.Invoke(false);
                    return;
                }

                if (returnTask.Ack.Result != (int)ProErrorCodes.ErrSuccess)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.Ack.Result);
                    onNetTaskEnd?.Invoke(false);
                }
                else
                {
                    m_auctionBuyItemCacheList = returnTask.Ack.ItemList;
                    onNetTaskEnd?.Invoke(true);
                }
            };
            task.Start();
        }

        /// <summary>
        /// Reports success at once, without a request, when the logic block's first-fetch flag is
        /// false. The listings are read from the logic block in either case, and this method stores
        /// nothing itself.
        /// </summary>
        private void SendPlayerAuctionItemReq(Action<bool> onEnd)
        {
            if (((LogicBlockAuctionClient)PlayerCtx.GetLBAuction()).IsFristGetPlayerAuctionItemList == false)
            {
                onEnd?.Invoke(true);
                return;
            }

            PlayerAuctionItemReqNetTask task = new PlayerAuctionItemReqNetTask();
            task.EventOnStop += (Task t) =>
            {
                if (((PlayerAuctionItemReqNetTask)t).IsNetworkError)
                {
                    onEnd?.Invoke(false);
                    return;
                }

                int result = ((PlayerAuctionItemReqNetTask)t).Result;
                if (result != (int)ProErrorCodes.ErrSuccess)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(result);
                    onEnd?.Invoke(false);
                }
                else
                {
                    onEnd?.Invoke(true);
                }
            };
            task.Start();
        }

        /// <summary>
        /// Sums the counts of all orders on offer. Orders of 3, 5 and 2 give 10.
        /// </summary>
        private int GetMaxBuyCount(List<ProAuctionOrderBriefInfo> orderBriefInfoList)
        {
            int m_count = 0;
            foreach (var item in orderBriefInfoList)
            {
                m_count += item.Count;
            }

            return m_count;
        }

        /// <summary>
        /// Multiplier for a long press. Ticks 1 to 20 give 1, ticks 21 to 40 give 10, ticks 41 to
        /// 60 give 100, and later ticks give 1000.
        /// </summary>
        private int GetChangeCountByLongPressingEventInvokeCount(int count)
        {
            if (count > 60)
            {
                return 1000;
            }
            else if (count > 40)
            {
                return 100;
            }
            else if (count > 20)
            {
                return 10;
            }

            return 1;
        }

        /// <summary>
        /// Pauses first and writes the current type back into the intent, so the detail task's
        /// return resumes this screen on the same type. The detail view is given a store item built
        /// from the auction config.
        /// </summary>
        private void StartItemDetailUITask(int auctionItemId)
        {
            Pause();
            (CurrentIntent as UIIntentCustom).SetParam(ParamsKeySelectedNpcShopItemType, m_currSelectedAuctionItemType);

            var config = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(auctionItemId);
            if (config != null)
            {
                var item = new FakeLBStoreItem(config.ItemType, config.ItemId, false, false);
                ItemDetailInfoUITask.ShowItemDetailUIUseRetuenableIntent(item, CurrentIntent, m_backgroundManager, true);
            }
        }

        /// <summary>
        /// Sends a chat link for the listing's item. Nothing happens when the auction config is
        /// missing.
        /// </summary>
        private void StartShareUITask(int auctionItemId)
        {
            var config = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(auctionItemId);
            if (config != null)
            {
                ChatLinkSendUITask.SendItemChatLink(config.ItemType, config.ItemId);
            }
        }

        /// <summary>
        /// Opens the simple info popup for an auction entry. When the held popup already shows the
        /// same item, the handle is dropped and nothing new opens.
        /// </summary>
        private void ShowItemSimpleInfo(int auctionItemId, Vector3 pos, ItemSimpleInfoUITask.PositionType posType = ItemSimpleInfoUITask.PositionType.UseInput)
        {
            var config = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(auctionItemId);
            if (config != null)
            {
                if (m_itemSimpleInfoUITask != null
                    && m_itemSimpleInfoUITask.IsTheSameItem(config.ItemType, config.ItemId) == true)
                {
                    m_itemSimpleInfoUITask = null;
                    return;
                }

                var item = new FakeLBStoreItem(config.ItemType, config.ItemId, false, false);
                (CurrentIntent as UIIntentCustom).SetParam(ParamsKeySelectedNpcShopItemType, m_currSelectedAuctionItemType);
                // The show type is "OnlyDetail" when the item has detail info and "NoButton"
                // otherwise. The current type is written into the intent first, in case the popup
                // leads to another task.
                m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(item, CurrentIntent, posType: posType,
                    showType: Client.ClientStoreItemBaseHelper.IsItemHasDetailInfo(item) ? "OnlyDetail" : "NoButton", pos: pos,
                    backgroundManager: m_backgroundManager, allowReEnterAnotherSimpleInfoTask: true);

                // Existing handlers on the popup are cleared before this task subscribes, so only
                // this screen reacts when it leaves for another task.
                if (m_itemSimpleInfoUITask != null)
                {
                    m_itemSimpleInfoUITask.UnregisterAllEvent();
                    m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
                }
            }
        }

        /// <summary>
        /// Called when the popup opens another task. It drops the popup and the buy selection,
        /// keeps the blur, and pauses so the new task takes over.
        /// </summary>
        protected void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            m_itemSimpleInfoUITask = null;
            m_selectedBuyItemAuctionId = -1;

            m_cancelBlurWhenPause = false;
            Pause();
        }

        public UIProcess GetTipWindowUIPrecess(string state, bool isImmediate, bool allowToRefreshSameState)
        {
            return m_sellItemInfoPanelUICtrl.GetTipWindowUIPrecess(state, isImmediate, allowToRefreshSameState);
        }

        private UIProcess GetSellItemInfoPanelUIProcess(bool isShow, bool isImmediate, bool allowToRefreshSameState)
        {
            return m_sellItemInfoPanelUICtrl.GetSellItemInfoPanelUIProcess(isShow, isImmediate, allowToRefreshSameState);
        }

        /// <summary>
        /// Clamps a requested quantity into m_buyItemCount and returns true only when it was
        /// already in range. Below 1 it becomes 1 with no tip. Above the maximum it becomes the
        /// maximum, with a tip unless showTip is false. With a maximum of 10, a request of 15 gives
        /// 10.
        /// </summary>
        private bool CheckBuyCount(int itemBuyCount, bool showTip = true)
        {
            if (itemBuyCount < 1)
            {
                m_buyItemCount = 1;
                return false;
            }
            else if (itemBuyCount > m_maxBuyItemCount)
            {
                m_buyItemCount = Math.Min(itemBuyCount, m_maxBuyItemCount);

                if (showTip)
                {
                    ShowMaxCountTip();
                }
                return false;
            }
            else
            {
                m_buyItemCount = itemBuyCount;
                return true;
            }
        }

        /// <summary>
        /// Shows the tip text that matches m_maxCountState.
        /// </summary>
        private void ShowMaxCountTip()
        {
            switch (m_maxCountState)
            {
                case MaxCountState.CanBuyItemCount:
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AuctionBuyCountOverThanMaxBuyCount));
                    break;
                case MaxCountState.ShowItemCount:
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AuctionBuyCountOverThanCanBuyCount));
                    break;
                case MaxCountState.TotalItemCount:
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AuctionBuyCountOverThanBuyTotalItemCount));
                    break;
            }
        }

        /// <summary>
        /// Scans the logic block's own list, not the padded list, so it works in either mode.
        /// </summary>
        private bool ExistUnShelveItemInSellList()
        {
            var allSellItemList = PlayerCtx.GetLBAuction().GetPlayerAuctionItemList();
            foreach (var item in allSellItemList)
            {
                if (item.m_auctionItemState == AuctionItemState.Expire
                    || item.m_auctionItemState == AuctionItemState.UnShelve)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Chooses the purchase limit. With a cap of 99, 40 offered and 40 in stock, the limit is
        /// 40 with TotalItemCount. With 40 offered and 55 in stock, it is 40 with ShowItemCount.
        /// With 120 offered, it is 99 with CanBuyItemCount.
        /// </summary>
        private void SetMaxBuyItemCount(int totalItemCount, int showItemCount)
        {
            if (showItemCount < m_maxCountInConfig)
            {
                m_maxBuyItemCount = showItemCount;
                m_maxCountState = showItemCount == totalItemCount ? MaxCountState.TotalItemCount : MaxCountState.ShowItemCount;
            }
            else
            {
                m_maxBuyItemCount = m_maxCountInConfig;
                m_maxCountState = MaxCountState.CanBuyItemCount;
            }
        }

        /// <summary>
        /// Plays the close animation, then pauses and returns to the intent stored when the screen
        /// was opened. This needs the current intent to be a UIIntentReturnable, which every static
        /// entry point creates.
        /// </summary>
        protected void OnCloseButtonClick(UIControllerBase ctrl)
        {
            CommonUIStateEffectProcess closeProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Serial);
            closeProcess.AddChild(m_mainCtrl.GetMainUIProcess(UICloseState, false, true));

            PlayUIProcess(closeProcess, true, onEnd: (UIProcess p, bool r) =>
            {
                Pause();

                UIManager.Instance.ReturnUITask((m_currIntent as UIIntentReturnable).PrevTaskIntent);
            });
        }

        protected void OnBuyButtonClick(UIControllerBase ctrl)
        {
            SetTaskMode(UIModeBuy);
        }

        protected void OnSellButtonClick(UIControllerBase ctrl)
        {
            SetTaskMode(UIModeSell);
        }

        /// <summary>
        /// Flips zero-stock visibility, shows a tip for the new state, and rebuilds the buy list
        /// from the cache without a request.
        /// </summary>
        protected void OnShowZeroItemButtonClick(UIControllerBase ctrl)
        {
            m_isShowZeroItem = !m_isShowZeroItem;

            m_mainCtrl.ShowZeroItem(m_isShowZeroItem);

            TipWindowUITask.ShowTipWindowWithStringTableId(m_isShowZeroItem == true ? StringTableId.StringTableId_AuctionShowZeroItem : StringTableId.StringTableId_AuctionHideZeroItem);

            EnablePipeLineMask(PipeLineMaskType.BuyItemListChanged);
            StartUpdatePipeLine(m_currIntent, allowSameModeSwitch: true, needResetContext: false);
        }

        /// <summary>
        /// Rejects refreshes within the interval with a tip. Only a successful reply advances the
        /// timer and rebuilds the list, so a failed request can be retried at once.
        /// </summary>
        protected void OnRefreshButtonClick(UIControllerBase ctrl)
        {
            if (m_nextFreshTime > DateTime.Now)
            {
                TipWindowUITask.ShowTipWindowWithStringTableId(EllaLio.ConfigData.StringTableId.StringTableId_RefreshTooFrequently);
                return;
            }

            SendAuctionItemTypeListReq((bool res) =>
            {
                if (res == true)
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_AuctionBuyItemListRefreshed);
                    m_nextFreshTime = DateTime.Now.AddSeconds(m_freshIntervalTime);

                    EnablePipeLineMask(PipeLineMaskType.BuyItemListChanged);
                    StartUpdatePipeLine(m_currIntent, allowSameModeSwitch: true, needResetContext: false);
                }
            }, m_currSelectedAuctionItemType);
        }

        /// <summary>
        /// When the currency helper reports it opened another screen, the type is saved into the
        /// intent, the buy selection is dropped, and the task pauses with the blur kept on.
        /// </summary>
        protected void OnBindMoneyGetButtonClick(UIControllerBase ctrl)
        {
            CommonUITaskHelper.ToAddCurrency(CurrencyType.CurrencyType_BindMoney, CurrentIntent, delegate (bool ret)
            {
                if (ret == true)
                {
                    (CurrentIntent as UIIntentCustom).SetParam(ParamsKeySelectedNpcShopItemType, m_currSelectedAuctionItemType);
                    m_selectedBuyItemAuctionId = -1;

                    m_cancelBlurWhenPause = false;
                    Pause();
                }
            });
        }

        /// <summary>
        /// Same as the bind money handler, for trade money.
        /// </summary>
        protected void OnTradeMoneyGetButtonClick(UIControllerBase ctrl)
        {
            CommonUITaskHelper.ToAddCurrency(CurrencyType.CurrencyType_TradeMoney, CurrentIntent, delegate (bool ret)
            {
                if (ret == true)
                {
                    (CurrentIntent as UIIntentCustom).SetParam(ParamsKeySelectedNpcShopItemType, m_currSelectedAuctionItemType);
                    m_selectedBuyItemAuctionId = -1;

                    m_cancelBlurWhenPause = false;
                    Pause();
                }
            });
        }

        /// <summary>
        /// Opens the filter panel with its buttons set to the current filter.
        /// </summary>
        protected void OnSortButtonClick(UIControllerBase ctrl)
        {
            m_mainCtrl.SetSortButtonState(true);
            PlayUIProcess(m_mainCtrl.GetFilterPanelUIProcess(true, false, toFillLastState: true));
            m_mainCtrl.SetAllFilterButtonState(m_currAuctionFilter);
        }

        protected void OnSearchButtonClick(UIControllerBase ctrl)
        {
        }

        /// <summary>
        /// Stores the new filter and rebuilds the list from the cache with no network request.
        /// </summary>
        protected void OnFilterChange(AuctionBuyItemFilterType auctionBuyItemFilter)
        {
            m_currAuctionFilter = auctionBuyItemFilter;
            EnablePipeLineMask(PipeLineMaskType.BuyItemListChanged);
            StartUpdatePipeLine(allowSameModeSwitch: true, needResetContext: false);
        }

        /// <summary>
        /// Closes the filter panel and clears the sort button's active state.
        /// </summary>
        protected void OnFilterBackGroundButtonClick()
        {
            m_mainCtrl.SetSortButtonState(false);
            PlayUIProcess(m_mainCtrl.GetFilterPanelUIProcess(false, false, toFillLastState: true));
        }

        /// <summary>
        /// Ignores the current type. The list for the new type is requested first, and only a
        /// successful reply switches the type and clears the filter, so after a failure the old
        /// list and type stay.
        /// </summary>
        protected void OnItemTypeToggleSelected(int npcShopType)
        {
            if (npcShopType == (int)m_currSelectedAuctionItemType)
            {
                return;
            }

            SendAuctionItemTypeListReq((bool res) =>
            {
                if (res == true)
                {
                    EnablePipeLineMask(PipeLineMaskType.BuyItemListChanged);
                    m_currSelectedAuctionItemType = (NpcShopItemType)npcShopType;
                    m_currAuctionFilter = AuctionBuyItemFilterType.Invalid;
                    StartUpdatePipeLine(allowSameModeSwitch: true, needResetContext: false);
                }
            }, (NpcShopItemType)npcShopType);
        }

        /// <summary>
        /// Tells the buy panel whether the category has blueprint types, since only categories with
        /// at least one type remain as keys.
        /// </summary>
        protected void OnItemCategoryButtonClick(NpcShopItemCategory itemCategory)
        {
            m_buyPanelUICtrl.SwitchCateGoryToggleState(itemCategory, m_bluePrintCatagory2TypeDic.ContainsKey(itemCategory));
        }

        protected void OnFinishedProductButtonClick()
        {
            m_buyPanelUICtrl.SwitchBluePrintOrFinishedProductToggleState(false);
        }

        protected void OnBluePrintButtonClick()
        {
            m_buyPanelUICtrl.SwitchBluePrintOrFinishedProductToggleState(true);
        }

        /// <summary>
        /// The index refers to the filtered list, which matches the panel's rows.
        /// </summary>
        protected void OnBuyItemClick(int index)
        {
            UpdateBuyItemInfo(m_auctionBuyItemList[index], index);
        }

        /// <summary>
        /// Opens the purchase panel for an entry after fetching its live orders. A null entry or
        /// one with zero stock only shows the not-on-sale tip.
        /// </summary>
        private void UpdateBuyItemInfo(ProAuctionItemBriefInfo auctionItemInfo, int index)
        {
            if (auctionItemInfo == null || auctionItemInfo.TotalCount == 0)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CurrItemNotSaleInAuction));
                return;
            }

            // The selection is recorded before the request, so UpdateView_Buy can reopen it after
            // a resume even if the reply has not arrived.
            m_selectedBuyItemAuctionId = auctionItemInfo.AuctionItemId;

            AuctionItemInfoGetNetworkTask task = new AuctionItemInfoGetNetworkTask(m_selectedBuyItemAuctionId);
            task.EventOnStop += (Task t) =>
            {
                AuctionItemInfoGetNetworkTask returnTask = t as AuctionItemInfoGetNetworkTask;
                if (returnTask == null)
                {
                    return;
                }

                if (returnTask.IsNetworkError)
                {
                    return;
                }

                // A server error clears the selection to 0 and shows the error. A network error
                // returns silently and keeps the selection.
                if (returnTask.Result != (int)ProErrorCodes.ErrSuccess)
                {
                    m_selectedBuyItemAuctionId = 0;
                    TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.Result);
                }
                else if (returnTask.ackInfo.TotalItemCount == 0)
                {
                    SendAuctionItemTypeListReq((bool res) =>
                    {
                        m_selectedBuyItemAuctionId = 0;

                        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CurrItemNotSaleInAuction));

                        EnablePipeLineMask(PipeLineMaskType.BuyItemListChanged);
                        StartUpdatePipeLine(allowSameModeSwitch: true, needResetContext: false);
                    }, m_currSelectedAuctionItemType);
                }
                else
                {
                    var itemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(m_selectedBuyItemAuctionId);
                    // A ship the player lacks the licence for needs confirmation. The message is
                    // filled with the sub-rank colour, rank text, ship name and licence name.
                    // Confirming opens the panel, and cancelling clears the selection.
                    if (itemInfo != null && itemInfo.ItemType == StoreItemType.StoreItemType_Ship)
                    {
                        var shipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(itemInfo.ItemId);
                        bool needPoMsgBox = CommonUIUtil.CheckShipDrivingLicenseRequest(shipInfo, out int drivingLicenseId) == false;
                        if (needPoMsgBox)
                        {
                            var tipStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ConfirmBuyShipWithoutDrivingLicense);
                            var subRankColorStr = Client.ClientStoreItemBaseHelper.GetItemSubRankLevelColorStr(shipInfo.SubRank);
                            var rankStr = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(Client.ClientStoreItemBaseHelper.GetItemRankLevelStrFKey(shipInfo.Rank));
                            var drivingLicenseName = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(ConfigDataHelper.ConfigDataLoader.GetConfigDataDrivingLicenseInfo(drivingLicenseId).NameStrKey);
                            var shipName = EllaLio.ZendaNex.Runtime.GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(Client.ClientStoreItemBaseHelper.GetItemNameStringKey(itemInfo.ItemType, itemInfo.ItemId));

                            MsgBoxUITask.ShowMsgBox(string.Format(tipStr, subRankColorStr, rankStr, shipName, drivingLicenseName),
                                () =>
                                {
                                    ShowBuyPanel(itemInfo, returnTask, index);
                                },
                                () =>
                                {
                                    m_selectedBuyItemAuctionId = -1;
                                });
                        }
                        else
                        {
                            ShowBuyPanel(itemInfo, returnTask, index);
                        }
                    }
                    else
                    {
                        ShowBuyPanel(itemInfo, returnTask, index);
                    }
                }
            };
            task.Start();
        }

        /// <summary>
        /// Sets the step from config, the limit from the live orders, and the start quantity to the
        /// smaller of the two. With a DefaultBuyCount of 5 and orders summing to 3, the panel opens
        /// at 3.
        /// </summary>
        private void ShowBuyPanel(ConfigDataAuctionItemInfo itemInfo, AuctionItemInfoGetNetworkTask returnTask, int index)
        {
            m_incrementCount = itemInfo.DefaultBuyCount;

            var orderInfoList = returnTask.ackInfo.OrderListInfo;
            SetMaxBuyItemCount(returnTask.ackInfo.TotalItemCount, GetMaxBuyCount(orderInfoList));
            m_buyItemCount = Math.Min(m_incrementCount, m_maxBuyItemCount);
            m_buyItemInfoPanelUICtrl.UpdateBuyItem(m_selectedBuyItemAuctionId, m_buyItemCount, returnTask.ackInfo.TotalItemCount,
                PlayerCtx.GetLBCharacter().GetTradeMoney(), index, orderInfoList, m_dynamicResCacheDict);

            PlayUIProcess(m_buyItemInfoPanelUICtrl.GetBuyItemInfoPanelUIProcess(true, false, true));
        }

        /// <summary>
        /// Selects the entry and toggles its popup. Even indexes pass true to GetItemSimpleInfoPos
        /// to choose where the popup appears.
        /// </summary>
        protected void OnBuyItemIconClick(int index)
        {
            ProAuctionItemBriefInfo itemBriefInfo = m_auctionBuyItemList[index];
            m_selectedBuyItemAuctionId = itemBriefInfo.AuctionItemId;
            ShowItemSimpleInfo(m_selectedBuyItemAuctionId, m_buyPanelUICtrl.GetItemSimpleInfoPos(index % 2 == 0), posType: ItemSimpleInfoUITask.PositionType.UseInput);
        }

        protected void OnBuyItemInfoPanelItemIconClick()
        {
            ShowItemSimpleInfo(m_selectedBuyItemAuctionId, m_buyItemInfoPanelUICtrl.GetItemSimpleInfoPos(), posType: ItemSimpleInfoUITask.PositionType.UseInput);
        }

        protected void OnBuyItemInfoPanelBackGroundButtonClick(UIControllerBase ctrl)
        {
            m_selectedBuyItemAuctionId = -1;

            PlayUIProcess(m_buyItemInfoPanelUICtrl.GetBuyItemInfoPanelUIProcess(false));
        }

        /// <summary>
        /// Clears the selection so the next view update does not reopen the panel, then hides the
        /// panel.
        /// </summary>
        protected void OnBuyItemInfoPanelCancelButtonClick(UIControllerBase ctrl)
        {
            m_selectedBuyItemAuctionId = -1;

            PlayUIProcess(m_buyItemInfoPanelUICtrl.GetBuyItemInfoPanelUIProcess(false));
        }

        /// <summary>
        /// Checks the panel's cost against trade money before sending. The buy request carries the
        /// chosen quantity and the cost converted to long.
        /// </summary>
        protected void OnBuyItemInfoPanelConfirmButtonClick(UIControllerBase ctrl)
        {
            ulong itemCost = m_buyItemInfoPanelUICtrl.GetItemBuyCost();

            ulong tradeMoneyCount = PlayerCtx.GetLBCharacter().GetTradeMoney();
            if (itemCost > tradeMoneyCount)
            {
                m_selectedBuyItemAuctionId = -1;
                TipWindowUITask.ShowTipWindowWithErrorCode((int)ProErrorCodes.ErrTradeMoneyNotEnough);
                return;
            }

            AuctionItemBuyReqNetTask task = new AuctionItemBuyReqNetTask(m_selectedBuyItemAuctionId, m_buyItemCount, (long)itemCost);
            task.EventOnStop += (Task t) =>
            {
                AuctionItemBuyReqNetTask returnTask = t as AuctionItemBuyReqNetTask;
                if (returnTask == null || returnTask.Ack == null)
                {
                    return;
                }

                if (returnTask.IsNetworkError)
                {
                    return;
                }

                // On a server error the reply may carry fresh orders. With none left the panel
                // closes. Otherwise the limit is recomputed and the quantity clamped to it, so 8
                // chosen with only 5 now offered becomes 5.
                if (returnTask.Ack.Result != (int)ProErrorCodes.ErrSuccess)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(returnTask.Ack.Result);

                    var orderInfoList = returnTask.Ack.OrderListInfo;
                    if (orderInfoList == null || orderInfoList.Count == 0)
                    {
                        m_selectedBuyItemAuctionId = -1;
                        PlayUIProcess(m_buyItemInfoPanelUICtrl.GetBuyItemInfoPanelUIProcess(false));
                    }
                    else
                    {
                        SetMaxBuyItemCount(returnTask.Ack.TotalItemCount, GetMaxBuyCount(orderInfoList));
                        m_buyItemCount = Math.Min(m_maxBuyItemCount, m_buyItemCount);
                        m_buyItemInfoPanelUICtrl.UpdateProductInformation(orderInfoList, m_buyItemCount, returnTask.Ack.TotalItemCount,
                            tradeMoneyCount);
                    }
                }
                else
                {
                    // The success tip uses the item name, or an empty key when the config is
                    // missing, and m_buyItemCount before anything is reset.
                    var itemCfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(m_selectedBuyItemAuctionId);
                    string name = itemCfg == null ? string.Empty : Client.ClientStoreItemBaseHelper.GetItemNameStringKey(itemCfg.ItemType, itemCfg.ItemId);
                    TipWindowUITask.ShowTipWindow(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AuctionBuyItemSuccess),
                        ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(name), m_buyItemCount));
                    m_selectedBuyItemAuctionId = -1;

                    // The list request and the panel close run in parallel. The executor reports
                    // success whatever the request result, so the list is always rebuilt from
                    // whatever cache is held.
                    var buyAckProcess = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, (Action<bool> onEnd) =>
                    {
                        SendAuctionItemTypeListReq((bool res) =>
                        {
                            onEnd(true);
                        }, m_currSelectedAuctionItemType);
                    });

                    buyAckProcess.AddChild(m_buyItemInfoPanelUICtrl.GetBuyItemInfoPanelUIProcess(false));
                    PlayUIProcess(buyAckProcess, onEnd: (UIProcess p, bool r) =>
                    {
                        EnablePipeLineMask(PipeLineMaskType.BuyItemListChanged);
                        StartUpdatePipeLine(allowSameModeSwitch: true, needResetContext: false);
                    });
                }
            };
            task.Start();
        }

        /// <summary>
        /// Clamps typed input, with a tip when it is over the limit, and shows the clamped value.
        /// </summary>
        protected void OnBuyItemInfoPanelBuyCountInPutFieldEditEnd(int buyCount)
        {
            CheckBuyCount(buyCount);
            m_buyItemInfoPanelUICtrl.UpdateBuyItemCount(m_buyItemCount, false, PlayerCtx.GetLBCharacter().GetTradeMoney());
        }

        /// <summary>
        /// At the limit it only shows the tip. Otherwise it adds one step and clamps silently, so
        /// with a limit of 12, a count of 10 and a step of 5, the result is 12.
        /// </summary>
        protected void OnBuyItemAddButtonClick(UIControllerBase ctrl)
        {
            if (m_buyItemCount == m_maxBuyItemCount)
            {
                ShowMaxCountTip();
                return;
            }

            CheckBuyCount(m_buyItemCount + m_incrementCount, showTip: false);
            m_buyItemInfoPanelUICtrl.UpdateBuyItemCount(m_buyItemCount, false, PlayerCtx.GetLBCharacter().GetTradeMoney());
        }

        /// <summary>
        /// Starts acceleration from the slowest rate.
        /// </summary>
        protected void OnBuyItemAddButtonLongPressStart(UIControllerBase ctrl)
        {
            m_longPressingEventInvokeCount = 0;
        }

        /// <summary>
        /// Adds the step times the tick multiplier, capped at the limit. With a step of 1, tick 25
        /// adds 10 per tick. Passing true to UpdateBuyItemCount marks the update as happening
        /// during a press.
        /// </summary>
        protected void OnBuyItemAddButtonLongPressing(UIControllerBase ctrl)
        {
            if (m_buyItemCount >= m_maxBuyItemCount)
            {
                return;
            }

            m_longPressingEventInvokeCount++;
            int s = GetChangeCountByLongPressingEventInvokeCount(m_longPressingEventInvokeCount);
            m_buyItemCount = Math.Min(m_maxBuyItemCount, m_buyItemCount + s * m_incrementCount);
            m_buyItemInfoPanelUICtrl.UpdateBuyItemCount(m_buyItemCount, true, PlayerCtx.GetLBCharacter().GetTradeMoney());
        }

        /// <summary>
        /// Redraws the final quantity with the in-press flag off once the press ends.
        /// </summary>
        protected void OnBuyItemAddButtonLongPressed(UIControllerBase ctrl)
        {
            m_buyItemInfoPanelUICtrl.UpdateBuyItemCount(m_buyItemCount, false, PlayerCtx.GetLBCharacter().GetTradeMoney());
        }

        /// <summary>
        /// Does nothing at 1. Otherwise it subtracts one step, and CheckBuyCount raises any result
        /// below 1 to 1, so a count of 3 with a step of 5 becomes 1.
        /// </summary>
        protected void OnBuyItemSubtractButtonClick(UIControllerBase ctrl)
        {
            if (m_buyItemCount == 1)
            {
                return;
            }

            CheckBuyCount(m_buyItemCount - m_incrementCount);
            m_buyItemInfoPanelUICtrl.UpdateBuyItemCount(m_buyItemCount, false, PlayerCtx.GetLBCharacter().GetTradeMoney());
        }

        /// <summary>
        /// Starts acceleration from the slowest rate.
        /// </summary>
        protected void OnBuyItemSubtractButtonLongPressStart(UIControllerBase ctrl)
        {
            m_longPressingEventInvokeCount = 0;
        }

        /// <summary>
        /// Subtracts the step times the tick multiplier, never going below 1, and updates with the
        /// in-press flag on.
        /// </summary>
        protected void OnBuyItemSubtractButtonLongPressing(UIControllerBase ctrl)
        {
            if (m_buyItemCount <= 1)
            {
                return;
            }

            m_longPressingEventInvokeCount++;
            int s = GetChangeCountByLongPressingEventInvokeCount(m_longPressingEventInvokeCount);
            m_buyItemCount = Math.Max(1, m_buyItemCount - s * m_incrementCount);
            m_buyItemInfoPanelUICtrl.UpdateBuyItemCount(m_buyItemCount, true, PlayerCtx.GetLBCharacter().GetTradeMoney());
        }

        /// <summary>
        /// Redraws the final quantity with the in-press flag off once the press ends.
        /// </summary>
        protected void OnBuyItemSubtractButtonLongPressed(UIControllerBase ctrl)
        {
            m_buyItemInfoPanelUICtrl.UpdateBuyItemCount(m_buyItemCount, false, PlayerCtx.GetLBCharacter().GetTradeMoney());
        }

        /// <summary>
        /// Handles a click on a sell slot. While the info panel is closing,
        /// m_lastSelectedSellItemInfo holds the listing that was shown and the background click is
        /// forwarded here.
        /// </summary>
        protected void OnSellItemClick(int index)
        {
            var itemInfo = m_auctionSellItemList[index];

            // A forwarded click on the listing that was just shown is ignored, so clicking it
            // again closes the panel instead of reopening it.
            if (itemInfo != null && m_lastSelectedSellItemInfo != null && itemInfo.m_auctionItemInsId == m_lastSelectedSellItemInfo.m_auctionItemInsId)
            {
                return;
            }

            m_selectedSellItemInfo = itemInfo;
            if (m_selectedSellItemInfo == null)
            {
                // A forwarded click on an empty slot during closing is ignored, so it does not
                // also open the store.
                if (m_lastSelectedSellItemInfo != null)
                {
                    return;
                }

                // A locked slot offers the monthly card screen. This task pauses only when that
                // screen was actually started.
                if (SellItemStateMonthCardLock == m_auctionSellItemStateList[index])
                {
                    MsgBoxUITask.ShowMsgBox(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MonthCardUnlockTipForAuction), true,
                        () =>
                        {
                            BlackMarketManagerUITask.StartBlackMarketManagerUITaskWithPrepare(CurrentIntent, "MonthCard", (bool ret) =>
                            {
                                if (ret)
                                {
                                    Pause();
                                }
                            });
                        });
                    return;
                }

                // An unlocked empty slot opens the store to list a new item. The type is saved
                // into the intent before leaving.
                m_sellPanelUICtrl.SetSellItemSelected(-1);
                m_selectedSellItemInfo = null;

                Pause();
                (m_currIntent as UIIntentCustom).SetParam(ParamsKeySelectedNpcShopItemType, m_currSelectedAuctionItemType);
                var intent = m_currIntent;
                var backgroundManager = m_backgroundManager;
                AuctionStoreUITask.StartTransactionStoreUITask(intent, null, backgroundManager: backgroundManager);
            }
            else
            {
                Vector3 pos = m_sellPanelUICtrl.GetItemIconPos(index);
                Vector2 iconSize = m_sellPanelUICtrl.GetItemIconSize(index);
                Vector2 infoPanelSize = m_sellItemInfoPanelUICtrl.GetSellInfoPanelSize();

                // Places the info panel next to the icon by column. Slots with index % 3 equal to
                // 0 or 1 open to the right of the icon, and 2 opens to the left, moving by half
                // the icon width plus half the panel width.
                switch (index % 3)
                {
                    case 0:
                        m_sellItemInfoPanelUICtrl.SetPosition(new Vector3(pos.x + iconSize.x / 2 + infoPanelSize.x / 2, 0, 0),
                            AuctionSellItemInfoPanelUIController.PanelPosType.Left);
                        break;
                    case 1:
                        m_sellItemInfoPanelUICtrl.SetPosition(new Vector3(pos.x + iconSize.x / 2 + infoPanelSize.x / 2, 0, 0),
                            AuctionSellItemInfoPanelUIController.PanelPosType.Middle);
                        break;
                    case 2:
                        m_sellItemInfoPanelUICtrl.SetPosition(new Vector3(pos.x - iconSize.x / 2 - infoPanelSize.x / 2, 0, 0),
                            AuctionSellItemInfoPanelUIController.PanelPosType.Right);
                        break;
                }

                // No mask is set, but a non-null selection makes IsNeedLoadDynamicRes true, so
                // blueprint cost icons load and UpdateView_Sell shows the panel.
                StartUpdatePipeLine(needResetContext: false);
            }
        }

        /// <summary>
        /// Both use the listing currently shown in the info panel.
        /// </summary>
        protected void OnSellItemDetailButtonClick()
        {
            StartItemDetailUITask(m_selectedSellItemInfo.m_auctionItemId);
        }

        protected void OnSellItemShareButtonClick()
        {
            StartShareUITask(m_selectedSellItemInfo.m_auctionItemId);
        }

        /// <summary>
        /// Closes the tip window immediately.
        /// </summary>
        protected void OnSellItemInfoPanelTipBackGroundButtonClick(PointerEventData eventData, Action<PointerEventData> passAction)
        {
            m_currSellItemTipState = UICloseState;

            PlayUIProcess(GetTipWindowUIPrecess(m_currSellItemTipState, true, false));
        }

        /// <summary>
        /// Keeps the shown listing in m_lastSelectedSellItemInfo while the panel animates closed,
        /// then forwards the click to whatever lies beneath and clears the kept value.
        /// </summary>
        protected void OnSellItemInfoPanelBackGroundButtonClick(PointerEventData eventData, Action<PointerEventData> passAction)
        {
            m_lastSelectedSellItemInfo = m_selectedSellItemInfo;
            m_selectedSellItemInfo = null;

            PlayUIProcess(GetSellItemInfoPanelUIProcess(false, false, true), true, onEnd: (UIProcess p, bool r) =>
            {
                passAction?.Invoke(eventData);
                m_lastSelectedSellItemInfo = null;
            });
        }

        /// <summary>
        /// Clicking the open tip again closes it. Clicking another tip switches to it.
        /// </summary>
        protected void OnSellItemInfoPanelTipButtonClick(string state)
        {
            m_currSellItemTipState = m_currSellItemTipState == state ? UICloseState : state;
            PlayUIProcess(GetTipWindowUIPrecess(m_currSellItemTipState, false, false));
        }

        /// <summary>
        /// Clears the slot highlight, hides the panel, then pauses and opens the store with this
        /// listing so it can be listed again. The selection is cleared after the store starts.
        /// </summary>
        protected void OnSellItemInfoPanelReshelveButtonClick(UIControllerBase ctrl)
        {
            m_sellPanelUICtrl.SetSellItemSelected(-1);

            PlayUIProcess(GetSellItemInfoPanelUIProcess(false, false, false), true, onEnd: (UIProcess p, bool r) =>
            {
                var orderId = m_selectedSellItemInfo;
                Pause();

                (m_currIntent as UIIntentCustom).SetParam(ParamsKeySelectedNpcShopItemType, m_currSelectedAuctionItemType);
                var intent = m_currIntent;
                var auctionItemInfoData = orderId;
                var backgroundNanager = m_backgroundManager;
                AuctionStoreUITask.StartTransactionStoreUITask(intent, auctionItemInfoData, backgroundManager: backgroundNanager);

                m_selectedSellItemInfo = null;
            });
        }

        /// <summary>
        /// Hides the panel, then asks the server to recall the listing by its instance id. The id
        /// is read before the selection is cleared, so clearing it right after Start does not
        /// affect the request. Success rebuilds the sell list.
        /// </summary>
        protected void OnSellItemInfoPanelCallBackButtonClick(UIControllerBase ctrl)
        {
            PlayUIProcess(GetSellItemInfoPanelUIProcess(false, false, true), true, onEnd: (UIProcess p, bool r) =>
            {
                AuctionItemCallBackReqNetTask task = new AuctionItemCallBackReqNetTask(m_selectedSellItemInfo.m_auctionItemInsId);
                task.EventOnStop += (Task t) =>
                {
                    if (((AuctionItemCallBackReqNetTask)t).IsNetworkError)
                    {
                        return;
                    }

                    int result = ((AuctionItemCallBackReqNetTask)t).Result;
                    if (result != (int)ProErrorCodes.ErrSuccess)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(result);
                    }
                    else
                    {
                        EnablePipeLineMask(PipeLineMaskType.SellItemListChanged);
                        StartUpdatePipeLine(needResetContext: false);
                    }
                };
                task.Start();

                m_selectedSellItemInfo = null;
            });
        }

        /// <summary>
        /// Hides the panel before opening the detail view for the selected listing.
        /// </summary>
        protected void OnSellItemInfoPanelItemDetailButtonClick(UIControllerBase ctrl)
        {
            PlayUIProcess(GetSellItemInfoPanelUIProcess(false, false, true), true, onEnd: (UIProcess p, bool r) =>
            {
                StartItemDetailUITask(m_selectedSellItemInfo.m_auctionItemId);
            });
        }

        /// <summary>
        /// Asks for confirmation with the item name before recalling. Nothing happens when the
        /// listing's auction config is missing.
        /// </summary>
        protected void OnSellItemInfoPanelUnshelveButtonClick(UIControllerBase ctrl)
        {
            var itemCfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(m_selectedSellItemInfo.m_auctionItemId);
            if (itemCfg == null)
            {
                return;
            }

            string name = Client.ClientStoreItemBaseHelper.GetItemNameStringKey(itemCfg.ItemType, itemCfg.ItemId);
            string tip = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ConfirmUnShelveAuctionItem),
                ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(name));

            MsgBoxUITask.ShowMsgBox(tip, () =>
            {
                AuctionItemCallBackReqNetTask task = new AuctionItemCallBackReqNetTask(m_selectedSellItemInfo.m_auctionItemInsId);
                task.EventOnStop += (Task t) =>
                {
                    if (((AuctionItemCallBackReqNetTask)t).IsNetworkError)
                    {
                        return;
                    }

                    int result = ((AuctionItemCallBackReqNetTask)t).Result;
                    if (result != (int)ProErrorCodes.ErrSuccess)
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(result);
                    }
                    else
                    {
                        // On success the panel is hidden first, then the selection is cleared and
                        // the sell list rebuilt, so the panel does not reopen during the rebuild.
                        PlayUIProcess(GetSellItemInfoPanelUIProcess(false, false, true), onEnd: (UIProcess p, bool r) =>
                        {
                            m_selectedSellItemInfo = null;

                            EnablePipeLineMask(PipeLineMaskType.SellItemListChanged);
                            StartUpdatePipeLine(needResetContext: false);
                        });
                    }
                };
                task.Start();
            }, null);
        }

        /// <summary>
        /// Rebuilds only while running in sell mode. Otherwise the next resume or sell switch
        /// rebuilds the list anyway.
        /// </summary>
        private void OnPlayerAuctionItemUpdateNtf()
        {
            if (State == Task.TaskState.Running && m_currMode == UIModeSell)
            {
                EnablePipeLineMask(PipeLineMaskType.SellItemListChanged);
                StartUpdatePipeLine(needResetContext: false);
            }
        }

        /// <summary>
        /// Fetched on each access. It is null when the game's player context is of another type.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        /// <summary>
        /// Gives the base class the layer descriptors it loads.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        /// <summary>
        /// Gives the base class the controller descriptors whose order InitAllUIControllers depends
        /// on.
        /// </summary>
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
    }
}

/*
 * Drives the auction listing screen, where the player picks an item and sets its sale count, price
 * and listing period before putting it up for auction. The item list is cached from the mothership
 * item store or from the current ship's store, depending on where the character is. It runs inside
 * the UITaskBase pipeline: OnStart and OnResume read the intent through InitDataFromIntent, and
 * IsNeedUpdateDataCache compares the cached timestamps against each store's
 * LastItemStoreUpdateTime and sets pipeline mask bits. UpdateDataCache rebuilds the list,
 * CollectAllDynamicResForLoad gathers icon paths, and UpdateView redraws. A re-shelve item passed
 * in from outside takes priority over the list selection, and while it is set every list
 * interaction first asks the player to recall it. Successful network replies call
 * StartUpdatePipeLine to refresh the screen.
 */
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The task has one UI layer and one AuctionStoreUIController. The arrays built in the
    /// constructor are handed to the base class through LayerDescArray and UICtrlDescArray.
    /// </summary>
    public class AuctionStoreUITask : UITaskBase
    {
        private LayerDesc[] m_layerDescArray;
        private UIControllerDesc[] m_uiCtrlDescArray;

        /// <summary>
        /// Intent key for an AuctionItemDetailInfo that is already on auction and is being listed
        /// again. InitDataFromIntent reads it and then writes null back under the key, so the
        /// intent carries it only once.
        /// </summary>
        public static string ParamKeyReShelveItem = "ReShelveItem";
        /// <summary>
        /// Intent key for the background manager. It is read on every start and resume, passed on
        /// to the detail and simple-info tasks, and told OnReEnterBackground when this task
        /// resumes.
        /// </summary>
        public const string ParamKeyBackgroundManager = "BackgroundManager";
        private IUIBackgroundManager m_backgroundManager = null;


        /// <summary>
        /// Non-null while re-listing an existing auction entry. In that mode it overrides
        /// m_selectedItemIndex in the info panel, the icon click and the on-shelve request. It is
        /// cleared after a successful recall or a successful on-shelve.
        /// </summary>
        AuctionItemDetailInfo m_reShelveItemFromOutSide = null;
        
        /// <summary>
        /// Set to true on this task's own intent by PauseWhenEnterItemDetailUITask. The next resume
        /// then skips the cache rebuild and keeps the selection. InitDataFromIntent sets it back to
        /// false right after reading it, so it lasts for one resume only.
        /// </summary>
        public static string ParamKeyUseCache = "UseCache";

        /// <summary>
        /// Each value is cast to int and used as a mask index on the current pipeline context.
        /// IsItemFilterChanged is set by a tab change, IsRefreshAllItem whenever the cache is
        /// rebuilt, and IsRefreshSingleItem by a list click.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            IsRefreshAllItem,
            IsRefreshSingleItem,
            IsItemFilterChanged,
        }

        /// <summary>
        /// The store timestamp seen at the last rebuild from the mothership store. It is kept apart
        /// from the ship store timestamp below because the cache comes from one store or the other.
        /// </summary>
        private DateTime m_cacheUpdateTime;
        private DateTime m_inShipCacheUpDateTime;
        private bool m_useCache = false;
        /// <summary>
        /// Index into m_cachedStoreItemList, with -1 meaning nothing is selected. Every cache
        /// rebuild resets it to -1 because the list contents and order may have changed.
        /// </summary>
        private int m_selectedItemIndex = -1;        
        private AuctionStoreUIController m_mainCtrl = null;
        private ItemStoreDefaultUIFilter m_itemStoreFilter = new ItemStoreDefaultUIFilter();
        private ItemSimpleInfoUITask m_itemSimpleInfoUITask = null;

        /// <summary>
        /// Set just before Pause when a detail page is opened from here. OnPause reads it and
        /// clears it, so only that pause keeps the blur and the selection.
        /// </summary>
        private bool m_enterItemDetailUITask = false;

        /// <summary>
        /// The filtered, sorted items shown in the list. UpdateDataCache replaces it with a new
        /// list from the store rather than adding to it.
        /// </summary>
        private List<ILBStoreItemClient> m_cachedStoreItemList = new List<ILBStoreItemClient>();
        /// <summary>
        /// Holds the short and long listing periods from config, in that order. m_curPeriodIndex
        /// chooses one and is clamped to the valid range whenever it changes.
        /// </summary>
        private List<int> m_periodList = new List<int>();
        private int m_curPeriodIndex = 0;

        /// <summary>
        /// Time the sell-count long press began, taken from Time.realtimeSinceStartup.
        /// OnSellButtonLongPressing measures the hold duration against it.
        /// </summary>
        float m_sellCountPressStartTime = 0.0f;
        float m_sellCountNextTriggerTime = 0.0f;
        const float m_sellCountPressInterval = 1.0f;

        float m_sellPricePressStartTime = 0.0f;
        float m_sellPriceNextTriggerTime = 0.0f;
        const float m_sellPricePressInterval = 1.0f;

        /// <summary>
        /// Per-click multipliers for the price buttons. Add multiplies the price by 1.02 and rounds
        /// up; reduce subtracts 2% of the price, rounded up, with a minimum step of 1.
        /// </summary>
        float m_growthRate = 1.02f;
        float m_ReductionRate = 0.98f;

        /// <summary>
        /// Hold-time tiers for the sell-count long press. Up to 2 s each step is 1, up to 4 s it is
        /// 10, up to 6 s it is 100, and after that it is 1000. For example, a 3 s hold changes the
        /// count by 10 per repeat.
        /// </summary>
        float m_twoSeconds = 2.0f;
        int m_zeroToTwoSecondCountChange = 1;

        float m_fourSeconds = 4.0f;
        int m_twoToFourSecondCountChange = 10;

        float m_sixSeconds = 6.0f;
        int m_fourToSixSecondCountChange = 100;

        int m_afterSixSecondCountChange = 1000;

        /// <summary>
        /// Assigned to both sell-count buttons in InitAllUIControllers: the gap goes to
        /// m_longPressingTriggerTimeGap and the threshold goes to m_longPressStartTime.
        /// </summary>
        float m_longPressingTriggerTimeGap = 0.1f;
        float m_longPressThreshhold = 0.2f;

        public const string TaskName = "AuctionStoreUITask";

        /// <summary>
        /// Controller descriptors are bound to layers by name, so m_attachLayerName must match
        /// m_layerName. The controller is attached at the layer root.
        /// </summary>
        public AuctionStoreUITask(string name) : base(name)
        {
            m_layerDescArray = new LayerDesc[]
            {
                new LayerDesc
                {
                    m_layerName = "AuctionStoreUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/Bourse/PutawayCommodityUIPrefab.prefab",
                    m_isUILayer = true,
                },
            };

            m_uiCtrlDescArray = new UIControllerDesc[]
            {
                new UIControllerDesc
                {
                    m_attachLayerName = "AuctionStoreUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("EllaLio.ProjectX.Runtime.UI.AuctionStoreUIController"),
                    m_ctrlName = "AuctionStoreUIController"
                },
            };
        }

        /// <summary>
        /// Builds a returnable intent whose previous intent is returnToIntent, which
        /// OnCloseButtonClick later relies on to go back. A null reShelveItem starts normal listing
        /// mode. The task is started with resume enabled.
        /// </summary>
        public static void StartTransactionStoreUITask(UIIntent returnToIntent, AuctionItemDetailInfo reShelveItem = null, string mode = "", Action<bool> onPipeLineEnd = null, IUIBackgroundManager backgroundManager = null)
        {
            var uiIntent = new UIIntentReturnable(returnToIntent, AuctionStoreUITask.TaskName, mode);
            uiIntent.SetParam(ParamKeyReShelveItem, reShelveItem);
            uiIntent.SetParam(ParamKeyBackgroundManager, backgroundManager);
            UIManager.Instance.StartUITask(uiIntent, isNeedResume: true, isNeedBlurEffect: false, loadDynamicResOnBlackScreenMask: null, onPipeLineEnd: onPipeLineEnd);
        }

        /// <summary>
        /// Intent data is read before calling the base, so the re-shelve item, cache flag and
        /// background manager are already set when the base runs its start. The 3D layer blur is
        /// turned on only when the base start succeeds.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitDataFromIntent(intent as UIIntentCustom);

            if (base.OnStart(intent, onPipelineEnd))
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The intent is read again here because PauseWhenEnterItemDetailUITask may have set
        /// UseCache on it. If the main layer has left the scene stack while paused, it is pushed
        /// back before the base resume.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitDataFromIntent(intent as UIIntentCustom);
            if (m_backgroundManager != null)
            {
                m_backgroundManager.OnReEnterBackground(TaskName);
            }
            SceneManager.Instance.Enable3DLayerBlur(true);

            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[0]);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Turns the 3D blur off once the base has stopped the task.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            SceneManager.Instance.Enable3DLayerBlur(false);
        }

        /// <summary>
        /// A pause caused by opening a detail page keeps the blur and the selection for the return
        /// trip. Any other pause turns the blur off and drops the selection, so the next resume
        /// shows an empty info panel.
        /// </summary>
        protected override void OnPause()
        {
            if (m_enterItemDetailUITask)
            {
                m_enterItemDetailUITask = false;
            }
            else
            {
                SceneManager.Instance.Enable3DLayerBlur(false);

                ClearSelect();
            }


            base.OnPause();
        }


        /// <summary>
        /// The checks run in order: UseCache stops everything, then a tab change, then a newer
        /// mothership store, then a newer ship store. Any hit sets IsRefreshAllItem so that
        /// UpdateView redraws the whole list instead of one entry.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            if (m_useCache)
                return false;

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsItemFilterChanged))
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshAllItem);
                return true;
            }
            if (CheckItemStoreUpdateTime())
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshAllItem);
                return true;
            }
            if (CheckShipCompItemUpdateTime())
            {
                EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshAllItem);
                return true;
            }
            return false;
        }


        /// <summary>
        /// True only when the character is with the mothership and that store changed after
        /// m_cacheUpdateTime, the timestamp of the last copy.
        /// </summary>
        bool CheckItemStoreUpdateTime()
        {
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockItemStoreClient store = ctx.GetLBItemStore() as LogicBlockItemStoreClient;
            return PlayerCtx.GetLBCharacter().IsStayWithMotherShip() && m_cacheUpdateTime < store.LastItemStoreUpdateTime;
        }

        /// <summary>
        /// The ship-store counterpart of the check above. It is false with no current ship and
        /// false while the character stays with the mothership.
        /// </summary>
        bool CheckShipCompItemUpdateTime()
        {
            ILBStaticPlayerShip currShip = PlayerCtx.GetLBCharacter().GetCurrShip();
            if (currShip != null)
            {
                LogicBlockShipCompItemStoreClient itemStoreComp = currShip.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
                return !PlayerCtx.GetLBCharacter().IsStayWithMotherShip() && m_inShipCacheUpDateTime < itemStoreComp.LastItemStoreUpdateTime;
            }
            return false;
        }

        /// <summary>
        /// Takes the list from whichever store matches the character's location and records that
        /// store's timestamp. With no mothership stay and no ship, the previous list is kept but is
        /// still re-sorted. The selection and the period choice are reset in every case.
        /// </summary>
        protected override void UpdateDataCache()
        {
            if (PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                LogicBlockItemStoreClient store = ctx.GetLBItemStore() as LogicBlockItemStoreClient;
                //process item data from item store
                m_cachedStoreItemList = store.GetFilteredItemList(m_itemStoreFilter.GetTransactionStoreItemFilters());
                m_cacheUpdateTime = store.LastItemStoreUpdateTime;
            }
            else
            {
                ILBStaticPlayerShip currShip = PlayerCtx.GetLBCharacter().GetCurrShip();
                if (currShip != null)
                {
                    LogicBlockShipCompItemStoreClient itemStoreComp = currShip.GetLBShipItemStore() as LogicBlockShipCompItemStoreClient;
                    //process item data from item store
                    m_cachedStoreItemList = itemStoreComp.GetFilteredItemList(m_itemStoreFilter.GetTransactionStoreItemFilters());
                    m_inShipCacheUpDateTime = itemStoreComp.LastItemStoreUpdateTime;
                }
            }
            // Sorting gives a fixed order, so m_selectedItemIndex and the list controller's
            // indexes refer to the same entries.
            m_cachedStoreItemList.Sort(StoreItemUIHelper.StoreItemComparer);
            m_selectedItemIndex = -1;

            m_periodList.Clear();
            // The period list is reloaded from config on every rebuild, and the period choice goes
            // back to the short one.
            m_periodList.Add(ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_AuctionOnShelvePeriodShort).Value);
            m_periodList.Add(ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_AuctionOnShelvePeriodLong).Value);

            m_curPeriodIndex = 0;
        }

        /// <summary>
        /// Uses the same triggers as the cache rebuild plus init and resume. It does not consult
        /// m_useCache, so every resume collects resources again even when the list is not rebuilt.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return m_currPipeLineCtx.m_isInitPipeLine ||
                m_currPipeLineCtx.m_isTaskResume ||
                IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsItemFilterChanged) ||
                CheckItemStoreUpdateTime() ||
                CheckShipCompItemUpdateTime()
                ;
        }

        /// <summary>
        /// Collects the icon of every cached item and, for blueprints, the icons of their item
        /// costs. Common icons are added only on the init pipeline. The re-shelve item may not be
        /// in the cached list, so a FakeLBStoreItem is built from its auction config entry to get
        /// its icon. The returned list can contain duplicate paths.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resList = new List<string>();
            foreach (ILBStoreItemClient item in m_cachedStoreItemList)
            {
                CollectItemDynamicResForLoad(resList, item);
            }

            if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
                StoreItemUIHelper.CollectCommonItemInfoCommonResPath(resList);
                StoreItemUIHelper.CollectCurrecyIconResPath(resList);
            }

            if (m_reShelveItemFromOutSide != null)
            {
                var itemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(m_reShelveItemFromOutSide.m_auctionItemId);
                if (itemInfo != null)
                {
                    CollectItemDynamicResForLoad(resList, new FakeLBStoreItem(itemInfo.ItemType, itemInfo.ItemId, false, false, 1));
                }
            }
            return resList;
        }

        /// <summary>
        /// The item's own icon path is always added. For produce blueprints, each cost entry of
        /// type item also adds its icon, and empty paths are skipped.
        /// </summary>
        private void CollectItemDynamicResForLoad(List<string> resList, ILBStoreItemClient item)
        {
            resList.Add(ClientStoreItemBaseHelper.GetItemIconResFullPath(item));
            
            if (item.GetItemType() == StoreItemType.StoreItemType_ProduceBlueprint)
            {
                var blueprintInfo = item.GetConfigInfo<ConfigDataProduceBlueprintInfo>();
                foreach (CostInfo costInfo in blueprintInfo.CostList)
                {
                    if (costInfo.CostType == CostType.CostType_Item)
                    {
                        string resPath = ClientStoreItemBaseHelper.GetItemIconResFullPath((StoreItemType)costInfo.P1, costInfo.P2);
                        if (!string.IsNullOrEmpty(resPath))
                        {
                            resList.Add(resPath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The re-shelve item and UseCache are consumed: cleared on the intent after they are read.
        /// The background manager is left on the intent because each later resume reads it again.
        /// </summary>
        void InitDataFromIntent(UIIntentCustom intent)
        {
            m_reShelveItemFromOutSide = intent.GetClassParam<AuctionItemDetailInfo>(ParamKeyReShelveItem);
            
            if(m_reShelveItemFromOutSide != null)
                intent.SetParam(ParamKeyReShelveItem, null);

            m_backgroundManager = intent.GetClassParam<IUIBackgroundManager>(ParamKeyBackgroundManager);

            m_useCache = intent.GetStructParam<bool>(ParamKeyUseCache);
            intent.SetParam(ParamKeyUseCache, false);
        }

        /// <summary>
        /// After the base has created the controllers, index 0 is the AuctionStoreUIController
        /// described in the constructor. If no controllers exist, nothing is wired.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray == null)
                return;

            m_mainCtrl = m_uiCtrlArray[0] as AuctionStoreUIController;
            m_mainCtrl.SetButtonClickListener("m_closeButton", OnCloseButtonClick);
            if (m_mainCtrl.m_itemStoreListUIController != null)
            {
                m_mainCtrl.m_itemStoreListUIController.EventOnActiveTabChanged  += OnItemListUITabChanged;
                m_mainCtrl.m_itemStoreListUIController.EventOnItemClicked += OnItemListClick;
                m_mainCtrl.m_itemStoreListUIController.EventOnItem3DTouch += OnItem3DTouch;
            }
            m_mainCtrl.m_auctionStoreTipUIController.EventOnBGPointClick += OnHintBackGroundButtonClick;
            m_mainCtrl.SetButtonClickListener("m_TradeinformationButton", OnTradeinformationButtonClick);
            m_mainCtrl.SetButtonClickListener("m_SellAddButton", OnSellCountAddClick);
            m_mainCtrl.SetButtonClickListener("m_SellCutButton", OnSellCountReduceClick);
            m_mainCtrl.m_SellAddButton.m_longPressingTriggerTimeGap = m_longPressingTriggerTimeGap;
            m_mainCtrl.m_SellCutButton.m_longPressingTriggerTimeGap = m_longPressingTriggerTimeGap;
            m_mainCtrl.m_SellAddButton.m_longPressStartTime = m_longPressThreshhold;
            m_mainCtrl.m_SellCutButton.m_longPressStartTime = m_longPressThreshhold;
            // Both sell-count buttons share one start handler, and each repeat lambda passes its
            // own direction.
            m_mainCtrl.m_SellAddButton.onLongPressStart.AddListener(OnSellButtonLongPressStart);
            m_mainCtrl.m_SellCutButton.onLongPressStart.AddListener(OnSellButtonLongPressStart);
            m_mainCtrl.m_SellAddButton.onLongPressing.AddListener(() => { OnSellButtonLongPressing(true); });
            m_mainCtrl.m_SellCutButton.onLongPressing.AddListener(() => { OnSellButtonLongPressing(false); });
            m_mainCtrl.SetButtonClickListener("m_PriceAddButton", OnSellPriceAddClick);
            m_mainCtrl.SetButtonClickListener("m_PriceCutButton", OnSellPriceReduceClick);
            m_mainCtrl.SetButtonClickListener("m_UpperLimitAddButton", OnLimitDateAddClick);
            m_mainCtrl.SetButtonClickListener("m_UpperLimitCutButton", OnLimitDateReduceClick);
            m_mainCtrl.m_ItemIconCtrl.RegisterItemClickEvent(OnItemIconButtonClick);
            m_mainCtrl.SetButtonClickListener("m_itemPriceHintButton", OnPriceHintButtonClick);
            m_mainCtrl.SetButtonClickListener("m_itemPeriodHintButton", OnPeriodHintButtonClick);
            m_mainCtrl.SetButtonClickListener("m_itemCustodyHintButton", OnCustodyHintButtonClick);
            m_mainCtrl.SetButtonClickListener("m_itemTodayHintButton", OnTodayHintButtonClick);
            m_mainCtrl.SetButtonClickListener("m_freezingButton", OnFreezingButtonClick);
        }

        /// <summary>
        /// On init or resume the main open effect is played. Money is refreshed on every pass. The
        /// list is redrawn either in full or for the one clicked entry, with the full refresh
        /// taking priority when both masks are set.
        /// </summary>
        protected override void UpdateView()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UIPlayingEffectInfo info = m_mainCtrl.GetMainStateEffectInfo(true);
                CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { info });
                PlayUIProcess(process);
            }            

            UpdatePlayerMoney();

            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshAllItem))
            {
                UpdateItemListUI();
            }
            else if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsRefreshSingleItem))
            {
                m_mainCtrl.m_itemStoreListUIController.UpdateSingleSelectItem(m_selectedItemIndex);
            }
            // With no selection, for example after a rebuild or a plain pause, every visible entry
            // loses its highlight.
            if (m_selectedItemIndex < 0)
            {
                m_mainCtrl.m_itemStoreListUIController.SetAllActiveItemUnselect();
            }

            m_mainCtrl.IsInMotherShip(PlayerCtx.GetLBCharacter().IsStayWithMotherShip());
            
            UpdateSelectedItemSingleInfoPanel();
        }

        void UpdateItemListUI()
        {
            m_mainCtrl.m_itemStoreListUIController.UpdateToggleState(m_itemStoreFilter.CurrItemTabType, true);
            m_mainCtrl.m_itemStoreListUIController.UpdateItemStoreList(m_cachedStoreItemList, m_dynamicResCacheDict, 0, m_selectedItemIndex);
        }

        /// <summary>
        /// The panel has three states: the re-shelve item, a selected list item, or empty. In
        /// re-shelve mode the item counts as frozen when its freezing time is later than
        /// DateTime.MinValue. The sell fields are reset from the auction entry on every pass.
        /// </summary>
        void UpdateSelectedItemSingleInfoPanel()
        {
            if (m_reShelveItemFromOutSide != null)
            {
                var auctionItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(m_reShelveItemFromOutSide.m_auctionItemId);
                if(auctionItemInfo == null)
                {
                    return;
                }
                DateTime freezingTime = PlayerCtx.GetLBItemStore().GetItemFreezingTime(auctionItemInfo.ItemType, auctionItemInfo.ItemId);
                FakeLBStoreItem fakeStoreItem = new FakeLBStoreItem(auctionItemInfo.ItemType, auctionItemInfo.ItemId, false, freezingTime > DateTime.MinValue, 1);
                InitSellDataFromReshelveItem(auctionItemInfo);
                m_mainCtrl.UpdateTradeInformation(fakeStoreItem, m_dynamicResCacheDict, freezingTime);
                // The market-info request is sent only on init or resume. Its successful reply
                // calls StartUpdatePipeLine, and limiting the request this way keeps each later
                // pass from sending it again.
                if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
                {
                    m_mainCtrl.SetSelectEmptyState(false, true);
                    SendAuctionItemInfoReq(m_reShelveItemFromOutSide.m_auctionItemId);
                }
                    
            }
            else if (m_selectedItemIndex != -1)
            {
                m_mainCtrl.SetSelectEmptyState(false, true);
                var selectedItem = m_cachedStoreItemList[m_selectedItemIndex];
                // The freezing time is looked up by item type and config id, both taken from the
                // selected store item.
                int itemConfId = ClientStoreItemBaseHelper.GetItemConfigId(selectedItem.GetItemType(), selectedItem.GetConfigInfo<object>());
                DateTime freezingTime = PlayerCtx.GetLBItemStore().GetItemFreezingTime(selectedItem.GetItemType(), itemConfId);
                m_mainCtrl.UpdateTradeInformation(selectedItem, m_dynamicResCacheDict, freezingTime);
            }
            else
            {
                m_mainCtrl.SetSelectEmptyState(true, true);
            }
        }

        /// <summary>
        /// Both currencies are read from the character and cast to long before they are shown.
        /// </summary>
        void UpdatePlayerMoney()
        {
            long bindMoney = (long)PlayerCtx.GetLBCharacter().GetBindMoney();
            long tradeMoney = (long)PlayerCtx.GetLBCharacter().GetTradeMoney();

            m_mainCtrl.SetPlayerMoney(bindMoney, tradeMoney);
        }

        void ClearSelect()
        {
            m_selectedItemIndex = -1;
        }

        /// <summary>
        /// Adds the enum's int value as a mask index on the current pipeline context.
        /// IsPipelineStateMaskNeedUpdate below checks the same index.
        /// </summary>
        void EnablePipelineStateMask(PipeLineStateMaskType state)
        {
            m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        bool IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType state)
        {
            return m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        /// <summary>
        /// Input is disabled first, then the task pauses with UseCache set, and only then does the
        /// detail task open with a returnable intent that points back here.
        /// </summary>
        void ShowDetailInfoForSelectedItem(int idx)
        {
            EnableUIInput(false);

            ILBStoreItemClient selectedItem = m_cachedStoreItemList[idx];
            PauseWhenEnterItemDetailUITask();
            ItemDetailInfoUITask.ShowItemDetailUIUseRetuenableIntent(selectedItem, CurrentIntent, m_backgroundManager);
        }

        /// <summary>
        /// Returns true when re-shelve mode is active and a confirmation box has been shown; the
        /// caller must then stop. onConfirm runs only after the server confirms the recall, which
        /// also clears the re-shelve item. onCancel runs if the box is declined. A network error
        /// runs neither callback. The method returns false when there is no re-shelve item or its
        /// auction config is missing, and the caller then goes on as normal.
        /// </summary>
        bool CheckIsUnReshelveItem(Action onConfirm = null, Action onCancel = null)
        {
            if (m_reShelveItemFromOutSide != null)
            {
                var auctionItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(m_reShelveItemFromOutSide.m_auctionItemId);
                if(auctionItemInfo == null)
                {
                    return false;
                }
                string nameStringKeyStr = ClientStoreItemBaseHelper.GetItemNameStringKey(auctionItemInfo.ItemType, auctionItemInfo.ItemId);
                string confirmMsg = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_ConfirmCancelItemReShelve), ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(nameStringKeyStr));
                MsgBoxUITask.ShowMsgBox(confirmMsg,
                    () =>
                    {
                        var auctionItemCallBackReqNetTask = new AuctionItemCallBackReqNetTask(m_reShelveItemFromOutSide.m_auctionItemInsId);
                        auctionItemCallBackReqNetTask.EventOnStop += task =>
                        {
                            if (((AuctionItemCallBackReqNetTask)task).IsNetworkError)
                            {
                                return;
                            }
                            int result = ((AuctionItemCallBackReqNetTask)task).Result;
                            if (result == (int)ErrorCodes.OK)
                            {
                                m_reShelveItemFromOutSide = null;
                                if (onConfirm != null)
                                {
                                    onConfirm();
                                }
                            }
                            else
                            {
                                TipWindowUITask.ShowTipWindowWithErrorCode(result);
                            }
                        };
                        auctionItemCallBackReqNetTask.Start();
                    },
                    onCancel);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Setting IsItemFilterChanged makes IsNeedUpdateDataCache rebuild the list with the new
        /// tab's filter on the pipeline run started here. The selection is dropped first because
        /// indexes from the old list no longer apply.
        /// </summary>
        void ItemListUITabChangedImp(ItemStoreListUIController.ItemStoreTabType itemTabType)
        {
            m_itemStoreFilter.CurrItemTabType = itemTabType;
            EnablePipelineStateMask(PipeLineStateMaskType.IsItemFilterChanged);
            m_selectedItemIndex = -1;
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Only the clicked entry is marked for redraw. In range, SendAuctionItemInfoReq fills the
        /// sell fields and then asks the server for market info, whose reply runs the pipeline.
        /// </summary>
        void ItemListClickImp(int idx)
        {
            EnablePipelineStateMask(PipeLineStateMaskType.IsRefreshSingleItem);
            m_selectedItemIndex = idx;

            if (m_selectedItemIndex >= 0 && m_selectedItemIndex < m_cachedStoreItemList.Count)
                SendAuctionItemInfoReq(m_cachedStoreItemList[m_selectedItemIndex]);
            else
                Debug.LogError("Selected Item index out of range");
        }

        /// <summary>
        /// Ships always open the detail page. Other items open it only when the helper reports
        /// detail info; otherwise the touch is handled as a normal list click.
        /// </summary>
        void Item3DTouchImp(int idx)
        {
            ILBStoreItemClient selectedItem = m_cachedStoreItemList[idx];
            StoreItemType type = selectedItem.GetItemType();
            switch (type)
            {
                case StoreItemType.StoreItemType_Ship:
                {
                    ShowDetailInfoForSelectedItem(idx); ;
                    }
                    break;
                default:
                    {
                        if (ClientStoreItemBaseHelper.IsItemHasDetailInfo(selectedItem))
                        {
                            ShowDetailInfoForSelectedItem(idx);
                        }
                        else
                        {
                            OnItemListClick(idx);
                        }
                    }
                    break;
            }   
        }

        /// <summary>
        /// The maximum and the starting count are both the full stack count, and the period starts
        /// at the short one. The price is not changed here.
        /// </summary>
        void InitSellData(ILBStoreItemClient ItemInfo)
        {
            m_mainCtrl.SetMaxSellCount(ItemInfo.GetItemCount());
            m_mainCtrl.SellCount = ItemInfo.GetItemCount();
            m_mainCtrl.Period = m_periodList[0];
        }

        /// <summary>
        /// The maximum sell count is the amount already on auction plus any unfrozen store stack of
        /// the same type and config id. For example, 5 on auction and 20 in store gives a maximum
        /// of 25 with a starting count of 5. The price starts at the entry's market price.
        /// </summary>
        void InitSellDataFromReshelveItem(ConfigDataAuctionItemInfo auctionItemInfo)
        {
            ILBStoreItemClient existItem = m_cachedStoreItemList.Find(
                item => {
                    var storeItemType = item.GetItemType();
                    int confId = ClientStoreItemBaseHelper.GetItemConfigId(storeItemType, item.GetConfigInfo<object>());
                    return !item.IsFreezing()
                    && storeItemType == auctionItemInfo.ItemType
                    && confId == auctionItemInfo.ItemId;
                }
            );
            int maxCount = m_reShelveItemFromOutSide.m_auctionItemCurrCount;
            int existCount = maxCount;
            if (existItem != null)
            {
                existCount += existItem.GetItemCount();
            }
            m_mainCtrl.SetMaxSellCount(existCount);
            m_mainCtrl.SellCount = maxCount;
            m_mainCtrl.SellPrice = m_reShelveItemFromOutSide.m_marketPrice;
            m_mainCtrl.Period = m_periodList[0];
        }

        /// <summary>
        /// Only the money check is done here; it shows a tip and returns false when funds are
        /// short.
        /// </summary>
        bool CheckAuctionParameter()
        {
            if (!m_mainCtrl.IsPlayerHaveEnoughMoney())
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AuctionItemOnShelveNotEnoughGoldCoins));
                return false;
            }
            return true;
        }

        /// <summary>
        /// The sell fields are filled before the request. The store item is then mapped to its
        /// auction item id through its type and config id.
        /// </summary>
        void SendAuctionItemInfoReq(ILBStoreItemClient lbItem)
        {
            InitSellData(lbItem);
            int itemID = ((LogicBlockAuctionClient)PlayerCtx.GetLBAuction()).GetAuctionItemIdByStoreItemInfo(lbItem.GetItemType(),
                ClientStoreItemBaseHelper.GetItemConfigId(lbItem.GetItemType(), lbItem.GetConfigInfo<object>()));
            SendAuctionItemInfoReq(itemID);
        }

        /// <summary>
        /// On OK the pipeline is restarted and the market info from the ack is shown. A network
        /// error is ignored without any message, and any other result code is shown as an error
        /// tip.
        /// </summary>
        void SendAuctionItemInfoReq(int itemID)
        {
            AuctionItemInfoGetNetworkTask networkTask = new AuctionItemInfoGetNetworkTask(itemID);

            networkTask.EventOnStop += (Task task) =>
            {
                AuctionItemInfoGetNetworkTask networkTask1 = task as AuctionItemInfoGetNetworkTask;

                if (networkTask1.IsNetworkError)
                    return;

                if (networkTask1.Result == (int)ErrorCodes.OK)
                {
                    StartUpdatePipeLine();
                    m_mainCtrl.UpdateMarketInfo(networkTask1.ackInfo);
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(networkTask1.Result);
                }
            };
            networkTask.Start();
        }
        UIProcess GetTipUIProcess(string state)
        {
            return m_mainCtrl.m_auctionStoreTipUIController.GetShowStateUIProcess(state);
        }

        /// <summary>
        /// Ignored while input is disabled. The close effect and the tip close state play together,
        /// and only after they finish does the task pause and return to the previous intent. The
        /// cast assumes the returnable intent built by StartTransactionStoreUITask.
        /// </summary>
        public void OnCloseButtonClick(UIControllerBase uCtrl)
        {
            if (!IsUIInputEnable)
                return;

            UIPlayingEffectInfo info = m_mainCtrl.GetMainStateEffectInfo(false);
            CommonUIStateEffectProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { info });
            process.AddChild(m_mainCtrl.m_auctionStoreTipUIController.GetShowStateUIProcess("Close"));
            PlayUIProcess(process, true, (p, b) =>
            {
                Pause();

                UIIntentReturnable intent = m_currIntent as UIIntentReturnable;
                UIManager.Instance.ReturnUITask(intent.PrevTaskIntent);
            });
        }

        /// <summary>
        /// Clicking the active tab does nothing. In re-shelve mode the switch waits for a confirmed
        /// recall, and a cancel puts the toggle back on the current tab.
        /// </summary>
        void OnItemListUITabChanged(ItemStoreListUIController.ItemStoreTabType itemTabType)
        {
            if (m_itemStoreFilter.CurrItemTabType == itemTabType)
                return;

            if (CheckIsUnReshelveItem(() =>
            {
                ItemListUITabChangedImp(itemTabType);
            },
            () =>
            {
                m_mainCtrl.m_itemStoreListUIController.UpdateToggleState(m_itemStoreFilter.CurrItemTabType, false);
            }))
            {
                return;
            }

            Debug.Log("OnItemListUITabChanged");
            ItemListUITabChangedImp(itemTabType);
        }

        /// <summary>
        /// The re-shelve check comes before the same-index check, so even clicking the already
        /// selected item brings up the recall prompt.
        /// </summary>
        void OnItemListClick(int idx)
        {
            if (CheckIsUnReshelveItem(() =>
            {
                ItemListClickImp(idx);
            }))
            {
                return;
            }
            if (idx == m_selectedItemIndex)
                return;

            ItemListClickImp(idx);
        }

        /// <summary>
        /// Ignored while input is disabled. Otherwise the touch waits on the re-shelve prompt
        /// exactly like a plain click.
        /// </summary>
        void OnItem3DTouch(int idx)
        {
            Debug.LogError("OnItem3DTouch");

            if (!IsUIInputEnable)
                return;

            if (CheckIsUnReshelveItem(() =>
            {
                Item3DTouchImp(idx);
            }))
            {
                return;
            }
            Item3DTouchImp(idx);
        }

        /// <summary>
        /// Sends the on-shelve request. In re-shelve mode the request carries the auction instance
        /// id and the entry's auction item id; otherwise the id is 0 and the auction item id comes
        /// from the selected list item. In both branches itemCount holds that auction item id. The
        /// item name is resolved before sending so the success tip can include it.
        /// </summary>
        void OnTradeinformationButtonClick(UIControllerBase uCtrl)
        {
            if (!CheckAuctionParameter())
            {
                return;
            }
            ILBStoreItemClient selectedItem;
            int itemCount;
            ulong reShelveID = 0;
            if (m_reShelveItemFromOutSide != null)
            {
                itemCount = m_reShelveItemFromOutSide.m_auctionItemId;
                reShelveID = m_reShelveItemFromOutSide.m_auctionItemInsId;
                var auctionItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(m_reShelveItemFromOutSide.m_auctionItemId);
                if(auctionItemInfo == null)
                {
                    return;
                }
                selectedItem = new FakeLBStoreItem(auctionItemInfo.ItemType, auctionItemInfo.ItemId, false, false, 1);
            }
            else
            {
                selectedItem = m_cachedStoreItemList[m_selectedItemIndex];
                itemCount = ((LogicBlockAuctionClient)PlayerCtx.GetLBAuction()).GetAuctionItemIdByStoreItemInfo(selectedItem.GetItemType(), ClientStoreItemBaseHelper.GetItemConfigId(selectedItem.GetItemType(), selectedItem.GetConfigInfo<object>()));
            }
            string itemName = ClientStoreItemBaseHelper.GetItemNameStringKey(selectedItem);
            if (!string.IsNullOrEmpty(itemName))
            {
                itemName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemName);
            }
            AuctionItemOnShelveReqNetworkTask networkTask = new AuctionItemOnShelveReqNetworkTask(reShelveID, itemCount, m_mainCtrl.SellCount, m_mainCtrl.SellPrice, m_mainCtrl.Period);

            networkTask.EventOnStop += (Task task) =>
            {
                AuctionItemOnShelveReqNetworkTask networkTask1 = task as AuctionItemOnShelveReqNetworkTask;

                if (networkTask1.IsNetworkError)
                    return;

                // On success the re-shelve item and the selection are cleared before the pipeline
                // runs, so the panel returns to its empty state.
                if (networkTask1.Result == (int)ErrorCodes.OK)
                {
                    m_reShelveItemFromOutSide = null;
                    ClearSelect();
                    TipWindowUITask.ShowTipWindow(string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AuctionItemOnShelveSuccess), itemName));
                    StartUpdatePipeLine();
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(networkTask1.Result);
                }
            };
            networkTask.Start();
        }

        void OnSellCountAddClick(UIControllerBase uCtrl)
        {
            m_mainCtrl.SellCount++;
        }

        void OnSellCountReduceClick(UIControllerBase uCtrl)
        {
            m_mainCtrl.SellCount--;
        }

        /// <summary>
        /// Records the press start time. OnSellButtonLongPressing later measures the hold from this
        /// moment.
        /// </summary>
        void OnSellButtonLongPressStart()
        {
            m_sellCountPressStartTime = Time.realtimeSinceStartup;
            m_sellCountNextTriggerTime = Time.realtimeSinceStartup + m_sellCountPressInterval;
        }

        /// <summary>
        /// The step size comes from the time since the press started, not from the number of
        /// repeats. For example, a hold of 5 s gives 100 per repeat, and past 6 s each repeat gives
        /// 1000.
        /// </summary>
        void OnSellButtonLongPressing(bool isAdd)
        {
            m_sellCountNextTriggerTime = Time.realtimeSinceStartup + m_sellCountPressInterval;
            var PressTime = Time.realtimeSinceStartup - m_sellCountPressStartTime;
            if (PressTime <= m_twoSeconds)
            {
                if(isAdd)
                {
                    m_mainCtrl.SellCount += m_zeroToTwoSecondCountChange;
                }
                else
                {
                    m_mainCtrl.SellCount -= m_zeroToTwoSecondCountChange;
                }
            }
            else if (PressTime <= m_fourSeconds)
            {
                if(isAdd)
                {
                    m_mainCtrl.SellCount += m_twoToFourSecondCountChange;
                }
                else
                {
                    m_mainCtrl.SellCount -= m_twoToFourSecondCountChange;
                }
            }
            else if (PressTime <= m_sixSeconds)
            {
                if(isAdd)
                {
                    m_mainCtrl.SellCount += m_fourToSixSecondCountChange;
                }
                else
                {
                    m_mainCtrl.SellCount -= m_fourToSixSecondCountChange;
                }
            }
            else
            {
                if(isAdd)
                {
                    m_mainCtrl.SellCount += m_afterSixSecondCountChange;
                }
                else
                {
                    m_mainCtrl.SellCount -= m_afterSixSecondCountChange;
                }
            }
        }

        void OnPriceButtonLongPressStart()
        {
            m_sellPricePressStartTime = Time.realtimeSinceStartup;
            m_sellPriceNextTriggerTime = Time.realtimeSinceStartup + m_sellPricePressInterval;
        }

        void OnPriceButtonLongPressing(bool isAdd)
        {
            if (Time.realtimeSinceStartup < m_sellPriceNextTriggerTime)
                return;
            m_sellPriceNextTriggerTime = Time.realtimeSinceStartup + m_sellPricePressInterval;
            var PressTime = Time.realtimeSinceStartup - m_sellPricePressStartTime;
            if (PressTime <= m_twoSeconds)
            {
                if(isAdd)
                {
                    m_mainCtrl.SellPrice += 10;
                }
                else
                {
                    m_mainCtrl.SellPrice -= 10;
                }
            }
            else if (PressTime <= m_fourSeconds)
            {
                if(isAdd)
                {
                    m_mainCtrl.SellPrice += 100;
                }
                else
                {
                    m_mainCtrl.SellPrice -= 100;
                }
            }
            else if (PressTime <= m_sixSeconds)
            {
                if(isAdd)
                {
                    m_mainCtrl.SellPrice += 1000;
                }
                else
                {
                    m_mainCtrl.SellPrice -= 1000;
                }
            }
            else
            {
                if(isAdd)
                {
                    m_mainCtrl.SellPrice += 10000;
                }
                else
                {
                    m_mainCtrl.SellPrice -= 10000;
                }
            }
        }

        /// <summary>
        /// The price is multiplied by 1.02 and rounded up, so it always rises by at least 1 on a
        /// positive price. For example, 10 becomes 11 because 10.2 rounds up.
        /// </summary>
        void OnSellPriceAddClick(UIControllerBase uCtrl)
        {
            m_mainCtrl.SellPrice = Mathf.CeilToInt(m_mainCtrl.SellPrice * m_growthRate);
        }

        /// <summary>
        /// The step is 2% of the price with a floor of 1, rounded up. For example, a price of 10
        /// gives 0.2, which is raised to 1, so the price becomes 9.
        /// </summary>
        void OnSellPriceReduceClick(UIControllerBase uCtrl)
        {
            float reduceCount = m_mainCtrl.SellPrice * (1 - m_ReductionRate);
            reduceCount = Mathf.Max(1, reduceCount);
            m_mainCtrl.SellPrice -= Mathf.CeilToInt(reduceCount);
        }

        /// <summary>
        /// The index moves forward and is clamped, so with two periods repeated clicks stay on the
        /// long one.
        /// </summary>
        void OnLimitDateAddClick(UIControllerBase uCtrl)
        {
            ++m_curPeriodIndex;
            m_curPeriodIndex = Mathf.Clamp(m_curPeriodIndex, 0, m_periodList.Count - 1);
            m_mainCtrl.Period = m_periodList[m_curPeriodIndex];
        }

        /// <summary>
        /// The index moves back and is clamped at 0, so it never goes past the short period.
        /// </summary>
        void OnLimitDateReduceClick(UIControllerBase uCtrl)
        {
            --m_curPeriodIndex;
            m_curPeriodIndex = Mathf.Clamp(m_curPeriodIndex, 0, m_periodList.Count - 1);
            m_mainCtrl.Period = m_periodList[m_curPeriodIndex];
        }

        /// <summary>
        /// A FakeLBStoreItem is built from either the re-shelve entry or the selected item, and the
        /// method does nothing when neither exists. If the simple-info task already shows the same
        /// type and config id, the reference is dropped and no new task opens. Otherwise the task
        /// opens with a detail button only when the item has detail info. All its events are then
        /// unregistered and only the enter-another-task event is subscribed.
        /// </summary>
        void OnItemIconButtonClick(UIControllerBase uCtrl)
        {
            FakeLBStoreItem fakeItem;
            if (m_reShelveItemFromOutSide != null)
            {
                var auctionItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(m_reShelveItemFromOutSide.m_auctionItemId);
                if (auctionItemInfo == null)
                    return;
                fakeItem = new FakeLBStoreItem(auctionItemInfo.ItemType, auctionItemInfo.ItemId, false, false, 1);
            }
            else
            {
                if (m_selectedItemIndex < 0)
                    return;
                var selectedItem = m_cachedStoreItemList[m_selectedItemIndex];
                fakeItem = new FakeLBStoreItem(selectedItem.GetItemType(), ClientStoreItemBaseHelper.GetItemConfigId(selectedItem.GetItemType(), selectedItem.GetConfigInfo<object>()),
                    selectedItem.IsBind(), false, 1);
            }
            if (m_itemSimpleInfoUITask != null && m_itemSimpleInfoUITask.IsTheSameItem(fakeItem.GetItemType(), fakeItem.GetConfgId()))
            {
                m_itemSimpleInfoUITask = null;
                return;
            }
            string buttonState = "OnlyDetail";
            if (!ClientStoreItemBaseHelper.IsItemHasDetailInfo(fakeItem))
            {
                buttonState = "NoButton";
            }
            Vector3 worldPos = m_mainCtrl.m_itemSimpleInfoDummyPos.position;
            m_itemSimpleInfoUITask = ItemSimpleInfoUITask.StartItemSimpleInfoUITask(fakeItem, m_currIntent, true, worldPos, buttonState, ItemSimpleInfoUITask.PositionType.UseInput, bUnregisterAllEvent: false, backgroundManager: m_backgroundManager, isNeedBlur: true, isNeedResume: true);
            if (m_itemSimpleInfoUITask != null)
            {
                m_itemSimpleInfoUITask.UnregisterAllEvent();
                m_itemSimpleInfoUITask.EventOnEnterAnotherTask += OnItemSimpleInfoUITaskEnterAnotherUITask;
            }
        }

        /// <summary>
        /// When the simple-info task moves on to another task, this task pauses as it would for a
        /// detail page, so it keeps its cache and selection on return.
        /// </summary>
        protected void OnItemSimpleInfoUITaskEnterAnotherUITask(string taskName)
        {
            m_itemSimpleInfoUITask = null;
            PauseWhenEnterItemDetailUITask();
        }

        /// <summary>
        /// 有些UITask通过显示的详情页进入
        /// 例如拍卖行
        /// </summary>
        void PauseWhenEnterItemDetailUITask()
        {
            // The flag must be set before Pause, because OnPause reads it. UseCache on this task's
            // own intent makes the next resume skip the list rebuild.
            m_enterItemDetailUITask = true;
            (CurrentIntent as UIIntentCustom).SetParam(ParamKeyUseCache, true);
            Pause();
        }

        /// <summary>
        /// Each hint button plays a named show state on the tip controller. A click on the tip
        /// background plays its close state.
        /// </summary>
        void OnPriceHintButtonClick(UIControllerBase uCtrl)
        {
            PlayUIProcess(GetTipUIProcess("ShowUnit"));
        }

        void OnPeriodHintButtonClick(UIControllerBase uCtrl)
        {
            PlayUIProcess(GetTipUIProcess("ShowUpperLimit"));
        }
        void OnCustodyHintButtonClick(UIControllerBase uCtrl)
        {
            PlayUIProcess(GetTipUIProcess("ShowCustodr"));
        }

        void OnTodayHintButtonClick(UIControllerBase uCtrl)
        {
            PlayUIProcess(GetTipUIProcess("ShowToday"));
        }

        void OnFreezingButtonClick(UIControllerBase uCtrl)
        {
            PlayUIProcess(GetTipUIProcess("ShowFreeze"));
        }

        void OnHintBackGroundButtonClick(PointerEventData pointerEventData, Action<PointerEventData> passEvent)
        {
            PlayUIProcess(GetTipUIProcess("Close"));
        }


        /// <summary>
        /// Returns the layer descriptors built in the constructor for the base class to load.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        /// <summary>
        /// Returns the controller descriptors built in the constructor.
        /// </summary>
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// Cast from GameManager's player context again on every access instead of being cached.
        /// </summary>
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
    }
}

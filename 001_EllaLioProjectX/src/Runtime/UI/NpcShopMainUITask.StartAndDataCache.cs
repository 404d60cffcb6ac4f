/*
 * Opens the NPC shop UI task in buy mode or one of two sell modes, and keeps its cached category
 * and type data up to date. Static starters build a returnable intent with parameters and start
 * the task, and GetShopNpc finds the station NPC that matches a shop flag. Start and resume set up
 * the pipeline context and turn on 3D layer blur. Pause and stop close panels and turn blur off,
 * and pause can also reset sorting, filters and selections. UpdateDataCache rebuilds a
 * category-to-type map, checks the selection against it, fills the data for the current mode, then
 * counts, sorts and filters.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Scene;
    using EllaLio.ZendaNex.Runtime.TaskNs;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using static EllaLio.ProjectX.Common.ConfigDataHelper;
    using EllaLio.ProjectX.PlayerContext;
    using EllaLio.Utils;
    using System;
    using System.Collections.Generic;
    using Debug = UnityEngine.Debug;

    public partial class NpcShopMainUITask : UITaskBase
    {
        /// <summary>
        /// Puts the requested category, type and background manager on the intent, so the task
        /// opens with that selection already in place.
        /// </summary>
        public static UITaskBase StartNpcShopMainUITaskWithFixedType(UIIntent returnIntent, string mode = "NpcShopMainUITaskMode_Buy", NpcShopItemCategory shopCatagory = NpcShopItemCategory.NpcShopItemCategory_Invalid, NpcShopItemType shopType = NpcShopItemType.NpcShopItemType_Invalid, IUIBackgroundManager backgroundManager = null)
        {
            UIIntentReturnable uiIntent = new UIIntentReturnable(returnIntent, TaskName, mode, null);
            uiIntent.SetParam(ParamKeyNpcShopCatagary, shopCatagory);
            uiIntent.SetParam(ParamKeyNpcShopType, shopType);
            uiIntent.SetParam(ParamKeyBackgroundManager, backgroundManager);
            // Only a mode that differs from NpcShopMainUITaskMode_Buy sets the automatic sell
            // flag. UpdateDataCache reads it into m_isShowAutomaticSellPanel, but only on the init
            // pipeline or on resume.
            if (mode != NpcShopMainUITaskMode_Buy)
            {
                uiIntent.SetParam(ParamKeyIsNeedAutomaticSell, true);
            }
            // No end callback is passed here, unlike the other two starters.
            return UIManager.Instance.StartUITask(uiIntent, true, false, null, null);
        }

        /// <summary>
        /// Always opens in buy mode. When an item is given, the shop type and category to preselect
        /// come from that item's store type and config id.
        /// </summary>
        public static UITaskBase StartNpcShopMainUITask_Defult(Action<bool> onEnd = null, UIIntent returnIntent = null, IUIBackgroundManager backgroundManager = null, ILBStoreItemClient selectedItem = null)
        {
            string mode = NpcShopMainUITaskMode_Buy;
            UIIntentReturnable uiIntent = new UIIntentReturnable(returnIntent, TaskName, mode, null);
            uiIntent.SetParam(ParamKeyBackgroundManager, backgroundManager);
            if (selectedItem != null)
            {
                StoreItemType itemType = selectedItem.GetItemType();
                // The config id comes from the item's type together with its config object. The
                // shop item type is then looked up from both values.
                int itemConfigId = ClientStoreItemBaseHelper.GetItemConfigId(itemType, selectedItem.GetConfigInfo<object>());
                int npcShopItemTypeFromItemTypeInfo = ClientStoreItemBaseHelper.GetNpcShopItemTypeFromItemTypeInfo(itemType, itemConfigId);
                ConfigDataNpcShopItemTypeInfo configDataNpcShopItemTypeInfo = ConfigDataLoader.GetConfigDataNpcShopItemTypeInfo(npcShopItemTypeFromItemTypeInfo);
                // The type is set even when the type config lookup fails. In that case no category
                // parameter is added at all.
                uiIntent.SetParam(ParamKeyNpcShopType, npcShopItemTypeFromItemTypeInfo);
                if (configDataNpcShopItemTypeInfo != null)
                {
                    uiIntent.SetParam(ParamKeyNpcShopCatagary, configDataNpcShopItemTypeInfo.Category);
                }
            }
            return UIManager.Instance.StartUITask(uiIntent, true, false, null, onEnd);
        }

        /// <summary>
        /// The sell mode depends on where the character is. A character that stays with the
        /// mothership sells from the item store; otherwise the sell is from the ship store.
        /// </summary>
        public static UITaskBase StartNpcShopMainUITask_TradeSale(Action<bool> onEnd = null, bool isLegal = false, UIIntent returnIntent = null, IUIBackgroundManager backgroundManager = null)
        {
            bool isStayWithMotherShip = ((ProjectXPlayerContext) GameManager.Instance.PlayerContext).GetLBCharacter().IsStayWithMotherShip();
            string mode = !isStayWithMotherShip ? NpcShopMainUITaskMode_SellFromShipStore : NpcShopMainUITaskMode_SellFromItemStore;
            UIIntentReturnable uiIntent = new UIIntentReturnable(returnIntent, TaskName, mode, null);
            // These two flags make UpdateDataCache choose the trade variants of the sell data.
            // GetNpcShopName also uses them to pick the shop name.
            uiIntent.SetParam(ParamKeyIsTradeSaleShop, true);
            uiIntent.SetParam(ParamKeySaleTradeLegalItem, isLegal);
            uiIntent.SetParam(ParamKeyBackgroundManager, backgroundManager);
            return UIManager.Instance.StartUITask(uiIntent, true, false, null, onEnd);
        }

        /// <summary>
        /// Returns the first NPC in the current station's list that matches, and reports through
        /// the bool whether one was found. The station comes from the current solar system and the
        /// character's space station id.
        /// </summary>
        private static bool GetShopNpc(out GDBSpaceStationNpcTalkerInfo shopNpc, int npcShopFlag = 0, bool isTardeSaleShop = false, bool isLegal = false, IUIBackgroundManager backgroundManager = null)
        {
            ProjectXPlayerContext playerContext = (ProjectXPlayerContext) GameManager.Instance.PlayerContext;
            GDBSpaceStationInfo gDBSpaceStationInfo = playerContext.GDBDataLoader.GetGDBSpaceStationInfo(playerContext.CurrSolarSystemInfo, playerContext.GetLBCharacter().GetSpaceStationId());
            shopNpc = null;
            foreach (GDBSpaceStationNpcTalkerInfo GDBtalks in gDBSpaceStationInfo.NpcList)
            {
                // Defaults stay Custom and None when a global NPC has no talker config, so such an
                // NPC fails every function-type and script-type test below.
                NpcFunctionType npcFunctionType = NpcFunctionType.NpcFunctionType_Custom;
                NpcTalkerScriptType none = NpcTalkerScriptType.NpcTalkerScriptType_None;
                // Global NPCs take their function and script types from talker config looked up by
                // ID. Other NPCs cast the raw values stored on the station entry.
                if (GDBtalks.IsGlobalNpc)
                {
                    ConfigDataNpcTalkerInfo configDataNpcTalkerInfo = ConfigDataLoader.GetConfigDataNpcTalkerInfo(GDBtalks.ID);
                    if (configDataNpcTalkerInfo != null)
                    {
                        npcFunctionType = configDataNpcTalkerInfo.FunctionType;
                        none = configDataNpcTalkerInfo.ScriptType;
                    }
                }
                else
                {
                    npcFunctionType = (NpcFunctionType) GDBtalks.FunctionType;
                    none = (NpcTalkerScriptType) GDBtalks.ScriptType;
                }
                // In trade sale mode each NPC either hits continue or breaks here, so the flag
                // bits below are never checked. A match needs a global NPC with the trade sale
                // script and a trade sale config whose IsLegal equals isLegal.
                if (isTardeSaleShop)
                {
                    if (!GDBtalks.IsGlobalNpc || (none != NpcTalkerScriptType.NpcTalkerScriptType_TradeSaleNpcShop))
                    {
                        continue;
                    }
                    ConfigDataTradeSaleNpcShopInfo configDataTradeSaleNpcShopInfo = ConfigDataLoader.GetConfigDataTradeSaleNpcShopInfo(GDBtalks.ID);
                    if ((configDataTradeSaleNpcShopInfo == null) || (configDataTradeSaleNpcShopInfo.IsLegal != isLegal))
                    {
                        continue;
                    }
                    shopNpc = GDBtalks;
                    break;
                }
                // Flag bits are tested in the order 1, 8, 4, 2, 0x10, and only the first bit that
                // is set decides the test. For example, flag 9 (1|8) matches only system shops,
                // and flag 0 matches nothing.
                if ((npcShopFlag & 1) > 0)
                {
                    if (npcFunctionType == NpcFunctionType.NpcFunctionType_SystemShop)
                    {
                        shopNpc = GDBtalks;
                        break;
                    }
                }
                else if ((npcShopFlag & 8) > 0)
                {
                    // Bit 8 needs both a faction shop function type and the faction credit script
                    // type.
                    if ((npcFunctionType == NpcFunctionType.NpcFunctionType_FactionShop) && (none == NpcTalkerScriptType.NpcTalkerScriptType_FactionCredit))
                    {
                        shopNpc = GDBtalks;
                        break;
                    }
                }
                else if ((npcShopFlag & 4) > 0)
                {
                    if (npcFunctionType == NpcFunctionType.NpcFunctionType_PanGalaNpcShop)
                    {
                        shopNpc = GDBtalks;
                        break;
                    }
                }
                else if ((npcShopFlag & 2) > 0)
                {
                    if (none == NpcTalkerScriptType.NpcTalkerScriptType_TradeBuyNpcShop)
                    {
                        shopNpc = GDBtalks;
                        break;
                    }
                }
                else if (((npcShopFlag & 0x10) > 0) && (none == NpcTalkerScriptType.NpcTalkerScriptType_GuildBaseSolarSystemSet))
                {
                    shopNpc = GDBtalks;
                    break;
                }
            }
            // No match, including an empty NPC list, logs an error and returns false with shopNpc
            // left null.
            if (shopNpc == null)
            {
                Debug.LogError("当前空间站没有相应npc");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks the server to start a dialog with the NPC, identified by its ID. onEnd gets true on
        /// result 0 and false on a non-zero result, after an error-code tip window is shown.
        /// </summary>
        private static void SendInStationNpcDialogStartReq(GDBSpaceStationNpcTalkerInfo shopNpc, Action<bool> onEnd = null)
        {
            InStationNpcDialogStartReqNetTask task = new InStationNpcDialogStartReqNetTask(shopNpc.ID);
            // The stop handler is attached before Start so the result is always observed. On a
            // network error, or if the stopped task is not this type, onEnd is never called.
            task.EventOnStop += new Action<Task>(delegate (Task stoppedTask) {
                InStationNpcDialogStartReqNetTask task2 = stoppedTask as InStationNpcDialogStartReqNetTask;
                if ((task2 != null) && !task2.IsNetworkError)
                {
                    if (task2.StartNpcDialogReqResult == 0)
                    {
                        if (onEnd != null)
                        {
                            onEnd(true);
                        }
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(task2.StartNpcDialogReqResult, true);
                        if (onEnd != null)
                        {
                            onEnd(false);
                        }
                    }
                }
            });
            task.Start(null, null);
        }

        /// <summary>
        /// True only while the task is running in buy mode and the NPC shop logic block has the
        /// default shop flag. All three conditions are required.
        /// </summary>
        public bool IsDefultNpcShopBuyMode()
        {
            return ((base.State == Task.TaskState.Running) && (this.m_currMode == NpcShopMainUITaskMode_Buy)) && PlayerCtx.GetLBNpcShop().CheckNpcShipFlag(NpcShopFlag.NpcShopFlag_DefaultNpcShop);
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            // Registers buy mode together with the two sell modes as the task's mode definitions.
            // This runs before the manager starts the task.
            base.RegisterModesDefine(NpcShopMainUITaskMode_Buy, new string[] { NpcShopMainUITaskMode_SellFromItemStore, NpcShopMainUITaskMode_SellFromShipStore });
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // A fresh pipeline context is taken on every start, and the init mask is set so that
            // the first pipeline run does a full update.
            this.m_currPipeLineCtx = this.GetPipeLineCtx();
            this.SetPipeLineMaskForInit();
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.StartUpdatePipeLine(intent, false, false, true, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // The resume flag makes UpdateDataCache re-read the intent flags and the selection
            // from the intent. The init mask is applied only when mask bit 8 has not already been
            // requested.
            this.m_currPipeLineCtx.m_isTaskResume = true;
            if (!this.m_currPipeLineCtx.IsNeedUpdate(8))
            {
                this.SetPipeLineMaskForInit();
            }
            UIIntentCustom custom = intent as UIIntentCustom;
            if (custom != null)
            {
                // A background manager carried on the resuming intent is told the shop is being
                // re-entered, and it is passed TaskName.
                this.m_backgroundManager = custom.GetClassParam<IUIBackgroundManager>(ParamKeyBackgroundManager);
                if (this.m_backgroundManager != null)
                {
                    this.m_backgroundManager.OnReEnterBackground(TaskName);
                }
            }
            // The main layer is pushed back only when it is not already in the scene stack, so it
            // is never pushed twice.
            if (base.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(base.MainLayer);
            }
            SceneManager.Instance.Enable3DLayerBlur(true);
            return base.StartUpdatePipeLine(intent, false, false, true, onPipelineEnd);
        }

        protected override void OnStop()
        {
            // Clears the main controller only if it was created, then turns blur off before the
            // base stop runs.
            this.CloseItemSimpleInfoPanel();
            if (this.m_mainCtrl != null)
            {
                this.m_mainCtrl.Clear();
            }
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnStop();
        }

        protected override void OnPause()
        {
            // Each pause closes the info panel, turns blur off and closes the category toggle
            // lists.
            this.CloseItemSimpleInfoPanel();
            SceneManager.Instance.Enable3DLayerBlur(false);
            if (this.m_mainCtrl != null)
            {
                this.m_mainCtrl.m_categoryToggleListCtrl.CloseAllCategoryTypeToggleItemList();
            }
            // When the flag is false, this pause keeps sorting, filters and selections and only
            // sets the flag back to true. The next pause then resets them unless the flag is
            // cleared again first.
            if (this.m_isNeedClearCacheOnPause)
            {
                this.m_sortState = NpcShopSortType.DefaultIdUp;
                // A new list replaces the old one instead of clearing it, so any other holder of
                // the old list keeps its contents. The default filter enables ranks T1, T2, T3 and
                // None.
                this.m_filterList = new List<NpcShopItemFilter>();
                this.m_filterList.Add(NpcShopItemFilter.RankFilter_T1);
                this.m_filterList.Add(NpcShopItemFilter.RankFilter_T2);
                this.m_filterList.Add(NpcShopItemFilter.RankFilter_T3);
                this.m_filterList.Add(NpcShopItemFilter.RankFilter_None);
                if (this.m_mainCtrl != null)
                {
                    this.m_mainCtrl.ResetFilterSelectState();
                }
                // Resets the category and type selections for all three modes to Invalid.
                // UpdateDataCache_UpdateSelectCategoryAndType then picks the first non-empty
                // category again.
                this.m_selectShopCategoryForBuy = NpcShopItemCategory.NpcShopItemCategory_Invalid;
                this.m_selectShopCategoryForItemStore = NpcShopItemCategory.NpcShopItemCategory_Invalid;
                this.m_selectShopCategoryForShipStore = NpcShopItemCategory.NpcShopItemCategory_Invalid;
                this.m_selectShopTypeForBuy = NpcShopItemType.NpcShopItemType_Invalid;
                this.m_selectShopTypeForItemStore = NpcShopItemType.NpcShopItemType_Invalid;
                this.m_selectShopTypeForShipStore = NpcShopItemType.NpcShopItemType_Invalid;
            }
            else
            {
                this.m_isNeedClearCacheOnPause = true;
            }
            base.OnPause();
        }

        /// <summary>
        /// Mask bit 8 suppresses loading dynamic resources. This method and IsNeedUpdateDataCache
        /// share that one test.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return !this.m_currPipeLineCtx.IsNeedUpdate(8);
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return !this.m_currPipeLineCtx.IsNeedUpdate(8);
        }

        protected override void UpdateDataCache()
        {
            // The background manager is refreshed on every cache update. The cast assumes the
            // current intent is a UIIntentCustom and would throw an InvalidCastException
            // otherwise.
            this.m_backgroundManager = ((UIIntentCustom) base.CurrentIntent).GetClassParam<IUIBackgroundManager>(ParamKeyBackgroundManager);
            // The trade flags, shop name and automatic sell flag are read from the intent only on
            // the init pipeline or on resume. Other updates keep the earlier values.
            if (this.m_currPipeLineCtx.m_isInitPipeLine || this.m_currPipeLineCtx.m_isTaskResume)
            {
                this.m_isTradeSaleShop = ((UIIntentCustom) base.CurrentIntent).GetStructParam<bool>(ParamKeyIsTradeSaleShop);
                this.m_isSaleTradeLegalItem = ((UIIntentCustom) base.CurrentIntent).GetStructParam<bool>(ParamKeySaleTradeLegalItem);
                this.m_npcShopName = this.GetNpcShopName(this.m_isTradeSaleShop, this.m_isSaleTradeLegalItem);
                this.m_isShowAutomaticSellPanel = ((UIIntentCustom) base.CurrentIntent).GetStructParam<bool>(ParamKeyIsNeedAutomaticSell);
            }
            // Order matters here. The category map must be rebuilt before the selection is checked
            // against it, and the mode data must exist before category counts, sorting and
            // filtering run.
            this.UpdateDataCache_UpdateCategoryAndType();
            this.UpdateDataCache_UpdateSelectCategoryAndType();
            this.UpdateDataCache_CleanAllSelectedItem();
            // Both sell modes split on m_isTradeSaleShop. An unknown mode fills no mode data, but
            // counts, sorting and filtering still run.
            switch (this.m_currMode)
            {
                case NpcShopMainUITaskMode_Buy:
                    this.UpdateDataCache_BuyMode();
                    break;

                case NpcShopMainUITaskMode_SellFromShipStore:
                    if (!this.m_isTradeSaleShop)
                    {
                        this.UpdateDataCache_SellFromShipStore();
                        break;
                    }
                    this.UpdateDataCache_TradeSellFromShipStore();
                    break;

                case NpcShopMainUITaskMode_SellFromItemStore:
                    if (!this.m_isTradeSaleShop)
                    {
                        this.UpdateDataCache_SellFromItemStore();
                        break;
                    }
                    this.UpdateDataCache_TradeSellFromItemStore();
                    break;

                default:
                    break;
            }
            this.UpdateDataCache_UpdateCategoryCount();
            this.UpdateDataCache_SortAndFilter();
        }

        /// <summary>
        /// Keeps the current mode's selected category and type consistent with
        /// m_categoryToTypeDict. On init or resume it first takes the selection from the intent.
        /// </summary>
        protected void UpdateDataCache_UpdateSelectCategoryAndType()
        {
            if (this.m_currPipeLineCtx.m_isInitPipeLine || this.m_currPipeLineCtx.m_isTaskResume)
            {
                this.SetSelectShopTypeFromIntent();
            }
            NpcShopItemCategory currModeSelectCategory = this.GetCurrModeSelectCategory();
            int currModeSelectType = (int) this.GetCurrModeSelectType();
            // If the category exists but lacks the selected type, the first type in its list is
            // selected, which is the smallest because lists are sorted. For example, types [3,7]
            // with type 5 selected give 3. An empty list leaves the type unchanged.
            if (this.m_categoryToTypeDict.ContainsKey(currModeSelectCategory))
            {
                List<int> selectedCategoryTypes = this.m_categoryToTypeDict[currModeSelectCategory];
                if (!selectedCategoryTypes.Contains(currModeSelectType) && (selectedCategoryTypes.Count > 0))
                {
                    this.SetCurrModeSelectType(selectedCategoryTypes[0]);
                }
            }
            else if (this.m_categoryToTypeDict.Count > 0)
            {
                using (Dictionary<NpcShopItemCategory, List<int>>.Enumerator enumerator = this.m_categoryToTypeDict.GetEnumerator())
                {
                    while (true)
                    {
                        if (!enumerator.MoveNext())
                        {
                            break;
                        }
                        KeyValuePair<NpcShopItemCategory, List<int>> pair = enumerator.Current;
                        List<int> categoryTypes = this.m_categoryToTypeDict[pair.Key];
                        if (categoryTypes.Count > 0)
                        {
                            this.SetCurrModeSelectCategory(pair.Key);
                            this.SetCurrModeSelectType(categoryTypes[0]);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the maps only when mask bit 4 is set; otherwise both maps are left untouched.
        /// Each mode fills a new item list and passes it to the matching builder.
        /// </summary>
        protected void UpdateDataCache_UpdateCategoryAndType()
        {
            if (this.m_currPipeLineCtx.IsNeedUpdate(4))
            {
                // Each branch replaces the map with a new dictionary, so Clear only matters when
                // the mode is null or unknown. In that case the map stays empty.
                this.m_categoryToTypeDict.Clear();
                string currMode = this.m_currMode;
                if (currMode != null)
                {
                    if (!(currMode == NpcShopMainUITaskMode_Buy))
                    {
                        if (currMode == NpcShopMainUITaskMode_SellFromShipStore)
                        {
                            List<NpcShopItemUIInfo> itemList = new List<NpcShopItemUIInfo>();
                            if (this.m_isTradeSaleShop)
                            {
                                // Trade sale items are all listed without a sale check. Each uses
                                // its trade item id as a Normal store item.
                                List<TradeNpcShopItemInfo> currTradeNpcShopItemInfos = ((LogicBlockTradeClient) PlayerCtx.GetLBTrade()).GetCurrTradeNpcShopItemInfos();
                                using (List<TradeNpcShopItemInfo>.Enumerator enumerator = currTradeNpcShopItemInfos.GetEnumerator())
                                {
                                    while (enumerator.MoveNext())
                                    {
                                        TradeNpcShopItemInfo current = enumerator.Current;
                                        NpcShopItemUIInfo item = new NpcShopItemUIInfo {
                                            m_itemConfigId = current.m_tradeItemId,
                                            m_itemType = StoreItemType.StoreItemType_Normal
                                        };
                                        itemList.Add(item);
                                    }
                                }
                            }
                            else
                            {
                                List<LBShipStoreItemBase> shipStoreItemList = ((LogicBlockShipCompItemStoreClient) PlayerCtx.GetLBCharacter().GetCurrShip().GetLBShipItemStore()).GetShipStoreItemList();
                                using (List<LBShipStoreItemBase>.Enumerator enumerator3 = shipStoreItemList.GetEnumerator())
                                {
                                    while (enumerator3.MoveNext())
                                    {
                                        float itemPrice;
                                        LBShipStoreItemBase current = enumerator3.Current;
                                        // Only ship store items that pass the sale check are
                                        // listed. The price returned through the out argument is
                                        // not used here.
                                        if (this.CheckItemCanSaleInNpcShop(current.GetItemType(), current.GetItemConf<object>(), current.GetConfigId(), out itemPrice, false, NpcShopItemType.NpcShopItemType_Invalid))
                                        {
                                            NpcShopItemUIInfo item = new NpcShopItemUIInfo {
                                                m_itemConfigId = current.GetConfigId(),
                                                m_itemType = current.GetItemType()
                                            };
                                            itemList.Add(item);
                                        }
                                    }
                                }
                            }
                            this.m_categoryToTypeDict = this.UpdateDataCache_UpdateCategoryAndTypeForSellMode(itemList);
                        }
                        else if (currMode == NpcShopMainUITaskMode_SellFromItemStore)
                        {
                            List<NpcShopItemUIInfo> saleItemList = new List<NpcShopItemUIInfo>();
                            if (this.m_isTradeSaleShop)
                            {
                                List<TradeNpcShopItemInfo> currTradeNpcShopItemInfos = ((LogicBlockTradeClient) PlayerCtx.GetLBTrade()).GetCurrTradeNpcShopItemInfos();
                                using (List<TradeNpcShopItemInfo>.Enumerator enumerator4 = currTradeNpcShopItemInfos.GetEnumerator())
                                {
                                    while (enumerator4.MoveNext())
                                    {
                                        TradeNpcShopItemInfo current = enumerator4.Current;
                                        NpcShopItemUIInfo item = new NpcShopItemUIInfo {
                                            m_itemConfigId = current.m_tradeItemId,
                                            m_itemType = StoreItemType.StoreItemType_Normal
                                        };
                                        saleItemList.Add(item);
                                    }
                                }
                            }
                            else
                            {
                                // Item store entries go through the same sale check, with default
                                // arguments, before they are listed.
                                List<LBStoreItemClient> itemList = ((LogicBlockItemStoreClient) PlayerCtx.GetLBItemStore()).GetItemList();
                                using (List<LBStoreItemClient>.Enumerator enumerator5 = itemList.GetEnumerator())
                                {
                                    while (enumerator5.MoveNext())
                                    {
                                        float itemPrice;
                                        LBStoreItemClient p = enumerator5.Current;
                                        if (this.CheckItemCanSaleInNpcShop(p.GetItemType(), p.GetConfigInfo<object>(), p.GetConfId(), out itemPrice, false, NpcShopItemType.NpcShopItemType_Invalid))
                                        {
                                            NpcShopItemUIInfo item = new NpcShopItemUIInfo {
                                                m_itemConfigId = p.GetConfId(),
                                                m_itemType = p.GetItemType()
                                            };
                                            saleItemList.Add(item);
                                        }
                                    }
                                }
                            }
                            this.m_categoryToTypeDict = this.UpdateDataCache_UpdateCategoryAndTypeForSellMode(saleItemList);
                        }
                    }
                    else
                    {
                        // Buy mode builds from every item currently on sale and does not apply the
                        // sale check.
                        this.m_categoryToTypeDict = this.UpdateDataCache_UpdateCategoryAndTypeForBuyMode(LBNpcShopClient.GetAllCurrSaleItemList());
                    }
                }
                // Fills the reverse type-to-category map. Entries are only added or overwritten
                // here, so types from earlier builds keep their old entries.
                using (Dictionary<NpcShopItemCategory, List<int>>.Enumerator enumerator6 = this.m_categoryToTypeDict.GetEnumerator())
                {
                    while (true)
                    {
                        if (!enumerator6.MoveNext())
                        {
                            break;
                        }
                        KeyValuePair<NpcShopItemCategory, List<int>> pair = enumerator6.Current;
                        if (pair.Value != null)
                        {
                            foreach (int shopItemType in pair.Value)
                            {
                                this.m_typeToCategoryDict[shopItemType] = pair.Key;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives every category except Invalid and Max a list, even an empty one. Each item's shop
        /// type is looked up from its config, the pair's key, and filed under its category in
        /// ascending order without duplicates.
        /// </summary>
        protected Dictionary<NpcShopItemCategory, List<int>> UpdateDataCache_UpdateCategoryAndTypeForBuyMode(List<KeyValuePair<int, int>> itemList)
        {
            Dictionary<NpcShopItemCategory, List<int>> dictionary = new Dictionary<NpcShopItemCategory, List<int>>(new CommonEnumComparerUtil.NpcShopItemCategoryComparer());
            foreach (NpcShopItemCategory category in Enum.GetValues(typeof(NpcShopItemCategory)))
            {
                if ((category != NpcShopItemCategory.NpcShopItemCategory_Invalid) && (category != NpcShopItemCategory.NpcShopItemCategory_Max))
                {
                    dictionary.Add(category, new List<int>());
                }
            }
            using (List<KeyValuePair<int, int>>.Enumerator enumerator2 = itemList.GetEnumerator())
            {
                while (true)
                {
                    if (!enumerator2.MoveNext())
                    {
                        break;
                    }
                    ConfigDataNpcShopItemInfo configDataNpcShopItemInfo = ConfigDataLoader.GetConfigDataNpcShopItemInfo(enumerator2.Current.Key);
                    NpcShopItemCategory itemCategory = ConfigDataLoader.GetConfigDataNpcShopItemTypeInfo(configDataNpcShopItemInfo.ShopItemType).Category;
                    // A category of Invalid or Max has no key here, so the dictionary indexer
                    // would throw KeyNotFoundException.
                    List<int> typeList = dictionary[itemCategory];
                    if (typeList.Count == 0)
                    {
                        typeList.Add(configDataNpcShopItemInfo.ShopItemType);
                        continue;
                    }
                    // index stays -1 when an equal value is found, which skips the insert. scanIndex
                    // reaches Count only when every element is smaller, so the value is appended.
                    int index = -1;
                    int scanIndex = 0;
                    // Example with the list [2,5,9]. Inserting 7 scans 2 and 5, stops at 9 with
                    // index 2 and gives [2,5,7,9]. Inserting 12 ends with scanIndex 3, equal to
                    // Count, and appends. Inserting 5 breaks with index -1 and adds nothing.
                    while (true)
                    {
                        int existingType = typeList[scanIndex];
                        if (existingType == configDataNpcShopItemInfo.ShopItemType)
                        {
                            break;
                        }
                        if (existingType > configDataNpcShopItemInfo.ShopItemType)
                        {
                            index = scanIndex;
                            break;
                        }
                        int nextIndex = scanIndex + 1;
                        scanIndex = nextIndex;
                        if (nextIndex >= typeList.Count)
                        {
                            break;
                        }
                    }
                    if (scanIndex == typeList.Count)
                    {
                        index = typeList.Count;
                    }
                    if (index != -1)
                    {
                        typeList.Insert(index, configDataNpcShopItemInfo.ShopItemType);
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Uses the same layout as the buy builder. Here the shop type comes from each item's store
        /// type and config id, and the value stored is the type config's ID.
        /// </summary>
        protected Dictionary<NpcShopItemCategory, List<int>> UpdateDataCache_UpdateCategoryAndTypeForSellMode(List<NpcShopItemUIInfo> itemList)
        {
            Dictionary<NpcShopItemCategory, List<int>> dictionary = new Dictionary<NpcShopItemCategory, List<int>>(new CommonEnumComparerUtil.NpcShopItemCategoryComparer());
            foreach (NpcShopItemCategory category in Enum.GetValues(typeof(NpcShopItemCategory)))
            {
                if ((category != NpcShopItemCategory.NpcShopItemCategory_Invalid) && (category != NpcShopItemCategory.NpcShopItemCategory_Max))
                {
                    dictionary.Add(category, new List<int>());
                }
            }
            using (List<NpcShopItemUIInfo>.Enumerator enumerator2 = itemList.GetEnumerator())
            {
                while (true)
                {
                    if (!enumerator2.MoveNext())
                    {
                        break;
                    }
                    NpcShopItemUIInfo itemUIInfo = enumerator2.Current;
                    ConfigDataNpcShopItemTypeInfo configDataNpcShopItemTypeInfo = ConfigDataLoader.GetConfigDataNpcShopItemTypeInfo(ClientStoreItemBaseHelper.GetNpcShopItemTypeFromItemTypeInfo(itemUIInfo.m_itemType, itemUIInfo.m_itemConfigId));
                    // Items whose shop type has no config are skipped, so they add no type to any
                    // category.
                    if (configDataNpcShopItemTypeInfo == null)
                    {
                        continue;
                    }
                    NpcShopItemCategory category = configDataNpcShopItemTypeInfo.Category;
                    List<int> typeList = dictionary[category];
                    if (typeList.Count == 0)
                    {
                        typeList.Add(configDataNpcShopItemTypeInfo.ID);
                        continue;
                    }
                    // The same ascending, duplicate-free insert is used. For example, inserting 1
                    // into [4] breaks at index 0 and gives [1,4].
                    int index = -1;
                    int scanIndex = 0;
                    while (true)
                    {
                        int existingTypeId = typeList[scanIndex];
                        if (existingTypeId == configDataNpcShopItemTypeInfo.ID)
                        {
                            break;
                        }
                        if (existingTypeId > configDataNpcShopItemTypeInfo.ID)
                        {
                            index = scanIndex;
                            break;
                        }
                        int nextIndex = scanIndex + 1;
                        scanIndex = nextIndex;
                        if (nextIndex >= typeList.Count)
                        {
                            break;
                        }
                    }
                    if (scanIndex == typeList.Count)
                    {
                        index = typeList.Count;
                    }
                    if (index != -1)
                    {
                        typeList.Insert(index, configDataNpcShopItemTypeInfo.ID);
                    }
                }
            }
            return dictionary;
        }
    }
}

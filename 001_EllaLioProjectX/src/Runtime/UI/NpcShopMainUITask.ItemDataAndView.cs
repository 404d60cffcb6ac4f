/*
 * Builds the item lists for an NPC shop screen in four modes: buying, selling from the ship store,
 * selling from the item store, and trade selling. It also collects the icon resources those lists
 * need, wires the main controller's events and refreshes the view. Each step checks the pipeline
 * context with IsNeedUpdate and does its work only when that kind of data is flagged. The steps
 * share several members: m_currShopItemList, m_currShopAutomaticItemList,
 * m_categoryToItemCountDict and m_currSelectedItemList, which each mode method re-points at that
 * mode's own selection list. The icon collection reads the shop and automatic lists, so the cache
 * update methods must fill those lists first.
 */
#region Using Declarations

using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ConfigData;
#endregion


namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class NpcShopMainUITask : UITaskBase
    {
        #region UITaskDataCacheUpdate

        /// <summary>
        /// Sets up buy mode. The sale list is rebuilt only when BuyModeChanged is flagged. After
        /// that, a default NPC shop also refreshes its automatic-sale list.
        /// </summary>
        protected void UpdateDataCache_BuyMode()
        {
            // Re-points the current selection at the buy-mode selection. Later code that works on
            // m_currSelectedItemList therefore acts on what the player picked to buy.
            m_currSelectedItemList = m_currSelectedBuyItemList;

            if (m_currPipeLineCtx.IsNeedUpdate(PipeLineDataCacheType.BuyModeChanged))
            {
                m_currShopItemList.Clear();
                // If no valid shop item type is selected, the list is left empty and the method
                // returns at once. This also skips the automatic-sale refresh further down.
                if (GetCurrModeSelectType() == NpcShopItemType.NpcShopItemType_Invalid)
                {
                    return;
                }
                // Each entry pairs a shop item config id (Key) with the count on sale (Value). The
                // config id is resolved to the item's config on the next line.
                var npcShopList = LBNpcShopClient.GetCurrSaleItemList((int)GetCurrModeSelectType());
                foreach (var kp in npcShopList)
                {
                    var configData = ConfigDataLoader.GetConfigDataNpcShopItemInfo(kp.Key);
                    var isBind = GetNpcShopItemBindInfo(configData);
                    var selectedItem = GetPlayerSelectedItem(configData.Type, configData.ConfigID, isBind);
                    var count = kp.Value;
                    if (selectedItem != null)
                    {
                        // The amount shown is the stock minus what the player has already
                        // selected. For example, 10 on sale with 3 already selected shows 7.
                        count = kp.Value - selectedItem.m_itemNum;
                    }

                    // The "already have" count adds the mother-ship item store count to the
                    // current ship's count. The ship count sums frozen and non-frozen entries
                    // alike, because noDifferenceIsFreezing is true.
                    m_currShopItemList.Add(new NpcShopItemUIInfo { 
                            m_shopItemConfigData = configData, 
                            m_itemConfigId = configData.ConfigID, 
                            m_itemType = configData.Type, 
                            m_itemStoreIndex = -1, 
                            m_itemNum = count, 
                            m_itemIsBind = isBind,
                            m_price = configData.Price,
                            m_currencyType = configData.CurrencyType,
                            m_itemAlreadyHaveCount = GetStoreItemAlreadyHaveCount(configData.Type, configData.ConfigID) + GetShipItemAlreadyHaveCount(configData.Type, configData.ConfigID, isBind, false, true),
                    });

                }
            }

            // For a default NPC shop, the automatic-sale list comes from the item store when the
            // character stays with the mother ship. Otherwise it comes from the current ship's
            // store, but only if there is a ship.
            if (PlayerCtx.GetLBNpcShop().CheckNpcShipFlag(NpcShopFlag.NpcShopFlag_DefaultNpcShop))
            {
                if (PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
                {
                    UpdateDataCache_AutomaticItemSotre();
                }
                else if (PlayerCtx.GetLBCharacter().GetCurrShip() != null)
                {
                    UpdateDataCache_AutomaticShipSotre();
                }
            }
        }

        private int GetStoreItemAlreadyHaveCount(StoreItemType itemType, int configID)
        {
            return PlayerCtx.GetLBItemStore().GetMSStoreItemCountById(itemType, configID);
        }

        /// <summary>
        /// Counts matching ship-store entries (same item type, config id and bind state) on the
        /// character's current ship. It returns 0 while the character stays with the mother ship,
        /// and also when there is no ship or the ship has no store.
        /// </summary>
        private int GetShipItemAlreadyHaveCount(StoreItemType itemType, int configID, bool isBind, bool isFreezing = false, bool noDifferenceIsFreezing = true)
        {
            int count = 0;
            if (!PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                var staticShip = PlayerCtx.GetLBCharacter().GetCurrShip();

                if(staticShip == null || staticShip.GetLBShipItemStore() == null)
                {
                    return count;
                }

                var shipStoreItemList = staticShip.GetLBShipItemStore().GetShipStoreItemList();

                
                foreach (var item in shipStoreItemList)
                {
                    if (item.GetItemType() == itemType && item.GetConfigId() == configID && item.IsBind() == isBind)
                    {
                        // In merged mode every matching entry is summed. For example, a frozen
                        // stack of 4 and a normal stack of 6 give 10.
                        if (noDifferenceIsFreezing)
                        {
                            count = count + item.GetItemCount();
                        }
                        else
                        {
                            if (item.IsFreezing() == isFreezing)
                            {
                                // In split mode the method returns the count of the first matching
                                // entry whose freezing state equals isFreezing, with no summing.
                                // With the stacks above and isFreezing true, it gives 4. If no
                                // entry matches, it returns 0.
                                return item.GetItemCount();
                            }
                        }
                    } 
                }
            }
            return count;
        }

        /// <summary>
        /// Sets up selling from the current ship's store. Unlike buy mode, the automatic-sale
        /// refresh runs before the invalid-type early return, so it happens even when no shop item
        /// type is selected.
        /// </summary>
        protected void UpdateDataCache_SellFromShipStore()
        {
            m_currSelectedItemList = m_currSelectSellFromShipStoreList;

            if (PlayerCtx.GetLBNpcShop().CheckNpcShipFlag(NpcShopFlag.NpcShopFlag_DefaultNpcShop))
            {
                UpdateDataCache_AutomaticShipSotre();
            }
            else
            {
                // Shops that are not default NPC shops never show the automatic-sale panel in this
                // mode.
                m_isShowAutomaticSellPanel = false;
            }

            if (m_currPipeLineCtx.IsNeedUpdate(PipeLineDataCacheType.BuyModeChanged))
            {
                m_currShopItemList.Clear();
                if (GetCurrModeSelectType() == NpcShopItemType.NpcShopItemType_Invalid)
                {
                    return;
                }
                var tempShip = PlayerCtx.GetLBCharacter().GetCurrShip();
                // With no current ship, the sale list stays empty after the Clear above.
                if (tempShip != null)
                {
                    var shipStoreList = tempShip.GetLBShipItemStore().GetShipStoreItemList();
                    float sellPrice;
                    foreach (var item in shipStoreList)
                    {
                        // Only items that pass the NPC shop sale check are listed, and the check
                        // also returns the sell price. This call passes true plus the ship-store
                        // shop type, while the automatic-sale calls pass false and no shop type.
                        if (
                            !CheckItemCanSaleInNpcShop(item.GetItemType(), 
                                                       item.GetItemConf<object>(), 
                                                       item.GetConfigId(),
                                                       out sellPrice,
                                                       true,
                                                       m_selectShopTypeForShipStore))
                        {
                            continue;
                        }

                        m_currShopItemList.Add(CreateNpcShopItemFromShipStore(item, sellPrice));
                    }
                    
                }
            }

        }

        /// <summary>
        /// Mirrors the ship-store sell mode for the mother-ship item store. It refreshes the
        /// automatic item-store list, or hides the panel, and then rebuilds the sale list from the
        /// item store's items.
        /// </summary>
        protected void UpdateDataCache_SellFromItemStore()
        {
            m_currSelectedItemList = m_currSelectSellFromItemStoreList;

            if (PlayerCtx.GetLBNpcShop().CheckNpcShipFlag(NpcShopFlag.NpcShopFlag_DefaultNpcShop))
            {
                UpdateDataCache_AutomaticItemSotre();
            }
            else
            {
                m_isShowAutomaticSellPanel = false;
            }

            if (m_currPipeLineCtx.IsNeedUpdate(PipeLineDataCacheType.BuyModeChanged))
            {
                m_currShopItemList.Clear();
                if (GetCurrModeSelectType() == NpcShopItemType.NpcShopItemType_Invalid)
                {
                    return;
                }
                var itemStoreList = (PlayerCtx.GetLBItemStore() as LogicBlockItemStoreClient).GetItemList();
                // A null item list leaves the sale list empty.
                if (itemStoreList != null)
                {
                    float sellPrice;
                    foreach (var item in itemStoreList)
                    {
                        if (
                            !CheckItemCanSaleInNpcShop(item.GetItemType(), 
                                                       item.GetConfigInfo<object>(), 
                                                       item.GetConfId(), 
                                                       out sellPrice, 
                                                       true,
                                                       m_selectShopTypeForItemStore))
                        {
                            continue;
                        }

                        m_currShopItemList.Add(CreateNpcShopItemFromItemStore(item, sellPrice));
                    }
                }
            }

        }

        /// <summary>
        /// Trade selling for the ship store. The list comes from the trade logic's current trade
        /// entries rather than from the ship's inventory, and each entry carries the price from its
        /// trade info. Trade modes do no automatic-sale refresh.
        /// </summary>
        protected void UpdateDataCache_TradeSellFromShipStore()
        {
            m_currSelectedItemList = m_currSelectSellFromShipStoreList;

            if (m_currPipeLineCtx.IsNeedUpdate(PipeLineDataCacheType.BuyModeChanged))
            {
                m_currShopItemList.Clear();
                if (GetCurrModeSelectType() == NpcShopItemType.NpcShopItemType_Invalid)
                {
                    return;
                }
                var itemTrade = ((LogicBlockTradeClient)PlayerCtx.GetLBTrade()).GetCurrTradeNpcShopItemInfos();
                if (itemTrade != null)
                {
                    foreach (var item in itemTrade)
                    {
                        // Each trade item id is treated as a normal store item to find its NPC
                        // shop item type. Only entries matching the type selected for the ship
                        // store are listed.
                        var itemSaleType = ClientStoreItemBaseHelper.GetNpcShopItemTypeFromItemTypeInfo(
                            StoreItemType.StoreItemType_Normal, item.m_tradeItemId);
                        if (itemSaleType == (int)m_selectShopTypeForShipStore)
                        {
                            m_currShopItemList.Add(CreateNpcShopItemFromShipStoreWithID(item.m_tradeItemId, item.m_price));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same as the ship-store trade mode, but it filters trade entries against the type
        /// selected for the item store and builds item-store entries.
        /// </summary>
        protected void UpdateDataCache_TradeSellFromItemStore()
        {
            m_currSelectedItemList = m_currSelectSellFromItemStoreList;

            if (m_currPipeLineCtx.IsNeedUpdate(PipeLineDataCacheType.BuyModeChanged))
            {
                m_currShopItemList.Clear();
                if (GetCurrModeSelectType() == NpcShopItemType.NpcShopItemType_Invalid)
                {
                    return;
                }
                var itemTrade = ((LogicBlockTradeClient)PlayerCtx.GetLBTrade()).GetCurrTradeNpcShopItemInfos();
                if (itemTrade != null)
                {
                    foreach (var item in itemTrade)
                    {
                        var itemSaleType = ClientStoreItemBaseHelper.GetNpcShopItemTypeFromItemTypeInfo(
                            StoreItemType.StoreItemType_Normal, item.m_tradeItemId);
                        if (itemSaleType == (int)m_selectShopTypeForItemStore)
                        {
                            m_currShopItemList.Add(CreateNpcShopItemFromItemStoreWithID(item.m_tradeItemId, item.m_price));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Recounts sellable items per category for the category buttons. It always reads the
        /// mother-ship item store, whatever the current mode, and only when BuyModeChanged is
        /// flagged.
        /// </summary>
        protected void UpdateDataCache_UpdateCategoryCount()
        {
            //更新CategoryItem的物品数量
            if (!m_currPipeLineCtx.IsNeedUpdate(PipeLineDataCacheType.BuyModeChanged))
            {
                return;
            }
            m_categoryToItemCountDict.Clear();
            if (GetCurrModeSelectType() == NpcShopItemType.NpcShopItemType_Invalid)
            {
                return;
            }
            var itemStoreList =( PlayerCtx.GetLBItemStore() as LogicBlockItemStoreClient).GetItemList();
            if (itemStoreList == null)
            {
                return;
            }
            foreach (var item in itemStoreList)
            {
                var configData = item.GetConfigInfo<object>();
                if (configData == null)
                {
                    continue;
                }
                if (!ClientStoreItemBaseHelper.CanSale(item.GetItemType()))
                {
                    continue;
                }
                // Items with a sale price of 0 are not counted, just like item types that cannot
                // be sold at all.
                var itemSalePrice = ClientStoreItemBaseHelper.GetItemSalePrice(item);
                if (itemSalePrice == 0)
                {
                    continue;
                }

                var selectedItem = GetPlayerSelectedItem(item.GetItemType(), item.GetConfId(), item.IsBind());
                var numItem = item.GetItemCount();
                if (selectedItem != null)
                {
                    // The count excludes amounts already selected. For example, a stack of 8 with
                    // 2 selected contributes 6.
                    numItem = item.GetItemCount() - selectedItem.m_itemNum;
                }

                var typeInfo = ConfigDataLoader.GetConfigDataNpcShopItemTypeInfo(
                    ClientStoreItemBaseHelper.GetNpcShopItemTypeFromItemTypeInfo(item.GetItemType(), item.GetConfId()));

                // Items whose NPC shop item type has no type info are not counted. The counts of
                // all other items add up per category; for example, 6 and 4 in the same category
                // give 10.
                if (typeInfo != null )
                {//只计算显示关联categoryid有效的物品  
                    if (!m_categoryToItemCountDict.ContainsKey(typeInfo.Category))
                    {
                        m_categoryToItemCountDict[typeInfo.Category] = 0;
                    }
                    m_categoryToItemCountDict[typeInfo.Category] += numItem;
                }

            }
        }
        /// <summary>
        /// When the pipeline is first set up or the task resumes, all four selection lists are
        /// emptied. A CleanAllSelectedItem request empties only the list m_currSelectedItemList
        /// currently points at, which is the active mode's selection.
        /// </summary>
        protected void UpdateDataCache_CleanAllSelectedItem()
        {
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                m_currSelectedItemList.Clear();
                m_currSelectedBuyItemList.Clear();
                m_currSelectSellFromItemStoreList.Clear();
                m_currSelectSellFromShipStoreList.Clear();
            }
            if (m_currPipeLineCtx.IsNeedUpdate(PipeLineDataCacheType.CleanAllSelectedItem))
            {
                m_currSelectedItemList.Clear();
            }
        }
        /// <summary>
        /// The filter runs first, and then the list is sorted, so the ordering applies to the list
        /// as the filter leaves it.
        /// </summary>
        protected void UpdateDataCache_SortAndFilter()
        {
            NpcShopItemListFilter();
            m_currShopItemList.Sort(NpcShopItemListSortCompare);
        }

        /// <summary>
        /// Rebuilds the automatic-sale list from the item store while the automatic panel is shown,
        /// or when the sale mode changes. An item is listed only if it passes the sale check and
        /// its config id is marked for automatic sale.
        /// </summary>
        protected void UpdateDataCache_AutomaticItemSotre()
        {
            if (m_isShowAutomaticSellPanel || m_currPipeLineCtx.IsNeedUpdate(PipeLineDataCacheType.SaleModeChanged))
            {
                m_currShopAutomaticItemList.Clear();

                var itemStoreList = (PlayerCtx.GetLBItemStore() as LogicBlockItemStoreClient).GetItemList();
                if (itemStoreList != null)
                {
                    foreach (var item in itemStoreList)
                    {
                        float sellPrice;
                        if (!CheckItemCanSaleInNpcShop(item.GetItemType(),
                                                       item.GetConfigInfo<object>(),
                                                       item.GetConfId(),
                                                       out sellPrice,
                                                       false))
                        {
                            continue;
                        }
                        var isAuto = ClientStoreItemBaseHelper.IsAutomaticSaleItem(item.GetConfId());
                        if (!isAuto)
                        {
                            continue;
                        }
                        m_currShopAutomaticItemList.Add(CreateNpcShopItemFromItemStore(item, sellPrice));
                    }
                }
            }
        }

        /// <summary>
        /// The ship-store version of the automatic-sale rebuild. With no current ship, the list
        /// stays empty after the Clear.
        /// </summary>
        protected void UpdateDataCache_AutomaticShipSotre()
        {
            if (m_isShowAutomaticSellPanel || m_currPipeLineCtx.IsNeedUpdate(PipeLineDataCacheType.SaleModeChanged))
            {
                m_currShopAutomaticItemList.Clear();
                var tempShip = PlayerCtx.GetLBCharacter().GetCurrShip();
                if (tempShip != null)
                {
                    var shipStoreList = tempShip.GetLBShipItemStore().GetShipStoreItemList();

                    foreach (var item in shipStoreList)
                    {
                        float sellPrice;
                        if (!CheckItemCanSaleInNpcShop(item.GetItemType(),
                                                       item.GetItemConf<object>(),
                                                       item.GetConfigId(),
                                                       out sellPrice,
                                                       false))
                        {
                            continue;
                        }
                        var isAuto = ClientStoreItemBaseHelper.IsAutomaticSaleItem(item.GetConfigId());
                        if (!isAuto)
                        {
                            continue;
                        }
                        m_currShopAutomaticItemList.Add(CreateNpcShopItemFromShipStore( item, sellPrice));
                    }
                }
            }
        }

        #endregion UITaskDataCacheUpdate

        #region 动态加载资源

        /// <summary>
        /// Gathers icon paths to load before the view updates. The common item icons and every
        /// category's custom icon are collected only on first setup or resume. The currency and
        /// faction icons are collected every time, and the rest depends on the mode.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resList = new List<string>();
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resList);
                //收集npcshop中category中自定义图标
                var npcShopItemCategoryDict = ConfigDataLoader.GetAllConfigDataNpcShopItemCategoryInfo();
                foreach (var kp in npcShopItemCategoryDict)
                {
                    var iconRes = kp.Value.IconRes;
                    if (!string.IsNullOrEmpty(iconRes))
                    {
                        // A category icon name is turned into a full path under the common UI
                        // image folder. Categories with an empty IconRes are skipped.
                        var resFullName = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/", iconRes);
                        resList.Add(resFullName);
                    }
                }

            }

            CollectAllDynamicResForLoad_CurrenyAndFaction(resList);

            switch (m_currMode)
            {
                case NpcShopMainUITaskMode_Buy:
                    CollectAllDynamicResForLoad_ItemList(resList);
                    break;
                case NpcShopMainUITaskMode_SellFromShipStore:
                case NpcShopMainUITaskMode_SellFromItemStore:
                    // Trade shops list trade entries, so only the trade item icons are needed.
                    // Other sell modes need icons for both the sale list and the automatic-sale
                    // list.
                    if (m_isTradeSaleShop)
                    {
                        CollectAllDynamicResForLoad_TradeItemList(resList);
                    }
                    else
                    {
                        CollectAllDynamicResForLoad_ItemList(resList);
                        CollectAllDynamicResForLoad_AutomaticItemList(resList);
                    }
                    break;
                default:
                    break;
            }

            return resList;
        }

        /// <summary>
        /// Adds the icon for the currency used in the current UI state and the force icon for the
        /// current grand faction. Each is added only if it is non-empty and not already in the
        /// list.
        /// </summary>
        protected void CollectAllDynamicResForLoad_CurrenyAndFaction(List<string> resList)
        {
            var resPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency, (int)GetCurrencyTypeForCurrUIState());
            if (!string.IsNullOrEmpty(resPath) && !resList.Contains(resPath))
            {
                resList.Add(resPath);
            }
            resPath = CommonUIUtil.GetForceIconResPathByForceType(GetGrandFactionTypeForCurrUIState());
            if (!string.IsNullOrEmpty(resPath) && !resList.Contains(resPath))
            {
                resList.Add(resPath);
            }
        }

        /// <summary>
        /// Adds the currency icon and then each trade item's icon, treating every trade item id as
        /// a normal store item. Nothing is added when there is no current trade list.
        /// </summary>
        protected void CollectAllDynamicResForLoad_TradeItemList(List<string> resList)
        {
            var itemTrade = ((LogicBlockTradeClient)PlayerCtx.GetLBTrade()).GetCurrTradeNpcShopItemInfos();
            if (itemTrade == null)
            {
                return;
            }
            //货币
            var currencyType = GetCurrencyTypeForCurrUIState();
            var iconRes = ClientStoreItemBaseHelper.GetItemIconResFullPath(
                StoreItemType.StoreItemType_Currency,
                (int)currencyType);

            if (!string.IsNullOrEmpty(iconRes) && !resList.Contains(iconRes))
            {//加入资源依赖
                resList.Add(iconRes);
            }

            //交易物品
            foreach (var item in itemTrade)
            {
                iconRes = ClientStoreItemBaseHelper.GetItemIconResFullPath(
                   StoreItemType.StoreItemType_Normal,
                   item.m_tradeItemId);

                if (!string.IsNullOrEmpty(iconRes) && !resList.Contains(iconRes))
                {//加入资源依赖
                    resList.Add(iconRes);

                }
            }
        }

        /// <summary>
        /// Runs only when BuyModeChanged is flagged, which is the same condition under which the
        /// cache methods rebuild m_currShopItemList.
        /// </summary>
        protected void CollectAllDynamicResForLoad_ItemList(List<string> resList)
        {
            if (m_currPipeLineCtx.IsNeedUpdate(PipeLineDataCacheType.BuyModeChanged))
            {
                //中间物品规则列表
                foreach (var item in m_currShopItemList)
                {
                    var iconRes = ClientStoreItemBaseHelper.GetItemIconResFullPath(item.m_itemType, item.m_itemConfigId);
                    if (!string.IsNullOrEmpty(iconRes) && !resList.Contains(iconRes))
                    {//加入资源依赖
                        resList.Add(iconRes);
                    }
                }
            }
        }
        /// <summary>
        /// Automatic-sale icons are collected only while the automatic panel is shown, since that
        /// is when the automatic list is rebuilt every pass.
        /// </summary>
        protected void CollectAllDynamicResForLoad_AutomaticItemList(List<string> resList)
        {
            if (m_isShowAutomaticSellPanel)
            {
                //中间物品规则列表
                foreach (var item in m_currShopAutomaticItemList)
                {
                    var iconRes = ClientStoreItemBaseHelper.GetItemIconResFullPath(item.m_itemType, item.m_itemConfigId);
                    if (!string.IsNullOrEmpty(iconRes) && !resList.Contains(iconRes))
                    {//加入资源依赖
                        resList.Add(iconRes);
                    }
                }
            }
        }
        #endregion 动态加载资源

        #region UI 控制

        /// <summary>
        /// The first controller in m_uiCtrlArray is taken as the main controller, and all event
        /// handlers are attached to it and its child controllers. If the array is empty, m_mainCtrl
        /// is not assigned here and no handlers are attached.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as NpcShopMainUIController;

                m_mainCtrl.EventOnBackButtonClick += OnBackButtonClick;
                m_mainCtrl.EventOnBuyItemToggleSelected += OnBuyItemToggleSelected;
                m_mainCtrl.EventOnItemStoreSellToggleSelected += OnItemStoreSellToggleSelected;
                m_mainCtrl.EventOnShipStoreSellToggleSelected += OnShipStoreSellToggleSelected;
                m_mainCtrl.m_categoryToggleListCtrl.EventOnItemCategoryButtonClick += OnCategoryToggle_ItemCategoryButtonClick;
                m_mainCtrl.m_categoryToggleListCtrl.EventOnItemTypeToggleSelected += OnCategoryToggle_ItemTypeToggleSelected;
                m_mainCtrl.m_npcShopItemListCtrl.EventOnNpcShipItemClick += OnNpcShopItemList_NpcShopItemClick;
                m_mainCtrl.m_npcShopItemListCtrl.EventOnNpcShipItemIconClick += OnNpcShopItemList_NpcShopItemIconClick;
                m_mainCtrl.m_npcShopItemListCtrl.EventOnNpcShipItemIcon3DTouch += OnNpcShopItemList_NpcShopItemIcon3DTouch;
                m_mainCtrl.m_npcShopItemListCtrl.EventOnNpcShipItemLongPressStart += OnNpcShopItemList_NpcShopItemLongPressStart;
                m_mainCtrl.m_npcShopItemListCtrl.EventOnNpcShipItemDoubleClick += OnNpcShopItemList_NpcShopItemDoubleClick;
                m_mainCtrl.m_npcShopItemListCtrl.EventOnItemListScrollViewClick += OnNpcShopItemList_ScrollViewClick;
                m_mainCtrl.m_selectedItemListUICtrl.EventOnBuyOrSellButtonClick += OnSelectedItemList_BuyOrSellButtonClick;
                m_mainCtrl.m_selectedItemListUICtrl.m_itemStoreListUICtrl.EventOnItemClicked += OnSelectedItemList_ItemIconClick;
                m_mainCtrl.m_selectedItemListUICtrl.m_itemStoreListUICtrl.EventOnItemListScrollViewClick += OnSelectedItemList_ScrollViewClick;
                m_mainCtrl.m_npcShopBuyItemConfirmWndCtrl.EventOnCancelButtonClick += OnBuyItemConfirmWnd_CancelButtonClick;
                m_mainCtrl.m_npcShopBuyItemConfirmWndCtrl.EventOnConfirmButtonClick += OnBuyItemConfirmWnd_ConfirmButtonClick;
                m_mainCtrl.EventOnPriceSortButtonClick += OnPriceSortButtonClick;
                m_mainCtrl.EventOnSizeSortButtonClick += OnSizeSortButtonClick;
                m_mainCtrl.EventOnSubRankSortButtonClick += OnSubRankSortButtonClick;
                m_mainCtrl.EventOnSortListButtonClick += OnSortListButtonClick;
                m_mainCtrl.EventOnItemFilterToggleValueChanged += OnFilterToggleValueChanged;
                m_mainCtrl.EventOnSortListBgButtonClick += OnSortListBgButtonClick;
                m_mainCtrl.EventOnAddMoneyClick += OnAddMoneyClick;

                m_mainCtrl.m_npcShopAutomaticSellBoxUIWndCtrl.EventOnConfimClick += OnAutoSaleComfimClick;
                m_mainCtrl.m_npcShopAutomaticSellBoxUIWndCtrl.EventOnItemClicked += OnAutoSaleItemClick;
                // A 3D touch on an automatic-sale item goes to the same handler as a click.
                m_mainCtrl.m_npcShopAutomaticSellBoxUIWndCtrl.EventOnItem3DTouch += OnAutoSaleItemClick;
            }
        }

        /// <summary>
        /// Returns without touching the controls when AllData is flagged. Otherwise the title,
        /// currency, sell-toggle red point and category counts refresh on every pass. The sections
        /// that rebuild lists or toggles refresh only when their own flag is set, and the guide
        /// step runs last.
        /// </summary>
        protected override void UpdateView()
        {
            if (m_currPipeLineCtx.IsNeedUpdate(PipeLineDataCacheType.AllData))
            {
                return;
            }

            UpdateView_WndTitleText();
            UpdateView_CurrencyCount();
            if (m_currPipeLineCtx.IsNeedUpdate(PipeLineDataCacheType.SaleModeChanged))
            {
                UpdateView_BuyAndSellToggles();
            }
            UpdateView_SellTogglesRedPoint();
            if (m_currPipeLineCtx.IsNeedUpdate(PipeLineDataCacheType.UpdateNpcShopItemCategoryArray))
            {
                UpdateView_CategoryToggleGroup();
            }
            UpdateView_UpdateCategoryItemCount();
            if (m_currPipeLineCtx.IsNeedUpdate(PipeLineDataCacheType.BuyModeChanged))
            {
                UpdateView_BuyOrSellItemList();
            }
            if (m_currPipeLineCtx.IsNeedUpdate(PipeLineDataCacheType.UpdateSelectedItemList))
            {
                UpdateView_SelectedItemList();
            }
            
            if(m_isSortListPanelOpen )
            {
                // Reapplies the stored filter toggle states only while the sort list panel is
                // open.
                m_mainCtrl.SetFilterToggleListState(m_allfilterToggleStateList);
            }

            if(m_isShowAutomaticSellPanel)
            {
                UpdateView_AutomaticSell();
            }

            GuideStepOne();
        }

        protected void UpdateView_WndTitleText()
        {
            m_mainCtrl.SetTitleText(m_npcShopName);
            // The system description button appears only in buy mode of a default NPC shop.
            m_mainCtrl.ShowOrHideSystemDescriptionButton(m_currMode == NpcShopMainUITaskMode_Buy && PlayerCtx.GetLBNpcShop().CheckNpcShipFlag(NpcShopFlag.NpcShopFlag_DefaultNpcShop));
        }

        protected void UpdateView_CurrencyCount()
        {
            var currencyType = GetCurrencyTypeForCurrUIState();
            // The currency and faction widgets resolve their icons through m_dynamicResCacheDict.
            // The paths come from the same helpers that
            // CollectAllDynamicResForLoad_CurrenyAndFaction uses.
            m_mainCtrl.SetCurrMoneyInfo(currencyType, PlayerCtx.GetLBCharacter().GetCurrencyByType(currencyType), m_dynamicResCacheDict);
            m_mainCtrl.SetGrandFactionInfo(GetGrandFactionTypeForCurrUIState(), m_dynamicResCacheDict);
        }

        protected void UpdateView_BuyAndSellToggles()
        {
            // m_needTriggerByOrSellToggleEvent is cleared here and set again at the end. This
            // brackets the toggle state and isOn changes made in this method.
            m_needTriggerByOrSellToggleEvent = false;

            // Trade shops have no buy tab, so the buy toggle is enabled only for shops that are
            // not trade shops.
            m_mainCtrl.SetBuyItemToggleState(!m_isTradeSaleShop);

            // Trade shops can always sell. Other shops can sell unless their flag has the NoSell
            // bit set, in which case the bitwise AND is non-zero and canSell is false.
            var canSell = (m_isTradeSaleShop || (LBNpcShopClient.GetNpcShopFlag() & (int)NpcShopFlag.NpcShopFlag_NoSell) == 0);
            // The ship-store sell toggle needs a current ship and the character away from the
            // mother ship. The item-store toggle needs the character at the mother ship, so at
            // most one sell toggle is enabled at a time.
            if (canSell && PlayerCtx.GetLBCharacter().GetCurrShip() != null && !PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                m_mainCtrl.SetShipStoreSellToggleState(true);
            }
            else
            {
                m_mainCtrl.SetShipStoreSellToggleState(false);
            }

            if (canSell && PlayerCtx.GetLBCharacter().IsStayWithMotherShip())
            {
                m_mainCtrl.SetItemStoreSellToggleState(true);
            }
            else
            {
                m_mainCtrl.SetItemStoreSellToggleState(false);
            }
            
            // Turns on the toggle that matches the current mode so the tab shown agrees with
            // m_currMode.
            switch(m_currMode)
            {
                case NpcShopMainUITaskMode_Buy:
                    m_mainCtrl.m_buyItemToggle.isOn = true;                    
                    break;
                case NpcShopMainUITaskMode_SellFromItemStore:
                    m_mainCtrl.m_itemStoreSellToggle.isOn = true;
                    break;
                case NpcShopMainUITaskMode_SellFromShipStore:
                    m_mainCtrl.m_shipStoreSellToggle.isOn = true;
                    break;
                default:
                    break;
            }
            m_needTriggerByOrSellToggleEvent = true;
        }
        #endregion UI 控制

    }
}

/*
 * Turns the shop task's item lists and state into on-screen controls, and handles the player's
 * sort, filter, mode, category, back and item input. The UpdateView_ methods push fields such as
 * m_currShopItemList, m_currSelectedItemList and m_currShopAutomaticItemList into the
 * sub-controllers of m_mainCtrl. The input handlers first check IsUIInputEnable, then change state
 * such as m_sortState, m_filterList or the intent's TargetMode, add update-mask bits and call
 * StartUpdatePipeLine so the views are rebuilt. Tapping an item adds a default quantity to the
 * selection after checking stock, money and space, then flies an icon to the selected list. A long
 * press instead opens NpcShopBuyOrSellWndUITask with count bounds and subscribes to its confirm
 * event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.Utils;
using ConfigData = EllaLio.ConfigData;
using EllaLio.ProjectX.Runtime;


namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class NpcShopMainUITask : UITaskBase
    {

        /// <summary>
        /// Sets the two sell-toggle red points from the shop kind, one shop flag bit and where the
        /// player is. When shown, each point lights only if m_currShopAutomaticItemList is
        /// non-empty.
        /// </summary>
        protected void UpdateView_SellTogglesRedPoint()
        {
            bool show = true;
            // A trade-sale shop always passes this check; any other shop passes only when bit 32
            // of GetNpcShopFlag is clear. For example, a normal shop whose flag value includes 32
            // sets show to false, and both red points go off.
            if (m_isTradeSaleShop == true || (LBNpcShopClient.GetNpcShopFlag() & 32) == 0)
            {
                show = true;
            }
            else
            {
                show = false;
            }

            // The ship-store point needs a current ship and the player away from the mother ship,
            // while the item-store point below needs the player with the mother ship. The two
            // points therefore depend on opposite results of IsStayWithMotherShip.
            if (show == true && PlayerCtx.GetLBCharacter().GetCurrShip() != null && PlayerCtx.GetLBCharacter().IsStayWithMotherShip() == false)
            {
                this.m_mainCtrl.SetShipStoreSellToggleRedPointState(m_currShopAutomaticItemList.Count > 0);
            }
            else
            {
                this.m_mainCtrl.SetShipStoreSellToggleRedPointState(false);
            }
            
            if (show == true && PlayerCtx.GetLBCharacter().IsStayWithMotherShip() == true)
            {
                this.m_mainCtrl.SetItemStoreSellToggleRedPointState(m_currShopAutomaticItemList.Count > 0);
            }
            else
            {
                this.m_mainCtrl.SetItemStoreSellToggleRedPointState(false);
            }
        }
        /// <summary>
        /// Rebuilds every category toggle from m_categoryToTypeDict and reselects the current
        /// mode's category and type.
        /// </summary>
        protected void UpdateView_CategoryToggleGroup()
        {
            // The flag is lowered during the rebuild so that type toggles set by code are ignored
            // by OnCategoryToggle_ItemTypeToggleSelected and do not restart the pipeline. It must
            // be raised again afterward, or player clicks on types would be ignored.
            this.m_needTriggerShopTypeItemToggleEvent = false;
            m_mainCtrl.m_categoryToggleListCtrl.CreateAllCategoryToggles(this.m_categoryToTypeDict, this.m_dynamicResCacheDict);
            m_mainCtrl.m_categoryToggleListCtrl.UpdateaCategoryAndTypeSelectState(GetCurrModeSelectCategory(), GetCurrModeSelectType());
            this.m_needTriggerShopTypeItemToggleEvent = true;
        }

        /// <summary>
        /// Per-category item counts from m_categoryToItemCountDict are shown only when selling from
        /// the item store; every other mode hides them.
        /// </summary>
        protected void UpdateView_UpdateCategoryItemCount()
        {
            switch (this.m_currMode)
            {
                case NpcShopMainUITaskMode.NpcShopMainUITaskMode_SellFromItemStore:
                    m_mainCtrl.m_categoryToggleListCtrl.UpdateCateogryItemCount(this.m_categoryToItemCountDict);
                    break;
                default:
                    m_mainCtrl.m_categoryToggleListCtrl.HideCategoryItemCountInfo();
                    break;
            }
        }

        /// <summary>
        /// An empty list passes true to SetShipItemListState and skips the list refresh. Otherwise
        /// false is passed and the list is redrawn, with tech-dissatisfy markers chosen by
        /// NeedShowTechDissatisfyObject for the trade-sale flag.
        /// </summary>
        protected void UpdateView_BuyOrSellItemList()
        {
            if (this.m_currShopItemList.Count == 0)
            {
                m_mainCtrl.m_npcShopItemListCtrl.SetShipItemListState(true);
            }
            else
            {
                m_mainCtrl.m_npcShopItemListCtrl.SetShipItemListState(false);
                m_mainCtrl.m_npcShopItemListCtrl.UpdateNpcShopItemList(this.m_currShopItemList, this.NeedShowTechDissatisfyObject(m_isTradeSaleShop), this.m_dynamicResCacheDict);
            }
        }
        /// <summary>
        /// Redraws the selected list; the first argument to SetListState is true only in buy mode.
        /// </summary>
        protected void UpdateView_SelectedItemList()
        {
            m_mainCtrl.m_selectedItemListUICtrl.SetListState(this.m_currMode == NpcShopMainUITaskMode.NpcShopMainUITaskMode_Buy, false);

            List<ILBStoreItemClient> itemList = new List<ILBStoreItemClient>();
            // Each NpcShopItemUIInfo is wrapped in a FakeLBStoreItem so the generic item-store
            // list controller can show it.
            foreach (NpcShopItemUIInfo item in this.m_currSelectedItemList)
            {
                itemList.Add(new FakeLBStoreItem(item.m_itemType, item.m_itemConfigId, item.m_itemIsBind, false, item.m_itemNum));
            }

            m_mainCtrl.m_selectedItemListUICtrl.m_itemStoreListUICtrl.UpdateItemStoreList(itemList, m_dynamicResCacheDict);
            // The money line shows the total from GetTotalCostMoneyForSelectedItemList, in the
            // currency of the current UI state.
            m_mainCtrl.m_selectedItemListUICtrl.SetCurrMoneyInfo(GetCurrencyTypeForCurrUIState(), GetTotalCostMoneyForSelectedItemList(), m_dynamicResCacheDict);

            // The list's show animation plays only on the initial pipeline run or on a task
            // resume, not on every refresh such as adding one item.
            if (this.m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                PlayUIProcess(m_mainCtrl.m_selectedItemListUICtrl.m_itemStoreListUICtrl.CreateUIShowOrHideProcess(true), true);
            }
        }
        /// <summary>
        /// The base post-update runs first. The shop-entry user-guide trigger then fires only on
        /// the initial pipeline run or on resume, so sort, filter and mode refreshes do not fire it
        /// again.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();

            if (this.m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, ConfigData.UserGuideTriggerPoint.UserGuideTriggerPoint_EnterNPCShopUI);
            }
        }




        /// <summary>
        /// Fills the automatic-sell box from m_currShopAutomaticItemList and records under
        /// ParamKeyIsNeedAutomaticSell in the current intent whether such a sale is pending. The
        /// explicit cast needs CurrentIntent to be a UIIntentCustom.
        /// </summary>
        void UpdateView_AutomaticSell()
        {
            if(m_currShopAutomaticItemList.Count > 0)
            {
                List<ILBStoreItemClient> itemList = new List<ILBStoreItemClient>();
                foreach (NpcShopItemUIInfo item in this.m_currShopAutomaticItemList)
                {
                    FakeLBStoreItem storeItem = new FakeLBStoreItem(item.m_itemType, item.m_itemConfigId, item.m_itemIsBind, false, item.m_itemNum);
                    itemList.Add(storeItem);
                }


                m_mainCtrl.SetAutomaticItemUIState(true);
                m_mainCtrl.m_npcShopAutomaticSellBoxUIWndCtrl.UpdateItemStoreList(itemList, m_dynamicResCacheDict);
                // The amount shown here comes from GetTotalCostMoneyForAutomaticSaleItemList, not
                // from the selected-list total.
                m_mainCtrl.m_npcShopAutomaticSellBoxUIWndCtrl.SetCurrMoneyInfo(GetCurrencyTypeForCurrUIState(), GetTotalCostMoneyForAutomaticSaleItemList(), m_dynamicResCacheDict);
                ((UIIntentCustom)CurrentIntent).SetParam(ParamKeyIsNeedAutomaticSell, true);
            }
            else
            {
                // With nothing to sell automatically, the box is left as is. The flag that the
                // sell-mode toggles set is cleared, and the intent parameter becomes false.
                m_isShowAutomaticSellPanel = false;
                ((UIIntentCustom)CurrentIntent).SetParam(ParamKeyIsNeedAutomaticSell, false);
            }
        }


        /// <summary>
        /// Each sort button toggles between its up and down order. Pressing price while in PriceUp
        /// goes to PriceDown; from any other state, including PriceDown or a size sort, it goes to
        /// PriceUp.
        /// </summary>
        private void OnPriceSortButtonClick()
        {
            if (this.IsUIInputEnable == false)
            {
                return;
            }

            if (this.m_sortState == NpcShopSortType.PriceUp)
            {
                OnSortStateChanged(NpcShopSortType.PriceDown);
            }
            else
            {
                OnSortStateChanged(NpcShopSortType.PriceUp);
            }            
        }

        /// <summary>
        /// Same toggle rule as the price button, for pick-size order.
        /// </summary>
        private void OnSizeSortButtonClick()
        {
            if (this.IsUIInputEnable == false)
            {
                return;
            }

            if (this.m_sortState == NpcShopSortType.PickSizeUp)
            {
                OnSortStateChanged(NpcShopSortType.PickSizeDown);
            }
            else
            {
                OnSortStateChanged(NpcShopSortType.PickSizeUp);

            }
        }

        /// <summary>
        /// Same toggle rule as the price button, for sub-rank order.
        /// </summary>
        private void OnSubRankSortButtonClick()
        {
            if (this.IsUIInputEnable == false)
            {
                return;
            }

            if (this.m_sortState == NpcShopSortType.SubRankTypeUp)
            {
                OnSortStateChanged(NpcShopSortType.SubRankTypeDown);
            }
            else
            {
                OnSortStateChanged(NpcShopSortType.SubRankTypeUp);

            }
        }

        /// <summary>
        /// Central sort setter used by all three sort buttons.
        /// </summary>
        private void OnSortStateChanged(NpcShopSortType destType)
        {
            if (this.IsUIInputEnable == false)
            {
                return;
            }

            // Returns early when the order is unchanged, so repeat calls do not restart the
            // pipeline.
            if (this.m_sortState == destType)
            {
                return;
            }

            this.m_sortState = destType;
            m_mainCtrl.SetSortButtonSelectState(this.m_sortState);
            m_mainCtrl.SetSortStateText(this.m_sortState);
            // The list is re-sorted only by the pipeline run that follows, under update mask 2,
            // the same mask that filter changes use.
            this.m_currPipeLineCtx.AddUpdateMask(2);
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Opens the sort and filter panel with the current sort and filter toggle states;
        /// OnSortListBgButtonClick closes it.
        /// </summary>
        private void OnSortListButtonClick()
        {
            if (this.IsUIInputEnable == false)
            {
                return;
            }

            this.m_isSortListPanelOpen = true;
            m_mainCtrl.ShowOrHideSortListPanel(true, this.m_sortState, this.m_allfilterToggleStateList);
        }

        /// <summary>
        /// filterType is the integer value of NpcShopItemFilter that the toggle sends. Adding a
        /// filter already in m_filterList, or removing one that is not in it, does nothing.
        /// m_selectFilterCount is changed only together with the list.
        /// </summary>
        private void OnFilterToggleValueChanged(int filterType, bool value)
        {
            if (this.IsUIInputEnable == false)
            {
                return;
            }

            NpcShopItemFilter type = (NpcShopItemFilter)filterType;
            if (value)
            {
                if (!m_filterList.Exists(e => e == type))
                {
                    this.m_filterList.Add(type);
                    this.m_selectFilterCount++;
                    this.m_currPipeLineCtx.AddUpdateMask(2);
                    StartUpdatePipeLine();
                }
                    
            }
            else
            {
                if (m_filterList.Exists(e => e == type))
                {
                    // At least one filter must stay on. Turning off the last one sets its toggle
                    // back on and shows a tip instead of removing it. For example, with one filter
                    // selected the count is 1, so the toggle is reset and the list is not
                    // refreshed.
                    if (m_selectFilterCount <= 1)
                    {
                        m_mainCtrl.SetFilterSelectState(type, true);
                        TipWindowUITask.ShowTipWindowWithStringTableId(ConfigData.StringTableId.StringTableId_LastFilterShouldRemain);
                        return;
                    }
                    this.m_filterList.Remove(type);
                    this.m_selectFilterCount--;
                    this.m_currPipeLineCtx.AddUpdateMask(2);
                    StartUpdatePipeLine();
                }
            }
        }

        /// <summary>
        /// Closes the panel. DefaultIdUp is only the sort argument of the hide call; m_sortState is
        /// not changed.
        /// </summary>
        private void OnSortListBgButtonClick()
        {
            if (this.IsUIInputEnable == false)
            {
                return;
            }

            this.m_isSortListPanelOpen = false;
            m_mainCtrl.ShowOrHideSortListPanel(false, NpcShopSortType.DefaultIdUp);
        }

        /// <summary>
        /// With items in the selected list, the back button does not leave: it opens the confirm
        /// window in buy or sell form, showing the pending total and its currency.
        /// </summary>
        private void OnBackButtonClick()
        {
            if (this.IsUIInputEnable == false)
            {
                return;
            }

            if (this.m_currSelectedItemList.Count != 0)
            {
                m_mainCtrl.m_npcShopBuyItemConfirmWndCtrl.SetWindowState(this.m_currMode == NpcShopMainUITaskMode.NpcShopMainUITaskMode_Buy);
                m_mainCtrl.m_npcShopBuyItemConfirmWndCtrl.SetMoneyInfo(GetCurrencyTypeForCurrUIState(), GetTotalCostMoneyForSelectedItemList(), m_dynamicResCacheDict);
                PlayUIProcess(m_mainCtrl.m_npcShopBuyItemConfirmWndCtrl.GreatNpcShopBuyItemConfirmWindowUIProcess(true), true);
            }
            else
            {
                // With an empty selection the task pauses. It then returns to the previous task
                // when the intent is a UIIntentReturnable carrying a previous intent, and
                // otherwise starts SpaceStationUITask.
                Pause();
                UIIntentReturnable returnableIntent = this.CurrentIntent as UIIntentReturnable;
                if (returnableIntent != null && returnableIntent.PrevTaskIntent != null)
                {
                    UIManager.Instance.ReturnUITask(returnableIntent.PrevTaskIntent);
                }
                else
                {
                    UIManager.Instance.StartUITask(new UIIntent("SpaceStationUITask"), true, true);
                }
            }
        }

        /// <summary>
        /// The three mode toggles share one pattern. Input is ignored while disabled or while
        /// m_needTriggerByOrSellToggleEvent is false, and reselecting the current mode is ignored.
        /// Otherwise TargetMode is written into the current intent, and the pipeline restarts with
        /// that intent under the mode-changed mask.
        /// </summary>
        private void OnBuyItemToggleSelected()
        {
            if (this.IsUIInputEnable == false)
            {
                return;
            }

            if(this.m_needTriggerByOrSellToggleEvent == false)
            {
                return;
            }
 
            if (m_currMode == NpcShopMainUITaskMode.NpcShopMainUITaskMode_Buy)
            {
                return;
            }
            UIIntentCustom intent = this.m_currIntent as UIIntentCustom;
            intent.TargetMode = NpcShopMainUITaskMode.NpcShopMainUITaskMode_Buy;
            SetPipeLineMaskForModeChanged();
            StartUpdatePipeLine(intent);
        }

        private void OnItemStoreSellToggleSelected()
        {
            if (this.IsUIInputEnable == false)
            {
                return;
            }

            if (this.m_needTriggerByOrSellToggleEvent == false)
            {
                return;
            }

            if (m_currMode == NpcShopMainUITaskMode.NpcShopMainUITaskMode_SellFromItemStore)
            {
                return;
            }
            UIIntentCustom intent = this.m_currIntent as UIIntentCustom;
            intent.TargetMode = NpcShopMainUITaskMode.NpcShopMainUITaskMode_SellFromItemStore;
            // Entering either sell mode sets m_isShowAutomaticSellPanel; UpdateView_AutomaticSell
            // clears it again when nothing needs automatic sale.
            m_isShowAutomaticSellPanel = true;
            SetPipeLineMaskForModeChanged();
            StartUpdatePipeLine(intent);
        }

        private void OnShipStoreSellToggleSelected()
        {
            if (this.IsUIInputEnable == false)
            {
                return;
            }

            if (this.m_needTriggerByOrSellToggleEvent == false)
            {
                return;
            }

            if (m_currMode == NpcShopMainUITaskMode.NpcShopMainUITaskMode_SellFromShipStore)
            {
                return;
            }
            m_isShowAutomaticSellPanel = true;
            UIIntentCustom intent = this.m_currIntent as UIIntentCustom;
            intent.TargetMode = NpcShopMainUITaskMode.NpcShopMainUITaskMode_SellFromShipStore;
            SetPipeLineMaskForModeChanged();
            StartUpdatePipeLine(intent);
        }



        /// <summary>
        /// Clicking a category header only expands or collapses it through
        /// SwitchCategoryToggleState; it changes no selection and starts no pipeline. When the
        /// clicked category is not the current one, ClearAllTypeToggleSelectState is called with it
        /// first.
        /// </summary>
        private void OnCategoryToggle_ItemCategoryButtonClick(ConfigData.NpcShopItemCategory category)
        {
            if (this.IsUIInputEnable == false)
            {
                return;
            }

            if (GetCurrModeSelectCategory() != category)
            {
                m_mainCtrl.m_categoryToggleListCtrl.ClearAllTypeToggleSelectState(category);
            }
            m_mainCtrl.m_categoryToggleListCtrl.SwitchCategoryToggleState(category);
        }

        /// <summary>
        /// Selecting a type also selects its category from m_typeToCategoryDict, which must contain
        /// itemTypeId. Reselecting the current type is ignored. Both the item-type mask and the
        /// category-toggle mask are set before the pipeline starts with a null intent.
        /// </summary>
        private void OnCategoryToggle_ItemTypeToggleSelected(int itemTypeId)
        {
            if (this.IsUIInputEnable == false)
            {
                return;
            }

            if (this.m_needTriggerShopTypeItemToggleEvent == false)
            {
                return ;
            }

            if ((int)GetCurrModeSelectType() == itemTypeId)
            {
                return;
            }
            SetCurrModeSelectCategory(m_typeToCategoryDict[itemTypeId]);
            SetCurrModeSelectType(itemTypeId);
            SetPipeLineMaskForSelectedItemTypeChanged();
            SetPipelineCategoryTogglesMaskChanged();
            this.StartUpdatePipeLine(null);
        }

        /// <summary>
        /// Tap handler that adds a default quantity of the item to the selected list. The steps run
        /// in order: input check, tap throttle, faction-credit lock, a per-mode availability check,
        /// the quantity choice, then the add and the fly-icon animation.
        /// </summary>
        private void OnNpcShopItemList_NpcShopItemClick(NpcShopListItemUIController ctrl)
        {
            if (this.IsUIInputEnable == false)
            {
                return;
            }

            // Each accepted tap moves m_nextShopItemClickCanTriggerTime to 0.2 s past
            // Timer.m_currTime, so a tap at 10.1 s after one accepted at 10.0 s is ignored.
            if (m_nextShopItemClickCanTriggerTime > Timer.m_currTime)
            {
                return;
            }

            if (ctrl.IsLockedByFactionCredit() == true)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1033);
                return;
            }


            // The stamp is set after the lock check, so a tap on a locked item does not start the
            // throttle, but a tap later refused by a stock or money check does.
            m_nextShopItemClickCanTriggerTime = Timer.m_currTime.AddSeconds(0.2);

            switch (m_currMode)
            {
                case NpcShopMainUITaskMode.NpcShopMainUITaskMode_Buy:
                    {
                        // A tap in buy mode is refused when m_itemNum is 0. The long-press path
                        // caps by m_itemNum only when it is not negative.
                        if(ctrl.m_itemUIInfo.m_itemNum == 0)
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(-1034);
                            return;
                        }

                        ulong totalCostMoney = GetTotalCostMoneyForSelectedItemList();
                        ulong totalOccupySpace = GetTotalOccupySpaceForSelectedItemList();
                        int errorCode;
                        // GetItemBuyCountMax receives the cost and space totals of the current
                        // selection, so what is already in the cart counts against the new item. A
                        // result of 0 blocks the tap: -1038 shows the currency tip naming the
                        // currency, and any other code shows its own error tip.
                        int count = LBNpcShopClient.GetItemBuyCountMax(ctrl.m_itemUIInfo.m_shopItemConfigData, totalCostMoney, totalOccupySpace, out errorCode);
                        if (count == 0)
                        {
                            if (errorCode == -1038)
                            {
                                TipWindowUITask.ShowTipWindowWithStringTableId(ConfigData.StringTableId.StringTableId_CurrencyNotEnough, StringFormatUtil.GetCurrencyTypeName(GetCurrencyTypeForCurrUIState()));
                                return;
                            }
                            else
                            {
                                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                                return;
                            }
                        }
                    }
                    break;
                case NpcShopMainUITaskMode.NpcShopMainUITaskMode_SellFromItemStore:
                    {
                        // For an item-store sale, an item whose price is 0 is refused.
                        LBStoreItem itemStoreItem = PlayerCtx.GetLBItemStore().GetItemByIndex(ctrl.m_itemUIInfo.m_itemStoreIndex);


                        if (ctrl.GetItemPrice(ctrl.m_itemUIInfo) == 0)
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(-115);
                            return;
                        }

                        // The available amount is the count of the store entry at
                        // m_itemStoreIndex, or 0 if there is none, minus what is already selected.
                        // For example, 5 in store with 5 selected gives 0, and the tap is refused.
                        int count = itemStoreItem == null ? 0 : itemStoreItem.GetItemCount();
                        NpcShopItemUIInfo selectedInfo = GetPlayerSelectedItem(ctrl.m_itemUIInfo.m_itemType, ctrl.m_itemUIInfo.m_itemConfigId, ctrl.m_itemUIInfo.m_itemIsBind);
                        
                        if (selectedInfo != null)
                        {
                            count -= selectedInfo.m_itemNum;
                        }
                        if (count <= 0)
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(-1039);
                            return;
                        }

                    }
                    break;
                case NpcShopMainUITaskMode.NpcShopMainUITaskMode_SellFromShipStore:
                    {
                        // The ship-store amount comes from GetShipStoreItemCountByConfigId by type
                        // and config id, or is 0 without a ship. The bind flag is used only to
                        // find the matching selected entry.
                        int count = 0;
                        if (PlayerCtx.GetLBCharacter().GetCurrShip() != null)
                        {
                             count = PlayerCtx.GetLBCharacter().GetCurrShip().GetLBShipItemStore().GetShipStoreItemCountByConfigId(ctrl.m_itemUIInfo.m_itemType, ctrl.m_itemUIInfo.m_itemConfigId);
                        }

                        NpcShopItemUIInfo selectedInfo = GetPlayerSelectedItem(ctrl.m_itemUIInfo.m_itemType, ctrl.m_itemUIInfo.m_itemConfigId, ctrl.m_itemUIInfo.m_itemIsBind);

                        if (selectedInfo != null)
                        {
                            count -= selectedInfo.m_itemNum;
                        }
                        if (count <= 0)
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(-1039);
                            return;
                        }
                    }
                    break;
                default:
                    break;
            }

            // CheckShowBuyShipConfirmBox sets buyShipItemConfig, and it is passed on to
            // ShowAddItemTipWindow.
            bool buyShipItemConfig = false;
            int itemCount = 1;
            string itemNameStringKey = ClientStoreItemBaseHelper.GetItemNameStringKey(ctrl.m_itemUIInfo.m_itemType, ctrl.m_itemUIInfo.m_itemConfigId);
            string itemName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemNameStringKey);
            switch (m_currMode)
            {
                case NpcShopMainUITaskMode.NpcShopMainUITaskMode_Buy:
                    // The buy quantity is one order of DefaultOrderCount. When
                    // CheckShowBuyShipConfirmBox returns true the handler stops here, and the item
                    // is added only through the callback passed to it, which shows the tip but
                    // plays no fly-icon animation.
                    itemCount *= ctrl.m_itemUIInfo.m_shopItemConfigData.DefaultOrderCount;                   
                    if(CheckShowBuyShipConfirmBox(ctrl.m_itemUIInfo.m_itemType, ctrl.m_itemUIInfo.m_itemConfigId, 
                                    () => {
                                        AddPlayerSelectedItem(ctrl.m_itemUIInfo, itemCount);
                                        this.ShowAddItemTipWindow(itemName, itemCount, true);
                                    },null,out buyShipItemConfig))
                    {
                        return;
                    }
                    break;
                case NpcShopMainUITaskMode.NpcShopMainUITaskMode_SellFromItemStore:
                case NpcShopMainUITaskMode.NpcShopMainUITaskMode_SellFromShipStore:
                    {
                        int sellCount = GetDefaultSellCount(ctrl.m_itemUIInfo);
                        // The sell quantity is the smaller of m_itemNum and the default sell
                        // count, since itemCount is still 1 here. For example, m_itemNum 3 and
                        // GetDefaultSellCount 10 give 3.
                        itemCount = ctrl.m_itemUIInfo.m_itemNum < sellCount * itemCount ? ctrl.m_itemUIInfo.m_itemNum : sellCount * itemCount;
                    }
                    break;
                default:
                    break;
            }
            // The selection data changes now, without a redraw. The view for this item refreshes
            // in the tween callback once the icon reaches the selected list, and the callback also
            // sets the move icon back to its unused state.
            this.AddPlayerSelectedItemWithoutUpdateView(ctrl.m_itemUIInfo, itemCount);
            ShowAddItemTipWindow(itemName, itemCount, buyShipItemConfig);
            GameObject itemMovePrefab = this.m_mainCtrl.m_npcShopItemListCtrl.GetItemMoveUIPrefab();
            NpcShopItemMoveUIController moveCtrl = itemMovePrefab.GetComponent<NpcShopItemMoveUIController>();
            moveCtrl.UpdateCommonIconItemInfo(ctrl, m_dynamicResCacheDict);
            m_mainCtrl.m_npcShopItemListCtrl.SetItemMoveUIToUsedState(itemMovePrefab);
            moveCtrl.ReStartPosTween(ctrl.transform.position, m_mainCtrl.m_selectedItemListUICtrl.m_itemStoreListTrans.position,()=> {
                m_mainCtrl.m_npcShopItemListCtrl.SetItemMoveUIToUnusedState(itemMovePrefab);
                this.UpdatePlayerSelectedItemView(ctrl.m_itemUIInfo);
            });
        }

        /// <summary>
        /// A long press opens NpcShopBuyOrSellWndUITask so the player can choose a quantity,
        /// instead of adding a default amount. It has no tap throttle. Each branch passes minimum
        /// and maximum counts and subscribes OnNpcShopBuyOrSellWnd_ConfirmButtonClick to the
        /// window's confirm event.
        /// </summary>
        private void OnNpcShopItemList_NpcShopItemLongPressStart(NpcShopListItemUIController ctrl)
        {
            if (this.IsUIInputEnable == false)
            {
                return;
            }

            if (ctrl.IsLockedByFactionCredit() == true)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1033);
                return;
            }

            switch (m_currMode)
            {
                case NpcShopMainUITaskMode.NpcShopMainUITaskMode_Buy:
                    {
                        ulong totalCostMoney = GetTotalCostMoneyForSelectedItemList();
                        ulong totalOccupySpace = GetTotalOccupySpaceForSelectedItemList();
                        int errorCode;
                        int buyCountMax = LBNpcShopClient.GetItemBuyCountMax(ctrl.m_itemUIInfo.m_shopItemConfigData, totalCostMoney, totalOccupySpace, out errorCode);
                        // The maximum from GetItemBuyCountMax is capped further by m_itemNum when
                        // that is not negative. For example, a maximum of 20 with m_itemNum 4
                        // gives 4.
                        if (ctrl.m_itemUIInfo.m_itemNum >= 0)
                        {
                            buyCountMax = Math.Min(ctrl.m_itemUIInfo.m_itemNum, buyCountMax);
                        }

                        if (buyCountMax == 0)
                        {
                            // When the result is 0, both -1038 and -1037 show the currency tip. An
                            // errorCode of 0 is shown with -1034, the same tip the tap path uses
                            // for m_itemNum 0.
                            if (errorCode == -1038 ||
                                errorCode == -1037)
                            {
                                TipWindowUITask.ShowTipWindowWithStringTableId(ConfigData.StringTableId.StringTableId_CurrencyNotEnough, StringFormatUtil.GetCurrencyTypeName(GetCurrencyTypeForCurrUIState()));
                                return;
                            }
                            else if (errorCode == 0)
                            {
                                TipWindowUITask.ShowTipWindowWithErrorCode(-1034);
                                return;
                            }
                            else
                            {
                                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode);
                                return;
                            }
                        }

                        int buyCountMin = 1;
                        UIIntentCustom intent = new UIIntentCustom("NpcShopBuyOrSellWndUITask", "NpcShopBuyOrSellWndUITaskMode_Buy");
                        intent.SetParam("ShopItemInfo", ctrl.m_itemUIInfo);
                        intent.SetParam("BuyCountMin", buyCountMin);
                        intent.SetParam("BuyCountMax", buyCountMax);
                        // errorCode is passed to the window even when buying is allowed.
                        intent.SetParam("ErrorCode", errorCode);
                        NpcShopBuyOrSellWndUITask uiTask = UIManager.Instance.StartUITask(intent) as NpcShopBuyOrSellWndUITask;
                        uiTask.EventOnConfirmButtonClick += OnNpcShopBuyOrSellWnd_ConfirmButtonClick;
                    }
                    break;
                case NpcShopMainUITaskMode.NpcShopMainUITaskMode_SellFromItemStore:
                    {
                        LBStoreItem itemStoreItem = PlayerCtx.GetLBItemStore().GetItemByIndex(ctrl.m_itemUIInfo.m_itemStoreIndex);
                        // As on the tap path, a missing store entry counts as zero available.
                        int count = itemStoreItem == null ? 0 : itemStoreItem.GetItemCount();
                        NpcShopItemUIInfo selectedInfo = GetPlayerSelectedItem(ctrl.m_itemUIInfo.m_itemType, ctrl.m_itemUIInfo.m_itemConfigId, ctrl.m_itemUIInfo.m_itemIsBind);
                        if (selectedInfo != null)
                        {
                            count -= selectedInfo.m_itemNum;
                        }
                        if (count <= 0)
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(-1039);
                            return;
                        }


                        // The window offers 1 up to the remaining count the check above just
                        // computed.
                        UIIntentCustom intent = new UIIntentCustom("NpcShopBuyOrSellWndUITask", "NpcShopBuyOrSellWndUITaskMode_Sell");
                        intent.SetParam("ShopItemInfo", ctrl.m_itemUIInfo);
                        intent.SetParam("SellCountMin", 1);
                        intent.SetParam("SellCountMax", count);
                        NpcShopBuyOrSellWndUITask uiTask = UIManager.Instance.StartUITask(intent) as NpcShopBuyOrSellWndUITask;
                        uiTask.EventOnConfirmButtonClick += OnNpcShopBuyOrSellWnd_ConfirmButtonClick;
                    }
                    break;
                case NpcShopMainUITaskMode.NpcShopMainUITaskMode_SellFromShipStore:
                    {
                        // Same remaining-count rule as the tap path: the ship-store count minus
                        // the amount already selected, or 0 without a ship.
                        int count = 0;
                        if (PlayerCtx.GetLBCharacter().GetCurrShip() != null)
                        {
                            count = PlayerCtx.GetLBCharacter().GetCurrShip().GetLBShipItemStore().GetShipStoreItemCountByConfigId(ctrl.m_itemUIInfo.m_itemType, ctrl.m_itemUIInfo.m_itemConfigId);
                        }

                        NpcShopItemUIInfo selectedInfo = GetPlayerSelectedItem(ctrl.m_itemUIInfo.m_itemType, ctrl.m_itemUIInfo.m_itemConfigId, ctrl.m_itemUIInfo.m_itemIsBind);
                        if (selectedInfo != null)
                        {
                            count -= selectedInfo.m_itemNum;
                        }
                        if (count <= 0)
                        {
                            TipWindowUITask.ShowTipWindowWithErrorCode(-1039);
                            return;
                        }


                        UIIntentCustom intent = new UIIntentCustom("NpcShopBuyOrSellWndUITask", "NpcShopBuyOrSellWndUITaskMode_Sell");
                        intent.SetParam("ShopItemInfo", ctrl.m_itemUIInfo);
                        intent.SetParam("SellCountMin", 1);
                        intent.SetParam("SellCountMax", count);
                        NpcShopBuyOrSellWndUITask uiTask = UIManager.Instance.StartUITask(intent) as NpcShopBuyOrSellWndUITask;
                        uiTask.EventOnConfirmButtonClick += OnNpcShopBuyOrSellWnd_ConfirmButtonClick;
                    }
                    break;
                default:
                    break;
            }

        }
    }
}

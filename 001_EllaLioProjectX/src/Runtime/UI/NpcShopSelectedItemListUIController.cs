/*
 * Drives the panel listing items chosen for buying or selling at an NPC shop, with a currency
 * display and one buy-or-sell button. On binding it builds a nested item list from a prefab and,
 * when size data is present, hooks item filling to mark ships the player may not drive. Callers
 * set buy or sell mode and emptiness through SetListState, fill the money display, and subscribe
 * to the button event; Clear drops those subscribers and clears the nested list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using UnityEngine.Playables;
using Object = UnityEngine.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class NpcShopSelectedItemListUIController : UIControllerBase
    {
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_selectedItemListCtrl;

        [AutoBind("./MoneyNunberGroup/IconBGImage/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_moneyIconImage;

        [AutoBind("./MoneyNunberGroup/MoneyNunberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_moneyNumberText;

        [AutoBind("./BuyOrSellButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_buyOrSellButton;

        [AutoBind("./ItemStoreListDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_itemStoreListTrans;

        public ItemStoreListUIController m_itemStoreListUICtrl;

        /// <summary>
        /// Set by SetListState and read by OnItemFilled, so the mode must be set before items are
        /// filled for the driving-license marks to match it.
        /// </summary>
        private bool m_isItemListForBuy;

        private event Action m_eventOnBuyOrSellButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            GameObject itemListUIPrefab = GetAssetInContainer<GameObject>("ItemStoreListUIPrefab");
            var itemListUI = Object.Instantiate(itemListUIPrefab);
            // Passing false keeps the prefab's local layout instead of its world position under
            // the dummy transform.
            itemListUI.transform.SetParent(m_itemStoreListTrans, false);
            PrefabControllerCreater.CreateAllControllers(itemListUI);
            m_itemStoreListUICtrl = itemListUI.GetComponent<ItemStoreListUIController>();
            m_itemStoreListUICtrl.CreateItemListPool(16);
            m_itemStoreListUICtrl.ShowStoreSpaceAndDropdownRegion(false, false, false, string.Empty);
            m_itemStoreListUICtrl.ShowItemTypeToggleGroup(false, false);

            var sizeDesc = m_itemStoreListTrans.gameObject.GetComponent<ItemStoreListSizeDesc>();
            // Without an ItemStoreListSizeDesc on the dummy, the list size is not initialised here
            // and OnItemFilled is never hooked, so no driving-license marks appear.
            if (sizeDesc != null)
            {
                m_itemStoreListUICtrl.InitItemListSize(sizeDesc);
                m_itemStoreListUICtrl.EventOnItemFilled += OnItemFilled;
            }

            SetButtonClickListener("m_buyOrSellButton", OnBuyOrSellButtonClick);
        }

        public void SetListState(bool isItemListForBuy, bool isEmpty)
        {
            m_isItemListForBuy = isItemListForBuy;
            if (m_isItemListForBuy)
            {
                // Four state names come from mode and emptiness: buy mode with an empty list
                // selects "BuyEmpty", while sell mode with items selects "Sell".
                m_selectedItemListCtrl.SetToUIStateExtra(isEmpty ? "BuyEmpty" : "Buy", false, false, null);
            }
            else
            {
                m_selectedItemListCtrl.SetToUIStateExtra(isEmpty ? "SellEmpty" : "Sell", false, false, null);
            }
        }

        public void SetCurrMoneyInfo(CurrencyType moneyType, ulong moneyNum, Dictionary<string, Object> resDict)
        {
            // The icon is looked up as a currency store item whose id is the enum's integer value.
            var iconIconPath =
                ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency, (int) moneyType);
            m_moneyIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconIconPath, true);
            m_moneyNumberText.text = moneyNum.ToString();
        }

        public int GetCurrListStartIndex()
        {
            // Reads the LoopScrollRect on this controller's own object; without one this call
            // throws.
            LoopScrollRect loopScrollRect = this.GetComponent<LoopScrollRect>();
            return loopScrollRect.StartItemIndex;
        }

        public override void Clear()
        {
            // Subscribers are dropped first, so a later click reaches no handler.
            m_eventOnBuyOrSellButtonClick = null;
            m_itemStoreListUICtrl.Clear();
            base.Clear();
        }

        private void OnBuyOrSellButtonClick(UIControllerBase ctrl)
        {
            if (m_eventOnBuyOrSellButtonClick != null)
            {
                m_eventOnBuyOrSellButtonClick();
            }
        }

        private void OnItemFilled(ILBStoreItemClient item, CommonItemIconUIController ctrl)
        {
            int maxCount;
            if (m_isItemListForBuy && item.GetItemType() == StoreItemType.StoreItemType_Ship)
            {
                // The mark is the inverse of the license check, so it shows when the check fails;
                // the count the check reports is not used here.
                ctrl.SetNoDrvingLisceneState(!CommonUIUtil.CheckShipDrivingLicenseRequest(
                    item.GetConfigInfo<ConfigDataSpaceShipInfo>(),
                    out maxCount));
            }
            else
            {
                // Sell mode and non-ship items always clear the mark, so a reused row never keeps
                // one from an earlier item.
                ctrl.SetNoDrvingLisceneState(false);
            }
        }

        /// <summary>
        /// Wraps the private field so Clear can remove every subscriber at once.
        /// </summary>
        public event Action EventOnBuyOrSellButtonClick
        {
            add { this.m_eventOnBuyOrSellButtonClick += value; }
            remove { this.m_eventOnBuyOrSellButtonClick -= value; }
        }
    }
}

/*
 * Displays one row of a black-market resource shop list. UpdateItem fills the row's name, icon,
 * price, order count and pay-currency sprite from a shop config entry. OnBindFiledsCompleted runs
 * after auto-binding: it finds the scroll item controller on the same object and builds the item
 * icon under the dummy. Init must follow that step, because it uses m_scrollCtrl and
 * m_itemIconUICtrl. Icon clicks are re-raised with this row as the sender, while fill and
 * row-click subscriptions go straight to the scroll controller, which also holds the row index.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class BlackMarketResourcesShopItemUIController : UIControllerBase
    {
        /// <summary>
        /// A multicast delegate, so each registration adds another listener rather than replacing
        /// the earlier one.
        /// </summary>
        private Action<UIControllerBase> m_eventOnUIItemIconClick;
        public ConfigDataBlackMarketShopItemInfo m_shopItemInfo;
        public ScrollItemBaseUIController m_scrollCtrl;
        public CommonItemIconUIController m_itemIconUICtrl;

        [AutoBind("./MoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_moneyTextCommonUIStateController;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_commonUIStateController;
        [AutoBind("./CommonItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_itemIconDummy;
        [AutoBind("./TitileText/NymberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_nymberText;
        [AutoBind("./MoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_moneyNumText;
        [AutoBind("./ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_itemDescText;
        [AutoBind("./IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_moneyIconImage;

        public void UpdateItem(ConfigDataBlackMarketShopItemInfo shopItemInfo, Dictionary<string, UnityEngine.Object> resDict, int canBuyCount)
        {
            // This is a reference comparison: a row given the same config object again keeps its
            // current display, even if resDict differs.
            if (m_shopItemInfo == shopItemInfo)
            {
                return;
            }
            m_shopItemInfo = shopItemInfo;
            // The display name and icon come from the normal-item config looked up by
            // NormalItemID, not from the shop entry itself.
            ConfigDataNormalItemInfo itemInfo = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(shopItemInfo.NormalItemID);
            string nameStrKey = itemInfo.NameStrKey;
            m_itemDescText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nameStrKey);
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Normal, itemInfo, false, false, m_itemIconUICtrl, resDict, -1, false);
            m_moneyNumText.text = shopItemInfo.Price.ToString();
            m_nymberText.text = shopItemInfo.DefaultOrderCount.ToString();
            // The pay type maps to a resource path, and the sprite is read from resDict under that
            // path.
            string payIconPath = StoreItemUIHelper.GetBlackMarketShopPayIconResFullPath(shopItemInfo.PayType);
            m_moneyIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, payIconPath, true);
        }

        public void Init(bool careButtonClick = true)
        {
            m_scrollCtrl.Init(this, careButtonClick);
            m_itemIconUICtrl.Init(true);
            m_itemIconUICtrl.RegisterItemClickEvent(OnItemStoreUIItemClick);
        }

        public void RegisterItemIconClickEvent(Action<UIControllerBase> action)
        {
            m_eventOnUIItemIconClick += action;
        }

        public void SetSelect(bool isSelect)
        {
            // The root state controller must define states named "Select" and "UnSelect".
            m_commonUIStateController.SetToUIStateExtra(isSelect ? "Select" : "UnSelect", false, false, null);
        }

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            m_scrollCtrl = gameObject.GetComponent<ScrollItemBaseUIController>();
            GameObject prefab = this.GetAssetInContainer<GameObject>("CommonItemUIPrefab");
            GameObject itemIconObj = UnityEngine.Object.Instantiate<GameObject>(prefab);
            // Passing false keeps the prefab's local position, rotation and scale relative to the
            // dummy, so the icon sits where the dummy is laid out.
            itemIconObj.transform.SetParent(m_itemIconDummy.transform, false);
            // Controllers are created before activation and before GetComponent, so the lookup
            // below finds an existing controller.
            PrefabControllerCreater.CreateAllControllers(itemIconObj);
            itemIconObj.SetActive(true);
            m_itemIconUICtrl = itemIconObj.GetComponent<CommonItemIconUIController>();
        }

        private void OnItemStoreUIItemClick(UIControllerBase itemCtrl)
        {
            // The row itself is passed rather than the icon controller, so listeners get the row
            // and can read its index.
            if (m_eventOnUIItemIconClick != null)
            {
                m_eventOnUIItemIconClick(this);
            }
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            // This only forwards the subscription to the scroll controller, which decides when the
            // row needs filling.
            m_scrollCtrl.EventOnUIItemNeedFill += action;
        }

        public int GetItemIndex()
        {
            return m_scrollCtrl.ItemIndex;
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemClick += action;
        }

        public void SetItemIndex(int itemIndex)
        {
            // The index is stored on the scroll controller; GetItemIndex reads it back from there.
            m_scrollCtrl.ItemIndex = itemIndex;
        }
    }
}

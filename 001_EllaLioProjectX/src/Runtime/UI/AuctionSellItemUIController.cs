/*
 * Renders one slot in a scrollable list of the player's auction listings: the item icon, name and
 * price, and for listed items a countdown to expiry. OnBindFiledsCompleted creates this slot's own
 * item icon under the dummy. Init then wires the scroll controller and the icon click. The owning
 * panel calls UpdateAuctionSellItem whenever the slot is filled with a state string and listing
 * data. Update ticks the countdown each frame from the stored listing. Click, fill and icon-click
 * events pass through the scroll controller or EventOnItemIconClick, so listeners can read this
 * slot's index.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AuctionSellItemUIController : UIControllerBase, IClickableScrollItem
    {
        /// <summary>
        /// Raised with this slot as sender, not the icon controller, when the embedded icon is
        /// clicked, so handlers can read the slot index.
        /// </summary>
        public event Action<UIControllerBase> EventOnItemIconClick;
        /// <summary>
        /// Last listing passed to UpdateAuctionSellItem, which Update reads to tick the countdown.
        /// An Empty or MonthCardLock fill returns before replacing it.
        /// </summary>
        private AuctionItemDetailInfo m_itemDetailInfo = null;

        #region Parameters

        /// <summary>
        /// 总控制
        /// </summary>
        public ScrollItemBaseUIController m_scrollCtrl;

        /// <summary>
        /// 资源Icon Controller
        /// </summary>
        public CommonItemIconUIController m_itemIconUICtrl;

        /// <summary>
        /// Icon Dummy
        /// </summary>
        [AutoBind("./ItemDummy")]
        public GameObject m_itemDummy;

        /// <summary>
        /// 资源名字
        /// </summary>
        [AutoBind("./NameText")]
        public Text m_nameText;

        /// <summary>
        /// Gem文本显示
        /// </summary>
        [AutoBind("./PriceGroup/CountText")]
        public Text m_sellPriceText;

        /// <summary>
        /// 拍卖货架物品剩余时间
        /// </summary>
        [AutoBind("./CDTime/CDTimeText")]
        public Text m_cdTimeText;

        /// <summary>
        /// 状态控制器
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_state;

        #endregion
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // The scroll controller sits on the same GameObject. Init, the index accessors and all
            // event registration go through it.
            m_scrollCtrl = gameObject.GetComponent<ScrollItemBaseUIController>();

            var itemPrefab = GetAssetInContainer("CommonItemUIPrefab") as GameObject;
            // Each slot gets its own icon instance. SetParent with false keeps local values, so
            // the icon takes the dummy's layout.
            GameObject itemRoot = UnityEngine.Object.Instantiate(itemPrefab);
            itemRoot.transform.SetParent(m_itemDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(itemRoot);
            m_itemIconUICtrl = itemRoot.GetComponent<CommonItemIconUIController>();
        }

        public void Init()
        {
            // Relies on both controllers created in OnBindFiledsCompleted, so it must be called
            // after binding.
            m_scrollCtrl.Init(this);
            m_itemIconUICtrl.Init(true);
            m_itemIconUICtrl.RegisterItemClickEvent(OnItemIconClick);
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemClick += action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemClick -= action;
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill += action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollCtrl.EventOnUIItemNeedFill -= action;
        }

        public int GetItemIndex()
        {
            return m_scrollCtrl.ItemIndex;
        }

        public void SetItemIndex(int itemIndex)
        {
            m_scrollCtrl.ItemIndex = itemIndex;
        }

        public void UpdateAuctionSellItem( string itemState, AuctionItemDetailInfo itemInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            // The state is applied before any early return, so Empty and MonthCardLock slots
            // change their look but keep earlier texts.
            m_state.SetToUIStateExtra(itemState, true ,true ,null);
            if ("Empty" == itemState || "MonthCardLock" == itemState)
            {
                return;
            }

            m_itemIconUICtrl.SetItemIndex(GetItemIndex());
            m_itemDetailInfo = itemInfo;           
            var configInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(itemInfo.m_auctionItemId);
            // An auction item id with no config entry leaves the icon, name, price and time from
            // the previous fill.
            if (configInfo == null)
            {
                return;
            }
            var item = ClientStoreItemBaseHelper.GetItemConfigData(configInfo.ItemType, configInfo.ItemId);
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(configInfo.ItemType, item, false, false, m_itemIconUICtrl, resDict);
            string nameKey = ClientStoreItemBaseHelper.GetItemNameStringKey(configInfo.ItemType, item);
            m_nameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nameKey);

            // Only the Normal state writes the remaining time here. For example, expiry at 10:30
            // with server time 10:00 gives a 30-minute span. Other states keep the existing
            // countdown text.
            if ("Normal" == itemState)
            {
                var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                TimeSpan remainingTime = itemInfo.m_expireTime - playerContext.GetCurrServerTime();
                m_cdTimeText.text = StringFormatUtil.ConvertTimpSpanToString(remainingTime);
            }
            // The price is written in abbreviated unit form for every state that gets this far.
            m_sellPriceText.text = StringFormatUtil.ConvertCountToUnitString(itemInfo.m_price, DigitFormatUtil.DigitFormatType.Abbreviation);
        }

        private void OnItemIconClick(UIControllerBase ctrl)
        {
            if (EventOnItemIconClick != null)
            {
                EventOnItemIconClick(this);
            }     
        }

        private void Update()
        {
            // The countdown ticks only for listings in the OnShelve state. Once server time
            // reaches expiry, the text stops changing and keeps its last value rather than showing
            // zero or a negative span.
            if (m_itemDetailInfo != null && m_itemDetailInfo.m_auctionItemState == AuctionItemState.OnShelve)
            {
                var playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                DateTime now = playerContext.GetCurrServerTime();
                if (m_itemDetailInfo.m_expireTime > now)
                {
                    TimeSpan remainingTime = m_itemDetailInfo.m_expireTime - now;
                    m_cdTimeText.text = StringFormatUtil.ConvertTimpSpanToString(remainingTime);
                }
            }
        }
    }
}

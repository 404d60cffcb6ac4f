/*
 * Fills and places the popup for one of the player's auction listings, and turns its clicks into
 * events for an owner to act on. After binding, the owner calls UpdateSellItem with the listing.
 * It then calls SetPosition to put the popup beside the listing, using GetSellInfoPanelSize to
 * plan the spot, and plays the UIProcess from GetSellItemInfoPanelUIProcess to show or close it.
 * The tip window works the same way through GetTipWindowUIPrecess, with the tip state the owner
 * receives from EventOnTipButtonClick. Taps on the two backgrounds are not acted on here: they go
 * out with the pointer data and the pass-on action, and the owner decides what to do with them.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using EllaLio.ProjectX.PlayerContext;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    /// <summary>
    /// The popup beside one of the player's auction listings: the item, the count left, its price
    /// against the market price, the time left on the shelf, and the buttons for the listing's
    /// state (on the shelf: take it off; off the shelf or expired: put it up again or take the
    /// item back). Two tips explain the price and the shelf time.
    /// </summary>
    public class AuctionSellItemInfoPanelUIController : UIControllerBase
    {
        /// <summary>
        /// Where the popup stands against the listing it belongs to, which decides the side of
        /// its arrow.
        /// </summary>
        public enum PanelPosType
        {
            /// <summary>
            /// Each member name goes through ToString in SetPosition and is used as a state name on
            /// m_panelPosStateCtrl, so a renamed member needs a state of the same new name.
            /// </summary>
            Left,
            Middle,
            Right,
        }

        /// <summary>
        /// These strings are sent with EventOnTipButtonClick, and are also the state names
        /// GetTipWindowUIPrecess plays on m_tipStateCtrl, so they must match states there.
        /// </summary>
        public const string TipStatePrice = "ShowPrice";
        public const string TipStateExpireTime = "ShowExpireTime";

        /// <summary>
        /// Created in OnBindFiledsCompleted from the container's CommonItemUIPrefab and null before
        /// that, so UpdateSellItem needs binding to have finished.
        /// </summary>
        private CommonItemIconUIController m_itemIconCtrl;
        /// <summary>
        /// Holds the last state asked for through GetSellItemInfoPanelUIProcess, not what is on
        /// screen. It starts false, which matches the Close state set at bind time.
        /// </summary>
        private bool m_isPanelShow;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./BGImage", AutoBindAttribute.InitState.NotInit, false)]
        public PassAllEventUIController m_backGroundPassEventCtrl;
        /// <summary>
        /// The same node is bound twice: as a RectTransform so SetPosition can move it, and as a
        /// state controller for the arrow side.
        /// </summary>
        [AutoBind("./SellItemInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_panelRoot;
        [AutoBind("./SellItemInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_panelPosStateCtrl;
        [AutoBind("./SellItemInfoPanel/ItemInfoGroup/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_itemDummy;
        [AutoBind("./SellItemInfoPanel/ItemInfoGroup/TradeNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_tradeNameText;
        [AutoBind("./SellItemInfoPanel/ItemInfoGroup/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_countText;
        [AutoBind("./SellItemInfoPanel/PriceGroup/PriceText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_priceText;
        [AutoBind("./SellItemInfoPanel/PriceGroup/MarketPriceText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_marketPriceText;
        [AutoBind("./SellItemInfoPanel/TimeGroup/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_expireTimeText;
        [AutoBind("./SellItemInfoPanel/PriceGroup/TipButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_priceTipButton;
        [AutoBind("./SellItemInfoPanel/TimeGroup/TipButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_expireTimeTipButton;
        [AutoBind("./SellItemInfoPanel/ItemInfoGroup/DetailButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_itemDetailButton;
        [AutoBind("./SellItemInfoPanel/ItemInfoGroup/ShareButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_itemShareButton;
        [AutoBind("./SellItemInfoPanel/ButtonGroup/UnshelveButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_unshelveButton;
        [AutoBind("./SellItemInfoPanel/ButtonGroup/ReshelveButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_reshelveButton;
        [AutoBind("./SellItemInfoPanel/ButtonGroup/CallBackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_callBackButton;
        [AutoBind("./TipWindow", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_tipStateCtrl;
        [AutoBind("./TipWindow/BGImage", AutoBindAttribute.InitState.NotInit, false)]
        public PassAllEventUIController m_tipBackGroundPassEventCtrl;

        public event Action<string> EventOnTipButtonClick;
        public event Action<PointerEventData, Action<PointerEventData>> EventOnTipBackGroundClick;
        public event Action<PointerEventData, Action<PointerEventData>> EventOnBackGroundClick;
        /// <summary>
        /// Raised by a tap on the item icon, through OnItemIconClick.
        /// </summary>
        public event Action EventOnItemDetailButtonClick;
        public event Action EventOnItemShareButtonClick;

        /// <summary>
        /// Builds the item icon under its dummy; the popup and its tip start closed.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            GameObject iconPrefab = GetAssetInContainer("CommonItemUIPrefab") as GameObject;
            GameObject iconObj = UnityEngine.Object.Instantiate<GameObject>(iconPrefab);
            // Passing false keeps the icon's local layout under the dummy instead of its world
            // placement.
            iconObj.transform.SetParent(m_itemDummy.transform, false);
            // The controllers are created on the new object first, and only then is the icon
            // controller read from its root and initialised.
            PrefabControllerCreater.CreateAllControllers(iconObj);
            m_itemIconCtrl = iconObj.GetComponent<CommonItemIconUIController>();
            m_itemIconCtrl.Init(true);

            SetButtonClickListener(nameof(m_priceTipButton), ctrl => OnTipButtonClick(TipStatePrice));
            SetButtonClickListener(nameof(m_expireTimeTipButton), ctrl => OnTipButtonClick(TipStateExpireTime));
            SetButtonClickListener(nameof(m_itemShareButton), OnItemShareButtonClick);
            // A tap on the icon stands for the detail action and raises
            // EventOnItemDetailButtonClick.
            m_itemIconCtrl.RegisterItemClickEvent(OnItemIconClick);
            m_backGroundPassEventCtrl.EventOnPointClick += OnBackGroundClick;
            m_tipBackGroundPassEventCtrl.EventOnPointClick += OnTipBackGroundClick;

            // The second argument is the immediate flag, so both controllers start closed without
            // playing an effect.
            m_stateCtrl.SetToUIStateExtra("Close", true, false, null);
            m_tipStateCtrl.SetToUIStateExtra("Close", true, false, null);
        }

        /// <summary>
        /// Drops every outside subscriber before the base clear. The listeners wired in
        /// OnBindFiledsCompleted stay, and with no subscriber the handlers do nothing.
        /// </summary>
        public override void Clear()
        {
            EventOnTipButtonClick = null;
            EventOnTipBackGroundClick = null;
            EventOnBackGroundClick = null;
            EventOnItemDetailButtonClick = null;
            EventOnItemShareButtonClick = null;
            base.Clear();
        }

        /// <summary>
        /// Looks up the auction config for m_auctionItemId. If there is none it returns at once,
        /// and the popup keeps what the previous listing put there. Otherwise it wraps the item in
        /// a FakeLBStoreItem so the shared icon helper can draw it, and reads the name key through
        /// the item's store type and config.
        /// </summary>
        public void UpdateSellItem(AuctionItemDetailInfo sellItem, Dictionary<string, UnityEngine.Object> resDict)
        {
            ConfigDataAuctionItemInfo auctionItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(sellItem.m_auctionItemId);
            if (auctionItemInfo == null)
            {
                return;
            }
            // The count given is the listing's current count, so the icon shows how many are left
            // rather than how many were listed.
            FakeLBStoreItem item = new FakeLBStoreItem(auctionItemInfo.ItemType, auctionItemInfo.ItemId, false, false, sellItem.m_auctionItemCurrCount);
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(item, m_itemIconCtrl, resDict, true, false);
            string itemNameStringKey = ClientStoreItemBaseHelper.GetItemNameStringKey(auctionItemInfo.ItemType, item.GetConfigInfo<object>());
            m_tradeNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemNameStringKey);
            // Count, price and market price all use the abbreviated unit format, so large numbers
            // are shortened alike.
            m_countText.text = StringFormatUtil.ConvertCountToUnitString(sellItem.m_auctionItemCurrCount, DigitFormatUtil.DigitFormatType.Abbreviation);
            m_priceText.text = StringFormatUtil.ConvertCountToUnitString(sellItem.m_price, DigitFormatUtil.DigitFormatType.Abbreviation);
            m_marketPriceText.text = StringFormatUtil.ConvertCountToUnitString(sellItem.m_marketPrice, DigitFormatUtil.DigitFormatType.Abbreviation);

            bool isOnShelve = sellItem.m_auctionItemState == AuctionItemState.OnShelve;
            // Only a listing still on the shelf has time left; the others show none.
            TimeSpan leftTime = TimeSpan.Zero;
            if (isOnShelve)
            {
                DateTime now = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetCurrServerTime();
                // The current time comes from the server clock. A listing past its expire time
                // still shows zero, not a negative span: with expiry at 12:00, now 11:30 gives 30
                // minutes, and now 12:05 gives zero.
                if (sellItem.m_expireTime > now)
                {
                    leftTime = sellItem.m_expireTime - now;
                }
            }
            m_expireTimeText.text = StringFormatUtil.ConvertTimpSpanToString(leftTime);

            // Only one set of buttons shows: Unshelve on the shelf, or Reshelve and CallBack for
            // any other state.
            m_unshelveButton.gameObject.SetActive(isOnShelve);
            m_reshelveButton.gameObject.SetActive(!isOnShelve);
            m_callBackButton.gameObject.SetActive(!isOnShelve);
        }

        /// <summary>
        /// Moves the popup across to x (world space) and turns its arrow to the listing.
        /// </summary>
        public void SetPosition(Vector3 pos, PanelPosType posType)
        {
            Vector3 panelPos = m_panelRoot.position;
            // Only x follows pos; y and z stay as they were. For example, pos (3, 7, 0) with the
            // panel at (0, 2, 5) gives (3, 2, 5).
            m_panelRoot.position = new Vector3(pos.x, panelPos.y, panelPos.z);
            // Set immediately, so the arrow turns at once without an effect.
            m_panelPosStateCtrl.SetToUIStateExtra(posType.ToString(), true, true, null);
        }

        /// <summary>
        /// The popup's size in world units, the same space as the listing icons it is put beside.
        /// </summary>
        public Vector2 GetSellInfoPanelSize()
        {
            return CommonUIUtil.GetRectTransformWorldSize(m_panelRoot);
        }

        public bool IsShowSellPanelInfoPanel()
        {
            return m_isPanelShow;
        }

        /// <summary>
        /// m_isPanelShow changes as soon as the process is built, before its effect plays.
        /// </summary>
        public UIProcess GetSellItemInfoPanelUIProcess(bool isShow, bool isImmediate = false, bool allowToRefreshSameState = true)
        {
            m_isPanelShow = isShow;
            string stateName = isShow ? "Show" : "Close";
            // A single effect in a Parallel process; isImmediate and allowToRefreshSameState are
            // passed through to the effect info unchanged.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo[] { new UIPlayingEffectInfo(m_stateCtrl, stateName, isImmediate, allowToRefreshSameState) });
        }

        /// <summary>
        /// state is one of the tip states (TipStatePrice, TipStateExpireTime) or "Close".
        /// </summary>
        public UIProcess GetTipWindowUIPrecess(string state, bool isImmediate, bool allowToRefreshSameState)
        {
            // Unlike the popup process, this keeps no record of the tip state, so the owner has to
            // track which tip is open.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo[] { new UIPlayingEffectInfo(m_tipStateCtrl, state, isImmediate, allowToRefreshSameState) });
        }

        private void OnTipButtonClick(string tipState)
        {
            // Each handler below forwards only when someone has subscribed, so after Clear a tap
            // has no effect.
            if (EventOnTipButtonClick != null)
            {
                EventOnTipButtonClick(tipState);
            }
        }

        private void OnItemIconClick(UIControllerBase ctrl)
        {
            if (EventOnItemDetailButtonClick != null)
            {
                EventOnItemDetailButtonClick();
            }
        }

        private void OnItemShareButtonClick(UIControllerBase ctrl)
        {
            if (EventOnItemShareButtonClick != null)
            {
                EventOnItemShareButtonClick();
            }
        }

        private void OnBackGroundClick(PointerEventData eventData, Action<PointerEventData> passAction)
        {
            if (EventOnBackGroundClick != null)
            {
                // The pointer data and the pass-on action are handed on unchanged, leaving it to
                // the subscriber to pass the tap to what lies below.
                EventOnBackGroundClick(eventData, passAction);
            }
        }

        private void OnTipBackGroundClick(PointerEventData eventData, Action<PointerEventData> passAction)
        {
            if (EventOnTipBackGroundClick != null)
            {
                EventOnTipBackGroundClick(eventData, passAction);
            }
        }
    }
}

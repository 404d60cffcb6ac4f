/*
 * Drives the screen where an item from the player's store is set up as a new auction listing. The
 * owner builds it, and for each listing calls SetMaxSellCount, which also clears the given-price
 * mark. It then calls SetPlayerMoney, and UpdateTradeInformation and UpdateMarketInfo for the
 * chosen item; count, price and period then change through the SellCount, SellPrice and Period
 * setters. The setters, SetMaxSellCount, SetPlayerMoney and UpdateTradeInformation all end in
 * UpdateSellInfo, which redraws count, price, period, total and fee from the fields. The store
 * list, tip panel and item icon controllers are public so the owner can hook up their events.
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
    using EllaLio.ProjectX.Protocol;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The screen for putting an item up for auction: the player's store on the left, and for the
    /// chosen item its market offers, the count, unit price and shelf period to list it with,
    /// the total, and the custody fee (LogicBlockAuctionBase.CalcAuctionFee) paid in bind money,
    /// shown red while the player cannot pay it.
    /// </summary>
    public class AuctionStoreUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateCtrl;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;

        /// <summary>
        /// The same node is bound as a GameObject to parent the list under, and as the resource
        /// container the list prefab is read from, instead of the panel's own container.
        /// </summary>
        [AutoBind("./ItemStoreListDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_itemStoreListDummy;
        [AutoBind("./ItemStoreListDummy", AutoBindAttribute.InitState.NotInit, false)]
        public PrefabResourceContainer m_itemStoreListRes;
        /// <summary>
        /// The tip panel already sits in the hierarchy, so its controllers are created in place
        /// rather than instantiated.
        /// </summary>
        [AutoBind("./TipPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_tipPanelRoot;
        [AutoBind("./ItemSimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_itemSimpleInfoDummyPos;

        [AutoBind("./TradePanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_selectStateCtrl;
        [AutoBind("./TradePanel/StoreSource", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_storeSourceStateCtrl;
        [AutoBind("./TradePanel/ItemInfoGroup/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_itemDummy;
        [AutoBind("./TradePanel/ItemInfoGroup/TradeNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_itemNameText;
        [AutoBind("./TradePanel/ItemInfoGroup/TradeinformationButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_TradeinformationButton;
        [AutoBind("./TradePanel/ItemInfoGroup/FreezingButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_freezingButton;
        [AutoBind("./TradePanel/ItemInfoGroup/FreezingButton/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_freezingTimeText;
        [AutoBind("./TradePanel/MarketInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_marketInfoDummy;

        [AutoBind("./TradePanel/SellCountGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_SellAddButton;
        [AutoBind("./TradePanel/SellCountGroup/CutButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_SellCutButton;
        [AutoBind("./TradePanel/SellCountGroup/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_sellCountText;
        [AutoBind("./TradePanel/PriceGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_PriceAddButton;
        [AutoBind("./TradePanel/PriceGroup/CutButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_PriceCutButton;
        [AutoBind("./TradePanel/PriceGroup/PriceText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_sellPriceText;
        [AutoBind("./TradePanel/PriceGroup/HintButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_itemPriceHintButton;
        [AutoBind("./TradePanel/UpperLimitGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_UpperLimitAddButton;
        [AutoBind("./TradePanel/UpperLimitGroup/CutButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_UpperLimitCutButton;
        [AutoBind("./TradePanel/UpperLimitGroup/PeriodText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_periodText;
        [AutoBind("./TradePanel/UpperLimitGroup/HintButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_itemPeriodHintButton;
        [AutoBind("./TradePanel/CustodyGroup/FeeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_custodyFeeText;
        /// <summary>
        /// The fee text node also carries a state controller, which switches between Normal and Red
        /// in UpdateSellInfo.
        /// </summary>
        [AutoBind("./TradePanel/CustodyGroup/FeeText", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_custodyFeeStateCtrl;
        [AutoBind("./TradePanel/CustodyGroup/HintButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_itemCustodyHintButton;
        [AutoBind("./TradePanel/TotalGroup/TotalText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_totalPriceText;
        [AutoBind("./TradePanel/TotalGroup/TodayHintButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_itemTodayHintButton;

        [AutoBind("./MoneyGroup/BindMoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_bindMoneyText;
        [AutoBind("./MoneyGroup/TradeMoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_tradeMoneyText;

        /// <summary>
        /// Filled in OnBindFiledsCompleted, not through the inspector.
        /// </summary>
        [HideInInspector]
        public ItemStoreListUIController m_itemStoreListUIController;
        [HideInInspector]
        public AuctionStoreTipUIController m_auctionStoreTipUIController;
        [HideInInspector]
        public CommonItemIconUIController m_ItemIconCtrl;

        private AuctionItemMarketInfoUIController m_marketInfoUICtrl;
        /// <summary>
        /// Zero until SetMaxSellCount is called. The clamps use Math.Max(1, m_maxSellCount) as
        /// their upper bound, so a max of 0 or less still allows a count of 1.
        /// </summary>
        private int m_maxSellCount;
        /// <summary>
        /// Starts at the int default of 0, and stays there until SellCount or SetMaxSellCount
        /// clamps it to at least 1.
        /// </summary>
        private int m_sellCount;
        /// <summary>
        /// Zero until SellPrice is set, so until then the total and the fee are worked out from a
        /// price of 0.
        /// </summary>
        private long m_sellPrice;
        private int m_period;
        /// <summary>
        /// Only bind money is kept, because the fee check compares against bind money alone. Trade
        /// money is only displayed.
        /// </summary>
        private long m_bindMoney;
        // True once a price is given for the listing being set up; until then showing its item
        // sets the item's market price.
        private bool m_isPriceGiven;

        protected override void OnBindFiledsCompleted()
        {
            base.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            GameObject listAsset = m_itemStoreListRes.GetAsset<GameObject>("ItemStoreListUIPrefab");
            GameObject listObj = UnityEngine.Object.Instantiate<GameObject>(listAsset);
            listObj.transform.SetParent(m_itemStoreListDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(listObj);
            m_itemStoreListUIController = listObj.GetComponent<ItemStoreListUIController>();
            // The pool is created before the list is sized. The size descriptor is optional, and
            // InitItemListSize is skipped when the dummy has none.
            m_itemStoreListUIController.CreateItemListPool(24);
            ItemStoreListSizeDesc sizeDesc = m_itemStoreListDummy.GetComponent<ItemStoreListSizeDesc>();
            if (sizeDesc != null)
            {
                m_itemStoreListUIController.InitItemListSize(sizeDesc);
            }

            PrefabControllerCreater.CreateAllControllers(m_tipPanelRoot);
            m_auctionStoreTipUIController = m_tipPanelRoot.GetComponent<AuctionStoreTipUIController>();

            GameObject iconAsset = GetAssetInContainer("CommonItemUIPrefab") as GameObject;
            GameObject iconObj = UnityEngine.Object.Instantiate<GameObject>(iconAsset);
            iconObj.transform.SetParent(m_itemDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(iconObj);
            m_ItemIconCtrl = iconObj.GetComponent<CommonItemIconUIController>();
            m_ItemIconCtrl.Init(true);

            // The market offers view is built the same way as the icon, from the
            // BazzarGroupUIprefab asset under m_marketInfoDummy.
            GameObject marketAsset = GetAssetInContainer("BazzarGroupUIprefab") as GameObject;
            GameObject marketObj = UnityEngine.Object.Instantiate<GameObject>(marketAsset);
            marketObj.transform.SetParent(m_marketInfoDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(marketObj);
            m_marketInfoUICtrl = marketObj.GetComponent<AuctionItemMarketInfoUIController>();

            // Starts closed without an effect. GetMainStateEffectInfo is how it is shown later.
            m_mainStateCtrl.SetToUIStateExtra("Close", true, false, null);
        }

        /// <summary>
        /// From 1 to the count the player may list.
        /// </summary>
        public int SellCount
        {
            get { return m_sellCount; }
            set
            {
                // Unity's Mathf.Clamp keeps the value between 1 and the max. With a max of 5, 8
                // gives 5 and 0 gives 1; with a max of 0 the bound becomes 1, so any value gives
                // 1.
                m_sellCount = Mathf.Clamp(value, 1, Math.Max(1, m_maxSellCount));
                UpdateSellInfo();
            }
        }

        /// <summary>
        /// The unit price, at least 1.
        /// </summary>
        public long SellPrice
        {
            get { return m_sellPrice; }
            set
            {
                // Zero or a negative value becomes 1. Any assignment marks the price as given, so
                // a later UpdateTradeInformation leaves it alone.
                m_sellPrice = Math.Max(1L, value);
                m_isPriceGiven = true;
                UpdateSellInfo();
            }
        }

        /// <summary>
        /// The shelf period, one of the configured periods (hours).
        /// </summary>
        public int Period
        {
            get { return m_period; }
            set
            {
                // No range check is made; the value is stored as given and fed straight into the
                // fee.
                m_period = value;
                UpdateSellInfo();
            }
        }

        /// <summary>
        /// Starts the setup of a new listing: the count is kept within max and the next item shown
        /// takes its market price unless a price is given first.
        /// </summary>
        public void SetMaxSellCount(int maxCount)
        {
            m_maxSellCount = maxCount;
            m_isPriceGiven = false;
            // The previous count carries over, clamped to the new max: 10 with a new max of 3
            // gives 3, and the starting 0 gives 1.
            m_sellCount = Mathf.Clamp(m_sellCount, 1, Math.Max(1, m_maxSellCount));
            UpdateSellInfo();
        }

        public void SetPlayerMoney(long bindMoney, long tradeMoney)
        {
            m_bindMoney = bindMoney;
            m_bindMoneyText.text = StringFormatUtil.ConvertCountToUnitString(bindMoney, DigitFormatUtil.DigitFormatType.Abbreviation);
            m_tradeMoneyText.text = StringFormatUtil.ConvertCountToUnitString(tradeMoney, DigitFormatUtil.DigitFormatType.Abbreviation);
            UpdateSellInfo();
        }

        public long GetCustodyFee()
        {
            // Worked out again on every call from the current price, count and period, so it
            // follows each setter.
            return LogicBlockAuctionBase.CalcAuctionFee(m_sellPrice, m_sellCount, m_period);
        }

        /// <summary>
        /// Whether the player's bind money pays the custody fee of the listing as set up now.
        /// </summary>
        public bool IsPlayerHaveEnoughMoney()
        {
            // The check is inclusive: 100 bind money against a fee of 100 is enough, and against
            // 101 it is not.
            return m_bindMoney >= GetCustodyFee();
        }

        public UIPlayingEffectInfo GetMainStateEffectInfo(bool isShow)
        {
            // Only describes the effect (not immediate, refresh allowed); the caller has to play
            // it.
            return new UIPlayingEffectInfo(m_mainStateCtrl, isShow ? "Show" : "Close", false, true);
        }

        /// <summary>
        /// Items are listed from the mother ship's store while the player stays with it, else
        /// from the current ship's.
        /// </summary>
        public void IsInMotherShip(bool isInMotherShip)
        {
            // The two names are state names on the store source controller, set without an effect.
            m_storeSourceStateCtrl.SetToUIStateExtra(isInMotherShip ? "MotherShip" : "Ship", true, true, null);
        }

        public void SetSelectEmptyState(bool isEmpty, bool isImmediate)
        {
            m_selectStateCtrl.SetToUIStateExtra(isEmpty ? "Empty" : "Normal", isImmediate, true, null);
        }

        /// <summary>
        /// Shows the chosen item; an item still frozen after a purchase shows the time until it
        /// may be sold.
        /// </summary>
        public void UpdateTradeInformation(ILBStoreItemClient item, Dictionary<string, UnityEngine.Object> resDict, DateTime freezingTime)
        {
            StoreItemType itemType = item.GetItemType();
            object itemConfig = item.GetConfigInfo<object>();
            int itemConfigId = ClientStoreItemBaseHelper.GetItemConfigId(itemType, itemConfig);
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(item, m_ItemIconCtrl, resDict, false, false);
            string nameKey = ClientStoreItemBaseHelper.GetItemNameStringKey(itemType, itemConfig);
            m_itemNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nameKey);

            // The freeze is judged against server time. The time text is updated only while
            // frozen, and the button is hidden otherwise.
            DateTime now = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetCurrServerTime();
            bool isFreezing = freezingTime > now;
            m_freezingButton.gameObject.SetActive(isFreezing);
            if (isFreezing)
            {
                m_freezingTimeText.text = StringFormatUtil.ConvertTimpSpanToString(freezingTime - now);
            }

            // The market price is taken only while no price has been given. Because the SellPrice
            // setter marks the price as given, after the first item with a config entry, later
            // items keep that price until SetMaxSellCount clears the mark. With no auction block
            // the id 0 is looked up; if no config entry is found, the price stays as it was.
            if (!m_isPriceGiven)
            {
                var lbAuction = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBAuction() as LogicBlockAuctionClient;
                int auctionItemId = lbAuction != null ? lbAuction.GetAuctionItemIdByStoreItemInfo(itemType, itemConfigId) : 0;
                ConfigDataAuctionItemInfo auctionItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(auctionItemId);
                if (auctionItemInfo != null)
                {
                    SellPrice = auctionItemInfo.MarketPrice;
                }
            }
            // Runs whether or not a price was taken above; when SellPrice was set, the screen has
            // already been redrawn once.
            UpdateSellInfo();
        }

        /// <summary>
        /// The offers on sale for the chosen item, from the server's reply.
        /// </summary>
        public void UpdateMarketInfo(AuctionItemInfoAck ackInfo)
        {
            List<ProAuctionOrderBriefInfo> orderList = ackInfo.OrderListInfo;
            // A null or empty order list marks the view empty. The list itself is passed on as it
            // came, along with TotalItemCount.
            bool isEmpty = orderList == null || orderList.Count == 0;
            m_marketInfoUICtrl.SetProductInformationList(orderList, isEmpty, ackInfo.TotalItemCount);
        }

        private void UpdateSellInfo()
        {
            m_sellCountText.text = m_sellCount.ToString();
            m_sellPriceText.text = StringFormatUtil.ConvertCountToUnitString(m_sellPrice, DigitFormatUtil.DigitFormatType.Abbreviation);
            // The period is shown as a plain number, while counts and money use the abbreviated
            // unit format.
            m_periodText.text = m_period.ToString();
            // Worked out in long, because the int count is widened: 250 × 4 gives 1000.
            m_totalPriceText.text = StringFormatUtil.ConvertCountToUnitString(m_sellPrice * m_sellCount, DigitFormatUtil.DigitFormatType.Abbreviation);
            m_custodyFeeText.text = StringFormatUtil.ConvertCountToUnitString(GetCustodyFee(), DigitFormatUtil.DigitFormatType.Abbreviation);
            // Red while bind money is below the fee, set without an effect. Since SetPlayerMoney
            // and every setter call this method, the colour follows both the money and the listing
            // terms.
            m_custodyFeeStateCtrl.SetToUIStateExtra(IsPlayerHaveEnoughMoney() ? "Normal" : "Red", true, false, null);
        }
    }
}

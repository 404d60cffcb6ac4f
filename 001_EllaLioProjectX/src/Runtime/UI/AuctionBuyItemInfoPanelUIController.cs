/*
 * Drives a buy panel for one auction item: it shows the item's icon, name, rank and quality, a
 * market list of sell orders, and a chosen buy count with its estimated total and average price.
 * OnBindFiledsCompleted creates the child icon and market-info controllers and starts the panel
 * closed, so it must run before any update method, since those methods use the children.
 * UpdateBuyItem and UpdateProductInformation store the order list and then call
 * UpdateBuyItemCount, which prices the count from that stored list through CalEstimateCost. Edits
 * to the count field and clicks on the icon are passed to listeners as events carrying the count
 * or the item index.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using EllaLio.ProjectX.Protocol;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class AuctionBuyItemInfoPanelUIController : UIControllerBase
    {
        /// <summary>
        /// Created in OnBindFiledsCompleted and handed the order list, empty flag and total on
        /// every product update.
        /// </summary>
        private AuctionItemMarketInfoUIController m_auctionItemMarketInfoUICtrl;
        private CommonItemIconUIController m_itemIconCtrl;
        /// <summary>
        /// Walked from index 0 in the order the caller supplies, so the estimate assumes orders are
        /// filled in that order.
        /// </summary>
        private List<ProAuctionOrderBriefInfo> m_productInfoList;
        /// <summary>
        /// Last count set by an update call or parsed from the input field.
        /// </summary>
        private int m_buyCount;
        /// <summary>
        /// Result of the last CalEstimateCost run; it is refreshed only when UpdateBuyItemCount is
        /// called with onlyItemCount false, and GetItemBuyCost returns it.
        /// </summary>
        private ulong m_estimateCost;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./ProductInformationDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_productInfoDummy;
        [AutoBind("./BuyItemInfoPanel/ItemInfoGroup/TradeNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_tradeNameText;
        [AutoBind("./BuyItemInfoPanel/ItemInfoGroup/Quality/SubRankImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_qualityRankImage;
        [AutoBind("./BuyItemInfoPanel/ItemInfoGroup/Tech/RankImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_techRankImage;
        [AutoBind("./BuyItemInfoPanel/ItemInfoGroup/Tech/TechTitleText", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_techTitleText;
        [AutoBind("./BuyItemInfoPanel/ItemInfoGroup/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_itemDummy;
        [AutoBind("./BuyItemInfoPanel/BuyCountGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_addCountButton;
        [AutoBind("./BuyItemInfoPanel/BuyCountGroup/CutButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_cutCountButton;
        [AutoBind("./BuyItemInfoPanel/BuyCountGroup/BuyNumberInputField/BuyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_buyCountText;
        [AutoBind("./BuyItemInfoPanel/TotalCost/EstimateText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_totalCostText;
        /// <summary>
        /// Bound to the same object as m_totalCostText; its "Red" or "Normal" state marks whether
        /// the player's money covers the estimate.
        /// </summary>
        [AutoBind("./BuyItemInfoPanel/TotalCost/EstimateText", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_totalCostStateCtrl;
        [AutoBind("./BuyItemInfoPanel/AveragePrice/AveragePriceText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_averagePriceText;
        [AutoBind("./BuyItemInfoPanel/ButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_cofirmCancelButtonGroup;
        [AutoBind("./BuyItemInfoPanel/ButtonGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_confirmButton;
        [AutoBind("./BuyItemInfoPanel/ButtonGroup/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_cancelButton;
        [AutoBind("./BuyItemInfoPanel/BuyCountGroup/BuyNumberInputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_buyCountInputField;
        [AutoBind("./BuyItemInfoPanel/ItemInfoGroup/Quality/SubRankBgImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_subRankState;
        [AutoBind("./ItemSimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_itemSimpleInfoDummy;
        /// <summary>
        /// Set when the show or close process is created, not when its effect finishes.
        /// </summary>
        private bool m_isPanelShow;
        public event Action<int> EventOnBuyCountInputFiledEditEnd;
        public event Action<int> EventOnClickItemIcon;
        public event Action EventOnConfirmButtonClick;
        public event Action EventOnConcelButtonClick;
        public event Action EventOnAddCountButtonClick;
        public event Action EventOnCutDownButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            base.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // The icon prefab is cloned under the item dummy, and its controllers are created
            // before GetComponent so that the icon controller exists when it is looked up.
            GameObject perfabSrc = GetAssetInContainer("CommonItemUIPrefab") as GameObject;
            GameObject itemIconObj = UnityEngine.Object.Instantiate<GameObject>(perfabSrc);
            itemIconObj.transform.SetParent(this.m_itemDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(itemIconObj);
            this.m_itemIconCtrl = itemIconObj.GetComponent<CommonItemIconUIController>();
            this.m_itemIconCtrl.Init(true);
            this.m_itemIconCtrl.RegisterItemClickEvent(new Action<UIControllerBase>(this.OnItemIconClick));
            // The typed count is stored before listeners are told. Text that is not a whole number keeps the previous count.
            this.m_buyCountInputField.onEndEdit.AddListener(delegate (string inputContent) {
                int parsedCount;
                if (int.TryParse(inputContent, out parsedCount))
                {
                    this.m_buyCount = parsedCount;
                }
                // Listeners are notified even when parsing fails, receiving the unchanged count.
                // No range check is done here, so any value int.TryParse accepts, including zero
                // or a negative number, becomes the count.
                if (this.EventOnBuyCountInputFiledEditEnd != null)
                {
                    this.EventOnBuyCountInputFiledEditEnd(m_buyCount);
                }
            });
            // The market-info prefab is built the same way as the icon, under the product info
            // dummy.
            GameObject marketInfoPrefab = GetAssetInContainer("BazzarGroupUIprefab") as GameObject;
            GameObject marketInfoObj = UnityEngine.Object.Instantiate<GameObject>(marketInfoPrefab);
            marketInfoObj.transform.SetParent(this.m_productInfoDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(marketInfoObj);
            this.m_auctionItemMarketInfoUICtrl = marketInfoObj.GetComponent<AuctionItemMarketInfoUIController>();
            // The panel starts in "Close", which matches m_isPanelShow's default of false.
            this.m_stateCtrl.SetToUIStateExtra("Close", true, false, null);
        }

        /// <summary>
        /// The order list, count and icon index are stored first; if no auction config exists for
        /// itemId, nothing else on the panel changes and no cost is computed.
        /// </summary>
        public void UpdateBuyItem(int itemId, int buyCount, int totalAuctionCount, ulong tradeMoneyCount, int itemIndex, List<ProAuctionOrderBriefInfo> productInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            this.m_productInfoList = productInfo;
            this.m_buyCount = buyCount;
            this.m_itemIconCtrl.SetItemIndex(itemIndex);
            ConfigDataAuctionItemInfo configDataAuctionItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAuctionItemInfo(itemId);
            if (configDataAuctionItemInfo != null)
            {
                // The item is built only to feed the icon, name and rank helpers below.
                FakeLBStoreItem item = new FakeLBStoreItem(configDataAuctionItemInfo.ItemType, configDataAuctionItemInfo.ItemId, false, false, 1);
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(item, this.m_itemIconCtrl, resDict, true, false);
                // Only ship items can show the no-license mark; every other type clears it.
                bool noDrivingLicense = false;
                if (configDataAuctionItemInfo.ItemType == StoreItemType.StoreItemType_Ship)
                {
                    int requestLevel;
                    noDrivingLicense = !CommonUIUtil.CheckShipDrivingLicenseRequest(item.GetConfigInfo<ConfigDataSpaceShipInfo>(), out requestLevel);
                }
                this.m_itemIconCtrl.SetNoDrvingLisceneState(noDrivingLicense);
                string itemNameStringKey = ClientStoreItemBaseHelper.GetItemNameStringKey(configDataAuctionItemInfo.ItemType, item.GetConfigInfo<object>());
                this.m_tradeNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemNameStringKey);
                RankType itemRankLevel = ClientStoreItemBaseHelper.GetItemRankLevel(item);
                // Items with no rank hide both the rank image and its title, rather than showing
                // an empty sprite.
                if (itemRankLevel != RankType.RankType_None)
                {
                    string rankResPath = ClientStoreItemBaseHelper.GetItemRankLevelResFullPath(itemRankLevel);
                    Sprite sprite = CommonUIUtil.GetSpriteFromCache(resDict, rankResPath, true);
                    this.m_techRankImage.sprite = sprite;
                    this.m_techRankImage.gameObject.SetActive(true);
                    this.m_techTitleText.SetActive(true);
                }
                else
                {
                    this.m_techRankImage.gameObject.SetActive(false);
                    this.m_techTitleText.SetActive(false);
                }
                SubRankType subRankLevel = ClientStoreItemBaseHelper.GetItemSubRankLevel(item);
                string itemSubRankLevelResFullPathWithOutShadow = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPathWithOutShadow(subRankLevel);
                Sprite subRankSprite = CommonUIUtil.GetSpriteFromCache(resDict, itemSubRankLevelResFullPathWithOutShadow, true);
                this.m_qualityRankImage.sprite = subRankSprite;
                string subRankStateNameByType = StringFormatUtil.GetSubRankStateNameByType(subRankLevel);
                // The sub-rank background state is chosen from the same sub-rank level that
                // supplied the quality sprite.
                this.m_subRankState.SetToUIStateExtra(subRankStateNameByType, true, true, null);
                // A null list and an empty list are both reported to the market view as empty.
                bool isSellingItemEmpty = (this.m_productInfoList == null) || (this.m_productInfoList.Count == 0);
                this.m_auctionItemMarketInfoUICtrl.SetProductInformationList(this.m_productInfoList, isSellingItemEmpty, totalAuctionCount);
                // Prices the stored count against the new order list and colours the total against
                // tradeMoneyCount.
                this.UpdateBuyItemCount(this.m_buyCount, false, tradeMoneyCount);
            }
        }

        /// <summary>
        /// With onlyItemCount true, only the count and field text change; m_estimateCost and the
        /// price texts keep their previous values.
        /// </summary>
        public void UpdateBuyItemCount(int count, bool onlyItemCount, ulong currTradeMoney)
        {
            this.m_buyCount = count;
            this.m_buyCountInputField.text = count.ToString();
            if (!onlyItemCount)
            {
                this.m_estimateCost = this.CalEstimateCost(count);
                // Average price is integer division of the estimate by the count, so an estimate
                // of 1000 for 3 items shows 333.
                this.m_averagePriceText.text = StringFormatUtil.ConvertCountToUnitString(this.m_estimateCost / ((ulong) count), DigitFormatUtil.DigitFormatType.Abbreviation);
                this.m_totalCostText.text = StringFormatUtil.ConvertCountToUnitString(this.m_estimateCost, DigitFormatUtil.DigitFormatType.Abbreviation);
                // A total equal to the available money stays "Normal"; only a strictly smaller
                // amount turns it red.
                this.m_totalCostStateCtrl.SetToUIStateExtra((currTradeMoney < this.m_estimateCost) ? "Red" : "Normal", false, false, null);
            }
        }

        /// <summary>
        /// Same market and cost refresh as the end of UpdateBuyItem, without touching the icon,
        /// name or ranks.
        /// </summary>
        public void UpdateProductInformation(List<ProAuctionOrderBriefInfo> productInfo, int buyCount, int sellingTotalCount, ulong tradeMoneyCount)
        {
            this.m_productInfoList = productInfo;
            bool isSellingItemEmpty = (productInfo == null) || (productInfo.Count == 0);
            this.m_auctionItemMarketInfoUICtrl.SetProductInformationList(productInfo, isSellingItemEmpty, sellingTotalCount);
            this.UpdateBuyItemCount(buyCount, false, tradeMoneyCount);
        }

        /// <summary>
        /// Valid only after a cost refresh; before any update it is 0.
        /// </summary>
        public ulong GetItemBuyCost()
        {
            return this.m_estimateCost;
        }

        public bool IsBuyItemInfoPanelShow()
        {
            return this.m_isPanelShow;
        }

        public Vector3 GetItemSimpleInfoPos()
        {
            return this.m_itemSimpleInfoDummy.position;
        }

        /// <summary>
        /// The flag changes at once, but the visual change happens only when the caller runs the
        /// returned process.
        /// </summary>
        public UIProcess GetBuyItemInfoPanelUIProcess(bool isShow, bool isImmediate = false, bool allowToRefreshSameState = true)
        {
            this.m_isPanelShow = isShow;
            string stateName = isShow ? "Show" : "Close";
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { new UIPlayingEffectInfo(this.m_stateCtrl, stateName, isImmediate, allowToRefreshSameState) });
        }

        /// <summary>
        /// Fills the count from successive orders. With orders (5 at 10) and (3 at 20) and count 6:
        /// the first gives 5×10=50 and counted 5; the second gives min(1,3)×20=20, total 70,
        /// counted 8, and the loop stops. A null or empty list yields 0. A count larger than all
        /// orders together yields only the cost of every order.
        /// </summary>
        private ulong CalEstimateCost(int count)
        {
            int countedItems = 0;
            ulong totalCost = 0UL;
            if (this.m_productInfoList == null)
            {
                return totalCost;
            }
            for (int i = 0; i < this.m_productInfoList.Count; i++)
            {
                int remainCount = count - countedItems;
                int buyInOrder = Math.Min(remainCount, this.m_productInfoList[i].Count);
                // Both factors are cast to ulong before multiplying, so the product is computed in
                // 64-bit arithmetic rather than int.
                ulong orderCost = ((ulong) buyInOrder) * ((ulong) this.m_productInfoList[i].Price);
                totalCost += orderCost;
                // The full order size is added, not buyInOrder, which only matters for the last
                // order, where the loop then stops.
                countedItems += this.m_productInfoList[i].Count;
                if (count <= countedItems)
                {
                    break;
                }
            }
            return totalCost;
        }

        /// <summary>
        /// Forwards the index set in UpdateBuyItem, and only when a listener exists and the sender
        /// is an item icon controller.
        /// </summary>
        private void OnItemIconClick(UIControllerBase ctrl)
        {
            if (this.EventOnClickItemIcon != null)
            {
                CommonItemIconUIController controller = ctrl as CommonItemIconUIController;
                if (controller != null)
                {
                    this.EventOnClickItemIcon(controller.GetItemIndex());
                }
            }
        }
    }
}

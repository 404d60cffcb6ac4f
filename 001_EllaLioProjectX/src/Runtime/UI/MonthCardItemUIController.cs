/*
 * Drives one monthly-card entry in a recharge list, filling it from an LBRechargeMonthlyCard and a
 * shared resource dictionary. UpdateMonthCardItem is the entry point: it stores the card, sets
 * title, background and reward figures, then builds either the privilege list or the daily-reward
 * scroll list and picks the button layout. After field binding, template copies of the two item
 * prefabs are made and fed to an EasyObjectPool, whose creation callback wires daily-reward cells
 * to fill and click handlers. Update refreshes the remaining-time text about once a minute while
 * the card is owned, and every button press is raised as an event carrying this item's index.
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
    using EllaLio.ProjectX.Runtime.SDK;
    using MarchingBytes;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public sealed class MonthCardItemUIController : UIControllerBase
    {
        /// <summary>
        /// Null until UpdateMonthCardItem runs; Update checks it so nothing refreshes before the
        /// first bind.
        /// </summary>
        private LBRechargeMonthlyCard m_monthCardInfo;
        /// <summary>
        /// Kept so later cell fills and privilege items can resolve icons after UpdateMonthCardItem
        /// returns.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_resDict;
        private readonly List<MonthCardPrivilegeItemUIController> m_cardPrivilegeItemCtrlList = new List<MonthCardPrivilegeItemUIController>();
        /// <summary>
        /// Position of this card in the parent list; it is the first argument of every event so the
        /// listener can tell which card was pressed.
        /// </summary>
        private int m_cardItemIndex;
        /// <summary>
        /// Starts at DateTime.MinValue so the first Update after purchase refreshes the time at
        /// once; afterwards it holds the next allowed refresh moment.
        /// </summary>
        private DateTime m_updateMonthCardLeftTimeCooldownTime = DateTime.MinValue;
        /// <summary>
        /// Rebuilt by UpdateDailyRewardItemList; scroll cells index into it by their item index, so
        /// it must match the scroll view's totalCount.
        /// </summary>
        private readonly List<FakeLBStoreItem> m_dailyRewardFakeItemList = new List<FakeLBStoreItem>();
        private GameObject m_commonItemTemplateGo;
        private GameObject m_monthCardPrivilegeItemTemplateGo;
        private const string CommonItemAssetName = "CommonItemUIPrefab";
        private const string MonthCardPrivilegeItemAssetName = "MonthCardPrivilegeItemUIPrefab";
        /// <summary>
        /// Static, so the localized format strings are shared by every card item and fetched once.
        /// </summary>
        private static string m_leftHourStr;
        private static string m_leftDayStr;
        [AutoBind("./ExplainTipRoot/ExplainTipButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ExplainTipButton;
        [AutoBind("./ExplainTipRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ExplainTipRoot;
        [AutoBind("./ButtonGroup/DailyRewardButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController DailyRewardButtonStateCtrl;
        [AutoBind("./ButtonGroup/BuyButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController BuyButtonStateCtrl;
        [AutoBind("./ButtonGroup/DailyRewardButton/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MonthCardLeftTimeText;
        [AutoBind("./ButtonGroup/BuyButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BuyButton;
        [AutoBind("./ButtonGroup/DailyRewardButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DailyRewardButton;
        [AutoBind("./ButtonGroup/BuyButton/BuyGroup/PriceText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BuyButtonPriceText;
        [AutoBind("./ButtonGroup/BuyButton/BuyGroup/IconGroup/IconText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BuyButtonCurrencyText;
        [AutoBind("./ButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ButtonGroupStateCtrl;
        [AutoBind("./PrivilegeRoot/DailyRewardRoot/Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public LoopHorizontalScrollRect DailyRewardItemsScrollView;
        [AutoBind("./PrivilegeRoot/PrivilegeItemGroupRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform PrivilegeItemRoot;
        [AutoBind("./PrivilegeRoot", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PrivilegeStateCtrl;
        [AutoBind("./ImmediateReward/RewardValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ImmediateRewardValueText;
        [AutoBind("./ImmediateReward/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ImmediateRewardIconImage;
        [AutoBind("./TotalReward/RewardValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TotalRewardValueText;
        [AutoBind("./TotalReward", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TotalReward;
        [AutoBind("./TotalReward/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image TotalRewardIconImage;
        [AutoBind("./CardTitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CardTitleText;
        [AutoBind("./DurationTimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DurationTimeText;
        [AutoBind("./TemplateRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform TemplateRoot;
        [AutoBind("./ButtonGroup/RemainingTimeText/HintText", AutoBindAttribute.InitState.NotInit, false)]
        public Text RemainTimeText;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool MonthCardItemEasyObjectPool;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public Image BgImage;
        [AutoBind("./RightItemSimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform RightItemSimpleInfoDummy;
        [AutoBind("./LeftItemSimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform LeftItemSimpleInfoDummy;
        [AutoBind("./ExplainTipRoot/ExplainTipDetailDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform PrivilegeDescTipRoot;
        [AutoBind("./ImmediateReward", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ImmediateRewardRoot;

        /// <summary>
        /// Stores the card data, then updates the visuals; UpdateButtonGroupState and the fill and
        /// click handlers read these fields later, so the assignments must come first.
        /// </summary>
        public void UpdateMonthCardItem(int index, LBRechargeMonthlyCard monthCardInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            this.m_cardItemIndex = index;
            this.m_monthCardInfo = monthCardInfo;
            this.m_resDict = resDict;
            Sprite spriteFromCache = CommonUIUtil.GetSpriteFromCache(resDict, this.m_monthCardInfo.m_confInfo.BgIconPath, true);
            this.BgImage.sprite = spriteFromCache;
            bool flag = this.m_monthCardInfo.m_confInfo.PaymentType == MonthlyCardPaymentType.MonthlyCardPaymentType_Subscribe;
            // The explain tip starts hidden each time the card data is replaced.
            UnityUtil.SetGameObjectActive(this.ExplainTipRoot, false);
            this.CardTitleText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(this.m_monthCardInfo.m_confInfo.NameStrKey);
            // Total reward is hidden entirely during iOS review, and its text is only written when
            // shown.
            UnityUtil.SetGameObjectActive(this.TotalReward, !SDKHelper.IsIosReview);
            if (!SDKHelper.IsIosReview)
            {
                this.TotalRewardValueText.text = this.m_monthCardInfo.m_confInfo.BonusTotalValue.ToString();
            }
            // The immediate reward shows only when the first once-reward entry exists with a
            // positive P2 and not in iOS review; the Count check keeps the [0] access from
            // throwing on an empty list.
            bool active = ((this.m_monthCardInfo.m_confInfo.OnceRewardContent.Count != 0) && (this.m_monthCardInfo.m_confInfo.OnceRewardContent[0].P2 > 0)) && !SDKHelper.IsIosReview;
            UnityUtil.SetGameObjectActive(this.ImmediateRewardRoot, active);
            if (active)
            {
                this.ImmediateRewardValueText.text = this.m_monthCardInfo.m_confInfo.OnceRewardContent[0].P2.ToString();
            }
            this.UpdateCardPrivilegePanel();
            this.UpdateButtonGroupState();
        }

        /// <summary>
        /// Chooses the button layout from three facts: bought, nearly expired, and whether the card
        /// is a subscription. Not bought shows only the buy button in its subscribe look. Bought,
        /// nearly expired and not a subscription shows the buy button again for renewal, with the
        /// daily-reward button too when the card has daily rewards. Any other bought card shows
        /// either the reward button or just the remaining time. The daily-reward button turns Gray
        /// once today's reward is received.
        /// </summary>
        public void UpdateButtonGroupState()
        {
            bool flag = this.m_monthCardInfo.m_confInfo.PaymentType == MonthlyCardPaymentType.MonthlyCardPaymentType_Subscribe;
            bool flag2 = this.LBMonthCardClient.IsRechargeMonthlyCardBought(this.m_monthCardInfo);
            bool flag3 = this.LBMonthCardClient.IsRechargeMonthlyCardNearlyExpireTime(this.m_monthCardInfo);
            bool flag4 = this.m_monthCardInfo.m_readonlyInfo.m_isDailyRewardReceived;
            bool flag5 = this.m_monthCardInfo.m_confInfo.DailyRewardContent.Count > 0;
            if (!flag2)
            {
                this.ButtonGroupStateCtrl.SetToUIStateExtra("OnlyBuyButton", true, false, null);
                this.BuyButtonStateCtrl.SetToUIStateExtra("SubscribeState", true, false, null);
            }
            else
            {
                if (flag3 && !flag)
                {
                    if (flag5)
                    {
                        this.ButtonGroupStateCtrl.SetToUIStateExtra("AllButton", true, false, null);
                        this.DailyRewardButtonStateCtrl.SetToUIStateExtra(flag4 ? "Gray" : "Normal", true, false, null);
                    }
                    else
                    {
                        this.ButtonGroupStateCtrl.SetToUIStateExtra("ButtonAndTime", true, false, null);
                    }
                    this.BuyButtonStateCtrl.SetToUIStateExtra("NormalState", true, false, null);
                }
                else if (flag5)
                {
                    this.ButtonGroupStateCtrl.SetToUIStateExtra("OnlyRewardButton", true, false, null);
                    this.DailyRewardButtonStateCtrl.SetToUIStateExtra(flag4 ? "Gray" : "Normal", true, false, null);
                }
                else
                {
                    this.ButtonGroupStateCtrl.SetToUIStateExtra("OnlyTime", true, false, null);
                }
                // Only bought cards show a remaining time, so the text is refreshed only on this
                // branch.
                this.UpdateMonthCardLeftTime();
            }
            // Price comes from the SDK goods list by card id; when no goods info is found, the
            // price and currency texts keep whatever they last showed.
            LogicBlockClientSdkInterface sdkInterface = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBSdkInterface();
            RechargeGoodsInfo rechargeGoodsInfo = sdkInterface.GetRechargeGoodsInfo(RechargeGoodsType.MonthlyCard, this.m_monthCardInfo.m_readonlyInfo.m_id);
            if (rechargeGoodsInfo != null)
            {
                string str = StringFormatUtil.ConvertFloatToRemain2BehindPointString((float) rechargeGoodsInfo.m_displayPrice);
                // Subscriptions show the price per month, e.g. "30.00" becomes "30.00/" followed
                // by the localized month unit.
                if (flag)
                {
                    this.BuyButtonPriceText.text = $"{str}/{StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_UnitMonthString, new object[0])}";
                }
                else
                {
                    this.BuyButtonPriceText.text = str;
                }
                this.BuyButtonCurrencyText.text = rechargeGoodsInfo.m_displayCurrency;
            }
        }

        /// <summary>
        /// Throttles the remaining-time refresh to once per minute of Timer.m_currTime, and only
        /// while the card is bought, so text changes within a minute can lag by up to that long.
        /// </summary>
        private void Update()
        {
            if (this.m_monthCardInfo != null)
            {
                if (this.LBMonthCardClient.IsRechargeMonthlyCardBought(this.m_monthCardInfo) && (this.m_updateMonthCardLeftTimeCooldownTime < Timer.m_currTime))
                {
                    this.UpdateMonthCardLeftTime();
                    this.m_updateMonthCardLeftTimeCooldownTime = Timer.m_currTime.AddMinutes(1.0);
                }
            }
        }

        /// <summary>
        /// Order matters: the templates must exist before InitEasyPool hands them to the pool as
        /// prefabs, and the pool must be ready before any list refill asks it for items.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            this.CreateTemplateItem();
            this.InitEasyPool();
            base.SetButtonClickListener("BuyButton", new Action<UIControllerBase>(this.OnMonthCardBuyButtonClick));
            base.SetButtonClickListener("DailyRewardButton", new Action<UIControllerBase>(this.OnMonthCardDailyRewardButtonClick));
            base.SetButtonClickListener("ExplainTipButton", new Action<UIControllerBase>(this.OnMonthCardPrivilegeDescTipButtonClick));
        }

        /// <summary>
        /// Clones each prefab from the asset container under TemplateRoot and creates its
        /// controllers, so pooled copies made from these clones already carry their controller
        /// components.
        /// </summary>
        private void CreateTemplateItem()
        {
            GameObject assetInContainer = base.GetAssetInContainer<GameObject>("CommonItemUIPrefab");
            this.m_commonItemTemplateGo = UnityEngine.Object.Instantiate<GameObject>(assetInContainer);
            this.m_commonItemTemplateGo.transform.SetParent(this.TemplateRoot, false);
            PrefabControllerCreater.CreateAllControllers(this.m_commonItemTemplateGo);
            GameObject gameObject = base.GetAssetInContainer<GameObject>("MonthCardPrivilegeItemUIPrefab");
            this.m_monthCardPrivilegeItemTemplateGo = UnityEngine.Object.Instantiate<GameObject>(gameObject);
            this.m_monthCardPrivilegeItemTemplateGo.transform.SetParent(this.TemplateRoot, false);
            PrefabControllerCreater.CreateAllControllers(this.m_monthCardPrivilegeItemTemplateGo);
        }

        /// <summary>
        /// The handler is attached before CreatePools so objects the pool creates from that call
        /// onward reach OnEasyPoolItemCreated. The pool names here must match the PoolInfo names
        /// configured on the pool and the strings compared in OnEasyPoolItemCreated.
        /// </summary>
        private void InitEasyPool()
        {
            this.MonthCardItemEasyObjectPool.EventOnPoolObjectCreated += new Action<string, GameObject>(this.OnEasyPoolItemCreated);
            PoolInfo poolInfoByName = this.MonthCardItemEasyObjectPool.GetPoolInfoByName("CommonItemUIPrefab");
            poolInfoByName.prefab = this.m_commonItemTemplateGo;
            PoolInfo info2 = this.MonthCardItemEasyObjectPool.GetPoolInfoByName("MonthCardPrivilegeItemUIPrefab");
            info2.prefab = this.m_monthCardPrivilegeItemTemplateGo;
            this.MonthCardItemEasyObjectPool.CreatePools();
        }

        /// <summary>
        /// Dispatches by pool name; objects from any other pool get no setup.
        /// </summary>
        private void OnEasyPoolItemCreated(string poolName, GameObject item)
        {
            if (poolName == "CommonItemUIPrefab")
            {
                this.OnEasyPoolDailyRewardItemCreated(item);
            }
            else if (poolName == "MonthCardPrivilegeItemUIPrefab")
            {
                this.OnEasyPoolPrivilegeItemCreated(item);
            }
        }

        /// <summary>
        /// Each new daily-reward cell is initialized once and bound to this controller's fill and
        /// click handlers, so pooled reuse needs no rewiring.
        /// </summary>
        private void OnEasyPoolDailyRewardItemCreated(GameObject item)
        {
            CommonItemIconUIController component = item.GetComponent<CommonItemIconUIController>();
            component.Init(true);
            component.RegisterItemClickEvent(new Action<UIControllerBase>(this.OnDailyRewardItemClick));
            component.RegisterItemNeedFillEvent(new Action<UIControllerBase>(this.OnDailyRewardItemFill));
        }

        private void OnEasyPoolPrivilegeItemCreated(GameObject item)
        {
            item.GetComponent<MonthCardPrivilegeItemUIController>();
        }

        /// <summary>
        /// Passes this card's index and the reward item at the cell's index to the listener, so the
        /// list must still hold that index when the click arrives.
        /// </summary>
        private void OnDailyRewardItemClick(UIControllerBase ctrl)
        {
            CommonItemIconUIController controller = ctrl as CommonItemIconUIController;
            if (this.EventOnMonthCardDailyRewardItemClick != null)
            {
                this.EventOnMonthCardDailyRewardItemClick(this.m_cardItemIndex, this.m_dailyRewardFakeItemList[controller.GetItemIndex()]);
            }
        }

        /// <summary>
        /// Called when the scroll view needs a cell filled; indexes at or beyond the reward list's
        /// count leave the cell untouched.
        /// </summary>
        private void OnDailyRewardItemFill(UIControllerBase ctrl)
        {
            CommonItemIconUIController controller = ctrl as CommonItemIconUIController;
            int itemIndex = controller.GetItemIndex();
            if (itemIndex < this.m_dailyRewardFakeItemList.Count)
            {
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(this.m_dailyRewardFakeItemList[itemIndex], controller, this.m_resDict, true, false);
            }
        }

        /// <summary>
        /// Privileges take precedence: a card with both privileges and daily rewards shows only the
        /// privilege panel, and a card with neither leaves the panel state unchanged.
        /// </summary>
        private void UpdateCardPrivilegePanel()
        {
            if (this.m_monthCardInfo.m_confInfo.PriviledgeList.Count > 0)
            {
                this.PrivilegeStateCtrl.SetToUIStateExtra("PrivilegeItem", true, false, null);
                this.UpdateCardPrivilegeItemList();
            }
            else if (this.m_monthCardInfo.m_confInfo.DailyRewardContent.Count > 0)
            {
                this.PrivilegeStateCtrl.SetToUIStateExtra("DailyReward", true, false, null);
                this.UpdateDailyRewardItemList();
            }
        }

        /// <summary>
        /// PrepareItemForDatas is given the count, the controller list, the parent root and the
        /// pool; the loop then indexes m_cardPrivilegeItemCtrlList up to that count, so it relies
        /// on the call leaving at least that many controllers in the list.
        /// </summary>
        private void UpdateCardPrivilegeItemList()
        {
            int rewardCount = this.m_monthCardInfo.m_confInfo.PriviledgeList.Count;
            CommonUIUtil.PrepareItemForDatas<MonthCardPrivilegeItemUIController>(rewardCount, this.m_cardPrivilegeItemCtrlList, this.PrivilegeItemRoot, this.MonthCardItemEasyObjectPool, "MonthCardPrivilegeItemUIPrefab");
            for (int i = 0; i < this.m_monthCardInfo.m_confInfo.PriviledgeList.Count; i++)
            {
                this.m_cardPrivilegeItemCtrlList[i].UpdatePrivilegeItem(this.m_monthCardInfo.m_confInfo.PriviledgeList[i], this.m_resDict);
            }
        }

        /// <summary>
        /// Turns each daily-reward config entry into a FakeLBStoreItem that the icon helper can
        /// draw; entries of other reward types are skipped.
        /// </summary>
        private void UpdateDailyRewardItemList()
        {
            // Cleared first so a card switch does not keep the previous card's rewards.
            this.m_dailyRewardFakeItemList.Clear();
            foreach (QuestRewardInfo info in this.m_monthCardInfo.m_confInfo.DailyRewardContent)
            {
                FakeLBStoreItem item = null;
                switch (info.RewardType)
                {
                    case QuestRewardType.QuestRewardType_Currency:
                        // Currency rewards with P3 equal to zero produce no item and are dropped
                        // from the list.
                        if (info.P3 != 0)
                        {
                            // Currency entries use the Normal store type and pass P3 second and P2
                            // last, the reverse of the item cases below.
                            item = new FakeLBStoreItem(StoreItemType.StoreItemType_Normal, info.P3, false, false, info.P2);
                        }
                        break;

                    case QuestRewardType.QuestRewardType_BindItem:
                        // BindItem and Item build the same item from P1, P2 and P3, differing only
                        // in the third constructor argument.
                        item = new FakeLBStoreItem((StoreItemType) info.P1, info.P2, true, false, info.P3);
                        break;

                    case QuestRewardType.QuestRewardType_Item:
                        item = new FakeLBStoreItem((StoreItemType) info.P1, info.P2, false, false, info.P3);
                        break;
                }
                if (item != null)
                {
                    this.m_dailyRewardFakeItemList.Add(item);
                }
            }
            // Setting totalCount to the list size then refilling from 0 makes the scroll view call
            // OnDailyRewardItemFill for visible cells, which reads the list just built.
            this.DailyRewardItemsScrollView.totalCount = this.m_dailyRewardFakeItemList.Count;
            this.DailyRewardItemsScrollView.RefillCells(0);
        }

        /// <summary>
        /// Colors the text red when the card is nearly expired, white otherwise, and copies text
        /// and color to the remaining-time hint so both labels agree.
        /// </summary>
        private void UpdateMonthCardLeftTime()
        {
            bool flag = this.LBMonthCardClient.IsRechargeMonthlyCardNearlyExpireTime(this.m_monthCardInfo);
            this.MonthCardLeftTimeText.color = !flag ? Color.white : Color.red;
            // Time left is the expire time minus the current server time.
            TimeSpan ts = this.m_monthCardInfo.m_readonlyInfo.m_expireTime - this.PlayerCtx.GetCurrServerTime();
            try
            {
                // Under 24 hours shows whole hours rounded up by one, e.g. 5.5 hours gives
                // (int)5.5 + 1 = 6; otherwise it shows whole days, e.g. 3 days 20 hours gives 3.
                if (ts.TotalHours < 24.0)
                {
                    this.MonthCardLeftTimeText.text = string.Format(LeftHourStr, (int) ts.TotalHours + 1);
                }
                else
                {
                    this.MonthCardLeftTimeText.text = string.Format(LeftDayStr, ts.Days);
                }
                this.RemainTimeText.text = this.MonthCardLeftTimeText.text;
                this.RemainTimeText.color = this.MonthCardLeftTimeText.color;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only forwards this card's index; purchase handling belongs to the event listener.
        /// </summary>
        private void OnMonthCardBuyButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnMonthCardBuyButtonClick != null)
            {
                this.EventOnMonthCardBuyButtonClick(this.m_cardItemIndex);
            }
        }

        /// <summary>
        /// Forwards the index for the daily-reward claim.
        /// </summary>
        private void OnMonthCardDailyRewardButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnMonthCardDailyRewardButtonClick != null)
            {
                this.EventOnMonthCardDailyRewardButtonClick(this.m_cardItemIndex);
            }
        }

        /// <summary>
        /// Forwards the index for the privilege explanation tip.
        /// </summary>
        private void OnMonthCardPrivilegeDescTipButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnPrivilegeDescTipButtonClick != null)
            {
                this.EventOnPrivilegeDescTipButtonClick(this.m_cardItemIndex);
            }
        }

        public event Action<int> EventOnMonthCardBuyButtonClick;

        public event Action<int> EventOnMonthCardDailyRewardButtonClick;

        /// <summary>
        /// Carries the card index and the clicked reward item, typed as ILBStoreItemClient.
        /// </summary>
        public event Action<int, ILBStoreItemClient> EventOnMonthCardDailyRewardItemClick;

        public event Action<int> EventOnPrivilegeDescTipButtonClick;

        /// <summary>
        /// Looked up from GameManager on every access rather than cached, so it follows whatever
        /// player context is current.
        /// </summary>
        private LogicBlockRechargeMonthlyCardClient LBMonthCardClient =>
            ((GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBRechargeMonthlyCard() as LogicBlockRechargeMonthlyCardClient);

        private ProjectXPlayerContext PlayerCtx =>
            (GameManager.Instance.PlayerContext as ProjectXPlayerContext);

        /// <summary>
        /// Lazily fetches the localized hour format; it is fetched again while the cached value is
        /// null or empty.
        /// </summary>
        private static string LeftHourStr
        {
            get
            {
                if (string.IsNullOrEmpty(m_leftHourStr))
                {
                    m_leftHourStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MonthCardLeftHour, new object[0]);
                }
                return m_leftHourStr;
            }
            set => 
                m_leftHourStr = value;
        }

        /// <summary>
        /// Same lazy fetch for the day format used when at least 24 hours remain.
        /// </summary>
        private static string LeftDayStr
        {
            get
            {
                if (string.IsNullOrEmpty(m_leftDayStr))
                {
                    m_leftDayStr = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MonthCardLeftDay, new object[0]);
                }
                return m_leftDayStr;
            }
            set => 
                m_leftDayStr = value;
        }
    }
}

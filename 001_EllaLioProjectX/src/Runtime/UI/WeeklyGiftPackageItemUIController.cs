/*
 * Drives one entry in a scrolling list of recharge gift packages. It shows the package title,
 * background, reward figures, the buy button with its purchase limit, and a countdown to the
 * package's reset. UpdatePackageItem must run before the nested reward list fills or Update does
 * any work, because both read m_lbGiftPackage and m_resDict. The nested list shows display entries
 * from index 1 onward, since each cell index is offset by one. Pool creation hooks each reward
 * cell's fill and click callbacks back to this item, and buy or reward clicks are passed to
 * listeners along with this item's scroll index.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.UI;
    using MarchingBytes;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using EllaLio.ConfigData;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ProjectX.PlayerContext;
    using EllaLio.ProjectX.Common;

    public sealed class WeeklyGiftPackageItemUIController : UIControllerBase, IClickableScrollItem, IClickable, IScrollItem
    {
        /// <summary>
        /// Raised with the clicked reward's display entry, this item's own scroll index (not the
        /// reward cell's index), and the reward cell's world x position.
        /// </summary>
        public event Action<QuestRewardInfo,int,float> EventOnRewardItemClick;
        /// <summary>
        /// Holds a single listener: each RegistBuyButtonClickEvent call replaces the previous one
        /// instead of adding to it.
        /// </summary>
        private Action<int> EventOnBuyButtonClick;
        // 刷新时间
        private DateTime m_nextUpdateTime;
        /// <summary>
        /// Marks when the day-count label is next recomputed. Update sets it to now plus the hours,
        /// minutes and seconds left, so the day count refreshes about when it would drop by one.
        /// </summary>
        private DateTime m_nextUpdateDayTime;
        /// <summary>
        /// Replaced by the caller's dictionary in UpdatePackageItem; sprites for this item and its
        /// reward cells are looked up in it.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_resDict = new Dictionary<string, UnityEngine.Object>();
        /// <summary>
        /// Serves both as the pool name for reward cells and as the asset name of their prefab in
        /// the container.
        /// </summary>
        private const string GiftRewardItemName = "WeeklyGiftPackageRewardItem";
        private LBRechargeGiftPackage m_lbGiftPackage;

        [AutoBind("./ButtonGroup/BuyLimit/NoLimitText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NoBuyLimit;

        [AutoBind("./ButtonGroup/BuyLimit", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController BuyLimitAmountCtrl;

        [AutoBind("./ButtonGroup/BuyButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_buyBtnCtrl;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollItemBaseUIController m_scrollItemCtrl;

        [AutoBind("./ButtonGroup/BuyButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BuyButton;

        [AutoBind("./ButtonGroup/BuyButton/BuyGroup/PriceText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PriceText;

        [AutoBind("./ButtonGroup/BuyButton/BuyGroup/IconGroup/IconText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CurrencyText;

        [AutoBind("./ButtonGroup/TimeTextGroup/OutDateDayText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PackageOutDateDayText;

        [AutoBind("./ButtonGroup/TimeTextGroup/OutDateText", AutoBindAttribute.InitState.NotInit, false)]
        public FrequentChangeText PackageOutDateText;

        [AutoBind("./ButtonGroup/BuyLimit/LeftCountValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PurchaseLeftCountValueText;

        [AutoBind("./ButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ButtonGroupStateCtrl;

        [AutoBind("./RewardItemList", AutoBindAttribute.InitState.NotInit, false)]
        public MarchingBytes.EasyObjectPool RewardItemObjectPool;

        [AutoBind("./RewardItemList", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect RewardItemListLoopScrollRecet;

        [AutoBind("./TotalReward/DescText/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TotalRewardValueText;

        [AutoBind("./ImmediateReward/TitleText/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ImmediateRewardValueText;

        [AutoBind("./DiscountRoot/DiscountVauleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DiscountVauleText;

        [AutoBind("./GiftPackageTitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text GiftPackageTitleText;

        [AutoBind("./BgImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image BgImage;

        public void Init()
        {
            m_scrollItemCtrl.Init(this,false);
            // Wires the child named BuyButton to OnBuyButtonClick, which passes the click on to
            // the listener given to RegistBuyButtonClickEvent.
            this.SetButtonClickListener("BuyButton", this.OnBuyButtonClick);
        }

        public void RegistBuyButtonClickEvent(Action<int> onButtonClick)
        {
            EventOnBuyButtonClick = onButtonClick;
        }


        public void UpdatePackageItem(LBRechargeGiftPackage package, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_lbGiftPackage = package;
            m_resDict = resDict;

            ConfigDataGiftPackageInfo confInfo = package.m_confInfo;
            RechargeGiftPackageInfo readonlyInfo = package.m_readonlyInfo;

            this.GiftPackageTitleText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(confInfo.NameStrKey);

            // The full path joins a fixed folder with the icon path from config, and is then
            // looked up in the supplied resource dictionary.
            string iconResFullPath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/BlackMarket/", confInfo.IconResPath);
            this.BgImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconResFullPath, true);

            // The first currency entry in the display list feeds the immediate-reward figure; if
            // the list has no currency entry, the figure is left empty.
            QuestRewardInfo questInfo = confInfo.GiftPackageContent4Display.FindOne(content => content.RewardType == QuestRewardType.QuestRewardType_Currency);

            this.ImmediateRewardValueText.text = questInfo != null ? questInfo.P2.ToString() : string.Empty;
            this.TotalRewardValueText.text = confInfo.PackageValue.ToString();
            this.DiscountVauleText.text = confInfo.Discount.ToString();

            // The cell count is one less than the display entries because fill and click map cell
            // i to entry i + 1. For example, 4 entries give 3 cells showing entries 1 to 3.
            UpdateWeelyGiftPackageRewardList(confInfo.GiftPackageContent4Display.Count - 1);

            // Remaining purchases are kept within [0, limit]. For example, limit 3 with 5 bought
            // gives 0. A limit of 0 also gives 0, and UpdateBuyBtnAndLimitState then treats the
            // package as unlimited because it checks the limit, not this value.
            int currBuyLimitLeft = Mathf.Clamp(readonlyInfo.m_currCycleBuyCountLimit - readonlyInfo.m_currCycleBuyCount, 0, readonlyInfo.m_currCycleBuyCountLimit);

            LogicBlockClientSdkInterface sdkInterface = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBSdkInterface();
            // Price and currency come from the SDK's goods record for this package id. If there is
            // none, the button and limit widgets keep their previous state and only an error is
            // logged.
            var goodsInfo = sdkInterface.GetRechargeGoodsInfo(RechargeGoodsType.GiftPackage, readonlyInfo.m_id);

            if (goodsInfo != null)
            {
                string priceString = StringFormatUtil.ConvertFloatToRemain2BehindPointString((float)goodsInfo.m_displayPrice);
                UpdateBuyBtnAndLimitState(currBuyLimitLeft, readonlyInfo.m_currCycleBuyCountLimit, priceString, goodsInfo.m_displayCurrency);
            }
            else
            {
                Debug.LogError("WeeklyGiftPackageItemUIController.UpdatePackageItem Not Find Goods");
            }
        }

        public void UpdateWeelyGiftPackageRewardList(int count)
        {
            this.RewardItemListLoopScrollRecet.totalCount = count;
            // After the count is set, refilling from index 0 rebuilds the visible cells, and each
            // cell raises its need-fill event, which reaches OnGiftPackageRewardItemFill.
            this.RewardItemListLoopScrollRecet.RefillCells(0);
        }

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            // Passed on to the scroll item base controller, which raises it when the outer list
            // needs this entry refilled.
            m_scrollItemCtrl.EventOnUIItemNeedFill += action;
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollItemCtrl.EventOnUIItemNeedFill -= action;
        }

        public int GetItemIndex()
        {
            // The index is stored on m_scrollItemCtrl. The outer list sets it through
            // SetItemIndex, and both click paths report it.
            return m_scrollItemCtrl.ItemIndex;
        }

        public void SetItemIndex(int itemIndex)
        {
            m_scrollItemCtrl.ItemIndex = itemIndex;
        }

        public override void Clear()
        {
            base.Clear();

            // Walks the stack the pool returns for the reward-cell name and removes the fill
            // callback that OnGiftPackageRewardItemCreated added. Objects without the reward
            // controller are skipped.
            Stack<PoolObject> objectStack = RewardItemObjectPool.GetObjectPoolByName(GiftRewardItemName);
            foreach (var item in objectStack)
            {
                var ctrl = item.gameObject.GetComponent<WeeklyGiftPackageRewardItemUIController>();
                if (ctrl == null)
                {
                    continue;
                }
                ctrl.UnRegistItemNeedFillEvent(this.OnGiftPackageRewardItemFill);
            }
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The pool is set up here because RewardItemObjectPool is an auto-bound field and only
            // exists once binding has finished.
            InitGiftPackageRewardItemPool();
        }

        private void InitGiftPackageRewardItemPool()
        {
            // The creation handler is subscribed and the prefab assigned before CreatePools, so
            // every object the pool instantiates already gets its controllers and callbacks.
            this.RewardItemObjectPool.EventOnPoolObjectCreated += OnGiftPackageRewardItemCreated;
            var poolInfo = this.RewardItemObjectPool.GetPoolInfoByName(GiftRewardItemName);
            poolInfo.prefab = this.GetAssetInContainer<GameObject>(GiftRewardItemName);
            this.RewardItemObjectPool.CreatePools();
        }

        private void OnGiftPackageRewardItemCreated(string key, GameObject item)
        {
            // Controllers are created on the new object first, so the GetComponent call below
            // finds the reward controller to initialize and hook up.
            PrefabControllerCreater.CreateAllControllers(item);
            var ctrl = item.GetComponent<WeeklyGiftPackageRewardItemUIController>();
            ctrl.Init();
            ctrl.RegisterItemNeedFillEvent(this.OnGiftPackageRewardItemFill);
            ctrl.RegisterItemClickEvent(this.OnGiftPackageRewardItemClick);
        }

        private void OnGiftPackageRewardItemFill(UIControllerBase ctrl)
        {
            var giftPackageItemCtrl = ctrl as WeeklyGiftPackageRewardItemUIController;
            int index = giftPackageItemCtrl.GetItemIndex();
            // Cell index i shows display entry i + 1, so any index at or above Count - 1 is logged
            // and skipped. For example, with 4 entries cell 2 shows entry 3 and cell 3 is
            // rejected.
            int cnt = m_lbGiftPackage.m_confInfo.GiftPackageContent4Display.Count - 1;
            if (index >= cnt)
            {
                Debug.LogError("WeeklyGiftPackageItem.OnGiftPackageRewardItemFill Index Invalid");
                return;
            }
            giftPackageItemCtrl.UpdateRewardItem(m_lbGiftPackage.m_confInfo.GiftPackageContent4Display[index + 1], m_resDict);
        }

        private void OnGiftPackageRewardItemClick(UIControllerBase ctrl)
        {
            var giftPackageItemCtrl = ctrl as WeeklyGiftPackageRewardItemUIController;
            int index = giftPackageItemCtrl.GetItemIndex();
            // Uses the same index mapping and bounds guard as the fill callback.
            int cnt = m_lbGiftPackage.m_confInfo.GiftPackageContent4Display.Count - 1;
            if (index >= cnt)
            {
                Debug.LogError("WeeklyGiftPackageItem.OnGiftPackageRewardItemFill Index Invalid");
                return;
            }

            if (this.EventOnRewardItemClick != null)
            {
                this.EventOnRewardItemClick(m_lbGiftPackage.m_confInfo.GiftPackageContent4Display[index + 1], GetItemIndex(), ctrl.transform.position.x);
            }
            
        }

        private void Update()
        {
            if (m_lbGiftPackage != null && m_lbGiftPackage.m_readonlyInfo != null)
            {
                // Runs every frame, but the countdown work is limited to once per second of server
                // time and needs a package to have been set.
                DateTime now = GameManager.Instance.PlayerContext.GetCurrServerTime();

                if (m_nextUpdateTime < now)
                {
                    m_nextUpdateTime = now.AddSeconds(1);
                    var projectxCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

                    // The reset time is chosen by category. Any other category logs an error and
                    // returns, and because m_nextUpdateTime has already moved on, the error
                    // repeats once per second.
                    DateTime resetTime = default(DateTime);
                    if (m_lbGiftPackage.m_readonlyInfo.m_category == GiftPackageCategory.GiftPackageCategory_Weekly)
                    {
                        resetTime = projectxCtx.m_nextWeeklyRefreshTime;
                    }
                    else if (m_lbGiftPackage.m_readonlyInfo.m_category == GiftPackageCategory.GiftPackageCategory_Daily)
                    {
                        resetTime = projectxCtx.m_nextDailyRefreshTime;
                    }
                    else
                    {
                        Debug.LogError("WeeklyGiftPackageItemUIController.Update Invaid Package Catelog");
                       return ;
                    }

                    var leftTime = resetTime.Subtract(now);
                    // Drops the days from the remaining time, because days go to their own label.
                    // For example, 2 days 5:30:10 left shows the day label as 2 days and the
                    // countdown as 05:30:10.
                    TimeSpan leftTimeOfday = new TimeSpan(leftTime.Hours, leftTime.Minutes, leftTime.Seconds);
                    // m_nextUpdateDayTime starts as the default DateTime, so the first tick always
                    // computes the day label.
                    if (now > m_nextUpdateDayTime)
                    {
                        m_nextUpdateDayTime = now.Add(leftTimeOfday);
                        // Capped at 0 to 365. A reset time already in the past gives negative
                        // days, which become 0 and hide the day label.
                        var days = Mathf.Clamp(leftTime.Days, 0, 365);

                        if (days == 0)
                        {
                            PackageOutDateDayText.gameObject.SetActive(false);
                        }
                        else
                        {
                            if (!PackageOutDateDayText.gameObject.activeSelf)
                            {
                                PackageOutDateDayText.gameObject.SetActive(true);
                            }

                            PackageOutDateDayText.text = StringFormatUtil.GetStringByTwoNounsConcatenation(days.ToString(), StringFormatUtil.GetUnitDayString());
                        }
                    }
                    
                    // Once the reset time has passed, the countdown shows zero instead of a
                    // negative span.
                    if (resetTime > now)
                    {
                        PackageOutDateText.SetDateTime(leftTimeOfday, FrequentChangeText.TimeFormat.TimeSpan);
                    }
                    else
                    {
                        PackageOutDateText.SetDateTime(TimeSpan.FromSeconds(0), FrequentChangeText.TimeFormat.TimeSpan);
                    }
                }
            }
            
            
        }

        private void UpdateBuyBtnAndLimitState(int left, int limitCount, string price, string currencyType)
        {
            // With a positive limit, the limit state shows "left/limit" and the buy button is
            // either shown or set to SoldOut. Otherwise the no-limit state is used and the button
            // always shows the price.
            if (limitCount > 0)
            {
                BuyLimitAmountCtrl.SetToUIStateExtra("Limit", false, true);
                if (left == 0)
                {
                    // When nothing is left, the left count is wrapped in a rich-text color tag.
                    // For example, limit 3 with 0 left shows 0/3 with the 0 colored.
                    PurchaseLeftCountValueText.text = string.Format("<color=#ce1f2aff>{0}</color>/{1}",left,limitCount);
                }
                else
                {
                    PurchaseLeftCountValueText.text = string.Format("{0}/{1}", left, limitCount);
                }

                if (left > 0)
                {
                    PriceText.text = price;
                    CurrencyText.text = currencyType;
                    m_buyBtnCtrl.SetToUIStateExtra("Show", true, true);
                }
                else
                {
                    // The sold-out state leaves PriceText and CurrencyText as they were.
                    m_buyBtnCtrl.SetToUIStateExtra("SoldOut", true, true );
                }
            }
            else
            { 
                PriceText.text = price;
                CurrencyText.text = currencyType;
                m_buyBtnCtrl.SetToUIStateExtra("Show", true, true);
                BuyLimitAmountCtrl.SetToUIStateExtra("NoLimit", false, true);
            }
        }

        private void OnBuyButtonClick(UIControllerBase ctrl)
        {
            if (EventOnBuyButtonClick != null)
            {
                // Reports this item's scroll index in the outer list, not the package id; the
                // listener must map it back to a package.
                this.EventOnBuyButtonClick(GetItemIndex());
            }
        }
    }
}

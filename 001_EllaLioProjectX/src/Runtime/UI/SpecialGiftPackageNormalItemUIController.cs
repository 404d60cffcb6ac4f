/*
 * Drives one gift-package card. It fills the title, background, discount, total value, price and
 * description from the package's config and recharge goods info, then lists the package's display
 * rewards in a horizontal looping scroll view whose cells come from an object pool. The pool is
 * built once field binding completes, and each icon created for the content pool gets fill and
 * click handlers that read the display list at cell index plus one. A click turns the reward into
 * a store item and raises the public event with an anchor position picked from the cell index.
 * While a package is assigned, Update repaints the countdown at most once per server second, and
 * Clear unhooks the handlers from the icons in the pool's stack.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class SpecialGiftPackageNormalItemUIController : UIControllerBase
    {
        /// <summary>
        /// Serves as both the pool name and the asset container key, so it must match the PoolInfo
        /// name configured on the pool component.
        /// </summary>
        const string ContentItemName = "CommonItemIcon";

        /// <summary>
        /// Raised with the package, a store item built from the clicked reward, and the world
        /// position of the chosen detail anchor.
        /// </summary>
        public event Action<LBRechargeGiftPackage, ILBStoreItemClient, Vector3> EventOnCommonItemIconClick;
        LBRechargeGiftPackage m_lbGiftPackage;
        Dictionary<string, UnityEngine.Object> m_resDict;

        /// <summary>
        /// Server time after which Update may repaint the countdown again; throttles repaints to
        /// one per second.
        /// </summary>
        DateTime m_nextUpdateTime = new DateTime();
        /// <summary>
        /// Server time at which the day count is next recomputed: the current time plus the
        /// remainder that is shorter than a day.
        /// </summary>
        DateTime m_nextUpdateDayTime = new DateTime();

        [AutoBind("./DiscountGroup/OffText", AutoBindAttribute.InitState.NotInit, false)]
        private Text DescText;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        private MarchingBytes.EasyObjectPool EasyObjectPool;

        [AutoBind("./SimpleInfoDummyLeft", AutoBindAttribute.InitState.NotInit, false)]
        public Transform SimpleInfoDummyLeft;
        [AutoBind("./SimpleInfoDummyCenter", AutoBindAttribute.InitState.NotInit, false)]
        public Transform SimpleInfoDummyCenter;
        [AutoBind("./SimpleInfoDummyRight", AutoBindAttribute.InitState.NotInit, false)]
        public Transform SimpleInfoDummyRight;

        [AutoBind("./Scroll View/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public GridLayoutGroup LayoutGroup;

        [AutoBind("./Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public LoopHorizontalScrollRect m_scrollViewRect;

        [AutoBind("./TimeLeftLimit", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TimeLeftLimitRoot;
        [AutoBind("./FeatureInfoItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform FeatureInfoItemRoot;
        [AutoBind("./BuyButton/PriceText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BuyButtonPriceText;
        [AutoBind("./BuyButton/IocnGroup/IconText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BuyButtonCurrencyText;
        [AutoBind("./BuyButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BuyButton;
        [AutoBind("./TotalValueGroup/TotalValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TotalValueText;
        [AutoBind("./DiscountGroup/DiscountNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text DiscountNumberText;

        [AutoBind("./BuyCountLimitText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BuyCountLimitText;

        [AutoBind("./TimeLeftLimit/TimeLeftLimitDayText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeLeftLimitDayText;

        [AutoBind("./TimeLeftLimit/TimeLeftLimitText", AutoBindAttribute.InitState.NotInit, false)]
        public FrequentChangeText TimeLeftLimitText;

        [AutoBind("./TileText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TileText;
        [AutoBind("./BgImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image BgImage;

        public void Update4GiftPackageNormalItem(LBRechargeGiftPackage giftPackage, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_lbGiftPackage = giftPackage;
            m_resDict = resDict;
            // Resetting both times to MinValue makes the next Update redraw the countdown and day
            // text for the newly assigned package at once.
            m_nextUpdateTime = DateTime.MinValue;
            m_nextUpdateDayTime = DateTime.MinValue;

            ConfigDataGiftPackageInfo giftPackageInfo = giftPackage.m_confInfo;
            RechargeGiftPackageInfo readonlyInfo = giftPackage.m_readonlyInfo;

            TileText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(giftPackageInfo.NameStrKey);
            string bgImagePath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/BlackMarket/", giftPackageInfo.IconResPath);
            BgImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, bgImagePath, true);

            // Only the permanent buy-limit type is expected here; any other type logs an error,
            // but the card is still filled.
            if (giftPackageInfo.BuyCountLimitType == GiftPackageBuyCountLimitType.GiftPackageBuyCountLimitType_Permanent)
            {
            }
            else
            {
                Debug.LogError("SpecialGiftPackageNormalItemUIController.Update4GiftPackageNormalItem InValid Style");
            }

            DiscountNumberText.text = giftPackageInfo.Discount.ToString();
            // The total value is the P2 of the first currency entry in the display list; if the
            // list holds no currency entry, the figure is left empty.
            QuestRewardInfo totalValue = ListUtility.FindOne(giftPackageInfo.GiftPackageContent4Display, (content) =>
            {
                return content.RewardType == QuestRewardType.QuestRewardType_Currency;
            });
            // Example: display entries holding an item and then a currency with P2 = 500 give
            // "500".
            TotalValueText.text = totalValue != null ? totalValue.P2.ToString() : string.Empty;

            // Precondition: the player context must be a ProjectXPlayerContext, because the result
            // of the as-cast is dereferenced directly.
            LogicBlockClientSdkInterface logicSdk = (GameManager.Instance.PlayerContext as ProjectXPlayerContext).GetLBSdkInterface();
            RechargeGoodsInfo rechargeGoodsInfo = logicSdk.GetRechargeGoodsInfo(RechargeGoodsType.GiftPackage, readonlyInfo.m_id);
            // When no goods info is found, the price and currency texts keep whatever they showed
            // before.
            if (rechargeGoodsInfo != null)
            {
                BuyButtonPriceText.text = StringFormatUtil.ConvertFloatToRemain2BehindPointString((float)rechargeGoodsInfo.m_displayPrice);
                BuyButtonCurrencyText.text = rechargeGoodsInfo.m_displayCurrency;
            }

            DescText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(giftPackageInfo.DescStrKey);

            // The scroll view is sized and refilled from the same display list that the fill
            // handler indexes.
            UpdatePackageContent(giftPackage.m_confInfo.GiftPackageContent4Display);
        }

        public override void Clear()
        {
            base.Clear();
            // Only the handlers registered in OnPoolObjectCreated are removed, for the objects
            // held in the content pool's stack.
            Stack<PoolObject> stackContentItem = EasyObjectPool.GetObjectPoolByName(ContentItemName);
            foreach (PoolObject pb in stackContentItem)
            {
                CommonItemIconUIController ctrl = pb.GetComponent<CommonItemIconUIController>();
                ctrl.UnregisterItemNeedFillEvent(OnContentInfoFill);
                ctrl.UnregisterItemClickEvent(OnCommonItemIconClick);
            }
        }

        public void OnReturnToPool()
        {
        }

        /// <summary>
        /// Splits the visible cell count into thirds to choose an anchor for the detail popup.
        /// Example: width 900, cell 140 plus padding 10 gives 6 cells and thirds of 2, so indices
        /// 0-1 use center, 2-3 right, 4-5 left, and 6 and beyond center.
        /// </summary>
        public Vector3 GetSimpleInfoIconPosition(int itemIndex)
        {
            int paddingLeft = LayoutGroup.padding.left;
            Vector2 cellSize = LayoutGroup.cellSize;
            // The left padding is added to every cell width as a per-cell spacing estimate.
            float cellSizeX = cellSize.x + paddingLeft;

            Vector2 deltaSize = GetComponent<RectTransform>().sizeDelta;
            // sizeDelta equals the rect's width only when its horizontal anchors coincide.
            float totalWidth = deltaSize.x;

            int itemCountTotal = Mathf.FloorToInt(totalWidth / cellSizeX);

            int SimpleInfoDummyCount = itemCountTotal / 3;
            int SimpleInfoDummyCountSum = SimpleInfoDummyCount * 2;
            // With fewer than three visible cells the third is 0, so both center ranges are empty:
            // for 2 cells, indices 0 and 1 both go to the left anchor.
            if (itemIndex < SimpleInfoDummyCount)
            {
                return SimpleInfoDummyCenter.position;
            }
            else if (itemIndex < SimpleInfoDummyCountSum)
            {
                return SimpleInfoDummyRight.position;
            }
            else if (itemIndex < itemCountTotal)
            {
                return SimpleInfoDummyLeft.position;
            }
            else
            {
                return SimpleInfoDummyCenter.position;
            }
        }

        //Logic
        void OnPoolObjectCreated(string poolName, GameObject obj)
        {
            // Controllers on the new object are created first; only objects from the content pool
            // get the icon setup and handlers.
            EllaLio.ZendaNex.Runtime.Prefab.PrefabControllerCreater.CreateAllControllers(obj);
            if (poolName == ContentItemName)
            {
                CommonItemIconUIController ctrl = obj.GetComponent<CommonItemIconUIController>();
                if (ctrl == null)
                {
                    Debug.LogError("SpecialGiftPackageNormalItemUIController.OnPoolCreated Error To Get Ctrl");
                    return;
                }
                ctrl.Init(true);
                ctrl.RegisterItemNeedFillEvent(OnContentInfoFill);
                ctrl.RegisterItemClickEvent(OnCommonItemIconClick);
            }
        }

        //商品剩余时间刷新
        private void Update()
        {
            if (IsNeedUpdateLeftTime() == true)
            {
                DateTime currTime = GameManager.Instance.PlayerContext.GetCurrServerTime();
                if (currTime > m_nextUpdateTime)
                {
                    // Pushing the next repaint one second ahead limits the work to once per server
                    // second, however often Update runs.
                    m_nextUpdateTime = currTime.AddSeconds(1);
                    DateTime expireTime = m_lbGiftPackage.m_readonlyInfo.m_expireTime;
                    TimeSpan leftTime0 = expireTime.Subtract(currTime);
                    // Drops the whole days and keeps hours, minutes and seconds: 2 days 3:04:05
                    // left gives 3:04:05 here, with "2" shown as the day count.
                    TimeSpan leftTime1 = new TimeSpan(leftTime0.Hours, leftTime0.Minutes, leftTime0.Seconds);
                    
                    if (currTime > m_nextUpdateDayTime)
                    {
                        // The day count can only change once the sub-day remainder runs out, so it
                        // is recomputed at that moment; a zero remainder makes it recompute on the
                        // next one-second tick.
                        m_nextUpdateDayTime = currTime.Add(leftTime1);

                        // After expiry the day count is negative and clamps to 0, which hides the
                        // day text; large values are capped at 365.
                        int dayInterval = Mathf.Clamp(leftTime0.Days, 0, 365);
                        if (dayInterval == 0)
                        {
                            TimeLeftLimitDayText.gameObject.SetActive(false);
                        }
                        else
                        {
                            if (TimeLeftLimitDayText.gameObject.activeSelf == false)
                            {
                                TimeLeftLimitDayText.gameObject.SetActive(true);
                            }
                            TimeLeftLimitDayText.text = StringFormatUtil.GetStringByTwoNounsConcatenation(dayInterval.ToString(), StringFormatUtil.GetUnitDayString());
                        }
                    }

                    // Once the package has expired, zero is shown instead of a negative span.
                    if (expireTime > currTime)
                    {
                        TimeLeftLimitText.SetDateTime(leftTime1, FrequentChangeText.TimeFormat.TimeSpan);
                    }
                    else
                    {
                        TimeLeftLimitText.SetDateTime(TimeSpan.FromSeconds(0), FrequentChangeText.TimeFormat.TimeSpan);
                    }
                }
            }
        }

        private bool IsNeedUpdateLeftTime()
        {
            if (m_lbGiftPackage != null && m_lbGiftPackage.m_readonlyInfo != null && m_lbGiftPackage.m_confInfo != null)
            {
                return true;
            }
            return false;
        }

        void OnContentInfoFill(UIControllerBase ctrl)
        {
            CommonItemIconUIController itemCtrl = ctrl as CommonItemIconUIController;
            // Cells are offset by one into the display list: cell 0 shows entry 1, so entry 0
            // never appears as a cell.
            int index = itemCtrl.GetItemIndex() + 1;
            QuestRewardInfo rewardInfo = GetRewardInfoByIndex(index);
            if (rewardInfo == null)
            {
                Debug.LogError("SpecialGiftPackageNormalItemUIController.OnContentInfoItemFill RewardInfo Invalid");
                return;
            }

            FakeLBStoreItem fakeItem = BlackMarkUIHelper.ConvertQuestRewardInfo2FakeLBStoreItem(rewardInfo);
            if (fakeItem == null)
            {
                Debug.LogError("SpecialGiftPackageNormalItemUIController.OnCommonItemIconClick FakeItem Invalid");
                return;
            }

            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(fakeItem, itemCtrl, m_resDict, true, false);
        }

        void OnCommonItemIconClick(UIControllerBase ctrl)
        {
            Debug.Log("SpecialGiftPackageNormalItemUIController.OnCommonItemIconClick");
            if (EventOnCommonItemIconClick != null)
            {
                CommonItemIconUIController itemCtrl = ctrl as CommonItemIconUIController;
                int index = itemCtrl.GetItemIndex() + 1;
                QuestRewardInfo rewardInfo = GetRewardInfoByIndex(index);
                if (rewardInfo == null)
                {
                    Debug.LogError("SpecialGiftPackageNormalItemUIController.OnCommonItemIconClick RewardInfo Invalid");
                    return;
                }

                FakeLBStoreItem fakeItem = BlackMarkUIHelper.ConvertQuestRewardInfo2FakeLBStoreItem(rewardInfo);
                if (fakeItem == null)
                {
                    Debug.LogError("SpecialGiftPackageNormalItemUIController.OnCommonItemIconClick FakeItem Invalid");
                    return;
                }

                // The anchor is chosen from the raw cell index, without the +1 offset used for the
                // reward lookup.
                EventOnCommonItemIconClick(m_lbGiftPackage, fakeItem, GetSimpleInfoIconPosition(itemCtrl.GetItemIndex()));
            }
        }

        void UpdatePackageContent(List<QuestRewardInfo> contentList)
        {
            // One fewer cell than display entries, matching the +1 offset in the fill and click
            // handlers, so entries 1 to Count-1 fill the cells.
            m_scrollViewRect.totalCount = contentList.Count - 1;
            m_scrollViewRect.RefillCells(0);
        }

        QuestRewardInfo GetRewardInfoByIndex(int index)
        {
            if (m_lbGiftPackage == null || m_lbGiftPackage.m_confInfo == null)
            {
                return null;
            }

            // Returns null for out-of-range indices; both callers then log an error and skip the
            // cell.
            if (index < 0 || index >= m_lbGiftPackage.m_confInfo.GiftPackageContent4Display.Count)
            {
                return null;
            }

            QuestRewardInfo rewardInfo = m_lbGiftPackage.m_confInfo.GiftPackageContent4Display[index];
            return rewardInfo;
        }

        void InitPoolAndScrollView()
        {
            // The handler is subscribed before CreatePools is called, so it is in place for
            // objects created from then on.
            EasyObjectPool.EventOnPoolObjectCreated += OnPoolObjectCreated;

            GameObject itemPrefabICons = this.GetAssetInContainer<GameObject>(ContentItemName);
            PoolInfo poolItemPrefab1 = EasyObjectPool.GetPoolInfoByName(ContentItemName);
            // The prefab from the asset container replaces the configured pool prefab before the
            // pools are built.
            poolItemPrefab1.prefab = itemPrefabICons;
            EasyObjectPool.CreatePools();

            // The scroll rect takes its cells from this pool by name instead of instantiating them
            // itself.
            m_scrollViewRect.prefabPool = EasyObjectPool;
            m_scrollViewRect.prefabPoolName = ContentItemName;
        }

        protected override void OnBindFiledsCompleted()
        {
            // Pool and scroll view setup runs here because it needs the bound pool and scroll view
            // fields.
            base.OnBindFiledsCompleted();

            //Init pool & scroll view
            InitPoolAndScrollView();
        }
    }
}

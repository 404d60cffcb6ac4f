/*
 * Shows the rewards of one recharge order: it picks a layout from the order's goods type, writes a
 * title, shows a currency amount, and fills either a list of privilege entries or a grid of pooled
 * reward icons. OnBindFiledsCompleted first builds the two templates under TemplateRoot, hands
 * them to EasyObjectPool as prefabs, and hooks icon creation before the pools are made.
 * UpdateRechargeOrderRewardPanel then stores the order and the resource dictionary in fields. The
 * fill and click callbacks read those fields later through each icon's stored index, and clicks
 * leave through EventOnRewardItemClick.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class RechargeOrderRewardViewUIController : UIControllerBase
    {
        [AutoBind("./RewardGroup"
            , AutoBindAttribute.InitState.NotInit, false)]
        private CommonUIStateController RewardGroupStateCtrl;
        [AutoBind("./ConfirmButton"
            , AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ItemRewardConfirmButton;

        /// <summary>
        /// Hidden copies of the loaded prefabs, made in CreateTemplateItem, which become the
        /// prefabs of the two pools in InitEasyPool.
        /// </summary>
        private GameObject m_commonItemTemplateGo;
        private GameObject m_monthCardPrivilegeItemTemplateGo;
        [AutoBind("./RewardGroup/PrivilegeGroupRoot/PrivilegeItemGroup"
            , AutoBindAttribute.InitState.NotInit, false)]
        private RectTransform PrivilegeItemRoot;
        /// <summary>
        /// This path is bound again below as a GridLayoutGroup, whose constraintCount is used as
        /// the number of icons per row.
        /// </summary>
        [AutoBind("./RewardGroup/ItemGroupRoot/ItemRewardRoot/Scroll View/Viewport/Content"
            , AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform ItemRewardListContentRoot;

        [AutoBind("./RewardGroup/ItemGroupRoot/CurrencyRoot/CurrencyVauleText"
            , AutoBindAttribute.InitState.NotInit, false)]
        public Text CurrencyVauleText;
        [AutoBind("./RewardGroup/ItemGroupRoot/CurrencyRoot/CurrencyImage"
            , AutoBindAttribute.InitState.NotInit, false)]
        public Image CurrencyImage;

        [AutoBind("./DescRoot/DescText"
            , AutoBindAttribute.InitState.NotInit, false)]
        public Text DescText;

        [AutoBind("./TemplateRoot"
            , AutoBindAttribute.InitState.NotInit, false)]
        private RectTransform TemplateRoot;
        /// <summary>
        /// Raised with the icon's index in m_rewardFakeItemList and the converted item at that
        /// index.
        /// </summary>
        public event Action<int, ILBStoreItemClient> EventOnRewardItemClick;

        [AutoBind("./SimpleInfoLeftDummy", AutoBindAttribute.InitState.NotInit, false)]
        private RectTransform SimpleInfoLeftDummy;
        [AutoBind("./SimpleInfoRightDummy", AutoBindAttribute.InitState.NotInit, false)]
        private RectTransform SimpleInfoRightDummy;

        /// <summary>
        /// Same object as ItemRewardListContentRoot; only its constraintCount is read here.
        /// </summary>
        [AutoBind("./RewardGroup/ItemGroupRoot/ItemRewardRoot/Scroll View/Viewport/Content"
            , AutoBindAttribute.InitState.NotInit, false)]
        private GridLayoutGroup RewardItemLayoutGroup;
        [AutoBind("./RewardGroup/ItemGroupRoot/ItemRewardRoot"
            , AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemRewardRoot;
        [AutoBind("./RewardGroup/ItemGroupRoot/CurrencyRoot"
            , AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CurrencyRoot;
        /// <summary>
        /// CurrencyRoot is bound both as a GameObject and as this state controller, which
        /// SetCurrencyValue switches.
        /// </summary>
        [AutoBind("./RewardGroup/ItemGroupRoot/CurrencyRoot"
            , AutoBindAttribute.InitState.NotInit, false)]
        private CommonUIStateController CurrencyStateCtrl;
        [AutoBind("./RewardGroup/ItemGroupRoot/ItemRewardRoot"
            , AutoBindAttribute.InitState.NotInit, false)]
        private CommonUIStateController ItemRewardStateCtrl;
        [AutoBind("./DescRoot"
            , AutoBindAttribute.InitState.NotInit, false)]
        public GameObject DescRoot;

        [AutoBind("./"
            , AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController MainStateCtrl;
        [AutoBind("./"
            , AutoBindAttribute.InitState.NotInit, false)]
        public MarchingBytes.EasyObjectPool EasyObjectPool;
        /// <summary>
        /// Each name is both the asset key for GetAssetInContainer and the pool name. InitEasyPool
        /// and OnEasyPoolObjectCreated look pools up by this exact string.
        /// </summary>
        private static readonly string CommonItemAssetName = "CommonItemUIPrefab";
        private static readonly string PrivilegeItemAssetName = "PrivilegeItemUIPrefab";

        /// <summary>
        /// Converted reward items; position i matches the icon whose SetItemIndex was given i,
        /// which is how the fill and click callbacks find their data.
        /// </summary>
        private readonly List<FakeLBStoreItem> m_rewardFakeItemList
            = new List<FakeLBStoreItem>();
        private RechargeOrderInfo m_rechargeOrder;
        private readonly List<MonthCardPrivilegeItemUIController> m_privilegeCtrlList
            = new List<MonthCardPrivilegeItemUIController>();
        private readonly List<CommonItemIconUIController> m_rewardItemCtrlList
            = new List<CommonItemIconUIController>();
        /// <summary>
        /// Supplied by the caller on each update and kept, because icons refilled later through
        /// OnRewardItemFill need it too.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_resDict;

        public void UpdateRechargeOrderRewardPanel(RechargeOrderInfo rechargeOrder
            , Dictionary<string, UnityEngine.Object> resDict)
        {
            m_rechargeOrder = rechargeOrder;
            m_resDict = resDict;
            // Goods types with no case here change nothing, so the panel keeps whatever the
            // previous order showed.
            switch (m_rechargeOrder.m_goodsType)
            {
                case RechargeGoodsType.GiftPackage:
                    Update4GiftPackageOrder();
                    break;
                case RechargeGoodsType.Item:
                    Update4RechargeItemOrder();
                    break;
                case RechargeGoodsType.MonthlyCard:
                    Update4MonthCardOrder();
                    break;
            }
        }

        /// <summary>
        /// itemIndex % constraintCount is the column within a row. With 5 columns the cutoff is
        /// (int)2.5 = 2, so index 6 (column 1) gets the right dummy and index 8 (column 3) gets the
        /// left one. Icons in the left part of a row thus place their info on the right side.
        /// </summary>
        public Vector3 GetSimpleInfoWorldLocationByItemIndex(int itemIndex)
        {
            int constraintCount = RewardItemLayoutGroup.constraintCount;

            int rowIndex = itemIndex % constraintCount;

            if (rowIndex < (int)(constraintCount * 0.5f))
            {
                return SimpleInfoRightDummy.position;
            }

            return SimpleInfoLeftDummy.position;
        }

        private void Update4RechargeItemOrder()
        {
            // Item orders show the "Item" state but hide the item list, so only the currency
            // amount is shown.
            RewardGroupStateCtrl.SetToUIStateExtra("Item");
            UnityUtil.SetGameObjectActive(ItemRewardRoot, false);

            ConfigDataRechargeItemInfo rechargeItemInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataRechargeItemInfo(
                m_rechargeOrder.m_goodsId);

            // A missing config returns after the state change above, leaving the title and
            // currency text from the previous order.
            if (rechargeItemInfo == null)
            {
                return;
            }

            string descText = StringFormatUtil.GetStringInStringTableWithId(
                StringTableId.StringTableId_RechargeOrderTitleText);

            DescText.text = string.Format(descText
                ,ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(rechargeItemInfo.NameStrKey));
            // Only the exact string "true" counts as a first purchase; any other value uses
            // NormalBonus. For example, CurrencyCount 60 with FirstTimeBonus 60 shows 120.
            bool isFirstTimeBonus = m_rechargeOrder.m_customizedField1 == "true";
            int currencyCount = isFirstTimeBonus
                ? rechargeItemInfo.CurrencyCount + rechargeItemInfo.FirstTimeBonus
                : rechargeItemInfo.CurrencyCount + rechargeItemInfo.NormalBonus;
            SetCurrencyValue(currencyCount);
        }

        private void Update4MonthCardOrder()
        {
            ConfigDataMonthlyCardInfo monthlyCardInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataMonthlyCardInfo(m_rechargeOrder.m_goodsId);
            if (monthlyCardInfo == null)
            {
                return;
            }

            string descText = StringFormatUtil.GetStringInStringTableWithId(
                StringTableId.StringTableId_RechargeOrderTitleText);

            DescText.text = string.Format(descText
                ,ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(monthlyCardInfo.NameStrKey));

            // The currency comes from OnceRewardContent even when the privilege layout is chosen
            // below.
            SetCurrencyValue(GetCurrencyValueFromRewardList(monthlyCardInfo.OnceRewardContent));

            // A card with any privileges shows only the privilege list; its once rewards are
            // listed as items only when it has no privileges.
            if (monthlyCardInfo.PriviledgeList.Count > 0)
            {
                RewardGroupStateCtrl.SetToUIStateExtra("Privilege");
                UpdatePrivilegeList(monthlyCardInfo.PriviledgeList);
            }
            else
            {
                RewardGroupStateCtrl.SetToUIStateExtra("Item");
                UnityUtil.SetGameObjectActive(ItemRewardRoot, true);
                UpdateRewardItemList(monthlyCardInfo.OnceRewardContent);
            }

        }

        private void UpdatePrivilegeList(List<MonthlyCardPriviledgeInfo> priviledgeInfos)
        {
            // The loop below indexes m_privilegeCtrlList up to Count - 1, so this call must leave
            // at least that many controllers in it, taken from the pool under PrivilegeItemRoot.
            CommonUIUtil.PrepareItemForDatas(priviledgeInfos.Count, m_privilegeCtrlList,
                PrivilegeItemRoot, EasyObjectPool, PrivilegeItemAssetName);

            for (int i = 0; i < priviledgeInfos.Count; i++)
            {
                m_privilegeCtrlList[i].UpdatePrivilegeItem(priviledgeInfos[i],m_resDict);
            }
        }

        private void UpdateRewardItemList(List<QuestRewardInfo> rewardItemList)
        {
            // Cleared on every call so indices never point at a previous order's items.
            m_rewardFakeItemList.Clear();

            FakeLBStoreItem fakeItem = null;
            foreach (var rewardItem in rewardItemList)
            {
                // Rewards that convert to null are dropped, so indices here can differ from
                // positions in rewardItemList.
                fakeItem = BlackMarkUIHelper.ConvertQuestRewardInfo2FakeLBStoreItem(rewardItem);
                if (fakeItem != null)
                {
                    m_rewardFakeItemList.Add(fakeItem);
                }
            }

            // With nothing to show, the icon controllers are left untouched and only the "NoItem"
            // state is set.
            if (m_rewardFakeItemList.Count == 0)
            {
                ItemRewardStateCtrl.SetToUIStateExtra("NoItem");
                return;
            }
            else
            {
                ItemRewardStateCtrl.SetToUIStateExtra("HasItem");
            }

            CommonUIUtil.PrepareItemForDatas(m_rewardFakeItemList.Count, m_rewardItemCtrlList,
                ItemRewardListContentRoot, EasyObjectPool, CommonItemAssetName);

            for (int i = 0; i < m_rewardFakeItemList.Count; i++)
            {
                // The stored index is what OnRewardItemFill and OnRewardItemClick use to look this
                // icon's item up again.
                m_rewardItemCtrlList[i].SetItemIndex(i);
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(m_rewardFakeItemList[i],
                    m_rewardItemCtrlList[i], m_resDict, forceUpdate: true);
            }
        }

        private void Update4GiftPackageOrder()
        {
            ConfigDataGiftPackageInfo giftPackageInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataGiftPackageInfo(m_rechargeOrder.m_goodsId);

            if (giftPackageInfo == null)
            {
                return;
            }

            string descText = StringFormatUtil.GetStringInStringTableWithId(
                StringTableId.StringTableId_RechargeOrderTitleText);

            DescText.text = string.Format(descText
                ,ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(giftPackageInfo.NameStrKey));

            SetCurrencyValue(GetCurrencyValueFromRewardList(giftPackageInfo.GiftPackageContent4Display));
            RewardGroupStateCtrl.SetToUIStateExtra("Item");
            UnityUtil.SetGameObjectActive(ItemRewardRoot, true);
            UpdateRewardItemList(giftPackageInfo.GiftPackageContent4Display);
        }

        private void SetCurrencyValue(int currencyVaule)
        {
            // Zero switches to "NoCurrency" and leaves the old text unchanged; the text is written
            // only for nonzero values.
            if (currencyVaule == 0)
            {
                CurrencyStateCtrl.SetToUIStateExtra("NoCurrency");
            }
            else
            {
                CurrencyStateCtrl.SetToUIStateExtra("Currency");
                CurrencyVauleText.text = currencyVaule.ToString();
            }
        }

        protected override void OnBindFiledsCompleted()
        {
            // Runs after the AutoBind fields are set. The templates must exist before InitEasyPool
            // assigns them as pool prefabs.
            base.OnBindFiledsCompleted();

            CreateTemplateItem();
            InitEasyPool();
        }

        private void CreateTemplateItem()
        {
            GameObject commonItemAsset = GetAssetInContainer<GameObject>(CommonItemAssetName);
            m_commonItemTemplateGo = GameObject.Instantiate(commonItemAsset);
            // Passing false keeps the template's local layout values instead of its world
            // position.
            m_commonItemTemplateGo.transform.SetParent(TemplateRoot, false);
            PrefabControllerCreater.CreateAllControllers(m_commonItemTemplateGo);

            GameObject monthCardPrivilegeItemAsset =
                GetAssetInContainer<GameObject>(PrivilegeItemAssetName);
            m_monthCardPrivilegeItemTemplateGo = GameObject.Instantiate(monthCardPrivilegeItemAsset);
            m_monthCardPrivilegeItemTemplateGo.transform.SetParent(TemplateRoot, false);
            PrefabControllerCreater.CreateAllControllers(m_monthCardPrivilegeItemTemplateGo);
        }

        private void InitEasyPool()
        {

            MarchingBytes.PoolInfo rewardItemPoolInfo =
                EasyObjectPool.GetPoolInfoByName(CommonItemAssetName);

            // A pool with this name must already be configured on EasyObjectPool, since its info
            // is fetched and changed in place.
            rewardItemPoolInfo.prefab = m_commonItemTemplateGo;

            MarchingBytes.PoolInfo privilegeItemPoolInfo = EasyObjectPool.GetPoolInfoByName(PrivilegeItemAssetName);

            privilegeItemPoolInfo.prefab = m_monthCardPrivilegeItemTemplateGo;

            // Subscribed before CreatePools so that objects reported during pool creation also get
            // their callbacks registered.
            EasyObjectPool.EventOnPoolObjectCreated += OnEasyPoolObjectCreated;

            EasyObjectPool.CreatePools();
        }

        private void OnEasyPoolObjectCreated(string poolName, GameObject item)
        {

            // Only icons from the common item pool get setup here; privilege items get no
            // handlers.
            if (poolName == CommonItemAssetName)
            {
                OnEasyPoolDailyRewardItemCreated(item);
            }
        }

        private void OnEasyPoolDailyRewardItemCreated(GameObject item)
        {
            CommonItemIconUIController ctrl = item.GetComponent<CommonItemIconUIController>();
            ctrl.Init(true);

            // These handlers stay bound to each pooled icon for its whole life, so they read the
            // current fields rather than values captured at setup.
            ctrl.RegisterItemClickEvent(OnRewardItemClick);
            ctrl.RegisterItemNeedFillEvent(OnRewardItemFill);
        }

        private void OnRewardItemFill(UIControllerBase ctrl)
        {

            CommonItemIconUIController itemIconCtrl = ctrl as CommonItemIconUIController;
            int itemIndex = itemIconCtrl.GetItemIndex();

            // An icon whose index is past the current list, for example one left over from a
            // longer earlier list, is ignored.
            if (itemIndex >= this.m_rewardFakeItemList.Count)
            {
                return;
            }

            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(
                this.m_rewardFakeItemList[itemIndex],
                itemIconCtrl, this.m_resDict,
                forceUpdate: true);

        }

        private void OnRewardItemClick(UIControllerBase ctrl)
        {
            CommonItemIconUIController itemIconCtrl = ctrl as CommonItemIconUIController;
            int itemIndex = itemIconCtrl.GetItemIndex();

            if (itemIndex >= this.m_rewardFakeItemList.Count)
            {
                return;
            }

            // With no subscribers a click does nothing.
            if (EventOnRewardItemClick != null)
            {
                EventOnRewardItemClick(itemIndex, m_rewardFakeItemList[itemIndex]);
            }
        }

        /// <summary>
        /// Returns P2 of the first currency reward and ignores any later ones, so [item, currency
        /// P2=300, currency P2=50] gives 300. No currency reward gives 0, which SetCurrencyValue
        /// shows as "NoCurrency".
        /// </summary>
        private int GetCurrencyValueFromRewardList(List<QuestRewardInfo> rewardList)
        {
            foreach (QuestRewardInfo rewardInfo in rewardList)
            {
                if (rewardInfo.RewardType == QuestRewardType.QuestRewardType_Currency)
                {
                    return rewardInfo.P2;
                }
            }

            return 0;
        }
    }
}

/*
 * OnBindFiledsCompleted builds the fixed milestone items and sovereignty reward icons from the
 * prefab's children and readies the pooled common list. It routes every click into three events
 * the owner subscribes to. The owner then fills each area through its update method, passing in
 * the state names. The common area keeps the list and the resource dictionary in fields, so the
 * scroll view can fill rows lazily through OnCommonItemFill as they come into view. The
 * sovereignty benefit and the button state are kept as properties for the owner to read back after
 * a click.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The guild benefits panel, in three areas: the information point milestones of the week
    /// (the player's points, the guild's progress through the group of milestones shown, the time
    /// to the weekly refresh), the common benefits (a pooled list to claim from), and the
    /// sovereignty benefit of the day (by occupied solar systems). Each area has its rules tip.
    /// </summary>
    public class GuildBenefitsUIController : UIControllerBase
    {
        /// <summary>
        /// Must match a pool name set up on the scroll view's EasyObjectPool; that pool's prefab is
        /// replaced with the template at bind time.
        /// </summary>
        private const string CommonItemPoolName = "GuildBenefitsCommonItemUIPrefab";
        /// <summary>
        /// Every common row uses Normal except the last one, which uses NoMore.
        /// </summary>
        private const string CommonItemStateNormal = "Normal";
        private const string CommonItemStateNoMore = "NoMore";
        /// <summary>
        /// Caps the reward icons shown at four, even if the group has more icons or the benefit has
        /// more items.
        /// </summary>
        private const int SovereigntyRewardCountMax = 4;

        /// <summary>
        /// Filled once at bind time from the item group's children in hierarchy order. Entry i
        /// pairs with entry i of the state, info and config lists.
        /// </summary>
        private readonly List<GuildBenefitsInformationPointItemUIController> m_informationPointItemList = new List<GuildBenefitsInformationPointItemUIController>();
        private readonly List<CommonItemIconUIController> m_sovereigntyRewardIconList = new List<CommonItemIconUIController>();
        /// <summary>
        /// UpdateCommonArea replaces this reference with the caller's list and does not copy it.
        /// OnCommonItemFill reads rows from it later, whenever rows scroll into view.
        /// </summary>
        private List<GuildCommonBenefitsInfo> m_commonBenefitsList = new List<GuildCommonBenefitsInfo>();
        /// <summary>
        /// Set on each UpdateCommonArea call and used when rows are filled later.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_resDict;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_guildBenefitsStateCtrl;

        [AutoBind("./InformationPointGroup/SelfPointText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_informationPointSelfText;
        [AutoBind("./InformationPointGroup/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_informationPointProgressImage;
        [AutoBind("./InformationPointGroup/RefreshTimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_informationPointRefreshTimeText;
        [AutoBind("./InformationPointGroup/ItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_informationPointItemGroup;
        [AutoBind("./InformationPointGroup/SimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_informationPointSimpleInfoTrans;
        [AutoBind("./InformationPointGroup/TipButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_informationPointTipOpenButton;
        [AutoBind("./InformationPointTipPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_informationPointTipPanelStateCtrl;
        [AutoBind("./InformationPointTipPanel/BGButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_informationPointTipCloseButton;

        [AutoBind("./CommonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_commonAreaStateCtrl;
        [AutoBind("./CommonGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect m_commonItemScrollRect;
        /// <summary>
        /// The same ScrollView object carries both the loop scroll rect and its pool.
        /// </summary>
        [AutoBind("./CommonGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_commonItemPool;
        /// <summary>
        /// Given its controllers at bind time and then used as the pool's prefab.
        /// </summary>
        [AutoBind("./CommonGroup/ItemRoot/GuildBenefitsCommonItemUIPrefab", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_commonItemTemplate;
        [AutoBind("./CommonGroup/SimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_commonSimpleInfoTrans;

        [AutoBind("./SovereigntyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_sovereigntyItemStateCtrl;
        [AutoBind("./SovereigntyGroup/OccupiedCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_sovereigntyOccupiedCountText;
        [AutoBind("./SovereigntyGroup/ItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_sovereigntyRewardGroup;
        [AutoBind("./SovereigntyGroup/GetButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_sovereigntyItemButton;
        /// <summary>
        /// One object carries both the get button's click component and its state controller.
        /// </summary>
        [AutoBind("./SovereigntyGroup/GetButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_sovereigntyItemButtonStateCtrl;
        [AutoBind("./SovereigntyGroup/ShopButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_sovereigntyShopButton;
        [AutoBind("./SovereigntyGroup/TipButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_sovereigntyTipPanelOpenButton;
        [AutoBind("./SovereigntyTipPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_sovereigntyTipPanelStateCtrl;
        [AutoBind("./SovereigntyTipPanel/BGButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_sovereigntyTipPanelCloseButton;

        /// <summary>
        /// The state the sovereignty button was last set to (null while there is no benefit).
        /// </summary>
        public string SovereignItemButtonStateName { get; private set; }

        /// <summary>
        /// The sovereignty benefit shown (null while there is none).
        /// </summary>
        public GuildSovereigntyBenefitsInfo SovereigntyBenefits { get; private set; }

        /// <summary>
        /// Raised with the milestone item controller whose button was clicked.
        /// </summary>
        public event Action<UIControllerBase> EventOnInforamtionPointItemClick;
        /// <summary>
        /// Raised with the common row whose obtain-rewards click fired.
        /// </summary>
        public event Action<UIControllerBase> EventOnCommonItemClick;
        /// <summary>
        /// Shared by the common row previews and the sovereignty reward icons, so a handler
        /// receives whichever controller was clicked and has to tell them apart by its type.
        /// </summary>
        public event Action<UIControllerBase> EventOnCommonItemRewardsPreviewClick;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // Controllers are created on the milestone group before the lookup, so
            // GetComponentsInChildren(true) finds them, inactive ones included.
            PrefabControllerCreater.CreateAllControllers(m_informationPointItemGroup);
            foreach (var item in m_informationPointItemGroup.GetComponentsInChildren<GuildBenefitsInformationPointItemUIController>(true))
            {
                var itemCtrl = item;
                itemCtrl.m_itemClickButton.onClick.AddListener(() => OnInformationPointItemClick(itemCtrl));
                m_informationPointItemList.Add(itemCtrl);
            }
            foreach (var icon in m_sovereigntyRewardGroup.GetComponentsInChildren<CommonItemIconUIController>(true))
            {
                // Reward icons are initialized and hooked once here; UpdateSovereigntyArea only
                // fills, shows and hides them.
                icon.Init(true);
                icon.RegisterItemClickEvent(OnCommonItemRewardsPreviewClick);
                m_sovereigntyRewardIconList.Add(icon);
            }

            // The template gets its controllers before it becomes the pool prefab. The created
            // hook is added before CreatePools, so OnCommonItemCreated is in place for every
            // object the pool makes from then on.
            PrefabControllerCreater.CreateAllControllers(m_commonItemTemplate);
            PoolInfo poolInfo = m_commonItemPool.GetPoolInfoByName(CommonItemPoolName);
            poolInfo.prefab = m_commonItemTemplate;
            m_commonItemPool.EventOnPoolObjectCreated += OnCommonItemCreated;
            m_commonItemPool.CreatePools();
        }

        /// <summary>
        /// Runs for each row the pool makes. It hooks the row's preview and obtain clicks to this
        /// controller's events and asks the scroll item to call OnCommonItemFill whenever the row
        /// needs data.
        /// </summary>
        private void OnCommonItemCreated(string poolName, GameObject go)
        {
            var item = go.GetComponent<GuildBenefitsCommonItemUIController>();
            item.Init();
            item.EventOnPreviewItemClick += OnCommonItemRewardsPreviewClick;
            item.EventOnObtainRewardsClick += OnCommonItemClick;
            var scrollItem = go.GetComponent<ScrollItemBaseUIController>();
            scrollItem.Init(item, false);
            scrollItem.EventOnUIItemNeedFill += OnCommonItemFill;
        }

        /// <summary>
        /// Plays stateName on the root state controller alone.
        /// </summary>
        public UIProcess CreateGuildBenefitsPanelProcess(string stateName, bool immediateComplete, bool allowToRefreshSameState)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_guildBenefitsStateCtrl, stateName, immediateComplete, allowToRefreshSameState));
        }

        /// <summary>
        /// The group of milestones shown: an item reads the server's benefit where there is one
        /// and the config's milestone where there is not yet; progress (0 to 1) is the guild's
        /// way through the group.
        /// </summary>
        public void UpdateInformationPointArea(long selfInformationPointCurrWeek, float progress, List<string> itemStateList,
            List<GuildInformationPointBenefitsInfo> itemInfoList, List<ConfigDataGuildBenefitsConfigInfo> configInfoList,
            Dictionary<string, UnityEngine.Object> resDict, TimeSpan timeToRefresh)
        {
            // Progress is clamped, so 1.3 fills the bar fully and -0.2 shows it empty; a negative
            // time to refresh shows as zero.
            m_informationPointSelfText.text = selfInformationPointCurrWeek.ToString();
            m_informationPointProgressImage.fillAmount = Mathf.Clamp01(progress);
            m_informationPointRefreshTimeText.text = StringFormatUtil.ConvertTimeSpanToDayOrHour(timeToRefresh < TimeSpan.Zero ? TimeSpan.Zero : timeToRefresh);
            // An item shows only while both the state list and the config list reach its index.
            // With 5 items, 3 states and 4 configs, items 0 to 2 show and items 3 and 4 hide. A
            // null or shorter info list falls back to the config entry.
            for (int i = 0; i < m_informationPointItemList.Count; i++)
            {
                var itemCtrl = m_informationPointItemList[i];
                if (i >= itemStateList.Count || i >= configInfoList.Count)
                {
                    itemCtrl.gameObject.SetActive(false);
                    continue;
                }
                itemCtrl.gameObject.SetActive(true);
                if (itemInfoList != null && i < itemInfoList.Count)
                {
                    itemCtrl.UpdateInformationPointItem(itemStateList[i], itemInfoList[i], resDict);
                }
                else
                {
                    itemCtrl.UpdateInformationPointItem(itemStateList[i], configInfoList[i], resDict);
                }
            }
        }

        /// <summary>
        /// The common benefits list (its area Normal or Empty); the last row shows the no-more
        /// mark below it. A new list starts from the top when asked, else keeps its place.
        /// </summary>
        public void UpdateCommonArea(string areaState, List<GuildCommonBenefitsInfo> commonBenefitsList, bool isNeedResetScrollPos,
            Dictionary<string, UnityEngine.Object> resDict)
        {
            m_commonAreaStateCtrl.SetToUIStateExtra(areaState, false, true);
            // A null list becomes an empty one, giving zero rows.
            m_commonBenefitsList = commonBenefitsList ?? new List<GuildCommonBenefitsInfo>();
            m_resDict = resDict;
            // totalCount is set before the refill, so the scroll view knows how many rows exist.
            m_commonItemScrollRect.totalCount = m_commonBenefitsList.Count;
            int startIndex = 0;
            // To keep its place, the index of the first row in view is read before refilling. If
            // row 7 was at the top and the new list has 5 rows, index 7 is out of range and the
            // list starts from 0.
            if (!isNeedResetScrollPos)
            {
                var firstGo = m_commonItemScrollRect.GetFirstGameObjectInViewRect();
                if (firstGo != null)
                {
                    startIndex = firstGo.GetComponent<ScrollItemBaseUIController>().ItemIndex;
                }
            }
            m_commonItemScrollRect.RefillCells(startIndex < m_commonBenefitsList.Count ? startIndex : 0);
        }

        /// <summary>
        /// The sovereignty benefit: the area's state, the occupied solar system count, the
        /// rewards and the claim button's state (Normal, Gray or Get).
        /// </summary>
        public void UpdateSovereigntyArea(string itemState, int occupiedSolarSystemCount, string buttonState,
            GuildSovereigntyBenefitsInfo sovereigntyBenefits, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Both properties are stored even when null or empty, so the owner reads back exactly
            // what was last passed in.
            SovereigntyBenefits = sovereigntyBenefits;
            SovereignItemButtonStateName = buttonState;
            m_sovereigntyItemStateCtrl.SetToUIStateExtra(itemState, false, true);
            m_sovereigntyOccupiedCountText.text = occupiedSolarSystemCount.ToString();
            // An empty button state leaves the button's state controller as it was.
            if (!string.IsNullOrEmpty(buttonState))
            {
                m_sovereigntyItemButtonStateCtrl.SetToUIStateExtra(buttonState, false, true);
            }
            // Rewards fill icons from the first one on. With 6 rewards and 5 icons, 4 show because
            // of the cap and icon 4 hides. A null benefit hides every icon.
            int shown = 0;
            if (sovereigntyBenefits != null)
            {
                foreach (var itemInfo in sovereigntyBenefits.m_itemList)
                {
                    if (shown >= m_sovereigntyRewardIconList.Count || shown >= SovereigntyRewardCountMax)
                    {
                        break;
                    }
                    var iconCtrl = m_sovereigntyRewardIconList[shown];
                    iconCtrl.gameObject.SetActive(true);
                    // The config is looked up by item type and id. The raw info is also set as the
                    // icon's data, so a click handler can read it back from the icon.
                    var configInfo = ClientStoreItemBaseHelper.GetItemConfigData(itemInfo.m_itemType, itemInfo.m_id);
                    iconCtrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, itemInfo);
                    CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(itemInfo.m_itemType, configInfo,
                        itemInfo.m_isBind, itemInfo.m_isFreezing, iconCtrl, resDict, itemInfo.m_count);
                    shown++;
                }
            }
            for (int i = shown; i < m_sovereigntyRewardIconList.Count; i++)
            {
                m_sovereigntyRewardIconList[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Both tip panels are set directly through their own state controllers, using the caller's
        /// flags.
        /// </summary>
        public void UpdateInformationPointTipPanelState(string stateName, bool immediateComplete, bool allowToRefreshSameState)
        {
            m_informationPointTipPanelStateCtrl.SetToUIStateExtra(stateName, immediateComplete, allowToRefreshSameState);
        }

        public void UpdateSovereigntyTipPanelState(string stateName, bool immediateComplete, bool allowToRefreshSameState)
        {
            m_sovereigntyTipPanelStateCtrl.SetToUIStateExtra(stateName, immediateComplete, allowToRefreshSameState);
        }

        /// <summary>
        /// Each scroll row calls this when it needs data. The row's ItemIndex picks its entry, and
        /// a row out of range is left untouched. With 3 benefits, rows 0 and 1 get Normal and row 2
        /// gets NoMore.
        /// </summary>
        private void OnCommonItemFill(UIControllerBase ctrl)
        {
            var item = ctrl as GuildBenefitsCommonItemUIController;
            if (item == null)
            {
                return;
            }
            int index = item.ItemIndex;
            if (index < 0 || index >= m_commonBenefitsList.Count)
            {
                return;
            }
            string state = index == m_commonBenefitsList.Count - 1 ? CommonItemStateNoMore : CommonItemStateNormal;
            item.UpdateCommonItem(state, m_commonBenefitsList[index], m_resDict);
        }

        private void OnInformationPointItemClick(GuildBenefitsInformationPointItemUIController itemCtrl)
        {
            // Each of these wrappers raises its event only when the event has subscribers.
            if (EventOnInforamtionPointItemClick != null)
            {
                EventOnInforamtionPointItemClick(itemCtrl);
            }
        }

        private void OnCommonItemClick(UIControllerBase ctrl)
        {
            if (EventOnCommonItemClick != null)
            {
                EventOnCommonItemClick(ctrl);
            }
        }

        private void OnCommonItemRewardsPreviewClick(UIControllerBase ctrl)
        {
            if (EventOnCommonItemRewardsPreviewClick != null)
            {
                EventOnCommonItemRewardsPreviewClick(ctrl);
            }
        }
    }
}

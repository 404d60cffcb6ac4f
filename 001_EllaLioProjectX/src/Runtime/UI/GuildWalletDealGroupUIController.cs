/*
 * Drives the wallet log's record list, page row and filter panel. At bind time it gathers every
 * Toggle under the three filter groups and parses each toggle's name into a
 * GuildCurrencyLogFilterType. Value changes are then forwarded with that type through
 * EventOnToggleValueChanged. It also hands the row template to the object pool and hooks row
 * creation. The caller works out pages and counts and passes them in. Rows ask for their record
 * through EventOnCurrencyLogItemFill.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using MarchingBytes;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The guild wallet log's records: the pooled list of the page shown, the page number with
    /// its previous and next buttons, and the filter panel of record types. The panel has a
    /// group of toggles for each log tab; each toggle is named after the filter type it stands
    /// for.
    /// </summary>
    public class GuildWalletDealGroupUIController : UIControllerBase
    {
        private const string StateShow = "Show";
        private const string StateClose = "Close";
        /// <summary>
        /// This must name a PoolInfo configured on the EasyObjectPool. GetPoolInfoByName looks it
        /// up once at bind time.
        /// </summary>
        private const string LogItemPoolName = "GuildCurrencyLogInfoItemUIPrefab";

        /// <summary>
        /// The filter toggles, each with the filter type it stands for.
        /// </summary>
        private readonly List<KeyValuePair<GuildCurrencyLogFilterType, Toggle>> m_filterToggleList = new List<KeyValuePair<GuildCurrencyLogFilterType, Toggle>>();

        [AutoBind("./DealGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_dealGroupStateCtrl;
        [AutoBind("./DealGroup/CheckboxGroupColliderButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button CheckboxGroupColliderButton;
        [AutoBind("./FrameImageButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button FrameImageButton;
        [AutoBind("./DealGroup/CheckboxGroup/TradeMoneyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TradeMoneyFilterGroup;
        [AutoBind("./DealGroup/CheckboxGroup/TacticalPointGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TacticalPointFilterGroup;
        [AutoBind("./DealGroup/CheckboxGroup/InformationPointGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject InformationPointFilterGroup;
        [AutoBind("./PageGroup/PreviousPageButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button PreviousPageButton;
        [AutoBind("./PageGroup/NextPageButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button NextPageButton;
        [AutoBind("./PageGroup/PageNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PageNumberText;
        [AutoBind("./LogGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_logGroupStateCtrl;
        [AutoBind("./LogGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect m_logScrollRect;
        /// <summary>
        /// The scroll rect and the pool are bound from the same ScrollView node.
        /// </summary>
        [AutoBind("./LogGroup/ScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool m_logItemPool;
        [AutoBind("./LogGroup/ItemRoot/GuildCurrencyLogInfoItemUIPrefab", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_logItemTemplate;

        public event Action<UIControllerBase, GuildCurrencyLogFilterType, bool> EventOnToggleValueChanged;
        public event Action<UIControllerBase> EventOnCurrencyLogItemFill;

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call, so it is in effect while the base binding completes.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // GetComponentsInChildren is called with includeInactive true. So toggles in groups
            // that SetDealGroupLogTypeActive later hides are still collected, and ResetAllToggle
            // reaches every filter whichever tab shows.
            CollectFilterToggles(TradeMoneyFilterGroup);
            CollectFilterToggles(TacticalPointFilterGroup);
            CollectFilterToggles(InformationPointFilterGroup);

            PrefabControllerCreater.CreateAllControllers(m_logItemTemplate);
            PoolInfo poolInfo = m_logItemPool.GetPoolInfoByName(LogItemPoolName);
            poolInfo.prefab = m_logItemTemplate;
            // The created handler is attached before CreatePools. So any objects CreatePools makes
            // also pass through OnLogItemCreated.
            m_logItemPool.EventOnPoolObjectCreated += OnLogItemCreated;
            m_logItemPool.CreatePools();
        }

        private void CollectFilterToggles(GameObject group)
        {
            foreach (var toggle in group.GetComponentsInChildren<Toggle>(true))
            {
                GuildCurrencyLogFilterType filterType;
                // Matching is case-sensitive. Enum.TryParse also accepts a numeric name, so a
                // toggle named "3" parses to that value even if no member has it. A toggle that
                // fails to parse is logged, left out of the list and given no listener, so it
                // never raises EventOnToggleValueChanged.
                if (!Enum.TryParse(toggle.name, out filterType))
                {
                    Debug.LogError("GuildWalletDealGroupUIController: toggle " + toggle.name + " names no filter type");
                    continue;
                }
                m_filterToggleList.Add(new KeyValuePair<GuildCurrencyLogFilterType, Toggle>(filterType, toggle));
                // filterType is declared inside the loop body, so each lambda captures its own
                // copy. Every toggle reports the type parsed from its own name, not the last one.
                toggle.onValueChanged.AddListener(isOn => OnFilterToggleValueChanged(filterType, isOn));
            }
        }

        private void OnLogItemCreated(string poolName, GameObject go)
        {
            var item = go.GetComponent<GuildCurrencyLogInfoItemUIController>();
            // Each pooled row is initialised once, when the pool creates it, and registers
            // OnLogItemFill. Reused rows keep filling through that same handler.
            item.Init(false);
            item.RegisterItemNeedFillEvent(OnLogItemFill);
        }

        /// <summary>
        /// Every filter on, as the screen starts.
        /// </summary>
        public void ResetAllToggle()
        {
            foreach (var kv in m_filterToggleList)
            {
                // A Unity Toggle raises onValueChanged only when isOn actually changes. So
                // EventOnToggleValueChanged fires once for each toggle that was off, and not at
                // all for toggles already on.
                kv.Value.isOn = true;
            }
        }

        /// <summary>
        /// Only the filters of the log tab shown.
        /// </summary>
        public void SetDealGroupLogTypeActive(GuildWalletLogUITask.LogTabType logTabType)
        {
            TradeMoneyFilterGroup.SetActive(logTabType == GuildWalletLogUITask.LogTabType.TradeMoney);
            TacticalPointFilterGroup.SetActive(logTabType == GuildWalletLogUITask.LogTabType.TacticalPoint);
            InformationPointFilterGroup.SetActive(logTabType == GuildWalletLogUITask.LogTabType.InformationPoint);
        }

        /// <summary>
        /// "page/total"; the previous and next buttons only where there is such a page.
        /// </summary>
        public void SetPageNumberText(int page, int totalPages)
        {
            // Math.Max keeps the shown total at least the page. With no records (totalPages 0) and
            // page 1, the text reads "1/1" rather than "1/0".
            PageNumberText.text = string.Format("{0}/{1}", page, Math.Max(totalPages, page));
            PreviousPageButton.interactable = page > 1;
            // Page 3 of 3 disables Next. Page 1 of 0 disables both buttons.
            NextPageButton.interactable = page < totalPages;
        }

        /// <summary>
        /// The list with the count of records; the rows ask for their record through
        /// EventOnCurrencyLogItemFill.
        /// </summary>
        public void SetCurrencyLogInfoList(int count)
        {
            // With count 0 the log group is set to Close; the scroll rect is still given the zero
            // count and refilled.
            m_logGroupStateCtrl.SetToUIStateExtra(count > 0 ? StateShow : StateClose, false, true);
            m_logScrollRect.totalCount = count;
            // RefillCells(0) rebuilds the rows from the first record, so a new page or filter
            // always starts at the top.
            m_logScrollRect.RefillCells(0);
        }

        public void SetDealGroupActive(bool isShow)
        {
            m_dealGroupStateCtrl.SetToUIStateExtra(isShow ? StateShow : StateClose, false, true);
        }

        private void OnFilterToggleValueChanged(GuildCurrencyLogFilterType filterType, bool isOn)
        {
            if (EventOnToggleValueChanged != null)
            {
                // The sender is passed so a listener can tell which group raised the change.
                EventOnToggleValueChanged(this, filterType, isOn);
            }
        }

        private void OnLogItemFill(UIControllerBase ctrl)
        {
            if (EventOnCurrencyLogItemFill != null)
            {
                // The row itself is passed along; the listener works out which record it needs and
                // fills it.
                EventOnCurrencyLogItemFill(ctrl);
            }
        }
    }
}

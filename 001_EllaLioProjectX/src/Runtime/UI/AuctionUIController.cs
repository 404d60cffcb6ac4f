/*
 * Drives the auction screen's top-level view: buy and sell tabs, sort button, currency texts,
 * stock-out check box and an item filter panel. After fields are bound, OnBindFiledsCompleted
 * instantiates the filter panel prefab under a placeholder, subscribes to its two events and
 * re-raises them through this controller's own events, so screen logic listens here rather than on
 * the filter controller. The Set methods map booleans to named visual states on state controllers,
 * and GetMainUIProcess and GetFilterPanelUIProcess return effect processes for callers to run. The
 * filter-related methods dereference m_itemFilterUICtrl, so they depend on OnBindFiledsCompleted
 * having run first.
 */
using UnityEngine;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;
using System;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AuctionUIController : UIControllerBase
    {
        public event Action<AuctionBuyItemFilterType> EventOnFilterChange;
        public event Action EventOnFilterPanelBackGroundButtonClick;

        /// <summary>
        /// Created in OnBindFiledsCompleted from the FilterPanel prefab; null before that.
        /// </summary>
        ItemFilterUIController m_itemFilterUICtrl;
        SystemDescriptionController m_descriptionCtrl;

        #region UI组件绑定

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_commonUIStateCtrl;

        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;

        [AutoBind("./BuyAndSellToggleGroup/BuyToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_buyButton;
        /// <summary>
        /// Same node as m_buyButton: the toggle object carries both the button and its state
        /// controller, and the sell and sort buttons are bound the same way.
        /// </summary>
        [AutoBind("./BuyAndSellToggleGroup/BuyToggle", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_buyButtonState;

        [AutoBind("./BuyAndSellToggleGroup/SellToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_sellButton;
        [AutoBind("./BuyAndSellToggleGroup/SellToggle", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_sellButtonState;
        [AutoBind("./BuyAndSellToggleGroup/SellToggle/RedImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_sellButtonRedPoint;

        [AutoBind("./SortButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_sortButton;
        [AutoBind("./SortButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_sortButtonState;

        [AutoBind("./SearchItemGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_searchItemGroup;

        [AutoBind("./SMoneyGroup/MoneyNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_tradeMoneyCount;
        [AutoBind("./CMoneyGroup/MoneyNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_bindMoneyCount;
        [AutoBind("./SMoneyGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_tradeAddButton;
        [AutoBind("./CMoneyGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_bindMoneyButton;

        [AutoBind("./SellItemPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_sellPanel;
        [AutoBind("./BuyItemPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_buyPanel;
        [AutoBind("./FilterPanelDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_filterPanelDummy;

        [AutoBind("./StockoutGroup/CheckGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_showZeroItemButtonStateCtrl;
        [AutoBind("./StockoutGroup/CheckGroup/FrameButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_showZeroItemButton;
        [AutoBind("./RefreshButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_refreshButton;

        #endregion

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call, so the base completion already sees it as true.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            m_searchItemGroup.gameObject.SetActive(false);

            var itemFilterPrefab = GetAssetInContainer<GameObject>("FilterPanel");
            var itemFilter = GameObject.Instantiate(itemFilterPrefab);
            // Passing false keeps the prefab's local layout relative to the placeholder instead of
            // preserving its world position.
            itemFilter.transform.SetParent(m_filterPanelDummy, false);
            // Controllers inside the new instance are created before GetComponent below looks for
            // the filter controller.
            PrefabControllerCreater.CreateAllControllers(itemFilter);

            m_itemFilterUICtrl = itemFilter.GetComponent<ItemFilterUIController>();
            m_itemFilterUICtrl.EventOnFilterChange += OnFilterChange;
            m_itemFilterUICtrl.EventOnBackGroundButtonClick += OnFilterPanelBackGroundButtonClick;

            // May be null if no child has this component, which is why SetCurrSystemFuncDescType
            // checks it before use.
            m_descriptionCtrl = GetComponentInChildren<SystemDescriptionController>();

            // Starts with both tabs unselected and the sort button in its "Down" state, jumping
            // there with no transition.
            SetBuyButtonState(false, true);
            SetSellButtonState(false, true);
            SetSortButtonState(false, true);
        }

        public void SetMoney(ulong tradeMoney, ulong bindMoney)
        {
            // The ulong parameters are already copies, so passing them by ref leaves the caller's
            // values untouched; both amounts use the zero-precision number format.
            m_tradeMoneyCount.text = StringFormatUtil.ConvertCurrencyToString(DigitFormatUtil.DigitFormatType.NumberWithZeroPrecision, ref tradeMoney);
            m_bindMoneyCount.text = StringFormatUtil.ConvertCurrencyToString(DigitFormatUtil.DigitFormatType.NumberWithZeroPrecision, ref bindMoney);
        }

        /// <summary>
        /// Keeps the tabs exclusive: true selects buy and clears sell, false the reverse, each with
        /// a transition since immediateComplete stays false.
        /// </summary>
        public void SetPanelState(bool isBuy)
        {
            SetBuyButtonState(isBuy);
            SetSellButtonState(!isBuy);
        }

        public void SetBuyButtonState(bool isSelect, bool immediateComplete = false)
        {
            m_buyButtonState.SetToUIStateExtra(isSelect ? "Select" : "Normal", immediateComplete);
        }

        public void SetSellButtonState(bool isSelect, bool immediateComplete = false)
        {
            m_sellButtonState.SetToUIStateExtra(isSelect ? "Select" : "Normal", immediateComplete);
        }

        public void SetSortButtonState(bool isOpen, bool immediateComplete = false)
        {
            m_sortButtonState.SetToUIStateExtra(isOpen ? "Up" : "Down", immediateComplete);
        }

        public void SetAllFilterButtonState(AuctionBuyItemFilterType filterType)
        {
            m_itemFilterUICtrl.SetAllFilterButtonState(filterType);
        }

        public bool IsFilterPanelShow()
        {
            return m_itemFilterUICtrl.IsFilterPanelShow();
        }

        public void SetSellItemRedPoint(bool showRedPoint)
        {
            m_sellButtonRedPoint.gameObject.SetActive(showRedPoint);
        }

        /// <summary>
        /// Maps true to the "Check" state and false to "NOCheck"; these names must match states
        /// defined on the state controller.
        /// </summary>
        public void ShowZeroItem(bool show)
        {
            m_showZeroItemButtonStateCtrl.SetToUIStateExtra(show ? "Check" : "NOCheck");
        }

        public void SetCurrSystemFuncDescType(ConfigData.SystemFuncDescType funcDescType)
        {
            if (m_descriptionCtrl != null)
            {
                m_descriptionCtrl.SetCurrSystemFuncDescType(funcDescType);
            }
        }

        #region 事件处理
        protected void OnFilterChange(AuctionBuyItemFilterType auctionBuyItemFilter)
        {
            // Raised only when something has subscribed; invoking the null delegate would throw.
            if (EventOnFilterChange != null)
            {
                EventOnFilterChange(auctionBuyItemFilter);
            }
        }

        protected void OnFilterPanelBackGroundButtonClick()
        {
            if (EventOnFilterPanelBackGroundButtonClick != null)
            {
                EventOnFilterPanelBackGroundButtonClick();
            }
        }
        #endregion

        /// <summary>
        /// Wraps a single effect entry that moves the root state controller to the given state into
        /// a parallel effect process; allowToRefreshSameState defaults to true.
        /// </summary>
        public CommonUIStateEffectProcess GetMainUIProcess(string state, bool isImmediate = false, bool allowToRefreshSameState = true)
        {
            UIPlayingEffectInfo Info = new UIPlayingEffectInfo(m_commonUIStateCtrl, state, isImmediate, allowToRefreshSameState);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[]
            {
                Info
            });
        }
        
        /// <summary>
        /// Delegates entirely to the filter controller, passing all three flags through unchanged.
        /// </summary>
        public CommonUIStateEffectProcess GetFilterPanelUIProcess(bool isShow, bool isImmediate, bool toFillLastState)
        {
            return m_itemFilterUICtrl.GetFilterUIProcess(isShow, isImmediate, toFillLastState);
        }
    }
}

/*
 * Runs the NPC shop main screen. Once binding completes, it instantiates five child panel prefabs
 * under their dummy transforms, keeps their controllers, and wires the button and toggle
 * listeners. Callers push state in through the setter methods (title, money, faction, which
 * toggles are offered, sort and filter display) and subscribe to the public events, which the
 * private handlers raise only when a subscriber exists. The selection state of the three rank
 * filter buttons is held here in three booleans: clicks flip them, and the sort panel reads them
 * when it refreshes. Re-enabling toggle input is deferred to a later update through
 * m_nextUpdateExecutor, which Update ticks.
 */
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Several paths are bound twice, once as a ButtonEx or ToggleEx and once as a
    /// CommonUIStateController on the same object, so input and visual state live on one node but
    /// are driven separately.
    /// </summary>
    public class NpcShopMainUIController : UIControllerBase
    {
        /// <summary>
        /// Bound to this controller's own root; GreatMainUIProcess plays "Show" or "Close" on it.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        [AutoBind("./TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_titleText;

        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_backButton;

        [AutoBind("./TitleMoneyGroup/MoneyIconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_moneyIconImage;

        [AutoBind("./TitleMoneyGroup/MoneyNumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_moneyNumberText;

        [AutoBind("./TitleMoneyGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_moneyAddButton;

        /// <summary>
        /// Same object as m_moneyAddButton; SetAddButtonState switches it between "Normal" and
        /// "Gray" while also setting the button's interactable flag.
        /// </summary>
        [AutoBind("./TitleMoneyGroup/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_addButtonStateUICtrl;

        [AutoBind("./BuyAndSellToggleGroup/BuyToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx m_buyItemToggle;

        [AutoBind("./BuyAndSellToggleGroup/ShipStoreSellToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx m_shipStoreSellToggle;

        /// <summary>
        /// Child of the ship sell toggle; only SetShipStoreSellToggleRedPointState shows or hides
        /// it.
        /// </summary>
        [AutoBind("./BuyAndSellToggleGroup/ShipStoreSellToggle/RedPoint", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_shipStoreSellToggleRedpoint;

        [AutoBind("./BuyAndSellToggleGroup/ItemStoreSellToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx m_itemStoreSellToggle;

        [AutoBind("./BuyAndSellToggleGroup/ItemStoreSellToggle/RedPoint", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_itemStoreSellToggleRedpoint;

        /// <summary>
        /// The three toggle state controllers share objects with the toggles above.
        /// </summary>
        [AutoBind("./BuyAndSellToggleGroup/BuyToggle", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_buyItemToggleCtrl;

        [AutoBind("./BuyAndSellToggleGroup/ShipStoreSellToggle", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_shipStoreSellToggleCtrl;

        [AutoBind("./BuyAndSellToggleGroup/ItemStoreSellToggle", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_itemStoreSellToggleCtrl;

        /// <summary>
        /// The four dummies from here down are empty parents; OnBindFiledsCompleted instantiates a
        /// prefab under each one.
        /// </summary>
        [AutoBind("./NpcShopItemCategoryToggleGroupDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_categoryToggleListTrans;

        [AutoBind("./NpcShopItemListDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_npcShopItemListTrans;

        [AutoBind("./NpcShopPrepareForBuyOrSellDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_npcShopSelectedItemListTrans;

        [AutoBind("./NpcShopBuyItemConfirmWndDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_npcShopBuyItemConfirmWndTrans;

        /// <summary>
        /// Used only as position anchors, read by GetItemSimpleInfoDummyPosition.
        /// </summary>
        [AutoBind("./ItemSimpleLeftDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemSimpleInfoLeftDummy;

        [AutoBind("./ItemSimpleRightDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemSimpleInfoRightDummy;

        #region 更新3.7需兼容UI
        /// <summary>
        /// The three sort state controllers take "SortUp", "SortDown" or "NoSort" in
        /// SetSortButtonSelectState.
        /// </summary>
        [AutoBind("./SortList/SortPanel/BGFrameImage/SortButtonPanel/SizeButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SizeSortButtonStateCtrl;

        [AutoBind("./SortList/SortPanel/BGFrameImage/SortButtonPanel/RareButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SubRankSortButtonStateCtrl;

        [AutoBind("./SortList/SortPanel/BGFrameImage/SortButtonPanel/PriceButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PriceSortButtonStateCtrl;

        [AutoBind("./SortList/SortPanel/BGFrameImage/SortButtonPanel/SizeButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SizeSortButton;

        [AutoBind("./SortList/SortPanel/BGFrameImage/SortButtonPanel/RareButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SubRankSortButton;

        [AutoBind("./SortList/SortPanel/BGFrameImage/SortButtonPanel/PriceButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx PriceSortButton;

        [AutoBind("./SortList/SortListButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SortListButton;

        [AutoBind("./SortList/SortListButton/TextShowAll", AutoBindAttribute.InitState.NotInit, false)]
        public Text SortListButtonText;

        [AutoBind("./SortList/SortPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SortListPanelStateCtrl;

        /// <summary>
        /// T1Button, T2Button and T3Button map to filter indices 0, 1 and 2 in
        /// SetFilterToggleListState and in EventOnItemFilterToggleValueChanged.
        /// </summary>
        [AutoBind("./SortList/SortPanel/BGFrameImage/T1", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx T1Button;

        [AutoBind("./SortList/SortPanel/BGFrameImage/T2", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx T2Button;

        [AutoBind("./SortList/SortPanel/BGFrameImage/T3", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx T3Button;

        /// <summary>
        /// The sort list's background image acts as a button, and its click raises
        /// EventOnSortListBgButtonClick.
        /// </summary>
        [AutoBind("./SortList/BgImages/BgImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SortListBgButton;

        /// <summary>
        /// These take "Unable", "Select" or "Unselect" in SetFilterToggleListState.
        /// </summary>
        [AutoBind("./SortList/SortPanel/BGFrameImage/T1", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController T1ButtonStateCtrl;

        [AutoBind("./SortList/SortPanel/BGFrameImage/T2", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController T2ButtonStateCtrl;

        [AutoBind("./SortList/SortPanel/BGFrameImage/T3", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController T3ButtonStateCtrl;
		#endregion

        /// <summary>
        /// Parent for the automatic sell box prefab, and the fifth dummy filled in
        /// OnBindFiledsCompleted.
        /// </summary>
        [AutoBind("./NpcShopAutomaticSellBoxDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform NpcShopAutomaticSellBoxDummy;

		[AutoBind("./CountryGroup/CountryNameText/CountryImage", AutoBindAttribute.InitState.NotInit, false)]
		public Image GrandFactionIconImage;

		[AutoBind("./CountryGroup/CountryNameText", AutoBindAttribute.InitState.NotInit, false)]
		public Text GrandFactionNameText;

		/// <summary>
		/// Bound to the same object as GrandFactionNameText, and the icon image is its child, so
		/// deactivating this group in SetGrandFactionInfo hides both the name and the icon.
		/// </summary>
		[AutoBind("./CountryGroup/CountryNameText", AutoBindAttribute.InitState.NotInit, false)]
		public GameObject GrandFactionGroup;

        /// <summary>
        /// These five controller fields are not auto-bound. OnBindFiledsCompleted sets them from
        /// the instantiated prefabs, and they are public so callers can reach each child panel.
        /// </summary>
        public NpcShopItemListUIController m_npcShopItemListCtrl;

        public NpcShopSelectedItemListUIController m_selectedItemListUICtrl;

        public NpcShopItemCategoryToggleListUIController m_categoryToggleListCtrl;

        public NpcShopBuyItemConfirmWndUIController m_npcShopBuyItemConfirmWndCtrl;

        public NpcShopAutomaticSellBoxUIController m_npcShopAutomaticSellBoxUIWndCtrl;

        /// <summary>
        /// Found with GetComponentInChildren, so it may be null; ShowOrHideSystemDescriptionButton
        /// checks for that.
        /// </summary>
        private SystemDescriptionController m_descriptionCtrl;

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call so the flag is already in place while the base
            // implementation runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // Each of the five blocks follows the same steps: load the prefab from the asset
            // container, instantiate it, parent it with worldPositionStays false so it keeps its
            // local layout relative to the dummy, create its controllers, then read the panel
            // controller from the instance root.
            var itemListPrefab = this.GetAssetInContainer<GameObject>("NpcShopItemListUIPrefab");
            var itemListGo = Instantiate(itemListPrefab);
            itemListGo.transform.SetParent(m_npcShopItemListTrans, false);
            PrefabControllerCreater.CreateAllControllers(itemListGo);
            m_npcShopItemListCtrl = itemListGo.GetComponent<NpcShopItemListUIController>();

            var selectedListPrefab = this.GetAssetInContainer<GameObject>("NpcShopPrepareForBuyOrSellUIPrefab");
            var selectedListGo = Instantiate(selectedListPrefab);
            selectedListGo.transform.SetParent(m_npcShopSelectedItemListTrans, false);
            PrefabControllerCreater.CreateAllControllers(selectedListGo);
            m_selectedItemListUICtrl = selectedListGo.GetComponent<NpcShopSelectedItemListUIController>();

            var categoryPrefab = this.GetAssetInContainer<GameObject>("NpcShopItemCategoryToggleGroupUIPrefab");
            var categoryGo = Instantiate(categoryPrefab);
            categoryGo.transform.SetParent(m_categoryToggleListTrans, false);
            PrefabControllerCreater.CreateAllControllers(categoryGo);
            m_categoryToggleListCtrl = categoryGo.GetComponent<NpcShopItemCategoryToggleListUIController>();

            var confirmWndPrefab = this.GetAssetInContainer<GameObject>("NpcShopBuyItemConfirmWindowUIPrefab");
            var confirmWndGo = Instantiate(confirmWndPrefab);
            confirmWndGo.transform.SetParent(m_npcShopBuyItemConfirmWndTrans, false);
            PrefabControllerCreater.CreateAllControllers(confirmWndGo);
            m_npcShopBuyItemConfirmWndCtrl = confirmWndGo.GetComponent<NpcShopBuyItemConfirmWndUIController>();

            var autoSellBoxPrefab = this.GetAssetInContainer<GameObject>("NpcShopAutomaticSellBoxUIPrefab");
            var autoSellBoxGo = Instantiate(autoSellBoxPrefab);
            // NpcShopAutomaticSellBoxDummy is already a Transform, so .transform returns the same
            // object.
            autoSellBoxGo.transform.SetParent(NpcShopAutomaticSellBoxDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(autoSellBoxGo);
            m_npcShopAutomaticSellBoxUIWndCtrl = autoSellBoxGo.GetComponent<NpcShopAutomaticSellBoxUIController>();

            // This runs after all five panels are parented, so the search covers their hierarchies
            // as well as this object's own.
            m_descriptionCtrl = GetComponentInChildren<SystemDescriptionController>();

            // The string arguments match the field names exactly; if a field is renamed, its
            // string must be renamed with it.
            SetButtonClickListener("m_backButton", OnBackButtonClick);
            SetToggleValueChangedListener("m_buyItemToggle", OnBuyItemToggleClick);
            SetToggleValueChangedListener("m_shipStoreSellToggle", OnShipStoreSellToggleClick);
            SetToggleValueChangedListener("m_itemStoreSellToggle", OnItemStoreSellToggleClick);

            SetButtonClickListener("SizeSortButton", OnSizeSortButtonClick);
            SetButtonClickListener("SubRankSortButton", OnSubRankSortButtonClick);
            SetButtonClickListener("PriceSortButton", OnPriceSortButtonClick);
            SetButtonClickListener("SortListButton", OnSortListButtonClick);
            SetButtonClickListener("T1Button", OnT1FilterToggleValueClick);
            SetButtonClickListener("T2Button", OnT2FilterToggleValueClick);
            SetButtonClickListener("T3Button", OnT3FilterToggleValueClick);
            SetButtonClickListener("SortListBgButton", OnSortListBgButtonClick);
            SetButtonClickListener("m_moneyAddButton", OnMoneyAddButtonClick);
        }

        /// <summary>
        /// Ticking every frame is what runs the actions queued by the Set...ToggleState methods,
        /// such as turning a toggle's interactable back on.
        /// </summary>
        void Update()
        {
            m_nextUpdateExecutor.Tick();
        }

        #region 各种状态下的UI播放逻辑

        /// <summary>
        /// Builds a one-entry effect list on the root state controller, choosing "Show" or "Close"
        /// from isShow and passing isImmediateComplete and allowToRefreshSameState through
        /// unchanged, then wraps it in a parallel-mode process that is returned to the caller.
        /// </summary>
        public UIProcess GreatMainUIProcess(bool isShow, bool isImmediateComplete, bool allowToRefreshSameState)
        {
            var playingInfos = new List<UIPlayingEffectInfo>
            {
                new UIPlayingEffectInfo(m_stateCtrl,
                    isShow ? "Show" : "Close",
                    isImmediateComplete,
                    allowToRefreshSameState)
            };
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, playingInfos.ToArray());
        }

        public void SetTitleText(string text)
        {
            m_titleText.text = text;
        }

        #endregion

		/// <summary>
		/// Only the seven listed factions show the group with an icon and a name. Any other value
		/// hides the group and leaves the previous sprite and text in place.
		/// </summary>
		public void SetGrandFactionInfo(ConfigData.GrandFaction faction, Dictionary<string,UnityEngine.Object> resDict)
		{
			if (faction == ConfigData.GrandFaction.GrandFaction_ECD ||
			    faction == ConfigData.GrandFaction.GrandFaction_NEF ||
			    faction == ConfigData.GrandFaction.GrandFaction_RS ||
			    faction == ConfigData.GrandFaction.GrandFaction_OE ||
			    faction == ConfigData.GrandFaction.GrandFaction_USG ||
			    faction == ConfigData.GrandFaction.GrandFaction_CIV ||
			    faction == ConfigData.GrandFaction.GrandFaction_TT)
			{
				UnityUtil.SetGameObjectActive(GrandFactionGroup, true);
				var forceIconResPath = CommonUIUtil.GetForceIconResPathByForceType(faction);
				// The sprite comes from the caller's resDict, looked up by the icon path for this
				// faction.
				GrandFactionIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, forceIconResPath, true);
				GrandFactionNameText.text = CommonUIUtil.GetFactionNameStrByForceType(faction, true);
			}
			else
			{
				UnityUtil.SetGameObjectActive(GrandFactionGroup, false);
			}
		}

        /// <summary>
        /// The icon path is built by treating the currency as a currency-type store item, with its
        /// enum value as the id. The amount is printed with plain ulong ToString and no digit
        /// grouping, so 1234567 shows as "1234567".
        /// </summary>
        public void SetCurrMoneyInfo(CurrencyType moneyType , ulong moneyNum,Dictionary<string, UnityEngine.Object> resDict)
        {
            var iconResPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency, (int)moneyType);
            m_moneyIconImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, iconResPath, true);
            m_moneyNumberText.text = moneyNum.ToString();
        }

        #region bar上购买商城物品Toggle的处理

        /// <summary>
        /// When valid, the toggle is shown and reset to off, and interactable is set back to true
        /// only on a later update. When invalid, the toggle is just hidden, and its isOn and
        /// interactable values are left as they were.
        /// </summary>
        public void SetBuyItemToggleState(bool isValid)
        {
            if (isValid)
            {
                UnityUtil.SetGameObjectActive(m_buyItemToggle.gameObject, true);
                // If forcing isOn to false raises a value change, OnBuyItemToggleClick ignores it
                // because it reacts only to isOn true, so no selection event fires.
                m_buyItemToggle.isOn = false;
                // Queued on the executor instead of set here, so it takes effect when Update next
                // ticks it.
                m_nextUpdateExecutor.AddNextUpdateExecution(delegate { m_buyItemToggle.interactable = true;});
            }
            else
            {
                UnityUtil.SetGameObjectActive(m_buyItemToggle.gameObject, false);
            }
        }
        #endregion

        /// <summary>
        /// Input and look change together: true gives an interactable button in "Normal", and false
        /// gives a non-interactable button in "Gray".
        /// </summary>
        public void SetAddButtonState(bool isEnable)
	    {
		    if (isEnable)
		    {
			    m_moneyAddButton.interactable = true;
			    m_addButtonStateUICtrl.SetToUIStateExtra("Normal", false, true, null);
		    }
		    else
		    {
			    m_moneyAddButton.interactable = false;
				m_addButtonStateUICtrl.SetToUIStateExtra("Gray", false, true, null);
		    }
	    }

        #region bar上回收舰船物品Toggle的处理

        /// <summary>
        /// Same pattern as SetBuyItemToggleState: show, reset to off, and re-enable input on a
        /// later update, or just hide.
        /// </summary>
        public void SetShipStoreSellToggleState(bool isValid)
        {
            if (isValid)
            {
                UnityUtil.SetGameObjectActive(m_shipStoreSellToggle.gameObject, true);
                m_shipStoreSellToggle.isOn = false;
                m_nextUpdateExecutor.AddNextUpdateExecution(delegate { m_shipStoreSellToggle.interactable = true;});
            }
            else
            {
                UnityUtil.SetGameObjectActive(m_shipStoreSellToggle.gameObject, false);
            }
        }

        /// <summary>
        /// The red point's visibility is set independently of whether the toggle itself is shown.
        /// </summary>
        public void SetShipStoreSellToggleRedPointState(bool enable)
        {
            UnityUtil.SetGameObjectActive(m_shipStoreSellToggleRedpoint, enable);
        }

        #endregion

        #region bar上回收物品Toggle的处理

        /// <summary>
        /// Same show, reset and deferred re-enable pattern, applied to the item sell toggle.
        /// </summary>
        public void SetItemStoreSellToggleState(bool isValid)
        {
            if (isValid)
            {
                UnityUtil.SetGameObjectActive(m_itemStoreSellToggle.gameObject, true);
                m_itemStoreSellToggle.isOn = false;
                m_nextUpdateExecutor.AddNextUpdateExecution(delegate { m_itemStoreSellToggle.interactable = true; });
            }
            else
            {
                UnityUtil.SetGameObjectActive(m_itemStoreSellToggle.gameObject, false);
            }
        }

        public void SetItemStoreSellToggleRedPointState(bool enable)
        {
            UnityUtil.SetGameObjectActive(m_itemStoreSellToggleRedpoint, enable);
        }

        #endregion

        /// <summary>
        /// World position of the instantiated item list panel's root, not of its dummy parent.
        /// </summary>
        public Vector3 GetNpcShopItemListPanelPosition()
        {
            return m_npcShopItemListCtrl.transform.position;
        }

        /// <summary>
        /// true returns the left anchor's world position, and false returns the right one.
        /// </summary>
        public Vector3 GetItemSimpleInfoDummyPosition(bool onLeft)
        {
            if (onLeft)
            {
                return ItemSimpleInfoLeftDummy.transform.position;
            }
            return ItemSimpleInfoRightDummy.transform.position;
        }

        #region 更新3.7需兼容的排序

        /// <summary>
        /// Reads indices 0, 1 and 2, so the array needs at least three entries. A disabled button
        /// shows "Unable" whatever its stored selection is; an enabled one shows "Select" or
        /// "Unselect" from its boolean. For example, with {true, false, true} and T1 deselected, T1
        /// shows "Unselect", T2 "Unable" and T3 "Select". The stored booleans are never changed
        /// here.
        /// </summary>
        public void SetFilterToggleListState(bool[] m_filterStateList)
        {
            T1Button.interactable = m_filterStateList[0];
            if (!T1Button.interactable)
            {
                T1ButtonStateCtrl.SetToUIStateExtra("Unable", false, true, null);
            }
            else
            {
                T1ButtonStateCtrl.SetToUIStateExtra(m_isT1ButtonSelect ? "Select" : "Unselect", false, true, null);
            }

            T2Button.interactable = m_filterStateList[1];
            if (!T2Button.interactable)
            {
                T2ButtonStateCtrl.SetToUIStateExtra("Unable", false, true, null);
            }
            else
            {
                T2ButtonStateCtrl.SetToUIStateExtra(m_isT2ButtonSelect ? "Select" : "Unselect", false, true, null);
            }

            T3Button.interactable = m_filterStateList[2];
            if (!T3Button.interactable)
            {
                T3ButtonStateCtrl.SetToUIStateExtra("Unable", false, true, null);
            }
            else
            {
                T3ButtonStateCtrl.SetToUIStateExtra(m_isT3ButtonSelect ? "Select" : "Unselect", false, true, null);
            }
        }

        /// <summary>
        /// All three rank filters start selected, and ResetFilterSelectState returns them to this
        /// default.
        /// </summary>
        private bool m_isT1ButtonSelect = true;

        private bool m_isT2ButtonSelect = true;

        private bool m_isT3ButtonSelect = true;

        /// <summary>
        /// Only the three rank filter values are handled, and any other filter is ignored. This
        /// only stores the value; the buttons change appearance the next time
        /// SetFilterToggleListState runs.
        /// </summary>
        public void SetFilterSelectState(NpcShopMainUITask.NpcShopItemFilter filterType, bool isSelect)
        {
            switch (filterType)
            {
                case NpcShopMainUITask.NpcShopItemFilter.RankFilter_T1:
                    m_isT1ButtonSelect = isSelect;
                    break;
                case NpcShopMainUITask.NpcShopItemFilter.RankFilter_T2:
                    m_isT2ButtonSelect = isSelect;
                    break;
                case NpcShopMainUITask.NpcShopItemFilter.RankFilter_T3:
                    m_isT3ButtonSelect = isSelect;
                    break;
            }
        }

        /// <summary>
        /// Like SetFilterSelectState, this only resets the stored values and does not refresh the
        /// button visuals.
        /// </summary>
        public void ResetFilterSelectState()
        {
            m_isT1ButtonSelect = true;
            m_isT2ButtonSelect = true;
            m_isT3ButtonSelect = true;
        }

        /// <summary>
        /// For each up or down sort, the matching button shows "SortUp" or "SortDown" and the other
        /// two show "NoSort". DefaultIdUp, and any value not listed, leaves all three buttons as
        /// they were.
        /// </summary>
        public void SetSortButtonSelectState(NpcShopMainUITask.NpcShopSortType sortType)
        {
            switch (sortType)
            {
                case NpcShopMainUITask.NpcShopSortType.DefaultIdUp:
                    break;
                case NpcShopMainUITask.NpcShopSortType.SubRankTypeUp:
                    SubRankSortButtonStateCtrl.SetToUIStateExtra("SortUp", false, true, null);
                    SizeSortButtonStateCtrl.SetToUIStateExtra("NoSort", false, true, null);
                    PriceSortButtonStateCtrl.SetToUIStateExtra("NoSort", false, true, null);
                    break;
                case NpcShopMainUITask.NpcShopSortType.SubRankTypeDown:
                    SubRankSortButtonStateCtrl.SetToUIStateExtra("SortDown", false, true, null);
                    SizeSortButtonStateCtrl.SetToUIStateExtra("NoSort", false, true, null);
                    PriceSortButtonStateCtrl.SetToUIStateExtra("NoSort", false, true, null);
                    break;
                case NpcShopMainUITask.NpcShopSortType.PickSizeUp:
                    SizeSortButtonStateCtrl.SetToUIStateExtra("SortUp", false, true, null);
                    SubRankSortButtonStateCtrl.SetToUIStateExtra("NoSort", false, true, null);
                    PriceSortButtonStateCtrl.SetToUIStateExtra("NoSort", false, true, null);
                    break;
                case NpcShopMainUITask.NpcShopSortType.PickSizeDown:
                    SizeSortButtonStateCtrl.SetToUIStateExtra("SortDown", false, true, null);
                    SubRankSortButtonStateCtrl.SetToUIStateExtra("NoSort", false, true, null);
                    PriceSortButtonStateCtrl.SetToUIStateExtra("NoSort", false, true, null);
                    break;
                case NpcShopMainUITask.NpcShopSortType.PriceUp:
                    PriceSortButtonStateCtrl.SetToUIStateExtra("SortUp", false, true, null);
                    SubRankSortButtonStateCtrl.SetToUIStateExtra("NoSort", false, true, null);
                    SizeSortButtonStateCtrl.SetToUIStateExtra("NoSort", false, true, null);
                    break;
                case NpcShopMainUITask.NpcShopSortType.PriceDown:
                    PriceSortButtonStateCtrl.SetToUIStateExtra("SortDown", false, true, null);
                    SubRankSortButtonStateCtrl.SetToUIStateExtra("NoSort", false, true, null);
                    SizeSortButtonStateCtrl.SetToUIStateExtra("NoSort", false, true, null);
                    break;
            }
        }

        /// <summary>
        /// An up sort and its down sort share one label, so the text names only the sort category,
        /// with "All" used for DefaultIdUp. An unlisted value leaves the text unchanged.
        /// </summary>
        public void SetSortStateText(NpcShopMainUITask.NpcShopSortType sortType)
        {
            switch (sortType)
            {
                case NpcShopMainUITask.NpcShopSortType.DefaultIdUp:
                    SortListButtonText.text =
                        StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcShopSortTypeStr_All);
                    break;
                case NpcShopMainUITask.NpcShopSortType.SubRankTypeUp:
                case NpcShopMainUITask.NpcShopSortType.SubRankTypeDown:
                    SortListButtonText.text =
                        StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcShopSortTypeStr_SubRank);
                    break;
                case NpcShopMainUITask.NpcShopSortType.PickSizeUp:
                case NpcShopMainUITask.NpcShopSortType.PickSizeDown:
                    SortListButtonText.text =
                        StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcShopSortTypeStr_Size);
                    break;
                case NpcShopMainUITask.NpcShopSortType.PriceUp:
                case NpcShopMainUITask.NpcShopSortType.PriceDown:
                    SortListButtonText.text =
                        StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcShopSortTypeStr_Price);
                    break;
            }
        }

        /// <summary>
        /// The open or close state is always applied. Text, sort buttons and filter buttons are
        /// refreshed only when opening with a non-null filterStateList, so opening without one
        /// keeps whatever was last applied.
        /// </summary>
        public void ShowOrHideSortListPanel(bool isShow, NpcShopMainUITask.NpcShopSortType type = NpcShopMainUITask.NpcShopSortType.DefaultIdUp, bool[] filterStateList = null)
        {
            SortListPanelStateCtrl.SetToUIStateExtra(isShow ? "PanelOpen" : "PanelClose", false, true, null);

            if (isShow && filterStateList != null)
            {
                SetSortStateText(type);
                SetSortButtonSelectState(type);
                SetFilterToggleListState(filterStateList);
            }
        }

        #endregion

        /// <summary>
        /// Reaches into the sell box panel's own scroll view state controller instead of a field of
        /// this class.
        /// </summary>
        public void SetAutomaticItemUIState(bool isShow)
        {
            m_npcShopAutomaticSellBoxUIWndCtrl.UIScrollViewStateCtrl.SetToUIStateExtra(isShow ? "Show" : "Close", false, true, null);
        }

        /// <summary>
        /// Does nothing when no SystemDescriptionController was found under this object.
        /// </summary>
        public void ShowOrHideSystemDescriptionButton(bool isShow)
        {
            if (m_descriptionCtrl != null)
            {
                m_descriptionCtrl.ShowOrHideButton(isShow);
            }
        }

        #region 事件处理相关

        /// <summary>
        /// Each private handler below invokes its event only when it is non-null, so raising an
        /// event with no subscribers does nothing.
        /// </summary>
        public event Action EventOnBackButtonClick = null;
        public event Action EventOnBuyItemToggleSelected = null;
        public event Action EventOnShipStoreSellToggleSelected = null;
		public event Action EventOnItemStoreSellToggleSelected = null;

        // 更新3.7兼容
        public event Action EventOnSizeSortButtonClick = null;
        public event Action EventOnSubRankSortButtonClick = null;
        public event Action EventOnPriceSortButtonClick = null;
        public event Action EventOnSortListButtonClick = null;
        /// <summary>
        /// The int is the filter index (0 for T1, 1 for T2, 2 for T3), and the bool is that
        /// filter's selection after the click.
        /// </summary>
        public event Action<int, bool> EventOnItemFilterToggleValueChanged = null;
        public event Action EventOnSortListBgButtonClick = null;
        public event Action EventOnAddMoneyClick = null;

        private void OnSortListBgButtonClick(UIControllerBase ctrl)
        {
            if (EventOnSortListBgButtonClick != null)
            {
                EventOnSortListBgButtonClick();
            }
        }

        private void OnPriceSortButtonClick(UIControllerBase ctrl)
        {
            if (EventOnPriceSortButtonClick != null)
            {
                EventOnPriceSortButtonClick();
            }
        }

        private void OnSizeSortButtonClick(UIControllerBase ctrl)
        {
            if (EventOnSizeSortButtonClick != null)
            {
                EventOnSizeSortButtonClick();
            }
        }

        private void OnSubRankSortButtonClick(UIControllerBase ctrl)
        {
            if (EventOnSubRankSortButtonClick != null)
            {
                EventOnSubRankSortButtonClick();
            }
        }

        private void OnSortListButtonClick(UIControllerBase ctrl)
        {
            if (EventOnSortListButtonClick != null)
            {
                EventOnSortListButtonClick();
            }
        }

        /// <summary>
        /// The stored selection is flipped before the event is raised, so subscribers get the new
        /// value, for example true becomes false and (0, false) is sent. The flip happens even with
        /// no subscriber, and the button's look is not updated here.
        /// </summary>
        private void OnT1FilterToggleValueClick(UIControllerBase ctrl)
        {
            m_isT1ButtonSelect = !m_isT1ButtonSelect;
            if (EventOnItemFilterToggleValueChanged != null)
            {
                EventOnItemFilterToggleValueChanged(0, m_isT1ButtonSelect);
            }
        }

        /// <summary>
        /// Same flip-then-raise order as T1, reported as index 1.
        /// </summary>
        private void OnT2FilterToggleValueClick(UIControllerBase ctrl)
        {
            m_isT2ButtonSelect = !m_isT2ButtonSelect;
            if (EventOnItemFilterToggleValueChanged != null)
            {
                EventOnItemFilterToggleValueChanged(1, m_isT2ButtonSelect);
            }
        }

        /// <summary>
        /// Same flip-then-raise order as T1, reported as index 2.
        /// </summary>
        private void OnT3FilterToggleValueClick(UIControllerBase ctrl)
        {
            m_isT3ButtonSelect = !m_isT3ButtonSelect;
            if (EventOnItemFilterToggleValueChanged != null)
            {
                EventOnItemFilterToggleValueChanged(2, m_isT3ButtonSelect);
            }
        }

        private void OnBackButtonClick(UIControllerBase ctrl)
        {
            if (EventOnBackButtonClick != null)
            {
                EventOnBackButtonClick();
            }
        }

        /// <summary>
        /// Only a change to on raises the event; turning the toggle off is ignored.
        /// </summary>
        private void OnBuyItemToggleClick(UIControllerBase ctrl, bool isOn)
        {
            if (isOn && EventOnBuyItemToggleSelected != null)
            {
                EventOnBuyItemToggleSelected();
            }
        }

        /// <summary>
        /// Same on-only rule as the buy toggle.
        /// </summary>
        private void OnShipStoreSellToggleClick(UIControllerBase ctrl, bool isOn)
        {
            if (isOn && EventOnShipStoreSellToggleSelected != null)
            {
                EventOnShipStoreSellToggleSelected();
            }
        }

        /// <summary>
        /// Same on-only rule as the buy toggle.
        /// </summary>
        private void OnItemStoreSellToggleClick(UIControllerBase ctrl, bool isOn)
        {
            if (isOn && EventOnItemStoreSellToggleSelected != null)
            {
                EventOnItemStoreSellToggleSelected();
            }
        }

        /// <summary>
        /// Raises EventOnAddMoneyClick when it has a subscriber. SetAddButtonState(false) sets the
        /// button's interactable to false.
        /// </summary>
        private void OnMoneyAddButtonClick(UIControllerBase ctrl)
        {
	        if (EventOnAddMoneyClick != null)
	        {
		        EventOnAddMoneyClick();
	        }
        }

        #endregion
    }
}

/*
 * Builds a ship hangar assignment screen and relays its input to outside listeners.
 * OnBindFiledsCompleted creates four child panels from prefabs and places each under a bound dummy
 * node: a store item list, a simple item info panel, a type filter panel and a guild flagship
 * unpack confirmation. It keeps their controllers in public fields. Events from the filter panel
 * and the type dropdown are forwarded through this class's own events, and each is raised only
 * when a listener is attached. Methods that use the child controllers need OnBindFiledsCompleted
 * to have run first, and it needs the AutoBind fields to be set.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ShipHangarAssignUIController : UIControllerBase
    {
        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call, so the flag is already true if the base implementation
            // reads it.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            //初始化仓库物体列表UI
            var go = GetAssetInContainer<GameObject>("ItemStoreListUIPrefab");
            // Instantiate clones the prefab, so the shared asset from the container stays
            // unchanged.
            var newGo = GameObject.Instantiate(go);
            // Passing false to SetParent keeps the prefab's local transform values, so the list is
            // placed relative to the dummy rather than keeping its world position.
            newGo.transform.SetParent(ItemStoreListDummy.transform, false);
            // Runs before the controller is fetched, so the calls that follow act on a controller
            // the prefab helper has already set up.
            PrefabControllerCreater.CreateAllControllers(newGo);
            this.m_itemStoreListUICtrl = newGo.GetComponent<ItemStoreListUIController>();
            // Builds a pool of 24 list entries at the start.
            this.m_itemStoreListUICtrl.CreateItemListPool(24);
            this.m_itemStoreListUICtrl.ShowStoreSpaceAndDropdownRegion(false, false, false, string.Empty);
            this.m_itemStoreListUICtrl.ShowItemTypeToggleGroup(false, false);
            // The size descriptor on the dummy is optional. If it is missing, InitItemListSize is
            // skipped and the list keeps the size from its prefab.
            var strSeSize = this.ItemStoreListDummy.GetComponent<ItemStoreListSizeDesc>();
            if (null != strSeSize)
            {
                this.m_itemStoreListUICtrl.InitItemListSize(strSeSize);
            }
            //初始化商品简易详情UI
            var goInfo = GetAssetInContainer<GameObject>("ItemSimpleInfoUIPrefab");
            var newGoInfo = GameObject.Instantiate(goInfo);
            newGoInfo.transform.SetParent(ItemSimpleInfoUIPanelDummy.transform, false);
            // Resets the position so the info panel sits exactly on its dummy node.
            newGoInfo.transform.localPosition = UnityEngine.Vector3.zero;
            PrefabControllerCreater.CreateAllControllers(newGoInfo);
            this.m_itemSimpleInfoCtrl = newGoInfo.GetComponent<ItemSimpleInfoUIController>();
            GraphicSettingHelper.MarginAdjustHorizontal(m_marginTransform);

            //初始化货仓排序（物品类型）过滤器
            var goFilter = GetAssetInContainer<GameObject>("AuctionItemFilterUIPrefab");
            var newGoFilter = GameObject.Instantiate(goFilter);
            newGoFilter.transform.SetParent(this.m_filterPanelDummy, false);
            PrefabControllerCreater.CreateAllControllers(newGoFilter);
            this.m_itemFilterUICtrl = newGoFilter.GetComponent<ItemFilterUIController>();
            // These two handlers only forward the calls to this class's own events of the same
            // meaning.
            this.m_itemFilterUICtrl.EventOnFilterChange += this.OnFilterChange;
            this.m_itemFilterUICtrl.EventOnBackGroundButtonClick += this.OnFilterPanelBackGroundButtonClick;

            //初始化物品类型下拉框
            this.m_typeFilterDropDown.onValueChanged.AddListener(this.OnTypeDropDownValueChanged);

            // The confirmation panel is created here but starts hidden.
            var goFlagship = GetAssetInContainer<GameObject>("GuildFlagShipUnpackConfrimUIPrefab");
            var newGoFlagShip = GameObject.Instantiate(goFlagship);
            newGoFlagShip.transform.SetParent(this.m_GuildUnpackComfirmDumy, false);
            PrefabControllerCreater.CreateAllControllers(newGoFlagShip);
            m_GuildUnpackComfirmUICtrl = newGoFlagShip.GetComponent<GuildFlagShipUnpackConfirmUIController>();
            m_GuildUnpackComfirmUICtrl.Hide(true);
        }

        /// <summary>
        /// 设置个人与仓库
        /// </summary>
        /// <param name="isGuildHangar"></param>
        public void SetUIMode(bool isGuildHangar)
        {
            // Switches between two named UI states. true picks "GuildFlagShipHangar" and false
            // picks "ShipHangar".
            this.m_stateCtrl.SetToUIStateExtra(isGuildHangar ? "GuildFlagShipHangar" : "ShipHangar", false, false);
        }

        /// <summary>
        /// 初始化货仓物品类型选项
        /// </summary>
        /// <param name="menuList"></param>
        public void InitTypeFilterDropDownList(List<string> menuList)
        {
            // Clear followed by AddOptions replaces the whole list instead of adding to it, and
            // RefreshShownValue updates the caption to match the new options.
            this.m_typeFilterDropDown.options.Clear();
            this.m_typeFilterDropDown.AddOptions(menuList);
            this.m_typeFilterDropDown.RefreshShownValue();
            this.ResetSetTypeFilterDropDownValue();
        }

        /// <summary>
        /// 重置菜单选择
        /// </summary>
        public void ResetSetTypeFilterDropDownValue()
        {
            // Unity's Dropdown raises onValueChanged only when the value actually changes and the
            // list has options. Moving from index 2 to 0 raises
            // EventOnTypeDropDownValueChanged(0). Staying at 0, or having an empty list, raises
            // nothing.
            this.m_typeFilterDropDown.value = 0;
        }

        public UnityEngine.Vector3 GetItemSimpleInfoPos()
        {
            // Returns the origin no matter where the info panel actually is.
            return UnityEngine.Vector3.zero;
        }
        /// <summary>
        /// 显示详情面板
        /// </summary>
        /// <param name="isshow"></param>
        public void ShowItemSimpleInfoPanel(bool isshow)
        {
            // Both branches use the same flags and differ only in the target state, "Show" or
            // "Close".
            if (isshow)
            {
                this.ItemSimpleInfoBGStateCtrl.SetToUIStateExtra("Show", false, true);
            }
            else
            {
                this.ItemSimpleInfoBGStateCtrl.SetToUIStateExtra("Close", false, true);
            }
        }
        public void SetItemStoreFilterName(string name)
        {
            FilterButtonText.text = name;
        }
        /// <summary>
        /// 类型过滤选框动画
        /// </summary>
        /// <param name="isShow"></param>
        /// <param name="isImmediate"></param>
        /// <param name="allowToRefreshSameState"></param>
        /// <returns></returns>
        public CommonUIStateEffectProcess GetFilterPanelUIProcess(bool isShow, bool isImmediate = false, bool allowToRefreshSameState = true)
        {
            // Returns null when the filter controller has not been created yet, so callers must
            // check the returned process for null.
            if (null == this.m_itemFilterUICtrl)
            {
                Debug.LogError("WeaponEquipSetUIController ::GetFilterPanelUIProcess Get  m_itemFilterUICtrl is null");
                return null;
            }
            // The "Shade" state name is passed to the filter controller together with the caller's
            // flags.
            return this.m_itemFilterUICtrl.GetFilterUIProcess(isShow, isImmediate, allowToRefreshSameState, "Shade");
        }
        /// <summary>
        /// 设置类型过滤器开关状态
        /// </summary>
        /// <param name="isOpen"></param>
        public void SetSortButtonState(bool isOpen, bool immediateComplete = false)
        {
            // One open flag drives two things: the button state ("Up" when open, "Down" when
            // closed) and whether the mask object is active.
            FilterButtonState.SetToUIStateExtra(isOpen ? "Up" : "Down", immediateComplete, false);
            FilterMaskImage.SetActive(isOpen);
        }
        public void SetAllFilterButtonState(AuctionBuyItemFilterType filterType)
        {
            // There is no null check here, unlike GetFilterPanelUIProcess, so this needs
            // OnBindFiledsCompleted to have run.
            this.m_itemFilterUICtrl.SetAllFilterButtonState(filterType);
        }
        protected void OnFilterChange(AuctionBuyItemFilterType auctionBuyItemFilter)
        {
            // Forwards the filter type chosen in the child filter panel without changing it.
            if (null != this.EventOnFilterChange)
            {
                this.EventOnFilterChange(auctionBuyItemFilter);
            }
        }
        protected void OnFilterPanelBackGroundButtonClick()
        {
            if (null != this.EventOnFilterPanelBackGroundButtonClick)
            {
                this.EventOnFilterPanelBackGroundButtonClick();
            }
        }
        /// <summary>
        /// “太空仓库空空如也“节点显示状态
        /// </summary>
        /// <param name="isShow"></param>
        public void SetNoItemPanelState(bool isShow)
        {
            // Shows or hides the node shown when the store has no items.
            this.NoItemRoot.SetActive(isShow);
        }

        public RectTransform GetFirstItemRect()
        {
            // Passes the call to the store list controller, which is created in
            // OnBindFiledsCompleted.
            return m_itemStoreListUICtrl.GetFirstItemRect();
        }

        /// <summary>
        /// 获取物品列表所在坐标
        /// </summary>
        /// <returns></returns>
        public UnityEngine.Vector3 GetItemListPos()
        {
            return UnityEngine.Vector3.zero;
        }

        public event Action EventOnGoShopButtonClick;

        /// <summary>
        /// The controller argument is ignored. Only the parameterless event is raised.
        /// </summary>
        private void OnGoShopButtonClick(UIControllerBase uCtrl)
        {
            if (null != this.EventOnGoShopButtonClick)
            {
                this.EventOnGoShopButtonClick();
            }
        }

        public event Action EventOnGoTradingPlaceButtonClick;

        private void OnGoTradingPlaceButtonClick(UIControllerBase uCtrl)
        {
            if (null != this.EventOnGoTradingPlaceButtonClick)
            {
                this.EventOnGoTradingPlaceButtonClick();
            }
        }

        public event Action<int> EventOnTypeDropDownValueChanged;

        /// <summary>
        /// Receives the new dropdown index, which is the position in the list given to
        /// InitTypeFilterDropDownList, and passes it on unchanged.
        /// </summary>
        private void OnTypeDropDownValueChanged(int index)
        {
            if (null != this.EventOnTypeDropDownValueChanged)
            {
                this.EventOnTypeDropDownValueChanged(index);
            }
        }

        /// <summary>
        /// These four controllers are assigned in OnBindFiledsCompleted and stay null until it
        /// runs.
        /// </summary>
        public ItemSimpleInfoUIController m_itemSimpleInfoCtrl;
        public ItemStoreListUIController m_itemStoreListUICtrl;
        public ItemFilterUIController m_itemFilterUICtrl;
        public GuildFlagShipUnpackConfirmUIController m_GuildUnpackComfirmUICtrl;

        /// <summary>
        /// The same "./Margin" node is bound twice, once as a RectTransform for margin adjustment
        /// and once as the state controller used by SetUIMode.
        /// </summary>
        [AutoBind("./Margin", AutoBindAttribute.InitState.NotInit, false)]
        private RectTransform m_marginTransform;
        [AutoBind("./Margin", AutoBindAttribute.InitState.NotInit, false)]
        private CommonUIStateController m_stateCtrl;

        [AutoBind("./Margin/NoItemPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject NoItemRoot;
        [AutoBind("./BackGroundButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button BackGroundButton;
        [AutoBind("./Margin/FilterMask", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject FilterMaskImage;
        [AutoBind("./Margin/ItemStorePanel/FilterButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx FilterButton;
        /// <summary>
        /// Bound to the same node as FilterButton, so that SetSortButtonState can switch its state.
        /// </summary>
        [AutoBind("./Margin/ItemStorePanel/FilterButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController FilterButtonState;
        [AutoBind("./Margin/ItemStorePanel/FilterButton/TextShowAll", AutoBindAttribute.InitState.NotInit, false)]
        public Text FilterButtonText;

        [AutoBind("./Margin/FilterPanelDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_filterPanelDummy;
        [AutoBind("./Margin/GuildUnpackComfirmDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_GuildUnpackComfirmDumy;
        [AutoBind("./Margin/ItemStorePanel/TypeFilterDropdown", AutoBindAttribute.InitState.NotInit, false)]
        public Dropdown m_typeFilterDropDown;

        [AutoBind("./Margin/ItemStorePanel/ItemStoreListDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemStoreListDummy;
        [AutoBind("./Margin/ItemSimpleInfoUIPanelDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemSimpleInfoUIPanelDummy;
        /// <summary>
        /// Shares its node with ItemSimpleInfoUIPanelDummy. It drives the Show and Close states,
        /// while the dummy is the parent of the info panel.
        /// </summary>
        [AutoBind("./Margin/ItemSimpleInfoUIPanelDummy", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ItemSimpleInfoBGStateCtrl;
        [AutoBind("./Margin/Buttons/ChooseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ChooseButton;

        /// <summary>
        /// Raised by OnFilterChange whenever the child filter panel reports a new filter type.
        /// </summary>
        public event Action<AuctionBuyItemFilterType> EventOnFilterChange;

        public event Action EventOnFilterPanelBackGroundButtonClick;
    }
}

/*
 * Hosts two child panels, an item store list and a simple info panel, by instantiating their
 * prefabs under two placeholder transforms once the auto-bound fields are ready.
 * UpdateItemStoreList caches the item list and resource dictionary, passes them to the list
 * controller, then shows or hides the info panel for the selected index. UpdateSingleSelectItem
 * reads the cached list, so it depends on UpdateItemStoreList having run first. Clicks from the
 * list and from the info panel's buttons are raised again through this controller's own events.
 * GetItemListUIProcess drives the whole group between its "Show" and "Close" states.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildItemListUIController : UIControllerBase
    {
        /// <summary>
        /// Tab categories for the guild store; the menu tree uses these values as dictionary keys
        /// and casts each category item's MenuItemData back to this type.
        /// </summary>
        public enum GuildStoreTabType
        {
            All,
            SpaceShip,
            Weapon,
            Ammo,
            Device,
            Component,
            Building,
            Flagship,
            Other,

            Max,
        }
        
        #region AutoBind Fields

        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController ItemGroupStateCtrl;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController ItemGroupCommonUIStateController;

        [AutoBind("./ItemStoreListDummy", AutoBindAttribute.InitState.NotInit)]
        public RectTransform ItemStoreListDummy;

        [AutoBind("./ItemSimpleInfoDummy", AutoBindAttribute.InitState.NotInit)]
        public RectTransform ItemSimpleInfoDummy;

        #endregion

        private const string ItemStoreListAssetName = "ItemStoreList";
        private const string ItemSimpleInfoAssetName = "ItemSimpleInfoUIPrefab";

        private ItemSimpleInfoUIController m_itemSimpleInfoUICtrl;
        private ItemStoreListUIController m_itemStoreListUICtrl;
        private List<ILBStoreItemClient> m_cachedItemList;
        private Dictionary<string, UnityEngine.Object> m_cachedResDict;

        /// <summary>
        /// Only builds the process, playing "Show" or "Close" on ItemGroupStateCtrl, and the caller
        /// has to run it; the two flags are passed unchanged into the effect info.
        /// </summary>
        public UIProcess GetItemListUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            UIProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(
                UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(ItemGroupStateCtrl, isShow ? "Show" : "Close", isImmediateComplete, allowToRefreshSameState)
            );
            return process;
        }

        /// <summary>
        /// Stores references to the caller's list and dictionary rather than copies, so the info
        /// panel later reads whatever those collections then hold.
        /// </summary>
        public void UpdateItemStoreList(List<ILBStoreItemClient> itemList, Dictionary<string, UnityEngine.Object> resDict, int startIndex = 0, int selectedIndex = -1)
        {
            m_cachedResDict = resDict;
            m_cachedItemList = itemList;

            // The list is refreshed before the info panel, and the panel is shown or hidden from
            // the same selectedIndex; the default of -1 fails the range check and hides the panel.
            m_itemStoreListUICtrl.UpdateItemStoreList(itemList, resDict, startIndex, selectedIndex);
            UpdateIemSimpleInfo(selectedIndex);
        }

        /// <summary>
        /// Reuses m_cachedItemList and m_cachedResDict from the last UpdateItemStoreList call; for
        /// example, index 2 against a cached list of five items shows the third item.
        /// </summary>
        public void UpdateSingleSelectItem(int selectIndex)
        {
            m_itemStoreListUICtrl.UpdateSingleSelectItem(selectIndex);
            UpdateIemSimpleInfo(selectIndex);
        }

        /// <summary>
        /// Both child prefabs are created only here, so the update methods need this to have run
        /// first. The list gets a pool of 48 items, its store-space, dropdown and type toggle
        /// regions are hidden, and it is sized from an ItemStoreListSizeDesc only when the dummy
        /// has one.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            
            var itemAsset = GetAssetInContainer<GameObject>(ItemStoreListAssetName);
            GameObject itemObj = GameObject.Instantiate(itemAsset);
            // Passing false keeps the prefab's local layout values relative to the dummy instead
            // of preserving its world position.
            itemObj.transform.SetParent(ItemStoreListDummy, false);
            // Called on the new object before its ItemStoreListUIController is fetched and used.
            PrefabControllerCreater.CreateAllControllers(itemObj);
            m_itemStoreListUICtrl = itemObj.GetComponent<ItemStoreListUIController>();
            m_itemStoreListUICtrl.CreateItemListPool(48);
            m_itemStoreListUICtrl.ShowStoreSpaceAndDropdownRegion(false, false, false, string.Empty);
            m_itemStoreListUICtrl.ShowItemTypeToggleGroup(false, false);
            var sizeDesc = ItemStoreListDummy.GetComponent<ItemStoreListSizeDesc>();
            if (sizeDesc != null)
            {
                m_itemStoreListUICtrl.InitItemListSize(sizeDesc);
            }
            
            // The list's events are wired to private forwarders that re-raise them through this
            // controller's public events.
            m_itemStoreListUICtrl.EventOnItemClicked += OnItemListUIItemClick;
            m_itemStoreListUICtrl.EventOnItem3DTouch += OnItemListUIItem3DTouch;
            m_itemStoreListUICtrl.EventOnItemDoubleClicked += OnItemListUIItemDoubleClick;

            var itemInfoAsset = GetAssetInContainer<GameObject>(ItemSimpleInfoAssetName);
            GameObject objItemInfo = GameObject.Instantiate(itemInfoAsset);
            PrefabControllerCreater.CreateAllControllers(objItemInfo);
            objItemInfo.transform.SetParent(ItemSimpleInfoDummy, false);
            m_itemSimpleInfoUICtrl = objItemInfo.GetComponent<ItemSimpleInfoUIController>();
            // Both buttons, "DetailButton" and "ShareButton", are looked up by name on the info
            // panel.
            m_itemSimpleInfoUICtrl.SetButtonClickListener(
                "DetailButton",
                OnItemDetailButtonClick);
            m_itemSimpleInfoUICtrl.SetButtonClickListener(
                "ShareButton",
                OnItemShareButtonClick);
            m_itemSimpleInfoUICtrl.ShowBlackBackGround(false);
            m_itemSimpleInfoUICtrl.SetBtnPos(ItemSimpleInfoUIController.ItemInfoButtonPosition.Down);
            // The info panel starts hidden; it becomes active only when UpdateIemSimpleInfo gets
            // an index inside the cached list.
            ItemSimpleInfoDummy.gameObject.SetActive(false);
            
            // The group starts in its "Close" state, so a "Show" process from GetItemListUIProcess
            // is needed to reveal it.
            ItemGroupStateCtrl.SetToUIStateExtra("Close", true, true, null);
        }

        private void UpdateIemSimpleInfo(int selectIndex)
        {
            // An empty list or an index of -1 fails this check and leaves the panel hidden.
            if (selectIndex >= 0 && selectIndex < m_cachedItemList.Count)
            {
                UnityUtil.SetGameObjectActive(ItemSimpleInfoDummy.gameObject, true);
                ILBStoreItemClient itemInfo = m_cachedItemList[selectIndex];

                // Items with detail info get the mode that includes detail and share buttons; all
                // other items get the TechLink-only mode.
                var uiMode = ClientStoreItemBaseHelper.IsItemHasDetailInfo(itemInfo) ? ItemSimpleInfoUIController.ItemInfoUIMode.TechLinkDetailAndShare :
                ItemSimpleInfoUIController.ItemInfoUIMode.TechLink;
                m_itemSimpleInfoUICtrl.SetBtnMode4UIMode(uiMode);

                m_itemSimpleInfoUICtrl.UpdateItemInfo(itemInfo, m_cachedResDict, true, true, true);
            }

            else
            {
                UnityUtil.SetGameObjectActive(ItemSimpleInfoDummy.gameObject, false);
            }
        }

        #region ItemList UI Event

        /// <summary>
        /// Each forwarder below checks for subscribers first, so list events with no listener are
        /// dropped.
        /// </summary>
        public event Action<int> EventOnItemClicked;
        public event Action<int> EventOnItemDoubleClicked;
        public event Action<int> EventOnItem3DTouch;
        public event Action<UIControllerBase> EventOnItemDetailButtonClick;
        public event Action<UIControllerBase> EventOnItemShareButtonClick;

        private void OnItemListUIItemClick(int itemIndex)
        {
            if (EventOnItemClicked != null)
            {
                EventOnItemClicked(itemIndex);
            }
        }

        private void OnItemListUIItem3DTouch(int itemIndex)
        {
            if (EventOnItem3DTouch != null)
            {
                EventOnItem3DTouch(itemIndex);
            }
        }

        private void OnItemListUIItemDoubleClick(int itemIndex)
        {
            if (EventOnItemDoubleClicked != null)
            {
                EventOnItemDoubleClicked(itemIndex);
            }
        }

        private void OnItemDetailButtonClick(UIControllerBase itemCtrl)
        {
            if (EventOnItemDetailButtonClick != null)
            {
                EventOnItemDetailButtonClick(itemCtrl);
            }
        }

        private void OnItemShareButtonClick(UIControllerBase itemCtrl)
        {
            if (EventOnItemShareButtonClick != null)
            {
                EventOnItemShareButtonClick(itemCtrl);
            }
        }

        #endregion
    }
}

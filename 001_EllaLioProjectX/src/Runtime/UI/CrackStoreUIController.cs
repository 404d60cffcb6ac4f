/*
 * Builds a crack-box store panel by creating an item-list prefab and an item-info prefab under two
 * dummy transforms. It passes user clicks outward as events instead of acting on them. The list
 * and the info panel share one selected item: UpdateCrackBoxList picks an index,
 * UpdateSelectedItemInfo shows and records that item, and the add and share buttons pass it to
 * listeners. Raising the sort event does not change any sort-button visuals; SetSortButtonSlected
 * changes the highlight and arrow separately and reports the new direction. OnBindFiledsCompleted
 * must run before the update methods, because they use the controllers it creates.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CrackStoreUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController StorePanelStateCtrl;

        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button CloseButton;

        [AutoBind("./ItemListDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform ItemStoreListDummy;

        [AutoBind("./ItemsimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform ItemsimpleInfoDummy;

        [AutoBind("./SortPanel/GetTime", AutoBindAttribute.InitState.NotInit, false)]
        public Button SortTypeCommon;

        /// <summary>
        /// This binds the same node as SortTypeCommon, taking the state-controller component that
        /// sits beside the button. The Size and Rank pairs below follow the same pattern.
        /// </summary>
        [AutoBind("./SortPanel/GetTime", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SortTypeCommonSelectedCtrl;

        [AutoBind("./SortPanel/GetTime/Arrow", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SortTypeCommonOrderCtrl;

        [AutoBind("./SortPanel/Size", AutoBindAttribute.InitState.NotInit, false)]
        public Button SortTypeSize;

        [AutoBind("./SortPanel/Size", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SortTypeSizeSelectedCtrl;

        [AutoBind("./SortPanel/Size/Arrow", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SortTypeSizeOrderCtrl;

        [AutoBind("./SortPanel/Rank", AutoBindAttribute.InitState.NotInit, false)]
        public Button SortTypeRank;

        [AutoBind("./SortPanel/Rank", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SortTypeRankSelectedCtrl;

        [AutoBind("./SortPanel/Rank/Arrow", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SortTypeRankOrderCtrl;

        /// <summary>
        /// Switched between its "Empty" and "Normal" states depending on whether the shown list has
        /// any items.
        /// </summary>
        [AutoBind("./EmptyImageGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_emptyImageStateCtrl;

        public enum BoxSortState
        {
            Common,
            Rank,
            Size
        }

        /// <summary>
        /// Carries the index that the list controller reports for the clicked entry.
        /// </summary>
        public event Action<int> EventOnCrackBoxItemClick;

        public event Action<ILBStoreItemClient> EventOnAddCrackBoxClick;

        public event Action<ILBStoreItemClient> EventOnShareButtonClick;

        public event Action<BoxSortState> EventOnCrackBoxSort;

        /// <summary>
        /// Created once in OnBindFiledsCompleted, together with its click subscription.
        /// </summary>
        public ItemStoreListUIController m_crackBoxListCtrl;
        private ItemSimpleInfoUIController m_itemSimpleInfoUICtrl;

        /// <summary>
        /// Null until UpdateSelectedItemInfo runs on a non-empty list, and reset to null whenever
        /// the list is empty. The add and share events can therefore pass null.
        /// </summary>
        private ILBStoreItemClient m_currSelectedItem;
        /// <summary>
        /// These strings must match the state names defined on the bound state controllers, or the
        /// state switches will not find them.
        /// </summary>
        private const string SortState_Selected = "Selected";
        private const string SortState_UnSelected = "UnSelected";
        private const string SortOrder_Up = "SortUp";
        private const string SortOrder_Down = "SortDown";

        /// <summary>
        /// The flag is set before the base call, so it already holds while the base method runs.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // The null checks let this method run again without creating a second list or info
            // panel.
            if (m_crackBoxListCtrl == null)
            {
                var itemListPrefabAsset = GetAssetInContainer<GameObject>("ItemStoreListUIPrefab");
                var itemListGo = UnityEngine.Object.Instantiate(itemListPrefabAsset);
                itemListGo.transform.SetParent(ItemStoreListDummy.transform, false);
                PrefabControllerCreater.CreateAllControllers(itemListGo);

                m_crackBoxListCtrl = itemListGo.GetComponent<ItemStoreListUIController>();
                m_crackBoxListCtrl.CreateItemListPool(48);
                m_crackBoxListCtrl.ShowStoreSpaceAndDropdownRegion(false, false, false, string.Empty);
                m_crackBoxListCtrl.ShowItemTypeToggleGroup(false, false);
                // The size description is optional and is applied only when the dummy carries an
                // ItemStoreListSizeDesc component.
                var storeUIItemSize = ItemStoreListDummy.GetComponent<ItemStoreListSizeDesc>();
                if (storeUIItemSize != null)
                {
                    m_crackBoxListCtrl.InitItemListSize(storeUIItemSize);
                }

                // The handler is subscribed only inside the creation branch, so repeated runs do
                // not add duplicate handlers.
                m_crackBoxListCtrl.EventOnItemClicked += OnCrackBoxItemClick;
            }

            if (m_itemSimpleInfoUICtrl == null)
            {
                var itemSimpleInfoPrefabAsset = GetAssetInContainer<GameObject>("ItemSimpleInfo");
                var itemSimpleInfoGo = UnityEngine.Object.Instantiate(itemSimpleInfoPrefabAsset);
                itemSimpleInfoGo.transform.SetParent(ItemsimpleInfoDummy.transform, false);
                PrefabControllerCreater.CreateAllControllers(itemSimpleInfoGo);

                m_itemSimpleInfoUICtrl = itemSimpleInfoGo.GetComponent<ItemSimpleInfoUIController>();
            }

            SetButtonClickListener(nameof(SortTypeCommon), OnSortTypeCommonButtonClick);
            SetButtonClickListener(nameof(SortTypeSize), OnSortTypeSizeButtonClick);
            SetButtonClickListener(nameof(SortTypeRank), OnSortTypeRankButtonClick);

            // This relies on the info controller created above. Its add and share buttons report
            // back through this class.
            m_itemSimpleInfoUICtrl.SetButtonClickListener(nameof(m_itemSimpleInfoUICtrl.AddToCrackListButton), OnAddToCrackListButtonClick);
            m_itemSimpleInfoUICtrl.SetButtonClickListener(nameof(m_itemSimpleInfoUICtrl.ShareButton), OnShareButtonClick);

            // Initial state: Common is selected with an up arrow. The Rank and Size arrows are
            // never set here, so their current state may be null, and SetSortButtonSlected treats
            // null as up.
            SortTypeCommonSelectedCtrl.SetToUIStateExtra(SortState_Selected, false, true, null);
            SortTypeRankSelectedCtrl.SetToUIStateExtra(SortState_UnSelected, false, true, null);
            SortTypeSizeSelectedCtrl.SetToUIStateExtra(SortState_UnSelected, false, true, null);

            SortTypeCommonOrderCtrl.SetToUIStateExtra(SortOrder_Up, false, true, null);
        }

        /// <summary>
        /// Removes every listener of the item-click and sort events by setting them to null.
        /// Listeners of the add and share events are left in place.
        /// </summary>
        public override void Clear()
        {
            EventOnCrackBoxItemClick = null;
            EventOnCrackBoxSort = null;
        }


        /// <summary>
        /// IndexOf uses the item's equality, so a null or absent item gives -1, which becomes 0,
        /// the first entry. For example, an item found at position 3 keeps index 3. On an empty
        /// list the index is 0, but UpdateSelectedItemInfo checks the count before indexing, so no
        /// element is read. startIndex goes straight to the list controller.
        /// </summary>
        public void UpdateCrackBoxList(List<ILBStoreItemClient> itemList, Dictionary<string, UnityEngine.Object> resDict, int startIndex = 0, ILBStoreItemClient item = null)
        {
            m_emptyImageStateCtrl.SetToUIStateExtra(itemList.Count == 0 ? "Empty" : "Normal", false, true, null);

            var selectedIndex = itemList.IndexOf(item);
            selectedIndex = selectedIndex < 0 ? 0 : selectedIndex;
            m_crackBoxListCtrl.UpdateItemStoreList(itemList, resDict, startIndex, selectedIndex);

            UpdateSelectedItemInfo(itemList, resDict, selectedIndex);
        }

        /// <summary>
        /// When the list is non-empty, selectedIndex must lie within 0..Count-1, or the list
        /// indexer throws ArgumentOutOfRangeException. An empty list hides the info panel and
        /// clears the selected item.
        /// </summary>
        public void UpdateSelectedItemInfo(List<ILBStoreItemClient> itemList, Dictionary<string, UnityEngine.Object> resDict, int selectedIndex)
        {

            m_emptyImageStateCtrl.SetToUIStateExtra(itemList.Count < 1 ? "Empty" : "Normal", false, true, null);
            if (itemList.Count < 1)
            {
                m_currSelectedItem = null;
                m_itemSimpleInfoUICtrl.gameObject.SetActive(false);
            }
            else
            {
                m_itemSimpleInfoUICtrl.gameObject.SetActive(true);
                // The mode, button position and background are reapplied on every update, not only
                // once.
                m_itemSimpleInfoUICtrl.UpdateItemInfo(itemList[selectedIndex], resDict, true, true, true);
                m_itemSimpleInfoUICtrl.SetItemInfoUIMode(ItemSimpleInfoUIController.ItemInfoUIMode.AddToCrackList, ItemSimpleInfoUIController.ItemInfoButtonPosition.Up);
                m_itemSimpleInfoUICtrl.ShowBlackBackGround(false);
                m_currSelectedItem = itemList[selectedIndex];
            }
        }

        /// <summary>
        /// Returns the list's first visible entry, which can be passed back as startIndex to
        /// UpdateCrackBoxList to keep the scroll position.
        /// </summary>
        public int GetStartIndex()
        {
            return m_crackBoxListCtrl.GetFirstVisibleItemIndex();
        }

        /// <summary>
        /// Highlights the chosen button, unhighlights the other two, and flips only the chosen
        /// button's arrow. It returns false when the arrow becomes down and true when it becomes
        /// up. Trace after initialisation: the first Common call finds Up, sets Down and returns
        /// false; the next Common call sets Up and returns true. A first Rank call finds a null
        /// state, so it sets Down and returns false. Each arrow keeps its own direction while
        /// another button is selected.
        /// </summary>
        public bool SetSortButtonSlected(BoxSortState state)
        {
            switch (state)
            {
                case BoxSortState.Common:
                    SortTypeCommonSelectedCtrl.SetToUIStateExtra(SortState_Selected, false, true, null);
                    SortTypeRankSelectedCtrl.SetToUIStateExtra(SortState_UnSelected, false, true, null);
                    SortTypeSizeSelectedCtrl.SetToUIStateExtra(SortState_UnSelected, false, true, null);

                    // A null state means the arrow was never set, and it is handled the same as
                    // up.
                    var commonCurrentState = SortTypeCommonOrderCtrl.GetCurrentUIState();
                    if (commonCurrentState == null || commonCurrentState.StateName == SortOrder_Up)
                    {
                        SortTypeCommonOrderCtrl.SetToUIStateExtra(SortOrder_Down, false, true, null);
                        return false;
                    }
                    else
                    {
                        SortTypeCommonOrderCtrl.SetToUIStateExtra(SortOrder_Up, false, true, null);
                        return true;
                    }

                case BoxSortState.Rank:
                    SortTypeCommonSelectedCtrl.SetToUIStateExtra(SortState_UnSelected, false, true, null);
                    SortTypeRankSelectedCtrl.SetToUIStateExtra(SortState_Selected, false, true, null);
                    SortTypeSizeSelectedCtrl.SetToUIStateExtra(SortState_UnSelected, false, true, null);

                    var rankCurrentState = SortTypeRankOrderCtrl.GetCurrentUIState();
                    if (rankCurrentState == null || rankCurrentState.StateName == SortOrder_Up)
                    {
                        SortTypeRankOrderCtrl.SetToUIStateExtra(SortOrder_Down, false, true, null);
                        return false;
                    }
                    else
                    {
                        SortTypeRankOrderCtrl.SetToUIStateExtra(SortOrder_Up, false, true, null);
                        return true;
                    }

                case BoxSortState.Size:
                    SortTypeCommonSelectedCtrl.SetToUIStateExtra(SortState_UnSelected, false, true, null);
                    SortTypeRankSelectedCtrl.SetToUIStateExtra(SortState_UnSelected, false, true, null);
                    SortTypeSizeSelectedCtrl.SetToUIStateExtra(SortState_Selected, false, true, null);

                    var sizeCurrentState = SortTypeSizeOrderCtrl.GetCurrentUIState();
                    if (sizeCurrentState == null || sizeCurrentState.StateName == SortOrder_Up)
                    {
                        SortTypeSizeOrderCtrl.SetToUIStateExtra(SortOrder_Down, false, true, null);
                        return false;
                    }
                    else
                    {
                        SortTypeSizeOrderCtrl.SetToUIStateExtra(SortOrder_Up, false, true, null);
                        return true;
                    }
            }

            // Reached only for a value outside the three enum members. In that case no visual
            // changes and true is returned.
            return true;
        }

        /// <summary>
        /// Exposes the layout rect of the add button that sits inside the info panel.
        /// </summary>
        public RectTransform GetAddToListButtonRect()
        {
            return m_itemSimpleInfoUICtrl.AddToCrackListButton.transform as RectTransform;
        }

        /// <summary>
        /// Builds a process that moves the panel root to its "Show" or "Close" state. The
        /// completion and same-state flags are passed through unchanged.
        /// </summary>
        public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            var crackBoxEffectInfo = new UIPlayingEffectInfo(StorePanelStateCtrl, isShow ? "Show" : "Close", immediateComplete, allowToRefreshSameState);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, crackBoxEffectInfo);
        }

        /// <summary>
        /// Clears every active item's highlight first, so only the clicked one stays selected. If
        /// the index has no active item, nothing is highlighted but the event is still raised. The
        /// info panel and selected item change only when UpdateSelectedItemInfo is called.
        /// </summary>
        private void OnCrackBoxItemClick(int idx)
        {
            m_crackBoxListCtrl.SetAllActiveItemUnselect();
            var item = m_crackBoxListCtrl.GetActiveItemByIndex(idx);
            if (item != null)
            {
                item.SetIconIsSelected(true);
            }

            if (EventOnCrackBoxItemClick != null)
            {
                EventOnCrackBoxItemClick(idx);
            }
        }

        /// <summary>
        /// The clicked controller argument is ignored; only the fixed sort type is reported.
        /// </summary>
        private void OnSortTypeSizeButtonClick(UIControllerBase ctrl)
        {
            if (EventOnCrackBoxSort != null)
            {
                EventOnCrackBoxSort(BoxSortState.Size);
            }
        }

        private void OnSortTypeCommonButtonClick(UIControllerBase ctrl)
        {
            if (EventOnCrackBoxSort != null)
            {
                EventOnCrackBoxSort(BoxSortState.Common);
            }
        }

        private void OnSortTypeRankButtonClick(UIControllerBase ctrl)
        {
            if (EventOnCrackBoxSort != null)
            {
                EventOnCrackBoxSort(BoxSortState.Rank);
            }
        }

        /// <summary>
        /// Passes the item last recorded by UpdateSelectedItemInfo, which is null if the list was
        /// empty.
        /// </summary>
        private void OnAddToCrackListButtonClick(UIControllerBase ctrl)
        {
            if (EventOnAddCrackBoxClick != null)
            {
                EventOnAddCrackBoxClick(m_currSelectedItem);
            }
        }

        private void OnShareButtonClick(UIControllerBase ctrl)
        {
            if (EventOnShareButtonClick != null)
            {
                EventOnShareButtonClick(m_currSelectedItem);
            }
        }
    }
}

/*
 * Builds and drives a two-section category list in a shop-style UI, with one collapsible section
 * for finished products and one for blueprints, each holding a pool of per-category toggle
 * controllers made from a prefab. CreateAllCategoryToggles grows each pool to match the incoming
 * dictionaries, configures one controller per entry, hides the surplus and leaves both sections
 * closed. The selection methods close the other section whenever they open one, through
 * ChangeFinishedProductState and ChangeBluePrintState, which also set the header and arrow visual
 * states. The two open flags and m_lastSelectedTypeInCategory carry state between these calls.
 * Clicks from the section headers and child controllers are only forwarded as events, so the owner
 * decides which of the public methods to call back.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class AuctionItemCatagoryToggleListUIController : UIControllerBase
    {
        [AutoBind("./Viewport/Content/FinishedProductToggle/ToggleRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_finishProductToggleRoot;
        [AutoBind("./Viewport/Content/BluePrintToggle/ToggleRoot", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_bluePrintToggleRoot;
        /// <summary>
        /// The same Vertex node is bound twice, here as a state controller and below as a ButtonEx,
        /// so each section header both shows its state and receives clicks.
        /// </summary>
        [AutoBind("./Viewport/Content/FinishedProductToggle/Vertex", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_finishedProductState;
        [AutoBind("./Viewport/Content/BluePrintToggle/Vertex", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_bluePrintState;
        [AutoBind("./Viewport/Content/FinishedProductToggle/Vertex", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_finishProductToggle;
        [AutoBind("./Viewport/Content/BluePrintToggle/Vertex", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_bluePrintToggle;
        [AutoBind("./Viewport/Content/FinishedProductToggle/Vertex/UpAndDownGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_finishedProductArrowState;
        [AutoBind("./Viewport/Content/BluePrintToggle/Vertex/UpAndDownGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_bluePrintArrowState;
        [AutoBind("./Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleGroup m_toggle;
        /// <summary>
        /// Written only by ChangeBluePrintState and ChangeFinishedProductState, so they always
        /// match the last state pushed to the header visuals.
        /// </summary>
        private bool m_isBluePrintOpened;
        private bool m_isFinishProductOpened;
        /// <summary>
        /// Asset key looked up with GetAssetInContainer when a new category toggle is instantiated.
        /// </summary>
        private const string NpcShopItemCategoryToggleUIPrefab = "NpcShopItemCategoryToggleUIPrefab";
        /// <summary>
        /// Pooled controllers for the finished section; the pool only grows, surplus entries are
        /// deactivated rather than destroyed, and position i holds the i-th category of the last
        /// CreateAllCategoryToggles call.
        /// </summary>
        private readonly List<NpcShopItemCategoryToggleUIController> m_finishedProductItemCategoryToggleList =
            new List<NpcShopItemCategoryToggleUIController>();

        private readonly List<NpcShopItemCategoryToggleUIController> m_bluePrintItemCategoryToggleList =
            new List<NpcShopItemCategoryToggleUIController>();

        private NpcShopItemType m_curSelectItemType;
        /// <summary>
        /// Controller of the category last chosen by UpdateaCategoryAndTypeSelectState, kept so it
        /// can be collapsed when a different category is chosen next.
        /// </summary>
        private NpcShopItemCategoryToggleUIController m_lastSelectedTypeInCategory;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The names passed as strings must match the ButtonEx field names for the listeners to
            // attach.
            this.SetButtonClickListener("m_finishProductToggle", OnFinishedProductButtonClick);
            this.SetButtonClickListener("m_bluePrintToggle", OnBluePrintButtonClick);
        }

        /// <summary>
        /// Collapses differing categories, puts the target section open and the other closed,
        /// refreshes type selection in active controllers, then expands the target category and
        /// selects the type. Example: with finished category A last selected and blueprint category
        /// B requested, A is collapsed, the finished section closes, the blueprint section opens,
        /// and B is expanded and its type toggle selected.
        /// </summary>
        public void UpdateaCategoryAndTypeSelectState(NpcShopItemCategory category, NpcShopItemType type,
            bool isBluePrint)
        {
            m_curSelectItemType = type;
            if (m_lastSelectedTypeInCategory != null &&
                m_lastSelectedTypeInCategory.m_shopItemCategory != category)
            {
                m_lastSelectedTypeInCategory.InitItemTypeToggleGroupToCloseState(true);
            }

            // The opened-controller search checks the finished list first, so only one opened
            // controller is handled; it is skipped when it is the one already collapsed above.
            var selectedCtrl = FindOpenedItemToggleCtrl();
            if (selectedCtrl != null && selectedCtrl.m_shopItemCategory != category &&
                selectedCtrl != m_lastSelectedTypeInCategory)
            {
                selectedCtrl.InitItemTypeToggleGroupToCloseState(false);
            }

            // Sections are switched before the target category is expanded at the end, because
            // closing a section collapses whichever controller is currently opened and would
            // otherwise undo that expansion.
            if (isBluePrint)
            {
                if (m_isFinishProductOpened)
                {
                    ChangeFinishedProductState(false);
                }

                if (!m_isBluePrintOpened)
                {
                    ChangeBluePrintState(true);
                }
                
            }
            else
            {
                if (m_isBluePrintOpened)
                {
                    ChangeBluePrintState(false);
                }
                if (!m_isFinishProductOpened)
                {
                    ChangeFinishedProductState(true);
                }
                
            }

            // Every active controller in either section that reports holding the selected type has
            // that type re-selected.
            foreach (var item in m_bluePrintItemCategoryToggleList)
            {
                if (item.gameObject.activeSelf)
                {
                    if (item.IsContainSelectedItemType())
                        item.SelectAppointTypeToggle(type);
                }
            }

            foreach (var item in m_finishedProductItemCategoryToggleList)
            {
                if (item.gameObject.activeSelf)
                {
                    if (item.IsContainSelectedItemType())
                        item.SelectAppointTypeToggle(type);
                }
            }

            // Only active controllers are matched, because hidden pool entries keep the category
            // from an earlier build; the first active match becomes m_lastSelectedTypeInCategory.
            var tempList = isBluePrint
                ? m_bluePrintItemCategoryToggleList
                : m_finishedProductItemCategoryToggleList;
            foreach (var item in tempList)
            {
                if (item.m_shopItemCategory == category)
                {
                    if (item.gameObject.activeSelf)
                    {
                        m_lastSelectedTypeInCategory = item;
                        // SwitchItemTypeTogglesState is called only when the category is not
                        // already selected, so an open category is not switched again.
                        if (!item.IsSelected())
                        {
                            item.SwitchItemTypeTogglesState();
                        }

                        item.SelectAppointTypeToggle(type);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Resets the stored type to Invalid and clears type toggles in the first controller with
        /// this category, searching the finished list before the blueprint list.
        /// </summary>
        public void ClearAllTypeToggleSelectState(NpcShopItemCategory category)
        {
            m_curSelectItemType = NpcShopItemType.NpcShopItemType_Invalid;
            var itemToggleCtrl = FindItemToggleCtrl(category);
            if (itemToggleCtrl != null)
            {
                itemToggleCtrl.ClearAllTypeToggleSelectState();
            }
        }

        /// <summary>
        /// Collapses the currently opened controller first; if that was the requested category the
        /// call stops, so calling twice with the same category opens and then closes it.
        /// </summary>
        public void SwitchCateGoryToggleState(NpcShopItemCategory category, bool isBluePrint)
        {
            var openedItemToggleCtrl = FindOpenedItemToggleCtrl();
            if (openedItemToggleCtrl != null)
            {
                openedItemToggleCtrl.InitItemTypeToggleGroupToCloseState(false);
                if (openedItemToggleCtrl.m_shopItemCategory == category)
                    return;
            }

            var itemToggleCtrl = FindItemToggleCtrl(category);
            if (itemToggleCtrl != null)
            {
                itemToggleCtrl.SwitchItemTypeTogglesState();
            }
        }

        /// <summary>
        /// Flips the requested section and closes the other if it is open. Example: blueprint open
        /// and finished closed, a call with false opens finished and closes blueprint.
        /// </summary>
        public void SwitchBluePrintOrFinishedProductToggleState(bool isBluePrint)
        {
            if (isBluePrint)
            {
                ChangeBluePrintState(!m_isBluePrintOpened);
                if(m_isFinishProductOpened)
                    ChangeFinishedProductState(false);
            }
            else
            {
                ChangeFinishedProductState(!m_isFinishProductOpened);
                if(m_isBluePrintOpened)
                    ChangeBluePrintState(false);
            }
        }

        /// <summary>
        /// Pool growth is the dictionary count minus the pool size. Example: 5 finished categories
        /// with 3 pooled creates 2; with 7 pooled the difference is -2, nothing is created, and
        /// entries 5 and 6 are hidden by the loop below.
        /// </summary>
        public void CreateAllCategoryToggles(
            Dictionary<NpcShopItemCategory, List<int>> bluePrintToggleList,
            Dictionary<NpcShopItemCategory, List<int>> finishedProductToggleList, Dictionary<string, UnityEngine.Object> resDict)
        {
            var type1ToCreateCount =
                finishedProductToggleList.Count - m_finishedProductItemCategoryToggleList.Count;
            var type2ToCreateCount = bluePrintToggleList.Count - m_bluePrintItemCategoryToggleList.Count;
            switch (type1ToCreateCount)
            {
                case > 0:
                {
                    for (int i = 0; i < type1ToCreateCount; i++)
                    {
                        // New controllers start collapsed with no type selected; the later setup
                        // loop then assigns their category.
                        var ctrl = InstantiateShopItemToggleUIController(m_finishProductToggleRoot);
                        m_finishedProductItemCategoryToggleList.Add(ctrl);
                        ctrl.InitItemTypeToggleGroupToCloseState(true);
                        ctrl.ClearAllTypeToggleSelectState();
                    }

                    break;
                }
            }

            switch (type2ToCreateCount)
            {
                case > 0:
                {
                    for (int i = 0; i < type2ToCreateCount; i++)
                    {
                        var temp = InstantiateShopItemToggleUIController(m_bluePrintToggleRoot);
                        m_bluePrintItemCategoryToggleList.Add(temp);
                        temp.InitItemTypeToggleGroupToCloseState(true);
                        temp.ClearAllTypeToggleSelectState();
                    }

                    break;
                }
            }

            // The index follows dictionary enumeration order, which is why pool position and
            // category are paired by position rather than by key.
            int index = 0;
            foreach (var item in finishedProductToggleList)
            {
                SetShopItemToggle(index, item.Key, item.Value, resDict, false);
                ++index;
            }

            for (int i = index; i < m_finishedProductItemCategoryToggleList.Count; i++)
            {
                m_finishedProductItemCategoryToggleList[i].gameObject.SetActive(false);
            }
            
            index = 0;
            foreach (var item in bluePrintToggleList)
            {
                SetShopItemToggle(index, item.Key, item.Value, resDict, true);
                ++index;
            }
            
            for (int i = index; i < m_bluePrintItemCategoryToggleList.Count; i++)
            {
                m_bluePrintItemCategoryToggleList[i].gameObject.SetActive(false);
            }

            // After every rebuild both sections end closed, whatever was open before.
            ChangeFinishedProductState(false);
            ChangeBluePrintState(false);
        }

        /// <summary>
        /// Requires index to be below the pool size, which the growth step in
        /// CreateAllCategoryToggles provides. Every controller joins the shared ToggleGroup
        /// m_toggle, and its icon path comes from the category config's IconRes and is resolved
        /// through the resDict cache.
        /// </summary>
        private void SetShopItemToggle(int index, NpcShopItemCategory shopItem, List<int> sonTypeList, Dictionary<string, UnityEngine.Object> resDict, bool isBlue)
        {
            var tempList = isBlue ? m_bluePrintItemCategoryToggleList : m_finishedProductItemCategoryToggleList;
            tempList[index].gameObject.SetActive(true);
            tempList[index].InitItemTypeToggleGroupToCloseState(true);
            tempList[index].SetShopItemCategory(shopItem);
            tempList[index].SetToggleGroup(m_toggle);
            tempList[index].UpdateItemTypeToggles(sonTypeList);
            var cfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcShopItemCategoryInfo((int)shopItem);
            var atlasPath = CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/", cfg.IconRes);
            var icon = CommonUIUtil.GetSpriteFromCache(resDict, atlasPath, true);
            tempList[index].SetToggleIcon(icon);
        }

        /// <summary>
        /// Logs and returns null when the instantiated object is not a GameObject. Otherwise the
        /// toggle is parented without keeping world position, its controllers are created, its
        /// events are forwarded to this class, and its count info is reset to hidden and zero.
        /// </summary>
        private NpcShopItemCategoryToggleUIController InstantiateShopItemToggleUIController(RectTransform rootTrs)
        {
            var prefab = GetAssetInContainer(NpcShopItemCategoryToggleUIPrefab);
            var toggleObj = Instantiate(prefab) as GameObject;
            if (toggleObj == null)
            {
                Debug.LogError("Toggle Is Null:NpcShopItemCategoryToggleUIPrefab");
                return null;
            }
            toggleObj.transform.SetParent(rootTrs, false);
            PrefabControllerCreater.CreateAllControllers(toggleObj);
            var tempCtrl = toggleObj.GetComponent<NpcShopItemCategoryToggleUIController>();
            tempCtrl.EventOnItemCategoryButtonClick += OnItemCategoryButtonClick;
            tempCtrl.EventOnItemTypeToggleSelected += OnShopItemTypeToggleClick;
            tempCtrl.UpdateCategoryItemCountInfo(false, 0);
            return tempCtrl;
        }

        /// <summary>
        /// The finished list is searched first, so when a category appears in both sections the
        /// finished controller is returned; hidden pool entries are not excluded.
        /// </summary>
        private NpcShopItemCategoryToggleUIController FindItemToggleCtrl(NpcShopItemCategory itemCategory)
        {
            var temp = m_finishedProductItemCategoryToggleList.Find(item => item.m_shopItemCategory == itemCategory);
            if (temp != null)
                return temp;
            temp = m_bluePrintItemCategoryToggleList.Find(item => item.m_shopItemCategory == itemCategory);
            return temp;
        }

        /// <summary>
        /// Returns the first selected controller, finished section first, or null when none is
        /// selected.
        /// </summary>
        private NpcShopItemCategoryToggleUIController FindOpenedItemToggleCtrl()
        {
            var temp = m_finishedProductItemCategoryToggleList.Find(item => item.IsSelected());
            if (temp != null)
                return temp;
            temp = m_bluePrintItemCategoryToggleList.Find(item => item.IsSelected());
            return temp;
        }

        /// <summary>
        /// Closing collapses any opened controller in either section, since the search covers both
        /// lists. The closed header shows CloseAndContainSelectedCategory when any active finished
        /// controller holds the selected type, so the selection stays visible while collapsed.
        /// </summary>
        private void ChangeFinishedProductState(bool open)
        {
            m_isFinishProductOpened = open;
            var state = "Open";
            if (!open)
            {
                state = "Close";
                var item = FindOpenedItemToggleCtrl();
                if (item != null)
                {
                    item.InitItemTypeToggleGroupToCloseState(false);
                }

                foreach (var ctrl in m_finishedProductItemCategoryToggleList)
                {
                    if (ctrl.gameObject.activeSelf)
                    {
                        if (ctrl.IsContainSelectedItemType())
                        {
                            state = "CloseAndContainSelectedCategory";
                        }
                    }
                }
            }

            // The arrow shows Up when open and Down when closed.
            m_finishProductToggleRoot.gameObject.SetActive(open);
            var showState = "Down";
            if (open) showState = "Up";
            m_finishedProductState.SetToUIStateExtra(state);
            m_finishedProductArrowState.SetToUIStateExtra(showState);
        }

        /// <summary>
        /// Same rules as ChangeFinishedProductState for the blueprint section; here the state
        /// starts as Close, may become CloseAndContainSelectedCategory, and is replaced by Open
        /// when opening.
        /// </summary>
        private void ChangeBluePrintState(bool open)
        {
            m_isBluePrintOpened = open;
            var state = "Close";
            
            if (!open)
            {
                var item = FindOpenedItemToggleCtrl();
                if (item != null)
                {
                    item.InitItemTypeToggleGroupToCloseState(false);
                }

                foreach (var ctrl in m_bluePrintItemCategoryToggleList)
                {
                    if (ctrl.gameObject.activeSelf)
                    {
                        if (ctrl.IsContainSelectedItemType())
                        {
                            state = "CloseAndContainSelectedCategory";
                        }
                    }
                }
            }

            m_bluePrintToggleRoot.gameObject.SetActive(open);
            var showState = "Down";
            if (open)
            {
                state = "Open";
                showState = "Up";
            }
            m_bluePrintState.SetToUIStateExtra(state);
            m_bluePrintArrowState.SetToUIStateExtra(showState);
        }
        
        /// <summary>
        /// Carries the category of a clicked child header to the owner; no local state changes
        /// here.
        /// </summary>
        public event Action<NpcShopItemCategory> EventOnItemCategoryButtonClick;

        private void OnFinishedProductButtonClick(UIControllerBase ctrl)
        {
            EventOnFinishedProductButtonClick?.Invoke();
        }

        private void OnBluePrintButtonClick(UIControllerBase ctrl)
        {
            EventOnBluePrintButtonClick?.Invoke();
        }

        private void OnItemCategoryButtonClick(NpcShopItemCategory type)
        {
            EventOnItemCategoryButtonClick?.Invoke(type);
        }

        /// <summary>
        /// Passes on the index raised by a child controller's type toggle.
        /// </summary>
        public event Action<int> EventOnItemTypeToggleSelected;

        private void OnShopItemTypeToggleClick(int index)
        {
            EventOnItemTypeToggleSelected?.Invoke(index);
        }

        public event Action EventOnFinishedProductButtonClick;
        public event Action EventOnBluePrintButtonClick;
    }
}

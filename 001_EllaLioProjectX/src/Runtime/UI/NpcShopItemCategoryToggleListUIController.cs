/*
 * Builds and drives a scrollable column of shop category toggles, one per category that has item
 * types to show, each holding its own sub-list of item type toggles. CreateAllCategoryToggles has
 * to run before the other methods do anything useful: it fills m_itemCategoryToggleList, reusing
 * entries by position and instantiating more from a prefab when needed. Clicks and type selections
 * from each child are wired to private handlers here, which re-raise them through this class's two
 * public events. The remaining methods walk that same list to open or close categories, select
 * types, show item counts or scroll a toggle into view.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class NpcShopItemCategoryToggleListUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollRect m_toggleScrollView;
        [AutoBind("./Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_categoryToggleTrans;
        /// <summary>
        /// Pooled child controllers. Entries are added but never removed, only deactivated, so
        /// after a build the active ones sit at the front in enum order and any hidden tail keeps
        /// the category it held in an earlier build.
        /// </summary>
        private List<NpcShopItemCategoryToggleUIController> m_itemCategoryToggleList = new List<NpcShopItemCategoryToggleUIController>();
        /// <summary>
        /// Backing delegate for EventOnItemCategoryButtonClick; it stays null until someone
        /// subscribes.
        /// </summary>
        private Action<NpcShopItemCategory> m_eventOnItemCategoryButtonClick;
        private Action<int> m_eventOnItemTypeToggleSelected;
        [AutoBind("./Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleGroup m_categoryTogglesGroup;

        /// <summary>
        /// Switches the type list of the active toggle matching the category and asks every active
        /// toggle to select the given type. If no active toggle matches, it falls back to entry 0,
        /// firing its click event and selecting its first type.
        /// </summary>
        public void UpdateaCategoryAndTypeSelectState(NpcShopItemCategory category, NpcShopItemType type)
        {
            bool find = false;
            foreach (var categoryToggle in m_itemCategoryToggleList)
            {
                if (categoryToggle.gameObject.activeSelf == false)
                {
                    continue;
                }
                if (categoryToggle.m_shopItemCategory == category)
                {
                    find = true;
                    categoryToggle.SwitchItemTypeTogglesState();
                }
                // This runs for every active toggle, not only the matching one.
                categoryToggle.SelectAppointTypeToggle(type);
            }
            if (find == false)
            {
                if (m_itemCategoryToggleList != null && m_itemCategoryToggleList.Count > 0)
                {
                    m_itemCategoryToggleList[0].TriggerButtonClickEvent();
                    m_itemCategoryToggleList[0].SelectFirstTypeToggle();
                }
            }
        }

        /// <summary>
        /// Unlike most methods here, this does not skip inactive entries; it uses only each
        /// toggle's IsSelected state.
        /// </summary>
        public void CloseAllCategoryTypeToggleItemList()
        {
            foreach (var categoryToggle in m_itemCategoryToggleList)
            {
                if (categoryToggle.IsSelected())
                {
                    categoryToggle.CloseTypeToggleItemList();
                }
            }
        }

        /// <summary>
        /// Stops at the first active match, since a build assigns each category to at most one
        /// active toggle.
        /// </summary>
        public void ClearAllTypeToggleSelectState(NpcShopItemCategory category)
        {
            foreach (var categoryToggle in m_itemCategoryToggleList)
            {
                if (categoryToggle.gameObject.activeSelf == false)
                {
                    continue;
                }
                if (categoryToggle.m_shopItemCategory == category)
                {
                    categoryToggle.ClearAllTypeToggleSelectState();
                    break;
                }
            }
        }

        /// <summary>
        /// Through SwitchCategoryToggleState, this opens the first built category and closes the
        /// type lists of all other active toggles.
        /// </summary>
        public void OpenFirstCategoryToggle()
        {
            if (m_itemCategoryToggleList != null && m_itemCategoryToggleList.Count > 0)
            {
                SwitchCategoryToggleState(m_itemCategoryToggleList[0].m_shopItemCategory);
            }
        }

        /// <summary>
        /// Also searches inactive pooled entries, so it can return a hidden controller; it returns
        /// null when no entry holds the category.
        /// </summary>
        public NpcShopItemCategoryToggleUIController GetNpcShopCategoryController(NpcShopItemCategory category)
        {
            foreach (var categoryToggle in m_itemCategoryToggleList)
            {
                if (categoryToggle.m_shopItemCategory == category)
                {
                    return categoryToggle;
                }
            }
            return null;
        }

        /// <summary>
        /// Works like an accordion: the matching active toggle switches its type list and every
        /// other active toggle closes its own.
        /// </summary>
        public void SwitchCategoryToggleState(NpcShopItemCategory category)
        {
            foreach (var categoryToggle in m_itemCategoryToggleList)
            {
                if (categoryToggle.gameObject.activeSelf == false)
                {
                    continue;
                }
                if (categoryToggle.m_shopItemCategory == category)
                {
                    categoryToggle.SwitchItemTypeTogglesState();
                }
                else
                {
                    categoryToggle.CloseTypeToggleItemList();
                }
            }
        }

        /// <summary>
        /// Example: the enum holds Invalid, A, B, C, Max; toggleList has A:[1,2], B:[], C:[5]; the
        /// pool has 3 entries. A goes to entry 0, B is skipped, C goes to entry 1, and entry 2 is
        /// hidden.
        /// </summary>
        public void CreateAllCategoryToggles(Dictionary<NpcShopItemCategory, List<int>> toggleList, Dictionary<string, UnityEngine.Object> resDict)
        {
            int index = 0;
            foreach (NpcShopItemCategory category in Enum.GetValues(typeof(NpcShopItemCategory)))
            {
                if (category == NpcShopItemCategory.NpcShopItemCategory_Invalid ||
                    category == NpcShopItemCategory.NpcShopItemCategory_Max)
                {
                    continue;
                }
                // The dictionary indexer throws KeyNotFoundException, so every valid category must
                // be a key, even if its list is empty.
                List<int> showTypeList = toggleList[category];
                if (showTypeList.Count == 0)
                {
                    continue;
                }
                NpcShopItemCategoryToggleUIController controller = null;
                if (index < m_itemCategoryToggleList.Count)
                {
                    controller = m_itemCategoryToggleList[index];
                }
                else
                {
                    // Reached only when the pool is shorter than the number of non-empty
                    // categories; it creates exactly one new controller.
                    var prefab = this.GetAssetInContainer<GameObject>("NpcShopItemCategoryToggleUIPrefab");
                    var instanceGO = UnityEngine.Object.Instantiate(prefab);
                    // Passing false keeps the prefab's local layout instead of preserving its
                    // world position under the content transform.
                    instanceGO.transform.SetParent(m_categoryToggleTrans, false);
                    PrefabControllerCreater.CreateAllControllers(instanceGO);
                    controller = instanceGO.GetComponent<NpcShopItemCategoryToggleUIController>();
                    // Subscribing only at creation means reused controllers are never wired twice.
                    controller.EventOnItemCategoryButtonClick += OnItemCategoryButtonClick;
                    controller.EventOnItemTypeToggleSelected += OnShopItemTypeToggleSelected;
                    m_itemCategoryToggleList.Add(controller);
                }
                controller.gameObject.SetActive(true);
                // Every rebuild resets the toggle's type list to closed before its category and
                // types are refilled.
                controller.InitItemTypeToggleGroupToCloseState(true);
                controller.SetShopItemCategory(category);
                controller.SetToggleGroup(m_categoryTogglesGroup);
                controller.UpdateItemTypeToggles(showTypeList);
                var configInfo = ConfigDataLoader.GetConfigDataNpcShopItemCategoryInfo((int)category); ;
                var resPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/", configInfo.IconRes);
                // The sprite is looked up in the caller's resource dictionary by the full path
                // built from the category's configured icon name.
                var sprite = CommonUIUtil.GetSpriteFromCache(resDict, resPath, true);
                controller.SetToggleIcon(sprite);
                index++;
            }

            // Hides pooled controllers left over from a previous, larger build.
            for (; index < m_itemCategoryToggleList.Count; ++index)
            {
                m_itemCategoryToggleList[index].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// A null dictionary hides every count. Otherwise each pooled entry, inactive ones
        /// included, shows its category's count, or hides it if the category is missing from the
        /// dictionary.
        /// </summary>
        public void UpdateCateogryItemCount(Dictionary<NpcShopItemCategory, int> CategoryToCountDict)
        {
            if (CategoryToCountDict == null)
            {
                HideCategoryItemCountInfo();
                return;
            }
            foreach (var controller in m_itemCategoryToggleList)
            {
                int count;
                if (CategoryToCountDict.TryGetValue(controller.m_shopItemCategory, out count))
                {
                    controller.UpdateCategoryItemCountInfo(true, count);
                }
                else
                {
                    controller.UpdateCategoryItemCountInfo(false, 0);
                }
            }
        }

        public void HideCategoryItemCountInfo()
        {
            foreach (var controller in m_itemCategoryToggleList)
            {
                controller.UpdateCategoryItemCountInfo(false, 0);
            }
        }

        /// <summary>
        /// Scrolls only when the toggle's bottom edge falls below the viewport. Example: content
        /// 500 high, viewport 300, content at 0, toggle y -350, height 60, pivot 0.5 gives bottom
        /// 380. Then curDelta is 80, maxDelta is 200, and the position becomes 0.6, where 1 means
        /// top.
        /// </summary>
        public void SetMenuItemScrollToViewBottom(NpcShopItemCategoryToggleUIController ctrl)
        {
            // When the content fits, nothing needs scrolling, and maxDelta could be zero or
            // negative.
            if (m_categoryToggleTrans.rect.height <= m_toggleScrollView.viewport.rect.height)
            {
                return;
            }

            var trans = ctrl.transform as RectTransform;
            // Adding height times pivot.y turns the anchored pivot position into the distance of
            // the bottom edge, and subtracting the content offset accounts for the current scroll.
            var visibleY = Mathf.Abs(trans.anchoredPosition.y) + trans.rect.height * trans.pivot.y - Mathf.Abs(m_categoryToggleTrans.anchoredPosition.y);
            if (visibleY <= m_toggleScrollView.viewport.rect.height)
            {
                return;
            }
            var maxDelta = m_categoryToggleTrans.rect.height - m_toggleScrollView.viewport.rect.height;
            var curDelta = Mathf.Abs(trans.anchoredPosition.y) + trans.rect.height * trans.pivot.y - m_toggleScrollView.viewport.rect.height;
            m_toggleScrollView.verticalNormalizedPosition = 1f - curDelta / maxDelta;
        }

        /// <summary>
        /// Re-raises a child's category click; the null check covers the case with no subscribers.
        /// </summary>
        private void OnItemCategoryButtonClick(NpcShopItemCategory category)
        {
            if (m_eventOnItemCategoryButtonClick != null)
            {
                m_eventOnItemCategoryButtonClick(category);
            }
        }

        private void OnShopItemTypeToggleSelected(int itemType)
        {
            if (m_eventOnItemTypeToggleSelected != null)
            {
                m_eventOnItemTypeToggleSelected(itemType);
            }
        }

        /// <summary>
        /// Custom accessors store handlers in the private delegate fields that the forwarding
        /// handlers invoke.
        /// </summary>
        public event Action<NpcShopItemCategory> EventOnItemCategoryButtonClick
        {
            add
            {
                m_eventOnItemCategoryButtonClick += value;
            }
            remove
            {
                m_eventOnItemCategoryButtonClick -= value;
            }
        }
        public event Action<int> EventOnItemTypeToggleSelected
        {
            add
            {
                m_eventOnItemTypeToggleSelected += value;
            }
            remove
            {
                m_eventOnItemTypeToggleSelected -= value;
            }
        }
    }
}

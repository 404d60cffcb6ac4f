/*
 * Builds and runs a store panel with two parts: a pooled list of store items, and a scrolling menu
 * of category toggles that each hold a row of type toggles. OnBindFiledsCompleted creates the item
 * list once and wires its clicks. CreateAllToggles builds or reuses the category and type toggles
 * from config data, and UpdateItemStoreInfo fills the list and caches it. Clicks and the select
 * methods map list indices back into that cached list, so UpdateItemStoreInfo must run before
 * them. Toggle controllers are pooled in m_categoryToggleCtrlList and in each category's
 * m_itemTypeToggleList, so a rebuild hides and reinitialises entries instead of destroying them.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Common.Client;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class ProduceItemStoreUIController : UIControllerBase
    {
        /// <summary>
        /// Holds the last list passed to UpdateItemStoreInfo. Index i here is the same item as
        /// index i in the list control, and OnItemClick and both select methods rely on that match.
        /// </summary>
        public List<ILBStoreItemClient> m_itemStoreListCache;
        /// <summary>
        /// Pool of category toggle controllers that only grows. Entries past the current category
        /// count stay hidden after CreateAllToggles.
        /// </summary>
        public List<ProduceItemStoreCategoryToggleUIController> m_categoryToggleCtrlList = new List<ProduceItemStoreCategoryToggleUIController>();
        public ItemStoreListUIController m_itemStoreListCtrl;
        /// <summary>
        /// Number of item entries created in advance for the list control (0x1c is 28).
        /// </summary>
        private int ObjPoolSize = 0x1c;
        private const string StateShow = "Show";
        private const string StateClose = "Close";
        /// <summary>
        /// The path "." binds to the state controller on this object itself.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_commonUIStateCtrl;
        [AutoBind("./SimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_simpleInfoDummy;
        [AutoBind("./BGImages/ToggleGroup/Viewport/Content/CategoryPrefab", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_categoryToggleTempObj;
        [AutoBind("./BGImages/ToggleGroup/Viewport/Content/CategoryPrefab/ItemTypeToggleRoot/ItemTypePrefab", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_ItemTypeToggle;
        [AutoBind("./ItemStoreListPanel/ItemStoreListUIPrefabDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_itemStoreListDummy;
        /// <summary>
        /// Same path as m_itemStoreListDummy, because the dummy object also carries the resource
        /// container that holds the list prefab.
        /// </summary>
        [AutoBind("./ItemStoreListPanel/ItemStoreListUIPrefabDummy", AutoBindAttribute.InitState.NotInit, false)]
        public PrefabResourceContainer m_itemStoreListRes;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        [AutoBind("./BGImages/ToggleGroup/Viewport", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleGroup m_itemTypeToggleGroup;
        [AutoBind("./BGImages/ToggleGroup", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollRect m_itemTypeToggleScrollView;
        [AutoBind("./EmptyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_emptyStateCtrl;

        /// <summary>
        /// Raised with the cached store item found at the clicked list index.
        /// </summary>
        public event Action<ILBStoreItemClient> EventOnItemClick;

        /// <summary>
        /// Raised through OnCloseButtonClick when the button registered under the name CloseButton
        /// is clicked.
        /// </summary>
        public event Action EventOnCloseButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            // Hides the category template so that only its clones show. Clones of an inactive
            // object also start inactive, and InitProduceCategoryToggle switches them on.
            this.m_categoryToggleTempObj.SetActive(false);
            GameObject asset = this.m_itemStoreListRes.GetAsset<GameObject>("ItemStoreListUIPrefab");
            GameObject itemStoreListObj = Instantiate<GameObject>(asset);
            itemStoreListObj.transform.SetParent(this.m_itemStoreListDummy.transform, false);
            // Creates the prefab's controllers before GetComponent reads the list controller from
            // the new object.
            PrefabControllerCreater.CreateAllControllers(itemStoreListObj);
            this.m_itemStoreListCtrl = itemStoreListObj.GetComponent<ItemStoreListUIController>();
            ItemStoreListSizeDesc sizeDesc = this.m_itemStoreListDummy.GetComponent<ItemStoreListSizeDesc>();
            // Set-up and the click subscription run only when both the size description and the
            // list controller exist. Without them, OnItemClick is never called.
            if ((sizeDesc != null) && (this.m_itemStoreListCtrl != null))
            {
                // Hides the list's own type toggle group and its store space and dropdown region;
                // this panel supplies its own category and type toggles instead.
                this.m_itemStoreListCtrl.ShowItemTypeToggleGroup(false, false);
                this.m_itemStoreListCtrl.ShowStoreSpaceAndDropdownRegion(false, false, false, string.Empty);
                this.m_itemStoreListCtrl.InitItemListSize(sizeDesc);
                this.m_itemStoreListCtrl.SetItemStoreName(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Produce_ItemStore, new object[0]));
                this.m_itemStoreListCtrl.CreateItemListPool(this.ObjPoolSize);
                this.m_itemStoreListCtrl.EnableItemList(true);
                // The list reports clicks as indices, and OnItemClick turns them into store items.
                this.m_itemStoreListCtrl.EventOnItemClicked += new Action<int>(this.OnItemClick);
            }
            base.SetButtonClickListener("CloseButton", new Action<UIControllerBase>(this.OnCloseButtonClick));
            this.m_ItemTypeToggle.SetActive(false);
            // The flag is set before the base method runs, so it is already in place during base
            // processing.
            base.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        public void UpdateItemStoreInfo(List<ILBStoreItemClient> itemStoreList, bool isShowItemCount, Dictionary<string, UnityEngine.Object> resDict, int startIndex = 0, int selectedIndex = -1)
        {
            // An empty list passes "Show" and shows the empty group; a list of 5 items passes
            // "Close".
            this.m_emptyStateCtrl.SetToUIStateExtra((itemStoreList.Count == 0) ? "Show" : "Close", false, true, null);
            // Keeps the caller's list reference without copying it, so later changes the caller
            // makes to that list are seen here too.
            this.m_itemStoreListCache = itemStoreList;
            this.m_itemStoreListCtrl.EnableShowItemCount(isShowItemCount);
            this.m_itemStoreListCtrl.UpdateItemStoreList(this.m_itemStoreListCache, resDict, startIndex, selectedIndex);
        }

        /// <summary>
        /// For each category controller whose Category equals category, sets the first type toggle
        /// whose m_type equals type. All other toggles stay untouched, and if nothing matches,
        /// nothing changes.
        /// </summary>
        public void SetProduceTypeToggleSelectState(int category, int type, bool isSelect)
        {
            using (List<ProduceItemStoreCategoryToggleUIController>.Enumerator enumerator = this.m_categoryToggleCtrlList.GetEnumerator())
            {
                ProduceItemStoreCategoryToggleUIController current;
                while (enumerator.MoveNext())
                {
                    current = enumerator.Current;
                    if (current.Category != category)
                    {
                        continue;
                    }
                    using (List<ProduceItemStoreTypeToggleUIController>.Enumerator enumerator2 = current.m_itemTypeToggleList.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            ProduceItemStoreTypeToggleUIController typeToggle = enumerator2.Current;
                            if (typeToggle.m_type == type)
                            {
                                typeToggle.SetToggleState(isSelect);
                                // Stops at the first match within this category, but the outer
                                // loop goes on, so other category controllers with the same
                                // Category are checked as well.
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Touches only categories that report themselves open. In each one, every type toggle is
        /// selected when its m_type equals type and deselected otherwise; for type 7 and toggles 5,
        /// 7, 9 the result is off, on, off.
        /// </summary>
        public void UpdateProduceTypeToggleSelectState(int type)
        {
            using (List<ProduceItemStoreCategoryToggleUIController>.Enumerator enumerator = this.m_categoryToggleCtrlList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ProduceItemStoreCategoryToggleUIController current = enumerator.Current;
                    if (!current.IsToggleOpen())
                    {
                        continue;
                    }
                    using (List<ProduceItemStoreTypeToggleUIController>.Enumerator enumerator2 = current.m_itemTypeToggleList.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            ProduceItemStoreTypeToggleUIController typeToggle = enumerator2.Current;
                            bool isSelected = typeToggle.m_type == type;
                            typeToggle.SetToggleState(isSelected);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collapses every category by turning its toggle off and hiding its type row, then turns
        /// off every type toggle in it.
        /// </summary>
        public void ClearProduceCategoryToggleSelectedState()
        {
            using (List<ProduceItemStoreCategoryToggleUIController>.Enumerator enumerator = this.m_categoryToggleCtrlList.GetEnumerator())
            {
                ProduceItemStoreCategoryToggleUIController current;
                while (enumerator.MoveNext())
                {
                    current = enumerator.Current;
                    // Assigning isOn raises the Toggle's onValueChanged when the value actually
                    // changes, so any listeners attached to these toggles run during the clear.
                    current.CategoryToggle.isOn = false;
                    current.ItemTypeToggleRoot.SetActive(false);
                    using (List<ProduceItemStoreTypeToggleUIController>.Enumerator enumerator2 = current.m_itemTypeToggleList.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            ProduceItemStoreTypeToggleUIController typeToggle = enumerator2.Current;
                            typeToggle.TypeToggle.isOn = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns off only the type toggles in every category; category toggles and open type rows
        /// stay as they are.
        /// </summary>
        public void ClearProduceTypeToggleSelectState()
        {
            using (List<ProduceItemStoreCategoryToggleUIController>.Enumerator enumerator = this.m_categoryToggleCtrlList.GetEnumerator())
            {
                ProduceItemStoreCategoryToggleUIController current;
                while (enumerator.MoveNext())
                {
                    current = enumerator.Current;
                    using (List<ProduceItemStoreTypeToggleUIController>.Enumerator enumerator2 = current.m_itemTypeToggleList.GetEnumerator())
                    {
                        while (enumerator2.MoveNext())
                        {
                            ProduceItemStoreTypeToggleUIController typeToggle = enumerator2.Current;
                            typeToggle.TypeToggle.isOn = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the menu for blueprintCategoryList, where mode picks the config tables used for
        /// labels. Every listed category must be a key in categoryToTypeInfoListDict, or the
        /// indexer throws KeyNotFoundException. The two callbacks are registered only on newly
        /// created controllers, so reused controllers keep the callbacks they got when first
        /// created.
        /// </summary>
        public void CreateAllToggles(string mode, Dictionary<int, int> bluePrintCountDic, List<int> blueprintCategoryList, Dictionary<int, List<int>> categoryToTypeInfoListDict, Dictionary<string, UnityEngine.Object> resDict, Action<ProduceItemStoreCategoryToggleUIController> onCategoryToggleSelected, Action<int> onItemTypeToggleSeleced)
        {
            // Hides every pooled category first. The ones reused below are shown again by
            // InitProduceCategoryToggle, and the rest stay hidden.
            foreach (ProduceItemStoreCategoryToggleUIController controller in this.m_categoryToggleCtrlList)
            {
                controller.gameObject.SetActive(false);
            }
            for (int i = 0; i < blueprintCategoryList.Count; i++)
            {
                int category = blueprintCategoryList[i];
                // Grows the pool to blueprintCategoryList.Count, so index i below is always valid.
                // Only the first pass adds anything: with a pool of 2 and 5 categories, it adds 3
                // at i = 0.
                this.CreateAllProduceCategoryToggle(blueprintCategoryList.Count, onCategoryToggleSelected);
                ProduceItemStoreCategoryToggleUIController categoryToggleCtrl = this.m_categoryToggleCtrlList[i];
                // With bluePrintCountDic holding {3: 5}, category 3 gets 5 and category 4 gets -1.
                int bpCount = bluePrintCountDic.ContainsKey(category) ? bluePrintCountDic[category] : -1;
                this.InitProduceCategoryToggle(mode, categoryToggleCtrl, category, bpCount);
                // Hides all pooled type toggles of this category; InitProduceTypeToggle shows
                // again the ones that are reused.
                foreach (ProduceItemStoreTypeToggleUIController typeToggleCtrl in categoryToggleCtrl.m_itemTypeToggleList)
                {
                    typeToggleCtrl.gameObject.SetActive(false);
                }
                // Keeps the category's type template hidden so that clones made from it start
                // inactive.
                categoryToggleCtrl.ItemTypePrefab.SetActive(false);
                List<int> typeIdList = categoryToTypeInfoListDict[category];
                // A null or empty type list falls through to the placeholder branch below.
                if ((typeIdList != null) && (typeIdList.Count != 0))
                {
                    for (int j = 0; j < typeIdList.Count; j++)
                    {
                        int typeId = typeIdList[j];
                        // Each call adds at most one toggle, but it runs once per j, so the list
                        // always has at least j+1 entries. With an empty list and 3 types, the
                        // calls at j = 0, 1 and 2 each add one toggle.
                        this.CreateProduceCategoryAllTypeToggle(categoryToggleCtrl, typeIdList.Count, onItemTypeToggleSeleced);
                        ProduceItemStoreTypeToggleUIController itemTypeToggleCtrl = categoryToggleCtrl.m_itemTypeToggleList[j];
                        this.InitProduceTypeToggle(mode, itemTypeToggleCtrl, typeId);
                    }
                    categoryToggleCtrl.ItemTypeToggleRoot.SetActive(false);
                    continue;
                }
                // With no types, the category's own type template is shown as a single
                // no-blueprint entry instead of cloning it.
                GameObject itemTypePrefab = categoryToggleCtrl.ItemTypePrefab;
                // Controllers are created on the template only the first time; later rebuilds find
                // the component already there.
                if (itemTypePrefab.GetComponent<ProduceItemStoreTypeToggleUIController>() == null)
                {
                    itemTypePrefab.GetComponent<PrefabControllerCreater>().CreateAllControllers(true);
                }
                ProduceItemStoreTypeToggleUIController placeholderToggleCtrl = itemTypePrefab.GetComponent<ProduceItemStoreTypeToggleUIController>();
                categoryToggleCtrl.ItemTypeToggleRoot.SetActive(false);
                placeholderToggleCtrl.SetToNoBlueprintMode();
                placeholderToggleCtrl.gameObject.SetActive(true);
            }
            // Keeps both shared templates hidden after the rebuild.
            this.m_categoryToggleTempObj.SetActive(false);
            this.m_ItemTypeToggle.SetActive(false);
        }

        /// <summary>
        /// Appends clones of the category template until the pool holds count entries. A count at
        /// or below the pool size does nothing.
        /// </summary>
        private void CreateAllProduceCategoryToggle(int count, Action<ProduceItemStoreCategoryToggleUIController> onCategoryToggleSelected)
        {
            int addCount = count - this.m_categoryToggleCtrlList.Count;
            if (addCount > 0)
            {
                for (int i = 0; i < addCount; i++)
                {
                    GameObject categoryObj = Instantiate<GameObject>(this.m_categoryToggleTempObj);
                    categoryObj.GetComponent<PrefabControllerCreater>().CreateAllControllers(true);
                    // Uses the template's own parent, so clones sit in the same content container,
                    // and worldPositionStays false keeps their local layout values.
                    categoryObj.transform.SetParent(this.m_categoryToggleTempObj.transform.parent, false);
                    ProduceItemStoreCategoryToggleUIController item = categoryObj.GetComponent<ProduceItemStoreCategoryToggleUIController>();
                    item.RegEventOnToggleSelected(onCategoryToggleSelected);
                    this.m_categoryToggleCtrlList.Add(item);
                }
            }
        }

        /// <summary>
        /// Clears the selection, then selects the first cached item whose config id, bound flag and
        /// freezing flag all match. If no item matches, the selection stays cleared. For a cache of
        /// [id 10 bound, id 10 unbound and not freezing], blueprintId 10 with isBind false and
        /// isFreezing false selects index 1.
        /// </summary>
        public void UpdateItemListSelect(int blueprintId, bool isBind, bool isFreezing)
        {
            this.m_itemStoreListCtrl.UpdateSingleSelectItem(-1);
            int index = 0;
            using (List<ILBStoreItemClient>.Enumerator enumerator = this.m_itemStoreListCache.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ILBStoreItemClient current = enumerator.Current;
                    int itemConfigId = ClientStoreItemBaseHelper.GetItemConfigId(current.GetItemType(), current.GetConfigInfo<object>());
                    if (((itemConfigId == blueprintId) && (isBind == current.IsBind())) && (isFreezing == current.IsFreezing()))
                    {
                        this.m_itemStoreListCtrl.UpdateSingleSelectItem(index);
                        break;
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// Matches on config id alone and reports the matched item's bound and freezing flags
        /// through the out parameters. When nothing matches, both are false and the selection stays
        /// cleared.
        /// </summary>
        public void UpdateItemListSelect_UserGuide(int blueprintId, out bool isBind, out bool isFreezing)
        {
            isBind = false;
            isFreezing = false;
            this.m_itemStoreListCtrl.UpdateSingleSelectItem(-1);
            int index = 0;
            using (List<ILBStoreItemClient>.Enumerator enumerator = this.m_itemStoreListCache.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    ILBStoreItemClient current = enumerator.Current;
                    if (ClientStoreItemBaseHelper.GetItemConfigId(current.GetItemType(), current.GetConfigInfo<object>()) == blueprintId)
                    {
                        isBind = current.IsBind();
                        isFreezing = current.IsFreezing();
                        this.m_itemStoreListCtrl.UpdateSingleSelectItem(index);
                        break;
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// Scrolls the menu so that a type toggle lying below the visible area ends with its bottom
        /// edge at the viewport bottom. It does nothing when the content fits, when the category or
        /// type toggle is not found, or when the toggle is already visible.
        /// </summary>
        public void SetMenuItemScrollToViewBottom(EllaLio.ConfigData.BlueprintCategory category, EllaLio.ConfigData.BlueprintType type)
        {
            // Runs only when the content is taller than the viewport, which also keeps scrollRange
            // below above zero.
            if (this.m_itemTypeToggleScrollView.content.rect.height > this.m_itemTypeToggleScrollView.viewport.rect.height)
            {
                RectTransform categoryRect = null;
                RectTransform typeRect = null;
                RectTransform typeRootRect = null;
                using (List<ProduceItemStoreCategoryToggleUIController>.Enumerator enumerator = this.m_categoryToggleCtrlList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ProduceItemStoreCategoryToggleUIController current = enumerator.Current;
                        if (current.Category == ((int) category))
                        {
                            categoryRect = current.transform as RectTransform;
                            typeRootRect = current.ItemTypeToggleRoot.transform as RectTransform;
                            using (List<ProduceItemStoreTypeToggleUIController>.Enumerator enumerator2 = current.m_itemTypeToggleList.GetEnumerator())
                            {
                                while (enumerator2.MoveNext())
                                {
                                    ProduceItemStoreTypeToggleUIController typeToggle = enumerator2.Current;
                                    if (typeToggle.m_type == ((int) type))
                                    {
                                        typeRect = typeToggle.transform as RectTransform;
                                        break;
                                    }
                                }
                            }
                            // Stops after the first category with a matching Category, even if
                            // none of its type toggles matched.
                            break;
                        }
                    }
                }
                if (((categoryRect != null) && (typeRect != null)) && (typeRootRect != null))
                {
                    // Distance from the content top down to the bottom edge of the type toggle. It
                    // is built from the nested anchored positions and corrected for each pivot.
                    // With the parent pivots y at 1 and the toggle pivot y at 0 the height terms
                    // drop out. A y sum of -900 then gives 900.
                    float typeBottomOffset = Mathf.Abs((float) ((categoryRect.anchoredPosition.y + typeRootRect.anchoredPosition.y) + typeRect.anchoredPosition.y)) - (categoryRect.rect.height * (1f - categoryRect.pivot.y)) - (typeRootRect.rect.height * (1f - typeRootRect.pivot.y)) + (typeRect.rect.height * typeRect.pivot.y);
                    // Subtracting the current content offset gives how far the toggle's bottom
                    // lies below the top of the visible area. This method only ever scrolls down
                    // to reveal the toggle, never up.
                    if (typeBottomOffset - Mathf.Abs(this.m_itemTypeToggleScrollView.content.anchoredPosition.y) > this.m_itemTypeToggleScrollView.viewport.rect.height)
                    {
                        float scrollRange = this.m_itemTypeToggleScrollView.content.rect.height - this.m_itemTypeToggleScrollView.viewport.rect.height;
                        float neededOffset = typeBottomOffset - this.m_itemTypeToggleScrollView.viewport.rect.height;
                        // With a content height of 1500, a viewport of 600 and an offset of 900,
                        // scrollRange is 900 and neededOffset is 300. That gives 1 - 300/900 ≈
                        // 0.667, which scrolls the content 300 so the visible bottom lands at 900.
                        this.m_itemTypeToggleScrollView.verticalNormalizedPosition = 1f - (neededOffset / scrollRange);
                    }
                }
            }
        }

        /// <summary>
        /// The index must be valid in m_itemStoreListCache, so the cache and the list control must
        /// hold the same list.
        /// </summary>
        public void OnItemClick(int index)
        {
            if (this.EventOnItemClick != null)
            {
                this.EventOnItemClick(this.m_itemStoreListCache[index]);
            }
        }

        public void OnCloseButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnCloseButtonClick != null)
            {
                this.EventOnCloseButtonClick();
            }
        }

        /// <summary>
        /// Shows and labels one pooled category toggle. "GuildProduce" and "SelfProduce" pick the
        /// config table, and any other mode leaves the label empty. bpCount is -1 when the caller
        /// had no count for this category.
        /// </summary>
        private void InitProduceCategoryToggle(string mode, ProduceItemStoreCategoryToggleUIController categoryToggleCtrl, int category, int bpCount = -1)
        {
            categoryToggleCtrl.gameObject.SetActive(true);
            categoryToggleCtrl.SetBlueprintCategory(category);
            string toggleName = string.Empty;
            if (mode == "GuildProduce")
            {
                ConfigDataGuildProduceCategoryInfo configDataGuildProduceCategoryInfo = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildProduceCategoryInfo(category);
                toggleName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configDataGuildProduceCategoryInfo.NameStrKey);
            }
            else if (mode == "SelfProduce")
            {
                ConfigDataBlueprintCategoryInfo configDataBlueprintCategoryInfo = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataBlueprintCategoryInfo(category);
                toggleName = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configDataBlueprintCategoryInfo.NameStrKey);
            }
            categoryToggleCtrl.SetToggleName(toggleName);
            categoryToggleCtrl.SetItemNumber(bpCount);
        }

        /// <summary>
        /// Clones the category's type template into its type row and registers the callback. It
        /// adds at most one toggle per call, so CreateAllToggles calls it once per type.
        /// </summary>
        private void CreateProduceCategoryAllTypeToggle(ProduceItemStoreCategoryToggleUIController categoryToggleCtrl, int count, Action<int> onBlueprintTypeToggleSeleced)
        {
            int addCount = count - categoryToggleCtrl.m_itemTypeToggleList.Count;
            if (addCount > 0)
            {
                GameObject item = Instantiate<GameObject>(categoryToggleCtrl.ItemTypePrefab);
                // Parenting under ItemTypeToggleRoot means that activating or deactivating the
                // root shows or hides all type toggles of this category together.
                item.transform.SetParent(categoryToggleCtrl.ItemTypeToggleRoot.transform, false);
                item.GetComponent<PrefabControllerCreater>().CreateAllControllers(true);
                ProduceItemStoreTypeToggleUIController typeToggleCtrl = item.GetComponent<ProduceItemStoreTypeToggleUIController>();
                categoryToggleCtrl.m_itemTypeToggleList.Add(typeToggleCtrl);
                typeToggleCtrl.RegTypeToggleEvent(onBlueprintTypeToggleSeleced);
            }
        }

        private void InitProduceTypeToggle(string mode, ProduceItemStoreTypeToggleUIController itemTypeToggleCtrl, int typeId)
        {
            itemTypeToggleCtrl.gameObject.SetActive(true);
            // Every type toggle in every category joins one panel-wide ToggleGroup, so Unity lets
            // at most one of them be on at a time.
            itemTypeToggleCtrl.TypeToggle.group = this.m_itemTypeToggleGroup;
            // Restores normal mode on reused toggles, and on clones of a template that the
            // placeholder branch may have switched to no-blueprint mode, since Instantiate copies
            // component state.
            itemTypeToggleCtrl.SetToNormalMode();
            itemTypeToggleCtrl.SetType(typeId);
            string typeNameText = string.Empty;
            if (mode == "GuildProduce")
            {
                ConfigDataGuildProduceTypeInfo configDataGuildProduceTypeInfo = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildProduceTypeInfo(typeId);
                // A missing config entry leaves the name empty instead of failing.
                if (configDataGuildProduceTypeInfo != null)
                {
                    typeNameText = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configDataGuildProduceTypeInfo.NameStrKey);
                }
            }
            else if (mode == "SelfProduce")
            {
                ConfigDataBlueprintTypeInfo configDataBlueprintTypeInfo = EllaLio.ProjectX.Common.ConfigDataHelper.ConfigDataLoader.GetConfigDataBlueprintTypeInfo(typeId);
                if (configDataBlueprintTypeInfo != null)
                {
                    typeNameText = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(configDataBlueprintTypeInfo.NameStrKey);
                }
            }
            itemTypeToggleCtrl.SetTypeNameText(typeNameText);
        }
    }
}

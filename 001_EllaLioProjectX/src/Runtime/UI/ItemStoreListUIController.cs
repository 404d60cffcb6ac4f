/*
 * Drives a pooled, virtualized grid of store items with two interchangeable sets of category
 * toggles, a dropdown and a storage-space bar, and turns user input into events carrying data
 * indices or tab values. Callers first let field binding run, then call CreateItemListPool so
 * every pooled cell is wired to the click and fill handlers, then push data with
 * UpdateItemStoreList. The item list, resource dictionary and selected index are cached and
 * shared: cells pull from that cache when the scroll view asks them to fill, and the single-item
 * update and selection methods rewrite it. Lookups by index, by config id or by item kind only see
 * cells currently instantiated in the scroll view. Clear drops the caches, toggle listeners and
 * most subscribers so the controller can be reused.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using MarchingBytes;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Item store list view; it keeps no item state of its own beyond the cached list handed to
    /// UpdateItemStoreList.
    /// </summary>
    public class ItemStoreListUIController : UIControllerBase
    {
        /// <summary>
        /// Tab values raised through EventOnActiveTabChanged and accepted by UpdateToggleState;
        /// Building, Flagship and GuildOther have no toggle in this class, so they are never raised
        /// here.
        /// </summary>
        public enum ItemStoreTabType
        {
            All = 0,
            SpaceShip = 1,
            Weapon = 2,
            Ammo = 3,
            Device = 4,
            Component = 5,
            Chip = 6,
            Material = 7,
            BluePrint = 8,
            CrackBox = 9,
            FeatsBook = 10,
            Other = 11,
            Building = 12,
            Flagship = 13,
            GuildOther = 14,
        }

        /// <summary>
        /// Raised only when a toggle turns on, never when it turns off, so switching tabs produces
        /// one notification for the newly active tab.
        /// </summary>
        public event Action<ItemStoreTabType> EventOnActiveTabChanged = null;

        /// <summary>
        /// Receives the dropdown's new option index; UpdateDropDownMenu resets the value to 0,
        /// which can raise this when the old value differed.
        /// </summary>
        public event Action<int> EventOnDropdownChanged = null;

        /// <summary>
        /// Handlers receive the data index of the clicked item in the cached list, not a cell
        /// position.
        /// </summary>
        public event Action<int> EventOnItemClicked = null;

        public event Action<int> EventOnItemDoubleClicked = null;

        public event Action<int> EventOnItem3DTouch = null;

        public event Action EventOnItemListScrollViewClick = null;

        /// <summary>
        /// Raised after the default icon fill, selection state and rank flag are applied, so a
        /// subscriber can change the cell last.
        /// </summary>
        public event Action<ILBStoreItemClient, CommonItemIconUIController> EventOnItemFilled = null;

        /// <summary>
        /// Data index of the selected item; -1 means none, and any index not matching a cell leaves
        /// every cell unselected.
        /// </summary>
        private int m_selectedIndex = -1;
        /// <summary>
        /// Passed to the icon helper on every fill; Clear restores it to true.
        /// </summary>
        private bool m_isShowItemCount = true;

        /// <summary>
        /// Source for every cell fill; null until UpdateItemStoreList runs and again after Clear,
        /// so the update and lookup methods that index it need a list to be set first.
        /// </summary>
        private List<ILBStoreItemClient> m_cachedItemList;
        /// <summary>
        /// Resources passed to the icon helper when a cell is filled.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_cachedResDict;

        /// <summary>
        /// Instance created in OnBindFiledsCompleted and used as the prefab for the item pool.
        /// </summary>
        private GameObject m_itemTemplateGo;

        private AuctionBuyItemFilterType m_AuctionBuyItemFilterType;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController UIStateCtrl;

        [AutoBind("./ItemStoreListScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect ItemStoreListScrollRect;

        [AutoBind("./ItemStoreListScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollViewEventHandler ItemListScrollViewClick;

        /// <summary>
        /// Pool supplying the cells the loop scroll view reuses; its pool info is configured in
        /// CreateItemListPool.
        /// </summary>
        [AutoBind("./ItemStoreListScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool ItemStoreListUIItemPool;

        [AutoBind("./ItemStoreListScrollView/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public GridLayoutGroup ContentGridLayoutGroup;

        [AutoBind("./ItemTypeToggleGroup", AutoBindAttribute.InitState.NotInit, false)]
        public ScrollRect ItemTypeToggleGroupGo;

        [AutoBind("./ItemTypeToggleGroup/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public GridLayoutGroup ToggleGridLayoutGroup;

        [AutoBind("./ItemTypeToggleGroup/Viewport/BigToggleContent", AutoBindAttribute.InitState.NotInit, false)]
        public GridLayoutGroup BigToggleGridLayoutGroup;

        [AutoBind("./ItemStoreNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ItemStoreNameText;

        [AutoBind("./ItemTypeToggleGroup/Viewport/Content/AllToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle AllToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/Content/ShipToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle ShipToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/Content/WeaponToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle WeaponToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/Content/AmmoToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle AmmoToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/Content/DeviceToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle DeviceToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/Content/ComponentToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle ComponentToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/Content/ChipToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle ChipToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/Content/MaterialToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle MaterialToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/Content/BluePrintToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle BluePrintToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/Content/CrackBoxToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle CrackBoxToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/Content/FeatsBookToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle FeatsBookToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/Content/QuestItemToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle QuestItemToggle;

        /// <summary>
        /// Second copy of the category toggles under BigToggleContent; ShowItemTypeToggleGroup
        /// picks which copy is visible.
        /// </summary>
        [AutoBind("./ItemTypeToggleGroup/Viewport/BigToggleContent/AllToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle AllBigToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/BigToggleContent/ShipToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle ShipBigToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/BigToggleContent/WeaponToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle WeaponBigToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/BigToggleContent/AmmoToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle AmmoBigToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/BigToggleContent/DeviceToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle DeviceBigToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/BigToggleContent/ComponentToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle ComponentBigToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/BigToggleContent/ChipToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle ChipBigToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/BigToggleContent/MaterialToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle MaterialBigToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/BigToggleContent/BluePrintToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle BluePrintBigToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/BigToggleContent/CrackBoxToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle CrackBoxBigToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/BigToggleContent/FeatsBookToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle FeatsBookBigToggle;

        [AutoBind("./ItemTypeToggleGroup/Viewport/BigToggleContent/QuestItemToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle QuestItemBigToggle;

        [AutoBind("./DropDownButton", AutoBindAttribute.InitState.NotInit, false)]
        public Dropdown DropDownButton;

        [AutoBind("./ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemRoot;

        [AutoBind("./UnloadAllButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx UnloadAllButton;

        [AutoBind("./StoreSpace", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject StoreSpaceGo;

        [AutoBind("./StoreSpace/StoreSpaceText", AutoBindAttribute.InitState.NotInit, false)]
        public Text StoreSpaceText;

        [AutoBind("./StoreSpace/StoreSpaceProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image StoreSpaceProgressBar;

        /// <summary>
        /// Key used both to find the pool info and to ignore creation callbacks from other pools.
        /// </summary>
        private const string m_itemStoreListUIItemPoolName = "ItemStoreListItem";
        private const string m_itemStoreListItemAssetName = "ItemStoreListItem";

        /// <summary>
        /// Small and big toggles share the same handlers, so either layout reports the same tab
        /// value.
        /// </summary>
        public void Start()
        {
            this.AllToggle.onValueChanged.AddListener(OnToggleAllValueChanged);
            this.ShipToggle.onValueChanged.AddListener(OnToggleShipsValueChanged);
            this.WeaponToggle.onValueChanged.AddListener(OnToggleWeaponValueChanged);
            this.AmmoToggle.onValueChanged.AddListener(OnToggleAmmoValueChanged);
            this.DeviceToggle.onValueChanged.AddListener(OnToggleDeviceValueChanged);
            this.ComponentToggle.onValueChanged.AddListener(OnToggleComponentValueChanged);
            this.ChipToggle.onValueChanged.AddListener(OnToggleChipValueChanged);
            this.MaterialToggle.onValueChanged.AddListener(OnToggleMaterialValueChanged);
            this.FeatsBookToggle.onValueChanged.AddListener(OnToggleFeatsBookValueChanged);
            this.BluePrintToggle.onValueChanged.AddListener(OnToggleBluePrintValueChanged);
            this.CrackBoxToggle.onValueChanged.AddListener(OnToggleCrackBoxValueChanged);
            this.QuestItemToggle.onValueChanged.AddListener(OnToggleQuestItemValueChanged);

            this.AllBigToggle.onValueChanged.AddListener(OnToggleAllValueChanged);
            this.ShipBigToggle.onValueChanged.AddListener(OnToggleShipsValueChanged);
            this.WeaponBigToggle.onValueChanged.AddListener(OnToggleWeaponValueChanged);
            this.AmmoBigToggle.onValueChanged.AddListener(OnToggleAmmoValueChanged);
            this.DeviceBigToggle.onValueChanged.AddListener(OnToggleDeviceValueChanged);
            this.ComponentBigToggle.onValueChanged.AddListener(OnToggleComponentValueChanged);
            this.ChipBigToggle.onValueChanged.AddListener(OnToggleChipValueChanged);
            this.MaterialBigToggle.onValueChanged.AddListener(OnToggleMaterialValueChanged);
            this.FeatsBookBigToggle.onValueChanged.AddListener(OnToggleFeatsBookValueChanged);
            this.BluePrintBigToggle.onValueChanged.AddListener(OnToggleBluePrintValueChanged);
            this.CrackBoxBigToggle.onValueChanged.AddListener(OnToggleCrackBoxValueChanged);
            this.QuestItemBigToggle.onValueChanged.AddListener(OnToggleQuestItemValueChanged);

            // Dropdown changes are forwarded as the raw option index.
            DropDownButton.onValueChanged.AddListener(OnDropdownValueChanged);
        }

        /// <summary>
        /// Unhooks toggle listeners and resets shared state so the controller can be reused for
        /// another screen.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            // Dropping the caches means the single-item update and selection methods need a new
            // UpdateItemStoreList before use.
            m_cachedItemList = null;
            m_cachedResDict = null;
            this.AllToggle.onValueChanged.RemoveAllListeners();
            this.ShipToggle.onValueChanged.RemoveAllListeners();
            this.WeaponToggle.onValueChanged.RemoveAllListeners();
            this.AmmoToggle.onValueChanged.RemoveAllListeners();
            this.DeviceToggle.onValueChanged.RemoveAllListeners();
            this.ComponentToggle.onValueChanged.RemoveAllListeners();
            this.ChipToggle.onValueChanged.RemoveAllListeners();
            this.MaterialToggle.onValueChanged.RemoveAllListeners();
            this.FeatsBookToggle.onValueChanged.RemoveAllListeners();
            this.BluePrintToggle.onValueChanged.RemoveAllListeners();
            this.CrackBoxToggle.onValueChanged.RemoveAllListeners();
            this.QuestItemToggle.onValueChanged.RemoveAllListeners();

            this.AllBigToggle.onValueChanged.RemoveAllListeners();
            this.ShipBigToggle.onValueChanged.RemoveAllListeners();
            this.WeaponBigToggle.onValueChanged.RemoveAllListeners();
            this.AmmoBigToggle.onValueChanged.RemoveAllListeners();
            this.DeviceBigToggle.onValueChanged.RemoveAllListeners();
            this.ComponentBigToggle.onValueChanged.RemoveAllListeners();
            this.ChipBigToggle.onValueChanged.RemoveAllListeners();
            this.MaterialBigToggle.onValueChanged.RemoveAllListeners();
            this.FeatsBookBigToggle.onValueChanged.RemoveAllListeners();
            this.BluePrintBigToggle.onValueChanged.RemoveAllListeners();
            this.CrackBoxBigToggle.onValueChanged.RemoveAllListeners();
            this.QuestItemBigToggle.onValueChanged.RemoveAllListeners();

            // Subscribers are dropped so a reused controller does not notify previous owners.
            EventOnActiveTabChanged = null;
            EventOnItemClicked = null;
            EventOnItemDoubleClicked = null;
            EventOnItem3DTouch = null;
            EventOnDropdownChanged = null;

            m_isShowItemCount = true;

            // Turns off the guild rank rule so ship cells fill normally on the next use.
            m_IsShowRankTypeLocked = false;
        }

        /// <summary>
        /// Runs once fields are bound; it builds the template cell before the pool is created,
        /// because CreateItemListPool uses m_itemTemplateGo as its prefab.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            this.AutoInitLocalizedString = true;
            GameObject itemTemplatePrefab = this.GetAssetInContainer<GameObject>(m_itemStoreListItemAssetName);
            // The prefab from the asset container is instantiated, so the pool clones this
            // instance with its controllers already created.
            m_itemTemplateGo = GameObject.Instantiate(itemTemplatePrefab);
            PrefabControllerCreater.CreateAllControllers(m_itemTemplateGo);
            // Passing false keeps the template's local layout values rather than its world
            // position when reparenting.
            m_itemTemplateGo.transform.SetParent(ItemRoot.transform, false);

            ItemListScrollViewClick.EventOnScrollViewClick += OnItemListScrollViewClick;

            // Base completion runs last, after the template and scroll click handler are in place.
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// Configures the pool size and prefab, creates the pool, and wires each cell so clicks and
        /// fill requests reach this controller.
        /// </summary>
        public void CreateItemListPool(int poolSize)
        {
            var poolInfo = ItemStoreListUIItemPool.GetPoolInfoByName(m_itemStoreListUIItemPoolName);
            // Size and prefab must be set before CreatePools, which reads this pool info.
            poolInfo.poolSize = poolSize;
            poolInfo.prefab = m_itemTemplateGo;

            ItemStoreListUIItemPool.CreatePools();
            // Subscribing after CreatePools means the cells it just built are wired by the loop
            // below, and any cell the pool creates later is wired by OnPoolObjectCreated.
            ItemStoreListUIItemPool.EventOnPoolObjectCreated += OnPoolObjectCreated;

            var objectPool = ItemStoreListUIItemPool.GetObjectPoolByName(m_itemStoreListUIItemPoolName);
            foreach (var iter in objectPool)
            {
                var itemIconCtrl = iter.gameObject.GetComponent<CommonItemIconUIController>();
                itemIconCtrl.Init();
                itemIconCtrl.RegisterItemClickEvent(OnItemStoreUIItemClick);
                itemIconCtrl.RegisterItemDoubleClickEvent(OnItemStoreUIItemDoubleClick);
                itemIconCtrl.RegisterItem3DtouchEvent(OnItemStoreUIItem3DTouch);
                // The need-fill handler is what copies data from m_cachedItemList into the cell.
                itemIconCtrl.RegisterItemNeedFillEvent(OnItemStoreUIItemFill);
            }
        }

        /// <summary>
        /// Applies list size, grid column or row count and spacing; toggle sizes change only when
        /// the descriptor asks for it.
        /// </summary>
        public void InitItemListSize(ItemStoreListSizeDesc sizeDesc)
        {
            var rect = transform as RectTransform;
            CommonUIUtil.SetRectTransformSize(rect, sizeDesc.ListRectSize);
            this.ContentGridLayoutGroup.constraintCount = sizeDesc.constraintCount;
            this.ContentGridLayoutGroup.spacing = sizeDesc.SpacingSize;

            if (sizeDesc.IsResizeToggleRect)
            {
                var toggleGroupRect = this.ItemTypeToggleGroupGo.transform as RectTransform;
                CommonUIUtil.SetRectTransformSize(toggleGroupRect, sizeDesc.ToggleRectSize);
                // Both toggle grids get the same cell size so switching between them keeps one
                // layout.
                this.ToggleGridLayoutGroup.cellSize = sizeDesc.ToggleCellSize;
                this.BigToggleGridLayoutGroup.cellSize = sizeDesc.ToggleCellSize;
            }
        }

        /// <summary>
        /// Builds the state effect for showing or hiding; showing activates the object first so the
        /// state can play, and picks "ShowFullScreen" or "ShowDummy" by the flag.
        /// </summary>
        public UIPlayingEffectInfo CreateUIShowOrHideEffectInfo(bool isShow, bool useFullSceneEffect)
        {
            UIPlayingEffectInfo info;
            if (isShow)
            {
                gameObject.SetActive(true);
                if (useFullSceneEffect)
                {
                    info = new UIPlayingEffectInfo(UIStateCtrl, "ShowFullScreen");
                }
                else
                {
                    info = new UIPlayingEffectInfo(UIStateCtrl, "ShowDummy");
                }
            }
            else
            {
                // Hiding only requests the "Close" state and leaves the object active here.
                info = new UIPlayingEffectInfo(UIStateCtrl, "Close");
            }
            return info;
        }

        public CommonUIStateEffectProcess CreateUIShowOrHideProcess(bool isShow, bool useFullSceneEffect = false)
        {
            // Wraps the single effect in a parallel process so callers can run it through the
            // common UI process flow.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { CreateUIShowOrHideEffectInfo(isShow, useFullSceneEffect) });
        }

        /// <summary>
        /// Hiding hides the whole toggle area; showing also chooses which grid is visible and
        /// scrollable.
        /// </summary>
        public void ShowItemTypeToggleGroup(bool isshow , bool isBig = false)
        {
            this.ItemTypeToggleGroupGo.gameObject.SetActive(isshow);
            if (isshow)
            {
                // The ScrollRect content is swapped so scrolling drives whichever grid is shown.
                ItemTypeToggleGroupGo.content = isBig ? BigToggleGridLayoutGroup.transform as RectTransform : ToggleGridLayoutGroup.transform as RectTransform;
                this.BigToggleGridLayoutGroup.gameObject.SetActive(isBig);
                this.ToggleGridLayoutGroup.gameObject.SetActive(!isBig);
            }
        }

        /// <summary>
        /// Visibility of the small toggles is set by GameObject name keys; any toggle whose name is
        /// absent is shown, so passing {"AmmoToggle"} hides Ammo and re-shows all others; the big
        /// toggles are untouched.
        /// </summary>
        public void HideSomeItemTypeToggle(HashSet<string> hideToggles)
        {
            this.AllToggle.gameObject.SetActive(!hideToggles.Contains("AllToggle"));
            this.ShipToggle.gameObject.SetActive(!hideToggles.Contains("ShipToggle"));
            this.WeaponToggle.gameObject.SetActive(!hideToggles.Contains("WeaponToggle"));
            this.AmmoToggle.gameObject.SetActive(!hideToggles.Contains("AmmoToggle"));
            this.DeviceToggle.gameObject.SetActive(!hideToggles.Contains("DeviceToggle"));
            this.ComponentToggle.gameObject.SetActive(!hideToggles.Contains("ComponentToggle"));
            this.ChipToggle.gameObject.SetActive(!hideToggles.Contains("ChipToggle"));
            this.MaterialToggle.gameObject.SetActive(!hideToggles.Contains("MaterialToggle"));
            this.BluePrintToggle.gameObject.SetActive(!hideToggles.Contains("BluePrintToggle"));
            this.CrackBoxToggle.gameObject.SetActive(!hideToggles.Contains("CrackBoxToggle"));
            this.FeatsBookToggle.gameObject.SetActive(!hideToggles.Contains("FeatsBookToggle"));
            this.QuestItemToggle.gameObject.SetActive(!hideToggles.Contains("QuestItemToggle"));
        }

        /// <summary>
        /// Sets visibility of the name text, storage space block and dropdown independently.
        /// </summary>
        public void ShowStoreSpaceAndDropdownRegion(
            bool isShowName, bool isShowStoreSpace, bool isShowDropDown = false, string dropdownTipText = "")
        {
            ItemStoreNameText.gameObject.SetActive(isShowName);
            StoreSpaceGo.SetActive(isShowStoreSpace);
            DropDownButton.gameObject.SetActive(isShowDropDown);
            if (isShowDropDown)
            {
            }
        }

        public void EnableItemList(bool isshow)
        {
            this.ItemStoreListScrollRect.gameObject.SetActive(isshow);
        }

        /// <summary>
        /// Takes effect on the next fill, so already visible cells keep their count display until
        /// refilled.
        /// </summary>
        public void EnableShowItemCount(bool isShow)
        {
            m_isShowItemCount = isShow;
        }

        public void SetItemStoreName(string name)
        {
            ItemStoreNameText.text = name;
        }

        /// <summary>
        /// Caches the data, sizes the virtual list to its count and refills from startIndex; the
        /// caches are set before the refill because filling cells reads them.
        /// </summary>
        public void UpdateItemStoreList(List<ILBStoreItemClient> itemList, Dictionary<string, UnityEngine.Object> resDict,
            int startIndex = 0, int selectedIndex = -1)
        {
            m_cachedItemList = itemList;
            m_cachedResDict = resDict;
            m_selectedIndex = selectedIndex;

            ItemStoreListScrollRect.totalCount = itemList.Count;
            // Cells filled here already set selection from m_selectedIndex; the explicit pass
            // below clears cells that were not refilled and marks the selected one if it is on
            // screen.
            ItemStoreListScrollRect.RefillCells(startIndex);
            SetAllActiveItemUnselect();
            // An off-screen or -1 selection returns null, so no cell is marked.
            var itemCtrl = GetActiveItemByIndex(m_selectedIndex);
            if (itemCtrl != null)
            {
                itemCtrl.SetIconIsSelected(true);
            }
        }

        /// <summary>
        /// Moves the selection: all visible cells are cleared, then the new cell, if visible, is
        /// refilled and the fill marks it selected because its index matches m_selectedIndex.
        /// </summary>
        public void UpdateSingleSelectItem(int selectIndex)
        {
            m_selectedIndex = selectIndex;
            SetAllActiveItemUnselect();

            // Out-of-range indices, including -1, leave every visible cell unselected while still
            // storing the index.
            if (selectIndex < 0 || selectIndex >= m_cachedItemList.Count)
            {
                return;
            }

            var itemCtrl = GetActiveItemByIndex(m_selectedIndex);
            if (itemCtrl != null)
            {
                OnItemStoreUIItemFill(itemCtrl);
            }
        }

        /// <summary>
        /// Replaces one cached entry; a visible cell is refilled now, an off-screen one picks up
        /// the new data when it next fills.
        /// </summary>
        public void UpdateSingleItemInfo(int index, ILBStoreItemClient itemInfo)
        {
            if (index < 0 || index >= m_cachedItemList.Count)
            {
                return;
            }

            m_cachedItemList[index] = itemInfo;
            var itemCtrl = GetActiveItemByIndex(index);
            if (itemCtrl != null)
            {
                OnItemStoreUIItemFill(itemCtrl);
            }
        }

        /// <summary>
        /// An empty list hides the dropdown; otherwise options are rebuilt and the first option is
        /// chosen.
        /// </summary>
        public void UpdateDropDownMenu(List<string> dropDownItemList)
        {
            if (dropDownItemList.Count == 0)
            {
                DropDownButton.gameObject.SetActive(false);
            }
            else
            {
                DropDownButton.gameObject.SetActive(true);
                DropDownButton.ClearOptions();
                DropDownButton.AddOptions(dropDownItemList);
                DropDownButton.RefreshShownValue();
                // Setting the value in Unity raises onValueChanged when it changes, which reaches
                // EventOnDropdownChanged.
                DropDownButton.value = 0;
            }
        }

        /// <summary>
        /// Turns on the matching toggle in both sets; in Unity setting isOn raises onValueChanged
        /// when the value changes, so this can notify EventOnActiveTabChanged once per toggle that
        /// flips.
        /// </summary>
        public void UpdateToggleState(ItemStoreTabType currTabType, bool isBig = false)
        {
            switch (currTabType)
            {
                case ItemStoreTabType.All:
                    this.AllBigToggle.isOn = true;
                    this.AllToggle.isOn = true;
                    break;
                case ItemStoreTabType.SpaceShip:
                    this.ShipBigToggle.isOn = true;
                    this.ShipToggle.isOn = true;
                    break;
                case ItemStoreTabType.Weapon:
                    this.WeaponBigToggle.isOn = true;
                    this.WeaponToggle.isOn = true;
                    break;
                case ItemStoreTabType.Ammo:
                    this.AmmoBigToggle.isOn = true;
                    this.AmmoToggle.isOn = true;
                    break;
                case ItemStoreTabType.Chip:
                    this.ChipBigToggle.isOn = true;
                    this.ChipToggle.isOn = true;
                    break;
                case ItemStoreTabType.Material:
                    this.MaterialBigToggle.isOn = true;
                    this.MaterialToggle.isOn = true;
                    break;
                case ItemStoreTabType.FeatsBook:
                    this.FeatsBookBigToggle.isOn = true;
                    this.FeatsBookToggle.isOn = true;
                    break;
                case ItemStoreTabType.BluePrint:
                    this.BluePrintBigToggle.isOn = true;
                    this.BluePrintToggle.isOn = true;
                    break;
                case ItemStoreTabType.CrackBox:
                    this.CrackBoxBigToggle.isOn = true;
                    this.CrackBoxToggle.isOn = true;
                    break;
                // The Other tab is shown by the QuestItem toggles, matching
                // OnToggleQuestItemValueChanged.
                case ItemStoreTabType.Other:
                    this.QuestItemBigToggle.isOn = true;
                    this.QuestItemToggle.isOn = true;
                    break;
                // Device, Component, Building, Flagship and GuildOther fall here and change no
                // toggle.
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows used over total space with the unit string, and the bar fill as their ratio.
        /// </summary>
        public void UpdateItemStoreSpace(ulong currVal, ulong maxSpace)
        {
            // Example: currVal 30, maxSpace 120 gives progress 0.25 and the text "30/120" followed
            // by the unit.
            float progress = currVal * 1.0f / maxSpace;
            StoreSpaceText.text = string.Format("{0}/{1} {2}", currVal, maxSpace, StringFormatUtil.GetUnitStereString());
            // Unity clamps fillAmount to 0..1, so values above the maximum show a full bar.
            StoreSpaceProgressBar.fillAmount = progress;
        }

        /// <summary>
        /// Returns the data index of the first cell in view, or 0 when the scroll view reports
        /// none.
        /// </summary>
        public int GetFirstVisibleItemIndex()
        {
            GameObject go = this.ItemStoreListScrollRect.GetFirstGameObjectInViewRect();
            if (go == null)
            {
                return 0;
            }
            else
            {
                return go.GetComponent<CommonItemIconUIController>().GetItemIndex();
            }
        }

        /// <summary>
        /// 返回对应itemType为confId的item的RectTransform
        /// </summary>
        /// <param name="confId"></param>
        /// <returns></returns>
        public RectTransform GetItemRectByConfId(StoreItemType itemType, int confId)
        {
            // Linear search for the first cached item of the given type whose config id matches;
            // example: if entry 7 is the first match, the cell for data index 7 is returned only
            // if it is currently instantiated.
            if (m_cachedItemList != null)
            {
                for (int i = 0; i < m_cachedItemList.Count; i++)
                {
                    ILBStoreItemClient itemInfo = m_cachedItemList[i];
                    if (itemInfo.GetItemType() == itemType)
                    {
                        int itemConfigId = ClientStoreItemBaseHelper.GetItemConfigId(
                            itemInfo.GetItemType(), itemInfo.GetConfigInfo<object>());
                        if (confId == itemConfigId)
                        {
                            CommonItemIconUIController itemCtrl = GetActiveItemByIndex(i);
                            if (itemCtrl != null)
                            {
                                return itemCtrl.transform as RectTransform;
                            }
                            else
                            {
                                // The search stops at the first match even when that cell is not
                                // on screen, returning null rather than looking further.
                                return null;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 获取第一个物品的btn
        /// </summary>
        /// <returns></returns>
        public RectTransform GetFirstItemRect()
        {
            // Returns the cell for data index 0, or null when the list is empty or that cell is
            // not instantiated.
            if (m_cachedItemList != null && m_cachedItemList.Count > 0)
            {
                var itemCtrl = GetActiveItemByIndex(0);
                if (itemCtrl == null)
                {
                    return null;
                }
                return itemCtrl.transform as RectTransform;
            }

            return null;
        }

        /// <summary>
        /// Enables the guild ship rule used during fills and stores the rank it compares against;
        /// cells already filled change only when refilled.
        /// </summary>
        public void SetRankTypeByGuildShipHangar(RankType rank)
        {
            m_IsShowRankTypeLocked = true;
            m_CurRankTypeForGuild = rank;
        }

        /// <summary>
        /// Maps a data index to its live cell by scanning instantiated cells; data indices outside
        /// the visible window return null.
        /// </summary>
        public CommonItemIconUIController GetActiveItemByIndex(int itemIndex)
        {
            List<GameObject> activeInContextObjlist = ItemStoreListScrollRect.GetActiveGameObjectListInContext();
            ScrollItemBaseUIController itemBaseCtrl = null;
            for (int i = 0; i < activeInContextObjlist.Count; i++)
            {
                itemBaseCtrl = activeInContextObjlist[i].GetComponent<ScrollItemBaseUIController>();
                if (itemBaseCtrl.ItemIndex == itemIndex)
                {
                    return activeInContextObjlist[i].GetComponent<CommonItemIconUIController>();
                }
            }
            return null;
        }

        /// <summary>
        /// Clears selection on instantiated cells only; off-screen items get their state when
        /// filled.
        /// </summary>
        public void SetAllActiveItemUnselect()
        {
            List<GameObject> activeInContextObjlist = ItemStoreListScrollRect.GetActiveGameObjectListInContext();
            for (int i = 0; i < activeInContextObjlist.Count; i++)
            {
                CommonItemIconUIController itemCtrl = activeInContextObjlist[i].GetComponent<CommonItemIconUIController>();
                itemCtrl.SetIconIsSelected(false);
            }
        }

        /// <summary>
        /// Maps progress to a hue from 0.25 down to 0 at full saturation and value; example: 0
        /// gives hue 0.25, 0.5 gives 0.125, 1 gives 0, the red end.
        /// </summary>
        Color GetCurrentProgressGreenToRedColor(float progress)
        {
            progress = 0.25f - progress / 4.0f;
            return Color.HSVToRGB(progress, 1.0f, 1.0f);
        }



        //////////////////公会红蓝特殊处理


        private bool m_IsShowRankTypeLocked = false;
        /// <summary>
        /// Rank supplied by SetRankTypeByGuildShipHangar; it is read only while
        /// m_IsShowRankTypeLocked is true.
        /// </summary>
        private RankType m_CurRankTypeForGuild;

        /// <summary>
        /// When the guild rule is on, reads the item as a ship: T3 ships always show blueprint
        /// mode, and T2 ships do so only when the stored rank is T1.
        /// </summary>
        private void SetRankTypeFlagForGuildShipHangar(ILBStoreItemClient item, CommonItemIconUIController storeItemCtrl)
        {
            if (m_IsShowRankTypeLocked)
            {
                ConfigDataSpaceShipInfo shipinfo = item.GetConfigInfo<ConfigDataSpaceShipInfo>();
                if (shipinfo.Rank == RankType.RankType_T2)
                {
                    if (m_CurRankTypeForGuild == RankType.RankType_T1)
                    {
                        storeItemCtrl.SetToBluePrintMode(true);
                    }
                }
                else if (shipinfo.Rank == RankType.RankType_T3)
                {
                    storeItemCtrl.SetToBluePrintMode(true);
                }
            }
        }

        /// <summary>
        /// Fill callback from a cell: it looks up the cell's data index in the cache and applies
        /// icon data, selection, the guild rank rule and finally EventOnItemFilled.
        /// </summary>
        private void OnItemStoreUIItemFill(UIControllerBase itemCtrl)
        {
            var commonItemCtrl = (itemCtrl as CommonItemIconUIController);

            int itemIndex = commonItemCtrl.GetItemIndex();
            // Indices at or beyond the cached count are logged as an error and leave the cell
            // unchanged.
            if (itemIndex < m_cachedItemList.Count)
            {
                ILBStoreItemClient itemInfo = m_cachedItemList[itemIndex];
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(
                    itemInfo, commonItemCtrl, m_cachedResDict, m_isShowItemCount);

                // Selection is recomputed on every fill because cells are reused for different
                // data indices while scrolling.
                bool isSlector = (itemIndex == m_selectedIndex);
                commonItemCtrl.SetIconIsSelected(isSlector);
                SetRankTypeFlagForGuildShipHangar(itemInfo, commonItemCtrl);

                if (EventOnItemFilled != null)
                {
                    EventOnItemFilled(itemInfo, commonItemCtrl);
                }
            }
            else
            {
                Debug.LogError("Item index out of range!!!");
            }
        }

        /// <summary>
        /// Wires cells the pool creates after CreateItemListPool, with the same handlers as the
        /// initial loop; other pools are ignored by name.
        /// </summary>
        private void OnPoolObjectCreated(string poolName, GameObject item)
        {
            if (m_itemStoreListUIItemPoolName != poolName)
            {
                return;
            }
            var itemIconCtrl = item.gameObject.GetComponent<CommonItemIconUIController>();
            itemIconCtrl.Init();
            itemIconCtrl.RegisterItemClickEvent(OnItemStoreUIItemClick);
            itemIconCtrl.RegisterItemDoubleClickEvent(OnItemStoreUIItemDoubleClick);
            itemIconCtrl.RegisterItem3DtouchEvent(OnItemStoreUIItem3DTouch);
            itemIconCtrl.RegisterItemNeedFillEvent(OnItemStoreUIItemFill);
        }

        /// <summary>
        /// Translates the cell to its data index before raising EventOnItemClicked.
        /// </summary>
        private void OnItemStoreUIItemClick(UIControllerBase itemCtrl)
        {
            int itemIndex = (itemCtrl as CommonItemIconUIController).GetItemIndex();
            if (EventOnItemClicked != null)
            {
                EventOnItemClicked(itemIndex);
            }
        }

        private void OnItemStoreUIItem3DTouch(UIControllerBase itemCtrl)
        {
            int itemIndex = (itemCtrl as CommonItemIconUIController).GetItemIndex();
            if (EventOnItem3DTouch != null)
            {
                EventOnItem3DTouch(itemIndex);
            }
        }

        private void OnItemStoreUIItemDoubleClick(UIControllerBase itemCtrl)
        {
            int itemIndex = (itemCtrl as CommonItemIconUIController).GetItemIndex();
            if (EventOnItemDoubleClicked != null)
            {
                EventOnItemDoubleClicked(itemIndex);
            }
        }

        /// <summary>
        /// Only the turning-on edge raises the tab event; the off callback of the previous toggle
        /// is ignored.
        /// </summary>
        private void OnToggleAllValueChanged(bool isActive)
        {
            if (isActive)
            {
                EventOnActiveTabChanged?.Invoke(ItemStoreTabType.All);
            }
        }

        private void OnToggleShipsValueChanged(bool isActive)
        {
            if (isActive)
            {
                EventOnActiveTabChanged?.Invoke(ItemStoreTabType.SpaceShip);
            }
        }

        private void OnToggleWeaponValueChanged(bool isActive)
        {
            if (isActive)
            {
                EventOnActiveTabChanged?.Invoke(ItemStoreTabType.Weapon);
            }
        }

        private void OnToggleAmmoValueChanged(bool isActive)
        {
            if (isActive)
            {
                EventOnActiveTabChanged?.Invoke(ItemStoreTabType.Ammo);
            }
        }

        private void OnToggleDeviceValueChanged(bool isActive)
        {
            if (isActive)
            {
                EventOnActiveTabChanged?.Invoke(ItemStoreTabType.Device);
            }
        }

        private void OnToggleComponentValueChanged(bool isActive)
        {
            if (isActive)
            {
                EventOnActiveTabChanged?.Invoke(ItemStoreTabType.Component);
            }
        }

        private void OnToggleChipValueChanged(bool isActive)
        {
            if (isActive)
            {
                EventOnActiveTabChanged?.Invoke(ItemStoreTabType.Chip);
            }
        }

        private void OnToggleMaterialValueChanged(bool isActive)
        {
            if (isActive)
            {
                EventOnActiveTabChanged?.Invoke(ItemStoreTabType.Material);
            }
        }

        private void OnToggleBluePrintValueChanged(bool isActive)
        {
            if (isActive)
            {
                EventOnActiveTabChanged?.Invoke(ItemStoreTabType.BluePrint);
            }
        }

        private void OnToggleCrackBoxValueChanged(bool isActive)
        {
            if (isActive)
            {
                EventOnActiveTabChanged?.Invoke(ItemStoreTabType.CrackBox);
            }
        }

        private void OnToggleFeatsBookValueChanged(bool isActive)
        {
            if (isActive)
            {
                EventOnActiveTabChanged?.Invoke(ItemStoreTabType.FeatsBook);
            }
        }

        /// <summary>
        /// The QuestItem toggles report the Other tab.
        /// </summary>
        private void OnToggleQuestItemValueChanged(bool isActive)
        {
            if (isActive)
            {
                EventOnActiveTabChanged?.Invoke(ItemStoreTabType.Other);
            }
        }

        private void OnDropdownValueChanged(int idx)
        {
            if (EventOnDropdownChanged != null)
            {
                EventOnDropdownChanged(idx);
            }
        }

        /// <summary>
        /// Forwards clicks on the scroll view itself, separate from item clicks.
        /// </summary>
        private void OnItemListScrollViewClick()
        {
            if (EventOnItemListScrollViewClick != null)
            {
                EventOnItemListScrollViewClick();
            }
        }

        /// <summary>
        /// 获取探索卷轴的tooltip的定位ui
        /// </summary>
        /// <returns></returns>
        public RectTransform GetFirstExploreTicketItem()
        {
            var activeInContextObjlist = ItemStoreListScrollRect.GetActiveGameObjectListInContext();
            for (int i = 0; i < activeInContextObjlist.Count; i++)
            {
                int itemIndex = activeInContextObjlist[i].GetComponent<CommonItemIconUIController>().GetItemIndex();
                if (itemIndex >= 0 && m_cachedItemList.Count > itemIndex)
                {
                    // The cast requires each cached entry to be an LBStoreItemClient, or it
                    // throws.
                    var itemInfo = (LBStoreItemClient)m_cachedItemList[itemIndex];
                    var normalItemConfig = itemInfo.GetConfigInfo<ConfigDataNormalItemInfo>();
                    if (normalItemConfig != null &&
                        normalItemConfig.NormalItemType == NormalItemType.NormalItemType_ExploreTicket)
                    {
                        return activeInContextObjlist[i].transform as RectTransform;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获取第一个探索卷轴的Index
        /// </summary>
        /// <returns></returns>
        public int GetFirstExploreTicketIndex()
        {
            var activeInContextObjlist = ItemStoreListScrollRect.GetActiveGameObjectListInContext();
            for (int i = 0; i < activeInContextObjlist.Count; i++)
            {
                int itemIndex = activeInContextObjlist[i].GetComponent<CommonItemIconUIController>().GetItemIndex();
                if (itemIndex >= 0 && m_cachedItemList.Count > itemIndex)
                {
                    var itemInfo = (LBStoreItemClient)m_cachedItemList[itemIndex];
                    var normalItemConfig = itemInfo.GetConfigInfo<ConfigDataNormalItemInfo>();
                    if (normalItemConfig != null &&
                        normalItemConfig.NormalItemType == NormalItemType.NormalItemType_ExploreTicket)
                    {
                        return itemIndex;
                    }
                }
            }
            return -1;
        }
    }
}

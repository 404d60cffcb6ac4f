/*
 * Runs a strike panel that shows either a hangar ship list or a hired captain list, together with
 * a popup of the ships one captain can take, a faction flag and icons for the allowed ship types.
 * OnBindFiledsCompleted builds three object pools from prefabs in the asset container and wires
 * each pooled item's fill and click callbacks back into this class. The Update methods store the
 * data lists and resource cache in fields, set the scroll rect's totalCount and refill it; the
 * scroll rects then call the fill callbacks, which read those fields by cell index. Clicks become
 * item indices or captain data raised through public events, and apart from UpdateSingleShipHangar
 * no method here edits the stored lists. A list's Update method must therefore run before its
 * scroll view fills any cells.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ShipStrikeUIController : UIControllerBase
    {
        /// <summary>
        /// Backing list for the hangar scroll view, indexed by each cell's item index.
        /// UpdateStrikeShipInfoList stores the caller's list reference, so UpdateSingleShipHangar
        /// writes into that same caller-owned list.
        /// </summary>
        protected List<ILBStaticPlayerShip> m_shipHangarShipInfoList;
        /// <summary>
        /// Backing list for the captain scroll view. The fill callback also reads the entry after
        /// the current one, and GetFirstStrikeIndex scans the whole list.
        /// </summary>
        protected List<ShipStrikeUITask.CachedHireCaptain> m_hireCaptainList;
        /// <summary>
        /// Allowed ship types shared by both panels and the captain ship popup. Whichever of the
        /// two list Update methods ran last sets it.
        /// </summary>
        protected List<ShipType> m_allowInShipTypeList;
        /// <summary>
        /// Captain whose ship list the select popup shows. UpdateCaptainSelectShipPanel sets it
        /// before the popup's cells fill, because OnCaptainSelectShipItemFill reads it.
        /// </summary>
        protected ShipStrikeUITask.CachedHireCaptain m_currSelectShipCaptainInfo;
        /// <summary>
        /// Resource cache handed to every item when it is filled, so items can look up their
        /// sprites. Each Update method that receives it replaces the stored one.
        /// </summary>
        protected Dictionary<string, UnityEngine.Object> m_dynamicResCacheDict;

        /// <summary>
        /// Index of the selected ship cell. It starts at -1, which matches no cell index. Click
        /// handling and the setters change it, and OnShipUIItemFill reads it to mark the selected
        /// cell.
        /// </summary>
        private int m_selectedShipItemIndex = -1;

        /// <summary>
        /// Maps each of the six ship types to its allow-in icon. OnBindFiledsCompleted fills it and
        /// UpdateAllowInShipTypeList walks it. The dictionary uses a ship type comparer instead of
        /// the default one for enum keys.
        /// </summary>
        protected Dictionary<ShipType, CommonUIStateController>
            m_allowInShipTypeDict = new Dictionary<ShipType, CommonUIStateController>(new CommonEnumComparerUtil.ShipTypeComparer());

        private bool m_canFastLoadTradeItem;

        /// <summary>
        /// Root state controller of the panel. CreateShipStrikePanelShowProcess plays its Show and
        /// Close effects.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        /// <summary>
        /// This field and the next two bind to the same scroll view node, one for its GameObject,
        /// one for its scroll component and one for its object pool.
        /// </summary>
        [AutoBind("./StrikeShipsListScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject StrikeShipListPanelRoot;

        [AutoBind("./StrikeShipsListScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect ShipListScrollRect;

        [AutoBind("./StrikeShipsListScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public MarchingBytes.EasyObjectPool ShipListItemPool;

        [AutoBind("./StrikeShipsListScrollView/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ShipListViewContent;

        /// <summary>
        /// Shown only when the ship list is empty. Its uses are null-checked, so the node may be
        /// absent.
        /// </summary>
        [AutoBind("./NoShipImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject NoShipImage;

        /// <summary>
        /// Serves both as the pool name inside ShipListItemPool and as the key of the item prefab
        /// in the asset container, so both must use this name.
        /// </summary>
        private const string m_shipListUIItemPoolName = "ShipInfoItem";


        /// <summary>
        /// Always toggled opposite to StrikeShipListPanelRoot by
        /// SwitchShipPanelAndHireCaptainPanel.
        /// </summary>
        [AutoBind("./HireCaptainListScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject HireCaptainListPanelRoot;

        /// <summary>
        /// The button and the state controller below it sit on the same node.
        /// UpdateStrikeShipInfoList sets whether the button is interactable, and
        /// UpdateStrikeButtonState sets only its gray look.
        /// </summary>
        [AutoBind("./Buttons/StrikeButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ShipStrikeButton;

        [AutoBind("./Buttons/StrikeButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ShipStrikeButtonUIStateCtrl;

        [AutoBind("./Buttons/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button CancelButton;

        [AutoBind("./Buttons/SwitchShipPanelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SwitchShipPanelButton;

        [AutoBind("./Buttons/SwitchShipPanelButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SwitchShipPanelButtonStateCtrl;

        [AutoBind("./Buttons/SwitchHireCaptainButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SwitchHireCaptainButton;

        [AutoBind("./Buttons/SwitchHireCaptainButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SwitchHireCaptainButtonStateCtrl;

        /// <summary>
        /// OnBindFiledsCompleted hooks this button up through its string name, not through this
        /// field.
        /// </summary>
        [AutoBind("./AllowIn/AllowInButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AllowInShipButton;

        [AutoBind("./AllowIn/AllowInShipGroupDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AllowInShipGroupDummy;

        public AllowInShipGroupUIController m_allowInShipGroupUIController;

        /// <summary>
        /// Shows the icon of the first faction passed to UpdateAllowGrandFaction.
        /// </summary>
        [AutoBind("./AllowIn/FlagImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_countyIconImage;

        /// <summary>
        /// UI state names applied to each ship type icon by UpdateAllowInShipTypeList.
        /// </summary>
        private const string AllowInImageUIState_AllowIn = "AllowIn";

        private const string AllowInImageUIState_NotAllowIn = "NotAllowIn";

        /// <summary>
        /// These six icons are registered by ship type into m_allowInShipTypeDict.
        /// </summary>
        [AutoBind("./AllowIn/AllowInShipType/Frigate", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AllowInShipTypeFrigate;

        [AutoBind("./AllowIn/AllowInShipType/Destroyer", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AllowInShipTypeDestroyer;

        [AutoBind("./AllowIn/AllowInShipType/Cruiser", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AllowInShipTypeCruiser;

        [AutoBind("./AllowIn/AllowInShipType/BattleCruiser", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AllowInShipTypeBattleCruiser;

        [AutoBind("./AllowIn/AllowInShipType/BattleShip", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AllowInShipTypeBattleShip;

        [AutoBind("./AllowIn/AllowInShipType/IndustryShip", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AllowInShipTypeIndustryShip;

        [AutoBind("./HireCaptainListScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect HireCaptainListScrollRect;

        [AutoBind("./HireCaptainListScrollView", AutoBindAttribute.InitState.NotInit, false)]
        public MarchingBytes.EasyObjectPool HireCaptainItemPool;

        /// <summary>
        /// Pool name and prefab key for captain list items, used in the same way as
        /// m_shipListUIItemPoolName.
        /// </summary>
        private const string m_hireCaptainListUIItemPoolName = "StrikeHireCaptainItem";

        /// <summary>
        /// State controller of the captain ship popup. CreateCaptainSelectShipPanelShowProcess
        /// activates it and plays Show or Close on it.
        /// </summary>
        [AutoBind("./HireCaptainShipSelectPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController HireCaptainShipSelectPanelStateCtrl;

        [AutoBind("./HireCaptainShipSelectPanel/Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public LoopVerticalScrollRect HireCaptainShipSelectPanelScrollRect;

        [AutoBind("./HireCaptainShipSelectPanel/Scroll View", AutoBindAttribute.InitState.NotInit, false)]
        public MarchingBytes.EasyObjectPool HireCaptainShipSelectItemPool;

        /// <summary>
        /// Pool name and prefab key for the captain ship popup items.
        /// </summary>
        private const string m_captainShipSelectListItemUIItemPoolName = "HangarShipListItem";

        [AutoBind("./HireCaptainShipSelectPanel/BgButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button HireCaptainShipSelectPanelBgButton;

        /// <summary>
        /// Runs once the AutoBind fields are set. The localization flag is set before the base
        /// call, so the base code already sees it. All three pools are built here, so they exist
        /// before any Update call refills a scroll view. The icon map is filled with the indexer,
        /// so running this again overwrites entries instead of throwing.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;

            base.OnBindFiledsCompleted();

            this.InitShipListItems();
            this.InitHireCaptainsListItems();
            this.InitHireCaptainShipSelectListItems();

            m_allowInShipTypeDict[ShipType.ShipType_Frigate] = AllowInShipTypeFrigate;
            m_allowInShipTypeDict[ShipType.ShipType_Destroyer] = AllowInShipTypeDestroyer;
            m_allowInShipTypeDict[ShipType.ShipType_Cruiser] = AllowInShipTypeCruiser;
            m_allowInShipTypeDict[ShipType.ShipType_BattleCruiser] = AllowInShipTypeBattleCruiser;
            m_allowInShipTypeDict[ShipType.ShipType_BattleShip] = AllowInShipTypeBattleShip;
            m_allowInShipTypeDict[ShipType.ShipType_Industry] = AllowInShipTypeIndustryShip;

            SetButtonClickListener("AllowInShipButton", OnAllowInShipGroupButtonClick);
        }

        /// <summary>
        /// Assigns the prefab to the pool info before CreatePools, so the pooled instances are made
        /// from it. It then initializes each instance in the pool and hooks up its fill and click
        /// callbacks and four named buttons.
        /// </summary>
        protected void InitShipListItems()
        {
            UnityEngine.Object prefabObj = this.GetAssetInContainer(m_shipListUIItemPoolName);
            MarchingBytes.PoolInfo poolInfo = this.ShipListItemPool.GetPoolInfoByName(m_shipListUIItemPoolName);
            poolInfo.prefab = prefabObj as GameObject;
            this.ShipListItemPool.CreatePools();

            var shipInfoUIItemStack = this.ShipListItemPool.GetObjectPoolByName(m_shipListUIItemPoolName);
            foreach (var poolItem in shipInfoUIItemStack)
            {
                PrefabControllerCreater.CreateAllControllers(poolItem.gameObject);
                var shipItemCtrl = poolItem.gameObject.GetComponent<ShipInfoItemUIController>();
                shipItemCtrl.Init();

                shipItemCtrl.RegisterItemClickEvent(OnShipInfoUIItemClick);
                shipItemCtrl.RegisterItemNeedFillEvent(OnShipUIItemFill);

                // The button names refer to children of the item. Each handler gets the item
                // controller and raises an event with that item's index.
                shipItemCtrl.SetButtonClickListener("AssembleButton", this.OnShipAssembleClick);
                shipItemCtrl.SetButtonClickListener("AutoReloadAmmoButton", this.OnAutoReloadAmmoButtonClick);
                shipItemCtrl.SetButtonClickListener("TradeButton", this.OnTradeButtonClick);
                shipItemCtrl.SetButtonClickListener("DisposeButton", this.OnDisposeButtonClick);
            }
        }

        /// <summary>
        /// Builds the captain list pool in the same way as InitShipListItems. Here the captain
        /// select button and the icon button report through the item's own events rather than named
        /// button listeners.
        /// </summary>
        protected void InitHireCaptainsListItems()
        {
            UnityEngine.Object prefabObj = this.GetAssetInContainer(m_hireCaptainListUIItemPoolName);
            MarchingBytes.PoolInfo poolInfo = this.HireCaptainItemPool.GetPoolInfoByName(m_hireCaptainListUIItemPoolName);
            poolInfo.prefab = prefabObj as GameObject;
            this.HireCaptainItemPool.CreatePools();

            var selectShipListItemStack = this.HireCaptainItemPool.GetObjectPoolByName(m_hireCaptainListUIItemPoolName);
            foreach (var poolItem in selectShipListItemStack)
            {
                PrefabControllerCreater.CreateAllControllers(poolItem.gameObject);
                var strikeItemCtrl = poolItem.gameObject.GetComponent<StrikeHireCaptainItemUIController>();
                strikeItemCtrl.Init();

                strikeItemCtrl.RegisterItemNeedFillEvent(OnHireCaptainItemFill);
                strikeItemCtrl.RegisterItemClickEvent(OnHireCaptainItemClick);

                strikeItemCtrl.SetButtonClickListener("DownButton", this.OnCaptainDownButtonClick);
                strikeItemCtrl.SetButtonClickListener("UpButton", this.OnCaptainUpButtonClick);
                strikeItemCtrl.EventOnCaptainSelectShipButtonClick += OnCaptainSelectShipButtonClick;
                strikeItemCtrl.EventOnCaptainIconButtonClick += OnCaptainIconButtonClick;
            }
        }

        /// <summary>
        /// Builds the pool for the captain ship popup in the same way. Its items only register fill
        /// and click callbacks.
        /// </summary>
        protected void InitHireCaptainShipSelectListItems()
        {
            UnityEngine.Object prefabObj = this.GetAssetInContainer(m_captainShipSelectListItemUIItemPoolName);
            MarchingBytes.PoolInfo poolInfo =
                this.HireCaptainShipSelectItemPool.GetPoolInfoByName(m_captainShipSelectListItemUIItemPoolName);
            poolInfo.prefab = prefabObj as GameObject;
            this.HireCaptainShipSelectItemPool.CreatePools();

            var selectShipListItemStack =
                this.HireCaptainShipSelectItemPool.GetObjectPoolByName(m_captainShipSelectListItemUIItemPoolName);
            foreach (var poolItem in selectShipListItemStack)
            {
                PrefabControllerCreater.CreateAllControllers(poolItem.gameObject);
                var shipItemCtrl = poolItem.gameObject.GetComponent<HangarShipListItemUIController>();
                shipItemCtrl.Init(true);

                shipItemCtrl.RegisterItemClickEvent(OnCaptainSelectShipItemClick);
                shipItemCtrl.RegisterItemNeedFillEvent(OnCaptainSelectShipItemFill);
            }
        }

        /// <summary>
        /// Switches to the ship panel, stores the inputs and refills the cells starting at
        /// startIndex. Example: for a list of 3 ships with selectedShipIdx 1, totalCount becomes 3,
        /// the strike button is interactable, cells 0 to 2 fill with cell 1 marked selected, and
        /// NoShipImage is hidden. An empty list gives totalCount 0, a non-interactable button and a
        /// visible NoShipImage.
        /// </summary>
        public void UpdateStrikeShipInfoList(List<ILBStaticPlayerShip> shipHangarList, List<ShipType> allowInShipTypes,
            Dictionary<string, UnityEngine.Object> dynamicResCacheDict, int selectedShipIdx, int startIndex = 0, bool canFastLoadTradeItem = false)
        {
            this.SwitchShipPanelAndHireCaptainPanel(true);
            m_shipHangarShipInfoList = shipHangarList;
            m_dynamicResCacheDict = dynamicResCacheDict;
            m_allowInShipTypeList = allowInShipTypes;
            m_canFastLoadTradeItem = canFastLoadTradeItem;
            this.ShipListScrollRect.totalCount = this.m_shipHangarShipInfoList.Count;
            if (m_shipHangarShipInfoList.Count > 0)
            {
                this.ShipStrikeButton.interactable = true;
            }
            else
            {
                this.ShipStrikeButton.interactable = false;
            }

            // The selection is stored before RefillCells because the fill callback reads it to
            // mark the selected cell.
            m_selectedShipItemIndex = selectedShipIdx;
            this.ShipListScrollRect.RefillCells(startIndex);
            if (NoShipImage != null)
            {
                NoShipImage.SetActive(m_shipHangarShipInfoList.Count == 0);
            }
        }

        /// <summary>
        /// Changes only the button's look. Whether it can be clicked is still set by
        /// UpdateStrikeShipInfoList.
        /// </summary>
        public void UpdateStrikeButtonState(bool isGray)
        {
            this.ShipStrikeButtonUIStateCtrl.SetToUIStateExtra(isGray ? "Gray" : "Normal");
        }

   
        /// <summary>
        /// Only the first faction in the list sets the flag sprite. A null or empty list hides the
        /// flag.
        /// </summary>
        public void UpdateAllowGrandFaction(List<GrandFaction> m_validGrandFaction, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            if (m_validGrandFaction != null && m_validGrandFaction.Count > 0)
            {
                m_countyIconImage.gameObject.SetActive(true);
                m_countyIconImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, CommonUIUtil.GetFactionIconInDriving(m_validGrandFaction[0]), true);
            }
            else
            {
                m_countyIconImage.gameObject.SetActive(false);
            }

        }

        /// <summary>
        /// Switches to the captain panel, stores the inputs and refills from the first cell.
        /// selectedShipIdx is not read here.
        /// </summary>
        public void UpdateHireCaptainInfoList(List<ShipStrikeUITask.CachedHireCaptain> hiredCaptains,
            List<ShipType> allowInShipTypes,
            Dictionary<string, UnityEngine.Object> dynamicResCacheDict, int selectedShipIdx)
        {
            this.SwitchShipPanelAndHireCaptainPanel(false);
            m_hireCaptainList = hiredCaptains;
            m_allowInShipTypeList = allowInShipTypes;
            m_dynamicResCacheDict = dynamicResCacheDict;
            this.HireCaptainListScrollRect.totalCount = hiredCaptains.Count;
            this.HireCaptainListScrollRect.RefillCells(0);
        }

        /// <summary>
        /// Sets every icon in m_allowInShipTypeDict to AllowIn or NotAllowIn, depending on whether
        /// the given list admits that type as a player ship. The list passed in is not stored, so
        /// it can differ from m_allowInShipTypeList.
        /// </summary>
        public void UpdateAllowInShipTypeList(List<ShipType> shipTypeList)
        {
            foreach (var item in m_allowInShipTypeDict)
            {
                if (CommonLogicUtil.IsMatchShipTypeLimitForPlayerShip(shipTypeList, item.Key))
                {
                    item.Value.SetToUIStateExtra(AllowInImageUIState_AllowIn);
                }
                else
                {
                    item.Value.SetToUIStateExtra(AllowInImageUIState_NotAllowIn);
                }
            }
        }

        /// <summary>
        /// Searches only the cells now under the content node. If no cell has updateSlotIndex, it
        /// returns without storing shipInfo. If a cell matches, it replaces that list entry and
        /// refills just that cell with the new cache.
        /// </summary>
        public void UpdateSingleShipHangar(int updateSlotIndex, ILBStaticPlayerShip shipInfo, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            m_dynamicResCacheDict = dynamicResCacheDict;
            var itemList = this.ShipListViewContent.GetComponentsInChildren<ShipInfoItemUIController>();
            foreach (var item in itemList)
            {
                if (item.GetItemIndex() == updateSlotIndex)
                {
                    this.m_shipHangarShipInfoList[updateSlotIndex] = shipInfo;
                    OnShipUIItemFill(item);
                    return;
                }
            }

            return;
        }

        /// <summary>
        /// GetComponentsInChildren without includeInactive skips inactive objects, so only active
        /// cells are searched. It returns null when no active cell has that index.
        /// </summary>
        public ShipInfoItemUIController GetShipInfoItemByIndex(int index)
        {
            var itemList = this.ShipListViewContent.GetComponentsInChildren<ShipInfoItemUIController>();
            foreach (var item in itemList)
            {
                if (item.GetItemIndex() == index)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Marks the selection and hides the trade button on each active cell. It does not update
        /// m_selectedShipItemIndex, so a later refill uses the stored index unless
        /// SetShipSelectedIndex is also called.
        /// </summary>
        public void UpdateShipListSelectState(int selIdx)
        {
            var itemList = this.ShipListViewContent.GetComponentsInChildren<ShipInfoItemUIController>();
            foreach (var item in itemList)
            {
                item.SetIsSelected(item.GetItemIndex() == selIdx);
                item.SetTradeButtonActive(false);
            }
        }

        /// <summary>
        /// Clears the cells before setting the new count so none of the previous captain's cells
        /// remain. It then refills from the captain's ship list.
        /// </summary>
        public void UpdateCaptainSelectShipPanel(ShipStrikeUITask.CachedHireCaptain captainInfo)
        {
            m_currSelectShipCaptainInfo = captainInfo;
            this.HireCaptainShipSelectPanelScrollRect.ClearCells();
            this.HireCaptainShipSelectPanelScrollRect.totalCount = captainInfo.LBHireCaptain.GetShipList().Count;
            this.HireCaptainShipSelectPanelScrollRect.RefillCells(0);
        }

        public void SetSwitchShipPanelButtonState(bool isSelect)
        {
            this.SwitchShipPanelButtonStateCtrl.SetToUIStateExtra(isSelect ? "Select" : "Normal");
        }

        /// <summary>
        /// Checks in priority order: Disable wins over Flicker, and Flicker wins over Select or
        /// Normal. Example: isDisable false, isFlicker true and isSelect true give Flicker.
        /// </summary>
        public void SetSwitchHireCaptainButtonState(bool isDisable, bool isFlicker, bool isSelect)
        {
            if (isDisable)
            {
                this.SwitchHireCaptainButtonStateCtrl.SetToUIStateExtra("Disable");
            }
            else if (isFlicker)
            {
                this.SwitchHireCaptainButtonStateCtrl.SetToUIStateExtra("Flicker");
            }
            else
            {
                this.SwitchHireCaptainButtonStateCtrl.SetToUIStateExtra(isSelect ? "Select" : "Normal");
            }
        }

        /// <summary>
        /// On show, the popup is activated before the Show effect process is built, so the effect
        /// has an active object. On hide, it is deactivated as soon as this method runs, before the
        /// returned Close process executes.
        /// </summary>
        public UIProcess CreateCaptainSelectShipPanelShowProcess(bool isShow)
        {
            if (isShow)
            {
                this.HireCaptainShipSelectPanelStateCtrl.gameObject.SetActive(true);
                return UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Serial,
                    new UIPlayingEffectInfo(this.HireCaptainShipSelectPanelStateCtrl, "Show"));
            }
            else
            {
                this.HireCaptainShipSelectPanelStateCtrl.gameObject.SetActive(false);
                return UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Serial,
                    new UIPlayingEffectInfo(this.HireCaptainShipSelectPanelStateCtrl, "Close"));
            }
        }

        /// <summary>
        /// Builds a Show or Close effect process on the root state controller. It does not change
        /// whether any object is active.
        /// </summary>
        public UIProcess CreateShipStrikePanelShowProcess(bool isShow)
        {
            if (isShow)
            {
                return UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Serial,
                    new UIPlayingEffectInfo(m_stateCtrl, "Show"));
            }
            else
            {
                return UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Serial,
                    new UIPlayingEffectInfo(m_stateCtrl, "Close"));
            }
        }

        /// <summary>
        /// Sets the selection that later fills use to mark the selected cell. It does not redraw
        /// the visible cells.
        /// </summary>
        public void SetShipSelectedIndex(int index)
        {
            this.m_selectedShipItemIndex = index;
        }

        /// <summary>
        /// Raised after a ship cell is filled, so subscribers can add to the cell's display. It
        /// passes the cell and its index.
        /// </summary>
        public event Action<ShipInfoItemUIController, int> EventOnShipInfoItemFill;

        public event Action<int> EventOnShipInfoUIItemClick;

        public event Action<int> EventOnShipAssembleButtonClick;

        public event Action<int> EventOnAutoReloadAmmoButtonClick;

        public event Action<int> EventOnTradeButtonClick;

        public event Action<int> EventOnDisposeButtonClick;

        public event Action EventOnAllowInShipButtonClick;

        public event Action<StrikeHireCaptainItemUIController> EventOnCaptainItemClick;

        public event Action<StrikeHireCaptainItemUIController> EventOnHireCaptainItemFill;

        public event Action<int> EventOnCaptainSelectShipButtonClick;

        public event Action<int> EventOnCaptainUpButtonClick;

        public event Action<int> EventOnCaptainDownButtonClick;

        public event Action<ShipStrikeUITask.CachedHireCaptain> EventOnCaptainIconButtonClick;

        public event Action<int> EventOnCaptainSelectShipItemClick;

        /// <summary>
        /// Stores the clicked cell's index as the selection before raising the event, so a refill
        /// started by a subscriber already marks that cell.
        /// </summary>
        protected void OnShipInfoUIItemClick(UIControllerBase ctrl)
        {
            var shipInfoItemCtrl = ctrl as ShipInfoItemUIController;
            m_selectedShipItemIndex = shipInfoItemCtrl.GetItemIndex();
            if (this.EventOnShipInfoUIItemClick != null)
            {
                this.EventOnShipInfoUIItemClick(m_selectedShipItemIndex);
            }
        }

        protected void OnShipAssembleClick(UIControllerBase ctrl)
        {
            var item = ctrl as ShipInfoItemUIController;

            if (this.EventOnShipAssembleButtonClick != null)
            {
                this.EventOnShipAssembleButtonClick(item.GetItemIndex());
            }
        }

        protected void OnAutoReloadAmmoButtonClick(UIControllerBase ctrl)
        {
            var item = ctrl as ShipInfoItemUIController;

            if (this.EventOnAutoReloadAmmoButtonClick != null)
            {
                this.EventOnAutoReloadAmmoButtonClick(item.GetItemIndex());
            }
        }

        protected void OnTradeButtonClick(UIControllerBase ctrl)
        {
            var item = ctrl as ShipInfoItemUIController;
            Debug.Log("ShipStrikeUIController:OnTradeButtonClick shipIndex:" + item.GetItemIndex());
            if (this.EventOnTradeButtonClick != null)
            {
                this.EventOnTradeButtonClick(item.GetItemIndex());
            }
        }

        protected void OnDisposeButtonClick(UIControllerBase ctrl)
        {
            var item = ctrl as ShipInfoItemUIController;

            if (this.EventOnDisposeButtonClick != null)
            {
                this.EventOnDisposeButtonClick(item.GetItemIndex());
            }
        }

        protected void OnAllowInShipGroupButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnAllowInShipButtonClick != null)
            {
                this.EventOnAllowInShipButtonClick();
            }
        }

        /// <summary>
        /// Called by the scroll view for each cell it shows. An index past the end of the list is
        /// logged and the cell is left as it was. Every fill hides the trade button and sets
        /// selection from m_selectedShipItemIndex, so a reused cell does not keep the state of an
        /// earlier index.
        /// </summary>
        protected void OnShipUIItemFill(UIControllerBase itemCtrl)
        {
            var shipItemCtrl = itemCtrl as ShipInfoItemUIController;
            int itemIndex = shipItemCtrl.GetItemIndex();
            if (itemIndex >= m_shipHangarShipInfoList.Count)
            {
                Debug.LogError("ShipListUIController::OnShipUIItemFill Out Range :" + itemIndex);
                return;
            }

            var shipInfo = m_shipHangarShipInfoList[itemIndex];
            shipItemCtrl.InitShipInfo(itemIndex, shipInfo, this.m_dynamicResCacheDict);
            shipItemCtrl.SetTradeButtonActive(false);
            shipItemCtrl.SetIsSelected(itemIndex == m_selectedShipItemIndex);
            if (this.EventOnShipInfoItemFill != null)
            {
                this.EventOnShipInfoItemFill(shipItemCtrl, itemIndex);
            }
        }

        protected void OnHireCaptainItemClick(UIControllerBase itemCtrl)
        {

            var captainInfo = itemCtrl as StrikeHireCaptainItemUIController;
            if (this.EventOnCaptainItemClick != null)
            {
                this.EventOnCaptainItemClick(captainInfo);
            }
        }

        /// <summary>
        /// Fills a captain cell with its captain and the next captain in the list. The next captain
        /// is null for the last one. Example: with 3 captains, index 2 gets null as the next
        /// captain. The first strike index is computed again for every filled cell.
        /// </summary>
        protected void OnHireCaptainItemFill(UIControllerBase itemCtrl)
        {
            var tItemCtrl = itemCtrl as StrikeHireCaptainItemUIController;
            int itemIndex = tItemCtrl.GetItemIndex();
            if (itemIndex >= m_hireCaptainList.Count)
            {
                Debug.LogError("ShipListUIController::OnHireCaptainItemFill Out Range :" + itemIndex);
                return;
            }
            var cachedHireCaptainInfo = m_hireCaptainList[itemIndex];
            var cachedNextHireCaptainInfo = m_hireCaptainList.Count > itemIndex + 1
                ? m_hireCaptainList[itemIndex + 1]
                : null;
            tItemCtrl.UpdateHireCaptainItem(cachedHireCaptainInfo, cachedNextHireCaptainInfo, m_allowInShipTypeList, GetFirstStrikeIndex(), m_dynamicResCacheDict);
            if (this.EventOnHireCaptainItemFill != null)
            {
                this.EventOnHireCaptainItemFill(tItemCtrl);
            }
        }

        /// <summary>
        /// Sends the captain data the cell holds, not the cell index.
        /// </summary>
        protected void OnCaptainIconButtonClick(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl as StrikeHireCaptainItemUIController;
            if (this.EventOnCaptainIconButtonClick != null)
            {
                this.EventOnCaptainIconButtonClick(itemCtrl.CachedHireCaptainInfo);
            }
        }

        /// <summary>
        /// Sends the captain's own Index, not the cell's item index. The up and down handlers send
        /// the cell index instead.
        /// </summary>
        protected void OnCaptainSelectShipButtonClick(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl as StrikeHireCaptainItemUIController;
            if (this.EventOnCaptainSelectShipButtonClick != null)
            {
                this.EventOnCaptainSelectShipButtonClick(itemCtrl.CachedHireCaptainInfo.Index);
            }
        }

        /// <summary>
        /// Uses m_currSelectShipCaptainInfo set by UpdateCaptainSelectShipPanel. The ship's state
        /// comes from the helper. If the ship's type fails the wingman type limit for the stored
        /// allowed types, the cell is also marked as not fitting.
        /// </summary>
        protected void OnCaptainSelectShipItemFill(UIControllerBase ctrl)
        {
            var shipItemCtrl = ctrl as HangarShipListItemUIController;
            int itemIndex = shipItemCtrl.GetItemIndex();
            if (itemIndex >= m_currSelectShipCaptainInfo.LBHireCaptain.GetShipList().Count)
            {
                Debug.LogError("ShipListUIController::OnCaptainSelectShipItemFill Out Range :" + itemIndex);
                return;
            }
            var shipInfo = m_currSelectShipCaptainInfo.LBHireCaptain.GetShipList()[itemIndex];

            int shipState = CaptainShipStateHelper.GetShipState(m_currSelectShipCaptainInfo.LBHireCaptain, shipInfo);
            shipItemCtrl.SetCaptainShipListItemInfo(shipInfo, this.m_dynamicResCacheDict, shipState);
            if (!CommonLogicUtil.IsMatchShipTypeLimitForWingManShip(m_allowInShipTypeList, shipInfo.m_ship.GetShipConfInfo().Type))
            {
                shipItemCtrl.SetCaptainShipTypeNotFix();
            }
        }

        /// <summary>
        /// Sends the cell index, which is the position in the current captain's ship list.
        /// </summary>
        protected void OnCaptainSelectShipItemClick(UIControllerBase ctrl)
        {
            var shipItemCtrl = ctrl as HangarShipListItemUIController;
            if (this.EventOnCaptainSelectShipItemClick != null)
            {
                this.EventOnCaptainSelectShipItemClick(shipItemCtrl.GetItemIndex());
            }
        }

        /// <summary>
        /// Sends the cell's index in the captain list.
        /// </summary>
        protected void OnCaptainUpButtonClick(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl as StrikeHireCaptainItemUIController;
            if (this.EventOnCaptainUpButtonClick != null)
            {
                this.EventOnCaptainUpButtonClick(itemCtrl.GetItemIndex());
            }
        }

        protected void OnCaptainDownButtonClick(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl as StrikeHireCaptainItemUIController;
            if (this.EventOnCaptainDownButtonClick != null)
            {
                this.EventOnCaptainDownButtonClick(itemCtrl.GetItemIndex());
            }
        }

        /// <summary>
        /// Checks activeSelf so SetActive is called only when the state really changes. Both panels
        /// always end up in opposite states.
        /// </summary>
        protected void SwitchShipPanelAndHireCaptainPanel(bool showShipPanel)
        {
            if (showShipPanel)
            {
                if (!this.StrikeShipListPanelRoot.activeSelf)
                {
                    this.StrikeShipListPanelRoot.SetActive(true);
                }

                if (this.HireCaptainListPanelRoot.activeSelf)
                {
                    this.HireCaptainListPanelRoot.SetActive(false);
                }
            }
            else
            {
                if (this.StrikeShipListPanelRoot.activeSelf)
                {
                    this.StrikeShipListPanelRoot.SetActive(false);
                }

                if (!this.HireCaptainListPanelRoot.activeSelf)
                {
                    this.HireCaptainListPanelRoot.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Returns the smallest captain Index among the captains that have hire data and can strike
        /// with their current ship under the allowed types. It returns -1 if none can. Example:
        /// captains with Index 0 (cannot strike), 2 (can) and 1 (can), scanned in that order, give
        /// 2 and then 1, so the result is 1 whatever the list order.
        /// </summary>
        protected int GetFirstStrikeIndex()
        {
            int firstIdx = -1;
            foreach (var captain in m_hireCaptainList)
            {
                if (captain.LBHireCaptain == null)
                {
                    continue;
                }

                if (CommonStrikeUtil.IsCaptainAbleToStrike(m_allowInShipTypeList, captain.LBHireCaptain, captain.LBHireCaptain.GetCurrShip()))
                {
                    if (firstIdx == -1)
                    {
                        firstIdx = captain.Index;
                    }
                    else if (captain.Index < firstIdx)
                    {
                        firstIdx = captain.Index;
                    }
                }
            }

            return firstIdx;
        }
    }
}

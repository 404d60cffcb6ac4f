/*
 * Builds and drives the screen for equipping ship weapons and gear: a scrolling item store list, a
 * detail panel for the selected item, a filter panel and a panel that compares a ship's stats
 * against a candidate. OnBindFiledsCompleted creates the child prefabs and hooks their events, and
 * every other method assumes it has already run. Outside logic pushes data in through the Update
 * and Show methods. User input from the children comes back out through this class's own events,
 * which only relay it. UpdateShipComparePanel fills the stat rows and bars, and
 * UpdateSelectItemDetailInfo refreshes the selection highlight and the list of tech items the
 * selected item depends on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Controller for the weapon and equipment setup screen. It holds the child controllers it
    /// creates at bind time and re-raises their events for the logic that owns this screen.
    /// </summary>
    public class WeaponEquipSetUIController : UIControllerBase
    {
        /// <summary>
        /// Raised when the detail panel reports a tab change. The handlers below fire these events
        /// only when they have subscribers, so leaving any of them unsubscribed is harmless.
        /// </summary>
        public event Action EventOnItemDetailToggleChanged;
        /// <summary>
        /// Carries the tech id from either the detail panel or one of the dependence tech items.
        /// </summary>
        public event Action<int> EventOnGotoTechButtonClick;
        /// <summary>
        /// Carries the option index picked in m_typeFilterDropDown, including changes made by code
        /// through InitTypeFilterDropDownList.
        /// </summary>
        public event Action<int> EventOnTypeDropDownValueChanged;
        public event Action<AuctionBuyItemFilterType> EventOnFilterChange;
        public event Action EventOnFilterPanelBackGroundButtonClick;

        /// <summary>
        /// These three child controllers are public but are assigned in OnBindFiledsCompleted from
        /// freshly instantiated prefabs, so any value set on the component before binding is
        /// replaced.
        /// </summary>
        public ItemStoreListUIController m_itemStoreListUICtrl;
        public HangarShipWeaponEquipDetailInfoUIController m_weaponEquipDetailInfoUICtrl;
        public ItemFilterUIController m_itemFilterUICtrl;
        /// <summary>
        /// Instance of the tech item prefab that serves two roles: it is the first shown entry of
        /// m_dependenceTechList and the template cloned when more entries are needed.
        /// </summary>
        private GameObject m_techItem;
        /// <summary>
        /// Pool of dependence tech item controllers under TechInfo. It only grows, and entries
        /// beyond the current need are hidden rather than destroyed.
        /// </summary>
        public List<CommonDependenceAndRelativeTechItemUICtrl> m_dependenceTechList = new List<CommonDependenceAndRelativeTechItemUICtrl>();

        /// <summary>
        /// Each AutoBind path below is relative to this object's transform and names the child
        /// whose component fills the field.
        /// </summary>
        [AutoBind("./CPUandPowerResultPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_ShipPropertyPanelUIState;
        [AutoBind("./BGImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackButton;
        [AutoBind("./FilterMask", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject FilterMaskImage;
        [AutoBind("./CPUandPowerResultPanel/Buttons/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CancelButton;
        [AutoBind("./CPUandPowerResultPanel/Buttons/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ConfirmButton;
        [AutoBind("./ItemStoreListPanel/ItemStoreTypeChangeButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ItemStoreTypeChangeButton;
        [AutoBind("./ItemStoreListPanel/TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ItemStoreTitleText;
        [AutoBind("./ItemStoreListPanel/ItemStoreListDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemStoreListDummy;
        [AutoBind("./ItemStoreListPanel/SortButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SortButton;
        /// <summary>
        /// Binds the same child as SortButton but takes its CommonUIStateController, which
        /// SetSortButtonState switches between the "Up" and "Down" states.
        /// </summary>
        [AutoBind("./ItemStoreListPanel/SortButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_sortButtonState;
        [AutoBind("./ItemStoreListPanel/SortButton/TextShowAll", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_SortButtonText;
        [AutoBind("./FilterPanelDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_filterPanelDummy;
        [AutoBind("./ItemStoreListPanel/TypeFilterDropdown", AutoBindAttribute.InitState.NotInit, false)]
        public Dropdown m_typeFilterDropDown;
        [AutoBind("./ButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_buyButtonGroupStateCtrl;
        [AutoBind("./ButtonGroup/ShopButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_gotoNpcShopButton;
        [AutoBind("./ButtonGroup/AuctionButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_gotoAuctionShopButton;
        [AutoBind("./ItemDetailInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemDetailInfoPanel;
        [AutoBind("./ItemDetailInfoPanel/BG", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemDetailBg;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/CPU/NumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CPUNumberText;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/CPU/CPUProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image CPUProgressBar;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/CPU/CPUCompareProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public TweenColor CPUCompareProgressBar;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/CPU/CPUFullCompareProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public TweenColor CPUFullCompareProgressBar;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/POW/NumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text POWNumberText;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/POW/PowProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image PowProgressBar;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/POW/PowCompareProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public TweenColor PowCompareProgressBar;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/POW/PowFullCompareProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public TweenColor PowFullCompareProgressBar;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ShieldResistanceInfo/ElectricalDamage/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShieldElectricalDamageResistanceNumber;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ShieldResistanceInfo/ElectricalDamage/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image ShieldElectricalDamageResistanceProgressBar;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ShieldResistanceInfo/EnergyDamage/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShieldEnergyDamageResistanceNumber;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ShieldResistanceInfo/EnergyDamage/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image ShieldEnergyDamageResistanceProgressBar;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ShieldResistanceInfo/FireDamage/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShieldFireDamageResistanceNumber;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ShieldResistanceInfo/FireDamage/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image ShieldFireDamageResistanceProgressBar;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/DPS", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject DPS;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/Ability", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject Ability;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/SheildRecovery", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SheildRecovery;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/Sensitivity", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject Sensitivity;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/RangeMax", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject RangeMax;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/Shield", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject Shield;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/Armor", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject Armor;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/Volum", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject Volum;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/JumpSteady", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject JumpSteady;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/Speed", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject Speed;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/ItemStoreSize", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemStoreSize;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/Electric", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject Electric;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/ShieldElectric", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ShieldElectric;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/ShieldHot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ShieldHot;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/ShieldKinetic", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ShieldKinetic;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/CPUInfo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CPUMax;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/POWInfo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject POWMax;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/AutomationShieldInfo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AutomationShieldInfo;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/AutomationEnergyInfo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AutomationEnergyInfo;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/DebuffTimeEffect", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject DebuffTimeEffect;
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup/ResultInfo/TechInfo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TechInfo;
        /// <summary>
        /// State controller for the whole numeric group. SetDepotTypeMode closes it in guild ship
        /// mode, which hides the CPU, power and result rows together.
        /// </summary>
        [AutoBind("./CPUandPowerResultPanel/NumericalGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController CpuAndPowerExceptButtonState;

        /// <summary>
        /// Runs once the AutoBind fields are filled. It instantiates the store list, detail, tech
        /// item and filter prefabs, parents them under their dummy nodes and subscribes to their
        /// events. Code that later uses m_itemStoreListUICtrl, m_itemFilterUICtrl,
        /// m_weaponEquipDetailInfoUICtrl or m_techItem depends on this having run.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call, which comes straight after, so the base binding step sees
            // the flag.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            var wepEquipStoreListPrefabObj = GetAssetInContainer<GameObject>("ItemStoreListUIPrefab");
            var wepEquipStoreListObj = GameObject.Instantiate(wepEquipStoreListPrefabObj);
            // The false argument keeps the prefab's local layout instead of preserving its world
            // position, so it fits the dummy's rect.
            wepEquipStoreListObj.transform.SetParent(ItemStoreListDummy.transform, false);
            PrefabControllerCreater.CreateAllControllers(wepEquipStoreListObj);
            m_itemStoreListUICtrl = wepEquipStoreListObj.GetComponent<ItemStoreListUIController>();
            // Creates 24 pooled item entries up front. Larger lists depend on how the store list
            // controller handles them.
            m_itemStoreListUICtrl.CreateItemListPool(24);
            m_itemStoreListUICtrl.ShowStoreSpaceAndDropdownRegion(false,false);
            m_itemStoreListUICtrl.ShowItemTypeToggleGroup(false,false);
            // The size descriptor is optional on the dummy. Without it, the store list keeps the
            // size defined in its prefab.
            var wepEquipStoreListSizeDesc = ItemStoreListDummy.GetComponent<ItemStoreListSizeDesc>();
            if (wepEquipStoreListSizeDesc!=null)
            {
                m_itemStoreListUICtrl.InitItemListSize(wepEquipStoreListSizeDesc);
            }


            var wepEquipDetailInfoPrefabObj = GetAssetInContainer<GameObject>("WeaponEquipDetailInfoUIPrefab");
            var wepEquipDetailInfoPrefabObject = GameObject.Instantiate(wepEquipDetailInfoPrefabObj);
            wepEquipDetailInfoPrefabObject.transform.SetParent(ItemDetailInfoPanel.transform, false);
            PrefabControllerCreater.CreateAllControllers(wepEquipDetailInfoPrefabObject);
            m_weaponEquipDetailInfoUICtrl = wepEquipDetailInfoPrefabObject.GetComponent<HangarShipWeaponEquipDetailInfoUIController>();
            // Detail panel events are routed through private handlers so outside code only
            // subscribes to this controller.
            m_weaponEquipDetailInfoUICtrl.EventOnDetailInfoUITabChanged+= OnDetailInfoUITabChanged;
            m_weaponEquipDetailInfoUICtrl.EventOnGotoTechButtonClick += OnGotoTechButtonClick;

            
            // The first tech item is created and initialised here but is not parented until after
            // its setup at 171. UpdateTechDepenceInfo later clones this same object when more than
            // one dependence must be shown.
            var techPrefabObj = GetAssetInContainer<GameObject>("TechItemUIPrefab");
            m_techItem = GameObject.Instantiate(techPrefabObj);
            PrefabControllerCreater.CreateAllControllers(m_techItem);
            var dependenceTech = m_techItem.GetComponent<CommonDependenceAndRelativeTechItemUICtrl>();
            dependenceTech.Init();
            dependenceTech.EventOnGotoButtonClick += OnGotoTechButtonClick;
            m_dependenceTechList.Add(dependenceTech);
            m_techItem.transform.SetParent(TechInfo.transform,false);

            var itemFilterPanelPrefabObj = GetAssetInContainer<GameObject>("FilterPanel");
            var itemFilterPanelObj = GameObject.Instantiate(itemFilterPanelPrefabObj);
            itemFilterPanelObj.transform.SetParent(m_filterPanelDummy, false);
            PrefabControllerCreater.CreateAllControllers(itemFilterPanelObj);
            m_itemFilterUICtrl = itemFilterPanelObj.GetComponent<ItemFilterUIController>();

            m_itemFilterUICtrl.EventOnFilterChange += OnFilterChange;
            m_itemFilterUICtrl.EventOnBackGroundButtonClick += OnFilterPanelBackGroundButtonClick;

            // Every change of the type dropdown, whether from the user or from setting value in
            // InitTypeFilterDropDownList, reaches OnTypeDropDownValueChanged.
            m_typeFilterDropDown.onValueChanged.AddListener(OnTypeDropDownValueChanged);

            // Prepares the controllers on each stat row that UpdatePropertyItemUI and
            // UpdateHaveUnitPropertyItemUI later fetch with GetComponent. TechInfo is not in this
            // list because its items are set up individually.
            PrefabControllerCreater.CreateAllControllers(DPS);
            PrefabControllerCreater.CreateAllControllers(Ability);
            PrefabControllerCreater.CreateAllControllers(SheildRecovery);
            PrefabControllerCreater.CreateAllControllers(Sensitivity);
            PrefabControllerCreater.CreateAllControllers(RangeMax);
            PrefabControllerCreater.CreateAllControllers(Shield);
            PrefabControllerCreater.CreateAllControllers(Armor);
            PrefabControllerCreater.CreateAllControllers(Volum);
            PrefabControllerCreater.CreateAllControllers(JumpSteady);
            PrefabControllerCreater.CreateAllControllers(Speed);
            PrefabControllerCreater.CreateAllControllers(ItemStoreSize);
            PrefabControllerCreater.CreateAllControllers(Electric);
            PrefabControllerCreater.CreateAllControllers(ShieldElectric);
            PrefabControllerCreater.CreateAllControllers(ShieldHot);
            PrefabControllerCreater.CreateAllControllers(ShieldKinetic);
            PrefabControllerCreater.CreateAllControllers(CPUMax);
            PrefabControllerCreater.CreateAllControllers(POWMax);
            PrefabControllerCreater.CreateAllControllers(AutomationShieldInfo);
            PrefabControllerCreater.CreateAllControllers(AutomationEnergyInfo);
            PrefabControllerCreater.CreateAllControllers(DebuffTimeEffect);

            // Starts with the sort button in its closed "Down" state and the filter mask hidden,
            // applied immediately with no transition.
            SetSortButtonState(false,true);

            GraphicSettingHelper.MarginAdjustHorizontal(this.transform as RectTransform);

        }

        /// <summary>
        /// In guild ship mode the numeric stat group, the size filter and both shop buttons are
        /// hidden. Otherwise they are all shown. The method needs m_itemFilterUICtrl, so call it
        /// after binding.
        /// </summary>
        public void SetDepotTypeMode(bool isGuildShipMode)
        {
            CpuAndPowerExceptButtonState.SetToUIStateExtra(isGuildShipMode ? "Close" :"Show");
            m_itemFilterUICtrl.SizeFilterStateGameObj.SetActive(!isGuildShipMode);
            m_gotoNpcShopButton.gameObject.SetActive(!isGuildShipMode);
            m_gotoAuctionShopButton.gameObject.SetActive(!isGuildShipMode);
        }

        /// <summary>
        /// Returns whatever the store list reports for its first entry. This is only available
        /// after OnBindFiledsCompleted has created the list.
        /// </summary>
        public RectTransform GetStoreFirstItemRect()
        {
            return m_itemStoreListUICtrl.GetFirstItemRect();
        }


        public void ShowItemStoreTypeChangeButton(bool isshow)
        {
            return;
        }

        public void SetItemStoreTitleName(string name)
        {
            ItemStoreTitleText.text = name;
        }

        public void SetItemStoreFilterName(string name)
        {
            m_SortButtonText.text = name;
        }

        /// <summary>
        /// FilterMaskImage follows the same open flag, so the mask is visible exactly while the
        /// sort button is in its "Up" state.
        /// </summary>
        public void SetSortButtonState(bool isOpen, bool immediateComplete = false)
        {
            m_sortButtonState.SetToUIStateExtra(isOpen ? "Up" : "Down", immediateComplete);
            FilterMaskImage.SetActive(isOpen); 
        }

        public void SetAllFilterButtonState(AuctionBuyItemFilterType filterType)
        {
            m_itemFilterUICtrl.SetAllFilterButtonState(filterType);
        }

        /// <summary>
        /// Passes straight through to the store list controller. startIndex and selectedIndex are
        /// forwarded unchanged, and selectedIndex defaults to -1.
        /// </summary>
        public void UpdateItemList(
            List<Common.Client.ILBStoreItemClient> itemList, 
            Dictionary<string, UnityEngine.Object> dynamicResCacheDict,
            int startIndex = 0, 
            int selectedIndex = -1)
        {
            m_itemStoreListUICtrl.UpdateItemStoreList(itemList, dynamicResCacheDict, startIndex, selectedIndex);
        }

        /// <summary>
        /// The property panel and the detail background are toggled at once with SetActive, without
        /// animation. Only the detail info itself comes back as a UIProcess, which the caller is
        /// expected to run.
        /// </summary>
        public UIProcess ShowItemDetailInfoPanel(bool isshow, bool immediateComplete, bool allowToRefreshSameState)
        {
            m_ShipPropertyPanelUIState.gameObject.SetActive(isshow);
            ItemDetailBg.SetActive(isshow);
            return m_weaponEquipDetailInfoUICtrl.ShowWeaponEquipDetailInfo(isshow, immediateComplete, allowToRefreshSameState);
        }

        /// <summary>
        /// Only builds the process, which plays "Show" or "Close" on the buy button group in
        /// parallel mode. Nothing changes on screen until the returned process is executed.
        /// </summary>
        public UIProcess ShowBuyItemButtonGroup(bool isshow, bool immediateComplete, bool allowToRefreshSameState)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
               new UIPlayingEffectInfo(m_buyButtonGroupStateCtrl, isshow ? "Show" : "Close", immediateComplete,
                   allowToRefreshSameState));
        }

        public CommonUIStateEffectProcess GetFilterPanelUIProcess(
            bool isShow, 
            bool isImmediate, 
            bool allowToRefreshSameState, 
            string panelState)
        {
            // Returns null when the filter controller has not been created yet, so callers must
            // check the result before running it.
            if (m_itemFilterUICtrl == null)
            {
                Debug.LogError("WeaponEquipSetUIController ::GetFilterPanelUIProcess Get  m_itemFilterUICtrl is null");
                return null;
            }
            return m_itemFilterUICtrl.GetFilterUIProcess(isShow, isImmediate, allowToRefreshSameState, panelState);
        }

        /// <summary>
        /// Moves the list's selection highlight to selectIndex, then rebuilds the dependence tech
        /// items from the selected item's type and config. selectItem must not be null.
        /// </summary>
        public void UpdateSelectItemDetailInfo(
            Common.Client.ILBItem selectItem, 
            int selectIndex, 
            Common.Client.ILBItem compareItem, 
            Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            m_itemStoreListUICtrl.UpdateSingleSelectItem(selectIndex);
            UpdateTechDepenceInfo(StoreItemUIHelper.GetItemTechDependenceList(selectItem.GetItemType(), selectItem.GetConfigInfo<object>()), dynamicResCacheDict);
        }

        public bool IsFilterPanelShow()
        {
            return m_itemFilterUICtrl.IsFilterPanelShow();
        }


        // 填充属性比较面板信息
        public void UpdateShipComparePanel(Common.ILBStaticShip srcShip, Common.ILBStaticShip destShip)
        {
            // Switches the property panel to "PanelOpen" before the rows are filled. srcShip is
            // the current ship and destShip is the candidate.
            m_ShipPropertyPanelUIState.SetToUIStateExtra("PanelOpen");
            // The "as" casts give null when a ship's context is not the client static basic
            // context type. Both ships must carry that type, or the calls below throw
            // NullReferenceException.
            var srcBasicIlb = srcShip.GetLBStaticBasicCtx() as Common.Client.LogicBlockShipCompStaticBasicCtxClient;
            var destBasicIlb = destShip.GetLBStaticBasicCtx() as Common.Client.LogicBlockShipCompStaticBasicCtxClient;
            // CPU
            var srcMaxCpu = srcBasicIlb.GetShipCPUMaxVaule();
            var srcCurrentCpu = 0f;
            var destCurrentCpu = 0f;
            // Both ships must also be player ships, because the CPU and power actually used are
            // read from the weapon equip setup env that only ILBStaticPlayerShip exposes.
            srcCurrentCpu = (srcShip as Common.ILBStaticPlayerShip).GetLBWeaponEquipSetupEnv().GetAllItemCostCPU();
            destCurrentCpu = (destShip as Common.ILBStaticPlayerShip).GetLBWeaponEquipSetupEnv().GetAllItemCostCPU();
            var destMaxCpu = destBasicIlb.GetShipCPUMaxVaule();
            // Current ship values go first and candidate values second. UpdateProgressBarInfo
            // relies on that order to build the "+/-" deltas and to pick which bar shows which
            // share.
            UpdateProgressBarInfo(srcMaxCpu, srcCurrentCpu, destMaxCpu, destCurrentCpu,
                CPUNumberText, CPUProgressBar.gameObject,
                CPUCompareProgressBar.gameObject, CPUFullCompareProgressBar.gameObject);
            // CPU max is also shown as an ordinary compare row, separate from the bar and text
            // above.
            UpdatePropertyItemUI(CPUMax, srcMaxCpu, destMaxCpu);
            // Power
            var srcMaxPow = srcBasicIlb.GetShipPowerMaxValue();
            var srcCurrentPow = 0f;
            var destCurrentPow = 0f;
            srcCurrentPow = (srcShip as Common.ILBStaticPlayerShip).GetLBWeaponEquipSetupEnv().GetAllItemCostPower();
            destCurrentPow = (destShip as Common.ILBStaticPlayerShip).GetLBWeaponEquipSetupEnv().GetAllItemCostPower();
            var destMaxPow = destBasicIlb.GetShipPowerMaxValue();
            UpdateProgressBarInfo(srcMaxPow, srcCurrentPow, destMaxPow, destCurrentPow,
                POWNumberText, PowProgressBar.gameObject,
                PowCompareProgressBar.gameObject, PowFullCompareProgressBar.gameObject);
            UpdatePropertyItemUI(POWMax, srcMaxPow, destMaxPow);

            // Whether DPS is shown depends on the current ship alone. The DPS row is still
            // updated, so it is ready if it is shown later.
            var isCollectionShip = srcBasicIlb.IsCollectionShip();
            DPS.SetActive(!isCollectionShip);
            UpdatePropertyItemUI(DPS, srcBasicIlb.GetShipTotalDPSValue(), destBasicIlb.GetShipTotalDPSValue());
            // Ability is always filled with 0 for both ships.
            UpdatePropertyItemUI(Ability, 0, 0);
            UpdatePropertyItemUI(Shield, srcBasicIlb.GetShipSheildValue(), destBasicIlb.GetShipSheildValue());
            UpdatePropertyItemUI(Armor, srcBasicIlb.GetShipArmorValue(), destBasicIlb.GetShipArmorValue());
            // Volume is the only row passed isShipVolumn = true, which lets the row controller
            // format it differently.
            UpdatePropertyItemUI(Volum, srcBasicIlb.GetShipVolumnRatioValue(), destBasicIlb.GetShipVolumnRatioValue(),
                DigitFormatUtil.DigitFormatType.None, true);
            UpdatePropertyItemUI(JumpSteady, srcBasicIlb.GetShipJumpStableValue(), destBasicIlb.GetShipJumpStableValue());
            UpdatePropertyItemUI(Electric, srcBasicIlb.GetShipEnergyValue(), destBasicIlb.GetShipEnergyValue());
            // Sensitivity is truncated to int before the compare, so 12.9 and 12.1 both show as 12
            // with no difference.
            UpdatePropertyItemUI(Sensitivity, (int)srcBasicIlb.CalcShipSensitivity(),
                (int)destBasicIlb.CalcShipSensitivity());

            //护盾伤害抵抗-------------------------------------------------------------
            var shipHotInputValue = srcBasicIlb.GetShipShieldHeatDamageResistValue();
            // Heat resistance values are fractions, converted to percentage strings for display
            // while the raw floats are kept for the difference.
            var shipComparHotInputValue = destBasicIlb.GetShipShieldHeatDamageResistValue();
            var shipHotInputValueStr = StringFormatUtil.ConvertFloatToPercentageString(shipHotInputValue);
            var shipComparHotInputValueStr = StringFormatUtil.ConvertFloatToPercentageString(shipComparHotInputValue);
            // The change is current minus candidate, so a positive value means the candidate
            // resists less. Example: 0.30 current against 0.40 candidate gives -0.10.
            float shipHotInputValueChange = shipHotInputValue - shipComparHotInputValue;

            UpdateHaveUnitPropertyItemUI(ShieldHot, shipHotInputValueStr, shipComparHotInputValueStr,
                shipHotInputValueChange);
            // The text shows the candidate's value. With the -0.10 change above, the text is
            // coloured #85c342ff, and a positive change would colour it #d73d31ff.
            UpdateShieldDamageResistNumber(shipComparHotInputValue, shipComparHotInputValueStr,
                shipHotInputValueChange, ShieldFireDamageResistanceNumber, ShieldFireDamageResistanceProgressBar);

            var shipElectricValue = srcBasicIlb.GetShipShieldElectricDamageResistValue();
            var shipComparElectricValue = destBasicIlb.GetShipShieldElectricDamageResistValue();
            var shipElectricValueStr = StringFormatUtil.ConvertFloatToPercentageString(shipElectricValue);
            var shipComparElectricValueStr = StringFormatUtil.ConvertFloatToPercentageString(shipComparElectricValue);
            float shipElectricValueChange = shipElectricValue - shipComparElectricValue;

            UpdateHaveUnitPropertyItemUI(ShieldElectric, shipElectricValueStr, shipComparElectricValueStr,
                shipElectricValueChange);
            // The electrical resistance uses the same scheme as heat: the candidate value goes to
            // its text and bar, and the colour follows current minus candidate.
            UpdateShieldDamageResistNumber(shipComparElectricValue, shipComparElectricValueStr,
                shipElectricValueChange, ShieldElectricalDamageResistanceNumber,
                ShieldElectricalDamageResistanceProgressBar);

            var shipKineticValue = srcBasicIlb.GetShipShieldKineticDamageResistValue();
            var shipComparkineticValue = destBasicIlb.GetShipShieldKineticDamageResistValue();
            var shipKineticValueStr = StringFormatUtil.ConvertFloatToPercentageString(shipKineticValue);
            var shipComparKineticValueStr = StringFormatUtil.ConvertFloatToPercentageString(shipComparkineticValue);
            float shipKineticValueChange = shipKineticValue - shipComparkineticValue;

            UpdateHaveUnitPropertyItemUI(ShieldKinetic, shipKineticValueStr, shipComparKineticValueStr,
                shipKineticValueChange);
            // The kinetic resistance is written to the text and bar bound under EnergyDamage.
            UpdateShieldDamageResistNumber(shipComparkineticValue, shipComparKineticValueStr,
                shipKineticValueChange, ShieldEnergyDamageResistanceNumber,
                ShieldEnergyDamageResistanceProgressBar);

            // The formatted strings are only for display. The change passed on is computed from
            // the raw float ranges, so it is exact even when both strings round to the same text.
            var shipMaxAttackRangeValue = StringFormatUtil.ConvertDistanceFloatWithUnitToString(srcBasicIlb.GetShipMaxAttackRangeValue());
            var compareShipMaxAttackRangeValue = StringFormatUtil.ConvertDistanceFloatWithUnitToString(destBasicIlb.GetShipMaxAttackRangeValue());
            UpdateHaveUnitPropertyItemUI(RangeMax, shipMaxAttackRangeValue, compareShipMaxAttackRangeValue,
                srcBasicIlb.GetShipMaxAttackRangeValue() - destBasicIlb.GetShipMaxAttackRangeValue());

            
            var speedValue = StringFormatUtil.ConvertSpeedRoundWithUnitToString(srcBasicIlb.GetShipMaxSpeed());
            var compareSpeedValue = StringFormatUtil.ConvertSpeedRoundWithUnitToString(destBasicIlb.GetShipMaxSpeed());
            UpdateHaveUnitPropertyItemUI(Speed, speedValue, compareSpeedValue,
                srcBasicIlb.GetShipMaxSpeed() - destBasicIlb.GetShipMaxSpeed());

            var volValue = StringFormatUtil.ConvertVolumeWithUnitToString(srcBasicIlb.GetShipItemStoreSizeValue());
            var compareVolValue = StringFormatUtil.ConvertVolumeWithUnitToString(destBasicIlb.GetShipItemStoreSizeValue());
            UpdateHaveUnitPropertyItemUI(ItemStoreSize, volValue, compareVolValue,
                srcBasicIlb.GetShipItemStoreSizeValue() - destBasicIlb.GetShipItemStoreSizeValue());

            // Repair speed is truncated to int for the "/s" strings, but the change uses the
            // untruncated floats. Example: 12.7 against 12.2 shows 12 for both with a change of
            // +0.5.
            var shieldValue = StringFormatUtil.ConvertNumberToStringWithUnitPerSecondString((int)srcBasicIlb.CalcShieldRepairSpeed());
            var compareSheildValue = StringFormatUtil.ConvertNumberToStringWithUnitPerSecondString((int)destBasicIlb.CalcShieldRepairSpeed());
            UpdateHaveUnitPropertyItemUI(SheildRecovery, shieldValue, compareSheildValue,
               srcBasicIlb.CalcShieldRepairSpeed() - destBasicIlb.CalcShieldRepairSpeed());


            // Passive shield recovery is read through CalcPropertiesById with the final value id.
            // Each call recomputes the value, so one row reads the property twice for each ship.
            var automationShieldValue =StringFormatUtil.ConvertNumberToStringWithUnitPerSecondString((int)srcBasicIlb.CalcPropertiesById(PropertiesId.PropertiesId_ShipShieldPassiveRecovery_Final));
            var comparedAutomationShieldValue = StringFormatUtil.ConvertNumberToStringWithUnitPerSecondString((int)destBasicIlb.CalcPropertiesById(PropertiesId.PropertiesId_ShipShieldPassiveRecovery_Final));
            UpdateHaveUnitPropertyItemUI(AutomationShieldInfo, automationShieldValue, comparedAutomationShieldValue,
                (srcBasicIlb.CalcPropertiesById(PropertiesId.PropertiesId_ShipShieldPassiveRecovery_Final) - destBasicIlb.CalcPropertiesById(PropertiesId.PropertiesId_ShipShieldPassiveRecovery_Final)));

            var autoEnergyValue = StringFormatUtil.ConvertNumberToStringWithUnitPerSecondString((int)srcBasicIlb.CalcPropertiesById(PropertiesId.PropertiesId_ShipEnergyPassiveRecovery_Final));
            var comparedAutoEnergyValue = StringFormatUtil.ConvertNumberToStringWithUnitPerSecondString((int)destBasicIlb.CalcPropertiesById(PropertiesId.PropertiesId_ShipEnergyPassiveRecovery_Final));
            UpdateHaveUnitPropertyItemUI(AutomationEnergyInfo, autoEnergyValue, comparedAutoEnergyValue,
                (srcBasicIlb.CalcPropertiesById(PropertiesId.PropertiesId_ShipEnergyPassiveRecovery_Final) - destBasicIlb.CalcPropertiesById(PropertiesId.PropertiesId_ShipEnergyPassiveRecovery_Final)));

            // The debuff lifetime multiplier is shown as a percentage string, and its change is
            // also current minus candidate.
            var timeEffectValue = StringFormatUtil.ConvertFloatToPercentageString(srcBasicIlb.CalcPropertiesById(PropertiesId.PropertiesId_DebuffLifeTimeMulti_NS));
            var comparedtimeEffectValue = StringFormatUtil.ConvertFloatToPercentageString(destBasicIlb.CalcPropertiesById(PropertiesId.PropertiesId_DebuffLifeTimeMulti_NS));
            UpdateHaveUnitPropertyItemUI(DebuffTimeEffect, timeEffectValue, comparedtimeEffectValue,
                (srcBasicIlb.CalcPropertiesById(PropertiesId.PropertiesId_DebuffLifeTimeMulti_NS) - destBasicIlb.CalcPropertiesById(PropertiesId.PropertiesId_DebuffLifeTimeMulti_NS)));
        }


        // 初始化类型筛选下拉框
        public void InitTypeFilterDropDownList(List<string> menuList, int value)
        {
            // The dropdown is made visible first, then its options are replaced. Assigning value
            // afterwards raises onValueChanged, and therefore EventOnTypeDropDownValueChanged,
            // only when the index differs from the current one.
            ShowItemTypeDropDownButton(true);
            m_typeFilterDropDown.options.Clear();
            m_typeFilterDropDown.AddOptions(menuList);
            m_typeFilterDropDown.RefreshShownValue();
            m_typeFilterDropDown.value = value;
        }

        //隐藏或显示类型筛选下拉框
        public void ShowItemTypeDropDownButton(bool show)
        {
            // Also called by InitTypeFilterDropDownList, which always shows the dropdown.
            m_typeFilterDropDown.gameObject.SetActive(show);
        }

   /// <summary>
        /// 更新进度条信息
        /// </summary>
        private void UpdateProgressBarInfo(float srcTotalValue, float srcCurrentValue, float desTotalValue,
            float desCurrentValue, Text text, GameObject progressBarGo,
            GameObject comparProgreesBarGo, GameObject fullComparProgressBarGo)
        {
            // The text is current used, its delta, a slash, current total and its delta. Example:
            // current 50 of 100 against candidate 60 of 100 gives "50+10/100", because a zero
            // delta adds nothing.
            text.text = string.Format("{0}{1}/{2}{3}", srcCurrentValue,
                GetPropertyChangeIntStr(desCurrentValue - srcCurrentValue), srcTotalValue,
                GetPropertyChangeIntStr(desTotalValue - srcTotalValue));
            // Both compare bars start hidden, so the equal-share path at the end leaves them
            // hidden.
            comparProgreesBarGo.gameObject.SetActive(false);
            fullComparProgressBarGo.gameObject.SetActive(false);
            // A total of zero gives infinity, or NaN when the used value is also zero. Every
            // comparison with NaN is false, so that case falls through to the equal-share path.
            var srcPercent = srcCurrentValue / srcTotalValue;
            var desPercent = desCurrentValue / desTotalValue;
            // The candidate uses a larger share. The compare bar shows the candidate's share
            // behind the base bar, which shows the current one. Example: 0.5 against 0.6 fills the
            // compare bar to 0.6 and the base bar to 0.5.
            if (desPercent > srcPercent)
            {
                comparProgreesBarGo.gameObject.SetActive(true);
                comparProgreesBarGo.GetComponent<TweenColor>().PlayForward();
                comparProgreesBarGo.GetComponent<Image>().fillAmount = desPercent;
                fullComparProgressBarGo.gameObject.SetActive(false);
                progressBarGo.GetComponent<Image>().fillAmount = srcPercent;
                            
                return;
            }

            // The candidate uses a smaller share, so the roles swap. The full compare bar shows
            // the current share of 0.6 and the base bar shows the candidate's 0.5.
            if (desPercent < srcPercent)
            {
                fullComparProgressBarGo.gameObject.SetActive(true);
                comparProgreesBarGo.gameObject.SetActive(false);
                fullComparProgressBarGo.GetComponent<TweenColor>().PlayForward();
                fullComparProgressBarGo.GetComponent<Image>().fillAmount = srcPercent;
                progressBarGo.GetComponent<Image>().fillAmount = desPercent;
                return;
            }

            // With equal shares no highlight is needed, so both color tweens are switched off.
            comparProgreesBarGo.GetComponent<TweenColor>().enabled = false;
            fullComparProgressBarGo.GetComponent<TweenColor>().enabled = false;
            // The base bar shows the candidate's share, which equals the current ship's share
            // here.
            progressBarGo.GetComponent<Image>().fillAmount = desPercent;
        }

        /// <summary>
        /// value is used directly as the fill amount, so it is expected as a 0 to 1 fraction, and
        /// Image clamps anything outside that range. The colour depends on the sign of current
        /// minus candidate, not on value itself.
        /// </summary>
        private void UpdateShieldDamageResistNumber(float value, string valueStr, float changeValue, Text valuePercentText
            , Image processBarImage)
        { 
            processBarImage.fillAmount = value;
            if (changeValue < 0)
            {
                // A negative change means the candidate resists more, so its value is tinted with
                // the first colour.
                valuePercentText.text = $"<color=#85c342ff>{valueStr}</color>";
            }
            else if (changeValue > 0)
            {
                valuePercentText.text = $"<color=#d73d31ff>{valueStr}</color>";
            }
            else
            {
                valuePercentText.text = valueStr;
            }
        }


        /// <summary>
        /// Passes null as the first argument and true as the fourth. The numeric values are
        /// compared inside the row controller, with formatType and isShipVolumn controlling how
        /// they are shown.
        /// </summary>
        private void UpdatePropertyItemUI(GameObject uiGO, float value, float valueCompar,
            DigitFormatUtil.DigitFormatType formatType = DigitFormatUtil.DigitFormatType.None,
            bool isShipVolumn = false)
        {
            var onePropControler = uiGO.GetComponent<CommonItemDetailOnePropertyUICtroller>();
            onePropControler.UpdateComparePropertyInfo(null, value, valueCompar, true, formatType, isShipVolumn);
        }


        /// <summary>
        /// Used for rows whose text already contains units. The change value must be worked out by
        /// the caller from the raw numbers, as current minus candidate.
        /// </summary>
        private void UpdateHaveUnitPropertyItemUI(GameObject uiGO, string valueStr, string CompareValueStr, float changeValue)
        {
            var onePropControler = uiGO.GetComponent<CommonItemDetailOnePropertyUICtroller>();
            onePropControler.UpdateComparePropertyInfo(null, valueStr, CompareValueStr, changeValue, true);
        }

        /// <summary>
        /// 获取属性浮动变化数值字符串
        /// </summary>
        public string GetPropertyChangeIntStr(float value)
        {
            var valueStr = string.Empty;
            if (value > 0)
            {
                valueStr = "+" + value.ToString();
            }
            else if (value < 0)
            {
                valueStr = value.ToString();
            }
            return valueStr;
        }
        
                /// <summary>
                /// Hides TechInfo when there is nothing to list. Otherwise it grows
                /// m_dependenceTechList to the needed count and shows the first entries. Example:
                /// with 1 pooled item and 3 dependences, 2 clones are made. A later call with 1
                /// dependence hides the last 2.
                /// </summary>
                private void UpdateTechDepenceInfo(List<ConfIdLevelInfo> dependenceTechList, Dictionary<string, UnityEngine.Object> resDict)
        {
            if (dependenceTechList == null || dependenceTechList.Count == 0)
            {
                UnityUtil.SetGameObjectActive(TechInfo, false);
                return;
            }
			UnityUtil.SetGameObjectActive(TechInfo, true);
            // New items are cloned only when the pool is too short, and the pool is never trimmed,
            // so repeated calls reuse the same objects.
            if (m_dependenceTechList.Count < dependenceTechList.Count)
            {
                var differenceNumber = dependenceTechList.Count - m_dependenceTechList.Count;
                for (int i = 0; i < differenceNumber; i++)
                {
                    // Each clone is parented, initialised and subscribed here, because its handler
                    // must be attached to the new component for its goto clicks to reach
                    // OnGotoTechButtonClick.
                    var techObj = GameObject.Instantiate(m_techItem);
                    techObj.transform.SetParent(TechInfo.transform, false);
                    var newDependenceTech = techObj.GetComponent<CommonDependenceAndRelativeTechItemUICtrl>();
                    newDependenceTech.Init();
                    newDependenceTech.EventOnGotoButtonClick += OnGotoTechButtonClick;
                    m_dependenceTechList.Add(newDependenceTech);
                }
            }
            // Walks the whole pool, not just the needed count, so entries left over from an
            // earlier, longer list are switched off.
            for (var i = 0; i < m_dependenceTechList.Count; i++)
            {
                var oneDependeceTech = m_dependenceTechList[i];
                if (i < dependenceTechList.Count)
                {
                    UnityUtil.SetGameObjectActive(oneDependeceTech.gameObject, true);
                    oneDependeceTech.UpdateDependenceTechInfo(dependenceTechList[i], true, resDict);
                }
                else
                {
                    UnityUtil.SetGameObjectActive(oneDependeceTech.gameObject, false);
                }
            }
        }

        /// <summary>
        /// Relays the detail panel's tab change. The null check lets this controller work with no
        /// outside subscriber.
        /// </summary>
        private void OnDetailInfoUITabChanged()
        {
            if (EventOnItemDetailToggleChanged != null)
            {
                EventOnItemDetailToggleChanged();
            }
        }

        /// <summary>
        /// Shared target for the detail panel and every tech item's goto button. All of them pass
        /// their tech id through unchanged.
        /// </summary>
        private void OnGotoTechButtonClick(int techId)
        {
            if (EventOnGotoTechButtonClick != null)
            {
                EventOnGotoTechButtonClick(techId);
            }
        }

        /// <summary>
        /// Forwards the dropdown option index as is, without mapping it to any item type.
        /// </summary>
        private void OnTypeDropDownValueChanged(int index)
        {
            if (EventOnTypeDropDownValueChanged != null)
            {
                EventOnTypeDropDownValueChanged(index);
            }
        }

        /// <summary>
        /// Relays the filter type chosen in the filter panel.
        /// </summary>
        protected void OnFilterChange(AuctionBuyItemFilterType auctionBuyItemFilter)
        {
            if (EventOnFilterChange != null)
            {
                EventOnFilterChange(auctionBuyItemFilter);
            }
        }

        /// <summary>
        /// Relays a click on the filter panel's background. Closing the panel is left to whoever
        /// handles the event.
        /// </summary>
        protected void OnFilterPanelBackGroundButtonClick()
        {
            if (EventOnFilterPanelBackGroundButtonClick != null)
            {
                EventOnFilterPanelBackGroundButtonClick();
            }
        }
	}
}

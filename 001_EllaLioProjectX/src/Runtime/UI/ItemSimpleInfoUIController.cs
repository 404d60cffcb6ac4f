/*
 * Drives a pop-up that describes one inventory item: the item's icon, name and rank badges, one
 * detail panel chosen by the item's store type, a button row chosen by a mode, and a count picker
 * made of a slider, an input field and add/remove buttons. Callers fill it through UpdateItemInfo,
 * or UpateShipInfo for a hired captain's ship, and pick the buttons through SetItemInfoUIMode.
 * Most of the switching is done by naming states on CommonUIStateController instances, so the
 * string constants here must match the state names set up on those controllers. The slider, the
 * input field and CurrentSelectedItemCount mirror one another; the change handlers and a re-entry
 * flag keep them in step, with the count of CurrentSelectItem as the upper bound. Property rows
 * come from an EasyObjectPool, while blueprint material and tech rows are cloned from templates
 * and kept for reuse, hidden when not needed.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime;
using MarchingBytes;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The public UI references below are located by their AutoBind paths relative to this object.
    /// OnBindFiledsCompleted uses several of them, such as CommonItemDummy, DynamicPropertyPool and
    /// DependeceTechItemRoot, to build the child widgets. The tech-row clicks and submitted counts
    /// are passed on to callers through the two public events.
    /// </summary>
    public class ItemSimpleInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Selects which buttons the button group shows. SetBtnMode4UIMode maps each value to one
        /// key on btnUIStateCtrl, and TechLink and TechLinkDetailAndShare share one handler that
        /// picks between two keys.
        /// </summary>
        public enum ItemInfoUIMode
        {
            OnlyMoveToShip,
            MoveToShipAndDetail,
            OnlyMoveToStore,
            MoveToStoreAndDetail,
            OnlyDestroy,
            OnlyDetail,
            DestroyAndDetail,
            NoButton,
            MoveToHangarAndDetail,   //战斗仓库专用
            PreviewAndProduce,       //  商品界面专用 (道具说明 + 研发按钮)
            PreviewAndTech,          //  商品界面专用 (道具说明 + 研究按钮)
            PreviewAndChoose,        //  商品界面专用 (道具说明 + 选择按钮)
            AddToCrackList,          //  破译界面专用 (添加到破译列表)
            GoToCrack,               //  破译界面专用 (查看列表)
            Use,                     //  使用道具
            DetailAndChange,         //  进入更换页面
            TechLink,                // Guild item list: the tech link button alone
            TechLinkDetailAndShare   // Guild item list: tech link, detail and share buttons
        }

        /// <summary>
        /// Chooses the layout state of btnPosUIStateCtrl. SetBtnPos turns Up into the "Up" state
        /// and Down into the "Down" state.
        /// </summary>
        public enum ItemInfoButtonPosition
        {
            Up,
            Down,
        }

        /// <summary>
        /// Not found through AutoBind. OnBindFiledsCompleted instantiates it from the
        /// "CommonItemUIPrefab" asset under CommonItemDummy, and SetCommonItemInfo refreshes it for
        /// every item shown.
        /// </summary>
        public CommonItemIconUIController CommonItemCtrl;
        /// <summary>
        /// Set by UpdateItemInfo and UpateShipInfo, and read by every detail method and by the
        /// count input handler. That handler calls GetItemCount on it, so it must be assigned
        /// before the input field is edited.
        /// </summary>
        public ILBStoreItemClient CurrentSelectItem;

        /// <summary>
        /// The first tech-dependence row, created in OnBindFiledsCompleted. UpdateTechDepenceInfo
        /// clones it when a blueprint lists more dependencies than there are rows.
        /// </summary>
        private GameObject m_techItem;

        /// <summary>
        /// Raised with a tech id when the go button of any tech-dependence row is clicked, whether
        /// the row is the first one or a later clone; OnGotoTechButtonClick forwards it.
        /// </summary>
        public event Action<int> EventOnGotoTechButtonClick;

        /// <summary>
        /// Raised by OnItemCountInputFieldSubmit when the input field finishes editing with text
        /// that parses as an integer.
        /// </summary>
        public event Action<int> EventOnItemCountInputSubmit;

        /// <summary>
        /// Keys for btnUIStateCtrl. Each value must equal a state name on that controller, and the
        /// value is used, not the constant's name.
        /// </summary>
        protected const string BtnState_MoveToStoreAndDetail = "MoveToStoreAndDetail";
        protected const string BtnState_MoveToShipAndDetail = "MoveToShipAndDetail";
        protected const string BtnState_DestroyAndDetail = "DestroyAndDetail";
        protected const string BtnState_OnlyMoveToStore = "OnlyMoveToStore";
        protected const string BtnState_OnlyMoveToShip = "OnlyMoveToShip";
        protected const string BtnState_OnlyDestroy = "OnlyDestroy";
        protected const string BtnState_OnlyDetail = "OnlyDetail";
        protected const string BtnState_NoButton = "NoButton";
        protected const string BtnState_MoveToHangarAndDetail = "MoveToHangarAndDetail";
        protected const string BtnState_PreviewAndProduce = "PreviewAndProduce";
        protected const string BtnState_PreviewAndTech = "PreviewAndTech";
        protected const string BtnState_PreviewAndChoose = "PreviewAndChoose";
        protected const string BtnState_AddToCrackList = "AddToCrackList";
        protected const string BtnState_GoToCrackList = "GoToCrack";
        protected const string BtnState_Use = "Use";
        /// <summary>
        /// The key here is "Ammunition" rather than the enum name, so the state on btnUIStateCtrl
        /// must carry this value for DetailAndChange to show its buttons.
        /// </summary>
        protected const string BtnState_DetailAndChange = "Ammunition";
        protected const string BtnState_TechLink = "TechLink";
        protected const string BtnState_TechLinkDetailAndShare = "TechLinkDetailAndShare";

        /// <summary>
        /// Holds one named state per button layout; the Show…UI methods switch it.
        /// </summary>
        [AutoBind("./ButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController btnUIStateCtrl;

        /// <summary>
        /// State names on btnPosUIStateCtrl, used by SetBtnPos.
        /// </summary>
        protected const string BtnPos_Up = "Up";
        protected const string BtnPos_Down = "Down";

        [AutoBind("./ButtonGroup/ButtonPosition", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController btnPosUIStateCtrl;

        /// <summary>
        /// State names on ItemInfoPanelUIStateCtrl, one per detail panel. Panel_FlagShip and
        /// Panel_BlueprintLock carry values that differ from their constant names, matching the
        /// group paths MessageShipGroup and GuidBlueprintGroup.
        /// </summary>
        protected const string Panel_Ship = "Ship";
        protected const string Panel_FlagShip = "MessageShipGroup";
        protected const string Panel_Weapon = "Weapon";
        protected const string Panel_Ammo = "Ammo";
        protected const string Panel_Mineral = "Mineral";
        protected const string Panel_Chip = "Chip";
        protected const string Panel_Equip = "Equip";
        protected const string Panel_Component = "Component";
        protected const string Panel_Blueprint = "Blueprint";
        protected const string Panel_NormalItem = "NormalItem";
        protected const string Panel_BlueprintTech = "BlueprintTech";
        protected const string Panel_CrackBox = "CrackBox";
        protected const string Panel_BlueprintLock = "GuidBlueprintGroup";

        /// <summary>
        /// States set by SetButtonState on the choose and produce buttons; Gray marks an action
        /// whose conditions are not met.
        /// </summary>
        protected const string BtnNormalState = "Normal";
        protected const string BtnGrayState = "Gray";

        [AutoBind("./DetailInfoGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ItemInfoPanelUIStateCtrl;

        /// <summary>
        /// States on BlueprintPanelUIStateCtrl. ShowProduceBlueprintItemInfo uses Normal when tech
        /// dependencies are met, which shows the material list, and Tech otherwise, which shows the
        /// dependency list.
        /// </summary>
        protected const string BlueprintPanelNormalState = "Normal";
        protected const string BlueprintPanelTechlState = "Tech";

        [AutoBind("./DetailInfoGroup/BlueprintGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController BlueprintPanelUIStateCtrl;

        /// <summary>
        /// Show and Close states, used on PanelStateCtrl and on m_stateCtrl by
        /// CreateSimpleInfoWindowProcess.
        /// </summary>
        protected const string Panel_Open = "Show";
        protected const string Panel_Close = "Close";

        protected const string Blueprint_TechOk = "Green";
        protected const string Blueprint_TechFail = "Red";
        /// <summary>
        /// States for the unlock-condition row in the guild blueprint panel, chosen by
        /// UpdateGuildDependeceInfo.
        /// </summary>
        protected const string BlueprintUnLock_ConditionOk = "Normal";
        protected const string BlueprintUnLock_ConditionFail = "Red";

        /// <summary>
        /// Bound to this object itself; UpdateItemInfo and UpateShipInfo put it in Panel_Open to
        /// show the pop-up.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelStateCtrl;


        /// <summary>
        /// Read from GameManager.Instance when the component is constructed; used only for the
        /// guild unlock checks on guild produce templates.
        /// </summary>
        protected EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext m_playerCtx =
            GameManager.Instance.PlayerContext as ProjectXPlayerContext;
        /// <summary>
        /// Records the last mode applied by a Show…UI method.
        /// </summary>
        protected ItemInfoUIMode m_currMode;

        /// <summary>
        /// The count the player has picked. OnItemInfoSliderValueChanged sets it from the slider,
        /// and OnItemCountInputFieldSubmit sets it from the typed text.
        /// </summary>
        public int CurrentSelectedItemCount = 1;
        /// <summary>
        /// Grows as blueprints with more cost entries are shown and never shrinks.
        /// UpdateMaterialListInfo hides the rows it does not need.
        /// </summary>
        public List<ItemSimpleInfoBlueprintMaterialUICtrl> m_blueprintMaterialList = new List<ItemSimpleInfoBlueprintMaterialUICtrl>();
        /// <summary>
        /// Starts with the row made in OnBindFiledsCompleted; grows like the material list, and
        /// surplus rows are hidden.
        /// </summary>
        public List<CommonDependenceAndRelativeTechItemUICtrl> m_blueprintTechList = new List<CommonDependenceAndRelativeTechItemUICtrl>();
        /// <summary>
        /// Set while OnItemCountInputFieldChange writes back to the input field and slider, so the
        /// change events those writes raise do not re-enter the handler.
        /// </summary>
        private bool m_isInInputEventTrigger;

        #region Sub Item Params
        /// <summary>
        /// Name of the pool entry in DynamicPropertyPool that holds the property-row objects.
        /// </summary>
        protected const string DynamicPropertyPoolName = "PropertyItem";

        [AutoBind("./ButtonGroup/DetailButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DetailButton;

        [AutoBind("./ButtonGroup/PutInShipButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx PutInShipButton;

        [AutoBind("./ButtonGroup/PutInStoreButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx PutInStoreButton;

        [AutoBind("./ButtonGroup/DiscardButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button DiscardButton;

        [AutoBind("./ButtonGroup/PutInButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx PutInButton;

        /// <summary>
        /// ChooseButton and ChooseButtonStateCtrl sit on the same object; the state controller
        /// gives the button its Normal or Gray look.
        /// </summary>
        [AutoBind("./ButtonGroup/ChoosenButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ChooseButton;

        [AutoBind("./ButtonGroup/ChoosenButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ChooseButtonStateCtrl;

        [AutoBind("./ButtonGroup/ItemPreviewButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ItemPreviewButton;

        /// <summary>
        /// Same object as GoProduceButtonStateCtrl below, which SetButtonState turns gray when
        /// blueprint tech dependencies are not met.
        /// </summary>
        [AutoBind("./ButtonGroup/GoProduceButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ProduceButton;

        [AutoBind("./ButtonGroup/GoProduceButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController GoProduceButtonStateCtrl;

        [AutoBind("./ButtonGroup/GoTechButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx GoTechButton;

        [AutoBind("./ButtonGroup/AddToCrackListButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AddToCrackListButton;

        [AutoBind("./ButtonGroup/GoCrackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx GoCrackButton;

        [AutoBind("./ButtonGroup/UseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx UseButton;

        [AutoBind("./ButtonGroup/ChangeButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ChangeButton;

        /// <summary>
        /// Holds the count picker: input field, slider and add/remove buttons.
        /// </summary>
        [AutoBind("./ButtonGroup/AddAndRemovePanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AddAndRemovePanelGo;

        /// <summary>
        /// The Text child of the input field. InitCountSliderMinMaxValue and
        /// OnItemInfoSliderValueChanged write it directly as well as going through
        /// ItemCountInputField.
        /// </summary>
        [AutoBind("./ButtonGroup/AddAndRemovePanel/InputField/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text PutinOutNumber;

        [AutoBind("./ButtonGroup/AddAndRemovePanel/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AddButton;
        [AutoBind("./ButtonGroup/AddAndRemovePanel/RemoveButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RemoveButton;

        [AutoBind("./ButtonGroup/AddAndRemovePanel/CountSlider", AutoBindAttribute.InitState.NotInit, false)]
        public Slider CountSlider;

        [AutoBind("./ButtonGroup/AddAndRemovePanel/InputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField ItemCountInputField;

        /// <summary>
        /// OnBindFiledsCompleted overwrites this with GetComponent&lt;LongPressDesc&gt;() from the
        /// same object. Its timing list drives GetLongPressValueChangSpeed and the long-press gap
        /// of the add and remove buttons.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public LongPressDesc m_longPressDescList;

        /// <summary>
        /// Another state controller on this object, used only by CreateSimpleInfoWindowProcess to
        /// play Show or Close.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        /// <summary>
        /// Parent for the item icon instantiated in OnBindFiledsCompleted.
        /// </summary>
        [AutoBind("./ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CommonItemDummy;

        [AutoBind("./ShareButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button ShareButton;


        [AutoBind("./ItemNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ItemNameText;

        [AutoBind("./Tech/RankImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image RankImage;

        [AutoBind("./Quality/SubRankImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image SubRankImage;

        [AutoBind("./Quality/SubRankBgImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SubRankCtrl;

        [AutoBind("./BGImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController BGImageUIStateCtrl;

        #endregion

        #region Sub Item List
        /// <summary>
        /// Lives on DetailInfoGroup, the same object as ItemInfoPanelUIStateCtrl. Property rows for
        /// the chip and component panels are taken from and returned to it.
        /// </summary>
        [AutoBind("./DetailInfoGroup", AutoBindAttribute.InitState.NotInit, false)]
        public EasyObjectPool DynamicPropertyPool;

        #region FlagShip

        // Ship
        [AutoBind("./DetailInfoGroup/ShipGroup/ShipUseType/InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShipUseType4Ship;

        /// <summary>
        /// Filled either from a ship config (ShowShipItemInfo) or from a hired captain's ship
        /// (UpateShipInfo).
        /// </summary>
        [AutoBind("./DetailInfoGroup/ShipGroup/ShipRadarChart", AutoBindAttribute.InitState.NotInit, false)]
        public CommonShipRadarChartUIController m_shiRadarChartCtrl;


        #endregion

        // Weapon
        [AutoBind("./DetailInfoGroup/WeaponGroup/WeaponDamage/InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text WeaponDamageText;
        [AutoBind("./DetailInfoGroup/WeaponGroup/Range/InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text WeaponRangeText;
        [AutoBind("./DetailInfoGroup/WeaponGroup/EnergyCost/InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text WeaponEnergyCostText;
        [AutoBind("./DetailInfoGroup/WeaponGroup/CD/InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text WeaponLaunchCDText;
        [AutoBind("./DetailInfoGroup/WeaponGroup/CPU", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject WeaponCPUGameObject;
        [AutoBind("./DetailInfoGroup/WeaponGroup/CPU/InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text WeaponCPUText;
        [AutoBind("./DetailInfoGroup/WeaponGroup/POW", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject WeaponPOWGameObject;
        [AutoBind("./DetailInfoGroup/WeaponGroup/POW/InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text WeaponPOWText;
        [AutoBind("./DetailInfoGroup/WeaponGroup/AssembleTitle", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject WeaponCPUAndPOWTitle;


        // Ammo
        [AutoBind("./DetailInfoGroup/AmmoGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AmmoGroupStateCtrl;
        /// <summary>
        /// These texts and bars are filled by UpdateDamageComposeUI from the ammo's damage
        /// composition list: index 0 feeds the kinetic pair, index 1 the heat pair, and the
        /// electrical pair gets the remainder.
        /// </summary>
        [AutoBind("./DetailInfoGroup/AmmoGroup/DamageCompose/LightingDamage/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ElectricalDamageResistNumber;
        [AutoBind("./DetailInfoGroup/AmmoGroup/DamageCompose/LightingDamage/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image ElectricalDamageResistImage;

        [AutoBind("./DetailInfoGroup/AmmoGroup/DamageCompose/EnergyDamage/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text KineticDamageResistNumber;
        [AutoBind("./DetailInfoGroup/AmmoGroup/DamageCompose/EnergyDamage/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image KineticDamageResistImage;

        [AutoBind("./DetailInfoGroup/AmmoGroup/DamageCompose/FireDamage/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text HeatDamageResistNumber;
        [AutoBind("./DetailInfoGroup/AmmoGroup/DamageCompose/FireDamage/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image HeatDamageResistImage;

        [AutoBind("./DetailInfoGroup/AmmoGroup/DamageModify/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AmmoDamageModifyText;
        [AutoBind("./DetailInfoGroup/AmmoGroup/DamageBasic/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AmmoDamageBaseText;
        [AutoBind("./DetailInfoGroup/AmmoGroup/AttackCD/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AmmoAttackCDText;
        [AutoBind("./DetailInfoGroup/AmmoGroup/RangeModify/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AmmoRangeModifyText;
        [AutoBind("./DetailInfoGroup/AmmoGroup/RangeMax/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AmmoRangeMaxText;
        [AutoBind("./DetailInfoGroup/AmmoGroup/FlySpeed/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AmmoFlySpeedText;
        [AutoBind("./DetailInfoGroup/AmmoGroup/FightTime/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AmmoFightTimeText;

        //Mineral
        [AutoBind("./DetailInfoGroup/MineralItemGroup/Desc/Title/Scroll View/Viewport/Content/InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text Desc4MineralAndNormal;

        // chip
        [AutoBind("./DetailInfoGroup/ChipGroup/BasePropertyTitle/Content", AutoBindAttribute.InitState.NotInit, false)]
        public Transform ChipBasePropertyItemContentRoot;
        [AutoBind("./DetailInfoGroup/ChipGroup/ExtraPropertyTitle/Content", AutoBindAttribute.InitState.NotInit, false)]
        public Transform ChipExtraPropertyContentItemRoot;
        [AutoBind("./DetailInfoGroup/ChipGroup/ExtraPropertyTitle", AutoBindAttribute.InitState.NotInit, false)]
        public Transform ChipExtraPropertyRoot;

        // Equip
        [AutoBind("./DetailInfoGroup/EquipGroup/ActiveEffectDesc/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text EquipActiveEffectDesc;
        [AutoBind("./DetailInfoGroup/EquipGroup/Range", AutoBindAttribute.InitState.NotInit, false)]
        public Transform EquipRangeRoot;
        [AutoBind("./DetailInfoGroup/EquipGroup/Range/TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text EquipRangeTitleText;
        [AutoBind("./DetailInfoGroup/EquipGroup/Range/InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text EquipRangeValueText;
        [AutoBind("./DetailInfoGroup/EquipGroup/EnergyCost/InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text EquipEnergyCostValueText;
        [AutoBind("./DetailInfoGroup/EquipGroup/CD/InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text EquipCDValueText;
        [AutoBind("./DetailInfoGroup/EquipGroup/CPU", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject EquipCPUGameObject;
        [AutoBind("./DetailInfoGroup/EquipGroup/CPU/InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text EquipCPUText;
        [AutoBind("./DetailInfoGroup/EquipGroup/POW", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject EquipPOWGameObject;
        [AutoBind("./DetailInfoGroup/EquipGroup/POW/InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text EquipPOWText;
        [AutoBind("./DetailInfoGroup/EquipGroup/AssembleTitle", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject EquipCPUAndPOWTitle;

        // Componet
        [AutoBind("./DetailInfoGroup/ComponentGroup/PropertyList", AutoBindAttribute.InitState.NotInit, false)]
        public Transform ComponentGroupRoot;
        [AutoBind("./DetailInfoGroup/ComponentGroup/NegativePropertyList", AutoBindAttribute.InitState.NotInit, false)]
        public Transform NegativePropGroupRoot;
        [AutoBind("./DetailInfoGroup/ComponentGroup/NegativeTitle", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject NegativePropGroupTitle;
        [AutoBind("./DetailInfoGroup/ComponentGroup/CPU", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ComponentCPUGameObject;
        [AutoBind("./DetailInfoGroup/ComponentGroup/CPU/InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ComponentCPUText;
        [AutoBind("./DetailInfoGroup/ComponentGroup/POW", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ComponentPOWGameObject;
        [AutoBind("./DetailInfoGroup/ComponentGroup/POW/InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ComponentPOWText;
        [AutoBind("./DetailInfoGroup/ComponentGroup/AssembleTitle", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ComponentCPUAndPOWTitle;

        //NormalItem
        [AutoBind("./DetailInfoGroup/NormalItem/Desc/Scroll View/Viewport/Content/InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text Desc4NormalItem;

        // ProduceBlueprint
        [AutoBind("./DetailInfoGroup/BlueprintGroup/Time/DetailGroup/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeCostText;
        [AutoBind("./DetailInfoGroup/BlueprintGroup/Time/Number/DetailGroup/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ProduceCountText;
        [AutoBind("./DetailInfoGroup/BlueprintGroup/MaterialListGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject MaterialItemRoot;
        [AutoBind("./DetailInfoGroup/BlueprintGroup/MaterialListGroup/MaterialInfo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject MaterialItem;
        [AutoBind("./DetailInfoGroup/BlueprintGroup/DependeceTechList", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject DependeceTechItemRoot;

        // ProduceBlueprint 军团
        [AutoBind("./DetailInfoGroup/GuidBlueprintGroup/Time/DetailGroup/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text GuildBlueprintTimeCostText;
        [AutoBind("./DetailInfoGroup/GuidBlueprintGroup/Time/Number/DetailGroup/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text GuildBlueprintProduceCountText;
        [AutoBind("./DetailInfoGroup/GuidBlueprintGroup/UnlockConditionGroup/SovereignGalaxyCountCondition", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SovereignGalaxyCountConditionStateCtrl;
        [AutoBind("./DetailInfoGroup/GuidBlueprintGroup/UnlockConditionGroup/SovereignGalaxyCountCondition/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SovereignGalaxyCountText;
        [AutoBind("./DetailInfoGroup/GuidBlueprintGroup/UnlockConditionGroup/SovereignGalaxyCountCondition/TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SovereignGalaxyTitleText;

        // CrackBox
        [AutoBind("./DetailInfoGroup/CrackInfo/CrackTime/Time/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CrackTimeText;
        [AutoBind("./DetailInfoGroup/CrackInfo/Reward/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text RewardGetCount;
        [AutoBind("./DetailInfoGroup/CrackInfo/Scroll View/Viewport/Content/DescText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CrackBocDesc;

        // Message Ship
        [AutoBind("./DetailInfoGroup/MessageShipGroup/Speed/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SpeedText;
        [AutoBind("./DetailInfoGroup/MessageShipGroup/Store/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text StoreText;
        [AutoBind("./DetailInfoGroup/MessageShipGroup/TeleportRadius/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TeleportRadiusText;
        [AutoBind("./DetailInfoGroup/MessageShipGroup/Shield/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShieldValueText;
        [AutoBind("./DetailInfoGroup/MessageShipGroup/Amor/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ArmorValueText;

        /// <summary>
        /// Flagship shield resist values from the ship's damage resist config, written as
        /// percentages in ShowShipItemInfo.
        /// </summary>
        [AutoBind("./DetailInfoGroup/MessageShipGroup/DamageCompose/LightingDamage/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShieldElectricValueText;
        [AutoBind("./DetailInfoGroup/MessageShipGroup/DamageCompose/EnergyDamage/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShieldKineticValueText;
        [AutoBind("./DetailInfoGroup/MessageShipGroup/DamageCompose/FireDamage/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShieldHeatValueText;

        [AutoBind("./DetailInfoGroup/MessageShipGroup/VolumnRatio/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text VolumnValueText;
        [AutoBind("./DetailInfoGroup/MessageShipGroup/JumpStable/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text JumpSteadyValueText;

        [AutoBind("./DetailInfoGroup/MessageShipGroup/DamageCompose/EnergyDamage/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image ShieldKineticProgBar;
        [AutoBind("./DetailInfoGroup/MessageShipGroup/DamageCompose/FireDamage/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image ShieldHeatProgBar;
        [AutoBind("./DetailInfoGroup/MessageShipGroup/DamageCompose/LightingDamage/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image ShieldElectricProgBar;

        #endregion

        /// <summary>
        /// Runs once after binding and builds the child widgets: the item icon, the count picker
        /// listeners, the pooled property rows and the first tech-dependence row. Everything later
        /// in this class assumes these exist.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // Loaded from the asset container by name, so the prefab must be registered there
            // under this key.
            GameObject itemPrefab = GetAssetInContainer<GameObject>("CommonItemUIPrefab");

            GameObject itemGameObj = GameObject.Instantiate(itemPrefab);
            // Controllers are created before the object is parented and activated, so GetComponent
            // below finds the icon controller ready to Init.
            PrefabControllerCreater.CreateAllControllers(itemGameObj);
            itemGameObj.transform.SetParent(CommonItemDummy.transform, false);
            itemGameObj.SetActive(true);
            CommonItemCtrl = itemGameObj.GetComponent<CommonItemIconUIController>();
            CommonItemCtrl.Init(false);

            // onEndEdit fires the submit handler, which raises the public event; onValueChanged
            // fires on every keystroke and clamps the text.
            ItemCountInputField.onEndEdit.AddListener(OnItemCountInputFieldSubmit);
            ItemCountInputField.onValueChanged.AddListener(OnItemCountInputFieldChange);
            m_longPressDescList = GetComponent<LongPressDesc>();
            // The add and remove buttons repeat at the trigger time configured on the
            // LongPressDesc component.
            AddButton.m_longPressingTriggerTimeGap = m_longPressDescList.m_longPressTriggerTime;
            RemoveButton.m_longPressingTriggerTimeGap = m_longPressDescList.m_longPressTriggerTime;

            // Moving the slider updates CurrentSelectedItemCount and both count texts.
            CountSlider.onValueChanged.AddListener(OnItemInfoSliderValueChanged);

            // MaterialItem is only a clone source for UpdateMaterialListInfo, so the template
            // itself stays hidden and each clone is activated when used.
            MaterialItem.SetActive(false);

            GameObject uiTemplateGo = GetAssetInContainer<GameObject>("PropertyItemUIPrefab");
            //MoveUpDownItem 动态列表
            GameObject goProperty = GameObject.Instantiate(uiTemplateGo);
            // The template is hidden and parked under the pool before CreatePropertyItemPool hands
            // it over as the pool's prefab.
            PrefabControllerCreater.CreateAllControllers(goProperty);
            goProperty.SetActive(false);
            goProperty.transform.SetParent(DynamicPropertyPool.transform, false);
            CreatePropertyItemPool(goProperty);

            GameObject techItemTempletePrefab = GetAssetInContainer<GameObject>("TechItemUIPrefab");
            // Unlike the property template, this row is used directly as the first dependency row
            // and is also the clone source for further rows.
            m_techItem = GameObject.Instantiate(techItemTempletePrefab);
            PrefabControllerCreater.CreateAllControllers(m_techItem);
            CommonDependenceAndRelativeTechItemUICtrl techItemCtrl = m_techItem.GetComponent<CommonDependenceAndRelativeTechItemUICtrl>();
            techItemCtrl.Init();
            // The subscription is made per row; clones made later in UpdateTechDepenceInfo are
            // subscribed there one by one.
            techItemCtrl.EventOnGotoButtonClick += OnGotoTechButtonClick;
            m_blueprintTechList.Add(techItemCtrl);
            m_techItem.transform.SetParent(DependeceTechItemRoot.transform, false);
        }

        /// <summary>
        /// Moves the whole pop-up to a world-space position, for example next to a selected slot.
        /// </summary>
        public void SetPosition(Vector3 worldPos)
        {
            this.gameObject.transform.position = worldPos;
        }

        /// <summary>
        /// Applies the button set and then the button-row layout; pos defaults to Up.
        /// </summary>
        public void SetItemInfoUIMode(ItemInfoUIMode mode, ItemInfoButtonPosition pos = ItemInfoButtonPosition.Up)
        {
            SetBtnMode4UIMode(mode);
            SetBtnPos(pos);
        }

        /// <summary>
        /// Maps a mode to the Show…UI method that stores it in m_currMode and sets btnUIStateCtrl.
        /// Any value not listed falls to default and changes nothing.
        /// </summary>
        public void SetBtnMode4UIMode(ItemInfoUIMode mode)
        {
            switch (mode)
            {
                case ItemInfoUIMode.OnlyMoveToShip:
                    this.ShowOnlyMoveToShipUI();
                    break;
                case ItemInfoUIMode.MoveToShipAndDetail:
                    this.ShowMoveToShipAndDetailUI();
                    break;
                case ItemInfoUIMode.OnlyMoveToStore:
                    this.ShowOnlyMoveToStoreUI();
                    break;
                case ItemInfoUIMode.MoveToStoreAndDetail:
                    this.ShowMoveToStoreAndDetailUI();
                    break;
                case ItemInfoUIMode.OnlyDestroy:
                    this.ShowOnlyDestroyUI();
                    break;
                case ItemInfoUIMode.OnlyDetail:
                    this.ShowOnlyDetailUI();
                    break;
                case ItemInfoUIMode.DestroyAndDetail:
                    this.ShowDestroyAndDetailUI();
                    break;
                case ItemInfoUIMode.NoButton:
                    this.ShowNoButtonUI();
                    break;
                case ItemInfoUIMode.MoveToHangarAndDetail:
                    this.ShowDetailAndMoveToHangarUI();
                    break;
                case ItemInfoUIMode.PreviewAndProduce:
                    this.ShowItemPreviewAndProduceUI();
                    break;
                case ItemInfoUIMode.PreviewAndTech:
                    this.ShowItemPreviewAndTechUI();
                    break;
                case ItemInfoUIMode.PreviewAndChoose:
                    this.ShowItemPreviewAndChooseUI();
                    break;
                case ItemInfoUIMode.AddToCrackList:
                    this.ShowAddToCrackListUI();
                    break;
                case ItemInfoUIMode.GoToCrack:
                    this.ShowGoToCrackUI();
                    break;
                case ItemInfoUIMode.Use:
                    this.ShowUseMode();
                    break;
                case ItemInfoUIMode.DetailAndChange:
                    this.ShowItemDetailAndChangeUI();
                    break;
                case ItemInfoUIMode.TechLink:
                // Both guild item-list modes share a handler that picks the key from the mode
                // passed in.
                case ItemInfoUIMode.TechLinkDetailAndShare:
                    this.ShowTechLinkUI(mode);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Switches only the layout controller; the buttons shown stay as the last mode set them.
        /// </summary>
        public void SetBtnPos(ItemInfoButtonPosition posType)
        {
            switch (posType)
            {
                case ItemInfoButtonPosition.Up:
                    btnPosUIStateCtrl.SetToUIStateExtra(BtnPos_Up, false, true, null);
                    break;
                case ItemInfoButtonPosition.Down:
                    btnPosUIStateCtrl.SetToUIStateExtra(BtnPos_Down, false, true, null);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// true selects the "Other" background state and false selects "ForDepot".
        /// </summary>
        public void ShowBlackBackGround(bool isshow)
        {
            if (isshow)
            {
                BGImageUIStateCtrl.SetToUIStateExtra("Other", false, false, null);
            }
            else
            {
                BGImageUIStateCtrl.SetToUIStateExtra("ForDepot", false, false, null);
            }
        }

        /// <summary>
        /// Main entry point. A null item hides the pop-up and returns. Otherwise it activates the
        /// object, stores the item, resets the count picker to the range 1 to the item's count,
        /// optionally plays the open state, fills the shared header, picks a detail panel by store
        /// type, then updates button gray states and share visibility. Store types not listed in
        /// the switch get the header but no new detail panel.
        /// </summary>
        public void UpdateItemInfo(ILBStoreItemClient item,
                                    Dictionary<string, UnityEngine.Object> resDict,
                                    bool isAutoShow = true,
                                    bool canShare = true,
                                    bool showGoRelativeTechButton = true)
        {
            // A null item deactivates the object and changes no other state; CurrentSelectItem
            // keeps the previous item.
            if (item == null)
            {
                gameObject.SetActive(false);
                return;
            }

            gameObject.SetActive(true);
            CurrentSelectItem = item;
            // Max is the stack size and both min and initial value are 1; for an item with count 3
            // the slider spans 1–3 and starts at 1.
            InitCountSliderMinMaxValue(CurrentSelectItem.GetItemCount(), 1, 1);

            // When isAutoShow is false the caller handles the show animation, for example through
            // CreateSimpleInfoWindowProcess.
            if (isAutoShow)
            {
                PanelStateCtrl.SetToUIStateExtra(Panel_Open, false, false, null);
            }
            // Runs before the type switch so the icon, name and rank badges are current whichever
            // detail panel follows.
            SetCommonItemInfo(resDict);

            switch (CurrentSelectItem.GetItemType())
            {
                case StoreItemType.StoreItemType_Ship:
                    this.ShowShipItemInfo();
                    break;
                case StoreItemType.StoreItemType_Weapon:
                    this.ShowWeaponItemInfo();
                    break;
                case StoreItemType.StoreItemType_NormalAmmo:
                    this.ShowAmmoItemInfo();
                    break;
                case StoreItemType.StoreItemType_DroneAmmo:
                    this.ShowDroneItemInfo();
                    break;
                case StoreItemType.StoreItemType_MissileAmmo:
                    this.ShowMissileItemInfo();
                    break;
                case StoreItemType.StoreItemType_Normal:
                    this.ShowNormalItemInfo();
                    break;
                case StoreItemType.StoreItemType_Mineral:
                case StoreItemType.StoreItemType_FeatsBook:
                case StoreItemType.StoreItemType_QuestItem:
                    this.ShowMineralAndOtherItemInfo();
                    break;
                case StoreItemType.StoreItemType_Chip:
                    this.ShowChipItemInfo();
                    break;
                case StoreItemType.StoreItemType_Equip:
                    {
                        ConfigDataShipEquipInfo storeItemEquipConf = CurrentSelectItem.GetConfigInfo<ConfigDataShipEquipInfo>();
                        // Middle-slot equipment uses the equip panel and low-slot equipment uses
                        // the component panel. For any other slot type neither branch runs and no
                        // panel state is chosen here.
                        if (storeItemEquipConf.SlotType == ShipEquipSlotType.ShipEquipSlotType_Middle)
                        {
                            this.ShowEquipItemInfo();
                        }
                        else if (storeItemEquipConf.SlotType == ShipEquipSlotType.ShipEquipSlotType_Low)
                        {
                            this.ShowComponetItemInfo();
                        }
                    }
                    break;
                case StoreItemType.StoreItemType_ProduceBlueprint:
                    // showGoRelativeTechButton is passed on to the dependency rows, which decide
                    // whether their go button appears.
                    this.ShowProduceBlueprintItemInfo(showGoRelativeTechButton, resDict);
                    break;
                case StoreItemType.StoreItemType_GuildProduceTemplete:
                    this.ShowGuildProduceTempleteInfo(resDict);
                    break;
                case StoreItemType.StoreItemType_CrackBox:
                    this.ShowCrackItemInfo();
                    break;
                default:
                    break;
            }

            // Runs after the detail panel is chosen and reads which buttons are active at this
            // moment.
            this.SetButtonState(CurrentSelectItem);

            // The share button is on for every item unless canShare is false; UpateShipInfo always
            // hides it.
            UnityUtil.SetGameObjectActive(ShareButton.gameObject, canShare);
        }

        /// <summary>
        /// Returns the change speed of the last LongPressDesc entry whose start time is at or below
        /// the press time. The scan stops at the first later entry, so the list is expected in
        /// rising start-time order. Example: entries starting at 0, 1 and 3 s with speeds 1, 5 and
        /// 10, and a press of 2 s: t counts 0 and 1, stops at 3, giving t = 2 and speed 5. An empty
        /// or null list logs an error and returns 0.
        /// </summary>
        public int GetLongPressValueChangSpeed(float longPressTime)
        {
            if (m_longPressDescList.m_descList == null || m_longPressDescList.m_descList.Count == 0)
            {
                Debug.LogError("ItemSimpleInfoUIController::LongPressDescList.m_descList is NULL or 0 !");
                return 0;
            }

            // t ends as the number of leading entries that have started by longPressTime.
            int t = 0;
            foreach (LongPressDesc.LongPressSingleDesc curDesc in m_longPressDescList.m_descList)
            {
                if (curDesc.m_startTime > longPressTime)
                {
                    break;
                }
                t++;
            }

            // If even the first entry starts after the press time, its speed is used anyway, so a
            // short press still gets the first speed.
            if (t == 0)
            {
                return m_longPressDescList.m_descList[0].m_longPressChangeSpeed;
            }

            return m_longPressDescList.m_descList[t - 1].m_longPressChangeSpeed;
        }

        /// <summary>
        /// Shows a hired captain's ship, which is not a store item. It hides sharing and all
        /// buttons, selects the ship panel, wraps the ship config in a FakeLBStoreItem so the
        /// shared header code can read it, and fills the use text and radar chart from the captain
        /// data. The count picker is not reset here.
        /// </summary>
        public void UpateShipInfo(ProjectX.Common.LBStaticHiredCaptain.ShipInfo captainShip,
                                Dictionary<string, UnityEngine.Object> resDict,
                                bool showOpenAnim)
        {
            UnityUtil.SetGameObjectActive(ShareButton.gameObject, false);
            SetBtnMode4UIMode(ItemInfoUIMode.NoButton);
            ItemInfoPanelUIStateCtrl.SetToUIStateExtra(Panel_Ship, false, false, null);
            // CurrentSelectItem must be replaced before SetCommonItemInfo, which reads the icon,
            // name and rank from it.
            CurrentSelectItem = new FakeLBStoreItem(captainShip.m_ship.GetShipConfInfo(),
                                                    StoreItemType.StoreItemType_Ship,
                                                    false, false, 1);

            SetCommonItemInfo(resDict);

            // With an empty key the use-type text keeps whatever an earlier item left in it.
            if (!string.IsNullOrEmpty(captainShip.m_npcCaptainShipConf.ShipUseDescStrKey))
            {
                ShipUseType4Ship.text = StringTableProvider.GetStringInDefaultStringTable(captainShip.m_npcCaptainShipConf.ShipUseDescStrKey);
            }
            // The chart overload here takes the ship object cast to
            // LBStaticHiredCaptainShipClient, unlike the config overload used in ShowShipItemInfo.
            m_shiRadarChartCtrl.UpdateShipRadarChartInfo(captainShip.m_ship as LBStaticHiredCaptainShipClient);

            // The open state is played with the third flag set to true, unlike UpdateItemInfo,
            // which passes false.
            if (showOpenAnim)
            {
                PanelStateCtrl.SetToUIStateExtra(Panel_Open, false, true, null);
            }
        }

        /// <summary>
        /// Fills the header parts shared by all item types: the icon through
        /// CommonItemIconUICtrlHelper with bind and freeze flags, the localized name, and the rank
        /// and sub-rank badges with sprites taken from resDict.
        /// </summary>
        private void SetCommonItemInfo(Dictionary<string, UnityEngine.Object> resDict)
        {
            // The config is fetched untyped because the icon helper and rank helpers take the raw
            // config object for any item type.
            object itemInfo = CurrentSelectItem.GetConfigInfo<object>();

            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(CurrentSelectItem.GetItemType(),
                itemInfo, CurrentSelectItem.IsBind(), CurrentSelectItem.IsFreezing(), CommonItemCtrl, resDict, -1, false);

            // Name
            string nameKeyString = ClientStoreItemBaseHelper.GetItemNameStringKey(CurrentSelectItem);
            // The name is written only when a key exists; otherwise the previous text stays.
            if (!string.IsNullOrEmpty(nameKeyString))
            {
                ItemNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(nameKeyString);
            }

            // Rank 等阶
            var rankLevel = ClientStoreItemBaseHelper.GetItemRankLevel(itemInfo);
            // An invalid rank hides the badge's parent object, so the frame disappears along with
            // the image.
            if(rankLevel == RankType.RankType_Invalid)
            {
                RankImage.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                RankImage.transform.parent.gameObject.SetActive(true);
                var rankResPath = ClientStoreItemBaseHelper.GetItemRankLevelResFullPathWithoutShadow(rankLevel);
                RankImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, rankResPath, true);
            }

            var subRankLevel = ClientStoreItemBaseHelper.GetItemSubRankLevel(itemInfo);
            if (subRankLevel == SubRankType.SubRankType_Invalid)
            {
                SubRankImage.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                SubRankImage.transform.parent.gameObject.SetActive(true);
                var subRankResPath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPathWithOutShadow(subRankLevel);
                SubRankImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, subRankResPath, true);
                // The sub-rank badge background state is named after the enum value's ToString, so
                // the state controller needs one state per SubRankType name.
                SubRankCtrl.SetToUIStateExtra(subRankLevel.ToString(), false, true, null);
            }
        }

        /// <summary>
        /// Decides Normal or Gray for the choose and produce buttons. A guild produce template
        /// whose unlock condition fails grays choose; a produce blueprint whose tech dependencies
        /// are not met grays both choose and produce. All other items leave both Normal.
        /// </summary>
        private void SetButtonState(ILBStoreItemClient item)
        {
            if (item == null)
            {
                return;
            }
            string chooseBtnState = BtnNormalState;
            string produceBtnState = BtnNormalState;
            // For guild templates the boolean unlock check is used and its out error code is
            // ignored; a null config skips the check and leaves choose Normal.
            if (item.GetItemType() == StoreItemType.StoreItemType_GuildProduceTemplete)
            {
                int dummyUintErrorCode = 0;
                //add UnlockCondition check
                ConfigDataGuildProduceTempleteInfo unLockConditonInfo = item.GetConfigInfo<ConfigDataGuildProduceTempleteInfo>();
                if (unLockConditonInfo != null &&
                    !m_playerCtx.GetLBGuild().CheckProduceTempleteUnlockCondition(unLockConditonInfo, out dummyUintErrorCode))
                {
                    chooseBtnState = BtnGrayState;
                }
            }

            // The same dependence check that ShowProduceBlueprintItemInfo uses to choose between
            // the material view and the dependency view.
            if (item.GetItemType() == StoreItemType.StoreItemType_ProduceBlueprint && !StoreItemUIHelper.CheckCurrItemTechDependence(item.GetItemType(), item.GetConfigInfo<object>()))
            {
                chooseBtnState = BtnGrayState;
                produceBtnState = BtnGrayState;
            }
            // Only buttons active at this moment get a state, so a button the current mode hides
            // keeps its previous Normal or Gray state.
            if (ChooseButton.gameObject.activeSelf)
            {
                ChooseButtonStateCtrl.SetToUIStateExtra(chooseBtnState, false, false, null);
            }
            if (ProduceButton.gameObject.activeSelf)
            {
                GoProduceButtonStateCtrl.SetToUIStateExtra(produceBtnState, false, false, null);
            }
        }

        #region Sub Item Action
        /// <summary>
        /// Configures the named pool with 10 objects of the given template, then builds it.
        /// </summary>
        private void CreatePropertyItemPool(GameObject templateItem)
        {
            PoolInfo poolInfo = DynamicPropertyPool.GetPoolInfoByName(DynamicPropertyPoolName);
            // Subscribed before CreatePools so that objects the pool reports as created during
            // that call also get their controllers through OnNewItemCreateInPool.
            DynamicPropertyPool.EventOnPoolObjectCreated += OnNewItemCreateInPool;
            poolInfo.poolSize = 10;
            poolInfo.prefab = templateItem;
            DynamicPropertyPool.CreatePools();
        }

        /// <summary>
        /// Takes one property row out of the named pool; PreparePropertyItemListForUpdate parents
        /// it under the target list.
        /// </summary>
        private GameObject AllocDynamicPropretyItem()
        {
            GameObject go = DynamicPropertyPool.GetObjectFromPool(DynamicPropertyPoolName);
            return go;
        }

        /// <summary>
        /// Hands a row back to DynamicPropertyPool with the second flag set to true.
        /// </summary>
        private void FreeDynamicPropertyItem(GameObject go)
        {
            DynamicPropertyPool.ReturnObjectToPool(go, true);
        }

        /// <summary>
        /// Creates the controllers on each newly created pool object, so PropertyItemUIController
        /// can be fetched from it.
        /// </summary>
        private void OnNewItemCreateInPool(string poolName, GameObject go)
        {
            PrefabControllerCreater.CreateAllControllers(go);
        }

        /// <summary>
        /// Brings root's child count to propertyNumber so callers can address rows by child index 0
        /// to n-1. Example: with 3 children, asking for 5 allocates 2 more and asking for 1 frees
        /// 2. Equal counts change nothing.
        /// </summary>
        private void PreparePropertyItemListForUpdate(Transform root, int propertyNumber)
        {
            int itemNumber = root.childCount;
            if (propertyNumber > itemNumber)
            {
                int detNumber = propertyNumber - itemNumber;
                for (int i = 0; i < detNumber; i++)
                {
                    GameObject newItem = AllocDynamicPropretyItem();
                    newItem.transform.SetParent(root, false);
                }
            }
            else if (propertyNumber < itemNumber)
            {
                int detNumber = itemNumber - propertyNumber;
                for (int i = 0; i < detNumber; i++)
                {
                    // Surplus rows are removed from the front, returning child 0 to the pool on
                    // each pass.
                    FreeDynamicPropertyItem(root.GetChild(0).gameObject);
                }
            }
        }

        //=============================================ItemInfo==============================================

        #region ShipItemInfo

        private void ShowShipItemInfo()
        {
            // Flagships use the message-ship panel: storage, teleport radius, shield resists,
            // shield, armor, jump steadiness, size and cruise speed. Other ships use the ship
            // panel with a use description and a radar chart.
            ConfigDataSpaceShipInfo shipConfInfo = CurrentSelectItem.GetConfigInfo<ConfigDataSpaceShipInfo>();
            if (shipConfInfo.Type == ShipType.ShipType_Flagship)
            {
                // Storage and teleport radius come from a separate flagship record linked by
                // RelativeFlagShipDataId.
                var flagShipRelative = ConfigDataLoader.GetConfigDataFlagShipRelativeData(shipConfInfo.RelativeFlagShipDataId);

                // When that record is missing the error is logged and only those two texts are
                // skipped; the rest of the panel is still filled.
                if (flagShipRelative == null)
                {
                    Debug.LogError("当前旗舰没有关联旗舰飞船数据 shipId：" + shipConfInfo.ID);
                }
                else
                {
                    this.StoreText.text = StringFormatUtil.ConvertVolumeWithUnitToString(flagShipRelative.EnergyPackageStoreSize);
                    // The format keeps one to two decimals before the light-year unit: 3 shows as
                    // "3.0", 3.456 as "3.46".
                    this.TeleportRadiusText.text =
                        string.Format("{0:0.0#}{1}",
                        flagShipRelative.InterstellarTeleportRadius,
                        StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_LightYear));
                }
                // Shield resists come from the damage resist record referenced by the ship config.
                var shieldDamageResistId = shipConfInfo.ShieldDamageResistInfoId;
                var shieldResistInfo = ConfigDataLoader.GetConfigDataDamageResistInfo(shieldDamageResistId);
                this.ShieldElectricValueText.text = StringFormatUtil.ConvertFloatToPercentageString(shieldResistInfo.Resist2Electric);
                this.ShieldHeatValueText.text = StringFormatUtil.ConvertFloatToPercentageString(shieldResistInfo.Resist2Heat);
                this.ShieldKineticValueText.text = StringFormatUtil.ConvertFloatToPercentageString(shieldResistInfo.Resist2Kinetic);

                // Resists are fractions from 0 to 1 and serve as fill amounts as they are.
                this.ShieldElectricProgBar.fillAmount = shieldResistInfo.Resist2Electric;
                this.ShieldHeatProgBar.fillAmount = shieldResistInfo.Resist2Heat;
                this.ShieldKineticProgBar.fillAmount = shieldResistInfo.Resist2Kinetic;

                // These values are shown raw with ToString and no unit formatting.
                this.ShieldValueText.text = shipConfInfo.ShieldMax.ToString();
                this.ArmorValueText.text = shipConfInfo.ArmorMax.ToString();
                this.JumpSteadyValueText.text = shipConfInfo.JumpSteady.ToString();
                this.VolumnValueText.text = shipConfInfo.FightSizeParam.ToString();
                this.SpeedText.text = StringFormatUtil.ConvertSpeedFloatWithUnitToString(shipConfInfo.CruiseSpeedMax);

                ItemInfoPanelUIStateCtrl.SetToUIStateExtra(Panel_FlagShip, false, false, null);
            }
            else
            {
                // With an empty key the use text keeps whatever an earlier ship left in it.
                if (!string.IsNullOrEmpty(shipConfInfo.ShipUseDescStrKey))
                {
                    ShipUseType4Ship.text = GameManager.Instance.StringTableManager.
                    GetStringInDefaultStringTable(shipConfInfo.ShipUseDescStrKey);
                }
                m_shiRadarChartCtrl.UpdateShipRadarChartInfo(shipConfInfo);

                ItemInfoPanelUIStateCtrl.SetToUIStateExtra(Panel_Ship, false, false, null);
            }
        }
        #endregion

        #region WeaponItemInfo
        /// <summary>
        /// Fills the weapon panel: wave-group damage as a rounded integer, range, energy cost,
        /// cooldown, and the CPU and power rows.
        /// </summary>
        private void ShowWeaponItemInfo()
        {
            ConfigDataWeaponInfo storeItemWeaponConf = CurrentSelectItem.GetConfigInfo<ConfigDataWeaponInfo>();

            // Damage comes from ClientStoreItemWeaponHelper working on the item rather than from a
            // single config field.
            this.WeaponDamageText.text = StringFormatUtil.ConvertFloatToRoundedIntString(ClientStoreItemWeaponHelper.GetWaveGroupDamage(CurrentSelectItem), 0, DigitFormatUtil.DigitFormatType.None);

            // Missile and drone launchers show a text saying range depends on the ammo instead of
            // a distance.
            if (storeItemWeaponConf.Category == WeaponCategory.WeaponCategory_Missile || storeItemWeaponConf.Category == WeaponCategory.WeaponCategory_Drone)
            {
                this.WeaponRangeText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_WeaponAttackRangeDependsOnAmmo);
            }
            else
            {
                this.WeaponRangeText.text = StringFormatUtil.ConvertDistanceFloatWithUnitToString(storeItemWeaponConf.FireRangeMax);
            }

            this.WeaponEnergyCostText.text = StringFormatUtil.ConvertFloatToRoundedIntString(storeItemWeaponConf.LaunchCostEnergy, 0, DigitFormatUtil.DigitFormatType.None);
            this.WeaponLaunchCDText.text = StringFormatUtil.ConvertTimeFloatWithSecondUnitToString(storeItemWeaponConf.CD4NextWaveGroup / 1000.0f);

            this.ItemInfoPanelUIStateCtrl.SetToUIStateExtra(Panel_Weapon, false, false, null);
            SetCpuAndPowerInfo(storeItemWeaponConf, StoreItemType.StoreItemType_Weapon);
        }

        /// <summary>
        /// Shows or hides the CPU and power rows of the weapon, equip or component panel.
        /// isComponet picks the component panel's objects for Equip items. A zero cost hides its
        /// row, and the title shows if either cost is non-zero. Any other type returns with nothing
        /// changed.
        /// </summary>
        private void SetCpuAndPowerInfo(object config, StoreItemType type, bool isComponet = false)
        {
            uint cpu;
            uint power;
            GameObject cpuGameObject;
            GameObject powGameObject;
            GameObject titleGameObject;
            Text cpuValueText;
            Text powValueText;
            switch (type)
            {
                case StoreItemType.StoreItemType_Weapon:
                    // The cast is chosen by the type argument, so callers must pass the config
                    // class that matches it.
                    ConfigDataWeaponInfo weaponConfig = config as ConfigDataWeaponInfo;
                    cpu = weaponConfig.CPUCost;
                    power = weaponConfig.PowerCost;
                    cpuGameObject = WeaponCPUGameObject;
                    powGameObject = WeaponPOWGameObject;
                    titleGameObject = WeaponCPUAndPOWTitle;
                    cpuValueText = WeaponCPUText;
                    powValueText = WeaponPOWText;
                    break;
                case StoreItemType.StoreItemType_Equip:
                    ConfigDataShipEquipInfo equipConfig = config as ConfigDataShipEquipInfo;
                    cpu = equipConfig.CPUCost;
                    power = equipConfig.PowerCost;
                    cpuGameObject = isComponet ? ComponentCPUGameObject : EquipCPUGameObject;
                    powGameObject = isComponet ? ComponentPOWGameObject : EquipPOWGameObject;
                    titleGameObject = isComponet ? ComponentCPUAndPOWTitle : EquipCPUAndPOWTitle;
                    cpuValueText = isComponet ? ComponentCPUText : EquipCPUText;
                    powValueText = isComponet ? ComponentPOWText : EquipPOWText;
                    break;
                default:
                    return;
            }

            // Example: CPU 0 and power 15 hide the CPU row and show the power row and the title; a
            // hidden row's text is not rewritten.
            bool showCPU = cpu != 0;
            bool showPow = power != 0;

            UnityUtil.SetGameObjectActive(cpuGameObject, showCPU);
            UnityUtil.SetGameObjectActive(powGameObject, showPow);
            UnityUtil.SetGameObjectActive(titleGameObject, showCPU || showPow);
            if (showCPU)
            {
                cpuValueText.text = cpu.ToString();
            }
            if (showPow)
            {
                powValueText.text = power.ToString();
            }
        }
        #endregion

        #region AmmoItemInfo
        /// <summary>
        /// Normal ammo shows the Ammo sub-state with damage and range modifiers as percentages;
        /// missile and drone variants reuse the same panel with their own sub-states.
        /// </summary>
        private void ShowAmmoItemInfo()
        {
            this.ItemInfoPanelUIStateCtrl.SetToUIStateExtra(Panel_Ammo, false, false, null);
            AmmoGroupStateCtrl.SetToUIStateExtra(Panel_Ammo, false, true, null);
            ConfigDataAmmoInfo storeItemAmmoConf = CurrentSelectItem.GetConfigInfo<ConfigDataAmmoInfo>();
            UpdateDamageComposeUI(storeItemAmmoConf.DamageComposeList);
            this.AmmoDamageModifyText.text = StringFormatUtil.ConvertFloatToPercentageString(storeItemAmmoConf.DamageMulti);
            this.AmmoRangeModifyText.text = StringFormatUtil.ConvertFloatToPercentageString(storeItemAmmoConf.FireRangeMaxMulti);
        }

        /// <summary>
        /// Missiles use the "Missile" sub-state of AmmoGroupStateCtrl, named by literal, with base
        /// damage, max range and speed.
        /// </summary>
        private void ShowMissileItemInfo()
        {
            this.ItemInfoPanelUIStateCtrl.SetToUIStateExtra(Panel_Ammo, false, false, null);
            AmmoGroupStateCtrl.SetToUIStateExtra("Missile", false, true, null);
            ConfigDataMissileInfo storeItemMissileConf = CurrentSelectItem.GetConfigInfo<ConfigDataMissileInfo>();
            UpdateDamageComposeUI(storeItemMissileConf.DamageComposeList);
            this.AmmoDamageBaseText.text = StringFormatUtil.ConvertFloatToRoundedIntString(storeItemMissileConf.DamageBasic, 0, DigitFormatUtil.DigitFormatType.None);
            this.AmmoRangeMaxText.text = StringFormatUtil.ConvertDistanceFloatWithUnitToString(storeItemMissileConf.RangeMax);
            this.AmmoFlySpeedText.text = StringFormatUtil.ConvertSpeedFloatWithUnitToString(storeItemMissileConf.Speed);
        }

        /// <summary>
        /// Drones use the "Drone" sub-state, named by literal, adding attack cooldown and fight
        /// time to the missile set.
        /// </summary>
        private void ShowDroneItemInfo()
        {
            this.ItemInfoPanelUIStateCtrl.SetToUIStateExtra(Panel_Ammo, false, false, null);
            AmmoGroupStateCtrl.SetToUIStateExtra("Drone", false, true, null);
            ConfigDataDroneInfo storeItemDroneConf = CurrentSelectItem.GetConfigInfo<ConfigDataDroneInfo>();
            UpdateDamageComposeUI(storeItemDroneConf.DamageComposeList);
            this.AmmoDamageBaseText.text = StringFormatUtil.ConvertFloatToRoundedIntString(storeItemDroneConf.DamageBasic, 0, DigitFormatUtil.DigitFormatType.None);
            this.AmmoAttackCDText.text = StringFormatUtil.ConvertTimeFloatWithSecondUnitToString(storeItemDroneConf.AttackCD);
            this.AmmoRangeMaxText.text = StringFormatUtil.ConvertDistanceFloatWithUnitToString(storeItemDroneConf.AttackRange);
            this.AmmoFlySpeedText.text = StringFormatUtil.ConvertSpeedFloatWithUnitToString(storeItemDroneConf.DroneSpeed);
            this.AmmoFightTimeText.text = StringFormatUtil.ConvertTimeFloatWithSecondUnitToString(storeItemDroneConf.FightTime);
        }

        /// <summary>
        /// Splits damage into three shares: index 0 is kinetic, index 1 (if present) is heat, and
        /// electrical is what remains of 1. The shares are scaled to integer ten-thousandths first,
        /// so the remainder truncates at four decimals. Example: [0.5, 0.3] gives 5000 and 3000, so
        /// electrical is (10000 − 8000) / 10000 = 0.2.
        /// </summary>
        private void UpdateDamageComposeUI(List<float> damageComposeList)
        {
            // An empty list writes nothing, leaving the texts and bars as the previous item set
            // them.
            if (damageComposeList.Count > 0)
            {
                float kineticResist = damageComposeList[0];
                float heatResist = 0;
                if (damageComposeList.Count > 1)
                {
                    heatResist = damageComposeList[1];
                }
                // The cast truncates toward zero: 0.33336 becomes 3333.
                int kineticResistInt = (int)(kineticResist * 10000);
                int heatResistInt = (int)(heatResist * 10000);
                float electricalResist = (10000 - kineticResistInt - heatResistInt) / 10000.0f;
                this.ElectricalDamageResistNumber.text = StringFormatUtil.ConvertFloatToPercentageString(electricalResist);
                ElectricalDamageResistImage.fillAmount = electricalResist;
                this.HeatDamageResistNumber.text = StringFormatUtil.ConvertFloatToPercentageString(heatResist);
                HeatDamageResistImage.fillAmount = heatResist;
                this.KineticDamageResistNumber.text = StringFormatUtil.ConvertFloatToPercentageString(kineticResist);
                KineticDamageResistImage.fillAmount = kineticResist;
            }
        }
        #endregion

        #region NormalItemInfo
        /// <summary>
        /// Normal items show their localized description; an empty key keeps the previous text.
        /// </summary>
        private void ShowNormalItemInfo()
        {
            string descStrKey = ClientStoreItemBaseHelper.GetItemDescriptionStringkey(CurrentSelectItem);
            if (!string.IsNullOrEmpty(descStrKey))
            {
                this.Desc4NormalItem.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(descStrKey);
            }
            this.ItemInfoPanelUIStateCtrl.SetToUIStateExtra(Panel_NormalItem, false, false, null);
        }
        #endregion

        #region MineralInfo
        /// <summary>
        /// Minerals, feats books and quest items share this panel and its separate description
        /// text.
        /// </summary>
        private void ShowMineralAndOtherItemInfo()                         //显示矿物信息及其他道具
        {
            string descStrKey = ClientStoreItemBaseHelper.GetItemDescriptionStringkey(CurrentSelectItem);
            if (!string.IsNullOrEmpty(descStrKey))
            {
                this.Desc4MineralAndNormal.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(descStrKey);
            }
            this.ItemInfoPanelUIStateCtrl.SetToUIStateExtra(Panel_Mineral, false, false, null);
        }
        #endregion

        #region ChipInfo
        /// <summary>
        /// Chips list the base properties of the buff the chip references, one pooled row per
        /// property. If the buff record is missing, the row list is not touched and keeps its
        /// earlier rows.
        /// </summary>
        private void ShowChipItemInfo()
        {
            ConfigDataCharChipInfo storeItemChipConf = CurrentSelectItem.GetConfigInfo<ConfigDataCharChipInfo>();
            //Basic
            int basePropretyNumber = 0;
            var bufInfo = ConfigDataLoader.GetConfigDataBufInfo(storeItemChipConf.BufId);
            // The row count is adjusted first so GetChild(i) below exists for every property
            // index.
            if (bufInfo != null)
            {
                basePropretyNumber = bufInfo.PropertiesList.Count;
                PreparePropertyItemListForUpdate(ChipBasePropertyItemContentRoot, basePropretyNumber);
                for (int i = 0; i < basePropretyNumber; i++)
                {
                    string propertyName = CommonPropertyUtil.GetPropertyNameById(bufInfo.PropertiesList[i].Id);
                    string propertyValueStr = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(bufInfo.PropertiesList[i].Id, bufInfo.PropertiesList[i].Value);
                    PropertyItemUIController basePropertyCtrl = ChipBasePropertyItemContentRoot.GetChild(i).GetComponent<PropertyItemUIController>();
                    basePropertyCtrl.SetPropertyName(propertyName);
                    basePropertyCtrl.SetPropertyValue(propertyValueStr);
                }
            }

            // The extra-property section is always hidden for chips.
            ChipExtraPropertyRoot.gameObject.SetActive(false);


            this.ItemInfoPanelUIStateCtrl.SetToUIStateExtra(Panel_Chip, false, false, null);
        }
        #endregion

        #region EquipInfo
        /// <summary>
        /// Fills the middle-slot equipment panel: effect description, optional range row, energy
        /// cost, cooldown, and CPU and power rows.
        /// </summary>
        private void ShowEquipItemInfo()
        {
            ConfigDataShipEquipInfo storeItemEquipConf = CurrentSelectItem.GetConfigInfo<ConfigDataShipEquipInfo>();
            //Basic
            this.EquipActiveEffectDesc.text = CommonPropertyUtil.GetEquipDecsBasePropretyString(storeItemEquipConf);
            // Whether a range is shown, and under which title, is decided by
            // ClientStoreItemEquipHelper from the item.
            if (ClientStoreItemEquipHelper.IsShowEquipRange(CurrentSelectItem))
            {
                this.EquipRangeRoot.gameObject.SetActive(true);
                this.EquipRangeTitleText.text = ClientStoreItemEquipHelper.GetEquipRangeTitleStr(CurrentSelectItem);
                this.EquipRangeValueText.text = StringFormatUtil.ConvertDistanceFloatWithUnitToString(storeItemEquipConf.RangeMax);
            }
            else
            {
                this.EquipRangeRoot.gameObject.SetActive(false);
            }
            this.EquipEnergyCostValueText.text = StringFormatUtil.GetEquipLaunchEnergyCost(CurrentSelectItem);
            // LaunchCD is in milliseconds like the weapon cooldown and is divided by 1000 for
            // display.
            this.EquipCDValueText.text = StringFormatUtil.ConvertTimeFloatWithSecondUnitToString(storeItemEquipConf.LaunchCD / 1000.0f);

            this.ItemInfoPanelUIStateCtrl.SetToUIStateExtra(Panel_Equip, false, false, null);
            SetCpuAndPowerInfo(storeItemEquipConf, StoreItemType.StoreItemType_Equip);
        }
        #endregion

        #region ComponetInfo
        /// <summary>
        /// Low-slot equipment splits its properties into positive and negative lists, each filled
        /// into its own pooled row list. The negative title and list are hidden when there are no
        /// negative properties.
        /// </summary>
        private void ShowComponetItemInfo()
        {
            ConfigDataShipEquipInfo storeItemEquipConf = CurrentSelectItem.GetConfigInfo<ConfigDataShipEquipInfo>();
            List<CommonPropertyInfo> basePropertyList = new List<CommonPropertyInfo>();
            List<CommonPropertyInfo> negativePropertyList = new List<CommonPropertyInfo>();
            foreach (CommonPropertyInfo item in storeItemEquipConf.PropertiesList)
            {
                var propertyConfig = ConfigDataLoader.GetConfigDataPropertiesInfo(item.Id);
                // A property with no config record is treated as positive.
                if (propertyConfig != null && propertyConfig.IsNegative)
                {
                    negativePropertyList.Add(item);
                }
                else
                {
                    basePropertyList.Add(item);
                }
            }

            // Both lists are sized before filling so child index i exists for every entry.
            PreparePropertyItemListForUpdate(ComponentGroupRoot, basePropertyList.Count);
            PreparePropertyItemListForUpdate(NegativePropGroupRoot, negativePropertyList.Count);
            for (int i = 0; i < basePropertyList.Count; i++)
            {
                var itemconItem = ComponentGroupRoot.GetChild(i).GetComponent<PropertyItemUIController>();
                string propertyName = CommonPropertyUtil.GetPropertyNameById(basePropertyList[i].Id);
                string propertyValue = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(basePropertyList[i].Id, basePropertyList[i].Value);
                itemconItem.SetPropertyName(propertyName);
                itemconItem.SetPropertyValue(propertyValue);
            }

            for (int i = 0; i < negativePropertyList.Count; i++)
            {
                var itemconItem = NegativePropGroupRoot.GetChild(i).GetComponent<PropertyItemUIController>();
                string propertyName = CommonPropertyUtil.GetPropertyNameById(negativePropertyList[i].Id);
                string propertyValue = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(negativePropertyList[i].Id, negativePropertyList[i].Value);
                itemconItem.SetPropertyName(propertyName);
                itemconItem.SetPropertyValue(propertyValue);
            }

            UnityUtil.SetGameObjectActive(NegativePropGroupTitle, negativePropertyList.Count > 0);
            UnityUtil.SetGameObjectActive(NegativePropGroupRoot.gameObject, negativePropertyList.Count > 0);

            this.ItemInfoPanelUIStateCtrl.SetToUIStateExtra(Panel_Component, false, false, null);

            // true selects the component panel's CPU and power objects rather than the equip
            // panel's.
            SetCpuAndPowerInfo(storeItemEquipConf, StoreItemType.StoreItemType_Equip, true);
        }
        #endregion

        #region ProduceBlueprintInfo
        /// <summary>
        /// Produce blueprints show time and output count, then either their material costs when
        /// tech dependencies are met or the list of required techs when they are not.
        /// </summary>
        private void ShowProduceBlueprintItemInfo(bool showGoTechButton, Dictionary<string, UnityEngine.Object> resDict)
        {
            ConfigDataProduceBlueprintInfo storeItemProduceBlueprintConf = CurrentSelectItem.GetConfigInfo<ConfigDataProduceBlueprintInfo>();
            bool isTech = StoreItemUIHelper.CheckCurrItemTechDependence(CurrentSelectItem.GetItemType(), storeItemProduceBlueprintConf);

            this.TimeCostText.text = StringFormatUtil.GetStringFromTimeSecond(storeItemProduceBlueprintConf.TimeCost);
            this.ProduceCountText.text = StringFormatUtil.ConvertCountToUnitString(storeItemProduceBlueprintConf.ProductCount, DigitFormatUtil.DigitFormatType.Abbreviation);

            this.ItemInfoPanelUIStateCtrl.SetToUIStateExtra(Panel_Blueprint, false, false, null);
            // Met dependencies select the Normal sub-state with the material list; unmet ones
            // select the Tech sub-state with the dependency rows.
            this.BlueprintPanelUIStateCtrl.SetToUIStateExtra(isTech ? BlueprintPanelNormalState : BlueprintPanelTechlState, false, false, null);
            if (isTech)
            {
                UpdateMaterialListInfo(storeItemProduceBlueprintConf.CostList, false, resDict);
            }
            else
            {
                UpdateTechDepenceInfo(storeItemProduceBlueprintConf, showGoTechButton, resDict);
            }
        }
        #endregion

        #region GuildProduceTempInfo
        /// <summary>
        /// Guild produce templates fill both the normal blueprint texts and the guild blueprint
        /// texts, since the unlock check decides which of the two panels is shown.
        /// </summary>
        private void ShowGuildProduceTempleteInfo(Dictionary<string, UnityEngine.Object> resDict)
        {
            ConfigDataGuildProduceTempleteInfo storeItemTempConf = CurrentSelectItem.GetConfigInfo<ConfigDataGuildProduceTempleteInfo>();

            this.TimeCostText.text = StringFormatUtil.GetStringFromTimeSecond(storeItemTempConf.TimeCost);
            this.GuildBlueprintTimeCostText.text = StringFormatUtil.GetStringFromTimeSecond(storeItemTempConf.TimeCost);
            this.ProduceCountText.text = StringFormatUtil.ConvertCountToUnitString(storeItemTempConf.ProductCount, DigitFormatUtil.DigitFormatType.Abbreviation);
            this.GuildBlueprintProduceCountText.text = StringFormatUtil.ConvertCountToUnitString(storeItemTempConf.ProductCount, DigitFormatUtil.DigitFormatType.Abbreviation);

            // This overload returns every unmet condition as an error code; an empty list means
            // the template is unlocked.
            List<int> errorCodeList = m_playerCtx.GetLBGuild().CheckProduceTempleteUnlockCondition(storeItemTempConf);

            // Unlocked templates show the material list in the blueprint panel; locked ones show
            // the lock panel with the galaxy-count condition.
            if (errorCodeList.Count == 0)
            {
                UpdateMaterialListInfo(storeItemTempConf.CostList, true, resDict);
                this.ItemInfoPanelUIStateCtrl.SetToUIStateExtra(Panel_Blueprint, false, false, null);
                this.BlueprintPanelUIStateCtrl.SetToUIStateExtra(BlueprintPanelNormalState, false, false, null);
            }
            else
            {
                UpdateGuildDependeceInfo(storeItemTempConf, errorCodeList);
                this.ItemInfoPanelUIStateCtrl.SetToUIStateExtra(Panel_BlueprintLock, false, false, null);
            }
        }
        #endregion

        #region CrackBoxInfo
        /// <summary>
        /// Crack boxes show crack time, reward capacity and description; a missing config logs an
        /// error and leaves the panel unchanged.
        /// </summary>
        private void ShowCrackItemInfo()
        {
            var cfg = CurrentSelectItem.GetConfigInfo<ConfigDataCrackBoxInfo>();
            if (cfg == null)
            {
                Debug.LogError("显示破译箱子信息 config==null");
                return;
            }
            CrackTimeText.text = StringFormatUtil.GetStringFromTimeSecond(cfg.CrackTimeCost);
            RewardGetCount.text = cfg.capacity.ToString();
            CrackBocDesc.text = StringTableProvider.GetStringInDefaultStringTable(cfg.DescStrKey);
            this.ItemInfoPanelUIStateCtrl.SetToUIStateExtra(Panel_CrackBox, false, false, null);
        }
        #endregion

        #region Blueprint

        /// <summary>
        /// Lists the cost entries of a blueprint as rows: currencies first, then items, and any
        /// other cost type is skipped. Example: one currency and two items with four existing rows
        /// gives row 0 as currency, rows 1–2 as items and row 3 hidden. Rows are added when needed
        /// but never removed.
        /// </summary>
        private void UpdateMaterialListInfo(List<CostInfo> costItemInfoList, bool is4Guild, Dictionary<string, UnityEngine.Object> resDict)
        {
            List<CostInfo> costList = new List<CostInfo>();
            List<CostInfo> currencyList = new List<CostInfo>();
            // Only item and currency costs are collected; other cost types get no row.
            foreach (CostInfo item in costItemInfoList)
            {
                if (item.CostType == CostType.CostType_Item)
                {
                    costList.Add(item);
                }
                else if (item.CostType == CostType.CostType_Currency)
                {
                    currencyList.Add(item);
                }
            }
            //动态数量调整
            if (m_blueprintMaterialList.Count < costList.Count + currencyList.Count)
            {
                // The shortfall is made up by cloning the hidden MaterialItem template under
                // MaterialItemRoot.
                int curdetNumber = costList.Count + currencyList.Count - m_blueprintMaterialList.Count;
                for (int i = 0; i < curdetNumber; i++)
                {
                    GameObject item = GameObject.Instantiate(MaterialItem);
                    item.transform.SetParent(MaterialItemRoot.transform, false);
                    ItemSimpleInfoBlueprintMaterialUICtrl materiaItemCtrl = item.GetComponent<ItemSimpleInfoBlueprintMaterialUICtrl>();
                    m_blueprintMaterialList.Add(materiaItemCtrl);
                }
            }

            //更新
            for (int i = 0; i < m_blueprintMaterialList.Count; i++)
            {
                ItemSimpleInfoBlueprintMaterialUICtrl materiaItemCtrl = m_blueprintMaterialList[i];
                if (i < currencyList.Count)
                {
                    string currencyResPath;
                    if (is4Guild)
                    {
                        // Guild templates use one fixed guild-currency icon whatever the currency
                        // id.
                        currencyResPath = "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/Army_TradeMoney.png@Army_TradeMoney";
                    }
                    else
                    {
                        // For other blueprints P1 is the currency id used to look up its icon.
                        currencyResPath = ClientStoreItemBaseHelper.GetItemIconResFullPath(StoreItemType.StoreItemType_Currency, currencyList[i].P1);
                    }
                    materiaItemCtrl.gameObject.SetActive(true);
                    materiaItemCtrl.UpdateCurrencyInfo(currencyList[i], CommonUIUtil.GetSpriteFromCache(resDict, currencyResPath, false), is4Guild);
                }
                else if (i < costList.Count + currencyList.Count)
                {
                    int realIndex = i - currencyList.Count;
                    // For item costs P1 is the store item type and P2 the item id, which together
                    // give the icon path.
                    string materialResPath = ClientStoreItemBaseHelper.GetItemIconResFullPath((StoreItemType)costList[realIndex].P1, costList[realIndex].P2);
                    materiaItemCtrl.gameObject.SetActive(true);
                    materiaItemCtrl.UpdateMaterialInfo(costList[realIndex], CommonUIUtil.GetSpriteFromCache(resDict, materialResPath, false));
                }
                else
                {
                    // Rows beyond the current cost count are hidden rather than destroyed, so they
                    // can be reused for the next blueprint.
                    materiaItemCtrl.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Shows one row per required tech of a produce blueprint, cloning m_techItem when rows run
        /// short and hiding surplus rows. showGoTechButton is passed to each row.
        /// </summary>
        private void UpdateTechDepenceInfo(ConfigDataProduceBlueprintInfo conf, bool showGoTechButton, Dictionary<string, UnityEngine.Object> resDict)
        {
            //动态数量调整
            if (this.m_blueprintTechList.Count < conf.DependTechList.Count)
            {
                // Clones copy the template's objects, but each new row still gets its own Init
                // call and click subscription here.
                int curdetNumber = conf.DependTechList.Count - this.m_blueprintTechList.Count;
                for (int i = 0; i < curdetNumber; i++)
                {
                    GameObject item = GameObject.Instantiate(m_techItem);
                    item.transform.SetParent(DependeceTechItemRoot.transform, false);
                    CommonDependenceAndRelativeTechItemUICtrl techItemCtrl = item.GetComponent<CommonDependenceAndRelativeTechItemUICtrl>();
                    techItemCtrl.Init();
                    techItemCtrl.EventOnGotoButtonClick += OnGotoTechButtonClick;
                    this.m_blueprintTechList.Add(techItemCtrl);
                }
            }
            //更新
            for (int i = 0; i < this.m_blueprintTechList.Count; i++)
            {
                CommonDependenceAndRelativeTechItemUICtrl techItemCtrl = m_blueprintTechList[i];
                if (i < conf.DependTechList.Count)
                {
                    techItemCtrl.gameObject.SetActive(true);
                    // The row receives the dependency entry together with resDict for its images.
                    techItemCtrl.UpdateDependenceTechInfo(conf.DependTechList[i], showGoTechButton, resDict);
                }
                else
                {
                    techItemCtrl.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Colours the sovereign-galaxy condition row red only when the error list contains the
        /// galactic-requirement code; other error codes leave it in the Normal state. The required
        /// galaxy count is always shown from the config.
        /// </summary>
        private void UpdateGuildDependeceInfo(ConfigDataGuildProduceTempleteInfo config, List<int> errorCodeList)
        {
            bool isSovereignGalaxyCountSatisfy = true;
            foreach (int errorcode in errorCodeList)
            {
                // The loop stops at the first matching code; codes that do not match are skipped.
                if (errorcode != (int)ErrorCodes.RES_FAIL_GUILD_PRODUCE_TEMP_GALACTIC_REQ_NOT_MET)
                {
                    continue;
                }
                isSovereignGalaxyCountSatisfy = false;
                break;
            }

            this.SovereignGalaxyCountConditionStateCtrl.SetToUIStateExtra(isSovereignGalaxyCountSatisfy ? BlueprintUnLock_ConditionOk : BlueprintUnLock_ConditionFail, false, false, null);
            this.SovereignGalaxyTitleText.text = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildSovereignSolarSystemCount);
            this.SovereignGalaxyCountText.text = config.SovereignGalaxyCount.ToString();
        }

        #endregion

        #region MoveToShip

        /// <summary>
        /// Each Show…UI method below records its mode in m_currMode and sets the matching key on
        /// btnUIStateCtrl.
        /// </summary>
        private void ShowOnlyMoveToShipUI()
        {
            m_currMode = ItemInfoUIMode.OnlyMoveToShip;
            btnUIStateCtrl.SetToUIStateExtra(BtnState_OnlyMoveToShip, false, false, null);
        }

        private void ShowMoveToShipAndDetailUI()
        {
            m_currMode = ItemInfoUIMode.MoveToShipAndDetail;
            btnUIStateCtrl.SetToUIStateExtra(BtnState_MoveToShipAndDetail, false, false, null);
        }

        #endregion

        #region MoveToStore

        private void ShowOnlyMoveToStoreUI()
        {
            m_currMode = ItemInfoUIMode.OnlyMoveToStore;
            btnUIStateCtrl.SetToUIStateExtra(BtnState_OnlyMoveToStore, false, false, null);
        }

        private void ShowMoveToStoreAndDetailUI()
        {
            m_currMode = ItemInfoUIMode.MoveToStoreAndDetail;
            btnUIStateCtrl.SetToUIStateExtra(BtnState_MoveToStoreAndDetail, false, false, null);
        }

        #endregion

        #region OnlyDestroy

        private void ShowOnlyDestroyUI()
        {
            m_currMode = ItemInfoUIMode.OnlyDestroy;
            btnUIStateCtrl.SetToUIStateExtra(BtnState_OnlyDestroy, false, false, null);
        }

        #endregion

        #region OnlyCheck

        private void ShowOnlyDetailUI()
        {
            m_currMode = ItemInfoUIMode.OnlyDetail;
            btnUIStateCtrl.SetToUIStateExtra(BtnState_OnlyDetail, false, false, null);
        }

        #endregion

        #region DestroyAndDetail

        private void ShowDestroyAndDetailUI()
        {
            m_currMode = ItemInfoUIMode.DestroyAndDetail;
            btnUIStateCtrl.SetToUIStateExtra(BtnState_DestroyAndDetail, false, false, null);
        }

        #endregion

        #region NoButton

        private void ShowNoButtonUI()
        {
            m_currMode = ItemInfoUIMode.NoButton;
            btnUIStateCtrl.SetToUIStateExtra(BtnState_NoButton, false, false, null);
        }
        #endregion

        #region MoveToHangar
        private void ShowDetailAndMoveToHangarUI()
        {
            m_currMode = ItemInfoUIMode.MoveToHangarAndDetail;
            btnUIStateCtrl.SetToUIStateExtra(BtnState_MoveToHangarAndDetail, false, false, null);
        }
        #endregion

        #region ShowPreview
        private void ShowItemPreviewAndProduceUI()
        {
            m_currMode = ItemInfoUIMode.PreviewAndProduce;
            btnUIStateCtrl.SetToUIStateExtra(BtnState_PreviewAndProduce, false, false, null);
        }

        private void ShowItemPreviewAndTechUI()
        {
            m_currMode = ItemInfoUIMode.PreviewAndTech;
            btnUIStateCtrl.SetToUIStateExtra(BtnState_PreviewAndTech, false, false, null);
        }

        private void ShowItemPreviewAndChooseUI()
        {
            m_currMode = ItemInfoUIMode.PreviewAndChoose;
            btnUIStateCtrl.SetToUIStateExtra(BtnState_PreviewAndChoose, false, false, null);
        }

        #endregion
        #region CrackBoxInfo
        private void ShowAddToCrackListUI()
        {
            m_currMode = ItemInfoUIMode.AddToCrackList;
            // Alone among the mode methods, this one passes true as the third argument to
            // SetToUIStateExtra.
            btnUIStateCtrl.SetToUIStateExtra(BtnState_AddToCrackList, false, true, null);
        }

        private void ShowGoToCrackUI()
        {
            m_currMode = ItemInfoUIMode.GoToCrack;
            btnUIStateCtrl.SetToUIStateExtra(BtnState_GoToCrackList, false, false, null);
        }
        #endregion

        #region TechLink
        private void ShowTechLinkUI(ItemInfoUIMode mode)
        {
            m_currMode = mode;
            // TechLink gets the tech-link-only key, and any other mode passed here gets the key
            // with detail and share.
            btnUIStateCtrl.SetToUIStateExtra(mode == ItemInfoUIMode.TechLink ? BtnState_TechLink : BtnState_TechLinkDetailAndShare, false, false, null);
        }
        #endregion

        #region EsperBook
        private void ShowUseMode()
        {
            m_currMode = ItemInfoUIMode.Use;
            btnUIStateCtrl.SetToUIStateExtra(BtnState_Use, false, false, null);
        }
        #endregion

        #region Ammunition Replace
        private void ShowItemDetailAndChangeUI()
        {
            m_currMode = ItemInfoUIMode.DetailAndChange;
            // Uses the key "Ammunition", the value of BtnState_DetailAndChange.
            btnUIStateCtrl.SetToUIStateExtra(BtnState_DetailAndChange, false, false, null);
        }
        #endregion

        #endregion

        /// <summary>
        /// Clamps initValue into [minValue, maxValue], writes it to the count text, then sets the
        /// slider's range and value. Example: maxValue 5 and initValue 8 give 5. With maxValue 0
        /// and the default min of 1, the Max step gives 1 and the Min step gives 0.
        /// </summary>
        public void InitCountSliderMinMaxValue(int maxValue, int minValue = 1, int initValue = 1)
        {
            // Max is applied before Min, so when maxValue is below minValue the result is
            // maxValue.
            initValue = Math.Max(minValue, initValue);
            initValue = Math.Min(maxValue, initValue);
            PutinOutNumber.text = initValue.ToString();
            CountSlider.minValue = minValue;
            CountSlider.maxValue = maxValue;
            CountSlider.value = initValue;
        }

        /// <summary>
        /// Assigning the slider value raises its change event when the value changes, which updates
        /// CurrentSelectedItemCount and both count texts through OnItemInfoSliderValueChanged.
        /// </summary>
        public void SetCurrentSelectedCount(int count)
        {
            CountSlider.value = count;
        }

        /// <summary>
        /// Public alias that forwards to SetCurrentSelectedCount.
        /// </summary>
        public void UpdateCurrentSelectedCount(int count)
        {
            SetCurrentSelectedCount(count);
        }

        /// <summary>
        /// Runs on every edit of the count field. It parses the text, clamps it to the item's
        /// stack, and writes the result back to the field and slider. The re-entry flag stops the
        /// change events those writes raise from running this body again.
        /// </summary>
        private void OnItemCountInputFieldChange(string text)
        {
            // Writing the field text below raises onValueChanged again, and so does the slider
            // handler's write; this return breaks that loop.
            if (m_isInInputEventTrigger)
            {
                return;
            }
            m_isInInputEventTrigger = true;
            int count = 0;
            // A failed parse drops the last character and tries again, so typing "12a" falls back
            // to 12. Text still unparsable, such as "abc", or empty text becomes 0.
            if (!Int32.TryParse(text, out count))
            {
                if (!string.IsNullOrEmpty(text))
                {
                    // Only one character is dropped, so text that still fails after that becomes
                    // 0.
                    text = text.Substring(0, text.Length - 1); //舍弃如果有的非字符串-----会得到上一个值
                }
                if (!Int32.TryParse(text, out count))
                {
                    count = 0;
                }
            }
            // With items in the stack the range is 1 to the stack size; with none it is 0 to 0.
            // Example: a stack of 5 turns 12 into 5 and 0 into 1.
            count = Mathf.Clamp(count, CurrentSelectItem.GetItemCount() > 0 ? 1 : 0, CurrentSelectItem.GetItemCount() > 0 ? CurrentSelectItem.GetItemCount() : 0);
            SetItemCountInputFieldText(count);
            SetCurrentSelectedCount(count);
            m_isInInputEventTrigger = false;
        }

        /// <summary>
        /// Moving the slider sets the picked count and mirrors it into both count texts; writing
        /// the field text also runs the field's change handler.
        /// </summary>
        private void OnItemInfoSliderValueChanged(float value)
        {
            // The float is cast by truncation, so a value of 3.7 becomes 3.
            CurrentSelectedItemCount = (int)value;
            this.PutinOutNumber.text = CurrentSelectedItemCount.ToString();
            SetItemCountInputFieldText(CurrentSelectedItemCount);
        }

        /// <summary>
        /// Fires when editing ends. Text that does not parse logs a warning and raises nothing;
        /// otherwise the value is stored and passed to EventOnItemCountInputSubmit. The change
        /// handler has normally already clamped the text by this point.
        /// </summary>
        private void OnItemCountInputFieldSubmit(string text)
        {
            int count = 0;
            if (!Int32.TryParse(text, out count))
            {
                Debug.LogWarning("OnItemCountInputFieldSubmit error: item count can only number");
                return;
            }

            CurrentSelectedItemCount = count;
            if (EventOnItemCountInputSubmit != null)
            {
                EventOnItemCountInputSubmit(count);
            }
        }

        /// <summary>
        /// Setting InputField.text raises onValueChanged, so calls from inside
        /// OnItemCountInputFieldChange depend on the re-entry flag.
        /// </summary>
        protected void SetItemCountInputFieldText(int itemCount)
        {
            ItemCountInputField.text = itemCount.ToString();
        }

        /// <summary>
        /// Builds a UI process that plays Show or Close on m_stateCtrl, for callers that run the
        /// pop-up's appearance as part of a process chain; it runs in parallel mode unless another
        /// mode is given.
        /// </summary>
        public UIProcess CreateSimpleInfoWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                mode,
                new UIPlayingEffectInfo(
                    m_stateCtrl,
                    isShow ? Panel_Open : Panel_Close,
                    immediateComplete, allowToRefreshSameState));
        }

        /// <summary>
        /// Forwards a tech id from any dependency row to EventOnGotoTechButtonClick, and does
        /// nothing when no one has subscribed.
        /// </summary>
        private void OnGotoTechButtonClick(int techId)
        {
            if (EventOnGotoTechButtonClick != null)
                EventOnGotoTechButtonClick(techId);
        }
    }
}

/*
 * Drives a tabbed detail panel that shows one item or one ship at a time. The item type picks a
 * display mode, the mode picks which tab toggles are visible and which tab is selected, and the
 * selected tab picks which panel gets filled. UpdateItemDetailInfo and UpdateShipDetailInfo are
 * the entry points, and both first run SetDetailInfoUIMode, which hides every panel and resets the
 * toggle group before the single panel for m_currentTabType is filled. m_currentTabType survives
 * between calls, so a tab the user picked carries over to the next item whenever the new mode
 * offers it. Row templates and per-type property panels are instantiated lazily from container
 * assets and reused, and tab clicks and tech go-to clicks are re-raised through two public events.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Needs its setup to have run before any update: OnBindFiledsCompleted creates the row
    /// templates and Start wires the toggle listeners. Clear removes those listeners, drops the
    /// subscribers of the tab event and nulls two of the three row templates. The lazily created
    /// property panels and the tech template are kept across Clear.
    /// </summary>
    public class CommonItemDetailInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Starts as ship mode, but SetDetailInfoUIMode overwrites it on both update paths before
        /// any switch reads it.
        /// </summary>
        private DetailInfoUIMode m_uiMode = DetailInfoUIMode.ShowShipInfo;
        /// <summary>
        /// Public and kept across updates. A value set here by a caller, by UpdateItemDetailInfo's
        /// currTab or by a toggle click is treated as the requested tab. SetDetailInfoUIMode
        /// replaces it only when the new mode does not offer that tab or a reset was asked for.
        /// </summary>
        public DetailInfoTabType m_currentTabType = DetailInfoTabType.None;
        /// <summary>
        /// Height written into the sizeDelta of the ship properties panel and the characteristic
        /// panel on the UpdateShipDetailInfo path; the width is left as it was. Being static, one
        /// value is shared by every instance.
        /// </summary>
        private static int m_shipPropertiesHeight = 635;
        /// <summary>
        /// Hidden template cloned for every characteristic row; created once in
        /// OnBindFiledsCompleted under CharacteristicItemDummy and nulled by Clear.
        /// </summary>
        private GameObject m_shipCharacteristicItemGoInstance = null;
        /// <summary>
        /// Hidden template cloned for every ammo-limit row in the assembling tab; created once in
        /// OnBindFiledsCompleted under LimitItemDummy and nulled by Clear.
        /// </summary>
        private GameObject m_limitInfoItemGoInstance = null;

        /// <summary>
        /// Points at whichever properties instance the current mode uses, so the Properties branch
        /// of SetDetailInfoUIMode can show it without branching on mode again. Description-only
        /// mode leaves it unchanged, which is safe there only because that mode forces the
        /// Description tab.
        /// </summary>
        private GameObject m_propertiesPanel = null;
        /// <summary>
        /// Per-mode properties panels. Each is created on first need by its CheckAndCreate method,
        /// parented under PropertyRootDummy and kept for the life of this controller. Each stays
        /// null until its mode is first used, which is why SetDetailInfoUIMode null-checks them
        /// before hiding.
        /// </summary>
        private GameObject m_shipPropertiesGoInstance = null;
        private GameObject m_passiveEquipmentPropertiesGoInstance = null;
        private GameObject m_activeEquipmentPropertiesGoInstance = null;
        private GameObject m_weaponPropertiesGoInstance = null;
        private GameObject m_ammoPropertiesGoInstance = null;

        /// <summary>
        /// Asset keys handed to GetAssetInContainer to fetch the prefabs that the row templates and
        /// the properties panels are instantiated from.
        /// </summary>
        private string m_characteristicItemAssetName = "CharacteristicItem";
        private string m_limitItemAssetName = "LimitInfoItem";
        private string m_shipPropertiesAssetName = "ShipProperties";
        private string m_passiveEquipmentPropertiesAssetName = "PassiveEquipmentProperties";
        private string m_activeEquipmentPropertiesAssetName = "ActiveEquipmentProperties";
        private string m_weaponPropertiesAssetName = "WeaponProperties";
        private string m_ammoPropertiesAssetName = "AmmoProperties";
        private string m_techItemAssetName = "TechInfoItem";
        /// <summary>
        /// True only while an UpdateItemDetailInfo call made with resetToggle is running.
        /// SetDetailInfoUIMode reads it to drop the remembered tab so that the mode's default tab
        /// is chosen.
        /// </summary>
        private bool m_isToggleReset = false;
        /// <summary>
        /// Template for tech rows, cloned for every pooled dependence and relative row. Unlike the
        /// other two templates it is not deactivated after creation and is not nulled by Clear.
        /// </summary>
        private GameObject m_techItemTemplete;
        /// <summary>
        /// Pools of tech rows that only grow. UpdateTechInfo reuses them by index and hides any
        /// surplus, and each row subscribes to the go-to click once, when it is created, so reuse
        /// never stacks handlers.
        /// </summary>
        private List<CommonDependenceAndRelativeTechItemUICtrl> m_dependenceTechCtrlList = new List<CommonDependenceAndRelativeTechItemUICtrl>();
        private List<CommonDependenceAndRelativeTechItemUICtrl> m_relativeTechCtrlList = new List<CommonDependenceAndRelativeTechItemUICtrl>();
        /// <summary>
        /// Bound to this object itself; GetMainUIProcess returns null while it is unbound.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateCtrl;
        /// <summary>
        /// Tab toggles. Start hooks each to a handler that records its tab, and SetDetailInfoUIMode
        /// shows or hides them per mode. SetDetailInfoUIMode resets them through the group of
        /// ToggleCharacteristic, so they are expected to belong to that group.
        /// </summary>
        [AutoBind("./Toggles/Tabs/ToggleCharacteristic", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle ToggleCharacteristic;
        [AutoBind("./Toggles/Tabs/ToggleProperties", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle ToggleProperties;
        [AutoBind("./Toggles/Tabs/ToggleAssembling", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle ToggleAssembling;
        [AutoBind("./Toggles/Tabs/ToggleUsing", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle ToggleUsing;
        [AutoBind("./Toggles/Tabs/ToggleDescription", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle ToggleDescription;
        [AutoBind("./Toggles/Tabs/ToggleTalent", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle ToggleTalent;
        [AutoBind("./Toggles/Tabs/ToggleScience", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle ToggleTech;

        /// <summary>
        /// Characteristic tab content: the driving license line, the license upgrade rows, the
        /// special buff rows and the super weapon summary.
        /// </summary>
        [AutoBind("./PropertyRootDummy/CharacteristicPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CharacteristicPanel;
        [AutoBind("./PropertyRootDummy/CharacteristicPanel/Viewport/Content/LicenseTitle", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject License;
        [AutoBind("./PropertyRootDummy/CharacteristicPanel/Viewport/Content/LicenseTitle/LicenseValue", AutoBindAttribute.InitState.NotInit, false)]
        public Text LicenseValue;
        [AutoBind("./PropertyRootDummy/CharacteristicPanel/Viewport/Content/SuperWeapon/MainWeapon/WeaponIcon", AutoBindAttribute.InitState.NotInit, false)]
        public Image WeaponIcon;
        [AutoBind("./PropertyRootDummy/CharacteristicPanel/Viewport/Content/SuperWeapon/MainWeapon/WeaponName", AutoBindAttribute.InitState.NotInit, false)]
        public Text WeaponName;
        [AutoBind("./PropertyRootDummy/CharacteristicPanel/Viewport/Content/SuperWeapon/WeaponDescription", AutoBindAttribute.InitState.NotInit, false)]
        public Text WeaponDescription;

        /// <summary>
        /// Assembling tab content filled by UpdateAssemblingInfo: costs, slot, type, optional max
        /// fitting and limit sections.
        /// </summary>
        [AutoBind("./PropertyRootDummy/AssemblingPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AssemblingPanel;
        [AutoBind("./PropertyRootDummy/AssemblingPanel/Viewport/Content/EquipInfo/CPUCost/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text CPUCostValue;
        [AutoBind("./PropertyRootDummy/AssemblingPanel/Viewport/Content/EquipInfo/PowerCost/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text PowerCostValue;
        [AutoBind("./PropertyRootDummy/AssemblingPanel/Viewport/Content/EquipInfo/Type/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AssemblingItemTypeValue;
        [AutoBind("./PropertyRootDummy/AssemblingPanel/Viewport/Content/EquipInfo/SlotType/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text SlotTypeValue;
        [AutoBind("./PropertyRootDummy/AssemblingPanel/Viewport/Content/EquipInfo/MaxFitting", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject MaxFittingRoot;
        [AutoBind("./PropertyRootDummy/AssemblingPanel/Viewport/Content/EquipInfo/MaxFitting/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text MaxFittingValue;

        [AutoBind("./PropertyRootDummy/AssemblingPanel/Viewport/Content/SkillRequirementPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AssemblingSkillRequirementRoot;
        [AutoBind("./PropertyRootDummy/AssemblingPanel/Viewport/Content/ShipLimitPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AssemblingShipLimitRoot;
        [AutoBind("./PropertyRootDummy/AssemblingPanel/Viewport/Content/AmmoLimitPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AssemblingAmmoLimitRoot;
        [AutoBind("./PropertyRootDummy/AssemblingPanel/Viewport/Content/AmmoLimitPanel/AmmoLimitsDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AssemblingAmmoLimitsDummy;

        /// <summary>
        /// Using tab content for ammo, filled by UpdateUsingInfo.
        /// </summary>
        [AutoBind("./PropertyRootDummy/UsingPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject UsingPanel;
        [AutoBind("./PropertyRootDummy/UsingPanel/Viewport/Content/AmmoInfo/Type/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text UsingItemTypeValue;
        [AutoBind("./PropertyRootDummy/UsingPanel/Viewport/Content/SkillRequirementPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject UsingSkillRequirementRoot;
        [AutoBind("./PropertyRootDummy/UsingPanel/Viewport/Content/WeaponLimitPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject UsingWeaponLimitRoot;
        [AutoBind("./PropertyRootDummy/UsingPanel/Viewport/Content/WeaponLimitPanel/WeaponLimitInfo/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text UsingWeaponLimitValue;

        [AutoBind("./PropertyRootDummy/DescriptionPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject DescriptionPanel;
        [AutoBind("./PropertyRootDummy/DescriptionPanel/Viewport/Content/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text DescriptionText;

        /// <summary>
        /// Talent tab content with a tactical equip block and a super weapon or super equip block.
        /// The super block is shown or hidden per ship.
        /// </summary>
        [AutoBind("./PropertyRootDummy/TalentPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TalentInfoPanel;
        [AutoBind("./PropertyRootDummy/TalentPanel/Viewport/Content/TacticalEquip", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TacticalEquipInfoPanel;
        [AutoBind("./PropertyRootDummy/TalentPanel/Viewport/Content/TacticalEquip/MainWeapon/EquipName", AutoBindAttribute.InitState.NotInit, false)]
        public Text TacticalEquipNameText;
        [AutoBind("./PropertyRootDummy/TalentPanel/Viewport/Content/TacticalEquip/MainWeapon/EquipIcon", AutoBindAttribute.InitState.NotInit, false)]
        public Image TacticalEquipIcon;
        [AutoBind("./PropertyRootDummy/TalentPanel/Viewport/Content/TacticalEquip/EquipDescription", AutoBindAttribute.InitState.NotInit, false)]
        public Text TacticalEquipDescText;
        [AutoBind("./PropertyRootDummy/TalentPanel/Viewport/Content/SuperWeapon", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SuperWeaponEquipInfoPanel;
        [AutoBind("./PropertyRootDummy/TalentPanel/Viewport/Content/SuperWeapon/MainWeapon/WeaponName", AutoBindAttribute.InitState.NotInit, false)]
        public Text SuperWeaponEquipNameText;
        [AutoBind("./PropertyRootDummy/TalentPanel/Viewport/Content/SuperWeapon/MainWeapon/WeaponIcon", AutoBindAttribute.InitState.NotInit, false)]
        public Image SuperWeaponEquipIcon;
        [AutoBind("./PropertyRootDummy/TalentPanel/Viewport/Content/SuperWeapon/MainWeapon/CDTime", AutoBindAttribute.InitState.NotInit, false)]
        public Text SuperWeaponEquipCDTime;
        [AutoBind("./PropertyRootDummy/TalentPanel/Viewport/Content/SuperWeapon/WeaponDescription", AutoBindAttribute.InitState.NotInit, false)]
        public Text SuperWeaponEquipDescText;

        /// <summary>
        /// Tech tab with two lists that UpdateTechInfo fills from its row pools. ItemRoot holds the
        /// tech row template.
        /// </summary>
        [AutoBind("./PropertyRootDummy/TechPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TechInfoPanel;
        [AutoBind("./PropertyRootDummy/TechPanel/Viewport/Content/DependenceTechList", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject DependenceTechList;
        [AutoBind("./PropertyRootDummy/TechPanel/Viewport/Content/RelativeTechList", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject RelativeTechList;
        [AutoBind("./PropertyRootDummy/TechPanel/ItemRoot", AutoBindAttribute.InitState.NotInit, false)]
        public Transform TechItemRoot;

        /// <summary>
        /// Sections inside the characteristic panel that CreateCharacteristicItemListWithInfo
        /// fills. Reused rows are moved to sibling index 1 and up, so the first child keeps its
        /// place ahead of them.
        /// </summary>
        [AutoBind("./PropertyRootDummy/CharacteristicPanel/Viewport/Content/LicenseUpgradeProfit", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject LicenseUpgradeProfit;
        [AutoBind("./PropertyRootDummy/CharacteristicPanel/Viewport/Content/LicenseUpgradeProfit/Title/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text LicenseUpgradeTitleText;
        [AutoBind("./PropertyRootDummy/CharacteristicPanel/Viewport/Content/SpecialBuf", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SpecialBuf;
        /// <summary>
        /// Parents for the hidden row templates created in OnBindFiledsCompleted.
        /// </summary>
        [AutoBind("./PropertyRootDummy/CharacteristicPanel/CharacteristicItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CharacteristicItemDummy;
        [AutoBind("./LimitItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject LimitItemDummy;
        [AutoBind("./ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemDummy;
        /// <summary>
        /// Parent of every tab panel and of the lazily created properties panels.
        /// UpdateUIRectWithRectDummy can move and resize it to match a caller's dummy rect.
        /// </summary>
        [AutoBind("./PropertyRootDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform PropertyRootDummy;

        #region life cycle
        /// <summary>
        /// Listeners are added only here. Each handler ignores the off event, so the
        /// SetAllTogglesOff call in SetDetailInfoUIMode never changes the recorded tab.
        /// </summary>
        public void Start()
        {
            ToggleCharacteristic.onValueChanged.AddListener(OnToggleCharacteristicValueChanged);
            ToggleAssembling.onValueChanged.AddListener(OnToggleAssemblingValueChanged);
            ToggleUsing.onValueChanged.AddListener(OnToggleUsingValueChanged);
            ToggleProperties.onValueChanged.AddListener(OnTogglePropertiesValueChanged);
            ToggleDescription.onValueChanged.AddListener(OnToggleDescriptionValueChanged);
            ToggleTalent.onValueChanged.AddListener(OnToggleTalentValueChanged);
            ToggleTech.onValueChanged.AddListener(OnToggleTechValueChanged);
        }

        public override void Clear()
        {
            // The base class clears first; the two templates nulled below are rebuilt on the next
            // OnBindFiledsCompleted, because that method only creates templates that are null.
            base.Clear();
            m_shipCharacteristicItemGoInstance = null;
            m_limitInfoItemGoInstance = null;

            ToggleCharacteristic.onValueChanged.RemoveAllListeners();
            ToggleAssembling.onValueChanged.RemoveAllListeners();
            ToggleUsing.onValueChanged.RemoveAllListeners();
            ToggleProperties.onValueChanged.RemoveAllListeners();
            ToggleDescription.onValueChanged.RemoveAllListeners();
            ToggleTalent.onValueChanged.RemoveAllListeners();
            ToggleTech.onValueChanged.RemoveAllListeners();
            // Drops every external subscriber. EventOnGotoTechButtonClick is not cleared here, and
            // the pooled tech rows keep their subscription to OnGotoTechButtonClick.
            EventOnDetailInfoUITabChanged = null;
        }

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call, since the base call is the one that acts on the field
            // bindings.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Each template is built only when its field is null, so calling this again does not
            // duplicate templates. The characteristic and limit templates are deactivated so they
            // never show themselves, and every clone is switched on explicitly.
            if(m_shipCharacteristicItemGoInstance == null)
            {
                Object goAsset = GetAssetInContainer(m_characteristicItemAssetName);
                this.m_shipCharacteristicItemGoInstance = GameObject.Instantiate(goAsset as GameObject);
                this.m_shipCharacteristicItemGoInstance.transform.SetParent(this.CharacteristicItemDummy.transform, false);
                this.m_shipCharacteristicItemGoInstance.SetActive(false);
                PrefabControllerCreater.CreateAllControllers(m_shipCharacteristicItemGoInstance);
            }

            if (m_limitInfoItemGoInstance == null)
            {
                Object goAsset = GetAssetInContainer(m_limitItemAssetName);
                this.m_limitInfoItemGoInstance = GameObject.Instantiate(goAsset as GameObject);
                this.m_limitInfoItemGoInstance.transform.SetParent(this.LimitItemDummy.transform, false);
                this.m_limitInfoItemGoInstance.SetActive(false);
                PrefabControllerCreater.CreateAllControllers(m_limitInfoItemGoInstance);
            }

            if(m_techItemTemplete == null)
            {
                // The tech template is parented under TechItemRoot and is not deactivated. Tech
                // rows are cloned from it and parented into the two tech lists.
                GameObject originalItem = GetAssetInContainer<GameObject>(m_techItemAssetName);
                m_techItemTemplete = GameObject.Instantiate(originalItem);
                m_techItemTemplete.transform.SetParent(TechItemRoot, false);
                PrefabControllerCreater.CreateAllControllers(m_techItemTemplete);
            }
        }

        /// <summary>
        /// Returns null when no state controller is bound. Otherwise it wraps a parallel
        /// state-effect process for uiStateName; isImmediateComplete is passed through unchanged.
        /// </summary>
        public UIProcess GetMainUIProcess(string uiStateName,bool isImmediateComplete = false)
        {
            if (m_mainStateCtrl == null)
                return null;
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(m_mainStateCtrl, uiStateName, isImmediateComplete));
        }

        /// <summary>
        /// Moves the whole panel in world space; the panel's size is left alone.
        /// </summary>
        public void SetPosition(Vector3 worldPos)
        {
            this.gameObject.transform.position = worldPos;
        }

        /// <summary>
        /// Main entry for any store item. The order matters: store the reset flag and the optional
        /// tab, let InitTabStateWithItemType settle mode, toggles and the final tab, then fill the
        /// selected panel. Example: with resetToggle true and currTab Tech on a weapon, Tech is
        /// stored first, the reset sets it back to None, and the weapon mode then picks Properties.
        /// </summary>
        public void UpdateItemDetailInfo(ILBItem item, Dictionary<string, UnityEngine.Object> resDict, ILBItem itemCompare = null, 
            RectTransform itemRectDummy = null, RectTransform propertyRectDummy = null,bool resetToggle = false,
            DetailInfoTabType currTab = DetailInfoTabType.None, bool showGoTechButton = true)
        {
            m_isToggleReset = resetToggle;
            // None means keep whatever tab was selected before.
            if (currTab != DetailInfoTabType.None)
                m_currentTabType = currTab;
            InitTabStateWithItemType(item);
            UpdateUIWithCurrentToggleAndUIMode(item, itemCompare, resDict,itemRectDummy,propertyRectDummy, showGoTechButton);
            // Cleared so that later calls, such as UpdateShipDetailInfo or a toggle-driven
            // refresh, never reset the tab.
            m_isToggleReset = false;
        }

        /// <summary>
        /// Ship-instance variant of the update. It always uses ship mode, never resets the tab, and
        /// reads the ship's live data through LBStaticPlayerShipClient instead of item config.
        /// </summary>
        public void UpdateShipDetailInfo(LBStaticPlayerShipClient shipInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            SetDetailInfoUIMode(DetailInfoUIMode.ShowShipInfo);
            // Only four tabs have a branch here. With Tech selected the mode is still applied and
            // the Tech panel shown, but nothing is refilled.
            switch (m_currentTabType)
            {
                case DetailInfoTabType.Characteristic:
                    {
                        UpdateShipCharacteristicInfo(shipInfo, resDict);
                    }
                    break;
                case DetailInfoTabType.Properties:
                    {
                        // The ship properties instance exists at this point because
                        // SetDetailInfoUIMode has just run CheckAndCreateShipPropertiesInstance.
                        var shipPropertyCtrl = m_shipPropertiesGoInstance.GetComponent<CommonItemDetailInfoShipUIController>();
                        var shipPropertyRectTrans = m_shipPropertiesGoInstance.GetComponent<RectTransform>();
                        shipPropertyRectTrans.sizeDelta = new Vector2(shipPropertyRectTrans.sizeDelta.x, m_shipPropertiesHeight);
                        shipPropertyCtrl.UpdateShipDetailInfoUI(shipInfo);
                    }
                    break;
                case DetailInfoTabType.Description:
                    {
                        // The characteristic panel is resized here even though the Description
                        // panel is the one shown.
                        var characteristicRectTrans = CharacteristicPanel.GetComponent<RectTransform>();
                        characteristicRectTrans.sizeDelta = new Vector2(characteristicRectTrans.sizeDelta.x, m_shipPropertiesHeight);
                        UpdateDescriptionInfo(shipInfo, resDict);
                    }
                    break;
                case DetailInfoTabType.Talent:
                    {
                        UpdateShipTalentInfo(shipInfo, resDict);
                    }
                    break;
            }
        }

        /// <summary>
        /// Positions and sizes the panel first, then sends the call to the per-mode tab dispatcher.
        /// In every dispatcher, a tab without a case leaves its panel's previous content.
        /// </summary>
        void UpdateUIWithCurrentToggleAndUIMode(ILBItem item, ILBItem itemCompare, Dictionary<string, UnityEngine.Object> resDict, RectTransform itemRectDummy ,RectTransform propertyRectDummy,
            bool showGoTechButton)
        {
            // Either dummy may be null; a null dummy leaves the matching rect unchanged.
            UpdateUIRectWithRectDummy(itemRectDummy, propertyRectDummy);
            switch (m_uiMode)
            {
                case DetailInfoUIMode.ShowShipInfo:
                    {
                        UpdateShipInfoUIWithToggleIndex(item, itemCompare, showGoTechButton, resDict);
                    }
                    break;
                case DetailInfoUIMode.ShowWeaponInfo:
                case DetailInfoUIMode.ShowPassiveEquipInfo:
                case DetailInfoUIMode.ShowActiveEquipInfo:
                    {
                        UpdateEquipAndWeponInfoUIWithToggleIndex(item, itemCompare, showGoTechButton, resDict);
                    }
                    break;
                case DetailInfoUIMode.ShowAmmoInfo:
                    {
                        UpdateAmmoInfoUIWithToggleIndex(item, itemCompare, resDict);
                    }
                    break;
                case DetailInfoUIMode.ShowOnlyDescription:
                    {
                        UpdateDescriptionInfo(item, resDict);
                    }
                    break;
            }
        }

        /// <summary>
        /// Weapon and both equip modes share this dispatcher. Their toggles only allow Properties,
        /// Assembling, Description and Tech, and each of those tabs has a case here.
        /// </summary>
        void UpdateEquipAndWeponInfoUIWithToggleIndex(ILBItem item, ILBItem itemCompare,bool showGoTechButton, Dictionary<string, UnityEngine.Object> resDict)
        {
            switch (m_currentTabType)
            {
                case DetailInfoTabType.Assembling:
                    {
                        UpdateAssemblingInfo(item, resDict);
                    }
                    break;
                case DetailInfoTabType.Properties:
                    {
                        UpdatePropertiesInfo(item, itemCompare, resDict);
                    }
                    break;
                case DetailInfoTabType.Description:
                    {
                        UpdateDescriptionInfo(item, resDict);
                    }
                    break;
                case DetailInfoTabType.Tech:
                    {
                        UpdateTechInfo(item,showGoTechButton, resDict);
                    }
                    break;
            }
        }

        /// <summary>
        /// Covers the five tabs ship mode can end on; Characteristic and Talent read the item's
        /// config, not live ship state.
        /// </summary>
        void UpdateShipInfoUIWithToggleIndex(ILBItem item, ILBItem itemCompare,bool showGoButton, Dictionary<string, UnityEngine.Object> resDict)
        {
            switch (m_currentTabType)
            {
                case DetailInfoTabType.Characteristic:
                    {
                        UpdateShipCharacteristicInfo(item, resDict);
                    }
                    break;
                case DetailInfoTabType.Properties:
                    {
                        UpdatePropertiesInfo(item, itemCompare, resDict);
                    }
                    break;
                case DetailInfoTabType.Description:
                    {
                        UpdateDescriptionInfo(item, resDict);
                    }
                    break;
                case DetailInfoTabType.Talent:
                    {
                        UpdateShipTalentInfo(item,resDict);
                    }
                    break;
                case DetailInfoTabType.Tech:
                    {
                        UpdateTechInfo(item, showGoButton, resDict);
                    }
                    break;
            }
        }

        /// <summary>
        /// Ammo mode only reaches Using, Properties or Description, and each has a case here.
        /// </summary>
        void UpdateAmmoInfoUIWithToggleIndex(ILBItem item, ILBItem itemCompare, Dictionary<string, UnityEngine.Object> resDict)
        {
            switch (m_currentTabType)
            {
                case DetailInfoTabType.Using:
                    {
                        UpdateUsingInfo(item, resDict);
                    }
                    break;
                case DetailInfoTabType.Properties:
                    {
                        UpdatePropertiesInfo(item, itemCompare, resDict);
                    }
                    break;
                case DetailInfoTabType.Description:
                    {
                        UpdateDescriptionInfo(item, resDict);
                    }
                    break;
            }
        }
        #endregion

        #region UI update
        /// <summary>
        /// Maps the item type to a display mode; SetDetailInfoUIMode then picks the visible toggles
        /// and the final tab.
        /// </summary>
        void InitTabStateWithItemType(ILBItem itemInfo)
        {
            switch (itemInfo.GetItemType())
            {
                case StoreItemType.StoreItemType_Ship:
                    {
                        SetDetailInfoUIMode(DetailInfoUIMode.ShowShipInfo);
                    }
                    break;

                case StoreItemType.StoreItemType_Weapon:
                    {
                        SetDetailInfoUIMode(DetailInfoUIMode.ShowWeaponInfo);
                    }
                    break;
                case StoreItemType.StoreItemType_Equip:
                    {
                        // Only the passive function type gets the passive layout; every other
                        // equip function type falls to the active one.
                        EquipFunctionType equipType = (itemInfo.GetConfigInfo<ConfigDataShipEquipInfo>()).FunctionType;
                        if (equipType == EquipFunctionType.EquipFunctionType_Passive)
                        {
                            SetDetailInfoUIMode(DetailInfoUIMode.ShowPassiveEquipInfo);
                        }
                        else
                        {
                            SetDetailInfoUIMode(DetailInfoUIMode.ShowActiveEquipInfo);
                        }
                    }
                    break;
                // All three ammo kinds share one mode; UpdatePropertiesInfo later splits them by
                // item type.
                case StoreItemType.StoreItemType_NormalAmmo:
                case StoreItemType.StoreItemType_MissileAmmo:
                case StoreItemType.StoreItemType_DroneAmmo:
                    {
                        SetDetailInfoUIMode(DetailInfoUIMode.ShowAmmoInfo);
                    }
                    break;
                // Any other type shows only its description text.
                default:
                    {
                        SetDetailInfoUIMode(DetailInfoUIMode.ShowOnlyDescription);
                    }
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the tab state from scratch. It hides every panel, shows every toggle, turns the
        /// group off, applies the reset, hides the toggles the mode lacks, coerces the tab to one
        /// the mode offers, then switches on that toggle and its panel. Callers must fill the panel
        /// afterwards, since this only decides what is visible.
        /// </summary>
        private void SetDetailInfoUIMode(DetailInfoUIMode mode)
        {
            m_uiMode = mode;

            // Everything is hidden first so that only the panel picked at the end is visible, even
            // after a mode change.
            CharacteristicPanel.SetActive(false);
            DescriptionPanel.SetActive(false);
            AssemblingPanel.SetActive(false);
            UsingPanel.SetActive(false);
            TalentInfoPanel.SetActive(false);
            TechInfoPanel.SetActive(false);
            
            // Property instances are created lazily, so any still-missing ones are skipped.
            if (m_shipPropertiesGoInstance != null)
            {
                m_shipPropertiesGoInstance.SetActive(false);
            }
            if (m_activeEquipmentPropertiesGoInstance != null)
            {
                m_activeEquipmentPropertiesGoInstance.SetActive(false);
            }
            if (m_passiveEquipmentPropertiesGoInstance != null)
            {
                m_passiveEquipmentPropertiesGoInstance.SetActive(false);
            }
            if (m_weaponPropertiesGoInstance != null)
            {
                m_weaponPropertiesGoInstance.SetActive(false);
            }
            if (m_ammoPropertiesGoInstance != null)
            {
                m_ammoPropertiesGoInstance.SetActive(false);
            }

            // All toggles are made visible again before the mode hides its own set, so toggles
            // hidden for a previous mode do not stay hidden.
            ToggleCharacteristic.gameObject.SetActive(true);
            ToggleAssembling.gameObject.SetActive(true);
            ToggleUsing.gameObject.SetActive(true);
            ToggleProperties.gameObject.SetActive(true);
            ToggleDescription.gameObject.SetActive(true);
            ToggleTalent.gameObject.SetActive(true);
            ToggleTech.gameObject.SetActive(true);
            // Turns off every toggle in ToggleCharacteristic's group. Each handler ignores the
            // resulting false events, and the isOn = true below then always registers as a change.
            var group = ToggleCharacteristic.group;
            group.SetAllTogglesOff();

            // A reset turns the remembered tab into None. None is then replaced by the mode's
            // default in the switch below.
            if (m_isToggleReset)
            {
                m_currentTabType = DetailInfoTabType.None;
            }
               
            // Each mode hides the toggles it lacks, creates its properties instance if needed and
            // maps an unsupported tab to its default tab.
            switch (m_uiMode)
            {
                case DetailInfoUIMode.ShowShipInfo:
                    {
                        ToggleAssembling.gameObject.SetActive(false);
                        ToggleUsing.gameObject.SetActive(false);
                        CheckAndCreateShipPropertiesInstance();
                        m_propertiesPanel = m_shipPropertiesGoInstance;
                        // Ship mode keeps Description, Properties, Characteristic and Tech;
                        // anything else, including None, Assembling and Using, becomes Talent. For
                        // example, going from an ammo item on Using to a ship ends on Talent.
                        if (m_currentTabType != DetailInfoTabType.Description 
                            && m_currentTabType != DetailInfoTabType.Properties 
                            && m_currentTabType != DetailInfoTabType.Characteristic 
                            && m_currentTabType != DetailInfoTabType.Tech)
                        {
                            m_currentTabType = DetailInfoTabType.Talent;
                        }
                    }
                    break;
                case DetailInfoUIMode.ShowWeaponInfo:
                    {
                        CheckAndCreateWeaponPropertiesInstance();
                        m_propertiesPanel = m_weaponPropertiesGoInstance;
                        ToggleCharacteristic.gameObject.SetActive(false);
                        ToggleTalent.gameObject.SetActive(false);
                        ToggleUsing.gameObject.SetActive(false);
                        // A weapon keeps Description, Assembling or Tech; anything else becomes
                        // Properties. For example, a ship viewed on Talent followed by a weapon
                        // lands on Properties.
                        if (m_currentTabType != DetailInfoTabType.Description 
                            && m_currentTabType != DetailInfoTabType.Assembling 
                            && m_currentTabType != DetailInfoTabType.Tech)
                        {
                            m_currentTabType = DetailInfoTabType.Properties;
                        }
                    }
                    break;
                case DetailInfoUIMode.ShowPassiveEquipInfo:
                    {
                        CheckAndCreatePassiveEquipmentPropertiesInstance();
                        m_propertiesPanel = m_passiveEquipmentPropertiesGoInstance;
                        ToggleCharacteristic.gameObject.SetActive(false);
                        ToggleUsing.gameObject.SetActive(false);
                        ToggleTalent.gameObject.SetActive(false);
                        // Same tab rule as the weapon branch; only the properties instance
                        // differs.
                        if (m_currentTabType != DetailInfoTabType.Description 
                            && m_currentTabType != DetailInfoTabType.Assembling 
                            && m_currentTabType != DetailInfoTabType.Tech)
                        {
                            m_currentTabType = DetailInfoTabType.Properties;
                        }
                    }
                    break;
                case DetailInfoUIMode.ShowActiveEquipInfo:
                    {
                        CheckAndCreateActiveEquipmentPropertiesInstance();
                        m_propertiesPanel = m_activeEquipmentPropertiesGoInstance;
                        ToggleCharacteristic.gameObject.SetActive(false);
                        ToggleUsing.gameObject.SetActive(false);
                        ToggleTalent.gameObject.SetActive(false);
                        // Same tab rule as the weapon branch, using the active equip properties
                        // instance.
                        if (m_currentTabType != DetailInfoTabType.Description 
                            && m_currentTabType != DetailInfoTabType.Assembling 
                            && m_currentTabType != DetailInfoTabType.Tech)
                        {
                            m_currentTabType = DetailInfoTabType.Properties;
                        }
                    }
                    break;
                case DetailInfoUIMode.ShowAmmoInfo:
                    {
                        ToggleCharacteristic.gameObject.SetActive(false);
                        ToggleAssembling.gameObject.SetActive(false);
                        ToggleTalent.gameObject.SetActive(false);
                        ToggleTech.gameObject.SetActive(false);
                        CheckAndCreateAmmonPropertiesInstance();
                        m_propertiesPanel = m_ammoPropertiesGoInstance;
                        // Ammo keeps only Description or Using. Tech is mapped to Properties as
                        // well, since its toggle is hidden here.
                        if (m_currentTabType != DetailInfoTabType.Description && m_currentTabType != DetailInfoTabType.Using)
                        {
                            m_currentTabType = DetailInfoTabType.Properties;
                        }
                    }
                    break;
                // Description-only mode forces the Description tab and leaves m_propertiesPanel
                // untouched, so the Properties branch below cannot be reached with a stale panel.
                case DetailInfoUIMode.ShowOnlyDescription:
                    {
                        ToggleCharacteristic.gameObject.SetActive(false);
                        ToggleProperties.gameObject.SetActive(false);
                        ToggleAssembling.gameObject.SetActive(false);
                        ToggleUsing.gameObject.SetActive(false);
                        ToggleTalent.gameObject.SetActive(false);
                        ToggleTech.gameObject.SetActive(false);
                        ToggleDescription.gameObject.SetActive(true);
                        m_currentTabType = DetailInfoTabType.Description;
                    }
                    break;
            }

            // Exactly one tab is switched on here; a None tab cannot reach this point, since every
            // mode branch above replaces it.
            switch (m_currentTabType)
            {
                case DetailInfoTabType.Description:
                    {
                        // Setting isOn fires the toggle's handler. m_currentTabType already equals
                        // this tab, so the handler raises no tab-changed event for this
                        // programmatic selection.
                        ToggleDescription.isOn = true;
                        DescriptionPanel.SetActive(true);
                    }
                    break;
                case DetailInfoTabType.Assembling:
                    {
                        ToggleAssembling.isOn = true;
                        AssemblingPanel.SetActive(true);
                    }
                    break;
                case DetailInfoTabType.Characteristic:
                    {
                        ToggleCharacteristic.isOn = true;
                        CharacteristicPanel.SetActive(true);
                    }
                    break;
                case DetailInfoTabType.Properties:
                    {
                        ToggleProperties.isOn = true;
                        // m_propertiesPanel was set by the mode branch above, and every mode that
                        // can end on Properties sets it.
                        m_propertiesPanel.SetActive(true);
                    }
                    break;
                case DetailInfoTabType.Using:
                    {
                        ToggleUsing.isOn = true;
                        UsingPanel.SetActive(true);
                    }
                    break;
                case DetailInfoTabType.Talent:
                    {
                        ToggleTalent.isOn = true;
                        TalentInfoPanel.SetActive(true);
                    }
                    break;
                case DetailInfoTabType.Tech:
                    {
                        ToggleTech.isOn = true;
                        TechInfoPanel.SetActive(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Fills the talent tab from item config alone. The tactical equip is looked up by id, and
        /// the super block comes from SuperEquipId first, then SuperWeaponId. If the tactical
        /// lookup returns null, the tactical texts and icon keep their earlier values.
        /// </summary>
        void UpdateShipTalentInfo(ILBItem item, Dictionary<string, UnityEngine.Object> resDict)
        {
            StringTableManagerBase stringTableManager = GameManager.Instance.StringTableManager;

            var shipConfInfo = item.GetConfigInfo<ConfigDataSpaceShipInfo>();
             // ConfigDataHelper's loader is used here for lookups by id; a missing entry comes
             // back as the null checked below.
             var taticalEquipConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipTacticalEquipInfo(shipConfInfo.TacticalEquipId);

            if (taticalEquipConfInfo != null)
            {
                TacticalEquipNameText.text = stringTableManager.GetStringInDefaultStringTable(taticalEquipConfInfo.NameStrKey);
                TacticalEquipDescText.text = CommonPropertyUtil.GetTacticalEquipDecsStaticPropretyString(taticalEquipConfInfo);
                string tacticalIconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", taticalEquipConfInfo.IconResPathInStation);
                TacticalEquipIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, tacticalIconPath);
            }

            // Empty defaults are what the panel receives when the ship has neither a super equip
            // nor a super weapon; the panel is then hidden below.
            string superWeaponName = string.Empty;
            string superWeaponDescString = string.Empty;
            string superWeaponIconPath = string.Empty;
            string weaponCDTeim = string.Empty;

            // SuperEquipId is checked first, so a ship configured with both ids shows its super
            // equip.
            if (shipConfInfo.SuperEquipId != 0)
            {
                var superWeaponEquipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipSuperEquipInfo(shipConfInfo.SuperEquipId);
                superWeaponName = stringTableManager.GetStringInDefaultStringTable(superWeaponEquipInfo.NameStrKey);
                superWeaponDescString = ShipUIHelper.GetSuperEquipDescString(shipConfInfo);
                superWeaponIconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", superWeaponEquipInfo.IconResPath);
                // The shown time is the needed energy divided by the growth, using unsigned
                // integer division that drops the fraction. For example, need 100 and grow 30 give
                // 3.
                uint cdTime = (superWeaponEquipInfo.MWEnergyNeed / superWeaponEquipInfo.MWEnergyGrow);
                weaponCDTeim = cdTime.ToString();
            }
            else if (shipConfInfo.SuperWeaponId != 0)
            {
                var superWeaponInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSuperWeaponInfo(shipConfInfo.SuperWeaponId);
                superWeaponName = stringTableManager.GetStringInDefaultStringTable(superWeaponInfo.NameStrKey);
                superWeaponDescString = ShipUIHelper.GetSuperWeaponDescString(superWeaponInfo, shipConfInfo);
                superWeaponIconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", superWeaponInfo.IconResPath);
                uint cdTime = (superWeaponInfo.MWEnergyNeed / superWeaponInfo.MWEnergyGrow);
                weaponCDTeim = cdTime.ToString();
            }

            SuperWeaponEquipNameText.text = superWeaponName;
            SuperWeaponEquipDescText.text = superWeaponDescString;
            SuperWeaponEquipCDTime.text = weaponCDTeim;
            SuperWeaponEquipIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, superWeaponIconPath);
            // Visibility follows the ids alone. activeInHierarchy also reads false while a parent
            // is inactive, and then SetActive(true) is simply called again.
            if (shipConfInfo.SuperWeaponId != 0 || shipConfInfo.SuperEquipId != 0)
            {
                if (!this.SuperWeaponEquipInfoPanel.activeInHierarchy)
                {
                    this.SuperWeaponEquipInfoPanel.SetActive(true);
                }
            }
            else
            {
                if (this.SuperWeaponEquipInfoPanel.activeInHierarchy)
                {
                    this.SuperWeaponEquipInfoPanel.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Live-ship variant of the talent tab. The tactical and super groups are read from
        /// PlayerCtx.SelfShip's in-space equipment and not from shipInfo; shipInfo only supplies
        /// the ship config for the super weapon description. Missing groups leave tactical texts
        /// unchanged and hide the super block.
        /// </summary>
        void UpdateShipTalentInfo(LBStaticPlayerShipClient shipInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            StringTableManagerBase stringTableManager = GameManager.Instance.StringTableManager;

            LBTacticalEquipGroupBase tacticalEquipGroup = PlayerCtx.SelfShip.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
            if (tacticalEquipGroup != null)
            {
                var tacticalEquipConfInfo = tacticalEquipGroup.GetConfInfo();
                TacticalEquipNameText.text = stringTableManager.GetStringInDefaultStringTable(tacticalEquipConfInfo.NameStrKey);
                TacticalEquipDescText.text = CommonPropertyUtil.GetTacticalEquipDecsStaticPropretyString(tacticalEquipConfInfo);
                string tacticalIconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", tacticalEquipConfInfo.IconResPathInStation);
                TacticalEquipIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, tacticalIconPath);
            }

            LBSuperWeaponEquipGroupBase superWeaponEquipGroup = PlayerCtx.SelfShip.GetLBInSpaceWeaponEquip().GetSuperWeaponEquipGroup();
            if (superWeaponEquipGroup != null)
            {
                string superWeaponName = string.Empty;
                string superWeaponDescString = string.Empty;
                string superWeaponIconPath = string.Empty;
                string weaponCDTime = string.Empty;

                // IsSuperEquip decides which concrete group type the base is cast to. The cast
                // result is used directly, so the flag must match the real type.
                if (superWeaponEquipGroup.IsSuperEquip())
                {
                    var superEquipGroup = superWeaponEquipGroup as LBSuperEquipGroupBase;
                    var superEquipInfo = superEquipGroup.GetConfInfo();
                    superWeaponName = stringTableManager.GetStringInDefaultStringTable(superEquipInfo.NameStrKey);
                    // A super equip's description comes from the running info's string key. A
                    // super weapon's description is built by ShipUIHelper from its config and the
                    // ship config.
                    superWeaponDescString = stringTableManager.GetStringInDefaultStringTable(superEquipGroup.GetConfigRuningInfo().DescStrKey);
                    superWeaponIconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", superEquipInfo.IconResPath);
                    // Same rule as the config path: unsigned integer division truncates, for
                    // example 90 and 40 give 2.
                    uint cdTime = (superEquipInfo.MWEnergyNeed / superEquipInfo.MWEnergyGrow);
                    weaponCDTime = cdTime.ToString();
                }
                else
                {
                    var superWeaponGroup = superWeaponEquipGroup as LBSuperWeaponGroupBase;
                    var superWeaponInfo = superWeaponGroup.GetConfInfo();
                    superWeaponName = stringTableManager.GetStringInDefaultStringTable(superWeaponInfo.NameStrKey);
                    superWeaponDescString = ShipUIHelper.GetSuperWeaponDescString(superWeaponInfo, shipInfo.GetShipConfInfo());
                    superWeaponIconPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", superWeaponInfo.IconResPath);
                    uint cdTime = (superWeaponInfo.MWEnergyNeed / superWeaponInfo.MWEnergyGrow);
                    weaponCDTime = cdTime.ToString();
                }

                SuperWeaponEquipNameText.text = superWeaponName;
                SuperWeaponEquipDescText.text = superWeaponDescString;
                SuperWeaponEquipCDTime.text = weaponCDTime;
                SuperWeaponEquipIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, superWeaponIconPath);
                if (!this.SuperWeaponEquipInfoPanel.activeInHierarchy)
                {
                    this.SuperWeaponEquipInfoPanel.SetActive(true);
                }
            }
            else
            {
                if (this.SuperWeaponEquipInfoPanel.activeInHierarchy)
                {
                    this.SuperWeaponEquipInfoPanel.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Characteristic tab from item config. A null license hides both license sections;
        /// otherwise the name is shown in brackets and the upgrade rows are filled. Special buff
        /// rows are then filled independently of the license result.
        /// </summary>
        void UpdateShipCharacteristicInfo(ILBItem item, Dictionary<string, UnityEngine.Object> resDict)
        {
            ConfigDataDrivingLicenseInfo licenseInfo = ClientStoreItemShipHelper.GetDriveingLicenseInfo(item.GetItemType(), item.GetConfigInfo<object>());
            if(licenseInfo == null)
            {
                UnityUtil.SetGameObjectActive(License, false);
                UnityUtil.SetGameObjectActive(LicenseUpgradeProfit, false);
            }
            else
            {
                UnityUtil.SetGameObjectActive(License, true);
                // The license name is wrapped in square brackets, for example a name N shows as
                // [N].
                LicenseValue.text = string.Format("[{0}]", ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(licenseInfo.NameStrKey));

                List<CommonPropertyInfo> levelUpPropertyInfoList = ClientStoreItemShipHelper.GetShipDrivingLicensePropertyList(item.GetItemType(), item.GetConfigInfo<object>());
                // The property list is converted into display pairs with the argument 1, the same
                // value used for the special buff list below.
                List<PropertyValueStringPair> levelUpCommonPropertyShowList = CommonPropertyUtil.GetPropertyStrListByProperyInfoList(levelUpPropertyInfoList, 1);
                // Only null hides the upgrade section here; an empty non-null list shows the
                // section with all of its existing rows hidden by
                // CreateCharacteristicItemListWithInfo.
                if (levelUpCommonPropertyShowList != null)
                {
                    UnityUtil.SetGameObjectActive(LicenseUpgradeProfit, true);
                    // The title is the bracketed license name followed by the upgrade-one-level
                    // string from the string table.
                    LicenseUpgradeTitleText.text = string.Format("[{0}]{1}", ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(licenseInfo.NameStrKey)
                        , StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_UpgradeOneLevel));
                    CreateCharacteristicItemListWithInfo(levelUpCommonPropertyShowList, LicenseUpgradeProfit.transform);
                }
                else
                {
                    UnityUtil.SetGameObjectActive(LicenseUpgradeProfit, false);
                }
            }

            // Special buff rows follow the same null-only rule as the upgrade rows above.
            List<CommonPropertyInfo> specialBufPropertyInfoList = ClientStoreItemShipHelper.GetShipSpecialBufPropertyList(item.GetItemType(), item.GetConfigInfo<object>());
            List<PropertyValueStringPair> specialBufPropertyShowList = CommonPropertyUtil.GetPropertyStrListByProperyInfoList(specialBufPropertyInfoList, 1);
            if (specialBufPropertyShowList != null)
            {
                SpecialBuf.SetActive(true);
                CreateCharacteristicItemListWithInfo(specialBufPropertyShowList, SpecialBuf.transform);
            }
            else
            {
                SpecialBuf.SetActive(false);
            }
        }

        /// <summary>
        /// Live-ship variant of the characteristic tab. It also fixes the panel's height, shows the
        /// license name without brackets and requires a non-empty list before showing a section.
        /// The License object's visibility is not touched here, and the super weapon block is only
        /// filled when the ship has one.
        /// </summary>
        void UpdateShipCharacteristicInfo(LBStaticPlayerShipClient shipInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            int licenseId = shipInfo.GetLBStaticBasicCtx().GetDrivingLicenseId();
            var characteristicRectTrans = CharacteristicPanel.GetComponent<RectTransform>();
            characteristicRectTrans.sizeDelta = new Vector2(characteristicRectTrans.sizeDelta.x, m_shipPropertiesHeight);

            ConfigDataDrivingLicenseInfo licenseInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDrivingLicenseInfo(licenseId);
            if (licenseInfo != null)
            {
                // When no license is found, the previous license text stays.
                LicenseValue.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(licenseInfo.NameStrKey);
            }

            List<CommonPropertyInfo> levelUpPropertyInfoList = ClientStoreItemShipHelper.GetShipDrivingLicensePropertyList(shipInfo.GetShipConfInfo());
            List<PropertyValueStringPair> levelUpCommonPropertyShowList = CommonPropertyUtil.GetPropertyStrListByProperyInfoList(levelUpPropertyInfoList, 1);
            // Unlike the config path, an empty list also hides the section.
            if (levelUpCommonPropertyShowList != null && levelUpCommonPropertyShowList.Count > 0)
            {
                LicenseUpgradeProfit.SetActive(true);
                // This title has no brackets; it is the license name followed directly by the
                // upgrade-one-level text.
                LicenseUpgradeTitleText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(licenseInfo.NameStrKey)
                    + StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_UpgradeOneLevel);
                CreateCharacteristicItemListWithInfo(levelUpCommonPropertyShowList, LicenseUpgradeProfit.transform);
            }
            else
            {
                LicenseUpgradeProfit.SetActive(false);
            }

            List<CommonPropertyInfo> specialBufPropertyInfoList = ClientStoreItemShipHelper.GetShipSpecialBufPropertyList(shipInfo.GetShipConfInfo());
            List<PropertyValueStringPair> specialBufPropertyShowList = CommonPropertyUtil.GetPropertyStrListByProperyInfoList(specialBufPropertyInfoList, 1);
            if (specialBufPropertyShowList != null && specialBufPropertyShowList.Count > 0)
            {
                SpecialBuf.SetActive(true);
                // Rows are cloned straight from the template, and only while SpecialBuf has no
                // children. Once it has any, this branch leaves those rows and their text as they
                // are, unlike the reuse-and-hide logic used elsewhere in this class.
                if (SpecialBuf.transform.childCount == 0)
                {
                    foreach (var propertyValuePair in specialBufPropertyShowList)
                    {
                        var charaItem = GameObject.Instantiate(m_shipCharacteristicItemGoInstance);
                        charaItem.SetActive(true);
                        charaItem.transform.SetParent(SpecialBuf.transform, false);
                        charaItem.transform.localScale = Vector3.one;
                        var charaCtrl = charaItem.GetComponent<CharacteristicItemUIController>();
                        charaCtrl.SetCharacteristicProfitValue(propertyValuePair.Value);
                        charaCtrl.SetCharacteristicName(propertyValuePair.PropertyName);
                    }
                }
            }
            else
            {
                SpecialBuf.SetActive(false);
            }

            // The lookup uses SuperWeaponId only, and the weapon block is left unchanged when no
            // entry is found.
            ConfigDataSuperWeaponInfo superWeaponInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSuperWeaponInfo(shipInfo.GetShipConfInfo().SuperWeaponId);
            if (superWeaponInfo != null)
            {
                // resDict must contain this icon path, because the Dictionary indexer throws
                // KeyNotFoundException for a missing key. The as-cast yields null if the stored
                // object is not a Sprite.
                WeaponIcon.sprite = resDict[CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", superWeaponInfo.IconResPath)] as Sprite;
                WeaponName.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(superWeaponInfo.NameStrKey);
                WeaponDescription.text = ShipUIHelper.GetSuperWeaponDescString(superWeaponInfo, shipInfo.GetShipConfInfo());
            }
        }

        /// <summary>
        /// Fills rootTrans with one characteristic row per entry, reusing existing rows first. For
        /// example, 3 entries and 5 existing rows reuse rows 0 to 2 and hide rows 3 and 4; 5
        /// entries and 2 rows reuse 2 and clone 3 new ones appended at the end.
        /// </summary>
        void CreateCharacteristicItemListWithInfo(List<PropertyValueStringPair> infoList, Transform rootTrans)
        {
            // The search includes inactive rows and every descendant, in hierarchy order, so rows
            // hidden by an earlier call are found and reused.
            var charaCtrlList = rootTrans.gameObject.GetComponentsInChildren<CharacteristicItemUIController>(true);
            int i = 0;
            for(; i < infoList.Count; i++)
            {
                CharacteristicItemUIController temCtrl = null;
                if (i < charaCtrlList.Length)
                {
                    temCtrl = charaCtrlList[i];
                    temCtrl.gameObject.SetActive(true);
                    temCtrl.gameObject.transform.SetParent(rootTrans, false);
                    // Reused rows are set to sibling index i+1, keeping them in entry order behind
                    // the first child.
                    temCtrl.transform.SetSiblingIndex(i+1);
                }
                else
                {
                    // New rows are cloned from the hidden template, switched on and scaled to one,
                    // then placed after every existing sibling.
                    var charaItem = GameObject.Instantiate(m_shipCharacteristicItemGoInstance);
                    charaItem.SetActive(true);
                    charaItem.transform.SetParent(rootTrans, false);
                    charaItem.transform.localScale = Vector3.one;
                    charaItem.transform.SetAsLastSibling();
                    temCtrl = charaItem.GetComponent<CharacteristicItemUIController>();
                }
                var propertyValuePair = infoList[i];
                temCtrl.SetCharacteristicProfitValue(propertyValuePair.Value);
                temCtrl.SetCharacteristicName(propertyValuePair.PropertyName);
            }

            // i now equals infoList.Count, so only the rows beyond the entries are hidden.
            for(; i < charaCtrlList.Length; i++)
            {
                charaCtrlList[i].gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Fills the assembling tab. The type, CPU, power and slot lines apply to any item, and
        /// helpers return 0 or empty text for types other than equip and weapon. The limit sections
        /// depend on whether the item is equip or weapon.
        /// </summary>
        void UpdateAssemblingInfo(ILBItem item, Dictionary<string, UnityEngine.Object> resDict)
        {
            AssemblingItemTypeValue.text = this.GetItemTypeDescString(item);
            uint cpuCost = GetAssembleCPUCost(item);
            CPUCostValue.text = cpuCost.ToString();
            uint pwCost = GetAssemblePowerCost(item);
            PowerCostValue.text = pwCost.ToString();
            string slotTypeString =GetAssembleSlotTypeString(item);
            SlotTypeValue.text = slotTypeString;

            // A zero count hides the max-fitting row; weapons always get 0 from
            // GetAssembleMaximumFittingValue.
            int maxFittingCount = GetAssembleMaximumFittingValue(item);
            if(maxFittingCount == 0)
            {
                MaxFittingRoot.SetActive(false);
            }
            else
            {
                MaxFittingRoot.SetActive(true);
                MaxFittingValue.text = maxFittingCount.ToString();
            }

            // The skill requirement section is hidden for every item here.
            AssemblingSkillRequirementRoot.SetActive(false);
            if (item.GetItemType() == StoreItemType.StoreItemType_Equip)
            {
                AssemblingAmmoLimitRoot.SetActive(false);
                var equipConfInfo = item.GetConfigInfo<ConfigDataShipEquipInfo>();
                // A zero ShipLimitId hides the ship limit panel.
                if(equipConfInfo.ShipLimitId == 0)
                {
                    AssemblingShipLimitRoot.SetActive(false);
                }
                else
                {
                }
            }

            // Weapons never show a ship limit; they list the distinct names of the ammo they
            // accept in the ammo limit panel.
            if(item.GetItemType() == StoreItemType.StoreItemType_Weapon)
            {
                AssemblingShipLimitRoot.SetActive(false);
                AssemblingAmmoLimitRoot.SetActive(true);
                List<string> limitString = GetAmmoLimitInfoForWeapon(item);
                CreateLimitItemsWithInfoList(limitString, AssemblingAmmoLimitsDummy.transform);
            }
        }

        /// <summary>
        /// Same reuse pattern as CreateCharacteristicItemListWithInfo, for ammo limit rows.
        /// Existing rows, found including inactive ones, are reordered to sibling index 1+i and
        /// given new text, new rows are cloned from the limit template and activated, and rows past
        /// the list are hidden.
        /// </summary>
        void CreateLimitItemsWithInfoList(List<string> infoList,Transform itemRoot)
        {
            var infoCtrlList = itemRoot.GetComponentsInChildren<CommonItemDetailInfoLimitInfoItemUIController>(true);
            int i = 0;
            for(; i < infoList.Count;i++)
            {
                CommonItemDetailInfoLimitInfoItemUIController temCtrl = null;
                if(i < infoCtrlList.Length)
                {
                    temCtrl = infoCtrlList[i];
                    // Index 0 is left to the first child of the root, so rows start at index 1;
                    // for example the third row goes to index 3.
                    int siblingIndex = 1 + i;
                    temCtrl.transform.SetSiblingIndex(siblingIndex);
                }
                else
                {
                    var itemGoInstance = GameObject.Instantiate(m_limitInfoItemGoInstance);
                    itemGoInstance.transform.SetParent(itemRoot.transform, false);
                    itemGoInstance.transform.SetAsLastSibling();
                    itemGoInstance.SetActive(true);
                    temCtrl = itemGoInstance.GetComponent<CommonItemDetailInfoLimitInfoItemUIController>();
                }
                temCtrl.SetInfoText(infoList[i]);
            }

            for(; i < infoCtrlList.Length; i++)
            {
                infoCtrlList[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Resolves a type label through the string table. Equip and weapon use their category key,
        /// and the explicitly listed types use an empty key. Any other type uses the detail type
        /// key built from its config.
        /// </summary>
        string GetItemTypeDescString(ILBItem item)
        {
            var itemType = item.GetItemType();
            string strType = string.Empty;
            switch(itemType)
            {
                case StoreItemType.StoreItemType_Equip:
                    {
                        strType = ClientStoreItemBaseHelper.GetEquipCategoryDescStringKey((item.GetConfigInfo<ConfigDataShipEquipInfo>()).Category);
                    }
                    break;
                case StoreItemType.StoreItemType_Weapon:
                    {
                        strType = ClientStoreItemBaseHelper.GetWeaponCategoryDescStringKey((item.GetConfigInfo<ConfigDataWeaponInfo>()).Category);
                    }
                    break;
                // These types get no key of their own; the empty key is passed to the string table
                // unchanged.
                case StoreItemType.StoreItemType_Normal:
                case StoreItemType.StoreItemType_Ship:
                case StoreItemType.StoreItemType_NormalAmmo:
                case StoreItemType.StoreItemType_MissileAmmo:
                case StoreItemType.StoreItemType_DroneAmmo:
                case StoreItemType.StoreItemType_Currency:
                case StoreItemType.StoreItemType_Mineral:
                case StoreItemType.StoreItemType_Chip:
                case StoreItemType.StoreItemType_FeatsBook:
                case StoreItemType.StoreItemType_ProduceBlueprint:
                case StoreItemType.StoreItemType_CrackBox:
                case StoreItemType.StoreItemType_QuestItem:
                case StoreItemType.StoreItemType_Max:
                    break;
                // Only types outside the two categories and the list above reach the detail type
                // helper.
                default:
                    {
                        strType = ClientStoreItemBaseHelper.GetItemDetailTypeDescStringKey(itemType, item.GetConfigInfo<object>());
                    }
                    break;
            }
            return GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(strType);
        }

        /// <summary>
        /// Same equip and weapon split as the CPU and power helpers; any other type needs 0.
        /// </summary>
        int GetAssembleTechRequirement(ILBItem item)
        {
            switch (item.GetItemType())
            {
                case StoreItemType.StoreItemType_Equip:
                    {
                        return ClientStoreItemEquipHelper.GetAssembleTechRequirement(item.GetItemType(), item.GetConfigInfo<object>());
                    }
                    break;
                case StoreItemType.StoreItemType_Weapon:
                    {
                        return ClientStoreItemWeaponHelper.GetAssembleTechRequirement(item.GetItemType(), item.GetConfigInfo<object>());
                    }
                    break;
                default:
                    {
                        return 0;
                    }
                    break;
            }
        }

        /// <summary>
        /// Equip and weapon costs come from their own helpers, and any other type reports 0, which
        /// is then shown as "0".
        /// </summary>
        uint GetAssembleCPUCost(ILBItem item)
        {
            switch (item.GetItemType())
            {
                case StoreItemType.StoreItemType_Equip:
                    {
                        return ClientStoreItemEquipHelper.GetAssembleCPUCost(item.GetItemType(), item.GetConfigInfo<object>());
                    }
                    break;
                case StoreItemType.StoreItemType_Weapon:
                    {
                        return ClientStoreItemWeaponHelper.GetAssembleCPUCost(item.GetItemType(), item.GetConfigInfo<object>());
                    }
                    break;
                default:
                    {
                        return 0;
                    }
                    break;
            }
        }

        /// <summary>
        /// Same split as the CPU cost helper, for power.
        /// </summary>
        uint GetAssemblePowerCost(ILBItem item)
        {
            switch (item.GetItemType())
            {
                case StoreItemType.StoreItemType_Equip:
                    {
                        return ClientStoreItemEquipHelper.GetAssemblePowerCost(item.GetItemType(), item.GetConfigInfo<object>());
                    }
                    break;
                case StoreItemType.StoreItemType_Weapon:
                    {
                        return ClientStoreItemWeaponHelper.GetAssemblePowerCost(item.GetItemType(), item.GetConfigInfo<object>());
                    }
                    break;
                default:
                    {
                        return 0;
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns localized slot text for equip and weapon, and empty text for anything else.
        /// </summary>
        string GetAssembleSlotTypeString(ILBItem item)
        {
            switch (item.GetItemType())
            {
                case StoreItemType.StoreItemType_Equip:
                    {
                        return GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(
                            ClientStoreItemEquipHelper.GetSlotTypeStringKey(item.GetItemType(), item.GetConfigInfo<object>()));
                    }
                    break;
                case StoreItemType.StoreItemType_Weapon:
                    {
                        return GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(
                            ClientStoreItemWeaponHelper.GetSlotTypeStringKey(item.GetItemType(), item.GetConfigInfo<object>()));
                    }
                    break;
                default:
                    {
                        return string.Empty;
                    }
                    break;
            }
        }

        /// <summary>
        /// Only equip has a fitting limit; the zero returned for weapons and other types hides the
        /// row in UpdateAssemblingInfo.
        /// </summary>
        int GetAssembleMaximumFittingValue(ILBItem item)
        {
            switch (item.GetItemType())
            {
                case StoreItemType.StoreItemType_Equip:
                    {
                        return ClientStoreItemEquipHelper.GetMaximumFittingCount(item.GetItemType(), item.GetConfigInfo<object>());
                    }
                    break;
                case StoreItemType.StoreItemType_Weapon:
                    {
                        return 0;
                    }
                    break;
                default:
                    {
                        return 0;
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds the list of localized names of the ammo this weapon accepts, with duplicates
        /// removed. The weapon type decides which config table the ids refer to: drones for a drone
        /// cabin, missiles for a launcher, ordinary ammo otherwise.
        /// </summary>
        List<string> GetAmmoLimitInfoForWeapon(ILBItem item)
        {
            var weaponInfo = item.GetConfigInfo<ConfigDataWeaponInfo>();
            // The as-cast gives null if the game's loader is not a ClientConfigDataLoader.
            ClientConfigDataLoader configDataLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
            
            List<int> availableAmmoIds = weaponInfo.AvailableAmmoType;
            List<string> limitString = new List<string>();
            foreach(var ammoId in availableAmmoIds)
            {
                string targetString = string.Empty;
                // The weapon type is the same for every id, so each id in one call is looked up in
                // the same table.
                if(weaponInfo.Type == WeaponType.WeaponType_DroneCabin)
                {
                    var droneInfo = configDataLoader.GetConfigDataDroneInfo(ammoId);
                    targetString = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(droneInfo.NameStrKey);
                }else if(weaponInfo.Type == WeaponType.WeaponType_MissileLauncher)
                {
                    var missileInfo = configDataLoader.GetConfigDataMissileInfo(ammoId);
                    targetString = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(missileInfo.NameStrKey);
                }
                else
                {
                    var ammoInfo = configDataLoader.GetConfigDataAmmoInfo(ammoId);
                    targetString = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(ammoInfo.NameStrKey);
                }

                // Names, not ids, are de-duplicated. For example, ids 11 and 12 that both resolve
                // to the same name produce a single row, and the first occurrence keeps its
                // position.
                if (limitString.Contains(targetString))
                {
                    continue;
                }

                limitString.Add(targetString);
            }
            return limitString;
        }

        /// <summary>
        /// Fills the using tab for ammo. The skill section is hidden, and each text is written only
        /// when its key is available, so a null or empty key leaves the previous text.
        /// </summary>
        void UpdateUsingInfo(ILBItem item, Dictionary<string, UnityEngine.Object> resDict)
        {
            UsingSkillRequirementRoot.SetActive(false);
            string weaponLimitString = GetWeaponTypeStringKeyForAmmo(item);
            if (weaponLimitString != null)
            {
                UsingWeaponLimitValue.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(weaponLimitString);
            }
            string itemTypeString = ClientStoreItemBaseHelper.GetItemDetailTypeDescStringKey(item.GetItemType(), item.GetConfigInfo<object>());
            if(!string.IsNullOrEmpty(itemTypeString))
            {
                UsingItemTypeValue.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(itemTypeString);
            }
        }

        /// <summary>
        /// Returns the key of the weapon type that fires this ammo kind, or null for any non-ammo
        /// type. Only normal ammo needs its config; drone and missile keys depend on the item type
        /// alone.
        /// </summary>
        string GetWeaponTypeStringKeyForAmmo(ILBItem item)
        {
            switch (item.GetItemType())
            {
                case StoreItemType.StoreItemType_DroneAmmo:
                    {
                        return ClientStoreItemDroneHelper.GetWeaponTypeStringKeyForAmmo(item.GetItemType());
                    }
                    break;
                case StoreItemType.StoreItemType_MissileAmmo:
                    {
                        return ClientStoreItemMissileHelper.GetWeaponTypeStringKeyForAmmo(item.GetItemType());
                    }
                    break;
                case StoreItemType.StoreItemType_NormalAmmo:
                    {
                        return ClientStoreItemAmmoHelper.GetWeaponTypeStringKeyForAmmo(item.GetItemType(), item.GetConfigInfo<object>());
                    }
                    break;
            }
            return null;
        }

        #endregion

        #region UI Show
        /// <summary>
        /// Sends the item to the properties controller for its type, passing itemCompare along for
        /// the controllers that take it. It relies on SetDetailInfoUIMode having created the
        /// matching instance; any other item type updates nothing.
        /// </summary>
        void UpdatePropertiesInfo(ILBItem item, ILBItem itemCompare, Dictionary<string, UnityEngine.Object> resDict)
        {
            switch (item.GetItemType())
            {
                case StoreItemType.StoreItemType_Ship:
                    {
                        var shipPropertyCtrl = m_shipPropertiesGoInstance.GetComponent<CommonItemDetailInfoShipUIController>();
                        // The ship properties controller takes only the item, so itemCompare is
                        // not used for ships.
                        shipPropertyCtrl.UpdateShipDetailInfoUI(item);
                    }
                    break;
                case StoreItemType.StoreItemType_Equip:
                    {
                        UpdateEquipProperties(item, itemCompare);
                    }
                    break;
                case StoreItemType.StoreItemType_Weapon:
                    {
                        UpdateWeaponProperties(item, itemCompare);
                    }
                    break;
                case StoreItemType.StoreItemType_DroneAmmo:
                    {
                        UpdateDroneAmmonProperties(item, itemCompare);
                    }
                    break;
                case StoreItemType.StoreItemType_MissileAmmo:
                    {
                        UpdateMissileAmmonProperties(item, itemCompare);
                    }
                    break;
                case StoreItemType.StoreItemType_NormalAmmo:
                    {
                        UpdateNormalAmmonProperties(item, itemCompare);
                    }
                    break;
            }
        }

        /// <summary>
        /// Updates the passive or active equip properties controller by function type, then makes
        /// that instance the visible one and hides the other. The split matches the one in
        /// InitTabStateWithItemType, so the instance used here is the one that mode created.
        /// </summary>
        void UpdateEquipProperties(ILBItem item, ILBItem itemComapre)
        {
            var equipInfo = item.GetConfigInfo<ConfigDataShipEquipInfo>();
            if (equipInfo.FunctionType == EquipFunctionType.EquipFunctionType_Passive)
            {
                var passiveEquipmentCtrl = m_passiveEquipmentPropertiesGoInstance.GetComponent<CommonItemDetailInfoPassiveEquipmentUIController>();
                passiveEquipmentCtrl.UpdatePassiveEquipmentUI(item, itemComapre);
                // Both instances are null-checked here because only the one for the current mode
                // has certainly been created.
                if (m_activeEquipmentPropertiesGoInstance != null)
                {
                    m_activeEquipmentPropertiesGoInstance.SetActive(false);
                }
                if (m_passiveEquipmentPropertiesGoInstance != null)
                {
                    m_passiveEquipmentPropertiesGoInstance.SetActive(true);
                }
            }
            else
            {
                var activeEquipmentCtrl = m_activeEquipmentPropertiesGoInstance.GetComponent<CommonItemDetailInfoActiveEquiipmentUIContoller>();
                activeEquipmentCtrl.UpdateActiveEquipmentUI(item, itemComapre);
                if (m_activeEquipmentPropertiesGoInstance != null)
                {
                    m_activeEquipmentPropertiesGoInstance.SetActive(true);
                }
                if (m_passiveEquipmentPropertiesGoInstance != null)
                {
                    m_passiveEquipmentPropertiesGoInstance.SetActive(false);
                }
            }
        }

        /// <summary>
        /// The three ammo kinds share one properties controller and differ only in which update
        /// method is called.
        /// </summary>
        void UpdateNormalAmmonProperties(ILBItem item, ILBItem itemCompare)
        {
            var ammoPropertiesCtrl = m_ammoPropertiesGoInstance.GetComponent<CommonItemDetailInfoAmmoUIController>();
            ammoPropertiesCtrl.UpdateAmmonInfoUI(item, itemCompare);
        }

        void UpdateMissileAmmonProperties(ILBItem item, ILBItem itemCompare)
        {
            var ammoPropertiesCtrl = m_ammoPropertiesGoInstance.GetComponent<CommonItemDetailInfoAmmoUIController>();
            ammoPropertiesCtrl.UpdateMissileInfoUI(item, itemCompare);
        }

        void UpdateDroneAmmonProperties(ILBItem item, ILBItem itemCompare)
        {
            var ammoPropertiesCtrl = m_ammoPropertiesGoInstance.GetComponent<CommonItemDetailInfoAmmoUIController>();
            ammoPropertiesCtrl.UpdateDroneInfoUI(item, itemCompare);
        }

        void UpdateWeaponProperties(ILBItem item, ILBItem itemCompare)
        {
            var weaponPropertiesCtrl = m_weaponPropertiesGoInstance.GetComponent<CommonItemDetailInfoWeaponUIController>();
            weaponPropertiesCtrl.UpdateWeaponPropertiesUI(item, itemCompare);
        }

        /// <summary>
        /// The description key comes from item config through the base helper and is resolved in
        /// the default string table.
        /// </summary>
        void UpdateDescriptionInfo(ILBItem item, Dictionary<string, UnityEngine.Object> resDict)
        {
            DescriptionText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(
                ClientStoreItemBaseHelper.GetItemDescriptionStringkey(item.GetItemType(), item.GetConfigInfo<object>()));
        }

        /// <summary>
        /// The live-ship description key comes from the ship's static basic context instead of item
        /// config.
        /// </summary>
        void UpdateDescriptionInfo(LBStaticPlayerShipClient item, Dictionary<string, UnityEngine.Object> resDict)
        {
            DescriptionText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(item.GetLBStaticBasicCtx().GetShipDescriptionStringkey());
        }

        /// <summary>
        /// Fills the two tech lists from config. Ships have no dependence list, equip and weapon
        /// have both, and other types get empty lists that hide both sections. Config lists must
        /// not be null, since Count is read without a check.
        /// </summary>
        void UpdateTechInfo(ILBItem item, bool showGoButton,Dictionary<string, UnityEngine.Object> resDict)
        {
            List<ConfIdLevelInfo> dependenceTechInfoList = null;
            List<int> relativeTechInfoList = null;
            switch (item.GetItemType())
            {
                case StoreItemType.StoreItemType_Ship:
                {
                    dependenceTechInfoList = new List<ConfIdLevelInfo>();
                    // Ships list only relative techs, as plain ids; dependence entries also carry
                    // a level.
                    relativeTechInfoList =(item.GetConfigInfo<ConfigDataSpaceShipInfo>()).RelativeTechList;
                    }
                    break;
                case StoreItemType.StoreItemType_Equip:
                    {
                        dependenceTechInfoList = (item.GetConfigInfo<ConfigDataShipEquipInfo>()).DependTechList;
                        relativeTechInfoList = (item.GetConfigInfo<ConfigDataShipEquipInfo>()).RelativeTechList;
                    }
                    break;
                case StoreItemType.StoreItemType_Weapon:
                    {
                        dependenceTechInfoList = (item.GetConfigInfo<ConfigDataWeaponInfo>()).DependTechList;
                        relativeTechInfoList = (item.GetConfigInfo<ConfigDataWeaponInfo>()).RelativeTechList;
                    }
                    break;
                default:
                    {
                        dependenceTechInfoList = new List<ConfIdLevelInfo>();
                        relativeTechInfoList = new List<int>();
                    }
                    break;
            }

            // A list is shown only when it has entries. Pooled rows are reused by index and new
            // ones cloned as needed; for example a first call with 3 entries creates 3 rows, and a
            // later call with 1 updates row 0 and hides rows 1 and 2.
            if (dependenceTechInfoList.Count > 0)
            {
                UnityUtil.SetGameObjectActive(DependenceTechList, true);
                for (int i = 0; i < dependenceTechInfoList.Count; i++)
                {
                    // A row is created only when the pool is shorter than the list, so the pool
                    // size equals the largest list seen so far.
                    if(i >= m_dependenceTechCtrlList.Count)
                    {
                        var techItem = GameObject.Instantiate(m_techItemTemplete);
                        techItem.transform.SetParent(DependenceTechList.transform, false);
                        var techCtrl = techItem.GetComponent<CommonDependenceAndRelativeTechItemUICtrl>();
                        m_dependenceTechCtrlList.Add(techCtrl);
                        techCtrl.Init();
                        // Subscribed once, at creation; reused rows keep this single subscription.
                        techCtrl.EventOnGotoButtonClick += OnGotoTechButtonClick;
                    }
                    UnityUtil.SetGameObjectActive(m_dependenceTechCtrlList[i].gameObject, true);
                    m_dependenceTechCtrlList[i].UpdateDependenceTechInfo(dependenceTechInfoList[i], showGoButton,resDict);
                }

                // Rows beyond the current list stay in the pool but are hidden.
                for (int i = dependenceTechInfoList.Count; i < m_dependenceTechCtrlList.Count; i++)
                {
                    UnityUtil.SetGameObjectActive(m_dependenceTechCtrlList[i].gameObject, false);
                }
            }
            else
            {
                UnityUtil.SetGameObjectActive(DependenceTechList, false);
            }

            // Same pooling as the dependence list, with its own pool and parent, calling
            // UpdateRelativeTechInfo on each row.
            if (relativeTechInfoList.Count > 0)
            {
                UnityUtil.SetGameObjectActive(RelativeTechList, true);
                for (int i = 0; i < relativeTechInfoList.Count; i++)
                {
                    if (i >= m_relativeTechCtrlList.Count)
                    {
                        var techItem = GameObject.Instantiate(m_techItemTemplete);
                        techItem.transform.SetParent(RelativeTechList.transform, false);
                        var techCtrl = techItem.GetComponent<CommonDependenceAndRelativeTechItemUICtrl>();
                        m_relativeTechCtrlList.Add(techCtrl);
                        techCtrl.Init();
                        techCtrl.EventOnGotoButtonClick += OnGotoTechButtonClick;
                    }
                    UnityUtil.SetGameObjectActive(m_relativeTechCtrlList[i].gameObject, true);
                    m_relativeTechCtrlList[i].UpdateRelativeTechInfo(relativeTechInfoList[i], showGoButton, resDict);
                }

                for (int i = relativeTechInfoList.Count; i < m_relativeTechCtrlList.Count; i++)
                {
                    UnityUtil.SetGameObjectActive(m_relativeTechCtrlList[i].gameObject, false);
                }
            }
            else
            {
                UnityUtil.SetGameObjectActive(RelativeTechList, false);
            }
        }
        #endregion

        #region UI logic

        /// <summary>
        /// Hides the same three toggles that SetDetailInfoUIMode hides for weapon and equip modes.
        /// </summary>
        void ShowEquipCommonInfoUI()
        {
            ToggleCharacteristic.gameObject.SetActive(false);
            ToggleUsing.gameObject.SetActive(false);
            ToggleTalent.gameObject.SetActive(false);
        }

        /// <summary>
        /// Creates the ship properties panel once from its asset. It is switched off before being
        /// parented under PropertyRootDummy, so it stays hidden until the Properties tab activates
        /// it; later calls return at once.
        /// </summary>
        void CheckAndCreateShipPropertiesInstance()
        {
            if (m_shipPropertiesGoInstance == null)
            {
                Object goAsset = GetAssetInContainer(m_shipPropertiesAssetName);
                this.m_shipPropertiesGoInstance = GameObject.Instantiate(goAsset as GameObject);
                this.m_shipPropertiesGoInstance.SetActive(false);
                PrefabControllerCreater.CreateAllControllers(m_shipPropertiesGoInstance);
                this.m_shipPropertiesGoInstance.transform.SetParent(PropertyRootDummy, false);
            }
        }

        /// <summary>
        /// Same lazy one-time creation as the ship panel, for active equip.
        /// </summary>
        void CheckAndCreateActiveEquipmentPropertiesInstance()
        {
            if (m_activeEquipmentPropertiesGoInstance == null)
            {
                Object goAsset = GetAssetInContainer(m_activeEquipmentPropertiesAssetName);
                this.m_activeEquipmentPropertiesGoInstance = GameObject.Instantiate(goAsset as GameObject);
                this.m_activeEquipmentPropertiesGoInstance.SetActive(false);
                PrefabControllerCreater.CreateAllControllers(m_activeEquipmentPropertiesGoInstance);
                this.m_activeEquipmentPropertiesGoInstance.transform.SetParent(PropertyRootDummy, false);
            }
        }

        /// <summary>
        /// Same lazy one-time creation, for passive equip.
        /// </summary>
        void CheckAndCreatePassiveEquipmentPropertiesInstance()
        {
            if (m_passiveEquipmentPropertiesGoInstance == null)
            {
                Object goAsset = GetAssetInContainer(m_passiveEquipmentPropertiesAssetName);
                this.m_passiveEquipmentPropertiesGoInstance = GameObject.Instantiate(goAsset as GameObject);
                this.m_passiveEquipmentPropertiesGoInstance.SetActive(false);
                PrefabControllerCreater.CreateAllControllers(m_passiveEquipmentPropertiesGoInstance);
                this.m_passiveEquipmentPropertiesGoInstance.transform.SetParent(PropertyRootDummy, false);
            }
        }

        /// <summary>
        /// Same lazy one-time creation, for weapons.
        /// </summary>
        void CheckAndCreateWeaponPropertiesInstance()
        {
            if (m_weaponPropertiesGoInstance == null)
            {
                Object goAsset = GetAssetInContainer(m_weaponPropertiesAssetName);
                this.m_weaponPropertiesGoInstance = GameObject.Instantiate(goAsset as GameObject);
                this.m_weaponPropertiesGoInstance.SetActive(false);
                PrefabControllerCreater.CreateAllControllers(m_weaponPropertiesGoInstance);
                this.m_weaponPropertiesGoInstance.transform.SetParent(PropertyRootDummy, false);
            }
        }

        /// <summary>
        /// Same lazy one-time creation, for all three ammo kinds.
        /// </summary>
        void CheckAndCreateAmmonPropertiesInstance()
        {
            if (m_ammoPropertiesGoInstance == null)
            {
                Object goAsset = GetAssetInContainer(m_ammoPropertiesAssetName);
                this.m_ammoPropertiesGoInstance = GameObject.Instantiate(goAsset as GameObject);
                this.m_ammoPropertiesGoInstance.SetActive(false);
                PrefabControllerCreater.CreateAllControllers(m_ammoPropertiesGoInstance);
                this.m_ammoPropertiesGoInstance.transform.SetParent(PropertyRootDummy, false);
            }
        }

        /// <summary>
        /// Sets this object's RectTransform sizeDelta directly to the given size.
        /// </summary>
        void UpdateUISizeWithItemType(Vector2 viewPortSize)
        {
            var rectTrans = this.gameObject.GetComponent<RectTransform>();
            rectTrans.sizeDelta = viewPortSize;
        }

        /// <summary>
        /// Copies a caller-supplied dummy's world position and rect size onto the whole panel and
        /// onto PropertyRootDummy respectively; a null dummy leaves that rect unchanged.
        /// </summary>
        void UpdateUIRectWithRectDummy(RectTransform itemRectDummy = null, RectTransform propertyRectDummy = null)
        {
            var containerRectTrans = this.gameObject.GetComponent<RectTransform>();
            var propertyRectTrans = PropertyRootDummy.GetComponent<RectTransform>();
            if(itemRectDummy != null)
            {
                ReSetRect(containerRectTrans, itemRectDummy);
            }

            if(propertyRectDummy != null)
            {
                ReSetRect(propertyRectTrans, propertyRectDummy);
            }                    
        }

        /// <summary>
        /// Despite the parameter names, fromRect is the rect that changes: it takes toRect's world
        /// position and toRect's rect size.
        /// </summary>
        void ReSetRect(RectTransform fromRect,RectTransform toRect)
        {
            fromRect.transform.position = toRect.transform.position ;
            CommonUIUtil.SetRectTransformSize(fromRect, toRect.rect.size);
        }
        #endregion

        #region UI Events

        /// <summary>
        /// Records Characteristic as the tab and raises the change event only when a click actually
        /// switches tabs. Off events and re-selection of the current tab are ignored, which also
        /// silences the programmatic selection in SetDetailInfoUIMode.
        /// </summary>
        private void OnToggleCharacteristicValueChanged(bool isActive)
        {
            if (isActive)
            {
                if (m_currentTabType != DetailInfoTabType.Characteristic)
                {
                    m_currentTabType = DetailInfoTabType.Characteristic;
                    EventOnDetailInfoUITabChanged?.Invoke(DetailInfoTabType.Characteristic);
                }
            }
        }

        /// <summary>
        /// Same rule as the characteristic handler, for Assembling.
        /// </summary>
        private void OnToggleAssemblingValueChanged(bool isActive)
        {
            if (isActive)
            {
                if (m_currentTabType != DetailInfoTabType.Assembling)
                {
                    m_currentTabType = DetailInfoTabType.Assembling;
                    EventOnDetailInfoUITabChanged?.Invoke(DetailInfoTabType.Assembling);
                }
            }
        }

        /// <summary>
        /// Same rule, for Using.
        /// </summary>
        private void OnToggleUsingValueChanged(bool isActive)
        {
            if (isActive)
            {
                if (m_currentTabType != DetailInfoTabType.Using)
                {
                    m_currentTabType = DetailInfoTabType.Using;
                    EventOnDetailInfoUITabChanged?.Invoke(DetailInfoTabType.Using);
                }
            }
        }

        /// <summary>
        /// Same rule, for Properties.
        /// </summary>
        private void OnTogglePropertiesValueChanged(bool isActive)
        {
            if (isActive)
            {
                if (m_currentTabType != DetailInfoTabType.Properties)
                {
                    m_currentTabType = DetailInfoTabType.Properties;
                    EventOnDetailInfoUITabChanged?.Invoke(DetailInfoTabType.Properties);
                }
            }
        }

        /// <summary>
        /// Same rule, for Description.
        /// </summary>
        private void OnToggleDescriptionValueChanged(bool isActive)
        {
            if (isActive)
            {
                if (m_currentTabType != DetailInfoTabType.Description)
                {
                    m_currentTabType = DetailInfoTabType.Description;
                    EventOnDetailInfoUITabChanged?.Invoke(DetailInfoTabType.Description);
                }
            }
        }

        /// <summary>
        /// Same rule, for Talent.
        /// </summary>
        private void OnToggleTalentValueChanged(bool isActive)
        {
            if (isActive)
            {
                if (m_currentTabType != DetailInfoTabType.Talent)
                {
                    m_currentTabType = DetailInfoTabType.Talent;
                    EventOnDetailInfoUITabChanged?.Invoke(DetailInfoTabType.Talent);
                }
            }
        }

        /// <summary>
        /// Same rule, for Tech.
        /// </summary>
        private void OnToggleTechValueChanged(bool isActive)
        {
            if (isActive)
            {
                if (m_currentTabType != DetailInfoTabType.Tech)
                {
                    m_currentTabType = DetailInfoTabType.Tech;
                    EventOnDetailInfoUITabChanged?.Invoke(DetailInfoTabType.Tech);
                }
            }
        }

        /// <summary>
        /// Raised only for user-driven tab switches, with the new tab. Subscribers are expected to
        /// refresh the panel, since the handlers here only store the tab; Clear removes all
        /// subscribers.
        /// </summary>
        public event Action<DetailInfoTabType> EventOnDetailInfoUITabChanged;

        /// <summary>
        /// Forwards a pooled tech row's go-to click with its tech id to this controller's own
        /// subscribers.
        /// </summary>
        private void OnGotoTechButtonClick(int techId)
        {
            EventOnGotoTechButtonClick?.Invoke(techId);
        }

        /// <summary>
        /// None means no tab is requested; SetDetailInfoUIMode always replaces it with a tab the
        /// mode offers.
        /// </summary>
        public enum DetailInfoTabType
        {
            None,
            Characteristic,
            Assembling,
            Using,
            Properties,
            Description,
            Talent,
            Tech
        }

        /// <summary>
        /// Picked from the item type by InitTabStateWithItemType, or forced to ship mode by
        /// UpdateShipDetailInfo; it decides which toggles appear and which properties instance is
        /// used.
        /// </summary>
        public enum DetailInfoUIMode
        {
            ShowShipInfo,
            ShowWeaponInfo,
            ShowPassiveEquipInfo,
            ShowActiveEquipInfo,
            ShowAmmoInfo,
            ShowOnlyDescription
        }
        /// <summary>
        /// The as-cast gives null when the game's player context is a different type; the live
        /// talent path reads SelfShip through it.
        /// </summary>
        ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }
        #endregion

        #region UI Events

        /// <summary>
        /// Re-raised from OnGotoTechButtonClick with the clicked tech id; Clear does not remove its
        /// subscribers.
        /// </summary>
        public event Action<int> EventOnGotoTechButtonClick;

        #endregion
    }
}

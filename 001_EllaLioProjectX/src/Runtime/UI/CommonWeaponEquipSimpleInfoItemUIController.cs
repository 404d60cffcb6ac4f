/*
 * Fills one card in a ship's weapon and equipment slot UI with an item's icon, name, rank badges,
 * description, range, energy cost, cooldown, damage mix and extra properties. Callers pick one of
 * five public update methods by source: a station slot group, an in-space equip group, an in-space
 * weapon group, or a super weapon or super equip config. Each update method sets the type state
 * first and then hands off to shared private helpers that write straight into the bound widgets.
 * OnBindFiledsCompleted must run before any update, since it creates the item icon controller and
 * the property template controllers that those helpers use. Button clicks are passed on as
 * parameterless events, which Clear drops.
 */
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

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Holds no model state of its own: every update overwrites widgets directly, so any widget an
    /// update path does not touch keeps whatever an earlier update left in it.
    /// </summary>
    public class CommonWeaponEquipSimpleInfoItemUIController : UIControllerBase
    {
        protected List<string> m_equipDescBasePropertyValueList = new List<string>();

        [AutoBind("./TypeImages", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_weaponEquipTypeCtrl;
        [AutoBind("./IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_weaponEquipItemIcon;
        [AutoBind("./ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_itemDummy;
        /// <summary>
        /// Rank and sub-rank are shown or hidden through the parent objects of these images (the
        /// Tech and Quality nodes), not through the images themselves.
        /// </summary>
        [AutoBind("./Tech/RankImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_rankImage;
        [AutoBind("./Quality/SubRankImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_subRankImage;
        [AutoBind("./Quality/SubRankBgImage", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_subRankBGImageCtrl;
        [AutoBind("./Detail/TitleGroup/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_weaponEquipNameText;
        [AutoBind("./Detail/TotalDamageInfo/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_totalDamageValueText;
        [AutoBind("./Detail/DamageCompose/ElectronicDamage/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_electronicDamageText;
        [AutoBind("./Detail/DamageCompose/ElectronicDamage/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_electronicDamageProgressBar;
        [AutoBind("./Detail/DamageCompose/KineticDamage/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_kineticDamageText;
        [AutoBind("./Detail/DamageCompose/KineticDamage/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_kineticDamageProgressBar;
        [AutoBind("./Detail/DamageCompose/HeatDamage/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_heatDamageText;
        [AutoBind("./Detail/DamageCompose/HeatDamage/ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_heatDamageProgressBar;
        [AutoBind("./Detail/DamageCompose", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_damageGroup;

        [AutoBind("./Detail/Desc/DescText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_descText;

        /// <summary>
        /// Template row for the property lists; it is cloned under both the positive and the
        /// negative property roots when they need more rows than they already hold.
        /// </summary>
        [AutoBind("./Property", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_extraProperty;
        [AutoBind("./Detail/ExtraPropertiesTitle", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_extraPropertiesTitle;
        [AutoBind("./Detail/NegativeEffectTitle", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_negativePropertiesTitle;
        [AutoBind("./Detail/ExtraProperties", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_extraPropertiesRoot;
        [AutoBind("./Detail/NegativeEffectts", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_negativePropertiesRoot;
        [AutoBind("./Detail/RangeInfo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_maxFireRangeRoot;
        [AutoBind("./Detail/RangeInfo/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_maxFireRangeNameText;
        [AutoBind("./Detail/RangeInfo/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_maxFireRangeValueText;
        [AutoBind("./Detail/EnergyCost/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_energyCostValueText;
        [AutoBind("./Detail/CD/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_fireCDValueText;

        /// <summary>
        /// The names of these three button fields are passed as strings to SetButtonClickListener,
        /// so renaming a field without updating the matching string breaks its click hookup.
        /// </summary>
        [AutoBind("./Buttons/DetailButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_detailButton;
        [AutoBind("./Buttons/UnloadButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_unloadButton;
        [AutoBind("./Buttons/ChangeButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_changeButton;
        /// <summary>
        /// Bound to the ChangeButton's BetterGroup child; nothing in this class sets its state, so
        /// it is left for callers to drive.
        /// </summary>
        [AutoBind("./Buttons/ChangeButton/BetterGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ButtonRecommendUIState;

        /// <summary>
        /// Key looked up in the asset container to get the shared item icon prefab that is
        /// instantiated under m_itemDummy.
        /// </summary>
        protected static string CommonItemAssetName = "CommonItemUIPrefab";
        /// <summary>
        /// Created once in OnBindFiledsCompleted; the station, in-space equip and in-space weapon
        /// updates draw the icon through it, while the two super slot updates set
        /// m_weaponEquipItemIcon instead.
        /// </summary>
        protected CommonItemIconUIController m_itemCtrl;

        protected override void OnBindFiledsCompleted()
        {
            SetButtonClickListener("m_detailButton", OnDetailButtonClick);
            SetButtonClickListener("m_unloadButton", OnUnloadButtonClick);
            SetButtonClickListener("m_changeButton", OnReplaceButtonClick);

            // Controllers are built on the property template here, before any clone of it is made,
            // because the list builders read CharacteristicItemUIController straight off each
            // clone.
            m_extraProperty.GetComponent<PrefabControllerCreater>().CreateAllControllers(true);

            var itemAsset = GetAssetInContainer<GameObject>(CommonItemAssetName);
            GameObject newItemGo = GameObject.Instantiate(itemAsset);
            // Passing false keeps the prefab's local layout relative to the dummy instead of its
            // world position.
            newItemGo.transform.SetParent(m_itemDummy, false);
            // The icon controller only exists after this call, so the GetComponentInChildren
            // lookup below must follow it.
            PrefabControllerCreater.CreateAllControllers(newItemGo);
            m_itemCtrl = newItemGo.GetComponentInChildren<CommonItemIconUIController>();
            m_itemCtrl.Init(false);

            // The base call comes last, after the icon controller and templates are ready.
            base.OnBindFiledsCompleted();
        }

        public void UpdateShipStaticSlotGroupSimpleInfo(LBStaticWeaponEquipSlotGroup group, bool isFlagShip, Dictionary<string, UnityEngine.Object> resDict)
        {
            // The slot group's in-space view supplies the config for rank, damage totals and the
            // range, energy and cooldown values.
            var inSpaceGroup = group.InSpaceGroup as LBFakeInspaceWeaponEquipGroup;
            var itemTypeStr = group.GetItemType();
            var itemConf = ClientStoreItemBaseHelper.GetItemConfigData(itemTypeStr, group.GetItemConfId());

            //set itemIcon.
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(group.GetItemType(),
                itemConf, group.GetItemIsBind(), group.GetItemIsFreezing(), m_itemCtrl, resDict);
            //Rank And SubRank
            SetRankAndSubRankInfo(inSpaceGroup.GetConfInfo<object>(), resDict);

            // Three layouts follow: weapons get damage total and mix, launchable equips get
            // description, range and extra properties, and any other item is treated as passive
            // and gets only name and extra properties.
            if (group.IsWeapon())
            {
                m_weaponEquipTypeCtrl.SetToUIStateExtra("Weapon");
                m_weaponEquipNameText.text = GameManager.Instance.StringTableManager.
                    GetStringInDefaultStringTable(group.GetConfInfo<ConfigDataWeaponInfo>().NameStrKey);

                m_totalDamageValueText.text = StringFormatUtil.ConvertFloatToRoundedIntString(inSpaceGroup.CalcWaveGroupDamage());

                // Weapons reach SetGroupBasicInfo with the group's own IsEquip flag, which decides
                // between the weapon range row and the equip range rule.
                SetGroupBasicInfo(inSpaceGroup, inSpaceGroup.IsEquip(), inSpaceGroup.GetConfInfo<object>(), isFlagShip);

                SetDamageComposeInStation(group);
            }
            else if (group.IsLaunchableEquip())
            {
                var equipInfo = group.GetConfInfo<ConfigDataShipEquipInfo>();
                m_weaponEquipTypeCtrl.SetToUIStateExtra("Equip");

                m_weaponEquipNameText.text = GameManager.Instance.StringTableManager.
                    GetStringInDefaultStringTable(equipInfo.NameStrKey);

                m_descText.text = CommonPropertyUtil.GetEquipDescDynamicPropertyString(group.InSpaceGroup as LBFakeInspaceWeaponEquipGroup);

                SetGroupBasicInfo(inSpaceGroup, inSpaceGroup.IsEquip(), inSpaceGroup.GetConfInfo<object>(), isFlagShip);

                SetExtraProperties(equipInfo);
            }
            else//passivity equip
            {
                var equipInfo = group.GetConfInfo<ConfigDataShipEquipInfo>();
                m_weaponEquipTypeCtrl.SetToUIStateExtra("PassivityEquip");

                m_weaponEquipNameText.text = GameManager.Instance.StringTableManager.
                    GetStringInDefaultStringTable(equipInfo.NameStrKey);

                SetExtraProperties(equipInfo);
            }
        }

        /// <summary>
        /// Sets up an in-space equip card: it always passes isEquip as true to SetGroupBasicInfo
        /// and reads bind and freeze flags from the group's matching station group.
        /// </summary>
        public void UpdateShipInSpaceEquipSlotSimpleInfo(LBEquipGroupBase group, bool isFlagShip, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_weaponEquipTypeCtrl.SetToUIStateExtra("Equip");

            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Equip,
                group.GetConfInfo(), group.GetStaticWeaponEquipGroup().GetItemIsBind(),
                group.GetStaticWeaponEquipGroup().GetItemIsFreezing(), m_itemCtrl, resDict);

            var groupCfg = group.GetConfInfo();
            m_weaponEquipNameText.text = GameManager.Instance.StringTableManager.
                GetStringInDefaultStringTable(groupCfg.NameStrKey);
            m_descText.text = CommonPropertyUtil.GetEquipDescDynamicPropertyString(group);

            // Rank badges are hidden for the default booster and default repairer slot types and
            // shown from the config for every other slot.
            SetRankAndSubRankInfo(groupCfg, resDict, group.GetEquipSlotType() == ShipEquipSlotType.ShipEquipSlotType_DefaultBooster
                || group.GetEquipSlotType() == ShipEquipSlotType.ShipEquipSlotType_DefaultRepairer);

            SetGroupBasicInfo(group, true, group.GetConfInfo(), isFlagShip);
            SetExtraProperties(groupCfg);
        }

        /// <summary>
        /// Sets up an in-space weapon card; it passes isEquip as false, so the range row is always
        /// shown and the energy cost is never treated as a percentage.
        /// </summary>
        public void UpdateShipInSpaceWeaponSlotSimpleInfo(LBWeaponGroupBase group, bool isFlagShip, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_weaponEquipTypeCtrl.SetToUIStateExtra("Weapon");

            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(StoreItemType.StoreItemType_Weapon,
                group.GetConfInfo(), group.GetStaticWeaponEquipGroup().GetItemIsBind(),
                group.GetStaticWeaponEquipGroup().GetItemIsFreezing(), m_itemCtrl, resDict);

            m_weaponEquipNameText.text = GameManager.Instance.StringTableManager.
                GetStringInDefaultStringTable(group.GetConfInfo().NameStrKey);

            m_totalDamageValueText.text = StringFormatUtil.ConvertFloatToRoundedIntString(group.CalcWaveGroupDamage());

            SetRankAndSubRankInfo(group.GetConfInfo(), resDict);
            SetGroupBasicInfo(group, false, group.GetConfInfo(), isFlagShip);
            SetDamageComposeInSpace(group);
        }

        /// <summary>
        /// Super weapons do not use the shared item icon controller; the sprite is fetched from
        /// resDict by a full path built from the Item image folder and the config's icon path.
        /// </summary>
        public void UpdateShipSuperWeaponSlotSimpleInfo(ConfigDataSuperWeaponInfo superWeaponInfo, ConfigDataSpaceShipInfo shipConfInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_weaponEquipTypeCtrl.SetToUIStateExtra("SuperWeapon");
            string itemIconResPath = CommonLogicUtil.GetIconSpriteResFullPath(
                "Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", superWeaponInfo.IconResPath);
            m_weaponEquipItemIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, itemIconResPath);

            m_descText.text = ShipUIHelper.GetSuperWeaponDescString(superWeaponInfo, shipConfInfo);
            // Name lookup here goes through ConfigDataHelper's string table provider instead of
            // GameManager's string table manager used by the other update methods.
            m_weaponEquipNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(superWeaponInfo.NameStrKey);

            // Rank and sub-rank are always hidden for super slots, and range, cost, cooldown and
            // damage are not touched.
            SetRankAndSubRankInfo(superWeaponInfo, resDict, true);
        }

        /// <summary>
        /// Works like the super weapon update, but the description comes only from the ship config
        /// and not from the equip config.
        /// </summary>
        public void UpdateShipSuperEquipSlotSimpleInfo(ConfigDataShipSuperEquipInfo superEquipInfo, ConfigDataSpaceShipInfo shipConfInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_weaponEquipTypeCtrl.SetToUIStateExtra("SuperWeapon");
            string itemIconResPath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Item/", superEquipInfo.IconResPath);
            m_weaponEquipItemIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, itemIconResPath);

            m_descText.text = ShipUIHelper.GetSuperEquipDescString(shipConfInfo);
            m_weaponEquipNameText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(superEquipInfo.NameStrKey);

            SetRankAndSubRankInfo(superEquipInfo, resDict, true);
        }

        /// <summary>
        /// Looks up the loaded ammo config from the in-space group's ammo type and id, then lets
        /// SetDamageCompose read its damage split for the weapon's category.
        /// </summary>
        private void SetDamageComposeInSpace(LBWeaponGroupBase group)
        {
            var ammoId = group.GetAmmoConfId();
            var ammoType = group.GetAmmoType();
            var ammoInfo = ClientStoreItemBaseHelper.GetItemConfigData(ammoType, ammoId);

            var weaponCategory = group.GetWeaponCategory();
            SetDamageCompose(ammoInfo, weaponCategory);
        }

        /// <summary>
        /// Same lookup as the in-space variant, but reads ammo type, id and category from the
        /// station slot group.
        /// </summary>
        private void SetDamageComposeInStation(LBStaticWeaponEquipSlotGroup group)
        {
            var ammoId = group.GetAmmoConfId();
            var ammoType = group.GetAmmoType();
            var ammoInfo = ClientStoreItemBaseHelper.GetItemConfigData(ammoType, ammoId);

            var weaponCategory = group.GetWeaponCategory();
            SetDamageCompose(ammoInfo, weaponCategory);
        }

        /// <summary>
        /// Shows the kinetic, heat and electronic share of a weapon's damage as percentage text and
        /// bar fills; with null config the whole group is hidden and its texts are left as they
        /// were.
        /// </summary>
        private void SetDamageCompose(object configData, WeaponCategory weaponCategory)
        {
            if (configData == null)
            {
                UnityUtil.SetGameObjectActive(m_damageGroup, false);
                return;
            }

            UnityUtil.SetGameObjectActive(m_damageGroup, true);
            List<float> damseComposeList = new List<float>();
            // The weapon category decides which config type the object is read as; a category not
            // listed keeps the empty list, so all three shares show as zero.
            switch (weaponCategory)
            {
                case WeaponCategory.WeaponCategory_Railgun:
                case WeaponCategory.WeaponCategory_Plasma:
                case WeaponCategory.WeaponCategory_Cannon:
                case WeaponCategory.WeaponCategory_Laser:
                    damseComposeList = (configData as ConfigDataAmmoInfo).DamageComposeList;
                    break;
                case WeaponCategory.WeaponCategory_Drone:
                    damseComposeList = (configData as ConfigDataDroneInfo).DamageComposeList;
                    break;
                case WeaponCategory.WeaponCategory_Missile:
                    damseComposeList = (configData as ConfigDataMissileInfo).DamageComposeList;
                    break;
            }

            float hotDamage = 0;
            float electronicDamage = 0;
            float kineticDamage = 0;

            if (damseComposeList != null && damseComposeList.Count > 0)
            {
                // Index 0 is the kinetic share and index 1, if present, the heat share; a
                // one-entry list leaves heat at zero.
                kineticDamage = damseComposeList[0];

                if (damseComposeList.Count > 1)
                {
                    hotDamage = damseComposeList[1];
                }

                // Electronic is whatever remains of 1 after kinetic and heat, worked in
                // ten-thousandths with truncation; for example kinetic 0.5 and heat 0.25 give
                // (10000 - 5000 - 2500) / 10000 = 0.25.
                electronicDamage = (10000 - (int)(kineticDamage * 10000f)
                    - (int)(hotDamage * 10000f)) / 10000f;
            }

            m_heatDamageText.text = StringFormatUtil.ConvertFloatToPercentageString(hotDamage);
            // Each share is used as a fill amount directly, so shares are expected in the 0 to 1
            // range.
            m_heatDamageProgressBar.fillAmount = hotDamage;

            m_electronicDamageText.text = StringFormatUtil.ConvertFloatToPercentageString(electronicDamage);
            m_electronicDamageProgressBar.fillAmount = electronicDamage;

            m_kineticDamageText.text = StringFormatUtil.ConvertFloatToPercentageString(kineticDamage);
            m_kineticDamageProgressBar.fillAmount = kineticDamage;
        }

        /// <summary>
        /// Writes the range row, energy cost and cooldown for a group; isEquip picks the range rule
        /// and whether a percentage cost is possible, and isFlagShip picks fuel cost over energy
        /// cost.
        /// </summary>
        private void SetGroupBasicInfo(LBWeaponEquipGroupBase group, bool isEquip, object configInfo, bool isFlagShip)
        {
            bool isEnergyCostPercentage = false;
            // Weapons always show the range row with the weapon range title and the group's
            // maximum fire range.
            if (!isEquip)
            {
                m_maxFireRangeRoot.gameObject.SetActive(true);
                m_maxFireRangeNameText.text = ClientStoreItemEquipHelper.GetEquipRangeTitleStr(StoreItemType.StoreItemType_Weapon, configInfo);
                m_maxFireRangeValueText.text = StringFormatUtil.ConvertDistanceFloatWithUnitToString(group.GetFireRangeMax());
            }
            else
            {
                // Equips show the range row only when the equip helper says the config has a range
                // to show; otherwise the row is hidden.
                if (ClientStoreItemEquipHelper.IsShowEquipRange(StoreItemType.StoreItemType_Equip, configInfo))
                {
                    m_maxFireRangeRoot.gameObject.SetActive(true);
                    m_maxFireRangeNameText.text = ClientStoreItemEquipHelper.GetEquipRangeTitleStr(StoreItemType.StoreItemType_Equip, configInfo);
                    m_maxFireRangeValueText.text = StringFormatUtil.ConvertDistanceFloatWithUnitToString(group.GetFireRangeMax());
                }
                else
                {
                    m_maxFireRangeRoot.gameObject.SetActive(false);
                }

                // The cost value itself is discarded; this call is made only for its out flag
                // saying whether the equip's cost is a percentage.
                ClientStoreItemEquipHelper.GetLaunchEnergyCost(StoreItemType.StoreItemType_Equip, configInfo, out isEnergyCostPercentage);
            }

            // Only the equip branch can set this flag, so weapons always fall through to the flat
            // fuel or energy cost below.
            if (isEnergyCostPercentage)
            {
                // The percentage comes from the group's computed property chosen by the equip's
                // config ID, which requires configInfo to be a ConfigDataShipEquipInfo here.
                PropertiesId propId = LBStaticWeaponEquipSlotGroup.GetPropertiesIdForEnergyPercentCostFinal(StoreItemType.StoreItemType_Equip, (configInfo as ConfigDataShipEquipInfo).ID);
                m_energyCostValueText.text = StringFormatUtil.ConvertFloatToPercentageString(group.CalcPropertiesById(propId));
                // An undefined property id means the config marks a percentage cost but no
                // property is mapped for it, so an error with the equip id is logged.
                if(propId == PropertiesId.__Undefined)
                    Debug.LogError($"配置错误,该装备不使用能耗半分比计算，但配置未百分比。装备id：{(configInfo as ConfigDataShipEquipInfo).ID}");
            }
            else
            {
                if (isFlagShip)
                {
                    // Flagships show launch fuel cost in place of energy cost, rounded to a whole
                    // number with no digit grouping style.
                    m_energyCostValueText.text = StringFormatUtil.ConvertFloatToRoundedIntString(group.CalcLaunchFuelCost(), 0,DigitFormatUtil.DigitFormatType.None);
                }
                else
                {
                    m_energyCostValueText.text = StringFormatUtil.ConvertFloatToRoundedIntString(group.CalcLaunchEnergyCost(), 0, DigitFormatUtil.DigitFormatType.None);
                }
            }

            // The group cooldown is divided by 1000 before the seconds formatter, so a value of
            // 2500 is shown as 2.5.
            m_fireCDValueText.text = StringFormatUtil.ConvertTimeFloatWithSecondUnitToString((float)group.CalcGroupCD() / 1000);
        }

        /// <summary>
        /// Splits the equip's configured properties into positive and negative lists, each with its
        /// own title and row container shown only when it has entries.
        /// </summary>
        private void SetExtraProperties(ConfigDataShipEquipInfo configInfo)
        {
            // With no configured properties, all four property objects are hidden and existing
            // rows under the roots are left as they were.
            if (configInfo.PropertiesList.Count > 0)
            {
                List<PropertyValueStringPair> infoList = new List<PropertyValueStringPair>();
                List<PropertyValueStringPair> infoNegativeList = new List<PropertyValueStringPair>();
                foreach (var prop in configInfo.PropertiesList)
                {
                    var propConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataPropertiesInfo(prop.Id);
                    // Properties with no config entry or marked not visible are skipped, so a
                    // non-empty property list can still leave both sections hidden.
                    if(propConf != null && propConf.Visiable)
                    {
                        if (propConf.IsNegative)
                        {
                            var propertyhName = CommonPropertyUtil.GetPropertyNameById(propConf.ID);
                            var propertyValueFormat = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(propConf.ID, prop.Value);
                            infoNegativeList.Add(new PropertyValueStringPair(propertyhName, propertyValueFormat));
                        }
                        else
                        {
                            var propertyhName = CommonPropertyUtil.GetPropertyNameById(propConf.ID);
                            var propertyValueFormat = CommonPropertyUtil.GetPropertyValueFormatStrByIdAndBaseValue(propConf.ID, prop.Value);
                            infoList.Add(new PropertyValueStringPair(propertyhName, propertyValueFormat));
                        }
                    }
                }
                // Visibility is set before the rows are built, so a section with no entries ends
                // up hidden, while its list builder still deactivates its old rows.
                UnityUtil.SetGameObjectActive(m_extraPropertiesTitle, infoList.Count != 0);
                UnityUtil.SetGameObjectActive(m_extraPropertiesRoot.gameObject, infoList.Count != 0);
                UnityUtil.SetGameObjectActive(m_negativePropertiesTitle, infoNegativeList.Count != 0);
                UnityUtil.SetGameObjectActive(m_negativePropertiesRoot.gameObject, infoNegativeList.Count != 0);
                CreateNormalPropertiesItemListWithInfo(infoList);
                CreateNegativePropertiesItemListWithInfo(infoNegativeList);
            }
            else
            {
                m_extraPropertiesTitle.SetActive(false);
                m_extraPropertiesRoot.gameObject.SetActive(false);
                m_negativePropertiesTitle.SetActive(false);
                m_negativePropertiesRoot.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Reuses rows already under the positive root, including inactive ones, in order, clones
        /// the template for any extra, and hides leftovers; for example 3 cached rows and 5 entries
        /// reuse 3 and clone 2, while 5 cached rows and 2 entries reuse 2 and hide 3.
        /// </summary>
        private void CreateNormalPropertiesItemListWithInfo(List<PropertyValueStringPair> infoList)
        {
            var cacheItemArr = m_extraPropertiesRoot.gameObject.GetComponentsInChildren<CharacteristicItemUIController>(true);
            int i = 0;
            for (; i < infoList.Count; i++)
            {
                CharacteristicItemUIController ctrl = null;
                if (i < cacheItemArr.Length)
                {
                    ctrl = cacheItemArr[i];
                    ctrl.gameObject.SetActive(true);
                    // A reused row is moved to sibling index i + 1, so one sibling stays ahead of
                    // the list and rows follow the order of infoList.
                    ctrl.transform.SetSiblingIndex(i + 1);
                }
                else
                {
                    // New rows are cloned from the template, which carries the controllers created
                    // in OnBindFiledsCompleted, and are added after every existing child.
                    var newItemGo = GameObject.Instantiate(m_extraProperty);
                    newItemGo.transform.SetParent(m_extraPropertiesRoot, false);
                    newItemGo.SetActive(true);
                    newItemGo.transform.SetAsLastSibling();
                    ctrl = newItemGo.GetComponent<CharacteristicItemUIController>();
                }

                var iconValuePair = infoList[i];

                ctrl.SetCharacteristicProfitValue(iconValuePair.Value);
                ctrl.SetCharacteristicName(iconValuePair.PropertyName);
            }

            // Continues from where the fill loop stopped, so only cached rows beyond the new entry
            // count are hidden; they stay in place for reuse on a later update.
            for (; i < cacheItemArr.Length; i++)
            {
                cacheItemArr[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Same reuse, clone and hide pass as the positive list, but under the negative root; it
        /// clones the same template, so both lists use one row layout.
        /// </summary>
        private void CreateNegativePropertiesItemListWithInfo(List<PropertyValueStringPair> infoList)
        {
            var cacheItemArr = m_negativePropertiesRoot.gameObject.GetComponentsInChildren<CharacteristicItemUIController>(true);
            int i = 0;
            for (; i < infoList.Count; i++)
            {
                CharacteristicItemUIController ctrl = null;
                if (i < cacheItemArr.Length)
                {
                    ctrl = cacheItemArr[i];
                    ctrl.gameObject.SetActive(true);
                    ctrl.transform.SetSiblingIndex(i + 1);
                }
                else
                {
                    var newItemGo = GameObject.Instantiate(m_extraProperty);
                    newItemGo.transform.SetParent(m_negativePropertiesRoot, false);
                    newItemGo.SetActive(true);
                    newItemGo.transform.SetAsLastSibling();
                    ctrl = newItemGo.GetComponent<CharacteristicItemUIController>();
                }

                var iconValuePair = infoList[i];

                ctrl.SetCharacteristicProfitValue(iconValuePair.Value);
                ctrl.SetCharacteristicName(iconValuePair.PropertyName);
            }

            for (; i < cacheItemArr.Length; i++)
            {
                cacheItemArr[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows or hides the Tech and Quality containers from the item's rank and sub-rank,
        /// loading badge sprites from resDict; hideRankAndSubRank hides both and skips all lookups.
        /// </summary>
        private void SetRankAndSubRankInfo(object itemConfig, Dictionary<string, UnityEngine.Object> resDict, bool hideRankAndSubRank = false)
        {
            if (hideRankAndSubRank)
            {
                m_rankImage.transform.parent.gameObject.SetActive(false);
                m_subRankImage.transform.parent.gameObject.SetActive(false);
                return;
            }
            //Rank
            var rankLevel = ClientStoreItemBaseHelper.GetItemRankLevel(itemConfig);
            // A rank of None hides only the rank container, and the sub-rank is still handled on
            // its own below.
            if (rankLevel == RankType.RankType_None)
            {
                m_rankImage.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                m_rankImage.transform.parent.gameObject.SetActive(true);
                var rankLevelIconResPath = ClientStoreItemBaseHelper.GetItemRankLevelResFullPathWithoutShadow(rankLevel);
                m_rankImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, rankLevelIconResPath);
            }

            //SubRank
            var subRankLevel = ClientStoreItemBaseHelper.GetItemSubRankLevel(itemConfig);
            if (subRankLevel == SubRankType.SubRankType_None)
            {
                m_subRankImage.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                m_subRankImage.transform.parent.gameObject.SetActive(true);
                var subRankLevelIconResPath = ClientStoreItemBaseHelper.GetItemSubRankLevelResFullPathWithOutShadow(subRankLevel);
                m_subRankImage.sprite = CommonUIUtil.GetSpriteFromCache(resDict, subRankLevelIconResPath);
                // The sub-rank background switches to a named state derived from the sub-rank
                // type, so each sub-rank value needs a matching state on that controller.
                m_subRankBGImageCtrl.SetToUIStateExtra(StringFormatUtil.GetSubRankStateNameByType(subRankLevel), false);
            }
        }

        /// <summary>
        /// Drops all subscribers from the three click events before base cleanup, so handlers from
        /// an earlier owner are not called once the card is reused.
        /// </summary>
        public override void Clear()
        {
            EventOnDetailButtonClick = null;
            EventOnReplaceButtonClick = null;
            EventOnUnloadButtonClick = null;

            base.Clear();
        }

        /// <summary>
        /// Raised with no arguments when the detail, unload or change buttons are clicked; only one
        /// card is shown per controller, so the handler already knows the slot.
        /// </summary>
        public event Action EventOnDetailButtonClick;
        public event Action EventOnUnloadButtonClick;
        public event Action EventOnReplaceButtonClick;

        /// <summary>
        /// The clicked controller passed by the listener is ignored, and nothing is raised when no
        /// handler is subscribed.
        /// </summary>
        private void OnDetailButtonClick(UIControllerBase ctrl)
        {
            EventOnDetailButtonClick?.Invoke();
        }

        private void OnUnloadButtonClick(UIControllerBase ctrl)
        {
            EventOnUnloadButtonClick?.Invoke();
        }

        private void OnReplaceButtonClick(UIControllerBase ctrl)
        {
            EventOnReplaceButtonClick?.Invoke();
        }
    }
}

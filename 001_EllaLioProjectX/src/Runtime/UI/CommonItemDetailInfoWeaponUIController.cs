/*
 * Fills a weapon's detail panel from its ConfigDataWeaponInfo, and can compare it with a second
 * item. UpdateWeaponPropertiesUI is the entry point. It reads the weapon category, switches
 * WeaponStateCtrl to a matching layout, and fills only the capability rows that belong to that
 * layout. Each row shows the displayed item's value and passes "compare minus displayed" to the
 * inherited UpdateArrowWithChangeValue, or 0 when there is no compare item. The base-data rows and
 * the inherited property list are then filled for every category. OnBindFiledsCompleted must run
 * first, because it builds the property-item template and the dynamic list those later steps use.
 */
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using IL;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Inherits the equipped-effect list handling from CommonItemDetailInfoHasEquipedEffectUIBase.
    /// This class adds the weapon-specific rows. Every method first reads its own static
    /// DelegateBridge field; when that field is non-null, the call and its arguments go to the
    /// bridge and the local body is skipped entirely.
    /// </summary>
    internal class CommonItemDetailInfoWeaponUIController : CommonItemDetailInfoHasEquipedEffectUIBase
    {
        /// <summary>
        /// AutoBind paths are relative to this object's root. PropertyItemRoot is the container
        /// that OnBindFiledsCompleted hands to PrepareDynamicPropertyGoList, so the weapon's
        /// PropertiesList entries are laid out under it.
        /// </summary>
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/EquipedEffect", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject PropertyItemRoot;
        /// <summary>
        /// Bound to the root itself ("./"). Its UI state is switched by name to "RailGun", "Laser",
        /// "Missile" or "Drone", depending on which category branch runs.
        /// </summary>
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController WeaponStateCtrl;
        /// <summary>
        /// Ammo cost row: a value text plus a down/up arrow pair. UpdateAmmoCost writes it from
        /// CalAmmoCost.
        /// </summary>
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/AmmoCostInfo/ValueText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text AmmoCost;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/AmmoCostInfo/ArrowDown", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AmmoCostDownArrow;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/AmmoCostInfo/ArrowUp", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AmmoCostUpArrow;
        /// <summary>
        /// One-group damage row, filled only in the RailGun and Laser layouts, from
        /// ClientStoreItemWeaponHelper.GetWaveGroupDamage.
        /// </summary>
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/DPHInfo/ValueText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text OneGroupDamageNumber;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/DPHInfo/ArrowDown", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject OneGroupDamageDownArrow;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/DPHInfo/ArrowUp", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject OneGroupDamageUpArrow;
        /// <summary>
        /// Launch-number row. It is filled in the Missile and Drone layouts with the TurretCount ×
        /// UnitCount × WaveCountInWaveGroup product from CalAmmoCost.
        /// </summary>
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/LaunchNumber/ValueText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text OneGroupLaunchNumber;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/LaunchNumber/ArrowDown", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject OneGroupLaunchDownArrow;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/LaunchNumber/ArrowUp", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject OneGroupLaunchUpArrow;
        /// <summary>
        /// Interval row used by the RailGun, Laser and Missile layouts. Its value is
        /// CD4NextWaveGroup divided by 1000.
        /// </summary>
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/IntervalInfo/ValueText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text CD4NextWaveNumber;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/IntervalInfo/ArrowDown", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CD4NextWaveDownArrow;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/IntervalInfo/ArrowUp", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CD4NextWaveUpArrow;
        /// <summary>
        /// Drone interval row. It reads the same CD4NextWaveGroup field as the interval row above,
        /// but is written only in the Drone layout.
        /// </summary>
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/DroneIntervalInfo/ValueText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text CD4NextWaveDroneNumber;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/DroneIntervalInfo/ArrowDown", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CD4NextWaveDroneDownArrow;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/DroneIntervalInfo/ArrowUp", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CD4NextWaveDroneUpArrow;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/CriticalChanceInfo/ValueText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text CriticalNumber;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/CriticalChanceInfo/ArrowDown", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CriticalDownArrow;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/CriticalChanceInfo/ArrowUp", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CriticalUpArrow;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/AccuracyInfo/ValueText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text AccuracyNumber;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/AccuracyInfo/ArrowDown", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AccuracyDownArrow;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/AccuracyInfo/ArrowUp", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AccuracyUpArrow;
        /// <summary>
        /// Drone amount row. UpdateDroneSize fills it from the config's AmmoClipSize field, not
        /// from a separate drone field.
        /// </summary>
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/DroneAmountInfo/ValueText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text DroneSizeNumber;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/DroneAmountInfo/ArrowDown", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject DroneSizeDownArrow;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/DroneAmountInfo/ArrowUp", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject DroneSizeUpArrow;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/DurationModifyInfo/ValueText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text DroneFightTimeNumber;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/DurationModifyInfo/ArrowDown", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject DroneFightTimeDownArrow;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/DurationModifyInfo/ArrowUp", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject DroneFightTimeUpArrow;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/RangeInfo/ValueText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text FireRangeMaxNumber;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/RangeInfo/ArrowDown", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject FireRangeMaxDownArrow;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/RangeInfo/ArrowUp", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject FireRangeMaxUpArrow;
        /// <summary>
        /// Magazine row, filled from AmmoClipSize in every layout except Drone.
        /// </summary>
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/MagazineInfo/ValueText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text AmmoClipSizeNumber;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/MagazineInfo/ArrowDown", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AmmoClipSizeDownArrow;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/MagazineInfo/ArrowUp", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AmmoClipSizeUpArrow;
        /// <summary>
        /// Aiming row. It shows a configurable constant divided by FireCtrlAccuracy, not the raw
        /// config value.
        /// </summary>
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/AimingInfo/ValueText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text FireCtrlAccuracyNumber;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/AimingInfo/ArrowDown", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject FireCtrlAccuracyDownArrow;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/AimingInfo/ArrowUp", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject FireCtrlAccuracyUpArrow;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/EnergyConsumeInfo/ValueText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text LaunchCostEnergyNumber;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/EnergyConsumeInfo/ArrowDown", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject LaunchCostEnergyDownArrow;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/EnergyConsumeInfo/ArrowUp", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject LaunchCostEnergyUpArrow;
        /// <summary>
        /// Base-data texts. For TechLevelValue and QualityRankValue, the parent object of the text
        /// is hidden when no string key is found, so the whole row disappears rather than showing
        /// an empty value.
        /// </summary>
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/BasedataPanel/TechLevel/ValueText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text TechLevelValue;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/BasedataPanel/QualityRank/ValueText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text QualityRankValue;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/BasedataPanel/PackedSize/ValueText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text PackedSizeNumber;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/BasedataPanel/SizeType/ValueText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text SizeTypeText;
        /// <summary>
        /// Tracking-speed arrows, root and value. UpdateTradeSpeed fills them from
        /// TransverseVelocity. The root is bound but not toggled by the code here.
        /// </summary>
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/TrackingSpeed/ArrowUp", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TradeSpeedArrowUp;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/TrackingSpeed/ArrowDown", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TradeSpeedArrowDown;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/TrackingSpeed", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TradeSpeedRoot;
        [EllaLio.ZendaNex.Runtime.Prefab.AutoBind("./Viewport/Content/CapabilityPanel/TrackingSpeed/ValueText", EllaLio.ZendaNex.Runtime.Prefab.AutoBindAttribute.InitState.NotInit, false)]
        public Text TradeSpeedValueText;
        /// <summary>
        /// Asset name looked up in the container when the template clone is made. Changing it
        /// changes which prefab is cloned for each equipped-effect entry.
        /// </summary>
        public string m_propertyUIPrefabAssetName = "PropertyItem";
        /// <summary>
        /// One bridge per overridable method. While a field is null, the local body of its method
        /// runs.
        /// </summary>
        static DelegateBridge __Hotfix_OnBindFiledsCompleted;
        static DelegateBridge __Hotfix_UpdateWeaponPropertiesUI;
        static DelegateBridge __Hotfix_UpdateCommonUI;
        static DelegateBridge __Hotfix_UpdateRailgunAndPlasmaUI;
        static DelegateBridge __Hotfix_UpdateLaserUI;
        static DelegateBridge __Hotfix_UpdateMissileLancherUI;
        static DelegateBridge __Hotfix_UpdateDronrLancherUI;
        static DelegateBridge __Hotfix_UpdateFireCtrlAccuracy;
        static DelegateBridge __Hotfix_UpdateAmmonClipSize;
        static DelegateBridge __Hotfix_UpdateOneGroupDamage;
        static DelegateBridge __Hotfix_UpdateCD4NextWaveGroupValue;
        static DelegateBridge __Hotfix_UpdateCD4NextWaveDroneValue;
        static DelegateBridge __Hotfix_UpdateDroneSize;
        static DelegateBridge __Hotfix_UpdateCriticalValue;
        static DelegateBridge __Hotfix_UpdateFireRaneMaxValue;
        static DelegateBridge __Hotfix_UpdateLaunchCostEnergy;
        static DelegateBridge __Hotfix_UpdateAmmoCost;
        static DelegateBridge __Hotfix_UpdateLaunchNumber;
        static DelegateBridge __Hotfix_UpdateTradeSpeed;
        static DelegateBridge __Hotfix_CalAmmoCost;

        /// <summary>
        /// Runs once the AutoBind fields are set. It prepares the shared template and dynamic list
        /// that UpdatePropertyList later fills.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            DelegateBridge hotfix = __Hotfix_OnBindFiledsCompleted;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp1(this);
            }
            else
            {
                // Set before the base call runs, so the value is already in place while the base
                // binding logic executes.
                this.AutoInitLocalizedString = true;
                base.OnBindFiledsCompleted();
                // The asset is looked up on every call, even when the template already exists and
                // the result goes unused.
                GameObject assetInContainer = this.GetAssetInContainer<GameObject>(this.m_propertyUIPrefabAssetName);
                // The template is cloned only while PropertyItemPrefab is null, so repeat calls
                // reuse the first clone instead of stacking more under this transform.
                if (this.PropertyItemPrefab == null)
                {
                    this.PropertyItemPrefab = UnityEngine.Object.Instantiate<GameObject>(assetInContainer);
                    // The clone stays inactive because it only serves as a template. Entries
                    // derived from it are produced by the base list logic.
                    this.PropertyItemPrefab.SetActive(false);
                    // The false argument makes the clone keep its local position, rotation and
                    // scale under the new parent instead of preserving its world placement.
                    this.PropertyItemPrefab.transform.SetParent(base.transform, false);
                    // Controllers are attached to the template before any copy is made from it, so
                    // every entry derived from it carries them.
                    PrefabControllerCreater.CreateAllControllers(this.PropertyItemPrefab);
                }
                // Passes the root that holds the entries, null and the count 3 to the base list
                // setup. It runs after the template exists because the base uses that template.
                base.PrepareDynamicPropertyGoList(this.PropertyItemRoot, null, 3);
            }
        }

        /// <summary>
        /// itemInfo must be non-null and resolve to a ConfigDataWeaponInfo. itemInfoCompare may be
        /// null; each row helper checks it and then passes a zero difference to the arrow logic.
        /// </summary>
        public void UpdateWeaponPropertiesUI(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            DelegateBridge hotfix = __Hotfix_UpdateWeaponPropertiesUI;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, itemInfo, itemInfoCompare);
            }
            else
            {
                // The category decides both the layout state and which row helpers run. A category
                // not listed below changes neither the state nor any capability row, so those rows
                // keep whatever the last call wrote.
                WeaponCategory weaponCatagory = itemInfo.GetConfigInfo<ConfigDataWeaponInfo>().Category;
                // Railgun, Plasma and Cannon share one branch and the "RailGun" state. Adding a
                // category here reuses that row set.
                if ((weaponCatagory == WeaponCategory.WeaponCategory_Railgun) || (weaponCatagory == WeaponCategory.WeaponCategory_Plasma) || (weaponCatagory == WeaponCategory.WeaponCategory_Cannon))
                {
                    this.UpdateRailgunAndPlasmaUI(itemInfo, itemInfoCompare);
                }
                else if (weaponCatagory == WeaponCategory.WeaponCategory_Laser)
                {
                    this.UpdateLaserUI(itemInfo, itemInfoCompare);
                }
                else if (weaponCatagory == WeaponCategory.WeaponCategory_Missile)
                {
                    this.UpdateMissileLancherUI(itemInfo, itemInfoCompare);
                }
                else if (weaponCatagory == WeaponCategory.WeaponCategory_Drone)
                {
                    this.UpdateDronrLancherUI(itemInfo, itemInfoCompare);
                }
                // Base data is filled after the category branch and for every category, including
                // ones not matched above.
                this.UpdateCommonUI(itemInfo);
                // The property list always comes from the displayed item only. The compare item
                // has no effect on the equipped-effect entries.
                List<CommonPropertyInfo> propertyInfoList2 = itemInfo.GetConfigInfo<ConfigDataWeaponInfo>().PropertiesList;
                base.UpdatePropertyList(propertyInfoList2);
            }
        }

        /// <summary>
        /// Fills packed size, tech level, quality rank and size type, with no comparison arrows. It
        /// reads the config table once and reuses it for all four rows.
        /// </summary>
        private void UpdateCommonUI(ILBItem itemInfo)
        {
            DelegateBridge hotfix = __Hotfix_UpdateCommonUI;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp5(this, itemInfo);
            }
            else
            {
                ConfigDataWeaponInfo infoTableBase = itemInfo.GetConfigInfo<ConfigDataWeaponInfo>();
                // The packed size goes through the volume formatter, which also adds the unit.
                this.PackedSizeNumber.text = StringFormatUtil.ConvertVolumeWithUnitToString(infoTableBase.PackedSize);
                // The rank is turned into a string key, which is then looked up in the default
                // string table. An empty or null key means there is no label for that rank.
                string techLevel = ClientStoreItemBaseHelper.GetItemRankLevelStrFKey(infoTableBase.Rank);
                if (string.IsNullOrEmpty(techLevel))
                {
                    // Hiding the parent removes the label and the value together. The else branch
                    // has to re-enable it, because this panel is reused across items.
                    this.TechLevelValue.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    this.TechLevelValue.transform.parent.gameObject.SetActive(true);
                    this.TechLevelValue.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(techLevel);
                }
                // Same key-then-lookup pattern as tech level, using SubRank. An empty key hides
                // the row.
                string qualityRank = ClientStoreItemBaseHelper.GetItemSubRankLevelStrKey(infoTableBase.SubRank);
                if (string.IsNullOrEmpty(qualityRank))
                {
                    this.QualityRankValue.transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    this.QualityRankValue.transform.parent.gameObject.SetActive(true);
                    this.QualityRankValue.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(qualityRank);
                }
                // The size-type key depends on both the item type and the config. There is no
                // empty check here, so this row is never hidden by this method.
                string sizeTypeText = ClientStoreItemBaseHelper.GetItemSizeTypeStringKey(itemInfo.GetItemType(), infoTableBase);
                this.SizeTypeText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(sizeTypeText);
            }
        }

        /// <summary>
        /// Layout for Railgun, Plasma and Cannon. It has eight rows: damage, interval, range,
        /// critical, aiming, energy, magazine and tracking speed.
        /// </summary>
        private void UpdateRailgunAndPlasmaUI(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            DelegateBridge hotfix = __Hotfix_UpdateRailgunAndPlasmaUI;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, itemInfo, itemInfoCompare);
            }
            else
            {
                // The state is switched before the rows are written. The values go into objects
                // that the "RailGun" state is expected to make visible.
                this.WeaponStateCtrl.SetToUIStateExtra("RailGun", false, true, null);
                this.UpdateOneGroupDamage(itemInfo, itemInfoCompare);
                this.UpdateCD4NextWaveGroupValue(itemInfo, itemInfoCompare);
                this.UpdateFireRaneMaxValue(itemInfo, itemInfoCompare);
                this.UpdateCriticalValue(itemInfo, itemInfoCompare);
                this.UpdateFireCtrlAccuracy(itemInfo, itemInfoCompare);
                this.UpdateLaunchCostEnergy(itemInfo, itemInfoCompare);
                this.UpdateAmmonClipSize(itemInfo, itemInfoCompare);
                this.UpdateTradeSpeed(itemInfo, itemInfoCompare);
            }
        }

        /// <summary>
        /// Runs the same eight row updates, in the same order, as the RailGun branch. Only the
        /// state name passed to WeaponStateCtrl differs.
        /// </summary>
        private void UpdateLaserUI(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            DelegateBridge hotfix = __Hotfix_UpdateLaserUI;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, itemInfo, itemInfoCompare);
            }
            else
            {
                this.WeaponStateCtrl.SetToUIStateExtra("Laser", false, true, null);
                this.UpdateOneGroupDamage(itemInfo, itemInfoCompare);
                this.UpdateCD4NextWaveGroupValue(itemInfo, itemInfoCompare);
                this.UpdateFireRaneMaxValue(itemInfo, itemInfoCompare);
                this.UpdateCriticalValue(itemInfo, itemInfoCompare);
                this.UpdateFireCtrlAccuracy(itemInfo, itemInfoCompare);
                this.UpdateLaunchCostEnergy(itemInfo, itemInfoCompare);
                this.UpdateAmmonClipSize(itemInfo, itemInfoCompare);
                this.UpdateTradeSpeed(itemInfo, itemInfoCompare);
            }
        }

        /// <summary>
        /// Missile layout. It uses the launch number instead of one-group damage and leaves out the
        /// range row.
        /// </summary>
        private void UpdateMissileLancherUI(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            DelegateBridge hotfix = __Hotfix_UpdateMissileLancherUI;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, itemInfo, itemInfoCompare);
            }
            else
            {
                this.WeaponStateCtrl.SetToUIStateExtra("Missile", false, true, null);
                // The launch number is the TurretCount × UnitCount × WaveCountInWaveGroup product
                // from CalAmmoCost. For example, 2 × 3 × 4 shows 24.
                this.UpdateLaunchNumber(itemInfo, itemInfoCompare);
                this.UpdateCD4NextWaveGroupValue(itemInfo, itemInfoCompare);
                this.UpdateCriticalValue(itemInfo, itemInfoCompare);
                this.UpdateFireCtrlAccuracy(itemInfo, itemInfoCompare);
                this.UpdateLaunchCostEnergy(itemInfo, itemInfoCompare);
                this.UpdateAmmonClipSize(itemInfo, itemInfoCompare);
                this.UpdateTradeSpeed(itemInfo, itemInfoCompare);
            }
        }

        /// <summary>
        /// Drone layout. It has launch number, the drone-specific interval row, critical, aiming,
        /// energy and drone amount. There is no magazine, range or tracking-speed row.
        /// </summary>
        private void UpdateDronrLancherUI(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            DelegateBridge hotfix = __Hotfix_UpdateDronrLancherUI;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, itemInfo, itemInfoCompare);
            }
            else
            {
                this.WeaponStateCtrl.SetToUIStateExtra("Drone", false, true, null);
                this.UpdateLaunchNumber(itemInfo, itemInfoCompare);
                // Uses the drone interval text and arrows instead of CD4NextWaveNumber, but the
                // same CD4NextWaveGroup field.
                this.UpdateCD4NextWaveDroneValue(itemInfo, itemInfoCompare);
                this.UpdateCriticalValue(itemInfo, itemInfoCompare);
                this.UpdateFireCtrlAccuracy(itemInfo, itemInfoCompare);
                this.UpdateLaunchCostEnergy(itemInfo, itemInfoCompare);
                // Drone amount stands in for the magazine row here. Both read AmmoClipSize.
                this.UpdateDroneSize(itemInfo, itemInfoCompare);
            }
        }

        /// <summary>
        /// The displayed value is a config constant divided by FireCtrlAccuracy. For example, a
        /// constant of 1000 and an accuracy of 4 gives 250.
        /// </summary>
        private void UpdateFireCtrlAccuracy(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            DelegateBridge hotfix = __Hotfix_UpdateFireCtrlAccuracy;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, itemInfo, itemInfoCompare);
            }
            else
            {
                float fireCtrlAccuracyDifferenceValue = 0f;
                // Id of the configurable constant used as the numerator. Both the displayed item
                // and the compare item divide the same constant.
                int dataCellId = 0x10;
                int baseNumber = ConfigDataLoader.GetConfigDataConfigableConst(dataCellId).Value;
                // The result depends on the numeric type of FireCtrlAccuracy. With integer
                // operands, the division truncates before the value is stored in the float.
                float fireCtrlAccuracyValue = baseNumber / itemInfo.GetConfigInfo<ConfigDataWeaponInfo>().FireCtrlAccuracy;
                this.FireCtrlAccuracyNumber.text = StringFormatUtil.ConvertFloatToRemain1BehindPointString(fireCtrlAccuracyValue, DigitFormatUtil.DigitFormatType.None);
                // Without a compare item, the difference stays 0f.
                if (itemInfoCompare != null)
                {
                    float f = baseNumber / itemInfoCompare.GetConfigInfo<ConfigDataWeaponInfo>().FireCtrlAccuracy;
                    // The difference is taken on the derived values, not the raw accuracies. For
                    // example, with a constant of 1000, compare accuracy 5 gives 200, and 200 −
                    // 250 = −50.
                    fireCtrlAccuracyDifferenceValue = f - fireCtrlAccuracyValue;
                }
                // The down arrow, the up arrow and the signed difference are handed to the base
                // method, which decides what the arrows show.
                this.UpdateArrowWithChangeValue(this.FireCtrlAccuracyDownArrow, this.FireCtrlAccuracyUpArrow, fireCtrlAccuracyDifferenceValue);
            }
        }

        /// <summary>
        /// Magazine size is read as a float, so its text uses float ToString. For example, a clip
        /// size of 30 shows "30".
        /// </summary>
        private void UpdateAmmonClipSize(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            DelegateBridge hotfix = __Hotfix_UpdateAmmonClipSize;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, itemInfo, itemInfoCompare);
            }
            else
            {
                float ammonClipSizeDifferenceValue = 0f;
                float ammonClipSizeValue = itemInfo.GetConfigInfo<ConfigDataWeaponInfo>().AmmoClipSize;
                this.AmmoClipSizeNumber.text = ammonClipSizeValue.ToString();
                if (itemInfoCompare != null)
                {
                    float compareAmmoClipSizeValue = itemInfoCompare.GetConfigInfo<ConfigDataWeaponInfo>().AmmoClipSize;
                    // Positive when the compare item holds more. For example, 40 against 30 gives
                    // 10.
                    ammonClipSizeDifferenceValue = compareAmmoClipSizeValue - ammonClipSizeValue;
                }
                this.UpdateArrowWithChangeValue(this.AmmoClipSizeDownArrow, this.AmmoClipSizeUpArrow, ammonClipSizeDifferenceValue);
            }
        }

        /// <summary>
        /// Damage for one wave group comes from GetWaveGroupDamage, using the item type together
        /// with the config.
        /// </summary>
        private void UpdateOneGroupDamage(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            DelegateBridge hotfix = __Hotfix_UpdateOneGroupDamage;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, itemInfo, itemInfoCompare);
            }
            else
            {
                float oneGroupDamageValueDifference = 0f;
                // For the displayed item, the config is fetched as a plain object. Either way, the
                // helper receives the item type and that item's config.
                float oneGroupDamageValue = ClientStoreItemWeaponHelper.GetWaveGroupDamage(itemInfo.GetItemType(), itemInfo.GetConfigInfo<object>());
                this.OneGroupDamageNumber.text = oneGroupDamageValue.ToString();
                if (itemInfoCompare != null)
                {
                    ConfigDataWeaponInfo configInfo = itemInfoCompare.GetConfigInfo<ConfigDataWeaponInfo>();
                    // For the compare item, the config is fetched typed, then passed through the
                    // same helper with the compare item's own type.
                    float f = ClientStoreItemWeaponHelper.GetWaveGroupDamage(itemInfoCompare.GetItemType(), configInfo);
                    oneGroupDamageValueDifference = f - oneGroupDamageValue;
                }
                this.UpdateArrowWithChangeValue(this.OneGroupDamageDownArrow, this.OneGroupDamageUpArrow, oneGroupDamageValueDifference);
            }
        }

        /// <summary>
        /// The interval is stored as an integer. Only the displayed text is divided by 1000f; for
        /// example, 1500 is passed to the seconds formatter as 1.5.
        /// </summary>
        private void UpdateCD4NextWaveGroupValue(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            DelegateBridge hotfix = __Hotfix_UpdateCD4NextWaveGroupValue;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, itemInfo, itemInfoCompare);
            }
            else
            {
                int cd4NextWaveGroupDifferenceValue = 0;
                int cd4NextWaveGroupValue = itemInfo.GetConfigInfo<ConfigDataWeaponInfo>().CD4NextWaveGroup;
                this.CD4NextWaveNumber.text = StringFormatUtil.ConvertTimeFloatWithSecondUnitToString(cd4NextWaveGroupValue / 1000f);
                if (itemInfoCompare != null)
                {
                    // The difference stays in the stored integer unit. For example, 2000 − 1500 =
                    // 500, not 0.5, and it is cast to float only when passed to the arrows.
                    cd4NextWaveGroupDifferenceValue = itemInfoCompare.GetConfigInfo<ConfigDataWeaponInfo>().CD4NextWaveGroup - cd4NextWaveGroupValue;
                }
                this.UpdateArrowWithChangeValue(this.CD4NextWaveDownArrow, this.CD4NextWaveUpArrow, (float) cd4NextWaveGroupDifferenceValue);
            }
        }

        /// <summary>
        /// Same computation as UpdateCD4NextWaveGroupValue, but it writes the drone interval text
        /// and arrow pair used in the Drone layout.
        /// </summary>
        private void UpdateCD4NextWaveDroneValue(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            DelegateBridge hotfix = __Hotfix_UpdateCD4NextWaveDroneValue;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, itemInfo, itemInfoCompare);
            }
            else
            {
                int cd4NextWaveGroupDifferenceValue = 0;
                int cd4NextWaveGroupValue = itemInfo.GetConfigInfo<ConfigDataWeaponInfo>().CD4NextWaveGroup;
                this.CD4NextWaveDroneNumber.text = StringFormatUtil.ConvertTimeFloatWithSecondUnitToString(cd4NextWaveGroupValue / 1000f);
                if (itemInfoCompare != null)
                {
                    cd4NextWaveGroupDifferenceValue = itemInfoCompare.GetConfigInfo<ConfigDataWeaponInfo>().CD4NextWaveGroup - cd4NextWaveGroupValue;
                }
                this.UpdateArrowWithChangeValue(this.CD4NextWaveDroneDownArrow, this.CD4NextWaveDroneUpArrow, (float) cd4NextWaveGroupDifferenceValue);
            }
        }

        /// <summary>
        /// Drone amount is read from AmmoClipSize as an int. The difference is computed in int and
        /// then cast to float for the arrows.
        /// </summary>
        private void UpdateDroneSize(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            DelegateBridge hotfix = __Hotfix_UpdateDroneSize;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, itemInfo, itemInfoCompare);
            }
            else
            {
                int droneSizeDifferenceValue = 0;
                // For example, AmmoClipSize 6 shows "6". A compare item with 8 gives a difference
                // of 2.
                int droneSizeValue = itemInfo.GetConfigInfo<ConfigDataWeaponInfo>().AmmoClipSize;
                this.DroneSizeNumber.text = droneSizeValue.ToString();
                if (itemInfoCompare != null)
                {
                    droneSizeDifferenceValue = itemInfoCompare.GetConfigInfo<ConfigDataWeaponInfo>().AmmoClipSize - droneSizeValue;
                }
                this.UpdateArrowWithChangeValue(this.DroneSizeDownArrow, this.DroneSizeUpArrow, (float) droneSizeDifferenceValue);
            }
        }

        /// <summary>
        /// Critical chance comes from PropertyCriticalBasic and is shown through the percentage
        /// formatter. The difference is computed on the raw config values.
        /// </summary>
        private void UpdateCriticalValue(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            DelegateBridge hotfix = __Hotfix_UpdateCriticalValue;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, itemInfo, itemInfoCompare);
            }
            else
            {
                float criticalDifferenceValue = 0f;
                float criticalValue = itemInfo.GetConfigInfo<ConfigDataWeaponInfo>().PropertyCriticalBasic;
                // The formatter's scaling of the raw value is not handled here. The arrow
                // difference uses the same raw value, unscaled.
                this.CriticalNumber.text = StringFormatUtil.ConvertFloatToPercentageString(criticalValue);
                if (itemInfoCompare != null)
                {
                    criticalDifferenceValue = itemInfoCompare.GetConfigInfo<ConfigDataWeaponInfo>().PropertyCriticalBasic - criticalValue;
                }
                this.UpdateArrowWithChangeValue(this.CriticalDownArrow, this.CriticalUpArrow, criticalDifferenceValue);
            }
        }

        /// <summary>
        /// Maximum fire range comes from FireRangeMax. The text goes through the kilometre
        /// formatter, and the difference uses the raw config unit.
        /// </summary>
        private void UpdateFireRaneMaxValue(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            DelegateBridge hotfix = __Hotfix_UpdateFireRaneMaxValue;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, itemInfo, itemInfoCompare);
            }
            else
            {
                float fireRangeMaxDifferenceValue = 0f;
                float fireRangeMaxValue = itemInfo.GetConfigInfo<ConfigDataWeaponInfo>().FireRangeMax;
                this.FireRangeMaxNumber.text = StringFormatUtil.ConvertDistanceWithKmeterUnitToString(fireRangeMaxValue);
                if (itemInfoCompare != null)
                {
                    fireRangeMaxDifferenceValue = itemInfoCompare.GetConfigInfo<ConfigDataWeaponInfo>().FireRangeMax - fireRangeMaxValue;
                }
                this.UpdateArrowWithChangeValue(this.FireRangeMaxDownArrow, this.FireRangeMaxUpArrow, fireRangeMaxDifferenceValue);
            }
        }

        /// <summary>
        /// Launch energy cost is converted to float, shown as a rounded integer string with 0
        /// passed for digits, and compared on the unrounded values.
        /// </summary>
        private void UpdateLaunchCostEnergy(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            DelegateBridge hotfix = __Hotfix_UpdateLaunchCostEnergy;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, itemInfo, itemInfoCompare);
            }
            else
            {
                float launchCostEnergyDifferenceValue = 0f;
                float launchCostEnergyValue = (float) itemInfo.GetConfigInfo<ConfigDataWeaponInfo>().LaunchCostEnergy;
                this.LaunchCostEnergyNumber.text = StringFormatUtil.ConvertFloatToRoundedIntString(launchCostEnergyValue, 0, DigitFormatUtil.DigitFormatType.None);
                if (itemInfoCompare != null)
                {
                    // Both sides are floats, so the difference can be negative or fractional even
                    // though the text shows a whole number.
                    launchCostEnergyDifferenceValue = (float) itemInfoCompare.GetConfigInfo<ConfigDataWeaponInfo>().LaunchCostEnergy - launchCostEnergyValue;
                }
                this.UpdateArrowWithChangeValue(this.LaunchCostEnergyDownArrow, this.LaunchCostEnergyUpArrow, launchCostEnergyDifferenceValue);
            }
        }

        /// <summary>
        /// Writes the ammo-cost row from CalAmmoCost, using the same product as the launch number.
        /// </summary>
        private void UpdateAmmoCost(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            DelegateBridge hotfix = __Hotfix_UpdateAmmoCost;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, itemInfo, itemInfoCompare);
            }
            else
            {
                float ammoCostDifferenceValue = 0f;
                // The uint result is widened to float. Because of that, the later subtraction is
                // done in float and can go below zero.
                float ammoCostValue = this.CalAmmoCost(itemInfo);
                this.AmmoCost.text = ammoCostValue.ToString();
                if (itemInfoCompare != null)
                {
                    uint tempAmmoCostCompare = this.CalAmmoCost(itemInfoCompare);
                    // uint minus float yields a float. For example, 12 − 24 gives −12 instead of
                    // wrapping around.
                    ammoCostDifferenceValue = tempAmmoCostCompare - ammoCostValue;
                }
                this.UpdateArrowWithChangeValue(this.AmmoCostDownArrow, this.AmmoCostUpArrow, ammoCostDifferenceValue);
            }
        }

        /// <summary>
        /// Shows the TurretCount × UnitCount × WaveCountInWaveGroup product as the launch count.
        /// The same helper also feeds the ammo-cost row.
        /// </summary>
        private void UpdateLaunchNumber(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            DelegateBridge hotfix = __Hotfix_UpdateLaunchNumber;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, itemInfo, itemInfoCompare);
            }
            else
            {
                float oneGroupLaunchDifferenceValue = 0f;
                uint oneGroupValue = this.CalAmmoCost(itemInfo);
                this.OneGroupLaunchNumber.text = oneGroupValue.ToString();
                if (itemInfoCompare != null)
                {
                    uint tempAmmoCostCompare = this.CalAmmoCost(itemInfoCompare);
                    // The displayed count is cast to float before subtracting. A uint-only
                    // subtraction such as 12 − 24 would wrap to a huge positive value and turn the
                    // arrow the wrong way.
                    oneGroupLaunchDifferenceValue = tempAmmoCostCompare - (float) oneGroupValue;
                }
                this.UpdateArrowWithChangeValue(this.OneGroupLaunchDownArrow, this.OneGroupLaunchUpArrow, oneGroupLaunchDifferenceValue);
            }
        }

        /// <summary>
        /// The tracking-speed row shows TransverseVelocity followed by the metres-per-second unit
        /// string. It is filled in the RailGun, Laser and Missile layouts.
        /// </summary>
        private void UpdateTradeSpeed(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            DelegateBridge hotfix = __Hotfix_UpdateTradeSpeed;
            if (hotfix != null)
            {
                hotfix.__Gen_Delegate_Imp26(this, itemInfo, itemInfoCompare);
            }
            else
            {
                float tradeSpeedDifferenceValue = 0f;
                float tradeSpeedValue = itemInfo.GetConfigInfo<ConfigDataWeaponInfo>().TransverseVelocity;
                // The float is concatenated directly, so it uses default float-to-string
                // formatting without rounding. For example, 12.5 shows "12.5" followed by the
                // unit.
                this.TradeSpeedValueText.text = tradeSpeedValue + StringFormatUtil.GetUnitMeterPerSecondeString();
                if (itemInfoCompare != null)
                {
                    tradeSpeedDifferenceValue = itemInfoCompare.GetConfigInfo<ConfigDataWeaponInfo>().TransverseVelocity - tradeSpeedValue;
                }
                // Note the argument order: the down arrow first, then the up arrow, matching every
                // other row.
                this.UpdateArrowWithChangeValue(this.TradeSpeedArrowDown, this.TradeSpeedArrowUp, tradeSpeedDifferenceValue);
            }
        }

        /// <summary>
        /// Returns TurretCount × UnitCount × WaveCountInWaveGroup from the item's weapon config.
        /// For example, 2 turrets × 3 units × 4 waves = 24. The config is fetched once for each
        /// factor.
        /// </summary>
        private uint CalAmmoCost(ILBItem itemInfo)
        {
            DelegateBridge hotfix = __Hotfix_CalAmmoCost;
            // When the bridge is set, its uint result is returned unchanged. Otherwise the three
            // config fields are multiplied left to right.
            return ((hotfix != null) ? hotfix.__Gen_Delegate_Imp1317(this, itemInfo) : (((itemInfo.GetConfigInfo<ConfigDataWeaponInfo>().TurretCount * itemInfo.GetConfigInfo<ConfigDataWeaponInfo>().UnitCount) * itemInfo.GetConfigInfo<ConfigDataWeaponInfo>().WaveCountInWaveGroup)));
        }
    }
}

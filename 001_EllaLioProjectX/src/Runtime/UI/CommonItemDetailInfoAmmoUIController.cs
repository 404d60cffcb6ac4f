/*
 * Fills the ammo properties page for one of three kinds, normal ammo, missile or drone, and can
 * compare it against a second item. Each Update method first sets AmmoTypeStateCtrl to its kind's
 * state and reads the item's config as that kind. It takes the compared item's config only when
 * both items have the same item type. It then fills the common rows, every value through SetValue,
 * and the bonus properties through the compare or the plain property list. The caller must pick
 * the method that matches the item's kind, because the config it reads is used with no null check.
 * The rows and helpers not declared here come from the passive equipment page.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The properties page of an ammo item in the item detail: the common rows (tech level,
    /// quality, packed volume, size), the combat values of its kind (normal ammo, missile or
    /// drone) with arrows against a compared item of the same kind, and its bonus properties.
    /// Its effect roots, base data rows and property rows are laid out as on the passive
    /// equipment page, which binds and prepares them.
    /// </summary>
    class CommonItemDetailInfoAmmoUIController : CommonItemDetailInfoPassiveEquipmentUIController
    {
        /// <summary>
        /// These names are set on AmmoTypeStateCtrl and match the names of the three groups under
        /// the content.
        /// </summary>
        private const string AmmoState = "Ammo";
        private const string MissileState = "Missile";
        private const string DroneState = "Drone";

        /// <summary>
        /// Bound on the content root, and set to the state of the kind being shown.
        /// </summary>
        [AutoBind("./Viewport/Content", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController AmmoTypeStateCtrl;

        // Normal ammo: damage and fire range multipliers.
        [AutoBind("./Viewport/Content/Ammo/DamageMulti/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text AmmoDamageMultiText;
        /// <summary>
        /// Each value has one up arrow and one down arrow, which SetValue receives with the down
        /// arrow first.
        /// </summary>
        [AutoBind("./Viewport/Content/Ammo/DamageMulti/UpArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject AmmoDamageMultiUpArrow;
        [AutoBind("./Viewport/Content/Ammo/DamageMulti/DownArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject AmmoDamageMultiDownArrow;
        [AutoBind("./Viewport/Content/Ammo/FireRangeMulti/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text AmmoFireRangeMultiText;
        [AutoBind("./Viewport/Content/Ammo/FireRangeMulti/UpArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject AmmoFireRangeMultiUpArrow;
        [AutoBind("./Viewport/Content/Ammo/FireRangeMulti/DownArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject AmmoFireRangeMultiDownArrow;

        // Missile: damage, flight speed, range and armor.
        [AutoBind("./Viewport/Content/Missile/Damage/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text MissileDamageText;
        [AutoBind("./Viewport/Content/Missile/Damage/UpArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject MissileDamageUpArrow;
        [AutoBind("./Viewport/Content/Missile/Damage/DownArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject MissileDamageDownArrow;
        [AutoBind("./Viewport/Content/Missile/Speed/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text MissileSpeedText;
        [AutoBind("./Viewport/Content/Missile/Speed/UpArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject MissileSpeedUpArrow;
        [AutoBind("./Viewport/Content/Missile/Speed/DownArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject MissileSpeedDownArrow;
        [AutoBind("./Viewport/Content/Missile/Range/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text MissileRangeText;
        [AutoBind("./Viewport/Content/Missile/Range/UpArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject MissileRangeUpArrow;
        [AutoBind("./Viewport/Content/Missile/Range/DownArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject MissileRangeDownArrow;
        [AutoBind("./Viewport/Content/Missile/Armor/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text MissileArmorText;
        [AutoBind("./Viewport/Content/Missile/Armor/UpArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject MissileArmorUpArrow;
        [AutoBind("./Viewport/Content/Missile/Armor/DownArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject MissileArmorDownArrow;

        // Drone: damage, attack range, speed, armor and fight time.
        [AutoBind("./Viewport/Content/Drone/Damage/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text DroneDamageText;
        [AutoBind("./Viewport/Content/Drone/Damage/UpArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject DroneDamageUpArrow;
        [AutoBind("./Viewport/Content/Drone/Damage/DownArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject DroneDamageDownArrow;
        [AutoBind("./Viewport/Content/Drone/AttackRange/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text DroneAttackRangeText;
        [AutoBind("./Viewport/Content/Drone/AttackRange/UpArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject DroneAttackRangeUpArrow;
        [AutoBind("./Viewport/Content/Drone/AttackRange/DownArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject DroneAttackRangeDownArrow;
        [AutoBind("./Viewport/Content/Drone/Speed/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text DroneSpeedText;
        [AutoBind("./Viewport/Content/Drone/Speed/UpArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject DroneSpeedUpArrow;
        [AutoBind("./Viewport/Content/Drone/Speed/DownArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject DroneSpeedDownArrow;
        [AutoBind("./Viewport/Content/Drone/Armor/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text DroneArmorText;
        [AutoBind("./Viewport/Content/Drone/Armor/UpArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject DroneArmorUpArrow;
        [AutoBind("./Viewport/Content/Drone/Armor/DownArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject DroneArmorDownArrow;
        [AutoBind("./Viewport/Content/Drone/FightTime/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text DroneFightTimeText;
        [AutoBind("./Viewport/Content/Drone/FightTime/UpArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject DroneFightTimeUpArrow;
        [AutoBind("./Viewport/Content/Drone/FightTime/DownArrow", AutoBindAttribute.InitState.NotInit)]
        public GameObject DroneFightTimeDownArrow;

        /// <summary>
        /// Normal ammo; itemCompare may be null or another kind, then no arrows show.
        /// </summary>
        public void UpdateAmmonInfoUI(ILBItem item, ILBItem itemCompare)
        {
            // Each Update method fills only the rows of its own kind.
            AmmoTypeStateCtrl.SetToUIStateExtra(AmmoState, false, true, null);
            // The item must be normal ammo, because info is dereferenced with no null check.
            var info = item.GetConfigInfo<ConfigDataAmmoInfo>();
            // A null compare item, or one of another item type, leaves compareInfo null. Then no
            // arrows show and the plain property list is used.
            var compareInfo = IsSameItemType(item, itemCompare) ? itemCompare.GetConfigInfo<ConfigDataAmmoInfo>() : null;
            UpdateBaseDataUI(item, info.PackedSize, info.Rank, info.SubRank);

            SetValue(AmmoDamageMultiText, AmmoDamageMultiDownArrow, AmmoDamageMultiUpArrow, info.DamageMulti,
                compareInfo != null ? compareInfo.DamageMulti : null);
            SetValue(AmmoFireRangeMultiText, AmmoFireRangeMultiDownArrow, AmmoFireRangeMultiUpArrow, info.FireRangeMaxMulti,
                compareInfo != null ? compareInfo.FireRangeMaxMulti : null);

            // Bonus properties are compared only when the compare item's config was taken above.
            UpdateProperties(info.PropertiesList, compareInfo != null ? compareInfo.PropertiesList : null);
        }

        public void UpdateMissileInfoUI(ILBItem item, ILBItem itemCompare)
        {
            AmmoTypeStateCtrl.SetToUIStateExtra(MissileState, false, true, null);
            // The item must be a missile, because info is used with no null check.
            var info = item.GetConfigInfo<ConfigDataMissileInfo>();
            var compareInfo = IsSameItemType(item, itemCompare) ? itemCompare.GetConfigInfo<ConfigDataMissileInfo>() : null;
            UpdateBaseDataUI(item, info.PackedSize, info.Rank, info.SubRank);

            SetValue(MissileDamageText, MissileDamageDownArrow, MissileDamageUpArrow, info.DamageBasic,
                compareInfo != null ? compareInfo.DamageBasic : null);
            SetValue(MissileSpeedText, MissileSpeedDownArrow, MissileSpeedUpArrow, info.Speed,
                compareInfo != null ? compareInfo.Speed : null);
            SetValue(MissileRangeText, MissileRangeDownArrow, MissileRangeUpArrow, info.RangeMax,
                compareInfo != null ? compareInfo.RangeMax : null);
            SetValue(MissileArmorText, MissileArmorDownArrow, MissileArmorUpArrow, info.ArmorBasic,
                compareInfo != null ? compareInfo.ArmorBasic : null);

            UpdateProperties(info.PropertiesList, compareInfo != null ? compareInfo.PropertiesList : null);
        }

        public void UpdateDroneInfoUI(ILBItem item, ILBItem itemCompare)
        {
            AmmoTypeStateCtrl.SetToUIStateExtra(DroneState, false, true, null);
            // The item must be a drone, because info is used with no null check.
            var info = item.GetConfigInfo<ConfigDataDroneInfo>();
            var compareInfo = IsSameItemType(item, itemCompare) ? itemCompare.GetConfigInfo<ConfigDataDroneInfo>() : null;
            UpdateBaseDataUI(item, info.PackedSize, info.Rank, info.SubRank);

            SetValue(DroneDamageText, DroneDamageDownArrow, DroneDamageUpArrow, info.DamageBasic,
                compareInfo != null ? compareInfo.DamageBasic : null);
            SetValue(DroneAttackRangeText, DroneAttackRangeDownArrow, DroneAttackRangeUpArrow, info.AttackRange,
                compareInfo != null ? compareInfo.AttackRange : null);
            SetValue(DroneSpeedText, DroneSpeedDownArrow, DroneSpeedUpArrow, info.DroneSpeed,
                compareInfo != null ? compareInfo.DroneSpeed : null);
            SetValue(DroneArmorText, DroneArmorDownArrow, DroneArmorUpArrow, info.DroneArmor,
                compareInfo != null ? compareInfo.DroneArmor : null);
            SetValue(DroneFightTimeText, DroneFightTimeDownArrow, DroneFightTimeUpArrow, info.FightTime,
                compareInfo != null ? compareInfo.FightTime : null);

            UpdateProperties(info.PropertiesList, compareInfo != null ? compareInfo.PropertiesList : null);
        }

        private static bool IsSameItemType(ILBItem item, ILBItem itemCompare)
        {
            // A null compare item counts as another type, so all three kinds fall back to showing
            // no comparison.
            return itemCompare != null && item.GetItemType() == itemCompare.GetItemType();
        }

        /// <summary>
        /// The value, and the arrows of how the compared item's value stands against it (none
        /// without a compared item).
        /// </summary>
        private void SetValue(Text valueText, GameObject downArrow, GameObject upArrow, float value, float? compareValue)
        {
            // The format keeps at most two decimals and drops trailing zeros, so 2.0 shows "2",
            // 1.5 shows "1.5" and 1.256 shows "1.26".
            valueText.text = value.ToString("0.##");
            // The change is the compared value minus this value, so 1.2 against 1.5 passes 0.3;
            // with no compared value 0 is passed.
            UpdateArrowWithChangeValue(downArrow, upArrow, compareValue.HasValue ? compareValue.Value - value : 0f);
        }

        private void UpdateProperties(List<CommonPropertyInfo> propertyList, List<CommonPropertyInfo> comparePropertyList)
        {
            if (comparePropertyList != null)
            {
                // The compare list is used only when the compare item had the same type; otherwise
                // the plain list is used.
                UpdatePropertyCompareList(propertyList, comparePropertyList);
            }
            else
            {
                UpdatePropertyList(propertyList);
            }
        }

        /// <summary>
        /// A rank or sub rank with no string key hides its whole row.
        /// </summary>
        private void UpdateBaseDataUI(ILBItem item, float packedSize, RankType rank, SubRankType subRank)
        {
            // Packed size goes through the volume formatter, which appends its unit.
            PackedVolumeValue.text = StringFormatUtil.ConvertVolumeWithUnitToString(packedSize);
            // Tech level and quality may hide their rows; see SetRowText.
            SetRowText(TechLevelValue, ClientStoreItemBaseHelper.GetItemRankLevelStrFKey(rank));
            SetRowText(QualityRankValue, ClientStoreItemBaseHelper.GetItemSubRankLevelStrKey(subRank));
            // The size key comes from the item type and its untyped config. Unlike the two rows
            // above, it is looked up with no empty check.
            var sizeTypeStrKey = ClientStoreItemBaseHelper.GetItemSizeTypeStringKey(item.GetItemType(), item.GetConfigInfo<object>());
            SizeTypeText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(sizeTypeStrKey);
        }

        private static void SetRowText(Text valueText, string strKey)
        {
            if (string.IsNullOrEmpty(strKey))
            {
                // An empty key hides the value's parent, which is the whole row. A later call with
                // a key shows the row again, so a reused page restores rows hidden for an earlier
                // item.
                valueText.transform.parent.gameObject.SetActive(false);
                return;
            }
            valueText.transform.parent.gameObject.SetActive(true);
            valueText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(strKey);
        }
    }
}

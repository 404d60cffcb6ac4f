/*
 * Fills the detail panel for an active ship-equipment item: base data, release-effect text, launch
 * energy cost, launch cooldown, range and the property list. It can optionally compare the item
 * against a second item and show up or down arrows. OnBindFiledsCompleted prepares a hidden
 * property-row template once the bound fields exist, and UpdateActiveEquipmentUI is then the entry
 * point for each refresh. The comparison path is taken only when both items share an item type and
 * neither is passive; otherwise only the first item is shown. Cooldown and range values are
 * converted from thousandths before they are displayed or compared.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    [Hotfix]
    class CommonItemDetailInfoActiveEquiipmentUIContoller : CommonItemDetailInfoHasEquipedEffectUIBase
    {
        /// <summary>
        /// Each AutoBind path is resolved relative to this controller's object, so renaming a node
        /// in the prefab hierarchy breaks the matching binding.
        /// </summary>
        [AutoBind("./Viewport/Content/EquipedEffectRoot")]
        public GameObject EquipedEffectRoot;

        [AutoBind("./Viewport/Content/LaunchRoot/EnergyConsume/ValueText")]
        public Text LaunchEnergyCostNumber;

        [AutoBind("./Viewport/Content/LaunchRoot/EnergyConsume/ArrowDown")]
        public GameObject LaunchEnergyCostDownArrow;

        [AutoBind("./Viewport/Content/LaunchRoot/EnergyConsume/ArrowUp")]
        public GameObject LaunchEnergyCostUpArrow;

        [AutoBind("./Viewport/Content/LaunchRoot/Interval/ValueText")]
        public Text LaunchCDNumber;

        [AutoBind("./Viewport/Content/LaunchRoot/Interval/ArrowDown")]
        public GameObject LaunchCDDownArrow;

        [AutoBind("./Viewport/Content/LaunchRoot/Interval/ArrowUp")]
        public GameObject LaunchCDUpArrow;

        [AutoBind("./Viewport/Content/LaunchRoot/Range")]
        public GameObject RangeRoot;

        [AutoBind("./Viewport/Content/LaunchRoot/Range/NameText")]
        public Text RangeTitleText;

        [AutoBind("./Viewport/Content/LaunchRoot/Range/ValueText")]
        public Text RangeValueText;

        [AutoBind("./Viewport/Content/LaunchRoot/Range/ArrowDown")]
        public GameObject RangeMaxDownArrow;

        [AutoBind("./Viewport/Content/LaunchRoot/Range/ArrowUp")]
        public GameObject RangeMaxUpArrow;

        [AutoBind("./Viewport/Content/ReleaseEffectRoot/DetailText")]
        public Text ReleaseEffectInfo;

        [AutoBind("./Viewport/Content/BaseDataRoot/TechLevel/ValueText")]
        public Text TechLevelValue;

        [AutoBind("./Viewport/Content/BaseDataRoot/QualityRank/ValueText")]
        public Text QualityRankValue;

        [AutoBind("./Viewport/Content/BaseDataRoot/PackedSize/ValueText")]
        public Text PackedSizeValue;

        [AutoBind("./Viewport/Content/BaseDataRoot/SizeType/ValueText")]
        public Text SizeTypeText;

        /// <summary>
        /// Asset name looked up in the container to get the property-row prefab; it is public, so
        /// the serialized value may replace this default.
        /// </summary>
        public string m_propertyUIPrefabAssetName = "PropertyItem";

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call runs rather than after it.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            var prefab = GetAssetInContainer<GameObject>(m_propertyUIPrefabAssetName);
            // The template is created only if none exists yet. It is kept inactive and parented
            // under this object without keeping its world position, and its controllers are built
            // so rows cloned from it are ready to use.
            if (PropertyItemPrefab == null)
            {
                PropertyItemPrefab = GameObject.Instantiate<GameObject>(prefab);
                PropertyItemPrefab.SetActive(false);
                PropertyItemPrefab.transform.SetParent(transform, false);
                PrefabControllerCreater.CreateAllControllers(PropertyItemPrefab);
            }

            // The equipped-effect root is passed to the base class, which prepares its dynamic
            // property row list.
            PrepareDynamicPropertyGoList(EquipedEffectRoot);
        }

        /// <summary>
        /// Base data and the release effect always come from itemInfo alone, so itemInfo must not
        /// be null. itemInfoCompare may be null, which selects the plain, non-comparing display.
        /// </summary>
        public void UpdateActiveEquipmentUI(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            UpdateBasDataUI(itemInfo);

            SetReleaseEffectInfo(itemInfo);

            // Comparison needs a non-null second item of the same item type, and both items must
            // be non-passive; a mismatch on any check falls through to the single-item display.
            if (itemInfoCompare != null && itemInfo.GetItemType() == itemInfoCompare.GetItemType() && IsAllActiveEquipment(itemInfo, itemInfoCompare))
            {

                var propertyList = itemInfo.GetConfigInfo<ConfigData.ConfigDataShipEquipInfo>().PropertiesList;
                var propertyListCompare = itemInfoCompare.GetConfigInfo<ConfigData.ConfigDataShipEquipInfo>().PropertiesList;
                UpdatePropertyCompareList(propertyList, propertyListCompare);
                UpdateLaunchDataUI(itemInfo, itemInfoCompare);

            }
            else
            {
                UpdateLaunchDataUI(itemInfo);
                var propertyList = itemInfo.GetConfigInfo<ConfigData.ConfigDataShipEquipInfo>().PropertiesList;
                UpdatePropertyList(propertyList);

            }
        }

        private void UpdateLaunchDataUI(ILBItem itemInfo)
        {
            SetLaunchEnergyCost(itemInfo);
            SetLanchCD(itemInfo);
            SetRangeMax(itemInfo);
        }

        /// <summary>
        /// Energy and range receive signed differences between the two items, while cooldown
        /// receives only a sign flag of -1, 0 or 1.
        /// </summary>
        private void UpdateLaunchDataUI(ILBItem itemInfo, ILBItem itemInfoCompare)
        {

            bool isConstEnergyCompare;
            var interEnergyCost = ClientStoreItemEquipHelper.GetLaunchEnergyCost(itemInfo.GetItemType(), itemInfo.GetConfigInfo<object>(), out isConstEnergyCompare);

            bool isConstEnergy;
            var interEnergyCostCompare = ClientStoreItemEquipHelper.GetLaunchEnergyCost(itemInfoCompare.GetItemType(), itemInfoCompare.GetConfigInfo<object>(), out isConstEnergy);

            

            // The two energy costs are subtracted only when both constant-energy flags agree;
            // otherwise 0 is passed as the change. The flags are only tested for equality, so
            // which variable holds which item's flag makes no difference. Example: costs of 40 and
            // 25 with matching flags give 15.
            var value = isConstEnergy == isConstEnergyCompare ? interEnergyCost - interEnergyCostCompare : 0;
            SetLaunchEnergyCost(itemInfo, value);
            var launchCD = itemInfo.GetConfigInfo<ConfigData.ConfigDataShipEquipInfo>().LaunchCD;
            var launchCDCompare = itemInfoCompare.GetConfigInfo<ConfigData.ConfigDataShipEquipInfo>().LaunchCD;
            int launchCDFlag = 0;
            // Example: cooldowns of 3000 and 2500 give a flag of 1. Equal values leave the flag at
            // 0.
            if (launchCD > launchCDCompare)
            {
                launchCDFlag = 1;
            }
            else if (launchCD < launchCDCompare)
            {
                launchCDFlag = -1;
            }
            SetLanchCD(itemInfo, launchCDFlag);
            // This raw difference is in the same thousandths units as RangeMax; SetRangeMax scales
            // it by 1000 before choosing an arrow.
            var v = itemInfo.GetConfigInfo<ConfigData.ConfigDataShipEquipInfo>().RangeMax - itemInfoCompare.GetConfigInfo<ConfigData.ConfigDataShipEquipInfo>().RangeMax;
            SetRangeMax(itemInfo, v);
        }

        private void UpdateBasDataUI(ILBItem itemInfo)
        {
            var confInfo = itemInfo.GetConfigInfo<ConfigData.ConfigDataShipEquipInfo>();


            PackedSizeValue.text = StringFormatUtil.ConvertVolumeWithUnitToString(confInfo.PackedSize);
            string rankKey = ClientStoreItemBaseHelper.GetItemRankLevelStrFKey(confInfo.Rank);
            // A null or empty rank key hides the whole tech-level row (the text's parent) rather
            // than showing an empty value. The sub-rank row below follows the same rule.
            if (string.IsNullOrEmpty(rankKey))
            {
                TechLevelValue.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                TechLevelValue.transform.parent.gameObject.SetActive(true);
                TechLevelValue.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(rankKey);
            }

            string subRankKey = ClientStoreItemBaseHelper.GetItemSubRankLevelStrKey(confInfo.SubRank);
            if (string.IsNullOrEmpty(subRankKey))
            {
                QualityRankValue.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                QualityRankValue.transform.parent.gameObject.SetActive(true);
                QualityRankValue.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(subRankKey);
            }
            // The size-type key depends on both the item type and the config.
            var categoryTextKey = ClientStoreItemBaseHelper.GetItemSizeTypeStringKey(itemInfo.GetItemType(), confInfo);
            SizeTypeText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(categoryTextKey);
        }

        bool IsAllActiveEquipment(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            // True only when neither item's FunctionType is passive.
            var isAllActive = itemInfo.GetConfigInfo<ConfigData.ConfigDataShipEquipInfo>().FunctionType != ConfigData.EquipFunctionType.EquipFunctionType_Passive &&
                itemInfoCompare.GetConfigInfo<ConfigData.ConfigDataShipEquipInfo>().FunctionType != ConfigData.EquipFunctionType.EquipFunctionType_Passive;
            return isAllActive;
        }

        void SetLaunchEnergyCost(ILBItem itemInfo, float changeValue = 0)
        {
            LaunchEnergyCostNumber.text = StringFormatUtil.GetEquipLaunchEnergyCost(itemInfo.GetItemType(), itemInfo.GetConfigInfo<object>());
            UpdateArrowWithChangeValue(LaunchEnergyCostUpArrow, LaunchEnergyCostDownArrow, changeValue);
        }

        /// <summary>
        /// compareValue is the sign flag built in the comparing overload, not a magnitude. The
        /// default of 0 is what the single-item path passes.
        /// </summary>
        void SetLanchCD(ILBItem itemInfo, int compareValue = 0)
        {
            // LaunchCD is stored in milliseconds; for example, 2500 displays as 2.5 seconds.
            LaunchCDNumber.text = StringFormatUtil.ConvertTimeFloatWithSecondUnitToString(((float)itemInfo.GetConfigInfo<ConfigData.ConfigDataShipEquipInfo>().LaunchCD) / 1000);
            UpdateArrowWithChangeValue(LaunchCDUpArrow, LaunchCDDownArrow, compareValue);
        }

        void SetRangeMax(ILBItem itemInfo, float changeValue = 0)
        {
            var confInfo = itemInfo.GetConfigInfo<ConfigData.ConfigDataShipEquipInfo>();
            // The range row is shown or hidden based on the helper's decision for this item type
            // and config. The arrow update below runs in both cases.
            if (ClientStoreItemEquipHelper.IsShowEquipRange(itemInfo.GetItemType(), confInfo))
            {
                RangeRoot.gameObject.SetActive(true);
                // The title lookup always passes the Equip store item type, not the item's own
                // type.
                RangeTitleText.text = ClientStoreItemEquipHelper.GetEquipRangeTitleStr(ConfigData.StoreItemType.StoreItemType_Equip, confInfo);
                RangeValueText.text = StringFormatUtil.ConvertDistanceFloatWithUnitToString(confInfo.RangeMax);
            }
            else
            {
                RangeRoot.gameObject.SetActive(false);
            }
            // Example: RangeMax values of 15000 and 12000 give a change of 3000, which becomes 3
            // here.
            UpdateArrowWithChangeValue(RangeMaxUpArrow, RangeMaxDownArrow, changeValue / 1000);
        }

        void SetReleaseEffectInfo(ILBItem itemInfo)
        {
            var confInfo = itemInfo.GetConfigInfo<ConfigData.ConfigDataShipEquipInfo>();
            ReleaseEffectInfo.text = CommonPropertyUtil.GetEquipDecsBasePropretyString(confInfo);
        }

        /// <summary>
        /// Truncates the change toward zero at two decimal places, then shows at most one arrow
        /// based on the sign. Example: 0.004 becomes 0 and both arrows are hidden, while -1.237
        /// becomes -1.23 and only the down arrow is shown. Unlike the calls above, this method
        /// takes the down arrow first.
        /// </summary>
        void ChangeArrowWithChangeValue(GameObject downArrow, GameObject upArrow, float changeValue = 0)
        {
            changeValue = (int)(changeValue * 100);
            changeValue = changeValue / 100;

            if (changeValue == 0)
            {
                downArrow.SetActive(false);
                upArrow.SetActive(false);
            }
            else if (changeValue > 0)
            {
                downArrow.SetActive(false);
                upArrow.SetActive(true);
            }
            else if (changeValue < 0)
            {
                downArrow.SetActive(true);
                upArrow.SetActive(false);
            }
        }
    }
}

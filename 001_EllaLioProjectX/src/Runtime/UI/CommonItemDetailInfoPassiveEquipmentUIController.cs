/*
 * Detail panel for ship equipment. After binding, it makes sure a row prefab exists and pre-builds
 * the property row pool. Each update fills the base info texts and then the property rows. The
 * rows compare against a second item only when both items share an item type and are passive
 * equipment.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    class CommonItemDetailInfoPassiveEquipmentUIController : CommonItemDetailInfoHasEquipedEffectUIBase
    {
        /// <summary>
        /// Passed as the positive row root, so non-negative properties appear here.
        /// </summary>
        [AutoBind("./Viewport/Content/EquipedEffectRoot", AutoBindAttribute.InitState.NotInit)]
        public GameObject EquipedEffectRoot;

        [AutoBind("./Viewport/Content/NegativeEffectRoot", AutoBindAttribute.InitState.NotInit)]
        public GameObject NegativeEffectRoot;

        [AutoBind("./Viewport/Content/Base/TechLevel/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text TechLevelValue;

        [AutoBind("./Viewport/Content/Base/QualityRank/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text QualityRankValue;

        [AutoBind("./Viewport/Content/Base/PackedVolume/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text PackedVolumeValue;

        [AutoBind("./Viewport/Content/Base/SizeType/ValueText", AutoBindAttribute.InitState.NotInit)]
        public Text SizeTypeText;

        /// <summary>
        /// Asset name looked up in the panel's container when no row prefab is assigned.
        /// </summary>
        public string m_propertyUIPrefabAssetName = "PropertyItem";

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call, so the flag is already in place while base binding runs.
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // The asset is fetched on every bind, but it is used only when PropertyItemPrefab is
            // still null.
            GameObject assetPrefab = this.GetAssetInContainer<GameObject>(m_propertyUIPrefabAssetName);
            if (this.PropertyItemPrefab == null)
            {
                // An inactive copy kept under this panel serves as the template that the row pool
                // clones.
                this.PropertyItemPrefab = GameObject.Instantiate<GameObject>(assetPrefab);
                this.PropertyItemPrefab.SetActive(false);
                this.PropertyItemPrefab.transform.SetParent(this.transform, false);
                PrefabControllerCreater.CreateAllControllers(this.PropertyItemPrefab);
            }
            // Pre-creates three rows; negative properties go under NegativeEffectRoot.
            PrepareDynamicPropertyGoList(EquipedEffectRoot, NegativeEffectRoot, 3);
        }
        public void UpdatePassiveEquipmentUI(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            UpdateBaseDataUI(itemInfo);

            // If there is no compare item, the types differ, or either item is not passive, the
            // list is shown without differences.
            if (itemInfoCompare != null && itemInfo.GetItemType() == itemInfoCompare.GetItemType() && IsAllPassiveEquipment(itemInfo, itemInfoCompare))
            {
                var propertyList = itemInfo.GetConfigInfo<ConfigDataShipEquipInfo>().PropertiesList;
                var propertyList_compare = itemInfoCompare.GetConfigInfo<ConfigDataShipEquipInfo>().PropertiesList;
                UpdatePropertyCompareList(propertyList, propertyList_compare);
            }
            else
            {
                var propertyList = itemInfo.GetConfigInfo<ConfigDataShipEquipInfo>().PropertiesList;
                UpdatePropertyList(propertyList);
            }

        }
   
        
        /// <summary>
        /// Both items are read as ConfigDataShipEquipInfo, and each must have the passive function
        /// type.
        /// </summary>
        private bool IsAllPassiveEquipment(ILBItem itemInfo, ILBItem itemInfoCompare)
        {
            return itemInfo.GetConfigInfo<ConfigDataShipEquipInfo>().FunctionType == EquipFunctionType.EquipFunctionType_Passive
                && itemInfoCompare.GetConfigInfo<ConfigDataShipEquipInfo>().FunctionType == EquipFunctionType.EquipFunctionType_Passive;
        }

        private void UpdateBaseDataUI(ILBItem itemInfo)
        {
            var equipInfo = itemInfo.GetConfigInfo<ConfigDataShipEquipInfo>();
            PackedVolumeValue.text = StringFormatUtil.ConvertVolumeWithUnitToString(equipInfo.PackedSize);
            // 科技等级
            var techLevelStr = ClientStoreItemBaseHelper.GetItemRankLevelStrFKey(equipInfo.Rank);
            // An empty key hides the whole tech level row, since the text's parent is switched
            // off.
            if (string.IsNullOrEmpty(techLevelStr))
            {
                TechLevelValue.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                TechLevelValue.transform.parent.gameObject.SetActive(true);
                TechLevelValue.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(techLevelStr);
            }
            // 品质等级
            var qualityRankStr = ClientStoreItemBaseHelper.GetItemSubRankLevelStrKey(equipInfo.SubRank);
            if (string.IsNullOrEmpty(qualityRankStr))
            {
                QualityRankValue.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                QualityRankValue.transform.parent.gameObject.SetActive(true);
                QualityRankValue.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(qualityRankStr);
            }

            // The size type key comes from both the item type and the config, and it is shown
            // without an empty check.
            var sizeTypeStrKey = ClientStoreItemBaseHelper.GetItemSizeTypeStringKey(itemInfo.GetItemType(), equipInfo);
            SizeTypeText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(sizeTypeStrKey);
        }
    }
}

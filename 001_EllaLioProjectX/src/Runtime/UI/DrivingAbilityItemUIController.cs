/*
 * Fills one ship row of a driving ability list: a ship icon, the ship's full type name, a super
 * weapon description and property name/value rows for a given license level, then switches the
 * root UI state. OnBindFiledsCompleted must run first. It builds the icon from a container prefab
 * and seeds the property controller list with the row already in the scene. UpdateDrivingShipInfo
 * then reuses those controllers, cloning that row for extra properties and hiding any left over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DrivingAbilityItemUIController : UIControllerBase
    {
        /// <summary>
        /// Icon controller created once in OnBindFiledsCompleted; it is null until then, so
        /// UpdateDrivingShipInfo must not be called earlier.
        /// </summary>
        CommonItemIconUIController m_shipCtrl;
        /// <summary>
        /// Pool of property row controllers: index 0 is the scene's own row, later entries are
        /// clones added on demand.
        /// </summary>
        List<CharacteristicItemUIController> m_propertyListCtrl;
        [AutoBind("./ShipInfo/IconNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ShipName;
        [AutoBind("./ShipInfo/ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform ShipDummy;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AbilityGetCtrl;
        [AutoBind("./Property", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ShipCharacteristicItemGoInstance;
        [AutoBind("./SuperDeviceGroup/PropertyName", AutoBindAttribute.InitState.NotInit, false)]
        public Text SuperWeaponEquipDesc;
        const string PrefabAsset_CommonItem = "CommonItemUIPrefab";
        public const string AbilityState_DrivingLiscen = "LiscenseGet";
        public const string AbilityState_MiddleSlot = "MiddleSlotGet";
        public const string AbilityState_LowSlot = "LowSlotGet";
        public const string AbilityState_None = "None";

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            GameObject prefabItemGo = GetAssetInContainer<GameObject>(PrefabAsset_CommonItem);
            GameObject go = GameObject.Instantiate(prefabItemGo);
            // Passing false keeps the clone's local layout relative to ShipDummy instead of
            // preserving its world position.
            go.transform.SetParent(ShipDummy, false);
            // Controllers are created on the clone before the icon controller is fetched from it
            // and initialised.
            PrefabControllerCreater.CreateAllControllers(go);
            m_shipCtrl = go.GetComponent<CommonItemIconUIController>();
            m_shipCtrl.Init(false);
            m_propertyListCtrl = new List<CharacteristicItemUIController>();
            // The existing row becomes the first pooled entry, so the first property reuses it
            // rather than a clone.
            m_propertyListCtrl.Add(ShipCharacteristicItemGoInstance.GetComponent<CharacteristicItemUIController>());
        }

        /// <summary>
        /// State names a UI state on AbilityGetCtrl, such as the AbilityState_ constants; level
        /// (default 1) selects both the property values and the super weapon text.
        /// </summary>
        public void UpdateDrivingShipInfo(ConfigDataSpaceShipInfo shipConf, Dictionary<string, UnityEngine.Object> resDict, string State, int level = 1)
        {
            ShipName.text = StoreItemUIHelper.GetShipFullTypeName(shipConf.ID);
            CommonItemIconUICtrlHelper.UpdateCommonItemIconWithShipConfigInfo(shipConf, false, false, m_shipCtrl, resDict);
            SuperWeaponEquipDesc.text = ShipUIHelper.GetSuperWeaponEquipDescByDrivingLicenseLevel(shipConf, level);
            List<CommonPropertyInfo> commonPropertyInfoList = ClientStoreItemShipHelper.GetShipDrivingLicensePropertyList(StoreItemType.StoreItemType_Ship, shipConf);
            List<PropertyValueStringPair> infoList = CommonPropertyUtil.GetPropertyStrListByProperyInfoList(commonPropertyInfoList, level);
            // On a null or empty list the rows keep whatever they showed on the previous call.
            if (infoList != null && infoList.Count > 0)
            {
                CreateCharacteristicItemListWithInfo(infoList);
            }
            AbilityGetCtrl.SetToUIStateExtra(State, false, true);
            
        }

        void CreateCharacteristicItemListWithInfo(List<PropertyValueStringPair> infoList)
        {
            for (int i = 0 ; i < infoList.Count; ++i)
            {
                // Grows the pool on demand: 3 properties with 1 pooled controller clones the row
                // twice, each parented to this transform.
                if (i >= m_propertyListCtrl.Count)
                {
                    GameObject go = GameObject.Instantiate(ShipCharacteristicItemGoInstance);
                    go.transform.SetParent(this.transform, false);
                    go.SetActive(true);
                    m_propertyListCtrl.Add(go.GetComponent<CharacteristicItemUIController>());
                }
                PropertyValueStringPair info = infoList[i];
                string propertyValueStr = info.Value;
                UnityUtil.SetGameObjectActive(m_propertyListCtrl[i].gameObject, true);
                m_propertyListCtrl[i].SetCharacteristicProfitValue(string.Format("{0}", propertyValueStr));
                m_propertyListCtrl[i].SetCharacteristicName(info.PropertyName);
            }
            // Hides surplus rows: with 5 pooled controllers and 2 properties, indices 2 to 4 are
            // deactivated.
            for (int i = infoList.Count; i < m_propertyListCtrl.Count; ++i)
            {
                m_propertyListCtrl[i].gameObject.SetActive(false);
            }
        }
    }
}

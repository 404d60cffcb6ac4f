/*
 * Wraps a child weapon-equip detail panel, which it creates from a container asset under a dummy
 * transform, and drives it in one of two modes. Assembly mode shows the replace button, and the
 * remove button only for non-ammo slots; view-only mode hides both and passes an ammo type with
 * its item config. Each public update call stores its arguments in fields before rendering, so a
 * tab change in the child replays the last mode and data. Tech-button clicks from the child are
 * re-raised through this panel's own event. OnBindFiledsCompleted must run before any show or
 * update call, since those use the child it creates.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HangarShipWeaponEquipDetailInfoPanelUIController : UIControllerBase
    {
        /// <summary>
        /// Holds the state last requested through ShowWeaponEquipDetailInfo, not whether the
        /// child's show process has finished.
        /// </summary>
        protected bool m_isShow;
        protected LBStaticWeaponEquipSlotGroup m_currSlotGroup;
        protected bool m_isAmmo;
        protected AmmoInfo m_ammoInfo;
        /// <summary>
        /// Chooses the path OnDetailInfoUITabChanged replays: true after a view-only update, false
        /// after an assembly update.
        /// </summary>
        protected bool m_isOnlyViewDetail;
        protected Dictionary<string, UnityEngine.Object> m_resDict;
        private HangarShipWeaponEquipDetailInfoUIController m_weaponEquipDetailInfoUICtrl;
        /// <summary>
        /// Key looked up in the asset container to get the child prefab.
        /// </summary>
        private string m_weaponEquipDetailInfoAssetName = "WeaponEquipDetailInfoUIPrefab";

        [AutoBind("./WeaponEquipDetailInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_eaponEquipDetailInfoDummy;
        [AutoBind("./BackGroundButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button BackGroundButton;
        [AutoBind("./ReplaceButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ReplaceButton;
        [AutoBind("./RemoveButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx RemoveButton;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            var weaponEquipDetailInfoUIPrefab = GetAssetInContainer(m_weaponEquipDetailInfoAssetName) as GameObject;
            var weaponEquipDetailInfoUIObj = GameObject.Instantiate(weaponEquipDetailInfoUIPrefab);
            // Passing false keeps the prefab's local transform values rather than its world
            // position under the dummy.
            weaponEquipDetailInfoUIObj.transform.SetParent(m_eaponEquipDetailInfoDummy, false);
            // The child stays hidden until ShowWeaponEquipDetailInfo drives it.
            weaponEquipDetailInfoUIObj.SetActive(false);
            PrefabControllerCreater.CreateAllControllers(weaponEquipDetailInfoUIObj);
            m_weaponEquipDetailInfoUICtrl = weaponEquipDetailInfoUIObj.GetComponent<HangarShipWeaponEquipDetailInfoUIController>();
            m_weaponEquipDetailInfoUICtrl.EventOnDetailInfoUITabChanged += OnDetailInfoUITabChanged;
            m_weaponEquipDetailInfoUICtrl.EventOnGotoTechButtonClick += OnGotoTechButtonClick;
        }

        public UIProcess ShowWeaponEquipDetailInfo(bool isShow, bool immediateComplete, bool allowToRefreshSameState = true)
        {
            m_isShow = isShow;
            // This panel's object is activated even when isShow is false, and hiding is left to
            // the child's returned process, which callers can wait on.
            gameObject.SetActive(true);
            return m_weaponEquipDetailInfoUICtrl.ShowWeaponEquipDetailInfo(isShow, immediateComplete, allowToRefreshSameState);
        }

        public bool IsShow()
        {
            return m_isShow;
        }

        public void UpdateWeaponEquipInfoAssemblyMode(
            LBStaticWeaponEquipSlotGroup slotGroup,
            bool isAmmo,
            Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            // Only the assembly fields are set, so m_ammoInfo keeps whatever an earlier view-only
            // call stored.
            m_isOnlyViewDetail = false;
            m_isAmmo = isAmmo;
            m_currSlotGroup = slotGroup;
            m_resDict = dynamicResCacheDict;
            UpdateWeaponEquipInfoAssemblyModeImp(slotGroup, isAmmo, dynamicResCacheDict);
        }

        public void UpdateWeaponEquipInfoOnlyViewMode(
            LBStaticWeaponEquipSlotGroup slotGroup,
            AmmoInfo ammoInfo,
            Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            // m_isAmmo is left from any earlier assembly call and is not used on this path.
            m_isOnlyViewDetail = true;
            m_ammoInfo = ammoInfo;
            m_currSlotGroup = slotGroup;
            m_resDict = dynamicResCacheDict;
            UpdateWeaponEquipInfoOnlyViewModeImp(slotGroup, ammoInfo, dynamicResCacheDict);
        }

        protected void UpdateWeaponEquipInfoOnlyViewModeImp(
            LBStaticWeaponEquipSlotGroup slotGroup,
            AmmoInfo ammoInfo,
            Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            ReplaceButton.gameObject.SetActive(false);
            RemoveButton.gameObject.SetActive(false);

            // The item config is looked up from the ammo's type and config id.
            m_weaponEquipDetailInfoUICtrl.UpdateWeaponEquipInfo(
                slotGroup,
                ammoInfo.m_ammoType,
                ClientStoreItemBaseHelper.GetItemConfigData(ammoInfo.m_ammoType, ammoInfo.m_ammoConfigId),
                false,
                false,
                dynamicResCacheDict,
                false);
        }

        protected void UpdateWeaponEquipInfoAssemblyModeImp(
            LBStaticWeaponEquipSlotGroup slotGroup,
            bool isAmmo,
            Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            ReplaceButton.gameObject.SetActive(true);
            // For example, isAmmo true shows replace and hides remove, while false shows both.
            if (isAmmo)
            {
                RemoveButton.gameObject.SetActive(false);
            }
            else
            {
                RemoveButton.gameObject.SetActive(true);
            }

            m_weaponEquipDetailInfoUICtrl.UpdateWeaponEquipInfo(
                slotGroup,
                isAmmo,
                dynamicResCacheDict);
        }

        private void OnDetailInfoUITabChanged()
        {
            // Before any update call this flag is false, so the assembly path runs with a null
            // slot group and null resource dictionary.
            if (m_isOnlyViewDetail)
            {
                UpdateWeaponEquipInfoOnlyViewModeImp(m_currSlotGroup, m_ammoInfo, m_resDict);
            }
            else
            {
                UpdateWeaponEquipInfoAssemblyModeImp(m_currSlotGroup, m_isAmmo, m_resDict);
            }
        }

        public event Action EventOnDetailInfoUITabChanged;

        private void OnGotoTechButtonClick(int techId)
        {
            // Passes the tech id through unchanged, and with no subscribers nothing is raised.
            EventOnGotoTechButtonClick?.Invoke(techId);
        }

        public event Action<int> EventOnGotoTechButtonClick;
    }
}

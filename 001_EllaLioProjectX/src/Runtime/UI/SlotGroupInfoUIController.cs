/*
 * Shows one weapon or equipment slot group of a ship component: an empty-slot image, or an item
 * icon that, for weapons, also shows an ammo count and fill bar. After the fields are bound,
 * OnBindFiledsCompleted creates one icon under ItemDummy and keeps its controller.
 * InitSlotGroupInfo relies on that controller, so it must run afterwards. InitSlotGroupInfo picks
 * the empty or filled layout through SetSlotState and then fills the widgets by item type. Each
 * method first checks its static DelegateBridge field, and if that field is set, it hands the
 * whole call over and skips its own body.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Runtime;
using IL;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SlotGroupInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Each bridge is null unless assigned elsewhere; a non-null one replaces the body of the
        /// method it is named after.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_OnBindFiledsCompleted;
        private static IL.DelegateBridge __Hotfix_InitSlotGroupInfo;
        private static IL.DelegateBridge __Hotfix_SetSlotState;

        public SlotGroupInfoUIController()
        {
        }

        protected override void OnBindFiledsCompleted()
        {
            IL.DelegateBridge hotfixOnBindFiledsCompleted = __Hotfix_OnBindFiledsCompleted;
            if (hotfixOnBindFiledsCompleted != null)
            {
                hotfixOnBindFiledsCompleted.__Gen_Delegate_Imp1(this);
            }
            else
            {
                base.OnBindFiledsCompleted();
                // The prefab is fetched by key from this controller's asset container, and
                // controllers on the new copy are created before it is attached.
                GameObject prefab = this.GetAssetInContainer<GameObject>("CommonItemIcon");
                GameObject go = UnityEngine.Object.Instantiate<GameObject>(prefab);
                PrefabControllerCreater.CreateAllControllers(go);
                // Passing false keeps the icon's local position and scale relative to ItemDummy
                // instead of preserving its world placement.
                go.transform.transform.SetParent(this.ItemDummy.transform, false);
                // m_itemCtrl is assigned only here, so any InitSlotGroupInfo call made before this
                // has run would dereference null in the weapon and equipment branches.
                this.m_itemCtrl = go.transform.gameObject.GetComponent<CommonItemIconUIController>();
                this.m_itemCtrl.Init(false);
            }
        }

        public void InitSlotGroupInfo(LBStaticWeaponEquipSlotGroup slotGroup, LogicBlockShipCompStaticResource lbShipResource, Dictionary<string, UnityEngine.Object> resDict)
        {
            IL.DelegateBridge hotfixInitSlotGroupInfo = __Hotfix_InitSlotGroupInfo;
            if (hotfixInitSlotGroupInfo != null)
            {
                hotfixInitSlotGroupInfo.__Gen_Delegate_Imp37(this, slotGroup, lbShipResource, resDict);
                return;
            }
            Debug.Log("slotGroup is null == " + (slotGroup == null));
            // A null group and a group with no item are handled alike: only the empty-slot image
            // is shown, and the icon and ammo widgets keep whatever values they had.
            if (slotGroup == null || slotGroup.IsGroupEmpty())
            {
                Debug.Log("slotGroup is null return ");
                this.SetSlotState(true);
            }
            else
            {
                Debug.Log("slotGroup.GetItemType():" + slotGroup.GetItemType());
                // The filled layout is switched on before the type check, so an item type other
                // than weapon or equipment shows AmmoRoot and ItemDummy with their previous
                // contents unchanged.
                this.SetSlotState(false);
                switch (slotGroup.GetItemType())
                {
                    case StoreItemType.StoreItemType_Weapon:
                        Debug.Log("HighSlotBulletValue is null == " + (HighSlotBulletValue == null));
                        Debug.Log("HighSlotBulletPB is null == " + (HighSlotBulletPB == null));
                        Debug.Log("m_itemCtrl is null == " + (m_itemCtrl == null));
                        // Weapons use both the ammo text and the bar, and both may have been
                        // hidden by an earlier equipment call.
                        HighSlotBulletValue.gameObject.SetActive(true);
                        HighSlotBulletPB.gameObject.SetActive(true);
                        m_itemCtrl.gameObject.SetActive(true);
                        Debug.Log("slotGroup.GetAmmoInfo() is null == " + (slotGroup.GetAmmoInfo() == null));
                        Debug.Log("slotGroup.GetAmmoClipSize() is 0 == " + (slotGroup.GetAmmoClipSize() == 0));
                        // Missing ammo info counts as zero rounds, so a clip size of 60 shows
                        // "0/60".
                        int ammoCount = slotGroup.GetAmmoInfo() == null ? 0 : slotGroup.GetAmmoInfo().m_ammoCount;
                        int ammoClipSize = slotGroup.GetAmmoClipSize();
                        this.HighSlotBulletValue.text = string.Format("{0}/{1}", ammoCount, ammoClipSize);
                        // Fill is count over clip size, for example 30 / 60 = 0.5; a clip size of
                        // 0 leaves the bar empty.
                        this.HighSlotBulletPB.fillAmount = ammoClipSize > 0 ? ammoCount * 1f / ammoClipSize : 0f;
                        // The icon is drawn from a FakeLBStoreItem built from the group's config,
                        // type, bind and freezing flags, always with a count of 1.
                        FakeLBStoreItem fakeItem1 = new FakeLBStoreItem(slotGroup.GetConfInfo<object>(), slotGroup.GetItemType(), slotGroup.GetItemIsBind(), slotGroup.GetItemIsFreezing(), 1);
                        CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(fakeItem1, this.m_itemCtrl, resDict, false, false);
                        break;
                    case StoreItemType.StoreItemType_Equip:
                        Debug.Log("HighSlotBulletValue is null == " + (HighSlotBulletValue == null));
                        Debug.Log("HighSlotBulletPB is null == " + (HighSlotBulletPB == null));
                        Debug.Log("m_itemCtrl is null == " + (m_itemCtrl == null));
                        // Equipment has no ammo, so the text and bar are hidden, and the freezing
                        // flag is always passed as false.
                        HighSlotBulletValue.gameObject.SetActive(false);
                        HighSlotBulletPB.gameObject.SetActive(false);
                        m_itemCtrl.gameObject.SetActive(true);
                        FakeLBStoreItem fakeItem2 = new FakeLBStoreItem(slotGroup.GetConfInfo<object>(), slotGroup.GetItemType(), slotGroup.GetItemIsBind(), false, 1);
                        CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(fakeItem2, this.m_itemCtrl, resDict, false, false);
                        break;
                }
            }
        }

        /// <summary>
        /// true shows only EmptySlotImage; false shows AmmoRoot and ItemDummy and hides
        /// EmptySlotImage.
        /// </summary>
        protected void SetSlotState(bool isEmptySlot)
        {
            IL.DelegateBridge hotfixSetSlotState = __Hotfix_SetSlotState;
            if (hotfixSetSlotState != null)
            {
                hotfixSetSlotState.__Gen_Delegate_Imp18(this, isEmptySlot);
            }
            else
            {
                this.AmmoRoot.SetActive(!isEmptySlot);
                this.ItemDummy.SetActive(!isEmptySlot);
                this.EmptySlotImage.SetActive(isEmptySlot);
            }
        }

        /// <summary>
        /// The icon controller created in OnBindFiledsCompleted, which is parented under ItemDummy.
        /// </summary>
        protected CommonItemIconUIController m_itemCtrl;
        [AutoBind("./ItemDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ItemDummy;
        [AutoBind("./AmmoRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AmmoRoot;
        [AutoBind("./EmptySlotImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject EmptySlotImage;
        /// <summary>
        /// Both ammo widgets sit under AmmoRoot, so hiding AmmoRoot in SetSlotState also hides
        /// them, whatever their own active state.
        /// </summary>
        [AutoBind("./AmmoRoot/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text HighSlotBulletValue;
        [AutoBind("./AmmoRoot/BulletProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image HighSlotBulletPB;
    }
}

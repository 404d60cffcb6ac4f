/*
 * Two controllers drive one weapon-equip slot cell in a ship hangar view. Once its auto-bound
 * fields are ready, each one creates an item-icon prefab under a dummy transform. On each update
 * it switches a state controller between an empty state that shows an add image and a filled state
 * that shows the item icon. The high-slot variant also shows an ammo bar for player ships, while
 * the general variant picks its add image by slot type and shows a lock state when the player
 * ship's setup environment rejects the slot group. RegisterItemClickEvent wires the button to a
 * private handler that raises an event carrying the value held in ItemIndex.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Slot cell for high-slot groups: the caller says whether the ship is the player's through a
    /// flag, and this variant also shows ammo progress.
    /// </summary>
    internal class ShipWeaponEquipHighSlotItemUIController : UIControllerBase
    {
        /// <summary>
        /// Assigned in OnBindFiledsCompleted; the filled branch of UpdateSlotGroup passes it to the
        /// icon helper, so binding has to finish before updates.
        /// </summary>
        public CommonItemIconUIController m_commonItemIconUICtrl;
        /// <summary>
        /// Raised only by OnSlotButtonClick, with m_itemIndex as the argument; subscribers are
        /// added through RegisterItemClickEvent.
        /// </summary>
        public event Action<int> EventOnSlotButtonClick;

        /// <summary>
        /// The state controller and SlotItemButton both bind to the root object itself.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./LockEffectRoot", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_lockStateCtrl;
        [AutoBind("./EquipedEffect", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_equipedEffectStateCtrl;
        [AutoBind("./CommonSlotItem/ItemDummy", AutoBindAttribute.InitState.NotInit)]
        public Transform commonItemUIPrefabDummy;
        [AutoBind("./CommonSlotItem/AddImage", AutoBindAttribute.InitState.NotInit)]
        public Image AddImage;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public Button SlotItemButton;
        [AutoBind("./AmmoProgressBar", AutoBindAttribute.InitState.NotInit)]
        public GameObject ProgressBar;
        [AutoBind("./AmmoProgressBar/Text", AutoBindAttribute.InitState.NotInit)]
        public Text AmmoNumber;
        [AutoBind("./AmmoProgressBar/ProgressBar", AutoBindAttribute.InitState.NotInit)]
        public Image AmmoProgressBar;
        [AutoBind("./HighSlotQuestionImage", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController AssemblyOptimizationStateCtrl;

        /// <summary>
        /// State names passed to m_stateCtrl; they must match states defined on that bound state
        /// controller.
        /// </summary>
        private string UIState_Empty = "NoItem";
        private string UIState_Normal = "HaveItem";

        private string m_commonItemAssetName = "CommonItemUIPrefab";
        /// <summary>
        /// Stays 0 until ItemIndex is set, and is the value every click reports to subscribers.
        /// </summary>
        private int m_itemIndex;

        // Hotfix: OnBindFiledsCompleted

        protected override void OnBindFiledsCompleted()
        {
            // The base call runs first so the auto-bound fields, including the dummy transform,
            // are filled before the prefab is parented to it.
            base.OnBindFiledsCompleted();

            // The icon prefab is looked up by asset name in this controller's asset container.
            GameObject prefab = this.GetAssetInContainer(m_commonItemAssetName) as GameObject;
            var commonItemObj = GameObject.Instantiate(prefab);
            // Passing false keeps the prefab's local layout relative to the dummy instead of
            // preserving its world position.
            commonItemObj.transform.SetParent(commonItemUIPrefabDummy, false);
            commonItemObj.SetActive(true);
            // Controllers are created on the new instance before the icon controller is fetched
            // and initialized.
            PrefabControllerCreater.CreateAllControllers(commonItemObj);
            m_commonItemIconUICtrl = commonItemObj.GetComponent<CommonItemIconUIController>();
            m_commonItemIconUICtrl.Init();
        }

        // Hotfix: RegisterItemClickEvent

        public void RegisterItemClickEvent(Action<int> action)
        {
            // Adds the button listener and the subscriber together; the listener is added again on
            // each call, and each added listener raises the event once per click.
            SlotItemButton.onClick.AddListener(OnSlotButtonClick);
            EventOnSlotButtonClick += action;
        }

        // Hotfix: EnableButtonClick

        public void EnableButtonClick(bool enable)
        {
            // Disabling the Button component stops onClick from firing while the GameObject stays
            // active.
            SlotItemButton.enabled = enable;
        }

        /// <summary>
        /// A null group and an empty group are both shown as empty; isPlayerShip alone decides
        /// whether the ammo bar can appear.
        /// </summary>
        public void UpdateSlotGroup(
            LBStaticWeaponEquipSlotGroup weaponSlotGroup,
            ILBStaticShip shipInfo,
            Dictionary<string, UnityEngine.Object> dynamicResCacheDict,
            bool isPlayerShip = true)
        {
            // The null test comes first, so IsGroupEmpty is never called on a null group.
            if (weaponSlotGroup == null || weaponSlotGroup.IsGroupEmpty())
            {
                m_stateCtrl.SetToUIStateExtra(UIState_Empty);
                // The empty state here always uses the high-slot add image, read through the
                // dynamic resource cache.
                this.AddImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/HighSlotGroupAddImage.png@HighSlotGroupAddImage", true);
            }
            else
            {
                m_stateCtrl.SetToUIStateExtra(UIState_Normal);
                // The icon is filled from the group's item type, config object, bind flag and
                // freezing flag.
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(
                weaponSlotGroup.GetItemType(),
                weaponSlotGroup.GetConfInfo<object>(),
                weaponSlotGroup.GetItemIsBind(),
                weaponSlotGroup.GetItemIsFreezing(),
                m_commonItemIconUICtrl,
                dynamicResCacheDict);

                // The ammo bar shows only for a player ship whose group reports IsEquip as false;
                // in every other filled case it is hidden.
                if (isPlayerShip && !weaponSlotGroup.IsEquip())
                {
                    ProgressBar.SetActive(true);
                    int ammoSize = weaponSlotGroup.GetAmmoClipSize();
                    int ammoCount = weaponSlotGroup.GetAmmoCount();
                    AmmoNumber.text = $"{ammoCount}/{ammoSize}";
                    // The float cast keeps the division from truncating; with 3 rounds of a
                    // 10-round clip the text reads "3/10" and the fill is 0.3, where integer
                    // division would give 0.
                    AmmoProgressBar.fillAmount = ammoCount / (float)ammoSize;
                }
                else
                {
                    ProgressBar.SetActive(false);
                }
            }
        }

        // Hotfix: ShowEquipedEffect

        public void ShowEquipedEffect()
        {
            // Only switches the effect to "Show"; this class has no matching call that hides it.
            m_equipedEffectStateCtrl.SetToUIStateExtra("Show");
        }

        // Hotfix: ShowAssemblyOptimizationState

        public void ShowAssemblyOptimizationState(
            bool isShown,
            bool isImmediateComplete,
            bool allowToRefreshSameState)
        {
            // Maps the flag to the "Show" or "Close" state and forwards the other two flags
            // unchanged.
            AssemblyOptimizationStateCtrl.SetToUIStateExtra(
                isShown ? "Show" : "Close",
                isImmediateComplete,
                allowToRefreshSameState);
        }

        // Hotfix: OnSlotButtonClick

        private void OnSlotButtonClick()
        {
            // Guards against clicks that arrive before any subscriber has been registered.
            if (EventOnSlotButtonClick != null)
            {
                EventOnSlotButtonClick(m_itemIndex);
            }
        }

        // Hotfix: set_ItemIndex get_ItemIndex

        public int ItemIndex
        {
            // Plain accessor pair over m_itemIndex; a value set here is what later clicks report.
            get
            {
                return m_itemIndex;
            }

            set
            {
                m_itemIndex = value;
            }
        }
    }


    /// <summary>
    /// General slot cell: the add image follows the group's slot type, and a lock overlay reflects
    /// availability on player ships.
    /// </summary>
    public class ShipWeaponEquipSlotItemUIController : UIControllerBase
    {
        public CommonItemIconUIController m_commonItemIconUICtrl;
        public event Action<int> EventOnSlotButtonClick;

        [AutoBind("./ItemDummy", AutoBindAttribute.InitState.NotInit)]
        public Transform m_commonItemUIPrefabDummy;
        [AutoBind("./AddImage", AutoBindAttribute.InitState.NotInit)]
        public Image AddImage;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./LockEffectRoot", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_lockStateCtrl;
        [AutoBind("./EquipedEffect", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_equipedEffectStateCtrl;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public Button SlotItemButton;
        [AutoBind("./CommonSlotItemQuestionImage", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController AssemblyOptimizationStateCtrl;

        private string UIState_Empty = "NoItem";
        private string UIState_Normal = "HaveItem";
        /// <summary>
        /// Applied to m_lockStateCtrl, not to m_stateCtrl.
        /// </summary>
        private string UISTate_Lock = "Lock";

        private string m_commonItemAssetName = "CommonItemUIPrefab";
        private int m_itemIndex;

        /// <summary>
        /// Keys for GetShipHangerAddImageResPath; LowSlotGroupsAddImage is used only by
        /// UpdateLowSlotGroups.
        /// </summary>
        private enum AddImageType
        {
            HighSlotGroupAddImage,
            MiddleSlotGroupAddImage,
            LowSlotGroupAddImage,
            LowSlotGroupsAddImage
        }

        // Hotfix: OnBindFiledsCompleted

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            GameObject prefab = this.GetAssetInContainer(m_commonItemAssetName) as GameObject;
            var commonItemObj = GameObject.Instantiate(prefab);
            commonItemObj.transform.SetParent(m_commonItemUIPrefabDummy, false);
            commonItemObj.SetActive(true);
            PrefabControllerCreater.CreateAllControllers(commonItemObj);
            m_commonItemIconUICtrl = commonItemObj.GetComponent<CommonItemIconUIController>();
            m_commonItemIconUICtrl.Init();
        }

        // Hotfix: RegisterItemClickEvent

        public void RegisterItemClickEvent(Action<int> action)
        {
            SlotItemButton.onClick.AddListener(OnSlotButtonClick);
            EventOnSlotButtonClick += action;
        }

        // Hotfix: EnableButtonClick

        public void EnableButtonClick(bool enable)
        {
            SlotItemButton.enabled = enable;
        }

        // Hotfix: UpdateSlotGroup UpdateLowSlotGroups

        public virtual void UpdateSlotGroup(
            LBStaticWeaponEquipSlotGroup weaponSlotGroup,
            ILBStaticShip shipInfo,
            Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            // GetSlotType is called directly, so the group must not be null. Only High, Middle and
            // Low are handled; any other slot type leaves the cell as it was.
            switch (weaponSlotGroup.GetSlotType())
            {
                case ShipEquipSlotType.ShipEquipSlotType_High:
                    SetSlotCommonInfo(weaponSlotGroup, AddImageType.HighSlotGroupAddImage, shipInfo, dynamicResCacheDict);
                    break;
                case ShipEquipSlotType.ShipEquipSlotType_Middle:
                    SetSlotCommonInfo(weaponSlotGroup, AddImageType.MiddleSlotGroupAddImage, shipInfo, dynamicResCacheDict);
                    break;
                case ShipEquipSlotType.ShipEquipSlotType_Low:
                    SetSlotCommonInfo(weaponSlotGroup, AddImageType.LowSlotGroupAddImage, shipInfo, dynamicResCacheDict);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Skips the slot-type switch and always uses the LowSlotGroupsAddImage path, whatever type
        /// the group reports.
        /// </summary>
        public virtual void UpdateLowSlotGroups(
            LBStaticWeaponEquipSlotGroup weaponSlotGroup,
            ILBStaticShip shipInfo,
            Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            // The same empty, filled and lock handling as UpdateSlotGroup applies.
            SetSlotCommonInfo(weaponSlotGroup, AddImageType.LowSlotGroupsAddImage, shipInfo, dynamicResCacheDict);
        }

        // Hotfix: ShowEquipedEffect

        public void ShowEquipedEffect()
        {
            m_equipedEffectStateCtrl.SetToUIStateExtra("Show");
        }

        // Hotfix: ShowAssemblyOptimizationState

        public void ShowAssemblyOptimizationState(
            bool isShown,
            bool isImmediateComplete,
            bool allowToRefreshSameState)
        {
            AssemblyOptimizationStateCtrl.SetToUIStateExtra(
                isShown ? "Show" : "Close",
                isImmediateComplete,
                allowToRefreshSameState);
        }

        // Hotfix: SetSlotCommonInfo

        private void SetSlotCommonInfo(
                    LBStaticWeaponEquipSlotGroup weaponSlotGroup,
                    AddImageType slotType,
                    ILBStaticShip shipInfo,
                    Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            // Both branches hide the lock root first, so a cell that was locked on an earlier
            // update starts cleared before availability is checked below.
            if (weaponSlotGroup.IsGroupEmpty())
            {
                m_lockStateCtrl.gameObject.SetActive(false);
                m_stateCtrl.SetToUIStateExtra(UIState_Empty);

                // Availability is always passed as true when picking the add-image path.
                string resPath = this.GetShipHangerAddImageResPath(slotType, true);
                this.AddImage.sprite = CommonUIUtil.GetSpriteFromCache(dynamicResCacheDict, resPath, true);
            }
            else
            {
                m_lockStateCtrl.gameObject.SetActive(false);
                m_stateCtrl.SetToUIStateExtra(UIState_Normal);
                // The same icon fill as the high-slot class, driven by the group's type, config,
                // bind and freezing data.
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithItem(
                weaponSlotGroup.GetItemType(),
                weaponSlotGroup.GetConfInfo<object>(),
                weaponSlotGroup.GetItemIsBind(),
                weaponSlotGroup.GetItemIsFreezing(),
                m_commonItemIconUICtrl,
                dynamicResCacheDict);
            }

            // The lock check runs for empty and filled groups alike, but only for player ships;
            // for other ships the lock root stays hidden.
            if (shipInfo is ILBStaticPlayerShip)
            {
                if (!((ILBStaticPlayerShip)shipInfo).GetLBWeaponEquipSetupEnv().
                    IsWeaponEquipSlotGroupOptAvaiable(weaponSlotGroup))
                {
                    // Reactivates the lock root's GameObject, which was deactivated above, and
                    // sets the lock state.
                    m_lockStateCtrl.gameObject.SetActive(true);
                    m_lockStateCtrl.SetToUIStateExtra(UISTate_Lock);
                }
            }
        }

        // Hotfix: GetShipHangerAddImageResPath

        private string GetShipHangerAddImageResPath(AddImageType addImageType, bool isAvailable)
        {
            // Maps each AddImageType to a sprite path within the Hangar image folder.
            switch (addImageType)
            {
                case AddImageType.HighSlotGroupAddImage:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/HighSlotGroupAddImage.png@HighSlotGroupAddImage";
                case AddImageType.MiddleSlotGroupAddImage:
                    if (isAvailable)
                    {
                        return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/MiddleSlotGroupAddImage.png@MiddleSlotGroupAddImage";
                    }
                    else
                    {
                        return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/MiddleSlotGroupAddImage.png@MiddleSlotGroupAddImage";
                    }
                case AddImageType.LowSlotGroupAddImage:
                    if (isAvailable)
                    {
                        return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/LowSlotGroupAddImage.png@LowSlotGroupAddImage";
                    }
                    else
                    {
                        return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/LowSlotGroupAddImage.png@LowSlotGroupAddImage";
                    }
                case AddImageType.LowSlotGroupsAddImage:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Hangar/Group01_ABS/LowSlotGroupsAddImage.png@LowSlotGroupsAddImage";
                default:
                    return string.Empty;
            }
        }

        // Hotfix: OnSlotButtonClick

        private void OnSlotButtonClick()
        {
            // Guards against clicks that arrive before any subscriber has been registered.
            if (EventOnSlotButtonClick != null)
            {
                EventOnSlotButtonClick(m_itemIndex);
            }
        }

        // Hotfix: set_ItemIndex get_ItemIndex

        public int ItemIndex
        {
            // Plain accessor pair over m_itemIndex; a value set here is what later clicks report.
            get
            {
                return m_itemIndex;
            }

            set
            {
                m_itemIndex = value;
            }
        }
    }
}

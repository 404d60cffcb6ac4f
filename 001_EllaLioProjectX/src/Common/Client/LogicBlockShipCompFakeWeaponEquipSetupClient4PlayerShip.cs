/*
 * Fits weapons and equipment onto a fake player ship's slot groups for preview. Initialize stores
 * the owner and the real ship's weapon component. SetItem2SlotGroup uses that component to carry
 * over the ammo loaded in the matching source slot. A fit runs in this order: validate through the
 * fake setup environment, empty the group, synthesize a one-count unbound item, choose the ammo
 * and set it. Then EventOnWeaponEquipUpdating fires and the owner's property calculator is marked
 * dirty so derived stats are recomputed.
 */
using System;
using UnityEngine;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    // 伪静态游戏玩家舰船武备设置模块（Client）
    public class LogicBlockShipCompFakeWeaponEquipSetupClient4PlayerShip : LogicBlockShipCompWeaponEquipSetupClient4PlayerShip
    {
        /// <summary>
        /// Fake owner ship; it supplies the setup environment and the property calculator.
        /// </summary>
        protected ILBFakeStaticShipClient m_ownerShip;
        /// <summary>
        /// Source ship's component whose slot groups are matched by type and index to find ammo to
        /// carry over.
        /// </summary>
        public LogicBlockShipCompStaticWeaponEquipBase m_sourceShipWeapEquip;

        public LogicBlockShipCompFakeWeaponEquipSetupClient4PlayerShip()
        {
        }

        /// <summary>
        /// Must run before any fitting. The owner is also handed to the base initializer, and its
        /// result is returned.
        /// </summary>
        public bool Initialize(ILBFakeStaticShipClient ownerShip, LogicBlockShipCompStaticWeaponEquipBase sourceShipWeapEquip)
        {
            m_ownerShip = ownerShip;
            m_sourceShipWeapEquip = sourceShipWeapEquip;
            return base.Initialize(ownerShip);
        }

        public bool SetItem2SlotGroup(LBStaticWeaponEquipSlotGroup group, StoreItemType itemType, int itemConfigId, bool isFakeItem = true)
        {
            // Any nonzero code rejects the fit and leaves the group untouched: -403 for a
            // slot-type mismatch, -401 for an item that is neither weapon nor equipment.
            int checkErrno = CheckForSetItem2SlotGroup(group, itemType, itemConfigId);
            if (checkErrno != 0)
            {
                return false;
            }

            var sourceShipSlotGroup = GetMatchSourceStaticWeaponEquipSlotGroup(group);
            AmmoInfo sourceAmmoInfo = null;
            if (sourceShipSlotGroup != null && sourceShipSlotGroup.GetAmmoInfo() != null)
            {
                // A new AmmoInfo is built from the source's, so the fake group gets its own
                // instance rather than the source group's object.
                sourceAmmoInfo = new AmmoInfo(sourceShipSlotGroup.GetAmmoInfo());
            }
            // An occupied group is emptied before the new item is set.
            if (!group.IsGroupEmpty())
            {
                group.RemoveItem();
            }

            // Count 1 stands for a single fitted module. The item's weapon config drives the ammo
            // fit check and the default ammo below.
            LBStoreItemClient fakeItem = CreateFakeLBStoreItem(itemType, itemConfigId, 1);
            var newWeaponConfInfo = fakeItem.GetConfigInfo<ConfigDataWeaponInfo>();
            var weaponEquipSetupEnv =
                m_ownerShip.GetLBWeaponEquipSetupEnv() as LogicBlockShipCompFakeWeaponEquipSetupEnv4PlayerShip;
            // The source ammo is kept only if it has a config id, a nonzero count and fits the new
            // weapon; otherwise a fake (previewed) item gets the weapon's default ammo, and a template
            // fitting (isFakeItem false), which only weighs CPU and power, gets none.
            if (sourceAmmoInfo != null
                && sourceAmmoInfo.m_ammoConfigId != 0
                && sourceAmmoInfo.m_ammoCount != 0
                && weaponEquipSetupEnv != null
                && weaponEquipSetupEnv.IsAmmoMatchWithWeapon(weaponConf: newWeaponConfInfo, ammoType: sourceAmmoInfo.m_ammoType, ammoConfigId: sourceAmmoInfo.m_ammoConfigId))
            {
                group.SetItem(fakeItem, sourceAmmoInfo);
            }
            else
            {
                var defaultAmmoInfo = isFakeItem ? LBStaticWeaponEquipSlotGroup.GetDefaultAmmoInfo(newWeaponConfInfo) : null;
                group.SetItem(fakeItem, defaultAmmoInfo);
            }

            if (EventOnWeaponEquipUpdating != null)
            {
                EventOnWeaponEquipUpdating();
            }

            // Invalidates the owner's property calculation so stats reflect the new fitting.
            m_ownerShip.GetLBPropertiesCalc().GetPropertiesCalculater().SetDirty(0);

            return true;
        }

        /// <summary>
        /// When the group reports nothing removed, returns false with no event and no invalidation.
        /// </summary>
        public bool RemoveItemFromSlotGroup(LBStaticWeaponEquipSlotGroup group)
        {
            if (group.RemoveItem())
            {
                if (EventOnWeaponEquipUpdating != null)
                {
                    EventOnWeaponEquipUpdating();
                }

                m_ownerShip.GetLBPropertiesCalc().GetPropertiesCalculater().SetDirty(0);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Served from the fake owner, the same object the other methods cast to the fake
        /// environment type.
        /// </summary>
        protected override LogicBlockShipCompWeaponEquipSetupEnv GetLBWeaponEquipSetupEnv()
        {
            return m_ownerShip.GetLBWeaponEquipSetupEnv();
        }

        /// <summary>
        /// Maps by slot type and group index. For example, the middle group at index 2 maps to
        /// GetMiddleSlotGroup(2). Any other slot type gives null, and SetItem2SlotGroup then falls
        /// back to default ammo or none.
        /// </summary>
        protected LBStaticWeaponEquipSlotGroup GetMatchSourceStaticWeaponEquipSlotGroup(LBStaticWeaponEquipSlotGroup fakeGroup)
        {
            LBStaticWeaponEquipSlotGroup sourceStaticWeaponEquipSlotGroup = null;
            ShipEquipSlotType slotType = fakeGroup.GetSlotType();
            int slotIndex = fakeGroup.GetGroupIndex();

            if (slotType == ShipEquipSlotType.ShipEquipSlotType_High)
            {
                sourceStaticWeaponEquipSlotGroup = m_sourceShipWeapEquip.GetHighSlotGroup(slotIndex);
            }
            else if (slotType == ShipEquipSlotType.ShipEquipSlotType_Middle)
            {
                sourceStaticWeaponEquipSlotGroup = m_sourceShipWeapEquip.GetMiddleSlotGroup(slotIndex);
            }
            else if (slotType == ShipEquipSlotType.ShipEquipSlotType_Low)
            {
                sourceStaticWeaponEquipSlotGroup = m_sourceShipWeapEquip.GetLowSlotGroup(slotIndex);
            }

            return sourceStaticWeaponEquipSlotGroup;
        }

        protected int CheckForSetItem2SlotGroup(LBStaticWeaponEquipSlotGroup group, StoreItemType itemType, int itemConfigId)
        {
            LogicBlockShipCompFakeWeaponEquipSetupEnv4PlayerShip weaponEquipSetupEnv =
                m_ownerShip.GetLBWeaponEquipSetupEnv() as LogicBlockShipCompFakeWeaponEquipSetupEnv4PlayerShip;
            return weaponEquipSetupEnv.CheckForSetItem2SlotGroup(group, itemType, itemConfigId);
        }

        /// <summary>
        /// Builds an unbound client store item from type, config id and count alone, so it can be
        /// fitted and queried for its config.
        /// </summary>
        protected LBStoreItemClient CreateFakeLBStoreItem(StoreItemType itemType, int itemConfigId, int num)
        {
            return new LBStoreItemClient(new StoreItemInfo() { m_itemInfo = new ItemInfo() { m_configId = itemConfigId, m_count = num, m_type = itemType, m_isBind = false } });
        }

        /// <summary>
        /// Field-like override; this class raises its own backing field after each change.
        /// </summary>
        public override event Action EventOnWeaponEquipUpdating;
    }
}

/*
 * Player-ship variant of the client weapon equip setup, implementing the base class's hooks
 * against the player's own item store. Setting a group suspends one unit of the source item,
 * adding Freezing to the reason when the item is frozen, then records its store index and attaches
 * it; a separate hook loads ammo into the new weapon, preferring requested ammo, then matching
 * ammo removed from the old weapon, then an automatic choice. CPU and power checks compare an
 * item's cost against the ship's final values minus what all equipped items already use. Unsetting
 * returns loaded ammo to the item store before the item is resumed and the group cleared, and both
 * paths raise EventOnWeaponEquipUpdating and mark the properties calculator dirty.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Common.Client
{
    //运行在客户端的逻辑
    public class LogicBlockShipCompWeaponEquipSetupClient4PlayerShip : LogicBlockShipCompWeaponEquipSetupClientBase
    {
        /// <summary>
        /// Typed owner, set only when base initialization succeeds; the as cast leaves it null if
        /// the ship is not an ILBStaticPlayerShip.
        /// </summary>
        protected ILBStaticPlayerShip m_ownerShip;

        public LogicBlockShipCompWeaponEquipSetupClient4PlayerShip()
        {
        }

        public override bool Initialize(ILBStaticShip ownerShip)
        {
            if(base.Initialize(ownerShip))
            {
                m_ownerShip = ownerShip as ILBStaticPlayerShip;
                return true;
            }

            return false;
        }

        protected override bool SuspendItemForSlotGroupSet(
            LBStoreItem srcItem, int destStoreItemIndex,
            ulong destStoreItemInstanceId, out LBStoreItem destStoreItem)
        {
            ItemSuspendReason reason;
            LogicBlockItemStoreClient itemStore;

            //这个函数只是冻结物品，但不一定在舰船上装备物品，因此替换舰船装备的原因是不确定的
            reason = ItemSuspendReason.EquipOnShip;
            if (srcItem.IsFreezing())
            {
                // A frozen item keeps that state in the suspend reason: EquipOnShip combined with
                // Freezing.
                reason |= ItemSuspendReason.Freezing;
            }

            itemStore = m_ownerShip.GetLBPlayerContext().GetLBItemStore() as
                LogicBlockItemStoreClient;
            // Exactly one unit is suspended; destStoreItem receives the entry at the given index
            // and instance id.
            if (!itemStore.SuspendItem(srcItem, 1, reason, destStoreItemIndex,
                destStoreItemInstanceId, out destStoreItem))
            {
                return false;
            }

            return true;
        }

        protected override void UpdateCacheInfoForSetSlotGroup(LBStaticWeaponEquipSlotGroup group,
            LBStoreItem destItem)
        {
            m_ownerShip.GetShipDataContainer().UpdateSlotGroupInfo(group.GetSlotType(),
                group.GetGroupIndex(), destItem.GetStoreItemIndex());
            // The container is updated before the group, so both hold the suspended item's store
            // index.
            group.SetItem(destItem, null);
        }

        protected override void AutoLoadAmmoForSlotGroupSet(SimpleItemInfo ammoRequire,
            LBStaticWeaponEquipSlotGroup group, AmmoStoreItemInfo removedAmmo)
        {
            LogicBlockItemStoreBase itemStoreBase;
            int addCount;
            int errCode;
            bool bLoadDefault;
            ConfigDataWeaponInfo weaponInfo;
            LogicBlockShipCompWeaponAmmoSetup4PlayerShip weaponAmmoSetup;
            LogicBlockShipCompWeaponEquipSetupEnv4PlayerShip env;

            itemStoreBase = m_ownerShip.GetLBPlayerContext().GetLBItemStore();

            //首先根据需求装备弹药
            if (ammoRequire.m_id != 0)
            {
                // The fill is capped by both empty clip space and stock: 20 empty and 12 in store
                // gives 12; zero in either skips the reload.
                addCount = Math.Min(group.GetEmptyAmmoClipCount(),
                    itemStoreBase.GetMSStoreItemCountById(ammoRequire.m_itemType, ammoRequire.m_id));
                if (addCount != 0)
                {
                    // errCode is ignored; a failed reload does not stop the equip, since this hook
                    // returns nothing.
                    m_ownerShip.GetLBWeaponAmmoSetup().ReloadAmmoFromMSStoreImpl(group,
                        ammoRequire.m_itemType, ammoRequire.m_id, addCount, out errCode);
                }
            }
            else
            {
                // The automatic choice is used unless the previously removed ammo suits the new
                // weapon.
                bLoadDefault = true;

                //填充之前卸载下来的弹药
                if (removedAmmo != null && removedAmmo.m_ammoCount > 0)
                {
                    weaponInfo = group.GetConfInfo<ConfigDataWeaponInfo>();
                    env = GetLBWeaponEquipSetupEnv() as LogicBlockShipCompWeaponEquipSetupEnv4PlayerShip;
                    // Ammo unloaded from the old weapon is reused only if the environment says it
                    // matches the new weapon's config.
                    if (env.IsAmmoMatchWithWeapon(weaponInfo, removedAmmo.m_ammoType, removedAmmo.m_ammoConfigId))
                    {
                        // No zero check here: matching ammo that is out of stock still clears
                        // bLoadDefault, so the automatic choice is skipped.
                        addCount = Math.Min(group.GetEmptyAmmoClipCount(),
                            itemStoreBase.GetMSStoreItemCountById(removedAmmo.m_ammoType, removedAmmo.m_ammoConfigId));
                        m_ownerShip.GetLBWeaponAmmoSetup().ReloadAmmoFromMSStoreImpl(group,
                            removedAmmo.m_ammoType, removedAmmo.m_ammoConfigId, addCount, out errCode);
                        bLoadDefault = false;
                    }
                }

                if (bLoadDefault)
                {
                    weaponAmmoSetup = m_ownerShip.GetLBWeaponAmmoSetup();
                    int ammoCount = 0;
                    // AutoReloadAmmoImpl picks the ammo itself; its count and errCode are
                    // discarded.
                    weaponAmmoSetup.AutoReloadAmmoImpl(group, out ammoCount, out errCode);
                }
            }

            // Whatever path ran, a group still without an ammo config id (0) gets the default ammo
            // applied.
            if (group.GetAmmoConfId() == 0)
            {
                m_ownerShip.GetLBWeaponAmmoSetup().ApplyDefaultAmmo(group);
            }
        }

        protected override void PostSetItem2SlotGroup(LBStaticWeaponEquipSlotGroup group)
        {
            //通知本组件的订阅者，自己的装备即将变动
            if (EventOnWeaponEquipUpdating != null)
            {
                EventOnWeaponEquipUpdating();
            }

            m_ownerShip.GetLBPropertiesCalc().GetPropertiesCalculater().SetDirty(0);
        }

        protected override bool CheckWeaponEquipSetCpuCost(LBStoreItem srcMSStoreItem, out int errCode)
        {
            float currShipCPU;
            float itemCostCPU;

            errCode = 0;

            // Free CPU is the ship's final CPU minus what all equipped items already cost.
            currShipCPU = m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(
                PropertiesId.PropertiesId_ShipCPU_Final) - GetAllItemCostCPU();
            itemCostCPU = m_ownerShip.GetLBWeaponEquipSetupEnv().CalcItemCostCPUAfterEquipped(srcMSStoreItem);
            // The item's cost is rounded up before comparing: cost 4.2 against 4.5 free becomes 5
            // and fails with -418; a cost of 0 or less always passes.
            if (itemCostCPU > 0 && Math.Ceiling(itemCostCPU) > currShipCPU)
            {
                errCode = -418;
                return false;
            }

            return true;
        }

        protected override bool CheckWeaponEquipSetPowerCost(LBStoreItem srcMSStoreItem, out int errCode)
        {
            float currShipPower;
            float itemCostPower;

            errCode = 0;

            currShipPower = m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(
                PropertiesId.PropertiesId_ShipPower_Final) - GetAllItemCostPower();
            // Power follows the same rule, failing with -419 when the rounded-up cost exceeds free
            // power.
            itemCostPower = m_ownerShip.GetLBWeaponEquipSetupEnv().CalcItemCostPowerAfterEquipped(srcMSStoreItem);
            if (itemCostPower > 0 && Math.Ceiling(itemCostPower) > currShipPower)
            {
                errCode = -419;
                return false;
            }

            return true;
        }

        protected override bool PreProcessingForUnsetWeaponGroup(LBStaticWeaponEquipSlotGroup group,
            AmmoStoreItemInfo ammoInfo)
        {
            LogicBlockShipCompWeaponAmmoSetup4PlayerShipClient ammoSetup;

            ammoSetup = m_ownerShip.GetLBWeaponAmmoSetup() as
                LogicBlockShipCompWeaponAmmoSetup4PlayerShipClient;

            // Ammo is unloaded only when ammoInfo names a config id; it always returns to the item
            // store, and a failed unload stops the unset by returning false.
            if (ammoInfo != null && ammoInfo.m_ammoConfigId != 0)
            {
                if (!ammoSetup.RemoveAmmoFromSlotGroup(group, true, ammoInfo))
                {
                    return false;
                }
            }

            return true;
        }

        //将一个装备从舰船装备槽组里卸载下来
        protected override bool ResumeItemFromSlotGroup(LBStaticWeaponEquipSlotGroup group,
            int destStoreItemIndex, ulong destStoreItemInstanceId, out LBStoreItem to)
        {
            LogicBlockItemStoreClient itemStore;
            LBStoreItem from;

            itemStore = m_ownerShip.GetLBPlayerContext().GetLBItemStore() as LogicBlockItemStoreClient;
            // The equipped item is found by the index written in UpdateCacheInfoForSetSlotGroup.
            from = itemStore.GetItemByIndex(group.GetEquipedItemStoreIndex());

            if (!itemStore.ResumeItem(from, 1, destStoreItemIndex,
                destStoreItemInstanceId, out to))
            {
                return false;
            }

            return true;
        }

        protected override void UpdateCacheInfoForUnsetSlotGroup(LBStaticWeaponEquipSlotGroup group)
        {
            m_ownerShip.GetShipDataContainer().UpdateSlotGroupInfo(group.GetSlotType(),
                group.GetGroupIndex(), -1);
            group.RemoveItem();
        }

        protected override void PostRemoveItemFromSlotGroup()
        {
            if (EventOnWeaponEquipUpdating != null)
            {
                EventOnWeaponEquipUpdating();
            }

            // Runs after subscribers are notified, so properties are marked for recalculation only
            // once handlers have run.
            m_ownerShip.GetLBPropertiesCalc().GetPropertiesCalculater().SetDirty(0);
        }

        protected override List<LBStaticWeaponEquipSlotGroup> CollectAllRemoveWeaponEquipGroups()
        {
            List<LBStaticWeaponEquipSlotGroup> collectedGroups;

            collectedGroups = new List<LBStaticWeaponEquipSlotGroup>();

            // Groups are collected high, then middle, then low, skipping empty ones, and the list
            // keeps that order.
            foreach (LBStaticWeaponEquipSlotGroup group in LbWeaponEquip.GetHighSlotGroups())
            {
                if(!group.IsGroupEmpty())
                {
                    collectedGroups.Add(group);
                }
            }

            foreach (LBStaticWeaponEquipSlotGroup group in LbWeaponEquip.GetMiddleSlotGroups())
            {
                if (!group.IsGroupEmpty())
                {
                    collectedGroups.Add(group);
                }
            }

            foreach (LBStaticWeaponEquipSlotGroup group in LbWeaponEquip.GetLowSlotGroups())
            {
                if (!group.IsGroupEmpty())
                {
                    collectedGroups.Add(group);
                }
            }

            return collectedGroups;
        }

        protected override LogicBlockShipCompWeaponEquipSetupEnv GetLBWeaponEquipSetupEnv()
        {
            return m_ownerShip.GetLBWeaponEquipSetupEnv();
        }

        public ulong GetAllItemStoreSize()
        {
            // These four totals are read from the weapon-equip environment; GetAllItemCostCPU and
            // GetAllItemCostPower feed the budget checks above.
            return m_ownerShip.GetLBWeaponEquipSetupEnv().GetAllItemStoreSize();
        }

        public ulong GetAllAmmoStoreSize()
        {
            return m_ownerShip.GetLBWeaponEquipSetupEnv().GetAllAmmoStoreSize();
        }

        public uint GetAllItemCostCPU()
        {
            return m_ownerShip.GetLBWeaponEquipSetupEnv().GetAllItemCostCPU();
        }

        public uint GetAllItemCostPower()
        {
            return m_ownerShip.GetLBWeaponEquipSetupEnv().GetAllItemCostPower();
        }

        /// <summary>
        /// Raised from both PostSetItem2SlotGroup and PostRemoveItemFromSlotGroup.
        /// </summary>
        public override event Action EventOnWeaponEquipUpdating;
    }
}

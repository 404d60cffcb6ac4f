/*
 * Flag-ship variant of the client weapon equip setup, filling in the base class's hooks so
 * equipment moves through the guild item store. Setting a slot group suspends one unit of the
 * source item with reason EquipOnShip, writes the resulting store index into the ship data
 * container and attaches the item to the group; unsetting resumes the equipped item, writes -1 for
 * the group and clears it. After either change the hooks raise EventOnWeaponEquipUpdating and mark
 * the properties calculator dirty. Ammo loading, pre-unset processing and the CPU and power checks
 * do nothing and succeed, and only low slot groups are gathered for bulk removal.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    //运行在客户端的逻辑
    public class LogicBlockShipCompWeaponEquipSetupClient4FlagShip : LogicBlockShipCompWeaponEquipSetupClientBase
    {
        /// <summary>
        /// Typed owner, set only when base initialization succeeds; the as cast leaves it null if
        /// the ship is not an ILBStaticFlagShip.
        /// </summary>
        protected ILBStaticFlagShip m_ownerShip;

        public LogicBlockShipCompWeaponEquipSetupClient4FlagShip()
        {

        }

        public override bool Initialize(ILBStaticShip ownerShip)
        {
            if (base.Initialize(ownerShip))
            {
                m_ownerShip = ownerShip as ILBStaticFlagShip;
                return true;
            }

            return false;
        }

        protected override bool SuspendItemForSlotGroupSet(
            LBStoreItem srcItem, int destStoreItemIndex,
            ulong destStoreItemInstanceId, out LBStoreItem destStoreItem)
        {
            ItemSuspendReason reason;
            IGuildItemStoreItemOperationClient itemStore;

            reason = ItemSuspendReason.EquipOnShip;

            itemStore = m_ownerShip.GetGuildItemStore() as
                IGuildItemStoreItemOperationClient;
            // Exactly one unit is suspended per slot group; on success destStoreItem is the entry
            // produced at the given index and instance id.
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
            // The stored index links the group to the suspended item; ResumeItemFromSlotGroup
            // later finds the item again through the group's equipped index.
            m_ownerShip.GetShipDataContainer().UpdateSlotGroupInfo(group.GetSlotType(),
                group.GetGroupIndex(), destItem.GetStoreItemIndex());
            group.SetItem(destItem, null);
        }

        /// <summary>
        /// Empty: equipping a flag-ship weapon loads no ammo through this hook.
        /// </summary>
        protected override void AutoLoadAmmoForSlotGroupSet(SimpleItemInfo ammoRequire,
            LBStaticWeaponEquipSlotGroup group, AmmoStoreItemInfo removedAmmo)
        {
        }

        protected override void PostSetItem2SlotGroup(LBStaticWeaponEquipSlotGroup group)
        {
            //通知本组件的订阅者，自己的装备即将变动
            if (EventOnWeaponEquipUpdating != null)
            {
                EventOnWeaponEquipUpdating();
            }

            // Runs after subscribers are notified, so handlers are called before the properties
            // are marked for recalculation.
            m_ownerShip.GetLBPropertiesCalc().GetPropertiesCalculater().SetDirty(0);
        }

        protected override bool PreProcessingForUnsetWeaponGroup(LBStaticWeaponEquipSlotGroup group,
            AmmoStoreItemInfo ammoInfo)
        {
            // Nothing needs unloading before a flag-ship group is unset, so this always lets the
            // unset proceed.
            return true;
        }

        //将一个装备从舰船装备槽组里卸载下来
        protected override bool ResumeItemFromSlotGroup(LBStaticWeaponEquipSlotGroup group,
            int destStoreItemIndex, ulong destStoreItemInstanceId, out LBStoreItem to)
        {
            IGuildItemStoreItemOperationClient itemStore;
            LBStoreItem from;

            itemStore = m_ownerShip.GetGuildItemStore() as IGuildItemStoreItemOperationClient;
            // The equipped item is looked up by the group's stored store index, the value written
            // when the group was set.
            from = itemStore.GetItemInfoByIndex(group.GetEquipedItemStoreIndex());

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

            m_ownerShip.GetLBPropertiesCalc().GetPropertiesCalculater().SetDirty(0);
        }

        protected override bool CheckWeaponEquipSetCpuCost(LBStoreItem srcMSStoreItem, out int errCode)
        {
            // Flag ships have no CPU budget here: the check always passes with errCode 0.
            errCode = 0;
            return true;
        }

        protected override bool CheckWeaponEquipSetPowerCost(LBStoreItem srcMSStoreItem, out int errCode)
        {
            // Power is likewise unchecked and always passes.
            errCode = 0;
            return true;
        }

        protected override List<LBStaticWeaponEquipSlotGroup> CollectAllRemoveWeaponEquipGroups()
        {
            List<LBStaticWeaponEquipSlotGroup> collectedGroups;
            
            collectedGroups = new List<LBStaticWeaponEquipSlotGroup>();

            // Only low slot groups are scanned; empty groups are skipped, so the list is empty
            // when nothing is equipped there.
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

        /// <summary>
        /// Raised from both PostSetItem2SlotGroup and PostRemoveItemFromSlotGroup.
        /// </summary>
        public override event Action EventOnWeaponEquipUpdating;
    }
}

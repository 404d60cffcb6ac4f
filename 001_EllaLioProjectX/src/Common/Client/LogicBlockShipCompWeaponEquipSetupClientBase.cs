/*
 * Equips and unequips ship weapon or equipment slot groups by running fixed sequences of abstract
 * steps that a concrete client subclass supplies. Equipping suspends the source store item into a
 * destination store item, updates cached slot info, auto-loads ammo for weapon groups, then runs a
 * post hook. Unequipping first lets weapon groups pre-process their ammo, then resumes the item
 * back to the store, updates the cache and runs a post hook. Bulk removal asks the subclass for
 * the groups and unequips them one by one, pairing each group with the entry at the same index in
 * the caller's lists.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public abstract class LogicBlockShipCompWeaponEquipSetupClientBase :
        LogicBlockShipCompWeaponEquipSetupBase
    {
        /// <summary>
        /// Public entry point that forwards to SetItem2SlotGroupImpl and passes its result and out
        /// values through unchanged.
        /// </summary>
        public  bool SetItem2SlotGroup(
            LBStaticWeaponEquipSlotGroup group,
            LBStoreItem srcMSStoreItem,
            SimpleItemInfo ammoRequire,
            AmmoStoreItemInfo removedAmmo,
            int destStoreItemIndex,
            ulong destStoreItemInstanceId,
            out LBStoreItem destStoreItem,
            out int operationResult)
        {
            if (!SetItem2SlotGroupImpl(
                group,
                srcMSStoreItem,
                ammoRequire,
                removedAmmo,
                destStoreItemIndex,
                destStoreItemInstanceId,
                out destStoreItem,
                out operationResult))
            {
                return false;
            }
            return true;
        }

        protected bool SetItem2SlotGroupImpl(
            LBStaticWeaponEquipSlotGroup group,
            LBStoreItem srcMSStoreItem,
            SimpleItemInfo ammoRequire,
            AmmoStoreItemInfo removedAmmo,
            int destStoreItemIndex,
            ulong destStoreItemInstanceId,
            out LBStoreItem destStoreItem,
            out int operationResult)
        {
            // operationResult is set before any step runs, so it holds this value even when
            // suspending fails: 1 when the source stack holds exactly one item, 0 otherwise.
            operationResult = srcMSStoreItem.GetItemCount() == 1 ? 1 : 0;
            destStoreItem = null;
            // Suspending must come first because it produces destStoreItem, which the cache update
            // below needs.
            if (!SuspendItemForSlotGroupSet(
                srcMSStoreItem,
                destStoreItemIndex,
                destStoreItemInstanceId,
                out destStoreItem))
            {
                return false;
            }
            UpdateCacheInfoForSetSlotGroup(group, destStoreItem);
            // Only weapon groups get ammo auto-loaded; other groups skip straight to the post
            // hook.
            if (group.IsWeapon())
            {
                AutoLoadAmmoForSlotGroupSet(
                    ammoRequire,
                    group,
                    removedAmmo);
            }
            PostSetItem2SlotGroup(group);
            return true;
        }

        /// <summary>
        /// Public entry point that forwards to RemoveItemFromSlotGroupImpl unchanged.
        /// </summary>
        public bool RemoveItemFromSlotGroup(
            LBStaticWeaponEquipSlotGroup group,
            int destStoreItemIndex,
            ulong destStoreItemInstanceId,
            AmmoStoreItemInfo ammoInfo,
            out LBStoreItem destMSStoreItem)
        {
            if (!RemoveItemFromSlotGroupImpl(
                group,
                destStoreItemIndex,
                destStoreItemInstanceId,
                ammoInfo,
                out destMSStoreItem))
            {
                return false;
            }
            return true;
        }

        protected bool RemoveItemFromSlotGroupImpl(
            LBStaticWeaponEquipSlotGroup group,
            int destStoreItemIndex,
            ulong destStoreItemInstanceId,
            AmmoStoreItemInfo ammoInfo,
            out LBStoreItem destMSStoreItem)
        {
            destMSStoreItem = null;
            // For weapon groups the pre-processing runs before the item is resumed; if it fails,
            // nothing has been moved back and destMSStoreItem stays null.
            if (group.IsWeapon() && !PreProcessingForUnsetWeaponGroup(group, ammoInfo))
            {
                return false;
            }
            if (!ResumeItemFromSlotGroup(
                group,
                destStoreItemIndex,
                destStoreItemInstanceId,
                out destMSStoreItem))
            {
                return false;
            }
            // The cache is updated only after the item has been resumed, so a failed resume leaves
            // the cached slot info as it was.
            UpdateCacheInfoForUnsetSlotGroup(group);
            PostRemoveItemFromSlotGroup();
            return true;
        }

        public bool RemoveAllItemFromSlotGroup(
            List<StoreItemTransformInfo> resumedItemInfoList,
            List<AmmoStoreItemInfo> ammoInfoList)
        {
            var groups = CollectAllRemoveWeaponEquipGroups();
            if (!TryToRemoveAllSlotGroups(
                groups,
                resumedItemInfoList,
                ammoInfoList))
            {
                return false;
            }
            return true;
        }

        protected bool TryToRemoveAllSlotGroups(
            List<LBStaticWeaponEquipSlotGroup> groups,
            List<StoreItemTransformInfo> resumedItemInfoList,
            List<AmmoStoreItemInfo> ammoInfoList)
        {
            // Precondition: resumedItemInfoList needs at least as many entries as groups, since it
            // is indexed without a bounds check. ammoInfoList may be null or shorter, in which
            // case the missing groups get a null ammo info. The loop stops at the first failure,
            // and groups already unequipped stay unequipped.
            for (int i = 0; i < groups.Count; i++)
            {
                var group = groups[i];
                var destStoreItmTransPro = resumedItemInfoList[i];
                var ammoInfo = ammoInfoList == null || ammoInfoList.Count <= i
                    ? null
                    : ammoInfoList[i];
                LBStoreItem destItem;
                if (!RemoveItemFromSlotGroup(
                    group,
                    destStoreItmTransPro.m_toIndex,
                    destStoreItmTransPro.m_toInstanceId,
                    ammoInfo,
                    out destItem))
                {
                    return false;
                }
            }
            return true;
        }

        protected abstract bool SuspendItemForSlotGroupSet(
            LBStoreItem srcItem,
            int destStoreItemIndex,
            ulong destStoreItemInstanceId,
            out LBStoreItem destStoreItem);

        protected abstract void AutoLoadAmmoForSlotGroupSet(
            SimpleItemInfo ammoRequire,
            LBStaticWeaponEquipSlotGroup group,
            AmmoStoreItemInfo removedAmmo);

        protected abstract void UpdateCacheInfoForSetSlotGroup(
            LBStaticWeaponEquipSlotGroup group,
            LBStoreItem destItem);

        protected abstract void PostSetItem2SlotGroup(
            LBStaticWeaponEquipSlotGroup group);

        protected abstract bool PreProcessingForUnsetWeaponGroup(
            LBStaticWeaponEquipSlotGroup group,
            AmmoStoreItemInfo ammoInfo);

        protected abstract bool ResumeItemFromSlotGroup(
            LBStaticWeaponEquipSlotGroup group,
            int destStoreItemIndex,
            ulong destStoreItemInstanceId,
            out LBStoreItem to);

        protected abstract void UpdateCacheInfoForUnsetSlotGroup(
            LBStaticWeaponEquipSlotGroup group);

        protected abstract void PostRemoveItemFromSlotGroup();

        protected abstract List<LBStaticWeaponEquipSlotGroup> 
            CollectAllRemoveWeaponEquipGroups();
    }
}

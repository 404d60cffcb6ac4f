/*
 * Refills the ammunition of a player ship's weapon slot groups by drawing ammo items from two
 * stores: the player context's item store (the MS store) and the ship's own item store. The chosen
 * amounts are then written into both the slot group and the ship data container. Every loading
 * path ends in ReloadAmmoImplForWeaponGroup, which updates the container record before the group,
 * raises EventOnWeaponAmmoUpdating, and passes any cause other than None to the overridable log
 * hook. UnloadAmmoImpl follows the same steps for removal. Initialize must run first, because
 * every other method reaches the stores through m_ownerShip.
 */
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public class LogicBlockShipCompWeaponAmmoSetup4PlayerShip
    {
        /// <summary>
        /// Set only by Initialize and null until then; every store lookup and data-container update
        /// goes through it.
        /// </summary>
        protected ILBStaticPlayerShip m_ownerShip;

        public LogicBlockShipCompWeaponAmmoSetup4PlayerShip()
        {
        }

        public bool Initialize(ILBStaticPlayerShip ownerShip)
        {
            this.m_ownerShip = ownerShip;
            return true;
        }

        /// <summary>
        /// Walks the high slot groups in order and appends exactly one entry per group to
        /// ammoCountList, so entry i belongs to group i; entries are added after whatever the list
        /// already holds. A group gets 0 when it is not a weapon, has no empty clip space, or has
        /// no ammo info. The method always returns true and keeps going after a failed store call,
        /// so errCode only reflects the last reload attempted.
        /// </summary>
        public bool AutoReloadAmmoForAllWeaponGroups(bool needReloadFromMSStore, bool changeAmmoAllowable, List<int> ammoCountList, out int errCode)
        {
            errCode = 0;
            List<LBStaticWeaponEquipSlotGroup> highSlotGroups = this.LbWeaponEquip.GetHighSlotGroups();
            for (int i = 0; i < highSlotGroups.Count; i++)
            {
                LBStaticWeaponEquipSlotGroup group = highSlotGroups[i];
                if (group.IsWeapon())
                {
                    int emptyAmmoClipCount = group.GetEmptyAmmoClipCount();
                    if (emptyAmmoClipCount > 0)
                    {
                        AmmoInfo ammoInfo = group.GetAmmoInfo();
                        if (ammoInfo == null)
                        {
                            ammoCountList.Add(0);
                        }
                        else
                        {
                            int loadedCount = 0;
                            // The MS store is tried first and the ship store covers the rest. For
                            // example, with 10 empty slots, 4 items in the MS store and 20 in the
                            // ship store, 4 load from the MS store, then min(20, 6) = 6 from the
                            // ship store, and the entry is 10.
                            if (needReloadFromMSStore)
                            {
                                int msStoreItemCountById = this.m_ownerShip.GetLBPlayerContext().GetLBItemStore().GetMSStoreItemCountById(ammoInfo.m_ammoType, ammoInfo.m_ammoConfigId);
                                if (msStoreItemCountById != 0)
                                {
                                    int msStoreLoadCount = Math.Min(msStoreItemCountById, emptyAmmoClipCount);
                                    if (this.ReloadAmmoFromMSStoreImpl(group, ammoInfo.m_ammoType, ammoInfo.m_ammoConfigId, msStoreLoadCount, out errCode))
                                    {
                                        emptyAmmoClipCount -= msStoreLoadCount;
                                        loadedCount += msStoreLoadCount;
                                    }
                                }
                            }
                            // If the MS store filled the whole clip, the ship store is not
                            // touched.
                            if (emptyAmmoClipCount == 0)
                            {
                                ammoCountList.Add(loadedCount);
                                continue;
                            }
                            int shipStoreItemCountByConfigId = this.m_ownerShip.GetLBShipItemStore().GetShipStoreItemCountByConfigId(ammoInfo.m_ammoType, ammoInfo.m_ammoConfigId);
                            if (shipStoreItemCountByConfigId != 0)
                            {
                                int count = Math.Min(shipStoreItemCountByConfigId, emptyAmmoClipCount);
                                if (this.ReloadAmmoFromShipStoreImpl(group, ammoInfo.m_ammoConfigId, ammoInfo.m_ammoType, count, out errCode))
                                {
                                    emptyAmmoClipCount -= count;
                                    loadedCount += count;
                                }
                            }
                            // This fallback applies only when nothing was loaded, the group holds
                            // no ammo at all, and the caller allows switching ammo. In that case
                            // AutoReloadAmmoImpl may pick an ammo item other than the current one.
                            if ((loadedCount == 0) && ((group.GetAmmoCount() == 0) && changeAmmoAllowable))
                            {
                                int autoAddCount;
                                if (this.AutoReloadAmmoImpl(group, out autoAddCount, out errCode))
                                {
                                    emptyAmmoClipCount -= autoAddCount;
                                    loadedCount += autoAddCount;
                                }
                            }
                            ammoCountList.Add(loadedCount);
                            continue;
                        }
                    }
                    else
                    {
                        ammoCountList.Add(0);
                        continue;
                    }
                }
                else
                {
                    ammoCountList.Add(0);
                }
            }
            return true;
        }

        /// <summary>
        /// Maps the weapon category to the ammo item type (missile, drone, otherwise normal). It
        /// takes up to toLoadCount from the ship store first, then the remainder from the MS store,
        /// but only when bCanOperateMSItemStore is set. It returns false for a non-positive count
        /// or a failed removal, and true even when the stores hold less than asked. For example,
        /// with toLoadCount 8, 5 in the ship store and 10 in the MS store, 5 load from the ship
        /// store and 3 from the MS store.
        /// </summary>
        public bool ReloadWeaponGroupAmmoToCount(LBStaticWeaponEquipSlotGroup group, ConfigDataWeaponInfo groupConfigInfo, int ammoId, int toLoadCount, bool bCanOperateMSItemStore, out int errCode)
        {
            errCode = 0;
            if (toLoadCount <= 0)
            {
                return false;
            }
            StoreItemType itemType = StoreItemType.StoreItemType_NormalAmmo;
            if (groupConfigInfo.Category == WeaponCategory.WeaponCategory_Missile)
            {
                itemType = StoreItemType.StoreItemType_MissileAmmo;
            }
            else if (groupConfigInfo.Category == WeaponCategory.WeaponCategory_Drone)
            {
                itemType = StoreItemType.StoreItemType_DroneAmmo;
            }
            int shipStoreItemCountByConfigId = this.m_ownerShip.GetLBShipItemStore().GetShipStoreItemCountByConfigId(itemType, ammoId);
            int count = Math.Min(toLoadCount, shipStoreItemCountByConfigId);
            if (count > 0)
            {
                if (!this.ReloadAmmoFromShipStoreImpl(group, ammoId, itemType, count, out errCode))
                {
                    return false;
                }
                toLoadCount -= count;
            }
            if ((toLoadCount > 0) && bCanOperateMSItemStore)
            {
                int msStoreCount = this.m_ownerShip.GetLBPlayerContext().GetLBItemStore().GetMSStoreItemCountById(itemType, ammoId);
                msStoreCount = Math.Min(toLoadCount, msStoreCount);
                if ((msStoreCount > 0) && !this.ReloadAmmoFromMSStoreImpl(group, itemType, ammoId, msStoreCount, out errCode))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes the items from the MS store under the LoadAmmo cause first; the group gains ammo
        /// only if that removal succeeds, and errCode comes from the removal.
        /// </summary>
        public bool ReloadAmmoFromMSStoreImpl(LBStaticWeaponEquipSlotGroup group, StoreItemType itemType, int itemConfigId, int count, out int errCode)
        {
            if (!this.m_ownerShip.GetLBPlayerContext().GetLBItemStore().RemoveMSStoreItem(itemType, itemConfigId, count, out errCode, OperateLogItemChangeType.LoadAmmo, null))
            {
                return false;
            }
            this.ReloadAmmoImplForWeaponGroup(group, itemType, itemConfigId, count, OperateLogItemChangeType.LoadAmmo);
            return true;
        }

        /// <summary>
        /// Asks the setup env for an ammo item usable by this weapon with the given clip size. It
        /// then loads up to one full clip, capped by the item's m_count, from the ship store first
        /// and then from the MS store. Returns false when no item is found or a removal fails; in
        /// the second case ammoAddCount may already include the ship-store part. For example, with
        /// clip 30, item count 50, ship store 12 and MS store 40: 12 load from the ship store,
        /// leaving 18 to fill and m_count 38, then min(38, 18) = 18 load from the MS store, for a
        /// total of 30.
        /// </summary>
        public bool AutoReloadAmmoImpl(LBStaticWeaponEquipSlotGroup group, out int ammoAddCount, out int errCode)
        {
            errCode = 0;
            ammoAddCount = 0;
            int ammoClipSize = group.GetAmmoClipSize();
            ItemInfo itemInfo = null;
            LogicBlockShipCompWeaponEquipSetupEnv4PlayerShip setupEnv = this.m_ownerShip.GetLBWeaponEquipSetupEnv();
            if (setupEnv.FindAvailableAmmoItemInfoForWeapon(group.GetItemConfId(), ammoClipSize, out itemInfo))
            {
                int shipStoreItemCountByConfigId = this.m_ownerShip.GetLBShipItemStore().GetShipStoreItemCountByConfigId(itemInfo.m_type, itemInfo.m_configId);
                StoreItemType type = itemInfo.m_type;
                int count = itemInfo.m_count;
                int configId = itemInfo.m_configId;
                int shipStoreLoadCount = Math.Min(count, ammoClipSize);
                shipStoreLoadCount = Math.Min(shipStoreLoadCount, shipStoreItemCountByConfigId);
                if (shipStoreLoadCount > 0)
                {
                    if (!this.ReloadAmmoFromShipStoreImpl(group, configId, type, shipStoreLoadCount, out errCode))
                    {
                        return false;
                    }
                    ammoAddCount += shipStoreLoadCount;
                    ammoClipSize -= shipStoreLoadCount;
                    // Lowering m_count on the returned item info caps the MS-store step at what is
                    // left of the found item's count.
                    itemInfo.m_count -= shipStoreLoadCount;
                }
                if (ammoClipSize > 0)
                {
                    int msStoreItemCountById = this.m_ownerShip.GetLBPlayerContext().GetLBItemStore().GetMSStoreItemCountById(type, configId);
                    int msStoreLoadCount = Math.Min(itemInfo.m_count, ammoClipSize);
                    msStoreLoadCount = Math.Min(msStoreLoadCount, msStoreItemCountById);
                    if (msStoreLoadCount > 0)
                    {
                        if (!this.ReloadAmmoFromMSStoreImpl(group, type, configId, msStoreLoadCount, out errCode))
                        {
                            return false;
                        }
                        ammoAddCount += msStoreLoadCount;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads the weapon config's default ammo into a non-empty weapon group without taking
        /// anything from a store. The cause is None, so no operation log is written.
        /// </summary>
        public void ApplyDefaultAmmo(LBStaticWeaponEquipSlotGroup group)
        {
            if (group.IsGroupEmpty())
            {
                return;
            }
            if (!group.IsWeapon())
            {
                return;
            }
            AmmoInfo defaultAmmoInfo = LBStaticWeaponEquipSlotGroup.GetDefaultAmmoInfo(group.GetConfInfo<ConfigDataWeaponInfo>());
            if (defaultAmmoInfo != null)
            {
                this.ReloadAmmoImplForWeaponGroup(group, defaultAmmoInfo.m_ammoType, defaultAmmoInfo.m_ammoConfigId, defaultAmmoInfo.m_ammoCount, OperateLogItemChangeType.None);
            }
        }

        /// <summary>
        /// This overload removes from a specific MS store entry by its store index rather than by
        /// type and id. Type and config id are read from the item before it is removed.
        /// </summary>
        protected bool ReloadAmmoFromMSStoreImpl(LBStaticWeaponEquipSlotGroup group, LBStoreItem srcMSStoreItem, int count, out int errCode)
        {
            int configId = srcMSStoreItem.GetConfId();
            StoreItemType itemType = srcMSStoreItem.GetItemType();
            if (!this.m_ownerShip.GetLBPlayerContext().GetLBItemStore().RemoveMSStoreItemByIndex(srcMSStoreItem.GetStoreItemIndex(), count, out errCode, OperateLogItemChangeType.LoadAmmo, null))
            {
                return false;
            }
            this.ReloadAmmoImplForWeaponGroup(group, itemType, configId, count, OperateLogItemChangeType.LoadAmmo);
            return true;
        }

        /// <summary>
        /// Removes the items from the ship store first; the group is loaded only if that removal
        /// succeeds.
        /// </summary>
        protected bool ReloadAmmoFromShipStoreImpl(LBStaticWeaponEquipSlotGroup group, int itemConfigId, StoreItemType itemType, int count, out int errCode)
        {
            if (!this.m_ownerShip.GetLBShipItemStore().RemoveItem(itemType, itemConfigId, count, out errCode, OperateLogItemChangeType.LoadAmmo, null))
            {
                return false;
            }
            this.ReloadAmmoImplForWeaponGroup(group, itemType, itemConfigId, count, OperateLogItemChangeType.LoadAmmo);
            return true;
        }

        /// <summary>
        /// The container's new count is the group's current count plus count, so it must be written
        /// before group.ReloadAmmo changes the group; the reverse order would add the amount twice.
        /// For example, a group holding 5 that receives 10 makes the container store 15, and then
        /// the group gains 10.
        /// </summary>
        protected void ReloadAmmoImplForWeaponGroup(LBStaticWeaponEquipSlotGroup group, StoreItemType itemType, int itemConfigId, int count, OperateLogItemChangeType causeId = OperateLogItemChangeType.None)
        {
            this.m_ownerShip.GetShipDataContainer().UpdateSlotGroupAmmoInfo(group.GetGroupIndex(), itemType, itemConfigId, group.GetAmmoCount() + count);
            group.ReloadAmmo(itemConfigId, itemType, count);
            if (this.EventOnWeaponAmmoUpdating != null)
            {
                this.EventOnWeaponAmmoUpdating();
            }
            if (causeId != OperateLogItemChangeType.None)
            {
                this.OutPutAmmoChangeOperationLog(itemType, itemConfigId, count, causeId);
            }
        }

        /// <summary>
        /// Type, config id and count are read before the group changes, so the container update and
        /// the log use the values from before the unload. If the unload meets or exceeds the amount
        /// held, the container record is reset to StoreItemType_Max, id 0, count 0 and the group is
        /// emptied; otherwise a negative reload subtracts the amount. The log always receives
        /// -unloadAmmoCount. For example, with 7 held and 10 unloaded, the group is cleared and the
        /// log gets -10.
        /// </summary>
        protected void UnloadAmmoImpl(LBStaticWeaponEquipSlotGroup group, int unloadAmmoCount)
        {
            StoreItemType ammoType = group.GetAmmoType();
            int ammoConfId = group.GetAmmoConfId();
            int ammoCount = group.GetAmmoCount();
            if (unloadAmmoCount >= ammoCount)
            {
                this.m_ownerShip.GetShipDataContainer().UpdateSlotGroupAmmoInfo(group.GetGroupIndex(), StoreItemType.StoreItemType_Max, 0, 0);
                group.UnloadAmmo();
            }
            else
            {
                this.m_ownerShip.GetShipDataContainer().UpdateSlotGroupAmmoInfo(group.GetGroupIndex(), ammoType, ammoConfId, ammoCount - unloadAmmoCount);
                group.ReloadAmmo(ammoConfId, ammoType, -1 * unloadAmmoCount);
            }
            if (this.EventOnWeaponAmmoUpdating != null)
            {
                this.EventOnWeaponAmmoUpdating();
            }
            this.OutPutAmmoChangeOperationLog(ammoType, ammoConfId, -1 * unloadAmmoCount, OperateLogItemChangeType.UnloadAmmo);
        }

        /// <summary>
        /// Empty here; derived classes override it to record ammo changes. Load paths pass positive
        /// amounts and unloads pass negative ones.
        /// </summary>
        protected virtual void OutPutAmmoChangeOperationLog(StoreItemType type, int configId, int changeValue, OperateLogItemChangeType causeId)
        {
        }

        /// <summary>
        /// Fetched from the owner ship on every access rather than cached.
        /// </summary>
        protected LogicBlockShipCompStaticWeaponEquipBase LbWeaponEquip
        {
            get
            {
                return this.m_ownerShip.GetLBWeaponEquip();
            }
        }

        /// <summary>
        /// Raised after every ammo load or unload performed through this class.
        /// </summary>
        public virtual event Action EventOnWeaponAmmoUpdating;
    }
}

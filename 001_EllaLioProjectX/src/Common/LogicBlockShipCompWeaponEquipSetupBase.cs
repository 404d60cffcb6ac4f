/*
 * Decides whether an item may be placed into, or taken out of, a ship's weapon or equipment slot
 * group. Rejections are reported as negative error codes and success as 0 or true. Slot
 * permissions, tech dependencies, store capacity and equip counts come from the setup env returned
 * by the abstract GetLBWeaponEquipSetupEnv, while derived classes supply the CPU and power checks.
 * CheckItemEquipable stops at the first failing rule, so the code reported belongs to the earliest
 * rule broken. Initialize must provide the owner ship before the count-limit check or
 * LbWeaponEquip can use it.
 */
using EllaLio.ConfigData;
using System;

namespace EllaLio.ProjectX.Common
{
    public abstract class LogicBlockShipCompWeaponEquipSetupBase
    {
        /// <summary>
        /// Null until Initialize; the count-limit check and LbWeaponEquip read it.
        /// </summary>
        protected ILBStaticShip m_ownerShip = null;

        protected LogicBlockShipCompWeaponEquipSetupBase()
        {
        }

        public virtual bool Initialize(ILBStaticShip ownerShip)
        {
            this.m_ownerShip = ownerShip;
            return true;
        }

        /// <summary>
        /// Checks run in this order: group availability (-400), slot type, non-zero item count
        /// (-405), the per-type rules, then CPU and power. Weapons require high slots to be
        /// settable (-423), must not be the normal-attack category (-403), and need their tech
        /// ready (-422). Any item type other than weapon or equip gets -423. isCheckCpu and
        /// isCheckPower let callers skip those two checks.
        /// </summary>
        public virtual bool CheckItemEquipable(LBStaticWeaponEquipSlotGroup group, LBStoreItem srcMSStoreItem, out int errCode, bool isCheckCpu = true, bool isCheckPower = true)
        {
            errCode = 0;
            if (!this.IsWeaponEquipSlotGroupOptAvailable(group))
            {
                errCode = -400;
                return false;
            }
            if (!this.CheckWeaponEquipSetSlotType(group, srcMSStoreItem, out errCode))
            {
                return false;
            }
            int itemCount = srcMSStoreItem.GetItemCount();
            if (itemCount == 0)
            {
                errCode = -405;
                return false;
            }
            StoreItemType itemType = srcMSStoreItem.GetItemType();
            if (itemType == StoreItemType.StoreItemType_Weapon)
            {
                if (this.IsHighSlotGroupAllowedToSet())
                {
                    ConfigDataWeaponInfo configInfo = srcMSStoreItem.GetConfigInfo<ConfigDataWeaponInfo>();
                    if (configInfo.Category == WeaponCategory.WeaponCategory_NormalAttack)
                    {
                        errCode = -403;
                        return false;
                    }
                    if (!this.IsDependTechReadyForWeaponEquip(StoreItemType.StoreItemType_Weapon, configInfo.ID))
                    {
                        errCode = -422;
                        return false;
                    }
                }
                else
                {
                    errCode = -423;
                    return false;
                }
            }
            else if (itemType == StoreItemType.StoreItemType_Equip)
            {
                ConfigDataShipEquipInfo info = srcMSStoreItem.GetConfigInfo<ConfigDataShipEquipInfo>();
                // An equip whose slot type is neither middle nor low skips the permission and tech
                // checks and goes straight to the count limits.
                if (info.SlotType == ShipEquipSlotType.ShipEquipSlotType_Middle)
                {
                    if (this.IsMiddleSlotGroupAllowedToSet())
                    {
                        if (!this.IsDependTechReadyForWeaponEquip(StoreItemType.StoreItemType_Equip, info.ID))
                        {
                            errCode = -422;
                            return false;
                        }
                    }
                    else
                    {
                        errCode = -423;
                        return false;
                    }
                }
                if (info.SlotType == ShipEquipSlotType.ShipEquipSlotType_Low)
                {
                    if (this.IsLowSlotGroupAllowedToSet())
                    {
                        if (!this.IsDependTechReadyForWeaponEquip(StoreItemType.StoreItemType_Equip, info.ID))
                        {
                            errCode = -422;
                            return false;
                        }
                    }
                    else
                    {
                        errCode = -423;
                        return false;
                    }
                }
                if (!this.CheckEquipSetCountLimited(group, srcMSStoreItem, out errCode))
                {
                    return false;
                }
            }
            else
            {
                errCode = -423;
                return false;
            }
            // Short-circuit evaluation means the power check runs only if the CPU check passed or
            // was skipped, and errCode comes from whichever check failed.
            if ((isCheckCpu && !this.CheckWeaponEquipSetCpuCost(srcMSStoreItem, out errCode)) || (isCheckPower && !this.CheckWeaponEquipSetPowerCost(srcMSStoreItem, out errCode)))
            {
                return false;
            }
            return true;
        }

        protected bool IsWeaponEquipSlotGroupOptAvailable(LBStaticWeaponEquipSlotGroup group) => 
            this.GetLBWeaponEquipSetupEnv().IsWeaponEquipSlotGroupOptAvaiable(group);

        protected bool IsHighSlotGroupAllowedToSet() => 
            this.GetLBWeaponEquipSetupEnv().IsHighSlotGroupAllowedToSet();

        protected bool IsMiddleSlotGroupAllowedToSet() => 
            this.GetLBWeaponEquipSetupEnv().IsMiddleSlotGroupAllowedToSet();

        protected bool IsLowSlotGroupAllowedToSet() => 
            this.GetLBWeaponEquipSetupEnv().IsLowSlotGroupAllowedToSet();

        public bool IsDependTechReadyForWeaponEquip(StoreItemType itemType, int configId) => 
            this.GetLBWeaponEquipSetupEnv().IsDependTechReadyForWeaponEquip(itemType, configId);

        /// <summary>
        /// Applies only to equips; other item types pass with errCode 0. The ship limit rejects the
        /// item with -413 when its limit record exists and does not list the owner ship's config
        /// id. The equip limit is checked only when the item's config id differs from the group's
        /// current item, since swapping in the same id does not change the count. For example, a
        /// limit Count of 2 with 2 already equipped gives 2 &lt; 3, so the item is rejected with
        /// -412. A missing config record lets the item pass.
        /// </summary>
        protected bool CheckEquipSetCountLimited(LBStaticWeaponEquipSlotGroup group, LBStoreItem item, out int errCode)
        {
            if (item.GetItemType() == StoreItemType.StoreItemType_Equip)
            {
                ConfigDataShipEquipInfo configInfo = item.GetConfigInfo<ConfigDataShipEquipInfo>();
                if (configInfo.ShipLimitId != 0)
                {
                    ConfigDataEquipShipLimitInfo configDataEquipShipLimitInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataEquipShipLimitInfo(configInfo.ShipLimitId);
                    if ((configDataEquipShipLimitInfo != null) && !configDataEquipShipLimitInfo.ShipIdList.Contains(this.m_ownerShip.GetShipDataContainer().GetShipConfId()))
                    {
                        errCode = -413;
                        return false;
                    }
                }
                if ((configInfo.EquipLimitId != 0) && (item.GetConfId() != group.GetItemConfId()))
                {
                    long equipCountByEquipLimitId = this.GetLBWeaponEquipSetupEnv().GetEquipCountByEquipLimitId(configInfo.EquipLimitId);
                    ConfigDataEquipLimitInfo configDataEquipLimitInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataEquipLimitInfo(configInfo.EquipLimitId);
                    if ((configDataEquipLimitInfo != null) && (configDataEquipLimitInfo.Count < (equipCountByEquipLimitId + 1)))
                    {
                        errCode = -412;
                        return false;
                    }
                }
            }
            errCode = 0;
            return true;
        }

        /// <summary>
        /// Weapons must go into a high slot, and equips must match the slot type in their config;
        /// either mismatch gives -404. Other item types pass here and are rejected later by
        /// CheckItemEquipable.
        /// </summary>
        protected bool CheckWeaponEquipSetSlotType(LBStaticWeaponEquipSlotGroup group, LBStoreItem srcMSStoreItem, out int errCode)
        {
            errCode = 0;
            StoreItemType itemType = srcMSStoreItem.GetItemType();
            if (itemType == StoreItemType.StoreItemType_Weapon)
            {
                if (group.GetSlotType() != ShipEquipSlotType.ShipEquipSlotType_High)
                {
                    errCode = -404;
                    return false;
                }
            }
            else if (itemType == StoreItemType.StoreItemType_Equip)
            {
                ConfigDataShipEquipInfo configInfo = srcMSStoreItem.GetConfigInfo<ConfigDataShipEquipInfo>();
                if (configInfo.SlotType != group.GetSlotType())
                {
                    errCode = -404;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns a code instead of a bool: -415 for an empty group, -102 when the store lacks
        /// room for the removed item, -423 when the slot type is not permitted or is not high,
        /// middle or low, and 0 otherwise. Capacity is checked before slot permission.
        /// </summary>
        public int CheckRemoveItemFromSlotGroup(LBStaticWeaponEquipSlotGroup group)
        {
            if (group.IsGroupEmpty())
            {
                return -415;
            }
            if (!this.CheckItemStoreCapacityForSlotItem(group))
            {
                return -102;
            }
            if (group.GetSlotType() == ShipEquipSlotType.ShipEquipSlotType_High)
            {
                if (!this.IsHighSlotGroupAllowedToSet())
                {
                    return -423;
                }
            }
            else if (group.GetSlotType() == ShipEquipSlotType.ShipEquipSlotType_Middle)
            {
                if (!this.IsMiddleSlotGroupAllowedToSet())
                {
                    return -423;
                }
            }
            else
            {
                if (group.GetSlotType() != ShipEquipSlotType.ShipEquipSlotType_Low)
                {
                    return -423;
                }
                if (!this.IsLowSlotGroupAllowedToSet())
                {
                    return -423;
                }
            }
            return 0;
        }

        protected bool CheckItemStoreCapacityForSlotItem(LBStaticWeaponEquipSlotGroup group) => 
            this.GetLBWeaponEquipSetupEnv().CheckItemStoreCapacityForSlotItem(group);

        /// <summary>
        /// Checks only whether the store can hold every slot item; no per-slot permission is
        /// checked here.
        /// </summary>
        public int CheckRemoveAllItemFromSlotGroup()
        {
            if (!this.CheckItemStoreCapacityForAllSlotItems())
            {
                return -102;
            }
            return 0;
        }

        protected bool CheckItemStoreCapacityForAllSlotItems() => 
            this.GetLBWeaponEquipSetupEnv().CheckItemStoreCapacityForAllSlotItems();

        /// <summary>
        /// Derived classes decide the CPU and power rules and set errCode themselves.
        /// </summary>
        protected abstract bool CheckWeaponEquipSetCpuCost(LBStoreItem srcMSStoreItem, out int errCode);
        protected abstract bool CheckWeaponEquipSetPowerCost(LBStoreItem srcMSStoreItem, out int errCode);
        /// <summary>
        /// Every permission, tech, capacity and count helper above goes through this env, so it is
        /// fetched once per check.
        /// </summary>
        protected abstract LogicBlockShipCompWeaponEquipSetupEnv GetLBWeaponEquipSetupEnv();

        /// <summary>
        /// Resolved from the owner ship on each access.
        /// </summary>
        protected LogicBlockShipCompStaticWeaponEquipBase LbWeaponEquip =>
            this.m_ownerShip.GetLBWeaponEquip();

        /// <summary>
        /// Virtual, so derived classes can override the event's accessors.
        /// </summary>
        public virtual event Action EventOnWeaponEquipUpdating;
    }
}

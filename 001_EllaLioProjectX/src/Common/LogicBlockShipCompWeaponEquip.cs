/*
 * Defines the checks that decide whether a static ship's weapon and equipment slot groups may be
 * set: slot-group availability, which of the high, middle and low groups are settable, tech
 * prerequisites and item-store capacity. The base class stores the ship given to Initialize and
 * reaches the ship's weapon-equip component through it, so Initialize must run before
 * GetEquipCountByEquipLimitId. The flagship variant allows only low slot groups and returns true
 * for every other check.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// 组件装备配置器基类
    /// </summary>
    public abstract class LogicBlockShipCompWeaponEquipSetupEnv
    {
        protected ILBStaticShip m_ship;

        public abstract bool IsWeaponEquipSlotGroupOptAvaiable(
            LBStaticWeaponEquipSlotGroup group);

        public abstract bool IsHighSlotGroupAllowedToSet();

        public abstract bool IsMiddleSlotGroupAllowedToSet();

        public abstract bool IsLowSlotGroupAllowedToSet();

        public abstract bool IsDependTechReadyForWeaponEquip(
            StoreItemType itemType, int configId);

        public abstract bool CheckItemStoreCapacityForSlotItem(
            LBStaticWeaponEquipSlotGroup group);

        public abstract bool CheckItemStoreCapacityForAllSlotItems();

        protected LogicBlockShipCompWeaponEquipSetupEnv()
        {
        }

        public virtual bool Initialize(ILBStaticShip ship)
        {
            m_ship = ship;
            return true;
        }

        public virtual bool PostInitialize()
        {
            return true;
        }

        /// <summary>
        /// Counts slot groups whose equip limit id matches, whether or not anything is equipped in
        /// them; for example, groups with limit ids 5, 5 and 7 give 2 for equipLimitId 5 and 0 for
        /// 9. Zero or negative ids throw rather than returning 0.
        /// </summary>
        public int GetEquipCountByEquipLimitId(int equipLimitId)
        {
            if (equipLimitId <= 0)
            {
                throw new ArgumentOutOfRangeException("equipLimitId <= 0");
            }

            int num = 0;
            foreach (var slotGroup in LbWeaponEquip.GetAllWeaponEquipSlotGroups())
            {
                if (slotGroup.GetEquipLimitId() == equipLimitId)
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// Looked up again through m_ship on every access, so it throws NullReferenceException if
        /// m_ship is still null because Initialize has not run.
        /// </summary>
        protected LogicBlockShipCompStaticWeaponEquipBase LbWeaponEquip
        {
            get
            {
                return m_ship.GetLBWeaponEquip();
            }
        }
    }

    /// <summary>
    /// 舰队总旗舰派生类使用的组件装备配置器
    /// </summary>
    public class LogicBlockShipCompWeaponEquipSetupEnv4FlagShip :
         LogicBlockShipCompWeaponEquipSetupEnv
    {
        protected ILBStaticFlagShip m_ownerShip;

        public LogicBlockShipCompWeaponEquipSetupEnv4FlagShip()
        {
        }

        public override bool IsWeaponEquipSlotGroupOptAvaiable(LBStaticWeaponEquipSlotGroup group)
        {
            return true;
        }

        /// <summary>
        /// On a flagship, high and middle slot groups cannot be set; only low slot groups can.
        /// </summary>
        public override bool IsHighSlotGroupAllowedToSet()
        {
            return false;
        }

        public override bool IsMiddleSlotGroupAllowedToSet()
        {
            return false;
        }

        public override bool IsLowSlotGroupAllowedToSet()
        {
            return true;
        }

        public override bool IsDependTechReadyForWeaponEquip(
            StoreItemType itemType, int configId)
        {
            return true;
        }

        public override bool CheckItemStoreCapacityForSlotItem(
            LBStaticWeaponEquipSlotGroup group)
        {
            return true;
        }

        public override bool CheckItemStoreCapacityForAllSlotItems()
        {
            return true;
        }
    }
}

/*
 * Loads and unloads ammo on the slot groups of a fake player ship. Reloading first asks the
 * owner's fake setup environment whether the ammo fits the group's weapon, then hands the reload
 * to the group. Both methods raise EventOnWeaponAmmoUpdating only when the group reports a change,
 * so listeners refresh only on real updates.
 */
using System;
using UnityEngine;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    // 伪静态游戏玩家舰船武备弹药设置模块
    public class LogicBlockShipCompFakeWeaponAmmoSetup4PlayerShipClient : LogicBlockShipCompWeaponAmmoSetup4PlayerShipClient
    {
        public LogicBlockShipCompFakeWeaponAmmoSetup4PlayerShipClient()
        {
        }

        public bool ReloadAmmo2SlotGroup(LBStaticWeaponEquipSlotGroup group, StoreItemType itemType, int itemConfigId, int reloadCount)
        {
            LogicBlockShipCompFakeWeaponEquipSetupEnv4PlayerShip weaponEquipSetupEnv =
                m_ownerShip.GetLBWeaponEquipSetupEnv() as LogicBlockShipCompFakeWeaponEquipSetupEnv4PlayerShip;

                                 
            var weaponConfigInfo = group.GetConfInfo<ConfigDataWeaponInfo>();
            // The fit check is skipped when the group has no weapon config or the environment is
            // not the fake kind, and the reload then goes straight to the group.
            if (weaponConfigInfo != null && weaponEquipSetupEnv != null)
            {
                if (!weaponEquipSetupEnv.IsAmmoMatchWithWeapon(weaponConfigInfo, ammoType: itemType, ammoConfigId: itemConfigId))
                {
                    return false;
                }
            }
                                     
            // A false result from the group is passed on without raising the event.
            if (group.ReloadAmmo(itemConfigId, itemType, reloadCount))
            {
                if (EventOnWeaponAmmoUpdating != null)
                {
                    EventOnWeaponAmmoUpdating();
                }
                return true;
            }

            return false;
        }

        public bool RemoveAmmoFromSlotGroup(LBStaticWeaponEquipSlotGroup group)
        {
            if (group.UnloadAmmo())
            {
                if (EventOnWeaponAmmoUpdating != null)
                {
                    EventOnWeaponAmmoUpdating();
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Field-like override: subscriptions are stored in this class's own backing field, which
        /// is the one these methods raise.
        /// </summary>
        public override event Action EventOnWeaponAmmoUpdating;
    }
}

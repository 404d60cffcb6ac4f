/*
 * Decides whether an item may be fitted to a fake player ship's slot group and returns 0 when it
 * may. Weapons fit only high slots. Equipment must match the slot type in its ship-equip config,
 * and any other item type is refused.
 */
using UnityEngine;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    // 伪静态游戏玩家舰船武备设置环境模块
    public class LogicBlockShipCompFakeWeaponEquipSetupEnv4PlayerShip : LogicBlockShipCompWeaponEquipSetupEnv4PlayerShip
    {
        public LogicBlockShipCompFakeWeaponEquipSetupEnv4PlayerShip()
        {
        }

        public int CheckForSetItem2SlotGroup(LBStaticWeaponEquipSlotGroup group, StoreItemType itemType, int itemConfigId)
        {
            if (itemType == StoreItemType.StoreItemType_Weapon)
            {
                if (group.GetSlotType() != ShipEquipSlotType.ShipEquipSlotType_High)
                {
                    // A weapon on a middle or low group is a slot-type mismatch.
                    return -403;
                }
            }
            else if (itemType == StoreItemType.StoreItemType_Equip)
            {
                // Equipment carries its own slot type in config. For example, equipment configured
                // for Low fails on a Middle group with -403.
                var equipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(itemConfigId);
                if (equipInfo.SlotType != group.GetSlotType())
                {
                    return -403;
                }
            }
            else
            {
                return -401;
            }

            return 0;
        }
    }
}

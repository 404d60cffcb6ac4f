/*
 * Client-side lookups for drone ammunition store items. Each query has two overloads: one takes
 * the item, reads its type and config object, and forwards to one keyed on those values. The tech
 * requirement is 0 for every item type.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    internal class ClientStoreItemDroneHelper
    {
        public static uint GetTechRequirementForAmmo(ILBStoreItemClient item)
        {
            return GetTechRequirementForAmmo(item.GetItemType(), item.GetConfigInfo<object>());
        }

        public static uint GetTechRequirementForAmmo(StoreItemType itemType, object confInfo)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_DroneAmmo:
                    return 0u;
            }

            return 0u;
        }

        public static string GetWeaponTypeStringKeyForAmmo(ILBStoreItemClient item)
        {
            return GetWeaponTypeStringKeyForAmmo(item.GetItemType());
        }

        /// <summary>
        /// Only drone ammo gets a key, built for the drone weapon category.
        /// </summary>
        public static string GetWeaponTypeStringKeyForAmmo(StoreItemType itemType)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_DroneAmmo:
                    return CommonLogicUtil.GetNormalAmmoTypeDescStringKey(WeaponCategory.WeaponCategory_Drone);
            }

            // Other item types get null here, not the empty string that the equipment helper's
            // slot lookup returns.
            return null;
        }
    }
}

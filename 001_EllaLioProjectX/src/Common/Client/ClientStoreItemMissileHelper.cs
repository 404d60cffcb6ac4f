/*
 * Client-side lookups for missile ammunition store items, in the same shape as the drone ammo
 * helper. Item overloads read the type, and config where needed, then forward to overloads keyed
 * on those values. The tech requirement is always 0.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    internal class ClientStoreItemMissileHelper
    {
        public static uint GetTechRequirementForAmmo(ILBStoreItemClient item)
        {
            return GetTechRequirementForAmmo(item.GetItemType(), item.GetConfigInfo<object>());
        }

        public static uint GetTechRequirementForAmmo(StoreItemType itemType, object confInfo)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_MissileAmmo:
                    return 0u;
            }

            return 0u;
        }

        public static string GetWeaponTypeStringKeyForAmmo(ILBStoreItemClient item)
        {
            return GetWeaponTypeStringKeyForAmmo(item.GetItemType());
        }

        /// <summary>
        /// Only missile ammo gets a key, built for the missile weapon category.
        /// </summary>
        public static string GetWeaponTypeStringKeyForAmmo(StoreItemType itemType)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_MissileAmmo:
                    return CommonLogicUtil.GetNormalAmmoTypeDescStringKey(WeaponCategory.WeaponCategory_Missile);
            }

            // Other item types get null rather than an empty string.
            return null;
        }
    }
}

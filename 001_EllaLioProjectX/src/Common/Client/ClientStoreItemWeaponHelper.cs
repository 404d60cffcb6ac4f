using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Static lookups for ship weapon store items, read from the weapon config; each item
    /// overload forwards the item's type and config object to the overload that does the work.
    /// Any other item type gives 0 or an empty string.
    /// </summary>
    public static class ClientStoreItemWeaponHelper
    {
        public static float GetWaveGroupDamage(ILBStoreItemClient item)
        {
            return GetWaveGroupDamage(item.GetItemType(), item.GetConfigInfo<object>());
        }

        /// <summary>
        /// The base damage of one wave group: every unit of every turret hits once in each wave of
        /// the group. For example, damage 100, 2 turrets of 3 units and 2 waves give 1200.
        /// </summary>
        public static float GetWaveGroupDamage(StoreItemType itemType, object confInfo)
        {
            var weaponInfo = GetWeaponConfInfo(itemType, confInfo);
            if (weaponInfo == null)
            {
                return 0f;
            }
            return (float)weaponInfo.PropertyDamageBasic * weaponInfo.TurretCount * weaponInfo.UnitCount * weaponInfo.WaveCountInWaveGroup;
        }

        /// <summary>
        /// The highest tech level among the techs the weapon depends on; 0 when it needs none.
        /// </summary>
        public static int GetAssembleTechRequirement(StoreItemType itemType, object confInfo)
        {
            var weaponInfo = GetWeaponConfInfo(itemType, confInfo);
            int level = 0;
            if (weaponInfo != null && weaponInfo.DependTechList != null)
            {
                foreach (ConfIdLevelInfo tech in weaponInfo.DependTechList)
                {
                    if (tech.Level > level)
                    {
                        level = tech.Level;
                    }
                }
            }
            return level;
        }

        public static uint GetAssembleCPUCost(StoreItemType itemType, object confInfo)
        {
            var weaponInfo = GetWeaponConfInfo(itemType, confInfo);
            return weaponInfo == null ? 0u : weaponInfo.CPUCost;
        }

        public static uint GetAssemblePowerCost(StoreItemType itemType, object confInfo)
        {
            var weaponInfo = GetWeaponConfInfo(itemType, confInfo);
            return weaponInfo == null ? 0u : weaponInfo.PowerCost;
        }

        /// <summary>
        /// Weapons are fitted in the high slots.
        /// </summary>
        public static string GetSlotTypeStringKey(StoreItemType itemType, object confInfo)
        {
            if (GetWeaponConfInfo(itemType, confInfo) == null)
            {
                return string.Empty;
            }
            return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_HighSlot);
        }

        private static ConfigDataWeaponInfo GetWeaponConfInfo(StoreItemType itemType, object confInfo)
        {
            return itemType == StoreItemType.StoreItemType_Weapon ? confInfo as ConfigDataWeaponInfo : null;
        }
    }
}

/*
 * Answers the client's display questions about ship equipment store items, such as costs, slot,
 * fitting limit, range and launch energy. Each item overload reads the item's type and config
 * object and forwards to an overload that takes those two values, so a caller holding raw config
 * can use the second directly. The typed overloads act only when the type is StoreItemType_Equip,
 * treating the config as ConfigDataShipEquipInfo. For other types they return a neutral value:
 * NONE, 0, an empty string, false, or the range title.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    internal class ClientStoreItemEquipHelper
    {
        public static EquipFunctionType GetEquipFunctionType(ILBStoreItemClient item)
        {
            return GetEquipFunctionType(item.GetItemType(), item.GetConfigInfo<object>());
        }

        /// <summary>
        /// For an Equip item, confInfo is expected to be a ConfigDataShipEquipInfo, and its
        /// FunctionType is returned as stored.
        /// </summary>
        public static EquipFunctionType GetEquipFunctionType(StoreItemType itemType, object confInfo)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Equip:
                    var shipEquip = confInfo as ConfigDataShipEquipInfo;
                    return shipEquip.FunctionType;
            }

            return EquipFunctionType.EquipFunctionType_NONE;
        }

        public static int GetAssembleTechRequirement(ILBStoreItemClient item)
        {
            return GetAssembleTechRequirement(item.GetItemType(), item.GetConfigInfo<object>());
        }

        /// <summary>
        /// Returns 0 for every item type, whatever the config holds.
        /// </summary>
        public static int GetAssembleTechRequirement(StoreItemType itemType, object confInfo)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Equip:
                    return 0;
            }

            return 0;
        }

        public static uint GetAssembleCPUCost(ILBStoreItemClient item)
        {
            return GetAssembleCPUCost(item.GetItemType(), item.GetConfigInfo<object>());
        }

        /// <summary>
        /// Reads CPUCost straight from the equip config; non-equip types cost 0.
        /// </summary>
        public static uint GetAssembleCPUCost(StoreItemType itemType, object confInfo)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Equip:
                    var shipEquip = confInfo as ConfigDataShipEquipInfo;
                    return shipEquip.CPUCost;
            }

            return 0u;
        }

        public static uint GetAssemblePowerCost(ILBStoreItemClient item)
        {
            return GetAssemblePowerCost(item.GetItemType(), item.GetConfigInfo<object>());
        }

        /// <summary>
        /// Reads PowerCost straight from the equip config; non-equip types cost 0.
        /// </summary>
        public static uint GetAssemblePowerCost(StoreItemType itemType, object confInfo)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Equip:
                    var shipEquip = confInfo as ConfigDataShipEquipInfo;
                    return shipEquip.PowerCost;
            }

            return 0u;
        }

        public static string GetSlotTypeStringKey(ILBStoreItemClient item)
        {
            return GetSlotTypeStringKey(item.GetItemType(), item.GetConfigInfo<object>());
        }

        /// <summary>
        /// Maps the config's slot type to the string-table key of the low, middle or high slot
        /// label.
        /// </summary>
        public static string GetSlotTypeStringKey(StoreItemType itemType, object confInfo)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Equip:
                    var shipEquip = confInfo as ConfigDataShipEquipInfo;
                    switch (shipEquip.SlotType)
                    {
                        case ShipEquipSlotType.ShipEquipSlotType_Low:
                            {
                                return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_LowSlot);
                            }
                        case ShipEquipSlotType.ShipEquipSlotType_Middle:
                            {
                                return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_MiddleSlot);
                            }
                        case ShipEquipSlotType.ShipEquipSlotType_High:
                            {
                                return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_HighSlot);
                            }
                    }

                    // A slot type other than the three above leaves the switch and ends as an
                    // empty string, like a non-equip item.
                    break;
            }

            return string.Empty;
        }

        public static int GetMaximumFittingCount(ILBStoreItemClient item)
        {
            return GetMaximumFittingCount(item.GetItemType(), item.GetConfigInfo<object>());
        }

        /// <summary>
        /// Picks the active or passive label from IsActiveEquip, so the label follows the same rule
        /// as that method.
        /// </summary>
        public static string GetEquipFunctionTypeStringKey(ILBStoreItemClient item)
        {
            if (IsActiveEquip(item))
            {
                return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_ActiveEquip);
            }

            return CommonLogicUtil.GetStringKeyInStringTableWithId(StringTableId.StringTableId_PassiveEquip);
        }

        /// <summary>
        /// Anything other than Passive counts as active. A non-equip item resolves to
        /// EquipFunctionType_NONE, so it also reports true here.
        /// </summary>
        public static bool IsActiveEquip(ILBStoreItemClient item)
        {
            return (GetEquipFunctionType(item) != EquipFunctionType.EquipFunctionType_Passive);
        }

        /// <summary>
        /// The limit comes from a separate equip-limit config row found by the equip's
        /// EquipLimitId, not from the equip config itself.
        /// </summary>
        public static int GetMaximumFittingCount(StoreItemType itemType, object confInfo)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Equip:
                    var shipEquip = confInfo as ConfigDataShipEquipInfo;
                    var equipLimitConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataEquipLimitInfo(shipEquip.EquipLimitId);
                    // A missing limit row gives 0, the same value a non-equip item gets.
                    if (equipLimitConfInfo != null)
                    {
                        return (int)equipLimitConfInfo.Count;
                    }

                    break;
            }

            return 0;
        }

        public static bool IsShowEquipRange(ILBStoreItemClient item)
        {
            return IsShowEquipRange(item.GetItemType(), item.GetConfigInfo<object>());
        }

        /// <summary>
        /// Range is shown for every equip function type except the five listed below; non-equip
        /// items never show it.
        /// </summary>
        public static bool IsShowEquipRange(StoreItemType itemType, object confInfo)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Equip:
                    var shipEquip = confInfo as ConfigDataShipEquipInfo;
                    switch (shipEquip.FunctionType)
                    {
                        case EquipFunctionType.EquipFunctionType_Blink:
                        case EquipFunctionType.EquipFunctionType_ClearCD4HightSlot:
                        case EquipFunctionType.EquipFunctionType_StartAllWeaponEquipGroupCD:
                        case EquipFunctionType.EquipFunctionType_AttachBuf2Self:
                        case EquipFunctionType.EquipFunctionType_Invisibility:
                            {
                                return false;
                            }
                        default:
                            {
                                return true;
                            }
                    }
            }

            return false;
        }

        public static string GetEquipRangeTitleStr(ILBStoreItemClient item)
        {
            return GetEquipRangeTitleStr(item.GetItemType(), item.GetConfigInfo<object>());
        }

        /// <summary>
        /// Returns display text, not a key: both titles are resolved through the default string
        /// table from two fixed string-table ids.
        /// </summary>
        public static string GetEquipRangeTitleStr(StoreItemType itemType, object confInfo)
        {
            // Both lookups run before the type check, so every call resolves both titles, even for
            // non-equip items.
            var rangeTitle = ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable(358);
            var rangeStrTitle = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(rangeTitle.ValueStrKey);
            var friendTitle = ConfigDataHelper.ConfigDataLoader.GetConfigDataStringTable(359);
            var friendStrTitle = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(friendTitle.ValueStrKey);
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Equip:
                    var shipEquip = confInfo as ConfigDataShipEquipInfo;
                    switch (shipEquip.FunctionType)
                    {
                        // Buffs aimed at a single enemy or non-enemy target use the range title.
                        case EquipFunctionType.EquipFunctionType_AttachBuf2EnemyTarget:
                        case EquipFunctionType.EquipFunctionType_AttachBuf2NoenemyTarget:
                            {
                                return rangeStrTitle;
                            }
                        // Team, area and around-self effects use the second title.
                        case EquipFunctionType.EquipFunctionType_AttachBuf2TeamMamber:
                        case EquipFunctionType.EquipFunctionType_EMP4Shield:
                        case EquipFunctionType.EquipFunctionType_AttachBuf2EnemyListAround:
                        case EquipFunctionType.EquipFunctionType_AttachBuf2AroundFriend:
                        case EquipFunctionType.EquipFunctionType_AttachBuf2Around:
                        case EquipFunctionType.EquipFunctionType_EMP4Energy:
                        case EquipFunctionType.EquipFunctionType_AttachBuf2EnemyListAroundAndClearInvisible:
                            {
                                return friendStrTitle;
                            }
                    }

                    // Any other function type leaves the switch and falls back to the range title,
                    // as non-equip items do.
                    break;
            }

            return rangeStrTitle;
        }

        public static float GetLaunchEnergyCost(ILBStoreItemClient item, out bool isPercentage)
        {
            return GetLaunchEnergyCost(item.GetItemType(), item.GetConfigInfo<object>(), out isPercentage);
        }

        /// <summary>
        /// The flat cost takes precedence over the percentage. With LaunchEnergyCost 0 and
        /// LaunchEnergyPercentCost 0.15, the result is 0.15 with isPercentage true. With
        /// LaunchEnergyCost 40, the result is 40 with isPercentage false, whatever the percentage
        /// holds.
        /// </summary>
        public static float GetLaunchEnergyCost(StoreItemType itemType, object confInfo, out bool isPercentage)
        {
            // The out flag has to be assigned on every path, so it starts false and only the
            // percentage branch sets it.
            isPercentage = false;
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Equip:
                    var shipEquip = confInfo as ConfigDataShipEquipInfo;
                    if (shipEquip.LaunchEnergyCost > 0u)
                    {
                        return shipEquip.LaunchEnergyCost;
                    }
                    else if (shipEquip.LaunchEnergyPercentCost > 0f)
                    {
                        isPercentage = true;
                    }
                    // When neither cost is positive, the percentage field is still returned, with
                    // isPercentage left false.
                    return shipEquip.LaunchEnergyPercentCost;
            }

            return 0f;
        }
    }
}

/*
 * Turns equipment, weapon, ammo and buff configuration rows into single numeric property values,
 * each keyed by a PropertiesId. Every reader takes a raw number from a config column or from a
 * list of id/value pairs and folds it into a running result with CalcPropertiesWithBaseValue,
 * whose algorithm is looked up per property id. The composite readers for ordinary and tactical
 * equipment first get a column value and a list value separately, then merge the two through
 * CalcPropertiesWithInternalValue. Super equipment and super weapons merge with
 * CalcPropertiesWithBaseValue instead, and super weapons also fold in the values of the ammo,
 * missile or drone row that their AmmoId names. Each reader's own body returns true when at least
 * one source supplied the id and leaves result at 0 otherwise; each method first checks its own
 * static DelegateBridge field and, when that field is set, hands the whole call to it.
 */
namespace EllaLio.ProjectX.Common
{
    using System;
    using EllaLio.ConfigData;
    using EllaLio.PropertiesCalculater;
    using IL;

    /// <summary>
    /// Holds no state besides the DelegateBridge fields below, so its methods can be called in any
    /// order. Results come from the arguments and from lookups made through PropertiesCalculater
    /// and ConfigDataHelper.ConfigDataLoader.
    /// </summary>
    public static class WeaponEquipConfigPropertiesHelper
    {
        /// <summary>
        /// There is one field per method, matched by the name after the prefix. Each method reads
        /// its field once on entry; when the field is non-null, the method returns whatever the
        /// bridge call returns, with out parameters filled by that call, and its own body does not
        /// run. Nothing in this class assigns these fields.
        /// </summary>
        private static DelegateBridge __Hotfix_CalcPropertiesWithBaseValue;
        private static DelegateBridge __Hotfix_CalcPropertiesWithInternalValue;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4Equip;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigColumn4Equip;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromPropertiesList4Equip;
        private static DelegateBridge __Hotfix_GetDestBufPropertyFromConfigData4Equip;
        private static DelegateBridge __Hotfix_GetSelfBufPropertyFromConfigData4Equip;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4TacticalEquip;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigColumn4TacticalEquip;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromPropertiesList4TacticalEquip;
        private static DelegateBridge __Hotfix_GetBufPropertyFromConfigData4TacticalEquip;
        private static DelegateBridge __Hotfix_GetLocalEquipCommonPropertyFromConfig;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4SuperEquip;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigColumn4SuperEquip;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromPropertiesList4SuperEquip;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4SuperRailgunWeapon;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4SuperPlasmaWeapon;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4SuperCannonWeapon;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4SuperMissileWeapon;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4SuperLaserWeapon;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4SuperDroneWeapon;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4NormalAttackWeapon;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4RailgunWeapon;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4PlasmaWeapon;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4CannonWeapon;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4LaserWeapon;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4MissileWeapon;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4DroneWeapon;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4NormalAttackAmmo;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4RailgunAmmo;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4PlasmaAmmo;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4CannonAmmo;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4LaserAmmo;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4MissileAmmo;
        private static DelegateBridge __Hotfix_GetLocalPropertyFromConfigData4DroneAmmo;

        /// <summary>
        /// Folds one raw value into a running value, using the algorithm configured for the
        /// property id. currValue is the total so far and baseValue is the new contribution. A
        /// currValue of exactly 0 means nothing has been folded yet, so Min, Max and the two
        /// multiplier algorithms start from baseValue alone. Callers in this class start their
        /// accumulators at 0 and call this once per source, so the first call sets the starting
        /// value and later calls combine with it.
        /// </summary>
        public static float CalcPropertiesWithBaseValue(PropertiesId propertiesId, float currValue, float baseValue)
        {
            // The bridge check comes before any lookup. When a bridge is set, neither the
            // properties table nor the logger is touched. Every method below opens the same way,
            // each with its own field.
            DelegateBridge bridge = __Hotfix_CalcPropertiesWithBaseValue;
            if (bridge != null)
            {
                // The bridge receives the same three arguments, and its return value is passed
                // back unchanged.
                return bridge.__Gen_Delegate_Imp2724(propertiesId, currValue, baseValue);
            }
            // The algorithm is stored on the properties row, not passed in by the caller, so a
            // given id folds the same way in every reader of this class.
            ConfigDataPropertiesInfo propertiesInfoById = PropertiesCalculater<ConfigDataPropertiesInfo>.GetPropertiesInfoById((int) propertiesId);
            // An id with no properties row logs an error and yields 0 instead of throwing. The
            // readers below still mark the value as found after calling this, so a missing row
            // shows up as a found 0.
            if (propertiesInfoById == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, "CalcPropertiesWithBaseValue.CalcPropertiesById failed!", new object[0]);
                return 0f;
            }
            // The stored algorithm is cast to the enum. A value that matches none of the cases
            // below, including PropertiesALG_Custom, falls through to the final return 0.
            PropertiesALG algorithm = (PropertiesALG) propertiesInfoById.Algorithm;
            switch (algorithm)
            {
                // Add sums with no empty check: 0 plus 12 gives 12, then 12 plus 3 gives 15.
                case PropertiesALG.PropertiesALG_Add:
                    return (currValue + baseValue);

                // Min treats a current value of 0 as empty: folding 5 into 0 gives 5, then 3 gives
                // 3, then 7 keeps 3.
                case PropertiesALG.PropertiesALG_Min:
                    return ((currValue != 0f) ? Math.Min(currValue, baseValue) : baseValue);

                // Max uses the same empty rule: 0 then 4 gives 4, then 9 gives 9, then 2 keeps 9.
                // A negative baseValue folded onto an empty 0 also becomes the value, because the
                // 0 is never compared.
                case PropertiesALG.PropertiesALG_Max:
                    return ((currValue != 0f) ? Math.Max(currValue, baseValue) : baseValue);

                // The base is a bonus fraction turned into a factor: 0.2 onto an empty 0 gives
                // 1.2, and a further 0.1 gives 1.2 × 1.1 = 1.32.
                case PropertiesALG.PropertiesALG_OneAddMulti:
                    return ((currValue != 0f) ? (currValue * (1f + baseValue)) : (1f + baseValue));

                // The base is a reduction fraction turned into a factor: 0.3 onto an empty 0 gives
                // 0.7, and a further 0.2 gives 0.7 × 0.8 = 0.56.
                case PropertiesALG.PropertiesALG_OneSubMulti:
                    return ((currValue != 0f) ? (currValue * (1f - baseValue)) : (1f - baseValue));
            }
            // Reached for Custom and for any algorithm value without a case above.
            return 0f;
        }

        /// <summary>
        /// Merges values that CalcPropertiesWithBaseValue has already folded, such as one from a
        /// config column and one from a properties list. Emptiness is carried by the nullable
        /// currValue rather than by 0. A first merge therefore returns internalValue unchanged, and
        /// a real 0 from an earlier source is kept. In this class the inputs are already factors
        /// such as 1.2 rather than fractions such as 0.2, and the multiplier algorithms multiply
        /// the two values directly.
        /// </summary>
        public static float CalcPropertiesWithInternalValue(PropertiesId propertiesId, float? currValue, float internalValue)
        {
            DelegateBridge bridge = __Hotfix_CalcPropertiesWithInternalValue;
            if (bridge != null)
            {
                // The bridge gets the nullable current value as it is, including null.
                return bridge.__Gen_Delegate_Imp2725(propertiesId, currValue, internalValue);
            }
            ConfigDataPropertiesInfo propertiesInfoById = PropertiesCalculater<ConfigDataPropertiesInfo>.GetPropertiesInfoById((int) propertiesId);
            // Uses the same missing-row rule as CalcPropertiesWithBaseValue: it logs and returns
            // 0, and currValue is discarded.
            if (propertiesInfoById == null)
            {
                CommonLogHelper.LogImp.ErrorLog(false, "CalcPropertiesWithInternalValue.GetPropertiesInfoById failed!", new object[0]);
                return 0f;
            }
            PropertiesALG algorithm = (PropertiesALG) propertiesInfoById.Algorithm;
            switch (algorithm)
            {
                case PropertiesALG.PropertiesALG_Add:
                    // Example under Add: a column value of 100 merges into null as 100, then a
                    // list value of 20 gives 120.
                    return (!currValue.HasValue ? internalValue : (currValue.Value + internalValue));

                case PropertiesALG.PropertiesALG_Min:
                    // Min and Max compare against a real current value, so an earlier 0 stays a
                    // candidate. Min of 0 and 5 is 0 here, while the base-value fold would give 5.
                    return (!currValue.HasValue ? internalValue : Math.Min(currValue.Value, internalValue));

                case PropertiesALG.PropertiesALG_Max:
                    // Max example: a column value of 30 and a list value of 45 give 45.
                    return (!currValue.HasValue ? internalValue : Math.Max(currValue.Value, internalValue));

                case PropertiesALG.PropertiesALG_OneAddMulti:
                    // Both factors are already in 1 + x form: a column factor of 1.2 and a list
                    // factor of 1.1 merge to 1.32, the same as folding 0.2 and 0.1 one after the
                    // other.
                    return (!currValue.HasValue ? internalValue : (currValue.Value * internalValue));

                case PropertiesALG.PropertiesALG_OneSubMulti:
                    // This is a plain product as well: 0.7 from the column and 0.8 from the list
                    // give 0.56, the same as folding 0.3 and 0.2 one by one.
                    return (!currValue.HasValue ? internalValue : (currValue.Value * internalValue));

                // Custom lets the newest non-zero value win. A non-zero internalValue replaces
                // whatever came before, a zero internalValue keeps the current value, and with
                // neither the result is 0.
                case PropertiesALG.PropertiesALG_Custom:
                    if (internalValue != 0f)
                    {
                        return internalValue;
                    }
                    // A zero internalValue does not overwrite an earlier value: a column value of
                    // 7 followed by a list value of 0 stays 7.
                    if (currValue.HasValue)
                    {
                        return currValue.Value;
                    }
                    // Reached only when internalValue is 0 and currValue is null. It ends at the
                    // final return 0.
                    break;
            }
            // This is also the result for an algorithm value with no case above.
            return 0f;
        }

        /// <summary>
        /// Totals one property across every buff that a tactical equipment row lists in BufIdList.
        /// Each buff row is fetched by id, and every entry in its PropertiesList with a matching id
        /// is folded into result in list order. Duplicates within one buff and across buffs all
        /// count. Returns false, with result 0, when no buff carries the id or when the id list is
        /// empty.
        /// </summary>
        public static bool GetBufPropertyFromConfigData4TacticalEquip(ConfigDataShipTacticalEquipInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetBufPropertyFromConfigData4TacticalEquip;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            // result starts at 0, which CalcPropertiesWithBaseValue reads as empty, so the first
            // match sets the starting value: 10 under Add, or 1.1 for a value of 0.1 under
            // OneAddMulti.
            result = 0f;
            bool isFound = false;
            foreach (int bufId in confInfo.BufIdList)
            {
                // A buff id with no row is skipped rather than failing, so an id without a row
                // only drops that buff's contribution.
                ConfigDataBufInfo configDataBufInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(bufId);
                if (configDataBufInfo != null)
                {
                    // Every entry of the buff's PropertiesList is scanned, so one buff can
                    // contribute several values for the same id.
                    foreach (CommonPropertyInfo propertyInfo in configDataBufInfo.PropertiesList)
                    {
                        // Ids are compared on the enum's integer value. Example under Add: buffs
                        // carrying 5 and 3 for this id give 8 and true.
                        if (propertyInfo.Id == ((int) propertiesId))
                        {
                            result = CalcPropertiesWithBaseValue(propertiesId, result, propertyInfo.Value);
                            // isFound is set per matching entry, not per buff, so one matching
                            // entry anywhere is enough.
                            isFound = true;
                        }
                    }
                }
            }
            return isFound;
        }

        /// <summary>
        /// Reads BufIdList of an ordinary ship equipment row, with the same walk, lookup and fold
        /// as GetBufPropertyFromConfigData4TacticalEquip. GetSelfBufPropertyFromConfigData4Equip
        /// differs only in reading SelfBufIdList.
        /// </summary>
        public static bool GetDestBufPropertyFromConfigData4Equip(ConfigDataShipEquipInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetDestBufPropertyFromConfigData4Equip;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            bool isFound = false;
            // The order of buffs and entries does not change the total for Add, Min or Max. For
            // the multiplier algorithms the product is also the same: 0.1 then 0.2 under
            // OneAddMulti gives 1.1 × 1.2 = 1.32.
            foreach (int bufId in confInfo.BufIdList)
            {
                // A null row is skipped without logging.
                ConfigDataBufInfo configDataBufInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(bufId);
                if (configDataBufInfo != null)
                {
                    foreach (CommonPropertyInfo propertyInfo in configDataBufInfo.PropertiesList)
                    {
                        if (propertyInfo.Id == ((int) propertiesId))
                        {
                            // Example under Min: buffs carrying 4 and 2 give 2. With no buff ids
                            // the loop never runs, and the method returns false.
                            result = CalcPropertiesWithBaseValue(propertiesId, result, propertyInfo.Value);
                            isFound = true;
                        }
                    }
                }
            }
            return isFound;
        }

        /// <summary>
        /// Folds the id across the buffs in SelfBufIdList, keeping the two buff lists of an
        /// equipment row apart. A value found only in BufIdList is not seen here, and a value found
        /// only in SelfBufIdList is not seen by GetDestBufPropertyFromConfigData4Equip.
        /// </summary>
        public static bool GetSelfBufPropertyFromConfigData4Equip(ConfigDataShipEquipInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetSelfBufPropertyFromConfigData4Equip;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            bool isFound = false;
            // Only SelfBufIdList is walked; BufIdList is ignored here.
            foreach (int bufId in confInfo.SelfBufIdList)
            {
                ConfigDataBufInfo configDataBufInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataBufInfo(bufId);
                if (configDataBufInfo != null)
                {
                    foreach (CommonPropertyInfo propertyInfo in configDataBufInfo.PropertiesList)
                    {
                        if (propertyInfo.Id == ((int) propertiesId))
                        {
                            // Example under OneSubMulti: buffs carrying 0.5 and 0.5 fold to 0.5 ×
                            // 0.5 = 0.25, returned with true.
                            result = CalcPropertiesWithBaseValue(propertiesId, result, propertyInfo.Value);
                            isFound = true;
                        }
                    }
                }
            }
            return isFound;
        }

        /// <summary>
        /// Maps an equipment type and a base property id to one of the scalar arguments, then folds
        /// that argument once onto an empty 0. Each equipment type accepts only its own ids. An id
        /// belonging to another type, or one the type does not list, returns false with result 0.
        /// The supported ids vary by type: Booster has no fire range, for instance, and several
        /// types have a percentage energy cost but no flat one. The five optional arguments default
        /// to 0, and a listed id whose argument is 0 still returns true, with the algorithm's value
        /// for 0.
        /// </summary>
        private static bool GetLocalEquipCommonPropertyFromConfig(EquipType equipType, PropertiesId propertiesId, out float result, float launchCD, float fireRange, float launchEnergyCost = 0f, float chargeTime = 0f, float launchEnergyPercentCost = 0f, float cpuCost = 0f, float powerCost = 0f)
        {
            DelegateBridge bridge = __Hotfix_GetLocalEquipCommonPropertyFromConfig;
            if (bridge != null)
            {
                // This bridge call carries all ten parameters, including the optional ones with
                // their current values.
                return bridge.__Gen_Delegate_Imp2727(equipType, propertiesId, out result, launchCD, fireRange, launchEnergyCost, chargeTime, launchEnergyPercentCost, cpuCost, powerCost);
            }
            // Every branch folds onto this 0. The single fold therefore returns the argument under
            // Add, Min and Max, and 1 plus or minus the argument under the multiplier algorithms.
            // Example: a launchCD of 8 for a RoundCD id under Add returns 8.
            result = 0f;
            switch (equipType)
            {
                // Booster lists cooldown, flat energy, CPU and power. fireRange, chargeTime and
                // launchEnergyPercentCost are not read for it. Each listed id returns from inside
                // its own case.
                case EquipType.EquipType_Booster:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_BoosterRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_BoosterCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            return true;

                        case PropertiesId.PropertiesId_BoosterCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_BoosterCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;
                    }
                    return false;

                // Blink executor adds a delay fed from chargeTime and a percentage energy cost,
                // but has no fire range. Each case breaks out to the shared return true after the
                // inner switch; only default returns false.
                case EquipType.EquipType_BlinkExecutor:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_BlinkExecutorRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            break;

                        case PropertiesId.PropertiesId_BlinkExecutorCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            break;

                        case PropertiesId.PropertiesId_BlinkExecutorCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            break;

                        case PropertiesId.PropertiesId_BlinkExecutorCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            break;

                        case PropertiesId.PropertiesId_BlinkExecutorDelay_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, chargeTime);
                            break;

                        case PropertiesId.PropertiesId_BlinkExecutorPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            break;

                        default:
                            return false;
                    }
                    return true;

                // Shield repairer reads only cooldown, flat energy, CPU and power.
                case EquipType.EquipType_ShieldRepairer:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_ShieldRepairerRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            break;

                        case PropertiesId.PropertiesId_ShieldRepairerCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            break;

                        case PropertiesId.PropertiesId_ShieldRepairerCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            break;

                        case PropertiesId.PropertiesId_ShieldRepairerCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            break;

                        default:
                            return false;
                    }
                    return true;

                // Shield disturber is the first type here to read fireRange. It also has the
                // percentage energy cost alongside the flat one, six arguments in all.
                case EquipType.EquipType_ShieldDisturber:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_ShieldDisturberRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            break;

                        case PropertiesId.PropertiesId_ShieldDisturberCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            break;

                        case PropertiesId.PropertiesId_ShieldDisturberCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            break;

                        case PropertiesId.PropertiesId_ShieldDisturberCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            break;

                        case PropertiesId.PropertiesId_ShieldDisturberFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            break;

                        case PropertiesId.PropertiesId_ShieldDisturberPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            break;

                        default:
                            return false;
                    }
                    return true;

                // Range disturber uses the same six arguments as the shield disturber, each mapped
                // to its own id.
                case EquipType.EquipType_RangeDisturber:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_RangeDisturberRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            break;

                        case PropertiesId.PropertiesId_RangeDisturberCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            break;

                        case PropertiesId.PropertiesId_RangeDisturberCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            break;

                        case PropertiesId.PropertiesId_RangeDisturberCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            break;

                        case PropertiesId.PropertiesId_RangeDisturberFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            break;

                        case PropertiesId.PropertiesId_RangeDisturberPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            break;

                        default:
                            return false;
                    }
                    return true;

                // Weapon disturber uses the same six arguments, with its own ids.
                case EquipType.EquipType_WeaponDisturber:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_WeaponDisturberRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            break;

                        case PropertiesId.PropertiesId_WeaponDisturberCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            break;

                        case PropertiesId.PropertiesId_WeaponDisturberCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            break;

                        case PropertiesId.PropertiesId_WeaponDisturberCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            break;

                        case PropertiesId.PropertiesId_WeaponDisturberFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            break;

                        case PropertiesId.PropertiesId_WeaponDisturberPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            break;

                        default:
                            return false;
                    }
                    return true;

                // Speed reducer uses the same six arguments. Passing another type's fire range id
                // here, even the shield disturber one, returns false, because ids are matched only
                // within the selected type.
                case EquipType.EquipType_SpeedReducer:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_SpeedReducerRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            break;

                        case PropertiesId.PropertiesId_SpeedReducerCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            break;

                        case PropertiesId.PropertiesId_SpeedReducerCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            break;

                        case PropertiesId.PropertiesId_SpeedReducerCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            break;

                        case PropertiesId.PropertiesId_SpeedReducerFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            break;

                        case PropertiesId.PropertiesId_SpeedReducerPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            break;

                        default:
                            return false;
                    }
                    return true;

                // EnergyDec uses the same six arguments as the disturbers above.
                case EquipType.EquipType_EnergyDec:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_EnergyDecRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            break;

                        case PropertiesId.PropertiesId_EnergyDecCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            break;

                        case PropertiesId.PropertiesId_EnergyDecCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            break;

                        case PropertiesId.PropertiesId_EnergyDecCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            break;

                        case PropertiesId.PropertiesId_EnergyDecFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            break;

                        case PropertiesId.PropertiesId_EnergyDecPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            break;

                        default:
                            return false;
                    }
                    return true;

                // ExtraEnergyPackage reads only cooldown, flat energy, CPU and power, like the
                // shield repairer.
                case EquipType.EquipType_ExtraEnergyPackage:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_ExtraEnergyPackageRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            break;

                        case PropertiesId.PropertiesId_ExtraEnergyPackageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            break;

                        case PropertiesId.PropertiesId_ExtraEnergyPackageCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            break;

                        case PropertiesId.PropertiesId_ExtraEnergyPackageCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            break;

                        default:
                            return false;
                    }
                    return true;

                // RemoteShieldRepairer adds fire range but has no percentage energy cost, so
                // launchEnergyPercentCost is ignored for it.
                case EquipType.EquipType_RemoteShieldRepairer:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_RemoteShieldRepairerRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            break;

                        case PropertiesId.PropertiesId_RemoteShieldRepairerCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            break;

                        case PropertiesId.PropertiesId_RemoteShieldRepairerCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            break;

                        case PropertiesId.PropertiesId_RemoteShieldRepairerCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            break;

                        case PropertiesId.PropertiesId_RemoteShieldRepairerFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            break;

                        default:
                            return false;
                    }
                    return true;

                // RemoteEnergyRepairer uses the same five arguments as the remote shield repairer.
                case EquipType.EquipType_RemoteEnergyRepairer:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_RemoteEnergyRepairerRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            break;

                        case PropertiesId.PropertiesId_RemoteEnergyRepairerCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            break;

                        case PropertiesId.PropertiesId_RemoteEnergyRepairerCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            break;

                        case PropertiesId.PropertiesId_RemoteEnergyRepairerCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            break;

                        case PropertiesId.PropertiesId_RemoteEnergyRepairerFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            break;

                        default:
                            return false;
                    }
                    return true;

                // TeamAtkAsst and the three Team assist types after it take all six arguments:
                // cooldown, both energy costs, CPU, power and fire range.
                case EquipType.EquipType_TeamAtkAsst:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_TeamAtkAsstRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            break;

                        case PropertiesId.PropertiesId_TeamAtkAsstCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            break;

                        case PropertiesId.PropertiesId_TeamAtkAsstCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            break;

                        case PropertiesId.PropertiesId_TeamAtkAsstCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            break;

                        case PropertiesId.PropertiesId_TeamAtkAsstFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            break;

                        case PropertiesId.PropertiesId_TeamAtkAsstPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            break;

                        default:
                            return false;
                    }
                    return true;

                // TeamDefAsst uses the same six arguments as TeamAtkAsst.
                case EquipType.EquipType_TeamDefAsst:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_TeamDefAsstRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            break;

                        case PropertiesId.PropertiesId_TeamDefAsstCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            break;

                        case PropertiesId.PropertiesId_TeamDefAsstCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            break;

                        case PropertiesId.PropertiesId_TeamDefAsstCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            break;

                        case PropertiesId.PropertiesId_TeamDefAsstFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            break;

                        case PropertiesId.PropertiesId_TeamDefAsstPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            break;

                        default:
                            return false;
                    }
                    return true;

                // TeamElecAsst uses the same six arguments.
                case EquipType.EquipType_TeamElecAsst:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_TeamElecAsstRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            break;

                        case PropertiesId.PropertiesId_TeamElecAsstCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            break;

                        case PropertiesId.PropertiesId_TeamElecAsstCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            break;

                        case PropertiesId.PropertiesId_TeamElecAsstCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            break;

                        case PropertiesId.PropertiesId_TeamElecAsstFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            break;

                        case PropertiesId.PropertiesId_TeamElecAsstPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            break;

                        default:
                            return false;
                    }
                    return true;

                // TeamMovAsst uses the same six arguments.
                case EquipType.EquipType_TeamMovAsst:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_TeamMovAsstRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            break;

                        case PropertiesId.PropertiesId_TeamMovAsstCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            break;

                        case PropertiesId.PropertiesId_TeamMovAsstCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            break;

                        case PropertiesId.PropertiesId_TeamMovAsstCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            break;

                        case PropertiesId.PropertiesId_TeamMovAsstFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            break;

                        case PropertiesId.PropertiesId_TeamMovAsstPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            break;

                        default:
                            return false;
                    }
                    return true;

                // Invisibility has a delay fed from chargeTime and neither a fire range nor a
                // percentage cost. Its per-round energy id is not in this table, so
                // GetLocalPropertyFromConfigColumn4Equip and the tactical column reader answer it
                // before calling here.
                case EquipType.EquipType_Invisibility:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_InvisibilityRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            break;

                        case PropertiesId.PropertiesId_InvisibilityCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            break;

                        case PropertiesId.PropertiesId_InvisibilityCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            break;

                        case PropertiesId.PropertiesId_InvisibilityCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            break;

                        case PropertiesId.PropertiesId_InvisibilityDelay_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, chargeTime);
                            break;

                        default:
                            return false;
                    }
                    return true;

                // From here on, each listed id returns true directly from its case, and an
                // unlisted id falls to the return false after the inner switch. The outcome
                // matches the break style above. SelfWeaponModule takes both energy costs, CPU and
                // power, but no range.
                case EquipType.EquipType_SelfWeaponModule:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_SelfWeaponModuleRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_SelfWeaponModuleCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            return true;

                        case PropertiesId.PropertiesId_SelfWeaponModulePercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_SelfWeaponModuleCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_SelfWeaponModuleCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;
                    }
                    return false;

                // SelfRangeModule uses the same five arguments as SelfWeaponModule.
                case EquipType.EquipType_SelfRangeModule:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_SelfRangeModuleRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_SelfRangeModuleCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            return true;

                        case PropertiesId.PropertiesId_SelfRangeModulePercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_SelfRangeModuleCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_SelfRangeModuleCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;
                    }
                    return false;

                // SelfDefModule uses the same five arguments.
                case EquipType.EquipType_SelfDefModule:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_SelfDefModuleRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_SelfDefModuleCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            return true;

                        case PropertiesId.PropertiesId_SelfDefModulePercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_SelfDefModuleCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_SelfDefModuleCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;
                    }
                    return false;

                // BlinkBlocker has fire range and a percentage energy cost but no flat energy
                // cost, so launchEnergyCost is ignored for it.
                case EquipType.EquipType_BlinkBlocker:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_BlinkBlockerRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_BlinkBlockerPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_BlinkBlockerCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_BlinkBlockerCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;

                        case PropertiesId.PropertiesId_BlinkBlockerFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            return true;
                    }
                    return false;

                // ShieldCreator reads only cooldown, flat energy, CPU and power.
                case EquipType.EquipType_ShieldCreator:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_ShieldCreatorRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_ShieldCreatorCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyCost);
                            return true;

                        case PropertiesId.PropertiesId_ShieldCreatorCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_ShieldCreatorCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;
                    }
                    return false;

                // SelfAtkAsst and the four Self*Asst types after it take cooldown, percentage
                // energy, CPU and power, with no flat energy and no range.
                case EquipType.EquipType_SelfAtkAsst:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_SelfAtkAsstRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_SelfAtkAsstPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_SelfAtkAsstCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_SelfAtkAsstCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;
                    }
                    return false;

                // SelfRangeAsst uses the same four arguments as SelfAtkAsst.
                case EquipType.EquipType_SelfRangeAsst:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_SelfRangeAsstRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_SelfRangeAsstPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_SelfRangeAsstCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_SelfRangeAsstCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;
                    }
                    return false;

                // SelfCritAsst uses the same four arguments.
                case EquipType.EquipType_SelfCritAsst:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_SelfCritAsstRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_SelfCritAsstPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_SelfCritAsstCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_SelfCritAsstCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;
                    }
                    return false;

                // SelfAccuracyAsst uses the same four arguments.
                case EquipType.EquipType_SelfAccuracyAsst:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_SelfAccuracyAsstRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_SelfAccuracyAsstPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_SelfAccuracyAsstCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_SelfAccuracyAsstCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;
                    }
                    return false;

                // SelfDefAsst uses the same four arguments.
                case EquipType.EquipType_SelfDefAsst:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_SelfDefAsstRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_SelfDefAsstPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_SelfDefAsstCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_SelfDefAsstCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;
                    }
                    return false;

                // RemoteDefAsst and each type after it up to TeamBlinkBlocker take cooldown,
                // percentage energy, CPU, power and fire range, with no flat energy cost.
                case EquipType.EquipType_RemoteDefAsst:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_RemoteDefAsstRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_RemoteDefAsstPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteDefAsstCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteDefAsstCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteDefAsstFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            return true;
                    }
                    return false;

                // RemoteMovAsst uses the same five arguments as RemoteDefAsst.
                case EquipType.EquipType_RemoteMovAsst:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_RemoteMovAsstRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_RemoteMovAsstPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteMovAsstCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteMovAsstCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteMovAsstFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            return true;
                    }
                    return false;

                // RemoteAtkDisturber uses the same five arguments. A flat energy cost passed for
                // it is not read.
                case EquipType.EquipType_RemoteAtkDisturber:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_RemoteAtkDisturberRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_RemoteAtkDisturberPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteAtkDisturberCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteAtkDisturberCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteAtkDisturberFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            return true;
                    }
                    return false;

                // RemoteAccuracyDisturber uses the same five arguments.
                case EquipType.EquipType_RemoteAccuracyDisturber:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_RemoteAccuracyDisturberRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_RemoteAccuracyDisturberPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteAccuracyDisturberCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteAccuracyDisturberCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteAccuracyDisturberFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            return true;
                    }
                    return false;

                // RemoteSignalDisturber uses the same five arguments.
                case EquipType.EquipType_RemoteSignalDisturber:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_RemoteSignalDisturberRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_RemoteSignalDisturberPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteSignalDisturberCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteSignalDisturberCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteSignalDisturberFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            return true;
                    }
                    return false;

                // RemoteDefDisturber uses the same five arguments.
                case EquipType.EquipType_RemoteDefDisturber:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_RemoteDefDisturberRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_RemoteDefDisturberPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteDefDisturberCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteDefDisturberCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteDefDisturberFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            return true;
                    }
                    return false;

                // RemoteMovDisturber uses the same five arguments.
                case EquipType.EquipType_RemoteMovDisturber:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_RemoteMovDisturberRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_RemoteMovDisturberPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteMovDisturberCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteMovDisturberCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;

                        case PropertiesId.PropertiesId_RemoteMovDisturberFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            return true;
                    }
                    return false;

                // TeamRangeAsst uses the same five arguments as the Remote types.
                case EquipType.EquipType_TeamRangeAsst:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_TeamRangeAsstRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_TeamRangeAsstPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamRangeAsstCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamRangeAsstCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamRangeAsstFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            return true;
                    }
                    return false;

                // TeamCritAsst uses the same five arguments.
                case EquipType.EquipType_TeamCritAsst:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_TeamCritAsstRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_TeamCritAsstPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamCritAsstCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamCritAsstCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamCritAsstFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            return true;
                    }
                    return false;

                // TeamAccuracyAsst uses the same five arguments.
                case EquipType.EquipType_TeamAccuracyAsst:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_TeamAccuracyAsstRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_TeamAccuracyAsstPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamAccuracyAsstCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamAccuracyAsstCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamAccuracyAsstFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            return true;
                    }
                    return false;

                // TeamAtkDisturber uses the same five arguments.
                case EquipType.EquipType_TeamAtkDisturber:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_TeamAtkDisturberRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_TeamAtkDisturberPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamAtkDisturberCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamAtkDisturberCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamAtkDisturberFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            return true;
                    }
                    return false;

                // TeamRangeDisturber uses the same five arguments.
                case EquipType.EquipType_TeamRangeDisturber:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_TeamRangeDisturberRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_TeamRangeDisturberPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamRangeDisturberCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamRangeDisturberCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamRangeDisturberFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            return true;
                    }
                    return false;

                // TeamAccuracyDisturber uses the same five arguments.
                case EquipType.EquipType_TeamAccuracyDisturber:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_TeamAccuracyDisturberRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_TeamAccuracyDisturberPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamAccuracyDisturberCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamAccuracyDisturberCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamAccuracyDisturberFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            return true;
                    }
                    return false;

                // TeamSignalDisturber uses the same five arguments.
                case EquipType.EquipType_TeamSignalDisturber:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_TeamSignalDisturberRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_TeamSignalDisturberPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamSignalDisturberCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamSignalDisturberCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamSignalDisturberFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            return true;
                    }
                    return false;

                // TeamDefDisturber uses the same five arguments.
                case EquipType.EquipType_TeamDefDisturber:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_TeamDefDisturberRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_TeamDefDisturberPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamDefDisturberCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamDefDisturberCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamDefDisturberFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            return true;
                    }
                    return false;

                // TeamMovDisturber uses the same five arguments.
                case EquipType.EquipType_TeamMovDisturber:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_TeamMovDisturberRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_TeamMovDisturberPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamMovDisturberCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamMovDisturberCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamMovDisturberFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            return true;
                    }
                    return false;

                // TeamEnergyDec uses the same five arguments, while EnergyDec above also has a
                // flat energy cost.
                case EquipType.EquipType_TeamEnergyDec:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_TeamEnergyDecRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_TeamEnergyDecPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamEnergyDecCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamEnergyDecCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamEnergyDecFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            return true;
                    }
                    return false;

                // TeamBlinkBlocker uses the same five arguments as BlinkBlocker.
                case EquipType.EquipType_TeamBlinkBlocker:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_TeamBlinkBlockerRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_TeamBlinkBlockerPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamBlinkBlockerCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamBlinkBlockerCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;

                        case PropertiesId.PropertiesId_TeamBlinkBlockerFireRange_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, fireRange);
                            return true;
                    }
                    return false;

                // The three SpaceSignal scanner types take cooldown, percentage energy, CPU and
                // power, with no range.
                case EquipType.EquipType_SpaceSignalGravityScanner:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_SpaceSignalGravityScannerRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_SpaceSignalGravityScannerPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_SpaceSignalGravityScannerCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_SpaceSignalGravityScannerCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;
                    }
                    return false;

                // SpaceSignalMicroWaveScanner uses the same four arguments as the gravity scanner.
                case EquipType.EquipType_SpaceSignalMicroWaveScanner:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_SpaceSignalMicroWaveScannerRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_SpaceSignalMicroWaveScannerPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_SpaceSignalMicroWaveScannerCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_SpaceSignalMicroWaveScannerCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;
                    }
                    return false;

                // SpaceSignalRadiationScanner uses the same four arguments.
                case EquipType.EquipType_SpaceSignalRadiationScanner:
                    switch (propertiesId)
                    {
                        case PropertiesId.PropertiesId_SpaceSignalRadiationScannerRoundCD_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchCD);
                            return true;

                        case PropertiesId.PropertiesId_SpaceSignalRadiationScannerPercentageCostEnergy_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, launchEnergyPercentCost);
                            return true;

                        case PropertiesId.PropertiesId_SpaceSignalRadiationScannerCostCPU_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, cpuCost);
                            return true;

                        case PropertiesId.PropertiesId_SpaceSignalRadiationScannerCostPower_Base:
                            result = CalcPropertiesWithBaseValue(propertiesId, result, powerCost);
                            return true;
                    }
                    // This last inner switch breaks instead of returning false, which lands on the
                    // same final return false.
                    break;
            }
            // This is also the result for an equipment type with no case; result stays 0.
            return false;
        }

        /// <summary>
        /// Combines the two local sources of an ordinary equipment row. One is the config columns,
        /// read through GetLocalPropertyFromConfigColumn4Equip; the other is the first
        /// LocalPropertiesCount entries of its PropertiesList, read through
        /// GetLocalPropertyFromPropertiesList4Equip. Each source is folded on its own, and the two
        /// results are merged with CalcPropertiesWithInternalValue, so a column 0 still counts as a
        /// real value. Buff lists are not read here. Example under Add: column 100 and list 20 give
        /// 120; with only the list present, 20.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4Equip(ConfigDataShipEquipInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4Equip;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            // null marks that no source has been merged yet. It makes the first merge return the
            // source value unchanged.
            float? currValue = null;
            result = 0f;
            bool isFound = false;
            // Reused as the out value of both source calls. Each call overwrites it, so the column
            // value is already merged before the list is read.
            float internalValue = 0f;
            // Column first, list second. The order matters only for Custom, where a non-zero list
            // value replaces the column value.
            if (GetLocalPropertyFromConfigColumn4Equip(confInfo, propertiesId, out internalValue))
            {
                // Example under OneAddMulti: the column reader has already folded 0.2 into 1.2,
                // and merging that into a null current value returns 1.2.
                currValue = new float?(CalcPropertiesWithInternalValue(propertiesId, currValue, internalValue));
                isFound = true;
            }
            // The list is read even when the column matched. When the column did not match,
            // currValue is still null and the list value passes through as it is.
            if (GetLocalPropertyFromPropertiesList4Equip(confInfo, propertiesId, out internalValue))
            {
                // Continuing the example, a list factor of 1.1 multiplies in: 1.2 × 1.1 = 1.32.
                currValue = new float?(CalcPropertiesWithInternalValue(propertiesId, currValue, internalValue));
                isFound = true;
            }
            // currValue always has a value once isFound is set. The check keeps result at 0 on the
            // not-found path.
            if (isFound && currValue.HasValue)
            {
                result = currValue.Value;
            }
            return isFound;
        }

        /// <summary>
        /// Reads the config columns of an ordinary equipment row. Two ids are special-cased and
        /// read the generic Param column: BlinkExecutorJumpDistance for blink executors and
        /// InvisibilityRoundCostEnergy for invisibility equipment. Every other combination goes to
        /// GetLocalEquipCommonPropertyFromConfig with the row's cooldown, RangeMax, costs and
        /// ChargeTime. Which ids are found is therefore decided by that method's per-type table.
        /// </summary>
        public static bool GetLocalPropertyFromConfigColumn4Equip(ConfigDataShipEquipInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigColumn4Equip;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            // type selects the special cases; the common lookup below is passed confInfo.Type
            // again.
            EquipType type = confInfo.Type;
            switch (type)
            {
                case EquipType.EquipType_BlinkExecutor:
                    // Any other id for a blink executor breaks out to the common lookup below,
                    // where its cooldown, cost, delay and percentage ids are handled.
                    if (propertiesId != PropertiesId.PropertiesId_BlinkExecutorJumpDistance_Base)
                    {
                        break;
                    }
                    // Param is folded onto 0, just like the common columns.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.Param);
                    return true;

                case EquipType.EquipType_Invisibility:
                    // Same pattern: only the per-round energy id reads Param, and other
                    // invisibility ids go to the common lookup.
                    if (propertiesId != PropertiesId.PropertiesId_InvisibilityRoundCostEnergy_Base)
                    {
                        break;
                    }
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.Param);
                    return true;
            }
            // LaunchCD is converted to float to fit the common signature, and RangeMax feeds every
            // fire-range id. For an equipment type the common table does not list, the call
            // returns false with 0.
            return GetLocalEquipCommonPropertyFromConfig(confInfo.Type, propertiesId, out result, (float) confInfo.LaunchCD, confInfo.RangeMax, confInfo.LaunchEnergyCost, confInfo.ChargeTime, confInfo.LaunchEnergyPercentCost, confInfo.CPUCost, confInfo.PowerCost);
        }

        /// <summary>
        /// Folds every matching entry among the first LocalPropertiesCount entries of the row's
        /// PropertiesList. Entries at or past that count are not read here. The loop stops at
        /// whichever of LocalPropertiesCount and the list's Count is smaller, so a count larger
        /// than the list reads the whole list.
        /// </summary>
        public static bool GetLocalPropertyFromPropertiesList4Equip(ConfigDataShipEquipInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromPropertiesList4Equip;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            bool isFound = false;
            // Example: a LocalPropertiesCount of 2 over a list of 5 reads indexes 0 and 1 only. A
            // count of 0 reads nothing and returns false.
            for (int i = 0; (i < confInfo.LocalPropertiesCount) && (i < confInfo.PropertiesList.Count); i++)
            {
                CommonPropertyInfo info = confInfo.PropertiesList[i];
                if (info.Id == ((int) propertiesId))
                {
                    // Duplicates within the range accumulate: two entries of 10 under Add give 20.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, info.Value);
                    isFound = true;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Applies the same two-source merge as GetLocalPropertyFromConfigData4Equip to a tactical
        /// equipment row. The group object is passed through to the column reader for ids whose
        /// value the group supplies. Example under Max: column 30 and list 45 merge to 45.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4TacticalEquip(LBTacticalEquipGroupBase tacticalEquipGroup, ConfigDataShipTacticalEquipInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4TacticalEquip;
            if (bridge != null)
            {
                // This bridge signature adds the group argument ahead of the row.
                return bridge.__Gen_Delegate_Imp2726(tacticalEquipGroup, confInfo, propertiesId, out result);
            }
            float? currValue = null;
            result = 0f;
            bool isFound = false;
            float internalValue = 0f;
            // The column reader gets the group; the list reader needs only the row.
            if (GetLocalPropertyFromConfigColumn4TacticalEquip(tacticalEquipGroup, confInfo, propertiesId, out internalValue))
            {
                // Example under Add: a column value of 40 merges into null as 40, and a list value
                // of 10 then gives 50.
                currValue = new float?(CalcPropertiesWithInternalValue(propertiesId, currValue, internalValue));
                isFound = true;
            }
            if (GetLocalPropertyFromPropertiesList4TacticalEquip(confInfo, propertiesId, out internalValue))
            {
                currValue = new float?(CalcPropertiesWithInternalValue(propertiesId, currValue, internalValue));
                isFound = true;
            }
            if (isFound && currValue.HasValue)
            {
                result = currValue.Value;
            }
            return isFound;
        }

        /// <summary>
        /// Reads tactical equipment columns and, for a few ids, values held by the group object.
        /// With a null group the two special cases are skipped, and every id goes straight to the
        /// common per-type table keyed by GroupByEquipType. Only cooldown, RangMax and ChargeTime
        /// are passed on. Flat energy, percentage energy, CPU and power arrive as 0, so their ids,
        /// where the type lists them, return true with the algorithm's value for 0.
        /// </summary>
        public static bool GetLocalPropertyFromConfigColumn4TacticalEquip(LBTacticalEquipGroupBase tacticalEquipGroup, ConfigDataShipTacticalEquipInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigColumn4TacticalEquip;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2726(tacticalEquipGroup, confInfo, propertiesId, out result);
            }
            result = 0f;
            // The invisibility case below reads only the row, yet it is also skipped when no group
            // is passed, because both special cases sit inside this check.
            if (tacticalEquipGroup != null)
            {
                switch (propertiesId)
                {
                    case PropertiesId.PropertiesId_EnergyOnceRepairAmountByUseTacticalEquip_Base:
                        // The energy repair id is answered by the group according to its function
                        // type. Each supported function type casts the group to its matching base
                        // class to read the base value.
                        switch (tacticalEquipGroup.GetEquipFunctionType())
                        {
                            case TacticalEquipFunctionType.TacticalEquipFunctionType_IncBufRecoveryEnergyOnNextMakeDamageByWeaponEquipLaunch:
                                LBTacticalEquipGroupIncBuffBase incBuffGroup = tacticalEquipGroup as LBTacticalEquipGroupIncBuffBase;
                                // incBuffGroup comes from an as-cast, so the group is expected to
                                // derive from LBTacticalEquipGroupIncBuffBase whenever it reports
                                // this function type.
                                result = CalcPropertiesWithBaseValue(propertiesId, result, incBuffGroup.GetIncBufEffectBaseValue());
                                return true;

                            case TacticalEquipFunctionType.TacticalEquipFunctionType_RecoveryShipEnergyByKillingHit:
                                LBTacticalEquipGroupRecoveryEnergyByKillingHitBase recoveryGroup = tacticalEquipGroup as LBTacticalEquipGroupRecoveryEnergyByKillingHitBase;
                                // Likewise, a group reporting this function type is expected to
                                // derive from LBTacticalEquipGroupRecoveryEnergyByKillingHitBase.
                                result = CalcPropertiesWithBaseValue(propertiesId, result, recoveryGroup.GetRecoverEnergyBaseValue());
                                return true;
                        }
                        // Other function types break out to the common lookup. Its tables do not
                        // list this id, so the result is false with 0.
                        break;

                    case PropertiesId.PropertiesId_InvisibilityRoundCostEnergy_Base:
                        // The per-round energy of an invisibility tactical row comes from the
                        // second entry of Params, so Params needs at least two entries. Other
                        // types break out to the common lookup.
                        if (confInfo.GroupByEquipType == EquipType.EquipType_Invisibility)
                        {
                            result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.Params[1].Value);
                            return true;
                        }
                        break;
                }
            }
            // GroupByEquipType picks the per-type table. The fire range column here is RangMax,
            // and the four zeros fill launchEnergyCost, launchEnergyPercentCost, cpuCost and
            // powerCost in that order.
            return GetLocalEquipCommonPropertyFromConfig(confInfo.GroupByEquipType, propertiesId, out result, confInfo.LaunchCD, confInfo.RangMax, 0f, confInfo.ChargeTime, 0f, 0f, 0f);
        }

        /// <summary>
        /// Folds matching entries among the first LocalPropertiesCount entries of PropertiesList.
        /// LocalPropertiesCount is the loop's only bound, so the row is expected to hold at least
        /// that many entries.
        /// </summary>
        public static bool GetLocalPropertyFromPropertiesList4TacticalEquip(ConfigDataShipTacticalEquipInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromPropertiesList4TacticalEquip;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            bool isFound = false;
            for (int i = 0; i < confInfo.LocalPropertiesCount; i++)
            {
                CommonPropertyInfo info = confInfo.PropertiesList[i];
                if (info.Id == ((int) propertiesId))
                {
                    // Example under Add: entries of 3 and 4 for this id within the range give 7.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, info.Value);
                    isFound = true;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Reads one property of a missile row from its columns and then from its whole
        /// PropertiesList, folding both into the same result. The column switch covers the three
        /// damage shares, base damage and max fire range, and any id can also be supplied by the
        /// list. A null row returns false with 0; GetLocalPropertyFromConfigData4SuperMissileWeapon
        /// passes its lookup result straight in.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4MissileAmmo(ConfigDataMissileInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4MissileAmmo;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            if (confInfo == null)
            {
                return false;
            }
            // isFound starts true and only the default case clears it. A column id therefore counts
            // as found even when its column holds 0.
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_MissileAmmoKineticDamageOccupancy_Base:
                    // DamageComposeList holds the kinetic share at index 0 and the heat share at
                    // index 1. It needs at least two entries for any of the three share ids.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageComposeList[0]);
                    break;

                case PropertiesId.PropertiesId_MissileAmmoHeatDamageOccupancy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageComposeList[1]);
                    break;

                case PropertiesId.PropertiesId_MissileAmmoElectricDamageOccupancy_Base:
                    // The electric share is what the other two leave over, floored at 0: shares of
                    // 0.5 and 0.3 give 0.2, while 0.7 and 0.5 give max(0, −0.2) = 0.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, Math.Max((float) 0f, (float) ((1f - confInfo.DamageComposeList[0]) - confInfo.DamageComposeList[1])));
                    break;

                case PropertiesId.PropertiesId_MissileAmmoDamage_Base:
                    // This is an absolute base damage, while the ConfigDataAmmoInfo readers below
                    // carry DamageMulti instead.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageBasic);
                    break;

                case PropertiesId.PropertiesId_MissileMaxFireRange_Base:
                    // Missile range reads the missile row's RangeMax.
                    // GetLocalPropertyFromConfigData4SuperMissileWeapon answers the same id from
                    // the weapon's FireRangeMax as well, and folds the two values together.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.RangeMax);
                    break;

                default:
                    isFound = false;
                    break;
            }
            // The whole list is walked, with no LocalPropertiesCount bound as in the weapon
            // readers. List entries fold on top of the column value: DamageBasic 100 and a list
            // entry of 15 under Add give 115.
            for (int i = 0; i < confInfo.PropertiesList.Count; i++)
            {
                CommonPropertyInfo info = confInfo.PropertiesList[i];
                if (info.Id == ((int) propertiesId))
                {
                    result = CalcPropertiesWithBaseValue(propertiesId, result, info.Value);
                    isFound = true;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Reads a normal attack ammo row, with the same null handling, share layout and list fold
        /// as the missile reader. The two modifier ids read DamageMulti and FireRangeMaxMulti
        /// rather than an absolute damage and range.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4NormalAttackAmmo(ConfigDataAmmoInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4NormalAttackAmmo;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            if (confInfo == null)
            {
                return false;
            }
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_NormalAttackAmmoKineticDamageOccupancy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageComposeList[0]);
                    break;

                case PropertiesId.PropertiesId_NormalAttackAmmoHeatDamageOccupancy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageComposeList[1]);
                    break;

                case PropertiesId.PropertiesId_NormalAttackAmmoElectricDamageOccupancy_Base:
                    // With both stored shares at 0, the electric share is 1.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, Math.Max((float) 0f, (float) ((1f - confInfo.DamageComposeList[0]) - confInfo.DamageComposeList[1])));
                    break;

                case PropertiesId.PropertiesId_NormalAttackAmmoDamageModify_Base:
                    // The value is folded onto 0: a DamageMulti of 0.25 yields 1.25 under
                    // OneAddMulti and 0.25 under Add. Which of these applies depends on the id's
                    // row in the properties table.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageMulti);
                    break;

                case PropertiesId.PropertiesId_NormalAttackAmmoMaxFireRangeModify_Base:
                    // FireRangeMaxMulti is also folded onto 0: 0.1 gives 1.1 under OneAddMulti, or
                    // 0.1 under Add.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireRangeMaxMulti);
                    break;

                default:
                    isFound = false;
                    break;
            }
            // Any id, including one the switch does not cover, can come from the list, and isFound
            // then turns true.
            for (int i = 0; i < confInfo.PropertiesList.Count; i++)
            {
                CommonPropertyInfo info = confInfo.PropertiesList[i];
                if (info.Id == ((int) propertiesId))
                {
                    result = CalcPropertiesWithBaseValue(propertiesId, result, info.Value);
                    isFound = true;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Railgun ammo reader, identical in shape to the normal attack ammo reader but keyed on
        /// the Railgun ammo ids. GetLocalPropertyFromConfigData4SuperRailgunWeapon feeds it the
        /// ammo row of a super weapon.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4RailgunAmmo(ConfigDataAmmoInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4RailgunAmmo;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            if (confInfo == null)
            {
                return false;
            }
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_RailgunAmmoKineticDamageOccupancy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageComposeList[0]);
                    break;

                case PropertiesId.PropertiesId_RailgunAmmoHeatDamageOccupancy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageComposeList[1]);
                    break;

                case PropertiesId.PropertiesId_RailgunAmmoElectricDamageOccupancy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, Math.Max((float) 0f, (float) ((1f - confInfo.DamageComposeList[0]) - confInfo.DamageComposeList[1])));
                    break;

                case PropertiesId.PropertiesId_RailgunAmmoDamageModify_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageMulti);
                    break;

                case PropertiesId.PropertiesId_RailgunAmmoMaxFireRangeModify_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireRangeMaxMulti);
                    break;

                default:
                    isFound = false;
                    break;
            }
            // Example under Max: a FireRangeMaxMulti column of 1.2 and a list entry of 1.5 give
            // 1.5.
            for (int i = 0; i < confInfo.PropertiesList.Count; i++)
            {
                CommonPropertyInfo info = confInfo.PropertiesList[i];
                if (info.Id == ((int) propertiesId))
                {
                    result = CalcPropertiesWithBaseValue(propertiesId, result, info.Value);
                    isFound = true;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Plasma ammo reader with the same layout. The super plasma weapon reader looks its row up
        /// by AmmoId and passes it in.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4PlasmaAmmo(ConfigDataAmmoInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4PlasmaAmmo;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            if (confInfo == null)
            {
                return false;
            }
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_PlasmaAmmoKineticDamageOccupancy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageComposeList[0]);
                    break;

                case PropertiesId.PropertiesId_PlasmaAmmoHeatDamageOccupancy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageComposeList[1]);
                    break;

                case PropertiesId.PropertiesId_PlasmaAmmoElectricDamageOccupancy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, Math.Max((float) 0f, (float) ((1f - confInfo.DamageComposeList[0]) - confInfo.DamageComposeList[1])));
                    break;

                case PropertiesId.PropertiesId_PlasmaAmmoDamageModify_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageMulti);
                    break;

                case PropertiesId.PropertiesId_PlasmaAmmoMaxFireRangeModify_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireRangeMaxMulti);
                    break;

                default:
                    isFound = false;
                    break;
            }
            // Example under Min: a column value of 0.9 and a list entry of 0.8 give 0.8.
            for (int i = 0; i < confInfo.PropertiesList.Count; i++)
            {
                CommonPropertyInfo info = confInfo.PropertiesList[i];
                if (info.Id == ((int) propertiesId))
                {
                    result = CalcPropertiesWithBaseValue(propertiesId, result, info.Value);
                    isFound = true;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Cannon ammo reader with the same layout and null handling.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4CannonAmmo(ConfigDataAmmoInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4CannonAmmo;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            if (confInfo == null)
            {
                return false;
            }
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_CannonAmmoKineticDamageOccupancy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageComposeList[0]);
                    break;

                case PropertiesId.PropertiesId_CannonAmmoHeatDamageOccupancy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageComposeList[1]);
                    break;

                case PropertiesId.PropertiesId_CannonAmmoElectricDamageOccupancy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, Math.Max((float) 0f, (float) ((1f - confInfo.DamageComposeList[0]) - confInfo.DamageComposeList[1])));
                    break;

                case PropertiesId.PropertiesId_CannonAmmoDamageModify_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageMulti);
                    break;

                case PropertiesId.PropertiesId_CannonAmmoMaxFireRangeModify_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireRangeMaxMulti);
                    break;

                default:
                    isFound = false;
                    break;
            }
            // Example under OneSubMulti: a column value of 0.1 folds to 0.9, and a list entry of
            // 0.5 gives 0.9 × 0.5 = 0.45.
            for (int i = 0; i < confInfo.PropertiesList.Count; i++)
            {
                CommonPropertyInfo info = confInfo.PropertiesList[i];
                if (info.Id == ((int) propertiesId))
                {
                    result = CalcPropertiesWithBaseValue(propertiesId, result, info.Value);
                    isFound = true;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Laser ammo reader with the same layout and null handling.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4LaserAmmo(ConfigDataAmmoInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4LaserAmmo;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            if (confInfo == null)
            {
                return false;
            }
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_LaserAmmoKineticDamageOccupancy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageComposeList[0]);
                    break;

                case PropertiesId.PropertiesId_LaserAmmoHeatDamageOccupancy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageComposeList[1]);
                    break;

                case PropertiesId.PropertiesId_LaserAmmoElectricDamageOccupancy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, Math.Max((float) 0f, (float) ((1f - confInfo.DamageComposeList[0]) - confInfo.DamageComposeList[1])));
                    break;

                case PropertiesId.PropertiesId_LaserAmmoDamageModify_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageMulti);
                    break;

                case PropertiesId.PropertiesId_LaserAmmoMaxFireRangeModify_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireRangeMaxMulti);
                    break;

                default:
                    isFound = false;
                    break;
            }
            // A list entry for an id the switch does not cover still returns true, carrying the
            // list value alone.
            for (int i = 0; i < confInfo.PropertiesList.Count; i++)
            {
                CommonPropertyInfo info = confInfo.PropertiesList[i];
                if (info.Id == ((int) propertiesId))
                {
                    result = CalcPropertiesWithBaseValue(propertiesId, result, info.Value);
                    isFound = true;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Reads a drone row. Damage shares and base damage are read as in the missile reader, plus
        /// the life duration from FightTime and the control range from AttackRange. The row's
        /// PropertiesList is folded in afterwards, with no local count bound.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4DroneAmmo(ConfigDataDroneInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4DroneAmmo;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            if (confInfo == null)
            {
                return false;
            }
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_DroneAmmoKineticDamageOccupancy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageComposeList[0]);
                    break;

                case PropertiesId.PropertiesId_DroneAmmoHeatDamageOccupancy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageComposeList[1]);
                    break;

                case PropertiesId.PropertiesId_DroneAmmoElectricDamageOccupancy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, Math.Max((float) 0f, (float) ((1f - confInfo.DamageComposeList[0]) - confInfo.DamageComposeList[1])));
                    break;

                case PropertiesId.PropertiesId_DroneAmmoDamage_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageBasic);
                    break;

                case PropertiesId.PropertiesId_DroneLifeDuration_Base:
                    // FightTime is the drone row's life duration column. DroneLifeDurationModify
                    // on a weapon row is a separate id with its own column.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FightTime);
                    break;

                case PropertiesId.PropertiesId_DroneAmmoControlRange_Base:
                    // Control range comes from the AttackRange column.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.AttackRange);
                    break;

                default:
                    isFound = false;
                    break;
            }
            // Example under Add: a FightTime of 20 and a list entry of 5 give 25.
            for (int i = 0; i < confInfo.PropertiesList.Count; i++)
            {
                CommonPropertyInfo info = confInfo.PropertiesList[i];
                if (info.Id == ((int) propertiesId))
                {
                    result = CalcPropertiesWithBaseValue(propertiesId, result, info.Value);
                    isFound = true;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Reads one property of a normal attack weapon row from its columns: wave and group
        /// cooldowns, damage, hit, critical chance and ratio, fire control accuracy, max range and
        /// transverse velocity. It then folds in matching entries among the first
        /// LocalPropertiesCount entries of PropertiesList. Cost, reload and launch energy ids have
        /// no case here and can be supplied only by those entries. confInfo must be non-null.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4NormalAttackWeapon(ConfigDataWeaponInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4NormalAttackWeapon;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_NormalAttackCD4NextWave_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWave);
                    break;

                case PropertiesId.PropertiesId_NormalAttackWeaponDamage_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyDamageBasic);
                    break;

                case PropertiesId.PropertiesId_NormalAttackHit_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyHitBasic);
                    break;

                case PropertiesId.PropertiesId_NormalAttackCritical_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalBasic);
                    break;

                case PropertiesId.PropertiesId_NormalAttackCriticalDamageRatio_Base:
                    // The critical damage ratio reads the multiplier column
                    // PropertyCriticalDamageMulti.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalDamageMulti);
                    break;

                case PropertiesId.PropertiesId_NormalAttackFireCtrlAccuracy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireCtrlAccuracy);
                    break;

                case PropertiesId.PropertiesId_NormalAttackMaxFireRange_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireRangeMax);
                    break;

                case PropertiesId.PropertiesId_NormalAttackCD4NextGroup_Base:
                    // CD4NextGroup reads the CD4NextWaveGroup column, which is separate from the
                    // CD4NextWave column above.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWaveGroup);
                    break;

                case PropertiesId.PropertiesId_NormalAttackTransverseVelocity_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.TransverseVelocity);
                    break;

                default:
                    isFound = false;
                    break;
            }
            // The local range is bounded by both LocalPropertiesCount and Count. Entries beyond
            // the count are not read here.
            for (int i = 0; (i < confInfo.LocalPropertiesCount) && (i < confInfo.PropertiesList.Count); i++)
            {
                CommonPropertyInfo info = confInfo.PropertiesList[i];
                if (info.Id == ((int) propertiesId))
                {
                    result = CalcPropertiesWithBaseValue(propertiesId, result, info.Value);
                    isFound = true;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Railgun weapon reader: the normal attack columns plus CPU cost, power cost, clip reload
        /// time and launch energy cost, then the same bounded local list fold.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4RailgunWeapon(ConfigDataWeaponInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4RailgunWeapon;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_RailgunCPUCost_Base:
                    // CPU and power costs have cases for railgun weapons but not for normal
                    // attack, whose switch lacks them.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CPUCost);
                    break;

                case PropertiesId.PropertiesId_RailgunPowerCost_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PowerCost);
                    break;

                case PropertiesId.PropertiesId_RailgunAmmoReloadTime_Base:
                    // Reload time comes from AmmoClipReloadTime.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.AmmoClipReloadTime);
                    break;

                case PropertiesId.PropertiesId_RailgunCD4NextWave_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWave);
                    break;

                case PropertiesId.PropertiesId_RailgunLaunchCostEnergy_Base:
                    // LaunchCostEnergy is converted to float before folding. Example under Add: 15
                    // folds to 15, and a local entry of −3 for the same id brings it to 12.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, (float) confInfo.LaunchCostEnergy);
                    break;

                case PropertiesId.PropertiesId_RailgunWeaponDamage_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyDamageBasic);
                    break;

                case PropertiesId.PropertiesId_RailgunHit_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyHitBasic);
                    break;

                case PropertiesId.PropertiesId_RailgunCritical_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalBasic);
                    break;

                case PropertiesId.PropertiesId_RailgunCriticalDamageRatio_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalDamageMulti);
                    break;

                case PropertiesId.PropertiesId_RailgunFireCtrlAccuracy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireCtrlAccuracy);
                    break;

                case PropertiesId.PropertiesId_RailgunMaxFireRange_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireRangeMax);
                    break;

                case PropertiesId.PropertiesId_RailgunCD4NextGroup_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWaveGroup);
                    break;

                case PropertiesId.PropertiesId_RailgunTransverseVelocity_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.TransverseVelocity);
                    break;

                default:
                    isFound = false;
                    break;
            }
            for (int i = 0; (i < confInfo.LocalPropertiesCount) && (i < confInfo.PropertiesList.Count); i++)
            {
                CommonPropertyInfo info = confInfo.PropertiesList[i];
                if (info.Id == ((int) propertiesId))
                {
                    result = CalcPropertiesWithBaseValue(propertiesId, result, info.Value);
                    isFound = true;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Plasma weapon reader with the same column set as the railgun reader, keyed on Plasma
        /// ids.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4PlasmaWeapon(ConfigDataWeaponInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4PlasmaWeapon;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_PlasmaCPUCost_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CPUCost);
                    break;

                case PropertiesId.PropertiesId_PlasmaPowerCost_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PowerCost);
                    break;

                case PropertiesId.PropertiesId_PlasmaAmmoReloadTime_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.AmmoClipReloadTime);
                    break;

                case PropertiesId.PropertiesId_PlasmaCD4NextWave_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWave);
                    break;

                case PropertiesId.PropertiesId_PlasmaLaunchCostEnergy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, (float) confInfo.LaunchCostEnergy);
                    break;

                case PropertiesId.PropertiesId_PlasmaWeaponDamage_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyDamageBasic);
                    break;

                case PropertiesId.PropertiesId_PlasmaHit_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyHitBasic);
                    break;

                case PropertiesId.PropertiesId_PlasmaCritical_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalBasic);
                    break;

                case PropertiesId.PropertiesId_PlasmaCriticalDamageRatio_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalDamageMulti);
                    break;

                case PropertiesId.PropertiesId_PlasmaFireCtrlAccuracy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireCtrlAccuracy);
                    break;

                case PropertiesId.PropertiesId_PlasmaMaxFireRange_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireRangeMax);
                    break;

                case PropertiesId.PropertiesId_PlasmaCD4NextGroup_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWaveGroup);
                    break;

                case PropertiesId.PropertiesId_PlasmaTransverseVelocity_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.TransverseVelocity);
                    break;

                default:
                    isFound = false;
                    break;
            }
            // Example under OneSubMulti: a column value of 0.2 folds to 0.8, and a local entry of
            // 0.25 gives 0.8 × 0.75 = 0.6.
            for (int i = 0; (i < confInfo.LocalPropertiesCount) && (i < confInfo.PropertiesList.Count); i++)
            {
                CommonPropertyInfo info = confInfo.PropertiesList[i];
                if (info.Id == ((int) propertiesId))
                {
                    result = CalcPropertiesWithBaseValue(propertiesId, result, info.Value);
                    isFound = true;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Cannon weapon reader. Its switch has no transverse velocity case, so an id without a
        /// case is found only through the local entries.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4CannonWeapon(ConfigDataWeaponInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4CannonWeapon;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_CannonCPUCost_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CPUCost);
                    break;

                case PropertiesId.PropertiesId_CannonPowerCost_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PowerCost);
                    break;

                case PropertiesId.PropertiesId_CannonAmmoReloadTime_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.AmmoClipReloadTime);
                    break;

                case PropertiesId.PropertiesId_CannonCD4NextWave_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWave);
                    break;

                case PropertiesId.PropertiesId_CannonLaunchCostEnergy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, (float) confInfo.LaunchCostEnergy);
                    break;

                case PropertiesId.PropertiesId_CannonWeaponDamage_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyDamageBasic);
                    break;

                case PropertiesId.PropertiesId_CannonHit_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyHitBasic);
                    break;

                case PropertiesId.PropertiesId_CannonCritical_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalBasic);
                    break;

                case PropertiesId.PropertiesId_CannonCriticalDamageRatio_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalDamageMulti);
                    break;

                case PropertiesId.PropertiesId_CannonFireCtrlAccuracy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireCtrlAccuracy);
                    break;

                case PropertiesId.PropertiesId_CannonMaxFireRange_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireRangeMax);
                    break;

                case PropertiesId.PropertiesId_CannonCD4NextGroup_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWaveGroup);
                    break;

                default:
                    isFound = false;
                    break;
            }
            for (int i = 0; (i < confInfo.LocalPropertiesCount) && (i < confInfo.PropertiesList.Count); i++)
            {
                CommonPropertyInfo info = confInfo.PropertiesList[i];
                if (info.Id == ((int) propertiesId))
                {
                    result = CalcPropertiesWithBaseValue(propertiesId, result, info.Value);
                    isFound = true;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Laser weapon reader. It has no hit case but otherwise matches the railgun column set.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4LaserWeapon(ConfigDataWeaponInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4LaserWeapon;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_LaserCPUCost_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CPUCost);
                    break;

                case PropertiesId.PropertiesId_LaserPowerCost_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PowerCost);
                    break;

                case PropertiesId.PropertiesId_LaserAmmoReloadTime_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.AmmoClipReloadTime);
                    break;

                case PropertiesId.PropertiesId_LaserCD4NextWave_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWave);
                    break;

                case PropertiesId.PropertiesId_LaserLaunchCostEnergy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, (float) confInfo.LaunchCostEnergy);
                    break;

                case PropertiesId.PropertiesId_LaserWeaponDamage_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyDamageBasic);
                    break;

                case PropertiesId.PropertiesId_LaserCritical_Base:
                    // The laser switch goes from damage straight to critical, so a laser hit id is
                    // found only through the local entries.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalBasic);
                    break;

                case PropertiesId.PropertiesId_LaserCriticalDamageRatio_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalDamageMulti);
                    break;

                case PropertiesId.PropertiesId_LaserFireCtrlAccuracy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireCtrlAccuracy);
                    break;

                case PropertiesId.PropertiesId_LaserMaxFireRange_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireRangeMax);
                    break;

                case PropertiesId.PropertiesId_LaserCD4NextGroup_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWaveGroup);
                    break;

                case PropertiesId.PropertiesId_LaserTransverseVelocity_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.TransverseVelocity);
                    break;

                default:
                    isFound = false;
                    break;
            }
            for (int i = 0; (i < confInfo.LocalPropertiesCount) && (i < confInfo.PropertiesList.Count); i++)
            {
                CommonPropertyInfo info = confInfo.PropertiesList[i];
                if (info.Id == ((int) propertiesId))
                {
                    result = CalcPropertiesWithBaseValue(propertiesId, result, info.Value);
                    isFound = true;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Missile weapon reader. Damage and max fire range have no case here, so for a missile
        /// weapon row those ids are found only through its local entries.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4MissileWeapon(ConfigDataWeaponInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4MissileWeapon;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_MissileCPUCost_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CPUCost);
                    break;

                case PropertiesId.PropertiesId_MissilePowerCost_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PowerCost);
                    break;

                case PropertiesId.PropertiesId_MissileAmmoReloadTime_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.AmmoClipReloadTime);
                    break;

                case PropertiesId.PropertiesId_MissileCD4NextWave_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWave);
                    break;

                case PropertiesId.PropertiesId_MissileLaunchCostEnergy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, (float) confInfo.LaunchCostEnergy);
                    break;

                case PropertiesId.PropertiesId_MissileHit_Base:
                    // Hit is read from PropertyHitBasic, as in the other weapon readers.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyHitBasic);
                    break;

                case PropertiesId.PropertiesId_MissileCritical_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalBasic);
                    break;

                case PropertiesId.PropertiesId_MissileCriticalDamageRatio_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalDamageMulti);
                    break;

                case PropertiesId.PropertiesId_MissileFireCtrlAccuracy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireCtrlAccuracy);
                    break;

                case PropertiesId.PropertiesId_MissileCD4NextGroup_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWaveGroup);
                    break;

                case PropertiesId.PropertiesId_MissileTransverseVelocity_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.TransverseVelocity);
                    break;

                default:
                    isFound = false;
                    break;
            }
            for (int i = 0; (i < confInfo.LocalPropertiesCount) && (i < confInfo.PropertiesList.Count); i++)
            {
                CommonPropertyInfo info = confInfo.PropertiesList[i];
                if (info.Id == ((int) propertiesId))
                {
                    result = CalcPropertiesWithBaseValue(propertiesId, result, info.Value);
                    isFound = true;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Drone weapon reader. It has no reload, damage or max range case, and instead maps
        /// DroneLifeDurationModify to the DroneFightTimeMulti column.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4DroneWeapon(ConfigDataWeaponInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4DroneWeapon;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_DroneCPUCost_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CPUCost);
                    break;

                case PropertiesId.PropertiesId_DronePowerCost_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PowerCost);
                    break;

                case PropertiesId.PropertiesId_DroneCD4NextWave_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWave);
                    break;

                case PropertiesId.PropertiesId_DroneLaunchCostEnergy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, (float) confInfo.LaunchCostEnergy);
                    break;

                case PropertiesId.PropertiesId_DroneHit_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyHitBasic);
                    break;

                case PropertiesId.PropertiesId_DroneCritical_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalBasic);
                    break;

                case PropertiesId.PropertiesId_DroneCriticalDamageRatio_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalDamageMulti);
                    break;

                case PropertiesId.PropertiesId_DroneFireCtrlAccuracy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireCtrlAccuracy);
                    break;

                case PropertiesId.PropertiesId_DroneCD4NextGroup_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWaveGroup);
                    break;

                case PropertiesId.PropertiesId_DroneLifeDurationModify_Base:
                    // This is folded onto 0 like any column: 0.5 under OneAddMulti yields 1.5.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DroneFightTimeMulti);
                    break;

                case PropertiesId.PropertiesId_DroneTransverseVelocity_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.TransverseVelocity);
                    break;

                default:
                    isFound = false;
                    break;
            }
            for (int i = 0; (i < confInfo.LocalPropertiesCount) && (i < confInfo.PropertiesList.Count); i++)
            {
                CommonPropertyInfo info = confInfo.PropertiesList[i];
                if (info.Id == ((int) propertiesId))
                {
                    result = CalcPropertiesWithBaseValue(propertiesId, result, info.Value);
                    isFound = true;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Combines the column value and the local list value of a super equipment row. Each source
        /// value is folded into result with CalcPropertiesWithBaseValue, so both are treated as
        /// contributions to the same accumulator. Example under Add: column 50 and list 10 give 60
        /// and true; if neither source matches, 0 and false.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4SuperEquip(LBSuperEquipGroupBase superEquipGroup, ConfigDataShipSuperEquipInfo confInfo, PropertiesId propertiesId, ConfigDataShipSuperEquipRunningInfo runingInfo, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4SuperEquip;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2728(superEquipGroup, confInfo, propertiesId, runingInfo, out result);
            }
            result = 0f;
            bool isFound = false;
            // Shared out variable for both source calls. The second call overwrites it after the
            // first value has been folded in.
            float internalValue = 0f;
            if (GetLocalPropertyFromConfigColumn4SuperEquip(superEquipGroup, confInfo, propertiesId, runingInfo, out internalValue))
            {
                // The first source folds onto the starting 0.
                result = CalcPropertiesWithBaseValue(propertiesId, result, internalValue);
                isFound = true;
            }
            // The list is read even when the column matched, so an id with both a column value and
            // a list entry gets both.
            if (GetLocalPropertyFromPropertiesList4SuperEquip(confInfo, propertiesId, out internalValue))
            {
                result = CalcPropertiesWithBaseValue(propertiesId, result, internalValue);
                isFound = true;
            }
            return isFound;
        }

        /// <summary>
        /// Reads super equipment columns, the running info and the group object. isFound starts true
        /// and only the default case clears it. Every listed id therefore reports true, even when
        /// its value is 0.
        /// </summary>
        public static bool GetLocalPropertyFromConfigColumn4SuperEquip(LBSuperEquipGroupBase superEquipGroup, ConfigDataShipSuperEquipInfo confInfo, PropertiesId propertiesId, ConfigDataShipSuperEquipRunningInfo runingInfo, out float columnResult)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigColumn4SuperEquip;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2728(superEquipGroup, confInfo, propertiesId, runingInfo, out columnResult);
            }
            columnResult = 0f;
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_BlinkExecutorJumpDistance_Base:
                    // The jump distance comes from the first entry of the running info's Params,
                    // not from confInfo. runingInfo is read only in this case.
                    columnResult = CalcPropertiesWithBaseValue(propertiesId, columnResult, runingInfo.Params[0].Value);
                    break;

                case PropertiesId.PropertiesId_EquipKineticDamageOccupancy_Base:
                    // Uses the same share layout as the ammo readers: index 0 is kinetic and index
                    // 1 is heat.
                    columnResult = CalcPropertiesWithBaseValue(propertiesId, columnResult, confInfo.DamageComposeList[0]);
                    break;

                case PropertiesId.PropertiesId_EquipHeatDamageOccupancy_Base:
                    columnResult = CalcPropertiesWithBaseValue(propertiesId, columnResult, confInfo.DamageComposeList[1]);
                    break;

                case PropertiesId.PropertiesId_EquipElectricDamageOccupancy_Base:
                    // Electric is the leftover share, floored at 0: kinetic 0.6 and heat 0.4 give
                    // 0.
                    columnResult = CalcPropertiesWithBaseValue(propertiesId, columnResult, Math.Max((float) 0f, (float) ((1f - confInfo.DamageComposeList[0]) - confInfo.DamageComposeList[1])));
                    break;

                case PropertiesId.PropertiesId_EquipFireCtrlAccuracy_Base:
                    columnResult = CalcPropertiesWithBaseValue(propertiesId, columnResult, confInfo.FireCtrlAccuracy);
                    break;

                // Twelve fire-range ids share one column. RangMax of the super equipment row is
                // returned for whichever of them is asked, and the row's equipment type is not
                // checked.
                case PropertiesId.PropertiesId_ShieldDisturberFireRange_Base:
                case PropertiesId.PropertiesId_RangeDisturberFireRange_Base:
                case PropertiesId.PropertiesId_SpeedReducerFireRange_Base:
                case PropertiesId.PropertiesId_EnergyDecFireRange_Base:
                case PropertiesId.PropertiesId_RemoteShieldRepairerFireRange_Base:
                case PropertiesId.PropertiesId_TeamAtkAsstFireRange_Base:
                case PropertiesId.PropertiesId_TeamDefAsstFireRange_Base:
                case PropertiesId.PropertiesId_TeamElecAsstFireRange_Base:
                case PropertiesId.PropertiesId_TeamMovAsstFireRange_Base:
                case PropertiesId.PropertiesId_WeaponDisturberFireRange_Base:
                case PropertiesId.PropertiesId_RemoteEnergyRepairerFireRange_Base:
                case PropertiesId.PropertiesId_BlinkBlockerFireRange_Base:
                    columnResult = CalcPropertiesWithBaseValue(propertiesId, columnResult, confInfo.RangMax);
                    break;

                // Both delay ids read ChargeTime, whichever equipment the row describes.
                case PropertiesId.PropertiesId_BlinkExecutorDelay_Base:
                case PropertiesId.PropertiesId_InvisibilityDelay_Base:
                    columnResult = CalcPropertiesWithBaseValue(propertiesId, columnResult, confInfo.ChargeTime);
                    break;

                // Base damage reads DamageBasic of the super equipment row.
                case PropertiesId.PropertiesId_EquipDamage_Base:
                    columnResult = CalcPropertiesWithBaseValue(propertiesId, columnResult, confInfo.DamageBasic);
                    break;

                case PropertiesId.PropertiesId_EnergyOnceRepairAmountByUseSuperEquip_Base:
                    // Only a group whose function type is AddEnergyAndAttachBuf supplies a value,
                    // through a direct cast; superEquipGroup is read only in this case. For any
                    // other function type, columnResult stays 0.
                    if (superEquipGroup.GetFunctionType() == SuperEquipFunctionType.SuperEquipFunctionType_AddEnergyAndAttachBuf)
                    {
                        columnResult = CalcPropertiesWithBaseValue(propertiesId, columnResult, ((LBSuperEquipGroupAddEnergyAndAttachBufBase) superEquipGroup).GetEnergyOnceRecoveryBaseValue());
                    }
                    break;

                default:
                    isFound = false;
                    break;
            }
            return isFound;
        }

        /// <summary>
        /// Folds every matching entry of LocalPropertiesList, a list separate from PropertiesList,
        /// with no count bound. Example under Max: entries of 3 and 8 give 8.
        /// </summary>
        public static bool GetLocalPropertyFromPropertiesList4SuperEquip(ConfigDataShipSuperEquipInfo confInfo, PropertiesId propertiesId, out float listResult)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromPropertiesList4SuperEquip;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out listResult);
            }
            listResult = 0f;
            bool isFound = false;
            for (int i = 0; i < confInfo.LocalPropertiesList.Count; i++)
            {
                CommonPropertyInfo info = confInfo.LocalPropertiesList[i];
                if (info.Id == ((int) propertiesId))
                {
                    listResult = CalcPropertiesWithBaseValue(propertiesId, listResult, info.Value);
                    isFound = true;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Reads a super railgun weapon row and then the railgun ammo row named by its AmmoId. The
        /// weapon's own columns come first, and the ammo reader's result, which already includes
        /// the ammo columns and list, is folded on top with CalcPropertiesWithBaseValue. Ammo ids
        /// such as RailgunAmmoDamageModify are answered by the ammo row and weapon ids by the
        /// weapon row; an id both supply is combined. Example under Add: a HitBasic of 30 and an
        /// ammo list entry of 5 for the hit id give 35.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4SuperRailgunWeapon(ConfigDataSuperWeaponInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4SuperRailgunWeapon;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            // isFound can still turn true later from the ammo step, even when the weapon switch
            // has no case for the id.
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_RailgunCD4NextWave_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWave);
                    break;

                case PropertiesId.PropertiesId_RailgunWeaponDamage_Base:
                    // Damage here reads DamageBasic, not the PropertyDamageBasic column that
                    // ordinary weapon rows use.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageBasic);
                    break;

                case PropertiesId.PropertiesId_RailgunHit_Base:
                    // Hit reads HitBasic on super weapon rows.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.HitBasic);
                    break;

                case PropertiesId.PropertiesId_RailgunFireCtrlAccuracy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireCtrlAccuracy);
                    break;

                case PropertiesId.PropertiesId_RailgunMaxFireRange_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireRangeMax);
                    break;

                case PropertiesId.PropertiesId_RailgunCritical_Base:
                    // Critical chance and critical ratio keep the Property-prefixed column names
                    // on super weapon rows.
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalBasic);
                    break;

                case PropertiesId.PropertiesId_RailgunCriticalDamageRatio_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalDamageMulti);
                    break;

                case PropertiesId.PropertiesId_RailgunTransverseVelocity_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.TransverseVelocity);
                    break;

                default:
                    isFound = false;
                    break;
            }
            // The lookup result goes straight into the ammo reader, which returns false for a null
            // row, so a missing ammo row leaves the weapon value as it is.
            ConfigDataAmmoInfo configDataAmmoInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(confInfo.AmmoId);
            float ammoValue = 0f;
            // ammoValue is folded onto the weapon result with CalcPropertiesWithBaseValue rather
            // than merged as a nullable source.
            if (GetLocalPropertyFromConfigData4RailgunAmmo(configDataAmmoInfo, propertiesId, out ammoValue))
            {
                result = CalcPropertiesWithBaseValue(propertiesId, result, ammoValue);
                isFound = true;
            }
            return isFound;
        }

        /// <summary>
        /// Super plasma weapon reader: weapon columns first, then the plasma ammo row named by
        /// AmmoId, combined as in the super railgun reader.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4SuperPlasmaWeapon(ConfigDataSuperWeaponInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4SuperPlasmaWeapon;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_PlasmaCD4NextWave_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWave);
                    break;

                case PropertiesId.PropertiesId_PlasmaWeaponDamage_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageBasic);
                    break;

                case PropertiesId.PropertiesId_PlasmaHit_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.HitBasic);
                    break;

                case PropertiesId.PropertiesId_PlasmaFireCtrlAccuracy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireCtrlAccuracy);
                    break;

                case PropertiesId.PropertiesId_PlasmaMaxFireRange_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireRangeMax);
                    break;

                case PropertiesId.PropertiesId_PlasmaCritical_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalBasic);
                    break;

                case PropertiesId.PropertiesId_PlasmaCriticalDamageRatio_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalDamageMulti);
                    break;

                case PropertiesId.PropertiesId_PlasmaTransverseVelocity_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.TransverseVelocity);
                    break;

                default:
                    isFound = false;
                    break;
            }
            // Plasma ammo ids, such as the damage share ids, get a value only through this second
            // step.
            ConfigDataAmmoInfo configDataAmmoInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(confInfo.AmmoId);
            float ammoValue = 0f;
            if (GetLocalPropertyFromConfigData4PlasmaAmmo(configDataAmmoInfo, propertiesId, out ammoValue))
            {
                result = CalcPropertiesWithBaseValue(propertiesId, result, ammoValue);
                isFound = true;
            }
            return isFound;
        }

        /// <summary>
        /// Super cannon weapon reader. It has no transverse velocity case, then reads the cannon
        /// ammo row named by AmmoId.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4SuperCannonWeapon(ConfigDataSuperWeaponInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4SuperCannonWeapon;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_CannonCD4NextWave_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWave);
                    break;

                case PropertiesId.PropertiesId_CannonWeaponDamage_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageBasic);
                    break;

                case PropertiesId.PropertiesId_CannonHit_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.HitBasic);
                    break;

                case PropertiesId.PropertiesId_CannonFireCtrlAccuracy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireCtrlAccuracy);
                    break;

                case PropertiesId.PropertiesId_CannonMaxFireRange_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireRangeMax);
                    break;

                case PropertiesId.PropertiesId_CannonCritical_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalBasic);
                    break;

                case PropertiesId.PropertiesId_CannonCriticalDamageRatio_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalDamageMulti);
                    break;

                default:
                    isFound = false;
                    break;
            }
            ConfigDataAmmoInfo configDataAmmoInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(confInfo.AmmoId);
            float ammoValue = 0f;
            // Example under Min: a weapon value of 4 and an ammo value of 6 give 4.
            if (GetLocalPropertyFromConfigData4CannonAmmo(configDataAmmoInfo, propertiesId, out ammoValue))
            {
                result = CalcPropertiesWithBaseValue(propertiesId, result, ammoValue);
                isFound = true;
            }
            return isFound;
        }

        /// <summary>
        /// Super missile weapon reader. It has no damage case, and AmmoId is looked up among
        /// missile rows rather than ammo rows, so missile damage is answered by the missile row
        /// under its own ammo damage id.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4SuperMissileWeapon(ConfigDataSuperWeaponInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4SuperMissileWeapon;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_MissileCD4NextWave_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWave);
                    break;

                case PropertiesId.PropertiesId_MissileHit_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.HitBasic);
                    break;

                case PropertiesId.PropertiesId_MissileFireCtrlAccuracy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireCtrlAccuracy);
                    break;

                case PropertiesId.PropertiesId_MissileMaxFireRange_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireRangeMax);
                    break;

                case PropertiesId.PropertiesId_MissileCritical_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalBasic);
                    break;

                case PropertiesId.PropertiesId_MissileCriticalDamageRatio_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalDamageMulti);
                    break;

                case PropertiesId.PropertiesId_MissileTransverseVelocity_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.TransverseVelocity);
                    break;

                default:
                    isFound = false;
                    break;
            }
            // Here AmmoId names a missile row. The same field names an ammo row in the other super
            // weapon readers and a drone row in the drone reader.
            ConfigDataMissileInfo configDataMissileInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataMissileInfo(confInfo.AmmoId);
            float ammoValue = 0f;
            // Both readers answer MissileMaxFireRange: the weapon's FireRangeMax and the missile
            // row's RangeMax are folded together, so 800 and 200 give 1000 under Add.
            if (GetLocalPropertyFromConfigData4MissileAmmo(configDataMissileInfo, propertiesId, out ammoValue))
            {
                result = CalcPropertiesWithBaseValue(propertiesId, result, ammoValue);
                isFound = true;
            }
            return isFound;
        }

        /// <summary>
        /// Super laser weapon reader. It has no hit case, then reads the laser ammo row named by
        /// AmmoId.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4SuperLaserWeapon(ConfigDataSuperWeaponInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4SuperLaserWeapon;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_LaserCD4NextWave_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWave);
                    break;

                case PropertiesId.PropertiesId_LaserWeaponDamage_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.DamageBasic);
                    break;

                case PropertiesId.PropertiesId_LaserFireCtrlAccuracy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireCtrlAccuracy);
                    break;

                case PropertiesId.PropertiesId_LaserMaxFireRange_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireRangeMax);
                    break;

                case PropertiesId.PropertiesId_LaserCritical_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalBasic);
                    break;

                case PropertiesId.PropertiesId_LaserCriticalDamageRatio_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalDamageMulti);
                    break;

                case PropertiesId.PropertiesId_LaserTransverseVelocity_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.TransverseVelocity);
                    break;

                default:
                    isFound = false;
                    break;
            }
            ConfigDataAmmoInfo configDataAmmoInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(confInfo.AmmoId);
            float ammoValue = 0f;
            if (GetLocalPropertyFromConfigData4LaserAmmo(configDataAmmoInfo, propertiesId, out ammoValue))
            {
                result = CalcPropertiesWithBaseValue(propertiesId, result, ammoValue);
                isFound = true;
            }
            return isFound;
        }

        /// <summary>
        /// Super drone weapon reader. It has no damage or range case, then reads the drone row
        /// named by AmmoId, which supplies damage shares, base damage, life duration and control
        /// range.
        /// </summary>
        public static bool GetLocalPropertyFromConfigData4SuperDroneWeapon(ConfigDataSuperWeaponInfo confInfo, PropertiesId propertiesId, out float result)
        {
            DelegateBridge bridge = __Hotfix_GetLocalPropertyFromConfigData4SuperDroneWeapon;
            if (bridge != null)
            {
                return bridge.__Gen_Delegate_Imp2216(confInfo, propertiesId, out result);
            }
            result = 0f;
            bool isFound = true;
            switch (propertiesId)
            {
                case PropertiesId.PropertiesId_DroneCD4NextWave_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.CD4NextWave);
                    break;

                case PropertiesId.PropertiesId_DroneHit_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.HitBasic);
                    break;

                case PropertiesId.PropertiesId_DroneFireCtrlAccuracy_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.FireCtrlAccuracy);
                    break;

                case PropertiesId.PropertiesId_DroneCritical_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalBasic);
                    break;

                case PropertiesId.PropertiesId_DroneCriticalDamageRatio_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.PropertyCriticalDamageMulti);
                    break;

                case PropertiesId.PropertiesId_DroneTransverseVelocity_Base:
                    result = CalcPropertiesWithBaseValue(propertiesId, result, confInfo.TransverseVelocity);
                    break;

                default:
                    isFound = false;
                    break;
            }
            // AmmoId is looked up among drone rows, and a missing row makes the drone reader
            // return false.
            ConfigDataDroneInfo configDataDroneInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDroneInfo(confInfo.AmmoId);
            float ammoValue = 0f;
            // Example under Add: a drone FightTime of 20, with no weapon case for the life
            // duration id, gives 20 and true.
            if (GetLocalPropertyFromConfigData4DroneAmmo(configDataDroneInfo, propertiesId, out ammoValue))
            {
                result = CalcPropertiesWithBaseValue(propertiesId, result, ammoValue);
                isFound = true;
            }
            return isFound;
        }
    }
}

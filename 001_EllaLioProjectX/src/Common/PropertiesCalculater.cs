/*
 * Computes the final value of a game property from its PropertiesId by switching over a fixed set
 * of ids and combining looked-up inputs through Formula methods. PropertiesCalculater plugs into
 * the generic PropertiesCalculater<ConfigDataPropertiesInfo> base by overriding
 * CalcPropertiesByIdCustom. That override forwards to the static CalcPropertiesByIdCustomImpl, so
 * any PropertiesCalculaterBase subclass can reuse the same switch. Each case fetches its inputs
 * from the calculater through CalcPropertiesById, mostly by raw numeric id with a null context,
 * fixes the remaining inputs at 0f or 1f, and passes them to the Formula method for that property
 * family. Several cases read final ids that are themselves cases here, so editing one case can
 * change others. IsBaseOrMultiPropertiesId is a separate static check on an id's config group.
 */
namespace EllaLio.ProjectX.Common {
    using System;
    using EllaLio.ConfigData;
    using EllaLio.PropertiesCalculater;

    /// <summary>
    /// The attribute allows .NET runtime serialization of instances. This class declares no fields
    /// of its own, so only state inherited from the base type takes part.
    /// </summary>
    [Serializable]
    public class PropertiesCalculater : PropertiesCalculater<ConfigDataPropertiesInfo> {
        /// <summary>
        /// Answers from config data alone and uses no instance state. It returns true only when a
        /// config record exists for the id and that record's Group is 3 or lower. For example, a
        /// record with Group 2 gives true, a record with Group 4 gives false, and a null lookup
        /// result gives false.
        /// </summary>
        public static bool IsBaseOrMultiPropertiesId(PropertiesId id)
        {
            // The enum is cast to int because the base class's static lookup is keyed by the
            // integer id.
            ConfigDataPropertiesInfo propertiesInfoById = PropertiesCalculater<ConfigDataPropertiesInfo>.GetPropertiesInfoById((int) id);
            // The null test comes first so that the && short-circuits before Group is read. An id
            // with no config record therefore returns false instead of being dereferenced.
            if ((propertiesInfoById != null) && (propertiesInfoById.Group <= 3))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes this instance as the calculater, with the generic argument fixed to this class.
        /// The switch in CalcPropertiesByIdCustomImpl therefore reads every input back through this
        /// same object's CalcPropertiesById. The ctx argument is passed through unchanged.
        /// </summary>
        protected override float CalcPropertiesByIdCustom(int propertiesId, object ctx) => 
            CalcPropertiesByIdCustomImpl<PropertiesCalculater>(this, propertiesId, ctx);

        /// <summary>
        /// Static and generic so that any PropertiesCalculaterBase subclass can share one switch
        /// without subclassing this type. The method keeps no state: every input comes from
        /// calculater.CalcPropertiesById or from ConfigDataHelper constants, and the result is
        /// returned as a float. ctx reaches the calculater only in the damage NoCache and
        /// FrameCache cases. Every other lookup passes null. Ids with no case here log an error and
        /// yield 0f.
        /// </summary>
        public static float CalcPropertiesByIdCustomImpl<T>(T calculater, int propertiesId, object ctx) where T: PropertiesCalculaterBase
        {
            // Casting the int to the enum does not validate it. An integer with no matching named
            // member simply matches no case and falls through to the error log and the 0f result
            // after the switch.
            switch (((PropertiesId) propertiesId))
            {
                // Shield and armor both go through CalcShipShieldOrArmorFinal with nine inputs. In
                // this shield case, six inputs are looked up (base, NPC gain, additive ES,
                // multiplicative ES and ED, NS) plus the character defence gain, while addED is
                // fixed at 0f and ndFactor at 1f.
                case PropertiesId.PropertiesId_ShipShield_Final:
                {
                    // Raw hex ids are passed as they stand; each names a stored property that the
                    // calculater resolves. Changing a literal here moves which stored value feeds
                    // the shield formula.
                    float baseValue = calculater.CalcPropertiesById(0xee, null);
                    float npcGainBase = calculater.CalcPropertiesById(0x74a, null);
                    float addESFactor = calculater.CalcPropertiesById(240, null);
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0xef, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x6aa, null);
                    float nsFactor = calculater.CalcPropertiesById(0xf1, null);
                    float ndFactor = 1f;
                    // CharactorDefenceGain_Final is a case further down this switch. It combines
                    // CharactorDefence_Base with configurable constant 0x79, so the shield result
                    // moves whenever either of those changes.
                    float charDefGainFinal = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CharactorDefenceGain_Final, null);
                    return Formula.CalcShipShieldOrArmorFinal(baseValue, npcGainBase, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, charDefGainFinal);
                }
                // Uses the same Formula method as the shield case, but armor supplies fewer
                // inputs. multiEDFactor and charDefGainFinal are fixed at 0f, and addEDFactor at
                // 0f. The character defence gain therefore never reaches the armor result, and
                // only base, NPC gain, additive ES, multiplicative ES and NS are read.
                case PropertiesId.PropertiesId_ShipArmor_Final:
                {
                    float baseValue = calculater.CalcPropertiesById(0xea, null);
                    float npcGainBase = calculater.CalcPropertiesById(0x74b, null);
                    float addESFactor = calculater.CalcPropertiesById(0xec, null);
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0xeb, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0xed, null);
                    float ndFactor = 1f;
                    float charDefGainFinal = 0f;
                    return Formula.CalcShipShieldOrArmorFinal(baseValue, npcGainBase, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, charDefGainFinal);
                }
                // Goes through the shared CalcCommonFormulaForMultiAndAdd with true as the last
                // flag. Base, additive ES, multiplicative ES and NS come from ids 0xf2, 0xf4, 0xf3
                // and 0xf5. addEDFactor is 0f and ndFactor is 1f.
                case PropertiesId.PropertiesId_ShipEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById(0xf2, null);
                    float addESFactor = calculater.CalcPropertiesById(0xf4, null);
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0xf3, null);
                    // The multiplicative ED slot is fed by the character electron gain final
                    // value, a case further down. That ties ship energy to CharactorElectron_Base
                    // and configurable constant 0x7a instead of to a stored modifier.
                    float multiEDFactor = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CharactorElectronGain_Final, null);
                    float nsFactor = calculater.CalcPropertiesById(0xf5, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Only the base (0xf6) and the multiplicative ES factor (0xf7) are read. Every
                // other slot is fixed, and true is passed as the last flag of the shared formula.
                case PropertiesId.PropertiesId_ShipCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById(0xf6, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0xf7, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Same shape as the CPU case: base from id 250 and multiplicative ES from 0xfb are
                // the only looked-up inputs, with true as the last flag.
                case PropertiesId.PropertiesId_ShipPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById(250, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0xfb, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Base id 0xfe and multiplicative ES id 0x4e7 are the two inputs read. The rest of
                // the shared formula's arguments are constants, with true as the last flag.
                case PropertiesId.PropertiesId_ShipItemStoreSize_Final:
                {
                    float baseValue = calculater.CalcPropertiesById(0xfe, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x4e7, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // The per-wave cooldown cases for each weapon share one pattern. Only the weapon's
                // named CD4NextWave_Base value is read. Both additive and both multiplicative
                // slots are 0f, NS and ND are 1f, and the last flag is true. The base value is the
                // only input that varies.
                case PropertiesId.PropertiesId_MissileCD4NextWave_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_MissileCD4NextWave_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Plasma per-wave cooldown. It reads PlasmaCD4NextWave_Base and passes fixed
                // values for every other argument of the shared formula, so no modifier id can
                // change it here.
                case PropertiesId.PropertiesId_PlasmaCD4NextWave_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_PlasmaCD4NextWave_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Normal attack per-wave cooldown. Like the other wave cases, only its named base
                // is read, and true is passed as the last flag.
                case PropertiesId.PropertiesId_NormalAttackCD4NextWave_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_NormalAttackCD4NextWave_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Railgun per-wave cooldown, built from RailgunCD4NextWave_Base alone with
                // constant factors. To add a modifier, a maintainer would replace one of the fixed
                // locals with a lookup.
                case PropertiesId.PropertiesId_RailgunCD4NextWave_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RailgunCD4NextWave_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Cannon per-wave cooldown, same constant-factor pattern as the other weapons.
                // CannonCD4NextWave_Base is the only value read.
                case PropertiesId.PropertiesId_CannonCD4NextWave_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CannonCD4NextWave_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Laser per-wave cooldown. It reads only LaserCD4NextWave_Base; all six factor
                // slots are the same constants used by the other wave cases.
                case PropertiesId.PropertiesId_LaserCD4NextWave_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_LaserCD4NextWave_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Drone per-wave cooldown, the last of the wave family. It has the same fixed
                // factors and true flag as the others.
                case PropertiesId.PropertiesId_DroneCD4NextWave_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_DroneCD4NextWave_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // The S, M and L missile group cooldowns share the base MissileCD4NextGroup_Base
                // and the four modifier ids 0x108 to 0x10b. They differ only in the weapon-type NS
                // id. They use CalcWeaponCD4NextGroup, which takes one extra argument over the
                // shared formula, and fix both multiplicative factors at 0f.
                case PropertiesId.PropertiesId_MissileSCD4NextGroup_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_MissileCD4NextGroup_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x108, null);
                    float addEDFactor = calculater.CalcPropertiesById(0x109, null);
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x10a, null);
                    float ndFactor = calculater.CalcPropertiesById(0x10b, null);
                    // This per-size factor is what separates the S variant from M and L: S reads
                    // 0x29b, M reads 0x29c, and L reads 0x29d.
                    float nsFactorForWeaponType = calculater.CalcPropertiesById(0x29b, null);
                    return Formula.CalcWeaponCD4NextGroup(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, nsFactorForWeaponType);
                }
                // Missile M group cooldown. Every input is identical to the S case except the
                // weapon-type NS factor, which comes from 0x29c.
                case PropertiesId.PropertiesId_MissileMCD4NextGroup_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_MissileCD4NextGroup_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x108, null);
                    float addEDFactor = calculater.CalcPropertiesById(0x109, null);
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x10a, null);
                    float ndFactor = calculater.CalcPropertiesById(0x10b, null);
                    float nsFactorForWeaponType = calculater.CalcPropertiesById(0x29c, null);
                    return Formula.CalcWeaponCD4NextGroup(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, nsFactorForWeaponType);
                }
                // Missile L group cooldown. It shares all inputs with S and M except the
                // weapon-type NS id 0x29d.
                case PropertiesId.PropertiesId_MissileLCD4NextGroup_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_MissileCD4NextGroup_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x108, null);
                    float addEDFactor = calculater.CalcPropertiesById(0x109, null);
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x10a, null);
                    float ndFactor = calculater.CalcPropertiesById(0x10b, null);
                    float nsFactorForWeaponType = calculater.CalcPropertiesById(0x29d, null);
                    return Formula.CalcWeaponCD4NextGroup(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, nsFactorForWeaponType);
                }
                // Plasma group cooldowns use their own base, PlasmaCD4NextGroup_Base, and modifier
                // ids 0x10d, 270, 0x10f and 0x110 shared across S, M and L. The S variant takes
                // its weapon-type factor from 0x2a3.
                case PropertiesId.PropertiesId_PlasmaSCD4NextGroup_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_PlasmaCD4NextGroup_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x10d, null);
                    float addEDFactor = calculater.CalcPropertiesById(270, null);
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x10f, null);
                    float ndFactor = calculater.CalcPropertiesById(0x110, null);
                    // The plasma size ids are not consecutive: S uses 0x2a3, M uses 0x2a7 and L
                    // uses 680, so adding a size means looking up its own id rather than stepping
                    // by one.
                    float nsFactorForWeaponType = calculater.CalcPropertiesById(0x2a3, null);
                    return Formula.CalcWeaponCD4NextGroup(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, nsFactorForWeaponType);
                }
                // Plasma M group cooldown. It is the same as the S case apart from the weapon-type
                // NS id 0x2a7.
                case PropertiesId.PropertiesId_PlasmaMCD4NextGroup_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_PlasmaCD4NextGroup_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x10d, null);
                    float addEDFactor = calculater.CalcPropertiesById(270, null);
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x10f, null);
                    float ndFactor = calculater.CalcPropertiesById(0x110, null);
                    float nsFactorForWeaponType = calculater.CalcPropertiesById(0x2a7, null);
                    return Formula.CalcWeaponCD4NextGroup(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, nsFactorForWeaponType);
                }
                // Plasma L group cooldown. Its weapon-type NS factor comes from the decimal id
                // 680; everything else matches the S and M variants.
                case PropertiesId.PropertiesId_PlasmaLCD4NextGroup_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_PlasmaCD4NextGroup_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x10d, null);
                    float addEDFactor = calculater.CalcPropertiesById(270, null);
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x10f, null);
                    float ndFactor = calculater.CalcPropertiesById(0x110, null);
                    float nsFactorForWeaponType = calculater.CalcPropertiesById(680, null);
                    return Formula.CalcWeaponCD4NextGroup(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, nsFactorForWeaponType);
                }
                // The normal attack has a single group cooldown with no size variants. It reads
                // additive ES (0x1e3), NS (0x1e5) and ND (0x1e6), leaves additive ED at 0f, and
                // fixes the weapon-type factor at 1f.
                case PropertiesId.PropertiesId_NormalAttackCD4NextGroup_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_NormalAttackCD4NextGroup_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x1e3, null);
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x1e5, null);
                    float ndFactor = calculater.CalcPropertiesById(0x1e6, null);
                    float nsFactorForWeaponType = 1f;
                    return Formula.CalcWeaponCD4NextGroup(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, nsFactorForWeaponType);
                }
                // Railgun group cooldowns share ids 0x112 to 0x115 for additive ES and ED and for
                // NS and ND. The S variant reads its weapon-type factor from 0x293.
                case PropertiesId.PropertiesId_RailgunSCD4NextGroup_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RailgunCD4NextGroup_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x112, null);
                    float addEDFactor = calculater.CalcPropertiesById(0x113, null);
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x114, null);
                    float ndFactor = calculater.CalcPropertiesById(0x115, null);
                    // The railgun size factors are 0x293, 0x297 and 0x298 for S, M and L. These
                    // ids are not contiguous.
                    float nsFactorForWeaponType = calculater.CalcPropertiesById(0x293, null);
                    return Formula.CalcWeaponCD4NextGroup(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, nsFactorForWeaponType);
                }
                // Railgun M group cooldown. It differs from S only in the weapon-type NS id 0x297.
                case PropertiesId.PropertiesId_RailgunMCD4NextGroup_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RailgunCD4NextGroup_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x112, null);
                    float addEDFactor = calculater.CalcPropertiesById(0x113, null);
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x114, null);
                    float ndFactor = calculater.CalcPropertiesById(0x115, null);
                    float nsFactorForWeaponType = calculater.CalcPropertiesById(0x297, null);
                    return Formula.CalcWeaponCD4NextGroup(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, nsFactorForWeaponType);
                }
                // Railgun L group cooldown. It differs from S and M only in the weapon-type NS id
                // 0x298.
                case PropertiesId.PropertiesId_RailgunLCD4NextGroup_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RailgunCD4NextGroup_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x112, null);
                    float addEDFactor = calculater.CalcPropertiesById(0x113, null);
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x114, null);
                    float ndFactor = calculater.CalcPropertiesById(0x115, null);
                    float nsFactorForWeaponType = calculater.CalcPropertiesById(0x298, null);
                    return Formula.CalcWeaponCD4NextGroup(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, nsFactorForWeaponType);
                }
                // The cannon has one group cooldown. Only the base and additive ES (0x568) are
                // read; NS, ND and the weapon-type factor are all fixed at 1f, so no size variants
                // exist for this weapon.
                case PropertiesId.PropertiesId_CannonCD4NextGroup_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CannonCD4NextGroup_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x568, null);
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    float nsFactorForWeaponType = 1f;
                    return Formula.CalcWeaponCD4NextGroup(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, nsFactorForWeaponType);
                }
                // Laser group cooldowns share additive ids 0x117 and 280 and NS/ND ids 0x119 and
                // 0x11a. S reads its weapon-type factor from the decimal id 670.
                case PropertiesId.PropertiesId_LaserSCD4NextGroup_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_LaserCD4NextGroup_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x117, null);
                    float addEDFactor = calculater.CalcPropertiesById(280, null);
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x119, null);
                    float ndFactor = calculater.CalcPropertiesById(0x11a, null);
                    float nsFactorForWeaponType = calculater.CalcPropertiesById(670, null);
                    return Formula.CalcWeaponCD4NextGroup(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, nsFactorForWeaponType);
                }
                // Laser M group cooldown. It is the same as S except for the weapon-type NS id
                // 0x2a1.
                case PropertiesId.PropertiesId_LaserMCD4NextGroup_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_LaserCD4NextGroup_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x117, null);
                    float addEDFactor = calculater.CalcPropertiesById(280, null);
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x119, null);
                    float ndFactor = calculater.CalcPropertiesById(0x11a, null);
                    float nsFactorForWeaponType = calculater.CalcPropertiesById(0x2a1, null);
                    return Formula.CalcWeaponCD4NextGroup(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, nsFactorForWeaponType);
                }
                // Laser L group cooldown. It is the same as S and M except for the weapon-type NS
                // id 0x2a2.
                case PropertiesId.PropertiesId_LaserLCD4NextGroup_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_LaserCD4NextGroup_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x117, null);
                    float addEDFactor = calculater.CalcPropertiesById(280, null);
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x119, null);
                    float ndFactor = calculater.CalcPropertiesById(0x11a, null);
                    float nsFactorForWeaponType = calculater.CalcPropertiesById(0x2a2, null);
                    return Formula.CalcWeaponCD4NextGroup(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, nsFactorForWeaponType);
                }
                // Drone group cooldowns share ids 0x11c to 0x11f for the additive pair and for NS
                // and ND. The S variant takes its weapon-type factor from 0x2ab.
                case PropertiesId.PropertiesId_DroneSCD4NextGroup_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_DroneCD4NextGroup_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x11c, null);
                    float addEDFactor = calculater.CalcPropertiesById(0x11d, null);
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x11e, null);
                    float ndFactor = calculater.CalcPropertiesById(0x11f, null);
                    float nsFactorForWeaponType = calculater.CalcPropertiesById(0x2ab, null);
                    return Formula.CalcWeaponCD4NextGroup(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, nsFactorForWeaponType);
                }
                // Drone M group cooldown. It is the same as S apart from the weapon-type NS id
                // 0x2ac.
                case PropertiesId.PropertiesId_DroneMCD4NextGroup_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_DroneCD4NextGroup_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x11c, null);
                    float addEDFactor = calculater.CalcPropertiesById(0x11d, null);
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x11e, null);
                    float ndFactor = calculater.CalcPropertiesById(0x11f, null);
                    float nsFactorForWeaponType = calculater.CalcPropertiesById(0x2ac, null);
                    return Formula.CalcWeaponCD4NextGroup(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, nsFactorForWeaponType);
                }
                // Drone L group cooldown. Its weapon-type factor id is 0x2af, which skips the
                // values between 0x2ac and 0x2af.
                case PropertiesId.PropertiesId_DroneLCD4NextGroup_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_DroneCD4NextGroup_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x11c, null);
                    float addEDFactor = calculater.CalcPropertiesById(0x11d, null);
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x11e, null);
                    float ndFactor = calculater.CalcPropertiesById(0x11f, null);
                    float nsFactorForWeaponType = calculater.CalcPropertiesById(0x2af, null);
                    return Formula.CalcWeaponCD4NextGroup(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, nsFactorForWeaponType);
                }
                // Ammo reload times follow the constant-factor pattern. Only the weapon's named
                // AmmoReloadTime_Base is read, and true is passed as the last flag of the shared
                // formula.
                case PropertiesId.PropertiesId_LaserAmmoReloadTime_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_LaserAmmoReloadTime_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Missile reload time, computed from MissileAmmoReloadTime_Base alone with fixed
                // factors.
                case PropertiesId.PropertiesId_MissileAmmoReloadTime_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_MissileAmmoReloadTime_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Plasma reload time, computed from PlasmaAmmoReloadTime_Base alone with the same
                // constants as the other reload cases.
                case PropertiesId.PropertiesId_PlasmaAmmoReloadTime_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_PlasmaAmmoReloadTime_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // The normal attack reload time short-circuits to 0f without reading any input.
                // Because it is a handled case, it returns before the error log after the switch,
                // so callers get 0f silently.
                case PropertiesId.PropertiesId_NormalAttackAmmoReloadTime_Final:
                    return 0f;

                // Railgun reload time. Only its base is read, with fixed factors and true as the
                // flag.
                case PropertiesId.PropertiesId_RailgunAmmoReloadTime_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RailgunAmmoReloadTime_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Cannon reload time, the last weapon in the reload group, using the same pattern
                // as the others.
                case PropertiesId.PropertiesId_CannonAmmoReloadTime_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CannonAmmoReloadTime_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Ship energy passive recovery reads four modifiers: multiplicative ES 0x13b,
                // multiplicative ED 0x13c, NS 0x13d and ND 0x518. Both additive slots are 0f and
                // the last flag is true.
                case PropertiesId.PropertiesId_ShipEnergyPassiveRecovery_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShipEnergyPassiveRecovery_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x13b, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x13c, null);
                    float nsFactor = calculater.CalcPropertiesById(0x13d, null);
                    float ndFactor = calculater.CalcPropertiesById(0x518, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Armor passive recovery reads its base from the raw id 0x142 instead of a named
                // _Base member. Every other argument is fixed, so only that stored value varies
                // the result.
                case PropertiesId.PropertiesId_ShipArmorPassiveRecovery_Final:
                {
                    float baseValue = calculater.CalcPropertiesById(0x142, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Shield passive recovery takes multiplicative ES from 0x4e1, multiplicative ED
                // from 0x140 and NS from 0x141. ND is fixed at 1f.
                case PropertiesId.PropertiesId_ShipShieldPassiveRecovery_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShipShieldPassiveRecovery_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x4e1, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x140, null);
                    float nsFactor = calculater.CalcPropertiesById(0x141, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // The drone launch energy cost fixes multiplicative ES at 0f. It reads
                // multiplicative ED 0x696, NS 0x138 and ND 0x139, and passes true as the last
                // flag.
                case PropertiesId.PropertiesId_DroneLaunchCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_DroneLaunchCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = calculater.CalcPropertiesById(0x696, null);
                    float nsFactor = calculater.CalcPropertiesById(0x138, null);
                    float ndFactor = calculater.CalcPropertiesById(0x139, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Laser launch energy cost. It reads multiplicative ES 0x133 and ED 0x697, NS
                // 0x134 and ND 0x135, with true as the flag.
                case PropertiesId.PropertiesId_LaserLaunchCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_LaserLaunchCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x133, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x697, null);
                    float nsFactor = calculater.CalcPropertiesById(0x134, null);
                    float ndFactor = calculater.CalcPropertiesById(0x135, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Missile launch energy cost. Its modifiers come from 0x127, 0x698, 0x128 and
                // 0x129, in the same slot order as the laser case.
                case PropertiesId.PropertiesId_MissileLaunchCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_MissileLaunchCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x127, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x698, null);
                    float nsFactor = calculater.CalcPropertiesById(0x128, null);
                    float ndFactor = calculater.CalcPropertiesById(0x129, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Plasma launch energy cost. It uses 0x12b and 0x699 for the multiplicative pair
                // and 0x12c and 0x12d for NS and ND.
                case PropertiesId.PropertiesId_PlasmaLaunchCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_PlasmaLaunchCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x12b, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x699, null);
                    float nsFactor = calculater.CalcPropertiesById(0x12c, null);
                    float ndFactor = calculater.CalcPropertiesById(0x12d, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // The normal attack launch energy cost is hard-coded to 0f with no lookups, and it
                // bypasses the unknown-id error log.
                case PropertiesId.PropertiesId_NormalAttackLaunchCostEnergy_Final:
                    return 0f;

                // Railgun launch energy cost. It reads 0x12f and 0x69a for the multiplicative ES
                // and ED slots and 0x130 and 0x131 for NS and ND.
                case PropertiesId.PropertiesId_RailgunLaunchCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RailgunLaunchCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x12f, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x69a, null);
                    float nsFactor = calculater.CalcPropertiesById(0x130, null);
                    float ndFactor = calculater.CalcPropertiesById(0x131, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Cannon launch energy cost. It reads 0x56e and 0x69b for the multiplicative slots
                // and 0x56f and 0x570 for NS and ND, following the other launch-cost cases.
                case PropertiesId.PropertiesId_CannonLaunchCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CannonLaunchCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x56e, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x69b, null);
                    float nsFactor = calculater.CalcPropertiesById(0x56f, null);
                    float ndFactor = calculater.CalcPropertiesById(0x570, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Booster round cooldown. It reads multiplicative ES 0x1f3, multiplicative ED 500
                // (decimal) and NS 0x4e6, with ND fixed at 1f and true as the last flag.
                case PropertiesId.PropertiesId_BoosterRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_BoosterRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x1f3, null);
                    float multiEDFactor = calculater.CalcPropertiesById(500, null);
                    float nsFactor = calculater.CalcPropertiesById(0x4e6, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Booster energy cost reads multiplicative ES 0x1f9, NS 0x1fb and ND 0x1fc.
                // Multiplicative ED is fixed at 0f, and false is passed as the last flag.
                case PropertiesId.PropertiesId_BoosterCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_BoosterCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x1f9, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x1fb, null);
                    float ndFactor = calculater.CalcPropertiesById(0x1fc, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Booster CPU cost. It reads only its base and passes false as the last flag;
                // every factor is a constant.
                case PropertiesId.PropertiesId_BoosterCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_BoosterCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Booster power cost, the same as the CPU case apart from the base id it reads.
                case PropertiesId.PropertiesId_BoosterCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_BoosterCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Blink jump distance is written inline. The literals 0f, 0f, 0f, 0f, 1f, 1f and
                // true sit in the same order as the named locals used by the other cases (additive
                // ES and ED, multiplicative ES and ED, NS, ND, flag).
                case PropertiesId.PropertiesId_BlinkExecutorJumpDistance_Final:
                return Formula.CalcCommonFormulaForMultiAndAdd(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_BlinkExecutorJumpDistance_Base, null), 0f, 0f, 0f, 0f, 1f, 1f, true);
                // Blink round cooldown reads multiplicative ES 0x221, multiplicative ED 0x222 and
                // NS 0x223. ND is 1f and the last flag is true.
                case PropertiesId.PropertiesId_BlinkExecutorRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_BlinkExecutorRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x221, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x222, null);
                    float nsFactor = calculater.CalcPropertiesById(0x223, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Blink energy cost reads multiplicative ES 0x227, NS 0x229 and ND 0x22a. It skips
                // multiplicative ED and passes false.
                case PropertiesId.PropertiesId_BlinkExecutorCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_BlinkExecutorCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x227, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x229, null);
                    float ndFactor = calculater.CalcPropertiesById(0x22a, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Blink CPU cost, base only, with false as the flag.
                case PropertiesId.PropertiesId_BlinkExecutorCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_BlinkExecutorCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Blink power cost, base only, with false as the flag, mirroring the CPU case.
                case PropertiesId.PropertiesId_BlinkExecutorCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_BlinkExecutorCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Blink delay is one of the few module cases that reads all four modifier slots
                // (0x236 to 0x239). It passes true as the last flag.
                case PropertiesId.PropertiesId_BlinkExecutorDelay_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_BlinkExecutorDelay_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x236, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x237, null);
                    float nsFactor = calculater.CalcPropertiesById(0x238, null);
                    float ndFactor = calculater.CalcPropertiesById(0x239, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Shield repairer round cooldown. It reads multiplicative ES 0x250, multiplicative
                // ED 0x251 and NS 0x252, with ND fixed and true as the flag.
                case PropertiesId.PropertiesId_ShieldRepairerRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShieldRepairerRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x250, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x251, null);
                    float nsFactor = calculater.CalcPropertiesById(0x252, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Shield repairer energy cost reads multiplicative ES 0x256, NS 600 (decimal) and
                // ND 0x259, and passes false as the last flag.
                case PropertiesId.PropertiesId_ShieldRepairerCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShieldRepairerCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x256, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(600, null);
                    float ndFactor = calculater.CalcPropertiesById(0x259, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Shield repairer CPU cost, computed from its base alone.
                case PropertiesId.PropertiesId_ShieldRepairerCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShieldRepairerCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Shield repairer power cost, computed from its base alone, with false as the
                // flag.
                case PropertiesId.PropertiesId_ShieldRepairerCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShieldRepairerCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Shield repairer per-use repair amount reads all four modifiers: multiplicative
                // ES 0x264, ED 0x6ab, NS 0x265 and ND 0x266. The last flag is true.
                case PropertiesId.PropertiesId_ShieldRepairerOnceRepairAmount_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShieldRepairerOnceRepairAmount_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x264, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x6ab, null);
                    float nsFactor = calculater.CalcPropertiesById(0x265, null);
                    float ndFactor = calculater.CalcPropertiesById(0x266, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Shield disturber round cooldown reads the multiplicative ES and ED pair (0x304,
                // 0x305). Both NS and ND are fixed at 1f.
                case PropertiesId.PropertiesId_ShieldDisturberRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShieldDisturberRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x304, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x305, null);
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Shield disturber energy cost. It reads multiplicative ES 0x30a, NS 780 (decimal)
                // and ND 0x30d, and passes false.
                case PropertiesId.PropertiesId_ShieldDisturberCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShieldDisturberCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x30a, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(780, null);
                    float ndFactor = calculater.CalcPropertiesById(0x30d, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Shield disturber CPU cost. No modifier is read; only the base varies.
                case PropertiesId.PropertiesId_ShieldDisturberCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShieldDisturberCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Shield disturber power cost. No modifier is read; only the base varies.
                case PropertiesId.PropertiesId_ShieldDisturberCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShieldDisturberCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Shield disturber fire range is among the few shared-formula cases with a
                // looked-up additive input. It reads additive ES 0x318 together with
                // multiplicative ES 0x634, and passes true.
                case PropertiesId.PropertiesId_ShieldDisturberFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShieldDisturberFireRange_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x318, null);
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x634, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Range disturber round cooldown reads the multiplicative pair 0x388 and 0x389. NS
                // and ND are fixed.
                case PropertiesId.PropertiesId_RangeDisturberRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RangeDisturberRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x388, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x389, null);
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Range disturber energy cost reads multiplicative ES 0x38e, NS 0x390 and ND
                // 0x391, with false as the flag.
                case PropertiesId.PropertiesId_RangeDisturberCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RangeDisturberCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x38e, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x390, null);
                    float ndFactor = calculater.CalcPropertiesById(0x391, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Range disturber CPU cost, base only.
                case PropertiesId.PropertiesId_RangeDisturberCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RangeDisturberCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Range disturber power cost, base only.
                case PropertiesId.PropertiesId_RangeDisturberCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RangeDisturberCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Range disturber fire range reads additive ES 0x39c and multiplicative ES 0x636,
                // the same slot layout as the shield disturber range.
                case PropertiesId.PropertiesId_RangeDisturberFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RangeDisturberFireRange_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x39c, null);
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x636, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Weapon disturber round cooldown reads multiplicative ES 0x588 and ED 0x589. NS
                // and ND are 1f.
                case PropertiesId.PropertiesId_WeaponDisturberRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_WeaponDisturberRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x588, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x589, null);
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Weapon disturber energy cost reads no multiplicative factors, only NS 0x590 and
                // ND 0x591. It passes true as the last flag.
                case PropertiesId.PropertiesId_WeaponDisturberCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_WeaponDisturberCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x590, null);
                    float ndFactor = calculater.CalcPropertiesById(0x591, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Weapon disturber CPU cost, base only, with false as the flag.
                case PropertiesId.PropertiesId_WeaponDisturberCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_WeaponDisturberCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Weapon disturber power cost, base only, with false as the flag.
                case PropertiesId.PropertiesId_WeaponDisturberCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_WeaponDisturberCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Weapon disturber fire range reads multiplicative ES 0x638 only. There is no
                // additive input, unlike the shield and range disturber ranges.
                case PropertiesId.PropertiesId_WeaponDisturberFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_WeaponDisturberFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x638, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Speed reducer round cooldown reads multiplicative ES 0x40a, ED 0x40b and NS
                // 0x40c.
                case PropertiesId.PropertiesId_SpeedReducerRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SpeedReducerRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x40a, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x40b, null);
                    float nsFactor = calculater.CalcPropertiesById(0x40c, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Speed reducer energy cost reads multiplicative ES 0x410, NS 0x412 and ND 0x413,
                // with false as the flag.
                case PropertiesId.PropertiesId_SpeedReducerCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SpeedReducerCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x410, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x412, null);
                    float ndFactor = calculater.CalcPropertiesById(0x413, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Speed reducer CPU cost, computed from its base with every factor constant.
                case PropertiesId.PropertiesId_SpeedReducerCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SpeedReducerCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Speed reducer power cost, computed from its base with every factor constant.
                case PropertiesId.PropertiesId_SpeedReducerCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SpeedReducerCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Speed reducer fire range reads additive ES 0x41e and multiplicative ES 0x63a,
                // and passes true.
                case PropertiesId.PropertiesId_SpeedReducerFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SpeedReducerFireRange_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x41e, null);
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x63a, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // EnergyDec round cooldown reads multiplicative ES 0x43f, ED 0x440 and NS 0x441.
                case PropertiesId.PropertiesId_EnergyDecRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_EnergyDecRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x43f, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x440, null);
                    float nsFactor = calculater.CalcPropertiesById(0x441, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // EnergyDec energy cost reads multiplicative ES 0x445, NS 0x447 and ND 0x448, with
                // false as the flag.
                case PropertiesId.PropertiesId_EnergyDecCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_EnergyDecCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x445, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x447, null);
                    float ndFactor = calculater.CalcPropertiesById(0x448, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // EnergyDec CPU cost, base only.
                case PropertiesId.PropertiesId_EnergyDecCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_EnergyDecCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // EnergyDec power cost, base only.
                case PropertiesId.PropertiesId_EnergyDecCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_EnergyDecCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // EnergyDec fire range reads additive ES 0x453 and multiplicative ES 0x63c.
                case PropertiesId.PropertiesId_EnergyDecFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_EnergyDecFireRange_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x453, null);
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x63c, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // EnergyDec per-use damage amount reads only multiplicative ES 0x459 besides its
                // base, and passes true.
                case PropertiesId.PropertiesId_EnergyDecOnceDamageAmount_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_EnergyDecOnceDamageAmount_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x459, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Remote shield repairer round cooldown reads multiplicative ES 0x477, ED 0x478
                // and NS 0x479.
                case PropertiesId.PropertiesId_RemoteShieldRepairerRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteShieldRepairerRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x477, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x478, null);
                    float nsFactor = calculater.CalcPropertiesById(0x479, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Remote shield repairer energy cost reads multiplicative ES 0x47d, NS 0x47f and
                // ND 0x480, and passes false.
                case PropertiesId.PropertiesId_RemoteShieldRepairerCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteShieldRepairerCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x47d, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x47f, null);
                    float ndFactor = calculater.CalcPropertiesById(0x480, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote shield repairer CPU cost, base only.
                case PropertiesId.PropertiesId_RemoteShieldRepairerCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteShieldRepairerCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // This power cost reads an NS factor (0x488), whereas most CostPower cases in this
                // switch read only their base.
                case PropertiesId.PropertiesId_RemoteShieldRepairerCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteShieldRepairerCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x488, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote shield repairer fire range reads additive ES 0x48b and multiplicative ES
                // 0x63e.
                case PropertiesId.PropertiesId_RemoteShieldRepairerFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteShieldRepairerFireRange_Base, null);
                    float addESFactor = calculater.CalcPropertiesById(0x48b, null);
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x63e, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Remote shield repair amount reads multiplicative ES 0x491, multiplicative ED
                // 0x6ad and ND 0x493. NS is fixed at 1f.
                case PropertiesId.PropertiesId_RemoteShieldRepairerOnceRepairAmount_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteShieldRepairerOnceRepairAmount_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x491, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x6ad, null);
                    float nsFactor = 1f;
                    float ndFactor = calculater.CalcPropertiesById(0x493, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Remote energy repairer round cooldown reads four modifiers: 0x5a2, 0x5a3, NS
                // 0x4e4 and ND 0x5a5. The NS id is well outside the 0x5a_ range used by its
                // neighbours.
                case PropertiesId.PropertiesId_RemoteEnergyRepairerRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteEnergyRepairerRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x5a2, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x5a3, null);
                    float nsFactor = calculater.CalcPropertiesById(0x4e4, null);
                    float ndFactor = calculater.CalcPropertiesById(0x5a5, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Remote energy repairer energy cost reads multiplicative ES 0x5a8, NS 0x5aa and
                // ND 0x5ab, with false as the flag.
                case PropertiesId.PropertiesId_RemoteEnergyRepairerCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteEnergyRepairerCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x5a8, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x5aa, null);
                    float ndFactor = calculater.CalcPropertiesById(0x5ab, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote energy repairer CPU cost, base only.
                case PropertiesId.PropertiesId_RemoteEnergyRepairerCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteEnergyRepairerCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote energy repairer power cost also reads an NS factor, 0x5b3, with false as
                // the flag.
                case PropertiesId.PropertiesId_RemoteEnergyRepairerCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteEnergyRepairerCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x5b3, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote energy repairer fire range reads multiplicative ES 0x640 only, with no
                // additive input.
                case PropertiesId.PropertiesId_RemoteEnergyRepairerFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteEnergyRepairerFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x640, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Remote energy repair amount reads multiplicative ES 0x5bc and ND 0x519, and
                // passes true as the last flag.
                case PropertiesId.PropertiesId_RemoteEnergyRepairerOnceRepairAmount_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteEnergyRepairerOnceRepairAmount_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x5bc, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = calculater.CalcPropertiesById(0x519, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Extra energy package round cooldown reads multiplicative ES 0x45e, ED 0x45f and
                // NS 0x460.
                case PropertiesId.PropertiesId_ExtraEnergyPackageRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ExtraEnergyPackageRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x45e, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x45f, null);
                    float nsFactor = calculater.CalcPropertiesById(0x460, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Extra energy package energy cost reads 0x464, 0x466 and 0x467 for multiplicative
                // ES, NS and ND.
                case PropertiesId.PropertiesId_ExtraEnergyPackageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ExtraEnergyPackageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x464, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x466, null);
                    float ndFactor = calculater.CalcPropertiesById(0x467, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Extra energy package CPU cost, base only.
                case PropertiesId.PropertiesId_ExtraEnergyPackageCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ExtraEnergyPackageCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Extra energy package power cost, base only.
                case PropertiesId.PropertiesId_ExtraEnergyPackageCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ExtraEnergyPackageCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Extra energy package repair amount reads multiplicative ES 0x472 and ND 0x474.
                // NS is fixed at 1f.
                case PropertiesId.PropertiesId_ExtraEnergyPackageOnceRepairAmount_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ExtraEnergyPackageOnceRepairAmount_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x472, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = calculater.CalcPropertiesById(0x474, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team attack assist round cooldown reads the multiplicative pair 0x4b6 and 0x4b7.
                // NS and ND stay at 1f.
                case PropertiesId.PropertiesId_TeamAtkAsstRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAtkAsstRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x4b6, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x4b7, null);
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team attack assist energy cost reads multiplicative ES 0x4bc, NS 0x4be and ND
                // 0x4bf, with false as the flag.
                case PropertiesId.PropertiesId_TeamAtkAsstCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAtkAsstCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x4bc, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x4be, null);
                    float ndFactor = calculater.CalcPropertiesById(0x4bf, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team attack assist CPU cost, base only.
                case PropertiesId.PropertiesId_TeamAtkAsstCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAtkAsstCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team attack assist power cost, base only.
                case PropertiesId.PropertiesId_TeamAtkAsstCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAtkAsstCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team attack assist fire range reads multiplicative ES 0x642 only.
                case PropertiesId.PropertiesId_TeamAtkAsstFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAtkAsstFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x642, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team defence assist round cooldown reads multiplicative ES 0x4d0 and ED 0x4d1.
                case PropertiesId.PropertiesId_TeamDefAsstRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamDefAsstRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x4d0, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x4d1, null);
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team defence assist energy cost reads no multiplicative factor, only NS 0x4d8
                // and ND 0x4d9, with false as the flag.
                case PropertiesId.PropertiesId_TeamDefAsstCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamDefAsstCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x4d8, null);
                    float ndFactor = calculater.CalcPropertiesById(0x4d9, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team defence assist CPU cost, base only.
                case PropertiesId.PropertiesId_TeamDefAsstCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamDefAsstCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team defence assist power cost, base only.
                case PropertiesId.PropertiesId_TeamDefAsstCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamDefAsstCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team defence assist fire range reads multiplicative ES 0x644 only.
                case PropertiesId.PropertiesId_TeamDefAsstFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamDefAsstFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x644, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team electron assist round cooldown reads multiplicative ES 0x4ea and ED 0x4eb.
                case PropertiesId.PropertiesId_TeamElecAsstRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamElecAsstRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x4ea, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x4eb, null);
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team electron assist energy cost reads multiplicative ES 0x4f0, NS 0x4f2 and ND
                // 0x4f3.
                case PropertiesId.PropertiesId_TeamElecAsstCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamElecAsstCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x4f0, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x4f2, null);
                    float ndFactor = calculater.CalcPropertiesById(0x4f3, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team electron assist CPU cost, base only.
                case PropertiesId.PropertiesId_TeamElecAsstCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamElecAsstCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team electron assist power cost, base only.
                case PropertiesId.PropertiesId_TeamElecAsstCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamElecAsstCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team electron assist fire range reads multiplicative ES 0x646 only.
                case PropertiesId.PropertiesId_TeamElecAsstFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamElecAsstFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x646, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team move assist round cooldown reads multiplicative ES 0x504, ED 0x505 and NS
                // 0x506. This is the only team assist round cooldown in this block that reads NS.
                case PropertiesId.PropertiesId_TeamMovAsstRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamMovAsstRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x504, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x505, null);
                    float nsFactor = calculater.CalcPropertiesById(0x506, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team move assist energy cost reads only NS 0x50c and ND 0x50d, with false as the
                // flag.
                case PropertiesId.PropertiesId_TeamMovAsstCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamMovAsstCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x50c, null);
                    float ndFactor = calculater.CalcPropertiesById(0x50d, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team move assist CPU cost, base only.
                case PropertiesId.PropertiesId_TeamMovAsstCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamMovAsstCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team move assist power cost, base only.
                case PropertiesId.PropertiesId_TeamMovAsstCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamMovAsstCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team move assist fire range reads multiplicative ES 0x648 only.
                case PropertiesId.PropertiesId_TeamMovAsstFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamMovAsstFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x648, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Invisibility round cooldown reads multiplicative ES 0x5c1 and ED 0x5c2, with NS
                // and ND fixed.
                case PropertiesId.PropertiesId_InvisibilityRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_InvisibilityRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x5c1, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x5c2, null);
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Invisibility energy cost reads multiplicative ES 0x5c7, NS 0x5c9 and ND 0x5ca,
                // and passes false.
                case PropertiesId.PropertiesId_InvisibilityCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_InvisibilityCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x5c7, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x5c9, null);
                    float ndFactor = calculater.CalcPropertiesById(0x5ca, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Invisibility CPU cost, base only.
                case PropertiesId.PropertiesId_InvisibilityCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_InvisibilityCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Invisibility power cost, base only.
                case PropertiesId.PropertiesId_InvisibilityCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_InvisibilityCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Invisibility delay reads only NS 0x5d7 and passes true as the last flag.
                case PropertiesId.PropertiesId_InvisibilityDelay_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_InvisibilityDelay_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x5d7, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Invisibility per-round energy cost is separate from the one-off energy cost
                // above. It reads NS 0x5dd and ND 0x5de and passes false.
                case PropertiesId.PropertiesId_InvisibilityRoundCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_InvisibilityRoundCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x5dd, null);
                    float ndFactor = calculater.CalcPropertiesById(0x5de, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self weapon module round cooldown reads multiplicative ES 0x5e1 only.
                case PropertiesId.PropertiesId_SelfWeaponModuleRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfWeaponModuleRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x5e1, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Self weapon module energy cost reads multiplicative ES 0x5e7, NS 0x5e9 and ND
                // 0x5ea, with false as the flag.
                case PropertiesId.PropertiesId_SelfWeaponModuleCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfWeaponModuleCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x5e7, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x5e9, null);
                    float ndFactor = calculater.CalcPropertiesById(0x5ea, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // The percentage-based energy cost is a separate property from the flat one above.
                // It reads only ND 0x652 and passes false.
                case PropertiesId.PropertiesId_SelfWeaponModulePercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfWeaponModulePercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = calculater.CalcPropertiesById(0x652, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self weapon module CPU cost, base only.
                case PropertiesId.PropertiesId_SelfWeaponModuleCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfWeaponModuleCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self weapon module power cost, base only.
                case PropertiesId.PropertiesId_SelfWeaponModuleCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfWeaponModuleCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self range module round cooldown reads multiplicative ES 0x5f5 only.
                case PropertiesId.PropertiesId_SelfRangeModuleRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfRangeModuleRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x5f5, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Self range module flat energy cost reads NS 0x5fd and ND 0x5fe and no
                // multiplicative factor.
                case PropertiesId.PropertiesId_SelfRangeModuleCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfRangeModuleCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x5fd, null);
                    float ndFactor = calculater.CalcPropertiesById(0x5fe, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self range module percentage energy cost reads ND 0x658 only, with false as the
                // flag.
                case PropertiesId.PropertiesId_SelfRangeModulePercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfRangeModulePercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = calculater.CalcPropertiesById(0x658, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self range module CPU cost, base only.
                case PropertiesId.PropertiesId_SelfRangeModuleCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfRangeModuleCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self range module power cost, base only.
                case PropertiesId.PropertiesId_SelfRangeModuleCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfRangeModuleCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self defence module round cooldown reads multiplicative ES 0x609 only.
                case PropertiesId.PropertiesId_SelfDefModuleRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfDefModuleRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x609, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Self defence module energy cost reads multiplicative ES 0x60f, NS 0x611 and ND
                // 0x612.
                case PropertiesId.PropertiesId_SelfDefModuleCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfDefModuleCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x60f, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x611, null);
                    float ndFactor = calculater.CalcPropertiesById(0x612, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self defence module percentage energy cost reads ND 0x65e only and passes false.
                case PropertiesId.PropertiesId_SelfDefModulePercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfDefModulePercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = calculater.CalcPropertiesById(0x65e, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self defence module CPU cost, base only.
                case PropertiesId.PropertiesId_SelfDefModuleCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfDefModuleCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self defence module power cost, base only.
                case PropertiesId.PropertiesId_SelfDefModuleCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfDefModuleCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Blink blocker round cooldown reads multiplicative ES 0x6fd, ED 0x6fe and NS
                // 0x6ff.
                case PropertiesId.PropertiesId_BlinkBlockerRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_BlinkBlockerRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x6fd, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x6fe, null);
                    float nsFactor = calculater.CalcPropertiesById(0x6ff, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // The blink blocker has a percentage energy cost case but no flat one in this
                // switch. It reads multiplicative ES 0x711 and NS 0x713.
                case PropertiesId.PropertiesId_BlinkBlockerPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_BlinkBlockerPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x711, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x713, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Blink blocker CPU cost, base only.
                case PropertiesId.PropertiesId_BlinkBlockerCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_BlinkBlockerCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Blink blocker power cost reads a multiplicative ES factor, 0x707, unlike the
                // base-only power costs of most other modules.
                case PropertiesId.PropertiesId_BlinkBlockerCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_BlinkBlockerCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x707, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Blink blocker fire range reads multiplicative ES 0x748 only.
                case PropertiesId.PropertiesId_BlinkBlockerFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_BlinkBlockerFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x748, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Shield creator round cooldown reads multiplicative ES 0x717 and ED 0x718, and
                // takes NS from 0x4e5.
                case PropertiesId.PropertiesId_ShieldCreatorRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShieldCreatorRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x717, null);
                    float multiEDFactor = calculater.CalcPropertiesById(0x718, null);
                    float nsFactor = calculater.CalcPropertiesById(0x4e5, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Shield creator energy cost reads only multiplicative ES 0x71d; NS and ND are
                // fixed, and false is passed.
                case PropertiesId.PropertiesId_ShieldCreatorCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShieldCreatorCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x71d, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Shield creator CPU cost, base only.
                case PropertiesId.PropertiesId_ShieldCreatorCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShieldCreatorCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Shield creator power cost, base only.
                case PropertiesId.PropertiesId_ShieldCreatorCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShieldCreatorCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self attack assist round cooldown reads only NS, from id 0x20, and passes true.
                // The self and team assist and disturber cooldowns below mostly follow this
                // NS-only shape.
                case PropertiesId.PropertiesId_SelfAtkAsstRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfAtkAsstRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x20, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Self attack assist CPU cost, base only, with false as the flag.
                case PropertiesId.PropertiesId_SelfAtkAsstCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfAtkAsstCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self attack assist power cost, base only.
                case PropertiesId.PropertiesId_SelfAtkAsstCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfAtkAsstCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self range assist round cooldown reads NS 0x53 only.
                case PropertiesId.PropertiesId_SelfRangeAsstRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfRangeAsstRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x53, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Self range assist CPU cost, base only.
                case PropertiesId.PropertiesId_SelfRangeAsstCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfRangeAsstCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self range assist power cost, base only.
                case PropertiesId.PropertiesId_SelfRangeAsstCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfRangeAsstCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self crit assist round cooldown reads NS 0x7e only.
                case PropertiesId.PropertiesId_SelfCritAsstRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfCritAsstRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x7e, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Self crit assist CPU cost, base only.
                case PropertiesId.PropertiesId_SelfCritAsstCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfCritAsstCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self crit assist power cost, base only.
                case PropertiesId.PropertiesId_SelfCritAsstCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfCritAsstCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self crit assist percentage energy cost reads NS 0x80 and passes false.
                case PropertiesId.PropertiesId_SelfCritAsstPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfCritAsstPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x80, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self accuracy assist round cooldown reads NS 0xa1.
                case PropertiesId.PropertiesId_SelfAccuracyAsstRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfAccuracyAsstRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0xa1, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Self accuracy assist CPU cost, base only.
                case PropertiesId.PropertiesId_SelfAccuracyAsstCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfAccuracyAsstCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self accuracy assist power cost, base only.
                case PropertiesId.PropertiesId_SelfAccuracyAsstCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfAccuracyAsstCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self accuracy assist percentage energy cost reads NS 0xa3.
                case PropertiesId.PropertiesId_SelfAccuracyAsstPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfAccuracyAsstPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0xa3, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self defence assist round cooldown reads NS 0xb2.
                case PropertiesId.PropertiesId_SelfDefAsstRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfDefAsstRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0xb2, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Self defence assist CPU cost, base only.
                case PropertiesId.PropertiesId_SelfDefAsstCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfDefAsstCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self defence assist power cost, base only.
                case PropertiesId.PropertiesId_SelfDefAsstCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfDefAsstCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self defence assist percentage energy cost reads NS 0xd3.
                case PropertiesId.PropertiesId_SelfDefAsstPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfDefAsstPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0xd3, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote defence assist round cooldown reads NS 0xe2.
                case PropertiesId.PropertiesId_RemoteDefAsstRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteDefAsstRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0xe2, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Remote defence assist CPU cost, base only.
                case PropertiesId.PropertiesId_RemoteDefAsstCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteDefAsstCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote defence assist power cost, base only.
                case PropertiesId.PropertiesId_RemoteDefAsstCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteDefAsstCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote defence assist percentage energy cost reads NS 0xe9.
                case PropertiesId.PropertiesId_RemoteDefAsstPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteDefAsstPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0xe9, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote defence assist fire range reads multiplicative ES 0xf9 and passes true.
                case PropertiesId.PropertiesId_RemoteDefAsstFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteDefAsstFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0xf9, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Remote move assist round cooldown reads NS 0xff.
                case PropertiesId.PropertiesId_RemoteMovAsstRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteMovAsstRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0xff, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Remote move assist CPU cost, base only.
                case PropertiesId.PropertiesId_RemoteMovAsstCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteMovAsstCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote move assist power cost, base only.
                case PropertiesId.PropertiesId_RemoteMovAsstCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteMovAsstCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote move assist percentage energy cost reads NS 0x101.
                case PropertiesId.PropertiesId_RemoteMovAsstPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteMovAsstPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x101, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote move assist fire range reads multiplicative ES 0x137.
                case PropertiesId.PropertiesId_RemoteMovAsstFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteMovAsstFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x137, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Remote attack disturber round cooldown reads NS 0x143.
                case PropertiesId.PropertiesId_RemoteAtkDisturberRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteAtkDisturberRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x143, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Remote attack disturber CPU cost, base only.
                case PropertiesId.PropertiesId_RemoteAtkDisturberCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteAtkDisturberCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote attack disturber power cost, base only.
                case PropertiesId.PropertiesId_RemoteAtkDisturberCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteAtkDisturberCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote attack disturber percentage energy cost reads NS 0x145.
                case PropertiesId.PropertiesId_RemoteAtkDisturberPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteAtkDisturberPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x145, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote attack disturber fire range reads multiplicative ES 0x14c.
                case PropertiesId.PropertiesId_RemoteAtkDisturberFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteAtkDisturberFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x14c, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Remote accuracy disturber round cooldown reads NS 0x160.
                case PropertiesId.PropertiesId_RemoteAccuracyDisturberRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteAccuracyDisturberRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x160, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Remote accuracy disturber CPU cost, base only.
                case PropertiesId.PropertiesId_RemoteAccuracyDisturberCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteAccuracyDisturberCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote accuracy disturber power cost, base only.
                case PropertiesId.PropertiesId_RemoteAccuracyDisturberCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteAccuracyDisturberCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote accuracy disturber percentage energy cost reads NS 0x162.
                case PropertiesId.PropertiesId_RemoteAccuracyDisturberPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteAccuracyDisturberPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x162, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote accuracy disturber fire range reads multiplicative ES 0x1c9.
                case PropertiesId.PropertiesId_RemoteAccuracyDisturberFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteAccuracyDisturberFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x1c9, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Remote signal disturber round cooldown reads NS from the decimal id 480.
                case PropertiesId.PropertiesId_RemoteSignalDisturberRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteSignalDisturberRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(480, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Remote signal disturber CPU cost, base only.
                case PropertiesId.PropertiesId_RemoteSignalDisturberCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteSignalDisturberCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote signal disturber power cost, base only.
                case PropertiesId.PropertiesId_RemoteSignalDisturberCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteSignalDisturberCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote signal disturber percentage energy cost reads NS 0x1f5.
                case PropertiesId.PropertiesId_RemoteSignalDisturberPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteSignalDisturberPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x1f5, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote signal disturber fire range reads multiplicative ES 0x1fa.
                case PropertiesId.PropertiesId_RemoteSignalDisturberFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteSignalDisturberFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x1fa, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Remote defence disturber round cooldown reads NS 0x211.
                case PropertiesId.PropertiesId_RemoteDefDisturberRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteDefDisturberRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x211, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Remote defence disturber CPU cost, base only.
                case PropertiesId.PropertiesId_RemoteDefDisturberCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteDefDisturberCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote defence disturber power cost, base only.
                case PropertiesId.PropertiesId_RemoteDefDisturberCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteDefDisturberCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote defence disturber percentage energy cost reads NS 0x217.
                case PropertiesId.PropertiesId_RemoteDefDisturberPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteDefDisturberPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x217, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote defence disturber fire range reads multiplicative ES 0x21b.
                case PropertiesId.PropertiesId_RemoteDefDisturberFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteDefDisturberFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x21b, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team range assist round cooldown reads NS 0x6b. This is the NS-only shape,
                // unlike the team attack, defence, electron and move assist cooldowns, which read
                // multiplicative factors.
                case PropertiesId.PropertiesId_TeamRangeAsstRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamRangeAsstRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x6b, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team range assist CPU cost, base only.
                case PropertiesId.PropertiesId_TeamRangeAsstCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamRangeAsstCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team range assist power cost, base only.
                case PropertiesId.PropertiesId_TeamRangeAsstCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamRangeAsstCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team range assist percentage energy cost reads NS 0x6d.
                case PropertiesId.PropertiesId_TeamRangeAsstPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamRangeAsstPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x6d, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team range assist fire range reads multiplicative ES 0x6f.
                case PropertiesId.PropertiesId_TeamRangeAsstFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamRangeAsstFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x6f, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Remote move disturber round cooldown reads NS 0x257.
                case PropertiesId.PropertiesId_RemoteMovDisturberRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteMovDisturberRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x257, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Remote move disturber CPU cost, base only.
                case PropertiesId.PropertiesId_RemoteMovDisturberCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteMovDisturberCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote move disturber power cost, base only.
                case PropertiesId.PropertiesId_RemoteMovDisturberCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteMovDisturberCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote move disturber percentage energy cost reads NS 0x25d.
                case PropertiesId.PropertiesId_RemoteMovDisturberPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteMovDisturberPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x25d, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Remote move disturber fire range reads multiplicative ES 0x261.
                case PropertiesId.PropertiesId_RemoteMovDisturberFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RemoteMovDisturberFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x261, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team crit assist round cooldown reads NS from the decimal id 150.
                case PropertiesId.PropertiesId_TeamCritAsstRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamCritAsstRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(150, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team crit assist CPU cost, base only.
                case PropertiesId.PropertiesId_TeamCritAsstCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamCritAsstCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team crit assist power cost, base only.
                case PropertiesId.PropertiesId_TeamCritAsstCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamCritAsstCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team crit assist percentage energy cost reads NS 0x9d.
                case PropertiesId.PropertiesId_TeamCritAsstPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamCritAsstPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x9d, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team crit assist fire range reads multiplicative ES 0x9f.
                case PropertiesId.PropertiesId_TeamCritAsstFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamCritAsstFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x9f, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team accuracy assist round cooldown reads NS 0xa5.
                case PropertiesId.PropertiesId_TeamAccuracyAsstRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAccuracyAsstRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0xa5, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team accuracy assist CPU cost, base only.
                case PropertiesId.PropertiesId_TeamAccuracyAsstCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAccuracyAsstCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team accuracy assist power cost, base only.
                case PropertiesId.PropertiesId_TeamAccuracyAsstCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAccuracyAsstCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team accuracy assist percentage energy cost reads NS 0xa7.
                case PropertiesId.PropertiesId_TeamAccuracyAsstPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAccuracyAsstPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0xa7, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team accuracy assist fire range reads multiplicative ES 0xa9.
                case PropertiesId.PropertiesId_TeamAccuracyAsstFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAccuracyAsstFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0xa9, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team attack disturber round cooldown reads NS 0x14e.
                case PropertiesId.PropertiesId_TeamAtkDisturberRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAtkDisturberRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x14e, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team attack disturber CPU cost, base only.
                case PropertiesId.PropertiesId_TeamAtkDisturberCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAtkDisturberCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team attack disturber power cost, base only.
                case PropertiesId.PropertiesId_TeamAtkDisturberCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAtkDisturberCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team attack disturber percentage energy cost reads NS 0x150.
                case PropertiesId.PropertiesId_TeamAtkDisturberPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAtkDisturberPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x150, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team attack disturber fire range reads multiplicative ES 0x152.
                case PropertiesId.PropertiesId_TeamAtkDisturberFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAtkDisturberFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x152, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team range disturber round cooldown reads NS 0x15a.
                case PropertiesId.PropertiesId_TeamRangeDisturberRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamRangeDisturberRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x15a, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team range disturber CPU cost, base only.
                case PropertiesId.PropertiesId_TeamRangeDisturberCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamRangeDisturberCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team range disturber power cost, base only.
                case PropertiesId.PropertiesId_TeamRangeDisturberCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamRangeDisturberCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team range disturber percentage energy cost reads NS 0x15c.
                case PropertiesId.PropertiesId_TeamRangeDisturberPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamRangeDisturberPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x15c, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team range disturber fire range reads multiplicative ES from the decimal id 350.
                case PropertiesId.PropertiesId_TeamRangeDisturberFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamRangeDisturberFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(350, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team accuracy disturber round cooldown reads NS 0x1cb.
                case PropertiesId.PropertiesId_TeamAccuracyDisturberRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAccuracyDisturberRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x1cb, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team accuracy disturber CPU cost, base only.
                case PropertiesId.PropertiesId_TeamAccuracyDisturberCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAccuracyDisturberCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team accuracy disturber power cost, base only.
                case PropertiesId.PropertiesId_TeamAccuracyDisturberCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAccuracyDisturberCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team accuracy disturber percentage energy cost reads NS 0x1d4.
                case PropertiesId.PropertiesId_TeamAccuracyDisturberPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAccuracyDisturberPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x1d4, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team accuracy disturber fire range reads multiplicative ES 0x1d6.
                case PropertiesId.PropertiesId_TeamAccuracyDisturberFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAccuracyDisturberFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x1d6, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team signal disturber round cooldown reads NS 0x200.
                case PropertiesId.PropertiesId_TeamSignalDisturberRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamSignalDisturberRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x200, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team signal disturber CPU cost, base only.
                case PropertiesId.PropertiesId_TeamSignalDisturberCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamSignalDisturberCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team signal disturber power cost, base only.
                case PropertiesId.PropertiesId_TeamSignalDisturberCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamSignalDisturberCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team signal disturber percentage energy cost reads NS 0x204.
                case PropertiesId.PropertiesId_TeamSignalDisturberPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamSignalDisturberPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x204, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team signal disturber fire range reads multiplicative ES 0x20c.
                case PropertiesId.PropertiesId_TeamSignalDisturberFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamSignalDisturberFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x20c, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team defence disturber round cooldown reads NS 0x228.
                case PropertiesId.PropertiesId_TeamDefDisturberRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamDefDisturberRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x228, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team defence disturber CPU cost, base only.
                case PropertiesId.PropertiesId_TeamDefDisturberCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamDefDisturberCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team defence disturber power cost, base only.
                case PropertiesId.PropertiesId_TeamDefDisturberCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamDefDisturberCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team defence disturber percentage energy cost reads NS 0x22e.
                case PropertiesId.PropertiesId_TeamDefDisturberPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamDefDisturberPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x22e, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team defence disturber fire range reads multiplicative ES 0x232.
                case PropertiesId.PropertiesId_TeamDefDisturberFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamDefDisturberFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x232, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team move disturber round cooldown reads NS 0x26a.
                case PropertiesId.PropertiesId_TeamMovDisturberRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamMovDisturberRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x26a, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team move disturber CPU cost, base only.
                case PropertiesId.PropertiesId_TeamMovDisturberCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamMovDisturberCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team move disturber power cost, base only.
                case PropertiesId.PropertiesId_TeamMovDisturberCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamMovDisturberCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team move disturber percentage energy cost reads NS 0x26f.
                case PropertiesId.PropertiesId_TeamMovDisturberPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamMovDisturberPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x26f, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team move disturber fire range reads multiplicative ES 0x271.
                case PropertiesId.PropertiesId_TeamMovDisturberFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamMovDisturberFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x271, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team EnergyDec round cooldown reads NS 0x279.
                case PropertiesId.PropertiesId_TeamEnergyDecRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamEnergyDecRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x279, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team EnergyDec CPU cost, base only.
                case PropertiesId.PropertiesId_TeamEnergyDecCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamEnergyDecCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team EnergyDec power cost, base only.
                case PropertiesId.PropertiesId_TeamEnergyDecCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamEnergyDecCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team EnergyDec percentage energy cost reads NS 0x27d.
                case PropertiesId.PropertiesId_TeamEnergyDecPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamEnergyDecPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x27d, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team EnergyDec fire range reads multiplicative ES 0x27f.
                case PropertiesId.PropertiesId_TeamEnergyDecFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamEnergyDecFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x27f, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team blink blocker round cooldown reads NS 0x285.
                case PropertiesId.PropertiesId_TeamBlinkBlockerRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamBlinkBlockerRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x285, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Team blink blocker CPU cost, base only.
                case PropertiesId.PropertiesId_TeamBlinkBlockerCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamBlinkBlockerCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team blink blocker power cost, base only.
                case PropertiesId.PropertiesId_TeamBlinkBlockerCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamBlinkBlockerCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team blink blocker percentage energy cost reads NS 0x28e.
                case PropertiesId.PropertiesId_TeamBlinkBlockerPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamBlinkBlockerPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x28e, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team blink blocker fire range reads multiplicative ES 0x292.
                case PropertiesId.PropertiesId_TeamBlinkBlockerFireRange_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamBlinkBlockerFireRange_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x292, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Gravity scanner round cooldown reads NS 0x50b and passes true. The scanners have
                // no fire range case in this switch.
                case PropertiesId.PropertiesId_SpaceSignalGravityScannerRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SpaceSignalGravityScannerRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x50b, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Gravity scanner CPU cost, base only.
                case PropertiesId.PropertiesId_SpaceSignalGravityScannerCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SpaceSignalGravityScannerCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Gravity scanner power cost, base only.
                case PropertiesId.PropertiesId_SpaceSignalGravityScannerCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SpaceSignalGravityScannerCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // The gravity scanner percentage energy cost reads no modifier at all, unlike most
                // percentage energy costs above. Only its base varies, and false is passed.
                case PropertiesId.PropertiesId_SpaceSignalGravityScannerPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SpaceSignalGravityScannerPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Microwave scanner round cooldown reads NS 0x510.
                case PropertiesId.PropertiesId_SpaceSignalMicroWaveScannerRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SpaceSignalMicroWaveScannerRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x510, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Microwave scanner CPU cost, base only.
                case PropertiesId.PropertiesId_SpaceSignalMicroWaveScannerCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SpaceSignalMicroWaveScannerCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Microwave scanner power cost, base only.
                case PropertiesId.PropertiesId_SpaceSignalMicroWaveScannerCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SpaceSignalMicroWaveScannerCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Microwave scanner percentage energy cost is base only, like the gravity
                // scanner's.
                case PropertiesId.PropertiesId_SpaceSignalMicroWaveScannerPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SpaceSignalMicroWaveScannerPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Radiation scanner round cooldown reads NS 0x511, the id right after the
                // microwave scanner's.
                case PropertiesId.PropertiesId_SpaceSignalRadiationScannerRoundCD_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SpaceSignalRadiationScannerRoundCD_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x511, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Radiation scanner CPU cost, base only.
                case PropertiesId.PropertiesId_SpaceSignalRadiationScannerCostCPU_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SpaceSignalRadiationScannerCostCPU_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Radiation scanner power cost, base only.
                case PropertiesId.PropertiesId_SpaceSignalRadiationScannerCostPower_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SpaceSignalRadiationScannerCostPower_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Radiation scanner percentage energy cost, base only, with false as the flag.
                case PropertiesId.PropertiesId_SpaceSignalRadiationScannerPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SpaceSignalRadiationScannerPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Blink executor percentage energy cost reads multiplicative ES 0x6bf only. It is
                // separate from the flat blink energy cost case above.
                case PropertiesId.PropertiesId_BlinkExecutorPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_BlinkExecutorPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x6bf, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Range disturber percentage energy cost reads multiplicative ES 0x6cb and NS
                // 0x6cd.
                case PropertiesId.PropertiesId_RangeDisturberPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RangeDisturberPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x6cb, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x6cd, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Shield disturber percentage energy cost reads multiplicative ES 0x6c5 and NS
                // 0x6c7.
                case PropertiesId.PropertiesId_ShieldDisturberPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShieldDisturberPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x6c5, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x6c7, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Weapon disturber percentage energy cost reads multiplicative ES 0x6d1 and NS
                // 0x6d3, and passes false even though the flat weapon disturber energy cost passes
                // true.
                case PropertiesId.PropertiesId_WeaponDisturberPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_WeaponDisturberPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x6d1, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x6d3, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Speed reducer percentage energy cost reads multiplicative ES 0x6d7 and NS 0x6d9.
                case PropertiesId.PropertiesId_SpeedReducerPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SpeedReducerPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x6d7, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x6d9, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // EnergyDec percentage energy cost reads multiplicative ES 0x6dd only.
                case PropertiesId.PropertiesId_EnergyDecPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_EnergyDecPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x6dd, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team attack assist percentage energy cost reads multiplicative ES 0x6e3 and NS
                // 0x6e5.
                case PropertiesId.PropertiesId_TeamAtkAsstPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamAtkAsstPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x6e3, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x6e5, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team defence assist percentage energy cost reads multiplicative ES 0x6e9 and NS
                // 0x6eb.
                case PropertiesId.PropertiesId_TeamDefAsstPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamDefAsstPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x6e9, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x6eb, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team electron assist percentage energy cost reads multiplicative ES 0x6ef and NS
                // 0x6f1.
                case PropertiesId.PropertiesId_TeamElecAsstPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamElecAsstPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x6ef, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x6f1, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Team move assist percentage energy cost reads multiplicative ES 0x6f5 and NS
                // 0x6f7.
                case PropertiesId.PropertiesId_TeamMovAsstPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_TeamMovAsstPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x6f5, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x6f7, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self attack assist percentage energy cost reads NS from the decimal id 80.
                case PropertiesId.PropertiesId_SelfAtkAsstPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfAtkAsstPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(80, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Self range assist percentage energy cost reads NS 0x59.
                case PropertiesId.PropertiesId_SelfRangeAsstPercentageCostEnergy_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_SelfRangeAsstPercentageCostEnergy_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0x59, null);
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // The weapon CPU and power cost cases that follow read only their named _Base
                // value and pass false. Each result therefore tracks its base alone, with every
                // factor fixed.
                case PropertiesId.PropertiesId_RailgunCPUCost_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RailgunCPUCost_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Cannon CPU cost, base only.
                case PropertiesId.PropertiesId_CannonCPUCost_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CannonCPUCost_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Plasma CPU cost, base only.
                case PropertiesId.PropertiesId_PlasmaCPUCost_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_PlasmaCPUCost_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Missile CPU cost, base only.
                case PropertiesId.PropertiesId_MissileCPUCost_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_MissileCPUCost_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Laser CPU cost, base only.
                case PropertiesId.PropertiesId_LaserCPUCost_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_LaserCPUCost_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Drone CPU cost, base only.
                case PropertiesId.PropertiesId_DroneCPUCost_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_DroneCPUCost_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Railgun power cost, base only, with false as the flag.
                case PropertiesId.PropertiesId_RailgunPowerCost_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RailgunPowerCost_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Cannon power cost, base only.
                case PropertiesId.PropertiesId_CannonPowerCost_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CannonPowerCost_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Plasma power cost, base only.
                case PropertiesId.PropertiesId_PlasmaPowerCost_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_PlasmaPowerCost_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Missile power cost, base only.
                case PropertiesId.PropertiesId_MissilePowerCost_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_MissilePowerCost_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Laser power cost, base only.
                case PropertiesId.PropertiesId_LaserPowerCost_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_LaserPowerCost_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Drone power cost, base only, the last of the weapon cost cases.
                case PropertiesId.PropertiesId_DronePowerCost_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_DronePowerCost_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Damage finals are built in two steps. First CalcSourceDamageBaseValue combines
                // weapon damage, an ammo value and an ammo modifier. Then CalcSourceDamageFinal
                // applies the character attack gain, the NPC attack gain, the modifier slots and a
                // shared ED factor. All lookups here pass a null context.
                case PropertiesId.PropertiesId_NormalAttackDamage_Final:
                {
                    // The three base inputs for the normal attack are its weapon damage base, the
                    // raw id 0x1c3 and its ammo damage modifier base. They are read in that
                    // argument order.
                    float sourceDamageBaseValue = Formula.CalcSourceDamageBaseValue(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_NormalAttackWeaponDamage_Base, null), calculater.CalcPropertiesById(0x1c3, null), calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_NormalAttackAmmoDamageModify_Base, null));
                    // CharactorAttackGain_Final is a case further down. It comes from
                    // CharactorAttack_Base and configurable constant 0x78, and every damage final
                    // in this switch reads it.
                    float charAttGainFinal = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CharactorAttackGain_Final, null);
                    // Every damage case reads the NPC attack gain from the same id, 0x92.
                    float npcAttGainBase = calculater.CalcPropertiesById(0x92, null);
                    float sourceDamageAdd_ES = 0f;
                    float sourceDamageAdd_ED = 0f;
                    // For the normal attack the multiplicative ES id (0x1cf) is numerically higher
                    // than the ED id (0x1ce); the slots are assigned as written.
                    float sourceDamageMulti_ES = calculater.CalcPropertiesById(0x1cf, null);
                    float sourceDamageMulti_ED = calculater.CalcPropertiesById(0x1ce, null);
                    float sourceDamage_NS = calculater.CalcPropertiesById(0x1d0, null);
                    float sourceDamage_ND = calculater.CalcPropertiesById(0x1d1, null);
                    // The shared id 0x51a feeds the flag-ship ED slot of every damage final, so
                    // changing what it holds moves all of them at once.
                    float flagShipDamagMulti_ED = calculater.CalcPropertiesById(0x51a, null);
                    return Formula.CalcSourceDamageFinal(sourceDamageBaseValue, charAttGainFinal, npcAttGainBase, sourceDamageAdd_ES, sourceDamageAdd_ED, sourceDamageMulti_ES, sourceDamageMulti_ED, sourceDamage_NS, sourceDamage_ND, flagShipDamagMulti_ED);
                }
                // Railgun damage uses the same two-step build. Its ammo input is 0x21, and its
                // modifiers are multiplicative ES 120, ED 0x69d, NS 0x74c and ND 0x6ae.
                case PropertiesId.PropertiesId_RailgunDamage_Final:
                {
                    float sourceDamageBaseValue = Formula.CalcSourceDamageBaseValue(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RailgunWeaponDamage_Base, null), calculater.CalcPropertiesById(0x21, null), calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RailgunAmmoDamageModify_Base, null));
                    float charAttGainFinal = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CharactorAttackGain_Final, null);
                    float npcAttGainBase = calculater.CalcPropertiesById(0x92, null);
                    float sourceDamageAdd_ES = 0f;
                    float sourceDamageAdd_ED = 0f;
                    float sourceDamageMulti_ES = calculater.CalcPropertiesById(120, null);
                    float sourceDamageMulti_ED = calculater.CalcPropertiesById(0x69d, null);
                    float sourceDamage_NS = calculater.CalcPropertiesById(0x74c, null);
                    float sourceDamage_ND = calculater.CalcPropertiesById(0x6ae, null);
                    float flagShipDamagMulti_ED = calculater.CalcPropertiesById(0x51a, null);
                    return Formula.CalcSourceDamageFinal(sourceDamageBaseValue, charAttGainFinal, npcAttGainBase, sourceDamageAdd_ES, sourceDamageAdd_ED, sourceDamageMulti_ES, sourceDamageMulti_ED, sourceDamage_NS, sourceDamage_ND, flagShipDamagMulti_ED);
                }
                // The NoCache variant starts from the railgun damage final, looked up with a null
                // context, and adds two context-dependent inputs, 0x66c and 0x660. ctx only
                // affects those two extra values.
                case PropertiesId.PropertiesId_RailgunDamage_FinalNoCache:
                    return Formula.CalcSourceDamageFinalNoCache(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RailgunDamage_Final, null), calculater.CalcPropertiesById(0x66c, ctx), calculater.CalcPropertiesById(0x660, ctx));

                // The FrameCache variant uses the same damage final and only the first
                // context-dependent input, 0x66c, leaving out the second one that NoCache also
                // reads.
                case PropertiesId.PropertiesId_RailgunDamage_FinalFrameCache:
                return Formula.CalcSourceDamageFinalFrameCache(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RailgunDamage_Final, null), calculater.CalcPropertiesById(0x66c, ctx));

                // Cannon damage has its NS fixed at 1f and reads its ammo input from 0x549. Its
                // multiplicative pair comes from 0x554 and 0x6a2, and its ND from 0x6b3.
                case PropertiesId.PropertiesId_CannonDamage_Final:
                {
                    float sourceDamageBaseValue = Formula.CalcSourceDamageBaseValue(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CannonWeaponDamage_Base, null), calculater.CalcPropertiesById(0x549, null), calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CannonAmmoDamageModify_Base, null));
                    float charAttGainFinal = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CharactorAttackGain_Final, null);
                    float npcAttGainBase = calculater.CalcPropertiesById(0x92, null);
                    float sourceDamageAdd_ES = 0f;
                    float sourceDamageAdd_ED = 0f;
                    float sourceDamageMulti_ES = calculater.CalcPropertiesById(0x554, null);
                    float sourceDamageMulti_ED = calculater.CalcPropertiesById(0x6a2, null);
                    float sourceDamage_NS = 1f;
                    float sourceDamage_ND = calculater.CalcPropertiesById(0x6b3, null);
                    float flagShipDamagMulti_ED = calculater.CalcPropertiesById(0x51a, null);
                    return Formula.CalcSourceDamageFinal(sourceDamageBaseValue, charAttGainFinal, npcAttGainBase, sourceDamageAdd_ES, sourceDamageAdd_ED, sourceDamageMulti_ES, sourceDamageMulti_ED, sourceDamage_NS, sourceDamage_ND, flagShipDamagMulti_ED);
                }
                // Cannon NoCache damage adds the context-dependent inputs 0x66d and 0x661 to the
                // cannon damage final.
                case PropertiesId.PropertiesId_CannonDamage_FinalNoCache:
                    return Formula.CalcSourceDamageFinalNoCache(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CannonDamage_Final, null), calculater.CalcPropertiesById(0x66d, ctx), calculater.CalcPropertiesById(0x661, ctx));

                // Cannon FrameCache damage adds only 0x66d, read with ctx, to the cannon damage
                // final.
                case PropertiesId.PropertiesId_CannonDamage_FinalFrameCache:
                return Formula.CalcSourceDamageFinalFrameCache(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CannonDamage_Final, null), calculater.CalcPropertiesById(0x66d, ctx));

                // Missile damage has no weapon damage term. The first argument of the base-value
                // step is 0f and the modifier is 1f, so only MissileAmmoDamage_Base varies that
                // step. Its modifiers come from 0x79, 0x69e, 0x74e and 0x6af.
                case PropertiesId.PropertiesId_MissileDamage_Final:
                {
                    float sourceDamageBaseValue = Formula.CalcSourceDamageBaseValue(0f, calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_MissileAmmoDamage_Base, null), 1f);
                    float charAttGainFinal = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CharactorAttackGain_Final, null);
                    float npcAttGainBase = calculater.CalcPropertiesById(0x92, null);
                    float sourceDamageAdd_ES = 0f;
                    float sourceDamageAdd_ED = 0f;
                    float sourceDamageMulti_ES = calculater.CalcPropertiesById(0x79, null);
                    float sourceDamageMulti_ED = calculater.CalcPropertiesById(0x69e, null);
                    float sourceDamage_NS = calculater.CalcPropertiesById(0x74e, null);
                    float sourceDamage_ND = calculater.CalcPropertiesById(0x6af, null);
                    float flagShipDamagMulti_ED = calculater.CalcPropertiesById(0x51a, null);
                    return Formula.CalcSourceDamageFinal(sourceDamageBaseValue, charAttGainFinal, npcAttGainBase, sourceDamageAdd_ES, sourceDamageAdd_ED, sourceDamageMulti_ES, sourceDamageMulti_ED, sourceDamage_NS, sourceDamage_ND, flagShipDamagMulti_ED);
                }
                // Missile NoCache damage combines the missile final with the context-dependent ids
                // 0x66f and 0x663.
                case PropertiesId.PropertiesId_MissileDamage_FinalNoCache:
                return Formula.CalcSourceDamageFinalNoCache(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_MissileDamage_Final, null), calculater.CalcPropertiesById(0x66f, ctx), calculater.CalcPropertiesById(0x663, ctx));

                // Missile FrameCache damage combines the missile final with 0x66f alone.
                case PropertiesId.PropertiesId_MissileDamage_FinalFrameCache:
                return Formula.CalcSourceDamageFinalFrameCache(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_MissileDamage_Final, null), calculater.CalcPropertiesById(0x66f, ctx));

                // Laser damage reads its ammo input from 0x23 and its modifiers from 0x7a, 0x69f,
                // 0x74f and 0x6b0, otherwise matching the railgun shape.
                case PropertiesId.PropertiesId_LaserDamage_Final:
                {
                    float sourceDamageBaseValue = Formula.CalcSourceDamageBaseValue(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_LaserWeaponDamage_Base, null), calculater.CalcPropertiesById(0x23, null), calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_LaserAmmoDamageModify_Base, null));
                    float charAttGainFinal = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CharactorAttackGain_Final, null);
                    float npcAttGainBase = calculater.CalcPropertiesById(0x92, null);
                    float sourceDamageAdd_ES = 0f;
                    float sourceDamageAdd_ED = 0f;
                    float sourceDamageMulti_ES = calculater.CalcPropertiesById(0x7a, null);
                    float sourceDamageMulti_ED = calculater.CalcPropertiesById(0x69f, null);
                    float sourceDamage_NS = calculater.CalcPropertiesById(0x74f, null);
                    float sourceDamage_ND = calculater.CalcPropertiesById(0x6b0, null);
                    float flagShipDamagMulti_ED = calculater.CalcPropertiesById(0x51a, null);
                    return Formula.CalcSourceDamageFinal(sourceDamageBaseValue, charAttGainFinal, npcAttGainBase, sourceDamageAdd_ES, sourceDamageAdd_ED, sourceDamageMulti_ES, sourceDamageMulti_ED, sourceDamage_NS, sourceDamage_ND, flagShipDamagMulti_ED);
                }
                // Laser NoCache damage adds the context-dependent ids 0x670 and 0x664.
                case PropertiesId.PropertiesId_LaserDamage_FinalNoCache:
                return Formula.CalcSourceDamageFinalNoCache(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_LaserDamage_Final, null), calculater.CalcPropertiesById(0x670, ctx), calculater.CalcPropertiesById(0x664, ctx));

                // Laser FrameCache damage adds 0x670 only.
                case PropertiesId.PropertiesId_LaserDamage_FinalFrameCache:
                return Formula.CalcSourceDamageFinalFrameCache(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_LaserDamage_Final, null), calculater.CalcPropertiesById(0x670, ctx));

                // Drone damage, like missile damage, passes 0f and 1f around DroneAmmoDamage_Base
                // in the base-value step. It fixes NS at 1f and reads 0x7c, 0x6a1 and ND 0x6b2.
                case PropertiesId.PropertiesId_DroneDamage_Final:
                {
                    float sourceDamageBaseValue = Formula.CalcSourceDamageBaseValue(0f, calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_DroneAmmoDamage_Base, null), 1f);
                    float charAttGainFinal = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CharactorAttackGain_Final, null);
                    float npcAttGainBase = calculater.CalcPropertiesById(0x92, null);
                    float sourceDamageAdd_ES = 0f;
                    float sourceDamageAdd_ED = 0f;
                    float sourceDamageMulti_ES = calculater.CalcPropertiesById(0x7c, null);
                    float sourceDamageMulti_ED = calculater.CalcPropertiesById(0x6a1, null);
                    float sourceDamage_NS = 1f;
                    float sourceDamage_ND = calculater.CalcPropertiesById(0x6b2, null);
                    float flagShipDamagMulti_ED = calculater.CalcPropertiesById(0x51a, null);
                    return Formula.CalcSourceDamageFinal(sourceDamageBaseValue, charAttGainFinal, npcAttGainBase, sourceDamageAdd_ES, sourceDamageAdd_ED, sourceDamageMulti_ES, sourceDamageMulti_ED, sourceDamage_NS, sourceDamage_ND, flagShipDamagMulti_ED);
                }
                // Drone NoCache damage adds the context-dependent ids 0x671 and 0x665.
                case PropertiesId.PropertiesId_DroneDamage_FinalNoCache:
                return Formula.CalcSourceDamageFinalNoCache(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_DroneDamage_Final, null), calculater.CalcPropertiesById(0x671, ctx), calculater.CalcPropertiesById(0x665, ctx));

                // Drone FrameCache damage adds 0x671 only.
                case PropertiesId.PropertiesId_DroneDamage_FinalFrameCache:
                return Formula.CalcSourceDamageFinalFrameCache(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_DroneDamage_Final, null), calculater.CalcPropertiesById(0x671, ctx));

                // Plasma damage reads its ammo input from 0x26 and its modifiers from 0x7b, 0x6a0,
                // 0x74d and 0x6b1.
                case PropertiesId.PropertiesId_PlasmaDamage_Final:
                {
                    float sourceDamageBaseValue = Formula.CalcSourceDamageBaseValue(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_PlasmaWeaponDamage_Base, null), calculater.CalcPropertiesById(0x26, null), calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_PlasmaAmmoDamageModify_Base, null));
                    float charAttGainFinal = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CharactorAttackGain_Final, null);
                    float npcAttGainBase = calculater.CalcPropertiesById(0x92, null);
                    float sourceDamageAdd_ES = 0f;
                    float sourceDamageAdd_ED = 0f;
                    float sourceDamageMulti_ES = calculater.CalcPropertiesById(0x7b, null);
                    float sourceDamageMulti_ED = calculater.CalcPropertiesById(0x6a0, null);
                    float sourceDamage_NS = calculater.CalcPropertiesById(0x74d, null);
                    float sourceDamage_ND = calculater.CalcPropertiesById(0x6b1, null);
                    float flagShipDamagMulti_ED = calculater.CalcPropertiesById(0x51a, null);
                    return Formula.CalcSourceDamageFinal(sourceDamageBaseValue, charAttGainFinal, npcAttGainBase, sourceDamageAdd_ES, sourceDamageAdd_ED, sourceDamageMulti_ES, sourceDamageMulti_ED, sourceDamage_NS, sourceDamage_ND, flagShipDamagMulti_ED);
                }
                // Plasma NoCache damage adds the context-dependent ids 0x66e and 0x662.
                case PropertiesId.PropertiesId_PlasmaDamage_FinalNoCache:
                return Formula.CalcSourceDamageFinalNoCache(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_PlasmaDamage_Final, null), calculater.CalcPropertiesById(0x66e, ctx), calculater.CalcPropertiesById(0x662, ctx));

                // Plasma FrameCache damage adds 0x66e only.
                case PropertiesId.PropertiesId_PlasmaDamage_FinalFrameCache:
                return Formula.CalcSourceDamageFinalFrameCache(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_PlasmaDamage_Final, null), calculater.CalcPropertiesById(0x66e, ctx));

                // Equip damage skips CalcSourceDamageBaseValue and feeds EquipDamage_Base straight
                // in as the source base. Only multiplicative ED (0x685) is looked up among the
                // modifiers; the other modifier slots are fixed.
                case PropertiesId.PropertiesId_EquipDamage_Final:
                {
                    float sourceDamageBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_EquipDamage_Base, null);
                    float charAttGainFinal = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CharactorAttackGain_Final, null);
                    float npcAttGainBase = calculater.CalcPropertiesById(0x92, null);
                    float sourceDamageAdd_ES = 0f;
                    float sourceDamageAdd_ED = 0f;
                    float sourceDamageMulti_ES = 0f;
                    float sourceDamageMulti_ED = calculater.CalcPropertiesById(0x685, null);
                    float sourceDamage_NS = 1f;
                    float sourceDamage_ND = 1f;
                    float flagShipDamagMulti_ED = calculater.CalcPropertiesById(0x51a, null);
                    return Formula.CalcSourceDamageFinal(sourceDamageBaseValue, charAttGainFinal, npcAttGainBase, sourceDamageAdd_ES, sourceDamageAdd_ED, sourceDamageMulti_ES, sourceDamageMulti_ED, sourceDamage_NS, sourceDamage_ND, flagShipDamagMulti_ED);
                }
                // Equip NoCache damage adds the context-dependent ids 0x694 and 0x693. Their order
                // is descending, unlike the weapon cases.
                case PropertiesId.PropertiesId_EquipDamage_FinalNoCache:
                return Formula.CalcSourceDamageFinalNoCache(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_EquipDamage_Final, null), calculater.CalcPropertiesById(0x694, ctx), calculater.CalcPropertiesById(0x693, ctx));

                // Equip FrameCache damage adds 0x694 only.
                case PropertiesId.PropertiesId_EquipDamage_FinalFrameCache:
                return Formula.CalcSourceDamageFinalFrameCache(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_EquipDamage_Final, null), calculater.CalcPropertiesById(0x694, ctx));

                // Critical chance finals use CalcCriticalFinal and read only the additive ES and
                // ED pair on top of the base. For the normal attack these are 0x1c0 and 0x1bf;
                // both multiplicative slots are 0f and NS and ND are 1f.
                case PropertiesId.PropertiesId_NormalAttackCritical_Final:
                {
                    float criticalBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_NormalAttackCritical_Base, null);
                    float criticalAdd_ES = calculater.CalcPropertiesById(0x1c0, null);
                    float criticalAdd_ED = calculater.CalcPropertiesById(0x1bf, null);
                    float criticalMulti_ES = 0f;
                    float criticalMulti_ED = 0f;
                    float critical_NS = 1f;
                    float critical_ND = 1f;
                    return Formula.CalcCriticalFinal(criticalBaseValue, criticalAdd_ES, criticalAdd_ED, criticalMulti_ES, criticalMulti_ED, critical_NS, critical_ND);
                }
                // Railgun critical chance reads additive ES from id 11 and additive ED from id 6.
                case PropertiesId.PropertiesId_RailgunCritical_Final:
                {
                    float criticalBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RailgunCritical_Base, null);
                    float criticalAdd_ES = calculater.CalcPropertiesById(11, null);
                    float criticalAdd_ED = calculater.CalcPropertiesById(6, null);
                    float criticalMulti_ES = 0f;
                    float criticalMulti_ED = 0f;
                    float critical_NS = 1f;
                    float critical_ND = 1f;
                    return Formula.CalcCriticalFinal(criticalBaseValue, criticalAdd_ES, criticalAdd_ED, criticalMulti_ES, criticalMulti_ED, critical_NS, critical_ND);
                }
                // Cannon critical chance fixes additive ES at 0f and reads only additive ED, from
                // 0x544.
                case PropertiesId.PropertiesId_CannonCritical_Final:
                {
                    float criticalBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CannonCritical_Base, null);
                    float criticalAdd_ES = 0f;
                    float criticalAdd_ED = calculater.CalcPropertiesById(0x544, null);
                    float criticalMulti_ES = 0f;
                    float criticalMulti_ED = 0f;
                    float critical_NS = 1f;
                    float critical_ND = 1f;
                    return Formula.CalcCriticalFinal(criticalBaseValue, criticalAdd_ES, criticalAdd_ED, criticalMulti_ES, criticalMulti_ED, critical_NS, critical_ND);
                }
                // Missile critical chance reads additive ES 12 and ED 7.
                case PropertiesId.PropertiesId_MissileCritical_Final:
                {
                    float criticalBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_MissileCritical_Base, null);
                    float criticalAdd_ES = calculater.CalcPropertiesById(12, null);
                    float criticalAdd_ED = calculater.CalcPropertiesById(7, null);
                    float criticalMulti_ES = 0f;
                    float criticalMulti_ED = 0f;
                    float critical_NS = 1f;
                    float critical_ND = 1f;
                    return Formula.CalcCriticalFinal(criticalBaseValue, criticalAdd_ES, criticalAdd_ED, criticalMulti_ES, criticalMulti_ED, critical_NS, critical_ND);
                }
                // Laser critical chance reads additive ES 13 and ED 8.
                case PropertiesId.PropertiesId_LaserCritical_Final:
                {
                    float criticalBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_LaserCritical_Base, null);
                    float criticalAdd_ES = calculater.CalcPropertiesById(13, null);
                    float criticalAdd_ED = calculater.CalcPropertiesById(8, null);
                    float criticalMulti_ES = 0f;
                    float criticalMulti_ED = 0f;
                    float critical_NS = 1f;
                    float critical_ND = 1f;
                    return Formula.CalcCriticalFinal(criticalBaseValue, criticalAdd_ES, criticalAdd_ED, criticalMulti_ES, criticalMulti_ED, critical_NS, critical_ND);
                }
                // Drone critical chance reads additive ES 15 and ED 10.
                case PropertiesId.PropertiesId_DroneCritical_Final:
                {
                    float criticalBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_DroneCritical_Base, null);
                    float criticalAdd_ES = calculater.CalcPropertiesById(15, null);
                    float criticalAdd_ED = calculater.CalcPropertiesById(10, null);
                    float criticalMulti_ES = 0f;
                    float criticalMulti_ED = 0f;
                    float critical_NS = 1f;
                    float critical_ND = 1f;
                    return Formula.CalcCriticalFinal(criticalBaseValue, criticalAdd_ES, criticalAdd_ED, criticalMulti_ES, criticalMulti_ED, critical_NS, critical_ND);
                }
                // Plasma critical chance reads additive ES 14 and ED 9, ids that sit between
                // laser's and drone's.
                case PropertiesId.PropertiesId_PlasmaCritical_Final:
                {
                    float criticalBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_PlasmaCritical_Base, null);
                    float criticalAdd_ES = calculater.CalcPropertiesById(14, null);
                    float criticalAdd_ED = calculater.CalcPropertiesById(9, null);
                    float criticalMulti_ES = 0f;
                    float criticalMulti_ED = 0f;
                    float critical_NS = 1f;
                    float critical_ND = 1f;
                    return Formula.CalcCriticalFinal(criticalBaseValue, criticalAdd_ES, criticalAdd_ED, criticalMulti_ES, criticalMulti_ED, critical_NS, critical_ND);
                }
                // Critical damage ratio finals use CalcCriticalDamageRatioFinal with only the
                // additive pair looked up. For the normal attack, additive ES is 0x69c and
                // additive ED is 450 (decimal).
                case PropertiesId.PropertiesId_NormalAttackCriticalDamageRatio_Final:
                {
                    float criticalDamageRatioBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_NormalAttackCriticalDamageRatio_Base, null);
                    float criticalDamageRatioAdd_ES = calculater.CalcPropertiesById(0x69c, null);
                    float criticalDamageRatioAdd_ED = calculater.CalcPropertiesById(450, null);
                    float criticalDamageRatioMulti_ES = 0f;
                    float criticalDamageRatioMulti_ED = 0f;
                    float criticalDamageRatio_NS = 1f;
                    float criticalDamageRatio_ND = 1f;
                    return Formula.CalcCriticalDamageRatioFinal(criticalDamageRatioBaseValue, criticalDamageRatioAdd_ES, criticalDamageRatioAdd_ED, criticalDamageRatioMulti_ES, criticalDamageRatioMulti_ED, criticalDamageRatio_NS, criticalDamageRatio_ND);
                }
                // Railgun critical damage ratio reads additive ES 0x1a and ED 0x15.
                case PropertiesId.PropertiesId_RailgunCriticalDamageRatio_Final:
                {
                    float criticalDamageRatioBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RailgunCriticalDamageRatio_Base, null);
                    float criticalDamageRatioAdd_ES = calculater.CalcPropertiesById(0x1a, null);
                    float criticalDamageRatioAdd_ED = calculater.CalcPropertiesById(0x15, null);
                    float criticalDamageRatioMulti_ES = 0f;
                    float criticalDamageRatioMulti_ED = 0f;
                    float criticalDamageRatio_NS = 1f;
                    float criticalDamageRatio_ND = 1f;
                    return Formula.CalcCriticalDamageRatioFinal(criticalDamageRatioBaseValue, criticalDamageRatioAdd_ES, criticalDamageRatioAdd_ED, criticalDamageRatioMulti_ES, criticalDamageRatioMulti_ED, criticalDamageRatio_NS, criticalDamageRatio_ND);
                }
                // Cannon critical damage ratio fixes additive ES at 0f and reads additive ED
                // 0x547.
                case PropertiesId.PropertiesId_CannonCriticalDamageRatio_Final:
                {
                    float criticalDamageRatioBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CannonCriticalDamageRatio_Base, null);
                    float criticalDamageRatioAdd_ES = 0f;
                    float criticalDamageRatioAdd_ED = calculater.CalcPropertiesById(0x547, null);
                    float criticalDamageRatioMulti_ES = 0f;
                    float criticalDamageRatioMulti_ED = 0f;
                    float criticalDamageRatio_NS = 1f;
                    float criticalDamageRatio_ND = 1f;
                    return Formula.CalcCriticalDamageRatioFinal(criticalDamageRatioBaseValue, criticalDamageRatioAdd_ES, criticalDamageRatioAdd_ED, criticalDamageRatioMulti_ES, criticalDamageRatioMulti_ED, criticalDamageRatio_NS, criticalDamageRatio_ND);
                }
                // Missile critical damage ratio reads additive ES 0x1b and ED 0x16.
                case PropertiesId.PropertiesId_MissileCriticalDamageRatio_Final:
                {
                    float criticalDamageRatioBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_MissileCriticalDamageRatio_Base, null);
                    float criticalDamageRatioAdd_ES = calculater.CalcPropertiesById(0x1b, null);
                    float criticalDamageRatioAdd_ED = calculater.CalcPropertiesById(0x16, null);
                    float criticalDamageRatioMulti_ES = 0f;
                    float criticalDamageRatioMulti_ED = 0f;
                    float criticalDamageRatio_NS = 1f;
                    float criticalDamageRatio_ND = 1f;
                    return Formula.CalcCriticalDamageRatioFinal(criticalDamageRatioBaseValue, criticalDamageRatioAdd_ES, criticalDamageRatioAdd_ED, criticalDamageRatioMulti_ES, criticalDamageRatioMulti_ED, criticalDamageRatio_NS, criticalDamageRatio_ND);
                }
                // Laser critical damage ratio reads additive ES 0x1c and ED 0x17.
                case PropertiesId.PropertiesId_LaserCriticalDamageRatio_Final:
                {
                    float criticalDamageRatioBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_LaserCriticalDamageRatio_Base, null);
                    float criticalDamageRatioAdd_ES = calculater.CalcPropertiesById(0x1c, null);
                    float criticalDamageRatioAdd_ED = calculater.CalcPropertiesById(0x17, null);
                    float criticalDamageRatioMulti_ES = 0f;
                    float criticalDamageRatioMulti_ED = 0f;
                    float criticalDamageRatio_NS = 1f;
                    float criticalDamageRatio_ND = 1f;
                    return Formula.CalcCriticalDamageRatioFinal(criticalDamageRatioBaseValue, criticalDamageRatioAdd_ES, criticalDamageRatioAdd_ED, criticalDamageRatioMulti_ES, criticalDamageRatioMulti_ED, criticalDamageRatio_NS, criticalDamageRatio_ND);
                }
                // Drone critical damage ratio reads additive ES from the decimal id 30 and ED from
                // 0x19.
                case PropertiesId.PropertiesId_DroneCriticalDamageRatio_Final:
                {
                    float criticalDamageRatioBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_DroneCriticalDamageRatio_Base, null);
                    float criticalDamageRatioAdd_ES = calculater.CalcPropertiesById(30, null);
                    float criticalDamageRatioAdd_ED = calculater.CalcPropertiesById(0x19, null);
                    float criticalDamageRatioMulti_ES = 0f;
                    float criticalDamageRatioMulti_ED = 0f;
                    float criticalDamageRatio_NS = 1f;
                    float criticalDamageRatio_ND = 1f;
                    return Formula.CalcCriticalDamageRatioFinal(criticalDamageRatioBaseValue, criticalDamageRatioAdd_ES, criticalDamageRatioAdd_ED, criticalDamageRatioMulti_ES, criticalDamageRatioMulti_ED, criticalDamageRatio_NS, criticalDamageRatio_ND);
                }
                // Plasma critical damage ratio reads additive ES 0x1d and ED 0x18.
                case PropertiesId.PropertiesId_PlasmaCriticalDamageRatio_Final:
                {
                    float criticalDamageRatioBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_PlasmaCriticalDamageRatio_Base, null);
                    float criticalDamageRatioAdd_ES = calculater.CalcPropertiesById(0x1d, null);
                    float criticalDamageRatioAdd_ED = calculater.CalcPropertiesById(0x18, null);
                    float criticalDamageRatioMulti_ES = 0f;
                    float criticalDamageRatioMulti_ED = 0f;
                    float criticalDamageRatio_NS = 1f;
                    float criticalDamageRatio_ND = 1f;
                    return Formula.CalcCriticalDamageRatioFinal(criticalDamageRatioBaseValue, criticalDamageRatioAdd_ES, criticalDamageRatioAdd_ED, criticalDamageRatioMulti_ES, criticalDamageRatioMulti_ED, criticalDamageRatio_NS, criticalDamageRatio_ND);
                }
                // Shield resist finals pass base, ES, ED, NS and ND to CalcDamageResistFinal, with
                // NS fixed at 1f. For heat these come from 0x3a, 0x43, 0x40 and ND 0x3d.
                case PropertiesId.PropertiesId_ShipShieldHeatDamageResist_Final:
                {
                    float damageResistBase = calculater.CalcPropertiesById(0x3a, null);
                    float damageResist_ES = calculater.CalcPropertiesById(0x43, null);
                    float damageResist_ED = calculater.CalcPropertiesById(0x40, null);
                    float damageResist_NS = 1f;
                    float damageResist_ND = calculater.CalcPropertiesById(0x3d, null);
                    return Formula.CalcDamageResistFinal(damageResistBase, damageResist_ES, damageResist_ED, damageResist_NS, damageResist_ND);
                }
                // Shield kinetic resist reads 0x3b, 0x44, 0x41 and ND 0x3e, each one above the
                // heat id in its slot.
                case PropertiesId.PropertiesId_ShipShieldKineticDamageResist_Final:
                {
                    float damageResistBase = calculater.CalcPropertiesById(0x3b, null);
                    float damageResist_ES = calculater.CalcPropertiesById(0x44, null);
                    float damageResist_ED = calculater.CalcPropertiesById(0x41, null);
                    float damageResist_NS = 1f;
                    float damageResist_ND = calculater.CalcPropertiesById(0x3e, null);
                    return Formula.CalcDamageResistFinal(damageResistBase, damageResist_ES, damageResist_ED, damageResist_NS, damageResist_ND);
                }
                // Shield electric resist reads 60 (decimal), 0x45, 0x42 and ND 0x3f.
                case PropertiesId.PropertiesId_ShipShieldElectricDamageResist_Final:
                {
                    float damageResistBase = calculater.CalcPropertiesById(60, null);
                    float damageResist_ES = calculater.CalcPropertiesById(0x45, null);
                    float damageResist_ED = calculater.CalcPropertiesById(0x42, null);
                    float damageResist_NS = 1f;
                    float damageResist_ND = calculater.CalcPropertiesById(0x3f, null);
                    return Formula.CalcDamageResistFinal(damageResistBase, damageResist_ES, damageResist_ED, damageResist_NS, damageResist_ND);
                }
                // The resist FrameCache variants combine the resist final with one more value
                // through CalcDamageResistFinalFramCache. Unlike the damage FrameCache cases, they
                // pass null rather than ctx for that extra lookup. For heat the extra id is 0x678.
                case PropertiesId.PropertiesId_ShipShieldHeatDamageResist_FinalFrameCache:
                    return Formula.CalcDamageResistFinalFramCache(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShipShieldHeatDamageResist_Final, null), calculater.CalcPropertiesById(0x678, null));

                // Shield kinetic resist FrameCache adds id 0x679, also read with a null context.
                case PropertiesId.PropertiesId_ShipShieldKineticDamageResist_FinalFrameCache:
                    return Formula.CalcDamageResistFinalFramCache(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShipShieldKineticDamageResist_Final, null), calculater.CalcPropertiesById(0x679, null));

                // Shield electric resist FrameCache adds id 0x67a.
                case PropertiesId.PropertiesId_ShipShieldElectricDamageResist_FinalFrameCache:
                    return Formula.CalcDamageResistFinalFramCache(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShipShieldElectricDamageResist_Final, null), calculater.CalcPropertiesById(0x67a, null));

                // Armor resist finals fix ES at 1f instead of reading it, while shield resists
                // look ES up. For heat they read base 70 (decimal), ED 0x4c and ND 0x49.
                case PropertiesId.PropertiesId_ShipArmorHeatDamageResist_Final:
                {
                    float damageResistBase = calculater.CalcPropertiesById(70, null);
                    float damageResist_ES = 1f;
                    float damageResist_ED = calculater.CalcPropertiesById(0x4c, null);
                    float damageResist_NS = 1f;
                    float damageResist_ND = calculater.CalcPropertiesById(0x49, null);
                    return Formula.CalcDamageResistFinal(damageResistBase, damageResist_ES, damageResist_ED, damageResist_NS, damageResist_ND);
                }
                // Armor kinetic resist reads base 0x47, ED 0x4d and ND 0x4a.
                case PropertiesId.PropertiesId_ShipArmorKineticDamageResist_Final:
                {
                    float damageResistBase = calculater.CalcPropertiesById(0x47, null);
                    float damageResist_ES = 1f;
                    float damageResist_ED = calculater.CalcPropertiesById(0x4d, null);
                    float damageResist_NS = 1f;
                    float damageResist_ND = calculater.CalcPropertiesById(0x4a, null);
                    return Formula.CalcDamageResistFinal(damageResistBase, damageResist_ES, damageResist_ED, damageResist_NS, damageResist_ND);
                }
                // Armor electric resist reads base 0x48, ED 0x4e and ND 0x4b. The armor cases have
                // no FrameCache variants in this switch.
                case PropertiesId.PropertiesId_ShipArmorElectricDamageResist_Final:
                {
                    float damageResistBase = calculater.CalcPropertiesById(0x48, null);
                    float damageResist_ES = 1f;
                    float damageResist_ED = calculater.CalcPropertiesById(0x4e, null);
                    float damageResist_NS = 1f;
                    float damageResist_ND = calculater.CalcPropertiesById(0x4b, null);
                    return Formula.CalcDamageResistFinal(damageResistBase, damageResist_ES, damageResist_ED, damageResist_NS, damageResist_ND);
                }
                // Real damage finals have no base value. CalcSourceRealDamageFinal receives a
                // fixed 0f additive ES and the additive ED from 0x55 for heat.
                case PropertiesId.PropertiesId_HeatRealDamage_Final:
                {
                    float sourceRealDamageAdd_ES = 0f;
                    float sourceRealDamageAdd_ED = calculater.CalcPropertiesById(0x55, null);
                    return Formula.CalcSourceRealDamageFinal(sourceRealDamageAdd_ES, sourceRealDamageAdd_ED);
                }
                // Kinetic real damage reads additive ED 0x56.
                case PropertiesId.PropertiesId_KineticRealDamage_Final:
                {
                    float sourceRealDamageAdd_ES = 0f;
                    float sourceRealDamageAdd_ED = calculater.CalcPropertiesById(0x56, null);
                    return Formula.CalcSourceRealDamageFinal(sourceRealDamageAdd_ES, sourceRealDamageAdd_ED);
                }
                // Electric real damage reads additive ED 0x57.
                case PropertiesId.PropertiesId_ElectricRealDamage_Final:
                {
                    float sourceRealDamageAdd_ES = 0f;
                    float sourceRealDamageAdd_ED = calculater.CalcPropertiesById(0x57, null);
                    return Formula.CalcSourceRealDamageFinal(sourceRealDamageAdd_ES, sourceRealDamageAdd_ED);
                }
                // Real damage reduction reads its reduce pair from 0x5b (ES) and 90 (decimal, ED),
                // fixes the real-damage ES input at 1f, and reads the real-damage ED input from
                // 0x58.
                case PropertiesId.PropertiesId_RealDamageReduce_Final:
                {
                    float realDamageReduce_ES = calculater.CalcPropertiesById(0x5b, null);
                    float realDamageReduce_ED = calculater.CalcPropertiesById(90, null);
                    float realDamage_ES = 1f;
                    float realDamage_ED = calculater.CalcPropertiesById(0x58, null);
                    return Formula.CalcRealDamageReduceFinal(realDamageReduce_ES, realDamageReduce_ED, realDamage_ES, realDamage_ED);
                }
                // Hit finals read only the base and pass fixed modifiers. The normal attack shares
                // CalcRailgunPlasmaHitFinal with the railgun, cannon and plasma cases.
                case PropertiesId.PropertiesId_NormalAttackHit_Final:
                {
                    float hitBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_NormalAttackHit_Base, null);
                    float hitMulti_ES = 0f;
                    float hitMulti_ED = 0f;
                    float hit_NS = 1f;
                    float hit_ND = 1f;
                    return Formula.CalcRailgunPlasmaHitFinal(hitBaseValue, hitMulti_ES, hitMulti_ED, hit_NS, hit_ND);
                }
                // Railgun hit uses CalcRailgunPlasmaHitFinal with its base only.
                case PropertiesId.PropertiesId_RailgunHit_Final:
                {
                    float hitBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RailgunHit_Base, null);
                    float hitMulti_ES = 0f;
                    float hitMulti_ED = 0f;
                    float hit_NS = 1f;
                    float hit_ND = 1f;
                    return Formula.CalcRailgunPlasmaHitFinal(hitBaseValue, hitMulti_ES, hitMulti_ED, hit_NS, hit_ND);
                }
                // Cannon hit also uses CalcRailgunPlasmaHitFinal. Moving the cannon to another hit
                // formula means changing this call.
                case PropertiesId.PropertiesId_CannonHit_Final:
                {
                    float hitBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CannonHit_Base, null);
                    float hitMulti_ES = 0f;
                    float hitMulti_ED = 0f;
                    float hit_NS = 1f;
                    float hit_ND = 1f;
                    return Formula.CalcRailgunPlasmaHitFinal(hitBaseValue, hitMulti_ES, hitMulti_ED, hit_NS, hit_ND);
                }
                // Missile hit is routed to its own CalcMissileHitFinal; the inputs are still base
                // only.
                case PropertiesId.PropertiesId_MissileHit_Final:
                {
                    float hitBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_MissileHit_Base, null);
                    float hitMulti_ES = 0f;
                    float hitMulti_ED = 0f;
                    float hit_NS = 1f;
                    float hit_ND = 1f;
                    return Formula.CalcMissileHitFinal(hitBaseValue, hitMulti_ES, hitMulti_ED, hit_NS, hit_ND);
                }
                // Drone hit uses CalcDroneHitFinal, again from its base alone.
                case PropertiesId.PropertiesId_DroneHit_Final:
                {
                    float hitBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_DroneHit_Base, null);
                    float hitMulti_ES = 0f;
                    float hitMulti_ED = 0f;
                    float hit_NS = 1f;
                    float hit_ND = 1f;
                    return Formula.CalcDroneHitFinal(hitBaseValue, hitMulti_ES, hitMulti_ED, hit_NS, hit_ND);
                }
                // Plasma hit uses CalcRailgunPlasmaHitFinal with its base only.
                case PropertiesId.PropertiesId_PlasmaHit_Final:
                {
                    float hitBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_PlasmaHit_Base, null);
                    float hitMulti_ES = 0f;
                    float hitMulti_ED = 0f;
                    float hit_NS = 1f;
                    float hit_ND = 1f;
                    return Formula.CalcRailgunPlasmaHitFinal(hitBaseValue, hitMulti_ES, hitMulti_ED, hit_NS, hit_ND);
                }
                // Max fire range finals pass eight inputs to CalcMaxFireRangeFinal, including an
                // ammo range modifier. The normal attack reads additive ES 0x1de, the
                // multiplicative pair 0x632 and 0x633 and NS 0x1df, and fixes additive ED at 0f
                // and ND at 1f.
                case PropertiesId.PropertiesId_NormalAttackMaxFireRange_Final:
                {
                    float maxFireRangeBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_NormalAttackMaxFireRange_Base, null);
                    float ammoMaxFireRangeModify = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_NormalAttackAmmoMaxFireRangeModify_Base, null);
                    float maxFireRangeAdd_ES = calculater.CalcPropertiesById(0x1de, null);
                    float maxFireRangeAdd_ED = 0f;
                    float maxFireRangeMulti_ES = calculater.CalcPropertiesById(0x632, null);
                    float maxFireRangeMulti_ED = calculater.CalcPropertiesById(0x633, null);
                    float maxFireRange_NS = calculater.CalcPropertiesById(0x1df, null);
                    float maxFireRange_ND = 1f;
                    return Formula.CalcMaxFireRangeFinal(maxFireRangeBaseValue, ammoMaxFireRangeModify, maxFireRangeAdd_ES, maxFireRangeAdd_ED, maxFireRangeMulti_ES, maxFireRangeMulti_ED, maxFireRange_NS, maxFireRange_ND);
                }
                // Railgun max fire range reads every modifier slot: additive ES 190 and ED 0xc3,
                // multiplicative 0x626 and 0x627, NS 200 and ND 0xcd.
                case PropertiesId.PropertiesId_RailgunMaxFireRange_Final:
                {
                    float maxFireRangeBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RailgunMaxFireRange_Base, null);
                    float ammoMaxFireRangeModify = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RailgunAmmoMaxFireRangeModify_Base, null);
                    float maxFireRangeAdd_ES = calculater.CalcPropertiesById(190, null);
                    float maxFireRangeAdd_ED = calculater.CalcPropertiesById(0xc3, null);
                    float maxFireRangeMulti_ES = calculater.CalcPropertiesById(0x626, null);
                    float maxFireRangeMulti_ED = calculater.CalcPropertiesById(0x627, null);
                    float maxFireRange_NS = calculater.CalcPropertiesById(200, null);
                    float maxFireRange_ND = calculater.CalcPropertiesById(0xcd, null);
                    return Formula.CalcMaxFireRangeFinal(maxFireRangeBaseValue, ammoMaxFireRangeModify, maxFireRangeAdd_ES, maxFireRangeAdd_ED, maxFireRangeMulti_ES, maxFireRangeMulti_ED, maxFireRange_NS, maxFireRange_ND);
                }
                // Cannon max fire range reads the additive pair 0x562 and 0x563, the
                // multiplicative pair 0x630 and 0x631 and NS 0x564. ND is fixed at 1f.
                case PropertiesId.PropertiesId_CannonMaxFireRange_Final:
                {
                    float maxFireRangeBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CannonMaxFireRange_Base, null);
                    float ammoMaxFireRangeModify = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CannonAmmoMaxFireRangeModify_Base, null);
                    float maxFireRangeAdd_ES = calculater.CalcPropertiesById(0x562, null);
                    float maxFireRangeAdd_ED = calculater.CalcPropertiesById(0x563, null);
                    float maxFireRangeMulti_ES = calculater.CalcPropertiesById(0x630, null);
                    float maxFireRangeMulti_ED = calculater.CalcPropertiesById(0x631, null);
                    float maxFireRange_NS = calculater.CalcPropertiesById(0x564, null);
                    float maxFireRange_ND = 1f;
                    return Formula.CalcMaxFireRangeFinal(maxFireRangeBaseValue, ammoMaxFireRangeModify, maxFireRangeAdd_ES, maxFireRangeAdd_ED, maxFireRangeMulti_ES, maxFireRangeMulti_ED, maxFireRange_NS, maxFireRange_ND);
                }
                // Plasma max fire range reads all slots: 0xc1, 0xc6, 0x62c, 0x62d, 0xcb and 0xd0.
                case PropertiesId.PropertiesId_PlasmaMaxFireRange_Final:
                {
                    float maxFireRangeBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_PlasmaMaxFireRange_Base, null);
                    float ammoMaxFireRangeModify = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_PlasmaAmmoMaxFireRangeModify_Base, null);
                    float maxFireRangeAdd_ES = calculater.CalcPropertiesById(0xc1, null);
                    float maxFireRangeAdd_ED = calculater.CalcPropertiesById(0xc6, null);
                    float maxFireRangeMulti_ES = calculater.CalcPropertiesById(0x62c, null);
                    float maxFireRangeMulti_ED = calculater.CalcPropertiesById(0x62d, null);
                    float maxFireRange_NS = calculater.CalcPropertiesById(0xcb, null);
                    float maxFireRange_ND = calculater.CalcPropertiesById(0xd0, null);
                    return Formula.CalcMaxFireRangeFinal(maxFireRangeBaseValue, ammoMaxFireRangeModify, maxFireRangeAdd_ES, maxFireRangeAdd_ED, maxFireRangeMulti_ES, maxFireRangeMulti_ED, maxFireRange_NS, maxFireRange_ND);
                }
                // Missile max fire range fixes the ammo modifier at 0f instead of reading one. Its
                // other slots come from 0xbf, 0xc4, 0x628, 0x629, 0xc9 and 0xce.
                case PropertiesId.PropertiesId_MissileMaxFireRange_Final:
                {
                    float maxFireRangeBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_MissileMaxFireRange_Base, null);
                    float ammoMaxFireRangeModify = 0f;
                    float maxFireRangeAdd_ES = calculater.CalcPropertiesById(0xbf, null);
                    float maxFireRangeAdd_ED = calculater.CalcPropertiesById(0xc4, null);
                    float maxFireRangeMulti_ES = calculater.CalcPropertiesById(0x628, null);
                    float maxFireRangeMulti_ED = calculater.CalcPropertiesById(0x629, null);
                    float maxFireRange_NS = calculater.CalcPropertiesById(0xc9, null);
                    float maxFireRange_ND = calculater.CalcPropertiesById(0xce, null);
                    return Formula.CalcMaxFireRangeFinal(maxFireRangeBaseValue, ammoMaxFireRangeModify, maxFireRangeAdd_ES, maxFireRangeAdd_ED, maxFireRangeMulti_ES, maxFireRangeMulti_ED, maxFireRange_NS, maxFireRange_ND);
                }
                // Laser max fire range reads its ammo modifier base plus 0xc0, 0xc5, 0x62a, 0x62b,
                // 0xca and 0xcf.
                case PropertiesId.PropertiesId_LaserMaxFireRange_Final:
                {
                    float maxFireRangeBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_LaserMaxFireRange_Base, null);
                    float ammoMaxFireRangeModify = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_LaserAmmoMaxFireRangeModify_Base, null);
                    float maxFireRangeAdd_ES = calculater.CalcPropertiesById(0xc0, null);
                    float maxFireRangeAdd_ED = calculater.CalcPropertiesById(0xc5, null);
                    float maxFireRangeMulti_ES = calculater.CalcPropertiesById(0x62a, null);
                    float maxFireRangeMulti_ED = calculater.CalcPropertiesById(0x62b, null);
                    float maxFireRange_NS = calculater.CalcPropertiesById(0xca, null);
                    float maxFireRange_ND = calculater.CalcPropertiesById(0xcf, null);
                    return Formula.CalcMaxFireRangeFinal(maxFireRangeBaseValue, ammoMaxFireRangeModify, maxFireRangeAdd_ES, maxFireRangeAdd_ED, maxFireRangeMulti_ES, maxFireRangeMulti_ED, maxFireRange_NS, maxFireRange_ND);
                }
                // The drone control range reuses CalcMaxFireRangeFinal. It reads its ammo modifier
                // from the raw id 0xbd and its slots from 0xc2, 0xc7, 0x62e, 0x62f, 0xcc and 0xd1.
                case PropertiesId.PropertiesId_DroneAmmoControlRange_Final:
                {
                    float maxFireRangeBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_DroneAmmoControlRange_Base, null);
                    float ammoMaxFireRangeModify = calculater.CalcPropertiesById(0xbd, null);
                    float maxFireRangeAdd_ES = calculater.CalcPropertiesById(0xc2, null);
                    float maxFireRangeAdd_ED = calculater.CalcPropertiesById(0xc7, null);
                    float maxFireRangeMulti_ES = calculater.CalcPropertiesById(0x62e, null);
                    float maxFireRangeMulti_ED = calculater.CalcPropertiesById(0x62f, null);
                    float maxFireRange_NS = calculater.CalcPropertiesById(0xcc, null);
                    float maxFireRange_ND = calculater.CalcPropertiesById(0xd1, null);
                    return Formula.CalcMaxFireRangeFinal(maxFireRangeBaseValue, ammoMaxFireRangeModify, maxFireRangeAdd_ES, maxFireRangeAdd_ED, maxFireRangeMulti_ES, maxFireRangeMulti_ED, maxFireRange_NS, maxFireRange_ND);
                }
                // Drone life duration passes its base and a modifier base to
                // CalcDroneFightDurationFinal, reads NS 0xd4, and fixes every other slot.
                case PropertiesId.PropertiesId_DroneLifeDuration_Final:
                {
                    float droneFightDurationBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_DroneLifeDuration_Base, null);
                    float droneFightDurationModify = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_DroneLifeDurationModify_Base, null);
                    float droneFightDurationAdd_ES = 0f;
                    float droneFightDurationAdd_ED = 0f;
                    float droneFightDurationMulti_ES = 0f;
                    float droneFightDurationMulti_ED = 0f;
                    float droneFightDuration_NS = calculater.CalcPropertiesById(0xd4, null);
                    float droneFightDuration_ND = 1f;
                    return Formula.CalcDroneFightDurationFinal(droneFightDurationBaseValue, droneFightDurationModify, droneFightDurationAdd_ES, droneFightDurationAdd_ED, droneFightDurationMulti_ES, droneFightDurationMulti_ED, droneFightDuration_NS, droneFightDuration_ND);
                }
                // Drone transverse velocity is the only transverse velocity case that reads all
                // six modifiers, ids 0x75c to 0x761. Each weapon's velocity goes to its own
                // Formula method.
                case PropertiesId.PropertiesId_DroneTransverseVelocity_Final:
                {
                    float droneTransverseVelocityBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_DroneTransverseVelocity_Base, null);
                    float droneTransverseVelocityAdd_ES = calculater.CalcPropertiesById(0x75f, null);
                    float droneTransverseVelocityAdd_ED = calculater.CalcPropertiesById(0x760, null);
                    float droneTransverseVelocityMulti_ES = calculater.CalcPropertiesById(0x75c, null);
                    float droneTransverseVelocityMulti_ED = calculater.CalcPropertiesById(0x75d, null);
                    float droneTransverseVelocity_NS = calculater.CalcPropertiesById(0x75e, null);
                    float droneTransverseVelocity_ND = calculater.CalcPropertiesById(0x761, null);
                    return Formula.CalcDroneTransverseVelocityFinal(droneTransverseVelocityBaseValue, droneTransverseVelocityAdd_ES, droneTransverseVelocityAdd_ED, droneTransverseVelocityMulti_ES, droneTransverseVelocityMulti_ED, droneTransverseVelocity_NS, droneTransverseVelocity_ND);
                }
                // Laser transverse velocity reads multiplicative ES 0x72a and ND 0x72f and fixes
                // the rest.
                case PropertiesId.PropertiesId_LaserTransverseVelocity_Final:
                {
                    float laserTransverseVelocityBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_LaserTransverseVelocity_Base, null);
                    float laserTransverseVelocityAdd_ES = 0f;
                    float laserTransverseVelocityAdd_ED = 0f;
                    float laserTransverseVelocityMulti_ES = calculater.CalcPropertiesById(0x72a, null);
                    float laserTransverseVelocityMulti_ED = 0f;
                    float laserTransverseVelocity_NS = 1f;
                    float laserTransverseVelocity_ND = calculater.CalcPropertiesById(0x72f, null);
                    return Formula.CalcLaserTransverseVelocityFinal(laserTransverseVelocityBaseValue, laserTransverseVelocityAdd_ES, laserTransverseVelocityAdd_ED, laserTransverseVelocityMulti_ES, laserTransverseVelocityMulti_ED, laserTransverseVelocity_NS, laserTransverseVelocity_ND);
                }
                // Missile transverse velocity reads multiplicative ES 0x73c and ND 0x741.
                case PropertiesId.PropertiesId_MissileTransverseVelocity_Final:
                {
                    float missileTransverseVelocityBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_MissileTransverseVelocity_Base, null);
                    float missileTransverseVelocityAdd_ES = 0f;
                    float missileTransverseVelocityAdd_ED = 0f;
                    float missileTransverseVelocityMulti_ES = calculater.CalcPropertiesById(0x73c, null);
                    float missileTransverseVelocityMulti_ED = 0f;
                    float missileTransverseVelocity_NS = 1f;
                    float missileTransverseVelocity_ND = calculater.CalcPropertiesById(0x741, null);
                    return Formula.CalcMissileTransverseVelocityFinal(missileTransverseVelocityBaseValue, missileTransverseVelocityAdd_ES, missileTransverseVelocityAdd_ED, missileTransverseVelocityMulti_ES, missileTransverseVelocityMulti_ED, missileTransverseVelocity_NS, missileTransverseVelocity_ND);
                }
                // Normal attack transverse velocity reads only multiplicative ES 0x4e0; ND stays
                // at 1f.
                case PropertiesId.PropertiesId_NormalAttackTransverseVelocity_Final:
                {
                    float normalAttackTransverseVelocityBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_NormalAttackTransverseVelocity_Base, null);
                    float normalAttackTransverseVelocityAdd_ES = 0f;
                    float normalAttackTransverseVelocityAdd_ED = 0f;
                    float normalAttackTransverseVelocityMulti_ES = calculater.CalcPropertiesById(0x4e0, null);
                    float normalAttackTransverseVelocityMulti_ED = 0f;
                    float normalAttackTransverseVelocity_NS = 1f;
                    float normalAttackTransverseVelocity_ND = 1f;
                    return Formula.CalcNormalAttackTransverseVelocityFinal(normalAttackTransverseVelocityBaseValue, normalAttackTransverseVelocityAdd_ES, normalAttackTransverseVelocityAdd_ED, normalAttackTransverseVelocityMulti_ES, normalAttackTransverseVelocityMulti_ED, normalAttackTransverseVelocity_NS, normalAttackTransverseVelocity_ND);
                }
                // Plasma transverse velocity reads multiplicative ES 0x736 and ND 0x73b.
                case PropertiesId.PropertiesId_PlasmaTransverseVelocity_Final:
                {
                    float plasmaTransverseVelocityBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_PlasmaTransverseVelocity_Base, null);
                    float plasmaTransverseVelocityAdd_ES = 0f;
                    float plasmaTransverseVelocityAdd_ED = 0f;
                    float plasmaTransverseVelocityMulti_ES = calculater.CalcPropertiesById(0x736, null);
                    float plasmaTransverseVelocityMulti_ED = 0f;
                    float plasmaTransverseVelocity_NS = 1f;
                    float plasmaTransverseVelocity_ND = calculater.CalcPropertiesById(0x73b, null);
                    return Formula.CalcPlasmaTransverseVelocityFinal(plasmaTransverseVelocityBaseValue, plasmaTransverseVelocityAdd_ES, plasmaTransverseVelocityAdd_ED, plasmaTransverseVelocityMulti_ES, plasmaTransverseVelocityMulti_ED, plasmaTransverseVelocity_NS, plasmaTransverseVelocity_ND);
                }
                // Railgun transverse velocity reads multiplicative ES 0x730 and ND 0x735.
                case PropertiesId.PropertiesId_RailgunTransverseVelocity_Final:
                {
                    float railgunTransverseVelocityBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RailgunTransverseVelocity_Base, null);
                    float railgunTransverseVelocityAdd_ES = 0f;
                    float railgunTransverseVelocityAdd_ED = 0f;
                    float railgunTransverseVelocityMulti_ES = calculater.CalcPropertiesById(0x730, null);
                    float railgunTransverseVelocityMulti_ED = 0f;
                    float railgunTransverseVelocity_NS = 1f;
                    float railgunTransverseVelocity_ND = calculater.CalcPropertiesById(0x735, null);
                    return Formula.CalcRailgunTransverseVelocityFinal(railgunTransverseVelocityBaseValue, railgunTransverseVelocityAdd_ES, railgunTransverseVelocityAdd_ED, railgunTransverseVelocityMulti_ES, railgunTransverseVelocityMulti_ED, railgunTransverseVelocity_NS, railgunTransverseVelocity_ND);
                }
                // Ship max speed combines two finals from this switch (ShipMass_Final and
                // ShipMaxSpeedNoBooster_Final), a summed pair of products and configurable
                // constant 30. For example, if 0x207 gives 2 and 0x6a8 gives 0.5, then num2 is 2 ×
                // 1.5 = 3, and 0x206 = 10 makes num4 30. If 0x21e gives 4, 0x6a9 gives 0 and 0x21d
                // gives 5, then num5 is 20, so 50 is passed as the third argument.
                case PropertiesId.PropertiesId_ShipMaxSpeed_Final:
                {
                    // Each lookup is scaled by one plus a second lookup, so a second value of 0
                    // leaves the first unchanged. The two halves are built independently before
                    // being summed.
                    float num2 =calculater.CalcPropertiesById(0x207, null) * (1f + calculater.CalcPropertiesById(0x6a8, null));
                    float num3 = calculater.CalcPropertiesById(0x21e, null) * (1f + calculater.CalcPropertiesById(0x6a9, null));
                    float num4 = calculater.CalcPropertiesById(0x206, null) * num2;
                    float num5 = calculater.CalcPropertiesById(0x21d, null) * num3;
                    // The constant is read from config data on every evaluation, and its Value is
                    // passed straight in as the fourth argument.
                    return Formula.CalcShipMaxSpeedFinal(calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShipMass_Final, null), calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShipMaxSpeedNoBooster_Final, null), num4 + num5, ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(30).Value);
                }
                // The booster-free speed reads multiplicative ES 0xda and ED 0xd9, NS 220
                // (decimal) and ND 0xdb, plus the character drive gain. Both additive slots are
                // 0f.
                case PropertiesId.PropertiesId_ShipMaxSpeedNoBooster_Final:
                {
                    float shipMaxSpeedBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_ShipSpeed_Base, null);
                    float shipMaxSpeedAdd_ES = 0f;
                    float shipMaxSpeedAdd_ED = 0f;
                    float shipMaxSpeedMulti_ES = calculater.CalcPropertiesById(0xda, null);
                    float shipMaxSpeedMulti_ED = calculater.CalcPropertiesById(0xd9, null);
                    float shipMaxSpeed_NS = calculater.CalcPropertiesById(220, null);
                    float shipMaxSpeed_ND = calculater.CalcPropertiesById(0xdb, null);
                    // CharactorDriveGain_Final is a case further down, built from
                    // CharactorDrive_Base and configurable constant 0x7b.
                    float charactorDriveGain = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CharactorDriveGain_Final, null);
                    return Formula.CalcShipMaxSpeedNoBoosterFinal(shipMaxSpeedBaseValue, shipMaxSpeedAdd_ES, shipMaxSpeedAdd_ED, shipMaxSpeedMulti_ES, shipMaxSpeedMulti_ED, shipMaxSpeed_NS, shipMaxSpeed_ND, charactorDriveGain);
                }
                // Ship inertia reads base 0xe3, multiplicative ES 0x751, NS 0xe5 and ND 0x6a3
                // through the shared formula with true.
                case PropertiesId.PropertiesId_ShipInertiaParam_Final:
                {
                    float baseValue = calculater.CalcPropertiesById(0xe3, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x751, null);
                    float multiEDFactor = 0f;
                    float nsFactor = calculater.CalcPropertiesById(0xe5, null);
                    float ndFactor = calculater.CalcPropertiesById(0x6a3, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, true);
                }
                // Ship jump max speed reads base 230 (decimal) and multiplicative ES 0xe8 only,
                // through its own Formula method.
                case PropertiesId.PropertiesId_ShipJumpMaxSpeed_Final:
                {
                    float shipJumpMaxSpeedBaseValue = calculater.CalcPropertiesById(230, null);
                    float shipJumpMaxSpeedAdd_ES = 0f;
                    float shipJumpMaxSpeedAdd_ED = 0f;
                    float shipJumpMaxSpeedMulti_ES = calculater.CalcPropertiesById(0xe8, null);
                    float shipJumpMaxSpeedMulti_ED = 0f;
                    float shipJumpMaxSpeed_NS = 1f;
                    float shipJumpMaxSpeed_ND = 1f;
                    return Formula.CalcShipJumpMaxSpeedFinal(shipJumpMaxSpeedBaseValue, shipJumpMaxSpeedAdd_ES, shipJumpMaxSpeedAdd_ED, shipJumpMaxSpeedMulti_ES, shipJumpMaxSpeedMulti_ED, shipJumpMaxSpeed_NS, shipJumpMaxSpeed_ND);
                }
                // Jump steadiness uses five inputs rather than seven: base 0xde, additive ES 0xdf
                // with additive ED fixed at 0f, and a disturb pair whose ES is 0f and whose ED
                // comes from 0xe0.
                case PropertiesId.PropertiesId_ShipJumpSteady_Final:
                {
                    float shipJumpSteadyBaseValue = calculater.CalcPropertiesById(0xde, null);
                    float shipJumpSteadyAdd_ES = calculater.CalcPropertiesById(0xdf, null);
                    float shipJumpSteadyAdd_ED = 0f;
                    float shipJumpSteadyDisturb_ES = 0f;
                    float shipJumpSteadyDisturb_ED = calculater.CalcPropertiesById(0xe0, null);
                    return Formula.CalcShipJumpSteadyFinal(shipJumpSteadyBaseValue, shipJumpSteadyAdd_ES, shipJumpSteadyAdd_ED, shipJumpSteadyDisturb_ES, shipJumpSteadyDisturb_ED);
                }
                // The four character gain cases pair a character base stat with an integer
                // configurable constant and pass both to CalcCharactorPropertyGain. Attack uses
                // constant 0x78 and feeds every damage final above.
                case PropertiesId.PropertiesId_CharactorAttackGain_Final:
                {
                    float charactorProperty = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CharactorAttack_Base, null);
                    // The constant is read as an int from config data each time and passed without
                    // conversion.
                    int gainMultiValue = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(0x78).Value;
                    return Formula.CalcCharactorPropertyGain(charactorProperty, gainMultiValue);
                }
                // Defence uses constant 0x79. Its result feeds the shield final through
                // charDefGainFinal.
                case PropertiesId.PropertiesId_CharactorDefenceGain_Final:
                {
                    float charactorProperty = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CharactorDefence_Base, null);
                    int gainMultiValue = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(0x79).Value;
                    return Formula.CalcCharactorPropertyGain(charactorProperty, gainMultiValue);
                }
                // Drive uses constant 0x7b and feeds the booster-free max speed.
                case PropertiesId.PropertiesId_CharactorDriveGain_Final:
                {
                    float charactorProperty = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CharactorDrive_Base, null);
                    int gainMultiValue = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(0x7b).Value;
                    return Formula.CalcCharactorPropertyGain(charactorProperty, gainMultiValue);
                }
                // Electron uses constant 0x7a, lower than drive's although it appears after it. It
                // feeds the multiplicative ED slot of ship energy.
                case PropertiesId.PropertiesId_CharactorElectronGain_Final:
                {
                    float charactorProperty = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CharactorElectron_Base, null);
                    int gainMultiValue = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst(0x7a).Value;
                    return Formula.CalcCharactorPropertyGain(charactorProperty, gainMultiValue);
                }
                // Volume reads additive ES 0x97, the multiplicative pair 0x6b5 (ES) and 0x6b4
                // (ED), NS 0x95 and ND 0x94, and calls CalcVolumnFinalWithoutSpeed.
                case PropertiesId.PropertiesId_Volumn_Final:
                {
                    float volumnBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_Volumn_Base, null);
                    float volumnAdd_ES = calculater.CalcPropertiesById(0x97, null);
                    float volumnAdd_ED = 0f;
                    float volumnMulti_ES = calculater.CalcPropertiesById(0x6b5, null);
                    float volumnMulti_ED = calculater.CalcPropertiesById(0x6b4, null);
                    float volumn_NS = calculater.CalcPropertiesById(0x95, null);
                    float volumn_ND = calculater.CalcPropertiesById(0x94, null);
                    return Formula.CalcVolumnFinalWithoutSpeed(volumnBaseValue, volumnAdd_ES, volumnAdd_ED, volumnMulti_ES, volumnMulti_ED, volumn_NS, volumn_ND);
                }
                // Fire control accuracy finals use CalcFireCtrlAccuracyFinal. For the normal
                // attack, only additive ES (460, decimal) is read besides the base.
                case PropertiesId.PropertiesId_NormalAttackFireCtrlAccuracy_Final:
                {
                    float fireCtrlAccuracyBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_NormalAttackFireCtrlAccuracy_Base, null);
                    float fireCtrlAccuracyAdd_ES = calculater.CalcPropertiesById(460, null);
                    float fireCtrlAccuracyAdd_ED = 0f;
                    float fireCtrlAccuracyMulti_ES = 0f;
                    float fireCtrlAccuracyMulti_ED = 0f;
                    float fireCtrlAccuracy_NS = 1f;
                    float fireCtrlAccuracy_ND = 1f;
                    return Formula.CalcFireCtrlAccuracyFinal(fireCtrlAccuracyBaseValue, fireCtrlAccuracyAdd_ES, fireCtrlAccuracyAdd_ED, fireCtrlAccuracyMulti_ES, fireCtrlAccuracyMulti_ED, fireCtrlAccuracy_NS, fireCtrlAccuracy_ND);
                }
                // Railgun fire control accuracy reads additive ES 0x70, the multiplicative pair
                // 0x6ba and 0x6b6, NS 0x66 and ND 0x61.
                case PropertiesId.PropertiesId_RailgunFireCtrlAccuracy_Final:
                {
                    float fireCtrlAccuracyBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_RailgunFireCtrlAccuracy_Base, null);
                    float fireCtrlAccuracyAdd_ES = calculater.CalcPropertiesById(0x70, null);
                    float fireCtrlAccuracyAdd_ED = 0f;
                    float fireCtrlAccuracyMulti_ES = calculater.CalcPropertiesById(0x6ba, null);
                    float fireCtrlAccuracyMulti_ED = calculater.CalcPropertiesById(0x6b6, null);
                    float fireCtrlAccuracy_NS = calculater.CalcPropertiesById(0x66, null);
                    float fireCtrlAccuracy_ND = calculater.CalcPropertiesById(0x61, null);
                    return Formula.CalcFireCtrlAccuracyFinal(fireCtrlAccuracyBaseValue, fireCtrlAccuracyAdd_ES, fireCtrlAccuracyAdd_ED, fireCtrlAccuracyMulti_ES, fireCtrlAccuracyMulti_ED, fireCtrlAccuracy_NS, fireCtrlAccuracy_ND);
                }
                // Cannon fire control accuracy reads only additive ES 0x552.
                case PropertiesId.PropertiesId_CannonFireCtrlAccuracy_Final:
                {
                    float fireCtrlAccuracyBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_CannonFireCtrlAccuracy_Base, null);
                    float fireCtrlAccuracyAdd_ES = calculater.CalcPropertiesById(0x552, null);
                    float fireCtrlAccuracyAdd_ED = 0f;
                    float fireCtrlAccuracyMulti_ES = 0f;
                    float fireCtrlAccuracyMulti_ED = 0f;
                    float fireCtrlAccuracy_NS = 1f;
                    float fireCtrlAccuracy_ND = 1f;
                    return Formula.CalcFireCtrlAccuracyFinal(fireCtrlAccuracyBaseValue, fireCtrlAccuracyAdd_ES, fireCtrlAccuracyAdd_ED, fireCtrlAccuracyMulti_ES, fireCtrlAccuracyMulti_ED, fireCtrlAccuracy_NS, fireCtrlAccuracy_ND);
                }
                // Missile fire control accuracy reads 0x71, 0x6bb, 0x6b7, 0x67 and 0x62, the
                // railgun ids each stepped by one.
                case PropertiesId.PropertiesId_MissileFireCtrlAccuracy_Final:
                {
                    float fireCtrlAccuracyBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_MissileFireCtrlAccuracy_Base, null);
                    float fireCtrlAccuracyAdd_ES = calculater.CalcPropertiesById(0x71, null);
                    float fireCtrlAccuracyAdd_ED = 0f;
                    float fireCtrlAccuracyMulti_ES = calculater.CalcPropertiesById(0x6bb, null);
                    float fireCtrlAccuracyMulti_ED = calculater.CalcPropertiesById(0x6b7, null);
                    float fireCtrlAccuracy_NS = calculater.CalcPropertiesById(0x67, null);
                    float fireCtrlAccuracy_ND = calculater.CalcPropertiesById(0x62, null);
                    return Formula.CalcFireCtrlAccuracyFinal(fireCtrlAccuracyBaseValue, fireCtrlAccuracyAdd_ES, fireCtrlAccuracyAdd_ED, fireCtrlAccuracyMulti_ES, fireCtrlAccuracyMulti_ED, fireCtrlAccuracy_NS, fireCtrlAccuracy_ND);
                }
                // Laser fire control accuracy reads 0x72, 0x6bc, 0x6b8, 0x68 and 0x63.
                case PropertiesId.PropertiesId_LaserFireCtrlAccuracy_Final:
                {
                    float fireCtrlAccuracyBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_LaserFireCtrlAccuracy_Base, null);
                    float fireCtrlAccuracyAdd_ES = calculater.CalcPropertiesById(0x72, null);
                    float fireCtrlAccuracyAdd_ED = 0f;
                    float fireCtrlAccuracyMulti_ES = calculater.CalcPropertiesById(0x6bc, null);
                    float fireCtrlAccuracyMulti_ED = calculater.CalcPropertiesById(0x6b8, null);
                    float fireCtrlAccuracy_NS = calculater.CalcPropertiesById(0x68, null);
                    float fireCtrlAccuracy_ND = calculater.CalcPropertiesById(0x63, null);
                    return Formula.CalcFireCtrlAccuracyFinal(fireCtrlAccuracyBaseValue, fireCtrlAccuracyAdd_ES, fireCtrlAccuracyAdd_ED, fireCtrlAccuracyMulti_ES, fireCtrlAccuracyMulti_ED, fireCtrlAccuracy_NS, fireCtrlAccuracy_ND);
                }
                // Drone fire control accuracy reads additive ES 0x74 and ND 0x65 and no
                // multiplicative factors.
                case PropertiesId.PropertiesId_DroneFireCtrlAccuracy_Final:
                {
                    float fireCtrlAccuracyBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_DroneFireCtrlAccuracy_Base, null);
                    float fireCtrlAccuracyAdd_ES = calculater.CalcPropertiesById(0x74, null);
                    float fireCtrlAccuracyAdd_ED = 0f;
                    float fireCtrlAccuracyMulti_ES = 0f;
                    float fireCtrlAccuracyMulti_ED = 0f;
                    float fireCtrlAccuracy_NS = 1f;
                    float fireCtrlAccuracy_ND = calculater.CalcPropertiesById(0x65, null);
                    return Formula.CalcFireCtrlAccuracyFinal(fireCtrlAccuracyBaseValue, fireCtrlAccuracyAdd_ES, fireCtrlAccuracyAdd_ED, fireCtrlAccuracyMulti_ES, fireCtrlAccuracyMulti_ED, fireCtrlAccuracy_NS, fireCtrlAccuracy_ND);
                }
                // Plasma fire control accuracy reads 0x73, 0x6bd, 0x6b9, NS 0x69 and ND 100
                // (decimal).
                case PropertiesId.PropertiesId_PlasmaFireCtrlAccuracy_Final:
                {
                    float fireCtrlAccuracyBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_PlasmaFireCtrlAccuracy_Base, null);
                    float fireCtrlAccuracyAdd_ES = calculater.CalcPropertiesById(0x73, null);
                    float fireCtrlAccuracyAdd_ED = 0f;
                    float fireCtrlAccuracyMulti_ES = calculater.CalcPropertiesById(0x6bd, null);
                    float fireCtrlAccuracyMulti_ED = calculater.CalcPropertiesById(0x6b9, null);
                    float fireCtrlAccuracy_NS = calculater.CalcPropertiesById(0x69, null);
                    float fireCtrlAccuracy_ND = calculater.CalcPropertiesById(100, null);
                    return Formula.CalcFireCtrlAccuracyFinal(fireCtrlAccuracyBaseValue, fireCtrlAccuracyAdd_ES, fireCtrlAccuracyAdd_ED, fireCtrlAccuracyMulti_ES, fireCtrlAccuracyMulti_ED, fireCtrlAccuracy_NS, fireCtrlAccuracy_ND);
                }
                // Equip fire control accuracy reads only multiplicative ES 0x68a, with both
                // additive slots at 0f.
                case PropertiesId.PropertiesId_EquipFireCtrlAccuracy_Final:
                {
                    float fireCtrlAccuracyBaseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_EquipFireCtrlAccuracy_Base, null);
                    float fireCtrlAccuracyAdd_ES = 0f;
                    float fireCtrlAccuracyAdd_ED = 0f;
                    float fireCtrlAccuracyMulti_ES = calculater.CalcPropertiesById(0x68a, null);
                    float fireCtrlAccuracyMulti_ED = 0f;
                    float fireCtrlAccuracy_NS = 1f;
                    float fireCtrlAccuracy_ND = 1f;
                    return Formula.CalcFireCtrlAccuracyFinal(fireCtrlAccuracyBaseValue, fireCtrlAccuracyAdd_ES, fireCtrlAccuracyAdd_ED, fireCtrlAccuracyMulti_ES, fireCtrlAccuracyMulti_ED, fireCtrlAccuracy_NS, fireCtrlAccuracy_ND);
                }
                // Ship mass feeds the ship max speed case. Its additive ED is the sum of two
                // lookups: if id 520 gives 120 and 0x21f gives 30, CalcShipMassFinal receives 150
                // there, with additive ES fixed at 0f.
                case PropertiesId.PropertiesId_ShipMass_Final:
                {
                    float shipMassBaseValue = calculater.CalcPropertiesById(0xd6, null);
                    float shipMassAdd_ES = 0f;
                    float shipMassAdd_ED = calculater.CalcPropertiesById(520, null) + calculater.CalcPropertiesById(0x21f, null);
                    return Formula.CalcShipMassFinal(shipMassBaseValue, shipMassAdd_ES, shipMassAdd_ED);
                }
                // Energy restored per super equip use reads only ND 0x514 and passes false as the
                // last flag.
                case PropertiesId.PropertiesId_EnergyOnceRepairAmountByUseSuperEquip_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_EnergyOnceRepairAmountByUseSuperEquip_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = calculater.CalcPropertiesById(0x514, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Energy restored per tactical equip use reads only ND 0x515, the id after the
                // super equip one.
                case PropertiesId.PropertiesId_EnergyOnceRepairAmountByUseTacticalEquip_Final:
                {
                    float baseValue = calculater.CalcPropertiesById((int) PropertiesId.PropertiesId_EnergyOnceRepairAmountByUseTacticalEquip_Base, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = 0f;
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = calculater.CalcPropertiesById(0x515, null);
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
                // Flag ship teleport radius reads its base from the raw id 0x77d and
                // multiplicative ES from 0x77a, and passes false.
                case PropertiesId.PropertiesId_FlagShipTeleportRadius_Final:
                {
                    float baseValue = calculater.CalcPropertiesById(0x77d, null);
                    float addESFactor = 0f;
                    float addEDFactor = 0f;
                    float multiESFactor = calculater.CalcPropertiesById(0x77a, null);
                    float multiEDFactor = 0f;
                    float nsFactor = 1f;
                    float ndFactor = 1f;
                    return Formula.CalcCommonFormulaForMultiAndAdd(baseValue, addESFactor, addEDFactor, multiESFactor, multiEDFactor, nsFactor, ndFactor, false);
                }
            }
            // Any id without a case, including every _Base id, reaches this log with its integer
            // value in the message. The first argument false is passed as written.
            CommonLogHelper.LogImp.ErrorLog(false, $"Undefined Property, Id = {propertiesId.ToString()}");
            // Unknown ids yield 0f rather than an exception, so callers cannot tell this result
            // apart from a property that legitimately computes to 0.
            return 0f;
        }
    }
}

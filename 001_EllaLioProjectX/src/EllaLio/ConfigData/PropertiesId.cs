/*
 * Gives each named property a fixed integer id, and every ProtoEnumAttribute Value equals the
 * constant beside it, so protobuf-net writes the same number the code uses. Values below 1918 jump
 * about from member to member, while the members holding 1918 or more count up by one in source
 * order from 1918 to 2453 with no gap. After that run, PropertiesId_Max takes 2460, the next six
 * members take 2454 to 2459 in source order, and the last member drops back to 1610. Because every
 * value is written out, adding a member shifts no other number, but changing one changes what
 * stored or sent values decode to.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    // The numbers are the ones the game's code reads by id: PropertiesCalculater's formulas read
    // their inputs by number (a _Final's first input is its _Base, a FinalNoCache's first input is
    // its _Final), and the weapon groups read by number what their siblings read by name (see
    // LBSuperWeaponGroupDroneBase). A name that no code reads by number takes an id above the
    // highest id the code reads (1917), in the order of the names.
    [ProtoBuf.ProtoContractAttribute(Name = @"PropertiesId")]
    public enum PropertiesId
    {
        /// <summary>
        /// Opens the run at 1918; AllDamageMulti_ES, ArmorExAmount, ArmorShieldPercentAmount and
        /// AttrDesc take 1919 to 1922 after it.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_AllDamageMulti_ED", Value = 1918)]
        PropertiesId_AllDamageMulti_ED = 1918,
        /// <summary>
        /// The _ED and _ES variants of one name sit side by side, 1918 and 1919, because the run
        /// follows the names.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_AllDamageMulti_ES", Value = 1919)]
        PropertiesId_AllDamageMulti_ES = 1919,
        /// <summary>
        /// 1920, a name without a _Base or _Final suffix, which the run numbers like any other.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ArmorExAmount", Value = 1920)]
        PropertiesId_ArmorExAmount = 1920,
        /// <summary>
        /// 1921, two below BlinkBlockerCostCPU_Final at 1923, with AttrDesc at 1922 between them.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ArmorShieldPercentAmount", Value = 1921)]
        PropertiesId_ArmorShieldPercentAmount = 1921,
        /// <summary>
        /// 1922 ends the first stretch of the run; the next run member is BlinkBlockerCostCPU_Final
        /// at 1923, since the _Base between them keeps 1794.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_AttrDesc", Value = 1922)]
        PropertiesId_AttrDesc = 1922,
        /// <summary>
        /// BlinkBlocker's _Base ids rise from RoundCD at 1788 through CostCPU 1794, CostPower 1798
        /// and FireRange 1802 to PercentageCostEnergy 1808, an order unlike the names'.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerCostCPU_Base", Value = 1794)]
        PropertiesId_BlinkBlockerCostCPU_Base = 1794,
        /// <summary>
        /// Each BlinkBlocker _Final is in the run: 1923, 1924, 1925, 1926 and 1927, one apart
        /// because their _Base members between them sit outside it.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerCostCPU_Final", Value = 1923)]
        PropertiesId_BlinkBlockerCostCPU_Final = 1923,
        /// <summary>
        /// CostPower _Base is 1798, four above CostCPU at 1794; its _Final is 1924.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerCostPower_Base", Value = 1798)]
        PropertiesId_BlinkBlockerCostPower_Base = 1798,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerCostPower_Final", Value = 1924)]
        PropertiesId_BlinkBlockerCostPower_Final = 1924,
        /// <summary>
        /// FireRange _Base 1802 is four above CostPower; the _Final is 1925.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerFireRange_Base", Value = 1802)]
        PropertiesId_BlinkBlockerFireRange_Base = 1802,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerFireRange_Final", Value = 1925)]
        PropertiesId_BlinkBlockerFireRange_Final = 1925,
        /// <summary>
        /// BlinkBlocker has a PercentageCostEnergy pair but no flat CostEnergy pair, unlike
        /// BlinkExecutor below, which has both.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerPercentageCostEnergy_Base", Value = 1808)]
        PropertiesId_BlinkBlockerPercentageCostEnergy_Base = 1808,
        /// <summary>
        /// 1926; a PercentageCostEnergy _Final sits in the run even though its _Base, 1808, does
        /// not.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerPercentageCostEnergy_Final", Value = 1926)]
        PropertiesId_BlinkBlockerPercentageCostEnergy_Final = 1926,
        /// <summary>
        /// RoundCD has the lowest BlinkBlocker _Base id, 1788, though it is declared last; _Final
        /// 1927 closes the group.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerRoundCD_Base", Value = 1788)]
        PropertiesId_BlinkBlockerRoundCD_Base = 1788,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerRoundCD_Final", Value = 1927)]
        PropertiesId_BlinkBlockerRoundCD_Final = 1927,
        /// <summary>
        /// BlinkExecutor _Base ids: RoundCD 544, CostEnergy 550, CostCPU 556, CostPower 560,
        /// JumpDistance 564, Delay 565 and PercentageCostEnergy 1726, the last far from the rest.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorCostCPU_Base", Value = 556)]
        PropertiesId_BlinkExecutorCostCPU_Base = 556,
        /// <summary>
        /// The seven BlinkExecutor _Final members take 1928 to 1934 in name order.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorCostCPU_Final", Value = 1928)]
        PropertiesId_BlinkExecutorCostCPU_Final = 1928,
        /// <summary>
        /// CostEnergy _Base 550 is six above RoundCD at 544 and six below CostCPU at 556.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorCostEnergy_Base", Value = 550)]
        PropertiesId_BlinkExecutorCostEnergy_Base = 550,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorCostEnergy_Final", Value = 1929)]
        PropertiesId_BlinkExecutorCostEnergy_Final = 1929,
        /// <summary>
        /// CostPower _Base 560, four above CostCPU; _Final 1930.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorCostPower_Base", Value = 560)]
        PropertiesId_BlinkExecutorCostPower_Base = 560,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorCostPower_Final", Value = 1930)]
        PropertiesId_BlinkExecutorCostPower_Final = 1930,
        /// <summary>
        /// Delay at 565 sits one above JumpDistance at 564 although Delay comes first by name.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorDelay_Base", Value = 565)]
        PropertiesId_BlinkExecutorDelay_Base = 565,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorDelay_Final", Value = 1931)]
        PropertiesId_BlinkExecutorDelay_Final = 1931,
        /// <summary>
        /// JumpDistance _Base 564; _Final 1932, declared after Delay's 1931 by name.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorJumpDistance_Base", Value = 564)]
        PropertiesId_BlinkExecutorJumpDistance_Base = 564,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorJumpDistance_Final", Value = 1932)]
        PropertiesId_BlinkExecutorJumpDistance_Final = 1932,
        /// <summary>
        /// The one BlinkExecutor _Base far from the others, 1726; its _Final, 1933, stays in
        /// sequence with the rest.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorPercentageCostEnergy_Base", Value = 1726)]
        PropertiesId_BlinkExecutorPercentageCostEnergy_Base = 1726,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorPercentageCostEnergy_Final", Value = 1933)]
        PropertiesId_BlinkExecutorPercentageCostEnergy_Final = 1933,
        /// <summary>
        /// RoundCD _Base 544, the lowest BlinkExecutor id; _Final 1934 is followed in the run by
        /// the Booster finals.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorRoundCD_Base", Value = 544)]
        PropertiesId_BlinkExecutorRoundCD_Base = 544,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorRoundCD_Final", Value = 1934)]
        PropertiesId_BlinkExecutorRoundCD_Final = 1934,
        /// <summary>
        /// Booster _Base ids: RoundCD 498, CostEnergy 504, CostCPU 510, CostPower 514; its _Final
        /// members take 1935 to 1938.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BoosterCostCPU_Base", Value = 510)]
        PropertiesId_BoosterCostCPU_Base = 510,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BoosterCostCPU_Final", Value = 1935)]
        PropertiesId_BoosterCostCPU_Final = 1935,
        /// <summary>
        /// Booster CostEnergy _Base 504 lies six above RoundCD at 498, the same spacing
        /// BlinkExecutor shows between 544 and 550.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BoosterCostEnergy_Base", Value = 504)]
        PropertiesId_BoosterCostEnergy_Base = 504,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BoosterCostEnergy_Final", Value = 1936)]
        PropertiesId_BoosterCostEnergy_Final = 1936,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BoosterCostPower_Base", Value = 514)]
        PropertiesId_BoosterCostPower_Base = 514,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BoosterCostPower_Final", Value = 1937)]
        PropertiesId_BoosterCostPower_Final = 1937,
        /// <summary>
        /// RoundCD _Base 498 is Booster's lowest; its _Final 1938 precedes the Cannon ammo
        /// occupancy members at 1939.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BoosterRoundCD_Base", Value = 498)]
        PropertiesId_BoosterRoundCD_Base = 498,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BoosterRoundCD_Final", Value = 1938)]
        PropertiesId_BoosterRoundCD_Final = 1938,
        /// <summary>
        /// Cannon ids below 1918 lie between 1347 (Critical_Base) and 1411 (Damage_Final), a block
        /// apart from the other weapons' low ids.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonAmmoDamageModify_Base", Value = 1357)]
        PropertiesId_CannonAmmoDamageModify_Base = 1357,
        /// <summary>
        /// A _Base can sit in the run too: the three Cannon ammo damage occupancy members take
        /// 1939, 1940 and 1941.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonAmmoElectricDamageOccupancy_Base", Value = 1939)]
        PropertiesId_CannonAmmoElectricDamageOccupancy_Base = 1939,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonAmmoHeatDamageOccupancy_Base", Value = 1940)]
        PropertiesId_CannonAmmoHeatDamageOccupancy_Base = 1940,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonAmmoKineticDamageOccupancy_Base", Value = 1941)]
        PropertiesId_CannonAmmoKineticDamageOccupancy_Base = 1941,
        /// <summary>
        /// Has no _Final of its own here; the ammo modify members stand alone, as DamageModify at
        /// 1357 does.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonAmmoMaxFireRangeModify_Base", Value = 1377)]
        PropertiesId_CannonAmmoMaxFireRangeModify_Base = 1377,
        /// <summary>
        /// ReloadTime keeps 1388 for _Base while its _Final follows 1941 in the run at 1942.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonAmmoReloadTime_Base", Value = 1388)]
        PropertiesId_CannonAmmoReloadTime_Base = 1388,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonAmmoReloadTime_Final", Value = 1942)]
        PropertiesId_CannonAmmoReloadTime_Final = 1942,
        /// <summary>
        /// NextGroup at 1383 is one above NextWave at 1382, though NextGroup is declared first;
        /// their _Final members take 1943 and 1944.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCD4NextGroup_Base", Value = 1383)]
        PropertiesId_CannonCD4NextGroup_Base = 1383,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCD4NextGroup_Final", Value = 1943)]
        PropertiesId_CannonCD4NextGroup_Final = 1943,
        /// <summary>
        /// NextWave _Base 1382 is one below NextGroup's 1383; _Final 1944 follows NextGroup's 1943
        /// by name.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCD4NextWave_Base", Value = 1382)]
        PropertiesId_CannonCD4NextWave_Base = 1382,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCD4NextWave_Final", Value = 1944)]
        PropertiesId_CannonCD4NextWave_Final = 1944,
        /// <summary>
        /// CPUCost 1393 and PowerCost 1396 for Cannon; both _Final members are in the run, at 1945
        /// and 1954.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCPUCost_Base", Value = 1393)]
        PropertiesId_CannonCPUCost_Base = 1393,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCPUCost_Final", Value = 1945)]
        PropertiesId_CannonCPUCost_Final = 1945,
        /// <summary>
        /// Critical 1347 and CriticalDamageRatio 1350; their _Final members take 1946 and 1947.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCritical_Base", Value = 1347)]
        PropertiesId_CannonCritical_Base = 1347,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCritical_Final", Value = 1946)]
        PropertiesId_CannonCritical_Final = 1946,
        /// <summary>
        /// CriticalDamageRatio _Base 1350 is three above Critical's 1347; the _Final takes 1947.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCriticalDamageRatio_Base", Value = 1350)]
        PropertiesId_CannonCriticalDamageRatio_Base = 1350,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCriticalDamageRatio_Final", Value = 1947)]
        PropertiesId_CannonCriticalDamageRatio_Final = 1947,
        /// <summary>
        /// Here the _Final has a low id, 1411, while FrameCache and NoCache after it take 1948 and
        /// 1949; Cannon has no CannonDamage_Base member, its damage _Base being
        /// CannonWeaponDamage_Base.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonDamage_Final", Value = 1411)]
        PropertiesId_CannonDamage_Final = 1411,
        /// <summary>
        /// FrameCache 1948 and NoCache 1949 are the run's numbers for the two members after
        /// CannonDamage_Final by name.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonDamage_FinalFrameCache", Value = 1948)]
        PropertiesId_CannonDamage_FinalFrameCache = 1948,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonDamage_FinalNoCache", Value = 1949)]
        PropertiesId_CannonDamage_FinalNoCache = 1949,
        /// <summary>
        /// 1358, one above AmmoDamageModify at 1357; the _Final takes 1950.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonFireCtrlAccuracy_Base", Value = 1358)]
        PropertiesId_CannonFireCtrlAccuracy_Base = 1358,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonFireCtrlAccuracy_Final", Value = 1950)]
        PropertiesId_CannonFireCtrlAccuracy_Final = 1950,
        /// <summary>
        /// Hit keeps 1366; its _Final continues the run at 1951.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonHit_Base", Value = 1366)]
        PropertiesId_CannonHit_Base = 1366,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonHit_Final", Value = 1951)]
        PropertiesId_CannonHit_Final = 1951,
        /// <summary>
        /// 1389 sits one above AmmoReloadTime at 1388; the _Final is 1952.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonLaunchCostEnergy_Base", Value = 1389)]
        PropertiesId_CannonLaunchCostEnergy_Base = 1389,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonLaunchCostEnergy_Final", Value = 1952)]
        PropertiesId_CannonLaunchCostEnergy_Final = 1952,
        /// <summary>
        /// MaxFireRange_Base is 1372, five below AmmoMaxFireRangeModify at 1377; the _Final takes
        /// 1953.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonMaxFireRange_Base", Value = 1372)]
        PropertiesId_CannonMaxFireRange_Base = 1372,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonMaxFireRange_Final", Value = 1953)]
        PropertiesId_CannonMaxFireRange_Final = 1953,
        /// <summary>
        /// PowerCost _Base 1396, three above CPUCost; its _Final, 1954, is the last Cannon member
        /// in the run.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonPowerCost_Base", Value = 1396)]
        PropertiesId_CannonPowerCost_Base = 1396,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonPowerCost_Final", Value = 1954)]
        PropertiesId_CannonPowerCost_Final = 1954,
        /// <summary>
        /// The Cannon damage input carried as a _Base is WeaponDamage at 1363; no
        /// CannonWeaponDamage_Final member follows it here.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonWeaponDamage_Base", Value = 1363)]
        PropertiesId_CannonWeaponDamage_Base = 1363,
        /// <summary>
        /// The four Charactor _Base ids run 142 to 145 in the order Attack, Defence, Drive,
        /// Electron, and their Gain_Final ids 433 to 436 in the same order.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CharactorAttack_Base", Value = 142)]
        PropertiesId_CharactorAttack_Base = 142,
        /// <summary>
        /// Each Gain_Final sits exactly 291 above its _Base: 142 + 291 = 433.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CharactorAttackGain_Final", Value = 433)]
        PropertiesId_CharactorAttackGain_Final = 433,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CharactorDefence_Base", Value = 143)]
        PropertiesId_CharactorDefence_Base = 143,
        /// <summary>
        /// 434 = 143 + 291, the same offset as Attack.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CharactorDefenceGain_Final", Value = 434)]
        PropertiesId_CharactorDefenceGain_Final = 434,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CharactorDrive_Base", Value = 144)]
        PropertiesId_CharactorDrive_Base = 144,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CharactorDriveGain_Final", Value = 435)]
        PropertiesId_CharactorDriveGain_Final = 435,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CharactorElectron_Base", Value = 145)]
        PropertiesId_CharactorElectron_Base = 145,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CharactorElectronGain_Final", Value = 436)]
        PropertiesId_CharactorElectronGain_Final = 436,
        /// <summary>
        /// After Cannon's last run member, PowerCost_Final at 1954, the run resumes here at 1955
        /// for a name with no low id.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DebuffLifeTimeMulti_NS", Value = 1955)]
        PropertiesId_DebuffLifeTimeMulti_NS = 1955,
        /// <summary>
        /// The six Delegate members take 1956 to 1961 in name order: Fight, Mineral, Trade, each
        /// Reward before Speed.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DelegateFightRewardMulti_ES", Value = 1956)]
        PropertiesId_DelegateFightRewardMulti_ES = 1956,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DelegateFightSpeedMulti_ES", Value = 1957)]
        PropertiesId_DelegateFightSpeedMulti_ES = 1957,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DelegateMineralRewardMulti_ES", Value = 1958)]
        PropertiesId_DelegateMineralRewardMulti_ES = 1958,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DelegateMineralSpeedMulti_ES", Value = 1959)]
        PropertiesId_DelegateMineralSpeedMulti_ES = 1959,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DelegateTradeRewardMulti_ES", Value = 1960)]
        PropertiesId_DelegateTradeRewardMulti_ES = 1960,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DelegateTradeSpeedMulti_ES", Value = 1961)]
        PropertiesId_DelegateTradeSpeedMulti_ES = 1961,
        /// <summary>
        /// DOT comes after Delegate, so the name order that fixes the run ignores letter case; the
        /// DOT members take 1962 to 1964.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DOTArmorAmount", Value = 1962)]
        PropertiesId_DOTArmorAmount = 1962,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DOTShieldAmount", Value = 1963)]
        PropertiesId_DOTShieldAmount = 1963,
        /// <summary>
        /// 1964 ends the DOT trio; DroneAmmoControlRange after it keeps low ids, so the run next
        /// resumes at 1965.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DOTSuperWeaponEnergyAmount", Value = 1964)]
        PropertiesId_DOTSuperWeaponEnergyAmount = 1964,
        /// <summary>
        /// Drone keeps low ids for both ends here: _Base 173 and _Final 373, exactly 200 apart.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneAmmoControlRange_Base", Value = 173)]
        PropertiesId_DroneAmmoControlRange_Base = 173,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneAmmoControlRange_Final", Value = 373)]
        PropertiesId_DroneAmmoControlRange_Final = 373,
        /// <summary>
        /// Drone names its ammo damage input AmmoDamage at 39, as Missile does at 34, where Cannon,
        /// Laser, Plasma and Railgun use AmmoDamageModify.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneAmmoDamage_Base", Value = 39)]
        PropertiesId_DroneAmmoDamage_Base = 39,
        /// <summary>
        /// Only Electric is in the run for Drone, at 1965; Heat and Kinetic keep 52 and 53.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneAmmoElectricDamageOccupancy_Base", Value = 1965)]
        PropertiesId_DroneAmmoElectricDamageOccupancy_Base = 1965,
        /// <summary>
        /// Heat 52 and Kinetic 53 sit one apart, just below RailgunAmmoDamageModify_Base at 55.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneAmmoHeatDamageOccupancy_Base", Value = 52)]
        PropertiesId_DroneAmmoHeatDamageOccupancy_Base = 52,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneAmmoKineticDamageOccupancy_Base", Value = 53)]
        PropertiesId_DroneAmmoKineticDamageOccupancy_Base = 53,
        /// <summary>
        /// Group _Base ids step by five across weapons: Missile 263, Plasma 268, Railgun 273, Laser
        /// 278, Drone 283.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneCD4NextGroup_Base", Value = 283)]
        PropertiesId_DroneCD4NextGroup_Base = 283,
        /// <summary>
        /// Wave _Base ids run one apart: Missile 258, Plasma 259, Railgun 260, Laser 261, Drone
        /// 262.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneCD4NextWave_Base", Value = 262)]
        PropertiesId_DroneCD4NextWave_Base = 262,
        /// <summary>
        /// 392 for the _Final, well away from the 258 to 262 wave _Base ids.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneCD4NextWave_Final", Value = 392)]
        PropertiesId_DroneCD4NextWave_Final = 392,
        /// <summary>
        /// CPUCost _Base ids: Railgun 326, Missile 327, Laser 328, Plasma 329, Drone 330; Drone's
        /// _Final is 1966.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneCPUCost_Base", Value = 330)]
        PropertiesId_DroneCPUCost_Base = 330,
        /// <summary>
        /// 1966, one above the Electric occupancy member at 1965.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneCPUCost_Final", Value = 1966)]
        PropertiesId_DroneCPUCost_Final = 1966,
        /// <summary>
        /// Critical _Base ids 1 to 5 go Railgun, Missile, Laser, Plasma, Drone; CriticalDamageRatio
        /// 16 to 20 keeps that order.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneCritical_Base", Value = 5)]
        PropertiesId_DroneCritical_Base = 5,
        /// <summary>
        /// Drone's Critical _Final is 360, five below CriticalDamageRatio_Final at 365; both stay
        /// below 1918.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneCritical_Final", Value = 360)]
        PropertiesId_DroneCritical_Final = 360,
        /// <summary>
        /// CriticalDamageRatio _Base 20 is fifteen above Critical's 5, the same gap as Railgun's 1
        /// and 16.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneCriticalDamageRatio_Base", Value = 20)]
        PropertiesId_DroneCriticalDamageRatio_Base = 20,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneCriticalDamageRatio_Final", Value = 365)]
        PropertiesId_DroneCriticalDamageRatio_Final = 365,
        /// <summary>
        /// Damage_Final ids 425 to 429 go Plasma, Railgun, Missile, Laser, Drone, a different order
        /// from Critical's.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneDamage_Final", Value = 429)]
        PropertiesId_DroneDamage_Final = 429,
        /// <summary>
        /// FrameCache 1967 and NoCache 1968, after DroneCPUCost_Final at 1966.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneDamage_FinalFrameCache", Value = 1967)]
        PropertiesId_DroneDamage_FinalFrameCache = 1967,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneDamage_FinalNoCache", Value = 1968)]
        PropertiesId_DroneDamage_FinalNoCache = 1968,
        /// <summary>
        /// FireCtrlAccuracy _Base 92 to 96 follows the Critical order, Railgun first, Drone last;
        /// Drone's _Final is 370.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneFireCtrlAccuracy_Base", Value = 96)]
        PropertiesId_DroneFireCtrlAccuracy_Base = 96,
        /// <summary>
        /// 370, between the Critical finals at 360 and 365 and ControlRange's 373.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneFireCtrlAccuracy_Final", Value = 370)]
        PropertiesId_DroneFireCtrlAccuracy_Final = 370,
        /// <summary>
        /// Hit _Base ids go Railgun 152, Missile 153, Plasma 154, Drone 155; Laser has no Hit
        /// member here.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneHit_Base", Value = 155)]
        PropertiesId_DroneHit_Base = 155,
        /// <summary>
        /// Hit _Final 1969 is in the run although its _Base, 155, is low.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneHit_Final", Value = 1969)]
        PropertiesId_DroneHit_Final = 1969,
        /// <summary>
        /// LaunchCostEnergy _Base ids step by four: Missile 294, Plasma 298, Railgun 302, Laser
        /// 306, Drone 310.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneLaunchCostEnergy_Base", Value = 310)]
        PropertiesId_DroneLaunchCostEnergy_Base = 310,
        /// <summary>
        /// 1970, one above the Hit _Final.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneLaunchCostEnergy_Final", Value = 1970)]
        PropertiesId_DroneLaunchCostEnergy_Final = 1970,
        /// <summary>
        /// Drone's CD4NextGroup _Final comes as three members with L, M and S prefixes: 1971, 1972
        /// and 1974, DronePowerCost_Final taking 1973 between the last two by name.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneLCD4NextGroup_Final", Value = 1971)]
        PropertiesId_DroneLCD4NextGroup_Final = 1971,
        /// <summary>
        /// LifeDuration: _Base 210, _Final 378, and a separate LifeDurationModify_Base at 213.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneLifeDuration_Base", Value = 210)]
        PropertiesId_DroneLifeDuration_Base = 210,
        /// <summary>
        /// 378, five above the ControlRange _Final at 373.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneLifeDuration_Final", Value = 378)]
        PropertiesId_DroneLifeDuration_Final = 378,
        /// <summary>
        /// LifeDurationModify _Base 213 has no _Final here; it sits three above LifeDuration's 210.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneLifeDurationModify_Base", Value = 213)]
        PropertiesId_DroneLifeDurationModify_Base = 213,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneMCD4NextGroup_Final", Value = 1972)]
        PropertiesId_DroneMCD4NextGroup_Final = 1972,
        /// <summary>
        /// PowerCost _Base ids: Railgun 341, Missile 342, Laser 343, Plasma 344, Drone 345.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DronePowerCost_Base", Value = 345)]
        PropertiesId_DronePowerCost_Base = 345,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DronePowerCost_Final", Value = 1973)]
        PropertiesId_DronePowerCost_Final = 1973,
        /// <summary>
        /// SCD at 1974 comes after PowerCost_Final at 1973 because P sorts before S.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneSCD4NextGroup_Final", Value = 1974)]
        PropertiesId_DroneSCD4NextGroup_Final = 1974,
        /// <summary>
        /// TransverseVelocity _Base ids: Laser 1874, Railgun 1876, Plasma 1878, Missile 1880,
        /// NormalAttack 1882, Drone 1890; Drone's _Final is 1975.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneTransverseVelocity_Base", Value = 1890)]
        PropertiesId_DroneTransverseVelocity_Base = 1890,
        /// <summary>
        /// 1975 closes the Drone members of the run.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneTransverseVelocity_Final", Value = 1975)]
        PropertiesId_DroneTransverseVelocity_Final = 1975,
        /// <summary>
        /// Super weapon energy recovery members come in blocks per three-letter prefix, each
        /// Modify, OnEnergyUse and OnHitByEnemy in that name order: EBB takes 1976 to 1978.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EBBSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 1976)]
        PropertiesId_EBBSuperWeaponEnergyRecoveryModifyMulti_ES = 1976,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 1977)]
        PropertiesId_EBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 1977,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 1978)]
        PropertiesId_EBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 1978,
        /// <summary>
        /// EBC takes 1979 to 1981.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EBCSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 1979)]
        PropertiesId_EBCSuperWeaponEnergyRecoveryModifyMulti_ES = 1979,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 1980)]
        PropertiesId_EBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 1980,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 1981)]
        PropertiesId_EBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 1981,
        /// <summary>
        /// ECA takes 1982 to 1984, EDD 1985 to 1987 and EFF 1988 to 1990.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ECASuperWeaponEnergyRecoveryModifyMulti_ES", Value = 1982)]
        PropertiesId_ECASuperWeaponEnergyRecoveryModifyMulti_ES = 1982,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ECASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 1983)]
        PropertiesId_ECASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 1983,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ECASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 1984)]
        PropertiesId_ECASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 1984,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EDDSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 1985)]
        PropertiesId_EDDSuperWeaponEnergyRecoveryModifyMulti_ES = 1985,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 1986)]
        PropertiesId_EDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 1986,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 1987)]
        PropertiesId_EDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 1987,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EFFSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 1988)]
        PropertiesId_EFFSuperWeaponEnergyRecoveryModifyMulti_ES = 1988,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 1989)]
        PropertiesId_EFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 1989,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 1990)]
        PropertiesId_EFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 1990,
        /// <summary>
        /// EFG has a ModifyMulti member only, 1991; ElectricRealDamage_Final after it keeps 439, so
        /// Energy_Max takes 1992.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EFGSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 1991)]
        PropertiesId_EFGSuperWeaponEnergyRecoveryModifyMulti_ES = 1991,
        /// <summary>
        /// RealDamage _Final ids go Heat 437, Kinetic 438, Electric 439.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ElectricRealDamage_Final", Value = 439)]
        PropertiesId_ElectricRealDamage_Final = 439,
        /// <summary>
        /// Energy_Max, 1992, has neither _Base nor _Final and follows EFG's 1991 in the run.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_Energy_Max", Value = 1992)]
        PropertiesId_Energy_Max = 1992,
        /// <summary>
        /// EnergyDec _Base ids: RoundCD 1086, CostEnergy 1092, CostCPU 1098, CostPower 1102,
        /// FireRange 1106, OnceDamageAmount 1112, PercentageCostEnergy 1756; its seven _Final
        /// members take 1993 to 1999.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecCostCPU_Base", Value = 1098)]
        PropertiesId_EnergyDecCostCPU_Base = 1098,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecCostCPU_Final", Value = 1993)]
        PropertiesId_EnergyDecCostCPU_Final = 1993,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecCostEnergy_Base", Value = 1092)]
        PropertiesId_EnergyDecCostEnergy_Base = 1092,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecCostEnergy_Final", Value = 1994)]
        PropertiesId_EnergyDecCostEnergy_Final = 1994,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecCostPower_Base", Value = 1102)]
        PropertiesId_EnergyDecCostPower_Base = 1102,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecCostPower_Final", Value = 1995)]
        PropertiesId_EnergyDecCostPower_Final = 1995,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecFireRange_Base", Value = 1106)]
        PropertiesId_EnergyDecFireRange_Base = 1106,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecFireRange_Final", Value = 1996)]
        PropertiesId_EnergyDecFireRange_Final = 1996,
        /// <summary>
        /// OnceDamageAmount _Base 1112 is six above FireRange's 1106; _Final 1997.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecOnceDamageAmount_Base", Value = 1112)]
        PropertiesId_EnergyDecOnceDamageAmount_Base = 1112,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecOnceDamageAmount_Final", Value = 1997)]
        PropertiesId_EnergyDecOnceDamageAmount_Final = 1997,
        /// <summary>
        /// EnergyDec PercentageCostEnergy _Base is 1756, far above the other EnergyDec _Base ids at
        /// 1086 to 1112.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecPercentageCostEnergy_Base", Value = 1756)]
        PropertiesId_EnergyDecPercentageCostEnergy_Base = 1756,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecPercentageCostEnergy_Final", Value = 1998)]
        PropertiesId_EnergyDecPercentageCostEnergy_Final = 1998,
        /// <summary>
        /// RoundCD _Base 1086 is the lowest EnergyDec id; _Final 1999 is the last EnergyDec run
        /// member.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecRoundCD_Base", Value = 1086)]
        PropertiesId_EnergyDecRoundCD_Base = 1086,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecRoundCD_Final", Value = 1999)]
        PropertiesId_EnergyDecRoundCD_Final = 1999,
        /// <summary>
        /// The two EnergyOnceRepair _Base ids, 1892 and 1898, sit near the TransverseVelocity ids;
        /// their _Final members take 2000 and 2001.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyOnceRepairAmountByUseSuperEquip_Base", Value = 1892)]
        PropertiesId_EnergyOnceRepairAmountByUseSuperEquip_Base = 1892,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyOnceRepairAmountByUseSuperEquip_Final", Value = 2000)]
        PropertiesId_EnergyOnceRepairAmountByUseSuperEquip_Final = 2000,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyOnceRepairAmountByUseTacticalEquip_Base", Value = 1898)]
        PropertiesId_EnergyOnceRepairAmountByUseTacticalEquip_Base = 1898,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyOnceRepairAmountByUseTacticalEquip_Final", Value = 2001)]
        PropertiesId_EnergyOnceRepairAmountByUseTacticalEquip_Final = 2001,
        /// <summary>
        /// Equip keeps low ids for _Base 1665, _Final 1672 and FireCtrlAccuracy_Base 1673;
        /// FrameCache and NoCache take 2002 and 2003.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipDamage_Base", Value = 1665)]
        PropertiesId_EquipDamage_Base = 1665,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipDamage_Final", Value = 1672)]
        PropertiesId_EquipDamage_Final = 1672,
        /// <summary>
        /// Like Cannon, Drone, Laser, Missile, Plasma and Railgun, Equip pairs a low Damage_Final
        /// with run-numbered FrameCache and NoCache members.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipDamage_FinalFrameCache", Value = 2002)]
        PropertiesId_EquipDamage_FinalFrameCache = 2002,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipDamage_FinalNoCache", Value = 2003)]
        PropertiesId_EquipDamage_FinalNoCache = 2003,
        /// <summary>
        /// 2004, a name with no suffix, between EquipDamage_FinalNoCache at 2003 and the first
        /// occupancy member at 2005.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipEfficiencyBonus", Value = 2004)]
        PropertiesId_EquipEfficiencyBonus = 2004,
        /// <summary>
        /// All three Equip occupancy members are in the run, at 2005, 2007 and 2008, with
        /// FireCtrlAccuracy_Final at 2006 between them by name.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipElectricDamageOccupancy_Base", Value = 2005)]
        PropertiesId_EquipElectricDamageOccupancy_Base = 2005,
        /// <summary>
        /// FireCtrlAccuracy _Base 1673 is one above Damage_Final's 1672.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipFireCtrlAccuracy_Base", Value = 1673)]
        PropertiesId_EquipFireCtrlAccuracy_Base = 1673,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipFireCtrlAccuracy_Final", Value = 2006)]
        PropertiesId_EquipFireCtrlAccuracy_Final = 2006,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipHeatDamageOccupancy_Base", Value = 2007)]
        PropertiesId_EquipHeatDamageOccupancy_Base = 2007,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipKineticDamageOccupancy_Base", Value = 2008)]
        PropertiesId_EquipKineticDamageOccupancy_Base = 2008,
        /// <summary>
        /// ExtraEnergyPackage _Base ids: RoundCD 1117, CostEnergy 1123, CostCPU 1129, CostPower
        /// 1133, OnceRepairAmount 1137; its _Final members take 2009 to 2012 and 2015.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageCostCPU_Base", Value = 1129)]
        PropertiesId_ExtraEnergyPackageCostCPU_Base = 1129,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageCostCPU_Final", Value = 2009)]
        PropertiesId_ExtraEnergyPackageCostCPU_Final = 2009,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageCostEnergy_Base", Value = 1123)]
        PropertiesId_ExtraEnergyPackageCostEnergy_Base = 1123,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageCostEnergy_Final", Value = 2010)]
        PropertiesId_ExtraEnergyPackageCostEnergy_Final = 2010,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageCostPower_Base", Value = 1133)]
        PropertiesId_ExtraEnergyPackageCostPower_Base = 1133,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageCostPower_Final", Value = 2011)]
        PropertiesId_ExtraEnergyPackageCostPower_Final = 2011,
        /// <summary>
        /// OnceRepairAmount _Base 1137 is four above CostPower's 1133; _Final 2012.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageOnceRepairAmount_Base", Value = 1137)]
        PropertiesId_ExtraEnergyPackageOnceRepairAmount_Base = 1137,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageOnceRepairAmount_Final", Value = 2012)]
        PropertiesId_ExtraEnergyPackageOnceRepairAmount_Final = 2012,
        /// <summary>
        /// This _Base and its _Gulid sibling both sit in the run, at 2013 and 2014, before
        /// RoundCD_Final at 2015.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageOnceRepairExtraAmount_Base", Value = 2013)]
        PropertiesId_ExtraEnergyPackageOnceRepairExtraAmount_Base = 2013,
        /// <summary>
        /// _Gulid is a suffix of its own, not _Base or _Final, numbered 2014 by the run.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageOnceRepairExtraAmount_Gulid", Value = 2014)]
        PropertiesId_ExtraEnergyPackageOnceRepairExtraAmount_Gulid = 2014,
        /// <summary>
        /// RoundCD _Base 1117, the lowest ExtraEnergyPackage id; _Final 2015.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageRoundCD_Base", Value = 1117)]
        PropertiesId_ExtraEnergyPackageRoundCD_Base = 1117,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageRoundCD_Final", Value = 2015)]
        PropertiesId_ExtraEnergyPackageRoundCD_Final = 2015,
        /// <summary>
        /// The three FlagShip members take 2016 to 2018; FlagShipTeleportRadius_Final has no _Base
        /// here.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_FlagShipMoveDisableTimeAfterTeleportMulti_NS", Value = 2016)]
        PropertiesId_FlagShipMoveDisableTimeAfterTeleportMulti_NS = 2016,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_FlagShipTeleportDisableTimeAfterTeleportMulti_NS", Value = 2017)]
        PropertiesId_FlagShipTeleportDisableTimeAfterTeleportMulti_NS = 2017,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_FlagShipTeleportRadius_Final", Value = 2018)]
        PropertiesId_FlagShipTeleportRadius_Final = 2018,
        /// <summary>
        /// Kept at 437, one below Kinetic and two below Electric.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_HeatRealDamage_Final", Value = 437)]
        PropertiesId_HeatRealDamage_Final = 437,
        /// <summary>
        /// HOT members 2019 to 2021 come after HeatRealDamage_Final by the case-blind name order.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_HOTArmorAmount", Value = 2019)]
        PropertiesId_HOTArmorAmount = 2019,
        /// <summary>
        /// Only the shield HOT member carries a _FlagShip suffix; the armor and super weapon ones
        /// have none.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_HOTShieldAmount_FlagShip", Value = 2020)]
        PropertiesId_HOTShieldAmount_FlagShip = 2020,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_HOTSuperWeaponEnergyAmount", Value = 2021)]
        PropertiesId_HOTSuperWeaponEnergyAmount = 2021,
        /// <summary>
        /// Invisibility _Base ids: RoundCD 1472, CostEnergy 1478, CostCPU 1484, CostPower 1488,
        /// Delay 1492, RoundCostEnergy 1498; five _Final members take 2022 to 2026.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityCostCPU_Base", Value = 1484)]
        PropertiesId_InvisibilityCostCPU_Base = 1484,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityCostCPU_Final", Value = 2022)]
        PropertiesId_InvisibilityCostCPU_Final = 2022,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityCostEnergy_Base", Value = 1478)]
        PropertiesId_InvisibilityCostEnergy_Base = 1478,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityCostEnergy_Final", Value = 2023)]
        PropertiesId_InvisibilityCostEnergy_Final = 2023,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityCostPower_Base", Value = 1488)]
        PropertiesId_InvisibilityCostPower_Base = 1488,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityCostPower_Final", Value = 2024)]
        PropertiesId_InvisibilityCostPower_Final = 2024,
        /// <summary>
        /// Delay _Base 1492 is four above CostPower's 1488; _Final 2025.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityDelay_Base", Value = 1492)]
        PropertiesId_InvisibilityDelay_Base = 1492,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityDelay_Final", Value = 2025)]
        PropertiesId_InvisibilityDelay_Final = 2025,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityRoundCD_Base", Value = 1472)]
        PropertiesId_InvisibilityRoundCD_Base = 1472,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityRoundCD_Final", Value = 2026)]
        PropertiesId_InvisibilityRoundCD_Final = 2026,
        /// <summary>
        /// Both ends stay low here: _Base 1498, _Final 1503, five apart.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityRoundCostEnergy_Base", Value = 1498)]
        PropertiesId_InvisibilityRoundCostEnergy_Base = 1498,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityRoundCostEnergy_Final", Value = 1503)]
        PropertiesId_InvisibilityRoundCostEnergy_Final = 1503,
        /// <summary>
        /// 438, between Heat at 437 and Electric at 439.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_KineticRealDamage_Final", Value = 438)]
        PropertiesId_KineticRealDamage_Final = 438,
        /// <summary>
        /// AmmoDamageModify _Base ids go Railgun 55, Plasma 56, Laser 57; NormalAttack's is 455 and
        /// Cannon's 1357.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserAmmoDamageModify_Base", Value = 57)]
        PropertiesId_LaserAmmoDamageModify_Base = 57,
        /// <summary>
        /// The three Laser ammo occupancy members take 2027 to 2029.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserAmmoElectricDamageOccupancy_Base", Value = 2027)]
        PropertiesId_LaserAmmoElectricDamageOccupancy_Base = 2027,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserAmmoHeatDamageOccupancy_Base", Value = 2028)]
        PropertiesId_LaserAmmoHeatDamageOccupancy_Base = 2028,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserAmmoKineticDamageOccupancy_Base", Value = 2029)]
        PropertiesId_LaserAmmoKineticDamageOccupancy_Base = 2029,
        /// <summary>
        /// AmmoMaxFireRangeModify _Base ids go Railgun 186, Laser 187, Plasma 188.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserAmmoMaxFireRangeModify_Base", Value = 187)]
        PropertiesId_LaserAmmoMaxFireRangeModify_Base = 187,
        /// <summary>
        /// AmmoReloadTime _Base ids go Missile 290, Plasma 291, Railgun 292, Laser 293; Laser's
        /// _Final is 2030.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserAmmoReloadTime_Base", Value = 293)]
        PropertiesId_LaserAmmoReloadTime_Base = 293,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserAmmoReloadTime_Final", Value = 2030)]
        PropertiesId_LaserAmmoReloadTime_Final = 2030,
        /// <summary>
        /// No plain LaserCD4NextGroup_Final follows; the L, M and S _Final variants sit at 2039,
        /// 2041 and 2043.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserCD4NextGroup_Base", Value = 278)]
        PropertiesId_LaserCD4NextGroup_Base = 278,
        /// <summary>
        /// Wave _Base 261; _Final 2031, which by name comes right after AmmoReloadTime_Final at
        /// 2030.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserCD4NextWave_Base", Value = 261)]
        PropertiesId_LaserCD4NextWave_Base = 261,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserCD4NextWave_Final", Value = 2031)]
        PropertiesId_LaserCD4NextWave_Final = 2031,
        /// <summary>
        /// 328, one above Missile's 327; _Final 2032.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserCPUCost_Base", Value = 328)]
        PropertiesId_LaserCPUCost_Base = 328,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserCPUCost_Final", Value = 2032)]
        PropertiesId_LaserCPUCost_Final = 2032,
        /// <summary>
        /// Laser's _Base ids are low (Critical 3, CriticalDamageRatio 18), and every Laser _Final
        /// except Damage_Final is in the run, 2033 and 2034 here.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserCritical_Base", Value = 3)]
        PropertiesId_LaserCritical_Base = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserCritical_Final", Value = 2033)]
        PropertiesId_LaserCritical_Final = 2033,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserCriticalDamageRatio_Base", Value = 18)]
        PropertiesId_LaserCriticalDamageRatio_Base = 18,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserCriticalDamageRatio_Final", Value = 2034)]
        PropertiesId_LaserCriticalDamageRatio_Final = 2034,
        /// <summary>
        /// 428 is one below Drone's 429; FrameCache and NoCache take 2035 and 2036.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserDamage_Final", Value = 428)]
        PropertiesId_LaserDamage_Final = 428,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserDamage_FinalFrameCache", Value = 2035)]
        PropertiesId_LaserDamage_FinalFrameCache = 2035,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserDamage_FinalNoCache", Value = 2036)]
        PropertiesId_LaserDamage_FinalNoCache = 2036,
        /// <summary>
        /// FireCtrlAccuracy _Base 94, between Missile's 93 and Plasma's 95; _Final 2037.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserFireCtrlAccuracy_Base", Value = 94)]
        PropertiesId_LaserFireCtrlAccuracy_Base = 94,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserFireCtrlAccuracy_Final", Value = 2037)]
        PropertiesId_LaserFireCtrlAccuracy_Final = 2037,
        /// <summary>
        /// 306 is four above Railgun's 302 and four below Drone's 310; _Final 2038.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserLaunchCostEnergy_Base", Value = 306)]
        PropertiesId_LaserLaunchCostEnergy_Base = 306,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserLaunchCostEnergy_Final", Value = 2038)]
        PropertiesId_LaserLaunchCostEnergy_Final = 2038,
        /// <summary>
        /// LCD 2039 sorts before MaxFireRange_Final 2040, and MCD 2041 before PowerCost_Final 2042.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserLCD4NextGroup_Final", Value = 2039)]
        PropertiesId_LaserLCD4NextGroup_Final = 2039,
        /// <summary>
        /// MaxFireRange _Base 176, between Missile's 175 and Plasma's 177; _Final 2040.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserMaxFireRange_Base", Value = 176)]
        PropertiesId_LaserMaxFireRange_Base = 176,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserMaxFireRange_Final", Value = 2040)]
        PropertiesId_LaserMaxFireRange_Final = 2040,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserMCD4NextGroup_Final", Value = 2041)]
        PropertiesId_LaserMCD4NextGroup_Final = 2041,
        /// <summary>
        /// PowerCost _Base 343; _Final 2042, then SCD at 2043.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserPowerCost_Base", Value = 343)]
        PropertiesId_LaserPowerCost_Base = 343,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserPowerCost_Final", Value = 2042)]
        PropertiesId_LaserPowerCost_Final = 2042,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserSCD4NextGroup_Final", Value = 2043)]
        PropertiesId_LaserSCD4NextGroup_Final = 2043,
        /// <summary>
        /// Lowest of the TransverseVelocity _Base ids at 1874; the _Final takes 2044, the last
        /// Laser member in the run.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserTransverseVelocity_Base", Value = 1874)]
        PropertiesId_LaserTransverseVelocity_Base = 1874,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserTransverseVelocity_Final", Value = 2044)]
        PropertiesId_LaserTransverseVelocity_Final = 2044,
        /// <summary>
        /// WeaponDamage _Base ids go Railgun 117, Laser 118, Plasma 119; Cannon's is 1363 and
        /// NormalAttack's 461.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserWeaponDamage_Base", Value = 118)]
        PropertiesId_LaserWeaponDamage_Base = 118,
        /// <summary>
        /// 34, five below DroneAmmoDamage_Base at 39.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileAmmoDamage_Base", Value = 34)]
        PropertiesId_MissileAmmoDamage_Base = 34,
        /// <summary>
        /// Missile ammo occupancy members take 2045 to 2047; Missile has no AmmoMaxFireRangeModify
        /// member here.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileAmmoElectricDamageOccupancy_Base", Value = 2045)]
        PropertiesId_MissileAmmoElectricDamageOccupancy_Base = 2045,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileAmmoHeatDamageOccupancy_Base", Value = 2046)]
        PropertiesId_MissileAmmoHeatDamageOccupancy_Base = 2046,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileAmmoKineticDamageOccupancy_Base", Value = 2047)]
        PropertiesId_MissileAmmoKineticDamageOccupancy_Base = 2047,
        /// <summary>
        /// AmmoReloadTime _Base 290, the lowest of the four reload ids; _Final 2048.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileAmmoReloadTime_Base", Value = 290)]
        PropertiesId_MissileAmmoReloadTime_Base = 290,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileAmmoReloadTime_Final", Value = 2048)]
        PropertiesId_MissileAmmoReloadTime_Final = 2048,
        /// <summary>
        /// 263 is five above Missile's NextWave _Base at 258; the L, M and S _Final variants take
        /// 2058, 2060 and 2062.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileCD4NextGroup_Base", Value = 263)]
        PropertiesId_MissileCD4NextGroup_Base = 263,
        /// <summary>
        /// Wave _Base 258, the lowest of the wave ids; _Final 2049.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileCD4NextWave_Base", Value = 258)]
        PropertiesId_MissileCD4NextWave_Base = 258,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileCD4NextWave_Final", Value = 2049)]
        PropertiesId_MissileCD4NextWave_Final = 2049,
        /// <summary>
        /// CPUCost _Base 327; _Final 2050 follows the wave _Final by name.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileCPUCost_Base", Value = 327)]
        PropertiesId_MissileCPUCost_Base = 327,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileCPUCost_Final", Value = 2050)]
        PropertiesId_MissileCPUCost_Final = 2050,
        /// <summary>
        /// Critical _Base 2 and CriticalDamageRatio 17 are one above Railgun's 1 and 16; their
        /// _Final members take 2051 and 2052.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileCritical_Base", Value = 2)]
        PropertiesId_MissileCritical_Base = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileCritical_Final", Value = 2051)]
        PropertiesId_MissileCritical_Final = 2051,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileCriticalDamageRatio_Base", Value = 17)]
        PropertiesId_MissileCriticalDamageRatio_Base = 17,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileCriticalDamageRatio_Final", Value = 2052)]
        PropertiesId_MissileCriticalDamageRatio_Final = 2052,
        /// <summary>
        /// Missile's low _Final at 427; FrameCache 2053 and NoCache 2054 follow in the run.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileDamage_Final", Value = 427)]
        PropertiesId_MissileDamage_Final = 427,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileDamage_FinalFrameCache", Value = 2053)]
        PropertiesId_MissileDamage_FinalFrameCache = 2053,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileDamage_FinalNoCache", Value = 2054)]
        PropertiesId_MissileDamage_FinalNoCache = 2054,
        /// <summary>
        /// 93, one above Railgun's 92; _Final 2055.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileFireCtrlAccuracy_Base", Value = 93)]
        PropertiesId_MissileFireCtrlAccuracy_Base = 93,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileFireCtrlAccuracy_Final", Value = 2055)]
        PropertiesId_MissileFireCtrlAccuracy_Final = 2055,
        /// <summary>
        /// Hit _Base 153 and _Final 2056; LaunchCostEnergy, next, has _Base 294 and _Final 2057.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileHit_Base", Value = 153)]
        PropertiesId_MissileHit_Base = 153,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileHit_Final", Value = 2056)]
        PropertiesId_MissileHit_Final = 2056,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileLaunchCostEnergy_Base", Value = 294)]
        PropertiesId_MissileLaunchCostEnergy_Base = 294,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileLaunchCostEnergy_Final", Value = 2057)]
        PropertiesId_MissileLaunchCostEnergy_Final = 2057,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileLCD4NextGroup_Final", Value = 2058)]
        PropertiesId_MissileLCD4NextGroup_Final = 2058,
        /// <summary>
        /// MaxFireRange _Base ids go Railgun 174, Missile 175, Laser 176, Plasma 177, one above
        /// DroneAmmoControlRange_Base at 173.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileMaxFireRange_Base", Value = 175)]
        PropertiesId_MissileMaxFireRange_Base = 175,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileMaxFireRange_Final", Value = 2059)]
        PropertiesId_MissileMaxFireRange_Final = 2059,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileMCD4NextGroup_Final", Value = 2060)]
        PropertiesId_MissileMCD4NextGroup_Final = 2060,
        /// <summary>
        /// PowerCost _Base 342; _Final 2061 lies between MCD at 2060 and SCD at 2062.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissilePowerCost_Base", Value = 342)]
        PropertiesId_MissilePowerCost_Base = 342,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissilePowerCost_Final", Value = 2061)]
        PropertiesId_MissilePowerCost_Final = 2061,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileSCD4NextGroup_Final", Value = 2062)]
        PropertiesId_MissileSCD4NextGroup_Final = 2062,
        /// <summary>
        /// TransverseVelocity _Base 1880; _Final 2063 is the last Missile member in the run.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileTransverseVelocity_Base", Value = 1880)]
        PropertiesId_MissileTransverseVelocity_Base = 1880,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileTransverseVelocity_Final", Value = 2063)]
        PropertiesId_MissileTransverseVelocity_Final = 2063,
        /// <summary>
        /// The N-prefixed super weapon blocks take 2064 to 2079: NBB, NBC, NCA, NDD and NFF three
        /// each, NFG one.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NBBSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2064)]
        PropertiesId_NBBSuperWeaponEnergyRecoveryModifyMulti_ES = 2064,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2065)]
        PropertiesId_NBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2065,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2066)]
        PropertiesId_NBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2066,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NBCSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2067)]
        PropertiesId_NBCSuperWeaponEnergyRecoveryModifyMulti_ES = 2067,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2068)]
        PropertiesId_NBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2068,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2069)]
        PropertiesId_NBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2069,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NCASuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2070)]
        PropertiesId_NCASuperWeaponEnergyRecoveryModifyMulti_ES = 2070,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2071)]
        PropertiesId_NCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2071,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2072)]
        PropertiesId_NCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2072,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NDDSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2073)]
        PropertiesId_NDDSuperWeaponEnergyRecoveryModifyMulti_ES = 2073,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2074)]
        PropertiesId_NDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2074,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2075)]
        PropertiesId_NDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2075,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NFFSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2076)]
        PropertiesId_NFFSuperWeaponEnergyRecoveryModifyMulti_ES = 2076,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2077)]
        PropertiesId_NFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2077,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2078)]
        PropertiesId_NFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2078,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NFGSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2079)]
        PropertiesId_NFGSuperWeaponEnergyRecoveryModifyMulti_ES = 2079,
        /// <summary>
        /// NormalAttack low ids sit between 446 (Critical_Base) and 482 (CD4NextGroup_Base); its
        /// ammo occupancy members take 2080 to 2082.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackAmmoDamageModify_Base", Value = 455)]
        PropertiesId_NormalAttackAmmoDamageModify_Base = 455,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackAmmoElectricDamageOccupancy_Base", Value = 2080)]
        PropertiesId_NormalAttackAmmoElectricDamageOccupancy_Base = 2080,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackAmmoHeatDamageOccupancy_Base", Value = 2081)]
        PropertiesId_NormalAttackAmmoHeatDamageOccupancy_Base = 2081,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackAmmoKineticDamageOccupancy_Base", Value = 2082)]
        PropertiesId_NormalAttackAmmoKineticDamageOccupancy_Base = 2082,
        /// <summary>
        /// AmmoMaxFireRangeModify _Base 477 has no _Final here, like its Railgun, Laser, Plasma and
        /// Cannon counterparts.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackAmmoMaxFireRangeModify_Base", Value = 477)]
        PropertiesId_NormalAttackAmmoMaxFireRangeModify_Base = 477,
        /// <summary>
        /// NormalAttack has an AmmoReloadTime _Final at 2083 but no _Base member for it here.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackAmmoReloadTime_Final", Value = 2083)]
        PropertiesId_NormalAttackAmmoReloadTime_Final = 2083,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackCD4NextGroup_Base", Value = 482)]
        PropertiesId_NormalAttackCD4NextGroup_Base = 482,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackCD4NextGroup_Final", Value = 2084)]
        PropertiesId_NormalAttackCD4NextGroup_Final = 2084,
        /// <summary>
        /// Wave 481 and Group 482 sit one apart, Wave lower though declared second; _Final members
        /// are 2084 for Group and 2085 for Wave.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackCD4NextWave_Base", Value = 481)]
        PropertiesId_NormalAttackCD4NextWave_Base = 481,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackCD4NextWave_Final", Value = 2085)]
        PropertiesId_NormalAttackCD4NextWave_Final = 2085,
        /// <summary>
        /// Critical _Base 446 and CriticalDamageRatio 449, three apart as Cannon's 1347 and 1350
        /// are; _Final members 2086 and 2087.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackCritical_Base", Value = 446)]
        PropertiesId_NormalAttackCritical_Base = 446,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackCritical_Final", Value = 2086)]
        PropertiesId_NormalAttackCritical_Final = 2086,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackCriticalDamageRatio_Base", Value = 449)]
        PropertiesId_NormalAttackCriticalDamageRatio_Base = 449,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackCriticalDamageRatio_Final", Value = 2087)]
        PropertiesId_NormalAttackCriticalDamageRatio_Final = 2087,
        /// <summary>
        /// Unlike the other weapons, NormalAttack's Damage_Final is in the run at 2088, with no
        /// FrameCache or NoCache members.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackDamage_Final", Value = 2088)]
        PropertiesId_NormalAttackDamage_Final = 2088,
        /// <summary>
        /// FireCtrlAccuracy _Base 456 is one above AmmoDamageModify's 455, as Cannon's 1358 is one
        /// above 1357.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackFireCtrlAccuracy_Base", Value = 456)]
        PropertiesId_NormalAttackFireCtrlAccuracy_Base = 456,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackFireCtrlAccuracy_Final", Value = 2089)]
        PropertiesId_NormalAttackFireCtrlAccuracy_Final = 2089,
        /// <summary>
        /// Hit _Base 466; _Final 2090, after FireCtrlAccuracy_Final at 2089.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackHit_Base", Value = 466)]
        PropertiesId_NormalAttackHit_Base = 466,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackHit_Final", Value = 2090)]
        PropertiesId_NormalAttackHit_Final = 2090,
        /// <summary>
        /// Another _Final with no _Base member of its own here.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackLaunchCostEnergy_Final", Value = 2091)]
        PropertiesId_NormalAttackLaunchCostEnergy_Final = 2091,
        /// <summary>
        /// MaxFireRange _Base 472 is five below AmmoMaxFireRangeModify's 477, the same gap as
        /// Cannon's 1372 and 1377.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackMaxFireRange_Base", Value = 472)]
        PropertiesId_NormalAttackMaxFireRange_Base = 472,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackMaxFireRange_Final", Value = 2092)]
        PropertiesId_NormalAttackMaxFireRange_Final = 2092,
        /// <summary>
        /// TransverseVelocity _Base 1882, the only NormalAttack _Base outside 446 to 482; _Final
        /// 2093.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackTransverseVelocity_Base", Value = 1882)]
        PropertiesId_NormalAttackTransverseVelocity_Base = 1882,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackTransverseVelocity_Final", Value = 2093)]
        PropertiesId_NormalAttackTransverseVelocity_Final = 2093,
        /// <summary>
        /// 461; after it the run continues with the O-prefixed super weapon blocks at 2094.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackWeaponDamage_Base", Value = 461)]
        PropertiesId_NormalAttackWeaponDamage_Base = 461,
        /// <summary>
        /// O-prefixed blocks take 2094 to 2109 in the same pattern as the N ones: five prefixes of
        /// three and OFG alone.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OBBSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2094)]
        PropertiesId_OBBSuperWeaponEnergyRecoveryModifyMulti_ES = 2094,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2095)]
        PropertiesId_OBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2095,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2096)]
        PropertiesId_OBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2096,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OBCSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2097)]
        PropertiesId_OBCSuperWeaponEnergyRecoveryModifyMulti_ES = 2097,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2098)]
        PropertiesId_OBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2098,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2099)]
        PropertiesId_OBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2099,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OCASuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2100)]
        PropertiesId_OCASuperWeaponEnergyRecoveryModifyMulti_ES = 2100,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2101)]
        PropertiesId_OCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2101,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2102)]
        PropertiesId_OCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2102,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ODDSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2103)]
        PropertiesId_ODDSuperWeaponEnergyRecoveryModifyMulti_ES = 2103,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ODDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2104)]
        PropertiesId_ODDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2104,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ODDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2105)]
        PropertiesId_ODDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2105,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OFFSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2106)]
        PropertiesId_OFFSuperWeaponEnergyRecoveryModifyMulti_ES = 2106,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2107)]
        PropertiesId_OFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2107,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2108)]
        PropertiesId_OFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2108,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OFGSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2109)]
        PropertiesId_OFGSuperWeaponEnergyRecoveryModifyMulti_ES = 2109,
        /// <summary>
        /// 2110 sits between OFG at 2109 and Plasma's ammo occupancy members at 2111.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PercentDamage", Value = 2110)]
        PropertiesId_PercentDamage = 2110,
        /// <summary>
        /// AmmoDamageModify _Base 56 sits between Railgun's 55 and Laser's 57; Plasma's occupancy
        /// members take 2111 to 2113.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaAmmoDamageModify_Base", Value = 56)]
        PropertiesId_PlasmaAmmoDamageModify_Base = 56,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaAmmoElectricDamageOccupancy_Base", Value = 2111)]
        PropertiesId_PlasmaAmmoElectricDamageOccupancy_Base = 2111,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaAmmoHeatDamageOccupancy_Base", Value = 2112)]
        PropertiesId_PlasmaAmmoHeatDamageOccupancy_Base = 2112,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaAmmoKineticDamageOccupancy_Base", Value = 2113)]
        PropertiesId_PlasmaAmmoKineticDamageOccupancy_Base = 2113,
        /// <summary>
        /// 188, the highest of the three AmmoMaxFireRangeModify ids.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaAmmoMaxFireRangeModify_Base", Value = 188)]
        PropertiesId_PlasmaAmmoMaxFireRangeModify_Base = 188,
        /// <summary>
        /// 291, one above Missile's 290; _Final 2114.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaAmmoReloadTime_Base", Value = 291)]
        PropertiesId_PlasmaAmmoReloadTime_Base = 291,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaAmmoReloadTime_Final", Value = 2114)]
        PropertiesId_PlasmaAmmoReloadTime_Final = 2114,
        /// <summary>
        /// 268; the L, M and S _Final variants sit at 2124, 2126 and 2128.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaCD4NextGroup_Base", Value = 268)]
        PropertiesId_PlasmaCD4NextGroup_Base = 268,
        /// <summary>
        /// 259, second of the wave ids after Missile's 258; _Final 2115.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaCD4NextWave_Base", Value = 259)]
        PropertiesId_PlasmaCD4NextWave_Base = 259,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaCD4NextWave_Final", Value = 2115)]
        PropertiesId_PlasmaCD4NextWave_Final = 2115,
        /// <summary>
        /// CPUCost _Base 329; _Final 2116.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaCPUCost_Base", Value = 329)]
        PropertiesId_PlasmaCPUCost_Base = 329,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaCPUCost_Final", Value = 2116)]
        PropertiesId_PlasmaCPUCost_Final = 2116,
        /// <summary>
        /// Critical _Base 4 and CriticalDamageRatio 19; their _Final members take 2117 and 2118.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaCritical_Base", Value = 4)]
        PropertiesId_PlasmaCritical_Base = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaCritical_Final", Value = 2117)]
        PropertiesId_PlasmaCritical_Final = 2117,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaCriticalDamageRatio_Base", Value = 19)]
        PropertiesId_PlasmaCriticalDamageRatio_Base = 19,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaCriticalDamageRatio_Final", Value = 2118)]
        PropertiesId_PlasmaCriticalDamageRatio_Final = 2118,
        /// <summary>
        /// Lowest of the Damage_Final ids at 425; FrameCache 2119 and NoCache 2120.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaDamage_Final", Value = 425)]
        PropertiesId_PlasmaDamage_Final = 425,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaDamage_FinalFrameCache", Value = 2119)]
        PropertiesId_PlasmaDamage_FinalFrameCache = 2119,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaDamage_FinalNoCache", Value = 2120)]
        PropertiesId_PlasmaDamage_FinalNoCache = 2120,
        /// <summary>
        /// FireCtrlAccuracy _Base 95; _Final 2121.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaFireCtrlAccuracy_Base", Value = 95)]
        PropertiesId_PlasmaFireCtrlAccuracy_Base = 95,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaFireCtrlAccuracy_Final", Value = 2121)]
        PropertiesId_PlasmaFireCtrlAccuracy_Final = 2121,
        /// <summary>
        /// Hit _Base 154, between Missile's 153 and Drone's 155; _Final 2122.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaHit_Base", Value = 154)]
        PropertiesId_PlasmaHit_Base = 154,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaHit_Final", Value = 2122)]
        PropertiesId_PlasmaHit_Final = 2122,
        /// <summary>
        /// LaunchCostEnergy _Base 298; _Final 2123.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaLaunchCostEnergy_Base", Value = 298)]
        PropertiesId_PlasmaLaunchCostEnergy_Base = 298,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaLaunchCostEnergy_Final", Value = 2123)]
        PropertiesId_PlasmaLaunchCostEnergy_Final = 2123,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaLCD4NextGroup_Final", Value = 2124)]
        PropertiesId_PlasmaLCD4NextGroup_Final = 2124,
        /// <summary>
        /// MaxFireRange _Base 177, the highest of the four; _Final 2125.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaMaxFireRange_Base", Value = 177)]
        PropertiesId_PlasmaMaxFireRange_Base = 177,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaMaxFireRange_Final", Value = 2125)]
        PropertiesId_PlasmaMaxFireRange_Final = 2125,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaMCD4NextGroup_Final", Value = 2126)]
        PropertiesId_PlasmaMCD4NextGroup_Final = 2126,
        /// <summary>
        /// PowerCost _Base 344; _Final 2127, between MCD at 2126 and SCD at 2128.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaPowerCost_Base", Value = 344)]
        PropertiesId_PlasmaPowerCost_Base = 344,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaPowerCost_Final", Value = 2127)]
        PropertiesId_PlasmaPowerCost_Final = 2127,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaSCD4NextGroup_Final", Value = 2128)]
        PropertiesId_PlasmaSCD4NextGroup_Final = 2128,
        /// <summary>
        /// TransverseVelocity _Base 1878; _Final 2129.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaTransverseVelocity_Base", Value = 1878)]
        PropertiesId_PlasmaTransverseVelocity_Base = 1878,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaTransverseVelocity_Final", Value = 2129)]
        PropertiesId_PlasmaTransverseVelocity_Final = 2129,
        /// <summary>
        /// WeaponDamage _Base 119, the highest of the three; no PlasmaWeaponDamage_Final member
        /// appears.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaWeaponDamage_Base", Value = 119)]
        PropertiesId_PlasmaWeaponDamage_Base = 119,
        /// <summary>
        /// Production members take 2130 to 2141: Ammo, Equip, Ship, Weapon, each with Item, Money,
        /// Time.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionAmmoItemMulti_NS", Value = 2130)]
        PropertiesId_ProductionAmmoItemMulti_NS = 2130,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionAmmoMoneyMulti_NS", Value = 2131)]
        PropertiesId_ProductionAmmoMoneyMulti_NS = 2131,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionAmmoTimeMulti_NS", Value = 2132)]
        PropertiesId_ProductionAmmoTimeMulti_NS = 2132,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionEquipItemMulti_NS", Value = 2133)]
        PropertiesId_ProductionEquipItemMulti_NS = 2133,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionEquipMoneyMulti_NS", Value = 2134)]
        PropertiesId_ProductionEquipMoneyMulti_NS = 2134,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionEquipTimeMulti_NS", Value = 2135)]
        PropertiesId_ProductionEquipTimeMulti_NS = 2135,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionShipItemMulti_NS", Value = 2136)]
        PropertiesId_ProductionShipItemMulti_NS = 2136,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionShipMoneyMulti_NS", Value = 2137)]
        PropertiesId_ProductionShipMoneyMulti_NS = 2137,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionShipTimeMulti_NS", Value = 2138)]
        PropertiesId_ProductionShipTimeMulti_NS = 2138,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionWeaponItemMulti_NS", Value = 2139)]
        PropertiesId_ProductionWeaponItemMulti_NS = 2139,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionWeaponMoneyMulti_NS", Value = 2140)]
        PropertiesId_ProductionWeaponMoneyMulti_NS = 2140,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionWeaponTimeMulti_NS", Value = 2141)]
        PropertiesId_ProductionWeaponTimeMulti_NS = 2141,
        /// <summary>
        /// Railgun holds the lowest id in several weapon series: Critical 1, CriticalDamageRatio
        /// 16, AmmoDamageModify 55, FireCtrlAccuracy 92.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunAmmoDamageModify_Base", Value = 55)]
        PropertiesId_RailgunAmmoDamageModify_Base = 55,
        /// <summary>
        /// 2142 to 2144 for Railgun's three ammo occupancy members.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunAmmoElectricDamageOccupancy_Base", Value = 2142)]
        PropertiesId_RailgunAmmoElectricDamageOccupancy_Base = 2142,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunAmmoHeatDamageOccupancy_Base", Value = 2143)]
        PropertiesId_RailgunAmmoHeatDamageOccupancy_Base = 2143,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunAmmoKineticDamageOccupancy_Base", Value = 2144)]
        PropertiesId_RailgunAmmoKineticDamageOccupancy_Base = 2144,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunAmmoMaxFireRangeModify_Base", Value = 186)]
        PropertiesId_RailgunAmmoMaxFireRangeModify_Base = 186,
        /// <summary>
        /// AmmoReloadTime _Base 292; _Final 2145.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunAmmoReloadTime_Base", Value = 292)]
        PropertiesId_RailgunAmmoReloadTime_Base = 292,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunAmmoReloadTime_Final", Value = 2145)]
        PropertiesId_RailgunAmmoReloadTime_Final = 2145,
        /// <summary>
        /// Group _Base 273; the L, M and S _Final variants take 2155, 2157 and 2159.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunCD4NextGroup_Base", Value = 273)]
        PropertiesId_RailgunCD4NextGroup_Base = 273,
        /// <summary>
        /// Wave _Base 260; _Final 2146.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunCD4NextWave_Base", Value = 260)]
        PropertiesId_RailgunCD4NextWave_Base = 260,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunCD4NextWave_Final", Value = 2146)]
        PropertiesId_RailgunCD4NextWave_Final = 2146,
        /// <summary>
        /// CPUCost _Base 326, the lowest CPUCost id; _Final 2147.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunCPUCost_Base", Value = 326)]
        PropertiesId_RailgunCPUCost_Base = 326,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunCPUCost_Final", Value = 2147)]
        PropertiesId_RailgunCPUCost_Final = 2147,
        /// <summary>
        /// Value 1 is the lowest in the enum and no member has 0, so default(PropertiesId) matches
        /// no name.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunCritical_Base", Value = 1)]
        PropertiesId_RailgunCritical_Base = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunCritical_Final", Value = 2148)]
        PropertiesId_RailgunCritical_Final = 2148,
        /// <summary>
        /// CriticalDamageRatio _Base 16; _Final 2149.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunCriticalDamageRatio_Base", Value = 16)]
        PropertiesId_RailgunCriticalDamageRatio_Base = 16,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunCriticalDamageRatio_Final", Value = 2149)]
        PropertiesId_RailgunCriticalDamageRatio_Final = 2149,
        /// <summary>
        /// 426; FrameCache 2150 and NoCache 2151.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunDamage_Final", Value = 426)]
        PropertiesId_RailgunDamage_Final = 426,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunDamage_FinalFrameCache", Value = 2150)]
        PropertiesId_RailgunDamage_FinalFrameCache = 2150,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunDamage_FinalNoCache", Value = 2151)]
        PropertiesId_RailgunDamage_FinalNoCache = 2151,
        /// <summary>
        /// FireCtrlAccuracy _Base 92, the lowest of its series; _Final 2152.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunFireCtrlAccuracy_Base", Value = 92)]
        PropertiesId_RailgunFireCtrlAccuracy_Base = 92,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunFireCtrlAccuracy_Final", Value = 2152)]
        PropertiesId_RailgunFireCtrlAccuracy_Final = 2152,
        /// <summary>
        /// Hit _Base 152, the lowest Hit id; _Final 2153.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunHit_Base", Value = 152)]
        PropertiesId_RailgunHit_Base = 152,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunHit_Final", Value = 2153)]
        PropertiesId_RailgunHit_Final = 2153,
        /// <summary>
        /// LaunchCostEnergy _Base 302; _Final 2154.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunLaunchCostEnergy_Base", Value = 302)]
        PropertiesId_RailgunLaunchCostEnergy_Base = 302,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunLaunchCostEnergy_Final", Value = 2154)]
        PropertiesId_RailgunLaunchCostEnergy_Final = 2154,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunLCD4NextGroup_Final", Value = 2155)]
        PropertiesId_RailgunLCD4NextGroup_Final = 2155,
        /// <summary>
        /// MaxFireRange _Base 174, the lowest of its series; _Final 2156.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunMaxFireRange_Base", Value = 174)]
        PropertiesId_RailgunMaxFireRange_Base = 174,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunMaxFireRange_Final", Value = 2156)]
        PropertiesId_RailgunMaxFireRange_Final = 2156,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunMCD4NextGroup_Final", Value = 2157)]
        PropertiesId_RailgunMCD4NextGroup_Final = 2157,
        /// <summary>
        /// PowerCost _Base 341, the lowest PowerCost id; _Final 2158.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunPowerCost_Base", Value = 341)]
        PropertiesId_RailgunPowerCost_Base = 341,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunPowerCost_Final", Value = 2158)]
        PropertiesId_RailgunPowerCost_Final = 2158,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunSCD4NextGroup_Final", Value = 2159)]
        PropertiesId_RailgunSCD4NextGroup_Final = 2159,
        /// <summary>
        /// TransverseVelocity _Base 1876; _Final 2160.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunTransverseVelocity_Base", Value = 1876)]
        PropertiesId_RailgunTransverseVelocity_Base = 1876,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunTransverseVelocity_Final", Value = 2160)]
        PropertiesId_RailgunTransverseVelocity_Final = 2160,
        /// <summary>
        /// WeaponDamage _Base 117; the run continues at 2161 with RangeDisturber's first _Final.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunWeaponDamage_Base", Value = 117)]
        PropertiesId_RailgunWeaponDamage_Base = 117,
        /// <summary>
        /// RangeDisturber _Base ids: RoundCD 903, CostEnergy 909, CostCPU 915, CostPower 919,
        /// FireRange 923, PercentageCostEnergy 1738; _Final members take 2161 to 2166.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberCostCPU_Base", Value = 915)]
        PropertiesId_RangeDisturberCostCPU_Base = 915,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberCostCPU_Final", Value = 2161)]
        PropertiesId_RangeDisturberCostCPU_Final = 2161,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberCostEnergy_Base", Value = 909)]
        PropertiesId_RangeDisturberCostEnergy_Base = 909,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberCostEnergy_Final", Value = 2162)]
        PropertiesId_RangeDisturberCostEnergy_Final = 2162,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberCostPower_Base", Value = 919)]
        PropertiesId_RangeDisturberCostPower_Base = 919,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberCostPower_Final", Value = 2163)]
        PropertiesId_RangeDisturberCostPower_Final = 2163,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberFireRange_Base", Value = 923)]
        PropertiesId_RangeDisturberFireRange_Base = 923,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberFireRange_Final", Value = 2164)]
        PropertiesId_RangeDisturberFireRange_Final = 2164,
        /// <summary>
        /// PercentageCostEnergy _Base 1738 sits far above the other RangeDisturber _Base ids at 903
        /// to 923.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberPercentageCostEnergy_Base", Value = 1738)]
        PropertiesId_RangeDisturberPercentageCostEnergy_Base = 1738,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberPercentageCostEnergy_Final", Value = 2165)]
        PropertiesId_RangeDisturberPercentageCostEnergy_Final = 2165,
        /// <summary>
        /// RoundCD _Base 903 is the family's lowest id though declared last; _Final 2166.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberRoundCD_Base", Value = 903)]
        PropertiesId_RangeDisturberRoundCD_Base = 903,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberRoundCD_Final", Value = 2166)]
        PropertiesId_RangeDisturberRoundCD_Final = 2166,
        /// <summary>
        /// R-prefixed blocks take 2167 to 2178: RBB, RBC, RCA and RDD, three each; RFF and RFG come
        /// later by name, after RemoteSignalDisturber, at 2233 to 2236.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RBBSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2167)]
        PropertiesId_RBBSuperWeaponEnergyRecoveryModifyMulti_ES = 2167,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2168)]
        PropertiesId_RBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2168,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2169)]
        PropertiesId_RBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2169,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RBCSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2170)]
        PropertiesId_RBCSuperWeaponEnergyRecoveryModifyMulti_ES = 2170,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2171)]
        PropertiesId_RBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2171,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2172)]
        PropertiesId_RBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2172,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RCASuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2173)]
        PropertiesId_RCASuperWeaponEnergyRecoveryModifyMulti_ES = 2173,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2174)]
        PropertiesId_RCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2174,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2175)]
        PropertiesId_RCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2175,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RDDSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2176)]
        PropertiesId_RDDSuperWeaponEnergyRecoveryModifyMulti_ES = 2176,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2177)]
        PropertiesId_RDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2177,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2178)]
        PropertiesId_RDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2178,
        /// <summary>
        /// A _Final with no _Base here, placed by name between RDD and Remote at 2179.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RealDamageReduce_Final", Value = 2179)]
        PropertiesId_RealDamageReduce_Final = 2179,
        /// <summary>
        /// RemoteAccuracyDisturber keeps low _Base ids in two places: RoundCD 351,
        /// PercentageCostEnergy 353, FireRange 355, then CostCPU 1055 and CostPower 1057; _Final
        /// members take 2180 to 2184.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberCostCPU_Base", Value = 1055)]
        PropertiesId_RemoteAccuracyDisturberCostCPU_Base = 1055,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberCostCPU_Final", Value = 2180)]
        PropertiesId_RemoteAccuracyDisturberCostCPU_Final = 2180,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberCostPower_Base", Value = 1057)]
        PropertiesId_RemoteAccuracyDisturberCostPower_Base = 1057,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberCostPower_Final", Value = 2181)]
        PropertiesId_RemoteAccuracyDisturberCostPower_Final = 2181,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberFireRange_Base", Value = 355)]
        PropertiesId_RemoteAccuracyDisturberFireRange_Base = 355,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberFireRange_Final", Value = 2182)]
        PropertiesId_RemoteAccuracyDisturberFireRange_Final = 2182,
        /// <summary>
        /// PercentageCostEnergy _Base 353 lies two above RoundCD's 351 and two below FireRange's
        /// 355.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberPercentageCostEnergy_Base", Value = 353)]
        PropertiesId_RemoteAccuracyDisturberPercentageCostEnergy_Base = 353,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberPercentageCostEnergy_Final", Value = 2183)]
        PropertiesId_RemoteAccuracyDisturberPercentageCostEnergy_Final = 2183,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberRoundCD_Base", Value = 351)]
        PropertiesId_RemoteAccuracyDisturberRoundCD_Base = 351,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberRoundCD_Final", Value = 2184)]
        PropertiesId_RemoteAccuracyDisturberRoundCD_Final = 2184,
        /// <summary>
        /// Same split for RemoteAtkDisturber: RoundCD 319, PercentageCostEnergy 324, FireRange 331,
        /// CostCPU 1004, CostPower 1009; _Final members 2185 to 2189.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberCostCPU_Base", Value = 1004)]
        PropertiesId_RemoteAtkDisturberCostCPU_Base = 1004,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberCostCPU_Final", Value = 2185)]
        PropertiesId_RemoteAtkDisturberCostCPU_Final = 2185,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberCostPower_Base", Value = 1009)]
        PropertiesId_RemoteAtkDisturberCostPower_Base = 1009,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberCostPower_Final", Value = 2186)]
        PropertiesId_RemoteAtkDisturberCostPower_Final = 2186,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberFireRange_Base", Value = 331)]
        PropertiesId_RemoteAtkDisturberFireRange_Base = 331,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberFireRange_Final", Value = 2187)]
        PropertiesId_RemoteAtkDisturberFireRange_Final = 2187,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberPercentageCostEnergy_Base", Value = 324)]
        PropertiesId_RemoteAtkDisturberPercentageCostEnergy_Base = 324,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberPercentageCostEnergy_Final", Value = 2188)]
        PropertiesId_RemoteAtkDisturberPercentageCostEnergy_Final = 2188,
        /// <summary>
        /// RoundCD _Base 319 is this family's lowest id though declared last; _Final 2189.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberRoundCD_Base", Value = 319)]
        PropertiesId_RemoteAtkDisturberRoundCD_Base = 319,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberRoundCD_Final", Value = 2189)]
        PropertiesId_RemoteAtkDisturberRoundCD_Final = 2189,
        /// <summary>
        /// RemoteDefAsst: RoundCD 215, PercentageCostEnergy 228, FireRange 248, CostCPU 977,
        /// CostPower 979; _Final members 2190 to 2194.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstCostCPU_Base", Value = 977)]
        PropertiesId_RemoteDefAsstCostCPU_Base = 977,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstCostCPU_Final", Value = 2190)]
        PropertiesId_RemoteDefAsstCostCPU_Final = 2190,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstCostPower_Base", Value = 979)]
        PropertiesId_RemoteDefAsstCostPower_Base = 979,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstCostPower_Final", Value = 2191)]
        PropertiesId_RemoteDefAsstCostPower_Final = 2191,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstFireRange_Base", Value = 248)]
        PropertiesId_RemoteDefAsstFireRange_Base = 248,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstFireRange_Final", Value = 2192)]
        PropertiesId_RemoteDefAsstFireRange_Final = 2192,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstPercentageCostEnergy_Base", Value = 228)]
        PropertiesId_RemoteDefAsstPercentageCostEnergy_Base = 228,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstPercentageCostEnergy_Final", Value = 2193)]
        PropertiesId_RemoteDefAsstPercentageCostEnergy_Final = 2193,
        /// <summary>
        /// RoundCD _Base 215, one below ShipSpeed_Base at 216; _Final 2194.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstRoundCD_Base", Value = 215)]
        PropertiesId_RemoteDefAsstRoundCD_Base = 215,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstRoundCD_Final", Value = 2194)]
        PropertiesId_RemoteDefAsstRoundCD_Final = 2194,
        /// <summary>
        /// RemoteDefDisturber: RoundCD 525, PercentageCostEnergy 534, FireRange 538, CostCPU 1125,
        /// CostPower 1131; _Final members 2195 to 2199.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberCostCPU_Base", Value = 1125)]
        PropertiesId_RemoteDefDisturberCostCPU_Base = 1125,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberCostCPU_Final", Value = 2195)]
        PropertiesId_RemoteDefDisturberCostCPU_Final = 2195,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberCostPower_Base", Value = 1131)]
        PropertiesId_RemoteDefDisturberCostPower_Base = 1131,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberCostPower_Final", Value = 2196)]
        PropertiesId_RemoteDefDisturberCostPower_Final = 2196,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberFireRange_Base", Value = 538)]
        PropertiesId_RemoteDefDisturberFireRange_Base = 538,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberFireRange_Final", Value = 2197)]
        PropertiesId_RemoteDefDisturberFireRange_Final = 2197,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberPercentageCostEnergy_Base", Value = 534)]
        PropertiesId_RemoteDefDisturberPercentageCostEnergy_Base = 534,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberPercentageCostEnergy_Final", Value = 2198)]
        PropertiesId_RemoteDefDisturberPercentageCostEnergy_Final = 2198,
        /// <summary>
        /// RoundCD _Base 525 is this family's lowest id; _Final 2199.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberRoundCD_Base", Value = 525)]
        PropertiesId_RemoteDefDisturberRoundCD_Base = 525,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberRoundCD_Final", Value = 2199)]
        PropertiesId_RemoteDefDisturberRoundCD_Final = 2199,
        /// <summary>
        /// RemoteEnergyRepairer _Base ids: RoundCD 1441, CostEnergy 1447, CostCPU 1453, CostPower
        /// 1457, FireRange 1461, OnceRepairAmount 1467; _Final members 2200 to 2202, 2204, 2205 and
        /// 2207.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerCostCPU_Base", Value = 1453)]
        PropertiesId_RemoteEnergyRepairerCostCPU_Base = 1453,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerCostCPU_Final", Value = 2200)]
        PropertiesId_RemoteEnergyRepairerCostCPU_Final = 2200,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerCostEnergy_Base", Value = 1447)]
        PropertiesId_RemoteEnergyRepairerCostEnergy_Base = 1447,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerCostEnergy_Final", Value = 2201)]
        PropertiesId_RemoteEnergyRepairerCostEnergy_Final = 2201,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerCostPower_Base", Value = 1457)]
        PropertiesId_RemoteEnergyRepairerCostPower_Base = 1457,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerCostPower_Final", Value = 2202)]
        PropertiesId_RemoteEnergyRepairerCostPower_Final = 2202,
        /// <summary>
        /// An _NS variant sits by name between CostPower_Final at 2202 and the FireRange members,
        /// so it takes 2203 and FireRange_Final 2204.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerCostPower_NS", Value = 2203)]
        PropertiesId_RemoteEnergyRepairerCostPower_NS = 2203,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerFireRange_Base", Value = 1461)]
        PropertiesId_RemoteEnergyRepairerFireRange_Base = 1461,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerFireRange_Final", Value = 2204)]
        PropertiesId_RemoteEnergyRepairerFireRange_Final = 2204,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerOnceRepairAmount_Base", Value = 1467)]
        PropertiesId_RemoteEnergyRepairerOnceRepairAmount_Base = 1467,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerOnceRepairAmount_Final", Value = 2205)]
        PropertiesId_RemoteEnergyRepairerOnceRepairAmount_Final = 2205,
        /// <summary>
        /// This _Base sits in the run at 2206 and has no _Final here; RoundCD_Final follows at
        /// 2207.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerOnceRepairExtraAmount_Base", Value = 2206)]
        PropertiesId_RemoteEnergyRepairerOnceRepairExtraAmount_Base = 2206,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerRoundCD_Base", Value = 1441)]
        PropertiesId_RemoteEnergyRepairerRoundCD_Base = 1441,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerRoundCD_Final", Value = 2207)]
        PropertiesId_RemoteEnergyRepairerRoundCD_Final = 2207,
        /// <summary>
        /// RemoteMovAsst: RoundCD 253, PercentageCostEnergy 256, FireRange 289, CostCPU 989,
        /// CostPower 995; _Final members 2208 to 2212.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstCostCPU_Base", Value = 989)]
        PropertiesId_RemoteMovAsstCostCPU_Base = 989,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstCostCPU_Final", Value = 2208)]
        PropertiesId_RemoteMovAsstCostCPU_Final = 2208,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstCostPower_Base", Value = 995)]
        PropertiesId_RemoteMovAsstCostPower_Base = 995,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstCostPower_Final", Value = 2209)]
        PropertiesId_RemoteMovAsstCostPower_Final = 2209,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstFireRange_Base", Value = 289)]
        PropertiesId_RemoteMovAsstFireRange_Base = 289,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstFireRange_Final", Value = 2210)]
        PropertiesId_RemoteMovAsstFireRange_Final = 2210,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstPercentageCostEnergy_Base", Value = 256)]
        PropertiesId_RemoteMovAsstPercentageCostEnergy_Base = 256,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstPercentageCostEnergy_Final", Value = 2211)]
        PropertiesId_RemoteMovAsstPercentageCostEnergy_Final = 2211,
        /// <summary>
        /// RoundCD _Base 253 is three below PercentageCostEnergy's 256; _Final 2212.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstRoundCD_Base", Value = 253)]
        PropertiesId_RemoteMovAsstRoundCD_Base = 253,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstRoundCD_Final", Value = 2212)]
        PropertiesId_RemoteMovAsstRoundCD_Final = 2212,
        /// <summary>
        /// RemoteMovDisturber: RoundCD 595, PercentageCostEnergy 604, FireRange 608, CostCPU 1170,
        /// CostPower 1175; _Final members 2213 to 2217.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberCostCPU_Base", Value = 1170)]
        PropertiesId_RemoteMovDisturberCostCPU_Base = 1170,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberCostCPU_Final", Value = 2213)]
        PropertiesId_RemoteMovDisturberCostCPU_Final = 2213,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberCostPower_Base", Value = 1175)]
        PropertiesId_RemoteMovDisturberCostPower_Base = 1175,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberCostPower_Final", Value = 2214)]
        PropertiesId_RemoteMovDisturberCostPower_Final = 2214,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberFireRange_Base", Value = 608)]
        PropertiesId_RemoteMovDisturberFireRange_Base = 608,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberFireRange_Final", Value = 2215)]
        PropertiesId_RemoteMovDisturberFireRange_Final = 2215,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberPercentageCostEnergy_Base", Value = 604)]
        PropertiesId_RemoteMovDisturberPercentageCostEnergy_Base = 604,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberPercentageCostEnergy_Final", Value = 2216)]
        PropertiesId_RemoteMovDisturberPercentageCostEnergy_Final = 2216,
        /// <summary>
        /// RoundCD _Base 595 is this family's lowest id; _Final 2217.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberRoundCD_Base", Value = 595)]
        PropertiesId_RemoteMovDisturberRoundCD_Base = 595,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberRoundCD_Final", Value = 2217)]
        PropertiesId_RemoteMovDisturberRoundCD_Final = 2217,
        /// <summary>
        /// RemoteShieldRepairer _Base ids: RoundCD 1142, CostEnergy 1148, CostCPU 1154, CostPower
        /// 1158, FireRange 1162, OnceRepairAmount 1168; _Final members 2218 to 2220, 2222, 2223 and
        /// 2227.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerCostCPU_Base", Value = 1154)]
        PropertiesId_RemoteShieldRepairerCostCPU_Base = 1154,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerCostCPU_Final", Value = 2218)]
        PropertiesId_RemoteShieldRepairerCostCPU_Final = 2218,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerCostEnergy_Base", Value = 1148)]
        PropertiesId_RemoteShieldRepairerCostEnergy_Base = 1148,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerCostEnergy_Final", Value = 2219)]
        PropertiesId_RemoteShieldRepairerCostEnergy_Final = 2219,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerCostPower_Base", Value = 1158)]
        PropertiesId_RemoteShieldRepairerCostPower_Base = 1158,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerCostPower_Final", Value = 2220)]
        PropertiesId_RemoteShieldRepairerCostPower_Final = 2220,
        /// <summary>
        /// As with RemoteEnergyRepairer, an _NS variant takes the next number, 2221, after
        /// CostPower_Final at 2220.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerCostPower_NS", Value = 2221)]
        PropertiesId_RemoteShieldRepairerCostPower_NS = 2221,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerFireRange_Base", Value = 1162)]
        PropertiesId_RemoteShieldRepairerFireRange_Base = 1162,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerFireRange_Final", Value = 2222)]
        PropertiesId_RemoteShieldRepairerFireRange_Final = 2222,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerOnceRepairAmount_Base", Value = 1168)]
        PropertiesId_RemoteShieldRepairerOnceRepairAmount_Base = 1168,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerOnceRepairAmount_Final", Value = 2223)]
        PropertiesId_RemoteShieldRepairerOnceRepairAmount_Final = 2223,
        /// <summary>
        /// Three ExtraAmount members, _Base, _FlagShip and _Gulid, take 2224 to 2226;
        /// RemoteEnergyRepairer has only the _Base one.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerOnceRepairExtraAmount_Base", Value = 2224)]
        PropertiesId_RemoteShieldRepairerOnceRepairExtraAmount_Base = 2224,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerOnceRepairExtraAmount_FlagShip", Value = 2225)]
        PropertiesId_RemoteShieldRepairerOnceRepairExtraAmount_FlagShip = 2225,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerOnceRepairExtraAmount_Gulid", Value = 2226)]
        PropertiesId_RemoteShieldRepairerOnceRepairExtraAmount_Gulid = 2226,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerRoundCD_Base", Value = 1142)]
        PropertiesId_RemoteShieldRepairerRoundCD_Base = 1142,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerRoundCD_Final", Value = 2227)]
        PropertiesId_RemoteShieldRepairerRoundCD_Final = 2227,
        /// <summary>
        /// RemoteSignalDisturber: RoundCD 473, PercentageCostEnergy 484, FireRange 502, CostCPU
        /// 1083, CostPower 1090; _Final members 2228 to 2232.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberCostCPU_Base", Value = 1083)]
        PropertiesId_RemoteSignalDisturberCostCPU_Base = 1083,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberCostCPU_Final", Value = 2228)]
        PropertiesId_RemoteSignalDisturberCostCPU_Final = 2228,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberCostPower_Base", Value = 1090)]
        PropertiesId_RemoteSignalDisturberCostPower_Base = 1090,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberCostPower_Final", Value = 2229)]
        PropertiesId_RemoteSignalDisturberCostPower_Final = 2229,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberFireRange_Base", Value = 502)]
        PropertiesId_RemoteSignalDisturberFireRange_Base = 502,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberFireRange_Final", Value = 2230)]
        PropertiesId_RemoteSignalDisturberFireRange_Final = 2230,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberPercentageCostEnergy_Base", Value = 484)]
        PropertiesId_RemoteSignalDisturberPercentageCostEnergy_Base = 484,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberPercentageCostEnergy_Final", Value = 2231)]
        PropertiesId_RemoteSignalDisturberPercentageCostEnergy_Final = 2231,
        /// <summary>
        /// RoundCD _Base 473, one above NormalAttackMaxFireRange_Base at 472; _Final 2232.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberRoundCD_Base", Value = 473)]
        PropertiesId_RemoteSignalDisturberRoundCD_Base = 473,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberRoundCD_Final", Value = 2232)]
        PropertiesId_RemoteSignalDisturberRoundCD_Final = 2232,
        /// <summary>
        /// RFF and RFG take 2233 to 2236, well after the other R blocks, because Remote sorts
        /// before RFF.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RFFSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2233)]
        PropertiesId_RFFSuperWeaponEnergyRecoveryModifyMulti_ES = 2233,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2234)]
        PropertiesId_RFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2234,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2235)]
        PropertiesId_RFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2235,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RFGSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2236)]
        PropertiesId_RFGSuperWeaponEnergyRecoveryModifyMulti_ES = 2236,
        /// <summary>
        /// SelfAccuracyAsst: RoundCD 160, PercentageCostEnergy 162, CostCPU 932, CostPower 937, no
        /// FireRange member; _Final members 2237 to 2240.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAccuracyAsstCostCPU_Base", Value = 932)]
        PropertiesId_SelfAccuracyAsstCostCPU_Base = 932,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAccuracyAsstCostCPU_Final", Value = 2237)]
        PropertiesId_SelfAccuracyAsstCostCPU_Final = 2237,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAccuracyAsstCostPower_Base", Value = 937)]
        PropertiesId_SelfAccuracyAsstCostPower_Base = 937,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAccuracyAsstCostPower_Final", Value = 2238)]
        PropertiesId_SelfAccuracyAsstCostPower_Final = 2238,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAccuracyAsstPercentageCostEnergy_Base", Value = 162)]
        PropertiesId_SelfAccuracyAsstPercentageCostEnergy_Base = 162,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAccuracyAsstPercentageCostEnergy_Final", Value = 2239)]
        PropertiesId_SelfAccuracyAsstPercentageCostEnergy_Final = 2239,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAccuracyAsstRoundCD_Base", Value = 160)]
        PropertiesId_SelfAccuracyAsstRoundCD_Base = 160,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAccuracyAsstRoundCD_Final", Value = 2240)]
        PropertiesId_SelfAccuracyAsstRoundCD_Final = 2240,
        /// <summary>
        /// SelfAtkAsst: RoundCD 31, PercentageCostEnergy 79, CostCPU 861, CostPower 865; _Final
        /// members 2241 to 2244.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAtkAsstCostCPU_Base", Value = 861)]
        PropertiesId_SelfAtkAsstCostCPU_Base = 861,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAtkAsstCostCPU_Final", Value = 2241)]
        PropertiesId_SelfAtkAsstCostCPU_Final = 2241,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAtkAsstCostPower_Base", Value = 865)]
        PropertiesId_SelfAtkAsstCostPower_Base = 865,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAtkAsstCostPower_Final", Value = 2242)]
        PropertiesId_SelfAtkAsstCostPower_Final = 2242,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAtkAsstPercentageCostEnergy_Base", Value = 79)]
        PropertiesId_SelfAtkAsstPercentageCostEnergy_Base = 79,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAtkAsstPercentageCostEnergy_Final", Value = 2243)]
        PropertiesId_SelfAtkAsstPercentageCostEnergy_Final = 2243,
        /// <summary>
        /// RoundCD _Base 31, the lowest id among the Self and Team families; _Final 2244.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAtkAsstRoundCD_Base", Value = 31)]
        PropertiesId_SelfAtkAsstRoundCD_Base = 31,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAtkAsstRoundCD_Final", Value = 2244)]
        PropertiesId_SelfAtkAsstRoundCD_Final = 2244,
        /// <summary>
        /// SelfCritAsst: RoundCD 125, PercentageCostEnergy 127, CostCPU 900, CostPower 906; _Final
        /// members 2245 to 2248.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfCritAsstCostCPU_Base", Value = 900)]
        PropertiesId_SelfCritAsstCostCPU_Base = 900,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfCritAsstCostCPU_Final", Value = 2245)]
        PropertiesId_SelfCritAsstCostCPU_Final = 2245,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfCritAsstCostPower_Base", Value = 906)]
        PropertiesId_SelfCritAsstCostPower_Base = 906,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfCritAsstCostPower_Final", Value = 2246)]
        PropertiesId_SelfCritAsstCostPower_Final = 2246,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfCritAsstPercentageCostEnergy_Base", Value = 127)]
        PropertiesId_SelfCritAsstPercentageCostEnergy_Base = 127,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfCritAsstPercentageCostEnergy_Final", Value = 2247)]
        PropertiesId_SelfCritAsstPercentageCostEnergy_Final = 2247,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfCritAsstRoundCD_Base", Value = 125)]
        PropertiesId_SelfCritAsstRoundCD_Base = 125,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfCritAsstRoundCD_Final", Value = 2248)]
        PropertiesId_SelfCritAsstRoundCD_Final = 2248,
        /// <summary>
        /// SelfDefAsst: RoundCD 170, PercentageCostEnergy 179, CostCPU 959, CostPower 968; _Final
        /// members 2249 to 2252.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefAsstCostCPU_Base", Value = 959)]
        PropertiesId_SelfDefAsstCostCPU_Base = 959,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefAsstCostCPU_Final", Value = 2249)]
        PropertiesId_SelfDefAsstCostCPU_Final = 2249,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefAsstCostPower_Base", Value = 968)]
        PropertiesId_SelfDefAsstCostPower_Base = 968,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefAsstCostPower_Final", Value = 2250)]
        PropertiesId_SelfDefAsstCostPower_Final = 2250,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefAsstPercentageCostEnergy_Base", Value = 179)]
        PropertiesId_SelfDefAsstPercentageCostEnergy_Base = 179,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefAsstPercentageCostEnergy_Final", Value = 2251)]
        PropertiesId_SelfDefAsstPercentageCostEnergy_Final = 2251,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefAsstRoundCD_Base", Value = 170)]
        PropertiesId_SelfDefAsstRoundCD_Base = 170,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefAsstRoundCD_Final", Value = 2252)]
        PropertiesId_SelfDefAsstRoundCD_Final = 2252,
        /// <summary>
        /// SelfDefModule _Base ids: RoundCD 1544, CostEnergy 1550, CostCPU 1556, CostPower 1560,
        /// PercentageCostEnergy 1626; _Final members 2253 to 2257.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModuleCostCPU_Base", Value = 1556)]
        PropertiesId_SelfDefModuleCostCPU_Base = 1556,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModuleCostCPU_Final", Value = 2253)]
        PropertiesId_SelfDefModuleCostCPU_Final = 2253,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModuleCostEnergy_Base", Value = 1550)]
        PropertiesId_SelfDefModuleCostEnergy_Base = 1550,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModuleCostEnergy_Final", Value = 2254)]
        PropertiesId_SelfDefModuleCostEnergy_Final = 2254,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModuleCostPower_Base", Value = 1560)]
        PropertiesId_SelfDefModuleCostPower_Base = 1560,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModuleCostPower_Final", Value = 2255)]
        PropertiesId_SelfDefModuleCostPower_Final = 2255,
        /// <summary>
        /// Module PercentageCostEnergy _Base ids step by six: SelfWeapon 1614, SelfRange 1620,
        /// SelfDef 1626.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModulePercentageCostEnergy_Base", Value = 1626)]
        PropertiesId_SelfDefModulePercentageCostEnergy_Base = 1626,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModulePercentageCostEnergy_Final", Value = 2256)]
        PropertiesId_SelfDefModulePercentageCostEnergy_Final = 2256,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModuleRoundCD_Base", Value = 1544)]
        PropertiesId_SelfDefModuleRoundCD_Base = 1544,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModuleRoundCD_Final", Value = 2257)]
        PropertiesId_SelfDefModuleRoundCD_Final = 2257,
        /// <summary>
        /// SelfRangeAsst: RoundCD 82, PercentageCostEnergy 84, CostCPU 871, CostPower 877; _Final
        /// members 2258 to 2261.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeAsstCostCPU_Base", Value = 871)]
        PropertiesId_SelfRangeAsstCostCPU_Base = 871,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeAsstCostCPU_Final", Value = 2258)]
        PropertiesId_SelfRangeAsstCostCPU_Final = 2258,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeAsstCostPower_Base", Value = 877)]
        PropertiesId_SelfRangeAsstCostPower_Base = 877,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeAsstCostPower_Final", Value = 2259)]
        PropertiesId_SelfRangeAsstCostPower_Final = 2259,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeAsstPercentageCostEnergy_Base", Value = 84)]
        PropertiesId_SelfRangeAsstPercentageCostEnergy_Base = 84,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeAsstPercentageCostEnergy_Final", Value = 2260)]
        PropertiesId_SelfRangeAsstPercentageCostEnergy_Final = 2260,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeAsstRoundCD_Base", Value = 82)]
        PropertiesId_SelfRangeAsstRoundCD_Base = 82,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeAsstRoundCD_Final", Value = 2261)]
        PropertiesId_SelfRangeAsstRoundCD_Final = 2261,
        /// <summary>
        /// SelfRangeModule: RoundCD 1524, CostEnergy 1530, CostCPU 1536, CostPower 1540,
        /// PercentageCostEnergy 1620; _Final members 2262 to 2266.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModuleCostCPU_Base", Value = 1536)]
        PropertiesId_SelfRangeModuleCostCPU_Base = 1536,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModuleCostCPU_Final", Value = 2262)]
        PropertiesId_SelfRangeModuleCostCPU_Final = 2262,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModuleCostEnergy_Base", Value = 1530)]
        PropertiesId_SelfRangeModuleCostEnergy_Base = 1530,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModuleCostEnergy_Final", Value = 2263)]
        PropertiesId_SelfRangeModuleCostEnergy_Final = 2263,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModuleCostPower_Base", Value = 1540)]
        PropertiesId_SelfRangeModuleCostPower_Base = 1540,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModuleCostPower_Final", Value = 2264)]
        PropertiesId_SelfRangeModuleCostPower_Final = 2264,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModulePercentageCostEnergy_Base", Value = 1620)]
        PropertiesId_SelfRangeModulePercentageCostEnergy_Base = 1620,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModulePercentageCostEnergy_Final", Value = 2265)]
        PropertiesId_SelfRangeModulePercentageCostEnergy_Final = 2265,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModuleRoundCD_Base", Value = 1524)]
        PropertiesId_SelfRangeModuleRoundCD_Base = 1524,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModuleRoundCD_Final", Value = 2266)]
        PropertiesId_SelfRangeModuleRoundCD_Final = 2266,
        /// <summary>
        /// SelfWeaponModule: RoundCD 1504, CostEnergy 1510, CostCPU 1516, CostPower 1520,
        /// PercentageCostEnergy 1614; _Final members 2267 to 2271.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModuleCostCPU_Base", Value = 1516)]
        PropertiesId_SelfWeaponModuleCostCPU_Base = 1516,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModuleCostCPU_Final", Value = 2267)]
        PropertiesId_SelfWeaponModuleCostCPU_Final = 2267,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModuleCostEnergy_Base", Value = 1510)]
        PropertiesId_SelfWeaponModuleCostEnergy_Base = 1510,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModuleCostEnergy_Final", Value = 2268)]
        PropertiesId_SelfWeaponModuleCostEnergy_Final = 2268,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModuleCostPower_Base", Value = 1520)]
        PropertiesId_SelfWeaponModuleCostPower_Base = 1520,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModuleCostPower_Final", Value = 2269)]
        PropertiesId_SelfWeaponModuleCostPower_Final = 2269,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModulePercentageCostEnergy_Base", Value = 1614)]
        PropertiesId_SelfWeaponModulePercentageCostEnergy_Base = 1614,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModulePercentageCostEnergy_Final", Value = 2270)]
        PropertiesId_SelfWeaponModulePercentageCostEnergy_Final = 2270,
        /// <summary>
        /// RoundCD _Base 1504, one above InvisibilityRoundCostEnergy_Final at 1503; _Final 2271.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModuleRoundCD_Base", Value = 1504)]
        PropertiesId_SelfWeaponModuleRoundCD_Base = 1504,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModuleRoundCD_Final", Value = 2271)]
        PropertiesId_SelfWeaponModuleRoundCD_Final = 2271,
        /// <summary>
        /// A _Base in the run, 2272, followed by Shield_BonusCoefficient at 2273.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_Shield_Base", Value = 2272)]
        PropertiesId_Shield_Base = 2272,
        /// <summary>
        /// 2273; BonusCoefficient is a suffix of its own and has no _Final here.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_Shield_BonusCoefficient", Value = 2273)]
        PropertiesId_Shield_BonusCoefficient = 2273,
        /// <summary>
        /// ShieldCreator _Base ids: RoundCD 1814, CostEnergy 1820, CostCPU 1826, CostPower 1830;
        /// _Final members 2274 to 2277.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldCreatorCostCPU_Base", Value = 1826)]
        PropertiesId_ShieldCreatorCostCPU_Base = 1826,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldCreatorCostCPU_Final", Value = 2274)]
        PropertiesId_ShieldCreatorCostCPU_Final = 2274,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldCreatorCostEnergy_Base", Value = 1820)]
        PropertiesId_ShieldCreatorCostEnergy_Base = 1820,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldCreatorCostEnergy_Final", Value = 2275)]
        PropertiesId_ShieldCreatorCostEnergy_Final = 2275,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldCreatorCostPower_Base", Value = 1830)]
        PropertiesId_ShieldCreatorCostPower_Base = 1830,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldCreatorCostPower_Final", Value = 2276)]
        PropertiesId_ShieldCreatorCostPower_Final = 2276,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldCreatorRoundCD_Base", Value = 1814)]
        PropertiesId_ShieldCreatorRoundCD_Base = 1814,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldCreatorRoundCD_Final", Value = 2277)]
        PropertiesId_ShieldCreatorRoundCD_Final = 2277,
        /// <summary>
        /// ShieldDisturber: RoundCD 771, CostEnergy 777, CostCPU 783, CostPower 787, FireRange 791,
        /// PercentageCostEnergy 1732; _Final members 2278 to 2283.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberCostCPU_Base", Value = 783)]
        PropertiesId_ShieldDisturberCostCPU_Base = 783,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberCostCPU_Final", Value = 2278)]
        PropertiesId_ShieldDisturberCostCPU_Final = 2278,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberCostEnergy_Base", Value = 777)]
        PropertiesId_ShieldDisturberCostEnergy_Base = 777,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberCostEnergy_Final", Value = 2279)]
        PropertiesId_ShieldDisturberCostEnergy_Final = 2279,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberCostPower_Base", Value = 787)]
        PropertiesId_ShieldDisturberCostPower_Base = 787,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberCostPower_Final", Value = 2280)]
        PropertiesId_ShieldDisturberCostPower_Final = 2280,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberFireRange_Base", Value = 791)]
        PropertiesId_ShieldDisturberFireRange_Base = 791,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberFireRange_Final", Value = 2281)]
        PropertiesId_ShieldDisturberFireRange_Final = 2281,
        /// <summary>
        /// PercentageCostEnergy _Base 1732, far above the other ShieldDisturber _Base ids at 771 to
        /// 791.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberPercentageCostEnergy_Base", Value = 1732)]
        PropertiesId_ShieldDisturberPercentageCostEnergy_Base = 1732,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberPercentageCostEnergy_Final", Value = 2282)]
        PropertiesId_ShieldDisturberPercentageCostEnergy_Final = 2282,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberRoundCD_Base", Value = 771)]
        PropertiesId_ShieldDisturberRoundCD_Base = 771,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberRoundCD_Final", Value = 2283)]
        PropertiesId_ShieldDisturberRoundCD_Final = 2283,
        /// <summary>
        /// 2284, placed by name between ShieldDisturber and ShieldRepairer.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldExAmount", Value = 2284)]
        PropertiesId_ShieldExAmount = 2284,
        /// <summary>
        /// ShieldRepairer: RoundCD 591, CostEnergy 597, CostCPU 603, CostPower 607,
        /// OnceRepairAmount 611; _Final members 2285 to 2289.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerCostCPU_Base", Value = 603)]
        PropertiesId_ShieldRepairerCostCPU_Base = 603,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerCostCPU_Final", Value = 2285)]
        PropertiesId_ShieldRepairerCostCPU_Final = 2285,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerCostEnergy_Base", Value = 597)]
        PropertiesId_ShieldRepairerCostEnergy_Base = 597,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerCostEnergy_Final", Value = 2286)]
        PropertiesId_ShieldRepairerCostEnergy_Final = 2286,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerCostPower_Base", Value = 607)]
        PropertiesId_ShieldRepairerCostPower_Base = 607,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerCostPower_Final", Value = 2287)]
        PropertiesId_ShieldRepairerCostPower_Final = 2287,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerOnceRepairAmount_Base", Value = 611)]
        PropertiesId_ShieldRepairerOnceRepairAmount_Base = 611,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerOnceRepairAmount_Final", Value = 2288)]
        PropertiesId_ShieldRepairerOnceRepairAmount_Final = 2288,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerRoundCD_Base", Value = 591)]
        PropertiesId_ShieldRepairerRoundCD_Base = 591,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerRoundCD_Final", Value = 2289)]
        PropertiesId_ShieldRepairerRoundCD_Final = 2289,
        /// <summary>
        /// Ship _Final members mostly sit in the run, 2290 onward; MaxSpeedNoBooster at 432, Mass
        /// at 379 and the three shield resist finals at 440 to 442 keep low ids.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipArmor_Final", Value = 2290)]
        PropertiesId_ShipArmor_Final = 2290,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipArmorElectricDamageResist_Final", Value = 2291)]
        PropertiesId_ShipArmorElectricDamageResist_Final = 2291,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipArmorHeatDamageResist_Final", Value = 2292)]
        PropertiesId_ShipArmorHeatDamageResist_Final = 2292,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipArmorKineticDamageResist_Final", Value = 2293)]
        PropertiesId_ShipArmorKineticDamageResist_Final = 2293,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipArmorPassiveRecovery_Final", Value = 2294)]
        PropertiesId_ShipArmorPassiveRecovery_Final = 2294,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipCPU_Final", Value = 2295)]
        PropertiesId_ShipCPU_Final = 2295,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipEnergy_Final", Value = 2296)]
        PropertiesId_ShipEnergy_Final = 2296,
        /// <summary>
        /// EnergyPassiveRecovery _Base 314 and ShieldPassiveRecovery _Base 318, four apart; their
        /// _Final members take 2297 and 2309.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipEnergyPassiveRecovery_Base", Value = 314)]
        PropertiesId_ShipEnergyPassiveRecovery_Base = 314,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipEnergyPassiveRecovery_Final", Value = 2297)]
        PropertiesId_ShipEnergyPassiveRecovery_Final = 2297,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipInertiaParam_Final", Value = 2298)]
        PropertiesId_ShipInertiaParam_Final = 2298,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipItemStoreSize_Final", Value = 2299)]
        PropertiesId_ShipItemStoreSize_Final = 2299,
        /// <summary>
        /// A _Base in the run at 2300, between ItemStoreSize_Final at 2299 and JumpMaxSpeed_Final
        /// at 2301.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipJumpAccelerateParam_Base", Value = 2300)]
        PropertiesId_ShipJumpAccelerateParam_Base = 2300,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipJumpMaxSpeed_Final", Value = 2301)]
        PropertiesId_ShipJumpMaxSpeed_Final = 2301,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipJumpSteady_Final", Value = 2302)]
        PropertiesId_ShipJumpSteady_Final = 2302,
        /// <summary>
        /// 379 for ShipMass_Final, a _Final with no _Base in this enum.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipMass_Final", Value = 379)]
        PropertiesId_ShipMass_Final = 379,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipMaxSpeed_Final", Value = 2303)]
        PropertiesId_ShipMaxSpeed_Final = 2303,
        /// <summary>
        /// 432, between the Damage finals at 425 to 429 and the Charactor Gain finals at 433 to
        /// 436.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipMaxSpeedNoBooster_Final", Value = 432)]
        PropertiesId_ShipMaxSpeedNoBooster_Final = 432,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipPower_Final", Value = 2304)]
        PropertiesId_ShipPower_Final = 2304,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipShield_Final", Value = 2305)]
        PropertiesId_ShipShield_Final = 2305,
        /// <summary>
        /// Shield resist _Final ids go Heat 440, Kinetic 441, Electric 442, the same order as the
        /// RealDamage finals at 437 to 439; their FrameCache members take 2306 to 2308 in name
        /// order.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipShieldElectricDamageResist_Final", Value = 442)]
        PropertiesId_ShipShieldElectricDamageResist_Final = 442,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipShieldElectricDamageResist_FinalFrameCache", Value = 2306)]
        PropertiesId_ShipShieldElectricDamageResist_FinalFrameCache = 2306,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipShieldHeatDamageResist_Final", Value = 440)]
        PropertiesId_ShipShieldHeatDamageResist_Final = 440,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipShieldHeatDamageResist_FinalFrameCache", Value = 2307)]
        PropertiesId_ShipShieldHeatDamageResist_FinalFrameCache = 2307,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipShieldKineticDamageResist_Final", Value = 441)]
        PropertiesId_ShipShieldKineticDamageResist_Final = 441,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipShieldKineticDamageResist_FinalFrameCache", Value = 2308)]
        PropertiesId_ShipShieldKineticDamageResist_FinalFrameCache = 2308,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipShieldPassiveRecovery_Base", Value = 318)]
        PropertiesId_ShipShieldPassiveRecovery_Base = 318,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipShieldPassiveRecovery_Final", Value = 2309)]
        PropertiesId_ShipShieldPassiveRecovery_Final = 2309,
        /// <summary>
        /// ShipSpeed has a _Base, 216, but the speed finals here are ShipMaxSpeed_Final 2303 and
        /// ShipMaxSpeedNoBooster_Final 432.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipSpeed_Base", Value = 216)]
        PropertiesId_ShipSpeed_Base = 216,
        /// <summary>
        /// GravityScanner _Base ids: RoundCD 1893, PercentageCostEnergy 1895, CostCPU 1899,
        /// CostPower 1901; _Final members 2310 to 2313.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalGravityScannerCostCPU_Base", Value = 1899)]
        PropertiesId_SpaceSignalGravityScannerCostCPU_Base = 1899,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalGravityScannerCostCPU_Final", Value = 2310)]
        PropertiesId_SpaceSignalGravityScannerCostCPU_Final = 2310,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalGravityScannerCostPower_Base", Value = 1901)]
        PropertiesId_SpaceSignalGravityScannerCostPower_Base = 1901,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalGravityScannerCostPower_Final", Value = 2311)]
        PropertiesId_SpaceSignalGravityScannerCostPower_Final = 2311,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalGravityScannerPercentageCostEnergy_Base", Value = 1895)]
        PropertiesId_SpaceSignalGravityScannerPercentageCostEnergy_Base = 1895,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalGravityScannerPercentageCostEnergy_Final", Value = 2312)]
        PropertiesId_SpaceSignalGravityScannerPercentageCostEnergy_Final = 2312,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalGravityScannerRoundCD_Base", Value = 1893)]
        PropertiesId_SpaceSignalGravityScannerRoundCD_Base = 1893,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalGravityScannerRoundCD_Final", Value = 2313)]
        PropertiesId_SpaceSignalGravityScannerRoundCD_Final = 2313,
        /// <summary>
        /// MicroWaveScanner: CostCPU 1261, CostPower 1270, RoundCD 1603, PercentageCostEnergy 1607;
        /// _Final members 2314 to 2317.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalMicroWaveScannerCostCPU_Base", Value = 1261)]
        PropertiesId_SpaceSignalMicroWaveScannerCostCPU_Base = 1261,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalMicroWaveScannerCostCPU_Final", Value = 2314)]
        PropertiesId_SpaceSignalMicroWaveScannerCostCPU_Final = 2314,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalMicroWaveScannerCostPower_Base", Value = 1270)]
        PropertiesId_SpaceSignalMicroWaveScannerCostPower_Base = 1270,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalMicroWaveScannerCostPower_Final", Value = 2315)]
        PropertiesId_SpaceSignalMicroWaveScannerCostPower_Final = 2315,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalMicroWaveScannerPercentageCostEnergy_Base", Value = 1607)]
        PropertiesId_SpaceSignalMicroWaveScannerPercentageCostEnergy_Base = 1607,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalMicroWaveScannerPercentageCostEnergy_Final", Value = 2316)]
        PropertiesId_SpaceSignalMicroWaveScannerPercentageCostEnergy_Final = 2316,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalMicroWaveScannerRoundCD_Base", Value = 1603)]
        PropertiesId_SpaceSignalMicroWaveScannerRoundCD_Base = 1603,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalMicroWaveScannerRoundCD_Final", Value = 2317)]
        PropertiesId_SpaceSignalMicroWaveScannerRoundCD_Final = 2317,
        /// <summary>
        /// RadiationScanner: RoundCD 1274, PercentageCostEnergy 1278, CostCPU 1280, CostPower 1287;
        /// _Final members 2318 to 2321.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalRadiationScannerCostCPU_Base", Value = 1280)]
        PropertiesId_SpaceSignalRadiationScannerCostCPU_Base = 1280,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalRadiationScannerCostCPU_Final", Value = 2318)]
        PropertiesId_SpaceSignalRadiationScannerCostCPU_Final = 2318,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalRadiationScannerCostPower_Base", Value = 1287)]
        PropertiesId_SpaceSignalRadiationScannerCostPower_Base = 1287,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalRadiationScannerCostPower_Final", Value = 2319)]
        PropertiesId_SpaceSignalRadiationScannerCostPower_Final = 2319,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalRadiationScannerPercentageCostEnergy_Base", Value = 1278)]
        PropertiesId_SpaceSignalRadiationScannerPercentageCostEnergy_Base = 1278,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalRadiationScannerPercentageCostEnergy_Final", Value = 2320)]
        PropertiesId_SpaceSignalRadiationScannerPercentageCostEnergy_Final = 2320,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalRadiationScannerRoundCD_Base", Value = 1274)]
        PropertiesId_SpaceSignalRadiationScannerRoundCD_Base = 1274,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalRadiationScannerRoundCD_Final", Value = 2321)]
        PropertiesId_SpaceSignalRadiationScannerRoundCD_Final = 2321,
        /// <summary>
        /// SpeedReducer: RoundCD 1033, CostEnergy 1039, CostCPU 1045, CostPower 1049, FireRange
        /// 1053, PercentageCostEnergy 1750; _Final members 2322 to 2327.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerCostCPU_Base", Value = 1045)]
        PropertiesId_SpeedReducerCostCPU_Base = 1045,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerCostCPU_Final", Value = 2322)]
        PropertiesId_SpeedReducerCostCPU_Final = 2322,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerCostEnergy_Base", Value = 1039)]
        PropertiesId_SpeedReducerCostEnergy_Base = 1039,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerCostEnergy_Final", Value = 2323)]
        PropertiesId_SpeedReducerCostEnergy_Final = 2323,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerCostPower_Base", Value = 1049)]
        PropertiesId_SpeedReducerCostPower_Base = 1049,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerCostPower_Final", Value = 2324)]
        PropertiesId_SpeedReducerCostPower_Final = 2324,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerFireRange_Base", Value = 1053)]
        PropertiesId_SpeedReducerFireRange_Base = 1053,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerFireRange_Final", Value = 2325)]
        PropertiesId_SpeedReducerFireRange_Final = 2325,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerPercentageCostEnergy_Base", Value = 1750)]
        PropertiesId_SpeedReducerPercentageCostEnergy_Base = 1750,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerPercentageCostEnergy_Final", Value = 2326)]
        PropertiesId_SpeedReducerPercentageCostEnergy_Final = 2326,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerRoundCD_Base", Value = 1033)]
        PropertiesId_SpeedReducerRoundCD_Base = 1033,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerRoundCD_Final", Value = 2327)]
        PropertiesId_SpeedReducerRoundCD_Final = 2327,
        /// <summary>
        /// This FrameCache member has no _Final beside it; the four ED and ES members after it take
        /// 2329 to 2332.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SuperWeaponEnergyRecoveryFinalModify_FrameCache", Value = 2328)]
        PropertiesId_SuperWeaponEnergyRecoveryFinalModify_FrameCache = 2328,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SuperWeaponEnergyRecoveryOnEnergyUseMulti_ED", Value = 2329)]
        PropertiesId_SuperWeaponEnergyRecoveryOnEnergyUseMulti_ED = 2329,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2330)]
        PropertiesId_SuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2330,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SuperWeaponEnergyRecoveryOnHitByEnemyMulti_ED", Value = 2331)]
        PropertiesId_SuperWeaponEnergyRecoveryOnHitByEnemyMulti_ED = 2331,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2332)]
        PropertiesId_SuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2332,
        /// <summary>
        /// TeamAccuracyAsst: RoundCD 164, PercentageCostEnergy 166, FireRange 168, CostCPU 950,
        /// CostPower 952; _Final members 2333 to 2337.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstCostCPU_Base", Value = 950)]
        PropertiesId_TeamAccuracyAsstCostCPU_Base = 950,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstCostCPU_Final", Value = 2333)]
        PropertiesId_TeamAccuracyAsstCostCPU_Final = 2333,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstCostPower_Base", Value = 952)]
        PropertiesId_TeamAccuracyAsstCostPower_Base = 952,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstCostPower_Final", Value = 2334)]
        PropertiesId_TeamAccuracyAsstCostPower_Final = 2334,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstFireRange_Base", Value = 168)]
        PropertiesId_TeamAccuracyAsstFireRange_Base = 168,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstFireRange_Final", Value = 2335)]
        PropertiesId_TeamAccuracyAsstFireRange_Final = 2335,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstPercentageCostEnergy_Base", Value = 166)]
        PropertiesId_TeamAccuracyAsstPercentageCostEnergy_Base = 166,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstPercentageCostEnergy_Final", Value = 2336)]
        PropertiesId_TeamAccuracyAsstPercentageCostEnergy_Final = 2336,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstRoundCD_Base", Value = 164)]
        PropertiesId_TeamAccuracyAsstRoundCD_Base = 164,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstRoundCD_Final", Value = 2337)]
        PropertiesId_TeamAccuracyAsstRoundCD_Final = 2337,
        /// <summary>
        /// TeamAccuracyDisturber: RoundCD 458, PercentageCostEnergy 467, FireRange 469, CostCPU
        /// 1068, CostPower 1074; _Final members 2338 to 2342.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberCostCPU_Base", Value = 1068)]
        PropertiesId_TeamAccuracyDisturberCostCPU_Base = 1068,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberCostCPU_Final", Value = 2338)]
        PropertiesId_TeamAccuracyDisturberCostCPU_Final = 2338,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberCostPower_Base", Value = 1074)]
        PropertiesId_TeamAccuracyDisturberCostPower_Base = 1074,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberCostPower_Final", Value = 2339)]
        PropertiesId_TeamAccuracyDisturberCostPower_Final = 2339,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberFireRange_Base", Value = 469)]
        PropertiesId_TeamAccuracyDisturberFireRange_Base = 469,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberFireRange_Final", Value = 2340)]
        PropertiesId_TeamAccuracyDisturberFireRange_Final = 2340,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberPercentageCostEnergy_Base", Value = 467)]
        PropertiesId_TeamAccuracyDisturberPercentageCostEnergy_Base = 467,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberPercentageCostEnergy_Final", Value = 2341)]
        PropertiesId_TeamAccuracyDisturberPercentageCostEnergy_Final = 2341,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberRoundCD_Base", Value = 458)]
        PropertiesId_TeamAccuracyDisturberRoundCD_Base = 458,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberRoundCD_Final", Value = 2342)]
        PropertiesId_TeamAccuracyDisturberRoundCD_Final = 2342,
        /// <summary>
        /// TeamAtkAsst _Base ids: RoundCD 1205, CostEnergy 1211, CostCPU 1217, CostPower 1221,
        /// FireRange 1225, PercentageCostEnergy 1762; _Final members 2343 to 2348.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstCostCPU_Base", Value = 1217)]
        PropertiesId_TeamAtkAsstCostCPU_Base = 1217,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstCostCPU_Final", Value = 2343)]
        PropertiesId_TeamAtkAsstCostCPU_Final = 2343,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstCostEnergy_Base", Value = 1211)]
        PropertiesId_TeamAtkAsstCostEnergy_Base = 1211,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstCostEnergy_Final", Value = 2344)]
        PropertiesId_TeamAtkAsstCostEnergy_Final = 2344,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstCostPower_Base", Value = 1221)]
        PropertiesId_TeamAtkAsstCostPower_Base = 1221,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstCostPower_Final", Value = 2345)]
        PropertiesId_TeamAtkAsstCostPower_Final = 2345,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstFireRange_Base", Value = 1225)]
        PropertiesId_TeamAtkAsstFireRange_Base = 1225,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstFireRange_Final", Value = 2346)]
        PropertiesId_TeamAtkAsstFireRange_Final = 2346,
        /// <summary>
        /// The PercentageCostEnergy _Base ids from 1726 to 1780 step by six: BlinkExecutor,
        /// ShieldDisturber, RangeDisturber, WeaponDisturber, SpeedReducer, EnergyDec, TeamAtkAsst,
        /// TeamDefAsst, TeamElecAsst, TeamMovAsst.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstPercentageCostEnergy_Base", Value = 1762)]
        PropertiesId_TeamAtkAsstPercentageCostEnergy_Base = 1762,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstPercentageCostEnergy_Final", Value = 2347)]
        PropertiesId_TeamAtkAsstPercentageCostEnergy_Final = 2347,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstRoundCD_Base", Value = 1205)]
        PropertiesId_TeamAtkAsstRoundCD_Base = 1205,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstRoundCD_Final", Value = 2348)]
        PropertiesId_TeamAtkAsstRoundCD_Final = 2348,
        /// <summary>
        /// TeamAtkDisturber: RoundCD 333, PercentageCostEnergy 335, FireRange 337, CostCPU 1020,
        /// CostPower 1024; _Final members 2349 to 2353.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberCostCPU_Base", Value = 1020)]
        PropertiesId_TeamAtkDisturberCostCPU_Base = 1020,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberCostCPU_Final", Value = 2349)]
        PropertiesId_TeamAtkDisturberCostCPU_Final = 2349,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberCostPower_Base", Value = 1024)]
        PropertiesId_TeamAtkDisturberCostPower_Base = 1024,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberCostPower_Final", Value = 2350)]
        PropertiesId_TeamAtkDisturberCostPower_Final = 2350,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberFireRange_Base", Value = 337)]
        PropertiesId_TeamAtkDisturberFireRange_Base = 337,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberFireRange_Final", Value = 2351)]
        PropertiesId_TeamAtkDisturberFireRange_Final = 2351,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberPercentageCostEnergy_Base", Value = 335)]
        PropertiesId_TeamAtkDisturberPercentageCostEnergy_Base = 335,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberPercentageCostEnergy_Final", Value = 2352)]
        PropertiesId_TeamAtkDisturberPercentageCostEnergy_Final = 2352,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberRoundCD_Base", Value = 333)]
        PropertiesId_TeamAtkDisturberRoundCD_Base = 333,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberRoundCD_Final", Value = 2353)]
        PropertiesId_TeamAtkDisturberRoundCD_Final = 2353,
        /// <summary>
        /// TeamBlinkBlocker: RoundCD 643, PercentageCostEnergy 649, FireRange 655, CostCPU 1218,
        /// CostPower 1222, each cost one above TeamAtkAsst's 1217 and 1221; _Final members 2354 to
        /// 2358.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerCostCPU_Base", Value = 1218)]
        PropertiesId_TeamBlinkBlockerCostCPU_Base = 1218,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerCostCPU_Final", Value = 2354)]
        PropertiesId_TeamBlinkBlockerCostCPU_Final = 2354,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerCostPower_Base", Value = 1222)]
        PropertiesId_TeamBlinkBlockerCostPower_Base = 1222,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerCostPower_Final", Value = 2355)]
        PropertiesId_TeamBlinkBlockerCostPower_Final = 2355,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerFireRange_Base", Value = 655)]
        PropertiesId_TeamBlinkBlockerFireRange_Base = 655,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerFireRange_Final", Value = 2356)]
        PropertiesId_TeamBlinkBlockerFireRange_Final = 2356,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerPercentageCostEnergy_Base", Value = 649)]
        PropertiesId_TeamBlinkBlockerPercentageCostEnergy_Base = 649,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerPercentageCostEnergy_Final", Value = 2357)]
        PropertiesId_TeamBlinkBlockerPercentageCostEnergy_Final = 2357,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerRoundCD_Base", Value = 643)]
        PropertiesId_TeamBlinkBlockerRoundCD_Base = 643,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerRoundCD_Final", Value = 2358)]
        PropertiesId_TeamBlinkBlockerRoundCD_Final = 2358,
        /// <summary>
        /// TeamCritAsst: RoundCD 129, PercentageCostEnergy 156, FireRange 158, CostCPU 920,
        /// CostPower 925; _Final members 2359 to 2363.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstCostCPU_Base", Value = 920)]
        PropertiesId_TeamCritAsstCostCPU_Base = 920,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstCostCPU_Final", Value = 2359)]
        PropertiesId_TeamCritAsstCostCPU_Final = 2359,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstCostPower_Base", Value = 925)]
        PropertiesId_TeamCritAsstCostPower_Base = 925,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstCostPower_Final", Value = 2360)]
        PropertiesId_TeamCritAsstCostPower_Final = 2360,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstFireRange_Base", Value = 158)]
        PropertiesId_TeamCritAsstFireRange_Base = 158,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstFireRange_Final", Value = 2361)]
        PropertiesId_TeamCritAsstFireRange_Final = 2361,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstPercentageCostEnergy_Base", Value = 156)]
        PropertiesId_TeamCritAsstPercentageCostEnergy_Base = 156,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstPercentageCostEnergy_Final", Value = 2362)]
        PropertiesId_TeamCritAsstPercentageCostEnergy_Final = 2362,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstRoundCD_Base", Value = 129)]
        PropertiesId_TeamCritAsstRoundCD_Base = 129,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstRoundCD_Final", Value = 2363)]
        PropertiesId_TeamCritAsstRoundCD_Final = 2363,
        /// <summary>
        /// TeamDefAsst: RoundCD 1231, CostEnergy 1237, CostCPU 1243, CostPower 1247, FireRange
        /// 1251, PercentageCostEnergy 1768; _Final members 2364 to 2369.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstCostCPU_Base", Value = 1243)]
        PropertiesId_TeamDefAsstCostCPU_Base = 1243,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstCostCPU_Final", Value = 2364)]
        PropertiesId_TeamDefAsstCostCPU_Final = 2364,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstCostEnergy_Base", Value = 1237)]
        PropertiesId_TeamDefAsstCostEnergy_Base = 1237,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstCostEnergy_Final", Value = 2365)]
        PropertiesId_TeamDefAsstCostEnergy_Final = 2365,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstCostPower_Base", Value = 1247)]
        PropertiesId_TeamDefAsstCostPower_Base = 1247,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstCostPower_Final", Value = 2366)]
        PropertiesId_TeamDefAsstCostPower_Final = 2366,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstFireRange_Base", Value = 1251)]
        PropertiesId_TeamDefAsstFireRange_Base = 1251,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstFireRange_Final", Value = 2367)]
        PropertiesId_TeamDefAsstFireRange_Final = 2367,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstPercentageCostEnergy_Base", Value = 1768)]
        PropertiesId_TeamDefAsstPercentageCostEnergy_Base = 1768,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstPercentageCostEnergy_Final", Value = 2368)]
        PropertiesId_TeamDefAsstPercentageCostEnergy_Final = 2368,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstRoundCD_Base", Value = 1231)]
        PropertiesId_TeamDefAsstRoundCD_Base = 1231,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstRoundCD_Final", Value = 2369)]
        PropertiesId_TeamDefAsstRoundCD_Final = 2369,
        /// <summary>
        /// TeamDefDisturber: RoundCD 548, PercentageCostEnergy 557, FireRange 561, CostCPU 1150,
        /// CostPower 1156; _Final members 2370 to 2374.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberCostCPU_Base", Value = 1150)]
        PropertiesId_TeamDefDisturberCostCPU_Base = 1150,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberCostCPU_Final", Value = 2370)]
        PropertiesId_TeamDefDisturberCostCPU_Final = 2370,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberCostPower_Base", Value = 1156)]
        PropertiesId_TeamDefDisturberCostPower_Base = 1156,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberCostPower_Final", Value = 2371)]
        PropertiesId_TeamDefDisturberCostPower_Final = 2371,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberFireRange_Base", Value = 561)]
        PropertiesId_TeamDefDisturberFireRange_Base = 561,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberFireRange_Final", Value = 2372)]
        PropertiesId_TeamDefDisturberFireRange_Final = 2372,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberPercentageCostEnergy_Base", Value = 557)]
        PropertiesId_TeamDefDisturberPercentageCostEnergy_Base = 557,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberPercentageCostEnergy_Final", Value = 2373)]
        PropertiesId_TeamDefDisturberPercentageCostEnergy_Final = 2373,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberRoundCD_Base", Value = 548)]
        PropertiesId_TeamDefDisturberRoundCD_Base = 548,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberRoundCD_Final", Value = 2374)]
        PropertiesId_TeamDefDisturberRoundCD_Final = 2374,
        /// <summary>
        /// TeamElecAsst: RoundCD 1257, CostEnergy 1263, CostCPU 1269, CostPower 1273, FireRange
        /// 1277, PercentageCostEnergy 1774; _Final members 2375 to 2380.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstCostCPU_Base", Value = 1269)]
        PropertiesId_TeamElecAsstCostCPU_Base = 1269,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstCostCPU_Final", Value = 2375)]
        PropertiesId_TeamElecAsstCostCPU_Final = 2375,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstCostEnergy_Base", Value = 1263)]
        PropertiesId_TeamElecAsstCostEnergy_Base = 1263,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstCostEnergy_Final", Value = 2376)]
        PropertiesId_TeamElecAsstCostEnergy_Final = 2376,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstCostPower_Base", Value = 1273)]
        PropertiesId_TeamElecAsstCostPower_Base = 1273,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstCostPower_Final", Value = 2377)]
        PropertiesId_TeamElecAsstCostPower_Final = 2377,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstFireRange_Base", Value = 1277)]
        PropertiesId_TeamElecAsstFireRange_Base = 1277,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstFireRange_Final", Value = 2378)]
        PropertiesId_TeamElecAsstFireRange_Final = 2378,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstPercentageCostEnergy_Base", Value = 1774)]
        PropertiesId_TeamElecAsstPercentageCostEnergy_Base = 1774,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstPercentageCostEnergy_Final", Value = 2379)]
        PropertiesId_TeamElecAsstPercentageCostEnergy_Final = 2379,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstRoundCD_Base", Value = 1257)]
        PropertiesId_TeamElecAsstRoundCD_Base = 1257,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstRoundCD_Final", Value = 2380)]
        PropertiesId_TeamElecAsstRoundCD_Final = 2380,
        /// <summary>
        /// TeamEnergyDec: RoundCD 630, PercentageCostEnergy 634, FireRange 638, CostCPU 1197,
        /// CostPower 1201; _Final members 2381 to 2385.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecCostCPU_Base", Value = 1197)]
        PropertiesId_TeamEnergyDecCostCPU_Base = 1197,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecCostCPU_Final", Value = 2381)]
        PropertiesId_TeamEnergyDecCostCPU_Final = 2381,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecCostPower_Base", Value = 1201)]
        PropertiesId_TeamEnergyDecCostPower_Base = 1201,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecCostPower_Final", Value = 2382)]
        PropertiesId_TeamEnergyDecCostPower_Final = 2382,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecFireRange_Base", Value = 638)]
        PropertiesId_TeamEnergyDecFireRange_Base = 638,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecFireRange_Final", Value = 2383)]
        PropertiesId_TeamEnergyDecFireRange_Final = 2383,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecPercentageCostEnergy_Base", Value = 634)]
        PropertiesId_TeamEnergyDecPercentageCostEnergy_Base = 634,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecPercentageCostEnergy_Final", Value = 2384)]
        PropertiesId_TeamEnergyDecPercentageCostEnergy_Final = 2384,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecRoundCD_Base", Value = 630)]
        PropertiesId_TeamEnergyDecRoundCD_Base = 630,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecRoundCD_Final", Value = 2385)]
        PropertiesId_TeamEnergyDecRoundCD_Final = 2385,
        /// <summary>
        /// TeamMovAsst: RoundCD 1283, CostEnergy 1289, CostCPU 1295, CostPower 1299, FireRange
        /// 1303, PercentageCostEnergy 1780; _Final members 2386 to 2391.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstCostCPU_Base", Value = 1295)]
        PropertiesId_TeamMovAsstCostCPU_Base = 1295,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstCostCPU_Final", Value = 2386)]
        PropertiesId_TeamMovAsstCostCPU_Final = 2386,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstCostEnergy_Base", Value = 1289)]
        PropertiesId_TeamMovAsstCostEnergy_Base = 1289,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstCostEnergy_Final", Value = 2387)]
        PropertiesId_TeamMovAsstCostEnergy_Final = 2387,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstCostPower_Base", Value = 1299)]
        PropertiesId_TeamMovAsstCostPower_Base = 1299,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstCostPower_Final", Value = 2388)]
        PropertiesId_TeamMovAsstCostPower_Final = 2388,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstFireRange_Base", Value = 1303)]
        PropertiesId_TeamMovAsstFireRange_Base = 1303,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstFireRange_Final", Value = 2389)]
        PropertiesId_TeamMovAsstFireRange_Final = 2389,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstPercentageCostEnergy_Base", Value = 1780)]
        PropertiesId_TeamMovAsstPercentageCostEnergy_Base = 1780,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstPercentageCostEnergy_Final", Value = 2390)]
        PropertiesId_TeamMovAsstPercentageCostEnergy_Final = 2390,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstRoundCD_Base", Value = 1283)]
        PropertiesId_TeamMovAsstRoundCD_Base = 1283,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstRoundCD_Final", Value = 2391)]
        PropertiesId_TeamMovAsstRoundCD_Final = 2391,
        /// <summary>
        /// TeamMovDisturber: RoundCD 617, PercentageCostEnergy 620, FireRange 624, CostCPU 1186,
        /// CostPower 1190; _Final members 2392 to 2396.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberCostCPU_Base", Value = 1186)]
        PropertiesId_TeamMovDisturberCostCPU_Base = 1186,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberCostCPU_Final", Value = 2392)]
        PropertiesId_TeamMovDisturberCostCPU_Final = 2392,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberCostPower_Base", Value = 1190)]
        PropertiesId_TeamMovDisturberCostPower_Base = 1190,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberCostPower_Final", Value = 2393)]
        PropertiesId_TeamMovDisturberCostPower_Final = 2393,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberFireRange_Base", Value = 624)]
        PropertiesId_TeamMovDisturberFireRange_Base = 624,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberFireRange_Final", Value = 2394)]
        PropertiesId_TeamMovDisturberFireRange_Final = 2394,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberPercentageCostEnergy_Base", Value = 620)]
        PropertiesId_TeamMovDisturberPercentageCostEnergy_Base = 620,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberPercentageCostEnergy_Final", Value = 2395)]
        PropertiesId_TeamMovDisturberPercentageCostEnergy_Final = 2395,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberRoundCD_Base", Value = 617)]
        PropertiesId_TeamMovDisturberRoundCD_Base = 617,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberRoundCD_Final", Value = 2396)]
        PropertiesId_TeamMovDisturberRoundCD_Final = 2396,
        /// <summary>
        /// TeamRangeAsst: RoundCD 106, PercentageCostEnergy 108, FireRange 110, CostCPU 886,
        /// CostPower 890; _Final members 2397 to 2401.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstCostCPU_Base", Value = 886)]
        PropertiesId_TeamRangeAsstCostCPU_Base = 886,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstCostCPU_Final", Value = 2397)]
        PropertiesId_TeamRangeAsstCostCPU_Final = 2397,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstCostPower_Base", Value = 890)]
        PropertiesId_TeamRangeAsstCostPower_Base = 890,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstCostPower_Final", Value = 2398)]
        PropertiesId_TeamRangeAsstCostPower_Final = 2398,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstFireRange_Base", Value = 110)]
        PropertiesId_TeamRangeAsstFireRange_Base = 110,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstFireRange_Final", Value = 2399)]
        PropertiesId_TeamRangeAsstFireRange_Final = 2399,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstPercentageCostEnergy_Base", Value = 108)]
        PropertiesId_TeamRangeAsstPercentageCostEnergy_Base = 108,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstPercentageCostEnergy_Final", Value = 2400)]
        PropertiesId_TeamRangeAsstPercentageCostEnergy_Final = 2400,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstRoundCD_Base", Value = 106)]
        PropertiesId_TeamRangeAsstRoundCD_Base = 106,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstRoundCD_Final", Value = 2401)]
        PropertiesId_TeamRangeAsstRoundCD_Final = 2401,
        /// <summary>
        /// TeamRangeDisturber: RoundCD 340, PercentageCostEnergy 347, FireRange 349, CostCPU 1031,
        /// CostPower 1041; _Final members 2402 to 2406.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberCostCPU_Base", Value = 1031)]
        PropertiesId_TeamRangeDisturberCostCPU_Base = 1031,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberCostCPU_Final", Value = 2402)]
        PropertiesId_TeamRangeDisturberCostCPU_Final = 2402,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberCostPower_Base", Value = 1041)]
        PropertiesId_TeamRangeDisturberCostPower_Base = 1041,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberCostPower_Final", Value = 2403)]
        PropertiesId_TeamRangeDisturberCostPower_Final = 2403,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberFireRange_Base", Value = 349)]
        PropertiesId_TeamRangeDisturberFireRange_Base = 349,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberFireRange_Final", Value = 2404)]
        PropertiesId_TeamRangeDisturberFireRange_Final = 2404,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberPercentageCostEnergy_Base", Value = 347)]
        PropertiesId_TeamRangeDisturberPercentageCostEnergy_Base = 347,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberPercentageCostEnergy_Final", Value = 2405)]
        PropertiesId_TeamRangeDisturberPercentageCostEnergy_Final = 2405,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberRoundCD_Base", Value = 340)]
        PropertiesId_TeamRangeDisturberRoundCD_Base = 340,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberRoundCD_Final", Value = 2406)]
        PropertiesId_TeamRangeDisturberRoundCD_Final = 2406,
        /// <summary>
        /// TeamSignalDisturber: RoundCD 511, PercentageCostEnergy 515, FireRange 523, CostCPU 1104,
        /// CostPower 1109; _Final members 2407 to 2411.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberCostCPU_Base", Value = 1104)]
        PropertiesId_TeamSignalDisturberCostCPU_Base = 1104,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberCostCPU_Final", Value = 2407)]
        PropertiesId_TeamSignalDisturberCostCPU_Final = 2407,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberCostPower_Base", Value = 1109)]
        PropertiesId_TeamSignalDisturberCostPower_Base = 1109,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberCostPower_Final", Value = 2408)]
        PropertiesId_TeamSignalDisturberCostPower_Final = 2408,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberFireRange_Base", Value = 523)]
        PropertiesId_TeamSignalDisturberFireRange_Base = 523,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberFireRange_Final", Value = 2409)]
        PropertiesId_TeamSignalDisturberFireRange_Final = 2409,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberPercentageCostEnergy_Base", Value = 515)]
        PropertiesId_TeamSignalDisturberPercentageCostEnergy_Base = 515,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberPercentageCostEnergy_Final", Value = 2410)]
        PropertiesId_TeamSignalDisturberPercentageCostEnergy_Final = 2410,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberRoundCD_Base", Value = 511)]
        PropertiesId_TeamSignalDisturberRoundCD_Base = 511,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberRoundCD_Final", Value = 2411)]
        PropertiesId_TeamSignalDisturberRoundCD_Final = 2411,
        /// <summary>
        /// Tech members take 2412 to 2429: Electronics, Engineering, HiredCaptain, Produce, Ship
        /// and Weapon, each with Item, Money, Time.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechElectronicsItemMulti_NS", Value = 2412)]
        PropertiesId_TechElectronicsItemMulti_NS = 2412,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechElectronicsMoneyMulti_NS", Value = 2413)]
        PropertiesId_TechElectronicsMoneyMulti_NS = 2413,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechElectronicsTimeMulti_NS", Value = 2414)]
        PropertiesId_TechElectronicsTimeMulti_NS = 2414,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechEngineeringItemMulti_NS", Value = 2415)]
        PropertiesId_TechEngineeringItemMulti_NS = 2415,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechEngineeringMoneyMulti_NS", Value = 2416)]
        PropertiesId_TechEngineeringMoneyMulti_NS = 2416,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechEngineeringTimeMulti_NS", Value = 2417)]
        PropertiesId_TechEngineeringTimeMulti_NS = 2417,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechHiredCaptainItemMulti_NS", Value = 2418)]
        PropertiesId_TechHiredCaptainItemMulti_NS = 2418,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechHiredCaptainMoneyMulti_NS", Value = 2419)]
        PropertiesId_TechHiredCaptainMoneyMulti_NS = 2419,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechHiredCaptainTimeMulti_NS", Value = 2420)]
        PropertiesId_TechHiredCaptainTimeMulti_NS = 2420,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechProduceItemMulti_NS", Value = 2421)]
        PropertiesId_TechProduceItemMulti_NS = 2421,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechProduceMoneyMulti_NS", Value = 2422)]
        PropertiesId_TechProduceMoneyMulti_NS = 2422,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechProduceTimeMulti_NS", Value = 2423)]
        PropertiesId_TechProduceTimeMulti_NS = 2423,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechShipItemMulti_NS", Value = 2424)]
        PropertiesId_TechShipItemMulti_NS = 2424,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechShipMoneyMulti_NS", Value = 2425)]
        PropertiesId_TechShipMoneyMulti_NS = 2425,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechShipTimeMulti_NS", Value = 2426)]
        PropertiesId_TechShipTimeMulti_NS = 2426,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechWeaponItemMulti_NS", Value = 2427)]
        PropertiesId_TechWeaponItemMulti_NS = 2427,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechWeaponMoneyMulti_NS", Value = 2428)]
        PropertiesId_TechWeaponMoneyMulti_NS = 2428,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechWeaponTimeMulti_NS", Value = 2429)]
        PropertiesId_TechWeaponTimeMulti_NS = 2429,
        /// <summary>
        /// U-prefixed blocks take 2430 to 2445, the same shape as the N and O blocks.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UBBSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2430)]
        PropertiesId_UBBSuperWeaponEnergyRecoveryModifyMulti_ES = 2430,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2431)]
        PropertiesId_UBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2431,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2432)]
        PropertiesId_UBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2432,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UBCSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2433)]
        PropertiesId_UBCSuperWeaponEnergyRecoveryModifyMulti_ES = 2433,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2434)]
        PropertiesId_UBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2434,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2435)]
        PropertiesId_UBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2435,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UCASuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2436)]
        PropertiesId_UCASuperWeaponEnergyRecoveryModifyMulti_ES = 2436,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2437)]
        PropertiesId_UCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2437,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2438)]
        PropertiesId_UCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2438,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UDDSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2439)]
        PropertiesId_UDDSuperWeaponEnergyRecoveryModifyMulti_ES = 2439,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2440)]
        PropertiesId_UDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2440,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2441)]
        PropertiesId_UDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2441,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UFFSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2442)]
        PropertiesId_UFFSuperWeaponEnergyRecoveryModifyMulti_ES = 2442,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 2443)]
        PropertiesId_UFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 2443,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 2444)]
        PropertiesId_UFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 2444,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UFGSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 2445)]
        PropertiesId_UFGSuperWeaponEnergyRecoveryModifyMulti_ES = 2445,
        /// <summary>
        /// Volumn keeps 147 for _Base; its _Final takes 2446, the first number after the U blocks.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_Volumn_Base", Value = 147)]
        PropertiesId_Volumn_Base = 147,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_Volumn_Final", Value = 2446)]
        PropertiesId_Volumn_Final = 2446,
        /// <summary>
        /// WeaponDisturber: RoundCD 1415, CostEnergy 1421, CostCPU 1427, CostPower 1431, FireRange
        /// 1435, PercentageCostEnergy 1744; _Final members 2447 to 2452.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberCostCPU_Base", Value = 1427)]
        PropertiesId_WeaponDisturberCostCPU_Base = 1427,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberCostCPU_Final", Value = 2447)]
        PropertiesId_WeaponDisturberCostCPU_Final = 2447,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberCostEnergy_Base", Value = 1421)]
        PropertiesId_WeaponDisturberCostEnergy_Base = 1421,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberCostEnergy_Final", Value = 2448)]
        PropertiesId_WeaponDisturberCostEnergy_Final = 2448,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberCostPower_Base", Value = 1431)]
        PropertiesId_WeaponDisturberCostPower_Base = 1431,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberCostPower_Final", Value = 2449)]
        PropertiesId_WeaponDisturberCostPower_Final = 2449,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberFireRange_Base", Value = 1435)]
        PropertiesId_WeaponDisturberFireRange_Base = 1435,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberFireRange_Final", Value = 2450)]
        PropertiesId_WeaponDisturberFireRange_Final = 2450,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberPercentageCostEnergy_Base", Value = 1744)]
        PropertiesId_WeaponDisturberPercentageCostEnergy_Base = 1744,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberPercentageCostEnergy_Final", Value = 2451)]
        PropertiesId_WeaponDisturberPercentageCostEnergy_Final = 2451,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberRoundCD_Base", Value = 1415)]
        PropertiesId_WeaponDisturberRoundCD_Base = 1415,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberRoundCD_Final", Value = 2452)]
        PropertiesId_WeaponDisturberRoundCD_Final = 2452,
        /// <summary>
        /// Last member of the run at 2453; the numbers after it are declared out of value order.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponEquipCDSpeedUpAmount", Value = 2453)]
        PropertiesId_WeaponEquipCDSpeedUpAmount = 2453,
        /// <summary>
        /// 2460 is one above 2459, the largest value among the other members, though it is declared
        /// before the members holding 2454 to 2459.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_Max", Value = 2460)]
        PropertiesId_Max = 2460,
        /// <summary>
        /// Takes 2454, the first number past the run, and the four members after it take 2455 to
        /// 2458 in source order.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"__Undefined", Value = 2454)]
        __Undefined = 2454,
        [ProtoBuf.ProtoEnumAttribute(Name = @"MaxChipBagSpace", Value = 2455)]
        MaxChipBagSpace = 2455,
        [ProtoBuf.ProtoEnumAttribute(Name = @"MaxChipSpace", Value = 2456)]
        MaxChipSpace = 2456,
        [ProtoBuf.ProtoEnumAttribute(Name = @"MaxPassiveSkillSpace", Value = 2457)]
        MaxPassiveSkillSpace = 2457,
        [ProtoBuf.ProtoEnumAttribute(Name = @"MaxWeaponEquipSpace", Value = 2458)]
        MaxWeaponEquipSpace = 2458,
        // The mother ship tech properties below are read by id alone (PropertyID.MothershipJumpTime,
        // PropertiesSource); LogicBlockSignalBase reads the delegate mission count as 0x64a.
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MothershipJumpTime", Value = 2459)]
        PropertiesId_MothershipJumpTime = 2459,
        /// <summary>
        /// 1610 is 0x64a in decimal; declared last, it holds a number below 1918 and far below the
        /// 2459 before it.
        /// </summary>
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MotherShipTechDelegateMissionCount", Value = 1610)]
        PropertiesId_MotherShipTechDelegateMissionCount = 1610,
    }
}

using System;
using System.Collections.Generic;

namespace EllaLio.ConfigData
{
    [ProtoBuf.ProtoContractAttribute(Name = @"PropertiesId")]
    public enum PropertiesId
    {
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_AllDamageMulti_ED", Value = 0)]
        PropertiesId_AllDamageMulti_ED = 0,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_AllDamageMulti_ES", Value = 1)]
        PropertiesId_AllDamageMulti_ES = 1,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ArmorExAmount", Value = 2)]
        PropertiesId_ArmorExAmount = 2,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ArmorShieldPercentAmount", Value = 3)]
        PropertiesId_ArmorShieldPercentAmount = 3,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_AttrDesc", Value = 4)]
        PropertiesId_AttrDesc = 4,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerCostCPU_Base", Value = 5)]
        PropertiesId_BlinkBlockerCostCPU_Base = 5,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerCostCPU_Final", Value = 6)]
        PropertiesId_BlinkBlockerCostCPU_Final = 6,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerCostPower_Base", Value = 7)]
        PropertiesId_BlinkBlockerCostPower_Base = 7,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerCostPower_Final", Value = 8)]
        PropertiesId_BlinkBlockerCostPower_Final = 8,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerFireRange_Base", Value = 9)]
        PropertiesId_BlinkBlockerFireRange_Base = 9,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerFireRange_Final", Value = 10)]
        PropertiesId_BlinkBlockerFireRange_Final = 10,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerPercentageCostEnergy_Base", Value = 11)]
        PropertiesId_BlinkBlockerPercentageCostEnergy_Base = 11,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerPercentageCostEnergy_Final", Value = 12)]
        PropertiesId_BlinkBlockerPercentageCostEnergy_Final = 12,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerRoundCD_Base", Value = 13)]
        PropertiesId_BlinkBlockerRoundCD_Base = 13,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkBlockerRoundCD_Final", Value = 14)]
        PropertiesId_BlinkBlockerRoundCD_Final = 14,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorCostCPU_Base", Value = 15)]
        PropertiesId_BlinkExecutorCostCPU_Base = 15,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorCostCPU_Final", Value = 16)]
        PropertiesId_BlinkExecutorCostCPU_Final = 16,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorCostEnergy_Base", Value = 17)]
        PropertiesId_BlinkExecutorCostEnergy_Base = 17,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorCostEnergy_Final", Value = 18)]
        PropertiesId_BlinkExecutorCostEnergy_Final = 18,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorCostPower_Base", Value = 19)]
        PropertiesId_BlinkExecutorCostPower_Base = 19,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorCostPower_Final", Value = 20)]
        PropertiesId_BlinkExecutorCostPower_Final = 20,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorDelay_Base", Value = 21)]
        PropertiesId_BlinkExecutorDelay_Base = 21,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorDelay_Final", Value = 22)]
        PropertiesId_BlinkExecutorDelay_Final = 22,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorJumpDistance_Base", Value = 23)]
        PropertiesId_BlinkExecutorJumpDistance_Base = 23,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorJumpDistance_Final", Value = 24)]
        PropertiesId_BlinkExecutorJumpDistance_Final = 24,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorPercentageCostEnergy_Base", Value = 25)]
        PropertiesId_BlinkExecutorPercentageCostEnergy_Base = 25,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorPercentageCostEnergy_Final", Value = 26)]
        PropertiesId_BlinkExecutorPercentageCostEnergy_Final = 26,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorRoundCD_Base", Value = 27)]
        PropertiesId_BlinkExecutorRoundCD_Base = 27,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BlinkExecutorRoundCD_Final", Value = 28)]
        PropertiesId_BlinkExecutorRoundCD_Final = 28,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BoosterCostCPU_Base", Value = 29)]
        PropertiesId_BoosterCostCPU_Base = 29,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BoosterCostCPU_Final", Value = 30)]
        PropertiesId_BoosterCostCPU_Final = 30,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BoosterCostEnergy_Base", Value = 31)]
        PropertiesId_BoosterCostEnergy_Base = 31,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BoosterCostEnergy_Final", Value = 32)]
        PropertiesId_BoosterCostEnergy_Final = 32,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BoosterCostPower_Base", Value = 33)]
        PropertiesId_BoosterCostPower_Base = 33,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BoosterCostPower_Final", Value = 34)]
        PropertiesId_BoosterCostPower_Final = 34,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BoosterRoundCD_Base", Value = 35)]
        PropertiesId_BoosterRoundCD_Base = 35,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_BoosterRoundCD_Final", Value = 36)]
        PropertiesId_BoosterRoundCD_Final = 36,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonAmmoDamageModify_Base", Value = 37)]
        PropertiesId_CannonAmmoDamageModify_Base = 37,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonAmmoElectricDamageOccupancy_Base", Value = 38)]
        PropertiesId_CannonAmmoElectricDamageOccupancy_Base = 38,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonAmmoHeatDamageOccupancy_Base", Value = 39)]
        PropertiesId_CannonAmmoHeatDamageOccupancy_Base = 39,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonAmmoKineticDamageOccupancy_Base", Value = 40)]
        PropertiesId_CannonAmmoKineticDamageOccupancy_Base = 40,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonAmmoMaxFireRangeModify_Base", Value = 41)]
        PropertiesId_CannonAmmoMaxFireRangeModify_Base = 41,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonAmmoReloadTime_Base", Value = 42)]
        PropertiesId_CannonAmmoReloadTime_Base = 42,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonAmmoReloadTime_Final", Value = 43)]
        PropertiesId_CannonAmmoReloadTime_Final = 43,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCD4NextGroup_Base", Value = 44)]
        PropertiesId_CannonCD4NextGroup_Base = 44,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCD4NextGroup_Final", Value = 45)]
        PropertiesId_CannonCD4NextGroup_Final = 45,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCD4NextWave_Base", Value = 46)]
        PropertiesId_CannonCD4NextWave_Base = 46,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCD4NextWave_Final", Value = 47)]
        PropertiesId_CannonCD4NextWave_Final = 47,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCPUCost_Base", Value = 48)]
        PropertiesId_CannonCPUCost_Base = 48,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCPUCost_Final", Value = 49)]
        PropertiesId_CannonCPUCost_Final = 49,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCritical_Base", Value = 50)]
        PropertiesId_CannonCritical_Base = 50,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCritical_Final", Value = 51)]
        PropertiesId_CannonCritical_Final = 51,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCriticalDamageRatio_Base", Value = 52)]
        PropertiesId_CannonCriticalDamageRatio_Base = 52,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonCriticalDamageRatio_Final", Value = 53)]
        PropertiesId_CannonCriticalDamageRatio_Final = 53,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonDamage_Final", Value = 54)]
        PropertiesId_CannonDamage_Final = 54,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonDamage_FinalFrameCache", Value = 55)]
        PropertiesId_CannonDamage_FinalFrameCache = 55,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonDamage_FinalNoCache", Value = 56)]
        PropertiesId_CannonDamage_FinalNoCache = 56,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonFireCtrlAccuracy_Base", Value = 57)]
        PropertiesId_CannonFireCtrlAccuracy_Base = 57,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonFireCtrlAccuracy_Final", Value = 58)]
        PropertiesId_CannonFireCtrlAccuracy_Final = 58,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonHit_Base", Value = 59)]
        PropertiesId_CannonHit_Base = 59,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonHit_Final", Value = 60)]
        PropertiesId_CannonHit_Final = 60,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonLaunchCostEnergy_Base", Value = 61)]
        PropertiesId_CannonLaunchCostEnergy_Base = 61,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonLaunchCostEnergy_Final", Value = 62)]
        PropertiesId_CannonLaunchCostEnergy_Final = 62,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonMaxFireRange_Base", Value = 63)]
        PropertiesId_CannonMaxFireRange_Base = 63,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonMaxFireRange_Final", Value = 64)]
        PropertiesId_CannonMaxFireRange_Final = 64,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonPowerCost_Base", Value = 65)]
        PropertiesId_CannonPowerCost_Base = 65,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonPowerCost_Final", Value = 66)]
        PropertiesId_CannonPowerCost_Final = 66,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CannonWeaponDamage_Base", Value = 67)]
        PropertiesId_CannonWeaponDamage_Base = 67,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CharactorAttack_Base", Value = 68)]
        PropertiesId_CharactorAttack_Base = 68,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CharactorAttackGain_Final", Value = 69)]
        PropertiesId_CharactorAttackGain_Final = 69,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CharactorDefence_Base", Value = 70)]
        PropertiesId_CharactorDefence_Base = 70,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CharactorDefenceGain_Final", Value = 71)]
        PropertiesId_CharactorDefenceGain_Final = 71,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CharactorDrive_Base", Value = 72)]
        PropertiesId_CharactorDrive_Base = 72,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CharactorDriveGain_Final", Value = 73)]
        PropertiesId_CharactorDriveGain_Final = 73,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CharactorElectron_Base", Value = 74)]
        PropertiesId_CharactorElectron_Base = 74,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_CharactorElectronGain_Final", Value = 75)]
        PropertiesId_CharactorElectronGain_Final = 75,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DebuffLifeTimeMulti_NS", Value = 76)]
        PropertiesId_DebuffLifeTimeMulti_NS = 76,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DelegateFightRewardMulti_ES", Value = 77)]
        PropertiesId_DelegateFightRewardMulti_ES = 77,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DelegateFightSpeedMulti_ES", Value = 78)]
        PropertiesId_DelegateFightSpeedMulti_ES = 78,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DelegateMineralRewardMulti_ES", Value = 79)]
        PropertiesId_DelegateMineralRewardMulti_ES = 79,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DelegateMineralSpeedMulti_ES", Value = 80)]
        PropertiesId_DelegateMineralSpeedMulti_ES = 80,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DelegateTradeRewardMulti_ES", Value = 81)]
        PropertiesId_DelegateTradeRewardMulti_ES = 81,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DelegateTradeSpeedMulti_ES", Value = 82)]
        PropertiesId_DelegateTradeSpeedMulti_ES = 82,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DOTArmorAmount", Value = 83)]
        PropertiesId_DOTArmorAmount = 83,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DOTShieldAmount", Value = 84)]
        PropertiesId_DOTShieldAmount = 84,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DOTSuperWeaponEnergyAmount", Value = 85)]
        PropertiesId_DOTSuperWeaponEnergyAmount = 85,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneAmmoControlRange_Base", Value = 86)]
        PropertiesId_DroneAmmoControlRange_Base = 86,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneAmmoControlRange_Final", Value = 87)]
        PropertiesId_DroneAmmoControlRange_Final = 87,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneAmmoDamage_Base", Value = 88)]
        PropertiesId_DroneAmmoDamage_Base = 88,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneAmmoElectricDamageOccupancy_Base", Value = 89)]
        PropertiesId_DroneAmmoElectricDamageOccupancy_Base = 89,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneAmmoHeatDamageOccupancy_Base", Value = 90)]
        PropertiesId_DroneAmmoHeatDamageOccupancy_Base = 90,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneAmmoKineticDamageOccupancy_Base", Value = 91)]
        PropertiesId_DroneAmmoKineticDamageOccupancy_Base = 91,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneCD4NextGroup_Base", Value = 92)]
        PropertiesId_DroneCD4NextGroup_Base = 92,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneCD4NextWave_Base", Value = 93)]
        PropertiesId_DroneCD4NextWave_Base = 93,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneCD4NextWave_Final", Value = 94)]
        PropertiesId_DroneCD4NextWave_Final = 94,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneCPUCost_Base", Value = 95)]
        PropertiesId_DroneCPUCost_Base = 95,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneCPUCost_Final", Value = 96)]
        PropertiesId_DroneCPUCost_Final = 96,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneCritical_Base", Value = 97)]
        PropertiesId_DroneCritical_Base = 97,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneCritical_Final", Value = 98)]
        PropertiesId_DroneCritical_Final = 98,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneCriticalDamageRatio_Base", Value = 99)]
        PropertiesId_DroneCriticalDamageRatio_Base = 99,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneCriticalDamageRatio_Final", Value = 100)]
        PropertiesId_DroneCriticalDamageRatio_Final = 100,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneDamage_Final", Value = 101)]
        PropertiesId_DroneDamage_Final = 101,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneDamage_FinalFrameCache", Value = 102)]
        PropertiesId_DroneDamage_FinalFrameCache = 102,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneDamage_FinalNoCache", Value = 103)]
        PropertiesId_DroneDamage_FinalNoCache = 103,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneFireCtrlAccuracy_Base", Value = 104)]
        PropertiesId_DroneFireCtrlAccuracy_Base = 104,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneFireCtrlAccuracy_Final", Value = 105)]
        PropertiesId_DroneFireCtrlAccuracy_Final = 105,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneHit_Base", Value = 106)]
        PropertiesId_DroneHit_Base = 106,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneHit_Final", Value = 107)]
        PropertiesId_DroneHit_Final = 107,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneLaunchCostEnergy_Base", Value = 108)]
        PropertiesId_DroneLaunchCostEnergy_Base = 108,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneLaunchCostEnergy_Final", Value = 109)]
        PropertiesId_DroneLaunchCostEnergy_Final = 109,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneLCD4NextGroup_Final", Value = 110)]
        PropertiesId_DroneLCD4NextGroup_Final = 110,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneLifeDuration_Base", Value = 111)]
        PropertiesId_DroneLifeDuration_Base = 111,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneLifeDuration_Final", Value = 112)]
        PropertiesId_DroneLifeDuration_Final = 112,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneLifeDurationModify_Base", Value = 113)]
        PropertiesId_DroneLifeDurationModify_Base = 113,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneMCD4NextGroup_Final", Value = 114)]
        PropertiesId_DroneMCD4NextGroup_Final = 114,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DronePowerCost_Base", Value = 115)]
        PropertiesId_DronePowerCost_Base = 115,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DronePowerCost_Final", Value = 116)]
        PropertiesId_DronePowerCost_Final = 116,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneSCD4NextGroup_Final", Value = 117)]
        PropertiesId_DroneSCD4NextGroup_Final = 117,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneTransverseVelocity_Base", Value = 118)]
        PropertiesId_DroneTransverseVelocity_Base = 118,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_DroneTransverseVelocity_Final", Value = 119)]
        PropertiesId_DroneTransverseVelocity_Final = 119,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EBBSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 120)]
        PropertiesId_EBBSuperWeaponEnergyRecoveryModifyMulti_ES = 120,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 121)]
        PropertiesId_EBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 121,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 122)]
        PropertiesId_EBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 122,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EBCSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 123)]
        PropertiesId_EBCSuperWeaponEnergyRecoveryModifyMulti_ES = 123,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 124)]
        PropertiesId_EBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 124,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 125)]
        PropertiesId_EBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 125,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ECASuperWeaponEnergyRecoveryModifyMulti_ES", Value = 126)]
        PropertiesId_ECASuperWeaponEnergyRecoveryModifyMulti_ES = 126,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ECASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 127)]
        PropertiesId_ECASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 127,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ECASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 128)]
        PropertiesId_ECASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 128,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EDDSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 129)]
        PropertiesId_EDDSuperWeaponEnergyRecoveryModifyMulti_ES = 129,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 130)]
        PropertiesId_EDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 130,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 131)]
        PropertiesId_EDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 131,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EFFSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 132)]
        PropertiesId_EFFSuperWeaponEnergyRecoveryModifyMulti_ES = 132,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 133)]
        PropertiesId_EFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 133,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 134)]
        PropertiesId_EFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 134,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EFGSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 135)]
        PropertiesId_EFGSuperWeaponEnergyRecoveryModifyMulti_ES = 135,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ElectricRealDamage_Final", Value = 136)]
        PropertiesId_ElectricRealDamage_Final = 136,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_Energy_Max", Value = 137)]
        PropertiesId_Energy_Max = 137,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecCostCPU_Base", Value = 138)]
        PropertiesId_EnergyDecCostCPU_Base = 138,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecCostCPU_Final", Value = 139)]
        PropertiesId_EnergyDecCostCPU_Final = 139,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecCostEnergy_Base", Value = 140)]
        PropertiesId_EnergyDecCostEnergy_Base = 140,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecCostEnergy_Final", Value = 141)]
        PropertiesId_EnergyDecCostEnergy_Final = 141,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecCostPower_Base", Value = 142)]
        PropertiesId_EnergyDecCostPower_Base = 142,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecCostPower_Final", Value = 143)]
        PropertiesId_EnergyDecCostPower_Final = 143,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecFireRange_Base", Value = 144)]
        PropertiesId_EnergyDecFireRange_Base = 144,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecFireRange_Final", Value = 145)]
        PropertiesId_EnergyDecFireRange_Final = 145,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecOnceDamageAmount_Base", Value = 146)]
        PropertiesId_EnergyDecOnceDamageAmount_Base = 146,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecOnceDamageAmount_Final", Value = 147)]
        PropertiesId_EnergyDecOnceDamageAmount_Final = 147,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecPercentageCostEnergy_Base", Value = 148)]
        PropertiesId_EnergyDecPercentageCostEnergy_Base = 148,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecPercentageCostEnergy_Final", Value = 149)]
        PropertiesId_EnergyDecPercentageCostEnergy_Final = 149,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecRoundCD_Base", Value = 150)]
        PropertiesId_EnergyDecRoundCD_Base = 150,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyDecRoundCD_Final", Value = 151)]
        PropertiesId_EnergyDecRoundCD_Final = 151,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyOnceRepairAmountByUseSuperEquip_Base", Value = 152)]
        PropertiesId_EnergyOnceRepairAmountByUseSuperEquip_Base = 152,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyOnceRepairAmountByUseSuperEquip_Final", Value = 153)]
        PropertiesId_EnergyOnceRepairAmountByUseSuperEquip_Final = 153,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyOnceRepairAmountByUseTacticalEquip_Base", Value = 154)]
        PropertiesId_EnergyOnceRepairAmountByUseTacticalEquip_Base = 154,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EnergyOnceRepairAmountByUseTacticalEquip_Final", Value = 155)]
        PropertiesId_EnergyOnceRepairAmountByUseTacticalEquip_Final = 155,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipDamage_Base", Value = 156)]
        PropertiesId_EquipDamage_Base = 156,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipDamage_Final", Value = 157)]
        PropertiesId_EquipDamage_Final = 157,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipDamage_FinalFrameCache", Value = 158)]
        PropertiesId_EquipDamage_FinalFrameCache = 158,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipDamage_FinalNoCache", Value = 159)]
        PropertiesId_EquipDamage_FinalNoCache = 159,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipEfficiencyBonus", Value = 160)]
        PropertiesId_EquipEfficiencyBonus = 160,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipElectricDamageOccupancy_Base", Value = 161)]
        PropertiesId_EquipElectricDamageOccupancy_Base = 161,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipFireCtrlAccuracy_Base", Value = 162)]
        PropertiesId_EquipFireCtrlAccuracy_Base = 162,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipFireCtrlAccuracy_Final", Value = 163)]
        PropertiesId_EquipFireCtrlAccuracy_Final = 163,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipHeatDamageOccupancy_Base", Value = 164)]
        PropertiesId_EquipHeatDamageOccupancy_Base = 164,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_EquipKineticDamageOccupancy_Base", Value = 165)]
        PropertiesId_EquipKineticDamageOccupancy_Base = 165,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageCostCPU_Base", Value = 166)]
        PropertiesId_ExtraEnergyPackageCostCPU_Base = 166,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageCostCPU_Final", Value = 167)]
        PropertiesId_ExtraEnergyPackageCostCPU_Final = 167,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageCostEnergy_Base", Value = 168)]
        PropertiesId_ExtraEnergyPackageCostEnergy_Base = 168,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageCostEnergy_Final", Value = 169)]
        PropertiesId_ExtraEnergyPackageCostEnergy_Final = 169,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageCostPower_Base", Value = 170)]
        PropertiesId_ExtraEnergyPackageCostPower_Base = 170,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageCostPower_Final", Value = 171)]
        PropertiesId_ExtraEnergyPackageCostPower_Final = 171,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageOnceRepairAmount_Base", Value = 172)]
        PropertiesId_ExtraEnergyPackageOnceRepairAmount_Base = 172,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageOnceRepairAmount_Final", Value = 173)]
        PropertiesId_ExtraEnergyPackageOnceRepairAmount_Final = 173,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageOnceRepairExtraAmount_Base", Value = 174)]
        PropertiesId_ExtraEnergyPackageOnceRepairExtraAmount_Base = 174,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageOnceRepairExtraAmount_Gulid", Value = 175)]
        PropertiesId_ExtraEnergyPackageOnceRepairExtraAmount_Gulid = 175,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageRoundCD_Base", Value = 176)]
        PropertiesId_ExtraEnergyPackageRoundCD_Base = 176,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ExtraEnergyPackageRoundCD_Final", Value = 177)]
        PropertiesId_ExtraEnergyPackageRoundCD_Final = 177,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_FlagShipMoveDisableTimeAfterTeleportMulti_NS", Value = 178)]
        PropertiesId_FlagShipMoveDisableTimeAfterTeleportMulti_NS = 178,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_FlagShipTeleportDisableTimeAfterTeleportMulti_NS", Value = 179)]
        PropertiesId_FlagShipTeleportDisableTimeAfterTeleportMulti_NS = 179,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_FlagShipTeleportRadius_Final", Value = 180)]
        PropertiesId_FlagShipTeleportRadius_Final = 180,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_HeatRealDamage_Final", Value = 181)]
        PropertiesId_HeatRealDamage_Final = 181,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_HOTArmorAmount", Value = 182)]
        PropertiesId_HOTArmorAmount = 182,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_HOTShieldAmount_FlagShip", Value = 183)]
        PropertiesId_HOTShieldAmount_FlagShip = 183,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_HOTSuperWeaponEnergyAmount", Value = 184)]
        PropertiesId_HOTSuperWeaponEnergyAmount = 184,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityCostCPU_Base", Value = 185)]
        PropertiesId_InvisibilityCostCPU_Base = 185,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityCostCPU_Final", Value = 186)]
        PropertiesId_InvisibilityCostCPU_Final = 186,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityCostEnergy_Base", Value = 187)]
        PropertiesId_InvisibilityCostEnergy_Base = 187,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityCostEnergy_Final", Value = 188)]
        PropertiesId_InvisibilityCostEnergy_Final = 188,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityCostPower_Base", Value = 189)]
        PropertiesId_InvisibilityCostPower_Base = 189,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityCostPower_Final", Value = 190)]
        PropertiesId_InvisibilityCostPower_Final = 190,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityDelay_Base", Value = 191)]
        PropertiesId_InvisibilityDelay_Base = 191,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityDelay_Final", Value = 192)]
        PropertiesId_InvisibilityDelay_Final = 192,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityRoundCD_Base", Value = 193)]
        PropertiesId_InvisibilityRoundCD_Base = 193,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityRoundCD_Final", Value = 194)]
        PropertiesId_InvisibilityRoundCD_Final = 194,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityRoundCostEnergy_Base", Value = 195)]
        PropertiesId_InvisibilityRoundCostEnergy_Base = 195,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_InvisibilityRoundCostEnergy_Final", Value = 196)]
        PropertiesId_InvisibilityRoundCostEnergy_Final = 196,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_KineticRealDamage_Final", Value = 197)]
        PropertiesId_KineticRealDamage_Final = 197,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserAmmoDamageModify_Base", Value = 198)]
        PropertiesId_LaserAmmoDamageModify_Base = 198,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserAmmoElectricDamageOccupancy_Base", Value = 199)]
        PropertiesId_LaserAmmoElectricDamageOccupancy_Base = 199,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserAmmoHeatDamageOccupancy_Base", Value = 200)]
        PropertiesId_LaserAmmoHeatDamageOccupancy_Base = 200,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserAmmoKineticDamageOccupancy_Base", Value = 201)]
        PropertiesId_LaserAmmoKineticDamageOccupancy_Base = 201,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserAmmoMaxFireRangeModify_Base", Value = 202)]
        PropertiesId_LaserAmmoMaxFireRangeModify_Base = 202,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserAmmoReloadTime_Base", Value = 203)]
        PropertiesId_LaserAmmoReloadTime_Base = 203,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserAmmoReloadTime_Final", Value = 204)]
        PropertiesId_LaserAmmoReloadTime_Final = 204,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserCD4NextGroup_Base", Value = 205)]
        PropertiesId_LaserCD4NextGroup_Base = 205,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserCD4NextWave_Base", Value = 206)]
        PropertiesId_LaserCD4NextWave_Base = 206,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserCD4NextWave_Final", Value = 207)]
        PropertiesId_LaserCD4NextWave_Final = 207,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserCPUCost_Base", Value = 208)]
        PropertiesId_LaserCPUCost_Base = 208,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserCPUCost_Final", Value = 209)]
        PropertiesId_LaserCPUCost_Final = 209,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserCritical_Base", Value = 210)]
        PropertiesId_LaserCritical_Base = 210,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserCritical_Final", Value = 211)]
        PropertiesId_LaserCritical_Final = 211,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserCriticalDamageRatio_Base", Value = 212)]
        PropertiesId_LaserCriticalDamageRatio_Base = 212,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserCriticalDamageRatio_Final", Value = 213)]
        PropertiesId_LaserCriticalDamageRatio_Final = 213,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserDamage_Final", Value = 214)]
        PropertiesId_LaserDamage_Final = 214,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserDamage_FinalFrameCache", Value = 215)]
        PropertiesId_LaserDamage_FinalFrameCache = 215,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserDamage_FinalNoCache", Value = 216)]
        PropertiesId_LaserDamage_FinalNoCache = 216,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserFireCtrlAccuracy_Base", Value = 217)]
        PropertiesId_LaserFireCtrlAccuracy_Base = 217,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserFireCtrlAccuracy_Final", Value = 218)]
        PropertiesId_LaserFireCtrlAccuracy_Final = 218,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserLaunchCostEnergy_Base", Value = 219)]
        PropertiesId_LaserLaunchCostEnergy_Base = 219,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserLaunchCostEnergy_Final", Value = 220)]
        PropertiesId_LaserLaunchCostEnergy_Final = 220,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserLCD4NextGroup_Final", Value = 221)]
        PropertiesId_LaserLCD4NextGroup_Final = 221,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserMaxFireRange_Base", Value = 222)]
        PropertiesId_LaserMaxFireRange_Base = 222,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserMaxFireRange_Final", Value = 223)]
        PropertiesId_LaserMaxFireRange_Final = 223,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserMCD4NextGroup_Final", Value = 224)]
        PropertiesId_LaserMCD4NextGroup_Final = 224,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserPowerCost_Base", Value = 225)]
        PropertiesId_LaserPowerCost_Base = 225,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserPowerCost_Final", Value = 226)]
        PropertiesId_LaserPowerCost_Final = 226,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserSCD4NextGroup_Final", Value = 227)]
        PropertiesId_LaserSCD4NextGroup_Final = 227,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserTransverseVelocity_Base", Value = 228)]
        PropertiesId_LaserTransverseVelocity_Base = 228,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserTransverseVelocity_Final", Value = 229)]
        PropertiesId_LaserTransverseVelocity_Final = 229,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_LaserWeaponDamage_Base", Value = 230)]
        PropertiesId_LaserWeaponDamage_Base = 230,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileAmmoDamage_Base", Value = 231)]
        PropertiesId_MissileAmmoDamage_Base = 231,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileAmmoElectricDamageOccupancy_Base", Value = 232)]
        PropertiesId_MissileAmmoElectricDamageOccupancy_Base = 232,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileAmmoHeatDamageOccupancy_Base", Value = 233)]
        PropertiesId_MissileAmmoHeatDamageOccupancy_Base = 233,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileAmmoKineticDamageOccupancy_Base", Value = 234)]
        PropertiesId_MissileAmmoKineticDamageOccupancy_Base = 234,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileAmmoReloadTime_Base", Value = 235)]
        PropertiesId_MissileAmmoReloadTime_Base = 235,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileAmmoReloadTime_Final", Value = 236)]
        PropertiesId_MissileAmmoReloadTime_Final = 236,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileCD4NextGroup_Base", Value = 237)]
        PropertiesId_MissileCD4NextGroup_Base = 237,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileCD4NextWave_Base", Value = 238)]
        PropertiesId_MissileCD4NextWave_Base = 238,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileCD4NextWave_Final", Value = 239)]
        PropertiesId_MissileCD4NextWave_Final = 239,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileCPUCost_Base", Value = 240)]
        PropertiesId_MissileCPUCost_Base = 240,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileCPUCost_Final", Value = 241)]
        PropertiesId_MissileCPUCost_Final = 241,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileCritical_Base", Value = 242)]
        PropertiesId_MissileCritical_Base = 242,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileCritical_Final", Value = 243)]
        PropertiesId_MissileCritical_Final = 243,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileCriticalDamageRatio_Base", Value = 244)]
        PropertiesId_MissileCriticalDamageRatio_Base = 244,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileCriticalDamageRatio_Final", Value = 245)]
        PropertiesId_MissileCriticalDamageRatio_Final = 245,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileDamage_Final", Value = 246)]
        PropertiesId_MissileDamage_Final = 246,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileDamage_FinalFrameCache", Value = 247)]
        PropertiesId_MissileDamage_FinalFrameCache = 247,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileDamage_FinalNoCache", Value = 248)]
        PropertiesId_MissileDamage_FinalNoCache = 248,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileFireCtrlAccuracy_Base", Value = 249)]
        PropertiesId_MissileFireCtrlAccuracy_Base = 249,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileFireCtrlAccuracy_Final", Value = 250)]
        PropertiesId_MissileFireCtrlAccuracy_Final = 250,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileHit_Base", Value = 251)]
        PropertiesId_MissileHit_Base = 251,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileHit_Final", Value = 252)]
        PropertiesId_MissileHit_Final = 252,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileLaunchCostEnergy_Base", Value = 253)]
        PropertiesId_MissileLaunchCostEnergy_Base = 253,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileLaunchCostEnergy_Final", Value = 254)]
        PropertiesId_MissileLaunchCostEnergy_Final = 254,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileLCD4NextGroup_Final", Value = 255)]
        PropertiesId_MissileLCD4NextGroup_Final = 255,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileMaxFireRange_Base", Value = 256)]
        PropertiesId_MissileMaxFireRange_Base = 256,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileMaxFireRange_Final", Value = 257)]
        PropertiesId_MissileMaxFireRange_Final = 257,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileMCD4NextGroup_Final", Value = 258)]
        PropertiesId_MissileMCD4NextGroup_Final = 258,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissilePowerCost_Base", Value = 259)]
        PropertiesId_MissilePowerCost_Base = 259,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissilePowerCost_Final", Value = 260)]
        PropertiesId_MissilePowerCost_Final = 260,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileSCD4NextGroup_Final", Value = 261)]
        PropertiesId_MissileSCD4NextGroup_Final = 261,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileTransverseVelocity_Base", Value = 262)]
        PropertiesId_MissileTransverseVelocity_Base = 262,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MissileTransverseVelocity_Final", Value = 263)]
        PropertiesId_MissileTransverseVelocity_Final = 263,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NBBSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 264)]
        PropertiesId_NBBSuperWeaponEnergyRecoveryModifyMulti_ES = 264,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 265)]
        PropertiesId_NBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 265,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 266)]
        PropertiesId_NBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 266,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NBCSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 267)]
        PropertiesId_NBCSuperWeaponEnergyRecoveryModifyMulti_ES = 267,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 268)]
        PropertiesId_NBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 268,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 269)]
        PropertiesId_NBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 269,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NCASuperWeaponEnergyRecoveryModifyMulti_ES", Value = 270)]
        PropertiesId_NCASuperWeaponEnergyRecoveryModifyMulti_ES = 270,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 271)]
        PropertiesId_NCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 271,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 272)]
        PropertiesId_NCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 272,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NDDSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 273)]
        PropertiesId_NDDSuperWeaponEnergyRecoveryModifyMulti_ES = 273,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 274)]
        PropertiesId_NDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 274,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 275)]
        PropertiesId_NDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 275,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NFFSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 276)]
        PropertiesId_NFFSuperWeaponEnergyRecoveryModifyMulti_ES = 276,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 277)]
        PropertiesId_NFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 277,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 278)]
        PropertiesId_NFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 278,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NFGSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 279)]
        PropertiesId_NFGSuperWeaponEnergyRecoveryModifyMulti_ES = 279,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackAmmoDamageModify_Base", Value = 280)]
        PropertiesId_NormalAttackAmmoDamageModify_Base = 280,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackAmmoElectricDamageOccupancy_Base", Value = 281)]
        PropertiesId_NormalAttackAmmoElectricDamageOccupancy_Base = 281,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackAmmoHeatDamageOccupancy_Base", Value = 282)]
        PropertiesId_NormalAttackAmmoHeatDamageOccupancy_Base = 282,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackAmmoKineticDamageOccupancy_Base", Value = 283)]
        PropertiesId_NormalAttackAmmoKineticDamageOccupancy_Base = 283,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackAmmoMaxFireRangeModify_Base", Value = 284)]
        PropertiesId_NormalAttackAmmoMaxFireRangeModify_Base = 284,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackAmmoReloadTime_Final", Value = 285)]
        PropertiesId_NormalAttackAmmoReloadTime_Final = 285,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackCD4NextGroup_Base", Value = 286)]
        PropertiesId_NormalAttackCD4NextGroup_Base = 286,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackCD4NextGroup_Final", Value = 287)]
        PropertiesId_NormalAttackCD4NextGroup_Final = 287,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackCD4NextWave_Base", Value = 288)]
        PropertiesId_NormalAttackCD4NextWave_Base = 288,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackCD4NextWave_Final", Value = 289)]
        PropertiesId_NormalAttackCD4NextWave_Final = 289,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackCritical_Base", Value = 290)]
        PropertiesId_NormalAttackCritical_Base = 290,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackCritical_Final", Value = 291)]
        PropertiesId_NormalAttackCritical_Final = 291,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackCriticalDamageRatio_Base", Value = 292)]
        PropertiesId_NormalAttackCriticalDamageRatio_Base = 292,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackCriticalDamageRatio_Final", Value = 293)]
        PropertiesId_NormalAttackCriticalDamageRatio_Final = 293,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackDamage_Final", Value = 294)]
        PropertiesId_NormalAttackDamage_Final = 294,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackFireCtrlAccuracy_Base", Value = 295)]
        PropertiesId_NormalAttackFireCtrlAccuracy_Base = 295,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackFireCtrlAccuracy_Final", Value = 296)]
        PropertiesId_NormalAttackFireCtrlAccuracy_Final = 296,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackHit_Base", Value = 297)]
        PropertiesId_NormalAttackHit_Base = 297,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackHit_Final", Value = 298)]
        PropertiesId_NormalAttackHit_Final = 298,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackLaunchCostEnergy_Final", Value = 299)]
        PropertiesId_NormalAttackLaunchCostEnergy_Final = 299,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackMaxFireRange_Base", Value = 300)]
        PropertiesId_NormalAttackMaxFireRange_Base = 300,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackMaxFireRange_Final", Value = 301)]
        PropertiesId_NormalAttackMaxFireRange_Final = 301,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackTransverseVelocity_Base", Value = 302)]
        PropertiesId_NormalAttackTransverseVelocity_Base = 302,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackTransverseVelocity_Final", Value = 303)]
        PropertiesId_NormalAttackTransverseVelocity_Final = 303,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_NormalAttackWeaponDamage_Base", Value = 304)]
        PropertiesId_NormalAttackWeaponDamage_Base = 304,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OBBSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 305)]
        PropertiesId_OBBSuperWeaponEnergyRecoveryModifyMulti_ES = 305,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 306)]
        PropertiesId_OBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 306,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 307)]
        PropertiesId_OBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 307,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OBCSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 308)]
        PropertiesId_OBCSuperWeaponEnergyRecoveryModifyMulti_ES = 308,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 309)]
        PropertiesId_OBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 309,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 310)]
        PropertiesId_OBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 310,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OCASuperWeaponEnergyRecoveryModifyMulti_ES", Value = 311)]
        PropertiesId_OCASuperWeaponEnergyRecoveryModifyMulti_ES = 311,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 312)]
        PropertiesId_OCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 312,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 313)]
        PropertiesId_OCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 313,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ODDSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 314)]
        PropertiesId_ODDSuperWeaponEnergyRecoveryModifyMulti_ES = 314,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ODDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 315)]
        PropertiesId_ODDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 315,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ODDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 316)]
        PropertiesId_ODDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 316,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OFFSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 317)]
        PropertiesId_OFFSuperWeaponEnergyRecoveryModifyMulti_ES = 317,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 318)]
        PropertiesId_OFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 318,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 319)]
        PropertiesId_OFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 319,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_OFGSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 320)]
        PropertiesId_OFGSuperWeaponEnergyRecoveryModifyMulti_ES = 320,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PercentDamage", Value = 321)]
        PropertiesId_PercentDamage = 321,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaAmmoDamageModify_Base", Value = 322)]
        PropertiesId_PlasmaAmmoDamageModify_Base = 322,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaAmmoElectricDamageOccupancy_Base", Value = 323)]
        PropertiesId_PlasmaAmmoElectricDamageOccupancy_Base = 323,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaAmmoHeatDamageOccupancy_Base", Value = 324)]
        PropertiesId_PlasmaAmmoHeatDamageOccupancy_Base = 324,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaAmmoKineticDamageOccupancy_Base", Value = 325)]
        PropertiesId_PlasmaAmmoKineticDamageOccupancy_Base = 325,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaAmmoMaxFireRangeModify_Base", Value = 326)]
        PropertiesId_PlasmaAmmoMaxFireRangeModify_Base = 326,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaAmmoReloadTime_Base", Value = 327)]
        PropertiesId_PlasmaAmmoReloadTime_Base = 327,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaAmmoReloadTime_Final", Value = 328)]
        PropertiesId_PlasmaAmmoReloadTime_Final = 328,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaCD4NextGroup_Base", Value = 329)]
        PropertiesId_PlasmaCD4NextGroup_Base = 329,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaCD4NextWave_Base", Value = 330)]
        PropertiesId_PlasmaCD4NextWave_Base = 330,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaCD4NextWave_Final", Value = 331)]
        PropertiesId_PlasmaCD4NextWave_Final = 331,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaCPUCost_Base", Value = 332)]
        PropertiesId_PlasmaCPUCost_Base = 332,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaCPUCost_Final", Value = 333)]
        PropertiesId_PlasmaCPUCost_Final = 333,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaCritical_Base", Value = 334)]
        PropertiesId_PlasmaCritical_Base = 334,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaCritical_Final", Value = 335)]
        PropertiesId_PlasmaCritical_Final = 335,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaCriticalDamageRatio_Base", Value = 336)]
        PropertiesId_PlasmaCriticalDamageRatio_Base = 336,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaCriticalDamageRatio_Final", Value = 337)]
        PropertiesId_PlasmaCriticalDamageRatio_Final = 337,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaDamage_Final", Value = 338)]
        PropertiesId_PlasmaDamage_Final = 338,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaDamage_FinalFrameCache", Value = 339)]
        PropertiesId_PlasmaDamage_FinalFrameCache = 339,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaDamage_FinalNoCache", Value = 340)]
        PropertiesId_PlasmaDamage_FinalNoCache = 340,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaFireCtrlAccuracy_Base", Value = 341)]
        PropertiesId_PlasmaFireCtrlAccuracy_Base = 341,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaFireCtrlAccuracy_Final", Value = 342)]
        PropertiesId_PlasmaFireCtrlAccuracy_Final = 342,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaHit_Base", Value = 343)]
        PropertiesId_PlasmaHit_Base = 343,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaHit_Final", Value = 344)]
        PropertiesId_PlasmaHit_Final = 344,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaLaunchCostEnergy_Base", Value = 345)]
        PropertiesId_PlasmaLaunchCostEnergy_Base = 345,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaLaunchCostEnergy_Final", Value = 346)]
        PropertiesId_PlasmaLaunchCostEnergy_Final = 346,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaLCD4NextGroup_Final", Value = 347)]
        PropertiesId_PlasmaLCD4NextGroup_Final = 347,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaMaxFireRange_Base", Value = 348)]
        PropertiesId_PlasmaMaxFireRange_Base = 348,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaMaxFireRange_Final", Value = 349)]
        PropertiesId_PlasmaMaxFireRange_Final = 349,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaMCD4NextGroup_Final", Value = 350)]
        PropertiesId_PlasmaMCD4NextGroup_Final = 350,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaPowerCost_Base", Value = 351)]
        PropertiesId_PlasmaPowerCost_Base = 351,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaPowerCost_Final", Value = 352)]
        PropertiesId_PlasmaPowerCost_Final = 352,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaSCD4NextGroup_Final", Value = 353)]
        PropertiesId_PlasmaSCD4NextGroup_Final = 353,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaTransverseVelocity_Base", Value = 354)]
        PropertiesId_PlasmaTransverseVelocity_Base = 354,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaTransverseVelocity_Final", Value = 355)]
        PropertiesId_PlasmaTransverseVelocity_Final = 355,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_PlasmaWeaponDamage_Base", Value = 356)]
        PropertiesId_PlasmaWeaponDamage_Base = 356,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionAmmoItemMulti_NS", Value = 357)]
        PropertiesId_ProductionAmmoItemMulti_NS = 357,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionAmmoMoneyMulti_NS", Value = 358)]
        PropertiesId_ProductionAmmoMoneyMulti_NS = 358,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionAmmoTimeMulti_NS", Value = 359)]
        PropertiesId_ProductionAmmoTimeMulti_NS = 359,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionEquipItemMulti_NS", Value = 360)]
        PropertiesId_ProductionEquipItemMulti_NS = 360,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionEquipMoneyMulti_NS", Value = 361)]
        PropertiesId_ProductionEquipMoneyMulti_NS = 361,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionEquipTimeMulti_NS", Value = 362)]
        PropertiesId_ProductionEquipTimeMulti_NS = 362,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionShipItemMulti_NS", Value = 363)]
        PropertiesId_ProductionShipItemMulti_NS = 363,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionShipMoneyMulti_NS", Value = 364)]
        PropertiesId_ProductionShipMoneyMulti_NS = 364,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionShipTimeMulti_NS", Value = 365)]
        PropertiesId_ProductionShipTimeMulti_NS = 365,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionWeaponItemMulti_NS", Value = 366)]
        PropertiesId_ProductionWeaponItemMulti_NS = 366,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionWeaponMoneyMulti_NS", Value = 367)]
        PropertiesId_ProductionWeaponMoneyMulti_NS = 367,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ProductionWeaponTimeMulti_NS", Value = 368)]
        PropertiesId_ProductionWeaponTimeMulti_NS = 368,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunAmmoDamageModify_Base", Value = 369)]
        PropertiesId_RailgunAmmoDamageModify_Base = 369,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunAmmoElectricDamageOccupancy_Base", Value = 370)]
        PropertiesId_RailgunAmmoElectricDamageOccupancy_Base = 370,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunAmmoHeatDamageOccupancy_Base", Value = 371)]
        PropertiesId_RailgunAmmoHeatDamageOccupancy_Base = 371,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunAmmoKineticDamageOccupancy_Base", Value = 372)]
        PropertiesId_RailgunAmmoKineticDamageOccupancy_Base = 372,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunAmmoMaxFireRangeModify_Base", Value = 373)]
        PropertiesId_RailgunAmmoMaxFireRangeModify_Base = 373,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunAmmoReloadTime_Base", Value = 374)]
        PropertiesId_RailgunAmmoReloadTime_Base = 374,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunAmmoReloadTime_Final", Value = 375)]
        PropertiesId_RailgunAmmoReloadTime_Final = 375,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunCD4NextGroup_Base", Value = 376)]
        PropertiesId_RailgunCD4NextGroup_Base = 376,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunCD4NextWave_Base", Value = 377)]
        PropertiesId_RailgunCD4NextWave_Base = 377,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunCD4NextWave_Final", Value = 378)]
        PropertiesId_RailgunCD4NextWave_Final = 378,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunCPUCost_Base", Value = 379)]
        PropertiesId_RailgunCPUCost_Base = 379,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunCPUCost_Final", Value = 380)]
        PropertiesId_RailgunCPUCost_Final = 380,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunCritical_Base", Value = 381)]
        PropertiesId_RailgunCritical_Base = 381,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunCritical_Final", Value = 382)]
        PropertiesId_RailgunCritical_Final = 382,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunCriticalDamageRatio_Base", Value = 383)]
        PropertiesId_RailgunCriticalDamageRatio_Base = 383,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunCriticalDamageRatio_Final", Value = 384)]
        PropertiesId_RailgunCriticalDamageRatio_Final = 384,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunDamage_Final", Value = 385)]
        PropertiesId_RailgunDamage_Final = 385,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunDamage_FinalFrameCache", Value = 386)]
        PropertiesId_RailgunDamage_FinalFrameCache = 386,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunDamage_FinalNoCache", Value = 387)]
        PropertiesId_RailgunDamage_FinalNoCache = 387,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunFireCtrlAccuracy_Base", Value = 388)]
        PropertiesId_RailgunFireCtrlAccuracy_Base = 388,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunFireCtrlAccuracy_Final", Value = 389)]
        PropertiesId_RailgunFireCtrlAccuracy_Final = 389,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunHit_Base", Value = 390)]
        PropertiesId_RailgunHit_Base = 390,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunHit_Final", Value = 391)]
        PropertiesId_RailgunHit_Final = 391,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunLaunchCostEnergy_Base", Value = 392)]
        PropertiesId_RailgunLaunchCostEnergy_Base = 392,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunLaunchCostEnergy_Final", Value = 393)]
        PropertiesId_RailgunLaunchCostEnergy_Final = 393,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunLCD4NextGroup_Final", Value = 394)]
        PropertiesId_RailgunLCD4NextGroup_Final = 394,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunMaxFireRange_Base", Value = 395)]
        PropertiesId_RailgunMaxFireRange_Base = 395,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunMaxFireRange_Final", Value = 396)]
        PropertiesId_RailgunMaxFireRange_Final = 396,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunMCD4NextGroup_Final", Value = 397)]
        PropertiesId_RailgunMCD4NextGroup_Final = 397,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunPowerCost_Base", Value = 398)]
        PropertiesId_RailgunPowerCost_Base = 398,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunPowerCost_Final", Value = 399)]
        PropertiesId_RailgunPowerCost_Final = 399,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunSCD4NextGroup_Final", Value = 400)]
        PropertiesId_RailgunSCD4NextGroup_Final = 400,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunTransverseVelocity_Base", Value = 401)]
        PropertiesId_RailgunTransverseVelocity_Base = 401,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunTransverseVelocity_Final", Value = 402)]
        PropertiesId_RailgunTransverseVelocity_Final = 402,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RailgunWeaponDamage_Base", Value = 403)]
        PropertiesId_RailgunWeaponDamage_Base = 403,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberCostCPU_Base", Value = 404)]
        PropertiesId_RangeDisturberCostCPU_Base = 404,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberCostCPU_Final", Value = 405)]
        PropertiesId_RangeDisturberCostCPU_Final = 405,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberCostEnergy_Base", Value = 406)]
        PropertiesId_RangeDisturberCostEnergy_Base = 406,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberCostEnergy_Final", Value = 407)]
        PropertiesId_RangeDisturberCostEnergy_Final = 407,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberCostPower_Base", Value = 408)]
        PropertiesId_RangeDisturberCostPower_Base = 408,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberCostPower_Final", Value = 409)]
        PropertiesId_RangeDisturberCostPower_Final = 409,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberFireRange_Base", Value = 410)]
        PropertiesId_RangeDisturberFireRange_Base = 410,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberFireRange_Final", Value = 411)]
        PropertiesId_RangeDisturberFireRange_Final = 411,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberPercentageCostEnergy_Base", Value = 412)]
        PropertiesId_RangeDisturberPercentageCostEnergy_Base = 412,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberPercentageCostEnergy_Final", Value = 413)]
        PropertiesId_RangeDisturberPercentageCostEnergy_Final = 413,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberRoundCD_Base", Value = 414)]
        PropertiesId_RangeDisturberRoundCD_Base = 414,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RangeDisturberRoundCD_Final", Value = 415)]
        PropertiesId_RangeDisturberRoundCD_Final = 415,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RBBSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 416)]
        PropertiesId_RBBSuperWeaponEnergyRecoveryModifyMulti_ES = 416,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 417)]
        PropertiesId_RBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 417,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 418)]
        PropertiesId_RBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 418,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RBCSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 419)]
        PropertiesId_RBCSuperWeaponEnergyRecoveryModifyMulti_ES = 419,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 420)]
        PropertiesId_RBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 420,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 421)]
        PropertiesId_RBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 421,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RCASuperWeaponEnergyRecoveryModifyMulti_ES", Value = 422)]
        PropertiesId_RCASuperWeaponEnergyRecoveryModifyMulti_ES = 422,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 423)]
        PropertiesId_RCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 423,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 424)]
        PropertiesId_RCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 424,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RDDSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 425)]
        PropertiesId_RDDSuperWeaponEnergyRecoveryModifyMulti_ES = 425,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 426)]
        PropertiesId_RDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 426,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 427)]
        PropertiesId_RDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 427,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RealDamageReduce_Final", Value = 428)]
        PropertiesId_RealDamageReduce_Final = 428,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberCostCPU_Base", Value = 429)]
        PropertiesId_RemoteAccuracyDisturberCostCPU_Base = 429,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberCostCPU_Final", Value = 430)]
        PropertiesId_RemoteAccuracyDisturberCostCPU_Final = 430,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberCostPower_Base", Value = 431)]
        PropertiesId_RemoteAccuracyDisturberCostPower_Base = 431,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberCostPower_Final", Value = 432)]
        PropertiesId_RemoteAccuracyDisturberCostPower_Final = 432,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberFireRange_Base", Value = 433)]
        PropertiesId_RemoteAccuracyDisturberFireRange_Base = 433,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberFireRange_Final", Value = 434)]
        PropertiesId_RemoteAccuracyDisturberFireRange_Final = 434,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberPercentageCostEnergy_Base", Value = 435)]
        PropertiesId_RemoteAccuracyDisturberPercentageCostEnergy_Base = 435,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberPercentageCostEnergy_Final", Value = 436)]
        PropertiesId_RemoteAccuracyDisturberPercentageCostEnergy_Final = 436,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberRoundCD_Base", Value = 437)]
        PropertiesId_RemoteAccuracyDisturberRoundCD_Base = 437,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAccuracyDisturberRoundCD_Final", Value = 438)]
        PropertiesId_RemoteAccuracyDisturberRoundCD_Final = 438,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberCostCPU_Base", Value = 439)]
        PropertiesId_RemoteAtkDisturberCostCPU_Base = 439,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberCostCPU_Final", Value = 440)]
        PropertiesId_RemoteAtkDisturberCostCPU_Final = 440,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberCostPower_Base", Value = 441)]
        PropertiesId_RemoteAtkDisturberCostPower_Base = 441,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberCostPower_Final", Value = 442)]
        PropertiesId_RemoteAtkDisturberCostPower_Final = 442,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberFireRange_Base", Value = 443)]
        PropertiesId_RemoteAtkDisturberFireRange_Base = 443,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberFireRange_Final", Value = 444)]
        PropertiesId_RemoteAtkDisturberFireRange_Final = 444,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberPercentageCostEnergy_Base", Value = 445)]
        PropertiesId_RemoteAtkDisturberPercentageCostEnergy_Base = 445,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberPercentageCostEnergy_Final", Value = 446)]
        PropertiesId_RemoteAtkDisturberPercentageCostEnergy_Final = 446,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberRoundCD_Base", Value = 447)]
        PropertiesId_RemoteAtkDisturberRoundCD_Base = 447,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteAtkDisturberRoundCD_Final", Value = 448)]
        PropertiesId_RemoteAtkDisturberRoundCD_Final = 448,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstCostCPU_Base", Value = 449)]
        PropertiesId_RemoteDefAsstCostCPU_Base = 449,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstCostCPU_Final", Value = 450)]
        PropertiesId_RemoteDefAsstCostCPU_Final = 450,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstCostPower_Base", Value = 451)]
        PropertiesId_RemoteDefAsstCostPower_Base = 451,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstCostPower_Final", Value = 452)]
        PropertiesId_RemoteDefAsstCostPower_Final = 452,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstFireRange_Base", Value = 453)]
        PropertiesId_RemoteDefAsstFireRange_Base = 453,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstFireRange_Final", Value = 454)]
        PropertiesId_RemoteDefAsstFireRange_Final = 454,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstPercentageCostEnergy_Base", Value = 455)]
        PropertiesId_RemoteDefAsstPercentageCostEnergy_Base = 455,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstPercentageCostEnergy_Final", Value = 456)]
        PropertiesId_RemoteDefAsstPercentageCostEnergy_Final = 456,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstRoundCD_Base", Value = 457)]
        PropertiesId_RemoteDefAsstRoundCD_Base = 457,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefAsstRoundCD_Final", Value = 458)]
        PropertiesId_RemoteDefAsstRoundCD_Final = 458,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberCostCPU_Base", Value = 459)]
        PropertiesId_RemoteDefDisturberCostCPU_Base = 459,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberCostCPU_Final", Value = 460)]
        PropertiesId_RemoteDefDisturberCostCPU_Final = 460,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberCostPower_Base", Value = 461)]
        PropertiesId_RemoteDefDisturberCostPower_Base = 461,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberCostPower_Final", Value = 462)]
        PropertiesId_RemoteDefDisturberCostPower_Final = 462,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberFireRange_Base", Value = 463)]
        PropertiesId_RemoteDefDisturberFireRange_Base = 463,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberFireRange_Final", Value = 464)]
        PropertiesId_RemoteDefDisturberFireRange_Final = 464,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberPercentageCostEnergy_Base", Value = 465)]
        PropertiesId_RemoteDefDisturberPercentageCostEnergy_Base = 465,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberPercentageCostEnergy_Final", Value = 466)]
        PropertiesId_RemoteDefDisturberPercentageCostEnergy_Final = 466,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberRoundCD_Base", Value = 467)]
        PropertiesId_RemoteDefDisturberRoundCD_Base = 467,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteDefDisturberRoundCD_Final", Value = 468)]
        PropertiesId_RemoteDefDisturberRoundCD_Final = 468,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerCostCPU_Base", Value = 469)]
        PropertiesId_RemoteEnergyRepairerCostCPU_Base = 469,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerCostCPU_Final", Value = 470)]
        PropertiesId_RemoteEnergyRepairerCostCPU_Final = 470,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerCostEnergy_Base", Value = 471)]
        PropertiesId_RemoteEnergyRepairerCostEnergy_Base = 471,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerCostEnergy_Final", Value = 472)]
        PropertiesId_RemoteEnergyRepairerCostEnergy_Final = 472,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerCostPower_Base", Value = 473)]
        PropertiesId_RemoteEnergyRepairerCostPower_Base = 473,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerCostPower_Final", Value = 474)]
        PropertiesId_RemoteEnergyRepairerCostPower_Final = 474,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerCostPower_NS", Value = 475)]
        PropertiesId_RemoteEnergyRepairerCostPower_NS = 475,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerFireRange_Base", Value = 476)]
        PropertiesId_RemoteEnergyRepairerFireRange_Base = 476,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerFireRange_Final", Value = 477)]
        PropertiesId_RemoteEnergyRepairerFireRange_Final = 477,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerOnceRepairAmount_Base", Value = 478)]
        PropertiesId_RemoteEnergyRepairerOnceRepairAmount_Base = 478,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerOnceRepairAmount_Final", Value = 479)]
        PropertiesId_RemoteEnergyRepairerOnceRepairAmount_Final = 479,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerOnceRepairExtraAmount_Base", Value = 480)]
        PropertiesId_RemoteEnergyRepairerOnceRepairExtraAmount_Base = 480,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerRoundCD_Base", Value = 481)]
        PropertiesId_RemoteEnergyRepairerRoundCD_Base = 481,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteEnergyRepairerRoundCD_Final", Value = 482)]
        PropertiesId_RemoteEnergyRepairerRoundCD_Final = 482,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstCostCPU_Base", Value = 483)]
        PropertiesId_RemoteMovAsstCostCPU_Base = 483,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstCostCPU_Final", Value = 484)]
        PropertiesId_RemoteMovAsstCostCPU_Final = 484,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstCostPower_Base", Value = 485)]
        PropertiesId_RemoteMovAsstCostPower_Base = 485,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstCostPower_Final", Value = 486)]
        PropertiesId_RemoteMovAsstCostPower_Final = 486,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstFireRange_Base", Value = 487)]
        PropertiesId_RemoteMovAsstFireRange_Base = 487,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstFireRange_Final", Value = 488)]
        PropertiesId_RemoteMovAsstFireRange_Final = 488,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstPercentageCostEnergy_Base", Value = 489)]
        PropertiesId_RemoteMovAsstPercentageCostEnergy_Base = 489,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstPercentageCostEnergy_Final", Value = 490)]
        PropertiesId_RemoteMovAsstPercentageCostEnergy_Final = 490,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstRoundCD_Base", Value = 491)]
        PropertiesId_RemoteMovAsstRoundCD_Base = 491,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovAsstRoundCD_Final", Value = 492)]
        PropertiesId_RemoteMovAsstRoundCD_Final = 492,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberCostCPU_Base", Value = 493)]
        PropertiesId_RemoteMovDisturberCostCPU_Base = 493,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberCostCPU_Final", Value = 494)]
        PropertiesId_RemoteMovDisturberCostCPU_Final = 494,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberCostPower_Base", Value = 495)]
        PropertiesId_RemoteMovDisturberCostPower_Base = 495,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberCostPower_Final", Value = 496)]
        PropertiesId_RemoteMovDisturberCostPower_Final = 496,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberFireRange_Base", Value = 497)]
        PropertiesId_RemoteMovDisturberFireRange_Base = 497,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberFireRange_Final", Value = 498)]
        PropertiesId_RemoteMovDisturberFireRange_Final = 498,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberPercentageCostEnergy_Base", Value = 499)]
        PropertiesId_RemoteMovDisturberPercentageCostEnergy_Base = 499,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberPercentageCostEnergy_Final", Value = 500)]
        PropertiesId_RemoteMovDisturberPercentageCostEnergy_Final = 500,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberRoundCD_Base", Value = 501)]
        PropertiesId_RemoteMovDisturberRoundCD_Base = 501,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteMovDisturberRoundCD_Final", Value = 502)]
        PropertiesId_RemoteMovDisturberRoundCD_Final = 502,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerCostCPU_Base", Value = 503)]
        PropertiesId_RemoteShieldRepairerCostCPU_Base = 503,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerCostCPU_Final", Value = 504)]
        PropertiesId_RemoteShieldRepairerCostCPU_Final = 504,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerCostEnergy_Base", Value = 505)]
        PropertiesId_RemoteShieldRepairerCostEnergy_Base = 505,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerCostEnergy_Final", Value = 506)]
        PropertiesId_RemoteShieldRepairerCostEnergy_Final = 506,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerCostPower_Base", Value = 507)]
        PropertiesId_RemoteShieldRepairerCostPower_Base = 507,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerCostPower_Final", Value = 508)]
        PropertiesId_RemoteShieldRepairerCostPower_Final = 508,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerCostPower_NS", Value = 509)]
        PropertiesId_RemoteShieldRepairerCostPower_NS = 509,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerFireRange_Base", Value = 510)]
        PropertiesId_RemoteShieldRepairerFireRange_Base = 510,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerFireRange_Final", Value = 511)]
        PropertiesId_RemoteShieldRepairerFireRange_Final = 511,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerOnceRepairAmount_Base", Value = 512)]
        PropertiesId_RemoteShieldRepairerOnceRepairAmount_Base = 512,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerOnceRepairAmount_Final", Value = 513)]
        PropertiesId_RemoteShieldRepairerOnceRepairAmount_Final = 513,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerOnceRepairExtraAmount_Base", Value = 514)]
        PropertiesId_RemoteShieldRepairerOnceRepairExtraAmount_Base = 514,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerOnceRepairExtraAmount_FlagShip", Value = 515)]
        PropertiesId_RemoteShieldRepairerOnceRepairExtraAmount_FlagShip = 515,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerOnceRepairExtraAmount_Gulid", Value = 516)]
        PropertiesId_RemoteShieldRepairerOnceRepairExtraAmount_Gulid = 516,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerRoundCD_Base", Value = 517)]
        PropertiesId_RemoteShieldRepairerRoundCD_Base = 517,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteShieldRepairerRoundCD_Final", Value = 518)]
        PropertiesId_RemoteShieldRepairerRoundCD_Final = 518,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberCostCPU_Base", Value = 519)]
        PropertiesId_RemoteSignalDisturberCostCPU_Base = 519,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberCostCPU_Final", Value = 520)]
        PropertiesId_RemoteSignalDisturberCostCPU_Final = 520,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberCostPower_Base", Value = 521)]
        PropertiesId_RemoteSignalDisturberCostPower_Base = 521,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberCostPower_Final", Value = 522)]
        PropertiesId_RemoteSignalDisturberCostPower_Final = 522,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberFireRange_Base", Value = 523)]
        PropertiesId_RemoteSignalDisturberFireRange_Base = 523,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberFireRange_Final", Value = 524)]
        PropertiesId_RemoteSignalDisturberFireRange_Final = 524,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberPercentageCostEnergy_Base", Value = 525)]
        PropertiesId_RemoteSignalDisturberPercentageCostEnergy_Base = 525,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberPercentageCostEnergy_Final", Value = 526)]
        PropertiesId_RemoteSignalDisturberPercentageCostEnergy_Final = 526,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberRoundCD_Base", Value = 527)]
        PropertiesId_RemoteSignalDisturberRoundCD_Base = 527,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RemoteSignalDisturberRoundCD_Final", Value = 528)]
        PropertiesId_RemoteSignalDisturberRoundCD_Final = 528,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RFFSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 529)]
        PropertiesId_RFFSuperWeaponEnergyRecoveryModifyMulti_ES = 529,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 530)]
        PropertiesId_RFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 530,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 531)]
        PropertiesId_RFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 531,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_RFGSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 532)]
        PropertiesId_RFGSuperWeaponEnergyRecoveryModifyMulti_ES = 532,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAccuracyAsstCostCPU_Base", Value = 533)]
        PropertiesId_SelfAccuracyAsstCostCPU_Base = 533,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAccuracyAsstCostCPU_Final", Value = 534)]
        PropertiesId_SelfAccuracyAsstCostCPU_Final = 534,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAccuracyAsstCostPower_Base", Value = 535)]
        PropertiesId_SelfAccuracyAsstCostPower_Base = 535,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAccuracyAsstCostPower_Final", Value = 536)]
        PropertiesId_SelfAccuracyAsstCostPower_Final = 536,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAccuracyAsstPercentageCostEnergy_Base", Value = 537)]
        PropertiesId_SelfAccuracyAsstPercentageCostEnergy_Base = 537,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAccuracyAsstPercentageCostEnergy_Final", Value = 538)]
        PropertiesId_SelfAccuracyAsstPercentageCostEnergy_Final = 538,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAccuracyAsstRoundCD_Base", Value = 539)]
        PropertiesId_SelfAccuracyAsstRoundCD_Base = 539,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAccuracyAsstRoundCD_Final", Value = 540)]
        PropertiesId_SelfAccuracyAsstRoundCD_Final = 540,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAtkAsstCostCPU_Base", Value = 541)]
        PropertiesId_SelfAtkAsstCostCPU_Base = 541,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAtkAsstCostCPU_Final", Value = 542)]
        PropertiesId_SelfAtkAsstCostCPU_Final = 542,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAtkAsstCostPower_Base", Value = 543)]
        PropertiesId_SelfAtkAsstCostPower_Base = 543,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAtkAsstCostPower_Final", Value = 544)]
        PropertiesId_SelfAtkAsstCostPower_Final = 544,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAtkAsstPercentageCostEnergy_Base", Value = 545)]
        PropertiesId_SelfAtkAsstPercentageCostEnergy_Base = 545,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAtkAsstPercentageCostEnergy_Final", Value = 546)]
        PropertiesId_SelfAtkAsstPercentageCostEnergy_Final = 546,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAtkAsstRoundCD_Base", Value = 547)]
        PropertiesId_SelfAtkAsstRoundCD_Base = 547,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfAtkAsstRoundCD_Final", Value = 548)]
        PropertiesId_SelfAtkAsstRoundCD_Final = 548,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfCritAsstCostCPU_Base", Value = 549)]
        PropertiesId_SelfCritAsstCostCPU_Base = 549,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfCritAsstCostCPU_Final", Value = 550)]
        PropertiesId_SelfCritAsstCostCPU_Final = 550,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfCritAsstCostPower_Base", Value = 551)]
        PropertiesId_SelfCritAsstCostPower_Base = 551,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfCritAsstCostPower_Final", Value = 552)]
        PropertiesId_SelfCritAsstCostPower_Final = 552,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfCritAsstPercentageCostEnergy_Base", Value = 553)]
        PropertiesId_SelfCritAsstPercentageCostEnergy_Base = 553,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfCritAsstPercentageCostEnergy_Final", Value = 554)]
        PropertiesId_SelfCritAsstPercentageCostEnergy_Final = 554,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfCritAsstRoundCD_Base", Value = 555)]
        PropertiesId_SelfCritAsstRoundCD_Base = 555,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfCritAsstRoundCD_Final", Value = 556)]
        PropertiesId_SelfCritAsstRoundCD_Final = 556,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefAsstCostCPU_Base", Value = 557)]
        PropertiesId_SelfDefAsstCostCPU_Base = 557,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefAsstCostCPU_Final", Value = 558)]
        PropertiesId_SelfDefAsstCostCPU_Final = 558,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefAsstCostPower_Base", Value = 559)]
        PropertiesId_SelfDefAsstCostPower_Base = 559,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefAsstCostPower_Final", Value = 560)]
        PropertiesId_SelfDefAsstCostPower_Final = 560,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefAsstPercentageCostEnergy_Base", Value = 561)]
        PropertiesId_SelfDefAsstPercentageCostEnergy_Base = 561,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefAsstPercentageCostEnergy_Final", Value = 562)]
        PropertiesId_SelfDefAsstPercentageCostEnergy_Final = 562,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefAsstRoundCD_Base", Value = 563)]
        PropertiesId_SelfDefAsstRoundCD_Base = 563,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefAsstRoundCD_Final", Value = 564)]
        PropertiesId_SelfDefAsstRoundCD_Final = 564,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModuleCostCPU_Base", Value = 565)]
        PropertiesId_SelfDefModuleCostCPU_Base = 565,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModuleCostCPU_Final", Value = 566)]
        PropertiesId_SelfDefModuleCostCPU_Final = 566,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModuleCostEnergy_Base", Value = 567)]
        PropertiesId_SelfDefModuleCostEnergy_Base = 567,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModuleCostEnergy_Final", Value = 568)]
        PropertiesId_SelfDefModuleCostEnergy_Final = 568,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModuleCostPower_Base", Value = 569)]
        PropertiesId_SelfDefModuleCostPower_Base = 569,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModuleCostPower_Final", Value = 570)]
        PropertiesId_SelfDefModuleCostPower_Final = 570,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModulePercentageCostEnergy_Base", Value = 571)]
        PropertiesId_SelfDefModulePercentageCostEnergy_Base = 571,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModulePercentageCostEnergy_Final", Value = 572)]
        PropertiesId_SelfDefModulePercentageCostEnergy_Final = 572,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModuleRoundCD_Base", Value = 573)]
        PropertiesId_SelfDefModuleRoundCD_Base = 573,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfDefModuleRoundCD_Final", Value = 574)]
        PropertiesId_SelfDefModuleRoundCD_Final = 574,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeAsstCostCPU_Base", Value = 575)]
        PropertiesId_SelfRangeAsstCostCPU_Base = 575,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeAsstCostCPU_Final", Value = 576)]
        PropertiesId_SelfRangeAsstCostCPU_Final = 576,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeAsstCostPower_Base", Value = 577)]
        PropertiesId_SelfRangeAsstCostPower_Base = 577,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeAsstCostPower_Final", Value = 578)]
        PropertiesId_SelfRangeAsstCostPower_Final = 578,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeAsstPercentageCostEnergy_Base", Value = 579)]
        PropertiesId_SelfRangeAsstPercentageCostEnergy_Base = 579,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeAsstPercentageCostEnergy_Final", Value = 580)]
        PropertiesId_SelfRangeAsstPercentageCostEnergy_Final = 580,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeAsstRoundCD_Base", Value = 581)]
        PropertiesId_SelfRangeAsstRoundCD_Base = 581,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeAsstRoundCD_Final", Value = 582)]
        PropertiesId_SelfRangeAsstRoundCD_Final = 582,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModuleCostCPU_Base", Value = 583)]
        PropertiesId_SelfRangeModuleCostCPU_Base = 583,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModuleCostCPU_Final", Value = 584)]
        PropertiesId_SelfRangeModuleCostCPU_Final = 584,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModuleCostEnergy_Base", Value = 585)]
        PropertiesId_SelfRangeModuleCostEnergy_Base = 585,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModuleCostEnergy_Final", Value = 586)]
        PropertiesId_SelfRangeModuleCostEnergy_Final = 586,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModuleCostPower_Base", Value = 587)]
        PropertiesId_SelfRangeModuleCostPower_Base = 587,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModuleCostPower_Final", Value = 588)]
        PropertiesId_SelfRangeModuleCostPower_Final = 588,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModulePercentageCostEnergy_Base", Value = 589)]
        PropertiesId_SelfRangeModulePercentageCostEnergy_Base = 589,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModulePercentageCostEnergy_Final", Value = 590)]
        PropertiesId_SelfRangeModulePercentageCostEnergy_Final = 590,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModuleRoundCD_Base", Value = 591)]
        PropertiesId_SelfRangeModuleRoundCD_Base = 591,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfRangeModuleRoundCD_Final", Value = 592)]
        PropertiesId_SelfRangeModuleRoundCD_Final = 592,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModuleCostCPU_Base", Value = 593)]
        PropertiesId_SelfWeaponModuleCostCPU_Base = 593,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModuleCostCPU_Final", Value = 594)]
        PropertiesId_SelfWeaponModuleCostCPU_Final = 594,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModuleCostEnergy_Base", Value = 595)]
        PropertiesId_SelfWeaponModuleCostEnergy_Base = 595,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModuleCostEnergy_Final", Value = 596)]
        PropertiesId_SelfWeaponModuleCostEnergy_Final = 596,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModuleCostPower_Base", Value = 597)]
        PropertiesId_SelfWeaponModuleCostPower_Base = 597,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModuleCostPower_Final", Value = 598)]
        PropertiesId_SelfWeaponModuleCostPower_Final = 598,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModulePercentageCostEnergy_Base", Value = 599)]
        PropertiesId_SelfWeaponModulePercentageCostEnergy_Base = 599,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModulePercentageCostEnergy_Final", Value = 600)]
        PropertiesId_SelfWeaponModulePercentageCostEnergy_Final = 600,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModuleRoundCD_Base", Value = 601)]
        PropertiesId_SelfWeaponModuleRoundCD_Base = 601,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SelfWeaponModuleRoundCD_Final", Value = 602)]
        PropertiesId_SelfWeaponModuleRoundCD_Final = 602,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_Shield_Base", Value = 603)]
        PropertiesId_Shield_Base = 603,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_Shield_BonusCoefficient", Value = 604)]
        PropertiesId_Shield_BonusCoefficient = 604,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldCreatorCostCPU_Base", Value = 605)]
        PropertiesId_ShieldCreatorCostCPU_Base = 605,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldCreatorCostCPU_Final", Value = 606)]
        PropertiesId_ShieldCreatorCostCPU_Final = 606,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldCreatorCostEnergy_Base", Value = 607)]
        PropertiesId_ShieldCreatorCostEnergy_Base = 607,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldCreatorCostEnergy_Final", Value = 608)]
        PropertiesId_ShieldCreatorCostEnergy_Final = 608,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldCreatorCostPower_Base", Value = 609)]
        PropertiesId_ShieldCreatorCostPower_Base = 609,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldCreatorCostPower_Final", Value = 610)]
        PropertiesId_ShieldCreatorCostPower_Final = 610,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldCreatorRoundCD_Base", Value = 611)]
        PropertiesId_ShieldCreatorRoundCD_Base = 611,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldCreatorRoundCD_Final", Value = 612)]
        PropertiesId_ShieldCreatorRoundCD_Final = 612,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberCostCPU_Base", Value = 613)]
        PropertiesId_ShieldDisturberCostCPU_Base = 613,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberCostCPU_Final", Value = 614)]
        PropertiesId_ShieldDisturberCostCPU_Final = 614,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberCostEnergy_Base", Value = 615)]
        PropertiesId_ShieldDisturberCostEnergy_Base = 615,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberCostEnergy_Final", Value = 616)]
        PropertiesId_ShieldDisturberCostEnergy_Final = 616,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberCostPower_Base", Value = 617)]
        PropertiesId_ShieldDisturberCostPower_Base = 617,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberCostPower_Final", Value = 618)]
        PropertiesId_ShieldDisturberCostPower_Final = 618,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberFireRange_Base", Value = 619)]
        PropertiesId_ShieldDisturberFireRange_Base = 619,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberFireRange_Final", Value = 620)]
        PropertiesId_ShieldDisturberFireRange_Final = 620,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberPercentageCostEnergy_Base", Value = 621)]
        PropertiesId_ShieldDisturberPercentageCostEnergy_Base = 621,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberPercentageCostEnergy_Final", Value = 622)]
        PropertiesId_ShieldDisturberPercentageCostEnergy_Final = 622,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberRoundCD_Base", Value = 623)]
        PropertiesId_ShieldDisturberRoundCD_Base = 623,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldDisturberRoundCD_Final", Value = 624)]
        PropertiesId_ShieldDisturberRoundCD_Final = 624,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldExAmount", Value = 625)]
        PropertiesId_ShieldExAmount = 625,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerCostCPU_Base", Value = 626)]
        PropertiesId_ShieldRepairerCostCPU_Base = 626,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerCostCPU_Final", Value = 627)]
        PropertiesId_ShieldRepairerCostCPU_Final = 627,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerCostEnergy_Base", Value = 628)]
        PropertiesId_ShieldRepairerCostEnergy_Base = 628,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerCostEnergy_Final", Value = 629)]
        PropertiesId_ShieldRepairerCostEnergy_Final = 629,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerCostPower_Base", Value = 630)]
        PropertiesId_ShieldRepairerCostPower_Base = 630,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerCostPower_Final", Value = 631)]
        PropertiesId_ShieldRepairerCostPower_Final = 631,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerOnceRepairAmount_Base", Value = 632)]
        PropertiesId_ShieldRepairerOnceRepairAmount_Base = 632,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerOnceRepairAmount_Final", Value = 633)]
        PropertiesId_ShieldRepairerOnceRepairAmount_Final = 633,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerRoundCD_Base", Value = 634)]
        PropertiesId_ShieldRepairerRoundCD_Base = 634,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShieldRepairerRoundCD_Final", Value = 635)]
        PropertiesId_ShieldRepairerRoundCD_Final = 635,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipArmor_Final", Value = 636)]
        PropertiesId_ShipArmor_Final = 636,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipArmorElectricDamageResist_Final", Value = 637)]
        PropertiesId_ShipArmorElectricDamageResist_Final = 637,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipArmorHeatDamageResist_Final", Value = 638)]
        PropertiesId_ShipArmorHeatDamageResist_Final = 638,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipArmorKineticDamageResist_Final", Value = 639)]
        PropertiesId_ShipArmorKineticDamageResist_Final = 639,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipArmorPassiveRecovery_Final", Value = 640)]
        PropertiesId_ShipArmorPassiveRecovery_Final = 640,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipCPU_Final", Value = 641)]
        PropertiesId_ShipCPU_Final = 641,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipEnergy_Final", Value = 642)]
        PropertiesId_ShipEnergy_Final = 642,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipEnergyPassiveRecovery_Base", Value = 643)]
        PropertiesId_ShipEnergyPassiveRecovery_Base = 643,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipEnergyPassiveRecovery_Final", Value = 644)]
        PropertiesId_ShipEnergyPassiveRecovery_Final = 644,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipInertiaParam_Final", Value = 645)]
        PropertiesId_ShipInertiaParam_Final = 645,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipItemStoreSize_Final", Value = 646)]
        PropertiesId_ShipItemStoreSize_Final = 646,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipJumpAccelerateParam_Base", Value = 647)]
        PropertiesId_ShipJumpAccelerateParam_Base = 647,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipJumpMaxSpeed_Final", Value = 648)]
        PropertiesId_ShipJumpMaxSpeed_Final = 648,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipJumpSteady_Final", Value = 649)]
        PropertiesId_ShipJumpSteady_Final = 649,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipMass_Final", Value = 650)]
        PropertiesId_ShipMass_Final = 650,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipMaxSpeed_Final", Value = 651)]
        PropertiesId_ShipMaxSpeed_Final = 651,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipMaxSpeedNoBooster_Final", Value = 652)]
        PropertiesId_ShipMaxSpeedNoBooster_Final = 652,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipPower_Final", Value = 653)]
        PropertiesId_ShipPower_Final = 653,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipShield_Final", Value = 654)]
        PropertiesId_ShipShield_Final = 654,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipShieldElectricDamageResist_Final", Value = 655)]
        PropertiesId_ShipShieldElectricDamageResist_Final = 655,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipShieldElectricDamageResist_FinalFrameCache", Value = 656)]
        PropertiesId_ShipShieldElectricDamageResist_FinalFrameCache = 656,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipShieldHeatDamageResist_Final", Value = 657)]
        PropertiesId_ShipShieldHeatDamageResist_Final = 657,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipShieldHeatDamageResist_FinalFrameCache", Value = 658)]
        PropertiesId_ShipShieldHeatDamageResist_FinalFrameCache = 658,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipShieldKineticDamageResist_Final", Value = 659)]
        PropertiesId_ShipShieldKineticDamageResist_Final = 659,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipShieldKineticDamageResist_FinalFrameCache", Value = 660)]
        PropertiesId_ShipShieldKineticDamageResist_FinalFrameCache = 660,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipShieldPassiveRecovery_Base", Value = 661)]
        PropertiesId_ShipShieldPassiveRecovery_Base = 661,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipShieldPassiveRecovery_Final", Value = 662)]
        PropertiesId_ShipShieldPassiveRecovery_Final = 662,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_ShipSpeed_Base", Value = 663)]
        PropertiesId_ShipSpeed_Base = 663,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalGravityScannerCostCPU_Base", Value = 664)]
        PropertiesId_SpaceSignalGravityScannerCostCPU_Base = 664,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalGravityScannerCostCPU_Final", Value = 665)]
        PropertiesId_SpaceSignalGravityScannerCostCPU_Final = 665,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalGravityScannerCostPower_Base", Value = 666)]
        PropertiesId_SpaceSignalGravityScannerCostPower_Base = 666,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalGravityScannerCostPower_Final", Value = 667)]
        PropertiesId_SpaceSignalGravityScannerCostPower_Final = 667,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalGravityScannerPercentageCostEnergy_Base", Value = 668)]
        PropertiesId_SpaceSignalGravityScannerPercentageCostEnergy_Base = 668,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalGravityScannerPercentageCostEnergy_Final", Value = 669)]
        PropertiesId_SpaceSignalGravityScannerPercentageCostEnergy_Final = 669,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalGravityScannerRoundCD_Base", Value = 670)]
        PropertiesId_SpaceSignalGravityScannerRoundCD_Base = 670,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalGravityScannerRoundCD_Final", Value = 671)]
        PropertiesId_SpaceSignalGravityScannerRoundCD_Final = 671,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalMicroWaveScannerCostCPU_Base", Value = 672)]
        PropertiesId_SpaceSignalMicroWaveScannerCostCPU_Base = 672,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalMicroWaveScannerCostCPU_Final", Value = 673)]
        PropertiesId_SpaceSignalMicroWaveScannerCostCPU_Final = 673,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalMicroWaveScannerCostPower_Base", Value = 674)]
        PropertiesId_SpaceSignalMicroWaveScannerCostPower_Base = 674,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalMicroWaveScannerCostPower_Final", Value = 675)]
        PropertiesId_SpaceSignalMicroWaveScannerCostPower_Final = 675,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalMicroWaveScannerPercentageCostEnergy_Base", Value = 676)]
        PropertiesId_SpaceSignalMicroWaveScannerPercentageCostEnergy_Base = 676,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalMicroWaveScannerPercentageCostEnergy_Final", Value = 677)]
        PropertiesId_SpaceSignalMicroWaveScannerPercentageCostEnergy_Final = 677,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalMicroWaveScannerRoundCD_Base", Value = 678)]
        PropertiesId_SpaceSignalMicroWaveScannerRoundCD_Base = 678,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalMicroWaveScannerRoundCD_Final", Value = 679)]
        PropertiesId_SpaceSignalMicroWaveScannerRoundCD_Final = 679,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalRadiationScannerCostCPU_Base", Value = 680)]
        PropertiesId_SpaceSignalRadiationScannerCostCPU_Base = 680,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalRadiationScannerCostCPU_Final", Value = 681)]
        PropertiesId_SpaceSignalRadiationScannerCostCPU_Final = 681,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalRadiationScannerCostPower_Base", Value = 682)]
        PropertiesId_SpaceSignalRadiationScannerCostPower_Base = 682,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalRadiationScannerCostPower_Final", Value = 683)]
        PropertiesId_SpaceSignalRadiationScannerCostPower_Final = 683,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalRadiationScannerPercentageCostEnergy_Base", Value = 684)]
        PropertiesId_SpaceSignalRadiationScannerPercentageCostEnergy_Base = 684,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalRadiationScannerPercentageCostEnergy_Final", Value = 685)]
        PropertiesId_SpaceSignalRadiationScannerPercentageCostEnergy_Final = 685,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalRadiationScannerRoundCD_Base", Value = 686)]
        PropertiesId_SpaceSignalRadiationScannerRoundCD_Base = 686,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpaceSignalRadiationScannerRoundCD_Final", Value = 687)]
        PropertiesId_SpaceSignalRadiationScannerRoundCD_Final = 687,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerCostCPU_Base", Value = 688)]
        PropertiesId_SpeedReducerCostCPU_Base = 688,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerCostCPU_Final", Value = 689)]
        PropertiesId_SpeedReducerCostCPU_Final = 689,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerCostEnergy_Base", Value = 690)]
        PropertiesId_SpeedReducerCostEnergy_Base = 690,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerCostEnergy_Final", Value = 691)]
        PropertiesId_SpeedReducerCostEnergy_Final = 691,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerCostPower_Base", Value = 692)]
        PropertiesId_SpeedReducerCostPower_Base = 692,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerCostPower_Final", Value = 693)]
        PropertiesId_SpeedReducerCostPower_Final = 693,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerFireRange_Base", Value = 694)]
        PropertiesId_SpeedReducerFireRange_Base = 694,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerFireRange_Final", Value = 695)]
        PropertiesId_SpeedReducerFireRange_Final = 695,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerPercentageCostEnergy_Base", Value = 696)]
        PropertiesId_SpeedReducerPercentageCostEnergy_Base = 696,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerPercentageCostEnergy_Final", Value = 697)]
        PropertiesId_SpeedReducerPercentageCostEnergy_Final = 697,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerRoundCD_Base", Value = 698)]
        PropertiesId_SpeedReducerRoundCD_Base = 698,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SpeedReducerRoundCD_Final", Value = 699)]
        PropertiesId_SpeedReducerRoundCD_Final = 699,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SuperWeaponEnergyRecoveryFinalModify_FrameCache", Value = 700)]
        PropertiesId_SuperWeaponEnergyRecoveryFinalModify_FrameCache = 700,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SuperWeaponEnergyRecoveryOnEnergyUseMulti_ED", Value = 701)]
        PropertiesId_SuperWeaponEnergyRecoveryOnEnergyUseMulti_ED = 701,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 702)]
        PropertiesId_SuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 702,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SuperWeaponEnergyRecoveryOnHitByEnemyMulti_ED", Value = 703)]
        PropertiesId_SuperWeaponEnergyRecoveryOnHitByEnemyMulti_ED = 703,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_SuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 704)]
        PropertiesId_SuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 704,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstCostCPU_Base", Value = 705)]
        PropertiesId_TeamAccuracyAsstCostCPU_Base = 705,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstCostCPU_Final", Value = 706)]
        PropertiesId_TeamAccuracyAsstCostCPU_Final = 706,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstCostPower_Base", Value = 707)]
        PropertiesId_TeamAccuracyAsstCostPower_Base = 707,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstCostPower_Final", Value = 708)]
        PropertiesId_TeamAccuracyAsstCostPower_Final = 708,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstFireRange_Base", Value = 709)]
        PropertiesId_TeamAccuracyAsstFireRange_Base = 709,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstFireRange_Final", Value = 710)]
        PropertiesId_TeamAccuracyAsstFireRange_Final = 710,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstPercentageCostEnergy_Base", Value = 711)]
        PropertiesId_TeamAccuracyAsstPercentageCostEnergy_Base = 711,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstPercentageCostEnergy_Final", Value = 712)]
        PropertiesId_TeamAccuracyAsstPercentageCostEnergy_Final = 712,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstRoundCD_Base", Value = 713)]
        PropertiesId_TeamAccuracyAsstRoundCD_Base = 713,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyAsstRoundCD_Final", Value = 714)]
        PropertiesId_TeamAccuracyAsstRoundCD_Final = 714,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberCostCPU_Base", Value = 715)]
        PropertiesId_TeamAccuracyDisturberCostCPU_Base = 715,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberCostCPU_Final", Value = 716)]
        PropertiesId_TeamAccuracyDisturberCostCPU_Final = 716,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberCostPower_Base", Value = 717)]
        PropertiesId_TeamAccuracyDisturberCostPower_Base = 717,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberCostPower_Final", Value = 718)]
        PropertiesId_TeamAccuracyDisturberCostPower_Final = 718,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberFireRange_Base", Value = 719)]
        PropertiesId_TeamAccuracyDisturberFireRange_Base = 719,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberFireRange_Final", Value = 720)]
        PropertiesId_TeamAccuracyDisturberFireRange_Final = 720,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberPercentageCostEnergy_Base", Value = 721)]
        PropertiesId_TeamAccuracyDisturberPercentageCostEnergy_Base = 721,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberPercentageCostEnergy_Final", Value = 722)]
        PropertiesId_TeamAccuracyDisturberPercentageCostEnergy_Final = 722,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberRoundCD_Base", Value = 723)]
        PropertiesId_TeamAccuracyDisturberRoundCD_Base = 723,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAccuracyDisturberRoundCD_Final", Value = 724)]
        PropertiesId_TeamAccuracyDisturberRoundCD_Final = 724,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstCostCPU_Base", Value = 725)]
        PropertiesId_TeamAtkAsstCostCPU_Base = 725,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstCostCPU_Final", Value = 726)]
        PropertiesId_TeamAtkAsstCostCPU_Final = 726,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstCostEnergy_Base", Value = 727)]
        PropertiesId_TeamAtkAsstCostEnergy_Base = 727,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstCostEnergy_Final", Value = 728)]
        PropertiesId_TeamAtkAsstCostEnergy_Final = 728,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstCostPower_Base", Value = 729)]
        PropertiesId_TeamAtkAsstCostPower_Base = 729,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstCostPower_Final", Value = 730)]
        PropertiesId_TeamAtkAsstCostPower_Final = 730,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstFireRange_Base", Value = 731)]
        PropertiesId_TeamAtkAsstFireRange_Base = 731,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstFireRange_Final", Value = 732)]
        PropertiesId_TeamAtkAsstFireRange_Final = 732,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstPercentageCostEnergy_Base", Value = 733)]
        PropertiesId_TeamAtkAsstPercentageCostEnergy_Base = 733,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstPercentageCostEnergy_Final", Value = 734)]
        PropertiesId_TeamAtkAsstPercentageCostEnergy_Final = 734,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstRoundCD_Base", Value = 735)]
        PropertiesId_TeamAtkAsstRoundCD_Base = 735,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkAsstRoundCD_Final", Value = 736)]
        PropertiesId_TeamAtkAsstRoundCD_Final = 736,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberCostCPU_Base", Value = 737)]
        PropertiesId_TeamAtkDisturberCostCPU_Base = 737,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberCostCPU_Final", Value = 738)]
        PropertiesId_TeamAtkDisturberCostCPU_Final = 738,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberCostPower_Base", Value = 739)]
        PropertiesId_TeamAtkDisturberCostPower_Base = 739,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberCostPower_Final", Value = 740)]
        PropertiesId_TeamAtkDisturberCostPower_Final = 740,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberFireRange_Base", Value = 741)]
        PropertiesId_TeamAtkDisturberFireRange_Base = 741,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberFireRange_Final", Value = 742)]
        PropertiesId_TeamAtkDisturberFireRange_Final = 742,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberPercentageCostEnergy_Base", Value = 743)]
        PropertiesId_TeamAtkDisturberPercentageCostEnergy_Base = 743,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberPercentageCostEnergy_Final", Value = 744)]
        PropertiesId_TeamAtkDisturberPercentageCostEnergy_Final = 744,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberRoundCD_Base", Value = 745)]
        PropertiesId_TeamAtkDisturberRoundCD_Base = 745,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamAtkDisturberRoundCD_Final", Value = 746)]
        PropertiesId_TeamAtkDisturberRoundCD_Final = 746,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerCostCPU_Base", Value = 747)]
        PropertiesId_TeamBlinkBlockerCostCPU_Base = 747,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerCostCPU_Final", Value = 748)]
        PropertiesId_TeamBlinkBlockerCostCPU_Final = 748,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerCostPower_Base", Value = 749)]
        PropertiesId_TeamBlinkBlockerCostPower_Base = 749,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerCostPower_Final", Value = 750)]
        PropertiesId_TeamBlinkBlockerCostPower_Final = 750,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerFireRange_Base", Value = 751)]
        PropertiesId_TeamBlinkBlockerFireRange_Base = 751,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerFireRange_Final", Value = 752)]
        PropertiesId_TeamBlinkBlockerFireRange_Final = 752,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerPercentageCostEnergy_Base", Value = 753)]
        PropertiesId_TeamBlinkBlockerPercentageCostEnergy_Base = 753,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerPercentageCostEnergy_Final", Value = 754)]
        PropertiesId_TeamBlinkBlockerPercentageCostEnergy_Final = 754,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerRoundCD_Base", Value = 755)]
        PropertiesId_TeamBlinkBlockerRoundCD_Base = 755,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamBlinkBlockerRoundCD_Final", Value = 756)]
        PropertiesId_TeamBlinkBlockerRoundCD_Final = 756,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstCostCPU_Base", Value = 757)]
        PropertiesId_TeamCritAsstCostCPU_Base = 757,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstCostCPU_Final", Value = 758)]
        PropertiesId_TeamCritAsstCostCPU_Final = 758,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstCostPower_Base", Value = 759)]
        PropertiesId_TeamCritAsstCostPower_Base = 759,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstCostPower_Final", Value = 760)]
        PropertiesId_TeamCritAsstCostPower_Final = 760,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstFireRange_Base", Value = 761)]
        PropertiesId_TeamCritAsstFireRange_Base = 761,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstFireRange_Final", Value = 762)]
        PropertiesId_TeamCritAsstFireRange_Final = 762,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstPercentageCostEnergy_Base", Value = 763)]
        PropertiesId_TeamCritAsstPercentageCostEnergy_Base = 763,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstPercentageCostEnergy_Final", Value = 764)]
        PropertiesId_TeamCritAsstPercentageCostEnergy_Final = 764,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstRoundCD_Base", Value = 765)]
        PropertiesId_TeamCritAsstRoundCD_Base = 765,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamCritAsstRoundCD_Final", Value = 766)]
        PropertiesId_TeamCritAsstRoundCD_Final = 766,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstCostCPU_Base", Value = 767)]
        PropertiesId_TeamDefAsstCostCPU_Base = 767,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstCostCPU_Final", Value = 768)]
        PropertiesId_TeamDefAsstCostCPU_Final = 768,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstCostEnergy_Base", Value = 769)]
        PropertiesId_TeamDefAsstCostEnergy_Base = 769,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstCostEnergy_Final", Value = 770)]
        PropertiesId_TeamDefAsstCostEnergy_Final = 770,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstCostPower_Base", Value = 771)]
        PropertiesId_TeamDefAsstCostPower_Base = 771,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstCostPower_Final", Value = 772)]
        PropertiesId_TeamDefAsstCostPower_Final = 772,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstFireRange_Base", Value = 773)]
        PropertiesId_TeamDefAsstFireRange_Base = 773,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstFireRange_Final", Value = 774)]
        PropertiesId_TeamDefAsstFireRange_Final = 774,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstPercentageCostEnergy_Base", Value = 775)]
        PropertiesId_TeamDefAsstPercentageCostEnergy_Base = 775,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstPercentageCostEnergy_Final", Value = 776)]
        PropertiesId_TeamDefAsstPercentageCostEnergy_Final = 776,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstRoundCD_Base", Value = 777)]
        PropertiesId_TeamDefAsstRoundCD_Base = 777,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefAsstRoundCD_Final", Value = 778)]
        PropertiesId_TeamDefAsstRoundCD_Final = 778,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberCostCPU_Base", Value = 779)]
        PropertiesId_TeamDefDisturberCostCPU_Base = 779,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberCostCPU_Final", Value = 780)]
        PropertiesId_TeamDefDisturberCostCPU_Final = 780,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberCostPower_Base", Value = 781)]
        PropertiesId_TeamDefDisturberCostPower_Base = 781,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberCostPower_Final", Value = 782)]
        PropertiesId_TeamDefDisturberCostPower_Final = 782,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberFireRange_Base", Value = 783)]
        PropertiesId_TeamDefDisturberFireRange_Base = 783,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberFireRange_Final", Value = 784)]
        PropertiesId_TeamDefDisturberFireRange_Final = 784,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberPercentageCostEnergy_Base", Value = 785)]
        PropertiesId_TeamDefDisturberPercentageCostEnergy_Base = 785,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberPercentageCostEnergy_Final", Value = 786)]
        PropertiesId_TeamDefDisturberPercentageCostEnergy_Final = 786,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberRoundCD_Base", Value = 787)]
        PropertiesId_TeamDefDisturberRoundCD_Base = 787,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamDefDisturberRoundCD_Final", Value = 788)]
        PropertiesId_TeamDefDisturberRoundCD_Final = 788,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstCostCPU_Base", Value = 789)]
        PropertiesId_TeamElecAsstCostCPU_Base = 789,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstCostCPU_Final", Value = 790)]
        PropertiesId_TeamElecAsstCostCPU_Final = 790,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstCostEnergy_Base", Value = 791)]
        PropertiesId_TeamElecAsstCostEnergy_Base = 791,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstCostEnergy_Final", Value = 792)]
        PropertiesId_TeamElecAsstCostEnergy_Final = 792,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstCostPower_Base", Value = 793)]
        PropertiesId_TeamElecAsstCostPower_Base = 793,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstCostPower_Final", Value = 794)]
        PropertiesId_TeamElecAsstCostPower_Final = 794,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstFireRange_Base", Value = 795)]
        PropertiesId_TeamElecAsstFireRange_Base = 795,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstFireRange_Final", Value = 796)]
        PropertiesId_TeamElecAsstFireRange_Final = 796,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstPercentageCostEnergy_Base", Value = 797)]
        PropertiesId_TeamElecAsstPercentageCostEnergy_Base = 797,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstPercentageCostEnergy_Final", Value = 798)]
        PropertiesId_TeamElecAsstPercentageCostEnergy_Final = 798,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstRoundCD_Base", Value = 799)]
        PropertiesId_TeamElecAsstRoundCD_Base = 799,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamElecAsstRoundCD_Final", Value = 800)]
        PropertiesId_TeamElecAsstRoundCD_Final = 800,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecCostCPU_Base", Value = 801)]
        PropertiesId_TeamEnergyDecCostCPU_Base = 801,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecCostCPU_Final", Value = 802)]
        PropertiesId_TeamEnergyDecCostCPU_Final = 802,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecCostPower_Base", Value = 803)]
        PropertiesId_TeamEnergyDecCostPower_Base = 803,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecCostPower_Final", Value = 804)]
        PropertiesId_TeamEnergyDecCostPower_Final = 804,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecFireRange_Base", Value = 805)]
        PropertiesId_TeamEnergyDecFireRange_Base = 805,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecFireRange_Final", Value = 806)]
        PropertiesId_TeamEnergyDecFireRange_Final = 806,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecPercentageCostEnergy_Base", Value = 807)]
        PropertiesId_TeamEnergyDecPercentageCostEnergy_Base = 807,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecPercentageCostEnergy_Final", Value = 808)]
        PropertiesId_TeamEnergyDecPercentageCostEnergy_Final = 808,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecRoundCD_Base", Value = 809)]
        PropertiesId_TeamEnergyDecRoundCD_Base = 809,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamEnergyDecRoundCD_Final", Value = 810)]
        PropertiesId_TeamEnergyDecRoundCD_Final = 810,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstCostCPU_Base", Value = 811)]
        PropertiesId_TeamMovAsstCostCPU_Base = 811,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstCostCPU_Final", Value = 812)]
        PropertiesId_TeamMovAsstCostCPU_Final = 812,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstCostEnergy_Base", Value = 813)]
        PropertiesId_TeamMovAsstCostEnergy_Base = 813,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstCostEnergy_Final", Value = 814)]
        PropertiesId_TeamMovAsstCostEnergy_Final = 814,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstCostPower_Base", Value = 815)]
        PropertiesId_TeamMovAsstCostPower_Base = 815,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstCostPower_Final", Value = 816)]
        PropertiesId_TeamMovAsstCostPower_Final = 816,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstFireRange_Base", Value = 817)]
        PropertiesId_TeamMovAsstFireRange_Base = 817,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstFireRange_Final", Value = 818)]
        PropertiesId_TeamMovAsstFireRange_Final = 818,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstPercentageCostEnergy_Base", Value = 819)]
        PropertiesId_TeamMovAsstPercentageCostEnergy_Base = 819,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstPercentageCostEnergy_Final", Value = 820)]
        PropertiesId_TeamMovAsstPercentageCostEnergy_Final = 820,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstRoundCD_Base", Value = 821)]
        PropertiesId_TeamMovAsstRoundCD_Base = 821,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovAsstRoundCD_Final", Value = 822)]
        PropertiesId_TeamMovAsstRoundCD_Final = 822,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberCostCPU_Base", Value = 823)]
        PropertiesId_TeamMovDisturberCostCPU_Base = 823,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberCostCPU_Final", Value = 824)]
        PropertiesId_TeamMovDisturberCostCPU_Final = 824,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberCostPower_Base", Value = 825)]
        PropertiesId_TeamMovDisturberCostPower_Base = 825,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberCostPower_Final", Value = 826)]
        PropertiesId_TeamMovDisturberCostPower_Final = 826,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberFireRange_Base", Value = 827)]
        PropertiesId_TeamMovDisturberFireRange_Base = 827,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberFireRange_Final", Value = 828)]
        PropertiesId_TeamMovDisturberFireRange_Final = 828,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberPercentageCostEnergy_Base", Value = 829)]
        PropertiesId_TeamMovDisturberPercentageCostEnergy_Base = 829,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberPercentageCostEnergy_Final", Value = 830)]
        PropertiesId_TeamMovDisturberPercentageCostEnergy_Final = 830,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberRoundCD_Base", Value = 831)]
        PropertiesId_TeamMovDisturberRoundCD_Base = 831,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamMovDisturberRoundCD_Final", Value = 832)]
        PropertiesId_TeamMovDisturberRoundCD_Final = 832,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstCostCPU_Base", Value = 833)]
        PropertiesId_TeamRangeAsstCostCPU_Base = 833,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstCostCPU_Final", Value = 834)]
        PropertiesId_TeamRangeAsstCostCPU_Final = 834,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstCostPower_Base", Value = 835)]
        PropertiesId_TeamRangeAsstCostPower_Base = 835,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstCostPower_Final", Value = 836)]
        PropertiesId_TeamRangeAsstCostPower_Final = 836,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstFireRange_Base", Value = 837)]
        PropertiesId_TeamRangeAsstFireRange_Base = 837,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstFireRange_Final", Value = 838)]
        PropertiesId_TeamRangeAsstFireRange_Final = 838,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstPercentageCostEnergy_Base", Value = 839)]
        PropertiesId_TeamRangeAsstPercentageCostEnergy_Base = 839,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstPercentageCostEnergy_Final", Value = 840)]
        PropertiesId_TeamRangeAsstPercentageCostEnergy_Final = 840,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstRoundCD_Base", Value = 841)]
        PropertiesId_TeamRangeAsstRoundCD_Base = 841,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeAsstRoundCD_Final", Value = 842)]
        PropertiesId_TeamRangeAsstRoundCD_Final = 842,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberCostCPU_Base", Value = 843)]
        PropertiesId_TeamRangeDisturberCostCPU_Base = 843,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberCostCPU_Final", Value = 844)]
        PropertiesId_TeamRangeDisturberCostCPU_Final = 844,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberCostPower_Base", Value = 845)]
        PropertiesId_TeamRangeDisturberCostPower_Base = 845,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberCostPower_Final", Value = 846)]
        PropertiesId_TeamRangeDisturberCostPower_Final = 846,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberFireRange_Base", Value = 847)]
        PropertiesId_TeamRangeDisturberFireRange_Base = 847,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberFireRange_Final", Value = 848)]
        PropertiesId_TeamRangeDisturberFireRange_Final = 848,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberPercentageCostEnergy_Base", Value = 849)]
        PropertiesId_TeamRangeDisturberPercentageCostEnergy_Base = 849,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberPercentageCostEnergy_Final", Value = 850)]
        PropertiesId_TeamRangeDisturberPercentageCostEnergy_Final = 850,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberRoundCD_Base", Value = 851)]
        PropertiesId_TeamRangeDisturberRoundCD_Base = 851,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamRangeDisturberRoundCD_Final", Value = 852)]
        PropertiesId_TeamRangeDisturberRoundCD_Final = 852,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberCostCPU_Base", Value = 853)]
        PropertiesId_TeamSignalDisturberCostCPU_Base = 853,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberCostCPU_Final", Value = 854)]
        PropertiesId_TeamSignalDisturberCostCPU_Final = 854,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberCostPower_Base", Value = 855)]
        PropertiesId_TeamSignalDisturberCostPower_Base = 855,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberCostPower_Final", Value = 856)]
        PropertiesId_TeamSignalDisturberCostPower_Final = 856,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberFireRange_Base", Value = 857)]
        PropertiesId_TeamSignalDisturberFireRange_Base = 857,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberFireRange_Final", Value = 858)]
        PropertiesId_TeamSignalDisturberFireRange_Final = 858,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberPercentageCostEnergy_Base", Value = 859)]
        PropertiesId_TeamSignalDisturberPercentageCostEnergy_Base = 859,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberPercentageCostEnergy_Final", Value = 860)]
        PropertiesId_TeamSignalDisturberPercentageCostEnergy_Final = 860,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberRoundCD_Base", Value = 861)]
        PropertiesId_TeamSignalDisturberRoundCD_Base = 861,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TeamSignalDisturberRoundCD_Final", Value = 862)]
        PropertiesId_TeamSignalDisturberRoundCD_Final = 862,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechElectronicsItemMulti_NS", Value = 863)]
        PropertiesId_TechElectronicsItemMulti_NS = 863,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechElectronicsMoneyMulti_NS", Value = 864)]
        PropertiesId_TechElectronicsMoneyMulti_NS = 864,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechElectronicsTimeMulti_NS", Value = 865)]
        PropertiesId_TechElectronicsTimeMulti_NS = 865,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechEngineeringItemMulti_NS", Value = 866)]
        PropertiesId_TechEngineeringItemMulti_NS = 866,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechEngineeringMoneyMulti_NS", Value = 867)]
        PropertiesId_TechEngineeringMoneyMulti_NS = 867,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechEngineeringTimeMulti_NS", Value = 868)]
        PropertiesId_TechEngineeringTimeMulti_NS = 868,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechHiredCaptainItemMulti_NS", Value = 869)]
        PropertiesId_TechHiredCaptainItemMulti_NS = 869,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechHiredCaptainMoneyMulti_NS", Value = 870)]
        PropertiesId_TechHiredCaptainMoneyMulti_NS = 870,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechHiredCaptainTimeMulti_NS", Value = 871)]
        PropertiesId_TechHiredCaptainTimeMulti_NS = 871,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechProduceItemMulti_NS", Value = 872)]
        PropertiesId_TechProduceItemMulti_NS = 872,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechProduceMoneyMulti_NS", Value = 873)]
        PropertiesId_TechProduceMoneyMulti_NS = 873,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechProduceTimeMulti_NS", Value = 874)]
        PropertiesId_TechProduceTimeMulti_NS = 874,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechShipItemMulti_NS", Value = 875)]
        PropertiesId_TechShipItemMulti_NS = 875,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechShipMoneyMulti_NS", Value = 876)]
        PropertiesId_TechShipMoneyMulti_NS = 876,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechShipTimeMulti_NS", Value = 877)]
        PropertiesId_TechShipTimeMulti_NS = 877,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechWeaponItemMulti_NS", Value = 878)]
        PropertiesId_TechWeaponItemMulti_NS = 878,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechWeaponMoneyMulti_NS", Value = 879)]
        PropertiesId_TechWeaponMoneyMulti_NS = 879,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_TechWeaponTimeMulti_NS", Value = 880)]
        PropertiesId_TechWeaponTimeMulti_NS = 880,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UBBSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 881)]
        PropertiesId_UBBSuperWeaponEnergyRecoveryModifyMulti_ES = 881,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 882)]
        PropertiesId_UBBSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 882,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 883)]
        PropertiesId_UBBSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 883,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UBCSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 884)]
        PropertiesId_UBCSuperWeaponEnergyRecoveryModifyMulti_ES = 884,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 885)]
        PropertiesId_UBCSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 885,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 886)]
        PropertiesId_UBCSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 886,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UCASuperWeaponEnergyRecoveryModifyMulti_ES", Value = 887)]
        PropertiesId_UCASuperWeaponEnergyRecoveryModifyMulti_ES = 887,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 888)]
        PropertiesId_UCASuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 888,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 889)]
        PropertiesId_UCASuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 889,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UDDSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 890)]
        PropertiesId_UDDSuperWeaponEnergyRecoveryModifyMulti_ES = 890,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 891)]
        PropertiesId_UDDSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 891,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 892)]
        PropertiesId_UDDSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 892,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UFFSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 893)]
        PropertiesId_UFFSuperWeaponEnergyRecoveryModifyMulti_ES = 893,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES", Value = 894)]
        PropertiesId_UFFSuperWeaponEnergyRecoveryOnEnergyUseMulti_ES = 894,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES", Value = 895)]
        PropertiesId_UFFSuperWeaponEnergyRecoveryOnHitByEnemyMulti_ES = 895,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_UFGSuperWeaponEnergyRecoveryModifyMulti_ES", Value = 896)]
        PropertiesId_UFGSuperWeaponEnergyRecoveryModifyMulti_ES = 896,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_Volumn_Base", Value = 897)]
        PropertiesId_Volumn_Base = 897,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_Volumn_Final", Value = 898)]
        PropertiesId_Volumn_Final = 898,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberCostCPU_Base", Value = 899)]
        PropertiesId_WeaponDisturberCostCPU_Base = 899,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberCostCPU_Final", Value = 900)]
        PropertiesId_WeaponDisturberCostCPU_Final = 900,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberCostEnergy_Base", Value = 901)]
        PropertiesId_WeaponDisturberCostEnergy_Base = 901,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberCostEnergy_Final", Value = 902)]
        PropertiesId_WeaponDisturberCostEnergy_Final = 902,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberCostPower_Base", Value = 903)]
        PropertiesId_WeaponDisturberCostPower_Base = 903,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberCostPower_Final", Value = 904)]
        PropertiesId_WeaponDisturberCostPower_Final = 904,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberFireRange_Base", Value = 905)]
        PropertiesId_WeaponDisturberFireRange_Base = 905,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberFireRange_Final", Value = 906)]
        PropertiesId_WeaponDisturberFireRange_Final = 906,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberPercentageCostEnergy_Base", Value = 907)]
        PropertiesId_WeaponDisturberPercentageCostEnergy_Base = 907,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberPercentageCostEnergy_Final", Value = 908)]
        PropertiesId_WeaponDisturberPercentageCostEnergy_Final = 908,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberRoundCD_Base", Value = 909)]
        PropertiesId_WeaponDisturberRoundCD_Base = 909,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponDisturberRoundCD_Final", Value = 910)]
        PropertiesId_WeaponDisturberRoundCD_Final = 910,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_WeaponEquipCDSpeedUpAmount", Value = 911)]
        PropertiesId_WeaponEquipCDSpeedUpAmount = 911,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_Max", Value = 912)]
        PropertiesId_Max = 912,
        [ProtoBuf.ProtoEnumAttribute(Name = @"__Undefined", Value = 913)]
        __Undefined = 913,
        [ProtoBuf.ProtoEnumAttribute(Name = @"MaxChipBagSpace", Value = 914)]
        MaxChipBagSpace = 914,
        [ProtoBuf.ProtoEnumAttribute(Name = @"MaxChipSpace", Value = 915)]
        MaxChipSpace = 915,
        [ProtoBuf.ProtoEnumAttribute(Name = @"MaxPassiveSkillSpace", Value = 916)]
        MaxPassiveSkillSpace = 916,
        [ProtoBuf.ProtoEnumAttribute(Name = @"MaxWeaponEquipSpace", Value = 917)]
        MaxWeaponEquipSpace = 917,
        // The mother ship tech properties below are read by id alone (PropertyID.MothershipJumpTime,
        // PropertiesSource); no data gives their numbers, so they take the next free ids.
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MothershipJumpTime", Value = 918)]
        PropertiesId_MothershipJumpTime = 918,
        [ProtoBuf.ProtoEnumAttribute(Name = @"PropertiesId_MotherShipTechDelegateMissionCount", Value = 919)]
        PropertiesId_MotherShipTechDelegateMissionCount = 919,
    }
}

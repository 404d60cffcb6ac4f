/*
 * Derives rating and display figures for a static ship from its properties calculator, weapon
 * equipment and config tables, and passes state reads and writes through to the ship's data
 * container. Every figure is recomputed on each call through m_ownerShip, and only the driving
 * license id is stored at construction. Resist multipliers scale shield and armor into equivalent
 * values that sum to equivalent HP. Survival capability adds to that the better repair rate times
 * the capped energy ratio times the configured fight time. Player-only accessors fall back to
 * defaults, or do nothing, when the data container is not an IStaticPlayerShipDataContainer.
 */
namespace EllaLio.ProjectX.Common
{
    using EllaLio.ConfigData;
    using System;

    [Serializable]
    public class LogicBlockShipCompStaticBasicCtx
    {
        protected ILBStaticShip m_ownerShip;
        /// <summary>
        /// Resolved once from the ship config in the constructor; GetDrivingLicenseId returns this
        /// stored value without looking it up again.
        /// </summary>
        protected int m_drivingLicenseId;

        public LogicBlockShipCompStaticBasicCtx(ILBStaticShip ownerShip)
        {
            this.m_ownerShip = ownerShip;
            // The constructor dereferences ownerShip, so it needs a live owner whose config info
            // is already available.
            this.m_drivingLicenseId = LBDrivingLicense.GetDrivingLicenseIdByShipConfig(ownerShip.GetShipConfInfo());
        }

        /// <summary>
        /// Energy pool divided by net drain, which is weapon energy cost minus passive recovery.
        /// </summary>
        protected float CalcEnergyRealLastTime()
        {
            float energy = this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipEnergy_Final, 0L);
            LogicBlockShipCompStaticWeaponEquipBase lBWeaponEquip = this.m_ownerShip.GetLBWeaponEquip();
            float energyCost = lBWeaponEquip.CalcAllEnergyCostEfficiency();
            float passiveRecovery = this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipEnergyPassiveRecovery_Final, 0L);
            // The divisor is clamped to at least 1E-05, so when recovery meets or exceeds cost the
            // result is very large rather than zero-divided or negative; energy 500, cost 12,
            // recovery 2 gives 500 / 10 = 50.
            return (energy / Math.Max(1E-05f, energyCost - passiveRecovery));
        }

        protected float CalcEnergyRelationMulit()
        {
            // Ratio of sustainable time to configured fight time, capped at 1.2: 50 / 40 = 1.25
            // becomes 1.2, while 50 / 100 stays 0.5.
            float config = this.CalcEnergyRealLastTime() / this.GetConfigShipFightTime();
            return Math.Min(1.2f, config);
        }

        /// <summary>
        /// Final armor scaled by the armor resist multiplier.
        /// </summary>
        protected float CalcEquivalentArmorMaxValue() => 
            (this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipArmor_Final, 0L) * this.CalcEquivalentArmorMulit());

        protected float CalcEquivalentArmorMulit()
        {
            float electricResist = this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipArmorElectricDamageResist_Final, 0L);
            float heatResist = this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipArmorHeatDamageResist_Final, 0L);
            float kineticResist = this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipArmorKineticDamageResist_Final, 0L);
            // Weights each resist by 0.33 and returns 1 / (1 - sum); resists of 0.3 each give a
            // sum of 0.297 and a multiplier of about 1.42.
            return (1f / (1f - ((0.33f * electricResist) + ((0.33f * heatResist) + (0.33f * kineticResist)))));
        }

        protected float CalcEquivalentHPMaxValue() => 
            (this.CalcEquivalentShieldMaxValue() + this.CalcEquivalentArmorMaxValue());

        protected float CalcEquivalentShieldMaxValue() => 
            (this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipShield_Final, 0L) * this.CalcEquivalentShieldMulit());

        protected float CalcEquivalentShieldMulit()
        {
            LogicBlockCompPropertiesCalc lBPropertiesCalc = this.m_ownerShip.GetLBPropertiesCalc();
            // Shield resist ids are swapped through
            // GetReplacementPropertyIdByNoCacheOrFrameCacheGroup before lookup, unlike the armor
            // resists; the public shield resist getters use the same swap, so their values match
            // those used here.
            float electricResist = lBPropertiesCalc.CalcPropertiesById(lBPropertiesCalc.GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(PropertiesId.PropertiesId_ShipShieldElectricDamageResist_Final), 0L);
            float heatResist = lBPropertiesCalc.CalcPropertiesById(lBPropertiesCalc.GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(PropertiesId.PropertiesId_ShipShieldHeatDamageResist_Final), 0L);
            float kineticResist = lBPropertiesCalc.CalcPropertiesById(lBPropertiesCalc.GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(PropertiesId.PropertiesId_ShipShieldKineticDamageResist_Final), 0L);
            return (1f / (1f - ((0.33f * electricResist) + ((0.33f * heatResist) + (0.33f * kineticResist)))));
        }

        public float CalcShieldRepairSpeed() => 
            this.m_ownerShip.GetLBWeaponEquip().CalcShieldRepairSpeed();

        public float CalcShipSensitivity()
        {
            // Integer constant divided by mass times inertia parameter in float arithmetic;
            // constant 1000, mass 50, inertia 2 gives 10.
            int sensitivityConst = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ShipSensitivityCalcValue).Value;
            return (sensitivityConst / (this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipMass_Final, 0L) * this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipInertiaParam_Final, 0L)));
        }

        protected float GetConfigShipFightTime()
        {
            ConfigDataShipTypeInfo configDataShipTypeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipTypeInfo((int) this.m_ownerShip.GetShipConfInfo().Type);
            // A missing ship type row yields 1, so CalcEnergyRelationMulit still divides by a
            // nonzero value.
            return ((configDataShipTypeInfo != null) ? configDataShipTypeInfo.ShipFightTime : 1f);
        }

        public int GetDrivingLicenseId() => 
            this.m_drivingLicenseId;

        protected float GetInertiaParam()
        {
            float inertiaParam = this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipInertiaParam_Final, 0L);
            float mass = this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipMass_Final, 0L);
            int inertiaDivisor = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ShipKinematicsInertiaModifyMulti).Value;
            // Mass times inertia parameter divided by a config constant: inertia 2, mass 300,
            // constant 100 gives 6.
            return ((inertiaParam * mass) / inertiaDivisor);
        }

        public float GetShipArmorElectricDamageResistValue() => 
            this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipArmorElectricDamageResist_Final, 0L);

        public float GetShipArmorHeatDamageResistValue() => 
            this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipArmorHeatDamageResist_Final, 0L);

        public int GetShipArmorValue() => 
            ((int) this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipArmor_Final, 0L));

        public float GetShipAverageAttackRangeValue() => 
            this.m_ownerShip.GetLBWeaponEquip().CalcAllWeaponFireAverageRange();

        public float GetShipCollectionAbilityValue()
        {
            // A value is produced only for a hired-captain ship whose captain is an
            // LBStaticHiredCaptain and whose monster config row has a nonzero BasicMiningCount;
            // every other case returns 0.
            ILBStaticHiredCaptainShip ship = this.m_ownerShip as ILBStaticHiredCaptainShip;
            if (ship == null)
            {
                return 0f;
            }
            ILBShipCaptain captain = ship.GetLBCaptain().GetCaptain();
            LBStaticHiredCaptain hiredCaptain = captain as LBStaticHiredCaptain;
            if (hiredCaptain == null)
            {
                return 0f;
            }
            IStaticHiredCaptainShipDataContainer shipDataContainer = this.m_ownerShip.GetShipDataContainer() as IStaticHiredCaptainShipDataContainer;
            ConfigDataNpcMonsterInfo configDataNpcMonsterInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcMonsterInfo(shipDataContainer.GetNpcMonsterConfigId());
            if ((configDataNpcMonsterInfo == null) || (configDataNpcMonsterInfo.BasicMiningCount == 0))
            {
                return 0f;
            }
            // Base mining count scaled by one plus the captain's mineral delegate multiplier, then
            // by the same constant GetShipDamageCapabilityValue uses; count 10, multiplier 0.5,
            // constant 2 gives 30.
            float miningCount = configDataNpcMonsterInfo.BasicMiningCount * (1f + hiredCaptain.GetDelegateSignalSpeedMulti(SignalType.SignalType_DelegateMineral));
            return (miningCount * ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ShipDamageCapabilityMulit).Value);
        }

        /// <summary>
        /// Total DPS times a config constant, truncated toward zero by the int cast.
        /// </summary>
        public int GetShipDamageCapabilityValue() => 
            ((int) (this.m_ownerShip.GetLBWeaponEquip().CalcAllWeaponGroupDPS() * ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_ShipDamageCapabilityMulit).Value));

        public ulong GetShipInstanceId()
        {
            // PlayerShipDataContainer is null for non-player containers, so those ships report
            // instance id 0.
            if (this.PlayerShipDataContainer != null)
            {
                return this.PlayerShipDataContainer.GetInstanceId();
            }
            return 0UL;
        }

        public int GetShipItemStoreSizeValue() => 
            ((int) this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipItemStoreSize_Final, 0L));

        public float GetShipJumpStableValue() => 
            this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipJumpSteady_Final, 0L);

        public float GetShipMaxAttackRangeValue() => 
            this.m_ownerShip.GetLBWeaponEquip().CalcAllWeaponFireRangeMax();

        public float GetShipMaxSpeed() => 
            this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipMaxSpeed_Final, 0L);

        public string GetShipName()
        {
            if (this.PlayerShipDataContainer != null)
            {
                return this.PlayerShipDataContainer.GetShipName();
            }
            return string.Empty;
        }

        /// <summary>
        /// The name the owner gave the ship, or else the name key of its config row; false when
        /// there is neither.
        /// </summary>
        public bool GetShipName(out string shipName)
        {
            shipName = GetShipName();
            // The config name key is consulted only when the player-given name is null or empty,
            // which includes every non-player ship.
            if (string.IsNullOrEmpty(shipName) && this.m_ownerShip.GetShipConfInfo() != null)
            {
                shipName = this.m_ownerShip.GetShipConfInfo().NameStrKey;
            }
            return !string.IsNullOrEmpty(shipName);
        }

        public float GetShipShieldElectricDamageResistValue()
        {
            LogicBlockCompPropertiesCalc lBPropertiesCalc = this.m_ownerShip.GetLBPropertiesCalc();
            return lBPropertiesCalc.CalcPropertiesById(lBPropertiesCalc.GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(PropertiesId.PropertiesId_ShipShieldElectricDamageResist_Final), 0L);
        }

        public float GetShipShieldHeatDamageResistValue()
        {
            LogicBlockCompPropertiesCalc lBPropertiesCalc = this.m_ownerShip.GetLBPropertiesCalc();
            return lBPropertiesCalc.CalcPropertiesById(lBPropertiesCalc.GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(PropertiesId.PropertiesId_ShipShieldHeatDamageResist_Final), 0L);
        }

        public int GetShipSheildValue() => 
            ((int) this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipShield_Final, 0L));

        public ShipDestroyState GetShipDestroyState()
        {
            // Non-player containers report ShipDestroyState.None.
            if (this.PlayerShipDataContainer != null)
            {
                return this.PlayerShipDataContainer.GetShipDestroyState();
            }
            return ShipDestroyState.None;
        }

        public ShipState GetShipState()
        {
            // Non-player containers report ShipState.InHangar.
            if (this.PlayerShipDataContainer != null)
            {
                return this.PlayerShipDataContainer.GetShipState();
            }
            return ShipState.InHangar;
        }

        public float GetShipShieldKineticDamageResistValue()
        {
            LogicBlockCompPropertiesCalc lBPropertiesCalc = this.m_ownerShip.GetLBPropertiesCalc();
            return lBPropertiesCalc.CalcPropertiesById(lBPropertiesCalc.GetReplacementPropertyIdByNoCacheOrFrameCacheGroup(PropertiesId.PropertiesId_ShipShieldKineticDamageResist_Final), 0L);
        }

        public float GetShipArmorKineticDamageResistValue() => 
            this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipArmorKineticDamageResist_Final, 0L);

        public int GetShipEnergyValue() => 
            ((int) this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipEnergy_Final, 0L));

        /// <summary>
        /// Shield and armor equivalents are summed as floats and truncated only at the end.
        /// </summary>
        public int GetShipEquivalentHPMaxValue() => 
            ((int) this.CalcEquivalentHPMaxValue());

        public int GetShipTotalDPSValue() => 
            ((int) this.m_ownerShip.GetLBWeaponEquip().CalcAllWeaponGroupDPS());

        public int GetShipVolumnRatioValue() => 
            ((int) this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_Volumn_Final, 0L));

        public int GetShipSurvivalCapabilityValue()
        {
            float equivalentHP = this.CalcEquivalentHPMaxValue();
            float repairRate = this.CalcRestoreHPFromRepairerEfficiency();
            float energyUptime = this.CalcEnergyRelationMulit();
            float fightTime = this.GetConfigShipFightTime();
            // Equivalent HP plus repair rate times energy ratio times fight time: 5000 + 20 * 0.5
            // * 60 gives 5600.
            return (int) (equivalentHP + ((repairRate * energyUptime) * fightTime));
        }

        public void UpdateCurrArmor(float armor)
        {
            // Current armor, energy and shield writes go to any container type, unlike the state
            // and destroy-state updates below, which apply to player containers only.
            this.m_ownerShip.GetShipDataContainer().UpdateCurrArmor(armor);
        }

        public void UpdateCurrEnergy(float energy)
        {
            this.m_ownerShip.GetShipDataContainer().UpdateCurrEnergy(energy);
        }

        public void UpdateCurrShield(float shield)
        {
            this.m_ownerShip.GetShipDataContainer().UpdateCurrShield(shield);
        }

        public void UpdateShipDestroyState(ShipDestroyState state)
        {
            // Ignored without a player container.
            if (this.PlayerShipDataContainer != null)
            {
                this.PlayerShipDataContainer.UpdateShipDestroyState(state);
            }
        }

        public void UpdateShipState(ShipState state)
        {
            if (this.PlayerShipDataContainer != null)
            {
                this.PlayerShipDataContainer.UpdateShipState(state);
            }
        }

        /// <summary>
        /// This class reports false for every ship.
        /// </summary>
        public bool IsCollectionShip() => 
            false;

        /// <summary>
        /// Takes the stronger of the shield and armor active repair rates, each computed with its
        /// own equivalent multiplier, and adds that layer's passive recovery; a tie goes to armor,
        /// so shield 30 against armor 25 returns 30 plus shield passive recovery.
        /// </summary>
        protected float CalcRestoreHPFromRepairerEfficiency()
        {
            LogicBlockShipCompStaticWeaponEquipBase lBWeaponEquip = this.m_ownerShip.GetLBWeaponEquip();
            float shieldRepairRate = lBWeaponEquip.CalcAllRestoreShieldFromActiveRepairerEfficiency(this.CalcEquivalentShieldMulit());
            float armorRepairRate = lBWeaponEquip.CalcAllRestoreArmorFromActiveRepairerEfficiency(this.CalcEquivalentArmorMulit());
            if (shieldRepairRate > armorRepairRate)
            {
                float shieldPassiveRecovery = this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipShieldPassiveRecovery_Final, 0L);
                return (shieldRepairRate + shieldPassiveRecovery);
            }
            float armorPassiveRecovery = this.m_ownerShip.GetLBPropertiesCalc().CalcPropertiesById(PropertiesId.PropertiesId_ShipArmorPassiveRecovery_Final, 0L);
            return (armorRepairRate + armorPassiveRecovery);
        }

        /// <summary>
        /// Null whenever the container does not implement IStaticPlayerShipDataContainer; each
        /// player-only member checks this before use.
        /// </summary>
        protected IStaticPlayerShipDataContainer PlayerShipDataContainer =>
            (this.m_ownerShip.GetShipDataContainer() as IStaticPlayerShipDataContainer);
    }
}

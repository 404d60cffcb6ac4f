/*
 * Keeps a ship's super-weapon energy between zero and the launch cost, and reports when the weapon
 * becomes launchable or stops being launchable. Each Tick first runs the recovery TickExecutor,
 * which calls TickForEnergyRecover and then AddEnergy, and then calls TickForLaunchable.
 * TickForLaunchable compares the current state with m_launchableOnPrevTick and raises
 * EventOnSuperWeaponEquipLaunchable only when the state changes. Subclasses supply the configured
 * energy need, the energy growth and the target check. Flagships receive a configured share of the
 * launch cost after PostInitialize and again at the end of a jump.
 */
namespace EllaLio.ProjectX.Common
{
    using EllaLio.ConfigData;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public abstract class LBSuperWeaponEquipGroupBase : LBInSpaceWeaponEquipGroupBase
    {
        /// <summary>
        /// AddEnergy keeps this within [0, launch cost]. When a gain would pass the cost, the value
        /// is set exactly to the cost rather than allowed to exceed it.
        /// </summary>
        protected float m_currEnergy;
        protected TickExecutor m_tickExecutorForEnergyRecover;
        /// <summary>
        /// Latch that makes OnEnergyAddToFull fire only on the first fill. Only ClearEnergy resets
        /// it, so spending energy through a negative AddEnergy does not re-arm it.
        /// </summary>
        protected bool m_isEnergyAddToFull;
        /// <summary>
        /// Launchable result from the previous TickForLaunchable, so the event fires on transitions
        /// rather than on every tick.
        /// </summary>
        protected bool m_launchableOnPrevTick;
        /// <summary>
        /// Raised with true when the weapon becomes launchable, and with false when it stops being
        /// launchable or the system is deactivated.
        /// </summary>
        public event Action<bool> EventOnSuperWeaponEquipLaunchable;

        protected LBSuperWeaponEquipGroupBase(ILBInSpaceShip ownerShip) : base(ownerShip, null)
        {
            // The executor wraps TickForEnergyRecover with the argument 1000u. Tick drives it, and
            // SetSuperWeaponEquipSystemActive pauses or resumes it.
            this.m_tickExecutorForEnergyRecover = new TickExecutor(new Action(this.TickForEnergyRecover), 1000u);
        }

        public virtual void AddEnergy(float energy)
        {
            float launchEnergyCost = this.CalcLaunchEnergyCost();
            // 1.401298E-45f is the smallest positive float, so only a zero amount (including -0)
            // is ignored.
            if (Math.Abs(energy) >= 1.401298E-45f)
            {
                // Example: with cost 100 and current 95, adding 10 sets the value to 100 and fires
                // the full latch. With current 50, adding -70 gives max(-20, 0) = 0.
                if ((this.m_currEnergy + energy) >= launchEnergyCost)
                {
                    this.m_currEnergy = launchEnergyCost;
                    if (!this.m_isEnergyAddToFull)
                    {
                        this.m_isEnergyAddToFull = true;
                        this.OnEnergyAddToFull();
                    }
                }
                else
                {
                    this.m_currEnergy = Math.Max((float) (this.m_currEnergy + energy), (float) 0f);
                }
            }
        }

        public override float CalcLaunchEnergyCost()
        {
            return this.GetConfMwEnergyNeed();
        }

        protected float CalcSuperWeaponEquipEnergyRecovery()
        {
            // Recovery is grow * (1 + p288 + p1212 + factionProp) * (1 + p1685). Example: grow 2
            // with the sums 0.1, 0.2 and 0 gives 2 * 1.3 = 2.6, and with p1685 = 0.5 the result is
            // 3.9. For a faction and type pair that the lookup does not map, the id is
            // default(PropertiesId).
            return (this.GetConfMwEnergyGrow() * (((1f + this.m_propertiesCalc.CalcPropertiesById(0x120, null)) + this.m_propertiesCalc.CalcPropertiesById(0x4bc, null)) + this.m_propertiesCalc.CalcPropertiesById((int) this.GetEnergyRecoveryModifyPropertiesIdForGrandFactionShip(), null))) * (1f + this.m_propertiesCalc.CalcPropertiesById(0x695, null));
        }

        public virtual void ClearEnergy()
        {
            // Resetting the latch lets the next fill call OnEnergyAddToFull again.
            this.m_currEnergy = 0f;
            this.m_isEnergyAddToFull = false;
        }

        public virtual float GetCurrentEnergy()
        {
            return this.m_currEnergy;
        }

        public float GetSuperWeaponEquipLaunchEnergyCost()
        {
            return this.CalcLaunchEnergyCost();
        }

        /// <summary>
        /// Maps five grand factions, each with six ship types, to a per-type recovery modifier
        /// property. Any other faction or type falls through to default(PropertiesId).
        /// </summary>
        private PropertiesId GetEnergyRecoveryModifyPropertiesIdForGrandFactionShip()
        {
            ConfigDataSpaceShipInfo shipConfInfo = this.m_ownerShip.GetShipConfInfo();
            switch (shipConfInfo.GrandFaction)
            {
                case GrandFaction.GrandFaction_ECD:
                    switch (shipConfInfo.Type)
                    {
                        case ShipType.ShipType_Frigate:
                            return PropertiesId.PropertiesId_EFFSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_Destroyer:
                            return PropertiesId.PropertiesId_EDDSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_Cruiser:
                            return PropertiesId.PropertiesId_ECASuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_BattleCruiser:
                            return PropertiesId.PropertiesId_EBCSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_BattleShip:
                            return PropertiesId.PropertiesId_EBBSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_Flagship:
                            return PropertiesId.PropertiesId_EFGSuperWeaponEnergyRecoveryModifyMulti_ES;
                    }
                    break;

                case GrandFaction.GrandFaction_NEF:
                    switch (shipConfInfo.Type)
                    {
                        case ShipType.ShipType_Frigate:
                            return PropertiesId.PropertiesId_NFFSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_Destroyer:
                            return PropertiesId.PropertiesId_NDDSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_Cruiser:
                            return PropertiesId.PropertiesId_NCASuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_BattleCruiser:
                            return PropertiesId.PropertiesId_NBCSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_BattleShip:
                            return PropertiesId.PropertiesId_NBBSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_Flagship:
                            return PropertiesId.PropertiesId_NFGSuperWeaponEnergyRecoveryModifyMulti_ES;
                    }
                    break;

                case GrandFaction.GrandFaction_RS:
                    switch (shipConfInfo.Type)
                    {
                        case ShipType.ShipType_Frigate:
                            return PropertiesId.PropertiesId_RFFSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_Destroyer:
                            return PropertiesId.PropertiesId_RDDSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_Cruiser:
                            return PropertiesId.PropertiesId_RCASuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_BattleCruiser:
                            return PropertiesId.PropertiesId_RBCSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_BattleShip:
                            return PropertiesId.PropertiesId_RBBSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_Flagship:
                            return PropertiesId.PropertiesId_RFGSuperWeaponEnergyRecoveryModifyMulti_ES;
                    }
                    break;

                case GrandFaction.GrandFaction_OE:
                    switch (shipConfInfo.Type)
                    {
                        case ShipType.ShipType_Frigate:
                            return PropertiesId.PropertiesId_OFFSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_Destroyer:
                            return PropertiesId.PropertiesId_ODDSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_Cruiser:
                            return PropertiesId.PropertiesId_OCASuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_BattleCruiser:
                            return PropertiesId.PropertiesId_OBCSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_BattleShip:
                            return PropertiesId.PropertiesId_OBBSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_Flagship:
                            return PropertiesId.PropertiesId_OFGSuperWeaponEnergyRecoveryModifyMulti_ES;
                    }
                    break;

                case GrandFaction.GrandFaction_USG:
                    switch (shipConfInfo.Type)
                    {
                        case ShipType.ShipType_Frigate:
                            return PropertiesId.PropertiesId_UFFSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_Destroyer:
                            return PropertiesId.PropertiesId_UDDSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_Cruiser:
                            return PropertiesId.PropertiesId_UCASuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_BattleCruiser:
                            return PropertiesId.PropertiesId_UBCSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_BattleShip:
                            return PropertiesId.PropertiesId_UBBSuperWeaponEnergyRecoveryModifyMulti_ES;

                        case ShipType.ShipType_Flagship:
                            return PropertiesId.PropertiesId_UFGSuperWeaponEnergyRecoveryModifyMulti_ES;
                    }
                    break;
            }
            return default(PropertiesId);
        }

        /// <summary>
        /// Queries the owner's target selector within the maximum fire range that the base class
        /// computes.
        /// </summary>
        public List<ILBSpaceTarget> GetAllAttackableEnemyOrNeutral() => 
            this.m_ownerShip.GetLBTargetSelect().GetAllAttackableEnemyOrNeutral(this.CalcFireRangeMax());

        protected abstract float GetConfMwEnergyGrow();
        protected abstract float GetConfMwEnergyNeed();
        /// <summary>
        /// Uses a 0.01 tolerance instead of exact equality. With cost 100, an energy of 99.995
        /// counts as full here, whereas IsReadyForLaunch compares strictly against the cost.
        /// </summary>
        public virtual bool IsEnergyFull() => 
            (Math.Abs((float) (this.m_currEnergy - this.CalcLaunchEnergyCost())) < 0.01f);

        public sealed override bool IsOrdinaryEquip() => 
            false;

        public sealed override bool IsOrdinaryWeapon() => 
            false;

        /// <summary>
        /// Checks run in a fixed order: the launch time is reached (-610), energy is at least the
        /// cost (-630), and no launch is in progress in m_processingList (-613). The first check
        /// that fails sets errCode and returns. Success leaves errCode at 0.
        /// </summary>
        public override bool IsReadyForLaunch(out int errCode)
        {
            errCode = 0;
            uint currTime = this.m_ownerShip.GetSpaceCtx().GetCurrTime();
            if (currTime < this.m_readyForLaunchTime)
            {
                errCode = -610;
                return false;
            }
            if (this.m_currEnergy < this.CalcLaunchEnergyCost())
            {
                errCode = -630;
                return false;
            }
            if (this.m_processingList.Count > 0)
            {
                errCode = -613;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Recovery stops while the owner is dead or while a buff sets the energy-recovery-disable
        /// gameplay flag.
        /// </summary>
        protected virtual bool IsAllowToAutoRecoverEnergy() => 
            (!this.m_ownerShip.IsDead() && !this.m_ownerShip.GetLBBufContainer().TestGamePlayFlag(BufGamePlayFlag.BufGamePlayFlag_SuperWeaponEquipEnergyRecoveryDisable));

        /// <summary>
        /// Defaults to not working; subclasses can override this.
        /// </summary>
        public virtual bool IsWorking() => 
            false;

        /// <summary>
        /// Subclasses report whether a usable target exists. TickForLaunchable calls this only when
        /// energy is full and the owner is alive, and it ignores errCode.
        /// </summary>
        protected abstract bool HasAvailableTarget(out int errCode);

        public void OnJumpingEnd()
        {
            // Only flagships receive jump-end energy. Other ship types, and a ship with no config
            // info, are unaffected.
            if ((this.m_ownerShip.GetShipConfInfo() != null) && (this.m_ownerShip.GetShipConfInfo().Type == ShipType.ShipType_Flagship))
            {
                // The configured constant is a percentage. Example: a value of 30 with cost 200
                // adds 0.3 * 200 = 60, and AddEnergy still clamps the result to the cost.
                float jumpEndEnergyRatio = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_FlagShipJumpingEndSuperWeaponEquipOrignalEnergyPercent).Value / 100f;
                this.AddEnergy(this.CalcLaunchEnergyCost() * jumpEndEnergyRatio);
            }
        }

        /// <summary>
        /// Hook called once each time energy first reaches the launch cost after a clear; empty by
        /// default.
        /// </summary>
        protected virtual void OnEnergyAddToFull()
        {
        }

        protected virtual void OnSuperWeaponEquipLaunchable(bool isLaunchable)
        {
            // The null check lets the event be raised when nobody has subscribed.
            if (this.EventOnSuperWeaponEquipLaunchable != null)
            {
                this.EventOnSuperWeaponEquipLaunchable(isLaunchable);
            }
        }

        public override void PostInitialize()
        {
            // The base class finishes its own initialisation before the initial energy is seeded.
            base.PostInitialize();
            this.PostInitialize4InitSuperEnergy();
        }

        protected virtual void PostInitialize4InitSuperEnergy()
        {
            // Same flagship-only percentage rule as OnJumpingEnd, but it reads the initial-energy
            // constant.
            if ((this.m_ownerShip.GetShipConfInfo() != null) && (this.m_ownerShip.GetShipConfInfo().Type == ShipType.ShipType_Flagship))
            {
                float initEnergyRatio = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_FlagShipInitSuperWeaponEquipOrignalEnergyPercent).Value / 100f;
                this.AddEnergy(this.CalcLaunchEnergyCost() * initEnergyRatio);
            }
        }

        /// <summary>
        /// Activation only resumes recovery, and the energy stays as it was. Deactivation pauses
        /// recovery and empties the energy.
        /// </summary>
        public void SetSuperWeaponEquipSystemActive(bool isActive)
        {
            if (isActive)
            {
                this.m_tickExecutorForEnergyRecover.ResumeTick();
            }
            else
            {
                this.m_tickExecutorForEnergyRecover.PauseTick();
                this.ClearEnergy();
                // False is raised even if the weapon was not launchable before. Resetting
                // m_launchableOnPrevTick afterwards makes the next launchable tick raise true
                // again.
                this.OnSuperWeaponEquipLaunchable(false);
                this.m_launchableOnPrevTick = false;
            }
        }

        public override void Tick(uint currTime)
        {
            // Recovery runs before the launchability check, so energy gained in this tick counts
            // toward launchability immediately.
            this.m_tickExecutorForEnergyRecover.Tick(currTime);
            this.TickForLaunchable();
        }

        protected void TickForEnergyRecover()
        {
            if (this.IsAllowToAutoRecoverEnergy())
            {
                this.AddEnergy(this.CalcSuperWeaponEquipEnergyRecovery());
            }
        }

        protected void TickForLaunchable()
        {
            bool isLaunchable;
            int errCode;
            // A dead owner or an energy level that is not full makes the weapon unlaunchable
            // without asking the subclass for targets.
            if (!this.IsEnergyFull() || this.m_ownerShip.IsDead())
            {
                isLaunchable = false;
            }
            else
            {
                errCode = 0;
                isLaunchable = this.HasAvailableTarget(out errCode);
            }
            // Edge-triggered: the event fires only when isLaunchable differs from the previous
            // tick's value.
            if (isLaunchable && !this.m_launchableOnPrevTick)
            {
                this.OnSuperWeaponEquipLaunchable(true);
            }
            else if (!isLaunchable && this.m_launchableOnPrevTick)
            {
                this.OnSuperWeaponEquipLaunchable(false);
            }
            this.m_launchableOnPrevTick = isLaunchable;
        }
    }
}

using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// An ordinary weapon group in a high slot (or the ship's normal attack): its turrets fire
    /// waves of units at one target, use ammo from the loaded clip, and reload it over time.
    /// Subclasses give the category's own hit, critical, damage and range rules.
    /// </summary>
    [Serializable]
    public abstract class LBWeaponGroupBase : LBInSpaceWeaponEquipGroupBase
    {
        protected ConfigDataWeaponInfo m_confInfo;
        /// <summary>
        /// The ammo loaded in the group, shared with the static slot group so both see the same
        /// count.
        /// </summary>
        protected AmmoInfo m_ammoInfo;
        /// <summary>
        /// Space time (ms) at which a running reload ends; null when no reload runs.
        /// </summary>
        protected uint? m_reloadAmmoEndTime;

        protected LBWeaponGroupBase(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup)
            : base(ownerShip, staticSlotGroup)
        {
            m_confInfo = staticSlotGroup.GetConfInfo<ConfigDataWeaponInfo>();
            m_ammoInfo = staticSlotGroup.GetAmmoInfo();
        }

        public override bool IsOrdinaryWeapon()
        {
            return true;
        }

        public override bool IsSuperWeapon()
        {
            return false;
        }

        public override bool IsOrdinaryEquip()
        {
            return false;
        }

        public override bool IsSuperEquip()
        {
            return false;
        }

        public override bool CanMakeDamage()
        {
            return true;
        }

        public override bool IsHostile()
        {
            return true;
        }

        public ConfigDataWeaponInfo GetConfInfo()
        {
            return m_confInfo;
        }

        public WeaponCategory GetWeaponCategory()
        {
            return m_confInfo.Category;
        }

        public override int GetAmmoConfId()
        {
            return m_ammoInfo != null ? m_ammoInfo.m_ammoConfigId : 0;
        }

        public override StoreItemType GetAmmoType()
        {
            return m_ammoInfo != null ? m_ammoInfo.m_ammoType : m_staticGroup.GetAmmoType();
        }

        public override int GetAmmoCount()
        {
            return m_ammoInfo != null ? m_ammoInfo.m_ammoCount : 0;
        }

        public override int GetAmmoClipSize()
        {
            return m_staticGroup.GetAmmoClipSize();
        }

        /// <summary>
        /// Weapons with a clip size use ammo; the others (a clip size of 0) fire without it.
        /// </summary>
        protected bool HasWeaponAmmoLogic()
        {
            return GetAmmoClipSize() > 0;
        }

        /// <summary>
        /// Shots in one launch: units per turret, times turrets fitted, times waves in a wave
        /// group.
        /// </summary>
        protected int GetTotalFireCount()
        {
            if (m_confInfo == null)
            {
                return 0;
            }
            return (int)(m_confInfo.UnitCount * m_equipedWeaponTurretCount * m_confInfo.WaveCountInWaveGroup);
        }

        /// <summary>
        /// Group cooldown in ms from the group CD property of the fitted weapon, never below one
        /// second.
        /// </summary>
        public override uint CalcGroupCD()
        {
            uint result = (uint)CalcPropertiesById(LBStaticWeaponEquipSlotGroup.GetPropertiesIdForGroupCD(m_staticGroup.GetItemType(), m_staticGroup.GetItemConfId()));
            return result < 1000 ? 1000 : result;
        }

        protected override uint CalcChargeTime()
        {
            return 0;
        }

        /// <summary>
        /// Only a player flagship pays fuel, from the weapon's flagship row; no row means no fuel.
        /// </summary>
        public override float CalcLaunchFuelCost()
        {
            ConfigDataFlagShipWeaponRelativeInfo relativeInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataFlagShipWeaponRelativeInfo(m_confInfo.FlagShipWeaponRelativeId);
            return relativeInfo != null ? relativeInfo.LaunchCostFuel : 0f;
        }

        public virtual float GetWeaponTransverseVelocity()
        {
            return 0f;
        }

        public abstract float CalcReloadAmmoCD();
        public abstract float CalcWaveGroupDamage();
        protected abstract float CalcHitRateFinal(ILBSpaceTarget target);
        protected abstract float CalcCriticalRate(ILBSpaceTarget target);
        protected abstract float CalcDamageTotal(ILBSpaceTarget target);
        protected abstract float CalcCriticalDamageTotal(ILBSpaceTarget target);
        protected abstract float CalcDamageComposeHeat();
        protected abstract float CalcDamageComposeKinetic();
        protected abstract float CalcFireCtrlAccuracy();

        /// <summary>
        /// Expected damage per second: a wave group's damage, weighted by hit and critical
        /// chance against no particular target, over the group cooldown.
        /// </summary>
        public float CalcWeaponGroupDPS()
        {
            uint groupCD = CalcGroupCD();
            float hitRate = CalcHitRateFinal(null);
            float criticalRate = CalcCriticalRate(null);
            float criticalRatio = 1f;
            float damage = CalcDamageTotal(null);
            if (damage > 0f)
            {
                criticalRatio = CalcCriticalDamageTotal(null) / damage;
            }
            float waveGroupDamage = CalcWaveGroupDamage() * hitRate * (1f + criticalRate * (criticalRatio - 1f));
            return waveGroupDamage / (groupCD / 1000f);
        }

        /// <summary>
        /// The damage against a target whose shield has fallen low. No property id and no weapon
        /// config field holds the low-shield bonus (Formula.CalcSourceDamageIncludeTargetShieldRatioDmgMulti's
        /// multiplier), so the damage passes through unchanged.
        /// </summary>
        protected float CalcDamageIncludeTargetShieldRatioDmgMulti(ILBSpaceTarget target, float damage)
        {
            return damage;
        }

        /// <summary>
        /// How much of the target the weapon can cover: the target's volume, grown or shrunk by
        /// how fast it crosses the line of fire against the weapon's tracking speed, scaled by the
        /// fire control accuracy and capped at 1.
        /// </summary>
        protected float CalcTargetVolumnRatioFinal(PropertiesId fireCtrlAccuracyPropertiesId, float weaponTransverseVelocity, ILBSpaceTarget target)
        {
            float targetVolumn = target.CalcPropertiesById(PropertiesId.PropertiesId_Volumn_Final);
            float selfVolumn = m_ownerShip.CalcPropertiesById(PropertiesId.PropertiesId_Volumn_Final);
            float speedFactor = Formula.CalcVolumnSpeedEffectFactor(targetVolumn, selfVolumn, weaponTransverseVelocity, CalcTargetTransverseVelocity(target));
            float volumnFinal = Formula.CalcVolumnFinal(targetVolumn, speedFactor);
            return Formula.CalcVolumnRatioFinal(volumnFinal, CalcPropertiesById(fireCtrlAccuracyPropertiesId));
        }

        /// <summary>
        /// The part of the target's velocity across the line from this ship to the target.
        /// </summary>
        private float CalcTargetTransverseVelocity(ILBSpaceTarget target)
        {
            var from = m_ownerShip.GetLocation();
            var to = target.GetLocation();
            var velocity = target.GetTargetVelocity();
            double dx = to.x - from.x, dy = to.y - from.y, dz = to.z - from.z;
            double vx = velocity.x, vy = velocity.y, vz = velocity.z;
            double length = Math.Sqrt(dx * dx + dy * dy + dz * dz);
            if (length < 1e-6)
            {
                return (float)Math.Sqrt(vx * vx + vy * vy + vz * vz);
            }
            dx /= length;
            dy /= length;
            dz /= length;
            double along = vx * dx + vy * dy + vz * dz;
            double tx = vx - along * dx, ty = vy - along * dy, tz = vz - along * dz;
            return (float)Math.Sqrt(tx * tx + ty * ty + tz * tz);
        }

        /// <summary>
        /// Adds the ammo checks to the base checks: no launch during a reload (-611) or with an
        /// empty clip (-612); then the launch must be paid in fuel (player flagship) or energy.
        /// </summary>
        public override bool IsReadyForLaunch(out int errCode)
        {
            if (!base.IsReadyForLaunch(out errCode))
            {
                return false;
            }
            if (HasWeaponAmmoLogic())
            {
                if (m_reloadAmmoEndTime.HasValue)
                {
                    errCode = ErrorCode.ErrCodeWeaponLaunchOnReloadAmmo;
                    return false;
                }
                if (GetAmmoCount() <= 0)
                {
                    errCode = ErrorCode.ErrCodeWeaponLaunchNotEnoughAmmo;
                    return false;
                }
            }
            if (IsPlayerFlagShipWeaponEquipGroup())
            {
                if (CalcLaunchFuelCost() > ((ILBInSpaceFlagShip)m_ownerShip).GetLBFlagShipBasicInfo().GetCurrFuel())
                {
                    errCode = -3025;
                    return false;
                }
            }
            else if (CalcLaunchEnergyCost() > m_ownerShip.GetLBBasicCtx().GetCurrEnergy())
            {
                errCode = ErrorCode.ErrCodeWeaponEquipLaunchNotEnoughEnergy;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ends a running reload once its time has come.
        /// </summary>
        public override void Tick(uint currTime)
        {
            base.Tick(currTime);
            if (m_reloadAmmoEndTime.HasValue && currTime >= m_reloadAmmoEndTime.Value)
            {
                if (OnReloadAmmoCDEnd())
                {
                    m_reloadAmmoEndTime = null;
                }
            }
        }

        /// <summary>
        /// Starts a reload at startTime; the client takes the start from the server.
        /// </summary>
        protected virtual bool TryStartReloadAmmo(uint startTime)
        {
            if (!HasWeaponAmmoLogic() || m_reloadAmmoEndTime.HasValue)
            {
                return false;
            }
            m_reloadAmmoEndTime = startTime + (uint)CalcReloadAmmoCD();
            return true;
        }

        /// <summary>
        /// Called when the reload time is up; true ends the reload.
        /// </summary>
        protected virtual bool OnReloadAmmoCDEnd()
        {
            return true;
        }

        /// <summary>
        /// Loads ammo into the slot group and takes the group's view of it from there.
        /// </summary>
        public virtual bool ReloadAmmo(int itemConfigId, StoreItemType itemType, int count)
        {
            if (!m_staticGroup.ReloadAmmo(itemConfigId, itemType, count))
            {
                return false;
            }
            m_ammoInfo = m_staticGroup.GetAmmoInfo();
            m_reloadAmmoEndTime = null;
            return true;
        }

        public virtual bool UnloadAmmo()
        {
            if (!m_staticGroup.UnloadAmmo())
            {
                return false;
            }
            m_ammoInfo = m_staticGroup.GetAmmoInfo();
            m_reloadAmmoEndTime = null;
            return true;
        }
    }
}

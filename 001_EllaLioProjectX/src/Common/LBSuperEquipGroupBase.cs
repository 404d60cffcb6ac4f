using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A flagship's super equip: like a super weapon it fills with energy over time and launches
    /// once full, but it works through its function (bufs, shields, blinks...) rather than
    /// weapon damage. What it does at each driving license level comes from the running info
    /// chosen for the captain's license.
    /// </summary>
    [Serializable]
    public abstract class LBSuperEquipGroupBase : LBSuperWeaponEquipGroupBase
    {
        protected ConfigDataShipSuperEquipInfo m_confInfo;
        protected ConfigDataShipSuperEquipRunningInfo m_runningInfo;

        protected LBSuperEquipGroupBase(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
            m_confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipSuperEquipInfo(ownerShip.GetShipConfInfo().SuperEquipId);
            m_runningInfo = GetRunningInfoByDrivingLicenseLevel(m_confInfo, ownerShip.GetLBCaptain().GetDrivingLicenseLevel());
        }

        /// <summary>
        /// License level 1 takes the first entry of the license list; no license, or a level past
        /// the list, takes the default running info.
        /// </summary>
        private static ConfigDataShipSuperEquipRunningInfo GetRunningInfoByDrivingLicenseLevel(ConfigDataShipSuperEquipInfo confInfo, int? licenseLevel)
        {
            if (confInfo == null)
            {
                return null;
            }
            int runningId = confInfo.DefaultSuperEquipRunningId;
            if (licenseLevel.HasValue && licenseLevel.Value > 0 && licenseLevel.Value <= confInfo.DrivingLicenseSuperEquipRunningInfoList.Count)
            {
                runningId = confInfo.DrivingLicenseSuperEquipRunningInfoList[licenseLevel.Value - 1];
            }
            return ConfigDataHelper.ConfigDataLoader.GetConfigDataShipSuperEquipRunningInfo(runningId);
        }

        /// <summary>
        /// Applies a launch the server decided; a dead owner ignores it and returns false. A super
        /// equip is paid for with its own energy bar, which the launch empties; then the launch is
        /// followed as StartSyncLaunch says.
        /// </summary>
        protected bool ApplySyncLaunch(LBSpaceProcess process, ILBSpaceTarget launchTarget, Action onLaunch)
        {
            if (m_ownerShip.IsDead())
            {
                return false;
            }
            ClearEnergy();
            StartSyncLaunch(process, launchTarget, onLaunch);
            return true;
        }

        public ConfigDataShipSuperEquipInfo GetConfInfo()
        {
            return m_confInfo;
        }

        public ConfigDataShipSuperEquipRunningInfo GetConfigRuningInfo()
        {
            return m_runningInfo;
        }

        public SuperEquipFunctionType GetFunctionType()
        {
            return m_confInfo.FunctionType;
        }

        public override bool IsSuperWeapon()
        {
            return false;
        }

        public override bool IsSuperEquip()
        {
            return true;
        }

        public override bool CanMakeDamage()
        {
            return false;
        }

        protected override float GetConfMwEnergyNeed()
        {
            return m_confInfo.MWEnergyNeed;
        }

        protected override float GetConfMwEnergyGrow()
        {
            return m_confInfo.MWEnergyGrow;
        }

        protected override uint CalcChargeTime()
        {
            return (uint)m_confInfo.ChargeTime;
        }

        protected override float CalcFireRangeMax()
        {
            return m_confInfo.RangMax;
        }

        /// <summary>
        /// A super equip needs no wave or group cooldown of its own: its energy is its cooldown.
        /// </summary>
        protected override uint CalcWaveCD()
        {
            return 0;
        }

        public override uint CalcGroupCD()
        {
            return 0;
        }

        public override float CalcLaunchFuelCost()
        {
            return 0f;
        }

        /// <summary>
        /// Equips that need a target are ready only when one can be found in range; the others
        /// only need a live owner.
        /// </summary>
        protected override bool HasAvailableTarget(out int errCode)
        {
            errCode = 0;
            if (!IsNeedTargetOnLaunch())
            {
                return true;
            }
            bool isPVPEnable = m_ownerShip.GetLBScene().IsPVPEnable(out errCode);
            return m_ownerShip.GetLBTargetSelect().IsExistAttackableEnemy(CalcFireRangeMax(), isPVPEnable, IsHostile());
        }

        protected override bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId, out float result)
        {
            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4SuperEquip(this, m_confInfo, propertiesId, m_runningInfo, out result);
        }

        /// <summary>
        /// A super equip carries no ammo.
        /// </summary>
        protected override bool GetPropertyFromConfigData4Ammo(PropertiesId propertiesId, out float result)
        {
            result = 0f;
            return false;
        }
    }
}

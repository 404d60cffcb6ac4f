using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super missile battery: applies the synced launch, fires each missile at
    /// the target the launch allotted to it and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperWeaponGroupMissileClient : LBSuperWeaponGroupClientBase<LBSuperWeaponGroupMissileClient, LBSpaceProcessSuperMissileLaunch, LBSpaceProcessBulletFly>, ILBSpaceProcessWeaponLaunchSource, ILBSpaceProcessSource
    {
        public LBSuperWeaponGroupMissileClient(ILBInSpaceShip ownerShip)
            : base(ownerShip, LBSpaceProcessType.SuperMissileLaunch, PropertiesId.PropertiesId_MissileCD4NextWave_Final, PropertiesId.PropertiesId_MissileCritical_Final, PropertiesId.PropertiesId_MissileDamage_Final, PropertiesId.PropertiesId_MissileCriticalDamageRatio_Final, PropertiesId.PropertiesId_MissileAmmoHeatDamageOccupancy_Base, PropertiesId.PropertiesId_MissileAmmoKineticDamageOccupancy_Base, PropertiesId.PropertiesId_MissileMaxFireRange_Final, PropertiesId.PropertiesId_MissileFireCtrlAccuracy_Final)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessSuperMissileLaunch process)
        {
            return ApplySyncLaunch(process);
        }

        /// <summary>
        /// Fires one unit as a bullet flight with the hit and critical rolled for it at launch.
        /// A dead owner cancels the launch; a missile whose own target is gone is skipped.
        /// </summary>
        public override void OnProcessUnitFire(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex)
        {
            LBSpaceProcessSuperMissileLaunch launchProcess = GetLaunchToFireUnit(process, false);
            if (launchProcess == null)
            {
                return;
            }
            LBProcessSingleMissileUnitLaunchInfo unitLaunchInfo = launchProcess.GetBulletInfoByIndex(unitIndex) as LBProcessSingleMissileUnitLaunchInfo;
            if (unitLaunchInfo == null)
            {
                return;
            }
            // Every missile flies at the target the launch allotted to its unit.
            ILBSpaceTarget destTarget = unitLaunchInfo.GetDestTarget() ?? launchProcess.GetDestTarget();
            if (!IsTargetValidInWave(destTarget))
            {
                return;
            }
            LBSpaceProcessBulletFly bulletFlyProcess = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessBulletFly>();
            bulletFlyProcess.Initilize(unitLaunchInfo.LaunchTimeAbs, LBSpaceProcess.AllocInstanceId(), launchProcess.GetSrcTarget(), destTarget, unitLaunchInfo.Index, null, ShipEquipSlotType.ShipEquipSlotType_Super, 0);
            bulletFlyProcess.SetSourceWeaponCategory(GetWeaponCategory());
            bulletFlyProcess.SetBulletDamage(unitLaunchInfo.GetHit(), unitLaunchInfo.GetCritical(), unitLaunchInfo.GetDamageInfo() ?? launchProcess.GetDamageInfo(), null);
            bulletFlyProcess.SetBulletFlyTime(unitLaunchInfo.GetBulletFlyTime());
            m_ownerShip.GetSpaceCtx().RegistProcess(bulletFlyProcess);
            FireEventOnUnitFire(launchProcess, bulletFlyProcess, unitIndex);
        }

        /// <summary>
        /// The super weapon config and the ammo it names both feed the missile base properties.
        /// </summary>
        protected override bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId, out float result)
        {
            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4SuperMissileWeapon(m_confInfo, propertiesId, out result);
        }
    }
}

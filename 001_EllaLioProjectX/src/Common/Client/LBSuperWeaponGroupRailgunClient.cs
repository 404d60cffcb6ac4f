using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super railgun: applies the synced launch, sends out one piercing shell
    /// per unit (it hits the main target and the extra targets behind it) and relays the process
    /// callbacks to listeners.
    /// </summary>
    public class LBSuperWeaponGroupRailgunClient : LBSuperWeaponGroupClientBase<LBSuperWeaponGroupRailgunClient, LBSpaceProcessSuperRailgunLaunch, LBSpaceProcessSuperRailgunBulletFly>, ILBSpaceProcessWeaponLaunchSource, ILBSpaceProcessSource
    {
        public LBSuperWeaponGroupRailgunClient(ILBInSpaceShip ownerShip)
            : base(ownerShip, LBSpaceProcessType.SuperRailgunLaunch, PropertiesId.PropertiesId_RailgunCD4NextWave_Final, PropertiesId.PropertiesId_RailgunCritical_Final, PropertiesId.PropertiesId_RailgunDamage_Final, PropertiesId.PropertiesId_RailgunCriticalDamageRatio_Final, PropertiesId.PropertiesId_RailgunAmmoHeatDamageOccupancy_Base, PropertiesId.PropertiesId_RailgunAmmoKineticDamageOccupancy_Base, PropertiesId.PropertiesId_RailgunMaxFireRange_Final, PropertiesId.PropertiesId_RailgunFireCtrlAccuracy_Final)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessSuperRailgunLaunch process)
        {
            return ApplySyncLaunch(process);
        }

        /// <summary>
        /// Fires one shell: a dead owner or a target no longer valid cancels the launch instead.
        /// The shell carries the launch's damage for the main target and for the extra targets.
        /// </summary>
        public override void OnProcessUnitFire(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex)
        {
            LBSpaceProcessSuperRailgunLaunch launchProcess = GetLaunchToFireUnit(process, true);
            if (launchProcess == null)
            {
                return;
            }
            LBProcessSingleUnitLaunchInfo unitLaunchInfo = launchProcess.GetBulletInfoByIndex(unitIndex);
            if (unitLaunchInfo == null)
            {
                return;
            }
            LBSpaceProcessSuperRailgunBulletFly bulletFlyProcess = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessSuperRailgunBulletFly>();
            bulletFlyProcess.Initilize(unitLaunchInfo.LaunchTimeAbs, LBSpaceProcess.AllocInstanceId(), launchProcess.GetSrcTarget(), launchProcess.GetDestTarget(), unitIndex, null);
            bulletFlyProcess.SetBulletDamageForMainTarget(unitLaunchInfo.GetCritical(), launchProcess.GetDamageInfo());
            if (launchProcess.GetExtraHitTarget() != null)
            {
                bulletFlyProcess.SetExtraBulletHitTarget(launchProcess.GetExtraHitTarget());
                bulletFlyProcess.SetBulletDamageForExtraTargets(launchProcess.GetDamageInfoForExtraTargets());
            }
            bulletFlyProcess.SetBulletFlyTime(launchProcess.GetBulletFlyTime());
            m_ownerShip.GetSpaceCtx().RegistProcess(bulletFlyProcess);
            FireEventOnUnitFire(launchProcess, bulletFlyProcess, unitIndex);
        }

        protected override float CalcHitRateFinal(ILBSpaceTarget target)
        {
            // A super weapon shot has no per-target volume ratio, so the final hit property is
            // taken as it is.
            return Formula.CalcRailgunPlasmaCannonHitWithTarget(CalcPropertiesById(PropertiesId.PropertiesId_RailgunHit_Final), 1f);
        }

        /// <summary>
        /// The super weapon config and the ammo it names both feed the railgun base properties.
        /// </summary>
        protected override bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId, out float result)
        {
            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4SuperRailgunWeapon(m_confInfo, propertiesId, out result);
        }
    }
}

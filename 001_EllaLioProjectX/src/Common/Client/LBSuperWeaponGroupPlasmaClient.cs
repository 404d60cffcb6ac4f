using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super plasma cannon: applies the synced launch, fires its units as
    /// bullet flights and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperWeaponGroupPlasmaClient : LBSuperWeaponGroupClientBase<LBSuperWeaponGroupPlasmaClient, LBSpaceProcessSuperWeaponLaunchBase, LBSpaceProcessBulletFly>, ILBSpaceProcessWeaponLaunchSource, ILBSpaceProcessSource
    {
        public LBSuperWeaponGroupPlasmaClient(ILBInSpaceShip ownerShip)
            : base(ownerShip, LBSpaceProcessType.SuperPlasmaLaunch, PropertiesId.PropertiesId_PlasmaCD4NextWave_Final, PropertiesId.PropertiesId_PlasmaCritical_Final, PropertiesId.PropertiesId_PlasmaDamage_Final, PropertiesId.PropertiesId_PlasmaCriticalDamageRatio_Final, PropertiesId.PropertiesId_PlasmaAmmoHeatDamageOccupancy_Base, PropertiesId.PropertiesId_PlasmaAmmoKineticDamageOccupancy_Base, PropertiesId.PropertiesId_PlasmaMaxFireRange_Final, PropertiesId.PropertiesId_PlasmaFireCtrlAccuracy_Final)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessSuperPlasmaLaunch process)
        {
            return ApplySyncLaunch(process);
        }

        /// <summary>
        /// Fires one unit as a bullet flight with the hit and critical rolled for it at launch.
        /// A dead owner or a target no longer valid cancels the launch instead.
        /// </summary>
        public override void OnProcessUnitFire(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex)
        {
            LBSpaceProcessSuperWeaponLaunchBase launchProcess = GetLaunchToFireUnit(process, true);
            if (launchProcess == null)
            {
                return;
            }
            LBProcessSingleUnitLaunchInfo unitLaunchInfo = launchProcess.GetBulletInfoByIndex(unitIndex);
            if (unitLaunchInfo == null)
            {
                return;
            }
            LBSpaceProcessBulletFly bulletFlyProcess = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessBulletFly>();
            bulletFlyProcess.Initilize(unitLaunchInfo.LaunchTimeAbs, LBSpaceProcess.AllocInstanceId(), launchProcess.GetSrcTarget(), launchProcess.GetDestTarget(), unitLaunchInfo.Index, null, ShipEquipSlotType.ShipEquipSlotType_Super, 0);
            bulletFlyProcess.SetSourceWeaponCategory(GetWeaponCategory());
            bulletFlyProcess.SetBulletDamage(unitLaunchInfo.GetHit(), unitLaunchInfo.GetCritical(), launchProcess.GetDamageInfo(), null);
            bulletFlyProcess.SetBulletFlyTime(launchProcess.GetBulletFlyTime());
            m_ownerShip.GetSpaceCtx().RegistProcess(bulletFlyProcess);
            FireEventOnUnitFire(launchProcess, bulletFlyProcess, unitIndex);
        }

        protected override float CalcHitRateFinal(ILBSpaceTarget target)
        {
            // A super weapon shot has no per-target volume ratio, so the final hit property is
            // taken as it is.
            return Formula.CalcRailgunPlasmaCannonHitWithTarget(CalcPropertiesById(PropertiesId.PropertiesId_PlasmaHit_Final), 1f);
        }

        /// <summary>
        /// The super weapon config and the ammo it names both feed the plasma base properties.
        /// </summary>
        protected override bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId, out float result)
        {
            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4SuperPlasmaWeapon(m_confInfo, propertiesId, out result);
        }
    }
}

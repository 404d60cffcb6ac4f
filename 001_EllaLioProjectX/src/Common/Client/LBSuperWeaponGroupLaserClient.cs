using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super laser: applies the synced launch, opens one beam per unit (the
    /// beam pierces to extra targets) and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperWeaponGroupLaserClient : LBSuperWeaponGroupClientBase<LBSuperWeaponGroupLaserClient, LBSpaceProcessSuperLaserLaunch, LBSpaceProcessSuperLaserSingleFire>, ILBSpaceProcessLaserLaunchSource, ILBSpaceProcessWeaponLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBSuperWeaponGroupLaserClient, LBSpaceProcessSuperLaserSingleFire> EventOnSingleFireCancel;

        public LBSuperWeaponGroupLaserClient(ILBInSpaceShip ownerShip)
            : base(ownerShip, LBSpaceProcessType.SuperLaserLaunch, PropertiesId.PropertiesId_LaserCD4NextWave_Final, PropertiesId.PropertiesId_LaserCritical_Final, PropertiesId.PropertiesId_LaserDamage_Final, PropertiesId.PropertiesId_LaserCriticalDamageRatio_Final, PropertiesId.PropertiesId_LaserAmmoHeatDamageOccupancy_Base, PropertiesId.PropertiesId_LaserAmmoKineticDamageOccupancy_Base, PropertiesId.PropertiesId_LaserMaxFireRange_Final, PropertiesId.PropertiesId_LaserFireCtrlAccuracy_Final)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessSuperLaserLaunch process)
        {
            return ApplySyncLaunch(process);
        }

        /// <summary>
        /// Starts one beam: a dead owner or a target no longer valid cancels the launch instead.
        /// The beam takes the launch's damage, its three attack phase ends and its critical rate,
        /// and the extra targets the launch pierces.
        /// </summary>
        public override void OnProcessUnitFire(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex)
        {
            LBSpaceProcessSuperLaserLaunch launchProcess = GetLaunchToFireUnit(process, true);
            if (launchProcess == null)
            {
                return;
            }
            LBProcessSingleUnitLaunchInfo unitLaunchInfo = launchProcess.GetBulletInfoByIndex(unitIndex);
            uint unitLaunchTime = unitLaunchInfo != null ? unitLaunchInfo.LaunchTimeAbs : m_ownerShip.GetSpaceCtx().GetCurrTime();
            LBSpaceProcessSuperLaserSingleFire singleFireProcess = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessSuperLaserSingleFire>();
            singleFireProcess.Initilize(unitIndex, unitLaunchTime, LBSpaceProcess.AllocInstanceId(), launchProcess.GetSrcTarget(), launchProcess.GetDestTarget(), this);
            singleFireProcess.SetDamage(launchProcess.GetDamageInfo());
            singleFireProcess.SetAttackTime(launchProcess.GetT1EndTime(), launchProcess.GetT2EndTime(), launchProcess.GetT3EndTime());
            singleFireProcess.SetCriticalRate(launchProcess.GetCriticalRateFinal());
            singleFireProcess.SetExtraBulletHitTarget(launchProcess.GetExtraBulletHitTarget(), launchProcess.GetDamageInfoForExtraTargets());
            m_ownerShip.GetLBProcessContainer().RegistProcess(singleFireProcess);
            m_processingList.Add(singleFireProcess);
            FireEventOnUnitFire(launchProcess, singleFireProcess, unitIndex);
        }

        /// <summary>
        /// One beam tick: the main target and every extra target still valid take the beam's
        /// damage. The damage itself is settled by the server; the client shows the hits.
        /// </summary>
        public void OnProcessUnitFireOnHit(LBSpaceProcessLaserSingleFire process, uint processTime)
        {
            ILBSpaceTarget destTarget = process.GetDestTarget();
            if (!IsTargetValidInWave(destTarget))
            {
                CancelProcess(process);
                return;
            }
            destTarget.OnHitByLaser(process.GetSrcTarget(), ShipEquipSlotType.ShipEquipSlotType_Super, 0, false, 0f, process.GetDamageInfo(), process);
            LBSpaceProcessSuperLaserSingleFire superProcess = process as LBSpaceProcessSuperLaserSingleFire;
            if (superProcess == null || superProcess.GetExtraBulletHitTarget() == null)
            {
                return;
            }
            var extraTargets = superProcess.GetExtraBulletHitTarget();
            var extraDamages = superProcess.GetDamageInfoForExtraTargets();
            for (int i = 0; i < extraTargets.Count; i++)
            {
                if (!IsTargetValidInWave(extraTargets[i]))
                {
                    continue;
                }
                LBBulletDamageInfo damageInfo = (extraDamages != null && i < extraDamages.Count) ? extraDamages[i] : process.GetDamageInfo();
                extraTargets[i].OnHitByLaser(process.GetSrcTarget(), ShipEquipSlotType.ShipEquipSlotType_Super, 0, false, 0f, damageInfo, process);
            }
        }

        /// <summary>
        /// A cancelled launch ends the cycle as cancelled; a cancelled beam is reported on its own.
        /// </summary>
        public override void OnProcessCancel(LBSpaceProcess process)
        {
            base.OnProcessCancel(process);
            if (process.GetProcessType() == LBSpaceProcessType.SuperLaserSingleFire)
            {
                if (EventOnSingleFireCancel != null)
                {
                    EventOnSingleFireCancel(this, process as LBSpaceProcessSuperLaserSingleFire);
                }
            }
        }

        /// <summary>
        /// The super weapon config and the ammo it names both feed the laser base properties.
        /// </summary>
        protected override bool GetLocalPropertyFromConfigData4WeaponEquip(PropertiesId propertiesId, out float result)
        {
            return WeaponEquipConfigPropertiesHelper.GetLocalPropertyFromConfigData4SuperLaserWeapon(m_confInfo, propertiesId, out result);
        }
    }
}

/*
 * Client-side laser weapon group that applies server-synced launch and reload events to local ship
 * state and turns process callbacks into events. OnSyncEventLaunch deducts ammo, sets the group
 * cooldown, charges fuel or energy, registers the launch process with the ship's process container
 * and tracks it in m_processingList. The process then calls back OnProcessUnitStartCharge and
 * OnProcessUnitFire, and each single fire calls OnProcessUnitFireOnHit. OnProcessEnd or
 * OnProcessCancel removes the process from the list and may close the cycle. Reloading is split
 * into a start call that records the end time and an end call that applies the reloaded item.
 */
namespace EllaLio.ProjectX.Common.Client
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ConfigData;
    using EllaLio.Utils;
    using System;

    public class LBWeaponGroupLaserClient : LBWeaponGroupLaserBase, ILBSpaceProcessLaserLaunchSource, ILBSpaceProcessWeaponLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBWeaponGroupLaserClient, LBSpaceProcessLaserLaunch> EventOnLaunchCancel;

        public event Action<LBWeaponGroupLaserClient, LBSpaceProcessLaserSingleFire> EventOnSingleFireCancel;

        public event Action<LBWeaponGroupLaserClient, LBSpaceProcessLaserLaunch, ushort> EventOnUnitStartCharge;

        public event Action<LBWeaponGroupLaserClient, LBSpaceProcessLaserLaunch, LBSpaceProcessLaserSingleFire, ushort> EventOnUnitFire;

        public event Action<LBWeaponGroupBase> EventOnReloadAmmoStart;

        public event Action<LBWeaponGroupBase, ItemInfo> EventOnReloadAmmoEnd;

        public event Action<LBInSpaceWeaponEquipGroupBase, LBSpaceProcessWeaponLaunchBase> EventOnWeaponLaunch;

        public LBWeaponGroupLaserClient(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup) : base(ownerShip, staticSlotGroup)
        {
        }

        /// <summary>
        /// Ammo is deducted even when the owner ship is dead. In that case the method returns false
        /// without setting the cooldown, paying costs, registering the process or raising any
        /// event.
        /// </summary>
        public bool OnSyncEventLaunch(LBSpaceProcessLaserLaunch process, uint groupCDEndTime)
        {
            if (base.HasWeaponAmmoLogic())
            {
                // Math.Min caps the deduction at the ammo left, so the count never drops below
                // zero. For example, with 3 rounds and a launch count of 5, it subtracts 3 and the
                // count ends at 0.
                base.m_ammoInfo.m_ammoCount = base.m_ammoInfo.m_ammoCount - Math.Min(base.m_ammoInfo.m_ammoCount, process.GetLaunchCount());
            }
            if (base.m_ownerShip.IsDead())
            {
                return false;
            }
            base.m_readyForLaunchTime = groupCDEndTime;
            // Player flagship groups pay the launch in fuel. Every other group pays in the ship's
            // current energy. Both costs are negated so that they are applied as decreases.
            if (base.IsPlayerFlagShipWeaponEquipGroup())
            {
                ((ILBInSpaceFlagShip) base.m_ownerShip).GetLBFlagShipBasicInfo().ChangeFuel(-process.GetCostFuel());
            }
            else
            {
                base.m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(-process.GetCostEnergy(), true);
            }
            // Registering the process lets the container drive its callbacks. Adding it to
            // m_processingList pairs with the removal in OnProcessEnd and OnProcessCancel.
            base.m_ownerShip.GetLBProcessContainer().RegistProcess(process);
            base.m_processingList.Add(process);
            base.FireEventOnLaunch2Target(this, process.GetDestTarget());
            if (this.EventOnWeaponLaunch != null)
            {
                this.EventOnWeaponLaunch(this, process);
            }
            base.FireEventOnLaynchCycleStart(this);
            return true;
        }

        public void OnSyncEventReloadAmmoStart(uint startTime)
        {
            if (base.HasWeaponAmmoLogic())
            {
                // The start event is raised only when TryStartReloadAmmo succeeds. In this class
                // it always returns true.
                if (this.TryStartReloadAmmo(startTime))
                {
                    if (this.EventOnReloadAmmoStart != null)
                    {
                        this.EventOnReloadAmmoStart(this);
                    }
                }
            }
        }

        public void OnSyncEventReloadAmmoEnd(ItemInfo reloadAmmoItemInfo)
        {
            if (base.HasWeaponAmmoLogic())
            {
                // The pending reload end time is cleared before the item is applied, whether or
                // not the reload succeeds.
                base.m_reloadAmmoEndTime = null;
                LogicBlockShipCompInSpaceWeaponEquipClient cclient = base.m_ownerShip.GetLBInSpaceWeaponEquip() as LogicBlockShipCompInSpaceWeaponEquipClient;
                bool flag = false;
                // Only player ships move ammo through ReloadAmmoImpl, and its out count is
                // ignored. For other ships the reload counts as successful, so the end event is
                // raised directly.
                if (base.m_ownerShip.IsPlayerShip())
                {
                    int num;
                    flag = cclient.ReloadAmmoImpl(this, reloadAmmoItemInfo.m_type, reloadAmmoItemInfo.m_configId, reloadAmmoItemInfo.m_count, out num);
                }
                else
                {
                    flag = true;
                }
                if (flag && (this.EventOnReloadAmmoEnd != null))
                {
                    this.EventOnReloadAmmoEnd(this, reloadAmmoItemInfo);
                }
            }
        }

        public override float GetWeaponTransverseVelocity() => 
            ((float) base.CalcPropertiesById(PropertiesId.PropertiesId_LaserTransverseVelocity_Final, null));

        protected override bool TryStartReloadAmmo(uint startTime)
        {
            // The end time is the start time plus the reload cooldown. For example, a start of
            // 1000 and a cooldown of 3000 give an end of 4000.
            base.m_reloadAmmoEndTime = new uint?(startTime + ((uint) base.CalcReloadAmmoCD()));
            return true;
        }

        /// <summary>
        /// The reload cooldown end is always reported as handled.
        /// </summary>
        protected override bool OnReloadAmmoCDEnd() => 
            true;

        protected override LBSpaceProcessLaserSingleFire CreateProcess(ushort unitIndex, LBSpaceProcessLaserLaunch laserLaunchProcess, uint unitLaunchTime)
        {
            LBSpaceProcessLaserSingleFire process = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessLaserSingleFire>();
            // Each single fire gets a freshly allocated instance id. It takes its source and
            // target from the parent launch, and this group as its owner, so later callbacks come
            // back here.
            process.Initilize(unitIndex, unitLaunchTime, LBSpaceProcess.AllocInstanceId(), LBSpaceProcessType.LaserSingleFire, laserLaunchProcess.GetSrcTarget(), laserLaunchProcess.GetDestTarget(), this);
            return process;
        }

        public uint GetGroupCD() => 
            (base.CalcGroupCD());

        public void OnProcessUnitFireOnHit(LBSpaceProcessLaserSingleFire process, uint processTime)
        {
            ILBSpaceTarget destTarget = process.GetDestTarget();
            // If the target is no longer valid in the wave, the single fire is cancelled and no
            // damage is applied.
            if (!base.IsTargetValidInWave(destTarget))
            {
                base.CancelProcess(process);
            }
            else
            {
                // The hit carries this group's slot type and group index along with the process's
                // damage info.
                destTarget.OnHitByLaser(process.GetSrcTarget(), base.m_staticGroup.GetSlotType(), base.m_staticGroup.GetGroupIndex(), false, 0f, process.GetDamageInfo(), process);
            }
        }

        public void OnProcessUnitStartCharge(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex)
        {
            if (this.EventOnUnitStartCharge != null)
            {
                this.EventOnUnitStartCharge(this, process as LBSpaceProcessLaserLaunch, unitIndex);
            }
        }

        public void OnProcessUnitFire(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex)
        {
            LBSpaceProcessLaserSingleFire fire;
            base.OnProcessUnitFire(process, unitIndex, out fire);
            // The base call can leave fire null. The unit-fire event is raised only when a
            // single-fire process was actually produced.
            if ((fire != null) && (this.EventOnUnitFire != null))
            {
                this.EventOnUnitFire(this, process as LBSpaceProcessLaserLaunch, fire, unitIndex);
            }
        }

        public void OnProcessEnd(LBSpaceProcess process)
        {
            base.m_processingList.Remove(process);
            // When a launch ends, the launch cycle closes. A single fire signals that all fires
            // ended only if it is the last unit. For example, with a total fire count of 4, only
            // unit index 3 triggers it.
            if (process.GetProcessType() == LBSpaceProcessType.LaserLaunch)
            {
                base.FireEventOnLaunchCycleEnd(this, false);
            }
            else if (process.GetProcessType() == LBSpaceProcessType.LaserSingleFire)
            {
                LBSpaceProcessLaserSingleFire fire = (LBSpaceProcessLaserSingleFire) process;
                if (fire.GetUnitFireIndex() == (base.GetTotalFireCount() - 1))
                {
                    base.FireEventOnAllLaserSingleFireEnd(false);
                }
            }
        }

        public void OnProcessCancel(LBSpaceProcess process)
        {
            // This mirrors OnProcessEnd, but raises the matching cancel event first, before the
            // cycle-end or all-fired signal.
            base.m_processingList.Remove(process);
            if (process.GetProcessType() == LBSpaceProcessType.LaserLaunch)
            {
                if (this.EventOnLaunchCancel != null)
                {
                    this.EventOnLaunchCancel(this, process as LBSpaceProcessLaserLaunch);
                }
                base.FireEventOnLaunchCycleEnd(this, false);
            }
            else if (process.GetProcessType() == LBSpaceProcessType.LaserSingleFire)
            {
                LBSpaceProcessLaserSingleFire fire = (LBSpaceProcessLaserSingleFire) process;
                if (this.EventOnSingleFireCancel != null)
                {
                    this.EventOnSingleFireCancel(this, fire);
                }
                if (fire.GetUnitFireIndex() == (base.GetTotalFireCount() - 1))
                {
                    base.FireEventOnAllLaserSingleFireEnd(false);
                }
            }
        }
    }
}

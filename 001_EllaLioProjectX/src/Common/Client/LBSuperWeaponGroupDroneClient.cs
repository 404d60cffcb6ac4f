/*
 * Client-side drone fighter super weapon group: it takes synced fighter launch processes, hands
 * each to the owner ship's process container, and tracks them in the processing list. It then
 * relays the drone and unit callbacks of those processes to listeners as C# events. A launch sync
 * starts a launch cycle, and the end or cancel of a fighter launch process ends it, with cancel
 * passed as true. A fighter firing on a target that is no longer valid in the wave makes the
 * process recall its drones instead of hitting.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBSuperWeaponGroupDroneClient : LBSuperWeaponGroupDroneBase, ILBSpaceProcessDroneLaunchSource, ILBSpaceProcessWeaponLaunchSource, ILBSpaceProcessSource
    {
        public List<LBSpaceProcessDroneFighterLaunch> m_waitForLaunchProcessList;

        public LBSuperWeaponGroupDroneClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
            this.m_waitForLaunchProcessList = new List<LBSpaceProcessDroneFighterLaunch>();
        }

        /// <summary>
        /// Returns false and changes nothing if the owner ship is dead. Otherwise energy is cleared
        /// once per sync, not once per process. An empty list still clears energy, raises
        /// EventOnDroneFighterLaunch with that empty list, and starts a cycle.
        /// </summary>
        public bool OnSyncEventFighterLaunch(List<LBSpaceProcessDroneFighterLaunch> processList)
        {
            if (this.m_ownerShip.IsDead())
            {
                return false;
            }

            this.ClearEnergy();
            foreach (LBSpaceProcessDroneFighterLaunch process in processList)
            {
                // Each process is registered with the ship's container and also added to
                // m_processingList, so OnProcessEnd can remove it later.
                this.m_ownerShip.GetLBProcessContainer().RegistProcess(process);
                this.m_processingList.Add(process);
                // One launch-to-target event is raised per process. For example, three processes
                // give three target events but only one cycle start below.
                this.FireEventOnLaunch2Target(this, process.GetDestTarget());
            }

            if (this.EventOnDroneFighterLaunch != null)
            {
                this.EventOnDroneFighterLaunch(processList);
            }

            this.FireEventOnLaynchCycleStart(this);
            return true;
        }

        public void OnProcessDroneSelfExplode(LBSpaceProcessDroneLaunchBase process)
        {
            if (this.EventOnDroneSelfExplode != null)
            {
                // The `as` cast passes null to listeners if the process is not a fighter launch.
                this.EventOnDroneSelfExplode(process as LBSpaceProcessDroneFighterLaunch);
            }
        }

        public void OnProcessDroneStateChange(LBSpaceProcessDroneLaunchBase process)
        {
            if (this.EventOnDroneStateChange != null)
            {
                this.EventOnDroneStateChange(process as LBSpaceProcessDroneFighterLaunch);
            }
        }

        public void OnProcessDroneReturn(LBSpaceProcessDroneLaunchBase process)
        {
            if (this.EventOnDroneFlyReturnFinished != null)
            {
                this.EventOnDroneFlyReturnFinished(process as LBSpaceProcessDroneFighterLaunch);
            }
        }

        public void OnProcessDroneFighterFire(LBSpaceProcessDroneLaunchBase process, int droneIndex)
        {
            ILBSpaceTarget destTarget = process.GetDestTarget();
            // If the target is invalid, the drones are returned at the current space time, and
            // neither a hit nor EventOnDroneFighterFire happens.
            if (!base.IsTargetValidInWave(destTarget))
            {
                process.ReturnDrones(this.m_ownerShip.GetSpaceCtx().GetCurrTime());
            }
            else
            {
                // The hit is reported with the super equip slot type, the process and the firing
                // drone's index.
                destTarget.OnHitByDrone(process.GetSrcTarget(), ShipEquipSlotType.ShipEquipSlotType_Super, 0, false, false, null, process, droneIndex);
                if (this.EventOnDroneFighterFire != null)
                {
                    this.EventOnDroneFighterFire(process as LBSpaceProcessDroneFighterLaunch, droneIndex);
                }
            }
        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool OnProcessDroneHitByDefender(LBSpaceProcessDroneLaunchBase process, LBSpaceProcessDroneDefenderLaunch defenderProcess, LBSpaceProcessDroneDefenderLaunch.AttackChance chance) => 
            false;

        public void OnProcessUnitStartCharge(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex)
        {
            if (this.EventOnUnitStartCharge != null)
            {
                this.EventOnUnitStartCharge(this, process as LBSpaceProcessDroneFighterLaunch, unitIndex);
            }
        }

        public void OnProcessUnitFire(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex)
        {
            // The base handling runs before listeners are told of the fire.
            base.OnProcessUnitFire(process as LBSpaceProcessDroneLaunchBase, unitIndex);
            if (this.EventOnUnitFire != null)
            {
                this.EventOnUnitFire(this, process as LBSpaceProcessDroneFighterLaunch, unitIndex);
            }
        }

        public void OnProcessEnd(LBSpaceProcess process)
        {
            // The process is removed for any process type, but only a fighter launch ends the
            // cycle, with the cancelled flag set to false.
            this.m_processingList.Remove(process);
            if (process.GetProcessType() == LBSpaceProcessType.DroneFighterLaunch)
            {
                this.FireEventOnLaunchCycleEnd(this, false);
            }
        }

        public void OnProcessCancel(LBSpaceProcess process)
        {
            // Ending a fighter launch through cancel passes true, which is how it differs from a
            // normal end.
            if (process.GetProcessType() == LBSpaceProcessType.DroneFighterLaunch)
            {
                this.FireEventOnLaunchCycleEnd(this, true);
            }
        }

        /// <summary>
        /// Every event is null-checked before it is raised, so having no subscriber is allowed.
        /// </summary>
        public event Action<List<LBSpaceProcessDroneFighterLaunch>> EventOnDroneFighterLaunch;

        public event Action<LBSuperWeaponGroupDroneClient, LBSpaceProcessDroneFighterLaunch, ushort> EventOnUnitStartCharge;

        public event Action<LBSuperWeaponGroupDroneClient, LBSpaceProcessDroneFighterLaunch, ushort> EventOnUnitFire;

        public event Action<LBSpaceProcessDroneFighterLaunch> EventOnDroneSelfExplode;

        public event Action<LBSpaceProcessDroneFighterLaunch> EventOnDroneStateChange;

        public event Action<LBSpaceProcessDroneFighterLaunch> EventOnDroneFlyReturnFinished;

        public event Action<LBSpaceProcessDroneFighterLaunch, int> EventOnDroneFighterFire;
    }
}

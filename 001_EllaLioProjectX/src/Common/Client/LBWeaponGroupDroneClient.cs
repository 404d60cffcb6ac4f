/*
 * Applies server-synced drone launches on the client and turns callbacks from the running drone
 * processes into events for listeners. Each of the three launch handlers takes ammo from
 * m_ammoInfo and sets m_readyForLaunchTime. If the owner ship is alive, it then registers the
 * process with the ship's process container and adds it to m_processingList. The process callbacks
 * report charge, fire, hits, state changes and returns; a return adds drones back to the ammo
 * count. OnProcessEnd later removes the process from the list and unregisters defenders, so it
 * relies on the launch handler having registered them first.
 */
namespace EllaLio.ProjectX.Common.Client {
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// 无人仓无人机武器组 - 客户端
    /// </summary>
    public class LBWeaponGroupDroneClient : LBWeaponGroupDroneBase, ILBSpaceProcessDroneLaunchSource, ILBSpaceProcessWeaponLaunchSource, ILBSpaceProcessSource {
        /// <summary>
        /// Each launch event is raised only after ammo, cooldown and process registration are
        /// already updated, so a handler sees the new group state.
        /// </summary>
        public event Action<LBWeaponGroupDroneClient, LBSpaceProcessDroneFighterLaunch> EventOnDroneFighterLaunch;

        public event Action<LBWeaponGroupDroneClient, LBSpaceProcessDroneDefenderLaunch> EventOnDroneDefenderLaunch;

        public event Action<LBWeaponGroupDroneClient, LBSpaceProcessDroneSniperLaunch> EventOnDroneSniperLaunch;

        public event Action<LBWeaponGroupDroneClient, LBSpaceProcessDroneLaunchBase, ushort> EventOnUnitStartCharge;

        public event Action<LBWeaponGroupDroneClient, LBSpaceProcessDroneLaunchBase, ushort> EventOnUnitFire;

        /// <summary>
        /// Carries only the fighter process that lost a drone, looked up by instance id in
        /// OnSyncEventDroneDestroyByDefender.
        /// </summary>
        public event Action<LBSpaceProcessDroneFighterLaunch> EventOnDroneDestoryedByDefender;

        public event Action<LBSpaceProcessDroneLaunchBase> EventOnDroneSelfExplode;

        public event Action<LBSpaceProcessDroneLaunchBase> EventOnDroneStateChange;

        public event Action<LBSpaceProcessDroneLaunchBase> EventOnDroneFlyReturnFinished;

        public event Action<LBSpaceProcessDroneLaunchBase, int> EventOnDroneFighterFire;

        /// <summary>
        /// Raised from OnProcessDroneHitByDefender; the fighter argument comes from an "as" cast
        /// and is null when the hit process is not a fighter launch.
        /// </summary>
        public event Action<LBSpaceProcessDroneFighterLaunch, LBSpaceProcessDroneDefenderLaunch, LBSpaceProcessDroneDefenderLaunch.AttackChance> EventOnDroneHitByDefender;

        public LBWeaponGroupDroneClient(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup) : 
            base(ownerShip, staticSlotGroup)
        {
        }

        public override float GetWeaponTransverseVelocity()
        {
            // The final drone transverse velocity property stands in for a weapon's transverse
            // velocity; null is passed as the second argument of CalcPropertiesById.
            return base.CalcPropertiesById(PropertiesId.PropertiesId_DroneTransverseVelocity_Final, null);
        }

        public bool OnSyncEventFighterLaunch(LBSpaceProcessDroneFighterLaunch process, uint groupCDEndTime)
        {
            // Ammo is clamped so it cannot drop below zero: with 2 in stock and a launch count of
            // 5, 2 is subtracted and the count ends at 0.
            this.m_ammoInfo.m_ammoCount -= Math.Min(this.m_ammoInfo.m_ammoCount, process.GetLaunchCount());
            // The ammo is taken even for a dead owner ship, but then nothing else is registered
            // and false is returned.
            if (base.m_ownerShip.IsDead())
            {
                return false;
            }
            // The cooldown end comes from the sync event rather than being computed locally.
            this.m_readyForLaunchTime = groupCDEndTime;
            // A player flagship group pays the process's fuel cost, and any other group pays its
            // energy cost from the ship's basic context.
            if (base.IsPlayerFlagShipWeaponEquipGroup())
            {
                ((ILBInSpaceFlagShip) base.m_ownerShip).GetLBFlagShipBasicInfo().ChangeFuel(-process.GetCostFuel());
            }
            else
            {
                base.m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(-process.GetCostEnergy(), true);
            }
            // Registering in the ship container lets it drive the process; m_processingList is the
            // group's own record, which OnProcessEnd trims.
            base.m_ownerShip.GetLBProcessContainer().RegistProcess(process);
            base.m_processingList.Add(process);
            base.FireEventOnLaunch2Target(this, process.GetDestTarget());
            if (this.EventOnDroneFighterLaunch != null)
            {
                this.EventOnDroneFighterLaunch(this, process);
            }
            return true;
        }

        public bool OnSyncEventDefenderLaunch(LBSpaceProcessDroneDefenderLaunch process, uint groupCDEndTime)
        {
            this.m_ammoInfo.m_ammoCount -= Math.Min(this.m_ammoInfo.m_ammoCount, process.GetLaunchCount());
            if (base.m_ownerShip.IsDead())
            {
                return false;
            }
            this.m_readyForLaunchTime = groupCDEndTime;
            base.m_ownerShip.GetLBProcessContainer().RegistProcess(process);
            base.m_processingList.Add(process);
            // The attack chance list is built before the defender is handed to the fire
            // controller, which then matches it against fighters until OnProcessEnd unregisters
            // it.
            process.InitAttackChanceList();
            LogicBlockShipCompDroneFireControllClient droneFireControll = base.m_ownerShip.GetLBDroneFireControll() as LogicBlockShipCompDroneFireControllClient;
            droneFireControll.RegisterDefender(process);
            if (this.EventOnDroneDefenderLaunch != null)
            {
                this.EventOnDroneDefenderLaunch(this, process);
            }
            return true;
        }

        public bool OnSyncEventSniperLaunch(LBSpaceProcessDroneSniperLaunch process, uint groupCDEndTime)
        {
            // Unlike the fighter and defender paths, the launch count is subtracted here without
            // clamping against the current ammo.
            this.m_ammoInfo.m_ammoCount -= process.GetLaunchCount();
            if (base.m_ownerShip.IsDead())
            {
                return false;
            }
            this.m_readyForLaunchTime = groupCDEndTime;
            base.m_ownerShip.GetLBProcessContainer().RegistProcess(process);
            base.m_processingList.Add(process);
            base.FireEventOnLaunch2Target(this, process.GetDestTarget());
            if (this.EventOnDroneSniperLaunch != null)
            {
                this.EventOnDroneSniperLaunch(this, process);
            }
            // Of the three launch handlers, only the sniper path raises the launch-cycle start
            // event.
            this.FireEventOnLaynchCycleStart(this);
            return true;
        }

        public void OnSyncEventDroneDestroyByDefender(uint processInstanceId)
        {
            // Unknown instance ids, and processes that are not fighter launches, are ignored
            // without changing any count.
            LBSpaceProcess processByInstanceId = base.m_ownerShip.GetLBProcessContainer().GetProcessByInstanceId(processInstanceId);
            if (processByInstanceId == null)
            {
                return;
            }
            LBSpaceProcessDroneFighterLaunch process = processByInstanceId as LBSpaceProcessDroneFighterLaunch;
            if (process == null)
            {
                return;
            }
            if (this.EventOnDroneDestoryedByDefender != null)
            {
                this.EventOnDroneDestoryedByDefender(process);
            }
            // A still-running fighter loses one drone from its own count; once it has ended, the
            // loss is taken from the group's ammo count instead.
            if ((process != null) && !process.IsEnd())
            {
                process.DecDroneCount();
            }
            else
            {
                this.m_ammoInfo.m_ammoCount--;
            }
        }

        public uint GetGroupCD()
        {
            // The cooldown value comes from the base class's CalcGroupCD.
            return base.CalcGroupCD();
        }

        public void OnProcessDroneSelfExplode(LBSpaceProcessDroneLaunchBase process)
        {
            if (this.EventOnDroneSelfExplode != null)
            {
                this.EventOnDroneSelfExplode(process);
            }
        }

        public void OnProcessDroneStateChange(LBSpaceProcessDroneLaunchBase process)
        {
            if (this.EventOnDroneStateChange != null)
            {
                this.EventOnDroneStateChange(process);
            }
        }

        public void OnProcessDroneReturn(LBSpaceProcessDroneLaunchBase process)
        {
            // Returning drones go back into the group's ammo: a process coming back with 3 drones
            // raises m_ammoCount by 3.
            this.m_ammoInfo.m_ammoCount += process.GetDroneCount();
            if (this.EventOnDroneFlyReturnFinished != null)
            {
                this.EventOnDroneFlyReturnFinished(process);
            }
        }

        public void OnProcessDroneFighterFire(LBSpaceProcessDroneLaunchBase process, int droneIndex)
        {
            ILBSpaceTarget destTarget = process.GetDestTarget();
            // If the target is no longer valid in the current wave, the process recalls all its
            // drones at the current space time, and no hit or fire event happens.
            if (!base.IsTargetValidInWave(destTarget))
            {
                process.ReturnDrones(base.m_ownerShip.GetSpaceCtx().GetCurrTime());
            }
            else
            {
                // The hit carries the source target, the slot type and group index of this group,
                // the process and the index of the firing drone.
                destTarget.OnHitByDrone(process.GetSrcTarget(), base.m_staticGroup.GetSlotType(), base.m_staticGroup.GetGroupIndex(), false, false, null, process, droneIndex);
                if (this.EventOnDroneFighterFire != null)
                {
                    this.EventOnDroneFighterFire(process, droneIndex);
                }
            }
        }

        public bool OnProcessDroneHitByDefender(LBSpaceProcessDroneLaunchBase process, LBSpaceProcessDroneDefenderLaunch defenderProcess, LBSpaceProcessDroneDefenderLaunch.AttackChance chance)
        {
            // Only notifies listeners; the method always returns false whatever the handlers do.
            if (this.EventOnDroneHitByDefender != null)
            {
                this.EventOnDroneHitByDefender(process as LBSpaceProcessDroneFighterLaunch, defenderProcess, chance);
            }
            return false;
        }

        public void OnProcessUnitStartCharge(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex)
        {
            if (this.EventOnUnitStartCharge != null)
            {
                // The generic weapon process is cast to a drone launch, so listeners get null for
                // any other process kind.
                this.EventOnUnitStartCharge(this, process as LBSpaceProcessDroneLaunchBase, unitIndex);
            }
        }

        public void OnProcessUnitFire(LBSpaceProcessWeaponLaunchBase process, ushort unitIndex)
        {
            // The base class handles the fire first, so listeners are notified after its effects.
            base.OnProcessUnitFire(process as LBSpaceProcessDroneLaunchBase, unitIndex);
            if (this.EventOnUnitFire != null)
            {
                this.EventOnUnitFire(this, process as LBSpaceProcessDroneLaunchBase, unitIndex);
            }
        }

        public void OnProcessEnd(LBSpaceProcess process)
        {
            // Removal comes before the type checks so every ended process leaves m_processingList,
            // whatever its type.
            base.m_processingList.Remove(process);
            if (process.GetProcessType() == LBSpaceProcessType.DroneDefenderLaunch)
            {
                // Defenders registered in OnSyncEventDefenderLaunch are unregistered here so the
                // fire controller stops matching them.
                LogicBlockShipCompDroneFireControllClient droneFireControll = base.m_ownerShip.GetLBDroneFireControll() as LogicBlockShipCompDroneFireControllClient;
                droneFireControll.UnregisterDefender(process as LBSpaceProcessDroneDefenderLaunch);
            }
            // A launch cycle end is raised for fighter, defender and sniper processes. The cancel
            // path raises it with true and the normal end path with
            // false.
            if ((process.GetProcessType() == LBSpaceProcessType.DroneDefenderLaunch) || ((process.GetProcessType() == LBSpaceProcessType.DroneFighterLaunch) || (process.GetProcessType() == LBSpaceProcessType.DroneSniperLaunch)))
            {
                this.FireEventOnLaunchCycleEnd(this, false);
            }
        }

        public void OnProcessCancel(LBSpaceProcess process)
        {
            // Cancel only raises the cycle-end event; it changes neither m_processingList nor the
            // fire controller's defender registry.
            if ((process.GetProcessType() == LBSpaceProcessType.DroneDefenderLaunch) || ((process.GetProcessType() == LBSpaceProcessType.DroneFighterLaunch) || (process.GetProcessType() == LBSpaceProcessType.DroneSniperLaunch)))
            {
                this.FireEventOnLaunchCycleEnd(this, true);
            }
        }
    }
}

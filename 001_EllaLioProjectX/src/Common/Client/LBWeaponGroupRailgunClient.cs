/*
 * Client-side railgun weapon group that applies launch and ammo-reload events received through its
 * OnSync methods instead of deciding them itself. A synced launch takes ammo, sets the group
 * cooldown end, charges fuel or energy, registers the launch process with the ship's process
 * container and tracks it in m_processingList. Later process callbacks relay unit charge and fire
 * to subscribers, and end or cancel remove the process from the list and raise the
 * launch-cycle-end event. A reload start stores an end time, and a reload end clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBWeaponGroupRailgunClient : LBWeaponGroupRailgunBase, ILBSpaceProcessWeaponLaunchSource
    {
        public LBWeaponGroupRailgunClient(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup) : base(ownerShip, staticSlotGroup)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessBulletGunLaunch process, uint groupCDEndTime)
        {
            // Ammo is clamped at zero: with 2 rounds left and a launch count of 3, 2 is
            // subtracted, leaving 0. This runs before the death check, so ammo is taken even when
            // the ship is dead.
            if (HasWeaponAmmoLogic())
                this.m_ammoInfo.m_ammoCount -= System.Math.Min(this.m_ammoInfo.m_ammoCount, process.GetLaunchCount());
            // On a dead ship, nothing after the ammo change happens: no cooldown, cost,
            // registration or events, and the caller gets false.
            if (this.m_ownerShip.IsDead())
                return false;
            this.m_readyForLaunchTime = groupCDEndTime;
            // Player flagship groups pay the launch in fuel and all other groups pay it in energy,
            // both as a negative change.
            if (this.IsPlayerFlagShipWeaponEquipGroup())
                ((ILBInSpaceFlagShip)this.m_ownerShip).GetLBFlagShipBasicInfo().ChangeFuel(-process.GetCostFuel());
            else
                this.m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(-process.GetCostEnergy(), true);
            // The process is also added to m_processingList so OnProcessEnd and OnProcessCancel
            // can remove it again.
            this.m_ownerShip.GetLBProcessContainer().RegistProcess(process);
            this.m_processingList.Add(process);
            this.FireEventOnLaunch2Target(this, process.GetDestTarget());
            if (this.EventOnWeaponLaunch != null)
                this.EventOnWeaponLaunch(this, process);
            this.FireEventOnLaynchCycleStart(this);
            return true;
        }

        public void OnSyncEventReloadAmmoStart(uint startTime)
        {
            if (!this.HasWeaponAmmoLogic())
                return;
            // The override below always returns true, so the start event fires whenever the group
            // has ammo logic.
            if (!this.TryStartReloadAmmo(startTime))
                return;
            if (this.EventOnReloadAmmoStart != null)
                this.EventOnReloadAmmoStart(this);
        }

        public void OnSyncEventReloadAmmoEnd(ItemInfo reloadAmmoItemInfo)
        {
            if (!this.HasWeaponAmmoLogic())
                return;
            // The pending reload end time is cleared before the reload is applied.
            this.m_reloadAmmoEndTime = new uint?();
            LogicBlockShipCompInSpaceWeaponEquipClient inSpaceWeaponEquip =
                this.m_ownerShip.GetLBInSpaceWeaponEquip() as LogicBlockShipCompInSpaceWeaponEquipClient;
            // Non-player ships go straight to the end event. For player ships, the reload is
            // applied through the weapon-equip component, and a false result suppresses the event.
            if (this.m_ownerShip.IsPlayerShip() &&
                !inSpaceWeaponEquip.ReloadAmmoImpl(this, reloadAmmoItemInfo.m_type, reloadAmmoItemInfo.m_configId, reloadAmmoItemInfo.m_count, out int _))
                return;
            if (this.EventOnReloadAmmoEnd != null)
                this.EventOnReloadAmmoEnd(this, reloadAmmoItemInfo);
        }

        public override float GetWeaponTransverseVelocity()
        {
            return (float) this.CalcPropertiesById(PropertiesId.PropertiesId_RailgunTransverseVelocity_Final, null);
        }

        protected override bool TryStartReloadAmmo(uint startTime)
        {
            // The end time is the start time plus the reload cooldown, for example 1000 + 3000 =
            // 4000.
            this.m_reloadAmmoEndTime = new uint?(startTime + (uint) this.CalcReloadAmmoCD());
            return true;
        }

        protected override bool OnReloadAmmoCDEnd()
        {
            return true;
        }

        public uint GetGroupCD()
        {
            return this.CalcGroupCD();
        }

        public event Action<LBWeaponGroupBase, LBSpaceProcessBulletGunLaunch> EventOnLaunchCancel;

        public event Action<LBWeaponGroupBase, LBSpaceProcessBulletGunLaunch, ushort> EventOnUnitStartCharge;

        public event Action<LBWeaponGroupBase, LBSpaceProcessBulletGunLaunch, LBSpaceProcessBulletFly, ushort> EventOnUnitFire;

        public event Action<LBWeaponGroupBase> EventOnReloadAmmoStart;

        public event Action<LBWeaponGroupBase, ItemInfo> EventOnReloadAmmoEnd;

        public event Action<LBInSpaceWeaponEquipGroupBase, LBSpaceProcessWeaponLaunchBase> EventOnWeaponLaunch;

        public virtual void OnProcessUnitStartCharge(LBSpaceProcessWeaponLaunchBase process, ushort bulletIndex)
        {
            if (this.EventOnUnitStartCharge == null)
                return;
            this.EventOnUnitStartCharge(this,
                process as LBSpaceProcessBulletGunLaunch, bulletIndex);
        }

        public virtual void OnProcessUnitFire(LBSpaceProcessWeaponLaunchBase process, ushort bulletIndex)
        {
            LBSpaceProcessBulletFly info;
            // The base overload produces the bullet fly process. Subscribers are told only when
            // one was produced.
            this.OnProcessUnitFire(process, bulletIndex, out info);
            if (info == null || this.EventOnUnitFire == null)
                return;
            this.EventOnUnitFire(this,
                process as LBSpaceProcessBulletGunLaunch, info, bulletIndex);
        }

        public void OnProcessEnd(LBSpaceProcess process)
        {
            this.m_processingList.Remove(process);
            // Only bullet-gun launches close a launch cycle. The false argument marks a normal
            // end, unlike the true passed on cancel.
            if (process.GetProcessType() != LBSpaceProcessType.BulletGunLaunch)
                return;
            this.FireEventOnLaunchCycleEnd(this, false);
        }

        public virtual void OnProcessCancel(LBSpaceProcess process)
        {
            this.m_processingList.Remove(process);
            // The cancel event is raised only when the process is a bullet-gun launch, and before
            // the cycle-end event.
            LBSpaceProcessBulletGunLaunch bulletGunLaunchProcess = process as LBSpaceProcessBulletGunLaunch;
            if (bulletGunLaunchProcess != null && this.EventOnLaunchCancel != null)
                this.EventOnLaunchCancel(this, bulletGunLaunchProcess);
            if (process.GetProcessType() != LBSpaceProcessType.BulletGunLaunch)
                return;
            this.FireEventOnLaunchCycleEnd(this, true);
        }

        protected override LBSpaceProcessBulletFly CreateBulletFlyProcess(LBSpaceProcessBulletGunLaunch bulletGunLaunchProcess, LBProcessSingleUnitLaunchInfo unitLaunchInfo)
        {
            // The fly process comes from the shared factory. It gets a fresh instance id, the
            // launch's source and target, the unit index, and this group's slot type and group
            // index.
            LBSpaceProcessBulletFly orCreateProcess = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessBulletFly>();
            orCreateProcess.Initilize(unitLaunchInfo.LaunchTimeAbs, LBSpaceProcess.AllocInstanceId(), bulletGunLaunchProcess.GetSrcTarget(), bulletGunLaunchProcess.GetDestTarget(), unitLaunchInfo.Index, null, this.m_staticGroup.GetSlotType(), this.m_staticGroup.GetGroupIndex());
            orCreateProcess.SetSourceWeaponCategory(this.GetWeaponCategory());
            return orCreateProcess;
        }
    }
}

/*
 * Client-side handling of an equipment group that puts a buff on team members. OnSyncEventLaunch
 * records the cooldown end, charges fuel or energy, registers the process with the ship's
 * container and tracks it in m_processingList. It then raises one target event per buff target
 * found in the space. The process later calls back through the charge, fire, end and cancel
 * methods, which forward to the public events. End and cancel both remove the process from
 * m_processingList and close the launch cycle.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBEquipGroupAttachBuf2TeamMamberClient : LBEquipGroupAttachBuf2TeamMamberBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {

        public LBEquipGroupAttachBuf2TeamMamberClient(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup)
                                                      : base(ownerShip, staticSlotGroup)
        { }

        /// <summary>
        /// Returns false and changes nothing when the owner ship is dead; otherwise it returns true
        /// after the launch is applied.
        /// </summary>
        public bool OnSyncEventLaunch(LBSpaceProcessEquipAttachBufLaunch process,
                                      uint groupCDEndTime)
        {
            if (m_ownerShip.IsDead()) {
                return false;
            }
            m_readyForLaunchTime = groupCDEndTime;

            // A player flagship group pays in fuel and other groups pay in current energy, with
            // each cost passed as a negative change.
            if (IsPlayerFlagShipWeaponEquipGroup()) {
                (m_ownerShip as ILBInSpaceFlagShip).GetLBFlagShipBasicInfo().ChangeFuel(-process.GetCostFuel());
            }
            else {
                m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(-process.GetCostEnergy(), true);
            }

            m_ownerShip.GetLBProcessContainer().RegistProcess(process);

            m_processingList.Add(process);


            // Each buff target id is resolved through the space context, and ids with no target
            // are skipped; for example, three ids with one unresolved give two target events.
            var lbAttachBufTarget = process.GetAttachBufTarget();
            foreach (var targetObjId in lbAttachBufTarget) {
                var spaceTarget = m_ownerShip.GetSpaceCtx().GetSpaceTargetById(targetObjId);
                if (spaceTarget != null) {
                    FireEventOnLaunch2Target(this, spaceTarget);
                }
            }

            // The general launch event fires once per launch, however many targets were notified.
            if (EventOnEquipLaunch != null) {
                EventOnEquipLaunch(this, process);
            }

            FireEventOnLaynchCycleStart(this);

            return true;
        }
        public void OnProcessStartCharge(LBSpaceProcessEquipLaunchBase process)
        {
            if (EventOnStartCharge != null) {
                StructProcessEquipLaunchBase structProcessChargeInfo = new StructProcessEquipLaunchBase(
                    process.GetDestTarget(),
                    process.GetChargeTime());
                EventOnStartCharge(this, structProcessChargeInfo);
            }
        }

        public void OnProcessFire(LBSpaceProcessEquipLaunchBase process)
        {
            if (EventOnProcessFire != null) {
                EventOnProcessFire(this, process);
            }
        }

        public void OnProcessEnd(LBSpaceProcess process)
        {
            m_processingList.Remove(process);

            // Normal completion closes the cycle with false; cancellation passes true.
            FireEventOnLaunchCycleEnd(this, false);
        }


        public virtual void OnProcessCancel(LBSpaceProcess process)
        {
            m_processingList.Remove(process);

            // Only an attach-buff launch process raises EventOnLaunchCancel, while the cycle end
            // fires for every cancelled process.
            LBSpaceProcessEquipAttachBufLaunch processLaunch = process as LBSpaceProcessEquipAttachBufLaunch;
            if (processLaunch != null)
            {
                if (EventOnLaunchCancel != null)
                {
                    EventOnLaunchCancel(this, processLaunch);
                }
            }

            FireEventOnLaunchCycleEnd(this, true);
        }

        /// <summary>
        /// Effect notifications are ignored by this group.
        /// </summary>
        public void OnProcessEffect(LBSpaceProcessEquipLaunchBase process, string effect) {

        }
        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnEquipLaunch;

        public event Action<LBEquipGroupBase, StructProcessEquipLaunchBase> EventOnStartCharge;

        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnProcessFire;

        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchCancel;
    }
}

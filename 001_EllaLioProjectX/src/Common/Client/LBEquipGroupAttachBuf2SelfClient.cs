/*
 * Client-side handling of an equipment group that puts a buff on its own ship. OnSyncEventLaunch
 * applies a synced launch: it stores the group cooldown end, charges fuel or energy, and registers
 * the process with the ship's process container. It also adds the process to m_processingList and
 * raises the launch events. The process then calls back through the charge, fire, end and cancel
 * methods, which forward to the public events. End and cancel both drop the process from
 * m_processingList and close the launch cycle.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBEquipGroupAttachBuf2SelfClient : LBEquipGroupAttachBuf2SelfBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {

        public LBEquipGroupAttachBuf2SelfClient(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup)
                                                : base(ownerShip, staticSlotGroup) { }



        /// <summary>
        /// Returns false and leaves all state untouched when the owner ship is dead; otherwise
        /// applies the launch and returns true.
        /// </summary>
        public bool OnSyncEventLaunch(LBSpaceProcessEquipAttachBufLaunch process
                                    , uint groupCDEndTime) {
            if (m_ownerShip.IsDead()) {
                return false;
            }
            m_readyForLaunchTime = groupCDEndTime;

            // A player flagship group pays in fuel and any other group in current energy; each
            // cost is passed negated so that the value drops.
            if (IsPlayerFlagShipWeaponEquipGroup()) {
                (m_ownerShip as ILBInSpaceFlagShip).GetLBFlagShipBasicInfo().ChangeFuel(-process.GetCostFuel());
            }
            else {
                m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(-process.GetCostEnergy(), true);
            }

            // The process is tracked in the ship's container and in m_processingList, and
            // OnProcessEnd or OnProcessCancel later removes it from the list.
            m_ownerShip.GetLBProcessContainer().RegistProcess(process);

            m_processingList.Add(process);


            // For a self buff the launch target is the owner ship itself.
            FireEventOnLaunch2Target(this, m_ownerShip);


            if (EventOnEquipLaunch != null) {
                EventOnEquipLaunch(this, process);
            }

            FireEventOnLaynchCycleStart(this);

            return true;
        }


        public void OnProcessStartCharge(LBSpaceProcessEquipLaunchBase process) {
            if (EventOnStartCharge != null) {
                StructProcessEquipLaunchBase structProcessChargeInfo = new StructProcessEquipLaunchBase(
                    process.GetDestTarget(),
                    process.GetChargeTime());
                EventOnStartCharge(this, structProcessChargeInfo);
            }
        }

        public void OnProcessFire(LBSpaceProcessEquipLaunchBase process) {
            if (EventOnProcessFire != null) {
                EventOnProcessFire(this, process);
            }
        }

        public void OnProcessEnd(LBSpaceProcess process) {
            m_processingList.Remove(process);

            // Normal completion closes the cycle with false, while OnProcessCancel passes true.
            FireEventOnLaunchCycleEnd(this, false);
        }


        public virtual void OnProcessCancel(LBSpaceProcess process) {
            m_processingList.Remove(process);

            // Only an attach-buff launch process raises EventOnLaunchCancel, but the cycle end
            // fires for any cancelled process.
            LBSpaceProcessEquipAttachBufLaunch processLaunch = process as LBSpaceProcessEquipAttachBufLaunch;
            if (processLaunch != null) {
                if (EventOnLaunchCancel != null) {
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

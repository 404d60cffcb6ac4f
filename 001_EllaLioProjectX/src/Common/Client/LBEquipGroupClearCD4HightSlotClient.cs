/*
 * Client-side weapon equipment group that applies a launch received through sync and follows the
 * launch process it starts. OnSyncEventLaunch takes the group cooldown end time as given, deducts
 * the launch cost, registers the process with the owner ship's process container and tracks it in
 * m_processingList, then raises the launch notifications. The remaining methods are hooks for that
 * running process: charge start and fire are forwarded to subscribers, while end and cancel drop
 * the process from the list and close the launch cycle. Each event is raised only when it has a
 * subscriber.
 */
using System;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBEquipGroupClearCD4HightSlotClient : LBEquipGroupClearCD4HightSlotBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnEquipLaunch;

        public event Action<LBEquipGroupBase, StructProcessEquipLaunchBase> EventOnStartCharge;

        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnProcessFire;

        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchCancel;

        public LBEquipGroupClearCD4HightSlotClient(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup) : base(ownerShip, staticSlotGroup)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessEquipAttachBufLaunch process, uint groupCDEndTime)
        {
            // A dead owner rejects the launch: it returns false before any cost, registration or
            // event.
            if (m_ownerShip.IsDead())
            {
                return false;
            }
            // The ready time is copied from the synced value, not computed locally.
            m_readyForLaunchTime = groupCDEndTime;
            // Player flagship weapon groups pay in fuel and every other group pays in energy; each
            // cost is negated, so a cost of 30 changes the pool by -30.
            if (IsPlayerFlagShipWeaponEquipGroup())
            {
                ((ILBInSpaceFlagShip)m_ownerShip).GetLBFlagShipBasicInfo().ChangeFuel(-process.GetCostFuel());
            }
            else
            {
                m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(-process.GetCostEnergy(), true);
            }
            // The process is held in two places, the ship's container and m_processingList, so the
            // end and cancel hooks can remove it here later.
            m_ownerShip.GetLBProcessContainer().RegistProcess(process);
            m_processingList.Add(process);
            FireEventOnLaunch2Target(this, m_ownerShip);
            if (EventOnEquipLaunch != null)
            {
                EventOnEquipLaunch(this, process);
            }
            FireEventOnLaynchCycleStart(this);
            return true;
        }

        public void OnProcessStartCharge(LBSpaceProcessEquipLaunchBase process)
        {
            if (EventOnStartCharge != null)
            {
                // Charge subscribers receive only the destination target and charge time packed in
                // a struct, not the process itself.
                StructProcessEquipLaunchBase launchInfo = new StructProcessEquipLaunchBase(process.GetDestTarget(), process.GetChargeTime());
                EventOnStartCharge(this, launchInfo);
            }
        }

        public void OnProcessFire(LBSpaceProcessEquipLaunchBase process)
        {
            if (EventOnProcessFire != null)
            {
                EventOnProcessFire(this, process);
            }
        }

        public void OnProcessEnd(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            // The false flag marks a normal finish; the cancel hook passes true.
            FireEventOnLaunchCycleEnd(this, false);
        }

        public virtual void OnProcessCancel(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            // Only attach-buf launch processes raise the cancel event, but any cancelled process
            // is still removed and still ends the cycle.
            LBSpaceProcessEquipAttachBufLaunch launchProcess = process as LBSpaceProcessEquipAttachBufLaunch;
            if (launchProcess != null && EventOnLaunchCancel != null)
            {
                EventOnLaunchCancel(this, launchProcess);
            }
            FireEventOnLaunchCycleEnd(this, true);
        }

        public void OnProcessEffect(LBSpaceProcessEquipLaunchBase process, string effect)
        {
        }
    }
}

/*
 * Client-side weapon equipment group that applies a synced launch and then follows the launch
 * process it starts. OnSyncEventLaunch stores the group cooldown end time, charges fuel or energy,
 * registers the process with the owner ship's container and keeps it in m_processingList before
 * raising launch events. The other public methods are the running process's hooks: charge start
 * and fire reach subscribers, while end and cancel remove the process and signal the end of the
 * launch cycle. Events fire only when something is subscribed.
 */
using System;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBEquipGroupStartAllWeaponEquipGroupCDClient : LBEquipGroupStartAllWeaponEquipGroupCDBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnEquipLaunch;

        public event Action<LBEquipGroupBase, StructProcessEquipLaunchBase> EventOnStartCharge;

        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnProcessFire;

        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchCancel;

        public LBEquipGroupStartAllWeaponEquipGroupCDClient(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup) : base(ownerShip, staticSlotGroup)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessEquipAttachBufLaunch process, uint groupCDEndTime)
        {
            // When the owner ship is dead, false is returned and nothing is charged, registered or
            // raised.
            if (m_ownerShip.IsDead())
            {
                return false;
            }
            // The cooldown end comes straight from the sync argument.
            m_readyForLaunchTime = groupCDEndTime;
            // Flagship weapon groups of the player spend fuel; other groups spend energy, with the
            // cost negated into a decrease.
            if (IsPlayerFlagShipWeaponEquipGroup())
            {
                ((ILBInSpaceFlagShip)m_ownerShip).GetLBFlagShipBasicInfo().ChangeFuel(-process.GetCostFuel());
            }
            else
            {
                m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(-process.GetCostEnergy(), true);
            }
            // Tracking the process in both the ship container and m_processingList lets the end
            // and cancel hooks remove it from this group.
            m_ownerShip.GetLBProcessContainer().RegistProcess(process);
            m_processingList.Add(process);
            FireEventOnLaunch2Target(this, m_ownerShip);
            if (EventOnEquipLaunch != null)
            {
                EventOnEquipLaunch(this, process);
            }
            // Cycle start is raised only after the target and equip launch notifications.
            FireEventOnLaynchCycleStart(this);
            return true;
        }

        public void OnProcessStartCharge(LBSpaceProcessEquipLaunchBase process)
        {
            if (EventOnStartCharge != null)
            {
                // Subscribers get just the target and charge time in a struct rather than the
                // process.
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
            FireEventOnLaunchCycleEnd(this, false);
        }

        public virtual void OnProcessCancel(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            // The cancel event needs an attach-buf launch process; other process types skip it but
            // still leave the list and end the cycle flagged as cancelled.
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

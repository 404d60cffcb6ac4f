/*
 * Handles launches of a buff-attaching equip group built on
 * LBEquipGroupAttachBuf2AroundFriendBase, and passes each stage of a launch on to subscribers. On
 * a launch it records the cooldown end, takes the cost from the owner ship, registers the process
 * and keeps it in m_processingList. The process then reports charge, fire, end or cancel back
 * here, and end or cancel drops it from the list and closes the launch cycle.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBEquipGroupAttachBuf2AroundFriendClient : LBEquipGroupAttachBuf2AroundFriendBase,
        ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public LBEquipGroupAttachBuf2AroundFriendClient(ILBInSpaceShip ownerShip,
            LBStaticWeaponEquipSlotGroup staticSlotGroup)
            : base(ownerShip, staticSlotGroup)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessEquipAttachBufLaunch process,
            uint groupCDEndTime)
        {
            // Nothing happens for a dead owner; false tells the caller that no cost was taken and
            // no process was registered.
            if (m_ownerShip.IsDead())
            {
                return false;
            }

            m_readyForLaunchTime = groupCDEndTime;
            // A player flagship's group takes fuel and any other ship's group takes energy, each
            // as the negated cost the process carries.
            if (IsPlayerFlagShipWeaponEquipGroup())
            {
                var flagShip = m_ownerShip as ILBInSpaceFlagShip;
                flagShip.GetLBFlagShipBasicInfo().ChangeFuel(-process.GetCostFuel());
            }
            else
            {
                m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(-process.GetCostEnergy(), true);
            }

            m_ownerShip.GetLBProcessContainer().RegistProcess(process);
            // The list holds only launches still running, since both the end and cancel handlers
            // remove from it.
            m_processingList.Add(process);

            var attachBufTarget = process.GetAttachBufTarget();
            foreach (var targetId in attachBufTarget)
            {
                // Unresolved target ids are ignored without stopping the loop over the rest.
                var target = m_ownerShip.GetSpaceCtx().GetSpaceTargetById(targetId);
                if (target != null)
                {
                    FireEventOnLaunch2Target(this, target);
                }
            }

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
                // The charge event gets a struct of the process's destination target and charge
                // time instead of the process itself.
                StructProcessEquipLaunchBase param = new StructProcessEquipLaunchBase(process.GetDestTarget(),
                    process.GetChargeTime());
                EventOnStartCharge(this, param);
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

            var processAround = process as LBSpaceProcessEquipAttachBufLaunch;
            // Cancelled processes of another type raise no cancel event, yet the cycle still
            // closes with true.
            if (processAround != null && EventOnLaunchCancel != null)
            {
                EventOnLaunchCancel(this, processAround);
            }

            FireEventOnLaunchCycleEnd(this, true);
        }

        public void OnProcessEffect(LBSpaceProcessEquipLaunchBase process, string effect)
        {
        }

        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnEquipLaunch;
        public event Action<LBEquipGroupBase, StructProcessEquipLaunchBase> EventOnStartCharge;
        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnProcessFire;

        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchCancel;
    }
}

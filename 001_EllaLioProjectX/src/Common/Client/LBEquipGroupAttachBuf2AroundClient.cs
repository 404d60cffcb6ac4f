/*
 * Applies launches of an equip group that attaches buffs to targets, and relays each launch's
 * progress as events. A launch stores the cooldown end, pays the cost, registers the process with
 * the ship and tracks it in m_processingList. The process later calls back the charge, fire, end
 * and cancel handlers, and end or cancel removes it from the list and closes the launch cycle.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public class LBEquipGroupAttachBuf2AroundClient : LBEquipGroupAttachBuf2AroundBase,
        ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public LBEquipGroupAttachBuf2AroundClient(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup)
            : base(ownerShip, staticSlotGroup)
        {
        }

        public bool OnSyncEventLaunch(LBSpaceProcessEquipAttachBufLaunch process,
            uint groupCDEndTime)
        {
            // A dead owner gets no launch: nothing is charged or registered, and false reports
            // that the launch was dropped.
            if (m_ownerShip.IsDead())
            {
                return false;
            }

            // The cooldown end comes from the caller and is stored as given, not computed here.
            m_readyForLaunchTime = groupCDEndTime;
            // Player flagship groups pay fuel and all other groups pay ship energy; the costs come
            // from the process and are negated to subtract them.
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
            m_processingList.Add(process);

            var attachBufTarget = process.GetAttachBufTarget();
            foreach (var targetId in attachBufTarget)
            {
                // Ids that resolve to null are skipped and get no per-target notification.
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

            // False marks a normal finish; OnProcessCancel closes the cycle with true instead.
            FireEventOnLaunchCycleEnd(this, false);
        }

        public virtual void OnProcessCancel(LBSpaceProcess process)
        {
            m_processingList.Remove(process);

            var processAround = process as LBSpaceProcessEquipAttachBufLaunch;
            // Only buff-attach launch processes raise EventOnLaunchCancel, but every cancel still
            // closes the cycle.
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

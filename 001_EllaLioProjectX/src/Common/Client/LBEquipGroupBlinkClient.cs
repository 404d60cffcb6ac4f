using System;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the blink equip group: applies the synced launch, starts the blink when the
    /// charge ends, finishes or cancels it when the server reports the blink result, and relays
    /// the process callbacks to listeners.
    /// </summary>
    public class LBEquipGroupBlinkClient : LBEquipGroupBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnEquipLaunch;

        public event Action<LBEquipGroupBase, StructProcessEquipLaunchBase> EventOnStartCharge;

        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnProcessFire;

        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchCancel;

        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchEnd;

        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase, string> EventOnProcessEffect;

        public LBEquipGroupBlinkClient(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup)
            : base(ownerShip, staticSlotGroup)
        {
        }

        /// <summary>
        /// A blink moves the owner itself, so it needs no target.
        /// </summary>
        public override bool IsNeedTargetOnLaunch()
        {
            return false;
        }

        public override bool IsHostile()
        {
            return false;
        }

        /// <summary>
        /// A dead owner ignores the launch and returns false. Otherwise the cooldown end comes from
        /// the server, the launch is paid (fuel on a player flagship, energy elsewhere) and the
        /// process is registered and followed until the blink completes.
        /// </summary>
        public bool OnSyncEventLaunch(LBSpaceProcessEquipBlinkLaunch process, uint groupCDEndTime)
        {
            if (m_ownerShip.IsDead())
            {
                return false;
            }
            m_readyForLaunchTime = groupCDEndTime;
            PayLaunchCost(process);
            StartSyncLaunch(process, m_ownerShip, () => EventOnEquipLaunch?.Invoke(this, process));
            return true;
        }

        /// <summary>
        /// The server reports how the blink ended: a successful blink ends the space object's blink
        /// over the process's distance and ends the process; a failed one cancels both.
        /// </summary>
        public void OnSyncEventOnBlinkComplete(bool isSuccessful)
        {
            CompleteBlinkProcesses(isSuccessful);
        }

        public void OnProcessStartCharge(LBSpaceProcessEquipLaunchBase process)
        {
            if (EventOnStartCharge != null)
            {
                EventOnStartCharge(this, new StructProcessEquipLaunchBase(process.GetDestTarget(), process.GetChargeTime()));
            }
        }

        /// <summary>
        /// The charge is over: the ship starts blinking.
        /// </summary>
        public void OnProcessFire(LBSpaceProcessEquipLaunchBase process)
        {
            m_ownerShip.GetLBSpaceObject().OnBlinkStart();
            if (EventOnProcessFire != null)
            {
                EventOnProcessFire(this, process);
            }
        }

        public void OnProcessEffect(LBSpaceProcessEquipLaunchBase process, string effect)
        {
            if (EventOnProcessEffect != null)
            {
                EventOnProcessEffect(this, process, effect);
            }
        }

        public void OnProcessEnd(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            if (EventOnLaunchEnd != null)
            {
                EventOnLaunchEnd(this, process as LBSpaceProcessEquipLaunchBase);
            }
            FireEventOnLaunchCycleEnd(this, false);
        }

        public void OnProcessCancel(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            CancelBlinkInProgress();
            if (EventOnLaunchCancel != null)
            {
                EventOnLaunchCancel(this, process as LBSpaceProcessEquipLaunchBase);
            }
            FireEventOnLaunchCycleEnd(this, true);
        }
    }
}

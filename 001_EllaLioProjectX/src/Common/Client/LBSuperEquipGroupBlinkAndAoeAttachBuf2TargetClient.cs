using System;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that blinks the ship and then strikes the targets around its
    /// arrival point with bufs. The server syncs the two stages as two launches: the blink stage
    /// relays its callbacks through the ...ForBlink events, the strike through
    /// EventOnProcessFireForAoe.
    /// </summary>
    public class LBSuperEquipGroupBlinkAndAoeAttachBuf2TargetClient : LBSuperEquipGroupBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnEquipLaunchForBlink;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnStartChargeForBlink;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnProcessFireForBlink;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase, string> EventOnProcessEffectForBlink;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchEndForBlink;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchCancelForBlink;

        public event Action<LBSuperEquipGroupBase, StructProcessSuperEquipAoeLaunch> EventOnProcessFireForAoe;

        public LBSuperEquipGroupBlinkAndAoeAttachBuf2TargetClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        public override bool IsNeedTargetOnLaunch()
        {
            return false;
        }

        public override bool IsHostile()
        {
            return true;
        }

        /// <summary>
        /// The blink stage: the energy bar is paid here, once for the whole equip. A dead owner
        /// ignores the launch and returns false.
        /// </summary>
        public bool OnSyncEventLaunchForBlink(LBSpaceProcessEquipBlinkLaunch process)
        {
            return ApplySyncLaunch(process, m_ownerShip, () => EventOnEquipLaunchForBlink?.Invoke(this, process));
        }

        /// <summary>
        /// The strike stage that follows the blink; a dead owner ignores it and returns false.
        /// </summary>
        public bool OnSyncEventLaunchForAoe(LBSpaceProcessSuperEquipAoeLaunch process)
        {
            if (m_ownerShip.IsDead())
            {
                return false;
            }
            m_ownerShip.GetLBProcessContainer().RegistProcess(process);
            m_processingList.Add(process);
            return true;
        }

        /// <summary>
        /// A successful blink ends over the process's distance and ends the blink process; a failed
        /// one cancels both.
        /// </summary>
        public void OnSyncEventOnBlinkComplete(bool isSuccessful)
        {
            CompleteBlinkProcesses(isSuccessful);
        }

        public void OnProcessStartCharge(LBSpaceProcessEquipLaunchBase process)
        {
            if (process is LBSpaceProcessEquipBlinkLaunch && EventOnStartChargeForBlink != null)
            {
                EventOnStartChargeForBlink(this, process);
            }
        }

        /// <summary>
        /// The blink stage starts the blink; the strike stage reports the targets it hit.
        /// </summary>
        public void OnProcessFire(LBSpaceProcessEquipLaunchBase process)
        {
            LBSpaceProcessSuperEquipAoeLaunch aoeProcess = process as LBSpaceProcessSuperEquipAoeLaunch;
            if (aoeProcess != null)
            {
                if (EventOnProcessFireForAoe != null)
                {
                    EventOnProcessFireForAoe(this, new StructProcessSuperEquipAoeLaunch(aoeProcess.m_targetList));
                }
                return;
            }
            m_ownerShip.GetLBSpaceObject().OnBlinkStart();
            if (EventOnProcessFireForBlink != null)
            {
                EventOnProcessFireForBlink(this, process);
            }
        }

        public void OnProcessEffect(LBSpaceProcessEquipLaunchBase process, string effect)
        {
            if (process is LBSpaceProcessEquipBlinkLaunch && EventOnProcessEffectForBlink != null)
            {
                EventOnProcessEffectForBlink(this, process, effect);
            }
        }

        /// <summary>
        /// The launch cycle closes with the strike stage, or with the blink when the blink fails.
        /// </summary>
        public void OnProcessEnd(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            if (process is LBSpaceProcessEquipBlinkLaunch)
            {
                if (EventOnLaunchEndForBlink != null)
                {
                    EventOnLaunchEndForBlink(this, process as LBSpaceProcessEquipLaunchBase);
                }
                return;
            }
            FireEventOnLaunchCycleEnd(this, false);
        }

        public void OnProcessCancel(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            if (process is LBSpaceProcessEquipBlinkLaunch)
            {
                CancelBlinkInProgress();
                if (EventOnLaunchCancelForBlink != null)
                {
                    EventOnLaunchCancelForBlink(this, process as LBSpaceProcessEquipLaunchBase);
                }
            }
            FireEventOnLaunchCycleEnd(this, true);
        }
    }
}

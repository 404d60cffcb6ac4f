using System;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the super equip that blinks the ship and attaches bufs to it: applies the
    /// synced launch, starts the blink when the charge ends, finishes or cancels it on the
    /// server's result and relays the process callbacks to listeners.
    /// </summary>
    public class LBSuperEquipGroupBlinkAndAttachBufClient : LBSuperEquipGroupBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnEquipLaunch;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnStartCharge;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnProcessFire;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase, string> EventOnProcessEffect;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchEnd;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchCancel;

        public LBSuperEquipGroupBlinkAndAttachBufClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        public override bool IsNeedTargetOnLaunch()
        {
            return false;
        }

        public override bool IsHostile()
        {
            return false;
        }

        /// <summary>
        /// Applies a blink launch the server decided; a dead owner ignores it and returns false.
        /// </summary>
        public bool OnSyncEventLaunch(LBSpaceProcessEquipBlinkLaunch process)
        {
            if (m_ownerShip.IsDead())
            {
                return false;
            }
            ClearEnergy();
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

        /// <summary>
        /// A successful blink ends over the process's distance and ends the process; a failed one
        /// cancels both.
        /// </summary>
        public void OnSyncEventOnBlinkComplete(bool isSuccessful)
        {
            foreach (LBSpaceProcess process in m_processingList.ToArray())
            {
                LBSpaceProcessEquipBlinkLaunch blinkProcess = process as LBSpaceProcessEquipBlinkLaunch;
                if (blinkProcess == null)
                {
                    continue;
                }
                if (isSuccessful)
                {
                    m_ownerShip.GetLBSpaceObject().OnBlinkEnd(blinkProcess.GetBlinkDistance());
                    blinkProcess.OnBlinkEnd();
                }
                else
                {
                    m_ownerShip.GetLBSpaceObject().OnBlinkCancel();
                    CancelProcess(blinkProcess);
                }
            }
        }

        public void OnProcessStartCharge(LBSpaceProcessEquipLaunchBase process)
        {
            if (EventOnStartCharge != null)
            {
                EventOnStartCharge(this, process);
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
            if (m_ownerShip.GetLBSpaceObject().IsInBlinking())
            {
                m_ownerShip.GetLBSpaceObject().OnBlinkCancel();
            }
            if (EventOnLaunchCancel != null)
            {
                EventOnLaunchCancel(this, process as LBSpaceProcessEquipLaunchBase);
            }
            FireEventOnLaunchCycleEnd(this, true);
        }
    }
}

using System;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// What the client sides of the super equips share: applying the launch the server decided
    /// and relaying the process callbacks (launch, charge, fire, named effect, end, cancel) to
    /// listeners. An equip that does more at a stage overrides it and calls the relay here.
    /// </summary>
    public abstract class LBSuperEquipGroupClientBase : LBSuperEquipGroupBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        private readonly bool m_isNeedTargetOnLaunch;
        private readonly bool m_isHostile;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnEquipLaunch;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnStartCharge;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnProcessFire;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase, string> EventOnProcessEffect;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchEnd;

        public event Action<LBSuperEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchCancel;

        /// <summary>
        /// isNeedTargetOnLaunch: the equip is launched at a target (else at the owner ship);
        /// isHostile: it is launched at enemies (else at friends and self).
        /// </summary>
        protected LBSuperEquipGroupClientBase(ILBInSpaceShip ownerShip, bool isNeedTargetOnLaunch, bool isHostile)
            : base(ownerShip)
        {
            m_isNeedTargetOnLaunch = isNeedTargetOnLaunch;
            m_isHostile = isHostile;
        }

        public override bool IsNeedTargetOnLaunch()
        {
            return m_isNeedTargetOnLaunch;
        }

        public override bool IsHostile()
        {
            return m_isHostile;
        }

        /// <summary>
        /// Applies a launch the server decided; a dead owner ignores it and returns false. The
        /// process is registered and followed until it ends; the launch goes to its target when
        /// the equip needs one, else to the owner ship.
        /// </summary>
        protected bool ApplySyncLaunch(LBSpaceProcessEquipLaunchBase process)
        {
            return ApplySyncLaunch(process, m_isNeedTargetOnLaunch ? process.GetDestTarget() : m_ownerShip, () => EventOnEquipLaunch?.Invoke(this, process));
        }

        public virtual void OnProcessStartCharge(LBSpaceProcessEquipLaunchBase process)
        {
            if (EventOnStartCharge != null)
            {
                EventOnStartCharge(this, process);
            }
        }

        public virtual void OnProcessFire(LBSpaceProcessEquipLaunchBase process)
        {
            if (EventOnProcessFire != null)
            {
                EventOnProcessFire(this, process);
            }
        }

        public virtual void OnProcessEffect(LBSpaceProcessEquipLaunchBase process, string effect)
        {
            if (EventOnProcessEffect != null)
            {
                EventOnProcessEffect(this, process, effect);
            }
        }

        public virtual void OnProcessEnd(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            if (EventOnLaunchEnd != null)
            {
                EventOnLaunchEnd(this, process as LBSpaceProcessEquipLaunchBase);
            }
            FireEventOnLaunchCycleEnd(this, false);
        }

        public virtual void OnProcessCancel(LBSpaceProcess process)
        {
            m_processingList.Remove(process);
            if (EventOnLaunchCancel != null)
            {
                EventOnLaunchCancel(this, process as LBSpaceProcessEquipLaunchBase);
            }
            FireEventOnLaunchCycleEnd(this, true);
        }
    }
}

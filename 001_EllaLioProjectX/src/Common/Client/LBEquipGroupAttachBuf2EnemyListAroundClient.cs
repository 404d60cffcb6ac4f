/*
 * Client-side reaction to synced launch events for an equip group that drives
 * LBSpaceProcessEquipAttachBufLaunch processes against a list of target ids. A launch starts in
 * OnSyncEventLaunch, which charges fuel or energy, registers the process with the owner ship and
 * records it in the inherited m_processingList; the process later calls the charge, fire, end or
 * cancel callbacks, and end or cancel untrack it and finish the launch cycle. Subscribers learn of
 * each stage through four events, each with add and remove accessors that swap their delegate
 * field atomically.
 */
namespace EllaLio.ProjectX.Common.Client
{
    using System;
    using System.Diagnostics;
    using System.Threading;

    /// <summary>
    /// The two process-source interfaces make this group the callback target of the processes it
    /// registers.
    /// </summary>
    public class LBEquipGroupAttachBuf2EnemyListAroundClient : LBEquipGroupAttachBuf2EnemyListAroundBase, ILBSpaceProcessEquipLaunchSource, ILBSpaceProcessSource
    {
        /// <summary>
        /// Delegate behind EventOnEquipLaunch, kept out of debugger displays; null while nobody is
        /// subscribed, hence the null checks before each invocation.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> m_eventOnEquipLaunch;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action<LBEquipGroupBase, StructProcessEquipLaunchBase> m_eventOnStartCharge;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> m_eventOnProcessFire;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> m_eventOnLaunchCancel;

        /// <summary>
        /// Everything is forwarded to the base constructor; this class keeps only its event
        /// delegates.
        /// </summary>
        public LBEquipGroupAttachBuf2EnemyListAroundClient(ILBInSpaceShip ownerShip, LBStaticWeaponEquipSlotGroup staticSlotGroup) : base(ownerShip, staticSlotGroup)
        {
        }

        /// <summary>
        /// The bool result is false only for a dead owner ship; every other call completes the
        /// launch and yields true.
        /// </summary>
        public bool OnSyncEventLaunch(LBSpaceProcessEquipAttachBufLaunch process, uint groupCDEndTime)
        {
            // Bailing out here, before any assignment, leaves cooldown, resources and tracked
            // processes untouched for a dead ship.
            if (this.m_ownerShip.IsDead())
            {
                return false;
            }
            // The group's ready time is taken directly from the synced cooldown end time.
            this.m_readyForLaunchTime = groupCDEndTime;
            // The resource depends on the group: fuel from the flagship info for a player flagship
            // weapon group, otherwise current energy.
            if (base.IsPlayerFlagShipWeaponEquipGroup())
            {
                ((ILBInSpaceFlagShip) this.m_ownerShip).GetLBFlagShipBasicInfo().ChangeFuel(-process.GetCostFuel());
            }
            else
            {
                // Negating the cost turns it into a deduction; a cost of 25 against 80 energy
                // leaves 55.
                this.m_ownerShip.GetLBBasicCtx().ChangeCurrEnergy(-process.GetCostEnergy(), true);
            }
            // The process goes into the owner's container first and into this group's list second,
            // both before any event fires.
            this.m_ownerShip.GetLBProcessContainer().RegistProcess(process);
            this.m_processingList.Add(process);
            // Target ids that the space context cannot resolve are dropped without error, e.g. ids
            // {3, 5, 8} with 5 unresolved produce two per-target launch notifications.
            foreach (uint num in process.GetAttachBufTarget())
            {
                ILBSpaceTarget spaceTargetById = this.m_ownerShip.GetSpaceCtx().GetSpaceTargetById(num);
                if (spaceTargetById != null)
                {
                    base.FireEventOnLaunch2Target(this, spaceTargetById);
                }
            }
            // Raised once per launch, after the per-target notifications.
            if (this.m_eventOnEquipLaunch != null)
            {
                this.m_eventOnEquipLaunch(this, process);
            }
            // Marks the start of the launch cycle as the final step of a successful launch.
            base.FireEventOnLaynchCycleStart(this);
            return true;
        }

        /// <summary>
        /// Forwards the start of charging; with no subscribers nothing is built or raised.
        /// </summary>
        public void OnProcessStartCharge(LBSpaceProcessEquipLaunchBase process)
        {
            if (this.m_eventOnStartCharge != null)
            {
                // Packs the destination target and charge time into the event argument instead of
                // passing the process.
                StructProcessEquipLaunchBase arg = new StructProcessEquipLaunchBase(process.GetDestTarget(), process.GetChargeTime());
                this.m_eventOnStartCharge(this, arg);
            }
        }

        /// <summary>
        /// Forwards the fire stage, passing the process through unchanged.
        /// </summary>
        public void OnProcessFire(LBSpaceProcessEquipLaunchBase process)
        {
            if (this.m_eventOnProcessFire != null)
            {
                this.m_eventOnProcessFire(this, process);
            }
        }

        /// <summary>
        /// Completion path: untracks the process and ends the cycle with false, whereas
        /// cancellation passes true.
        /// </summary>
        public void OnProcessEnd(LBSpaceProcess process)
        {
            this.m_processingList.Remove(process);
            base.FireEventOnLaunchCycleEnd(this, false);
        }

        /// <summary>
        /// Overridable; an override that omits this body would leave the process in the list and
        /// the launch cycle unfinished.
        /// </summary>
        public virtual void OnProcessCancel(LBSpaceProcess process)
        {
            this.m_processingList.Remove(process);
            // Only an attach-buf launch process triggers the cancel event; other processes are
            // still removed and still end the cycle.
            LBSpaceProcessEquipAttachBufLaunch item = process as LBSpaceProcessEquipAttachBufLaunch;
            if ((item != null) && (this.m_eventOnLaunchCancel != null))
            {
                this.m_eventOnLaunchCancel(this, item);
            }
            // The true flag is what marks this cycle end as a cancellation.
            base.FireEventOnLaunchCycleEnd(this, true);
        }

        /// <summary>
        /// Effect callbacks are part of the callback set but produce no reaction here.
        /// </summary>
        public void OnProcessEffect(LBSpaceProcessEquipLaunchBase process, string effect)
        {
        }

        /// <summary>
        /// Subscription uses an atomic swap loop instead of a lock, so concurrent add or remove
        /// calls never lose a handler.
        /// </summary>
        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnEquipLaunch
        {
            add
            {
                // Starting value for the loop; each retry works from the value the previous swap
                // observed.
                Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> eventOnEquipLaunch = this.m_eventOnEquipLaunch;
                while (true)
                {
                    Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> a = eventOnEquipLaunch;
                    Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> objB = (Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase>) Delegate.Combine(a, value);
                    // Writes the combined delegate only if the field still equals the value read,
                    // and returns what the field held at that moment.
                    eventOnEquipLaunch = Interlocked.CompareExchange<Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase>>(ref this.m_eventOnEquipLaunch, objB, a);
                    // Equality means this thread's update landed; a different value means another
                    // update intervened, so the combine is redone on that value.
                    if (ReferenceEquals(eventOnEquipLaunch, a))
                    {
                        return;
                    }
                }
            }
            // Unsubscription follows the same loop; removing a handler that is not present returns
            // the same delegate, so the loop ends at once with no change.
            remove
            {
                Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> eventOnEquipLaunch = this.m_eventOnEquipLaunch;
                while (true)
                {
                    Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> source = eventOnEquipLaunch;
                    Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> objB = (Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase>) Delegate.Remove(source, value);
                    eventOnEquipLaunch = Interlocked.CompareExchange<Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase>>(ref this.m_eventOnEquipLaunch, objB, source);
                    if (ReferenceEquals(eventOnEquipLaunch, source))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Charge-start event, carrying the struct built in OnProcessStartCharge.
        /// </summary>
        public event Action<LBEquipGroupBase, StructProcessEquipLaunchBase> EventOnStartCharge
        {
            add
            {
                Action<LBEquipGroupBase, StructProcessEquipLaunchBase> eventOnStartCharge = this.m_eventOnStartCharge;
                while (true)
                {
                    Action<LBEquipGroupBase, StructProcessEquipLaunchBase> a = eventOnStartCharge;
                    Action<LBEquipGroupBase, StructProcessEquipLaunchBase> objB = (Action<LBEquipGroupBase, StructProcessEquipLaunchBase>) Delegate.Combine(a, value);
                    eventOnStartCharge = Interlocked.CompareExchange<Action<LBEquipGroupBase, StructProcessEquipLaunchBase>>(ref this.m_eventOnStartCharge, objB, a);
                    if (ReferenceEquals(eventOnStartCharge, a))
                    {
                        return;
                    }
                }
            }
            remove
            {
                Action<LBEquipGroupBase, StructProcessEquipLaunchBase> eventOnStartCharge = this.m_eventOnStartCharge;
                while (true)
                {
                    Action<LBEquipGroupBase, StructProcessEquipLaunchBase> source = eventOnStartCharge;
                    Action<LBEquipGroupBase, StructProcessEquipLaunchBase> objB = (Action<LBEquipGroupBase, StructProcessEquipLaunchBase>) Delegate.Remove(source, value);
                    eventOnStartCharge = Interlocked.CompareExchange<Action<LBEquipGroupBase, StructProcessEquipLaunchBase>>(ref this.m_eventOnStartCharge, objB, source);
                    if (ReferenceEquals(eventOnStartCharge, source))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Fire event, raised from OnProcessFire with the process itself.
        /// </summary>
        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnProcessFire
        {
            add
            {
                Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> eventOnProcessFire = this.m_eventOnProcessFire;
                while (true)
                {
                    Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> a = eventOnProcessFire;
                    Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> objB = (Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase>) Delegate.Combine(a, value);
                    eventOnProcessFire = Interlocked.CompareExchange<Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase>>(ref this.m_eventOnProcessFire, objB, a);
                    if (ReferenceEquals(eventOnProcessFire, a))
                    {
                        return;
                    }
                }
            }
            remove
            {
                Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> eventOnProcessFire = this.m_eventOnProcessFire;
                while (true)
                {
                    Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> source = eventOnProcessFire;
                    Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> objB = (Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase>) Delegate.Remove(source, value);
                    eventOnProcessFire = Interlocked.CompareExchange<Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase>>(ref this.m_eventOnProcessFire, objB, source);
                    if (ReferenceEquals(eventOnProcessFire, source))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Cancel event, raised from OnProcessCancel only when the cancelled process is an
        /// attach-buf launch.
        /// </summary>
        public event Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> EventOnLaunchCancel
        {
            add
            {
                Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> eventOnLaunchCancel = this.m_eventOnLaunchCancel;
                while (true)
                {
                    Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> a = eventOnLaunchCancel;
                    Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> objB = (Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase>) Delegate.Combine(a, value);
                    eventOnLaunchCancel = Interlocked.CompareExchange<Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase>>(ref this.m_eventOnLaunchCancel, objB, a);
                    if (ReferenceEquals(eventOnLaunchCancel, a))
                    {
                        return;
                    }
                }
            }
            remove
            {
                Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> eventOnLaunchCancel = this.m_eventOnLaunchCancel;
                while (true)
                {
                    Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> source = eventOnLaunchCancel;
                    Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase> objB = (Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase>) Delegate.Remove(source, value);
                    eventOnLaunchCancel = Interlocked.CompareExchange<Action<LBEquipGroupBase, LBSpaceProcessEquipLaunchBase>>(ref this.m_eventOnLaunchCancel, objB, source);
                    if (ReferenceEquals(eventOnLaunchCancel, source))
                    {
                        return;
                    }
                }
            }
        }
    }
}

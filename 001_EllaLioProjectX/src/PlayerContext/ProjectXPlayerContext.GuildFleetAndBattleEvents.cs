/*
 * Declares twenty-three events of the player context, covering guild fleet notifications and guild
 * solar system, building, battle and currency replies, each with its own add and remove accessors.
 * Every accessor first reads its own static DelegateBridge hook. When that hook is set, the hook
 * receives the instance and the handler, and the accessor returns without touching local state.
 * Otherwise the accessor builds a new handler list with Delegate.Combine or Delegate.Remove and
 * swaps it into the matching m_event field with Interlocked.CompareExchange, retrying until no
 * other thread changed the field in between. Nothing here raises an event; these members only
 * maintain the handler lists that the fields hold.
 */
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.Utils;
using IL;
using System;
using System.Collections.Generic;
using System.Threading;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        /// <summary>
        /// Add hooks, one per event, listed by event name rather than in declaration order. They
        /// are static, so one assignment applies to the add accessor of every instance of the
        /// class, and the instance is told apart only by the this argument each accessor passes in.
        /// Nothing in this file assigns them, so they start as null and the local lists are used.
        /// </summary>
        private static DelegateBridge __Hotfix_add_EventOnGuildBattleDeclareCostAck;
        private static DelegateBridge __Hotfix_add_EventOnGuildBattleReportInfoAck;
        private static DelegateBridge __Hotfix_add_EventOnGuildBattleSimpleReportInfoAck;
        private static DelegateBridge __Hotfix_add_EventOnGuildBuildingBattleStartAck;
        private static DelegateBridge __Hotfix_add_EventOnGuildBuildingDeployUpgradeAck;
        private static DelegateBridge __Hotfix_add_EventOnGuildBuildingRecycleAck;
        private static DelegateBridge __Hotfix_add_EventOnGuildCurrencyLogInfoAck;
        private static DelegateBridge __Hotfix_add_EventOnGuildFleetBasicInfoUpdateNtf;
        private static DelegateBridge __Hotfix_add_EventOnGuildFleetDismissNtf;
        /// <summary>
        /// Fire focus and protect target share the Action&lt;uint&gt; shape, but each has its own
        /// add hook here and its own remove hook below. Patching one leaves the other on its local
        /// list.
        /// </summary>
        private static DelegateBridge __Hotfix_add_EventOnGuildFleetFireFocusTargetNtf;
        private static DelegateBridge __Hotfix_add_EventOnGuildFleetKickOutNtf;
        private static DelegateBridge __Hotfix_add_EventOnGuildFleetMemberJoinNtf;
        private static DelegateBridge __Hotfix_add_EventOnGuildFleetMemberLeaveNtf;
        private static DelegateBridge __Hotfix_add_EventOnGuildFleetMemberListUpdateNtf;
        /// <summary>
        /// The two parameterless fleet events have hooks of the same DelegateBridge type as the
        /// typed events, so a hook field carries no sign of the payload shape it serves.
        /// </summary>
        private static DelegateBridge __Hotfix_add_EventOnGuildFleetMembersJumpingNtf;
        private static DelegateBridge __Hotfix_add_EventOnGuildFleetMembersUseStargateNtf;
        private static DelegateBridge __Hotfix_add_EventOnGuildFleetProtectTargetNtf;
        private static DelegateBridge __Hotfix_add_EventOnGuildFleetRenameNtf;
        private static DelegateBridge __Hotfix_add_EventOnGuildOccupiedSolarSystemInfoAck;
        private static DelegateBridge __Hotfix_add_EventOnGuildSolarSystemBasicInfoAck;
        private static DelegateBridge __Hotfix_add_EventOnGuildSolarSystemBattleInfoAck;
        private static DelegateBridge __Hotfix_add_EventOnGuildSolarSystemBuildingInfoAck;
        /// <summary>
        /// Last add hook. Each of the twenty-three add accessors in this file reads exactly one of
        /// these fields and no other.
        /// </summary>
        private static DelegateBridge __Hotfix_add_EventOnGuildSovereignBattleStartReqAck;
        /// <summary>
        /// Remove hooks, matched by name one to one with the add hooks above. Each accessor reads
        /// only its own hook, so setting the add hook of an event without its remove hook splits
        /// that event's subscriptions between the patch and the local field.
        /// </summary>
        private static DelegateBridge __Hotfix_remove_EventOnGuildBattleDeclareCostAck;
        private static DelegateBridge __Hotfix_remove_EventOnGuildBattleReportInfoAck;
        private static DelegateBridge __Hotfix_remove_EventOnGuildBattleSimpleReportInfoAck;
        private static DelegateBridge __Hotfix_remove_EventOnGuildBuildingBattleStartAck;
        private static DelegateBridge __Hotfix_remove_EventOnGuildBuildingDeployUpgradeAck;
        private static DelegateBridge __Hotfix_remove_EventOnGuildBuildingRecycleAck;
        /// <summary>
        /// Read only by the remove accessor of the currency log event, the one reply event that
        /// passes a whole reply object.
        /// </summary>
        private static DelegateBridge __Hotfix_remove_EventOnGuildCurrencyLogInfoAck;
        private static DelegateBridge __Hotfix_remove_EventOnGuildFleetBasicInfoUpdateNtf;
        private static DelegateBridge __Hotfix_remove_EventOnGuildFleetDismissNtf;
        private static DelegateBridge __Hotfix_remove_EventOnGuildFleetFireFocusTargetNtf;
        private static DelegateBridge __Hotfix_remove_EventOnGuildFleetKickOutNtf;
        private static DelegateBridge __Hotfix_remove_EventOnGuildFleetMemberJoinNtf;
        private static DelegateBridge __Hotfix_remove_EventOnGuildFleetMemberLeaveNtf;
        private static DelegateBridge __Hotfix_remove_EventOnGuildFleetMemberListUpdateNtf;
        private static DelegateBridge __Hotfix_remove_EventOnGuildFleetMembersJumpingNtf;
        private static DelegateBridge __Hotfix_remove_EventOnGuildFleetMembersUseStargateNtf;
        private static DelegateBridge __Hotfix_remove_EventOnGuildFleetProtectTargetNtf;
        private static DelegateBridge __Hotfix_remove_EventOnGuildFleetRenameNtf;
        private static DelegateBridge __Hotfix_remove_EventOnGuildOccupiedSolarSystemInfoAck;
        private static DelegateBridge __Hotfix_remove_EventOnGuildSolarSystemBasicInfoAck;
        private static DelegateBridge __Hotfix_remove_EventOnGuildSolarSystemBattleInfoAck;
        private static DelegateBridge __Hotfix_remove_EventOnGuildSolarSystemBuildingInfoAck;
        private static DelegateBridge __Hotfix_remove_EventOnGuildSovereignBattleStartReqAck;
        /// <summary>
        /// Raised with the fleet basic info notification object. Subscribers share that one
        /// instance.
        /// </summary>
        public event Action<GuildFleetBasicInfoUpdateNtf> EventOnGuildFleetBasicInfoUpdateNtf
        {
            // Runs on each += against this event from any caller. The accessor returns nothing, so
            // a subscriber cannot tell whether its handler went to the hook or to the local field.
            add
            {
                // When a patch has set this bridge, the accessor hands the handler to it and
                // returns. The local field below is then never touched, so handlers added this way
                // are invisible to whatever raises m_eventOnGuildFleetBasicInfoUpdateNtf directly.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildFleetBasicInfoUpdateNtf;
                // A null bridge is the usual case and falls through to the lock-free update. The
                // test reads the local copy, so a hook cleared by another thread between this
                // check and the call below cannot become a call on null.
                if (bridge != null)
                {
                    // The bridge receives this instance and the handler as a plain Delegate. The
                    // same entry point is shared by every add and remove in this file, so the
                    // patch alone decides whether it is a subscribe or an unsubscribe.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    // Returning here skips the loop entirely. No snapshot of the field is taken,
                    // and a null value is passed on to the hook rather than dropped as a no-op.
                    return;
                }
                // Snapshot read before the first pass. A stale value here costs one extra pass,
                // never a lost update, because the exchange checks it.
                Action<GuildFleetBasicInfoUpdateNtf> action = this.m_eventOnGuildFleetBasicInfoUpdateNtf;
                // The loop retries until no other subscriber raced this one. Each pass rebuilds
                // from the latest value, since delegate lists are immutable and Combine always
                // yields a new object, never an edited one.
                while (true)
                {
                    // right fixes this pass's expected value. It is both the base of the new list
                    // and the value the exchange compares against, so the two always agree within
                    // one pass.
                    Action<GuildFleetBasicInfoUpdateNtf> right = action;
                    // Combine with a null value returns the current list unchanged, so subscribing
                    // null is a no-op that still ends the loop on the first pass. Subscribing the
                    // same handler twice adds it twice, and it then runs twice per raise.
                    Action<GuildFleetBasicInfoUpdateNtf> updated = (Action<GuildFleetBasicInfoUpdateNtf>) Delegate.Combine(right, value);
                    // CompareExchange stores the combined list only if the field still holds the
                    // snapshot taken in this pass. It returns whatever the field held, so a
                    // handler added or removed by another thread in the meantime is never
                    // overwritten.
                    action = Interlocked.CompareExchange<Action<GuildFleetBasicInfoUpdateNtf>>(ref this.m_eventOnGuildFleetBasicInfoUpdateNtf, updated, right);
                    // ReferenceEquals is needed because delegates compare by value with ==. Two
                    // distinct lists holding the same handlers would look equal, and the loop
                    // could stop without having written anything.
                    if (ReferenceEquals(action, right))
                    {
                        // Success exit. Combine appends value after the existing handlers, so for
                        // a field holding [A, B], subscribing C leaves [A, B, C], and C comes last
                        // in the invocation list.
                        return;
                    }
                }
            }
            // Runs on each -= against this event. Like add it returns nothing, so unsubscribing a
            // handler that is not present gives no signal.
            remove
            {
                // The patch hook for remove is separate from the one for add. If only one of them
                // is set, handlers added through the patch cannot be taken off the local list, and
                // the reverse also holds.
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildFleetBasicInfoUpdateNtf;
                // Same local-copy test as in add, but against the remove hook, a different static
                // field that can be set or cleared on its own.
                if (bridge != null)
                {
                    // Nothing after this call runs. If the hook throws, the exception reaches the
                    // caller of -= and the local list is left as it was.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Snapshot for removal. An empty field, meaning null, makes Remove return null and
                // the exchange store null again.
                Action<GuildFleetBasicInfoUpdateNtf> action = this.m_eventOnGuildFleetBasicInfoUpdateNtf;
                while (true)
                {
                    // Each pass removes from the value last returned by the exchange, never from
                    // an older snapshot.
                    Action<GuildFleetBasicInfoUpdateNtf> right = action;
                    // Remove drops only the last matching occurrence. If a handler was added
                    // twice, it must be removed twice. Removing a handler that was never added
                    // returns the same list, so the exchange succeeds at once and nothing changes.
                    Action<GuildFleetBasicInfoUpdateNtf> updated = (Action<GuildFleetBasicInfoUpdateNtf>) Delegate.Remove(right, value);
                    // Same swap as in add. A concurrent add that lands between the snapshot and
                    // this call makes the exchange fail, and the next pass removes from the newer
                    // list, so that add is kept.
                    action = Interlocked.CompareExchange<Action<GuildFleetBasicInfoUpdateNtf>>(ref this.m_eventOnGuildFleetBasicInfoUpdateNtf, updated, right);
                    // Worked trace: the field holds [A, B]; this thread snapshots it and builds
                    // [A] to drop B. Meanwhile another thread adds C, so the field becomes [A, B,
                    // C] and the exchange returns that, failing this check. The next pass removes
                    // B from [A, B, C], giving [A, C], which is stored.
                    if (ReferenceEquals(action, right))
                    {
                        // Success exit. If this removed the last handler, Delegate.Remove returned
                        // null and the field is null again, the same state as before any
                        // subscription.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Raised with the full member list notification. The loop and bridge rules are the same as
        /// for the basic info event above.
        /// </summary>
        public event Action<GuildFleetMemberListUpdateNtf> EventOnGuildFleetMemberListUpdateNtf
        {
            // Same += path as the basic info event. This list lives in
            // m_eventOnGuildFleetMemberListUpdateNtf and is independent of the basic info list, so
            // each event must be subscribed separately.
            add
            {
                // A set add hook takes over this subscription, so
                // m_eventOnGuildFleetMemberListUpdateNtf is left untouched.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildFleetMemberListUpdateNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // A plain field read. The loop treats it only as a guess that the exchange must
                // confirm.
                Action<GuildFleetMemberListUpdateNtf> action = this.m_eventOnGuildFleetMemberListUpdateNtf;
                while (true)
                {
                    Action<GuildFleetMemberListUpdateNtf> right = action;
                    // A multicast value is flattened: combining [A] with a value holding [B, C]
                    // gives [A, B, C], three entries rather than two.
                    Action<GuildFleetMemberListUpdateNtf> updated = (Action<GuildFleetMemberListUpdateNtf>) Delegate.Combine(right, value);
                    action = Interlocked.CompareExchange<Action<GuildFleetMemberListUpdateNtf>>(ref this.m_eventOnGuildFleetMemberListUpdateNtf, updated, right);
                    // Reference equality with the snapshot is the only exit, so the loop ends only
                    // after an exchange by this thread has succeeded.
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            // Matching is by delegate equality, meaning the same target object and the same
            // method. A new delegate made from the same instance method on the same object
            // therefore removes the one added earlier.
            remove
            {
                // A set remove hook takes over this unsubscription, and the local list keeps any
                // handler it already held.
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildFleetMemberListUpdateNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<GuildFleetMemberListUpdateNtf> action = this.m_eventOnGuildFleetMemberListUpdateNtf;
                while (true)
                {
                    Action<GuildFleetMemberListUpdateNtf> right = action;
                    // A multicast value is removed as one contiguous run. Removing [B, C] from [A,
                    // B, C] gives [A], but removing [A, C] from it changes nothing, because A and
                    // C are not adjacent.
                    Action<GuildFleetMemberListUpdateNtf> updated = (Action<GuildFleetMemberListUpdateNtf>) Delegate.Remove(right, value);
                    action = Interlocked.CompareExchange<Action<GuildFleetMemberListUpdateNtf>>(ref this.m_eventOnGuildFleetMemberListUpdateNtf, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Raised once per member join notification.
        /// </summary>
        public event Action<GuildFleetMemberJoinNtf> EventOnGuildFleetMemberJoinNtf
        {
            add
            {
                // Bridge check comes first, so a patched add never reaches the lock-free loop.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildFleetMemberJoinNtf;
                if (bridge != null)
                {
                    // The hook decides what happens to the handler. This accessor keeps no record
                    // that the subscription took place.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<GuildFleetMemberJoinNtf> action = this.m_eventOnGuildFleetMemberJoinNtf;
                while (true)
                {
                    Action<GuildFleetMemberJoinNtf> right = action;
                    Action<GuildFleetMemberJoinNtf> updated = (Action<GuildFleetMemberJoinNtf>) Delegate.Combine(right, value);
                    // Two threads adding A and B to an empty field both snapshot null. One stores
                    // [A]; the other's exchange returns [A] instead of null, fails, and its second
                    // pass stores [A, B]. Neither handler is lost.
                    action = Interlocked.CompareExchange<Action<GuildFleetMemberJoinNtf>>(ref this.m_eventOnGuildFleetMemberJoinNtf, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                // The static hook is copied into a local before the test, so the test and the call
                // see the same value even if another thread reassigns the hook.
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildFleetMemberJoinNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Remove builds a new list and never edits the old one. A reader that took the
                // field before the exchange still holds the old list, including the removed
                // handler.
                Action<GuildFleetMemberJoinNtf> action = this.m_eventOnGuildFleetMemberJoinNtf;
                while (true)
                {
                    Action<GuildFleetMemberJoinNtf> right = action;
                    Action<GuildFleetMemberJoinNtf> updated = (Action<GuildFleetMemberJoinNtf>) Delegate.Remove(right, value);
                    action = Interlocked.CompareExchange<Action<GuildFleetMemberJoinNtf>>(ref this.m_eventOnGuildFleetMemberJoinNtf, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Raised once per member leave notification. It is a separate event from kick-out below,
        /// so a handler wanting every departure must subscribe to both.
        /// </summary>
        public event Action<GuildFleetMemberLeaveNtf> EventOnGuildFleetMemberLeaveNtf
        {
            add
            {
                // Patched subscriptions bypass m_eventOnGuildFleetMemberLeaveNtf entirely.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildFleetMemberLeaveNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<GuildFleetMemberLeaveNtf> action = this.m_eventOnGuildFleetMemberLeaveNtf;
                while (true)
                {
                    Action<GuildFleetMemberLeaveNtf> right = action;
                    Action<GuildFleetMemberLeaveNtf> updated = (Action<GuildFleetMemberLeaveNtf>) Delegate.Combine(right, value);
                    // The loop is lock-free but not wait-free. A pass repeats only when another
                    // thread stored a new list in between, so every failed pass means some other
                    // update has completed.
                    action = Interlocked.CompareExchange<Action<GuildFleetMemberLeaveNtf>>(ref this.m_eventOnGuildFleetMemberLeaveNtf, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildFleetMemberLeaveNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<GuildFleetMemberLeaveNtf> action = this.m_eventOnGuildFleetMemberLeaveNtf;
                while (true)
                {
                    Action<GuildFleetMemberLeaveNtf> right = action;
                    // Remove with a null value returns the list unchanged, so -= null is a no-op
                    // that ends on the first pass, just as += null does.
                    Action<GuildFleetMemberLeaveNtf> updated = (Action<GuildFleetMemberLeaveNtf>) Delegate.Remove(right, value);
                    action = Interlocked.CompareExchange<Action<GuildFleetMemberLeaveNtf>>(ref this.m_eventOnGuildFleetMemberLeaveNtf, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Raised for a kick-out notification, carrying the notification object itself.
        /// </summary>
        public event Action<GuildFleetKickOutNtf> EventOnGuildFleetKickOutNtf
        {
            add
            {
                // The patch hook replaces the whole add, including the retry loop.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildFleetKickOutNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<GuildFleetKickOutNtf> action = this.m_eventOnGuildFleetKickOutNtf;
                while (true)
                {
                    Action<GuildFleetKickOutNtf> right = action;
                    // Duplicate example: adding A twice to an empty field gives [A, A]. One -= A
                    // afterwards leaves [A], so A stays in the list until it is removed a second
                    // time.
                    Action<GuildFleetKickOutNtf> updated = (Action<GuildFleetKickOutNtf>) Delegate.Combine(right, value);
                    action = Interlocked.CompareExchange<Action<GuildFleetKickOutNtf>>(ref this.m_eventOnGuildFleetKickOutNtf, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildFleetKickOutNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<GuildFleetKickOutNtf> action = this.m_eventOnGuildFleetKickOutNtf;
                while (true)
                {
                    Action<GuildFleetKickOutNtf> right = action;
                    // Order is kept on removal: removing B from [A, B, C] yields [A, C].
                    Action<GuildFleetKickOutNtf> updated = (Action<GuildFleetKickOutNtf>) Delegate.Remove(right, value);
                    action = Interlocked.CompareExchange<Action<GuildFleetKickOutNtf>>(ref this.m_eventOnGuildFleetKickOutNtf, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Raised when the fleet dismiss notification arrives.
        /// </summary>
        public event Action<GuildFleetDismissNtf> EventOnGuildFleetDismissNtf
        {
            add
            {
                // With the hook set, nothing is combined into m_eventOnGuildFleetDismissNtf.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildFleetDismissNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<GuildFleetDismissNtf> action = this.m_eventOnGuildFleetDismissNtf;
                while (true)
                {
                    Action<GuildFleetDismissNtf> right = action;
                    // Combine allocates a fresh list on every pass, so a failed pass throws its
                    // result away and allocates again. Heavy contention costs allocations, not
                    // lost updates.
                    Action<GuildFleetDismissNtf> updated = (Action<GuildFleetDismissNtf>) Delegate.Combine(right, value);
                    action = Interlocked.CompareExchange<Action<GuildFleetDismissNtf>>(ref this.m_eventOnGuildFleetDismissNtf, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildFleetDismissNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Remove below works on right, a value this thread already holds, never on the
                // live field, so a concurrent writer cannot change the list while Remove reads it.
                Action<GuildFleetDismissNtf> action = this.m_eventOnGuildFleetDismissNtf;
                while (true)
                {
                    Action<GuildFleetDismissNtf> right = action;
                    Action<GuildFleetDismissNtf> updated = (Action<GuildFleetDismissNtf>) Delegate.Remove(right, value);
                    action = Interlocked.CompareExchange<Action<GuildFleetDismissNtf>>(ref this.m_eventOnGuildFleetDismissNtf, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Raised with the rename notification object.
        /// </summary>
        public event Action<GuildFleetRenameNtf> EventOnGuildFleetRenameNtf
        {
            add
            {
                // The hook takes priority over the local handler list.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildFleetRenameNtf;
                // Rename handlers added while this hook is set are never in
                // m_eventOnGuildFleetRenameNtf. Clearing the hook later does not move them into
                // the field.
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<GuildFleetRenameNtf> action = this.m_eventOnGuildFleetRenameNtf;
                while (true)
                {
                    Action<GuildFleetRenameNtf> right = action;
                    Action<GuildFleetRenameNtf> updated = (Action<GuildFleetRenameNtf>) Delegate.Combine(right, value);
                    action = Interlocked.CompareExchange<Action<GuildFleetRenameNtf>>(ref this.m_eventOnGuildFleetRenameNtf, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildFleetRenameNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<GuildFleetRenameNtf> action = this.m_eventOnGuildFleetRenameNtf;
                while (true)
                {
                    Action<GuildFleetRenameNtf> right = action;
                    Action<GuildFleetRenameNtf> updated = (Action<GuildFleetRenameNtf>) Delegate.Remove(right, value);
                    action = Interlocked.CompareExchange<Action<GuildFleetRenameNtf>>(ref this.m_eventOnGuildFleetRenameNtf, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Carries a single uint from the notification rather than a message object, so subscribers
        /// get only that value.
        /// </summary>
        public event Action<uint> EventOnGuildFleetFireFocusTargetNtf
        {
            // Handlers must be Action<uint>. A method taking int cannot be subscribed, because
            // method group conversion does not change the parameter type between int and uint.
            add
            {
                // A patched add skips the local combine for this uint event as well.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildFleetFireFocusTargetNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<uint> action = this.m_eventOnGuildFleetFireFocusTargetNtf;
                while (true)
                {
                    Action<uint> right = action;
                    // The value-type payload does not change how lists are joined. Combine only
                    // requires both delegates to be Action<uint> and never looks at argument
                    // values.
                    Action<uint> updated = (Action<uint>) Delegate.Combine(right, value);
                    action = Interlocked.CompareExchange<Action<uint>>(ref this.m_eventOnGuildFleetFireFocusTargetNtf, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildFleetFireFocusTargetNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<uint> action = this.m_eventOnGuildFleetFireFocusTargetNtf;
                while (true)
                {
                    Action<uint> right = action;
                    Action<uint> updated = (Action<uint>) Delegate.Remove(right, value);
                    action = Interlocked.CompareExchange<Action<uint>>(ref this.m_eventOnGuildFleetFireFocusTargetNtf, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same uint payload shape as the fire focus event. Handlers for the two are kept in
        /// separate fields and never cross.
        /// </summary>
        public event Action<uint> EventOnGuildFleetProtectTargetNtf
        {
            add
            {
                // The hook replaces the whole add.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildFleetProtectTargetNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Because the protect target event shares the Action<uint> type with fire focus,
                // one handler can be added to both. It is then stored once in each field, and
                // removing it from one leaves it in the other.
                Action<uint> action = this.m_eventOnGuildFleetProtectTargetNtf;
                while (true)
                {
                    Action<uint> right = action;
                    Action<uint> updated = (Action<uint>) Delegate.Combine(right, value);
                    action = Interlocked.CompareExchange<Action<uint>>(ref this.m_eventOnGuildFleetProtectTargetNtf, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildFleetProtectTargetNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<uint> action = this.m_eventOnGuildFleetProtectTargetNtf;
                while (true)
                {
                    Action<uint> right = action;
                    Action<uint> updated = (Action<uint>) Delegate.Remove(right, value);
                    action = Interlocked.CompareExchange<Action<uint>>(ref this.m_eventOnGuildFleetProtectTargetNtf, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Parameterless event. Subscribers learn only that the notification arrived, not which
        /// members it concerned.
        /// </summary>
        public event Action EventOnGuildFleetMembersJumpingNtf
        {
            add
            {
                // A patched add does not touch m_eventOnGuildFleetMembersJumpingNtf.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildFleetMembersJumpingNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.m_eventOnGuildFleetMembersJumpingNtf;
                while (true)
                {
                    Action right = action;
                    // With the non-generic Action, the cast still holds because both operands are
                    // Action or null.
                    Action updated = (Action) Delegate.Combine(right, value);
                    // The generic CompareExchange takes a reference type argument and compares by
                    // reference, not by delegate equality, which matches the ReferenceEquals check
                    // that follows.
                    action = Interlocked.CompareExchange<Action>(ref this.m_eventOnGuildFleetMembersJumpingNtf, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildFleetMembersJumpingNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.m_eventOnGuildFleetMembersJumpingNtf;
                while (true)
                {
                    Action right = action;
                    Action updated = (Action) Delegate.Remove(right, value);
                    action = Interlocked.CompareExchange<Action>(ref this.m_eventOnGuildFleetMembersJumpingNtf, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Parameterless like the jumping event, and kept in its own field.
        /// </summary>
        public event Action EventOnGuildFleetMembersUseStargateNtf
        {
            add
            {
                // The hook replaces the whole add.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildFleetMembersUseStargateNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.m_eventOnGuildFleetMembersUseStargateNtf;
                while (true)
                {
                    Action right = action;
                    Action updated = (Action) Delegate.Combine(right, value);
                    action = Interlocked.CompareExchange<Action>(ref this.m_eventOnGuildFleetMembersUseStargateNtf, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildFleetMembersUseStargateNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action action = this.m_eventOnGuildFleetMembersUseStargateNtf;
                while (true)
                {
                    Action right = action;
                    Action updated = (Action) Delegate.Remove(right, value);
                    action = Interlocked.CompareExchange<Action>(ref this.m_eventOnGuildFleetMembersUseStargateNtf, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Reply events from here on pass one int from the reply to each handler.
        /// </summary>
        public event Action<int> EventOnGuildBattleSimpleReportInfoAck
        {
            // The first of the reply events. Every int reply event keeps its own field and its own
            // pair of hooks, just like the notification events above.
            add
            {
                // A patched add skips the local list for this reply.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildBattleSimpleReportInfoAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildBattleSimpleReportInfoAck;
                while (true)
                {
                    Action<int> right = action;
                    // Subscribing a handler here and to EventOnGuildBattleReportInfoAck stores it
                    // in two unrelated fields. Removing it from one leaves it in the other.
                    Action<int> updated = (Action<int>) Delegate.Combine(right, value);
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildBattleSimpleReportInfoAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildBattleSimpleReportInfoAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildBattleSimpleReportInfoAck;
                while (true)
                {
                    Action<int> right = action;
                    Action<int> updated = (Action<int>) Delegate.Remove(right, value);
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildBattleSimpleReportInfoAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Raised with the int from the sovereign battle start reply.
        /// </summary>
        public event Action<int> EventOnGuildSovereignBattleStartReqAck
        {
            add
            {
                // With the hook set, m_eventOnGuildSovereignBattleStartReqAck stays unchanged.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildSovereignBattleStartReqAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildSovereignBattleStartReqAck;
                while (true)
                {
                    Action<int> right = action;
                    Action<int> updated = (Action<int>) Delegate.Combine(right, value);
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildSovereignBattleStartReqAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildSovereignBattleStartReqAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildSovereignBattleStartReqAck;
                while (true)
                {
                    Action<int> right = action;
                    // A -= with a delegate bound to a different target object does not match, even
                    // for the same method. The exchange then succeeds with an unchanged list.
                    Action<int> updated = (Action<int>) Delegate.Remove(right, value);
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildSovereignBattleStartReqAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Separate from the simple report event above. A handler on one is not called for the
        /// other.
        /// </summary>
        public event Action<int> EventOnGuildBattleReportInfoAck
        {
            add
            {
                // The hook replaces the whole add.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildBattleReportInfoAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildBattleReportInfoAck;
                while (true)
                {
                    Action<int> right = action;
                    Action<int> updated = (Action<int>) Delegate.Combine(right, value);
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildBattleReportInfoAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildBattleReportInfoAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildBattleReportInfoAck;
                while (true)
                {
                    Action<int> right = action;
                    Action<int> updated = (Action<int>) Delegate.Remove(right, value);
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildBattleReportInfoAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Raised with the int from the occupied solar system reply.
        /// </summary>
        public event Action<int> EventOnGuildOccupiedSolarSystemInfoAck
        {
            // The int reaches each handler by value, so a handler that changes its parameter does
            // not change what the next handler in the list receives.
            add
            {
                // A patched add leaves the local list untouched.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildOccupiedSolarSystemInfoAck;
                if (bridge != null)
                {
                    // The handler is handed to the hook even if it is already in the local list.
                    // That local entry stays in the field whatever the hook does.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildOccupiedSolarSystemInfoAck;
                while (true)
                {
                    Action<int> right = action;
                    Action<int> updated = (Action<int>) Delegate.Combine(right, value);
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildOccupiedSolarSystemInfoAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildOccupiedSolarSystemInfoAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildOccupiedSolarSystemInfoAck;
                while (true)
                {
                    Action<int> right = action;
                    Action<int> updated = (Action<int>) Delegate.Remove(right, value);
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildOccupiedSolarSystemInfoAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Raised with the int from the solar system basic info reply.
        /// </summary>
        public event Action<int> EventOnGuildSolarSystemBasicInfoAck
        {
            add
            {
                // The hook replaces the whole add.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildSolarSystemBasicInfoAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildSolarSystemBasicInfoAck;
                while (true)
                {
                    Action<int> right = action;
                    // Combine does not check for duplicates. Subscribing the same method three
                    // times leaves it three times in m_eventOnGuildSolarSystemBasicInfoAck until
                    // three matching removes run.
                    Action<int> updated = (Action<int>) Delegate.Combine(right, value);
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildSolarSystemBasicInfoAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildSolarSystemBasicInfoAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildSolarSystemBasicInfoAck;
                while (true)
                {
                    Action<int> right = action;
                    Action<int> updated = (Action<int>) Delegate.Remove(right, value);
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildSolarSystemBasicInfoAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Raised with the int from the building info reply.
        /// </summary>
        public event Action<int> EventOnGuildSolarSystemBuildingInfoAck
        {
            add
            {
                // A patched add bypasses m_eventOnGuildSolarSystemBuildingInfoAck.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildSolarSystemBuildingInfoAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildSolarSystemBuildingInfoAck;
                while (true)
                {
                    Action<int> right = action;
                    Action<int> updated = (Action<int>) Delegate.Combine(right, value);
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildSolarSystemBuildingInfoAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildSolarSystemBuildingInfoAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildSolarSystemBuildingInfoAck;
                while (true)
                {
                    Action<int> right = action;
                    // If a concurrent remove already took this handler out, this pass finds
                    // nothing to remove. The exchange then stores the same list, and the loop
                    // exits.
                    Action<int> updated = (Action<int>) Delegate.Remove(right, value);
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildSolarSystemBuildingInfoAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Raised with the int from the solar system battle info reply.
        /// </summary>
        public event Action<int> EventOnGuildSolarSystemBattleInfoAck
        {
            add
            {
                // The hook replaces the whole add.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildSolarSystemBattleInfoAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildSolarSystemBattleInfoAck;
                while (true)
                {
                    Action<int> right = action;
                    Action<int> updated = (Action<int>) Delegate.Combine(right, value);
                    // With three concurrent adds of A, B and C to an empty field, the first
                    // exchange to land wins. The other two each fail at least once, and the final
                    // list holds all three in the order their exchanges succeeded.
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildSolarSystemBattleInfoAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildSolarSystemBattleInfoAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildSolarSystemBattleInfoAck;
                while (true)
                {
                    Action<int> right = action;
                    Action<int> updated = (Action<int>) Delegate.Remove(right, value);
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildSolarSystemBattleInfoAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Raised with the int from the deploy or upgrade reply.
        /// </summary>
        public event Action<int> EventOnGuildBuildingDeployUpgradeAck
        {
            add
            {
                // A patched add skips the local combine.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildBuildingDeployUpgradeAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildBuildingDeployUpgradeAck;
                while (true)
                {
                    Action<int> right = action;
                    Action<int> updated = (Action<int>) Delegate.Combine(right, value);
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildBuildingDeployUpgradeAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildBuildingDeployUpgradeAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildBuildingDeployUpgradeAck;
                while (true)
                {
                    Action<int> right = action;
                    Action<int> updated = (Action<int>) Delegate.Remove(right, value);
                    // Two threads each removing A from [A, B]: the first stores [B]. The second's
                    // exchange fails, its next pass gets Remove([B], A) = [B] back unchanged and
                    // stores it, so A is removed only once.
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildBuildingDeployUpgradeAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Raised with the int from the building recycle reply.
        /// </summary>
        public event Action<int> EventOnGuildBuildingRecycleAck
        {
            // Recycle replies have the same int payload shape as deploy and upgrade replies, but
            // the two events never share handlers or hooks.
            add
            {
                // The hook replaces the whole add.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildBuildingRecycleAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildBuildingRecycleAck;
                while (true)
                {
                    Action<int> right = action;
                    Action<int> updated = (Action<int>) Delegate.Combine(right, value);
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildBuildingRecycleAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildBuildingRecycleAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildBuildingRecycleAck;
                while (true)
                {
                    Action<int> right = action;
                    Action<int> updated = (Action<int>) Delegate.Remove(right, value);
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildBuildingRecycleAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The only two-argument event here. Handlers must take (int, long) in that order, and the
        /// cast below relies on both operands having exactly this type.
        /// </summary>
        public event Action<int, long> EventOnGuildBattleDeclareCostAck
        {
            add
            {
                // A patched add bypasses m_eventOnGuildBattleDeclareCostAck.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildBattleDeclareCostAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int, long> action = this.m_eventOnGuildBattleDeclareCostAck;
                while (true)
                {
                    Action<int, long> right = action;
                    // Combine requires both delegates to be the same exact type. A handler of
                    // another signature cannot reach this line because the event type fixes
                    // value's type.
                    Action<int, long> updated = (Action<int, long>) Delegate.Combine(right, value);
                    // The type argument of CompareExchange must match the field's declared type,
                    // so it has to be changed together with the event's delegate type.
                    action = Interlocked.CompareExchange<Action<int, long>>(ref this.m_eventOnGuildBattleDeclareCostAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildBattleDeclareCostAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int, long> action = this.m_eventOnGuildBattleDeclareCostAck;
                while (true)
                {
                    Action<int, long> right = action;
                    // Remove also needs matching delegate types. Only target and method decide
                    // which entry is removed; the int and long arguments play no part in matching.
                    Action<int, long> updated = (Action<int, long>) Delegate.Remove(right, value);
                    action = Interlocked.CompareExchange<Action<int, long>>(ref this.m_eventOnGuildBattleDeclareCostAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Raised with the int from the building battle start reply.
        /// </summary>
        public event Action<int> EventOnGuildBuildingBattleStartAck
        {
            add
            {
                // The hook replaces the whole add.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildBuildingBattleStartAck;
                if (bridge != null)
                {
                    // When the hook takes this add, the handler never reaches
                    // m_eventOnGuildBuildingBattleStartAck. A later -= with no remove hook set
                    // therefore finds nothing to remove, and Remove returns the list unchanged.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildBuildingBattleStartAck;
                while (true)
                {
                    Action<int> right = action;
                    Action<int> updated = (Action<int>) Delegate.Combine(right, value);
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildBuildingBattleStartAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildBuildingBattleStartAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<int> action = this.m_eventOnGuildBuildingBattleStartAck;
                while (true)
                {
                    Action<int> right = action;
                    Action<int> updated = (Action<int>) Delegate.Remove(right, value);
                    // A concurrent add of B and remove of A on a field holding [A] ends as [B] in
                    // either order. Add first gives [A, B] and then [B]; remove first gives null
                    // and then B alone.
                    action = Interlocked.CompareExchange<Action<int>>(ref this.m_eventOnGuildBuildingBattleStartAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other replies, this one passes the whole reply object to each handler.
        /// </summary>
        public event Action<GuildCurrencyLogInfoAck> EventOnGuildCurrencyLogInfoAck
        {
            add
            {
                // A patched add leaves m_eventOnGuildCurrencyLogInfoAck as it was.
                DelegateBridge bridge = __Hotfix_add_EventOnGuildCurrencyLogInfoAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<GuildCurrencyLogInfoAck> action = this.m_eventOnGuildCurrencyLogInfoAck;
                while (true)
                {
                    Action<GuildCurrencyLogInfoAck> right = action;
                    // When the field is null, Combine returns value itself, so after the first
                    // subscription the field holds the very delegate the subscriber passed in.
                    Action<GuildCurrencyLogInfoAck> updated = (Action<GuildCurrencyLogInfoAck>) Delegate.Combine(right, value);
                    action = Interlocked.CompareExchange<Action<GuildCurrencyLogInfoAck>>(ref this.m_eventOnGuildCurrencyLogInfoAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
            remove
            {
                // A patched remove cannot take off handlers that were added locally before the
                // patch was set.
                DelegateBridge bridge = __Hotfix_remove_EventOnGuildCurrencyLogInfoAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                Action<GuildCurrencyLogInfoAck> action = this.m_eventOnGuildCurrencyLogInfoAck;
                while (true)
                {
                    Action<GuildCurrencyLogInfoAck> right = action;
                    // Removing from an empty list yields null, and storing null again is harmless.
                    Action<GuildCurrencyLogInfoAck> updated = (Action<GuildCurrencyLogInfoAck>) Delegate.Remove(right, value);
                    // The returned prior value drives the exit check. If it equals right, this
                    // swap landed; any other value, including null after another thread removed
                    // the last handler, starts a new pass from that value.
                    action = Interlocked.CompareExchange<Action<GuildCurrencyLogInfoAck>>(ref this.m_eventOnGuildCurrencyLogInfoAck, updated, right);
                    if (ReferenceEquals(action, right))
                    {
                        return;
                    }
                }
            }
        }
    }
}

/*
 * Declares twenty-three public events on the player context. Each event has its own add and remove
 * accessors over a private per-instance delegate field that starts out null. Every accessor first
 * copies its own static hook field into a local. When that copy is non-null, the hook is given
 * this instance and the handler, and the accessor returns without touching the backing field.
 * Otherwise the accessor rebuilds the field with Delegate.Combine or Delegate.Remove inside a
 * compare-and-swap loop, so concurrent subscriptions and unsubscriptions from several threads are
 * not lost. The accessors only maintain subscriber lists and never invoke a handler themselves.
 */
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        /// <summary>
        /// Each of these static fields is the add-side hook for one event below, and only that
        /// event's add accessor reads it. Because the fields are static, setting one redirects that
        /// accessor on every instance of the class at once, not on a single player context.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_add_EventOnFlagShipTeleportFailNtf;
        private static IL.DelegateBridge __Hotfix_add_EventOnGuildAntiTeleportEffectActivateAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnGuildAntiTeleportEffectInfoAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnGuildAvailableTeleportTunnelInfoAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnGuildBattleReinforcementEndTimeSetAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnGuildBenefitsListAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnGuildCompensationAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnGuildCompensationCloseAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnGuildCompensationConfirmAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnGuildCompensationCreateAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnGuildCompensationDonateAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnGuildCompensationListAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnGuildCompensationSetAutoAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnGuildCompensationSetAutoNtf;
        private static IL.DelegateBridge __Hotfix_add_EventOnGuildMiningBalanceTimeInfoAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnGuildMiningBalanceTimeResetAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnGuildMomentsLatestListAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnGuildMomentsOldListAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnGuildSentryProbeUseAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnGuildSolarSystemDelegateMissionRewardMultiAck;
        private static IL.DelegateBridge __Hotfix_add_EventOnReplaceShipFailNtf;
        private static IL.DelegateBridge __Hotfix_add_EventOnReplaceShipPrepareNtf;
        /// <summary>
        /// Add-side hook for OnGuildShipTemplateUpdated. Its name follows that event, which lacks
        /// the EventOn prefix, so it sorts apart from the hooks that share the EventOn pattern.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_add_OnGuildShipTemplateUpdated;
        /// <summary>
        /// Remove-side counterparts of the hooks above, one per event, for 46 hook fields in all.
        /// An add hook and its remove hook are separate fields, so either one can be set while the
        /// other stays null.
        /// </summary>
        private static IL.DelegateBridge __Hotfix_remove_EventOnFlagShipTeleportFailNtf;
        private static IL.DelegateBridge __Hotfix_remove_EventOnGuildAntiTeleportEffectActivateAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnGuildAntiTeleportEffectInfoAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnGuildAvailableTeleportTunnelInfoAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnGuildBattleReinforcementEndTimeSetAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnGuildBenefitsListAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnGuildCompensationAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnGuildCompensationCloseAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnGuildCompensationConfirmAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnGuildCompensationCreateAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnGuildCompensationDonateAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnGuildCompensationListAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnGuildCompensationSetAutoAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnGuildCompensationSetAutoNtf;
        private static IL.DelegateBridge __Hotfix_remove_EventOnGuildMiningBalanceTimeInfoAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnGuildMiningBalanceTimeResetAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnGuildMomentsLatestListAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnGuildMomentsOldListAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnGuildSentryProbeUseAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnGuildSolarSystemDelegateMissionRewardMultiAck;
        private static IL.DelegateBridge __Hotfix_remove_EventOnReplaceShipFailNtf;
        private static IL.DelegateBridge __Hotfix_remove_EventOnReplaceShipPrepareNtf;
        private static IL.DelegateBridge __Hotfix_remove_OnGuildShipTemplateUpdated;
        /// <summary>
        /// Backing field for the matching event below. It holds null until the first handler is
        /// added and returns to null when the last one is removed, so any code raising it must
        /// check for null first.
        /// </summary>
        private Action<int> m_eventOnGuildSolarSystemDelegateMissionRewardMultiAck;
        /// <summary>
        /// Backing field for OnGuildShipTemplateUpdated. Unlike the others it has no EventOn
        /// prefix, but its accessors follow the same hook-then-compare-exchange pattern.
        /// </summary>
        private Action<bool> m_onGuildShipTemplateUpdated;
        /// <summary>
        /// Each backing field belongs to one instance and holds an immutable multicast delegate.
        /// Every add or remove replaces the whole reference instead of changing a list in place,
        /// which is what lets the compare-and-swap loops detect a concurrent change by comparing
        /// references.
        /// </summary>
        private Action<int> m_eventOnGuildBattleReinforcementEndTimeSetAck;
        /// <summary>
        /// These compensation fields carry the protocol message object itself, so handlers get the
        /// whole reply or notification rather than a single number.
        /// </summary>
        private Action<GuildCompensationListAck> m_eventOnGuildCompensationListAck;
        private Action<GuildCompensationDonateAck> m_eventOnGuildCompensationDonateAck;
        private Action<GuildCompensationCreateAck> m_eventOnGuildCompensationCreateAck;
        private Action<GuildCompensationAck> m_eventOnGuildCompensationAck;
        private Action<GuildCompensationCloseAck> m_eventOnGuildCompensationCloseAck;
        private Action<GuildCompensationConfirmAck> m_eventOnGuildCompensationConfirmAck;
        private Action<GuildCompensationSetAutoAck> m_eventOnGuildCompensationSetAutoAck;
        private Action<GuildCompensationSetAutoNtf> m_eventOnGuildCompensationSetAutoNtf;
        /// <summary>
        /// Handlers of these fields receive one int and no message object.
        /// </summary>
        private Action<int> m_eventOnGuildSentryProbeUseAck;
        private Action<int> m_eventOnGuildMiningBalanceTimeInfoAck;
        private Action<int> m_eventOnGuildMiningBalanceTimeResetAck;
        private Action<int> m_eventOnGuildMomentsLatestListAck;
        /// <summary>
        /// The only backing field carrying two int arguments. Subscribers must match Action&lt;int,
        /// int&gt; exactly or the Delegate.Combine cast fails.
        /// </summary>
        private Action<int, int> m_eventOnGuildMomentsOldListAck;
        /// <summary>
        /// Parameterless backing field. Handlers receive no data and learn only that the
        /// notification arrived.
        /// </summary>
        private Action m_eventOnReplaceShipPrepareNtf;
        /// <summary>
        /// Carries a bool and an int. Handlers must take both in this order.
        /// </summary>
        private Action<bool, int> m_eventOnReplaceShipFailNtf;
        /// <summary>
        /// Four more Action&lt;int&gt; fields, each tied to exactly one event declared below.
        /// </summary>
        private Action<int> m_eventOnFlagShipTeleportFailNtf;
        private Action<int> m_eventOnGuildAvailableTeleportTunnelInfoAck;
        private Action<int> m_eventOnGuildAntiTeleportEffectInfoAck;
        private Action<int> m_eventOnGuildAntiTeleportEffectActivateAck;
        /// <summary>
        /// The last backing field. Like the compensation fields, it passes the message object, here
        /// a GuildBenefitsListAck, to handlers.
        /// </summary>
        private Action<GuildBenefitsListAck> m_eventOnGuildBenefitsListAck;

        /// <summary>
        /// Handlers receive one int. The accessor pair below is the template that every other event
        /// in this file repeats, changing only the two hook fields, the backing field and the
        /// delegate type.
        /// </summary>
        public event Action<int> EventOnGuildSolarSystemDelegateMissionRewardMultiAck
        {
            // Runs on each += against this event. It only changes who is subscribed and invokes no
            // handler.
            add
            {
                // Snapshot taken on each pass. It serves both as the input to Combine and as the
                // expected value that CompareExchange compares the field against.
                System.Action<int> action;
                // When this hook field is non-null, the hook receives this instance and the
                // handler and then returns, so the handler never reaches
                // m_eventOnGuildSolarSystemDelegateMissionRewardMultiAck. A handler added while a
                // hook is set is therefore never invoked by code that raises the backing field.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnGuildSolarSystemDelegateMissionRewardMultiAck;
                // The test uses the local copy, so a hook cleared by another thread after the read
                // above is still called once for this subscription.
                if (bridge != null)
                {
                    // Add and remove call the same bridge method with the same two arguments. Only
                    // the field the bridge was read from tells whether an add or a remove is
                    // meant.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Lock-free add: read the current list, build a new combined list, and publish it
                // only if the field still holds what was read. If another thread swapped the field
                // in between, CompareExchange returns that newer list, the comparison fails and
                // the loop retries against it, so neither subscription is lost.
                do
                {
                    // The read is repeated on every pass so a retry combines with the newest list
                    // rather than the stale one that lost the race.
                    action = this.m_eventOnGuildSolarSystemDelegateMissionRewardMultiAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnGuildSolarSystemDelegateMissionRewardMultiAck, (Action<int>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against this event. Like add, it never invokes a handler.
            remove
            {
                System.Action<int> action;
                // Removal checks its own hook field, separate from the add hook. If only one of
                // the pair is set, a handler can be added through the hook and later removed
                // locally, or the reverse. The local removal then finds nothing to remove and
                // leaves the list as it was.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnGuildSolarSystemDelegateMissionRewardMultiAck;
                // Tested on the local copy for the same reason as in add, so the check and the
                // call always see one hook.
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Same compare-and-swap retry as in add. Delegate.Remove drops the last matching
                // occurrence only, so a handler added twice must be removed twice. Removing the
                // only handler sets the field back to null, and removing a handler that was never
                // added leaves the list unchanged.
                do
                {
                    // Example: with the field holding [h1, h2, h1] and value h1, Remove yields
                    // [h1, h2]. Removing h1 again yields [h2], and removing h2 then yields null.
                    action = this.m_eventOnGuildSolarSystemDelegateMissionRewardMultiAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnGuildSolarSystemDelegateMissionRewardMultiAck, (Action<int>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive one bool. Every other event here passes an int, a message object, two
        /// values or nothing at all.
        /// </summary>
        public event Action<bool> OnGuildShipTemplateUpdated
        {
            add
            {
                // Per-pass snapshot of m_onGuildShipTemplateUpdated, as in the template above.
                System.Action<bool> action;
                // Hook override for adding a ship template handler. When it is set,
                // m_onGuildShipTemplateUpdated stays untouched.
                IL.DelegateBridge bridge = __Hotfix_add_OnGuildShipTemplateUpdated;
                if (bridge != null)
                {
                    // After the hook runs, the accessor returns, so the handler is not in
                    // m_onGuildShipTemplateUpdated. A later local removal of it then has nothing
                    // to find.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Retry until the combined list is published without interference from a
                // concurrent add or remove.
                do
                {
                    // Example: on the first subscription the field is null. Combine(null, h)
                    // returns h itself, and CompareExchange stores h because the field still holds
                    // the null that was read, so the loop ends after one pass.
                    action = this.m_onGuildShipTemplateUpdated;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<bool>>(ref this.m_onGuildShipTemplateUpdated, (Action<bool>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against OnGuildShipTemplateUpdated.
            remove
            {
                System.Action<bool> action;
                // Hook override for removal, checked independently of the add hook.
                IL.DelegateBridge bridge = __Hotfix_remove_OnGuildShipTemplateUpdated;
                if (bridge != null)
                {
                    // When the remove hook handles the call, m_onGuildShipTemplateUpdated is left
                    // exactly as it was.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Delegate.Remove removes one occurrence per call and yields null once the list is
                // empty.
                do
                {
                    // Example: with the field at [h1] and value h1, Remove returns null, the swap
                    // stores null, and the event is back to having no subscribers.
                    action = this.m_onGuildShipTemplateUpdated;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<bool>>(ref this.m_onGuildShipTemplateUpdated, (Action<bool>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive one int. The accessors follow the template of the first event.
        /// </summary>
        public event Action<int> EventOnGuildBattleReinforcementEndTimeSetAck
        {
            add
            {
                System.Action<int> action;
                // Hook override. When it is set, the reinforcement end time handler is not stored
                // locally.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnGuildBattleReinforcementEndTimeSetAck;
                if (bridge != null)
                {
                    // On this path the handler goes only to the hook, and
                    // m_eventOnGuildBattleReinforcementEndTimeSetAck keeps whatever it held
                    // before.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Compare-and-swap retry. Combining with a null field simply yields the new
                // handler.
                do
                {
                    // If value is null, Combine returns the current list unchanged, and the swap
                    // writes back the same reference and succeeds at once. Subscribing null
                    // therefore leaves the list as it is.
                    action = this.m_eventOnGuildBattleReinforcementEndTimeSetAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnGuildBattleReinforcementEndTimeSetAck, (Action<int>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against this event. It follows the template's remove path step for
            // step.
            remove
            {
                System.Action<int> action;
                // Read once into a local, so the check and the call below see the same hook even
                // if the static field changes in the meantime.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnGuildBattleReinforcementEndTimeSetAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    // Returning here skips the local list entirely, so the backing field keeps any
                    // copy of the handler it already held.
                    return;
                }
                do
                {
                    // Removing null is likewise a no-op: Remove(action, null) returns action, and
                    // the swap succeeds on the first pass.
                    action = this.m_eventOnGuildBattleReinforcementEndTimeSetAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnGuildBattleReinforcementEndTimeSetAck, (Action<int>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive the GuildCompensationListAck message object.
        /// </summary>
        public event Action<GuildCompensationListAck> EventOnGuildCompensationListAck
        {
            add
            {
                // Per-pass snapshot of the compensation list subscribers.
                System.Action<GuildCompensationListAck> action;
                // Hook override for compensation list subscribers.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnGuildCompensationListAck;
                if (bridge != null)
                {
                    // Handing the handler to the hook ends the add. The list field is not
                    // consulted at all on this path.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Retry loop so concurrent subscriptions to the list reply all survive.
                do
                {
                    // Combine appends value to the end of the invocation list, so handlers run in
                    // subscription order when the field is invoked. For example, [h1] plus h2
                    // gives [h1, h2], and h1 runs first.
                    action = this.m_eventOnGuildCompensationListAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<GuildCompensationListAck>>(ref this.m_eventOnGuildCompensationListAck, (Action<GuildCompensationListAck>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnGuildCompensationListAck.
            remove
            {
                System.Action<GuildCompensationListAck> action;
                // Separate from the add hook above, so this check can take a different path from
                // the one an earlier add took.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnGuildCompensationListAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Removal retries the same way. An absent handler leaves the list unchanged.
                do
                {
                    // Under contention the loop may take several passes. Each pass recomputes
                    // Remove from a fresh snapshot, so a handler added by another thread in
                    // between is kept.
                    action = this.m_eventOnGuildCompensationListAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<GuildCompensationListAck>>(ref this.m_eventOnGuildCompensationListAck, (Action<GuildCompensationListAck>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive the GuildCompensationDonateAck message object.
        /// </summary>
        public event Action<GuildCompensationDonateAck> EventOnGuildCompensationDonateAck
        {
            add
            {
                System.Action<GuildCompensationDonateAck> action;
                // Hook override for donate reply subscribers.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnGuildCompensationDonateAck;
                if (bridge != null)
                {
                    // The hook receives this instance, so a single static hook can tell apart the
                    // player contexts it is called for.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Same lock-free add as the other events. Adding a duplicate handler means it is
                // invoked twice.
                do
                {
                    // Each pass that combines with a non-null list builds a new delegate. A pass
                    // that loses the race discards its delegate and builds another from the newer
                    // snapshot.
                    action = this.m_eventOnGuildCompensationDonateAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<GuildCompensationDonateAck>>(ref this.m_eventOnGuildCompensationDonateAck, (Action<GuildCompensationDonateAck>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnGuildCompensationDonateAck.
            remove
            {
                System.Action<GuildCompensationDonateAck> action;
                // Remove-side hook, read once into a local.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnGuildCompensationDonateAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Removing a handler that was added twice leaves one copy behind. Unsubscribe
                    // once per subscription.
                    action = this.m_eventOnGuildCompensationDonateAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<GuildCompensationDonateAck>>(ref this.m_eventOnGuildCompensationDonateAck, (Action<GuildCompensationDonateAck>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive the GuildCompensationCreateAck message object.
        /// </summary>
        public event Action<GuildCompensationCreateAck> EventOnGuildCompensationCreateAck
        {
            add
            {
                System.Action<GuildCompensationCreateAck> action;
                // Hook override for create reply subscribers.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnGuildCompensationCreateAck;
                if (bridge != null)
                {
                    // With the hook set, the create reply handler is kept out of
                    // m_eventOnGuildCompensationCreateAck.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Retry until the field still equals the value read, then publish the combined
                // list.
                do
                {
                    // The read is repeated on each pass so that a retry combines with the newest
                    // list.
                    action = this.m_eventOnGuildCompensationCreateAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<GuildCompensationCreateAck>>(ref this.m_eventOnGuildCompensationCreateAck, (Action<GuildCompensationCreateAck>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnGuildCompensationCreateAck.
            remove
            {
                System.Action<GuildCompensationCreateAck> action;
                // Independent of the add hook for this event.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnGuildCompensationCreateAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Remove compares handlers by target and method. A new delegate over the same
                    // instance method therefore removes an earlier subscription, and the same
                    // reference is not needed.
                    action = this.m_eventOnGuildCompensationCreateAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<GuildCompensationCreateAck>>(ref this.m_eventOnGuildCompensationCreateAck, (Action<GuildCompensationCreateAck>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive the GuildCompensationAck message object. This is a separate event from
        /// the list, donate, create, close and confirm replies around it.
        /// </summary>
        public event Action<GuildCompensationAck> EventOnGuildCompensationAck
        {
            add
            {
                System.Action<GuildCompensationAck> action;
                // Hook override for the general compensation reply.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnGuildCompensationAck;
                if (bridge != null)
                {
                    // Returning here leaves m_eventOnGuildCompensationAck unchanged.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Lock-free add. The loop exits only when no other thread changed the field
                // mid-update.
                do
                {
                    // Snapshot for this pass. A retry happens only when another thread replaced
                    // the field between this read and the swap.
                    action = this.m_eventOnGuildCompensationAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<GuildCompensationAck>>(ref this.m_eventOnGuildCompensationAck, (Action<GuildCompensationAck>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnGuildCompensationAck.
            remove
            {
                System.Action<GuildCompensationAck> action;
                // Remove-side hook for the general compensation reply.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnGuildCompensationAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // If the field is null, Remove(null, value) returns null, and the swap stores
                    // null again, so unsubscribing from an empty event is harmless.
                    action = this.m_eventOnGuildCompensationAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<GuildCompensationAck>>(ref this.m_eventOnGuildCompensationAck, (Action<GuildCompensationAck>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive the GuildCompensationCloseAck message object.
        /// </summary>
        public event Action<GuildCompensationCloseAck> EventOnGuildCompensationCloseAck
        {
            add
            {
                System.Action<GuildCompensationCloseAck> action;
                // Hook override for close reply subscribers.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnGuildCompensationCloseAck;
                if (bridge != null)
                {
                    // Hook path: the handler is passed on and the backing field is left alone.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Same compare-and-swap add as in the template. On success the field holds the
                    // old list with value appended.
                    action = this.m_eventOnGuildCompensationCloseAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<GuildCompensationCloseAck>>(ref this.m_eventOnGuildCompensationCloseAck, (Action<GuildCompensationCloseAck>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnGuildCompensationCloseAck.
            remove
            {
                System.Action<GuildCompensationCloseAck> action;
                // Independent of the add hook for the close reply.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnGuildCompensationCloseAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Same retry as the add loop, with Remove in place of Combine.
                    action = this.m_eventOnGuildCompensationCloseAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<GuildCompensationCloseAck>>(ref this.m_eventOnGuildCompensationCloseAck, (Action<GuildCompensationCloseAck>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive the GuildCompensationConfirmAck message object.
        /// </summary>
        public event Action<GuildCompensationConfirmAck> EventOnGuildCompensationConfirmAck
        {
            add
            {
                System.Action<GuildCompensationConfirmAck> action;
                // Hook override for confirm reply subscribers.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnGuildCompensationConfirmAck;
                if (bridge != null)
                {
                    // Returning here keeps the confirm reply handler out of the local list.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the compare-and-swap add.
                    action = this.m_eventOnGuildCompensationConfirmAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<GuildCompensationConfirmAck>>(ref this.m_eventOnGuildCompensationConfirmAck, (Action<GuildCompensationConfirmAck>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnGuildCompensationConfirmAck.
            remove
            {
                System.Action<GuildCompensationConfirmAck> action;
                // Remove-side hook for the confirm reply.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnGuildCompensationConfirmAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Removal leaves the other confirm subscribers in their original order.
                    action = this.m_eventOnGuildCompensationConfirmAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<GuildCompensationConfirmAck>>(ref this.m_eventOnGuildCompensationConfirmAck, (Action<GuildCompensationConfirmAck>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive the GuildCompensationSetAutoAck message object.
        /// </summary>
        public event Action<GuildCompensationSetAutoAck> EventOnGuildCompensationSetAutoAck
        {
            add
            {
                System.Action<GuildCompensationSetAutoAck> action;
                // Hook override for the set-auto reply. This is separate from the set-auto
                // notification event below.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnGuildCompensationSetAutoAck;
                if (bridge != null)
                {
                    // A hook set here does not affect the set-auto notification event, whose hook
                    // fields are separate.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass. The field is replaced only when it still holds this
                    // same reference.
                    action = this.m_eventOnGuildCompensationSetAutoAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<GuildCompensationSetAutoAck>>(ref this.m_eventOnGuildCompensationSetAutoAck, (Action<GuildCompensationSetAutoAck>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnGuildCompensationSetAutoAck.
            remove
            {
                System.Action<GuildCompensationSetAutoAck> action;
                // Remove-side hook for the set-auto reply.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnGuildCompensationSetAutoAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // A handler subscribed to both set-auto events must be removed from each one
                    // separately, because they share no backing field.
                    action = this.m_eventOnGuildCompensationSetAutoAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<GuildCompensationSetAutoAck>>(ref this.m_eventOnGuildCompensationSetAutoAck, (Action<GuildCompensationSetAutoAck>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive the GuildCompensationSetAutoNtf message object.
        /// </summary>
        public event Action<GuildCompensationSetAutoNtf> EventOnGuildCompensationSetAutoNtf
        {
            add
            {
                System.Action<GuildCompensationSetAutoNtf> action;
                // Hook override for the set-auto notification, which is kept apart from the
                // set-auto reply so each can be subscribed on its own.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnGuildCompensationSetAutoNtf;
                if (bridge != null)
                {
                    // Hook path for the set-auto notification. The accessor returns right after
                    // the call.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the lock-free add.
                    action = this.m_eventOnGuildCompensationSetAutoNtf;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<GuildCompensationSetAutoNtf>>(ref this.m_eventOnGuildCompensationSetAutoNtf, (Action<GuildCompensationSetAutoNtf>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnGuildCompensationSetAutoNtf.
            remove
            {
                System.Action<GuildCompensationSetAutoNtf> action;
                // Remove-side hook for the set-auto notification.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnGuildCompensationSetAutoNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the lock-free remove.
                    action = this.m_eventOnGuildCompensationSetAutoNtf;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<GuildCompensationSetAutoNtf>>(ref this.m_eventOnGuildCompensationSetAutoNtf, (Action<GuildCompensationSetAutoNtf>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive one int.
        /// </summary>
        public event Action<int> EventOnGuildSentryProbeUseAck
        {
            add
            {
                System.Action<int> action;
                // Hook override for sentry probe use replies.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnGuildSentryProbeUseAck;
                if (bridge != null)
                {
                    // Handing off to the hook skips m_eventOnGuildSentryProbeUseAck.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass. Combine with a null snapshot yields value itself.
                    action = this.m_eventOnGuildSentryProbeUseAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnGuildSentryProbeUseAck, (Action<int>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnGuildSentryProbeUseAck.
            remove
            {
                System.Action<int> action;
                // Remove-side hook for sentry probe use replies.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnGuildSentryProbeUseAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Once the last subscriber is removed, the field returns to null.
                    action = this.m_eventOnGuildSentryProbeUseAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnGuildSentryProbeUseAck, (Action<int>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive one int.
        /// </summary>
        public event Action<int> EventOnGuildMiningBalanceTimeInfoAck
        {
            add
            {
                System.Action<int> action;
                // Hook override for mining balance time info replies.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnGuildMiningBalanceTimeInfoAck;
                if (bridge != null)
                {
                    // Returning here leaves the local mining balance info list unchanged.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the compare-and-swap add.
                    action = this.m_eventOnGuildMiningBalanceTimeInfoAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnGuildMiningBalanceTimeInfoAck, (Action<int>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnGuildMiningBalanceTimeInfoAck.
            remove
            {
                System.Action<int> action;
                // Remove-side hook for mining balance time info replies.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnGuildMiningBalanceTimeInfoAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the compare-and-swap remove.
                    action = this.m_eventOnGuildMiningBalanceTimeInfoAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnGuildMiningBalanceTimeInfoAck, (Action<int>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive one int. Its subscriber list is separate from the info reply list
        /// above.
        /// </summary>
        public event Action<int> EventOnGuildMiningBalanceTimeResetAck
        {
            add
            {
                System.Action<int> action;
                // Hook override for mining balance time reset replies, which are kept separate
                // from the info replies.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnGuildMiningBalanceTimeResetAck;
                if (bridge != null)
                {
                    // Hook path. The reset reply handler is not stored locally.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the lock-free add.
                    action = this.m_eventOnGuildMiningBalanceTimeResetAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnGuildMiningBalanceTimeResetAck, (Action<int>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnGuildMiningBalanceTimeResetAck.
            remove
            {
                System.Action<int> action;
                // Remove-side hook for mining balance time reset replies.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnGuildMiningBalanceTimeResetAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the lock-free remove.
                    action = this.m_eventOnGuildMiningBalanceTimeResetAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnGuildMiningBalanceTimeResetAck, (Action<int>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive one int, while the older moments list event below passes two.
        /// </summary>
        public event Action<int> EventOnGuildMomentsLatestListAck
        {
            add
            {
                System.Action<int> action;
                // Hook override for the latest guild moments list reply.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnGuildMomentsLatestListAck;
                if (bridge != null)
                {
                    // Returning here keeps the handler out of m_eventOnGuildMomentsLatestListAck.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the compare-and-swap add.
                    action = this.m_eventOnGuildMomentsLatestListAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnGuildMomentsLatestListAck, (Action<int>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnGuildMomentsLatestListAck.
            remove
            {
                System.Action<int> action;
                // Remove-side hook for the latest moments list reply.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnGuildMomentsLatestListAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the compare-and-swap remove.
                    action = this.m_eventOnGuildMomentsLatestListAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnGuildMomentsLatestListAck, (Action<int>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive two int values, in the order the backing field is invoked with.
        /// </summary>
        public event Action<int, int> EventOnGuildMomentsOldListAck
        {
            add
            {
                System.Action<int, int> action;
                // Hook override for the older moments list reply with two int arguments. The value
                // is passed to the hook unchanged.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnGuildMomentsOldListAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // The retry loop is typed Action<int, int>, so the combined list must keep that
                // signature.
                do
                {
                    // Snapshot for this pass. Combine keeps the Action<int, int> type, so the cast
                    // back always matches the value it was built from.
                    action = this.m_eventOnGuildMomentsOldListAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int, int>>(ref this.m_eventOnGuildMomentsOldListAck, (Action<int, int>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnGuildMomentsOldListAck.
            remove
            {
                System.Action<int, int> action;
                // Remove-side hook for the older moments list reply.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnGuildMomentsOldListAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Removal matches on target and method, so a handler written for Action<int,
                    // int> must be the same method that was added.
                    action = this.m_eventOnGuildMomentsOldListAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int, int>>(ref this.m_eventOnGuildMomentsOldListAck, (Action<int, int>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers take no arguments. This is the only parameterless event in the file.
        /// </summary>
        public event Action EventOnReplaceShipPrepareNtf
        {
            add
            {
                System.Action action;
                // Hook override for the replace ship prepare notification.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnReplaceShipPrepareNtf;
                if (bridge != null)
                {
                    // With the hook set, the prepare notification handler stays out of the local
                    // list.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Combining into a parameterless Action uses the same compare-and-swap retry.
                do
                {
                    // Snapshot for this pass. It is null until the first local subscription.
                    action = this.m_eventOnReplaceShipPrepareNtf;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action>(ref this.m_eventOnReplaceShipPrepareNtf, (Action)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnReplaceShipPrepareNtf.
            remove
            {
                System.Action action;
                // Remove-side hook for the replace ship prepare notification.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnReplaceShipPrepareNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the lock-free remove.
                    action = this.m_eventOnReplaceShipPrepareNtf;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action>(ref this.m_eventOnReplaceShipPrepareNtf, (Action)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive a bool followed by an int.
        /// </summary>
        public event Action<bool, int> EventOnReplaceShipFailNtf
        {
            add
            {
                System.Action<bool, int> action;
                // Hook override for the replace ship fail notification.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnReplaceShipFailNtf;
                if (bridge != null)
                {
                    // Returning here leaves m_eventOnReplaceShipFailNtf unchanged.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the compare-and-swap add.
                    action = this.m_eventOnReplaceShipFailNtf;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<bool, int>>(ref this.m_eventOnReplaceShipFailNtf, (Action<bool, int>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnReplaceShipFailNtf.
            remove
            {
                System.Action<bool, int> action;
                // Remove-side hook for the replace ship fail notification.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnReplaceShipFailNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the compare-and-swap remove.
                    action = this.m_eventOnReplaceShipFailNtf;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<bool, int>>(ref this.m_eventOnReplaceShipFailNtf, (Action<bool, int>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive one int.
        /// </summary>
        public event Action<int> EventOnFlagShipTeleportFailNtf
        {
            add
            {
                System.Action<int> action;
                // Hook override for flag ship teleport failure notifications.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnFlagShipTeleportFailNtf;
                if (bridge != null)
                {
                    // Hook path for flag ship teleport failures. The accessor returns right after
                    // the call.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the lock-free add.
                    action = this.m_eventOnFlagShipTeleportFailNtf;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnFlagShipTeleportFailNtf, (Action<int>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnFlagShipTeleportFailNtf.
            remove
            {
                System.Action<int> action;
                // Remove-side hook for flag ship teleport failure notifications.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnFlagShipTeleportFailNtf;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the lock-free remove.
                    action = this.m_eventOnFlagShipTeleportFailNtf;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnFlagShipTeleportFailNtf, (Action<int>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive one int.
        /// </summary>
        public event Action<int> EventOnGuildAvailableTeleportTunnelInfoAck
        {
            add
            {
                System.Action<int> action;
                // Hook override for available teleport tunnel info replies.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnGuildAvailableTeleportTunnelInfoAck;
                if (bridge != null)
                {
                    // Returning here leaves the local tunnel info list unchanged.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the compare-and-swap add.
                    action = this.m_eventOnGuildAvailableTeleportTunnelInfoAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnGuildAvailableTeleportTunnelInfoAck, (Action<int>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnGuildAvailableTeleportTunnelInfoAck.
            remove
            {
                System.Action<int> action;
                // Remove-side hook for available teleport tunnel info replies.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnGuildAvailableTeleportTunnelInfoAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the compare-and-swap remove.
                    action = this.m_eventOnGuildAvailableTeleportTunnelInfoAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnGuildAvailableTeleportTunnelInfoAck, (Action<int>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive one int. Its subscriber list is separate from the activate reply below.
        /// </summary>
        public event Action<int> EventOnGuildAntiTeleportEffectInfoAck
        {
            add
            {
                System.Action<int> action;
                // Hook override for anti-teleport effect info replies.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnGuildAntiTeleportEffectInfoAck;
                if (bridge != null)
                {
                    // Hook path. The info reply handler is not stored locally.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the lock-free add.
                    action = this.m_eventOnGuildAntiTeleportEffectInfoAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnGuildAntiTeleportEffectInfoAck, (Action<int>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnGuildAntiTeleportEffectInfoAck.
            remove
            {
                System.Action<int> action;
                // Remove-side hook for anti-teleport effect info replies.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnGuildAntiTeleportEffectInfoAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the lock-free remove.
                    action = this.m_eventOnGuildAntiTeleportEffectInfoAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnGuildAntiTeleportEffectInfoAck, (Action<int>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive one int.
        /// </summary>
        public event Action<int> EventOnGuildAntiTeleportEffectActivateAck
        {
            add
            {
                System.Action<int> action;
                // Hook override for anti-teleport effect activate replies, which are separate from
                // the info replies.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnGuildAntiTeleportEffectActivateAck;
                if (bridge != null)
                {
                    // Returning here keeps the handler out of
                    // m_eventOnGuildAntiTeleportEffectActivateAck.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the compare-and-swap add.
                    action = this.m_eventOnGuildAntiTeleportEffectActivateAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnGuildAntiTeleportEffectActivateAck, (Action<int>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnGuildAntiTeleportEffectActivateAck.
            remove
            {
                System.Action<int> action;
                // Remove-side hook for anti-teleport effect activate replies.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnGuildAntiTeleportEffectActivateAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                do
                {
                    // Snapshot for this pass of the compare-and-swap remove.
                    action = this.m_eventOnGuildAntiTeleportEffectActivateAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<int>>(ref this.m_eventOnGuildAntiTeleportEffectActivateAck, (Action<int>)Delegate.Remove(action, value), action) != action);
            }
        }

        /// <summary>
        /// Handlers receive the GuildBenefitsListAck message object. This is the last event in the
        /// file.
        /// </summary>
        public event Action<GuildBenefitsListAck> EventOnGuildBenefitsListAck
        {
            add
            {
                System.Action<GuildBenefitsListAck> action;
                // Hook override for guild benefits list replies.
                IL.DelegateBridge bridge = __Hotfix_add_EventOnGuildBenefitsListAck;
                if (bridge != null)
                {
                    // With the hook set, m_eventOnGuildBenefitsListAck keeps whatever it held
                    // before this call.
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Lock-free add. If another thread replaced the list, the loop re-reads and
                // combines again.
                do
                {
                    // Snapshot for this pass. The swap succeeds only while the field still holds
                    // this reference.
                    action = this.m_eventOnGuildBenefitsListAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<GuildBenefitsListAck>>(ref this.m_eventOnGuildBenefitsListAck, (Action<GuildBenefitsListAck>)Delegate.Combine(action, value), action) != action);
            }
            // Runs on each -= against EventOnGuildBenefitsListAck.
            remove
            {
                System.Action<GuildBenefitsListAck> action;
                // Remove-side hook for guild benefits list replies, independent of the add hook.
                IL.DelegateBridge bridge = __Hotfix_remove_EventOnGuildBenefitsListAck;
                if (bridge != null)
                {
                    bridge.__Gen_Delegate_Imp5(this, value);
                    return;
                }
                // Lock-free remove. The field becomes null once the last benefits handler is
                // removed.
                do
                {
                    // Snapshot for this pass. A handler added twice needs two removals before the
                    // field returns to null.
                    action = this.m_eventOnGuildBenefitsListAck;
                }
                while (System.Threading.Interlocked.CompareExchange<System.Action<GuildBenefitsListAck>>(ref this.m_eventOnGuildBenefitsListAck, (Action<GuildBenefitsListAck>)Delegate.Remove(action, value), action) != action);
            }
        }
    }
}

/*
 * Exposes the guild, alliance, player-search and diplomacy reply and notice events of the player
 * context through hand-written add and remove accessors. Each accessor first reads its own bridge
 * field. When that field is non-null, the call goes to __Gen_Delegate_Imp5 with this object and
 * the handler, and the backing delegate is left alone. Otherwise the accessor updates its m_event
 * backing field with a compare-and-swap loop over Delegate.Combine or Delegate.Remove, so
 * subscribers on different threads cannot lose each other's changes. The shared state is 24
 * backing delegate fields and 48 bridge fields, one add slot and one remove slot per event;
 * nothing in this file raises the events.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.PlayerContext
{
    public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient,
        IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider,
        ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
    {
        /// <summary>
        /// There is one add slot per event, matched to its accessor only by the name suffix. Each
        /// slot is read on its own, so setting one diverts just that event's add path, while the
        /// other 23 add accessors keep the compare-and-swap path.
        /// </summary>
        private IL.DelegateBridge __Hotfix_add_EventGuildChangeBasicInfoAck;
        private IL.DelegateBridge __Hotfix_add_EventGuildChangeNameAndCodeAck;
        private IL.DelegateBridge __Hotfix_add_EventGuildDismissAck;
        private IL.DelegateBridge __Hotfix_add_EventGuildLeaveAck;
        private IL.DelegateBridge __Hotfix_add_EventGuildLeaveNtf;
        private IL.DelegateBridge __Hotfix_add_EventGuildUndismissAck;
        private IL.DelegateBridge __Hotfix_add_EventOnAllianceSearchAck;
        private IL.DelegateBridge __Hotfix_add_EventOnGuildBaseSolarSystemSetAck;
        private IL.DelegateBridge __Hotfix_add_EventOnGuildChangeBasicInfoNtf;
        private IL.DelegateBridge __Hotfix_add_EventOnGuildChangeNameAndCodeNtf;
        private IL.DelegateBridge __Hotfix_add_EventOnGuildCreateAck;
        private IL.DelegateBridge __Hotfix_add_EventOnGuildDiplomacyDetailInfoAck;
        private IL.DelegateBridge __Hotfix_add_EventOnGuildDiplomacyUpdateAck;
        private IL.DelegateBridge __Hotfix_add_EventOnGuildDiplomacyUpdateNtf;
        private IL.DelegateBridge __Hotfix_add_EventOnGuildJoinAck;
        private IL.DelegateBridge __Hotfix_add_EventOnGuildJoinApplyConfirmAck;
        private IL.DelegateBridge __Hotfix_add_EventOnGuildJoinNtf;
        private IL.DelegateBridge __Hotfix_add_EventOnGuildMainPanelInfoAck;
        private IL.DelegateBridge __Hotfix_add_EventOnGuildMemberListAck;
        private IL.DelegateBridge __Hotfix_add_EventOnGuildMemberRemoveAck;
        private IL.DelegateBridge __Hotfix_add_EventOnGuildSearchAck;
        private IL.DelegateBridge __Hotfix_add_EventOnJoinApplyListAck;
        private IL.DelegateBridge __Hotfix_add_EventOnPlayerSearchAck;
        private IL.DelegateBridge __Hotfix_add_EventOnStaffingLogListAck;
        /// <summary>
        /// The remove slots mirror the add slots in the same order. Add and remove look up separate
        /// fields, so diverting only one of a pair leaves the other accessor of that event writing
        /// the backing field directly.
        /// </summary>
        private IL.DelegateBridge __Hotfix_remove_EventGuildChangeBasicInfoAck;
        private IL.DelegateBridge __Hotfix_remove_EventGuildChangeNameAndCodeAck;
        private IL.DelegateBridge __Hotfix_remove_EventGuildDismissAck;
        private IL.DelegateBridge __Hotfix_remove_EventGuildLeaveAck;
        private IL.DelegateBridge __Hotfix_remove_EventGuildLeaveNtf;
        private IL.DelegateBridge __Hotfix_remove_EventGuildUndismissAck;
        private IL.DelegateBridge __Hotfix_remove_EventOnAllianceSearchAck;
        private IL.DelegateBridge __Hotfix_remove_EventOnGuildBaseSolarSystemSetAck;
        private IL.DelegateBridge __Hotfix_remove_EventOnGuildChangeBasicInfoNtf;
        private IL.DelegateBridge __Hotfix_remove_EventOnGuildChangeNameAndCodeNtf;
        private IL.DelegateBridge __Hotfix_remove_EventOnGuildCreateAck;
        private IL.DelegateBridge __Hotfix_remove_EventOnGuildDiplomacyDetailInfoAck;
        private IL.DelegateBridge __Hotfix_remove_EventOnGuildDiplomacyUpdateAck;
        private IL.DelegateBridge __Hotfix_remove_EventOnGuildDiplomacyUpdateNtf;
        private IL.DelegateBridge __Hotfix_remove_EventOnGuildJoinAck;
        private IL.DelegateBridge __Hotfix_remove_EventOnGuildJoinApplyConfirmAck;
        private IL.DelegateBridge __Hotfix_remove_EventOnGuildJoinNtf;
        private IL.DelegateBridge __Hotfix_remove_EventOnGuildMainPanelInfoAck;
        private IL.DelegateBridge __Hotfix_remove_EventOnGuildMemberListAck;
        private IL.DelegateBridge __Hotfix_remove_EventOnGuildMemberRemoveAck;
        private IL.DelegateBridge __Hotfix_remove_EventOnGuildSearchAck;
        private IL.DelegateBridge __Hotfix_remove_EventOnJoinApplyListAck;
        private IL.DelegateBridge __Hotfix_remove_EventOnPlayerSearchAck;
        private IL.DelegateBridge __Hotfix_remove_EventOnStaffingLogListAck;
        /// <summary>
        /// Raised with an int result from the server's reply to a guild name-and-code change. Every
        /// accessor in this class follows the same pattern: a hotfix delegate, if present, fully
        /// replaces the default subscription logic.
        /// </summary>
        public event Action<int> EventGuildChangeNameAndCodeAck
        {
            // Adding the same handler twice stores it twice, and it will be invoked twice per
            // raise.
            add
            {
                // The hotfix field is read once into a local, so a hotfix assigned mid-call cannot
                // split this call between the two paths.
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventGuildChangeNameAndCodeAck;
                // When a hotfix is installed, the backing field is never touched here; the hotfix
                // decides whether and how the handler is stored.
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    // Lock-free subscribe: build a new combined delegate from a snapshot, and
                    // publish it only if the field still holds that snapshot.
                    Action<int> action;
                    // Delegates are immutable, so this snapshot cannot change under us; only the
                    // field can be swapped by another thread.
                    Action<int> origValue = this.m_eventGuildChangeNameAndCodeAck;
                    // Trace for a first subscriber A on a null field: action is null,
                    // Combine(null, A) yields A, and CompareExchange stores A and returns null.
                    // That equals action, so the loop exits after one pass. A second subscriber B
                    // then starts from A and stores the two-entry list A, B, with B invoked after
                    // A.
                    do
                    {
                        // On a retry, origValue holds whatever another thread published, so the
                        // combine is rebuilt from the latest list rather than losing that thread's
                        // change.
                        action = origValue;
                        // Delegate.Combine treats a null snapshot as empty and returns the handler
                        // itself, so the first subscriber needs no special case. CompareExchange
                        // returns the value the field held before the attempt.
                        origValue = Interlocked.CompareExchange(ref this.m_eventGuildChangeNameAndCodeAck, Delegate.Combine(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            // Removing a handler that was never added leaves the list unchanged and throws
            // nothing.
            remove
            {
                // The remove path has its own hotfix slot, so a hotfix may override add and remove
                // independently.
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventGuildChangeNameAndCodeAck;
                // As on the add side, a non-null slot makes the bridge call the whole removal. The
                // loop below never runs, and the backing field is not touched by this call.
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    // The compare-and-swap loop mirrors the add path, so concurrent add and remove
                    // calls cannot drop each other's changes.
                    Action<int> action;
                    // This plain read may be stale under contention. That does no harm: a stale
                    // snapshot only makes the compare-and-swap fail, and the loop retries with the
                    // value CompareExchange returned.
                    Action<int> origValue = this.m_eventGuildChangeNameAndCodeAck;
                    // Contention trace: this thread snapshots A, B and computes A alone, while
                    // another thread publishes A, B, C. The exchange finds A, B, C instead of the
                    // snapshot, so it stores nothing and returns A, B, C. The next pass removes B
                    // from that list and publishes A, C.
                    do
                    {
                        action = origValue;
                        // Delegate.Remove drops only the last occurrence of the handler; one
                        // earlier duplicate stays subscribed. Removing the only handler stores
                        // null, so raisers must check for null before invoking.
                        origValue = Interlocked.CompareExchange(ref this.m_eventGuildChangeNameAndCodeAck, Delegate.Remove(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Raised with an int result from the reply to a change of the guild's basic info.
        /// Accessors use the same hotfix-then-compare-and-swap scheme as above.
        /// </summary>
        public event Action<int> EventGuildChangeBasicInfoAck
        {
            // The handler receives only the int carried by the reply. The reply message itself is
            // not passed, unlike the join events further down.
            add
            {
                // This slot belongs to EventGuildChangeBasicInfoAck alone. Setting the
                // name-and-code slot has no effect on this accessor, even though both events carry
                // an int.
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventGuildChangeBasicInfoAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    // Each event owns its backing field, so a compare-and-swap race on this field
                    // never forces a retry on another event's field.
                    Action<int> origValue = this.m_eventGuildChangeBasicInfoAck;
                    do
                    {
                        action = origValue;
                        // The loop ends only when the exchange saw the exact snapshot it combined
                        // from, compared by reference, so no concurrent subscription is lost.
                        origValue = Interlocked.CompareExchange(ref this.m_eventGuildChangeBasicInfoAck, Delegate.Combine(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            // Worked case for this remove: with handlers A and B subscribed, removing B publishes
            // A, and removing A next publishes null. A later removal of A on the null field
            // computes Remove(null, A) as null, exchanges null for null and exits on the first
            // pass.
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventGuildChangeBasicInfoAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventGuildChangeBasicInfoAck;
                    do
                    {
                        action = origValue;
                        // A null field here means no subscribers remain.
                        origValue = Interlocked.CompareExchange(ref this.m_eventGuildChangeBasicInfoAck, Delegate.Remove(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Raised with an int result from the reply to this player's own request to leave the
        /// guild.
        /// </summary>
        public event Action<int> EventGuildLeaveAck
        {
            // Handlers run in the order they were added, because Delegate.Combine appends the new
            // handler to the end of the invocation list. A raiser that invokes the list as one
            // multicast call stops at the first handler that throws.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventGuildLeaveAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    // The snapshot refers to an immutable delegate. Combine builds a new
                    // invocation list instead of appending in place, so a raise already running
                    // over the old list is not affected by this add.
                    Action<int> origValue = this.m_eventGuildLeaveAck;
                    do
                    {
                        action = origValue;
                        // Retries are bounded only by contention, and each failed pass costs one
                        // new delegate allocation.
                        origValue = Interlocked.CompareExchange(ref this.m_eventGuildLeaveAck, Delegate.Combine(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            // Delegate equality compares target and method, so the caller must pass a handler
            // equal to the one it added. A fresh lambda that captures variables gets a new target
            // instance and will not match.
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventGuildLeaveAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventGuildLeaveAck;
                    do
                    {
                        action = origValue;
                        // ReferenceEquals is used for the exit test because CompareExchange
                        // compares references. The delegate == operator compares invocation lists
                        // by value, so it could report a match when another thread had swapped in
                        // an equal but different list, and the loop would then exit without having
                        // stored anything.
                        origValue = Interlocked.CompareExchange(ref this.m_eventGuildLeaveAck, Delegate.Remove(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Parameterless notice that the player is no longer in the guild. This is separate from
        /// the leave reply, which only reports the result of the player's own request.
        /// </summary>
        public event Action EventGuildLeaveNtf
        {
            // Unlike the other events in this file, handlers here take no arguments, so this
            // notice passes no result code or message.
            add
            {
                // The same hotfix bridge method serves every event type here; it receives this
                // object and the handler being added.
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventGuildLeaveNtf;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    // The locals are typed Action rather than Action<int>; apart from that, the
                    // loop has the same shape as in the int events.
                    Action action;
                    Action origValue = this.m_eventGuildLeaveNtf;
                    do
                    {
                        action = origValue;
                        // The cast to Action cannot fail, because both operands already have that
                        // type; a null result only means there is nothing to combine.
                        origValue = Interlocked.CompareExchange(ref this.m_eventGuildLeaveNtf, Delegate.Combine(action, value) as Action, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            // Removing a handler that was added more than once leaves the earlier copies in place.
            // A handler added twice therefore needs two removals before this notice stops reaching
            // it.
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventGuildLeaveNtf;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action action;
                    Action origValue = this.m_eventGuildLeaveNtf;
                    do
                    {
                        action = origValue;
                        // If a raiser copies the field and a handler is then removed here, that
                        // copy still holds the removed handler and will call it once more. Only
                        // raises that read the field after this exchange see the shorter list.
                        origValue = Interlocked.CompareExchange(ref this.m_eventGuildLeaveNtf, Delegate.Remove(action, value) as Action, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Raised with an int result from the guild-create reply.
        /// </summary>
        public event Action<int> EventOnGuildCreateAck
        {
            // The add and remove accessors of this event share no lock. Two threads adding at once
            // each loop until their own exchange lands. Each failure means the other thread has
            // just published, so one of them always makes progress.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventOnGuildCreateAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventOnGuildCreateAck;
                    do
                    {
                        action = origValue;
                        // Worked case with two threads adding C and D to a field that holds A: if
                        // C's exchange lands first, the field becomes A, C. D's exchange then
                        // returns A, C instead of A, so D combines again and publishes A, C, D.
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildCreateAck, Delegate.Combine(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            // Worked case with the field holding A while one thread removes A and another adds A:
            // if the add lands first, the list is A, A and the removal leaves A. If the removal
            // lands first, the field becomes null and the add stores A. Either way one copy
            // remains.
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventOnGuildCreateAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventOnGuildCreateAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildCreateAck, Delegate.Remove(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Raised with an int result from the reply to the guild main panel info request.
        /// </summary>
        public event Action<int> EventOnGuildMainPanelInfoAck
        {
            // Handlers of the main panel reply get the int and nothing else from the reply through
            // this event.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventOnGuildMainPanelInfoAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventOnGuildMainPanelInfoAck;
                    do
                    {
                        action = origValue;
                        // Each failed pass allocates a combined delegate and then drops it. With n
                        // handlers already present, each pass copies an n+1 entry list, so the
                        // cost of one add grows with the number of subscribers.
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildMainPanelInfoAck, Delegate.Combine(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            // The removal loop exits on the first pass whenever no other thread touched the field
            // between the snapshot and the exchange, which always holds when all subscriptions
            // happen on one thread.
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventOnGuildMainPanelInfoAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventOnGuildMainPanelInfoAck;
                    do
                    {
                        action = origValue;
                        // When value is itself a multicast delegate, Remove looks for its whole
                        // invocation list as a contiguous run. Removing A, B from A, B, C leaves
                        // C, while removing A, C from the same list leaves it unchanged.
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildMainPanelInfoAck, Delegate.Remove(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Notice carrying two strings after the guild's name and code change, unlike the reply
        /// event above, which carries only an int.
        /// </summary>
        public event Action<string, string> EventOnGuildChangeNameAndCodeNtf
        {
            // The two strings reach handlers in the order the raiser passes them. This accessor
            // only stores handlers and gives no meaning to either argument.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventOnGuildChangeNameAndCodeNtf;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<string, string> action;
                    // This notice has its own backing field, separate from the name-and-code
                    // reply's field, so handlers of the reply do not run when the notice is
                    // raised.
                    Action<string, string> origValue = this.m_eventOnGuildChangeNameAndCodeNtf;
                    do
                    {
                        action = origValue;
                        // Both operands share the delegate type Action<string, string>. Combining
                        // delegates of different types would throw rather than yield null.
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildChangeNameAndCodeNtf, Delegate.Combine(action, value) as Action<string, string>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventOnGuildChangeNameAndCodeNtf;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<string, string> action;
                    Action<string, string> origValue = this.m_eventOnGuildChangeNameAndCodeNtf;
                    do
                    {
                        action = origValue;
                        // A handler of another delegate type cannot reach this call, because the
                        // compiler checks value against Action<string, string> where the handler
                        // is subscribed.
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildChangeNameAndCodeNtf, Delegate.Remove(action, value) as Action<string, string>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Notice carrying the guild's language type and two strings after its basic info changes.
        /// </summary>
        public event Action<GuildAllianceLanguageType, string, string> EventOnGuildChangeBasicInfoNtf
        {
            // Handlers take the language type first and the two strings after it. Reordering the
            // type parameters would break the method signature of every subscriber, not just this
            // accessor.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventOnGuildChangeBasicInfoNtf;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<GuildAllianceLanguageType, string, string> action;
                    Action<GuildAllianceLanguageType, string, string> origValue = this.m_eventOnGuildChangeBasicInfoNtf;
                    do
                    {
                        action = origValue;
                        // The as cast keeps the three-argument delegate type. The combine gives
                        // null only when both the snapshot and value are null, and the field then
                        // stays null.
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildChangeBasicInfoNtf, Delegate.Combine(action, value) as Action<GuildAllianceLanguageType, string, string>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventOnGuildChangeBasicInfoNtf;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<GuildAllianceLanguageType, string, string> action;
                    Action<GuildAllianceLanguageType, string, string> origValue = this.m_eventOnGuildChangeBasicInfoNtf;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildChangeBasicInfoNtf, Delegate.Remove(action, value) as Action<GuildAllianceLanguageType, string, string>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Passes the whole join reply message to handlers, not just a result code, so they can
        /// read every field of the reply.
        /// </summary>
        public event Action<GuildJoinAck> EventOnGuildJoinAck
        {
            // The same reply object is handed to each handler in turn, so a handler that changes
            // its fields changes what later handlers read.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventOnGuildJoinAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<GuildJoinAck> action;
                    Action<GuildJoinAck> origValue = this.m_eventOnGuildJoinAck;
                    do
                    {
                        action = origValue;
                        // Combine keeps the handler's target object reachable for as long as the
                        // handler stays in this field. A subscriber whose lifetime ends should
                        // remove itself so that its object can be collected.
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildJoinAck, Delegate.Combine(action, value) as Action<GuildJoinAck>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventOnGuildJoinAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<GuildJoinAck> action;
                    Action<GuildJoinAck> origValue = this.m_eventOnGuildJoinAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildJoinAck, Delegate.Remove(action, value) as Action<GuildJoinAck>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Notice of a guild join, delivered with its full message.
        /// </summary>
        public event Action<GuildJoinNtf> EventOnGuildJoinNtf
        {
            // The join notice has its own field, separate from the join reply's, so subscribing to
            // one does not deliver the other message.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventOnGuildJoinNtf;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<GuildJoinNtf> action;
                    Action<GuildJoinNtf> origValue = this.m_eventOnGuildJoinNtf;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildJoinNtf, Delegate.Combine(action, value) as Action<GuildJoinNtf>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            // A handler may be removed while a raise is under way. The raise keeps its own
            // snapshot, so the removed handler still runs if it comes later in that snapshot, and
            // the change applies from the next raise on.
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventOnGuildJoinNtf;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<GuildJoinNtf> action;
                    Action<GuildJoinNtf> origValue = this.m_eventOnGuildJoinNtf;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildJoinNtf, Delegate.Remove(action, value) as Action<GuildJoinNtf>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Handlers receive the player search result as a single PlayerSimplestInfo.
        /// </summary>
        public event Action<PlayerSimplestInfo> EventOnPlayerSearchAck
        {
            // Handlers receive one PlayerSimplestInfo per raise rather than a list, unlike the
            // guild and alliance searches that follow.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventOnPlayerSearchAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<PlayerSimplestInfo> action;
                    Action<PlayerSimplestInfo> origValue = this.m_eventOnPlayerSearchAck;
                    do
                    {
                        action = origValue;
                        // Retries rebuild from the value CompareExchange returned, not from a
                        // fresh read of the field, so each pass costs exactly one Combine and one
                        // exchange.
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnPlayerSearchAck, Delegate.Combine(action, value) as Action<PlayerSimplestInfo>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventOnPlayerSearchAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<PlayerSimplestInfo> action;
                    Action<PlayerSimplestInfo> origValue = this.m_eventOnPlayerSearchAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnPlayerSearchAck, Delegate.Remove(action, value) as Action<PlayerSimplestInfo>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Handlers receive the guild search results as a list. The same list instance goes to
        /// every handler in the invocation list, so a handler that changes it affects the handlers
        /// after it.
        /// </summary>
        public event Action<List<GuildSimplestInfo>> EventOnGuildSearchAck
        {
            // The argument is a concrete List<GuildSimplestInfo>, so handlers can add, remove or
            // sort entries. These accessors only store handlers and never copy the list.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventOnGuildSearchAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<List<GuildSimplestInfo>> action;
                    Action<List<GuildSimplestInfo>> origValue = this.m_eventOnGuildSearchAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildSearchAck, Delegate.Combine(action, value) as Action<List<GuildSimplestInfo>>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            // A handler unsubscribed before a raise reads the field is not in the list that raise
            // invokes, so it does not see those search results.
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventOnGuildSearchAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<List<GuildSimplestInfo>> action;
                    Action<List<GuildSimplestInfo>> origValue = this.m_eventOnGuildSearchAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildSearchAck, Delegate.Remove(action, value) as Action<List<GuildSimplestInfo>>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Handlers receive the alliance search results as a list shared by all handlers, as with
        /// the guild search.
        /// </summary>
        public event Action<List<AllianceBasicInfo>> EventOnAllianceSearchAck
        {
            // Alliance results come as AllianceBasicInfo entries, a different element type from
            // the guild search, so the two events cannot share a handler method.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventOnAllianceSearchAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<List<AllianceBasicInfo>> action;
                    Action<List<AllianceBasicInfo>> origValue = this.m_eventOnAllianceSearchAck;
                    do
                    {
                        action = origValue;
                        // Two threads adding different handlers here both end up subscribed. Their
                        // order in the list is the order in which their exchanges landed, not the
                        // order in which the add calls began.
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnAllianceSearchAck, Delegate.Combine(action, value) as Action<List<AllianceBasicInfo>>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventOnAllianceSearchAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<List<AllianceBasicInfo>> action;
                    Action<List<AllianceBasicInfo>> origValue = this.m_eventOnAllianceSearchAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnAllianceSearchAck, Delegate.Remove(action, value) as Action<List<AllianceBasicInfo>>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Raised with an int result from the reply to a guild diplomacy update request.
        /// </summary>
        public event Action<int> EventOnGuildDiplomacyUpdateAck
        {
            // The diplomacy update reply has its own field and slots. A handler here is not called
            // for the diplomacy update notice, which carries the full message instead of an int.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventOnGuildDiplomacyUpdateAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventOnGuildDiplomacyUpdateAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildDiplomacyUpdateAck, Delegate.Combine(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventOnGuildDiplomacyUpdateAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventOnGuildDiplomacyUpdateAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildDiplomacyUpdateAck, Delegate.Remove(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Notice of a diplomacy change, passed as the full notice message.
        /// </summary>
        public event Action<GuildDiplomacyUpdateNtf> EventOnGuildDiplomacyUpdateNtf
        {
            // Handlers get the GuildDiplomacyUpdateNtf object itself. As with the other message
            // events, all handlers share one instance.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventOnGuildDiplomacyUpdateNtf;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<GuildDiplomacyUpdateNtf> action;
                    Action<GuildDiplomacyUpdateNtf> origValue = this.m_eventOnGuildDiplomacyUpdateNtf;
                    do
                    {
                        action = origValue;
                        // Adding a multicast delegate appends its whole invocation list: combining
                        // A, B with C, D gives A, B, C, D, and a later removal of C, D as one
                        // value takes that run out again.
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildDiplomacyUpdateNtf, Delegate.Combine(action, value) as Action<GuildDiplomacyUpdateNtf>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            // A handler may remove itself from inside its own call. The running raise keeps using
            // its snapshot, and the shorter list applies from the next raise.
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventOnGuildDiplomacyUpdateNtf;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<GuildDiplomacyUpdateNtf> action;
                    Action<GuildDiplomacyUpdateNtf> origValue = this.m_eventOnGuildDiplomacyUpdateNtf;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildDiplomacyUpdateNtf, Delegate.Remove(action, value) as Action<GuildDiplomacyUpdateNtf>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Raised with an int result from the reply to the diplomacy detail request.
        /// </summary>
        public event Action<int> EventOnGuildDiplomacyDetailInfoAck
        {
            // The detail-info reply is reported as an int only. Many events here share this int
            // signature, so a method written for one int event can be subscribed to any of them.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventOnGuildDiplomacyDetailInfoAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventOnGuildDiplomacyDetailInfoAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildDiplomacyDetailInfoAck, Delegate.Combine(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventOnGuildDiplomacyDetailInfoAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventOnGuildDiplomacyDetailInfoAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildDiplomacyDetailInfoAck, Delegate.Remove(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Raised with an int result from the member list reply.
        /// </summary>
        public event Action<int> EventOnGuildMemberListAck
        {
            // The member list reply reaches handlers as an int result. The accessors only store
            // handlers and keep no member data.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventOnGuildMemberListAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventOnGuildMemberListAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildMemberListAck, Delegate.Combine(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventOnGuildMemberListAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventOnGuildMemberListAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildMemberListAck, Delegate.Remove(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Raised with an int result from the member removal reply.
        /// </summary>
        public event Action<int> EventOnGuildMemberRemoveAck
        {
            // The removal reply's int is the only value handlers see. The member that was removed
            // is not passed through this event.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventOnGuildMemberRemoveAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventOnGuildMemberRemoveAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildMemberRemoveAck, Delegate.Combine(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventOnGuildMemberRemoveAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventOnGuildMemberRemoveAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildMemberRemoveAck, Delegate.Remove(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Raised with an int result from the dismiss reply; the undismiss reply below is a
        /// separate event with its own subscribers.
        /// </summary>
        public event Action<int> EventGuildDismissAck
        {
            // Dismiss and undismiss share the signature Action<int>, so one handler method can be
            // subscribed to both, but it must be added to and removed from each event separately.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventGuildDismissAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventGuildDismissAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventGuildDismissAck, Delegate.Combine(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventGuildDismissAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventGuildDismissAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventGuildDismissAck, Delegate.Remove(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Raised with an int result from the undismiss reply. Subscribing here does not subscribe
        /// to the dismiss reply.
        /// </summary>
        public event Action<int> EventGuildUndismissAck
        {
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventGuildUndismissAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventGuildUndismissAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventGuildUndismissAck, Delegate.Combine(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventGuildUndismissAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventGuildUndismissAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventGuildUndismissAck, Delegate.Remove(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Raised with an int result from the reply to setting the guild's base solar system.
        /// </summary>
        public event Action<int> EventOnGuildBaseSolarSystemSetAck
        {
            // The base solar system reply reaches handlers as an int alone; the chosen solar
            // system is not passed.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventOnGuildBaseSolarSystemSetAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventOnGuildBaseSolarSystemSetAck;
                    do
                    {
                        action = origValue;
                        // A handler subscribed on one thread may be raised on whatever thread a
                        // raiser uses. The compare-and-swap only keeps the list consistent; it
                        // does not guard the handler's own state.
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildBaseSolarSystemSetAck, Delegate.Combine(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventOnGuildBaseSolarSystemSetAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventOnGuildBaseSolarSystemSetAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildBaseSolarSystemSetAck, Delegate.Remove(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Raised with an int result from the staffing log list reply.
        /// </summary>
        public event Action<int> EventOnStaffingLogListAck
        {
            // The staffing log list reply is passed as an int; no log entries travel through this
            // event.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventOnStaffingLogListAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventOnStaffingLogListAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnStaffingLogListAck, Delegate.Combine(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventOnStaffingLogListAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventOnStaffingLogListAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnStaffingLogListAck, Delegate.Remove(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Passes the whole join-request list reply message to handlers.
        /// </summary>
        public event Action<GuildJoinApplyListAck> EventOnJoinApplyListAck
        {
            // Unlike the guild and alliance searches, which pass a bare list, this event passes
            // the reply message object, and all handlers share that one instance.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventOnJoinApplyListAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<GuildJoinApplyListAck> action;
                    Action<GuildJoinApplyListAck> origValue = this.m_eventOnJoinApplyListAck;
                    do
                    {
                        action = origValue;
                        // The field changes only through this exchange, so raisers never see a
                        // partly built list between the snapshot and the exchange.
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnJoinApplyListAck, Delegate.Combine(action, value) as Action<GuildJoinApplyListAck>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventOnJoinApplyListAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<GuildJoinApplyListAck> action;
                    Action<GuildJoinApplyListAck> origValue = this.m_eventOnJoinApplyListAck;
                    do
                    {
                        action = origValue;
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnJoinApplyListAck, Delegate.Remove(action, value) as Action<GuildJoinApplyListAck>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }

        /// <summary>
        /// Raised with an int result from the reply to confirming a join request.
        /// </summary>
        public event Action<int> EventOnGuildJoinApplyConfirmAck
        {
            // The confirm reply's int result reaches handlers alone; the request that was
            // confirmed is not part of this event's signature.
            add
            {
                IL.DelegateBridge hotfix = this.__Hotfix_add_EventOnGuildJoinApplyConfirmAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventOnGuildJoinApplyConfirmAck;
                    do
                    {
                        action = origValue;
                        // As in every add accessor, a null handler value combines to the current
                        // list unchanged, so adding null has no effect.
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildJoinApplyConfirmAck, Delegate.Combine(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
            // Removing a handler here does not affect the join-request list event, even when the
            // same object subscribed to both, because each event keeps its own field.
            remove
            {
                IL.DelegateBridge hotfix = this.__Hotfix_remove_EventOnGuildJoinApplyConfirmAck;
                if (hotfix != null)
                    hotfix.__Gen_Delegate_Imp5(this, value);
                else
                {
                    Action<int> action;
                    Action<int> origValue = this.m_eventOnGuildJoinApplyConfirmAck;
                    do
                    {
                        action = origValue;
                        // As in every remove accessor, the field keeps its old value when the
                        // handler is absent, and becomes null when the last handler is removed.
                        origValue = Interlocked.CompareExchange(ref this.m_eventOnGuildJoinApplyConfirmAck, Delegate.Remove(action, value) as Action<int>, action);
                    }
                    while (!ReferenceEquals(origValue, action));
                }
            }
        }
    }
}

/*
 * Declares the hangar-ship and station-leave reply events that screens subscribe to, plus private
 * read-only properties that hand back each event's current delegate under an OnClient name.
 * Outside its declaring class a field-like event can only be subscribed to or unsubscribed from,
 * never read, so these getters are how reply-handling code in this partial class reaches the
 * subscriber list. Each getter returns null when nobody is subscribed, so callers must check
 * before invoking.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The hangar ship and station leaving replies: the events the screens subscribe to, and the
    /// names under which the reply handlers raise them.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        public event Action<int, List<int>> EventOnAutoReloadAmmoAck;

        public event Action<int, int, int> EventOnHangarShipBindMoneyBuyAmmoAndRoloadAck;

        public event Action<int> EventOnHangarShipAmmoSetAck;

        public event Action<int> EventOnSpaceStationLeaveForCelestialAck;

        public event Action<int> EventOnSpaceStationLeaveForPVPSignalAck;

        public event Action<int> EventOnSpaceStationLeaveForRescueAck;

        public event Action<int, bool> EventOnHangarShipTransformSingleItemFromMSStoreAck;

        public event Action<int, bool> EventOnHangarShipTransformSingleItemToMSStoreAck;

        public event Action<int> EventOnStoreItemSingleRemoveAck;

        /// <summary>
        /// Reads an event declared with the other hangar events in this partial class. Delegates
        /// are immutable, so the returned value is a snapshot and handlers subscribed after the
        /// read are not invoked through it.
        /// </summary>
        private Action<int> OnClientHangarShipChangeNameAck
        {
            get { return EventOnHangarShipChangeNameAck; }
        }

        private Action<int, bool> OnClientHangarShipAddWeaponEquip2SlotAck
        {
            get { return EventOnHangarShipAddWeaponEquip2SlotAck; }
        }

        private Action<int, bool> OnClientHangarShipRemoveWeaponEquip2SlotAck
        {
            get { return EventOnHangarShipRemoveWeaponEquip2SlotAck; }
        }

        private Action<int, int> OnClientHangarShipReloadAmmoAck
        {
            get { return EventOnHangarShipReloadAmmoAck; }
        }

        private Action<int, List<int>> OnClientAutoReloadAmmoAck
        {
            get { return EventOnAutoReloadAmmoAck; }
        }

        private Action<int, int, int> OnClientHangarShipBindMoneyBuyAmmoAndRoloadAck
        {
            get { return EventOnHangarShipBindMoneyBuyAmmoAndRoloadAck; }
        }

        /// <summary>
        /// The word order differs here: this getter exposes EventOnHangarShipAmmoSetAck, so
        /// searching for a SetAmmo event name finds nothing.
        /// </summary>
        private Action<int> OnClientHangarShipSetAmmoAck
        {
            get { return EventOnHangarShipAmmoSetAck; }
        }

        /// <summary>
        /// The three station-leave getters each expose a separate event, so a screen must subscribe
        /// to every leave target it handles.
        /// </summary>
        private Action<int> OnClientSpaceStationLeaveForCelestialAck
        {
            get { return EventOnSpaceStationLeaveForCelestialAck; }
        }

        private Action<int> OnClientSpaceStationLeaveForPVPSignalAck
        {
            get { return EventOnSpaceStationLeaveForPVPSignalAck; }
        }

        private Action<int> OnClientSpaceStationLeaveForRescueAck
        {
            get { return EventOnSpaceStationLeaveForRescueAck; }
        }

        private Action<int, bool> OnClientHangarShipTransformSingleItemFromMSStoreAck
        {
            get { return EventOnHangarShipTransformSingleItemFromMSStoreAck; }
        }

        private Action<int, bool> OnClientHangarShipTransformSingleItemToMSStoreAck
        {
            get { return EventOnHangarShipTransformSingleItemToMSStoreAck; }
        }

        private Action<int> OnClientStoreItemSingleRemoveAck
        {
            get { return EventOnStoreItemSingleRemoveAck; }
        }
    }
}

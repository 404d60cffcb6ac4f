/*
 * Passes the owner ship's invisibility start and end on to listeners, each time with this group as
 * the argument. PostInitialize registers both handlers with the ship's space object, and
 * Prepare4Remove unregisters them. Listeners therefore hear of invisibility changes only between
 * those two calls.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Client side of the tactical equip that keeps the ship invisible while its weapons launch: listeners hear when the ship turns invisible and visible again.
    /// </summary>
    public class LBTacticalEquipGroupKeepingInvisibleForWeaponLaunchClient : LBTacticalEquipGroupBase
    {
        public event Action<LBTacticalEquipGroupBase> EventEnterInvisiable;

        public event Action<LBTacticalEquipGroupBase> EventExitInvisiable;

        public LBTacticalEquipGroupKeepingInvisibleForWeaponLaunchClient(ILBInSpaceShip ownerShip)
            : base(ownerShip)
        {
        }

        public override void PostInitialize()
        {
            base.PostInitialize();
            // Registration comes after base.PostInitialize, so the base group is set up before any
            // invisibility callback can arrive.
            m_ownerShip.GetLBSpaceObject().RegEventOnInvsibleStart(OnInvisibleStart);
            m_ownerShip.GetLBSpaceObject().RegEventOnInvsibleEnd(OnInvisibleEnd);
        }

        public override void Prepare4Remove()
        {
            // The handlers come off before the base removal runs, which reverses the order used in
            // PostInitialize.
            m_ownerShip.GetLBSpaceObject().UnregEventInvsibleStart(OnInvisibleStart);
            m_ownerShip.GetLBSpaceObject().UnregEventInvsibleEnd(OnInvisibleEnd);
            base.Prepare4Remove();
        }

        /// <summary>
        /// The ship argument is not used; listeners get this group instead.
        /// </summary>
        private void OnInvisibleStart(ILBInSpaceShip ship)
        {
            if (EventEnterInvisiable != null)
            {
                EventEnterInvisiable(this);
            }
        }

        private void OnInvisibleEnd(ILBInSpaceShip ship)
        {
            if (EventExitInvisiable != null)
            {
                EventExitInvisiable(this);
            }
        }
    }
}

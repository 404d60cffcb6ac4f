/*
 * Serializable state snapshot of a space ship: to the moveable-object snapshot it adds the ship's
 * current move command and the sync data of its arround-target and jumping movement modules, and
 * its constructor only runs an optional hotfix bridge.
 */
namespace EllaLio.ProjectX.SimSolarSystemNs
{
    using IL;
    using System;

    [Serializable]
    public class SimSpaceShipStateSnapshot : SimMoveableSpaceObjectStateSnapshot
    {
        public SimSpaceShip.MoveCmd m_currMoveCmd;
        public SimMovementModuleArroundTargetSyncData m_arroundTargetSyncData;
        public SimMovementModuleJumpingSyncData m_jumpingSyncData;
        private static DelegateBridge _c__Hotfix_ctor;

        public SimSpaceShipStateSnapshot()
        {
            DelegateBridge bridge = _c__Hotfix_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp1(this);
            }
        }
    }
}

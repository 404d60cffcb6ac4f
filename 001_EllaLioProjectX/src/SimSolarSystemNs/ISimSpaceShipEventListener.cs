/*
 * Extends the space-object listener with ship callbacks. It covers a finished move command with
 * its type, the jump phases from prepare through high-speed jumping, the two Arround-target
 * transitions also found on the movement-module listener, and the end of a hold-move state.
 */
namespace EllaLio.ProjectX.SimSolarSystemNs
{
    public interface ISimSpaceShipEventListener : ISimSpaceObjectEventListener
    {
        void OnMoveCmdComplete(SimSpaceShip.MoveCmd.CmdType cmdType, SimSpaceShip.MoveCmd moveCmd);

        void OnStartJumpPrepare();

        void OnJumpPrepareEnd();

        void OnStartJumping(Dest.Math.Vector3D dest);

        void OnEnterHighSpeedJumping();

        void OnLeaveHighSpeedJumping();

        void OnArroundTargetMovementModuleStartToCloseToTarget(double radius, uint targetObjId);

        void OnArroundTargetMovementModuleStartToArroundToTarget(double radius, uint targetObjId);

        void OnHoldMoveStateEnd();
    }
}

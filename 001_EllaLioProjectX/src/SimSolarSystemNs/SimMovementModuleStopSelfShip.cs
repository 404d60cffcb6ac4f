/*
 * Brings the owner to a stop. Reset sets the acceleration state to -1, and each Tick updates the
 * kinematics along the current velocity until the speed drops below 1, then reports completion.
 */
using Dest.Math;
using System;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    [Serializable]
    public class SimMovementModuleStopSelfShip : SimMovementModuleCruiseBase
    {
        public SimMovementModuleStopSelfShip(SimSpaceObject owner,
            ISimMovemnetParamProvider paramProvider,
            ISimMovementModuleEventListener eventListener = null) :
            base(owner, paramProvider, eventListener)
        { }

        public override MovementModuleType GetMovementModuleType()
        {
            return MovementModuleType.StopSelfShip;
        }

        /// <summary>
        /// Rejected only while a ship owner is jumping; an owner that is not a SimSpaceShip always
        /// passes.
        /// </summary>
        public override bool CheckMoveCmd(SimSpaceShip.MoveCmd cmd)
        {
            var shipObj = m_owner as SimSpaceShip;
            if (shipObj != null && shipObj.IsJumping())
            {
                // 跳跃过程中飞机自刹失败
                return false;
            }
            return true;
        }

        public override void ResetWithMoveTarget(SimMovementModule preCtxModule,
            Vector3D vectorParam, uint targetObjId,
            uint radiusParam, object extraData)
        {
            base.ResetWithMoveTarget(preCtxModule, vectorParam, targetObjId, radiusParam, extraData);
            SetAccelerationState(-1);
        }

        public override void Tick(uint deltaMillisecond)
        {
            // The current velocity itself is given as the target direction.
            UpdateShipKinematicState(m_velocity, deltaMillisecond);
            // The velocity's w component is read as speed; anything under 1 counts as stopped.
            if (System.Math.Abs(m_velocity.w) < 1)
            {
                FireMovementCompleteEvent();
            }
        }
    }
}

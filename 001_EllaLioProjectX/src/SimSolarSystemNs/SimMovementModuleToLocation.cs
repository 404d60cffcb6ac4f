/*
 * Flies the owner toward a fixed point. ResetWithMoveTarget stores the target and an initial
 * direction, and each Tick refreshes the direction while the owner is more than 1000 units away.
 * Within 1000 units Tick fires the complete event, but still applies the kinematic update along
 * the last direction in the same tick.
 */
using Dest.Math;
using System;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    [Serializable]
    public class SimMovementModuleToLocation : SimMovementModuleCruiseBase
    {
        private Vector3D m_targetPos;

        /// <summary>
        /// The last direction aimed at; it stays unchanged once the owner is within 1000 units of
        /// the target.
        /// </summary>
        private Vector3D m_currMoveDirVec;

        public SimMovementModuleToLocation(SimSpaceObject owner,
            ISimMovemnetParamProvider paramProvider,
            ISimMovementModuleEventListener eventListener = null) :
            base(owner, paramProvider, eventListener)
        { }

        public override MovementModuleType GetMovementModuleType()
        {
            return MovementModuleType.ToLocation;
        }

        public override bool CheckMoveCmd(SimSpaceShip.MoveCmd cmd)
        {
            var shipObj = m_owner as SimSpaceShip;
            if (shipObj != null && shipObj.IsJumping())
            {
                // 跳跃过程中移动指令失败
                return false;
            }
            return true;
        }

        public override void ResetWithMoveTarget(SimMovementModule preCtxModule,
            Vector3D vectorParam,
            uint targetObjId,
            uint radiusParam,
            object extraData)
        {
            base.ResetWithMoveTarget(preCtxModule, vectorParam, targetObjId, radiusParam, extraData);
            m_targetPos = vectorParam;
            // Computed here so that a tick starting already within 1000 units still has a
            // direction.
            m_currMoveDirVec = m_targetPos - m_owner.Location;
        }

        public override void Tick(uint deltaMillisecond)
        {
            if (m_owner.DistanceTo(m_targetPos) > 1000)
            {
                m_currMoveDirVec = m_targetPos - m_owner.Location;
            }
            else
            {
                FireMovementCompleteEvent();
            }
            // Runs after the completion check, so the tick that completes still moves the owner.
            UpdateShipKinematicState(m_currMoveDirVec, deltaMillisecond);
        }
    }
}

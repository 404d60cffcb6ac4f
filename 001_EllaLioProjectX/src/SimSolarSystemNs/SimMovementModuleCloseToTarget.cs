/*
 * Flies the owning ship toward a target object and brakes so that it stops short of it by a
 * minimum distance read from vectorParam.x. Each Tick steers at the target's current position,
 * compares the remaining distance with the braking distance plus that minimum to choose
 * acceleration or deceleration, and then raises completion once the ship is within the minimum
 * plus 1000 units of the target.
 */
using System;
using Dest.Math;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    [Serializable]
    public class SimMovementModuleCloseToTarget : SimMovementModuleCruiseBase
    {
        uint m_targetObjId;
        double m_minDistanceToTarget;
        Vector3D m_targetPos;

        public SimMovementModuleCloseToTarget(SimSpaceObject owner, ISimMovemnetParamProvider paramProvider,
            ISimMovementModuleEventListener eventListener = null)
            : base(owner, paramProvider, eventListener)
        {
        }

        public override MovementModuleType GetMovementModuleType()
        {
            return MovementModuleType.CloseToTarget;
        }

        public override bool CheckMoveCmd(SimSpaceShip.MoveCmd cmd)
        {
            var targetObj = m_owner.SpaceHelper
                .GetObjectById<SimSpaceObject>(cmd.m_targetObjId);
            if (null == targetObj)
            {
                return false;
            }

            return true;
        }

        public override void ResetWithMoveTarget(SimMovementModule preCtxModule,
            Vector3D vectorParam, uint targetObjId, uint radiusParam,
            object extraData)
        {
            base.ResetWithMoveTarget(preCtxModule, vectorParam, targetObjId,
                radiusParam, extraData);

            m_targetObjId = targetObjId;
            m_targetPos = m_owner.SpaceHelper
                .GetObjectById<SimSpaceObject>(targetObjId).Location;
            // Only the x component is used; y and z are ignored.
            m_minDistanceToTarget = vectorParam.x;
        }

        public override void Tick(uint deltaMillisecond)
        {
            var targetObj = m_owner.SpaceHelper
                .GetObjectById<SimSpaceObject>(m_targetObjId);
            if (null != targetObj)
            {
                m_targetPos = targetObj.Location;
            }

            var moveDirVec = m_targetPos
               - m_owner.Location;
            // A zero vector has no direction, so the current heading is kept.
            if (moveDirVec == Vector3D.zero)
            {
                moveDirVec = m_owner.Rotation * Vector3D.forward;
            }

            // Uses the object overload while the target exists and otherwise measures to the last
            // stored position.
            var afterTranslationSelf = null != targetObj
                ? m_owner.DistanceTo(targetObj, true)
                : m_owner.DistanceTo(m_targetPos, true);

            double distWhenMoveMax;
            double timeWhenMoveMax;
            // Distance needed to slow from the current speed down to zero.
            CalcDistanceAndTimeDecreaseToLowerSpeed(out distWhenMoveMax, out timeWhenMoveMax,
                m_velocity.w, 0);

            // Example: a braking distance of 3000 and a minimum of 2000 switch to deceleration
            // once closer than 5000.
            if (afterTranslationSelf < distWhenMoveMax + m_minDistanceToTarget)
            {
                SetAccelerationState(-1);
            }
            else
            {
                SetAccelerationState(1);
            }


            UpdateShipKinematicState(moveDirVec, deltaMillisecond);

            // Measured between positions, unlike DistanceTo above, with 1000 units of slack;
            // completion repeats on every tick inside that range.
            if ((m_owner.Location - m_targetPos).magnitude < m_minDistanceToTarget + 1000)
            {
                FireMovementCompleteEvent();
            }
        }

        public override uint GetRelativeObjId()
        {
            return m_targetObjId;
        }

    }
}

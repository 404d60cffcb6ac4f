/*
 * Holds the owning ship at a fixed distance from a target, on the line from the target through the
 * ship. ResetWithMoveTarget fixes that distance, either from radiusParam or from the current
 * distance, together with an initial heading. Each Tick recomputes the destination on that line:
 * within 100 units the ship brakes and completes once nearly stopped, and otherwise it steers
 * there and decelerates when its braking distance covers the gap. When the target is lost,
 * acceleration is cleared, completion fires, and the ship keeps its last heading.
 */
using System;
using Dest.Math;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    [Serializable]
    public class SimMovementModuleHoldDistanceToTarget : SimMovementModuleCruiseBase
    {
        uint m_targetObjId;
        Vector3D m_targetPos;
        /// <summary>
        /// Heading kept between ticks; it is reused while braking near the destination and after
        /// the target is lost.
        /// </summary>
        Vector3D m_currMoveDirVec;

        double m_holdDistance;

        public SimMovementModuleHoldDistanceToTarget(SimSpaceObject owner, ISimMovemnetParamProvider paramProvider,
            ISimMovementModuleEventListener eventListener = null)
            : base(owner, paramProvider, eventListener)
        {
        }

        public override MovementModuleType GetMovementModuleType()
        {
            return MovementModuleType.HoldDistanceToTarget;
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

            var targetObj = m_owner.SpaceHelper
                .GetObjectById<SimSpaceObject>(m_targetObjId);
            if (null != targetObj)
            {
                m_targetPos = targetObj.Location;
            }

            // A radius of 0 means holding the current distance. Without a target it falls back
            // to the last known target position.
            if (radiusParam == 0)
            {
                m_holdDistance = null != targetObj
                    ? targetObj.DistanceTo(m_owner, true)
                    : Vector3D.Distance(m_owner.Location, m_targetPos);
            }
            else
            {
                m_holdDistance = radiusParam;
            }

            // Destination on the ray from the target through the ship. Example: target at the
            // origin, ship at (0,0,5000), hold distance 3000 gives (0,0,3000) and a move vector of
            // (0,0,-2000).
            var dest = m_targetPos
                + (m_owner.Location - m_targetPos).normalized * m_holdDistance;

            m_currMoveDirVec = dest - m_owner.Location;

            // Falls back to the current heading when the ship already sits on the destination.
            if (m_currMoveDirVec == Vector3D.zero)
            {
                m_currMoveDirVec = m_owner.Rotation * Vector3D.forward;
            }

        }

        public override void Tick(uint deltaMillisecond)
        {
            var targetObj = m_owner.SpaceHelper
                .GetObjectById<SimSpaceObject>(m_targetObjId);
            if (null != targetObj)
            {
                m_targetPos = targetObj.Location;

                var dest = m_targetPos
                    + (m_owner.Location - m_targetPos).normalized * m_holdDistance;

                var distCurr = Vector3D.Distance(m_owner.Location, dest);
                // Within 100 units the ship counts as arrived: it brakes and keeps its previous
                // heading instead of aiming at a point it is almost on.
                if (distCurr < 100f)
                {
                    SetAccelerationState(-1);
                    // Completion waits for the speed to fall below 0.01, so the ship settles
                    // instead of overshooting.
                    if (Math.Abs(m_velocity.w) < 0.01)
                    {
                        // 如果速度很小了，说明已经稳定到specifiedDist，算是target move complete
                        FireMovementCompleteEvent();
                        return;
                    }
                }
                else
                {
                    m_currMoveDirVec = dest
                        - m_owner.Location;

                    if (m_currMoveDirVec == Vector3D.zero)
                    {
                        m_currMoveDirVec = m_owner.Rotation * Vector3D.forward;
                    }

                    double distWhenMoveMax;
                    double timeWhenMoveMax;
                    CalcDistanceAndTimeDecreaseToLowerSpeed(out distWhenMoveMax, out timeWhenMoveMax,
                        m_velocity.w, 0);

                    // Example: with 800 units left and a braking distance of 900, it decelerates;
                    // with 1200 left, it accelerates.
                    if (distWhenMoveMax >= distCurr)
                    {
                        SetAccelerationState(-1);
                    }
                    else
                    {
                        SetAccelerationState(1);
                    }

                }

                UpdateShipKinematicState(m_currMoveDirVec, deltaMillisecond);

            }
            else
            {
                // Acceleration is cleared before completion, yet the last heading is still applied
                // for this tick.
                CleanAccelerateState();

                FireMovementCompleteEvent();

                UpdateShipKinematicState(m_currMoveDirVec, deltaMillisecond);
            }
        }

        public override uint GetRelativeObjId()
        {
            return m_targetObjId;
        }

    }
}

/*
 * Keeps the owning ship at an offset from a target ship, with the offset turned to follow the
 * target's horizontal heading, for example to fly in formation. Each Tick forces the speed
 * directly instead of using acceleration: inside the arrival radius it copies the target's
 * velocity, and outside it adds a correction of half the position error. Only SimSpaceShip targets
 * are followed; for any other or missing target, the forced speed is released and the ship
 * decelerates.
 */
using System;
using Dest.Math;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    [Serializable]
    public class SimMovementModuleHoldOffsetToTarget : SimMovementModuleCruiseBase
    {
        uint m_targetObjId;
        Vector3D m_targetPos;
        /// <summary>
        /// Offset expressed in the target's heading frame, where local +Z is the target's
        /// horizontal direction of travel.
        /// </summary>
        Vector3D m_holdOffset;

        Vector3D m_currMoveDirVec;

        public SimMovementModuleHoldOffsetToTarget(SimSpaceObject owner, ISimMovemnetParamProvider paramProvider,
            ISimMovementModuleEventListener eventListener = null)
            : base(owner, paramProvider, eventListener)
        {
        }

        public override MovementModuleType GetMovementModuleType()
        {
            return MovementModuleType.HoldOffsetToTarget;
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

            m_holdOffset = vectorParam;
        }

        public override void Tick(uint deltaMillisecond)
        {
            // The as cast yields null for objects that are not ships, so those take the braking
            // branch.
            var targetObj = m_owner.SpaceHelper
                .GetObjectById<SimSpaceObject>(m_targetObjId) as SimSpaceShip;
            if (null != targetObj)
            {
                CleanAccelerateState();

                var targetVeclocity = targetObj.GetVelocity();

                var targetVelocityInXZ = new Vector3D(
                    targetVeclocity.x,
                    0,
                    targetVeclocity.z);

                // Vertical velocity is dropped, so the offset turns only around the vertical and
                // stays level.
                var targetObjRotY = Quaternion.FromToRotation(Vector3D.forward, targetVelocityInXZ);

                var holdPos = targetObj.Location + targetObjRotY * m_holdOffset;

                var isArrivedInHoldPos = HasArrivedDestPos(holdPos);

                double moveSpeed = 0.0f;

                if (isArrivedInHoldPos)
                {
                    moveSpeed = targetObj.GetVelocity().w;
                    // Once arrived, the ship matches the target's speed value and its direction of
                    // travel.
                    m_currMoveDirVec = (Vector3D)targetVeclocity;

                    SetForceSpeedValue(moveSpeed);
                }
                else
                {
                    var velocityInDir = ((Vector3D)targetObj.GetVelocity()).normalized
                        * targetObj.GetVelocity().w;

                    // Correction proportional to half the gap. Example: target speed 100 and hold
                    // position 400 units ahead along its path give 100 + 200, a speed of 300.
                    var diffVelocity = (holdPos - m_owner.Location) * 0.5f;

                    moveSpeed = Vector3D.Magnitude(velocityInDir + diffVelocity);

                    SetForceSpeedValue(moveSpeed);

                    m_currMoveDirVec = (velocityInDir + diffVelocity).normalized;
                }
            }
            else
            {
                UnsetForceSpeedValue();
                SetAccelerationState(-1);
            }

            // With no valid target, m_currMoveDirVec keeps its last value, so the ship slows along
            // its previous heading.
            UpdateShipKinematicState(m_currMoveDirVec, deltaMillisecond);

        }

        bool HasArrivedDestPos(Vector3D destPos)
        {
            double dist = m_owner.DistanceTo(destPos, false);

            // Arrival radius is twice the ship's largest radius plus 100. Example: a radius of 50
            // gives 200.
            float r = m_owner.GetSpaceObjectRadiusMax() * 2f + 100;

            return dist < r;
        }

        public override uint GetRelativeObjId()
        {
            return m_targetObjId;
        }

    }
}

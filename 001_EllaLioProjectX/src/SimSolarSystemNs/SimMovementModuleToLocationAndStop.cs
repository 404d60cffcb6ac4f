using Dest.Math;
using System;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    /// <summary>
    /// Flies toward a point and brakes in time to come to rest there: once the distance left is
    /// no more than the ship needs to slow to a stop, it only decelerates along its heading.
    /// Completes when the ship has stopped. A jumping ship refuses it as it refuses ToLocation.
    /// </summary>
    [Serializable]
    public class SimMovementModuleToLocationAndStop : SimMovementModuleToLocation
    {
        private Vector3D m_targetPos;

        private Vector3D m_currMoveDirVec;

        private bool m_isBraking;

        public SimMovementModuleToLocationAndStop(SimSpaceObject owner,
            ISimMovemnetParamProvider paramProvider,
            ISimMovementModuleEventListener eventListener = null) :
            base(owner, paramProvider, eventListener)
        { }

        public override MovementModuleType GetMovementModuleType()
        {
            return MovementModuleType.ToLocationAndStop;
        }

        public override void ResetWithMoveTarget(SimMovementModule preCtxModule,
            Vector3D vectorParam,
            uint targetObjId,
            uint radiusParam,
            object extraData)
        {
            base.ResetWithMoveTarget(preCtxModule, vectorParam, targetObjId, radiusParam, extraData);
            m_targetPos = vectorParam;
            m_currMoveDirVec = m_targetPos - m_owner.Location;
            m_isBraking = false;
        }

        public override void Tick(uint deltaMillisecond)
        {
            if (!m_isBraking)
            {
                double remaining = m_owner.DistanceTo(m_targetPos);
                double brakingDistance;
                double brakingTime;
                CalcDistanceAndTimeDecreaseToLowerSpeed(out brakingDistance, out brakingTime, m_velocity.w, 0);
                if (remaining <= brakingDistance)
                {
                    m_isBraking = true;
                    SetAccelerationState(-1);
                }
                else
                {
                    m_currMoveDirVec = m_targetPos - m_owner.Location;
                }
            }

            UpdateShipKinematicState(m_currMoveDirVec, deltaMillisecond);
            if (m_isBraking && Math.Abs(m_velocity.w) < 1)
            {
                FireMovementCompleteEvent();
            }
        }
    }
}

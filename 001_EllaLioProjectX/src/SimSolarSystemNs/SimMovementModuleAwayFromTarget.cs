/*
 * Drives the owning ship straight away from a target object. Each Tick reads the target's current
 * position and steers along the vector from the target to the ship; as soon as the target id no
 * longer resolves, the move completes instead.
 */
using System;
using Dest.Math;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    [Serializable]
    public class SimMovementModuleAwayFromTarget : SimMovementModuleCruiseBase
    {
        uint m_targetObjId;
        Vector3D m_targetPos;

        public SimMovementModuleAwayFromTarget(SimSpaceObject owner, ISimMovemnetParamProvider paramProvider,
            ISimMovementModuleEventListener eventListener = null)
            : base(owner, paramProvider, eventListener)
        {
        }

        public override MovementModuleType GetMovementModuleType()
        {
            return MovementModuleType.AwayFromTarget;
        }

        /// <summary>
        /// Accepts the command only when its target id resolves to an existing object.
        /// </summary>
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
                .GetObjectById<SimSpaceObject>(targetObjId);
            // If the target is already gone, m_targetPos is left as it was, and the first Tick
            // ends the move anyway.
            if (null != targetObj)
            {
                m_targetPos = targetObj.Location;
            }

        }

        public override void Tick(uint deltaMillisecond)
        {
            var targetObj = m_owner.SpaceHelper
                .GetObjectById<SimSpaceObject>(m_targetObjId);
            if (null != targetObj)
            {
                m_targetPos = targetObj.Location;
            }
            else
            {
                // Completion is raised without applying any movement for this tick.
                this.FireMovementCompleteEvent();
                return;
            }

            var moveDirVec = m_owner.Location - m_targetPos;
            // When ship and target coincide there is no away direction, so the current heading is
            // kept.
            if (moveDirVec == Vector3D.zero)
            {
                moveDirVec = m_owner.Rotation * Vector3D.forward;
            }

            this.UpdateShipKinematicState(moveDirVec, deltaMillisecond);
        }

        public override uint GetRelativeObjId()
        {
            return m_targetObjId;
        }

    }
}

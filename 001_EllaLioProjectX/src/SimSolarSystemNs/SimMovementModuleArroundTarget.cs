/*
 * Steers the owning ship into an orbit around a target object, on a circle of radius m_radius in a
 * plane whose normal is either given or picked at random near world up. ResetWithMoveTarget must
 * run first: it stores the target, radius, plane normal and orbit direction. Each Tick rebuilds a
 * frame centred on the target with the normal as local Y, projects the ship into that plane, finds
 * a tangent point on the circle ahead of the ship, and hands the world-space direction to the base
 * kinematics. Two paired flags make each listener event fire once per phase.
 */
using System;
using Dest.Math;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
    [Serializable]
    public class SimMovementModuleArroundTarget : SimMovementModuleCruiseBase
    {
        /// <summary>
        /// Resolved through SpaceHelper on every tick; if the object is gone, the last known
        /// m_targetPos is kept and orbiting continues around it.
        /// </summary>
        uint m_targetObjId;
        Vector3D m_targetPos;

        /// <summary>
        /// Set from the uint radiusParam, so it is always a whole number of at least zero.
        /// </summary>
        double m_radius;
        /// <summary>
        /// Passed straight to FindCircleNearestTangentPoint to choose the winding; also the only
        /// field carried in the sync data.
        /// </summary>
        public bool m_clockwise;

        /// <summary>
        /// Used unnormalized as the Y column of the frame matrix, so its length affects the frame.
        /// </summary>
        Vector3D m_planeNormal;

        /// <summary>
        /// Paired with m_isArroundToTargetFired: firing one event sets its own flag and clears the
        /// other, so each fires once per switch of phase.
        /// </summary>
        bool m_isCloseToTargetFired;
        bool m_isArroundToTargetFired;

        private double m_arroundTargetDistanceParam = Math.Sqrt(2);

        private bool m_needMoveToTargetDirectly = false;

        public SimMovementModuleArroundTarget(SimSpaceObject owner, ISimMovemnetParamProvider paramProvider,
            ISimMovementModuleEventListener eventListener = null)
            : base(owner, paramProvider, eventListener)
        {
        }

        public override MovementModuleType GetMovementModuleType()
        {
            return MovementModuleType.ArroundTarget;
        }

        /// <summary>
        /// Only the orbit direction is synced; the receiver passes this object back as syncData to
        /// ResetWithMoveTarget so both sides circle the same way.
        /// </summary>
        public SimMovementModuleArroundTargetSyncData CollectArroundTargetSyncData()
        {
            var syncData = new SimMovementModuleArroundTargetSyncData
            {
                m_clockwise = this.m_clockwise
            };
            return syncData;
        }

        /// <summary>
        /// Accepts the command only when its target id resolves to an existing object; radius and
        /// vector are not checked here.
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
            object syncData)
        {
            base.ResetWithMoveTarget(preCtxModule, vectorParam, targetObjId,
                radiusParam, syncData);

            // Clearing both flags lets the first tick of a new command fire the orbit event again.
            m_isCloseToTargetFired = false;
            m_isArroundToTargetFired = false;

            // A zero vector means no plane was given, so a normal tilted at most 10 degrees from
            // world up is chosen at random.
            if (vectorParam == Vector3D.zero)
            {
                vectorParam = GetRandomVecAroundAxisY(10);
            }

            m_targetObjId = targetObjId;
            m_radius = radiusParam;
            m_planeNormal = vectorParam;

            var targetObj = m_owner.SpaceHelper
                .GetObjectById<SimSpaceObject>(m_targetObjId);
            if (null != targetObj)
            {
                m_targetPos = targetObj.Location;
            }

            if (null != syncData)
            {
                // The cast throws if syncData is any other type.
                m_clockwise = ((SimMovementModuleArroundTargetSyncData)syncData).m_clockwise;
            }
            else
            {
                m_clockwise = false;
                if (null != targetObj)
                {
                    if (targetObj.IsStatic)
                    {
                        // Cross of the to-target vector with the ship's forward; its y sign tells
                        // which side of the heading the target lies. Example: forward (0,0,1),
                        // target at (1,0,0) gives (0,-1,0), so y is -1 and m_clockwise becomes
                        // true.
                        var v = Vector3D.Cross(m_targetPos - m_owner.Location,
                            m_owner.Rotation
                            * Vector3D.forward);

                        m_clockwise = v.y <= 0f;
                    }
                }

            }

        }

        public override void Tick(uint deltaMillisecond)
        {
            this.TickForArroundBehaviour(deltaMillisecond);
        }

        protected void TickForArroundBehaviour(uint deltaMillisecond)
        {
            var targetObj = m_owner.SpaceHelper
                .GetObjectById<SimSpaceObject>(m_targetObjId);
            if (null != targetObj)
            {
                m_targetPos = targetObj.Location;

            }

            // Builds the frame: xVec is perpendicular to (1,0,0) and the normal, and zVec is
            // rebuilt from normal × xVec so that both lie in the orbit plane.
            Vector3D zVec = new Vector3D(1, 0, 0);
            Vector3D yVec = m_planeNormal;
            var cross = Vector3D.Cross(zVec, yVec);
            var xVec = cross.normalized;
            zVec = Vector3D.Cross(yVec, xVec);

            var m = Matrix4X4.identity;
            m.SetColumn(0, zVec);
            m.SetColumn(1, yVec);
            m.SetColumn(2, xVec);
            // With the target as translation, local XZ is the orbit plane and the local origin is
            // the circle centre.
            m.SetColumn(3, new Vector4D(m_targetPos.x, m_targetPos.y, m_targetPos.z, 1));

            var invM = m.inverse;

            // The inverse takes the ship's position and velocity into that frame; y is then
            // dropped to work in 2D.
            var uP = invM.MultiplyPoint(m_owner.Location);
            var uV = invM.MultiplyVector(m_velocity);

            Vector2D p1 = Vector2D.zero;
            Vector2D p2 = new Vector2D(uP.x, uP.z);
            Vector2D v2 = new Vector2D(uV.x, uV.z).normalized;

            // Look-ahead point half the speed value ahead along the heading. Example: speed 200
            // puts it 100 units ahead of the ship.
            Vector2D path = p2 + v2 * (m_velocity.w * 0.5);

            m_needMoveToTargetDirectly = false;
            Vector2D tangentPos;
            if (!Circle.FindCircleNearestTangentPoint(
                p1, m_radius, path, m_clockwise, out tangentPos))
            {
                // When no tangent point is returned, the fallback target is where the heading ray
                // meets the circle.
                Ray2 ray2 = new Ray2(p2, v2);
                Circle2 circle2 = new Circle2(ref p1, m_radius);
                Ray2Circle2Intr intr;
                // If the ray also misses the circle, the error is logged and this tick applies no
                // movement.
                if (!Intersection.FindRay2Circle2(ref ray2, ref circle2, out intr))
                {
                    CommonLogHelper.LogImp.ErrorLog(
                        true,
                        "SimMovementModuleArroundTarget.TickForArroundBehaviour failed!");
                    return;
                }

                tangentPos = intr.Point0;
                m_needMoveToTargetDirectly = false;
            }

            if (!m_needMoveToTargetDirectly)
            {
                // The 2D point is lifted back into world space on the orbit plane.
                var destPos = m.MultiplyPoint(new Vector3D(tangentPos.x, 0f, tangentPos.y));
                var moveDirVect = destPos - m_owner.Location;

                var moveDirVectYAbs = Math.Abs(moveDirVect.y);
                var moveDistXZ = Math.Sqrt(moveDirVect.x * moveDirVect.x + moveDirVect.z * moveDirVect.z);
                // Caps the climb or dive at 45 degrees. Example: (30, 80, 40) has XZ length 50, so
                // y becomes 50.
                if (moveDirVectYAbs > moveDistXZ)
                {
                    moveDirVect.y = moveDistXZ * Math.Sign(moveDirVect.y);
                }

                UpdateShipKinematicState(moveDirVect, deltaMillisecond);

                var dist = Vector2D.DistancePow(p2, tangentPos);
                // The threshold is a squared length: for radius 1000 it is 10000, a distance of
                // 100. Completion is raised on every tick the ship stays that close, and steering
                // continues.
                if (dist < 0.01 * m_radius * m_radius)
                {
                    FireMovementCompleteEvent();
                }

                FireArroundToTargetEvent();
            }
            else
            {
                var moveDirVect = m_targetPos
                    - m_owner.Location;
                UpdateShipKinematicState(moveDirVect, deltaMillisecond);

                FireCloseToTargetEvent();
            }

        }

        protected void FireArroundToTargetEvent()
        {
            if (m_isArroundToTargetFired)
            {
                return;
            }

            m_isCloseToTargetFired = false;
            m_isArroundToTargetFired = true;

            if (null != m_eventListener)
            {
                m_eventListener.OnArroundTargetMovementModuleStartToArroundToTarget(this.m_radius, this.m_targetObjId);
            }
        }

        protected void FireCloseToTargetEvent()
        {
            if (m_isCloseToTargetFired)
            {
                return;
            }

            m_isCloseToTargetFired = true;
            m_isArroundToTargetFired = false;

            if (null != m_eventListener)
            {
                m_eventListener.OnArroundTargetMovementModuleStartToCloseToTarget(this.m_radius, this.m_targetObjId);
            }
        }

        public override uint GetRelativeObjId()
        {
            return m_targetObjId;
        }

        public bool IsNeedMoveToTargetDirectly()
        {
            return this.m_needMoveToTargetDirectly;
        }


        public Vector3D GetArroundNormalVector()
        {
            return this.m_planeNormal;
        }

        /// <summary>
        /// Rotates world right by a random 0–360 degrees around up to get a random horizontal axis,
        /// then tilts up around that axis by a random fraction of angle degrees; both inputs are
        /// unit vectors, so the result is too.
        /// </summary>
        Vector3D GetRandomVecAroundAxisY(double angle)
        {
            var randomAxisX = Quaternion.AngleAxis(
                        m_owner.SpaceHelper.NextDouble() * 360d, Vector3D.up) * Vector3D.right;

            var randomAxisY = Quaternion.AngleAxis(
                m_owner.SpaceHelper.NextDouble() * angle, randomAxisX) * Vector3D.up;

            return randomAxisY;
        }

    }

    /// <summary>
    /// Payload that carries the orbit direction between ResetWithMoveTarget calls.
    /// </summary>
    public class SimMovementModuleArroundTargetSyncData
    {
        public bool m_clockwise;
    }
}

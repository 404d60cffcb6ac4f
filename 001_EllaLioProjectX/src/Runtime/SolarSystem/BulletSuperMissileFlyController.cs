using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Flies a super missile's effect object along an arc: from its launch point up through the
    /// rise point, then down through the dive point onto the hit point, in flyTime seconds. The
    /// arc is a cubic Bezier curve whose points follow the target each frame.
    /// </summary>
    public class BulletSuperMissileFlyController : MonoBehaviour
    {
        /// <summary>
        /// The part of the flight spent rising; the dive (the guided part) follows.
        /// </summary>
        public const float RiseFlyRatio = 0.4f;

        public float Velocity;
        public Transform LaunchLocation;
        public float SrcShipScale = 1f;

        public event Action EventOnHit;
        public event Action EventOnStartGuideFly;

        protected Vector3 m_launchPosition;
        protected float m_flyTime;
        protected float m_totalFlyTime;
        protected bool m_isGuiding;
        protected bool m_isHit;

        public void Init(Vector3 srcShipLocation, float flyTime)
        {
            m_launchPosition = LaunchLocation != null ? LaunchLocation.position : srcShipLocation;
            transform.position = m_launchPosition;
            m_flyTime = 0;
            m_totalFlyTime = Mathf.Max(flyTime, 1e-3f);
            m_isGuiding = false;
            m_isHit = false;
        }

        /// <summary>
        /// Moves the missile one frame along the arc launch, upPoint, downPoint1, downPoint2.
        /// EventOnStartGuideFly is raised when the dive starts, EventOnHit once at the end. A
        /// speed of zero holds the missile where it is.
        /// </summary>
        public void UpdateMissileFly(Vector3 srcShipLocation, Vector3 targetLocation, Vector3 upPoint, Vector3 downPoint1, Vector3 downPoint2)
        {
            if (m_isHit || Velocity <= 0)
            {
                return;
            }
            m_flyTime += Time.deltaTime;
            float t = Mathf.Clamp01(m_flyTime / m_totalFlyTime);

            if (!m_isGuiding && t >= RiseFlyRatio)
            {
                m_isGuiding = true;
                if (EventOnStartGuideFly != null)
                {
                    EventOnStartGuideFly();
                }
            }

            Vector3 lastPosition = transform.position;
            Vector3 position = CalcBezierPoint(m_launchPosition, upPoint, downPoint1, downPoint2, t);
            transform.position = position;
            Vector3 moveDir = position - lastPosition;
            if (moveDir.sqrMagnitude > 1e-8f)
            {
                transform.rotation = Quaternion.LookRotation(moveDir);
            }

            if (t >= 1f)
            {
                m_isHit = true;
                if (EventOnHit != null)
                {
                    EventOnHit();
                }
            }
        }

        protected static Vector3 CalcBezierPoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float u = 1f - t;
            return u * u * u * p0 + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * p3;
        }
    }
}

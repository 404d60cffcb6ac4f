using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Flies a guided missile's effect object. After launch the missile flies straight out of its
    /// launch point (LaunchUnguideTime), then turns towards the target, its steering growing to
    /// full by LaunchGuideTime, and is paced to reach the target by EndGuideTime. All times are
    /// seconds since Init.
    /// </summary>
    public class BulletMissileFlyController : MonoBehaviour
    {
        /// <summary>
        /// Straight flight after launch.
        /// </summary>
        public const float DefaultLaunchUnguideTime = 0.3f;

        /// <summary>
        /// Time over which the steering grows from none to full.
        /// </summary>
        public const float DefaultGuideTurnTime = 0.3f;

        /// <summary>
        /// The shortest guided flight.
        /// </summary>
        public const float MinGuideFlyTime = 0.5f;

        public float Velocity;
        public Transform LaunchLocation;
        public float SrcShipScale = 1f;
        public float LaunchUnguideTime;
        public float LaunchGuideTime;
        public float EndGuideTime;

        public event Action EventOnHit;
        public event Action EventOnStartGuideFly;

        protected float m_flyTime;
        protected bool m_isGuiding;
        protected bool m_isHit;
        protected Vector3 m_flyDir = Vector3.forward;

        /// <summary>
        /// The shortest flight a missile needs: the straight launch plus the shortest guided
        /// flight, in seconds.
        /// </summary>
        public static float CalcMinFlyTime()
        {
            return DefaultLaunchUnguideTime + MinGuideFlyTime;
        }

        /// <summary>
        /// Starts a flight of flyTime seconds from the launch point (or the launching ship's
        /// location when there is none).
        /// </summary>
        public void Init(Vector3 srcShipLocation, float flyTime)
        {
            m_flyTime = 0;
            m_isGuiding = false;
            m_isHit = false;
            if (LaunchLocation != null)
            {
                transform.position = LaunchLocation.position;
                m_flyDir = LaunchLocation.forward;
            }
            else
            {
                transform.position = srcShipLocation;
                m_flyDir = transform.forward;
            }
            LaunchUnguideTime = DefaultLaunchUnguideTime;
            LaunchGuideTime = LaunchUnguideTime + DefaultGuideTurnTime;
            EndGuideTime = Mathf.Max(flyTime, CalcMinFlyTime());
            if (m_flyDir != Vector3.zero)
            {
                transform.rotation = Quaternion.LookRotation(m_flyDir);
            }
        }

        /// <summary>
        /// Moves the missile one frame. EventOnStartGuideFly is raised when it starts turning to
        /// the target, EventOnHit once when it reaches it.
        /// </summary>
        public void UpdateMissileFly(Vector3 srcShipLocation, Vector3 targetLocation)
        {
            if (m_isHit || Velocity <= 0)
            {
                return;
            }
            float deltaTime = Time.deltaTime;
            m_flyTime += deltaTime;

            if (m_flyTime < LaunchUnguideTime)
            {
                // The launch speed follows the launching ship's size.
                transform.position += m_flyDir * Velocity * SrcShipScale * deltaTime;
                return;
            }

            if (!m_isGuiding)
            {
                m_isGuiding = true;
                if (EventOnStartGuideFly != null)
                {
                    EventOnStartGuideFly();
                }
            }

            Vector3 toTarget = targetLocation - transform.position;
            float distance = toTarget.magnitude;
            float leftTime = EndGuideTime - m_flyTime;
            // Fast enough to arrive by EndGuideTime, never slower than the missile's own speed.
            float speed = Mathf.Max(Velocity, leftTime > deltaTime ? distance / leftTime : distance / Mathf.Max(deltaTime, 1e-4f));
            float step = speed * deltaTime;
            if (distance <= step || leftTime <= 0)
            {
                transform.position = targetLocation;
                OnHit();
                return;
            }

            float steering = LaunchGuideTime > LaunchUnguideTime
                ? Mathf.Clamp01((m_flyTime - LaunchUnguideTime) / (LaunchGuideTime - LaunchUnguideTime))
                : 1f;
            m_flyDir = Vector3.Slerp(m_flyDir, toTarget / distance, steering).normalized;
            transform.position += m_flyDir * step;
            transform.rotation = Quaternion.LookRotation(m_flyDir);
        }

        protected void OnHit()
        {
            m_isHit = true;
            if (EventOnHit != null)
            {
                EventOnHit();
            }
        }
    }
}

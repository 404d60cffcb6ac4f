/*
 * Spins a drone along an orbit stretched on local x. Each frame the object's local z angle tilts
 * the orbit plane up and down, while its first child turns about local y and carries a dummy
 * grandchild set at the radius on local x. Init must run before Update, because Update uses the
 * children that Init caches. Init also randomizes the stretch, radius, speeds and direction.
 */
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using System;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class BulletDroneAroundTrajectoryController : PrefabControllerBase
    {
        protected float m_moveDir = 1f;
        protected float m_aroundSpeed = 120f;
        protected float m_upDownSpeed = 30f;
        protected float m_radius = 3f;
        protected float m_aroundScaleX = 2f;

        protected Transform m_rotate;
        protected Transform m_dummy;

        private void Update()
        {
            var euler = transform.localRotation.eulerAngles;
            var angle = euler.z + m_upDownSpeed * Time.deltaTime * m_moveDir;
            // A -1 direction can make the angle negative, which Quaternion.Euler accepts, so only
            // the upper wrap is handled.
            if (angle >= 360)
            {
                angle -= 360;
            }
            transform.localRotation = Quaternion.Euler(new Vector3(euler.x, euler.y, angle));

            var euler2 = m_rotate.localRotation.eulerAngles;
            var angle2 = euler2.y + m_aroundSpeed * Time.deltaTime * m_moveDir;
            if (angle2 >= 360)
            {
                angle2 -= 360;
            }
            m_rotate.localRotation = Quaternion.Euler(new Vector3(euler2.x, angle2, euler2.z));
        }

        public void Init()
        {
            m_rotate = transform.GetChild(0);
            m_dummy = m_rotate.GetChild(0);

            // Each factor scales the current field by 0.8 to 1.2, so the default stretch becomes
            // 1.6 to 2.4 and the dummy radius 2.4 to 3.6. Calling Init again compounds these
            // values.
            m_aroundScaleX = UnityEngine.Random.Range(0.8f, 1.2f) * m_aroundScaleX;
            transform.localScale = new Vector3(transform.localScale.x * m_aroundScaleX, transform.localScale.y, transform.localScale.z);
            var radius = UnityEngine.Random.Range(0.8f, 1.2f) * m_radius;
            m_dummy.localPosition = new Vector3(radius, 0, 0);
            // The integer overload excludes 2, so 0 gives 1 and 1 gives -1, an even split.
            m_moveDir = UnityEngine.Random.Range(0, 2) < 1 ? 1 : -1;
            m_aroundSpeed = UnityEngine.Random.Range(0.8f, 1.2f) * m_aroundSpeed;
            m_upDownSpeed = UnityEngine.Random.Range(0.8f, 1.2f) * m_upDownSpeed;
        }

        public Transform GetDroneDummyTransform()
        {
            return m_dummy;
        }

        public float GetAroundTrajectorySpeed()
        {
            float speed = 1;
            // Seconds per lap times a perimeter of 2πr plus 4r. For example, aroundSpeed 120 and
            // m_radius 3 give 3 s per lap and a perimeter of about 30.85, so about 10.28 units per
            // second. This reads m_radius, not the randomized dummy radius.
            var time = 360 / m_aroundSpeed;
            var perimeter = 2 * Mathf.PI * m_radius + 4 * m_radius;
            speed = perimeter / time;
            return speed;
        }

        public float AroundSpeed
        {
            get
            {
                return m_aroundSpeed;
            }
            set
            {
                m_aroundSpeed = value;
            }
        }

        public float UpDownSpeed
        {
            get
            {
                return m_upDownSpeed;
            }
            set
            {
                m_upDownSpeed = value;
            }
        }

        public float Radius
        {
            get
            {
                return m_radius;
            }
            set
            {
                // Only stores the value; the dummy that Init placed keeps its position.
                m_radius = value;
            }
        }
    }
}

/*
 * Steers an object toward a target by blending from the last pose it recorded, with a turn rate
 * that climbs from an initial value toward a maximum. It can also add a wandering offset to its
 * first child. Callers set a target and speeds, then call Init to record the starting pose and, if
 * asked, seed the wander. After that they call Tick each frame. UpdateVelocity does nothing here,
 * so m_currVelocity keeps whatever value it is given elsewhere or by a subclass. Tick raises
 * EventOnEndTraceTarget when it gets close to the target.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.Utils;
using System;
using UnityEngine;
using Random = UnityEngine.Random;
namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    //追踪移动控制器
    public class SpaceObjectTraceMoveController : PrefabControllerBase
    {
        //最大速度
        protected float m_baseVelocity;
        //实际速度
        public float m_currVelocity;
        protected float m_initAlign;
        protected float m_maxAlign;
        protected float m_alignAccelerateValue;
        public float m_currAlign; //实际自转速度 

        protected float m_reduceSpeedRadius;
        protected AnimationCurve m_velocityMulitClip;

        public Transform m_target;
        protected Vector3 m_lastWorldPosition;
        protected Quaternion m_lastWorldRotation;

        protected bool m_isUseLocalRandomMove;
        //自行脱离的速度
        public float m_randomMoveSpeed = 0;

        //自行脱离的范围
        public float m_randomRange = 0;

        //自行脱离的半径
        public float m_randomMoveRadius = 0;

        private Vector3 m_smootRandomPos;
        private Vector3 m_oldSmootRandomPos;

        private float m_deltaSpeed;
        private float m_startTime;
        private float m_randomSpeed;
        private float m_randomRadiusX;
        private float m_randomRadiusY;
        private int m_randomDirection1;
        private int m_randomDirection2;
        private int m_randomDirection3;
        //坐标平面
        public RandomMoveCoordinates m_randomMoveCoordinate;
        //是否偏移
        public bool m_isDeviation = false;

        private Transform m_child;
        public void SetVeloctiy(float baseVelocity, AnimationCurve clip)
        {
            m_baseVelocity = baseVelocity;
            m_velocityMulitClip = clip;

        }

        /// <summary>
        /// The turn rate rises by (max − init) / predictTime per second. For example, going from 1
        /// to 5 over 2 s gives 2 per second. A predictTime of zero or less keeps the previous rate.
        /// </summary>
        public void SetAlignSpeed(float initAlign, float maxAlign, float predictTime)
        {
            m_initAlign = initAlign;
            m_currAlign = initAlign;
            m_maxAlign = maxAlign;
            if (m_initAlign > m_maxAlign)
            {
                m_initAlign = m_maxAlign;
            }
            if (predictTime > 0)
            {
                m_alignAccelerateValue = (m_maxAlign - m_initAlign) / predictTime;
            }
        }
        public void SetReduceSpeedRadius(float radius)
        {
            m_reduceSpeedRadius = radius;
        }
        public void SetTarget(Transform target)
        {
            m_target = target;
        }
        /// <summary>
        /// Must run before the first Tick, because Tick blends from the recorded pose. A target
        /// must also be set, because Tick reads m_target.
        /// </summary>
        public void Init(bool useLocalRandomMove)
        {
            m_isUseLocalRandomMove = useLocalRandomMove;
            if (m_isUseLocalRandomMove)
            {
                //初始化随机
                InitLocalRandom();
            }
            m_lastWorldPosition = transform.position;
            m_lastWorldRotation = transform.rotation;
        }
        protected void InitLocalRandom()
        {

            // Settings come from the nearest LocalRandomMoveDesc up the hierarchy. m_child is set
            // only when one is found, and the object then needs at least one child for
            // GetChild(0).
            LocalRandomMoveDesc localRandomMoveDesc = GetComponentInParent<LocalRandomMoveDesc>();
            if (localRandomMoveDesc != null)
            {
                m_randomMoveSpeed = localRandomMoveDesc.RandomMoveSpeed;
                m_randomMoveRadius = localRandomMoveDesc.RandomMoveRadius;
                m_randomRange = localRandomMoveDesc.RandomRange;
                m_isDeviation = localRandomMoveDesc.IsDeviation;
                m_randomMoveCoordinate = localRandomMoveDesc.RandomMoveCoordinate;
                m_child = transform.GetChild(0);
            }

            // For example, with speed 2 and range 0.5, the random draw lies in [1, 501]. That
            // gives 2·draw/1000 − 1, a value between −0.998 and 0.002.
            m_deltaSpeed = m_randomMoveSpeed * UnityEngine.Random.Range(1f, 1000f * m_randomRange + 1f) / 1000f - 1f;
            m_startTime = Time.time;
            // The radius is drawn from r/2000 to r. For example, r = 2 gives 0.001 to 2. The speed
            // below uses the same scale.
            m_randomRadiusX = UnityEngine.Random.Range(m_randomMoveRadius / 20, m_randomMoveRadius * 100) / 100;
            m_randomRadiusY = UnityEngine.Random.Range(m_randomMoveRadius / 20, m_randomMoveRadius * 100) / 100;
            m_randomSpeed = UnityEngine.Random.Range(m_randomMoveSpeed / 20, m_randomMoveSpeed * 100) / 100;
            // The integer Random.Range with an upper bound of 2 returns 0 or 1, so each sign is +1
            // or −1 with equal odds.
            m_randomDirection1 = UnityEngine.Random.Range(0, 2) > 0 ? 1 : -1;
            m_randomDirection2 = UnityEngine.Random.Range(0, 2) > 0 ? 1 : -1;
            m_randomDirection3 = UnityEngine.Random.Range(0, 2) > 0 ? 1 : -1;
        }
        public virtual void Tick()
        {
            float distance = Vector3.Distance(m_lastWorldPosition, m_target.position);
            Vector3 p = m_target.position - m_lastWorldPosition;
            Vector3 dir = p.normalized;


            UpdateVelocity(distance);
            UpdateAlign();
            // The turn blends from the stored rotation, not the current one, so changes made to
            // the transform between ticks are overwritten.
            transform.rotation = Quaternion.Lerp(m_lastWorldRotation, Quaternion.LookRotation(dir), Time.deltaTime * m_currAlign);

            // Beyond 1 unit, the object moves along its turning forward axis. Within 1 unit,
            // MoveTowards goes straight without passing the target, and the trace ends within 0.3.
            // It ends again on each tick that stays that close.
            if (distance > 1f)
            {
                Vector3 moveSpace = transform.forward * m_currVelocity * Time.deltaTime;
                transform.position = m_lastWorldPosition + moveSpace;
            }
            else
            {
                Vector3 toPos = Vector3.MoveTowards(m_lastWorldPosition, m_target.position, m_currVelocity * Time.deltaTime);
                transform.position = toPos;
                if (Vector3.Distance(transform.position, m_target.position) < 0.3f)
                {
                    OnTraceEnd();
                }
            }
            m_lastWorldRotation = transform.rotation;
            m_lastWorldPosition = transform.position;

            // Only the change from the last wander position is added, so the child's accumulated
            // local offset follows the wander path.
            if (m_isUseLocalRandomMove)
            {
                UpdateSmootRandomhPos(distance);
                Vector3 offset = m_smootRandomPos - m_oldSmootRandomPos;
                m_oldSmootRandomPos = m_smootRandomPos;
                if (m_child != null)
                {
                    m_child.localPosition += offset;
                }
            }
        }
        public event Action EventOnEndTraceTarget;
        protected virtual void UpdateVelocity(float distance)
        {
        }
        protected void UpdateAlign()
        {
            if (m_currAlign < m_maxAlign)
            {
                m_currAlign += Time.deltaTime * m_alignAccelerateValue;
            }
        }

        private void UpdateSmootRandomhPos(float distance)
        {
            float y;
            float x;
            // x is a sine at m_randomSpeed. y's phase also grows with ±π/2·t and wobbles with
            // sin(t·m_deltaSpeed), so y drifts out of step with x.
            float t = Time.time - m_startTime;
            float t2 = t * m_randomSpeed;
            float t3 = t * m_deltaSpeed;
            float multiRate = 1;
            if (m_isDeviation)
            {
                // With deviation on, the wander scales with distance/10. At 10 units it has its
                // full radius, and it fades to nothing at the target.
                float dis = Vector3.Distance(transform.position, m_target.transform.position) / 10f;
                x = m_randomDirection2 * Mathf.Sin(t2) * m_randomRadiusX * dis * multiRate;
                y = m_randomDirection3 * Mathf.Sin(t2 + m_randomDirection1 * Mathf.PI / 2 * t + Mathf.Sin(t3)) * m_randomRadiusY * dis * multiRate;
            }
            else
            {
                x = m_randomDirection2 * Mathf.Sin(t2) * m_randomRadiusX * multiRate;
                y = m_randomDirection3 * Mathf.Sin(t2 + m_randomDirection1 * Mathf.PI / 2 * t + Mathf.Sin(t3)) * m_randomRadiusY * multiRate;
            }

            // The chosen plane decides which axes carry x and y. For YZ, x goes into Y. For XYZ, z
            // is their mean, signed by m_randomDirection1. Any other value leaves the previous
            // position unchanged.
            if (m_randomMoveCoordinate == RandomMoveCoordinates.XY)
            {
                m_smootRandomPos = new Vector3(x, y, 0);
            }
            if (m_randomMoveCoordinate == RandomMoveCoordinates.XZ)
            {
                m_smootRandomPos = new Vector3(x, 0, y);
            }
            if (m_randomMoveCoordinate == RandomMoveCoordinates.YZ)
            {
                m_smootRandomPos = new Vector3(0, x, y);
            }
            if (m_randomMoveCoordinate == RandomMoveCoordinates.XYZ)
            {
                m_smootRandomPos = new Vector3(x, y, (x + y) / 2 * m_randomDirection1);
            }
        }

        protected void OnTraceEnd()
        {
            if (EventOnEndTraceTarget != null)
            {
                EventOnEndTraceTarget();
            }
        }
    }
}

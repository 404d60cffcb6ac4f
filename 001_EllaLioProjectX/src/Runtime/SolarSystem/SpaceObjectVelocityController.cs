/*
 * Holds two per-frame helpers. SpaceObjectVelocityController is a prefab component whose Update
 * turns the object to face its movement and keeps a speed averaged over a window of frames.
 * TimeLerpExecutor is a plain timer that moves a float from a start value to an end value over a
 * set time, as its caller calls Tick.
 */
using UnityEngine;
using UnityEngine.Profiling;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SpaceObjectVelocityController : PrefabControllerBase
    {
        protected Vector3 m_lastPosition;
        protected bool m_hasLastPosition;
        public float m_veloctiy;

        /// <summary>
        /// Starting at the delay count makes the first Update calculate a speed at once.
        /// </summary>
        protected int m_currCalculateCount = m_calculateDelayCount;
        protected const int m_calculateDelayCount = 10;

        protected float m_moveDistanceSinceLastCalculation;
        protected float m_timeSinceLastCalculation;

        /// <summary>
        /// Distance and time build up every frame, and the speed is their ratio when a window
        /// closes. After a calculation the counter restarts at 0 and rises once per frame, so the
        /// next calculation comes 11 frames later and averages those 11 frames.
        /// </summary>
        void Update()
        {
            if (!m_hasLastPosition)
            {
                m_lastPosition = this.transform.position;
                m_hasLastPosition = true;
            }

            // Facing changes only when the object moved, so a still object keeps its facing
            // instead of being given a zero forward vector.
            if (m_lastPosition != this.transform.position)
            {
                Vector3 dir = this.transform.position - m_lastPosition;
                Vector3 dirNormalized = dir.normalized;
                this.transform.forward = dirNormalized;
            }

            // On the first frame m_lastPosition is the current position, so this distance is 0.
            float distance = Vector3.Distance(this.transform.position, m_lastPosition);
            
            m_timeSinceLastCalculation += Time.deltaTime;
            m_moveDistanceSinceLastCalculation += distance;
            
            m_lastPosition = this.transform.position;

            if (IsNeedCalculateVelocty())
            {
                m_veloctiy = m_moveDistanceSinceLastCalculation / m_timeSinceLastCalculation;
                m_moveDistanceSinceLastCalculation = 0.0f;
                m_timeSinceLastCalculation = 0.0f;
                m_currCalculateCount = 0;
            }
            else
            {
                m_currCalculateCount++;
            }
        }

        protected bool IsNeedCalculateVelocty()
        {
            // While the speed is exactly 0 it recalculates every frame, so an object that was
            // still shows its motion at once instead of waiting out the window.
            return m_veloctiy == 0.0f || m_currCalculateCount >= m_calculateDelayCount;
        }

        public float GetVeloctiy()
        {
            return m_veloctiy;
        }
    }

    public class TimeLerpExecutor
    {
        public TimeLerpExecutor()
        {
            m_isStoped = true;
        }

        protected bool m_isStoped;
        
        protected float m_lastTime;
        protected float m_curLeftTime;

        protected float m_startValue;
        protected float m_endValue;
        protected float m_curValue;

        /// <summary>
        /// Start does not clear the current value, so GetCurValue returns the previous result until
        /// the first Tick.
        /// </summary>
        public void Start(float time, float startVal, float endVal)
        {
            m_isStoped = false;

            m_lastTime = time;
            m_curLeftTime = time;

            m_startValue = startVal;
            m_endValue = endVal;
        }

        /// <summary>
        /// Example: Start(2, 0, 10) then Tick(0.5) leaves 1.5, giving ratio 0.25 and value 2.5. The
        /// remaining time is clamped at 0, so the last value is exactly the end value. The stop
        /// flag is set on the next Tick after that, or on the first Tick if Start got a time of 0
        /// or less.
        /// </summary>
        public void Tick(float delayTime)
        {
            if (m_curLeftTime > 0.0f)
            {
                m_curLeftTime -= delayTime;
                m_curLeftTime = m_curLeftTime >= 0.0f ? m_curLeftTime : 0.0f;
                float ratio = 1.0f - (m_curLeftTime / m_lastTime);
                m_curValue = Mathf.Lerp(m_startValue, m_endValue, ratio);
            }
            else
            {
                m_isStoped = true;
            }
        }

        /// <summary>
        /// Zeroes the remaining time, so the next Tick sets the stop flag.
        /// </summary>
        public void Stop()
        {
            m_lastTime = 0.0f;

            m_curLeftTime = 0.0f;

            m_startValue = 0.0f;
            m_endValue = 0.0f;
            m_curValue = 0.0f;
        }

        public bool IsStop()
        {
            return m_isStoped;
        }

        public float GetCurValue()
        {
            return m_curValue;
        }
    }
}

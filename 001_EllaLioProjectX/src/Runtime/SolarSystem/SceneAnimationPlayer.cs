/*
 * Declares plain data holders for camera shake, shake cooldowns and timed offsets. None of them
 * contains logic, so what their fields mean depends on the code that fills and reads them.
 * ShakeParams is a value type marked Serializable, so Unity can serialize it as a field. The other
 * holders are reference types whose fields are changed in place; m_amplify starts at 0,
 * m_stopManually at false, and OffsetMakerRemain's times at 0.
 */
using EllaLio.ZendaNex.Runtime;
using UnityEngine;
using UnityEngine.Playables;
using System;
using EllaLio.ProjectX.Runtime.Timeline;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    [Serializable]
    public struct ShakeParams
    {
        public float m_disturb;
        public float m_duration;
        public bool m_includeZrotate;

        public ShakeParams(float disturb, float duration, bool includeZrotate)
        {
            m_disturb = disturb;
            m_duration = duration;
            m_includeZrotate = includeZrotate;
        }
    }

    public class ContinuouslyShakeParams
    {
        public Func<float, float> m_disturbOfTime;   // t -> 扰动度
        public float m_amplify = 0;
        public bool m_stopManually = false;
        public float m_duration;
        public float m_existedTime;
        public bool m_includeZrotate;
        public object m_manuallyStopMark;
    }

    public class ShakeCoolDown
    {
        public object m_key;
        public float m_cdTime;
    }

    public class OffsetMakerRemain
    {
        public OffsetMaker m_offsetMaker;
        public float m_remainTime = 0;
        public float m_duration = 0;
        public Action m_onEnd = null;
    }

}

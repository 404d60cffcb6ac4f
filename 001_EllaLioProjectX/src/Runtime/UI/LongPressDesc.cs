/*
 * Inspector configuration for long presses: a float trigger interval, defaulting to 0.3, and a
 * list of stages, each pairing an integer start time with an integer change amount.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    [System.Serializable]
    public class LongPressDesc : MonoBehaviour
    {
        [System.Serializable]
        public class LongPressSingleDesc
        {
            [Header("开始时间(S,例：1为长按1s后刷新，速度变为设定值):")]
            public int m_startTime;
            [Header("每次长按触发变化量(V/次):")]
            public int m_longPressChangeSpeed;
        }

        [Header("长按触发时间(S/次):")]
        public float m_longPressTriggerTime = 0.3f;
        [Header("长按时数值变化速度的阶段描述:")]
        public List<LongPressSingleDesc> m_descList = new List<LongPressSingleDesc>();
    }
}

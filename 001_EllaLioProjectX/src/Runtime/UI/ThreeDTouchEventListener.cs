using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Reports a 3D touch (a hard press) on its object. Where the device reports touch pressure,
    /// a press whose pressure reaches m_pressureThreshold of the maximum triggers; elsewhere a
    /// press held for m_holdTimeThreshold seconds stands for it, as a long press does for the
    /// scroll items. IsThreeDTouchTriggered stays true until the next press, so the click that
    /// ends a triggered press can be told apart from a plain tap.
    /// </summary>
    public class ThreeDTouchEventListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public event Action EventOnThreeDTouchTriggered;

        public float m_pressureThreshold = 0.5f;
        public float m_holdTimeThreshold = 0.5f;

        private bool m_isPressing;
        private bool m_isThreeDTouchTriggered;
        private int m_pointerId;
        private float m_pressStartTime;

        public bool IsThreeDTouchTriggered
        {
            get { return m_isThreeDTouchTriggered; }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            m_isPressing = true;
            m_isThreeDTouchTriggered = false;
            m_pointerId = eventData.pointerId;
            m_pressStartTime = Time.unscaledTime;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            m_isPressing = false;
        }

        private void Update()
        {
            if (!m_isPressing || m_isThreeDTouchTriggered)
            {
                return;
            }
            if (!IsPressHardEnough())
            {
                return;
            }
            m_isThreeDTouchTriggered = true;
            if (EventOnThreeDTouchTriggered != null)
            {
                EventOnThreeDTouchTriggered();
            }
        }

        private bool IsPressHardEnough()
        {
            if (Input.touchPressureSupported)
            {
                for (int i = 0; i < Input.touchCount; ++i)
                {
                    Touch touch = Input.GetTouch(i);
                    if (touch.fingerId != m_pointerId || touch.maximumPossiblePressure <= 0f)
                    {
                        continue;
                    }
                    return touch.pressure / touch.maximumPossiblePressure >= m_pressureThreshold;
                }
                return false;
            }
            return Time.unscaledTime - m_pressStartTime >= m_holdTimeThreshold;
        }
    }
}

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// A Button that also reports long presses and double clicks. Held down for
    /// m_longPressStartTime seconds it raises onLongPressStart, then onLongPressing every
    /// m_longPressingTriggerTimeGap seconds while held, and onLongPressEnd on release; a press that
    /// became a long press raises no click. Two clicks within m_doubleClickTimeGap raise
    /// onDoubleClick after the second click.
    /// </summary>
    public class ButtonEx : Button
    {
        public float m_longPressStartTime = 0.5f;
        public float m_longPressingTriggerTimeGap = 0.2f;
        public float m_doubleClickTimeGap = 0.3f;

        /// <summary>
        /// How long a press must be held to count as a long press (m_longPressStartTime).
        /// </summary>
        public float m_longPressThreshhold
        {
            get { return m_longPressStartTime; }
            set { m_longPressStartTime = value; }
        }

        public ButtonClickedEvent onLongPressStart = new ButtonClickedEvent();
        public ButtonClickedEvent onLongPressing = new ButtonClickedEvent();
        public ButtonClickedEvent onLongPressEnd = new ButtonClickedEvent();
        public ButtonClickedEvent onDoubleClick = new ButtonClickedEvent();

        private bool m_isPressing;
        private bool m_isLongPressing;
        private float m_pressStartTime;
        private float m_nextLongPressingTime;
        private float m_lastClickTime = float.MinValue;

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            if (!IsInteractable())
            {
                return;
            }
            m_isPressing = true;
            m_isLongPressing = false;
            m_pressStartTime = Time.unscaledTime;
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            EndPress();
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            // The click that ends a long press is not a click.
            if (m_isLongPressing)
            {
                m_isLongPressing = false;
                return;
            }
            base.OnPointerClick(eventData);
            if (!IsInteractable())
            {
                return;
            }
            float now = Time.unscaledTime;
            if (now - m_lastClickTime <= m_doubleClickTimeGap)
            {
                m_lastClickTime = float.MinValue;
                onDoubleClick.Invoke();
            }
            else
            {
                m_lastClickTime = now;
            }
        }

        private void Update()
        {
            if (!m_isPressing)
            {
                return;
            }
            float now = Time.unscaledTime;
            if (!m_isLongPressing)
            {
                if (now - m_pressStartTime < m_longPressStartTime)
                {
                    return;
                }
                m_isLongPressing = true;
                m_nextLongPressingTime = now;
                onLongPressStart.Invoke();
            }
            if (now >= m_nextLongPressingTime)
            {
                m_nextLongPressingTime = now + m_longPressingTriggerTimeGap;
                onLongPressing.Invoke();
            }
        }

        private void EndPress()
        {
            if (!m_isPressing)
            {
                return;
            }
            m_isPressing = false;
            if (m_isLongPressing)
            {
                onLongPressEnd.Invoke();
            }
        }
    }
}

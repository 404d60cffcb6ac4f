// Stand-in for TouchScript: a tap, a pointer pressed and released within TimeLimit seconds and
// DistanceLimit pixels.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    /// <summary>
    /// Arms on the first press; Tapped fires when the last pointer lifts within TimeLimit unscaled
    /// seconds and DistanceLimit pixels, unless the centre strayed farther first.
    /// </summary>
    public class TapGesture : Gesture
    {
        public float TimeLimit = 0.5f;
        public float DistanceLimit = 20f;

        float m_pressTime;
        Vector2 m_pressPosition;
        bool m_possible;

        public event EventHandler<EventArgs> Tapped;

        protected override void OnPointerPressed(int id, Vector2 position)
        {
            if (NumPointers == 1)
            {
                m_possible = true;
                m_pressTime = Time.unscaledTime;
                m_pressPosition = position;
            }
        }

        protected override void OnPointerMoved(System.Collections.Generic.Dictionary<int, Vector2> previous, Vector2 previousCentroid)
        {
            if (Vector2.Distance(ScreenPosition, m_pressPosition) > DistanceLimit)
            {
                m_possible = false;
            }
        }

        protected override void OnPointerReleased(int id, Vector2 position)
        {
            if (NumPointers > 0 || !m_possible)
            {
                return;
            }
            m_possible = false;
            if (Time.unscaledTime - m_pressTime <= TimeLimit && Vector2.Distance(position, m_pressPosition) <= DistanceLimit)
            {
                ScreenPosition = position;
                Tapped?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}

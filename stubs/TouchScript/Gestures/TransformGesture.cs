// Stand-in for TouchScript: pan and pinch. Each pointer move gives DeltaPosition, how far the
// pointers' centre moved, and DeltaScale, the ratio of their spread now to before (1 with one
// pointer), and raises Transformed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class TransformGesture : Gesture
    {
        public Vector3 DeltaPosition { get; private set; }

        public float DeltaScale { get; private set; } = 1f;

        public event EventHandler<EventArgs> Transformed;

        protected override void OnPointerMoved(Dictionary<int, Vector2> previous, Vector2 previousCentroid)
        {
            DeltaPosition = ScreenPosition - previousCentroid;
            float before = Spread(previous.Values, previousCentroid);
            float now = Spread(m_pointers.Values, ScreenPosition);
            DeltaScale = NumPointers > 1 && before > 0f ? now / before : 1f;
            Transformed?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPointerReleased(int id, Vector2 position)
        {
            DeltaPosition = Vector3.zero;
            DeltaScale = 1f;
        }

        static float Spread(IEnumerable<Vector2> points, Vector2 centre)
        {
            float sum = 0f;
            int count = 0;
            foreach (Vector2 p in points)
            {
                sum += Vector2.Distance(p, centre);
                count++;
            }
            return count > 0 ? sum / count : 0f;
        }
    }
}

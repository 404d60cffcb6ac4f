// Stand-in for TouchScript: fires when the last pointer is lifted.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class ReleaseGesture : Gesture
    {
        public event EventHandler<EventArgs> Released;

        protected override void OnPointerReleased(int id, Vector2 position)
        {
            if (NumPointers == 0)
            {
                Released?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}

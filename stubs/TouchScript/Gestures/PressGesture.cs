// Stand-in for TouchScript: fires when the first pointer goes down on its layer.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class PressGesture : Gesture
    {
        public event EventHandler<EventArgs> Pressed;

        protected override void OnPointerPressed(int id, Vector2 position)
        {
            if (NumPointers == 1)
            {
                Pressed?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}

// Stand-in for the Unity engine: Input. The stand-in player has no keyboard, mouse or touch screen
// attached, so it reports no touches or scrolling; a key goes down only when the host presses it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static HashSet<KeyCode> s_pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_down = new HashSet<KeyCode>();

        /// <summary>The host's key press (the device's part): the key is down in the next frame only.</summary>
        public static void PressKey(KeyCode key) { s_pressed.Add(key); }

        internal static void BeginFrame()
        {
            s_down = s_pressed;
            s_pressed = new HashSet<KeyCode>();
        }

        public static int touchCount { get { return 0; } }
        public static bool touchPressureSupported { get { return false; } }
        public static bool anyKey { get { return false; } }
        public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }

        public static Touch GetTouch(int index)
        {
            throw new System.ArgumentException("Index out of bounds.");
        }

        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public float pressure { get; set; }
        public float maximumPossiblePressure { get; set; }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32
    }
}

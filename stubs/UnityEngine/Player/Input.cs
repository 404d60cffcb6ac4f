// Stand-in for the Unity engine: Input. The stand-in player has no keyboard, mouse or touch screen
// attached, so it reports no touches, keys or scrolling.
namespace UnityEngine
{
    public static class Input
    {
        public static int touchCount { get { return 0; } }
        public static bool touchPressureSupported { get { return false; } }
        public static bool anyKey { get { return false; } }
        public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }

        public static Touch GetTouch(int index)
        {
            throw new System.ArgumentException("Index out of bounds.");
        }

        public static bool GetKeyDown(KeyCode key) { return false; }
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

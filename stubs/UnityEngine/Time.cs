// Stand-in for the Unity engine: Time, read from the player loop's frames and the wall clock; as in
// the engine, a frame's deltaTime (and so Time.time) counts at most maximumDeltaTime of it.
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch s_clock = Stopwatch.StartNew();
        static float s_time;
        static float s_unscaledTime;

        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get { return s_time; } }
        public static float unscaledTime { get { return s_unscaledTime; } }
        public static float realtimeSinceStartup { get { return (float)s_clock.Elapsed.TotalSeconds; } }
        public static float timeSinceLevelLoad { get { return s_time; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        internal static void BeginFrame()
        {
            float now = realtimeSinceStartup;
            unscaledDeltaTime = frameCount == 0 ? 0f : now - s_unscaledTime;
            s_unscaledTime = now;
            deltaTime = System.Math.Min(unscaledDeltaTime, maximumDeltaTime) * timeScale;
            s_time += deltaTime;
            frameCount++;
        }
    }
}

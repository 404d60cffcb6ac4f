using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
    /// <summary>
    /// Measures the frame rate over windows of at least one second of real time: each call to
    /// GetAverageFps that closes a window takes frames over seconds for it and starts the next one.
    /// Until the first window closes it answers the rate seen so far (or 30 before any frame).
    /// </summary>
    public static class FpsHelper
    {
        private const float SampleWindowSeconds = 1f;
        private const float DefaultFps = 30f;

        private static bool s_isStarted;
        private static int s_windowStartFrame;
        private static float s_windowStartTime;
        private static float s_averageFps = DefaultFps;
        private static bool s_hasSample;

        public static float GetAverageFps()
        {
            int frame = Time.frameCount;
            float now = Time.realtimeSinceStartup;
            if (!s_isStarted)
            {
                s_isStarted = true;
                s_windowStartFrame = frame;
                s_windowStartTime = now;
                return s_averageFps;
            }

            float elapsed = now - s_windowStartTime;
            int frames = frame - s_windowStartFrame;
            if (elapsed >= SampleWindowSeconds)
            {
                s_averageFps = frames / elapsed;
                s_hasSample = true;
                s_windowStartFrame = frame;
                s_windowStartTime = now;
            }
            else if (!s_hasSample && elapsed > 0f && frames > 0)
            {
                return frames / elapsed;
            }
            return s_averageFps;
        }
    }
}

// Stand-in for the Unity engine: Profiler samples. The stand-in keeps the open sample names in a
// stack (so unbalanced Begin/End pairs are reported) and records no timings.
using System.Collections.Generic;

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        [System.ThreadStatic] static Stack<string> s_samples;

        public static void BeginSample(string name)
        {
            (s_samples ?? (s_samples = new Stack<string>())).Push(name);
        }

        public static void EndSample()
        {
            if (s_samples == null || s_samples.Count == 0)
            {
                Debug.LogError("Non matching Profiler.EndSample (BeginSample and EndSample count must match)");
                return;
            }
            s_samples.Pop();
        }
    }
}

namespace UnityEngine
{
    /// <summary>The UI system's profiler markers; the stand-in records none.</summary>
    public static class UISystemProfilerApi
    {
        public static void AddMarker(string name, Object obj) { }
    }
}

// Stand-in for the Unity engine: Screen, the desktop player's window. Its size comes from
// UNITY_SCREEN_WIDTH / UNITY_SCREEN_HEIGHT, else 1920x1080.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Size is read once from the environment; dpi stays 96 and refresh rate 60, not the display's.
    /// </summary>
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }

        public override string ToString() { return string.Format("{0} x {1} @ {2}Hz", width, height, refreshRate); }
    }

    public static class Screen
    {
        static int s_width = ReadSize("UNITY_SCREEN_WIDTH", 1920);
        static int s_height = ReadSize("UNITY_SCREEN_HEIGHT", 1080);

        static int ReadSize(string variable, int fallback)
        {
            return int.TryParse(Environment.GetEnvironmentVariable(variable), out int v) && v > 0 ? v : fallback;
        }

        public static int width { get { return s_width; } }
        public static int height { get { return s_height; } }
        public static float dpi { get { return 96f; } }
        public static bool fullScreen { get; set; }

        public static Resolution currentResolution
        {
            get { return new Resolution { width = s_width, height = s_height, refreshRate = 60 }; }
        }
    }
}

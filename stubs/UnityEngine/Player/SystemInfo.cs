// Stand-in for the Unity engine: SystemInfo, read from the machine the player runs on; the stand-in
// has no graphics card, so the graphics entries name the stand-in.
using System;
using System.IO;

namespace UnityEngine
{
    public static class SystemInfo
    {
        /// <summary>The machine's memory in megabytes.</summary>
        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }

        public static int processorCount { get { return Environment.ProcessorCount; } }

        /// <summary>The processor's speed in MHz, from /proc/cpuinfo where there is one, else 0.</summary>
        public static int processorFrequency
        {
            get
            {
                var mhz = CpuInfo("cpu MHz");
                return double.TryParse(mhz, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double v) ? (int)v : 0;
            }
        }

        public static string processorType { get { return CpuInfo("model name") ?? Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? "unknown"; } }

        static string CpuInfo(string key)
        {
            try
            {
                if (!File.Exists("/proc/cpuinfo")) return null;
                foreach (var line in File.ReadLines("/proc/cpuinfo"))
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0 && line.Substring(0, colon).Trim() == key) return line.Substring(colon + 1).Trim();
                }
            }
            catch (IOException)
            {
            }
            return null;
        }

        public static string deviceModel { get { return Environment.OSVersion.ToString(); } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string graphicsDeviceName { get { return "Stand-in (no rendering)"; } }
        public static string graphicsDeviceVendor { get { return "Stand-in"; } }
        public static string graphicsDeviceVersion { get { return "None"; } }
        public static int graphicsMemorySize { get { return 0; } }
    }
}

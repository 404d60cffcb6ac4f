// Stand-in for the Unity engine: Application, the desktop player. Its folders lie under a root that
// is UNITY_PLAYER_ROOT when set, else <current directory>/UnityPlayer: Data, Data/StreamingAssets,
// PersistentData and Cache.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static int s_targetFrameRate = -1;

        public static string PlayerRoot
        {
            get
            {
                var root = Environment.GetEnvironmentVariable("UNITY_PLAYER_ROOT");
                if (string.IsNullOrEmpty(root)) root = Path.Combine(Directory.GetCurrentDirectory(), "UnityPlayer");
                return Path.GetFullPath(root);
            }
        }

        static string Folder(params string[] parts)
        {
            var path = PlayerRoot;
            foreach (var p in parts) path = Path.Combine(path, p);
            Directory.CreateDirectory(path);
            return path.Replace('\\', '/');
        }

        public static string dataPath { get { return Folder("Data"); } }
        public static string streamingAssetsPath { get { return Folder("Data", "StreamingAssets"); } }
        public static string persistentDataPath { get { return Folder("PersistentData"); } }
        public static string temporaryCachePath { get { return Folder("Cache"); } }

        /// <summary>The player's log file (the engine log is written there as well as to the console).</summary>
        public static string consoleLogPath { get { return Folder() + "/Player.log"; } }

        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }

        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
                if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        /// <summary>The player's version, from UNITY_APP_VERSION, else the host program's version.</summary>
        public static string version
        {
            get
            {
                var v = Environment.GetEnvironmentVariable("UNITY_APP_VERSION");
                if (!string.IsNullOrEmpty(v)) return v;
                var entry = System.Reflection.Assembly.GetEntryAssembly();
                var name = entry == null ? null : entry.GetName().Version;
                return name == null ? "1.0" : name.ToString(3);
            }
        }

        public static int targetFrameRate { get { return s_targetFrameRate; } set { s_targetFrameRate = value; } }

        public static NetworkReachability internetReachability
        {
            get
            {
                try
                {
                    return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable()
                        ? NetworkReachability.ReachableViaLocalAreaNetwork
                        : NetworkReachability.NotReachable;
                }
                catch (Exception)
                {
                    return NetworkReachability.NotReachable;
                }
            }
        }

        /// <summary>Set once the game asks to quit; the host may stop its player loop then.</summary>
        public static bool IsQuitRequested { get; private set; }

        public static void Quit() { IsQuitRequested = true; }

        /// <summary>A desktop player hands the URL to the system; the stand-in logs it instead of opening a browser.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }
}

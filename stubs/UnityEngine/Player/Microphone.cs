// Stand-in for the Unity engine: Microphone. The stand-in player has no recording device: devices is
// empty and nothing records.
namespace UnityEngine
{
    public static class Microphone
    {
        public static string[] devices { get { return new string[0]; } }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            Debug.LogError("Microphone.Start: no recording device " + deviceName);
            return null;
        }

        public static void End(string deviceName) { }

        public static bool IsRecording(string deviceName) { return false; }

        public static int GetPosition(string deviceName) { return 0; }

        public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq)
        {
            minFreq = 0;
            maxFreq = 0;
        }
    }
}

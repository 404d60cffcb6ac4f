// Stand-in for the Unity engine: Microphone. The stand-in player has one recording device and no
// hardware behind it: what it records is a quiet 440 Hz tone (a tenth of full scale, mono). The
// clip of Start fills as the real time since Start passes, as a device fills it; a clip that does
// not loop stops recording at its end. GetPosition is the sample the recording has reached (0 once
// it has stopped), End stops it.
using System;

namespace UnityEngine
{
    public static class Microphone
    {
        const string DeviceName = "Stand-in microphone";
        const float ToneFrequency = 440f;
        const float ToneVolume = 0.1f;

        static AudioClip s_clip;
        static bool s_loop;
        static float s_startTime;
        static bool s_recording;

        public static string[] devices { get { return new[] { DeviceName }; } }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            if (!string.IsNullOrEmpty(deviceName) && deviceName != DeviceName || lengthSec <= 0 || frequency <= 0)
            {
                Debug.LogError("Microphone.Start: no recording device " + deviceName + " for " + lengthSec + " s at " + frequency + " Hz");
                return null;
            }
            var samples = new float[lengthSec * frequency];
            for (int i = 0; i < samples.Length; i++)
            {
                samples[i] = ToneVolume * (float)Math.Sin(2 * Math.PI * ToneFrequency * i / frequency);
            }
            s_clip = AudioClip.Create("Microphone", samples.Length, 1, frequency, false);
            s_clip.SetData(samples, 0);
            s_loop = loop;
            s_startTime = Time.realtimeSinceStartup;
            s_recording = true;
            return s_clip;
        }

        public static void End(string deviceName)
        {
            s_recording = false;
        }

        public static bool IsRecording(string deviceName)
        {
            if (s_recording && !s_loop && RecordedSamples() >= s_clip.samples)
            {
                s_recording = false;
            }
            return s_recording;
        }

        public static int GetPosition(string deviceName)
        {
            if (!IsRecording(deviceName))
            {
                return 0;
            }
            return (int)(RecordedSamples() % s_clip.samples);
        }

        // Any frequency: the engine reports 0 and 0 for a device without limits.
        public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq)
        {
            minFreq = 0;
            maxFreq = 0;
        }

        static long RecordedSamples()
        {
            return (long)((Time.realtimeSinceStartup - s_startTime) * s_clip.frequency);
        }
    }
}

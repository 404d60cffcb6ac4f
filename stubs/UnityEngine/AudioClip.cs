// Stand-in for the Unity engine: AudioClip, samples kept in memory (interleaved floats), and
// AudioSource, which plays a clip for its length on the player loop without making a sound.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        float[] m_data = new float[0];

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency == 0 ? 0f : samples / (float)frequency; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip
            {
                name = name,
                samples = lengthSamples,
                channels = channels,
                frequency = frequency,
                m_data = new float[Math.Max(0, lengthSamples * channels)]
            };
        }

        /// <summary>Copies samples out from offsetSamples on, wrapping around the clip's end.</summary>
        public bool GetData(float[] data, int offsetSamples)
        {
            if (m_data.Length == 0) return false;
            int start = offsetSamples * channels;
            for (int i = 0; i < data.Length; i++) data[i] = m_data[(start + i) % m_data.Length];
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            if (m_data.Length == 0) return false;
            int start = offsetSamples * channels;
            for (int i = 0; i < data.Length; i++) m_data[(start + i) % m_data.Length] = data[i];
            return true;
        }
    }
}

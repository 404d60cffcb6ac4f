using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
    /// <summary>
    /// The voice compressor the game manager sets at start, used where chat voice is played.
    /// </summary>
    public static class AudioCompressorHelper
    {
        public static IAudioCompressor AudioCompressor { get; set; }

        /// <summary>
        /// The samples of a compressed voice message, or null when no compressor is set.
        /// </summary>
        public static float[] Decompress(byte[] compressData, int audioDataLength)
        {
            if (AudioCompressor == null)
            {
                Debug.LogError("AudioCompressorHelper.Decompress no compressor set");
                return null;
            }
            return AudioCompressor.Decompress(compressData, audioDataLength);
        }
    }
}

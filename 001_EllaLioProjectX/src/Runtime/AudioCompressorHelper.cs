using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
    /// <summary>
    /// The voice chat compressor the game sets at start, for the chat code to use.
    /// </summary>
    public static class AudioCompressorHelper
    {
        public static IAudioCompressor AudioCompressor { get; set; }

        /// <summary>
        /// Null when no compressor has been set or there is nothing to decompress.
        /// </summary>
        public static float[] Decompress(byte[] compressData, int audioDataLength)
        {
            if (AudioCompressor == null)
            {
                Debug.LogError("AudioCompressorHelper.Decompress: no AudioCompressor set");
                return null;
            }
            if (compressData == null || compressData.Length == 0)
            {
                return null;
            }
            return AudioCompressor.Decompress(compressData, audioDataLength);
        }
    }
}

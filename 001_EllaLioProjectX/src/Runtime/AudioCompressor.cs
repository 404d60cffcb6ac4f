/*
 * Wraps the static Speex-based VoiceChatCompression in IAudioCompressor, so callers can compress
 * and decompress audio through an instance.
 */
namespace EllaLio.ProjectX.Runtime
{
    public class AudioCompressor : IAudioCompressor
    {

        public byte[] Compress(float[] audioData)
        {
            return VoiceChatCompression.Compress(audioData);
        }

        public float[] Decompress(byte[] compressData, int audioDataLength)
        {
            return VoiceChatCompression.Decompress(compressData, audioDataLength);
        }
    }
}

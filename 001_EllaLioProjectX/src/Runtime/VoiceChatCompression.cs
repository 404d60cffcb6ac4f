/*
 * Picks a codec for voice samples by compression type and passes the work to VoiceChatUtils. Speex
 * is the default and the only type handled, so any other type returns null.
 */
namespace EllaLio.ProjectX.Runtime
{
    public static class VoiceChatCompression
    {
        public static volatile int m_compressState = 0;

        /// <summary>
        /// 声音采集之后进行压缩
        /// </summary>
        /// <param name="sample"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static byte[] Compress(float[] sample, VoiceChatCompressionType type = VoiceChatCompressionType.Speex)
        {
            byte[] result = null;
            switch (type)
            {
                case VoiceChatCompressionType.Speex:
                    result = VoiceChatUtils.SpeexCompress(sample);
                    break;
                default:
                    break;
            }
            return result;
        }

        public static float[] Decompress(byte[] sample, int length, VoiceChatCompressionType type = VoiceChatCompressionType.Speex)
        {
            float[] result = null;
            switch (type)
            {
                case VoiceChatCompressionType.Speex:
                    // The whole byte array is decoded, so sample must not be null; length is the
                    // expected sample count, which VoiceChatUtils uses to size its output buffer.
                    result = VoiceChatUtils.SpeexDecompress(sample, sample.Length, length);
                    break;
                default:
                    break;
            }
            return result;

        }
    }
}

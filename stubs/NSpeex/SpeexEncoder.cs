// Stand-in for NSpeex (Speex voice codec): encodes whole frames of samples (in the short range)
// into header-byte frames.
namespace NSpeex
{
    public class SpeexEncoder
    {
        readonly BandMode m_mode;
        readonly int m_frameSize;

        public SpeexEncoder(BandMode mode)
        {
            m_mode = mode;
            m_frameSize = MuLaw.GetFrameSize(mode);
        }

        public int FrameSize
        {
            get { return m_frameSize; }
        }

        /// <summary>
        /// Encodes inCount samples (whole frames) and returns the bytes written; it stops at the
        /// last whole frame that fits in outCount bytes.
        /// </summary>
        public int EncodeWithHeaderByte(float[] inData, int inOffset, int inCount, byte[] outData, int outOffset, int outCount)
        {
            int frames = inCount / m_frameSize;
            int written = 0;
            for (int f = 0; f < frames && written + 1 + m_frameSize <= outCount; f++)
            {
                outData[outOffset + written] = (byte)m_mode;
                written++;
                int start = inOffset + f * m_frameSize;
                for (int i = 0; i < m_frameSize; i++)
                {
                    float sample = inData[start + i];
                    int value = sample >= short.MaxValue ? short.MaxValue : sample <= short.MinValue ? short.MinValue : (int)sample;
                    outData[outOffset + written] = MuLaw.Encode(value);
                    written++;
                }
            }
            return written;
        }
    }
}

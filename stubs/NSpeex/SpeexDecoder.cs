// Stand-in for NSpeex (Speex voice codec): decodes header-byte frames back to samples.
namespace NSpeex
{
    /// <remarks>enhanced (Speex's perceptual enhancement) changes nothing for mu-law frames.</remarks>
    public class SpeexDecoder
    {
        readonly BandMode m_mode;
        readonly int m_frameSize;

        public SpeexDecoder(BandMode mode, bool enhanced = true)
        {
            m_mode = mode;
            m_frameSize = MuLaw.GetFrameSize(mode);
        }

        public int FrameSize
        {
            get { return m_frameSize; }
        }

        /// <summary>
        /// Decodes the frames in inCount bytes and returns the samples written. A lost frame is
        /// decoded as silence; a frame of another band mode, or one cut short, ends the data.
        /// </summary>
        public int DecodeWithHeaderByte(byte[] inData, int inOffset, int inCount, short[] outData, int outOffset, bool lostFrame)
        {
            if (lostFrame)
            {
                int silent = System.Math.Min(m_frameSize, outData.Length - outOffset);
                System.Array.Clear(outData, outOffset, silent);
                return silent;
            }
            int read = 0;
            int decoded = 0;
            while (read + 1 + m_frameSize <= inCount && outOffset + decoded + m_frameSize <= outData.Length)
            {
                if (inData[inOffset + read] != (byte)m_mode)
                {
                    break;
                }
                read++;
                for (int i = 0; i < m_frameSize; i++)
                {
                    outData[outOffset + decoded] = MuLaw.Decode(inData[inOffset + read]);
                    read++;
                    decoded++;
                }
            }
            return decoded;
        }
    }
}

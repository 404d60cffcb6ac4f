// Stand-in for NSpeex (Speex voice codec): the frame format both ends share. A frame is one header
// byte (the band mode) and FrameSize samples, each packed to 8 bits by the mu-law curve (G.711).
namespace NSpeex
{
    internal static class MuLaw
    {
        const int Bias = 0x84;
        const int Clip = 32635;

        public static int GetFrameSize(BandMode mode)
        {
            switch (mode)
            {
                case BandMode.Narrow:
                    return 160;
                case BandMode.UltraWide:
                    return 640;
                default:
                    return 320;
            }
        }

        public static byte Encode(int sample)
        {
            int sign = (sample >> 8) & 0x80;
            if (sign != 0)
            {
                sample = -sample;
            }
            if (sample > Clip)
            {
                sample = Clip;
            }
            sample += Bias;
            int exponent = 7;
            for (int mask = 0x4000; (sample & mask) == 0 && exponent > 0; mask >>= 1)
            {
                exponent--;
            }
            int mantissa = (sample >> (exponent + 3)) & 0x0F;
            return (byte)~(sign | (exponent << 4) | mantissa);
        }

        public static short Decode(byte value)
        {
            int u = ~value & 0xFF;
            int sign = u & 0x80;
            int exponent = (u >> 4) & 0x07;
            int mantissa = u & 0x0F;
            int sample = (((mantissa << 3) + Bias) << exponent) - Bias;
            return (short)(sign != 0 ? -sample : sample);
        }
    }
}

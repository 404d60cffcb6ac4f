/*
 * Converts voice audio between floats in the -1 to 1 range, 16-bit values and Speex wideband
 * packets, and raises quiet clips to full volume. One static encoder and one static decoder serve
 * every call, so their codec state is shared across calls.
 */
using System;
using UnityEngine;
using NSpeex;

namespace EllaLio.ProjectX.Runtime
{
    public static class VoiceChatUtils
    {
        static SpeexEncoder _speexEnc = new SpeexEncoder(NSpeex.BandMode.Wide);
        static SpeexDecoder _speexDec = new SpeexDecoder(NSpeex.BandMode.Wide, true);

        public static void FloatToShortArray(float[] input, short[] output)
        {
            if (output.Length < input.Length)
            {
                throw new ArgumentException(
                    string.Concat("in: ", input.Length, ", out: ", output.Length));
            }
            for (int i = 0; i < input.Length; i++)
            {
                // 0.5 gives 16383 after truncation; 1.2 gives 39320, which is clamped to 32767.
                output[i] = (short)Mathf.Clamp((int)(input[i] * short.MaxValue), short.MinValue, short.MaxValue);
            }
        }

        public static void ShortToFloatArray(short[] input, float[] output, int length)
        {
            if (output.Length < length || input.Length < length)
            {
                throw new ArgumentException();
            }
            for (int i = 0; i < length; i++)
            {
                // Dividing by 32767 means -32768 maps slightly below -1.
                output[i] = (float)input[i] / short.MaxValue;
            }
        }

        public static float[] SpeexDecompress(byte[] data, int dataLength, int samples)
        {

            int octaves = samples;
            int extra = samples % _speexDec.FrameSize;
            if (extra != 0)
            {
                // Rounds up to whole frames: with a frame size of 320, 1000 samples leave 40 over
                // and become 1280.
                octaves = samples + _speexDec.FrameSize - extra;
            }
            short[] sOut = new short[octaves];
            int frames = _speexDec.DecodeWithHeaderByte(data, 0, dataLength, sOut, 0, false);
            // The output length is the count returned by the decode call, not the padded buffer
            // size.
            float[] fOut = new float[frames];
            ShortToFloatArray(sOut, fOut, frames);
            return fOut;
        }

        public static byte[] SpeexCompress(float[] input)
        {
            int octaves = input.Length;
            int extra = octaves % _speexEnc.FrameSize;
            if (extra != 0)
            {
                octaves = octaves + _speexEnc.FrameSize - extra;
            }
            float[] data = new float[octaves];
            Array.Copy(input, 0, data, 0, input.Length);
            for (int i = 0; i < input.Length; i++)
            {
                // Samples are scaled into the 16-bit range, and the padded tail stays zero.
                data[i] = input[i] * short.MaxValue;
            }

            // The buffer is bounded at two bytes per padded sample, the size of raw 16-bit audio,
            // and the result is trimmed to the bytes actually written.
            byte[] encoded = new byte[octaves * 2];
            int encodedLength = _speexEnc.EncodeWithHeaderByte(data, 0, octaves, encoded, 0, encoded.Length);

            byte[] realData = new byte[encodedLength];
            Array.Copy(encoded, realData, encodedLength);

            return realData;
        }


        public static void NormalizeVolume(float[] voiceData)
        {
            if (voiceData != null && voiceData.Length > 0)
            {
                //找到最大振幅
                float max = 0;
                foreach (var item in voiceData)
                {
                    max = Math.Max(Math.Abs(item),max);
                }
                //如果录入的声音不大，则直接归一化
                if (max > 0.999f || max <= 0)
                {
                   return;
                }
                // This runs only when the peak is above 0 and at most 0.999; multiplying by 1/peak
                // brings the peak to 1, so a peak of 0.25 gives factor 4.
                float factor = 1/max;
                for (int i = 0; i < voiceData.Length; i++)
                {
                    voiceData[i] *= factor;
                }
                    
            }
        }
    }
}

// Stand-in for the Unity engine: the JPEG encoding behind Texture2D.EncodeToJPG. A baseline JPEG
// (8x8 DCT, 4:4:4 YCbCr, the standard quantization tables scaled by quality, the standard Huffman
// tables).
using System;
using System.IO;

namespace UnityEngine
{
    internal static class JpegEncoder
    {
        static readonly int[] ZigZag =
        {
            0, 1, 8, 16, 9, 2, 3, 10, 17, 24, 32, 25, 18, 11, 4, 5, 12, 19, 26, 33, 40, 48, 41, 34, 27, 20, 13, 6, 7, 14, 21, 28,
            35, 42, 49, 56, 57, 50, 43, 36, 29, 22, 15, 23, 30, 37, 44, 51, 58, 59, 52, 45, 38, 31, 39, 46, 53, 60, 61, 54, 47, 55, 62, 63
        };

        static readonly int[] LumaQuant =
        {
            16, 11, 10, 16, 24, 40, 51, 61, 12, 12, 14, 19, 26, 58, 60, 55, 14, 13, 16, 24, 40, 57, 69, 56, 14, 17, 22, 29, 51, 87, 80, 62,
            18, 22, 37, 56, 68, 109, 103, 77, 24, 35, 55, 64, 81, 104, 113, 92, 49, 64, 78, 87, 103, 121, 120, 101, 72, 92, 95, 98, 112, 100, 103, 99
        };

        static readonly int[] ChromaQuant =
        {
            17, 18, 24, 47, 99, 99, 99, 99, 18, 21, 26, 66, 99, 99, 99, 99, 24, 26, 56, 99, 99, 99, 99, 99, 47, 66, 99, 99, 99, 99, 99, 99,
            99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99
        };

        static readonly byte[] DcLumaBits = { 0, 1, 5, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0 };
        static readonly byte[] DcLumaVals = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
        static readonly byte[] DcChromaBits = { 0, 3, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0 };
        static readonly byte[] DcChromaVals = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
        static readonly byte[] AcLumaBits = { 0, 2, 1, 3, 3, 2, 4, 3, 5, 5, 4, 4, 0, 0, 1, 0x7d };
        static readonly byte[] AcLumaVals =
        {
            0x01, 0x02, 0x03, 0x00, 0x04, 0x11, 0x05, 0x12, 0x21, 0x31, 0x41, 0x06, 0x13, 0x51, 0x61, 0x07, 0x22, 0x71, 0x14, 0x32, 0x81, 0x91, 0xa1, 0x08,
            0x23, 0x42, 0xb1, 0xc1, 0x15, 0x52, 0xd1, 0xf0, 0x24, 0x33, 0x62, 0x72, 0x82, 0x09, 0x0a, 0x16, 0x17, 0x18, 0x19, 0x1a, 0x25, 0x26, 0x27, 0x28,
            0x29, 0x2a, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39, 0x3a, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49, 0x4a, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58, 0x59,
            0x5a, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68, 0x69, 0x6a, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 0x79, 0x7a, 0x83, 0x84, 0x85, 0x86, 0x87, 0x88, 0x89,
            0x8a, 0x92, 0x93, 0x94, 0x95, 0x96, 0x97, 0x98, 0x99, 0x9a, 0xa2, 0xa3, 0xa4, 0xa5, 0xa6, 0xa7, 0xa8, 0xa9, 0xaa, 0xb2, 0xb3, 0xb4, 0xb5, 0xb6,
            0xb7, 0xb8, 0xb9, 0xba, 0xc2, 0xc3, 0xc4, 0xc5, 0xc6, 0xc7, 0xc8, 0xc9, 0xca, 0xd2, 0xd3, 0xd4, 0xd5, 0xd6, 0xd7, 0xd8, 0xd9, 0xda, 0xe1, 0xe2,
            0xe3, 0xe4, 0xe5, 0xe6, 0xe7, 0xe8, 0xe9, 0xea, 0xf1, 0xf2, 0xf3, 0xf4, 0xf5, 0xf6, 0xf7, 0xf8, 0xf9, 0xfa
        };
        static readonly byte[] AcChromaBits = { 0, 2, 1, 2, 4, 4, 3, 4, 7, 5, 4, 4, 0, 1, 2, 0x77 };
        static readonly byte[] AcChromaVals =
        {
            0x00, 0x01, 0x02, 0x03, 0x11, 0x04, 0x05, 0x21, 0x31, 0x06, 0x12, 0x41, 0x51, 0x07, 0x61, 0x71, 0x13, 0x22, 0x32, 0x81, 0x08, 0x14, 0x42, 0x91,
            0xa1, 0xb1, 0xc1, 0x09, 0x23, 0x33, 0x52, 0xf0, 0x15, 0x62, 0x72, 0xd1, 0x0a, 0x16, 0x24, 0x34, 0xe1, 0x25, 0xf1, 0x17, 0x18, 0x19, 0x1a, 0x26,
            0x27, 0x28, 0x29, 0x2a, 0x35, 0x36, 0x37, 0x38, 0x39, 0x3a, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49, 0x4a, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58,
            0x59, 0x5a, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68, 0x69, 0x6a, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 0x79, 0x7a, 0x82, 0x83, 0x84, 0x85, 0x86, 0x87,
            0x88, 0x89, 0x8a, 0x92, 0x93, 0x94, 0x95, 0x96, 0x97, 0x98, 0x99, 0x9a, 0xa2, 0xa3, 0xa4, 0xa5, 0xa6, 0xa7, 0xa8, 0xa9, 0xaa, 0xb2, 0xb3, 0xb4,
            0xb5, 0xb6, 0xb7, 0xb8, 0xb9, 0xba, 0xc2, 0xc3, 0xc4, 0xc5, 0xc6, 0xc7, 0xc8, 0xc9, 0xca, 0xd2, 0xd3, 0xd4, 0xd5, 0xd6, 0xd7, 0xd8, 0xd9, 0xda,
            0xe2, 0xe3, 0xe4, 0xe5, 0xe6, 0xe7, 0xe8, 0xe9, 0xea, 0xf2, 0xf3, 0xf4, 0xf5, 0xf6, 0xf7, 0xf8, 0xf9, 0xfa
        };

        sealed class Huffman
        {
            internal readonly int[] Code = new int[256];
            internal readonly int[] Size = new int[256];

            internal Huffman(byte[] bits, byte[] vals)
            {
                int code = 0, k = 0;
                for (int len = 1; len <= 16; len++)
                {
                    for (int i = 0; i < bits[len - 1]; i++)
                    {
                        Code[vals[k]] = code;
                        Size[vals[k]] = len;
                        code++;
                        k++;
                    }
                    code <<= 1;
                }
            }
        }

        sealed class BitWriter
        {
            readonly Stream m_out;
            int m_buffer;
            int m_count;

            internal BitWriter(Stream output) { m_out = output; }

            internal void Write(int code, int size)
            {
                for (int i = size - 1; i >= 0; i--)
                {
                    m_buffer = (m_buffer << 1) | ((code >> i) & 1);
                    if (++m_count == 8) Flush8();
                }
            }

            void Flush8()
            {
                m_out.WriteByte((byte)m_buffer);
                if (m_buffer == 0xFF) m_out.WriteByte(0);
                m_buffer = 0;
                m_count = 0;
            }

            internal void Finish()
            {
                while (m_count != 0) Write(1, 1);
            }
        }

        static int[] ScaleTable(int[] table, int quality)
        {
            quality = Math.Max(1, Math.Min(100, quality));
            int scale = quality < 50 ? 5000 / quality : 200 - quality * 2;
            var res = new int[64];
            for (int i = 0; i < 64; i++) res[i] = Math.Max(1, Math.Min(255, (table[i] * scale + 50) / 100));
            return res;
        }

        static void Marker(Stream s, int marker, byte[] body)
        {
            s.WriteByte(0xFF);
            s.WriteByte((byte)marker);
            int len = body.Length + 2;
            s.WriteByte((byte)(len >> 8));
            s.WriteByte((byte)len);
            s.Write(body, 0, body.Length);
        }

        static byte[] HuffmanSegment(int tableClassAndId, byte[] bits, byte[] vals)
        {
            var b = new byte[1 + 16 + vals.Length];
            b[0] = (byte)tableClassAndId;
            Array.Copy(bits, 0, b, 1, 16);
            Array.Copy(vals, 0, b, 17, vals.Length);
            return b;
        }

        internal static byte[] Encode(Color[] pixels, int width, int height, int quality)
        {
            var lq = ScaleTable(LumaQuant, quality);
            var cq = ScaleTable(ChromaQuant, quality);
            var dcL = new Huffman(DcLumaBits, DcLumaVals);
            var acL = new Huffman(AcLumaBits, AcLumaVals);
            var dcC = new Huffman(DcChromaBits, DcChromaVals);
            var acC = new Huffman(AcChromaBits, AcChromaVals);
            var ms = new MemoryStream();
            ms.WriteByte(0xFF);
            ms.WriteByte(0xD8);
            Marker(ms, 0xE0, new byte[] { (byte)'J', (byte)'F', (byte)'I', (byte)'F', 0, 1, 1, 0, 0, 1, 0, 1, 0, 0 });
            var dqt = new byte[130];
            dqt[0] = 0;
            dqt[65] = 1;
            for (int i = 0; i < 64; i++)
            {
                dqt[1 + i] = (byte)lq[ZigZag[i]];
                dqt[66 + i] = (byte)cq[ZigZag[i]];
            }
            Marker(ms, 0xDB, dqt);
            Marker(ms, 0xC0, new byte[] { 8, (byte)(height >> 8), (byte)height, (byte)(width >> 8), (byte)width, 3, 1, 0x11, 0, 2, 0x11, 1, 3, 0x11, 1 });
            Marker(ms, 0xC4, HuffmanSegment(0x00, DcLumaBits, DcLumaVals));
            Marker(ms, 0xC4, HuffmanSegment(0x10, AcLumaBits, AcLumaVals));
            Marker(ms, 0xC4, HuffmanSegment(0x01, DcChromaBits, DcChromaVals));
            Marker(ms, 0xC4, HuffmanSegment(0x11, AcChromaBits, AcChromaVals));
            Marker(ms, 0xDA, new byte[] { 3, 1, 0x00, 2, 0x11, 3, 0x11, 0, 63, 0 });

            var bw = new BitWriter(ms);
            int prevY = 0, prevCb = 0, prevCr = 0;
            var by = new float[64];
            var bcb = new float[64];
            var bcr = new float[64];
            for (int y0 = 0; y0 < height; y0 += 8)
            {
                for (int x0 = 0; x0 < width; x0 += 8)
                {
                    for (int v = 0; v < 8; v++)
                    {
                        for (int u = 0; u < 8; u++)
                        {
                            int x = Math.Min(x0 + u, width - 1);
                            // JPEG rows run from the top; texture rows from the bottom.
                            int yy = height - 1 - Math.Min(y0 + v, height - 1);
                            var c = pixels[yy * width + x];
                            float r = Mathf.Clamp01(c.r) * 255f, g = Mathf.Clamp01(c.g) * 255f, b = Mathf.Clamp01(c.b) * 255f;
                            int i = v * 8 + u;
                            by[i] = 0.299f * r + 0.587f * g + 0.114f * b - 128f;
                            bcb[i] = -0.168736f * r - 0.331264f * g + 0.5f * b;
                            bcr[i] = 0.5f * r - 0.418688f * g - 0.081312f * b;
                        }
                    }
                    prevY = EncodeBlock(bw, by, lq, prevY, dcL, acL);
                    prevCb = EncodeBlock(bw, bcb, cq, prevCb, dcC, acC);
                    prevCr = EncodeBlock(bw, bcr, cq, prevCr, dcC, acC);
                }
            }
            bw.Finish();
            ms.WriteByte(0xFF);
            ms.WriteByte(0xD9);
            return ms.ToArray();
        }

        static int BitCount(int v)
        {
            v = Math.Abs(v);
            int n = 0;
            while (v > 0) { n++; v >>= 1; }
            return n;
        }

        static void WriteValue(BitWriter bw, int v, int size)
        {
            if (size == 0) return;
            bw.Write(v < 0 ? v + (1 << size) - 1 : v, size);
        }

        static int EncodeBlock(BitWriter bw, float[] block, int[] quant, int prevDc, Huffman dc, Huffman ac)
        {
            var coef = new int[64];
            for (int v = 0; v < 8; v++)
            {
                for (int u = 0; u < 8; u++)
                {
                    double sum = 0;
                    for (int y = 0; y < 8; y++)
                        for (int x = 0; x < 8; x++)
                            sum += block[y * 8 + x] * Math.Cos((2 * x + 1) * u * Math.PI / 16) * Math.Cos((2 * y + 1) * v * Math.PI / 16);
                    double cu = u == 0 ? 1 / Math.Sqrt(2) : 1, cv = v == 0 ? 1 / Math.Sqrt(2) : 1;
                    coef[v * 8 + u] = (int)Math.Round(0.25 * cu * cv * sum / quant[v * 8 + u]);
                }
            }
            int diff = coef[0] - prevDc;
            int dsize = BitCount(diff);
            bw.Write(dc.Code[dsize], dc.Size[dsize]);
            WriteValue(bw, diff, dsize);
            int run = 0;
            for (int k = 1; k < 64; k++)
            {
                int c = coef[ZigZag[k]];
                if (c == 0)
                {
                    run++;
                    continue;
                }
                while (run > 15)
                {
                    bw.Write(ac.Code[0xF0], ac.Size[0xF0]);
                    run -= 16;
                }
                int size = BitCount(c);
                int sym = (run << 4) | size;
                bw.Write(ac.Code[sym], ac.Size[sym]);
                WriteValue(bw, c, size);
                run = 0;
            }
            if (run > 0) bw.Write(ac.Code[0], ac.Size[0]);
            return coef[0];
        }
    }
}

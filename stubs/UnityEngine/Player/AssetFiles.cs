// Stand-in for the Unity engine: how Resources and AssetBundle turn files of the run into assets.
// A file loads as the type asked for: a TextAsset (its bytes), a Texture2D (PNG files, decoded), a
// Sprite over such a texture or a ScriptableObject (a .json file of its serialized fields); other
// asset types have no file form here and load as null.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    internal static class AssetFiles
    {
        internal static Object Load(string file, Type type)
        {
            if (file == null || !File.Exists(file)) return null;
            type = type ?? typeof(Object);
            string name = Path.GetFileNameWithoutExtension(file);
            bool png = file.EndsWith(".png", StringComparison.OrdinalIgnoreCase);
            Object asset = null;
            // When a PNG is asked for as plain Object, it skips this branch and falls through to
            // the TextAsset branch, so it loads as a TextAsset of its bytes. In Unity, the main
            // asset of an imported image is a Texture2D.
            if (type.IsAssignableFrom(typeof(Texture2D)) && png && type != typeof(Object)) asset = LoadPng(file);
            else if (type == typeof(Sprite) && png)
            {
                var tex = LoadPng(file);
                if (tex != null) asset = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }
            else if (type.IsAssignableFrom(typeof(TextAsset))) asset = new TextAsset(File.ReadAllBytes(file));
            else if (typeof(ScriptableObject).IsAssignableFrom(type) && file.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
                asset = (Object)System.Text.Json.JsonSerializer.Deserialize(File.ReadAllText(file), type, new System.Text.Json.JsonSerializerOptions { IncludeFields = true });
            if (asset != null) asset.name = name;
            return asset;
        }

        /// <summary>Finds the file for an asset path without extension under a folder (the first match).</summary>
        internal static string Find(string folder, string path)
        {
            if (!Directory.Exists(folder)) return null;
            var full = Path.Combine(folder, path.Replace('\\', '/'));
            if (File.Exists(full)) return full;
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (var f in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
                if (!f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) return f;
            return null;
        }

        static int ReadBigEndian(byte[] b, int o) { return (b[o] << 24) | (b[o + 1] << 16) | (b[o + 2] << 8) | b[o + 3]; }

        /// <summary>Decodes an 8-bit non-interlaced PNG (gray, RGB, RGBA, gray+alpha, palette).</summary>
        static Texture2D LoadPng(string file)
        {
            var data = File.ReadAllBytes(file);
            if (data.Length < 33 || data[0] != 0x89 || data[1] != (byte)'P') return null;
            int width = 0, height = 0, bitDepth = 0, colorType = 0, interlace = 0;
            byte[] palette = null, alphaTable = null;
            var idat = new MemoryStream();
            for (int o = 8; o + 8 <= data.Length;)
            {
                int len = ReadBigEndian(data, o);
                string kind = System.Text.Encoding.ASCII.GetString(data, o + 4, 4);
                int body = o + 8;
                if (kind == "IHDR")
                {
                    width = ReadBigEndian(data, body);
                    height = ReadBigEndian(data, body + 4);
                    bitDepth = data[body + 8];
                    colorType = data[body + 9];
                    interlace = data[body + 12];
                }
                else if (kind == "PLTE") { palette = new byte[len]; Array.Copy(data, body, palette, 0, len); }
                else if (kind == "tRNS") { alphaTable = new byte[len]; Array.Copy(data, body, alphaTable, 0, len); }
                else if (kind == "IDAT") idat.Write(data, body, len);
                else if (kind == "IEND") break;
                o = body + len + 4;
            }
            if (width <= 0 || height <= 0 || bitDepth != 8 || interlace != 0) return null;
            int channels = colorType == 0 ? 1 : colorType == 2 ? 3 : colorType == 3 ? 1 : colorType == 4 ? 2 : 4;
            int stride = width * channels;
            var raw = new byte[(stride + 1) * height];
            idat.Position = 0;
            using (var z = new ZLibStream(idat, CompressionMode.Decompress))
            {
                int read = 0, n;
                while (read < raw.Length && (n = z.Read(raw, read, raw.Length - read)) > 0) read += n;
            }
            var prev = new byte[stride];
            var cur = new byte[stride];
            var tex = new Texture2D(width, height, TextureFormat.RGBA32, false);
            var pixels = new Color[width * height];
            for (int y = 0; y < height; y++)
            {
                int filter = raw[y * (stride + 1)];
                Array.Copy(raw, y * (stride + 1) + 1, cur, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? cur[i - channels] : 0;
                    int b = prev[i];
                    int c = i >= channels ? prev[i - channels] : 0;
                    int add;
                    switch (filter)
                    {
                        case 1: add = a; break;
                        case 2: add = b; break;
                        case 3: add = (a + b) / 2; break;
                        case 4:
                            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                            add = pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
                            break;
                        default: add = 0; break;
                    }
                    cur[i] = (byte)(cur[i] + add);
                }
                // PNG rows run from the top; texture rows from the bottom.
                int row = height - 1 - y;
                for (int x = 0; x < width; x++)
                {
                    int i = x * channels;
                    Color32 px;
                    switch (colorType)
                    {
                        case 0: px = new Color32(cur[i], cur[i], cur[i], 255); break;
                        case 2: px = new Color32(cur[i], cur[i + 1], cur[i + 2], 255); break;
                        case 3:
                            int k = cur[i] * 3;
                            byte alpha = alphaTable != null && cur[i] < alphaTable.Length ? alphaTable[cur[i]] : (byte)255;
                            px = palette != null && k + 2 < palette.Length ? new Color32(palette[k], palette[k + 1], palette[k + 2], alpha) : new Color32(0, 0, 0, 255);
                            break;
                        case 4: px = new Color32(cur[i], cur[i], cur[i], cur[i + 1]); break;
                        default: px = new Color32(cur[i], cur[i + 1], cur[i + 2], cur[i + 3]); break;
                    }
                    pixels[row * width + x] = px;
                }
                var t = prev; prev = cur; cur = t;
            }
            tex.SetPixels(pixels);
            return tex;
        }
    }
}

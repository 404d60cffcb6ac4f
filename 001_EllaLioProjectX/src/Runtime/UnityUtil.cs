/*
 * Static helpers for Unity objects: toggling GameObject activity, a processor-name check, CPU-side
 * texture rescaling and a coroutine that saves a texture as JPG. SaveShareTextureToFile uses
 * ResizeTexture with the Average filter for its thumbnail and destroys that temporary texture
 * itself. Textures returned directly by ResizeTexture belong to the caller.
 */
using System;
using System.Collections;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{


    public static class UnityUtil
    {
        /// <summary>
        /// Sampling rule ResizeTexture applies to each destination pixel; any other value leaves
        /// the pixel at the default transparent black.
        /// </summary>
        public enum ImageFilterMode
        {
            Nearest,
            Biliner,
            Average
        }

        /// <summary>
        /// 激活或失活GameObject对象， 这个接口对于不修改active不会做操作
        /// </summary>
        public static void SetGameObjectActive(GameObject obj, bool isActive)
        {
            if (obj.activeSelf != isActive)
            {
                obj.SetActive(isActive);
            }
        }

        /// <summary>
        /// As above; with isForce the object's SetActive is called even when its state is already
        /// isActive, so its children and components see the call again.
        /// </summary>
        public static void SetGameObjectActive(GameObject obj, bool isActive, bool isForce)
        {
            if (isForce)
            {
                obj.SetActive(isActive);
                return;
            }
            SetGameObjectActive(obj, isActive);
        }

        /// <summary>
        /// Emulator模拟器-依靠cpu全靠sw不靠hw，返回value==true
        /// </summary>
        public static bool IsEmulator()
        {
            // Lowercasing makes the match case-insensitive; any processor string containing "amd"
            // or "intel" returns true.
            var processerType = SystemInfo.processorType.ToLower();
            return processerType.Contains("amd") || processerType.Contains("intel");
        }

        public static Texture2D ResizeTexture(Texture2D pSource, ImageFilterMode pFilterMode, float pScale)
        {
            // GetPixels reads all of mip level 0 into memory, so the source texture must be
            // readable.
            Color[] aSourceColor = pSource.GetPixels(0);
            int i = 0;
            Vector2 sourceSize = new Vector2(pSource.width, pSource.height);
            // For a 200x100 source at scale 0.5 this gives 100x50, and ratio becomes (2, 2) source
            // pixels per destination pixel.
            float destWidth = Mathf.RoundToInt(pSource.width * pScale);
            float destHeight = Mathf.RoundToInt(pSource.height * pScale);
            Texture2D result = new Texture2D((int)destWidth, (int)destHeight, TextureFormat.ARGB32, false);
            int length = (int)destWidth * (int)destHeight;
            Color[] col = new Color[length];
            Vector2 ratio = new Vector2(sourceSize.x / destWidth, sourceSize.y / destHeight);
            Vector2 px = new Vector2();
            for (i = 0; i < length; i++)
            {
                // Index i maps row-major to (x, y), then to source coordinates: for 200x100 to
                // 100x50, i = 150 gives x = 50, y = 1 and px = (100, 2).
                float x = i % destWidth;
                float y = Mathf.Floor(i / destWidth);
                px.x = (x / destWidth) * sourceSize.x;
                px.y = (y / destHeight) * sourceSize.y;

                if (pFilterMode == ImageFilterMode.Nearest)
                {
                    // Rounds to the nearest source pixel and clamps to the last column and row so
                    // the index stays in range; px = (100, 2) reads index 2 * 200 + 100 = 500.
                    px.x = Mathf.Min(Mathf.Round(px.x), sourceSize.x - 1);
                    px.y = Mathf.Min(Mathf.Round(px.y), sourceSize.y - 1);
                    int nearestLocation = (int)((px.y * sourceSize.x) + px.x);
                    col[i] = aSourceColor[nearestLocation];
                }
                else if (pFilterMode == ImageFilterMode.Biliner)
                {
                    // The four indices are the source pixels left and right of px on its row and
                    // on the next row, clamped at the right and bottom edges; each row pair is
                    // blended by fracx, then the rows by fracy.
                    float fracx = px.x - Mathf.Floor(px.x);
                    float fracy = px.y - Mathf.Floor(px.y);
                    int floorX = (int)(Mathf.Floor(px.y) * sourceSize.x + Mathf.Floor(px.x));
                    int ceilX = (int)(Mathf.Floor(px.y) * sourceSize.x + Mathf.Min(Mathf.Ceil(px.x), sourceSize.x - 1));
                    int floorY = (int)(Mathf.Min(Mathf.Ceil(px.y), sourceSize.y - 1) * sourceSize.x + Mathf.Floor(px.x));
                    int ceilY = (int)(Mathf.Min(Mathf.Ceil(px.y), sourceSize.y - 1) * sourceSize.x + Mathf.Min(Mathf.Ceil(px.x), sourceSize.x - 1));
                    col[i] = Color.Lerp(Color.Lerp(aSourceColor[floorX], aSourceColor[ceilX], fracx), Color.Lerp(aSourceColor[floorY], aSourceColor[ceilY], fracx), fracy);
                }
                else if (pFilterMode == ImageFilterMode.Average)
                {
                    // Averages a box about one ratio wide centred on px and clamped to the image;
                    // for px = (100, 2) and ratio 2 it covers x 99 to 100 and y 1 to 2, four
                    // pixels.
                    int xFrom = (int)Mathf.Max(Mathf.Floor(px.x - (ratio.x * 0.5f)), 0f);
                    int xTo = (int)Mathf.Min(Mathf.Ceil(px.x + (ratio.x * 0.5f)), sourceSize.x);
                    int yFrom = (int)Mathf.Max(Mathf.Floor(px.y - (ratio.y * 0.5f)), 0);
                    int yTo = (int)Mathf.Min(Mathf.Ceil(px.y + (ratio.y * 0.5f)), sourceSize.y);
                    Color color = new Color();
                    float coun = 0;
                    for (int iy = yFrom; iy < yTo; iy++)
                    {
                        for (int ix = xFrom; ix < xTo; ix++)
                        {
                            color += aSourceColor[(int)((iy * sourceSize.x) + ix)];
                            coun++;
                        }
                    }
                    col[i] = color / coun;
                }
            }
            result.SetPixels(col);
            result.Apply();
            return result;
        }
        /// <summary>
        /// As a coroutine, an empty image path logs and ends at once, and a null texture ends
        /// without writing or waiting.
        /// </summary>
        public static IEnumerator SaveShareTextureToFile(Texture2D shareTexture, string imageFilePath, string thumbImageFilePath, float thumbImageWidth, int imageQuality=100)
        {
            if (string.IsNullOrEmpty(imageFilePath))
            {
                Debug.LogError("CaptureScreen: imageFilePath can't null!");
                yield break;
            }
            if (shareTexture != null)
            {
                try
                {
                    System.IO.File.WriteAllBytes(imageFilePath, shareTexture.EncodeToJPG(imageQuality));
                    if (!string.IsNullOrEmpty(thumbImageFilePath)) 
                    {
                        // Scale is thumbnail width over source width, so a 1080x1920 texture with
                        // thumbImageWidth 270 becomes 270x480, keeping the aspect ratio.
                        Texture2D thumbImageTexture = ResizeTexture(shareTexture, ImageFilterMode.Average, (float)thumbImageWidth / shareTexture.width);
                        try
                        {
                            System.IO.File.WriteAllBytes(thumbImageFilePath, thumbImageTexture.EncodeToJPG(imageQuality));
                        }
                        finally
                        {
                            // The finally destroys the temporary thumbnail even when encoding or
                            // writing it throws.
                            GameObject.Destroy(thumbImageTexture);
                        }
                    }

                }
                catch (Exception e)
                {
                    // Both writes share this catch, so a failed main write skips the thumbnail;
                    // errors are logged, not rethrown.
                    Debug.LogError("CaptureScreen: exception " + e.Message);
                }
                // This half-second wait runs after every non-null texture, whether or not the
                // writes succeeded.
                yield return new WaitForSeconds(0.5f);
            }
        }
    }
}

/*
 * Renders one 128 by 128 tile of a starfield map into a RawImage texture. Draw uses a bitmask of
 * starfield IDs to check whether every field the tile covers has data, sums those fields'
 * versions, and asks the caller whether a matching request is already running. If not, DrawPic
 * either loads cached pixels straight into the texture or wraps a pooled buffer in a
 * ColorByteArrayContext and hands it to the caller's registrar to be filled asynchronously. X, Y
 * and ScaleLevel must be set before Draw, and the context holds the buffer until Release returns
 * it.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 星区图
    /// </summary>
    public class ViewBlock
    {
        private const int W = 128;
        private const int H = 128;
        public ViewBlock(RawImage image)
        {
            // Point filtering, clamping, no mipmaps and linear color keep each pixel sharp and
            // unblended.
            Texture = new Texture2D(W, H, GuildViewHelper.TextureFormat, false, true)
            {
                wrapMode = TextureWrapMode.Clamp,
                filterMode = FilterMode.Point
            };
            // The image is sized to the texture so that one texel covers one UI unit.
            image.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(W, H);
            Image = image;
            GameObject = image.gameObject;
            Transform = image.transform;
            Image.texture = Texture;
            IsRequestingData = false;
        }

        public bool Draw(Action<ColorByteArrayContext> asyncRequestListenerRegister,Func<int,int,int,int,bool> checkIfInProgress)
        {
            var ids = GuildViewHelper.StarFieldIdsInRect(X, Y, ScaleLevel);

            // Every ID the tile covers is loaded when masking them out leaves nothing. For
            // example, ids 0b0110 with mask 0b1110 give 0, while mask 0b0100 leaves 0b0010 and
            // goes to the request branch.
            if ((ids & ~GuildViewHelper.m_gotStarfieldMask) == 0)//数据已经拿到了，直接画
            {
                int dataVersion = 0;
                foreach (var kv in GuildViewHelper.m_versionDict)
                {
                    // Keys are bit positions in the ID mask; with bits 1 and 2 set and versions
                    // {1:3, 2:5, 4:7}, dataVersion is 3 + 5 = 8.
                    if (((long) ids & (1L << kv.Key)) != 0)
                    {
                        dataVersion += kv.Value;
                    }
                }

                if (!checkIfInProgress.Invoke(ScaleLevel, X, Y, dataVersion))
                {
                    return DrawPic(asyncRequestListenerRegister, dataVersion);
                }
            }
            else//没有数据锁定本区域等待下次数据来
            {
                // Missing data is requested with version 0, and IsRequestingData marks the tile as
                // waiting.
                if (!checkIfInProgress.Invoke(ScaleLevel, X, Y, 0))
                {
                    IsRequestingData = true;
                    return DrawPic(asyncRequestListenerRegister, 0);
                }
            }

            // False means nothing was registered, because a request with the same key is already
            // in progress or DrawPic had no request to make.
            return false;
        }

        bool DrawPic(Action<ColorByteArrayContext> asyncRequestListenerRegister,int dataVersion)
        {
            var backImgData = ByteArrayFactory.Instance.Request();
            var playerCtx =
                GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Without a ProjectX player context the pooled buffer is handed back at once.
            if (playerCtx == null)
            {
                ByteArrayFactory.Instance.Recycle(backImgData);
                return false;
            }
            // When the stored version for this tile differs, its cached data is discarded and a
            // fresh request is built below.
            if (GuildViewHelper.VersionChanged(dataVersion, ScaleLevel, X, Y))
            {
                GuildViewHelper.CleanVersionData(ScaleLevel, X, Y);
            }else if (GuildViewHelper.TryGetImageData(ScaleLevel, X, Y, ref backImgData, (backData) =>
            {
                // Writes the cached bytes into the texture, shows the tile and returns the buffer
                // to the pool.
                Texture.LoadRawTextureData(backData);
                Texture.Apply();
                GameObject.name = X + " " + Y;
                Show();
                ByteArrayFactory.Instance.Recycle(backData);
            }))
            {
                // A cache hit returns false because no request was registered.
                return false;
            }
            var colorCtx = new ColorByteArrayContext()
            {
                m_isComplete = false,
                m_scaleLevel = ScaleLevel,
                m_x = X,
                m_y = Y,
                m_version = dataVersion
            };
            // The pooled buffer passes to the context, which gives it back to the pool in Release.
            colorCtx.Init(backImgData);
            asyncRequestListenerRegister(colorCtx);
            // True tells the caller that an asynchronous request was handed off.
            return true;
        }

        /// <summary>
        /// 取消渲染
        /// </summary>
        public void Hide()
        {
            // SetActive is called only when the active state actually changes; Show does the same.
            if (GameObject.activeSelf)
            {
                GameObject.SetActive(false);
            }
        }

        public void Show()
        {
            if (!GameObject.activeSelf)
            {
                GameObject.SetActive(true);
            }
        }

        public RawImage Image { get; set; }

        public Texture2D Texture { get; set; }

        public GameObject GameObject { get; set; }

        public Transform Transform { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        public int ScaleLevel { get; set; }

        public bool IsRequestingData { get; set; }
    }

    /// <summary>
    /// Carries a pixel buffer together with the scale, position and version that identify its tile,
    /// plus a completion flag.
    /// </summary>
    public class ColorByteArrayContext
    {
        public byte[] m_byteArray;
        public int m_scaleLevel;
        public int m_x;
        public int m_y;
        public bool m_isComplete;
        public int m_version;
        public System.Threading.Thread m_drawThread;

        public void Init()
        {
            m_byteArray = ByteArrayFactory.Instance.Request();
        }

        public void Init(byte[] data)
        {
            m_byteArray = data;
        }

        /// <summary>
        /// Clears the thread reference, returns the buffer to ByteArrayFactory and nulls it, so the
        /// buffer must not be read after this.
        /// </summary>
        public void Release()
        {
            m_drawThread = null;
            ByteArrayFactory.Instance.Recycle(m_byteArray);
            m_byteArray = null;
        }
    }
}

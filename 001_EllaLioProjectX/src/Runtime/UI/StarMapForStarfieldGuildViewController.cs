using System;
using System.Collections.Generic;
#if UNITY_EDITOR
using System.Diagnostics;
using Debug = UnityEngine.Debug;
#endif
using System.Linq;
using System.Threading;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class StarMapForStarfieldGuildViewController : UIControllerBase
    {
        [AutoBind("./BGImage", AutoBindAttribute.InitState.NotInit, false)]
        public RawImage m_bgImage;
        [AutoBind("./ViewBlock", AutoBindAttribute.InitState.NotInit, false)]
        public RawImage m_blockTemplate;
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            m_blockTemplate.material.shader = Shader.Find("Unlit/maplookupblur");
            m_viewBlocks.Add(new ViewBlock(m_blockTemplate) { X = 0, Y = 0 });
        }

        private Transform m_iconRoot;
        private CanvasGroup m_iconCanvasGroup;
        private StarMapIconController m_iconTemplate;
        public readonly List<GuildLogoDisplay> m_logoList = new List<GuildLogoDisplay>();

        public void SetIconPanel(Transform rootTransform, StarMapIconController template)
        {
            m_logoList.Clear();
            m_iconRoot = rootTransform;
            m_iconTemplate = template;
            m_iconCanvasGroup = rootTransform.GetComponent<CanvasGroup>();
            m_logoList.Add(new GuildLogoDisplay
            {
                m_ctrl = m_iconTemplate,
                m_obj = m_iconTemplate.gameObject,
                m_trans = m_iconTemplate.transform
            });
            m_logoList[0].m_obj.SetActive(false);
        }

        private readonly Queue<ViewBlock> m_viewBlockDrawQueue = new Queue<ViewBlock>();
        private readonly List<ViewBlock> m_viewBlocks = new List<ViewBlock>();
        private readonly Stack<ViewBlock> m_viewBlockPool = new Stack<ViewBlock>();
        private readonly List<Thread> m_loadingThread = new List<Thread>();

        public Vector2 m_leftBottom;
        public Vector2 m_rightTop;

        private float m_currScale;
        private Vector2 m_currOffset;
        public float m_mapGlobalScale;

        private const float DisplayArrowScale = 9f;
        
        private Dictionary<uint, GuildAllianceOccupyInfo> m_guildOccupyInfoDict;
        private Dictionary<uint, GuildAllianceOccupyInfo> m_allianceOccupyInfoDict;
        private Dictionary<int, GuildAllianceId> m_solarSystemGuildMappingDict;

        private readonly Dictionary<uint, List<GuildViewHelper.StarArea>> m_mapArea =
            new Dictionary<uint, List<GuildViewHelper.StarArea>>();
        private List<GDBSolarSystemSimpleInfo> m_visibleSolarSystems;

        private readonly List<ColorByteArrayContext> m_drawListener = new List<ColorByteArrayContext>();

        private float m_alpha;

        public void InitColorMap(Texture2D tex)
        {
            GuildViewHelper.SetColorMap(tex);
        }

        public GuildViewHelper.MapType m_mapType;

        private Dictionary<string, UnityEngine.Object> m_resDict;

        public void SetResDict(Dictionary<string, UnityEngine.Object> resDict)
        {
            m_resDict = resDict;
        }

        public void OnStarFieldDataShouldRefresh(Dictionary<uint, GuildAllianceOccupyInfo> guildOccupyInfoDict,
            Dictionary<uint, GuildAllianceOccupyInfo> allianceOccupyInfoDict, Dictionary<int, GuildAllianceId> solarSystemGuildMappingDict)
        {
            m_guildOccupyInfoDict = guildOccupyInfoDict;
            m_allianceOccupyInfoDict = allianceOccupyInfoDict;
            m_solarSystemGuildMappingDict = solarSystemGuildMappingDict;
            GuildViewHelper.RefreshStarFieldData(m_solarSystemGuildMappingDict);
            SetLogos();
            SetShouldDrawQueue(true);
        }

        public void SetVisibleSolarSystemRefence(List<GDBSolarSystemSimpleInfo> source)
        {
            m_visibleSolarSystems = source;
        }

        private List<GuildAllianceOccupyInfo> GetVisiblePowerfulGuildAlliance(int topN)
        {
            var ret = new List<GuildAllianceOccupyInfo>();
            foreach (var info in m_visibleSolarSystems)
            {
                var id = info.Id;
                if (m_solarSystemGuildMappingDict.ContainsKey(id))
                {
                    var entityId = m_mapType == GuildViewHelper.MapType.Guild
                        ? m_solarSystemGuildMappingDict[id].GuildId
                        : m_solarSystemGuildMappingDict[id].AllianceId;

                    var dic = m_mapType == GuildViewHelper.MapType.Guild 
                        ? m_guildOccupyInfoDict 
                        : m_allianceOccupyInfoDict;
                    if (dic.ContainsKey(entityId) && !ret.Contains(dic[entityId]))
                    {
                        ret.Add(dic[entityId]);
                    }
                }
            }
            if (ret.Count > topN)
            {
                ret.Sort((oA, oB) =>
                {
                    return oB.GetOccupySolarSystemCount().CompareTo(oA.GetOccupySolarSystemCount());
                });
                ret.RemoveRange(topN, ret.Count - topN);
            }
            return ret;
        }

        private void SetLogos()
        {
            m_mapArea.Clear();
            var contex = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            var visibleGuildAlliance = GetVisiblePowerfulGuildAlliance(20);
            foreach (var occupyInfo in visibleGuildAlliance)
            {
                var idList = occupyInfo.SelectSolarSystemIdList(id => m_visibleSolarSystems.Any(info => info.Id == id));
                m_mapArea[occupyInfo.m_ownerId] = GuildViewHelper.CalculateAreas(idList);
            }
            int count = 0;
            foreach (var kvp in m_mapArea)
            {
                foreach (var star in kvp.Value)
                {
                    while (m_logoList.Count <= count)
                    {
                        GameObject obj;
                        obj = Instantiate(m_iconTemplate.gameObject);
                        obj.name = m_iconTemplate.name;
                        obj.transform.SetParent(m_iconRoot, false);
                        m_logoList.Add(new GuildLogoDisplay
                        {
                            m_obj = obj,
                            m_trans = obj.transform,
                            m_ctrl = obj.GetComponent<StarMapIconController>()
                        });
                    }
                    m_logoList[count].m_trans.localPosition = star.m_centerPosition;
                    m_logoList[count].m_obj.SetActive(true);
                    m_logoList[count].m_starCount = star.m_starCount;
                    if (m_mapType == GuildViewHelper.MapType.Guild)
                    {
                        var info = contex.GetLBStarMapGuildOccupy().GetStarMapGuildSimpleInfo(kvp.Key);
                        if (info == null)
                        {
                            continue;
                        }
                        var guildLogoInfo = info.m_logoInfo;
                        m_logoList[count].m_ctrl.m_icon.SetLogo(guildLogoInfo, m_resDict, false);
                        m_logoList[count].m_ctrl.m_arrowImg.color = m_logoList[count].m_ctrl.m_icon.m_previewBgImage.color;
                    }
                    else
                    {
                        var info = contex.GetLBStarMapGuildOccupy()
                            .GetStarMapAllianceSimpleInfo(kvp.Key);
                        if (info == null)
                        {
                            continue;
                        }
                        var allianceLogoInfo = info.m_logoInfo;
                        m_logoList[count].m_ctrl.m_icon.SetLogo(allianceLogoInfo, m_resDict, false);
                        m_logoList[count].m_ctrl.m_arrowImg.color = m_logoList[count].m_ctrl.m_icon.m_previewBgImage.color;
                    }
                    count++;
                }
            }
            for (var index = count; index < m_logoList.Count; index++)
            {
                m_logoList[index].m_obj.SetActive(false);
            }
        }

        public void SetAlpha(float alpha)
        {
            m_alpha = alpha;
            foreach (var viewBlock in m_viewBlocks)
            {
                viewBlock.Image.color = new Color(1f, 1f, 1f, alpha);
            }
        }

        public void SetOn(bool isOn)
        {
            if (gameObject.activeSelf != isOn)
                gameObject.SetActive(isOn);
            if (m_iconRoot != null && m_iconRoot.gameObject.activeSelf != isOn)
                m_iconRoot.gameObject.SetActive(isOn);
        }

        public void DoTransform(float scale, Vector2 offset)
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
            m_currScale = scale;
            m_currOffset = offset;
            var locScale = m_currScale * 0.1f * m_mapGlobalScale;
            transform.localScale = Vector3.one * locScale;
            transform.localPosition = -m_currOffset * m_currScale * m_mapGlobalScale;
            bool refreshed = GuildViewHelper.SetMapScale(m_currScale * 0.1f * m_mapGlobalScale);
            if (!m_iconRoot.gameObject.activeSelf)
                m_iconRoot.gameObject.SetActive(true);
            if (scale > 0)
            {
                m_iconRoot.localScale = transform.localScale;
                m_iconRoot.localPosition = transform.localPosition;
                var inv = Vector3.one / m_currScale / 0.1f / m_mapGlobalScale;
                foreach (var ctrl in m_logoList)
                {
                    ctrl.m_trans.localScale = inv;
                    ctrl.m_ctrl.ArrowDisplayed = scale > DisplayArrowScale && ctrl.m_starCount == 1;
                }
                m_iconCanvasGroup.alpha = m_alpha;
            }
            if (refreshed)//放大到块大小改变，除去所有图像
            {
                for (int i = m_viewBlocks.Count - 1; i >= 0; i--)
                {
                    var block = m_viewBlocks[i];
                    Recycle(block);
                }
                VisibleAreaChanged(locScale);
                SetShouldDrawQueue();
            }
            else
            {
                if (VisibleAreaChanged(locScale, Recycle))//去除不再可见图像
                {
                    SetShouldDrawQueue();
                }
            }
        }

        /// <summary>
        /// Should always call delegate when is invisible after call this function
        /// </summary>
        /// <param name="locScale">Scale in local transform function</param>
        /// <param name="onMovedOut">delegate intented calling when a node moved out of visible area</param>
        /// <returns>if is different with current visible area</returns>
        private bool VisibleAreaChanged(float locScale, System.Action<ViewBlock> onMovedOut = null)
        {
            bool res = false;
            float xf = (m_leftBottom.x - transform.localPosition.x) / locScale - GuildViewHelper.LeftBottom.x;
            float xf2 = xf * (1 << GuildViewHelper.ScaleLevel);
            if (Mathf.FloorToInt(xf2 / 128f) != m_visibleMinX)
            {
                m_visibleMinX = Mathf.FloorToInt(xf2 / 128f);
                res = true;
            }
            float xc = (m_rightTop.x - transform.localPosition.x) / locScale - GuildViewHelper.LeftBottom.x;
            float xc2 = xc * (1 << GuildViewHelper.ScaleLevel);
            if (Mathf.CeilToInt(xc2 / 128f) != m_visibleMaxX)
            {
                m_visibleMaxX = Mathf.CeilToInt(xc2 / 128f);
                res = true;
            }
            float yf = (m_leftBottom.y - transform.localPosition.y) / locScale - GuildViewHelper.LeftBottom.y;
            float yf2 = yf * (1 << GuildViewHelper.ScaleLevel);
            if (Mathf.FloorToInt(yf2 / 128f) != m_visibleMinY)
            {
                m_visibleMinY = Mathf.FloorToInt(yf2 / 128f);
                res = true;
            }
            float yc = (m_rightTop.y - transform.localPosition.y) / locScale - GuildViewHelper.LeftBottom.y;
            float yc2 = yc * (1 << GuildViewHelper.ScaleLevel);
            if (Mathf.CeilToInt(yc2 / 128f) != m_visibleMaxY)
            {
                m_visibleMaxY = Mathf.CeilToInt(yc2 / 128f);
                res = true;
            }
            if (res && onMovedOut != null)
            {
                for (int i = m_viewBlocks.Count - 1; i >= 0; i--)
                {
                    var block = m_viewBlocks[i];
                    if (block.X < Math.Max(0, m_visibleMinX)
                        || block.X >= Math.Min(m_visibleMaxX, GuildViewHelper.XBlockCount)
                        || block.Y < Math.Max(0, m_visibleMinY)
                        || block.Y >= Math.Min(m_visibleMaxY, GuildViewHelper.YBlockCount))
                        onMovedOut(block);
                }
            }
            return res;
        }

        private void SetShouldDrawQueue(bool newDataArrived = false)
        {
            for (int x = Math.Max(0, m_visibleMinX); x < Math.Min(m_visibleMaxX, GuildViewHelper.XBlockCount); x++)
            {
                for (int y = Math.Max(0, m_visibleMinY); y < Math.Min(m_visibleMaxY, GuildViewHelper.YBlockCount); y++)
                {
                    var block = FindBlock(x, y);
                    if (block == null || (newDataArrived && block.IsRequestingData))
                    {
                        if (block == null)
                            block = RequestViewBlock();
                        else
                            block.IsRequestingData = false;
                        block.X = x;
                        block.Y = y;
                        block.ScaleLevel = GuildViewHelper.ScaleLevel;
                        GuildViewHelper.SetLocalTransform(block.Transform, x, y);
                        block.Hide();
                        m_viewBlockDrawQueue.Enqueue(block);
                    }
                }
            }
        }

        private void OperateDrawQueue()
        {
            bool finishRequest = false;
            while (m_viewBlockDrawQueue.Count > 0 && !finishRequest)
            {
                var block = m_viewBlockDrawQueue.Dequeue();
                finishRequest =
                    m_viewBlocks.Contains(block)
                    && block.Draw(AddToListener, IsDrawing);
            }
        }

        private bool IsDrawing(int scaleLevel, int x, int y, int version)
        {
            foreach (var context in m_drawListener)
            {
                if (context.m_scaleLevel == scaleLevel && context.m_x == x && context.m_y == y)
                {
                    if (version == 0 || version == context.m_version)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void AddToListener(ColorByteArrayContext context)
        {
            ColorByteArrayContext needAbort = null;
            foreach (var item in m_drawListener)
            {
                if (item.m_scaleLevel == context.m_scaleLevel && item.m_x == context.m_x &&
                    item.m_y == context.m_y)
                {
                    if (context.m_version != 0 && item.m_version != context.m_version && item.m_drawThread.IsAlive)
                    {
                        item.m_drawThread.Join();
                        m_loadingThread.Remove(item.m_drawThread);
                        needAbort = item;
                    }
                    else
                    {
                        context.Release();
                        return;
                    }
                }
            }
            if (needAbort != null)
            {
                needAbort.Release();
                m_drawListener.Remove(needAbort);
            }
            m_drawListener.Add(context);
            var thread = new System.Threading.Thread(() => GuildViewHelper.Calculate(context))
            {
                Priority = ThreadPriority.Lowest
            };
            context.m_drawThread = thread;
            m_loadingThread.Add(thread);
            thread.Start();
        }

        public void Update()
        {
            OperateDrawQueue();
            for (var i = m_loadingThread.Count - 1; i >= 0; i--)
            {
                var thread = m_loadingThread[i];
                if (!thread.IsAlive)
                    m_loadingThread.RemoveAt(i);
            }
            if (m_drawListener.Count > 0)
            {
                int index = -1;
                for (int i = 0; i < m_drawListener.Count; i++)
                {
                    var context = m_drawListener[i];
                    if (context.m_isComplete)
                    {
                        index = i;
                        break;
                    }
                }
                if (index >= 0)
                {
                    var context = m_drawListener[index];
                    if (GuildViewHelper.ScaleLevel == context.m_scaleLevel)
                    {
                        var block = FindBlock(context.m_x, context.m_y);
                        if (block != null)
                        {
                            block.Texture.LoadRawTextureData(context.m_byteArray);
                            block.Texture.Apply();
                            block.GameObject.name = $"{block.X} {block.Y}";
                            block.Show();
                        }
                    }
                    GuildViewHelper.SaveImageData(context, m_mapType);
                    GuildViewHelper.SaveVersion(context.m_version, context.m_scaleLevel, context.m_x, context.m_y);
                    m_drawListener.RemoveAt(index);
                }
            }
        }

        private void FindNotCalculatedDataAndTryStart()
        {
            var scaleLevel = 0;
            var x = 0;
            var y = 0;
            var version = 0;
            if (GuildViewHelper.TryGetUncalculatedBlock(ref scaleLevel, ref x, ref y, ref version))
            {
                if (!IsDrawing(scaleLevel, x, y, version))
                {
                    var context = new ColorByteArrayContext
                    {
                        m_isComplete = false,
                        m_scaleLevel = scaleLevel,
                        m_x = x,
                        m_y = y,
                        m_version = version
                    };
                    context.Init();
                    AddToListener(context);
                }
            }
            else
            {
                GuildViewHelper.SetPictureGenCompleted();
            }
        }

        public ViewBlock FindBlock(int x, int y)
        {
            foreach (var block in m_viewBlocks)
            {
                if (block.X == x && block.Y == y)
                {
                    return block;
                }
            }
            return null;
        }

        private int m_visibleMinX;
        private int m_visibleMaxX;
        private int m_visibleMinY;
        private int m_visibleMaxY;

        public ViewBlock RequestViewBlock()
        {
            ViewBlock viewBlock;
            if (m_viewBlockPool.Count > 0)
            {
                viewBlock = m_viewBlockPool.Pop();
                viewBlock.Image.color = new Color(1f, 1f, 1f, m_alpha);
                viewBlock.GameObject.SetActive(true);
                m_viewBlocks.Add(viewBlock);
                return viewBlock;
            }

            var tmpObj = Instantiate(m_blockTemplate.gameObject);
            tmpObj.name = m_blockTemplate.name;
            tmpObj.transform.SetParent(m_blockTemplate.transform.parent, false);
            var newBlock = new ViewBlock(tmpObj.GetComponent<RawImage>());
            newBlock.Image.color = new Color(1f, 1f, 1f, m_alpha);
            viewBlock = newBlock;
            m_viewBlocks.Add(viewBlock);
            return viewBlock;
        }

        public void Recycle(ViewBlock block)
        {
            block.GameObject.SetActive(false);
            m_viewBlocks.Remove(block);
            m_viewBlockPool.Push(block);
        }

        public void Terminate()
        {
            m_viewBlockDrawQueue.Clear();
            if (m_loadingThread != null)
            {
                for (var i = m_loadingThread.Count - 1; i >= 0; i--)
                {
                    var thread = m_loadingThread[i];
                    thread.Abort();
                    m_loadingThread.RemoveAt(i);
                }
            }
            foreach (var listener in m_drawListener)
            {
                listener.Release();
            }
            m_drawListener.Clear();
            for (var i = m_viewBlocks.Count - 1; i >= 0; i--)
            {
                if (m_viewBlocks[i].Image != m_blockTemplate)
                {
                    Destroy(m_viewBlocks[i].GameObject);
                    m_viewBlocks.RemoveAt(i);
                }
            }
            while (m_viewBlockPool.Count > 0)
            {
                var block = m_viewBlockPool.Pop();
                if (block.Image == m_blockTemplate)
                {
                    m_viewBlocks.Add(block);
                }
                else
                {
                    Destroy(block.GameObject);
                }
            }
            ByteArrayFactory.Instance.DestroyPool();
            GC.Collect();
        }
    }

    public class GuildLogoDisplay
    {
        public GameObject m_obj;
        public Transform m_trans;
        public StarMapIconController m_ctrl;
        public int m_starCount;
    }
}

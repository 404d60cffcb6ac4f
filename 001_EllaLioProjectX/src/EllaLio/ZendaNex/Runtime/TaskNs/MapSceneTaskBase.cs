/*
 * Runs a map scene task through update pipelines that load its scene layers and its dynamically
 * loaded assets, then refresh its view. A pipeline starts from OnStart or from the wait queue in
 * OnTick and goes through StartUpdatePipeLine. It finishes in one of two ways: at once when
 * nothing needs loading, or when both loading counters on its context reach zero, which leads to
 * OnLoadAllResCompleted, StartUpdateView and ReleasePipeLineCtx. Only the default context loads
 * layers and pushes the main layer, and while it runs, further requests are queued and drained on
 * later ticks. Loaded assets sit in a path-keyed cache with a reference count and a lock count.
 * They are handed out through IDynamicAssetProvider and pruned in two timed passes by
 * TickDynamicResCache.
 */
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.Utils;
using System;
using System.Collections.Generic;

using Debug = UnityEngine.Debug;

namespace EllaLio.ZendaNex.Runtime.TaskNs
{
    /// <summary>
    /// 地图场景的Task实现基类
    /// </summary>
    public class MapSceneTaskBase : Task, IDynamicAssetProvider
    {
        /// <summary>
        /// pipeline上下文
        /// </summary>
        protected MapSceneUpdatePipeLineCtxBase m_pipeCtxDefault;

        /// <summary>
        /// 缓存当前正在运行的pipeLine
        /// </summary>
        protected List<MapSceneUpdatePipeLineCtxBase> m_runingPipeLineCtxList;

        /// <summary>
        /// 缓存未使用，但是可以被分配的pipeLine 
        /// </summary>
        protected List<MapSceneUpdatePipeLineCtxBase> m_unusingPipeLineCtxList;

        /// <summary>
        /// 缓存正在等待的Pipeline
        /// </summary>
        protected List<MapSceneUpdatePipeLineCtxBase> m_pipeLineWait2Start;

        /// <summary>
        /// Layer的层级数组
        /// </summary>
        protected SceneLayerBase[] m_layerArray;

        /// <summary>
        /// 动态加载的资源的缓存
        /// </summary>
        protected Dictionary<string, DynamicResCacheItem> m_dynamicResCacheDict;

        /// <summary>
        /// 等待释放的资源
        /// </summary>
        protected List<string> m_wait2ReleaseResList;

        /// <summary>
        /// 小协程帮助类
        /// </summary>
        protected TinyCorutineHelper m_corutineHelper;
        /// <summary>
        /// 动态资源卸载间隔
        /// </summary>
        private int m_unloadDynamicResTimeInterval;

        /// <summary>
        /// 动态资源下次卸载时间
        /// </summary>
        private DateTime m_nextUnLoadDynamicResTime;

        /// <summary>
        /// Cache entry for one asset path. m_res stays null until a load fills it, m_ref counts
        /// holders given the asset by AllocDynamicAsset, m_lockRef counts pipeline locks, and
        /// m_waitForRelease marks the entry for removal on a later timed pass of
        /// TickDynamicResCache.
        /// </summary>
        public class DynamicResCacheItem
        {
            /// <summary>
            /// 资源
            /// </summary>
            public UnityEngine.Object m_res;
            /// <summary>
            /// 引用计数
            /// </summary>
            public uint m_ref;
            /// <summary>
            /// 等待释放
            /// </summary>
            public bool m_waitForRelease;

            /// <summary>
            /// 锁引用计数(用于被其它接口引用，让它不能被释放)
            /// </summary>
            public int m_lockRef;

            /// <summary>
            /// Starts with no asset, zero references, zero locks and no release mark.
            /// </summary>
            public DynamicResCacheItem()
            {
                
            }

            /// <summary>
            /// Adds or removes one lock. Any positive count blocks release, so each lock must be
            /// paired with one unlock.
            /// </summary>
            public void Lock(bool isLock)
            {
                if (isLock)
                {
                    m_lockRef++;
                }
                else
                {
                    m_lockRef--;
                }

                // Clamps at zero so an extra unlock cannot leave a negative count. For example, 0
                // unlocked becomes -1 and then 0, and a single later lock makes the entry locked
                // again.
                m_lockRef = m_lockRef < 0 ? 0 : m_lockRef;
            }

            public bool IsLocked()
            {
                return m_lockRef > 0;
            }
        }

        /// <summary>
        /// Describes one layer to create during static loading. LayerDescArray supplies these, and
        /// the layer for index 0 becomes the main layer.
        /// </summary>
        public struct LayerDesc
        {
            /// <summary>
            /// layer名字
            /// </summary>
            public string m_layerName;
            /// <summary>
            /// layer资源路径
            /// </summary>
            public string m_layerResPath;
            /// <summary>
            /// Picks UISceneLayer instead of ThreeDSceneLayer, unless the path ends in ".unity",
            /// which yields UnitySceneLayer whatever this flag says.
            /// </summary>
            public bool m_isUILayer;
        }

        public MapSceneTaskBase(string name) : base(name)
        {
            m_runingPipeLineCtxList = new List<MapSceneUpdatePipeLineCtxBase>();
            m_unusingPipeLineCtxList = new List<MapSceneUpdatePipeLineCtxBase>();
            m_pipeLineWait2Start = new List<MapSceneUpdatePipeLineCtxBase>();
            m_dynamicResCacheDict = new Dictionary<string, DynamicResCacheItem>();
            m_wait2ReleaseResList = new List<string>();
            m_corutineHelper = new TinyCorutineHelper();
            // The interval is in seconds, since TickDynamicResCache passes it to AddSeconds.
            m_unloadDynamicResTimeInterval = 1;

            // InitPipeCtxDefault is virtual and is called from this base constructor, so an
            // override runs before the derived constructor body and must not rely on state that
            // body sets.
            InitPipeCtxDefault();
        }

        /// <summary>
        /// 初始化默认的管线上下文
        /// </summary>
        protected virtual void InitPipeCtxDefault()
        {
            // Subclasses override this to supply a derived context type. The field must be
            // non-null, because StartUpdatePipeLine and OnTick read it without a check.
            m_pipeCtxDefault = new MapSceneUpdatePipeLineCtxBase();
        }

        protected override bool OnStart(object param, Action<bool> onPipelineEnd)
        {
            // The start parameter and the end callback are not used here. Starting succeeds when
            // the default pipeline either starts or is queued.
            return StartUpdatePipeLine();
        }

        protected override void OnStop()
        {
            Debug.Log("MapSceneTaskBase::OnStop::" + Name);
            // Stopping frees every created layer and empties the asset cache.
            ClearAllContextAndRes();
        }

        protected override void OnPause()
        {
            // Pausing pops every layer off the scene stack before the subclass pause cleanup runs.
            // The layers stay in m_layerArray.
            HideAllView();
            ClearContextOnPause();
        }

        /// <summary>
        /// 开始更新Pipeline
        /// </summary>
        protected virtual bool StartUpdatePipeLine(MapSceneUpdatePipeLineCtxBase pipeCtx = null)
        {
            // Only the running state of the default context gates new pipelines. While it is busy,
            // the request is queued for OnTick and reported as success; a null request stands for
            // the default context.
            if (m_pipeCtxDefault.IsRunning())
            {
                m_pipeLineWait2Start.Add(pipeCtx);
                return true;
            }

            // null selects the default context, which is also the only one allowed to load static
            // layers.
            pipeCtx = pipeCtx == null ? m_pipeCtxDefault : pipeCtx;

            // This fails on a null context or when the context's own Start returns false, and then
            // nothing is loaded.
            if (!StartPipeLineCtx(pipeCtx))
            {
                Debug.LogError(string.Format("StartPipeLineCtx fail maybe is already runing ctx={0}", pipeCtx));
                return false;
            }

            // The data cache is refreshed first, so the collect and preprocess hooks below run
            // after it.
            if (IsNeedUpdateDataCache(pipeCtx))
            {
                UpdateDataCache(pipeCtx);
            }

            // Static layers load only for the default context, and only when no main layer exists
            // yet.
            var needLoadStaticRes = pipeCtx == m_pipeCtxDefault ? IsNeedLoadStaticRes() : false;
            var needLoadDynamicRes = false;
            List<string> dynamicResPathList = null;
            
            if (IsNeedCollectAllDynamicResForLoad(pipeCtx))
            {
                dynamicResPathList = CollectAllDynamicResForLoad(pipeCtx);
                // A null or empty list counts as nothing to load.
                needLoadDynamicRes = dynamicResPathList != null && 0 != dynamicResPathList.Count;
            }

            // Preprocessing runs whether or not any load follows.
            PreProcessBeforeResLoad(pipeCtx);

            // When nothing needs loading, the view is updated at once, and the context is
            // released without passing through OnLoadAllResCompleted.
            if (needLoadStaticRes || needLoadDynamicRes)
            {
                // Both loads can run at the same time. Each one decrements its own counter, and
                // whichever callback brings both counters to zero finishes the pipeline.
                if (needLoadStaticRes)
                {
                    StartLoadStaticRes(pipeCtx);
                }
                if (needLoadDynamicRes)
                {
                    StartLoadDynamicRes(dynamicResPathList, pipeCtx);
                }
            }
            else
            {
                
                StartUpdateView(pipeCtx);
                ReleasePipeLineCtx(pipeCtx);
            }

            // True means the pipeline started, not that it finished; completion arrives through
            // the load callbacks.
            return true;
        }

        /// <summary>
        /// 分配一个PipeLine上下文
        /// </summary>
        /// <returns></returns>
        protected virtual MapSceneUpdatePipeLineCtxBase AllocPipeLineCtx()
        {
            // Reuses the first pooled context if there is one, otherwise builds a new one through
            // CreatePipeLineCtx. The caller holds it until ReleasePipeLineCtx puts it back in the
            // pool.
            MapSceneUpdatePipeLineCtxBase pipeLineCtx = null;
            if (m_unusingPipeLineCtxList.Count != 0)
            {
                pipeLineCtx = m_unusingPipeLineCtxList[0];
                m_unusingPipeLineCtxList.Remove(pipeLineCtx);
            }
            else
            {
                pipeLineCtx = CreatePipeLineCtx();
            }

            return pipeLineCtx;
        }

        protected virtual MapSceneUpdatePipeLineCtxBase CreatePipeLineCtx()
        {
            // Override this to pool a derived context type.
            return new MapSceneUpdatePipeLineCtxBase();
        }

        /// <summary>
        /// 开启一个PipeLine上下文
        /// </summary>
        /// <param name="pipeCtx"></param>
        protected virtual bool StartPipeLineCtx(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            if (pipeCtx == null || !pipeCtx.Start())
            {
                return false;
            }

            // The running list tracks contexts between start and release.
            m_runingPipeLineCtxList.Add(pipeCtx);
            return true;
        }

        /// <summary>
        /// 释放一个允许结束的PipeLine上下文
        /// </summary>
        /// <param name="pipeCtx"></param>
        protected virtual void ReleasePipeLineCtx(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            // The context is cleared before it leaves the running list and goes back to the pool.
            pipeCtx.Clear();
            m_runingPipeLineCtxList.Remove(pipeCtx);

            // The default context is kept in its own field and is never pooled, so
            // AllocPipeLineCtx cannot hand it out.
            if (pipeCtx != m_pipeCtxDefault)
            {
                m_unusingPipeLineCtxList.Add(pipeCtx);
            }
        }

        /// <summary>
        /// 是否需要更新数据缓存
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsNeedUpdateDataCache(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            // Default is false; a subclass overrides this to turn on UpdateDataCache.
            return false;
        }

        /// <summary>
        /// 更新数据缓存
        /// </summary>
        protected virtual void UpdateDataCache(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
        }

        /// <summary>
        /// 加载资源之前对其它资源之预处理
        /// </summary>
        protected virtual void PreProcessBeforeResLoad(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
        }

        #region Load

        /// <summary>
        /// 是否需要加载静态资源
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsNeedLoadStaticRes()
        {
            // True when m_layerArray is null or empty, or when slot 0 is null. That is the case
            // before the first static load, or after the first descriptor's layer failed to load.
            return m_mainLayer == null;
        }

        /// <summary>
        /// 开始加载静态资源
        /// 静态资源：是指供该场景通用的资源，调入时机是在切换到该场景的时候
        /// </summary>
        protected virtual void StartLoadStaticRes(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            var layerDescArray = LayerDescArray;
            // Missing descriptors throw after logging, before any layer or counter is touched.
            if (layerDescArray == null || layerDescArray.Length <= 0)
            {
                Debug.LogError(string.Format("StartLoadStaticRes fail LayerDescArray size error"));
                throw new System.Exception(string.Format("StartLoadStaticRes fail LayerDescArray size error"));
            }

            // A new array replaces any earlier one. Slots fill as callbacks arrive, which need not
            // follow descriptor order.
            m_layerArray = new SceneLayerBase[layerDescArray.Length];

            // The counter starts at the descriptor count, and each layer callback, success or
            // failure, subtracts one. For example, with three descriptors it goes 3, 2, 1, 0, and
            // only the callback that reaches 0 can complete the pipeline, provided no dynamic load
            // is still outstanding.
            pipeCtx.m_loadingStaticResCorutineCount = layerDescArray.Length;

            for (var i = 0; i < layerDescArray.Length; i++)
            {
                // 创建Layer
                var layerName = layerDescArray[i].m_layerName;
                var layerResPath = layerDescArray[i].m_layerResPath;
                var isUILayer = layerDescArray[i].m_isUILayer;
                // A per-iteration copy of i is captured because one for-loop variable is shared by
                // every closure created in the loop. With i itself, each callback would see the
                // final value.
                var myIndex = i;

                Type layerType = null;
                // The extension is checked first, so a ".unity" path becomes a UnitySceneLayer
                // even when m_isUILayer is set.
                if (layerResPath.EndsWith(".unity"))
                {
                    layerType = typeof(UnitySceneLayer);
                }
                else if (!isUILayer)
                {
                    layerType = typeof(ThreeDSceneLayer);
                }
                else
                {
                    layerType = typeof(UISceneLayer);
                }

                SceneManager.Instance.CreateLayer(layerType, layerName, layerResPath,
                    (layer) =>
                    {
                        // A failed layer leaves its slot empty but still counts as finished, so
                        // this context can reach the completed state.
                        if (null == layer)
                        {
                            Debug.LogError(string.Format("Load Layer fail task={0} layer={1}", "" + this, layerName));
                            pipeCtx.m_loadingStaticResCorutineCount--;
                            OnLoadStaticResCompleted(pipeCtx);
                            return;
                        }

                        // The layer is stored by descriptor index, so slot 0 always holds the
                        // first descriptor's layer, which m_mainLayer returns.
                        m_layerArray[myIndex] = layer;
                        pipeCtx.m_loadingStaticResCorutineCount--;
                        OnLoadStaticResCompleted(pipeCtx);
                    }, false);
            }
        }

        /// <summary>
        /// 当加载静态资源完成之后小帮手回调
        /// 静态资源：是指供该场景通用的资源，调入时机是在切换到该场景的时候
        /// </summary>
        protected virtual void OnLoadStaticResCompleted(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            // Called once per finished layer; it acts only when both counters are zero.
            if (IsLoadAllResCompleted(pipeCtx))
            {
                // If the task stopped while layers were loading, everything is freed instead of
                // building the view.
                if (State == TaskState.Stopped)
                {
                    Debug.Log("MapSceneTaskBase::StartUpdatePipeLine::OnLoadStaticResCompleted TaskState == Stopped, Name: " + Name);
                    ClearAllContextAndRes();
                    return;
                }

                OnLoadAllResCompleted(pipeCtx);
            }
        }
        /// <summary>
        /// 是否需要收集动态资源
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsNeedCollectAllDynamicResForLoad(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            // Default is false, so no dynamic assets are collected unless a subclass overrides
            // this.
            return false;
        }

        /// <summary>
        /// 收集所有需要的动态资源
        /// 动态资源：是指只有该场景会用到的资源，调入时机是在进入场景之前
        /// </summary>
        /// <returns></returns>
        protected virtual List<string> CollectAllDynamicResForLoad(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            // Subclasses return the asset paths this context needs. Duplicates are allowed and are
            // loaded once.
            return null;
        }

        /// <summary>
        /// 开始加载一堆需要Load的动态资源
        /// 动态资源：是指只有该场景会用到的资源，调入时机是在进入场景之前
        /// </summary>
        /// <param name="resPathList">需要Load的动态资源列表</param>
        /// <param name="pipeCtx"></param>
        protected void StartLoadDynamicRes(List<string> resPathList, MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            // add to dynamcicRes cache  
            pipeCtx.m_dynamicResList = resPathList;
            // Every requested path gets a cache entry first, empty if it is new, so the locks
            // below and the fill in OnLoadDynamicResCompleted can find it.
            foreach (var path in resPathList)
            {
                DynamicResCacheItem item = null;
                if(!m_dynamicResCacheDict.TryGetValue(path, out item))
                {
                    item = new DynamicResCacheItem();
                    m_dynamicResCacheDict.Add(path, item);
                }
            }

            // Locked entries are skipped by TickDynamicResCache, so these cannot be pruned while
            // they load. A path listed twice is locked twice.
            LockDynamicResList(pipeCtx);

            // 计算出实际需要的资源
            var reallyNeedLoadDynamicResList = CalculateDynamicResReallyNeedLoad(resPathList);

            // Every path now has an entry, so only paths whose asset is still null remain. When
            // all of them are already cached, completion is signalled at once with no dictionary.
            if (null == reallyNeedLoadDynamicResList || 0 == reallyNeedLoadDynamicResList.Count)
            {
                OnLoadDynamicResCompleted(null, pipeCtx);
                return;
            }

            var resDict = new Dictionary<string, UnityEngine.Object>();
            // One counter step covers the whole batch, however many paths it holds.
            pipeCtx.m_loadingDynamicResCorutineCount++;

            // The paths are passed as a set, so duplicates load once. The callback reads resDict
            // and copies its assets into the cache.
            ResourceManager.Instance.StartLoadAssetsCorutine(reallyNeedLoadDynamicResList, resDict,
                () =>
                {
                    pipeCtx.m_loadingDynamicResCorutineCount--;
                    OnLoadDynamicResCompleted(resDict, pipeCtx);
                }, true);
        }

        /// <summary>
        /// 计算动态资源实际需要加载的资源
        /// 规则是：
        /// 如果该动态资源在dynamicCache中不存在，或者对应的res为null表示该路径对应的资源没有加载过
        /// </summary>
        /// <param name="resPathList"></param>
        /// <returns></returns>
        protected HashSet<string> CalculateDynamicResReallyNeedLoad(List<string> resPathList)
        {
            // A HashSet drops duplicate paths. For example, ["a","b","a"] with "b" already loaded
            // yields {"a"}.
            var reallyNeedLoadResSet = new HashSet<string>();
            for (var i = 0; i < resPathList.Count; i++)
            {
                var resPath = resPathList[i];
                DynamicResCacheItem cacheItem = null;
                if (!m_dynamicResCacheDict.TryGetValue(resPath, out cacheItem))
                {
                    reallyNeedLoadResSet.Add(resPath);
                }
                else if (cacheItem != null && cacheItem.m_res == null)
                {
                    reallyNeedLoadResSet.Add(resPath);
                }
            }

            return reallyNeedLoadResSet;
        }

        /// <summary>
        /// 当加载动态资源完成的小帮手回调
        /// 动态资源：是指只有该场景会用到的资源，调入时机是在进入场景之前
        /// </summary>
        /// <param name="resDict"></param>
        protected virtual void OnLoadDynamicResCompleted(Dictionary<string, UnityEngine.Object> resDict, MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            // resDict is null when nothing needed loading. Null values are skipped, which leaves
            // those entries empty, so a later pipeline that asks for them loads them again.
            if (null != resDict && 0 != resDict.Count)
            {
                foreach (var item in resDict)
                {
                    if (item.Value != null)
                    {
                        DynamicResCacheItem cacheItem = null;
                        // An unknown key is logged and ignored, because an entry must exist to
                        // hold the asset.
                        if(!m_dynamicResCacheDict.TryGetValue(item.Key, out cacheItem))
                        {
                            Debug.Log(string.Format("MapScene::OnLoadDynamicResCompleted warning item.Key:{0} is not in dict", item.Key));
                        }
                        if (null != cacheItem)
                        {
                            cacheItem.m_res = item.Value;
                        }
                    }
                }
            }

            // Uses the same completion check and stopped-task handling as the static path, so
            // whichever load finishes last moves the pipeline on.
            if (IsLoadAllResCompleted(pipeCtx))
            {
                if (State == TaskState.Stopped)
                {
                    Debug.Log("MapSceneTaskBase::StartUpdatePipeLine::OnLoadDynamicResCompleted TaskState == Stopped, Name: " + Name);
                    ClearAllContextAndRes();
                    return;
                }
                OnLoadAllResCompleted(pipeCtx);
            }
        }

        /// <summary>
        /// 是否所有的资源都已经Load完成
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsLoadAllResCompleted(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            // Both counters are zero only after every load that was started has called back.
            return pipeCtx.m_loadingStaticResCorutineCount == 0 &&
                   pipeCtx.m_loadingDynamicResCorutineCount == 0;
        }

        /// <summary>
        /// 当加载所有资源完成的小帮手回调
        /// </summary>
        protected virtual void OnLoadAllResCompleted(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            Debug.Log("MapSceneTaskBase::OnLoadAllResCompleted::" + Name);


            // Only the default context, which creates the layers, pushes the main layer.
            if (pipeCtx == m_pipeCtxDefault)
            {
                InitLayerStateOnLoadAllResCompleted(pipeCtx);
            }

            // The view updates before the context is released and cleared.
            StartUpdateView(pipeCtx);

            ReleasePipeLineCtx(pipeCtx);
        }

        /// <summary>
        /// 初始化相关Layer状态
        /// </summary>
        protected virtual void InitLayerStateOnLoadAllResCompleted(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            // The main layer is pushed only when it exists and is not already in the stack, so
            // repeated default pipelines do not push it twice.
            if (m_mainLayer != null && m_mainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_mainLayer);
            }
        }
        #endregion

        #region View

        /// <summary>
        /// 开始更新View
        /// </summary>
        protected virtual void StartUpdateView(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            UpdateView(pipeCtx);
            PostUpdateView(pipeCtx);
        }

        /// <summary>
        /// 更新View
        /// </summary>
        protected virtual void UpdateView(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            // When the context has no update action, this step does nothing.
            if (pipeCtx.m_updateViewAction != null)
            {
                pipeCtx.m_updateViewAction();
            }
        }

        /// <summary>
        /// PostUpdateView
        /// </summary>
        protected virtual void PostUpdateView(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {

        }

        /// <summary>
        /// 隐藏Layer
        /// </summary>
        protected virtual void HideAllView()
        {
            // There is nothing to pop before static loading has created layers.
            if (m_layerArray == null || m_layerArray.Length == 0)
            {
                return;
            }

            foreach (var layer in m_layerArray)
            {
                // Every layer is popped, not only the main one.
                SceneManager.Instance.PopLayer(layer);
            }
        }
        #endregion

        #region 释放资源和Context

        /// <summary>
        /// 当Stopped的时候，清理所有的Context资源 ，这些资源不会再被需要
        /// </summary>
        protected virtual void ClearAllContextAndRes()
        {
            if (null != m_layerArray)
            {
                foreach (var layer in m_layerArray)
                {
                    SceneManager.Instance.FreeLayer(layer);
                }
            }

            // Clearing drops every cache entry, whatever its locks or references.
            m_dynamicResCacheDict.Clear();
            
        }

        /// <summary>
        /// 当Pause的时候，清理现有Context 下次进入要重新创建这些Context资源
        /// </summary>
        protected virtual void ClearContextOnPause()
        {
            
        }
        #endregion

        protected override void OnTick()
        {
            // Pruning is called every tick but acts only once per interval.
            TickDynamicResCache();
            if(!m_pipeCtxDefault.IsRunning())
            {
                // Queued requests start one at a time until the default context becomes busy
                // again. For example, a request that makes the default context load layers stops
                // the drain, and the rest wait for a later tick.
                while(m_pipeLineWait2Start.Count != 0 && !m_pipeCtxDefault.IsRunning())
                {
                    var pipeCtx = m_pipeLineWait2Start[0];
                    StartUpdatePipeLine(pipeCtx);
                    // The default context was idle, so StartUpdatePipeLine did not queue this
                    // request again, and removing it once is correct.
                    m_pipeLineWait2Start.Remove(pipeCtx);
                }
            }
            // The coroutine helper ticks last, after this tick's pipelines have started.
            m_corutineHelper.Tick();
        }


        #region 动态资源缓存和释放接口

        /// <summary>
        /// 释放动态加载资源的缓存资源
        /// </summary>
        /// <param name="path"></param>
        protected void ReleaseDynamicResCache(string path)
        {
            DynamicResCacheItem item = null;
            if (m_dynamicResCacheDict.TryGetValue(path, out item))
            {
                // Lowers the holder count. The entry is marked only when no holder and no lock
                // remain, and the actual removal waits for the next timed pass of
                // TickDynamicResCache.
                item.m_ref--;
                if(item.m_ref <= 0 && !item.IsLocked())
                {
                    item.m_waitForRelease = true;
                }
            }
        }

        /// <summary>
        /// 锁上DynamicResList中所有的资源
        /// </summary>
        /// <param name="ctx"></param>
        protected void LockDynamicResList(MapSceneUpdatePipeLineCtxBase ctx)
        {
            // A context without an asset list locks nothing.
            if(null == ctx || null == ctx.m_dynamicResList)
            {
                return;
            }

            foreach(var resPath in ctx.m_dynamicResList)
            {
                LockDynamicResCache(resPath);
            }
        }

        /// <summary>
        /// 解锁DynamicResList中所有的资源
        /// </summary>
        /// <param name="ctx"></param>
        protected void UnlockDynamicResList(MapSceneUpdatePipeLineCtxBase ctx)
        {
            if (null == ctx || null == ctx.m_dynamicResList)
            {
                return;
            }

            // For the same list, this unlocks each path as many times as LockDynamicResList locked
            // it.
            foreach (var resPath in ctx.m_dynamicResList)
            {
                UnlockDynamicResCache(resPath);
            }
        }

        /// <summary>
        /// 锁住动态加载资源
        /// </summary>
        /// <param name="path"></param>
        protected void LockDynamicResCache(string path)
        {
            DynamicResCacheItem item = null;
            if (m_dynamicResCacheDict.TryGetValue(path, out item))
            {
                item.Lock(true);
                Debug.Log(string.Format("MapSceneTaskBase::LockDynamicResCache path:{0}, lockRef:{1} ", path, item.m_lockRef));
            }
        }

        /// <summary>
        /// 解锁住动态加载资源
        /// </summary>
        /// <param name="path"></param>
        protected void UnlockDynamicResCache(string path)
        {
            DynamicResCacheItem item = null;
            if (m_dynamicResCacheDict.TryGetValue(path, out item))
            {
                item.Lock(false);
                // The last unlock of an entry with no holders marks it, so the next timed pass
                // removes it.
                if (!item.IsLocked() && item.m_ref <= 0)
                {
                    item.m_waitForRelease = true;
                }
                Debug.Log(string.Format("MapSceneTaskBase::UnlockDynamicResCache path:{0}, lockRef:{1} ", path, item.m_lockRef));
            }
        }

        /// <summary>
        /// 解锁住所有动态加载资源
        /// </summary>
        protected void UnlockAllDynamicResCache()
        {
            foreach (var item in this.m_dynamicResCacheDict)
            {
                // This removes one lock from every entry, so entries holding several locks stay
                // locked. Marking here ignores the remaining locks, but pruning still skips locked
                // entries.
                item.Value.Lock(false);
                if (item.Value.m_ref <= 0)
                {
                    item.Value.m_waitForRelease = true;
                }
            }
        }

        /// <summary>
        /// 释放动态在缓存中的资源
        /// </summary>
        protected void TickDynamicResCache()
        {
            // default(DateTime) is DateTime.MinValue, so the first call passes at once.
            if(m_nextUnLoadDynamicResTime <= Timer.m_currTime)
            {
                // The next pass is scheduled from the current time, not from the previous due
                // time.
                m_nextUnLoadDynamicResTime = Timer.m_currTime.AddSeconds(m_unloadDynamicResTimeInterval);
                foreach (var item in this.m_dynamicResCacheDict)
                {
                    // Release takes two passes. An unlocked entry with no holders is marked on one
                    // pass and removed on the next, unless AllocDynamicAsset clears the mark
                    // first. For example, with a 1 second interval, a loaded entry that was never
                    // handed out is marked at one pass and removed about a second later. An entry
                    // already marked by ReleaseDynamicResCache goes at the next pass.
                    if(item.Value.m_waitForRelease && !item.Value.IsLocked())
                    {
                        m_wait2ReleaseResList.Add(item.Key);
                    }
                    else if (item.Value.m_ref <= 0 && !item.Value.IsLocked())
                    {
                        item.Value.m_waitForRelease = true;
                    }
                }

                // Removal happens in a second loop because a Dictionary cannot be modified while
                // it is being enumerated.
                foreach (var path in m_wait2ReleaseResList)
                {
                    Debug.Log(string.Format("  MapSceneTaskBase::TickDynamicResCache:  remove item:{0}", path));
                    // This only drops the cache entry; no unload call is made here.
                    this.m_dynamicResCacheDict.Remove(path);
                }
                m_wait2ReleaseResList.Clear();
            }
        }
        #endregion

        #region IDynamicAssetProvider
        UnityEngine.Object IDynamicAssetProvider.AllocDynamicAsset(string name)
        {
            DynamicResCacheItem item = null;
            if (m_dynamicResCacheDict.TryGetValue(name, out item))
            {
                // The count rises even when the asset is not loaded yet and null is returned. Each
                // call is balanced by one ReleaseDynamicAsset.
                item.m_ref ++;
                // A new holder cancels any pending removal.
                item.m_waitForRelease = false;
                return item.m_res;
            }
            return null;
        }

        T IDynamicAssetProvider.AllocDynamicAsset<T>(string name)
        {
            DynamicResCacheItem item = null;
            if (!string.IsNullOrEmpty(name) && m_dynamicResCacheDict.TryGetValue(name, out item))
            {
                // The count rises only when the cast succeeds, so a wrong type returns null
                // without taking a reference.
                T t = item.m_res as T;
                if (t != null)
                {
                    item.m_ref++;
                    item.m_waitForRelease = false;
                }
                return t;
            }
            return null;
        }

        void IDynamicAssetProvider.ReleaseDynamicAsset(string name)
        {
            // Drops one reference. Removal, if due, happens later in TickDynamicResCache.
            ReleaseDynamicResCache(name);
        }

        bool IDynamicAssetProvider.CheckAsset(string name)
        {
            DynamicResCacheItem item = null;
            if (m_dynamicResCacheDict.TryGetValue(name, out item))
            {
                // True only when the entry exists and its asset has been loaded; an entry still
                // waiting for its load returns false.
                return item.m_res != null;
            }
            return false;
        }

        #endregion
        /// <summary>
        /// 主地图场景的主Layer
        /// </summary>
        protected SceneLayerBase m_mainLayer
        {
            get
            {
                // Slot 0 holds the first descriptor's layer. It is null before static loading, or
                // when that layer failed to load.
                return m_layerArray == null || m_layerArray.Length == 0 ? null : m_layerArray[0];
            }
        }

        /// <summary>
        /// Layer描述数组，由子类提供
        /// </summary>
        protected virtual LayerDesc[] LayerDescArray {
            get
            { 
                // The base returns null, so a subclass that loads static layers must override
                // this, or StartLoadStaticRes throws.
                return null;
            }
        }
    }
}

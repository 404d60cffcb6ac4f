/*
 * Runs a UI task through an update pipeline. Each start, resume or new intent goes through
 * StartUpdatePipeLine, which sets the mode, may refresh the data cache, loads the static layers
 * and dynamic assets, and then updates the view. When the view is done it reports the result,
 * reopens input and starts the next queued request. Requests that arrive while a run is active or
 * held by a redirect go into m_piplineQueue, and PostUpdateView takes one of them each time a run
 * ends. m_currPipeLineCtx holds the per-run flags and callback; it is cleared when the view update
 * ends or the task pauses. Alongside the pipeline the class tracks view effects that keep a run
 * open, keeps a time-ordered list of delayed actions for OnTick, and holds the layer and
 * controller descriptors the loading reads.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.Utils;
using UnityEngine;

using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;

namespace EllaLio.ZendaNex.Runtime.UI
{
    public partial class UITaskBase : Task
    {
        /// <summary>
        /// Null until RegisterModesDefine runs; after that, element 0 is the default mode and
        /// SetCurrentMode accepts only the names in this list. While it is null, SetCurrentMode
        /// accepts any mode and leaves m_currMode unchanged.
        /// </summary>
        protected List<string> m_modeDefine;

        /// <summary>
        /// The intent of the last run that passed the mode check. StartUpdatePipeLine compares each
        /// incoming intent with it by reference to decide whether to reset the mode and the intent
        /// context.
        /// </summary>
        protected UIIntent m_currIntent;
        /// <summary>
        /// Changed only by SetCurrentMode. It stays null or empty until the first intent with a
        /// usable mode arrives, or the default mode is chosen.
        /// </summary>
        protected string m_currMode;
        /// <summary>
        /// The task's own input flag. IsUIInputEnable requires both this flag and the global flag
        /// kept by UIManager.
        /// </summary>
        protected bool m_isUIInputEnable = true;
        protected bool m_enableUIInputLog = true;

        /// <summary>
        /// Outstanding loads. The static count rises by one for each layer still to load and falls
        /// in each successful layer callback. The dynamic count rises by one for each batch
        /// coroutine. A run continues only when both are zero.
        /// </summary>
        protected int m_loadingStaticResCorutineCount = 0;
        protected int m_loadingDynamicResCorutineCount = 0;
        /// <summary>
        /// Keeps the view update open while the list is not empty. Null entries stand for the
        /// UpdateView call itself and for unnamed registrations; named entries stand for effects or
        /// processes and may carry a timeout. The run finishes when the last entry is removed.
        /// </summary>
        protected List<PlayingUpdateViewEffectItem> m_playingUpdateViewEffectList = new List<PlayingUpdateViewEffectItem>();

        /// <summary>
        /// Parallel to LayerDescArray: slot i belongs to the descriptor whose m_index is i. Slots
        /// stay null until their layer loads. Lazy-load layers stay null until the task loads them
        /// itself.
        /// </summary>
        protected SceneLayerBase[] m_layerArray;
        /// <summary>
        /// Parallel to UICtrlDescArray. It is created on the first InitAllUIControllers call and
        /// dropped in OnStop; a filled slot is not rebuilt by later runs.
        /// </summary>
        protected UIControllerBase[] m_uiCtrlArray;

        /// <summary>
        /// Per-run flags and callback. GetPipeLineCtx or RedirectPipLineOnAllResReady create it
        /// lazily, and it is reused across runs rather than replaced.
        /// </summary>
        protected UITaskPipeLineCtx m_currPipeLineCtx;
        /// <summary>
        /// Dynamic assets keyed by resource path. The load coroutine fills it,
        /// CalculateDynamicResReallyNeedLoad reads it to skip paths already present, and
        /// ClearAllContextAndRes empties it.
        /// </summary>
        protected Dictionary<string, Object> m_dynamicResCacheDict = new Dictionary<string, Object>();
        /// <summary>
        /// Runs UpdateViewAsync coroutines; OnTick advances it once per tick.
        /// </summary>
        protected TinyCorutineHelper m_corutineHelper = new TinyCorutineHelper();

        // 流水线已经Block了
        // 不Block到下一个Tick, 避免流水线噶在Start里面
        // 有了BlockPipeLine后UITask分多段动态构建Pipline
        // BlockPipeLine后一定要调用ReturnFromRedirectPipLineOnLoadAllResCompleted或者DestroyUI
        // 否则UITask永远不会销毁, 等着销毁UITask的人没准就等疯了
        protected bool m_blockPipeLine = false;

        /// <summary>
        /// Set by EnableUpdateViewAsync and never cleared in this class. Once set, every later
        /// StartUpdateView runs UpdateViewAsync as a coroutine instead of calling UpdateView
        /// inline.
        /// </summary>
        protected bool m_enableUpdateViewAsync = false;

        // 上次走pipline的时间
        // 每次StartUpdatePipeLine时更新
        // 主要针对ForceSkip和高优先级Intent
        private ulong m_lastStartUpdatePipeLineTime = 0;

        public UITaskBase(string name)
            : base(name)
        {
        }

        // 在启动管线之前进行一些初始化操作
        public virtual void InitlizeBeforeManagerStartIt()
        {
            // A task that only starts others (a manager with no layer of its own) gives none.
            if (LayerDescArray == null)
            {
                m_layerArray = new SceneLayerBase[0];
                return;
            }
            // Each descriptor is stamped with its own position, so the load callbacks can write
            // the right m_layerArray slot and PushLayersWithoutPrefab can pair slots with
            // descriptors.
            for (int i = 0; i < LayerDescArray.Length; ++i)
            {
                LayerDescArray[i].m_index = i;
            }
            // Every slot starts empty, and StartLoadStaticRes fills them. Calling this again
            // replaces the array, and any layer references it held are lost.
            m_layerArray = new SceneLayerBase[LayerDescArray.Length];
        }

        // 动态收集需要重新获取的数据信息
        // 并把收集来的信息写入到intent里
        // 这样UITask不用自己存着, 到吃的时候都分不清
        // 在栈底被吃到了, 还不知道自己啥数据没更新, 有断点续传功能的...
        public virtual void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
        }

        /// <summary>
        /// True while a run is active or requests wait in the queue. m_isRuning is set when a run
        /// starts and is not reset by a redirect, so a run held by a redirect counts as running.
        /// </summary>
        public bool IsAnyPipeLineRuning()
        {
            return (m_currPipeLineCtx != null && m_currPipeLineCtx.m_isRuning)
                || m_piplineQueue.Count > 0;
        }

        protected sealed override bool OnStart(object param, Action<bool> onPipelineEnd)
        {
            // The base Task hands over an untyped parameter. Anything that is not a UIIntent
            // arrives as null, which starts a run without touching the mode or the current intent.
            return OnStart(param as UIIntent, onPipelineEnd);
        }

        protected virtual bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Makes sure the context exists before StartUpdatePipeLine reads it. If
            // RedirectPipLineOnAllResReady was called before the start, it already created the
            // context, and that context with its callback is kept.
            m_currPipeLineCtx = GetPipeLineCtx();
            return StartUpdatePipeLine(
                        intent,
                        enableQueue: true,
                        onPipelineEnd: onPipelineEnd);
        }

        protected UITaskPipeLineCtx GetPipeLineCtx()
        {
            // Lazy creation, so every path that needs the context gets the same instance;
            // subclasses choose its type through CreatePipeLineCtx.
            if (m_currPipeLineCtx == null)
            {
                m_currPipeLineCtx = CreatePipeLineCtx();
            }
            return m_currPipeLineCtx;
        }

        protected virtual UITaskPipeLineCtx CreatePipeLineCtx()
        {
            // Override point for a subclass that needs a derived context with more per-run fields.
            return new UITaskPipeLineCtx();
        }

        protected override void OnStop()
        {
            // Input is reopened first, so a stop in the middle of a run does not leave global
            // input blocked under this task's name.
            EnableUIInput(true, true);
            UIManager.Instance.GlobalUIInputBlockClear(Name);

            // Frees the loaded layers and the dynamic cache before the controllers are cleared
            // below.
            ClearAllContextAndRes();

            // UIController释放
            if (m_uiCtrlArray != null)
            {
                foreach (var ctrl in m_uiCtrlArray)
                {
                    if (ctrl != null)
                    {
                        ctrl.Clear();
                    }
                }
                // Dropping the array makes the next InitAllUIControllers allocate a fresh one and
                // create every controller again.
                m_uiCtrlArray = null;
            }
        }

        protected override void OnPause()
        {
            Debug.Log(string.Format("UITask OnPause {0}", Name));

            // Same input reset as in OnStop, so a pause during a run leaves no block behind.
            EnableUIInput(true, true);
            UIManager.Instance.GlobalUIInputBlockClear(Name);
            // The subclass saves into the intent before ClearContextOnPause runs, while the
            // context can still be read. HideAllView sits between them and only pops layers.
            SaveContextInIntentOnPause();
            HideAllView();
            ClearContextOnPause();
        }

        protected sealed override bool OnResume(object param = null, Action<bool> onPipelineEnd = null)
        {
            Debug.Log(string.Format("UITask OnResume {0}    param{1}", Name, param));
            // As in OnStart, a parameter that is not a UIIntent becomes null, and the run keeps
            // the current mode and intent.
            return OnResume(param as UIIntent, onPipelineEnd);
        }

        protected virtual bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Needs the context created at start. The flag tells the view update that this run is
            // a resume rather than a first start.
            m_currPipeLineCtx.m_isTaskResume = true;
            // HideAllView popped the main layer at the pause; a resume that loads nothing new
            // shows it again here.
            if (MainLayer != null && MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            // Layers without a prefab were popped by HideAllView along with the rest, so they are
            // pushed back here before the pipeline runs.
            if (m_layerArray != null)
            {
                PushLayersWithoutPrefab();
            }
            return StartUpdatePipeLine(
                intent,
                enableQueue: true,
                onPipelineEnd: onPipelineEnd);
        }

        public virtual bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // A further intent for a task that is already running. With queueing on, it waits
            // behind any active run.
            return StartUpdatePipeLine(
                intent,
                enableQueue: true,
                onPipelineEnd: onPipelineEnd);
        }

        protected bool StartUpdatePipeLine(
            UIIntent intent = null,
            bool onlyUpdateView = false,
            bool canBeSkip = false,
            bool enableQueue = true,
            Action<bool> onPipelineEnd = null,
            bool isForceWaitLoad = false,
            bool allowSameModeSwitch = false,
            bool needResetContext = false,
            bool? isInTaskStack = null,
            bool isResume = false,
            bool isPrepare = true,
            bool needStopChildOnResume = false)
        {
            // Only a running task may start a run. In any other state the request is refused,
            // nothing is queued and onPipelineEnd is not called.
            if (State != Task.TaskState.Running)
            {
                Debug.LogError(string.Format("UITaskBase.StartUpdatePipeLine Error: State {0} != TaskState.Running", State));
                return false;
            }

            // isForceWaitLoad: the request must not be lost, so while the pipeline is held by a
            // redirect (or runs) it waits in the queue and runs once the current run has ended.
            if (m_blockPipeLine)
            {
                if (isForceWaitLoad)
                {
                    EnqueuePipeLine(intent, onlyUpdateView, canBeSkip, onPipelineEnd);
                }
                // Without isForceWaitLoad the request is dropped while blocked: the method returns
                // false and onPipelineEnd is never called.
                return false;
            }

            if (m_currPipeLineCtx.m_isRuning)
            {
                // A queued item keeps only the intent, onlyUpdateView, canBeSkip and the callback.
                // When PostUpdateView replays it, the other flags of this call take their
                // defaults.
                if (enableQueue || isForceWaitLoad)
                {
                    EnqueuePipeLine(intent, onlyUpdateView, canBeSkip, onPipelineEnd);
                }
                return false;
            }

            // Only requests marked canBeSkip are checked. By default, a second skippable run
            // started in the same tick as the previous run is skipped and reported as true.
            if (canBeSkip
                && NeedSkipUpdatePipeLine(intent, onlyUpdateView))
            {
                Debug.Log("UITaskBase.StartUpdatePipeLine Skiped");
                return true;
            }

            // needResetContext: this run starts from a clean pipeline context (masks and flags
            // left by earlier requests are dropped); why the task runs (init, resume) is kept.
            if (needResetContext)
            {
                var isInitPipeLine = m_currPipeLineCtx.m_isInitPipeLine;
                var isTaskResume = m_currPipeLineCtx.m_isTaskResume;
                m_currPipeLineCtx.Clear();
                m_currPipeLineCtx.m_isInitPipeLine = isInitPipeLine;
                m_currPipeLineCtx.m_isTaskResume = isTaskResume;
            }
            // isInTaskStack: the task already stands in the task stack, so this is not its first
            // run; false marks the first run of a fresh start.
            if (isInTaskStack.HasValue)
            {
                m_currPipeLineCtx.m_isInitPipeLine = !isInTaskStack.Value;
            }
            if (isResume)
            {
                m_currPipeLineCtx.m_isTaskResume = true;
            }
            m_currPipeLineCtx.m_needStopChildOnResume = needStopChildOnResume;

            // A null intent keeps the current mode and intent and simply runs the pipeline again.
            if (intent != null)
            {
                // Mode and intent-change context are reset only when the intent object or its
                // target mode differs. Passing the same intent again keeps the current context,
                // unless allowSameModeSwitch makes entering the current mode count as a switch.
                if (m_currIntent != intent
                    || m_currMode != intent.TargetMode
                    || allowSameModeSwitch)
                {
                    // If the mode is rejected, the run stops before m_isRuning is set, so the task
                    // stays idle and onPipelineEnd is not called.
                    if (!SetCurrentMode(intent.TargetMode))
                    {
                        Debug.LogError(string.Format("UITaskBase.StartUpdatePipeLine fail error mode {0}", intent.TargetMode));
                        return false;
                    }
                    // The override receives the new intent while m_currIntent still holds the old
                    // one, so it can compare the two before the swap below.
                    ClearContextOnIntentChange(intent);
                    m_currIntent = intent;
                }
            }

            // The run counts as active from here until the context is cleared after the view
            // update. It is set before any load starts, so requests made from load callbacks are
            // queued.
            m_currPipeLineCtx.m_isRuning = true;
            m_currPipeLineCtx.m_onPipelineEnd = onPipelineEnd;
            // The tick of this start, which NeedSkipUpdatePipeLine later compares against.
            m_lastStartUpdatePipeLineTime = Timer.m_currTick;
            if (m_currPipeLineCtx.m_blockGlobalUIInput)
            {
                // 关闭GlobalUIInput
                EnableUIInput(false, false);
            }

            // A view-only run skips the data cache and all loading, so the layers and controllers
            // it relies on must already exist.
            if (onlyUpdateView)
            {
                StartUpdateView();
                return true;
            }

            // isPrepare false: the caller has the data ready, so the data cache step is skipped.
            if (isPrepare && IsNeedUpdateDataCache())
            {
                UpdateDataCache();
            }

            // Static and dynamic loads run side by side; whichever completion callback finds both
            // counters at zero carries the run on.
            var needLoadStaticRes = IsNeedLoadStaticRes();
            var needLoadDynamicRes = IsNeedLoadDynamicRes();
            if (needLoadStaticRes || needLoadDynamicRes)
            {
                if (needLoadStaticRes)
                {
                    StartLoadStaticRes();
                }
                if (needLoadDynamicRes)
                {
                    StartLoadDynamicRes();
                }
            }
            else
            {
                // res都是现成的
                if (m_currPipeLineCtx.m_redirectPipLineOnAllResReady != null)
                {
                    m_blockPipeLine = true;
                    m_currPipeLineCtx.m_redirectPipLineOnAllResReady();
                    return true;
                }
                // No layer was loaded in this run, so the view is updated without pushing layers
                // or creating controllers.
                StartUpdateView();
            }
            return true;
        }

        private void EnqueuePipeLine(UIIntent intent, bool onlyUpdateView, bool canBeSkip, Action<bool> onPipelineEnd)
        {
            // Appended at the end; PostUpdateView takes items from the front, one per finished
            // run.
            var item = new PiplineQueueItem();
            item.m_canBeSkip = canBeSkip;
            item.m_intent = intent;
            item.m_onlyUpdateView = onlyUpdateView;
            item.m_onPipelineEnd = onPipelineEnd;
            m_piplineQueue.Add(item);
        }

        protected virtual bool NeedSkipUpdatePipeLine(UIIntent intent, bool onlyUpdateView)
        {
            // Example: the last run started at tick 100. A skippable request at tick 100 is
            // skipped, and one at tick 101 runs.
            if (Timer.m_currTick <= m_lastStartUpdatePipeLineTime)
            {
                return true;
            }
            return false;
        }

        protected virtual bool IsNeedUpdateDataCache()
        {
            return false;
        }

        protected virtual void UpdateDataCache()
        {
        }

        protected virtual bool IsNeedLoadStaticRes()
        {
            // Static resources are loaded while slot 0 is empty. Once the main layer exists, later
            // runs reuse the loaded layers.
            return MainLayer == null;
        }

        protected virtual void StartLoadStaticRes()
        {
            // The default collection returns null once the main layer exists, and
            // CheckLayerDescArray throws on null or empty. So this step may only be reached while
            // IsNeedLoadStaticRes holds, and with at least one non-lazy layer.
            var layerDescArray = CollectAllStaticResDescForLoad();
            CheckLayerDescArray(layerDescArray);
            // The walk goes backwards so RemoveAt does not shift entries not yet visited. Layers
            // already loaded are dropped, and each remaining one raises the counter before any
            // load begins. Example: three descriptors with slot 1 filled give two loads and a
            // counter of 2.
            for (int i = layerDescArray.Count - 1; i >= 0; --i)
            {
                if (m_layerArray[layerDescArray[i].m_index] != null)
                {
                    layerDescArray.RemoveAt(i);
                    continue;
                }
                m_loadingStaticResCorutineCount++;
            }

            // Every collected layer already exists, so completion is reported directly without
            // starting a load.
            if (layerDescArray.Count == 0)
            {
                OnLoadStaticResCompleted();
            }
            else
            {
                foreach (var layerDesc in layerDescArray)
                {
                    var layerName = layerDesc.m_layerName;
                    var layerResPath = layerDesc.m_layerResPath;
                    var isUILayer = layerDesc.m_isUILayer;
                    // A layer that names no prefab is a UI layer showing the prefab of the
                    // controller that hangs on it, or nothing when none names one.
                    if (string.IsNullOrEmpty(layerResPath))
                    {
                        // Forced to UI, so an empty path never reaches the branch below that
                        // checks the file extension.
                        isUILayer = true;
                        // The first controller on this layer that names a prefab supplies the
                        // path; the others are ignored here.
                        var ctrlDesc = UICtrlDescArray == null ? null : Array.Find(UICtrlDescArray,
                            desc => GetAttachLayerName(desc) == layerName && !string.IsNullOrEmpty(desc.m_prefabResPath));
                        layerResPath = ctrlDesc != null ? ctrlDesc.m_prefabResPath : null;
                    }
                    // Copied per iteration so that each callback writes its own slot.
                    var layerIndex = layerDesc.m_index;
                    // A layer that names a UI layer type of its own is made as that type.
                    var uiLayerType = GetUILayerType(layerDesc);
                    if (uiLayerType != null)
                    {
                        isUILayer = true;
                    }
                    if (isUILayer)
                    {
                        // Tells OnLoadAllResCompleted that layers were created in this run, so it
                        // pushes them and creates the controllers.
                        m_currPipeLineCtx.m_layerLoadedInPipe = true;
                        SceneManager.Instance.CreateLayer(
                            uiLayerType ?? typeof(UISceneLayer),
                            layerName,
                            layerResPath,
                            (layer) =>
                            {
                                if (layer == null)
                                {
                                    Debug.LogError(string.Format("Load Layer fail task={0} layer={1}", ToString(), layerName));
                                }
                                else
                                {
                                    // The slot is filled before the counter drops, so MainLayer
                                    // and OnLoadStaticResCompleted already see the new layer.
                                    m_layerArray[layerIndex] = layer;

                                    --m_loadingStaticResCorutineCount;
                                    OnLoadStaticResCompleted();
                                }
                            });
                    }
                    else
                    {
                        // 3D关卡
                        if (layerResPath.EndsWith(".unity"))
                        {
                            SceneManager.Instance.CreateLayer(
                                typeof(UnitySceneLayer),
                                layerName,
                                layerResPath,
                                (layer) =>
                                {
                                    if (layer == null)
                                    {
                                        Debug.LogError(string.Format("Load Layer fail task={0} layer={1}", ToString(), layerName));
                                    }
                                    else
                                    {
                                        m_layerArray[layerIndex] = layer;

                                        --m_loadingStaticResCorutineCount;
                                        OnLoadStaticResCompleted();
                                    }
                                });
                        }
                        else // 3D Task
                        {
                            // Any other path becomes a 3D layer and, like UI layers, marks the run
                            // as having loaded layers.
                            m_currPipeLineCtx.m_layerLoadedInPipe = true;
                            SceneManager.Instance.CreateLayer(
                                typeof(ThreeDSceneLayer),
                                layerName,
                                layerResPath,
                                (layer) =>
                                {
                                    if (layer == null)
                                    {
                                        Debug.LogError(string.Format("Load Layer fail task={0} layer={1}", ToString(), layerName));
                                    }
                                    else
                                    {
                                        m_layerArray[layerIndex] = layer;
                                        --m_loadingStaticResCorutineCount;
                                        OnLoadStaticResCompleted();
                                    }
                                });
                        }
                    }
                }
            }
        }

        protected virtual void CheckLayerDescArray(List<LayerDesc> layerDescArray)
        {
            // The error is logged and then thrown, so a task with no loadable layer stops here
            // instead of waiting forever for loads.
            if (layerDescArray == null || layerDescArray.Count <= 0)
            {
                Debug.LogError("StartLoadStaticRes fail LayerDescArray size error");
                throw new Exception("StartLoadStaticRes fail LayerDescArray size error");
            }
        }

        protected virtual void OnLoadStaticResCompleted()
        {
            // Called once for each finished layer, and does nothing until both counters are zero.
            // A task paused or stopped while loading ends the run with false instead of building
            // the view.
            if (IsLoadAllResCompleted())
            {
                if (State == TaskState.Paused)
                {
                    Debug.Log("UITaskBase::StartUpdatePipeLine::OnLoadStaticResCompleted TaskState == Paused, Name: " + Name);
                    // Read first, as in StartUpdateView, so the callback is called after the
                    // context has been cleared.
                    var onPipelineEnd = m_currPipeLineCtx.m_onPipelineEnd;
                    ClearContextOnUpdateViewEnd(); // 情况context
                    EnableUIInput(true, true); // 打开输入
                    if (onPipelineEnd != null)
                    {
                        onPipelineEnd(false);
                    }
                }
                else if (State == TaskState.Stopped)
                {
                    Debug.Log("UITaskBase::StartUpdatePipeLine::OnLoadStaticResCompleted TaskState == Stopped, Name: " + Name);
                    var onPipelineEnd = m_currPipeLineCtx.m_onPipelineEnd;
                    ClearContextOnUpdateViewEnd(); // 情况context
                    EnableUIInput(true, true); // 打开输入
                    ClearAllContextAndRes(); // 有可能Suspend后又Stop了, 要ClearAllContextAndRes
                    if (onPipelineEnd != null)
                    {
                        onPipelineEnd(false);
                    }
                }
                else
                {
                    OnLoadAllResCompleted();
                }
            }
        }

        protected virtual bool IsNeedLoadDynamicRes()
        {
            // Default: no dynamic assets, so runs load only layers unless a subclass overrides
            // this.
            return false;
        }

        protected virtual void StartLoadDynamicRes()
        {
            var resPathList = CollectAllDynamicResForLoad();
            // With nothing collected, completion is reported at once; the counter is never raised.
            if (resPathList == null || resPathList.Count == 0)
            {
                OnLoadDynamicResCompleted();
                return;
            }

            // Example: paths a, empty, b, a with b already cached give the set {a}.
            var resPathToCacheSet = CalculateDynamicResReallyNeedLoad(resPathList);
            if (resPathToCacheSet == null || resPathToCacheSet.Count == 0)
            {
                OnLoadDynamicResCompleted();
                return;
            }

            // One counter unit covers the whole batch. It is raised before the call, so a callback
            // that comes back synchronously still balances it.
            ++m_loadingDynamicResCorutineCount;
            ResourceManager.Instance.StartLoadAssetsCorutine(resPathToCacheSet, m_dynamicResCacheDict,
                () =>
                {
                    --m_loadingDynamicResCorutineCount;
                    OnLoadDynamicResCompleted();
                });
        }

        protected virtual List<string> CollectAllDynamicResForLoad()
        {
            return null;
        }

        protected virtual List<LayerDesc> CollectAllStaticResDescForLoad()
        {
            // Only non-lazy layers are returned, and null once the main layer exists. A null
            // LayerDescArray counts as empty, which makes CheckLayerDescArray throw.
            if (MainLayer == null)
            {
                var layerDescArray = new List<LayerDesc>();
                foreach (var layerDesc in LayerDescArray ?? new LayerDesc[0])
                {
                    if (!layerDesc.m_isLazyLoad)
                    {
                        layerDescArray.Add(layerDesc);
                    }
                }
                return layerDescArray;
            }
            return null;
        }

        protected HashSet<string> CalculateDynamicResReallyNeedLoad(List<string> resPathList)
        {
            // The HashSet drops repeated paths, so each asset is requested once per batch.
            var resPathToLoadSet = new HashSet<string>();
            foreach (var resPath in resPathList)
            {
                if (string.IsNullOrEmpty(resPath)
                    || m_dynamicResCacheDict.ContainsKey(resPath))
                {
                    continue;
                }
                resPathToLoadSet.Add(resPath);
            }
            return resPathToLoadSet;
        }

        protected virtual void OnLoadDynamicResCompleted()
        {
            // Works the same way as OnLoadStaticResCompleted: it waits for both counters, and for
            // a paused or stopped task it ends the run with false.
            if (IsLoadAllResCompleted())
            {
                if (State == TaskState.Paused)
                {
                    var onPipelineEnd = m_currPipeLineCtx.m_onPipelineEnd;
                    ClearContextOnUpdateViewEnd(); // 情况context
                    EnableUIInput(true, true); // 打开输入
                    if (onPipelineEnd != null)
                    {
                        onPipelineEnd(false);
                    }
                }
                else if (State == TaskState.Stopped)
                {
                    var onPipelineEnd = m_currPipeLineCtx.m_onPipelineEnd;
                    ClearContextOnUpdateViewEnd(); // 情况context
                    EnableUIInput(true, true); // 打开输入
                    ClearAllContextAndRes();  // 有可能Suspend后又Stop了, 要ClearAllContextAndRes
                    if (onPipelineEnd != null)
                    {
                        onPipelineEnd(false);
                    }
                }
                else
                {
                    OnLoadAllResCompleted();
                }
            }
        }


        // ========
        // BlockPipeLine相关的流程
        public void RedirectPipLineOnAllResReady(Action callBack)
        {
            // Can be called before the task starts; the context is created here, and OnStart keeps
            // it.
            if (m_currPipeLineCtx == null)
            {
                m_currPipeLineCtx = CreatePipeLineCtx();
            }
            m_currPipeLineCtx.m_redirectPipLineOnAllResReady = callBack;
        }

        protected virtual void OnLoadAllResCompleted()
        {
            Debug.Log(string.Format("OnLoadAllResCompleted task={0}", ToString()));
            // The redirect is checked before layers are pushed and controllers created, so a
            // redirected run does both in ReturnFromRedirectPipLineOnLoadAllResCompleted instead.
            if (m_currPipeLineCtx.m_redirectPipLineOnAllResReady != null)
            {
                m_blockPipeLine = true;
                m_currPipeLineCtx.m_redirectPipLineOnAllResReady();
                return;
            }
            if (m_currPipeLineCtx.m_layerLoadedInPipe)
            {
                InitLayerStateOnLoadAllResCompleted();
                InitAllUIControllers();
            }
            PostOnLoadAllResCompleted();
        }

        // 从RedirectPipLineOnLoadAllResCompleted仔细返回流水线
        public void ReturnFromRedirectPipLineOnLoadAllResCompleted()
        {
            // Calling this without a pending redirect only logs the error and leaves the pipeline
            // as it is.
            if (m_currPipeLineCtx.m_redirectPipLineOnAllResReady == null)
            {
                Debug.LogError("ReturnFromRedirectPipLineOnLoadAllResCompleted error: m_currPipeLineCtx.m_redirectPipLineOnAllResReady == null, can't ReturnFromRedirectPipLine");
                return;
            }
            // The block is lifted before the run continues, so requests made during the rest of
            // the run are queued instead of dropped.
            m_currPipeLineCtx.m_redirectPipLineOnAllResReady = null;
            m_blockPipeLine = false;
            if (m_currPipeLineCtx.m_layerLoadedInPipe)
            {
                InitLayerStateOnLoadAllResCompleted();
                InitAllUIControllers();
            }
            PostOnLoadAllResCompleted();
        }

        protected virtual void InitLayerStateOnLoadAllResCompleted()
        {
            // Needs a loaded main layer. It is pushed first, then the layers that have no prefab
            // of their own.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            PushLayersWithoutPrefab();
        }

        // The layers that name no prefab of their own are shown with the main layer; a lazy-load
        // layer is pushed by its task when it loads it.
        private void PushLayersWithoutPrefab()
        {
            // Starts at 1 because the main layer in slot 0 is pushed separately.
            for (int i = 1; i < m_layerArray.Length; ++i)
            {
                var layer = m_layerArray[i];
                if (layer != null && string.IsNullOrEmpty(LayerDescArray[i].m_layerResPath) && !LayerDescArray[i].m_isLazyLoad && layer.State != SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PushLayer(layer);
                }
            }
        }

        protected virtual void InitAllUIControllers()
        {
            // Nothing happens without descriptors; m_uiCtrlArray then stays null.
            if (UICtrlDescArray == null || UICtrlDescArray.Length == 0)
            {
                return;
            }

            if (m_uiCtrlArray == null)
            {
                m_uiCtrlArray = new UIControllerBase[UICtrlDescArray.Length];
            }

            var needBindFieldsCtrlList = new List<UIControllerBase>();
            for (int i = 0; i < UICtrlDescArray.Length; ++i)
            {
                // Controllers from earlier runs are kept, so a later run only adds controllers for
                // layers loaded since then, such as a lazy layer.
                if (m_uiCtrlArray[i] != null)
                {
                    continue;
                }

                var ctrlDesc = UICtrlDescArray[i];
                var attachLayerName = GetAttachLayerName(ctrlDesc);
                var layerDesc = GetLayerDescByName(attachLayerName);
                var layer = GetLayerByName(attachLayerName);
                if (layer == null)
                {
                    if (layerDesc != null
                        && layerDesc.m_isLazyLoad)
                    {
                        continue;
                    }
                    Debug.LogError(string.Format("InitAllUIControllers fail for ctrl={0} can not find layer={1} in task={2}",
                        ctrlDesc.m_ctrlName, attachLayerName, ToString()));
                }
                else
                {
                    // "Create": the prefab's own controllers are made with the task's controller.
                    var creater = ctrlDesc.m_createCtrlInstanceWithPrefab ? layer.LayerPrefabRoot.GetComponent<PrefabControllerCreater>() : null;
                    if (creater != null)
                    {
                        creater.CreateAllControllers(true);
                    }
                    // A controller beside its layer's layout root that names a prefab of its own
                    // sits on an instance of that prefab under the layout root.
                    var root = layer.LayerPrefabRoot;
                    if (!ctrlDesc.m_isLayoutRoot && !string.IsNullOrEmpty(ctrlDesc.m_prefabResPath)
                        && Array.Exists(UICtrlDescArray, desc => desc.m_isLayoutRoot && GetAttachLayerName(desc) == attachLayerName))
                    {
                        // The prefab is loaded synchronously and instantiated under the layer root
                        // with instantiateInWorldSpace false, so it keeps its local position,
                        // rotation and scale.
                        root = Object.Instantiate(ResourceManager.Instance.LoadAssetSync<GameObject>(ctrlDesc.m_prefabResPath), root.transform, false);
                    }
                    var ctrl = PrefabControllerBase.AddControllerToGameObject(
                        root,
                        ctrlDesc.m_attachPath,
                        ctrlDesc.m_ctrlTypeDNName,
                        ctrlDesc.m_ctrlName,
                        ctrlDesc.m_luaModuleName,
                        dontCreate: false);
                    if (ctrl == null)
                    {
                        Debug.LogError(string.Format("InitAllUIControllers AddControllerToGameObject fail for ctrl={0} layer={1} in task={2}",
                            ctrlDesc.m_ctrlName, ctrlDesc.m_attachLayerName, ToString()));
                    }
                    // A null result leaves the slot empty, so the next call tries again; the null
                    // entry in the bind list is skipped below.
                    m_uiCtrlArray[i] = ctrl as UIControllerBase;
                    needBindFieldsCtrlList.Add(ctrl as UIControllerBase);
                }
            }

            // Fields are bound in a second pass, after every controller created in this call has
            // been added.
            foreach (var ctrl in needBindFieldsCtrlList)
            {
                if (ctrl != null)
                {
                    ctrl.BindFields();
                }
            }
        }

        protected virtual void PostOnLoadAllResCompleted()
        {
            // Hook after all loading is done. The default goes straight to the view update; an
            // override can do more first.
            StartUpdateView();
        }

        protected virtual bool IsLoadAllResCompleted()
        {
            // True only when no static layer and no dynamic batch is still loading.
            return m_loadingStaticResCorutineCount == 0
                && m_loadingDynamicResCorutineCount == 0;
        }

        protected virtual void StartUpdateView()
        {
            // The null entry stands for the view update itself. In async mode it stays until the
            // coroutine ends, so the run finishes later from UnregUpdateViewPlayingEffect.
            if (m_enableUpdateViewAsync)
            {
                m_playingUpdateViewEffectList.Add(null);  // 用null做特效id
                m_corutineHelper.StartCorutine(
                    UpdateViewAsync(() =>
                        {
                            UnregUpdateViewPlayingEffect(null);
                        }));
            }
            else
            {
                // Done synchronously, it is added and removed around UpdateView. The list is empty
                // afterwards unless UpdateView registered effects, and those keep the run open.
                m_playingUpdateViewEffectList.Add(null);  // 用null做特效id
                UpdateView();
                m_playingUpdateViewEffectList.Remove(null);  // 用null做特效id
            }

            if (m_playingUpdateViewEffectList.Count == 0)
            {
                // The run ends in this order: subclass hook, UpdateViewComplete notice, context
                // cleared, input reopened, caller's callback with true, and then PostUpdateView
                // starts the next queued request.
                PostUpdateViewBeforeClearContext();
                RaiseNotify(UIManager.UITaskNotifyType.UpdateViewComplete, m_currPipeLineCtx.m_taskNotifyDesc);
                var onPipelineEnd = m_currPipeLineCtx.m_onPipelineEnd;
                ClearContextOnUpdateViewEnd();
                EnableUIInput(true, true);
                if (onPipelineEnd != null)
                {
                    onPipelineEnd(true);
                }
                PostUpdateView();
            }
        }

        protected void EnableUpdateViewAsync()
        {
            m_enableUpdateViewAsync = true;
        }

        protected void RegUpdateViewPlayingEffect(string name = null, int timeout = 0, Action<string> onTimeOut = null)
        {
            // An unnamed registration adds a null entry, and each unnamed unregistration removes
            // one. Nesting therefore balances by count, not by identity.
            if (name == null)
            {
                m_playingUpdateViewEffectList.Add(null);
            }
            else
            {
                var item = new PlayingUpdateViewEffectItem();
                item.m_name = name;
                if (timeout != 0)
                {
                    // The timeout is in milliseconds, and 0 means none. Example: 500 makes OnTick
                    // remove the entry once Timer.m_currTime passes the current time plus 500 ms,
                    // calling onTimeOut with the name.
                    item.m_timeOutTime = Timer.m_currTime.AddMilliseconds(timeout);
                    item.m_onTimeOut = onTimeOut;
                }
                m_playingUpdateViewEffectList.Add(item);
            }
        }

        protected void UnregUpdateViewPlayingEffect(string name = null, bool isTimeOut = false)
        {
            Action<string> onTimeOut = null;
            if (name == null)
            {
                // List.Remove takes only the first null entry, so one call balances one unnamed
                // registration or the view update's own entry.
                m_playingUpdateViewEffectList.Remove(null);
            }
            else
            {
                // Looks for the first entry with this name. If none is found the list is left as
                // it is, but the check below still runs.
                var litem = m_playingUpdateViewEffectList.Find((item) =>
                    {
                        return item != null && item.m_name == name;
                    });
                if (litem != null)
                {
                    onTimeOut = litem.m_onTimeOut;
                    m_playingUpdateViewEffectList.Remove(litem);
                }
            }

            // onTimeOut is called only for timeouts, after the entry has been removed, so the run
            // can finish even if the callback starts something else.
            if (isTimeOut && onTimeOut != null)
            {
                onTimeOut(name);
            }

            // 所有效果都播放完了
            if (m_playingUpdateViewEffectList.Count == 0)
            {
                PostUpdateViewBeforeClearContext();
                RaiseNotify(UIManager.UITaskNotifyType.UpdateViewComplete, m_currPipeLineCtx.m_taskNotifyDesc);
                var onPipelineEnd = m_currPipeLineCtx.m_onPipelineEnd;
                ClearContextOnUpdateViewEnd();
                EnableUIInput(true, true);
                if (onPipelineEnd != null)
                {
                    onPipelineEnd(true);
                }
                PostUpdateView();
            }
        }

        /// <summary>
        /// Plays the process with UI input blocked and calls onEnd when it has ended.
        /// </summary>
        public void PlayUIProcess(UIProcess process, Action<UIProcess, bool> onEnd)
        {
            PlayUIProcess(process, true, onEnd);
        }

        // 播放流水线外的流程
        public void PlayUIProcess(UIProcess process, bool blockui = true, Action<UIProcess, bool> onEnd = null,
            bool alwaysInvokeOnEnd = false, bool isResetTreeStatusBeforePlay = false,
            Action<UIProcess, bool> onUIProcessEnd = null, Action<UIProcess, bool> onFinalized = null,
            Action<UIProcess, bool> onUIStateChangeEffectPlayEnd = null,
            bool needClearWaitingResultStateCtx = false)
        {
            // The other end callbacks some callers name are called with onEnd, in this order.
            onEnd = onEnd + onUIProcessEnd + onUIStateChangeEffectPlayEnd + onFinalized;
            // needClearWaitingResultStateCtx: steps of the tree still waiting for the result of an
            // earlier play (a dialog replaced before it ended) are cleared so this play runs them.
            if (isResetTreeStatusBeforePlay || needClearWaitingResultStateCtx)
            {
                // A process left running by an earlier play would ignore this start.
                process.ResetTreeStatus();
            }
            // During a run, the process registers under process.ToString(), so the view update
            // waits for it to end; input is left to the pipeline.
            if (m_currPipeLineCtx.m_isRuning)
            {
                // 如果正在走UI流程
                // 就加个播放特效的Reg
                RegUpdateViewPlayingEffect(process.ToString());
                process.Start((lprocess, isComplete) =>
                {
                    if (onEnd != null)
                    {
                        // onEnd is skipped when the task left Running during the process, unless
                        // alwaysInvokeOnEnd is set.
                        if (alwaysInvokeOnEnd || State == Task.TaskState.Running)
                        {
                            onEnd(lprocess, isComplete);
                        }
                    }
                    // Unregistered after onEnd, so the caller's callback runs before the pipeline
                    // can finish.
                    UnregUpdateViewPlayingEffect(process.ToString());
                });
            }
            else
            {
                // Outside a run, the process may block input for itself and reopen it when it
                // ends.
                if (blockui)
                {
                    // 如果blockui, 就要关闭UI输入
                    // 关闭, 打开的判断, 跟走UI流水线的情况一致
                    EnableUIInput(false, false);
                }
                process.Start((lprocess, isComplete) =>
                    {
                        if (blockui)
                        {
                            EnableUIInput(true, true);
                        }
                        if (onEnd != null)
                        {
                            if (alwaysInvokeOnEnd || State == Task.TaskState.Running)
                            {
                                onEnd(lprocess, isComplete);
                            }
                        }
                    });
            }
        }

        protected virtual void PostUpdateView()
        {
            // Only a running task replays the queue, so requests queued before a pause wait until
            // a run ends after the resume.
            if (State == TaskState.Running)
            {
                if (m_piplineQueue.Count > 0)
                {
                    var item = m_piplineQueue[0];
                    m_piplineQueue.RemoveAt(0);
                    // Each replay goes through StartUpdatePipeLine again, so it can still be
                    // skipped, refused or queued once more.
                    StartUpdatePipeLine(item.m_intent, item.m_onlyUpdateView,
                    item.m_canBeSkip, enableQueue: true, onPipelineEnd: item.m_onPipelineEnd);
                }
            }
        }

        protected virtual void PostUpdateViewBeforeClearContext()
        {

        }

        protected virtual void HideAllView()
        {
            // Layers are only popped from the scene stack, not freed, so a resume can push them
            // again without loading.
            if (m_layerArray == null || m_layerArray.Length == 0)
            {
                return;
            }

            foreach (var layer in m_layerArray)
            {
                if (layer != null && layer.State == SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PopLayer(layer);
                }
            }
        }

        protected virtual void ClearAllContextAndRes()
        {
            // Every loaded layer is freed through SceneManager, and the dynamic cache is emptied.
            if (m_layerArray != null)
            {
                foreach (var layer in m_layerArray)
                {
                    if (layer != null)
                    {
                        SceneManager.Instance.FreeLayer(layer);
                    }
                }
            }
            m_dynamicResCacheDict.Clear();
        }

        protected virtual void SaveContextInIntentOnPause()
        {
        }

        protected virtual void ClearContextOnPause()
        {
            // By default, a pause drops all per-run state.
            m_currPipeLineCtx.Clear();
        }

        protected virtual void ClearContextOnIntentChange(UIIntent newIntent)
        {
        }

        protected virtual void ClearContextOnUpdateViewEnd()
        {
            // By default, the end of a run drops all per-run state, including the callback.
            m_currPipeLineCtx.Clear();
        }

        public virtual void EnableUIInput(bool isEnable)
        {
            // Changes only the task's own flag; the global state is left alone.
            m_isUIInputEnable = isEnable;
        }

        public virtual void EnableUIInput(bool isEnable, bool isGlobalEnable)
        {
            // Also sets the global flag kept by UIManager under this task's name, so it can be
            // undone per task.
            m_isUIInputEnable = isEnable;
            UIManager.Instance.GlobalUIInputEnable(Name, isGlobalEnable);
        }

        /// <summary>
        /// The UI layer type a layer desc names, by type or by type name; null when it names none
        /// or the type is no UISceneLayer.
        /// </summary>
        private static Type GetUILayerType(LayerDesc layerDesc)
        {
            // An explicit Type takes precedence. A type name goes through Type.GetType, which
            // without an assembly-qualified name searches only the calling assembly and the core
            // library.
            var layerType = layerDesc.m_layerType;
            if (layerType == null && !string.IsNullOrEmpty(layerDesc.m_sceneLayerTypeName))
            {
                layerType = Type.GetType(layerDesc.m_sceneLayerTypeName);
            }
            return layerType != null && typeof(UISceneLayer).IsAssignableFrom(layerType) ? layerType : null;
        }

        protected LayerDesc GetLayerDescByName(string name)
        {
            // Returns the first descriptor with that name, or null. LayerDescArray must not be
            // null here.
            foreach (var desc in LayerDescArray)
            {
                if (desc.m_layerName == name)
                {
                    return desc;
                }
            }
            return null;
        }

        /// <summary>
        /// The name of the layer a controller hangs on: the layer name it gives; else the layer at
        /// its index in LayerDescArray; else the layer whose resource path is its prefab path.
        /// </summary>
        protected string GetAttachLayerName(UIControllerDesc ctrlDesc)
        {
            if (!string.IsNullOrEmpty(ctrlDesc.m_attachLayerName))
            {
                return ctrlDesc.m_attachLayerName;
            }
            var layerDescArray = LayerDescArray;
            // Example: index 2 with three descriptors gives the name of LayerDescArray[2]. The
            // default of -1 falls through to the path match.
            if (ctrlDesc.m_attachLayerIndex >= 0 && ctrlDesc.m_attachLayerIndex < layerDescArray.Length)
            {
                return layerDescArray[ctrlDesc.m_attachLayerIndex].m_layerName;
            }
            if (!string.IsNullOrEmpty(ctrlDesc.m_prefabResPath))
            {
                // Returns the first layer whose resource path equals the prefab path; null when
                // none matches.
                foreach (var desc in layerDescArray)
                {
                    if (desc.m_layerResPath == ctrlDesc.m_prefabResPath)
                    {
                        return desc.m_layerName;
                    }
                }
            }
            return null;
        }

        protected SceneLayerBase GetLayerByName(string name)
        {
            // Returns the first loaded layer with that name. Slots not yet loaded are null and are
            // passed over.
            foreach (var layer in m_layerArray)
            {
                if (layer != null && layer.LayerName == name)
                {
                    return layer;
                }
            }
            return null;
        }

        // 注册Mode和defaultMode
        protected void RegisterModesDefine(string defaultMode, params string[] modes)
        {
            // May be called once only; a second call throws.
            if (m_modeDefine != null)
            {
                throw new Exception("RegisterModesDefine already called");
            }

            m_modeDefine = new List<string>();
            m_modeDefine.Add(defaultMode);
            m_modeDefine.AddRange(modes);
        }

        protected virtual bool SetCurrentMode(string mode)
        {
            // Re-entering the current non-empty mode succeeds at once, without checking it against
            // the list.
            if (!string.IsNullOrEmpty(m_currMode)
                && m_currMode == mode)
            {
                return true;
            }

            if (m_modeDefine != null)
            {
                // Example: defined as Main and Shop. Null selects Main, Shop selects Shop, and Bag
                // returns false with m_currMode unchanged.
                if (string.IsNullOrEmpty(mode))
                {
                    m_currMode = m_modeDefine[0];
                }
                else if (m_modeDefine.Contains(mode))
                {
                    m_currMode = mode;
                }
                else
                {
                    Debug.LogError(string.Format("UITaskBase.SetCurrentMode fail error mode {0}", mode));
                    return false;
                }
            }
            return true;
        }

        protected void SetIsNeedPauseTimeOut(bool isNeed)
        {
            this.IsNeedPauseTimeOut = isNeed;
        }

        protected override void OnTick()
        {
            // Order per tick: due delayed actions first, then coroutines, then effect timeouts.
            TickForDelayTimeExecuteActionList();

            if (m_corutineHelper != null)
            {
                m_corutineHelper.Tick();
            }

            if (m_playingUpdateViewEffectList.Count != 0)
            {
                foreach (var item in m_playingUpdateViewEffectList)
                {
                    if (item != null)
                    {
                        if (item.m_timeOutTime != null
                            && item.m_timeOutTime != null
                            && item.m_timeOutTime <= Timer.m_currTime)
                        {
                            // At most one timed-out effect is removed per tick, because removing
                            // an item ends the foreach. Others that are due wait for the following
                            // ticks.
                            UnregUpdateViewPlayingEffect(item.m_name, isTimeOut: true);
                            break;  // 迭代中, 退出
                        }
                    }
                }
            }
        }

        public class PlayingUpdateViewEffectItem
        {
            public string m_name;
            /// <summary>
            /// Null means the effect never times out.
            /// </summary>
            public DateTime? m_timeOutTime;
            public Action<string> m_onTimeOut;
        }

        /// <summary>
        /// Indexes into m_layerArray (and LayerDescArray): slot 0 is the main layer.
        /// </summary>
        protected enum LayerIndex
        {
            Main = 0,
        }

        public class LayerDesc
        {
            public string m_layerName;
            public string m_layerResPath;
            public bool m_isUILayer;
            /// <summary>
            /// Left out of the static load and of PushLayersWithoutPrefab. While it is unloaded,
            /// controllers on it are skipped.
            /// </summary>
            public bool m_isLazyLoad;
            /// <summary>
            /// Set by InitlizeBeforeManagerStartIt to the descriptor's position in LayerDescArray.
            /// </summary>
            public int m_index;
            // 动态加载的进level.task.json的Layer不能Free掉
            public bool m_isReserve;

            // Settings some tasks give their layers; the layer loading above reads the fields
            // declared first, and the names below that say the same thing write those.
            public int m_sortingOrder;
            public int m_layer2DSortOrder;
            public int m_uiLayer = -1;
            public int m_uiLayerMask;
            public UILayerType m_uiLayerType = UILayerType.None;
            public bool m_isFullScreen;
            public bool m_isAlwaysVisible = true;
            public bool m_isAllowMutiInstance;
            public bool m_isPushStack;
            public bool m_canScaleRenderTexture;
            /// <summary>
            /// Read by GetUILayerType; a type that is not a UISceneLayer is ignored.
            /// </summary>
            public Type m_layerType;
            public string m_sceneLayerTypeName;
            public string m_assetName;
            public Vector3 m_position;
            public UILayer m_defaultUILayer;

            public LayerDesc()
            {
            }

            public LayerDesc(string layerName)
            {
                m_layerName = layerName;
            }

            public LayerDesc(string layerName, string layerResPath)
            {
                m_layerName = layerName;
                m_layerResPath = layerResPath;
            }

            public LayerDesc(string layerName, bool isUILayer)
            {
                m_layerName = layerName;
                m_isUILayer = isUILayer;
            }

            public LayerDesc(string layerName, int sortingOrder)
            {
                m_layerName = layerName;
                m_sortingOrder = sortingOrder;
            }

            /// <summary>
            /// A layer shown on one UI layer (uiLayer), covering the layers in uiLayerMask.
            /// </summary>
            public LayerDesc(string layerName, int uiLayer, int uiLayerMask)
            {
                m_layerName = layerName;
                m_uiLayer = uiLayer;
                m_uiLayerMask = uiLayerMask;
                m_isUILayer = true;
            }

            public LayerDesc(string layerName, UILayerType layerType)
            {
                m_layerName = layerName;
                m_uiLayerType = layerType;
                // Every type other than SceneLayer makes this a UI layer.
                m_isUILayer = layerType != UILayerType.SceneLayer;
            }

            public string m_resPath
            {
                get { return m_layerResPath; }
                set { m_layerResPath = value; }
            }

            public string m_layerAssetPath
            {
                get { return m_layerResPath; }
                set { m_layerResPath = value; }
            }

            public string m_uiPrefabResPath
            {
                get { return m_layerResPath; }
                set { m_layerResPath = value; }
            }

            public int m_SortingOrder
            {
                get { return m_sortingOrder; }
                set { m_sortingOrder = value; }
            }
        }

        // 这些是一个UITask自己包含的UIController
        // 通过task.json配置, 也能注册一些其他UIController
        public class UIControllerDesc
        {
            public string m_ctrlName;
            public string m_luaModuleName;
            public TypeDNName m_ctrlTypeDNName;
            public string m_attachLayerName;
            public string m_attachPath;

            // Settings some tasks give their controllers. The names that say the same thing as a
            // field above write that field: the layer name (or its index in the task's
            // LayerDescArray), the controller's name, its type and the path it hangs under.
            public int m_attachLayerIndex = -1;
            public string m_prefabResPath;
            public bool m_isLayoutRoot;
            public bool m_isPooled;
            public bool m_isAsset;
            public bool m_isPreLoad;
            public bool m_isLoadFromResourceManager = true;
            public bool m_isLoadFromPrefab = true;
            public bool m_isAsynLoadView;
            /// <summary>
            /// Read by InitAllUIControllers to let the prefab create its own controllers first.
            /// </summary>
            public bool m_createCtrlInstanceWithPrefab;
            public bool IsPrefabResident;
            public int m_category;
            public string m_subViewName;
            public int m_sumControllers = 1;
            public int m_loadedMaxControllers = 1;

            public UIControllerDesc()
            {
            }

            /// <summary>
            /// A controller on the layer at layerIndex in the task's LayerDescArray.
            /// </summary>
            public UIControllerDesc(string ctrlName, int layerIndex)
            {
                m_ctrlName = ctrlName;
                m_attachLayerIndex = layerIndex;
            }

            /// <summary>
            /// A controller on layerName whose type is named by ctrlName alone.
            /// </summary>
            public UIControllerDesc(string layerName, string ctrlName)
            {
                m_attachLayerName = layerName;
                m_ctrlName = ctrlName;
                // The type is named by ctrlName alone.
                m_ctrlTypeDNName = new TypeDNName(ctrlName);
            }

            /// <summary>
            /// Callers give the layer name and the prefab path in either order; a path holds '/'.
            /// </summary>
            public UIControllerDesc(string ctrlName, string layerName, string prefabResPath)
            {
                m_ctrlName = ctrlName;
                // Example: (Ctrl, UI/Bag, BagLayer) is swapped into layer BagLayer and prefab
                // UI/Bag. If both arguments or neither hold a separator, the given order is kept.
                if (IsPath(layerName) && !IsPath(prefabResPath))
                {
                    m_attachLayerName = prefabResPath;
                    m_prefabResPath = layerName;
                }
                else
                {
                    m_attachLayerName = layerName;
                    m_prefabResPath = prefabResPath;
                }
            }

            public UIControllerDesc(string ctrlName, string layerName, string prefabResPath, int category)
                : this(ctrlName, layerName, prefabResPath)
            {
                m_category = category;
            }

            /// <summary>
            /// A controller on layerName, of the type ctrlTypeName names, hung on attachPath under
            /// the layer; the createMode "Create" makes it on an instance of the prefab at
            /// prefabResPath.
            /// </summary>
            public UIControllerDesc(string layerName, string createMode, string ctrlTypeName, string prefabResPath, string attachPath)
            {
                m_attachLayerName = layerName;
                // Exact, case-sensitive match; any other string leaves the flag false.
                m_createCtrlInstanceWithPrefab = createMode == "Create";
                // Goes through m_ctrlFullName into the m_ctrlType setter. Since m_ctrlName is
                // still unset here, that setter names the controller when the type's full name is
                // non-empty.
                m_ctrlTypeName = ctrlTypeName;
                m_prefabResPath = prefabResPath;
                m_attachPath = attachPath;
            }

            public UIControllerDesc(int layerIndex, string prefabName, Type ctrlType)
            {
                m_attachLayerIndex = layerIndex;
                m_prefabResPath = prefabName;
                // Also through the m_ctrlType setter, which may name the controller since no name
                // is set.
                m_ctrlType = ctrlType;
            }

            public UIControllerDesc(string layerName, int layerIndex, int category, string prefabResPath)
            {
                m_attachLayerName = layerName;
                m_attachLayerIndex = layerIndex;
                m_category = category;
                m_prefabResPath = prefabResPath;
            }

            private static bool IsPath(string str)
            {
                // Either slash counts, so Windows-style paths are recognised too.
                return str != null && (str.IndexOf('/') >= 0 || str.IndexOf('\\') >= 0);
            }

            public string m_layerName
            {
                get { return m_attachLayerName; }
                set { m_attachLayerName = value; }
            }

            public string LayerName
            {
                get { return m_attachLayerName; }
                set { m_attachLayerName = value; }
            }

            public string LayerPath
            {
                get { return m_attachLayerName; }
                set { m_attachLayerName = value; }
            }

            /// <summary>
            /// The controller goes on the layer this descriptor names.
            /// </summary>
            public LayerDesc m_layerDesc
            {
                get { return m_attachLayerDesc; }
                set
                {
                    m_attachLayerDesc = value;
                    // Setting the descriptor also sets the layer name, which InitAllUIControllers
                    // reads; null clears the name.
                    m_attachLayerName = value != null ? value.m_layerName : null;
                }
            }

            private LayerDesc m_attachLayerDesc;

            public int m_layerIndex
            {
                get { return m_attachLayerIndex; }
                set { m_attachLayerIndex = value; }
            }

            public int m_layerDescIdx
            {
                get { return m_attachLayerIndex; }
                set { m_attachLayerIndex = value; }
            }

            public int m_layerDescIndex
            {
                get { return m_attachLayerIndex; }
                set { m_attachLayerIndex = value; }
            }

            public int m_layerDescArrayIndex
            {
                get { return m_attachLayerIndex; }
                set { m_attachLayerIndex = value; }
            }

            public int LayerDescIndex
            {
                get { return m_attachLayerIndex; }
                set { m_attachLayerIndex = value; }
            }

            public string m_uiCtrlName
            {
                get { return m_ctrlName; }
                set { m_ctrlName = value; }
            }

            public string m_controllerName
            {
                get { return m_ctrlName; }
                set { m_ctrlName = value; }
            }

            public string m_UIControllerName
            {
                get { return m_ctrlName; }
                set { m_ctrlName = value; }
            }

            public string UIControllerName
            {
                get { return m_ctrlName; }
                set { m_ctrlName = value; }
            }

            public string m_name
            {
                get { return m_ctrlName; }
                set { m_ctrlName = value; }
            }

            /// <summary>
            /// The controller's type, given as a type or by its name; it also names the
            /// controller when no name was given.
            /// </summary>
            public TypeDNName m_ctrlType
            {
                get { return m_ctrlTypeDNName; }
                set
                {
                    m_ctrlTypeDNName = value;
                    // The name is filled only when none is set, so an explicit name always takes
                    // precedence.
                    if (value != null && string.IsNullOrEmpty(m_ctrlName) && !string.IsNullOrEmpty(value.m_typeFullName))
                    {
                        // Example: A.B.ShopCtrl gives ShopCtrl. A name without a dot is kept
                        // whole, because LastIndexOf returns -1 and the substring starts at 0.
                        m_ctrlName = value.m_typeFullName.Substring(value.m_typeFullName.LastIndexOf('.') + 1);
                    }
                }
            }

            public Type m_UICtrlType
            {
                get { return CtrlType; }
                set { m_ctrlType = value; }
            }

            public Type m_uiControllerType
            {
                get { return CtrlType; }
                set { m_ctrlType = value; }
            }

            public Type UIControllerType
            {
                get { return CtrlType; }
                set { m_ctrlType = value; }
            }

            public Type CtrlType
            {
                // Resolved through ClassLoader on every read, not cached; null when no type is
                // set.
                get { return m_ctrlTypeDNName != null ? ClassLoader.Instance.LoadType(m_ctrlTypeDNName) : null; }
                set { m_ctrlType = value; }
            }

            /// <summary>
            /// The controller's type by name, with or without its namespace.
            /// </summary>
            public string m_ctrlFullName
            {
                // Null when no type is set; writing stores a new type through m_ctrlType.
                get { return m_ctrlTypeDNName != null ? m_ctrlTypeDNName.m_typeFullName : null; }
                set { m_ctrlType = value; }
            }

            public string CtrlFullName
            {
                get { return m_ctrlFullName; }
                set { m_ctrlFullName = value; }
            }

            public string m_controllerTypeFullName
            {
                get { return m_ctrlFullName; }
                set { m_ctrlFullName = value; }
            }

            public string m_ctrlTypeName
            {
                get { return m_ctrlFullName; }
                set { m_ctrlFullName = value; }
            }

            public string ControllerTypeName
            {
                get { return m_ctrlFullName; }
                set { m_ctrlFullName = value; }
            }

            public string m_parentTransPath
            {
                get { return m_attachPath; }
                set { m_attachPath = value; }
            }

            public string ParentTransformPath
            {
                get { return m_attachPath; }
                set { m_attachPath = value; }
            }

            public string m_prefabPath
            {
                get { return m_prefabResPath; }
                set { m_prefabResPath = value; }
            }

            public string m_path
            {
                get { return m_prefabResPath; }
                set { m_prefabResPath = value; }
            }

            public string m_subPath
            {
                get { return m_prefabResPath; }
                set { m_prefabResPath = value; }
            }

            public string m_ctrlPath
            {
                get { return m_prefabResPath; }
                set { m_prefabResPath = value; }
            }

            public string m_ctrlFilePath
            {
                get { return m_prefabResPath; }
                set { m_prefabResPath = value; }
            }

            public string m_assetPath
            {
                get { return m_prefabResPath; }
                set { m_prefabResPath = value; }
            }

            public string m_uiPrefabResPath
            {
                get { return m_prefabResPath; }
                set { m_prefabResPath = value; }
            }

            public string m_prefabResourcePath
            {
                get { return m_prefabResPath; }
                set { m_prefabResPath = value; }
            }

            public string UIPrefabResPath
            {
                get { return m_prefabResPath; }
                set { m_prefabResPath = value; }
            }

            public string UIAssetPath
            {
                get { return m_prefabResPath; }
                set { m_prefabResPath = value; }
            }

            public string PrefabPath
            {
                get { return m_prefabResPath; }
                set { m_prefabResPath = value; }
            }

            public string PrefabName
            {
                get { return m_prefabResPath; }
                set { m_prefabResPath = value; }
            }
        }

        // UITask延迟一段时间执行部分任务
        private void TickForDelayTimeExecuteActionList()
        {
            // The list is sorted by target time, so the loop stops at the first item not yet due.
            // While Timer.m_currTime stays the same, an item posted with zero delay from inside an
            // action also runs in this tick.
            if (m_delayTimeExecList != null && m_delayTimeExecList.Count != 0)
            {
                while (m_delayTimeExecList.First != null)
                {
                    var delayExecItem = m_delayTimeExecList.First.Value;
                    if (delayExecItem.m_execTargetTime <= Timer.m_currTime)
                    {
                        delayExecItem.m_action();
                        m_delayTimeExecList.RemoveFirst();
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        public void PostDelayTimeExecuteAction(Action action, float delaySeconds)
        {
            if (action == null)
            {
                return;
            }
            if (delaySeconds < 0.0f)
            {
                // A negative delay is treated as zero: the action runs on the next tick.
                delaySeconds = 0.0f;
            }

            var item = new DelayTimeExecItem();
            item.m_execTargetTime = Timer.m_currTime.AddSeconds(delaySeconds);
            item.m_action = action;

            // Sorted insert: the item is appended when it is not earlier than the last one;
            // otherwise it goes before the first later item, so equal times keep posting order.
            // Example: 1 s and 3 s with a new 2 s put it between; a new 3 s goes after the
            // existing one.
            if (m_delayTimeExecList.Count == 0
                || m_delayTimeExecList.Last.Value.m_execTargetTime <= item.m_execTargetTime)
            {
                m_delayTimeExecList.AddLast(item);
            }
            else
            {
                var node = m_delayTimeExecList.First;
                // Stops on an existing node, because this branch is taken only when the last item
                // is later than the new one.
                while (node.Value.m_execTargetTime <= item.m_execTargetTime)
                {
                    node = node.Next;
                }
                m_delayTimeExecList.AddBefore(node, item);
            }
        }

        public void PostDelayTicksExecuteAction(Action action, ulong delayTickCount)
        {
            // A tick-count delay is passed to ExecAfterTicks rather than to the time-ordered list
            // above.
            ExecAfterTicks(action, delayTickCount);
        }

        public void SetTag(string tag)
        {
            // The list is created on the first tag; a repeated tag is ignored.
            if (m_tagList == null)
            {
                m_tagList = new List<string>();
            }
            if (!m_tagList.Contains(tag))
            {
                m_tagList.Add(tag);
            }
        }

        public bool HasTag(string tag)
        {
            // False before any tag has been set.
            if (m_tagList == null)
            {
                return false;
            }
            return m_tagList.Contains(tag);
        }

        public class DelayTimeExecItem
        {
            public DateTime m_execTargetTime;
            public Action m_action;
        }

        /// <summary>
        /// Kept ordered by m_execTargetTime by PostDelayTimeExecuteAction and read from the front
        /// by the tick.
        /// </summary>
        private readonly LinkedList<DelayTimeExecItem> m_delayTimeExecList = new LinkedList<DelayTimeExecItem>();

        /// <summary>
        /// First-in first-out: EnqueuePipeLine appends and PostUpdateView takes index 0.
        /// </summary>
        protected List<PiplineQueueItem> m_piplineQueue = new List<PiplineQueueItem>();

        public class PiplineQueueItem
        {
            public UIIntent m_intent;
            public bool m_onlyUpdateView;
            public bool m_canBeSkip;
            public Action<bool> m_onPipelineEnd;
        }

        protected List<string> m_tagList;

        protected void RaiseNotify(UIManager.UITaskNotifyType notifyType, string desc)
        {
            // Forwards the notice to UIManager together with this task.
            UIManager.Instance.OnUITaskNotify(this, notifyType, desc);
        }

        public UIIntent CurrentIntent
        {
            get
            {
                return m_currIntent;
            }
        }

        protected bool IsUIInputEnable
        {
            get
            {
                // Both the task's own flag and the global flag must be set.
                return m_isUIInputEnable && IsGlobalUIInputEnable;
            }
        }

        protected static bool IsGlobalUIInputEnable
        {
            get
            {
                return UIManager.Instance.IsGlobalUIInputEnable();
            }
        }

        /// <summary>
        /// The game's player context, for tasks that read the player's data.
        /// </summary>
        protected EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext PlayerCtx
        {
            get
            {
                // Null when there is no player context or it is of another type, because of the as
                // cast.
                object playerContext = GameManager.Instance.PlayerContext;
                return playerContext as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext;
            }
        }

        protected virtual SceneLayerBase MainLayer
        {
            get
            {
                // Slot 0; null before InitlizeBeforeManagerStartIt, for a task with no layers, or
                // until the main layer has loaded.
                return m_layerArray == null || m_layerArray.Length == 0
                    ? null
                    : m_layerArray[0];
            }
        }

        /// <summary>
        /// Written only through SetIsNeedPauseTimeOut in this class.
        /// </summary>
        public bool IsNeedPauseTimeOut
        {
            get;
            private set;
        }
    }
}

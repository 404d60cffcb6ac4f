/*
 * Shows a full-screen fade layer that changes to or from a solid color, driven by intents that the
 * static starters fill with direction, immediacy, manual duration, auto-reverse, color,
 * loading-image and end-callback parameters. Each start, resume or new intent copies those
 * parameters into fields. UpdateView then asks the controller to play the fade, schedules
 * OnFadeInOutEnd after the fade duration, and queues the end callback with an expiry time. OnTick
 * fires queued callbacks once they expire and, for fade-out-then-in requests, restarts the
 * pipeline as a fade-in when the scheduled time arrives. A finished fade-in pauses the task, and a
 * finished fade-out raises its layer to the top.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 屏幕渐隐渐现界面Task
    /// </summary>
    class ScreenFadeInOutUITask : UITaskBase
    {
        /// <summary>
        /// Keys shared by the static starters, which write them into the intent, and
        /// GetParamFromUIIntent, which reads them back, so both sides must use these constants.
        /// </summary>
        public const string ParamKeyFadeIn = "FadeIn";
        public const string ParamKeyIsImmediate = "IsImmediate";
        public const string ParamKeyAutoFadeIn = "AutoFadeIn";
        public const string ParamKeyAutoFadeInTime = "AutoFadeInTime";
        public const string ParamKeyOnEndFunc = "OnEndFunc";
        public const string ParamKeyBlackColor = "BlackColor";
        public const string ParamKeyManualFadeTime = "ManualFadeTime";
        public const string ParamKeyIsShowLoading = "IsShowLoading";

        public const string TaskName = "ScreenFadeInOutUITask";

        /// <summary>
        /// Pairs an end callback with the time after which TickCachedEndActionItem fires and drops
        /// it. Several can be pending when fades are requested back to back.
        /// </summary>
        public class CachedEndActionItem
        {
            public DateTime m_outdateTime;
            public Action m_onEnd;
        }

        private ScreenFadeInOutUIController m_mainCtrl;

        /// <summary>
        /// Pending end callbacks. The second list is scratch space, so expired items can be removed
        /// from the first list without changing it while it is being enumerated.
        /// </summary>
        protected List<CachedEndActionItem> m_cachedEndActionItemList = new List<CachedEndActionItem>();
        protected List<CachedEndActionItem> m_removeEndActionItemList = new List<CachedEndActionItem>();

        public ScreenFadeInOutUITask(string name) :
            base(nameof(ScreenFadeInOutUITask))
        {
        }

        protected override void OnTick()
        {
            base.OnTick();

            // Both checks compare against Timer.m_currTime once per tick, so scheduled work runs
            // on the first tick at or after its time rather than exactly on it.
            TickAutoFadeIn();

            TickCachedEndActionItem();
        }

        protected void TickAutoFadeIn()
        {
            if (MainLayer != null)
            {
                // DateTime.MinValue means no auto fade-in is scheduled. CalcAutoFadeInDelayTime
                // sets the real time.
                if (m_isAutoFadeIn && m_autoFadeInOutTime != DateTime.MinValue && m_autoFadeInOutTime <= Timer.m_currTime)
                {
                    // The request is rewritten as a plain, non-immediate fade-in and the schedule
                    // is cleared first, so this branch fires only once per fade-out-then-in
                    // request.
                    m_isAutoFadeIn = false;
                    m_isFadeIn = true;
                    m_autoFadeInTime = 0;
                    m_isImmediate = false;
                    m_autoFadeInOutTime = DateTime.MinValue;

                    // Runs the update pipeline again on the current intent, so UpdateView plays
                    // the fade-in described by the fields set above.
                    StartUpdatePipeLine(m_currIntent, false, false, true, null);
                }
            }
        }

        protected void TickCachedEndActionItem()
        {
            // Also cleared here, in case a callback in the previous pass threw and left the
            // scratch list filled.
            m_removeEndActionItemList.Clear();
            foreach (CachedEndActionItem item in m_cachedEndActionItemList)
            {
                // Strict comparison, so an item whose expiry equals the current time waits one
                // more tick.
                if (item.m_outdateTime < Timer.m_currTime)
                {
                    m_removeEndActionItemList.Add(item);
                }
            }

            foreach (CachedEndActionItem item in m_removeEndActionItemList)
            {
                m_cachedEndActionItemList.Remove(item);
                if (item.m_onEnd != null)
                {
                    // The item is already out of the cached list and its callback is cleared after
                    // running, so it fires once. A callback may queue new items, because the loop
                    // enumerates the scratch list.
                    item.m_onEnd();
                    item.m_onEnd = null;
                }
            }

            m_removeEndActionItemList.Clear();
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Parameters are read into the fields before the base start runs.
            GetParamFromUIIntent(intent);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            GetParamFromUIIntent(intent);
            InitLayerStateOnLoadAllResCompleted();
            return base.OnResume(intent, onPipelineEnd);
        }

        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Without a loaded layer, the new intent is rejected and its parameters are not read.
            if (MainLayer == null)
            {
                return false;
            }

            GetParamFromUIIntent(intent);
            InitLayerStateOnLoadAllResCompleted();
            return base.OnNewIntent(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            //清除合并的接口
            m_cachedEndActionItemList.Clear();

            base.OnStop();
        }

        /// <summary>
        /// The fade needs neither a data cache nor dynamic resources, only the static layer
        /// described below.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            return false;
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return false;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            base.InitLayerStateOnLoadAllResCompleted();
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // The first controller comes from the single entry in m_uiCtrlDescArray. If the array
            // is empty, m_mainCtrl stays as it was.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as ScreenFadeInOutUIController;
            }
        }

        protected override void UpdateView()
        {
            // Computed before the branch because both the end timer and the callback expiry below
            // use the same duration.
            float fadeTime = GetFadeInOutEndTime();
            // False when the direction matches the previous request, as set in
            // GetParamFromUIIntent. In that case no new fade plays, and the end handling runs at
            // once unless a fade is still in progress.
            if (m_isNeedExecuteFade)
            {
                if (m_mainCtrl != null)
                {
                    m_mainCtrl.StartFadeInOut(m_isFadeIn, m_isImmediate, m_fadeColor, m_manualFadeTime);
                }

                // Marks a fade in flight, so a later same-direction request does not run
                // OnFadeInOutEnd before this fade finishes.
                m_isDuringFadeInOut = true;
                PostDelayTimeExecuteAction(OnFadeInOutEnd, fadeTime);
            }
            else
            {
                //没有切换时检测是否应该停止
                if (!m_isDuringFadeInOut)
                {
                    OnFadeInOutEnd();
                }
            }

            CalcAutoFadeInDelayTime();

            // The callback moves into the queue even when no new fade played, and it expires
            // fadeTime seconds from now. For example, with fadeTime 0.5 at time T, it fires on the
            // first tick after T+0.5.
            if (m_onEnd != null)
            {
                var item = new CachedEndActionItem()
                {
                    m_onEnd = m_onEnd,
                    m_outdateTime = Timer.m_currTime.AddSeconds(fadeTime),
                };
                m_cachedEndActionItemList.Add(item);
                // Cleared so a later UpdateView without a new callback does not queue this one
                // again.
                m_onEnd = null;
            }
        }

        protected override void ClearContextOnUpdateViewEnd()
        {
            // Reset after each UpdateView, so the next intent plays a fade unless
            // GetParamFromUIIntent sees the same direction again.
            m_isNeedExecuteFade = true;
            base.ClearContextOnUpdateViewEnd();
        }

        /// <summary>
        /// Passing a manual time of 0 means the controller's fixed duration is used, or its
        /// immediate duration when isImmediate is set.
        /// </summary>
        public static ScreenFadeInOutUITask StartFadeIn(bool isImmediate = false, Action onEnd = null, bool blackColor = true, bool isShowLoading = false)
        {
            return StartFadeInOut(true, isImmediate, onEnd, blackColor, isShowLoading);
        }

        public static ScreenFadeInOutUITask StartFadeOut(bool isImmediate = false, Action onEnd = null, bool blackColor = true, bool isShowLoading = false)
        {
            return StartFadeInOut(false, isImmediate, onEnd, blackColor, isShowLoading);
        }

        protected static ScreenFadeInOutUITask StartFadeInOut(bool isFadeIn, bool isImmediate = false, Action onEnd = null, bool blackColor = true, bool isShowLoading = false)
        {
            var intent = new UIIntentCustom(TaskName, null);
            intent.SetParam(ParamKeyFadeIn, isFadeIn);
            intent.SetParam(ParamKeyIsImmediate, isImmediate);
            intent.SetParam(ParamKeyManualFadeTime, 0.0f);
            intent.SetParam(ParamKeyAutoFadeIn, false);
            intent.SetParam(ParamKeyAutoFadeInTime, 0.0f);
            intent.SetParam(ParamKeyOnEndFunc, onEnd);
            intent.SetParam(ParamKeyBlackColor, blackColor);
            intent.SetParam(ParamKeyIsShowLoading, isShowLoading);
            // A failed start, or a task of another type, gives null, which is logged and returned
            // to the caller.
            ScreenFadeInOutUITask task = UIManager.Instance.StartUITask(intent, false, false, null, null) as ScreenFadeInOutUITask;
            if (task == null)
            {
                Debug.LogError("Start ScreenFadeInOutUITask fail");
            }

            return task;
        }

        public static ScreenFadeInOutUITask StartManualFadeOut(float fadeTime, Action onEnd = null, bool blackColor = true)
        {
            return StartManualFadeInOut(false, fadeTime, onEnd, blackColor);
        }

        public static ScreenFadeInOutUITask StartManualFadeIn(float fadeTime, Action onEnd = null, bool blackColor = true)
        {
            return StartManualFadeInOut(true, fadeTime, onEnd, blackColor);
        }

        /// <summary>
        /// Never immediate, so fadeTime becomes the duration unless it is within float.Epsilon of
        /// zero, in which case the fixed duration applies.
        /// </summary>
        protected static ScreenFadeInOutUITask StartManualFadeInOut(bool isFadeIn, float fadeTime, Action onEnd = null, bool blackColor = true)
        {
            var intent = new UIIntentCustom(TaskName, null);
            intent.SetParam(ParamKeyFadeIn, isFadeIn);
            intent.SetParam(ParamKeyIsImmediate, false);
            intent.SetParam(ParamKeyManualFadeTime, fadeTime);
            intent.SetParam(ParamKeyAutoFadeIn, false);
            intent.SetParam(ParamKeyAutoFadeInTime, 0.0f);
            intent.SetParam(ParamKeyOnEndFunc, onEnd);
            intent.SetParam(ParamKeyBlackColor, blackColor);
            intent.SetParam(ParamKeyIsShowLoading, false);
            ScreenFadeInOutUITask task = UIManager.Instance.StartUITask(intent, false, false, null, null) as ScreenFadeInOutUITask;
            if (task == null)
            {
                Debug.LogError("Start ScreenFadeInOutUITask fail");
            }

            return task;
        }

        /// <summary>
        /// autoFadeInTime counts from this request. CalcAutoFadeInDelayTime subtracts the fade-out
        /// duration to get the wait before the fade-in.
        /// </summary>
        public static ScreenFadeInOutUITask StartFadeOutAndAutoFadeIn(bool isImmediateFadeOut, float autoFadeInTime = 0.0f, Action onEnd = null, bool blackColor = true, bool isShowLoading = false)
        {
            var intent = new UIIntentCustom(TaskName, null);
            intent.SetParam(ParamKeyFadeIn, false);
            intent.SetParam(ParamKeyIsImmediate, isImmediateFadeOut);
            intent.SetParam(ParamKeyAutoFadeIn, true);
            intent.SetParam(ParamKeyAutoFadeInTime, autoFadeInTime);
            intent.SetParam(ParamKeyOnEndFunc, onEnd);
            intent.SetParam(ParamKeyBlackColor, blackColor);
            intent.SetParam(ParamKeyManualFadeTime, 0.0f);
            intent.SetParam(ParamKeyIsShowLoading, isShowLoading);
            ScreenFadeInOutUITask task = UIManager.Instance.StartUITask(intent, false, false, null, null) as ScreenFadeInOutUITask;
            if (task == null)
            {
                Debug.LogError("Start ScreenFadeInOutUITask fail");
            }

            return task;
        }

        public static void UpdateProcessValue(float val)
        {
            // Does nothing if no task named TaskName is found or the task has another type.
            ScreenFadeInOutUITask task = UIManager.Instance.FindUITaskWithName(TaskName, true) as ScreenFadeInOutUITask;
            if (task != null)
            {
                task.UpdateLoadProcessValue(val);
            }
        }

        public void UpdateLoadProcessValue(float val)
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.UpdateLoadProcessValue(val);
            }
        }

        protected void OnFadeInOutEnd()
        {
            m_isDuringFadeInOut = false;
            if (m_isFadeIn)
            {
                // Fade-in finished, so the task is paused.
                Pause();
            }
            else
            {
                // Fade-out finished, so the fade layer is brought to the top, and the loading
                // image is shown if the request asked for it.
                SceneManager.Instance.BringLayerToTop(MainLayer as UISceneLayer);

                if (m_isShowLoadingImage && m_mainCtrl != null)
                {
                    m_mainCtrl.ShowLoadingImage(true);
                }
            }
        }

        protected void GetParamFromUIIntent(UIIntent intent)
        {
            UIIntentCustom intentCustom = intent as UIIntentCustom;
            // A missing or non-custom intent counts as a fade-out (false). The remaining fields
            // then keep their previous values.
            bool isFadeIn = (intentCustom != null ? intentCustom.GetStructParam<bool>(ParamKeyFadeIn) : false);
            // Compared before m_isFadeIn is overwritten, so the check sees the previous direction.
            if (isFadeIn == m_isFadeIn)
            {
                //如果启动参数没变就不需要再次执行了
                m_isNeedExecuteFade = false;
            }

            m_isFadeIn = isFadeIn;

            if (intentCustom != null)
            {
                m_isImmediate = intentCustom.GetStructParam<bool>(ParamKeyIsImmediate);
                m_isAutoFadeIn = intentCustom.GetStructParam<bool>(ParamKeyAutoFadeIn);
                m_autoFadeInTime = intentCustom.GetStructParam<float>(ParamKeyAutoFadeInTime);
                m_onEnd = intentCustom.GetClassParam<Action>(ParamKeyOnEndFunc);
                intentCustom.SetParam(ParamKeyOnEndFunc, null); // 设置为null, 防止再次恢复的时候再次执行
                bool blackColor = intentCustom.GetStructParam<bool>(ParamKeyBlackColor);
                // Fade-in and immediate fade-out get the opaque color, while a gradual fade-out
                // gets the same color with alpha 0. For example, blackColor with a gradual
                // fade-out gives (0,0,0,0).
                if (blackColor)
                {
                    if (m_isFadeIn || (!m_isFadeIn && m_isImmediate))
                    {
                        m_fadeColor = Color.black;
                    }
                    else
                    {
                        m_fadeColor = new Color(0, 0, 0, 0);
                    }
                }
                else
                {
                    if (m_isFadeIn || (!m_isFadeIn && m_isImmediate))
                    {
                        m_fadeColor = Color.white;
                    }
                    else
                    {
                        m_fadeColor = new Color(1, 1, 1, 0);
                    }
                }

                m_manualFadeTime = intentCustom.GetStructParam<float>(ParamKeyManualFadeTime);
                m_isShowLoadingImage = intentCustom.GetStructParam<bool>(ParamKeyIsShowLoading);
            }
        }

        protected float GetFadeInOutEndTime()
        {
            float fadeTime;
            // Immediate fades use the controller's immediate time. Otherwise a manual time of 0
            // (absolute value below float.Epsilon) selects the fixed time, and any other value is
            // used as is. For example, manual 1.5 gives 1.5 and manual 0 gives the fixed time.
            if (m_isImmediate)
            {
                fadeTime = m_mainCtrl.GetImmediateFadeTime();
            }
            else
            {
                fadeTime = System.Math.Abs(m_manualFadeTime) < float.Epsilon ? m_mainCtrl.GetFixedFadeTime() : m_manualFadeTime;
            }

            return fadeTime;
        }

        protected void CalcAutoFadeInDelayTime()
        {
            if (m_isAutoFadeIn)
            {
                if (m_isNeedExecuteFade)
                {
                    // Subtracts the controller's immediate or fixed duration, not
                    // m_manualFadeTime. For example, autoFadeInTime 3 with a fixed time of 1
                    // schedules the fade-in 2 s from now, and any result of 0 or less becomes 0.1
                    // s.
                    float delayTime = m_autoFadeInTime - (m_isImmediate ? m_mainCtrl.GetImmediateFadeTime() : m_mainCtrl.GetFixedFadeTime());
                    delayTime = delayTime > 0 ? delayTime : 0.1f;
                    m_autoFadeInOutTime = Timer.m_currTime.AddSeconds(delayTime);
                }
                else
                {
                    // No new fade-out played because the direction was unchanged, so the whole
                    // autoFadeInTime counts from now.
                    m_autoFadeInOutTime = Timer.m_currTime.AddSeconds(m_autoFadeInTime);
                }
            }
            else if (m_isFadeIn)
            {
                // A plain fade-in clears any scheduled auto fade-in time.
                m_autoFadeInOutTime = DateTime.MinValue;
            }
        }

        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// Single UI layer loaded from the fade prefab. InitAllUIControllers takes its controller
        /// from index 0.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc("ScreenFadeInOutUILayer", "Assets/GameProject/RuntimeAssets/UI/Prefabs/Common_ABS/ScreenFadeInOutUIPrefab.prefab") { m_isUILayer = true },
        };

        /// <summary>
        /// The controller sits on the prefab root ("./") and is created from the type named in the
        /// TypeDNName string.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc("ScreenFadeInOutUIController", (int)EnumScreenFadeInOutUILayer.ScreenFadeInOut) { m_attachPath = "./", m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ScreenFadeInOutUIController") },
        };

        private bool m_isFadeIn;                        // 淡入、淡出
        /// <summary>
        /// True means a new fade must play. GetParamFromUIIntent sets it to false when the
        /// direction repeats, and ClearContextOnUpdateViewEnd sets it back to true.
        /// </summary>
        private bool m_isNeedExecuteFade = true;        // 本次淡式状态是否和上次相同
        private bool m_isImmediate;                     // 是否立即执行
        private bool m_isAutoFadeIn;                    // 是动画结束后自动反向淡式
        private float m_autoFadeInTime;                 // 反向淡式渐变时间
        private Color m_fadeColor;                      // 颜色值
        private Action m_onEnd;                         // 动画执行完成之后执行的任务
        /// <summary>
        /// DateTime.MinValue means nothing is scheduled. TickAutoFadeIn compares the value against
        /// Timer.m_currTime.
        /// </summary>
        private DateTime m_autoFadeInOutTime;           // 中间界面下一次淡入或淡出的时间
        private float m_manualFadeTime;                 // 手动设置淡入淡出特效的时间
        private bool m_isShowLoadingImage;
        private bool m_isDuringFadeInOut;               // 是否正在执行FadeInOut打开动画有的情况当前处在pause状态下,但是仍需等待FadeInOut结束后才进行真的pause

    }
}

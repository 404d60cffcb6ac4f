/*
 * Plays cut-scene animations one at a time through a UI task that queues requests. A static
 * starter packs the asset name, end callback and render camera into a custom intent, and each
 * start, resume or new intent turns that intent into a CutSceneAnimationInfo and enqueues it. The
 * update pipeline dequeues an entry only while nothing is playing, loads its asset as a dynamic
 * resource, and UpdateView hands it to the single controller. When the controller reports the end,
 * the callback runs once and the task either reruns the pipeline for the next queued entry or
 * stops.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Scene;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CutScenePlayerUITask : UITaskBase
    {
        private CutScenePlayerUIController m_mainCtrl;


        /// <summary>
        /// Per-request data; m_onEnd is cleared after it fires so a request's callback runs at most
        /// once.
        /// </summary>
        public class CutSceneAnimationInfo
        {
            public string m_cutSceneAssetName;
            public Action m_onEnd;
            public Camera m_reanderCamera;
        }

        protected CutSceneAnimationInfo m_currCutSceneInfo;

        /// <summary>
        /// Set in UpdateView when playback begins and cleared in OnCutSceneAniamtionEnd; it gates
        /// both dequeueing and starting playback.
        /// </summary>
        protected bool m_isPlaying;

        /// <summary>
        /// Pending requests in arrival order; entries pile up here while an animation plays and are
        /// taken one per pipeline run.
        /// </summary>
        protected Queue<CutSceneAnimationInfo> m_cachedCutSceneAniamtionList
                    = new Queue<CutSceneAnimationInfo>();

        public const string ParamKeyCutSceneAssetName = "CutSceneAssetName";
        public const string ParamKeyRenderCamera = "RenderCamera";
        public const string ParamKeyOnEndFunc = "OnEndFunc";

        public CutScenePlayerUITask(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Returns the started task, or logs an error and returns null when the manager gives back
        /// nothing of this type. renderCamera defaults to null, which UpdateView turns into true
        /// for the controller's first argument.
        /// </summary>
        public static CutScenePlayerUITask StartPlayCutSceneAnimation(string cutSceneAssetName, Action onEnd, Camera renderCamera = null)
        {
            var intentCustom = new UIIntentCustom(TaskName, null);
            intentCustom.SetParam(ParamKeyCutSceneAssetName, cutSceneAssetName);
            intentCustom.SetParam(ParamKeyRenderCamera, renderCamera);
            intentCustom.SetParam(ParamKeyOnEndFunc, onEnd);

            var uiTask = UIManager.Instance.StartUITask(intentCustom) as CutScenePlayerUITask;
            if (uiTask == null)
            {
                Debug.LogError("CutScenePlayerUITask error: start CutScenePlayerUITask fail");
                return null;
            }

            return uiTask;
        }

        /// <summary>
        /// Only forwards to the controller and does nothing before InitAllUIControllers has set it;
        /// the queue and m_isPlaying are not touched here.
        /// </summary>
        public void StopPlayCutSceneAniamtion()
        {
            if(m_mainCtrl!=null)
            {
                m_mainCtrl.StopCutSceneAnimation();
            }
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            InitPipeLineCtxStateFromUIIntent(intent);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Re-pushes the main layer when it has left the scene stack so the resumed animation
            // has a layer to show on; the resuming intent is then queued like a new one.
            if (MainLayer != null)
            {
                if (MainLayer.State != SceneLayerBase.LayerState.InStack)
                {
                    SceneManager.Instance.PushLayer(MainLayer);
                }
            }

            InitPipeLineCtxStateFromUIIntent(intent);

            return base.OnResume(intent, onPipelineEnd);
        }

        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Without a main layer the intent is rejected before anything is enqueued.
            if (MainLayer == null)
            {
                return false;
            }

            InitPipeLineCtxStateFromUIIntent(intent);

            return base.OnNewIntent(intent, onPipelineEnd);
        }

        protected override void OnTick()
        {
            base.OnTick();
            if (m_mainCtrl != null)
            {
                m_mainCtrl.OnTick();
            }
        }

        /// <summary>
        /// Returning false while playing keeps the queue untouched, so a request arriving
        /// mid-animation waits. Example: A plays, B arrives through OnNewIntent and is enqueued;
        /// UpdateView also skips it because m_isPlaying is true; when A ends the queue count is 1,
        /// so the pipeline restarts, B is dequeued and played.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            if (m_isPlaying)
            {
                return false;
            }

            return true;
        }

        protected override void UpdateDataCache()
        {
            if (m_cachedCutSceneAniamtionList.Count > 0)
            {
                m_currCutSceneInfo = m_cachedCutSceneAniamtionList.Dequeue();
            }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            if (m_currCutSceneInfo != null)
            {
                return !string.IsNullOrEmpty(m_currCutSceneInfo.m_cutSceneAssetName);
            }

            return false;
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            var assetPaths = new List<string> {m_currCutSceneInfo.m_cutSceneAssetName};

            return assetPaths;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            // Only the first controller is used; a controller of another type leaves m_mainCtrl
            // null and no events are hooked.
            if (m_uiCtrlArray.Length > 0)
            {
                m_mainCtrl = m_uiCtrlArray[0] as CutScenePlayerUIController;
            }

            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnCutSceneAnimationEnd += OnCutSceneAniamtionEnd;
                m_mainCtrl.EventOnCutSceneAnimationAttached += OnCutSceneAnimationAttached;
                m_mainCtrl.SetButtonDoubleClickListener("BackGroupButton", OnBackgrondButtoneDoubleClick);
            }
        }

        protected override void UpdateView()
        {
            // The fade-in starts on every view update, even when no new animation starts.
            ScreenFadeInOutUITask.StartManualFadeIn(1f, null, true);

            if (m_currCutSceneInfo != null && !m_isPlaying)
            {
                m_isPlaying = true;
                // The first argument is true when no render camera was given; the loaded resources
                // are passed in m_dynamicResCacheDict.
                m_mainCtrl.PlayCutSceneAnimation(m_currCutSceneInfo.m_reanderCamera == null,
                    m_currCutSceneInfo.m_cutSceneAssetName, m_dynamicResCacheDict);
            }
        }

        protected override void PostUpdateView()
        {
        }

        protected void OnCutSceneAniamtionEnd()
        {
            m_isPlaying = false;

            if (m_currCutSceneInfo != null
                && m_currCutSceneInfo.m_onEnd != null)
            {
                m_currCutSceneInfo.m_onEnd();
                m_currCutSceneInfo.m_onEnd = null;
            }

            m_currCutSceneInfo = null;
            // A non-empty queue reruns the pipeline to dequeue and play the next entry; otherwise
            // the whole task stops.
            if (m_cachedCutSceneAniamtionList.Count > 0)
            {
                StartUpdatePipeLine();
            }
            else
            {
                Stop();
            }
        }

        protected void OnBackgrondButtoneDoubleClick(UIControllerBase ctrl)
        {
            // Double-clicking the background button skips the current animation by stopping it.
            Debug.Log("跳过cg 双击");
            StopPlayCutSceneAniamtion();
        }

        protected void OnCutSceneAnimationAttached()
        {
            // Copies the controller's render settings onto the main layer once the animation is
            // attached; a null description leaves the layer's settings unchanged.
            var desc = m_mainCtrl.GetLayerRenderSettingDesc();
            if (desc != null)
            {
                MainLayer.GetRenderSetting().CopyFrom(desc);
            }
        }

        protected void InitPipeLineCtxStateFromUIIntent(UIIntent intent)
        {
            UIIntentCustom intentCustom = intent as UIIntentCustom;
            // A new entry is enqueued for every intent; a non-custom intent yields an entry with
            // all fields null.
            var cutSceneInfo = new CutSceneAnimationInfo();

            if (intentCustom != null)
            {
                cutSceneInfo.m_cutSceneAssetName = intentCustom.GetClassParam<string>(ParamKeyCutSceneAssetName);
                cutSceneInfo.m_onEnd = intentCustom.GetClassParam<Action>(ParamKeyOnEndFunc);
                cutSceneInfo.m_reanderCamera = intentCustom.GetClassParam<Camera>(ParamKeyRenderCamera);
                // reset action to null to avoid intent clone deep copy problem
                intentCustom.SetParam(ParamKeyOnEndFunc, null);
            }
            m_cachedCutSceneAniamtionList.Enqueue(cutSceneInfo);
        }

        protected override LayerDesc[] LayerDescArray
        {
            get { return m_layerDescArray; }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get { return m_uiCtrlDescArray; }
        }

        /// <summary>
        /// One non-UI layer loaded from the cut-scene prefab; the controller below attaches to its
        /// root.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc(){ m_layerName = "CutScenePlayerUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Other_ABS/CutScenePlayerUIPrefab.prefab",
            m_isUILayer = false},
        };

        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc()
            {
                m_attachLayerName = "CutScenePlayerUILayer",
                m_attachPath = "/",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CutScenePlayerUIController"),
                m_ctrlName = "CutScenePlayerUIController",
            },
        };

        public const string TaskName = "CutScenePlayerUITask";
    }
}

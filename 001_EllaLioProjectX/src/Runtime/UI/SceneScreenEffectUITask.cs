/*
 * Queues scene screen effect requests and shows them through the UI task's update pipeline. Each
 * request's effect type goes into the waiting list; UpdateDataCache moves waiting types into the
 * processing list, resources are collected for types never shown successfully, and UpdateView
 * hands each processing type to SceneScreenEffectUIController before clearing the list. OnTick
 * restarts the pipeline when it is idle and requests are still waiting, so requests that arrive
 * through OnNewIntent are shown on a later pass. Pausing drops every queued request and moves all
 * shown effects into the controller's pool.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ZendaNex.Runtime.Scene;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SceneScreenEffectUITask : UITaskBase
    {
        public const string SceneScreenEffectUIMode_NormalMode = "SceneScreenEffectUIMode_NormalMode";

        public SceneScreenEffectUITask(string name) : base(name)
        {
        }

        /// <summary>
        /// 〖可直接使用〗开始场景表现
        /// </summary>
        public static void StartSceneScreenEffect(SceneScreenEffectType effectType)
        {
            // The intent carries the effect type under ParamKey_EffectType, which
            // GetEffectTypeParamFromIntent reads back in OnStart, OnResume and OnNewIntent.
            var intent = new UIIntentCustom(TaskName, SceneScreenEffectUIMode_NormalMode);
            intent.SetParam(ParamKey_EffectType, effectType);

            UIManager.Instance.StartUITask(intent, false, false, null, null);
        }

        /// <summary>
        /// 〖可直接使用〗停止场景表现
        /// </summary>
        public static void StopSceneScreenEffect(SceneScreenEffectType effectType)
        {
            // If the task is not found or not running, nothing happens; otherwise the effect moves
            // to the controller's pool, and a type that is not shown only logs an error there.
            var task = UIManager.Instance.FindUITaskWithName(TaskName, true) as SceneScreenEffectUITask;
            if (task != null && task.State == Task.TaskState.Running)
            {
                task.m_mainCtrl.RemoveSceneScreenEffect(effectType);
            }
        }

        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Only queues the type; no pipeline starts here, and OnTick picks the entry up once
            // the pipeline is idle.
            m_waitForDisplayEffectTypeList.Add(GetEffectTypeParamFromIntent(intent));
            onPipelineEnd?.Invoke(true);
            return true;
        }

        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();

            RegisterModesDefine(SceneScreenEffectUIMode_NormalMode
                );
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx = GetPipeLineCtx();
            // Setting the mask before the pipeline starts makes OnTick treat the pipeline as busy
            // until the context stops reporting this mask as needing update.
            m_currPipeLineCtx.AddUpdateMask(m_updateMaskForPipelineExecuting);
            m_waitForDisplayEffectTypeList.Add(GetEffectTypeParamFromIntent(intent));
            return StartUpdatePipeLine(intent, false, false, true, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_currPipeLineCtx.AddUpdateMask(m_updateMaskForPipelineExecuting);
            m_waitForDisplayEffectTypeList.Add(GetEffectTypeParamFromIntent(intent));
            // The main layer is pushed again only when it is not already in the scene stack.
            if (MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }
        protected override void OnPause()
        {
            // Queued and in-flight requests are discarded rather than shown after a resume;
            // m_touchedEffectTypeSet is kept.
            m_processingEffectTypeList.Clear();
            m_waitForDisplayEffectTypeList.Clear();
            m_mainCtrl.RemoveAllSceneScreenEffect();
            base.OnPause();
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        /// <summary>
        /// Loading is requested only if some processing type is not in m_touchedEffectTypeSet, that
        /// is, has never been added successfully.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            foreach (var effectType in m_processingEffectTypeList)
            {
                if (!m_touchedEffectTypeSet.Contains(effectType))
                {
                    return true;
                }
            }
            return false;
        }

        protected override void UpdateDataCache()
        {
            // IsNeedUpdateDataCache always returns true, so every pipeline pass moves all waiting
            // types here; a type requested twice appears twice.
            m_processingEffectTypeList.AddRange(m_waitForDisplayEffectTypeList);
            m_waitForDisplayEffectTypeList.Clear();
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resPathList = new List<string>();
            foreach (var effectType in m_processingEffectTypeList)
            {
                if (!m_touchedEffectTypeSet.Contains(effectType))
                {
                    var resPath = SolarSystemUIHelper.GetSceneScreenEffectResPathByType(effectType);
                    // Example: the same new type requested twice in one pass yields a single path
                    // in the list.
                    if (!resPathList.Contains(resPath))
                    {
                        resPathList.Add(resPath);
                    }
                }
            }
            return resPathList;
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            // The task describes one controller, so index 0 is it; with an empty array m_mainCtrl
            // stays null.
            if (m_uiCtrlArray.Length >= 1)
                m_mainCtrl = m_uiCtrlArray[0] as SceneScreenEffectUIController;
        }

        protected override void UpdateView()
        {
            foreach (var effectType in m_processingEffectTypeList)
            {
                // A failed add, because the type is already shown or its resource is not in
                // m_dynamicResCacheDict, is skipped and not recorded; a success is recorded so its
                // resource is not requested on later passes.
                if (!m_mainCtrl.AddSceneScreenEffect(effectType, m_dynamicResCacheDict))
                {
                    continue;
                }
                m_touchedEffectTypeSet.Add(effectType);
            }
            // Cleared even when adds failed, so a failed type is shown only if it is requested
            // again.
            m_processingEffectTypeList.Clear();
        }

        protected override void OnTick()
        {
            if (m_currPipeLineCtx != null)
            {
                if (!m_currPipeLineCtx.IsNeedUpdate(m_updateMaskForPipelineExecuting)
                && m_waitForDisplayEffectTypeList.Count != 0)
                {
                    m_currPipeLineCtx.AddUpdateMask(m_updateMaskForPipelineExecuting);
                    // A null intent is enough because the pipeline works from the queued lists.
                    StartUpdatePipeLine(null, false, false, true, null);
                }
            }

            base.OnTick();
        }

        private SceneScreenEffectType GetEffectTypeParamFromIntent(UIIntent intent)
        {
            UIIntentCustom intentCustom = intent as UIIntentCustom;
            return intentCustom.GetStructParam<SceneScreenEffectType>(ParamKey_EffectType);
        }

        protected override LayerDesc[] LayerDescArray { get { return m_layerDescArray; } }
        protected override UIControllerDesc[] UICtrlDescArray { get { return m_uiCtrlDescArray; } }

        public const string TaskName = "SceneScreenEffectUITask";

        SceneScreenEffectUIController m_mainCtrl = null;

        private List<SceneScreenEffectType> m_waitForDisplayEffectTypeList = new List<SceneScreenEffectType>();
        private List<SceneScreenEffectType> m_processingEffectTypeList = new List<SceneScreenEffectType>();
        /// <summary>
        /// Types added successfully at least once; nothing in this class removes entries, so the
        /// set only grows.
        /// </summary>
        private HashSet<SceneScreenEffectType> m_touchedEffectTypeSet = new HashSet<SceneScreenEffectType>(new CommonEnumComparerUtil.SceneScreenEffectTypeComparer());
        public const string ParamKey_EffectType = "EffectType";
        private const int m_updateMaskForPipelineExecuting = 0;

        LayerDesc[] m_layerDescArray = new LayerDesc[] {
                new LayerDesc() {
                    m_layerName = "SceneScreenEffectUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Other_ABS/SceneScreenEffectUIPrefab.prefab",
                    m_isUILayer = true,
                },
         };

        UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[] {
                 new UIControllerDesc() {
                    m_attachLayerName = "SceneScreenEffectUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new global::EllaLio.ZendaNex.Runtime.TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SceneScreenEffectUIController"),
                    m_ctrlName = "SceneScreenEffectUIController",
                 },
         };
    }
}

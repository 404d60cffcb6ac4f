/*
 * Runs one guide step whose prefab and copied UI paths come from the configuration row of a
 * SystemFuncDescType. StartCustomUserGuideUITask puts the function type, optional extra paths and
 * a callback into an intent. UpdateDataCache reads that intent and the configuration row into
 * fields, and CollectAllStaticResDescForLoad turns the stored asset path into the layer's full
 * prefab path, so it needs UpdateDataCache to have run first. InitAllUIControllers links the
 * controller's button to OnCustomLayerButtonClick. UpdateView clones the paths and plays "Show",
 * and a click plays "Close", stops the task and then calls the caller's callback.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
	using EllaLio.ZendaNex.Runtime;
	using EllaLio.ZendaNex.Runtime.UI;
	using EllaLio.ZendaNex.Runtime.Scene;
	using EllaLio.ProjectX.Common;
	using EllaLio.ConfigData;
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using UnityEngine;
	using IL;

    public class CustomUserGuideUITask : UITaskBase
    {
        
        /// <summary>
        /// Each static DelegateBridge field, when non-null, takes over the matching member, which
        /// then returns the bridge's result instead of running its own body.
        /// </summary>
        private static DelegateBridge _c__Hotfix_ctor;

        private static DelegateBridge __Hotfix_StartCustomUserGuideUITask;

        private static DelegateBridge __Hotfix_OnResume;

        private static DelegateBridge __Hotfix_IsNeedLoadStaticRes;

        private static DelegateBridge __Hotfix_IsNeedUpdateDataCache;

        private static DelegateBridge __Hotfix_UpdateDataCache;

        private static DelegateBridge __Hotfix_CollectAllStaticResDescForLoad;

        private static DelegateBridge __Hotfix_InitAllUIControllers;

        private static DelegateBridge __Hotfix_UpdateView;

        private static DelegateBridge __Hotfix_GetCustomLayerResPath;

        private static DelegateBridge __Hotfix_OnCustomLayerButtonClick;

        private static DelegateBridge __Hotfix_get_LayerDescArray;

        private static DelegateBridge __Hotfix_get_UICtrlDescArray;
        /// <summary>
        /// Path relative to the guide-layer prefab folder, read from configuration;
        /// GetCustomLayerResPath adds the folder prefix.
        /// </summary>
        private string m_layerResPath;

        /// <summary>
        /// Either the configuration's own list or a copy of it with the intent's dynamic paths
        /// appended; UpdateView hands it to the controller for cloning.
        /// </summary>
        private List<string> m_customLayerCopyPathList;

        /// <summary>
        /// Caller's callback from the intent; it may be null, in which case closing only stops the
        /// task.
        /// </summary>
        private Action m_onLayerButtonClick;

        private CustomUserGuideUIController m_mainCtrl;

        /// <summary>
        /// Intent keys shared by StartCustomUserGuideUITask and UpdateDataCache; the "LayerResPath"
        /// key holds the SystemFuncDescType value, not a path.
        /// </summary>
        private const string ParamKeySystemFuncDescType = "LayerResPath";
        private const string ParamKeyLayerButtonClick = "LayerButtonClick";
        private const string ParamKeyLayerDynamicCopyPathList = "LayerDynamicCopyPathList";
        public const string TaskName = "CustomUserGuideUITask";

        /// <summary>
        /// One UI layer whose resource path starts empty and is filled in
        /// CollectAllStaticResDescForLoad.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc
            {
                m_layerName = "UserGuideRepeatCustomLayer",
                m_layerResPath = string.Empty,
                m_isUILayer = true
            }
        };
        /// <summary>
        /// Attaches the controller at the layer root; m_attachLayerName must match the layer name
        /// above for the controller to be bound to that layer.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                m_attachLayerName = "UserGuideRepeatCustomLayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.CustomUserGuideUIController"),
                m_ctrlName = "CustomUserGuideUIController"
            }
        };

        /// <summary>
        /// Apart from the base constructor, the only work is the optional bridge call, made after
        /// base(name) has run.
        /// </summary>
        public CustomUserGuideUITask(string name)
            : base(name)
        {
            DelegateBridge _c__Hotfix_ctor = CustomUserGuideUITask._c__Hotfix_ctor;
            if (_c__Hotfix_ctor != null)
            {
                _c__Hotfix_ctor.__Gen_Delegate_Imp5(this, name);
            }
        }

        /// <summary>
        /// A null path list means only the configured paths are cloned, and a null callback means
        /// nothing extra runs after closing; the task is started through UIManager with the packed
        /// intent.
        /// </summary>
        public static void StartCustomUserGuideUITask(SystemFuncDescType funcType, List<string> dynamicCopyPathList = null, Action onButtonClick = null)
        {
            DelegateBridge __Hotfix_StartCustomUserGuideUITask = CustomUserGuideUITask.__Hotfix_StartCustomUserGuideUITask;
            if (__Hotfix_StartCustomUserGuideUITask != null)
            {
                __Hotfix_StartCustomUserGuideUITask.__Gen_Delegate_Imp5311(funcType, dynamicCopyPathList, onButtonClick);
            }
            else
            {
                UIIntentCustom intent = new UIIntentCustom("CustomUserGuideUITask", null);
                intent.SetParam("LayerButtonClick", onButtonClick);
                intent.SetParam("LayerResPath", funcType);
                intent.SetParam("LayerDynamicCopyPathList", dynamicCopyPathList);
                UIManager.Instance.StartUITask(intent, false, false, null, null);
            }
        }

        /// <summary>
        /// The main layer is pushed only when it is not already in the stack, so resuming a task
        /// whose layer is still shown does not push it a second time.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            DelegateBridge __Hotfix_OnResume = CustomUserGuideUITask.__Hotfix_OnResume;
            if (__Hotfix_OnResume != null)
            {
                return __Hotfix_OnResume.__Gen_Delegate_Imp43(this, intent, onPipelineEnd);
            }
            if (this.MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(this.MainLayer);
            }
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// Without a bridge this returns true, so the base is always told that static resources
        /// must be loaded.
        /// </summary>
        protected override bool IsNeedLoadStaticRes()
        {
            DelegateBridge __Hotfix_IsNeedLoadStaticRes = CustomUserGuideUITask.__Hotfix_IsNeedLoadStaticRes;
            return __Hotfix_IsNeedLoadStaticRes == null || __Hotfix_IsNeedLoadStaticRes.__Gen_Delegate_Imp9(this);
        }

        /// <summary>
        /// Without a bridge this returns true, so the base is always told that UpdateDataCache must
        /// run.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            DelegateBridge __Hotfix_IsNeedUpdateDataCache = CustomUserGuideUITask.__Hotfix_IsNeedUpdateDataCache;
            return __Hotfix_IsNeedUpdateDataCache == null || __Hotfix_IsNeedUpdateDataCache.__Gen_Delegate_Imp9(this);
        }

        protected override void UpdateDataCache()
        {
            DelegateBridge __Hotfix_UpdateDataCache = CustomUserGuideUITask.__Hotfix_UpdateDataCache;
            if (__Hotfix_UpdateDataCache != null)
            {
                __Hotfix_UpdateDataCache.__Gen_Delegate_Imp1(this);
            }
            else
            {
                base.UpdateDataCache();
                // The function type must have a configuration row, because the lookup result is
                // used without a null check.
                SystemFuncDescType structParam = ((UIIntentCustom)base.CurrentIntent).GetStructParam<SystemFuncDescType>("LayerResPath");
                ConfigDataSystemFunctionDescription configDataSystemFunctionDescription = ConfigDataHelper.ConfigDataLoader.GetConfigDataSystemFunctionDescription((int)structParam);
                this.m_layerResPath = configDataSystemFunctionDescription.CustomLayerAssetPath;
                // The list from config is used directly unless dynamic paths are given; then it is
                // copied first so the config's own list is not changed.
                this.m_customLayerCopyPathList = configDataSystemFunctionDescription.StaticCopyPathList;
                // Dynamic paths are appended after the configured ones, so they are cloned last: a
                // configured list [A, B] with dynamic [C] gives [A, B, C].
                List<string> classParam = ((UIIntentCustom)base.CurrentIntent).GetClassParam<List<string>>("LayerDynamicCopyPathList");
                if (classParam != null)
                {
                    this.m_customLayerCopyPathList = new List<string>(this.m_customLayerCopyPathList);
                    foreach (string item in classParam)
                    {
                        this.m_customLayerCopyPathList.Add(item);
                    }
                }
                this.m_onLayerButtonClick = ((UIIntentCustom)base.CurrentIntent).GetClassParam<Action>("LayerButtonClick");
            }
        }

        protected override List<LayerDesc> CollectAllStaticResDescForLoad()
        {
            DelegateBridge __Hotfix_CollectAllStaticResDescForLoad = CustomUserGuideUITask.__Hotfix_CollectAllStaticResDescForLoad;
            if (__Hotfix_CollectAllStaticResDescForLoad != null)
            {
                return __Hotfix_CollectAllStaticResDescForLoad.__Gen_Delegate_Imp303(this);
            }
            // Sets the full prefab path on the single layer description before the base collects
            // descriptions for loading; it reads m_layerResPath, so UpdateDataCache must already
            // have filled it.
            LayerDesc arg = this.m_layerDescArray[0];
            arg.m_layerResPath = this.GetCustomLayerResPath(this.m_layerResPath);
            return base.CollectAllStaticResDescForLoad();
        }

        protected override void InitAllUIControllers()
        {
            DelegateBridge __Hotfix_InitAllUIControllers = CustomUserGuideUITask.__Hotfix_InitAllUIControllers;
            if (__Hotfix_InitAllUIControllers != null)
            {
                __Hotfix_InitAllUIControllers.__Gen_Delegate_Imp1(this);
            }
            else
            {
                base.InitAllUIControllers();
                // The as-cast yields null when the first controller is not a
                // CustomUserGuideUIController, and then no button handler or margin adjustment is
                // set up.
                this.m_mainCtrl = (this.m_uiCtrlArray[0] as CustomUserGuideUIController);
                if (this.m_mainCtrl != null)
                {
                    this.m_mainCtrl.EventOnCustomLayerButtonClick = OnCustomLayerButtonClick;
                    GraphicSettingHelper.MarginAdjustHorizontal(this.m_mainCtrl.MarginAdjustRootTransform as RectTransform);
                }
            }
        }

        protected override void UpdateView()
        {
            DelegateBridge __Hotfix_UpdateView = CustomUserGuideUITask.__Hotfix_UpdateView;
            if (__Hotfix_UpdateView != null)
            {
                __Hotfix_UpdateView.__Gen_Delegate_Imp1(this);
            }
            else
            {
                // Uses m_mainCtrl without a check, so InitAllUIControllers must have found the
                // controller; each call instantiates another full set of clones before "Show"
                // plays with same-state refresh allowed.
                this.m_mainCtrl.CopyLayerByPathList(this.m_customLayerCopyPathList);
                base.PlayUIProcess(this.m_mainCtrl.GetMainUIProcess(true, false, true), true, null, false);
            }
        }

        private string GetCustomLayerResPath(string configPath)
        {
            DelegateBridge __Hotfix_GetCustomLayerResPath = CustomUserGuideUITask.__Hotfix_GetCustomLayerResPath;
            if (__Hotfix_GetCustomLayerResPath != null)
            {
                return __Hotfix_GetCustomLayerResPath.__Gen_Delegate_Imp44(this, configPath);
            }
            // Prefixes the configured path with the fixed prefab folder, for example
            // "Step1.prefab" becomes
            // "Assets/GameProject/RuntimeAssets/UI/Prefabs/Other_ABS/UserGuideCustomLayer/Step1.prefab";
            // an empty configPath yields just the folder.
            return $"{"Assets/GameProject/RuntimeAssets/UI/Prefabs/Other_ABS/UserGuideCustomLayer/"}{configPath}";
        }

        protected void OnCustomLayerButtonClick(UIControllerBase controllerBase)
        {
            DelegateBridge __Hotfix_OnCustomLayerButtonClick = CustomUserGuideUITask.__Hotfix_OnCustomLayerButtonClick;
            if (__Hotfix_OnCustomLayerButtonClick != null)
            {
                __Hotfix_OnCustomLayerButtonClick.__Gen_Delegate_Imp5(this, controllerBase);
            }
            else
            {
                // An empty parallel process is created and the "Close" effect is added as its
                // child, so the completion delegate fires when that effect ends.
                CommonUIStateEffectProcess commonUIStateEffectProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[0]);
                commonUIStateEffectProcess.AddChild(this.m_mainCtrl.GetMainUIProcess(false, false, true));
                base.PlayUIProcess(commonUIStateEffectProcess, true, delegate(UIProcess p, bool r)
                {
                    // The task is stopped before the caller's callback runs, so the callback only
                    // ever sees this task already stopped.
                    this.Stop();
                    if (this.m_onLayerButtonClick != null)
                    {
                        this.m_onLayerButtonClick();
                    }
                }, false);
            }
        }

        /// <summary>
        /// Returns the single-layer array unless a bridge replaces it; the base reads it to know
        /// which layers to build.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                DelegateBridge __Hotfix_get_LayerDescArray = CustomUserGuideUITask.__Hotfix_get_LayerDescArray;
                return (__Hotfix_get_LayerDescArray == null) ? this.m_layerDescArray : __Hotfix_get_LayerDescArray.__Gen_Delegate_Imp309(this);
            }
        }

        /// <summary>
        /// Returns the single controller description unless a bridge replaces it.
        /// </summary>
        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                DelegateBridge __Hotfix_get_UICtrlDescArray = CustomUserGuideUITask.__Hotfix_get_UICtrlDescArray;
                return (__Hotfix_get_UICtrlDescArray == null) ? this.m_uiCtrlDescArray : __Hotfix_get_UICtrlDescArray.__Gen_Delegate_Imp310(this);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The star map of one solar system: its planets and buildings drawn in a 3D scene under the
    /// star map panel. It is opened through StarMapManagerUITask, which listens to its events to
    /// go back, to the starfield map or to a destination.
    /// </summary>
    public partial class StarMapForSolarSystemUITask : UITaskBase
    {
        /// <summary>
        /// A request to scan for signals as soon as the map opens.
        /// </summary>
        public class SignalAutoScanIntent
        {
        }

        /// <summary>
        /// The repeatable user guides the map starts when it opens; each is started once.
        /// </summary>
        public class RepeatableUserGuideIntent
        {
            public bool IsWormholeUserGuideActive { get; set; }
            public bool IsInfectUserGuideActive { get; set; }
            public bool IsFreeQuestUserGuideActive { get; set; }
            public QuestType FreeQuestTypeForUserGuide { get; set; }
            public bool IsDelegateSignalMineralUserGuideActive { get; set; }
            public bool IsDelegateSignalFightUserGuideActive { get; set; }
            public bool IsPVPSignalUserGuideActive { get; set; }
        }

        public const string TaskName = "StarMapForSolarSystemUITask";
        private const string ParamKeySolarSystemId = "SolarSystemId";
        private const string ParamKeyAutoScanIntent = "AutoScanIntent";
        private const string ParamKeyFadeInEffectTimeLength = "FadeInEffectTimeLength";
        private const string ParamKeyRepeatableUserGuideIntent = "RepeatableUserGuideIntent";
        private const string ParamKeyDefaultSelectedTab = "DefaultSelectedTab";
        private const string StarMapForSolarSystemUILayerAssetName = "Assets/GameProject/RuntimeAssets/UI/Prefabs/StarMap_ABS/StarMapForSolarSystemUIPrefab.prefab";
        private const string StarMapForSolarSystem3DLayerAssetName = "Assets/GameProject/RuntimeAssets/UI/Prefabs/StarMap_ABS/SolarSystem3DScenePrefab.prefab";

        private readonly LayerDesc[] m_layerDescArray;
        private readonly UIControllerDesc[] m_uiCtrlDescArray;
        private StarMapForSolarSystemUIController m_mainCtrl;
        private StarMapForSolarSystem3DSceneController m_threeDStarMapCtrl;

        private int m_solarSystemId;
        private GDBSolarSystemInfo m_solarSystemInfo;
        private string m_currSolarSystemSkyBoxResPath;
        private float m_fadeInTimeLength;
        private SignalAutoScanIntent m_autoScanIntent;
        private RepeatableUserGuideIntent m_repeatableUserGuideIntent;
        private string m_defaultSelectedTab;
        private float? m_cameraOffset;
        private Vector2? m_cameraRotation;

        public event Action EventOnBackToMainTask;

        /// <summary>
        /// Oriented solar system id, quest instance id, fade-in length of the starfield map.
        /// </summary>
        public event Action<int, int, float> EventOnBackToStarfieldUITask;

        public event Action<ulong> EventOnStrikeForQuest;

        public event Action<LBPVPInvadeRescue> EventOnRescueStrikeButtonClick;

        public event Action<ulong, Action<bool>> EventOnStrikeForDelegateSignal;

        public event Action<ulong> EventOnStrikeForPVPSignal;

        public event Action<NavigationNodeType, int, int, uint> EventOnStrikeForCelestialOrBuildingOrGlobalScene;

        public event Action<int, ConfigDataWormholeStarGroupInfo> EventOnStrikeForAnotherSolarSystemWormhole;

        public event Action EventOnBaseRedeployInfoPanelClick;

        public event Action<GDBSolarSystemInfo, int> EventOnStartRedeployButtonClick;

        public event Action<GuildSentryInterestScene> EventOnGuildSentrySignalStrikeButtonClick;

        public event Action<SignalInfo> EventOnSpaceSignalStrikeButtonClick;

        public StarMapForSolarSystemUITask(string name)
            : base(name)
        {
            // Layer 0 is the star map panel and layer 1 the 3D scene, in the order InitLayerState
            // pushes them.
            m_layerDescArray = new LayerDesc[]
            {
                new LayerDesc
                {
                    m_layerName = "StarMapForSolarSystemUILayer",
                    m_layerResPath = StarMapForSolarSystemUILayerAssetName,
                    m_isUILayer = true
                },
                new LayerDesc
                {
                    m_layerName = "StarMapForSolarSystem3DLayer",
                    m_layerResPath = StarMapForSolarSystem3DLayerAssetName,
                    m_isUILayer = false
                }
            };
            m_uiCtrlDescArray = new UIControllerDesc[]
            {
                new UIControllerDesc
                {
                    m_attachLayerName = "StarMapForSolarSystemUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapForSolarSystemUIController"),
                    m_ctrlName = "StarMapForSolarSystemUIController"
                },
                new UIControllerDesc
                {
                    m_attachLayerName = "StarMapForSolarSystem3DLayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapForSolarSystem3DSceneController"),
                    m_ctrlName = "StarMapForSolarSystem3DSceneController"
                }
            };
        }

        /// <summary>
        /// Starts the map of a solar system; onEnd gets false when it could not be prepared.
        /// </summary>
        public static void StartStarMapForSolarSystemUITask(string mode, int solarSystemId, SignalAutoScanIntent autoScanIntent, float fadeInTimeLength,
            RepeatableUserGuideIntent repeatableUserGuideIntent, string defaultSelectedTab, Action<bool> onEnd)
        {
            UIIntentCustom intent = new UIIntentCustom(TaskName, mode);
            intent.SetParam(ParamKeySolarSystemId, solarSystemId);
            intent.SetParam(ParamKeyAutoScanIntent, autoScanIntent);
            intent.SetParam(ParamKeyFadeInEffectTimeLength, fadeInTimeLength);
            intent.SetParam(ParamKeyRepeatableUserGuideIntent, repeatableUserGuideIntent);
            intent.SetParam(ParamKeyDefaultSelectedTab, defaultSelectedTab);
            UIManager.Instance.StartUITaskWithPrepare(intent, res =>
            {
                if (!res && onEnd != null)
                {
                    onEnd(false);
                }
            }, true, onEnd, null);
        }

        /// <summary>
        /// The layer prefabs, kept loaded while the player is in space so the map opens at once.
        /// </summary>
        public static void CollectResPathForReserve(List<string> resList)
        {
            resList.Add(StarMapForSolarSystemUILayerAssetName);
            resList.Add(StarMapForSolarSystem3DLayerAssetName);
        }

        private ProjectXPlayerContext PlayerContext
        {
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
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
        /// The solar system's data is loaded before the map starts, so the skybox is known.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            int solarSystemId = (intent as UIIntentCustom).GetStructParam<int>(ParamKeySolarSystemId);
            PlayerContext.GDBDataLoader.GetGDBSolarSystemInfoAsync(solarSystemId, ssInfo =>
            {
                onPrepareEnd(ssInfo != null);
            });
        }

        protected override bool IsNeedUpdateDataCache()
        {
            return true;
        }

        protected override bool IsNeedLoadDynamicRes()
        {
            return m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume;
        }

        /// <summary>
        /// The intents and the fade-in are read once: they are cleared on the intent so a resume
        /// does not replay them.
        /// </summary>
        protected override void UpdateDataCache()
        {
            UIIntentCustom intent = m_currIntent as UIIntentCustom;
            int solarSystemId = intent.GetStructParam<int>(ParamKeySolarSystemId);
            if (solarSystemId != m_solarSystemId)
            {
                m_cameraOffset = null;
                m_cameraRotation = null;
            }
            m_solarSystemId = solarSystemId;
            m_fadeInTimeLength = intent.GetStructParam<float>(ParamKeyFadeInEffectTimeLength);
            m_autoScanIntent = intent.GetClassParam<SignalAutoScanIntent>(ParamKeyAutoScanIntent);
            m_repeatableUserGuideIntent = intent.GetClassParam<RepeatableUserGuideIntent>(ParamKeyRepeatableUserGuideIntent);
            m_defaultSelectedTab = intent.GetClassParam<string>(ParamKeyDefaultSelectedTab);
            intent.SetParam(ParamKeyFadeInEffectTimeLength, 0f);
            intent.SetParam(ParamKeyAutoScanIntent, null);
            intent.SetParam(ParamKeyRepeatableUserGuideIntent, null);

            m_solarSystemInfo = PlayerContext.GDBDataLoader.GetGDBSolarSystemInfo(m_solarSystemId);
            m_currSolarSystemSkyBoxResPath = null;
            if (m_solarSystemInfo != null)
            {
                ConfigDataGESolarSystemTemplateInfo templateInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGESolarSystemTemplateInfo(m_solarSystemInfo.TemplateId);
                if (templateInfo != null)
                {
                    ConfigDataGEOtherResPathDataInfo resPathInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGEOtherResPathDataInfo(templateInfo.SkyBoxResID);
                    m_currSolarSystemSkyBoxResPath = resPathInfo != null ? resPathInfo.ResPath : null;
                }
            }
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> resList = new List<string>();
            if (!string.IsNullOrEmpty(m_currSolarSystemSkyBoxResPath))
            {
                resList.Add(CommonLogicUtil.GetOtherArtResFullPath("Assets/GameProject/RuntimeAssets/", m_currSolarSystemSkyBoxResPath));
            }
            // The delegate signal list's rows take their icons from the loaded resources; a scan
            // may bring a signal of any row, and a mining signal shows its mineral's icon.
            foreach (ConfigDataSignalInfo signalInfo in ((ClientConfigDataLoader)ConfigDataHelper.ConfigDataLoader).GetAllConfigDataSignalInfo().Values)
            {
                resList.Add(CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Scanner/", signalInfo.IconResPath));
            }
            StoreItemUIHelper.CollectMineralTypeIconResPath(resList);
            // The quest tab's rows show their quests' icons.
            foreach (LBProcessingQuestBase quest in PlayerContext.GetLBQuest().GetProcessingQuestList())
            {
                if (!string.IsNullOrEmpty(quest.GetConfInfo().IconResPath))
                {
                    resList.Add(CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/", quest.GetConfInfo().IconResPath));
                }
            }
            return resList;
        }

        /// <summary>
        /// The 3D scene goes under the panel, so it is pushed first.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            if (m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[1]);
            }
            if (m_layerArray[0].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[0]);
            }
        }

        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            m_mainCtrl = m_uiCtrlArray[0] as StarMapForSolarSystemUIController;
            m_threeDStarMapCtrl = m_uiCtrlArray[1] as StarMapForSolarSystem3DSceneController;
            m_mainCtrl.EventOnCloseButtonClick += OnCloseButtonClick;
            m_mainCtrl.EventOnHomeButtonClick += OnCloseButtonClick;
            m_mainCtrl.EventOnBackToPreviousStarMapButtonClick += OnBackToStarfieldButtonClick;
            RegisterTabEvents();
        }

        /// <summary>
        /// Draws the solar system from the camera the player left, or from the drawing defaults
        /// on another system, and plays the fade-in once when one was asked for.
        /// </summary>
        protected override void UpdateView()
        {
            if (m_solarSystemInfo == null)
            {
                return;
            }
            float cameraOffset = m_cameraOffset.HasValue ? m_cameraOffset.Value : m_threeDStarMapCtrl.m_drawingConfig.m_defaultCameraOffset;
            Vector2 cameraRotation = m_cameraRotation.HasValue
                ? m_cameraRotation.Value
                : new Vector2(m_threeDStarMapCtrl.m_drawingConfig.m_defaultCameraPlatformRotateAngleForAxisX, m_threeDStarMapCtrl.m_drawingConfig.m_defaultCameraPlatformRotateAngleForAxisY);
            UnityEngine.Object skyBoxRes = null;
            if (!string.IsNullOrEmpty(m_currSolarSystemSkyBoxResPath))
            {
                m_dynamicResCacheDict.TryGetValue(CommonLogicUtil.GetOtherArtResFullPath("Assets/GameProject/RuntimeAssets/", m_currSolarSystemSkyBoxResPath), out skyBoxRes);
            }
            m_cameraOffset = cameraOffset;
            m_cameraRotation = cameraRotation;
            m_threeDStarMapCtrl.Initialize(m_solarSystemInfo, cameraOffset, cameraRotation, skyBoxRes as Material);
            UpdatePVEScanProbeView();
            if (m_fadeInTimeLength > 0.01f)
            {
                m_fadeInTimeLength = 0f;
                m_threeDStarMapCtrl.StartFadeInOutProcess(m_threeDStarMapCtrl.GetEnterStarMapStartOffset(), cameraOffset, true, null);
            }
            // The list opens on the tab the caller asked for, once; otherwise an open list is
            // filled again with the current data.
            if (!string.IsNullOrEmpty(m_defaultSelectedTab))
            {
                string tabName = m_defaultSelectedTab;
                m_defaultSelectedTab = null;
                (m_currIntent as UIIntentCustom).SetParam(ParamKeyDefaultSelectedTab, null);
                OpenTabList(tabName, null);
            }
            else if (m_currSelectedTab != null)
            {
                RefreshTabList(m_currSelectedTab);
            }
        }

        /// <summary>
        /// The map's first showing (or its showing again) ends with the notice the user guide waits
        /// for when one of its steps opens the map (OnInitShowEnd), and fires the map's trigger
        /// point, as the starfield map's does.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                m_currPipeLineCtx.m_taskNotifyDesc = StarMapForStarfieldUITask.PipeLineCtxTaskNotifyDescInitShowEnd;
                UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterStarMapForSolarSytemUI);
            }
        }

        public Camera GetLayerCamera()
        {
            return MainLayer.LayerCamera;
        }

        /// <summary>
        /// Shows or hides the star map panel while another task (strike, redeploy) is on top;
        /// the 3D scene stays.
        /// </summary>
        public void ShowMainUI(bool isShow)
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.SetUIActive(isShow);
            }
        }

        /// <summary>
        /// The manager's refresh when the screen it laid over the map (redeploy, strike) returns:
        /// the panel it hid shows again.
        /// </summary>
        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            ShowMainUI(true);
            return base.OnNewIntent(intent, onPipelineEnd);
        }

        /// <summary>
        /// The current intent, after keeping the camera where the player left it so the same view
        /// comes back when the map is started again from this intent.
        /// </summary>
        public UIIntent GetCurrIntentAndRecordState()
        {
            if (m_threeDStarMapCtrl != null)
            {
                m_cameraOffset = m_threeDStarMapCtrl.m_cameraTransCtrl.GetCameraOffset();
                m_cameraRotation = m_threeDStarMapCtrl.m_cameraTransCtrl.GetCurrCameraRotationAngle();
            }
            return m_currIntent;
        }

        /// <summary>
        /// A strike may have changed the signals and the player's position, so the map is drawn
        /// again from the current intent.
        /// </summary>
        public void UpdateViewForStrikeEnd()
        {
            StartUpdatePipeLine(m_currIntent, false, false, true, null);
        }

        protected override void OnStop()
        {
            if (m_mainCtrl != null)
            {
                m_mainCtrl.EventOnCloseButtonClick -= OnCloseButtonClick;
                m_mainCtrl.EventOnHomeButtonClick -= OnCloseButtonClick;
                m_mainCtrl.EventOnBackToPreviousStarMapButtonClick -= OnBackToStarfieldButtonClick;
                UnregisterTabEvents();
            }
            base.OnStop();
        }

        private void OnCloseButtonClick()
        {
            if (EventOnBackToMainTask != null)
            {
                EventOnBackToMainTask();
            }
        }

        /// <summary>
        /// Goes to the starfield map oriented on this solar system, fading in for as long as the
        /// 3D scene's switch takes.
        /// </summary>
        private void OnBackToStarfieldButtonClick()
        {
            if (EventOnBackToStarfieldUITask != null)
            {
                EventOnBackToStarfieldUITask(m_solarSystemId, 0, m_threeDStarMapCtrl.GetSwitchToStarfieldFadeInTimeLength());
            }
        }
    }
}

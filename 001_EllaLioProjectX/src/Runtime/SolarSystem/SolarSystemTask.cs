/*
 * Holds the state of the solar-system map scene task: the system's config info, the player's own
 * ship and its controllers, the celestial objects, the three scene layers and the UI tasks above
 * them. The class derives from MapSceneTaskBase, whose LayerDesc entries pair a layer name with a
 * prefab path, and it implements both the space-ship and the space-object event listener
 * interfaces. Fields are grouped by concern, from auto hide and bullets through camera, display
 * limits, grid, HUD names, dialogs, queued sync events, scene animation, jumping, flag ship and
 * tactical equip. The closing constants fix how metres map to Unity units in each layer.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using Dest.Math;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class SolarSystemTask : MapSceneTaskBase, IClientSpaceShipEventListener, IClientSpaceObjectEventListener
    {
        protected GDBSolarSystemInfo m_GDBSolarSystemInfo;
        protected ClientSelfPlayerSpaceShip m_selfShipClientObj;
        protected SolarSystemShipLayerController m_shipLayerCtrl;
        /// <summary>
        /// Unlike most neighbouring fields this controller is private, so subclasses cannot reach
        /// it directly.
        /// </summary>
        private SpaceShipController m_selfShipCtrl;
        protected List<ClientSpaceObject> m_celestialClientObjList;
        protected SolarSystemCelestialLayerController m_celestialLayerCtrl;
        protected SolarSystemHUDLayerController m_hudLayerCtrl;
        protected SolarSystemUITask m_solarSystemUITask;
        protected NetWorkTransactionTask m_networkWatchingTask;
        protected bool m_isSelfShipDead;
        /// <summary>
        /// Paired with m_selectedObjType: the id alone does not say which kind of space object is
        /// selected.
        /// </summary>
        protected uint m_selectedObjId;
        protected SpaceObjectType m_selectedObjType;
        private bool m_isGridChangedOnCurrTick;
        private bool m_isThreeDTouchTriggered;
        private int m_currentSceneSignalId;
        /// <summary>
        /// Keyed by ship object id, so each ship holds at most one interaction effect here, and
        /// adding a second one under the same key replaces the first.
        /// </summary>
        private readonly Dictionary<uint, SpaceShipEffectBase> m_shipObjId2InteractionEffectDict = new Dictionary<uint, SpaceShipEffectBase>();
        /// <summary>
        /// Readonly with no initializer, so these two delegates can only be assigned in a
        /// constructor.
        /// </summary>
        private readonly Action<SpaceObjectControllerBase> m_updateSpaceObjectStateFromLogicDataAction;
        private readonly Action<SpaceObjectControllerBase> m_updateSpaceObjectHudFromLogicDataAction;
        // The layers by SceneLayerType: the ship layer, the celestial layer and the HUD layer.
        protected MapSceneTaskBase.LayerDesc[] m_layerDescArray = new MapSceneTaskBase.LayerDesc[]
        {
            new MapSceneTaskBase.LayerDesc { m_layerName = "SolarSystemShipLayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/Scenes/SolarSystem_ABS/SolarSystemShipLayer.prefab" },
            new MapSceneTaskBase.LayerDesc { m_layerName = "SolarSystemCelestialLayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/Scenes/SolarSystem_ABS/SolarSystemCelestialLayer.prefab" },
            new MapSceneTaskBase.LayerDesc { m_layerName = "SolarSystemHUDLayer", m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InSpace_ABS/SolarSystemHUDLayer.prefab", m_isUILayer = true },
        };
        /// <summary>
        /// Constant name of the task, usable wherever the task is looked up by string.
        /// </summary>
        public const string TaskName = "SolarSystemTask";
        /// <summary>
        /// One shared generator, so repeated draws come from a single sequence instead of new
        /// instances seeded close together.
        /// </summary>
        private Random m_random = new Random();

        // auto hide
        private readonly Dictionary<string, int> m_diableAutoHideCountDic = new Dictionary<string, int>();
        private bool m_isUIHide;
        private DateTime m_autoHideTime;
        private int m_autoHideTimeInterval;
        /// <summary>
        /// One of the string keys the auto-hide counters can be held under.
        /// </summary>
        private const string AutoHideQuestAccept = "QuestAccept";

        // bullets
        protected Dictionary<uint, BulletMissileController[]> m_missileCtrlDict = new Dictionary<uint, BulletMissileController[]>();
        protected Dictionary<uint, BulletDroneController> m_droneCtrlDict = new Dictionary<uint, BulletDroneController>();
        protected Action<object> m_onMissileDestoryAction;

        // camera
        protected SolarSystemTask.SolarSystemShipCameraWatchState m_currWatchState;
        protected bool m_isCameraWatchSelf;
        protected ClientSpaceObject m_cameraWatchSpaceObject;
        protected float m_lastCameraRotateAngleForAxisX;
        protected float m_lastCameraRotateAngleForAxisY;
        protected float m_lastCameraZOffset;

        // display limits
        protected int m_spaceShipDisplayLimit;
        protected int m_spaceObjectDisplayLimit;
        protected int m_bulletDisplayLimit;
        protected int m_spaceEffectDisplayLimit;
        protected int m_currDisplaySpaceShipCount;
        protected int m_currDisplaySpaceObjectCount;
        protected int m_currFrameTickEffectCreateCount;
        /// <summary>
        /// Paired with m_displayStateCalcOutTime: the out time is a DateTime and this constant is
        /// the delay that is added to set it.
        /// </summary>
        protected const float DisplayStateCalcDelayTime = 3f;
        protected DateTime m_displayStateCalcOutTime;
        /// <summary>
        /// The low threshold, 15, lies below the medium one, 20, so a frame rate under 15 falls
        /// into both bands and the lower must be checked first.
        /// </summary>
        private const float LowDisplayPerformanceFpsValue = 15f;
        private const float MediumDisplayPerformanceFpsValue = 20f;
        /// <summary>
        /// Cap of 50 for the per-tick count held in m_currFrameTickEffectCreateCount.
        /// </summary>
        private const int SingleFrameTickEffectCreateCountLimit = 50;

        // grid
        protected SpaceGrideIndex m_currCenterGridIndex;
        protected Vector3D m_currCenterGridLocation;

        // hud
        private Dictionary<int, string> m_spaceStationId2NameDic = new Dictionary<int, string>();
        private Dictionary<int, string> m_starGateId2NameDic = new Dictionary<int, string>();
        private Dictionary<int, string> m_plantId2NameDic = new Dictionary<int, string>();
        private Dictionary<uint, string> m_globalSceneId2NameDict = new Dictionary<uint, string>();
        private string m_solarSystemName;
        private const float HudUpdateDelayTime = 0.5f;

        protected bool m_isSolarSystemUITaskReadyToShow;

        // npc dialog
        private NpcDNId m_currSimpleDialogReplaceNpc;
        private int m_currSimpleDialogStartId;
        private int m_currSimpleDialogEndId;
        private int m_currSimpleDialogQuestId;
        private uint m_currSimpleDialogWatchTarggetObjId;
        private SimpleNpcDialogUITask m_simpleNpcDialogUITask;
        private Action m_simpleDialogEnd;

        // quest accept dialog
        private UIIntent m_questAcceptDialogUIIntent;
        private LBSignalManualQuest m_randomQuestInfo;
        private UnAcceptedQuestUIInfo m_unAcceptNormalQuestInfo;
        private Action<int, int> m_onQuestAcceptedAction;
        private Action m_onRefuseAction;
        private QuestAcceptDialogUITask m_questAcceptDialogUITask;

        // queued sync events
        protected List<QueueSyncEvent> m_queueSyncEventList = new List<QueueSyncEvent>();
        /// <summary>
        /// A second list lets a pass over m_queueSyncEventList gather entries to drop without
        /// changing the list it is walking.
        /// </summary>
        protected List<QueueSyncEvent> m_removeQueueSyncEventList = new List<QueueSyncEvent>();
        protected DateTime m_queueSyncEventTickOutTime;
        /// <summary>
        /// Same out-time pattern as the display check, with a 0.3 delay.
        /// </summary>
        protected const float QueueSyncEventTickDelayTime = 0.3f;

        // scene animation
        protected List<SceneCameraAnimationInfoNtf> m_cachedSceneCameraAnimationInfoNtfList = new List<SceneCameraAnimationInfoNtf>();
        protected SpaceSceneAnimationController m_currSceneAnimation;
        protected bool m_isSceneAnimationStarted;
        protected bool m_isAnySceneAnimationWaitForPlay;
        protected DateTime m_sceneAnimationWaitForPlayOutTime;
        /// <summary>
        /// Scene animations waiting to play get a 10 delay, far longer than the 0.3 sync or 0.5 HUD
        /// delays.
        /// </summary>
        protected const float SceneAnimationWaitForPlayDelayTime = 10f;

        // jumping
        protected Vector3D m_jumpStartLocation;
        protected bool m_isKeepZOffSetOnJumpingEnd;
        protected bool m_isMeetTheFirstPvpTargetInFight;
        /// <summary>
        /// Step and group ids are kept as a pair for the same user-guide entry.
        /// </summary>
        protected const int FirstMeetSpaceGateUserGuideStepId = 22;
        protected const int FirstMeetSpaceGateUserGuideGroupId = 12;

        // flag ship / super equip
        private int m_restAutoTryStartFlagShipLoopAnimCount;
        /// <summary>
        /// Starting value for m_restAutoTryStartFlagShipLoopAnimCount, which counts down the
        /// remaining tries.
        /// </summary>
        private const int StartFlagShipLoopAnimCount = 30;
        private const string FlagShipJumpingChargingStart = "FX_JumpCharge_Start";
        private const string FlagShipJumpingChargingSuccessEnd = "FX_JumpCharge_Successend";
        private const string FlagShipJumpingChargingFailEnd = "FX_JumpCharge_Failend ";
        private const string FlagShipTeleportLockName = "FlagShipTeleportLockName";
        private const string SuperEquipChargingAnimTriggerName = "FX_SuperEquip_FadeIn";
        private const string SuperEquipLoopAnimTriggerName = "FX_SuperEquip_Loop";
        private const string SuperEquipEndAnimTriggerName = "FX_SuperEquip_FadeOut";
        private const string ParamKey_SuperEquipChargingAudio = "Charging";
        private const string ParamKey_SuperEquipLoopAudio = "Loop";
        private const string ParamKey_SuperEquipEndAudio = "End";

        // tactical equip
        private bool m_isInOnceTrigger;
        private SpaceShipController m_propertiesProviderShipCtrl;
        private ShipTacticalEquipController m_tacticalEquipController;
        private LBTacticalEquipGroupBase m_tacticalEquip;

        private List<string> m_resList;

        // coordinate transform
        protected const float MeterPerUnityUnitInShipLayer = 100f;
        protected const float MeterPerUnityUnitInCelestialLayer = 1e+06f;
        /// <summary>
        /// A grid cell is 1,000,000 m, exactly one celestial-layer unit.
        /// </summary>
        protected const double SpaceGideSize = 1e+06;
        /// <summary>
        /// 1e10 m spans 10,000 grid cells of 1e6 m.
        /// </summary>
        protected const double RangeForLoadCelestial = 1e+10;
        /// <summary>
        /// A 1e7 m standard radius is 10 celestial-layer units.
        /// </summary>
        protected const float CelestialResStantardRadius = 1e+07f;
        /// <summary>
        /// Eye distance to the ship runs from 1,000 m, which is 10 ship-layer units, up to 1.5e7 m,
        /// which is 150,000 ship-layer units.
        /// </summary>
        protected const double MinDistanceForEyesToShip = 1000d;
        protected const double MaxDistanceForEyesToShip = 1.5e+07;
    }
}

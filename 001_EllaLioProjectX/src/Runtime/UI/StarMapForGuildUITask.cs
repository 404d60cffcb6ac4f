/*
 * Drives a guild's view of one solar system: a 2D panel layer over a 3D star-map layer showing the
 * system's guild and control-hub buildings, occupation state and the guild's other occupied or
 * lost systems. Before the task starts or resumes, three guild requests run in parallel, and then
 * two requests for the chosen system; nullable success flags let only the last reply to arrive
 * finish each phase. After that the base pipeline runs in order: decide whether to refresh cached
 * data, rebuild it, collect and load dynamic resources, then update the view.
 * PipeLineStateMaskType flags tell each run what changed. Button handlers set flags and restart
 * the pipeline. Selecting a building turns the 3D camera onto a building object, and touch
 * gestures or deselection restore the saved camera.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.SolarSystem;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The constructor fills the layer and controller tables. The base class builds the layers and
    /// controllers from them, and this class then reaches into m_uiCtrlArray by fixed index. Most
    /// user actions come back here as handlers that either set pipeline masks and call
    /// StartUpdatePipeLine, or open another UI task and raise one of the public events for the
    /// owner to navigate.
    /// </summary>
    public class StarMapForGuildUITask : GuildUITaskBase
    {
        /// <summary>
        /// Together with the five fields below, this field is taken from m_uiCtrlArray by position
        /// (indices 0 to 5, matching the order of m_uiCtrlDescArray) in
        /// AutomationInitUIControllers. They are null until InitAllUIControllers has run, and
        /// reordering the descriptor array would hand them the wrong controllers.
        /// </summary>
        private StarMapForGuildUIController m_starMapForGuildUIController;
        private StarMapSolarSystemInfoPanelUIController m_starMapSolarSystemInfoPanelUIController;
        private StarMapForGuildBuildingInfoUIController m_starMapForGuildBuildingInfoUIController;
        private StarMapForGuildBuildingPanelUIController m_starMapForGuildBuildingPanelUIController;
        private SwitchGuildSolarSystemPanelUIController m_switchGuildSolarSystemPanelUIController;
        private GuildBuildingHudUIController m_guildBuildingHudUIController;
        /// <summary>
        /// Taken from m_uiCtrlArray[6] in InitAllUIControllers, so it matches the seventh
        /// descriptor, which is attached to the 3D layer root.
        /// </summary>
        private StarMapForSolarSystem3DSceneController m_threeDStarMapCtrl;
        /// <summary>
        /// Not taken from the controller array. It is the button group held by the building panel
        /// controller, read once its controller exists.
        /// </summary>
        private GuildBuildingItemButtonGroupUIController m_buildItemButtonGroupCtrl;

        /// <summary>
        /// Null while the solar-system info request is pending, then true or false for its outcome.
        /// It pairs with m_isSuccessRequestGuildActionInfo, and OnPrepareForStartTaskReqEnd waits
        /// until both have a value.
        /// </summary>
        private bool? m_isSuccessRequestGuildSolarSystemInfo;
        private SovereignBattleSimpleInfo m_sovereignBattleSimpleInfo;
        private bool? m_isSuccessRequestGuildActionInfo;

        /// <summary>
        /// These three flags gate the first prepare phase in the same way: null while pending,
        /// checked together by OnPrepareForGuildMessageTaskReqEnd, and reset to null at the start
        /// of each PreapreForGuildMessage call.
        /// </summary>
        private bool? m_isSuccessRequestGuildBaseInfo;
        private bool? m_isSuccessRequestGuildOccupiedSolarSystemInfo;
        private bool? m_isSuccessRequestGuildSolarSystemLostReportList;

        /// <summary>
        /// Set to 0 and then reread from the intent's "SolarSytemId" in UpdateDataCache.
        /// IsNeedUpdateDataCache compares it with the intent value to detect a switch to another
        /// system.
        /// </summary>
        private int m_solarSystemId;
        private SubTaskPanel m_subPanelWhenOpen;
        /// <summary>
        /// Static, so it outlives task instances. PrepareForStartOrResume stores the resolved id
        /// here, and GetProprietySolarSystemIdForGuildSolarSystem falls back to it when a caller
        /// passes id 0 without forcing the default.
        /// </summary>
        private static int m_lastSolarSystemId;

        /// <summary>
        /// Guild-side state of the current system, read from LogicBlockGuildClient in
        /// UpdateDataCache. The building lists, the occupier checks and the battle-info lookups all
        /// go through it.
        /// </summary>
        private GuildSolarSystemInfoClient m_guildSolarSystemInfo;
        /// <summary>
        /// Static system data. It may be null after UpdateDataCache if the loader has no
        /// synchronous entry; StartLoadDynamicRes then fetches it asynchronously before the
        /// resource load goes on.
        /// </summary>
        private GDBSolarSystemInfo m_solarSystemInfo;
        /// <summary>
        /// Starts true and is recomputed on each building cache update. When false, the building
        /// panel is forced to the ControlHudBuilding state, and UpdateBuilding passes this value to
        /// the panel toggle.
        /// </summary>
        private bool m_isGuildBuildingToogleInteractable;

        /// <summary>
        /// Rows of the guild-building panel, sorted. Besides real buildings it holds placeholder
        /// entries with m_instanceId 0 for building types that may still be deployed, and that id
        /// of 0 is how every handler tells a placeholder apart.
        /// </summary>
        private readonly List<GuildBuildingInfo> m_guildBuildingInfoList;
        /// <summary>
        /// Only real guild buildings, with no placeholders.
        /// </summary>
        private readonly List<GuildBuildingInfo> m_deployedGuildBuildingInfoList;
        /// <summary>
        /// Buildings whose HUD markers are drawn and projected to screen each tick.
        /// UpdateGuildBuildingList fills it with real guild buildings; UpdateControlHudBuildingList
        /// clears it and fills it with control-hub buildings instead.
        /// </summary>
        private readonly List<GuildBuildingInfo> m_deployedBuildingInfoList;
        /// <summary>
        /// Rows of the control-hub panel. It is rebuilt only while the panel state is
        /// ControlHudBuilding, so it can hold entries from an earlier system until that state is
        /// next entered.
        /// </summary>
        private readonly List<GuildBuildingInfo> m_controlHubBuildingInfoList;
        private readonly List<bool> m_buildDetectStateList;
        /// <summary>
        /// Items of the switch-system panel, in the same index order that
        /// OnSwitchSolarSystemItemClick receives: unread sovereign-loss entries first, then
        /// occupied systems.
        /// </summary>
        private List<GuildOccupiedSolarSystemInfo> m_guildOccupiedSolarSystemInfos;
        /// <summary>
        /// Cleared and refilled on every GetBuildingsScreenPosDic call, so a reference returned by
        /// one tick is overwritten on the next.
        /// </summary>
        private Dictionary<ulong, Vector2> m_guildBuildingScreenPosDic;

        /// <summary>
        /// A relative path from config. Both CollectAllDynamicResForLoad and UpdateThreeDScene
        /// prefix it the same way to form the resource-cache key, and they must keep building the
        /// same key for the skybox material to be found.
        /// </summary>
        private string m_currSolarSystemSkyBoxResPath;

        /// <summary>
        /// Read from the intent on each data refresh. UpdateView plays the fade-in only when it is
        /// above about 0.01, and ClearFadeInEffectMask sets it back to 0 after the fade so later
        /// refreshes skip it.
        /// </summary>
        private float m_fadeInTimeLength;

        /// <summary>
        /// The methods below write and read these keys as literal strings. A key changed here must
        /// also be changed at each literal, or the reads and writes no longer meet.
        /// </summary>
        public const string TaskName = "StarMapForGuildUITask";
        private const string ParamKeySolarSystemId = "SolarSytemId";
        private const string ParamKeyForceUseDefaultSolarSystem = "ForceUseDefaultSolarSystem";
        private const string ParamKeyFadeInEffectTime = "FadeInEffectTime";
        private const string ParamKeySubPanelWhenOpen = "SubPanelWhenOpen";
        private const string ParamKeyUseDefaultBuildingToggle = "UseDefaultBuildingToggle";
        private const string StarMapForGuild3DLayerAssetName = "Assets/GameProject/RuntimeAssets/UI/Prefabs/StarMap_ABS/SolarSystem3DScenePrefab.prefab";

        /// <summary>
        /// Selects the list that building indices refer to: GuildBuilding uses
        /// m_guildBuildingInfoList, ControlHudBuilding uses m_controlHubBuildingInfoList. See
        /// GetCurrSelectGuildBuildingInfo.
        /// </summary>
        private BuildingPanelState m_currBuildingPanelState;
        /// <summary>
        /// -1 means nothing is selected. The last index is kept so that cancelling a deploy dialog
        /// or returning from a lost report can restore the previous selection.
        /// </summary>
        private int m_buildingItemSelectIndex;
        private int m_lastbuildingItemSelectIndex;

        /// <summary>
        /// Cost returned by SendStartBattleCostReq. It is compared with the guild's trade money
        /// when the confirm button is pressed.
        /// </summary>
        private long m_startBuildingBattleCost;

        /// <summary>
        /// Order matters: index 0 is the UI layer and index 1 the 3D layer, and InitLayerState
        /// relies on those positions through m_layerArray.
        /// </summary>
        private readonly UITaskBase.LayerDesc[] m_layerDescArray;
        /// <summary>
        /// The position of each entry is its index in m_uiCtrlArray. AutomationInitUIControllers
        /// and InitAllUIControllers read indices 0 to 6, so entries must not be reordered.
        /// </summary>
        private readonly UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;

        /// <summary>
        /// Saved camera rotation and offset. UpdateDataCache resets both to null so a new system
        /// starts from the drawing-config defaults. UpdateThreeDScene and the gesture handlers
        /// write them, and RestoreThreeDStarMapCamera returns to them after a building focus.
        /// </summary>
        private Vector2? m_cameraRotation;
        private float? m_cameraOffset;
        /// <summary>
        /// True while the camera is turned to a selected building. It blocks OnScreenPressed, and
        /// RestoreThreeDStarMapCamera acts only while it is set and then clears it.
        /// </summary>
        private bool m_isOnCameraOnLockForFocusTarget;
        private bool m_isScreenPressed;
        /// <summary>
        /// DateTime.MinValue until the first press, after which it holds the server time of the
        /// press.
        /// </summary>
        private DateTime m_starMap3DScenePressedStartTime;
        /// <summary>
        /// The building object and list index the camera is focused on, or null and -1 when none.
        /// UpdateBuildingSelectItem compares the index with the selection to choose between a new
        /// focus and a status refresh.
        /// </summary>
        private GameObject m_currLookAtTarget3DObj;
        private int m_currLookAtTargetIndex;
        private Vector3? m_currLookAtTargetPos;

        /// <summary>
        /// Raised with the system id and the starfield fade-in time once the switch-to-starfield
        /// process has paused this task.
        /// </summary>
        public event Action<int, float> EventOnBackToStarfieldUITask;

        public event Action EventOnBackToMainTask;

        public event Action EventOnOpenGuildAction;

        public event Action<ulong> EventOnGotoGuildProduceUITask;

        /// <summary>
        /// Arguments are the navigation node type, 0, the solar system id and a global-scene
        /// instance id, which is 0 when the target is the whole system.
        /// </summary>
        public event Action<NavigationNodeType, int, int, uint> EventOnStrikeForBuildingGlobalScene;

        /// <summary>
        /// Arguments are the system id, its guild info and a callback (OnGuildWarCallBack) that
        /// refreshes the system and its building list when the sovereignty task calls back.
        /// </summary>
        public event Action<int, GuildSolarSystemInfoClient, Action> EventOnOpenGuildSovereignBattleUITask;

        public enum SubTaskPanel
        {
            None,
            Action
        }

        /// <summary>
        /// Which of the two toggles on the building panel is active, and so which list the panel,
        /// the HUD and the selection index use.
        /// </summary>
        protected enum BuildingPanelState
        {
            GuildBuilding,
            ControlHudBuilding
        }

        /// <summary>
        /// Flags set on the current pipeline context before StartUpdatePipeLine and read while it
        /// runs. UpdateView tests them in a fixed priority: IsOnlyShowMainPanel,
        /// IsSwitchBuildingPanel, IsSelectBuildingItem, then the three visibility switches, and a
        /// full refresh otherwise.
        /// </summary>
        protected enum PipeLineStateMaskType
        {
            IsRefreshBuildingList = 0,
            IsNeedLoadDynamicRes = 1,
            IsNeedPlayNewArrivedEffect = 2,
            IsSwitchBuildingPanel = 3,
            IsSelectBuildingItem = 4,
            IsSwitchBuildingInfoPanelVisibleState = 5,
            IsSwitchSolarSystemDetailInfoPanelVisibleState = 6,
            IsSwitchGuildSolarSystemSwitchPanelVisibleState = 7,
            IsShowGuildSolarSystemSwitchPanel = 8,
            IsOnlyShowMainPanel = 9,
            IsRefreshGuildOccuipySystem = 10
        }

        /// <summary>
        /// One row of the switch-system panel. A loss row has m_isLoss true and only the report
        /// set; an occupied row has m_isLoss false and only m_solarSystemInfo set.
        /// </summary>
        public class GuildOccupiedSolarSystemInfo
        {
            public bool m_isLoss;
            public GuildSolarSystemInfo m_solarSystemInfo;
            public SovereignLostReport m_solarSystemLossReport;
        }

        /// <summary>
        /// Both selection indices and the look-at index start at -1, meaning none, and the building
        /// toggle starts interactable.
        /// </summary>
        public StarMapForGuildUITask(string name)
          : base(name)
        {
            this.m_isGuildBuildingToogleInteractable = true;
            this.m_guildBuildingInfoList = new List<GuildBuildingInfo>();
            this.m_deployedGuildBuildingInfoList = new List<GuildBuildingInfo>();
            this.m_deployedBuildingInfoList = new List<GuildBuildingInfo>();
            this.m_controlHubBuildingInfoList = new List<GuildBuildingInfo>();
            this.m_buildDetectStateList = new List<bool>();
            this.m_guildOccupiedSolarSystemInfos = new List<GuildOccupiedSolarSystemInfo>();
            this.m_guildBuildingScreenPosDic = new Dictionary<ulong, Vector2>();
            this.m_buildingItemSelectIndex = -1;
            this.m_lastbuildingItemSelectIndex = -1;
            // The UI layer is built from the guild star-map prefab. The 3D layer uses the same
            // prefab path as StarMapForGuild3DLayerAssetName and is marked as not a UI layer.
            this.m_layerDescArray = new UITaskBase.LayerDesc[2]
            {
        new UITaskBase.LayerDesc()
        {
          m_layerName = "StarMapForGuildUILayer",
          m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/StarMap/StarMapForGuildUIPrefab.prefab",
          m_isUILayer = true
        },
        new UITaskBase.LayerDesc()
        {
          m_layerName = "StarMapForGuild3DLayer",
          m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/StarMap_ABS/SolarSystem3DScenePrefab.prefab",
          m_isUILayer = false
        }
            };
            // The first six controllers attach to the UI layer and the last two to the 3D layer.
            // Only the first controller is created with its prefab. The others attach to child
            // paths of the layer such as "./GuildBuildingPanel".
            this.m_uiCtrlDescArray = new UITaskBase.UIControllerDesc[8]
            {
        new UITaskBase.UIControllerDesc()
        {
          m_attachLayerName = "StarMapForGuildUILayer",
          m_attachPath = "./",
          m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapForGuildUIController"),
          m_ctrlName = "StarMapForGuildUIController",
          m_createCtrlInstanceWithPrefab = true
        },
        new UITaskBase.UIControllerDesc()
        {
          m_attachLayerName = "StarMapForGuildUILayer",
          m_attachPath = "./SolarSystemInfoPanel",
          m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapSolarSystemInfoPanelUIController"),
          m_ctrlName = "StarMapSolarSystemInfoPanelUIController"
        },
        new UITaskBase.UIControllerDesc()
        {
          m_attachLayerName = "StarMapForGuildUILayer",
          m_attachPath = "./GuildBuildingPanel/BuildingInfoPanel",
          m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapForGuildBuildingInfoUIController"),
          m_ctrlName = "StarMapForGuildBuildingInfoUIController"
        },
        new UITaskBase.UIControllerDesc()
        {
          m_attachLayerName = "StarMapForGuildUILayer",
          m_attachPath = "./GuildBuildingPanel",
          m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapForGuildBuildingPanelUIController"),
          m_ctrlName = "StarMapForGuildBuildingPanelUIController"
        },
        new UITaskBase.UIControllerDesc()
        {
          m_attachLayerName = "StarMapForGuildUILayer",
          m_attachPath = "./SwitchSolarSystemPanel",
          m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SwitchGuildSolarSystemPanelUIController"),
          m_ctrlName = "SwitchGuildSolarSystemPanelUIController"
        },
        new UITaskBase.UIControllerDesc()
        {
          m_attachLayerName = "StarMapForGuildUILayer",
          m_attachPath = "./GuildBuildingHudRoot",
          m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildBuildingHudUIController"),
          m_ctrlName = "GuildBuildingHudUIController"
        },
        new UITaskBase.UIControllerDesc()
        {
          m_attachLayerName = "StarMapForGuild3DLayer",
          m_attachPath = "./",
          m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapForSolarSystem3DSceneController"),
          m_ctrlName = "StarMapForSolarSystem3DSceneController"
        },
        new UITaskBase.UIControllerDesc()
        {
          m_attachLayerName = "StarMapForGuild3DLayer",
          m_attachPath = "./CameraPlatformRoot",
          m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapForSolarSystemCameraTransformController"),
          m_ctrlName = "StarMapForSolarSystemCameraTransformController"
        }
            };
            // MinValue marks that no press has been recorded yet.
            this.m_starMap3DScenePressedStartTime = DateTime.MinValue;
            this.m_currLookAtTargetIndex = -1;
        }

        /// <summary>
        /// Builds the start intent. A solarSystemId of 0 leaves the choice to
        /// PrepareForStartOrResume (last system, first occupied system, or guild base).
        /// UseDefaultBuildingToggle is true so the first data refresh opens on the guild-building
        /// panel when that panel is interactable.
        /// </summary>
        public static void StartStarMapForGuildUITask(
          int solarSystemId,
          bool forceUseDefaultSolarSystem = false,
          float fadeInTimeLength = 0.0f,
          Action<bool> onEnd = null)
        {
            UIIntentCustom uiIntentCustom = new UIIntentCustom("StarMapForGuildUITask", null);
            uiIntentCustom.SetParam("SolarSytemId", (object)solarSystemId);
            uiIntentCustom.SetParam("ForceUseDefaultSolarSystem", (object)forceUseDefaultSolarSystem);
            uiIntentCustom.SetParam("FadeInEffectTime", (object)fadeInTimeLength);
            uiIntentCustom.SetParam("UseDefaultBuildingToggle", (object)true);
#pragma warning disable CS0612
            // The prepare-result lambda calls onEnd only on failure, with false. onEnd is also
            // handed to StartUITaskWithPrepare as a separate argument.
            UIManager.Instance.StartUITaskWithPrepare(uiIntentCustom, new Action<bool>(ret =>
          {
              if (ret || onEnd == null)
                  return;
              onEnd(false);
          }),
                      true,
                      onEnd,
                      null);
#pragma warning restore CS0612
        }

        /// <summary>
        /// Plays the main panel's hide process and forwards its result to onEnd. Other handlers use
        /// the same hide process before they open another task.
        /// </summary>
        public void HideMainPanel(Action<bool> onEnd = null)
        {
            this.PlayUIProcess(this.m_starMapForGuildUIController.CreateShowPanelProcess(false), true, ((p, ret) =>
           {
               if (onEnd == null)
                   return;
               onEnd(ret);
           }), false);
        }

        /// <summary>
        /// Runs two request phases in series: guild messages first, then the chosen system's info.
        /// Any failure reports false through onPrepareEnd. The resolved id is written both into the
        /// intent and into the static last id, so the pipeline and later openings see the same
        /// system.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
            this.PreapreForGuildMessage(res =>
            {
                if (!res)
                {
                    onPrepareEnd(false);
                }
                else
                {
                    UIIntentCustom uicustomIntent = intent as UIIntentCustom;
                    int solarSystemId = uicustomIntent.GetStructParam<int>("SolarSytemId");
                    bool forceUseDefaultSolarSystem = uicustomIntent.GetStructParam<bool>("ForceUseDefaultSolarSystem");
                    // Cleared after one read so that a later resume with the same intent uses the
                    // remembered system rather than forcing the default again.
                    uicustomIntent.SetParam("ForceUseDefaultSolarSystem", (object)false);
                    int systemIdForGuildSolarSystem = this.GetProprietySolarSystemIdForGuildSolarSystem(solarSystemId, forceUseDefaultSolarSystem);
                    StarMapForGuildUITask.m_lastSolarSystemId = systemIdForGuildSolarSystem;
                    uicustomIntent.SetParam("SolarSytemId", (object)systemIdForGuildSolarSystem);
                    this.PrepareForEnterSolarSystem(systemIdForGuildSolarSystem, onPrepareEnd);
                }
            });
        }

        /// <summary>
        /// Fires three requests at once. Each reply stores its flag and calls the shared checker,
        /// which returns until all three flags have values, so only the last reply to arrive
        /// invokes onEndAction. The flags are reset first so that results from an earlier call
        /// cannot count.
        /// </summary>
        private void PreapreForGuildMessage(Action<bool> onEndAction)
        {
            this.m_isSuccessRequestGuildBaseInfo = new bool?();
            this.m_isSuccessRequestGuildOccupiedSolarSystemInfo = new bool?();
            this.m_isSuccessRequestGuildSolarSystemLostReportList = new bool?();
            GuildUIHelper.SendGuildOccupiedSolarSystemInfoReq(res =>
            {
                this.m_isSuccessRequestGuildOccupiedSolarSystemInfo = new bool?(res);
                this.OnPrepareForGuildMessageTaskReqEnd(onEndAction);
            });
            this.SendSolarSystemLostReportListReq(result =>
            {
                this.m_isSuccessRequestGuildSolarSystemLostReportList = new bool?(result);
                this.OnPrepareForGuildMessageTaskReqEnd(onEndAction);
            });
            this.SendGuildBaseInfoReq(result =>
            {
                this.m_isSuccessRequestGuildBaseInfo = new bool?(result);
                this.OnPrepareForGuildMessageTaskReqEnd(onEndAction);
            });
        }

        /// <summary>
        /// Also used by OnSwitchSolarSystemItemClick to fetch a different system before switching
        /// to it. Both flags are reset here, so a second call before the first finishes shares the
        /// same flags.
        /// </summary>
        private void PrepareForEnterSolarSystem(int solarSystemId, Action<bool> onEnd)
        {
            this.m_isSuccessRequestGuildSolarSystemInfo = new bool?();
            this.m_isSuccessRequestGuildActionInfo = new bool?();
            GuildUIHelper.SendGuildSolarSystemInfoReq(solarSystemId, res =>
            {
                this.m_isSuccessRequestGuildSolarSystemInfo = new bool?(res);
                this.OnPrepareForStartTaskReqEnd(onEnd);
            }, true);
            this.SendGuildActionInfoReq(result =>
            {
                this.m_isSuccessRequestGuildActionInfo = new bool?(result);
                this.OnPrepareForStartTaskReqEnd(onEnd);
            });
        }

        /// <summary>
        /// Wraps the guild action request and passes its result through.
        /// </summary>
        private void SendGuildActionInfoReq(Action<bool> onEnd)
        {
            GuildActionUITask.RequestGuildActionInfo(result =>
            {
                if (onEnd == null)
                    return;
                onEnd(result);
            }, true);
        }

        /// <summary>
        /// A player with no guild gets success at once with no request, so the prepare phase is not
        /// blocked for guildless players.
        /// </summary>
        private void SendGuildBaseInfoReq(Action<bool> onEnd)
        {
            LogicBlockGuildClient lbGuild = this.PlayerContext.GetLBGuild();
            if (lbGuild.GetSelfGuild() == null)
            {
                if (onEnd == null)
                    return;
                onEnd(true);
            }
            else
                GuildManagerUITask.SendGuildBaseInfoReq(lbGuild.GetSelfGuild().GuildId, result =>
                {
                    if (onEnd == null)
                        return;
                    onEnd(result);
                });
        }

        /// <summary>
        /// Maps the net task's outcome to a bool: a network error or an unexpected task type gives
        /// false, a result of 0 gives true, and any other result code gives false.
        /// </summary>
        private void SendSolarSystemLostReportListReq(Action<bool> onEnd)
        {
            SolarSystemLostReportListGetReqNetTask lostReportListGetReqNetTask = new SolarSystemLostReportListGetReqNetTask();
            lostReportListGetReqNetTask.EventOnStop += task =>
            {
                SolarSystemLostReportListGetReqNetTask reportListGetReqNetTask = task as SolarSystemLostReportListGetReqNetTask;
                if (reportListGetReqNetTask == null || reportListGetReqNetTask.IsNetworkError)
                {
                    if (onEnd == null)
                        return;
                    onEnd(false);
                }
                else if (reportListGetReqNetTask.m_result == 0)
                {
                    if (onEnd == null)
                        return;
                    onEnd(true);
                }
                else
                {
                    if (onEnd == null)
                        return;
                    onEnd(false);
                }
            };
            lostReportListGetReqNetTask.Start(null, null);
        }

        /// <summary>
        /// Returns silently until both flags are set, then reports their AND. Example: the
        /// solar-system reply arrives true while the action flag is still null, so it returns; the
        /// action reply then arrives false and onPrepareEnd(false) is called.
        /// </summary>
        private void OnPrepareForStartTaskReqEnd(Action<bool> onPrepareEnd)
        {
            bool? solarSystemInfoResult = this.m_isSuccessRequestGuildSolarSystemInfo;
            if (!solarSystemInfoResult.HasValue)
                return;
            bool? actionInfoResult = this.m_isSuccessRequestGuildActionInfo;
            if (!actionInfoResult.HasValue)
                return;
            bool isAllSuccess = this.m_isSuccessRequestGuildSolarSystemInfo.Value && this.m_isSuccessRequestGuildActionInfo.Value;
            if (onPrepareEnd == null)
                return;
            onPrepareEnd(isAllSuccess);
        }

        /// <summary>
        /// The same gating for the three guild-message flags. With results true, true and false,
        /// the callback gets false, and it fires only once the third flag is set.
        /// </summary>
        private void OnPrepareForGuildMessageTaskReqEnd(Action<bool> onPrepareEnd)
        {
            bool? occupiedSolarSystemResult = this.m_isSuccessRequestGuildOccupiedSolarSystemInfo;
            if (!occupiedSolarSystemResult.HasValue)
                return;
            bool? baseInfoResult = this.m_isSuccessRequestGuildBaseInfo;
            if (!baseInfoResult.HasValue)
                return;
            bool? lostReportListResult = this.m_isSuccessRequestGuildSolarSystemLostReportList;
            if (!lostReportListResult.HasValue)
                return;
            bool isAllSuccess = this.m_isSuccessRequestGuildOccupiedSolarSystemInfo.Value && this.m_isSuccessRequestGuildBaseInfo.Value && this.m_isSuccessRequestGuildSolarSystemLostReportList.Value;
            if (onPrepareEnd == null)
                return;
            onPrepareEnd(isAllSuccess);
        }

        /// <summary>
        /// Each frame, after base ticking, the building HUD markers are moved to follow the 3D
        /// scene.
        /// </summary>
        protected override void OnTick()
        {
            base.OnTick();
            this.TickBuildingsHud();
        }

        /// <summary>
        /// Skipped until both controllers exist and the 3D star map has finished drawing, because
        /// the projection from universe position to screen depends on the drawn scene. Each
        /// instance id in m_deployedBuildingInfoList maps to its screen position.
        /// </summary>
        private void TickBuildingsHud()
        {
            if (this.m_guildBuildingHudUIController == null || this.m_threeDStarMapCtrl == null || !this.m_threeDStarMapCtrl.IsSolarSystemStarMapDrawingFinished())
                return;
            Dictionary<ulong, Vector2> buildingsScreenPosDic = this.GetBuildingsScreenPosDic(this.m_deployedBuildingInfoList);
            this.m_guildBuildingHudUIController.OnTickUpdateGuildBuildingPos(buildingsScreenPosDic);
        }

        /// <summary>
        /// The pipeline context must be fetched before the masks are set, since
        /// EnablePipelineStateMask writes into it. The new-arrival effect and the occupied-system
        /// list are both refreshed on every start.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            this.m_currPipeLineCtx = this.GetPipeLineCtx();
            this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsNeedPlayNewArrivedEffect);
            this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsRefreshGuildOccuipySystem);
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// The info panel's own clearing runs before the base clears the shared context.
        /// </summary>
        protected override void ClearContextOnPause()
        {
            this.m_starMapSolarSystemInfoPanelUIController.ClearOnPasue();
            base.ClearContextOnPause();
        }

        /// <summary>
        /// Layers are pushed back into the scene stack before the pipeline runs, and the same two
        /// masks as on start are set so the arrival effect and the occupied-system list refresh on
        /// every resume.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            this.InitLayerState();
            this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsNeedPlayNewArrivedEffect);
            this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsRefreshGuildOccuipySystem);
            return base.OnResume(intent, onPipelineEnd);
        }

        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
            return base.OnNewIntent(intent, onPipelineEnd);
        }

        /// <summary>
        /// Checked in this order: the first pipeline or a resume always refreshes;
        /// IsOnlyShowMainPanel never refreshes, even if the intent's system id changed; otherwise a
        /// changed system id, a building-list refresh or an occupied-system refresh each cause one.
        /// </summary>
        protected override bool IsNeedUpdateDataCache()
        {
            if (this.m_currPipeLineCtx.m_isInitPipeLine || this.m_currPipeLineCtx.m_isTaskResume)
                return true;
            if (this.IsPipelineStateMaskNeedUpdate(StarMapForGuildUITask.PipeLineStateMaskType.IsOnlyShowMainPanel))
                return false;
            int structParam = (this.m_currIntent as UIIntentCustom).GetStructParam<int>("SolarSytemId");
            if (this.m_solarSystemId != structParam)
                return true;
            if (this.IsPipelineStateMaskNeedUpdate(StarMapForGuildUITask.PipeLineStateMaskType.IsRefreshBuildingList))
                return true;
            if (this.IsPipelineStateMaskNeedUpdate(StarMapForGuildUITask.PipeLineStateMaskType.IsRefreshGuildOccuipySystem))
                return true;
            return false;
        }

        /// <summary>
        /// Always asks for a dynamic resource load, because the building and skybox resources
        /// depend on the data read here. The skybox path is reassigned only when both the system
        /// data and its template are found; otherwise the previous path stays. The occupied-system
        /// list is rebuilt only when its mask is set.
        /// </summary>
        protected override void UpdateDataCache()
        {
            this.m_solarSystemInfo = null;
            this.m_solarSystemId = 0;
            // Camera state is cleared so that UpdateThreeDScene falls back to the drawing-config
            // defaults for the new data.
            this.m_cameraOffset = new float?();
            this.m_cameraRotation = new Vector2?();
            this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsNeedLoadDynamicRes);
            this.m_solarSystemId = (this.m_currIntent as UIIntentCustom).GetStructParam<int>("SolarSytemId");
            this.m_fadeInTimeLength = (this.m_currIntent as UIIntentCustom).GetStructParam<float>("FadeInEffectTime");
            GDBSolarSystemInfo solarSystemInfo = this.PlayerContext.GDBDataLoader.GetGDBSolarSystemInfo(this.m_solarSystemId);
            if (solarSystemInfo != null)
            {
                this.m_solarSystemInfo = solarSystemInfo;
                ConfigDataGESolarSystemTemplateInfo systemTemplateInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGESolarSystemTemplateInfo(solarSystemInfo.TemplateId);
                if (systemTemplateInfo != null)
                {
                    ConfigDataGEOtherResPathDataInfo resPathDataInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGEOtherResPathDataInfo(systemTemplateInfo.SkyBoxResID);
                    this.m_currSolarSystemSkyBoxResPath = resPathDataInfo != null ? resPathDataInfo.ResPath : null;
                }
            }
            LogicBlockGuildClient lbGuild = this.PlayerContext.GetLBGuild();
            this.m_guildSolarSystemInfo = lbGuild.GetGuildSolarSystemInfo(this.m_solarSystemId);
            this.UpdateDataCacheForBuildings();
            if (!this.IsPipelineStateMaskNeedUpdate(StarMapForGuildUITask.PipeLineStateMaskType.IsRefreshGuildOccuipySystem))
                return;
            this.m_guildOccupiedSolarSystemInfos.Clear();
            // Only lost-sovereignty reports not yet marked read on the client become loss rows,
            // and they come before the occupied systems.
            foreach (SovereignLostReport sovereignLostReport in lbGuild.GetSovereignLostReportList())
            {
                if (!this.PlayerContext.GetLBClientCustomData().IsSovereignLostReportRead(sovereignLostReport.m_instanceId))
                    this.m_guildOccupiedSolarSystemInfos.Add(new GuildOccupiedSolarSystemInfo()
                    {
                        m_isLoss = true,
                        m_solarSystemLossReport = sovereignLostReport
                    });
            }
            foreach (GuildSolarSystemInfo occupiedSolarSystem in lbGuild.GetSelfGuild().GetOccupiedSolarSystemList())
                this.m_guildOccupiedSolarSystemInfos.Add(new GuildOccupiedSolarSystemInfo()
                {
                    m_isLoss = false,
                    m_solarSystemInfo = occupiedSolarSystem
                });
        }

        /// <summary>
        /// Rebuilds the guild-building lists and then chooses the panel state. The
        /// UseDefaultBuildingToggle parameter is consumed once and set to false, so later refreshes
        /// keep whichever toggle the user chose unless the guild panel stops being interactable.
        /// </summary>
        private void UpdateDataCacheForBuildings()
        {
            this.UpdateGuildBuildingList();
            GuildClient selfGuild = this.PlayerContext.GetLBGuild().GetSelfGuild();
            // By C# precedence this reads (own guild occupies the system) || (not NPC-occupied &&
            // at least one real guild building). Example: another player guild occupying with two
            // deployed buildings gives true; an NPC-occupied system not held by the player's guild
            // gives false.
            this.m_isGuildBuildingToogleInteractable = selfGuild != null && this.m_guildSolarSystemInfo.m_occupyGuildInfo.m_guildId == selfGuild.GuildId || !this.m_guildSolarSystemInfo.m_occupyGuildInfo.m_isOccupiedByNpc && this.m_deployedGuildBuildingInfoList.Count != 0;
            UIIntentCustom currIntent = this.m_currIntent as UIIntentCustom;
            bool structParam = currIntent.GetStructParam<bool>("UseDefaultBuildingToggle");
            currIntent.SetParam("UseDefaultBuildingToggle", (object)false);
            if (!this.m_isGuildBuildingToogleInteractable)
                this.m_currBuildingPanelState = StarMapForGuildUITask.BuildingPanelState.ControlHudBuilding;
            else if (structParam)
                this.m_currBuildingPanelState = StarMapForGuildUITask.BuildingPanelState.GuildBuilding;
            // The control-hub list is built only for that panel, and in doing so it replaces the
            // HUD list with control-hub buildings.
            if (this.m_currBuildingPanelState != StarMapForGuildUITask.BuildingPanelState.ControlHudBuilding)
                return;
            this.UpdateControlHudBuildingList();
        }

        /// <summary>
        /// Walks every GuildBuildingType that GuildUIHelper counts as a guild building. An
        /// NPC-occupied system ends with all three lists empty. Placeholders (instance id 0) are
        /// added only for the player's own guild, and only for the HQ type or while the HQ is
        /// deployed and not offline.
        /// </summary>
        private void UpdateGuildBuildingList()
        {
            this.m_guildBuildingInfoList.Clear();
            this.m_deployedGuildBuildingInfoList.Clear();
            this.m_deployedBuildingInfoList.Clear();
            if (this.m_guildSolarSystemInfo.m_occupyGuildInfo.m_isOccupiedByNpc)
                return;
            bool isSelfGuildOccupied = this.m_guildSolarSystemInfo.m_occupyGuildInfo.m_guildId == this.PlayerContext.GetLBGuild().GetGuildId();
            GuildBuildingInfo buildingByType = this.m_guildSolarSystemInfo.GetGuildBuildingByType(GuildBuildingType.GuildBuildingType_GuildHQ, true);
            // Example: with no HQ, only the HQ placeholder can appear and other missing types are
            // skipped; once the HQ is online, every missing type gets a placeholder.
            bool isGuildHQOnline = buildingByType != null && GuildBuildingStatus.Offline != buildingByType.m_status;
            foreach (object buildingTypeValue in Enum.GetValues(typeof(GuildBuildingType)))
            {
                GuildBuildingType buildingType = (GuildBuildingType)buildingTypeValue;
                if (GuildUIHelper.IsGuildBuilding(buildingType))
                {
                    GuildBuildingInfo building = this.m_guildSolarSystemInfo.GetGuildBuildingByType(buildingType, true);
                    // A deployed building that is not offline goes into all three lists whatever
                    // guild owns it.
                    if (building != null && building.m_status != GuildBuildingStatus.Offline)
                    {
                        this.m_guildBuildingInfoList.Add(building);
                        this.m_deployedGuildBuildingInfoList.Add(building);
                        this.m_deployedBuildingInfoList.Add(building);
                    }
                    else if (building == null)
                    {
                        if (isSelfGuildOccupied && (buildingType == GuildBuildingType.GuildBuildingType_GuildHQ || isGuildHQOnline))
                        {
                            List<GuildBuildingInfo> guildBuildingInfoList = this.m_guildBuildingInfoList;
                            GuildBuildingInfo guildBuildingInfo = new GuildBuildingInfo();
                            guildBuildingInfo.m_buildingType = buildingType;
                            guildBuildingInfo.m_instanceId = 0UL;
                            guildBuildingInfoList.Add(guildBuildingInfo);
                        }
                    }
                    else if (building.m_status == GuildBuildingStatus.Offline && isSelfGuildOccupied)
                    {
                        if (!this.PlayerContext.GetLBClientCustomData().IsBuildingLostReportRead(building.m_instanceId))
                        {
                            this.m_guildBuildingInfoList.Add(building);
                            this.m_deployedGuildBuildingInfoList.Add(building);
                            this.m_deployedBuildingInfoList.Add(building);
                        }
                        else if (buildingType == GuildBuildingType.GuildBuildingType_GuildHQ || isGuildHQOnline)
                        {
                            List<GuildBuildingInfo> guildBuildingInfoList = this.m_guildBuildingInfoList;
                            GuildBuildingInfo guildBuildingInfo = new GuildBuildingInfo();
                            guildBuildingInfo.m_buildingType = buildingType;
                            guildBuildingInfo.m_instanceId = 0UL;
                            guildBuildingInfoList.Add(guildBuildingInfo);
                        }
                    }
                }
            }
            // Only the panel list is sorted. Panel indices and m_buildingItemSelectIndex refer to
            // this sorted order, not to the order of the two deployed lists.
            this.m_guildBuildingInfoList.Sort(new Comparison<GuildBuildingInfo>(GuildUIHelper.CompareForGuildBuildlingList));
        }

        /// <summary>
        /// Keeps every building in the system's list that counts as control-hub type, whatever its
        /// owner, and uses the same set for the HUD.
        /// </summary>
        private void UpdateControlHudBuildingList()
        {
            this.m_controlHubBuildingInfoList.Clear();
            this.m_deployedBuildingInfoList.Clear();
            foreach (GuildBuildingInfo building in this.m_guildSolarSystemInfo.m_buildingList)
            {
                if (GuildUIHelper.IsControlHudBuilding(building.m_buildingType))
                {
                    this.m_controlHubBuildingInfoList.Add(building);
                    this.m_deployedBuildingInfoList.Add(building);
                }
            }
        }

        /// <summary>
        /// The first pipeline always loads; later runs load only when the mask asks for it.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            if (this.m_currPipeLineCtx.m_isInitPipeLine)
                return true;
            return this.IsPipelineStateMaskNeedUpdate(StarMapForGuildUITask.PipeLineStateMaskType.IsNeedLoadDynamicRes);
        }

        /// <summary>
        /// When the system data is already cached the base load runs at once. Otherwise the counter
        /// is raised before the async fetch and lowered only after the skybox load finishes or is
        /// skipped, so the pipeline does not treat loading as complete while the fetch is
        /// outstanding.
        /// </summary>
        protected override void StartLoadDynamicRes()
        {
            this.m_solarSystemInfo = this.PlayerContext.GDBDataLoader.GetGDBSolarSystemInfo(this.m_solarSystemId);
            if (this.m_solarSystemInfo == null)
            {
                ++this.m_loadingDynamicResCorutineCount;
                this.PlayerContext.GDBDataLoader.GetGDBSolarSystemInfoAsync(this.m_solarSystemId, ssInfo =>
              {
                  this.m_solarSystemInfo = ssInfo;
                  ConfigDataGESolarSystemTemplateInfo systemTemplateInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGESolarSystemTemplateInfo(this.m_solarSystemInfo.TemplateId);
                  if (systemTemplateInfo != null)
                  {
                      ConfigDataGEOtherResPathDataInfo resPathDataInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGEOtherResPathDataInfo(systemTemplateInfo.SkyBoxResID);
                      this.m_currSolarSystemSkyBoxResPath = resPathDataInfo != null ? resPathDataInfo.ResPath : null;
                  }
                  // The base loader runs only after m_solarSystemInfo is set, so
                  // CollectAllDynamicResForLoad can read its culture and the skybox path, and
                  // before the counter drops below, so loading is not taken as finished early.
                  base.StartLoadDynamicRes();
                  // The skybox is loaded into the same resource cache as the base resources. With
                  // no skybox path the extra count is dropped and completion is reported at once.
                  if (!string.IsNullOrEmpty(this.m_currSolarSystemSkyBoxResPath))
                      ResourceManager.Instance.StartLoadAssetsCorutine(new HashSet<string>()
                      {
              this.m_currSolarSystemSkyBoxResPath
                      }, this.m_dynamicResCacheDict, () =>
                        {
                            --this.m_loadingDynamicResCorutineCount;
                            this.OnLoadDynamicResCompleted();
                        }, false);
                  else
                  {
                      --this.m_loadingDynamicResCorutineCount;
                      this.OnLoadDynamicResCompleted();
                  }
              });
            }
            else
                base.StartLoadDynamicRes();
        }

        /// <summary>
        /// Gathers every asset path the view needs for the current data: skybox, star-map icons on
        /// the first run, occupation faction icons on first run, resume or arrival, the occupier's
        /// icon or logo, and art and sprites for each real building.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            List<string> stringList = new List<string>();
            if (this.m_solarSystemInfo != null)
            {
                // Uses the same prefixed form that UpdateThreeDScene later looks up in the cache.
                string otherArtResFullPath = CommonLogicUtil.GetOtherArtResFullPath("Assets/GameProject/RuntimeAssets/", this.m_currSolarSystemSkyBoxResPath);
                stringList.Add(otherArtResFullPath);
            }
            if (this.m_currPipeLineCtx.m_isInitPipeLine)
                StarMapUIHelper.GetSolarSystemStarMapIconResPath(stringList);
            if (this.m_currPipeLineCtx.m_isInitPipeLine || this.m_currPipeLineCtx.m_isTaskResume || this.IsPipelineStateMaskNeedUpdate(StarMapForGuildUITask.PipeLineStateMaskType.IsNeedPlayNewArrivedEffect))
                GuildUIHelper.CollectSSystemOccupyFactionIconResPath(this.m_solarSystemId, stringList);
            if (this.m_guildSolarSystemInfo != null)
            {
                // The icon depends on the occupier: an unowned system, or one where player
                // sovereignty is disabled, uses the grand-faction icon of the system's culture; an
                // NPC occupier uses its configured logo; a player guild uses its logo info.
                if ((int)this.m_guildSolarSystemInfo.m_occupyGuildInfo.m_guildId == 0 || !CommonLogicUtil.CheckSolarSystemEnablePlayerSovereignty(this.m_guildSolarSystemInfo.m_solarSystemId))
                {
                    ConfigDataGrandFactionInfo factionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGrandFactionInfo(this.m_solarSystemInfo.EditorChannelInfo.Culture);
                    stringList.Add(CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/", factionInfo.Icon));
                }
                else if (this.m_guildSolarSystemInfo.m_occupyGuildInfo.m_isOccupiedByNpc)
                {
                    ConfigDataNpcGuildInfo npcGuildInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcGuildInfo((int)this.m_guildSolarSystemInfo.m_occupyGuildInfo.m_guildId);
                    if (npcGuildInfo != null)
                        stringList.Add(CommonUIUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/", npcGuildInfo.LogoIconAssetPath));
                }
                else if (this.m_guildSolarSystemInfo.m_occupyGuildInfo.m_guildLogoInfo != null)
                    GuildUIHelper.GetLogoResByLogoInfo(this.m_guildSolarSystemInfo.m_occupyGuildInfo.m_guildLogoInfo, stringList);
            }
            // Placeholders are skipped because they have no art. A building under construction at
            // level 0 loads level-1 art, which matches GetProperBuildLevel used when the 3D object
            // is created.
            foreach (GuildBuildingInfo guildBuildingInfo in this.m_guildBuildingInfoList)
            {
                if (guildBuildingInfo != null && (long)guildBuildingInfo.m_instanceId != 0L)
                {
                    int buildingLevel = guildBuildingInfo.m_level;
                    if (guildBuildingInfo.m_status == GuildBuildingStatus.Building && guildBuildingInfo.m_level == 0)
                        ++buildingLevel;
                    stringList.Add(GuildUIHelper.GetGuildBuildingIsStarMapArtResPath(guildBuildingInfo.m_buildingType, buildingLevel));
                    stringList.Add(GuildUIHelper.GetGuildBuildingSpriteResPath(guildBuildingInfo.m_buildingType, buildingLevel));
                }
            }
            // Control-hub buildings load art at their stored level with no level-0 adjustment.
            foreach (GuildBuildingInfo guildBuildingInfo in this.m_controlHubBuildingInfoList)
            {
                if (guildBuildingInfo != null)
                {
                    stringList.Add(GuildUIHelper.GetGuildBuildingIsStarMapArtResPath(guildBuildingInfo.m_buildingType, guildBuildingInfo.m_level));
                    stringList.Add(GuildUIHelper.GetGuildBuildingSpriteResPath(guildBuildingInfo.m_buildingType, guildBuildingInfo.m_level));
                }
            }
            return stringList;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
            this.InitLayerState();
        }

        /// <summary>
        /// Pushes the 3D layer and then the UI layer, skipping any already in the stack, so calling
        /// this again on resume does not push a layer twice.
        /// </summary>
        private void InitLayerState()
        {
            if (this.m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
                SceneManager.Instance.PushLayer(this.m_layerArray[1]);
            if (this.m_layerArray[0].State == SceneLayerBase.LayerState.InStack)
                return;
            SceneManager.Instance.PushLayer(this.m_layerArray[0]);
        }

        /// <summary>
        /// The base creates the controllers first; the typed fields are then resolved before
        /// listeners are attached, because each listener call needs its controller.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();
            this.AutomationInitUIControllers();
            this.m_threeDStarMapCtrl = this.m_uiCtrlArray[6] as StarMapForSolarSystem3DSceneController;
            this.m_starMapForGuildBuildingPanelUIController.EventOnBuildingItemClicked += new Action<int>(this.OnBuildingItemClick);
            this.m_starMapForGuildBuildingPanelUIController.EventOnBuildItemProcessingEnd += new Action<int>(this.OnBuildingItemProcessingEnd);
            this.m_starMapForGuildBuildingPanelUIController.SetToggleValueChangedListener("GuildBuildingToggle", new Action<UIControllerBase, bool>(this.OnBuildingPanelGuildBuildingToggleValueChange));
            this.m_starMapForGuildBuildingPanelUIController.SetToggleValueChangedListener("OccupyBuildingToggle", new Action<UIControllerBase, bool>(this.OnBuildingPanelOccupyBuildingToggleValueChange));
            this.m_buildItemButtonGroupCtrl = this.m_starMapForGuildBuildingPanelUIController.m_buildingItemButtonGroupCtrl;
            this.m_buildItemButtonGroupCtrl.SetButtonClickListener("AttackButton", new Action<UIControllerBase>(this.OnBuildingItemAttackButtonClick));
            this.m_buildItemButtonGroupCtrl.SetButtonClickListener("ActivateButton", new Action<UIControllerBase>(this.OnBuildingItemActivateButtonClick));
            this.m_buildItemButtonGroupCtrl.SetButtonClickListener("DetailInfoButton", new Action<UIControllerBase>(this.OnBuildingItemDetailInfoButtonClick));
            this.m_buildItemButtonGroupCtrl.SetButtonClickListener("JumpToButton", new Action<UIControllerBase>(this.OnBuildingItemJumptoButtonClick));
            this.m_buildItemButtonGroupCtrl.SetButtonClickListener("UpgradeButton", new Action<UIControllerBase>(this.OnBuildingItemUpgradeButtonClick));
            this.m_buildItemButtonGroupCtrl.SetButtonClickListener("RecycleButton", new Action<UIControllerBase>(this.OnBuildingItemRecycleButtonClick));
            this.m_switchGuildSolarSystemPanelUIController.SetButtonClickListener("SwitchSolarSystemBgButton", new Action<UIControllerBase>(this.OnSwitchSolarSystemBgButton));
            // Both the background button and the panel button use the same handler, so either one
            // flips the switch panel's visibility.
            this.m_switchGuildSolarSystemPanelUIController.SetButtonClickListener("SwitchSolarSystemPanelButton", new Action<UIControllerBase>(this.OnSwitchSolarSystemBgButton));
            this.m_switchGuildSolarSystemPanelUIController.EventOnSwitchSolarSystemItemClick += new Action<int>(this.OnSwitchSolarSystemItemClick);
            this.RegisterBackGroundSceneEvent();
        }

        /// <summary>
        /// The controller fields are resolved only when at least six controllers exist, and each
        /// group of listeners is attached only if its controller cast succeeded.
        /// </summary>
        private void AutomationInitUIControllers()
        {
            if (this.m_uiCtrlArray.Length >= 6)
            {
                this.m_starMapForGuildUIController = this.m_uiCtrlArray[0] as StarMapForGuildUIController;
                this.m_starMapSolarSystemInfoPanelUIController = this.m_uiCtrlArray[1] as StarMapSolarSystemInfoPanelUIController;
                this.m_starMapForGuildBuildingInfoUIController = this.m_uiCtrlArray[2] as StarMapForGuildBuildingInfoUIController;
                this.m_starMapForGuildBuildingPanelUIController = this.m_uiCtrlArray[3] as StarMapForGuildBuildingPanelUIController;
                this.m_switchGuildSolarSystemPanelUIController = this.m_uiCtrlArray[4] as SwitchGuildSolarSystemPanelUIController;
                this.m_guildBuildingHudUIController = this.m_uiCtrlArray[5] as GuildBuildingHudUIController;
            }
            if (m_starMapForGuildUIController != null)
            {
                this.m_starMapForGuildUIController.SetButtonClickListener("BuildingOperateErrorConfirmButton", new Action<UIControllerBase>(this.OnBuildingOperateErrorConfirmButtonClick));
                this.m_starMapForGuildUIController.SetButtonClickListener("StartBuildingBattleConfirmButton", new Action<UIControllerBase>(this.OnStartBuildingBattleConfirmButtonClick));
                this.m_starMapForGuildUIController.SetButtonClickListener("StarBuildingBattleConfirmPanelBGButton", new Action<UIControllerBase>(this.OnStarBuildingBattleConfirmPanelBGButtonClick));
                this.m_starMapForGuildUIController.SetButtonClickListener("SwitchSolarSystemButton", new Action<UIControllerBase>(this.OnSwitchSolarSystemButtonClick));
                this.m_starMapForGuildUIController.SetButtonClickListener("StarfieldButton", new Action<UIControllerBase>(this.OnStarfieldButtonClick));
                this.m_starMapForGuildUIController.SetButtonClickListener("CloseButton", new Action<UIControllerBase>(this.OnCloseButtonClick));
                this.m_starMapForGuildUIController.SetButtonClickListener("GuildActionButton", new Action<UIControllerBase>(this.OnGuildActionButtonClick));
                this.m_starMapForGuildUIController.SetButtonClickListener("OccupyWarButton", new Action<UIControllerBase>(this.OnOccupyWarButtonClick));
                this.m_starMapForGuildUIController.SetButtonClickListener("GuildTradeMoneyAddButton", new Action<UIControllerBase>(this.OnGuildTradeMoneyAddButton));
            }
            if (m_starMapSolarSystemInfoPanelUIController != null)
            {
                this.m_starMapSolarSystemInfoPanelUIController.SetButtonClickListener("SolarSystemDetailInfoPanelBgButton", new Action<UIControllerBase>(this.OnSolarSystemDetailInfoPanelBgButtonClick));
                this.m_starMapSolarSystemInfoPanelUIController.SetButtonClickListener("SolarSystemInfoDetailInfoButton", new Action<UIControllerBase>(this.OnSolarSystemInfoDetailInfoButtonClick));
            }
            if (!(m_starMapForGuildBuildingInfoUIController != null))
                return;
            this.m_starMapForGuildBuildingInfoUIController.SetButtonClickListener("BuildingInfoBgButton", new Action<UIControllerBase>(this.OnBuildingInfoBgButtonClick));
        }

        /// <summary>
        /// Only one branch runs per pipeline, in the mask priority described on
        /// PipeLineStateMaskType. The final branch is the full refresh: main panel, 3D scene,
        /// optional effects, system info, buildings, and the switch panel as flagged.
        /// </summary>
        protected override void UpdateView()
        {
            this.UpdateOccupyWarButtonSubscriptText();
            if (this.IsPipelineStateMaskNeedUpdate(StarMapForGuildUITask.PipeLineStateMaskType.IsOnlyShowMainPanel))
            {
                this.PlayUIProcess(this.m_starMapForGuildUIController.CreateShowPanelProcess(true), true, null, false);
            }
            else
            {
                if (this.IsPipelineStateMaskNeedUpdate(StarMapForGuildUITask.PipeLineStateMaskType.IsSwitchBuildingPanel))
                {
                    this.UpdateBuilding();
                }
                else
                {
                    if (this.IsPipelineStateMaskNeedUpdate(StarMapForGuildUITask.PipeLineStateMaskType.IsSelectBuildingItem))
                    {
                        this.PlayUIProcess(this.m_starMapForGuildUIController.CreateShowPanelProcess(true), true, null, false);
                        this.UpdateBuildingSelectItem();
                        return;
                    }
                    if (this.IsPipelineStateMaskNeedUpdate(StarMapForGuildUITask.PipeLineStateMaskType.IsSwitchBuildingInfoPanelVisibleState))
                    {
                        GuildBuildingInfo buildingInfo = this.GetCurrSelectGuildBuildingInfo();
                        this.m_starMapForGuildBuildingInfoUIController.UpdateBuildingInfoPanel(buildingInfo);
                        this.m_starMapForGuildBuildingInfoUIController.SwitchBuildingInfoPanelVisibleState();
                    }
                    else if (this.IsPipelineStateMaskNeedUpdate(StarMapForGuildUITask.PipeLineStateMaskType.IsSwitchSolarSystemDetailInfoPanelVisibleState))
                    {
                        this.m_starMapSolarSystemInfoPanelUIController.SwitchGuildSolarSystemDetailInfoPanelVisibleState();
                    }
                    else if (this.IsPipelineStateMaskNeedUpdate(StarMapForGuildUITask.PipeLineStateMaskType.IsSwitchGuildSolarSystemSwitchPanelVisibleState))
                    {
                        this.m_switchGuildSolarSystemPanelUIController.SwitchPanelVisibleState();
                        this.m_switchGuildSolarSystemPanelUIController.UpdateSwitchGuildSolarSystemPanel(this.m_solarSystemId, this.m_guildOccupiedSolarSystemInfos, this.m_dynamicResCacheDict);
                    }
                    else
                    {
                        this.PlayUIProcess(this.m_starMapForGuildUIController.CreateShowPanelProcess(true), true, null, false);
                        this.m_starMapForGuildUIController.UpdateStarMapForGuild(this.m_guildOccupiedSolarSystemInfos.Count);
                        this.UpdateThreeDScene();
                        if (this.IsPipelineStateMaskNeedUpdate(StarMapForGuildUITask.PipeLineStateMaskType.IsNeedPlayNewArrivedEffect))
                            this.PlayNewArriveEffect();
                        // A small threshold rather than a test against 0, so a float very near
                        // zero does not start a fade.
                        if (m_fadeInTimeLength > 0.00999999977648258)
                            this.PlayFadeInEffect();
                        this.m_starMapSolarSystemInfoPanelUIController.UpdateGuildSolarSystemInfo(this.m_solarSystemInfo, this.m_guildSolarSystemInfo, this.m_dynamicResCacheDict);
                        this.UpdateBuilding();
                        if (this.IsPipelineStateMaskNeedUpdate(StarMapForGuildUITask.PipeLineStateMaskType.IsShowGuildSolarSystemSwitchPanel))
                        {
                            this.m_switchGuildSolarSystemPanelUIController.ShowPanel(true, false);
                            this.m_switchGuildSolarSystemPanelUIController.UpdateSwitchGuildSolarSystemPanel(this.m_solarSystemId, this.m_guildOccupiedSolarSystemInfos, this.m_dynamicResCacheDict);
                        }
                        // After an occupied-system refresh the switch panel gets ShowPanel(false,
                        // true), so its row data is not updated in this branch.
                        if (!this.IsPipelineStateMaskNeedUpdate(StarMapForGuildUITask.PipeLineStateMaskType.IsRefreshGuildOccuipySystem))
                            return;
                        this.m_switchGuildSolarSystemPanelUIController.ShowPanel(false, true);
                    }
                }
            }
        }

        /// <summary>
        /// The user-guide trigger fires only on the first pipeline or a resume, not on refreshes
        /// driven by button clicks.
        /// </summary>
        protected override void PostUpdateViewBeforeClearContext()
        {
            base.PostUpdateViewBeforeClearContext();
            if (!this.m_currPipeLineCtx.m_isInitPipeLine && !this.m_currPipeLineCtx.m_isTaskResume)
                return;
            UserGuideUITask.ExecuteUserGuideTriggerPoint(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterGuildSolarSystemUI, new object[0]);
        }

        /// <summary>
        /// Uses the saved camera values or the drawing-config defaults and then stores them back,
        /// so RestoreThreeDStarMapCamera always has values after this runs. The skybox becomes null
        /// if it is not cached under the prefixed key or is not a Material.
        /// </summary>
        private void UpdateThreeDScene()
        {
            float cameraOffset = !this.m_cameraOffset.HasValue ? this.m_threeDStarMapCtrl.m_drawingConfig.m_defaultCameraOffset : this.m_cameraOffset.Value;
            Vector2 cameraRotation = this.m_cameraRotation.HasValue ? this.m_cameraRotation.Value : new Vector2(this.m_threeDStarMapCtrl.m_drawingConfig.m_defaultCameraPlatformRotateAngleForAxisX, this.m_threeDStarMapCtrl.m_drawingConfig.m_defaultCameraPlatformRotateAngleForAxisY);
            UnityEngine.Object skyBoxResObj = null;
            this.m_dynamicResCacheDict.TryGetValue(CommonLogicUtil.GetOtherArtResFullPath("Assets/GameProject/RuntimeAssets/", this.m_currSolarSystemSkyBoxResPath), out skyBoxResObj);
            this.m_cameraOffset = new float?(cameraOffset);
            this.m_cameraRotation = new Vector2?(cameraRotation);
            this.m_threeDStarMapCtrl.Initialize(this.m_solarSystemInfo, cameraOffset, cameraRotation, skyBoxResObj as Material);
        }

        private void UpdateOccupyWarButtonSubscriptText()
        {
            this.m_starMapForGuildUIController.SetOccupyWarButtonSubscriptText(null);
        }

        /// <summary>
        /// Colours the arrival banner by the system's security-level brush and shows it with the
        /// cached icons.
        /// </summary>
        private void PlayNewArriveEffect()
        {
            GDBSolarSystemSimpleInfo simpleInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(this.m_solarSystemInfo.Id);
            Color colorBySolarSystemBrushInfo = StarMapUIHelper.GetColorBySolarSystemBrushInfo(GEBrushType.GEBrushType_SecurityLevel, simpleInfo);
            this.m_starMapForGuildUIController.m_newAreaInfoUICtrl.ShowNewArriveSolarSystemInfo(this.m_solarSystemId, colorBySolarSystemBrushInfo, this.m_dynamicResCacheDict);
        }

        /// <summary>
        /// Plays the camera and screen fade-ins together. When the process ends, the 3D scale
        /// animation is reset and the fade time is cleared in both the field and the intent, so
        /// later pipelines on the same intent do not fade again.
        /// </summary>
        private void PlayFadeInEffect()
        {
            this.PlayUIProcess(this.StartEnterFromStarFieldUIProcess(), true, ((p, r) =>
           {
               this.m_threeDStarMapCtrl.ResetScaleAnim();
               this.ClearFadeInEffectMask();
           }), false);
        }

        /// <summary>
        /// Syncs the toggles, fills the panel and HUD from the list matching the panel state, and
        /// then always clears the selection and applies that. Clearing the selection restores the
        /// camera if it was focused on a building. The HUD canvas is set only on the first
        /// pipeline.
        /// </summary>
        private void UpdateBuilding()
        {
            this.m_starMapForGuildBuildingPanelUIController.EnableBuildingPanleToggle(true, this.m_isGuildBuildingToogleInteractable);
            this.m_starMapForGuildBuildingPanelUIController.SetBuildingPanelToggleSelect(this.m_currBuildingPanelState == StarMapForGuildUITask.BuildingPanelState.GuildBuilding);
            if (this.m_currBuildingPanelState == StarMapForGuildUITask.BuildingPanelState.GuildBuilding)
            {
                this.m_starMapForGuildBuildingPanelUIController.UpdateGuildBuildingPanel(this.m_guildSolarSystemInfo.m_occupyGuildInfo.m_guildId, this.m_guildSolarSystemInfo, this.m_guildBuildingInfoList, this.m_dynamicResCacheDict);
                if (this.m_currPipeLineCtx.m_isInitPipeLine)
                    this.m_guildBuildingHudUIController.SetCanvas(((UISceneLayer)this.MainLayer).LayerCanvas);
                this.m_guildBuildingHudUIController.UpdateGuildBuildingHud(this.m_deployedBuildingInfoList, this.m_guildSolarSystemInfo, this.m_dynamicResCacheDict);
                // The anti-teleport status is requested only when the guild list holds a station
                // whose status is Normal.
                bool hasNormalAntiTeleportStation = false;
                foreach (GuildBuildingInfo guildBuildingInfo in this.m_guildBuildingInfoList)
                {
                    if (guildBuildingInfo.m_buildingType == GuildBuildingType.GuildBuildingType_GuildAntiTeleportStation && guildBuildingInfo.m_status == GuildBuildingStatus.Normal)
                    {
                        hasNormalAntiTeleportStation = true;
                        break;
                    }
                }
                if (hasNormalAntiTeleportStation)
                    this.UpdateAntiTeleportEffectInfo();
            }
            else if (this.m_currBuildingPanelState == StarMapForGuildUITask.BuildingPanelState.ControlHudBuilding)
            {
                this.m_starMapForGuildBuildingPanelUIController.UpdateGuildBuildingPanel(this.m_guildSolarSystemInfo.m_occupyGuildInfo.m_guildId, this.m_guildSolarSystemInfo, this.m_controlHubBuildingInfoList, this.m_dynamicResCacheDict);
                if (this.m_currPipeLineCtx.m_isInitPipeLine)
                    this.m_guildBuildingHudUIController.SetCanvas(((UISceneLayer)this.MainLayer).LayerCanvas);
                this.m_guildBuildingHudUIController.UpdateGuildBuildingHud(this.m_deployedBuildingInfoList, this.m_guildSolarSystemInfo, this.m_dynamicResCacheDict);
            }
            this.m_buildingItemSelectIndex = -1;
            this.UpdateBuildingSelectItem();
        }

        /// <summary>
        /// Three cases: no selection clears the focus and restores the camera; a newly selected
        /// index focuses the camera on that building's object; reselecting the focused index only
        /// refreshes that object's status and the HUD.
        /// </summary>
        private void UpdateBuildingSelectItem()
        {
            this.m_starMapForGuildBuildingPanelUIController.SetBuildingItemSelect(this.m_buildingItemSelectIndex, this.m_guildSolarSystemInfo, this.m_dynamicResCacheDict);
            if (this.m_buildingItemSelectIndex == -1)
            {
                this.m_currLookAtTarget3DObj = null;
                this.m_currLookAtTargetPos = new Vector3?();
                this.m_currLookAtTargetIndex = -1;
                this.RestoreThreeDStarMapCamera();
            }
            else if (this.m_currLookAtTargetIndex != this.m_buildingItemSelectIndex)
            {
                // Other building objects are hidden first. The object for the selected type and
                // adjusted level is reused if it exists; otherwise it is built inactive from
                // cached art and given a SpaceShipGuildBuildingController, which the delayed step
                // below and the reselect case read.
                this.m_threeDStarMapCtrl.HideAllGuildBuildingGo();
                GuildBuildingInfo selectBuildingInfo = this.GetCurrSelectGuildBuildingInfo();
                GameObject buildingGo = this.m_threeDStarMapCtrl.GetGuildBuildingGo(selectBuildingInfo.m_buildingType, this.GetProperBuildLevel(selectBuildingInfo.m_level));

                if (buildingGo == null)
                {
                    string resPath = GuildUIHelper.GetGuildBuildingIsStarMapArtResPath(selectBuildingInfo.m_buildingType, this.GetProperBuildLevel(selectBuildingInfo.m_level));
                    UnityEngine.Object buildingArtObj = null;
                    this.m_dynamicResCacheDict.TryGetValue(resPath, out buildingArtObj);
                    buildingGo = this.m_threeDStarMapCtrl.CreateGuildBuildingGo(selectBuildingInfo.m_buildingType, this.GetProperBuildLevel(selectBuildingInfo.m_level), buildingArtObj as GameObject);
                    buildingGo.SetActive(false);
                    SpaceShipGuildBuildingController buildingController = buildingGo.AddComponent<SpaceShipGuildBuildingController>();
                    buildingController.Init(buildingGo);
                }
                // The building's universe position is converted to scene-local coordinates before
                // the camera turns to it.
                Vector3 localPosition = this.m_threeDStarMapCtrl.TransformFromUniversePositionTo3DScenePosition(selectBuildingInfo.m_sceneLocation);
                buildingGo.transform.localPosition = localPosition;
                // Runs 0.5 seconds later, after the camera has started moving. It reads the
                // selection again, so if the selection was cleared in the meantime it only shows
                // the object and skips the shield and status update.
                this.PostDelayTimeExecuteAction(() =>
               {
                   this.m_threeDStarMapCtrl.ShowAllCelestial(false);
                   UnityUtil.SetGameObjectActive(buildingGo, true);
                   GuildBuildingInfo buildingInfo = this.GetCurrSelectGuildBuildingInfo();
                   if (buildingInfo == null)
                       return;
                   // Until battle info says otherwise, both current and maximum shield and armor
                   // come from the building's stored maxima.
                   float shieldMax = buildingInfo.m_shieldMax;
                   float shieldCurr = buildingInfo.m_shieldMax;
                   float armorMax = buildingInfo.m_armorMax;
                   float armorCurr = buildingInfo.m_armorMax;
                   ProGuildBuildingBattleClientSyncInfo buildingBattleInfo = this.m_guildSolarSystemInfo.GetBuildingBattleInfoByBuildingInstanceId(buildingInfo.m_instanceId);
                   if (buildingBattleInfo != null)
                   {
                       shieldMax = buildingBattleInfo.ShieldMax;
                       shieldCurr = buildingBattleInfo.ShieldCurr;
                       armorMax = buildingBattleInfo.ArmorMax;
                       armorCurr = buildingBattleInfo.ArmorCurr;
                   }
                   // The shield and armor bar is shown only for guild-building types.
                   if (GuildUIHelper.IsGuildBuilding(buildingInfo.m_buildingType))
                       this.m_starMapForGuildUIController.ShowBuildingShieldInfo(true, shieldCurr, shieldMax, armorCurr, armorMax);
                   SpaceShipGuildBuildingController guildBuildingCtrl = buildingGo.GetComponent<SpaceShipGuildBuildingController>();
                   // Status times come from the building unless an active battle record exists,
                   // whose tick values become DateTimes and replace them.
                   GuildBattleStatus guildBattleStatus = GuildBattleStatus.BattleEnd;
                   DateTime startTime = buildingInfo.m_currStatusStartTime;
                   DateTime endTime = buildingInfo.m_currStatusEndTime;
                   ProGuildBattleClientSyncInfo battleInfoByInstance = this.m_guildSolarSystemInfo.GetBattleInfoByBattleInstanceId(buildingInfo.m_battleInstanceId);
                   if (battleInfoByInstance != null)
                   {
                       guildBattleStatus = (GuildBattleStatus)battleInfoByInstance.Status;
                       startTime = new DateTime(battleInfoByInstance.CurrStatusStartTime);
                       endTime = new DateTime(battleInfoByInstance.CurrStatusEndTime);
                   }
                   guildBuildingCtrl.SetGuildBuildingInfo(buildingInfo.m_status, guildBattleStatus, startTime, endTime);
               }, 0.5f);
                // UI input stays disabled until the camera reports that the look-at has finished,
                // which calls OnCameraSlerpProcessEnd.
                this.m_isOnCameraOnLockForFocusTarget = true;
                this.m_currLookAtTarget3DObj = buildingGo;
                this.m_currLookAtTargetIndex = this.m_buildingItemSelectIndex;
                this.EnableUIInput(false, false);
                this.m_threeDStarMapCtrl.StartCameraLookAtBuildingGo(buildingGo);
            }
            else
            {
                // This branch expects the object to exist already, since it was created when this
                // index was first focused.
                GuildBuildingInfo buildingInfo = this.GetCurrSelectGuildBuildingInfo();
                GameObject buildingGo = this.m_threeDStarMapCtrl.GetGuildBuildingGo(buildingInfo.m_buildingType, this.GetProperBuildLevel(buildingInfo.m_level));
                SpaceShipGuildBuildingController buildingController = buildingGo.GetComponent<SpaceShipGuildBuildingController>();
                GuildBattleStatus guildBattleStatus = GuildBattleStatus.BattleEnd;
                DateTime startTime = buildingInfo.m_currStatusStartTime;
                DateTime endTime = buildingInfo.m_currStatusEndTime;
                ProGuildBattleClientSyncInfo battleInfoByInstance = this.m_guildSolarSystemInfo.GetBattleInfoByBattleInstanceId(buildingInfo.m_battleInstanceId);
                if (battleInfoByInstance != null)
                {
                    guildBattleStatus = (GuildBattleStatus)battleInfoByInstance.Status;
                    startTime = new DateTime(battleInfoByInstance.CurrStatusStartTime);
                    endTime = new DateTime(battleInfoByInstance.CurrStatusEndTime);
                }
                buildingController.SetGuildBuildingInfo(buildingInfo.m_status, guildBattleStatus, startTime, endTime);
                this.m_guildBuildingHudUIController.UpdateGuildBuildingHud(this.m_deployedBuildingInfoList, this.m_guildSolarSystemInfo, this.m_dynamicResCacheDict);
            }
        }

        protected override void PostUpdateView()
        {
        }

        private void OpenGuildAction()
        {
            if (this.EventOnOpenGuildAction == null)
                return;
            this.EventOnOpenGuildAction();
        }

        /// <summary>
        /// Clicking the selected item again deselects it. A placeholder (instance id 0) opens the
        /// deploy task if the guild allows building admin; an offline building opens its lost
        /// report; anything else starts a select-item pipeline. A null guild block skips the
        /// permission check.
        /// </summary>
        private void OnBuildingItemClick(int index)
        {
            if (index == -1)
                return;
            if (this.m_buildingItemSelectIndex == index)
            {
                this.m_buildingItemSelectIndex = -1;
                this.m_lastbuildingItemSelectIndex = -1;
            }
            else
            {
                this.m_lastbuildingItemSelectIndex = this.m_buildingItemSelectIndex;
                this.m_buildingItemSelectIndex = index;
            }
            GuildBuildingInfo selectBuildingInfo = this.GetCurrSelectGuildBuildingInfo();
            if (selectBuildingInfo != null && (long)selectBuildingInfo.m_instanceId == 0L)
            {
                ProjectXPlayerContext instance = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                LogicBlockGuildClient lbGuild = instance.GetLBGuild();
                if (lbGuild != null && !lbGuild.CheckGuildPermission(GuildPermission.GuildPermission_GuildBuildingAdmin))
                {
                    // Without the building-admin permission an error tip is shown and the
                    // selection index stays changed.
                    TipWindowUITask.ShowTipWindowWithErrorCode(-1807, true);
                }
                else
                {
                    this.PlayUIProcess(this.m_starMapForGuildUIController.CreateShowPanelProcess(false), true, (p, r) =>
                   {
                       // The index is read when the hide process ends, so it refers to the panel
                       // list as it is at that time.
                       GuildBuildingDeployUITask.StartGuildBuildingDeployUITask(this.m_solarSystemId, this.m_guildBuildingInfoList[this.m_buildingItemSelectIndex], new Action<bool>(this.OnBuildingDeployConfirm));
                   }, false);
                }
            }
            else if (selectBuildingInfo != null && selectBuildingInfo.m_status == GuildBuildingStatus.Offline)
            {
                // On a successful start, the main panel is hidden and a handler is attached that
                // restores the previous selection and asks for a building-list refresh when the
                // report task returns.
                GuildLostReportUITask.StartBuildingLostReportUITask(this.CurrentIntent, selectBuildingInfo.m_instanceId, selectBuildingInfo.m_level, res =>
                {
                    if (!res)
                        return;
                    this.PlayUIProcess(this.m_starMapForGuildUIController.CreateShowPanelProcess(false), true, null, false);
                    GuildLostReportUITask reportUiTask = UIManager.Instance.FindUITaskWithName("GuildLostReportUITask", true) as GuildLostReportUITask;
                    if (reportUiTask == null)
                        return;
                    reportUiTask.EventOnBeforeReturnPreTask += new Action<GuildLostReportUITask>(this.OnBackFromBuildingLossReportPanel);
                });
            }
            else
            {
                this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsSelectBuildingItem);
                this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsNeedLoadDynamicRes);
                this.StartUpdatePipeLine(null, false, false, true, null);
            }
        }

        /// <summary>
        /// When an item's timed processing ends, the system is fetched again, and the building list
        /// is refreshed only if the fetch succeeds.
        /// </summary>
        private void OnBuildingItemProcessingEnd(int index)
        {
            GuildUIHelper.SendGuildSolarSystemInfoReq(this.m_solarSystemId, res =>
           {
               if (!res)
                   return;
               this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsRefreshBuildingList);
               this.StartUpdatePipeLine(null, false, false, true, null);
           }, false);
        }

        /// <summary>
        /// A confirmed deploy fetches the system again and refreshes the buildings, or just shows
        /// the panel again if the fetch fails. A cancel puts back the selection held before the
        /// click.
        /// </summary>
        private void OnBuildingDeployConfirm(bool isDeploy)
        {
            if (isDeploy)
            {
                GuildUIHelper.SendGuildSolarSystemInfoReq(this.m_solarSystemId, res =>
               {
                   if (res)
                   {
                       this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsRefreshBuildingList);
                       this.StartUpdatePipeLine(null, false, false, true, null);
                   }
                   else
                       this.PlayUIProcess(this.m_starMapForGuildUIController.CreateShowPanelProcess(true), true, null, false);
               }, false);
            }
            else
            {
                this.m_buildingItemSelectIndex = this.m_lastbuildingItemSelectIndex;
                this.PlayUIProcess(this.m_starMapForGuildUIController.CreateShowPanelProcess(true), true, null, false);
            }
        }

        private void OnGuildWarCallBack()
        {
            GuildUIHelper.SendGuildSolarSystemInfoReq(this.m_solarSystemId, res =>
           {
               if (!res)
                   return;
               this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsRefreshBuildingList);
               this.StartUpdatePipeLine(null, false, false, true, null);
           }, false);
        }

        /// <summary>
        /// Ignored while a pipeline is running, on the toggle turning off, or when the state
        /// already matches, so the one toggle event per change starts at most one refresh.
        /// </summary>
        private void OnBuildingPanelGuildBuildingToggleValueChange(
          UIControllerBase ctrl,
          bool isOn)
        {
            if (this.m_currPipeLineCtx.m_isRuning || !isOn || this.m_currBuildingPanelState == StarMapForGuildUITask.BuildingPanelState.GuildBuilding)
                return;
            this.m_currBuildingPanelState = StarMapForGuildUITask.BuildingPanelState.GuildBuilding;
            this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsRefreshBuildingList);
            this.StartUpdatePipeLine(null, false, false, true, null);
        }

        private void OnBuildingPanelOccupyBuildingToggleValueChange(
          UIControllerBase ctrl,
          bool isOn)
        {
            if (this.m_currPipeLineCtx.m_isRuning || !isOn || this.m_currBuildingPanelState == StarMapForGuildUITask.BuildingPanelState.ControlHudBuilding)
                return;
            this.m_currBuildingPanelState = StarMapForGuildUITask.BuildingPanelState.ControlHudBuilding;
            this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsRefreshBuildingList);
            this.StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// Opens the weekly gift package page of the black market with this task's intent, and
        /// pauses this task only if that start succeeds.
        /// </summary>
        private void OnGuildTradeMoneyAddButton(UIControllerBase ctrl)
        {
#pragma warning disable CS0612
            BlackMarketManagerUITask.StartBlackMarketManagerUITaskWithPrepare(this.CurrentIntent, "WeeklyGiftPackage",
                           new Action<bool>(
                               (ret) =>
                 {
                     if (!ret)
                         return;
                     this.Pause();
                 }),
                           null);
#pragma warning restore CS0612
        }

        /// <summary>
        /// Placeholders and empty selections are ignored. The flow is: fetch the declaration cost,
        /// store it, refresh the guild money, then show the confirm panel with the cost and current
        /// trade money. The money request's result is not checked before the panel is shown.
        /// </summary>
        private void OnBuildingItemAttackButtonClick(UIControllerBase ctrl)
        {
            GuildBuildingInfo buildInfo = this.GetCurrSelectGuildBuildingInfo();
            if (buildInfo == null || (long)buildInfo.m_instanceId == 0L)
                return;
            this.SendStartBattleCostReq((res, cost) =>
           {
               if (!res)
                   return;
               this.m_startBuildingBattleCost = cost;
               GuildStoreUITask.SendGuildMoneyInfoReq(
                   new Action<bool>(
                       (lres) =>
           {
               LogicBlockGuildClient lbGuild = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBGuild();
               this.m_starMapForGuildUIController.ShowStartBuildingBattleConfirmPanel(true);
               this.m_starMapForGuildUIController.UpdateStartBuildingBattleConfirmPanel(cost, lbGuild.GetGuildCurrency().m_tradeMoney, this.m_solarSystemInfo, this.m_guildSolarSystemInfo.m_occupyGuildInfo.m_guildName, this.m_guildSolarSystemInfo.m_occupyGuildInfo.m_guildCodeName, buildInfo.m_buildingType);
           }), true, false);
           });
        }

        /// <summary>
        /// After the confirm box, the request is sent only if the guild block exists, the
        /// client-side check passes and its error code is 0. Success refreshes the anti-teleport
        /// display.
        /// </summary>
        private void OnBuildingItemActivateButtonClick(UIControllerBase ctrl)
        {
            GuildBuildingInfo buildInfo = this.GetCurrSelectGuildBuildingInfo();
            if (buildInfo == null || (long)buildInfo.m_instanceId == 0L)
                return;
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx == null)
                return;
            MsgBoxUITask.ShowMsgBox(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_AntiTeleportActivateConfirm, new object[0]), () =>
           {
               LogicBlockGuildClient lbGuild = ctx.GetLBGuild();
               int errorCode;
               if (lbGuild == null || !lbGuild.CheckForActivateAntiTeleportEffect(ctx.m_gameUserId, buildInfo.m_instanceId, out errorCode) || errorCode != 0)
                   return;
               GuildAntiTeleportEffectActivateReqNetworkTask.StartTask(buildInfo.m_instanceId, new Action<bool>(
                   (res) =>
               {
                   if (!res)
                 return;
                   this.UpdateAntiTeleportEffectInfo();
               }));
           }, null);
        }

        /// <summary>
        /// The request's result is ignored. The display is updated from the first anti-teleport
        /// station in the guild list and the matching effect in the guild's effect list; no
        /// matching effect clears the item's status, and a matching effect also refreshes the
        /// button group for the current selection.
        /// </summary>
        private void UpdateAntiTeleportEffectInfo()
        {
            GuildAntiTeleportEffectInfoReqNetworkTask.StartTask(new Action<bool>(
                (res) =>
            {
                ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (playerContext == null)
                    return;

                LogicBlockGuildClient lbGuild = playerContext.GetLBGuild();
                if (lbGuild == null)
                    return;

                GuildBuildingInfo guildBuildingInfo =  m_guildBuildingInfoList.FirstOrDefault(info => info.m_buildingType == GuildBuildingType.GuildBuildingType_GuildAntiTeleportStation);
                if (guildBuildingInfo == null)
                    return;

                GuildBuildingItemUIController guildBuildingItemUI = this.m_starMapForGuildBuildingPanelUIController.GetControllerByBuildingInstanceId(guildBuildingInfo.m_instanceId);
                if (guildBuildingItemUI == null)
                    return;
                GuildAntiTeleportEffectInfo antiTeleportEffectInfo = lbGuild.GetAllGuildAntiTeleportEffectList().FirstOrDefault(info => info.m_instanceId == guildBuildingInfo.m_instanceId);
                if (antiTeleportEffectInfo != null)
                {
                    guildBuildingItemUI.SetAntiTeleportStatus(antiTeleportEffectInfo);
                    m_starMapForGuildBuildingPanelUIController.UpdateAntiTeleportButtonGroupStatus(m_buildingItemSelectIndex);
                }
                else
                    guildBuildingItemUI.SetAntiTeleportStatus(null);
            }));
        }

        /// <summary>
        /// Only real buildings toggle the detail panel; UpdateView fills the panel from the current
        /// selection before switching its visibility.
        /// </summary>
        private void OnBuildingItemDetailInfoButtonClick(UIControllerBase ctrl)
        {
            GuildBuildingInfo buildInfo = this.GetCurrSelectGuildBuildingInfo();
            if (buildInfo == null || (long)buildInfo.m_instanceId == 0L)
                return;
            this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsSwitchBuildingInfoPanelVisibleState);
            this.StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// Needs the building-admin permission, as upgrade and deploy do. The recycle task also
        /// receives a callback that raises EventOnGotoGuildProduceUITask with a building's instance
        /// id.
        /// </summary>
        private void OnBuildingItemRecycleButtonClick(UIControllerBase ctrl)
        {
            GuildBuildingInfo buildInfo = this.GetCurrSelectGuildBuildingInfo();
            if (buildInfo == null || (long)buildInfo.m_instanceId == 0L)
                return;
            ProjectXPlayerContext instance = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            LogicBlockGuildClient lbGuild = instance.GetLBGuild();
            if (lbGuild != null && !lbGuild.CheckGuildPermission(GuildPermission.GuildPermission_GuildBuildingAdmin))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1807, true);
            }
            else
            {
                this.PlayUIProcess(this.m_starMapForGuildUIController.CreateShowPanelProcess(false), true, (p, r) =>
             {
                 GuildBuildingRecycleUITask.StartGuildBuildingRecycleUITask(this.m_solarSystemId, buildInfo, new Action<bool>(this.OnGuildBuildingRecycleConfirm), new Action<ulong>(this.OnGuildBuildingInProduceConfirm));
             }, false);
            }
        }

        /// <summary>
        /// A confirmed recycle reruns the select-item pipeline so the selected item and its 3D
        /// status update; a cancel only shows the main panel again.
        /// </summary>
        private void OnGuildBuildingRecycleConfirm(bool isConfirm)
        {
            if (isConfirm)
            {
                this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsSelectBuildingItem);
                this.StartUpdatePipeLine(null, false, false, true, null);
            }
            else
                this.PlayUIProcess(this.m_starMapForGuildUIController.CreateShowPanelProcess(true), true, null, false);
        }

        private void OnGuildBuildingInProduceConfirm(ulong buildInstanceId)
        {
            if (this.EventOnGotoGuildProduceUITask == null)
                return;
            this.EventOnGotoGuildProduceUITask(buildInstanceId);
        }

        /// <summary>
        /// Same permission gate and hide-then-open order as recycle.
        /// </summary>
        private void OnBuildingItemUpgradeButtonClick(UIControllerBase ctrl)
        {
            GuildBuildingInfo buildInfo = this.GetCurrSelectGuildBuildingInfo();
            if (buildInfo == null || (long)buildInfo.m_instanceId == 0L)
                return;
            ProjectXPlayerContext instance = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
            LogicBlockGuildClient lbGuild = instance.GetLBGuild();
            if (lbGuild != null && !lbGuild.CheckGuildPermission(GuildPermission.GuildPermission_GuildBuildingAdmin))
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-1807, true);
            }
            else
            {
                this.PlayUIProcess(this.m_starMapForGuildUIController.CreateShowPanelProcess(false), true, (p, r) =>
             {
                 GuildBuildingUpgradeUITask.StartGuildBuildingUpgradeUITask(this.m_solarSystemId, buildInfo, new Action<bool>(this.OnGuildBuildingUpgradeConfirm));
             }, false);
            }
        }

        private void OnGuildBuildingUpgradeConfirm(bool isConfirm)
        {
            if (isConfirm)
            {
                this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsSelectBuildingItem);
                this.StartUpdatePipeLine(null, false, false, true, null);
            }
            else
                this.PlayUIProcess(this.m_starMapForGuildUIController.CreateShowPanelProcess(true), true, null, false);
        }

        /// <summary>
        /// IsOnlyShowMainPanel is set first so that the next pipeline, when this task shows again,
        /// only shows the main panel and skips the data refresh. In the player's current system it
        /// targets the global-scene instance of the building type's first configured scene id;
        /// elsewhere it targets the whole system.
        /// </summary>
        private void OnBuildingItemJumptoButtonClick(UIControllerBase ctrl)
        {
            GuildBuildingInfo guildBuildingInfo = this.GetCurrSelectGuildBuildingInfo();
            if (guildBuildingInfo == null || (long)guildBuildingInfo.m_instanceId == 0L)
                return;
            this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsOnlyShowMainPanel);
            if (this.m_solarSystemId == this.PlayerContext.CurrSolarSystemId)
            {
                ConfigDataGuildBuildingInfo buildingInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildBuildingInfo((int)guildBuildingInfo.m_buildingType);
                uint sceneInstance = this.GetCurrSolarSystemGobalSceneInstance(buildingInfo.SceneIdList[0]);
                // An instance id of 0 means no global scene matched, so only an error is logged
                // and the panel stays visible.
                if (sceneInstance == 0U)
                {
                    UnityEngine.Debug.LogError("OnBuildingItemJumptoButtonClick error, can't find global scene for build" + guildBuildingInfo.m_buildingType);
                }
                else
                {
                    this.PlayUIProcess(this.m_starMapForGuildUIController.CreateShowPanelProcess(false), true, (p, r) =>
                   {
                       if (this.EventOnStrikeForBuildingGlobalScene == null)
                           return;
                       this.EventOnStrikeForBuildingGlobalScene(NavigationNodeType.GlobalScene, 0, this.m_solarSystemId, sceneInstance);
                   }, false);
                }
            }
            else
            {
                // Here the event is raised right after the hide process starts, without waiting
                // for it to end.
                this.PlayUIProcess(this.m_starMapForGuildUIController.CreateShowPanelProcess(false), true, null, false);
                if (this.EventOnStrikeForBuildingGlobalScene == null)
                    return;
                this.EventOnStrikeForBuildingGlobalScene(NavigationNodeType.SolarSystem, 0, this.m_solarSystemId, 0U);
            }
        }

        /// <summary>
        /// Indices past the list are ignored. A loss row opens its report; the current system is
        /// ignored; any other system is fetched first, and only on success does the screen fade
        /// out, fade in, and run a pipeline for the new system.
        /// </summary>
        private void OnSwitchSolarSystemItemClick(int index)
        {
            if (index >= this.m_guildOccupiedSolarSystemInfos.Count)
                return;
            if (this.m_guildOccupiedSolarSystemInfos[index].m_isLoss)
            {
                this.PlayUIProcess(this.m_starMapForGuildUIController.CreateShowPanelProcess(false), true, (p, r) =>
               {
                   GuildLostReportUITask reportUiTask = GuildLostReportUITask.StartSovereignLostReportUITask(this.CurrentIntent, this.m_guildOccupiedSolarSystemInfos[index].m_solarSystemLossReport);
                   if (reportUiTask == null)
                       return;
                   reportUiTask.EventOnBeforeReturnPreTask += new Action<GuildLostReportUITask>(this.OnBackFromSolarSystemLossReportPanel);
               }, false);
            }
            else
            {
                int solarSystemId = this.m_guildOccupiedSolarSystemInfos[index].m_solarSystemInfo.m_solarSystemId;
                if (solarSystemId == this.m_solarSystemId)
                    return;
                this.PrepareForEnterSolarSystem(solarSystemId, res =>
                {
                    if (!res)
                        return;
                    this.PlayUIProcess(UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, new CustomUIProcess.UIProcessExecutor[1]
                    {
                      this.GetFadeOutProcessExecutor()
                    }), true, ((p, b) =>
                   {
                       this.PlayUIProcess(UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, new CustomUIProcess.UIProcessExecutor[1]
                       {
                         this.GetFadeInProcessExecutor()
                       }), true, null, false);
                       this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsNeedPlayNewArrivedEffect);
                       this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsRefreshBuildingList);
                       this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsShowGuildSolarSystemSwitchPanel);
                       (this.m_currIntent as UIIntentCustom).SetParam("SolarSytemId", (object)solarSystemId);
                       this.StartUpdatePipeLine(this.m_currIntent, false, false, true, null);
                   }), false);
                });
            }
        }

        private void OnSwitchSolarSystemBgButton(UIControllerBase ctrl)
        {
            this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsSwitchGuildSolarSystemSwitchPanelVisibleState);
            this.StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// Pauses before raising the event, so whatever handles it runs with this task already
        /// paused.
        /// </summary>
        private void OnCloseButtonClick(UIControllerBase controllerBase)
        {
            this.Pause();
            if (this.EventOnBackToMainTask == null)
                return;
            this.EventOnBackToMainTask();
        }

        /// <summary>
        /// Does nothing for guildless players. Otherwise the guild's security-level check decides
        /// between raising the guild-action event and showing the error code it returned.
        /// </summary>
        private void OnGuildActionButtonClick(UIControllerBase controllerBase)
        {
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockGuildClient lbGuild = playerContext.GetLBGuild();
            GuildClient selfGuild = lbGuild.GetSelfGuild();
            int errorCode = 0;
            if (selfGuild == null)
                return;
            if (selfGuild.CheckSecurityLevel(this.m_solarSystemId, ref errorCode))
                this.OpenGuildAction();
            else
                TipWindowUITask.ShowTipWindowWithErrorCode(errorCode, true);
        }

        /// <summary>
        /// Occupation needs a security level within 0.01 of zero and player sovereignty enabled.
        /// Example: level 0.0 with sovereignty enabled opens the sovereignty task; level 0.5, or
        /// -0.3, shows the "not allowed" tip.
        /// </summary>
        private void OnOccupyWarButtonClick(UIControllerBase controllerBase)
        {
            UnityEngine.Debug.Log("OnOccupyWarButtonClick");
            GDBSolarSystemSimpleInfo solarSystemSimpleInfo = this.PlayerContext.GetGDBHelper().GetGDBSolarSystemSimpleInfo(this.m_solarSystemId);
            if ((double)Math.Abs(solarSystemSimpleInfo.EditorChannelInfo.SecurityLevel) > 0.00999999977648258 || !solarSystemSimpleInfo.EditorChannelInfo.EnablePlayerSovereignty)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TheGalaxyIsNotAllowedToOccupy, new object[0]));
            }
            else
            {
                this.PlayUIProcess(this.m_starMapForGuildUIController.CreateShowPanelProcess(false), true, (p, r) =>
               {
                   if (this.EventOnOpenGuildSovereignBattleUITask == null)
                       return;
                   this.EventOnOpenGuildSovereignBattleUITask(this.m_solarSystemId, this.m_guildSolarSystemInfo, new Action(this.OnGuildWarCallBack));
               }, false);
            }
        }

        /// <summary>
        /// Plays the serial camera pull-back, screen fade-out and starfield hand-off for the
        /// current system.
        /// </summary>
        private void OnStarfieldButtonClick(UIControllerBase controllerBase)
        {
            this.PlayUIProcess(this.StartSwitchToStarFiledFadeOutUIProcess(this.SolarSystemID), true, null, false);
        }

        private void OnSolarSystemInfoDetailInfoButtonClick(UIControllerBase controllerBase)
        {
            this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsSwitchSolarSystemDetailInfoPanelVisibleState);
            this.StartUpdatePipeLine(null, false, false, true, null);
        }

        private void OnBuildingInfoBgButtonClick(UIControllerBase controllerBase)
        {
            this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsSwitchBuildingInfoPanelVisibleState);
            this.StartUpdatePipeLine(null, false, false, true, null);
        }

        private void OnSolarSystemDetailInfoPanelBgButtonClick(UIControllerBase controllerBase)
        {
            this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsSwitchSolarSystemDetailInfoPanelVisibleState);
            this.StartUpdatePipeLine(null, false, false, true, null);
        }

        /// <summary>
        /// With no occupied or lost systems there is nothing to list, so a tip is shown instead of
        /// the panel.
        /// </summary>
        private void OnSwitchSolarSystemButtonClick(UIControllerBase controllerBase)
        {
            if (this.m_guildOccupiedSolarSystemInfos.Count == 0)
            {
                TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SwitchGuildSolarSystemError_NoOccpiedSystem, new object[0]));
            }
            else
            {
                this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsSwitchGuildSolarSystemSwitchPanelVisibleState);
                this.StartUpdatePipeLine(null, false, false, true, null);
            }
        }

        /// <summary>
        /// The stored cost is checked against trade money before the request. A network error
        /// leaves the confirm panel open; success hides it and reruns the select-item pipeline;
        /// other result codes show a tip and close the panel only for codes that CommonUIUtil
        /// counts as out-of-sync.
        /// </summary>
        private void OnStartBuildingBattleConfirmButtonClick(UIControllerBase controllerBase)
        {
            LogicBlockGuildClient lbGuild = this.PlayerContext.GetLBGuild();
            if ((ulong)this.m_startBuildingBattleCost > lbGuild.GetGuildCurrency().m_tradeMoney)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(-2075, true);
            }
            else
            {
                GuildGuildBuildingBattleStartReqNetTask stratBattleNetTask = new GuildGuildBuildingBattleStartReqNetTask(this.m_solarSystemId, this.GetCurrSelectGuildBuildingInfo().m_instanceId);
                stratBattleNetTask.EventOnStop += task =>
                {
                    GuildGuildBuildingBattleStartReqNetTask battleStartReqNetTask = task as GuildGuildBuildingBattleStartReqNetTask;
                    if (battleStartReqNetTask.IsNetworkError)
                        return;
                    if (battleStartReqNetTask.m_result == 0)
                    {
                        TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SuccessfullyLaunchedADeclarationOfIntrusion, new object[0]));
                        this.m_starMapForGuildUIController.ShowStartBuildingBattleConfirmPanel(false);
                        this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsSelectBuildingItem);
                        this.StartUpdatePipeLine(null, false, false, true, null);
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(battleStartReqNetTask.m_result, true);
                        if (!CommonUIUtil.IsDSUnSyncErrorCode(battleStartReqNetTask.m_result))
                            return;
                        this.m_starMapForGuildUIController.ShowStartBuildingBattleConfirmPanel(false);
                    }
                };
                stratBattleNetTask.Start(null, null);
            }
        }

        private void OnStarBuildingBattleConfirmPanelBGButtonClick(UIControllerBase controllerBase)
        {
            this.m_starMapForGuildUIController.ShowStartBuildingBattleConfirmPanel(false);
        }

        private void OnBuildingOperateErrorConfirmButtonClick(UIControllerBase controllerBase)
        {
            this.m_starMapForGuildUIController.ShowBuildingOperateErrorConfirmPanel(false, string.Empty);
        }

        /// <summary>
        /// Reads one flag of the current pipeline context; the enum value is used as the flag's
        /// integer index.
        /// </summary>
        protected bool IsPipelineStateMaskNeedUpdate(
          StarMapForGuildUITask.PipeLineStateMaskType state)
        {
            return this.m_currPipeLineCtx.IsNeedUpdate((int)state);
        }

        /// <summary>
        /// Adds a flag to the current pipeline context. Before a pipeline has run this context must
        /// already exist, which OnStart sets up.
        /// </summary>
        protected void EnablePipelineStateMask(
          StarMapForGuildUITask.PipeLineStateMaskType state)
        {
            this.m_currPipeLineCtx.AddUpdateMask((int)state);
        }

        /// <summary>
        /// Zeroes the fade time in both places, since UpdateDataCache reloads it from the intent on
        /// every refresh.
        /// </summary>
        private void ClearFadeInEffectMask()
        {
            this.m_fadeInTimeLength = 0.0f;
            UIIntentCustom uiintentCustom = this.m_currIntent as UIIntentCustom;
            if (uiintentCustom == null)
                return;
            uiintentCustom.SetParam("FadeInEffectTime", (object)0.0f);
        }

        /// <summary>
        /// Order: an explicit non-zero id wins; then the last used system unless the default is
        /// forced; then the guild's first occupied system; then its base system; otherwise the
        /// input, 0, is returned. Example: id 0, not forced, last id 0, no occupied systems, base 5
        /// gives 5.
        /// </summary>
        private int GetProprietySolarSystemIdForGuildSolarSystem(
          int outPutSolarSystemId,
          bool forceUseDefault)
        {
            if (outPutSolarSystemId != 0)
                return outPutSolarSystemId;
            if (!forceUseDefault && StarMapForGuildUITask.m_lastSolarSystemId != 0)
                return StarMapForGuildUITask.m_lastSolarSystemId;
            GuildClient selfGuild = this.PlayerContext.GetLBGuild().GetSelfGuild();
            if (selfGuild != null)
            {
                if (selfGuild.GetOccupiedSolarSystemList().Count > 0)
                    return selfGuild.GetOccupiedSolarSystemList()[0].m_solarSystemId;
                if (selfGuild.GetBasicInfo().m_baseSolarSystem != 0)
                    return selfGuild.GetBasicInfo().m_baseSolarSystem;
            }
            return outPutSolarSystemId;
        }

        /// <summary>
        /// The index is checked against the list of the current panel state; -1 or an index past
        /// the end gives null, which every button handler checks for.
        /// </summary>
        private GuildBuildingInfo GetCurrSelectGuildBuildingInfo()
        {
            if (this.m_currBuildingPanelState == StarMapForGuildUITask.BuildingPanelState.GuildBuilding)
            {
                if (this.m_buildingItemSelectIndex == -1 || this.m_buildingItemSelectIndex >= this.m_guildBuildingInfoList.Count)
                    return null;
                return this.m_guildBuildingInfoList[this.m_buildingItemSelectIndex];
            }
            if (this.m_buildingItemSelectIndex == -1 || this.m_buildingItemSelectIndex >= this.m_controlHubBuildingInfoList.Count)
                return null;
            return this.m_controlHubBuildingInfoList[this.m_buildingItemSelectIndex];
        }

        /// <summary>
        /// Returns the first global scene in the player's system whose scene id matches, or 0 if
        /// none does.
        /// </summary>
        private uint GetCurrSolarSystemGobalSceneInstance(int sceneId)
        {
            foreach (GlobalSceneInfo globalSceneInfo in this.PlayerContext.GetLBSolarSystemInfo().GetGlobalSceneListInOrder())
            {
                if (globalSceneInfo.m_sceneId == sceneId)
                    return globalSceneInfo.m_sceneInstanceId;
            }
            return 0;
        }

        /// <summary>
        /// Every call clears and rebuilds the shared dictionary. Dictionary.Add throws on a
        /// repeated key, so the list passed in must not hold two entries with the same instance id.
        /// </summary>
        private Dictionary<ulong, Vector2> GetBuildingsScreenPosDic(
          List<GuildBuildingInfo> buildingInfos)
        {
            this.m_guildBuildingScreenPosDic.Clear();
            foreach (GuildBuildingInfo buildingInfo in buildingInfos)
                this.m_guildBuildingScreenPosDic.Add(buildingInfo.m_instanceId, (Vector2)this.m_threeDStarMapCtrl.TransformFromUniversePosToScreenPos(buildingInfo.m_sceneLocation));
            return this.m_guildBuildingScreenPosDic;
        }

        /// <summary>
        /// Maps level 0 to 1 and keeps any other level, so a building still at level 0 uses level-1
        /// art; level 3 stays 3.
        /// </summary>
        private int GetProperBuildLevel(int currLevel)
        {
            if (currLevel == 0)
                return currLevel + 1;
            return currLevel;
        }

        /// <summary>
        /// Expects a selected building, since it reads its instance id directly; the button handler
        /// checks this first. A network error reports (false, 0); a non-zero result shows its tip
        /// and reports (false, 0); success reports true with the server's cost.
        /// </summary>
        private void SendStartBattleCostReq(Action<bool, long> onEnd)
        {
            GuildBuildingInfo selectBuildInfo = this.GetCurrSelectGuildBuildingInfo();
            GuildBattleDeclareCostReqNetTask taskCostReqNetTask = new GuildBattleDeclareCostReqNetTask(this.m_solarSystemId, selectBuildInfo.m_instanceId, GuildBattleType.BuildingBattle);
            taskCostReqNetTask.EventOnStop += task =>
           {
               GuildBattleDeclareCostReqNetTask battleDeclareCostReqNetTask = task as GuildBattleDeclareCostReqNetTask;
               if (battleDeclareCostReqNetTask.IsNetworkError)
               {
                   if (onEnd == null)
                       return;
                   onEnd(false, 0L);
               }
               else
               {
                   if (battleDeclareCostReqNetTask.m_result != 0)
                   {
                       TipWindowUITask.ShowTipWindowWithErrorCode(battleDeclareCostReqNetTask.m_result, true);
                       if (onEnd == null)
                           return;
                       onEnd(false, 0L);
                   }
                   else if (onEnd != null)
                       onEnd(true, battleDeclareCostReqNetTask.m_battleCost);
               }
           };
            taskCostReqNetTask.Start(null, null);
        }

        private void PrepareBuildDetectStateList(List<GuildBuildingInfo> buildingInfos)
        {
            this.m_buildDetectStateList.Clear();
            foreach (GuildBuildingInfo buildingInfo in buildingInfos)
            {
                if ((long)buildingInfo.m_instanceId == 0L)
                    this.m_buildDetectStateList.Add(true);
                else
                    this.m_buildDetectStateList.Add(true);
            }
        }

        /// <summary>
        /// Unsubscribes itself so it runs only once per report, and only sets the mask; the refresh
        /// takes place on the next pipeline run.
        /// </summary>
        private void OnBackFromSolarSystemLossReportPanel(GuildLostReportUITask task)
        {
            task.EventOnBeforeReturnPreTask -= new Action<GuildLostReportUITask>(this.OnBackFromSolarSystemLossReportPanel);
            this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsRefreshGuildOccuipySystem);
        }

        /// <summary>
        /// Restores the selection from before the report click and marks the building list for
        /// refresh on the next pipeline run.
        /// </summary>
        private void OnBackFromBuildingLossReportPanel(GuildLostReportUITask task)
        {
            task.EventOnBeforeReturnPreTask -= new Action<GuildLostReportUITask>(this.OnBackFromBuildingLossReportPanel);
            this.m_buildingItemSelectIndex = this.m_lastbuildingItemSelectIndex;
            this.EnablePipelineStateMask(StarMapForGuildUITask.PipeLineStateMaskType.IsRefreshBuildingList);
        }

        public int SolarSystemID
        {
            get
            {
                return this.m_solarSystemId;
            }
        }

        /// <summary>
        /// Resolved on each access and null if the game's player context is not a
        /// ProjectXPlayerContext.
        /// </summary>
        private ProjectXPlayerContext PlayerContext
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return this.m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return this.m_uiCtrlDescArray;
            }
        }

        /// <summary>
        /// Connects the 3D scene's gestures and its camera look-at completion to this task; called
        /// once from InitAllUIControllers.
        /// </summary>
        private void RegisterBackGroundSceneEvent()
        {
            this.m_threeDStarMapCtrl.EventOnTransformGestureScale += new Action<float>(this.OnScreenScaleOperationHappend);
            this.m_threeDStarMapCtrl.EventOnTransformGestureSlipping += new Action<float, float>(this.OnScreenSlippingOperationHappend);
            this.m_threeDStarMapCtrl.EventOnPressed += new Action(this.OnScreenPressed);
            this.m_threeDStarMapCtrl.EventOnReleased += new Action(this.OnScreenReleased);
            this.m_threeDStarMapCtrl.m_cameraTransCtrl.EventOnCameraLookAtTargetFinished += new Action(this.OnCameraSlerpProcessEnd);
            this.m_threeDStarMapCtrl.EventOnEmptyAreaClick += new Action(this.OnScreenTapOperationHappend);
        }

        /// <summary>
        /// Ignored while UI input is disabled, which includes the camera turning to a building. Any
        /// focus is dropped first. Example: deltaScale 0.2 with speed 5 moves the camera 1 closer;
        /// -0.2 moves it 1 away. The new offset is saved for later restores.
        /// </summary>
        private void OnScreenScaleOperationHappend(float deltaScale)
        {
            UnityEngine.Debug.Log("OnScreenScaleOperationHappend");
            if (!this.IsUIInputEnable)
                return;
            this.RestoreThreeDStarMapCamera();
            float deltaStep = deltaScale * this.m_threeDStarMapCtrl.m_drawingConfig.m_scaleSpeedParam;
            if ((double)deltaStep > 0.0)
            {
                this.m_threeDStarMapCtrl.MakeCameraCloseToCenter(deltaStep);
            }
            else
            {
                this.m_threeDStarMapCtrl.MakeCameraBeAwayFromCenter(-deltaStep);
            }
            this.m_cameraOffset = new float?(this.m_threeDStarMapCtrl.m_cameraTransCtrl.GetCameraOffset());
        }

        /// <summary>
        /// A vertical drag rotates about the X axis with its sign flipped, and a horizontal drag
        /// rotates about Y. Example: slippingY 2 with vertical speed 3 gives -6 about X. The
        /// resulting rotation is saved.
        /// </summary>
        private void OnScreenSlippingOperationHappend(float slippingX, float slippingY)
        {
            UnityEngine.Debug.Log("OnScreenSlippingOperationHappend");
            if (!this.IsUIInputEnable)
                return;
            this.RestoreThreeDStarMapCamera();
            float deltaAngleForAxisX = slippingY * this.m_threeDStarMapCtrl.m_drawingConfig.m_verticalRotationSpeedParam;
            float deltaAngelForAxisY = slippingX * this.m_threeDStarMapCtrl.m_drawingConfig.m_horizontalRotationSpeedParam;
            this.m_threeDStarMapCtrl.RotateStarMapCamera(-deltaAngleForAxisX, deltaAngelForAxisY);
            this.m_cameraRotation = new Vector2?(this.m_threeDStarMapCtrl.m_cameraTransCtrl.GetCurrCameraRotationAngle());
        }

        /// <summary>
        /// Presses are recorded only when input is enabled and the camera is not focused on a
        /// building.
        /// </summary>
        private void OnScreenPressed()
        {
            UnityEngine.Debug.Log("OnScreenPressed");
            if (!this.IsUIInputEnable || this.m_isOnCameraOnLockForFocusTarget)
                return;
            this.m_isScreenPressed = true;
            this.m_starMap3DScenePressedStartTime = this.PlayerContext.GetCurrServerTime();
        }

        private void OnScreenReleased()
        {
        }

        /// <summary>
        /// A tap on empty space drops any building focus.
        /// </summary>
        private void OnScreenTapOperationHappend()
        {
            UnityEngine.Debug.Log("OnScreenTapOperationHappend");
            if (!this.IsUIInputEnable)
                return;
            this.RestoreThreeDStarMapCamera();
        }

        /// <summary>
        /// Ends the input lock started when the camera begins turning to a building.
        /// </summary>
        private void OnCameraSlerpProcessEnd()
        {
            this.EnableUIInput(true, true);
        }

        /// <summary>
        /// Acts only while focused. It moves the camera back to the saved offset and rotation when
        /// both exist, disables input, and 0.5 seconds later hides the building objects, shows the
        /// celestial bodies again and hides the shield bar.
        /// </summary>
        private void RestoreThreeDStarMapCamera()
        {
            if (!this.m_isOnCameraOnLockForFocusTarget)
                return;
            if (this.m_cameraOffset.HasValue && this.m_cameraRotation.HasValue)
                this.m_threeDStarMapCtrl.StartRestoreCameraToDefaultProcess(this.m_cameraOffset.Value, this.m_cameraRotation.Value);
            this.EnableUIInput(false);
            this.m_isOnCameraOnLockForFocusTarget = false;
            this.PostDelayTimeExecuteAction(() =>
           {
               this.m_threeDStarMapCtrl.HideAllGuildBuildingGo();
               this.m_threeDStarMapCtrl.ShowAllCelestial(true);
               this.m_starMapForGuildUIController.ShowBuildingShieldInfo(false, 0.0f, 1f, 0.0f, 1f);
           }, 0.5f);
        }

        /// <summary>
        /// Runs in series: camera pull-back, then screen fade-out, then the step that pauses this
        /// task and hands off to the starfield.
        /// </summary>
        private UIProcess StartSwitchToStarFiledFadeOutUIProcess(
          int orientedSSId)
        {
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial, new CustomUIProcess.UIProcessExecutor[3]
            {
        this.GetFadeOutCamreaOffsetProcessExcuter(),
        this.GetFadeOutProcessExecutor(),
        this.GetEnterStarFieldStarMapProcessExecutor(orientedSSId)
            });
        }

        /// <summary>
        /// Runs the camera move and the screen fade-in together, unlike the serial exit sequence.
        /// </summary>
        private UIProcess StartEnterFromStarFieldUIProcess()
        {
            return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, new CustomUIProcess.UIProcessExecutor[2]
            {
        this.GetFadeInCamreaOffsetProcessExcuter(),
        this.GetFadeInProcessExecutor()
            });
        }

        /// <summary>
        /// Moves the camera offset from its current value to the starfield-switch end offset.
        /// </summary>
        private CustomUIProcess.UIProcessExecutor GetFadeOutCamreaOffsetProcessExcuter()
        {
            return new CustomUIProcess.UIProcessExecutor((Action<Action<bool>>)(end => this.m_threeDStarMapCtrl.StartFadeInOutProcess(this.m_threeDStarMapCtrl.m_cameraTransCtrl.GetCameraOffset(), this.m_threeDStarMapCtrl.GetSwitchToStarfieldEndOffset(), false, end)));
        }

        /// <summary>
        /// Moves the camera from the entry offset to the configured default offset.
        /// </summary>
        private CustomUIProcess.UIProcessExecutor GetFadeInCamreaOffsetProcessExcuter()
        {
            return new CustomUIProcess.UIProcessExecutor((Action<Action<bool>>)(end => this.m_threeDStarMapCtrl.StartFadeInOutProcess(this.m_threeDStarMapCtrl.GetEnterStarMapStartOffset(), this.m_threeDStarMapCtrl.m_drawingConfig.m_defaultCameraOffset, true, end)));
        }

        /// <summary>
        /// Fades the screen out over the starfield-switch time and reports success once done.
        /// </summary>
        private CustomUIProcess.UIProcessExecutor GetFadeOutProcessExecutor()
        {
            return new CustomUIProcess.UIProcessExecutor((Action<Action<bool>>)(execEnd => ScreenFadeInOutUITask.StartManualFadeOut(this.m_threeDStarMapCtrl.GetSwitchToStarfieldFadeOutTimeLength(), () =>
            {
                if (execEnd == null)
                    return;
                execEnd(true);
            }, true)));
        }

        /// <summary>
        /// Fades the screen in over m_fadeInTimeLength, so a cleared fade time of 0 gives a fade of
        /// zero length.
        /// </summary>
        private CustomUIProcess.UIProcessExecutor GetFadeInProcessExecutor()
        {
            return new CustomUIProcess.UIProcessExecutor((Action<Action<bool>>)(execEnd => ScreenFadeInOutUITask.StartManualFadeIn(this.m_fadeInTimeLength, () =>
            {
                if (execEnd == null)
                    return;
                execEnd(true);
            }, true)));
        }

        /// <summary>
        /// Waits one tick, then resets the scale animation, pauses this task, ends the process
        /// step, and finally raises the starfield event with the target system id and the
        /// starfield's fade-in time.
        /// </summary>
        private CustomUIProcess.UIProcessExecutor GetEnterStarFieldStarMapProcessExecutor(
          int orientedSSId)
        {
            return new CustomUIProcess.UIProcessExecutor((Action<Action<bool>>)(onend => this.ExecAfterTicks(() =>
            {
                this.m_threeDStarMapCtrl.ResetScaleAnim();
                this.Pause();
                if (onend != null)
                    onend(true);
                if (this.EventOnBackToStarfieldUITask == null)
                    return;
                this.EventOnBackToStarfieldUITask(orientedSSId, this.m_threeDStarMapCtrl.GetSwitchToStarfieldFadeInTimeLength());
            }, 1UL)));
        }
    }
}

/*
 * Holds the state of a partial UI task class that derives from UITaskBase and implements the
 * client ship and space object listener interfaces. The state is made of events for other objects
 * to subscribe to, public string constants, and private fields for timers, target lists, weapon
 * checks and guided UI steps. Because the class is partial, any part of it reads and writes these
 * same fields. Only code inside the class can raise the declared events. Fields without
 * initializers hold their type's default (null, zero, false or DateTime.MinValue) until some part
 * assigns them.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
	public partial class SolarSystemUITask : UITaskBase, IClientSpaceShipEventListener, IClientSpaceObjectEventListener
	{
		private SolarSystemUIController m_mainCtrl;
		private float m_sortTickTimeSecond;
		private float m_lastSortTickTime;
		private ChatChannel m_sendMsgChannel;
		private bool m_isCheckOk;
		private bool m_isOverTime;
		/// <summary>
		/// A const, so its value of 5 is fixed when compiled and cannot change at runtime.
		/// </summary>
		private const int MaxChatItemCount = 5;
		private CanvasGroup m_solarSystemCanvasGroup;
		public bool m_isFirstShowBuildingTargetList;
		/// <summary>
		/// Starts null, so code must assign it before dereferencing it.
		/// </summary>
		private MenuPanelUITask m_menuUITask;
		private ItemObtainEffectUITask m_itemObtainEffectUITask;
		public SolarSystemNoticeAndNPCChatUITask m_noticeUITask;
		protected bool m_isSolarSystemNoticeAndNPCChatUITaskReadyToShow;
		protected bool m_isMenuPanelUITaskReadyToShow;
		protected bool m_isItemObtainEffectUITaskReadyToShow;
		private uint m_currTickTime;
		private uint m_lastTickTime;
		private bool m_isVisible;
		private float m_updateShipInfoTime;
		/// <summary>
		/// A const 1f, unlike m_shipAmmoCheckInterval further down, which also starts at 1f but is
		/// an ordinary field that can be reassigned.
		/// </summary>
		private const float m_updateShipInfoIntervalTime = 1f;
		private UITaskBase.LayerDesc[] m_layerDescArray;
		private UITaskBase.UIControllerDesc[] m_uiCtrlDescArray;
		private int m_initWindowFlagIndex;
		private const int m_updateMaskForNeedLoadSpecialSceneIconRes = 1;

		/// <summary>
		/// These are field-like events, so outside code can only add or remove handlers. While no
		/// handler is attached, the backing delegate is null, so raising one needs a null check.
		/// </summary>
		public event Action<SpaceObjectType, uint> EventOnMoveCloseToTarget;

		public event Action<SpaceObjectType, uint> EventOnMoveAwayFromTarget;

		public event Action<SpaceObjectType, uint> EventOnAroundTarget;

		public event Action<SpaceObjectType, uint> EventOnJumpTarget;

		public event Action<GDBStargateInfo> EventOnTeleportToStarGate;

		public event Action EventOnStopSelfShip;

		public event Action<GDBSpaceStationInfo> EventOnEnterStation;

		public event Action EventOnEscapeFromWormhole;

		public event Action<SpaceObjectType, uint> EventOnUISelectedTarget;

		public event Action<SpaceObjectType, uint> EventOnWatchTarget;

		public event Action<bool> EventOnWeaponUICtrlAutoFireValueChange;

		public event Action<bool> EventOnFireCtrlDelegateToAIStateChange;

		public event Action<uint> EventOnNormalAttackWeaponAutoAttack;

		public event Action EventOnWeaponUICtrlSupWeaponButtonClick;

		public event Action<WeaponEquipGroupItemUIInfo> EventOnWeaponEquipButtonClick;

		public event Action EventOnFunButtonTacticalViewButtonClick;

		public event Action EventOnStarMapUITaskStart;

		public event Action EventOnQuestListTaskResume;

		public event Action EventOnSolarSystemUITaskVisible;

		public event Action<float, float, float> EventOnForceRotationCamera;

		public event Action EventOnQuestFinishedBackToStationButtonClick;

		public event Action<LBProcessingQuestBase> EventOnGotoNextButtonClickButtonClick;

		public event Action EventOnFakePauseUITask;

		public event Action EventOnScreenShootButtonClick;

		/// <summary>
		/// Public string constants are copied into any assembly that uses them, so changing a value
		/// here also requires rebuilding those callers.
		/// </summary>
		public const string UIMode_ViewMode = "ViewMode";
		public const string UIMode_PlayMode = "PlayMode";
		public const string ParamKeyNeedMenuPanelDisplay = "NeedMenuPanelDisplay";
		public const string TaskName = "SolarSystemUITask";
		private uint m_currWaitForInverstigateTargetId;
		private byte m_currWaitForInverstigateState;
		private LogicBlockShipCompInteractionMakerClient m_lbInteractionMaker;
		private bool m_fristClickInverstigateClick;

		public event Action<SpaceObjectType, uint> EventOnGuildFleetMemberJumpTarget;

		public event Action<GDBStargateInfo> EventOnGuildFleetMemberTeleportToStarGate;

		public event Action<ILBSpaceTarget> EventOnGuildFleetFireFocusTarget;

		public event Action<ILBSpaceTarget> EventOnGuildFleetProtectTarget;

		private bool m_guildFleetSetFireFocusTarget;
		private bool m_guildFleetSetProtectTarget;
		private bool m_menuPanelSwitchButtonEnabled;
		private bool m_isRepeatableUserGuide;
		private DateTime m_nextTacticalEqiupInfoTickTime;
		/// <summary>
		/// An int const of 500, while m_nextTacticalEqiupInfoTickTime above it is a DateTime; any
		/// use combining them has to convert between the two.
		/// </summary>
		private const int TacticalEquipFixTickTime = 500;
		private DateTime m_lastTryStopAutoFireTime;
		private float m_retryStopAutoFireInterval;
		private DateTime m_lastAutoAttackButtonClickTime;
		private float m_retrySwitchAutoAttackStateInterval;
		private DateTime m_lastTacticalViewButtonClickTime;
		private float m_retryTacticalViewButtonClickInterval;
		private DateTime m_interactionStartTime;
		private SceneInteractionType m_interactionType;
		private const float UpdateIntervalTime = 0.1f;
		private float m_nextUpdateTime;
		private float m_durationTotalTime;
		private float m_curProgress;
		private TacticalNumberChangeType m_numberChangeType;
		private CDOver m_cdOverEventType;
		private TacticalEquiData m_tacticalEquipData;
		protected List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo> m_funcStateDisplayInfo;
		private List<uint> m_exceptionPlayerList;
		private List<TargetFilterType> m_currFilterList;
		private TargetItemUIInfo m_currentSelectTarget;
		private TargetItemUIInfo m_currentLockedTarget;
		/// <summary>
		/// The list, its cache and the dictionary keyed by uint start null and have to be created
		/// before use. The friendly group below is declared with the same shape.
		/// </summary>
		private List<TargetItemUIInfo> m_noFriendlyList;
		private List<TargetItemUIInfo> m_noFriendlyListCache;
		private Dictionary<uint, TargetItemUIInfo> m_noFriendlyTargetId2UIInfoDict;
		private uint m_lastUpdateNoFriendlyListTime;
		private uint m_lastNoFriendlyTargetDeadTime;
		private uint m_lastUpdateAutoAttackTargetListTime;
		private List<TargetItemUIInfo> m_friendlyList;
		private List<TargetItemUIInfo> m_friendlyListCache;
		private Dictionary<uint, TargetItemUIInfo> m_friendlyTargetId2UIInfoDict;
		private uint m_lastUpdateFriendlyListTime;
		private uint m_lastFriendlyTargetDeadTime;
		private List<TargetItemUIInfo> m_buildingAndDropBoxList;
		private List<TargetItemUIInfo> m_buildingAndDropBoxListCache;
		/// <summary>
		/// This dictionary is keyed by string rather than uint, unlike the other two target groups.
		/// </summary>
		private Dictionary<string, TargetItemUIInfo> m_buildingAndDropBoxId2UIInfoDict;
		private uint m_lastUpdateDropBoxListTime;
		private DateTime m_lastUpdateGlobalSceneListTime;
		private DateTime m_nextUpdateTargetDistanceTime;
		private bool m_isTriggerToggleEvent;
		private TargetListSortState m_currentTargetListSortState;
		private TargetListTableState m_currentTargetListTabState;
		private uint m_forceSelectedTargetObjId;
		private string m_solarSystemName;
		private DateTime m_nextSolarSystemPlayerCountUpdateTime;
		/// <summary>
		/// A uint const of 1000, while m_nextUpdateTargetDistanceTime is a DateTime, so the two
		/// must be converted to be compared.
		/// </summary>
		private const uint TargetDistanceUpdateIntervalMs = 1000u;
		private const string SortRule = "SolarSystemSortRule";
		private const string VisibleMask = "SolarSystemVisibleMask";
		/// <summary>
		/// A ulong gives 64 bits, and the explicit 0UL matches the default value anyway.
		/// </summary>
		private ulong m_targetListInfluenceEventFlag = 0UL;
		private bool m_isJumpEnd;
		private bool m_isSelfEnterSpace;
		private float m_noFriendlyTargetListToggleShinkRemainingTime;
		private float m_friendlyTargetListToggleShinkRemainingTime;
		private float m_buildongsAndDropBoxTargetListToggleShinkRemainingTime;
		private uint m_nextAllowToAutoSwitchTargetListTime;
		private TargetListTabInfluenceEvent m_currAutoSwitchTargetListEventFlag;
		/// <summary>
		/// The float consts of 5f and 3f are separate from the uint millisecond-named consts below,
		/// so the two groups cannot be mixed without conversion.
		/// </summary>
		private const float m_targetListToggleShinkTime = 5f;
		private const float m_targetListSwitchHoldTimeForUserManualSetting = 3f;
		private SolarSystemUIManipulationType m_currUIManipulationType;
		private uint m_currUIManipulationStartTime;
		/// <summary>
		/// Int consts of 50 and 3000, compiled into every place that reads them.
		/// </summary>
		private const int m_playerMaxLevelForUIManipulation = 50;
		private const int m_questForBegionUIManipulation = 3000;
		private bool m_isDefaultBoosterLaunchable;
		private bool m_isDefaultRepairerLaunchable;
		/// <summary>
		/// Keys compare by the equality that WeaponEquipGroupItemUIInfo defines, and the dictionary
		/// starts null.
		/// </summary>
		private Dictionary<WeaponEquipGroupItemUIInfo, bool> m_isHighSlotWeaponLaunchableDict;
		private bool m_isAllHighSlotWeaponLaunchable;
		private uint m_lastWeaponEquipCheckTime;
		private const uint m_weaponEquipCheckIntervalMs = 400u;
		private uint m_targetList_currNoSelectedOrLockedTargetTimeLength;
		private TargetItemUIInfo m_targetList_currUIManipulationTargetUIInfo;
		/// <summary>
		/// The uint consts here are 3000u and 5000u, while the time-length counters beside them are
		/// plain uint fields that start at 0.
		/// </summary>
		private const uint m_targetList_noSelectedOrLockedTargetTimeLengthForTrigger = 3000u;
		private uint m_highSlot_currLockedTargetTimeLength;
		private SolarSystemWeaponEquipItemUIController m_highSlot_currUIManipulationWeaponGroupCtrl;
		private const uint m_highSlot_lockedTargetTimeLengthForTrigger = 5000u;
		private uint m_booster_currCloseOrAwayFromTargetTimeLength;
		private const uint m_booster_closeOrAwayFromTargetTimeLengthForTrigger = 5000u;
		private int m_1001InteractStepId;
		private bool m_inWormholeEnterGuild;
		/// <summary>
		/// Public and initialized to false, so any code holding the task can change it.
		/// </summary>
		public bool isUserGuideCanShow = false;
		/// <summary>
		/// Evaluated once per instance at construction, in local time, before any constructor body
		/// runs.
		/// </summary>
		protected DateTime m_tick4UserGuideOutTime = DateTime.Now;
		/// <summary>
		/// A private int that starts at 0 despite its PascalCase name.
		/// </summary>
		private int WeaponEquipButtonCtrlInstanceID = 0;
		private List<WeaponEquipGroupItemUIInfo> m_normalWeaponEquipInfoList;
		/// <summary>
		/// Starts at 1f but, not being const, can be reassigned at runtime.
		/// </summary>
		private float m_shipAmmoCheckInterval = 1f;
		private float m_lastShipAmmoTickTime;
		private DateTime m_lastNormalAttackButtonClickTime;
		private float m_retryNormalAttackButtonClickInterval;
		private bool m_isInCD;
		private float m_lastClickTime;
		/// <summary>
		/// A const float of 1f, held alongside m_lastClickTime, which starts at 0.
		/// </summary>
		private const float m_clickIntervalTime = 1f;
	}
}

/*
 * Sets up and drives the starfield-scale star map screen as one part of a partial UI task. The
 * constructor declares two UI layers and nine UI controllers bound to paths inside them. It also
 * creates the per-category data request objects and the caches and lookup tables that the task
 * reuses for its whole life. The repeatable user guides for wormholes and infection work in two
 * steps: flags are first copied from the current custom intent, then consumed when the view
 * updates. Consuming a flag clears it in both the field and the intent, so each request starts its
 * guide at most once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
	public partial class StarMapForStarfieldUITask : UITaskBase
	{
		public const string StarMapForStarfieldMode_NormalMode = "StarMapForStarfieldMode_NormalMode";

		/// <summary>
		/// Event backing fields are hidden from the debugger's variable view with
		/// DebuggerBrowsableState.Never; this changes only how the debugger displays them, not how
		/// they behave at runtime.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Action m_eventOnBackToMainUITask;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Action m_eventOnBackToGalaxyUITask;

		/// <summary>
		/// Uses the project's own seven-argument Action type, fully qualified, rather than
		/// System.Action; subscribers must match all seven parameter types in order.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EllaLio.ProjectX.Common.Action<string, int, StarMapForSolarSystemUITask.SignalAutoScanIntent, StarMapForSolarSystemUITask.RepeatableUserGuideIntent, float, bool, string> m_eventOnSendToChatButtonClick;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Action<GDBSolarSystemInfo> m_eventOnStrikeForCelestialOrBuildingOrGlobalScene;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Action<NavigationNodeType, int, int, uint> m_eventOnBaseRedeployInfoPanelClick;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Action m_eventOnStartRedeployButtonClick;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Action<GDBSolarSystemInfo, int> m_eventOnBackToSolarSystemUITask;

		/// <summary>
		/// Intent parameter keys: callers store values under these exact strings, and the task
		/// reads them back with the same constants.
		/// </summary>
		public const string ParamKeyOrientedSolarSystemId = "OrientedSolarSystemId";

		public const string ParamKeyBrushTypeInfo = "BrushTypeInfo";

		public const string ParamKeyNavigationInfo = "NavigationInfo";

		public const string ParamKeyQuestInstaceId = "QuestInstanceId";

		public const string ParamKeyFadeInEffectTimeLength = "FadeInEffectTimeLength";

		public const string ParamKeyRepeatableUserGuideForInfect = "RepeatableUserGuideForInfect";

		public const string ParamKeyRepeatableUserGuideForWormhole = "RepeatableUserGuideForWormhole";

		/// <summary>
		/// Unlike its siblings, this key's string value carries a "ParamKey_" prefix, so it only
		/// matches when it is set through this constant and not by a hand-typed name.
		/// </summary>
		public const string ParamKeyRepeatableUserGuideForWormholeCheckLevel = "ParamKey_RepeatableUserGuideForWormholeCheckLevel";

		public const string ParamKeyFromGuild = "FromGuild";

		public const string ParamKeyNeedSavePosAndScaleWhenPause = "NeedSavePosAndScaleWhenPause";

		/// <summary>
		/// Private key, so it is read and written only inside this class.
		/// </summary>
		private const string ParamKeyTradeId = "TradeId";

		private StarMapForStarfieldUIController m_mainCtrl;

		private StarMapForStarfieldButtonWndUIController m_uiCtrl;

		private int m_selQuestInstanceId;

		private bool m_isWormholeUserGuideActive;

		private bool m_isInfectUserGuideActive;

		private bool m_checkWormholeRecommendLevel;

		private InfectUserGuideState m_userGuideStateForInfect;

		private GDBSolarSystemSimpleInfo m_userGuideForInfectTargetSolarSystem;

		private WormholeUserGuideState m_userGuideStateForWormhole;

		private GDBSolarSystemSimpleInfo m_userGuideForWormholeTargetSolarSystem;

		private bool m_needAutoEnterSolarSystemStarMap;

		private bool m_isDrawSolarSystemListChanged;

		private LogicBlockSignalClient m_lbSignal;

		/// <summary>
		/// Layer descriptors are filled in once by the constructor and never reassigned, because
		/// the field is readonly.
		/// </summary>
		private readonly LayerDesc[] m_layerDescArray;

		/// <summary>
		/// Controller descriptors; each one names a layer from m_layerDescArray and a path inside
		/// that layer's prefab.
		/// </summary>
		private readonly UIControllerDesc[] m_uiCtrlDescArray;

		private Vector2? m_starMapCenterPos;

		private float? m_starMapScale;

		/// <summary>
		/// Nullable pair: when null, no navigation info was supplied, which is not the same as a
		/// pair of zeros.
		/// </summary>
		private KeyValuePair<int, int>? m_navigationInfo;

		private GEBrushType m_brushType;

		private int m_orientedSolarSystemId;

		/// <summary>
		/// Readonly list; it is created once and has to be cleared, not replaced.
		/// </summary>
		private readonly List<LogicBlockStarMapInfoClient.LocationItemInfo> m_locationUIInfoList;

		private float m_fadeInTimeLength;

		private bool m_isSlippingScaleDisable;

		public const string PipeLineCtxTaskNotifyDescInitShowEnd = "OnInitShowEnd";

		private bool m_isGuildInfoReqTaskEnd;

		private bool m_shouldTradeShipDisplay;

		private ulong m_followingTradeShipId;

		private bool m_shouldFlagShipHangarDisplay;

		public const string TaskName = "StarMapForStarfieldUITask";

		private readonly StarfieldDataRequestBase m_dataRequest4GuildBattleState;

		private readonly StarfieldDataRequestBase m_dataRequest4Wormhole;

		private readonly StarfieldDataRequestBase m_dataRequest4GuildOccupy;

		private readonly StarfieldDataRequestBase m_dataRequest4QuestPoolInfo;

		private readonly StarfieldDataRequestBase m_dataRequest4Infect;

		/// <summary>
		/// Starfield ids for the current viewport, held in a set so that an id added twice is
		/// stored once.
		/// </summary>
		private readonly HashSet<int> m_starfieldIdSet4Viewport;

		private readonly List<StarfieldDataRequestCacheItem> m_starfieldDataRequestCacheItems;

		private bool m_isDuringRequestData;

		/// <summary>
		/// Not readonly, unlike the other collections here, so the set instance itself may be
		/// swapped as well as cleared.
		/// </summary>
		private HashSet<int> m_cachedStarfileIdSet;

		/// <summary>
		/// Occupation info for guilds and for alliances is kept in two separate dictionaries with
		/// uint keys, so a guild and an alliance with the same id do not collide.
		/// </summary>
		private readonly Dictionary<uint, GuildAllianceOccupyInfo> m_guildOccupyInfoDict;

		private readonly Dictionary<uint, GuildAllianceOccupyInfo> m_allianceOccupyInfoDict;

		/// <summary>
		/// Maps a solar system id to the guild or alliance id linked to it.
		/// </summary>
		private readonly Dictionary<int, GuildAllianceId> m_solarSystemGuildMappingDict;

		/// <summary>
		/// Nullable scale and centre position kept separately from m_starMapScale and
		/// m_starMapCenterPos; null means nothing was recorded.
		/// </summary>
		private float? m_starMapScaleBeforeFadeOut;

		private Vector2? m_starMapCenterPosBeforeFadeOut;

		private bool m_isNeedSavePosAndScale;

		/// <summary>
		/// Function and layer names are used as lookup strings, so they must match the names
		/// configured for those functions and layers exactly.
		/// </summary>
		private const string LockLayerName = "StarMapField";

		private const string PveFunName = "PVESignalButton";

		private const string PvpFunName = "PVPSignalButton";

		private const string QuestSingnalFunName = "QuestSignalButton";

		private const string UniverseStarMapFunName = "UniverseButton";

		private const string GuildSentryFunc = "GuildSentryButton";

		protected List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo> m_functionOpenStateDisplayInfos;

		private bool m_isPvpFunButtonShow;

		private bool m_isPveFunButtonShow;

		private bool m_isQuestFunButtonShow;

		private bool m_isGuildSentryFuncButtonShow;

		private List<int> m_strIndexlist;

		private SolarSystemSimpleInfoCompare m_solarSimpleInfoCompare;

		private readonly List<int> m_findedNameIDList;

		private const string ParamKeyShowTunnelType = "ShowTunnelType";

		private const string ParamKeyTunnelInstanceId = "TunnelInstanceId";

		private int solarSystemIdInUserGuide;

		public StarMapForStarfieldUITask(string name)
			: base(name)
		{
			// Two layers; their m_layerName values must be the same strings used as
			// m_attachLayerName below, or a controller would have no layer to attach to.
			m_layerDescArray = new LayerDesc[]
			{
				new LayerDesc
				{
					m_layerName = "StarMapForStarfieldLayer",
					m_layerResPath = m_starMapForStarfieldLayerAssetName,
					m_isUILayer = true
				},
				new LayerDesc
				{
					m_layerName = "StarMapButtonWndForStarfieldLayer",
					m_layerResPath = m_starMapButtonWndForStarfieldLayerAssetName,
					m_isUILayer = true
				}
			};
			// Nine controllers. The guild and alliance views share one controller type and
			// m_ctrlName and differ only by m_attachPath. The icon and logo pairs follow the same
			// pattern. Each type is given as "Assembly-CSharp@" followed by the full type name.
			m_uiCtrlDescArray = new UIControllerDesc[]
			{
				new UIControllerDesc
				{
					m_attachLayerName = "StarMapForStarfieldLayer",
					m_attachPath = "./",
					m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapForStarfieldUIController"),
					m_ctrlName = "StarMapForStarfieldUIController"
				},
				new UIControllerDesc
				{
					m_attachLayerName = "StarMapButtonWndForStarfieldLayer",
					m_attachPath = "./",
					m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapForStarfieldButtonWndUIController"),
					m_ctrlName = "StarMapForStarfieldButtonWndUIController"
				},
				new UIControllerDesc
				{
					m_attachLayerName = "StarMapForStarfieldLayer",
					m_attachPath = "./Panel/GuildView",
					m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapForStarfieldGuildViewController"),
					m_ctrlName = "StarMapForStarfieldGuildViewController"
				},
				new UIControllerDesc
				{
					m_attachLayerName = "StarMapForStarfieldLayer",
					m_attachPath = "./Panel/AllianceView",
					m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapForStarfieldGuildViewController"),
					m_ctrlName = "StarMapForStarfieldGuildViewController"
				},
				new UIControllerDesc
				{
					m_attachLayerName = "StarMapForStarfieldLayer",
					m_attachPath = "./Panel/GuildIconView/GuildIcon",
					m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapIconController"),
					m_ctrlName = "StarMapIconController"
				},
				new UIControllerDesc
				{
					m_attachLayerName = "StarMapForStarfieldLayer",
					m_attachPath = "./Panel/AllianceIconView/AllianceIcon",
					m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.StarMapIconController"),
					m_ctrlName = "StarMapIconController"
				},
				new UIControllerDesc
				{
					m_attachLayerName = "StarMapForStarfieldLayer",
					m_attachPath = "./Panel/GuildIconView/GuildIcon/Icon",
					m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildLogoController"),
					m_ctrlName = "GuildLogoController"
				},
				new UIControllerDesc
				{
					m_attachLayerName = "StarMapForStarfieldLayer",
					m_attachPath = "./Panel/AllianceIconView/AllianceIcon/Icon",
					m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.GuildLogoController"),
					m_ctrlName = "GuildLogoController"
				},
				new UIControllerDesc
				{
					m_attachLayerName = "StarMapForStarfieldLayer",
					m_attachPath = "./Panel/TunnelEffect",
					m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.TunnelEffectUIController"),
					m_ctrlName = "TunnelEffectUIController"
				}
			};
			// Every readonly collection and request object is created here, once per task
			// instance, so later code can use them without null checks.
			m_locationUIInfoList = new List<LogicBlockStarMapInfoClient.LocationItemInfo>();
			// One request object per data category: guild battle state, wormhole gates, guild
			// occupation, quest pool and infection.
			m_dataRequest4GuildBattleState = new StarfieldDataRequest4GuildBattleState();
			m_dataRequest4Wormhole = new StarfieldDataRequest4WormholeGate();
			m_dataRequest4GuildOccupy = new StarfieldDataRequest4GuildOccpyInfo();
			m_dataRequest4QuestPoolInfo = new StarfiledDataRequest4QuestPoolInfo();
			m_dataRequest4Infect = new StarfieldDataRequest4Infect();
			m_starfieldIdSet4Viewport = new HashSet<int>();
			m_starfieldDataRequestCacheItems = new List<StarfieldDataRequestCacheItem>();
			m_cachedStarfileIdSet = new HashSet<int>();
			m_guildOccupyInfoDict = new Dictionary<uint, GuildAllianceOccupyInfo>();
			m_allianceOccupyInfoDict = new Dictionary<uint, GuildAllianceOccupyInfo>();
			m_solarSystemGuildMappingDict = new Dictionary<int, GuildAllianceId>();
			m_functionOpenStateDisplayInfos = new List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo>();
			m_strIndexlist = new List<int>();
			m_solarSimpleInfoCompare = new SolarSystemSimpleInfoCompare();
			m_findedNameIDList = new List<int>();
		}

		/// <summary>
		/// Copies the three guide flags from the intent into fields so that the view step can act
		/// on them; nothing starts here.
		/// </summary>
		private void UpdateDataCache_RepeatableUserGuide(UIIntentCustom intent)
		{
			m_isWormholeUserGuideActive = intent.GetStructParam<bool>(ParamKeyRepeatableUserGuideForWormhole);
			m_isInfectUserGuideActive = intent.GetStructParam<bool>(ParamKeyRepeatableUserGuideForInfect);
			m_checkWormholeRecommendLevel = intent.GetStructParam<bool>(ParamKeyRepeatableUserGuideForWormholeCheckLevel);
		}

		/// <summary>
		/// Wormhole is checked first. If both flags are true, only the wormhole guide starts on
		/// this call, and the infect flag stays true in both the field and the intent, so the
		/// infect guide can start on a later call.
		/// </summary>
		private void UpdateView_RepeatableUserGuide()
		{
			if (m_isWormholeUserGuideActive)
			{
				UIIntentCustom intent = m_currIntent as UIIntentCustom;
				// Clearing the intent params before starting the guide means that running
				// UpdateDataCache_RepeatableUserGuide again on the same intent reads false and
				// does not start the guide a second time.
				intent.SetParam(ParamKeyRepeatableUserGuideForWormhole, false);
				// The check-level key is also cleared in the intent, but
				// m_checkWormholeRecommendLevel keeps its current value.
				intent.SetParam(ParamKeyRepeatableUserGuideForWormholeCheckLevel, false);
				m_isWormholeUserGuideActive = false;
				StartUserGuideForWormhole();
			}
			else if (m_isInfectUserGuideActive)
			{
				UIIntentCustom intent = m_currIntent as UIIntentCustom;
				// Only the infect key is reset here; the wormhole keys are already false on this
				// branch.
				intent.SetParam(ParamKeyRepeatableUserGuideForInfect, false);
				m_isInfectUserGuideActive = false;
				StartUserGuideForInfect();
			}
		}
	}
}

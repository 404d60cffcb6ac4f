using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using ConfigDataHelper = EllaLio.ProjectX.Common.ConfigDataHelper;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// How the starfield map is started, the events its buttons raise, the solar system name
    /// search and the repeatable user guides it opens with.
    /// </summary>
    public partial class StarMapForStarfieldUITask
    {
        /// <summary>
        /// The repeatable user guides the starfield map starts when it opens.
        /// </summary>
        public class RepeatableUserGuideIntent
        {
            public bool IsWormholeUserGuideActive { get; set; }
            public bool IsCheckWormholeRecommendLevel { get; set; }
            public bool IsInfectUserGuideActive { get; set; }
        }

        /// <summary>
        /// Which teleport window opened the map to pick a tunnel: none, the scan probe window or
        /// the flagship window (ParamKeyShowTunnelType).
        /// </summary>
        public enum StarMapEnableTunnelType
        {
            None = 0,
            ScanProbeWnd = 1,
            FlagShipWnd = 2,
        }

        private const string m_starMapForStarfieldLayerAssetName = "Assets/GameProject/RuntimeAssets/UI/Prefabs/StarMap_ABS/StarMapForStarfieldUIPrefab.prefab";
        private const string m_starMapButtonWndForStarfieldLayerAssetName = "Assets/GameProject/RuntimeAssets/UI/Prefabs/StarMap_ABS/StarMapButtonWndForStarfieldUIPrefab.prefab";

        /// <summary>
        /// The solar system search index: the names of all shown systems joined by commas, the
        /// system id of each name, and the language they were built in. Shared by every map
        /// instance and rebuilt when the language changes.
        /// </summary>
        private static string m_sCurrLangType;
        private static string m_sSolarSystemNameStrings;
        private static readonly Dictionary<string, int> m_solarSystemIDNameDic = new Dictionary<string, int>();

        /// <summary>
        /// The layer prefabs, kept loaded while the player is in space so the map opens at once.
        /// </summary>
        /// <summary>
        /// The map's one mode, which UpdateView draws in; it must be known before the first start.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt()
        {
            base.InitlizeBeforeManagerStartIt();
            RegisterModesDefine(StarMapForStarfieldMode_NormalMode);
        }

        public static void CollectResPathForReserve(List<string> resList)
        {
            resList.Add(m_starMapForStarfieldLayerAssetName);
            resList.Add(m_starMapButtonWndForStarfieldLayerAssetName);
        }

        private Action OnHomeButtonClickEvent
        {
            get { return EventOnBackToMainUITask; }
        }

        private Action OnBackBarButtonClick
        {
            get { return EventOnBackToGalaxyUITask; }
        }

        private Action<NavigationNodeType, int, int, uint> OnStartNavigationEvent
        {
            get { return EventOnStrikeForCelestialOrBuildingOrGlobalScene; }
        }

        private Action<GDBSolarSystemInfo, int> OnStartRedeployEvent
        {
            get { return EventOnStartRedeployButtonClick; }
        }

        private Action<GDBSolarSystemInfo> OnSendSolarSystemInfoToChatEvent
        {
            get { return EventOnSendToChatButtonClick; }
        }

        private Action OnBaseRedeployInfoButtonClickEvent
        {
            get { return EventOnBaseRedeployInfoPanelClick; }
        }

        /// <summary>
        /// Starts the map centred on a solar system (0 keeps the last view), with the navigation
        /// route from navigationStartSSId to navigationEndSSId when both are given, a brush, the
        /// quest to show, a fade-in, the guides to run and the tunnel window it serves.
        /// onPrepareEnd gets whether the map could be prepared, onPipeLineEnd its first update.
        /// </summary>
        public static void StartUITaskByDefault(int orientedSolarSystemId, int navigationStartSSId, int navigationEndSSId, GEBrushType brushType,
            int selQuestInstanceId, float fadeInTimeLength, bool isFromGuild, bool needSavePosAndScaleWhenPause,
            RepeatableUserGuideIntent repeatableUserGuideIntent, int showTunnelType, ulong tunnelInstanceId,
            Action<bool> onPrepareEnd, Action<bool> onPipeLineEnd)
        {
            UIIntentCustom intent = new UIIntentCustom(TaskName, StarMapForStarfieldMode_NormalMode);
            if (orientedSolarSystemId != 0)
            {
                intent.SetParam(ParamKeyOrientedSolarSystemId, orientedSolarSystemId);
            }
            if (navigationStartSSId != 0 && navigationEndSSId != 0)
            {
                intent.SetParam(ParamKeyNavigationInfo, new KeyValuePair<int, int>(navigationStartSSId, navigationEndSSId));
            }
            if (selQuestInstanceId != 0)
            {
                intent.SetParam(ParamKeyQuestInstaceId, selQuestInstanceId);
            }
            intent.SetParam(ParamKeyBrushTypeInfo, brushType);
            intent.SetParam(ParamKeyFadeInEffectTimeLength, fadeInTimeLength);
            intent.SetParam(ParamKeyFromGuild, isFromGuild);
            intent.SetParam(ParamKeyNeedSavePosAndScaleWhenPause, needSavePosAndScaleWhenPause);
            if (repeatableUserGuideIntent != null)
            {
                intent.SetParam(ParamKeyRepeatableUserGuideForWormhole, repeatableUserGuideIntent.IsWormholeUserGuideActive);
                intent.SetParam(ParamKeyRepeatableUserGuideForWormholeCheckLevel, repeatableUserGuideIntent.IsCheckWormholeRecommendLevel);
                intent.SetParam(ParamKeyRepeatableUserGuideForInfect, repeatableUserGuideIntent.IsInfectUserGuideActive);
            }
            intent.SetParam(ParamKeyShowTunnelType, showTunnelType);
            intent.SetParam(ParamKeyTunnelInstanceId, tunnelInstanceId);
            StartStarMapForStarfield(intent, onPrepareEnd, onPipeLineEnd);
        }

        /// <summary>
        /// Starts the map centred on a solar system and following a guild trade ship.
        /// </summary>
        public static void StartUITaskByDefault(int orientedSolarSystemId, ulong tradeId, Action<bool> onPrepareEnd, Action<bool> onPipeLineEnd)
        {
            UIIntentCustom intent = new UIIntentCustom(TaskName, StarMapForStarfieldMode_NormalMode);
            if (orientedSolarSystemId != 0)
            {
                intent.SetParam(ParamKeyOrientedSolarSystemId, orientedSolarSystemId);
            }
            intent.SetParam(ParamKeyBrushTypeInfo, GEBrushType.GEBrushType_SecurityLevel);
            intent.SetParam(ParamKeyTradeId, tradeId);
            StartStarMapForStarfield(intent, onPrepareEnd, onPipeLineEnd);
        }

        private static void StartStarMapForStarfield(UIIntentCustom intent, Action<bool> onPrepareEnd, Action<bool> onPipeLineEnd)
        {
            UIManager.Instance.StartUITaskWithPrepare(intent, res =>
            {
                if (onPrepareEnd != null)
                {
                    onPrepareEnd(res);
                }
            }, true, onPipeLineEnd, null);
        }

        /// <summary>
        /// Shows the range of the tunnel the map was opened for, or clears it when the tunnel is
        /// not among the guild's usable tunnels.
        /// </summary>
        private void SetTunnelEffect()
        {
            UIIntentCustom intent = m_currIntent as UIIntentCustom;
            ulong tunnelInstanceId = intent == null ? 0 : intent.GetStructParam<ulong>(ParamKeyTunnelInstanceId);
            GuildTeleportTunnelEffectInfoClient tunnelInfo = null;
            LogicBlockGuildClient lbGuild = PlayerCtx.GetLBGuild();
            if (tunnelInstanceId != 0 && lbGuild != null)
            {
                List<GuildTeleportTunnelEffectInfoClient> tunnelList = lbGuild.GetCurrAvailableTeleportTunnelInfo();
                if (tunnelList != null)
                {
                    tunnelInfo = tunnelList.Find(tunnel => tunnel.m_instanceId == tunnelInstanceId);
                }
            }
            if (tunnelInfo == null)
            {
                m_mainCtrl.SetTunnelEffect(0, 0);
            }
            else
            {
                m_mainCtrl.SetTunnelEffect(tunnelInfo.m_solarSystemId, tunnelInfo.m_instanceId, tunnelInfo.m_teleportDistance);
            }
        }

        /// <summary>
        /// Collects into m_findedNameIDList the id of every solar system whose name contains
        /// findStr (ignoring case), each once, by looking the pattern up in the joined names.
        /// </summary>
        private void FindPatternStringIndexInFile(string findStr)
        {
            m_findedNameIDList.Clear();
            if (string.IsNullOrEmpty(findStr) || string.IsNullOrEmpty(m_sSolarSystemNameStrings))
            {
                return;
            }
            int index = m_sSolarSystemNameStrings.IndexOf(findStr, StringComparison.OrdinalIgnoreCase);
            while (index >= 0)
            {
                int nameStart = m_sSolarSystemNameStrings.LastIndexOf(',', index) + 1;
                int nameEnd = m_sSolarSystemNameStrings.IndexOf(',', index);
                if (nameEnd < 0)
                {
                    nameEnd = m_sSolarSystemNameStrings.Length;
                }
                string name = m_sSolarSystemNameStrings.Substring(nameStart, nameEnd - nameStart);
                int solarSystemId;
                if (m_solarSystemIDNameDic.TryGetValue(name, out solarSystemId) && !m_findedNameIDList.Contains(solarSystemId))
                {
                    m_findedNameIDList.Add(solarSystemId);
                }
                if (nameEnd >= m_sSolarSystemNameStrings.Length)
                {
                    break;
                }
                index = m_sSolarSystemNameStrings.IndexOf(findStr, nameEnd + 1, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Centres the map on the nearest solar system with a wormhole gate (at the player's
        /// level when asked); with none in reach the guide ends at once.
        /// </summary>
        private void StartUserGuideForWormhole()
        {
            m_userGuideForWormholeTargetSolarSystem = GetNearestSolarSystemHasWormholeStargate(m_checkWormholeRecommendLevel);
            if (m_userGuideForWormholeTargetSolarSystem == null)
            {
                m_userGuideStateForWormhole = WormholeUserGuideState.End;
                return;
            }
            m_userGuideStateForWormhole = WormholeUserGuideState.FocusOnNearestWormholeSolarSystem;
            FocusOnSolarSystemForUserGuide(m_userGuideForWormholeTargetSolarSystem);
        }

        /// <summary>
        /// Centres the map on the nearest infected solar system; with none the guide ends at once.
        /// </summary>
        private void StartUserGuideForInfect()
        {
            m_userGuideForInfectTargetSolarSystem = GetNearestSolarSystemHasInfect();
            if (m_userGuideForInfectTargetSolarSystem == null)
            {
                m_userGuideStateForInfect = InfectUserGuideState.End;
                return;
            }
            m_userGuideStateForInfect = InfectUserGuideState.FocusOnNearestInfectSolarSystem;
            FocusOnSolarSystemForUserGuide(m_userGuideForInfectTargetSolarSystem);
        }

        public Camera GetLayerCamera()
        {
            return MainLayer.LayerCamera;
        }

        /// <summary>
        /// The user guide's focus step: centres the map on the nearest solar system with a
        /// wormhole gate; onEnd gets false when there is none.
        /// </summary>
        public void FocusOnNearestWormholeSolarSystem(Action<bool> onEnd)
        {
            m_userGuideForWormholeTargetSolarSystem = GetNearestSolarSystemHasWormholeStargate(m_checkWormholeRecommendLevel);
            bool isFound = m_userGuideForWormholeTargetSolarSystem != null;
            if (isFound)
            {
                m_userGuideStateForWormhole = WormholeUserGuideState.FocusOnNearestWormholeSolarSystem;
                FocusOnSolarSystemForUserGuide(m_userGuideForWormholeTargetSolarSystem);
            }
            if (onEnd != null)
            {
                onEnd(isFound);
            }
        }

        /// <summary>
        /// The user guide's focus step for emergency quests: centres the map on the reachable
        /// solar system with an emergency signal nearest to the player; onEnd gets false when
        /// there is none.
        /// </summary>
        public void FocusOnEmergencyQuestSolarSystem(Action<bool> onEnd)
        {
            GDBSolarSystemSimpleInfo nearestSSInfo = null;
            float minDistanceSqr = float.MaxValue;
            Vector2 playerPos = new Vector2(PlayerCtx.CurrSolarSystemInfo.GLocationX, PlayerCtx.CurrSolarSystemInfo.GLocationZ);
            foreach (SignalInfo signalInfo in PlayerCtx.GetSignalDC().GetEmergencySignalInfoList())
            {
                GDBSolarSystemSimpleInfo ssInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(signalInfo.m_solarSystemId);
                if (ssInfo == null || PlayerCtx.GDBHelper.CalcSolarSystemJumpDistanceWithCache(PlayerCtx.CurrSolarSystemId, ssInfo.Id) < 0)
                {
                    continue;
                }
                float distanceSqr = (new Vector2(ssInfo.GLocationX, ssInfo.GLocationZ) - playerPos).sqrMagnitude;
                if (distanceSqr < minDistanceSqr)
                {
                    minDistanceSqr = distanceSqr;
                    nearestSSInfo = ssInfo;
                }
            }
            if (nearestSSInfo != null)
            {
                FocusOnSolarSystemForUserGuide(nearestSSInfo);
            }
            if (onEnd != null)
            {
                onEnd(nearestSSInfo != null);
            }
        }

        /// <summary>
        /// The user guide's tap on the solar system it points at (the player's own system when
        /// it points at none): opens that system's pop menu.
        /// </summary>
        public void OnSolarSystemClick(Action<UIProcess, bool> onEnd)
        {
            int solarSystemId = solarSystemIdInUserGuide != 0 ? solarSystemIdInUserGuide : PlayerCtx.CurrSolarSystemId;
            GDBSolarSystemSimpleInfo solarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
            if (solarSystemInfo == null)
            {
                if (onEnd != null)
                {
                    onEnd(null, false);
                }
                return;
            }
            OnSolarSystemSelectedImp(solarSystemInfo, onEnd);
        }

        /// <summary>
        /// The user guide's tap on the pop menu's button that enters the solar system map.
        /// </summary>
        public void ClickSSNodePopMenu_EnterStarMapForSSButton()
        {
            int solarSystemId = solarSystemIdInUserGuide != 0 ? solarSystemIdInUserGuide : PlayerCtx.CurrSolarSystemId;
            OnSSNodePopMenu_EnterStarMapForSSButtonClickImp(solarSystemId, GetEnterSolarSystemSelectedType(solarSystemId));
        }

        /// <summary>
        /// Opens the brush list, so the user guide can point at one of its brushes.
        /// </summary>
        public void SetDropDownState()
        {
            m_mainCtrl.m_brushInfoUICtrl.m_brushTypeSelectedDropdown.Show();
        }

        /// <summary>
        /// The brush list's entry for a brush; null while the list is closed.
        /// </summary>
        public RectTransform GetBrushRectByType(GEBrushType brushType)
        {
            return m_mainCtrl.m_brushInfoUICtrl.GetRectTransformByBrushType(brushType);
        }

        /// <summary>
        /// Picks a brush as the player would in the list; onEnd runs once the map is drawn with it.
        /// </summary>
        public void ClickBruchType(GEBrushType brushType, Action<bool> onEnd)
        {
            m_mainCtrl.m_brushInfoUICtrl.SetBrushType(brushType, true);
            m_mainCtrl.m_brushInfoUICtrl.HideDropDownList();
            OnBrushTypeChangedImp(brushType, onEnd);
        }

        /// <summary>
        /// The point of the solar system the user guide points at (the player's own system when
        /// it points at none); null while that system is not drawn.
        /// </summary>
        public RectTransform GetCurrSelectSolarSystemTranform()
        {
            int solarSystemId = solarSystemIdInUserGuide != 0 ? solarSystemIdInUserGuide : PlayerCtx.CurrSolarSystemId;
            StarMapForStarfieldSSPointUIController pointCtrl = m_mainCtrl.GetSolarSystemPointPrefabById(solarSystemId);
            return pointCtrl == null ? null : pointCtrl.transform as RectTransform;
        }

        /// <summary>
        /// Galaxy coordinates are scaled by 0.1 on the map, as for the oriented system.
        /// </summary>
        private void FocusOnSolarSystemForUserGuide(GDBSolarSystemSimpleInfo solarSystemInfo)
        {
            solarSystemIdInUserGuide = solarSystemInfo.Id;
            Vector2 centerPos = new Vector2(solarSystemInfo.GLocationX * 0.1f, solarSystemInfo.GLocationZ * 0.1f);
            m_mainCtrl.UpdateStarMapCenterPos(centerPos, m_mainCtrl.m_drawingConfig.m_starMapDrawingConfig.m_starMapDrawingGlobalConfig.m_orientationScaleValue);
        }

        /// <summary>
        /// Fetches per-starfield data for one brush: only the starfields whose data is missing,
        /// or all of them once the data is too old. DirtyStarfieldIdSet holds the starfields the
        /// last request refreshed.
        /// </summary>
        public abstract class StarfieldDataRequestBase
        {
            /// <summary>
            /// How long fetched data stays fresh, for requests that expire by age (seconds).
            /// </summary>
            private const float DataExpireTimeSeconds = 60f;

            private float m_lastRequestTime = float.MinValue;

            public HashSet<int> DirtyStarfieldIdSet { get; private set; } = new HashSet<int>();

            protected EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext PlayerCtx
            {
                get { return GameManager.Instance.PlayerContext as EllaLio.ProjectX.PlayerContext.ProjectXPlayerContext; }
            }

            protected virtual bool IsDataExpire()
            {
                return Time.realtimeSinceStartup - m_lastRequestTime > DataExpireTimeSeconds;
            }

            protected abstract bool IsData4StarfieldViald(int starfieldId);

            protected abstract System.Collections.IEnumerator RequestData4Starfield(HashSet<int> starfieldIdSet);

            public System.Collections.IEnumerator RequestData4StarfieldSet(HashSet<int> starfieldIdSet)
            {
                bool isExpire = IsDataExpire();
                HashSet<int> requestSet = new HashSet<int>();
                foreach (int starfieldId in starfieldIdSet)
                {
                    if (isExpire || !IsData4StarfieldViald(starfieldId))
                    {
                        requestSet.Add(starfieldId);
                    }
                }
                DirtyStarfieldIdSet = requestSet;
                if (requestSet.Count == 0)
                {
                    yield break;
                }
                yield return RequestData4Starfield(requestSet);
                m_lastRequestTime = Time.realtimeSinceStartup;
            }
        }
    }
}

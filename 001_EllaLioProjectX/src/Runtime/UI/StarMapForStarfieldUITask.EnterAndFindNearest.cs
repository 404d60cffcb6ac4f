/*
 * Hands off from the starfield map to a solar-system map, picks the nearest reachable solar system
 * for several kinds of target, and manages trade-ship tracking, the flagship hangar display and
 * star map data requests. The nearest-system searches share one pattern: read candidate system
 * IDs, skip systems with a negative jump distance, and keep the candidate with the smallest
 * DistancePow value on the X–Z plane. The display setters and the data request path share state
 * with the rest of the class: m_currIntent, m_locationUIInfoList, m_mainCtrl and the
 * request-in-progress flag. Outer code reacts through the events declared here, which carry the
 * chosen system, station or tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using Dest.Math;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ConfigData;
using ClientGDBDataLoader = EllaLio.ConfigData.ClientGDBDataLoader;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class StarMapForStarfieldUITask : UITaskBase
    {
        #region StarfieldProgress

        /// <summary>
        /// 系统拉取数据
        /// </summary>

        private void StartEnterSolarSystemStarMap(string mode, int solarSystemId
        , StarMapForSolarSystemUITask.SignalAutoScanIntent autoScanIntent
        , float fadeInTimeLength
        , StarMapForSolarSystemUITask.RepeatableUserGuideIntent repeatableUserGuideIntent
        , Action<bool> onEnd, string defaultSelectedTab = null)
        {
            // Read now, before the asynchronous load, and captured by the callback, so the event
            // carries the value the intent held when entering began.
            bool fromGuild = (m_currIntent as UIIntentCustom).GetStructParam<bool>(ParamKeyFromGuild);

            ClientGDBDataLoader gdbClientDataLoader = ConfigDataHelper.GDBDataLoader as ClientGDBDataLoader;
            // The loaded info is not used in the callback; its arrival only marks the point at
            // which this task pauses and hands over.
            gdbClientDataLoader.GetGDBSolarSystemInfoAsync(solarSystemId,
                (GDBSolarSystemInfo solarSystemInfo) =>
                {
                    //设置设置缩放，此功能需求只有进入星系图音频动画才会使用
                    if (fadeInTimeLength > 0.01f)
                    {
                        // Anything at or below 0.01 counts as no fade, so the camera is snapped to
                        // its final state only when a real fade-in is requested.
                        m_mainCtrl.SetFinalCameraStateDirectly();
                    }

            
                    //暂停当前任务
                    Pause();
                    //回调
                    if (onEnd != null)
                    {
                        // Runs after Pause(), so the caller's callback sees this task already
                        // paused; true is the only value passed on this path.
                        onEnd(true);
                    }

                    // Raised last, after pausing and after onEnd. The arguments are reordered to
                    // match the event signature: the guide intent comes before the fade time.
                    if (EventOnBackToSolarSystemUITask != null)
                    {
                        EventOnBackToSolarSystemUITask(mode, solarSystemId, autoScanIntent , repeatableUserGuideIntent, fadeInTimeLength, fromGuild, defaultSelectedTab);
                    }
                });
        }


        #endregion
        /// <summary>
        /// Clears the fade time both in the field and in the intent, so a later read of the intent
        /// sees zero instead of the old fade length.
        /// </summary>
        private void ClearFadeInEffectMask()
        {
            this.m_fadeInTimeLength = 0.0f;
            UIIntentCustom intent = m_currIntent as UIIntentCustom;
            intent.SetParam<float>(StarMapForStarfieldUITask.ParamKeyFadeInEffectTimeLength, 0.0f);
        }

        #region TransportShip

        /// <summary>
        /// Searches the regular and then the rare wormhole gates of the player's current starfield,
        /// sharing one best-so-far. A rare gate therefore replaces a regular one only if it is
        /// strictly closer. With checkRecommendLevel set, gates whose recommended level is above
        /// the player's level are skipped. If that leaves nothing, the search is repeated without
        /// the level filter.
        /// </summary>
        private GDBSolarSystemSimpleInfo GetNearestSolarSystemHasWormholeStargate(bool checkRecommendLevel = false)
        {
            LogicBlockCompWormholeClient lbWormhole = PlayerCtx.GetLBWormhole();
            // The search is limited to the starfield that owns the player's current solar system.
            int currStarfieldId = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(PlayerCtx.CurrSolarSystemId).OwnerStarfieldId;
            GDBSolarSystemSimpleInfo nearestSSInfo = null;
            // Starting at double.MaxValue means the first reachable candidate is always taken.
            double minDistanceSqr = double.MaxValue;
            var wormholeStarGroupInfoDict = lbWormhole.GetWormholeGateInfoList(currStarfieldId);
            if (wormholeStarGroupInfoDict != null)
            {
                foreach (var keyValue in wormholeStarGroupInfoDict)
                {
                    if (checkRecommendLevel)
                    {
                        int ssRecommendLevel = keyValue.Value.RecommendLevel;
                        int playerLevel = PlayerCtx.GetLBCharacter().GetLevel();
                        if (ssRecommendLevel > playerLevel)
                        {
                            continue;
                        }
                    }

                    GDBSolarSystemSimpleInfo ssInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(keyValue.Key);
                    int jumpDistance = PlayerCtx.GDBHelper.CalcSolarSystemJumpDistanceWithCache(PlayerCtx.CurrSolarSystemId, ssInfo.Id);
                    // A negative jump distance from the current system is treated as no route, so
                    // the system is never chosen.
                    if (jumpDistance < 0)
                    {
                        continue;
                    }
                    // Y is zeroed on both points, so only X and Z take part. For example, if
                    // DistancePow gives 25 for system A and 2 for system B, B replaces A. On a tie
                    // the earlier entry stays, because the comparison is strict.
                    Vector3D playerPos = new Vector3D(PlayerCtx.CurrSolarSystemInfo.GLocationX, 0, PlayerCtx.CurrSolarSystemInfo.GLocationZ);
                    Vector3D ssPos = new Vector3D(ssInfo.GLocationX, 0, ssInfo.GLocationZ);
                    double distanceSqr = Vector3D.DistancePow(playerPos, ssPos);
                    if (distanceSqr < minDistanceSqr)
                    {
                        minDistanceSqr = distanceSqr;
                        nearestSSInfo = ssInfo;
                    }
                }
            }

            // Reuses the same variable and the running minimum, so the result is the nearest gate
            // across both lists.
            wormholeStarGroupInfoDict = lbWormhole.GetRareWormholeGateInfoList(currStarfieldId);
            if (wormholeStarGroupInfoDict != null)
            {
                foreach (var keyValue in wormholeStarGroupInfoDict)
                {
                    if (checkRecommendLevel)
                    {
                        int ssRecommendLevel = keyValue.Value.RecommendLevel;
                        int playerLevel = PlayerCtx.GetLBCharacter().GetLevel();
                        if (ssRecommendLevel > playerLevel)
                        {
                            continue;
                        }
                    }

                    GDBSolarSystemSimpleInfo ssInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(keyValue.Key);
                    int jumpDistance = PlayerCtx.GDBHelper.CalcSolarSystemJumpDistanceWithCache(PlayerCtx.CurrSolarSystemId, ssInfo.Id);
                    if (jumpDistance < 0)
                    {
                        continue;
                    }
                    Vector3D playerPos = new Vector3D(PlayerCtx.CurrSolarSystemInfo.GLocationX, 0, PlayerCtx.CurrSolarSystemInfo.GLocationZ);
                    Vector3D ssPos = new Vector3D(ssInfo.GLocationX, 0, ssInfo.GLocationZ);
                    double distanceSqr = Vector3D.DistancePow(playerPos, ssPos);
                    if (distanceSqr < minDistanceSqr)
                    {
                        minDistanceSqr = distanceSqr;
                        nearestSSInfo = ssInfo;
                    }
                }
            }

            //如果通过推荐等级筛选找不到点，则放宽等级
            if (checkRecommendLevel && nearestSSInfo == null)
            {
                // The recursive call uses the default false, which never recurses again. The
                // result can still be null when no gate is reachable at all.
                nearestSSInfo = GetNearestSolarSystemHasWormholeStargate();
            }

            return nearestSSInfo;
        }

        /// <summary>
        /// Same two-list search as the method above, but it keeps only entries whose PLevel is zero
        /// or lower. It has no fallback, so it returns null when no such gate is reachable.
        /// </summary>
        private GDBSolarSystemSimpleInfo GetNearestSolarSystemHasSafeWormholeStargate()
        {
            LogicBlockCompWormholeClient lbWormhole = PlayerCtx.GetLBWormhole();
            int currStarfieldId = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(PlayerCtx.CurrSolarSystemId).OwnerStarfieldId;
            GDBSolarSystemSimpleInfo nearestSSInfo = null;
            double minDistanceSqr = double.MaxValue;
            var wormholeStarGroupInfoDict = lbWormhole.GetWormholeGateInfoList(currStarfieldId);
            if (wormholeStarGroupInfoDict != null)
            {
                foreach (var keyValue in wormholeStarGroupInfoDict)
                {
                    if (keyValue.Value.PLevel > 0)
                    {
                        continue;
                    }

                    GDBSolarSystemSimpleInfo ssInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(keyValue.Key);
                    int jumpDistance = PlayerCtx.GDBHelper.CalcSolarSystemJumpDistanceWithCache(PlayerCtx.CurrSolarSystemId, ssInfo.Id);
                    if (jumpDistance < 0)
                    {
                        continue;
                    }
                    Vector3D playerPos = new Vector3D(PlayerCtx.CurrSolarSystemInfo.GLocationX, 0, PlayerCtx.CurrSolarSystemInfo.GLocationZ);
                    Vector3D ssPos = new Vector3D(ssInfo.GLocationX, 0, ssInfo.GLocationZ);
                    double distanceSqr = Vector3D.DistancePow(playerPos, ssPos);
                    if (distanceSqr < minDistanceSqr)
                    {
                        minDistanceSqr = distanceSqr;
                        nearestSSInfo = ssInfo;
                    }
                }
            }

            wormholeStarGroupInfoDict = lbWormhole.GetRareWormholeGateInfoList(currStarfieldId);
            if (wormholeStarGroupInfoDict != null)
            {
                foreach (var keyValue in wormholeStarGroupInfoDict)
                {
                    if (keyValue.Value.PLevel > 0)
                    {
                        continue;
                    }

                    GDBSolarSystemSimpleInfo ssInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(keyValue.Key);
                    int jumpDistance = PlayerCtx.GDBHelper.CalcSolarSystemJumpDistanceWithCache(PlayerCtx.CurrSolarSystemId, ssInfo.Id);
                    if (jumpDistance < 0)
                    {
                        continue;
                    }
                    Vector3D playerPos = new Vector3D(PlayerCtx.CurrSolarSystemInfo.GLocationX, 0, PlayerCtx.CurrSolarSystemInfo.GLocationZ);
                    Vector3D ssPos = new Vector3D(ssInfo.GLocationX, 0, ssInfo.GLocationZ);
                    double distanceSqr = Vector3D.DistancePow(playerPos, ssPos);
                    if (distanceSqr < minDistanceSqr)
                    {
                        minDistanceSqr = distanceSqr;
                        nearestSSInfo = ssInfo;
                    }
                }
            }

            return nearestSSInfo;
        }

        /// <summary>
        /// Single-list version for infected systems in the current starfield. Entries whose ID has
        /// no solar system info are skipped before the jump-distance check.
        /// </summary>
        private GDBSolarSystemSimpleInfo GetNearestSolarSystemHasInfect()
        {
            LogicBlockCompInfectClient lbInfect = PlayerCtx.GetLBInfect();
            int currStarfieldId = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(PlayerCtx.CurrSolarSystemId).OwnerStarfieldId;
            GDBSolarSystemSimpleInfo nearestSSInfo = null;
            double minDistanceSqr = double.MaxValue;
            var infectInfoDict = lbInfect.GetInfectInfoDict(currStarfieldId);
            if (infectInfoDict != null)
            {
                foreach (var keyValue in infectInfoDict)
                {
                    GDBSolarSystemSimpleInfo ssInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(keyValue.Key);
                    if (ssInfo == null)
                    {
                        continue;
                    }

                    int jumpDistance = PlayerCtx.GDBHelper.CalcSolarSystemJumpDistanceWithCache(PlayerCtx.CurrSolarSystemId, ssInfo.Id);
                    if (jumpDistance < 0)
                    {
                        continue;
                    }

                    Vector3D playerPos = new Vector3D(PlayerCtx.CurrSolarSystemInfo.GLocationX, 0, PlayerCtx.CurrSolarSystemInfo.GLocationZ);
                    Vector3D ssPos = new Vector3D(ssInfo.GLocationX, 0, ssInfo.GLocationZ);
                    double distanceSqr = Vector3D.DistancePow(playerPos, ssPos);
                    if (distanceSqr < minDistanceSqr)
                    {
                        minDistanceSqr = distanceSqr;
                        nearestSSInfo = ssInfo;
                    }
                }
            }

            return nearestSSInfo;
        }

        /// <summary>
        /// Raises an EnterSpaceStation navigation request with the station ID, the system ID and 0
        /// as the last argument. If nothing is subscribed, nothing happens.
        /// </summary>
        private void StartEnterStationProcedure(GDBSolarSystemInfo solarSystemInfo, GDBSpaceStationInfo spaceStationInfo)
        {
            if (EventOnStrikeForCelestialOrBuildingOrGlobalScene != null)
            {
                EventOnStrikeForCelestialOrBuildingOrGlobalScene(NavigationNodeType.EnterSpaceStation, spaceStationInfo.Id, solarSystemInfo.Id, 0);
            }
        }

        /// <summary>
        /// Scans every emergency signal the player has, regardless of starfield, and returns the
        /// nearest reachable system. It returns null if every system is unreachable or the list is
        /// empty.
        /// </summary>
        private GDBSolarSystemSimpleInfo GetNearestEmergencyQuestSolarSystsem()
        {
            GDBSolarSystemSimpleInfo nearestSSInfo = null;
            double minDistanceSqr = double.MaxValue;
            var signalList = PlayerCtx.GetLBSignal().GetEmergencySignalList();
            foreach (var signal in signalList)
            {
                GDBSolarSystemSimpleInfo ssInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(signal.GetSolarSystemId());
                int jumpDistance = PlayerCtx.GDBHelper.CalcSolarSystemJumpDistanceWithCache(PlayerCtx.CurrSolarSystemId, ssInfo.Id);
                if (jumpDistance < 0)
                {
                    continue;
                }
                Vector3D playerPos = new Vector3D(PlayerCtx.CurrSolarSystemInfo.GLocationX, 0, PlayerCtx.CurrSolarSystemInfo.GLocationZ);
                Vector3D ssPos = new Vector3D(ssInfo.GLocationX, 0, ssInfo.GLocationZ);
                double distanceSqr = Vector3D.DistancePow(playerPos, ssPos);
                if (distanceSqr < minDistanceSqr)
                {
                    minDistanceSqr = distanceSqr;
                    nearestSSInfo = ssInfo;
                }
            }
            return nearestSSInfo;
        }

        /// <summary>
        /// Returns "QuestSignalTab" when a location entry for this system has its emergency signal
        /// flag set, and otherwise null. Only m_locationUIInfoList is consulted, so the answer
        /// depends on how recently that cache was rebuilt.
        /// </summary>
        private string GetEnterSolarSystemSelectedType(int solarSystemId)
        {
            foreach (LogicBlockStarMapInfoClient.LocationItemInfo locationInfo in m_locationUIInfoList)
            {
                if (locationInfo.m_solarSystemId == solarSystemId && locationInfo.m_emegencySignalExist)
                {
                    return "QuestSignalTab";
                }
            }
            return null;
        }

        private void SetTradeShipDisplay(bool display)
        {
            // A change of state always clears the controller's trace. Turning the display off also
            // refreshes the location UI here, because the block below runs only while the display
            // is on.
            if (m_shouldTradeShipDisplay != display)
            {
                m_shouldTradeShipDisplay = display;
                m_mainCtrl.ClearTrace();
                if (!m_shouldTradeShipDisplay)
                {
                    UpdateDataCache_LocationUIItemInfo();
                    m_mainCtrl.UpdateOrientationUIInfo(m_locationUIInfoList);
                    m_mainCtrl.UpdateAllLocationUIItems();
                }
            }

            // Runs on every call while the display is on, not only on a change, so repeated calls
            // re-check the followed ship and redraw its trace.
            if (m_shouldTradeShipDisplay)
            {
                UIIntentCustom intent = m_currIntent as UIIntentCustom;
                if (intent != null)
                {
                    // A nonzero trade ID in the intent takes over as the ship to follow.
                    if (intent.GetStructParam<ulong>(ParamKeyTradeId) != 0)
                    {
                        m_followingTradeShipId = intent.GetStructParam<ulong>(ParamKeyTradeId);
                        // Zeroing the intent parameter makes the ID a one-shot hand-off. Otherwise
                        // each later call would reapply it and override the current value of
                        // m_followingTradeShipId.
                        intent.SetParam<ulong>(ParamKeyTradeId, 0);
                    }

                    if (m_followingTradeShipId != 0)
                    {
                        Dictionary<int, GuildTradeTransportInfo> tradeTransportInfoDict = PlayerCtx.GetLBGuild().GetSelfGuildTradeTransportInfoDict();
                        bool found = false;
                        if (tradeTransportInfoDict != null)
                        {
                            foreach (var keyValue in tradeTransportInfoDict)
                            {
                                // The loop does not stop at a match, so if several entries share
                                // the instance ID, the trace set last wins. The trace runs from
                                // the purchase system to the ship's current system.
                                if (keyValue.Value.m_instanceId == m_followingTradeShipId)
                                {
                                    m_mainCtrl.SetTrace(new List<int>() { keyValue.Value.m_purchaseSolarSystemId }, keyValue.Value.m_currSolarSystem);
                                    found = true;
                                }
                            }
                        }

                        // A ship no longer in the guild's transport list stops being followed, so
                        // later calls skip the lookup until a new ID arrives.
                        if (!found)
                        {
                            m_followingTradeShipId = 0;
                        }
                    }
                }

                // The cache is rebuilt first because UpdateOrientationUIInfo is given
                // m_locationUIInfoList, and the item update comes after it.
                UpdateDataCache_LocationUIItemInfo();
                m_mainCtrl.UpdateOrientationUIInfo(m_locationUIInfoList);
                m_mainCtrl.UpdateAllLocationUIItems();
            }
        }

        private void SetFlagShipHangarDisplay(bool display)
        {
            // Rebuilds the location data cache only when the value actually changes; the
            // controller's UI items are not refreshed here.
            if (m_shouldFlagShipHangarDisplay != display)
            {
                m_shouldFlagShipHangarDisplay = display;
                UpdateDataCache_LocationUIItemInfo();
            }
        }
        #endregion

        public event Action EventOnBackToMainUITask;

        public event Action EventOnBackToGalaxyUITask;

        /// <summary>
        /// Arguments in order: mode, solar system ID, auto-scan intent, user-guide intent, fade
        /// time, the from-guild flag and the default selected tab (null for none).
        /// </summary>
        public event Common.Action<string, int, StarMapForSolarSystemUITask.SignalAutoScanIntent , StarMapForSolarSystemUITask.RepeatableUserGuideIntent , float, bool, string> EventOnBackToSolarSystemUITask;
        
        public event Action<GDBSolarSystemInfo> EventOnSendToChatButtonClick;

        /// <summary>
        /// Arguments in order, as raised by StartEnterStationProcedure: node type, target ID (the
        /// station), solar system ID and a uint that path sets to 0.
        /// </summary>
        public event Action<NavigationNodeType, int, int, uint> EventOnStrikeForCelestialOrBuildingOrGlobalScene;

        #region Redeploy

        public event Action EventOnBaseRedeployInfoPanelClick;
        public event Action<GDBSolarSystemInfo, int> EventOnStartRedeployButtonClick;

        #endregion

        private ProjectXPlayerContext PlayerCtx
        {
            // Resolved on each access. The cast yields null if the game's player context is of
            // another type.
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        private LogicBlockSignalClient LBSignal
        {
            get
            {
                // Fetched once and cached on first access. Later calls return the cached value
                // without asking PlayerCtx again.
                if (m_lbSignal == null)
                {
                    m_lbSignal = PlayerCtx.GetLBSignal() as LogicBlockSignalClient;
                }
                return m_lbSignal;
            }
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
        /// 数据
        /// </summary>
        private void RequestStarMapData4BrushType(GEBrushType brushType, Action onEnd = null)
        {
            // While a request is in progress, new requests are queued together with their
            // callbacks instead of starting a second coroutine. The queue keeps calling order.
            Debug.Log("StarMapForStarfieldUITask:: RequestStarMapData4BrushType: " + brushType);
            if (m_isDuringRequestData == true)
            {
                Debug.Log(string.Format("StarMapForStarfieldUITask:: RequestStarMapData4BrushType push req:{0} to queue ", brushType));
                m_starfieldDataRequestCacheItems.Add(new StarfieldDataRequestCacheItem()
                {
                    m_brushType = brushType,
                    m_onEnd = onEnd,
                });
            }
            else
            {
                // The viewport's starfield ID set is prepared before the coroutine starts, so the
                // request works from the current view.
                PrepareStarfieldIdSet4Viewport();
                m_corutineHelper.StartCorutine(RequestStarMapData4BrushTypeImp(brushType, onEnd));
            }
        }

        /// <summary>
        /// Sets the flag that makes RequestStarMapData4BrushType queue incoming requests; it stays
        /// set until other code clears it.
        /// </summary>
        private void OnRequestStarMapDataStart()
        {
            m_isDuringRequestData = true;
        }
    }
}

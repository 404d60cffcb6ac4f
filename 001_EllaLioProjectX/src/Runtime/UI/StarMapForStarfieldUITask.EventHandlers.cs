/*
 * Handles the input and button events of a starfield-level star map screen. Clicks on solar-system
 * nodes, detail windows, orientation choices and brush selections become UI processes run through
 * PlayUIProcess, or events raised for whoever owns this task. Most handlers return early unless
 * IsUIInputEnable is set. Handlers that close a popup or window run the hide process first and do
 * their follow-up in its completion callback, so the next step starts only after the hide
 * finishes. Asynchronous lookups turn input off with EnableUIInput and turn it back on in their
 * callbacks. OnTick reloads star map data for the current brush when
 * OnDrawingSolarSystemListChanged has raised a flag, and GetCurrIntentAndRecordState saves brush,
 * centre and scale so the map can be restored later.
 */
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.Playables;
using EllaLio.ProjectX.Common;
using Protocol = EllaLio.ProjectX.Protocol;
using System.Collections.Generic;
using EllaLio.ConfigData;
using System;
using EllaLio.ProjectX.PlayerContext;
using System.Linq;
using EllaLio.ProjectX.Runtime.Timeline;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class StarMapForStarfieldUITask : UITaskBase
    {
        #region 事件处理        

        /// <summary>
        /// Passes a drag offset to the main controller. The drag is ignored while UI input is off,
        /// and also while m_isSlippingScaleDisable is set, so dragging can be locked on its own
        /// without turning off the rest of the input.
        /// </summary>
        void OnScreenSlippingOperationHappend(float offsetX, float offsetY)
        {
            if( !IsUIInputEnable ) {
                return;
            }

            if (m_isSlippingScaleDisable)
            {
                return;
            }

            m_mainCtrl.DoSlipping(offsetX, offsetY);
        }

        void OnSSNodePopMenu_DetailInfoButtonClick(int solarSystemId)
        {
            Debug.Log("OnSSNodePopMenu_DetailInfoButtonClick");
            if (!IsUIInputEnable) {
                return;
            }
            // The detail window is opened only from the completion callback, after the node popup
            // has finished hiding, so the two never animate at the same time.
            PlayUIProcess(
                m_mainCtrl.HideSSNodeClickPopMenu(),
                true,
                (p, r) => {
                    StartShowingSSDetailInfoWnd(solarSystemId);
                });
        }

        void OnSSNodePopMenu_JumpButtonClick(int solarSystemId)
        {
            Debug.Log("OnSSNodePopMenu_JumpButtonClick");
            if (!IsUIInputEnable)
            {
                return;
            }

            // If the chosen system is where the player already is, no navigation starts and a
            // localized tip from the string table is shown instead. If the config loader is not a
            // ClientConfigDataLoader, nothing is shown at all.
            if (PlayerCtx.CurrSolarSystemId == solarSystemId)
            {
                var stringTableManager = GameManager.Instance.StringTableManager;
                var clientLoader = GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
                if (clientLoader != null)
                {
                    var valueKey = clientLoader.GetConfigDataStringTable((int)StringTableId.StringTableId_LocationIsHere).ValueStrKey;
                    string tipText = stringTableManager.GetStringInDefaultStringTable(valueKey);
                    TipWindowUITask.ShowTipWindow(tipText);
                }
            }
            else
            {
                // Navigation is raised only after the popup hide process completes. The zeros
                // passed around the solar system id are fixed values from this caller.
                PlayUIProcess(
                    m_mainCtrl.HideSSNodeClickPopMenu(),
                    true,
                    (p, r) => {
                        if (OnStartNavigationEvent != null)
                        {
                            OnStartNavigationEvent(NavigationNodeType.SolarSystem, 0, solarSystemId, 0);
                        }
                    });
            }                        
        }

        void OnSSNodePopMenu_EnterStarMapForSSButtonClick(int solarSystemId)
        {
            Debug.Log("OnSSNodePopMenu_EnterStarMapForSSButtonClick");
            if (!IsUIInputEnable) {
                return;
            }
            // The tab to open in the solar-system map is computed from the system id and passed on
            // to the shared implementation.
            OnSSNodePopMenu_EnterStarMapForSSButtonClickImp(solarSystemId, GetEnterSolarSystemSelectedType(solarSystemId));
        }

        /// <summary>
        /// Sends a tunnel jump request chosen by the tunnel type stored in the current intent.
        /// Nothing happens if the intent is not a UIIntentCustom or the player context is not a
        /// ProjectXPlayerContext. Tunnel types other than the two handled below also fall through
        /// with no action.
        /// </summary>
        private void OnSSNodePopMenu_TunnelJumpButtonClick(ulong enterTunnel, ulong targetTunnel, int targetSolarSystemId)
        {
            UIIntentCustom intent = CurrentIntent as UIIntentCustom;
            if (intent != null)
            {
                var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (playerCtx == null)
                {
                    return;
                }
                int tipStrId;
                int enableTunnelType = intent.GetStructParam<int>(ParamKeyShowTunnelType);
                //侦查器界面的传送
                if (enableTunnelType == (int)StarMapEnableTunnelType.ScanProbeWnd)
                {
                    // For the scan probe window, the local alliance teleport check must pass
                    // before the request is sent. Only when both succeed does the map pause and
                    // raise the home event to leave.
                    var canTeleport = playerCtx.SelfShip.GetLBGuildAllianceTeleport().CheckForUseTeleportTunnel(targetSolarSystemId, out tipStrId); 
                    if (canTeleport &&  playerCtx.SendGuildMemberShipUseTeleportTunnelReq(enterTunnel, targetTunnel))
                    {
                        Pause();
                        if (OnHomeButtonClickEvent != null)
                        {
                            OnHomeButtonClickEvent();
                        }
                    }
                    return;
                }
                //旗舰传送
                 else if (enableTunnelType == (int)StarMapEnableTunnelType.FlagShipWnd)
                {
                    // A nonzero targetTunnel selects an exact destination tunnel through the
                    // accurate flagship teleport. Zero asks for a random teleport into the target
                    // system. In both branches the direct cast throws if SelfShip is not a
                    // ClientSelfPlayerSpaceShip4FlagShip.
                    if (targetTunnel != 0)
                    {
                        var canTeleport = ((ClientSelfPlayerSpaceShip4FlagShip)playerCtx.SelfShip).GetLBFlagShipTeleport().CheckForFlagShipTeleportAccurately(targetSolarSystemId, out tipStrId);
                        if (canTeleport && playerCtx.SendGuildMemberFlagShipTeleportAccuratelyReq(targetTunnel))
                        {
                            Pause();
                            if (OnHomeButtonClickEvent != null)
                            {
                                OnHomeButtonClickEvent();
                            }
                        }
                    }
                    else
                    {
                        var canTeleport = ((ClientSelfPlayerSpaceShip4FlagShip)playerCtx.SelfShip).GetLBFlagShipTeleport().CheckForFlagShipTeleportRandomly(targetSolarSystemId, out tipStrId);
                        if (canTeleport && playerCtx.SendGuildFlagShipTeleportRandomReq(targetSolarSystemId))
                        {
                            Pause();
                            if (OnHomeButtonClickEvent != null)
                            {
                                OnHomeButtonClickEvent();
                            }
                        }
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Builds a serial process so the node popup finishes hiding before the solar-system star
        /// map opens in normal mode. The two middle arguments are passed as null and selectedTab is
        /// forwarded unchanged.
        /// </summary>
        void OnSSNodePopMenu_EnterStarMapForSSButtonClickImp(int solarSystemId, string selectedTab = null)
        {
            var process2 = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial);
            process2.AddChild(m_mainCtrl.HideSSNodeClickPopMenu());
            process2.AddChild(
                GetEnterSolarSystemStarMapProcess(
                    "StarMapForSolarSystemMode_NormalMode",
                    solarSystemId,
                    null,
                    null,
                    selectedTab));
            PlayUIProcess(process2);
        }

        /// <summary>
        /// Public overload with no input check and no selected tab. It reports the process result
        /// to onEnd, which is called without a null check and so must be supplied.
        /// </summary>
        public void OnSSNodePopMenu_EnterStarMapForSSButtonClickImp(int solarSystemId, Action<bool> onEnd)
        {
            var process2 = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial);
            process2.AddChild(m_mainCtrl.HideSSNodeClickPopMenu());
            process2.AddChild(
                GetEnterSolarSystemStarMapProcess(
                    "StarMapForSolarSystemMode_NormalMode",
                    solarSystemId));
            PlayUIProcess(process2, true, (proc, res) => {
                onEnd(res);
            });
        }

        void OnSSNodePopMenuBaseRedeployButtonClick(int solarSystemId)
        {
            Debug.Log("OnSSNodePopMenuBaseRedeployButtonClick");
            if (!IsUIInputEnable) {
                return;
            }

            // Redeploy stops here if its system function is not open. The check is given true as
            // its second argument.
            if (!FunctionOpenStateUtil.CheckFunctionOpenNotIncludeAnim(SystemFuncType.SystemFuncType_BaseRedeploy, true)) {
                return;
            }

            // Input stays off while the full solar-system info loads. The callback turns it back
            // on before any of its own early returns, so input is restored whatever the outcome.
            EnableUIInput(false, false);
            ((ClientGDBDataLoader)ConfigDataHelper.GDBDataLoader).GetGDBSolarSystemInfoAsync(
                solarSystemId,
                (solarSystemInfo) => {
                    EnableUIInput(true, true);
                    // A system with no space stations cannot be a redeploy target, so a
                    // string-table tip is shown instead.
                    if (solarSystemInfo.SpaceStations.Count == 0) {
                        TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_NotExistSpaceStationInSolarSystem);
                        return;
                    }

                    // Only the first space station listed for the system is used as the redeploy
                    // destination.
                    GDBSpaceStationInfo spaceStationInfo = solarSystemInfo.SpaceStations[0];
                    bool passEventTest;
                    int result;
                    // If the mothership logic rejects the redeploy, its result code is shown in a
                    // message box and the popup stays open.
                    if (!PlayerCtx.GetLBMotherShipBasic().CheckRedeployStart(solarSystemId, spaceStationInfo.Id, out passEventTest, out result)) {
                        MsgBoxUITask.ShowMsgBoxWithErrorCode(result);
                        return;
                    }

                    PlayUIProcess(
                        m_mainCtrl.HideSSNodeClickPopMenu(),
                        true,
                        (p, r) => {
                            // The redeploy event receives the loaded solar-system info together
                            // with the chosen station id, and it fires only after the popup has
                            // hidden.
                            if (OnStartRedeployEvent != null) {
                                OnStartRedeployEvent(solarSystemInfo, spaceStationInfo.Id);
                            }
                        });
                });
        }

        void OnSSDetailInfoWnd_SendToChatButtonClick(GDBSolarSystemInfo solarSystemInfo)
        {
            Debug.Log("OnSSDetailInfoWnd_SendToChatButtonClick");
            if (!IsUIInputEnable) {
                return;
            }
            // Sending to chat is left to the event subscriber; nothing happens if there is none.
            if (OnSendSolarSystemInfoToChatEvent != null)
            {
                OnSendSolarSystemInfoToChatEvent(solarSystemInfo);
            }
        }

        void OnSSDetailInfoWnd_JumpButtonClick(GDBSolarSystemInfo solarSystemInfo)
        {
            Debug.Log("OnSSDetailInfoWnd_JumpButtonClick");
            if (!IsUIInputEnable) {
                return;
            }
            
            // Works like the popup jump, but hides the detail window before navigating to the
            // system held in the info.
            PlayUIProcess(
                m_uiCtrl.HideSSDetailInfoWnd(),
                true,
                (p, r) => {
                    if (OnStartNavigationEvent != null)
                    {
                        OnStartNavigationEvent(NavigationNodeType.SolarSystem, 0, solarSystemInfo.Id, 0);
                    }
                });
        }

        void OnSSDetailInfoWnd_EnterStarMapForSSButtonClick(GDBSolarSystemInfo solarSystemInfo)
        {
            Debug.Log("OnSSDetailInfoWnd_EnterStarMapForSSButtonClick");
            if (!IsUIInputEnable) {
                return;
            }

            // Serial process: the detail window hides first, then the solar-system map opens on
            // the tab computed for this system.
            var process2 = UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Serial);                    
            process2.AddChild(m_uiCtrl.HideSSDetailInfoWnd());
            process2.AddChild(
                GetEnterSolarSystemStarMapProcess(
                    "StarMapForSolarSystemMode_NormalMode",
                    solarSystemInfo.Id,
                    null,
                    null,
                    GetEnterSolarSystemSelectedType(solarSystemInfo.Id)));
            PlayUIProcess(process2);
        }

        void OnSSDetailInfoWnd_BackgroundClick()
        {
            Debug.Log("OnSSDetailInfoWnd_BackgroundClick");
            if (!IsUIInputEnable) {
                return;
            }            
            PlayUIProcess(
                m_uiCtrl.HideSSDetailInfoWnd());
        }

        void OnHomeButtonClick()
        {
            Debug.Log("OnHomeButtonClick");
            if (!IsUIInputEnable) {
                return;
            }

            // Pauses this task before raising the home event.
            // SimulateBackToPreviousStarMapButtonClick uses this same path, so it is subject to
            // the same input check.
            Pause();

            if (OnHomeButtonClickEvent != null) {
                OnHomeButtonClickEvent();
            }
        }

        void OnStarMapItemLocationUIClick(int solarSystemId)
        {
            if (!IsUIInputEnable) {
                return;
            }

            //将item滚动到中心
            var solarSytstemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
            // Config coordinates are scaled by 0.1 onto the map plane, using X and Z as the map's
            // two axes. For example, GLocationX 1200 and GLocationZ -300 give a centre of (120,
            // -30).
            var centerPos = new Vector2(solarSytstemInfo.GLocationX * 0.1f, solarSytstemInfo.GLocationZ * 0.1f);

            // Looks for a location entry for this system that has trade ships. The first match
            // supplies the list of ship values, and its first key becomes m_followingTradeShipId.
            // With no match, ssid stays null and the followed ship is reset to 0.
            List<int> ssid = null;
            m_followingTradeShipId = 0;
            foreach (var item in m_locationUIInfoList)
            {                
                if (item.m_solarSystemId == solarSystemId && item.m_tradeShipList != null && item.m_tradeShipList.Any())
                {
                    ssid = item.m_tradeShipList.Select(t => t.Value).ToList();
                    m_followingTradeShipId = item.m_tradeShipList.First().Key;
                    break;
                }
            }

            // Recentres the map on the system, passing the trade ship values (or null) and the
            // system id.
            m_mainCtrl.UpdateStarMapCenterPos(centerPos, 45, ssid, solarSystemId);
            
        }

        void OnOrientationButtonClick()
        {
            Debug.Log("OnOrientationButtonClick");
            if (!IsUIInputEnable) {
                return;
            }

            var currSolarSystemId = PlayerCtx.CurrSolarSystemId;
            var motherShipOrientation = PlayerCtx.GetLBMotherShipBasic();
            // If the commander and the mothership are in different systems, the user picks which
            // one to jump to. If they share a system, the map jumps there directly.
            if (currSolarSystemId != motherShipOrientation.GetSolarSystemId())
            {
                PlayUIProcess(
                    m_uiCtrl.ShowOrientedTargetSelectWnd());
            }
            else
            {
                DoOrientationBySolarSystemId(currSolarSystemId);
            }
        }

        void OnOrientedTargetSelectWnd_CommanderButtonClick()
        {
            Debug.Log("OnOrientedTargetSelectWnd_CommanderButtonClick");
            if (!IsUIInputEnable) {
                return;
            }

            // The id is read at click time, so the callback uses it even if the current system
            // changes while the window hides.
            int commanderOrientation = PlayerCtx.CurrSolarSystemId;
            PlayUIProcess(
                m_uiCtrl.HideOrientedTargetSelectWnd(),
                true,
                (p, r) => {
                    DoOrientationBySolarSystemId(commanderOrientation);
                });
        }

        void OnOrientedTargetSelectWnd_MotherShipButtonClick()
        {
            Debug.Log("OnOrientedTargetSelectWnd_MotherShipButtonClick");
            if (!IsUIInputEnable) {
                return;
            }

            int motherShipOrientation = PlayerCtx.GetLBMotherShipBasic().GetSolarSystemId();            
            PlayUIProcess(
                m_uiCtrl.HideOrientedTargetSelectWnd(),
                true,
                (p, r) => {
                    DoOrientationBySolarSystemId(motherShipOrientation);
                });
        }

        void OnOrientedTargetSelectWnd_GuildBaseButtonClick()
        {
            Debug.Log("OnOrientedTargetSelectWnd_GuildBaseButtonClick");
            if (!IsUIInputEnable) {
                return;
            }

            LogicBlockGuildClient logicBlockGuildClient = PlayerCtx.GetLBGuild();
            GuildClient guildClient = logicBlockGuildClient.GetSelfGuild();
            // With no guild, the click does nothing and the selection window stays open.
            if (guildClient == null)
            {
                return;
            }

            PlayUIProcess(
                m_uiCtrl.HideOrientedTargetSelectWnd(),
                true,
                (p, r) => {
                    // The guild's base system is read when the hide finishes, not when the button
                    // is clicked.
                    DoOrientationBySolarSystemId(guildClient.GetBasicInfo().m_baseSolarSystem);
                });
        }

        void OnOrientedTargetSelectWnd_BackgroundButtonClick()
        {
            Debug.Log("OnOrientedTargetSelectWnd_BackgroundButtonClick");
            if (!IsUIInputEnable) {
                return;
            }

            PlayUIProcess(
                m_uiCtrl.HideOrientedTargetSelectWnd());
        }

        void OnBaseRedeployInfoButtonClick()
        {
            Debug.Log("OnBaseRedeployInfoButtonClick");
            if (!IsUIInputEnable) {
                return;
            }
            if (OnBaseRedeployInfoButtonClickEvent != null) {
                OnBaseRedeployInfoButtonClickEvent();
            }
        }
        
        /// <summary>
        /// Input-checked entry point. OnBrushTypeChangedImp is the unchecked version, which takes
        /// an optional completion callback.
        /// </summary>
        private void OnBrushTypeChanged(GEBrushType brushType)
        {
            
            Debug.Log("StarMapForStarfieldUITask.OnBrushTypeChanged!");
            if (!IsUIInputEnable) {
                return;
            }            
            OnBrushTypeChangedImp(brushType);
        }
        
        private void OnBrushTypeChangedImp(GEBrushType brushType, Action<bool> onEnd=null)
        {
            Debug.Log("StarMapForStarfieldUITask::OnBrushTypeChangedImp start type:" + brushType);

            // Input stays off until the brush data request calls back. The callback turns input on
            // again and then applies the brush to the map through UpdateBrushType.
            EnableUIInput(false);
            m_brushType = brushType;
            RequestStarMapData4BrushType(m_brushType, () =>
            {
                Debug.Log("StarMapForStarfieldUITask::OnBrushTypeChangedImp stop type:" + brushType);
                EnableUIInput(true);

                UpdateBrushType(onEnd);
            });
            // The sovereign brush also starts a guild trade-transport fetch, which shows the trade
            // ships when it returns, and refreshes the flagship hangar list. Both run alongside
            // the data request rather than after it. Every other brush hides both overlays
            // straight away.
            if (m_brushType == GEBrushType.GEBrushType_Sovereign)
            {
                GetGuildTradeTransportInfoListNetTask.StartTask((res) =>
                {
                    SetTradeShipDisplay(true);
                });
                UpdateFlagShipHangarList(SetFlagShipHangarDisplay);
            }
            else
            {
                SetTradeShipDisplay(false);
                SetFlagShipHangarDisplay(false);
            }            
        }
        
        private void UpdateBrushType(Action<bool> onEnd = null)
        {                        
            // Applies m_brushType together with the dynamic resource cache to the main controller,
            // then reports success to the optional callback.
            m_mainCtrl.UpdateStarMapBrushType(m_brushType, m_dynamicResCacheDict);
            if (onEnd!=null)
            {
                onEnd(true);
            }
        }

        private void OnDrawingSolarSystemListChanged()
        {
            // Only raises a flag, and OnTick does the reload. Several changes before the next tick
            // therefore result in a single data request.
            m_isDrawSolarSystemListChanged = true;
        }
        #endregion

        #region 逻辑处理
        protected override void OnTick()
        {            
            base.OnTick();
            // The flag is cleared only once m_mainCtrl exists, so a change made before the
            // controller is ready is kept until it is. No completion callback is given, so unlike
            // a brush change this reload neither turns input off nor calls UpdateBrushType.
            if (m_mainCtrl != null && m_isDrawSolarSystemListChanged)
            {
                RequestStarMapData4BrushType(m_brushType, null);
                m_isDrawSolarSystemListChanged = false;
            }
        }

        /// <summary>
        /// Refreshes the PVE, PVP and manual scan probe buttons. Each is hidden when its flag is
        /// off, shows its count with a zero countdown when full, and otherwise shows the recharge
        /// time left. The guild sentry probe shows only its time left.
        /// </summary>
        private void TickScanProbeRecovery()
        {
            if (m_mainCtrl == null) {
                return;
            }

            var pveScanProbe = LBSignal.DelegateScanProbe;            
            if (!m_isPveFunButtonShow)
            {
                m_uiCtrl.m_commonButtonGroupCtrl.HidePVEScanProbe();
            }
            else if (pveScanProbe.IsFull())
            {
                var currNum = pveScanProbe.GetCurrentCount();
                m_uiCtrl.m_commonButtonGroupCtrl.SetPVEScanProbeInfo(currNum, 0, 0);
            }
            else
            {
                var currNum = pveScanProbe.GetCurrentCount();
                // Elapsed recharge time is current server time minus the recharge start time. For
                // a 300 s cooldown with 120,000 ms elapsed, the total is 300,000 ms and 180,000 ms
                // are left.
                var offset = PlayerCtx.GetCurrServerTime() - pveScanProbe.GetRechargeCDStarTime();
                var passedMilliSeconds = (int)offset.TotalMilliseconds;
                var totalMilliSeconds = pveScanProbe.GetScanProbeRechargeCD() * 1000;
                var leftMilliSeconds = totalMilliSeconds - passedMilliSeconds;
                m_uiCtrl.m_commonButtonGroupCtrl.SetPVEScanProbeInfo(currNum, leftMilliSeconds, totalMilliSeconds);
            }

            var pvpScanProbe = LBSignal.PVPScanProbe;
            if (!m_isPvpFunButtonShow)
            {
                m_uiCtrl.m_commonButtonGroupCtrl.HidePVPScanProbe();
            }
            else if (pvpScanProbe.IsFull())
            {
                var currNum = pvpScanProbe.GetCurrentCount();
                m_uiCtrl.m_commonButtonGroupCtrl.SetPVPScanProbeInfo(currNum, 0, 0);
            }
            else
            {
                var currNum = pvpScanProbe.GetCurrentCount();
                var offset = PlayerCtx.GetCurrServerTime() - pvpScanProbe.GetRechargeCDStarTime();
                var passedMilliSeconds = (int)offset.TotalMilliseconds;
                var totalMilliSeconds = pvpScanProbe.GetScanProbeRechargeCD() * 1000;
                var leftMilliSeconds = totalMilliSeconds - passedMilliSeconds;
                m_uiCtrl.m_commonButtonGroupCtrl.SetPVPScanProbeInfo(currNum, leftMilliSeconds, totalMilliSeconds);
            }

            var manualScanProbe = LBSignal.ManualScanProbe;
            if (!m_isQuestFunButtonShow)
            {
                m_uiCtrl.m_commonButtonGroupCtrl.HideManualScanProbe();
            }
            else if (manualScanProbe.IsFull())
            {
                var currNum = manualScanProbe.GetCurrentCount();
                m_uiCtrl.m_commonButtonGroupCtrl.SetManualSignalScanProbeInfo(currNum, 0, 0);
            }
            else
            {
                var currNum = manualScanProbe.GetCurrentCount();
                var offset = PlayerCtx.GetCurrServerTime() - manualScanProbe.GetRechargeCDStarTime();
                var passedMilliSeconds = (int)offset.TotalMilliseconds;
                var totalMilliSeconds = manualScanProbe.GetScanProbeRechargeCD() * 1000;
                var leftMilliSeconds = totalMilliSeconds - passedMilliSeconds;
                m_uiCtrl.m_commonButtonGroupCtrl.SetManualSignalScanProbeInfo(currNum, leftMilliSeconds, totalMilliSeconds);
            }

            if (!m_isGuildSentryFuncButtonShow)
            {
                m_uiCtrl.m_commonButtonGroupCtrl.HideGuildSentrySignalProbe();
            }
            else
            {
                var cooldownTime = PlayerCtx.GetLBGuild().GetGuildSentryProbeAvailableTime();
                // Time left is the probe's available time minus the current server time. Once that
                // moment has passed, the value is negative and is passed on unchanged. The total
                // comes from a configurable constant in seconds, converted to milliseconds.
                var leftSeconds = cooldownTime - PlayerCtx.GetCurrServerTime();
                var leftMilliseconds = (int)leftSeconds.TotalMilliseconds;
                var totalMilliSeconds = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_GuildSentryProbeDuration).Value * 1000;
                m_uiCtrl.m_commonButtonGroupCtrl.SetGuildSentrySignalProbeInfo(leftMilliseconds,totalMilliSeconds);
            }
        }
        #endregion

        #region 给外部使用的方法
        public void SimulateBackToPreviousStarMapButtonClick()
        {
            OnHomeButtonClick();
        }

        public UIIntent GetCurrIntentAndRecordState()
        {
            // For a custom intent, the brush type is written into the intent, while the map centre
            // and scale are kept in fields on this task. Other intents are returned as they are
            // and record nothing. The custom path needs m_mainCtrl to be set.
            UIIntentCustom intent = m_currIntent as UIIntentCustom;
            if (intent != null)
            {
                intent.SetParam(ParamKeyBrushTypeInfo, m_brushType);
                m_starMapCenterPos = m_mainCtrl.GetCurrStarMapCenterPos();
                m_starMapScale = m_mainCtrl.GetCurrStarMapScale();
                return intent;
            }
            return m_currIntent;
        }
        #endregion

        #region 跳转逻辑

        EllaLio.ConfigData.GEBrushType GetBrushType(UIIntentCustom intent)
        {
            // Picks the brush in this order: a valid brush stored in the intent, then the current
            // m_brushType, then SecurityLevel if that is invalid. For example, an intent with no
            // stored brush while m_brushType is Invalid gives SecurityLevel.
            EllaLio.ConfigData.GEBrushType brushType = m_brushType;
            object param;
            if (!intent.TryGetParam(ParamKeyBrushTypeInfo, out param))
            {
                param = null;
            }
            if (param != null &&
                   (EllaLio.ConfigData.GEBrushType)param != EllaLio.ConfigData.GEBrushType.GEBrushType_Invalid)
            {
                brushType = (EllaLio.ConfigData.GEBrushType)param;
            }
            else if (brushType == EllaLio.ConfigData.GEBrushType.GEBrushType_Invalid)
            {
                brushType = EllaLio.ConfigData.GEBrushType.GEBrushType_SecurityLevel;
            }

            return brushType;
        }

        //跳转到指定的solarSystemId位置
        void DoOrientationBySolarSystemId(int solarSystemId)
        {
            //跳转到恒星系
            PlayUIProcess(
                    GetEnterSolarSystemStarMapProcess(
                    "StarMapForSolarSystemMode_NormalMode",
                    solarSystemId));            
        }

        void StartShowingSSDetailInfoWnd(int solarSystemId)
        {
            // The stargroup and starfield are looked up synchronously, while the full solar-system
            // info is loaded asynchronously. Input is turned off here and turned back on in the
            // load callback before the detail window shows.
            GDBStargroupInfo stargroupInfo = PlayerCtx.GDBDataLoader.GetOwnerStargroupBySolarSystemId(solarSystemId);
            GDBStarfieldsInfo starfieldInfo = PlayerCtx.GDBDataLoader.GetOwnerStarfieldBySolarSystemId(solarSystemId);
            var gdbLoader = ConfigDataHelper.GDBDataLoader as ClientGDBDataLoader;

            EnableUIInput(false, false);
            if (gdbLoader != null)
            {
                gdbLoader.GetGDBSolarSystemInfoAsync(
                    solarSystemId,
                    (solarSystemInfo) => {
                        EnableUIInput(true, true);
                        PlayUIProcess(
                        m_uiCtrl.ShowSSDetailInfoWnd(
                            starfieldInfo,
                            stargroupInfo,
                            solarSystemInfo));
                    });
            }
        }
    #endregion
}
}

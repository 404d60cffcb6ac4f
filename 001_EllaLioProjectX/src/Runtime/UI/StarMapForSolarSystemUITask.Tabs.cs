/*
 * Runs the list beside the solar system map and turns its buttons into the task's events.
 * RegisterTabEvents hooks the main controller's tab and scan buttons and the popup menu's item
 * buttons, and UnregisterTabEvents removes the same handlers. A tab tap goes through OnTabClick to
 * OpenTabList or CloseTabList. RefreshTabList then fills the list from the player context, mostly
 * filtered to m_solarSystemId. m_currSelectedTab records which tab is open, and UpdateView and the
 * user guide methods read it too. The item button handlers check that the matching task event has
 * a listener before raising it, and do nothing otherwise.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The list beside the solar system star map: one tab each for the system's celestial
    /// bodies and stations, the player's quests, and the quest, delegate and PVP signals in the
    /// system. A tab tapped again closes the list; the list's jump and strike buttons become the
    /// task's events for the star map manager.
    /// </summary>
    public partial class StarMapForSolarSystemUITask
    {
        /// <summary>
        /// Holds one of the popup menu's TABMODE names while the list is open, and null while it is
        /// closed. Only OpenTabList and CloseTabList assign it.
        /// </summary>
        private string m_currSelectedTab;

        /// <summary>
        /// Reads through m_mainCtrl on every use, so it can only be used after InitAllUIControllers
        /// has set m_mainCtrl.
        /// </summary>
        private StarMapForSolarSystemRightPopupMenuUIController PopupMenuCtrl
        {
            get { return m_mainCtrl.m_popupMenuCtrl; }
        }

        /// <summary>
        /// Called from InitAllUIControllers. Every handler added here must also be removed in
        /// UnregisterTabEvents, which OnStop calls only when m_mainCtrl was set.
        /// </summary>
        private void RegisterTabEvents()
        {
            m_mainCtrl.EventOnCelestialTabClick += OnCelestialTabClick;
            m_mainCtrl.EventOnQuestTabClick += OnQuestTabClick;
            m_mainCtrl.EventOnQuestSignalTabClick += OnQuestSignalTabClick;
            m_mainCtrl.EventOnDelegateSignalTabClick += OnDelegateSignalTabClick;
            m_mainCtrl.EventOnPvpSignalTabClick += OnPvpSignalTabClick;
            m_mainCtrl.EventOnManualScanProbeButtonClick += OnManualScanProbeButtonClick;
            m_mainCtrl.EventOnPVEScanProbeButtonClick += OnPVEScanProbeButtonClick;
            PopupMenuCtrl.EventOnMenuItemIconButtonClick += OnMenuItemIconButtonClick;
            PopupMenuCtrl.EventOnQuestAssignButtonClick += OnQuestAssignButtonClick;
            PopupMenuCtrl.EventOnDelegateSignalAssignButtonClick += OnDelegateSignalAssignButtonClick;
            PopupMenuCtrl.EventOnPVPSignalAssignButtonClick += OnPVPSignalAssignButtonClick;
            PopupMenuCtrl.EventOnJumpToPlanetButtonClick += OnJumpToPlanetButtonClick;
            PopupMenuCtrl.EventOnJumpToStarButtonClick += OnJumpToStarButtonClick;
            PopupMenuCtrl.EventOnJumpToSpaceStationButtonClick += OnJumpToSpaceStationButtonClick;
            PopupMenuCtrl.EventOnJumpToStargateButtonClick += OnJumpToStargateButtonClick;
            PopupMenuCtrl.EventOnJumpToWormholeStargateButtonClick += OnJumpToWormholeStargateButtonClick;
            PopupMenuCtrl.EventOnBaseDeployButtonClick += OnBaseDeployButtonClick;
            PopupMenuCtrl.EventOnJumpToSpaceSignalButtonClick += OnJumpToSpaceSignalButtonClick;
            PopupMenuCtrl.EventOnRescueStrikeButtonClick += OnRescueStrikeButtonClick;
        }

        /// <summary>
        /// Mirrors RegisterTabEvents line for line. A handler added there but missing here stays
        /// attached to the controllers after the task stops.
        /// </summary>
        private void UnregisterTabEvents()
        {
            m_mainCtrl.EventOnCelestialTabClick -= OnCelestialTabClick;
            m_mainCtrl.EventOnQuestTabClick -= OnQuestTabClick;
            m_mainCtrl.EventOnQuestSignalTabClick -= OnQuestSignalTabClick;
            m_mainCtrl.EventOnDelegateSignalTabClick -= OnDelegateSignalTabClick;
            m_mainCtrl.EventOnPvpSignalTabClick -= OnPvpSignalTabClick;
            m_mainCtrl.EventOnManualScanProbeButtonClick -= OnManualScanProbeButtonClick;
            m_mainCtrl.EventOnPVEScanProbeButtonClick -= OnPVEScanProbeButtonClick;
            PopupMenuCtrl.EventOnMenuItemIconButtonClick -= OnMenuItemIconButtonClick;
            PopupMenuCtrl.EventOnQuestAssignButtonClick -= OnQuestAssignButtonClick;
            PopupMenuCtrl.EventOnDelegateSignalAssignButtonClick -= OnDelegateSignalAssignButtonClick;
            PopupMenuCtrl.EventOnPVPSignalAssignButtonClick -= OnPVPSignalAssignButtonClick;
            PopupMenuCtrl.EventOnJumpToPlanetButtonClick -= OnJumpToPlanetButtonClick;
            PopupMenuCtrl.EventOnJumpToStarButtonClick -= OnJumpToStarButtonClick;
            PopupMenuCtrl.EventOnJumpToSpaceStationButtonClick -= OnJumpToSpaceStationButtonClick;
            PopupMenuCtrl.EventOnJumpToStargateButtonClick -= OnJumpToStargateButtonClick;
            PopupMenuCtrl.EventOnJumpToWormholeStargateButtonClick -= OnJumpToWormholeStargateButtonClick;
            PopupMenuCtrl.EventOnBaseDeployButtonClick -= OnBaseDeployButtonClick;
            PopupMenuCtrl.EventOnJumpToSpaceSignalButtonClick -= OnJumpToSpaceSignalButtonClick;
            PopupMenuCtrl.EventOnRescueStrikeButtonClick -= OnRescueStrikeButtonClick;
        }

        /// <summary>
        /// Whether the list is open on the given tab (one of the popup menu's TABMODE names).
        /// </summary>
        public bool IsTabListOpen(string tabName)
        {
            // Because the field is null while the list is closed, IsTabListOpen(null) returns true
            // whenever no tab is open.
            return m_currSelectedTab == tabName;
        }

        private void OnCelestialTabClick()
        {
            OnTabClick(StarMapForSolarSystemRightPopupMenuUIController.TABMODE_CELESTIAL);
        }

        private void OnQuestTabClick()
        {
            OnTabClick(StarMapForSolarSystemRightPopupMenuUIController.TABMODE_QUEST);
        }

        private void OnQuestSignalTabClick()
        {
            OnTabClick(StarMapForSolarSystemRightPopupMenuUIController.TABMODE_QUESTSIGNAL);
        }

        private void OnDelegateSignalTabClick()
        {
            OnTabClick(StarMapForSolarSystemRightPopupMenuUIController.TABMODE_DELEGATESIGNAL);
        }

        private void OnPvpSignalTabClick()
        {
            OnTabClick(StarMapForSolarSystemRightPopupMenuUIController.TABMODE_PVPSIGNAL);
        }

        /// <summary>
        /// Taps are dropped while UI input is disabled. Tapping the open tab closes the list.
        /// Tapping another tab switches straight to it without closing first: with the quest tab
        /// open, a tap on celestial fills and shows the celestial list, and a second tap on
        /// celestial closes it.
        /// </summary>
        private void OnTabClick(string tabName)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            if (m_currSelectedTab == tabName)
            {
                CloseTabList(null);
                return;
            }
            OpenTabList(tabName, null);
        }

        /// <summary>
        /// Fills the list for the tab and shows it; onEnd gets the result of the show animation.
        /// </summary>
        private void OpenTabList(string tabName, Action<bool> onEnd)
        {
            // The tab is recorded before the list is filled and animated. This lets IsTabListOpen
            // and the delegate strike callback see the new tab while the show animation is still
            // playing.
            m_currSelectedTab = tabName;
            PopupMenuCtrl.SetMenuTabSelected(tabName);
            RefreshTabList(tabName);
            // The animation's result is passed to onEnd. A null onEnd simply skips that step.
            PlayUIProcess(PopupMenuCtrl.SetScrollViewVisible(true), true, (process, res) =>
            {
                if (onEnd != null)
                {
                    onEnd(res);
                }
            });
        }

        private void CloseTabList(Action<bool> onEnd)
        {
            // The field is cleared before the hide animation starts, so a view update during the
            // animation does not fill the closed list again.
            m_currSelectedTab = null;
            PopupMenuCtrl.SetAllMenuTabUnselected();
            PlayUIProcess(PopupMenuCtrl.SetScrollViewVisible(false), true, (process, res) =>
            {
                if (onEnd != null)
                {
                    onEnd(res);
                }
            });
        }

        private void RefreshTabList(string tabName)
        {
            switch (tabName)
            {
                case StarMapForSolarSystemRightPopupMenuUIController.TABMODE_CELESTIAL:
                    {
                        // A null signal list for this system is replaced with an empty list, so
                        // the celestial list always receives a list.
                        List<SignalInfo> spaceSignalList = PlayerContext.GetLBSpaceSignal().GetSpaceSignalListBySolarSystemId(m_solarSystemId) ?? new List<SignalInfo>();
                        // GetWormholeStarGroupInfo returns null for a system with no wormhole
                        // group, and that null is passed through as it is.
                        PopupMenuCtrl.RefreshScrollViewListByCelestials(m_solarSystemInfo, spaceSignalList, null, GetWormholeStarGroupInfo(), m_dynamicResCacheDict);
                        break;
                    }
                case StarMapForSolarSystemRightPopupMenuUIController.TABMODE_QUEST:
                    // The quest tab lists all of the player's processing quests, with no filter by
                    // solar system.
                    PopupMenuCtrl.RefreshScrollViewListByQuests(PlayerContext.GetLBQuest().GetProcessingQuestList(), m_dynamicResCacheDict);
                    break;
                case StarMapForSolarSystemRightPopupMenuUIController.TABMODE_QUESTSIGNAL:
                    {
                        LogicBlockSignalBase lbSignal = PlayerContext.GetLBSignal();
                        // Manual and emergency signals are each filtered to this system with their
                        // own FindAll before both lists are handed over.
                        PopupMenuCtrl.RefreshScrollViewListByQuestSignals(m_solarSystemId,
                            lbSignal.GetManualSignalList().FindAll(signal => signal.GetSolarSystemId() == m_solarSystemId),
                            lbSignal.GetEmergencySignalList().FindAll(signal => signal.GetSolarSystemId() == m_solarSystemId),
                            m_dynamicResCacheDict);
                        break;
                    }
                case StarMapForSolarSystemRightPopupMenuUIController.TABMODE_DELEGATESIGNAL:
                    // Only delegate signals in the shown system are listed.
                    PopupMenuCtrl.RefreshScrollViewListByDelegateSignals(m_solarSystemId,
                        PlayerContext.GetLBSignal().GetDelegateSignalList().FindAll(signal => signal.GetSolarSystemId() == m_solarSystemId),
                        m_dynamicResCacheDict);
                    break;
                case StarMapForSolarSystemRightPopupMenuUIController.TABMODE_PVPSIGNAL:
                    {
                        // Each PVP signal is read as LBPVPSignal. The ones in this system are
                        // copied into a list typed as LBSignalBase, which is the type the
                        // controller takes.
                        List<LBSignalBase> pvpSignalList = new List<LBSignalBase>();
                        foreach (LBPVPSignal signal in PlayerContext.GetLBSignal().GetPVPSignalList())
                        {
                            if (signal.GetSolarSystemId() == m_solarSystemId)
                            {
                                pvpSignalList.Add(signal);
                            }
                        }
                        PopupMenuCtrl.RefreshScrollViewListByCurrSolarSystemPvpSignals(m_solarSystemId, pvpSignalList, m_dynamicResCacheDict);
                        break;
                    }
            }
        }

        /// <summary>
        /// The wormhole gate group of the shown system, null when it has none.
        /// </summary>
        private ConfigDataWormholeStarGroupInfo GetWormholeStarGroupInfo()
        {
            // Two lookups are needed. The system's simple info supplies its owner starfield id,
            // and the wormhole logic block then needs both that id and the system id. A miss at
            // either step gives null.
            GDBSolarSystemSimpleInfo simpleInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(m_solarSystemId);
            if (simpleInfo == null)
            {
                return null;
            }
            ConfigDataWormholeStarGroupInfo groupInfo;
            if (PlayerContext.GetLBWormhole().TryGetWormholeStargroupInfo(simpleInfo.OwnerStarfieldId, m_solarSystemId, out groupInfo))
            {
                return groupInfo;
            }
            return null;
        }

        /// <summary>
        /// A tap on a listed item opens its details (and closes the ones open before); a delegate
        /// signal fills its targets and rewards as they open; a quest signal opens its quest's
        /// accept dialog.
        /// </summary>
        private void OnMenuItemIconButtonClick(MenuItemUIControllerBase itemCtrl)
        {
            // A quest signal goes straight to its accept dialog and never toggles its details. A
            // delegate signal fills in its targets and rewards only when its details are about to
            // open, so closing them does not fill them again. ClickMenuItem then does the toggle.
            var questSignalItem = itemCtrl as QuestSignalMenuItemUIController;
            if (questSignalItem != null)
            {
                StartQuestSignalAcceptDialog(questSignalItem, null);
                return;
            }
            var delegateSignalItem = itemCtrl as DelegateSignalMenuItemUIController;
            if (delegateSignalItem != null && !delegateSignalItem.IsDetailInfoVisible())
            {
                delegateSignalItem.SetDelegateSignalItemInfo();
            }
            ClickMenuItem(itemCtrl, null);
        }

        /// <summary>
        /// A quest signal offers its quest in its NPC's accept dialog (the signal's own lines);
        /// the map waits paused meanwhile and comes back on its quest tab, which lists a quest
        /// taken. onEnd gets whether it was taken.
        /// </summary>
        private void StartQuestSignalAcceptDialog(QuestSignalMenuItemUIController signalItem, Action<bool> onEnd)
        {
            // The order of steps in the callback matters. On success the default tab is written to
            // the intent before Resume, so that when the view updates, UpdateDataCache copies it
            // into m_defaultSelectedTab and UpdateView opens the quest tab once and then clears
            // it. onEnd is called last, after Resume.
            QuestUtilHelper.StartRandomQuestAcceptDialog(signalItem.GetQuestConfInfo().ID, Pause, (res, questInstanceId) =>
            {
                if (res)
                {
                    (m_currIntent as UIIntentCustom).SetParam(ParamKeyDefaultSelectedTab, StarMapForSolarSystemRightPopupMenuUIController.TABMODE_QUEST);
                }
                Resume(null);
                if (onEnd != null)
                {
                    onEnd(res);
                }
            });
        }

        /// <summary>
        /// Forwards the quest instance id as it is. Nothing happens when no manager is listening.
        /// </summary>
        private void OnQuestAssignButtonClick(ulong questInstanceId)
        {
            if (EventOnStrikeForQuest != null)
            {
                EventOnStrikeForQuest(questInstanceId);
            }
        }

        /// <summary>
        /// A delegate signal that was sent out is gone from the list, so the list is filled again
        /// when the strike succeeds.
        /// </summary>
        private void OnDelegateSignalAssignButtonClick(ulong signalInstanceId)
        {
            // The list is refilled only if the strike succeeded and the delegate tab is still open
            // when the callback runs. If the player has switched tabs meanwhile, the other tab's
            // list is left untouched.
            if (EventOnStrikeForDelegateSignal != null)
            {
                EventOnStrikeForDelegateSignal(signalInstanceId, res =>
                {
                    if (res && m_currSelectedTab == StarMapForSolarSystemRightPopupMenuUIController.TABMODE_DELEGATESIGNAL)
                    {
                        RefreshTabList(m_currSelectedTab);
                    }
                });
            }
        }

        private void OnPVPSignalAssignButtonClick(PvpSignalMenuItemUIController signalCtrl)
        {
            // A row whose signal is null raises no strike, even when the event has a listener.
            if (EventOnStrikeForPVPSignal != null && signalCtrl.GetLBSignal() != null)
            {
                EventOnStrikeForPVPSignal(signalCtrl.GetLBSignal().GetInstanceId());
            }
        }

        private void OnJumpToPlanetButtonClick(GDBPlanetInfo planetInfo)
        {
            // Planets and stars both navigate as Celestial nodes, and only the id separates them.
            StrikeForNavigation(NavigationNodeType.Celestial, planetInfo.Id);
        }

        private void OnJumpToStarButtonClick(GDBStarInfo starInfo)
        {
            StrikeForNavigation(NavigationNodeType.Celestial, starInfo.Id);
        }

        private void OnJumpToSpaceStationButtonClick(GDBSpaceStationInfo spaceStationInfo)
        {
            // Space stations use the SpaceStation node type with the station's id.
            StrikeForNavigation(NavigationNodeType.SpaceStation, spaceStationInfo.Id);
        }

        private void OnJumpToStargateButtonClick(GDBStargateInfo stargateInfo)
        {
            // Stargates use the StarGate node type with the gate's id.
            StrikeForNavigation(NavigationNodeType.StarGate, stargateInfo.Id);
        }

        /// <summary>
        /// A wormhole gate listed from the system's wormhole group sends the player to that
        /// group's wormhole.
        /// </summary>
        private void OnJumpToWormholeStargateButtonClick(WormholeMenuItemUIController wormholeCtrl)
        {
            // A row with no group config raises nothing. Otherwise the event gets the shown
            // system's id and the group.
            ConfigDataWormholeStarGroupInfo groupInfo = wormholeCtrl.GetWormholeConfigStarGroupInfo();
            if (groupInfo != null && EventOnStrikeForAnotherSolarSystemWormhole != null)
            {
                EventOnStrikeForAnotherSolarSystemWormhole(m_solarSystemId, groupInfo);
            }
        }

        /// <summary>
        /// Every navigation strike passes the shown system as its third argument and 0 as its last.
        /// </summary>
        private void StrikeForNavigation(NavigationNodeType navigationType, int destId)
        {
            if (EventOnStrikeForCelestialOrBuildingOrGlobalScene != null)
            {
                EventOnStrikeForCelestialOrBuildingOrGlobalScene(navigationType, destId, m_solarSystemId, 0);
            }
        }

        /// <summary>
        /// Passes the whole solar system info along with the chosen station's id to the redeploy
        /// listener.
        /// </summary>
        private void OnBaseDeployButtonClick(GDBSpaceStationInfo spaceStationInfo)
        {
            if (EventOnStartRedeployButtonClick != null)
            {
                EventOnStartRedeployButtonClick(m_solarSystemInfo, spaceStationInfo.Id);
            }
        }

        /// <summary>
        /// Forwards the row's signal info as it is, and only when a listener exists.
        /// </summary>
        private void OnJumpToSpaceSignalButtonClick(SignalInfo signalInfo)
        {
            if (EventOnSpaceSignalStrikeButtonClick != null)
            {
                EventOnSpaceSignalStrikeButtonClick(signalInfo);
            }
        }

        /// <summary>
        /// Forwards the rescue info as it is, and only when a listener exists.
        /// </summary>
        private void OnRescueStrikeButtonClick(LBPVPInvadeRescue rescueInfo)
        {
            if (EventOnRescueStrikeButtonClick != null)
            {
                EventOnRescueStrikeButtonClick(rescueInfo);
            }
        }
    }
}

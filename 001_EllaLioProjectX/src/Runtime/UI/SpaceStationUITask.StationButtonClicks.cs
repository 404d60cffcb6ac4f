/*
 * Click handlers for the space station screen. Each handler does one of two things. It can switch
 * m_currPanelState, add bits to m_currPipeLineCtx and rerun the update pipeline on m_currIntent,
 * or it can pause this task and start another UI task that returns to m_currIntent. Several
 * handlers also pause m_spaceStationBGTask, and many pass CreateSpaceStationBackgroundManager() to
 * the task they open. The "Imp" variants take an onEnd callback and forward it to the task they
 * start, so callers other than a button can learn whether that task opened. In every toggle, the
 * masks are added before StartUpdatePipeLine is called.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI {
    public partial class SpaceStationUITask : UITaskBase, CommonStrikeUtil.IStrikeSrcUITask {
        /// <summary>
        /// Sends a user-info request. When the task stops, a network error shows nothing. A nonzero
        /// Result is shown as an error-code tip, and only a zero Result opens the "userInfo" web
        /// view.
        /// </summary>
        private void OnUserInfoButtonClick(UIControllerBase ctrl) {
            PlayerUserInfoOpenReqNetTask playerUserInfoOpenReqNetTask = new PlayerUserInfoOpenReqNetTask();
            playerUserInfoOpenReqNetTask.EventOnStop += delegate(Task task) {
                PlayerUserInfoOpenReqNetTask task2 = task as PlayerUserInfoOpenReqNetTask;
                if (task2 != null && !task2.IsNetworkError) {
                    if (task2.Result != 0) {
                        TipWindowUITask.ShowTipWindowWithErrorCode(task2.Result, true);
                    } else {
                        PDSDK.Instance.callWebView(string.Empty, 0, 0, "userInfo", string.Empty);
                    }
                }
            };
            playerUserInfoOpenReqNetTask.Start(null, null);
        }

        /// <summary>
        /// The button's current signal type picks the handler. SelfRescue and GuildRescue share the
        /// alliance path.
        /// </summary>
        private void OnSpaceStationRescueButtonClick() {
            Pause();
            switch (m_spaceStationUICtrl.m_rescueSignalButtonCtrl.CurRescueSignalType) {
                case RescueSignalType.Emergency:
                    OnRescueButtonState_Emergency();
                    break;

                case RescueSignalType.SelfRescue:
                case RescueSignalType.GuildRescue:
                    OnRescueButtonState_Alliance();
                    break;
            }
        }

        /// <summary>
        /// Only the last entry in the emergency signal list is used. If the list holds signals in
        /// systems 3 and 9, the starfield map opens on system 9. An empty list opens nothing.
        /// </summary>
        private void OnRescueButtonState_Emergency() {
            List<SignalInfo> emergencySignalInfoList = this.PlayerCtx.GetSignalDC().GetEmergencySignalInfoList();
            if (emergencySignalInfoList.Count != 0) {
                Pause();
                SignalInfo signalInfo = emergencySignalInfoList[emergencySignalInfoList.Count - 1];
                StarMapManagerUITask.StartStarMapForStarfieldUITask(this.m_currIntent, signalInfo.m_solarSystemId,
                    0, 0, GEBrushType.GEBrushType_SecurityLevel, null, 0, false, null, false, 0, 0uL, null);
            }
        }

        /// <summary>
        /// Picks a single destination shared by every rescue entry. If there is none, it opens the
        /// starfield map with no system chosen.
        /// </summary>
        private void OnRescueButtonState_Alliance() {
            Pause();
            List<LBPVPInvadeRescue> invadeRescueList = this.PlayerCtx.GetLBPVPInvadeRescue().GetInvadeRescueList();
            int destSolarSystemId = 0;
            // A destination of 0 means "none yet". Entries [5, 5] leave 5, and [5, 7] reset it to
            // 0 and stop the loop. Entries [0, 5] end at 5, because a 0 entry is treated like an
            // unset value. An empty list stays 0.
            using (List<LBPVPInvadeRescue>.Enumerator enumerator = invadeRescueList.GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    LBPVPInvadeRescue current = enumerator.Current;
                    if (destSolarSystemId == 0) {
                        destSolarSystemId = current.GetDestSolarSystemId();
                    } else if (destSolarSystemId != current.GetDestSolarSystemId()) {
                        destSolarSystemId = 0;
                        break;
                    }
                }
            }
            if (destSolarSystemId == 0) {
                StarMapManagerUITask.StartStarMapForStarfieldUITask(this.m_currIntent, 0, 0, 0,
                    GEBrushType.GEBrushType_SecurityLevel, null, 0, false, null, false, 0, 0uL, null);
            } else {
                // Every rescue points at one system, so that system's map opens on its PVP signal
                // tab.
                StarMapManagerUITask.StartStarMapForSolarSystemUITask("StarMapForSolarSystemMode_NormalMode", destSolarSystemId,
                    this.m_currIntent, "PvpSignalTab", null, null, null);
            }
        }

        /// <summary>
        /// The first tap on the background closes a running character info panel. Only when no such
        /// panel is running does a tap close an open player list. In any other panel state the tap
        /// does nothing.
        /// </summary>
        private void OnSpaceStationBackgroundButtonClick(UIControllerBase ctrl) {
            if (this.m_charSimpleInfoUITask != null &&
                this.m_charSimpleInfoUITask.State == Task.TaskState.Running) {
                this.HideCharacterSimpleInfoPanel();
            } else if (this.m_currPanelState == PanelState.PlayerListOpen) {
                // Selections are cleared before the state goes back to Normal, so reopening the
                // list starts with nothing selected.
                this.m_spaceStationUICtrl.m_playerListUICtrl.ClearAllPlayerListItemSelectState();
                this.m_currPanelState = PanelState.Normal;
                this.m_currPipeLineCtx.AddUpdateMask(3u);
                base.StartUpdatePipeLine(m_currIntent, false, false, true, null);
            }
        }

        private void OnStrikeButtonClick(UIControllerBase ctrl) {
            Debug.Log("OnStrikeButtonClick");
            // The click is ignored while UI input is disabled.
            if (this.IsUIInputEnable) {
                this.OnStrikeButtonClickImp(null);
            }
        }

        /// <summary>
        /// Hides the character panel and pauses both this task and the background task. Then it
        /// opens the star map for the player's current solar system, and onEnd goes to that map
        /// task.
        /// </summary>
        private void OnStrikeButtonClickImp(Action<bool> onEnd) {
            this.HideCharacterSimpleInfoPanel();
            base.Pause();
            if (this.m_spaceStationBGTask != null) {
                this.m_spaceStationBGTask.Pause();
            }
            StarMapManagerUITask.StartStarMapForSolarSystemUITask(
                "StarMapForSolarSystemMode_NormalMode", PlayerCtx.CurrSolarSystemId, 
                m_currIntent, null, null, null, onEnd);
        }

        /// <summary>
        /// Announcements open the chat view on the system channel.
        /// </summary>
        private void OnAnnouncementUIButtonClick() {
            HideCharacterSimpleInfoPanel();
            OnChatMsgClickImp(ChatChannel.Sys, null);
        }

        private void OnChatMsgClick(UIControllerBase ctrl) {
            // Reopens chat on the channel of the last chat message. If no message has been
            // recorded, it uses the World channel.
            OnChatMsgClickImp((m_lastChatInfo == null) ? ChatChannel.World : m_lastChatInfo.m_chatChannel, null);
        }

        /// <summary>
        /// The panel state goes back to Normal before this task pauses. Both branches start the
        /// chat task in the same way. They differ only in that an existing chat task instance is
        /// also brought to the top.
        /// </summary>
        private void OnChatMsgClickImp(ChatChannel channel, CharactorObserverAck gameUserInfo = null) {
            this.m_currPanelState = PanelState.Normal;
            base.Pause();
            // The lookup decides whether the started chat task also needs BringToTop.
            UITaskBase chatUITaskInstance = UIManager.Instance.FindUITaskWithName("ChatUITask", true);
            if (chatUITaskInstance == null) {
                ChatUITask chatUITask = ChatUITask.StartChatUITaskToEnterAppointChatChannel(channel,
                                                    m_currIntent, gameUserInfo, false, CreateSpaceStationBackgroundManager());
                if (chatUITask != null) {
                    // This subscription lets the station react when chat pauses. Any earlier
                    // handler is removed first, so the task holds at most one.
                    chatUITask.EventOnPause -= this.OnChatUITaskPause;
                    chatUITask.EventOnPause += this.OnChatUITaskPause;
                }
            }
            else {
                ChatUITask chatUITask = ChatUITask.StartChatUITaskToEnterAppointChatChannel(channel,
                                                        m_currIntent, gameUserInfo, false, CreateSpaceStationBackgroundManager());
                if (chatUITask != null) {
                    // The same single-handler subscription as in the branch above.
                    chatUITask.EventOnPause -= this.OnChatUITaskPause;
                    chatUITask.EventOnPause += this.OnChatUITaskPause;
                    chatUITask.BringToTop();
                }
            }
        }

        private void OnMenuFunctionButtonClick(UIControllerBase ctrl) {
            Debug.Log("<color=yellow>OnMenuFunctionButtonClick: currTick - " + Timer.m_currTick + " </color>");
            // The recommend flag is reset before the menu toggles.
            ResetRecommendFlag(true);
            this.OnMenuFunctionButtonClickImp(null);
        }

        /// <summary>
        /// Toggles the menu and mothership panels. Leaving guild mode comes first, so the menu
        /// opens in its normal form.
        /// </summary>
        private void OnMenuFunctionButtonClickImp(Action<bool> onEnd = null) {
            this.m_isGuildMode = false;
            this.HideCharacterSimpleInfoPanel();
            // From Normal, masks 5 and 1 are added and the state becomes
            // MenuPanelAndMotherShipPanelOpen. From that open state, masks 7 and 1 are added and
            // the state returns to Normal.
            if (this.m_currPanelState != PanelState.MenuPanelAndMotherShipPanelOpen) {
                this.m_currPipeLineCtx.AddUpdateMask(5u);
            }
            if (this.m_currPanelState == PanelState.MenuPanelAndMotherShipPanelOpen) {
                this.m_currPanelState = PanelState.Normal;
                this.m_currPipeLineCtx.AddUpdateMask(7u);
            } else {
                this.m_currPanelState = PanelState.MenuPanelAndMotherShipPanelOpen;
            }
            this.m_currPipeLineCtx.AddUpdateMask(1u);
            // onEnd is handed to the pipeline run, so callers hear when the toggle has been
            // applied.
            base.StartUpdatePipeLine(this.m_currIntent, false, false, true, onEnd);
        }

        private void OnGuildButtonClick(UIControllerBase ctrl) {
            Debug.Log("<color=yellow>OnGuildButtonClick: currTick - " + Timer.m_currTick + " </color>");
            // Stops here if the guild function is not yet open. The check is passed true, as it is
            // in other calls to this check.
            if (!FunctionOpenStateUtil.
                CheckFunctionOpenNotIncludeAnim(SystemFuncType.SystemFuncType_Guild, true)) {
                return;
            }
            // A nonzero guild id means the player is in a guild. The toggle then matches the menu
            // toggle, but it uses MenuPanelGuildMode and adds mask 2 instead of mask 1.
            if (this.PlayerCtx.GetLBGuild().GetGuildId() != 0u) {
                this.m_isGuildMode = true;
                HideCharacterSimpleInfoPanel();
                if (m_currPanelState != PanelState.MenuPanelGuildMode) {
                    m_currPipeLineCtx.AddUpdateMask(5u);
                }
                if (m_currPanelState == PanelState.MenuPanelGuildMode) {
                    m_currPanelState = PanelState.Normal;
                    m_currPipeLineCtx.AddUpdateMask(7u);
                } else {
                    m_currPanelState = PanelState.MenuPanelGuildMode;
                }
                m_currPipeLineCtx.AddUpdateMask(2u);
                base.StartUpdatePipeLine(m_currIntent, false, false, true, null);
            } else {
                // A player with no guild gets the create-or-search guild view. The station pauses
                // only if that view reports it opened. The "join a guild first" tip shows in both
                // cases.
                CreateOrSearchGuildUITask.StartCreateOrSearchGuildUITask(m_currIntent, true, "TaskModeAddGuild", delegate(bool bo) {
                    if (bo) {
                        Pause();
                    }
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(
                                                        StringTableId.StringTableId_PleaseJoinAGuildFirst));
                }, CreateSpaceStationBackgroundManager());
            }
        }

        /// <summary>
        /// Toggles the player list. The state flip and the pipeline run wait for the callback of
        /// GetSolarSystemPlayerListInfo, so the list is drawn with fresh data.
        /// </summary>
        private void OnPlayerListFunctionButtonClick(UIControllerBase ctrl) {
            Debug.Log("OnPlayerListFunctionButtonClick");
            ResetRecommendFlag(true);
            this.HideCharacterSimpleInfoPanel();
            // Closing an open list clears its selection first. Opening the list adds mask 5 now,
            // and mask 3 is added later in the callback.
            if (this.m_currPanelState == PanelState.PlayerListOpen) {
                this.m_spaceStationUICtrl.m_playerListUICtrl.ClearAllPlayerListItemSelectState();
            }
            if (this.m_currPanelState != PanelState.PlayerListOpen) {
                this.m_currPipeLineCtx.AddUpdateMask(5u);
            }
            this.GetSolarSystemPlayerListInfo(delegate {
                // The state is read when the callback runs, not when the button was pressed.
                if (this.m_currPanelState == PanelState.PlayerListOpen) {
                    this.m_currPanelState = PanelState.Normal;
                } else {
                    this.m_currPanelState = PanelState.PlayerListOpen;
                }
                this.m_currPipeLineCtx.AddUpdateMask(3u);
                base.StartUpdatePipeLine(this.m_currIntent, false, false, true, null);
            });
        }

        /// <summary>
        /// Returns to Normal and adds masks 8 and 5 before rerunning the pipeline.
        /// </summary>
        private void OnMotherShipPanelCloseButtonClick() {
            Debug.Log("OnMotherShipPanelCloseButtonClick");
            this.m_currPanelState = PanelState.Normal;
            this.m_currPipeLineCtx.AddUpdateMask(8u);
            this.m_currPipeLineCtx.AddUpdateMask(5u);
            base.StartUpdatePipeLine(this.m_currIntent, false, false, true, null);
        }

        private void OnMotherShipPanelBuildingButtonClick() {
            Debug.Log("OnMotherShipPanelBuildingButtonClick");
            this.OnMotherShipPanelBuildingButtonClickImp(null);
        }

        /// <summary>
        /// Opens the production view with a returnable intent, so closing that view comes back to
        /// this screen. The background task is paused as well.
        /// </summary>
        private void OnMotherShipPanelBuildingButtonClickImp(Action<bool> onEnd = null) {
            this.Pause();
            UIIntentReturnable intent = new UIIntentReturnable(this.m_currIntent, "ProduceUITask", null);
            if (this.m_spaceStationBGTask != null) {
                this.m_spaceStationBGTask.Pause();
            }
            // If StartUITask returns null, the error is logged and this task resumes, so the
            // station does not stay paused with nothing on top of it.
            if (UIManager.Instance.StartUITask(intent, true, false, null, onEnd) == null) {
                Debug.LogError("Start ProduceUITask Fail");
                this.Resume(null, null);
            }
        }

        private void OnMotherShipPanelDelegateFleetItemClick(ulong instanceId) {
            Debug.Log("OnMotherShipPanelDelegateFleetItemClick: " + instanceId);
            this.Pause();
            // Opens the detail view for the delegate fleet with this instance id.
            DelegateMissionFleetDetailUITask.StartDelegateMissionFleetDetailUITask(instanceId, m_currIntent);
        }

        /// <summary>
        /// Opens the current solar system's map. It opens on the delegate signal tab only if at
        /// least one delegate signal is in that system.
        /// </summary>
        private void OnMotherShipPanelDelegateSubPanelClick() {
            Debug.Log("OnMotherShipPanelDelegateSubPanelClick");
            this.Pause();
            bool hasDelegateSignalInSystem = false;
            // Stops scanning at the first signal whose system matches the player's current system.
            using (List<LBSignalDelegateBase>.Enumerator enumerator =
                    this.PlayerCtx.GetLBSignal().
                        GetDelegateSignalList().GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    if (enumerator.Current.GetSolarSystemId() == PlayerCtx.CurrSolarSystemId) {
                        hasDelegateSignalInSystem = true;
                        break;
                    }
                }
            }
            if (hasDelegateSignalInSystem) {
                StarMapManagerUITask.StartStarMapForSolarSystemUITask(
                    "StarMapForSolarSystemMode_NormalMode", PlayerCtx.CurrSolarSystemId,
                    m_currIntent, "DelegateSignalTab", null, null, null);
            } else {
                StarMapManagerUITask.StartStarMapForSolarSystemUITask(
                    "StarMapForSolarSystemMode_NormalMode", PlayerCtx.CurrSolarSystemId,
                    m_currIntent, null, null, null, null);
            }
        }

        private void OnMotherShipPanelDelegateSubPanelRecordButtonClick() {
            Debug.Log("OnMotherShipPanelDelegateSubPanelRecordButtonClick");
            this.Pause();
            // Opens the list of delegate quest records.
            DelegateQuestSimpleInfoListUITask.StartDelegateQuestSimpleInfoListUITask(
                                                        m_currIntent, null);
        }

        /// <summary>
        /// Records whether the app is paused. On resume, the unread chat tip is redrawn from
        /// m_unReadChatMsgCountToShow, and the chat message tip view is reset.
        /// </summary>
        private void OnApplicationPause(bool isPause) {
            Debug.Log("SpaceStationUITask::OnApplicationPause - " + isPause);
            this.m_isApplicationPause = isPause;
            if (!this.m_isApplicationPause) {
                // The tip shows only when the stored count is nonzero. A count of 0 hides it.
                this.m_spaceStationUICtrl.
                        SetChatUnReadTipState(
                            this.m_unReadChatMsgCountToShow != 0, m_unReadChatMsgCountToShow);
                this.ResetChatMsgTipView();
            }
        }

        /// <summary>
        /// Sends a tap on a 3D station building to its handler. Building types not listed are
        /// ignored. Handlers that take onEnd get null, since a tap needs no completion callback.
        /// </summary>
        private void OnStationBuildingClicked(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType buildingType) {
            switch (buildingType) {
                case SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.Exit:
                    this.OnLeaveStationClicked();
                    break;

                case SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.Billboard:
                    this.OnBillboardClicked(null);
                    break;

                case SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.Shop:
                    this.OnShopClicked(null);
                    break;

                case SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.Ranking:
                    this.OnRankingClicked(null);
                    break;

                case SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.HeadQuarter:
                    this.OnHeadQuarterClick();
                    break;

                case SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.TradingCenter:
                    this.OnTradingCenterClick();
                    break;

                case SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.BlackMarket:
                    this.OnBlackMarketClicked(null);
                    break;
            }
        }

        /// <summary>
        /// Plays the NPC talker sound and starts the strike flow toward the solar system. This task
        /// is the strike source.
        /// </summary>
        private void OnLeaveStationClicked() {
            Debug.Log("OnLeaveStationClicked");
            this.Pause();
            PlayLogicalSoundUtil.PlaySoundIndependently(
                LogicalSoundResTableID.LogicalSoundResTableID_NPCTalkerOpenAudioResFullPath, null, 1f);
            CommonStrikeUtil.StrikeForCelestial(this, NavigationNodeType.SolarSystem, 0, 0, 0u, null);
        }

        /// <summary>
        /// Opens the NPC list dialog for the billboard room. Shop, trading center, head quarter and
        /// black market use the same call with their own room type.
        /// </summary>
        private void OnBillboardClicked(Action<bool> onEnd = null) {
            Debug.Log("OnBillboardClicked");
            this.Pause();
            NpcListDialogUITask.ShowNpcListDialog(SpaceStationRoomType.SpaceStationRoomType_Billboard,
                                        m_currIntent, 0, onEnd,
                                        CreateSpaceStationBackgroundManager());
        }

        public void OnShopClicked(Action<bool> onEnd = null) {
            Debug.Log("OnShopClicked");
            this.Pause();
            NpcListDialogUITask.ShowNpcListDialog(SpaceStationRoomType.SpaceStationRoomType_Shop,
                                        m_currIntent, 0, onEnd,
                                        CreateSpaceStationBackgroundManager());
        }

        /// <summary>
        /// Unlike the other building handlers, this one pauses only after the ranking view reports
        /// a true result. The result is then forwarded to onEnd whether it is true or false.
        /// </summary>
        public void OnRankingClicked(Action<bool> onEnd = null) {
            Debug.Log("OnRankingClicked");
            PlayLogicalSoundUtil.PlaySoundIndependently(
                LogicalSoundResTableID.LogicalSoundResTableID_NPCTalkerOpenAudioResFullPath, null, 1f);
            RankingListUITask.StartRankingListUITask(
                m_currIntent, "PersonTotalRankingList",
                RankingListType.Max, delegate (bool result) {
                if (result) {
                    this.Pause();
                }
                if (onEnd != null) {
                    onEnd(result);
                }
            }, CreateSpaceStationBackgroundManager());
        }

        public void OnHeadQuarterClick() {
            // Taps are ignored while UI input is disabled. No onEnd is taken or forwarded.
            if (this.IsUIInputEnable) {
                Debug.Log("OnHeadQuarterClick");
                this.Pause();
                NpcListDialogUITask.ShowNpcListDialog(SpaceStationRoomType.SpaceStationRoomType_HeadQuarter,
                                        m_currIntent, 0, null,
                                        CreateSpaceStationBackgroundManager());
            }
        }

        public void OnTradingCenterClick() {
            Debug.Log("OnTradingCenterClick");
            // Pauses this task, then opens the NPC list dialog for the trading center room.
            this.Pause();
            NpcListDialogUITask.ShowNpcListDialog(SpaceStationRoomType.SpaceStationRoomType_TradingCenter,
                                        m_currIntent, 0, null,
                                        CreateSpaceStationBackgroundManager());
        }

        public void OnBlackMarketClicked(Action<bool> onEnd = null) {
            Debug.Log("OnBlackMarketClicked");
            this.Pause();
            NpcListDialogUITask.ShowNpcListDialog(SpaceStationRoomType.SpaceStationRoomType_BlackMarket,
                                        m_currIntent, 0, onEnd,
                                        CreateSpaceStationBackgroundManager());
        }

        /// <summary>
        /// Only logs the click and opens nothing.
        /// </summary>
        private void OnBagButtonClick() {
            Debug.Log("OnBagButtonClick");
        }

        /// <summary>
        /// Only logs the click and opens nothing.
        /// </summary>
        private void OnWareHouseButtonClick() {
            Debug.Log("OnWareHouseButtonClick");
        }

        /// <summary>
        /// Opens the general star map. The Imp variant below opens the map of the player's current
        /// solar system instead and forwards onEnd.
        /// </summary>
        private void OnStarMapButtonClick() {
            Debug.Log("OnStarMapButtonClick");
            this.Pause();
            if (this.m_spaceStationBGTask != null) {
                this.m_spaceStationBGTask.Pause();
            }
            StarMapManagerUITask.StartStarMapUITask(this.m_currIntent, null);
        }

        /// <summary>
        /// Pauses this task and the background task before the solar-system map opens.
        /// </summary>
        private void OnStarMapButtonClickImp(Action<bool> onEnd = null) {
            this.Pause();
            if (this.m_spaceStationBGTask != null) {
                this.m_spaceStationBGTask.Pause();
                
            }
            StarMapManagerUITask.StartStarMapForSolarSystemUITask(
                "StarMapForSolarSystemMode_NormalMode", PlayerCtx.CurrSolarSystemId, 
                m_currIntent, null, null, null, onEnd);
        }

        private void OnMailButtonClick() {
            Debug.Log("OnMailButtonClick");
            this.Pause();
            // Opens mail in view mode.
            MailUITask.StartTask(this.m_currIntent, MailUITask.Mode.View, null, null);
        }

        private void OnCharacterButtonClick() {
            // Taps are ignored while UI input is disabled.
            if (this.IsUIInputEnable) {
                this.OnCharacterButtonClickImp(null);
            }
        }

        /// <summary>
        /// Opens character info in its Self mode and hands it this station's background manager.
        /// </summary>
        private void OnCharacterButtonClickImp(Action<bool> onEnd) {
            this.Pause();
            UIIntentReturnable intent = new UIIntentReturnable(m_currIntent, "CharacterInfoUITask",
                                                "CharacterUITaskMode_Self");
            intent.SetParam("BackgroundManager", CreateSpaceStationBackgroundManager());
            UIManager.Instance.StartUITask(intent, true, false, null, onEnd);
        }

        /// <summary>
        /// HasTeam picks the view. A player in a team gets TeamMainUITask in its normal mode, and a
        /// player without one gets TeamCreatingUITask.
        /// </summary>
        private void OnTeamButtonClick() {
            this.Pause();
            bool isHaveTeam = ((ProjectXPlayerContext)GameManager.
                                                Instance.PlayerContext).GetLBTeamClient().HasTeam();
            UIIntentReturnable intent = new UIIntentReturnable(m_currIntent,
                                            isHaveTeam ? "TeamMainUITask" : "TeamCreatingUITask",
                                            isHaveTeam ? TeamMainUITask.m_teamMainUITaskModeNormal :
                                                                TeamCreatingUITask.m_teamCreatingUITaskModeNormal);
            // Both branches of the condition give the same key, "BackgroundManager".
            intent.SetParam(isHaveTeam ? "BackgroundManager" : "BackgroundManager",
                                            CreateSpaceStationBackgroundManager());
            UIManager.Instance.StartUITask(intent, true, false, null, null);
        }

        private void OnActivityButtonClick() {
            // Opens activities with no tab chosen.
            this.OnActivityButtonClickImp(null, ActionPlanTabType.Invalid);
        }

        private void OnActivityButtonClickImp(Action<bool> onEnd, ActionPlanTabType actionTabType = ActionPlanTabType.Invalid) {
            this.Pause();
            // A null task means the activity view did not open. The error is logged, and this
            // screen resumes.
            if (ActionPlanManagerUITask.StartActionPlanUITask(
                    m_currIntent, actionTabType, onEnd, CreateSpaceStationBackgroundManager())
                    == null) {
                Debug.LogError("SpaceStationUITask::OnActivityButtonClick Start ActivityInfoUITask Fail !");
                this.Resume(null, null);
            }
        }

        /// <summary>
        /// Overload with no parameters. It opens the guild view without a completion callback.
        /// </summary>
        private void OnGuildButtonClick() {
            this.OnGuildButtonClickImp(null);
        }

        /// <summary>
        /// Opens guild management if the player is in a guild, and the create-or-search view if
        /// not.
        /// </summary>
        private void OnGuildButtonClickImp(Action<bool> onEnd) {
            uint guildId = this.PlayerCtx.GetLBGuild().GetGuildId();
            if (guildId == 0u) {
                // Guild id 0 means no guild. The station pauses only if the view opened, and the
                // result is forwarded to onEnd either way.
                CreateOrSearchGuildUITask.StartCreateOrSearchGuildUITask(
                    m_currIntent, true, "TaskModeAddGuild",
                    delegate (bool bo) {
                        if (bo) {
                            this.Pause();
                        }
                        if (onEnd != null) {
                            onEnd(bo);
                        }
                    }, CreateSpaceStationBackgroundManager());
            } else {
                // On failure, res is forwarded to onEnd. On success, the station pauses. onEnd is
                // also passed to the guild manager task as its own argument.
                GuildManagerUITask.StartGuildManagerUITaskWithPrepare(guildId, m_currIntent,
                    "ModeInfo", delegate (bool res) {
                        if (!res) {
                            if (onEnd != null) {
                                onEnd(res);
                            }
                        } else {
                            this.Pause();
                        }
                    }, onEnd, false, CreateSpaceStationBackgroundManager());
            }
        }
    }
}

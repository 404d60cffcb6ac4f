using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.SDK;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The station screen's state (its child tasks, entry flags, chat tip, player list paging) and
    /// the view steps of its pipeline: sub panels, station UI, 3D background and recharge
    /// buttons, with the player context handlers that feed them.
    /// </summary>
    public partial class SpaceStationUITask : UITaskBase, CommonStrikeUtil.IStrikeSrcUITask
    {
        public const string TaskName = "SpaceStationUITask";

        // Global input block held while the quest name and the quest-complete effect show.
        protected const string EnterStationUIBlockName = "SpaceStationUITask.EnterStation";
        protected const string SpaceStationInfoQueueItemName = "SpaceStationInfoForSpaceStationUI";
        protected const string QuestCompleteQueueItemName = "QuestCompleteDialogForSpaceStationUI";

        // Config ids of the user guide groups (and their first steps) that play the cutscenes of
        // the first and the second station entry, and of the quest that leads to the second
        // station.
        protected const int FirstEnterSpaceStationUserGuideGroupId = 1;
        protected const int FirstEnterSpaceStationUserGuideStepId = 1;
        protected const int EnterSecondSpaceStationUserGuideGroupId = 2;
        protected const int EnterSecondSpaceStationUserGuideStepId = 11;
        protected const int EnterSecondSpaceStationQuestConfigId = 1002;

        /// <summary>
        /// Update mask indexes of the pipeline that are not panel states. They share the context's
        /// mask with PipeLineStateMaskType, so each is either one of those or past them.
        /// </summary>
        protected static class PipelineCtxMask
        {
            public const int IsNpcDialog = (int)PipeLineStateMaskType.IsNpcDialogQuestComplete;
            public const int Recommend = (int)PipeLineStateMaskType.RecommendItemUpdate;
            // Avatar, profession and faction icons, loaded on the first full run only.
            public const int LoadDynamicResOnce = 16;
            // The first run after start updates everything; what it adds over a later run is the
            // once-only resource load, so it is marked by that index.
            public const int PipeLineCtxAll = LoadDynamicResOnce;
        }

        protected static class PipelineCtxUpdateMask
        {
            // The player list data (page, order) changed and the list is redrawn.
            public const int PlayerListStuff = (int)PipeLineStateMaskType.PlayerListDataCacheChanged;
        }

        private LayerDesc[] m_layerDescArray;
        private UIControllerDesc[] m_uiCtrlDescArray;

        private MenuPanelUITask m_menuPanelUITask;
        private ItemObtainEffectUITask m_itemObtainEffectUITask;
        private CharacterSimpleInfoUITask m_charSimpleInfoUITask;

        // The child tasks report here when their resources are loaded; the station's pipeline
        // waits for all four (IsLoadAllResCompleted).
        private bool m_isMenuPanelUITaskReadyToShow;
        private bool m_isMotherShipUITaskReadyToShow;
        private bool m_isSpaceStionBGTaskReadyToShow;
        private bool m_isItemObtainEffectUITaskReadyToShow;

        // The requests made before entering (PrepareForStartOrResume).
        private bool m_isAutoUnLoad;
        private bool m_isAutoReloadComplete;
        private bool m_isDynamicNpcGot;
        private bool m_isGuildCompensationListComplete;
        private bool m_isPlayerListReqEnd;
        private bool m_isGiftPackgeListReqEnd;
        private bool m_isSdkGoodsListReqEnd;
        private int m_unLoadItemCount;
        private EnterSpaceStationType m_enterType;

        // The entry flow's popups.
        private bool m_isStationInfoShowQueueItemCompleted;
        private bool m_isQuestCompleteDialogtQueueItemCompleted;
        private bool m_isQuestAcceptDialogQueueItemCompleted;
        private LBProcessingQuestBase m_readyForNpcDialogCompleteQuest;
        private UIManager.UIActionQueueItem m_questCompleteQueueItem;

        // The chat line at the bottom of the screen.
        private bool m_isStopChatMsg;
        private DateTime m_nextCalculatChatShowSpeedTime;
        private float m_currChatDisplaySpeed;
        private ChatUIInfo m_lastChatInfo;
        private bool m_isApplicationPause;

        // The player list of the solar system, paged by the server.
        private int m_currentPlayerListStarIndex;
        private int m_playerListTotalCount;
        private PlayerListSortType m_currentPlayerListSortType;

        // Recommended weapons and chips, and the tips the player closed.
        private List<FakeLBStoreItem> m_RecommendItemListEx;
        private bool m_closedRecommendWeaponTip;
        private bool m_closedRecommendChipTip;

        private bool m_hasEnterMonthCardThisTimeInStation;
        private DateTime m_nextUserInfoRefreshTime;
        private double m_defultUserInfoIntervalTime;

        private List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo> m_functionOpenStateDisplayInfos;

        /// <summary>
        /// After a quest was handed in by NPC dialog, the pipeline plays the quest-complete effect
        /// that the dialog asked for.
        /// </summary>
        private Action mto
        {
            get { return EventOnNeedQuestCompleteEffect; }
        }

        #region child tasks ready

        private void OnLoadAllResCompletedInSpaceStationBgTask()
        {
            m_isSpaceStionBGTaskReadyToShow = true;
            OnChildTaskReadyToShow();
        }

        private void OnLoadAllResCompletedInMenuPanelUITask()
        {
            m_isMenuPanelUITaskReadyToShow = true;
            OnChildTaskReadyToShow();
        }

        private void OnLoadAllResCompletedInMotherShipUITask()
        {
            m_isMotherShipUITaskReadyToShow = true;
            OnChildTaskReadyToShow();
        }

        private void OnLoadAllResCompletedForItemObtainEffectPanel()
        {
            m_isItemObtainEffectUITaskReadyToShow = true;
            OnChildTaskReadyToShow();
        }

        /// <summary>
        /// The last child to be ready lets the station's own pipeline go on, when the station's
        /// resources are loaded too (otherwise the station's own load goes on by itself).
        /// </summary>
        private void OnChildTaskReadyToShow()
        {
            if (m_currPipeLineCtx != null && m_currPipeLineCtx.m_isRuning && IsLoadAllResCompleted())
            {
                OnLoadStaticResCompleted();
            }
        }

        #endregion

        #region view

        /// <summary>
        /// The first run: the entry popups (station name, quests, reports) and the rescue button.
        /// </summary>
        private void UpdateView_Init()
        {
            ShowSpaceStationEnterInfo();
            UpdateRescueButtonInfo();
            m_spaceStationUICtrl.EnableSpaceStationBGImage(true);
        }

        /// <summary>
        /// Opens and closes the menu, guild and player list panels as the masks ask; on a resume
        /// the open panel comes back without animation.
        /// </summary>
        private void UpdateView_SubPanelInfo()
        {
            bool isImmediately = m_currPipeLineCtx.m_isTaskResume;
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsResetToOrignalMode)
                || IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.ClosePanel))
            {
                ClosePanelStart();
            }
            else
            {
                if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.MenuPanelAndMotherShipStateChanged))
                {
                    ChangeMenuFunctionPanelShowState(m_currPanelState == PanelState.MenuPanelAndMotherShipPanelOpen, isImmediately);
                }
                if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.MenuPanelGuildMode))
                {
                    ChangeMenuGuildModeShowState(m_currPanelState == PanelState.MenuPanelGuildMode, isImmediately);
                }
                if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.PlayerListStateChanged))
                {
                    ChangePlayerListFunctionPanelShowState(m_currPanelState == PanelState.PlayerListOpen, isImmediately);
                }
            }
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.PlayerListDataCacheChanged))
            {
                m_spaceStationUICtrl.SetPlayerListCount(m_playerListTotalCount);
                if (m_currPanelState == PanelState.PlayerListOpen)
                {
                    ReSortPlayerList();
                    m_spaceStationUICtrl.m_playerListUICtrl.UpdatePlayerInfo(m_playerInfoList, m_dynamicResCacheDict);
                }
            }
            SetSpaceStationBGUIBlockState();
            if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsNeedTriggerUserGuide))
            {
                ShowUserGuideTipWindow();
            }
        }

        /// <summary>
        /// The station's own buttons: chat tip, red points, action plan, introduce panel and the
        /// recommended items.
        /// </summary>
        private void UpdateView_StationUI()
        {
            UpdateUnReadChatMsgTipInfo();
            UpdateMenuFunctionButtonRedPoint();
            UpdateGuildButtonRedPoint();
            UpdateActionButtonInfo();
            if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                UpdateSpaceStationIntroduceInfo();
                UpdateRescueButtonInfo();
            }
            if (m_currPipeLineCtx.IsNeedUpdate(PipelineCtxMask.Recommend) && !IsAnyUIPanelShow())
            {
                CreateShowRecommondItemStoreUIQuene();
            }
        }

        private void UpdateView_StationBGInfo()
        {
            UpdateBGTaskHeadQuarterQuestState();
        }

        /// <summary>
        /// The recharge buttons of the introduce panel exist only where the store SDK is in use:
        /// gift packages while one can still be bought, the month card until it was opened in this
        /// visit.
        /// </summary>
        private void UpdateView_Recharge()
        {
            bool useSdk = SDKHelper.IsUseSdk() && !SDKHelper.IsIosReview;
            m_spaceStationIntroduceUICtrl.EnableGiftPackageNotify(useSdk && IsAnyGiftPackageToBuy());
            m_spaceStationIntroduceUICtrl.EnableMonthCardNotify(useSdk && !m_hasEnterMonthCardThisTimeInStation);
            m_spaceStationIntroduceUICtrl.EnableOperatingActivityButton(useSdk);
            m_spaceStationIntroduceUICtrl.UpdateInvestigateButtonState(useSdk);
        }

        private bool IsAnyGiftPackageToBuy()
        {
            var lb = PlayerCtx.GetLBRechargeGiftPackage();
            if (lb == null)
            {
                return false;
            }
            foreach (var giftPackage in lb.GetRechargeGiftPackageList())
            {
                if (!giftPackage.IsSellOut() && lb.IsEligibleToBuy(giftPackage))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The rescue button shows the calls for help: the player's own invaded missions, the
        /// guild members' ones and the emergency signals.
        /// </summary>
        private void UpdateRescueButtonInfo()
        {
            if (m_spaceStationUICtrl == null || m_spaceStationUICtrl.m_rescueSignalButtonCtrl == null)
            {
                return;
            }
            m_spaceStationUICtrl.m_rescueSignalButtonCtrl.UpdateRescueButtonCounts(PlayerCtx);
        }

        #endregion

        #region function open state

        /// <summary>
        /// The station's own buttons that open with the game's progress; their unlock animations
        /// play in the menu panel.
        /// </summary>
        protected void InitFunctionOpenStateDisplayInfos()
        {
            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_Guild,
                m_enableAction = (enable) => SetButtonActive(m_spaceStationUICtrl == null ? null : m_spaceStationUICtrl.m_guildButton, enable),
            });
            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_ActionPlan,
                m_enableAction = (enable) => SetButtonActive(m_spaceStationUICtrl == null ? null : m_spaceStationUICtrl.ActionButton, enable),
            });
            m_functionOpenStateDisplayInfos.Add(new FunctionOpenStateUtil.FunctionOpenStateDisplayInfo
            {
                m_funcType = SystemFuncType.SystemFuncType_Chat,
                m_enableAction = (enable) => SetButtonActive(m_spaceStationUICtrl == null ? null : m_spaceStationUICtrl.m_chatMsgBtn, enable),
            });
        }

        private static void SetButtonActive(Component button, bool enable)
        {
            if (button != null)
            {
                button.gameObject.SetActive(enable);
            }
        }

        /// <summary>
        /// Refreshed on the first run and on a resume, or whenever forceInit asks.
        /// </summary>
        private void UpdateFunctionOpenStateInview(bool forceInit)
        {
            if (forceInit || m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                FunctionOpenStateUtil.UpdateFunctionOpenStateInview(m_functionOpenStateDisplayInfos);
            }
        }

        #endregion

        #region quests

        /// <summary>
        /// Picks the first quest on the player that an NPC of this station hands in by dialog as
        /// soon as the player arrives.
        /// </summary>
        private void CheckNpcDialogQuestForComplete()
        {
            m_readyForNpcDialogCompleteQuest = null;
            foreach (var quest in PlayerCtx.GetLBQuest().GetProcessingQuestList())
            {
                if (QuestUtilHelper.IsQuestCanPopDlgCompleteInCurrStation(quest.GetInstanceId()))
                {
                    m_readyForNpcDialogCompleteQuest = quest;
                    return;
                }
            }
        }

        /// <summary>
        /// Drops what the quest dialogs left behind when the screen stops: the pending quest, the
        /// effect listener and the queue item, and lets input through again.
        /// </summary>
        private void ClearForQuestDialog()
        {
            m_readyForNpcDialogCompleteQuest = null;
            EventOnNeedQuestCompleteEffect = null;
            if (m_questCompleteQueueItem != null)
            {
                m_questCompleteQueueItem.OnEnd();
                m_questCompleteQueueItem = null;
            }
            UIManager.Instance.GlobalUIInputEnable(EnterStationUIBlockName, true);
        }

        /// <summary>
        /// Queues the station's user guide; it starts once the station is shown with no panel
        /// open.
        /// </summary>
        private void StartUserGuideItem()
        {
            CommonUIUtil.StartUserGuideActionQueue(this, UserGuideTriggerPoint.UserGuideTriggerPoint_EnterStation,
                () => State == TaskState.Running && !IsAnyUIPanelShow());
        }

        /// <summary>
        /// Opens the headquarter's NPC list on the talker who waits for the player.
        /// </summary>
        public void EnterHeadQuarteUI(Action<bool> onEnd, int npcTalkerId)
        {
            Pause();
            NpcListDialogUITask.ShowNpcListDialog(SpaceStationRoomType.SpaceStationRoomType_HeadQuarter,
                m_currIntent, npcTalkerId, onEnd, CreateSpaceStationBackgroundManager());
        }

        private void OnQuestWaitForAcceptListAdd(int questId, int questFactionId, int questLevel, int questSolarSystemId, bool fromQuestCancel, LBQuestEnv questEnv)
        {
            OnQuestStateChanged();
        }

        private void OnQuestWaitForAcceptListRemove(int questId)
        {
            OnQuestStateChanged();
        }

        private void OnQuestAccept(LBProcessingQuestBase quest)
        {
            OnQuestStateChanged();
        }

        private void OnQuestCancel(LBProcessingQuestBase quest)
        {
            OnQuestStateChanged();
        }

        private void OnQuestCompletConfirmAck(int result, int questConfigId, List<QuestRewardInfo> rewardList, bool disableReturnNotice)
        {
            OnQuestStateChanged();
        }

        /// <summary>
        /// The action plan button and the headquarter's quest marks follow the quest lists.
        /// </summary>
        private void OnQuestStateChanged()
        {
            if (State != TaskState.Running)
            {
                return;
            }
            UpdateActionButtonInfo(true);
            UpdateBGTaskHeadQuarterQuestState();
        }

        /// <summary>
        /// A chapter cutscene plays over the station: the station takes no input until it ends.
        /// </summary>
        private void OnChapterQuestCutsceneStartNtf(int questId)
        {
            EnableUIInput(false);
            if (m_spaceStationBGTask != null)
            {
                m_spaceStationBGTask.SetStationInputEnable(false);
            }
        }

        private void OnChapterQuestCutsceneEnd()
        {
            EnableUIInput(true);
            if (m_spaceStationBGTask != null)
            {
                SetSpaceStationBGUIBlockState();
            }
            OnQuestStateChanged();
        }

        #endregion

        #region red points and rescue

        private void OnProductionLineComplete(LBProductionLine productionLine)
        {
            UpdateRedPointsIfRunning();
        }

        private void OnCrackCompleteNtf(int boxIndex)
        {
            UpdateRedPointsIfRunning();
        }

        private void OnDelegateMissionStateUpdateNtf(ulong missionInstanceId)
        {
            UpdateRedPointsIfRunning();
        }

        private void UpdateRedPointsIfRunning()
        {
            if (State == TaskState.Running && m_spaceStationUICtrl != null && m_menuPanelUITask != null)
            {
                UpdateMenuFunctionButtonRedPoint();
            }
        }

        private void OnSelfMissionInvateStart(ulong signalInstanceId)
        {
            UpdateRescueButtonInfo();
        }

        private void OnSelfMissionInvateEnd(ulong signalInstanceId)
        {
            UpdateRescueButtonInfo();
        }

        private void OnGuildMemberMissionInvateStart(ulong signalInstanceId, int manualQuestSolarSystemId, uint manualQuestSceneInstanceId)
        {
            UpdateRescueButtonInfo();
        }

        private void OnGuildMemberMissionInvateEnd(ulong signalInstanceId, int manualQuestSolarSystemId, uint manualQuestSceneInstanceId)
        {
            UpdateRescueButtonInfo();
        }

        private void OnAddEmergencySignal(ulong signalInstanceId)
        {
            UpdateRescueButtonInfo();
        }

        private void OnRemoveEmergencySignal()
        {
            UpdateRescueButtonInfo();
        }

        #endregion

        #region chat

        private void OnStarFieldChatNtf(ChatInfo chatInfo)
        {
            AddChatToChatTip(ChatChannel.StarField, chatInfo);
        }

        private void OnSolarSystemChatNtf(ChatInfo chatInfo)
        {
            AddChatToChatTip(ChatChannel.SolarSystem, chatInfo);
        }

        private void OnWisperChatNtf(ChatInfo chatInfo)
        {
            AddChatToChatTip(ChatChannel.Wisper, chatInfo);
        }

        private void OnLocalChatNtf(ChatInfo chatInfo)
        {
            AddChatToChatTip(ChatChannel.Local, chatInfo);
        }

        private void OnTeamChatNtf(ChatInfo chatInfo)
        {
            AddChatToChatTip(ChatChannel.Team, chatInfo);
        }

        private void OnAllianceChatNtf(ChatInfo chatInfo, ChatExtraOutputLocationType extraOutputType)
        {
            AddChatToChatTip(ChatChannel.Alliance, chatInfo);
        }

        private void OnGuildChatNtf(ChatInfo chatInfo, ChatExtraOutputLocationType extraOutputType)
        {
            AddChatToChatTip(ChatChannel.Guild, chatInfo);
        }

        /// <summary>
        /// Queues the message for the chat line; the player's own messages are shown but not
        /// counted as unread.
        /// </summary>
        private void AddChatToChatTip(ChatChannel channel, ChatInfo chatInfo)
        {
            if (chatInfo == null)
            {
                return;
            }
            m_chatListCache.Enqueue(new ChatUIInfo(channel, chatInfo));
            m_currNewMsgCount++;
            if (chatInfo.m_playerInfo == null || chatInfo.m_playerInfo.m_name != PlayerCtx.m_playerName)
            {
                m_unReadChatMsgCountToShow++;
            }
            if (State == TaskState.Running && !m_isApplicationPause && m_spaceStationUICtrl != null)
            {
                UpdateUnReadChatMsgTipInfo();
            }
        }

        #endregion

        #region user guide

        /// <summary>
        /// The station's UI layer camera, which the user guide places its highlight with.
        /// </summary>
        public Camera GetLayerCamera()
        {
            return MainLayer == null ? null : MainLayer.LayerCamera;
        }

        public Vector2 GetHeadQuarterPos43DStation()
        {
            return GetBuildingScreenPos(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.HeadQuarter);
        }

        public Vector2 GetShopPos43DStation()
        {
            return GetBuildingScreenPos(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.Shop);
        }

        public Vector2 GetRankingPos43DStation()
        {
            return GetBuildingScreenPos(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.Ranking);
        }

        /// <summary>
        /// The auction is held in the trading center.
        /// </summary>
        public Vector2 GetAuctionPos43DStation()
        {
            return GetBuildingScreenPos(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType.TradingCenter);
        }

        /// <summary>
        /// Where a building of the 3D station is on the screen; zero while the station scene or
        /// the building is not there.
        /// </summary>
        private Vector2 GetBuildingScreenPos(SpaceStationUI3DSceneObjectDesc.SpaceStatonBuildingType buildingType)
        {
            if (m_spaceStationBGTask == null || m_spaceStationBGTask.GetSpaceStationBuilding(buildingType) == null)
            {
                return Vector2.zero;
            }
            return m_spaceStationBGTask.GetSpaceStateionBuildingScreenPos(buildingType);
        }

        // The user guide presses the station's buttons through these; onEnd gets whether the
        // screen the button opens has started.

        public void ClickMenuPanelButton(Action<bool> onEnd)
        {
            OnMenuFunctionButtonClickImp(onEnd);
        }

        public void ClickShipHangarButton(Action<bool> onEnd)
        {
            OnHangarButtonClickImp(onEnd);
        }

        public void ClickItemStoreButton(Action<bool> onEnd)
        {
            OnItemStoreButtonClick(onEnd);
        }

        public void ClickCrewDormitoryButton(Action<bool> onEnd)
        {
            OnCrewDormitoryButtonClick(onEnd);
        }

        public void ClickMenuPanelActivityButton(Action<bool> onEnd)
        {
            OnActivityButtonClickImp(onEnd);
        }

        public void ClickAvitvityButton(Action<bool> onEnd)
        {
            HideCharacterSimpleInfoPanel();
            OnActivityButtonClickImp(onEnd);
        }

        public void ClickStarMapButton(Action<bool> onEnd)
        {
            OnStarMapButtonClickImp(onEnd);
        }

        public void ClickGuildButton(Action<bool> onEnd)
        {
            OnGuildButtonClickImp(onEnd);
        }

        public void ClickStrikeButton(Action<bool> onEnd)
        {
            OnStrikeButtonClickImp(onEnd);
        }

        public void ClickCharacterInfoPanel(Action<bool> onEnd)
        {
            OnCharacterButtonClickImp(onEnd);
        }

        public void ClickCrackButton(Action<bool> onEnd)
        {
            OnCrackButtonClick(onEnd);
        }

        public void ClickProduceButton(Action<bool> onEnd)
        {
            OnMotherShipPanelBuildingButtonClickImp(onEnd);
        }

        public void ClickTechButton(Action<bool> onEnd)
        {
            OnTechButtonClickImp(onEnd);
        }

        public void ClickTradeButton(Action<bool> onEnd)
        {
            OnTradeButtonClickImp(onEnd);
        }

        /// <summary>
        /// The auction is held in the trading center: opens its NPC list.
        /// </summary>
        public void EnterAuctionUI(Action<bool> onEnd)
        {
            Pause();
            NpcListDialogUITask.ShowNpcListDialog(SpaceStationRoomType.SpaceStationRoomType_TradingCenter,
                m_currIntent, 0, onEnd, CreateSpaceStationBackgroundManager());
        }

        /// <summary>
        /// True once the station is on screen and the popups of its entry flow (station info,
        /// quest completion, quest accept dialog) have all ended.
        /// </summary>
        public bool IsUIShowEnd()
        {
            return State == TaskState.Running
                && m_isStationInfoShowQueueItemCompleted
                && m_isQuestCompleteDialogtQueueItemCompleted
                && m_isQuestAcceptDialogQueueItemCompleted;
        }

        /// <summary>
        /// A quest accept dialog may open over the station only when its entry flow has ended, no
        /// panel is open and no quest waits to be handed in at an NPC.
        /// </summary>
        public bool IsAllowToTriggerQuestAcceptDialog()
        {
            return IsUIShowEnd()
                && !IsAnyUIPanelShow()
                && m_readyForNpcDialogCompleteQuest == null;
        }

        #endregion

        #region buttons and SDK

        private void OnSpaceStationActionButtonClick(UIControllerBase ctrl)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            HideCharacterSimpleInfoPanel();
            OnActivityButtonClickImp(null);
        }

        /// <summary>
        /// The questionnaire opens in the SDK's web view once the server has opened it for the
        /// player.
        /// </summary>
        private void OpenWebInvestigation(UIControllerBase ctrl)
        {
            var netTask = new PlayerQuestionnaireOpenReqNetTask();
            netTask.EventOnStop += (task) =>
            {
                var questionnaireTask = task as PlayerQuestionnaireOpenReqNetTask;
                if (questionnaireTask == null || questionnaireTask.IsNetworkError)
                {
                    return;
                }
                if (questionnaireTask.Result != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(questionnaireTask.Result);
                    return;
                }
                PDSDK.Instance.callWebView(string.Empty, 0, 0, "questionnaire", string.Empty);
            };
            netTask.Start();
        }

        /// <summary>
        /// A questionnaire answered hides its button for the rest of the visit.
        /// </summary>
        private void PDSDK_OnDoQuestionSucceed()
        {
            if (m_spaceStationIntroduceUICtrl != null)
            {
                m_spaceStationIntroduceUICtrl.UpdateInvestigateButtonState(false);
            }
        }

        private void PDSDK_OnDoQuestionFailed()
        {
            Debug.LogWarning("SpaceStationUITask: the questionnaire was not completed");
        }

        #endregion
    }
}

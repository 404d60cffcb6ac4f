/*
 * Reacts to scene, quest and UI notifications for the current solar system by opening and closing
 * sail-report event records and driving on-screen feedback. Entering a scene starts at most one
 * event, chosen by scene type or by the related quest's type. Leaving the scene, a quest ending or
 * a global scene being removed stops events of the matching type, and every start and stop is
 * keyed by m_GDBSolarSystemInfo.Id. Quest completion also adds experience, credit and money gains
 * to the report. The other handlers forward notifications to UI tasks, the camera, layer
 * controllers or the HUD, and m_currentSceneSignalId is reset on each leave.
 */
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class SolarSystemTask
    {

        /// <summary>
        /// Starts the single sail-report event for an entered scene, trying cases in a fixed order:
        /// an infect final battle scene, then a guild action scene, then the type of the scene's
        /// relative quest. A guild action scene whose context list is empty, or whose first entry
        /// has no action config, falls through to the quest lookup. For example, a guild action
        /// scene with an empty list and a story quest starts a StoryQuest event.
        /// </summary>
        protected void RecordSailReportForEnterScene(int sceneConfId,uint sceneInstanceId)
        {
            LogicBlockSailReportClient battleReport = PlayerContext.GetLBSailReport();
            ConfigDataSceneInfo scene = ConfigDataHelper.ConfigDataLoader.
                                            GetConfigDataSceneInfo (sceneConfId);

            // The final-battle event has an empty title. OnLeaveScene and OnGlobalSceneRemoveNtf
            // stop this event type.
            if (scene.SceneType == SceneType.SceneType_InfectFinalBattle)
            {
                battleReport.StartRecordSailReportEvent (m_GDBSolarSystemInfo.Id,
                    SailReportEventType.SailReportEventType_InfectFinalBattle, string.Empty);
                return;
            }

            if (scene.SceneType == SceneType.SceneType_GuildActionScene)
            {
                // Only the first entry of the relative context list is read, as a guild action
                // config id. The event title is that action's name, taken from the default string
                // table.
                List<int> sceneRelateCtxList = PlayerContext.GetLBSpaceScene().GetRelativeCtxParamList();
                if (sceneRelateCtxList != null && sceneRelateCtxList.Count > 0)
                {
                    ConfigDataGuildActionInfo actionInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildActionInfo(
                            sceneRelateCtxList[0]);
                    if (actionInfo != null)
                    {
                        battleReport.StartRecordSailReportEvent(m_GDBSolarSystemInfo.Id,
                            SailReportEventType.SailReportEventType_GuildAction,
                            ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(actionInfo.NameStrKey));
                        return;
                    }
                }
            }

            // With no relative quest, nothing is recorded for this scene.
            LBProcessingQuestBase quest = PlayerContext.GetLBSpaceScene().GetRelativeQuest();
            if (quest == null)
            {
                return;
            }
            QuestType questType = quest.GetConfInfo().QuestType;

            string questTitle = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(quest.GetConfInfo().NameStrKey);
            // Quest types not listed here start no event. RecordSailReportEventOnQuestFinish uses
            // the same type-to-event mapping when it stops the event.
            switch (questType)
            {
                case QuestType.QuestType_Story:
                    battleReport.StartRecordSailReportEvent (m_GDBSolarSystemInfo.Id,
                        SailReportEventType.SailReportEventType_StoryQuest, questTitle);
                    break;
                case QuestType.QuestType_FreeSignal_Engineer:
                case QuestType.QuestType_FreeSignal_Scientist:
                case QuestType.QuestType_FreeSignal_Soldier:
                case QuestType.QuestType_FreeSignal_Explorer:
                    {
                        // No free-signal event is started when this scene instance equals the
                        // invade id held by the sail report. For that instance, OnLeaveScene stops
                        // an Invade event instead.
                        uint invadeId = PlayerContext.GetLBSailReport().GetInvadeId ();
                        if (invadeId != sceneInstanceId)
                        {
                            SailReportEventType eventType = SailReportEventType.SailReportEventType_FreeSignalQuest;
                            // The infect flag of the current solar system picks InfectQuest over
                            // FreeSignalQuest. The finish path repeats the same test, so start and
                            // stop use the same event type as long as the flag has not changed.
                            if (PlayerContext.CurrClientSolarSystem.IsInfect)
                            {
                                eventType = SailReportEventType.SailReportEventType_InfectQuest;
                            }
                            battleReport.StartRecordSailReportEvent (m_GDBSolarSystemInfo.Id,
                                eventType, questTitle);
                        }
                    }
                    break;
                case QuestType.QuestType_ScienceExplore:
                    battleReport.StartRecordSailReportEvent (m_GDBSolarSystemInfo.Id,
                        SailReportEventType.SailReportEventType_ExploreQuest, questTitle);
                    break;
                case QuestType.QuestType_DrivingLicense:
                    battleReport.StartRecordSailReportEvent (m_GDBSolarSystemInfo.Id,
                        SailReportEventType.SailReportEventType_DrivingLicense, questTitle);
                    break;
            }
        }

        /// <summary>
        /// Stops the records tied to the scene being left. An Invade event is stopped when the
        /// scene instance matches a nonzero invade id, or when the current scene's signal id
        /// matches a nonzero report signal id. The nonzero checks keep two zero ids from matching.
        /// For example, invadeId 0 and sceneInstanceId 0 stop nothing. Quest events are not stopped
        /// here; they end through the quest notifications.
        /// </summary>
        protected void OnLeaveScene (int sceneConfId, uint sceneInstanceId)
        {
            LogicBlockSailReportClient battleReport = PlayerContext.GetLBSailReport();

            uint invadeId = PlayerContext.GetLBSailReport().GetInvadeId();
            int signalId  = PlayerContext.GetLBSailReport().GetSignalId();
            if ((invadeId == sceneInstanceId && invadeId != 0) ||
                (m_currentSceneSignalId == signalId && m_currentSceneSignalId != 0))
            {
                battleReport.StopRecordSailReportEvent (m_GDBSolarSystemInfo.Id, 
                    SailReportEventType.SailReportEventType_Invade, false);
                // The invade id is cleared once its event is stopped, so a later scene with the
                // same instance id does not stop it again.
                PlayerContext.GetLBSailReport().ClearInvadeId();
            }

            // Final-battle and guild-action events are stopped by scene type alone, always with
            // false as the third argument.
            ConfigDataSceneInfo scene = ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneInfo (sceneConfId);
            if (scene.SceneType == SceneType.SceneType_InfectFinalBattle)
            {
                battleReport.StopRecordSailReportEvent (m_GDBSolarSystemInfo.Id, 
                    SailReportEventType.SailReportEventType_InfectFinalBattle, false);
            }
            if (scene.SceneType == SceneType.SceneType_GuildActionScene)
            {
                battleReport.StopRecordSailReportEvent (m_GDBSolarSystemInfo.Id,
                    SailReportEventType.SailReportEventType_GuildAction, false);
            }
            // Resetting to zero means the signal-id branch cannot match on the next leave until
            // the field is set again.
            m_currentSceneSignalId = 0;
        }

        /// <summary>
        /// Refreshes character info, then handles each reward in list order. Item and bind-item
        /// kinds, grand-faction ones included, are skipped entirely: nothing is tallied or shown
        /// for them. Experience adds P1. Currency uses P1 as the kind (1 adds credit, 2 adds money)
        /// and P2 as the amount. For example, Currency with P1=2 and P2=500 calls
        /// AddSailGainMoney(500) and then shows its text. The quest's event is finally stopped as a
        /// success.
        /// </summary>
        protected void OnQuestCompleted(int result, int questConfigId, List<QuestRewardInfo> rewardList,
                                        bool disableReturnNotice)
        {
            if (m_solarSystemUITask != null)
            {
                m_solarSystemUITask.UpdateCharacterInfo();
            }
            LogicBlockSailReportClient battleReport = PlayerContext.GetLBSailReport();
            foreach (QuestRewardInfo reward in rewardList)
            {
                if (reward.RewardType == QuestRewardType.QuestRewardType_Item ||
                    reward.RewardType == QuestRewardType.QuestRewardType_BindItem ||
                    reward.RewardType == QuestRewardType.QuestRewardType_GrandFactionItem ||
                    reward.RewardType == QuestRewardType.QuestRewardType_GrandFactionBindItem)
                {
                    continue;
                }
                if (reward.RewardType == QuestRewardType.QuestRewardType_Exp)
                {
                     battleReport.AddSailGainExp(reward.P1);
                }
                if (reward.RewardType == QuestRewardType.QuestRewardType_Currency &&
                    reward.P1 == 1)
                {
                    battleReport.AddSailGainCredit(reward.P2);
                }
                if (reward.RewardType == QuestRewardType.QuestRewardType_Currency &&
                    reward.P1 == 2)
                {
                    battleReport.AddSailGainMoney(reward.P2);
                }

                string str = QuestUIHelper.GetRewardStringWithInfo(reward);
                // Experience is tallied but never shown. Other non-item rewards with non-empty
                // text are posted to system chat and shown as a tip.
                if (!string.IsNullOrEmpty(str) && reward.RewardType != QuestRewardType.QuestRewardType_Exp)
                {
                    ChatUIHelper.AddMsgToChat(str, ChatChannel.Sys);
                    TipWindowUITask.ShowTipWindow(str);
                }
            }

            RecordSailReportEventOnQuestFinish(questConfigId, true);
        }

        /// <summary>
        /// A failure notification ends the quest's event as unsuccessful, just as a cancel does.
        /// </summary>
        protected void OnQuestFailNtf(int questConfigId)
        {
            RecordSailReportEventOnQuestFinish(questConfigId, false);
        }

        /// <summary>
        /// The cancel result code is not checked. Every cancel acknowledgement stops the event as
        /// unsuccessful.
        /// </summary>
        protected void OnQuestCancelAck(int res, int questConfigId)
        {
             RecordSailReportEventOnQuestFinish(questConfigId, false);
        }

        /// <summary>
        /// Stops the event that RecordSailReportForEnterScene started for this quest type. The
        /// third argument is !success, so a failed or cancelled quest passes true and a completed
        /// one passes false. An unknown config id returns silently, and quest types outside the
        /// four groups stop nothing.
        /// </summary>
        protected void RecordSailReportEventOnQuestFinish(int questConfigId, bool success)
        {
            LogicBlockSailReportClient battleReport = PlayerContext.GetLBSailReport();
            ConfigDataQuestInfo quest = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(questConfigId);
            if (quest == null)
            {
                return;
            }

            switch (quest.QuestType)
            {
                case QuestType.QuestType_Story:
                    battleReport.StopRecordSailReportEvent (m_GDBSolarSystemInfo.Id, 
                        SailReportEventType.SailReportEventType_StoryQuest, !success);
                    break;
                case QuestType.QuestType_FreeSignal_Engineer:
                case QuestType.QuestType_FreeSignal_Scientist:
                case QuestType.QuestType_FreeSignal_Soldier:
                case QuestType.QuestType_FreeSignal_Explorer:
                {
                    SailReportEventType eventType = SailReportEventType.SailReportEventType_FreeSignalQuest;
                    if (PlayerContext.CurrClientSolarSystem.IsInfect)
                    {
                        eventType = SailReportEventType.SailReportEventType_InfectQuest;
                    }
                    battleReport.StopRecordSailReportEvent (m_GDBSolarSystemInfo.Id, 
                        eventType, !success);
                }
                break;
                case QuestType.QuestType_ScienceExplore:
                    battleReport.StopRecordSailReportEvent (m_GDBSolarSystemInfo.Id, 
                        SailReportEventType.SailReportEventType_ExploreQuest, !success);
                    break;
                case QuestType.QuestType_DrivingLicense:
                    battleReport.StopRecordSailReportEvent (m_GDBSolarSystemInfo.Id, 
                        SailReportEventType.SailReportEventType_DrivingLicense, !success);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A nonzero result shows an error tip, and a zero npcId is logged; neither queues
        /// anything. Otherwise a UI action is registered at the in-space NPC dialog priority, and
        /// its start check always passes. The action ends on each path: at once if the solar-system
        /// UI reset fails, or when the dialog task ends.
        /// </summary>
        protected void OnNpcDialogStartNtf(int result, int npcId, NpcDialogInfo dlgInfo)
        {
            if (result != 0)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(result, true);
                return; 
            }

            if (npcId == 0)
            {
                Debug.LogError("OnNpcDialogStartNtf error: npcId == 0");
                return;
            }

            UIManager.UIActionQueueItem uiActionItem = new UIManager.UIActionQueueItem
            {
                m_priority = UIActionQueueItemPriority.InSpaceNpcDialogPriorty,
                m_name = "InSpaceNpcDialog",
                m_blockGlobalUIInputForWaiting = true,
                m_ignoreBlockGlobalUIInputForWaitingInProcessing = true,
                m_cbCanStart = ()=>
                {
                    return true;
                },
            };
            // The start callback is assigned after construction because it captures uiActionItem
            // to call OnEnd. A local variable cannot be referenced inside its own initializer.
            uiActionItem.m_cbOnStart = () =>
                {
                    SolarSystemUITask.ResetSolarSystemUITaskToNormalState(delegate (bool res)
                    {
                        if (!res)
                        {
                            uiActionItem.OnEnd();
                            return;
                        }
                        // The solar-system UI is hidden and auto-hide is paused under the key
                        // "NpcTalkerDialog". The dialog's end callback resumes it with the same
                        // key, so the two keys must stay identical.
                        m_solarSystemUITask.SetVisible(false, false);
                        AutoHideUI(false);
                        PauseAutoHide("NpcTalkerDialog");
                        NpcDNId npcDNId = new NpcDNId(0, 0, npcId, false);
                        NpcTalkerDialogUITask.StartNpcTalkerDialog(m_solarSystemUITask.CurrentIntent,
                            npcDNId, dlgInfo, delegate (Task task)
                            {
                                ResumeAutoHide("NpcTalkerDialog");
                                uiActionItem.OnEnd();
                            }, false, true
                        );
                    });
                };
            uiActionItem.m_cbOnEnd = () =>
                {
                };
            UIManager.Instance.RegisterUIAction(uiActionItem);
        }

        protected void OnSceneFadeInNtf()
        {
            ScreenFadeInOutUITask.StartFadeIn(false, null, true, false);
        }

        protected void OnSceneFadeOutNtf()
        {
            ScreenFadeInOutUITask.StartFadeOut(false, null, true, false);
        }

        /// <summary>
        /// Only the Quest and Nature reasons have tip text. Any other value shows no tip, but the
        /// forbid-jump voice line plays in every case.
        /// </summary>
        protected void OnSceneJumpForbiddenNtf(int forbiddenType)
        {
            SceneJumpForbiddenType type = (SceneJumpForbiddenType)forbiddenType;
            string msg = string.Empty;
            switch (type)
            {
                case SceneJumpForbiddenType.Quest:
                    msg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.
                    StringTableId_SceneJumpForbiddenType_Quest);
                    break;
                case SceneJumpForbiddenType.Nature:
                    msg = StringFormatUtil.GetStringInStringTableWithId(StringTableId.
                    StringTableId_SceneJumpForbiddenType_Nature);
                    break;
                default:
                    break;
            }
            if (!string.IsNullOrEmpty(msg))
            {
                TipWindowUITask.ShowTipWindow(msg);
            }
            PlayLogicalSoundUtil.PlaySpeech(LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_ForbidJump, 1);
        }

        protected void OnSceneLeaveRequestNtf(uint solarSystemTime, int leaveReason, bool isForceLeave)
        {
            // Both values are unsigned, so if the current time has already passed solarSystemTime
            // the remaining time is taken as zero. The result
            // is divided by 1000 below, so e.g. 15000 remaining gives 15 seconds.
            uint currTime = ((ILBSpaceContext)PlayerContext.CurrClientSolarSystem).GetCurrTime();
            uint leftTime = solarSystemTime > currTime ? solarSystemTime - currTime : 0;
            // Unknown reasons leave the command text empty; it is still passed to the leave UI.
            SceneLeaveRequestReason reason = (SceneLeaveRequestReason)leaveReason;
            string command = string.Empty;
            switch (reason)
            {
                case SceneLeaveRequestReason.QuestFail:
                    command = StringFormatUtil.GetStringInStringTableWithId(StringTableId
                            .StringTableId_SceneLeaveReason_QuestFail);
                    break;
                case SceneLeaveRequestReason.Shuodown:
                    command = StringFormatUtil.GetStringInStringTableWithId(StringTableId
                            .StringTableId_SceneLeaveReason_SceneShutDown);
                    break;
                default:
                    break;
            }
            // When the leave is not forced, OnSceneLeaveNotifyComfirm is subscribed to the confirm
            // event. A forced leave subscribes no handler.
            SceneLeaveNotfiyUITask task = SceneLeaveNotfiyUITask.StartSceneLeaveNotfiyUITask(leftTime / 1000f, command, isForceLeave);
            if (!isForceLeave)
            {
                task.EventOnLeaveSceneConfirm += OnSceneLeaveNotifyComfirm;
            }
        }

        /// <summary>
        /// Finds the celestial object by its GDB id (cast from uint to int), then finds its
        /// controller in the celestial layer by the object's ObjId. If either is missing, the error
        /// is logged and nothing plays. The ship controller can be null when the id is absent or
        /// the object is not a SpaceShipController, and it is passed on unchanged. Controllers
        /// other than the two tested types get no effect.
        /// </summary>
        protected void OnCelestialAnimEffectNtf(uint gdbId, uint shipObjId, int effectType)
        {
            ClientSpaceObject clientCelestialObj = PlayerContext.CurrClientSolarSystem.
                GetClientCelestialObjectByGDBSolarSystemObjectId((int)gdbId);
            if (clientCelestialObj == null)
            {
                Debug.LogError("OnCelestialAnimEffectNtf error: celestialObj == null");
                return;
            }

            SpaceObjectControllerBase celestialSpaceObject = m_celestialLayerCtrl.GetSpaceObjectById(clientCelestialObj.ObjId);
            if (celestialSpaceObject == null)
            {
                Debug.LogError("OnCelestialAnimEffectNtf error: celestialSpaceObject == null");
                return;
            }

            SpaceShipController shipController = 
                m_shipLayerCtrl.GetSpaceObjectById(shipObjId) as SpaceShipController;

            if (celestialSpaceObject is PlanetController)
            {
                StartPlanetEffect(celestialSpaceObject as PlanetController, shipController, effectType);
            }
            else if (celestialSpaceObject is PlanetLikeBuildingController)
            {
                StartPlanetLikeBuildingEffect(celestialSpaceObject as PlanetLikeBuildingController, shipController,effectType);
            }
        }

        protected void OnInSpaceBackgroundRoomOpenNtf(int roomId)
        {
            SpaceInDoorRoomUITask.StartSpaceInDoorRoomUITask(roomId);
        }

        protected void OnInSpaceBackgroundRoomCloseNtf()
        {
            // The room UI task is looked up by name. If no task is found, nothing happens.
            UITaskBase task = UIManager.Instance.FindUITaskWithName("SpaceInDoorRoomUITask", true);
            if (task != null)
            {
                task.Stop();
            }
        }

        /// <summary>
        /// Chooses the camera target: the star when lookAtStar is set, otherwise the object with
        /// lookAtTargetObjId. If the target is missing, the error is logged and the camera is not
        /// changed; the log prints lookAtTargetObjId even when the star lookup failed. The camera
        /// is retargeted only in the Normal watch state.
        /// </summary>
        private void OnSceneCameraControlNtf(uint lookAtTargetObjId, bool lookAtStar)
        {
            ClientSpaceObject lookAtSpaceObj = null;
            if (lookAtStar)
            {
                lookAtSpaceObj = PlayerContext.CurrClientSolarSystem.GetStarObject();
            }
            else
            {
                lookAtSpaceObj = PlayerContext.CurrClientSolarSystem.
                            GetObjectByObjId<ClientSpaceObject>(lookAtTargetObjId);
            }
            if (lookAtSpaceObj == null)
            {
                Debug.LogError(string.Format("OnSceneCameraControlNtf error: can't find obj with id {0}",
                    lookAtTargetObjId));
                return;
            }
            if (m_currWatchState == SolarSystemShipCameraWatchState.Normal)
            {
                // The id traced is that of the object found above, so the star's own id is used
                // when lookAtStar is true.
                SetCameraTraceTargetImp(lookAtSpaceObj.GetInstanceType(), lookAtSpaceObj.ObjId, true);
            }
        }

        private void OnSceneScreenEffectEnd(SceneScreenEffectType effectType)
        {
            SceneScreenEffectUITask.StopSceneScreenEffect(effectType);
        }

        private void OnSceneScreenEffectStart(SceneScreenEffectType effectType)
        {
            SceneScreenEffectUITask.StartSceneScreenEffect(effectType);
        }

        private void OnSolarSystemInfectNtf(bool isInfect)
        {
            // The infect image effect is applied only when the celestial layer controller exists.
            if (m_celestialLayerCtrl != null)
            {
                m_celestialLayerCtrl.EnableInfectImageEffect(isInfect);
            }
        }

        /// <summary>
        /// A null notification does nothing. If the removed scene is the one the player is in and
        /// it is an infect final battle, that event is stopped here as well as by OnLeaveScene. The
        /// HUD target tag is removed for any removed scene, whether or not it is the current one.
        /// </summary>
        private void OnGlobalSceneRemoveNtf(GlobalSceneInfo? removeScene)
        {
            if (!removeScene.HasValue) return;
            LogicBlockSpaceSceneClient spaceSceneCtx = PlayerContext.GetLBSpaceScene();
            var spaceSceneId = spaceSceneCtx.GetSpaceSceneInstanceId();
            var removedSceneId = removeScene.Value.m_sceneInstanceId;
            if (spaceSceneId == removedSceneId)
            {
                var spaceSceneConf = spaceSceneCtx.GetSpaceSceneConfInfo();
                if (spaceSceneConf.SceneType == SceneType.SceneType_InfectFinalBattle)
                {
                    LogicBlockSailReportClient battleReport = PlayerContext.GetLBSailReport();
                    battleReport.StopRecordSailReportEvent (m_GDBSolarSystemInfo.Id, 
                        SailReportEventType.SailReportEventType_InfectFinalBattle, false);
                }
            }

            m_hudLayerCtrl.RemoveTGlobalSceneargetTag(removeScene.Value.m_sceneInstanceId);
        }

        private void OnSpaceSceneExtraDataNtf(SpaceSceneExtraDataNtf ntf)
        {
            // Each building status in the notification is pushed to the queue in list order.
            foreach (var item in ntf.BuildingList)
            {
                PushGuildBuildingStatusToQueueList(item);
            }
        }

        protected void OnShipDisplayStateChanged(bool isVisible)
        {
            // The bare test uses the implicit bool conversion of UnityEngine.Object, which is
            // false for null and for destroyed objects.
            if (m_shipLayerCtrl)
            {
                m_shipLayerCtrl.SetAllShipDisplayActive(isVisible);
            }
        }

        protected void OnSpaceEffectDisplayStateChanged(bool isVisible)
        {
        }

        protected void OnShadowDisplayStateChanged(bool isVisible)
        {
        }

        protected void OnDamageTextDisplayStateChanged(bool isVisible)
        {
        }

        /// <summary>
        /// Reads the graphic quality level from the user settings in the player context and applies
        /// it to the ship camera's layer masks. Nothing is applied when the ship layer controller
        /// is absent.
        /// </summary>
        protected void OnGraphicQualityLevelChanged()
        {
            LogicBlockUserSettingClient.GraphicQualityLevel level = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBUserSetting().GetGraphicQualityLevel();
            if (m_shipLayerCtrl != null)
            {
                m_shipLayerCtrl.m_shipCameraOperationCtrl.SetCameraLayerMaskStateByGraphicQualityLevel(level);
            }
        }

        /// <summary>
        /// Runs the fire-control-to-AI state change with (false, true) before each navigation
        /// request is sent.
        /// </summary>
        protected void OnBeforeSendNagigationReq()
        {
            OnFireCtrlDelegateToAIStateChangeImp(false, true);
        }       

        /// <summary>
        /// Stops and drops any running scene animation, then starts a fade-out whose first argument
        /// records whether an animation was stopped. The network client is then blocked. After 60
        /// ticks of ExecAfterTicks it is unblocked and this task is stopped. If the player context
        /// is not a ProjectXPlayerContext, the fade still starts but neither the block nor the Stop
        /// happens.
        /// </summary>
        protected void OnReplaceShipPrepareNtf()
        {
            Debug.Log("SolarSystemTask::OnReplaceShipPrepareNtf");

            //销毁剧情动画
            bool aliveSceneAnimDisToDestroy = false;
            if (m_currSceneAnimation != null)
            {
                m_currSceneAnimation.Stop();
                m_currSceneAnimation = null;
                aliveSceneAnimDisToDestroy = true;
            }

            ScreenFadeInOutUITask fadeInOutTask = ScreenFadeInOutUITask.StartFadeOut(aliveSceneAnimDisToDestroy,
                null, true, false);
            ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (ctx != null)
            {
                ctx.BlockNetworkClient(true);

                ExecAfterTicks(() =>
                {
                    ctx.BlockNetworkClient(false);
                    Stop();
                },
                60ul);
            }
        }

        /// <summary>
        /// The ready flag is set before the resource check. OnLoadAllResCompleted runs from here
        /// only when IsLoadAllResCompleted reports the default pipe context as loaded at this
        /// moment.
        /// </summary>
        protected void OnLoadAllResCompletedInSolarSystemUITask()
        {
            m_isSolarSystemUITaskReadyToShow = true;
            if (IsLoadAllResCompleted(m_pipeCtxDefault))
            {
                OnLoadAllResCompleted(m_pipeCtxDefault);
            }
        }
    }
}

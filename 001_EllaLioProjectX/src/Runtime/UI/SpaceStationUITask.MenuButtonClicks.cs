/*
 * Handles the space station screen's button clicks, player-list clicks and the small player info
 * panel. Most handlers pause this task, and often the background task in m_spaceStationBGTask,
 * then start another UI task built on m_currIntent. Some handlers pause at once. Others pause only
 * when the started task's callback reports true, so a failed start leaves the station running.
 * Some paths send a network request first and open the next screen only when it succeeds.
 * m_charSimpleInfoUITask holds the player info panel between a list click and a later hide.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common.Client;
using UnityEngine.Profiling;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI {
    public partial class SpaceStationUITask : UITaskBase, CommonStrikeUtil.IStrikeSrcUITask
    {
        /// <summary>
        /// Pauses before starting the settings task; a null return from the start call is only
        /// logged, with no resume.
        /// </summary>
        private void OnSettingButtonClick()
        {
            this.Pause();
            UserSettingUITask task = UserSettingUITask.StartUserSettingUITask(m_currIntent,true);
            if (task == null)
            {
                Debug.LogError("UserSettingUITask::OnSettingButtonClick Start UserSettingUITask Fail !");
            }
        }

        private void OnTradeButtonClick()
        {
            this.OnTradeButtonClickImp(null);
        }
        /// <summary>
        /// Shared by the button and by callers that want completion: onEnd goes to the trade task
        /// unchanged, together with a new background manager from
        /// CreateSpaceStationBackgroundManager.
        /// </summary>
        private void OnTradeButtonClickImp(Action<bool> onEnd = null)
        {
            this.Pause();
            TradeEntryPanelUITask.StartTradeEntryPanelUITask(m_currIntent,null,onEnd,false,this.CreateSpaceStationBackgroundManager());
        }

        private void OnRelationButtonClick()
        {
            // Pausing waits for the callback here: the station pauses only when the diplomacy task
            // reports true, so a false result leaves it running and clickable.
            DiplomacyManagementUITask.StartPersonalDiplomacyUITaskWithPrepare(m_currIntent, "Friend",(bool res)=>
            {
                if (res)
                {
                    Pause();
                }
            });
        }

        private void OnViewModeButtonClick()
        {
            Debug.Log("ViewMode button clicked!");
        }

        private void OnTechButtonClick()
        {
            Debug.Log("OnTechButtonClick");
            this.OnTechButtonClickImp(null);
        }
        /// <summary>
        /// Same shape as the trade path: pause first, then hand onEnd and a new background manager
        /// to the tech task, with 0 as its second argument.
        /// </summary>
        private void OnTechButtonClickImp(Action<bool> onEnd = null)
        {
            this.Pause();
            TechUpgradeManageUITask.StartTechUpgradeManageUITask(m_currIntent,0,onEnd,this.CreateSpaceStationBackgroundManager());
        }


        private void OnCrewDormitoryButtonClick()
        {
            this.OnCrewDormitoryButtonClick(null);
        }
        /// <summary>
        /// The overload with onEnd lets callers learn the outcome; with no captains hired,
        /// onEnd(false) is the only signal they get.
        /// </summary>
        private void OnCrewDormitoryButtonClick(Action<bool> onEnd)
        {
            Debug.Log("OnCrewDormitoryButtonClick");
            // An empty captain list stops here before any pause. A tip is shown only if the config
            // loader casts to ClientConfigDataLoader, but onEnd(false) runs either way.
            if (PlayerCtx.GetLBHiredCaptainManagement().GetCaptainList().Count == 0)
            {
                    var clientConfigDataLoader =
                        GameManager.Instance.ConfigDataLoader as ClientConfigDataLoader;
                    if (clientConfigDataLoader != null)
                    {
                        string textInfo = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(
                            clientConfigDataLoader.GetConfigDataStringTable(StringTableId.StringTableId_NoCptAddable).ValueStrKey);
                        TipWindowUITask.ShowTipWindow(textInfo);
                    }
                    if (onEnd != null)
                    {
                    onEnd(false);
                }
                return;
            }
            // Both this task and the background task are paused before the captain screen starts,
            // unlike the trade and tech paths, which pause only this task.
            this.Pause();
            if (this.m_spaceStationBGTask != null)
            {
                m_spaceStationBGTask.Pause();
            }
            UIIntent currentIntent = this.m_currIntent;
            Action<bool> action = onEnd;
            CaptainManagerUITask task = CaptainManagerUITask.StartReturnableCaptainManagerUITask(currentIntent, null, action);
        }

        private void OnItemStoreButtonClick()
        {
            this.OnItemStoreButtonClick(null);
        }
        /// <summary>
        /// Builds the intent by hand instead of using a helper. ParamKey_RefreshItemList is set to
        /// true and a new background manager rides along under the "BackgroundManager" key.
        /// </summary>
        private void OnItemStoreButtonClick(Action<bool> onEnd)
        {
            Debug.Log("OnItemStoreButtonClick");
            this.Pause();
            UIIntentReturnable intent = new UIIntentReturnable(this.m_currIntent, "ItemStoreUITask");
            intent.SetParam(ItemStoreUITask.ParamKey_RefreshItemList, true);
            intent.SetParam("BackgroundManager", this.CreateSpaceStationBackgroundManager());

            // onEnd is the last argument, so the item store reports its own start result; a null
            // task is logged but onEnd is not called from here.
            UITaskBase task = UIManager.Instance.StartUITask(intent, true,false, null, onEnd);
            if (task == null)
            {
                Debug.Log("ItemStoreUITask start fail");
            }
        }

        private void OnHangarButtonClick()
        {
            Debug.Log("OnHangarButtonClick");
            this.OnHangarButtonClickImp(null);
        }
        private void OnHangarButtonClickImp(Action<bool> onEnd)
        {
            this.Pause();
            if (m_spaceStationBGTask != null)
            {
                m_spaceStationBGTask.Pause();
            }
            // Opens the hangar in ShipListOverviewMode with a full refresh. Marks the source as
            // the space station and passes -1 as the selected hangar ship index.
            UIIntentReturnable intent = new UIIntentReturnable(this.m_currIntent, "ShipHangarUITask", ShipHangarUITask.ShipListOverviewMode);
            intent.SetParam(ShipHangarUITask.ParamKey_ShipListRefreshMode, ShipHangarUITask.ShipListRefreshMode_RefreshAll);
            intent.SetParam(ShipHangarUITask.ParamKey_ComingSource, ShipHangarUITask.ComingSourceType.SpaceStation);
            intent.SetParam(ShipHangarUITask.ParamKey_SelectHangarShipIndex, -1);

            UITaskBase task = UIManager.Instance.StartUITask(intent, true, false, null, onEnd);
            if (task == null)
            {
                Debug.LogError("ShipHangarUITask start fail");
            }
        }

        private void OnCrackButtonClick()
        {
            OnCrackButtonClick(null);
        }

        /// <summary>
        /// Pauses this task and the background task before starting the crack task; onEnd goes
        /// straight to StartCrackUITask.
        /// </summary>
        private void OnCrackButtonClick(Action<bool> onEnd)
        {
            Debug.Log("OnCrackButtonClick");

            this.Pause();
            if (m_spaceStationBGTask != null)
            {
                m_spaceStationBGTask.Pause();
            }
			UITaskBase task = CrackManagerUITask.StartCrackUITask(m_currIntent, onEnd);
            if (task == null)
            {
                Debug.Log("CrackUITask start fail");
            }
        }

        /// <summary>
        /// Pauses unconditionally, sets "ParamKeyResetTask" to true and ignores the start result,
        /// so there is no callback or log on failure.
        /// </summary>
        private void OnDevelopmentButtonClick()
        {
            this.Pause();
            if (this.m_spaceStationBGTask != null)
            {
                m_spaceStationBGTask.Pause();
            }
            UIIntentReturnable intent = new UIIntentReturnable(this.m_currIntent, "DevelopmentManagerUITask");
            intent.SetParam("ParamKeyResetTask",true);
            UIManager.Instance.StartUITask(intent, true, false, null, null);
        }

        private void OnGuildStoreButtonClick()
        {
            // As with diplomacy, the station pauses only when the guild store callback reports
            // true.
            GuildStoreUITask.StartGuildStoreUITask(m_currIntent, (bool res)=>
            {
                if (res)
                {
                    Pause();
                }
                
            });
        }
        private void OnStarMapForGuildButtonClick()
        {
            // On a true result the background task is paused before this task, the same order used
            // by the crack and hangar paths.
            StarMapManagerUITask.StartStarMapForGuildUITask(m_currIntent, 0, true, StarMapForGuildUITask.SubTaskPanel.None, (bool res) =>
            {
                if (res)
                {
                    if (m_spaceStationBGTask != null)
                    {
                        m_spaceStationBGTask.Pause();
                    }
                    Pause();
                }
            });
        }
        private void OnProduceForGuildButtonClick()
        {
            // A guild id of 0 ends the click silently; the produce task is only started for
            // players whose guild id is non-zero.
            if (PlayerCtx.GetLBGuild().GetGuildId()!=0)
            {
                GuildProduceUITask.StartGuildProduceUITaskWithPrepare(m_currIntent,(bool result) =>
                {
                    if (result)
                    {
                        if (m_spaceStationBGTask != null)
                        {
                            m_spaceStationBGTask.Pause();
                        }
                        Pause();
                    }
                },0);
            }
        }

        private void OnGuildWarDamageButtonClick()
        {
            // Uses CurrentIntent rather than m_currIntent; the pause again depends on a true
            // callback result.
            GuildCompensationUITask.StartTask(CurrentIntent, res =>
            {
                if (res)
                {
                    Pause();
                }
            });
        }

        private void OnGuildFlagShipManagementButtonClick()
        {
            // Either flagship manage or flagship drive permission is enough; with neither, the
            // click does nothing and shows no message.
            if (!(PlayerCtx.GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_FlagShipManage)||
                PlayerCtx.GetLBGuild().CheckGuildPermission(GuildPermission.GuildPermission_FlagShipDrive)))
            {
                return;
            }
            GuildFlagShipHangarUITask.StartGuildFlagShipHangarUITask(m_currIntent, 0, (res) =>
              {
                  if (res)
                  {
                      if (m_spaceStationBGTask != null)
                      {
                          m_spaceStationBGTask.Pause();
                      }
                      Pause();
                  }
              });
        }

        private void OnGuildPurchaseButtonClick()
        {
            GuildPurchaseUITask.StartTask(CurrentIntent, res =>
            {
                if (res)
                {
                    Pause();
                }
            });
        }

        private void OnGuildFlagShipOptLogButtonClick()
        {
            var logicBlockGuildClient = PlayerCtx.GetLBGuild();
            List<GuildFlagShipOptLogInfo> guildFlagShipOptLogInfoList = logicBlockGuildClient.GetGuildFlagShipOptLogInfoList();
            // Uses the first cached log entry's m_seqId, or 0 when the list is null or empty. For
            // example, a cached list whose first entry has m_seqId 57 sends 57, and a fresh player
            // with no entries sends 0.
            uint seqId = guildFlagShipOptLogInfoList == null || guildFlagShipOptLogInfoList.Count == 0 ? 0 :
                guildFlagShipOptLogInfoList[0].m_seqId;
            var task = new GuildFlagShipOptLogUITask.GuildFlagShipOptLogInfoReqNetWorkTask(seqId);
            // The handler runs when the request task stops. A network error returns silently; a
            // non-OK result shows its error code in a tip window.
            task.EventOnStop += (returnTask) =>
            {
                var guildFlagShipOptLogInfoNetTask =
                    returnTask as GuildFlagShipOptLogUITask.GuildFlagShipOptLogInfoReqNetWorkTask;

                if (guildFlagShipOptLogInfoNetTask == null ||
                   guildFlagShipOptLogInfoNetTask.IsNetworkError)
                {
                    return;
                }

                if (guildFlagShipOptLogInfoNetTask.Result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(guildFlagShipOptLogInfoNetTask.Result);
                    return;
                }

                var guildClient = PlayerCtx.GetLBGuild();
                    // The cached list is read again after the request, so the emptiness check sees
                    // what the response left behind, not the list read before the request.
                    List<GuildFlagShipOptLogInfo> optLogList = guildClient.GetGuildFlagShipOptLogInfoList();
                // An empty list after a successful request shows GuildFlagshipLogNull instead of
                // opening an empty log screen.
                if (optLogList.Count == 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode((int)ErrorCodes.GuildFlagshipLogNull, false);
                    return;
                }
                GuildFlagShipOptLogUITask.StartGuildFlagShipOptLogUITask();
            };
            task.Start();
        }
        #region 角色简略信息

        /// <summary>
        /// Hides only when the panel task exists and is Running; a paused or stopped task is left
        /// alone.
        /// </summary>
        private void HideCharacterSimpleInfoPanel()
        {
            if (m_charSimpleInfoUITask != null && m_charSimpleInfoUITask.State == Task.TaskState.Running)
            {
                m_charSimpleInfoUITask.HideCharSimpleInfoPanel(null);
            }
        }

        private void RegisterCharacterSimpleInfoEvent(CharacterSimpleInfoUITask task)
        {
            if (task != null)
            {
                // The reset call runs before the += subscriptions each time a panel is shown,
                // because each player-list click registers the returned task again.
                task.UnRegisterOutSideBindUIEvent();
                task.EventOnCharacterDetailButtonClick += CharSimpleTask_CharacterDetailButtonClick;
                task.EventOnSendChatMsgButtonClick += CharSimpleTask_ChatButtonClick;
                task.EventOnSendMailButtonClick += CharSimpleTask_SendMailButtonClick;
                task.EventOnTeamInviteButtonClick += CharSimpleTask_TeamInviteButtonClick;
                task.EventOnPanelClose += CharSimpleTask_OnPanelClose;
            }
        }

        private void CharSimpleTask_CharacterDetailButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            // The player is recognised as themselves by name alone. Their own page opens at once
            // with a background manager; anyone else's page needs an observe request first.
            if (PlayerCtx.m_playerName == playerInfo.Name)
            {
                Pause();
                UIIntentReturnable intent = new UIIntentReturnable(m_currIntent, "CharacterInfoUITask", "CharacterUITaskMode_Self");
                intent.SetParam("BackgroundManager", this.CreateSpaceStationBackgroundManager());
                UIManager.Instance.StartUITask(intent, true);
            }
            else
            {
                var gameUserId = playerInfo.PlayerGameUserId;
                var task = new CharactorObserveReqNetTas(gameUserId);
                task.EventOnStop += (returnTask) =>
                {
                    var charactorObserverNetTask = returnTask as CharactorObserveReqNetTas;

                    if (charactorObserverNetTask == null || charactorObserverNetTask.IsNetworkError)
                    {
                        return;
                    }

                    // This task pauses only after an OK reply, so a failed lookup leaves the
                    // station active and shows the error code in a tip.
                    int result = charactorObserverNetTask.m_ackResult;
                    if (result == (int)ErrorCodes.OK)
                    {
                        Pause();
                        var charactorObserverAckInfo = charactorObserverNetTask.m_charactorObserverAckInfo;

                        var intent = new UIIntentReturnable(m_currIntent, "CharacterInfoUITask", "CharacterUITaskMode_AnotherPlayer");
                        intent.SetParam(CharacterInfoUITask.AnotherPlayerInfoParamName, charactorObserverAckInfo);
                        UIManager.Instance.StartUITask(intent, true);
                    }
                    else
                    {
                        TipWindowUITask.ShowTipWindowWithErrorCode(result);
                        Debug.LogError("SpaceStation::CharSimpleTask_CharacterDetailButtonClick CharactorObserveReqNetTas Fail: result " + result);
                    }
                };
                task.Start();
            }
        }

        private void CharSimpleTask_ChatButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            this.m_currPanelState = PanelState.Normal;//很快会进入脚本不对应的ChatTask，所以预先恢复状态
            m_unReadChatMsgCountToShow = 0;

            Pause();
            // No network request here: a reply object is filled locally with only the target's
            // user id and name, which is enough to open a whisper channel to them.
            CharactorObserverAck charactorObserverAckInfo = new CharactorObserverAck();
            charactorObserverAckInfo.DestGameUserId = playerInfo.PlayerGameUserId;
            charactorObserverAckInfo.CharacterName = playerInfo.Name;
            ChatChannel channel = ChatChannel.Wisper;
            var intent = this.m_currIntent;
            var charactorInfo = charactorObserverAckInfo;
            // Passing false and a new background manager; the returned chat task is not checked.
            var task = ChatUITask.StartChatUITaskToEnterAppointChatChannel(channel, intent, charactorInfo, false, this.CreateSpaceStationBackgroundManager());
        }

        private void CharSimpleTask_SendMailButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            Pause();
            MailUITask.StartTask(m_currIntent, MailUITask.Mode.SendPrivate, playerInfo);
        }

        private void CharSimpleTask_OnPanelClose()
        {
            // Closing the panel clears the selection highlight on every player-list item, not just
            // the clicked one.
            m_spaceStationUICtrl.m_playerListUICtrl.ClearAllPlayerListItemSelectState();
        }

        private void CharSimpleTask_TeamInviteButtonClick(ProPlayerSimplestInfo playerInfo)
        {
            // The invite window opens without pausing the station and is built as a custom intent
            // not tied to m_currIntent, so the station stays interactive behind it.
            UIIntentCustom intent = new UIIntentCustom("TeamInviteWindowUITask", "TeamInviteWindowUITaskMode_Normal");
            intent.SetParam("PlayerName", playerInfo.Name);
            intent.SetParam("PlayerGameUserId", playerInfo.PlayerGameUserId);
            UIManager.Instance.StartUITask(intent, false);
        }

        #endregion 角色简略信息

        #region 星系玩家信息

        private void OnPlayerListItemClick(UIControllerBase uctrl, ProPlayerSimplestInfo playerInfo)
        {
            Debug.Log("SpaceStationUITask::m_playerListUICtrl_EventOnPlayerListItemClick userID:" + playerInfo.Name);

            // Clicks are ignored while UI input is disabled, so no panel opens during transitions.
            if (!this.IsUIInputEnable)
            {
                return;
            }

            SpaceStationPlayerListItemUIController thisTimeItemUIController = uctrl as SpaceStationPlayerListItemUIController;

            //获取UI size
            Vector3[] corners = new Vector3[4];
            (thisTimeItemUIController.transform as RectTransform).GetWorldCorners(corners);

            // Unity fills GetWorldCorners as bottom-left, top-left, top-right, bottom-right, so
            // corners[2] minus corners[0] gives width and height. For example, corners (100,50)
            // and (300,90) give a size of (200,40).
            Vector2 itemSize = new Vector2(Mathf.Abs(corners[2].x - corners[0].x), Mathf.Abs(corners[2].y - corners[0].y));//右上角corner - 左下角 corner

            // Moves the reference point half the item width to the right of the transform
            // position. With size (200,40) and position x 250, refPos.x becomes 350, the right
            // edge when the pivot is centred.
            Vector3 refPos = new Vector3(thisTimeItemUIController.transform.position.x + itemSize.x / 2,
                thisTimeItemUIController.transform.position.y,
                thisTimeItemUIController.transform.position.z);

            // The returned task is kept in m_charSimpleInfoUITask so that
            // HideCharacterSimpleInfoPanel can close it later.
            m_charSimpleInfoUITask = CharacterSimpleInfoUITask.ShowCharacterSimpleInfoPanel("StartByPlayerList", playerInfo, refPos, itemSize, 20f, CharacterSimpleInfoUITask.PostionType.Right, CharacterSimpleInfoUITask.DiplomacyPostionType.Right, m_currIntent);

            if (m_charSimpleInfoUITask != null)
            {
                RegisterCharacterSimpleInfoEvent(m_charSimpleInfoUITask);
            }
            else
            {
                Debug.LogError("SpaceStation::OnPlayerListItemClick Start CharacterSimpleInfoTask Fail !");
            }
        }

        private void OnPlayerListRefreshButtonClick()
        {
            Debug.Log("SpaceStationUITask::m_playerListUICtrl_EventOnPlayerListRefreshButtonClick");
            // Each press moves the stored start index forward by 40, giving 40, 80, 120 from a
            // start of 0. Nothing here wraps or resets it, and the pipeline restarts only after
            // the fetch callback.
            this.m_currentPlayerListStarIndex += 40;
            GetSolarSystemPlayerListInfo(new Action(() =>
            {
                this.StartUpdatePipeLine(this.m_currIntent);
            }));
        }

        private void OnPlayerListSortTypeChange(PlayerListSortType currentSortTypeIndex)
        {
            Debug.Log("SpaceStationUITask::m_playerListUICtrl_EventOnPlayerListSortTypeChange currentSortTypeIndex:" + currentSortTypeIndex);

            this.m_currentPlayerListSortType = currentSortTypeIndex;
            // Marking PlayerListStuff on the pipeline context makes the update pass rebuild the
            // player list with the newly stored sort type.
            this.m_currPipeLineCtx.AddUpdateMask(PipelineCtxUpdateMask.PlayerListStuff);
            this.StartUpdatePipeLine(this.m_currIntent);
        }

        #endregion 星系玩家信息

        protected void OnStarMapUITaskStart()
        {
            this.m_spaceStationBGTask.Pause();
        }

        /// <summary>
        /// Resumes only from Paused, so a background task that is Running or stopped is not
        /// touched.
        /// </summary>
        protected void OnQuestListUITaskResume()
        {
            if (this.m_spaceStationBGTask.State == Task.TaskState.Paused)
            {
                this.m_spaceStationBGTask.Resume();
            }
        }

        /// <summary>
        /// Toggles the introduction detail state; like the other input handlers, it does nothing
        /// while UI input is disabled.
        /// </summary>
        public void OnIntrodeceDetailPanelChange(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            this.m_spaceStationIntroduceUICtrl.ChangeDetailState();
        }

        public void OnBackGroudClick(UIControllerBase ctrl)
        {
            if (!this.IsUIInputEnable)
            {
                return;
            }

            // A background click always hides the detail, unlike the toggle above, so it also
            // works as a "close" action.
            this.m_spaceStationIntroduceUICtrl.ShowOrHideDetail(false);
        }

        private void OnBattlePassButtonClick(UIControllerBase ctrl)
        {
            // Without global period info the click is logged and dropped before any pause, so the
            // station stays active.
            var period = PlayerCtx.GetLBBattlePass().GlobalPeriodInfo;
            if (period == null)
            {
                Debug.LogError("  PlayerCtx.GetLBBattlePass().GlobalPeriodInfo  =  NULL    ");
                return;
            }

            //判断是否是第一次进入战令，进入第一个界面，进入之后第二次进入主界面
            Pause();
            // Both flags are keyed by game user id, so each account on the same device keeps its
            // own first-open state.
            string bool_OpenBattlePassKey =  PlayerCtx.m_gameUserId + "BattlePassOpenFlag";
            string bool_OpenUpgradeBattlePassKey =  PlayerCtx.m_gameUserId + "BattlePassOpenUpgradeFlag";
            int playerPrefsBool_OpenBattlePass = CommonUIUtil.GetClientPlayerPrefsInt(bool_OpenBattlePassKey);
            int playerPrefsBool_OpenUpgradeBattlePass= CommonUIUtil.GetClientPlayerPrefsInt(bool_OpenUpgradeBattlePassKey);
            // The entrance screen shows on the very first open, and once more after an upgrade.
            // For example, a first open has flag 0 and shows the entrance, then sets the flag to
            // 1. A later open after upgrading has an upgrade flag of 0 and shows the entrance
            // again. After that, both flags are 1 and the main screen opens.
            if (playerPrefsBool_OpenBattlePass==0|| (playerPrefsBool_OpenUpgradeBattlePass == 0&&PlayerCtx.GetLBBattlePass().IsUpgraded()))//如果是升级了

            {
                //没有保存过这种key,就是第一次进去，所以要，设置playerprefs，startUITask
                var  entranceIntent = new UIIntentReturnable(CurrentIntent, "BattlePassEntranceTask");
                UIManager.Instance.StartUITask(entranceIntent, true);
                // The upgrade flag is set only when already upgraded, so a player who first opens
                // before upgrading still sees the entrance once after upgrading.
                if (PlayerCtx.GetLBBattlePass().IsUpgraded())
                {
                    CommonUIUtil.SetClientPlayerPrefsInt(bool_OpenUpgradeBattlePassKey, 1);
                }
                CommonUIUtil.SetClientPlayerPrefsInt(bool_OpenBattlePassKey, 1);
            }
            else
            {
                var mainIntent = new UIIntentReturnable(CurrentIntent, "BattlePassMainTask");
                UIManager.Instance.StartUITask(mainIntent, true);
            } 
        }
        private void OnMonthCardButtonClick(UIControllerBase ctrl)
        {
            // Month card and gift package share one black market task and differ only in the mode
            // string; both pause only on a true callback.
            BlackMarketManagerUITask.StartBlackMarketManagerUITaskWithPrepare(m_currIntent, "MonthCard", (bool ret) =>
            {
                if(ret)
                {
                    Pause();
                }
            });
        }

        private void OnGiftPackageButtonClick(UIControllerBase ctrl)
        {
            BlackMarketManagerUITask.StartBlackMarketManagerUITaskWithPrepare(m_currIntent, "GiftPackage", (bool ret) =>
            {
                if(ret)
                {
                    Pause();
                }
            });
        }

        private void OnOperatingActivityButtonClick(UIControllerBase ctrl)
        {
            // The web view opens only after the login-activity request returns OK; network errors
            // return silently and other results show their error code.
            var net = new PlayerLoginActivityOpenReqNetTask();
            net.EventOnStop += (task) =>
            {
                var operateNetTask = task as PlayerLoginActivityOpenReqNetTask;
                if (operateNetTask == null || operateNetTask.IsNetworkError)
                {
                    return;
                }
                if (operateNetTask.Result != (int)ErrorCodes.OK)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(operateNetTask.Result);
                    return;
                }
                PDSDK.Instance.callWebView(string.Empty, 0, 0,"activity","{\"tag\":\"2001\"}");
            };
            net.Start();
        }
    }
}

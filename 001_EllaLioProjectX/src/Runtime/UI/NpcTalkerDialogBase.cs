/*
 * Drives an NPC conversation popup: it shows the current dialog page, pages through its options,
 * and turns an option click into a next-dialog request, a quest flow, or a shop, auction or
 * black-market screen. UpdateNpcTalkerDialogUI reads m_currentDialogInfo to pick the portrait,
 * name, text and auto-close time, and OnTick counts that time down. OnDialogOptionClick maps a
 * clicked slot to an option index, and OnNpcDialogOptClick dispatches on the option's type.
 * Next-dialog replies overwrite m_currentDialogInfo, reset paging, and rerun the update pipeline.
 * Most exits hide the panel first, then Pause(), then hand control to another UI task or return to
 * m_mainUIIntent.
 */
using UnityEngine;
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Npc识别弹窗的基类
    /// </summary>
    public class NpcTalkerDialogBase : UITaskBase
    {
        /// <summary>
        /// Index of the current NPC; it is not read anywhere in this class.
        /// </summary>
        protected int m_currNpcIndex;
        /// <summary>
        /// NPC identity used to resolve the talker config for greeting, name and leave audio;
        /// next-dialog replies overwrite it.
        /// </summary>
        protected NpcDNId m_currentNpcDNId;
        /// <summary>
        /// Dialog being shown; every option index below is an index into its OptList.
        /// </summary>
        protected NpcDialogInfo m_currentDialogInfo;
        /// <summary>
        /// Index in OptList of the first option on the visible page; it returns to 0 on every new
        /// dialog and when paging wraps.
        /// </summary>
        protected int m_currentOptionTopIndex;
        /// <summary>
        /// UI intent that closing or finishing the dialog returns to; several paths check it for
        /// null first.
        /// </summary>
        protected UIIntent m_mainUIIntent;
        protected NpcTalkerDialogUIController m_npcTalkerUICtrl;
        /// <summary>
        /// Lets the greeting audio play only for the first dialog shown after each start or resume.
        /// </summary>
        protected bool m_isFirstDialogForAudio;
        /// <summary>
        /// Gates greeting and leave audio; it is set back to true on pause and stop, so a change to
        /// it lasts only until then.
        /// </summary>
        protected bool m_isPlayNpcAudio;
        /// <summary>
        /// Set from the dialog config on each UI update; when false, OnTick does no countdown.
        /// </summary>
        private bool m_isAutoClose;
        /// <summary>
        /// Absolute close time on Time.realtimeSinceStartup, which Time.timeScale does not slow
        /// down.
        /// </summary>
        private float m_closeTime;

        /// <summary>
        /// Background manager passed on to shop and auction tasks; OnPause clears it, so handoffs
        /// copy it to a local before pausing.
        /// </summary>
        protected IUIBackgroundManager m_backgroundManager;
        /// <summary>
        /// Raised on each UI update with whether this dialog auto-closes, so a listener can show or
        /// hide a countdown.
        /// </summary>
        public Action<bool> EventSetCountdownState;
        /// <summary>
        /// Raised each tick while the auto-close countdown runs, with the formatted remaining time.
        /// </summary>
        public Action<string> EventOnCountdownInProgress;
        /// <summary>
        /// Raised once the auto-close time passes, after the task has stopped and returned to the
        /// main UI.
        /// </summary>
        public Action EventOnDialogAutoClosed;

        public NpcTalkerDialogBase(string name)
            : base(name)
        {
            // Both audio flags start true, so a fresh instance plays the greeting on its first
            // dialog.
            m_isFirstDialogForAudio = true;
            m_isPlayNpcAudio = true;
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            // Re-arms the greeting so it plays again each time the popup starts.
            m_isFirstDialogForAudio = true;
            RegisterShipEnterEvent();
            return base.OnStart(intent, onPipelineEnd);
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            m_isFirstDialogForAudio = true;
            // A resume also counts as a first dialog for audio and subscribes again to ship-enter
            // alerts.
            RegisterShipEnterEvent();
            return base.OnResume(intent, onPipelineEnd);
        }

        protected override void OnPause()
        {
            // Cleared on pause. Handoff lambdas copy this field to a local before calling Pause(),
            // or they would pass null.
            m_backgroundManager = null;
            m_isPlayNpcAudio = true;
            // Pairs with the subscription made in OnStart/OnResume, so alerts only fire while the
            // popup is active.
            UnregisterShipEnterEvent();
            base.OnPause();
        }

        protected override void OnStop()
        {
            m_isPlayNpcAudio = true;
            UnregisterShipEnterEvent();
            base.OnStop();
        }

        private void RegisterShipEnterEvent()
        {
            // Subscribes only when the player has a ship, is in space, and the ship has an AOI
            // block; in a station nothing is hooked.
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null && playerContext.SelfShip != null && playerContext.GetLBCharacter().IsInSpace())
            {
                var aoi = playerContext.SelfShip.GetLBAOI();
                if (aoi != null)
                {
                    // OnShipEnter runs for each target that enters the ship's view while the popup
                    // is running.
                    aoi.EventOnTargetEnterView += OnShipEnter;
                }
            }
        }

        private void UnregisterShipEnterEvent()
        {
            // Checks the same conditions as registration before removing the handler from the AOI
            // event.
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerContext != null && playerContext.SelfShip != null && playerContext.GetLBCharacter().IsInSpace())
            {
                var aoi = playerContext.SelfShip.GetLBAOI();
                if (aoi != null)
                {
                    aoi.EventOnTargetEnterView -= OnShipEnter;
                }
            }
        }

        private void OnShipEnter(ILBSpaceTarget targetShip)
        {
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Asks the own ship's IFF block how it classes the newcomer. Only a player ship that
            // isn't friendly shows the warning tip; NPC ships and friends are ignored.
            var state = playerContext.SelfShip.GetLBIFF().GetIFFStateForTarget(targetShip);
            if (state != IFFState.Friend && targetShip.IsPlayerShip())
            {
                var str = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_EnemyEnterSceneTip, new object[0]);
                TipWindowUITask.ShowTipWindow(str);
            }
        }

        protected virtual CommonUIStateEffectProcess UpdateNpcTalkerDialogUI()
        {
            // Reads the dialog's display time from config and whether it auto-closes. A time of 0
            // means no auto-close. Example: realtimeSinceStartup 100 and a time of 5 give a close
            // time of 105.
            float dialogDuringTime = NPCChatHelper.GetDialogDuringTime(m_currentDialogInfo.DialogId, out m_isAutoClose);
            if (EventSetCountdownState != null)
            {
                EventSetCountdownState(m_isAutoClose);
            }
            m_closeTime = Time.realtimeSinceStartup + dialogDuringTime;
            Debug.Log(string.Format("<color=red>NpcTalkerDialogBase ID = {0}  {1}秒后关闭(0代表不自动关闭) </color>", m_currentDialogInfo.DialogId, dialogDuringTime));

            bool bIsPlayerSelfNPCTalker = true;
            // Resolves the talker config for this dialog and NPC; the out flag tells whether the
            // talker is the player, which the name lookup below needs.
            ConfigDataNpcTalkerInfo configDataNpcTalkerInfo = NPCChatHelper.GetNpcTalkerInfoForDialog(m_currentDialogInfo.DialogId, out bIsPlayerSelfNPCTalker, null, m_currentNpcDNId);

            // The greeting plays once per start/resume even though this method runs again for
            // every page and every next dialog; the flag is cleared whether or not audio was
            // allowed.
            if (m_isFirstDialogForAudio)
            {
                if (m_isPlayNpcAudio)
                {
                    NPCChatHelper.PlayNpcGreetingAudio(configDataNpcTalkerInfo);
                }
                m_isFirstDialogForAudio = false;
            }

            // The open sound plays on every refresh, including page turns, unlike the greeting.
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_NPCTalkerOpenAudioResFullPath);


            string npcBodyIconName = NPCChatHelper.GetNpcBodyIconPathByTalkerInfo(configDataNpcTalkerInfo);
            var npcBodySprite = CommonUIUtil.GetSpriteFromCache(m_dynamicResCacheDict, npcBodyIconName);

            bool changeNameColor = false;
            // If the talker's body sprite is not in the dynamic resource cache, the
            // unknown-character portrait is used and the name is flagged for a different color.
            if (npcBodySprite == null)
            {
                string npcDefaultBodySpriteName = CommonLogicUtil.GetNpcBodySpriteResFullPath(
                    "Assets/GameProject/RuntimeAssets/UI/UIImages/Character/",
                    "Group01_ABS/Icon_UnknownCharacter");
                npcBodySprite = CommonUIUtil.GetSpriteFromCache(m_dynamicResCacheDict, npcDefaultBodySpriteName);
                changeNameColor = true;
            }

            string npcName = NPCChatHelper.GetNpcNameByTalkerInfo(configDataNpcTalkerInfo, bIsPlayerSelfNPCTalker);

            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;

            // Dialog text can depend on the quest tied to the current space scene and on
            // server-provided format parameters.
            string npcDialogContentStr = NPCChatHelper.GetDialogContent(
                m_currentDialogInfo.DialogId,
                configDataNpcTalkerInfo,
                playerContext.GetLBSpaceScene().GetRelativeQuestId(),
                m_currentDialogInfo.FormatStrParamList);

            // Remote-NPC display mode comes straight from the dialog's config row.
            bool isRemoteNpc = ConfigDataHelper.ConfigDataLoader.GetConfigDataDialogInfo(m_currentDialogInfo.DialogId).IsRemoteNpc;

            m_npcTalkerUICtrl.UpdateNpcDialogContent(
                             npcName,
                             npcBodySprite,
                             npcDialogContentStr,
                             m_currentDialogInfo,
                             m_currentOptionTopIndex,
                             m_dynamicResCacheDict, isRemoteNpc, changeNameColor);

            // Returns the show process for the caller to play; the hide paths elsewhere call the
            // same method with false.
            return m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(true, false);
        }

        protected override void OnTick()
        {
            base.OnTick();
            // Counts down only when the current dialog is configured to auto-close.
            if (m_isAutoClose)
            {
                if (Time.realtimeSinceStartup <= m_closeTime)
                {
                    if (EventOnCountdownInProgress != null)
                    {
                        // Example: close time 105 and now 102.4 pass 2.6 seconds to the countdown
                        // formatter.
                        EventOnCountdownInProgress(StringFormatUtil.GetNpcTalkerDialogCountdownString(m_closeTime - Time.realtimeSinceStartup));
                    }
                }
                else
                {
                    // After the deadline the task stops, goes back to the main UI if there is one,
                    // then notifies listeners; no hide animation plays on this path.
                    Stop();
                    if (m_mainUIIntent != null)
                    {
                        UIManager.Instance.ReturnUITask(m_mainUIIntent);
                    }
                    Debug.Log("<color=red>NpcTalkerDialogBase 配置自动关闭时间到，自动关闭</color>");
                    if (EventOnDialogAutoClosed != null)
                    {
                        EventOnDialogAutoClosed();
                    }
                }
            }
        }

        /// <summary>
        /// optionIdx is the slot on the visible page, not an index into OptList. With more options
        /// than fit on a page, one slot holds the next-page entry, and this method sends that slot
        /// to paging and every other slot to OnNpcDialogOptClick with an absolute index.
        /// </summary>
        public void OnDialogOptionClick(int optionIdx)
        {
            Debug.Log("OnDialogOptionClick");

            //check if input is valid
            if (!IsUIInputEnable)
            {
                // Clicks are dropped while UI input is disabled, for example while a request is
                // pending.
                return;
            }

            //check if need to activate next page
            if (m_currentDialogInfo.OptList.Count > NpcTalkerDialogUIController.MaxOptionCountInOnePage)
            {
                // Last page: top index plus page size passes the option count. The next-page entry
                // sits right after the last real option and wraps back to the first page.
                if (m_currentOptionTopIndex + NpcTalkerDialogUIController.MaxOptionCountInOnePage > m_currentDialogInfo.OptList.Count)
                {
                    //the last page
                    if (m_currentOptionTopIndex + optionIdx == m_currentDialogInfo.OptList.Count)
                    {
                        // Example with page size 4 and 7 options: at top 6, slot 0 is option 6 and
                        // slot 1 (6+1==7) is the next-page entry.
                        OnNpcDialogNextPageOptionClick();
                    }
                    else
                    {
                        OnNpcDialogOptClick(m_currentOptionTopIndex + optionIdx);
                    }
                }
                else
                {
                    //the middle page
                    if (optionIdx == NpcTalkerDialogUIController.MaxOptionCountInOnePage - 1)
                    {
                        OnNpcDialogNextPageOptionClick();
                    }
                    else
                    {
                        OnNpcDialogOptClick(m_currentOptionTopIndex + optionIdx);
                    }
                }
            }
            else
            {
                //只有一页
                OnNpcDialogOptClick(m_currentOptionTopIndex + optionIdx);
            }
        }

        /// <summary>
        /// optionIdx here is absolute in OptList. Input is checked again because this method is
        /// protected and can be called directly. Option types not listed in the switch do nothing.
        /// </summary>
        protected void OnNpcDialogOptClick(int optionIdx)
        {
            if (!IsUIInputEnable)
            {
                return;
            }
            NpcDialogOptInfo opt = m_currentDialogInfo.OptList[optionIdx];
            switch (opt.OptType)
            {
                case NpcDialogOptType.NextDialog:
                    {
                        // P1 of a NextDialog option holds the next dialog id.
                        SendNextDialogNetworkReq(opt.P1);
                        break;
                    }
                case NpcDialogOptType.Close:
                    {
                        ReturnToMainUI();
                        break;
                    }
                case NpcDialogOptType.Confirm2Server:
                    {
                        // The confirm request is sent and the dialog closes at once, without
                        // waiting for the server's reply.
                        SendConfirm2ServerNetworkReq();
                        ReturnToMainUI();
                        break;
                    }
                case NpcDialogOptType.Quest2Accept:
                    {
                        //start npc talk to accept quest ui task
                        StartQuestDialogUITask(optionIdx);
                        break;
                    }
                case NpcDialogOptType.QuestCondDialog:
                    {
                        //start npc talk to complete quest ui task
                        StartNpcDialogQuestCompleteUITask(optionIdx);
                        break;
                    }
                case NpcDialogOptType.QuestCondCommitItem:
                    {
                        //start quest commit item npc dialog ui task
                        StartQuestCommitItemUITask(optionIdx);
                        break;
                    }
                case NpcDialogOptType.OpenShop:
                    {
                        //start npc shop ui task
                        StartNpcShopUITask(optionIdx);
                        break;
                    }
                case NpcDialogOptType.OpenAuction:
                    {
                        //start auction ui task
                        StartAuctionUITask();
                        break;
                    }
                case NpcDialogOptType.OpenTradeIllegalNpcShop:
                    {
                        StartTradeNpcSaleShopUITask(false);
                        break;
                    }
                case NpcDialogOptType.OpenTradeLegalNpcShop:
                    {
                        StartTradeNpcSaleShopUITask(true);
                        break;
                    }
                case NpcDialogOptType.GuildBaseSolarSystemSet:
                    {
                        SendSetGuildBaseSolarSystem();
                        break;
                    }
                case NpcDialogOptType.OpenBlackMarket:
                    {
                        StartBalckMarket();
                        break;
                    }
                case NpcDialogOptType.FactionCreditQuestToAccept:
                    {
                        StartFactionCreditQuestUITask(optionIdx);
                        break;
                    }
            }
        }

        /// <summary>
        /// Applies the same rule as OnDialogOptionClick. On the last page the view wraps to 0;
        /// otherwise it moves on by page size minus one, because one slot held the next-page entry.
        /// Example: page size 4 and 7 options go top 0 to 3 to 6, then back to 0.
        /// </summary>
        protected void OnNpcDialogNextPageOptionClick()
        {
            if (m_currentOptionTopIndex + NpcTalkerDialogUIController.MaxOptionCountInOnePage > m_currentDialogInfo.OptList.Count)
            {
                m_currentOptionTopIndex = 0;
            }
            else
            {
                m_currentOptionTopIndex += (NpcTalkerDialogUIController.MaxOptionCountInOnePage - 1);
            }

            // Redraws with the new top index and plays the show process returned by the update.
            var uiProcess = UpdateNpcTalkerDialogUI();
            PlayUIProcess(uiProcess);
        }

        protected void SendNextDialogNetworkReq(int nextDlgId)
        {
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // In space the request needs the current scene instance id; in a station only the
            // dialog id is sent.
            if (playerContext.GetLBCharacter().IsInSpace())
            {
                uint sceneInstanceId = playerContext.GetLBSpaceScene().GetSpaceSceneInstanceId();
                SendInSpaceNextDialogNetworkReq(sceneInstanceId, nextDlgId);
            }
            else
            {
                SendInStationNextDailogNetworkReq(nextDlgId);
            }

        }

        protected void SendConfirm2ServerNetworkReq()
        {
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            // Chooses the space or station confirm request by where the character currently is.
            if (playerContext.GetLBCharacter().IsInSpace())
            {
                uint sceneInstanceId = playerContext.GetLBSpaceScene().GetSpaceSceneInstanceId();
                playerContext.SendInSpaceNpcDialogConfirmReq(sceneInstanceId);
            }
            else
            {
                playerContext.SendNpcDialogConfirmReq();
            }
        }
     
        /// <summary>
        /// P1 of the option is the quest id. There are three paths: with no accept dialog (start 0)
        /// the quest is accepted at once and the popup closes; without the delay flag the popup
        /// hides and the accept dialog decides; with the flag the accept request goes first and the
        /// dialog is shown afterwards.
        /// </summary>
        protected void StartQuestDialogUITask(int optIdx)
        {
            int questId = m_currentDialogInfo.OptList[optIdx].P1;
            ConfigDataQuestInfo questConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(questId);
            if (questConfInfo.AcceptNpcDialogStart == 0)
            {
                //the quest have no accept dialog, start it on client automatically
                QuestUtilHelper.SendQuestAcceptNetReq(
                    new UnAcceptedQuestUIInfo(questConfInfo.ID, null),
                    (bool result) =>
                    {
                        // Runs whatever the accept result is: the popup hides, pauses, and returns
                        // to the main UI.
                        PlayUIProcess(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(false, true), true, (process, isCompleted) =>
                        {
                            Pause();
                            UIManager.Instance.ReturnUITask(m_mainUIIntent);
                        });
                    }
                );
            }
            else if (!LBProcessingQuestBase.CheckQuestFlag(questConfInfo, QuestFlag.QuestFlag_AcceptDialogDelay))
            {
                //start quest accept dialog ui task
                PlayUIProcess(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(false, false), true,
                    (process, isCompleted) =>
                    {
                        // Pauses before opening the accept dialog; both its success and cancel
                        // callbacks return to the main UI.
                        Pause();
                        QuestAcceptDialogUITask.ShowNormalQuestAcceptDialog(
                            null,
                            new UnAcceptedQuestUIInfo(questConfInfo.ID, null),
                            //this is quest accept success callback
                            (rst, insId) =>
                            {
                                UIManager.Instance.ReturnUITask(m_mainUIIntent);
                            },
                            //this is cancel callback
                            () =>
                            {
                                UIManager.Instance.ReturnUITask(m_mainUIIntent);
                            });
                    });
            }
            else
            {
                // Delayed-dialog quests are accepted on the server before the dialog opens. The
                // trailing true is passed on to that dialog, and its success callback only pauses
                // this task without returning to the main UI.
                QuestUtilHelper.SendQuestAcceptNetReq(
                    new UnAcceptedQuestUIInfo(questConfInfo.ID, null),
                    (bool result) =>
                    {
                        //start quest accept dialog ui task
                        QuestAcceptDialogUITask.ShowNormalQuestAcceptDialog(
                            null,
                            new UnAcceptedQuestUIInfo(questConfInfo.ID, null),
                            //this is quest accept success callback 
                            (rst, questInsId) =>
                            {
                                Pause();
                            },
                            null,
                            true);
                    }
                );
            }
        }

        protected void StartNpcDialogQuestCompleteUITask(int optIdx)
        {
            // The popup hides before the quest-complete talk dialog opens. P1 and P2 of the option
            // are passed through, and the main UI returns when that dialog reports back, if an
            // intent is set.
            PlayUIProcess(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(false, true), true, (process, isCompleted) =>
            {
                Pause();
                SimpleNpcDialogUITask.ShowQuestTalkToCompleteDialog(
                    m_currentDialogInfo.OptList[optIdx].P1,
                    m_currentDialogInfo.OptList[optIdx].P2,
                    (int result) =>
                    {
                        if (m_mainUIIntent != null)
                        {
                            UIManager.Instance.ReturnUITask(m_mainUIIntent);
                        }
                    });
            });
        }

        protected void StartQuestCommitItemUITask(int optIdx)
        {
            // The whole option is handed to the commit-item dialog, and ReturnToMainUI runs when
            // it finishes.
            PlayUIProcess(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(false, true), true, (process, isCompleted) =>
            {
                Pause();
                QuestCommitItemDialogUITask.ShowQuestCommitItemDialogUITask(m_currentDialogInfo.OptList[optIdx], ReturnToMainUI);
            });
        }

        /// <summary>
        /// Returns the index of the first OpenShop option. 0 is returned both when that option
        /// comes first and when there is none.
        /// </summary>
        public int GetNPCShopOptIndex()
        {
            for (int i = 0; i < m_currentDialogInfo.OptList.Count; i++)
            {
                NpcDialogOptInfo t = m_currentDialogInfo.OptList[i];
                if (t.OptType == NpcDialogOptType.OpenShop)
                {
                    return i;
                }
            }

            return 0;
        }

        public void OpenNpcShopUITask(int optIdx, Action<bool> onEnd = null)
        {
            StartNpcShopUITask(optIdx, onEnd);
        }

        public void OpenAuctionUITask(Action<bool> onEnd = null)
        {
            // Public entry that opens the auction with the zero-item display set to true.
            StartAuctionUITask(true, onEnd);
        }

        protected void StartNpcShopUITask(int optIdx, Action<bool> onEnd = null)
        {
            // The panel hides before the shop opens. The background manager is read before Pause()
            // because OnPause clears it.
            PlayUIProcess(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(false, false), true, (process, isCompleted) =>
            {
                IUIBackgroundManager backgroundManager = this.m_backgroundManager;
                Pause();
                Action<bool> action = (res) =>
                {
                    if (onEnd != null)
                    {
                        // The caller's onEnd receives isCompleted from the hide process, not the
                        // shop's own result argument.
                        onEnd(isCompleted);
                    }
                };

                NpcShopMainUITask.StartNpcShopMainUITask_Defult(action, null, backgroundManager);
            });
        }
        protected void StartTradeNpcSaleShopUITask(bool isLegal, Action<bool> onEnd = null)
        {
            // Shop info is fetched from the server first; the shop only opens when the reply is
            // OK.
            TradeNpcShopInfoReqNetTask task = new TradeNpcShopInfoReqNetTask();
            task.EventOnStop += (Task obj) =>
            {
                // UI input is enabled again whatever the outcome, before any branch below runs.
                EnableUIInput(true);
                TradeNpcShopInfoReqNetTask dataTask = (TradeNpcShopInfoReqNetTask)obj;
                if (dataTask.IsNetworkError)
                {
                    // On a network error the popup stays where it is and the caller gets false.
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                    return;
                }

                if (dataTask.Result == (int)ErrorCodes.OK)
                {
                    PlayUIProcess(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(false, false), true, (process, isCompleted) =>
                    {
                        IUIBackgroundManager backgroundManager = this.m_backgroundManager;
                        Pause();
                        Action<bool> action = (res) =>
                        {
                            if (onEnd != null)
                            {
                                onEnd(isCompleted);
                            }
                        };
                        bool tempLegal = isLegal;

                        // isLegal picks the legal or illegal trade sale shop; the background
                        // manager is captured before Pause() as in StartNpcShopUITask.
                        NpcShopMainUITask.StartNpcShopMainUITask_TradeSale(action, tempLegal, null, backgroundManager);
                    });

                }
                else
                {
                    // On a server error code the tip is shown and the caller gets false; the popup
                    // stays open.
                    TipWindowUITask.ShowTipWindowWithErrorCode(dataTask.Result, true);
                    if (onEnd != null)
                    {
                        onEnd(false);
                    }
                }
            };

            task.Start();
        }

        protected virtual void SendInStationNextDailogNetworkReq(int nextDlgId)
        {
            InStationNpcDialogNextReqNetTask task = new InStationNpcDialogNextReqNetTask(nextDlgId);
            task.EventOnStop += (Task obj) =>
            {
                InStationNpcDialogNextReqNetTask dataTask = (InStationNpcDialogNextReqNetTask)obj;
                if (dataTask.IsNetworkError)
                {
                    // On a network failure the current dialog stays on screen unchanged.
                    return;
                }

                if (dataTask.NextNpcDialogReqResult == (int)ErrorCodes.OK)
                {
                    // Only the NPC id inside the current identity is replaced. The new dialog
                    // starts again on its first page before the update pipeline reruns.
                    m_currentNpcDNId.NpcId = dataTask.NpcId;
                    m_currentDialogInfo = dataTask.DialogInfo;
                    m_currentOptionTopIndex = 0;

                    StartUpdatePipeLine();
                }
                else
                {
                    // Any error code shows a tip, hides the panel, pauses, and returns to the main
                    // UI.
                    TipWindowUITask.ShowTipWindowWithErrorCode(dataTask.NextNpcDialogReqResult, true);
                    PlayUIProcess(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(false, false), true, (process, isCompleted) =>
                    {
                        Pause();
                        UIManager.Instance.ReturnUITask(m_mainUIIntent);
                    });
                }
            };

            task.Start();
        }

        protected virtual void SendInSpaceNextDialogNetworkReq(uint sceneInstanceId, int nextDlgId)
        {
            InSpaceNpcDialogNextReqNetTask task = new InSpaceNpcDialogNextReqNetTask(sceneInstanceId, nextDlgId);
            task.EventOnStop += (Task obj) =>
            {
                InSpaceNpcDialogNextReqNetTask dataTask = (InSpaceNpcDialogNextReqNetTask)obj;
                if (dataTask.IsNetworkError)
                {
                    return;
                }

                if (dataTask.NextNpcDialogReqResult == (int)ErrorCodes.OK)
                {
                    // The NPC identity is rebuilt before the null check, so ReturnToMainUI's
                    // leave-audio lookup uses the replying NPC.
                    m_currentNpcDNId = new NpcDNId(0, 0, dataTask.NpcId, false);
                    // A null dialog means the space conversation has ended, so the popup closes
                    // the normal way.
                    if (dataTask.DialogInfo == null)
                    {
                        //如果空间对话接下来没有了,那就关闭
                        ReturnToMainUI();
                        return;
                    }
                    m_currentDialogInfo = dataTask.DialogInfo;
                    m_currentOptionTopIndex = 0;

                    StartUpdatePipeLine();
                }
                else
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(dataTask.NextNpcDialogReqResult, true);
                    // On an error code the tip is shown and the popup hides and returns to the
                    // main UI without leave audio, unlike ReturnToMainUI.
                    PlayUIProcess(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(false, false), true, (process, isCompleted) =>
                    {
                        Pause();
                        UIManager.Instance.ReturnUITask(m_mainUIIntent);
                    });
                }
            };

            task.Start();
        }

        /// <summary>
        /// Standard close: hide the panel, play the NPC's leave audio if allowed, pause, then
        /// return to the main UI if an intent exists. The talker is resolved again from the current
        /// dialog; the out flag is not used.
        /// </summary>
        protected void ReturnToMainUI()
        {
            PlayUIProcess(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(false, false), true, (process, isCompleted) =>
            {
                if (m_isPlayNpcAudio)
                {
                    var ret = true;
                    var info = NPCChatHelper.GetNpcTalkerInfoForDialog(m_currentDialogInfo.DialogId, out ret, null, m_currentNpcDNId);
                    NPCChatHelper.PlayNpcLeaveTalkAudio(info);
                }

                Pause();

                if (m_mainUIIntent != null)
                {
                    UIManager.Instance.ReturnUITask(m_mainUIIntent);
                }
            });
        }

        /// <summary>
        /// The auction opens in buy mode with the max shop item type and -1, returning to
        /// m_mainUIIntent. If preparation fails, this task goes to the main UI and onEnd gets true.
        /// On success the zero-item state is applied only when a value was given.
        /// </summary>
        protected void StartAuctionUITask(bool? showZeroItem = null, Action<bool> onEnd = null)
        {
            PlayUIProcess(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(false, false), true, (process, isCompleted) =>
            {
                IUIBackgroundManager backgroundManager = m_backgroundManager;
                Pause();
                UIIntent retIntent = this.m_mainUIIntent;
                Action<bool> onEndAction = onEnd;
                AuctionUITask.StartAuctionUITaskWithPrepare(retIntent, AuctionUIMode.Mode_Buy.ToString(), NpcShopItemType.NpcShopItemType_Max, -1, (res) =>
                {
                    if (!res)
                    {
                        if (m_mainUIIntent != null)
                        {
                            UIManager.Instance.ReturnUITask(m_mainUIIntent);
                        }

                        if (onEnd != null)
                        {
                            onEnd(true);
                        }
                    }
                    else
                    {
                        if (showZeroItem != null)
                        {
                            // When showZeroItem is null, the auction keeps its own zero-item
                            // setting.
                            AuctionUITask.SetShowZeroItemState((bool)showZeroItem);
                        }
                    }
                }, onEndAction, backgroundManager);
            });
        }

        protected void SendSetGuildBaseSolarSystem()
        {
            // The dialog closes first; the request runs on its own and its reply only shows a tip.
            ReturnToMainUI();
            GuildBaseSolarSystemSetReqNetTask task = new GuildBaseSolarSystemSetReqNetTask();
            task.EventOnStop += (Task obj) =>
            {
                GuildBaseSolarSystemSetReqNetTask dataTask = (GuildBaseSolarSystemSetReqNetTask)obj;
                if (dataTask.IsNetworkError)
                {
                    return;
                }

                var rst = dataTask.Result;
                // A non-zero result is shown as an error code tip; 0 shows the success string.
                if (rst != 0)
                {
                    TipWindowUITask.ShowTipWindowWithErrorCode(rst);
                }
                else
                {
                    TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildBaseSolarSystemSetSucceed, new object[0]));
                }
            };

            task.Start();
        }

        protected void StartBalckMarket()
        {
            PlayUIProcess(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(false, false), true, (process, isCompleted) =>
            {
                Pause();
                // The black-market UI opens on its "MonthCard" page and returns to m_mainUIIntent.
                // If preparation fails, this task goes back to the main UI itself.
                BlackMarketManagerUITask.StartBlackMarketManagerUITaskWithPrepare(m_mainUIIntent, "MonthCard", (res) =>
                {
                    if (!res)
                    {
                        if (m_mainUIIntent != null)
                        {
                            UIManager.Instance.ReturnUITask(m_mainUIIntent);
                        }
                    }
                }, null);
            });

        }

        protected void StartFactionCreditQuestUITask(int optIdx)
        {
            // If the faction-credit feature is closed the click does nothing and the popup stays
            // open.
            if (!FunctionOpenStateUtil.CheckFunctionOpenNotIncludeAnim(SystemFuncType.SystemFuncType_FactionCredit))
            {
                return;
            }
            int questId = m_currentDialogInfo.OptList[optIdx].P1;
            ConfigDataQuestInfo questConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(questId);

            //检测阵营任务是否开放
            ProjectXPlayerContext playerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            LogicBlockFactionCreditQuestClient lbFactionQuest = playerContext.GetLBFactionCreditQuest() as LogicBlockFactionCreditQuestClient;

            int rlt;
            // The server-side rules are checked on the client with the quest's accept NPC, id and
            // level. On failure rlt holds the error code shown in the tip, and the popup closes.
            bool avail = lbFactionQuest.CheckFactionCreditQuestAvailable(questConfInfo.AcceptNpcNDIdNpcId, questConfInfo.ID, questConfInfo.Level, out rlt);
            if (!avail)
            {
                TipWindowUITask.ShowTipWindowWithErrorCode(rlt);
                ReturnToMainUI();
            }
            else
            {
                StartQuestDialogUITaskFaction(optIdx);
            }
        }

        /// <summary>
        /// Follows the same three paths as StartQuestDialogUITask, but uses the faction-credit
        /// accept request and the faction accept dialog.
        /// </summary>
        protected void StartQuestDialogUITaskFaction(int optIdx)
        {
            int questId = m_currentDialogInfo.OptList[optIdx].P1;
            ConfigDataQuestInfo questConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestInfo(questId);
            if (questConfInfo.AcceptNpcDialogStart == 0)
            {
                //the quest have no accept dialog, start it on client automatically
                QuestUtilHelper.SendFactionCreditQuestAcceptReq(
                    new UnAcceptedQuestUIInfo(questConfInfo.ID, null),
                    (int result, int instId) =>
                    {
                        // The accept result and instance id are not checked; the popup closes
                        // either way.
                        PlayUIProcess(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(false, true), true, (process, isCompleted) =>
                        {
                            Pause();
                            UIManager.Instance.ReturnUITask(m_mainUIIntent);
                        });
                    }
                );
            }
            else if (!LBProcessingQuestBase.CheckQuestFlag(questConfInfo, QuestFlag.QuestFlag_AcceptDialogDelay))
            {
                //start quest accept dialog ui task
                PlayUIProcess(m_npcTalkerUICtrl.GetPanelShorOrHideUIProcess(false, false), true,
                    (process, isCompleted) =>
                    {
                        Pause();
                        QuestAcceptDialogUITask.ShowFactionQuestAcceptDialog(
                            null,
                            new UnAcceptedQuestUIInfo(questConfInfo.ID, null),
                            //this is quest accept success callback
                            (rst, insId) =>
                            {
                                // After an OK accept, the action plan opens on the player's first
                                // faction quest instance rather than the insId passed in. Any
                                // other result returns to the main UI.
                                if (rst == (int)ErrorCodes.OK)
                                {
                                    //Open ActionPlan UI
                                    ActionPlanManagerUITask.StartActionPlanUITaskWithQuestInstanceId(m_mainUIIntent,
                                        ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBQuest().GetFristFactionQuestInstanceId(),
                                                    result =>
                                                    {
                                                    }, false, null);
                                }
                                else
                                {
                                    UIManager.Instance.ReturnUITask(m_mainUIIntent);
                                }
                            },
                            //this is cancel callback
                            () =>
                            {
                                UIManager.Instance.ReturnUITask(m_mainUIIntent);
                            });
                    });
            }
            else
            {
                // Delayed-dialog faction quests are accepted before the dialog opens; its success
                // callback only pauses this task.
                QuestUtilHelper.SendFactionCreditQuestAcceptReq(
                    new UnAcceptedQuestUIInfo(questConfInfo.ID, null),
                    (int result, int instId) =>
                    {
                        //start quest accept dialog ui task
                        QuestAcceptDialogUITask.ShowFactionQuestAcceptDialog(
                            null,
                            new UnAcceptedQuestUIInfo(questConfInfo.ID, null),
                            //this is quest accept success callback 
                            (rst, questInsId) =>
                            {
                                Pause();
                            },
                            null,
                            true);
                    }
                );
            }
        }
    }
}

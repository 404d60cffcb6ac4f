/*
 * Handles several parts of the space station UI task: closing item recommendations, checking the
 * SDK user-center red dot, scaling loading progress and queuing the popups shown on entering the
 * station. Entry popups are registered as UIManager queue items with a priority and a can-start
 * check. Several of their start callbacks pause this task, open another UI and end the item
 * through item.OnEnd, while others set completion flags such as
 * m_isQuestCompleteDialogtQueueItemCompleted. The quest-complete chain runs
 * ShowQuestCompletePipeLine, ShowQuestNameTip, ShowQuestCompleteDialogPanel and then
 * ShowQuestCompleteEffect once EventOnNeedQuestCompleteEffect fires, and that last step ends the
 * stored queue item. SDK and black-market handlers are attached and detached in matching pairs.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.SDK;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 空间站场景的UI任务
    /// </summary>
    public partial class SpaceStationUITask : UITaskBase, CommonStrikeUtil.IStrikeSrcUITask
    {
        #region FakeItemHint
        /// <summary>
        /// Hides the closed recommendation, records it as visited in the store logic block, and
        /// sets a per-category flag so that recommendation kind stays closed. Chips use their own
        /// flag. Weapons and equipment share m_closedRecommendWeaponTip. Any other item type is
        /// only hidden and then refreshed.
        /// </summary>
        private void OnRecommendItemCloseClick(FakeLBStoreItem recommendfakeItem)
        {
            // The cast result is used without a null check, so the store logic block must be a
            // LogicBlockItemStoreClient here.
            var lb = PlayerCtx.GetLBItemStore() as LogicBlockItemStoreClient;
            m_spaceStationUICtrl.HidRecommendItem(recommendfakeItem);

            // 这段用于标记今天已经关闭过推荐
            if (recommendfakeItem.GetItemType() == StoreItemType.StoreItemType_Chip)
            {
                // The visit is keyed by type, config id and bind state, so a bound item and an
                // unbound item with the same config id are recorded separately.
                lb.SetStoreItemRecommendMarkVisited(StoreItemType.StoreItemType_Chip,
                                                    recommendfakeItem.GetConfgId(),
                                                    recommendfakeItem.IsBind());
                // 已经关闭了这个类型的推荐
                m_closedRecommendChipTip = true;
            }
            else if (recommendfakeItem.GetItemType() == StoreItemType.StoreItemType_Weapon || recommendfakeItem.GetItemType() == StoreItemType.StoreItemType_Equip)
            {
                // Passes the item's actual type, because this branch covers both weapons and
                // equipment.
                lb.SetStoreItemRecommendMarkVisited(recommendfakeItem.GetItemType(),
                                                    recommendfakeItem.GetConfgId(),
                                                    recommendfakeItem.IsBind());
                // 已经关闭了这个类型的推荐
                m_closedRecommendWeaponTip = true;
            }

            // Runs after the visit is recorded so the refreshed mark info already reflects this
            // close.
            PlayerCtx.RefreshItemStoreRecommendMarkInfo();
        }

        /// <summary>
        /// 重置推荐的flag tag来进行UI更新 
        /// </summary>
        /// <param name="includeUi">当该参数为true时将强制重置Fake结构（即使未打开也将重置）</param>
        private void ResetRecommendFlag(bool includeUi = false)
        {
            // When there is no important recommend mark info, neither mode does anything, so the
            // flags and the shown items stay as they are.
            if (!IsAnyImportantRecommendMarkInfo()) { return; }
            if (includeUi)
            {
                // In this mode only the shown recommendation items are hidden; the two closed
                // flags keep their current values.
                m_spaceStationUICtrl.HidRecommendItemAll();
            }
            else
            {
                // Clearing both flags lets chip and weapon/equipment recommendations appear again
                // on the next UI update.
                m_closedRecommendChipTip = false;
                m_closedRecommendWeaponTip = false;
            }
        }
        #endregion

        #region 免费黑市事件
        /// <summary>
        /// 注册黑市UITask的事件
        /// </summary>
        protected void RegisterBlackMarkUIEvent()
        {
            // Must be balanced by UnregisterBlackMarkUIEvent, because the event is static and a
            // second += would run OnEnterBlackMark twice per entry.
            BlackMarketManagerUITask.EventOnEnterBlackMark += OnEnterBlackMark;
        }

        /// <summary>
        /// 取消注册黑市UITask的事件
        /// </summary>
        protected void UnregisterBlackMarkUIEvent()
        {
            BlackMarketManagerUITask.EventOnEnterBlackMark -= OnEnterBlackMark;
        }

        /// <summary>
        /// 黑市开启回调函数，用于修改进局状态
        /// </summary>
        /// <param name="mode"></param>
        protected void OnEnterBlackMark(string mode)
        {
            // Only the "MonthCard" mode changes state and every other mode is ignored. The flag is
            // only ever set to true here, never reset.
            if (mode == "MonthCard")
            {
                m_hasEnterMonthCardThisTimeInStation = true;
            }
        }
        #endregion



        #region 空间站切换背景相关

        /// <summary>
        /// 创建空间站背景管理器
        /// </summary>
        private SpaceStationBGUIBackgroupManager CreateSpaceStationBackgroundManager()
        {
            // The new manager takes its intent from m_spaceStationBGTask, so that background task
            // must already exist when this is called.
            SpaceStationBGUIBackgroupManager mgr = new SpaceStationBGUIBackgroupManager();
            mgr.SetManagerIntent(m_spaceStationBGTask.CurrentIntent);
            return mgr;
        }


        #endregion


        #region 用户中心
        /// <summary>
        /// 注册SDK事件
        /// </summary>
        private void RegisterPDSDKEvent()
        {
            // These two are plain static fields, so assigning them replaces any handler set
            // earlier rather than adding to it.
            PDSDK.m_eventDoQuestionSucceed = PDSDK_OnDoQuestionSucceed;
            PDSDK.m_eventDoQuestionFailed = PDSDK_OnDoQuestionFailed;
            // These three are instance events using +=, so calling this twice without
            // UnRegisterPDSDKEvent in between would run each handler twice.
            PDSDK.Instance.EventOnNoticeCenterStateSuccess += PDSDK_OnNoticeCenterStateSuccess;
            PDSDK.Instance.EventOnNoticeCenterStateFailed += PDSDK_OnNoticeCenterStateFailed;
            PDSDK.Instance.EventOnInfoWebViewSuccess += PDSDK_OnEventOnInfoWebViewSuccess;
        }

        /// <summary>
        /// 去除注册SDK事件
        /// </summary>
        private void UnRegisterPDSDKEvent()
        {
            // Setting the static fields to null clears whichever handler is currently stored, not
            // only the ones assigned by this task.
            PDSDK.m_eventDoQuestionSucceed = null;
            PDSDK.m_eventDoQuestionFailed = null;
            PDSDK.Instance.EventOnNoticeCenterStateSuccess -= PDSDK_OnNoticeCenterStateSuccess;
            PDSDK.Instance.EventOnNoticeCenterStateFailed -= PDSDK_OnNoticeCenterStateFailed;
            PDSDK.Instance.EventOnInfoWebViewSuccess -= PDSDK_OnEventOnInfoWebViewSuccess;
        }

        /// <summary>
        /// 检查用户中心界面状态
        /// </summary>
        private void GetUserInfoState()
        {
            // A fallback refresh time of now plus m_defultUserInfoIntervalTime is stored before
            // the request. If the failure callback runs or no reply arrives, this value stays; the
            // success callback overwrites it with the time derived by SDKHelper.
            m_nextUserInfoRefreshTime = DateTime.Now.AddSeconds(m_defultUserInfoIntervalTime);
            // The result comes back asynchronously through PDSDK_OnNoticeCenterStateSuccess or
            // PDSDK_OnNoticeCenterStateFailed, both of which query the same "root_info" key.
            PDSDK.Instance.noticeCenterState(0, "root_info");
        }


        /// <summary>
        /// 检查用户中心界面成功
        /// </summary>
        private void PDSDK_OnNoticeCenterStateSuccess()
        {
            // Updates the red dot before replacing the fallback refresh time with the next time
            // SDKHelper derives for "root_info".
            m_spaceStationUICtrl.UpdateUserInfoButtonState(SDKHelper.IsNoticeShouldShowRedPoint("root_info"));
            m_nextUserInfoRefreshTime = SDKHelper.GetNextNoticeCenterStateRefreshTime("root_info");
        }

        /// <summary>
        /// 检查用户中心界面失败
        /// </summary>
        private void PDSDK_OnNoticeCenterStateFailed()
        {
            // The red dot is still updated from SDKHelper's current state, but
            // m_nextUserInfoRefreshTime keeps the fallback set in GetUserInfoState.
            m_spaceStationUICtrl.UpdateUserInfoButtonState(SDKHelper.IsNoticeShouldShowRedPoint("root_info"));
        }

        /// <summary>
        /// 用户中心事件返回
        /// </summary>
        private void PDSDK_OnEventOnInfoWebViewSuccess()
        {
            // After the info web view succeeds, the user-center state is requested again, which
            // also resets the fallback refresh time.
            GetUserInfoState();
        }

        #endregion

        public MotherShipUITask MotherShipTask
        {
            get
            {
                return m_motherShipUITask;
            }
        }

        public event Action EventOnNeedQuestCompleteEffect;

        protected override UITaskBase.LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UITaskBase.UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }




        #region 跳转装配界面
        private ProjectXPlayerContext PlayerCtx
        {
            get
            {
                // Reads and casts the context on every access, so it yields null whenever the
                // game's player context is not a ProjectXPlayerContext.
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        #endregion

        private LogicBlockGuildClient LbProduce
        {
            get
            {
                var lb = PlayerCtx.GetLBGuild();

                return lb;
            }
        }
        protected static void UpdateLoadingProcessValue(float value, EnterSpaceStationType enterType)
        {
            // Only the upper end is capped: 1.3 becomes 1 before any scaling.
            if (value > 1)
                value = 1;
            // Progress is passed through unchanged unless the device is memory-rich and the entry
            // comes from battle. For example, 0.5 stays 0.5 in the default case.
            if (GameManager.Instance.IsMemoryRich() == false || enterType != EnterSpaceStationType.FromBattle)
            {
                ScreenFadeInOutUITask.UpdateProcessValue(value);
            }
            else
            {
                // On the memory-rich from-battle path, progress is mapped into the last fifth of
                // the bar: 0.5 becomes 0.8 + 0.2 * 0.5 = 0.9, and 1 becomes 1.0.
                ScreenFadeInOutUITask.UpdateProcessValue(0.8f + 0.2f * value);
            }
        }

        #region 阵营战报名UI更新
        private void SetBattlePassButtonState()
        {
            // The button shows only when the battle pass function is open and a global period
            // exists; either condition failing hides it.
            bool btnActive = FunctionOpenStateUtil.IsFunctionOpen(SystemFuncType.SystemFuncType_BattlePass)
                && PlayerCtx.GetLBBattlePass().GlobalPeriodInfo != null;
            UnityUtil.SetGameObjectActive(m_spaceStationIntroduceUICtrl.BattlePassGo, btnActive);
            // The red dot is only refreshed while the button is visible, so a hidden button keeps
            // its last red-dot state.
            if (btnActive)
            {
                m_spaceStationIntroduceUICtrl.BattlePassButtonRedImage.SetActive(BattlePassMainTask.IsLevelRewardBalancedForRedPoint());
            }
        }
        #endregion

        #region CommonStrike
        public void OnStrikeEnd(bool success)
        {

        }

        public void BeforeEnterSpaceStationUITask(Action onEnd)
        {

        }

        public void BeforeChooseShipForStrike(Action<UIIntent, bool> onEnd)
        {
            // Calls back at once with this task's current intent and true, so strike ship
            // selection goes ahead with no extra step from the station UI.
            onEnd(CurrentIntent, true);
        }
        #endregion

        #region 空间站屏幕左上提示

        protected void ShowSpaceStationNameTipWindow()
        {
            // Queue item for the station name tip. It always reports it can start, does not pause
            // this task, and sets m_isStationInfoShowQueueItemCompleted when it ends.
            UIManager.UIActionQueueItem item = new UIManager.UIActionQueueItem
            {
                m_priority = UIActionQueueItemPriority.StationInfoTipPriority,
                m_name = SpaceStationInfoQueueItemName,
                m_processTimeOut = 4000,
                m_cbCanStart = () => { return true; },
                m_cbOnStart = () =>
                {
                    Debug.LogWarning("<color=red>[弹窗]</color>-空间站信息开始,Ticks: " + Timer.m_currTick);
                    GDBSolarSystemInfo solarSystemInfo = PlayerCtx.GetLBCharacter().GetCurrGDBSolarSystemInfo();
                    // The station is looked up inside the character's current solar system, so
                    // spaceStationInfo is resolved from both values, not from the station id
                    // alone.
                    GDBSpaceStationInfo spaceStationInfo = PlayerCtx.GDBDataLoader.GetGDBSpaceStationInfo(solarSystemInfo, PlayerCtx.GetLBCharacter().GetSpaceStationId());
                    string spaceStationName = CommonLogicUtil.GetSpaceStationName(solarSystemInfo, spaceStationInfo.Id);
                    m_spaceStationUICtrl.ShowSpaceStationInfo(spaceStationName, solarSystemInfo.Id, m_dynamicResCacheDict);
                    m_spaceStationIntroduceUICtrl.SetStationInfo(solarSystemInfo.Id, spaceStationInfo.Id, spaceStationName, StarMapUIHelper.GetSpaceStationDes(spaceStationInfo));
                    m_spaceStationIntroduceUICtrl.ShowShowPanelAnimation();

                    //进电站卸载道具弹出提示
                    if (m_unLoadItemCount > 0)
                    {
                        // The unload tip is posted with a delay of 3 so it appears after the
                        // station info has started showing.
                        PostDelayTimeExecuteAction(() =>
                        {
                            TipWindowUITask.ShowTipWindow(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_UnLoadSucceed));
                        }, 3);
                        // The count is cleared right after posting, so starting the item again
                        // does not repeat the tip.
                        m_unLoadItemCount = 0;
                    }


                },
                m_cbOnEnd = () =>
                {
                    // A 10-tick input block after the tip ends keeps a tap meant for the tip from
                    // reaching whatever shows next.
                    UIManager.Instance.GlobalUIInputBlockForTicks(10);
                    Debug.LogWarning("<color=red>[弹窗]</color>-空间站信息结束, Ticks: " + Timer.m_currTick);
                    m_isStationInfoShowQueueItemCompleted = true;
                },
            };
            UIManager.Instance.RegisterUIAction(item);
        }
        #endregion

        #region 空间站中的事件流
        protected void ShowQuestCompletePipeLine()
        {
            // The pending quest is read from m_readyForNpcDialogCompleteQuest right after this
            // check, and the branch below depends on it.
            CheckNpcDialogQuestForComplete();
            if (m_readyForNpcDialogCompleteQuest == null)
            {
                //当前没有任务需要提交，直接标识为完成，继续执行
                m_isQuestCompleteDialogtQueueItemCompleted = true;
            }
            else
            {
                //当前有任务可以进行提交
                UIManager.UIActionQueueItem item = new UIManager.UIActionQueueItem
                {
                    m_priority = UIActionQueueItemPriority.QuestNameShowPriority,
                    m_name = QuestCompleteQueueItemName,
                    m_blockGlobalUIInputForWaiting = true,
                    m_ignoreBlockGlobalUIInputForWaitingInProcessing = true,
                    m_cbCanStart = () => { return true; },
                    m_cbOnStart = () =>
                    {
                        // ShowQuestCompleteDialogPanel runs as the name tip's onEnd, so the quest
                        // name always shows first unless the quest's flags skip it.
                        ShowQuestNameTip(ShowQuestCompleteDialogPanel);
                    },
                    m_cbOnEnd = () =>
                    {
                        m_isQuestCompleteDialogtQueueItemCompleted = true;
                        UIManager.Instance.GlobalUIInputBlockForTicks(10);
                        // Logs the end of the whole entry sequence only when no accept-dialog item
                        // with that exact name is still queued, since that item would log the end
                        // itself.
                        if (!UIManager.Instance.IsUIActionQueueItemExist("QuestAcceptDialogForSpaceStationUI"))
                        {
                            Debug.LogWarning("<color=red>[弹窗]</color>-进站流程结束，Ticks: " + Timer.m_currTick);
                        }
                    },
                };
                UIManager.Instance.RegisterUIAction(item);

                // Stored so ShowQuestCompleteEffect can end this item later. Ending it there makes
                // the queue wait for the complete effect, not just the dialog.
                m_questCompleteQueueItem = item;
            }
        }

        /// <summary>
        /// 由于任务条件检查或者etitor执行 而受到的任务信息
        /// </summary>
        protected void ShowQuestAcceptDialogPanel()
        {
            //人物对话形式
            QuestWaitForAcceptInfo waitingAutoAcceptQuest = QuestBackgroundUITask.Instance.GetFirstAutoAcceptQuestForQuestAcceptDialog();
            // With no quest waiting for auto-accept, the step is marked complete and the entry
            // sequence is logged as finished.
            if (waitingAutoAcceptQuest == null)
            {
                m_isQuestAcceptDialogQueueItemCompleted = true;//当前无可接取
                Debug.LogWarning("<color=red>[弹窗]</color>-进站流程结束，Ticks: " + Timer.m_currTick);
            }
            else
            {
                UIManager.UIActionQueueItem item = new UIManager.UIActionQueueItem
                {
                    m_priority = UIActionQueueItemPriority.QuestAcceptDialogPriority,
                    m_name = "QuestAcceptDialogForSpaceStationUI",
                    m_blockGlobalUIInputForWaiting = true,
                    m_ignoreBlockGlobalUIInputForWaitingInProcessing = true,
                    m_cbOnEnd = () =>
                    {
                        UIManager.Instance.GlobalUIInputBlockForTicks(10);
                        Debug.LogWarning("<color=red>[弹窗]</color>-任务接受对话结束, Ticks: " + Timer.m_currTick);
                        m_isQuestAcceptDialogQueueItemCompleted = true;
                        Debug.LogWarning("<color=red>[弹窗]</color>-进站流程结束，Ticks: " + Timer.m_currTick);
                    },
                    m_cbCanStart = () => { return true; }
                };
                // Assigned after the initializer because the lambda refers to item, and C# does
                // not allow a local to be read inside its own initializer.
                item.m_cbOnStart = () =>
                {
                    Debug.LogWarning("<color=red>[弹窗]</color>-任务接受对话开始, Ticks: " + Timer.m_currTick);
                    // The queue item itself is passed along with three callbacks. The task pauses
                    // when the dialog opens and resumes on either a result or the third callback.
                    QuestUtilHelper.StartQuestAccpetDilaog(item,
                                                           new UnAcceptedQuestUIInfo(waitingAutoAcceptQuest),
                                                           () =>
                                                           {
                                                               Pause();
                                                           },
                                                           (rst, qid) =>
                                                           {
                                                               Resume(null, null);
                                                           },
                                                           () =>
                                                          {
                                                              Resume(null, null);
                                                          }
                                                           );
                    return;
                };
                UIManager.Instance.RegisterUIAction(item);
            }
        }

        protected void ShowSailReportPanel()
        {
            // Sail reports are only offered for entry types other than from-station and
            // from-battle.
            if (m_enterType == EnterSpaceStationType.FromStation || m_enterType == EnterSpaceStationType.FromBattle)
            {
                return;
            }
            // The invade id is cleared before the existence check, so it is cleared even when no
            // report ends up showing.
            PlayerCtx.GetLBSailReport().ClearInvadeId();
            // Shows only when a solar-system sail report event exists and the report is still new;
            // either failing skips queueing.
            if (!PlayerCtx.GetLBSailReport().IsAnySolarSystemSailReportEventExist()
                || !PlayerCtx.GetLBSailReport().IsNew())
            {
                return;
            }
            UIManager.UIActionQueueItem item = new UIManager.UIActionQueueItem
            {
                m_priority = UIActionQueueItemPriority.SailReportPriority,
                m_name = "SailReportUI",
                m_blockGlobalUIInputForWaiting = true,
                m_ignoreBlockGlobalUIInputForWaitingInProcessing = true,
                m_cbOnEnd = () =>
                {
                    Debug.Log("End");
                },
                m_cbCanStart = () => { return true; }
            };
            item.m_cbOnStart = () =>
            {
                Pause();
                SailReportUITask t = SailReportUITask.StartSailReportTask(CurrentIntent);
                // The queue item ends only through the sail report task's EventOnStop, so that
                // hook is attached only when a task was actually started.
                if (t != null)
                    t.EventOnStop += (tsk) =>
                    {
                        item.OnEnd();
                    };
            };
            UIManager.Instance.RegisterUIAction(item);
        }

        protected void ShowUserGuideTipWindow()
        {
            // The user guide starts only when no NPC quest hand-in is pending and no UI panel is
            // open, so it does not compete with the quest dialog chain.
            if (m_readyForNpcDialogCompleteQuest == null && !IsAnyUIPanelShow())
            {
                StartUserGuideItem();
            }
        }

        /// <summary>
        /// 评分UI开启
        /// </summary>
        protected void ShowAppScoreUITask()
        {
            UIManager.UIActionQueueItem item = new UIManager.UIActionQueueItem
            {
                m_priority = UIActionQueueItemPriority.AppScorePriority,
                m_name = "AppScroe",
                m_blockGlobalUIInputForWaiting = true,
                m_ignoreBlockGlobalUIInputForWaitingInProcessing = true,
                m_cbOnEnd = () =>
                {
                    Debug.Log("End");
                },
                m_cbCanStart = () =>
                {
                    // This check runs when the queue tries the item, not at registration, so entry
                    // state and app-score eligibility are read at that later moment. Entering
                    // after a space death always blocks it.
                    return m_enterType != EnterSpaceStationType.FromSpaceDeath && AppScoreUITask.CanDoAppScore();
                }
            };
            item.m_cbOnStart = () =>
            {
                Pause();
                AppScoreUITask.StartAppScoreUITask(CurrentIntent, () =>
                {
                    // The app score UI reports back through this callback, which ends the queue
                    // item so the next popup can run.
                    item.OnEnd();
                });
            };
            UIManager.Instance.RegisterUIAction(item);

        }

        /// <summary>
        /// 特殊礼包推荐弹窗
        /// </summary>
        protected void ShowSpecialGiftPackageRecommedPanel()
        {
            UIManager.UIActionQueueItem item = new UIManager.UIActionQueueItem
            {
                m_priority = UIActionQueueItemPriority.RecommendSpecialGiftPackagePriorty,
                m_name = "RecommendSpecialGiftPackage",
                m_blockGlobalUIInputForWaiting = true,
                m_ignoreBlockGlobalUIInputForWaitingInProcessing = true,
                m_cbOnEnd = () =>
                {
                    Debug.Log("End");
                },
                m_onlyTryOnce = true,
                m_cbCanStart = () =>
                {
                    // A special-edition build mark blocks the gift popup before any package data
                    // is read.
                    if (SDKHelper.IsSpecialEdition(SDKHelper.SpecialEditionMark.HuaWei))
                    {
                        return false;
                    }

                    LogicBlockRechargeGiftPackageClient lb = PlayerCtx.GetLBRechargeGiftPackage() as LogicBlockRechargeGiftPackageClient;
                    // Passing null asks for the recommended special package list. An empty list
                    // means there is nothing to recommend and no popup is shown.
                    List<LBRechargeGiftPackage> recommendList = lb.GetRecommedSpecialRechargeGiftPackageList(null);
                    if (recommendList.Count == 0)
                        return false;
                    // Gift recommendations never interrupt an active user guide.
                    if (UserGuideUITask.IsInUserGuide())
                    {
                        return false;
                    }
                    return true;
                }
            };
            item.m_cbOnStart = () =>
            {
                Pause();
                SpecialGiftPackageRecommendUITask.StartSpecialGiftPackageRecommendUITask(CurrentIntent, () =>
                {
                    item.OnEnd();
                });
            };
            UIManager.Instance.RegisterUIAction(item);
        }
        #endregion

        protected void ShowQuestNameTip(Action onEnd)
        {
            // m_readyForNpcDialogCompleteQuest must be non-null here. A quest flagged to hide its
            // target on the UI skips the tip and calls onEnd at once, with no delay or input
            // block.
            if (LBProcessingQuestBase.CheckQuestFlag(m_readyForNpcDialogCompleteQuest.GetConfInfo(), QuestFlag.QuestFlag_NotShowQuestTargetOnUI))
            {
                onEnd?.Invoke();
                return;
            }
            Debug.LogWarning("<color=red>[弹窗]</color>-开始显示任务信息, Ticks: " + Timer.m_currTick);
            // Global input is disabled under EnterStationUIBlockName for the duration of the tip
            // and enabled again under the same name in the delayed action below.
            UIManager.Instance.GlobalUIInputEnable(EnterStationUIBlockName, false);
            string questName = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(m_readyForNpcDialogCompleteQuest.GetConfInfo().NameStrKey);
            m_spaceStationUICtrl.ShowQuestMsg(questName, QuestUIHelper.GetProcessingQuestCompCondString(m_readyForNpcDialogCompleteQuest, null));
            //等待4s之后继续
            PostDelayTimeExecuteAction(() =>
            {
                // onEnd runs before input is re-enabled, so the next dialog has already started
                // when the block is lifted.
                onEnd?.Invoke();
                Debug.LogWarning("<color=red>[弹窗]</color>-结束显示任务信息, Ticks: " + Timer.m_currTick);
                UIManager.Instance.GlobalUIInputEnable(EnterStationUIBlockName, true);
                UIManager.Instance.GlobalUIInputBlockForTicks(10);
            }, 4);
        }

        protected void ShowQuestCompleteDialogPanel()
        {
            Debug.LogWarning("<color=red>[弹窗]</color>-任务对话弹窗开始, Ticks: " + Timer.m_currTick);
            UIManager.Instance.GlobalUIInputBlockForTicks(10);
            Pause();
            // The callback reports whether the talk dialog started. Success arms the complete
            // effect and sets the pipeline mask; failure hides the quest text. The task resumes in
            // both cases.
            QuestUtilHelper.StartQuestTalkDialogTask(m_readyForNpcDialogCompleteQuest, isStartSuccess =>
            {
                Debug.LogWarning("<color=red>[弹窗]</color>-任务对话弹窗结束, Ticks: " + Timer.m_currTick);
                UIManager.Instance.GlobalUIInputBlockForTicks(10);
                if (isStartSuccess)
                {
                    //当前有任务等待执行特效】
                    RegisterNeedQuestCompleteEffectEvent();
                    EnablePipelineStateMask(PipeLineStateMaskType.IsNpcDialogQuestComplete);
                }
                else
                {
                    m_spaceStationUICtrl.HideQuestMsg();
                }
                Resume(null, null);
            });
            //不再进行检查
            m_readyForNpcDialogCompleteQuest = null;
        }

        #region 任务领取完成的特效

        protected void RegisterNeedQuestCompleteEffectEvent()
        {
            // Resetting the event to null first makes ShowQuestCompleteEffect its only handler, so
            // repeated registration never stacks handlers.
            EventOnNeedQuestCompleteEffect = null;
            EventOnNeedQuestCompleteEffect += ShowQuestCompleteEffect;
        }

        protected void ShowQuestCompleteEffect()
        {
            // The event is cleared before anything else, so raising it again later does nothing
            // until it is re-armed.
            EventOnNeedQuestCompleteEffect = null;
            Debug.LogWarning("<color=red>[弹窗]</color>-任务完成特效开始, Ticks: " + Timer.m_currTick);
            UIManager.Instance.GlobalUIInputEnable(EnterStationUIBlockName, false);
            //滤镜特效是在BGWatching中进行处理的
            m_spaceStationUICtrl.ShowQuestCompleteInfo();
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_Quest_QuestComplete);

            // The delayed completion step is posted on the background watching task, which also
            // plays the filter effect, not on this task.
            BGWatchingUITask bgWatchingUITask = UIManager.Instance.FindUITaskWithName("BGWatchingUITask", true) as BGWatchingUITask;
            if (bgWatchingUITask != null)
            {
                bgWatchingUITask.PostDelayTimeExecuteAction(() =>
                {
                    // The null check and the reset below ensure the stored quest-complete queue
                    // item is ended once, and input is re-enabled together with that end after the
                    // delay of 4.
                    if (m_questCompleteQueueItem != null)
                    {
                        UIManager.Instance.GlobalUIInputEnable(EnterStationUIBlockName, true);
                        Debug.LogWarning("<color=red>[弹窗]</color>-任务完成特效结束, Ticks: " + Timer.m_currTick);
                        m_questCompleteQueueItem.OnEnd();
                        m_questCompleteQueueItem = null;
                    }
                }, 4);
            }
        }
        #endregion
    }
}

/*
 * Drives the space station main screen. Before starting, it stops leftover UI and fades out. It
 * may then play a tutorial cutscene. It reserves assets while reporting load progress, and finally
 * starts itself through the UI manager's prepare pipeline. Preparing sends several requests, and
 * they all report back to one completion method. Starting launches background, menu, mother ship
 * and item effect sub-tasks, and their ready flags decide when resource loading counts as
 * finished. Pause, resume and stop switch those sub-tasks and their event registrations in
 * matching pairs. A reset restarts the same task with an intent flag that the data-cache step
 * reads once and then clears.
 */
using EllaLio.ZendaNex.Runtime;
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.SDK;
using EllaLio.ProjectX.Runtime.SolarSystem;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class SpaceStationUITask : UITaskBase,CommonStrikeUtil.IStrikeSrcUITask
    {
        /// <summary>
        /// Sets the starting state: chat display is stopped with a speed of 2. The user info
        /// refresh time starts at DateTime.MinValue, so the first tick that meets the SDK
        /// conditions requests user info at once.
        /// </summary>
        public SpaceStationUITask(string name)
            : base(name)
        {
            m_isStopChatMsg = true;
            m_nextCalculatChatShowSpeedTime = DateTime.MinValue;
            m_chatListCache = new Queue<ChatUIInfo>();
            m_currChatDisplaySpeed = 2f;
            m_enterType = EnterSpaceStationType.FromStation;
            m_RecommendItemListEx = new List<FakeLBStoreItem>();
            m_nextUserInfoRefreshTime = DateTime.MinValue;
            m_defultUserInfoIntervalTime = 120d;
            // Two layers, indexed by position: 0 is the station business prefab and 1 is the
            // spaceport explain prefab. InitLayerState pushes m_layerArray[0] and [1], so this
            // order matters.
            m_layerDescArray = new LayerDesc[]
            {
                new LayerDesc
                {
                    m_layerName = "SpaceStationUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/StationVersionBusinessUIPrefab.prefab",
                    m_isUILayer = true,
                },
                new LayerDesc
                {
                    m_layerName = "SpaceStationIntroduceUILayer",
                    m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/InStation_ABS/SpaceportExplainUIPrefab.prefab",
                    m_isUILayer = true,
                },
            };
            // Each controller attaches to the root ("./") of a named layer. InitAllUIControllers
            // casts m_uiCtrlArray[0] to SpaceStationUIController and [1] to
            // SpaceStationIntroduceUIController, so the first two entries must keep this order.
            m_uiCtrlDescArray = new UIControllerDesc[]
            {
                new UIControllerDesc
                {
                    m_attachLayerName = "SpaceStationUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SpaceStationUIController"),
                    m_ctrlName = "SpaceStationUIController",
                },
                new UIControllerDesc
                {
                    m_attachLayerName = "SpaceStationIntroduceUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SpaceStationIntroduceUIController"),
                    m_ctrlName = "SpaceStationIntroduceUIController",
                },
                new UIControllerDesc
                {
                    m_attachLayerName = "SpaceStationIntroduceUILayer",
                    m_attachPath = "./",
                    m_ctrlTypeDNName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.SpaceStationIntroduceUIController"),
                    m_ctrlName = "SpaceStationIntroduceUIController",
                },
            };
            m_playerInfoList = new List<ProPlayerSimplestInfo>();
            m_functionOpenStateDisplayInfos = new List<FunctionOpenStateUtil.FunctionOpenStateDisplayInfo>();
        }

        private void CheckKey()
        {
        }

        public static void StartSpaceStationUITaskWithPrepare(
            Action<bool> onPrepareEnd,
            Action onUnloadResourceCompleted = null,
            EnterSpaceStationType enterType = EnterSpaceStationType.FromStation,
            Action onHidePreTask = null)
        {
			// 本任务启动前清空之前的遗留数据，比方说那些 ScreenFadeInOutUITask 或者上一个是本界面
			Clear4EnterSpaceStation();

            // Entering from space keeps the cached camera Z offset; every other enter type resets
            // the preference to 0 first.
            if (enterType != EnterSpaceStationType.FromSpace)
            {
                CommonUIUtil.SetClientPlayerPrefsInt("UseCachedCameraOffsetZ", 0);
            }

            // Everything after the fade runs in this callback. Each branch below ends in exactly
            // one call to StartSpaceStationUITaskImp, made either directly or when a cutscene
            // finishes.
            ScreenFadeInOutUITask.StartFadeOut(true,
                () =>
                {
                    ProjectXPlayerContext pxPlayerContext = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    // While the first-entry guide group is unfinished, its step is skipped and the
                    // cutscene plays before the task starts. onHidePreTask is invoked only on the
                    // two cutscene branches.
                    if (pxPlayerContext != null && !pxPlayerContext.GetLBUserGuide().IsStepGroupAlreadyCompleted(FirstEnterSpaceStationUserGuideGroupId))
                    {
                        // 新手引导第一次进入空间站专用
                        onHidePreTask?.Invoke();
                        UserGuideUITask.SkipStep(FirstEnterSpaceStationUserGuideStepId, true);
                        CutScenePlayerUITask.StartPlayCutSceneAnimation(GetEnterFirstSpaceStationCutSceneAssetPath(),
                            () =>
                            {
                                StartSpaceStationUITaskImp(onPrepareEnd, onUnloadResourceCompleted, enterType);
                            });
                        // Returning here keeps the fall-through call at the end of the callback
                        // from starting the task a second time while the cutscene is still
                        // playing.
                        return;
                    }
                    // The second cutscene needs three things: its guide group still unfinished, a
                    // processing quest with the given config id, and that quest's completion NPC
                    // located in the station the client is currently in. If any of them fails, the
                    // code falls through to a plain start.
                    if (pxPlayerContext != null && !pxPlayerContext.GetLBUserGuide().IsStepGroupAlreadyCompleted(EnterSecondSpaceStationUserGuideGroupId))
                    {
                        LBProcessingQuestBase questBase =
                            pxPlayerContext.GetLBQuest().GetFirstProcessingQuestByConfigId(
                                EnterSecondSpaceStationQuestConfigId);
                        if (questBase != null)
                        {
                            NpcDNId npcDNID = questBase.GetCompleteCondNpcDNId();
                            if (npcDNID.SpaceStationId == pxPlayerContext.CurrClentSpaceStationContext.SpaceStationID)
                            {
                                // 新手引导第二次进入空间站专用
                                onHidePreTask?.Invoke();
                                UserGuideUITask.SkipStep(EnterSecondSpaceStationUserGuideStepId, true);
                                CutScenePlayerUITask.StartPlayCutSceneAnimation(GetEnterSecondSpaceStationCutSceneAssetPath(),
                                    () =>
                                    {
                                        StartSpaceStationUITaskImp(onPrepareEnd, onUnloadResourceCompleted, enterType);
                                    });
                                return;
                            }
                        }
                    }
                    StartSpaceStationUITaskImp(onPrepareEnd, onUnloadResourceCompleted, enterType);
                }, true, true);
        }

        public static void ResetSpaceStationUIToNormalState(Action<bool> onResetEnd = null)
        {
	        // The tasks outside the station's base set are paused before the restart, so they do
	        // not stay drawn over the reset screen.
	        UIManager.Instance.PauseUITaskByTag("SpaceStationBaseUITaskTag");
            // The reset reuses the running task. The intent carries m_paramKeyResetToOrginalState
            // = true, which UpdateDataCache turns into the Normal panel state and the
            // IsResetToOrignalMode mask, then sets back to false. If the task is not found, only
            // an error is logged and onResetEnd is not called.
            UITaskBase spaceStationUITask = UIManager.Instance.FindUITaskWithName(TaskName);
            if (spaceStationUITask != null)
            {
                var intent = new UIIntentCustom(TaskName);
                intent.SetParam(m_paramKeyResetToOrginalState, true);
                UIManager.Instance.StartUITask(intent, true, true, null, onResetEnd);
            }
            else
            {
                Debug.LogError("<color=yellow>ResetSpaceStationUIToNormalState::SpaceStationUITask Must Be Started !</color>");
            }
        }
        
        public static void ResetSpaceStationUIForQuest(int questInstanceId, Action<bool> onEnd)
        {
	        // A failed reset reports false and stops there. A failed reset with a null onEnd also
	        // stops before the quest NPC call.
	        ResetSpaceStationUIToNormalState(res =>
            {
                if (!res)
                {
                    onEnd?.Invoke(false);
                    return;
                }
                // The task is looked up again after the reset. onEnd is handed on to
                // OpenRoomAndTalkToQuestNpc, so the final result comes from there.
                SpaceStationUITask spaceStationUITask = UIManager.Instance.FindUITaskWithName(TaskName) as SpaceStationUITask;
                spaceStationUITask.OpenRoomAndTalkToQuestNpc(questInstanceId, onEnd);
            });
        }
        
        public static void ResetUITaskWithTryStartQuestCompletedDialog()
        {
	        // The callback ignores the reset result. It shows the quest-complete pipeline only
	        // when the task exists and is Running at that moment.
	        Action<bool> onResetEnd = result =>
            {
                SpaceStationUITask spaceStationUITask = UIManager.Instance.FindUITaskWithName(TaskName) as SpaceStationUITask;
                if (spaceStationUITask != null)
                {
                    if (spaceStationUITask.State == TaskState.Running)
                    {
                        spaceStationUITask.ShowQuestCompletePipeLine();
                    }
                }
            };
            
            // These are the same pause-and-restart steps as ResetSpaceStationUIToNormalState; only
            // the completion callback differs.
            UIManager.Instance.PauseUITaskByTag("SpaceStationBaseUITaskTag");
            UITaskBase spaceStationUITask = UIManager.Instance.FindUITaskWithName(TaskName);
            if (spaceStationUITask != null)
            {
                var intent = new UIIntentCustom(TaskName);
                intent.SetParam(m_paramKeyResetToOrginalState, true);
                UIManager.Instance.StartUITask(intent, true, true, null, onResetEnd);
            }
            else
            {
                Debug.LogError("<color=yellow>ResetUITaskWithTryStartQuestCompletedDialog::SpaceStationUITask Must Be Started !</color>");
            }
        }

        protected static void StartSpaceStationUITaskImp(
            Action<bool> onPrepareEnd,
            Action onUnloadResourceCompleted = null,
            EnterSpaceStationType enterType = EnterSpaceStationType.FromStation)
        {
	        // Two sets are built. spaceStationReserveSet is what gets loaded. reseveSet is what
	        // the unload pass keeps, and on memory-rich devices it also holds the solar system
	        // paths. Those solar system assets therefore survive the unload there, but they are
	        // not loaded here.
	        HashSet<string> spaceStationReserveSet = CollectResPathForReserve();
            HashSet<string> reseveSet = new HashSet<string>(spaceStationReserveSet);
            if (GameManager.Instance.IsMemoryRich())
            {
                HashSet<string> solarSystemReserveSet = SolarSystemTask.CollectResPathForReserve();
                reseveSet.UnionWith(solarSystemReserveSet);
            }
            // Progress is measured against the station set only. Example: with 40 reserved paths,
            // the tenth asset-loaded event reports 10 / 40 = 0.25. The float cast keeps the
            // division from truncating to 0.
            int reserveAssetTotalCount = spaceStationReserveSet.Count;
            int loadedAssetCount = 0;

            Action onAssetLoaded = null;
            onAssetLoaded = () =>
            {
                loadedAssetCount++;
                UpdateLoadingProcessValue(loadedAssetCount / (float)reserveAssetTotalCount, enterType);
            };
            // The handler is removed in the reserve completion callback below, so asset loads
            // after that point no longer move the loading value.
            ResourceManager.Instance.EventOnAssetLoaded += onAssetLoaded;

            // The order is fixed: unload unused resources while keeping reseveSet, run
            // onUnloadResourceCompleted, reserve the station assets with dependencies only, and
            // only then start the task with its enter type set in the intent.
            ResourceManager.Instance.UnloadUnusedResourceAll(() =>
            {
                onUnloadResourceCompleted?.Invoke();
                ResourceManager.Instance.StartReserveAssetsCorutine(
                    spaceStationReserveSet,
                    new Dictionary<string, UnityEngine.Object>(),
                    () =>
                    {
                        ResourceManager.Instance.EventOnAssetLoaded -= onAssetLoaded;
                        var intent = new UIIntentCustom(TaskName);
                        intent.SetParam(m_paramKeyEnterType, enterType);
                        UIManager.Instance.StartUITaskWithPrepare(intent, onPrepareEnd);
                    },
                    isDependenciesOnly: true);
            }, reseveSet);
        }

        /// <summary>
        /// Merges the reserve paths of the sub-screens into one set; the memory-rich branch adds
        /// six more screens. A path listed by several screens ends up only once, because the list
        /// is copied into a HashSet.
        /// </summary>
        public static HashSet<string> CollectResPathForReserve()
        {
	        HashSet<string> resSet = new HashSet<string>();
            
            List<string> reserveList = new List<string>();
            MenuPanelUITask.CollectResPathForReserve(reserveList);
            MotherShipUITask.CollectResPathForReserve(reserveList);
            if (GameManager.Instance.IsMemoryRich())
            {
                ItemStoreUITask.CollectResPathForReserve(reserveList);
                ChatUITask.CollectResPathForReserve(reserveList);
                ShipHangarUITask.CollectResPathForReserve(reserveList);
                ShipStrikeUITask.CollectResPathForReserve(reserveList);
                StarMapForSolarSystemUITask.CollectResPathForReserve(reserveList);
                StarMapForStarfieldUITask.CollectResPathForReserve(reserveList);
            }

            foreach (string path in reserveList)
            {
                resSet.Add(path);
            }
            return resSet;
        }

        /// <summary>
        /// Clears the pending UI action, stops task groups 4 and 6, and stops ScreenFadeInOutUITask
        /// before a new entry begins.
        /// </summary>
        protected static void Clear4EnterSpaceStation()
        {
	        UIManager.Instance.ClearCurrRunningUIAction();
            UIManager.Instance.StopUITaskByGroup(4);
            UIManager.Instance.StopUITaskByGroup(6);
            UIManager.Instance.StopUITask("ScreenFadeInOutUITask");
        }

        /// <summary>
        /// Sends five requests, or six when the SDK is in use. Each completion calls
        /// OnAllReqPrepareEnterSpaceStationSucceed with the same onPrepareEnd. Only AutoUnLoad also
        /// receives the intent.
        /// </summary>
        public override void PrepareForStartOrResume(UIIntent intent, Action<bool> onPrepareEnd)
        {
			// 可能之前有处理中的任务提交到这个时间点才成功的，这里校验一次
            QuestUtilHelper.ConfirmProcessingWaitConfirmQuests(this);
            GetSolarSystemPlayerListInfo(() =>
            {
                OnAllReqPrepareEnterSpaceStationSucceed(onPrepareEnd);
            });

            GetStationDynamicNpcTalker(() =>
            {
                OnAllReqPrepareEnterSpaceStationSucceed(onPrepareEnd);
            });
            
            AutoUnLoad(() =>
            {
                OnAllReqPrepareEnterSpaceStationSucceed(onPrepareEnd);
            },intent);

            AutoReLoadAmmo(() =>
            {
                OnAllReqPrepareEnterSpaceStationSucceed(onPrepareEnd);
            });

            RequestGuildCompensationList(() =>
            {
                OnAllReqPrepareEnterSpaceStationSucceed(onPrepareEnd);
            });
            
            if (SDKHelper.IsUseSdk())
            {
               // 请求礼包内容
               RequestGiftPackageList(() =>
               {
                   OnAllReqPrepareEnterSpaceStationSucceed(onPrepareEnd);
               });
            }
        }
        
        /// <summary>
        /// Fills the function open-state display list after base initialization, before the manager
        /// starts the task.
        /// </summary>
        public override void InitlizeBeforeManagerStartIt() 
        {
	        base.InitlizeBeforeManagerStartIt();
            InitFunctionOpenStateDisplayInfos();
        }

        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
			// 重置用户引导界面
			UserGuideUITask.ResetUserGuideUITask();

			// 必须放到最开始初始化，因为执行流程会加入各种标志，影响 Pipeline 表数据的获取
			m_currPipeLineCtx = GetPipeLineCtx();
			// Marking every part for update makes the first pipeline run refresh all of them.
			m_currPipeLineCtx.AddUpdateMask(PipelineCtxMask.PipeLineCtxAll);
            
            // The sub-tasks start after base.OnStart. IsLoadAllResCompleted then waits for each
            // sub-task's ready flag before resource loading counts as done.
            bool res = base.OnStart(intent, onPipelineEnd);

            // 启动空间站——背景音效
            StartSpaceStaionBGTask();
            RegisterSpaceStationBGTaskEvent();

            // 启动空间站——原菜单栏
            StartMenuPanelUITask();
            RegisterMenuPanelEvent();

            // 启动母舰面板
            StartMotherShipUITask();
            RegisterMotherShipUIEvent();
            RegisterBlackMarkUIEvent();
            StartItemObtainEffectUITask();

            return res;
        }

        /// <summary>
        /// A new intent reruns the update pipeline with that intent on the existing task.
        /// </summary>
        public override bool OnNewIntent(UIIntent intent, Action<bool> onPipelineEnd)
        {
	        return StartUpdatePipeLine(intent, false, false, true, onPipelineEnd);
        }

        /// <summary>
        /// Pauses the menu, mother ship and item effect sub-tasks. The background task is not
        /// paused here, but its station input is disabled. The seven unregister calls below match
        /// the seven register calls in OnResume, so quest, rescue, signal and the other updates
        /// stop reaching the screen while it is paused.
        /// </summary>
        protected override void OnPause()
        {
			if (m_menuPanelUITask != null)
            {
                m_menuPanelUITask.Pause();
            }

            if (m_motherShipUITask != null)
            {
                m_motherShipUITask.Pause();
            }

            if (m_itemObtainEffectUITask != null)
            {
                m_itemObtainEffectUITask.Pause();
            }

            SceneManager.Instance.Enable3DLayerBlur(false);
            m_spaceStationUICtrl.EnableSpaceStationBGImage(false);
            
            // 禁止背景交互响应
            m_spaceStationBGTask.SetStationInputEnable(false);

            UnRegisterQuestEvent();
            UnRegisterRescueEvent();
            UnRegisterSignalEvent();
            UnRegisterCrackEvent();
            UnRegisterDelegateMissionStateUpdateEvent();
            UnRegisterProduceCompleteEvent();
            UnRegisterPDSDKEvent();
            // ResetRecommendFlag receives true on pause and false on stop.
            ResetRecommendFlag(true);
            
            base.OnPause();
        }

        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
	        // Resumes the background and item effect sub-tasks, then re-pushes any of the two
	        // layers that has left the scene stack.
	        if (m_spaceStationBGTask != null)
            {
                m_spaceStationBGTask.Resume();
            }

            if (m_itemObtainEffectUITask != null)
            {
                m_itemObtainEffectUITask.Resume();
            }
            
            // 根据是否可用更新沉浸模式设置
            InitLayerState();

            //从母舰返回空间站
            SetMaskStateForResume();

            // 所有任务都恢复，SpaceStationUITask 就会接管主界面的显示（比如立马收到提交任务需要对话的通知）
            m_itemObtainEffectUITask.BringLayerToTop();
            m_spaceStationUICtrl.FixChatMessagePosition();

            bool res = base.OnResume(intent, onPipelineEnd);

            // Events are registered again only after base.OnResume. OnPause does the reverse and
            // drops them before base.OnPause.
            RegisterQuestEvent();
            RegisterRescueEvent();
            RegisterSignalEvent();
            RegisterCrackEvent();
            RegisterDelegateMissionStateUpdateEvent();
            RegisterProduceCompleteEvent();
            RegisterPDSDKEvent();
            return res;
        }

        protected override void OnStop()
        {
			// Each sub-task's events are removed before that sub-task is stopped. The
			// player-context unregistrations run only while PlayerCtx is set, whereas the SDK
			// events are removed unconditionally.
			if (m_spaceStationBGTask != null)
            {
                UnRegisterSpaceStationBGTaskEvent();
                m_spaceStationBGTask.Stop();
            }
            
            if (m_menuPanelUITask != null)
            {
                UnRegisterMenuPanelEvent();
                m_menuPanelUITask.Stop();
            }

            if (m_motherShipUITask != null)
            {
                UnRegisterMotherShipUIEvent();
                m_motherShipUITask.Stop();
            }

            if (m_itemObtainEffectUITask != null)
            {
                m_itemObtainEffectUITask.Stop();
            }

            if (PlayerCtx != null)
            {
                UnRegisterRescueEvent();
                UnRegisterSignalEvent();
                UnRegisterUIControllerEvent();
                UnRegisterChatNetWorkEvent();
                UnRegisterQuestEvent();
                UnRegisterCrackEvent();
                UnRegisterDelegateMissionStateUpdateEvent();
                UnRegisterProduceCompleteEvent();
                UnregisterBlackMarkUIEvent();
            }
            UnRegisterPDSDKEvent();
            SceneManager.Instance.Enable3DLayerBlur(false);
            if (m_spaceStationUICtrl != null)
            {
                m_spaceStationUICtrl.EnableSpaceStationBGImage(false);
            }
            ClearForQuestDialog();
            // A running ActionPlanManagerUITask is paused, not stopped, when the station task
            // stops.
            UITaskBase actionPlanUITask = UIManager.Instance.FindUITaskWithName("ActionPlanManagerUITask");
            if (actionPlanUITask != null && actionPlanUITask.State == TaskState.Running)
            {
                actionPlanUITask.Pause();
            }

            ResetRecommendFlag(false);
            base.OnStop();
        }

        protected override void OnTick()
        {
			base.OnTick();

            // Nothing below runs until InitAllUIControllers has cast the main controller.
            if (m_spaceStationUICtrl == null)
            {
                return;
            }
            
            // Chat ticker: while the controller reports that it is not scrolling, one queued
            // message is taken and shown with its channel name text. Example: three queued
            // messages each wait for the previous scroll to end, so they appear over at least
            // three ticks.
            if (!m_spaceStationUICtrl.DoChatScroll())
            {
                if (m_chatListCache != null && m_chatListCache.Count > 0)
                {
                    UpdateChatMsgDisPlayTime();
                    m_lastChatInfo = m_chatListCache.Dequeue();
                    m_spaceStationUICtrl.SetNewMessage(ChatUIHelper.GetChatMsgNameText(m_lastChatInfo.m_chatChannel, 
                        m_lastChatInfo.m_chatInfo.m_playerInfo.m_name), ChatUIHelper.ConvertContentToView(m_lastChatInfo.m_chatInfo));
                }
            }

            CheckKey();
            
            // User info is requested only with the SDK, outside iOS review, and while no UI panel
            // is showing. Until m_nextUserInfoRefreshTime is moved past the current time, every
            // qualifying tick calls GetUserInfoState again.
            if (SDKHelper.IsUseSdk() && !SDKHelper.IsIosReview && !IsAnyUIPanelShow())
            {
                if (m_nextUserInfoRefreshTime < DateTime.Now)
                {
                    GetUserInfoState();
                }
            }
        }

        protected override bool IsNeedUpdateDataCache()
        {
	        // Returns true, so every pipeline run calls UpdateDataCache.
	        return true;
        }

        protected override void UpdateDataCache()
        {
	        // The chat tip view and the recommend data are rebuilt only on init and resume
	        // pipelines.
	        if (m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume)
            {
                ResetChatMsgTipView();
                CollectRecommendItemDataCache();
            }
	        
			UIIntentCustom intent = m_currIntent as UIIntentCustom;
	        if (intent == null)
	        {
				return;
	        }
	        // The reset flag is read once and written back as false, so a later pipeline run with
	        // the same intent does not reset again.
	        bool isResetToOrginalMode = intent.GetStructParam<bool>(m_paramKeyResetToOrginalState);
	        if (isResetToOrginalMode)
	        {
		        m_currPanelState = PanelState.Normal;
		        EnablePipelineStateMask(PipeLineStateMaskType.IsResetToOrignalMode);
		        intent.SetParam(m_paramKeyResetToOrginalState, false);
	        }
        }

        protected override bool IsNeedLoadDynamicRes()
        {
	        // A reset skips dynamic loading entirely. Otherwise IsNeedUpdateRecommend runs first
	        // with its return value unused, and loading happens when either the one-time load mask
	        // or the Recommend mask is set.
	        if (IsPipelineStateMaskNeedUpdate(PipeLineStateMaskType.IsResetToOrignalMode))
	        {
		        return false;
	        }

	        IsNeedUpdateRecommend();
	        return m_currPipeLineCtx.IsNeedUpdate(PipelineCtxMask.LoadDynamicResOnce) || m_currPipeLineCtx.IsNeedUpdate(PipelineCtxMask.Recommend);
        }

        protected override List<string> CollectAllDynamicResForLoad()
        {
	        List<string> resPathList = new List<string>();

            // Player avatars, profession icons and the faction icon for the current solar system
            // are gathered on the one-time load and on any run that is not an NPC dialog.
            // InitLayerStateOnLoadAllResCompleted clears LoadDynamicResOnce, so later runs gather
            // them only outside NPC dialogs.
            if (m_currPipeLineCtx.IsNeedUpdate(PipelineCtxMask.LoadDynamicResOnce) || !m_currPipeLineCtx.IsNeedUpdate(PipelineCtxMask.IsNpcDialog))
            {
                foreach (ProPlayerSimplestInfo playerInfo in m_playerInfoList)
                {
                    int avatarId = playerInfo.AvatarId;
                    // An avatar id of 0, a missing config entry or an empty ResPath adds nothing.
                    // Two players with the same avatar id yield a single path because of the
                    // Contains check.
                    if (avatarId != 0)
                    {
                        ConfigDataNpcTalkerResInfo configDataNpcTalkerResInfo =
                            ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcTalkerResInfo(avatarId);
                        if (configDataNpcTalkerResInfo != null && !string.IsNullOrEmpty(configDataNpcTalkerResInfo.ResPath))
                        {
                            string resFullPath = CommonLogicUtil.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", configDataNpcTalkerResInfo.ResPath);
                            if (!resPathList.Contains(resFullPath))
                            {
                                resPathList.Add(resFullPath);
                            }
                        }
                    }
                }
                
                NpcUIHelper.CollectProfessionTypeIconResPath(resPathList);

                GuildUIHelper.CollectSSystemOccupyFactionIconResPath(PlayerCtx.GetLBCharacter().GetSolarSystemId(), resPathList);
            }

            // Recommend item resources and common item icons are added to the same list when the
            // Recommend mask is set.
            if (m_currPipeLineCtx.IsNeedUpdate(PipelineCtxMask.Recommend))
            {
                CollectRecommendItemRes(resPathList);
                StoreItemUIHelper.CollectCommonItemIconCommonResPath(resPathList);
            }

            return resPathList;
        }

        protected override bool IsLoadAllResCompleted()
        {
	        // Loading counts as complete only when the base resources are done and all four
	        // sub-tasks have reported ready.
	        return base.IsLoadAllResCompleted() && m_isMenuPanelUITaskReadyToShow && m_isMotherShipUITaskReadyToShow
                && m_isSpaceStionBGTaskReadyToShow && m_isItemObtainEffectUITaskReadyToShow;
        }

        protected override void InitLayerStateOnLoadAllResCompleted()
        {
	        // Clearing LoadDynamicResOnce here means only the first completed load gathers player
	        // resources regardless of NPC dialog state.
	        m_currPipeLineCtx.ClearUpdateMask(PipelineCtxMask.LoadDynamicResOnce);
	        InitLayerState();
        }

        private void InitLayerState()
        {
	        if (m_layerArray == null || m_layerArray.Length < 1)
            {
                Debug.LogError("SpaceStationUITask error: m_layerArray == null || m_layerArray.Length < 1");
                return;
            } 
            
            // Each layer is pushed only if it is not already in the stack, so calling this again
            // on resume does not push a layer twice.
            if (m_layerArray[0].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[0]);
            }
            
            if (m_layerArray[1].State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[1]);
            }
        }

        protected override void InitAllUIControllers()
        {
	        base.InitAllUIControllers();
            if (m_uiCtrlArray == null || m_uiCtrlArray.Length < m_uiCtrlDescArray.Length)
            {
                Debug.LogError("SpaceStationUITask InitAllUIControllers error: m_uiCtrlArray == null || m_uiCtrlArray.Length < m_uiCtrlDescArray.Length");
                return;
            }

            // Because of the null checks, the controllers are cast once and kept on later calls.
            // The event registrations after them run on every call.
            if (m_spaceStationUICtrl == null)
            {
                m_spaceStationUICtrl =
                    m_uiCtrlArray[0] as SpaceStationUIController;
            }
            if (m_spaceStationIntroduceUICtrl == null)
            {
                m_spaceStationIntroduceUICtrl =
                    m_uiCtrlArray[1] as SpaceStationIntroduceUIController;
            }
            RegisterUIControllerEvent();
            RegisterChatNetWorkEvent();
            RegisterQuestEvent();
            RegisterSignalEvent();
            RegisterRescueEvent();
            RegisterCrackEvent();
            RegisterDelegateMissionStateUpdateEvent();
            RegisterProduceCompleteEvent();
            RegisterRecommendUIEvent();
            RegisterPDSDKEvent();
        }

        protected override void PostOnLoadAllResCompleted()
        {
	        // On the first pipeline, each sub-task returns from its redirected pipeline. When this
	        // run loaded the layer, this task's layer is brought to top first, then each
	        // sub-task's layer in turn, so the item effect layer is brought up last.
	        if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                //将子任务结束重定向流水线标志
                m_spaceStationBGTask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                m_menuPanelUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                m_motherShipUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
                m_itemObtainEffectUITask.ReturnFromRedirectPipLineOnLoadAllResCompleted();
            }
            
            if (m_currPipeLineCtx.m_layerLoadedInPipe)
            {
                BringLayerToTop();
                m_menuPanelUITask.BringLayerToTop();
                m_motherShipUITask.BringLayerToTop();
                m_itemObtainEffectUITask.BringLayerToTop();
            }
            base.PostOnLoadAllResCompleted();
        }

        protected override void UpdateView()
        {
	        // Init-only view work runs on the first pipeline, and the five updates after it run
	        // every time. mto is invoked last, and only when the NPC-dialog quest-complete mask is
	        // set and mto is not null.
	        if (m_currPipeLineCtx.m_isInitPipeLine)
            {
                UpdateView_Init();
            }

            UpdateFunctionOpenStateInview(false);
            UpdateView_SubPanelInfo();
            UpdateView_StationUI();
            UpdateView_StationBGInfo();
            UpdateView_Recharge();

            if (IsPipelineStateMaskNeedUpdate(SpaceStationUITask.PipeLineStateMaskType.IsNpcDialogQuestComplete)
                && mto != null)
            {
                mto();
            }
        }
    }
}

/*
 * Handles the solar-system map task's start, stop and event wiring. A static entry point collects
 * asset paths for the current ship, the solar system and the resident UI, then unloads unused
 * resources. It preloads those assets while reporting loading progress, then creates the task by
 * type name and starts it with an intent. OnStart copies the intent values into the default
 * pipeline context, runs the base start, subscribes to player-context events and starts the UI and
 * network-watching tasks. OnStop reverses these steps. Pipeline-context factories tag pooled
 * contexts for server sync, scene animation or custom resource loads.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using ProtoBuf;
using EllaLio.ZendaNex;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Resource;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class SolarSystemTask : MapSceneTaskBase, IClientSpaceShipEventListener, IClientSpaceObjectEventListener
    {
        /// <summary>
        /// Uses the class name as the task name, so lookups by name such as
        /// TaskManager.StopTaskWithTaskName match "SolarSystemTask".
        /// </summary>
        public SolarSystemTask()
            : base(typeof(SolarSystemTask).Name)
        {
            // Converts each method group to a delegate once and keeps it in a field, so later code
            // can pass the same instance instead of creating a new delegate each time.
            m_updateSpaceObjectStateFromLogicDataAction = UpdateSpaceObjectStateFromLogicData;
            m_updateSpaceObjectHudFromLogicDataAction = UpdateSpaceObjectHudFromLogicData;
        }

        /// <summary>
        /// Loads everything the solar system needs before the task exists, then starts it. The
        /// enter type and manual-show flag travel to OnStart through the intent. onSolarSystemStart
        /// receives the started task, or null if Start fails. onUnloadResourceCompleted runs first
        /// inside the unload callback, before any preloading begins.
        /// </summary>
        public static void StartSolarSystemTask(EnterSolarSystemType enterType= EnterSolarSystemType.FromSpace,bool isShowByManual=false,Action<SolarSystemTask> onSolarSystemStart=null, Action onUnloadResourceCompleted = null)
        {
            Debug.Log("StartSolarSystemTask !!");
            // The context is only used for this log line, so a null context just skips the log and
            // loading still proceeds.
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                Debug.Log(string.Format("StartSolarSystemTask !! SolarSystemID = {0}", context.CurrClientSolarSystem.ConfInfo.Id));
            }
            // Only this set is preloaded and counted for progress. The copy below, which may be
            // enlarged, goes only to UnloadUnusedResourceAll.
            HashSet<string> solarSystemReserveSet = CollectResPathForReserve();
            HashSet<string> asyncReserveSet = new HashSet<string>(solarSystemReserveSet);
            // When memory is rich, the space station UI paths are added to the copy only, so they
            // never affect the progress fraction.
            if (GameManager.Instance.IsMemoryRich())
            {
                HashSet<string> spaceStationUITaskReserveSet = SpaceStationUITask.CollectResPathForReserve();
                asyncReserveSet.UnionWith(spaceStationUITaskReserveSet);
            }
            // The remaining steps run inside this completion callback, so nothing is preloaded
            // until the unload has finished.
            ResourceManager.Instance.UnloadUnusedResourceAll(() =>
            {
                if (onUnloadResourceCompleted != null)
                {
                    onUnloadResourceCompleted();
                }

                // The progress fraction is loaded events divided by the reserve set size. For
                // example, with 40 paths, the tenth EventOnAssetLoaded reports 10 / 40f = 0.25.
                // The float cast keeps the division from truncating to 0.
                int reserveAssetTotalCount = solarSystemReserveSet.Count;
                int loadedAssetCount = 0;
                Action onAssetLoaded = () => {
                    loadedAssetCount++;
                    UpdateLoadingProcessValue(loadedAssetCount / (float)reserveAssetTotalCount,enterType);
                };
                // The handler is attached just before preloading and detached first thing in its
                // completion callback, so progress is only counted during this reserve pass.
                ResourceManager.Instance.EventOnAssetLoaded+= onAssetLoaded;

                ResourceManager.Instance.StartReserveAssetsCorutine(solarSystemReserveSet, new Dictionary<string, UnityEngine.Object>(), () => {
                    

                    Debug.Log("StartSolarSystemTask !! ReserveAssets end");

                    ResourceManager.Instance.EventOnAssetLoaded -= onAssetLoaded;

                    // The task is created by its assembly-qualified type name through ClassLoader
                    // rather than with new. If creation fails, this returns without calling
                    // onSolarSystemStart at all, unlike the Start failure below.
                    TypeDNName taskName = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.SolarSystemTask");
                    Task startTask = ClassLoader.Instance.CreateInstance(taskName) as Task;
                    if (startTask == null)
                    {
                        Debug.LogError("SolarSystemTask create fail");
                        return;
                    }
                    // These keys are the same ones ProcessStartParam reads back, so both sides
                    // must keep using m_paramKeyShowByManual and m_paramKeyEnterType.
                    SolarSystemIntent intent = new SolarSystemIntent();
                    intent.SetParam(m_paramKeyShowByManual, isShowByManual);
                    intent.SetParam(m_paramKeyEnterType, enterType);
                    Debug.Log("SolarSystemTask prepare start");
                    // Start leads to OnStart on the new instance, which applies the intent and
                    // runs the base pipeline start.
                    var ret = startTask.Start(intent, null);
                    if (!ret)
                    {
                        Debug.LogError("SolarSystemTask start fail");
                        if (onSolarSystemStart != null)
                        {
                            onSolarSystemStart(null);
                        }
                        return;
                    }
                    if (onSolarSystemStart != null)
                    {
                        onSolarSystemStart(startTask as SolarSystemTask);
                    }
                    // A direct cast, not as, is used here, so a player context of another type
                    // would throw. Data sections are flushed only after a successful start.
                    ProjectXPlayerContext ctx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                    ctx.FlushDataSections();

                }, true, 1800);
            } ,asyncReserveSet);
        }

        /// <summary>
        /// Builds the deduplicated set of asset paths to keep loaded: ship art and its LOD0 model
        /// when a current ship exists, station and stargate art of the current system, resident UI,
        /// extra UI when memory is rich, and two fixed tactical-view assets.
        /// </summary>
        public static HashSet<string> CollectResPathForReserve()
        {
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            HashSet<string> resSet = new HashSet<string>();
            List<string> resList = new List<string>();

            // GetLBCharacter() is dereferenced without a null check. The current ship is cast
            // directly to LBStaticPlayerShipClient, so a ship of another type would throw.
            if (context != null && context.GetLBCharacter().GetCurrShip() != null)
            {
                // 飞船模型资源
                LogicBlockShipCompStaticResource sscsr = ((LBStaticPlayerShipClient)context.GetLBCharacter().GetCurrShip()).GetLBResouce();
                sscsr.CollectAllResources(resList);

                // 飞船中等级模型资源
                resList.Add(sscsr.GetArtLOD0ResourcePath());
            }

            // 当前星图资源
            CollectCurrSolarSystemResPathForReserve(resList);

            // solarsystemUITask常驻
            SolarSystemUITask.CollectResPathForReserve(resList);

            // solarsystemNoticeUITask常驻
            SolarSystemNoticeAndNPCChatUITask.CollectResPathForReserve(resList);

            // The additional UI sets below are preloaded only on memory-rich devices. Otherwise
            // those UIs are left out of the reserve set.
            if (GameManager.Instance.IsMemoryRich())
            {
                // 任务列表UI
                QuestListUITask.CollectResPathForReserve(resList);

                // 整备界面UI
                ShipHangarItemStoreUITask.CollectResPathForReserve(resList);

                // 聊天UI
                ChatUITask.CollectResPathForReserve(resList);

                // 边缘菜单UI
                MenuPanelUITask.CollectResPathForReserve(resList);

                   
                    // 星域地图UI
                StarMapForSolarSystemUITask.CollectResPathForReserve(resList);

                     // 星图地图UI
                StarMapForStarfieldUITask.CollectResPathForReserve(resList);                
            }
                   
                // PVE战斗指示物模型               
                    resList.Add("Assets/GameProject/RuntimeAssets/UI/Material_ABS/SolarSystemLineMat.mat");
                    resList.Add("Assets/GameProject/RuntimeAssets/UI/3DUISource_ABS/TacticalView_MarkNumber_Pfb.prefab");

                // Paths can repeat across collectors, for example a shared UI asset. Copying
                // through the HashSet keeps each path once, so every path is reserved and counted
                // for progress only once.
                foreach (var res in resList)
            {
                resSet.Add(res);
            }

            return resSet;
        }

        /// <summary>
        /// Appends art paths for every space station and stargate in the player's current solar
        /// system. An entry is skipped when its config lookup returns null or its ArtResource is
        /// empty, and a missing context or system info adds nothing.
        /// </summary>
        protected static void CollectCurrSolarSystemResPathForReserve(List<string> resList)
        {
            ProjectXPlayerContext context = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (context != null)
            {
                GDBSolarSystemInfo currSolarSystemInfo = context.GetLBCharacter().GetCurrGDBSolarSystemInfo();
                if (currSolarSystemInfo != null)
                {
                    // spaceStation
                    foreach (var ss in currSolarSystemInfo.SpaceStations)
                    {
                        var ssConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceStationResInfo(ss.ResId);
                        if (ssConf != null && !string.IsNullOrEmpty(ssConf.ArtResource))
                        {
                            // Builds the full asset path under the Scenes runtime folder from the
                            // configured art name.
                            string res = CommonLogicUtil.GetSpaceStationArtResFullPath("Assets/GameProject/RuntimeAssets/Scenes/", ssConf.ArtResource);
                            resList.Add(res);
                        }
                    }

                    // stargate
                    foreach (var sg in currSolarSystemInfo.StarGates)
                    {
                        var sgConf = ConfigDataHelper.ConfigDataLoader.GetConfigDataStarGateInfo(sg.ConfTempleteId);
                        if (sgConf != null && !string.IsNullOrEmpty(sgConf.ArtResource))
                        {
                            string res = CommonLogicUtil.GetStarGateArtResFullPath("Assets/GameProject/RuntimeAssets/Scenes/", sgConf.ArtResource);
                            resList.Add(res);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets up the default context as an Init pass with the resource cache locked.
        /// ProcessStartParam casts m_pipeCtxDefault directly to SolarSystemTaskUpdatePipeLineCtx,
        /// so this override must keep creating that type.
        /// </summary>
        protected override void InitPipeCtxDefault()
        {
            m_pipeCtxDefault = new SolarSystemTaskUpdatePipeLineCtx {
                m_type = SolarSystemTaskUpdatePipeLineCtx.CtxType.Init,
                m_lockResCache = true
            };
        }

        /// <summary>
        /// Lets the base class allocate pipeline contexts of this task's subtype.
        /// </summary>
        protected override MapSceneUpdatePipeLineCtxBase CreatePipeLineCtx()
        {
            return new SolarSystemTaskUpdatePipeLineCtx ();
        }

        /// <summary>
        /// Takes a context from the base allocator and marks it as a server-sync pass carrying the
        /// sync message. It returns null if the allocated context is not this subtype, so callers
        /// must check the result.
        /// </summary>
        protected SolarSystemTaskUpdatePipeLineCtx CreateSyncPipeCtx(SpaceObjectSyncNtf msg)
        {
            SolarSystemTaskUpdatePipeLineCtx pipeLineCtx = AllocPipeLineCtx () as SolarSystemTaskUpdatePipeLineCtx;
            if (pipeLineCtx != null)
            {
                pipeLineCtx.m_type = SolarSystemTaskUpdatePipeLineCtx.CtxType.SyncFromServer;
                pipeLineCtx.m_syncMsg = msg;
                return pipeLineCtx;
            }
            return null;
        }

        /// <summary>
        /// Same allocation pattern as CreateSyncPipeCtx, but it tags the context for a scene camera
        /// animation message.
        /// </summary>
        protected SolarSystemTaskUpdatePipeLineCtx CreateSceneAnimationPipeCtx(SceneCameraAnimationInfoNtf msg)
        {
            SolarSystemTaskUpdatePipeLineCtx pipeLineCtx = AllocPipeLineCtx() as SolarSystemTaskUpdatePipeLineCtx;
            if (pipeLineCtx != null)
            {
                pipeLineCtx.m_type = SolarSystemTaskUpdatePipeLineCtx.CtxType.SceneAnimation;
                pipeLineCtx.m_sceneAnimationMsg = msg;
                return pipeLineCtx;
            }
            return null;
        }

        /// <summary>
        /// Same allocation pattern, tagging a custom pass that loads the given resource list. The
        /// list is stored by reference, not copied.
        /// </summary>
        protected SolarSystemTaskUpdatePipeLineCtx CreateCustomPipeCtx(List<string> resList)
        {
            SolarSystemTaskUpdatePipeLineCtx pipeLineCtx = AllocPipeLineCtx () as SolarSystemTaskUpdatePipeLineCtx;
            if (pipeLineCtx != null)
            {
                pipeLineCtx.m_type = SolarSystemTaskUpdatePipeLineCtx.CtxType.Custom;
                pipeLineCtx.m_customResList = resList;
                return pipeLineCtx;
            }
            return null;
        }

        /// <summary>
        /// If param is not a SolarSystemIntent, for example null, ShowByManual and the default
        /// context's enter type keep their previous values.
        /// </summary>
        private void ProcessStartParam(object param)
        {
            SolarSystemIntent intent = param as SolarSystemIntent;
            if (intent != null)
            {
                this.ShowByManual = intent.GetStructParam<bool>(m_paramKeyShowByManual);
                ((SolarSystemTaskUpdatePipeLineCtx)m_pipeCtxDefault).m_enterType = intent.GetStructParam<EnterSolarSystemType>(m_paramKeyEnterType);
            }
        }

        /// <summary>
        /// The user guide is reset and the start params are applied before the base start runs, so
        /// the default context already holds the enter type when the base pipeline begins.
        /// </summary>
        protected override bool OnStart(object param, Action<bool> onPipelineEnd)
        {
            UserGuideUITask.ResetUserGuideUITask();
            ProcessStartParam(param);

            bool ret = base.OnStart (param, onPipelineEnd);

            // onPipelineEnd is invoked here right after the base start returns, with its result.
            // It is called even when that result is false.
            if (onPipelineEnd != null)
            {
                onPipelineEnd(ret);
            }

            // If the base start fails, no player events are subscribed, so OnStop's
            // unsubscriptions are harmless no-ops for this instance.
            if (!ret)
            {
                Debug.LogError("SolarSystemTask base.OnStart fail");
                return false;
            }

            RegisterPlayerCtxEvent();
            InitAutoHideData();

            // A UI task failure is only logged. The network task and login hook below are still
            // set up, and false is returned.
            ret = StartSolarSystemUITask();
            if (!ret)
            {
                Debug.LogError("SolarSystemTask  StartSolarSystemUITask fail");
            }

			m_networkWatchingTask = new NetWorkTransactionTask (0.0f, false, false, false);
			m_networkWatchingTask.Start (null);

			// Unsubscribed in OnStop, so the stopped task no longer reacts to a return to the
			// login UI.
			UIManager.Instance.EventReturnToLoginUI += OnReturnToLoginConfirmed;

            QuestUtilHelper.ConfirmProcessingWaitConfirmQuests(null);
            return ret;
        }

        /// <summary>
        /// Tears down in roughly the reverse order of setup, with base.OnStop last. The global UI
        /// input lock named FlagShipTeleportLockName is released unconditionally, so input is
        /// restored even if a teleport left it disabled.
        /// </summary>
        protected override void OnStop()
        {
            SpaceEffectManager.Instance.Clear();

            this.UnregisterPlayerCtxEvent();
            this.UnRegisterShipLayerControllerEvent();
            this.UnregisterSelfShipControllerEvent();
            this.StopSolarSystemUITask();
            
            

            this.PauseAllGameLogicCommonGroupUITask();

            UIManager.Instance.EventReturnToLoginUI -= OnReturnToLoginConfirmed;

            ProcessFactory.Instance.ClearProcessPool();

            UIManager.Instance.GlobalUIInputEnable(FlagShipTeleportLockName, true);

            base.OnStop ();
        }

        /// <summary>
        /// Every subscription here must have a matching removal in UnregisterPlayerCtxEvent.
        /// Otherwise the long-lived player context keeps calling, and keeping alive, a stopped
        /// task. With a null context nothing is subscribed.
        /// </summary>
        protected void RegisterPlayerCtxEvent ()
        {
            ProjectXPlayerContext activePlayer = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (activePlayer != null)
            {
                activePlayer.EventOnSpaceObjectEnterView += this.OnSpaceObjectEnterView;
                activePlayer.EventOnSpaceObjectSyncNtf += this.OnSpaceObjectSyncNtf;
                activePlayer.EventOnSpaceStationEnterNtf += this.OnSpaceStationEnterNtf;
                activePlayer.EventOnSceneCameraAnimationInfoNtf += this.OnSceneCameraAnimationInfoNtf;
                // Scene enter and leave events live on the space-scene logic block, not on the
                // context itself.
                activePlayer.GetLBSpaceScene().EventOnEnterScene += this.OnEnterScene;
                activePlayer.GetLBSpaceScene().EventOnLeaveScene += this.OnLeaveScene;
                activePlayer.EventOnSolarSystemTeleportStartNtf += this.OnSolarSystemTeleportStartNtf;
                activePlayer.EventOnSelfSpaceShipTeleportFailed += this.OnSpaceSelfTeleportFailNtf;
                activePlayer.EventOnSolarSystemTeleportPrepareNtf += this.OnSolarSystemTeleportPrepareNtf;
                activePlayer.EventOnReplaceShipPrepareNtf += this.OnReplaceShipPrepareNtf;
                activePlayer.EventOnSolarSystemTransferPrepareStartNtf += this.OnSolarSystemTransferPrepareStartNtf;
                activePlayer.EventOnQuestCompleteConfirmAck += this.OnQuestCompleted;
                activePlayer.EventQuestFailNtf += this.OnQuestFailNtf;
                activePlayer.EventOnQuestCancelAck += this.OnQuestCancelAck;
                activePlayer.EventOnInSpaceNpcDialogStartNtf += this.OnNpcDialogStartNtf;
                activePlayer.EventOnSceneFadeInNtf += this.OnSceneFadeInNtf;
                activePlayer.EventOnSceneFadeOutNtf += this.OnSceneFadeOutNtf;
                activePlayer.EventOnSceneJumpForbiddenNtf += this.OnSceneJumpForbiddenNtf;
                activePlayer.EventOnSceneLeaveRequestNtf += this.OnSceneLeaveRequestNtf;
                activePlayer.EventOnCelestialAnimEffectNtf += this.OnCelestialAnimEffectNtf;
                activePlayer.EventOnInSpaceBackgroundRoomOpenNtf += this.OnInSpaceBackgroundRoomOpenNtf;
                activePlayer.EventOnInSpaceBackgroundRoomCloseNtf += this.OnInSpaceBackgroundRoomCloseNtf;
                activePlayer.EventOnInSpaceSimpleNpcDialogNtf += this.OnInSpaceSimpleNpcDialogNtf;
                activePlayer.EventOnSceneCameraControlNtf += this.OnSceneCameraControlNtf;
                activePlayer.EventOnEndSceneFullScreenEffect += this.OnSceneScreenEffectEnd;
                activePlayer.EventOnStartSceneFullScreenEffect += this.OnSceneScreenEffectStart;
                activePlayer.EventOnInteractionTeleportConfirmInfoNtf += this.OnInteractionTeleportComfirm;
                activePlayer.EventOnSolarSystemInfectNtf += this.OnSolarSystemInfectNtf;
                activePlayer.EventOnGlobalSceneRemoveNtf += this.OnGlobalSceneRemoveNtf;
                activePlayer.EventOnSpaceSceneExtraDataNtf += this.OnSpaceSceneExtraDataNtf;
                activePlayer.EventOnChapterQuestCutsceneStartNtf += this.OnChapterQuestCutsceneStartNtf;
                activePlayer.EventOnChapterQuestCutsceneEnd += this.OnChapterQuestCutsceneEnd;
                // Display and quality setting changes come from the user-setting logic block.
                activePlayer.GetLBUserSetting().EventOnShipDisplayStateChanged += OnShipDisplayStateChanged;
                activePlayer.GetLBUserSetting().EventOnSpaceEffectStateChanged += OnSpaceEffectDisplayStateChanged;
                activePlayer.GetLBUserSetting().EventOnShadowDisplayStateChanged += OnShadowDisplayStateChanged;
                activePlayer.GetLBUserSetting().EventOnDamageTextDisplayStateChanged += OnDamageTextDisplayStateChanged;
                activePlayer.GetLBUserSetting().EventOnGraphicQualityLevelChanged += OnGraphicQualityLevelChanged;
                activePlayer.EventOnSetSpaceObjectVisible += SetShipLayerVisible;
                activePlayer.EventOnGuildFleetMembersJumpingNtf += OnGuildFleetMembersJumpingNtf;
                activePlayer.EventOnGuildFleetMembersUseStargateNtf += OnGuildFleetMembersUseStargateNtf;
                activePlayer.EventOnGuildFleetMembersUseStargateAck += OnGuildFleetMembersUseStargateAck;
                activePlayer.EventOnGuildFleetMembersJumpingAck += OnGuildFleetMembersJumpingAck;
                activePlayer.EventBeforeSendNagigationReq += OnBeforeSendNagigationReq;
            }
        }

        /// <summary>
        /// Mirrors RegisterPlayerCtxEvent handler for handler. Removing a handler that was never
        /// added is a no-op for C# events, so this is safe to run after a failed start.
        /// </summary>
        protected void UnregisterPlayerCtxEvent()
        {
            ProjectXPlayerContext activePlayer = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (activePlayer != null)
            {
                activePlayer.EventOnSpaceObjectEnterView -= this.OnSpaceObjectEnterView;
                activePlayer.EventOnSpaceObjectSyncNtf -= this.OnSpaceObjectSyncNtf;
                activePlayer.EventOnSpaceStationEnterNtf -= this.OnSpaceStationEnterNtf;
                activePlayer.EventOnSceneCameraAnimationInfoNtf -= this.OnSceneCameraAnimationInfoNtf;
                activePlayer.GetLBSpaceScene().EventOnEnterScene -= this.OnEnterScene;
                activePlayer.GetLBSpaceScene().EventOnLeaveScene -= this.OnLeaveScene;
                activePlayer.EventOnQuestCompleteConfirmAck -= this.OnQuestCompleted;
                activePlayer.EventQuestFailNtf -= this.OnQuestFailNtf;
                activePlayer.EventOnQuestCancelAck -= this.OnQuestCancelAck;
                activePlayer.EventOnSolarSystemTeleportStartNtf -= this.OnSolarSystemTeleportStartNtf;
                activePlayer.EventOnSelfSpaceShipTeleportFailed -= this.OnSpaceSelfTeleportFailNtf;
                activePlayer.EventOnSolarSystemTeleportPrepareNtf -= this.OnSolarSystemTeleportPrepareNtf;
                activePlayer.EventOnReplaceShipPrepareNtf -= this.OnReplaceShipPrepareNtf;
                activePlayer.EventOnSolarSystemTransferPrepareStartNtf -= this.OnSolarSystemTransferPrepareStartNtf;
                activePlayer.EventOnInSpaceNpcDialogStartNtf -= this.OnNpcDialogStartNtf;
                activePlayer.EventOnSceneFadeInNtf -= this.OnSceneFadeInNtf;
                activePlayer.EventOnSceneFadeOutNtf -= this.OnSceneFadeOutNtf;
                activePlayer.EventOnSceneJumpForbiddenNtf -= this.OnSceneJumpForbiddenNtf;
                activePlayer.EventOnSceneLeaveRequestNtf -= this.OnSceneLeaveRequestNtf;
                activePlayer.EventOnCelestialAnimEffectNtf -= this.OnCelestialAnimEffectNtf;
                activePlayer.EventOnInSpaceBackgroundRoomOpenNtf -= this.OnInSpaceBackgroundRoomOpenNtf;
                activePlayer.EventOnInSpaceBackgroundRoomCloseNtf -= this.OnInSpaceBackgroundRoomCloseNtf;
                activePlayer.EventOnInSpaceSimpleNpcDialogNtf -= this.OnInSpaceSimpleNpcDialogNtf;
                activePlayer.EventOnSceneCameraControlNtf -= this.OnSceneCameraControlNtf;
                activePlayer.EventOnEndSceneFullScreenEffect -= this.OnSceneScreenEffectEnd;
                activePlayer.EventOnStartSceneFullScreenEffect -= this.OnSceneScreenEffectStart;
                activePlayer.EventOnInteractionTeleportConfirmInfoNtf -= this.OnInteractionTeleportComfirm;
                activePlayer.EventOnSolarSystemInfectNtf -= this.OnSolarSystemInfectNtf;
                activePlayer.EventOnGlobalSceneRemoveNtf -= this.OnGlobalSceneRemoveNtf;
                activePlayer.EventOnSpaceSceneExtraDataNtf -= this.OnSpaceSceneExtraDataNtf;
                activePlayer.EventOnChapterQuestCutsceneStartNtf -= this.OnChapterQuestCutsceneStartNtf;
                activePlayer.EventOnChapterQuestCutsceneEnd -= this.OnChapterQuestCutsceneEnd;
                activePlayer.GetLBUserSetting().EventOnShipDisplayStateChanged -= OnShipDisplayStateChanged;
                activePlayer.GetLBUserSetting().EventOnSpaceEffectStateChanged -= OnSpaceEffectDisplayStateChanged;
                activePlayer.GetLBUserSetting().EventOnShadowDisplayStateChanged -= OnShadowDisplayStateChanged;
                activePlayer.GetLBUserSetting().EventOnDamageTextDisplayStateChanged -= OnDamageTextDisplayStateChanged;
                activePlayer.GetLBUserSetting().EventOnGraphicQualityLevelChanged -= OnGraphicQualityLevelChanged;
                activePlayer.EventOnSetSpaceObjectVisible -= SetShipLayerVisible;
                activePlayer.EventOnGuildFleetMembersJumpingNtf -= OnGuildFleetMembersJumpingNtf;
                activePlayer.EventOnGuildFleetMembersUseStargateNtf -= OnGuildFleetMembersUseStargateNtf;
                activePlayer.EventOnGuildFleetMembersUseStargateAck -= OnGuildFleetMembersUseStargateAck;
                activePlayer.EventOnGuildFleetMembersJumpingAck -= OnGuildFleetMembersJumpingAck;
                activePlayer.EventBeforeSendNagigationReq -= OnBeforeSendNagigationReq;
            }
        }

        /// <summary>
        /// Subscribes to warp-tunnel enter and leave only when the current controller is a
        /// SelfSpaceShipController. Other controller types get no subscription.
        /// </summary>
        protected void RegisterSelfShipControllerEvent()
        {
            SelfSpaceShipController selfShipController = this.m_selfShipCtrl as SelfSpaceShipController;
            if (null != selfShipController)
            {
                selfShipController.EventOnEnterWarpTunnelState += this.OnSelfShipEnterJumpTunnel;
                selfShipController.EventOnLeaveWarpTunnelState += this.OnSelfShipLeaveJumpTunnel;
            }
        }

        /// <summary>
        /// Removes the same two warp-tunnel handlers. Nothing happens if there is no controller or
        /// it is of another type.
        /// </summary>
        protected void UnregisterSelfShipControllerEvent()
        {
            if (null != this.m_selfShipCtrl)
            {
                SelfSpaceShipController selfShipController = this.m_selfShipCtrl as SelfSpaceShipController;
                if (null != selfShipController)
                {
                    selfShipController.EventOnEnterWarpTunnelState -= this.OnSelfShipEnterJumpTunnel;
                    selfShipController.EventOnLeaveWarpTunnelState -= this.OnSelfShipLeaveJumpTunnel;
                }
            }
        }

        /// <summary>
        /// The teleport loop sound plays in both cases. When returnMotherShip is true, nothing else
        /// happens and the task keeps running.
        /// </summary>
        protected void OnSolarSystemTeleportStartNtf(bool returnMotherShip)
        {
            Debug.Log("SolarSystemTask::OnSolarSystemTeleportStartNtf");
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_TeleportLoopAudioResFullPath);
            if (!returnMotherShip)
            {
                // When not returning to the mother ship, the task stops itself first, which runs
                // OnStop. It then stops the three star map UI tasks by name and the UI task groups
                // 4 and 6.
                this.Stop();

                TaskManager.Instance.StopTaskWithTaskName("StarMapForSolarSystemUITask");
                TaskManager.Instance.StopTaskWithTaskName("StarMapForStarfieldUITask");
                TaskManager.Instance.StopTaskWithTaskName("StarMapForGalaxyUITask");

                UIManager.Instance.StopUITaskByGroup(4);
                UIManager.Instance.StopUITaskByGroup(6);
            }
        }
    }
}

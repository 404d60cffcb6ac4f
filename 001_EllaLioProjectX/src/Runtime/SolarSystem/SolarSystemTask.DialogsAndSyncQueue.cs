/*
 * Builds the solar system scene's stars, planets, moons, planet-like buildings and self ship in
 * their layers, and applies render settings from the current solar system's template config. It
 * also runs in-space dialogs: simple NPC dialogs, wormhole teleport confirmations and quest-accept
 * dialogs. Each dialog flow stores its inputs in shared task fields and fades the screen. In the
 * fade callback it shows the dialog and points the lower-left camera at a target. Closing fades
 * again, then sends the end or accept request, returns the camera to the self ship and clears the
 * fields. A throttled queue holds sync events until every space object they name has finished
 * creating, then dispatches and drops them.
 */
using UnityEngine;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using Dest.Math;
using Location = Dest.Math.Vector3D;
using System;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class SolarSystemTask : MapSceneTaskBase, IClientSpaceShipEventListener, IClientSpaceObjectEventListener
    {
        /// <summary>
        /// Builds the lens flare and light in the celestial layer, handing it the camera from the
        /// ship layer's camera transform controller.
        /// </summary>
        protected void CreateLensFlareImmediatelyInLayer()
        {
            m_celestialLayerCtrl.CreateLensFlareAndLight(GetLensFlareResPath(), this, m_shipLayerCtrl.m_shipCameraTransformCtrl.GetCamera());
        }

        /// <summary>
        /// On each call, converts the space origin and the self ship's location to celestial-layer
        /// positions and passes both to the layer. Nothing happens while the celestial layer
        /// controller is null.
        /// </summary>
        private void UpdateLensFlare()
        {
            if (m_celestialLayerCtrl != null)
            {
                // The space origin stands for the solar system center here, not the position of
                // any ClientStar object.
                Vector3 solarSystemCenterLocation = Transform2CelestialLayerLocation(Location.zero);
                Vector3 selfShipLocation = Transform2CelestialLayerLocation(m_selfShipClientObj.Location);
                m_celestialLayerCtrl.UpdateLensFlareAndLight(solarSystemCenterLocation, selfShipLocation);
            }
        }

        /// <summary>
        /// Creates the celestial controller and signals resources ready at once. When creation
        /// fails or the type is not celestial, the result is null and nothing else happens.
        /// </summary>
        protected void CreateCelestialImmediatelyInLayer(ClientSpaceObject clientObj)
        {
            var spaceObjCtrl = CreateCelestialInLayer(clientObj);
            if (spaceObjCtrl != null)
            {
                spaceObjCtrl.OnResourcesReady();
            }
        }

        /// <summary>
        /// Each branch converts the object's location to celestial-layer coordinates and turns its
        /// configured radius, cast to float, into a scale vector. A failed create logs an error and
        /// returns null. Any other instance type returns null without a log, so callers must check
        /// the result.
        /// </summary>
        protected SpaceObjectControllerBase CreateCelestialInLayer(ClientSpaceObject clientObj)
        {
            switch (clientObj.GetInstanceType())
            {
                case SpaceObjectType.SpaceObjectType_Star:
                    {
                        var pos = Transform2CelestialLayerLocation(clientObj.Location);
                        var scale = GetCelestialScaleVecByRadiusValue((float)((ClientStar)clientObj).ConfInfo.Radius);
                        StarController ctrl = m_celestialLayerCtrl.CreateStar((ClientStar)clientObj, pos, scale, this);
                        if (ctrl == null)
                        {
                            Debug.LogError("CreateStar in layer fail");
                        }
                        return ctrl;
                    }

                case SpaceObjectType.SpaceObjectType_Planet:
                    {
                        var pos = Transform2CelestialLayerLocation(clientObj.Location);
                        var scale = GetCelestialScaleVecByRadiusValue((float)((ClientPlanet)clientObj).ConfInfo.Radius);
                        PlanetController ctrl = m_celestialLayerCtrl.CreatePlanet((ClientPlanet)clientObj, pos, scale, this);
                        if (ctrl == null)
                        {
                            Debug.LogError("CreatePlanet in layer fail");
                        }
                        return ctrl;
                    }

                case SpaceObjectType.SpaceObjectType_Moon:
                    {
                        var pos = Transform2CelestialLayerLocation(clientObj.Location);
                        var scale = GetCelestialScaleVecByRadiusValue((float)((ClientMoon)clientObj).ConfInfo.Radius);
                        MoonController ctrl = m_celestialLayerCtrl.CreateMoon((ClientMoon)clientObj, pos, scale, this);
                        if (ctrl == null)
                        {
                            Debug.LogError("CreateMoon in layer fail");
                        }
                        return ctrl;
                    }

                    // 新需求：行星式建筑
                case SpaceObjectType.SpaceObjectType_PlanetLikeBuilding:
                    {
                        var pos = Transform2CelestialLayerLocation(clientObj.Location);
                        // Planet-like buildings use their own radius-to-scale conversion instead
                        // of GetCelestialScaleVecByRadiusValue.
                        var scale = GetCelestialPlanetLikeBuildingScaleVecByRadiusValue((float)((ClientPlanetLikeBuilding)clientObj).ConfInfo.Radius);
                        PlanetLikeBuildingController ctrl = m_celestialLayerCtrl.CreatePlanetLikeBuilding((ClientPlanetLikeBuilding)clientObj, pos, scale, this);
                        if (ctrl == null)
                        {
                            Debug.LogError("CreatePlanetLikeBuilding in layer fail");
                        }
                        return ctrl;
                    }
            }
            return null;
        }

        /// <summary>
        /// The self ship is placed at its location converted to ship-layer coordinates. On failure
        /// an error is logged and null is returned.
        /// </summary>
        protected SpaceShipController CreateSelfShipImmediatelyInLayer()
        {
            var selfShipInitPos = Transform2ShipLayerLocation(m_selfShipClientObj.Location);
            var ctrl = m_shipLayerCtrl.CreateSelfPlayerShipImmediately(m_selfShipClientObj, selfShipInitPos, this);
            if (ctrl == null)
            {
                Debug.LogError("CreateSelfShip in layer fail");
            }
            return ctrl;
        }

        /// <summary>
        /// Does nothing when the player context is not a ProjectXPlayerContext or the current solar
        /// system's template config is not found. Otherwise it turns fog off, loads the skybox
        /// material and sets ambient values from the template.
        /// </summary>
        protected void SetRenderSettting()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                var solarSystemTemplateConfig = playerCtx.ConfigDataLoader.GetConfigDataGESolarSystemTemplateInfo(playerCtx.CurrSolarSystemInfo.TemplateId);
                if (solarSystemTemplateConfig != null)
                {
                    var renderSetting = m_mainLayer.GetRenderSetting();
                    renderSetting.fog.EnableFog = false;
                    renderSetting.enviornmentLighting.AmbientSource = solarSystemTemplateConfig.UseAmbientColor ? UnityEngine.Rendering.AmbientMode.Custom : UnityEngine.Rendering.AmbientMode.Skybox;

                    var skyBoxResPath = GetSkyBoxResPath();
                    renderSetting.enviornmentLighting.AmbientSource = UnityEngine.Rendering.AmbientMode.Custom;
                    // The skybox material is allocated through this task's IDynamicAssetProvider
                    // interface, using the path from GetSkyBoxResPath.
                    var skyBoxMat = ((IDynamicAssetProvider)this).AllocDynamicAsset<Material>(skyBoxResPath);
                    renderSetting.enviornmentLighting.SkyBox = skyBoxMat;
                    Color ambientColor;
                    // TryParseHtmlString accepts forms such as "#RRGGBB" or a color name. If the
                    // config string does not parse, the ambient color keeps its previous value.
                    // The intensity is applied either way.
                    if (ColorUtility.TryParseHtmlString(solarSystemTemplateConfig.AmbientColor, out ambientColor))
                    {
                        renderSetting.enviornmentLighting.AmbientColor = ambientColor;
                    }
                    renderSetting.enviornmentLighting.AmbientIntensity = solarSystemTemplateConfig.AmbientIntensity;
                }
            }
        }

        public bool IsSolarSystemTaskInitPipeLineComplete
        {
            get;
            set;
        }

        /// <summary>
        /// Drops the notification with a warning while the self ship is jumping or preparing to
        /// jump, or while a SimpleNpcDialogUITask is already running. Otherwise it queues a UI
        /// action, and the UI action queue decides when the dialog starts.
        /// </summary>
        private void OnInSpaceSimpleNpcDialogNtf(NpcDNId replaceNpc, int startDlgId, int endDlgId, uint watchTargetObjId)
        {
            if (PlayerContext.SelfShip.IsInJumping() || PlayerContext.SelfShip.GetLBSpaceObject().IsInJumpPrepare())
            {
                Debug.LogWarning("警告: 飞船处于跃迁或者跃迁准备状态，无法弹出Simple Dialog");
                return;
            }

            var simpleDialogUITask = UIManager.Instance.FindUITaskWithName("SimpleNpcDialogUITask", true);
            if (simpleDialogUITask != null && simpleDialogUITask.State == Task.TaskState.Running)
            {
                Debug.LogWarning("警告: Simple Dialog 处于显示状态，跳过此次 OnInSpaceSimpleNpcDialogNtf");
                return;
            }
            
            UIManager.UIActionQueueItem queueItem = new UIManager.UIActionQueueItem();
            queueItem.m_priority = UIActionQueueItemPriority.InSpaceSimpleDialogPriorty;
            queueItem.m_name = "InSpaceNpcSimpleDialog";
            // Global UI input is blocked while the item waits in the queue, but not while it is
            // being processed.
            queueItem.m_blockGlobalUIInputForWaiting = true;
            queueItem.m_ignoreBlockGlobalUIInputForWaitingInProcessing = true;
            // The item can always start; only its priority orders it against other queued actions.
            queueItem.m_cbCanStart = () =>
            {
                return true;
            };
            // Parameters are copied into task fields only when this item starts. A second
            // notification queued behind it therefore cannot overwrite them while this dialog
            // runs.
            queueItem.m_cbOnStart = () =>
            {
                m_currSimpleDialogReplaceNpc = replaceNpc;
                m_currSimpleDialogStartId = startDlgId;
                m_currSimpleDialogEndId = endDlgId;
                // Ends this queue item. It is called from OnSimpleDialogStopFullScreen or on show
                // failure, and is nulled after the call so the item is not ended twice.
                m_simpleDialogEnd = () => { queueItem.OnEnd(); };
                // A watch target id of zero falls back to the self ship's object id.
                m_currSimpleDialogWatchTarggetObjId = watchTargetObjId != 0 ? watchTargetObjId : PlayerContext.SelfShip.GetObjectId();

                // The solar system UI is reset to its normal state first. On success, a 1.5 s
                // fade-out with automatic fade-in runs ShowInSpaceSimpleNpcDialog as its callback.
                // On failure the queue item ends without showing anything.
                SolarSystemUITask.ResetSolarSystemUITaskToNormalState(
                    res =>
                    {
                        if (res)
                        {
                            ScreenFadeInOutUITask.StartFadeOutAndAutoFadeIn(false, 1.5f, ShowInSpaceSimpleNpcDialog);
                        }
                        else
                        {
                            queueItem.OnEnd();
                        }
                    }
                );
            };
            UIManager.Instance.RegisterUIAction(queueItem);
        }

        /// <summary>
        /// Takes the quest id from the space scene's relative quest when there is one. Otherwise
        /// m_currSimpleDialogQuestId keeps its current value, which is 0 after
        /// ClearOnFinishSimpleNpcDialogFadeInOutEnd.
        /// </summary>
        private void ShowInSpaceSimpleNpcDialog()
        {
            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                LBProcessingQuestBase relativeQuest = playerCtx.GetLBSpaceScene().GetRelativeQuest();
                if (relativeQuest != null)
                {
                    m_currSimpleDialogQuestId = relativeQuest.GetQuestId();
                }
            }

            m_simpleNpcDialogUITask = SimpleNpcDialogUITask.ShowInSpaceSimpleDialog(m_currSimpleDialogStartId, m_currSimpleDialogEndId, m_currSimpleDialogReplaceNpc, m_currSimpleDialogQuestId);
            if (m_simpleNpcDialogUITask != null)
            {
                // Closing the dialog fades the screen again. OnFinishSimpleNpcDialogFadeInOutEnd
                // then restores the camera and sends the end request.
                m_simpleNpcDialogUITask.EventOnNeedFadeInOutForDialogClose += () =>
                {
                    ScreenFadeInOutUITask.StartFadeOutAndAutoFadeIn(false, 1.5f, OnFinishSimpleNpcDialogFadeInOutEnd);
                };

                m_simpleNpcDialogUITask.EventOnStartFullScreen += OnSimpleDialogStartFullScreen;
                m_simpleNpcDialogUITask.EventOnStopFullScreen += OnSimpleDialogStopFullScreen;

                // Uses the same condition as OnFinishSimpleNpcDialogFadeInOutEnd, so the camera is
                // only moved back if it was moved here.
                if( m_currSimpleDialogWatchTarggetObjId != 0)
                {
                    SetCameraLowerLeftWatchToTarget(m_currSimpleDialogWatchTarggetObjId);
                }
            }
            else
            {
                // On failure, logs whether an existing SimpleNpcDialogUITask blocked the start and
                // runs the finishing step. It then ends the queue item so the queue does not keep
                // waiting for this dialog.
                var task = UIManager.Instance.FindUITaskWithName("SimpleNpcDialogUITask", true);
                Debug.LogError(task != null ? string.Format("错误: 启动SimpleDialog失败， SimpleDialogUITask已经存在，状态: {0}", task.State) : "错误: 启动SimpleDialog失败， SimpleDialogUITask 不存在");
                // Here m_simpleNpcDialogUITask is null, so this call only restores the camera and
                // sends no end request.
                OnFinishSimpleNpcDialogFadeInOutEnd();

                if (m_simpleDialogEnd != null)
                {
                    m_simpleDialogEnd();
                    m_simpleDialogEnd = null;
                }
            }
        }

        /// <summary>
        /// Returns the camera to the self ship with a fixed, not recalculated, position, then sends
        /// the end request with a null callback. The dialog fields are left in place;
        /// ClearOnFinishSimpleNpcDialogFadeInOutEnd resets them separately.
        /// </summary>
        private void OnFinishSimpleNpcDialogFadeInOutEnd()
        {
            if (m_currSimpleDialogWatchTarggetObjId != 0)
            {
                SetCameraWatchSelf(enableChangeCtrlTypeFlag: true, enableThirdPersonView: false, isFromEnterSolarSystem: EnterSolarSystemType.FromSpace, autoCalculateCameraPosition: false);
            }

            if (m_simpleNpcDialogUITask != null)
            {
                m_simpleNpcDialogUITask.SendInSpaceSimpleNpcDialogEndReq(null);
            }
        }

        /// <summary>
        /// Resets every per-dialog field set by the notification and show steps. m_simpleDialogEnd
        /// is not touched here.
        /// </summary>
        private void ClearOnFinishSimpleNpcDialogFadeInOutEnd()
        {
            m_currSimpleDialogReplaceNpc = null;
            m_currSimpleDialogStartId = 0;
            m_currSimpleDialogEndId = 0;
            m_currSimpleDialogQuestId = 0;
            m_currSimpleDialogWatchTarggetObjId = 0;
            m_simpleNpcDialogUITask = null;
        }

        /// <summary>
        /// Unsubscribes itself, so it runs at most once per dialog task. Auto-hide is paused under
        /// the key "SimpleDailog", and OnSimpleDialogStopFullScreen resumes it with the same key.
        /// </summary>
        private void OnSimpleDialogStartFullScreen()
        {
            if (m_simpleNpcDialogUITask != null)
            {
                m_simpleNpcDialogUITask.EventOnStartFullScreen -= this.OnSimpleDialogStartFullScreen;
            }

            AutoHideUI(false);
            PauseAutoHide("SimpleDailog");
        }

        /// <summary>
        /// Unsubscribes itself, then ends the queue item at the moment fullscreen stops, not when
        /// the dialog closes.
        /// </summary>
        private void OnSimpleDialogStopFullScreen()
        {
            if (m_simpleNpcDialogUITask != null)
            {
                m_simpleNpcDialogUITask.EventOnStopFullScreen -= this.OnSimpleDialogStopFullScreen;
            }

            if (m_simpleDialogEnd != null)
            {
                m_simpleDialogEnd();
                m_simpleDialogEnd = null;
            }

            ResumeAutoHide("SimpleDailog");
        }

        /// <summary>
        /// Maps the three wormhole confirm types to a mode string for the confirm UI task. Any
        /// other type is ignored without a log.
        /// </summary>
        private void OnInteractionTeleportComfirm(NpcInteractionTeleportConfirmInfoNtf ntf)
        {
            switch ((TeleportConfirmInfoType)ntf.TeleportConfirmInfoType)
            {
                case TeleportConfirmInfoType.WormholeBackPoint:
                    StartWormholeTeleportConfirmInfoUITask(ntf.NpcObjId, "WormholeBackPoint",
                        ntf.WormholeStarGroupId, ntf.WormholeIsRare, ntf.WormholePlayerCount);
                    break;
                case TeleportConfirmInfoType.WormholeGate:
                    StartWormholeTeleportConfirmInfoUITask(ntf.NpcObjId, "WormholeGate",
                        ntf.WormholeStarGroupId, ntf.WormholeIsRare, ntf.WormholePlayerCount);
                    break;
                case TeleportConfirmInfoType.WormholeDarkRoom:
                    StartWormholeTeleportConfirmInfoUITask(ntf.NpcObjId, "WormholeDarkRoom",
                        ntf.WormholeStarGroupId, ntf.WormholeIsRare, ntf.WormholePlayerCount);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds a returnable intent from the solar system UI's current intent, carrying the NPC
        /// id, rarity, star group config and player count as parameters. The solar system UI is
        /// fake-paused before the confirm task starts.
        /// </summary>
        private void StartWormholeTeleportConfirmInfoUITask(uint npcId, string mode, int wormholeStargroupId, bool wormholeIsRare, int wormholePlayerCount)
        {
            var wormholeStarGroupInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataWormholeStarGroupInfo(wormholeStargroupId);
            var uiIntent = new UIIntentReturnable(m_solarSystemUITask.CurrentIntent, "WormholeTeleportConfirmInfoUITask", mode);
            uiIntent.SetParam("InteractionNpcId", npcId);
            uiIntent.SetParam("WormholeIsRare", wormholeIsRare);
            uiIntent.SetParam("WormholeStarGroupInfo", wormholeStarGroupInfo);
            uiIntent.SetParam("PlayerCount", wormholePlayerCount);

            m_solarSystemUITask.FakePause();
            UIManager.Instance.StartUITask(uiIntent);
        }

        /// <summary>
        /// Inputs are cached in fields because the dialog is only created in the fade callback.
        /// Auto-hide is paused under AutoHideQuestAccept, and
        /// ClearQuestAcceptDataCacheForRandomQuest resumes it.
        /// </summary>
        public void ShowRandomQuestAcceptDialog(
                UIIntent mainIntent, 
                LBSignalManualQuest questInfo, 
                Action<int, int> onAcceptedAction = null,
                Action onRefuseAction = null
                )
        {
            m_questAcceptDialogUIIntent = mainIntent;
            m_randomQuestInfo = questInfo;
            m_onQuestAcceptedAction = onAcceptedAction;
            m_onRefuseAction = onRefuseAction;

            AutoHideUI(false);
            PauseAutoHide(AutoHideQuestAccept);

            ScreenFadeInOutUITask.StartFadeOutAndAutoFadeIn(false, 1.5f, OnStartRandomQuestAcceptDialogFadeInOutEnd);
        }

        /// <summary>
        /// The returned task is used directly for the event subscription, so the show call is
        /// expected to return one. Refusing and closing each start another 1.5 s fade whose
        /// callback finishes the flow.
        /// </summary>
        private void OnStartRandomQuestAcceptDialogFadeInOutEnd()
        {
            m_questAcceptDialogUITask = QuestAcceptDialogUITask.ShowRandomQuestAcceptDialogImpl(
            mainIntent: m_questAcceptDialogUIIntent,
            questInfo: m_randomQuestInfo,
            onRefuseAction: () =>
                {
                    ScreenFadeInOutUITask.StartFadeOutAndAutoFadeIn(false, 1.5f, OnFinishRandomQuestRefuseFadeInOutEnd);
                }
            );

            m_questAcceptDialogUITask.EventOnNeedFadeInOutForDialogClose += () =>
            {
                ScreenFadeInOutUITask.StartFadeOutAndAutoFadeIn(false, 1.5f, OnFinishRandomQuestAcceptFadeInOutEnd);
            };

            // The camera watches the self ship while the dialog is shown.
            SetCameraLowerLeftWatchToTarget(PlayerContext.SelfShip.GetObjectId());
        }

        /// <summary>
        /// Sends the accept request before clearing, because clearing nulls both the task and the
        /// stored callback. The camera returns with an auto-calculated position, unlike the simple
        /// dialog path.
        /// </summary>
        private void OnFinishRandomQuestAcceptFadeInOutEnd()
        {
            m_questAcceptDialogUITask.SendRandomQuestAcceptReq(m_onQuestAcceptedAction);
            ClearQuestAcceptDataCacheForRandomQuest();
            SetCameraWatchSelf(enableChangeCtrlTypeFlag: true, autoCalculateCameraPosition: true, isFromEnterSolarSystem: EnterSolarSystemType.FromSpace, enableThirdPersonView: false);
        }

        /// <summary>
        /// The refuse action runs before the clear for the same reason: the clear nulls it.
        /// </summary>
        private void OnFinishRandomQuestRefuseFadeInOutEnd()
        {
            if (m_onRefuseAction != null)
            {
                m_onRefuseAction();
            }
            ClearQuestAcceptDataCacheForRandomQuest();
            SetCameraWatchSelf(enableChangeCtrlTypeFlag: true, autoCalculateCameraPosition: true, isFromEnterSolarSystem: EnterSolarSystemType.FromSpace, enableThirdPersonView: false);
        }

        /// <summary>
        /// Undoes the setup in ShowRandomQuestAcceptDialog. m_unAcceptNormalQuestInfo is not
        /// touched by this method.
        /// </summary>
        private void ClearQuestAcceptDataCacheForRandomQuest()
        {
            ResumeAutoHide(AutoHideQuestAccept);
            m_questAcceptDialogUIIntent = null;
            m_randomQuestInfo = null;
            m_onQuestAcceptedAction = null;
            m_onRefuseAction = null;
            m_questAcceptDialogUITask = null;
        }

        /// <summary>
        /// Follows the same flow as ShowRandomQuestAcceptDialog, but caches UnAcceptedQuestUIInfo
        /// and uses the normal-quest dialog implementation.
        /// </summary>
        public void ShowNormalQuestAcceptDialog(
            UIIntent mainIntent, 
            UnAcceptedQuestUIInfo unAcceptedQuestUIInfo, 
            Action<int, int> onAcceptedAction = null,
            Action onRefuseAction = null
            )
        {
            AutoHideUI(false);
            PauseAutoHide(AutoHideQuestAccept);

            m_questAcceptDialogUIIntent = mainIntent;
            m_unAcceptNormalQuestInfo = unAcceptedQuestUIInfo;
            m_onQuestAcceptedAction = onAcceptedAction;
            m_onRefuseAction = onRefuseAction;

            ScreenFadeInOutUITask.StartFadeOutAndAutoFadeIn(false, 1.5f, OnStartNormalQuestAcceptDialogFadeInOutEnd);
        }
        private void OnStartNormalQuestAcceptDialogFadeInOutEnd()
        {
            Debug.LogWarning("OnNormalQuestAcceptDialogFadeInOutEnd");

            m_questAcceptDialogUITask = QuestAcceptDialogUITask.ShowNormalQuestAcceptDialogImpl(
            mainIntent: m_questAcceptDialogUIIntent,
            unAcceptedQuestUIInfo: m_unAcceptNormalQuestInfo,
            onRefuseAction: () =>
                {
                    // As for random quests, the refuse callback runs once, after the fade.
                    ScreenFadeInOutUITask.StartFadeOutAndAutoFadeIn(false, 1.5f, OnFinishNormalQuestRefuseFadeInOutEnd);
                }
            );

            m_questAcceptDialogUITask.EventOnNeedFadeInOutForDialogClose += () =>
            {
                ScreenFadeInOutUITask.StartFadeOutAndAutoFadeIn(false, 1.5f, OnFinishNormalQuestAcceptFadeInOutEnd);
            };

            SetCameraLowerLeftWatchToTarget(PlayerContext.SelfShip.GetObjectId());
        }

        /// <summary>
        /// Sends the accept request with the cached callback before the clear nulls the task and
        /// callback.
        /// </summary>
        private void OnFinishNormalQuestAcceptFadeInOutEnd()
        {
            m_questAcceptDialogUITask.SendNormalQuestAcceptReq(m_onQuestAcceptedAction);
            ClearQuestAcceptDataCacheForNormalQuest();
            SetCameraWatchSelf(enableChangeCtrlTypeFlag: true, autoCalculateCameraPosition: true, isFromEnterSolarSystem: EnterSolarSystemType.FromSpace, enableThirdPersonView: false);
        }

        /// <summary>
        /// Runs the cached refuse action, if one was given, before clearing and returning the
        /// camera to the self ship.
        /// </summary>
        private void OnFinishNormalQuestRefuseFadeInOutEnd()
        {
            if (m_onRefuseAction != null)
            {
                m_onRefuseAction();
            }
            ClearQuestAcceptDataCacheForNormalQuest();
            SetCameraWatchSelf(enableChangeCtrlTypeFlag: true, autoCalculateCameraPosition: true, isFromEnterSolarSystem: EnterSolarSystemType.FromSpace, enableThirdPersonView: false);
        }

        /// <summary>
        /// Nulls m_unAcceptNormalQuestInfo instead of m_randomQuestInfo. Both quest flows share the
        /// intent, callback and task fields, so only one quest-accept dialog can be tracked at a
        /// time.
        /// </summary>
        private void ClearQuestAcceptDataCacheForNormalQuest()
        {
            ResumeAutoHide(AutoHideQuestAccept);
            m_questAcceptDialogUIIntent = null;
            m_unAcceptNormalQuestInfo = null;
            m_onQuestAcceptedAction = null;
            m_onRefuseAction = null;
            m_questAcceptDialogUITask = null;
        }

        /// <summary>
        /// Runs at most once per 0.3 s of Timer.m_currTime. For example, a run at 10.0 sets the
        /// next allowed time to 10.3, so calls at 10.1 and 10.2 return at once. Events whose
        /// objects are not all created stay queued for a later tick.
        /// </summary>
        protected void TickQueueSyncEvent()
        {
            if (m_queueSyncEventTickOutTime > Timer.m_currTime)
            {
                return;
            }
            m_queueSyncEventTickOutTime = Timer.m_currTime.AddSeconds(0.3f);

            foreach(QueueSyncEvent e in m_queueSyncEventList)
            {
                if(!IsSpaceObjectsCreateCompleted(e) )
                {
                    continue;
                }
                switch(e.EventType)
                {
                    case QueueSyncEventType.ShipBuffAttached:
                        OnShipBuffAttached(e);
                        break;
                    case QueueSyncEventType.NPCShipAnimEffect:
                        OnNPCShipAnimEffect(e);
                        break;
                    case QueueSyncEventType.GuildBuildingStatus:
                        OnSetGuildBuildingStatus(e);
                        break;
                }
                // Events are marked for removal after dispatch, including any type the switch does
                // not list. They are removed after the loop, because removing from a List inside
                // foreach throws InvalidOperationException.
                m_removeQueueSyncEventList.Add(e);
            }

            foreach (QueueSyncEvent e in m_removeQueueSyncEventList)
            {
                m_queueSyncEventList.Remove(e);
            }
            m_removeQueueSyncEventList.Clear();
        }

        /// <summary>
        /// Returns true only when every id maps to a ship-layer controller that reports creation
        /// complete. An empty id list returns true.
        /// </summary>
        protected bool IsSpaceObjectsCreateCompleted( QueueSyncEvent queueEvent )
        {
            foreach(uint objId in queueEvent.m_clientObjIdList)
            {
                SpaceObjectControllerBase spaceObject = m_shipLayerCtrl.GetSpaceObjectById(objId);
                if(spaceObject == null)
                {
                    return false;
                }
                if(!spaceObject.IsCreateCompleted())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Index 0 of the id list is the ship and index 0 of the param list is the buff instance
        /// id. For fight buffs with a nonzero source target, that id is appended, so the event also
        /// waits for the source object to be created.
        /// </summary>
        protected void PushShipBuffToQueueList( ClientSpaceShip ship, LBBufBase buff, ILBBufSource buffSource )
        {
            QueueSyncEvent queueEvent = new QueueSyncEvent()
            {
                EventType = QueueSyncEventType.ShipBuffAttached
            };
            queueEvent.m_clientObjIdList.Add(ship.GetObjectId());
            queueEvent.m_paramList.Add(buff.InstanceId);

            {
                //如果是战斗buff，那会还有额外参数
                LBShipFightBuf fightBuf = buff as LBShipFightBuf;
                if( fightBuf != null )
                {
                    if( fightBuf.SrcTargetObjId != 0 )
                    {
                        queueEvent.m_clientObjIdList.Add(fightBuf.SrcTargetObjId);
                    }
                }
            }

            m_queueSyncEventList.Add(queueEvent);
        }

        /// <summary>
        /// Re-resolves the ship and buff by id at dispatch time and drops the event quietly if
        /// either is missing. Two ids mean a source object: if it is not found or is not an
        /// ILBBufSource, the event is dropped too. With one id the source stays null.
        /// </summary>
        protected void OnShipBuffAttached( QueueSyncEvent queueEvent )
        {
            ClientSpaceShip ship = PlayerContext.CurrClientSolarSystem.GetObjectByObjId<ClientSpaceShip>(queueEvent.m_clientObjIdList[0]);
            if(ship == null)
            {
                return;
            }
            // The stored instance id is cast back to uint for the container lookup.
            uint buffInstanceId = (uint)queueEvent.m_paramList[0];
            LBBufBase buf = ((LogicBlockShipCompBufContainerClient)ship.GetLBBufContainer()).GetLBBuffByInstanceId(buffInstanceId);
            if(buf == null)
            {
                return;
            }

            ILBBufSource buffSource = null;
            if(queueEvent.m_clientObjIdList.Count == 2)
            {
                buffSource = PlayerContext.CurrClientSolarSystem.GetObjectByObjId<ClientSpaceObject>( queueEvent.m_clientObjIdList[1] ) as ILBBufSource;
                if(buffSource == null)
                {
                    return;
                }
            }

            // Hands the resolved ship, buff and source to the overload that takes objects.
            OnShipBuffAttached(ship, buf, buffSource);
        }
    }

}

/*
 * Drives the per-frame work of the solar-system scene task and routes player and server events
 * into it. The OnTick body proceeds only while a ProjectX player context exists and the task is
 * Running. It refreshes the grid and starts a typed update pipeline when the grid changes, then
 * updates objects, effects, cameras, HUD and touch input in a fixed order. UpdateView dispatches
 * such pipeline contexts by type. Ship-layer double-clicks and pressure touches become
 * MoveToDirection commands sent through SendSelfPlayerSpaceShipCmdMove, while server notifications
 * start sync pipelines, attach this task as listener to ships, or stop the task on station entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.SimSolarSystemNs;
using EllaLio.ProjectX.Runtime.UI;
using Dest.Math;
using Quaternion = UnityEngine.Quaternion;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class SolarSystemTask : MapSceneTaskBase
                                  , IClientSpaceShipEventListener
                                  , IClientSpaceObjectEventListener
    {
                /// <summary>
                /// Each __Hotfix_ field pairs with the method of the same suffix. When the field is
                /// non-null, that method passes its arguments to the delegate and returns the
                /// delegate's result instead of running its own body, so every body below is only
                /// the fallback path.
                /// </summary>
                private IL.DelegateBridge __Hotfix_CollectAllResorceForTacticalView;
                private IL.DelegateBridge __Hotfix_CollectAllResourcesFromSolarSystemConfig;
                private IL.DelegateBridge __Hotfix_GetLensFlareResPath;
                private IL.DelegateBridge __Hotfix_GetReflectionProbeResPath;
                private IL.DelegateBridge __Hotfix_GetSkyBoxResPath;
                private IL.DelegateBridge __Hotfix_GetSkyboxCubmapResPath;
                private IL.DelegateBridge __Hotfix_OnCameraShakeAnimationUpdate;
                private IL.DelegateBridge __Hotfix_OnEnterScene;
                private IL.DelegateBridge __Hotfix_OnSelfPlayerSpaceShipMoveToDirection;
                private IL.DelegateBridge __Hotfix_OnSelfShipEnterJumpTunnel;
                private IL.DelegateBridge __Hotfix_OnSelfShipLeaveJumpTunnel;
                private IL.DelegateBridge __Hotfix_OnSpaceObjectEnterView;
                private IL.DelegateBridge __Hotfix_OnSpaceObjectSyncNtf;
                private IL.DelegateBridge __Hotfix_OnSpaceStationEnterNtf;
                private IL.DelegateBridge __Hotfix_OnTick;
                private IL.DelegateBridge __Hotfix_PauseAllGameLogicCommonGroupUITask;
                private IL.DelegateBridge __Hotfix_RegisterShipLayerControllerEvent;
                private IL.DelegateBridge __Hotfix_SendSelfPlayerSpaceShipCmdMove;
                private IL.DelegateBridge __Hotfix_StartSolarSystemUITask;
                private IL.DelegateBridge __Hotfix_StopSolarSystemUITask;
                private IL.DelegateBridge __Hotfix_UnRegisterShipLayerControllerEvent;
                private IL.DelegateBridge __Hotfix_UpdateCelestialLayerDataCtx;
                private IL.DelegateBridge __Hotfix_UpdateTouchEvent;
                private IL.DelegateBridge __Hotfix_UpdateView;
                /// <summary>
                /// Runs the base pipeline step first, then dispatches solar-system contexts by
                /// m_type to one of four handlers. A context of another class gets only the base
                /// step, and an unlisted m_type falls to default and does nothing more.
                /// </summary>
                protected override void UpdateView(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            IL.DelegateBridge __Hotfix_UpdateView = this.__Hotfix_UpdateView;
            if (null != __Hotfix_UpdateView)
            {
                __Hotfix_UpdateView.__Gen_Delegate_Imp5(this, pipeCtx);
            }
            else
            {
                base.UpdateView(pipeCtx);
                var solarSystemPipeCtx = pipeCtx as SolarSystemTaskUpdatePipeLineCtx;
                if (solarSystemPipeCtx != null)
                {
                    switch (solarSystemPipeCtx.m_type)
                    {
                        case SolarSystemTaskUpdatePipeLineCtx.CtxType.Init:
                            UpdateView4Init(solarSystemPipeCtx);
                            break;
                        case SolarSystemTaskUpdatePipeLineCtx.CtxType.SyncFromServer:
                            UpdateView4Sync(solarSystemPipeCtx);
                            break;
                        case SolarSystemTaskUpdatePipeLineCtx.CtxType.GridChanged:
                            UpdateView4GridChanged(solarSystemPipeCtx);
                            break;
                        case SolarSystemTaskUpdatePipeLineCtx.CtxType.SceneAnimation:
                            UpdateView4SceneAnimation(solarSystemPipeCtx);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

                protected override void OnTick()
        {
            IL.DelegateBridge __Hotfix_OnTick = this.__Hotfix_OnTick;
            if (null != __Hotfix_OnTick)
            {
                __Hotfix_OnTick.__Gen_Delegate_Imp1(this);
            }
            else
            {
                // Both guards return before base.OnTick, so nothing in the task, the base class's
                // tick included, advances while there is no ProjectX player context or while the
                // task is not Running.
                var playerCtx = GameManager.Instance.GetPlayerContext<ProjectXPlayerContext>();
                if (playerCtx == null)
                {
                    return;
                }

                if (State != TaskState.Running)
                {
                    return;
                }

                base.OnTick();
                // UpdateSpaceGridDataCtx is called with a null context, so here it only reports
                // whether the center grid changed. The result is kept on the instance for the rest
                // of this tick, and only a change starts a GridChanged pipeline, which UpdateView
                // routes to UpdateView4GridChanged.
                m_isGridChangedOnCurrTick = UpdateSpaceGridDataCtx(null);
                if (m_isGridChangedOnCurrTick)
                {
                    // If AllocPipeLineCtx returns a context of another class, the cast yields null
                    // and the grid change is not piped this tick.
                    var pipeCtx = AllocPipeLineCtx() as SolarSystemTaskUpdatePipeLineCtx;
                    if (pipeCtx != null)
                    {
                        pipeCtx.m_type = SolarSystemTaskUpdatePipeLineCtx.CtxType.GridChanged;
                        StartUpdatePipeLine(pipeCtx);
                    }
                }

                if (m_shipLayerCtrl != null)
                {
                    // The state pass over ship-layer objects runs before display priority, queued
                    // sync events, effects and camera sync. All of those run before the HUD passes
                    // further down, so the HUD passes see state written earlier in the same tick.
                    m_shipLayerCtrl.ForeachSpaceObject(m_updateSpaceObjectStateFromLogicDataAction);
                    Tick4SpaceObjectDisplayPriority();
                }

                // Queued sync events, effects, lens flare, scene animation, camera sync and shadow
                // distance are ticked even when the ship layer controller is null.
                TickQueueSyncEvent();

                SpaceEffectManager.Instance.Tick();
                UpdateLensFlare();
                UpdateSceneAnimation();
                SyncCameraIn2Layer();
                SyncShadowDistance();

                if (m_shipLayerCtrl != null)
                {
                    // The ship and celestial layers share the same HUD delegate, and each layer is
                    // skipped on its own when its controller is null.
                    m_shipLayerCtrl.ForeachSpaceObject(m_updateSpaceObjectHudFromLogicDataAction);
                }

                if (m_celestialLayerCtrl != null)
                {
                    m_celestialLayerCtrl.ForeachSpaceObject(m_updateSpaceObjectHudFromLogicDataAction);
                }

                UpdateSolarSystemStaticObjectsHud();

                // Touch input is read after all scene and HUD updates, so a move command issued
                // from a touch goes out near the end of the tick.
                UpdateTouchEvent();
                TickForAutoHide();

                // Clearing the HUD pool and the effect-create count are the last steps of a
                // running tick.
                if (m_hudLayerCtrl != null)
                {
                    m_hudLayerCtrl.ClearPool();
                }
                ClearFrameTickEffectCreateCount();
            }
        }
        /// <summary>
        /// Handles two kinds of raw touch input each tick. Every touch that begins outside UI gets
        /// a click effect, and the first touch can fire a single-shot pressure action.
        /// </summary>
        protected void UpdateTouchEvent()
        {
            IL.DelegateBridge __Hotfix_UpdateTouchEvent = this.__Hotfix_UpdateTouchEvent;
            if (null != __Hotfix_UpdateTouchEvent)
            {
                __Hotfix_UpdateTouchEvent.__Gen_Delegate_Imp1(this);
            }
            else
            {
                // Every touch whose phase is Began this frame gets a click effect at its screen
                // position. This needs an EventSystem to exist and the finger to be off any UI
                // object, and touches in other phases are ignored here.
                for (int i = 0; i < Input.touchCount; ++i)
                {
                    Touch touch = Input.GetTouch(i);
                    int fingerId = touch.fingerId;

                    if (touch.phase == TouchPhase.Began)
                    {
                        if (EventSystem.current != null && !EventSystem.current.IsPointerOverGameObject(fingerId))
                        {
                            m_hudLayerCtrl.ShowClickEffect(touch.position);
                        }
                    }
                }
                // The pressure path looks only at touch index 0 and runs only on devices that
                // report touch pressure.
                if (Input.touchPressureSupported && Input.touchCount > 0)
                {
                    Touch touch = Input.GetTouch(0);
                    int fingerId = touch.fingerId;
                    // m_isThreeDTouchTriggered latches after one trigger, so a press held above 5
                    // across frames fires once. For example, frame 1 at pressure 6 fires, frame 2
                    // at pressure 6 with phase Moved hits neither branch, and frame 3 with phase
                    // Ended clears the latch.
                    if (!m_isThreeDTouchTriggered && touch.pressure > 5f
                        && EventSystem.current != null && !EventSystem.current.IsPointerOverGameObject(fingerId))
                    {
                        Debug.Log("3D touch in space triggered!");
                        m_isThreeDTouchTriggered = true;
                        Vector3 touchPosition = new Vector3(touch.position.x, touch.position.y, 0);
                        // The ray goes from the ship camera through the touch point, and only its
                        // direction is passed on, the same input the double-click handler
                        // receives.
                        Ray clickRay = m_shipLayerCtrl.m_shipCameraTransformCtrl.GetCamera()
                            .ScreenPointToRay(touchPosition);
                        OnSelfPlayerSpaceShipMoveToDirection(clickRay.direction);
                        var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                        if (playerCtx != null)
                        {
                            // After the move, a use request is sent for the group at index 0 of
                            // the DefaultBooster slot type. The request goes out only when that
                            // group exists and a ProjectX player context is present.
                            var pweEquip =
                                playerCtx.SelfShip.GetLBInSpaceWeaponEquip();
                            var equipGroup = pweEquip.GetEquipGroupByIndex(
                                ShipEquipSlotType.ShipEquipSlotType_DefaultBooster, 0);
                            if (equipGroup != null)
                            {
                                playerCtx.SendEquipUseReq(
                                    equipGroup.GetEquipSlotIndex(),
                                    0,
                                    ShipEquipSlotType.ShipEquipSlotType_DefaultBooster);
                            }
                        }
                    }
                    else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Began)
                    {
                        m_isThreeDTouchTriggered = false;
                    }
                }
                else
                {
                    // With no pressure support or no touches, the latch is cleared every tick, so
                    // the next pressed touch can fire again.
                    m_isThreeDTouchTriggered = false;
                }
            }
        }

                /// <summary>
                /// Returns true only when the non-AOI celestials within RangeForLoadCelestial of
                /// m_currCenterGridLocation differ from the cached m_celestialClientObjList, and
                /// then replaces the cache. The context's enter and leave lists are handed to
                /// IsListEquals with the two lists, so a non-null context is required.
                /// </summary>
                protected bool UpdateCelestialLayerDataCtx(SolarSystemTaskUpdatePipeLineCtx solarSystemPipeCtx)
        {
            IL.DelegateBridge __Hotfix_UpdateCelestialLayerDataCtx = this.__Hotfix_UpdateCelestialLayerDataCtx;
            if (null != __Hotfix_UpdateCelestialLayerDataCtx)
            {
                return __Hotfix_UpdateCelestialLayerDataCtx.__Gen_Delegate_Imp16(this, solarSystemPipeCtx);
            }

            var playerCtx = GameManager.Instance.GetPlayerContext<ProjectXPlayerContext>();
            var currSolarSystem = playerCtx.CurrClientSolarSystem;
            var celestialList = currSolarSystem.GetNoneAOICelestialsInRange(RangeForLoadCelestial, m_currCenterGridLocation);
            if (IsListEquals(m_celestialClientObjList, celestialList, solarSystemPipeCtx.m_enterViewCelestialList, solarSystemPipeCtx.m_leaveViewCelestialList))
            {
                return false;
            }
            // The cache is swapped only after the comparison, so the next call compares against
            // this call's result.
            m_celestialClientObjList = celestialList;
            return true;
        }

                /// <summary>
                /// Starts the UI task named SolarSystemUITask in PlayMode, keeps it in
                /// m_solarSystemUITask and passes OnLoadAllResCompletedInSolarSystemUITask as the
                /// load callback. If the started task is not a SolarSystemUITask, the field becomes
                /// null, false is returned and no UI events are registered.
                /// </summary>
                protected bool StartSolarSystemUITask()
        {
            IL.DelegateBridge __Hotfix_StartSolarSystemUITask = this.__Hotfix_StartSolarSystemUITask;
            if (null != __Hotfix_StartSolarSystemUITask)
            {
                return __Hotfix_StartSolarSystemUITask.__Gen_Delegate_Imp9(this);
            }
            var intent = new UIIntentCustom("SolarSystemUITask", "PlayMode");
            m_solarSystemUITask = UIManager.Instance.StartUITask(intent,
                true, true, OnLoadAllResCompletedInSolarSystemUITask) as SolarSystemUITask;
            if (m_solarSystemUITask == null)
            {
                return false;
            }
            // Event registration happens only on the success path, after m_solarSystemUITask has
            // been set.
            RegisterUITaskEvent();
            return true;
        }

                /// <summary>
                /// Mirrors StartSolarSystemUITask. UI events are unregistered before the task is
                /// stopped, and m_solarSystemUITask is expected to be set.
                /// </summary>
                protected void StopSolarSystemUITask()
        {
            IL.DelegateBridge __Hotfix_StopSolarSystemUITask = this.__Hotfix_StopSolarSystemUITask;
            if (null != __Hotfix_StopSolarSystemUITask)
            {
                __Hotfix_StopSolarSystemUITask.__Gen_Delegate_Imp1(this);
            }
            else
            {
                UnregisterUIEvent();
                m_solarSystemUITask.Stop();
            }
        }

                /// <summary>
                /// Pauses every UI task in the GameLogicCommon group through UIManager.
                /// </summary>
                protected void PauseAllGameLogicCommonGroupUITask()
        {
            IL.DelegateBridge __Hotfix_PauseAllGameLogicCommonGroupUITask = this.__Hotfix_PauseAllGameLogicCommonGroupUITask;
            if (null != __Hotfix_PauseAllGameLogicCommonGroupUITask)
            {
                __Hotfix_PauseAllGameLogicCommonGroupUITask.__Gen_Delegate_Imp1(this);
            }
            else
            {
                UIManager.Instance.PauseUITaskByGroup(UITaskGroup.GameLogicCommon);
            }
        }

                /// <summary>
                /// Sends a move command only when the self ship exists and its CheckCmdMove accepts
                /// cmd. A rejected command produces no request, speech or relogin.
                /// </summary>
                protected void SendSelfPlayerSpaceShipCmdMove(SimSpaceShip.MoveCmd cmd)
        {
            IL.DelegateBridge __Hotfix_SendSelfPlayerSpaceShipCmdMove = this.__Hotfix_SendSelfPlayerSpaceShipCmdMove;
            if (null != __Hotfix_SendSelfPlayerSpaceShipCmdMove)
            {
                __Hotfix_SendSelfPlayerSpaceShipCmdMove.__Gen_Delegate_Imp1452(this, cmd);
            }
            else
            {
                if (m_selfShipClientObj != null && m_selfShipClientObj.CheckCmdMove(cmd))
                {
                    var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                    // The send counts as failed when there is no ProjectX player context or
                    // SendMoveCmdReq returns false.
                    bool isSendSuccess = playerCtx != null && playerCtx.SendMoveCmdReq(cmd);
                    // The voice line is chosen by command type and plays whether or not the send
                    // succeeded. MoveToUseStarGate shares the approach line, while MoveToDirection
                    // and other types play nothing. For example, MoveAwayFromTarget plays the
                    // move-away speech, and a failed send then starts the relogin UI.
                    switch (cmd.m_type)
                    {
                        case SimSpaceShip.MoveCmd.CmdType.MoveCloseToTarget:
                        case SimSpaceShip.MoveCmd.CmdType.MoveToUseStarGate:
                            // 接近目标
                            PlayLogicalSoundUtil.PlaySpeech(
                                LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_MoveCloseToTarget);
                            break;
                        case SimSpaceShip.MoveCmd.CmdType.MoveAwayFromTarget:
                            // 远离目标
                            PlayLogicalSoundUtil.PlaySpeech(
                                LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_MoveAwayFromTarget);
                            break;
                        case SimSpaceShip.MoveCmd.CmdType.MoveArroundTarget:
                            // 环绕目标
                            PlayLogicalSoundUtil.PlaySpeech(
                                LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_MoveArroundTarget);
                            break;
                        case SimSpaceShip.MoveCmd.CmdType.MoveToEnterStation:
                            PlayLogicalSoundUtil.PlaySpeech(
                                LogicalSoundResTableID.LogicalSoundResTableID_AudioVoice_BegionEnterSpaceStation);
                            break;
                        default:
                            break;

                    }
                    if (!isSendSuccess)
                    {
                        StartReloginUITask();
                    }
                }
            }
        }

                /// <summary>
                /// Hooks ship-layer double-clicks to OnSelfPlayerSpaceShipMoveToDirection and
                /// camera-shake updates to OnCameraShakeAnimationUpdate. m_shipLayerCtrl is
                /// dereferenced directly, so this must run once the controller exists. Each call
                /// adds the handlers again, so it pairs with one
                /// UnRegisterShipLayerControllerEvent.
                /// </summary>
                protected void RegisterShipLayerControllerEvent()
        {
            IL.DelegateBridge __Hotfix_RegisterShipLayerControllerEvent = this.__Hotfix_RegisterShipLayerControllerEvent;
            if (null != __Hotfix_RegisterShipLayerControllerEvent)
            {
                __Hotfix_RegisterShipLayerControllerEvent.__Gen_Delegate_Imp1(this);
            }
            else
            {
                m_shipLayerCtrl.m_cameraInputCtrl.eventOnShipLayerDoubleClick += OnSelfPlayerSpaceShipMoveToDirection;
                m_shipLayerCtrl.m_shipCameraTransformCtrl.EventOnCameraShakeAnimationUpdate += OnCameraShakeAnimationUpdate;
            }
        }

                /// <summary>
                /// Detaches what RegisterShipLayerControllerEvent attached and then releases the
                /// ship layer controller.
                /// </summary>
                protected void UnRegisterShipLayerControllerEvent()
        {
            IL.DelegateBridge __Hotfix_UnRegisterShipLayerControllerEvent = this.__Hotfix_UnRegisterShipLayerControllerEvent;
            if (null != __Hotfix_UnRegisterShipLayerControllerEvent)
            {
                __Hotfix_UnRegisterShipLayerControllerEvent.__Gen_Delegate_Imp1(this);
            }
            else if (m_shipLayerCtrl != null)
            {
                // Both handlers are detached before Release, so the released controller keeps no
                // callbacks into this task. A stop before the ship layer loaded (a log-out during a
                // jump's load) has nothing to detach.
                m_shipLayerCtrl.m_cameraInputCtrl.eventOnShipLayerDoubleClick -= OnSelfPlayerSpaceShipMoveToDirection;
                m_shipLayerCtrl.m_shipCameraTransformCtrl.EventOnCameraShakeAnimationUpdate -= OnCameraShakeAnimationUpdate;
                m_shipLayerCtrl.Release();
            }
        }

        /// <summary>
        /// Appends the current solar system's skybox, lens flare, reflection probe and skybox
        /// cubemap paths to resList, in that order, each only when its lookup returns a non-empty
        /// path. The list is appended to, not cleared.
        /// </summary>
        void CollectAllResourcesFromSolarSystemConfig(List<string> resList)
        {
            IL.DelegateBridge __Hotfix_CollectAllResourcesFromSolarSystemConfig = this.__Hotfix_CollectAllResourcesFromSolarSystemConfig;
            if (null != __Hotfix_CollectAllResourcesFromSolarSystemConfig)
            {
                __Hotfix_CollectAllResourcesFromSolarSystemConfig.__Gen_Delegate_Imp5(this, resList);
            }
            else
            {
                string skyBoxResPath = GetSkyBoxResPath();
                if (!string.IsNullOrEmpty(skyBoxResPath))
                {
                    resList.Add(skyBoxResPath);
                }
                else
                {
                    // Only a missing skybox is logged, as a warning naming the system, its id and
                    // its template id. The other three lookups are skipped silently when empty.
                    Debug.LogWarning(string.Format("太阳系：{0}(id {1})天空盒资源找不到，太阳系模板Id为：{2}", this.PlayerContext.CurrSolarSystemInfo.Name, this.PlayerContext.CurrSolarSystemId, PlayerContext.CurrSolarSystemInfo.TemplateId));
                }
                string lensFlareResPath = GetLensFlareResPath();
                if (!string.IsNullOrEmpty(lensFlareResPath))
                {
                    resList.Add(lensFlareResPath);
                }
                string reflectionProbeResPath = GetReflectionProbeResPath();
                if (!string.IsNullOrEmpty(reflectionProbeResPath))
                {
                    resList.Add(reflectionProbeResPath);
                }
                string skyboxCubmapResPath = GetSkyboxCubmapResPath();
                if (!string.IsNullOrEmpty(skyboxCubmapResPath))
                {
                    resList.Add(skyboxCubmapResPath);
                }
            }
        }

        /// <summary>
        /// Appends two fixed asset paths for the tactical view to resList, with no lookup or
        /// duplicate check.
        /// </summary>
        void CollectAllResorceForTacticalView(List<string> resList)
        {
            IL.DelegateBridge __Hotfix_CollectAllResorceForTacticalView = this.__Hotfix_CollectAllResorceForTacticalView;
            if (null != __Hotfix_CollectAllResorceForTacticalView)
            {
                __Hotfix_CollectAllResorceForTacticalView.__Gen_Delegate_Imp5(this, resList);
            }
            else
            {
                resList.Add("Assets/GameProject/RuntimeAssets/UI/Material_ABS/SolarSystemLineMat.mat");
                resList.Add("Assets/GameProject/RuntimeAssets/UI/3DUISource_ABS/TacticalView_MarkNumber_Pfb.prefab");
            }
        }
        /// <summary>
        /// Resolves the skybox path by a chain of lookups. The current system's TemplateId gives
        /// the solar system template, its SkyBoxResID gives the other-res-path record, and the
        /// record's ResPath is joined under the RuntimeAssets root. Any missing link yields
        /// string.Empty, which callers treat as no resource; these links are the ProjectX context,
        /// the template and the record.
        /// </summary>
        string GetSkyBoxResPath()
        {
            IL.DelegateBridge __Hotfix_GetSkyBoxResPath = this.__Hotfix_GetSkyBoxResPath;
            if (null != __Hotfix_GetSkyBoxResPath)
            {
                return __Hotfix_GetSkyBoxResPath.__Gen_Delegate_Imp33(this);
            }

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                var solarSystemTemplateInfo = playerCtx.ConfigDataLoader.GetConfigDataGESolarSystemTemplateInfo(playerCtx.CurrSolarSystemInfo.TemplateId);
                if (solarSystemTemplateInfo != null)
                {
                    var otherResPath = playerCtx.ConfigDataLoader.GetConfigDataGEOtherResPathDataInfo(solarSystemTemplateInfo.SkyBoxResID);
                    if (otherResPath != null)
                    {
                        return CommonLogicUtil.GetOtherArtResFullPath("Assets/GameProject/RuntimeAssets/", otherResPath.ResPath);
                    }
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Follows the same chain as GetSkyBoxResPath but starts from the star. The current
        /// system's Star.ArtResourcesId picks the star art record, whose StarLensFlareResID picks
        /// the path record, and any missing link returns string.Empty.
        /// </summary>
        string GetLensFlareResPath()
        {
            IL.DelegateBridge __Hotfix_GetLensFlareResPath = this.__Hotfix_GetLensFlareResPath;
            if (null != __Hotfix_GetLensFlareResPath)
            {
                return __Hotfix_GetLensFlareResPath.__Gen_Delegate_Imp33(this);
            }

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                var starInfo = playerCtx.ConfigDataLoader.GetConfigDataGEStarResInfo(playerCtx.CurrSolarSystemInfo.Star.ArtResourcesId);
                if (starInfo != null)
                {
                    var otherResPath = playerCtx.ConfigDataLoader.GetConfigDataGEOtherResPathDataInfo(starInfo.StarLensFlareResID);
                    if (otherResPath != null)
                    {
                        return CommonLogicUtil.GetOtherArtResFullPath("Assets/GameProject/RuntimeAssets/", otherResPath.ResPath);
                    }
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Uses the same template lookup as GetSkyBoxResPath but reads the template's
        /// ReflectionProbe id. Any missing link returns string.Empty.
        /// </summary>
        string GetReflectionProbeResPath()
        {
            IL.DelegateBridge __Hotfix_GetReflectionProbeResPath = this.__Hotfix_GetReflectionProbeResPath;
            if (null != __Hotfix_GetReflectionProbeResPath)
            {
                return __Hotfix_GetReflectionProbeResPath.__Gen_Delegate_Imp33(this);
            }

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                var solarSystemTemplateInfo = playerCtx.ConfigDataLoader.GetConfigDataGESolarSystemTemplateInfo(playerCtx.CurrSolarSystemInfo.TemplateId);
                if (solarSystemTemplateInfo != null)
                {
                    var otherResPath = playerCtx.ConfigDataLoader.GetConfigDataGEOtherResPathDataInfo(solarSystemTemplateInfo.ReflectionProbe);
                    if (otherResPath != null)
                    {
                        return CommonLogicUtil.GetOtherArtResFullPath("Assets/GameProject/RuntimeAssets/", otherResPath.ResPath);
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Uses the same template lookup again, reading SkyBoxCubmapResID. Any missing link returns
        /// string.Empty.
        /// </summary>
        string GetSkyboxCubmapResPath()
        {
            IL.DelegateBridge __Hotfix_GetSkyboxCubmapResPath = this.__Hotfix_GetSkyboxCubmapResPath;
            if (null != __Hotfix_GetSkyboxCubmapResPath)
            {
                return __Hotfix_GetSkyboxCubmapResPath.__Gen_Delegate_Imp33(this);
            }

            var playerCtx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (playerCtx != null)
            {
                var solarSystemTemplateInfo = playerCtx.ConfigDataLoader.GetConfigDataGESolarSystemTemplateInfo(playerCtx.CurrSolarSystemInfo.TemplateId);
                if (solarSystemTemplateInfo != null)
                {
                    var otherResPath = playerCtx.ConfigDataLoader.GetConfigDataGEOtherResPathDataInfo(solarSystemTemplateInfo.SkyBoxCubmapResID);
                    if (otherResPath != null)
                    {
                        return CommonLogicUtil.GetOtherArtResFullPath("Assets/GameProject/RuntimeAssets/", otherResPath.ResPath);
                    }
                }
            }
            return string.Empty;
        }

                /// <summary>
                /// Turns a camera ray direction from a ship-layer double-click or a pressure touch
                /// into a MoveToDirection command for the self ship. In Normal watch state the ray
                /// direction is used as is. In other watch states the ray is intersected with the
                /// horizontal plane through the ship, and the vector from ship to hit point becomes
                /// the direction.
                /// </summary>
                protected void OnSelfPlayerSpaceShipMoveToDirection(Vector3 clickRayDir)
        {
            IL.DelegateBridge __Hotfix_OnSelfPlayerSpaceShipMoveToDirection = this.__Hotfix_OnSelfPlayerSpaceShipMoveToDirection;
            if (null != __Hotfix_OnSelfPlayerSpaceShipMoveToDirection)
            {
                __Hotfix_OnSelfPlayerSpaceShipMoveToDirection.__Gen_Delegate_Imp3616(this, clickRayDir);
            }
            else
            {
                // With global UI input disabled nothing happens, not even the fire-control call at
                // the end.
                if (!UIManager.Instance.IsGlobalUIInputEnable())
                {
                    return;
                }

                // 判定船只是否处于可控状态
                if (m_selfShipClientObj.GetLBSpaceObject().IsInJumping())
                {
                    // A ship already jumping cannot be steered, so an error tip is shown and the
                    // method returns.
                    TipWindowUITask.ShowTipWindowWithErrorCode(-714);
                    return;
                }

                // Jump preparation is not blocked. Only the interrupt tip is shown and the move
                // below still goes ahead.
                if (m_selfShipClientObj.GetLBSpaceObject().IsInJumpPrepare())
                {
                    TipWindowUITask.ShowTipWindowWithStringTableId(StringTableId.StringTableId_InterruptJumping);
                }

                Vector3 moveDir = Vector3.zero;
                if (m_currWatchState == SolarSystemShipCameraWatchState.Normal)
                {
                    moveDir = clickRayDir;
                }
                else
                {
                    // 计算飞船所在平面
                    var center = Transform2ShipLayerLocation(m_selfShipClientObj.Location);
                    // The plane has world-up normal and passes through the ship's ship-layer
                    // position. For example, with the ship at (0,0,0), the camera at (0,10,-10)
                    // and a ray along (0,-1,2), the ray meets y = 0 at (0,0,10), so moveDir
                    // becomes (0,0,10), not normalized.
                    var dCenter = new Vector3D(center.x, center.y, center.z);
                    var plane = new Plane3(Vector3D.up, dCenter);

                    var nDir = clickRayDir.normalized;

                    // 计算镜头世界坐标,射线方向，世界坐标系内
                    var cameraPos = m_shipLayerCtrl.m_shipCameraTransformCtrl.GetCamera().transform.position;
                    // The line is built in double precision from the camera position and the
                    // normalized ray direction, matching the Dest.Math plane type.
                    var ray3 = new Line3(new Vector3D(cameraPos.x, cameraPos.y, cameraPos.z), new Vector3D(nDir.x, nDir.y, nDir.z));

                    // 射线与平面的交点，世界空间坐标
                    Line3Plane3Intr intrRes;
                    bool isIntr = Intersection.FindLine3Plane3(ref ray3, ref plane, out intrRes);

                    if (isIntr)
                    {
                        var finalDestPoint = intrRes.Point - dCenter;
                        moveDir.x = (float)finalDestPoint.x;
                        moveDir.y = (float)finalDestPoint.y;
                        moveDir.z = (float)finalDestPoint.z;
                    }
                    else
                    {
                        // No intersection, as with a ray parallel to the plane, leaves moveDir
                        // zero, so no move command is sent.
                        moveDir = Vector3.zero;
                    }
                }
                // The operation-time check comes after the direction is worked out. If it fails,
                // the method returns before both the send and the fire-control call.
                if(!PlayerContext.CheckOprationTimeInSpace(true))
                {
                    return;
                }
                // A zero direction skips the send but still reaches the fire-control call.
                if (moveDir != Vector3.zero)
                {
                    var cmd = new SimSpaceShip.MoveCmd()
                    {
                        m_type = SimSpaceShip.MoveCmd.CmdType.MoveToDirection,
                        m_vectorParam = new Dest.Math.Vector3D()
                        {
                            x = moveDir.x,
                            y = moveDir.y,
                            z = moveDir.z,
                        },
                    };
                    SendSelfPlayerSpaceShipCmdMove(cmd);
                }

                // Runs whether or not a move was sent, as long as the input, jumping and
                // operation-time checks passed.
                OnFireCtrlDelegateToAIStateChangeImp(false, true);
            }
        }

                /// <summary>
                /// Copies the ship camera's local rotation onto the celestial layer's camera on
                /// each shake animation update, so both layers share one rotation during a shake.
                /// Both layer controllers are expected to exist.
                /// </summary>
                protected void OnCameraShakeAnimationUpdate()
        {
            IL.DelegateBridge __Hotfix_OnCameraShakeAnimationUpdate = this.__Hotfix_OnCameraShakeAnimationUpdate;
            if (null != __Hotfix_OnCameraShakeAnimationUpdate)
            {
                __Hotfix_OnCameraShakeAnimationUpdate.__Gen_Delegate_Imp1(this);
            }
            else
            {
                // 此时已完成从动画数据到逻辑引擎镜头旋转的方向转换
                Quaternion localRotation = m_shipLayerCtrl.m_shipCameraTransformCtrl.GetCameraLocalRotation();
                m_celestialLayerCtrl.m_celestialCameraSyncCtrl.SyncCameraLocalRotation(localRotation);
            }
        }


                /// <summary>
                /// Starts the jump camera shake on entering the jump tunnel. While a scene
                /// animation is set, the shake call is skipped entirely, and a warning is logged on
                /// every call either way.
                /// </summary>
                protected void OnSelfShipEnterJumpTunnel()
        {
            IL.DelegateBridge __Hotfix_OnSelfShipEnterJumpTunnel = this.__Hotfix_OnSelfShipEnterJumpTunnel;
            if (null != __Hotfix_OnSelfShipEnterJumpTunnel)
            {
                __Hotfix_OnSelfShipEnterJumpTunnel.__Gen_Delegate_Imp1(this);
            }
            else
            {
                Debug.LogWarning("OnSelfShipEnterJumpTunnel");
                if (m_currSceneAnimation != null)
                {
                    return;
                }
                m_shipLayerCtrl.m_shipCameraOperationCtrl.OnShipJumpCameraShake(true, 6.0f);
            }
        }

                /// <summary>
                /// Passes false to end the jump shake, with the same 6.0f argument and the same
                /// scene-animation guard as OnSelfShipEnterJumpTunnel.
                /// </summary>
                protected void OnSelfShipLeaveJumpTunnel()
        {
            IL.DelegateBridge __Hotfix_OnSelfShipLeaveJumpTunnel = this.__Hotfix_OnSelfShipLeaveJumpTunnel;
            if (null != __Hotfix_OnSelfShipLeaveJumpTunnel)
            {
                __Hotfix_OnSelfShipLeaveJumpTunnel.__Gen_Delegate_Imp1(this);
            }
            else
            {
                Debug.LogWarning("OnSelfShipLeaveJumpTunnel");
                if (m_currSceneAnimation != null)
                {
                    return;
                }
                m_shipLayerCtrl.m_shipCameraOperationCtrl.OnShipJumpCameraShake(false, 6.0f);
            }
        }

                /// <summary>
                /// For ships, AI cars and AI battleships entering view, finds the client ship by
                /// object id in the current client solar system and registers this task as its
                /// event listener. Other object types are ignored. The lookup result is used
                /// directly, so the object must already be in the client solar system.
                /// </summary>
                protected void OnSpaceObjectEnterView(Protocol.ProSpaceObjectEnterInfo enterInfo)
        {
            IL.DelegateBridge __Hotfix_OnSpaceObjectEnterView = this.__Hotfix_OnSpaceObjectEnterView;
            if (null != __Hotfix_OnSpaceObjectEnterView)
            {
                __Hotfix_OnSpaceObjectEnterView.__Gen_Delegate_Imp5(this, enterInfo);
            }
            else
            {
                if (enterInfo.SpaceObjectType == (int)SpaceObjectType.SpaceShip || enterInfo.SpaceObjectType == (int)SpaceObjectType.AICar || enterInfo.SpaceObjectType == (int)SpaceObjectType.AIBattleShip)
                {
                    var clientSpaceObj = this.PlayerContext.CurrClientSolarSystem.GetObjectByObjId<ClientSpaceShip>(enterInfo.ObjectId);
                    clientSpaceObj.AddEventListener(this);
                }
            }
        }

                /// <summary>
                /// Builds a pipeline context from the message and starts it only when EnterList or
                /// LeaveList holds at least one entry. Null lists count as empty, so a message with
                /// neither starts nothing.
                /// </summary>
                protected void OnSpaceObjectSyncNtf(Protocol.SpaceObjectSyncNtf msg)
        {
            IL.DelegateBridge __Hotfix_OnSpaceObjectSyncNtf = this.__Hotfix_OnSpaceObjectSyncNtf;
            if (null != __Hotfix_OnSpaceObjectSyncNtf)
            {
                __Hotfix_OnSpaceObjectSyncNtf.__Gen_Delegate_Imp5(this, msg);
            }
            else
            {
                if ((msg.EnterList != null && msg.EnterList.Count != 0)
                    || (msg.LeaveList != null && msg.LeaveList.Count != 0)
                    )
                {
                    var pipeCtx = CreateSyncPipeCtx(msg);
                    StartUpdatePipeLine(pipeCtx);
                }
            }
        }

                /// <summary>
                /// Handles arrival at a space station. A playing scene animation is stopped and
                /// dropped, and an open PvP fight sail-report record is closed. The PvP flag is
                /// then cleared either way, and the task stops and flushes player data. A dead self
                /// ship goes on to the rebirth UI, a live one to the space station UI.
                /// </summary>
                protected void OnSpaceStationEnterNtf(Protocol.SpaceStationEnterNtf msg)
        {
            IL.DelegateBridge __Hotfix_OnSpaceStationEnterNtf = this.__Hotfix_OnSpaceStationEnterNtf;
            if (null != __Hotfix_OnSpaceStationEnterNtf)
            {
                __Hotfix_OnSpaceStationEnterNtf.__Gen_Delegate_Imp5(this, msg);
            }
            else
            {
                if (m_currSceneAnimation != null)
                {
                    m_currSceneAnimation.Stop();
                    m_currSceneAnimation = null;
                }

                if (m_isMeetTheFirstPvpTargetInFight)
                {
                    // The PvP fight record is stopped under m_GDBSolarSystemInfo.Id only when
                    // m_isMeetTheFirstPvpTargetInFight was set.
                    var sailReport = this.PlayerContext.GetLBSailReport();
                    sailReport.StopRecordSailReportEvent(m_GDBSolarSystemInfo.Id, SailReportEventType.SailReportEventType_PvpFight);
                }
                m_isMeetTheFirstPvpTargetInFight = false;

                if (m_isSelfShipDead)
                {
                    // Only the station whose Id equals msg.SpaceStationId sets the intent's
                    // station and solar system params, and the loop stops at the first match. With
                    // no match the intent starts without them.
                    var intent = new UIIntentCustom("RebirthUITask", "RebirthUITaskMode_Normal");

                    foreach (var gdbSpaceStationInfo in this.PlayerContext.CurrSolarSystemInfo.SpaceStations)
                    {
                        if (gdbSpaceStationInfo.Id == msg.SpaceStationId)
                        {
                            intent.SetParam("UIIntentParam_SpaceStationInfo", gdbSpaceStationInfo);
                            intent.SetParam("UIIntentParam_SolarSystemInfo", this.PlayerContext.CurrSolarSystemInfo);
                            break;
                        }
                    }
                    // In both branches Stop and FlushDataSections run before the next UI task is
                    // started.
                    Stop();
                    this.PlayerContext.FlushDataSections();
                    // When the rebirth UI task start completes, the target PvP flag detail UI task
                    // is stopped, whatever the boolean result.
                    UIManager.Instance.StartUITask(intent, false, false, null, (b) =>
                    {
                        UIManager.Instance.StopUITask("SolarSystemTargetPvpFlagDetailInfoUITask");
                    });
                }
                else
                {
                    Stop();
                    this.PlayerContext.FlushDataSections();
                    // The flag to use a cached camera offset is stored first. In Normal watch
                    // state the live camera Z offset is read into m_lastCameraZOffset before it is
                    // saved, and in other watch states the last stored value is saved as is.
                    CommonUIUtil.SetClientPlayerPrefsInt("UseCachedCameraOffsetZ", 1);
                    if (m_currWatchState == SolarSystemShipCameraWatchState.Normal)
                    {
                        m_lastCameraZOffset = m_shipLayerCtrl.m_shipCameraTransformCtrl.GetCameraLocalOffsetZ();
                    }
                    CommonUIUtil.SetClientPlayerPrefsFloat("CachedCameraOffsetZ", m_lastCameraZOffset);
                    // A false result from the prepare step is only logged. The task has already
                    // stopped by then, and nothing here retries.
                    SpaceStationUITask.StartSpaceStationUITaskWithPrepare((res) =>
                    {
                        if (!res)
                        {
                            Debug.LogError("StartSpaceStationUITask error: start SpaceStationMainTask fail");
                        }
                    }, null, EnterSpaceStationType.FromSpace);
                }
            }
        }

                /// <summary>
                /// Records the scene entry in the sail report and stores signalId as the current
                /// scene signal. It then starts an Invade sail-report record when the scene
                /// instance id equals the report's invade id, or signalId equals its sailed signal
                /// id.
                /// </summary>
                protected void OnEnterScene(int sceneConfId, uint sceneInstanceId, int signalId)
        {
            IL.DelegateBridge __Hotfix_OnEnterScene = this.__Hotfix_OnEnterScene;
            if (null != __Hotfix_OnEnterScene)
            {
                __Hotfix_OnEnterScene.__Gen_Delegate_Imp3910(this, sceneConfId, sceneInstanceId, signalId);
            }
            else
            {
                RecordSailReportForEnterScene(sceneConfId, sceneInstanceId);

                var sailReport = this.PlayerContext.GetLBSailReport();
                m_currentSceneSignalId = signalId;
                uint invadeId = this.PlayerContext.GetLBSailReport().GetInvadeId();
                int playerSailedSignalId = this.PlayerContext.GetLBSailReport().GetSignalId();
                // Zero never counts as a match. With invadeId 0, sceneInstanceId 0 and signalId 0,
                // no record starts, while invadeId 7 with sceneInstanceId 7 starts one whatever
                // the signal ids are.
                if ((invadeId == sceneInstanceId && invadeId != 0) ||
                    (signalId == playerSailedSignalId && signalId != 0))
                {
                    sailReport.StartRecordSailReportEvent(m_GDBSolarSystemInfo.Id,
                        SailReportEventType.SailReportEventType_Invade);
                }
            }
        }
    }
}

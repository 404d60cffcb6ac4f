/*
 * Runs queued space-scene events and camera cutscene notices for the solar-system task, and
 * applies object enter and leave sync messages. A queued sync event carries an object id and boxed
 * parameters, and its handler reads them back in the same order they were pushed. A cutscene
 * notice fades the screen out and waits in a cached list. UpdateSceneAnimation launches the head
 * of that list once its target is ready, or drops it after a timeout.
 * PreProcessBeforeResLoad4SceneAnimation builds m_currSceneAnimation and must run before
 * UpdateView4SceneAnimation, which does nothing while it is null. m_currSceneAnimation and
 * m_isSceneAnimationStarted together mark whether a cutscene is pending or playing, and the end
 * handler clears both and restores the normal view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using Dest.Math;
using Quaternion = UnityEngine.Quaternion;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class SolarSystemTask : MapSceneTaskBase, IClientSpaceShipEventListener, IClientSpaceObjectEventListener
    {
        #region Queue Events

        /// <summary>
        /// Packs the ship id and four boxed parameters into a deferred event on
        /// m_queueSyncEventList. OnNPCShipAnimEffect reads them back by index in the order effect,
        /// startTime, endTime, param, so changing either side alone breaks the other.
        /// </summary>
        protected void PushNPCShipAnimEffectToQueueList(ClientSpaceShip ship, NpcShipAnimEffectType effect,
            uint startTime, uint endTime, int param)
        {
            QueueSyncEvent evt = new QueueSyncEvent()
            {
                EventType = QueueSyncEventType.NPCShipAnimEffect,
            };
            evt.m_clientObjIdList.Add(ship.GetObjectId());
            evt.m_paramList.Add(effect);
            evt.m_paramList.Add(startTime);
            evt.m_paramList.Add(endTime);
            evt.m_paramList.Add(param);

            m_queueSyncEventList.Add(evt);
        }

        protected void OnNPCShipAnimEffect(QueueSyncEvent queueEvent)
        {
            // The ship is looked up again when the event is handled, because it may have left the
            // solar system since the event was queued; a missing ship drops the event silently.
            ClientSpaceShip ship = PlayerContext.CurrClientSolarSystem.GetObjectByObjId<ClientSpaceShip>(queueEvent.m_clientObjIdList[0]);
            if (ship == null)
            {
                return;
            }
            // Unboxing must name the exact type that was boxed. For example, reading index 1 as
            // int instead of uint throws InvalidCastException here.
            var effect = (NpcShipAnimEffectType) queueEvent.m_paramList[0];
            var startTime = (uint) queueEvent.m_paramList[1];
            var endTime = (uint) queueEvent.m_paramList[2];
            var param = (int) queueEvent.m_paramList[3];
            OnNPCShipAnimEffect(ship, effect, startTime, endTime, param);
        }
        
        
        /// <summary>
        /// Stores the building info object itself rather than copies of its fields, so the handler
        /// reads whatever that object holds when the queue is drained.
        /// </summary>
        protected void PushGuildBuildingStatusToQueueList(ProSceneGuildBuildingExtraDataInfo buildingInfo)
        {
            QueueSyncEvent evt = new QueueSyncEvent()
            {
                EventType = QueueSyncEventType.GuildBuildingStatus,
            };
            evt.m_clientObjIdList.Add(buildingInfo.ObjectId);
            evt.m_paramList.Add(buildingInfo);

            m_queueSyncEventList.Add(evt);
        }

        protected void OnSetGuildBuildingStatus(QueueSyncEvent queueEvent)
        {
            // The id is resolved against the ship layer controllers, not the client solar system.
            // Only a SpaceShipController is used to reach the guild building controller; any other
            // or missing controller drops the event.
            var objId = queueEvent.m_clientObjIdList[0];
            var buildingInfo = queueEvent.m_paramList[0] as ProSceneGuildBuildingExtraDataInfo;
            SpaceShipController shipCtrl =
                m_shipLayerCtrl.GetSpaceObjectById(objId) as SpaceShipController;
            if (shipCtrl == null)
            {
                return;
            }
            var buildingCtrl = shipCtrl.GetShipGuildBuildingController();
            // Status and battle status arrive as raw numbers and are cast to their enums. The
            // start and end values go straight into the DateTime constructor, so they must already
            // be in the unit that constructor takes.
            buildingCtrl.SetGuildBuildingInfo((GuildBuildingStatus)buildingInfo.Status,
                (GuildBattleStatus)buildingInfo.BattleStatus,
                new DateTime(buildingInfo.CurrStatusStartTime),
                new DateTime(buildingInfo.CurrStatusEndTime));
        }
        #endregion

		protected void OnEquipEffect(QueueSyncEvent queueEvent)
		{

		}

        #region scene animation

        /// <summary>
        /// Fills resList with what the cutscene needs before loading: the clip prefab for the
        /// config entry ConfgId, then all LB resources of each paired object that resolves to a
        /// ClientSpaceShip. Ids that are missing or resolve to other object kinds add nothing,
        /// because the is test fails on null.
        /// </summary>
        protected void CollectSceneAnimationResources(SolarSystemTaskUpdatePipeLineCtx pipeCtx, List<string> resList)
        {
            var animationInfo =
                ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneCameraAnimationClipInfo(pipeCtx.m_sceneAnimationMsg.ConfgId);
            var prefabName = CommonLogicUtil.GetCutSceneArtResFullPath(animationInfo.ClipResString);
            resList.Add(prefabName);
            var lookAtObjList = pipeCtx.m_sceneAnimationMsg.ObjPairList;
            foreach (var lookAtObj in lookAtObjList)
            {
                var obj = PlayerContext.CurrClientSolarSystem.GetObjectByObjId<ClientSpaceObject>(lookAtObj.ObjId);
                if (obj is ClientSpaceShip)
                {
                    var shipObj = obj as ClientSpaceShip;
                    shipObj.GetLBResource().CollectAllResources(resList);
                    // 特殊处理: 有可能最终显示出来的东西是LOD0，换资源时LOD2被换成了LOD0，补一个LOD0的资源在资源加载流程中
                    resList.Add(shipObj.GetLBResource().GetArtLOD0ResourcePath());
                }
            }
        }
        
        /// <summary>
        /// Builds m_currSceneAnimation from the notice before resources load. It copies the type,
        /// config id, follow and look-at flags, target id and chat list, and passes in the three
        /// scene transforms the animation drives. Only a non-Client type also gets a clip prefab
        /// name.
        /// </summary>
        protected void PreProcessBeforeResLoad4SceneAnimation(SolarSystemTaskUpdatePipeLineCtx pipeCtx)
        {
            m_currSceneAnimation = m_shipLayerCtrl.CreateSpaceSceneAnimation(this);
            m_currSceneAnimation.SceneCameraAnimationType = (SceneCameraAnimationType) pipeCtx.m_sceneAnimationMsg.Type;
            if(m_currSceneAnimation.SceneCameraAnimationType == SceneCameraAnimationType.Client)
            {
                m_currSceneAnimation.SceneAnimationCameraConfigId = pipeCtx.m_sceneAnimationMsg.ConfgId;
            }
            else
            {
                m_currSceneAnimation.SceneAnimationCameraConfigId = pipeCtx.m_sceneAnimationMsg.ConfgId;
                    
                var animationInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneCameraAnimationClipInfo(pipeCtx.m_sceneAnimationMsg.ConfgId);
                m_currSceneAnimation.ClipPrefabName = CommonLogicUtil.GetCutSceneArtResFullPath(animationInfo.ClipResString);
            }

            m_currSceneAnimation.IsInitRotationWithTarget = pipeCtx.m_sceneAnimationMsg.InitRotationWithTarget;
            m_currSceneAnimation.IsFollowTarget = pipeCtx.m_sceneAnimationMsg.IsFollowTarget;
            m_currSceneAnimation.IsLookAtTarget = pipeCtx.m_sceneAnimationMsg.IsLookAtTarget;
            m_currSceneAnimation.TargetObjId = pipeCtx.m_sceneAnimationMsg.TargetObjId;
            m_currSceneAnimation.NPCChatList = pipeCtx.m_sceneAnimationMsg.NpcChatList;
            m_currSceneAnimation.SetLensFlareCamera(m_celestialLayerCtrl.GetCelestialLayerCamera());
            m_currSceneAnimation.SetMainCamera(m_shipLayerCtrl.m_shipCameraTransformCtrl.GetCamera());
            m_currSceneAnimation.SetBulletRoot(m_shipLayerCtrl.m_bulletObjectList.transform);
            // A TargetObjId of 0 means no target. A non-zero id whose controller is missing, or
            // does not implement ISpaceTargetProvider, is only logged, and the animation continues
            // without a target.
            if (m_currSceneAnimation.TargetObjId != 0)
            {
                var spaceTargetProvider =
                    m_shipLayerCtrl.GetSpaceObjectById(pipeCtx.m_sceneAnimationMsg.TargetObjId) as ISpaceTargetProvider;
                if (spaceTargetProvider != null)
                {
                    m_currSceneAnimation.SetTarget(spaceTargetProvider);
                }
                else
                {
                    Debug.LogError(string.Format("SceneCameraAnimation error: targetObjID = {0} not find", m_currSceneAnimation.TargetObjId));
                }
            }
            
            // Each location and the rotation is applied only when present in the message.
            // Positions are converted into ship-layer coordinates. The rotation is narrowed to
            // float and treated as Euler angles in degrees, as Quaternion.Euler expects.
            if (pipeCtx.m_sceneAnimationMsg.LookAtLocation != null)
            {
                var lookAtLocation = new Vector3D(pipeCtx.m_sceneAnimationMsg.LookAtLocation.X,
                    pipeCtx.m_sceneAnimationMsg.LookAtLocation.Y,
                    pipeCtx.m_sceneAnimationMsg.LookAtLocation.Z);
                m_currSceneAnimation.LookAtLocation = Transform2ShipLayerLocation(lookAtLocation);
            }
            if (pipeCtx.m_sceneAnimationMsg.CameraLocation != null)
            {
                var cameraLocation = new Vector3D(pipeCtx.m_sceneAnimationMsg.CameraLocation.X,
                    pipeCtx.m_sceneAnimationMsg.CameraLocation.Y,
                    pipeCtx.m_sceneAnimationMsg.CameraLocation.Z);
                m_currSceneAnimation.CameraLocation = Transform2ShipLayerLocation(cameraLocation);
            }
            if (pipeCtx.m_sceneAnimationMsg.CameraRotation != null)
            {
                Vector3 cameraEulerAngle = new Vector3(
                    (float)pipeCtx.m_sceneAnimationMsg.CameraRotation.X,
                    (float)pipeCtx.m_sceneAnimationMsg.CameraRotation.Y,
                    (float)pipeCtx.m_sceneAnimationMsg.CameraRotation.Z);
                m_currSceneAnimation.CameraRotate = Quaternion.Euler(cameraEulerAngle);
            }

            var objPairList = pipeCtx.m_sceneAnimationMsg.ObjPairList;
            // Actors are registered under the name given in each pair. Ids with no controller in
            // the ship layer are skipped, so the animation can end up with fewer actors than the
            // message lists.
            foreach (var objPair in objPairList)
            {
                var spaceObj = m_shipLayerCtrl.GetSpaceObjectById(objPair.ObjId);
                if (spaceObj != null)
                {
                    m_currSceneAnimation.AddRealActor(objPair.Name,spaceObj);
                }
            }
        }
        
        /// <summary>
        /// Subscribes the end, filter, light and camera handlers before OnResourcesReady so no
        /// event raised from it is missed, then releases the dynamic resource lock.
        /// </summary>
        protected void UpdateView4SceneAnimation(SolarSystemTaskUpdatePipeLineCtx pipeCtx)
        {
            if (m_currSceneAnimation != null)
            {
                m_currSceneAnimation.EventOnSceneAnimationEnd += OnSceneAniamtionEnd;
                m_currSceneAnimation.EventOnSceneAnimationFilterSpaceObject += OnSceneAnimationFilterSpaceObject;
                m_currSceneAnimation.EventOnSceneAnimationDisableSceneLight += OnSceneAnimationDisableSceneLight;
                m_currSceneAnimation.EventOnSceneAniamtionDisableSceneCameras += OnSceneAnimationDisableCameras;

                m_currSceneAnimation.OnResourcesReady();

                UnlockDynamicResList(pipeCtx);

                // Checked again because the end event may fire inside OnResourcesReady. In that
                // case OnSceneAniamtionEnd has already cleared m_currSceneAnimation, and taking
                // over the camera would hand it a null animation.
                if (m_currSceneAnimation != null && !m_currSceneAnimation.IsSceneAnimationEnd)
                {
                    PrepearForEnterSceneAnimation();
                }
            }
        }
        
        /// <summary>
        /// Fades out at once and parks the notice until UpdateSceneAnimation can launch it, so
        /// several notices play one after another in arrival order.
        /// </summary>
        protected void OnSceneCameraAnimationInfoNtf(SceneCameraAnimationInfoNtf ntf)
        {
            Debug.LogWarning("OnSceneCameraAnimationInfoNtf !!!!!!!!!!!");
            ScreenFadeInOutUITask.StartFadeOut(true, null, true);
            m_cachedSceneCameraAnimationInfoNtfList.Add(ntf);
        }

        /// <summary>
        /// Reports the type and config id through PlayerContext, unsubscribes the four handlers
        /// added in UpdateView4SceneAnimation, then releases and clears the animation. It also
        /// resets the started flag so the next cached notice can launch.
        /// </summary>
        protected void OnSceneAniamtionEnd()
        {
            Debug.LogWarning("SolarSystemTask_SceneAnimation OnSceneAniamtionEnd");
           
            PlayerContext.SendSceneAnimationEnd((int)m_currSceneAnimation.SceneCameraAnimationType, m_currSceneAnimation.SceneAnimationCameraConfigId);

            // Read before the release, because m_currSceneAnimation is null a few lines below and
            // the branch at the end still needs the type.
            var animationType = m_currSceneAnimation.SceneCameraAnimationType;
            
            m_currSceneAnimation.EventOnSceneAnimationEnd -= OnSceneAniamtionEnd;
            m_currSceneAnimation.EventOnSceneAnimationFilterSpaceObject -= OnSceneAnimationFilterSpaceObject;
            m_currSceneAnimation.EventOnSceneAnimationDisableSceneLight -= OnSceneAnimationDisableSceneLight;
            m_currSceneAnimation.EventOnSceneAniamtionDisableSceneCameras -= OnSceneAnimationDisableCameras;

            m_currSceneAnimation.Release();
            m_currSceneAnimation = null;
            
            m_isSceneAnimationStarted = false;
            
            // When the queue is empty, a non-Client cutscene unloads unused resources behind a
            // fade and restores the view only if the task is still Running when that finishes. A
            // Client cutscene restores and fades in at once. When more notices are queued, the
            // screen stays faded out for the next launch.
            if (m_cachedSceneCameraAnimationInfoNtfList.Count == 0) 
            {
                if (animationType != SceneCameraAnimationType.Client)
                {
                    ScreenFadeInOutUITask.StartFadeOutAndAutoFadeIn(true, 3f, null, true);
                    ResourceManager.Instance.UnloadUnusedResourceAll(
                        () =>
                        {
                            Debug.LogWarning("OnSceneAniamtionEnd UnloadUnusedResourceAll complete");
                            if (State == Task.TaskState.Running)
                            {
                                RestoreFormSceneAnimation();
                                ScreenFadeInOutUITask.StartFadeIn(false, null, true);
                            }
                            else
                            {
                                Debug.LogWarning("State != TaskState.Running not RestoreFormSceneAnimation");
                            }
                        });
                }
                else
                {
                    ScreenFadeInOutUITask.StartFadeIn(true, null, true);
                    RestoreFormSceneAnimation();
                }
            }
            else
            {
                ScreenFadeInOutUITask.StartFadeOut(true, null, true);
                RestoreFormSceneAnimation();
            }
        }

        protected void OnSceneAnimationDisableSceneLight(bool disableLight)
        {
            DisableSceneLight(disableLight);
        }

        public void DisableSceneLight(bool disableLight)
        {
            if(m_celestialLayerCtrl != null)
            {
                m_celestialLayerCtrl.DisableSceneLight(disableLight);
            }
        }

        /// <summary>
        /// Applies one visibility value to each object group named in filterList; only RefNameMatch
        /// uses filterStrList, to pick objects by name. Types with no case here are ignored, and a
        /// type listed twice is applied twice.
        /// </summary>
        protected void OnSceneAnimationFilterSpaceObject(List<SceneCameraAnimationClipFilterType> filterList, List<string> filterStrList, bool visible)
        {
            foreach (SceneCameraAnimationClipFilterType filterType in filterList)
            {
                switch (filterType)
                {
                    case SceneCameraAnimationClipFilterType.SceneCameraAnimationClipFilterType_OwnerPlayer:
                        SetSelfShipVisible(visible);
                        break;
                    case SceneCameraAnimationClipFilterType.SceneCameraAnimationClipFilterType_OtherPlayer:
                        SetOtherShipVisible(visible);
                        break;
                    case SceneCameraAnimationClipFilterType.SceneCameraAnimationClipFilterType_NpcShip:
                        SetNpcShipVisible(visible);
                        break;
                    case SceneCameraAnimationClipFilterType.SceneCameraAnimationClipFilterType_SpaceStation:
                        SetSpaceStationVisible(visible);
                        break;
                    case SceneCameraAnimationClipFilterType.SceneCameraAnimationClipFilterType_StarGate:
                        SetStarGateVisible(visible);
                        break;
                    case SceneCameraAnimationClipFilterType.SceneCameraAnimationClipFilterType_SimpleObject:
                        SetSpaceSimpleObjectVisible(visible);
                        break;
                    case SceneCameraAnimationClipFilterType.SceneCameraAnimationClipFilterType_SceneObject:
                        SetSceneObjectVisible(visible);
                        break;
                    case SceneCameraAnimationClipFilterType.SceneCameraAnimationClipFilterType_BulletObject:
                        SetBulletObjectVisible(visible);
                        break;
                    case SceneCameraAnimationClipFilterType.SceneCameraAnimationClipFilterType_CelestialLayer:
                        SetCelestialVisible(visible);
                        break;
                    case SceneCameraAnimationClipFilterType.SceneCameraAnimationClipFilterType_HudLayer:
                        SetHudLayerVisible(visible);
                        break;
                    case SceneCameraAnimationClipFilterType.SceneCameraAnimationClipFilterType_UILayer:
                        SetSolarSystemAllUILayerVisible(visible, true);
                        break;
                    case SceneCameraAnimationClipFilterType.SceneCameraAnimationClipFilterType_ShipLayer:
                        SetShipLayerVisible(visible);
                        break;
                    case SceneCameraAnimationClipFilterType.SceneCameraAnimationClipFilterType_AllLayer:
                        SetSolarSystemLayerVisible(visible);
                        break;
                    case SceneCameraAnimationClipFilterType.SceneCameraAnimationClipFilterType_RefNameMatch:
                        SetRefNameObjectVisible(filterStrList, visible);
                        break;
                    case SceneCameraAnimationClipFilterType.SceneCameraAnimationClipFilterType_PlantLikeBuilding:
                        SetPlanetLikeBuildingVisible(visible);
                        break;
                }
            }   
        }

        /// <summary>
        /// The flag is inverted: disabling cameras switches the ship and celestial cameras off and
        /// hides all UI layers. Here the second argument is false, whereas the UILayer filter
        /// passes true.
        /// </summary>
        protected void OnSceneAnimationDisableCameras(bool disableCameras)
        {
            EnableShipAndCelestialCamera(!disableCameras);
            SetSolarSystemAllUILayerVisible(!disableCameras, false);
        }

        /// <summary>
        /// Hides tactical view lines, hands camera control to m_currSceneAnimation and blocks the
        /// user guide. RestoreFormSceneAnimation undoes the camera and guide parts.
        /// </summary>
        protected void PrepearForEnterSceneAnimation()
        {
            ShowTacticalViewLine(false, false, 0, 0);
            m_shipLayerCtrl.m_shipCameraOperationCtrl.SetCameraContrlBySceneAnimation(m_currSceneAnimation);
            m_solarSystemUITask.isUserGuideCanShow = false;
            UserGuideUITask.ShowOrHideUserGuide(false);
        }
        
        /// <summary>
        /// Points the camera back at the player's own ship and re-allows the user guide.
        /// ResumeAutoHide uses the same "SceneAnimation" key that TryLaunchSceneAnimation paused.
        /// </summary>
        protected void RestoreFormSceneAnimation()
        {
            Debug.LogWarning("RestoreFormSceneAnimation");
            SetCameraWatchSelf(true, true, EnterSolarSystemType.FromSpace, false);
            m_solarSystemUITask.isUserGuideCanShow = true;
            ResumeAutoHide("SceneAnimation");
            UserGuideUITask.ShowOrHideUserGuide(true);
        }
        
        /// <summary>
        /// Called each frame: a live animation is ticked, and otherwise the head of the cached
        /// queue is tried. A first failure opens a wait of SceneAnimationWaitForPlayDelayTime
        /// seconds, and later frames retry until it runs out. For example, failing at time T with a
        /// delay of 5 sets the deadline to T+5s. A success at T+2s clears the wait flag, while
        /// still failing after T+5s drops the notice.
        /// </summary>
        protected void UpdateSceneAnimation()
        {
            if (m_currSceneAnimation != null)
            {
                m_currSceneAnimation.Tick();
            }
            else if(!m_isSceneAnimationStarted)
            {
                if (m_cachedSceneCameraAnimationInfoNtfList.Count != 0)
                {
                    if (m_isAnySceneAnimationWaitForPlay)
                    {
                        if (m_sceneAnimationWaitForPlayOutTime < Timer.m_currTime)
                        {
                            // Discards the timed-out notice. If it was the last one, this undoes
                            // the fade-out from OnSceneCameraAnimationInfoNtf, since no cutscene
                            // will play. Any next notice is tried on a later frame with a fresh
                            // wait window.
                            m_isAnySceneAnimationWaitForPlay = false;
                            m_cachedSceneCameraAnimationInfoNtfList.RemoveAt(0);
                            Debug.LogError("SceneCameraAnimationNtf can't execute, wait for target out of time");
                            if (m_cachedSceneCameraAnimationInfoNtfList.Count == 0)
                            {
                                ScreenFadeInOutUITask.StartFadeIn(false, null, true);
                            }
                        }
                        else
                        {
                            m_isAnySceneAnimationWaitForPlay = !TryLaunchSceneAnimation(m_cachedSceneCameraAnimationInfoNtfList[0]);
                        }
                    }
                    else
                    {
                        m_isAnySceneAnimationWaitForPlay = !TryLaunchSceneAnimation(m_cachedSceneCameraAnimationInfoNtfList[0]);
                        if (m_isAnySceneAnimationWaitForPlay)
                        {
                            m_sceneAnimationWaitForPlayOutTime = Timer.m_currTime.AddSeconds(SceneAnimationWaitForPlayDelayTime);
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Returns false, with no side effects, while the target is not ready. On success it marks
        /// the launch started and pauses auto-hide, then after 15 ticks dequeues the head notice
        /// and starts its update pipeline. That head is still the notice checked here, because
        /// UpdateSceneAnimation only trims the list while the started flag is clear.
        /// </summary>
        protected bool TryLaunchSceneAnimation(SceneCameraAnimationInfoNtf sceneAnimationNtf)
        {
            bool canExecute = CheckSceneAnimationCanLaunch(sceneAnimationNtf);
            if (!canExecute)
            {
                return false;
            }
            m_isSceneAnimationStarted = true;
            PauseAutoHide("SceneAnimation");
            ExecAfterTicks(() =>
            {
                var tmpAnimationData = m_cachedSceneCameraAnimationInfoNtfList[0];
                m_cachedSceneCameraAnimationInfoNtfList.RemoveAt(0);
                var animationPipeCtx = CreateSceneAnimationPipeCtx(tmpAnimationData);
                

                StartUpdatePipeLine(animationPipeCtx);
            }, 15);
            return true;
        }

        /// <summary>
        /// Only a Client-type notice that looks at a non-zero target is held back, until its
        /// controller exists in the ship layer and reports IsCreateCompleted. Every other notice
        /// launches at once, even with a missing target, which
        /// PreProcessBeforeResLoad4SceneAnimation then only logs.
        /// </summary>
        protected bool CheckSceneAnimationCanLaunch(SceneCameraAnimationInfoNtf sceneAnimationNtf)
        {
            if (sceneAnimationNtf.Type == (int)SceneCameraAnimationType.Client && sceneAnimationNtf.IsLookAtTarget && sceneAnimationNtf.TargetObjId != 0)
            {
                var obj = m_shipLayerCtrl.GetSpaceObjectById(sceneAnimationNtf.TargetObjId);
                if (obj == null)
                {
                    return false;
                }
                else
                {
                    if (!obj.IsCreateCompleted())
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        
        /// <summary>
        /// Builds a global effect from a dynamic asset, using the ship camera,
        /// SceneAnimationWaitForPlayDelayTime, and the ship's current LOD level for both LOD
        /// arguments. The effect is parented under the global effect list and placed at the ship's
        /// position. Returns null when the ship has no SpaceShipController or the asset cannot be
        /// allocated, so callers must check the result.
        /// </summary>
        protected SpaceGlobalEffectController CreateSpaceGlobalEffectForSpaceShip(
            ClientSpaceShip ownerShip,
            string assetPath)
        {
            var shipController = m_shipLayerCtrl.GetSpaceObjectById(ownerShip.ObjId) as SpaceShipController;
            if (shipController == null)
            {
                return null;
            }
            var assetObj = ((IDynamicAssetProvider)this).AllocDynamicAsset<GameObject>(assetPath);
            if(assetObj == null)
            {
                Debug.LogErrorFormat("CreateSpaceGlobalEffectForSpaceShip failed, assetPath = {0} not exist!", assetPath);
                return null;
            }

            var globalEffectObj = SpaceGlobalEffectController.CreateSpaceGlobalEffectObject(assetObj,
                m_shipLayerCtrl.m_shipCameraOperationCtrl.m_camera,
                SceneAnimationWaitForPlayDelayTime,
                (uint)shipController.LODDispatch.GetCurrLODLevel(),
                (uint)shipController.LODDispatch.GetCurrLODLevel()
            );
            globalEffectObj.SetParent(m_shipLayerCtrl.m_globalEffectList.transform);
            globalEffectObj.SetEffectPos(shipController.transform.position);
            return globalEffectObj;
        }

        /// <summary>
        /// Identifies a global effect object only by the presence of a PrefabSpaceGlobalEffectDesc
        /// component.
        /// </summary>
        protected bool IsGlobalEffectObject(GameObject obj)
        {
            return obj.GetComponent<PrefabSpaceGlobalEffectDesc>() != null;
        }
        
        #endregion

        #region view update distribution

        /// <summary>
        /// Creates a layer object for each entry in the sync message's enter list before resources
        /// load, skipping drop boxes whose item list is null or empty.
        /// </summary>
        protected void PreProcessBeforeResLoad4Sync(SolarSystemTaskUpdatePipeLineCtx solarSystemPipeCtx)
        {
            foreach (var enterInfo in solarSystemPipeCtx.m_syncMsg.EnterList)
            {
                if (enterInfo.SpaceObjectType == (int) ProSpaceObjectType.DropBox)
                {
                    // 掉落箱为空不加入SolarSystem
                    if (enterInfo.DropBoxViewInfo.DropItemList == null || enterInfo.DropBoxViewInfo.DropItemList.Count == 0)
                    {
                        continue;
                    }    
                }
                
                CreateSpaceObjectInLayer(enterInfo);
            }
        }

        /// <summary>
        /// Hands the enter list to CreateEnterSpaceObjects through the coroutine helper. Each
        /// leaving id is removed from the ship layer and, when a HUD layer exists, also loses its
        /// target tag.
        /// </summary>
        protected void UpdateView4Sync(SolarSystemTaskUpdatePipeLineCtx solarSystemPipeCtx)
        {
            var enterList = solarSystemPipeCtx.m_syncMsg.EnterList;
            
            var dynamicResList = solarSystemPipeCtx.m_dynamicResList;
            m_corutineHelper.StartCorutine(CreateEnterSpaceObjects(enterList, dynamicResList));

            var leaveList = solarSystemPipeCtx.m_syncMsg.LeaveList;
            foreach (var objId in leaveList)
            {
                m_shipLayerCtrl.RemoveSpaceObject(objId);
                if (m_hudLayerCtrl != null)
                {
                    m_hudLayerCtrl.RemoveTargetTag(objId); 
                }
            }
        }

        /// <summary>
        /// Applies the same drop-box filter as PreProcessBeforeResLoad4Sync. The loop contains no
        /// yield, so every object is created in one step, and the only yield comes after the loop.
        /// </summary>
        protected IEnumerator CreateEnterSpaceObjects(List<ProSpaceObjectEnterInfo> enterList, List<string> dynamicResList)
        {
            foreach (var info in enterList)
            {
                if (info.SpaceObjectType == (int) ProSpaceObjectType.DropBox)
                {
                    // 掉落箱为空不想加入SolarSystem
                    if (info.DropBoxViewInfo.DropItemList == null || info.DropBoxViewInfo.DropItemList.Count == 0)
                    {
                        continue;
                    }    
                }
                
                CreateSpaceObjectInLayer(info);
            }
            yield return null;
        }

        #endregion
    }
}

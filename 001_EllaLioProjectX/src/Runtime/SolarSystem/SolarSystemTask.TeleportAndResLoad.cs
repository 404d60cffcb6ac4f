/*
 * Handles teleport notifications for the player's own ship and implements the map-scene
 * resource-loading hooks for the solar-system scene. A teleport-prepare notification interrupts
 * any running scene camera animation and resets the solar-system UI. Once that reset calls back,
 * it plays the start sound and dispatches on TeleportEffect to one effect routine; most routines
 * chain camera moves through callbacks and finish by hiding the ship layer. Completion and failure
 * notifications swap or stop the teleport sounds and restore UI or ship state. The pipeline
 * overrides each branch on the type of a SolarSystemTaskUpdatePipeLineCtx: whether to refresh
 * cached data, refreshing it, pre-processing, collecting resource paths, judging completion,
 * pinning cached resources and, after loading, building the layer controllers. m_shipLayerCtrl,
 * which the stargate and tunnel effects rely on, is assigned in that last step.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime;
using ClientSpaceObject = EllaLio.ProjectX.ClientSolarSystemNs.ClientSpaceObject;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.ClientSolarSystemNs;
using Debug = UnityEngine.Debug;
using EllaLio.ProjectX.SimSolarSystemNs;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public partial class SolarSystemTask : MapSceneTaskBase, IClientSpaceShipEventListener, IClientSpaceObjectEventListener
    {
        /// <summary>
        /// Runs when a teleport ends. It makes the solar-system layer visible again and clears
        /// ShowByManual. Arrival info is shown only while the UI task is in the Running state;
        /// otherwise an error is logged with the task state, or "null" when there is no task. The
        /// teleport loop sound is then replaced by the end sound.
        /// </summary>
        public void OnTeleportCompleted()
        {
            SetSolarSystemLayerVisible(true);
            ShowByManual = false;
            if (m_solarSystemUITask != null && m_solarSystemUITask.State == Task.TaskState.Running)
            {
                m_solarSystemUITask.ShowNewArriveSolarSystemInfo();
                // CurrSolarSystemId is read after arrival, so the wormhole check applies to the
                // destination system.
                if (CommonLogicUtil.IsWormholeSolarSystem(PlayerContext.CurrSolarSystemId))            // 到达虫洞后的提示信息
                {
                    m_solarSystemUITask.ShowEnterWormholeInfo();
                }
            }
            else
            {
                Debug.LogError("SolarSystemTask::OnTeleportCompleted::m_solarSystemUITask State Error-" + (m_solarSystemUITask == null ? "null" : m_solarSystemUITask.State.ToString()));
            }
            // The loop sound is stopped first, so it does not keep playing under the end sound.
            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_TeleportLoopAudioResFullPath);
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_TeleportEndAudioResFullPath);
        }

        /// <summary>
        /// Handles a failed self teleport. failedReason is passed straight to the tip window as an
        /// error code and also logged.
        /// </summary>
        protected void OnSpaceSelfTeleportFailNtf(int failedReason)
        {
            // 播放声音
            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_TeleportLoopAudioResFullPath);
            TipWindowUITask.ShowTipWindowWithErrorCode(failedReason);
            Debug.LogWarning(string.Format("Telport failed by {0}", failedReason));
            // The teleport UI is found by its registered name string. If no task with that name
            // exists, there is nothing to stop and the step is skipped.
            EllaLio.ZendaNex.Runtime.UI.UITaskBase teleportUITask =
                EllaLio.ZendaNex.Runtime.UI.UIManager.Instance.FindUITaskWithName(
                    "SolarSystemTeleportUITask");
            if (null != teleportUITask)
            {
                teleportUITask.Stop();
            }
            // A Stop move command is sent after the UI cleanup, so the ship does not keep
            // following the teleport movement.
            SendSelfPlayerSpaceShipCmdMove(new SimSpaceShip.MoveCmd()
            {// 清空server 控制列表
                m_type = SimSpaceShip.MoveCmd.CmdType.Stop
            });
        }

        /// <summary>
        /// Entry point for a teleport about to start. targetObjId means a stargate id for
        /// StarGateDefault and a tunnel object id for JumpingByTeleportTunnel; the other effects
        /// ignore it.
        /// </summary>
        protected void OnSolarSystemTeleportPrepareNtf(TeleportEffect teleportEffect, uint targetObjId)
        {
            {
                // The extra brace block only scopes the locals.
                Debug.Log(string.Format("SolarSystemTask::OnSolarSystemTeleportPrepareNtf::TeleportEffect: {0},targetObjId: {1}", teleportEffect, targetObjId));

                // 如果切换镜头动画中，立刻结束
                bool fadeOutImmediate = false;
                // fadeOutImmediate becomes true only when a camera animation was interrupted here.
                // Only the FadeInOut branch reads it, so that fade-out skips its transition rather
                // than starting over a half-played animation.
                if (m_currSceneAnimation != null)
                {
                    m_currSceneAnimation.Stop();
                    m_currSceneAnimation = null;
                    fadeOutImmediate = true;
                }

                // Every effect starts inside this callback, so nothing teleport-related plays
                // until the UI is back in its normal state. The bool result is ignored.
                SolarSystemUITask.ResetSolarSystemUITaskToNormalState((bool result) =>
                {
                    Debug.Log(
                        "SolarSystemTask::OnSolarSystemTeleportPrepareNtf::RestSolarSysmteUITaskToNormalState");
                    // 播放声音
                    PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID
                        .LogicalSoundResTableID_TeleportStartAudioResFullPath);
                    // A TeleportEffect value with no case here still gets the start sound but no
                    // visual effect.
                    switch (teleportEffect)
                    {
                        case TeleportEffect.StarGateDefault:
                            StartSolarSystemTeleportEffect_StarGateDefault(targetObjId);
                            break;
                        case TeleportEffect.FadeInOut:
                            // The prepare path always passes false, so this is always a fade-out.
                            StartSolarSystemTeleportEffect_FadeInOut(false, fadeOutImmediate);
                            break;
                        case TeleportEffect.JumpingTunnel:
                            StartSolarSystemTeleportEffect_JumpingTunnel();
                            break;
                        case TeleportEffect.FlagShipTeleport:
                            StartSolarSystemTeleportEffect_FlagShipTeleport();
                            break;
                        case TeleportEffect.JumpingByTeleportTunnel:
                            StartSolarSystemTeleportEffect_JumpingByTeleportTunnel(targetObjId);
                            break;
                    }
                });
            }
        }

        /// <summary>
        /// If the first-meeting stargate cutscene is due, the user guide is reset first. The real
        /// stargate effect then runs only from the cutscene's completion callback; otherwise it
        /// runs at once.
        /// </summary>
        protected void StartSolarSystemTeleportEffect_StarGateDefault(uint stargateId)
        {
            if (IsNeedPlayFirstMeetStarGateCutScene())
            {
                UserGuideUITask.ResetUserGuideUITask();
                PlayFirstMeetStarGateCutScene(() =>
                {
                    Debug.Log("StartSolarSystemTeleportEffect_StarGateDefault StartSolarSystemTeleportEffect_StarGateDefaultImp");
                    StartSolarSystemTeleportEffect_StarGateDefaultImp(stargateId);
                });
            }
            else
            {
                StartSolarSystemTeleportEffect_StarGateDefaultImp(stargateId);
            }
        }

        /// <summary>
        /// PreTeleportToStarGate always runs. The camera sequence runs only if the id resolves to a
        /// StarGateController that has both a body and a start transform.
        /// </summary>
        protected void StartSolarSystemTeleportEffect_StarGateDefaultImp(uint stargateId)
        {
            {
                PreTeleportToStarGate();
                // The `as` cast yields null when the id is missing or belongs to a non-stargate
                // object. In either case only the pre-teleport step and the log happen.
                StarGateController spaceObjCtrl = m_shipLayerCtrl.GetSpaceObjectById(stargateId) as StarGateController;
                Debug.Log(string.Format("SolarSystemTask::StartSolarSystemTeleportEffect_StarGateDefaultImp::SolarSytemId-{0}, StargateId-{1}", m_GDBSolarSystemInfo == null ? 0 : m_GDBSolarSystemInfo.Id, stargateId));
                if (spaceObjCtrl != null && spaceObjCtrl.m_starGateBody != null
                    && spaceObjCtrl.GetTeleportStartTransform() != null)
                {
                    spaceObjCtrl.PlayTeleportEffect();
                    // 镜头动画
                    string cameraAnimationName = "isTeleport";
                    // Starts the camera animator's "isTeleport" animation before the scripted
                    // camera moves below.
                    m_shipLayerCtrl.m_shipCameraTransformCtrl.PlayCameraAnimator(cameraAnimationName, true);
                    // The direction runs from the start point toward the gate. Example: gate at
                    // (0,0,100) and start at (0,0,0) give (0,0,100), which normalizes to (0,0,1),
                    // so the camera looks at the gate.
                    Vector3 cameraDirStart = spaceObjCtrl.transform.position - spaceObjCtrl.GetTeleportStartTransform().position;
                    cameraDirStart.Normalize();
                    // Step one holds the camera at the start point facing the gate for the gate's
                    // look-at time. Its callback starts step two.
                    SetCameraTraceDirAndMove(spaceObjCtrl.GetTeleportStartTransform().position, cameraDirStart,
                        spaceObjCtrl.GetTeleportCameraLookAtStarGateTime(), false, true, false, () =>
                        {
                            // Step two accelerates the camera from the gate's start transform to
                            // its end transform over the gate's acceleration time. Only when that
                            // move finishes is the ship layer hidden.
                            SetTwoPointAccMove(spaceObjCtrl.GetTeleportStartTransform().position
                                , spaceObjCtrl.GetTeleportEndTransform().position, spaceObjCtrl.GetTeleportCameraAccMoveTime(), () =>
                                {
                                    SetShipLayerVisible(false);
                                });
                        });
                }
            }
        }

        /// <summary>
        /// isFadeIn selects a fade-in or a fade-out, and isImmediate is passed through to the
        /// screen fade task.
        /// </summary>
        protected void StartSolarSystemTeleportEffect_FadeInOut(bool isFadeIn, bool isImmediate)
        {
            {
                var task = isFadeIn ? ScreenFadeInOutUITask.StartFadeIn(isImmediate) : ScreenFadeInOutUITask.StartFadeOut(isImmediate);
                //屏蔽网络消息的收发
                ProjectXPlayerContext ctx = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
                if (ctx != null)
                {
                    // Network traffic is blocked while the fade runs. After 60 ticks the teleport
                    // prepare confirm request is sent and the block is lifted.
                    ctx.BlockNetworkClient(true);
                    ExecAfterTicks(() =>
                    {
                        //这里模拟收到绿光回复，直接发送NG所有数据的req
                        this.PlayerContext.SendSolarSystemTeleportPrepareConfirmReq();

                        ctx.BlockNetworkClient(false);
                    }, 60);
                }
            }
        }

        /// <summary>
        /// This effect does only the pre-teleport step: no camera move and no hiding of the ship
        /// layer.
        /// </summary>
        protected void StartSolarSystemTeleportEffect_JumpingTunnel()
        {
            {
                PreTeleportToStarGate();
            }
        }

        /// <summary>
        /// Flagship jump: plays the charging-success-end ship animation and swaps the charging
        /// sound for the charging-finished sound at once. Further steps are staggered by tick
        /// delays.
        /// </summary>
        protected void StartSolarSystemTeleportEffect_FlagShipTeleport()
        {
            m_selfShipCtrl.StartPlayShipAnimation(FlagShipJumpingChargingSuccessEnd, true);

            // After 45 ticks the pre-teleport step runs.
            ExecAfterTicks(() =>
            {
                PreTeleportToStarGate();
            }, 45);

            // After 110 ticks, later than the pre-teleport step, global UI input is re-enabled
            // under FlagShipTeleportLockName and the ship layer is hidden.
            ExecAfterTicks(() =>
            {
                // 解锁
                UIManager.Instance.GlobalUIInputEnable(FlagShipTeleportLockName, true);
                SetShipLayerVisible(false);
            }, 110);
            //音效
            PlayLogicalSoundUtil.StopSound(LogicalSoundResTableID.LogicalSoundResTableID_FlagShipTeleportStartCharging);
            PlayLogicalSoundUtil.PlaySoundIndependently(LogicalSoundResTableID.LogicalSoundResTableID_FlagShipTeleportChargingFinish);
        }

        /// <summary>
        /// Tunnel jump: the tunnel is looked up as a SpaceShipController by its object id. The
        /// camera path comes from a PrefabTeleportTunnelDesc under its ship root when one exists,
        /// otherwise from the player's own ship size.
        /// </summary>
        protected void StartSolarSystemTeleportEffect_JumpingByTeleportTunnel(uint teleportTunnelId)
        {
            PreTeleportToStarGate();
            Debug.Log(string.Format("SolarSystemTask::StartSolarSystemTeleportEffect_StarGateDefaultImp::SolarSytemId-{0}, TeleportTunnel-{1}",
                m_GDBSolarSystemInfo == null ? 0 : m_GDBSolarSystemInfo.Id, teleportTunnelId));
            SpaceShipController spaceObjCtrl = m_shipLayerCtrl.GetSpaceObjectById(teleportTunnelId) as SpaceShipController;
            // If the object is missing, is not a SpaceShipController, or has no ship root, only
            // the pre-teleport step and the log happen.
            if (spaceObjCtrl != null && spaceObjCtrl.m_shipRoot != null)
            {
                PrefabTeleportTunnelDesc desc =
                    spaceObjCtrl.m_shipRoot.GetComponentInChildren<PrefabTeleportTunnelDesc>();
                if (desc != null)
                {
                    // 隧道描述中定义了Dir和Time
                    // 镜头动画
                    string cameraAnimationName = "isTeleport";
                    m_shipLayerCtrl.m_shipCameraTransformCtrl.PlayCameraAnimator(cameraAnimationName, true);
                    // The direction runs from the descriptor's fade-in start point toward the
                    // tunnel object. This is the same construction as the stargate path, with the
                    // descriptor's points in place of the gate transforms.
                    Vector3 cameraDirStart = spaceObjCtrl.transform.position - desc.m_teleportCameraFadeInPosStart.transform.position;
                    cameraDirStart.Normalize();
                    SetCameraTraceDirAndMove(desc.m_teleportCameraFadeInPosStart.transform.position, cameraDirStart,
                        desc.m_teleportCameraLookAtStarGateTime, false, true, false, () =>
                        {
                            // 镜头移动
                            SetTwoPointAccMove(desc.m_teleportCameraFadeInPosStart.transform.position
                                , desc.m_teleportCameraFadeInPosEnd.transform.position, desc.m_teleportCameraAccMoveTime, () =>
                                {
                                    SetShipLayerVisible(false);
                                });
                        });
                }
                else
                {
                    // 如果没有描述，那么全当默认值
                    Vector3 startPoint = m_selfShipCtrl.transform.forward;
                    // Start and end points lie on the ship's local negative z axis, at 2 and 1
                    // radii. Example: radius 50 gives local (0,0,-100) and then (0,0,-50), so the
                    // camera closes in behind the ship.
                    float radius = m_selfShipCtrl.GetShipRadius();
                    Vector3 cameraStartPostion = m_selfShipCtrl.transform.TransformPoint(new Vector3(0, 0, -2 * radius));
                    Vector3 cameraEndPostion = m_selfShipCtrl.transform.TransformPoint(new Vector3(0, 0, -1 * radius));
                    // The look-at phase reuses QueueSyncEventTickDelayTime as its duration, and
                    // the following acceleration phase uses a fixed 2.7.
                    SetCameraTraceDirAndMove(cameraStartPostion, startPoint, QueueSyncEventTickDelayTime, false, true,false,
                        () =>
                        {
                            SetTwoPointAccMove(cameraStartPostion, cameraEndPostion, 2.7f, () =>
                            {
                                SetShipLayerVisible(false);
                            });
                        });
                }
            }
        }

        /// <summary>
        /// Handles the start of a transfer prepare. Like the teleport prepare, it interrupts any
        /// camera animation, but it resets the UI with a null callback, so no sound or effect
        /// follows.
        /// </summary>
        protected void OnSolarSystemTransferPrepareStartNtf()
        {
            // 如果切换镜头动画中，立刻结束
            if (m_currSceneAnimation != null)
            {
                m_currSceneAnimation.Stop();
                m_currSceneAnimation = null;
            }

            SolarSystemUITask.ResetSolarSystemUITaskToNormalState(null);
        }

        /// <summary>
        /// Only forwards to the base implementation.
        /// </summary>
        protected override void ReleasePipeLineCtx(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            base.ReleasePipeLineCtx(pipeCtx);
        }

        /// <summary>
        /// For Init, a refresh is reported only while m_GDBSolarSystemInfo is null, and
        /// UpdateDataCache's Init branch sets that field. GridChanged always needs a refresh. Every
        /// other type, and any ctx that is not a SolarSystemTaskUpdatePipeLineCtx, needs none.
        /// </summary>
        protected override bool IsNeedUpdateDataCache(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            SolarSystemTaskUpdatePipeLineCtx ctx = pipeCtx as SolarSystemTaskUpdatePipeLineCtx;
            if (ctx != null)
            {
                switch (ctx.m_type)
                {
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.Init:
                        return m_GDBSolarSystemInfo == null;
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.SyncFromServer:
                        return false;
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.GridChanged:
                        return true;
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.SceneAnimation:
                        return false;
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.Custom:
                        return false;
                    default:
                        return false;
                }
            }
            return false;
        }

        protected override void UpdateDataCache(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            SolarSystemTaskUpdatePipeLineCtx ctx = pipeCtx as SolarSystemTaskUpdatePipeLineCtx;
            if (ctx != null)
            {
                switch (ctx.m_type)
                {
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.Init:
                        {
                            // Init copies the current system info and the player's ship from the
                            // player context, then registers this task as an event listener on
                            // that ship.
                            ProjectXPlayerContext playerCtx = GameManager.Instance.GetPlayerContext<ProjectXPlayerContext>();
                            m_GDBSolarSystemInfo = playerCtx.CurrSolarSystemInfo;
                            m_selfShipClientObj = playerCtx.SelfShip;
                            m_selfShipClientObj.AddEventListener(this);
                            // Space grid, celestial layer and HUD data are built in that order.
                            // GridChanged below rebuilds only the celestial layer data.
                            UpdateSpaceGridDataCtx(ctx);
                            UpdateCelestialLayerDataCtx(ctx);
                            // The doubled semicolon is an empty statement and changes nothing.
                            UpdateHudDataCtx(ctx);;
                        }
                        break;
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.SyncFromServer:
                        {
                        }
                        break;
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.GridChanged:
                        {// 可见性变化，加载
                            UpdateCelestialLayerDataCtx(ctx);
                        }
                        break;
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.SceneAnimation:
                        {// 镜头流程动画切换
                        }
                        break;
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.Custom:
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Init and Custom have no pre-processing. The other three types each delegate to their own
        /// routine before resources are collected.
        /// </summary>
        protected override void PreProcessBeforeResLoad(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            SolarSystemTaskUpdatePipeLineCtx ctx = pipeCtx as SolarSystemTaskUpdatePipeLineCtx;
            if (ctx != null)
            {
                switch (ctx.m_type)
                {
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.Init:
                        break;
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.SyncFromServer:
                        {
                            PreProcessBeforeResLoad4Sync(ctx);
                        }
                        break;
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.GridChanged:
                        {
                            PreProcessBeforeResLoad4GridChanged(ctx);
                        }
                        break;
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.SceneAnimation:
                        {
                            PreProcessBeforeResLoad4SceneAnimation(ctx);
                        }
                        break;
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.Custom:
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Decides whether anything needs loading. Init always does. Sync needs loading only when
        /// the enter list is non-null and non-empty, GridChanged only when some celestial entered
        /// view, SceneAnimation unless the type equals the Max sentinel, and Custom only when paths
        /// were supplied.
        /// </summary>
        protected override bool IsNeedCollectAllDynamicResForLoad(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            SolarSystemTaskUpdatePipeLineCtx ctx = pipeCtx as SolarSystemTaskUpdatePipeLineCtx;
            if (ctx != null)
            {
                switch (ctx.m_type)
                {
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.Init:
                        return true;
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.SyncFromServer:
                        return ctx.m_syncMsg.EnterList != null && ctx.m_syncMsg.EnterList.Count > 0;
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.GridChanged:
                        return ctx.m_enterViewCelestialList.Count > 0;
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.SceneAnimation:
                        return ctx.m_sceneAnimationMsg.Type != (int)SceneCameraAnimationType.Max;
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.Custom:
                        return ctx.m_customResList.Count > 0;
                    default:
                        return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a fresh path list for the ctx type. The HUD resource list is appended after the
        /// switch for every type, including a null ctx.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            {
                ProjectXPlayerContext playerCtx = GameManager.Instance.GetPlayerContext<ProjectXPlayerContext>();

                SolarSystemTaskUpdatePipeLineCtx ctx = pipeCtx as SolarSystemTaskUpdatePipeLineCtx;
                List<string> resList = new List<string>();
                if (ctx != null)
                {
                    switch (ctx.m_type)
                    {
                        case SolarSystemTaskUpdatePipeLineCtx.CtxType.Init:
                            // Init gathers paths from the system config, the tactical view, every
                            // celestial client object and the player's ship.
                            CollectAllResourcesFromSolarSystemConfig(resList);
                            CollectAllResorceForTacticalView(resList);
                            foreach (ClientSpaceObject obj in m_celestialClientObjList)
                            {
                                obj.CollectAllResources(resList);
                            }
                            m_selfShipClientObj.CollectAllResources(resList);
                            // This collection step also shows the ship weapon equipment info for
                            // the player's ship.
                            ShowShipWeaponEquipInfo(m_selfShipClientObj);
                            // 战舰显示出错时的表现
                            SpaceObjectUtil.CollectShipDefaultErrorAssetPath(resList);
                            break;
                        case SolarSystemTaskUpdatePipeLineCtx.CtxType.SyncFromServer:
                            {
                                foreach (var enter in ctx.m_syncMsg.EnterList)
                                {
                                    // Each entered object id is resolved against the current
                                    // client solar system. Ids with no matching ClientSpaceObject
                                    // are skipped, so they add no paths.
                                    ClientSpaceObject fleet = playerCtx.CurrClientSolarSystem.GetObjectByObjId<ClientSpaceObject>(enter.ObjectId);
                                    if (fleet != null)
                                    {
                                        fleet.CollectAllResources(resList);
                                    }
                                }
                            }
                            break;
                        case SolarSystemTaskUpdatePipeLineCtx.CtxType.GridChanged:
                            {
                                foreach (var celestial in ctx.m_enterViewCelestialList)
                                {
                                    celestial.CollectAllResources(resList);
                                }
                            }
                            break;
                        case SolarSystemTaskUpdatePipeLineCtx.CtxType.SceneAnimation:
                            {
                                // This repeats the Max check from
                                // IsNeedCollectAllDynamicResForLoad, so the Max type never
                                // collects animation resources.
                                if (ctx.m_sceneAnimationMsg.Type != (int)SceneCameraAnimationType.Max)
                                {
                                    CollectSceneAnimationResources(ctx, resList);
                                }
                            }
                            break;
                        case SolarSystemTaskUpdatePipeLineCtx.CtxType.Custom:
                            resList.AddRange(ctx.m_customResList);
                            break;
                        default:
                            break;
                    }
                }
                resList.AddRange(SolarSystemUIHelper.GetHudResList());
                return resList;
            }
        }

        /// <summary>
        /// For Init, loading counts as complete only when the base check passes and
        /// m_isSolarSystemUITaskReadyToShow is also true. Other types rely on the base check alone.
        /// </summary>
        protected override bool IsLoadAllResCompleted(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            SolarSystemTaskUpdatePipeLineCtx ctx = pipeCtx as SolarSystemTaskUpdatePipeLineCtx;
            switch (ctx.m_type)
            {
                case SolarSystemTaskUpdatePipeLineCtx.CtxType.Init:
                    return base.IsLoadAllResCompleted(pipeCtx) && m_isSolarSystemUITaskReadyToShow;
                default:
                    return base.IsLoadAllResCompleted(pipeCtx);
            }
        }

        protected override void OnLoadAllResCompleted(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            // The solar-system line material is pinned for every ctx type before the base handler
            // runs.
            LockDynamicResCache("Assets/GameProject/RuntimeAssets/UI/Material_ABS/SolarSystemLineMat.mat");
            base.OnLoadAllResCompleted(pipeCtx);
            SolarSystemTaskUpdatePipeLineCtx ctx = pipeCtx as SolarSystemTaskUpdatePipeLineCtx;
            if (ctx != null)
            {
                switch (ctx.m_type)
                {
                    // On Init, every HUD path and both default error assets for ships and ship
                    // LODs are pinned in the dynamic resource cache. The network client is then
                    // unblocked 3 ticks later.
                    case SolarSystemTaskUpdatePipeLineCtx.CtxType.Init:
                        {
                            foreach (string path in SolarSystemUIHelper.GetHudResList())
                            {
                                LockDynamicResCache(path);
                            }
                            LockDynamicResCache(SpaceObjectUtil.ShipDefaultErrorAssetPath);
                            LockDynamicResCache(SpaceObjectUtil.ShipLODDefaultErrorAssetPath);
                            ExecAfterTicks(() =>
                            {
                                this.PlayerContext.BlockNetworkClient(false);
                            }, 3);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Runs once resources are loaded. It requires the ship, celestial and HUD layers to all
        /// exist, then pushes them celestial first, ship second and HUD last. Finally it builds the
        /// controllers for each layer in turn.
        /// </summary>
        protected override void InitLayerStateOnLoadAllResCompleted(MapSceneUpdatePipeLineCtxBase pipeCtx)
        {
            {
                if (m_layerArray[(int)SceneLayerType.ShipLayer] == null ||
                    m_layerArray[(int)SceneLayerType.CelestialLayer] == null ||
                    m_layerArray[(int)SceneLayerType.HUDLayer] == null)
                {
                    Debug.LogError("SolarSystemTask.InitLayerStateOnLoadAllResCompleted not all layer loaded");
                    return;
                }
                //Push order for default display
                SceneManager.Instance.PushLayer(m_layerArray[(int)SceneLayerType.CelestialLayer]);
                SceneManager.Instance.PushLayer(m_layerArray[(int)SceneLayerType.ShipLayer]);
                SceneManager.Instance.PushLayer(m_layerArray[(int)SceneLayerType.HUDLayer]);

                // When the CRI audio setting is off, the default Unity audio listener is disabled.
                if (!GameManager.Instance.GameClientSetting.AudioSetting.EnableCRI)
                {
                    AudioManager4Unity.Instance.EnableDefaultAudioListener(false);
                }

                {
                    SceneLayerBase shipLayer = m_layerArray[(int)SceneLayerType.ShipLayer];
                    // Any failure to create a layer's controllers or find its controller component
                    // logs and returns at once. Layers later in the order are then left without
                    // controllers, and a failure in the ship layer leaves m_shipLayerCtrl unusable
                    // for the teleport effects.
                    bool createCtrlResult = PrefabControllerCreater.CreateAllControllers(shipLayer.LayerPrefabRoot);
                    if (!createCtrlResult)
                    {
                        Debug.LogError("SolarSystemTask.InitLayerStateOnLoadAllResCompleted CreateAllControllers fail for shipLayer");
                        return;
                    }
                    m_shipLayerCtrl = shipLayer.LayerPrefabRoot.GetComponent<SolarSystemShipLayerController>();
                    if (m_shipLayerCtrl == null)
                    {
                        Debug.LogError("SolarSystemTask.InitLayerStateOnLoadAllResCompleted can not find m_shipLayerCtrl in ship layer");
                        return;
                    }
                    // Ship layer events are registered only after m_shipLayerCtrl is confirmed
                    // non-null. The four cache lists are then passed to SpaceEffectManager as
                    // effect cache roots.
                    RegisterShipLayerControllerEvent();
                    SpaceEffectManager.Instance.SetCacheBulletRoot(m_shipLayerCtrl.m_cacheBulletObjectList);
                    SpaceEffectManager.Instance.SetCacheSlotEffectRoot(m_shipLayerCtrl.m_cacheSlotEffectList);
                    SpaceEffectManager.Instance.SetCacheShipEffectRoot(m_shipLayerCtrl.m_cacheShipEffectList);
                    SpaceEffectManager.Instance.SetCacheSpaceGlobalEffectRoot(m_shipLayerCtrl.m_cacheSpaceGlobalEffectList);
                }
                {
                    SceneLayerBase celestailLayer = m_layerArray[(int)SceneLayerType.CelestialLayer];
                    bool createCtrlResult = PrefabControllerCreater.CreateAllControllers(celestailLayer.LayerPrefabRoot);
                    if (!createCtrlResult)
                    {
                        Debug.LogError("SolarSystemTask.InitLayerStateOnLoadAllResCompleted CreateAllControllers fail for clelestialLayer");
                        return;
                    }
                    m_celestialLayerCtrl = celestailLayer.LayerPrefabRoot.GetComponent<SolarSystemCelestialLayerController>();
                    if (m_celestialLayerCtrl == null)
                    {
                        Debug.LogError("SolarSystemTask.InitLayerStateOnLoadAllResCompleted can not find m_celestialLayerCtrl in clelestialLayer");
                        return;
                    }
                }
                {
                    SceneLayerBase hudLayer = m_layerArray[(int)SceneLayerType.HUDLayer];
                    bool createCtrlResult = PrefabControllerCreater.CreateAllControllers(hudLayer.LayerPrefabRoot);
                    if (!createCtrlResult)
                    {
                        Debug.LogError("SolarSystemTask.InitLayerStateOnLoadAllResCompleted CreateAllControllers fail for clelestialLayer");
                        return;
                    }
                    // A missing HUD controller is only logged. No return is needed, because the
                    // HUD layer is the last one handled.
                    m_hudLayerCtrl = hudLayer.LayerPrefabRoot.GetComponent<EllaLio.ProjectX.Runtime.UI.SolarSystemHUDLayerController>();
                    if (m_hudLayerCtrl == null)
                    {
                        Debug.LogError("SolarSystemTask.InitLayerStateOnLoadAllResCompleted can not find m_hudLayerCtrl in hudLayer");
                    }
                }
            }
        }
    }
}

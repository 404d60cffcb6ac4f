/*
 * Runs a cutscene clip built from a prefab. CreateClipAssetGo collects the stage and actor
 * descriptors from the clip object and builds the animation player. Play then starts that player
 * and registers the timeline message and ship-action callbacks, and Tick drives the player and the
 * ship action handler each frame. At start, the config found by AnimationClipConfigId can turn off
 * scene light, filter space objects and disable scene cameras; OnSceneAnimationEnd undoes these
 * with the same config and stops the sounds started during the play. Actor names place fake ships
 * under actor dummies and drive relocation of the clip against a real actor.
 */
using System.Collections.Generic;
using EllaLio.Utils;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using UnityEngine.Playables;
using EventArgs = System.EventArgs;
using System;
using EllaLio.ProjectX.Runtime.Timeline;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.ClientSolarSystemNs;
using AudioType = EllaLio.ZendaNex.Runtime.AudioType;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SceneAnimation_CutSceneBase : SceneAnimationBase
    {
        public event Action EventOnNpcChatShow;
        public int AnimationClipConfigId { get; set; }
        
        /// <summary>
        /// Built in CreateClipAssetGo and set to null by Stop; Tick and the subclass camera getters
        /// treat null as no active player.
        /// </summary>
        protected ISceneAnimationPlayerController m_animationPlayer;
        /// <summary>
        /// Looked up during Play and kept until Release, so OnSceneAnimationEnd can undo the light,
        /// filter and camera changes that Play made from it.
        /// </summary>
        protected ConfigDataSceneCameraAnimationClipInfo m_animationClipConfInfo;
        protected CutsceneShipActionHandler m_shipActionHandler;

        protected CutsceneStageDesc m_cutsceneStage;
        protected List<CutsceneActorDesc> m_cutsceneActorList;
        /// <summary>
        /// Names of sounds started by Sound audio events during the current play, kept so they can
        /// be stopped when it ends.
        /// </summary>
        protected List<string> m_playingSoundNames;

        public SceneAnimation_CutSceneBase(Transform parent)
            : base(parent)
        {
            m_shipActionHandler = new CutsceneShipActionHandler();
            m_cutsceneActorList = new List<CutsceneActorDesc>();
            m_playingSoundNames = new List<string>();
        }

        public override void Init()
        {
            // m_bulletRoot comes from the base class; the ship action handler needs it before any
            // ship action arrives.
            m_shipActionHandler.SetBulletRoot(m_bulletRoot);
        }

        public override void Tick(float delayTime, Vector3 targetLocation)
        {
            // The player and the ship handler only advance while a player exists, so after Stop
            // nulls it, only the base tick runs.
            base.Tick(delayTime, targetLocation);
            if (m_animationPlayer != null)
            {
                m_animationPlayer.Tick();
                m_shipActionHandler.Tick();
            }
        }

        public override void Play(Transform target, float targetSize)
        {
            base.Play(target, targetSize);

            // Depends on CreateClipAssetGo having built m_animationPlayer from this same m_clipGo.
            // The ship handler gets the render camera before playback starts, and both callbacks
            // are registered right after Play.
            if (m_clipGo != null)
            {
                InitLocalizedString(m_clipGo);
                GraphicSettingHelper.SetShadowDistance(20);
                m_shipActionHandler.SetCamera(m_animationPlayer.GetRenderCamera());

                m_animationPlayer.SetLensFlareCamera(m_lensFlareCamera);
                m_animationPlayer.Play();
                m_animationPlayer.RegisterSceneAnimationMessageHandler(OnSceneAnimationMessage);
                m_animationPlayer.RegisterSceneAnimationShipActionHandler(OnTimelineShipAction);
            }
            else
            {
                // Without a clip object, the animation ends at once and the config-driven scene
                // changes below are not applied.
                Debug.LogError("SceneAnimation_CutSceneBase play error! SceneAnimation ClipGo == null");
                OnSceneAnimationEnd();
                return;
            }

            // AnimationClipConfigId must be set before Play; a missing config skips every scene
            // change. The filter call passes false here, and OnSceneAnimationEnd passes true with
            // the same lists.
            m_animationClipConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneCameraAnimationClipInfo(this.AnimationClipConfigId);
            if (m_animationClipConfInfo != null)
            {
                if (m_animationClipConfInfo.DisableSceneLight)
                {
                    this.DisableSceneLight(true);
                }

                this.OnSceneAnimationFilterSpaceObject(m_animationClipConfInfo.FilterTypeList, m_animationClipConfInfo.FilterStringList, false);

                if (m_disableSceneCameras)
                {
                    this.DisableSceneCameras(true);
                }
            }

        }

        public override void Stop()
        {
            base.Stop();

            // Because the player is nulled before OnSceneAnimationEnd, that method skips turning
            // off the render camera on this path.
            if (m_animationPlayer != null)
            {
                m_animationPlayer.Stop();
                m_animationPlayer = null;
            }
            OnSceneAnimationEnd();
        }

        /// <summary>
        /// Resets the config id to 0 and drops the config info, so a later Play needs a new id. The
        /// stage and actor list stay as they are until CreateClipAssetGo runs again.
        /// </summary>
        public override void Release()
        {
            base.Release();

            if (m_animationPlayer != null)
            {
                m_animationPlayer.Release();
            }
            m_shipActionHandler.Release();
            AnimationClipConfigId = 0;
            m_animationClipConfInfo = null;
        }

        public override bool IsRelocationByActor()
        {
            if(m_cutsceneStage!= null)
            {
                return m_cutsceneStage.IsRelocationByActor;
            }
            return false;
        }

        public override string GetActorNameForReloaction()
        {
            // Returns an empty string when there is no stage or no actor is marked for relocation.
            if(m_cutsceneStage!= null && m_cutsceneStage.ActorToRelocation != null)
            {
                return m_cutsceneStage.ActorToRelocation.ActorName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Writes pos, and writes rotate only when IsInitRotationWithTarget is set, so the clip
        /// root keeps the same relation to realActor that it has to the actor's dummy. If the actor
        /// or its dummy is missing, it logs and leaves both ref values unchanged.
        /// </summary>
        public override void GetRelocationInfoByActor(Transform root, Transform realActor, ref Vector3 pos, ref Quaternion rotate, bool IsInitRotationWithTarget)
        {
            string actorName = GetActorNameForReloaction();
            var cutsceneActorDesc = GetCutsceneActorDescByName(actorName);
            if (cutsceneActorDesc == null || cutsceneActorDesc.ActorDummy == null)
            {
                Debug.LogError(string.Format("SceneAnimation_CutSceneBase GetRelocationInfoByActor error: actorName: {0} cutsceneActorDesc ==null  || cutsceneActorDesc.ActorDummy == null",actorName));
                return;
            }
            Transform actorDummy = cutsceneActorDesc.ActorDummy;
            if (!IsInitRotationWithTarget)
            {
                // Position-only case: a root at (10,0,0) and a dummy at (4,0,0) give an offset of
                // (6,0,0). A real actor at (100,0,0) then yields pos (106,0,0), and rotate keeps
                // its passed-in value.
                var offset = root.position - actorDummy.position;
                pos = realActor.position + offset;
            }
            else
            {
                var lastCSActorRotate = actorDummy.rotation;
                var lastRealActorRotate = realActor.rotation;
                var lastCSActorRotateEulr = lastCSActorRotate.eulerAngles;
                var lastRealActorRotateEulr = lastRealActorRotate.eulerAngles;
                //此处去掉x，y 轴的旋转偏差，只计算角色节点的y轴纵深旋转偏差
                actorDummy.rotation = Quaternion.Euler(new Vector3(0, lastCSActorRotateEulr.y, 0));
                realActor.rotation = Quaternion.Euler(new Vector3(0, lastRealActorRotateEulr.y, 0));
                // Example: a dummy at yaw 30 and a yaw-only root at yaw 40 give an offset of
                // (0,10,0), so a real actor at yaw 90 gets a final yaw of 100. The root position
                // is mapped through the dummy's yaw-only frame into the real actor's yaw-only
                // frame.
                var eulerAnglesOffset = root.rotation.eulerAngles - actorDummy.rotation.eulerAngles;
                var finalRot = realActor.rotation.eulerAngles + eulerAnglesOffset;
                var localpos = actorDummy.InverseTransformPoint(root.position);
                pos = realActor.TransformPoint(localpos);
                rotate = Quaternion.Euler(finalRot);
                //回复初始值
                actorDummy.rotation = lastCSActorRotate;
                realActor.rotation = lastRealActorRotate;
            }
        }

        public override bool IsCreateFakeActors()
        {
            if (m_cutsceneStage != null)
            {
                return m_cutsceneStage.IsCreateFakeActor;
            }
            return false;
        }

        public override void InitFakeActorsState(IEnumerable<string> realActorNames)
        {
            // A null list leaves every actor's active state untouched, while an empty list hides
            // them all.
            if(realActorNames == null)
            {
                return;
            }

            // Every actor is hidden unless its ActorName matches a real actor, as in lookups.
            foreach (var actor in m_cutsceneActorList)
            {
                bool show = false; 
                foreach (var name in realActorNames)
                {
                    if (actor.ActorName == name)
                    {
                        show = true;
                    }
                }
                actor.gameObject.SetActive(show);
            }
        }

        public override float GetCameraZOffset()
        {
            return 0f;
        }

        public override void CreateClipAssetGo()
        {
            // Rebuilds the actor bookkeeping each time a clip object is created; clearing the list
            // first stops repeated calls from duplicating actors.
            base.CreateClipAssetGo();
            if(m_clipGo != null)
            {
                // The stage search covers only active objects, but actors are gathered including
                // inactive ones. Actors hidden in the prefab can therefore still be found by name
                // and shown later.
                m_cutsceneStage = m_clipGo.GetComponentInChildren<CutsceneStageDesc>();
                m_cutsceneActorList.Clear();
                var actorList = m_clipGo.GetComponentsInChildren<CutsceneActorDesc>(true);
                m_cutsceneActorList.AddRange(actorList);

                // The player type comes from the virtual GetPlayerType, which returns Slat unless
                // a subclass overrides it.
                m_animationPlayer = SceneAnimationPlayerHelper.CreateSceneAnimationCtrlFromGameObj(m_clipGo, GetPlayerType());

                LayerRenderSettingDesc layerRenderSetting = m_clipGo.GetComponentInChildren<LayerRenderSettingDesc>(true);
                if (layerRenderSetting != null)
                {
                    // OnSceneAnimationEnd replaces this overlay with the default render setting,
                    // but only when a config info was found.
                    SceneManager.Instance.ApplyOverlayRenderSetting(layerRenderSetting);
                }
            }
        }

        protected virtual SceneAnimationPlayerType GetPlayerType()
        {
            return SceneAnimationPlayerType.Slat;
        }

        protected void OnSceneAnimationMessage(string msg, object obj)
        {
            // Names are matched ordinally against the CutSceneEventType constants. Other names,
            // DestroyShip among them, are ignored, and obj is only used by audio events.
            if (string.CompareOrdinal(msg, CutSceneEventType.CutSceneStopEvent) == 0)
            {
                OnSceneAnimationEnd();
            }
            else if (string.CompareOrdinal(msg, CutSceneEventType.NpcChatEvent) == 0)
            {
                OnAnimationEvent_NPCChat();
            }
            else if (string.CompareOrdinal(msg, CutSceneEventType.PlayAudioEvent) == 0)
            {
                OnAnimationEvent_PlayAudio(obj);
            }
        }

        protected override void OnSceneAnimationEnd()
        {
            // Uses the same config info as Play, so that info must not be cleared before this
            // runs. The render camera is then turned off if a player remains, and the tracked
            // sounds are stopped before the base end logic runs.
            if (this.m_animationClipConfInfo != null)
            {
                if (m_animationClipConfInfo.DisableSceneLight)
                {
                    this.DisableSceneLight(false);
                }
                this.OnSceneAnimationFilterSpaceObject(m_animationClipConfInfo.FilterTypeList, m_animationClipConfInfo.FilterStringList, true);

                if (m_disableSceneCameras)
                {
                    this.DisableSceneCameras(false);
                }

                SceneManager.Instance.ApplyDefaultRenderSetting();
            }

            if (m_animationPlayer != null)
            {
                m_animationPlayer.EnableRenderCamera(false);
            }

            // The list is cleared after stopping, so each end stops only this play's sounds.
            foreach(string soundName in m_playingSoundNames)
            {
                GameManager.Instance.AudioManager.StopAudio(AudioType.Sound, soundName);
            }
            m_playingSoundNames.Clear();

            base.OnSceneAnimationEnd();
        }

        protected override SpaceObjectControllerBase CreateFakeSpaceShip(string name, ClientSpaceShip clientShip,
            IDynamicAssetProvider provider)
        {
            // Returns null without creating anything when no actor matches the name.
            var cutsceneActorDesc = this.GetCutsceneActorDescByName(name);
            if (cutsceneActorDesc == null)
            {
                Debug.LogError(string.Format("SceneAnimation_CutSceneBase CreateFakeSpaceShip error: CutsceneActorDesc name {0} not exist",name));
                return null;
            }
            var spaceShipGo = new GameObject($"FakeActor_{name}");
            if (cutsceneActorDesc.ActorDummy != null)
            {
                // Because worldPositionStays is false, the fake ship sits at the dummy's origin
                // with its orientation; without a dummy, it falls back to the actor's own
                // transform.
                spaceShipGo.transform.SetParent(cutsceneActorDesc.ActorDummy, false);
            }
            else
            {
                Debug.LogError(string.Format("SceneAnimation_CutSceneBase CreateFakeSpaceShip error: actor name: {0} has no ActorDummy",name));
                spaceShipGo.transform.SetParent(cutsceneActorDesc.transform, false);
            }
            spaceShipGo.layer = GetLayerMaskForFakeActor();

            // The controller is added by type name, and both LOD bounds get the actor's
            // FixLODLevel, so its LOD stays fixed. A failed Create is only logged, and the
            // controller is still returned.
            var ctrl = PrefabControllerBase.AddControllerToGameObject(spaceShipGo, "./",
                new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.SpaceShipController"), "SpaceShipCtrl", null, false) as SpaceShipController;
            ctrl.SetFixedMinMaxLODLevel(cutsceneActorDesc.FixLODLevel, cutsceneActorDesc.FixLODLevel);
            var created = ctrl.Create(clientShip, provider, true, m_animationPlayer.GetRenderCamera());
            if (!created)
            {
                Debug.LogError("SceneAnimation_CutSceneBase.CreateFakeSpaceShip failed, can not involve ctrl.Create successfully.");
            }

            // LOD is computed here only when creation has already finished.
            if (ctrl.IsCreateCompleted())
            {
                ctrl.ComputeLODLevel();
            }

            return ctrl;
        }

        protected CutsceneActorDesc GetCutsceneActorDescByName(string name)
        {
            // Linear search that returns the first actor with exactly this name, or null; when
            // names repeat, only the first can ever be found.
            foreach (var actor in m_cutsceneActorList)
            {
                if (actor.ActorName == name)
                {
                    return actor;
                }
            }
            return null;
        }

        protected virtual int GetLayerMaskForFakeActor()
        {
            // NameToLayer returns a layer index, or -1 when the name is not defined; OutSceneClip
            // overrides this with a different layer.
            return LayerMask.NameToLayer("ShipLayer");
        }

        protected List<SpaceShipController> GetTargetShipCtrlsByActionActorNames(string actorName)
        {
            List<SpaceShipController> ctrls = new List<SpaceShipController>();
            //此处对应TimelineShipActionInfo 的targetActorName列表说明，默认以"|"分割
            string[] targetNames = actorName.Split('|');
            foreach(string name in targetNames)
            {
                ctrls.Add(this.GetFakeActorByName(name) as SpaceShipController);
            }
            return ctrls;
        }

        protected void OnAnimationEvent_NPCChat()
        {
            if (EventOnNpcChatShow != null)
            {
                EventOnNpcChatShow();
            }
        }

        protected void OnAnimationEvent_PlayAudio(object obj)
        {
            // "BG|x" starts background music x, and "Sound|x" plays sound x and records it for
            // stopping at the end. Anything else is ignored: a null, empty or non-string obj, a
            // part count other than two, or an unknown channel. Background music is not tracked.
            var paramStr = obj as string;
            if (string.IsNullOrEmpty(paramStr))
            {
                return;
            }

            string[] paramsInfo = paramStr.Split('|');
            if(paramsInfo.Length != 2)
            {
                return;
            }
            //playbackgroudMusic
            if (paramsInfo[0] == CutSceneAudioChannelType.BackGroundAudioChannel)
            {
                GameManager.Instance.AudioManager.PlayBackGroundMusic(paramsInfo[1], true);
            }
            //playsound
            if (paramsInfo[0] == CutSceneAudioChannelType.SoundAudioChannel)
            {
                GameManager.Instance.AudioManager.PlaySound(paramsInfo[1], null, PlaySoundOption.ReplaceSameSound, false, 1f);
                // A name played twice is listed twice, and StopAudio is called once per entry when
                // the play ends.
                m_playingSoundNames.Add(paramsInfo[1]);
            }
        }

        protected void OnTimelineShipAction(TimelineShipActionInfo actionInfo)
        {
            // The source is null when no matching fake ship exists, and it is passed to the
            // handler as it is.
            var srcActor = this.GetFakeActorByName(actionInfo.m_srcActorName) as SpaceShipController;
            var targetActors = GetTargetShipCtrlsByActionActorNames(actionInfo.m_targetActorName);
            m_shipActionHandler.OnShipAction(srcActor, targetActors, actionInfo);
        }
    }
}

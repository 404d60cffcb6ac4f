using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.TaskNs;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// One scene animation played in the ship layer, as the server asks for it: the solar system
    /// task fills in the animation's kind, config, target, camera placement and the real space
    /// objects standing for the clip's actors; once the resources are loaded (OnResourcesReady)
    /// it builds the player of that kind (a program camera, a clip inside or outside the scene, a
    /// video or a timeline) under this object, plays it and passes its events and its camera on.
    /// </summary>
    public class SpaceSceneAnimationController : PrefabControllerBase, ISceneAnimationCameraCtrlProvider
    {
        public event Action EventOnSceneAnimationEnd;
        public event Action<List<SceneCameraAnimationClipFilterType>, List<string>, bool> EventOnSceneAnimationFilterSpaceObject;
        public event Action<bool> EventOnSceneAnimationDisableSceneLight;
        public event Action<bool> EventOnSceneAniamtionDisableSceneCameras;

        public SceneCameraAnimationType SceneCameraAnimationType { get; set; }
        public int SceneAnimationCameraConfigId { get; set; }
        public string ClipPrefabName { get; set; }
        public bool IsInitRotationWithTarget { get; set; }
        public bool IsFollowTarget { get; set; }
        public bool IsLookAtTarget { get; set; }
        public uint TargetObjId { get; set; }
        public List<int> NPCChatList { get; set; }

        /// <summary>
        /// Where the camera looks and stands when the animation is told so, in ship layer
        /// coordinates; set only when the server gives them.
        /// </summary>
        public Vector3 LookAtLocation
        {
            get { return m_lookAtLocation; }
            set
            {
                m_lookAtLocation = value;
                m_isLookAtLocationSet = true;
            }
        }

        public Vector3 CameraLocation
        {
            get { return m_cameraLocation; }
            set
            {
                m_cameraLocation = value;
                m_isCameraLocationSet = true;
            }
        }

        public Quaternion CameraRotate
        {
            get { return m_cameraRotate; }
            set
            {
                m_cameraRotate = value;
                m_isCameraRotateSet = true;
            }
        }

        public bool IsSceneAnimationEnd
        {
            get { return m_isSceneAnimationEnd; }
        }

        protected IDynamicAssetProvider m_dynamicAssetProvider;
        protected SceneAnimationBase m_animation;
        protected ISpaceTargetProvider m_target;
        protected Camera m_lensFlareCamera;
        protected Camera m_mainCamera;
        protected Transform m_bulletRoot;
        protected readonly Dictionary<string, SpaceObjectControllerBase> m_realActorDict = new Dictionary<string, SpaceObjectControllerBase>();
        protected Vector3 m_lookAtLocation;
        protected bool m_isLookAtLocationSet;
        protected Vector3 m_cameraLocation;
        protected bool m_isCameraLocationSet;
        protected Quaternion m_cameraRotate = Quaternion.identity;
        protected bool m_isCameraRotateSet;
        protected bool m_isSceneAnimationEnd;
        protected bool m_isPlaying;

        /// <summary>
        /// The provider the clip asset and the fake actors' resources are taken from.
        /// </summary>
        public void Init(IDynamicAssetProvider dynamicAssetProvider)
        {
            m_dynamicAssetProvider = dynamicAssetProvider;
        }

        public void SetLensFlareCamera(Camera camera)
        {
            m_lensFlareCamera = camera;
        }

        public void SetMainCamera(Camera camera)
        {
            m_mainCamera = camera;
        }

        public void SetBulletRoot(Transform bulletRoot)
        {
            m_bulletRoot = bulletRoot;
        }

        public void SetTarget(ISpaceTargetProvider target)
        {
            m_target = target;
        }

        /// <summary>
        /// The space object that plays the clip's actor of this name; a later object for the same
        /// name replaces the earlier one.
        /// </summary>
        public void AddRealActor(string actorName, SpaceObjectControllerBase spaceObject)
        {
            if (string.IsNullOrEmpty(actorName) || spaceObject == null)
            {
                return;
            }
            m_realActorDict[actorName] = spaceObject;
        }

        /// <summary>
        /// Builds the player for the animation's kind, places the clip (at the real actor it is
        /// relocated by, if any), stands in real objects for the clip's actors and starts it. An
        /// animation that cannot be built ends at once.
        /// </summary>
        public void OnResourcesReady()
        {
            m_animation = CreateAnimation();
            if (m_animation == null)
            {
                Debug.LogError(string.Format("SpaceSceneAnimationController: no scene animation of type {0}", SceneCameraAnimationType));
                OnAnimationEnd();
                return;
            }

            m_animation.EventOnSceneAnimationEnd += OnAnimationEnd;
            m_animation.EventOnSceneAnimationFilterSpaceObject += OnAnimationFilterSpaceObject;
            m_animation.EventOnSceneAnimationDisableSceneLight += OnAnimationDisableSceneLight;
            m_animation.EventOnDisableSceneCameras += OnAnimationDisableSceneCameras;

            m_animation.SetLensFlareCamera(m_lensFlareCamera);
            m_animation.SetMainCamera(m_mainCamera);
            m_animation.SetBulletRoot(m_bulletRoot);
            m_animation.SetLookAtTarget(IsLookAtTarget);
            m_animation.SetFollowTarget(IsFollowTarget);
            m_animation.SetStayOnLocation(m_isCameraLocationSet);
            m_animation.Init();
            m_animation.CreateClipAssetGo();

            RelocateByActor();
            if (m_animation.IsCreateFakeActors() && m_dynamicAssetProvider != null)
            {
                foreach (KeyValuePair<string, SpaceObjectControllerBase> pair in m_realActorDict)
                {
                    if (pair.Value.ClientSpaceObject != null)
                    {
                        m_animation.CreateFakeActor(pair.Key, pair.Value.ClientSpaceObject, m_dynamicAssetProvider);
                    }
                }
            }
            m_animation.InitFakeActorsState(m_realActorDict.Keys);

            m_isPlaying = true;
            Transform targetTransform = m_target != null ? m_target.GetTargetTransform() : null;
            float targetSize = m_target != null ? m_target.GetTargetSize() : 1f;
            m_animation.Play(targetTransform, targetSize);
            if (m_isSceneAnimationEnd)
            {
                return;
            }
            if (m_isLookAtLocationSet)
            {
                Vector3 watchLocation = m_isCameraLocationSet ? m_cameraLocation : m_animation.GetCameraWatchLocation();
                Vector3 lookDir = m_lookAtLocation - watchLocation;
                if (lookDir != Vector3.zero)
                {
                    m_animation.SetCameraLookAtDirection(lookDir.normalized);
                }
            }
            m_animation.DelayExecuteAfterPlay();
        }

        /// <summary>
        /// Advances the animation by this frame; it follows the target while there is one.
        /// </summary>
        public void Tick()
        {
            if (m_animation == null || !m_isPlaying || m_isSceneAnimationEnd)
            {
                return;
            }
            m_animation.Tick(Time.deltaTime, GetTargetLocation());
        }

        /// <summary>
        /// Ends the animation early; its end is reported as when it plays through.
        /// </summary>
        public void Stop()
        {
            if (m_isSceneAnimationEnd)
            {
                return;
            }
            if (m_animation != null && m_isPlaying)
            {
                m_animation.Stop();
            }
            if (!m_isSceneAnimationEnd)
            {
                OnAnimationEnd();
            }
        }

        public void Release()
        {
            if (m_animation != null)
            {
                m_animation.EventOnSceneAnimationEnd -= OnAnimationEnd;
                m_animation.EventOnSceneAnimationFilterSpaceObject -= OnAnimationFilterSpaceObject;
                m_animation.EventOnSceneAnimationDisableSceneLight -= OnAnimationDisableSceneLight;
                m_animation.EventOnDisableSceneCameras -= OnAnimationDisableSceneCameras;
                m_animation.Release();
                m_animation = null;
            }
            m_realActorDict.Clear();
            m_target = null;
            m_isPlaying = false;
            if (gameObject != null)
            {
                Destroy(gameObject);
            }
        }

        public bool IsRelocationCamera()
        {
            return m_animation != null ? m_animation.IsRelocationCamera() : m_isCameraLocationSet;
        }

        public bool IsEnableCinemachineBrain()
        {
            return m_animation != null && m_animation.IsEnableCinemachineBrain();
        }

        public float GetCameraZOffset()
        {
            return m_animation != null ? m_animation.GetCameraZOffset() : 0f;
        }

        /// <summary>
        /// The server's camera location when it gave one, else the animation's.
        /// </summary>
        public Vector3 GetCameraWatchLocation()
        {
            if (m_isCameraLocationSet)
            {
                return m_cameraLocation;
            }
            return m_animation != null ? m_animation.GetCameraWatchLocation() : Vector3.zero;
        }

        /// <summary>
        /// The server's camera rotation when it gave one, else the animation's.
        /// </summary>
        public Quaternion GetCameraRotation()
        {
            if (m_isCameraRotateSet)
            {
                return m_cameraRotate;
            }
            return m_animation != null ? m_animation.GetCameraRotation() : Quaternion.identity;
        }

        /// <summary>
        /// The animation's field of view; the main camera's own when the animation sets none (0).
        /// </summary>
        public float GetCameraFov()
        {
            float fov = m_animation != null ? m_animation.GetCameraFov() : 0f;
            if (fov <= 0f && m_mainCamera != null)
            {
                fov = m_mainCamera.fieldOfView;
            }
            return fov;
        }

        protected SceneAnimationBase CreateAnimation()
        {
            switch (SceneCameraAnimationType)
            {
                case SceneCameraAnimationType.SimpleProgramCamera:
                {
                    var animation = new SceneAnimation_SimpleProgram(transform);
                    animation.SetSimpleProgramCameraConfigId(SceneAnimationCameraConfigId);
                    return animation;
                }
                case SceneCameraAnimationType.OutSceneClip:
                    return InitCutSceneAnimation(new SceneAnimation_OutSceneClip(transform));
                case SceneCameraAnimationType.InSceneClip:
                    return InitCutSceneAnimation(new SceneAnimation_InSceneClip(transform));
                case SceneCameraAnimationType.Timeline:
                    return InitCutSceneAnimation(new SceneAnimation_Timeline(transform));
                case SceneCameraAnimationType.Video:
                {
                    var animation = new SceneAnimation_Video(transform);
                    animation.AnimationClipConfigId = SceneAnimationCameraConfigId;
                    animation.SetClipAseet(AllocClipAsset());
                    return animation;
                }
                default:
                    return null;
            }
        }

        /// <summary>
        /// A clip animation plays this controller's clip config with its clip prefab.
        /// </summary>
        private SceneAnimationBase InitCutSceneAnimation(SceneAnimation_CutSceneBase animation)
        {
            animation.AnimationClipConfigId = SceneAnimationCameraConfigId;
            animation.SetClipAseet(AllocClipAsset());
            return animation;
        }

        protected GameObject AllocClipAsset()
        {
            if (m_dynamicAssetProvider == null || string.IsNullOrEmpty(ClipPrefabName))
            {
                return null;
            }
            return m_dynamicAssetProvider.AllocDynamicAsset<GameObject>(ClipPrefabName);
        }

        /// <summary>
        /// A clip relocated by one of its actors is placed so that actor's dummy stands where the
        /// real object is (and turned with it when IsInitRotationWithTarget).
        /// </summary>
        protected void RelocateByActor()
        {
            if (!m_animation.IsRelocationByActor())
            {
                return;
            }
            SpaceObjectControllerBase realActor;
            if (!m_realActorDict.TryGetValue(m_animation.GetActorNameForReloaction(), out realActor) || realActor == null)
            {
                return;
            }
            Vector3 pos = transform.position;
            Quaternion rotate = transform.rotation;
            m_animation.GetRelocationInfoByActor(transform, realActor.transform, ref pos, ref rotate, IsInitRotationWithTarget);
            transform.position = pos;
            transform.rotation = rotate;
        }

        protected Vector3 GetTargetLocation()
        {
            if (m_target != null)
            {
                Transform targetTransform = m_target.GetTargetTransform();
                if (targetTransform != null)
                {
                    return targetTransform.position;
                }
            }
            return m_isLookAtLocationSet ? m_lookAtLocation : transform.position;
        }

        protected void OnAnimationEnd()
        {
            if (m_isSceneAnimationEnd)
            {
                return;
            }
            m_isSceneAnimationEnd = true;
            m_isPlaying = false;
            if (EventOnSceneAnimationEnd != null)
            {
                EventOnSceneAnimationEnd();
            }
        }

        protected void OnAnimationFilterSpaceObject(List<SceneCameraAnimationClipFilterType> filterTypeList, List<string> filterStrList, bool visible)
        {
            if (EventOnSceneAnimationFilterSpaceObject != null)
            {
                EventOnSceneAnimationFilterSpaceObject(filterTypeList, filterStrList, visible);
            }
        }

        protected void OnAnimationDisableSceneLight(bool disable)
        {
            if (EventOnSceneAnimationDisableSceneLight != null)
            {
                EventOnSceneAnimationDisableSceneLight(disable);
            }
        }

        protected void OnAnimationDisableSceneCameras(bool disable)
        {
            if (EventOnSceneAniamtionDisableSceneCameras != null)
            {
                EventOnSceneAniamtionDisableSceneCameras(disable);
            }
        }
    }
}

/*
 * Runs a scripted scene camera animation from a clip prefab. The caller sets the cameras, the
 * bullet root, the follow and look-at flags and the clip asset, and the class keeps a dictionary
 * of fake actor controllers keyed by name. CreateClipAssetGo must run after SetClipAseet, because
 * it instantiates that asset under the parent given to the constructor. Play turns off global UI
 * input, and Stop or OnSceneAnimationEnd turns it back on under the same key. Most virtual members
 * are empty or return neutral defaults, and the protected helpers raise events that let listeners
 * filter space objects or switch the scene light and scene cameras.
 */
namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    using System;
    using UnityEngine;
    using System.Collections.Generic;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.ClientSolarSystemNs;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ZendaNex.Runtime.TaskNs;

    public class SceneAnimationBase : ISceneAnimationCameraCtrlProvider
    {
        /// <summary>
        /// Raised only by OnSceneAnimationEnd, after global UI input has been turned back on.
        /// </summary>
        public event Action EventOnSceneAnimationEnd;

        /// <summary>
        /// Raised only when the filter type list is non-null and non-empty; the string list and the
        /// visibility flag pass through unchanged.
        /// </summary>
        public event Action<List<SceneCameraAnimationClipFilterType>, List<string>, bool> EventOnSceneAnimationFilterSpaceObject;

        public event Action<bool> EventOnSceneAnimationDisableSceneLight;

        public event Action<bool> EventOnDisableSceneCameras;

        protected Camera m_lensFlareCamera;
        protected Camera m_mainCamera;
        protected Transform m_bulletRoot;
        protected GameObject m_clipAsset;
        protected GameObject m_clipGo;
        protected Transform m_parent;
        protected bool m_isLookAtTarget;
        protected bool m_isFollowTarget;
        protected bool m_isStayOnLocation;
        protected bool m_disableSceneCameras;

        /// <summary>
        /// Can hold null values, because CreateFakeActor stores its result even when no controller
        /// was made; Release skips those entries.
        /// </summary>
        protected Dictionary<string, SpaceObjectControllerBase> m_fakeActorDict = new Dictionary<string, SpaceObjectControllerBase>();

        public SceneAnimationBase(Transform parent)
        {
            this.m_parent = parent;
        }

        public virtual void Tick(float delayTime, Vector3 targetLocation)
        {
        }

        public virtual void CreateClipAssetGo()
        {
            // If no asset was set, nothing is instantiated and m_clipGo keeps its previous value.
            if (this.m_clipAsset != null)
            {
                this.m_clipGo = GameObject.Instantiate<GameObject>(this.m_clipAsset);
                // Passing false keeps the prefab's local position, rotation and scale relative to
                // m_parent instead of keeping its world pose.
                this.m_clipGo.transform.SetParent(this.m_parent, false);
            }
        }

        public virtual void Init()
        {
        }

        public virtual void Play(Transform target, float targetSize)
        {
            // The string is the key that Stop and OnSceneAnimationEnd use to turn input back on;
            // an override that skips this base call leaves input enabled.
            UIManager.Instance.GlobalUIInputEnable("SceneAnimationBase", false);
        }

        public virtual void DelayExecuteAfterPlay()
        {
        }

        public virtual void SetCameraLookAtDirection(Vector3 dir)
        {
        }

        public virtual void Stop()
        {
            // Same key as Play, so this undoes the disable done there.
            UIManager.Instance.GlobalUIInputEnable("SceneAnimationBase", true);
        }

        public virtual void Release()
        {
            // Controllers are released but stay in the dictionary, so a later lookup still returns
            // them.
            foreach (KeyValuePair<string, SpaceObjectControllerBase> pair in this.m_fakeActorDict)
            {
                if (pair.Value != null)
                {
                    pair.Value.Release();
                }
            }
        }

        public virtual bool IsRelocationByActor()
        {
            return false;
        }

        public virtual string GetActorNameForReloaction()
        {
            return string.Empty;
        }

        public virtual void GetRelocationInfoByActor(Transform root, Transform realActor, ref Vector3 pos, ref Quaternion rotate, bool IsInitRotationWithTarget)
        {
            // The base ignores all inputs and returns the origin and no rotation.
            pos = Vector3.zero;
            rotate = Quaternion.identity;
        }

        public void SetClipAseet(GameObject asset)
        {
            this.m_clipAsset = asset;
        }

        public void SetLensFlareCamera(Camera camera)
        {
            this.m_lensFlareCamera = camera;
        }

        public void SetMainCamera(Camera camera)
        {
            this.m_mainCamera = camera;
        }

        public void SetBulletRoot(Transform bulletRoot)
        {
            this.m_bulletRoot = bulletRoot;
        }

        public void SetLookAtTarget(bool isLookAtTarget)
        {
            this.m_isLookAtTarget = isLookAtTarget;
        }

        public void SetFollowTarget(bool isFollowTarget)
        {
            this.m_isFollowTarget = isFollowTarget;
        }

        public void SetStayOnLocation(bool isStayOnLocation)
        {
            this.m_isStayOnLocation = isStayOnLocation;
        }

        public virtual bool IsCreateFakeActors()
        {
            return false;
        }

        public void CreateFakeActor(string actorName, ClientSpaceObject clientSpaceObject, IDynamicAssetProvider provider)
        {
            SpaceObjectControllerBase controller = null;
            // Only the three ship types get a controller; any other instance type leaves
            // controller null.
            switch (clientSpaceObject.GetInstanceType())
            {
                case SpaceObjectType.SpaceObjectType_PlayerShip:
                case SpaceObjectType.SpaceObjectType_NpcShip:
                case SpaceObjectType.SpaceObjectType_HiredCaptainShip:
                    // The as cast yields null when the object is not a ClientSpaceShip, and the
                    // base CreateFakeSpaceShip returns null in every case.
                    controller = this.CreateFakeSpaceShip(actorName, clientSpaceObject as ClientSpaceShip, provider);
                    break;
            }
            // Indexer assignment adds the entry or replaces an earlier one with the same name; a
            // null controller is stored too.
            this.m_fakeActorDict[actorName] = controller;
        }

        public virtual void InitFakeActorsState(IEnumerable<string> realActorNames)
        {
        }

        public virtual bool IsRelocationCamera()
        {
            // The base default is true, while the Cinemachine, offset, location, rotation and FOV
            // getters below return zero or identity values.
            return true;
        }

        public virtual bool IsEnableCinemachineBrain()
        {
            return false;
        }

        public virtual float GetCameraZOffset()
        {
            return 0f;
        }

        public virtual Vector3 GetCameraWatchLocation()
        {
            return Vector3.zero;
        }

        public virtual Quaternion GetCameraRotation()
        {
            return Quaternion.identity;
        }

        public virtual float GetCameraFov()
        {
            return 0f;
        }

        protected virtual void OnSceneAnimationEnd()
        {
            // Turns input back on under Play's key before listeners are notified, so the end
            // handlers run with input already enabled.
            UIManager.Instance.GlobalUIInputEnable("SceneAnimationBase", true);
            if (this.EventOnSceneAnimationEnd != null)
            {
                this.EventOnSceneAnimationEnd();
            }
        }

        protected virtual void OnSceneAnimationFilterSpaceObject(List<SceneCameraAnimationClipFilterType> filterTypeList, List<string> filterStrList, bool visible)
        {
            // A null or empty type list raises nothing, even when the string list has entries.
            if ((filterTypeList != null) && (filterTypeList.Count != 0))
            {
                if (this.EventOnSceneAnimationFilterSpaceObject != null)
                {
                    this.EventOnSceneAnimationFilterSpaceObject(filterTypeList, filterStrList, visible);
                }
            }
        }

        protected void DisableSceneLight(bool disalbeSceneLight)
        {
            if (this.EventOnSceneAnimationDisableSceneLight != null)
            {
                this.EventOnSceneAnimationDisableSceneLight(disalbeSceneLight);
            }
        }

        protected void DisableSceneCameras(bool disableSceneCameras)
        {
            if (this.EventOnDisableSceneCameras != null)
            {
                this.EventOnDisableSceneCameras(disableSceneCameras);
            }
        }

        protected void InitLocalizedString(GameObject goRoot)
        {
            // Passing true includes inactive children, so text under disabled objects is localized
            // too.
            foreach (UITextLocalizationHelper helper in goRoot.GetComponentsInChildren<UITextLocalizationHelper>(true))
            {
                helper.LoadLocatizedString();
            }
        }

        protected virtual SpaceObjectControllerBase CreateFakeSpaceShip(string name, ClientSpaceShip clientShip, IDynamicAssetProvider provider)
        {
            return null;
        }

        protected SpaceObjectControllerBase GetFakeActorByName(string name)
        {
            SpaceObjectControllerBase controllerBase;
            // The error is logged only when the name is missing; a name stored with a null
            // controller returns null without logging.
            if (this.m_fakeActorDict.TryGetValue(name, out controllerBase))
            {
                return controllerBase;
            }
            Debug.LogError(string.Format("SceneAnimationBase GetFakeActorByName error: actor name: {0} fake actor not exist", name));
            return null;
        }
    }
}

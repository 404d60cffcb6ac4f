using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.ClientSolarSystemNs;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// The view of one space object (star, planet, station, ship ...) in a solar system layer.
    /// Create builds its model from the client object's assets, binds the prefab fields and shows
    /// it. The object is shown while both the logic (SetLogicActive) and the display limit
    /// (SetDisplayActive) allow it.
    /// </summary>
    public abstract class SpaceObjectControllerBase : SpaceObjectAssetControllerBase
    {
        /// <summary>
        /// Filled by DisplayNameForUI on first read; null means not computed yet.
        /// </summary>
        protected string m_displayNameForUI;

        protected bool m_isLogicActive = true;
        protected bool m_isDisplayActive = true;
        protected bool m_isCreateCompleted;

        protected float m_distanceToSelf;
        protected float m_displayPriority;

        /// <summary>
        /// Takes the client object and, when the provider already holds every asset the object
        /// needs, builds it at once (see OnResourcesReady); otherwise the build waits for
        /// OnResourcesReady. initActive is the logic-active state. Fails only without a client
        /// object or an asset provider; a missing asset leaves the object without a model.
        /// </summary>
        public virtual bool Create(ClientSpaceObject clientObj, IDynamicAssetProvider dynamicAssetProvider, bool initActive = true, Camera camera = null)
        {
            if (clientObj == null || dynamicAssetProvider == null)
            {
                Debug.LogError("SpaceObjectControllerBase.Create: clientObj or dynamicAssetProvider is null");
                return false;
            }
            m_clientSpaceObject = clientObj;
            m_dynamicAssetProvider = dynamicAssetProvider;
            m_camera = camera;
            m_isCreateCompleted = false;
            m_isLogicActive = initActive;
            ApplyActiveState();

            if (IsAllResourcesReady())
            {
                CreateInternal();
            }
            return true;
        }

        /// <summary>
        /// Called once the assets the object needs are loaded: builds the object if Create could
        /// not yet.
        /// </summary>
        public void OnResourcesReady()
        {
            if (m_isCreateCompleted || m_clientSpaceObject == null)
            {
                return;
            }
            CreateInternal();
        }

        protected bool IsAllResourcesReady()
        {
            List<string> resList = new List<string>();
            m_clientSpaceObject.CollectAllResources(resList);
            foreach (string resName in resList)
            {
                if (!string.IsNullOrEmpty(resName) && !m_dynamicAssetProvider.CheckAsset(resName))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the model (InitSpaceObjectPrefab), binds the fields that point into it, and
        /// shows it as the logic and display states say.
        /// </summary>
        protected void CreateInternal()
        {
            InitSpaceObjectPrefab();
            // The model's children exist now, so the AutoBind paths into them resolve.
            BindFields();
            OnCreateInternal();
            ApplyActiveState();

            OnCreateInternalComplete();
            m_isCreateCompleted = true;
        }

        /// <summary>
        /// Instantiates the object's model under this object.
        /// </summary>
        protected abstract void InitSpaceObjectPrefab();

        /// <summary>
        /// Runs after the model is built and bound, before the object is shown.
        /// </summary>
        protected virtual void OnCreateInternal()
        {
        }

        /// <summary>
        /// Runs once everything Create builds is in place.
        /// </summary>
        protected virtual void OnCreateInternalComplete()
        {
        }

        public bool IsCreateCompleted()
        {
            return m_isCreateCompleted;
        }

        /// <summary>
        /// Gives back every asset allocated through AllocAsset.
        /// </summary>
        public virtual void Release()
        {
            ReleaseAllocatedAssets();
            m_isCreateCompleted = false;
        }

        public abstract string DisplayNameForUI { get; }

        public ClientSpaceObject ClientSpaceObject
        {
            get { return m_clientSpaceObject; }
        }

        #region Transform
        public void SetLocation(Vector3 location)
        {
            transform.localPosition = location;
        }

        /// <summary>
        /// The rotation is given as Euler angles in degrees.
        /// </summary>
        public void SetRotation(Vector3 rotation)
        {
            transform.localRotation = Quaternion.Euler(rotation);
        }

        public void SetScale(Vector3 scale)
        {
            transform.localScale = scale;
        }
        #endregion

        #region Active state
        /// <summary>
        /// Shows or hides the object's GameObject.
        /// </summary>
        protected virtual void SetActive(bool isActive)
        {
            if (gameObject.activeSelf != isActive)
            {
                gameObject.SetActive(isActive);
            }
        }

        protected void ApplyActiveState()
        {
            SetActive(m_isLogicActive && m_isDisplayActive);
        }

        /// <summary>
        /// The state the game logic asks for (e.g. hidden while jumping in).
        /// </summary>
        public void SetLogicActive(bool isActive)
        {
            m_isLogicActive = isActive;
            ApplyActiveState();
        }

        public bool LogicActive
        {
            get { return m_isLogicActive; }
        }

        /// <summary>
        /// The state the display limit asks for (only the nearest objects are shown).
        /// </summary>
        public void SetDisplayActive(bool isActive)
        {
            m_isDisplayActive = isActive;
            ApplyActiveState();
        }

        public bool DisplayActive
        {
            get { return m_isDisplayActive; }
        }
        #endregion

        #region Display priority
        /// <summary>
        /// Caches the distance to the player's viewpoint: the camera the object was created with
        /// (the ship layer camera follows the own ship), or without one the center of the layer.
        /// </summary>
        public void CalcDistanceToSelf()
        {
            if (m_camera != null)
            {
                m_distanceToSelf = Vector3.Distance(m_camera.transform.position, transform.position);
            }
            else
            {
                m_distanceToSelf = transform.localPosition.magnitude;
            }
        }

        public float DistanceToSelf
        {
            get { return m_distanceToSelf; }
        }

        public void AddDisplayPriority(float priority)
        {
            m_displayPriority += priority;
        }

        public void ClearDisplayPriority()
        {
            m_displayPriority = 0;
        }

        public float DisplayPriority
        {
            get { return m_displayPriority; }
        }

        /// <summary>
        /// True when the object's position lies inside the camera's view frustum.
        /// </summary>
        public bool IsObjectVisibleByCamera(Camera camera)
        {
            if (camera == null)
            {
                return false;
            }
            Vector3 viewportPoint = camera.WorldToViewportPoint(transform.position);
            return viewportPoint.z > 0 && viewportPoint.x >= 0 && viewportPoint.x <= 1 && viewportPoint.y >= 0 && viewportPoint.y <= 1;
        }
        #endregion
    }
}

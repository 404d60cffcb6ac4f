using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.ClientSolarSystemNs;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// The controller of one LOD level's object of a space object. The dispatch creates it with
    /// the level object and enters or leaves it as the level changes; the pose of the object is
    /// handed from the leaving level to the entering one.
    /// </summary>
    public class SpaceObjectLODController : PrefabControllerBase, ILODController
    {
        /// <summary>
        /// What a leaving level hands to the entering one.
        /// </summary>
        protected class LODLevelState
        {
            public Vector3 LocalPosition;
            public Quaternion LocalRotation;
        }

        protected ClientSpaceObject m_clientSpaceObject;
        protected IDynamicAssetProvider m_dynamicAssetProvider;
        protected Camera m_camera;
        protected bool m_isInCurrLODLevel;

        protected List<string> m_allocatedAssetNames = new List<string>();

        public virtual void Create(ClientSpaceObject clientObject, IDynamicAssetProvider dynamicAssetProvider, Camera camera = null)
        {
            m_clientSpaceObject = clientObject;
            m_dynamicAssetProvider = dynamicAssetProvider;
            m_camera = camera;
        }

        /// <summary>
        /// Gives back the assets this level allocated.
        /// </summary>
        public virtual void Release()
        {
            if (m_dynamicAssetProvider != null)
            {
                foreach (string assetName in m_allocatedAssetNames)
                {
                    m_dynamicAssetProvider.ReleaseDynamicAsset(assetName);
                }
            }
            m_allocatedAssetNames.Clear();
        }

        public virtual object LeaveLODLevel()
        {
            m_isInCurrLODLevel = false;
            return new LODLevelState
            {
                LocalPosition = transform.localPosition,
                LocalRotation = transform.localRotation
            };
        }

        public virtual void EnterLODLevel(object param)
        {
            m_isInCurrLODLevel = true;
            LODLevelState state = param as LODLevelState;
            if (state != null)
            {
                transform.localPosition = state.LocalPosition;
                transform.localRotation = state.LocalRotation;
            }
        }

        public bool IsInCurrLODLevel()
        {
            return m_isInCurrLODLevel;
        }

        /// <summary>
        /// Takes an asset from the provider given to Create; null for an empty name or an asset
        /// the provider does not hold.
        /// </summary>
        protected T AllocAsset<T>(string assetName) where T : Object
        {
            if (string.IsNullOrEmpty(assetName) || m_dynamicAssetProvider == null)
            {
                return null;
            }
            T asset = m_dynamicAssetProvider.AllocDynamicAsset<T>(assetName);
            if (asset != null)
            {
                m_allocatedAssetNames.Add(assetName);
            }
            return asset;
        }
    }
}

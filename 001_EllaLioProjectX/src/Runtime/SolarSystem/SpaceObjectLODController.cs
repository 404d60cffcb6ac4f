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
    public class SpaceObjectLODController : SpaceObjectAssetControllerBase, ILODController
    {
        /// <summary>
        /// What a leaving level hands to the entering one.
        /// </summary>
        protected class LODLevelState
        {
            public Vector3 LocalPosition;
            public Quaternion LocalRotation;
        }

        protected bool m_isInCurrLODLevel;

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
            ReleaseAllocatedAssets();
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
    }
}

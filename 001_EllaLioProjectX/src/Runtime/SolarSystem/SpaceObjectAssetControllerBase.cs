using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.ClientSolarSystemNs;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A controller that shows a client space object with assets it takes from a dynamic asset
    /// provider, and gives them back when it is released.
    /// </summary>
    public abstract class SpaceObjectAssetControllerBase : PrefabControllerBase
    {
        protected ClientSpaceObject m_clientSpaceObject;
        protected IDynamicAssetProvider m_dynamicAssetProvider;
        protected Camera m_camera;

        /// <summary>
        /// Names of the assets taken through AllocAsset; ReleaseAllocatedAssets gives them back.
        /// </summary>
        protected List<string> m_allocatedAssetNames = new List<string>();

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

        protected void ReleaseAllocatedAssets()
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
    }
}

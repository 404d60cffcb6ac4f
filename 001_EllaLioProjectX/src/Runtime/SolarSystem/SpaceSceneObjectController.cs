/*
 * Builds a generic scene object from the asset path in its client object's 3D configuration. It
 * instantiates that asset under this GameObject, then adjusts renderer sorting order by material,
 * and provides a cached display name and a typed client view.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.ClientSolarSystemNs;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SpaceSceneObjectController : SpaceObjectControllerBase
    {
        public override bool Create(ClientSpaceObject clientObj, IDynamicAssetProvider dynamicAssetProvider, bool initActive = true, Camera camera = null)
        {
            if (!base.Create(clientObj, dynamicAssetProvider, initActive, null))
            {
                // The camera argument is not forwarded; the base always receives null.
                Debug.LogError("SpaceSimpleObjectController.Create failed!");
                return false;
            }
            return true;
        }

        protected override void InitSpaceObjectPrefab()
        {
            // The path comes from Conf3DInfo rather than a dedicated getter, so a null Conf3DInfo
            // would throw here.
            GameObject assetObj = base.AllocAsset<GameObject>(this.ClientSpaceObject.Conf3DInfo.AssetPath);
            if (assetObj != null)
            {
                GameObject asset = UnityEngine.Object.Instantiate<GameObject>(assetObj);
                asset.name = "PrefabRoot";
                asset.transform.SetParent(base.gameObject.transform, false);
                asset.transform.localPosition = Vector3.zero;
                asset.transform.localRotation = Quaternion.identity;
                // Sorting is applied after the prefab is parented and positioned, so it runs on
                // the final instance.
                SpaceObjectUtil.SetRendererSortingOrderByMaterial(asset);
            }
        }

        public override string DisplayNameForUI
        {
            get
            {
                if (this.m_displayNameForUI == null)
                {
                    // Resolved once; a null name becomes an empty string so the lookup runs only
                    // the first time.
                    this.m_displayNameForUI = this.ClientSpaceObject.GetName();
                    if (this.m_displayNameForUI == null)
                    {
                        this.m_displayNameForUI = string.Empty;
                    }
                }
                return this.m_displayNameForUI;
            }
        }

        /// <summary>
        /// This is null if the client object isn't a ClientSpaceSceneObject.
        /// </summary>
        public ClientSpaceSceneObject ClientSpaceObject =>
            (base.m_clientSpaceObject as ClientSpaceSceneObject);
    }
}

/*
 * Builds a star's scene object by instantiating the star asset under this GameObject with its
 * position and rotation reset. It also provides a cached display name and a typed view of the
 * client object.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class StarController : SpaceObjectControllerBase
    {
        public override bool Create(ClientSpaceObject clientObj, IDynamicAssetProvider dynamicAssetProvider, bool initActive = true, Camera camera = null)
        {
            // The camera argument is not forwarded; the base always receives null.
            if (!base.Create(clientObj, dynamicAssetProvider, initActive, null))
            {
                Debug.LogError("StarController.Create failed!");
                return false;
            }
            return true;
        }

        protected override void InitSpaceObjectPrefab()
        {
            // If the allocation returns null, no prefab is attached and no error is logged.
            GameObject assetObj = base.AllocAsset<GameObject>(this.ClientSpaceObject.GetStarResPath());
            if (assetObj != null)
            {
                GameObject prefabRoot = UnityEngine.Object.Instantiate<GameObject>(assetObj);
                prefabRoot.name = "PrefabRoot";
                prefabRoot.transform.SetParent(base.gameObject.transform, false);
                // Position and rotation are reset after parenting, so the star sits at this
                // object's origin.
                prefabRoot.transform.localPosition = Vector3.zero;
                prefabRoot.transform.localRotation = Quaternion.identity;
            }
        }

        public override string DisplayNameForUI
        {
            get
            {
                if (this.m_displayNameForUI == null)
                {
                    // Looked up once; a null name is stored as an empty string so the lookup isn't
                    // repeated.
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
        /// This is null when the stored client object is not a ClientStar.
        /// </summary>
        public ClientStar ClientSpaceObject =>
            (base.m_clientSpaceObject as ClientStar);
    }
}

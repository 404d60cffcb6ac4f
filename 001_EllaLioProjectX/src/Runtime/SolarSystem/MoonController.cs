/*
 * Builds the scene object for a moon by instantiating the moon asset under this GameObject. It
 * also provides a cached display name and a typed view of the base class's client object.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class MoonController : SpaceObjectControllerBase
    {
        public override bool Create(ClientSpaceObject clientObj, IDynamicAssetProvider dynamicAssetProvider, bool initActive = true, Camera camera = null)
        {
            // The camera argument is not forwarded; the base always receives null.
            if (!base.Create(clientObj, dynamicAssetProvider, initActive, null))
            {
                Debug.LogError("MoonController.Create failed!");
                return false;
            }
            return true;
        }

        protected override void InitSpaceObjectPrefab()
        {
            // If the allocation returns null, nothing is instantiated and no error is logged, so
            // the moon has no visible prefab.
            GameObject assetObj = base.AllocAsset<GameObject>(this.ClientSpaceObject.GetMoonResPath());
            if (assetObj != null)
            {
                GameObject prefabRoot = UnityEngine.Object.Instantiate<GameObject>(assetObj);
                prefabRoot.name = "PrefabRoot";
                prefabRoot.transform.SetParent(base.gameObject.transform, false);
                prefabRoot.transform.localPosition = Vector3.zero;
                prefabRoot.transform.localRotation = Quaternion.identity;
            }
        }

        public override string DisplayNameForUI
        {
            get
            {
                // The name is fetched once. A null name is stored as an empty string so later
                // reads skip the lookup.
                if (this.m_displayNameForUI == null)
                {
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
        /// This is null when the stored client object is not a ClientMoon, and the members above
        /// would then throw.
        /// </summary>
        public ClientMoon ClientSpaceObject =>
            (base.m_clientSpaceObject as ClientMoon);
    }
}

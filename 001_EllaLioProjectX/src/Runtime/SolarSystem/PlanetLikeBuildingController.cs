/*
 * Builds a planet-like building's scene object by instantiating its asset, found through the
 * planet resource path, under this GameObject. It plays a hit effect through an Animator found
 * lazily among its children. The flow mirrors PlanetController, except that the prefab's rotation
 * is reset as well.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class PlanetLikeBuildingController : SpaceObjectControllerBase
    {
        /// <summary>
        /// Filled on first use by PlanetLikeBuildEffectAnimator.
        /// </summary>
        protected Animator m_planetLikeBuildEffectAnimator;

        public override bool Create(ClientSpaceObject clientObj, IDynamicAssetProvider dynamicAssetProvider, bool initActive = true, Camera camera = null)
        {
            // The camera argument is not forwarded; the base always receives null.
            if (!base.Create(clientObj, dynamicAssetProvider, initActive, null))
            {
                Debug.LogError("PlanetController.Create failed!");
                return false;
            }
            return true;
        }

        protected override void InitSpaceObjectPrefab()
        {
            // If the allocation returns null, no prefab is created and no error is logged.
            GameObject assetObj = base.AllocAsset<GameObject>(this.ClientSpaceObject.GetPlanetResPath());
            if (assetObj != null)
            {
                GameObject prefabRoot = UnityEngine.Object.Instantiate<GameObject>(assetObj);
                prefabRoot.name = "PrefabRoot";
                prefabRoot.transform.SetParent(base.gameObject.transform, false);
                prefabRoot.transform.localPosition = Vector3.zero;
                // Position and rotation are reset after parenting with worldPositionStays false,
                // so the prefab sits exactly at this object's origin.
                prefabRoot.transform.localRotation = Quaternion.identity;
            }
        }

        public void PlayPlanetLikeBuildingEffect(CelestialEffectType effectType)
        {
            if (this.PlanetLikeBuildEffectAnimator != null)
            {
                CelestialEffectType type = effectType;
                // OnHit is the only type that fires the "Custom1" trigger; other types are
                // ignored.
                if (type == CelestialEffectType.OnHit)
                {
                    this.PlanetLikeBuildEffectAnimator.SetTrigger("Custom1");
                }
            }
        }

        public override string DisplayNameForUI
        {
            get
            {
                if (this.m_displayNameForUI == null)
                {
                    // Resolved once; a null name becomes an empty string so the lookup isn't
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

        public PrefabCelestialOnHitEffectDesc GetPrefabCelestialOnHitEffectDesc() => 
            base.GetComponentInChildren<PrefabCelestialOnHitEffectDesc>();

        /// <summary>
        /// This is null if the client object is of another type.
        /// </summary>
        public ClientPlanetLikeBuilding ClientSpaceObject =>
            (base.m_clientSpaceObject as ClientPlanetLikeBuilding);

        protected Animator PlanetLikeBuildEffectAnimator
        {
            get
            {
                if (this.m_planetLikeBuildEffectAnimator == null)
                {
                    // If the search finds nothing, it is repeated on every access until an
                    // Animator appears.
                    this.m_planetLikeBuildEffectAnimator = base.GetComponentInChildren<Animator>();
                }
                return this.m_planetLikeBuildEffectAnimator;
            }
            private set
            {
            }
        }
    }
}

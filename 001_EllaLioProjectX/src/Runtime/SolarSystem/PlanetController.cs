/*
 * Builds a planet's scene object by instantiating its asset under this GameObject, and plays the
 * planet's hit effect through an Animator found in its children. The Animator is looked up the
 * first time an effect plays, after the prefab has been attached, and then cached.
 */
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime.UI;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class PlanetController : SpaceObjectControllerBase
    {
        /// <summary>
        /// Cached by PlanetEffectAnimator; stays null until a child Animator is found.
        /// </summary>
        protected Animator m_planetEffectAnimator;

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
            // Unlike the moon and star controllers, only the local position is reset, so the
            // prefab keeps its own rotation.
            GameObject assetObj = base.AllocAsset<GameObject>(this.ClientSpaceObject.GetPlanetResPath());
            if (assetObj != null)
            {
                GameObject prefabRoot = UnityEngine.Object.Instantiate<GameObject>(assetObj);
                prefabRoot.name = "PrefabRoot";
                prefabRoot.transform.SetParent(base.gameObject.transform, false);
                prefabRoot.transform.localPosition = Vector3.zero;
            }
        }

        public void PlayPlanetEffect(CelestialEffectType effectType)
        {
            if (this.PlanetEffectAnimator != null)
            {
                CelestialEffectType type = effectType;
                // Only OnHit sets a trigger; any other effect type does nothing.
                if (type == CelestialEffectType.OnHit)
                {
                    this.PlanetEffectAnimator.SetTrigger("Custom1");
                }
            }
        }

        public override string DisplayNameForUI
        {
            get
            {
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
        /// Returns the first matching component on this object or its children, or null if there is
        /// none.
        /// </summary>
        public PrefabCelestialOnHitEffectDesc GetPrefabCelestialOnHitEffectDesc() => 
            base.GetComponentInChildren<PrefabCelestialOnHitEffectDesc>();

        public ClientPlanet ClientSpaceObject =>
            (base.m_clientSpaceObject as ClientPlanet);

        protected Animator PlanetEffectAnimator
        {
            get
            {
                // If no Animator exists yet, the field stays null and the search runs again on the
                // next access.
                if (this.m_planetEffectAnimator == null)
                {
                    this.m_planetEffectAnimator = base.GetComponentInChildren<Animator>();
                }
                return this.m_planetEffectAnimator;
            }
            private set
            {
            }
        }
    }
}

/*
 * Runs a ship's explosion sequence with coroutines. It lazily caches the explosion and ship
 * descriptor components from m_shipBodyRoot and can activate an object after a delay. It spawns
 * random effect prefabs one at a time until m_currLeftDelayPlayCount runs out, and hides the ship
 * body after HideShipModelTime. Where spawned effects appear is left to the overridable
 * GetRandomWorldVectorLocation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipExplosionEffectController : PrefabControllerBase,
                                    IShipExplosionEffectController
    {
        protected int m_currLeftDelayPlayCount;

        protected PrefabShipExplosionEffectDesc m_prefabShipExplosionDesc;
        protected PrefabShipDesc m_prefabShipDesc;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_shipBodyRoot;

        public void StartShipExplosionEffect()
        {
        }

        /// <summary>
        /// Looks up the component once and caches it; while m_shipBodyRoot is unset it stays null
        /// and retries on the next call.
        /// </summary>
        protected virtual PrefabShipExplosionEffectDesc GetPrefabShipExplosionEffectDesc()
        {
            if (m_prefabShipExplosionDesc == null && m_shipBodyRoot != null)
            {
                m_prefabShipExplosionDesc = m_shipBodyRoot.GetComponent<PrefabShipExplosionEffectDesc>();
            }

            return m_prefabShipExplosionDesc;
        }

        protected virtual PrefabShipDesc GetPrefabShipDesc()
        {
            if (m_prefabShipDesc == null && m_shipBodyRoot != null)
            {
                m_prefabShipDesc = m_shipBodyRoot.GetComponent<PrefabShipDesc>();
            }
            return m_prefabShipDesc;
        }

        protected IEnumerator DelayPlayEffectObject(GameObject effectObject, float delayTime)
        {
            yield return new WaitForSeconds(delayTime);

            if (effectObject != null)
            {
                effectObject.SetActive(true);
            }
        }

        /// <summary>
        /// Reads the cached descriptor fields directly, so the getters must have run first. Each
        /// run spends one count and places a random prefab under m_deathEffect at a world position.
        /// It destroys that prefab after 2 s, waits a random delay between MinDelayTime and
        /// MaxDelayTime, then starts itself again as a new coroutine.
        /// </summary>
        protected IEnumerator DelayPlayEffectAsset()
        {
            if (m_prefabShipExplosionDesc == null || m_prefabShipExplosionDesc.DelayPlayEffectAssetList.Count <= 0 ||
                m_currLeftDelayPlayCount <= 0)
            {
                yield return null;
                yield break;
            }

            m_currLeftDelayPlayCount--;

            GameObject assetGo = m_prefabShipExplosionDesc.DelayPlayEffectAssetList[UnityEngine.Random.Range(0, m_prefabShipExplosionDesc.DelayPlayEffectAssetList.Count)];
            GameObject effectGo = GameObject.Instantiate(assetGo);
            effectGo.transform.SetParent(m_prefabShipDesc.m_deathEffect.transform, false);
            effectGo.transform.position = GetRandomWorldVectorLocation();
            effectGo.SetActive(true);
            UnityEngine.Object.Destroy(effectGo, 2f);

            yield return new WaitForSeconds(UnityEngine.Random.Range(m_prefabShipExplosionDesc.MinDelayTime, m_prefabShipExplosionDesc.MaxDelayTime));
            StartCoroutine(DelayPlayEffectAsset());
        }

        protected IEnumerator HideShip()
        {
            // Uses the cached explosion descriptor field, so it must be set before this coroutine
            // starts.
            yield return new WaitForSeconds(m_prefabShipExplosionDesc.HideShipModelTime);

            var desc = GetPrefabShipDesc();
            if (desc)
            {
                if (desc.m_shipBody)
                {
                    desc.m_shipBody.SetActive(false);
                }
            }
        }

        protected virtual Vector3 GetRandomWorldVectorLocation()
        {
            // The base placement puts every spawned effect at world origin; subclasses override
            // it.
            return Vector3.zero;
        }
    }
}

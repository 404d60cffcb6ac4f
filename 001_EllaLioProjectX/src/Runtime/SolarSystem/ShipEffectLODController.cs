/*
 * Shared base for the per-level ship effect controllers. The shown subclasses only set m_LODLevel
 * in their constructors, and SetVisible switches the ship's effect roots on or off. The
 * PrefabShipDesc that holds those roots is fetched from m_shipBodyRoot on first use and then
 * cached.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipEffectLODController : PrefabControllerBase
    {
        /// <summary>
        /// Subclass constructors write this field directly, because the LODLevel setter is private.
        /// </summary>
        protected int m_LODLevel;
        protected PrefabShipDesc m_prefabShipDesc = null;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_shipBodyRoot;

        /// <summary>
        /// All three roots get the same state, and any root that is null is skipped. With no
        /// PrefabShipDesc the call does nothing.
        /// </summary>
        public void SetVisible(bool isVisible)
        {
            PrefabShipDesc shipDesc = this.GetPrefabShipDesc();
            if (shipDesc == null)
            {
                return;
            }
            if (shipDesc.m_noScaleEffectRoot != null)
            {
                shipDesc.m_noScaleEffectRoot.SetActive(isVisible);
            }
            if (shipDesc.m_scaleEffectRoot != null)
            {
                shipDesc.m_scaleEffectRoot.SetActive(isVisible);
            }
            if (shipDesc.m_customUniformScaleEffectRoot != null)
            {
                shipDesc.m_customUniformScaleEffectRoot.SetActive(isVisible);
            }
        }

        protected PrefabShipDesc GetPrefabShipDesc()
        {
            // A lookup runs only while the cache is null. A null result is not stored, so a later
            // call tries again. Unity's overloaded == also treats a destroyed component as null.
            if (this.m_prefabShipDesc == null && this.m_shipBodyRoot != null)
            {
                this.m_prefabShipDesc = this.m_shipBodyRoot.GetComponent<PrefabShipDesc>();
            }
            return this.m_prefabShipDesc;
        }

        public int LODLevel
        {
            get
            {
                return this.m_LODLevel;
            }
            private set
            {
                this.m_LODLevel = value;
            }
        }
    }
}

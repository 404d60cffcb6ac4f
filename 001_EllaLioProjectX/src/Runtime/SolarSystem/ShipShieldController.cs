/*
 * Drives a ship's shield visuals through the shield object referenced by the PrefabShipDesc found
 * on m_shipBodyRoot. The shield's animator, material and mesh filter are looked up lazily and
 * cached on the first successful lookup. Each getter returns null while the description or shield
 * object is absent, so callers must null-check. Hits are spread over five rotating slots:
 * GetCurrOnHitNumber picks the slot, and the two name-mapping methods turn it into matching
 * material and animator parameter names for subclasses such as the LOD0 controller. Bullet misses
 * are placed through SpaceObjectUtil using m_shipRadius, which stays 1 unless SetShipRadius is
 * called first.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipShieldController : PrefabControllerBase
    {
        [AutoBind("./")]
        public GameObject m_shipBodyRoot;

        protected PrefabShipDesc m_prefabShipDesc = null;
        protected Animator m_shipShieldAnimator = null;
        protected Material m_shipShieldMaterial = null;
        protected MeshFilter m_shipShieldMeshFilter = null;

        /// <summary>
        /// Filled only inside GetShipShieldMeshFilter, so these stay null until that getter has
        /// found a mesh filter; code reading them must call it first.
        /// </summary>
        protected Vector3[] m_shipShieldMeshVertices = null;
        protected Vector3[] m_shipShieldMeshNormals = null;

        /// <summary>
        /// Last slot handed out by GetCurrOnHitNumber, kept within 0 to OnHitCount - 1.
        /// </summary>
        protected int m_currOnHitNumber = 0;
        protected float m_shipRadius = 1.0f;//当前船的半径

        protected const int OnHitCount = 5;//最大受击叠加值

        public virtual void GetLocalHitPoint(Vector3 worldBulletLocation,
                                             Vector3 localAimPoint,
                                             bool isHit,
                                             out Vector3 localHitPoint,
                                             out Vector3 localHitPointNormal)
        {
            localHitPoint = Vector3.zero;
            localHitPointNormal = Vector3.zero;

            // The base version computes a point only for misses; for a hit both outputs stay zero,
            // and localAimPoint is not used.
            if (!isHit)
            {
                // The miss point is computed against 1.2 times the stored radius, so SetShipRadius
                // changes the result.
                localHitPoint = SpaceObjectUtil.GetLocalHitPointWhenBulletHitMiss(worldBulletLocation, transform, m_shipRadius * 1.2f);
                localHitPointNormal = Vector3.up;
            }
        }


        /// <summary>
        /// Does nothing here; the LOD0 controller overrides it to show hit effects.
        /// </summary>
        public virtual void OnBulletHit(Vector3 worldHitPoint)
        {
        }

        //显示护盾恢复特效
        public virtual void StartShieldRecoverEffect()
        {
            var tShieldAnimator = GetShipShieldAnimator();
            if (tShieldAnimator != null)
            {
                tShieldAnimator.SetBool("Restore", true);
            }
        }

        //停止护盾恢复特效
        public virtual void StopShieldRecoverEffect()
        {
            var tShieldAnimator = GetShipShieldAnimator();
            if (tShieldAnimator != null)
            {
                tShieldAnimator.SetBool("Restore", false);
            }
        }

        /// <summary>
        /// Unlike Restore, this class has no method that sets ResistUp or ResistDown back to false.
        /// </summary>
        public virtual void StartShieldResistUpEffect()
        {
            var tShieldAnimator = GetShipShieldAnimator();
            if (tShieldAnimator != null)
            {
                tShieldAnimator.SetBool("ResistUp", true);
            }
        }

        public virtual void StartShieldResistDownEffect()
        {
            var tShieldAnimator = GetShipShieldAnimator();
            if (tShieldAnimator != null)
            {
                tShieldAnimator.SetBool("ResistDown", true);
            }
        }

        public void SetShipRadius(float shipRadius)
        {
            m_shipRadius = shipRadius;
        }

        public void SetVisible(bool isVisible)
        {
            // Does nothing when the description or its shield object is missing.
            var tPrefabShipDesc = GetPrefabShipDesc();
            if (tPrefabShipDesc == null)
                return;

            if (tPrefabShipDesc.m_shipShield != null)
            {
                tPrefabShipDesc.m_shipShield.SetActive(isVisible);
            }
        }
        protected PrefabShipDesc GetPrefabShipDesc()
        {
            // Retries GetComponent on every call while no description has been found, and keeps
            // the first one found.
            if (m_prefabShipDesc == null && m_shipBodyRoot != null)
            {
                m_prefabShipDesc = m_shipBodyRoot.GetComponent<PrefabShipDesc>();
            }

            return m_prefabShipDesc;
        }

        protected Animator GetShipShieldAnimator()
        {
            if (m_shipShieldAnimator != null)
                return m_shipShieldAnimator;

            var tPrefabShipDesc = GetPrefabShipDesc();
            if (tPrefabShipDesc == null)
                return null;
            if (tPrefabShipDesc.m_shipShield == null)
                return null;

            // Passing true also finds an Animator on inactive children, so the lookup works while
            // SetVisible(false) has the shield hidden.
            m_shipShieldAnimator = tPrefabShipDesc.m_shipShield.GetComponentInChildren<Animator>(true);

            return m_shipShieldAnimator;
        }

        protected Material GetShipShieldMaterial()
        {
            if (m_shipShieldMaterial != null)
                return m_shipShieldMaterial;

            var tPrefabShipDesc = GetPrefabShipDesc();
            if (tPrefabShipDesc == null)
                return null;
            if (tPrefabShipDesc.m_shipShield == null)
                return null;

            var tShieldMeshRenderer = tPrefabShipDesc.m_shipShield.GetComponentInChildren<MeshRenderer>(true);
            m_shipShieldMaterial = tShieldMeshRenderer.material;

            return m_shipShieldMaterial;
        }

        protected MeshFilter GetShipShieldMeshFilter()
        {
            if (m_shipShieldMeshFilter != null)
                return m_shipShieldMeshFilter;

            var tPrefabShipDesc = GetPrefabShipDesc();
            if (tPrefabShipDesc == null)
                return null;
            if (tPrefabShipDesc.m_shipShield == null)
                return null;

            m_shipShieldMeshFilter = tPrefabShipDesc.m_shipShield.GetComponentInChildren<MeshFilter>(true);

            // The vertices and normals are cached together with the filter, because later calls
            // return early and would never fill them.
            m_shipShieldMeshVertices = m_shipShieldMeshFilter.mesh.vertices;
            m_shipShieldMeshNormals = m_shipShieldMeshFilter.mesh.normals;

            return m_shipShieldMeshFilter;
        }

        protected int GetCurrOnHitNumber()
        {
            // The increment comes before the wrap, so a fresh controller returns 1, 2, 3, 4, 0, 1,
            // and so on; the sixth hit reuses the first hit's slot.
            m_currOnHitNumber++;
            if (m_currOnHitNumber == OnHitCount)
            {
                m_currOnHitNumber = 0;
            }
            return m_currOnHitNumber;
        }

        protected string GetOnHitNumberParamNameForMaterial(int onHitNumber)
        {
            // Maps slots 0 to 4 onto five distinct parameter names; any other value falls back to
            // the first slot's name.
            switch(onHitNumber)
            {
                case 0:
                    return "_HitPosition1";
                case 1:
                    return "_HitPosition2";
                case 2:
                    return "_HitPosition3";
                case 3:
                    return "_HitPosition4";
                case 4:
                    return "_HitPosition5";
                default:
                    return "_HitPosition1";
            }
        }

        protected string GetOnHitNumberParamNameForAnimator(int onHitNumber)
        {
            // Uses the same slot numbering as the material names, so both effects of one hit share
            // an index.
            switch (onHitNumber)
            {
                case 0:
                    return "Hit1";
                case 1:
                    return "Hit2";
                case 2:
                    return "Hit3";
                case 3:
                    return "Hit4";
                case 4:
                    return "Hit5";
                default:
                    return "Hit1";
            }
        }
    }
}

/*
 * Full-detail shield variant. On a hit it picks a random shield vertex on the side facing the
 * bullet and reports it in this object's local space. On a bullet hit it writes the hit into the
 * next of five rotating material and animator slots. Misses use the same calculation as the base
 * class.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipShieldLOD0Controller : ShipShieldController
    {
        public override void GetLocalHitPoint(Vector3 worldBulletLocation,
                                              Vector3 localAimPoint,
                                              bool isHit,
                                              out Vector3 localHitPoint,
                                              out Vector3 localHitPointNormal)
        {
            localHitPoint = Vector3.zero;
            localHitPointNormal = Vector3.zero;

            if (isHit)
            {
                // Calling the getter first also fills the cached vertex and normal arrays indexed
                // below.
                var tMeshFilter = GetShipShieldMeshFilter();
                if (tMeshFilter == null)
                    return;

                var tMesh = tMeshFilter.mesh;
                if (tMesh == null)
                    return;

                var tCandidateVertexIndices = new System.Collections.Generic.List<int>();

                // The bullet position in this object's local space; normalizing it gives the
                // direction from the local origin toward the bullet.
                var tWorldHitPoint = gameObject.transform.InverseTransformPoint(worldBulletLocation);
                var tWorldHitPointNormal = tWorldHitPoint.normalized;

                for (var i = 0; i < tMesh.vertexCount; ++i)
                {
                    float v = Vector3.Dot(tWorldHitPointNormal, m_shipShieldMeshNormals[i]);
                    // A non-negative dot product keeps vertices whose normals face the bullet's
                    // side; for a bullet straight above a sphere-like shield, the upper half of
                    // the vertices is kept.
                    if (v >= 0)
                    {
                        tCandidateVertexIndices.Add(i);
                    }
                }

                var localHitPos = m_shipShieldMeshVertices[tCandidateVertexIndices[Random.Range(0, tCandidateVertexIndices.Count)]];
                // The vertex goes from mesh space to world space through the filter's transform,
                // then into this object's space, because the two transforms may differ.
                var worldHitPos = tMeshFilter.transform.TransformPoint(localHitPos);

                localHitPoint = this.transform.InverseTransformPoint(worldHitPos);
                localHitPointNormal = Vector3.up;
            }
            else
            {
                localHitPoint = SpaceObjectUtil.GetLocalHitPointWhenBulletHitMiss(worldBulletLocation, transform, m_shipRadius * 1.2f);
                localHitPointNormal = Vector3.up;
            }
        }

        public override void OnBulletHit(Vector3 worldHitPoint)
        {
            var tShieldMaterial = GetShipShieldMaterial();
            var tShieldAnimator = GetShipShieldAnimator();
            // Taking a slot advances the counter even when neither the material nor the animator
            // exists.
            var tOnHitNumber = GetCurrOnHitNumber();

            if (tShieldMaterial != null)
            {
                var tParamName = GetOnHitNumberParamNameForMaterial(tOnHitNumber);
                // The w component is zero; only the world position is passed to the shader.
                tShieldMaterial.SetVector(tParamName, new Vector4(worldHitPoint.x, worldHitPoint.y, worldHitPoint.z, 0.0f));
            }
            if (tShieldAnimator != null)
            {
                var tParamName = GetOnHitNumberParamNameForAnimator(tOnHitNumber);
                tShieldAnimator.SetBool(tParamName, true);
            }
        }
    }
}

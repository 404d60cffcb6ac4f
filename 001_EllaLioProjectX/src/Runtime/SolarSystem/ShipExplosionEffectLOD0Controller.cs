/*
 * Places explosion effects on a random vertex of the first MeshFilter under the ship's rough grid,
 * inactive children included, converted to world space; falls back to world origin when either is
 * missing.
 */
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipExplosionEffectLOD0Controller : ShipExplosionEffectController
    {
        protected override Vector3 GetRandomWorldVectorLocation()
        {
            if (m_prefabShipDesc.m_shipRoughGrid == null)
            {
                return Vector3.zero;
            }

            var roughGridMFTran = m_prefabShipDesc.m_shipRoughGrid.GetComponentInChildren<MeshFilter>(true);
            if (roughGridMFTran == null)
            {
                return Vector3.zero;
            }

            return roughGridMFTran.transform.TransformPoint(roughGridMFTran.mesh.vertices[UnityEngine.Random.Range(0, roughGridMFTran.mesh.vertexCount)]);
        }
    }
}

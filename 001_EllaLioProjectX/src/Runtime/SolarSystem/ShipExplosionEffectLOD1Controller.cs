/*
 * Picks a random world-space point inside the box collider under the ship's rough grid, as the
 * LOD1 explosion location.
 */
using EllaLio.ZendaNex.Runtime;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipExplosionEffectLOD1Controller : ShipExplosionEffectController
    {
        /// <summary>
        /// 获取一个随机坐标
        /// </summary>
        protected override Vector3 GetRandomWorldVectorLocation()
        {
            // Without a rough grid, or without a box collider under it, the location falls back to
            // the world origin.
            if(m_prefabShipDesc.m_shipRoughGrid == null)
            {
                return Vector3.zero;
            }
            BoxCollider boxCollider = m_prefabShipDesc.m_shipRoughGrid.GetComponentInChildren<BoxCollider>();
            if(boxCollider == null)
            {
                return Vector3.zero;
            }
            // Half extents, so each axis covers the whole box around its centre; size (4,2,6)
            // gives x in [-2,2], y in [-1,1] and z in [-3,3].
            Vector3 size = boxCollider.size * 0.5f;
            Vector3 v = new Vector3();
            v.x = UnityEngine.Random.Range(-size.x, size.x);
            v.y = UnityEngine.Random.Range(-size.y, size.y);
            v.z = UnityEngine.Random.Range(-size.z, size.z);

            // The offset is taken from the collider's local center, then TransformPoint applies
            // the collider's position, rotation and scale.
            return boxCollider.transform.TransformPoint(boxCollider.center + v);
        }
    }
}

/*
 * Serves the detailed (LOD 0) form of a ship. It reads the PrefabShipDesc on the ship body root,
 * maps weapon slot indices to the GameObjects where weapons are mounted, supplies weapon scale
 * values, and works out where bullets strike in the ship's local space. Most methods start with
 * GetPrefabShipDesc, which caches the description in m_prefabShipDesc. Without it, slot lookups
 * fall back to the ship's own GameObject and scales fall back to 1. Hit points come from a random
 * vertex of the rough-grid mesh that faces the bullet. Penetration comes from two opposite
 * raycasts against the rough grid's MeshCollider. Weapon and super weapon controls are built with
 * LOD index 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Runtime.SolarSystem.Weapon;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SpaceShipLOD0Controller : SpaceShipLODController
    {
        /// <summary>
        /// The rough-grid mesh is read on the first hit query and kept afterward; while it is null,
        /// the vertex and normal arrays below are unset too.
        /// </summary>
        protected Mesh m_toughGridMesh;
        /// <summary>
        /// Vertex positions and normals are parallel by index: entry i of each array describes the
        /// same vertex.
        /// </summary>
        protected Vector3[] m_toughGridVectors;
        protected Vector3[] m_toughGridNormals;

        /// <summary>
        /// Returns a local point on the ship where a bullet lands. Without a description, rough
        /// grid or MeshFilter (searched in children, inactive ones included), it returns the
        /// origin. On a hit it picks a random rough-grid vertex; on a miss SpaceObjectUtil derives
        /// the point from the bullet position and m_shipRadius. The normal output is Vector3.up on
        /// every path.
        /// </summary>
        public override void GetLocalHitPoint(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit, out Vector3 localHitPoint, out Vector3 localHitPointNormal)
        {
            var prefabShipDesc = GetPrefabShipDesc();
            if (prefabShipDesc == null || prefabShipDesc.m_shipRoughGrid == null)
            {
                localHitPoint = Vector3.zero;
                localHitPointNormal = Vector3.up;
                return;
            }

            var component = prefabShipDesc.m_shipRoughGrid.GetComponentInChildren<MeshFilter>(true);
            if (component == null)
            {
                localHitPoint = Vector3.zero;
                localHitPointNormal = Vector3.up;
                return;
            }

            // calc and cache the vertices
            if (m_toughGridMesh == null)
            {
                // Reading .sharedMesh avoids creating a mesh instance for this renderer, and
                // vertices and normals each return a copy. Caching the arrays avoids copying them
                // again on every shot.
                m_toughGridMesh = component.sharedMesh;
                m_toughGridVectors = m_toughGridMesh.vertices;
                m_toughGridNormals = m_toughGridMesh.normals;
            }
            
            if (isHit)
            {
                var vertIndices = new List<int>();
                // The bullet position is moved into ship space so that its direction from the
                // ship's origin can be compared against the cached normals.
                var localBulletLocation = gameObject.transform.InverseTransformPoint(worldBulletLocation);
                var localBulletDir = localBulletLocation.normalized;
                for (int i = 0; i < m_toughGridMesh.vertexCount; ++i)
                {
                    // A non-negative dot product keeps vertices whose normal faces the bullet's
                    // side, including those at right angles. Example: with the bullet at local +Z,
                    // a normal of (0,0,1) gives 1 and is kept, while (0,0,-1) gives -1 and is
                    // dropped.
                    if (Vector3.Dot(localBulletDir, m_toughGridNormals[i]) >= 0)
                    {
                        vertIndices.Add(i);
                    }
                }
                // The integer overload of Random.Range excludes its upper bound, so each candidate
                // from index 0 to Count-1 is equally likely.
                localHitPoint = m_toughGridVectors[vertIndices[UnityEngine.Random.Range(0, vertIndices.Count)]];
                localHitPointNormal = Vector3.up;
            }
            else
            {
                localHitPoint = SpaceObjectUtil.GetLocalHitPointWhenBulletHitMiss(worldBulletLocation, transform, m_shipRadius);
                localHitPointNormal = Vector3.up;
            }
        }

        /// <summary>
        /// Finds where a hitting bullet enters and leaves the ship, both in local space, using the
        /// MeshCollider on the rough grid object itself, not its children. Outputs are preset to
        /// the origin with an up normal so that every early return leaves them defined. The method
        /// returns true only when both raycasts hit. On a miss only localHitPoint is filled, from
        /// SpaceObjectUtil, and the result is false.
        /// </summary>
        public override bool GetLocalHitPointAfterPenetration(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit, out Vector3 localHitPoint, out Vector3 localHitPointNormal, out Vector3 localHitPointAfterPenetration, out Vector3 localHitPointNormalAfterPenetration)
        {
            localHitPoint = Vector3.zero;
            localHitPointNormal = Vector3.up;
            localHitPointAfterPenetration = localHitPoint;
            localHitPointNormalAfterPenetration = localHitPointNormal;
            var prefabShipDesc = GetPrefabShipDesc();
            if (prefabShipDesc == null || prefabShipDesc.m_shipRoughGrid == null)
            {
                return false;
            }
            MeshCollider meshCollider = prefabShipDesc.m_shipRoughGrid.GetComponent<MeshCollider>();
            if (meshCollider == null)
            {
                Debug.LogError("SelfSpaceShipLOD0Controller.GetLocalHitPointAfterPenetration failed, ship meshCollider can not be found!");
                return false;
            }
            if (isHit)
            {
                // The rays run along the line from the bullet to the ship's position, so the entry
                // point lies on the surface facing the bullet.
                Vector3 direction = gameObject.transform.position - worldBulletLocation;
                Vector3 normalize = direction.normalized;
                Vector3 worldOri = gameObject.transform.position + (-normalize) * 200; //using a world point outside the ship to test
                Ray ray = new Ray(worldOri, normalize);
                RaycastHit raycastHit = new RaycastHit();
                // Starting 200 units back with a 400-unit limit lets the ray reach 200 units past
                // the ship's position, so the collider must lie within that reach to be hit.
                if (!meshCollider.Raycast(ray, out raycastHit, 400))
                {
                    return false;
                }
                localHitPoint = gameObject.transform.InverseTransformPoint(raycastHit.point);
                // InverseTransformDirection ignores position, so the normal stays a pure direction
                // in ship space.
                localHitPointNormal = gameObject.transform.InverseTransformDirection(raycastHit.normal);
                // The second ray starts 200 units beyond the ship and points back toward the
                // bullet, so its first hit is the far surface, where the bullet exits.
                worldOri = gameObject.transform.position + normalize * 200;
                Ray rayBack = new Ray(worldOri, -normalize);
                RaycastHit raycastHitBack = new RaycastHit();
                if (!meshCollider.Raycast(rayBack, out raycastHitBack, 400))
                {
                    return false;
                }
                localHitPointAfterPenetration = gameObject.transform.InverseTransformPoint(raycastHitBack.point);
                localHitPointNormalAfterPenetration = gameObject.transform.InverseTransformDirection(raycastHitBack.normal);
                return true;
            }
            else
            {
                localHitPoint = SpaceObjectUtil.GetLocalHitPointWhenBulletHitMiss(worldBulletLocation, transform, m_shipRadius);
                return false;
            }
        }

        /// <summary>
        /// Returns the SkinnedMeshRenderer on the ship body object itself, or null when there is no
        /// description or no body.
        /// </summary>
        public override SkinnedMeshRenderer GetOwnerSkinMeshRender()
        {
            PrefabShipDesc prefabShipDesc = GetPrefabShipDesc();
            if(prefabShipDesc != null && prefabShipDesc.m_shipBody != null)
            {
                return prefabShipDesc.m_shipBody.GetComponent<SkinnedMeshRenderer>();
            }
            return null;
        }

        /// <summary>
        /// Maps a logic weapon group and slot to the GameObjects where that weapon is mounted. Slot
        /// indices past the end wrap by modulo: with 3 slots, slotIndex 5 uses slot 2. Only
        /// in-range slots set isCreateVisibleObject to true. Null entries are skipped with a
        /// warning, so the list can be shorter than RealSlots, or even empty. A missing
        /// description, an out-of-range group or a group without slots yields only this ship's
        /// GameObject.
        /// </summary>
        public override List<GameObject> GetRealSlotsByLogicWeaponSlotIndex(int groupIndex, int slotIndex, out bool isCreateVisibleObject)
        {
            isCreateVisibleObject = false;
            List<GameObject> result = new List<GameObject>();
            PrefabShipDesc prefabShipDesc = GetPrefabShipDesc();
            if (prefabShipDesc != null && prefabShipDesc.LogicWeaponGroupList != null && groupIndex < prefabShipDesc.LogicWeaponGroupList.Count)
            {
                var logicWeaponGroupDesc = prefabShipDesc.LogicWeaponGroupList[groupIndex];
                if(logicWeaponGroupDesc != null && logicWeaponGroupDesc.LogicWeaponSlots != null && logicWeaponGroupDesc.LogicWeaponSlots.Count > 0)
                {
                    List<GameObject> realSlots = null;
                    if (slotIndex < logicWeaponGroupDesc.LogicWeaponSlots.Count)
                    {
                        realSlots = logicWeaponGroupDesc.LogicWeaponSlots[slotIndex].RealSlots;
                        isCreateVisibleObject = true;
                    }
                    else
                    {
                        var index = slotIndex % logicWeaponGroupDesc.LogicWeaponSlots.Count;
                        realSlots = logicWeaponGroupDesc.LogicWeaponSlots[index].RealSlots;
                        isCreateVisibleObject = false;
                    }
                    foreach (var item in realSlots)
                    {
                        if(item != null)
                            result.Add(item);
                        else
                            Debug.LogWarning("Weapon Slot is null!!!!");
                    }
                    return result;
                }
            }

            result.Add(gameObject);
            return result;
        }

        /// <summary>
        /// Hands back the slot's own RealSlots list object rather than a copy, so a caller that
        /// changes it changes the prefab description. Unlike the logic lookup, null entries are not
        /// filtered and indices do not wrap. Otherwise the ship's GameObject is the single mount
        /// point.
        /// </summary>
        public override List<GameObject> GetRealSlotsBySuperWeaponSlotIndex(int slotIndex)
        {
            List<GameObject> result = new List<GameObject>();
            PrefabShipDesc prefabShipDesc = GetPrefabShipDesc();
            if (prefabShipDesc != null && prefabShipDesc.SuperWeaponSlotList != null && slotIndex < prefabShipDesc.SuperWeaponSlotList.Count)
            {
                result = prefabShipDesc.SuperWeaponSlotList[slotIndex].RealSlots;
            }
            else
            {
                result.Add(gameObject);
            }
            return result;
        }

        /// <summary>
        /// Applies the same rules as the super weapon lookup, but to the normal weapon slot list.
        /// </summary>
        public override List<GameObject> GetRealSlotsByNormalWeaponSlotIndex(int slotIndex)
        {
            List<GameObject> result = new List<GameObject>();
            PrefabShipDesc prefabShipDesc = GetPrefabShipDesc();
            if (prefabShipDesc != null && prefabShipDesc.NormalWeaponSlotList != null && slotIndex < prefabShipDesc.NormalWeaponSlotList.Count)
            {
                result = prefabShipDesc.NormalWeaponSlotList[slotIndex].RealSlots;
            }
            else
            {
                result.Add(gameObject);
            }
            return result;
        }

        /// <summary>
        /// Uses 1 as the neutral fallback when no description exists; the two scale getters below
        /// fall back the same way.
        /// </summary>
        public override float GetShipWeaponScale()
        {
            PrefabShipDesc prefabShipDesc = GetPrefabShipDesc();
            if(prefabShipDesc != null)
            {
                return prefabShipDesc.m_shipWeaponScale;
            }
            return 1;
        }

        public override float GetShipWeaponEffectScale()
        {
            PrefabShipDesc prefabShipDesc = GetPrefabShipDesc();
            if (prefabShipDesc != null)
            {
                return prefabShipDesc.m_shipWeaponEffectScale;
            }
            return 1;
        }

        public override float GetSuperWeaponScale()
        {
            PrefabShipDesc prefabShipDesc = GetPrefabShipDesc();
            if (prefabShipDesc != null)
            {
                return prefabShipDesc.m_shipSuperWeaponScale;
            }
            return 1;
        }

        /// <summary>
        /// Reads the component straight from m_shipBodyRoot on each call, without the caching or
        /// null check used by GetPrefabShipDesc; the normal weapon getter below does the same.
        /// </summary>
        public override PrefabSuperWeaponDesc GetPrefabSuperWeaponDesc()
        {
            return m_shipBodyRoot.GetComponent<PrefabSuperWeaponDesc>();
        }

        public override PrefabNormalWeaponDesc GetPrefabNormalWeaponDesc()
        {
            return m_shipBodyRoot.GetComponent<PrefabNormalWeaponDesc>();
        }

        /// <summary>
        /// Runs the base setup first, then builds the weapon group controls from the client ship's
        /// construct info for LOD index 0.
        /// </summary>
        protected override void InitShipWeaponController()
        {
            base.InitShipWeaponController();

            var weaponGroupInfo = GetWeaponGroupConstructInfoListFromClientShipObject(0);
            m_shipWeaponCtrl.CreateShipWeaponGroupControl(weaponGroupInfo, this);
        }

        /// <summary>
        /// Builds the super weapon group control from LOD 0 construct info; no base call is made
        /// here.
        /// </summary>
        protected override void InitShipSuperWeaponController()
        {
            var slotGroupInfo = GetSuperWeaponGroupConstructInfoFromClientShipObject(0);
            m_shipSuperWeaponCtrl.CreateShipSuperWeaponGroupControl(slotGroupInfo, this);
        }

        /// <summary>
        /// Hands this controller's camera to the engine effect controller.
        /// </summary>
        protected override void InitShipEngineEffectController()
        {
            m_engineEffectCtrl.SetCamera(m_camera);
        }

        /// <summary>
        /// Looks the description up on m_shipBodyRoot only while the cached field is null, so a
        /// found component is reused by later calls. While none is found, every call logs a warning
        /// naming the ship's art resource and LOD 0.
        /// </summary>
        public override PrefabShipDesc GetPrefabShipDesc()
        {
            if (m_prefabShipDesc == null && m_shipBodyRoot != null)
            {
                m_prefabShipDesc = m_shipBodyRoot.GetComponent<PrefabShipDesc>();
            }

            if (m_prefabShipDesc == null)
            {
                Debug.LogWarning(string.Format("GetPrefabShipDesc error: ship {0} has not prefabShipDesc in LOD{1}", ((ClientSpaceShip)m_clientSpaceObject).GetShipConfInfo().ArtResource, 0));
            }

            return m_prefabShipDesc;
        }
    }
}

/*
 * Serves the LOD 1 form of a ship. It uses the same description-driven slot and scale lookups as
 * the detailed form, but simulates hits against the rough grid's BoxCollider instead of a mesh.
 * GetPrefabShipDesc caches the PrefabShipDesc from m_shipBodyRoot, and without it most methods
 * fall back to this ship's GameObject or a scale of 1. GetLocalHitPoint picks a random point in
 * the box; when x and y fall in the central band, GetRandomValueFromBase biases the point toward
 * the two z faces. Penetration uses two opposite raycasts against the box, and weapon controls are
 * built with LOD index 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Runtime.SolarSystem.Weapon;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SpaceShipLOD1Controller : SpaceShipLODController
    {
        /// <summary>
        /// Scratch buffer for the two candidates in GetRandomValueFromBase. It is reused across
        /// calls instead of allocating a new array each time, and holds only the last pair drawn.
        /// </summary>
        protected float[] m_randValues = new float[2];

        /// <summary>
        /// Returns the SkinnedMeshRenderer on the ship body object, or null when there is no
        /// description or no body.
        /// </summary>
        public override SkinnedMeshRenderer GetOwnerSkinMeshRender()
        {
            PrefabShipDesc prefabShipDesc = GetPrefabShipDesc();
            if (prefabShipDesc != null && prefabShipDesc.m_shipBody != null)
            {
                return prefabShipDesc.m_shipBody.GetComponent<SkinnedMeshRenderer>();
            }
            return null;
        }

        /// <summary>
        /// Uses the same slot mapping as the LOD 0 version, including modulo wrap for slot indices
        /// past the end (with 4 slots, slotIndex 6 reads slot 2). Here, though,
        /// isCreateVisibleObject is false on every path. Null entries are dropped with a warning.
        /// With no usable description or group, the ship's own GameObject is the only result.
        /// </summary>
        public override List<GameObject> GetRealSlotsByLogicWeaponSlotIndex(int groupIndex, int slotIndex, out bool isCreateVisibleObject)
        {
            isCreateVisibleObject = false;
            List<GameObject> result = new List<GameObject>();
            PrefabShipDesc prefabShipDesc = GetPrefabShipDesc();
            if (prefabShipDesc != null && prefabShipDesc.LogicWeaponGroupList != null && groupIndex < prefabShipDesc.LogicWeaponGroupList.Count)
            {
                var logicWeaponGroupDesc = prefabShipDesc.LogicWeaponGroupList[groupIndex];
                if (logicWeaponGroupDesc != null && logicWeaponGroupDesc.LogicWeaponSlots != null && logicWeaponGroupDesc.LogicWeaponSlots.Count > 0)
                {
                    List<GameObject> realSlots = null;
                    if (slotIndex < logicWeaponGroupDesc.LogicWeaponSlots.Count)
                    {
                        realSlots = logicWeaponGroupDesc.LogicWeaponSlots[slotIndex].RealSlots;
                        isCreateVisibleObject = false;
                    }
                    else
                    {
                        var index = slotIndex % logicWeaponGroupDesc.LogicWeaponSlots.Count;
                        realSlots = logicWeaponGroupDesc.LogicWeaponSlots[index].RealSlots;
                        isCreateVisibleObject = false;
                    }
                    foreach (var item in realSlots)
                    {
                        if (item != null)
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
        /// Hands back the slot description's own RealSlots list, not a new one, with no wrap and no
        /// null filtering. An out-of-range index or missing data gives a list holding just this
        /// GameObject.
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
        /// The normal weapon counterpart of the lookup above, with the same fallback.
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
        /// Falls back to 1 without a description, as do the effect and super weapon scale getters
        /// below.
        /// </summary>
        public override float GetShipWeaponScale()
        {
            PrefabShipDesc prefabShipDesc = GetPrefabShipDesc();
            if (prefabShipDesc != null)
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
        /// Fetched from m_shipBodyRoot on every call with no caching; the normal weapon getter
        /// below does the same.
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
        /// Base setup runs first; the weapon groups are then built from the client ship's construct
        /// info for LOD index 1.
        /// </summary>
        protected override void InitShipWeaponController()
        {
            base.InitShipWeaponController();

            var weaponGroupInfo = GetWeaponGroupConstructInfoListFromClientShipObject(1);
            m_shipWeaponCtrl.CreateShipWeaponGroupControl(weaponGroupInfo, this);
        }

        /// <summary>
        /// Builds the super weapon group from LOD 1 construct info, without calling the base
        /// method.
        /// </summary>
        protected override void InitShipSuperWeaponController()
        {
            var slotGroupInfo = GetSuperWeaponGroupConstructInfoFromClientShipObject(1);
            m_shipSuperWeaponCtrl.CreateShipSuperWeaponGroupControl(slotGroupInfo, this);
        }

        /// <summary>
        /// Caches the description from m_shipBodyRoot on the first successful lookup. While it
        /// stays null, each call logs a warning naming the ship's art resource and LOD 1.
        /// </summary>
        public override PrefabShipDesc GetPrefabShipDesc()
        {
            if (m_prefabShipDesc == null && m_shipBodyRoot != null)
            {
                m_prefabShipDesc = m_shipBodyRoot.GetComponent<PrefabShipDesc>();
            }

            if (m_prefabShipDesc == null)
            {
                Debug.LogWarning(string.Format("GetPrefabShipDesc error: ship {0} has not prefabShipDesc in LOD{1}", (m_clientSpaceObject as ClientSpaceShip).GetShipConfInfo().ArtResource, 1));
            }

            return m_prefabShipDesc;
        }

        /// <summary>
        /// At this LOD the aim point is always the ship's local origin.
        /// </summary>
        public override Vector3 GetLocalTargetAimPointForHit()
        {
            return Vector3.zero;
        }

        /// <summary>
        /// Produces a random local hit point within the rough grid's BoxCollider extents, measured
        /// around the local origin from the box size alone; the collider's center offset is not
        /// added. Without a description, both outputs are zero. With no rough grid, or a rough grid
        /// without a BoxCollider, the point stays at the origin; in all these other cases the
        /// normal is Vector3.up. On a miss, SpaceObjectUtil derives the point from the bullet
        /// position and m_shipRadius.
        /// </summary>
        public override void GetLocalHitPoint(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit, out Vector3 localHitPoint, out Vector3 localHitPointNormal)
        {
            var hitPoint = new Vector3();
            var prefabShipDesc = GetPrefabShipDesc();
            if (prefabShipDesc == null)
            {
                localHitPoint = Vector3.zero;
                localHitPointNormal = Vector3.zero;
                return;
            }

            GameObject roughGrid = prefabShipDesc.m_shipRoughGrid;
            if (roughGrid != null)
            {
                var boxCollider = roughGrid.GetComponent<BoxCollider>();

                if (boxCollider != null)
                {
                    if (isHit)
                    {
                        // Half the box size gives the extents on each axis, and the band is 70% of
                        // those. Example: a size of (10, 4, 20) gives extents (5, 2, 10) and a
                        // band of (3.5, 1.4, 7).
                        var size = boxCollider.size * 0.5f;
                        var center = size * 0.7f;   //表示0.7的区域，都是中心区域，越靠近中心，击中的概率越大

                        hitPoint.x = UnityEngine.Random.Range(-size.x, size.x);

                        // When x lands outside the band, y and z are drawn uniformly across the
                        // whole box.
                        if (hitPoint.x < -center.x || hitPoint.x > center.x)
                        {
                            hitPoint.y = UnityEngine.Random.Range(-size.y, size.y);
                            hitPoint.z = UnityEngine.Random.Range(-size.z, size.z);
                        }
                        else
                        {
                            hitPoint.y = UnityEngine.Random.Range(-size.y, size.y);
                            // The same applies when y lands outside the band. Only when both x and
                            // y fall inside it is z pushed toward a z face. With the extents
                            // above, x = 1 and y = 0.5 are both inside, so z comes from [7, 10] or
                            // [-10, -7].
                            if (hitPoint.y < -center.y || hitPoint.y > center.y)
                            {
                                hitPoint.z = UnityEngine.Random.Range(-size.z, size.z);
                            }
                            else
                            {
                                hitPoint.z = GetRandomValueFromBase(size.z, 0.7f);
                            }
                        }
                    }
                    else
                    {
                        hitPoint = SpaceObjectUtil.GetLocalHitPointWhenBulletHitMiss(worldBulletLocation, transform, m_shipRadius);
                    }
                }
            }
            else
            {
                hitPoint = Vector3.zero;
            }

            localHitPoint = hitPoint;
            localHitPointNormal = Vector3.up;
        }

        /// <summary>
        /// Uses the same entry and exit raycasting as the LOD 0 version, but against the rough
        /// grid's BoxCollider; a missing collider logs a warning rather than an error. Returns true
        /// only when both rays hit. On a miss only localHitPoint is set, from SpaceObjectUtil.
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
            var boxCollider = prefabShipDesc.m_shipRoughGrid.GetComponent<UnityEngine.BoxCollider>();
            if (boxCollider == null)
            {
                Debug.LogWarning("SpaceShipLOD1Controller.GetLocalHitPointAfterPenetration failed, ship boxCollider can not be found!");
                return false;
            }
            if (isHit)
            {
                Vector3 direction = gameObject.transform.position - worldBulletLocation;
                Vector3 normalize = direction.normalized;
                Vector3 worldOri = gameObject.transform.position + (-normalize) * 200; //using a world point outside the ship to test
                Ray ray = new Ray(worldOri, normalize);
                RaycastHit raycastHit = new RaycastHit();
                // An origin 200 units back with a 400-unit limit means the ray reaches 200 units
                // beyond the ship's position, so the box must lie within that reach to be hit.
                if (!boxCollider.Raycast(ray, out raycastHit, 400))
                {
                    return false;
                }
                localHitPoint = gameObject.transform.InverseTransformPoint(raycastHit.point);
                localHitPointNormal = gameObject.transform.InverseTransformDirection(raycastHit.normal);
                // The return ray starts 200 units past the ship and travels back toward the
                // bullet, so its first hit is the exit face.
                worldOri = gameObject.transform.position + normalize * 200;
                Ray rayBack = new Ray(worldOri, -normalize);
                RaycastHit raycastHitBack = new RaycastHit();
                if (!boxCollider.Raycast(rayBack, out raycastHitBack, 400))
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
        /// Returns a value whose magnitude lies between range times |baseValue| and |baseValue|,
        /// with a random sign. Math.Abs lets a negative base work the same as a positive one.
        /// Example: baseValue 10 with range 0.7 gives a value in [7, 10] or in [-10, -7].
        /// </summary>
        protected float GetRandomValueFromBase(float baseValue, float range)
        {
            float v = Math.Abs(baseValue);
            m_randValues[0] = UnityEngine.Random.Range(v * range, v);
            m_randValues[1] = UnityEngine.Random.Range(-v, -v * range);
            // The integer Random.Range excludes 2, so index 0 or 1 is picked with equal chance.
            return m_randValues[UnityEngine.Random.Range(0, 2)];
        }
    }
}

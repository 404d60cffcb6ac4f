/*
 * Drives a ship at LOD level 2 as one simple object. Weapon and super-weapon groups are built from
 * the ship object's level-2 data, and every weapon slot resolves to this controller's own
 * GameObject. Hit points are derived only from the bullet position, this transform and
 * m_shipRadius, so no mesh geometry is used. Scale lookups read a PrefabShipDesc component that is
 * cached from m_shipBodyRoot on first success, and default to 1.0 when it is absent.
 */
using System.Collections.Generic;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Runtime.SolarSystem;
using EllaLio.ProjectX.Runtime.SolarSystem.Weapon;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SpaceShipLOD2Controller : SpaceShipLODController
    {
        /// <summary>
        /// Runs the base setup first, then builds weapon groups from level-2 data, passing this
        /// controller so the groups resolve their slots through the overrides below.
        /// </summary>
        protected override void InitShipWeaponController()
        {
            base.InitShipWeaponController();

            var weaponGroupConstructInfoList = GetWeaponGroupConstructInfoListFromClientShipObject(2);
            m_shipWeaponCtrl.CreateShipWeaponGroupControl(weaponGroupConstructInfoList, this);
        }

        /// <summary>
        /// Unlike the normal-weapon path, this does not call the base version; the super-weapon
        /// group comes straight from level-2 data.
        /// </summary>
        protected override void InitShipSuperWeaponController()
        {
            var superWeaponGroupConstructInfo = GetSuperWeaponGroupConstructInfoFromClientShipObject(2);
            m_shipSuperWeaponCtrl.CreateShipSuperWeaponGroupControl(superWeaponGroupConstructInfo, this);
        }

        /// <summary>
        /// The component lookup repeats on every call until a descriptor is found, and each call
        /// that still finds none logs a warning.
        /// </summary>
        public override PrefabShipDesc GetPrefabShipDesc()
        {
            if (m_prefabShipDesc == null && m_shipBodyRoot != null)
            {
                m_prefabShipDesc = m_shipBodyRoot.GetComponent<PrefabShipDesc>();
            }
            if (m_prefabShipDesc == null)
            {
                var clientSpaceShip = m_clientSpaceObject as ClientSpaceShip;
                Debug.LogWarning($"GetPrefabShipDesc error: ship {clientSpaceShip.GetShipConfInfo().ArtResource} has not prefabShipDesc in LOD{0}");
            }
            return m_prefabShipDesc;
        }

        /// <summary>
        /// Both branches return Vector3.up as the normal; only the helper used for the point
        /// differs between a hit and a miss.
        /// </summary>
        public override void GetLocalHitPoint(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit,
            out Vector3 localHitPoint, out Vector3 localHitPointNormal)
        {
            if (isHit)
            {
                localHitPoint = SpaceObjectUtil.GetLocalHitPointWhenBulletHit(worldBulletLocation, transform, m_shipRadius);
                localHitPointNormal = Vector3.up;
            }
            else
            {
                localHitPoint = SpaceObjectUtil.GetLocalHitPointWhenBulletHitMiss(worldBulletLocation, transform, m_shipRadius);
                localHitPointNormal = Vector3.up;
            }
        }

        /// <summary>
        /// The after-penetration outputs copy the surface point and normal, and the method returns
        /// false whether or not the bullet hit.
        /// </summary>
        public override bool GetLocalHitPointAfterPenetration(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit,
            out Vector3 localHitPoint, out Vector3 localHitPointNormal, out Vector3 localHitPointAfterPenetration, out Vector3 localHitPointNormalAfterPenetration)
        {
            if (isHit)
            {
                localHitPoint = SpaceObjectUtil.GetLocalHitPointWhenBulletHit(worldBulletLocation, transform, m_shipRadius);
                localHitPointNormal = Vector3.up;
            }
            else
            {
                localHitPoint = SpaceObjectUtil.GetLocalHitPointWhenBulletHitMiss(worldBulletLocation, transform, m_shipRadius);
                localHitPointNormal = Vector3.up;
            }
            localHitPointAfterPenetration = localHitPoint;
            localHitPointNormalAfterPenetration = localHitPointNormal;

            return false;
        }

        /// <summary>
        /// Returns null, so callers get no skinned mesh from this controller.
        /// </summary>
        public override SkinnedMeshRenderer GetOwnerSkinMeshRender()
        {
            return null;
        }

        /// <summary>
        /// Any group and slot index maps to a new one-element list holding this GameObject, with
        /// isCreateVisibleObject set to false.
        /// </summary>
        public override List<GameObject> GetRealSlotsByLogicWeaponSlotIndex(int groupIndex, int slotIndex, out bool isCreateVisibleObject)
        {
            List<GameObject> gameobjectList = new List<GameObject>();
            gameobjectList.Add(this.gameObject);
            isCreateVisibleObject = false;
            return gameobjectList;
        }

        /// <summary>
        /// Like the normal-slot lookup below, this ignores the index and returns this GameObject.
        /// </summary>
        public override List<GameObject> GetRealSlotsBySuperWeaponSlotIndex(int slotIndex)
        {
            return new List<GameObject>() { this.gameObject };
        }

        public override List<GameObject> GetRealSlotsByNormalWeaponSlotIndex(int slotIndex)
        {
            return new List<GameObject>() { this.gameObject };
        }

        /// <summary>
        /// For example, a descriptor with m_shipWeaponScale 0.5 yields 0.5, and a missing
        /// descriptor yields 1.0.
        /// </summary>
        public override float GetShipWeaponScale()
        {
            var prefabShipDesc =GetPrefabShipDesc();
            if (prefabShipDesc != null)
            {
                return prefabShipDesc.m_shipWeaponScale;
            }
            return 1.0f;
        }

        /// <summary>
        /// Uses the same fallback of 1.0 when no descriptor is found.
        /// </summary>
        public override float GetShipWeaponEffectScale()
        {
            var prefabShipDesc = GetPrefabShipDesc();
            if (prefabShipDesc != null)
            {
                return prefabShipDesc.m_shipWeaponEffectScale;
            }
            return 1.0f;
        }

        /// <summary>
        /// Uses the same fallback of 1.0 when no descriptor is found.
        /// </summary>
        public override float GetSuperWeaponScale()
        {
            var prefabShipDesc = GetPrefabShipDesc();
            if (prefabShipDesc != null)
            {
                return prefabShipDesc.m_shipSuperWeaponScale;
            }
            return 1.0f;
        }

        /// <summary>
        /// Both weapon-descriptor getters return null for this level.
        /// </summary>
        public override PrefabSuperWeaponDesc GetPrefabSuperWeaponDesc()
        {
            return null;
        }
        public override PrefabNormalWeaponDesc GetPrefabNormalWeaponDesc()
        {
            return null;
        }
    }
}

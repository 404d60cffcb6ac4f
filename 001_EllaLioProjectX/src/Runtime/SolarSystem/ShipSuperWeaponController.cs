using System.Collections.Generic;
using EllaLio.ProjectX.Runtime.SolarSystem.Weapon;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// The super weapon of one LOD level of a ship model: its logic slots and their mounts (from
    /// the ship's super weapon description), the target the mounts turn to, the charge and muzzle
    /// effects shown at the launch points (assets of the ship's super weapon effect description:
    /// BulletEffectAsset, OnHitEffectAsset, OnHitEffectAssetAfterPenetration, FireEffectAsset,
    /// ChargingEffectAsset) and the charge points kept between a charge and its fire.
    /// </summary>
    public class ShipSuperWeaponController : ShipWeaponControllerBase, IShipSuperWeaponController
    {
        protected WeaponSlotGroupConstructInfo m_groupInfo;
        protected readonly List<LogicWeaponSlot> m_logicWeaponSlotList = new List<LogicWeaponSlot>();
        protected BulletTargetProviderWarpper m_traceTarget;
        protected PrefabSuperWeaponEffectDesc m_superWeaponEffectDesc;

        /// <summary>
        /// Builds the super weapon's logic slots; a ship without a super weapon gives an info with
        /// no used slots and gets none.
        /// </summary>
        public void CreateShipSuperWeaponGroupControl(WeaponSlotGroupConstructInfo superWeaponInfo, IWeaponOwnerProvider ownerProvider)
        {
            m_ownerProvider = ownerProvider;
            m_groupInfo = superWeaponInfo;
            m_logicWeaponSlotList.Clear();
            if (superWeaponInfo == null)
            {
                return;
            }
            PrefabSuperWeaponDesc superWeaponDesc = ownerProvider.GetPrefabSuperWeaponDesc();
            for (int i = 0; i < superWeaponInfo.UsedLogicWeaponSlotCount; i++)
            {
                var logicSlot = new LogicWeaponSlot();
                logicSlot.LogicWeaponSlotIndex = i + superWeaponInfo.StartLogicWeaponIndex;
                m_logicWeaponSlotList.Add(logicSlot);
                List<GameObject> realSlots = ownerProvider.GetRealSlotsBySuperWeaponSlotIndex(logicSlot.LogicWeaponSlotIndex);
                if (realSlots == null)
                {
                    continue;
                }
                foreach (GameObject slot in realSlots)
                {
                    if (slot == null)
                    {
                        continue;
                    }
                    var realSlot = new RealWeaponSlot();
                    realSlot.InitialSuperWeaponSlot(slot, superWeaponInfo.UnitCount, superWeaponDesc);
                    logicSlot.RealWeaponSlotList.Add(realSlot);
                }
            }
        }

        /// <summary>
        /// Turns the mounts toward the target and removes the effects whose time is up.
        /// </summary>
        public void Tick()
        {
            if (m_traceTarget != null && !m_traceTarget.IsTargetDestoryed())
            {
                TraceTarget(m_logicWeaponSlotList, m_traceTarget.GetWorldTargetLocation(), Time.deltaTime);
            }
            RemoveEndedEffects();
        }

        public void Release()
        {
            StopAllFire();
            StopAllCharge();
            m_logicWeaponSlotList.Clear();
            m_chargePointDict.Clear();
            m_traceTarget = null;
            m_groupInfo = null;
            m_ownerProvider = null;
        }

        public void SetWeaponTraceTarget(BulletTargetProviderWarpper traceTarget)
        {
            m_traceTarget = traceTarget;
        }

        public BulletTargetProviderWarpper GetWeaponTraceTarget()
        {
            return m_traceTarget;
        }

        public void SetSuperWeaponEffectDesc(PrefabSuperWeaponEffectDesc weaponEffectDesc)
        {
            m_superWeaponEffectDesc = weaponEffectDesc;
        }

        /// <summary>
        /// Shows the charging effect at the unit's launch point for chargeTime seconds and returns
        /// that point.
        /// </summary>
        public Transform StartCharge(int unitIndex, BulletTargetProviderWarpper target, float chargeTime)
        {
            Transform chargePoint = GetLaunchLocation(unitIndex);
            ShowEffect(m_chargeEffectList, GetEffectAsset("ChargingEffectAsset"), chargePoint, GetEffectScale(), chargeTime);
            return chargePoint;
        }

        /// <summary>
        /// Shows the muzzle effect at defaultLaunchPoint, or at the unit's launch point when none is
        /// given, for lastTime seconds (DefaultFireEffectLastTime when not given).
        /// </summary>
        public void StartFire(int uintIndex, BulletTargetProviderWarpper target, float lastTime = -1.0f, Transform defaultLaunchPoint = null)
        {
            Transform launchPoint = defaultLaunchPoint != null ? defaultLaunchPoint : GetLaunchLocation(uintIndex);
            ShowEffect(m_fireEffectList, GetEffectAsset("FireEffectAsset"), launchPoint, GetEffectScale(),
                lastTime > 0 ? lastTime : DefaultFireEffectLastTime);
        }

        public void LoseTraceTarget(IBulletTargetProvider target)
        {
            if (m_traceTarget != null && m_traceTarget.IsTheSameWithSrcTarget(target))
            {
                m_traceTarget = null;
            }
        }

        /// <summary>
        /// The super weapon's bullet and hit assets and scale; the launch location is the unit's
        /// launch point, or the owner's root when isCalcLaunchPoint is false.
        /// </summary>
        public BulletLaunchInfo GetBulletLaunchInfo(int uintIndex, bool isCalcLaunchPoint = true)
        {
            BulletLaunchInfo launchInfo = new BulletLaunchInfo();
            launchInfo.m_bulletEffectAsset = GetEffectAsset("BulletEffectAsset");
            launchInfo.m_onHitEffectAsset = GetEffectAsset("OnHitEffectAsset");
            launchInfo.m_onHitEffectAssetAfterPenetration = GetEffectAsset("OnHitEffectAssetAfterPenetration");
            launchInfo.m_bulletScale = GetEffectScale();
            launchInfo.m_launchLocation = isCalcLaunchPoint ? GetLaunchLocation(uintIndex) : GetOwnerRoot();
            return launchInfo;
        }

        /// <summary>
        /// Units go round the used logic slots wave by wave, like a weapon group's; the point of
        /// the slot's mount nearest the target, else the owner's root.
        /// </summary>
        protected Transform GetLaunchLocation(int unitIndex)
        {
            if (m_groupInfo != null && m_logicWeaponSlotList.Count > 0)
            {
                int unitCount = m_groupInfo.UnitCount > 0 ? m_groupInfo.UnitCount : 1;
                int unitInWave = Mathf.Abs(unitIndex) % unitCount;
                int logicSlotIndex = unitInWave % m_logicWeaponSlotList.Count;
                int shootIndex = unitInWave / m_logicWeaponSlotList.Count;
                Vector3 targetLocation = m_traceTarget != null ? m_traceTarget.GetWorldTargetLocation() : Vector3.zero;
                Transform launchLocation = m_logicWeaponSlotList[logicSlotIndex].GetLaunchLocationGameObject(shootIndex, targetLocation);
                if (launchLocation != null)
                {
                    return launchLocation;
                }
            }
            return GetOwnerRoot();
        }

        protected GameObject GetEffectAsset(string assetName)
        {
            return m_superWeaponEffectDesc != null ? m_superWeaponEffectDesc.GetAsset<GameObject>(assetName) : null;
        }

        protected float GetEffectScale()
        {
            return m_ownerProvider != null ? m_ownerProvider.GetSuperWeaponScale() : 1f;
        }
    }
}

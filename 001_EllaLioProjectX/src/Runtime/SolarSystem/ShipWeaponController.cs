using System.Collections.Generic;
using EllaLio.ProjectX.Runtime.SolarSystem.Weapon;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// The weapons of one LOD level of a ship model: the slot group of each high-slot weapon
    /// group (by group index) and of the normal attack weapon (group index -1), the target each
    /// group's mounts turn to, the charge and muzzle effects shown at the launch points, and the
    /// charge points a laser keeps between its charge and its fire.
    /// </summary>
    public class ShipWeaponController : ShipWeaponControllerBase, IShipWeaponController
    {
        /// <summary>
        /// The group index the normal attack weapon is addressed by.
        /// </summary>
        public const int NormalWeaponGroupIndex = -1;

        protected readonly Dictionary<int, WeaponSlotLOD1Group> m_weaponGroupDict = new Dictionary<int, WeaponSlotLOD1Group>();
        protected readonly Dictionary<int, WeaponSlotGroupConstructInfo> m_weaponGroupInfoDict = new Dictionary<int, WeaponSlotGroupConstructInfo>();
        protected readonly Dictionary<int, BulletTargetProviderWarpper> m_traceTargetDict = new Dictionary<int, BulletTargetProviderWarpper>();
        protected readonly List<GameObject> m_weaponGoList = new List<GameObject>();
        protected PrefabWeaponEffectDesc m_normalWeaponEffectDesc;
        protected DroneLaunchSide m_nextSniperDroneLaunchSide = DroneLaunchSide.FromLeft;
        protected DroneLaunchSide m_nextFightDroneLaunchSide = DroneLaunchSide.FromLeft;

        /// <summary>
        /// Builds the slot group of each high-slot weapon group of this LOD level; the weapon
        /// models it places on the mounts are kept for Release.
        /// </summary>
        public void CreateShipWeaponGroupControl(List<WeaponSlotGroupConstructInfo> weaponGroupInfoList, IWeaponOwnerProvider ownerProvider)
        {
            m_ownerProvider = ownerProvider;
            if (weaponGroupInfoList == null)
            {
                return;
            }
            foreach (WeaponSlotGroupConstructInfo info in weaponGroupInfoList)
            {
                if (info == null)
                {
                    continue;
                }
                var group = new WeaponSlotLOD1Group();
                group.SetWeaponOwnerRoot(ownerProvider.GetWeaponOwnerRoot());
                group.Initial(info, ownerProvider, m_weaponGoList);
                m_weaponGroupDict[info.GroupIndex] = group;
                m_weaponGroupInfoDict[info.GroupIndex] = info;
                BulletTargetProviderWarpper traceTarget;
                if (m_traceTargetDict.TryGetValue(info.GroupIndex, out traceTarget))
                {
                    group.SetTraceTarget(traceTarget);
                }
            }
        }

        /// <summary>
        /// Builds the slot group of the normal attack weapon, addressed by NormalWeaponGroupIndex.
        /// </summary>
        public void CreateShipNormalWeaponGroupControl(WeaponSlotGroupConstructInfo normalWeaponInfo, IWeaponOwnerProvider ownerProvider)
        {
            m_ownerProvider = ownerProvider;
            if (normalWeaponInfo == null)
            {
                return;
            }
            var group = new NormalWeaponSlotLODGroup();
            group.SetWeaponOwnerRoot(ownerProvider.GetWeaponOwnerRoot());
            group.Initial(normalWeaponInfo, ownerProvider, m_weaponGoList);
            m_weaponGroupDict[NormalWeaponGroupIndex] = group;
            m_weaponGroupInfoDict[NormalWeaponGroupIndex] = normalWeaponInfo;
            BulletTargetProviderWarpper traceTarget;
            if (m_traceTargetDict.TryGetValue(NormalWeaponGroupIndex, out traceTarget))
            {
                group.SetTraceTarget(traceTarget);
            }
        }

        /// <summary>
        /// Turns each mount toward its group's target and removes the effects whose time is up.
        /// </summary>
        public void Tick()
        {
            float deltaTime = Time.deltaTime;
            foreach (KeyValuePair<int, WeaponSlotLOD1Group> pair in m_weaponGroupDict)
            {
                BulletTargetProviderWarpper traceTarget;
                if (!m_traceTargetDict.TryGetValue(pair.Key, out traceTarget) || traceTarget == null || traceTarget.IsTargetDestoryed())
                {
                    continue;
                }
                TraceTarget(pair.Value.LogicWeaponSlotList, traceTarget.GetWorldTargetLocation(), deltaTime);
            }
            RemoveEndedEffects();
        }

        public void Release()
        {
            StopAllFire();
            StopAllCharge();
            foreach (GameObject weaponGo in m_weaponGoList)
            {
                if (weaponGo != null)
                {
                    Destroy(weaponGo);
                }
            }
            m_weaponGoList.Clear();
            m_weaponGroupDict.Clear();
            m_weaponGroupInfoDict.Clear();
            m_traceTargetDict.Clear();
            m_chargePointDict.Clear();
            m_ownerProvider = null;
        }

        public void SetNormalWeaponEffectDesc(PrefabWeaponEffectDesc weaponEffectDesc)
        {
            m_normalWeaponEffectDesc = weaponEffectDesc;
        }

        public void SetWeaponTraceTarget(int groupIndex, BulletTargetProviderWarpper traceTarget)
        {
            m_traceTargetDict[groupIndex] = traceTarget;
            WeaponSlotLOD1Group group;
            if (m_weaponGroupDict.TryGetValue(groupIndex, out group))
            {
                group.SetTraceTarget(traceTarget);
            }
        }

        public BulletTargetProviderWarpper GetWeaponTraceTarget(int groupIndex)
        {
            BulletTargetProviderWarpper traceTarget;
            m_traceTargetDict.TryGetValue(groupIndex, out traceTarget);
            return traceTarget;
        }

        /// <summary>
        /// Shows the group's charging effect at the unit's launch point for chargeTime seconds and
        /// returns that launch point (the charge point the beam later starts from).
        /// </summary>
        public Transform StartCharge(int groupIndex, int unitIndex, BulletTargetProviderWarpper bulletTarget, float chargeTime)
        {
            Transform chargePoint = GetLaunchLocation(groupIndex, unitIndex);
            WeaponSlotGroupConstructInfo info = GetGroupInfo(groupIndex);
            if (info != null)
            {
                ShowEffect(m_chargeEffectList, info.ChargingEffectAsset, chargePoint, GetEffectScale(info.WeaponEffectScale), chargeTime);
            }
            return chargePoint;
        }

        public Transform StartNormalWeaponCharge(int unitIndex, BulletTargetProviderWarpper bulletTarget, float chargeTime)
        {
            Transform chargePoint = GetLaunchLocation(NormalWeaponGroupIndex, unitIndex);
            ShowEffect(m_chargeEffectList, GetNormalWeaponEffectAsset("ChargingEffectAsset"), chargePoint, GetNormalWeaponEffectScale(), chargeTime);
            return chargePoint;
        }

        /// <summary>
        /// Shows the group's muzzle effect at defaultLaunchPoint, or at the unit's launch point
        /// when none is given, for lastTime seconds (DefaultFireEffectLastTime when not given).
        /// </summary>
        public void StartFire(int groupIndex, int unitIndex, BulletTargetProviderWarpper bulletTarget, float lastTime = -1.0f, Transform defaultLaunchPoint = null)
        {
            Transform launchPoint = defaultLaunchPoint != null ? defaultLaunchPoint : GetLaunchLocation(groupIndex, unitIndex);
            WeaponSlotGroupConstructInfo info = GetGroupInfo(groupIndex);
            if (info != null)
            {
                ShowEffect(m_fireEffectList, info.FireEffectAsset, launchPoint, GetEffectScale(info.WeaponEffectScale),
                    lastTime > 0 ? lastTime : DefaultFireEffectLastTime);
            }
        }

        public void StartNormalWeaponFire(int unitIndex, BulletTargetProviderWarpper bulletTarget, float lastTime = -1.0f, Transform defaultLaunchPoint = null)
        {
            Transform launchPoint = defaultLaunchPoint != null ? defaultLaunchPoint : GetLaunchLocation(NormalWeaponGroupIndex, unitIndex);
            ShowEffect(m_fireEffectList, GetNormalWeaponEffectAsset("FireEffectAsset"), launchPoint, GetNormalWeaponEffectScale(),
                lastTime > 0 ? lastTime : DefaultFireEffectLastTime);
        }

        /// <summary>
        /// Every group aiming at the given target stops tracing it.
        /// </summary>
        public void LoseTraceTarget(IBulletTargetProvider target)
        {
            var lostGroupIndexList = new List<int>();
            foreach (KeyValuePair<int, BulletTargetProviderWarpper> pair in m_traceTargetDict)
            {
                if (pair.Value != null && pair.Value.IsTheSameWithSrcTarget(target))
                {
                    lostGroupIndexList.Add(pair.Key);
                }
            }
            foreach (int groupIndex in lostGroupIndexList)
            {
                SetWeaponTraceTarget(groupIndex, null);
            }
        }

        /// <summary>
        /// The group's bullet and hit assets and scale; the launch location is the unit's launch
        /// point, or the owner's root when isCalcLaunchPoint is false.
        /// </summary>
        public BulletLaunchInfo GetBulletLaunchInfo(int groupIndex, int uintIndex, bool isCalcLaunchPoint = true)
        {
            BulletLaunchInfo launchInfo = new BulletLaunchInfo();
            WeaponSlotGroupConstructInfo info = GetGroupInfo(groupIndex);
            if (info != null)
            {
                launchInfo.m_bulletEffectAsset = info.BulletEffectAsset;
                launchInfo.m_onHitEffectAsset = info.OnHitEffectAsset;
                launchInfo.m_bulletScale = GetEffectScale(info.WeaponEffectScale);
            }
            else
            {
                launchInfo.m_bulletScale = GetEffectScale(1f);
            }
            launchInfo.m_launchLocation = isCalcLaunchPoint ? GetLaunchLocation(groupIndex, uintIndex) : GetOwnerRoot();
            return launchInfo;
        }

        public BulletLaunchInfo GetBulletLaunchInfoForNormalWeaponGroup(int unitIndex, bool isCalcLaunchPoint = true)
        {
            BulletLaunchInfo launchInfo = new BulletLaunchInfo();
            launchInfo.m_bulletEffectAsset = GetNormalWeaponEffectAsset("BulletEffectAsset");
            launchInfo.m_onHitEffectAsset = GetNormalWeaponEffectAsset("OnHitEffectAsset");
            launchInfo.m_bulletScale = GetNormalWeaponEffectScale();
            launchInfo.m_launchLocation = isCalcLaunchPoint ? GetLaunchLocation(NormalWeaponGroupIndex, unitIndex) : GetOwnerRoot();
            return launchInfo;
        }

        /// <summary>
        /// Sniper drones leave from the two sides in turn: each call answers the side of this
        /// launch and moves on to the other one.
        /// </summary>
        public DroneLaunchSide GetCurrSniperDroneLaunchSide()
        {
            DroneLaunchSide side = m_nextSniperDroneLaunchSide;
            m_nextSniperDroneLaunchSide = GetOtherSide(side);
            return side;
        }

        /// <summary>
        /// Fighter drones leave from the two sides in turn, like GetCurrSniperDroneLaunchSide.
        /// </summary>
        public DroneLaunchSide GetCurrFightDroneLaunchSide()
        {
            DroneLaunchSide side = m_nextFightDroneLaunchSide;
            m_nextFightDroneLaunchSide = GetOtherSide(side);
            return side;
        }

        /// <summary>
        /// The launch point of the unit on a mount of the group on the given side of the ship (left
        /// of the owner's root for FromLeft); the unit's usual launch point when the group has no
        /// mount on that side.
        /// </summary>
        public Transform GetFirePointFromOneSide(DroneLaunchSide side, int groupIndex, int unitIndex)
        {
            WeaponSlotLOD1Group group;
            Transform ownerRoot = GetOwnerRoot();
            if (ownerRoot != null && m_weaponGroupDict.TryGetValue(groupIndex, out group))
            {
                foreach (LogicWeaponSlot logicSlot in group.LogicWeaponSlotList)
                {
                    foreach (RealWeaponSlot realSlot in logicSlot.RealWeaponSlotList)
                    {
                        if (realSlot.Root == null || realSlot.ShootPointList == null || realSlot.ShootPointList.Count == 0)
                        {
                            continue;
                        }
                        float localX = ownerRoot.InverseTransformPoint(realSlot.Root.transform.position).x;
                        bool isOnSide = side == DroneLaunchSide.FromLeft ? localX < 0 : localX >= 0;
                        if (!isOnSide)
                        {
                            continue;
                        }
                        GameObject shootPoint = realSlot.ShootPointList[Mathf.Abs(unitIndex) % realSlot.ShootPointList.Count];
                        return shootPoint != null ? shootPoint.transform : realSlot.Root.transform;
                    }
                }
            }
            return GetLaunchLocation(groupIndex, unitIndex);
        }

        /// <summary>
        /// A dead ship shows no more charge or muzzle effects and aims at nothing.
        /// </summary>
        public void OnShipDeath()
        {
            StopAllFire();
            StopAllCharge();
            var groupIndexList = new List<int>(m_traceTargetDict.Keys);
            foreach (int groupIndex in groupIndexList)
            {
                SetWeaponTraceTarget(groupIndex, null);
            }
            m_chargePointDict.Clear();
        }

        protected WeaponSlotGroupConstructInfo GetGroupInfo(int groupIndex)
        {
            WeaponSlotGroupConstructInfo info;
            m_weaponGroupInfoDict.TryGetValue(groupIndex, out info);
            return info;
        }

        /// <summary>
        /// The unit's launch point in its group; the owner's root when the group is unknown.
        /// </summary>
        protected Transform GetLaunchLocation(int groupIndex, int unitIndex)
        {
            WeaponSlotLOD1Group group;
            if (m_weaponGroupDict.TryGetValue(groupIndex, out group))
            {
                BulletTargetProviderWarpper traceTarget = GetWeaponTraceTarget(groupIndex);
                if (groupIndex != NormalWeaponGroupIndex || traceTarget != null)
                {
                    Transform launchLocation = group.GetLaunchLocationGameObject(unitIndex);
                    if (launchLocation != null)
                    {
                        return launchLocation;
                    }
                }
            }
            return GetOwnerRoot();
        }

        protected float GetEffectScale(float weaponEffectScale)
        {
            float ownerScale = m_ownerProvider != null ? m_ownerProvider.GetShipWeaponEffectScale() : 1f;
            return weaponEffectScale * ownerScale;
        }

        protected GameObject GetNormalWeaponEffectAsset(string assetName)
        {
            return m_normalWeaponEffectDesc != null ? m_normalWeaponEffectDesc.GetAsset<GameObject>(assetName) : null;
        }

        protected float GetNormalWeaponEffectScale()
        {
            return GetEffectScale(m_normalWeaponEffectDesc != null ? m_normalWeaponEffectDesc.WeaponEffectScale : 1f);
        }

        protected static DroneLaunchSide GetOtherSide(DroneLaunchSide side)
        {
            return side == DroneLaunchSide.FromLeft ? DroneLaunchSide.FromRight : DroneLaunchSide.FromLeft;
        }
    }
}

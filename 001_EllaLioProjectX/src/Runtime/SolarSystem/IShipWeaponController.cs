/*
 * Weapon-control contracts for a ship: one for the grouped normal weapons, one for the super
 * weapon, and the launch record both return. The normal controller addresses weapons by group
 * index and unit index, while the super weapon uses a unit index alone. Both set and read a trace
 * target, start charging and firing, stop all of either, drop a lost target, and keep charge-point
 * Transforms keyed by a process id and unit index.
 */
using EllaLio.ProjectX.Runtime.SolarSystem.Weapon;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// Returned by value from every GetBulletLaunchInfo call. Copying it copies the references to
    /// the effect assets and the launch Transform, not the Unity objects themselves.
    /// </summary>
    public struct BulletLaunchInfo
    {
        public GameObject m_bulletEffectAsset;  // 子弹预制体
        public GameObject m_onHitEffectAsset;
        public GameObject m_onHitEffectAssetAfterPenetration;
        public Transform m_launchLocation;  // 该子弹发射点
        public float m_bulletScale;
    }

    public interface IShipWeaponController
    {
        void Release();
        void SetNormalWeaponEffectDesc(PrefabWeaponEffectDesc weaponEffectDesc);

        void SetWeaponTraceTarget(int groupIndex, BulletTargetProviderWarpper traceTarget);
        BulletTargetProviderWarpper GetWeaponTraceTarget(int groupIndex);
        Transform StartCharge(int groupIndex, int unitIndex, BulletTargetProviderWarpper bulletTarget, float chargeTime);
        Transform StartNormalWeaponCharge(int unitIndex, BulletTargetProviderWarpper bulletTarget, float chargeTime);
        void StartFire(int groupIndex, int unitIndex, BulletTargetProviderWarpper bulletTarget, float lastTime = -1.0f, Transform defaultLaunchPoint = null);
        void StartNormalWeaponFire(int unitIndex, BulletTargetProviderWarpper bulletTarget, float lastTime = -1.0f, Transform defaultLaunchPoint = null);
        void StopAllFire();
        void StopAllCharge();

        void LoseTraceTarget(IBulletTargetProvider target);

        BulletLaunchInfo GetBulletLaunchInfo(int groupIndex, int uintIndex, bool isCalcLaunchPoint = true);
        BulletLaunchInfo GetBulletLaunchInfoForNormalWeaponGroup(int unitIndex, bool isCalcLaunchPoint = true);

        /// <summary>
        /// Charge points are keyed by the pair of a uint processId and a ushort unitIndex, unlike
        /// the int indices the charge and fire calls take.
        /// </summary>
        void AddChargePoint(uint processId, ushort unitIndex, Transform chargePoint);

        Transform GetAndRemoveChargePoint(uint processId, ushort unitIndex);

        DroneLaunchSide GetCurrSniperDroneLaunchSide();

        DroneLaunchSide GetCurrFightDroneLaunchSide();

        Transform GetFirePointFromOneSide(DroneLaunchSide side, int groupIndex, int unitIndex);

        void OnShipDeath();
    }


    // 自己和锁定目标设置 因为发射可能是一瞬间的 所以设置信息 需要单独设置接口分开 而不是整合成一个
    // 自已需要的
    // 目标状态
    public interface IShipSuperWeaponController
    {
        void Release();
        void SetWeaponTraceTarget(BulletTargetProviderWarpper traceTarget);
        BulletTargetProviderWarpper GetWeaponTraceTarget();

        void SetSuperWeaponEffectDesc(PrefabSuperWeaponEffectDesc weaponEffectDesc);

        Transform StartCharge(int unitIndex, BulletTargetProviderWarpper target, float chargeTime);
        void StartFire(int uintIndex, BulletTargetProviderWarpper target, float lastTime = -1.0f, Transform defaultLaunchPoint = null);
        void StopAllFire();
        void StopAllCharge();

        void LoseTraceTarget(IBulletTargetProvider target);

        BulletLaunchInfo GetBulletLaunchInfo(int uintIndex, bool isCalcLaunchPoint = true);

        void AddChargePoint(uint processId, ushort unitIndex, Transform chargePoint);

        Transform GetAndRemoveChargePoint(uint processId, ushort unitIndex);
    }
}

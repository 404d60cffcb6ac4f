/*
 * Extends the target contract with what bullets use. It gives an aim point in the target's local
 * space, hit-point queries with and without penetration, a hit callback, and scale and shield
 * checks.
 */
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public interface IBulletTargetProvider : ISpaceTargetProvider
    {
        Vector3 GetLocalTargetAimPointForHit();

        void GetLocalHitPoint(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit, out Vector3 localHitPoint, out Vector3 localHitPointNormal, out bool isHitOnShield);
        /// <summary>
        /// Unlike GetLocalHitPoint, which returns nothing, this returns a bool on top of its out
        /// values.
        /// </summary>
        bool GetLocalHitPointAfterPenetration(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit, out Vector3 localHitPoint, out Vector3 localHitPointNormal, 
                                              out Vector3 localHitPointAfterPenetration, out Vector3 localHitPointNormalAfterPenetration, out bool isHitOnShield);
        void OnBulletHit(Vector3 worldHitPoint, bool isHitOnShield);
        float GetTargetScale();

        bool IsTargetHasShield();
    }
}

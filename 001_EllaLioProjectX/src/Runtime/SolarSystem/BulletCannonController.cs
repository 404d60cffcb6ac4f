/*
 * Moves a cannon bullet's effect object each frame along a straight line from its launch point to
 * the target's current hit position, driven by the time left before the fly-out time, and raises
 * the hit once that time is reached; after a hit, it keeps the hit effect following the target.
 */
using EllaLio.ZendaNex.Runtime;
using System;
using UnityEngine;


namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class BulletCannonController: BulletObjectController
    {        
        /// <summary>
        /// 更新子弹飞行状态 
        /// </summary>
        protected override void UpdateBulletFly()
        {            
            if (IsBulletHit())
            {
                SetOnHitEffectFollowTarget();
                return;
            }            
            // Remaining flight time as a fraction of m_bulletFlyTime: with a 2 s flight and 0.5 s
            // left, percentage is 0.25, so the bullet sits a quarter of the way back from the
            // target toward the launch point. Vector3.Lerp clamps negative values, so the bullet
            // holds at the target.
            TimeSpan tsFlyOutTime = m_currFlyOutTime - Timer.m_currTime;
            double flyOutTime = tsFlyOutTime.TotalSeconds;
            float percentage = (float)(flyOutTime / m_bulletFlyTime);
            Vector3 worldTargetOnHitPosition = m_bulletTarget.GetWorldTargetOnHitPosition();
            Vector3 worldBulletCurrentPosition = Vector3.Lerp(worldTargetOnHitPosition, m_worldBulletLaunchInitPosition, percentage);
            m_bulletEffectObject.transform.position = worldBulletCurrentPosition;
            
            // Orientation follows the fixed launch-to-target line, not the movement between
            // frames.
            Vector3 dir = worldTargetOnHitPosition - m_worldBulletLaunchInitPosition;
            dir.Normalize();
            m_bulletEffectObject.transform.rotation = Quaternion.FromToRotation(m_bulletEffectObjectInitDir, dir);

            UpdateTrailScale();

            if (Timer.m_currTime >= m_currFlyOutTime)
            {
                OnBulletHit(m_bulletTarget.GetWorldTargetOnHitPosition());
            }            
        }

        /// <summary>
        /// OnHit状态子弹飞行更新
        /// </summary>
        protected override void UpdateBulletOnHit()
        {
            base.UpdateBulletOnHit();

            UpdateTrailScale();            
        }
        protected override void SetBulletObjectScale(GameObject bulletObject)
        {
            base.SetBulletObjectScale(bulletObject);
        }

        protected override void ResetEffect(GameObject go)
        {
            base.ResetEffect(go);
        }

        protected void UpdateTrailScale()
        {
        }
    }
}

/*
 * Moves a plasma bullet effect in a straight line from its launch point to the target's current
 * hit point over the flight time, then passes to the base hit handling. It also scales the trail
 * renderer by the bullet scale. ResetEffect divides that scale back out, so a pooled object
 * returns to its prefab trail values as long as m_bulletScale has not changed in between.
 */
using EllaLio.ZendaNex.Runtime;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class BulletPlasmaController : BulletObjectController
    {
        [HotFix]
        protected override void UpdateBulletFly()
        {
            if (IsBulletHit())
            {
                SetOnHitEffectFollowTarget();
            }
            else
            {
                var time = m_currFlyOutTime - Timer.m_currTime;
                double secondTime = time.TotalSeconds;
                // Progress starts at 1 at launch, falls to 0 at arrival and goes negative after
                // that. With m_bulletFlyTime 2 and 0.5 s left it is 0.25, which puts the bullet
                // three quarters of the way to the target. Vector3.Lerp clamps, so later frames
                // sit on the target.
                float flyProgress = (float)(secondTime / m_bulletFlyTime);
                Vector3 targetPosition = m_bulletTarget.GetWorldTargetOnHitPosition();
                Vector3 bulletPosition = Vector3.Lerp(targetPosition, m_worldBulletLaunchInitPosition, flyProgress);
                m_bulletEffectObject.transform.position = bulletPosition;

                var currMainDir = targetPosition - m_worldBulletLaunchInitPosition;
                currMainDir.Normalize();
                m_bulletEffectObject.transform.rotation = Quaternion.FromToRotation(m_bulletEffectObjectInitDir, currMainDir);
                if (Timer.m_currTime >= m_currFlyOutTime)
                {
                    OnBulletHit(m_bulletTarget.GetWorldTargetOnHitPosition());
                }
            }
        }

        [HotFix]
        protected override void SetBulletObjectScale(GameObject bulletObject)
        {
            base.SetBulletObjectScale(bulletObject);

            var trailRender = bulletObject.GetComponentInChildren<TrailRenderer>(true);
            if (trailRender != null)
            {
                trailRender.time = trailRender.time * m_bulletScale;
                trailRender.startWidth = trailRender.startWidth * m_bulletScale;
                trailRender.endWidth = trailRender.endWidth * m_bulletScale;
            }
        }

        [HotFix]
        protected override void ResetEffect(GameObject go)
        {
            var trailRender = go.GetComponentInChildren<TrailRenderer>(true);
            if (trailRender != null)
            {
                trailRender.Clear();
                trailRender.time = trailRender.time / m_bulletScale;
                trailRender.startWidth = trailRender.startWidth / m_bulletScale;
                trailRender.endWidth = trailRender.endWidth / m_bulletScale;
            }
            base.ResetEffect(go);
        }
    }
}

/*
 * Draws a laser bullet as line renderers stretched each frame from the launch point to the
 * target's on-hit position. An on-hit effect sits at the target, facing back along the beam. While
 * flying, the bullet calls OnBulletHit on the target about every 0.3 seconds. StopBulletFly, a
 * destroyed target or an elapsed fly-out time under auto-destroy switches the effect to the OnHit
 * state, where only the beam keeps following. A pinned LOD level overrides the level passed to
 * OnBulletEffectLODLevelChanged, and the source target wrapper is freed through SpaceEffectManager
 * on destroy.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Runtime.SolarSystem;
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class BulletLaserController : BulletObjectController
    {
        #region interface

        public override void Reset()
        {
            // Clears the launch offset and the LOD pin before the base reset, so a reused bullet
            // does not keep them.
            this.m_localBulletLaunchPosition = Vector3.zero;
            this.m_isFixedBulletEffectLODLevel = false;
            this.m_fixedBulletEffectLODLevel = 0;
            base.Reset();
        }

        public override void StartBulletFly()
        {
            base.StartBulletFly();
            // The first hit call waits 0.3 seconds after the beam appears.
            this.m_preOnHitOutTime = Timer.m_currTime.AddSeconds(m_preOnHitDelayTime);
            ShowOnHitEffectObject(true, base.m_bulletTarget.GetWorldTargetOnHitPosition());
        }

        public override void StopBulletFly()
        {
            ShowOnHitEffectObject(false, Vector3.zero);
            SetBulletEffectObjectState(BulletControllerState.OnHit);
            this.m_isAutoDestroy = true;
            // Lifetime is pushed five seconds past the current time.
            this.m_currLifeTime = Timer.m_currTime.AddSeconds(5d);
        }

        /// <summary>
        /// Object scale is left unchanged here. The laser is sized instead through line widths
        /// multiplied by m_bulletScale in UpdateLaserEffectLocation.
        /// </summary>
        protected override void SetBulletObjectScale(GameObject bulletObject)
        {
        }

        protected override float CalcBulletLifeTime()
        {
            // Example: a fly time of 2 seconds gives a lifetime of 7 seconds.
            return this.m_bulletFlyTime + 5f;
        }

        protected override void ShowBulletEffectObject(bool isShow)
        {
            if (this.m_bulletEffectObject != null)
            {
                if (isShow == true)
                {
                    // Placed at the initial launch point before activation, so the first visible
                    // frame starts from the launch point.
                    this.m_bulletEffectObject.transform.position = this.m_worldBulletLaunchInitPosition;
                }

                this.m_bulletEffectObject.SetActive(isShow);
            }
        }

        protected override void UpdateBulletFly()
        {
            // Once auto-destroy is set and the fly-out time has passed, the hit effect is hidden
            // and the state switches to OnHit. Until then, both the beam and the hit effect follow
            // the target.
            if (this.m_isAutoDestroy && Timer.m_currTime >= this.m_currFlyOutTime)
            {
                ShowOnHitEffectObject(false, Vector3.zero);
                SetBulletEffectObjectState(BulletControllerState.OnHit);
            }
            else
            {
                UpdateLaserEffectLocation();
                UpdateLaserOnHitEffectLocation();
            }
        }

        protected override void UpdateBulletOnHit()
        {
            UpdateLaserEffectLocation();
        }

        protected void UpdateLaserEffectLocation()
        {
            Vector3 workOnHitEffectPos = this.m_bulletTarget.GetWorldTargetOnHitPosition();
            Vector3 delta = workOnHitEffectPos - this.m_worldBulletLaunchInitPosition;
            delta.Normalize();
            // The beam direction comes from the initial launch position, while the position set
            // below uses the current launch point.
            this.m_bulletEffectObject.transform.rotation = Quaternion.FromToRotation(this.m_bulletEffectObjectInitDir, delta);
            Vector3 bulletLaunchPosition;
            if (this.m_bulletSrcTarget != null && this.m_bulletSrcTarget.IsTargetDestoryed())
            {
                 bulletLaunchPosition = this.m_bulletSrcTarget.GetWorldTargetLocation();
            }
            else
            {
                 bulletLaunchPosition = this.m_bulletLaunchTransform.TransformPoint(this.m_localBulletLaunchPosition);
            }
            this.m_bulletEffectObject.transform.position = bulletLaunchPosition;

            if (this.m_laserLineRenders != null)
            {
                foreach (LineRenderer laserLineRender in this.m_laserLineRenders)
                {
                    // Width is m_bulletScale times the per-line width. For example, scale 2 and
                    // width 0.5 give 1.
                    float scaleWidth = GetLineRenderScaleWidth(laserLineRender);
                    laserLineRender.startWidth = this.m_bulletScale * scaleWidth;
                    laserLineRender.endWidth = this.m_bulletScale * scaleWidth;
                    laserLineRender.SetPosition(0, bulletLaunchPosition);
                    laserLineRender.SetPosition(1, workOnHitEffectPos);
                }

            }
        }

        protected void UpdateLaserOnHitEffectLocation()
        {
            Vector3 workOnHitEffectPos = this.m_bulletTarget.GetWorldTargetOnHitPosition();
            Vector3 delta = workOnHitEffectPos - this.m_worldBulletLaunchInitPosition;
            if (this.m_onHitEffectObject != null)
            {
                this.m_onHitEffectObject.transform.position = workOnHitEffectPos;
                this.m_onHitEffectObject.transform.rotation = Quaternion.FromToRotation(this.m_onHitEffectOjbectInitDir, -delta);
            }

            // The next deadline is counted from the current time, not from the old deadline, so at
            // low frame rates hits come less often than every 0.3 seconds.
            if (this.m_bulletTarget != null && this.m_preOnHitOutTime < Timer.m_currTime)
            {
                this.m_preOnHitOutTime = Timer.m_currTime.AddSeconds(m_preOnHitDelayTime);
                this.m_bulletTarget.OnBulletHit(workOnHitEffectPos, this.m_bulletTarget.IsTargetHasShield());
            }
        }

        protected override void OnBulletEffectLODLevelChanged(int LODLevel)
        {
            // While a level is pinned, the requested level is ignored. Line renderers are then
            // collected again from the chosen LOD object, inactive ones included. The old array is
            // kept if that object is null.
            if (this.m_isFixedBulletEffectLODLevel)
            {
                base.OnBulletEffectLODLevelChanged(this.m_fixedBulletEffectLODLevel);
                if (this.m_bulletEffectLODObjectArray[this.m_fixedBulletEffectLODLevel] != null)
                {
                    this.m_laserLineRenders = this.m_bulletEffectLODObjectArray[this.m_fixedBulletEffectLODLevel].GetComponentsInChildren<LineRenderer>(true);
                }
            }
            else
            {
                base.OnBulletEffectLODLevelChanged(LODLevel);
                if (this.m_bulletEffectLODObjectArray[LODLevel] != null)
                {
                    this.m_laserLineRenders = this.m_bulletEffectLODObjectArray[LODLevel].GetComponentsInChildren<LineRenderer>(true);
                }
            }
        }

        private float GetLineRenderScaleWidth(LineRenderer lineRender)
        {
            LineRenderParamDesc paramDesc = lineRender.GetComponent<LineRenderParamDesc>();
            if (paramDesc != null)
            {
                return paramDesc.m_lineRenderWidth;
            }

            // Without a LineRenderParamDesc, the width factor falls back to 1 after logging an
            // error.
            Debug.LogError(string.Format("lineRender {0} has not bind lineRendeParam", lineRender.gameObject.name));
            return 1f;
        }
        // 固定特效Lod Level
        public void SetFixedBulletEffectLODLevel(int LODLevel)
        {
            this.m_isFixedBulletEffectLODLevel = true;
            this.m_fixedBulletEffectLODLevel = LODLevel;
        }

        // 设置子弹发射位置
        public void SetLocalBulletLaunchLocation (Vector3 localLaunchLocation)
        {
            this.m_localBulletLaunchPosition = localLaunchLocation;
        }

        protected override void OnBulletTargetDestory(object obj)
        {
            base.OnBulletTargetDestory(obj);
            SetBulletEffectObjectState(BulletControllerState.OnHit);
            ShowOnHitEffectObject(false, Vector3.zero);
        }

        protected override void OnBulletDestroy()
        {
            // Freed before the base destroy and then cleared, so this bullet does not free the
            // same wrapper again.
            SpaceEffectManager.Instance.FreeBulletTarget(this.m_bulletSrcTarget);
            this.m_bulletSrcTarget = null;
            base.OnBulletDestroy();
        }
        
        public void SetBulletSrcTarget(BulletTargetProviderWarpper srcTarget)
        {
            this.m_bulletSrcTarget = srcTarget;
        }

        #endregion
        protected BulletTargetProviderWarpper m_bulletSrcTarget = null;
        protected LineRenderer[] m_laserLineRenders = null;
        protected bool m_isFixedBulletEffectLODLevel = false;// 是否固定特效LOD级别
        protected int m_fixedBulletEffectLODLevel = 0;// 固定特效LOD级别
        protected DateTime m_preOnHitOutTime;
        protected const float m_preOnHitDelayTime = 0.3f;

        /// <summary>
        /// An offset in the launch transform's local space, used while the beam follows the launch
        /// transform.
        /// </summary>
        protected Vector3 m_localBulletLaunchPosition = Vector3.zero;
        
    }


}

/*
 * Drives a guided missile bullet: on StartBulletFly it lazily adds a BulletMissileFlyController to
 * the effect object, loading its type by name, and feeds it speed, launch transform, source scale
 * and source target location. Each UpdateBulletFly then steers the missile toward the bullet
 * target's on-hit position, forces a hit once the fly-out time passes, or keeps the on-hit effect
 * following the target after a hit. The fly controller reports hits and the start of guided flight
 * back through events. The missile also presents itself as a target through two interfaces, so
 * others can aim at it and hear of its destruction. SetSrcTarget must be called before
 * StartBulletFly, and the source target is handed back to SpaceEffectManager when the bullet is
 * destroyed.
 */
using UnityEngine;
using System;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class BulletMissileController : BulletObjectController, IBulletTargetProvider, ISpaceTargetProvider
    {
        /// <summary>
        /// Source target wrapper, read for launch location and scale during flight and released on
        /// destroy, so it must be set through SetSrcTarget before StartBulletFly.
        /// </summary>
        protected BulletTargetProviderWarpper m_srcTarget;
        /// <summary>
        /// Created on first flight and kept across Reset, so its event handlers are subscribed once
        /// per controller.
        /// </summary>
        protected BulletMissileFlyController m_missileFlyCtrl;

        protected float m_missileFlySpeed;

        protected uint m_bulletProcessId = 0;
        protected int m_bulletIndex = 0;

        protected bool m_isForceExplosion;

        /// <summary>
        /// Type name resolved through ClassLoader at runtime when the fly component is added.
        /// </summary>
        protected static TypeDNName m_missileFlyTypeDNName = new TypeDNName(
            "Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletMissileFlyController");

        public float MissileFlySpeed
        {
            get { return m_missileFlySpeed; }
            set { m_missileFlySpeed = value; }
        }

        public uint BulletProcessID
        {
            get { return this.m_bulletProcessId; }
            set { this.m_bulletProcessId = value; }
        }

        public int BulletIndex
        {
            get { return this.m_bulletIndex; }
            set { this.m_bulletIndex = value; }
        }

        public override void Reset()
        {
            // Default speed restored for reuse, and the fly controller's timing values are zeroed
            // so the next StartBulletFly begins from a cleared state.
            m_missileFlySpeed = 50;
            m_bulletProcessId = 0;
            m_bulletIndex = 0;

            m_isForceExplosion = false;

            if (null != m_missileFlyCtrl)
            {
                m_missileFlyCtrl.EndGuideTime = 0.0f;
                m_missileFlyCtrl.Velocity = 0.0f;
                m_missileFlyCtrl.LaunchUnguideTime = 0.0f;
                m_missileFlyCtrl.LaunchGuideTime = 0.0f;

            }
            base.Reset();
        }
        public override void StartBulletFly()
        {
            base.StartBulletFly();

            // The null check keeps a reused missile from adding a second component and subscribing
            // OnHitTarget twice.
            if (null == m_missileFlyCtrl)
            {
                var type = ClassLoader.Instance.LoadType(m_missileFlyTypeDNName);
                m_missileFlyCtrl = m_bulletEffectObject.AddComponent(type) as BulletMissileFlyController;
                m_missileFlyCtrl.EventOnHit += OnHitTarget;
                m_missileFlyCtrl.EventOnStartGuideFly += OnMissileStartGuideFly;
            }



            // Settings are pushed on every launch, because Reset cleared the controller's values
            // and speed may differ per shot.
            m_missileFlyCtrl.Velocity = m_missileFlySpeed;
            m_missileFlyCtrl.LaunchLocation = m_bulletLaunchTransform;
            m_missileFlyCtrl.SrcShipScale = m_srcTarget.GetTargetScale();
            m_missileFlyCtrl.Init(m_srcTarget.GetWorldTargetLocation(), m_bulletFlyTime);
        }
        public void SetSrcTarget(BulletTargetProviderWarpper srcTarget)
        {
            m_srcTarget = srcTarget;
        }
        protected override void OnBulletDestroy()
        {
            // Hands the source wrapper back before base cleanup and clears the field so a reused
            // missile holds no stale source.
            SpaceEffectManager.Instance.FreeBulletTarget(m_srcTarget);
            m_srcTarget = null;
            base.OnBulletDestroy();
        }
        protected override float CalcBulletLifeTime()
        {
            // Fly time plus the on-hit effect time with a floor of 5 seconds, padded by 20
            // percent; e.g. fly 3 s with effect 2 s gives (3 + 5) * 1.2 = 9.6 s, with effect 7 s
            // gives (3 + 7) * 1.2 = 12 s.
            return (m_bulletFlyTime + (m_onHitEffectLastTime > 5f ? m_onHitEffectLastTime : 5f)) * 1.2f;
        }
        protected override void UpdateBulletFly()
        {
            // Once hit, the missile no longer steers; only the on-hit effect is moved with the
            // target.
            if (IsBulletHit())
            {
                SetOnHitEffectFollowTarget();
            }
            else if (Timer.m_currTime >= m_currFlyOutTime)
            {
                // 超时销毁。可能是因为速度太慢的原因，强行结束。
                ForceBulletOnHit();
            }
            else
            {
                // 追踪导弹的追踪飞行
                m_missileFlyCtrl.UpdateMissileFly(m_srcTarget.GetWorldTargetLocation(), m_bulletTarget.GetWorldTargetOnHitPosition());
            }
        }
        protected override void OnBulletHit(Vector3 worldOnHitLocation)
        {
            base.OnBulletHit(worldOnHitLocation);
            // Destruction is deferred 2 seconds after the hit.
            DestroyBulletLater(2f);
        }
        protected void ForceBulletOnHit()
        {
            // Marks the hit as forced and uses the target's on-hit position, since the missile
            // never reached it.
            m_isForceExplosion = true;
            OnBulletHit(m_bulletTarget.GetWorldTargetOnHitPosition());
        }
        protected override void ShowBulletEffectObject(bool isShow)
        {
            base.ShowBulletEffectObject(isShow);
            if (null != m_bulletEffectObject)
            {
                m_bulletEffectObject.SetActive(isShow);
                if (isShow)
                {
                    // 理论上，这里应该在初始化的时候设置一次就好，现在的特效的问题是动画那里会影响transaform。
                    m_bulletEffectObject.transform.position = m_worldBulletLaunchInitPosition;
                    // Rotates the effect's initial direction onto the launcher's forward axis.
                    m_bulletEffectObject.transform.rotation = Quaternion.FromToRotation(
                        m_bulletEffectObjectInitDir, m_bulletLaunchTransform.forward);
                }
            }
        }
        protected void OnHitTarget()
        {
            // Called by the fly controller's hit event; the hit point is wherever the effect
            // object currently is.
            OnBulletHit(m_bulletEffectObject.transform.position);
        }
        protected void OnMissileStartGuideFly()
        {
            // Raised by the fly controller when guided flight begins, switching the effect to its
            // burst state.
            SetBulletEffectObjectState(BulletControllerState.BurstFly);
        }

        #region ISpaceTargetProvider
        /// <summary>
        /// Destroy listeners registered through the interface are kept on the bullet's own destroy
        /// event, so they fire when this missile is destroyed.
        /// </summary>
        void ISpaceTargetProvider.RegisterTargetDestroyEvent(Action<System.Object> onTargetDestroy)
        {
            RegisterTargetDestroyEvent(onTargetDestroy);
        }
        void ISpaceTargetProvider.UnregisterTargetDestroyEvent(Action<System.Object> onTargetDestroy)
        {
            UnregisterTargetDestroyEvent(onTargetDestroy);
        }
        Transform ISpaceTargetProvider.GetTargetTransform()
        {
            return GetTargetTransform();
        }
        float ISpaceTargetProvider.GetTargetSize() { return 1; }
        #endregion
        #region IBulletTargetProvider
        Vector3 IBulletTargetProvider.GetLocalTargetAimPointForHit() { return GetLocalTargetAimPointForHit(); }
        void IBulletTargetProvider.GetLocalHitPoint(Vector3 worldBulletLocation, Vector3 localAimPoint, Boolean isHit,
                                                    out Vector3 localHitPoint, out Vector3 localHitPointNormal, out Boolean isHitOnShield)
        {
            isHitOnShield = false;
            GetLocalHitPoint(worldBulletLocation, localAimPoint, isHit, out localHitPoint, out localHitPointNormal);
        }
        /// <summary>
        /// Penetration is not modelled: outputs are zero points with up normals and the method
        /// reports false.
        /// </summary>
        Boolean IBulletTargetProvider.GetLocalHitPointAfterPenetration(Vector3 worldBulletLocation,
                                                                       Vector3 localAimPoint, Boolean isHit, out Vector3 localHitPoint, out Vector3 localHitPointNormal,
                                                                       out Vector3 localHitPointAfterPenetration, out Vector3 localHitPointNormalAfterPenetration,
                                                                       out bool isHitOnShield)
        {
            isHitOnShield = false;
            localHitPoint = Vector3.zero;
            localHitPointNormal = Vector3.up;
            localHitPointAfterPenetration = Vector3.zero;
            localHitPointNormalAfterPenetration = Vector3.up;

            return false;
        }
        void IBulletTargetProvider.OnBulletHit(Vector3 worldHitPoint, bool isHitOnShield) { }
        /// <summary>
        /// The missile never reports a shield, matching the false isHitOnShield outputs above.
        /// </summary>
        Boolean IBulletTargetProvider.IsTargetHasShield() { return false; }
        #endregion

        protected void RegisterTargetDestroyEvent(Action<System.Object> onTargetDestroy)
        {
            m_eventOnBulletDestory.AddAction(onTargetDestroy);
        }
        protected void UnregisterTargetDestroyEvent(Action<System.Object> onTargetDestroy)
        {
            m_eventOnBulletDestory.RemoveAction(onTargetDestroy);
        }
        protected Transform GetTargetTransform()
        {
            // Aim at the visible effect object when it exists, otherwise at this controller's own
            // transform.
            if (null != m_bulletEffectObject)
            {
                return m_bulletEffectObject.transform;
            }
            else
            {
                return transform;
            }
        }
        protected Vector3 GetLocalTargetAimPointForHit()
        {
            return Vector3.zero;
        }
        protected void GetLocalHitPoint(Vector3 worldBulletLocation, Vector3 localAimPoint, Boolean isHit,
                                        out Vector3 localHitPoint, out Vector3 localHitPointNormal)
        {
            // The hit point is the local origin with a zero normal, matching the zero aim point.
            localHitPoint = Vector3.zero;
            localHitPointNormal = Vector3.zero;
        }

        float IBulletTargetProvider.GetTargetScale() { return 1; }
    }
}

/*
 * Tracks a bullet's target, either by following a source target provider live or by holding a
 * fixed world position. The constructors start in Position mode and create one destroy callback
 * per instance. SetTarget with a provider subscribes that callback to the source's destroy event
 * and switches to Transform mode. When the source is destroyed, OnBulletTargetDestory records the
 * transform's last position, unsubscribes and drops the source, so later location queries return
 * that stored point. Most other queries forward to the source when there is one and otherwise
 * return zero, false, null or 1.
 */
namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    using System;
    using UnityEngine;

    public class BulletTargetProviderWarpper : IBulletTargetProvider, ISpaceTargetProvider
    {
        /// <summary>
        /// Built once per instance so that Register and Unregister get the same delegate; a new
        /// delegate at each call would not match the one subscribed.
        /// </summary>
        protected Action<object> m_onTargetDestroyAction;
        /// <summary>
        /// Transform means location queries read m_srcTarget's transform live; Position means they
        /// return m_worldTargetFinalPosition.
        /// </summary>
        protected BulletTargetType m_bulletTargetType;
        /// <summary>
        /// Set by AllocOnHitPos; GetWorldTargetOnHitPosition reads it as a target-local point when
        /// m_isHit is true and as a plain world offset otherwise.
        /// </summary>
        protected Vector3 m_localTargetOnHitPosition;
        protected Vector3 m_worldTargetFinalPosition;
        protected bool m_isHit;
        protected IBulletTargetProvider m_srcTarget;

        public BulletTargetProviderWarpper()
        {
            this.m_bulletTargetType = BulletTargetType.Position;
            this.m_onTargetDestroyAction = new Action<object>(this.OnBulletTargetDestory);
        }

        public BulletTargetProviderWarpper(Vector3 worldPos)
        {
            this.m_bulletTargetType = BulletTargetType.Position;
            this.m_onTargetDestroyAction = new Action<object>(this.OnBulletTargetDestory);
            this.SetTarget(worldPos);
        }

        public BulletTargetProviderWarpper(IBulletTargetProvider srcTarget)
        {
            this.m_bulletTargetType = BulletTargetType.Position;
            this.m_onTargetDestroyAction = new Action<object>(this.OnBulletTargetDestory);
            this.SetTarget(srcTarget);
        }

        /// <summary>
        /// Asks the source for a local hit point with a zero aim point and discards the normal and
        /// shield outputs. With no source the offset is zero, so a Position-mode target is hit
        /// exactly at its stored point.
        /// </summary>
        public void AllocOnHitPos(Vector3 bulletWorldLocation, bool isHit)
        {
            Vector3 vector;
            bool flag;
            this.m_isHit = isHit;
            if (this.m_srcTarget != null)
            {
                this.m_srcTarget.GetLocalHitPoint(bulletWorldLocation, Vector3.zero, this.m_isHit, out this.m_localTargetOnHitPosition, out vector, out flag);
            }
            else
            {
                this.m_localTargetOnHitPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Forwards to the source unchanged; with no source every output is zero or false.
        /// </summary>
        public void GetLocalHitPoint(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit, out Vector3 localHitPoint, out Vector3 localHitPointNormal, out bool isHitOnShield)
        {
            if (this.m_srcTarget != null)
            {
                this.m_srcTarget.GetLocalHitPoint(worldBulletLocation, localAimPoint, isHit, out localHitPoint, out localHitPointNormal, out isHitOnShield);
            }
            else
            {
                localHitPoint = Vector3.zero;
                localHitPointNormal = Vector3.zero;
                isHitOnShield = false;
            }
        }

        /// <summary>
        /// Returns false with all outputs zeroed when there is no source.
        /// </summary>
        public bool GetLocalHitPointAfterPenetration(Vector3 worldBulletLocation, Vector3 localAimPoint, bool isHit, out Vector3 localHitPoint, out Vector3 localHitPointNormal, out Vector3 localHitPointAfterPenetration, out Vector3 localHitPointNormalAfterPenetration, out bool isHitOnShield)
        {
            if (this.m_srcTarget != null)
            {
                return this.m_srcTarget.GetLocalHitPointAfterPenetration(worldBulletLocation, localAimPoint, isHit, out localHitPoint, out localHitPointNormal, out localHitPointAfterPenetration, out localHitPointNormalAfterPenetration, out isHitOnShield);
            }
            localHitPoint = Vector3.zero;
            localHitPointNormal = Vector3.zero;
            localHitPointAfterPenetration = Vector3.zero;
            localHitPointNormalAfterPenetration = Vector3.zero;
            isHitOnShield = false;
            return false;
        }

        public Vector3 GetLocalTargetAimPointForHit()
        {
            return ((this.m_srcTarget == null) ? Vector3.zero : this.m_srcTarget.GetLocalTargetAimPointForHit());
        }

        public Vector3 GetLocalTargetOnHitPosition()
        {
            return this.m_localTargetOnHitPosition;
        }

        /// <summary>
        /// Example: a transform at (5,0,0), rotated 90 degrees about Y with unit scale, and a
        /// stored offset of (0,0,1). A hit gives about (6,0,0) because TransformPoint applies the
        /// rotation. A miss gives (5,0,1) because the offset is only added.
        /// </summary>
        public Vector3 GetWorldTargetOnHitPosition()
        {
            if (this.m_bulletTargetType == BulletTargetType.Position)
            {
                return this.m_worldTargetFinalPosition;
            }
            if (this.m_bulletTargetType == BulletTargetType.Transform)
            {
                if (this.m_isHit)
                {
                    return this.m_srcTarget.GetTargetTransform().TransformPoint(this.m_localTargetOnHitPosition);
                }
                return this.m_srcTarget.GetTargetTransform().position + this.m_localTargetOnHitPosition;
            }
            // Reached only for a value outside the two enum members.
            return Vector3.zero;
        }

        public Vector3 GetWorldTargetLocation()
        {
            if (this.m_bulletTargetType == BulletTargetType.Position)
            {
                return this.m_worldTargetFinalPosition;
            }
            if (this.m_bulletTargetType == BulletTargetType.Transform)
            {
                return this.m_srcTarget.GetTargetTransform().position;
            }
            return Vector3.zero;
        }

        public UnityEngine.Transform GetTargetTransform()
        {
            return ((this.m_srcTarget == null) ? null : this.m_srcTarget.GetTargetTransform());
        }

        public float GetTargetSize()
        {
            return ((this.m_srcTarget == null) ? 1f : this.m_srcTarget.GetTargetSize());
        }

        public float GetTargetScale()
        {
            return ((this.m_srcTarget == null) ? 1f : this.m_srcTarget.GetTargetScale());
        }

        /// <summary>
        /// True whenever the wrapper is in Position mode, including a target set from a world
        /// position that never had a source.
        /// </summary>
        public bool IsTargetDestoryed()
        {
            return (this.m_bulletTargetType == BulletTargetType.Position);
        }

        /// <summary>
        /// Reference comparison, so another wrapper around the same source does not match. After
        /// the source is dropped, passing null returns true.
        /// </summary>
        public bool IsTheSameWithSrcTarget(IBulletTargetProvider target)
        {
            return ReferenceEquals(target, this.m_srcTarget);
        }

        public bool IsTargetHasShield()
        {
            return ((this.m_srcTarget != null) && this.m_srcTarget.IsTargetHasShield());
        }

        public void OnBulletHit(Vector3 worldHitPoint, bool isHitOnShield)
        {
            if (this.m_srcTarget != null)
            {
                this.m_srcTarget.OnBulletHit(worldHitPoint, isHitOnShield);
            }
        }

        /// <summary>
        /// If the transform is already null, the previously stored final position is kept.
        /// </summary>
        protected void OnBulletTargetDestory(object obj)
        {
            if (this.m_srcTarget != null)
            {
                this.m_bulletTargetType = BulletTargetType.Position;
                if (this.m_srcTarget.GetTargetTransform() != null)
                {
                    this.m_worldTargetFinalPosition = this.m_srcTarget.GetTargetTransform().position;
                }
                if (this.m_srcTarget != null)
                {
                    this.m_srcTarget.UnregisterTargetDestroyEvent(this.m_onTargetDestroyAction);
                    this.m_srcTarget = null;
                }
            }
        }

        /// <summary>
        /// Leaves the cached delegate in place so that a later SetTarget can reuse the wrapper. The
        /// final position is zeroed even when there was no source.
        /// </summary>
        public void Release()
        {
            if (this.m_srcTarget != null)
            {
                this.m_srcTarget.UnregisterTargetDestroyEvent(this.m_onTargetDestroyAction);
                this.m_srcTarget = null;
                this.m_bulletTargetType = BulletTargetType.Position;
            }
            this.m_worldTargetFinalPosition = Vector3.zero;
        }

        /// <summary>
        /// Subscribes the caller's callback on the source itself, not on this wrapper. Without a
        /// source the call does nothing.
        /// </summary>
        public void RegisterTargetDestroyEvent(Action<object> onTargetDestroy)
        {
            if (this.m_srcTarget != null)
            {
                this.m_srcTarget.RegisterTargetDestroyEvent(onTargetDestroy);
            }
        }

        public void SetTarget(Vector3 worldPos)
        {
            this.m_worldTargetFinalPosition = worldPos;
            this.m_bulletTargetType = BulletTargetType.Position;
        }

        /// <summary>
        /// A null source only changes the mode and position; any current m_srcTarget and its
        /// subscription stay in place.
        /// </summary>
        public void SetTarget(IBulletTargetProvider srcTarget)
        {
            if (srcTarget == null)
            {
                this.m_bulletTargetType = BulletTargetType.Position;
                this.m_worldTargetFinalPosition = Vector3.zero;
            }
            else
            {
                // Unsubscribing first stops the old source's destruction from resetting this
                // wrapper. Setting the same source again unsubscribes and then resubscribes,
                // leaving one subscription.
                if (this.m_srcTarget != null)
                {
                    this.m_srcTarget.UnregisterTargetDestroyEvent(this.m_onTargetDestroyAction);
                }
                this.m_srcTarget = srcTarget;
                this.m_srcTarget.RegisterTargetDestroyEvent(this.m_onTargetDestroyAction);
                this.m_bulletTargetType = BulletTargetType.Transform;
            }
        }

        public void UnregisterTargetDestroyEvent(Action<object> onTargetDestroy)
        {
            if (this.m_srcTarget != null)
            {
                this.m_srcTarget.UnregisterTargetDestroyEvent(onTargetDestroy);
            }
        }

        /// <summary>
        /// Transform is used only while a non-null source is held.
        /// </summary>
        protected enum BulletTargetType
        {
            Transform = 0,
            Position = 1
        }
    }
}

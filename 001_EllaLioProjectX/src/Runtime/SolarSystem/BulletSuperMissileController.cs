/*
 * Flies a pooled bullet along a curved, missile-like path toward its target and reports the bullet
 * itself as a target others can aim at. StartBulletFly reads the shape descriptor, picks a
 * randomized approach direction, then creates or reuses a separate fly component and wires its hit
 * and guide events back here. Each UpdateBulletFly recomputes three key points from the target's
 * current location and passes them to that component, forcing a hit once the fly-out time passes.
 * SetSrcTarget must run before StartBulletFly, which reads the source target; OnBulletDestroy
 * hands it back to SpaceEffectManager and clears it.
 */
using System;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using Dest.Math;
using Vector3 = UnityEngine.Vector3;
using Quaternion = UnityEngine.Quaternion;


namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    // 主要服务于超级导弹的子弹控制器
    public class BulletSuperMissileController : BulletObjectController, IBulletTargetProvider, ISpaceTargetProvider
    {

        /// <summary>
        /// Shape tuning read from the effect object on each launch; CalcMissileFlyKeyPoint needs it
        /// to be non-null.
        /// </summary>
        protected PrefabSuperMissileDesc m_superMissileDesc;
        /// <summary>
        /// Launch-side target wrapper, set through SetSrcTarget and released in OnBulletDestroy.
        /// </summary>
        protected BulletTargetProviderWarpper m_srcTarget;
        /// <summary>
        /// Added to the effect object once and kept for later launches of this pooled bullet; Reset
        /// only zeroes its velocity.
        /// </summary>
        protected BulletSuperMissileFlyController m_superMissileFlyCtrl;

        /// <summary>
        /// Unit vector leading outward from the target, fixed for one launch by
        /// GenerateMissileOnHitDir; all three key points are offset along it.
        /// </summary>
        protected Vector3 m_missileOnHitDir;
        /// <summary>
        /// Raised middle point of the curve, rebuilt every update from the launch and target
        /// positions.
        /// </summary>
        protected Vector3 m_missileFlyUpPoint;
        protected Vector3 m_missileFlyKeyDownPoint1;        // 离目标很近的一个点，在这个地方开始就俯冲了
        protected Vector3 m_missileFlyKeyDownPoint2;

        protected float m_missileFlySpeed;
        protected float m_middlePosMulit = 1.0f;            // 由于三点定曲线，因此需要每次生成的时候给x走多少倍数，这样炸弹走的曲线才不会一致

        protected uint m_bulletProcessId;                   // 这个子弹所属的子弹id，防止串数据
        protected int m_bulletIndex;                        // 一次子弹组里面的子弹序号

        protected bool m_isForceExplosion;                  // 是否是强制爆炸

        /// <summary>
        /// Distance is clamped to at least 50 before timing, so positions 20 apart at speed 50 give
        /// 50*3/50 = 3 seconds, and 200 apart give 12 seconds.
        /// </summary>
        public static float CalcBulletFlyTime(Vector3 srcPos, Vector3 destPos, float flySpeed)
        {
            {
                float dist = Vector3.Distance(srcPos, destPos);
                dist = dist < 50 ? 50 : dist;   // 距离太近会有问题
                // 按照距离计算实际飞行时间
                return dist * 3 / flySpeed;
            }
        }

        /////////////////////////////////////////////
        /// <summary>
        /// 超级导弹的子弹类型控制器
        /// 这个用于控制超级导弹的抛物线
        /// </summary>
        /// 
        #region BulletObjectController's  Virtual Functions

        public override void Reset()
        {
            // Default speed for a recycled bullet; a caller setting MissileFlySpeed must do so
            // after Reset and before StartBulletFly.
            m_missileFlySpeed = 50;
            m_bulletProcessId = 0;
            m_bulletIndex = 0;
            m_isForceExplosion = false;

            // The fly component may not exist yet if this bullet has never launched.
            if (m_superMissileFlyCtrl != null)
                m_superMissileFlyCtrl.Velocity = 0;
            base.Reset();
        }

        public override void StartBulletFly()
        {
            base.StartBulletFly();
            // 子弹的飞行物体有一个PrefabSuperMissileDesc类，主要服务于子弹的形状控制器
            m_superMissileDesc = m_bulletEffectObject.GetComponentInChildren<PrefabSuperMissileDesc>(true);

            GenerateMissileOnHitDir();

            // 超级导弹子弹有一个单独的控制器，用于计算抛物线的飞行状态
            if (m_superMissileFlyCtrl == null)
            {
                // The fly component type is resolved by name through ClassLoader and added to the
                // effect object at runtime.
                Type t = ClassLoader.Instance.LoadType(new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.SolarSystem.BulletSuperMissileFlyController"));
                m_superMissileFlyCtrl = m_bulletEffectObject.AddComponent(t) as BulletSuperMissileFlyController;
            }
            // 小心重复绑定
            m_superMissileFlyCtrl.EventOnHit -= OnHitTarget;
            m_superMissileFlyCtrl.EventOnHit += OnHitTarget;
            m_superMissileFlyCtrl.EventOnStartGuideFly -= OnMissileStartGuideFly;
            m_superMissileFlyCtrl.EventOnStartGuideFly += OnMissileStartGuideFly;
            // Speed, launch transform and source scale are copied in before Init, so later changes
            // to MissileFlySpeed do not reach an active flight.
            m_superMissileFlyCtrl.Velocity = m_missileFlySpeed;
            m_superMissileFlyCtrl.LaunchLocation = m_bulletLaunchTransform;
            m_superMissileFlyCtrl.SrcShipScale = m_srcTarget.GetTargetScale();
            m_superMissileFlyCtrl.Init(m_srcTarget.GetWorldTargetLocation(), m_bulletFlyTime);
        }

        #endregion

        #region Unity Monegebour

        #endregion

        #region Matrix Call Interface

        public void SetSrcTarget(BulletTargetProviderWarpper srcTarget)
        {
            m_srcTarget = srcTarget;
        }
        #endregion

        #region Base Override



        protected override void OnBulletDestroy()
        {
           
            // Returns the source target wrapper to SpaceEffectManager before the base teardown;
            // clearing the field means a later launch needs a fresh SetSrcTarget.
            SpaceEffectManager.Instance.FreeBulletTarget(m_srcTarget);
            m_srcTarget = null;
            base.OnBulletDestroy();
        }

        protected override float CalcBulletLifeTime()
        {
            // Adds two seconds before and five after the fly time, so a 3 second flight keeps the
            // bullet alive for 10 seconds, covering the two second delayed destroy after a hit.
            float flyLifeTime = 2 + m_bulletFlyTime + 5;
            return flyLifeTime;
        }

        protected override void UpdateBulletFly()
        {
            // Once hit, the fly component stops receiving updates from this class.
            if (IsBulletHit())
            {
                return;
            }

            // Past the fly-out time the missile explodes at the target's hit position instead of
            // waiting for the fly component.
            if (Timer.m_currTime >= m_currFlyOutTime)
            {
                ForceBulletOnHit();
                return;
            }
            // 运算抛物线的点位
            // 计算导弹的飞行点位
            CalcMissileFlyKeyPoint();
            m_superMissileFlyCtrl.UpdateMissileFly(m_srcTarget.GetWorldTargetLocation(), m_bulletTarget.GetWorldTargetOnHitPosition(), m_missileFlyUpPoint, m_missileFlyKeyDownPoint1, m_missileFlyKeyDownPoint2);
        }

        protected override void OnBulletHit(Vector3 worldOnHitLocation)
        {
            base.OnBulletHit(worldOnHitLocation);
            // Waits two seconds before destroying, leaving time for the hit effect and its audio.
            DestroyBulletLater(2);
        }

        protected void ForceBulletOnHit()
        {
            // Flag is set before the hit call so it is already true during the hit handling that
            // follows.
            m_isForceExplosion = true;
            OnBulletHit(m_bulletTarget.GetWorldTargetOnHitPosition());
        }
        // 子弹特有
        protected override void ShowBulletEffectObject(bool isShow)
        {
            // Base handling runs first; the effect object is then positioned at the launch point
            // and turned from its initial direction to the launch transform's forward.
            base.ShowBulletEffectObject(isShow);

            if (m_bulletEffectObject != null)
            {
                m_bulletEffectObject.SetActive(isShow);

                if (isShow)
                {
                    // 设置子弹发射点
                    m_bulletEffectObject.transform.position = m_worldBulletLaunchInitPosition;
                    m_bulletEffectObject.transform.rotation = Quaternion.FromToRotation(m_bulletEffectObjectInitDir, m_bulletLaunchTransform.forward);
                }
            }
        }

        // 子弹撞击后特有
        protected override void ShowOnHitEffectObject(bool isShow, Vector3 worldOnHitLocation)
        {
            if (m_onHitEffectObject != null)
            {
                if (isShow)
                {
                    m_onHitEffectObject.SetActive(true);
                    // 与子弹碰撞合体的魔改，使子弹看起来和粒子效果的关系更加优雅
                    m_onHitEffectObject.transform.position = m_missileFlyKeyDownPoint2;

                    // Aligns the hit effect with the missile's current heading at impact.
                    Vector3 forward = m_bulletEffectObject.transform.forward;
                    m_onHitEffectObject.transform.rotation = Quaternion.FromToRotation(m_onHitEffectOjbectInitDir, forward);
                    // 刷一下LOD算法
                    var lodProvider = m_onHitEffectObject.GetComponent<SimpleLOD.LODSwitcher>();
                    // Recomputes the LOD level right after moving the effect so it matches the new
                    // position.
                    lodProvider.ComputeLODLevel();

                    var audio = m_onHitEffectObject.transform.GetComponent<CRIAudioSourceHelperImpl>();
                    if (audio != null)
                    {
                        audio.Play();
                    }
                }
                else
                {
                    // Hiding also ends any hit audio still playing.
                    m_onHitEffectObject.SetActive(false);
                    var audio = m_onHitEffectObject.transform.GetComponent<CRIAudioSourceHelperImpl>();
                    if (audio != null)
                    {
                        audio.PlayEnd();
                    }
                }
            }
        }

        // 那魔改就让这个为空吧
        protected override void SetOnHitEffectFollowTarget()
        {
        }

        #endregion

        #region Private Callback
        protected void OnHitTarget()
        {
            // Unsubscribes before reporting so a repeated hit event from the fly component
            // produces only one OnBulletHit per launch.
            m_superMissileFlyCtrl.EventOnHit -= OnHitTarget;
            OnBulletHit(m_bulletEffectObject.transform.position);
        }

        protected void OnMissileStartGuideFly()
        {
            // Raised by the fly component when guided flight begins, switching the effect to its
            // burst state.
            SetBulletEffectObjectState(BulletControllerState.BurstFly);
        }
        #endregion

        #region Private Other function
        /// <summary>
        /// Projects the launch forward onto the plane through the target that faces the line of
        /// sight, turns it by a random -30 to +30 degrees about that line, then tilts it 45 degrees
        /// within the plane holding the line of sight and that sideways vector; missiles fired from
        /// one launcher therefore approach from different sides.
        /// </summary>
        protected void GenerateMissileOnHitDir()
        {
            Vector3 missiteWorldPosition = m_bulletLaunchTransform.position;                        // 导弹的世界发射原点
            Vector3 missileTargetWorldPosition = m_bulletTarget.GetWorldTargetLocation();           // 导弹的世界目标原点
            Vector3 missileOnHitWorldForward = missileTargetWorldPosition - missiteWorldPosition;   // 目标点的方向向量
            Vector3 missileOnHitDir = missileOnHitWorldForward.normalized;
            Vector3 missileOriginForward = m_bulletLaunchTransform.forward;                         // 导弹的世界正方向

            // 考虑到导弹不可能变成一个横着飞的东西
            // 于是乎准备计算一个躲避角度的偏移量
            Vector3D sourceForward = new Vector3D(m_bulletLaunchTransform.forward.x, m_bulletLaunchTransform.forward.y, m_bulletLaunchTransform.forward.z);
            Vector3D direction = new Vector3D(missileOnHitDir.x, missileOnHitDir.y, missileOnHitDir.z);
            Vector3D targetWorldPosition = new Vector3D(missileTargetWorldPosition.x, missileTargetWorldPosition.y, missileTargetWorldPosition.z);
            Plane3 plane = new Plane3(direction, targetWorldPosition);
            Vector3D projectedMissileOnHitDir = plane.ProjectVector(new Vector3D(sourceForward.x, sourceForward.y, sourceForward.z));
            Dest.Math.Quaternion q = Dest.Math.Quaternion.AngleAxis(UnityEngine.Random.Range(-30, +30.00f), direction);
            Vector3D dir = q * projectedMissileOnHitDir;
            Vector3D rayDirection = dir.normalized;

            Vector3D normalDir = Vector3D.Cross(direction, rayDirection);
            Vector3D normal = normalDir.normalized;
            Dest.Math.Quaternion newQ = Dest.Math.Quaternion.AngleAxis(45, normal);

            Vector3D missileOnHitDirVec = newQ * rayDirection;
            m_missileOnHitDir = new Vector3((float)missileOnHitDirVec.x, (float)missileOnHitDirVec.y, (float)missileOnHitDirVec.z);
            // 小改一下
            // 当第一个和第二个点交替越界，可能会出现y炸弹俯冲的时候被横向拉扯的画面
            // 因此插入一个乱数项
            m_middlePosMulit = UnityEngine.Random.Range(0.8f, 1.2f);
        }

        protected void CalcMissileFlyKeyPoint()
        {
            Vector3 missilePos = m_worldBulletLaunchInitPosition;
            Vector3 target = m_bulletTarget.GetWorldTargetLocation();
            // Both down points lie along the approach direction from the target, scaled by bullet
            // scale, with the pre-hit point normally the farther one.
            m_missileFlyKeyDownPoint2 = target + m_missileOnHitDir * m_superMissileDesc.HitPosDistanceToTarget * m_bulletScale;
            m_missileFlyKeyDownPoint1 = target + m_missileOnHitDir * m_superMissileDesc.PreHitPosDistanceToTarget * m_bulletScale;

            float distance = Vector3.Distance(missilePos, target);
            // Clamping to MiddlePointMinDistance keeps a close launch from flattening the curve.
            distance = distance > m_superMissileDesc.MiddlePointMinDistance ? distance : m_superMissileDesc.MiddlePointMinDistance;
            // Interpolates from launch to target; with MiddlePointSeparateToTarget at 0.5 this is
            // the midpoint.
            Vector3 middlePoint = missilePos * (1 - m_superMissileDesc.MiddlePointSeparateToTarget) + target * m_superMissileDesc.MiddlePointSeparateToTarget;
            // Example: distance 100, MiddlePointDistanceMulit 0.3 and random factor 1.0 raise the
            // middle point 30 units along the approach direction.
            m_missileFlyUpPoint = middlePoint + m_missileOnHitDir * distance * m_superMissileDesc.MiddlePointDistanceMulit * m_middlePosMulit;
        }
        #endregion

        #region ISpaceTargetProvider impl

        /// <summary>
        /// The ISpaceTargetProvider members let other systems treat this missile as a target,
        /// including being told when it is destroyed.
        /// </summary>
        void ISpaceTargetProvider.RegisterTargetDestroyEvent(Action<object> onTargetDestroy)
        {
            RegisterTargetDestroyEvent(onTargetDestroy);
        }

        void ISpaceTargetProvider.UnregisterTargetDestroyEvent(Action<object> onTargetDestroy)
        {
            UnregisterTargetDestroyEvent(onTargetDestroy);
        }

        Transform ISpaceTargetProvider.GetTargetTransform()
        {
            return GetTargetTransform();
        }

        /// <summary>
        /// Fixed size of 1 regardless of the effect object's real scale.
        /// </summary>
        float ISpaceTargetProvider.GetTargetSize()
        {
            // 缩小子弹的体积
            return 1f;
        }

        #endregion

        #region IBulletTargetProvider impl

        UnityEngine.Vector3 IBulletTargetProvider.GetLocalTargetAimPointForHit()
        {
            return GetLocalTargetAimPointForHit();
        }

        /// <summary>
        /// The missile never reports a shield hit.
        /// </summary>
        void IBulletTargetProvider.GetLocalHitPoint(UnityEngine.Vector3 worldBulletLocation, UnityEngine.Vector3 localAimPoint, bool isHit, out UnityEngine.Vector3 localHitPoint, out UnityEngine.Vector3 localHitPointNormal, out bool isHitOnShield)
        {
            isHitOnShield = false;
            GetLocalHitPoint(worldBulletLocation, localAimPoint, isHit, out localHitPoint, out localHitPointNormal);
        }

        /// <summary>
        /// Penetration is not supported; the outputs are placeholders and false is returned.
        /// </summary>
        bool IBulletTargetProvider.GetLocalHitPointAfterPenetration(UnityEngine.Vector3 worldBulletLocation, UnityEngine.Vector3 localAimPoint, bool isHit, out UnityEngine.Vector3 localHitPoint, out UnityEngine.Vector3 localHitPointNormal, out UnityEngine.Vector3 localHitPointAfterPenetration, out UnityEngine.Vector3 localHitPointNormalAfterPenetration, out bool isHitOnShield)
        {
            isHitOnShield = false;
            localHitPoint = Vector3.zero;
            localHitPointNormal = Vector3.up;
            localHitPointAfterPenetration = Vector3.zero;
            localHitPointNormalAfterPenetration = Vector3.up;
            return false;
        }

        /// <summary>
        /// Being hit needs no reaction here.
        /// </summary>
        void IBulletTargetProvider.OnBulletHit(UnityEngine.Vector3 worldHitPoint, bool isHitOnShield)
        {
        }

        bool IBulletTargetProvider.IsTargetHasShield()
        {
            return false;
        }

        #endregion

        #region ISpaceOriginProviderImpl

        protected void RegisterTargetDestroyEvent(Action<object> onTargetDestroy)
        {
            // Listeners are kept in the base class's destroy event and fire when this bullet is
            // destroyed.
            m_eventOnBulletDestory.AddAction(onTargetDestroy);
        }

        protected void UnregisterTargetDestroyEvent(Action<object> onTargetDestroy)
        {
            m_eventOnBulletDestory.RemoveAction(onTargetDestroy);
        }

        protected Transform GetTargetTransform()
        {
            // Falls back to this controller's own transform when no effect object is attached.
            if (m_bulletEffectObject != null)
                return m_bulletEffectObject.transform;

            return transform;
        }

        /// <summary>
        /// Aims at the target's local origin.
        /// </summary>
        protected Vector3 GetLocalTargetAimPointForHit()
        {
            return UnityEngine.Vector3.zero;
        }

        protected void GetLocalHitPoint(UnityEngine.Vector3 worldBulletLocation, UnityEngine.Vector3 localAimPoint, bool isHit, out UnityEngine.Vector3 localHitPoint, out UnityEngine.Vector3 localHitPointNormal)
        {
            localHitPoint = UnityEngine.Vector3.zero;
            localHitPointNormal = UnityEngine.Vector3.zero;
        }

        /// <summary>
        /// Fixed scale of 1, matching GetTargetSize.
        /// </summary>
        float IBulletTargetProvider.GetTargetScale()
        {
            return 1f;
        }

        #endregion

        #region Public Member

        /// <summary>
        /// Copied into the fly component only in StartBulletFly, and reset to 50 by Reset.
        /// </summary>
        public float MissileFlySpeed
        {
            get
            {
                return m_missileFlySpeed;
            }
            set
            {
                m_missileFlySpeed = value;
            }
        }

        /// <summary>
        /// Reset sets it back to 0.
        /// </summary>
        public uint BulletProcessID
        {
            get
            {
                return m_bulletProcessId;
            }
            set
            {
                m_bulletProcessId = value;
            }
        }

        /// <summary>
        /// Reset sets it back to 0.
        /// </summary>
        public int BulletIndex
        {
            get
            {
                return m_bulletIndex;
            }
            set
            {
                m_bulletIndex = value;
            }
        }
        #endregion
    }
}

/*
 * Flies a railgun bullet effect straight at its target and can show a second, penetration hit
 * effect at an exit point on the target. The exit point comes from SetBulletTarget. The
 * penetration effect object is created by SetOnHitAssetAfterPenetration with an LOD switcher; the
 * first valid LOD level reported after each Reset lazily spawns and plays that level's child
 * effect. When the flight time runs out, UpdateBulletFly fires the normal hit and shows the
 * penetration effect; both then follow the target each frame until DestroyBullet hides it.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class BulletRailgunController : BulletObjectController
    {
        protected GameObject m_onHitEffectAssetAfterPenetration;
        protected GameObject m_onHitEffectObjAfterPenetration;
        protected float m_onHitEffectAfterPenetrationLastTime;
        protected Vector3 m_onHitEffectObjAfterPenetrationInitDir;
        protected bool m_isOnHitEffectAfterPenetrationLODObjectHasCreated = false;
        /// <summary>
        /// Holds one lazily created child effect per LOD level 0 to 2, indexed by level. The
        /// entries are kept across Reset so they can be reused.
        /// </summary>
        protected GameObject[] m_onHitEffectAfterPenetrationLODObjectArray = new GameObject[3];
        protected Vector3 m_localTargetOnHitPositionAfterPenetration = Vector3.zero;
        protected Vector3 m_localTargetOnHitNormalAfterPenetration;
        protected bool m_isNeedPenetrationHitEffect = false;
        protected float m_bulletPenetrationSpendTime = 0f;

        [HotFix]
        protected override void UpdateBulletFly()
        {
            if (IsBulletHit())
            {
                SetOnHitEffectFollowTarget();
                // The penetration effect follows the exit point only while the flag from
                // SetBulletTarget or SetBulletPenetrationActive is set.
                if (m_isNeedPenetrationHitEffect)
                {
                    SetOnHitEffectAfterPenetrationFollowTarget();
                }
            }
            else
            {
                var time = m_currFlyOutTime - Timer.m_currTime;
                double secondTime = time.TotalSeconds;
                // Progress falls from 1 at launch to 0 at arrival. For example, a flight time of 2
                // with 0.5 s left gives 0.25, which puts the bullet 75% of the way along.
                // Vector3.Lerp clamps negative values to the target.
                float flyProgress = (float)(secondTime / m_bulletFlyTime);
                Vector3 targetPosition = m_bulletTarget.GetWorldTargetOnHitPosition();
                Vector3 bulletPosition = Vector3.Lerp(targetPosition, m_worldBulletLaunchInitPosition, flyProgress);
                m_bulletEffectObject.transform.position = bulletPosition;

                // The heading is measured from the launch point to the target's current hit point,
                // not from the bullet's own position. This forward direction is reused later to
                // orient the penetration effect.
                var currMainDir = targetPosition - m_worldBulletLaunchInitPosition;
                currMainDir.Normalize();
                m_bulletEffectObject.transform.rotation = Quaternion.FromToRotation(m_bulletEffectObjectInitDir, currMainDir);

                UpdateTrailScale();

                if (Timer.m_currTime >= m_currFlyOutTime)
                {
                    OnBulletHit(m_bulletTarget.GetWorldTargetOnHitPosition());
                    if (m_isNeedPenetrationHitEffect)
                    {
                        // The penetration effect is shown in the same frame as the main hit, so it
                        // inherits the bullet's final forward direction.
                        ShowOnHitEffectObjectAfterPenetration(true, GetWorldTargetOnHitAfterPenetrationPosition());
                    }
                }
            }
        }

        [HotFix]
        protected override void UpdateBulletOnHit()
        {
            base.UpdateBulletOnHit();
            UpdateTrailScale();
        }

        [HotFix]
        protected override void SetBulletObjectScale(GameObject bulletObject)
        {
            base.SetBulletObjectScale(bulletObject);
            // Railgun 的特效较为简单，不需要单独设置各个特效尺寸
        }

        [HotFix]
        public override void Reset()
        {
            // Returns the penetration effect to a hidden state and resets each cached LOD child
            // and the switcher. Clearing the created flag lets the next LOD event activate a child
            // again.
            if (m_onHitEffectObjAfterPenetration != null)
            {
                m_onHitEffectObjAfterPenetration.SetActive(false);
                foreach (var lodEffect in m_onHitEffectAfterPenetrationLODObjectArray)
                {
                    if (lodEffect != null)
                    {
                        ResetEffect(lodEffect);
                    }
                }

                var switcher = m_onHitEffectObjAfterPenetration.GetComponent<SimpleLOD.LODSwitcher>();
                switcher.Reset();
            }
            m_onHitEffectObjAfterPenetrationInitDir = Vector3.forward;
            m_isOnHitEffectAfterPenetrationLODObjectHasCreated = false;
            base.Reset();
        }

        [HotFix]
        public void SetOnHitAssetAfterPenetration(GameObject onHitAsset, Camera camera)
        {
            m_onHitEffectAssetAfterPenetration = onHitAsset;
            // A null asset leaves no penetration object, and the effect duration falls back to
            // 0.5.
            if (onHitAsset == null)
            {
                m_onHitEffectObjAfterPenetration = null;
                m_onHitEffectAfterPenetrationLastTime = 0.5f;
            }
            else
            {
                m_onHitEffectObjAfterPenetration = GameObject.Instantiate(onHitAsset);
                m_onHitEffectObjAfterPenetration.transform.SetParent(gameObject.transform, false);
                // The prefab's forward direction is stored so later rotations can map it onto the
                // bullet direction.
                m_onHitEffectObjAfterPenetrationInitDir = m_onHitEffectObjAfterPenetration.transform.forward;
                m_onHitEffectAfterPenetrationLastTime = CalcOnHitEffectLastTime(m_onHitEffectObjAfterPenetration);
                m_onHitEffectObjAfterPenetration.SetActive(false);

                var lodSwitcherDesc = m_onHitEffectObjAfterPenetration.GetComponent<SimpleLOD.LODSwitcherDesc>();
                // When the prefab lacks an LOD description, one is added with distance mode, split
                // sizes 30 and 150, and deactivation at 100, so the switcher below always has a
                // description to use.
                if (lodSwitcherDesc == null)
                {
                    Debug.LogError(string.Format("SetOnHitEffectObjAfterPenetration error: bullet: {0} has not set lodswithcherDesc",
                        onHitAsset.name));

                    var lodSwitcherDescComponentType =
                        ClassLoader.Instance.LoadType(new TypeDNName(
                            "Assembly-CSharp-firstpass@SimpleLOD.LODSwitcherDesc"));
                    lodSwitcherDesc = m_onHitEffectObjAfterPenetration.AddComponent(lodSwitcherDescComponentType) as SimpleLOD.LODSwitcherDesc;
                    lodSwitcherDesc.m_lodSwitchMode = SimpleLOD.LODSwitcherDesc.LODSwitchMode.Distance;
                    lodSwitcherDesc.m_lodSeparateSizes = new float[]{30f, 150f};
                    lodSwitcherDesc.m_deactivateAtDistance = 100f;
                }

                var componentType =
                    ClassLoader.Instance.LoadType(new TypeDNName(
                        "Assembly-CSharp-firstpass@SimpleLOD.LODSwitcher"));
                var lodSwitch = m_onHitEffectObjAfterPenetration.AddComponent(componentType) as SimpleLOD.LODSwitcher;
                // The handler is subscribed before Init, so any level change reported during or
                // after Init reaches OnHitEffectAfterPenetrationLODLevelChanged.
                lodSwitch.EventLODLevelChanged += OnHitEffectAfterPenetrationLODLevelChanged;
                lodSwitch.Init(lodSwitcherDesc, camera);
            }
        }

        [HotFix]
        protected void OnHitEffectAfterPenetrationLODLevelChanged(int LODLevel)
        {
            // Levels outside 0 to 2 would index past the three-slot array, so they are ignored.
            if (LODLevel >= 3 || LODLevel < 0)
            {
                return;
            }

            // Only the first in-range level event after a Reset takes effect; later level changes
            // return here until Reset clears the flag. The flag is set before the null checks
            // below, so an early return still blocks later events.
            if (m_isOnHitEffectAfterPenetrationLODObjectHasCreated)
            {
                return;
            }
            m_isOnHitEffectAfterPenetrationLODObjectHasCreated = true;

            // 根据 LOD 决定反射面子弹特效
            if (m_onHitEffectAfterPenetrationLODObjectArray[LODLevel] == null)
            {
                if (m_onHitEffectObjAfterPenetration == null)
                {
                    return;
                }
                // LOD child prefabs are looked up by level name in the PrefabResourceContainer on
                // the effect object. They are instantiated only on first use and then cached in
                // the array.
                var resContainer = m_onHitEffectObjAfterPenetration.GetComponent<PrefabResourceContainer>();
                if (resContainer == null)
                {
                    Debug.LogError("OnHitEffectAfterPenetrationLODLevelChanged error: resContainer == null");
                    return;
                }

                var lodAsset = resContainer.GetAsset<GameObject>(GetBulletLODEffectNameByLODLevel(LODLevel));
                if (lodAsset != null)
                {
                    var newObj = GameObject.Instantiate(lodAsset);
                    newObj.transform.SetParent(m_onHitEffectObjAfterPenetration.transform, false);
                    m_onHitEffectAfterPenetrationLODObjectArray[LODLevel] = newObj;

                    var renderList = newObj.GetComponentsInChildren<Renderer>(true);
                    foreach (var render in renderList)
                    {
                        // The sorting order of each renderer in the new child is set from its
                        // material.
                        SpaceObjectUtil.SetRendererSortingOrderByMaterial(render);
                    }
                }
            }
            var lodObj = m_onHitEffectAfterPenetrationLODObjectArray[LODLevel];
            if (lodObj != null)
            {
                lodObj.SetActive(true);
                SetOnHitObjectScale(lodObj);
                PlayEffect(lodObj);
            }

            // Other levels' children are deactivated so that only the chosen level's child is
            // visible.
            for (int j = 0; j < 3; j++)
            {
                if (j != LODLevel && m_onHitEffectAfterPenetrationLODObjectArray[j] != null)
                {
                    m_onHitEffectAfterPenetrationLODObjectArray[j].SetActive(false);
                }
            }
        }

        [HotFix]
        protected void UpdateTrailScale()
        {
        }

        [HotFix]
        protected virtual void ShowOnHitEffectObjectAfterPenetration(bool isShow, Vector3 worldOnHitLocation)
        {
            if (m_onHitEffectObjAfterPenetration != null)
            {
                if (isShow)
                {
                    m_onHitEffectObjAfterPenetration.SetActive(true);
                    // The effect is placed at the exit point and rotated from its stored prefab
                    // forward to the bullet's current forward. ComputeLODLevel then forces a level
                    // evaluation, which can fire the level-changed handler and spawn the matching
                    // child.
                    m_onHitEffectObjAfterPenetration.transform.position = worldOnHitLocation;
                    var dir = m_bulletEffectObject.transform.forward;
                    m_onHitEffectObjAfterPenetration.transform.rotation = Quaternion.FromToRotation(
                        m_onHitEffectObjAfterPenetrationInitDir, dir);

                    var lodSwitch = m_onHitEffectObjAfterPenetration.GetComponent<SimpleLOD.LODSwitcher>();
                    lodSwitch.ComputeLODLevel();

                    var criAs = m_onHitEffectObjAfterPenetration.transform.GetComponent<CRIAudioSourceHelperImpl>();
                    if (criAs != null)
                    {
                        criAs.Play();
                    }
                }
                else
                {
                    // Hiding also ends any audio on the effect through PlayEnd, mirroring the Play
                    // call above.
                    m_onHitEffectObjAfterPenetration.SetActive(false);

                    var criAs = m_onHitEffectObjAfterPenetration.transform.GetComponent<CRIAudioSourceHelperImpl>();
                    if (criAs != null)
                    {
                        criAs.PlayEnd();
                    }
                }
            }
        }

        [HotFix]
        protected virtual void SetOnHitEffectAfterPenetrationFollowTarget()
        {
            if (m_onHitEffectObjAfterPenetration != null)
            {
                // The position is updated only while the effect is active, so a hidden effect is
                // not moved.
                if (m_onHitEffectObjAfterPenetration.activeInHierarchy)
                {
                    m_onHitEffectObjAfterPenetration.transform.position = GetWorldTargetOnHitAfterPenetrationPosition();
                }
            }
        }

        [HotFix]
        protected virtual Vector3 GetWorldTargetOnHitAfterPenetrationPosition()
        {
            // After the target is destroyed, the target's location is returned in place of the
            // stored local offset.
            if (m_bulletTarget.IsTargetDestoryed())
            {
                return m_bulletTarget.GetWorldTargetLocation();
            }

            if (m_isHit)
            {
                // Once hit, the stored local offset follows the target's rotation and scale. For
                // example, local (0,0,2) on a target at (10,0,0) turned 90° about Y gives
                // (12,0,0).
                return m_bulletTargetTransform.TransformPoint(m_localTargetOnHitPositionAfterPenetration);
            }
            else
            {
                // Before the hit, the offset is added to the world position without rotation or
                // scale. The same values give (10,0,2).
                return (m_bulletTargetTransform).transform.position + m_localTargetOnHitPositionAfterPenetration;
            }
        }

        [HotFix]
        public override void DestroyBullet()
        {
            // The penetration effect and its audio are stopped before the base destroy logic runs.
            ShowOnHitEffectObjectAfterPenetration(false, Vector3.zero);
            base.DestroyBullet();
        }

        [HotFix]
        public void SetBulletPenetrationActive(bool needPenetration)
        {
            m_isNeedPenetrationHitEffect = needPenetration;
        }

        [HotFix]
        public void SetBulletTarget(BulletTargetProviderWarpper target, bool needPenetration)
        {
            Vector3 localHitPosition;
            Vector3 localHitNormal;
            m_bulletTarget = target;
            m_bulletTargetTransform = target.GetTargetTransform();
            // The target, its transform and the destroy callback are bound before the hit query,
            // which reads the launch position and m_isHit.
            m_bulletTarget.RegisterTargetDestroyEvent(m_onBulletTargetDestroy);
            if (needPenetration)
            {
                // The query's result decides whether a penetration effect is needed. It also fills
                // the local exit position and normal used by
                // GetWorldTargetOnHitAfterPenetrationPosition.
                m_isNeedPenetrationHitEffect = m_bulletTarget.GetLocalHitPointAfterPenetration(m_worldBulletLaunchInitPosition,
                    Vector3.zero, m_isHit,
                    out localHitPosition, out localHitNormal,
                    out m_localTargetOnHitPositionAfterPenetration, out m_localTargetOnHitNormalAfterPenetration, out m_isHitOnShield);
            }
            else
            {
                m_isNeedPenetrationHitEffect = false;
                m_bulletTarget.GetLocalHitPoint(m_worldBulletLaunchInitPosition, Vector3.zero, m_isHit,
                    out localHitPosition, out localHitNormal, out m_isHitOnShield);
            }
            // This call replaces the shield flag written by the hit query, so the flag ends up
            // reflecting only whether the target has a shield.
            m_isHitOnShield = m_bulletTarget.IsTargetHasShield();
        }
    }
}

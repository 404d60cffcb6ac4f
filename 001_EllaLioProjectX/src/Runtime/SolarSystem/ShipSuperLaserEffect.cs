/*
 * Plays a chained super laser that hops from one target to the next. StarSuperLaserFire fires the
 * first beam from the base launch info at target 0. Tick then counts the life time down and, every
 * NextTargetDelayTime seconds, fires a new beam from the previous target to the next one in the
 * list. When the life time runs out, every beam created is stopped and the state is reset. Before
 * firing, set BulletCreatorFunc, the launch info and the target list, and call Init.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class ShipSuperLaserEffect
    {
        /// <summary>
        /// Factory supplied by the owner. Each beam here is requested as a laser with a 0 fly time,
        /// isHit true and isSuper true, and the result is cast to BulletLaserController.
        /// </summary>
        public delegate BulletObjectController BulletCreator(BulletLaunchInfo bulletLaunchInfo, WeaponCategory weaponCategory, BulletTargetProviderWarpper bulletTarget, float bulletFlyTime, bool isHit, bool isSuper = false);

        public BulletCreator BulletCreatorFunc = null;

        protected BulletLaunchInfo m_baseBulletLaunchInfo;
        protected List<BulletTargetProviderWarpper> m_targetList = null;
        protected List<BulletObjectController> m_laserCtrlList = new List<BulletObjectController>();
        protected SpaceShipController m_ownerShip = null;

        protected float m_leftLifeTime = 0f;
        protected float m_lifeTime = 0f;

        /// <summary>
        /// Describe the most recent beam. The next beam launches from m_lastTarget and takes its
        /// launch offset from m_lastBulletCtrl's hit position.
        /// </summary>
        protected BulletTargetProviderWarpper m_lastTarget = null;
        protected BulletLaunchInfo m_lastBulletLaunchInfo;
        protected BulletObjectController m_lastBulletCtrl = null;

        /// <summary>
        /// Index into m_targetList of the next target to fire at. It is 1 after the first beam and
        /// grows by one per hop.
        /// </summary>
        protected int m_nextTargetIndex = 0;

        protected float m_nextTargetDelayTime = 0;
        protected const float NextTargetDelayTime = 0.3f;

        public void Init(SpaceShipController ownerShip)
        {
            this.m_ownerShip = ownerShip;
        }

        /// <summary>
        /// Call once per frame. While the life time is positive, it counts down. On reaching zero
        /// it stops all beams. Otherwise it counts down the hop delay and fires the next hop when
        /// that delay ends. Example: a 1.0 s life and 5 targets fire beams at about 0, 0.3, 0.6 and
        /// 0.9 s, then stop at 1.0 s, so the fifth target is never reached.
        /// </summary>
        public void Tick()
        {
            if (this.m_leftLifeTime>0)
            {
                this.m_leftLifeTime -= Time.deltaTime;
                if (this.m_leftLifeTime <= 0)
                {
                    this.m_leftLifeTime = 0;
                    StopSuperLaser();
                }
                else
                {
                    if (m_nextTargetDelayTime>0)
                    {
                        m_nextTargetDelayTime -= Time.deltaTime;
                        if (this.m_nextTargetDelayTime<=0)
                        {
                            this.m_nextTargetDelayTime = 0;
                            StartSuperLaserNextFire();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stays false until StarSuperLaserFire succeeds, and turns false again once the life time
        /// has run out.
        /// </summary>
        public bool IsLife()
        {
            return this.m_leftLifeTime>0;
        }

        public void SetSuperLaserBulletLaunchInfo(BulletLaunchInfo bulletLaunchInfo)
        {
            this.m_baseBulletLaunchInfo = bulletLaunchInfo;
        }

        /// <summary>
        /// The list is kept by reference, not copied. StopSuperLaser clears it, which empties the
        /// caller's list too.
        /// </summary>
        public void SetSuperLaserTargetList(List<BulletTargetProviderWarpper>  targetList)
        {
            this.m_targetList = targetList;
        }

        public void StarSuperLaserFire(float lifeTime)
        {
            // With no targets, the life time stays 0, so IsLife is false and the owning controller
            // drops this effect on its next Tick.
            if (this.m_targetList == null || this.m_targetList.Count<=0)
            {
                return;
            }

            this.m_lifeTime = lifeTime;
            this.m_leftLifeTime = lifeTime;
            this.m_nextTargetIndex = 0;

            BulletTargetProviderWarpper targetProvider = this.m_targetList[this.m_nextTargetIndex];
            // The hit position on the target is allocated relative to the launch position before
            // the beam is created.
            targetProvider.AllocOnHitPos(this.m_baseBulletLaunchInfo.m_launchLocation.position, true);

            BulletLaserController laserController = this.BulletCreatorFunc(
                this.m_baseBulletLaunchInfo
                , WeaponCategory.WeaponCategory_Laser
                , targetProvider
                , 0 //super laser 没有pre load阶段
                , true
                , true) as BulletLaserController;
            laserController.SetLocalBulletLaunchLocation(Vector3.zero);
            laserController.SetBulletSrcTarget(
                SpaceEffectManager.Instance.AllocBulletTarget(this.m_ownerShip)); //大招时强制转换成ship target，避免被当前炸毁
            laserController.StartBulletFly();

            this.m_ownerShip.AddLaserCtrlToShip(laserController);
            this.m_laserCtrlList.Add(laserController);

            // Arms the first hop 0.3 s later and records this beam as the source of the chain.
            this.m_nextTargetIndex++;
            this.m_nextTargetDelayTime = NextTargetDelayTime;
            this.m_lastBulletLaunchInfo = this.m_baseBulletLaunchInfo;
            this.m_lastTarget = targetProvider;
            this.m_lastBulletCtrl = laserController;
        }
        
        protected void StartSuperLaserNextFire()
        {
            // Once every target has been hit, no more hops fire. The delay is already 0 at this
            // point, so Tick doesn't call this again, and the existing beams last until the life
            // time ends.
            if (this.m_targetList.Count<=this.m_nextTargetIndex)
            {
                return;
            }

            // Builds fresh launch info that reuses the previous beam's assets and scale but
            // launches from the previous target's transform.
            BulletLaunchInfo bulletLaunchInfo = new BulletLaunchInfo();
            bulletLaunchInfo.m_bulletEffectAsset = m_lastBulletLaunchInfo.m_bulletEffectAsset;
            bulletLaunchInfo.m_onHitEffectAsset = m_lastBulletLaunchInfo.m_onHitEffectAsset;
            bulletLaunchInfo.m_launchLocation = m_lastTarget.GetTargetTransform();
            bulletLaunchInfo.m_bulletScale = m_lastBulletLaunchInfo.m_bulletScale;

            BulletTargetProviderWarpper targetProvider = this.m_targetList[m_nextTargetIndex];
            targetProvider.AllocOnHitPos(bulletLaunchInfo.m_launchLocation.position, true);

            BulletLaserController laserController = this.BulletCreatorFunc(
                bulletLaunchInfo
                , WeaponCategory.WeaponCategory_Laser
                , targetProvider
                , 0 //super laser 没有pre load阶段
                , true
                , true) as BulletLaserController;
            // Starts the new beam where the previous beam struck, so the hops join up visually.
            laserController.SetLocalBulletLaunchLocation(m_lastBulletCtrl.GetLocalTargetOnHitPosition());
            laserController.SetBulletSrcTarget(m_lastTarget);
            laserController.StartBulletFly();

            this.m_ownerShip.AddLaserCtrlToShip(laserController);
            this.m_laserCtrlList.Add(laserController);

            this.m_nextTargetIndex++;
            this.m_nextTargetDelayTime = NextTargetDelayTime;

            this.m_lastBulletLaunchInfo = bulletLaunchInfo;
            this.m_lastTarget = targetProvider;
            this.m_lastBulletCtrl = laserController;
        }

        /// <summary>
        /// Stops every beam created by this effect, then resets the chain state so the object can
        /// be fired again with new targets.
        /// </summary>
        protected void StopSuperLaser()
        {
            foreach (BulletObjectController laserCtrl in this.m_laserCtrlList)
            {
                laserCtrl.StopBulletFly();
            }

            this.m_laserCtrlList.Clear();
            this.m_targetList.Clear();
            this.m_lastTarget = null;
            this.m_lastBulletCtrl = null;
            this.m_nextTargetIndex = 0;
            this.m_nextTargetDelayTime = 0;
        }
    }
}

/*
 * Extends the bullet-gun launch process with a pre-calculation model of missiles for defenders.
 * InitForPreCalc sizes an armor array from the launch count and the configured basic armor, plus a
 * slot array for fly processes. Defenders choose a missile with GetPreCalcAttackableMissileIndex,
 * find when it is within reach with GetAttackablePeriodAbs, and subtract damage with OnPreCalcHit.
 * This class is also the process source for each missile's fly process: a missile whose flight
 * ends with armor left counts as a hit. In both cases the missile's armor becomes zero, which
 * takes it out of play.
 */
using System;
using System.Runtime.CompilerServices;

namespace EllaLio.ProjectX.Common
{
    using EllaLio.ConfigData;

    [System.Serializable]
    public class LBSpaceProcessMissileLaunch : LBSpaceProcessBulletGunLaunch, ILBSpaceProcessSource
    {
        /// <summary>
        /// 子弹的飞行距离
        /// </summary>
        protected float m_flyDistance;

        protected ConfigDataMissileInfo m_missileConfInfo;

        /// <summary>
        /// 导弹时单次发射完成后，每个导弹单元的飞行过程Process
        /// </summary>
        protected LBSpaceProcessBulletFly[] m_missileFlyProcessList;
        /// <summary>
        /// 挂载子弹飞行过程数量计数
        /// </summary>
        protected int m_missileFlyProcessListCurrCount;

        /// <summary>
        /// 基础装甲值 每次计算时减少 该值大于0说明没有被击中
        /// </summary>
        protected int[] m_preCalcMissileArmor;
        /// <summary>
        /// 导弹被被预计算时摧毁的数量
        /// </summary>
        protected int m_preCalcDestroyCount;

        /// <summary>
        /// 导弹的命中数量
        /// </summary>
        protected int m_onHitCount;

        public LBSpaceProcessMissileLaunch(uint startTime, uint instanceId, ILBSpaceTarget srcTarget, ILBSpaceTarget destTarget, int groupIndex, ConfigDataMissileInfo missileConfInfo, ILBSpaceProcessWeaponLaunchSource processSource) 
            : base(startTime, instanceId, srcTarget, destTarget, groupIndex, processSource)
        {
            // The base constructor takes no type, so the type is set here, after the base call.
            m_type = LBSpaceProcessType.MissileLaunch;
            m_missileConfInfo = missileConfInfo;
        }
        /// <summary>
        /// This form leaves the config null until Initilize provides it; InitForPreCalc reads
        /// ArmorBasic from it.
        /// </summary>
        public LBSpaceProcessMissileLaunch()
            : base(0, 0, null, null, 0, null)
        {
        }

        public void Initilize(uint startTime, uint instanceId, ILBSpaceTarget srcTarget, ILBSpaceTarget destTarget, int groupIndex, ConfigDataMissileInfo missileConfInfo, ILBSpaceProcessWeaponLaunchSource processSource)
        {
            Initilize(startTime, instanceId, srcTarget, destTarget, groupIndex, processSource);
            m_type = LBSpaceProcessType.MissileLaunch;
            m_missileConfInfo = missileConfInfo;
        }

        /// <summary>
        /// ClearProcess sets the arrays to null, so InitForPreCalc must run again before any method
        /// that indexes them.
        /// </summary>
        public override void ClearProcess()
        {
            base.ClearProcess();
            m_flyDistance = 0;
            m_missileConfInfo = null;
            m_missileFlyProcessList = null;
            m_missileFlyProcessListCurrCount = 0;
            m_preCalcMissileArmor = null;
            m_preCalcDestroyCount = 0;
            m_onHitCount = 0;
        }

        /// <summary>
        /// 预计算初始化
        /// </summary>
        public void InitForPreCalc()
        {
            // Both arrays are sized by GetLaunchCount, so the launch units must be added before
            // this call, or the arrays have zero length.
            m_preCalcMissileArmor = new int[GetLaunchCount()];
            for (int i = 0; i < m_preCalcMissileArmor.Length; ++i)
            {
                // Every missile starts with the configured basic armor;
                // GetPreCalcAttackableMissileIndex skips any entry at zero.
                m_preCalcMissileArmor[i] = m_missileConfInfo.ArmorBasic;
            }
            m_missileFlyProcessList = new LBSpaceProcessBulletFly[GetLaunchCount()];
        }

        public void SetFlyDistance(float distance)
        {
            m_flyDistance = distance;
        }

        /// <summary>
        /// True while some missile is neither destroyed nor has hit.
        /// </summary>
        public bool IsNeedPreCalc4Defender()
        {
            // With 5 missiles, 2 destroyed and 3 hit give 5 < 5, which is false, so no
            // pre-calculation is needed.
            return m_preCalcDestroyCount + m_onHitCount < m_preCalcMissileArmor.Length;
        }

        /// <summary>
        /// 获取下一个可以攻击的导弹单元的下标,startIndex为可以攻击的最小下标
        /// </summary>
        public int GetPreCalcAttackableMissileIndex(int startIndex = 0)
        {
            // A start index out of range returns -1, the same value as when no missile is left.
            if (startIndex < 0 || startIndex >= m_preCalcMissileArmor.Length)
            {
                return -1;
            }
            for (int i = startIndex; i < m_preCalcMissileArmor.Length; i++)
            {
                // The test is != 0, so only armor of exactly zero counts as out of play.
                if (m_preCalcMissileArmor[i] != 0)
                {
                    return i;
                }
            }
            return -1;
        }

        public void GetAttackablePeriodAbs(float attackRange, int missileindex, out uint startTime, out uint endTime)
        {
            // The window runs from launch until launch plus the bullet fly time. If the range
            // covers the full flight distance, the whole flight is attackable. Otherwise the
            // window opens at the fraction 1 - range/distance: launch 1000, fly time 2000,
            // distance 100 and range 25 give 1000 + 0.75*2000 = 2500 through 3000.
            uint attackTotalEndTime = m_unitLaunchList[missileindex].LaunchTimeAbs + m_bulletFlyTime;
            uint attackTotalStartTime = m_unitLaunchList[missileindex].LaunchTimeAbs;
            if (attackRange >= m_flyDistance)
            {
                startTime = attackTotalStartTime;
                endTime = attackTotalEndTime;
            }
            else
            {
                // The float-to-uint cast drops any fraction.
                startTime = (uint)(attackTotalStartTime + (1.0f - attackRange / m_flyDistance) * (attackTotalEndTime - attackTotalStartTime));
                endTime = attackTotalEndTime;
            }
        }

        public bool OnPreCalcHit(int missileindex, uint damage)
        {
            if (missileindex < 0 || missileindex >= m_preCalcMissileArmor.Length)
            {
                return false;
            }
            int remainningArmor = m_preCalcMissileArmor[missileindex];
            // Armor never goes below zero: armor 300 with damage 120 leaves 180, and damage 400
            // leaves 0.
            remainningArmor = remainningArmor > damage ? (int)(remainningArmor - damage) : 0;
            // The destroy count rises only when armor goes from positive to zero, so further hits
            // on a destroyed missile are not counted twice.
            if (remainningArmor == 0 && m_preCalcMissileArmor[missileindex] > 0) ++m_preCalcDestroyCount;
            m_preCalcMissileArmor[missileindex] = remainningArmor;
            if (remainningArmor == 0)
            {
                // The launch entry is marked as destroyed whenever the result is zero, including a
                // missile that already had zero armor.
                m_unitLaunchList[missileindex].SetPreCalcDestroy();
            }
            return remainningArmor == 0;
        }

        public void RegisterMissileFlyProcess(LBSpaceProcessBulletFly bulletFlyProcess)
        {
            // Slots fill in registration order; registering more fly processes than the array
            // length throws IndexOutOfRangeException.
            m_missileFlyProcessList[m_missileFlyProcessListCurrCount++] = bulletFlyProcess;
        }

        public LBSpaceProcessBulletFly GetMissileFlyProcess(byte index)
        {
            // The index is a byte, so only the upper bound can fail; slots not yet filled return
            // null.
            if (index < 0 || index >= m_missileFlyProcessList.Length)
            {
                return null;
            }
            return m_missileFlyProcessList[index];
        }

        void ILBSpaceProcessSource.OnProcessEnd(LBSpaceProcess process)
        {
            LBSpaceProcessBulletFly bulletProcess = process as LBSpaceProcessBulletFly;
            int bulletIndex = bulletProcess.GetIndex();
            // The fly process's own index selects the armor slot. A missile that ends its flight
            // with armor left is counted as a hit and set to zero armor, while a missile already
            // destroyed adds nothing.
            if (m_preCalcMissileArmor[bulletIndex] > 0)
            {
                //这个导弹还没有被击中,
                m_preCalcMissileArmor[bulletIndex] = 0;
                ++m_onHitCount;
            }
        }

        /// <summary>
        /// A cancelled fly process changes no pre-calculation state.
        /// </summary>
        void ILBSpaceProcessSource.OnProcessCancel(LBSpaceProcess process)
        {
        }
    }
}

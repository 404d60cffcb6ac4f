/*
 * Defines ship combat buffs on top of LBBufBase. LBShipFightBuf records which space object and
 * equip type applied a buff and packs its state into ProBufInfo. LBTickableBuf registers a tick
 * callback with its buff container on attach and removes it on detach. That callback turns ticks
 * into at most one OnPeriod call per tick, on a 1000-step clock. Most concrete buffs only expose
 * the instance parameter through a named getter. The damage-limit buff accumulates damage taken
 * and clears it periodically, and the shield buffs keep a remaining pool and a total pool.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;
using EllaLio.ProjectX.Protocol;
using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Tracks damage taken as a running percent against the cap in m_bufInstanceParam1. The total
    /// is cleared once per reset period, which is read from a configurable constant at
    /// construction.
    /// </summary>
    [System.Serializable]
    public class LBBufLimitDamage : LBTickableBuf
    {
        private float m_damageTakenPercent = 0.0f;
        private uint m_lastDamageTakenResetTime = 0;
        private readonly int m_damageTakenResetPeriod;

        public LBBufLimitDamage(EllaLio.ConfigData.ConfigDataBufInfo confInfo, uint instanceId) : base(confInfo, instanceId)
        {
            m_damageTakenResetPeriod = ConfigDataHelper.ConfigDataLoader.GetConfigDataConfigableConst((int)ConfigableConstId.ConfigableConstId_LimitDamageBufResetPeriod).Value;
        }

        public void AddDamageTakenPercent(float damagePercent)
        {
            m_damageTakenPercent += damagePercent;
        }

        public float GetDamageLimitLeftPercent()
        {
            // Remaining allowance, floored at 0: a cap of 0.3 with 0.1 taken gives 0.2, while 0.4
            // taken gives 0.
            return m_bufInstanceParam1 >= m_damageTakenPercent ? m_bufInstanceParam1 - m_damageTakenPercent : 0.0f;
        }

        protected override void OnTick(uint currTime)
        {
            // The base per-period loop runs first. Then, if more than one reset period has passed
            // since the last reset, the total is cleared and the reset time moves to now. The
            // reset time starts at 0, so the first clear happens once currTime exceeds one period.
            base.OnTick(currTime);

            if ((m_lastDamageTakenResetTime + m_damageTakenResetPeriod) < currTime)
            {
                ResetDamageTaken(currTime);
            }
        }

        /// <summary>
        /// Required by LBTickableBuf. This buf does its work in OnTick instead.
        /// </summary>
        protected override void OnPeriod(uint tickTime)
        {

        }

        private void ResetDamageTaken(uint currTime)
        {
            m_damageTakenPercent = 0.0f;
            m_lastDamageTakenResetTime = currTime;
        }
    }

    // Shield
    public class LBBufShieldEx : LBShipFightBuf
    {
        /// <summary>
        /// Remaining and full shield pool. Both start from the config's BufParam1 unless OnAttach
        /// receives an instance value.
        /// </summary>
        protected float m_valueLeft;
        protected float m_valueTotal;

        public LBBufShieldEx(EllaLio.ConfigData.ConfigDataBufInfo confInfo, uint instanceId) : base(confInfo, instanceId)
        {
            m_valueTotal = m_valueLeft = confInfo.BufParam1;
        }

        public float GetValueLeft()
        {
            return m_valueLeft;
        }

        public float GetValueTotal()
        {
            return m_valueTotal;
        }

        public void SetValueLeft(float valueLeft)
        {
            // Negative input clamps to 0. There is no upper clamp, so the remaining value can be
            // set above m_valueTotal.
            if(valueLeft < 0.0f)
            {
                m_valueLeft = 0.0f;
            }
            else
            {
                m_valueLeft = valueLeft;
            }
        }

        public override void OnAttach(
            ILBBufSource source,
            ILBBufOwner owner,
            uint currTime,
            uint lifeEndTime,
            LBBuffContainer container,
            object param = null,
            float bufInstanceParam1 = 0f,
            EquipType sourceEquipType = EquipType.EquipType_Max)
        {
            // An instance parameter with magnitude above 0.001 replaces the config amount for both
            // pools. This happens before base.OnAttach runs.
            if (Math.Abs(bufInstanceParam1) > 0.001)
            {
                m_valueLeft = m_valueTotal = bufInstanceParam1;
            }

            base.OnAttach(source, owner, currTime, lifeEndTime, container, param, bufInstanceParam1, sourceEquipType);
        }
    }

    public class LBBufArmorEx : LBBufShieldEx
    {
        public LBBufArmorEx(EllaLio.ConfigData.ConfigDataBufInfo confInfo, uint instanceId) : base(confInfo, instanceId)
        {
        }
    }

    // ShieldProtect
    public class LBBufShieldProtect : LBShipFightBuf
    {
        public LBBufShieldProtect(EllaLio.ConfigData.ConfigDataBufInfo confInfo, uint instanceId) : base(confInfo, instanceId)
        {
        }

        public override void OnAttach(
            ILBBufSource source,
            ILBBufOwner owner,
            uint currTime,
            uint lifeEndTime,
            LBBuffContainer container,
            object param = null,
            float bufInstanceParam1 = 0f,
            EquipType sourceEquipType = EquipType.EquipType_Max)
        {
            base.OnAttach(source, owner, currTime, lifeEndTime, container, param, bufInstanceParam1, sourceEquipType);
            // This check runs after base.OnAttach, so it sees whatever value the base leaves. An
            // exact 0 falls back to the config's BufParam1.
            if (m_bufInstanceParam1 == 0.0f)
            {
                m_bufInstanceParam1 = m_confInfo.BufParam1;
            }
        }

        public float GetProtectPercent()
        {
            return m_bufInstanceParam1;
        }
    }

    public class LBBufArmorProtect : LBBufShieldProtect
    {
        public LBBufArmorProtect(EllaLio.ConfigData.ConfigDataBufInfo confInfo, uint instanceId) : base(confInfo, instanceId)
        {
        }
    }


    public class LBBufShipAnimation : LBBufBase
    {
        public LBBufShipAnimation(EllaLio.ConfigData.ConfigDataBufInfo confInfo, uint instanceId) : base(confInfo, instanceId)
        {
        }


        public ShipAnimationType GetShipAnimationType()
        {
            // The cast truncates, so only values in [1, 2) become 1 and pass through. Anything
            // that truncates to 0 or below, or is 2 or more, falls back to SuperWeaponEquipLoop.
            int animationTypeValue = (int)m_bufInstanceParam1;
            if (animationTypeValue <= 0 || animationTypeValue >= 2)
            {
                return ShipAnimationType.SuperWeaponEquipLoop;
            }
            return (ShipAnimationType)animationTypeValue;
        }
    }

    // SrcTargetEquipType
    [System.Serializable]
    public class LBShipFightBuf : LBBufBase
    {
        protected EquipType m_sourceEquipType;
        protected uint m_srcTargetObjId;

        public LBShipFightBuf(EllaLio.ConfigData.ConfigDataBufInfo confInfo, uint instanceId) : base(confInfo, instanceId)
        {
        }

        public override void OnAttach(
            ILBBufSource source,
            ILBBufOwner owner,
            uint currTime,
            uint lifeEndTime,
            LBBuffContainer container,
            object param = null,
            float bufInstanceParam1 = 0f,
            EquipType sourceEquipType = EquipType.EquipType_Max)
        {
            // Only a source that is a space target supplies an object id. Otherwise
            // m_srcTargetObjId keeps its previous value. Both fields are set before base.OnAttach.
            ILBSpaceTarget spaceTarget = source as ILBSpaceTarget;
            if (spaceTarget != null)
            {
                m_srcTargetObjId = spaceTarget.GetObjectId();
            }

            m_sourceEquipType = sourceEquipType;

            base.OnAttach(source, owner, currTime, lifeEndTime, container, param, bufInstanceParam1, sourceEquipType);
        }

        public override ProBufInfo GetProBufInfo(uint currTime)
        {
            // LeftTime is computed against the caller's currTime, while LifeEndTime is absolute.
            return new ProBufInfo()
            {
                ConfigId = this.ConfId,
                InstanceId = this.InstanceId,
                LifeEndTime = this.GetLifeEndTimeAbs(),
                SrcTargetId = this.SrcTargetObjId,
                LeftTime = this.GetLeftTime(currTime),
                InstanceParam = this.InstanceParam1,
            };
        }
        public EquipType SrcEquipType
        {
            get
            {
                return m_sourceEquipType;
            }
        }

        public uint SrcTargetObjId
        {
            get
            {
                return m_srcTargetObjId;
            }
        }
    }

    // 每个tick会执行一次的Buf, 例如FP恢复, HP流血
    [System.Serializable]
    public abstract class LBTickableBuf : LBShipFightBuf
    {
        protected uint m_lastTickTime; // 记录上次Tick的，每次Attach和Tick都会刷

        public LBTickableBuf(EllaLio.ConfigData.ConfigDataBufInfo confInfo, uint instanceId) : base(confInfo, instanceId)
        {
        }

        /// <summary>
        /// m_container and m_attachTime are read only after base.OnAttach has run. The tick clock
        /// then starts at the attach time.
        /// </summary>
        public override void OnAttach(
            ILBBufSource source,
            ILBBufOwner owner,
            uint currTime,
            uint lifeEndTime,
            LBBuffContainer container,
            object param = null,
            float bufInstanceParam1 = 0f,
            EquipType sourceEquipType = EquipType.EquipType_Max)
        {
            base.OnAttach(source, owner, currTime, lifeEndTime, container, param, bufInstanceParam1, sourceEquipType);
            m_container.RegistBufTick(OnTick);
            m_lastTickTime = m_attachTime;
        }


        public override void OnDetach(bool isLifeEnd, object param = null)
        {
            // Unregisters before the base detach so OnTick is no longer called for this buf.
            m_container.UnregistBufTick(OnTick);
            base.OnDetach(isLifeEnd, param);
        }

        protected virtual void OnTick(uint currTime)
        {
            // Advances m_lastTickTime in steps of 1000 until it reaches currTime. OnPeriod fires
            // only for the final step, so skipped periods are not replayed. Example: last 0, now
            // 2500 gives one OnPeriod(2000) and leaves last at 3000. A tick at 2800 then does
            // nothing, and one at 3200 calls OnPeriod(3000).
            while (m_lastTickTime < currTime)
            {
                if ((m_lastTickTime + 1000u) >= currTime)
                {
                    OnPeriod(m_lastTickTime);
                }
                m_lastTickTime += 1000u;
            }
        }

        abstract protected void OnPeriod(uint tickTime);
    }

    [System.Serializable]
    public abstract class LBBufHotBase : LBTickableBuf
    {
        public LBBufHotBase(EllaLio.ConfigData.ConfigDataBufInfo confInfo, uint instanceId) : base(confInfo, instanceId)
        {
        }

        /// <summary>
        /// This and GetPercentValue return the same instance parameter.
        /// </summary>
        public float GetAbsoluteValue()
        {
            return m_bufInstanceParam1;
        }

        public float GetPercentValue()
        {
            return m_bufInstanceParam1;
        }
    }

    [System.Serializable]
    public abstract class LBBufWeaponEquipCDSpeedUpBase : LBShipFightBuf
    {
        public LBBufWeaponEquipCDSpeedUpBase(EllaLio.ConfigData.ConfigDataBufInfo confInfo, uint instanceId) : base(confInfo, instanceId)
        {
        }

        /// <summary>
        /// Returns the instance parameter unchanged.
        /// </summary>
        public float GetCDSpeedUpParam()
        {
            return m_bufInstanceParam1;
        }
    }

    [System.Serializable]
    public abstract class LBBufWeaponEquipCDSpeedUpByKillTargetBase : LBShipFightBuf
    {
        public LBBufWeaponEquipCDSpeedUpByKillTargetBase(EllaLio.ConfigData.ConfigDataBufInfo confInfo, uint instanceId) : base(confInfo, instanceId)
        {
        }

        /// <summary>
        /// Returns the instance parameter unchanged, as the non-kill variant does.
        /// </summary>
        public float GetCDSpeedUpParam()
        {
            return m_bufInstanceParam1;
        }
    }
}

/*
 * Defines the payloads for synchronization events. Each is a [Serializable] subclass of
 * LBSyncEvent whose parameterless constructor stamps m_type with one LBSyncEventType value, so an
 * event can be identified by its tag as well as by its runtime type. Launch events pair a target
 * object id with an LBSpaceProcess launch object, and the ordinary weapon-group launches also
 * carry the time the group's cooldown ends. Other events cover ammo reloads, buffs, NPC
 * interactions, target notices, blinks, drop-box pickup, wing ships and crime status. The classes
 * only hold data, apart from AttackChance, which packs a drone defender's attack choice into one
 * uint and unpacks it.
 */
using EllaLio.ZendaNex.Runtime;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Common
{
    [Serializable]
    public class LBSyncEvent
    {
        /// <summary>
        /// Tag for the concrete event kind. The base class never assigns it, so a bare LBSyncEvent
        /// keeps the field's default. Every subclass below sets its own value in its parameterless
        /// constructor, and nothing else in these types writes it.
        /// </summary>
        public LBSyncEventType m_type;
    }

    /// <summary>
    /// Uses the common three-field launch layout: target id, launch process and cooldown end time.
    /// The railgun, plasma, cannon and missile launch events below have the same fields and the
    /// same LBSpaceProcessBulletGunLaunch process type, so the m_type value set here is the only
    /// thing that tells them apart.
    /// </summary>
    [Serializable]
    public class LBSyncEventNormalAttackLaunch : LBSyncEvent
    {
        public LBSyncEventNormalAttackLaunch()
        {
            m_type = LBSyncEventType.NormalAttackLaunch;
        }

        // 这个武器组发射命中目的地
        public uint m_destObjectId;

        // 发射引动管理器
        public LBSpaceProcessBulletGunLaunch m_process;

        // 武器组冷却时间结束时间
        public uint m_weaponGroupCDEndTime;
    }

    /// <summary>
    /// Same layout and process type as the normal attack launch. Only the tag differs.
    /// </summary>
    [Serializable]
    public class LBSyncEventRailgunLaunch : LBSyncEvent
    {
        public LBSyncEventRailgunLaunch()
        {
            m_type = LBSyncEventType.RailgunLaunch;
        }

        // 这个武器组发射命中目的地
        public uint m_destObjectId;

        // 发射引动管理器
        public LBSpaceProcessBulletGunLaunch m_process;

        // 武器组冷却时间结束时间
        public uint m_weaponGroupCDEndTime;
    }

    /// <summary>
    /// Unlike the ordinary railgun event, the super variant has no target id or cooldown end time
    /// field. Everything it carries is in its own process type.
    /// </summary>
    [Serializable]
    public class LBSyncEventSuperRailgunLaunch : LBSyncEvent
    {
        public LBSpaceProcessSuperRailgunLaunch m_process;

        public LBSyncEventSuperRailgunLaunch()
        {
            m_type = LBSyncEventType.SuperRailgunLaunch;
        }
    }

    /// <summary>
    /// Plasma launch follows the shared bullet-gun layout. Only RailgunLaunch versus PlasmaLaunch
    /// in m_type separates the two.
    /// </summary>
    [Serializable]
    public class LBSyncEventPlasmaLaunch : LBSyncEvent
    {
        public LBSyncEventPlasmaLaunch()
        {
            m_type = LBSyncEventType.PlasmaLaunch;
        }

        // 这个武器组发射命中目的地
        public uint m_destObjectId;

        // 发射引动管理器
        public LBSpaceProcessBulletGunLaunch m_process;

        // 武器组冷却时间结束时间
        public uint m_weaponGroupCDEndTime;
    }

    /// <summary>
    /// Super plasma carries only its dedicated process, with no target id or cooldown field.
    /// </summary>
    [Serializable]
    public class LBSyncEventSuperPlasmaLaunch : LBSyncEvent
    {
        public LBSpaceProcessSuperPlasmaLaunch m_process;

        public LBSyncEventSuperPlasmaLaunch()
        {
            m_type = LBSyncEventType.SuperPlasmaLaunch;
        }
    }

    /// <summary>
    /// Cannon launch uses the same bullet-gun process type and three-field layout as the other gun
    /// launches.
    /// </summary>
    [Serializable]
    public class LBSyncEventCannonLaunch : LBSyncEvent
    {
        public LBSyncEventCannonLaunch()
        {
            m_type = LBSyncEventType.CannonLaunch;
        }

        // 这个武器组发射命中目的地
        public uint m_destObjectId;

        // 发射引动管理器
        public LBSpaceProcessBulletGunLaunch m_process;

        // 武器组冷却时间结束时间
        public uint m_weaponGroupCDEndTime;
    }

    /// <summary>
    /// Missile launch also uses LBSpaceProcessBulletGunLaunch, not a missile-specific process type.
    /// LBSyncEventSuperMissileLaunch below is the one that has its own process type.
    /// </summary>
    [Serializable]
    public class LBSyncEventMissileLaunch : LBSyncEvent
    {
        public LBSyncEventMissileLaunch()
        {
            m_type = LBSyncEventType.MissileLaunch;
        }

        // 这个武器组发射命中目的地
        public uint m_destObjectId;

        // 发射引动管理器
        public LBSpaceProcessBulletGunLaunch m_process;

        // 武器组冷却时间结束时间
        public uint m_weaponGroupCDEndTime;
    }

    /// <summary>
    /// Super missile carries only LBSpaceProcessSuperMissileLaunch.
    /// </summary>
    [Serializable]
    public class LBSyncEventSuperMissileLaunch : LBSyncEvent
    {
        public LBSpaceProcessSuperMissileLaunch m_process;

        public LBSyncEventSuperMissileLaunch()
        {
            m_type = LBSyncEventType.SuperMissileLaunch;
        }
    }

    /// <summary>
    /// Super AOE equipment launch holds just its process, with no separate target id.
    /// </summary>
    [Serializable]
    public class LBSyncEventSuperEquipAoeLaunch : LBSyncEvent
    {
        public LBSpaceProcessSuperEquipAoeLaunch m_process;

        public LBSyncEventSuperEquipAoeLaunch()
        {
            m_type = LBSyncEventType.SuperEquipAoeLaunch;
        }
    }

    /// <summary>
    /// Keeps the three-field layout but switches the process type to LBSpaceProcessLaserLaunch.
    /// </summary>
    [Serializable]
    public class LBSyncEventLaserLaunch : LBSyncEvent
    {
        public LBSyncEventLaserLaunch()
        {
            m_type = LBSyncEventType.LaserLaunch;
        }

        // 这个武器组发射命中目的地
        public uint m_destObjectId;

        // 发射引动管理器
        public LBSpaceProcessLaserLaunch m_process;

        // 武器组冷却时间结束时间
        public uint m_weaponGroupCDEndTime;
    }

    /// <summary>
    /// Super laser launch carries its process alone.
    /// </summary>
    [Serializable]
    public class LBSyncEventSuperLaserLaunch : LBSyncEvent
    {
        public LBSpaceProcessSuperLaserLaunch m_process;

        public LBSyncEventSuperLaserLaunch()
        {
            m_type = LBSyncEventType.SuperLaserLaunch;
        }
    }

    /// <summary>
    /// Drone fighter launch keeps the target id and cooldown end time around a drone-fighter
    /// process.
    /// </summary>
    [Serializable]
    public class LBSyncEventDroneFighterLaunch : LBSyncEvent
    {
        public LBSyncEventDroneFighterLaunch()
        {
            m_type = LBSyncEventType.DroneFighterLaunch;
        }

        // 这个武器组发射命中目的地
        public uint m_destObjectId;

        // 发射引动管理器
        public LBSpaceProcessDroneFighterLaunch m_process;

        // 武器组冷却时间结束时间
        public uint m_weaponGroupCDEndTime;
    }

    /// <summary>
    /// One event can carry several drone-fighter launch processes. The list is not created here, so
    /// it stays null until the sender assigns one, and receivers should allow for null as well as
    /// empty.
    /// </summary>
    [Serializable]
    public class LBSyncEventSuperDroneFighterLaunch : LBSyncEvent
    {
        public List<LBSpaceProcessDroneFighterLaunch> m_processList;

        public LBSyncEventSuperDroneFighterLaunch()
        {
            m_type = LBSyncEventType.SuperDroneFighterLaunch;
        }
    }

    /// <summary>
    /// The defender drone launch keeps the three-field layout with its own process type. Later
    /// events refer back to such a launch by id.
    /// </summary>
    [Serializable]
    public class LBSyncEventDroneDefenderLaunch : LBSyncEvent
    {
        public LBSyncEventDroneDefenderLaunch()
        {
            m_type = LBSyncEventType.DroneDefenderLaunch;
        }

        // 这个武器组发射命中目的地
        public uint m_destObjectId;

        // 发射引动管理器
        public LBSpaceProcessDroneDefenderLaunch m_process;

        // 武器组冷却时间结束时间
        public uint m_weaponGroupCDEndTime;
    }

    /// <summary>
    /// Sniper drone launch follows the same layout with an LBSpaceProcessDroneSniperLaunch process.
    /// </summary>
    [Serializable]
    public class LBSyncEventDroneSniperLaunch : LBSyncEvent
    {
        public LBSyncEventDroneSniperLaunch()
        {
            m_type = LBSyncEventType.DroneSniperLaunch;
        }

        // 这个武器组发射命中目的地
        public uint m_destObjectId;

        // 发射引动管理器
        public LBSpaceProcessDroneSniperLaunch m_process;

        // 武器组冷却时间结束时间
        public uint m_weaponGroupCDEndTime;
    }

    /// <summary>
    /// Carries only the id of the object being locked.
    /// </summary>
    [Serializable]
    public class LBSyncEventLockTarget : LBSyncEvent
    {
        public LBSyncEventLockTarget()
        {
            m_type = LBSyncEventType.LockTarget;
        }

        public uint m_destObjectId;
    }

    /// <summary>
    /// Reload start and end both identify the weapon group by m_weaponGroupIndex, which is how a
    /// start is paired with its later end. The start records when reloading began.
    /// </summary>
    [Serializable]
    public class LBSyncEventReloadAmmoStart : LBSyncEvent
    {
        public LBSyncEventReloadAmmoStart()
        {
            m_type = LBSyncEventType.ReloadAmmoStart;
        }

        // 这个武器组的堆叠序号
        public int m_weaponGroupIndex;
        // 填弹开始时间
        public uint m_startTime;
    }

    /// <summary>
    /// Closes the reload for the group given by m_weaponGroupIndex and names the ammo item that was
    /// used.
    /// </summary>
    [Serializable]
    public class LBSyncEventReloadAmmoEnd : LBSyncEvent
    {
        public LBSyncEventReloadAmmoEnd()
        {
            m_type = LBSyncEventType.ReloadAmmoEnd;
        }
        // 这个武器组的堆叠序号
        public int m_weaponGroupIndex;
        // 这次填弹使用的弹药
        public ItemInfo m_reloadAmmoItemInfo;
    }

    /// <summary>
    /// Carries no data. Its tag is SuperGroupEnergyAddToFull, which is the value code comparing
    /// m_type will see.
    /// </summary>
    [Serializable]
    public class LBSynEventSuperGroupEnergyFull : LBSyncEvent
    {
        public LBSynEventSuperGroupEnergyFull()
        {
            m_type = LBSyncEventType.SuperGroupEnergyAddToFull;
        }
    }
    /// <summary>
    /// Refers to the destroyed drone's earlier launch only by its process id, not by holding the
    /// process object.
    /// </summary>
    [Serializable]
    public class LBSyncEventDroneDestoryedByDefender : LBSyncEvent
    {
        public LBSyncEventDroneDestoryedByDefender()
        {
            m_type = LBSyncEventType.DroneDestoryedByDefender;
        }
        // 标记了我的敌人的目标物体Id
        public uint m_destObjectId;
        // 自己之前发送的引动
        public uint m_processDestoryedDroneLaunchId;
    }
    /// <summary>
    /// Ties three things together by id: the defender drone launch that triggered this, the
    /// protected object, and the missile launch being countered. Per-drone outcomes go in
    /// m_attackChanceList, which starts null.
    /// </summary>
    [Serializable]
    public class LBSyncEventDroneDefenderPreCalcAttackMissile : LBSyncEvent
    {
        public LBSyncEventDroneDefenderPreCalcAttackMissile()
        {
            m_type = LBSyncEventType.DroneDefenderPreCalcAttackMissile;
        }
        /// <summary>
        /// 导致此次引动的 导弹拦截无人机 
        /// </summary>
        public uint m_processDroneDefenderLaunchId;
        /// <summary>
        /// 人机保护的主人
        /// </summary>
        public uint m_destObjectId;
        /// <summary>
        /// 无人引发的导弹发射引动Id
        /// </summary>
        public uint m_processMissileLaunchId;
        /// <summary>
        /// 若干无人机的拦截位置和攻击几率
        /// </summary>
        public List<AttackChance> m_attackChanceList;

        /// <summary>
        /// Packs into one uint: bits 24–31 hold DroneIndex, bits 16–23 ChanceIndex, bits 8–15
        /// TargetIndex, and bit 0 the destroy flag. Bits 1–7 are always written as zero.
        /// </summary>
        [Serializable]
        public class AttackChance
        {
            /// <summary>
            /// Leaves all three indexes at 0 and the flag false, which packs to 0.
            /// </summary>
            public AttackChance() { }
            public AttackChance(uint chance)
            {
                // Any nonzero low nibble counts as a destroy, and bits 4–7 are ignored. For
                // example, 0x00000006 decodes to true, and Convert2AttackChanceInt then re-encodes
                // it with low byte 0x01. Only the flag survives for those bits, not their exact
                // values.
                IsDestroyTarget = (chance & 0xF) > 0;
                // Each index is masked to a full byte, so values 0 to 255 survive a round trip
                // through Convert2AttackChanceInt and this constructor.
                TargetIndex = (byte)((chance>>8) & 0xFF);
                ChanceIndex = (byte)((chance >> 16) & 0xFF);
                DroneIndex = (byte)((chance >> 24) & 0xFF);
            }
            public byte DroneIndex;
            public byte ChanceIndex;
            public byte TargetIndex;
            public bool IsDestroyTarget;
            /// <summary>
            /// Worked example: DroneIndex 2, ChanceIndex 5, TargetIndex 1 and IsDestroyTarget true
            /// give 0x02050101, which is 33882369. Decoding shifts it back to 2, 5, 1 and true.
            /// </summary>
            public uint Convert2AttackChanceInt()
            {
                    // The bytes are promoted to int before shifting, so a DroneIndex of 128 or
                    // more sets the int sign bit. In C#'s default unchecked context the uint cast
                    // keeps that bit pattern.
                    return ((uint)((DroneIndex << 24) | (ChanceIndex << 16) | (TargetIndex << 8) | (IsDestroyTarget ? 1 : 0)));
            }
        }
    }
    
    /// <summary>
    /// Unlike the clear, start and stop interaction events below, this one has no object id field.
    /// It carries only the interaction settings.
    /// </summary>
    [Serializable]
    public class LBSynEventSetNpcInteraction : LBSyncEvent
    {
        public LBSynEventSetNpcInteraction()
        {
            m_type = LBSyncEventType.SetNpcInteraction;
        }

        public SceneInteractionType m_interactionType;
        public uint m_optTime;
        public uint m_range;
        public int m_interactionMessage;
        public SceneInteractionFlag m_falg;
        public int m_interactionTemplateId;
        public uint m_singlePlayerInteractionCountMax;
    }
    
    [Serializable]
    public class LBSynEventClearNpcInteraction : LBSyncEvent
    {
        public LBSynEventClearNpcInteraction()
        {
            m_type = LBSyncEventType.ClearNpcInteraction;
        }

        /// <summary>
        /// Identifies the object whose interaction is removed.
        /// </summary>
        public uint m_objectId;
    }
    
    /// <summary>
    /// The start event gives the object id and the end time of the interaction, measured on the
    /// solar system clock.
    /// </summary>
    [Serializable]
    public class LBSynEventStartNpcInteraction : LBSyncEvent
    {
        public LBSynEventStartNpcInteraction()
        {
            m_type = LBSyncEventType.StartNpcInteraction;
        }

        public uint m_objectId;
        public uint m_endSolarSystemTime;
    }
    
    /// <summary>
    /// Each of the three nullable ship values can be null on its own. A stop event can therefore
    /// carry any subset of shield, armor and energy alongside the object id and reason code.
    /// </summary>
    [Serializable]
    public class LBSynEventStopNpcInteraction : LBSyncEvent
    {
        public LBSynEventStopNpcInteraction()
        {
            m_type = LBSyncEventType.StopNpcInteraction;
        }

        public uint m_objectId;
        public int  m_reason;

        public float? m_shipShield;
        public float? m_shipArmor;
        public float? m_shipEnergy;
    }
    
    /// <summary>
    /// Sets a notice of the given TargetNoticeType on an object. LBSynEventClearTargetNotice
    /// removes it by the same object id.
    /// </summary>
    [Serializable]
    public class LBSynEventSetTargetNotice : LBSyncEvent
    {
        public LBSynEventSetTargetNotice()
        {
            m_type = LBSyncEventType.SetTargetNotice;
        }

        public uint m_objectId;
        public TargetNoticeType m_noticeType;
    }

    [Serializable]
    public class LBSynEventClearTargetNotice : LBSyncEvent
    {
        public LBSynEventClearTargetNotice()
        {
            m_type = LBSyncEventType.ClearTargetNotice;
        }

        public uint m_objectId;
    }

    /// <summary>
    /// The instance id set here is the key that LBSynEventDetachBuf, the DoT damage event and the
    /// HoT heal event use to refer to this buf.
    /// </summary>
    [Serializable]
    public class LBSynEventAttachBuf : LBSyncEvent
    {
        public LBSynEventAttachBuf()
        {
            m_type = LBSyncEventType.AttachBuf;
        }

        public int m_configId;
        public uint m_instanceId; //为0则服务器生成新id
        public uint m_lifeEndTime; //为999则表示永久buf
        public uint m_srcTargetId; //为0则表示自己给自己上的buf。被自己开启或关闭的
        /// <summary>
        /// A per-instance float carried with the buf. Its meaning depends on the buf's
        /// configuration, which this type does not say.
        /// </summary>
        public float m_instanceParam;
    }

    /// <summary>
    /// Removes a buf by the instance id that came with its attach event.
    /// </summary>
    [Serializable]
    public class LBSynEventDetachBuf : LBSyncEvent
    {
        public LBSynEventDetachBuf()
        {
            m_type = LBSyncEventType.DetachBuf;
        }

        public uint m_instanceId;
    }

    /// <summary>
    /// Each damage tick names its source buf by instance id and repeats the buf type, so a receiver
    /// can classify the damage without looking up the instance.
    /// </summary>
    [Serializable]
    public class LBSynEventOnDotDamage : LBSyncEvent
    {
        public LBSynEventOnDotDamage()
        {
            m_type = LBSyncEventType.OnDotDamage;
        }

        public uint m_bufInstanceId;
        public float m_damage;
        public ConfigData.BufType m_bufType;
    }

    /// <summary>
    /// Mirrors the DoT event for healing, with the same instance-id and buf-type pairing.
    /// </summary>
    [Serializable]
    public class LBSynEventOnHotHeal : LBSyncEvent
    {
        public LBSynEventOnHotHeal()
        {
            m_type = LBSyncEventType.OnHotHeal;
        }

        public uint m_bufInstanceId;
        public float m_healValue;
        public ConfigData.BufType m_bufType;
    }

    /// <summary>
    /// Equipment launch uses the three-field layout, but its cooldown field is named
    /// m_equipGroupCDEndTime, not m_weaponGroupCDEndTime.
    /// </summary>
    [Serializable]
    public class LBSynEventEquipAttachBufLaunch : LBSyncEvent
    {
        public LBSynEventEquipAttachBufLaunch()
        {
            m_type = LBSyncEventType.EquipAttachBufLaunch;
        }

        // 这个武器组发射命中目的地
        public uint m_destObjectId;

        // 发射引动管理器
        public LBSpaceProcessEquipAttachBufLaunch m_process;

        // 武器组冷却时间结束时间
        public uint m_equipGroupCDEndTime;
    }

    /// <summary>
    /// The super variant reuses the same attach-buf process type but drops the cooldown end time.
    /// </summary>
    [Serializable]
    public class LBSynEventSuperEquipAttachBufLaunch : LBSyncEvent
    {
        public LBSynEventSuperEquipAttachBufLaunch()
        {
            m_type = LBSyncEventType.SuperEquipAttachBufLaunch;
        }

        // 这个武器组发射命中目的地
        public uint m_destObjectId;

        // 发射引动管理器
        public LBSpaceProcessEquipAttachBufLaunch m_process;
    }
    /// <summary>
    /// Target id plus a process that combines the anti-jumping force shield with buf attachment.
    /// </summary>
    [Serializable]
    public class LBSynEventSuperEquipAntiJumpingForceSieldLaunch : LBSyncEvent
    {
        public LBSynEventSuperEquipAntiJumpingForceSieldLaunch()
        {
            m_type = LBSyncEventType.SuperEquipAntiJumpingForceShieldLaunch;
        }

        // 这个武器发射命中目的地
        public uint m_destObjectId;

        // 发射引动管理器
        public LBSpaceProcessEquipAntiJumpingForceShieldAndAttachBufLaunch m_process;
    }
    /// <summary>
    /// Carries no data beyond its tag.
    /// </summary>
    [Serializable]
    public class LBSynEventSuperEquipDurationEnd : LBSyncEvent
    {
        public LBSynEventSuperEquipDurationEnd()
        {
            m_type = LBSyncEventType.SuperEquipDurationEnd;
        }
    }

    /// <summary>
    /// Holds only the teleport-tunnel transform process, with no target id.
    /// </summary>
    [Serializable]
    public class LBSynEventSuperEquipTransformToTeleportTunnelLaunch : LBSyncEvent
    {
        public LBSynEventSuperEquipTransformToTeleportTunnelLaunch()
        {
            m_type = LBSyncEventType.SuperEquipTransformToTeleportTunnelLaunch;
        }
        public LBSpaceProcessEquipTransformToTeleportTunnelLaunch m_process;
    }
    /// <summary>
    ///     为自己(充能)加能量+施加buff
    /// </summary>
    [Serializable]
    public class LBSynEventSuperEquipAddEnergyAndAttachBufLaunch : LBSyncEvent
    {
        /// <summary>
        /// Target id plus a process for adding energy and attaching a buf.
        /// </summary>
        public LBSynEventSuperEquipAddEnergyAndAttachBufLaunch()
        {
            m_type = LBSyncEventType.SuperEquipAddEnergyAndAttachBufLaunch;
        }

        // 这个武器组发射命中目的地
        public uint m_destObjectId;

        // 发射引动管理器
        public LBSpaceProcessEquipAddEnergyAndAttachBufLaunch m_process;
    }

    /// <summary>
    ///     为自己清除cd + 施加buff
    /// </summary>
    [Serializable]
    public class LBSynEventSuperEquipClearCDAndAttachBuffLaunch : LBSyncEvent
    {
        /// <summary>
        /// Target id plus a process for clearing cooldowns and attaching a buff.
        /// </summary>
        public LBSynEventSuperEquipClearCDAndAttachBuffLaunch()
        {
            m_type = LBSyncEventType.SuperEquipClearCDAndAttachBuffLaunch;
        }

        // 这个武器组发射命中目的地
        public uint m_destObjectId;

        // 发射引动管理器
        public LBSpaceProcessSuperEquipClearCDAndAttachBuffLaunch m_process;
    }
    /// <summary>
    ///     加护盾+施加buff
    /// </summary>
    [Serializable]
    public class LBSynEventSuperEquipAddShieldAndAttachBufLaunch : LBSyncEvent
    {
        /// <summary>
        /// Target id plus a process for adding shield and attaching a buf.
        /// </summary>
        public LBSynEventSuperEquipAddShieldAndAttachBufLaunch()
        {
            m_type = LBSyncEventType.SuperEquipAddShieldAndAttachBufLaunch;
        }

        // 这个武器组发射命中目的地
        public uint m_destObjectId;

        // 发射引动管理器
        public LBSpaceProcessEquipAddShieldAndAttachBufLaunch m_process;
    }
    /// <summary>
    ///     舰船护盾转为额外护盾+施加buff
    /// </summary>
    [Serializable]
    public class LBSynEventSuperEquipShipShield2ExtraShieldAndAttachBuffLaunch : LBSyncEvent
    {
        /// <summary>
        /// Its tag, SuperEquipShield2ExtraShieldAndAttachBufLaunch, is spelled differently from the
        /// class name. Match on the enum value as written.
        /// </summary>
        public LBSynEventSuperEquipShipShield2ExtraShieldAndAttachBuffLaunch()
        {
            m_type = LBSyncEventType.SuperEquipShield2ExtraShieldAndAttachBufLaunch;
        }

        // 这个武器组发射命中目的地
        public uint m_destObjectId;

        // 发射引动管理器
        public LBSpaceProcessEquipShipShield2ExtraShieldAndAttachBuffLaunch m_process;
    }


    /// <summary>
    /// Despite the class name, the tag set here is SuperEquipChannelLaunch. The matching end event
    /// uses SuperEquipChannelEnd.
    /// </summary>
    [Serializable]
    public class LBSynEventEquipChannelLaunch : LBSyncEvent
    {
        public LBSynEventEquipChannelLaunch()
        {
            m_type = LBSyncEventType.SuperEquipChannelLaunch;
        }
        // 这个武器组发射命中目的地
        public uint m_destObjectId;

        // 发射引动管理器
        public LBSpaceProcessEquipChannelLaunch m_process;
    }

    /// <summary>
    /// Ends a channel for the given target id and carries no process.
    /// </summary>
    [Serializable]
    public class LBSynEventEquipChannelEnd : LBSyncEvent
    {
        public LBSynEventEquipChannelEnd()
        {
            m_type = LBSyncEventType.SuperEquipChannelEnd;
        }

        // 这个武器组发射命中目的地
        public uint m_destObjectId;
    }

    /// <summary>
    /// Tagged SuperEquipPeriodicDamageLaunch. It carries the process and the target, and
    /// LBSyncEventEquipPeriodicDamageEnd closes it by the same target id.
    /// </summary>
    [Serializable]
    public class LBSyncEventEquipPeriodicDamageLaunch : LBSyncEvent
    {
        public LBSyncEventEquipPeriodicDamageLaunch()
        {
            m_type = LBSyncEventType.SuperEquipPeriodicDamageLaunch;
        }

        public LBSpaceProcessEquipPeriodicDamageLaunch m_process;
        public uint m_destObjectId;
    }

    /// <summary>
    /// Closes periodic damage for a target id and carries no process.
    /// </summary>
    [Serializable]
    public class LBSyncEventEquipPeriodicDamageEnd : LBSyncEvent
    {
        public LBSyncEventEquipPeriodicDamageEnd()
        {
            m_type = LBSyncEventType.SuperEquipPeriodicDamageEnd;
        }

        public uint m_destObjectId;
    }

    /// <summary>
    /// A blink launch has no target id, only the process and the equipment group's cooldown end
    /// time.
    /// </summary>
    [Serializable]
    public class LBSynEventEquipBlinkLaunch : LBSyncEvent
    {
        public LBSynEventEquipBlinkLaunch()
        {
            m_type = LBSyncEventType.EquipBlinkLaunch;
        }

        public LBSpaceProcessEquipBlinkLaunch m_process;

        // 武器组冷却时间结束时间
        public uint m_equipGroupCDEndTime;
    }

    /// <summary>
    /// The end event carries no process. It identifies the equipment by slot type and slot index
    /// and reports whether the blink succeeded.
    /// </summary>
    [Serializable]
    public class LBSynEventEquipBlinkEnd : LBSyncEvent
    {
        public LBSynEventEquipBlinkEnd()
        {
            m_type = LBSyncEventType.EquipBlinkEnd;
        }
        public ConfigData.ShipEquipSlotType m_equipSlotType;
        public int m_equipSlotIndex;
        public bool m_blinkSuccessful;
    }

    /// <summary>
    /// Names the box being picked and the time the pick completes.
    /// </summary>
    [Serializable]
    public class LBSynEventDropBoxPickStart : LBSyncEvent
    {
        public LBSynEventDropBoxPickStart()
        {
            m_type = LBSyncEventType.DropBoxPickStart;
        }
        public uint m_destBoxObjectId;
        public uint m_pickEndTime;
    }
    
    /// <summary>
    /// The end event has no box id, only the list of picked items, which stays null until the
    /// sender assigns one.
    /// </summary>
    [Serializable]
    public class LBSynEventDropBoxPickEnd : LBSyncEvent
    {
        public LBSynEventDropBoxPickEnd()
        {
            m_type = LBSyncEventType.DropBoxPickEnd;
        }
        public List<ShipStoreItemInfo> m_itemList;
    }

    /// <summary>
    /// Describes an NPC ship animation effect as a type, a start and end time, and an integer
    /// parameter.
    /// </summary>
    [Serializable]
    public class LBSyncEventNpcShipAnimEffect : LBSyncEvent
    {
        public LBSyncEventNpcShipAnimEffect()
        {
            m_type = LBSyncEventType.NpcShipAnimEffect;
        }
        public NpcShipAnimEffectType m_effect;
        public uint m_startTime;
        public uint m_endTime;
        public int m_openParam;
    }
    /// <summary>
    /// Wraps a ConfigData.SceneWingShipSetting value.
    /// </summary>
    [Serializable]
    public class LBSyncEventSceneWingShipSettingChanged : LBSyncEvent
    {
        public LBSyncEventSceneWingShipSettingChanged()
        {
            m_type = LBSyncEventType.SceneWingShipSettingChanged;
        }

        public ConfigData.SceneWingShipSetting m_setting;
    }

    /// <summary>
    /// Set names the object by m_objId. LBSyncEventWingShipUnSet carries no id.
    /// </summary>
    [Serializable]
    public class LBSyncEventWingShipSet : LBSyncEvent
    {
        public LBSyncEventWingShipSet()
        {
            m_type = LBSyncEventType.WingShipSet;
        }

        public uint m_objId;
    }

    [Serializable]
    public class LBSyncEventWingShipUnSet : LBSyncEvent
    {
        public LBSyncEventWingShipUnSet()
        {
            m_type = LBSyncEventType.WingShipUnSet;
        }
    }
    
    /// <summary>
    /// 重置恶意犯罪状态
    /// </summary>
    [Serializable]
    public class LBSyncEventResetJustCrime : LBSyncEvent
    {
        public LBSyncEventResetJustCrime()
        {
            m_type = LBSyncEventType.ResetJustCrime;
        }

        /// <summary>
        /// Starts as default(DateTime), which equals DateTime.MinValue, until a sender assigns a
        /// real end time.
        /// </summary>
        public DateTime EndTime = default(DateTime);
    }
    /// <summary>
    /// 重置通缉状态
    /// </summary>
    [Serializable]
    public class LBSyncEventResetCriminalHunter : LBSyncEvent
    {
        public LBSyncEventResetCriminalHunter()
        {
            m_type = LBSyncEventType.ResetCriminalHunter;
        }

        /// <summary>
        /// Initialized the same way as the reset event above: DateTime.MinValue unless set.
        /// </summary>
        public DateTime EndTime = default(DateTime);
    }
     /// <summary>
     /// 恶意犯罪超时Buff通知
     /// </summary>
     [Serializable]
    public class LBSyncEventJustCrimeTimeOut : LBSyncEvent
    {
        /// <summary>
        /// Carries no data. The tag alone signals the timeout.
        /// </summary>
        public LBSyncEventJustCrimeTimeOut()
        {
            m_type = LBSyncEventType.JustCrimeTimeOut;
        }
    }
    /// <summary>
    /// 通缉超时Buff通知
    /// </summary>
    [Serializable]
    public class LBSyncEventCriminalHunterTimeOut : LBSyncEvent
    {
        /// <summary>
        /// Also carries no data, and its tag CriminalHunterTimeOut is the only content.
        /// </summary>
        public LBSyncEventCriminalHunterTimeOut()
        {
            m_type = LBSyncEventType.CriminalHunterTimeOut;
        }
    }
}

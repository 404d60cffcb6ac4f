/*
 * Enumerates the sync events raised around ships in combat: shield breaks and death, weapon, drone
 * and equipment launches and ends, ammo reloads, buff attach and detach, NPC links, target
 * notices, crime timers, item store changes and flagship teleport charging. Only SheldBroken has
 * an explicit value, 1. Every later member counts up by one in declaration order, so inserting a
 * member anywhere but the end renumbers everything after it.
 */
namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Many names match LBSpaceProcessType, but the values differ. MissileLaunch is 13 here and 2
    /// there, and SuperEquipAoeLaunch is 70 here and 20 there, so converting between the two enums
    /// by number pairs up different members.
    /// </summary>
    public enum LBSyncEventType
    {
        // 破盾
        SheldBroken = 1,

        // 死亡
        Dead,

        // 进入战架
        EnterFight,

        // 脱离战架
        LeaveFight,

        // OnHit
        OnHit,

        // 选中某个目标
        LockTarget,

        // 开火
        NormalAttackLaunch,

        // 轨道炮开火
        RailgunLaunch,

        // 等离子开火
        PlasmaLaunch,
        
        // 超级队列等离子开火
        SuperPlasmaLaunch,
        
        // 火炮开火
        CannonLaunch,
        
        // 超级轨道炮开火
        SuperRailgunLaunch,
        
        // 导弹发射
        MissileLaunch,
        
        // 超级队列导弹发射
        SuperMissileLaunch,
        
        // 激光发射
        LaserLaunch,
        
        // 超级队列激光发射
        SuperLaserLaunch,
        
        // 无人机出击
        DroneFighterLaunch,

        // 超级队列无人机出击
        SuperDroneFighterLaunch,

        // 防御型无人机出击
        DroneDefenderLaunch,

        // 狙击型无人机出击
        DroneSniperLaunch,
        
        // 无人机被防御型无人机摧毁
        DroneDestoryedByDefender,
        
        // 防御型无人机预计算发射导弹的位置
        DroneDefenderPreCalcAttackMissile,

        // 开始换弹
        ReloadAmmoStart,

        // 结束换弹
        ReloadAmmoEnd,

        // 一串连射结束
        ComboEnd,

        // 超级队列仓满
        SuperGroupEnergyAddToFull,
        
        /// 设置npc链接
        SetNpcInteraction,
        
        /// 清除npc链接
        ClearNpcInteraction,

        ///开始npc链接
        StartNpcInteraction,
        
        ///结束npc链接
        StopNpcInteraction,

        // 目标的ExpiredTime发生了变化
        SetTargetNotice,
        
        // 清楚目标的ExpiredTime
        ClearTargetNotice,

        // 挂buf
        AttachBuf,

        // 卸buf
        DetachBuf,

        /// <summary>
        /// OnDotDamage has value 35, right after DetachBuf at 34, and OnHotHeal follows at 36.
        /// </summary>
        OnDotDamage,
        
        OnHotHeal,

        // 超级队列装备挂载buf
        EquipAttachBufLaunch,
        
        // 超级队列装备闪现
        EquipBlinkLaunch,
        // 超级队列装备闪现类型结束
        EquipBlinkEnd,
    
        // 开始拾取掉落箱
        DropBoxPickStart,

        // 结束拾取掉落箱
        DropBoxPickEnd,
        
        /// 播放特殊动画标识
        NpcShipAnimEffect,
        
        // 场景中有人跳入跳出
        SceneWingShipSettingChanged,
        
        // 挂战机
        WingShipSet,
    
        // 卸战机
        WingShipUnSet,

        /// <summary>
        /// ResetJustCrime is 46 and ResetCriminalHunter is 47. The timeout events for the same two
        /// names follow at 48 and 49.
        /// </summary>
        ResetJustCrime,
        ResetCriminalHunter,

        JustCrimeTimeOut,
        CriminalHunterTimeOut,
        /// <summary>
        /// IncCriminalLevel has value 50, the last of the crime-related group.
        /// </summary>
        IncCriminalLevel,

        /// <summary>
        /// NpcFactionInfoChanged has value 51 and sits just before ReloadAllWeaponAmmo at 52.
        /// </summary>
        NpcFactionInfoChanged,

        /// 重装所有武器
        ReloadAllWeaponAmmo,
        
        // 增加了 武器挂载仓 中的物品 
        ShipItemStoreAddItem,

        // 远程武装仓中的物品在战斗中被卸载
        ShipItemStoreRemoveItem,

        // 武器挂载仓，清空
        EmptyShipItemStore,

        /// <summary>
        /// WeaponAmmoReloadByPercent has value 56 and comes right after EmptyShipItemStore at 55.
        /// </summary>
        WeaponAmmoReloadByPercent,
        // 设置在目标列表中隐藏
        SetTargetHideInTargetList,
        /// <summary>
        /// SetTargetNotAttackable has value 58, next after SetTargetHideInTargetList at 57.
        /// </summary>
        SetTargetNotAttackable,

        //隐身装备发射带有伪装buff
        EquipInvisibleLaunch,
        //伪装装备移除伪装buff
        EquipInvisibleEnd,

        // 重设装备的CD
        ResetWeaponEquipGroupCD,

        // 挂buff
        SuperEquipAttachBufLaunch,
        // 引力装备
        SuperEquipAntiJumpingForceShieldLaunch,
        // 戴森装备
        SuperEquipTransformToTeleportTunnelLaunch,
        // 护盾转化
        SuperEquipAddShieldAndAttachBufLaunch,
        // 能量注入
        SuperEquipAddEnergyAndAttachBufLaunch,
        // 护盾增幅
        SuperEquipShield2ExtraShieldAndAttachBufLaunch,
        // 立即重置
        SuperEquipClearCDAndAttachBuffLaunch,
        // 持续挂buff结束
        SuperEquipDurationEnd,
        // 范围型主动装备
        SuperEquipAoeLaunch,
        /// <summary>
        /// SuperEnergyModify is 71, directly after SuperEquipAoeLaunch at 70. The channel launch
        /// and end events take 72 and 73.
        /// </summary>
        SuperEnergyModify,
        SuperEquipChannelLaunch,
        SuperEquipChannelEnd,

        /// <summary>
        /// SetEnergy has value 74 and comes before the periodic damage launch and end pair at 75
        /// and 76.
        /// </summary>
        SetEnergy,

        // 超级装备周期掉血开始
        SuperEquipPeriodicDamageLaunch,
        // 超级装备周期掉血结束
        SuperEquipPeriodicDamageEnd,

        // 修改护盾值
        SetShipShield,

        // 用超级道具杀死目标
        KillOtherTarget,

        // 战术道具从进入时间开始起计时
        TacticalEquipEffectTime,

        // 开启闪现后开始倒计时(expiredTime = GetTickCount() + jumpingTime,
        StartJumping,

        // 闪现被打断(需要后续处理:直接移除)
        BlinkInterrputed,
        // 重设战术道具的CD
        ResetTacticalEquipGroupCD,

        // 军团旗舰开火目标更新
        GuildFleetFireFocusTargetUpdate,

        /// 军团旗舰守护目标更新
        GuildFleetProtectTargetUpdate,

        /// 军团旗舰瞬移开始充能
        FlagShipTeleportStartCharging,
        
        /// 军团旗舰瞬移充能失败
        FlagShipTeleportChargingFail,
        
        
        /// 军团旗舰瞬移充能完成
        FlagShipTeleportChargingFinish,
        
        /// 军团旗舰瞬移处理失败
        FlagShipTeleportProcessingFail,
    }
}

/*
 * Declares the channel through which a space object reports what happens to it as sync events. The
 * events cover weapon and equipment launches, hits and death, buff attach and detach, drop-box
 * picking, crime timers, interactions, target notices, flagship teleport charging, cargo changes,
 * and jump and blink interruptions. Callers pass the launch process or slot group behind each
 * event, usually with uint time stamps such as a group cooldown end time. Every member returns
 * void, so raising an event gives nothing back to the caller. The events reach the receiver in
 * whatever order the caller raises them.
 */
using EllaLio.ConfigData;
using Dest.Math;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface ILBSyncEventContainer
    {
        /// <summary>
        /// Accepts an already built LBSyncEvent, whereas the other members take the raw objects and
        /// values an event is made from.
        /// </summary>
        void RaiseSynEvent(LBSyncEvent syncEvent);
        /// <summary>
        /// The effect runs between two uint time stamps; openParam is an int passed through
        /// alongside the effect type.
        /// </summary>
        void RaiseSyncEventAnimEffect(NpcShipAnimEffectType effect, uint startTime, uint endTime, int openParam);

        // 武器 start
        void RaiseSynEventNormalAttackLaunch(ILBSpaceTarget target, LBSpaceProcessBulletGunLaunch process, uint groupCDEndTime);
        /// <summary>
        /// Railgun, plasma, cannon and missile launches share the normal attack's shape: a target,
        /// the bullet-gun launch process and the group's cooldown end time. Their super variants
        /// take only their own process type, with no target and no cooldown time.
        /// </summary>
        void RaiseSynEventRailgunLaunch(ILBSpaceTarget target, LBSpaceProcessBulletGunLaunch process, uint groupCDEndTime);
        void RaiseSynEventPlasmaLaunch(ILBSpaceTarget target, LBSpaceProcessBulletGunLaunch process, uint groupCDEndTime);
        void RaiseSynEventSuperPlasmaLaunch(LBSpaceProcessSuperPlasmaLaunch process);
        void RaiseSynEventCannonLaunch(ILBSpaceTarget target, LBSpaceProcessBulletGunLaunch process, uint groupCDEndTime);
        void RaiseSynEventSuperCannonLaunch(LBSpaceProcessSuperRailgunLaunch process);
        void RaiseSynEventMissileLaunch(ILBSpaceTarget target, LBSpaceProcessBulletGunLaunch process, uint groupCDEndTime);
        void RaiseSynEventSuperMissileLaunch(LBSpaceProcessSuperMissileLaunch process);
        /// <summary>
        /// The channel launch and channel end members take the same process type, so an end is
        /// reported through a launch process object.
        /// </summary>
        void RaiseSynEventEquipChannelLaunch(LBSpaceProcessEquipChannelLaunch process);
        void RaiseSynEventEquipChannelEnd(LBSpaceProcessEquipChannelLaunch process);
        /// <summary>
        /// The periodic damage launch and end members also share one process type, as the channel
        /// members above do.
        /// </summary>
        void RaiseSyncEventEquipPeriodicDamageLaunch(LBSpaceProcessEquipPeriodicDamageLaunch process);
        void RaiseSyncEventEquipPeriodicDamageEnd(LBSpaceProcessEquipPeriodicDamageLaunch process);
        void RaiseSynEventSuperEquipShipShield2ExtraShieldAndAttachBuffLaunch(ILBSpaceTarget target, LBSpaceProcessEquipShipShield2ExtraShieldAndAttachBuffLaunch process);
        void RaiseSynEventSuperEquipClearCDAndAttachBuffLaunch(ILBSpaceTarget target, LBSpaceProcessSuperEquipClearCDAndAttachBuffLaunch process);
        /// <summary>
        /// Carries only a float amount, with no target or process attached.
        /// </summary>
        void RaiseSynEventSuperEnergyModify(float superEnergyModifyValue);
        void RaiseSynEventSuperEquipAoeLaunch(LBSpaceProcessSuperEquipAoeLaunch process);
        void RaiseSynEventFlagShipTeleportTunnelLaunch(LBSpaceProcessEquipTransformToTeleportTunnelLaunch process);
        void RaiseSynEventLaserLaunch(ILBSpaceTarget target, LBSpaceProcessLaserLaunch process, uint groupCDEndTime);
        void RaiseSynEventSuperLaserLaunch(LBSpaceProcessSuperLaserLaunch process);
        /// <summary>
        /// The fighter, defender and sniper drone launches all take the shared
        /// LBSpaceProcessDroneLaunchBase, while the super fighter launch further down takes a list
        /// of fighter processes in one call.
        /// </summary>
        void RaiseSynEventDroneFighterLaunch(ILBSpaceTarget target, LBSpaceProcessDroneLaunchBase process, uint groupCDEndTime);
        void RaiseSynEventSuperDroneFighterLaunch(List<LBSpaceProcessDroneFighterLaunch> process);
        void RaiseSynEventDroneDefenderLaunch(ILBSpaceTarget target, LBSpaceProcessDroneLaunchBase process, uint groupCDEndTime);
        void RaiseSynEventDroneSniperLaunch(ILBSpaceTarget target, LBSpaceProcessDroneLaunchBase process, uint groupCDEndTime);
        /// <summary>
        /// A reload start carries the group and a start time, and the reload end carries the ammo
        /// item info that was loaded.
        /// </summary>
        void RaiseSynEventReloadAmmoStart(LBWeaponGroupBase group, uint starTime);
        void RaiseSynEventReloadAmmoEnd(LBWeaponGroupBase group, ItemInfo reloadAmmoItemInfo);
        // 武器 end

        // 常规事件 start
        void RaiseSynEventOnHit(
            uint srcObjId,
            bool isHit,
            bool isCritical,
            float damage,
            bool onShield = false,
            bool onArmor = false,
            bool onShieldEx = false,
            bool onArmorEx = false);
        /// <summary>
        /// Shield broken, dead, enter fight and leave fight carry no data, only the fact itself for
        /// the object that raises them.
        /// </summary>
        void RaiseSynEventShieldBroken();
        void RaiseSynEventDead();
        void RaiseSynEventLockTarget(ILBSpaceTarget target);
        void RaiseSynEventEnterFight();
        void RaiseSynEventLeaveFight();

        void RaiseSyncEventSuperGroupEnergyFull();
        void RaiseSynEventDroneDestoryedByDefender(LBSpaceProcessDroneFighterLaunch process);
        /// <summary>
        /// Reports one defender process together with the missile it is about to engage and the
        /// list of attack chances already occupied.
        /// </summary>
        void RaiseSynEventDroneDefenderPreCalcAttackMissile(LBSpaceProcessDroneDefenderLaunch defenderProcess, LBSpaceProcessMissileLaunch missileProcess, List<LBSpaceProcessDroneDefenderLaunch.AttackChance> currOccupyedChanceList);
        // 常规事件 end

        // buf创建、销毁事件 start
        void RaiseSyncEventAttachBuf(LBBufBase buf, ILBBufSource source);
        /// <summary>
        /// Detaching takes only the buf, while attaching also names its source.
        /// </summary>
        void RaiseSyncEventDetachBuf(LBBufBase buf);
        /// <summary>
        /// Damage-over-time and heal-over-time ticks are keyed by buf instance id and carry the
        /// amount and the BufType.
        /// </summary>
        void RaiseSynEventOnDotDamage(
            uint bufInstanceId,
            float damage,
            BufType bufType);
        void RaiseSynEventOnHotHeal(
            uint bufInstanceId,
            float healValue,
            BufType bufType);
        // buf创建、销毁事件 end

        // 特殊装备 start
        void RaiseSynEventEquipAttachBufLaunch(ILBSpaceTarget target, LBSpaceProcessEquipAttachBufLaunch process, uint groupCDEndTime);
        void RaiseSynEventSuperEquipAttachBufLaunch(ILBSpaceTarget target, LBSpaceProcessEquipAttachBufLaunch process);
        void RaiseSynEventSuperEquipAntiJumpingForceShieldLaunch(ILBSpaceTarget target, LBSpaceProcessEquipAntiJumpingForceShieldAndAttachBufLaunch process);
        void RaiseSynEventSuperEquipAddEnergyAndAttachBufLaunch(ILBSpaceTarget target, LBSpaceProcessEquipAddEnergyAndAttachBufLaunch process);
        void RaiseSynEventSuperEquipAddShieldAndAttachBufLaunch(ILBSpaceTarget target, LBSpaceProcessEquipAddShieldAndAttachBufLaunch process);

        /// <summary>
        /// The blink launch passes its process and cooldown end time, but the blink end identifies
        /// the equipment by slot type and slot index and adds a success flag.
        /// </summary>
        void RaiseSynEventEquipBlinkLaunch(LBSpaceProcessEquipBlinkLaunch process, uint groupCDEndTime);
        void RaiseSynEventEquipBlinkEnd(ShipEquipSlotType equipSlotType, int equipSlotIndex, bool blinkSuccessful);
        /// <summary>
        /// Invisibility follows the blink pattern: the launch passes a process and cooldown time,
        /// and the end passes only the slot type and slot index.
        /// </summary>
        void RaiseSynEventEquipInvisibleLaunch(LBSpaceProcessEquipInvisibleLaunch process, uint groupCDEndTime);
        void RaiseSynEventEquipInvisibleEnd(ShipEquipSlotType equipSlotType, int equipSlotIndex);
        // 特殊装备 end

        // DropBox相关 start
        void RaiseSyncEventDropBoxPickStart(ILBSpaceDropBox dropBox, uint pickEndTime);
        void RaiseSyncEventDropBoxPickEnd(List<ShipStoreItemInfo> items);
        // DropBox相关 end

        // 犯罪等级和通缉等级相关 start
        void RaiseSyncEventResetJustCrime(System.DateTime endTime);
        /// <summary>
        /// The crime and hunter resets take a System.DateTime end time rather than the uint times
        /// used elsewhere; the matching timeouts carry no data.
        /// </summary>
        void RaiseSyncEventResetCriminalHunter(System.DateTime endTime);
        void RaiseSyncEventJustCrimeTimeOut();
        void RaiseSyncEventCriminalHunterTimeOut();
        /// <summary>
        /// Raises the criminal level by a float increment.
        /// </summary>
        void RaiseSyncEventIncCriminalLevel(float incValue);
        // 犯罪等级和通缉等级相关 end

        // 中高武器槽组CD初始化
        void RaiseSynEventResetWeaponEquipGroupCD(List<uint> highSlotGroupCDEndTime, List<uint> middleSlotGroupCDEndTime);

        // 交互 start
        void RaiseSynEventSetInteraction(SceneInteractionType type, uint optTime, uint range, int message, SceneInteractionFlag flag, int interactionTemplateId, uint singlePlayerInteractionCountMax);   //设置对应交互类型的操作需要的时间
        /// <summary>
        /// Takes no arguments, so it clears whatever interaction setting is currently in place.
        /// </summary>
        void RaiseSynEventClearInteraction();    
        /// <summary>
        /// Starts an interaction with the object id and the uint time at which it ends.
        /// </summary>
        void RaiseSynEventStartInteraction(uint objId, uint endTime);
        /// <summary>
        /// Shield, armor and energy are nullable, so a stop can be raised without supplying some or
        /// all of them.
        /// </summary>
        void RaiseSynEventStopInteraction(
            uint objId,
            int stopReason,
            float? shipShield,
            float? shipArmor,
            float? shipEnergy);
        // 交互 end

        // 目标通知
        void RaiseSynEventSetTargetNotice(ILBSpaceTarget target, TargetNoticeType noticeType);
        /// <summary>
        /// Clearing a notice needs only the target, without a notice type.
        /// </summary>
        void RaiseSynEventClearTargetNotice(ILBSpaceTarget target);

        // 飞船附加探测Buf相关 start
        void RaiseSyncEventSceneWingShipSettingChanged(SceneWingShipSetting setting);
        // 飞船附加探测Buf相关 end

        // 特殊飞机传送门 start
        void RaiseSyncEventFlagShipTeleportStartCharging();
        void RaiseSyncEventFlagShipTeleportChargingFail();
        /// <summary>
        /// Charging can fail or finish after it starts, and processing can fail separately; none of
        /// these carry data.
        /// </summary>
        void RaiseSyncEventFlagShipTeleportChargingFinish();
        void RaiseSyncEventFlagShipTeleportProcessingFail();
        // 特殊飞机传送门 end

        // 僚机相关 start
        void RaiseSynEventWingShipSet(uint objId);
        /// <summary>
        /// Unsetting takes no object id, unlike setting a wing ship.
        /// </summary>
        void RaiseSynEventWingShipUnset();
        // 僚机相关 end

        // 客户端主动刷新待机状态npc飞船状态
        void RaiseSyncEventOnNpcFactionInfoChanged(int factionId);

        // 刷新所有武器弹药
        void RaiseSyncEventReloadAllWeaponAmmo();

        // 装载物相关
        void RaiseSyncEventShipItemStoreAddItem(List<ShipStoreItemInfo> itemList);
        void RaiseSyncEventShipItemStoreRemoveItem(List<ShipStoreItemInfo> itemList);
        /// <summary>
        /// Carries no item list, unlike the add and remove events above.
        /// </summary>
        void RaiseSyncEmptyEventShipItemStore();

        // 武器弹药补给
        void RaiseSyncEventWeaponAmmoReloadByPercent(List<ItemInfo> ammoCostList);

        // 舰船AOI相关
        void RaiseSyncEventSetTargetHideInTargetList(ILBSpaceTarget target, bool isHide);
        /// <summary>
        /// Each of these two calls takes a bool, so the same member both sets and clears the flag
        /// for a target.
        /// </summary>
        void RaiseSyncEventSetTargetNotAttackable(ILBSpaceTarget target, bool isNotAttackable);


        /// <summary>
        /// 作用于跳跃起始阶段
        /// 即解除非强制超距作战装备激活状态并开始倒计时
        /// </summary>
        void RaiseSyncEventStartJumping(bool isJumpingDisturbed);

        /// <summary>
        /// 作用于跳跃中断阶段
        /// </summary>
        void RaiseSyncEventTacticalEquipTimeInfo(uint effectStartTime, uint effectEndTime);

        /// <summary>
        /// 作用于瞬移中断阶段
        /// reason = 0：位置发生偏移，强制停止移动操作
        /// reason = 1：拦截器、结构组件、武器组件等（非跳跃装备）强制瞬移打断
        /// </summary>
        void RaiseSyncEventBlinkInterrupted(int reason);

        /// <summary>
        /// Reports only a uint group cooldown end time, with no process attached.
        /// </summary>
        void RaiseSynEventTacticalEquipCDEndTime(uint groupCDEndTime);
    }
}

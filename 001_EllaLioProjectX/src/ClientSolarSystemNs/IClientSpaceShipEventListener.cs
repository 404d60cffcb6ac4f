/*
 * Declares the callback contract through which client-side code is told about a space ship. It
 * covers visibility and scene presence, target locking, combat state, buffs, movement and jumps,
 * drop boxes, and each weapon family's charge, fire and hit. It also covers drones, ammo reload,
 * super weapons, wing ships, interactions, tactical and super equipment, and flagship teleport
 * charging. The interface holds no state and no logic, and an implementer must provide every
 * member listed here plus those inherited from IClientSpaceObjectEventListener. Paired Start/End
 * and Charge/Fire/Cancel names describe lifecycles, but nothing in this declaration enforces their
 * order, so a handler cannot rely on the interface for sequencing.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    // 以下事件只是负责通知,不要用来在逻辑层处理逻辑
    public interface IClientSpaceShipEventListener : IClientSpaceObjectEventListener
    {
        /// <summary>
        /// Takes an ILBSpaceTarget rather than a ClientSpaceShip, so a handler gets only that
        /// interface and must check the runtime type before treating the argument as a client ship.
        /// </summary>
        void OnInvisibleStart(ILBSpaceTarget ship);

        void OnInvisibleEnd(ILBSpaceTarget ship);

        /// <summary>
        /// Scene entry and the leave call below are separate from OnEnterView and OnLeaveView, so a
        /// handler that tracks presence has two distinct pairs of signals to keep apart.
        /// </summary>
        void OnShipEnterScene(ILBSpaceTarget ship);

        void OnShipLeaveScene(ILBSpaceTarget ship);

        /// <summary>
        /// Passes both the locking ship and its new target; it is the only lock callback that
        /// carries the target.
        /// </summary>
        void OnLockTarget(ClientSpaceShip ship, ILBSpaceTarget target);

        /// <summary>
        /// Only the ship is passed, so a handler that needs to know which target was lost must have
        /// kept it from the earlier OnLockTarget call.
        /// </summary>
        void OnLockedTargetLost(ClientSpaceShip ship);

        /// <summary>
        /// Takes the concrete ClientSpaceShip, unlike the visibility callbacks above, so no type
        /// check is needed to reach client ship members.
        /// </summary>
        void OnShipShieldBroken(ClientSpaceShip ship);

        // 只在客户端本地触发,不会有服务器协议
        void OnDead(ClientSpaceShip ship);

        /// <summary>
        /// Enter and leave view take a plain ILBSpaceTarget and no observing ship, so the arguments
        /// alone do not say whose view changed.
        /// </summary>
        void OnEnterView(ILBSpaceTarget target);

        void OnLeaveView(ILBSpaceTarget target);

        /// <summary>
        /// Combat state is split into enter and leave calls with no flag, so a handler that tracks
        /// it must keep its own per-ship state.
        /// </summary>
        void OnEnterFight(ClientSpaceShip ship);

        void OnLeaveFight(ClientSpaceShip ship);

        /// <summary>
        /// The IFFState comes with the target, but the previous state is not passed, so reacting to
        /// a change means comparing against a value the handler stored.
        /// </summary>
        void OnTargetEnterIFF(ILBSpaceTarget target, IFFState state);

        /// <summary>
        /// Only the new notice type is passed, never the old one.
        /// </summary>
        void OnTargetNoticeChanged(ClientSpaceShip ship, TargetNoticeType newTargetNotice);

        /// <summary>
        /// One call with a bool covers both hiding and showing, unlike the paired enter and leave
        /// callbacks.
        /// </summary>
        void OnHideInTargetListChanged(ClientSpaceShip ship, bool isHide);


        // 超级武器充能100%
        void OnSuperGroupEnergyFull(ClientSpaceShip ship);
        /// <summary>
        /// Counterpart to OnSuperGroupEnergyFull for the opposite transition; both carry only the
        /// ship, so the actual energy amount cannot be read from the arguments.
        /// </summary>
        void OnSuperGroupEnergyChangeToEmpty(ClientSpaceShip ship);
        void OnResetWeaponEquipGroupCD(ClientSpaceShip ship);

        /// <summary>
        /// Hit details arrive bundled in one LBSyncEventOnHitInfo object rather than as separate
        /// arguments.
        /// </summary>
        void OnSyncEventOnHit(ClientSpaceShip ship, LBSyncEventOnHitInfo hitInfo);

        /// <summary>
        /// The damage source arrives as a uint object id, not a reference, so a handler that needs
        /// the source object has to resolve the id itself; the buf is likewise identified by a
        /// ulong instance value together with its BufType.
        /// </summary>
        void OnSyncEventBufDotDamage(ClientSpaceShip ship, uint srcObjectId, ulong bufInstance, float value, BufType bufType);

        //武器系统
        // 发射武器
        void OnWeaponLaunch(LBInSpaceWeaponEquipGroupBase weapon, LBSpaceProcessWeaponLaunchBase process);
        /// <summary>
        /// Carries the weapon group only, with no ship or process argument, unlike OnWeaponLaunch
        /// just above.
        /// </summary>
        void OnHighSlotWeaponLaunchCycleStart(LBInSpaceWeaponEquipGroupBase weapon);


        //装备系统
        // 使用装备
        void OnEquipLaunch(ClientSpaceShip ship, LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process);
        // 装备开始充能
        void OnEquipCharge(ClientSpaceShip ship, LBEquipGroupBase equip, StructProcessEquipLaunchBase process);
        // 装备开始射击
        void OnEquipFire(ClientSpaceShip ship, LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process);
        // 取消装备使用
        void OnEquipLaunchCancel(ClientSpaceShip ship, LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process);
        // 装备使用结束,进入行动后摇
        void OnEquipLaunchEnd(ClientSpaceShip ship, LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process);

        /// <summary>
        /// Same arguments as the other equip callbacks plus a free-form effectName string; the
        /// compiler does not restrict which names arrive, so unknown names can reach a handler.
        /// </summary>
        void OnEquipEffect(ClientSpaceShip ship, LBEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process, string effectName);

        //Buf系统
        // 增加Buff
        void OnShipBuffAttached(ClientSpaceShip ship, LBBufBase buf, ILBBufSource bufSource);
        // 移除Buff
        void OnShipBuffDetached(ClientSpaceShip ship, LBBufBase buf);
        //穿越虫洞造成的buf 用来表现穿越虫洞时候的buff动效
        void OnShipBuffAttachedFromWormhole(ClientSpaceShip ship, LBBufBase buf, bool isContinueBuf);

        // 超级武器可攻击状态
        void OnSuperWeaponAttackable(bool hasTarget);

        // 移动系统
        void OnSyncMoveState(ClientSpaceShip ship, SimSolarSystemNs.SimSpaceShip.MoveCmd cmd);

        /// <summary>
        /// Jump progress is reported as separate calls for prepare, prepare end, start, entering
        /// and leaving high speed, and end; each carries the ship, so any progress state lives in
        /// the handler.
        /// </summary>
        void OnJumpPrepare(ClientSpaceShip ship);

        /// <summary>
        /// isJumpingEnable is the only outcome flag in the jump series; nothing in these signatures
        /// guarantees that OnStartJumping follows a true value.
        /// </summary>
        void OnJumpPrepareEnd(ClientSpaceShip ship, bool isJumpingEnable);

        void OnStartJumping(ClientSpaceShip ship);

        void OnEnterHighSpeedJumping(ClientSpaceShip ship);

        void OnLeaveHighSpeedJumping(ClientSpaceShip ship);

        void OnJumpEnd(ClientSpaceShip ship);

        /// <summary>
        /// reason is a plain int rather than an enum, so the compiler places no limit on the values
        /// a handler may receive.
        /// </summary>
        void OnBlinkInterrupted(ClientSpaceShip ship, int reason);

        //除了跳跃,其它移动完成(或中断)了
        void OnMovementCompleteExceptJumping(ClientSpaceShip ship, SimSolarSystemNs.SimSpaceShip.MoveCmd cmd);

        /// <summary>
        /// Both around-target callbacks give the radius as a double and the target as a uint object
        /// id, not a reference, so the handler must look the target up if it needs it.
        /// </summary>
        void OnArroundTargetMovementModuleStartToCloseToTarget(ClientSpaceShip ship, double radius, uint targetObjId);

        void OnArroundTargetMovementModuleStartToArroundToTarget(ClientSpaceShip ship, double radius, uint targetObjId);

        //捡箱子
        void OnPickDropBoxStart(ClientSpaceShip ship, ILBSpaceDropBox dropBox, float time);
        /// <summary>
        /// itemList is a List reference, so a handler that keeps it past the call holds the
        /// caller's own list object, not a copy.
        /// </summary>
        void OnPickDropBoxEnd(ClientSpaceShip ship, ILBSpaceDropBox dropBox, List<ShipStoreItemInfo> itemList);
        /// <summary>
        /// Drop box view callbacks pass the ship together with the box, unlike OnEnterView, which
        /// passes the target alone.
        /// </summary>
        void OnDropBoxEnterView(ClientSpaceShip ship, ILBSpaceDropBox dropBox);
        void OnDropBoxLeaveView(ClientSpaceShip ship, ILBSpaceDropBox dropBox);

        //仇恨列表发生变化
        void OnTargetAdd2HateList(ClientSpaceShip ship, ILBSpaceTarget target);

        // npc爆炸效果
        void OnNPCShipAnimEffect(ClientSpaceShip ship, NpcShipAnimEffectType effect, uint startTime, uint endTime, int openParam = 1);

        #region  普通炮弹的处理

        /// <summary>
        /// The normal, railgun, plasma and cannon families each declare the same four callbacks
        /// (charge, fire, cancel and hit) with that family's concrete weapon group type, so a
        /// handler receives the specific group without casting; unitIndex is a ushort, ranging from
        /// 0 to 65535.
        /// </summary>
        void OnNormalAttackWeaponGroupUnitCharge(ClientSpaceShip ship, LBWeaponGroupNormalAttackClient weaponGroup, LBSpaceProcessBulletGunLaunch process, ushort unitIndex);

        /// <summary>
        /// Fire passes both the launch process and a separate LBSpaceProcessBulletFly for the
        /// projectile, plus the index of the unit that fired.
        /// </summary>
        void OnNormalAttackWeaponGroupUnitFire(ClientSpaceShip ship, LBWeaponGroupNormalAttackClient weaponGroup, LBSpaceProcessBulletGunLaunch process,
            LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex);

        /// <summary>
        /// Cancel takes the launch process but no unit index or bullet-fly process, so it refers to
        /// the launch as a whole.
        /// </summary>
        void OnNormalAttackWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBWeaponGroupNormalAttackClient weaponGroup, LBSpaceProcessBulletGunLaunch process);

        /// <summary>
        /// The hit callback receives only the bullet-fly process, not the weapon group or the
        /// launch process.
        /// </summary>
        void OnHitByNormalAttackBullet(ClientSpaceShip ship, LBSpaceProcessBulletFly bulletFlyProcess);
        #endregion

        #region 导轨炮炮弹的处理

        /// <summary>
        /// Normal, railgun, plasma and cannon all use LBSpaceProcessBulletGunLaunch as their launch
        /// process, so only the weapon group type tells these families apart in the signatures.
        /// </summary>
        void OnRailgunWeaponGroupUnitCharge(ClientSpaceShip ship, LBWeaponGroupRailgunClient weaponGroup, LBSpaceProcessBulletGunLaunch process, ushort unitIndex);

        void OnRailgunWeaponGroupUnitFire(ClientSpaceShip ship, LBWeaponGroupRailgunClient weaponGroup, LBSpaceProcessBulletGunLaunch process, 
            LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex);

        void OnRailgunWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBWeaponGroupRailgunClient weaponGroup, LBSpaceProcessBulletGunLaunch process);

        void OnHitByRailgunBullet(ClientSpaceShip ship, LBSpaceProcessBulletFly bulletFlyProcess);
        #endregion

        #region 离子炮弹的处理

        void OnPlasmaWeaponGroupUnitCharge(ClientSpaceShip ship, LBWeaponGroupPlasmaClient weaponGroup, LBSpaceProcessBulletGunLaunch process, ushort unitIndex);

        void OnPlasmaWeaponGroupUnitFire(ClientSpaceShip ship, LBWeaponGroupPlasmaClient weaponGroup, LBSpaceProcessBulletGunLaunch process,
            LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex);

        void OnPlasmaWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBWeaponGroupPlasmaClient weaponGroup, LBSpaceProcessBulletGunLaunch process);

        void OnHitByPlasmaBullet(ClientSpaceShip ship, LBSpaceProcessBulletFly bulletFlyProcess);
        #endregion

        #region 加农炮弹的处理

        void OnCannonWeaponGroupUnitCharge(ClientSpaceShip ship, LBWeaponGroupCannonClient weaponGroup, LBSpaceProcessBulletGunLaunch process, ushort unitIndex);

        void OnCannonWeaponGroupUnitFire(ClientSpaceShip ship, LBWeaponGroupCannonClient weaponGroup, LBSpaceProcessBulletGunLaunch process,
            LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex);

        void OnCannonWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBWeaponGroupCannonClient weaponGroup, LBSpaceProcessBulletGunLaunch process);

        void OnHitByCannonBullet(ClientSpaceShip ship, LBSpaceProcessBulletFly bulletFlyProcess);
        #endregion


        #region 导弹炮弹的处理

        /// <summary>
        /// The missile family uses LBSpaceProcessMissileLaunch instead of the shared bullet-gun
        /// launch process, while its fire and hit callbacks still use LBSpaceProcessBulletFly.
        /// </summary>
        void OnMissileWeaponGroupUnitCharge(ClientSpaceShip ship, LBWeaponGroupMissileClient weaponGroup, LBSpaceProcessMissileLaunch process, ushort unitIndex);

        void OnMissileWeaponGroupUnitFire(ClientSpaceShip ship, LBWeaponGroupMissileClient weaponGroup, LBSpaceProcessMissileLaunch process,
            LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex);

        /// <summary>
        /// Declared among the missile callbacks, it takes an AttackChance nested inside
        /// LBSpaceProcessDroneDefenderLaunch and no missile process.
        /// </summary>
        void OnDefenderAttackMissile(ClientSpaceShip ship, LBSpaceProcessDroneDefenderLaunch.AttackChance chance);

        void OnMissileWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBWeaponGroupMissileClient weaponGroup, LBSpaceProcessMissileLaunch process);

        void OnHitByMissileBullet(ClientSpaceShip ship, LBSpaceProcessBulletFly bulletFlyProcess);
        #endregion

        #region 激光炮弹的处理

        /// <summary>
        /// Lasers replace the bullet-fly process with LBSpaceProcessLaserSingleFire, which both the
        /// fire and hit callbacks receive.
        /// </summary>
        void OnLaserWeaponGroupUnitCharge(ClientSpaceShip ship, LBWeaponGroupLaserClient weaponGroup, LBSpaceProcessLaserLaunch process, 
            ushort unitIndex);

        void OnLaserWeaponGroupUnitFire(ClientSpaceShip ship, LBWeaponGroupLaserClient weaponGroup, LBSpaceProcessLaserLaunch process,
            LBSpaceProcessLaserSingleFire laserSingleFireProcess, ushort unitIndex);

        void OnLaserWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBWeaponGroupLaserClient weaponGroup, LBSpaceProcessLaserLaunch process);

        /// <summary>
        /// Among the regular families, only lasers have a second cancel, which takes a single-fire
        /// process rather than the whole launch.
        /// </summary>
        void OnLaserWeaponGroupSingleFireProcessCancel(ClientSpaceShip ship, LBWeaponGroupLaserClient weaponGroup, 
            LBSpaceProcessLaserSingleFire process);

        void OnHitByLaserBullet(ClientSpaceShip ship, LBSpaceProcessLaserSingleFire laserSingleFireProcess);
        #endregion

        #region 无人机发射
        /// <summary>
        /// Each drone kind has its own launch callback with a distinct process subtype, while the
        /// charge and cancel callbacks below take LBSpaceProcessDroneLaunchBase, so one handler
        /// covers all three kinds.
        /// </summary>
        void OnDroneFighterLaunch(ClientSpaceShip ship, LBWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneFighterLaunch process);
        void OnDroneDefenderLaunch(ClientSpaceShip ship, LBWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneDefenderLaunch process);
        void OnDroneSniperLaunch(ClientSpaceShip ship, LBWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneSniperLaunch process);
        void OnDroneUnitCharge(ClientSpaceShip ship, LBWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneLaunchBase launchProcess, ushort unitIndex);
        void OnDroneWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneLaunchBase process);
        /// <summary>
        /// Unit fire takes the broader LBSpaceProcessWeaponLaunchBase, so a handler that needs
        /// drone-specific data must check the runtime type.
        /// </summary>
        void OnDroneUnitFire(ClientSpaceShip ship, LBWeaponGroupDroneClient weaponGroup,
            LBSpaceProcessWeaponLaunchBase process, ushort unitIndex);
        /// <summary>
        /// droneIndex is an int, whereas unitIndex elsewhere is a ushort; they are separate
        /// parameters and need not share a range.
        /// </summary>
        void OnDroneFighterFire(ClientSpaceShip ship, LBSpaceProcessDroneLaunchBase process, int droneIndex);

        /// <summary>
        /// Defender-related drone callbacks take LBSpaceProcessDroneFighterLaunch specifically, not
        /// the drone base type.
        /// </summary>
        void OnDroneDestroyByDefender(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process);

        void OnDroneFlyReturnFinished(ClientSpaceShip ship, LBSpaceProcessDroneLaunchBase process);
        /// <summary>
        /// Receives the fighter launch, the defender launch and the specific AttackChance together,
        /// so a handler can relate all three without lookups.
        /// </summary>
        void OnDroneHitByDefender(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process,
            LBSpaceProcessDroneDefenderLaunch defenderProcess, LBSpaceProcessDroneDefenderLaunch.AttackChance chance);
        void OnDroneSelfExplode(ClientSpaceShip ship, LBSpaceProcessDroneLaunchBase process);
        void OnDroneStateChange(ClientSpaceShip ship, LBSpaceProcessDroneLaunchBase process);
        void OnHitByDrone(ClientSpaceShip ship, LBSpaceProcessDroneLaunchBase process, int droneIndex);
        #endregion

        #region 远程换弹
        /// <summary>
        /// Reload start takes only the group; OnReloadAmmoFinished adds an ItemInfo for the ammo
        /// that was loaded.
        /// </summary>
        void OnReloadAmmoStart(ClientSpaceShip ship, LBWeaponGroupBase weaponGroup);

        void OnReloadAmmoFinished(ClientSpaceShip ship, LBWeaponGroupBase group, ItemInfo reloadAmmoInfo);

        /// <summary>
        /// A percentage reload reports a List of ItemInfo in one call rather than one call per
        /// item, and as with other List arguments the handler gets the caller's list reference.
        /// </summary>
        void OnWeaponAmmoReloadByPercent(ClientSpaceShip ship, List<ItemInfo> ammoReloadInfoList);
        #endregion

        #region 超级军火, 无法归类的分割线-------------------------------- 

        #region 超级导轨炮
        /// <summary>
        /// The super railgun uses its own launch and bullet-fly subtypes,
        /// LBSpaceProcessSuperRailgunLaunch and LBSpaceProcessSuperRailgunBulletFly.
        /// </summary>
        void OnSuperRailgunWeaponGroupUnitCharge(ClientSpaceShip ship, LBSuperWeaponGroupRailgunClient weaponGroup, LBSpaceProcessSuperRailgunLaunch process, ushort unitIndex);     // 超级武器开始充能

        void OnSuperRailgunWeaponGroupUnitFire(ClientSpaceShip ship, LBSuperWeaponGroupRailgunClient weaponGroup, LBSpaceProcessSuperRailgunLaunch process
            , LBSpaceProcessSuperRailgunBulletFly bulletFlyProcess, ushort unitIndex);            // 超级武器开始射击

        void OnSuperRailgunWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBSuperWeaponGroupRailgunClient weaponGroup, LBSpaceProcessSuperRailgunLaunch process);    // 取消超级武器发射

        void OnHitBySuperRailgunBullet(ClientSpaceShip ship, LBSpaceProcessSuperRailgunBulletFly bulletFlyProcess);
        #endregion

        #region 超级光束炮
        /// <summary>
        /// The super plasma takes the general LBSpaceProcessSuperWeaponLaunchBase and the plain
        /// LBSpaceProcessBulletFly rather than dedicated subtypes, so its handlers get less
        /// specific types than the super railgun's.
        /// </summary>
        void OnSuperPlasmaWeaponGroupUnitCharge(ClientSpaceShip ship, LBSuperWeaponGroupPlasmaClient weaponGroup, LBSpaceProcessSuperWeaponLaunchBase process, ushort unitIndex);     // 超级武器开始充能

        void OnSuperPlasmaWeaponGroupUnitFire(ClientSpaceShip ship, LBSuperWeaponGroupPlasmaClient weaponGroup, LBSpaceProcessSuperWeaponLaunchBase process
            , LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex);            // 超级武器开始射击

        void OnSuperPlasmaWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBSuperWeaponGroupPlasmaClient weaponGroup, LBSpaceProcessSuperWeaponLaunchBase process);    // 取消超级武器发射

        void OnHitBySuperPlasmaBullet(ClientSpaceShip ship, LBSpaceProcessBulletFly bulletFlyProcess);
        #endregion

        #region 超级导弹
        /// <summary>
        /// The super missile has a dedicated launch type but its fire and hit callbacks use the
        /// plain LBSpaceProcessBulletFly.
        /// </summary>
        void OnSuperMissileWeaponGroupUnitCharge(ClientSpaceShip ship, LBSuperWeaponGroupMissileClient weaponGroup, LBSpaceProcessSuperMissileLaunch process, ushort unitIndex);     // 超级武器开始充能

        void OnSuperMissileWeaponGroupUnitFire(ClientSpaceShip ship, LBSuperWeaponGroupMissileClient weaponGroup, LBSpaceProcessSuperMissileLaunch process
            , LBSpaceProcessBulletFly bulletFlyProcess, ushort unitIndex);            // 超级武器开始射击

        void OnSuperMissileWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBSuperWeaponGroupMissileClient weaponGroup, LBSpaceProcessSuperMissileLaunch process);    // 取消超级武器发射

        void OnHitBySuperMissileBullet(ClientSpaceShip ship, LBSpaceProcessBulletFly bulletFlyProcess);
        #endregion

        #region 超级激光炮
        void OnSuperLaserWeaponGroupUnitCharge(ClientSpaceShip ship, LBSuperWeaponGroupLaserClient weaponGroup, LBSpaceProcessSuperLaserLaunch process, ushort unitIndex);     // 超级武器开始充能

        void OnSuperLaserWeaponGroupUnitFire(ClientSpaceShip ship, LBSuperWeaponGroupLaserClient weaponGroup, LBSpaceProcessSuperLaserLaunch process
            , LBSpaceProcessSuperLaserSingleFire laserSingleFireProcess, ushort unitIndex);            // 超级武器开始射击

        void OnSuperLaserWeaponGroupLaunchProcessCancel(ClientSpaceShip ship, LBSuperWeaponGroupLaserClient weaponGroup, LBSpaceProcessSuperLaserLaunch process);    // 取消超级武器发射

        /// <summary>
        /// As with regular lasers, the super laser has a separate single-fire cancel alongside the
        /// launch cancel.
        /// </summary>
        void OnSuperLaserWeaponGroupSingleFireProcessCancel(ClientSpaceShip ship, LBSuperWeaponGroupLaserClient weaponGroup, LBSpaceProcessSuperLaserSingleFire process);    // 取消超级武器单次射击

        void OnHitBySuperLaserBullet(ClientSpaceShip ship, LBSpaceProcessSuperLaserSingleFire laserSingleFireProcess);
        #endregion

        #region 超级无人机
        /// <summary>
        /// Unlike the regular drone launches, this receives a List of fighter launch processes in
        /// one call, and that list may hold any number of entries, including none.
        /// </summary>
        void OnSuperDroneFighterLaunch(ClientSpaceShip ship, List<LBSpaceProcessDroneFighterLaunch> processList);
        void OnSuperDroneUnitFire(ClientSpaceShip ship, LBSuperWeaponGroupDroneClient weaponGroup,
            LBSpaceProcessDroneFighterLaunch process, ushort unitIndex);
        /// <summary>
        /// Every super drone callback uses LBSpaceProcessDroneFighterLaunch, and this group
        /// declares no defender or sniper variants.
        /// </summary>
        void OnSuperDroneFighterFire(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process, int droneIndex);
        void OnSuperDroneStartCharge(ClientSpaceShip ship, LBSuperWeaponGroupDroneClient weaponGroup, LBSpaceProcessDroneFighterLaunch process, ushort unitIndex);
        void OnSuperDroneSelfExplode(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process);
        void OnSuperDroneFlyReturnFinished(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process);
        void OnSuperDroneStateChange(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process);
        /// <summary>
        /// This return callback is distinct from OnSuperDroneFlyReturnFinished just above, and the
        /// regular drone group declares no such separate return event.
        /// </summary>
        void OnSuperDroneReturn(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process);
        void OnHitBySuperDrone(ClientSpaceShip ship, LBSpaceProcessDroneFighterLaunch process, int droneIndex);
        #endregion

        #region 僚机
        /// <summary>
        /// 设置僚机
        /// </summary>
        /// <param name="wingShip"></param>
        /// <param name="ownerShip"></param>
        void OnWingShipSet(ILBInSpaceNpcShip wingShip, ILBInSpaceShip ownerShip);

        /// <summary>
        /// 解除僚机
        /// </summary>
        /// <param name="wingShip"></param>
        /// <param name="ownerShip"></param>
        void OnWingShipUnSet(ILBInSpaceNpcShip wingShip, ILBInSpaceShip ownerShip);

        /// <summary>
        /// 僚机离开视野
        /// </summary>
        /// <param name="wingShip">僚机</param>
        /// <param name="ownerShip">主角</param>
        void OnWingShipLeaveView(ILBInSpaceNpcShip wingShip, ILBInSpaceShip ownerShip);

        /// <summary>
        /// 僚机设置变化
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="ignoreCD"></param>
        /// <param name="ownerShip"></param>
        void OnSceneWingShipSettingChanged(SceneWingShipSetting setting, bool ignoreCD, ILBInSpaceShip ownerShip);
        #endregion

        #endregion -----------------------------------------------------------

        #region 中立目标选中变得偏好
        /// <summary>
        /// Takes only the target, with no ship and no previous stance.
        /// </summary>
        void OnNeutralTargetChangeToEnemy(ILBSpaceTarget target);
        #endregion

        #region 舰船交互
        /// <summary>
        /// Interaction targets are given as uint object ids; the start call also carries an end
        /// time as a uint, and the end call carries an int stopReason with no enum restricting it.
        /// </summary>
        void OnInteractionStart(ClientSpaceShip ship, uint targetNpcObjId, uint endSolarSystemTime);
        void OnInteractionEnd(ClientSpaceShip ship, uint targetNpcObjId, int stopReason);
        /// <summary>
        /// Store add and remove each deliver a List of ShipStoreItemInfo with no ship argument, and
        /// a handler that keeps the list holds the caller's object.
        /// </summary>
        void OnShipItemStoreAddItem(List<ShipStoreItemInfo> itemInfo);
        void OnShipItemStoreRemoveITem(List<ShipStoreItemInfo> itemInfo);
        #endregion

        #region 战术装备
        //头盔击杀附近敌人获得弹药处理
        void OnTacticalEquipIncByNearByDead_TargetDead(ClientSpaceShip ship, ILBSpaceTarget target);
        /// <summary>
        /// plies and maxPlies arrive as ints alongside a separate isFull bool, so the handler is
        /// given the full flag directly rather than comparing the counts.
        /// </summary>
        void OnTrcticalEquipIncByNearByDead_AttachBuff(int plies, int maxPlies, bool isFull, uint bufEndTime);
        /// <summary>
        /// This and several other tactical callbacks take no arguments, so which ship or equip they
        /// concern cannot be read from the call.
        /// </summary>
        void OnTacticalEquipIncByNearByDead_IncDetachBuff();
        void OnTacticalEquipAttachBufBySupperEnergyFullEffectStart();
        void OnTacticalEquipAttachBufBySupperEnergyFullEffectEnd();
        #endregion
        /// <summary>
        /// The tactical equip lifecycle mirrors the regular equip callbacks with
        /// LBTacticalEquipGroupBase, and as there its charge callback takes a
        /// StructProcessEquipLaunchBase while its siblings take LBSpaceProcessEquipLaunchBase.
        /// </summary>
        void OnTacticalEquipLaunch(ClientSpaceShip ship, LBTacticalEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process);
        // 装备开始充能
        void OnTacticalEquipCharge(ClientSpaceShip ship, LBTacticalEquipGroupBase equip, StructProcessEquipLaunchBase process);
        // 装备开始射击
        void OnTacticalEquipFire(ClientSpaceShip ship, LBTacticalEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process);
        // 取消装备使用
        void OnTacticalEquipCancel(ClientSpaceShip ship, LBTacticalEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process);
        // 装备使用结束,进入行动后摇
        void OnTacticalEquipLaunchEnd(ClientSpaceShip ship, LBTacticalEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process);
        //效果触发
        void OnTacticalEquipEffect(ClientSpaceShip ship, LBTacticalEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process, string effectName);
        #region 战术装备数值相关
        /// <summary>
        /// The equip argument is typed as the global dynamic properties provider base class, not as
        /// LBTacticalEquipGroupBase.
        /// </summary>
        void OnTacticalEquipGlobalDynamicPropertiesProviderInited(ClientSpaceShip ownerShip, LBTacticalEquipGroupGlobalDynamicPropertiesProviderBase equipGroup);
        // 电量改变
        void OnSuperEnergyModify(ClientSpaceShip ship);
        // 恢复舰船电量
        void OnRecoveryShipEnergy(ClientSpaceShip ship, uint cdEndTime);
        //战术装备1 暴击附加buffer
        void OnTacticalEquipAttachBuff2SelfByCriticalEffectStart(float durTime, LBTacticalEquipGroupBase equipGroup);
        //战术装备2 buffer 持续间小范围回护盾
        void OnTacticalEquipIncBufRecoveryShieldOnDetach_RecoveryShield(ClientSpaceShip ship, LBTacticalEquipGroupBase equipGroup);
        //战术装备3 buffer 造成伤害回能量
        void OnTacticalEquipIncBufRecoveryEnergyyByMakeDamage_RecoveryEnergy(ClientSpaceShip ship, LBTacticalEquipGroupBase equip);
        //战术装备4 最后一发子弹有增益buffer
        void OnTacticalEquipIncBuf_LastIncBufDetach(ClientSpaceShip ship, LBTacticalEquipGroupBase equip);
        //战术装备5 击杀给自己附加BufEffect
        void OnTacticalEquipAttachBufByKillingHit(float endTime, ClientSpaceShip ownerShip, LBTacticalEquipGroupBase equip);
        /// <summary>
        /// Takes no arguments, while its start counterpart passes an end time, the owner ship and
        /// the equip group.
        /// </summary>
        void OnTacticalEquipAttachBufByKillingHitEffectEnd();
        //战术装备6 n秒内没被打伤给自己附加buffer
        void OnTacticalEquipAttachBuffByNotBeHitForAWhile(float durTime, float endTime);
        //战术装备7 消耗能量给自己附加护盾增效和Buff
        void OnTacticalEquipAttachAddShiledExBufByCostEnergy(float buf, float shield, ClientSpaceShip ownerShip, LBTacticalEquipGroupBase equip);
        /// <summary>
        /// Ends the effect announced by the cost-energy callback above; the float buf and shield
        /// values from that start call are not passed again.
        /// </summary>
        void OnTacticalEquipAddShiledExBufByCostEnergyEffectEnd();
        //战术装备8 护甲回护盾增加Buff
        void OnTacticalEquipAddShiledAndBuffByArmor(ClientSpaceShip equip, uint buffEndTime);
        //战术装备9 根据目标当前护盾给自己附加Buff
        void OnTacticalEquipPropertyProviderByTargetShieldPercent_Active(ClientSpaceShip ship, LBTacticalEquipGroupBase equip);
        //战术装备10 20%低能增加护盾，60%以上缩小
        void OnTacticalEquip_AttachBufByEnergyPercent(bool isShield, float value, int pid);
        //战术装备12 收到攻击20%低能量给自己附加增益
        void OnTacticalEquip_AttachBuf2SelfByEnergyAndShieldPercent(bool shield, bool energy);

        //战术装备13 护盾低于20%给自己附加增益
        void OnTacticalEquip_AttachBufByShieldPercent(bool type);
        //战术装备13 护盾低于10%反 数值形为结束
        void OnTacticalEquip_DetachBufByShieldPercent(bool type);

        //战术装备14 击杀后Buffer增加CD减少
        void OnTacticalEquip_ReduceCDByKillingHit_EquipEnterCD();
        /// <summary>
        /// The reduce-CD step passes the ship and the equip, while the enter-CD and CD-complete
        /// callbacks around it take no arguments.
        /// </summary>
        void OnTacticalEquipGroupReduceCDByKillingHit_ReduceCD(ClientSpaceShip ship, LBTacticalEquipGroupBase equip);
        void OnTacticalEquip_ReduceCDByKillingHit_EquipCDComplete();

        //战术装备15 开火减少CD 电容减少CD
        void OnTacticalEquipGroupReduceCDByWeaponEquipLaunch_ReduceCD(ClientSpaceShip ship, LBTacticalEquipGroupBase equip);

        //战术装备16 没跳跃给自己附加Buf
        void OnTacticalEquipGroupAttachBufByDodge_AttachBuf(uint endTime, ClientSpaceShip ship, LBTacticalEquipGroupBase equip);

        //战术装备18 巡航状态，发射实弹
        void OnTacticalEquip_OnEquipEffectStart(uint endTime, ClientSpaceShip ship);
        /// <summary>
        /// Start and end both take a uint endTime and the ship, so the end call repeats the time.
        /// </summary>
        void OnTacticalEquip_OnEquipEffectEnd(uint endTime, ClientSpaceShip ship);
        #endregion

        #region 超级电容相关
        //超级电容
        void OnSuperEquipLaunch(ClientSpaceShip ship, LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process);
        /// <summary>
        /// Super equip charge takes LBSpaceProcessEquipLaunchBase, unlike regular and tactical
        /// equip charge, which take the struct process type.
        /// </summary>
        void OnSuperEquipCharge(ClientSpaceShip ship, LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process);
        void OnSuperEquipFire(ClientSpaceShip ship, LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process);
        void OnSuperEquipCancel(ClientSpaceShip ship, LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process);
        void OnSuperEquipLaunchEnd(ClientSpaceShip ship, LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process);
        void OnSuperEquipEffect(ClientSpaceShip ship, LBSuperEquipGroupBase equip, LBSpaceProcessEquipLaunchBase process, string effectName);
        /// <summary>
        /// AOE fire arrives with a StructProcessSuperEquipAoeLaunch, a type separate from the
        /// LBSpaceProcessEquipLaunchBase that the neighbouring super equip callbacks use.
        /// </summary>
        void OnAoeSuperEquipProcessFire(ClientSpaceShip ship, LBSuperEquipGroupBase equip, StructProcessSuperEquipAoeLaunch process);
        void OnSuperEquipRecoveryEnergy(ClientSpaceShip Ship, LBSuperEquipGroupBase equip, LBSpaceProcessEquipPeriodicDamageLaunch process);
        #endregion

        #region 虫洞相关
        /// <summary>
        /// 代表第一次冲刺刚刚开始,蓄力中(不代表蓄力结束后的冲刺)
        /// </summary>
        /// <param name="ship"></param>
        void OnFlagShipTeleportStartCharging(ILBInSpaceFlagShip ship);

        /// <summary>
        /// 代表旗舰第一次传送开始前(蓄力完成)
        /// </summary>
        /// <param name="ship"></param>
        void OnFlagShipTeleportChargingFinish(ILBInSpaceFlagShip ship);

        //失去能量(能量不足一个baseCost),冲刺取消, 不会进入 旗舰冲刺开始
        void OnFlagShipTeleportChargingFail (ILBInSpaceFlagShip ship);

        /// <summary>
        /// All four flagship teleport callbacks take only an ILBInSpaceFlagShip, not a
        /// ClientSpaceShip, so none of them carries a failure reason.
        /// </summary>
        void OnFlagShipTeleportProcessingFail(ILBInSpaceFlagShip ship);
        #endregion
    }
}

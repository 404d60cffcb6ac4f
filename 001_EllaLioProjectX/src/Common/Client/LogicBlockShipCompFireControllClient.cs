/*
 * Applies fire-control state for a ship from synced events and local notifications. PostInitialize
 * subscribes to hit, debuff, view-entry and flagship teleport notifications, and loads a table of
 * targets that should become hated once they are seen. Each weapon or equipment launch event goes
 * through two steps in order: the targets it touches are added to the hate list, then the event is
 * forwarded by type to the ship's weapon-equip module. Lock, fight-state and kill events are
 * applied directly. Tick counts down hostile-behavior timeouts only for player ships, and only
 * while the subsystem is enabled and the ship is not frozen.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace EllaLio.ProjectX.Common.Client {
  public class LogicBlockShipCompFireControllClient : LogicBlockShipCompFireControllBase {
    /// <summary>
    /// Backing delegate for EventOnLockedTargetLost. Within this class it is changed only through
    /// the compare-exchange accessors at the end, and it is invoked in OnLockedTargetLost after the
    /// base handling has run.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Action m_eventOnLockedTargetLost;

    /// <summary>
    /// Pending hate entries keyed by target object id. Each value is the timeout handed to
    /// UpdateHateTargetTimeOut. The table is filled once in PostInitialize, and an entry is
    /// consumed the first time its target enters view.
    /// </summary>
    private Dictionary<uint, uint> m_hateTargetInitInfoDic;

    #region ExtraUIBind
    #endregion

    #region Hotfix
    
    /// <summary>
    /// Static bridges, one per method or accessor below. Each method first reads its bridge. When
    /// the bridge is set, the method hands this instance and its arguments to the bridge, returns
    /// the bridge's result where it has one, and skips its own body.
    /// </summary>
    static IL.DelegateBridge _c__Hotfix_ctor;
    static IL.DelegateBridge __Hotfix_PostInitialize;
    static IL.DelegateBridge __Hotfix_OnTargetEnterView;
    static IL.DelegateBridge __Hotfix_TryLockTarget;
    static IL.DelegateBridge __Hotfix_CheckTargetInView;
    static IL.DelegateBridge __Hotfix_OnSyncEventLockTarget;
    static IL.DelegateBridge __Hotfix_OnLockedTargetLost;
    static IL.DelegateBridge __Hotfix_Tick;
    static IL.DelegateBridge __Hotfix_OnSyncEventEnterFight;
    static IL.DelegateBridge __Hotfix_OnSyncEventLeaveFight;
    static IL.DelegateBridge __Hotfix_OnSyncEventKillOtherTarget;
    static IL.DelegateBridge __Hotfix_OnSyncEventWeaponLaunch;
    static IL.DelegateBridge __Hotfix_OnSyncEventEquipLaunch;
    static IL.DelegateBridge __Hotfix_AddWeaponLaunchTargetsToHateList;
    static IL.DelegateBridge __Hotfix_DispatchWeaponLaunchSyncEventToLBWeaponEquip;
    static IL.DelegateBridge __Hotfix_AddEquipLaunchTargetsToHateList;
    static IL.DelegateBridge __Hotfix_DispatchEquipLaunchSyncEventToLBWeaponEquip;
    static IL.DelegateBridge __Hotfix_OnFlagShipTeleportChargingStart;
    static IL.DelegateBridge __Hotfix_OnFlagShipTeleportChargingFail;
    static IL.DelegateBridge __Hotfix_OnFlagShipTeleportProcessingFail;
    static IL.DelegateBridge __Hotfix_add_EventOnLockedTargetLost;
    static IL.DelegateBridge __Hotfix_remove_EventOnLockedTargetLost;
    #endregion

    #region Constructor
    public LogicBlockShipCompFireControllClient() {
      // The table is created before the bridge check, so it exists even when the bridge takes over
      // the rest of construction.
      this.m_hateTargetInitInfoDic = new Dictionary<uint, uint>();
      IL.DelegateBridge _c__Hotfix_ctor = LogicBlockShipCompFireControllClient._c__Hotfix_ctor;
      if (_c__Hotfix_ctor == null)
        return;
      _c__Hotfix_ctor.__Gen_Delegate_Imp1(this);
    }
    #endregion

    #region Method
    // 初始化时调用
    public override bool PostInitialize() {
      IL.DelegateBridge postInitialize = __Hotfix_PostInitialize;
      if (postInitialize != null) {
        return postInitialize.__Gen_Delegate_Imp9(this);
      }

      // If base initialization fails, the method returns before any subscription is made and
      // before the hate table is loaded, so the table stays empty.
      if (!base.PostInitialize()) {
        return false;
      }

      {
        // 监听受到攻击的通知
        LogicBlockShipCompInSpaceBasicCtxClient basicCtx
            = m_ownerShip.GetLBBasicCtx() as LogicBlockShipCompInSpaceBasicCtxClient;
        basicCtx.EventOnHitByTarget += OnHitByTarget;
      }
      {
        // 监听受到buff攻击的通知
        LogicBlockShipCompBufContainerBase bufContainer
            = m_ownerShip.GetLBBufContainer();
        bufContainer.EventOnAttachDebufByTarget += OnAttachDebufByTarget;
      }
      {
        //监听目标进入视野的通知
        m_ownerShip.GetLBAOI().EventOnTargetEnterView += OnTargetEnterView;
      }

      {
        // 初始化常驻仇恨
        IInSpacePlayerShipDataContainer shipDataContainer
            = m_ownerShip.GetShipDataContainer()
                 as IInSpacePlayerShipDataContainer;
        // Only ships whose data container is an IInSpacePlayerShipDataContainer get the auto-fight
        // setting and the initial hate entries. Other ships skip both steps.
        if (shipDataContainer != null) {
          // The high-slot auto-run flag follows the container's stored auto-fight state.
          EnableHighSlotAutoRun(shipDataContainer.IsAutoFight());
          IEnumerable<KeyValuePair<uint, uint>> enumerable
              = shipDataContainer.GetHateTagetInitInfoList();
          // A null list leaves the hate table empty. Targets then become hated only through later
          // hits, debuffs or launches.
          if (enumerable != null) {
            foreach (KeyValuePair<uint, uint> kvp in enumerable) {
              // Dictionary.Add throws on a repeated key, so each object id may appear at most once
              // in the init list.
              m_hateTargetInitInfoDic.Add(kvp.Key, kvp.Value);
            }
          }
        }

      }

      // 监听旗舰跃迁动作
      var flagShipSelf = m_ownerShip as ILBInSpaceFlagShip;
      // Non-flagships, and flagships whose teleport component is not the client type, get no
      // teleport hooks. Their subsystem is then never toggled by teleport charging.
      if (flagShipSelf != null) {
        var client
            = flagShipSelf.GetLBFlagShipTeleport()
                  as LogicBlockFlagShipCompTeleportClient;
        if (client != null) {
          client.EventOnFlagShipTeleportStartCharging
              += OnFlagShipTeleportChargingStart;
          client.EventOnFlagShipTeleportChargingFail
              += OnFlagShipTeleportChargingFail;
          client.EventOnFlagShipTeleportProcessingFail
              += OnFlagShipTeleportProcessingFail;
        }
      }

      return true;
    }

    // 目标进入视野时 如果有常驻仇恨信息则加入仇恨
    protected void OnTargetEnterView(ILBSpaceTarget target) {
      IL.DelegateBridge __Hotfix_OnTargetEnterView = LogicBlockShipCompFireControllClient.__Hotfix_OnTargetEnterView;
      if (__Hotfix_OnTargetEnterView != null) {
        __Hotfix_OnTargetEnterView.__Gen_Delegate_Imp5(this, target);
      }
      else {
        uint time = 0;
        // Example: the table holds {42: 30000} and object 42 enters view. The target is added to
        // the hate list, its hate timeout is set to 30000, and entry 42 is removed. When the same
        // object re-enters view later, it is not found and nothing happens.
        if (m_hateTargetInitInfoDic.TryGetValue(target.GetObjectId(), out time)) {
          TryAddTargetToHateList(target);
          UpdateHateTargetTimeOut(target, time);
          // The entry is removed after use, so the initial hate is applied at most once per
          // target.
          m_hateTargetInitInfoDic.Remove(target.GetObjectId());
        }
      }
    }

    /// <summary>
    /// Both flags are ignored here. The target is set as the lock unconditionally, and 0 is
    /// returned unless the bridge supplies another code.
    /// </summary>
    public override int TryLockTarget(
        ILBSpaceTarget target, bool forceNormalAttackRun = false,
        bool lockTargetByManualOpt = false) {
      IL.DelegateBridge ___Hotfix_TryLockTarget = __Hotfix_TryLockTarget;
      if (___Hotfix_TryLockTarget != null) {
        return ___Hotfix_TryLockTarget.__Gen_Delegate_Imp2643(this,
                                                              target,
                                                              forceNormalAttackRun,
                                                              lockTargetByManualOpt);
      }

      Int32 errCode = 0;
      SetLockTarget(target);
      return errCode;
    }

    // 检查是否在视野范围之内
    protected override Boolean CheckTargetInView(ILBSpaceTarget target) {
      IL.DelegateBridge ___Hotfix_CheckTargetInView = __Hotfix_CheckTargetInView;
      if (___Hotfix_CheckTargetInView != null) {
        return ___Hotfix_CheckTargetInView.__Gen_Delegate_Imp16(this,
                                                                
                                                                target);
      }

      if (m_ownerShip.IsPlayerShip()) {
        return true;
      }

      return true;
    }

    public void OnSyncEventLockTarget(LBSyncEventLockTarget syncEvent) {
      IL.DelegateBridge __Hotfix_OnSyncEventLockTarget
          = LogicBlockShipCompFireControllClient.__Hotfix_OnSyncEventLockTarget;
      if (__Hotfix_OnSyncEventLockTarget != null) {
        __Hotfix_OnSyncEventLockTarget.__Gen_Delegate_Imp5(this,
                                                           syncEvent);
        return;
      }

      // The synced event carries only an object id. It is resolved through the ship's space
      // context, and the resulting target is locked through TryLockTarget.
      ILBSpaceTarget destTarget =
          m_ownerShip.GetSpaceCtx()
                     .GetSpaceTargetById(syncEvent.m_destObjectId);
      TryLockTarget(destTarget);
    }

    protected override void OnLockedTargetLost() {
      IL.DelegateBridge __Hotfix_OnLockedTargetLost
          = LogicBlockShipCompFireControllClient.__Hotfix_OnLockedTargetLost;
      if (__Hotfix_OnLockedTargetLost != null) {
        __Hotfix_OnLockedTargetLost.__Gen_Delegate_Imp1(this);
      }
      else {
        // The base handling runs before subscribers are notified.
        base.OnLockedTargetLost();
        if (m_eventOnLockedTargetLost != null) {
          m_eventOnLockedTargetLost();
        }
      }
    }

    /// <summary>
    /// Per-frame update driven by the caller's current time. currTime is not read in this body.
    /// </summary>
    public void Tick(uint currTime) {
      IL.DelegateBridge __Hotfix_Tick = LogicBlockShipCompFireControllClient.__Hotfix_Tick;
      if (__Hotfix_Tick != null) {
        __Hotfix_Tick.__Gen_Delegate_Imp186(this, currTime);
      }
      else {
        // A disabled subsystem skips the tick. The flagship teleport handlers below switch this
        // state.
        if (!m_isSubSystemEnable) {
          return;
        }

        // Frozen ships do not advance their hostile-behavior timeouts.
        if (m_ownerShip.IsStateFreeze()) {
          return;
        }

        if (m_ownerShip.IsPlayerShip()) {
          TickHostileBehaviorTimeOut();
        }
      }
    }

    public void OnSyncEventEnterFight() {
      IL.DelegateBridge __Hotfix_OnSyncEventEnterFight
          = LogicBlockShipCompFireControllClient.__Hotfix_OnSyncEventEnterFight;
      if (__Hotfix_OnSyncEventEnterFight != null) {
        __Hotfix_OnSyncEventEnterFight.__Gen_Delegate_Imp1(this);
        return;
      }

      // The flag is set before the event fires, so a handler that reads it during the event sees
      // the new state. OnSyncEventLeaveFight keeps the same order.
      m_isInFight = true;
      FireEventOnEnterFight();
    }

    public void OnSyncEventLeaveFight() {
      IL.DelegateBridge __Hotfix_OnSyncEventLeaveFight
          = LogicBlockShipCompFireControllClient.__Hotfix_OnSyncEventLeaveFight;
      if (__Hotfix_OnSyncEventLeaveFight != null) {
        __Hotfix_OnSyncEventLeaveFight.__Gen_Delegate_Imp1(this);
        return;
      }

      m_isInFight = false;
      FireEventOnLeaveFight();
    }

    public void OnSyncEventKillOtherTarget(ILBSpaceTarget target) {
      IL.DelegateBridge __Hotfix_OnSyncEventKillOtherTarget
          = LogicBlockShipCompFireControllClient.__Hotfix_OnSyncEventKillOtherTarget;
      if (__Hotfix_OnSyncEventKillOtherTarget != null) {
        __Hotfix_OnSyncEventKillOtherTarget.__Gen_Delegate_Imp5(this,
                                                                target);
        return;
      }

      // A kill reported by sync is handled in the same way as a locally observed kill.
      OnKillOtherTarget(target);
    }

    public void OnSyncEventWeaponLaunch(LBSyncEvent syncEvent) {
      IL.DelegateBridge __Hotfix_OnSyncEventWeaponLaunch
          = LogicBlockShipCompFireControllClient.__Hotfix_OnSyncEventWeaponLaunch;
      if (__Hotfix_OnSyncEventWeaponLaunch != null) {
        __Hotfix_OnSyncEventWeaponLaunch.__Gen_Delegate_Imp5(this,
                                                             
                                                             syncEvent);
        return;
      }
      // The hate list is updated before the weapon-equip module handles the event.
      AddWeaponLaunchTargetsToHateList(syncEvent);
      DispatchWeaponLaunchSyncEventToLBWeaponEquip(syncEvent);
    }

    public void OnSyncEventEquipLaunch(LBSyncEvent syncEvent) {
      IL.DelegateBridge __Hotfix_OnSyncEventEquipLaunch
          = LogicBlockShipCompFireControllClient.__Hotfix_OnSyncEventEquipLaunch;
      if (__Hotfix_OnSyncEventEquipLaunch != null) {
        __Hotfix_OnSyncEventEquipLaunch.__Gen_Delegate_Imp5(this,
                                                            syncEvent);
        return;
      }
      AddEquipLaunchTargetsToHateList(syncEvent);
      DispatchEquipLaunchSyncEventToLBWeaponEquip(syncEvent);
    }

    /// <summary>
    /// Adds to the hate list every target that a weapon launch aims at. Most types contribute only
    /// their process's main destination target.
    /// </summary>
    private void AddWeaponLaunchTargetsToHateList(LBSyncEvent syncEvent) {
      IL.DelegateBridge __Hotfix_AddWeaponLaunchTargetsToHateList
          = LogicBlockShipCompFireControllClient.__Hotfix_AddWeaponLaunchTargetsToHateList;
      if (__Hotfix_AddWeaponLaunchTargetsToHateList != null) {
        __Hotfix_AddWeaponLaunchTargetsToHateList.__Gen_Delegate_Imp5(
                                                                  this,
                                                                      
                                                                      syncEvent);
        return;
      }

      switch (syncEvent.m_type) {
        case LBSyncEventType.NormalAttackLaunch: {
          LBSyncEventNormalAttackLaunch onlyEvent
              = syncEvent as LBSyncEventNormalAttackLaunch;
          TryAddTargetToHateList(onlyEvent.m_process.GetDestTarget());
          break;
        }

        case LBSyncEventType.RailgunLaunch: {
          LBSyncEventRailgunLaunch onlyEvent
              = syncEvent as LBSyncEventRailgunLaunch;
          TryAddTargetToHateList(onlyEvent.m_process.GetDestTarget());
          break;
        }

        // Super railgun shots also hate each extra target the shot hits.
        case LBSyncEventType.SuperRailgunLaunch: {
          LBSyncEventSuperRailgunLaunch onlyEvent
              = syncEvent as LBSyncEventSuperRailgunLaunch;
          TryAddTargetToHateList(onlyEvent.m_process.GetDestTarget());
          List<ILBSpaceTarget> extraHitTargetList
              = onlyEvent.m_process.GetExtraHitTarget();
          foreach (ILBSpaceTarget target in extraHitTargetList) {
            TryAddTargetToHateList(target);
          }
          break;
        }

        case LBSyncEventType.PlasmaLaunch: {
          LBSyncEventPlasmaLaunch onlyEvent
              = syncEvent as LBSyncEventPlasmaLaunch;
          TryAddTargetToHateList(onlyEvent.m_process.GetDestTarget());
          break;
        }

        case LBSyncEventType.SuperPlasmaLaunch: {
          LBSyncEventSuperPlasmaLaunch onlyEvent
              = syncEvent as LBSyncEventSuperPlasmaLaunch;
          TryAddTargetToHateList(onlyEvent.m_process.GetDestTarget());
          break;
        }

        case LBSyncEventType.CannonLaunch: {
          LBSyncEventCannonLaunch onlyEvent
              = syncEvent as LBSyncEventCannonLaunch;
          TryAddTargetToHateList(onlyEvent.m_process.GetDestTarget());
          break;
        }

        case LBSyncEventType.MissileLaunch: {
          LBSyncEventMissileLaunch onlyEvent
              = syncEvent as LBSyncEventMissileLaunch;
          TryAddTargetToHateList(onlyEvent.m_process.GetDestTarget());
          break;
        }

        // Super missiles hate the main target plus the destination of every bullet. Each bullet
        // entry is read as a missile launch-info type.
        case LBSyncEventType.SuperMissileLaunch: {
          LBSyncEventSuperMissileLaunch onlyEvent
              = syncEvent as LBSyncEventSuperMissileLaunch;
          TryAddTargetToHateList(onlyEvent.m_process.GetDestTarget());
          foreach (
              LBProcessSingleUnitLaunchInfo bulletInfo
              in onlyEvent.m_process.GetBulletList()) {
            TryAddTargetToHateList((bulletInfo
                                        as LBProcessSingleMissileUnitLaunchInfo).GetDestTarget());
          }
          break;
        }

        case LBSyncEventType.LaserLaunch: {
          LBSyncEventLaserLaunch onlyEvent
              = syncEvent as LBSyncEventLaserLaunch;
          TryAddTargetToHateList(
                                 onlyEvent.m_process.GetDestTarget());
          break;
        }

        case LBSyncEventType.SuperLaserLaunch: {
          LBSyncEventSuperLaserLaunch onlyEvent
              = syncEvent as LBSyncEventSuperLaserLaunch;
          TryAddTargetToHateList(
                                 onlyEvent.m_process.GetDestTarget());
          List<ILBSpaceTarget> extraHitTargetList
              = onlyEvent.m_process.GetExtraBulletHitTarget();
          foreach (ILBSpaceTarget target in extraHitTargetList) {
            TryAddTargetToHateList(target);
          }
          break;
        }

        case LBSyncEventType.DroneFighterLaunch: {
          LBSyncEventDroneFighterLaunch onlyEvent
              = syncEvent as LBSyncEventDroneFighterLaunch;
          TryAddTargetToHateList(onlyEvent.m_process.GetDestTarget());
          break;
        }

        // Super drone fighters carry a list of launch processes and no single main target. The
        // destination of every process in the list is added.
        case LBSyncEventType.SuperDroneFighterLaunch: {
          LBSyncEventSuperDroneFighterLaunch onlyEvent
              = syncEvent as LBSyncEventSuperDroneFighterLaunch;
          foreach (LBSpaceProcessDroneFighterLaunch fighterInfo
              in onlyEvent.m_processList) {
            TryAddTargetToHateList(fighterInfo.GetDestTarget());
          }
          break;
        }

        // Defender drones add no targets, although the dispatch step below still forwards their
        // event.
        case LBSyncEventType.DroneDefenderLaunch: {
          // 警卫机器人不理会policy.
          break;
        }

        case LBSyncEventType.DroneSniperLaunch: {
          LBSyncEventDroneSniperLaunch onlyEvent
              = syncEvent as LBSyncEventDroneSniperLaunch;
          TryAddTargetToHateList(onlyEvent.m_process.GetDestTarget());
          break;
        }

        // Launch types not listed here add nothing to the hate list.
        default: {
          // ignoreit.
          break;
        }
      }
    }

    /// <summary>
    /// Forwards a weapon launch event to the handler of the same type on the ship's weapon-equip
    /// module. The event is cast to the concrete type named by m_type.
    /// </summary>
    private void DispatchWeaponLaunchSyncEventToLBWeaponEquip(
        LBSyncEvent syncEvent) {
      IL.DelegateBridge __Hotfix_DispatchWeaponLaunchSyncEventToLBWeaponEquip
          = LogicBlockShipCompFireControllClient.__Hotfix_DispatchWeaponLaunchSyncEventToLBWeaponEquip;
      if (__Hotfix_DispatchWeaponLaunchSyncEventToLBWeaponEquip != null) {
        __Hotfix_DispatchWeaponLaunchSyncEventToLBWeaponEquip
            .__Gen_Delegate_Imp5(
             this,
             syncEvent);
        return;
      }
      LogicBlockShipCompInSpaceWeaponEquipClient weaponEquipModule
          = m_ownerShip.GetLBInSpaceWeaponEquip()
               as LogicBlockShipCompInSpaceWeaponEquipClient;

      // The cases match those of AddWeaponLaunchTargetsToHateList one for one. A new weapon type
      // needs a case in both switches.
      switch (syncEvent.m_type) {
        case LBSyncEventType.NormalAttackLaunch: {
          LBSyncEventNormalAttackLaunch onlyEvent
              = syncEvent as LBSyncEventNormalAttackLaunch;
          weaponEquipModule.OnSyncEventNormalAttackLaunch(
                                                          onlyEvent);
          break;
        }

        case LBSyncEventType.RailgunLaunch: {
          LBSyncEventRailgunLaunch onlyEvent
              = syncEvent as LBSyncEventRailgunLaunch;
          weaponEquipModule.OnSyncEventRailgunLaunch(
                                                     onlyEvent);
          break;
        }

        case LBSyncEventType.SuperRailgunLaunch: {
          LBSyncEventSuperRailgunLaunch onlyEvent
              = syncEvent as LBSyncEventSuperRailgunLaunch;
          weaponEquipModule.OnSyncEventSuperRailgunLaunch(onlyEvent);
          break;
        }

        case LBSyncEventType.PlasmaLaunch: {
          LBSyncEventPlasmaLaunch onlyEvent
              = syncEvent as LBSyncEventPlasmaLaunch;
          weaponEquipModule.OnSyncEventPlasmaLaunch(
                                                    onlyEvent);
          break;
        }

        case LBSyncEventType.SuperPlasmaLaunch: {
          LBSyncEventSuperPlasmaLaunch onlyEvent
              = syncEvent as LBSyncEventSuperPlasmaLaunch;
          weaponEquipModule.OnSyncEventSuperPlasmaLaunch(
                                                         onlyEvent);
          break;
        }

        case LBSyncEventType.CannonLaunch: {
          LBSyncEventCannonLaunch onlyEvent
              = syncEvent as LBSyncEventCannonLaunch;
          weaponEquipModule.OnSyncEventCannonLaunch(
                                                    onlyEvent);
          break;
        }

        case LBSyncEventType.MissileLaunch: {
          LBSyncEventMissileLaunch onlyEvent
              = syncEvent as LBSyncEventMissileLaunch;
          weaponEquipModule.OnSyncEventMissileLaunch(
                                                     onlyEvent);
          break;
        }

        case LBSyncEventType.SuperMissileLaunch: {
          LBSyncEventSuperMissileLaunch onlyEvent
              = syncEvent as LBSyncEventSuperMissileLaunch;
          weaponEquipModule.OnSyncEventSuperMissileLaunch(
                                                          onlyEvent);
          break;
        }

        case LBSyncEventType.LaserLaunch: {
          LBSyncEventLaserLaunch onlyEvent
              = syncEvent as LBSyncEventLaserLaunch;
          weaponEquipModule.OnSyncEventLaserLaunch(
                                                   onlyEvent);
          break;
        }

        case LBSyncEventType.SuperLaserLaunch: {
          LBSyncEventSuperLaserLaunch onlyEvent
              = syncEvent as LBSyncEventSuperLaserLaunch;
          weaponEquipModule.OnSyncEventSuperLaserLaunch(
                                                        onlyEvent);
          break;
        }

        case LBSyncEventType.DroneFighterLaunch: {
          LBSyncEventDroneFighterLaunch onlyEvent
              = syncEvent as LBSyncEventDroneFighterLaunch;
          weaponEquipModule.OnSyncEventDroneFighterLaunch(
                                                          onlyEvent);
          break;
        }

        case LBSyncEventType.SuperDroneFighterLaunch: {
          LBSyncEventSuperDroneFighterLaunch onlyEvent
              = syncEvent as LBSyncEventSuperDroneFighterLaunch;
          weaponEquipModule.OnSyncEventSuperDroneFighterLaunch(onlyEvent);
          break;
        }

        case LBSyncEventType.DroneDefenderLaunch: {
          LBSyncEventDroneDefenderLaunch onlyEvent
              = syncEvent as LBSyncEventDroneDefenderLaunch;
          weaponEquipModule.OnSyncEventDroneDefenderLaunch(onlyEvent);
          break;
        }

        case LBSyncEventType.DroneSniperLaunch: {
          LBSyncEventDroneSniperLaunch onlyEvent
              = syncEvent as LBSyncEventDroneSniperLaunch;
          weaponEquipModule.OnSyncEventDroneSniperLaunch(onlyEvent);
          break;
        }

        default: {
          // ignoreit.
          break;
        }
      }
    }

    /// <summary>
    /// Adds to the hate list the targets of an equipment launch, but only when the launching
    /// equipment group reports IsHostile. Target ids are resolved through the space context, and
    /// ids that resolve to null are skipped.
    /// </summary>
    private void AddEquipLaunchTargetsToHateList(LBSyncEvent syncEvent) {
      IL.DelegateBridge __Hotfix_AddEquipLaunchTargetsToHateList
          = LogicBlockShipCompFireControllClient.__Hotfix_AddEquipLaunchTargetsToHateList;
      if (__Hotfix_AddEquipLaunchTargetsToHateList != null) {
        __Hotfix_AddEquipLaunchTargetsToHateList.__Gen_Delegate_Imp5(
                                                                     this,
                                                                     
                                                                     syncEvent);
        return;
      }
      LogicBlockShipCompInSpaceWeaponEquipClient weaponEquipModule =
          m_ownerShip.GetLBInSpaceWeaponEquip()
              as LogicBlockShipCompInSpaceWeaponEquipClient;

      switch (syncEvent.m_type) {
        case LBSyncEventType.EquipAttachBufLaunch: {
          LBSynEventEquipAttachBufLaunch onlyEvent
              = syncEvent as LBSynEventEquipAttachBufLaunch;
          LBSpaceProcessEquipAttachBufLaunch launch = onlyEvent.m_process;
          // Normal equipment is located by slot type and group index from the launch process. The
          // super-equipment cases use the ship's single super-equipment group.
          LBEquipGroupBase groupBase
              = weaponEquipModule.GetEquipGroupByIndex(
                                                       launch.GetEquipSlotType(),
                                                       launch
                                                           .GetWeaponGroupIndex()
                                                      );
          // Non-hostile equipment, such as buffs on allies, adds no hate even when it has targets.
          if (groupBase.IsHostile()) {
            List<uint> buffTargetList = launch.GetAttachBufTarget();
            foreach (uint targetId in buffTargetList) {
              ILBSpaceTarget destTarget =
                  m_ownerShip.GetSpaceCtx().GetSpaceTargetById(targetId);
              if (destTarget != null) {
                TryAddTargetToHateList(destTarget);
              }
            }
          }
          break;
        }

        case LBSyncEventType.SuperEquipAttachBufLaunch: {
          LBSynEventSuperEquipAttachBufLaunch onlyEvent
              = syncEvent as LBSynEventSuperEquipAttachBufLaunch;
          LBSpaceProcessEquipAttachBufLaunch launch = onlyEvent.m_process;
          LBSuperEquipGroupBase groupBase
              = weaponEquipModule.GetSuperEquipGroup();
          if (groupBase.IsHostile()) {
            List<uint> buffTargetList = launch.GetAttachBufTarget();
            foreach (uint targetId in buffTargetList) {
              ILBSpaceTarget destTarget =
                  m_ownerShip.GetSpaceCtx().GetSpaceTargetById(targetId);
              if (destTarget != null) {
                TryAddTargetToHateList(destTarget);
              }
            }
          }
          break;
        }

        // Anti-jump shields, duration ends, teleport tunnels, shield-to-extra-shield and CD-clear
        // launches add no targets.
        case LBSyncEventType.SuperEquipAntiJumpingForceShieldLaunch: {
          LBSynEventSuperEquipAntiJumpingForceSieldLaunch onlyEvent
              = syncEvent as LBSynEventSuperEquipAntiJumpingForceSieldLaunch;
          LBSpaceProcessEquipAntiJumpingForceShieldAndAttachBufLaunch launch =
            onlyEvent.m_process;
          // 不需要了
          break;
        }

        case LBSyncEventType.SuperEquipDurationEnd: {
          // 不需要
          break;
        }

        case LBSyncEventType.SuperEquipTransformToTeleportTunnelLaunch: {
          break;
        }

        case LBSyncEventType.SuperEquipAddEnergyAndAttachBufLaunch: {
          LBSynEventSuperEquipAddEnergyAndAttachBufLaunch onlyEvent
              = syncEvent as LBSynEventSuperEquipAddEnergyAndAttachBufLaunch;
          LBSpaceProcessEquipAddEnergyAndAttachBufLaunch launch =
            onlyEvent.m_process;
          LBSuperEquipGroupBase groupBase
              = weaponEquipModule.GetSuperEquipGroup();
          if (groupBase.IsHostile()) {
            List<uint> buffTargetList = launch.GetAttachBufTarget();
            foreach (uint targetId in buffTargetList) {
              ILBSpaceTarget destTarget =
                  m_ownerShip.GetSpaceCtx().GetSpaceTargetById(targetId);
              if (destTarget != null) {
                TryAddTargetToHateList(destTarget);
              }
            }
          }
          break;
        }

        case LBSyncEventType.SuperEquipAddShieldAndAttachBufLaunch: {
          LBSynEventSuperEquipAddShieldAndAttachBufLaunch onlyEvent
              = syncEvent as LBSynEventSuperEquipAddShieldAndAttachBufLaunch;
          LBSpaceProcessEquipAddShieldAndAttachBufLaunch launch =
            onlyEvent.m_process;
          LBSuperEquipGroupBase groupBase
              = weaponEquipModule.GetSuperEquipGroup();
          if (groupBase.IsHostile()) {
            List<uint> buffTargetList = launch.GetAttachBufTarget();
            foreach (uint targetId in buffTargetList) {
              ILBSpaceTarget destTarget =
                  m_ownerShip.GetSpaceCtx().GetSpaceTargetById(targetId);
              if (destTarget != null) {
                TryAddTargetToHateList(destTarget);
              }
            }
          }
          break;
        }

        case LBSyncEventType.SuperEquipAoeLaunch: {
          LBSyncEventSuperEquipAoeLaunch onlyEvent
              = syncEvent as LBSyncEventSuperEquipAoeLaunch;
          LBSuperEquipGroupBase groupBase
              = weaponEquipModule.GetSuperEquipGroup();
          if (groupBase.IsHostile()) {
            foreach (uint targetId in onlyEvent.m_process.m_targetList) {
              ILBSpaceTarget destTarget =
                  m_ownerShip.GetSpaceCtx().GetSpaceTargetById(targetId);
              if (destTarget != null) {
                TryAddTargetToHateList(destTarget);
              }
            }
          }
          break;
        }

        // Channel and periodic-damage launches hate the process's single destination target. That
        // target is passed on without the null check used for id lookups.
        case LBSyncEventType.SuperEquipChannelLaunch: {
          LBSynEventEquipChannelLaunch onlyEvent
              = syncEvent as LBSynEventEquipChannelLaunch;
          LBSuperEquipGroupBase groupBase
              = weaponEquipModule.GetSuperEquipGroup();
          if (groupBase.IsHostile()) {
            TryAddTargetToHateList(
                                   onlyEvent.m_process.GetDestTarget());
          }
          break;
        }

        case LBSyncEventType.SuperEquipPeriodicDamageLaunch: {
          LBSyncEventEquipPeriodicDamageLaunch onlyEvent
              = syncEvent as LBSyncEventEquipPeriodicDamageLaunch;
          LBSuperEquipGroupBase groupBase
              = weaponEquipModule.GetSuperEquipGroup();
          if (groupBase.IsHostile()) {
            TryAddTargetToHateList(onlyEvent.m_process.GetDestTarget());
          }
          break;
        }

        case LBSyncEventType.SuperEquipShield2ExtraShieldAndAttachBufLaunch: {
          break;
        }

        case LBSyncEventType.SuperEquipClearCDAndAttachBuffLaunch: {
          break;
        }

        // Blink, invisibility and any other types fall through here and add no hate.
        default: {
          // ignoreit.
          break;
        }
      }
    }

    /// <summary>
    /// Forwards an equipment launch event to the handler of the same type on the weapon-equip
    /// module. Unlike the hate step, blink and invisibility launches are handled here.
    /// </summary>
    private void DispatchEquipLaunchSyncEventToLBWeaponEquip(
        LBSyncEvent syncEvent) {
      IL.DelegateBridge __Hotfix_DispatchEquipLaunchSyncEventToLBWeaponEquip
          = LogicBlockShipCompFireControllClient.__Hotfix_DispatchEquipLaunchSyncEventToLBWeaponEquip;
      if (__Hotfix_DispatchEquipLaunchSyncEventToLBWeaponEquip != null) {
        __Hotfix_DispatchEquipLaunchSyncEventToLBWeaponEquip.__Gen_Delegate_Imp5
            (
             this,
             syncEvent);
        return;
      }
      LogicBlockShipCompInSpaceWeaponEquipClient weaponEquipModule
          = m_ownerShip.GetLBInSpaceWeaponEquip()
               as LogicBlockShipCompInSpaceWeaponEquipClient;
      switch (syncEvent.m_type) {
        case LBSyncEventType.EquipAttachBufLaunch: {
          LBSynEventEquipAttachBufLaunch onlyEvent
              = syncEvent as LBSynEventEquipAttachBufLaunch;
          weaponEquipModule.OnSyncEventEquipAttachBufLaunch(
                                                            onlyEvent);
          break;
        }

        case LBSyncEventType.EquipBlinkLaunch: {
          LBSynEventEquipBlinkLaunch onlyEvent
              = syncEvent as LBSynEventEquipBlinkLaunch;
          weaponEquipModule.OnSyncEventEquipBlinkLaunch(
                                                        onlyEvent);
          break;
        }

        case LBSyncEventType.EquipInvisibleLaunch: {
          LBSynEventEquipInvisibleLaunch onlyEvent
              = syncEvent as LBSynEventEquipInvisibleLaunch;
          weaponEquipModule.OnSyncEventEquipInvisibleLaunch(
                                                            onlyEvent);
          break;
        }

        case LBSyncEventType.SuperEquipAttachBufLaunch: {
          LBSynEventSuperEquipAttachBufLaunch onlyEvent
              = syncEvent as LBSynEventSuperEquipAttachBufLaunch;
          weaponEquipModule.OnSyncEventSuperEquipAttachBufLaunch(onlyEvent);
          break;
        }

        case LBSyncEventType.SuperEquipAntiJumpingForceShieldLaunch: {
          LBSynEventSuperEquipAntiJumpingForceSieldLaunch onlyEvent
              = syncEvent as LBSynEventSuperEquipAntiJumpingForceSieldLaunch;
          weaponEquipModule.
              OnSyncEventSuperEquipAntiJumpingForceSieldLaunch(onlyEvent);
          break;
        }

        case LBSyncEventType.SuperEquipTransformToTeleportTunnelLaunch: {
          LBSynEventSuperEquipTransformToTeleportTunnelLaunch onlyEvent
              = syncEvent as LBSynEventSuperEquipTransformToTeleportTunnelLaunch;
          weaponEquipModule.OnSyncEventSuperEquipTransformToTeleportTunnelLaunch(
                                                                                 onlyEvent);
          break;
        }

        case LBSyncEventType.SuperEquipAddEnergyAndAttachBufLaunch: {
          LBSynEventSuperEquipAddEnergyAndAttachBufLaunch onlyEvent
              = syncEvent as LBSynEventSuperEquipAddEnergyAndAttachBufLaunch;
          weaponEquipModule.OnSyncEventSuperEquipAddEnergyAndAttachBufLaunch(
                                                                             onlyEvent);
          break;
        }

        case LBSyncEventType.SuperEquipClearCDAndAttachBuffLaunch: {
          LBSynEventSuperEquipClearCDAndAttachBuffLaunch onlyEvent
              = syncEvent as LBSynEventSuperEquipClearCDAndAttachBuffLaunch;
          weaponEquipModule.OnSyncEventSuperEquipClearCDAndAttachBuffLaunch(
                                                                            onlyEvent);
          break;
        }

        case LBSyncEventType.SuperEquipChannelLaunch: {
          LBSynEventEquipChannelLaunch onlyEvent
              = syncEvent as LBSynEventEquipChannelLaunch;
          weaponEquipModule.OnSyncEventSuperEquipChannelLaunch(onlyEvent);
          break;
        }

        case LBSyncEventType.SuperEquipPeriodicDamageLaunch: {
          LBSyncEventEquipPeriodicDamageLaunch onlyEvent
              = syncEvent as LBSyncEventEquipPeriodicDamageLaunch;
          weaponEquipModule.OnSyncEventSuperEquipPeriodicDamageLaunch(
                                                                      onlyEvent);
          break;
        }

        case LBSyncEventType.SuperEquipAddShieldAndAttachBufLaunch: {
          LBSynEventSuperEquipAddShieldAndAttachBufLaunch onlyEvent
              = syncEvent as LBSynEventSuperEquipAddShieldAndAttachBufLaunch;
          weaponEquipModule.OnSyncEventSuperEquipAddShieldAndAttachBufLaunch(
                                                                             onlyEvent);
          break;
        }

        case LBSyncEventType.SuperEquipAoeLaunch: {
          LBSyncEventSuperEquipAoeLaunch onlyEvent
              = syncEvent as LBSyncEventSuperEquipAoeLaunch;
          weaponEquipModule.OnSyncEventSuperEquipAoeLaunch(onlyEvent);
          break;
        }

        // This event type is routed to the module's handler whose name ends in 2SelfLaunch.
        case LBSyncEventType.SuperEquipShield2ExtraShieldAndAttachBufLaunch: {
          LBSynEventSuperEquipShipShield2ExtraShieldAndAttachBuffLaunch
              onlyEvent
                  = syncEvent
                      as LBSynEventSuperEquipShipShield2ExtraShieldAndAttachBuffLaunch;
          weaponEquipModule
              .OnSyncEventSuperEquipShipShield2ExtraShieldAndAttachBuff2SelfLaunch
                  (onlyEvent);
          break;
        }

        case LBSyncEventType.SuperEquipDurationEnd: {
          LBSynEventSuperEquipDurationEnd onlyEvent
              = syncEvent as LBSynEventSuperEquipDurationEnd;
          weaponEquipModule.OnSynEventSuperEquipDurationEnd(
                                                            onlyEvent);
          break;
        }

        // Types with no case here are dropped without reaching the weapon-equip module.
        default: {
          // ignoreit.
          break;
        }
      }
    }

    /// <summary>
    /// Charging for a flagship teleport disables the subsystem, so Tick returns early until
    /// charging or processing fails.
    /// </summary>
    protected void OnFlagShipTeleportChargingStart() {
      IL.DelegateBridge __Hotfix_OnFlagShipTeleportChargingStart
          = LogicBlockShipCompFireControllClient.__Hotfix_OnFlagShipTeleportChargingStart;
      if (__Hotfix_OnFlagShipTeleportChargingStart != null) {
        __Hotfix_OnFlagShipTeleportChargingStart.__Gen_Delegate_Imp1(
                                                                     this);
        return;
      }
      EnableSubSystem(false);
    }

    /// <summary>
    /// A failed charge re-enables the subsystem that charging start disabled.
    /// </summary>
    protected void OnFlagShipTeleportChargingFail() {
      IL.DelegateBridge __Hotfix_OnFlagShipTeleportChargingFail
          = LogicBlockShipCompFireControllClient.__Hotfix_OnFlagShipTeleportChargingFail;
      if (__Hotfix_OnFlagShipTeleportChargingFail != null) {
        __Hotfix_OnFlagShipTeleportChargingFail.__Gen_Delegate_Imp1(
                                                                    this);
        return;
      }
      EnableSubSystem(true);
    }

    /// <summary>
    /// A failure during teleport processing also re-enables the subsystem.
    /// </summary>
    protected void OnFlagShipTeleportProcessingFail() {
      IL.DelegateBridge __Hotfix_OnFlagShipTeleportProcessingFail
          = LogicBlockShipCompFireControllClient.__Hotfix_OnFlagShipTeleportProcessingFail;
      if (__Hotfix_OnFlagShipTeleportProcessingFail != null) {
        __Hotfix_OnFlagShipTeleportProcessingFail.__Gen_Delegate_Imp1(
                                                                      this);
        return;
      }
      EnableSubSystem(true);
    }

    #endregion

    /// <summary>
    /// Subscribers are called with no arguments after the locked target has been lost and the base
    /// handling has finished.
    /// </summary>
    public event Action EventOnLockedTargetLost {
      add {
        IL.DelegateBridge __Hotfix_add_EventOnLockedTargetLost = LogicBlockShipCompFireControllClient.__Hotfix_add_EventOnLockedTargetLost;
        if (__Hotfix_add_EventOnLockedTargetLost != null) {
          __Hotfix_add_EventOnLockedTargetLost.__Gen_Delegate_Imp5(this, value);
        }
        else {
          // Subscribing retries a compare-exchange on the field. If another thread changes the
          // delegate between the read and the swap, the fresh value is read and combined again, so
          // no concurrent subscription is lost.
          Action current = this.m_eventOnLockedTargetLost;
          Action previous;
          do {
            previous = current;
            current = Interlocked.CompareExchange(ref this.m_eventOnLockedTargetLost, (Action) Delegate.Combine(previous, value), previous);
          } while (current != previous);
        }
      }
      remove {
        IL.DelegateBridge __Hotfix_remove_EventOnLockedTargetLost = LogicBlockShipCompFireControllClient.__Hotfix_remove_EventOnLockedTargetLost;
        if (__Hotfix_remove_EventOnLockedTargetLost != null) {
          __Hotfix_remove_EventOnLockedTargetLost.__Gen_Delegate_Imp5(this, value);
        }
        else {
          // Removal uses the same retry loop, with Delegate.Remove in place of Combine.
          Action current = this.m_eventOnLockedTargetLost;
          Action previous;
          do {
            previous = current;
            current = Interlocked.CompareExchange(ref this.m_eventOnLockedTargetLost, (Action) Delegate.Remove(previous, value), previous);
          } while (current != previous);
        }
      }
    }
  }
}

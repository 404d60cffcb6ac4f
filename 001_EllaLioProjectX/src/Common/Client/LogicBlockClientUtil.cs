/*
 * Turns the protocol messages relayed for one space object into client logic-block objects: sync
 * events, launch processes and on-hit records. GetLBSyncEventList is the main entry. It switches
 * on each event's type, resolves targets through the space context and weapon or equip groups
 * through the source ship, then hands the pieces to the private or protected Convert2 helpers.
 * Most helpers take a process from ProcessFactory, call Initilize first, then copy timings, costs,
 * unit launches and charge entries. The class holds no state. Per-unit conversions read the
 * current space time at the moment each entry is converted.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using EllaLio.Utils;

namespace EllaLio.ProjectX.Common.Client
{
  /// <summary>
  /// Only static members and no fields. Every call works from its arguments alone, so the methods
  /// carry no ordering requirement between them. Results are newly built objects, except where
  /// ProcessFactory.GetOrCreateProcess returns a process; whether that process is reused depends on
  /// the factory.
  /// </summary>
  public class LogicBlockClientUtil
  {
    /// <summary>
    /// Turns one protocol unit-launch entry into a logic unit record. Launch time, flag and unit
    /// index are narrowed to ushort, byte and ushort. An explicit narrowing cast in an unchecked
    /// context keeps only the low bits, so a unit index of 70000 would arrive as 4464. The
    /// bullet-gun, railgun, plasma, missile and super-laser converters call this once per entry,
    /// each time passing a fresh spaceCtx.GetCurrTime().
    /// </summary>
    public static LBProcessSingleUnitLaunchInfo Convert2LBProcessSingleUnitLaunchInfo(
      ProLBProcessSingleUnitLaunchInfo proUnitLaunch,
      uint currTime)
    {
      // The object initializer fills the plain fields. LaunchTime is stored here and handed over a
      // second time just below.
      LBProcessSingleUnitLaunchInfo unitLaunchInfo = new LBProcessSingleUnitLaunchInfo()
      {
        LaunchTime = (ushort) proUnitLaunch.LaunchTime,
        Flag = (byte) proUnitLaunch.Flag,
        Index = (ushort) proUnitLaunch.UnitIndex
      };
      // SetLaunchTime is the only step that receives currTime, pairing the relayed launch time
      // with the space clock read at conversion. Converting the same entry at a later moment would
      // therefore pass a different currTime.
      unitLaunchInfo.SetLaunchTime(currTime, (ushort) proUnitLaunch.LaunchTime);
      return unitLaunchInfo;
    }

    /// <summary>
    /// Missile-unit version used only by the super missile converter. The shared fields sit one
    /// level down in BaseInfo. BulletFlyTime is stored on each unit rather than on the process, so
    /// every missile in a salvo can carry its own flight time. No destination is set here;
    /// Convert2LBSpaceProcessSuperMissileLaunch adds it after this returns.
    /// </summary>
    public static LBProcessSingleMissileUnitLaunchInfo Convert2LBProcessSingleMissileUnitLaunchInfo(
      ProLBProcessSingleSuperMissileUnitLaunchInfo proUnitLaunch,
      uint currTime)
    {
      LBProcessSingleMissileUnitLaunchInfo unitLaunchInfo = new LBProcessSingleMissileUnitLaunchInfo()
      {
        LaunchTime = (ushort) proUnitLaunch.BaseInfo.LaunchTime,
        Flag = (byte) proUnitLaunch.BaseInfo.Flag,
        Index = (ushort) proUnitLaunch.BaseInfo.UnitIndex
      };
      // Same launch-time pairing as the plain unit conversion. It is followed by the per-unit
      // flight time, narrowed to ushort.
      unitLaunchInfo.SetLaunchTime(currTime, (ushort) proUnitLaunch.BaseInfo.LaunchTime);
      unitLaunchInfo.SetBulletFlyTime((ushort) proUnitLaunch.BulletFlyTime);
      return unitLaunchInfo;
    }

    /// <summary>
    /// Builds the bullet-gun launch process shared by the normal-attack, railgun, cannon and plasma
    /// events. The parameter named proRailgunLaunch is the generic bullet-gun message for all four.
    /// Steps run in a fixed order: obtain the process, Initilize with identity and targets, then
    /// fly time, energy cost, fuel cost, unit records and charge entries. An empty bullet or charge
    /// list leaves the process with no units or no charges.
    /// </summary>
    public static LBSpaceProcessBulletGunLaunch Convert2LBSpaceProcessBulletGunLaunch(
      ProSpaceProcessBulletGunLaunch proRailgunLaunch,
      LBWeaponGroupBase weaponGroup,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget,
      ILBSpaceContext spaceCtx)
    {
      // The process comes from ProcessFactory rather than a constructor. Initilize runs next so
      // the setters below act on a process that already carries this launch's start time and
      // instance id.
      LBSpaceProcessBulletGunLaunch processBulletGunLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessBulletGunLaunch>();
      // The group index comes from the group the caller chose. For normal attack that is the
      // normal-attack group; for railgun, cannon and plasma it is the high-slot group picked by
      // the event's WeaponGroupIndex.
      processBulletGunLaunch.Initilize(proRailgunLaunch.StartTime, proRailgunLaunch.InstanceId, srcTarget, destTarget, weaponGroup.GetGroupIndex(), null);
      processBulletGunLaunch.SetBulletFlyTime((ushort) proRailgunLaunch.BulletFlyTime);
      processBulletGunLaunch.SetCostEnergy((ushort) proRailgunLaunch.CostEnergy);
      processBulletGunLaunch.SetCostFuel((ushort) proRailgunLaunch.CostFuel);
      // Each bullet entry is converted with the space time read again on every iteration, not once
      // for the whole list.
      for (int index = 0; index < proRailgunLaunch.BulletList.Count; ++index)
        processBulletGunLaunch.AddUnitLaunchInfo(LogicBlockClientUtil.Convert2LBProcessSingleUnitLaunchInfo(proRailgunLaunch.BulletList[index], spaceCtx.GetCurrTime()));
      // Charge entries are protocol objects and are handed over as they are, without any
      // conversion.
      for (int index = 0; index < proRailgunLaunch.ChargeList.Count; ++index)
        processBulletGunLaunch.AddUnitChargeInfo(proRailgunLaunch.ChargeList[index]);
      return processBulletGunLaunch;
    }

    /// <summary>
    /// Super railgun process. Compared with the bullet-gun path, Initilize takes no group index and
    /// no energy or fuel cost is set. Besides the main destination, it gathers extra hit targets
    /// from a list of object ids.
    /// </summary>
    public static LBSpaceProcessSuperRailgunLaunch Convert2LBSpaceProcessSuperRailgunLaunch(
      ProLBSpaceProcessSuperRailgunLaunch proSuperCannonLaunch,
      LBSuperWeaponGroupBase weaponGroup,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget,
      ILBSpaceContext spaceCtx,
      int waveLaunchCount)
    {
      LBSpaceProcessSuperRailgunLaunch cannonLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessSuperRailgunLaunch>();
      // Initilize has no group-index argument here. The caller takes its group from
      // GetSuperWeaponGroup, not from an indexed slot.
      cannonLaunch.Initilize(proSuperCannonLaunch.StartTime, proSuperCannonLaunch.InstanceId, srcTarget, destTarget, null);
      cannonLaunch.SetBulletFlyTime((ushort) proSuperCannonLaunch.BulletFlyTime);
      for (int index = 0; index < proSuperCannonLaunch.BulletList.Count; ++index)
        cannonLaunch.AddUnitLaunchInfo(LogicBlockClientUtil.Convert2LBProcessSingleUnitLaunchInfo(proSuperCannonLaunch.BulletList[index], spaceCtx.GetCurrTime()));
      for (int index = 0; index < proSuperCannonLaunch.ChargeList.Count; ++index)
        cannonLaunch.AddUnitChargeInfo(proSuperCannonLaunch.ChargeList[index]);
      // Each id in ExtraTargetObjIdList is resolved through the space context, and the result is
      // added as returned, in message order. An empty id list yields an empty list, which is still
      // passed to SetExtraHitTarget.
      List<ILBSpaceTarget> extraTargetList = new List<ILBSpaceTarget>();
      foreach (uint extraTargetObjId in proSuperCannonLaunch.ExtraTargetObjIdList)
        extraTargetList.Add(spaceCtx.GetSpaceTargetById(extraTargetObjId));
      cannonLaunch.SetExtraHitTarget(extraTargetList, null);
      return cannonLaunch;
    }

    /// <summary>
    /// Super plasma process. It follows the super railgun steps without the extra-target list:
    /// Initilize, fly time, unit records stamped with the current space time, then charge entries.
    /// </summary>
    public static LBSpaceProcessSuperPlasmaLaunch Convert2LBSpaceProcessSuperPlasmaLaunch(
      ProLBSpaceProcessSuperPlasmaLaunch proSuperPlasmaLaunch,
      LBSuperWeaponGroupBase weaponGroup,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget,
      ILBSpaceContext spaceCtx,
      int waveLaunchCount)
    {
      LBSpaceProcessSuperPlasmaLaunch superPlasmaLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessSuperPlasmaLaunch>();
      superPlasmaLaunch.Initilize(proSuperPlasmaLaunch.StartTime, proSuperPlasmaLaunch.InstanceId, srcTarget, destTarget, null);
      superPlasmaLaunch.SetBulletFlyTime((ushort) proSuperPlasmaLaunch.BulletFlyTime);
      for (int index = 0; index < proSuperPlasmaLaunch.BulletList.Count; ++index)
        superPlasmaLaunch.AddUnitLaunchInfo(LogicBlockClientUtil.Convert2LBProcessSingleUnitLaunchInfo(proSuperPlasmaLaunch.BulletList[index], spaceCtx.GetCurrTime()));
      for (int index = 0; index < proSuperPlasmaLaunch.ChargeList.Count; ++index)
        superPlasmaLaunch.AddUnitChargeInfo(proSuperPlasmaLaunch.ChargeList[index]);
      return superPlasmaLaunch;
    }

    /// <summary>
    /// Missile launch process, built from the same bullet-gun message as the gun weapons. It
    /// differs in reading a ConfigDataMissileInfo for the group's ammo config id and giving it to
    /// Initilize. The result goes back through the LBSpaceProcessBulletGunLaunch type, which
    /// compiles only because LBSpaceProcessMissileLaunch converts implicitly to it.
    /// </summary>
    public static LBSpaceProcessBulletGunLaunch Convert2LBSpaceProcessMissileLaunch(
      ProSpaceProcessBulletGunLaunch proRailgunLaunch,
      LBWeaponGroupBase weaponGroup,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget,
      ILBSpaceContext spaceCtx)
    {
      // The ammo config id is read from the weapon group when the event is converted. The missile
      // data therefore matches the ammo the group holds at that point, not at the server's launch
      // time.
      ConfigDataMissileInfo missileInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataMissileInfo(weaponGroup.GetAmmoConfId());
      LBSpaceProcessMissileLaunch processMissileLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessMissileLaunch>();
      // Unlike the bullet-gun Initilize, this one takes the missile config between the group index
      // and the final null argument.
      processMissileLaunch.Initilize(proRailgunLaunch.StartTime, proRailgunLaunch.InstanceId, srcTarget, destTarget, weaponGroup.GetGroupIndex(), missileInfo, null);
      processMissileLaunch.SetBulletFlyTime((ushort) proRailgunLaunch.BulletFlyTime);
      processMissileLaunch.SetCostEnergy((ushort) proRailgunLaunch.CostEnergy);
      processMissileLaunch.SetCostFuel((ushort) proRailgunLaunch.CostFuel);
      for (int index = 0; index < proRailgunLaunch.BulletList.Count; ++index)
        processMissileLaunch.AddUnitLaunchInfo(LogicBlockClientUtil.Convert2LBProcessSingleUnitLaunchInfo(proRailgunLaunch.BulletList[index], spaceCtx.GetCurrTime()));
      for (int index = 0; index < proRailgunLaunch.ChargeList.Count; ++index)
        processMissileLaunch.AddUnitChargeInfo(proRailgunLaunch.ChargeList[index]);
      return processMissileLaunch;
    }

    /// <summary>
    /// Super missile salvo. The process has no single destination; each unit gets its own target
    /// from its bullet's TargetObjId. This is the one converter here that calls a constructor
    /// instead of ProcessFactory, so every call yields a new object. No charge-time or cost setters
    /// are called; only units and charge entries are added.
    /// </summary>
    public static LBSpaceProcessSuperMissileLaunch Convert2LBSpaceProcessSuperMissileLaunch(
      ProLBSpaceProcessSuperMissileLaunch proSuperMisslieLaunch,
      LBSuperWeaponGroupBase weaponGroup,
      ILBSpaceTarget srcTarget,
      ILBSpaceContext spaceCtx,
      int waveLaunchCount)
    {
      LBSpaceProcessSuperMissileLaunch superMissileLaunch = new LBSpaceProcessSuperMissileLaunch(proSuperMisslieLaunch.StartTime, proSuperMisslieLaunch.InstanceId, srcTarget, null);
      for (int index = 0; index < proSuperMisslieLaunch.BulletList.Count; ++index)
      {
        ProLBProcessSingleSuperMissileUnitLaunchInfo bullet = proSuperMisslieLaunch.BulletList[index];
        // The unit is converted first, with flight time and current space time. Its target is
        // attached only afterwards, because the missile-unit conversion does not take a target.
        LBProcessSingleMissileUnitLaunchInfo unitLaunchInfo = LogicBlockClientUtil.Convert2LBProcessSingleMissileUnitLaunchInfo(bullet, spaceCtx.GetCurrTime());
        // Whatever GetSpaceTargetById returns is stored on the unit, including for an id the
        // context cannot resolve. No check or log happens on this path.
        unitLaunchInfo.SetDestTarget(spaceCtx.GetSpaceTargetById(bullet.TargetObjId));
        superMissileLaunch.AddUnitLaunchInfo(unitLaunchInfo);
      }
      for (int index = 0; index < proSuperMisslieLaunch.ChargeList.Count; ++index)
        superMissileLaunch.AddUnitChargeInfo(proSuperMisslieLaunch.ChargeList[index]);
      return superMissileLaunch;
    }

    /// <summary>
    /// Laser launch process. Besides energy and fuel costs, it takes a critical rate narrowed to
    /// float and three phase end times passed through unchanged. Units are added as raw index and
    /// launch-time pairs through AddUnitLaunch, not as converted unit records, so the current space
    /// time plays no part here.
    /// </summary>
    public static LBSpaceProcessLaserLaunch Convert2LBSpaceProcessLaserLaunch(
      ProSpaceProcessLaserLaunch proLaserLaunch,
      LBWeaponGroupBase weaponGroup,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget)
    {
      LBSpaceProcessLaserLaunch processLaserLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessLaserLaunch>();
      processLaserLaunch.Initilize(proLaserLaunch.StartTime, proLaserLaunch.InstanceId, srcTarget, destTarget, weaponGroup.GetGroupIndex(), null);
      processLaserLaunch.SetCriticalRate((float) proLaserLaunch.CriticalRateFinal);
      processLaserLaunch.SetCostEnergy((ushort) proLaserLaunch.CostEnergy);
      // The three end times go in together, in T1, T2, T3 order.
      processLaserLaunch.SetAttackTime(proLaserLaunch.T1EndTime, proLaserLaunch.T2EndTime, proLaserLaunch.T3EndTime);
      processLaserLaunch.SetCostFuel((ushort) proLaserLaunch.CostFuel);
      // Only UnitIndex is narrowed to ushort. LaunchTime is passed in its protocol type without a
      // cast.
      foreach (ProLBProcessSingleUnitLaunchInfo unitLaunch in proLaserLaunch.UnitLaunchList)
        processLaserLaunch.AddUnitLaunch((ushort) unitLaunch.UnitIndex, unitLaunch.LaunchTime);
      for (int index = 0; index < proLaserLaunch.ChargeList.Count; ++index)
        processLaserLaunch.AddUnitChargeInfo(proLaserLaunch.ChargeList[index]);
      return processLaserLaunch;
    }

    /// <summary>
    /// Super laser process. It has the same critical rate and T1 to T3 end times as the regular
    /// laser. Its units, however, go through Convert2LBProcessSingleUnitLaunchInfo with the current
    /// time, and extra hit targets are gathered by id as in the super railgun converter. No energy
    /// or fuel cost is set.
    /// </summary>
    public static LBSpaceProcessSuperLaserLaunch Convert2LBSpaceProcessSuperLaserLaunch(
      ProLBSpaceProcessSuperLaserLaunch proSuperLaserLaunch,
      LBSuperWeaponGroupBase weaponGroup,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget,
      ILBSpaceContext spaceCtx,
      int waveToLaunch)
    {
      LBSpaceProcessSuperLaserLaunch spaceProcessSuperLaserLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessSuperLaserLaunch>();
      spaceProcessSuperLaserLaunch.Initilize(proSuperLaserLaunch.StartTime, proSuperLaserLaunch.InstanceId, srcTarget, destTarget, null);
      spaceProcessSuperLaserLaunch.SetCriticalRate((float) proSuperLaserLaunch.CriticalRateFinal);
      spaceProcessSuperLaserLaunch.SetAttackTime(proSuperLaserLaunch.T1EndTime, proSuperLaserLaunch.T2EndTime, proSuperLaserLaunch.T3EndTime);
      for (int index = 0; index < proSuperLaserLaunch.UnitLaunchList.Count; ++index)
      {
        LBProcessSingleUnitLaunchInfo unitLaunchInfo = LogicBlockClientUtil.Convert2LBProcessSingleUnitLaunchInfo(proSuperLaserLaunch.UnitLaunchList[index], spaceCtx.GetCurrTime());
        spaceProcessSuperLaserLaunch.AddUnitLaunchInfo(unitLaunchInfo);
      }
      for (int index = 0; index < proSuperLaserLaunch.ChargeList.Count; ++index)
        spaceProcessSuperLaserLaunch.AddUnitChargeInfo(proSuperLaserLaunch.ChargeList[index]);
      // Each extra id is resolved and added in message order, as in the super railgun converter.
      // An empty id list still reaches SetExtraHitTarget as an empty list.
      List<ILBSpaceTarget> extraTargetList = new List<ILBSpaceTarget>();
      foreach (uint extraTargetObjId in proSuperLaserLaunch.ExtraTargetObjIdList)
        extraTargetList.Add(spaceCtx.GetSpaceTargetById(extraTargetObjId));
      spaceProcessSuperLaserLaunch.SetExtraHitTarget(extraTargetList, null);
      return spaceProcessSuperLaserLaunch;
    }

    /// <summary>
    /// Drone fighter process for one high-slot drone group. Timing fields are copied in a fixed
    /// sequence: all-unit fire, form-up, fly and fight time, then two attack cooldowns, hit and
    /// critical rates, energy and fuel cost, each narrowed to ushort. Critical rate is therefore a
    /// ushort here but a float in the laser converters. Units are added as raw index and
    /// launch-time pairs, followed by charge entries.
    /// </summary>
    protected static LBSpaceProcessDroneFighterLaunch Convert2LBSpaceProcessDroneFighterLaunch(
      ProLBSpaceProcessDroneLaunchInfo proDroneLaunch,
      LBWeaponGroupBase weaponGroup,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget)
    {
      LBSpaceProcessDroneFighterLaunch spaceProcessDroneFighterLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessDroneFighterLaunch>();
      // The last Initilize argument, false here, is true in the super drone converter. Apart from
      // the group index, it is the only Initilize difference between the two drone-fighter paths.
      spaceProcessDroneFighterLaunch.Initilize(proDroneLaunch.StartTime, proDroneLaunch.InstanceId, srcTarget, destTarget, weaponGroup.GetGroupIndex(), null, false);
      spaceProcessDroneFighterLaunch.SetAllUnitFireTime((ushort) proDroneLaunch.AllUnitFireTime);
      spaceProcessDroneFighterLaunch.SetFormupTime((ushort) proDroneLaunch.FormupTime);
      spaceProcessDroneFighterLaunch.SetFlyTime((ushort) proDroneLaunch.FlyTime);
      spaceProcessDroneFighterLaunch.SetFightTime((ushort) proDroneLaunch.FightTime);
      // The first cooldown argument is CD4DroneNextAttack and the second CD4NextDroneAttack. Both
      // are ushort, so swapping them would still compile.
      spaceProcessDroneFighterLaunch.SetAttackCD((ushort) proDroneLaunch.CD4DroneNextAttack, (ushort) proDroneLaunch.CD4NextDroneAttack);
      spaceProcessDroneFighterLaunch.SetHitRate((ushort) proDroneLaunch.HitRateFinal);
      spaceProcessDroneFighterLaunch.SetCriticalRate((ushort) proDroneLaunch.CriticalRateFinal);
      spaceProcessDroneFighterLaunch.SetCostEnergy((ushort) proDroneLaunch.CostEnergy);
      spaceProcessDroneFighterLaunch.SetCostFuel((ushort) proDroneLaunch.CostFuel);
      foreach (ProLBProcessSingleUnitLaunchInfo unitLaunch in proDroneLaunch.UnitLaunchList)
        spaceProcessDroneFighterLaunch.AddUnitLaunch((ushort) unitLaunch.UnitIndex, unitLaunch.LaunchTime);
      for (int index = 0; index < proDroneLaunch.ChargeList.Count; ++index)
        spaceProcessDroneFighterLaunch.AddUnitChargeInfo(proDroneLaunch.ChargeList[index]);
      return spaceProcessDroneFighterLaunch;
    }

    /// <summary>
    /// Super drone fighter, building the same process type as the regular drone fighter. It passes
    /// group index 0 and true to Initilize. It copies neither fuel cost nor charge entries.
    /// GetLBSyncEventList calls it once per drone entry in the super drone message, each with its
    /// own destination.
    /// </summary>
    protected static LBSpaceProcessDroneFighterLaunch Convert2LBSpaceProcessSuperDroneFighterLaunch(
      ProLBSpaceProcessDroneLaunchInfo proDroneLaunch,
      LBSuperWeaponGroupBase weaponGroup,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget)
    {
      LBSpaceProcessDroneFighterLaunch spaceProcessDroneFighterLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessDroneFighterLaunch>();
      // Group index is fixed at 0 here rather than read from the group, which is passed as
      // LBSuperWeaponGroupBase.
      spaceProcessDroneFighterLaunch.Initilize(proDroneLaunch.StartTime, proDroneLaunch.InstanceId, srcTarget, destTarget, 0, null, true);
      spaceProcessDroneFighterLaunch.SetAllUnitFireTime((ushort) proDroneLaunch.AllUnitFireTime);
      spaceProcessDroneFighterLaunch.SetFormupTime((ushort) proDroneLaunch.FormupTime);
      spaceProcessDroneFighterLaunch.SetFlyTime((ushort) proDroneLaunch.FlyTime);
      spaceProcessDroneFighterLaunch.SetFightTime((ushort) proDroneLaunch.FightTime);
      spaceProcessDroneFighterLaunch.SetAttackCD((ushort) proDroneLaunch.CD4DroneNextAttack, (ushort) proDroneLaunch.CD4NextDroneAttack);
      spaceProcessDroneFighterLaunch.SetHitRate((ushort) proDroneLaunch.HitRateFinal);
      spaceProcessDroneFighterLaunch.SetCriticalRate((ushort) proDroneLaunch.CriticalRateFinal);
      spaceProcessDroneFighterLaunch.SetCostEnergy((ushort) proDroneLaunch.CostEnergy);
      foreach (ProLBProcessSingleUnitLaunchInfo unitLaunch in proDroneLaunch.UnitLaunchList)
        spaceProcessDroneFighterLaunch.AddUnitLaunch((ushort) unitLaunch.UnitIndex, unitLaunch.LaunchTime);
      return spaceProcessDroneFighterLaunch;
    }

    /// <summary>
    /// Super equipment area effect. The process type SuperEquipAoeLaunch is named explicitly in
    /// Initilize, and EquipType_Max is given as the equip type. The targets are handed over as the
    /// message's object id list, not as resolved targets. Only the charge time is set besides.
    /// </summary>
    protected static LBSpaceProcessSuperEquipAoeLaunch Convert2LBSpaceProcessSuperEquipAoeLaunch(
      ProLBSpaceProcessSuperEquipAoeLaunch proAoeLaunch,
      ILBSpaceTarget srcTarget,
      ILBSpaceContext spaceCtx)
    {
      LBSpaceProcessSuperEquipAoeLaunch equipAoeLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessSuperEquipAoeLaunch>();
      equipAoeLaunch.Initilize(proAoeLaunch.StartTime, proAoeLaunch.InstanceId, LBSpaceProcessType.SuperEquipAoeLaunch, srcTarget, EquipType.EquipType_Max, null);
      equipAoeLaunch.SetTargetList(proAoeLaunch.TargetObjectIdList);
      equipAoeLaunch.SetChargeTime((ushort) proAoeLaunch.ChargeTime);
      return equipAoeLaunch;
    }

    /// <summary>
    /// Drone defender process. It takes no destination target, only the source ship, the group
    /// index and an attack range that the caller reads from the event and this method narrows from
    /// double to float. Otherwise it copies the same timing, rate and cost fields as the fighter
    /// converter, then units and charge entries.
    /// </summary>
    protected static LBSpaceProcessDroneDefenderLaunch Convert2LBSpaceProcessDroneDefenderLaunch(
      ProLBSpaceProcessDroneLaunchInfo proDroneLaunch,
      LBWeaponGroupBase weaponGroup,
      ILBSpaceTarget srcTarget,
      double attackRange)
    {
      LBSpaceProcessDroneDefenderLaunch defenderLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessDroneDefenderLaunch>();
      // This Initilize overload has no destination argument, so the defender process is tied to
      // the source ship alone.
      defenderLaunch.Initilize(proDroneLaunch.StartTime, proDroneLaunch.InstanceId, srcTarget, weaponGroup.GetGroupIndex(), null);
      defenderLaunch.SetAllUnitFireTime((ushort) proDroneLaunch.AllUnitFireTime);
      defenderLaunch.SetFormupTime((ushort) proDroneLaunch.FormupTime);
      defenderLaunch.SetFlyTime((ushort) proDroneLaunch.FlyTime);
      defenderLaunch.SetFightTime((ushort) proDroneLaunch.FightTime);
      defenderLaunch.SetAttackCD((ushort) proDroneLaunch.CD4DroneNextAttack, (ushort) proDroneLaunch.CD4NextDroneAttack);
      defenderLaunch.SetHitRate((ushort) proDroneLaunch.HitRateFinal);
      defenderLaunch.SetCriticalRate((ushort) proDroneLaunch.CriticalRateFinal);
      defenderLaunch.SetCostEnergy((ushort) proDroneLaunch.CostEnergy);
      defenderLaunch.SetAttackRange((float) attackRange);
      defenderLaunch.SetCostFuel((ushort) proDroneLaunch.CostFuel);
      foreach (ProLBProcessSingleUnitLaunchInfo unitLaunch in proDroneLaunch.UnitLaunchList)
        defenderLaunch.AddUnitLaunch((ushort) unitLaunch.UnitIndex, unitLaunch.LaunchTime);
      for (int index = 0; index < proDroneLaunch.ChargeList.Count; ++index)
        defenderLaunch.AddUnitChargeInfo(proDroneLaunch.ChargeList[index]);
      return defenderLaunch;
    }

    /// <summary>
    /// Drone sniper process. It copies the same fields in the same order as the drone fighter
    /// converter and keeps the destination target. Unlike the fighter case, the caller does not
    /// notify the target of the attach afterwards.
    /// </summary>
    protected static LBSpaceProcessDroneSniperLaunch Convert2LBSpaceProcessDroneSniperLaunch(
      ProLBSpaceProcessDroneLaunchInfo proDroneLaunch,
      LBWeaponGroupBase weaponGroup,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget)
    {
      LBSpaceProcessDroneSniperLaunch spaceProcessDroneSniperLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessDroneSniperLaunch>();
      spaceProcessDroneSniperLaunch.Initilize(proDroneLaunch.StartTime, proDroneLaunch.InstanceId, srcTarget, destTarget, weaponGroup.GetGroupIndex(), null);
      spaceProcessDroneSniperLaunch.SetAllUnitFireTime((ushort) proDroneLaunch.AllUnitFireTime);
      spaceProcessDroneSniperLaunch.SetFormupTime((ushort) proDroneLaunch.FormupTime);
      spaceProcessDroneSniperLaunch.SetFlyTime((ushort) proDroneLaunch.FlyTime);
      spaceProcessDroneSniperLaunch.SetFightTime((ushort) proDroneLaunch.FightTime);
      spaceProcessDroneSniperLaunch.SetAttackCD((ushort) proDroneLaunch.CD4DroneNextAttack, (ushort) proDroneLaunch.CD4NextDroneAttack);
      spaceProcessDroneSniperLaunch.SetHitRate((ushort) proDroneLaunch.HitRateFinal);
      spaceProcessDroneSniperLaunch.SetCriticalRate((ushort) proDroneLaunch.CriticalRateFinal);
      spaceProcessDroneSniperLaunch.SetCostEnergy((ushort) proDroneLaunch.CostEnergy);
      spaceProcessDroneSniperLaunch.SetCostFuel((ushort) proDroneLaunch.CostFuel);
      foreach (ProLBProcessSingleUnitLaunchInfo unitLaunch in proDroneLaunch.UnitLaunchList)
        spaceProcessDroneSniperLaunch.AddUnitLaunch((ushort) unitLaunch.UnitIndex, unitLaunch.LaunchTime);
      for (int index = 0; index < proDroneLaunch.ChargeList.Count; ++index)
        spaceProcessDroneSniperLaunch.AddUnitChargeInfo(proDroneLaunch.ChargeList[index]);
      return spaceProcessDroneSniperLaunch;
    }

    /// <summary>
    /// Buff-attaching equipment on a regular slot. The caller supplies slot type, slot index and
    /// equip type, which go into Initilize with both targets. The buff list and attach-target id
    /// list are handed over as protocol collections. Energy cost, charge time and fuel cost are
    /// narrowed to ushort.
    /// </summary>
    private static LBSpaceProcessEquipAttachBufLaunch Convert2LBSpaceProcessEquipAttachBufLaunch(
      ProSpaceProcessEquipAttachBufLaunch proEquipAttachBufLaunch,
      ShipEquipSlotType slotType,
      int slotIndex,
      EquipType equipType,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget,
      ILBSpaceContext spaceCtx)
    {
      LBSpaceProcessEquipAttachBufLaunch attachBufLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessEquipAttachBufLaunch>();
      attachBufLaunch.Initilize(proEquipAttachBufLaunch.StartTime, proEquipAttachBufLaunch.InstanceId, srcTarget, destTarget, slotType, slotIndex, equipType, null);
      attachBufLaunch.SetCostEnergy((ushort) proEquipAttachBufLaunch.CostEnergy);
      attachBufLaunch.SetChargeTime((ushort) proEquipAttachBufLaunch.ChargeTime);
      attachBufLaunch.SetBufListInfo(proEquipAttachBufLaunch.BufList);
      attachBufLaunch.SetAttachBufTargetList(proEquipAttachBufLaunch.AttachBufTargetObjIdList);
      attachBufLaunch.SetCostFuel((ushort) proEquipAttachBufLaunch.CostFuel);
      return attachBufLaunch;
    }

    /// <summary>
    /// Super-slot variant that builds the same process type as the regular attach-buff converter.
    /// Slot type is fixed to ShipEquipSlotType_Super with index 0, and the equip type comes from
    /// the group's config GroupByEquipType. It sets charge time, buffs and attach targets, but no
    /// energy or fuel cost.
    /// </summary>
    private static LBSpaceProcessEquipAttachBufLaunch Convert2LBSpaceProcessSuperEquipAttachBufLaunch(
      ProSpaceProcessEquipAttachBufLaunch proEquipAttachBufLaunch,
      LBSuperEquipGroupBase equipGroup,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget,
      ILBSpaceContext spaceCtx)
    {
      LBSpaceProcessEquipAttachBufLaunch attachBufLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessEquipAttachBufLaunch>();
      attachBufLaunch.Initilize(proEquipAttachBufLaunch.StartTime, proEquipAttachBufLaunch.InstanceId, srcTarget, destTarget, ShipEquipSlotType.ShipEquipSlotType_Super, 0, equipGroup.GetConfInfo().GroupByEquipType, null);
      attachBufLaunch.SetChargeTime((ushort) proEquipAttachBufLaunch.ChargeTime);
      attachBufLaunch.SetBufListInfo(proEquipAttachBufLaunch.BufList);
      attachBufLaunch.SetAttachBufTargetList(proEquipAttachBufLaunch.AttachBufTargetObjIdList);
      return attachBufLaunch;
    }

    /// <summary>
    /// Anti-jumping force shield. This Initilize overload also takes the message's Duration right
    /// after the instance id. Only the charge time is set afterwards.
    /// </summary>
    private static LBSpaceProcessEquipAntiJumpingForceShieldAndAttachBufLaunch Conver2LBSynEventSuperEquipAntiJumpingForceSieldLaunch(
      ProSpaceProcessEquipAntiJumpingForceShieldLaunch proAntiJumpingForceShieldLaunch,
      LBSuperEquipGroupBase equipGroup,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget,
      ILBSpaceContext spaceCtx)
    {
      LBSpaceProcessEquipAntiJumpingForceShieldAndAttachBufLaunch andAttachBufLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessEquipAntiJumpingForceShieldAndAttachBufLaunch>();
      andAttachBufLaunch.Initilize(proAntiJumpingForceShieldLaunch.StartTime, proAntiJumpingForceShieldLaunch.InstanceId, proAntiJumpingForceShieldLaunch.Duration, srcTarget, destTarget, ShipEquipSlotType.ShipEquipSlotType_Super, 0, equipGroup.GetConfInfo().GroupByEquipType, null);
      andAttachBufLaunch.SetChargeTime((ushort) proAntiJumpingForceShieldLaunch.ChargeTime);
      return andAttachBufLaunch;
    }

    /// <summary>
    /// Same pattern as the anti-jumping shield converter: duration in Initilize, then charge time.
    /// Its only caller passes null as the destination.
    /// </summary>
    private static LBSpaceProcessEquipTransformToTeleportTunnelLaunch Convert2LBSpaceProcessEquipTransformToTeleportTunnelLaunch(
      ProSpaceProcessSuperEquipTransformToTeleportTunnelLaunch proTranformToTeleportTunnelLaunch,
      LBSuperEquipGroupBase equipGroup,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget,
      ILBSpaceContext spaceCtx)
    {
      LBSpaceProcessEquipTransformToTeleportTunnelLaunch teleportTunnelLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessEquipTransformToTeleportTunnelLaunch>();
      teleportTunnelLaunch.Initilize(proTranformToTeleportTunnelLaunch.StartTime, proTranformToTeleportTunnelLaunch.InstanceId, proTranformToTeleportTunnelLaunch.Duration, srcTarget, destTarget, ShipEquipSlotType.ShipEquipSlotType_Super, 0, equipGroup.GetConfInfo().GroupByEquipType, null);
      teleportTunnelLaunch.SetChargeTime((ushort) proTranformToTeleportTunnelLaunch.ChargeTime);
      return teleportTunnelLaunch;
    }

    /// <summary>
    /// Start time, instance id, charge time, buffs and attach targets come from the nested
    /// AttachBufInfo. Only the energy recovery amount is read from the outer message.
    /// </summary>
    private static LBSpaceProcessEquipAddEnergyAndAttachBufLaunch Convert2LBSpaceProcessSuperEquipAddEnergyAndAttachBufLaunch(
      ProSpaceProcessEquipAddEnergyAndAttachBufLaunch proEquipAttachBufLaunch,
      LBSuperEquipGroupBase equipGroup,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget,
      ILBSpaceContext spaceCtx)
    {
      LBSpaceProcessEquipAddEnergyAndAttachBufLaunch attachBufLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessEquipAddEnergyAndAttachBufLaunch>();
      attachBufLaunch.Initilize(proEquipAttachBufLaunch.AttachBufInfo.StartTime, proEquipAttachBufLaunch.AttachBufInfo.InstanceId, srcTarget, destTarget, ShipEquipSlotType.ShipEquipSlotType_Super, 0, equipGroup.GetConfInfo().GroupByEquipType, null);
      attachBufLaunch.SetChargeTime((ushort) proEquipAttachBufLaunch.AttachBufInfo.ChargeTime);
      attachBufLaunch.SetBufListInfo(proEquipAttachBufLaunch.AttachBufInfo.BufList);
      attachBufLaunch.SetEnergyRecoveryAmount(proEquipAttachBufLaunch.EnergyRecoveryAmount);
      attachBufLaunch.SetAttachBufTargetList(proEquipAttachBufLaunch.AttachBufInfo.AttachBufTargetObjIdList);
      return attachBufLaunch;
    }

    /// <summary>
    /// Clear-cooldown super equip. Buffs go to the source ship itself through
    /// AddAttachBufTarget(srcTarget), not to an id list, though destTarget still reaches Initilize.
    /// The source is set here with a cast to ILBSpaceProcessSource. GetLBSyncEventList sets it
    /// again afterwards with a cast to ILBSpaceProcessEquipLaunchSource. An as-cast to an interface
    /// the group does not implement gives null.
    /// </summary>
    private static LBSpaceProcessSuperEquipClearCDAndAttachBuffLaunch Convert2LBSpaceProcessSuperEquipClearCDAndAttachBuffLaunch(
      ProLBSpaceProcessSuperEquipClearCDAndAttachBuffLaunch proEquipAttachBufLaunch,
      LBSuperEquipGroupBase equipGroup,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget)
    {
      LBSpaceProcessSuperEquipClearCDAndAttachBuffLaunch attachBufLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessSuperEquipClearCDAndAttachBuffLaunch>();
      attachBufLaunch.Initilize(proEquipAttachBufLaunch.AttachBufInfo.StartTime, proEquipAttachBufLaunch.AttachBufInfo.InstanceId, srcTarget, destTarget, ShipEquipSlotType.ShipEquipSlotType_Super, 0, equipGroup.GetConfInfo().GroupByEquipType, null);
      attachBufLaunch.SetChargeTime((ushort) proEquipAttachBufLaunch.AttachBufInfo.ChargeTime);
      attachBufLaunch.SetBufListInfo(proEquipAttachBufLaunch.AttachBufInfo.BufList);
      attachBufLaunch.AddAttachBufTarget(srcTarget);
      attachBufLaunch.SetProcessSource((object) equipGroup as ILBSpaceProcessSource);
      return attachBufLaunch;
    }

    /// <summary>
    /// Shield-to-extra-shield super equip. The shield reduce percent comes from the outer message;
    /// start time, buffs, charge time and attach targets come from the nested AttachBufInfo. As in
    /// the clear-cooldown converter, the source is set here and then set again by the caller.
    /// </summary>
    private static LBSpaceProcessEquipShipShield2ExtraShieldAndAttachBuffLaunch Convert2LBSpaceProcessSuperEquipShipShield2ExtraShieldAndAttachBuffLaunch(
      ProLBSpaceProcessEquipShipShield2ExtraShieldAndAttachBuff2SelfLaunch proEquipAttachBufLaunch,
      LBSuperEquipGroupBase equpGroup,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget,
      ILBSpaceContext spaceCtx)
    {
      LBSpaceProcessEquipShipShield2ExtraShieldAndAttachBuffLaunch attachBufLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessEquipShipShield2ExtraShieldAndAttachBuffLaunch>();
      attachBufLaunch.Initilize(proEquipAttachBufLaunch.AttachBufInfo.StartTime, proEquipAttachBufLaunch.AttachBufInfo.InstanceId, srcTarget, destTarget, ShipEquipSlotType.ShipEquipSlotType_Super, 0, equpGroup.GetConfInfo().GroupByEquipType, null);
      attachBufLaunch.SetChargeTime((ushort) proEquipAttachBufLaunch.AttachBufInfo.ChargeTime);
      attachBufLaunch.SetBufListInfo(proEquipAttachBufLaunch.AttachBufInfo.BufList);
      attachBufLaunch.SetReduceShipShieldPercent(proEquipAttachBufLaunch.ShipShieldReducePercent);
      attachBufLaunch.SetAttachBufTargetList(proEquipAttachBufLaunch.AttachBufInfo.AttachBufTargetObjIdList);
      attachBufLaunch.SetProcessSource((object) equpGroup as ILBSpaceProcessSource);
      return attachBufLaunch;
    }

    /// <summary>
    /// Channelled super equip. It sets launch energy cost, per-loop energy cost, loop cooldown and
    /// loop count; the loop values are passed without narrowing. Slot index -1 is given, where the
    /// other super-equip converters give 0. The source is set only here, since the caller's channel
    /// case does not set it.
    /// </summary>
    private static LBSpaceProcessEquipChannelLaunch Convert2LBSpaceProcessEquipChannelLaunch(
      ProLBSpaceProcessEquipChannelLaunch proLaunch,
      LBSuperEquipGroupBase equipGroup,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget)
    {
      LBSpaceProcessEquipChannelLaunch equipChannelLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessEquipChannelLaunch>();
      equipChannelLaunch.Initilize(proLaunch.StartTime, proLaunch.InstanceId, srcTarget, destTarget, ShipEquipSlotType.ShipEquipSlotType_Super, -1, equipGroup.GetConfInfo().GroupByEquipType, null);
      equipChannelLaunch.SetChargeTime((ushort) proLaunch.ChargeTime);
      equipChannelLaunch.SetCostEnergy((ushort) proLaunch.LaunchCostEnergy);
      equipChannelLaunch.SetLoopCostEnergy((ushort) proLaunch.LoopCostEnergy);
      equipChannelLaunch.SetLoopCD(proLaunch.LoopCD);
      equipChannelLaunch.SetLoopCount(proLaunch.LoopCount);
      equipChannelLaunch.SetProcessSource((object) equipGroup as ILBSpaceProcessEquipLaunchSource);
      return equipChannelLaunch;
    }

    /// <summary>
    /// Periodic-damage super equip. It names process type EquipPeriodicDamage in Initilize and uses
    /// slot index -1. The periodic cooldown and total time are passed without narrowing. As with
    /// the channel converter, the process source is set only here.
    /// </summary>
    private static LBSpaceProcessEquipPeriodicDamageLaunch Convert2LBSpaceProcessEquipPeriodicDamageLaunch(
      ProLBSpaceProcessEquipPeriodicDamageLaunch proLaunch,
      LBSuperEquipGroupBase equipGroup,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget)
    {
      LBSpaceProcessEquipPeriodicDamageLaunch spaceProcessEquipPeriodicDamageLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessEquipPeriodicDamageLaunch>();
      spaceProcessEquipPeriodicDamageLaunch.Initilize(proLaunch.StartTime, proLaunch.InstanceId, LBSpaceProcessType.EquipPeriodicDamage, srcTarget, destTarget, ShipEquipSlotType.ShipEquipSlotType_Super, -1, equipGroup.GetConfInfo().GroupByEquipType, null);
      spaceProcessEquipPeriodicDamageLaunch.SetChargeTime((ushort) proLaunch.ChargeTime);
      spaceProcessEquipPeriodicDamageLaunch.SetPeriodicCD(proLaunch.PeriodicCD);
      spaceProcessEquipPeriodicDamageLaunch.SetTotalTime(proLaunch.TotalTime);
      spaceProcessEquipPeriodicDamageLaunch.SetProcessSource((object) equipGroup as ILBSpaceProcessEquipLaunchSource);
      return spaceProcessEquipPeriodicDamageLaunch;
    }

    /// <summary>
    /// Add-shield super equip. It is shaped like the add-energy converter, with the shield recovery
    /// amount read from the outer message and all buff data taken from the nested AttachBufInfo.
    /// </summary>
    private static LBSpaceProcessEquipAddShieldAndAttachBufLaunch Convert2LBSpaceProcessSuperEquipAddShieldAndAttachBufLaunch(
      ProSpaceProcessEquipAddShieldAndAttachBufLaunch proEquipAttachBufLaunch,
      LBSuperEquipGroupBase equipGroup,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget,
      ILBSpaceContext spaceCtx)
    {
      LBSpaceProcessEquipAddShieldAndAttachBufLaunch attachBufLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessEquipAddShieldAndAttachBufLaunch>();
      attachBufLaunch.Initilize(proEquipAttachBufLaunch.AttachBufInfo.StartTime, proEquipAttachBufLaunch.AttachBufInfo.InstanceId, srcTarget, destTarget, ShipEquipSlotType.ShipEquipSlotType_Super, 0, equipGroup.GetConfInfo().GroupByEquipType, null);
      attachBufLaunch.SetChargeTime((ushort) proEquipAttachBufLaunch.AttachBufInfo.ChargeTime);
      attachBufLaunch.SetBufListInfo(proEquipAttachBufLaunch.AttachBufInfo.BufList);
      attachBufLaunch.SetShieldRecoveryAmount(proEquipAttachBufLaunch.ShieldRecoveryAmount);
      attachBufLaunch.SetAttachBufTargetList(proEquipAttachBufLaunch.AttachBufInfo.AttachBufTargetObjIdList);
      return attachBufLaunch;
    }

    /// <summary>
    /// Blink equipment. Initilize takes the source, slot type and slot index but no destination.
    /// Energy cost, charge time and fuel cost follow, each narrowed to ushort. Slot type and index
    /// arrive already mapped by the caller.
    /// </summary>
    private static LBSpaceProcessEquipBlinkLaunch Convert2LBSpaceProcessEquipBlinkLaunch(
      ProSpaceProcessEquipBlinkLaunch proEquipBlinkLaunch,
      ShipEquipSlotType slotType,
      int slotIndex,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget,
      ILBSpaceContext spaceCtx)
    {
      LBSpaceProcessEquipBlinkLaunch processEquipBlinkLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessEquipBlinkLaunch>();
      processEquipBlinkLaunch.Initilize(proEquipBlinkLaunch.StartTime, proEquipBlinkLaunch.InstanceId, srcTarget, slotType, slotIndex, null);
      processEquipBlinkLaunch.SetCostEnergy((ushort) proEquipBlinkLaunch.CostEnergy);
      processEquipBlinkLaunch.SetChargeTime((ushort) proEquipBlinkLaunch.ChargeTime);
      processEquipBlinkLaunch.SetCostFuel((ushort) proEquipBlinkLaunch.CostFuel);
      return processEquipBlinkLaunch;
    }

    /// <summary>
    /// Invisibility equipment. It has the same steps and argument shape as the blink converter,
    /// with the slot already mapped by the caller.
    /// </summary>
    private static LBSpaceProcessEquipInvisibleLaunch Convert2LBSpaceProcessEquipInvisibleLaunch(
      ProSpaceProcessEquipInvisibleLaunch proEquipInvisibleLaunch,
      ShipEquipSlotType slotType,
      int slotIndex,
      ILBSpaceTarget srcTarget,
      ILBSpaceTarget destTarget,
      ILBSpaceContext spaceCtx)
    {
      LBSpaceProcessEquipInvisibleLaunch processEquipInvisibleLaunch = ProcessFactory.Instance.GetOrCreateProcess<LBSpaceProcessEquipInvisibleLaunch>();
      processEquipInvisibleLaunch.Initilize(proEquipInvisibleLaunch.StartTime, proEquipInvisibleLaunch.InstanceId, srcTarget, slotType, slotIndex, null);
      processEquipInvisibleLaunch.SetCostEnergy((ushort) proEquipInvisibleLaunch.CostEnergy);
      processEquipInvisibleLaunch.SetChargeTime((ushort) proEquipInvisibleLaunch.ChargeTime);
      processEquipInvisibleLaunch.SetCostFuel((ushort) proEquipInvisibleLaunch.CostFuel);
      return processEquipInvisibleLaunch;
    }

    /// <summary>
    /// Expands the hit list, in which a source id of 0 means "same source as the previous entry".
    /// For entries with SrcObjId 12, 0, 0, 30, 0 the result holds 12, 12, 12, 30, 30. Entry count
    /// and order are kept one to one with the message.
    /// </summary>
    public static List<LBSyncEventOnHitInfo> GetLBSyncEventOnHitInfoList(
      ProSynEventList4ObjInfo proList4Obj)
    {
      List<LBSyncEventOnHitInfo> onHitInfoList = new List<LBSyncEventOnHitInfo>();
      // Starts at 0, so a leading entry with SrcObjId 0 has no earlier source to copy and keeps 0.
      uint lastSrcObjId = 0;
      foreach (ProLBSyncEventOnHitInfo onHit in proList4Obj.OnHitList)
      {
        // Flag is cast to byte before the enum cast, so only its low eight bits select the
        // SyncEventOnHitFlag value. Damage is copied unchanged.
        LBSyncEventOnHitInfo eventOnHitInfo = new LBSyncEventOnHitInfo()
        {
          m_damage = onHit.Damage,
          m_flag = (SyncEventOnHitFlag) (byte) onHit.Flag
        };
        if (onHit.SrcObjId == 0U)
        {
          eventOnHitInfo.m_srcObjId = lastSrcObjId;
        }
        else
        {
          // Only a non-zero id updates the remembered source, so a run of zeros keeps pointing at
          // the last real id.
          lastSrcObjId = onHit.SrcObjId;
          eventOnHitInfo.m_srcObjId = onHit.SrcObjId;
        }
        onHitInfoList.Add(eventOnHitInfo);
      }
      return onHitInfoList;
    }

    /// <summary>
    /// Converts every event in the message for one object into logic sync events, in message order.
    /// Weapon launches resolve the target first, then fetch the group from srcSpaceShip's
    /// weapon-equip container by slot or super accessor, build the process and set the group as its
    /// source. Simple state events just copy fields. The list returned can be shorter than the
    /// input.
    /// </summary>
    public static List<LBSyncEvent> GetLBSyncEventList(
      ProSynEventList4ObjInfo proList4Obj,
      ILBInSpaceShip srcSpaceShip,
      ILBSpaceContext spaceCtx)
    {
      List<LBSyncEvent> syncEventList = new List<LBSyncEvent>();
      foreach (ProLBSyncEvent synEvent in proList4Obj.EventList)
      {
        // Remains null for a type with no matching case or for a case that bails out on a missing
        // target. Only non-null results are added, so such events drop out while the remaining
        // ones keep their relative order.
        LBSyncEvent lbSyncEvent = null;
        // The protocol's numeric type is cast straight to LBSyncEventType. A number that matches
        // no case leaves lbSyncEvent null.
        switch ((LBSyncEventType) synEvent.Type)
        {
          case LBSyncEventType.NormalAttackLaunch:
            LBSyncEventNormalAttackLaunch normalAttackLaunch = new LBSyncEventNormalAttackLaunch();
            normalAttackLaunch.m_destObjectId = synEvent.TargetObjId;
            // The target is resolved before the weapon group is fetched, so a missing target never
            // touches the ship's weapon groups.
            ILBSpaceTarget normalAttackTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            if (normalAttackTarget == null)
            {
              // After logging, break leaves the switch, not the foreach. This event is skipped and
              // the loop continues with the next one.
              CommonLogHelper.LogImp.ErrorLog(false, string.Format("LBSyncEventType.NormalAttack error: destTarget == null, id = {0}", synEvent.TargetObjId));
              break;
            }
            // Normal attack uses the dedicated normal-attack group rather than a high-slot index.
            // The as-cast gives null if that group is not the client normal-attack type.
            LBWeaponGroupNormalAttackClient normalAttackGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetNormalAttackWeaponGroup() as LBWeaponGroupNormalAttackClient;
            normalAttackLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessBulletGunLaunch(synEvent.BulletGunLaunchProcess, normalAttackGroup, srcSpaceShip, normalAttackTarget, spaceCtx);
            // The source is set after conversion, so the process refers back to the exact group
            // object that fired.
            normalAttackLaunch.m_process.SetProcessSource(normalAttackGroup);
            // The group's cooldown end time travels on the event, not on the process.
            normalAttackLaunch.m_weaponGroupCDEndTime = synEvent.GroupCDEndTime;
            lbSyncEvent = normalAttackLaunch;
            break;
          case LBSyncEventType.RailgunLaunch:
            LBSyncEventRailgunLaunch railgunLaunch = new LBSyncEventRailgunLaunch();
            railgunLaunch.m_destObjectId = synEvent.TargetObjId;
            ILBSpaceTarget railgunTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            if (railgunTarget == null)
            {
              CommonLogHelper.LogImp.ErrorLog(false, string.Format("LBSyncEventType.RailgunLaunch error: destTarget == null, id = {0}", synEvent.TargetObjId));
              break;
            }
            // Railgun, cannon, plasma, missile, laser and drone cases all pick the high-slot group
            // by the event's WeaponGroupIndex. Each casts it to the expected client group type,
            // which gives null if that slot holds another kind.
            LBWeaponGroupRailgunClient railgunGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetHighSlotWeaponGroupByIndex(synEvent.WeaponGroupIndex) as LBWeaponGroupRailgunClient;
            railgunLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessBulletGunLaunch(synEvent.BulletGunLaunchProcess, railgunGroup, srcSpaceShip, railgunTarget, spaceCtx);
            railgunLaunch.m_process.SetProcessSource(railgunGroup);
            railgunLaunch.m_weaponGroupCDEndTime = synEvent.GroupCDEndTime;
            lbSyncEvent = railgunLaunch;
            break;
          case LBSyncEventType.CannonLaunch:
            LBSyncEventCannonLaunch cannonLaunch = new LBSyncEventCannonLaunch();
            cannonLaunch.m_destObjectId = synEvent.TargetObjId;
            ILBSpaceTarget cannonTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            if (cannonTarget == null)
            {
              CommonLogHelper.LogImp.ErrorLog(false, string.Format("LBSyncEventType.CannonLaunch error: destTarget == null, id = {0}", synEvent.TargetObjId));
              break;
            }
            // Cannons share the bullet-gun process and converter with railguns; only the event
            // type and group cast differ.
            LBWeaponGroupCannonClient cannonGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetHighSlotWeaponGroupByIndex(synEvent.WeaponGroupIndex) as LBWeaponGroupCannonClient;
            cannonLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessBulletGunLaunch(synEvent.BulletGunLaunchProcess, cannonGroup, srcSpaceShip, cannonTarget, spaceCtx);
            cannonLaunch.m_process.SetProcessSource(cannonGroup);
            cannonLaunch.m_weaponGroupCDEndTime = synEvent.GroupCDEndTime;
            lbSyncEvent = cannonLaunch;
            break;
          // The super-weapon cases set neither m_destObjectId nor a cooldown end time. They pass
          // the group's GetTotalUnitCount() as the wave launch count and still skip the event when
          // the main target is missing.
          case LBSyncEventType.SuperRailgunLaunch:
            LBSyncEventSuperRailgunLaunch superRailgunLaunch = new LBSyncEventSuperRailgunLaunch();
            ILBSpaceTarget superRailgunTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            if (superRailgunTarget == null)
            {
              CommonLogHelper.LogImp.ErrorLog(false, string.Format("LBSyncEventType.SuperRailgunLaunch error: destTarget == null, id = {0}", synEvent.TargetObjId));
              break;
            }
            LBSuperWeaponGroupRailgunClient superRailgunGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetSuperWeaponGroup() as LBSuperWeaponGroupRailgunClient;
            superRailgunLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessSuperRailgunLaunch(synEvent.SuperRailgunLaunchProcess, superRailgunGroup, srcSpaceShip, superRailgunTarget, spaceCtx, superRailgunGroup.GetTotalUnitCount());
            superRailgunLaunch.m_process.SetProcessSource(superRailgunGroup);
            lbSyncEvent = superRailgunLaunch;
            break;
          case LBSyncEventType.PlasmaLaunch:
            LBSyncEventPlasmaLaunch plasmaLaunch = new LBSyncEventPlasmaLaunch();
            plasmaLaunch.m_destObjectId = synEvent.TargetObjId;
            ILBSpaceTarget plasmaTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            if (plasmaTarget == null)
            {
              CommonLogHelper.LogImp.ErrorLog(false, string.Format("LBSyncEventType.PlasmaLaunch error: destTarget == null, id = {0}", synEvent.TargetObjId));
              break;
            }
            // Plasma on a high slot also goes through the bullet-gun converter; only the super
            // plasma has a converter of its own.
            LBWeaponGroupPlasmaClient plasmaGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetHighSlotWeaponGroupByIndex(synEvent.WeaponGroupIndex) as LBWeaponGroupPlasmaClient;
            plasmaLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessBulletGunLaunch(synEvent.BulletGunLaunchProcess, plasmaGroup, srcSpaceShip, plasmaTarget, spaceCtx);
            plasmaLaunch.m_process.SetProcessSource(plasmaGroup);
            plasmaLaunch.m_weaponGroupCDEndTime = synEvent.GroupCDEndTime;
            lbSyncEvent = plasmaLaunch;
            break;
          case LBSyncEventType.SuperPlasmaLaunch:
            LBSyncEventSuperPlasmaLaunch superPlasmaLaunch = new LBSyncEventSuperPlasmaLaunch();
            ILBSpaceTarget superPlasmaTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            if (superPlasmaTarget == null)
            {
              CommonLogHelper.LogImp.ErrorLog(false, string.Format("LBSyncEventType.SuperPlasmaLaunch error: destTarget == null, id = {0}", synEvent.TargetObjId));
              break;
            }
            LBSuperWeaponGroupPlasmaClient superPlasmaGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetSuperWeaponGroup() as LBSuperWeaponGroupPlasmaClient;
            superPlasmaLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessSuperPlasmaLaunch(synEvent.SuperPlasmaLaunchProcess, superPlasmaGroup, srcSpaceShip, superPlasmaTarget, spaceCtx, superPlasmaGroup.GetTotalUnitCount());
            superPlasmaLaunch.m_process.SetProcessSource(superPlasmaGroup);
            lbSyncEvent = superPlasmaLaunch;
            break;
          case LBSyncEventType.MissileLaunch:
            LBSyncEventMissileLaunch missileLaunch = new LBSyncEventMissileLaunch();
            missileLaunch.m_destObjectId = synEvent.TargetObjId;
            ILBSpaceTarget missileTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            if (missileTarget == null)
            {
              CommonLogHelper.LogImp.ErrorLog(false, string.Format("LBSyncEventType.MissileLaunch error: destTarget == null, id = {0}", synEvent.TargetObjId));
              break;
            }
            LBWeaponGroupMissileClient missileGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetHighSlotWeaponGroupByIndex(synEvent.WeaponGroupIndex) as LBWeaponGroupMissileClient;
            // The missile path reads the same BulletGunLaunchProcess field as the gun weapons;
            // only the converter differs, adding the missile config.
            missileLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessMissileLaunch(synEvent.BulletGunLaunchProcess, missileGroup, srcSpaceShip, missileTarget, spaceCtx);
            missileLaunch.m_process.SetProcessSource(missileGroup);
            missileLaunch.m_weaponGroupCDEndTime = synEvent.GroupCDEndTime;
            lbSyncEvent = missileLaunch;
            break;
          // Super missile does no target lookup or null check here, because each unit resolves its
          // own target inside the converter. The event is therefore never skipped by this case.
          case LBSyncEventType.SuperMissileLaunch:
            LBSyncEventSuperMissileLaunch superMissileLaunch = new LBSyncEventSuperMissileLaunch();
            LBSuperWeaponGroupMissileClient superMissileGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetSuperWeaponGroup() as LBSuperWeaponGroupMissileClient;
            superMissileLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessSuperMissileLaunch(synEvent.SuperMissileLaunchProcess, superMissileGroup, srcSpaceShip, spaceCtx, superMissileGroup.GetTotalUnitCount());
            superMissileLaunch.m_process.SetProcessSource(superMissileGroup);
            lbSyncEvent = superMissileLaunch;
            break;
          case LBSyncEventType.LaserLaunch:
            LBSyncEventLaserLaunch laserLaunch = new LBSyncEventLaserLaunch();
            laserLaunch.m_destObjectId = synEvent.TargetObjId;
            ILBSpaceTarget laserTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            if (laserTarget == null)
            {
              CommonLogHelper.LogImp.ErrorLog(false, string.Format("LBSyncEventType.LaserLaunch error: destTarget == null, id = {0}", synEvent.TargetObjId));
              break;
            }
            LBWeaponGroupLaserClient laserGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetHighSlotWeaponGroupByIndex(synEvent.WeaponGroupIndex) as LBWeaponGroupLaserClient;
            laserLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessLaserLaunch(synEvent.LaserLaunchProcess, laserGroup, srcSpaceShip, laserTarget);
            laserLaunch.m_process.SetProcessSource(laserGroup);
            laserLaunch.m_weaponGroupCDEndTime = synEvent.GroupCDEndTime;
            lbSyncEvent = laserLaunch;
            break;
          case LBSyncEventType.SuperLaserLaunch:
            LBSyncEventSuperLaserLaunch superLaserLaunch = new LBSyncEventSuperLaserLaunch();
            ILBSpaceTarget superLaserTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            if (superLaserTarget == null)
            {
              CommonLogHelper.LogImp.ErrorLog(false, string.Format("LBSyncEventType.SuperLaserLaunch error: destTarget == null, id = {0}", synEvent.TargetObjId));
              break;
            }
            LBSuperWeaponGroupLaserClient superLaserGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetSuperWeaponGroup() as LBSuperWeaponGroupLaserClient;
            superLaserLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessSuperLaserLaunch(synEvent.SuperLaserLaunchProcess, superLaserGroup, srcSpaceShip, superLaserTarget, spaceCtx, superLaserGroup.GetTotalUnitCount());
            superLaserLaunch.m_process.SetProcessSource(superLaserGroup);
            lbSyncEvent = superLaserLaunch;
            break;
          case LBSyncEventType.DroneFighterLaunch:
            LBSyncEventDroneFighterLaunch droneFighterLaunch = new LBSyncEventDroneFighterLaunch();
            droneFighterLaunch.m_destObjectId = synEvent.TargetObjId;
            ILBSpaceTarget droneFighterTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            if (droneFighterTarget == null)
            {
              CommonLogHelper.LogImp.ErrorLog(false, string.Format("LBSyncEventType.DroneFighterLaunch error: destTarget == null, id = {0}", synEvent.TargetObjId));
              break;
            }
            LBWeaponGroupDroneClient droneFighterGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetHighSlotWeaponGroupByIndex(synEvent.WeaponGroupIndex) as LBWeaponGroupDroneClient;
            droneFighterLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessDroneFighterLaunch(synEvent.DroneFighterLaunchProcess.DroneFighterLaunch, droneFighterGroup, srcSpaceShip, droneFighterTarget);
            droneFighterLaunch.m_process.SetProcessSource(droneFighterGroup);
            droneFighterLaunch.m_weaponGroupCDEndTime = synEvent.GroupCDEndTime;
            // The destination is told about the attacking drone process only after the process is
            // fully built and given its source. The other drone cases make no such call.
            droneFighterTarget.OnEnemyDroneFighterAttach(droneFighterLaunch.m_process);
            lbSyncEvent = droneFighterLaunch;
            break;
          case LBSyncEventType.SuperDroneFighterLaunch:
            LBSyncEventSuperDroneFighterLaunch superDroneFighterLaunch = new LBSyncEventSuperDroneFighterLaunch();
            // The process list is created before the loop, so a message with no drone entries
            // still yields an event with an empty list.
            superDroneFighterLaunch.m_processList = new List<LBSpaceProcessDroneFighterLaunch>();
            LBSuperWeaponGroupDroneClient superDroneFighterGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetSuperWeaponGroup() as LBSuperWeaponGroupDroneClient;
            for (int index = 0; index < synEvent.SuperDroneLaunchProcess.DroneFighterLaunchList.Count; ++index)
            {
              // DroneFighterLaunchList and TargetObjectIdList are read at the same index. The loop
              // bound is the launch list's Count, so the id list must hold at least that many
              // entries.
              ILBSpaceTarget superDroneFighterTarget = spaceCtx.GetSpaceTargetById(synEvent.SuperDroneLaunchProcess.TargetObjectIdList[index]);
              // A drone entry whose target is not found is left out without any log, and the event
              // is kept with the other entries.
              if (superDroneFighterTarget != null)
              {
                LBSpaceProcessDroneFighterLaunch spaceProcess = LogicBlockClientUtil.Convert2LBSpaceProcessSuperDroneFighterLaunch(synEvent.SuperDroneLaunchProcess.DroneFighterLaunchList[index], superDroneFighterGroup, srcSpaceShip, superDroneFighterTarget);
                spaceProcess.SetProcessSource(superDroneFighterGroup);
                superDroneFighterLaunch.m_processList.Add(spaceProcess);
              }
            }
            lbSyncEvent = superDroneFighterLaunch;
            break;
          case LBSyncEventType.SuperEquipAoeLaunch:
            // The AoE case does not resolve a target. The group is passed to SetProcessSource with
            // an as-cast, which gives null if the group is not an ILBSpaceProcessSource.
            LBSuperEquipGroupBase aoeEquipGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetSuperEquipGroup();
            LBSyncEventSuperEquipAoeLaunch equipAoeLaunch = new LBSyncEventSuperEquipAoeLaunch();
            equipAoeLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessSuperEquipAoeLaunch(synEvent.SuperEquipAoeLaunchProcess, srcSpaceShip, spaceCtx);
            equipAoeLaunch.m_process.SetProcessSource((object) aoeEquipGroup as ILBSpaceProcessSource);
            lbSyncEvent = equipAoeLaunch;
            break;
          case LBSyncEventType.DroneDefenderLaunch:
            LBSyncEventDroneDefenderLaunch defenderLaunch = new LBSyncEventDroneDefenderLaunch();
            defenderLaunch.m_destObjectId = synEvent.TargetObjId;
            // The defender's target is looked up only to decide whether to keep the event; the
            // process itself is built without it.
            ILBSpaceTarget droneDefenderTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            if (droneDefenderTarget == null)
            {
              CommonLogHelper.LogImp.ErrorLog(false, string.Format("LBSyncEventType.DroneDefenderLaunch error: destTarget == null, id = {0}", synEvent.TargetObjId));
              break;
            }
            LBWeaponGroupDroneClient droneDefenderGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetHighSlotWeaponGroupByIndex(synEvent.WeaponGroupIndex) as LBWeaponGroupDroneClient;
            // The attack range is read from the outer defender process message, while the drone
            // fields come from its nested DroneDefenderLaunch.
            defenderLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessDroneDefenderLaunch(synEvent.DroneDefenderLaunchProcess.DroneDefenderLaunch, droneDefenderGroup, srcSpaceShip, synEvent.DroneDefenderLaunchProcess.AttackRange);
            defenderLaunch.m_process.SetProcessSource(droneDefenderGroup);
            defenderLaunch.m_weaponGroupCDEndTime = synEvent.GroupCDEndTime;
            lbSyncEvent = defenderLaunch;
            break;
          case LBSyncEventType.DroneSniperLaunch:
            LBSyncEventDroneSniperLaunch sniperLaunch = new LBSyncEventDroneSniperLaunch();
            sniperLaunch.m_destObjectId = synEvent.TargetObjId;
            ILBSpaceTarget droneSniperTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            if (droneSniperTarget == null)
            {
              CommonLogHelper.LogImp.ErrorLog(false, string.Format("LBSyncEventType.DroneSniperLaunch error: destTarget == null, id = {0}", synEvent.TargetObjId));
              break;
            }
            LBWeaponGroupDroneClient droneSniperGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetHighSlotWeaponGroupByIndex(synEvent.WeaponGroupIndex) as LBWeaponGroupDroneClient;
            sniperLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessDroneSniperLaunch(synEvent.DroneSniperLaunchProcess.DroneSniperLaunch, droneSniperGroup, srcSpaceShip, droneSniperTarget);
            sniperLaunch.m_process.SetProcessSource(droneSniperGroup);
            sniperLaunch.m_weaponGroupCDEndTime = synEvent.GroupCDEndTime;
            lbSyncEvent = sniperLaunch;
            break;
          // From here on, most cases copy message fields into a new event without looking up
          // targets or groups, so they are never dropped.
          case LBSyncEventType.LockTarget:
            lbSyncEvent = new LBSyncEventLockTarget()
            {
              m_destObjectId = synEvent.TargetObjId
            };
            break;
          // ReloadAmmoStarTime is the protocol's field name, copied as is into m_startTime.
          case LBSyncEventType.ReloadAmmoStart:
            lbSyncEvent = new LBSyncEventReloadAmmoStart()
            {
              m_weaponGroupIndex = synEvent.WeaponGroupIndex,
              m_startTime = synEvent.ReloadAmmoStarTime
            };
            break;
          case LBSyncEventType.ReloadAmmoEnd:
            LBSyncEventReloadAmmoEnd reloadAmmoEnd = new LBSyncEventReloadAmmoEnd();
            reloadAmmoEnd.m_weaponGroupIndex = synEvent.WeaponGroupIndex;
            // Only the first reload item is converted. An empty list leaves m_reloadAmmoItemInfo
            // at its default.
            if (synEvent.ReloadAmmoItemList.Count != 0)
              reloadAmmoEnd.m_reloadAmmoItemInfo = CommonLogicUtil.Convert2ItemInfo(synEvent.ReloadAmmoItemList[0]);
            lbSyncEvent = reloadAmmoEnd;
            break;
          case LBSyncEventType.SuperGroupEnergyAddToFull:
            lbSyncEvent = new LBSynEventSuperGroupEnergyFull();
            break;
          // Interaction type and flag are cast to their enums. The remaining interaction fields,
          // including the field named m_falg, are copied unchanged.
          case LBSyncEventType.SetNpcInteraction:
            lbSyncEvent = new LBSynEventSetNpcInteraction()
            {
              m_interactionType = (SceneInteractionType) synEvent.InteractionInfo.InteractionType,
              m_optTime = synEvent.InteractionInfo.OptTime,
              m_range = synEvent.InteractionInfo.Range,
              m_falg = (SceneInteractionFlag) synEvent.InteractionInfo.Flag,
              m_interactionMessage = synEvent.InteractionInfo.InteractionMessage,
              m_interactionTemplateId = synEvent.InteractionInfo.InteractionTemplateId,
              m_singlePlayerInteractionCountMax = synEvent.InteractionInfo.SinglePlayerIteractionCountMax
            };
            break;
          case LBSyncEventType.ClearNpcInteraction:
            lbSyncEvent = new LBSynEventClearNpcInteraction();
            break;
          case LBSyncEventType.StartNpcInteraction:
            lbSyncEvent = new LBSynEventStartNpcInteraction()
            {
              m_objectId = synEvent.TargetObjId,
              m_endSolarSystemTime = synEvent.InteractionEndTime
            };
            break;
          case LBSyncEventType.StopNpcInteraction:
            // Carries the stop reason and the ship's shield, armor and energy at stop, all read
            // from InteractionEnd.
            lbSyncEvent = new LBSynEventStopNpcInteraction()
            {
              m_objectId = synEvent.TargetObjId,
              m_reason = synEvent.InteractionEnd.StopReason,
              m_shipShield = synEvent.InteractionEnd.CurrShield,
              m_shipArmor = synEvent.InteractionEnd.CurrArmor,
              m_shipEnergy = synEvent.InteractionEnd.CurrEnergy
            };
            break;
          case LBSyncEventType.SetTargetNotice:
            lbSyncEvent = new LBSynEventSetTargetNotice()
            {
              m_objectId = synEvent.TargetObjId,
              m_noticeType = (TargetNoticeType) synEvent.NoticeType
            };
            break;
          case LBSyncEventType.ClearTargetNotice:
            lbSyncEvent = new LBSynEventClearTargetNotice()
            {
              m_objectId = synEvent.TargetObjId
            };
            break;
          case LBSyncEventType.AttachBuf:
            // All buff fields come from AttachBuf.BufInfo. The detach event below needs only the
            // instance id to identify the buff.
            lbSyncEvent = new LBSynEventAttachBuf()
            {
              m_configId = synEvent.AttachBuf.BufInfo.ConfigId,
              m_instanceId = synEvent.AttachBuf.BufInfo.InstanceId,
              m_lifeEndTime = synEvent.AttachBuf.BufInfo.LifeEndTime,
              m_srcTargetId = synEvent.AttachBuf.BufInfo.SrcTargetId,
              m_instanceParam = synEvent.AttachBuf.BufInfo.InstanceParam
            };
            break;
          case LBSyncEventType.DetachBuf:
            lbSyncEvent = new LBSynEventDetachBuf()
            {
              m_instanceId = synEvent.DetachBuf.InstanceId
            };
            break;
          case LBSyncEventType.OnDotDamage:
            // The buff type number is cast to BufType. Damage and, for the heal case below, the
            // heal value are copied unchanged.
            lbSyncEvent = new LBSynEventOnDotDamage()
            {
              m_bufInstanceId = synEvent.DotDamage.BufInstanceId,
              m_bufType = (BufType) synEvent.DotDamage.BufType,
              m_damage = synEvent.DotDamage.Damage
            };
            break;
          case LBSyncEventType.OnHotHeal:
            lbSyncEvent = new LBSynEventOnHotHeal()
            {
              m_bufInstanceId = synEvent.HotHeal.BufInstanceId,
              m_bufType = (BufType) synEvent.HotHeal.BufType,
              m_healValue = synEvent.HotHeal.HealValue
            };
            break;
          // Regular-slot buff equip. The target lookup result is handed on as returned, with no
          // null check or log, so this event is kept even when the target is unknown.
          case LBSyncEventType.EquipAttachBufLaunch:
            LBSynEventEquipAttachBufLaunch attachBufLaunch = new LBSynEventEquipAttachBufLaunch();
            attachBufLaunch.m_destObjectId = synEvent.TargetObjId;
            attachBufLaunch.m_equipGroupCDEndTime = synEvent.GroupCDEndTime;
            ILBSpaceTarget attachBufTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            LBEquipGroupBase equipGroupByIndex = srcSpaceShip.GetLBInSpaceWeaponEquip().GetEquipGroupByIndex((ShipEquipSlotType) synEvent.EquipSlotType, synEvent.WeaponGroupIndex);
            // When the slot holds no group, EquipType_Max is used as the equip type, so the
            // converter still gets a value.
            EquipType equipType = equipGroupByIndex == null ? EquipType.EquipType_Max : equipGroupByIndex.GetEquipType();
            attachBufLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessEquipAttachBufLaunch(synEvent.EquipAttachBufLaunch, (ShipEquipSlotType) synEvent.EquipSlotType, synEvent.WeaponGroupIndex, equipType, srcSpaceShip, attachBufTarget, spaceCtx);
            // The source cast gives null when the group is absent or does not implement
            // ILBSpaceProcessEquipLaunchSource.
            attachBufLaunch.m_process.SetProcessSource((object) equipGroupByIndex as ILBSpaceProcessEquipLaunchSource);
            lbSyncEvent = attachBufLaunch;
            break;
          case LBSyncEventType.EquipBlinkLaunch:
            LBSynEventEquipBlinkLaunch equipBlinkLaunch = new LBSynEventEquipBlinkLaunch();
            equipBlinkLaunch.m_equipGroupCDEndTime = synEvent.GroupCDEndTime;
            // Slot type, slot index and source group are assigned on every branch below, so all
            // three are set before use.
            LBWeaponEquipGroupBase source;
            int slotIndex;
            ShipEquipSlotType slotType;
            // Tactical maps to ShipEquipSlotType_DefaultTactical with index 0, and super maps to
            // ShipEquipSlotType_Super with index 0. Any other protocol value is cast straight to
            // ShipEquipSlotType and uses the event's WeaponGroupIndex. Slot 2 with index 1 thus
            // becomes (ShipEquipSlotType)2, index 1, as long as 2 is neither special value.
            if (synEvent.EquipSlotType == (int) ProEquipSlotType.EquipSlot_Tactical)
            {
              source = srcSpaceShip.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
              slotType = ShipEquipSlotType.ShipEquipSlotType_DefaultTactical;
              slotIndex = 0;
            }
            else if (synEvent.EquipSlotType == (int) ProEquipSlotType.EquipSlot_Super)
            {
              source = srcSpaceShip.GetLBInSpaceWeaponEquip().GetSuperEquipGroup();
              slotType = ShipEquipSlotType.ShipEquipSlotType_Super;
              slotIndex = 0;
            }
            else
            {
              slotType = (ShipEquipSlotType) synEvent.EquipSlotType;
              slotIndex = synEvent.WeaponGroupIndex;
              source = srcSpaceShip.GetLBInSpaceWeaponEquip().GetEquipGroupByIndex(slotType, slotIndex);
            }
            // Blink has no destination, so null is passed. The source is set with an
            // ILBSpaceProcessSource cast, while the invisible case uses
            // ILBSpaceProcessEquipLaunchSource.
            equipBlinkLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessEquipBlinkLaunch(synEvent.EquipBlinkLaunch, slotType, slotIndex, srcSpaceShip, null, spaceCtx);
            equipBlinkLaunch.m_process.SetProcessSource((object) source as ILBSpaceProcessSource);
            lbSyncEvent = equipBlinkLaunch;
            break;
          case LBSyncEventType.EquipBlinkEnd:
            // The end event casts the protocol slot type directly, without the tactical and super
            // mapping the launch case applies.
            lbSyncEvent = new LBSynEventEquipBlinkEnd()
            {
              m_equipSlotType = (ShipEquipSlotType) synEvent.EquipSlotType,
              m_equipSlotIndex = synEvent.WeaponGroupIndex,
              m_blinkSuccessful = synEvent.BlinkEndInfo.BlinkSuccessful
            };
            break;
          case LBSyncEventType.DroneDestoryedByDefender:
            lbSyncEvent = new LBSyncEventDroneDestoryedByDefender()
            {
              m_destObjectId = synEvent.TargetObjId,
              m_processDestoryedDroneLaunchId = synEvent.DroneProcessLaunchId
            };
            break;
          case LBSyncEventType.DroneDefenderPreCalcAttackMissile:
            // The chance list is created here and filled with one AttackChance per uint in message
            // order; an empty list stays empty.
            LBSyncEventDroneDefenderPreCalcAttackMissile preCalcAttackMissile = new LBSyncEventDroneDefenderPreCalcAttackMissile();
            preCalcAttackMissile.m_attackChanceList = new List<LBSyncEventDroneDefenderPreCalcAttackMissile.AttackChance>();
            preCalcAttackMissile.m_destObjectId = synEvent.TargetObjId;
            preCalcAttackMissile.m_processDroneDefenderLaunchId = synEvent.DroneProcessLaunchId;
            preCalcAttackMissile.m_processMissileLaunchId = synEvent.MissileProcessLaunchId;
            foreach (uint attackChance in synEvent.AttackChanceList)
              preCalcAttackMissile.m_attackChanceList.Add(new LBSyncEventDroneDefenderPreCalcAttackMissile.AttackChance(attackChance));
            lbSyncEvent = preCalcAttackMissile;
            break;
          case LBSyncEventType.DropBoxPickStart:
            lbSyncEvent = new LBSynEventDropBoxPickStart()
            {
              m_destBoxObjectId = synEvent.TargetObjId,
              m_pickEndTime = synEvent.DropBoxPickEndTime
            };
            break;
          case LBSyncEventType.DropBoxPickEnd:
            LBSynEventDropBoxPickEnd synEventDropBoxPickEnd = new LBSynEventDropBoxPickEnd();
            // The item list is created here, while the ship store add and remove cases below
            // append to a list the event object already holds.
            synEventDropBoxPickEnd.m_itemList = new List<ShipStoreItemInfo>();
            foreach (ProShipStoreItemInfo dropBoxPickItem in synEvent.DropBoxPickItems)
              synEventDropBoxPickEnd.m_itemList.Add(CommonLogicUtil.Convert2ShipStoreItemInfo(dropBoxPickItem));
            lbSyncEvent = synEventDropBoxPickEnd;
            break;
          case LBSyncEventType.NpcShipAnimEffect:
            lbSyncEvent = new LBSyncEventNpcShipAnimEffect()
            {
              m_effect = (NpcShipAnimEffectType) synEvent.AnimEffect.Effect,
              m_startTime = synEvent.AnimEffect.StartTime,
              m_endTime = synEvent.AnimEffect.EndTime,
              m_openParam = synEvent.AnimEffect.OpenParam
            };
            break;
          case LBSyncEventType.SceneWingShipSettingChanged:
            lbSyncEvent = new LBSyncEventSceneWingShipSettingChanged()
            {
              m_setting = (SceneWingShipSetting) synEvent.SceneWingShipSetting
            };
            break;
          case LBSyncEventType.WingShipSet:
            lbSyncEvent = new LBSyncEventWingShipSet()
            {
              m_objId = synEvent.TargetObjId
            };
            break;
          case LBSyncEventType.WingShipUnSet:
            lbSyncEvent = new LBSyncEventWingShipUnSet();
            break;
          case LBSyncEventType.ResetJustCrime:
            // new DateTime(long) treats PVPFlagEndTime as a tick count. A value outside DateTime's
            // tick range throws ArgumentOutOfRangeException and ends the whole conversion.
            lbSyncEvent = new LBSyncEventResetJustCrime()
            {
              EndTime = new DateTime(synEvent.PVPFlagEndTime)
            };
            break;
          case LBSyncEventType.ResetCriminalHunter:
            lbSyncEvent = new LBSyncEventResetCriminalHunter()
            {
              EndTime = new DateTime(synEvent.PVPFlagEndTime)
            };
            break;
          case LBSyncEventType.JustCrimeTimeOut:
            lbSyncEvent = new LBSyncEventJustCrimeTimeOut();
            break;
          case LBSyncEventType.CriminalHunterTimeOut:
            lbSyncEvent = new LBSyncEventCriminalHunterTimeOut();
            break;
          case LBSyncEventType.IncCriminalLevel:
            lbSyncEvent = new LBSyncEventIncCriminalLevel()
            {
              IncValue = synEvent.IncCriminalLevel
            };
            break;
          case LBSyncEventType.NpcFactionInfoChanged:
            lbSyncEvent = new LBSyncEventNpcFactionInfoChanged()
            {
              FactionId = synEvent.FactionId
            };
            break;
          case LBSyncEventType.ReloadAllWeaponAmmo:
            lbSyncEvent = new LBSyncEventReloadAllWeaponAmmo();
            break;
          case LBSyncEventType.ShipItemStoreAddItem:
            LBSyncEventShipItemStoreAddItem itemStoreAddItem = new LBSyncEventShipItemStoreAddItem();
            // Items are appended to m_itemList without creating it, so the event type must provide
            // that list itself.
            foreach (ProShipStoreItemInfo shipStoreItemInfo in synEvent.AddOrRemoveShipStoreItem)
              itemStoreAddItem.m_itemList.Add(CommonLogicUtil.Convert2ShipStoreItemInfo(shipStoreItemInfo));
            lbSyncEvent = itemStoreAddItem;
            break;
          case LBSyncEventType.ShipItemStoreRemoveItem:
            LBSyncEventShipItemStoreRemoveItem itemStoreRemoveItem = new LBSyncEventShipItemStoreRemoveItem();
            foreach (ProShipStoreItemInfo shipStoreItemInfo in synEvent.AddOrRemoveShipStoreItem)
              itemStoreRemoveItem.m_itemList.Add(CommonLogicUtil.Convert2ShipStoreItemInfo(shipStoreItemInfo));
            lbSyncEvent = itemStoreRemoveItem;
            break;
          case LBSyncEventType.EmptyShipItemStore:
            LBSyncEventEmptyShipItemStore emptyShipItemStore = new LBSyncEventEmptyShipItemStore();
            lbSyncEvent = emptyShipItemStore;
            break;
          case LBSyncEventType.WeaponAmmoReloadByPercent:
            LBSyncEventWeaponAmmoReloadByPercent ammoReloadByPercent = new LBSyncEventWeaponAmmoReloadByPercent();
            // Every reload item is converted here, unlike ReloadAmmoEnd, which keeps only the
            // first.
            ammoReloadByPercent.m_reloadAmmoList = new List<ItemInfo>();
            foreach (ProItemInfo reloadAmmoItem in synEvent.ReloadAmmoItemList)
              ammoReloadByPercent.m_reloadAmmoList.Add(CommonLogicUtil.Convert2ItemInfo(reloadAmmoItem));
            lbSyncEvent = ammoReloadByPercent;
            break;
          case LBSyncEventType.SetTargetHideInTargetList:
            lbSyncEvent = new LBSynEventSetTargetHideInTargetList()
            {
              m_isHide = synEvent.IsHideInTargetList,
              m_objectId = synEvent.TargetObjId
            };
            break;
          case LBSyncEventType.SetTargetNotAttackable:
            lbSyncEvent = new LBSynEventSetTargetNotAttackable()
            {
              m_isNotAttackable = synEvent.IsNotAttackable,
              m_objectId = synEvent.TargetObjId
            };
            break;
          // Same slot mapping as the blink launch case: tactical and super get fixed slot types
          // with index 0, and other values are cast directly with the event's index.
          case LBSyncEventType.EquipInvisibleLaunch:
            LBSynEventEquipInvisibleLaunch equipInvisibleLaunch = new LBSynEventEquipInvisibleLaunch();
            equipInvisibleLaunch.m_equipGroupCDEndTime = synEvent.GroupCDEndTime;
            LBWeaponEquipGroupBase equipGroupBase;
            int equipSlotIndex;
            ShipEquipSlotType equipSlotType;
            if (synEvent.EquipSlotType == (int) ProEquipSlotType.EquipSlot_Tactical)
            {
              equipGroupBase = srcSpaceShip.GetLBInSpaceWeaponEquip().GetTacticalEquipGroup();
              equipSlotType = ShipEquipSlotType.ShipEquipSlotType_DefaultTactical;
              equipSlotIndex = 0;
            }
            else if (synEvent.EquipSlotType == (int) ProEquipSlotType.EquipSlot_Super)
            {
              equipGroupBase = srcSpaceShip.GetLBInSpaceWeaponEquip().GetSuperEquipGroup();
              equipSlotType = ShipEquipSlotType.ShipEquipSlotType_Super;
              equipSlotIndex = 0;
            }
            else
            {
              equipSlotType = (ShipEquipSlotType) synEvent.EquipSlotType;
              equipSlotIndex = synEvent.WeaponGroupIndex;
              equipGroupBase = srcSpaceShip.GetLBInSpaceWeaponEquip().GetEquipGroupByIndex(equipSlotType, equipSlotIndex);
            }
            equipInvisibleLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessEquipInvisibleLaunch(synEvent.EquipInvisibleLaunch, equipSlotType, equipSlotIndex, srcSpaceShip, null, spaceCtx);
            // Invisible sets its source through the equip-launch-source interface, while blink
            // uses ILBSpaceProcessSource.
            equipInvisibleLaunch.m_process.SetProcessSource((object) equipGroupBase as ILBSpaceProcessEquipLaunchSource);
            lbSyncEvent = equipInvisibleLaunch;
            break;
          case LBSyncEventType.EquipInvisibleEnd:
            // As with blink end, the slot type is cast directly and not mapped.
            lbSyncEvent = new LBSynEventEquipInvisibleEnd()
            {
              m_equipSlotType = (ShipEquipSlotType) synEvent.EquipSlotType,
              m_equipSlotIndex = synEvent.WeaponGroupIndex
            };
            break;
          case LBSyncEventType.ResetWeaponEquipGroupCD:
            // Only the high and middle slot cooldown end times are carried; the tactical group has
            // its own reset event below.
            lbSyncEvent = new LBSynEventResetWeaponEquipGroupCD()
            {
              m_highSlotGroupCDEndTime = synEvent.WeaponEquipGroupCD.HighSlotGroupCDEndTime,
              m_middleSlotGroupCDEndTime = synEvent.WeaponEquipGroupCD.MiddleSlotGroupCDEndTime
            };
            break;
          case LBSyncEventType.ResetTacticalEquipGroupCD:
            lbSyncEvent = new LBSynEventResetTacticalEquipGroupCD()
            {
              m_tacticalEquipGroupCDEndTime = synEvent.TaticalEquipGroupCD.TacticalEquipGroupCDEndTime
            };
            break;
          case LBSyncEventType.SuperEnergyModify:
            lbSyncEvent = new LBSynEventSuperEnergyModify()
            {
              m_superEnergyModifyValue = synEvent.SuperEnergyModify.SuperEnergyModifyValue
            };
            break;
          case LBSyncEventType.SetEnergy:
            lbSyncEvent = new LBSyncEventSetEnergy()
            {
              m_energyValue = synEvent.SetEnergyEvent.EnergyValue
            };
            break;
          case LBSyncEventType.SetShipShield:
            lbSyncEvent = new LBSyncEventSetShipShield()
            {
              m_shipShield = synEvent.ShipShieldSyncEvent.ShipShield
            };
            break;
          case LBSyncEventType.KillOtherTarget:
            lbSyncEvent = new LBSyncEventKillOtherTarget()
            {
              m_killTargetObjId = synEvent.KillOtherTargetEvent.KillTargetObjId
            };
            break;
          case LBSyncEventType.StartJumping:
            lbSyncEvent = new LBSyncEventStartJumping()
            {
              m_isJumpingDisturbed = synEvent.StartJumpingEvent.IsJumpingDisturbed
            };
            break;
          case LBSyncEventType.TacticalEquipEffectTime:
            lbSyncEvent = new LBSyncEventTacticalEquipEffectTime()
            {
              m_effectStartTime = synEvent.TacticalEquipTimeInfo.EffectStartTime,
              m_effectEndTime = synEvent.TacticalEquipTimeInfo.EffectEndTime
            };
            break;
          case LBSyncEventType.BlinkInterrputed:
            lbSyncEvent = new LBSyncEventBlinkInterrupted()
            {
              m_interruptReason = synEvent.BlinkInterrupted.Reason
            };
            break;
          case LBSyncEventType.FlagShipTeleportStartCharging:
            // The four flagship teleport events carry no payload; the event type alone is the
            // information.
            LBSyncEventFlagShipTeleportStartCharging teleportStartCharging = new LBSyncEventFlagShipTeleportStartCharging();
            lbSyncEvent = teleportStartCharging;
            break;
          case LBSyncEventType.FlagShipTeleportChargingFinish:
            LBSyncEventFlagShipTeleportChargingFinish chargingFinish = new LBSyncEventFlagShipTeleportChargingFinish();
            lbSyncEvent = chargingFinish;
            break;
          case LBSyncEventType.FlagShipTeleportChargingFail:
            LBSyncEventFlagShipTeleportChargingFail teleportChargingFail = new LBSyncEventFlagShipTeleportChargingFail();
            lbSyncEvent = teleportChargingFail;
            break;
          case LBSyncEventType.FlagShipTeleportProcessingFail:
            LBSyncEventFlagShipTeleportProcessingFail processingFail = new LBSyncEventFlagShipTeleportProcessingFail();
            lbSyncEvent = processingFail;
            break;
          // The super-equip launch cases below resolve the target without a null check. They take
          // the group from GetSuperEquipGroup and set the source with an equip-launch-source cast
          // after conversion.
          case LBSyncEventType.SuperEquipAttachBufLaunch:
            LBSynEventSuperEquipAttachBufLaunch equipAttachBufLaunch = new LBSynEventSuperEquipAttachBufLaunch();
            equipAttachBufLaunch.m_destObjectId = synEvent.TargetObjId;
            ILBSpaceTarget superAttachBufTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            LBSuperEquipGroupBase attachBufEquipGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetSuperEquipGroup();
            equipAttachBufLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessSuperEquipAttachBufLaunch(synEvent.EquipAttachBufLaunch, attachBufEquipGroup, srcSpaceShip, superAttachBufTarget, spaceCtx);
            equipAttachBufLaunch.m_process.SetProcessSource((object) attachBufEquipGroup as ILBSpaceProcessEquipLaunchSource);
            lbSyncEvent = equipAttachBufLaunch;
            break;
          case LBSyncEventType.SuperEquipAntiJumpingForceShieldLaunch:
            LBSynEventSuperEquipAntiJumpingForceSieldLaunch jumpingForceSieldLaunch = new LBSynEventSuperEquipAntiJumpingForceSieldLaunch();
            jumpingForceSieldLaunch.m_destObjectId = synEvent.TargetObjId;
            ILBSpaceTarget antiJumpingShieldTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            LBSuperEquipGroupBase antiJumpingShieldEquipGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetSuperEquipGroup();
            // The converter for this event is named
            // Conver2LBSynEventSuperEquipAntiJumpingForceSieldLaunch and reads
            // AntiJumpingForceShieldLaunchEvent.
            jumpingForceSieldLaunch.m_process = LogicBlockClientUtil.Conver2LBSynEventSuperEquipAntiJumpingForceSieldLaunch(synEvent.AntiJumpingForceShieldLaunchEvent, antiJumpingShieldEquipGroup, srcSpaceShip, antiJumpingShieldTarget, spaceCtx);
            jumpingForceSieldLaunch.m_process.SetProcessSource((object) antiJumpingShieldEquipGroup as ILBSpaceProcessEquipLaunchSource);
            lbSyncEvent = jumpingForceSieldLaunch;
            break;
          case LBSyncEventType.SuperEquipTransformToTeleportTunnelLaunch:
            LBSynEventSuperEquipTransformToTeleportTunnelLaunch teleportTunnelLaunch = new LBSynEventSuperEquipTransformToTeleportTunnelLaunch();
            LBSuperEquipGroupBase teleportTunnelEquipGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetSuperEquipGroup();
            // Null is passed as the destination, so this process is built from the source ship
            // alone.
            teleportTunnelLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessEquipTransformToTeleportTunnelLaunch(synEvent.TransformToTeleportTunnelLaunchEvent, teleportTunnelEquipGroup, srcSpaceShip, null, spaceCtx);
            teleportTunnelLaunch.m_process.SetProcessSource((object) teleportTunnelEquipGroup as ILBSpaceProcessEquipLaunchSource);
            lbSyncEvent = teleportTunnelLaunch;
            break;
          case LBSyncEventType.SuperEquipAddEnergyAndAttachBufLaunch:
            LBSynEventSuperEquipAddEnergyAndAttachBufLaunch energyAttachBufLaunch = new LBSynEventSuperEquipAddEnergyAndAttachBufLaunch();
            energyAttachBufLaunch.m_destObjectId = synEvent.TargetObjId;
            ILBSpaceTarget addEnergyTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            LBSuperEquipGroupBase addEnergyEquipGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetSuperEquipGroup();
            energyAttachBufLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessSuperEquipAddEnergyAndAttachBufLaunch(synEvent.EquipAddEnergyAndAttachBufLaunch, addEnergyEquipGroup, srcSpaceShip, addEnergyTarget, spaceCtx);
            energyAttachBufLaunch.m_process.SetProcessSource((object) addEnergyEquipGroup as ILBSpaceProcessEquipLaunchSource);
            lbSyncEvent = energyAttachBufLaunch;
            break;
          case LBSyncEventType.SuperEquipClearCDAndAttachBuffLaunch:
            LBSynEventSuperEquipClearCDAndAttachBuffLaunch attachBuffLaunch = new LBSynEventSuperEquipClearCDAndAttachBuffLaunch();
            attachBuffLaunch.m_destObjectId = synEvent.TargetObjId;
            ILBSpaceTarget clearCDTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            LBSuperEquipGroupBase clearCDEquipGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetSuperEquipGroup();
            // This converter already set an ILBSpaceProcessSource source; the call below sets it
            // again using the other interface cast.
            attachBuffLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessSuperEquipClearCDAndAttachBuffLaunch(synEvent.SuperEquipClearCDAndAttachBuffLaunch, clearCDEquipGroup, srcSpaceShip, clearCDTarget);
            attachBuffLaunch.m_process.SetProcessSource((object) clearCDEquipGroup as ILBSpaceProcessEquipLaunchSource);
            lbSyncEvent = attachBuffLaunch;
            break;
          case LBSyncEventType.SuperEquipAddShieldAndAttachBufLaunch:
            LBSynEventSuperEquipAddShieldAndAttachBufLaunch shieldAttachBufLaunch = new LBSynEventSuperEquipAddShieldAndAttachBufLaunch();
            shieldAttachBufLaunch.m_destObjectId = synEvent.TargetObjId;
            ILBSpaceTarget addShieldTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            LBSuperEquipGroupBase addShieldEquipGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetSuperEquipGroup();
            shieldAttachBufLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessSuperEquipAddShieldAndAttachBufLaunch(synEvent.EquipAddShieldAndAttachBufLaunch, addShieldEquipGroup, srcSpaceShip, addShieldTarget, spaceCtx);
            shieldAttachBufLaunch.m_process.SetProcessSource((object) addShieldEquipGroup as ILBSpaceProcessEquipLaunchSource);
            lbSyncEvent = shieldAttachBufLaunch;
            break;
          case LBSyncEventType.SuperEquipShield2ExtraShieldAndAttachBufLaunch:
            LBSynEventSuperEquipShipShield2ExtraShieldAndAttachBuffLaunch shield2ExtraShieldLaunch = new LBSynEventSuperEquipShipShield2ExtraShieldAndAttachBuffLaunch();
            shield2ExtraShieldLaunch.m_destObjectId = synEvent.TargetObjId;
            ILBSpaceTarget shield2ExtraShieldTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            LBSuperEquipGroupBase shield2ExtraShieldEquipGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetSuperEquipGroup();
            shield2ExtraShieldLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessSuperEquipShipShield2ExtraShieldAndAttachBuffLaunch(synEvent.ShipShield2ExtraShieldAndAttachBuffLaunch, shield2ExtraShieldEquipGroup, srcSpaceShip, shield2ExtraShieldTarget, spaceCtx);
            shield2ExtraShieldLaunch.m_process.SetProcessSource((object) shield2ExtraShieldEquipGroup as ILBSpaceProcessEquipLaunchSource);
            lbSyncEvent = shield2ExtraShieldLaunch;
            break;
          // Channel and periodic-damage launches set no m_destObjectId and do not call
          // SetProcessSource here, because their converters set the source themselves.
          case LBSyncEventType.SuperEquipChannelLaunch:
            LBSynEventEquipChannelLaunch equipChannelLaunch = new LBSynEventEquipChannelLaunch();
            LBSuperEquipGroupBase channelEquipGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetSuperEquipGroup();
            ILBSpaceTarget channelTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            equipChannelLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessEquipChannelLaunch(synEvent.SuperEquipChannelLaunch, channelEquipGroup, srcSpaceShip, channelTarget);
            lbSyncEvent = equipChannelLaunch;
            break;
          case LBSyncEventType.SuperEquipPeriodicDamageLaunch:
            LBSyncEventEquipPeriodicDamageLaunch periodicDamageLaunch = new LBSyncEventEquipPeriodicDamageLaunch();
            LBSuperEquipGroupBase periodicDamageEquipGroup = srcSpaceShip.GetLBInSpaceWeaponEquip().GetSuperEquipGroup();
            ILBSpaceTarget periodicDamageTarget = spaceCtx.GetSpaceTargetById(synEvent.TargetObjId);
            periodicDamageLaunch.m_process = LogicBlockClientUtil.Convert2LBSpaceProcessEquipPeriodicDamageLaunch(synEvent.EquipPeriodicDamageLaunch, periodicDamageEquipGroup, srcSpaceShip, periodicDamageTarget);
            lbSyncEvent = periodicDamageLaunch;
            break;
          case LBSyncEventType.SuperEquipChannelEnd:
            // The matching end events carry only the target id. The duration-end event below
            // carries nothing.
            lbSyncEvent = new LBSynEventEquipChannelEnd()
            {
              m_destObjectId = synEvent.TargetObjId
            };
            break;
          case LBSyncEventType.SuperEquipPeriodicDamageEnd:
            lbSyncEvent = new LBSyncEventEquipPeriodicDamageEnd()
            {
              m_destObjectId = synEvent.TargetObjId
            };
            break;
          case LBSyncEventType.SuperEquipDurationEnd:
            LBSynEventSuperEquipDurationEnd synEventSuperEquipDurationEnd = new LBSynEventSuperEquipDurationEnd();
            lbSyncEvent = synEventSuperEquipDurationEnd;
            break;
        }
        // Events left null, whether from an unknown type or a missing target, are dropped here, so
        // the output may be shorter than EventList.
        if (lbSyncEvent != null)
          syncEventList.Add(lbSyncEvent);
      }
      return syncEventList;
    }
  }
}

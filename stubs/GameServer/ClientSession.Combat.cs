// Stand-in for the game server: combat in space (the NPC ships a ship sees, the fight commands).
using System;
using EllaLio.ConfigData;
using EllaLio.LibClient;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.LibClient;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.SimSolarSystemNs;

namespace GameServer
{
    /// <summary>
    ///   on entering space: SpaceObjectSyncNtf with the solar system's NPC ships (FlightGalaxy.GetNpcShips)
    ///   FightOperationCmdReq LockTarget -> SpaceObjectSyncEventNtf with the own ship's LockTarget
    ///       event, where the target is an NPC ship of the ship's solar system
    ///   FightOperationCmdReq EquipUse -> SpaceObjectSyncEventNtf with the own ship's
    ///       EquipAttachBufLaunch and AttachBuf events, for a self buff equipment of a middle slot
    ///   then, each tick, the locked target's fight (TickCombat): the own ship's normal attack fires
    ///       a wave at it each group CD while it is in the weapon's range (the ship's NormalAttackLaunch
    ///       and the target's hits, ShieldBroken and Dead in one SpaceObjectSyncEventNtf), and the
    ///       NPC ship, once hit, fires back at the own ship the same way; a destroyed NPC ship
    ///       leaves the system (SpaceObjectSyncNtf LeaveList); a destroyed own ship leaves the
    ///       system too, its hangar ship destroyed (ShipDestroyStateSyncNtf) without the cargo it
    ///       picked up (its hangar section: DSMotherShipHangarNtf), and after
    ///       RebirthDelay the character is reborn in the station it left
    ///       (SpaceStationEnterNtf); a destroyed NPC ship drops a box of its monster's drop row
    ///       (SpaceObjectSyncNtf EnterList, its DropBoxViewInfo), which the own ship picks up:
    ///       DropBoxPickStart, and after the pick time DropBoxPickEnd with the items put into the
    ///       ship's cargo, and the box leaves; at the dock, the picked cargo goes to the hangar
    ///       ship's hold and the item store (ShipStoreItemInfoSyncNtf, StoreItemUpdateNtf)
    /// </summary>
    public partial class ClientSession
    {
        // The NPC ship the own ship has locked (0 for none).
        private uint m_lockedTargetObjId;
        // The own ship in the fight, its shield and armour left and the galaxy time of its next wave.
        private SimSpaceShip m_combatShip;
        private float m_combatShield;
        private float m_combatArmor;
        private uint m_nextAttackTime;
        private uint m_lastProcessInstanceId;
        // The galaxy time each high slot group's CD ends, by group index.
        private readonly System.Collections.Generic.Dictionary<int, uint> m_nextWeaponGroupTimes = new System.Collections.Generic.Dictionary<int, uint>();
        // The galaxy time each middle slot group's CD ends, by group index.
        private readonly System.Collections.Generic.Dictionary<int, uint> m_nextEquipGroupTimes = new System.Collections.Generic.Dictionary<int, uint>();
        // When a character whose ship was destroyed is reborn in its station (DateTime.MinValue for none).
        private DateTime m_rebirthTime = DateTime.MinValue;
        private static readonly TimeSpan RebirthDelay = TimeSpan.FromSeconds(2);
        // The drop box the own ship picks up, its items and the galaxy time the pick ends (0 before it starts).
        private uint m_dropBoxObjId;
        private ConfigDataItemDropInfo m_dropBoxItems;
        private uint m_dropBoxPickEndTime;
        // LogicBlockShipCompPickDropBoxBase.CalcPickTime: a pick takes 2 s.
        private const uint DropBoxPickTime = 2000;
        // The cargo slots the own ship's picks made: until it docks, the client keeps those items in
        // the ship's own store only (LogicBlockShipCompPickDropBoxClient4SelfPlayer), not in its item store.
        private readonly System.Collections.Generic.List<int> m_pickedCargo = new System.Collections.Generic.List<int>();

        private bool HandleCombat(ReceivedPackage package, DateTime now)
        {
            if (package.MsgId != LibClientProtoProvider.MsgId_FightOperationCmdReq)
            {
                return false;
            }
            var req = (FightOperationCmdReq)package.Msg;
            var character = m_store.GetCharacter(m_account);
            var simShip = character != null && character.IsInSpace ? character.SpaceShip : null;
            var system = simShip != null ? Flight.GetSolarSystem(character.SolarSystemId) : null;
            if (system == null)
            {
                m_log(string.Format("{0}: FightOperationCmdReq without a ship in space", m_name));
                return true;
            }
            Flight.Tick(now);
            switch ((ProFightOperationType)req.OperationType)
            {
                case ProFightOperationType.ProFightOperationType_LockTarget:
                    OnLockTarget(character, system, simShip, req.TargetObjId, now);
                    break;
                case ProFightOperationType.ProFightOperationType_WeaponUse:
                    OnWeaponUse(character, system, simShip, req.GroupIndex, req.TargetObjId, now);
                    break;
                case ProFightOperationType.ProFightOperationType_EquipUse:
                    OnEquipUse(character, simShip, (ShipEquipSlotType)req.SlotType, req.GroupIndex, now);
                    break;
                default:
                    m_log(string.Format("{0}: FightOperationCmdReq {1} has no answer in the stand-in", m_name, (ProFightOperationType)req.OperationType));
                    break;
            }
            return true;
        }

        /// <summary>
        /// The own ship locks an NPC ship of its solar system: the client's fire control takes the
        /// lock from the ship's LockTarget sync event. Another target is not locked. A police ship
        /// that is not fighting the own ship is an illegal target (the game's
        /// LogicBlockShipCompPVPBase.Islegal4AttackNpc): the lock makes the character a criminal.
        /// </summary>
        private void OnLockTarget(PlayerCharacter character, FlightGalaxy.SolarSystem system, SimSpaceShip simShip, uint targetObjId, DateTime now)
        {
            var npc = Flight.FindNpcShip(system, targetObjId);
            m_log(string.Format("{0}: FightOperationCmdReq LockTarget {1} -> {2}", m_name, targetObjId,
                npc != null ? string.Format("locked npc ship (monster {0}) at {1:F0} m", npc.Monster.ID, (npc.Ship.Location - simShip.Location).magnitude) : "no npc ship"));
            if (npc == null)
            {
                return;
            }
            m_lockedTargetObjId = targetObjId;
            if (m_combatShip != simShip)
            {
                m_combatShip = simShip;
                m_combatShield = simShip.GetConfInfo().ShieldMax;
                m_combatArmor = simShip.GetConfInfo().ArmorMax;
            }
            var events = new ProSynEventList4ObjInfo { ObjectId = simShip.SpaceObjId };
            events.EventList.Add(new ProLBSyncEvent { Type = (int)LBSyncEventType.LockTarget, TargetObjId = targetObjId });
            if (CommonLogicUtil.IsPoliceNpcShipType(npc.Monster) && npc.NextAttackTime == 0)
            {
                ResetJustCrime(character, events, now);
            }
            SendSyncEvents(events);
        }

        /// <summary>
        /// The game's LogicBlockShipCompPVPBase.ResetJustCrime: the character is a criminal until
        /// JustCrimeCountDown seconds from now (an end already later stays). The own ship takes it
        /// from its ResetJustCrime sync event, the character's PVP info from PlayerPVPInfoUpdateNtf.
        /// </summary>
        private void ResetJustCrime(PlayerCharacter character, ProSynEventList4ObjInfo events, DateTime now)
        {
            var endTime = now.AddSeconds(m_store.GetConstant(ConfigableConstId.ConfigableConstId_JustCrimeCountDown));
            if (endTime > character.JustCrimeEndTime)
            {
                character.JustCrimeEndTime = endTime;
            }
            m_log(string.Format("{0}: illegal attack, {1} is a criminal until {2:HH:mm:ss}", m_name, character.Name, character.JustCrimeEndTime));
            events.EventList.Add(new ProLBSyncEvent { Type = (int)LBSyncEventType.ResetJustCrime, PVPFlagEndTime = character.JustCrimeEndTime.Ticks });
            Send(new PlayerPVPInfoUpdateNtf { IsJustCrime = true, JustCrimeEndTime = character.JustCrimeEndTime.Ticks });
        }

        /// <summary>
        /// The own ship fires the weapon of its high slot group at an NPC ship: one wave of the
        /// weapon and the ammo in its clip, as the normal attack's, where the group's CD is over,
        /// the clip holds the wave's rounds and the target is within the weapon's range; else the
        /// client's code is logged and nothing is fired. The rounds leave the clip.
        /// </summary>
        private void OnWeaponUse(PlayerCharacter character, FlightGalaxy.SolarSystem system, SimSpaceShip simShip, int groupIndex, uint targetObjId, DateTime now)
        {
            var ship = character.FindShip(character.CurrShipInstanceId);
            var storeIndex = ship != null ? character.FittedStoreIndex(ship, groupIndex) : -1;
            var ammo = storeIndex >= 0 ? character.SlotAmmo(ship, groupIndex) : null;
            var npc = Flight.FindNpcShip(system, targetObjId);
            var config = m_store.GetCombatConfig(m_log);
            var wave = storeIndex >= 0 ? config.GetWeaponWave(character.StoreItems[storeIndex].ConfigId, ammo != null ? ammo.ConfigId : 0) : null;
            var time = Flight.CurrTime(now);
            uint nextTime;
            m_nextWeaponGroupTimes.TryGetValue(groupIndex, out nextTime);
            var result = storeIndex < 0 ? ErrorCode.ErrCodeShipStaticWeaponEquipGroupEmpty
                : npc == null ? ErrorCode.ErrCodeTargetNotFound
                : ammo == null || wave == null || ammo.Count < wave.UnitCount ? ErrorCode.ErrCodeWeaponLaunchNotEnoughAmmo
                : time < nextTime ? ErrorCode.ErrCodeWeaponEquipLaunchOnGroupCD
                : (npc.Ship.Location - simShip.Location).magnitude > wave.FireRange ? ErrorCode.ErrCodeWeaponEquipLaunchTargetIsOutOfFireRange : 0;
            m_log(string.Format("{0}: FightOperationCmdReq WeaponUse high slot group {1} at {2} -> {3}", m_name, groupIndex, targetObjId, result));
            if (result != 0)
            {
                return;
            }
            if (m_combatShip != simShip)
            {
                m_combatShip = simShip;
                m_combatShield = simShip.GetConfInfo().ShieldMax;
                m_combatArmor = simShip.GetConfInfo().ArmorMax;
            }
            ammo.Count -= wave.UnitCount;
            Fire(wave, LBSyncEventType.RailgunLaunch, groupIndex, simShip, npc.Ship, time, ref nextTime, ref npc.Shield, ref npc.Armor, "npc ship " + npc.Ship.SpaceObjId);
            m_nextWeaponGroupTimes[groupIndex] = nextTime;
            if (npc.Armor <= 0)
            {
                DestroyNpcShip(character, system, npc, config, now);
            }
        }

        /// <summary>
        /// The own ship uses the equipment of its middle slot group: a self buff equipment
        /// (EquipFunctionType_AttachBuf2Self) attaches its SelfBufIdList to the ship for each buf's
        /// LifeTime, where the group's CD (its LaunchCD, at least one second as the game's
        /// LBEquipGroupBase.CalcGroupCD keeps it) is over; the client gets the group's
        /// EquipAttachBufLaunch and the ship's AttachBuf events. Else the client's code is logged.
        /// A space signal scanner's launch then scans (ClientSession.SpaceSignals.cs).
        /// </summary>
        private void OnEquipUse(PlayerCharacter character, SimSpaceShip simShip, ShipEquipSlotType slotType, int groupIndex, DateTime now)
        {
            var ship = character.FindShip(character.CurrShipInstanceId);
            var storeIndex = ship != null && slotType == ShipEquipSlotType.ShipEquipSlotType_Middle ? character.FittedStoreIndex(ship, groupIndex, slotType) : -1;
            var config = m_store.GetCombatConfig(m_log);
            ConfigDataShipEquipInfo equip = null;
            if (storeIndex >= 0)
            {
                config.Equips.TryGetValue(character.StoreItems[storeIndex].ConfigId, out equip);
            }
            var time = Flight.CurrTime(now);
            uint nextTime;
            m_nextEquipGroupTimes.TryGetValue(groupIndex, out nextTime);
            var result = equip == null ? ErrorCode.ErrCodeShipStaticWeaponEquipGroupEmpty
                : equip.FunctionType != EquipFunctionType.EquipFunctionType_AttachBuf2Self ? ErrorCode.ErrCodeShipStaticWeaponEquipSlotTypeWrong
                : time < nextTime ? ErrorCode.ErrCodeWeaponEquipLaunchOnGroupCD : 0;
            m_log(string.Format("{0}: FightOperationCmdReq EquipUse {1} slot group {2} -> {3}", m_name, slotType, groupIndex, result));
            if (result != 0)
            {
                return;
            }
            nextTime = time + Math.Max(1000, (uint)equip.LaunchCD);
            m_nextEquipGroupTimes[groupIndex] = nextTime;
            var process = new ProSpaceProcessEquipAttachBufLaunch { StartTime = time, InstanceId = ++m_lastProcessInstanceId, CostEnergy = (int)equip.LaunchEnergyCost };
            process.BufList.AddRange(equip.SelfBufIdList);
            process.AttachBufTargetObjIdList.Add(simShip.SpaceObjId);
            var events = new ProSynEventList4ObjInfo { ObjectId = simShip.SpaceObjId };
            events.EventList.Add(new ProLBSyncEvent { Type = (int)LBSyncEventType.EquipAttachBufLaunch, EquipSlotType = (int)slotType, WeaponGroupIndex = groupIndex, TargetObjId = simShip.SpaceObjId, GroupCDEndTime = nextTime, EquipAttachBufLaunch = process });
            foreach (var bufId in equip.SelfBufIdList)
            {
                ConfigDataBufInfo buf;
                var lifeTime = config.Bufs.TryGetValue(bufId, out buf) ? buf.LifeTime : 0;
                events.EventList.Add(new ProLBSyncEvent { Type = (int)LBSyncEventType.AttachBuf, AttachBuf = new ProLBSyncEventAttachBuf { BufInfo = new ProBufInfo { ConfigId = bufId, InstanceId = ++m_lastProcessInstanceId, LifeEndTime = time + lifeTime, SrcTargetId = simShip.SpaceObjId } } });
                m_log(string.Format("{0}: equipment {1} of middle slot group {2} attaches buf {3} to own ship {4} for {5} ms", m_name, equip.ID, groupIndex, bufId, simShip.SpaceObjId, lifeTime));
            }
            SendSyncEvents(events);
            ScanSpaceSignals(character, simShip, equip, now);
        }

        private void TickCombat(DateTime now)
        {
            if (m_rebirthTime != DateTime.MinValue && now >= m_rebirthTime)
            {
                m_rebirthTime = DateTime.MinValue;
                var reborn = m_store.GetCharacter(m_account);
                m_log(string.Format("{0}: reborn in station {1}", m_name, reborn.SpaceStationId));
                Send(new SpaceStationEnterNtf { SpaceStationId = reborn.SpaceStationId });
            }
            if (m_dropBoxObjId != 0)
            {
                TickDropBoxPick(now);
            }
            if (m_lockedTargetObjId == 0 || m_flightGalaxy == null)
            {
                return;
            }
            var character = m_store.GetCharacter(m_account);
            var system = character != null && character.IsInSpace && character.SpaceShip == m_combatShip ? Flight.GetSolarSystem(character.SolarSystemId) : null;
            var npc = system != null ? Flight.FindNpcShip(system, m_lockedTargetObjId) : null;
            if (npc == null)
            {
                m_lockedTargetObjId = 0;
                return;
            }
            var time = Flight.CurrTime(now);
            var config = m_store.GetCombatConfig(m_log);
            if (time >= m_nextAttackTime && Fire(config.GetNormalAttackWave(m_combatShip.GetConfInfo()), LBSyncEventType.NormalAttackLaunch, 0, m_combatShip, npc.Ship, time, ref m_nextAttackTime, ref npc.Shield, ref npc.Armor, "npc ship " + npc.Ship.SpaceObjId))
            {
                if (npc.Armor <= 0)
                {
                    DestroyNpcShip(character, system, npc, config, now);
                    return;
                }
                // The NPC ship fires back from the wave after its first hit.
                if (npc.NextAttackTime == 0)
                {
                    npc.NextAttackTime = m_nextAttackTime;
                }
            }
            if (npc.NextAttackTime != 0 && time >= npc.NextAttackTime && m_combatArmor > 0)
            {
                Fire(config.GetNormalAttackWave(npc.Ship.GetConfInfo()), LBSyncEventType.NormalAttackLaunch, 0, npc.Ship, m_combatShip, time, ref npc.NextAttackTime, ref m_combatShield, ref m_combatArmor, "own ship");
                if (m_combatArmor <= 0)
                {
                    // The own ship is destroyed: it leaves the system, the fight ends and the
                    // character waits for its rebirth out of space.
                    m_log(string.Format("{0}: own ship {1} destroyed by npc ship {2}", m_name, m_combatShip.SpaceObjId, npc.Ship.SpaceObjId));
                    AddKillRecord(character, m_combatShip, npc, true, now);
                    // The hangar ship it was stays in its hangar, destroyed by an NPC ship, until it
                    // is salvaged (ClientSession.Hangar.cs); the cargo it picked up is lost with it.
                    var lost = character.FindShip(character.CurrShipInstanceId);
                    lost.DestroyState = ShipDestroyState.PVEDestroy;
                    character.LosePickedCargo(lost, m_pickedCargo);
                    m_log(string.Format("{0}: the cargo ship {1} picked up ({2} slots) is lost with it, {3} item store slots left", m_name, lost.InstanceId, m_pickedCargo.Count, character.StoreItems.Count));
                    m_pickedCargo.Clear();
                    lost.Version++;
                    Send(new ShipDestroyStateSyncNtf { ShipInstanceId = lost.InstanceId, ShipDestroyState = (int)lost.DestroyState });
                    Flight.RemoveShip(system, m_combatShip);
                    npc.NextAttackTime = 0;
                    m_lockedTargetObjId = 0;
                    m_combatShip = null;
                    character.IsInSpace = false;
                    character.SpaceShip = null;
                    Send(new HangarShipDetailInfoUpdateNtf { HangarInfo = character.BuildHangarNtf(lost).HangarInfo });
                    m_rebirthTime = now + RebirthDelay;
                }
            }
        }

        /// <summary>
        /// A destroyed NPC ship leaves the system and drops its box; the fight at it ends.
        /// </summary>
        private void DestroyNpcShip(PlayerCharacter character, FlightGalaxy.SolarSystem system, FlightGalaxy.NpcShip npc, CombatConfig config, DateTime now)
        {
            Flight.RemoveNpcShip(system, npc);
            if (m_lockedTargetObjId == npc.Ship.SpaceObjId)
            {
                m_lockedTargetObjId = 0;
            }
            var leave = new SpaceObjectSyncNtf();
            leave.LeaveList.Add(npc.Ship.SpaceObjId);
            m_log(string.Format("{0}: npc ship {1} (monster {2}) destroyed", m_name, npc.Ship.SpaceObjId, npc.Monster.ID));
            AddKillRecord(character, m_combatShip, npc, false, now);
            DropBox(system, npc, config, leave);
            Send(leave);
        }

        /// <summary>
        /// One wave of the shooter's weapon (its normal attack, or a high slot group's launch) at
        /// the target where the target is in its range:
        /// the units hit the shield, or the armour once the shield is gone (as the client's ships
        /// take hits); the shooter's launch, the target's hits and its ShieldBroken and Dead flags
        /// go to the client. False where nothing is fired.
        /// </summary>
        private bool Fire(CombatConfig.NormalAttackWave wave, LBSyncEventType launchType, int groupIndex, SimSpaceShip shooter, SimSpaceShip target, uint time, ref uint nextAttackTime, ref float shield, ref float armor, string targetName)
        {
            var distance = (target.Location - shooter.Location).magnitude;
            if (wave == null || distance > wave.FireRange)
            {
                if (wave != null && nextAttackTime <= time)
                {
                    m_log(string.Format("{0}: normal attack of object {1} at {2}: out of range ({3:F0} m > {4:F0} m)", m_name, shooter.SpaceObjId, targetName, distance, wave.FireRange));
                }
                nextAttackTime = time + (wave != null ? wave.GroupCD : 1000);
                return false;
            }
            nextAttackTime = time + wave.GroupCD;
            var process = new ProSpaceProcessBulletGunLaunch { StartTime = time, InstanceId = ++m_lastProcessInstanceId, CostEnergy = (int)wave.Weapon.LaunchCostEnergy };
            var launch = new ProSynEventList4ObjInfo { ObjectId = shooter.SpaceObjId };
            launch.EventList.Add(new ProLBSyncEvent { Type = (int)launchType, WeaponGroupIndex = groupIndex, TargetObjId = target.SpaceObjId, BulletGunLaunchProcess = process, GroupCDEndTime = nextAttackTime });
            var hits = new ProSynEventList4ObjInfo { ObjectId = target.SpaceObjId };
            var shieldBefore = shield;
            for (var i = 0; i < wave.UnitCount; i++)
            {
                var unit = new LBProcessSingleUnitLaunchInfo { Index = (ushort)i };
                unit.SetHit(true);
                process.BulletList.Add(new ProLBProcessSingleUnitLaunchInfo { UnitIndex = unit.Index, Flag = unit.Flag });
                var onShield = shield > 0;
                if (onShield)
                {
                    shield = Math.Max(0, shield - wave.UnitDamage);
                }
                else
                {
                    armor = Math.Max(0, armor - wave.UnitDamage);
                }
                hits.OnHitList.Add(new ProLBSyncEventOnHitInfo { SrcObjId = shooter.SpaceObjId, Damage = wave.UnitDamage, Flag = (int)(SyncEventOnHitFlag.isHit | (onShield ? SyncEventOnHitFlag.isOnShield : SyncEventOnHitFlag.isOnArmor)) });
            }
            hits.EventFlag = (uint)((shieldBefore > 0 && shield <= 0 ? SyncEventFlag.ShieldBroken : SyncEventFlag.None) | (armor <= 0 ? SyncEventFlag.Dead : SyncEventFlag.None));
            m_log(string.Format("{0}: {1} of object {2} at {3} ({4:F0} m): {5} x {6:F0} damage, shield {7:F0}, armor {8:F0}{9}", m_name,
                launchType == LBSyncEventType.NormalAttackLaunch ? "normal attack" : launchType + " of high slot group " + groupIndex, shooter.SpaceObjId, targetName, distance,
                wave.UnitCount, wave.UnitDamage, shield, armor, hits.EventFlag != 0 ? ", " + (SyncEventFlag)hits.EventFlag : ""));
            SendSyncEvents(launch, hits);
            return true;
        }

        /// <summary>
        /// The destroyed NPC ship's box, where its monster's drop row holds items: it enters the
        /// view where the ship was, with the items it holds for this player.
        /// </summary>
        private void DropBox(FlightGalaxy.SolarSystem system, FlightGalaxy.NpcShip npc, CombatConfig config, SpaceObjectSyncNtf sync)
        {
            var dropId = config.GetLevelDropId(npc.Monster, 0);
            var drop = dropId != 0 ? StationRows.GetItemDrop(dropId) : null;
            if (drop == null || drop.UIShowItemList.Count == 0 || m_dropBoxObjId != 0)
            {
                return;
            }
            m_dropBoxObjId = system.NextObjId();
            m_dropBoxItems = drop;
            m_dropBoxPickEndTime = 0;
            var location = npc.Ship.Location;
            var view = new ProDropBoxViewInfo
            {
                SrcTargetName = npc.Monster.NameStrKey,
                SrcNpcMonsterConfId = npc.Monster.ID,
                Location = new ProVectorDouble { X = location.x, Y = location.y, Z = location.z },
                Rotation = new ProVectorDouble(),
            };
            foreach (var item in drop.UIShowItemList)
            {
                view.DropItemList.Add(new ProSimpleItemInfoWithCount { ItemType = (int)item.type, ConfigId = item.configId, IsBind = item.itemIsBind != 0, Count = 1 });
            }
            sync.EnterList.Add(new ProSpaceObjectEnterInfo { ObjectId = m_dropBoxObjId, SpaceObjectType = (int)SpaceObjectType.SpaceObjectType_DropBox, DropBoxViewInfo = view });
            m_log(string.Format("{0}: drop box {1} of npc ship {2} (drop {3}): {4}", m_name, m_dropBoxObjId, npc.Ship.SpaceObjId, dropId,
                string.Join(", ", drop.UIShowItemList.ConvertAll(item => item.type + " " + item.configId))));
        }

        /// <summary>
        /// The own ship picks the box up: the pick starts at once, and when its time is over the
        /// items go into the ship's cargo and the box leaves the view.
        /// </summary>
        private void TickDropBoxPick(DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            var ship = character != null && character.IsInSpace ? character.FindShip(character.CurrShipInstanceId) : null;
            if (ship == null || m_combatShip == null)
            {
                m_dropBoxObjId = 0;
                return;
            }
            var time = Flight.CurrTime(now);
            var pick = new ProSynEventList4ObjInfo { ObjectId = m_combatShip.SpaceObjId };
            if (m_dropBoxPickEndTime == 0)
            {
                m_dropBoxPickEndTime = time + DropBoxPickTime;
                pick.EventList.Add(new ProLBSyncEvent { Type = (int)LBSyncEventType.DropBoxPickStart, TargetObjId = m_dropBoxObjId, DropBoxPickEndTime = m_dropBoxPickEndTime });
                m_log(string.Format("{0}: own ship {1} picks drop box {2}", m_name, m_combatShip.SpaceObjId, m_dropBoxObjId));
                SendSyncEvents(pick);
                return;
            }
            if (time < m_dropBoxPickEndTime)
            {
                return;
            }
            var end = new ProLBSyncEvent { Type = (int)LBSyncEventType.DropBoxPickEnd, TargetObjId = m_dropBoxObjId };
            foreach (var item in m_dropBoxItems.UIShowItemList)
            {
                var src = new PlayerCharacter.StoreItem { ItemType = (int)item.type, ConfigId = item.configId, IsBind = item.itemIsBind != 0, Count = 1 };
                var cargo = character.LoadShipStore(ship, src, 1);
                if (cargo.Count == 1)
                {
                    m_pickedCargo.Add(cargo.Index);
                }
                end.DropBoxPickItems.Add(new ProShipStoreItemInfo { StoreIndex = cargo.Index, ItemInfo = new ProItemInfo { ItemType = src.ItemType, ConfigId = src.ConfigId, Count = 1, IsBind = src.IsBind } });
            }
            pick.EventList.Add(end);
            SendSyncEvents(pick);
            var leave = new SpaceObjectSyncNtf();
            leave.LeaveList.Add(m_dropBoxObjId);
            Send(leave);
            m_log(string.Format("{0}: drop box {1} picked: {2} items into the ship's cargo", m_name, m_dropBoxObjId, end.DropBoxPickItems.Count));
            m_dropBoxObjId = 0;
        }

        /// <summary>
        /// The own ship docks: the cargo its picks made, which the client held in the ship in space
        /// alone, goes to the current ship's hold in the hangars (ShipStoreItemInfoSyncNtf) and the
        /// item store slots behind it (StoreItemUpdateNtf), so the unload at the base finds it.
        /// </summary>
        private void SendPickedCargo(PlayerCharacter character, PlayerCharacter.HangarShip ship)
        {
            var sync = new ShipStoreItemInfoSyncNtf();
            var updates = new System.Collections.Generic.List<ProStoreItemUpdateInfo>();
            foreach (var index in m_pickedCargo)
            {
                if (character.ShipStore(ship).Contains(index))
                {
                    var cargo = character.StoreItems[index];
                    sync.ShipItemUpdateList.Add(new ProShipStoreItemUpdateInfo { ShipItem = new ProShipStoreItemInfo { StoreIndex = index, ItemInfo = cargo.ToProto().ItemInfo } });
                    updates.Add(new ProStoreItemUpdateInfo { Item = cargo.ToProto() });
                }
            }
            m_pickedCargo.Clear();
            if (updates.Count > 0)
            {
                Send(sync);
                SendItemUpdates(updates);
            }
        }

        private void SendSyncEvents(params ProSynEventList4ObjInfo[] events)
        {
            var ntf = new SpaceObjectSyncEventNtf { SolarSystemTime = Flight.CurrTime(DateTime.Now) };
            ntf.SyncEventList.AddRange(events);
            Send(ntf);
        }

        private void SendNpcShipsInView(FlightGalaxy.SolarSystem system)
        {
            var sync = new SpaceObjectSyncNtf();
            foreach (var npc in Flight.GetNpcShips(system, m_store.GetCombatConfig(m_log), m_log))
            {
                sync.EnterList.Add(FlightGalaxy.NpcShipEnterInfo(npc));
                var location = npc.Ship.Location;
                m_log(string.Format("{0}: npc ship {1} (monster {2}) in view at ({3:F0}, {4:F0}, {5:F0})", m_name, npc.Ship.SpaceObjId, npc.Monster.ID, location.x, location.y, location.z));
            }
            if (sync.EnterList.Count > 0)
            {
                Send(sync);
            }
        }
    }
}

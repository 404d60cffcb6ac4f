// Stand-in for the game server: combat in space (the NPC ships a ship sees, the fight commands).
using System;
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
    ///   then, each tick, the locked target's fight (TickCombat): the own ship's normal attack fires
    ///       a wave at it each group CD while it is in the weapon's range (the ship's NormalAttackLaunch
    ///       and the target's hits, ShieldBroken and Dead in one SpaceObjectSyncEventNtf), and the
    ///       NPC ship, once hit, fires back at the own ship the same way; a destroyed NPC ship
    ///       leaves the system (SpaceObjectSyncNtf LeaveList); a destroyed own ship leaves the
    ///       system too, and after RebirthDelay the character is reborn in the station it left
    ///       (SpaceStationEnterNtf)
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
        // When a character whose ship was destroyed is reborn in its station (DateTime.MinValue for none).
        private DateTime m_rebirthTime = DateTime.MinValue;
        private static readonly TimeSpan RebirthDelay = TimeSpan.FromSeconds(2);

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
                    OnLockTarget(system, simShip, req.TargetObjId);
                    break;
                default:
                    m_log(string.Format("{0}: FightOperationCmdReq {1} has no answer in the stand-in", m_name, (ProFightOperationType)req.OperationType));
                    break;
            }
            return true;
        }

        /// <summary>
        /// The own ship locks an NPC ship of its solar system: the client's fire control takes the
        /// lock from the ship's LockTarget sync event. Another target is not locked.
        /// </summary>
        private void OnLockTarget(FlightGalaxy.SolarSystem system, SimSpaceShip simShip, uint targetObjId)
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
            SendSyncEvents(events);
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
            if (time >= m_nextAttackTime && Fire(config, m_combatShip, npc.Ship, time, ref m_nextAttackTime, ref npc.Shield, ref npc.Armor, "npc ship " + npc.Ship.SpaceObjId))
            {
                if (npc.Armor <= 0)
                {
                    Flight.RemoveNpcShip(system, npc);
                    m_lockedTargetObjId = 0;
                    var leave = new SpaceObjectSyncNtf();
                    leave.LeaveList.Add(npc.Ship.SpaceObjId);
                    Send(leave);
                    m_log(string.Format("{0}: npc ship {1} (monster {2}) destroyed", m_name, npc.Ship.SpaceObjId, npc.Monster.ID));
                    AddKillRecord(character, m_combatShip, npc, false, now);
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
                Fire(config, npc.Ship, m_combatShip, time, ref npc.NextAttackTime, ref m_combatShield, ref m_combatArmor, "own ship");
                if (m_combatArmor <= 0)
                {
                    // The own ship is destroyed: it leaves the system, the fight ends and the
                    // character waits for its rebirth out of space.
                    m_log(string.Format("{0}: own ship {1} destroyed by npc ship {2}", m_name, m_combatShip.SpaceObjId, npc.Ship.SpaceObjId));
                    AddKillRecord(character, m_combatShip, npc, true, now);
                    Flight.RemoveShip(system, m_combatShip);
                    npc.NextAttackTime = 0;
                    m_lockedTargetObjId = 0;
                    m_combatShip = null;
                    character.IsInSpace = false;
                    character.SpaceShip = null;
                    m_rebirthTime = now + RebirthDelay;
                }
            }
        }

        /// <summary>
        /// One normal attack wave of the shooter at the target where the target is in its range:
        /// the units hit the shield, or the armour once the shield is gone (as the client's ships
        /// take hits); the shooter's launch, the target's hits and its ShieldBroken and Dead flags
        /// go to the client. False where nothing is fired.
        /// </summary>
        private bool Fire(CombatConfig config, SimSpaceShip shooter, SimSpaceShip target, uint time, ref uint nextAttackTime, ref float shield, ref float armor, string targetName)
        {
            var wave = config.GetNormalAttackWave(shooter.GetConfInfo());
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
            launch.EventList.Add(new ProLBSyncEvent { Type = (int)LBSyncEventType.NormalAttackLaunch, TargetObjId = target.SpaceObjId, BulletGunLaunchProcess = process, GroupCDEndTime = nextAttackTime });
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
            m_log(string.Format("{0}: normal attack of object {1} at {2} ({3:F0} m): {4} x {5:F0} damage, shield {6:F0}, armor {7:F0}{8}", m_name, shooter.SpaceObjId, targetName, distance,
                wave.UnitCount, wave.UnitDamage, shield, armor, hits.EventFlag != 0 ? ", " + (SyncEventFlag)hits.EventFlag : ""));
            SendSyncEvents(launch, hits);
            return true;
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

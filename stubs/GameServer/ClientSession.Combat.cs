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
    /// </summary>
    public partial class ClientSession
    {
        // The NPC ship the own ship has locked (0 for none).
        private uint m_lockedTargetObjId;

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
            var events = new ProSynEventList4ObjInfo { ObjectId = simShip.SpaceObjId };
            events.EventList.Add(new ProLBSyncEvent { Type = (int)LBSyncEventType.LockTarget, TargetObjId = targetObjId });
            SendSyncEvents(events);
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

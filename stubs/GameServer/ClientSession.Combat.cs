// Stand-in for the game server: combat in space (the NPC ships a ship sees).
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   on entering space: SpaceObjectSyncNtf with the solar system's NPC ships (FlightGalaxy.GetNpcShips)
    /// </summary>
    public partial class ClientSession
    {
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

// Stand-in for the game server: the NPC ships of the solar systems, in the game's own simulation.
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.SimSolarSystemNs;

namespace GameServer
{
    public partial class FlightGalaxy
    {
        // Where a solar system's NPC ships wait: on the way of a ship leaving its station, the
        // first this far from it, the others this far apart beyond.
        public const double NpcShipNearDistance = 7000;
        public const double NpcShipDistance = 9000;

        /// <summary>
        /// An NPC ship in space: its monster row, its ship in the simulation and its shield and
        /// armour left.
        /// </summary>
        public class NpcShip
        {
            public ConfigDataNpcMonsterInfo Monster;
            public SimSpaceShip Ship;
            public float Shield;
            public float Armor;
            // The galaxy time of its next normal attack wave.
            public uint NextAttackTime;
            // The wormhole gate scene it keeps (its teleport interaction); null for a fighting ship.
            public ProGlobalSceneInfo WormholeGateScene;
        }

        private readonly Dictionary<int, List<NpcShip>> m_npcShips = new Dictionary<int, List<NpcShip>>();

        /// <summary>
        /// The NPC ships of a solar system: at its first call one ship a monster row (its NPC
        /// ship's template for level 0) is put beside the system's first station; none where
        /// the system has no station.
        /// </summary>
        public List<NpcShip> GetNpcShips(SolarSystem system, CombatConfig config, Action<string> log)
        {
            List<NpcShip> ships;
            if (m_npcShips.TryGetValue(system.Info.Id, out ships))
            {
                return ships;
            }
            ships = new List<NpcShip>();
            m_npcShips[system.Info.Id] = ships;
            if (system.Info.SpaceStations == null || system.Info.SpaceStations.Count == 0)
            {
                return ships;
            }
            var station = system.Info.SpaceStations[0];
            // The building rows (a wormhole gate's keeper) stand in their scenes, not beside the station.
            foreach (var monster in config.Monsters.FindAll(m => m.NpcShipFunctionType != NpcShipFunctionType.NpcShipFunctionType_FakeBuilding))
            {
                // The NPC ships hold their place: no move of theirs is synced to the ships that see them.
                AddNpcShip(system, config, monster, new Dest.Math.Vector3D(station.LocationX, station.LocationY, station.LocationZ + NpcShipNearDistance + NpcShipDistance * ships.Count), ships, log);
            }
            AddWormholeGateKeepers(system, config, ships, log);
            return ships;
        }

        private NpcShip AddNpcShip(SolarSystem system, CombatConfig config, ConfigDataNpcMonsterInfo monster, Dest.Math.Vector3D location, List<NpcShip> ships, Action<string> log)
        {
            ConfigDataSpaceShipInfo info;
            int shipConfId = config.GetShipConfId(monster, 0);
            if (!m_shipInfos.TryGetValue(shipConfId, out info))
            {
                log(string.Format("npc monster {0}: no ship for level 0", monster.ID));
                return null;
            }
            var ship = new SimSpaceShip(system.NextObjId(), info, Find(m_ship3DInfos, shipConfId),
                new SimSpaceShipInstanceInfo(location, Dest.Math.Quaternion.identity), new ShipPoseRequest { m_type = ShipPoseRequest.ReqType.None },
                new ShipEvents(line => log(string.Format("npc {0}: {1}", monster.ID, line)), () => { }, () => { }), system.Sim, new ShipMovementParams(info));
            if (!system.Sim.AddSpaceObject(ship))
            {
                return null;
            }
            var npc = new NpcShip { Monster = monster, Ship = ship, Shield = monster.InitShield, Armor = monster.InitArmor };
            ships.Add(npc);
            return npc;
        }

        /// <summary>
        /// The NPC ship of this object id in the solar system; null for none.
        /// </summary>
        public NpcShip FindNpcShip(SolarSystem system, uint objId)
        {
            List<NpcShip> ships;
            return m_npcShips.TryGetValue(system.Info.Id, out ships) ? ships.Find(npc => npc.Ship.SpaceObjId == objId) : null;
        }

        /// <summary>
        /// A destroyed NPC ship leaves the solar system.
        /// </summary>
        public void RemoveNpcShip(SolarSystem system, NpcShip npc)
        {
            m_npcShips[system.Info.Id].Remove(npc);
            system.Sim.RemoveSpaceObject(npc.Ship);
        }

        /// <summary>
        /// What a ship sees of an NPC ship: its monster, its values and its move state.
        /// </summary>
        public static ProSpaceObjectEnterInfo NpcShipEnterInfo(NpcShip npc)
        {
            return new ProSpaceObjectEnterInfo
            {
                ObjectId = npc.Ship.SpaceObjId,
                SpaceObjectType = (int)SpaceObjectType.SpaceObjectType_NpcShip,
                ShipSnapshot = CommonLogicUtil.Convert2ProShipMoveStateSnapshot((SimSpaceShipStateSnapshot)npc.Ship.TakeSnapShotForViewSync()),
                NpcShipViewInfo = new ProNpcShipViewInfo
                {
                    NpcMonsterConfId = npc.Monster.ID,
                    Armor = npc.Armor,
                    Shield = npc.Shield,
                    Energy = npc.Monster.InitEnergy,
                    StaticBufList = new List<int>(npc.Monster.BufIdForEveryLevel),
                },
            };
        }
    }
}

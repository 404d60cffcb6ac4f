// Stand-in for the game server: the star map's requests on one client connection, and the routes its strikes follow.
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.PathFinding;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.SimSolarSystemNs;

namespace GameServer
{
    /// <summary>
    ///   StarMapGuildOccupyInfoReq -> StarMapGuildOccupyInfoAck: the guild occupancy of one
    ///       starfield. The static part is the guilds holding its solar systems (the GM panel's
    ///       GMGUILDOCCUPY or a won sovereignty battle), their alliances and what each holds; the
    ///       dynamic part (battles) is empty. Each goes only to a client whose version of it
    ///       differs from the server's.
    ///   StarFieldPoolCountInfoReq -> StarFieldPoolCountInfoAck: the quest and delegate mission
    ///       pools of each of the starfield's solar systems (the quest pool brush), as one system's
    ///       are answered (SolarSystemPoolCount; the stand-in takes nothing from them)
    ///   StarFieldInfectInfoReq -> StarFieldInfectInfoAck: the starfield's infected solar systems
    ///       (the infect progress brush): none, as the stand-in runs no infection
    ///   The guild star map's requests are answered in ClientSession.GuildBuilding.cs (the guilds'
    ///       solar systems and buildings) and ClientSession.WarReports.cs (the lost reports).
    ///   SpaceStationLeaveForCelestialReq for a far solar system (DestType SolarSystem) or a row's
    ///       object (ShipNavigationCmdReq's too): the route over the star gates (the game's
    ///       Dijkstra), NavigationInfoNtf, and the ship's auto navigation: in each solar system of
    ///       the route, once its hold out of the station or gate ends, the ship jumps to the gate
    ///       to the next one and goes through; in the last one, to the row's object.
    /// </summary>
    public partial class ClientSession
    {
        public const int StarMapGuildOccupyStaticVersion = 1;
        public const int StarMapGuildOccupyDynamicVersion = 1;
        public const uint StarFieldPoolCountVersion = 1;
        public const uint StarFieldInfectVersion = 1;

        private bool HandleStarMapRequest(object msg)
        {
            switch (msg)
            {
                case StarMapGuildOccupyInfoReq req:
                    OnStarMapGuildOccupyInfoReq(req);
                    return true;
                case StarFieldPoolCountInfoReq req:
                    var pools = new StarFieldPoolCountInfoAck { StarFieldId = req.StarFieldId, DataVersion = StarFieldPoolCountVersion };
                    foreach (var system in Flight.SolarSystems.Where(s => s.StarfieldId == req.StarFieldId))
                    {
                        var count = SolarSystemPoolCount(system.Info.Id);
                        pools.PoolCountInfoList.Add(new ProSolarSystemPoolCountInfo { SolarSystemId = system.Info.Id, QuestPoolCount = count, DelegateMissionPoolCount = count });
                    }
                    m_log(string.Format("{0}: StarFieldPoolCountInfoReq starfield {1} -> {2} solar systems{3}", m_name, req.StarFieldId, pools.PoolCountInfoList.Count,
                        string.Concat(pools.PoolCountInfoList.Select(p => string.Format(", {0}: {1}", p.SolarSystemId, p.QuestPoolCount)))));
                    Send(pools);
                    return true;
                case StarFieldInfectInfoReq req:
                    var infect = new StarFieldInfectInfoAck { StarFieldId = req.StarFieldId, DataVersion = StarFieldInfectVersion };
                    m_log(string.Format("{0}: StarFieldInfectInfoReq starfield {1} -> {2} infected solar systems", m_name, req.StarFieldId, infect.InfectInfoList.Count));
                    Send(infect);
                    return true;
            }
            return false;
        }

        private void OnStarMapGuildOccupyInfoReq(StarMapGuildOccupyInfoReq req)
        {
            ushort staticVersion;
            var staticInfo = m_store.StarMapGuildOccupy(req.StarFieldId, id => Flight.GetSolarSystem(id) != null && Flight.GetSolarSystem(id).StarfieldId == req.StarFieldId, out staticVersion);
            var ack = new StarMapGuildOccupyInfoAck
            {
                StarFieldId = req.StarFieldId,
                CurrStaticVersion = staticVersion,
                CurrDynamicVersion = StarMapGuildOccupyDynamicVersion,
            };
            if (req.CurrStaticVersion != staticVersion)
            {
                ack.StaticInfo = staticInfo;
            }
            if (req.CurrDynamicVersion != StarMapGuildOccupyDynamicVersion)
            {
                ack.DynamicInfo = new ProStarMapGuildOccupyDynamicInfo { StarFieldId = req.StarFieldId, Version = StarMapGuildOccupyDynamicVersion };
            }
            m_log(string.Format("{0}: StarMapGuildOccupyInfoReq starfield {1} -> {2}, {3} occupied solar systems{4}", m_name, req.StarFieldId, ack.Result,
                staticInfo.GuildOccupyInfoList.Sum(g => g.OccupySolarSystemList.Count), ack.StaticInfo != null ? string.Join("", staticInfo.GuildOccupyInfoList.Select(g => string.Format(", guild {0}: {1}", g.GuildId, string.Join(" ", g.OccupySolarSystemList)))) : " (client's version)"));
            Send(ack);
        }

        /// <summary>
        /// The solar systems from one to the other over the star gates, both ends included, as
        /// the game's Dijkstra finds them (one jump a gate); null where no gate leads there.
        /// </summary>
        private List<int> FindRoute(int fromSolarSystemId, int toSolarSystemId)
        {
            var nodes = new Dictionary<int, DJNode>();
            var open = new Queue<int>();
            open.Enqueue(fromSolarSystemId);
            while (open.Count > 0)
            {
                var id = open.Dequeue();
                if (nodes.ContainsKey(id))
                {
                    continue;
                }
                var node = new DJNode(id);
                nodes.Add(id, node);
                var system = Flight.GetSolarSystem(id);
                foreach (var gate in system != null && system.Info.StarGates != null ? system.Info.StarGates : new List<GDBStargateInfo>())
                {
                    node.AddLink(new DJLink(id, gate.DestSolarSystemId, 1));
                    open.Enqueue(gate.DestSolarSystemId);
                }
            }
            DJNode dest;
            if (!nodes.TryGetValue(toSolarSystemId, out dest) || Flight.GetSolarSystem(toSolarSystemId) == null)
            {
                return null;
            }
            var dijkstra = new Dijkstra();
            dijkstra.Initialize(nodes.Values.ToList());
            var path = dijkstra.FindPath(nodes[fromSolarSystemId], dest, null);
            return path != null && path.Count > 1 ? path.Select(n => n.m_id).ToList() : null;
        }

        // The star map rows whose object a route ends with a jump to (NavigateToRouteDest).
        private static readonly NavigationNodeType[] RouteDestObjectTypes =
        {
            NavigationNodeType.SpaceStation, NavigationNodeType.EnterSpaceStation, NavigationNodeType.StarGate, NavigationNodeType.Celestial, NavigationNodeType.WormholeGate,
        };

        /// <summary>
        /// Whether a strike or navigation to a star map row goes by a route (FindRouteTo): to
        /// another solar system, or to a row's object in any solar system, the current one's too.
        /// </summary>
        private static bool IsRouted(int destType, int destSolarSystemId, int fromSolarSystemId)
        {
            return destType == (int)NavigationNodeType.SolarSystem ? destSolarSystemId != fromSolarSystemId : Array.IndexOf(RouteDestObjectTypes, (NavigationNodeType)destType) >= 0;
        }

        // The route over the star gates, or the current solar system alone.
        private List<int> FindRouteTo(int fromSolarSystemId, int toSolarSystemId)
        {
            return fromSolarSystemId == toSolarSystemId ? new List<int> { fromSolarSystemId } : FindRoute(fromSolarSystemId, toSolarSystemId);
        }

        /// <summary>
        /// Where a jump to a solar system's station, star gate, star or planet ends: the station's
        /// and gate's jump distance around them (the game's rules), a star's (at the origin, as
        /// SimStar stands) or planet's radius from its centre, on the side the ship comes from;
        /// null where the system has no such object.
        /// </summary>
        private static Dest.Math.Vector3D? JumpDestLocation(FlightGalaxy.SolarSystem system, NavigationNodeType type, int id, Dest.Math.Vector3D currLocation)
        {
            uint objId;
            if ((type == NavigationNodeType.EnterSpaceStation || type == NavigationNodeType.SpaceStation) && system.StationObjIds.TryGetValue(id, out objId))
            {
                var station = system.Sim.GetObjectById<SimSpaceStation>(objId);
                return station.CalcJumpDestLocation(currLocation, station.TemplateConfInfo);
            }
            if (type == NavigationNodeType.StarGate && system.StarGateObjIds.TryGetValue(id, out objId))
            {
                var gate = system.Sim.GetObjectById<SimStarGate>(objId);
                return gate.CalcJumpDestLocation(currLocation, gate.TemplateInfo);
            }
            var planet = type == NavigationNodeType.Celestial && system.Info.Planets != null ? system.Info.Planets.Find(p => p.Id == id) : null;
            return planet != null ? SimSolarSystem.CalcJumpTargetPos(new Dest.Math.Vector3D(planet.LocationX, planet.LocationY, planet.LocationZ), currLocation, planet.Radius)
                : type == NavigationNodeType.Celestial && system.Info.Star != null && system.Info.Star.Id == id ? SimSolarSystem.CalcJumpTargetPos(Dest.Math.Vector3D.zero, currLocation, system.Info.Star.Radius)
                : null;
        }

        /// <summary>
        /// The ship has left its station for the route's first solar system, or navigates from
        /// space: the client learns the route's ends, and the ship navigates once its hold ends
        /// (TickRoute); at the route's end it goes to the row of that type and id, or the quest's
        /// scene (NavigateToRouteDest).
        /// </summary>
        private void StartRoute(PlayerCharacter character, List<int> route, int destType, int destId, int questInstanceId)
        {
            character.Route = route;
            character.RouteLegSolarSystemId = 0;
            character.RouteDestType = route != null ? (NavigationNodeType)destType : NavigationNodeType.None;
            character.RouteDestId = destId;
            character.RouteDestQuestInstanceId = questInstanceId;
            if (route == null)
            {
                return;
            }
            m_log(string.Format("{0}: route {1}", m_name, string.Join(" -> ", route)));
            if (route.Count > 1)
            {
                Send(new NavigationInfoNtf { StartSolarSystemId = route[0], EndSolarSystemId = route[route.Count - 1] });
            }
        }

        /// <summary>
        /// In each solar system of the route, once the ship's hold out of the station or gate
        /// ends, it jumps to the star gate to the route's next solar system (then flies in and
        /// goes through, as a navigation to a gate does); in the last one the route ends.
        /// </summary>
        private void TickRoute(PlayerCharacter character)
        {
            var route = character != null && character.IsInSpace ? character.Route : null;
            var simShip = route != null ? character.SpaceShip : null;
            if (simShip == null || character.Navigation != null || character.RouteLegSolarSystemId == character.SolarSystemId || simShip.IsHoldMoveState())
            {
                return;
            }
            var at = route.IndexOf(character.SolarSystemId);
            if (at < 0 || at == route.Count - 1)
            {
                m_log(string.Format("{0}: route ends in solar system {1}", m_name, character.SolarSystemId));
                character.Route = null;
                NavigateToRouteDest(character);
                return;
            }
            var system = Flight.GetSolarSystem(character.SolarSystemId);
            var gateInfo = system.Info.StarGates.Find(g => g.DestSolarSystemId == route[at + 1]);
            var gate = system.Sim.GetObjectById<SimStarGate>(system.StarGateObjIds[gateInfo.Id]);
            var cmd = new SimSpaceShip.MoveCmd { m_type = SimSpaceShip.MoveCmd.CmdType.JumpToLocation, m_vectorParam = gate.CalcJumpDestLocation(simShip.Location, gate.TemplateInfo) };
            simShip.SetMoveCmd(cmd);
            var taken = simShip.GetLastMoveCmd().Equals(cmd);
            m_log(string.Format("{0}: route: to star gate {1} of solar system {2} toward {3} -> {4}", m_name, gateInfo.Id, character.SolarSystemId, route[at + 1], taken ? "taken" : "refused"));
            character.RouteLegSolarSystemId = character.SolarSystemId;
            if (taken)
            {
                character.Navigation = new PlayerCharacter.SpaceNavigation { DestSolarSystemId = route[at + 1], DestId = gateInfo.Id, State = PlayerCharacter.SpaceNavigation.Step.Jumping };
                SendMoveStateSync(character);
            }
        }
    }
}

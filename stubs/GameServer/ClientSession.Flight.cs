// Stand-in for the game server: a character's flight in space (leaving a station, moving, star gates, docking).
using System;
using System.Collections.Generic;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.SimSolarSystemNs;

namespace GameServer
{
    /// <summary>
    ///   SpaceStationLeaveForCelestialReq -> SpaceStationLeaveForCelestialAck; on success the
    ///       ship is put out of the station into the solar system's simulation, and the client
    ///       gets SpaceEnterNtf (the ship's values), SpaceSelfEnterNtf (its object and move
    ///       state) and SpaceObjectSyncNtf (the stations and gates it sees)
    ///   ShipMoveCmdReq -> the ship's simulation takes or refuses it; SpaceObjectMoveStateSyncNtf,
    ///       and where a jump starts SpaceObjectSyncEventNtf (the own ship's StartJumping event)
    ///   ShipNavigationCmdReq -> ShipNavigationCmdAck; the ship jumps to the station and docks
    ///       (SpaceStationEnterNtf); to another solar system (the next one's too), or to a star
    ///       map row's object, the star map's route there (NavigationInfoNtf), as a strike's below:
    ///       through each gate's teleport (SolarSystemTeleportPrepareNtf, and on the client's
    ///       SolarSystemTeleportPrepareConfirmReq SolarSystemTeleportStartNtf and the space enter
    ///       of the next solar system)
    ///   SpaceStationLeaveForCelestialReq for a star map row's object of any solar system (a
    ///       station, as a strike back to the base, a star gate, star, planet or the wormhole
    ///       gate): the star map's route there, then at its end the jump to the object (and a
    ///       station's dock); a dock sends the ship's hangar data (with its pilot away from the base)
    ///   StarFieldWormholeGateInfoReq -> StarFieldWormholeGateInfoAck: the starfield's solar
    ///       systems with a wormhole gate, each with the star group the gate leads into
    ///   the space enter also sends the solar system's global scenes (GlobalSceneSyncNtf): a
    ///       wormhole gate scene for each of the galaxy's wormhole gates of the system, and the
    ///       teleport interaction of each gate's keeper (an NPC ship there)
    ///   NavigationStopReq -> NavigationStopAck: the route the ship navigates ends where it is
    ///       (the navigation panel's stop): no next gate is taken, and the leg toward the route's
    ///       gate or station ends (a teleport already prepared goes on)
    ///   NpcShipInteractionReq -> PlayerSceneEnterLeaveNtf (the gate's scene) and
    ///       NpcInteractionTeleportConfirmInfoNtf (a gate keeper in range),
    ///       else the StopNpcInteraction sync event with the error code
    ///   NpcInteractionTeleportConfirmReq -> the scene's leave, SolarSystemTeleportStartNtf and the space enter of
    ///       the wormhole gate's destination
    /// </summary>
    public partial class ClientSession
    {
        private FlightGalaxy m_flightGalaxy;

        private FlightGalaxy Flight
        {
            get
            {
                if (m_flightGalaxy == null)
                {
                    m_flightGalaxy = m_store.GetFlightGalaxy(DateTime.Now, m_log);
                }
                return m_flightGalaxy;
            }
        }

        private void TickFlight(DateTime now)
        {
            if (m_flightGalaxy == null)
            {
                return;
            }
            try
            {
                m_flightGalaxy.Tick(now);
                var character = m_account != null ? m_store.GetCharacter(m_account) : null;
                var nav = character != null ? character.Navigation : null;
                if (nav != null && nav.State == PlayerCharacter.SpaceNavigation.Step.JumpEnded)
                {
                    // Out of the jump the ship flies on into the gate or station.
                    nav.State = PlayerCharacter.SpaceNavigation.Step.Approaching;
                    character.SpaceShip.SetMoveCmd(ApproachCmd(nav));
                    SendMoveStateSync(character);
                }
                else if (nav != null && nav.State == PlayerCharacter.SpaceNavigation.Step.AtTarget)
                {
                    OnNavigationArrived(character);
                }
                TickRoute(character);
            }
            catch (Exception e)
            {
                m_log(string.Format("{0}: flight tick failed: {1}", m_name, e));
            }
        }

        private void OnSpaceStationLeaveForCelestialReq(SpaceStationLeaveForCelestialReq req, DateTime now, string reqName = "SpaceStationLeaveForCelestialReq", Func<int, object> ackOf = null)
        {
            var character = m_store.GetCharacter(m_account);
            var ship = character != null ? character.FindShip(req.ShipInstanceId) : null;
            var system = character != null ? Flight.GetSolarSystem(character.SolarSystemId) : null;
            var ack = new SpaceStationLeaveForCelestialAck();
            uint stationObjId = 0;
            if (ship == null)
            {
                ack.Result = ErrorCode.ErrCodeHangarShipInsIdWrong;
            }
            else if (character.IsInSpace || system == null || !system.StationObjIds.TryGetValue(character.SpaceStationId, out stationObjId))
            {
                ack.Result = ErrorCode.ErrCodeHangarShipStateErr;
            }
            // A far solar system, or a star map row's object of one (a station, star gate, star or
            // planet, the wormhole gate: the star map's route or its row, a strike back to the base,
            // the wormhole box's strike), is the route there (IsRouted), refused where no star gate
            // leads there; a strike naming no solar system (0, a driving exam's) undocks here.
            var routed = ack.Result == ErrorCode.OK && req.DestSolarSystemId != 0 && IsRouted(req.DestType, req.DestSolarSystemId, character.SolarSystemId);
            var route = routed ? FindRouteTo(character.SolarSystemId, req.DestSolarSystemId) : null;
            if (routed && route == null)
            {
                ack.Result = ErrorCode.ErrCodeShipNavigationCheckDestSolarSystemCannotAchive;
            }
            SimSpaceShip simShip = null;
            if (ack.Result == ErrorCode.OK)
            {
                Flight.Tick(now);
                simShip = Flight.AddShip(system, ship.ConfigId, new ShipPoseRequest { m_type = ShipPoseRequest.ReqType.ByLeaveStation, m_objId = stationObjId }, NewShipEvents(character, ship.InstanceId));
                if (simShip == null)
                {
                    ack.Result = ErrorCode.ErrCodeHangarShipStateErr;
                }
            }
            m_log(string.Format("{0}: {4} ship {1} from station {2} -> {3}", m_name, req.ShipInstanceId, character != null ? character.SpaceStationId : 0, ack.Result, reqName));
            Send(ackOf != null ? ackOf(ack.Result) : ack);
            if (ack.Result != ErrorCode.OK)
            {
                return;
            }
            character.IsInSpace = true;
            character.CurrShipInstanceId = ship.InstanceId;
            character.SpaceShip = simShip;
            character.Navigation = null;
            character.SpaceBasicVersion++;
            SendSpaceEnter(character, ship, system, now);
            SendNpcShipsInView(system);
            SendWormholeGateKeeperInteractions(system);
            StartRoute(character, route, req.DestType, req.DestId, 0);
        }

        private bool HandleFlight(object msg, DateTime now)
        {
            switch (msg)
            {
                case SpaceStationLeaveForGuildMemberReq req:
                    var member = m_store.FindCharacter(req.GuildMemberGameUserId);
                    var own = m_store.GetCharacter(m_account);
                    var found = member != null && own != null && own.GuildId != 0 && member.GuildId == own.GuildId && member != own && m_store.FindOnlineSession(req.GuildMemberGameUserId) != null;
                    LeaveStationForMember(found, member, req.ShipInstanceId, ErrorCode.ErrCodeGuildTargetMemberNotFound, "SpaceStationLeaveForGuildMemberReq " + req.GuildMemberGameUserId, now,
                        result => new SpaceStationLeaveForGuildMemberAck { Result = result });
                    return true;
                case SpaceStationLeaveForTeamMemberReq req:
                    member = m_store.FindCharacter(req.TargetGameUserId);
                    own = m_store.GetCharacter(m_account);
                    found = member != null && own != null && own.TeamInstanceId != 0 && member.TeamInstanceId == own.TeamInstanceId && member != own && m_store.FindOnlineSession(req.TargetGameUserId) != null;
                    LeaveStationForMember(found, member, req.ShipInstanceId, ErrorCode.ErrCodeTeamAddMemberDestGameUserIdError, "SpaceStationLeaveForTeamMemberReq " + req.TargetGameUserId, now,
                        result => new SpaceStationLeaveForTeamMemberAck { Result = result });
                    return true;
                case NavigationStopReq _:
                    OnNavigationStopReq(now);
                    return true;
            }
            return false;
        }

        private void OnNavigationStopReq(DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            var route = character != null ? character.Route : null;
            if (route != null)
            {
                character.Route = null;
                character.RouteDestType = NavigationNodeType.None;
                character.RouteDestQuestInstanceId = 0;
                character.SpaceSignalStrike = null;
                // The leg under way toward the route's gate or station ends too: a jump goes on to
                // its end (the ship's simulation takes no command in it) and the ship stays there;
                // a flight after it stops. A teleport already prepared goes on.
                var nav = character.Navigation;
                if (character.IsInSpace && nav != null && nav.State != PlayerCharacter.SpaceNavigation.Step.TeleportPrepared)
                {
                    character.Navigation = null;
                    if (nav.State != PlayerCharacter.SpaceNavigation.Step.Jumping)
                    {
                        Flight.Tick(now);
                        character.SpaceShip.SetMoveCmd(new SimSpaceShip.MoveCmd { m_type = SimSpaceShip.MoveCmd.CmdType.Stop });
                        SendMoveStateSync(character);
                    }
                }
            }
            m_log(string.Format("{0}: NavigationStopReq {1}", m_name, route == null ? "no route"
                : string.Format("route {0} -> stopped in solar system {1}", string.Join(" -> ", route), character.SolarSystemId)));
            Send(new NavigationStopAck());
        }

        // A strike toward a member: to his solar system, as the star map's strike there goes.
        private void LeaveStationForMember(bool found, PlayerCharacter member, ulong shipInstanceId, int notFound, string reqName, DateTime now, Func<int, object> ackOf)
        {
            if (!found)
            {
                m_log(string.Format("{0}: {1} ship {2} -> {3}", m_name, reqName, shipInstanceId, notFound));
                Send(ackOf(notFound));
                return;
            }
            OnSpaceStationLeaveForCelestialReq(new SpaceStationLeaveForCelestialReq { ShipInstanceId = shipInstanceId, DestType = (int)NavigationNodeType.SolarSystem, DestSolarSystemId = member.SolarSystemId },
                now, string.Format("{0} (solar system {1})", reqName, member.SolarSystemId), ackOf);
        }

        /// <summary>
        /// The own ship's move command, run by the ship's simulation (which refuses what its
        /// state does not take, as a move while jumping); the new move state goes to the client.
        /// </summary>
        private void OnShipMoveCmdReq(ShipMoveCmdReq req, DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            var simShip = character != null && character.IsInSpace ? character.SpaceShip : null;
            if (simShip == null || req.MoveCmd == null)
            {
                m_log(string.Format("{0}: ShipMoveCmdReq without a ship in space", m_name));
                return;
            }
            Flight.Tick(now);
            var cmd = new SimSpaceShip.MoveCmd
            {
                m_type = (SimSpaceShip.MoveCmd.CmdType)req.MoveCmd.MoveCmdType,
                m_targetObjId = req.MoveCmd.TargetObjId,
                m_radiusParam = req.MoveCmd.RaduisParam,
                m_vectorParam = req.MoveCmd.VectorParam != null ? req.MoveCmd.VectorParam.Convert2MathLibVector() : Dest.Math.Vector3D.zero,
            };
            simShip.SetMoveCmd(cmd);
            var taken = simShip.GetLastMoveCmd().Equals(cmd);
            var location = simShip.Location;
            m_log(string.Format("{0}: ShipMoveCmdReq {1} target {2} -> {3}, ship at ({4:F0}, {5:F0}, {6:F0})", m_name, cmd.m_type, cmd.m_targetObjId, taken ? "taken" : "refused", location.x, location.y, location.z));
            if (taken)
            {
                character.Navigation = null;
                if (cmd.m_type == SimSpaceShip.MoveCmd.CmdType.MoveToUseStarGate || cmd.m_type == SimSpaceShip.MoveCmd.CmdType.MoveToEnterStation)
                {
                    var gate = Flight.GetSolarSystem(character.SolarSystemId).Info.StarGates.Find(g => g.Id == cmd.m_targetObjId);
                    character.Navigation = new PlayerCharacter.SpaceNavigation
                    {
                        IsStation = gate == null,
                        DestId = (int)cmd.m_targetObjId,
                        DestSolarSystemId = gate != null ? gate.DestSolarSystemId : character.SolarSystemId,
                        State = PlayerCharacter.SpaceNavigation.Step.Approaching,
                    };
                }
                SendMoveStateSync(character);
            }
        }

        private FlightGalaxy.ShipEvents NewShipEvents(PlayerCharacter character, ulong shipInstanceId)
        {
            return new FlightGalaxy.ShipEvents(line => m_log(string.Format("{0}: ship {1}: {2}", m_name, shipInstanceId, line)), () => SendMoveStateSync(character), () => StartJumping(character),
                cmdType =>
                {
                    var nav = character.Navigation;
                    if (nav != null && cmdType == SimSpaceShip.MoveCmd.CmdType.JumpToLocation && nav.State == PlayerCharacter.SpaceNavigation.Step.Jumping)
                    {
                        nav.State = PlayerCharacter.SpaceNavigation.Step.JumpEnded;
                    }
                    else if (nav != null && cmdType == ApproachCmd(nav).m_type && nav.State == PlayerCharacter.SpaceNavigation.Step.Approaching)
                    {
                        nav.State = PlayerCharacter.SpaceNavigation.Step.AtTarget;
                    }
                });
        }

        /// <summary>
        /// The ship is turned for its jump: the client's own ship, which waits in its jump
        /// preparation, is told to jump (the StartJumping sync event), then the server's jumps.
        /// </summary>
        private void StartJumping(PlayerCharacter character)
        {
            var events = new ProSynEventList4ObjInfo { ObjectId = character.SpaceShip.SpaceObjId };
            events.EventList.Add(new ProLBSyncEvent { Type = (int)LBSyncEventType.StartJumping, StartJumpingEvent = new ProLBSyncEventStartJumping { IsJumpingDisturbed = false } });
            SendSyncEvents(events);
            character.SpaceShip.ContinueJumping();
        }

        /// <summary>
        /// The ship's navigation to a station of this solar system (EnterSpaceStation): it jumps
        /// to the station's distance around it (as the client jumps to it), then flies on into it
        /// (MoveToEnterStation); OnNavigationArrived goes on from there. Another solar system
        /// (DestType SolarSystem, the next one's too), or a star map row's object (a station, star
        /// gate, star, planet, the wormhole gate), is the star map's route there, as a strike's
        /// (StartRoute): through a gate the ship jumps to, flies into (MoveToUseStarGate). A
        /// space signal (the star map's Jump) or a quest's scene (the quest list's Strike) goes as
        /// the strike from the station there goes, after the route from another solar system:
        /// the jump to the signal and its scene (TickSpaceSignalStrike), the quest's scene entered.
        /// </summary>
        private void OnShipNavigationCmdReq(ShipNavigationCmdReq req, DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            var simShip = character != null && character.IsInSpace ? character.SpaceShip : null;
            var system = simShip != null ? Flight.GetSolarSystem(character.SolarSystemId) : null;
            var ack = new ShipNavigationCmdAck();
            var nav = new PlayerCharacter.SpaceNavigation { DestSolarSystemId = req.DestSolarSystemId, DestId = req.DestId };
            Dest.Math.Vector3D jumpDest = Dest.Math.Vector3D.zero;
            uint stationObjId;
            List<int> route = null;
            ProSignalInfo signal = null;
            ProQuestProcessingInfo quest = null;
            ConfigDataQuestInfo questConf = null;
            var toScene = req.DestType == (int)NavigationNodeType.SpaceSignal || req.DestType == (int)NavigationNodeType.QuestScene;
            if (system == null)
            {
                ack.Result = ErrorCode.ErrCodeNpcInteractionNotInSpaceError;
            }
            else if (toScene)
            {
                var sceneSolarSystemId = req.DestType == (int)NavigationNodeType.QuestScene ? FindQuestScene(character, req.QuestInstanceId, out quest, out questConf) : req.DestSolarSystemId;
                ack.Result = req.DestType == (int)NavigationNodeType.SpaceSignal ? FindSpaceSignal(character, req.TargetInstanceId, req.DestSolarSystemId, now, out signal)
                    : questConf == null ? ErrorCode.ErrCodeShipNavigationCheckQuestError
                    : questConf.QuestSceneId == 0 ? ErrorCode.ErrCodeShipNavigationCheckQuestSceneError : ErrorCode.OK;
                route = ack.Result == ErrorCode.OK && sceneSolarSystemId != character.SolarSystemId ? FindRoute(character.SolarSystemId, sceneSolarSystemId) : null;
                if (ack.Result == ErrorCode.OK && sceneSolarSystemId != character.SolarSystemId && route == null)
                {
                    ack.Result = ErrorCode.ErrCodeShipNavigationCheckDestSolarSystemCannotAchive;
                }
            }
            else if (req.DestType == (int)NavigationNodeType.EnterSpaceStation && req.DestSolarSystemId == character.SolarSystemId && system.StationObjIds.TryGetValue(req.DestId, out stationObjId))
            {
                nav.IsStation = true;
                var station = system.Sim.GetObjectById<SimSpaceStation>(stationObjId);
                jumpDest = station.CalcJumpDestLocation(simShip.Location, station.TemplateConfInfo);
            }
            else if (!IsRouted(req.DestType, req.DestSolarSystemId, character.SolarSystemId) || (route = FindRouteTo(character.SolarSystemId, req.DestSolarSystemId)) == null)
            {
                // Another solar system, or a star map row's object chosen in space, is the star map's route there.
                ack.Result = ErrorCode.ErrCodeShipNavigationCheckDestSolarSystemCannotAchive;
            }
            if (ack.Result == ErrorCode.OK && route == null && !toScene)
            {
                Flight.Tick(now);
                var cmd = new SimSpaceShip.MoveCmd { m_type = SimSpaceShip.MoveCmd.CmdType.JumpToLocation, m_vectorParam = jumpDest };
                simShip.SetMoveCmd(cmd);
                if (!simShip.GetLastMoveCmd().Equals(cmd))
                {
                    ack.Result = ErrorCode.ErrCodeShipMoveErrorInJumping;
                }
            }
            m_log(string.Format("{0}: ShipNavigationCmdReq {1} solar system {2} id {3} -> {4}", m_name, (NavigationNodeType)req.DestType, req.DestSolarSystemId, nav.DestId, ack.Result));
            Send(ack);
            if (ack.Result == ErrorCode.OK)
            {
                character.SpaceSignalStrike = signal;
                m_spaceSignalStrikeJumped = false;
            }
            if (ack.Result == ErrorCode.OK && route != null)
            {
                character.Navigation = null;
                StartRoute(character, route, req.DestType, req.DestId, quest != null ? quest.InstanceId : 0);
            }
            else if (ack.Result == ErrorCode.OK && toScene)
            {
                character.Navigation = null;
                if (quest != null)
                {
                    EnterQuestScene(quest, questConf, system);
                }
            }
            else if (ack.Result == ErrorCode.OK)
            {
                character.Navigation = nav;
                SendMoveStateSync(character);
            }
        }

        /// <summary>
        /// A route to a star map row's object ends in the object's solar system: the ship jumps to
        /// the station (and docks there, as ShipNavigationCmdReq's navigation does), the star gate,
        /// star or planet, or up to the wormhole gate. A route to a quest's scene ends in the scene.
        /// </summary>
        private void NavigateToRouteDest(PlayerCharacter character)
        {
            var type = character.RouteDestType;
            character.RouteDestType = NavigationNodeType.None;
            var questInstanceId = character.RouteDestQuestInstanceId;
            character.RouteDestQuestInstanceId = 0;
            var system = Flight.GetSolarSystem(character.SolarSystemId);
            ProQuestProcessingInfo quest;
            ConfigDataQuestInfo conf;
            if (questInstanceId != 0 && FindQuestScene(character, questInstanceId, out quest, out conf) == character.SolarSystemId && conf != null)
            {
                EnterQuestScene(quest, conf, system);
                return;
            }
            if (type == NavigationNodeType.WormholeGate)
            {
                JumpToRouteDestWormholeGate(character, system);
                return;
            }
            var simShip = character.SpaceShip;
            var isStation = type == NavigationNodeType.EnterSpaceStation || type == NavigationNodeType.SpaceStation;
            var dest = JumpDestLocation(system, type, character.RouteDestId, simShip.Location);
            if (dest == null)
            {
                return;
            }
            var cmd = new SimSpaceShip.MoveCmd { m_type = SimSpaceShip.MoveCmd.CmdType.JumpToLocation, m_vectorParam = dest.Value };
            simShip.SetMoveCmd(cmd);
            var taken = simShip.GetLastMoveCmd().Equals(cmd);
            m_log(string.Format("{0}: route: to {1} {2} of solar system {3} -> {4}", m_name, isStation ? "station" : type == NavigationNodeType.StarGate ? "star gate" : "celestial",
                character.RouteDestId, character.SolarSystemId, taken ? "taken" : "refused"));
            if (taken)
            {
                character.Navigation = isStation ? new PlayerCharacter.SpaceNavigation { IsStation = true, DestId = character.RouteDestId, DestSolarSystemId = character.SolarSystemId, State = PlayerCharacter.SpaceNavigation.Step.Jumping } : null;
                SendMoveStateSync(character);
            }
        }

        /// <summary>
        /// A route to a wormhole gate ends in the gate's solar system: the ship jumps up to the
        /// gate's scene, within its keeper's interaction range, short of it on the side it comes from.
        /// </summary>
        private void JumpToRouteDestWormholeGate(PlayerCharacter character, FlightGalaxy.SolarSystem system)
        {
            var scene = system.GlobalScenes.Find(g => g.HasWormholeGate);
            var simShip = character.SpaceShip;
            if (scene == null)
            {
                m_log(string.Format("{0}: route: solar system {1} has no wormhole gate", m_name, character.SolarSystemId));
                return;
            }
            var cmd = new SimSpaceShip.MoveCmd
            {
                m_type = SimSpaceShip.MoveCmd.CmdType.JumpToLocation,
                m_vectorParam = SimSolarSystem.CalcJumpTargetPos(new Dest.Math.Vector3D(scene.Location.X, scene.Location.Y, scene.Location.Z), simShip.Location, WormholeGateInteractionRange / 2),
            };
            simShip.SetMoveCmd(cmd);
            var taken = simShip.GetLastMoveCmd().Equals(cmd);
            m_log(string.Format("{0}: route: to the wormhole gate (scene {1}) of solar system {2} -> {3}", m_name, scene.SceneInstanceId, character.SolarSystemId, taken ? "taken" : "refused"));
            if (taken)
            {
                SendMoveStateSync(character);
            }
        }

        private static SimSpaceShip.MoveCmd ApproachCmd(PlayerCharacter.SpaceNavigation nav)
        {
            return new SimSpaceShip.MoveCmd
            {
                m_type = nav.IsStation ? SimSpaceShip.MoveCmd.CmdType.MoveToEnterStation : SimSpaceShip.MoveCmd.CmdType.MoveToUseStarGate,
                m_targetObjId = (uint)nav.DestId,
            };
        }

        /// <summary>
        /// The ship is at its navigation's target: at a star gate the teleport is prepared (the
        /// client confirms it), at a station the ship leaves space and docks.
        /// </summary>
        private void OnNavigationArrived(PlayerCharacter character)
        {
            var nav = character.Navigation;
            var system = Flight.GetSolarSystem(character.SolarSystemId);
            if (!nav.IsStation)
            {
                // The teleport waits for the client's confirm.
                nav.State = PlayerCharacter.SpaceNavigation.Step.TeleportPrepared;
                m_log(string.Format("{0}: ship at star gate {1}: teleport prepare", m_name, nav.DestId));
                Send(new SolarSystemTeleportPrepareNtf { TeleportEffect = (int)TeleportEffect.StarGateDefault, TargetObjId = system.StarGateObjIds[nav.DestId] });
                return;
            }
            Flight.RemoveShip(system, character.SpaceShip);
            character.SpaceShip = null;
            character.Navigation = null;
            character.IsInSpace = false;
            character.SpaceStationId = nav.DestId;
            character.SpaceBasicVersion++;
            m_log(string.Format("{0}: ship {1} docked at station {2} in solar system {3}", m_name, character.CurrShipInstanceId, nav.DestId, character.SolarSystemId));
            Send(new SpaceStationEnterNtf { SpaceStationId = nav.DestId });
            // The ship is with its pilot at this station, or back in its hangar at the base.
            var ship = character.FindShip(character.CurrShipInstanceId);
            ship.Version++;
            SendPickedCargo(character, ship);
            // The client's hangar ship takes its slots (the clips the shots left) from this notice.
            Send(new HangarShipDetailInfoUpdateNtf { HangarInfo = character.BuildHangarNtf(ship).HangarInfo });
        }

        /// <summary>
        /// A client that quit with its ship in space enters the world docked at the character's
        /// station, as the world enter's SpaceStationEnterNtf tells it: the ship leaves the
        /// simulation, the character its route, and the space data section and the ship's hangar
        /// (sent at the init, still in space) go out again with the station's solar system.
        /// </summary>
        private void DockForWorldEnter(PlayerCharacter character)
        {
            if (!character.IsInSpace)
            {
                return;
            }
            var system = Flight.GetSolarSystem(character.SolarSystemId);
            if (system != null && character.SpaceShip != null)
            {
                Flight.RemoveShip(system, character.SpaceShip);
            }
            var stationSystem = Flight.SolarSystems.FirstOrDefault(s => s.StationObjIds.ContainsKey(character.SpaceStationId));
            character.SolarSystemId = stationSystem != null ? stationSystem.Info.Id : character.SolarSystemId;
            character.SpaceShip = null;
            character.Navigation = null;
            character.Route = null;
            character.RouteDestType = NavigationNodeType.None;
            character.RouteDestQuestInstanceId = 0;
            character.SpaceSignalStrike = null;
            character.IsInSpace = false;
            character.SpaceBasicVersion++;
            m_log(string.Format("{0}: world enter: ship {1} left in space docks at station {2} in solar system {3}", m_name, character.CurrShipInstanceId, character.SpaceStationId, character.SolarSystemId));
            Send(character.BuildSpaceBasicNtf());
            var ship = character.FindShip(character.CurrShipInstanceId);
            if (ship != null)
            {
                ship.Version++;
                Send(character.BuildHangarNtf(ship));
            }
        }

        /// <summary>
        /// A ship back at the base unloads its cargo into the mother ship's item store, each
        /// cargo item whole, as the station screen asks on the entry.
        /// </summary>
        private void OnHangarShipTransformItemToForStationEnterReq(HangarShipTransformItemToForStationEnterReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var ship = character != null ? character.FindShipByIndex(req.HangarShipIndex) : null;
            var ack = new HangarShipTransformItemToForStationEnterAck { HangarShipIndex = req.HangarShipIndex };
            if (ship == null || character.IsInSpace || character.SpaceStationId != character.BaseStationId)
            {
                ack.Result = ErrorCode.ErrCodeHangarShipStateErr;
            }
            else
            {
                foreach (var index in character.ShipStore(ship).ToArray())
                {
                    var src = character.StoreItems[index];
                    var dest = character.UnloadShipStore(ship, src, (int)src.Count);
                    ack.ItemTransformInfo.Add(new ProStoreItemTransformInfo { FromIndex = index, ToIndex = dest.Index, ToInstanceId = dest.InstanceId });
                }
            }
            m_log(string.Format("{0}: HangarShipTransformItemToForStationEnterReq hangar {1} -> {2}, {3} cargo items to the store", m_name, req.HangarShipIndex, ack.Result, ack.ItemTransformInfo.Count));
            Send(ack);
        }

        /// <summary>
        /// The client's teleport screen has faded in: the ship goes through the star gate into
        /// the next solar system, out of the gate there that leads back.
        /// </summary>
        private void OnSolarSystemTeleportPrepareConfirmReq(DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            var nav = character != null ? character.Navigation : null;
            var from = nav != null && nav.State == PlayerCharacter.SpaceNavigation.Step.TeleportPrepared ? Flight.GetSolarSystem(character.SolarSystemId) : null;
            var to = from != null ? Flight.GetSolarSystem(nav.DestSolarSystemId) : null;
            var backGate = to != null ? to.Info.StarGates.Find(g => g.DestSolarSystemId == from.Info.Id) : null;
            if (backGate == null)
            {
                m_log(string.Format("{0}: SolarSystemTeleportPrepareConfirmReq without a star gate to go through", m_name));
                return;
            }
            Send(new SolarSystemTeleportStartNtf { ReturnMotherShip = false });
            Flight.Tick(now);
            Flight.RemoveShip(from, character.SpaceShip);
            var ship = character.FindShip(character.CurrShipInstanceId);
            character.SpaceShip = Flight.AddShip(to, ship.ConfigId, new ShipPoseRequest { m_type = ShipPoseRequest.ReqType.ByStarGate, m_objId = to.StarGateObjIds[backGate.Id] }, NewShipEvents(character, ship.InstanceId));
            character.Navigation = null;
            character.SolarSystemId = to.Info.Id;
            m_log(string.Format("{0}: SolarSystemTeleportPrepareConfirmReq: through the star gate from solar system {1} to {2}", m_name, from.Info.Id, to.Info.Id));
            SendSpaceEnter(character, ship, to, now);
            SendNpcShipsInView(to);
            SendWormholeGateKeeperInteractions(to);
        }

        /// <summary>
        /// The wormhole gates of a starfield's solar systems (the galaxy's WormholeGates), as the
        /// star map asks for them: the system's id and the star group its gate leads into. The
        /// gates do not change, so their data version stays the first.
        /// </summary>
        private void OnStarFieldWormholeGateInfoReq(StarFieldWormholeGateInfoReq req)
        {
            var ack = new StarFieldWormholeGateInfoAck { StarFieldId = req.StarFieldId, DataVersion = WormholeGateDataVersion };
            foreach (var system in req.NeedWormholeInfo ? Flight.SolarSystems : new FlightGalaxy.SolarSystem[0])
            {
                if (system.StarfieldId == req.StarFieldId && system.Info.WormholeGates.Count > 0)
                {
                    ack.WormholeGateInfo.Add(new ProIdLevelInfo { Id = system.Info.Id, Level = Flight.WormholeStarGroupId(system.Info.WormholeGates[0]) });
                }
            }
            m_log(string.Format("{0}: StarFieldWormholeGateInfoReq starfield {1}: {2} wormhole gates", m_name, req.StarFieldId, ack.WormholeGateInfo.Count));
            Send(ack);
        }

        private const uint WormholeGateDataVersion = 1;

        // How near a ship must be to a wormhole gate's keeper to use the gate (metres between their
        // hulls): the range within which the client offers the keeper's investigate button.
        public const uint WormholeGateInteractionRange = 10000;
        // The keeper whose teleport the own ship was offered and has not confirmed yet.
        private uint m_wormholeGateKeeperObjId;

        /// <summary>
        /// The wormhole gate keepers of the system offer their teleport (the SetNpcInteraction
        /// sync event), so the client shows their investigate button.
        /// </summary>
        private void SendWormholeGateKeeperInteractions(FlightGalaxy.SolarSystem system)
        {
            foreach (var npc in Flight.GetNpcShips(system, m_store.GetCombatConfig(m_log), m_log).FindAll(n => n.WormholeGateScene != null))
            {
                var events = new ProSynEventList4ObjInfo { ObjectId = npc.Ship.SpaceObjId };
                events.EventList.Add(new ProLBSyncEvent
                {
                    Type = (int)LBSyncEventType.SetNpcInteraction,
                    InteractionInfo = new ProLBSyncEventInteractionInfo { InteractionType = (int)SceneInteractionType.Teleport, Range = WormholeGateInteractionRange },
                });
                SendSyncEvents(events);
            }
        }

        /// <summary>
        /// The own ship investigates an NPC ship: a wormhole gate's keeper within its range offers
        /// the gate's teleport (NpcInteractionTeleportConfirmInfoNtf with the star group the gate
        /// leads into); otherwise the interaction stops at once with the client's error code.
        /// </summary>
        private void OnNpcShipInteractionReq(NpcShipInteractionReq req)
        {
            var character = m_store.GetCharacter(m_account);
            var simShip = character != null && character.IsInSpace ? character.SpaceShip : null;
            var npc = simShip != null ? Flight.FindNpcShip(Flight.GetSolarSystem(character.SolarSystemId), req.NpcObjId) : null;
            // The game's interaction range rule: the distance between the ships' hulls.
            var distance = npc != null ? simShip.DistanceTo(npc.Ship, true) : 0;
            var result = npc == null || npc.WormholeGateScene == null ? ErrorCodes.TargetNotCanInteract
                : distance > WormholeGateInteractionRange ? ErrorCodes.InteractionFailBecauseOfDistance : ErrorCodes.OK;
            m_log(string.Format("{0}: NpcShipInteractionReq npc ship {1} at {2:F0} m -> {3}", m_name, req.NpcObjId, distance, result));
            if (simShip == null)
            {
                return;
            }
            if (result != ErrorCodes.OK)
            {
                var events = new ProSynEventList4ObjInfo { ObjectId = simShip.SpaceObjId };
                events.EventList.Add(new ProLBSyncEvent
                {
                    Type = (int)LBSyncEventType.StopNpcInteraction,
                    TargetObjId = req.NpcObjId,
                    InteractionEnd = new ProLBSyncEventInteractionEnd { StopReason = (int)result, CurrShield = simShip.GetConfInfo().ShieldMax, CurrArmor = simShip.GetConfInfo().ArmorMax, CurrEnergy = simShip.GetConfInfo().EnergyMax },
                });
                SendSyncEvents(events);
                return;
            }
            // Beside its keeper the ship is in the gate's scene.
            m_wormholeGateKeeperObjId = req.NpcObjId;
            Send(new PlayerSceneEnterLeaveNtf { IsEnter = true, SceneInstanceId = npc.WormholeGateScene.SceneInstanceId, SceneId = npc.WormholeGateScene.SceneId, SolarSystemId = character.SolarSystemId });
            Send(new NpcInteractionTeleportConfirmInfoNtf
            {
                NpcObjId = req.NpcObjId,
                TeleportConfirmInfoType = (int)TeleportConfirmInfoType.WormholeGate,
                WormholeStarGroupId = npc.WormholeGateScene.WormholeStarGroupId,
            });
        }

        /// <summary>
        /// The client confirms the wormhole gate's teleport: the ship leaves the system and comes
        /// out in the gate's destination, at its first star gate (a wormhole's system has no station).
        /// </summary>
        private void OnNpcInteractionTeleportConfirmReq(NpcInteractionTeleportConfirmReq req, DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            var from = character != null && character.IsInSpace && character.SpaceShip != null ? Flight.GetSolarSystem(character.SolarSystemId) : null;
            var npc = from != null && req.InteractionNpcId == m_wormholeGateKeeperObjId ? Flight.FindNpcShip(from, req.InteractionNpcId) : null;
            var to = npc != null && npc.WormholeGateScene != null ? Flight.GetSolarSystem(npc.WormholeGateScene.WormholeDestSolarSystemIdList[0]) : null;
            if (to == null || to.Info.StarGates.Count == 0)
            {
                m_log(string.Format("{0}: NpcInteractionTeleportConfirmReq npc ship {1} without a teleport offered", m_name, req.InteractionNpcId));
                return;
            }
            m_wormholeGateKeeperObjId = 0;
            Send(new PlayerSceneEnterLeaveNtf { IsEnter = false, SceneInstanceId = npc.WormholeGateScene.SceneInstanceId, SceneId = npc.WormholeGateScene.SceneId, SolarSystemId = from.Info.Id });
            Send(new SolarSystemTeleportStartNtf { ReturnMotherShip = false });
            Flight.Tick(now);
            Flight.RemoveShip(from, character.SpaceShip);
            var ship = character.FindShip(character.CurrShipInstanceId);
            character.SpaceShip = Flight.AddShip(to, ship.ConfigId, new ShipPoseRequest { m_type = ShipPoseRequest.ReqType.ByStarGate, m_objId = to.StarGateObjIds[to.Info.StarGates[0].Id] }, NewShipEvents(character, ship.InstanceId));
            character.Navigation = null;
            character.SolarSystemId = to.Info.Id;
            m_log(string.Format("{0}: NpcInteractionTeleportConfirmReq: through the wormhole gate from solar system {1} to {2}", m_name, from.Info.Id, to.Info.Id));
            SendSpaceEnter(character, ship, to, now);
            SendNpcShipsInView(to);
            SendWormholeGateKeeperInteractions(to);
        }

        /// <summary>
        /// The own ship's move state now, for the client's simulation of it.
        /// </summary>
        private void SendMoveStateSync(PlayerCharacter character)
        {
            var simShip = character.SpaceShip;
            if (simShip == null)
            {
                return;
            }
            var ntf = new SpaceObjectMoveStateSyncNtf { SolarSystemTime = Flight.CurrTime(DateTime.Now) };
            ntf.SnapshotList.Add(new ProSpaceObjectMoveStateSnapshot
            {
                ObjectId = simShip.SpaceObjId,
                ShipSnapshot = CommonLogicUtil.Convert2ProShipMoveStateSnapshot((SimSpaceShipStateSnapshot)simShip.TakeSnapShotForViewSync()),
            });
            Send(ntf);
        }

        /// <summary>
        /// The ship's values, what it sees and its own object, at the galaxy's time now.
        /// </summary>
        private void SendSpaceEnter(PlayerCharacter character, PlayerCharacter.HangarShip ship, FlightGalaxy.SolarSystem system, DateTime now)
        {
            var simShip = character.SpaceShip;
            Send(new SpaceEnterNtf
            {
                SolarySystemId = character.SolarSystemId,
                ShipInstanceId = ship.InstanceId,
                Armor = simShip.GetConfInfo().ArmorMax,
                Shield = simShip.GetConfInfo().ShieldMax,
                Energy = simShip.GetConfInfo().EnergyMax,
            });
            var snapshot = (SimSpaceShipStateSnapshot)simShip.TakeSnapShotForViewSync();
            Send(new SpaceSelfEnterNtf
            {
                ObjectId = simShip.SpaceObjId,
                SolarSystemTime = Flight.CurrTime(now),
                ShipSnapshot = CommonLogicUtil.Convert2ProShipMoveStateSnapshot(snapshot),
            });
            // After the self enter, which builds the client's solar system that takes them.
            var sync = new SpaceObjectSyncNtf();
            sync.EnterList.AddRange(system.Celestials);
            Send(sync);
            if (system.GlobalScenes.Count > 0)
            {
                var scenes = new GlobalSceneSyncNtf();
                scenes.GlobalSceneList.AddRange(system.GlobalScenes);
                Send(scenes);
                foreach (var scene in system.GlobalScenes)
                {
                    m_log(string.Format("{0}: global scene {1} (scene {2}) in solar system {3}: wormhole gate to {4}, star group {5}", m_name, scene.SceneInstanceId, scene.SceneId, system.Info.Id, string.Join(",", scene.WormholeDestSolarSystemIdList), scene.WormholeStarGroupId));
                }
            }
            var location = simShip.Location;
            m_log(string.Format("{0}: ship {1} in space in solar system {2} as object {3} at ({4:F0}, {5:F0}, {6:F0})", m_name, ship.InstanceId, character.SolarSystemId, simShip.SpaceObjId, location.x, location.y, location.z));
        }
    }
}

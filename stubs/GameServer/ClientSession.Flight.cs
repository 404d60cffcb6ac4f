// Stand-in for the game server: a character's flight in space (leaving a station).
using System;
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
            }
            catch (Exception e)
            {
                m_log(string.Format("{0}: flight tick failed: {1}", m_name, e));
            }
        }

        private void OnSpaceStationLeaveForCelestialReq(SpaceStationLeaveForCelestialReq req, DateTime now)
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
            SimSpaceShip simShip = null;
            if (ack.Result == ErrorCode.OK)
            {
                Flight.Tick(now);
                simShip = Flight.AddShip(system, ship.ConfigId, new ShipPoseRequest { m_type = ShipPoseRequest.ReqType.ByLeaveStation, m_objId = stationObjId },
                    new FlightGalaxy.ShipEvents(line => m_log(string.Format("{0}: ship {1}: {2}", m_name, req.ShipInstanceId, line)), () => SendMoveStateSync(character), () => character.SpaceShip.ContinueJumping()));
                if (simShip == null)
                {
                    ack.Result = ErrorCode.ErrCodeHangarShipStateErr;
                }
            }
            m_log(string.Format("{0}: SpaceStationLeaveForCelestialReq ship {1} from station {2} -> {3}", m_name, req.ShipInstanceId, character != null ? character.SpaceStationId : 0, ack.Result));
            Send(ack);
            if (ack.Result != ErrorCode.OK)
            {
                return;
            }
            character.IsInSpace = true;
            character.CurrShipInstanceId = ship.InstanceId;
            character.SpaceShip = simShip;
            character.SpaceBasicVersion++;
            SendSpaceEnter(character, ship, system, now);
            SendNpcShipsInView(system);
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
                SendMoveStateSync(character);
            }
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
            var location = simShip.Location;
            m_log(string.Format("{0}: ship {1} in space in solar system {2} as object {3} at ({4:F0}, {5:F0}, {6:F0})", m_name, ship.InstanceId, character.SolarSystemId, simShip.SpaceObjId, location.x, location.y, location.z));
        }
    }
}

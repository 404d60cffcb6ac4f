// Stand-in for the game server: space signals, found by a scanner in space and struck.
using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.SimSolarSystemNs;

namespace GameServer
{
    /// <summary>
    ///   FightOperationCmdReq EquipUse of a scanner (an equipment whose EquipType the game's
    ///       LogicBlockSpaceSignalBase.MapEquipTypeToSignalType maps to a space signal type), once
    ///       launched: SpaceSignalScanNtf with the signals of that type in the ship's solar system,
    ///       one for each ConfigDataSpaceSignalInfo row, each a step farther from the ship (params:
    ///       none, its preciseness 100), the result valid for ConfigableConst 302 seconds; while it
    ///       lasts a scan of the same type finds it again.
    ///   PlayerInfoInitReq: DSSpaceSignalInfoNtf with the scans' results not yet expired, by
    ///       solar system (the client keeps no version of it: it goes with every full init).
    ///   SpaceStationLeaveForSpaceSignalReq -> SpaceStationLeaveForSpaceSignalAck: a signal the
    ///       character found (-838) and not expired (-837), a ship of its hangars (-839), docked
    ///       in the signal's solar system (-840); the ship leaves the station as for a celestial
    ///       (the space enter), jumps to the signal once out of its hold and there enters the
    ///       signal row's scene (PlayerSceneEnterLeaveNtf).
    /// </summary>
    public partial class ClientSession
    {
        private const double SpaceSignalDistanceStep = 60000;
        private const int SpaceSignalPreciseness = 100;

        /// <summary>
        /// The scanner's use: the signals of its type in the ship's solar system.
        /// </summary>
        private void ScanSpaceSignals(PlayerCharacter character, SimSpaceShip simShip, ConfigDataShipEquipInfo equip, DateTime now)
        {
            var signalType = new LogicBlockSpaceSignalBase().MapEquipTypeToSignalType(equip.Type);
            if (signalType == SignalType.None)
            {
                return;
            }
            var key = character.SolarSystemId * 100 + (int)signalType;
            PlayerCharacter.SpaceSignalResult result;
            if (!character.SpaceSignalResults.TryGetValue(key, out result) || result.ExpiryTime <= now)
            {
                var constRow = SignalsRows<ConfigDataConfigableConst>("ConfigDataConfigableConst.asset").Find(c => c.ID == (int)ConfigableConstId.ConfigableConstId_SpaceSignalCooldownTime);
                result = new PlayerCharacter.SpaceSignalResult { SolarSystemId = character.SolarSystemId, Type = signalType, ExpiryTime = now.AddSeconds(constRow != null ? constRow.Value : 0) };
                var rows = SignalsRows<ConfigDataSpaceSignalInfo>("ConfigDataSpaceSignalInfo.asset");
                for (int i = 0; i < rows.Count; i++)
                {
                    // Around the ship, a step farther and a quarter turn on for each signal.
                    var angle = i * Math.PI / 2;
                    var distance = (i + 1) * SpaceSignalDistanceStep;
                    var location = simShip.Location + new Dest.Math.Vector3D(Math.Cos(angle) * distance, 0, Math.Sin(angle) * distance);
                    var signal = new ProSignalInfo
                    {
                        ConfId = rows[i].ID,
                        Type = (int)signalType,
                        InstanceId = ++character.LastSignalInstanceId,
                        SolarSystemId = character.SolarSystemId,
                        ExpiryTime = result.ExpiryTime.Ticks,
                        Location = new ProVectorDouble { X = location.x, Y = location.y, Z = location.z },
                    };
                    signal.ParamList.AddRange(new[] { 0, SpaceSignalPreciseness });
                    result.Signals.Add(signal);
                }
                character.SpaceSignalResults[key] = result;
                character.SpaceSignalVersion++;
            }
            var ntf = new SpaceSignalScanNtf { SolarSystemId = result.SolarSystemId, SignalType = (int)signalType, ExpiredTime = result.ExpiryTime.Ticks };
            ntf.SignalList.AddRange(result.Signals);
            m_log(string.Format("{0}: equipment {1} scans solar system {2}: {3} signals {4} until {5:HH:mm:ss}", m_name, equip.ID, result.SolarSystemId, signalType,
                string.Join(", ", result.Signals.ConvertAll(s => s.InstanceId + ":" + s.ConfId)), result.ExpiryTime));
            Send(ntf);
        }

        /// <summary>
        /// The space signal section: the results of the character's scans that have not expired.
        /// </summary>
        private void SendSpaceSignalInfo(PlayerCharacter character, DateTime now)
        {
            var ntf = new DSSpaceSignalInfoNtf { Version = character.SpaceSignalVersion };
            foreach (var result in character.SpaceSignalResults.Values)
            {
                if (result.ExpiryTime <= now)
                {
                    continue;
                }
                var system = ntf.SolarSystemSpaceSignalInfoList.Find(s => s.SolarSystemId == result.SolarSystemId);
                if (system == null)
                {
                    ntf.SolarSystemSpaceSignalInfoList.Add(system = new ProSolarSystemSpaceSignalInfo { SolarSystemId = result.SolarSystemId });
                }
                var info = new ProSpaceSignalResultInfo { SignalType = (int)result.Type, ExpiryTime = result.ExpiryTime.Ticks };
                info.SignalInfoList.AddRange(result.Signals);
                system.SpaceSignalResultInfoList.Add(info);
            }
            m_log(string.Format("{0}: DSSpaceSignalInfoNtf {1}", m_name, ntf.SolarSystemSpaceSignalInfoList.Count == 0 ? "none" : string.Join("; ", ntf.SolarSystemSpaceSignalInfoList.ConvertAll(s => string.Format("solar system {0}: {1}", s.SolarSystemId,
                string.Join(", ", s.SpaceSignalResultInfoList.ConvertAll(r => (SignalType)r.SignalType + " " + string.Join(" ", r.SignalInfoList.ConvertAll(i => i.InstanceId + ":" + i.ConfId)))))))));
            Send(ntf);
        }

        private void OnSpaceStationLeaveForSpaceSignalReq(SpaceStationLeaveForSpaceSignalReq req, DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            ProSignalInfo signal;
            var found = FindSpaceSignal(character, req.SignalInstanceId, req.SolarSystemId, now, out signal);
            var ship = character != null ? character.FindShip(req.ShipInstanceId) : null;
            var system = signal != null ? Flight.GetSolarSystem(signal.SolarSystemId) : null;
            uint stationObjId = 0;
            var ack = new SpaceStationLeaveForSpaceSignalAck { SignalInstanceId = req.SignalInstanceId };
            ack.Result = found != 0 ? found
                : ship == null ? ErrorCode.ErrCodeSpaceStationLeaveForSpaceSignalShipInstanceIdError
                : character.IsInSpace || character.SolarSystemId != signal.SolarSystemId || system == null || !system.StationObjIds.TryGetValue(character.SpaceStationId, out stationObjId) ? ErrorCode.ErrCodeSpaceStationLeaveForSpaceSignalShipStateError : 0;
            SimSpaceShip simShip = null;
            if (ack.Result == 0)
            {
                Flight.Tick(now);
                simShip = Flight.AddShip(system, ship.ConfigId, new ShipPoseRequest { m_type = ShipPoseRequest.ReqType.ByLeaveStation, m_objId = stationObjId }, NewShipEvents(character, ship.InstanceId));
                ack.Result = simShip == null ? ErrorCode.ErrCodeSpaceStationLeaveForSpaceSignalShipStateError : 0;
            }
            m_log(string.Format("{0}: SpaceStationLeaveForSpaceSignalReq ship {1} signal {2} in solar system {3} -> {4}", m_name, req.ShipInstanceId, req.SignalInstanceId, req.SolarSystemId, ack.Result));
            Send(ack);
            if (ack.Result != 0)
            {
                return;
            }
            character.IsInSpace = true;
            character.CurrShipInstanceId = ship.InstanceId;
            character.SpaceShip = simShip;
            character.Navigation = null;
            character.SpaceBasicVersion++;
            character.SpaceSignalStrike = signal;
            m_spaceSignalStrikeJumped = false;
            SendSpaceEnter(character, ship, system, now);
            SendNpcShipsInView(system);
            SendWormholeGateKeeperInteractions(system);
        }

        /// <summary>
        /// The character's signal of that instance in the solar system, found by a scan: 0, or the
        /// error code of an unknown signal (-838), one with no row (-836) or an expired one (-837).
        /// </summary>
        private int FindSpaceSignal(PlayerCharacter character, ulong instanceId, int solarSystemId, DateTime now, out ProSignalInfo signal)
        {
            ProSignalInfo found = null;
            if (character != null)
            {
                foreach (var result in character.SpaceSignalResults.Values)
                {
                    found = found ?? result.Signals.Find(s => s.InstanceId == instanceId && s.SolarSystemId == solarSystemId);
                }
            }
            signal = found;
            var row = found != null ? SignalsRows<ConfigDataSpaceSignalInfo>("ConfigDataSpaceSignalInfo.asset").Find(r => r.ID == found.ConfId) : null;
            return found == null ? ErrorCode.ErrCodeSpaceSignalNotFound
                : row == null ? ErrorCode.ErrCodeSpaceSignalInfoConfNotFound
                : new DateTime(found.ExpiryTime) <= now ? ErrorCode.ErrCodeSpaceSignalExpired : 0;
        }

        private bool m_spaceSignalStrikeJumped;

        /// <summary>
        /// A ship struck for a signal (from the station, or navigated to it in space) jumps there
        /// once out of its hold in the signal's solar system, at a route's end; at the jump's end
        /// it enters the signal's scene.
        /// </summary>
        private void TickSpaceSignalStrike(DateTime now)
        {
            var character = m_account != null && m_flightGalaxy != null ? m_store.GetCharacter(m_account) : null;
            var signal = character != null && character.IsInSpace ? character.SpaceSignalStrike : null;
            var simShip = signal != null ? character.SpaceShip : null;
            if (simShip == null || simShip.IsHoldMoveState() || character.Route != null || character.SolarSystemId != signal.SolarSystemId)
            {
                return;
            }
            if (!m_spaceSignalStrikeJumped)
            {
                var cmd = new SimSpaceShip.MoveCmd { m_type = SimSpaceShip.MoveCmd.CmdType.JumpToLocation, m_vectorParam = new Dest.Math.Vector3D(signal.Location.X, signal.Location.Y, signal.Location.Z) };
                simShip.SetMoveCmd(cmd);
                m_spaceSignalStrikeJumped = simShip.GetLastMoveCmd().Equals(cmd);
                m_log(string.Format("{0}: to space signal {1} -> {2}", m_name, signal.InstanceId, m_spaceSignalStrikeJumped ? "taken" : "refused"));
                if (m_spaceSignalStrikeJumped)
                {
                    SendMoveStateSync(character);
                }
                return;
            }
            if (simShip.IsJumping() || (simShip.Location - new Dest.Math.Vector3D(signal.Location.X, signal.Location.Y, signal.Location.Z)).magnitude > SpaceSignalDistanceStep / 2)
            {
                return;
            }
            character.SpaceSignalStrike = null;
            var row = SignalsRows<ConfigDataSpaceSignalInfo>("ConfigDataSpaceSignalInfo.asset").Find(r => r.ID == signal.ConfId);
            var sceneInstanceId = Flight.GetSolarSystem(character.SolarSystemId).NextObjId();
            m_log(string.Format("{0}: at space signal {1}: enters scene {2} (scene {3})", m_name, signal.InstanceId, sceneInstanceId, row.SceneId));
            Send(new PlayerSceneEnterLeaveNtf { IsEnter = true, SceneInstanceId = sceneInstanceId, SceneId = row.SceneId, SolarSystemId = character.SolarSystemId, RelativeSignalId = signal.ConfId });
        }
    }
}

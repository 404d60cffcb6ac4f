// Stand-in for the game server: the mother ship's base redeploy (moving the base to another station).
using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    /// By the client's own checks (LogicBlockMotherShipBase, its order and codes):
    ///   RedployStartReq -> RedployStartAck: one move at a time -1450, not the base's own station
    ///       -1459, then the destination (CheckRedployDestValid): a solar system of the galaxy
    ///       -1451 that the star gates reach from the base's (the star map refuses another
    ///       first), below security 0.01 the level of ConfigableConst 102, a station of it -1452.
    ///       The move charges ConfigableConst 60 seconds a jump from the base's solar system, at
    ///       least 2 (CalcRedployChargingTime; the stand-in has no tech that shortens it).
    ///   RedeploySpeedUpReq -> RedeploySpeedUpAck: a move -1456 still charging -1454, a count -1463
    ///       of a redeploy speed-up item -1458 that the store holds -1457; Param seconds an item
    ///       come off its end and the items leave the store (the client takes the same).
    ///   RedeploySpeedUpByRealMoneyReq -> RedeploySpeedUpByRealMoneyAck: a move still charging,
    ///       the time left's price in real money (ConfigableConst 61 seconds a unit, rounded up,
    ///       else -1460); the move ends now.
    ///   RedeployConfirmReq -> RedeployConfirmAck: a move -1456, the character at the base -1462,
    ///       its charging over -1461, the destination still valid: the base and the character with
    ///       it are at the destination station (DSPlayerSpaceBasicNtf before the ack,
    ///       SpaceStationEnterNtf after it).
    ///   RedeployCancleReq -> RedeployCancleAck: a move -1456 is dropped.
    /// The running move is in the mother ship's data section (DSMotherShipBasicNtf).
    /// </summary>
    public partial class ClientSession
    {
        private bool HandleFlightRedeploy(object msg, DateTime now)
        {
            var character = m_store.GetCharacter(m_account);
            var redeploy = character.Redeploy;
            if (msg is RedployStartReq start)
            {
                var ack = new RedployStartAck();
                int jumps = 0;
                ack.Result = redeploy != null ? -1450
                    : start.SolarSystemId == character.BaseSolarSystemId && start.SpaceStationId == character.BaseStationId ? -1459
                    : CheckRedeployDest(character, start.SolarSystemId, start.SpaceStationId, out jumps);
                if (ack.Result == 0)
                {
                    var seconds = Math.Max(2, jumps * ConfigConstants.Load(m_settings.FindDataRoot(), m_log).Get(ConfigableConstId.ConfigableConstId_MotherShipSingleSolarSystemSpainTime));
                    character.Redeploy = new MSRedeployInfo
                    {
                        m_redeployStartTime = now,
                        m_redeployChargingEndTime = now.AddSeconds(seconds),
                        m_redeployOriginalChargingEndTime = now.AddSeconds(seconds),
                        m_redeployDestSolarsystemId = start.SolarSystemId,
                        m_redeployDestStationId = start.SpaceStationId,
                    };
                    character.MotherShipBasicVersion++;
                    ack.MSRedeployInfo = CommonLogicUtil.Convert2ProMSRedeployInfo(character.Redeploy);
                }
                m_log(string.Format("{0}: RedployStartReq station {1} of solar system {2} -> {3}{4}", m_name, start.SpaceStationId, start.SolarSystemId, ack.Result,
                    ack.Result == 0 ? string.Format(", {0} jumps, charged in {1:0} s", jumps, (character.Redeploy.m_redeployChargingEndTime - now).TotalSeconds) : ""));
                Send(ack);
                return true;
            }
            if (msg is RedeploySpeedUpReq speedUp)
            {
                var item = ConfigDataFiles.ReadRows<ConfigDataNormalItemInfo>(m_settings.FindDataRoot(), "ConfigDataNormalItemInfo.asset", m_log).Find(r => r.ID == speedUp.ItemId);
                var ack = new RedeploySpeedUpAck { ItemId = speedUp.ItemId, Count = speedUp.Count };
                ack.Result = redeploy == null ? -1456
                    : redeploy.m_redeployChargingEndTime <= now ? -1454
                    : speedUp.Count <= 0 ? -1463
                    : item == null || item.NormalItemType != NormalItemType.NormalItemType_MSRedeploySpeedUp ? -1458
                    : character.GetItemCount(StoreItemType.StoreItemType_Normal, speedUp.ItemId) < speedUp.Count ? -1457 : 0;
                if (ack.Result == 0)
                {
                    character.ChangeItemCount(StoreItemType.StoreItemType_Normal, speedUp.ItemId, -speedUp.Count);
                    redeploy.m_redeployChargingEndTime = redeploy.m_redeployChargingEndTime.AddSeconds(-item.Param * speedUp.Count);
                    character.MotherShipBasicVersion++;
                    ack.MSRedeployInfo = CommonLogicUtil.Convert2ProMSRedeployInfo(redeploy);
                }
                m_log(string.Format("{0}: RedeploySpeedUpReq item {1} x{2} -> {3}", m_name, speedUp.ItemId, speedUp.Count, ack.Result));
                Send(ack);
                return true;
            }
            if (msg is RedeploySpeedUpByRealMoneyReq)
            {
                var ack = new RedeploySpeedUpByRealMoneyAck();
                ack.Result = redeploy == null ? -1456 : redeploy.m_redeployChargingEndTime <= now ? -1454 : 0;
                if (ack.Result == 0)
                {
                    var secondsAUnit = ConfigConstants.Load(m_settings.FindDataRoot(), m_log).Get(ConfigableConstId.ConfigableConstId_MotherShipPerRealMonyCostTime);
                    ack.RealMoneyCost = (int)Math.Ceiling((redeploy.m_redeployChargingEndTime - now).TotalSeconds / secondsAUnit);
                    ack.Result = character.GetCurrency(CurrencyType.CurrencyType_RealMoney) < (ulong)ack.RealMoneyCost ? -1460 : 0;
                }
                if (ack.Result == 0)
                {
                    character.ChangeCurrency(CurrencyType.CurrencyType_RealMoney, -ack.RealMoneyCost);
                    redeploy.m_redeployChargingEndTime = now;
                    character.MotherShipBasicVersion++;
                }
                m_log(string.Format("{0}: RedeploySpeedUpByRealMoneyReq -> {1}, real money {2}", m_name, ack.Result, ack.RealMoneyCost));
                Send(ack);
                return true;
            }
            if (msg is RedeployConfirmReq)
            {
                var ack = new RedeployConfirmAck();
                int jumps;
                ack.Result = redeploy == null ? -1456
                    : character.IsInSpace || character.SolarSystemId != character.BaseSolarSystemId || character.SpaceStationId != character.BaseStationId ? -1462
                    : redeploy.m_redeployChargingEndTime > now ? -1461
                    : CheckRedeployDest(character, redeploy.m_redeployDestSolarsystemId, redeploy.m_redeployDestStationId, out jumps);
                if (ack.Result == 0)
                {
                    character.BaseSolarSystemId = character.SolarSystemId = redeploy.m_redeployDestSolarsystemId;
                    character.BaseStationId = character.SpaceStationId = redeploy.m_redeployDestStationId;
                    character.Redeploy = null;
                    character.MotherShipBasicVersion++;
                    character.SpaceBasicVersion++;
                    Send(character.BuildSpaceBasicNtf());
                }
                m_log(string.Format("{0}: RedeployConfirmReq -> {1}, base at station {2} of solar system {3}", m_name, ack.Result, character.BaseStationId, character.BaseSolarSystemId));
                Send(ack);
                if (ack.Result == 0)
                {
                    Send(new SpaceStationEnterNtf { SpaceStationId = character.SpaceStationId });
                }
                return true;
            }
            if (msg is RedeployCancleReq)
            {
                var ack = new RedeployCancleAck { Result = redeploy == null ? -1456 : 0 };
                if (ack.Result == 0)
                {
                    character.Redeploy = null;
                    character.MotherShipBasicVersion++;
                }
                m_log(string.Format("{0}: RedeployCancleReq -> {1}", m_name, ack.Result));
                Send(ack);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The destination's checks of CheckRedployDestValid; jumps is the star gate route's
        /// length from the base's solar system.
        /// </summary>
        private int CheckRedeployDest(PlayerCharacter character, int solarSystemId, int stationId, out int jumps)
        {
            jumps = 0;
            var system = Flight.GetSolarSystem(solarSystemId);
            var route = solarSystemId == character.BaseSolarSystemId ? null : FindRoute(character.BaseSolarSystemId, solarSystemId);
            if (system == null || solarSystemId != character.BaseSolarSystemId && route == null)
            {
                return -1451;
            }
            jumps = route == null ? 0 : route.Count - 1;
            if (CommonLogicUtil.GetSolarSystemSecurityLevel(solarSystemId, system.Info) < 0.01
                && character.Level < ConfigConstants.Load(m_settings.FindDataRoot(), m_log).Get(ConfigableConstId.ConfigableConstId_PVPTargetPlayerLevelMin))
            {
                return (int)ErrorCodes.ErrorCheckMSJumpFail4LowSolarSystemSec;
            }
            return system.Info.SpaceStations != null && system.Info.SpaceStations.Exists(s => s.Id == stationId) ? 0 : -1452;
        }
    }
}

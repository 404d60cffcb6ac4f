// Stand-in for the game server: the guild production requests of one client connection.
using System;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   GetGuildProductionInfoReq -> GetGuildProductionInfoAck: the guild's production lines (none
    ///       listed when the client holds the same version)
    ///   GuildProductionLineStartReq -> GetGuildProductionInfoAck with the started line, then
    ///       GuildProductionLineStartAck (AccountStore.StartGuildProduction)
    ///   GuildProductionLineSpeedUpByGuildBindMoneyReq -> ...Ack with the seconds taken off
    ///   GuildProductionLineCompleteConfirmReq, GuildProductionLineCancelReq -> their acks
    /// </summary>
    public partial class ClientSession
    {
        private bool HandleGuildProduction(object msg, DateTime now)
        {
            switch (msg)
            {
                case GetGuildProductionInfoReq req:
                    SendGuildProductionInfo(req.ProdcutionDataVersion, now);
                    return true;
                case GuildProductionLineStartReq req:
                    var start = new GuildProductionLineStartAck { LineId = req.LineId, Result = m_store.StartGuildProduction(m_account, req.LineId, req.ProduceTempleteId, req.ProduceCount, now) };
                    m_log(string.Format("{0}: GuildProductionLineStartReq line {1} templete {2} x{3} -> {4}", m_name, req.LineId, req.ProduceTempleteId, req.ProduceCount, start.Result));
                    if (start.Result == 0)
                    {
                        SendGuildProductionInfo(0, now);
                    }
                    Send(start);
                    return true;
                case GuildProductionLineSpeedUpByGuildBindMoneyReq req:
                    int reduceTime;
                    var speedUp = new GuildProductionLineSpeedUpByGuildBindMoneyAck { LineId = req.LineId };
                    speedUp.Result = m_store.SpeedUpGuildProduction(m_account, req.LineId, req.SpeedUpLevel, now, out reduceTime);
                    speedUp.ReduceTime = reduceTime;
                    m_log(string.Format("{0}: GuildProductionLineSpeedUpByGuildBindMoneyReq line {1} level {2} -> {3}, {4} s taken off", m_name, req.LineId, req.SpeedUpLevel, speedUp.Result, reduceTime));
                    Send(speedUp);
                    return true;
                case GuildProductionLineCompleteConfirmReq req:
                    var complete = new GuildProductionLineCompleteConfirmAck { LineId = req.LineId, Result = m_store.CompleteGuildProduction(m_account, req.LineId, now) };
                    m_log(string.Format("{0}: GuildProductionLineCompleteConfirmReq line {1} -> {2}", m_name, req.LineId, complete.Result));
                    Send(complete);
                    return true;
                case GuildProductionLineCancelReq req:
                    var cancel = new GuildProductionLineCancelAck { LineId = req.LineId, Result = m_store.CancelGuildProduction(m_account, req.LineId, now) };
                    m_log(string.Format("{0}: GuildProductionLineCancelReq line {1} -> {2}", m_name, req.LineId, cancel.Result));
                    Send(cancel);
                    return true;
            }
            return false;
        }

        private void SendGuildProductionInfo(uint heldVersion, DateTime now)
        {
            AccountStore.Guild guild;
            var ack = new GetGuildProductionInfoAck { Result = m_store.ListGuildProductionLines(m_account, now, out guild) };
            if (guild != null)
            {
                ack.DataVersion = guild.ProductionVersion;
                if (heldVersion != guild.ProductionVersion)
                {
                    ack.ProductionLineList.AddRange(guild.ProductionLines);
                }
            }
            m_log(string.Format("{0}: GetGuildProductionInfoReq version {1} -> {2}, {3} lines{4}", m_name, heldVersion, ack.Result, ack.ProductionLineList.Count,
                ack.ProductionLineList.Count > 0 ? ", " + string.Join(", ", ack.ProductionLineList.ConvertAll(l => l.TempleteId == 0 ? "idle" : string.Format("templete {0} until {1:HH:mm:ss}", l.TempleteId, new DateTime(l.EndTime).AddSeconds(-l.SpeedUpReduceTime)))) : string.Empty));
            Send(ack);
        }
    }
}

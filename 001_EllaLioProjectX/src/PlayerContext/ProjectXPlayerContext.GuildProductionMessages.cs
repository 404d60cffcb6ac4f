/*
 * Handles the server's replies for guild production lines. Each handler logs the reply. Handlers
 * that change the guild logic block (m_lbGuild) do so only when Result is 0. Every handler then
 * raises its event with the result code, so listeners see failures too. The info reply rebuilds
 * the client's line list from protocol entries and stores the server's data version. Cancel and
 * confirm clear one line by id. Speed-up passes the reduced time to the logic block. Start changes
 * nothing locally.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// Guild production lines: the production info, starting, cancelling, confirming a finished
    /// line and speeding a line up with guild money.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        /// <summary>
        /// The server's lines replace those held when its version differs from the client's.
        /// </summary>
        public void OnGetGuildProductionInfoAck(GetGuildProductionInfoAck ack)
        {
            Debug.Log(string.Format("OnGetGuildProductionInfoAck result {0} version {1} lines {2}", ack.Result, ack.DataVersion, ack.ProductionLineList.Count));
            // A nonzero Result, or a version the logic block accepts, skips the rebuild. The event
            // below still fires in either case.
            if (ack.Result == 0 && !m_lbGuild.CheckGuildProductionDataVersion(ack.DataVersion))
            {
                var lines = new List<GuildProductionLineInfo>();
                foreach (var line in ack.ProductionLineList)
                {
                    var info = new GuildProductionLineInfo
                    {
                        m_productionLineId = line.LineId,
                        m_productionTempleteId = line.TempleteId,
                        m_productionCount = line.ProduceCount,
                        m_solarSystemId = line.SolarSystemId,
                        m_factoryInstanceId = line.FactoryInstanceId,
                        m_lineLevel = line.LineLevel,
                        m_startTime = new DateTime(line.StartTime),
                        m_endTime = new DateTime(line.EndTime),
                        m_speedUpReduceTime = line.SpeedUpReduceTime,
                        m_costList = line.CostList.ConvertAll(CommonLogicUtil.Convert2CostInfo),
                        m_tradeMoneyCost = line.TradeMoneyCost,
                        m_reportId = line.ReportId,
                    };
                    lines.Add(info);
                }
                // Lines are refreshed before the version is stored, so the stored version moves
                // forward only once the new list is in place.
                m_lbGuild.RefreshProductionLineList(lines);
                m_lbGuild.SetGuldProductionDataVersion(ack.DataVersion);
            }
            EventOnGetGuildProductionInfoAck?.Invoke(ack.Result);
        }

        public void OnGuildProductionLineStartAck(GuildProductionLineStartAck ack)
        {
            Debug.Log(string.Format("OnGuildProductionLineStartAck result {0} lineId {1}", ack.Result, ack.LineId));
            // A successful start changes no local line data here. Only the event carries the
            // result.
            EventOnGuildProductionLineStartAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// A cancelled line is emptied and can take a new production.
        /// </summary>
        public void OnGuildProductionLineCancelAck(GuildProductionLineCancelAck ack)
        {
            Debug.Log(string.Format("OnGuildProductionLineCancelAck result {0} lineId {1}", ack.Result, ack.LineId));
            if (ack.Result == 0)
            {
                // Only the line named by LineId is cleared; the other lines are left as they are.
                m_lbGuild.ClearGuildProductionLineData(ack.LineId);
            }
            EventOnGuildProductionLineCancelAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// The finished products were taken; the line is emptied.
        /// </summary>
        public void OnGuildProductionLineCompleteConfirmAck(GuildProductionLineCompleteConfirmAck ack)
        {
            Debug.Log(string.Format("OnGuildProductionLineCompleteConfirmAck result {0} lineId {1}", ack.Result, ack.LineId));
            if (ack.Result == 0)
            {
                m_lbGuild.ClearGuildProductionLineData(ack.LineId);
            }
            EventOnGuildProductionLineCompleteComfirmAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// The line's remaining time shrinks by the seconds the server took off.
        /// </summary>
        public void OnGuildProductionLineSpeedUpByGuildBindMoneyAck(GuildProductionLineSpeedUpByGuildBindMoneyAck ack)
        {
            Debug.Log(string.Format("OnGuildProductionLineSpeedUpByGuildBindMoneyAck result {0} lineId {1} reduceTime {2}", ack.Result, ack.LineId, ack.ReduceTime));
            if (ack.Result == 0)
            {
                m_lbGuild.UpdateProductionLineSpeedUpTime(ack.LineId, ack.ReduceTime);
            }
            // This event is raised for failures as well, carrying the server's nonzero result
            // code.
            EventOnGuildProductionLineSpeedUpByTradeMoneyAck?.Invoke(ack.Result);
        }
    }
}

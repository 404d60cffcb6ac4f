// Stand-in for the game server: the war reports and lost reports of one client connection, and the
// end of the sovereignty battles (AccountStore.WarReports.cs).
using System;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;

namespace GameServer
{
    /// <summary>
    ///   each tick: the sovereignty battles whose preparation is over end with the attackers' win
    ///       (AccountStore.SettleSovereignBattles)
    ///   GuildBattleReportInfoReq -> GuildBattleReportInfoAck: the report of a battle the player's
    ///       guild or alliance fights or fought (ErrCodeGuildBattleInstanceIdNotFound for another)
    ///   SolarSystemLostReportListGetReq -> SolarSystemLostReportListGetAck: the solar systems the
    ///       player's guild lost
    ///   LostReportGetReq -> LostReportGetAck: one lost report of the guild, a solar system's or a
    ///       building's
    /// </summary>
    public partial class ClientSession
    {
        private void TickWarReports(DateTime now)
        {
            foreach (var battle in m_store.SettleSovereignBattles(now))
            {
                m_log(string.Format("sovereign battle {0} on solar system {1} ends: guild {2} wins against guild {3}, the solar system passes to guild {2}",
                    battle.InstanceId, battle.SolarSystemId, battle.AttackerGuildId, battle.DefenderGuildId));
            }
        }

        private bool HandleWarReports(object msg, DateTime now)
        {
            switch (msg)
            {
                case GuildBattleReportInfoReq req:
                    var battle = m_store.FindGuildBattle(m_store.GetCharacter(m_account).GuildId, req.InstanceId);
                    var report = new GuildBattleReportInfoAck { Result = battle != null ? 0 : ErrorCode.ErrCodeGuildBattleInstanceIdNotFound };
                    if (battle != null)
                    {
                        report.ReportInfo = m_store.GuildBattleReport(battle, now);
                    }
                    m_log(string.Format("{0}: GuildBattleReportInfoReq battle {1} -> {2}{3}", m_name, req.InstanceId, report.Result, report.ReportInfo == null ? string.Empty
                        : string.Format(", solar system {0}, guild {1} against guild {2}, status {3}, {4} guilds' kills and losses", report.ReportInfo.SolarSystemId,
                            report.ReportInfo.AttackerGuildInfo.Guid, report.ReportInfo.DefenderGuildInfo.Guid, (GuildBattleStatus)report.ReportInfo.Status,
                            report.ReportInfo.GuildKillLostStatInfoList.Count)));
                    Send(report);
                    return true;
                case SolarSystemLostReportListGetReq req:
                    var lost = new SolarSystemLostReportListGetAck();
                    lost.SovereignLostReportList.AddRange(m_store.SovereignLostReports(m_store.GetCharacter(m_account).GuildId));
                    m_log(string.Format("{0}: SolarSystemLostReportListGetReq -> {1}, {2} reports", m_name, lost.Result, lost.SovereignLostReportList.Count));
                    Send(lost);
                    return true;
                case LostReportGetReq req:
                    ProSovereignLostReport sovereign;
                    ProBuildingLostReport building;
                    var got = new LostReportGetAck { LostReportType = req.LostReportType };
                    got.Result = m_store.FindLostReport(m_store.GetCharacter(m_account).GuildId, (LostReportType)req.LostReportType, req.LostReportId, out sovereign, out building);
                    got.SovereignLostReport = sovereign;
                    got.BuildingLostReport = building;
                    m_log(string.Format("{0}: LostReportGetReq {1} {2} -> {3}", m_name, (LostReportType)req.LostReportType, req.LostReportId, got.Result));
                    Send(got);
                    return true;
            }
            return false;
        }
    }
}

using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// Loss reports: one building or sovereignty report asked for by id, and the sovereignty
    /// reports of every solar system; both are kept with the player's guild.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        public void OnLostReportGetAck(LostReportGetAck ack)
        {
            LostReportType reportType = (LostReportType)ack.LostReportType;
            Debug.Log(string.Format("OnLostReportGetAck Result:{0} LostReportType:{1}", ack.Result, reportType));
            if (ack.Result == 0)
            {
                if (reportType == LostReportType.Building && ack.BuildingLostReport != null)
                {
                    m_lbGuild.AddBuildingLostReport(CommonLogicUtil.Convert2BuildingLostReport(ack.BuildingLostReport));
                }
                else if (reportType == LostReportType.Sovereign && ack.SovereignLostReport != null)
                {
                    m_lbGuild.AddSovereignLostReport(CommonLogicUtil.Convert2SovereignLostReport(ack.SovereignLostReport));
                }
            }
            EventOnLostReportGetAck?.Invoke(ack.Result);
        }

        /// <summary>
        /// The list replaces the sovereignty reports held so far.
        /// </summary>
        public void OnSolarSystemLostReportListGetAck(SolarSystemLostReportListGetAck ack)
        {
            Debug.Log(string.Format("OnSolarSystemLostReportListGetAck Result:{0} count:{1}", ack.Result, ack.SovereignLostReportList.Count));
            if (ack.Result == 0)
            {
                List<SovereignLostReport> reportList = ack.SovereignLostReportList.ConvertAll<SovereignLostReport>(CommonLogicUtil.Convert2SovereignLostReport);
                m_lbGuild.RefleshSovereignLostReportList(reportList);
            }
            EventOnSolarSystemLostReportListGetAck?.Invoke(ack.Result);
        }
    }
}

/*
 * Converts format string parameters and guild staffing log entries between protocol messages and
 * game objects, copying Index and P1 to P3 field by field. The staffing log converter sends each
 * list element through the parameter converter and keeps message order.
 */
using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common
{
    public static partial class CommonLogicUtil
    {
        /// <summary>
        /// A format string parameter as the protocol carries it: its place in the format and up to
        /// three strings.
        /// </summary>
        public static FormatStringParamInfo Convert2FormatStringParamInfo(ProFormatStringParamInfo proInfo)
        {
            // Null gives null rather than an empty object, so a null list element becomes a null
            // entry.
            if (proInfo == null)
            {
                return null;
            }
            return new FormatStringParamInfo
            {
                Index = proInfo.Index,
                P1 = proInfo.P1,
                P2 = proInfo.P2,
                P3 = proInfo.P3
            };
        }

        public static GuildStaffingLogInfo Convert2GuildStaffingLogInfo(ProGuildStaffingLogInfo proInfo)
        {
            // There is no null check on proInfo. The time is rebuilt from ticks, so DateTimeKind
            // is not carried.
            var log = new GuildStaffingLogInfo
            {
                m_type = (GuildStaffingLogType)proInfo.Type,
                m_stringTemplateId = proInfo.StringTemplateId,
                m_time = new DateTime(proInfo.Time)
            };
            foreach (ProFormatStringParamInfo proParam in proInfo.FormatStrParamList)
            {
                // The list is appended to, not created, so GuildStaffingLogInfo must create it.
                log.m_formatStrParamList.Add(Convert2FormatStringParamInfo(proParam));
            }
            return log;
        }

        public static ProFormatStringParamInfo Convert2ProFormatStringParamInfo(FormatStringParamInfo info)
        {
            if (info == null)
            {
                return null;
            }
            return new ProFormatStringParamInfo
            {
                Index = info.Index,
                P1 = info.P1,
                P2 = info.P2,
                P3 = info.P3
            };
        }
    }
}

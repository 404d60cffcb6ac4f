using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// One entry of the guild's staffing log: a job change, join or leave, told with a string
    /// template and its parameters.
    /// </summary>
    [Serializable]
    public class GuildStaffingLogInfo
    {
        public GuildStaffingLogType m_type;
        public int m_stringTemplateId;
        public List<FormatStringParamInfo> m_formatStrParamList = new List<FormatStringParamInfo>();
        public DateTime m_time;
    }
}

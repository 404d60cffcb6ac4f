using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's staffing log loaded so far, newest first, at the server's m_version.
    /// </summary>
    [Serializable]
    public class GuildStaffingLogListInfo
    {
        public ushort m_version;
        public List<GuildStaffingLogInfo> m_logList = new List<GuildStaffingLogInfo>();
    }
}

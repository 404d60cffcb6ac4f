using System;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// An application to join the guild as the member list shows it: the application and the
    /// applicant.
    /// </summary>
    [Serializable]
    public class GuildJoinApplyViewInfo
    {
        public GuildJoinApplyBasicInfo m_basicInfo;
        public PlayerSimplestInfo m_playerSimplestInfo;
    }
}

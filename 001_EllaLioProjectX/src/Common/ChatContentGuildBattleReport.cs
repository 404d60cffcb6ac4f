using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A link to a guild battle report.
    /// </summary>
    public class ChatContentGuildBattleReport : ChatInfo
    {
        public ulong m_reportId;
        public int m_solarSystemId;
        public GuildBattleType m_battleType;
        public GuildBuildingType m_relativeBuildingType;
    }
}

using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.LogicBlock.Alliance.DataContainer
{
    #region Basic

    /// <summary>
    /// Init sets the whole basic info, and each setter afterwards changes a single field. The
    /// leader setter takes the guild id, code and name together so they stay consistent.
    /// </summary>
    public interface IAllianceDCBasic
    {
        AllianceBasicInfo GetAllianceBasicInfo();

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="info"></param>
        void Init(AllianceBasicInfo info);

        /// <summary>
        /// 设置联盟名称
        /// </summary>
        /// <param name="name"></param>
        void SetAllianceName(string name);
        /// <summary>
        /// 设置联盟公告
        /// </summary>
        /// <param name="announcement"></param>
        void SetAllianceAnnouncement(string announcement);
        /// <summary>
        /// 设置联盟LOGO
        /// </summary>
        /// <param name="logo"></param>
        void SetAllianceLogo(AllianceLogoInfo logo);
        /// <summary>
        /// 设置联盟语言类型
        /// </summary>
        /// <param name="languageType"></param>
        void SetAllianceLanguageType(GuildAllianceLanguageType languageType);
        /// <summary>
        /// 设置联盟盟主
        /// </summary>
        /// <param name="leaderGuildId"></param>
        void SetAllianceLeader(uint leaderGuildId, string leaderGuildCode, string leaderGuildName);
    }

    #endregion
}

using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// Region arrives here as a plain int. The alliance data container sets the same setting
    /// through GuildAllianceLanguageType.
    /// </summary>
    public interface IAllianceBasicClient : IAllianceBasicBase
    {
        /// <summary>
        /// 设置联盟名称
        /// </summary>
        /// <param name="name"></param>
        void AllianceNameSet(string name);

        /// <summary>
        /// 设置联盟LOGO
        /// </summary>
        /// <param name="logo"></param>
        void AllianceLogoSet(AllianceLogoInfo logo);

        /// <summary>
        /// 设置联盟公告
        /// </summary>
        /// <param name="announcement"></param>
        void AllianceAnnouncementSet(string announcement);

        /// <summary>
        /// 设置联盟语言类型
        /// </summary>
        /// <param name="region"></param>
        void AllianceRegionSet(int region);
    }
}

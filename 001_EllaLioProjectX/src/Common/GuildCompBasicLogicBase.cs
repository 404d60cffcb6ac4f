using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's basic info: id, names, logo, alliance and the texts members read, and the
    /// changes made to them.
    /// </summary>
    [Serializable]
    public class GuildCompBasicLogicBase : GuildCompBase, IGuildCompBasicLogicBase
    {
        /// <summary>
        /// When the basic info (language, join policy, manifesto, announcement) last changed.
        /// </summary>
        protected DateTime m_guildBasicInfoLastModifyTime;

        public GuildCompBasicLogicBase(IGuildCompOwnerBase owner)
            : base(owner)
        {
        }

        public uint GetGuildId()
        {
            return DC.GetGuildId();
        }

        public string GetGuildName()
        {
            return DC.GetGuildBasicInfo().m_name;
        }

        public string GetGuildCodeName()
        {
            return DC.GetGuildBasicInfo().m_codeName;
        }

        public GuildBasicInfo GetBasicInfo()
        {
            return DC.GetGuildBasicInfo();
        }

        /// <summary>
        /// What the star map shows of this guild.
        /// </summary>
        public StarMapGuildSimpleInfo GetStarMapGuildSimpleInfo()
        {
            GuildBasicInfo basicInfo = DC.GetGuildBasicInfo();
            return new StarMapGuildSimpleInfo
            {
                m_guildId = basicInfo.m_guildId,
                m_name = basicInfo.m_name,
                m_codeName = basicInfo.m_codeName,
                m_logoInfo = basicInfo.m_logoInfo,
                m_allianceId = basicInfo.m_allianceId
            };
        }

        /// <summary>
        /// What the star map shows of this guild's alliance; null when it has none.
        /// </summary>
        public StarMapAllianceSimpleInfo GetStarMapAllianceSimpleInfo()
        {
            GuildBasicInfo basicInfo = DC.GetGuildBasicInfo();
            if (basicInfo.m_allianceId == 0)
            {
                return null;
            }
            return new StarMapAllianceSimpleInfo
            {
                m_allianceId = basicInfo.m_allianceId,
                m_name = basicInfo.m_allianceName,
                m_logoInfo = basicInfo.m_allianceLogo
            };
        }

        protected void ModifyGuildBasicInfo(GuildAllianceLanguageType languageType, GuildJoinPolicy joinPolicy)
        {
            DC.UpdateGuildBasicInfo(languageType, joinPolicy);
        }

        protected void ModifyManifesto(string manifesto)
        {
            GuildBasicInfo basicInfo = DC.GetGuildBasicInfo();
            DC.UpdateGuildBasicInfo(manifesto, basicInfo.m_announcement, basicInfo.m_walletAnnouncement);
        }

        protected void ModifyAnnouncement(string announcement)
        {
            GuildBasicInfo basicInfo = DC.GetGuildBasicInfo();
            DC.UpdateGuildBasicInfo(basicInfo.m_manifesto, announcement, basicInfo.m_walletAnnouncement);
        }

        protected void ModifyName(string name)
        {
            DC.UpdateName(name);
        }

        protected void ModifyCodeName(string codeName)
        {
            DC.UpdateCodeName(codeName);
        }
    }
}

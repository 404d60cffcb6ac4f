/*
 * Converts guild logo, guild simplest info and player simplest info between protocol messages and
 * client objects in both directions, and converts buildings one way, from message to client. Every
 * converter here returns null for a null argument instead of throwing. The guild converters route
 * the nested logo through the logo converters, so a missing logo stays null. Enums travel as ints,
 * so a round trip keeps the number even when it names no defined value.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;

namespace EllaLio.ProjectX.Common
{
    public static partial class CommonLogicUtil
    {
        /// <summary>
        /// Null stays null, as in the other protocol conversions.
        /// </summary>
        public static GuildLogoInfo Convert2GuildLogoInfo(this ProGuildLogoInfo proInfo)
        {
            // Because this is an extension method, it can be called as
            // proInfo.Convert2GuildLogoInfo() on a null reference and still returns null without
            // throwing.
            if (proInfo == null)
            {
                return null;
            }
            return new GuildLogoInfo
            {
                LayerId = proInfo.LayerId,
                LayerColor = proInfo.LayerColor
            };
        }

        /// <summary>
        /// This is the inverse of Convert2GuildLogoInfo: layer id and color go back unchanged.
        /// </summary>
        public static ProGuildLogoInfo Convert2ProGuildLogoInfo(GuildLogoInfo info)
        {
            if (info == null)
            {
                return null;
            }
            return new ProGuildLogoInfo
            {
                LayerId = info.LayerId,
                LayerColor = info.LayerColor
            };
        }

        /// <summary>
        /// The base station is not carried by the protocol form and stays 0.
        /// </summary>
        public static GuildSimplestInfo Convert2GuildSimplestInfo(ProGuildSimplestInfo proInfo)
        {
            if (proInfo == null)
            {
                return null;
            }
            // m_baseSolarSystem is copied from the message's BaseSolaySystem field, and
            // Convert2ProGuildSimplestInfo writes it back there, so a round trip keeps it.
            // LanguageType and GuildJoinPolicy are cast to their enums without range checks.
            return new GuildSimplestInfo
            {
                m_guild = proInfo.Guid,
                m_name = proInfo.Name,
                m_codeName = proInfo.CodeName,
                m_languageType = (GuildAllianceLanguageType)proInfo.LanguageType,
                m_memberCount = proInfo.MemberCount,
                m_baseSolarSystem = proInfo.BaseSolaySystem,
                m_joinType = (GuildJoinPolicy)proInfo.GuildJoinPolicy,
                m_logoInfo = Convert2GuildLogoInfo(proInfo.LogoInfo),
                m_allianceId = proInfo.AllianceId,
                m_allianceName = proInfo.AllianceName,
                m_leaderGameUserName = proInfo.LeaderGameUserName
            };
        }

        public static ProGuildSimplestInfo Convert2ProGuildSimplestInfo(GuildSimplestInfo info)
        {
            if (info == null)
            {
                return null;
            }
            // Writes back the same eleven fields that Convert2GuildSimplestInfo reads, with both
            // enums written as ints.
            return new ProGuildSimplestInfo
            {
                Guid = info.m_guild,
                Name = info.m_name,
                CodeName = info.m_codeName,
                LanguageType = (int)info.m_languageType,
                MemberCount = info.m_memberCount,
                BaseSolaySystem = info.m_baseSolarSystem,
                GuildJoinPolicy = (int)info.m_joinType,
                LogoInfo = Convert2ProGuildLogoInfo(info.m_logoInfo),
                AllianceId = info.m_allianceId,
                AllianceName = info.m_allianceName,
                LeaderGameUserName = info.m_leaderGameUserName
            };
        }

        /// <summary>
        /// The fields the protocol form carries (the same set Convert2ProPlayerSimplestInfo
        /// writes); the rest keep their defaults.
        /// </summary>
        public static PlayerSimplestInfo Convert2PlayerSimplestInfo(ProPlayerSimplestInfo proInfo)
        {
            if (proInfo == null)
            {
                return null;
            }
            // Profession arrives as an int and is cast to ProfessionType without a range check.
            return new PlayerSimplestInfo
            {
                m_gameUserId = proInfo.PlayerGameUserId,
                m_name = proInfo.Name,
                m_avatarId = proInfo.AvatarId,
                m_level = proInfo.Level,
                m_profession = (ProfessionType)proInfo.Profession,
                m_guildId = proInfo.GuildId,
                m_guildCodeName = proInfo.GuildCodeName,
                m_allianceId = proInfo.AllianceId,
                m_allianceName = proInfo.AllianceName
            };
        }

        public static ProPlayerSimplestInfo Convert2ProPlayerSimplestInfo(PlayerSimplestInfo info)
        {
            if (info == null)
            {
                return null;
            }
            return new ProPlayerSimplestInfo
            {
                PlayerGameUserId = info.m_gameUserId,
                Name = info.m_name,
                AvatarId = info.m_avatarId,
                Level = info.m_level,
                Profession = (int)info.m_profession,
                GuildId = info.m_guildId,
                GuildCodeName = info.m_guildCodeName,
                AllianceId = info.m_allianceId,
                AllianceName = info.m_allianceName
            };
        }

        public static GuildBuildingInfo Convert2GuildBuildingInfo(ProGuildBuildingInfo proInfo)
        {
            if (proInfo == null)
            {
                return null;
            }
            // Type and status are cast from ints. The two status times are tick counts converted
            // to DateTime, where 0 gives DateTime.MinValue and out-of-range counts throw
            // ArgumentOutOfRangeException.
            GuildBuildingInfo info = new GuildBuildingInfo();
            info.m_buildingType = (GuildBuildingType)proInfo.Type;
            info.m_solarSystemId = proInfo.SolarSystemId;
            info.m_instanceId = proInfo.InstanceId;
            info.m_level = proInfo.Level;
            info.m_status = (GuildBuildingStatus)proInfo.Status;
            info.m_shieldMax = proInfo.ShieldMax;
            info.m_armorMax = proInfo.ArmorMax;
            info.m_currStatusStartTime = new System.DateTime(proInfo.CurrStatusStartTime);
            info.m_currStatusEndTime = new System.DateTime(proInfo.CurrStatusEndTime);
            return info;
        }
    }
}

/*
 * Read-only guild logic: id, name, code name, basic info, and simple star-map info for the guild
 * and its alliance.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildBasicLogicBase
    {
        UInt32 GetGuildId();
        string GetGuildName();
        string GetGuildCodeName();
        GuildBasicInfo GetBasicInfo();
        StarMapGuildSimpleInfo GetStarMapGuildSimpleInfo();
        StarMapAllianceSimpleInfo GetStarMapAllianceSimpleInfo();
    }
}

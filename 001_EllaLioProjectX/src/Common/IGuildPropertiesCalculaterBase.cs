/*
 * Declares per-solar-system lookups of a guild property as a Single value and of whether a
 * GuildFlag is set.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildPropertiesCalculaterBase
    {
        Single CalcGuildPropertiesById(Int32 solarSystemId, GuildPropertiesId propertiesId);
        bool CheckGuildFlag(Int32 solarSystemId, GuildFlag flag);
    }
}

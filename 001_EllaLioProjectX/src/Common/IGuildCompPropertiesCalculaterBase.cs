/*
 * Guild properties calculator component: adds and removes per-solar-system calculators and adds,
 * updates and removes building config providers, each keyed by solar system id and
 * GuildBuildingInfo.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildCompPropertiesCalculaterBase : IGuildPropertiesCalculaterBase
    {
        void AddSolarSystemPropertiesCalc(Int32 solarSystemId);

        void RemoveSolarSystemPropertiesCalc(Int32 solarSystemId);

        void AddGuildBuildingConfigProvider(Int32 solarSystemId, GuildBuildingInfo info);

        void UpdateGuildBuildingConfigProvider(Int32 solarSystemId, GuildBuildingInfo info);

        void RemoveGuildBuildingConfigProvider(Int32 solarSystemId, GuildBuildingInfo info);
    }
}

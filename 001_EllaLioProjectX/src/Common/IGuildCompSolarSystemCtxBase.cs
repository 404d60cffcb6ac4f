/*
 * Guild solar system context: flourish value per system, daily information-point income, and
 * recalculation of building effects.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildCompSolarSystemCtxBase : IGuildSolarSystemCtxBase
    {
        Int32 GetSolarSystemFlourishValue(Int32 solarSystemId);

        Int32 CalcDailyIncomeInformationPoint();

        void ReCalcGuildBuildingSolarSystemEffect(Int32 solarSystemId);
    }
}

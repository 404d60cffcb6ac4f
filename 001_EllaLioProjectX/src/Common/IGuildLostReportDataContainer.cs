/*
 * Declares loss report storage: building reports keyed by building instance id, and sovereignty
 * reports keyed by solar system id that can also be listed.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildLostReportDataContainer
    {
        BuildingLostReport GetBuildingLostReport(UInt64 buildingInsId);

        void AddBuildingLostReport(BuildingLostReport report);

        SovereignLostReport GetSovereignLostReport(int solarSystemId);

        void AddSovereignLostReport(SovereignLostReport report);

        List<SovereignLostReport> GetSovereignLostReportList();
    }
}

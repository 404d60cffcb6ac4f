/*
 * Declares access to loss reports: building reports can be added and read back by a 64-bit id,
 * sovereignty reports can only be added here.
 */
using System;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildLostReportBase
    {
        BuildingLostReport GetBuildingLostReport(UInt64 reportId);
        void AddBuildingLostReport(BuildingLostReport report);
        void AddSovereignLostReport(SovereignLostReport report);
    }
}

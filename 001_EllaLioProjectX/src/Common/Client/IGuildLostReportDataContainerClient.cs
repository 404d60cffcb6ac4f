/*
 * Container-side refresh of the sovereign lost report list; it extends no base interface.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildLostReportDataContainerClient
    {
        void RefleshSovereignLostReportList(List<SovereignLostReport> sovereignLostReportList);
    }
}

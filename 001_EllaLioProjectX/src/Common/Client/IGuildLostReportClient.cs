/*
 * Client lost-report interface that refreshes the sovereign lost report list and also returns it.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildLostReportClient : IGuildLostReportBase
    {
        void RefleshSovereignLostReportList(List<SovereignLostReport> sovereignLostReportList);

        List<SovereignLostReport> GetSovereignLostReportList();
    }
}

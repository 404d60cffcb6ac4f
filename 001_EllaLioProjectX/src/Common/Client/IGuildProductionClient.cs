/*
 * Client production calls with the same signatures as the production container: refresh the
 * production lines and set the data version.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildProductionClient : IGuildProductionBase
    {
        void RefreshProductionLineList(List<GuildProductionLineInfo> lineList);

        void SetGuildProductionDataVersion(uint version);
    }
}

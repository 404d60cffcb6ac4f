/*
 * Client container calls that refresh the production lines and set the production data version, as
 * separate calls.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client
{
    public interface IGuildDataContainerProductionClient
    {
        void RefreshProductionLineList(List<GuildProductionLineInfo> lineList);

        void SetGuildProductionDataVersion(uint version);
    }
}

/*
 * Declares read access to the guild's list of flagship operation log entries.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildFlagShipOptLogDataContainer
    {
        List<GuildFlagShipOptLogInfo> GetFlagShipOptLogInfoList();
    }
}

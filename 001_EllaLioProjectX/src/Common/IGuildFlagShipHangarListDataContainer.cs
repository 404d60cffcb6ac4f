/*
 * Declares the guild-wide set of hangar containers: adding one from a GuildFlagShipHangarBasicInfo
 * with a bool result, and lookup by instance id, by solar system id or all at once.
 */
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildFlagShipHangarListDataContainer
    {
        bool AddNewFlagShipHangarInfo(GuildFlagShipHangarBasicInfo basicInfo);

        IGuildFlagShipHangarDataContainer GetFlagShipHangarDSByInsId(UInt64 instanceId);

        IGuildFlagShipHangarDataContainer GetFlagShipHangarDSBySolarSystemId(Int32 solarSystemId);

        List<IGuildFlagShipHangarDataContainer> GetAllFlagShipHangarDS();
    }
}

/*
 * Declares the storage of one flagship hangar: ship slots addressed by slot index or by ship
 * instance id, and setters for the hangar's destroyed, recycled, level, instance id and
 * deployed-time state. Lookups take an includeDeleted flag that is false by default. Basic info
 * and the slot list each carry their own version number.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildFlagShipHangarDataContainer
    {
        IStaticFlagShipDataContainer GetShipDataContainer(int index, bool includeDeleted = false);

        IStaticFlagShipDataContainer GetShipDataContainer(UInt64 shipInstanceId, bool includeDeleted = false);

        /// <summary>
        /// SetShip places the ship from a store item index into hangarIndex using its config info
        /// and currTime, and returns the new ship container; UnsetShip takes only the hangar index.
        /// </summary>
        IStaticFlagShipDataContainer SetShip(int storeItemIndex, ConfigDataSpaceShipInfo confInfo, int hangarIndex,
                                             DateTime currTime);

        void UnsetShip(int hangarIndex);

        void SetShipHangarDestroyed(bool isDestroyed);

        void SetShipHangarRecycled(bool isRecycled);

        void UpdateShipHangarBuildingLevel(int level);

        void UpdateShipHangarInstanceId(ulong instanceId);

        void UpdateShipHangarDeployedTime(DateTime time);

        GuildFlagShipHangarBasicInfo GetReadOnlyBasicInfo();

        int GetBasicInfoVersion();

        int GetShipHangarSlotListVersion();

        List<IStaticFlagShipDataContainer> GetFlagShipDCList();
    }
}

/*
 * Declares hangar access: look up a ship's data by hangar index or instance id, place a ship into
 * a hangar index from a store item and its config, or unset a hangar index.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface IShipHangarListDataContainer
    {
        IStaticPlayerShipDataContainer GetShipDataContainer(int index);
        IStaticPlayerShipDataContainer GetShipDataContainer(ulong shipInstanceId);
        IStaticPlayerShipDataContainer SetShip(int storeItemIndex, ConfigDataSpaceShipInfo confInfo, int hangarIndex);
        void UnsetShip(int hangarIndex);
    }
}

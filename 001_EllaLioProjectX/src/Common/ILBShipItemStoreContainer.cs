/*
 * Exposes a ship's item store both as a data container and as a logic block.
 */
namespace EllaLio.ProjectX.Common
{
    public interface ILBShipItemStoreContainer
    {
        IShipItemStoreDataContainer GetShipItemStoreDataContainer();
        LogicBlockShipCompItemStoreBase GetLBShipItemStore();
    }
}

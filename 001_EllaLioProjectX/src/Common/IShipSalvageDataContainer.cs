/*
 * Tracks a daily ship salvage count: read it, increment it by one, or clear it.
 */
namespace EllaLio.ProjectX.Common
{
    public interface IShipSalvageDataContainer
    {
        int GetUsedDailyShipSalvageCount();
        void AddUsedDailyShipSalvageCount();
        void ClearUsedDailyShipSalvageCount();
    }
}

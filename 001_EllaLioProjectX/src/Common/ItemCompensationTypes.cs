/*
 * Enumerates who donates an item compensation, guild or player, and the status values a
 * compensation can hold.
 */
namespace EllaLio.ProjectX.Common
{
    public enum ItemCompensationDonatorType : int
    {
        Guild = 0,
        Player,
    }

    public enum ItemCompensationStatus:int
    {
        NotAvailable,
        WaitForCompensation,
        CompensationDone,
    }
}

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    /// <summary>
    /// The payload of a ship's "damage over time from a buff" event, as the logic block raises
    /// it to the ship's event dispatcher.
    /// </summary>
    public class SyncEventShipBufDotDamageClient
    {
    }
}

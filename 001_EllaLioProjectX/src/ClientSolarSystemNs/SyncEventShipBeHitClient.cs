namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    /// <summary>
    /// The payload of a ship's "hit by a synced bullet" event, as the logic block raises it
    /// to the ship's event dispatcher.
    /// </summary>
    public class SyncEventShipBeHitClient
    {
    }
}

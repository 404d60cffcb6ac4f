namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    /// <summary>
    /// The basic state block of a ship as the invisibility and blink callbacks of the ship event
    /// dispatcher receive it.
    /// </summary>
    public interface IShipBasicCtx
    {
    }
}

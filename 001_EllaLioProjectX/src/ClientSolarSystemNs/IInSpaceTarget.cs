namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    /// <summary>
    /// A target in space as the IFF, lock and hate callbacks of the ship event dispatcher receive
    /// it; the callbacks only hand it on to the client event center.
    /// </summary>
    public interface IInSpaceTarget
    {
    }
}

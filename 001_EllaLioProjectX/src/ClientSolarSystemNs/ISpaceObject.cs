namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    /// <summary>
    /// An object of the client solar system as the scene and state callbacks of the ship event
    /// dispatcher receive it; the callbacks only hand it on to the client event center.
    /// </summary>
    public interface ISpaceObject
    {
    }
}

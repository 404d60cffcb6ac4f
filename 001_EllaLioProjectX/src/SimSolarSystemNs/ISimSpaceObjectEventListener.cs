namespace EllaLio.ProjectX.SimSolarSystemNs
{
    /// <summary>
    /// Receives the events of a simulated space object. The ship events are declared on
    /// ISimSpaceShipEventListener, which extends this one.
    /// </summary>
    public interface ISimSpaceObjectEventListener
    {
    }
}

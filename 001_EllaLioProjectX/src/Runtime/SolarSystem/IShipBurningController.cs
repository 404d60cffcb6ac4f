namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// The burning (damaged hull) effects of a ship model, as its LOD controller hands them out.
    /// </summary>
    public interface IShipBurningController
    {
    }
}

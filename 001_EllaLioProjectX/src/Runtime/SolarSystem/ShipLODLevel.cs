namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// A ship's LOD levels, one for each ship LOD controller (SpaceShipLOD0/1/2Controller).
    /// </summary>
    public enum ShipLODLevel
    {
        L0 = 0,
        L1 = 1,
        L2 = 2,
        Max = 3,
    }
}

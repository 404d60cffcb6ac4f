namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    /// <summary>
    /// The solar system scene's layers, as indexes into the task's layer array (the order of its
    /// LayerDescArray).
    /// </summary>
    public enum SceneLayerType
    {
        ShipLayer,
        CelestialLayer,
        HUDLayer,
    }
}

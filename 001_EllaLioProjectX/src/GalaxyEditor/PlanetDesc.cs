namespace EllaLio.ProjectX.GalaxyEditor
{
    /// <summary>
    /// Editor component for a planet placed in a solar system (SolarSystemDesc.m_planetDescs).
    /// </summary>
    public class PlanetDesc : GalaxyObjectDescBase
    {
    }
}

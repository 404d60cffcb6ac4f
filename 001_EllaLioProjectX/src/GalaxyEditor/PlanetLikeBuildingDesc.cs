namespace EllaLio.ProjectX.GalaxyEditor
{
    /// <summary>
    /// Editor component for a planet-sized building placed in a solar system (SolarSystemDesc.m_planetLikeBuildingDescs).
    /// </summary>
    public class PlanetLikeBuildingDesc : GalaxyObjectDescBase
    {
    }
}

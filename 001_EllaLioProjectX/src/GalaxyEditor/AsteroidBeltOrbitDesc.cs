namespace EllaLio.ProjectX.GalaxyEditor
{
    /// <summary>
    /// Editor component for the asteroid belt orbit of a solar system (SolarSystemDesc.m_asteroidBeltDesc).
    /// </summary>
    public class AsteroidBeltOrbitDesc : GalaxyObjectDescBase
    {
    }
}

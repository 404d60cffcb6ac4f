namespace EllaLio.ProjectX.GalaxyEditor
{
    /// <summary>
    /// Editor component for a moon placed around a planet.
    /// </summary>
    public class MoonDesc : GalaxyObjectDescBase
    {
    }
}

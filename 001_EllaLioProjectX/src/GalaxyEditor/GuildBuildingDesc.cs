namespace EllaLio.ProjectX.GalaxyEditor
{
    /// <summary>
    /// Editor component for a guild building placed in a solar system (SolarSystemDesc.m_guildBuildingDescs).
    /// </summary>
    public class GuildBuildingDesc : GalaxyObjectDescBase
    {
    }
}

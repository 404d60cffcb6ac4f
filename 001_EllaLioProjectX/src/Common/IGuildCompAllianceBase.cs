namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's alliance component as the other components reach it.
    /// </summary>
    public interface IGuildCompAllianceBase : IGuildAllianceBase
    {
    }
}

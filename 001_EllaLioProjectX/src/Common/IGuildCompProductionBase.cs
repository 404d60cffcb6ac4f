namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's production component as the other components reach it.
    /// </summary>
    public interface IGuildCompProductionBase : IGuildProductionBase
    {
    }
}

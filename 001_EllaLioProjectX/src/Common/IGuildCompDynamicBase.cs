namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's dynamic component as the other components reach it.
    /// </summary>
    public interface IGuildCompDynamicBase : IGuildDynamicBase
    {
    }
}

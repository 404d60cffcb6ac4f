namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's item store component as the other components reach it.
    /// </summary>
    public interface IGuildCompItemStoreBase : IGuildItemStoreBase
    {
    }
}

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's moments component as the other components reach it.
    /// </summary>
    public interface IGuildCompMomentsBase : IGuildMomentsBase
    {
    }
}

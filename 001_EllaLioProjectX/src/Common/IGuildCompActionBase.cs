namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's action component as the other components reach it.
    /// </summary>
    public interface IGuildCompActionBase : IGuildActionBase
    {
    }
}

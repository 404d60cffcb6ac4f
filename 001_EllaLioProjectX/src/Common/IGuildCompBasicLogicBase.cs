namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's basic logic component as the other components reach it.
    /// </summary>
    public interface IGuildCompBasicLogicBase : IGuildBasicLogicBase
    {
    }
}

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's compensation component as the other components reach it.
    /// </summary>
    public interface IGuildCompCompensationBase : IGuildCompensationBase
    {
    }
}

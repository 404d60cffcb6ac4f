namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's join apply component as the other components reach it; the client reads its data
    /// through the guild data container.
    /// </summary>
    public interface IGuildCompJoinApplyBase
    {
    }
}

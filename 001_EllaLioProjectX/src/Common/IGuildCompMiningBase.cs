namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's mining component as the other components reach it.
    /// </summary>
    public interface IGuildCompMiningBase : IGuildMiningBase
    {
    }
}

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's battle component as the other components reach it.
    /// </summary>
    public interface IGuildCompBattleBase : IGuildBattleBase
    {
    }
}

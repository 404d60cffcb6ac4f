namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// The guild's diplomacy component as the other components reach it.
    /// </summary>
    public interface IGuildCompDiplomacyBase : IGuildDiplomacyBase
    {
    }
}

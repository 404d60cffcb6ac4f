namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// How a player, guild or alliance stands toward the player. None means no standing is set.
    /// </summary>
    public enum DiplomacyState
    {
        None,
        Friend,
        Neutral,
        Enemy,
    }
}

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// How the player's diplomacy list ranks another player: no relation, friend or enemy.
    /// </summary>
    public enum DiplomacyType
    {
        None,
        Friend,
        Enemy,
    }
}

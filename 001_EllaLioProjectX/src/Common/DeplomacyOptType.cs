namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// A change to a diplomacy list. The protocol carries it as an int, so the numbers are shared
    /// with the server.
    /// </summary>
    public enum DeplomacyOptType
    {
        Invalid,
        FriendAdd,
        FriendRemove,
        EnemyAdd,
        EnemyRemove,
    }
}

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// What a chat message carries; the protocol sends it as an int.
    /// </summary>
    public enum ChatContentType
    {
        Text,
        Voice,
        Location,
        Item,
        Player,
        TeamInvite,
        Ship,
        KillRecord,
        DelegateMission,
        Guild,
        SailReport,
        GuildBattleReport,
    }
}

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// What a guild battle waits for, as the client shows it; a battle info's Status holds it as
    /// a ushort.
    /// </summary>
    public enum GuildBattleClientStatus : ushort
    {
        PreparingForAttack,
        WaitingForDefend,
        WaitingForBossBattle,
    }
}

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// What happened during an invasion of a delegated mission: a defending or invading player
    /// came or went or died, or a captain of either side died. The protocol carries it as an
    /// int.
    /// </summary>
    public enum DelegateMissionInvadeEventType
    {
        DefensePlayerEnter,
        DefensePlayerLeave,
        DefensePlayerDead,
        DefenseCaptainDead,
        InvadePlayerEnter,
        InvadePlayerLeave,
        InvadePlayerDead,
        InvadeCaptainDead,
    }
}

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// State of a guild compensation for a lost ship: not started, going on, or closed.
    /// </summary>
    public enum CompensationStatus
    {
        NotStart,
        Ongoing,
        Closed,
    }
}

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// Why a guild compensation was closed. The protocol carries it as an int.
    /// </summary>
    public enum CompensationCloseReason
    {
        None,
        Completed,
        Expired,
        ClosedByGuild,
    }
}

namespace EllaLio.ProjectX.Common
{
    /// <summary>
    /// State of a delegated mission. Working and Invading are running states; the others end it.
    /// </summary>
    public enum DelegateMissionState
    {
        Working,
        Invading,
        Complete,
        Cancel,
        CancelByPlayer,
    }
}

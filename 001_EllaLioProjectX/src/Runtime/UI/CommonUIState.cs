namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The two states that most panels' state controllers have, by their state names.
    /// </summary>
    public enum CommonUIState
    {
        Show,
        Close,
    }
}

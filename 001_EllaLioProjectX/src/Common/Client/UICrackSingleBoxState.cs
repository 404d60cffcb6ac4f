namespace EllaLio.ProjectX.Common.Client
{
    /// <summary>
    /// The display state of a cracked box: its item just came out and is still to be shown
    /// (0, as the crack screen tests), or its opening animation has played.
    /// </summary>
    public enum UICrackSingleBoxState
    {
        CrackSingleBoxState_OnCrackItem = 0,
        CrackSingleBoxState_Cracked = 1,
    }
}

namespace EllaLio.ZendaNex.Runtime
{
    /// <summary>
    /// What PlaySound does when the same sound is already playing.
    /// </summary>
    public enum PlaySoundOption
    {
        // Play at once, beside the one playing.
        Immediately,
        // Stop the one playing and play again.
        ReplaceSameSound,
        // Do not play while the same sound plays.
        DodgeSameSound,
    }
}

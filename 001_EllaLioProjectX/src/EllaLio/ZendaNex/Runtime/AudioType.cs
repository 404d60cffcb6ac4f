namespace EllaLio.ZendaNex.Runtime
{
    /// <summary>
    /// The channels the audio manager plays on; each can be stopped or muted on its own.
    /// </summary>
    public enum AudioType
    {
        BGMusic,
        Sound,
        NpcSpeech,
        PlayerVoice,
    }
}

// Stand-in for CRIWARE (CRI ADX): one playback started by a CriAtomExPlayer.
public struct CriAtomExPlayback
{
    public enum Status
    {
        Prep,
        Playing,
        Removed,
    }

    readonly CriAtomExPlayer m_player;

    internal CriAtomExPlayback(CriAtomExPlayer player, uint id)
    {
        m_player = player;
        this.id = id;
    }

    public uint id { get; private set; }

    public Status GetStatus()
    {
        return m_player == null ? Status.Removed : m_player.GetPlaybackStatus(id);
    }

    public void Stop()
    {
        if (m_player != null)
        {
            m_player.StopPlayback(id);
        }
    }
}

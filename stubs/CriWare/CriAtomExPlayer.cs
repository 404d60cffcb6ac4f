// Stand-in for CRIWARE (CRI ADX): a player of cues. No cue data is loaded, so a cue has no
// length: a playback plays until the next Update, then is removed; a looping one plays until it is
// stopped.
using System.Collections.Generic;

public class CriAtomExPlayer
{
    static uint s_nextPlaybackId = 1;

    readonly Dictionary<uint, CriAtomExPlayback.Status> m_playbacks = new Dictionary<uint, CriAtomExPlayback.Status>();
    readonly HashSet<uint> m_loopingPlaybacks = new HashSet<uint>();
    readonly Dictionary<string, float> m_aisacControls = new Dictionary<string, float>();

    public CriAtomExPlayback Start(bool loop = false)
    {
        uint id = s_nextPlaybackId++;
        m_playbacks[id] = CriAtomExPlayback.Status.Playing;
        if (loop)
        {
            m_loopingPlaybacks.Add(id);
        }
        return new CriAtomExPlayback(this, id);
    }

    public void Stop()
    {
        foreach (uint id in new List<uint>(m_playbacks.Keys))
        {
            StopPlayback(id);
        }
    }

    public void SetAisacControl(string controlName, float value)
    {
        m_aisacControls[controlName] = value;
    }

    internal CriAtomExPlayback.Status GetPlaybackStatus(uint id)
    {
        CriAtomExPlayback.Status status;
        return m_playbacks.TryGetValue(id, out status) ? status : CriAtomExPlayback.Status.Removed;
    }

    internal void StopPlayback(uint id)
    {
        m_playbacks.Remove(id);
        m_loopingPlaybacks.Remove(id);
    }

    /// <summary>Ends every playback that is not looping.</summary>
    internal void Update()
    {
        foreach (uint id in new List<uint>(m_playbacks.Keys))
        {
            if (!m_loopingPlaybacks.Contains(id))
            {
                m_playbacks.Remove(id);
            }
        }
    }
}

// Stand-in for CRIWARE (CRI ADX): the component that plays cues at its GameObject's position.
using UnityEngine;

public class CriAtomSource : MonoBehaviour
{
    CriAtomExPlayer m_player;

    public string cueSheet = string.Empty;
    public string cueName = string.Empty;
    public bool loop;
    public bool use3dPositioning = true;

    public CriAtomExPlayer player
    {
        get
        {
            if (m_player == null)
            {
                m_player = new CriAtomExPlayer();
            }
            return m_player;
        }
    }

    public CriAtomExPlayback Play()
    {
        return Play(cueName);
    }

    public CriAtomExPlayback Play(string cueName)
    {
        // This stub ignores cueName and cueSheet, unlike CRIWARE, which plays the named cue.
        return player.Start(loop);
    }

    public void Stop()
    {
        player.Stop();
    }

    public void SetAisacControl(string controlName, float value)
    {
        player.SetAisacControl(controlName, value);
    }

    void Update()
    {
        if (m_player != null)
        {
            m_player.Update();
        }
    }

    void OnDestroy()
    {
        if (m_player != null)
        {
            m_player.Stop();
        }
    }
}

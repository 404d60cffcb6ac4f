// Stand-in for CRIWARE (CRI Sofdec): the component that plays a movie onto a UI graphic.
using UnityEngine;

public class CriManaMovieControllerForUI : MonoBehaviour
{
    CriMana.Player m_player;

    public string moviePath;

    public CriMana.Player player
    {
        get
        {
            if (m_player == null)
            {
                m_player = new CriMana.Player();
                if (!string.IsNullOrEmpty(moviePath))
                {
                    m_player.SetFile(null, moviePath);
                }
            }
            return m_player;
        }
    }

    public void Play()
    {
        player.Start();
    }

    public void Stop()
    {
        player.Stop();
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
            m_player.Dispose();
            m_player = null;
        }
    }
}

using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    /// <summary>
    /// Plays interface sounds through the game manager's audio manager.
    /// </summary>
    public class UISoundPlayer
    {
        public void PlayUISound(string soundName)
        {
            GameManager gameManager = GameManager.Instance;
            if (gameManager == null || gameManager.AudioManager == null)
            {
                return;
            }
            gameManager.AudioManager.PlaySound(soundName);
        }
    }
}

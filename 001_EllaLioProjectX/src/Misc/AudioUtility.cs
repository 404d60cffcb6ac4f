/*
 * Applies the saved mute settings to the game's AudioManager. A key that exists is read through
 * CommonUIUtil, where 0 means muted, and an absent key leaves that channel unmuted.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.Utils;
using IL;
using EllaLio.ProjectX.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Misc
{
    public class AudioUtility
    {
        public static void SetMuteState()
        {
            // Without a GameManager nothing is read or applied.
            if (GameManager.Instance == null)
            {
                return;
            }
            bool backgroundMusicMuteState = false;
            bool soundEffectMuteState = false;
            if (PlayerPrefs.HasKey("BackgroundMusicState"))
            {
                // A stored 1 gives false (unmuted), and a stored 0 gives true (muted).
                backgroundMusicMuteState = (CommonUIUtil.GetClientPlayerPrefsInt("BackgroundMusicState") == 0);
            }
            if (PlayerPrefs.HasKey("SoundEffectState"))
            {
                soundEffectMuteState = (CommonUIUtil.GetClientPlayerPrefsInt("SoundEffectState") == 0);
            }
            GameManager.Instance.AudioManager.SetMuteState(backgroundMusicMuteState, soundEffectMuteState, false, soundEffectMuteState);
        }
    }
}

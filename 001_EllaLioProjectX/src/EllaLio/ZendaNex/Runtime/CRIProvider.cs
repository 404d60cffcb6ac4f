// The game's CRI sound provider: plays and stops cues on a CriAtomSource and keeps, per source
// and cue, the playbacks it started (CriPlayBackInfo), so that the play options can see whether
// the same sound is still playing.
using System.Collections.Generic;

namespace EllaLio.ZendaNex.Runtime
{
    public class CRIProvider
    {
        private readonly Dictionary<CriAtomSource, Dictionary<string, CriPlayBackInfo>> m_playBackInfos =
            new Dictionary<CriAtomSource, Dictionary<string, CriPlayBackInfo>>();

        private readonly List<CriAtomExPlayback> m_removePlayBackList = new List<CriAtomExPlayback>();

        /// <summary>
        /// Immediately plays beside any earlier playback of the cue, DodgeSameSound skips the cue
        /// while it still plays on this source, ReplaceSameSound stops it first.
        /// </summary>
        public void PlaySound(string soundName, PlaySoundOption playSoundOption, bool isLoop, CriAtomSource source)
        {
            if (source == null || string.IsNullOrEmpty(soundName))
            {
                return;
            }
            Dictionary<string, CriPlayBackInfo> infos = GetPlayBackInfos(source);
            CriPlayBackInfo info;
            if (infos.TryGetValue(soundName, out info) && !info.CheckStatus(m_removePlayBackList))
            {
                infos.Remove(soundName);
                info = null;
            }
            if (info != null)
            {
                if (playSoundOption == PlaySoundOption.DodgeSameSound && info.IsPlayBackPlaying())
                {
                    return;
                }
                if (playSoundOption == PlaySoundOption.ReplaceSameSound)
                {
                    info.StopPlayBack();
                }
            }
            source.loop = isLoop;
            CriAtomExPlayback playback = source.Play(soundName);
            if (info == null)
            {
                infos[soundName] = new CriPlayBackInfo(source.cueSheet, soundName, playback);
            }
            else
            {
                info.AddPlayBack(playback);
            }
        }

        public void StopSound(string soundName, CriAtomSource source)
        {
            Dictionary<string, CriPlayBackInfo> infos;
            CriPlayBackInfo info;
            if (source == null || !m_playBackInfos.TryGetValue(source, out infos) || !infos.TryGetValue(soundName, out info))
            {
                return;
            }
            info.StopPlayBack();
            infos.Remove(soundName);
        }

        private Dictionary<string, CriPlayBackInfo> GetPlayBackInfos(CriAtomSource source)
        {
            Dictionary<string, CriPlayBackInfo> infos;
            if (!m_playBackInfos.TryGetValue(source, out infos))
            {
                infos = new Dictionary<string, CriPlayBackInfo>();
                m_playBackInfos[source] = infos;
            }
            return infos;
        }
    }
}

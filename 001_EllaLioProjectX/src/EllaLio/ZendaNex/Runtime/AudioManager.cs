using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime
{
    /// <summary>
    /// Plays the game's audio by channel (AudioType): one background music, sounds, NPC speech
    /// and player voices. It keeps what plays on each channel, its volume and loop, and ends a
    /// sound when its clip has played through (a cue without a clip ends at the next tick
    /// unless it loops). Each channel can be muted by the player or silenced for a while
    /// (SetVolumeToZero) without stopping what plays.
    /// </summary>
    public class AudioManager
    {
        protected class PlayingAudio
        {
            public AudioType m_type;
            public string m_name;
            public AudioClip m_clip;
            public float m_volume;
            public bool m_isLoop;
            public float? m_endTime;
        }

        protected readonly List<PlayingAudio> m_playingList = new List<PlayingAudio>();
        protected readonly Dictionary<AudioType, bool> m_muteStateDict = new Dictionary<AudioType, bool>();
        protected readonly Dictionary<AudioType, bool> m_volumeZeroDict = new Dictionary<AudioType, bool>();

        /// <summary>
        /// Drops what has played through.
        /// </summary>
        public void Tick()
        {
            var now = Time.unscaledTime;
            m_playingList.RemoveAll((item) => !item.m_isLoop && (item.m_endTime == null || item.m_endTime.Value <= now));
        }

        public void PlaySound(string soundName, AudioClip clip = null, PlaySoundOption option = PlaySoundOption.Immediately,
            bool isLoop = false, float volume = 1f)
        {
            if (option == PlaySoundOption.DodgeSameSound && IsAudioPlaying(AudioType.Sound, soundName))
            {
                return;
            }
            if (option == PlaySoundOption.ReplaceSameSound)
            {
                StopAudio(AudioType.Sound, soundName);
            }
            Play(AudioType.Sound, soundName, clip, isLoop, volume);
        }

        /// <summary>
        /// NPC speech: a new line stops the one speaking.
        /// </summary>
        public void PlaySpeech(string speechName, float volume = 1f)
        {
            StopAudio(AudioType.NpcSpeech);
            Play(AudioType.NpcSpeech, speechName, null, false, volume);
        }

        /// <summary>
        /// One music at a time, looping; the same music goes on unless isInterruptSame.
        /// </summary>
        public void PlayBackGroundMusic(string musicName, bool isInterruptSame = false)
        {
            if (!isInterruptSame && IsAudioPlaying(AudioType.BGMusic, musicName))
            {
                return;
            }
            StopAudio(AudioType.BGMusic);
            Play(AudioType.BGMusic, musicName, null, true, 1f);
        }

        /// <summary>
        /// A recorded voice (chat): it stops the voice playing.
        /// </summary>
        public void PlayPlayerVoice(AudioClip clip, float volume = 1f)
        {
            if (clip == null)
            {
                return;
            }
            StopAudio(AudioType.PlayerVoice);
            Play(AudioType.PlayerVoice, clip.name, clip, false, volume);
        }

        /// <summary>
        /// Stops what plays on the channel, or only the sound of that name.
        /// </summary>
        public void StopAudio(AudioType type, string name = null)
        {
            m_playingList.RemoveAll((item) => item.m_type == type && (name == null || item.m_name == name));
        }

        public bool IsAudioPlaying(AudioType type, string name = null)
        {
            var now = Time.unscaledTime;
            return m_playingList.Exists((item) => item.m_type == type
                && (name == null || item.m_name == name)
                && (item.m_isLoop || (item.m_endTime != null && item.m_endTime.Value > now)));
        }

        /// <summary>
        /// Silences the channels given true and gives the others back their volume.
        /// </summary>
        public void SetVolumeToZero(bool bgMusic = false, bool sound = false, bool npcSpeech = false, bool playerVoice = false)
        {
            m_volumeZeroDict[AudioType.BGMusic] = bgMusic;
            m_volumeZeroDict[AudioType.Sound] = sound;
            m_volumeZeroDict[AudioType.NpcSpeech] = npcSpeech;
            m_volumeZeroDict[AudioType.PlayerVoice] = playerVoice;
        }

        /// <summary>
        /// The player's mute settings for each channel.
        /// </summary>
        public void SetMuteState(bool bgMusicMute, bool soundMute, bool npcSpeechMute, bool playerVoiceMute)
        {
            m_muteStateDict[AudioType.BGMusic] = bgMusicMute;
            m_muteStateDict[AudioType.Sound] = soundMute;
            m_muteStateDict[AudioType.NpcSpeech] = npcSpeechMute;
            m_muteStateDict[AudioType.PlayerVoice] = playerVoiceMute;
        }

        /// <summary>
        /// The volume a sound of the channel is heard at now: 0 while muted or silenced.
        /// </summary>
        public float GetEffectiveVolume(AudioType type, float volume)
        {
            bool isOff;
            if ((m_muteStateDict.TryGetValue(type, out isOff) && isOff)
                || (m_volumeZeroDict.TryGetValue(type, out isOff) && isOff))
            {
                return 0f;
            }
            return volume;
        }

        protected void Play(AudioType type, string name, AudioClip clip, bool isLoop, float volume)
        {
            var item = new PlayingAudio();
            item.m_type = type;
            item.m_name = name;
            item.m_clip = clip;
            item.m_volume = volume;
            item.m_isLoop = isLoop;
            if (clip != null)
            {
                item.m_endTime = Time.unscaledTime + clip.length;
            }
            m_playingList.Add(item);
        }
    }
}

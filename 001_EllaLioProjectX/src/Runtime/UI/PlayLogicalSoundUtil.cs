/*
 * Lets UI code play, stop and query sounds by LogicalSoundResTableID. Each method casts the enum
 * to an int, fetches that row of the logical sound table and hands the row's CueName to
 * GameManager.Instance.AudioManager. The three PlaySound variants also pass the row's IsAudioLoop,
 * so looping is decided by config, not by the caller.
 */
using EllaLio.ZendaNex.Runtime;
using UnityEngine;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Runtime;
using AudioType = EllaLio.ZendaNex.Runtime.AudioType;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// 给UI层调用，用于播放逻辑层的声音
    /// </summary>
    public class PlayLogicalSoundUtil
    {
        /// <summary>
        /// 播放声音，独立音轨，播放同时存在的多个相同声音。
        /// </summary>
        /// <param name="id">联机表中的ID</param>
        /// <param name="audioClip">如使用借鉴的AudioClip，直接传入。</param>
        /// <param name="volume">声音大小</param>
        public static void PlaySoundIndependently(LogicalSoundResTableID id, AudioClip audioClip = null,
            float volume = 1f)
        {
            var info = ConfigDataLoader.GetConfigDataLogicalSoundResTable((int) id);
            // PlaySoundOption.Immediately is the only thing that sets this variant apart from the
            // next two, which pass DodgeSameSound and ReplaceSameSound instead. How an
            // already-playing cue is treated is left entirely to the audio manager.
            GameManager.Instance.AudioManager.PlaySound(info.CueName, audioClip, PlaySoundOption.Immediately,
                info.IsAudioLoop, volume);
        }

        /// <summary>
        /// 播放声音，独立音轨，播放同时存在的多个不同的声音，避免相同的声音同时播放。
        /// </summary>
        /// <param name="id">联机表中的ID</param>
        /// <param name="audioClip">如使用借鉴的AudioClip，直接传入。</param>
        /// <param name="volume">声音大小</param>
        public static void PlaySoundOnlyOnce(LogicalSoundResTableID id, AudioClip audioClip = null,
            float volume = 1f)
        {
            var info = ConfigDataLoader.GetConfigDataLogicalSoundResTable((int) id);
            GameManager.Instance.AudioManager.PlaySound(info.CueName, audioClip, PlaySoundOption.DodgeSameSound,
                info.IsAudioLoop, volume);
        }

        /// <summary>
        /// 播放声音，独立音轨，播放唯一的声音。
        /// </summary>
        /// <param name="id">联机表中的ID</param>
        /// <param name="audioClip">如使用借鉴的AudioClip，直接传入。</param>
        /// <param name="volume">声音大小</param>
        public static void PlaySoundReplacement(LogicalSoundResTableID id, AudioClip audioClip = null,
            float volume = 1)
        {
            var info = ConfigDataLoader.GetConfigDataLogicalSoundResTable((int) id);
            // The volume default here is the int literal 1, which converts implicitly to 1f, the
            // same as the other variants.
            GameManager.Instance.AudioManager.PlaySound(info.CueName, audioClip, PlaySoundOption.ReplaceSameSound,
                info.IsAudioLoop, volume);
        }

        /// <summary>
        /// 停止当前id对应的声音播放
        /// </summary>
        /// <param name="id"></param>
        public static void StopSound(LogicalSoundResTableID id)
        {
            var info = ConfigDataLoader.GetConfigDataLogicalSoundResTable((int) id);
            // Stopping goes by AudioType.Sound and the row's CueName alone, so the AudioClip
            // passed when playing takes no part in finding the sound.
            GameManager.Instance.AudioManager.StopAudio(AudioType.Sound, info.CueName);
        }

        /// <summary>
        /// 判断当前id对应的声音播放是否处于播放状态
        /// </summary>
        /// <param name="id"></param>
        public static void IsSoundPlaying(LogicalSoundResTableID id)
        {
            var info = ConfigDataLoader.GetConfigDataLogicalSoundResTable((int) id);
            GameManager.Instance.AudioManager.IsAudioPlaying(AudioType.Sound, info.CueName);
        }

        /// <summary>
        /// Speech and background music take only the cue name from the row. The row's loop flag is
        /// not forwarded to them.
        /// </summary>
        public static void PlaySpeech(LogicalSoundResTableID id, float volume = 1.0f)
        {
            var info = ConfigDataLoader.GetConfigDataLogicalSoundResTable((int) id);
            GameManager.Instance.AudioManager.PlaySpeech(info.CueName,volume);
        }
        
        public static void PlayBackGroundMusic(LogicalSoundResTableID id,bool isInterruptSame = true)
        {
            var info = ConfigDataLoader.GetConfigDataLogicalSoundResTable((int) id);
            // isInterruptSame is forwarded unchanged, so its default of true applies to every
            // caller that omits it.
            GameManager.Instance.AudioManager.PlayBackGroundMusic(info.CueName, isInterruptSame);
        }
    }
}

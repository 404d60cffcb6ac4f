/*
 * Plays a video through a CRI Mana UI movie controller and shows its subtitles in a UI Text,
 * choosing the audio track and subtitle channel from the current localization before each play.
 * The caller is expected to call PlayCG, then Tick once per frame. Tick either fires the
 * registered end action when playback reaches PlayEnd, or copies the native subtitle bytes into
 * one of two managed buffers. The two buffers alternate so a Text update only happens when the
 * subtitle bytes change. CriVideoPlayerCreator is the factory that builds this player for a
 * GameObject.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime
{
    public class CriVideoPlayer : IVideoPlayer
    {
        public CriVideoPlayer(GameObject go)
        {
            // Passing true makes both lookups include inactive children; either field stays null
            // if no match is found, and Tick then skips its work.
            m_videoPlayer = go.GetComponentInChildren<CriManaMovieControllerForUI>(true);
            m_subTitleText = go.GetComponentInChildren<Text>(true);
            // The two buffers start as current and last and are swapped by reference in Tick, so
            // no array is allocated per frame.
            m_currSubtitleBuffer = m_subtitleBuffer1;
            m_lastSubtitleBuffer = m_subtitleBuffer2;
        }

        public void Tick()
        {
            // The end action runs before m_isPlaying is cleared, and the flag makes it fire once
            // per playback; the action is kept for later plays.
            if (m_isPlaying && m_videoPlayer != null && m_videoPlayer.player.status == CriMana.Player.Status.PlayEnd)
            {
                if (m_endAction != null)
                    m_endAction();

                m_isPlaying = false;
                OnCgEnd();
            }
            //如果启动了字幕功能，需要刷新字幕
            else if(m_isPlaying && m_videoPlayer!=null && m_videoPlayer.player.status == CriMana.Player.Status.Playing && m_subTitleText !=null )
            {
                //刷新字幕文本
                System.Array.Clear(m_currSubtitleBuffer, 0, SubtitleBufferSize);

                // Caps the copy at the buffer size: a subtitleSize of 300 copies 256 bytes, while
                // 40 copies 40 and leaves the cleared tail at zero.
                var bufferSize = m_videoPlayer.player.subtitleSize > SubtitleBufferSize? SubtitleBufferSize: m_videoPlayer.player.subtitleSize;

                Marshal.Copy(m_videoPlayer.player.subtitleBuffer, m_currSubtitleBuffer, 0, bufferSize);

                // All 256 bytes are compared, which is valid because both buffers were zeroed
                // before they were filled.
                if (!IsSubtitileBuffTheSame(m_currSubtitleBuffer, m_lastSubtitleBuffer, SubtitleBufferSize))
                {
                    m_subTitleText.text = Encoding.UTF8.GetString( m_currSubtitleBuffer);
                    //以下交换buffer
                    byte[] tmp = m_lastSubtitleBuffer;

                    // After the swap, the text just shown is kept as the last buffer, and the
                    // older array is cleared and refilled next tick.
                    m_lastSubtitleBuffer = m_currSubtitleBuffer;

                    m_currSubtitleBuffer = tmp;
                }
            }
        }        

        /// <summary>
        /// The track and file are set before Play; the volume is applied afterwards from the music
        /// setting, so it is 0 when music is off.
        /// </summary>
        public void PlayCG(string cgResPath)
        {
            CGSettingBeforePlay(cgResPath);

            m_videoPlayer.Play();
            m_isPlaying = true;
            
            // Mute is applied after Play starts; the volume follows the current music setting for
            // each playback.
            OnSoundMute(!PlayerCtx.GetLBUserSetting().GetMusicState());
        }

        public void RegisterEndAction(Action endAction)
        {
            m_endAction = endAction;
        }

        public void StopCG()
        {
            m_videoPlayer.Stop();
            OnCgEnd();
        }

        protected void CGSettingBeforePlay(string cgResPath)
        {
            //  音轨默认跟随当前语言
            LanguageType currentLanguage = LanguageType.LanguageType_English;
            // Looks for the first language entry whose SimpleName matches the current
            // localization; with no match, English is kept.
            var allLanguages = ConfigDataHelper.ConfigDataLoader.GetAllConfigDataLanguageInfo();

            foreach (var keyValue in allLanguages)
            {
                if (keyValue.Value.SimpleName == GameManager.Instance.CurrLocalization)
                {
                    currentLanguage = keyValue.Value.LanguageType;
                    break;
                }
            }

            // Any language other than the three listed uses the English track and channel.
            switch (currentLanguage)
            {
                case LanguageType.LanguageType_Chinese:
                    m_videoPlayer.player.SetAudioTrack(ChineseAudioTrack);
                    m_videoPlayer.player.SetSubtitleChannel(ChineseSubtitleChannel);
                    break;
                case LanguageType.LanguageType_English:
                    m_videoPlayer.player.SetAudioTrack(EnglishAndioTrack);
                    m_videoPlayer.player.SetSubtitleChannel(EnglishSubtitleChannel);
                    break;
                case LanguageType.LanguageType_TaiWan:
                    m_videoPlayer.player.SetAudioTrack(TraditionalChAndioTrack);
                    m_videoPlayer.player.SetSubtitleChannel(TraditionalChSubtitleChannel);
                    break;
                default:
                    m_videoPlayer.player.SetAudioTrack(EnglishAndioTrack);
                    m_videoPlayer.player.SetSubtitleChannel(EnglishSubtitleChannel);
                    break;
            }

            // Sets the file only after the track and channel are chosen.
            m_videoPlayer.player.SetFile(null, cgResPath);
        }

        /// <summary>
        /// Returns false at the first differing byte; size must not exceed either array's length.
        /// </summary>
        protected bool IsSubtitileBuffTheSame(byte[] srcBuff, byte[] destBuff, int size)
        {
            for(int i = 0;i < size; i++)
            {
                if (srcBuff[i] != destBuff[i])
                    return false;
            }

            return true;
        }

        private void OnCgEnd()
        {
        }
                
        /// <summary>
        /// The null checks let the call run safely when no controller was found.
        /// </summary>
        private void OnSoundMute(bool isMute)
        {
            if (m_videoPlayer != null && m_videoPlayer.player != null)
                m_videoPlayer.player.SetVolume(isMute ? 0.0f : 1.0f);
        }

        /// <summary>
        /// Is null when the game's PlayerContext is not a ProjectXPlayerContext.
        /// </summary>
        protected ProjectXPlayerContext PlayerCtx
        {
            get
            {
                return GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            }
        }

        protected bool m_isPlaying = false;

        protected Action m_endAction =null;

        protected Text m_subTitleText = null;

        protected CriManaMovieControllerForUI m_videoPlayer;

        #region 字幕功能

        /// <summary>
        /// Upper bound on the subtitle bytes read per tick; longer native subtitles are cut to this
        /// length.
        /// </summary>
        protected const int SubtitleBufferSize = 256;

        protected byte[] m_lastSubtitleBuffer;

        protected byte[] m_currSubtitleBuffer;

        protected byte[] m_subtitleBuffer1 = new byte[SubtitleBufferSize];

        protected byte[] m_subtitleBuffer2 = new byte[SubtitleBufferSize];

        const int ChineseSubtitleChannel = 0;

        const int EnglishSubtitleChannel = 1;

        const int TraditionalChSubtitleChannel = 2;

        const int ChineseAudioTrack = 0;

        const int EnglishAndioTrack = 1;

        const int TraditionalChAndioTrack = 1;

        #endregion
    }

    public class CriVideoPlayerCreator : IVideoPlayerCreator
    {
        public IVideoPlayer CreateVideoPlayer(GameObject go)
        {
            return new CriVideoPlayer(go);
        }
    }
}

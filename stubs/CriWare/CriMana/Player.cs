// Stand-in for CRIWARE (CRI Sofdec): a movie player. No movie is decoded: a started movie plays
// until the next Update, then reports PlayEnd; its subtitle buffer stays empty.
using System;
using System.Runtime.InteropServices;

namespace CriMana
{
    public class Player : IDisposable
    {
        public enum Status
        {
            Stop,
            Dechead,
            WaitPrep,
            Prep,
            Ready,
            Playing,
            PlayEnd,
            Error,
        }

        const int SubtitleBufferSize = 256;

        IntPtr m_subtitleBuffer;
        Status m_status = Status.Stop;
        string m_moviePath;
        int m_audioTrack;
        int m_subtitleChannel = -1;
        float m_volume = 1f;

        public Player()
        {
            m_subtitleBuffer = Marshal.AllocHGlobal(SubtitleBufferSize);
            for (int i = 0; i < SubtitleBufferSize; i++)
            {
                Marshal.WriteByte(m_subtitleBuffer, i, 0);
            }
        }

        ~Player()
        {
            Dispose();
        }

        public Status status
        {
            get { return m_status; }
        }

        public IntPtr subtitleBuffer
        {
            get { return m_subtitleBuffer; }
        }

        /// <summary>Bytes of subtitle text in subtitleBuffer; nothing is decoded, so 0.</summary>
        public int subtitleSize
        {
            get { return 0; }
        }

        public bool SetFile(object binder, string moviePath)
        {
            // The binder is ignored in this stub, unlike CRIWARE, where it names the packed file
            // that the path is read from.
            m_moviePath = moviePath;
            return !string.IsNullOrEmpty(moviePath);
        }

        public void SetAudioTrack(int track)
        {
            m_audioTrack = track;
        }

        public void SetSubtitleChannel(int channel)
        {
            m_subtitleChannel = channel;
        }

        public void SetVolume(float volume)
        {
            m_volume = volume;
        }

        public void Start()
        {
            // Here Start goes straight to Playing, unlike CRIWARE, where the status first passes
            // Dechead, WaitPrep and Prep.
            m_status = string.IsNullOrEmpty(m_moviePath) ? Status.Error : Status.Playing;
        }

        public void Stop()
        {
            m_status = Status.Stop;
        }

        public void Update()
        {
            if (m_status == Status.Playing)
            {
                m_status = Status.PlayEnd;
            }
        }

        public void Dispose()
        {
            if (m_subtitleBuffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(m_subtitleBuffer);
                m_subtitleBuffer = IntPtr.Zero;
            }
            GC.SuppressFinalize(this);
        }
    }
}

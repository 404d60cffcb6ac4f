using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
    /// <summary>
    /// The worker thread for recorded chat voice: the recorder hands it sample frames from the
    /// main thread, and the thread gathers them into the recording in progress off the main
    /// thread. The chat task starts it and stops it; a return to login clears the instance.
    /// </summary>
    public class PlayerVoiceHandleThread
    {
        private static PlayerVoiceHandleThread m_instance;

        private readonly object m_lock = new object();
        private readonly Queue<float[]> m_inputBuffer = new Queue<float[]>();
        private readonly List<float> m_recordSamples = new List<float>();
        private readonly AutoResetEvent m_inputEvent = new AutoResetEvent(false);
        private Thread m_thread;
        private volatile bool m_isRunning;

        public static PlayerVoiceHandleThread Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new PlayerVoiceHandleThread();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Stops the thread and drops the instance with what it holds.
        /// </summary>
        public static void ClearInstance()
        {
            if (m_instance != null)
            {
                m_instance.Stop();
                m_instance = null;
            }
        }

        public void Start()
        {
            if (m_isRunning)
            {
                return;
            }
            m_isRunning = true;
            m_thread = new Thread(Run);
            m_thread.IsBackground = true;
            m_thread.Name = "PlayerVoiceHandleThread";
            m_thread.Start();
        }

        /// <summary>
        /// Ends the thread after the frames handed in so far are gathered.
        /// </summary>
        public void Stop()
        {
            if (!m_isRunning)
            {
                return;
            }
            m_isRunning = false;
            m_inputEvent.Set();
            if (m_thread != null && m_thread != Thread.CurrentThread)
            {
                m_thread.Join();
            }
            m_thread = null;
        }

        /// <summary>
        /// Hands a frame of recorded mono samples to the thread (called on the main thread).
        /// </summary>
        public void AddDataContentToInputBuffer(float[] data)
        {
            if (data == null || data.Length == 0)
            {
                return;
            }
            lock (m_lock)
            {
                m_inputBuffer.Enqueue(data);
            }
            m_inputEvent.Set();
        }

        private void Run()
        {
            while (m_isRunning)
            {
                m_inputEvent.WaitOne();
                DrainInputBuffer();
            }
            DrainInputBuffer();
        }

        private void DrainInputBuffer()
        {
            while (true)
            {
                float[] frame;
                lock (m_lock)
                {
                    if (m_inputBuffer.Count == 0)
                    {
                        return;
                    }
                    frame = m_inputBuffer.Dequeue();
                    m_recordSamples.AddRange(frame);
                }
            }
        }
    }
}

using System.Collections.Generic;
using System.Threading;
using EllaLio.ProjectX.Common;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
    /// <summary>
    /// The worker thread for recorded chat voice: the recorder hands it sample frames and, when
    /// the recording stops, an end marker with the message to send; the thread gathers the
    /// frames off the main thread and compresses the recording into the message. The chat task
    /// takes the finished packets on its tick (one at a time) and sends them. The chat task
    /// starts and stops the thread; a return to login clears the instance.
    /// </summary>
    public class PlayerVoiceHandleThread
    {
        /// <summary>
        /// A finished recording: the message holding the compressed voice and its channel.
        /// m_isCompressed is false when no compressor was set (the packet can not be sent).
        /// </summary>
        public class VoicePacket
        {
            public ChatChannel m_chatChannel;
            public ChatContentVoice m_chatInfo;
            public bool m_isCompressed;
        }

        // An input item: a frame of samples, or the end of a recording (m_isEnd).
        private class InputItem
        {
            public float[] m_data;
            public bool m_isEnd;
            public bool m_isValid;
            public ChatChannel m_chatChannel;
            public ChatContentVoice m_chatInfo;
        }

        private static PlayerVoiceHandleThread m_instance;

        private readonly object m_lock = new object();
        private readonly Queue<InputItem> m_inputBuffer = new Queue<InputItem>();
        private readonly Queue<VoicePacket> m_outputBuffer = new Queue<VoicePacket>();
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
        /// Ends the thread after what was handed in so far is handled.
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
            AddInput(new InputItem { m_data = data });
        }

        /// <summary>
        /// Ends the recording: when isValid the frames so far become the voice of chatInfo, sent
        /// in the channel; otherwise (a cancelled or too short recording) they are dropped.
        /// </summary>
        public void AddDataEndToInputBuffer(ChatChannel channel, ChatContentVoice chatInfo, bool isValid)
        {
            AddInput(new InputItem { m_isEnd = true, m_isValid = isValid && chatInfo != null, m_chatChannel = channel, m_chatInfo = chatInfo });
        }

        /// <summary>
        /// The oldest finished recording, or null when none is waiting.
        /// </summary>
        public VoicePacket GetOutputBufferData()
        {
            lock (m_lock)
            {
                return m_outputBuffer.Count > 0 ? m_outputBuffer.Dequeue() : null;
            }
        }

        private void AddInput(InputItem item)
        {
            lock (m_lock)
            {
                m_inputBuffer.Enqueue(item);
            }
            m_inputEvent.Set();
        }

        private void Run()
        {
            while (m_isRunning)
            {
                m_inputEvent.WaitOne();
                HandleInputBuffer();
            }
            HandleInputBuffer();
        }

        private void HandleInputBuffer()
        {
            while (true)
            {
                InputItem item;
                lock (m_lock)
                {
                    if (m_inputBuffer.Count == 0)
                    {
                        return;
                    }
                    item = m_inputBuffer.Dequeue();
                }
                if (!item.m_isEnd)
                {
                    m_recordSamples.AddRange(item.m_data);
                    continue;
                }
                if (item.m_isValid)
                {
                    var packet = new VoicePacket { m_chatChannel = item.m_chatChannel, m_chatInfo = item.m_chatInfo };
                    var compressor = AudioCompressorHelper.AudioCompressor;
                    if (compressor != null && m_recordSamples.Count > 0)
                    {
                        packet.m_chatInfo.m_voice = compressor.Compress(m_recordSamples.ToArray());
                        packet.m_isCompressed = packet.m_chatInfo.m_voice != null;
                    }
                    lock (m_lock)
                    {
                        m_outputBuffer.Enqueue(packet);
                    }
                }
                m_recordSamples.Clear();
            }
        }
    }
}

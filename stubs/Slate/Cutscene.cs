// Stand-in for Slate: a cutscene. Played, it runs its time on each Tick; it sends its global
// messages as the time passes them, and "OnCutsceneStopped" when it reaches its length or is
// stopped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Slate
{
    public class Cutscene : MonoBehaviour
    {
        public const string StoppedMessage = "OnCutsceneStopped";

        [Serializable]
        public class GlobalMessage
        {
            public float time;
            public string message;
            public string value;
        }

        public float length;
        public List<GlobalMessage> globalMessages = new List<GlobalMessage>();

        private bool m_isPlaying;
        private float m_currentTime;

        public event Action<string, object> OnGlobalMessageSend;

        public void Play()
        {
            m_currentTime = 0f;
            m_isPlaying = true;
            SendMessagesUpTo(-1f, 0f);
        }

        /// <summary>Runs the cutscene on by the frame's time.</summary>
        public void Tick()
        {
            if (!m_isPlaying)
            {
                return;
            }
            float previous = m_currentTime;
            m_currentTime = Mathf.Min(length, m_currentTime + Time.deltaTime);
            SendMessagesUpTo(previous, m_currentTime);
            if (m_currentTime >= length)
            {
                Stop();
            }
        }

        public void Stop()
        {
            if (!m_isPlaying)
            {
                return;
            }
            m_isPlaying = false;
            Send(StoppedMessage, null);
        }

        private void SendMessagesUpTo(float from, float to)
        {
            foreach (GlobalMessage m in globalMessages)
            {
                if (m.time > from && m.time <= to)
                {
                    Send(m.message, m.value);
                }
            }
        }

        private void Send(string message, object value)
        {
            if (OnGlobalMessageSend != null)
            {
                OnGlobalMessageSend(message, value);
            }
        }
    }
}

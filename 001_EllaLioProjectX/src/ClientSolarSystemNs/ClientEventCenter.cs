using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    /// <summary>
    /// Hands client events (ids from ClientEventDefine) to whoever listens for them. A listener
    /// gets the arguments the sender passed, in the same order.
    /// </summary>
    public class ClientEventCenter
    {
        private readonly Dictionary<int, List<Action<object[]>>> m_listenerDict = new Dictionary<int, List<Action<object[]>>>();

        public void AddListener(int eventId, Action<object[]> listener)
        {
            List<Action<object[]>> listeners;
            if (!m_listenerDict.TryGetValue(eventId, out listeners))
            {
                listeners = new List<Action<object[]>>();
                m_listenerDict[eventId] = listeners;
            }
            listeners.Add(listener);
        }

        public void RemoveListener(int eventId, Action<object[]> listener)
        {
            List<Action<object[]>> listeners;
            if (m_listenerDict.TryGetValue(eventId, out listeners))
            {
                listeners.Remove(listener);
            }
        }

        /// <summary>
        /// Calls every listener of the event; a listener may add or remove listeners meanwhile,
        /// the change counts from the next event on.
        /// </summary>
        public void SendEvent(int eventId, params object[] args)
        {
            List<Action<object[]>> listeners;
            if (!m_listenerDict.TryGetValue(eventId, out listeners) || listeners.Count == 0)
            {
                return;
            }
            foreach (Action<object[]> listener in listeners.ToArray())
            {
                listener(args);
            }
        }
    }
}

// Stand-in for TouchScript: a gesture, fed the pointers of its layer by the touch manager.
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript.Gestures
{
    /// <summary>
    /// Keeps each pressed pointer's position by id and ScreenPosition at their centre, then calls
    /// the matching virtual hook; moves or releases of unknown ids are ignored, and disabling
    /// forgets all pointers.
    /// </summary>
    public abstract class Gesture : MonoBehaviour
    {
        protected readonly Dictionary<int, Vector2> m_pointers = new Dictionary<int, Vector2>();

        /// <summary>Where the gesture last saw a pointer (the centre of its pointers).</summary>
        public Vector2 ScreenPosition { get; protected set; }

        protected int NumPointers
        {
            get { return m_pointers.Count; }
        }

        internal void PointerPressed(int id, Vector2 position)
        {
            m_pointers[id] = position;
            ScreenPosition = Centroid();
            OnPointerPressed(id, position);
        }

        internal void PointerMoved(int id, Vector2 position)
        {
            if (!m_pointers.ContainsKey(id))
            {
                return;
            }
            Vector2 previousCentroid = Centroid();
            Dictionary<int, Vector2> previous = new Dictionary<int, Vector2>(m_pointers);
            m_pointers[id] = position;
            ScreenPosition = Centroid();
            OnPointerMoved(previous, previousCentroid);
        }

        internal void PointerReleased(int id, Vector2 position)
        {
            if (!m_pointers.Remove(id))
            {
                return;
            }
            ScreenPosition = m_pointers.Count > 0 ? Centroid() : position;
            OnPointerReleased(id, position);
        }

        protected Vector2 Centroid()
        {
            if (m_pointers.Count == 0)
            {
                return ScreenPosition;
            }
            Vector2 sum = Vector2.zero;
            foreach (Vector2 p in m_pointers.Values)
            {
                sum += p;
            }
            return sum / m_pointers.Count;
        }

        protected virtual void OnPointerPressed(int id, Vector2 position)
        {
        }

        protected virtual void OnPointerMoved(Dictionary<int, Vector2> previous, Vector2 previousCentroid)
        {
        }

        protected virtual void OnPointerReleased(int id, Vector2 position)
        {
        }

        void OnDisable()
        {
            m_pointers.Clear();
        }
    }
}

// Stand-in for TouchScript: the touch manager. Pointers are fed to it (PressPointer, MovePointer,
// ReleasePointer); a pressed pointer goes to the first active layer, in layer order, that it hits,
// and that layer's gestures follow it until it is released.
using System.Collections.Generic;
using TouchScript.Gestures;
using TouchScript.Layers;
using UnityEngine;

namespace TouchScript
{
    public class TouchManager
    {
        static TouchManager s_instance;

        readonly List<TouchLayer> m_layers = new List<TouchLayer>();
        readonly Dictionary<int, Gesture[]> m_pointerTargets = new Dictionary<int, Gesture[]>();

        public static TouchManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new TouchManager();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Puts the layer at index (clamped to the list). A layer already added is moved there when
        /// addIfExists, else left as it is.
        /// </summary>
        public bool AddLayer(TouchLayer layer, int index, bool addIfExists = true)
        {
            if (layer == null)
            {
                return false;
            }
            if (m_layers.Contains(layer))
            {
                if (!addIfExists)
                {
                    return false;
                }
                m_layers.Remove(layer);
            }
            index = Mathf.Clamp(index, 0, m_layers.Count);
            m_layers.Insert(index, layer);
            return true;
        }

        public bool RemoveLayer(TouchLayer layer)
        {
            return m_layers.Remove(layer);
        }

        public void PressPointer(int id, Vector2 position)
        {
            m_layers.RemoveAll(l => l == null);
            foreach (TouchLayer layer in m_layers)
            {
                if (!layer.isActiveAndEnabled || !layer.Hit(position))
                {
                    continue;
                }
                Gesture[] gestures = layer.GetComponentsInChildren<Gesture>();
                m_pointerTargets[id] = gestures;
                foreach (Gesture gesture in gestures)
                {
                    if (gesture.isActiveAndEnabled)
                    {
                        gesture.PointerPressed(id, position);
                    }
                }
                return;
            }
        }

        public void MovePointer(int id, Vector2 position)
        {
            Gesture[] gestures;
            if (!m_pointerTargets.TryGetValue(id, out gestures))
            {
                return;
            }
            foreach (Gesture gesture in gestures)
            {
                if (gesture != null && gesture.isActiveAndEnabled)
                {
                    gesture.PointerMoved(id, position);
                }
            }
        }

        public void ReleasePointer(int id, Vector2 position)
        {
            Gesture[] gestures;
            if (!m_pointerTargets.TryGetValue(id, out gestures))
            {
                return;
            }
            m_pointerTargets.Remove(id);
            foreach (Gesture gesture in gestures)
            {
                if (gesture != null && gesture.isActiveAndEnabled)
                {
                    gesture.PointerReleased(id, position);
                }
            }
        }
    }
}

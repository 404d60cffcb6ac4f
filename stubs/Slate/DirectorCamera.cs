// Stand-in for Slate: the director camera that cutscenes render through; the first use makes it
// (a GameObject with the director and its Camera).
using UnityEngine;

namespace Slate
{
    public class DirectorCamera : MonoBehaviour
    {
        private static DirectorCamera s_current;
        private Camera m_cam;

        public static DirectorCamera current
        {
            get
            {
                if (s_current == null)
                {
                    var go = new GameObject("DirectorCamera");
                    s_current = go.AddComponent<DirectorCamera>();
                }
                return s_current;
            }
        }

        public Camera cam
        {
            get
            {
                if (m_cam == null)
                {
                    m_cam = GetComponent<Camera>();
                    if (m_cam == null)
                    {
                        m_cam = gameObject.AddComponent<Camera>();
                    }
                }
                return m_cam;
            }
        }

        public float fieldOfView
        {
            get { return cam.fieldOfView; }
        }
    }
}

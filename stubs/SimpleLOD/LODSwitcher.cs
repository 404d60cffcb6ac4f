// Stand-in for SimpleLOD: picks the LOD level of its GameObject from the camera, every frame and
// when asked, and raises EventLODLevelChanged when the level changes. Level i is the i-th band of
// the desc's separate sizes; beyond the deactivation distance the level is one past the last band.
using System;
using UnityEngine;

namespace SimpleLOD
{
    public class LODSwitcher : MonoBehaviour
    {
        private LODSwitcherDesc m_desc;
        private Camera m_camera;
        private int m_currLODLevel = -1;

        public event Action<int> EventLODLevelChanged;

        public void Init(LODSwitcherDesc desc, Camera camera)
        {
            m_desc = desc;
            m_camera = camera;
            m_currLODLevel = -1;
            ComputeLODLevel();
        }

        /// <summary>Forgets the current level, so the next computation reports its level again.</summary>
        public void Reset()
        {
            m_currLODLevel = -1;
        }

        public void ComputeLODLevel()
        {
            if (m_desc == null || m_camera == null)
            {
                return;
            }
            int level = CalcLODLevel();
            if (level == m_currLODLevel)
            {
                return;
            }
            m_currLODLevel = level;
            if (EventLODLevelChanged != null)
            {
                EventLODLevelChanged(level);
            }
        }

        private int CalcLODLevel()
        {
            float[] sizes = m_desc.m_lodSeparateSizes ?? new float[0];
            float distance = Vector3.Distance(m_camera.transform.position, transform.position);
            if (m_desc.m_deactivateAtDistance > 0f && distance > m_desc.m_deactivateAtDistance)
            {
                return sizes.Length + 1;
            }
            int level = 0;
            if (m_desc.m_lodSwitchMode == LODSwitcherDesc.LODSwitchMode.ScreenSize)
            {
                // Pixels that one unit of the object covers on screen at this distance.
                float halfHeight = Mathf.Max(distance, 1e-4f) * Mathf.Tan(m_camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
                float screenSize = m_camera.pixelHeight / (2f * halfHeight);
                foreach (float size in sizes)
                {
                    if (screenSize < size)
                    {
                        level++;
                    }
                }
            }
            else
            {
                foreach (float size in sizes)
                {
                    if (distance >= size)
                    {
                        level++;
                    }
                }
            }
            return level;
        }

        private void Update()
        {
            ComputeLODLevel();
        }
    }
}

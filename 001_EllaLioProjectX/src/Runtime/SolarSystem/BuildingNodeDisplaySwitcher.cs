/*
 * Shows or hides a list of scene nodes according to a progress value. Each entry keeps its node
 * active only while the value lies within that entry's inclusive range, so several nodes can be
 * visible at once.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    [Serializable]
    public class BuildingNodeDisplaySwitcher : MonoBehaviour
    {
        [SerializeField]
        public NodeSwitchInfo[] m_switchList;

        public void SetProcess(float process)
        {
            foreach (NodeSwitchInfo info in this.m_switchList)
            {
                // Both bounds are inclusive, so with ranges 0–0.5 and 0.5–1 a process of 0.5
                // activates both nodes.
                bool bActive = (process >= info.m_leastStep) && (process <= info.m_mostStep);
                UnityUtil.SetGameObjectActive(info.m_node, bActive);
            }
        }

        [Serializable]
        public class NodeSwitchInfo
        {
            public float m_leastStep;
            public float m_mostStep = 1f;
            public GameObject m_node;
        }
    }
}

using EllaLio.ConfigData;
using EllaLio.ProjectX.ScenePreview;
using UnityEngine;

namespace EllaLio.ProjectX.SceneEditor
{
    [ExecuteInEditMode]
    public class WayPointListDummy : EditorDummyObjectBase
    {
        public bool showLine;
        // Use this for initialization
        public void Start()
        {
            GenerateUniqueName();
        }

        public void Update()
        {
            UpdateName();
        }

        /// <summary>
        /// When showLine is set, draws black segments between consecutive children in sibling
        /// order. Fewer than two children draw nothing.
        /// </summary>
        void OnDrawGizmos()
        {
            if (!showLine)
            {
                return;
            }
            
            for(int i = 1;i<transform.childCount;i++)
            {
                Gizmos.color = Color.black;
                Gizmos.DrawLine(transform.GetChild(i - 1).position, transform.GetChild(i).position);

            }
        }

        /// <summary>
        /// A way point list loads no config (nothing sets m_loadedConfigInfo), so as the other
        /// config-less dummies (SpaceEmptyObjectDummy, SceneTriggerDummy) it answers id 0.
        /// </summary>
        protected override int GetConfigIdByConfInfo(object m_loadedConfigInfo)
        {
            return 0;
        }
    }
}

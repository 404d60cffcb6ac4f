/*
 * Scene root holding the scene object list, the prefab export path and a serialized counter that
 * numbers dummy objects.
 */
using UnityEngine;
using System.Collections.Generic;
using Dest.Math;
using EllaLio.ProjectX.SceneEditor;
using EllaLio.ProjectX.ScenePreview;

namespace EllaLio.ProjectX.SceneEditor
{
    public class SpaceSceneRootDesc : MonoBehaviour
    {
        public List<GameObject> SceneObjectList;
        public string SceneObjectPrefabExportPath;
        public int DummyObjectCount
        {
            get
            {
                // Each read returns the count and then advances it, giving 0, 1, 2 and so on; the
                // empty setter ignores writes.
                return m_dummyObjectCount++;
            }
            private set
            {
            }
        }
        [SerializeField]
        private int m_dummyObjectCount = 0;
       
    }
}

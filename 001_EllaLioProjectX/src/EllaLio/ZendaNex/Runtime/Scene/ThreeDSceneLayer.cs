using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.Scene
{
    /// <summary>
    /// A layer of 3D objects from a prefab, seen through the camera that the prefab carries.
    /// </summary>
    public class ThreeDSceneLayer : SceneLayerBase
    {
        private Camera m_layerCamera;

        public override Camera LayerCamera
        {
            get
            {
                if (m_layerCamera == null && LayerPrefabRoot != null)
                {
                    m_layerCamera = LayerPrefabRoot.GetComponentInChildren<Camera>(true);
                }
                return m_layerCamera;
            }
        }
    }
}

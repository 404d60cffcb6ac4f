using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.Scene
{
    /// <summary>
    /// A layer of 2D UI. It is drawn by the scene's UI camera and sits under the UI root while it
    /// is in the stack.
    /// </summary>
    public class UISceneLayer : SceneLayerBase
    {
        public override Camera LayerCamera
        {
            get { return SceneManager.Instance == null ? null : SceneManager.Instance.UICamera; }
        }

        /// <summary>
        /// The canvas the layer's prefab draws its UI on: the one on its root, else the first
        /// below it; null before the prefab is attached.
        /// </summary>
        public Canvas LayerCanvas
        {
            get
            {
                if (LayerPrefabRoot == null)
                {
                    return null;
                }
                var canvas = LayerPrefabRoot.GetComponent<Canvas>();
                return canvas != null ? canvas : LayerPrefabRoot.GetComponentInChildren<Canvas>(true);
            }
        }
    }
}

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
    }
}

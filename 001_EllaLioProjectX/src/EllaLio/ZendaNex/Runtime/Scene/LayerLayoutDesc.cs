using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.Scene
{
    /// <summary>
    /// Put in a layer's prefab to say how the layer stacks: whether it covers what is below it
    /// (Opaque, FullScreen), whether it stays above layers that are not on top, and its priority
    /// among them.
    /// </summary>
    public class LayerLayoutDesc : MonoBehaviour
    {
        public bool Opaque = true;
        public bool FullScreen = true;
        public bool StayOnTop;
        public int Priority;
    }
}

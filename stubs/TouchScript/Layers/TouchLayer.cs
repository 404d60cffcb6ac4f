// Stand-in for TouchScript: a layer that takes the pointers hitting it for the gestures in its
// GameObject's hierarchy.
using UnityEngine;

namespace TouchScript.Layers
{
    public abstract class TouchLayer : MonoBehaviour
    {
        /// <summary>Whether a pointer at this screen position lands on the layer.</summary>
        public abstract bool Hit(Vector2 screenPosition);
    }
}

// Stand-in for TouchScript: the layer that covers the whole screen.
using UnityEngine;

namespace TouchScript.Layers
{
    public class FullscreenLayer : TouchLayer
    {
        public override bool Hit(Vector2 screenPosition)
        {
            return true;
        }
    }
}

using UnityEngine;

namespace EllaLio.ZendaNex.Runtime.Scene
{
    /// <summary>
    /// A 3D layer whose content is a whole Unity scene (a ".unity" resource), loaded under the
    /// layer like a prefab and seen through the scene's own camera.
    /// </summary>
    public class UnitySceneLayer : ThreeDSceneLayer
    {
    }
}

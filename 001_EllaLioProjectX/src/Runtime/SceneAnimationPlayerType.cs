/*
 * Two ways a scene animation can be played: Slat or Timeline.
 */
using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
    public enum SceneAnimationPlayerType
    {
        Slat,
        Timeline,
    }
}

using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
    /// <summary>
    /// 根据gameObject创建相机动画控制器
    /// </summary>
    public interface ISceneAnimationPlayerCreator
    {
        /// <summary>
        /// Builds a scene animation player controller from a Unity GameObject for the given player
        /// type.
        /// </summary>
        ISceneAnimationPlayerController CreateSceneAnimationPlayerCtrlFromGameObj(GameObject go, SceneAnimationPlayerType playerType);
    }
}

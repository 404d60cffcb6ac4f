using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
    /// <summary>
    /// Makes scene animation (cutscene) controllers through the creator the game registers at
    /// start, so the framework-side callers need not know the player kinds.
    /// </summary>
    public static class SceneAnimationPlayerHelper
    {
        private static ISceneAnimationPlayerCreator m_creator;

        public static void RegistSceneAnimationCreator(ISceneAnimationPlayerCreator creator)
        {
            m_creator = creator;
        }

        /// <summary>
        /// The controller for the animation object, or null when no creator is registered or the
        /// creator has no player of that type.
        /// </summary>
        public static ISceneAnimationPlayerController CreateSceneAnimationCtrlFromGameObj(GameObject go, SceneAnimationPlayerType playerType)
        {
            if (m_creator == null)
            {
                Debug.LogError("SceneAnimationPlayerHelper.CreateSceneAnimationCtrlFromGameObj no creator registered");
                return null;
            }
            return m_creator.CreateSceneAnimationPlayerCtrlFromGameObj(go, playerType);
        }
    }
}

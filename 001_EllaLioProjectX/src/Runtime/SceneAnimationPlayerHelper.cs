using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
    /// <summary>
    /// Makes the player controller of a scene animation object through the creators registered
    /// at game start.
    /// </summary>
    public static class SceneAnimationPlayerHelper
    {
        private static readonly List<ISceneAnimationPlayerCreator> s_creators = new List<ISceneAnimationPlayerCreator>();

        public static void RegistSceneAnimationCreator(ISceneAnimationPlayerCreator creator)
        {
            if (creator != null && !s_creators.Contains(creator))
            {
                s_creators.Add(creator);
            }
        }

        /// <summary>
        /// The first controller a creator makes, asking them in the order they were registered;
        /// null when none handles the object or the player type.
        /// </summary>
        public static ISceneAnimationPlayerController CreateSceneAnimationCtrlFromGameObj(GameObject go, SceneAnimationPlayerType playerType)
        {
            if (go == null)
            {
                return null;
            }
            foreach (ISceneAnimationPlayerCreator creator in s_creators)
            {
                ISceneAnimationPlayerController ctrl = creator.CreateSceneAnimationPlayerCtrlFromGameObj(go, playerType);
                if (ctrl != null)
                {
                    return ctrl;
                }
            }
            Debug.LogError(string.Format("SceneAnimationPlayerHelper: no creator for {0} ({1})", go.name, playerType));
            return null;
        }
    }
}

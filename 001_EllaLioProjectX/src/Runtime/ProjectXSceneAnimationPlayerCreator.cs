/*
 * Picks the controller for a loaded cutscene object: the Slat type gets the Slate-based controller
 * and the Timeline type gets the PlayableDirector-based player.
 */
using UnityEngine;
using EllaLio.ProjectX.Runtime.Timeline;

namespace EllaLio.ProjectX.Runtime
{
    public class ProjectXSceneAnimationPlayerCreator : ISceneAnimationPlayerCreator
	{
        public ISceneAnimationPlayerController CreateSceneAnimationPlayerCtrlFromGameObj(GameObject go, SceneAnimationPlayerType playerType)
        {
            switch(playerType)
            {
                case SceneAnimationPlayerType.Slat:
                    return new ProjectXSceneAnimationPlayerController(go);
                case SceneAnimationPlayerType.Timeline:
                    return new ProjectXTimelinePlayer(go);
                // Any other type yields null, so callers must check the result.
                default:
                    return null;
            }
        }
    }
}

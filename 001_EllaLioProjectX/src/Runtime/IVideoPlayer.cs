/*
 * A CG video player that plays and stops by resource path, is ticked, and runs a registered end
 * action; a creator builds one from a GameObject.
 */
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
    public interface IVideoPlayer
    {
        void Tick();
        void PlayCG(string cgResPath);
        void RegisterEndAction(Action endAction);
        void StopCG();
    }

    public interface IVideoPlayerCreator
    {
        IVideoPlayer CreateVideoPlayer(GameObject go);
    }
}

/*
 * Controls one scene animation player. Playback is started, stopped, ticked and released, and the
 * render camera can be fetched, enabled, placed and rotated. Callers can read the director
 * camera's position, rotation and field of view, and the layer render settings. They can register
 * handlers for string-keyed messages and for timeline ship actions. They can also get the timeline
 * bind info request and pass bind infos back.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Scene;
using EllaLio.ProjectX.Runtime.Timeline;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
    public interface ISceneAnimationPlayerController
    {
        /// <summary>
        /// 开始播放
        /// </summary>
        void Play();

        /// <summary>
        /// 停止播放
        /// </summary>
        void Stop();

        /// <summary>
        /// 释放
        /// </summary>
        void Release();

        void Tick();

        /// <summary>
        /// 获取渲染相机
        /// </summary>
        /// <returns></returns>
        Camera GetRenderCamera();

        /// <summary>
        /// 开启渲染, 播放过程中有用
        /// </summary>
        void EnableRenderCamera(bool isEnable);

        /// <summary>
        /// 设置位置
        /// </summary>
        /// <param name="location"></param>
        void SetLocation(Vector3 location);

        /// <summary>
        /// 设置旋转
        /// </summary>
        void SetRotation(Quaternion rotate);

        /// <summary>
        /// Takes a separate camera for lens flare, apart from the camera that GetRenderCamera
        /// returns.
        /// </summary>
        void SetLensFlareCamera(Camera camera);

        LayerRenderSettingDesc GetLayerRenderSettingDesc();

        Vector3 GetDirectorCameraLocation();

        Quaternion GetDirectorCameraRotate();

        float GetDirectorCameraFov();

        void RegisterSceneAnimationMessageHandler(Action<string, object> onMessage);

        void RegisterSceneAnimationShipActionHandler(Action<TimelineShipActionInfo> actionHandler);

        List<TimelineBindInfo> GetTimelineBindInfoRequest();

        void SetTimelineBindInfos(List<TimelineBindInfo> bindInfos);
    }
}

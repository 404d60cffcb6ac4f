/*
 * A cut-scene variant played by a Timeline player. The constructor turns on disabling of scene
 * cameras. Before the base Play runs, Play fetches the player's bind-info list, passes it through
 * GainTimelineBindInfos and hands it back to the player. Camera pose queries return fixed values,
 * and camera relocation is reported as off.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SceneAnimation_Timeline : SceneAnimation_CutSceneBase
    {
        public SceneAnimation_Timeline(Transform parent) : base(parent)
        {
            m_disableSceneCameras = true;
        }

        public override void Play(Transform target, float targetSize)
        {
            if (m_animationPlayer != null)
            {
                var timelineBindInfos = m_animationPlayer.GetTimelineBindInfoRequest();
                GainTimelineBindInfos(timelineBindInfos);
                m_animationPlayer.SetTimelineBindInfos(timelineBindInfos);
            }

            base.Play(target, targetSize);
        }

        public override bool IsRelocationCamera()
        {
            return false;
        }

        public override Vector3 GetCameraWatchLocation()
        {
            return Vector3.zero;
        }

        public override Quaternion GetCameraRotation()
        {
            return Quaternion.identity;
        }

        public override float GetCameraFov()
        {
            return 1.0f;
        }

        protected override SceneAnimationPlayerType GetPlayerType()
        {
            return SceneAnimationPlayerType.Timeline;
        }

        /// <summary>
        /// Empty here, so the list goes back to the player exactly as it was fetched.
        /// </summary>
        protected void GainTimelineBindInfos(List<TimelineBindInfo> timelineBindInfos)
        {
        }
    }
}

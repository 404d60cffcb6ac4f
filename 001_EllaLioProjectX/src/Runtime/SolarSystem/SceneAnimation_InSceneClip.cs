/*
 * Plays a cutscene inside the live scene. After base playback starts, the clip's own render camera
 * is switched off, and the camera getters expose the director camera's position, rotation and
 * field of view instead. When no player exists, as after Stop, the getters return zero, identity
 * and 0.
 */
using EllaLio.Utils;
using UnityEngine;
using EventArgs = System.EventArgs;
using System;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ZendaNex.Runtime.Scene;
using UnityEngine.Playables;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SceneAnimation_InSceneClip : SceneAnimation_CutSceneBase
    {
        public SceneAnimation_InSceneClip(Transform parent)
            : base(parent)
        {
        }

        public override void Play(Transform target, float targetSize)
        {
            base.Play(target, targetSize);
            m_animationPlayer.EnableRenderCamera(false);
        }

        public override Vector3 GetCameraWatchLocation()
        {
            if (m_animationPlayer != null)
            {
                // Read on each call, so the value follows the director camera as the timeline
                // moves it.
                return m_animationPlayer.GetDirectorCameraLocation();
            }
            return Vector3.zero;
        }

        public override Quaternion GetCameraRotation()
        {
            if (m_animationPlayer != null)
            {
                return m_animationPlayer.GetDirectorCameraRotate();
            }
            return Quaternion.identity;
        }

        public override float GetCameraFov()
        {
            if (m_animationPlayer != null)
            {
                return m_animationPlayer.GetDirectorCameraFov();
            }
            return 0f;
        }
    }
}

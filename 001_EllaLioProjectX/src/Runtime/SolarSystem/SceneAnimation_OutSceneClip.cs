/*
 * Plays a cutscene through its own camera rather than the scene's. The render camera is enabled in
 * DelayExecuteAfterPlay instead of Play, and camera relocation is turned off. The camera getters
 * return fixed zero and identity values, and fake actors go on CutSceneLayer instead of ShipLayer.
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

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SceneAnimation_OutSceneClip : SceneAnimation_CutSceneBase
    {
        public SceneAnimation_OutSceneClip(Transform parent)
            : base(parent)
        {
        }

        public override void Play(Transform target, float targetSize)
        {
            base.Play(target, targetSize);
        }

        public override void DelayExecuteAfterPlay()
        {
            // OnSceneAnimationEnd turns this camera back off when a player still exists at that
            // point.
            m_animationPlayer.EnableRenderCamera(true);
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

        protected override int GetLayerMaskForFakeActor()
        {
            return LayerMask.NameToLayer("CutSceneLayer");
        }
    }
}

/*
 * Plays a pre-rendered clip instead of moving a scene camera. Play loads the clip config for
 * AnimationClipConfigId and starts a CG player UI task with OnSceneAnimationEnd as its completion
 * callback, so the end of the clip ends the animation. Camera queries return fixed values, and no
 * clip asset object is created. Release stops and drops the task and clears the id and config.
 */
using UnityEngine;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
    public class SceneAnimation_Video : SceneAnimationBase
    {
        /// <summary>
        /// Must be set before Play, which looks up the clip config by it; Release resets it to 0.
        /// </summary>
        public int AnimationClipConfigId { get; set; }
        protected ConfigDataSceneCameraAnimationClipInfo m_animationClipConfInfo;
        protected CGPlayerUITask m_cgPlayerUITask;

        public SceneAnimation_Video(Transform parent) : base(parent)
        {
        }

        public override void Tick(float delayTime, Vector3 targetLocation)
        {
            base.Tick(delayTime, targetLocation);
        }

        public override void Play(Transform target, float targetSize)
        {
            base.Play(target, targetSize);

            m_animationClipConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSceneCameraAnimationClipInfo(AnimationClipConfigId);

            // With no matching config, no task starts and no completion callback is registered.
            if (m_animationClipConfInfo != null)
            {
                m_cgPlayerUITask = CGPlayerUITask.StartPlayCG(m_animationClipConfInfo.ClipResString, OnSceneAnimationEnd, CGPlayerUITask.CGLogicType.None);
            }
        }

        public override void Stop()
        {
            base.Stop();
            // Ends at once without waiting for the CG task's completion callback.
            OnSceneAnimationEnd();
        }

        public override void Release()
        {
            base.Release();

            if (m_cgPlayerUITask != null)
            {
                // Stops playback and then the UI task itself before the reference is dropped.
                m_cgPlayerUITask.StopPlayCG();
                m_cgPlayerUITask.Stop();
                m_cgPlayerUITask = null;
            }

            AnimationClipConfigId = 0;
            m_animationClipConfInfo = null;
            m_cgPlayerUITask = null;
        }

        public override bool IsRelocationCamera()
        {
            return false;
        }

        public override float GetCameraZOffset()
        {
            return 0.0f;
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
            return 0.0f;
        }

        public override void CreateClipAssetGo()
        {
        }

        protected override void OnSceneAnimationEnd()
        {
            base.OnSceneAnimationEnd();
        }
    }
}

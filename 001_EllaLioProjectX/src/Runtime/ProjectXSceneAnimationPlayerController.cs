/*
 * Wraps a Slate cutscene found under a given object so callers can drive it through the scene
 * animation player interface. The constructor finds the Cutscene and subscribes to its global
 * messages, which then reach the single registered handler. Play sets up the shared director
 * camera for the cutscene layer before starting playback. Tick, Stop and the camera queries act on
 * that cutscene and camera. Release drops both object references, after which Tick and the
 * transform setters do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Slate;
using EllaLio.ProjectX.Runtime.Timeline;
using EllaLio.ZendaNex.Runtime.Scene;

namespace EllaLio.ProjectX.Runtime
{
    public class ProjectXSceneAnimationPlayerController :  ISceneAnimationPlayerController
    {
	    protected Action<string, object> m_onCutsceneMessage;
        protected GameObject m_cutSceneGo;
        protected Cutscene m_cutScene;

		public ProjectXSceneAnimationPlayerController(GameObject cutSceneGo)
        {
            m_cutSceneGo = cutSceneGo;
            // Passing true also searches inactive children; a Cutscene must exist below the
            // object, or the subscription on the next line throws a null reference.
            m_cutScene = m_cutSceneGo.GetComponentInChildren<Cutscene>(true);
            m_cutScene.OnGlobalMessageSend += OnCutsceneMessage;
        }

        public void Play()
        {
            // The camera is set up before playback starts: it renders only the cutscene layer,
            // draws after cameras of lower depth, and sees out to 10000 units.
            DirectorCamera.current.cam.cullingMask = LayerMask.GetMask(new string[]{"CutSceneLayer"});
            DirectorCamera.current.cam.depth = 99;
            DirectorCamera.current.cam.farClipPlane = 10000;
            m_cutScene.Play();
        }

        public void Tick()
        {
            // The null check makes Tick a no-op after Release.
            if (m_cutScene != null)
            {
                m_cutScene.Tick();
            }
        }

        public void Stop()
        {
            m_cutScene.Stop();
        }

        public void Release()
        {
            m_cutSceneGo = null;
            m_cutScene = null;
        }

        public Camera GetRenderCamera()
        {
            return DirectorCamera.current.cam;
        }

        public void EnableRenderCamera(bool isEnable)
        {
            DirectorCamera.current.cam.gameObject.SetActive(isEnable);
        }

        public void SetLocation(Vector3 location)
        {
            if (m_cutSceneGo != null)
            {
                // The guard checks the object, and the object's transform is the one that moves,
                // matching SetRotation.
                m_cutSceneGo.transform.position = location;
            }
        }

        public void SetRotation(Quaternion rotate)
        {
            if (m_cutSceneGo != null)
            {
                m_cutSceneGo.transform.rotation = rotate;
            }
        }

		public void SetLensFlareCamera(Camera camera)
		{
			if (m_cutSceneGo != null)
			{
				var flare = m_cutScene.GetComponentInChildren<ProFlareBatch>();
				if (flare != null)
				{
					flare.GameCamera = camera;
				}
			}
		}

        public LayerRenderSettingDesc GetLayerRenderSettingDesc()
        {
            if (m_cutSceneGo == null)
                return null;
            return m_cutSceneGo.GetComponentInChildren<LayerRenderSettingDesc>(true);
        }

        public Vector3 GetDirectorCameraLocation()
        {
            return DirectorCamera.current.cam.transform.position;
        }

        public Quaternion GetDirectorCameraRotate()
        {
            return DirectorCamera.current.cam.transform.rotation;
        }

        public float GetDirectorCameraFov()
        {
            // The FOV is read from the director camera component itself, not from its Unity
            // camera.
            return DirectorCamera.current.fieldOfView;
        }

        public void RegisterSceneAnimationMessageHandler(Action<string, object> onMessage)
        {
            // Only one handler is kept; a later registration replaces the earlier one.
            m_onCutsceneMessage = onMessage;
        }

        public void RegisterSceneAnimationShipActionHandler(Action<TimelineShipActionInfo> actionHandler)
        {
        }

        /// <summary>
        /// This controller returns null here rather than an empty list.
        /// </summary>
        public List<TimelineBindInfo> GetTimelineBindInfoRequest()
        {
            return null;
        }

        public void SetTimelineBindInfos(List<TimelineBindInfo> bindInfos)
        {
        }

        /// <summary>
        /// Each message is logged as a warning and then forwarded with its payload object
        /// unchanged.
        /// </summary>
        protected void OnCutsceneMessage(string msg, object obj)
        {
            Debug.LogWarning($"CutscenePlayer OnCutsceneMessage:{msg}");
            if (m_onCutsceneMessage != null)
            {
                m_onCutsceneMessage(msg, obj);
            }
        }        
    }
}

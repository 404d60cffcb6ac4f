/*
 * Drives a Unity Timeline cutscene under a given object through the scene animation player
 * interface. The constructor finds the render camera, PlayableDirector and CutsceneStageDesc among
 * the object's children, including inactive ones. It subscribes to the stage's messages and, when
 * present, its ship action events. Incoming messages are split into a type and a parameter before
 * reaching the registered handler, while ship actions pass straight through. Play and Stop go to
 * the director. Release clears the object and director, after which the transform setters do
 * nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using EllaLio.ProjectX.Runtime.Timeline;
using EllaLio.ZendaNex.Runtime.Scene;
using TimelineShipActionInfo = EllaLio.ProjectX.Runtime.Timeline.TimelineShipActionInfo;

namespace EllaLio.ProjectX.Runtime
{
    public class ProjectXTimelinePlayer : ISceneAnimationPlayerController
    {
        protected Action<string, object> m_onCutsceneMessage;
        protected Action<TimelineShipActionInfo> m_onCutsceneShipActionMessage;
        protected GameObject m_cutSceneGo;
        protected PlayableDirector m_director;
        protected CutsceneStageDesc m_stageDesc;
        protected List<TimelineBindInfo> m_bindInfos;
        protected Camera m_renderCamera;

        public ProjectXTimelinePlayer(GameObject cutSceneGo)
        {
            m_bindInfos = new List<TimelineBindInfo>();
            m_cutSceneGo = cutSceneGo;
            m_renderCamera = m_cutSceneGo.GetComponentInChildren<Camera>(true);
            if (m_renderCamera != null)
            {
                // Depth 99 is the same value the Slate controller gives the director camera, so
                // this camera draws after cameras of lower depth.
                m_renderCamera.depth = 99;
            }
            m_director = m_cutSceneGo.GetComponentInChildren<PlayableDirector>(true);
            m_stageDesc = m_cutSceneGo.GetComponentInChildren<CutsceneStageDesc>(true);
            // Without a stage description nothing is subscribed, so no messages or ship actions
            // reach the registered handlers, though the director can still play.
            if (m_stageDesc == null)
            {
                Debug.LogError($"ProjectXTimelinePlayer error:  m_stageDesc == null");
            }
            else
            {
                m_stageDesc.EventOnCutSceneMessage += OnCutsceneMessage;
                // The ship action handler is optional on the stage; when it is missing, only ship
                // action forwarding is lost.
                if (m_stageDesc.m_shipActionEventHandler != null)
                {
                    m_stageDesc.m_shipActionEventHandler.EventOnTimelineShipActionInfo += OnCutsceneShipAction;
                }
            }
        }

        public void Play()
        {
            m_director.Play();
        }

        /// <summary>
        /// Nothing is advanced here; playback is left to the PlayableDirector, unlike the Slate
        /// controller, which ticks its cutscene on each call.
        /// </summary>
        public void Tick()
        {
        }

        public void Stop()
        {
            m_director.Stop();
        }

        /// <summary>
        /// The render camera and stage description keep their references, so GetRenderCamera still
        /// returns the camera after Release.
        /// </summary>
        public void Release()
        {
            m_cutSceneGo = null;
            m_director = null;
        }

        public Camera GetRenderCamera()
        {
            return m_renderCamera;
        }

        public void EnableRenderCamera(bool isEnable)
        {
        }

        public void SetLocation(Vector3 location)
        {
            if (m_cutSceneGo != null)
            {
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
                var flare = m_cutSceneGo.GetComponentInChildren<ProFlareBatch>();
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
            // This player has no director camera, so the three director camera queries return
            // fixed values: zero position, identity rotation and an FOV of 1.
            return Vector3.zero;
        }

        public Quaternion GetDirectorCameraRotate()
        {
            return Quaternion.identity;
        }

        public float GetDirectorCameraFov()
        {
            return 1f;
        }

        public void RegisterSceneAnimationMessageHandler(Action<string, object> onMessage)
        {
            m_onCutsceneMessage = onMessage;
        }

        public void RegisterSceneAnimationShipActionHandler(Action<TimelineShipActionInfo> actionHandler)
        {
            m_onCutsceneShipActionMessage = actionHandler;
        }

        public List<TimelineBindInfo> GetTimelineBindInfoRequest()
        {
            // Returns the list created in the constructor, the same instance on every call.
            return m_bindInfos;
        }

        public void SetTimelineBindInfos(List<TimelineBindInfo> bindInfos)
        {
        }

        protected void OnCutsceneMessage(string msg)
        {
            Debug.LogWarning($"CutscenePlayer OnCutsceneMessage:{msg}");
            // Only the first '|' splits the message: "Shake|0.5" gives ("Shake", "0.5"), "A|b|c"
            // gives ("A", "b|c"), "A|" gives ("A", ""), and "End" with no bar gives ("End", null).
            var index = msg.IndexOf('|');
            if (index == -1)
            {
                if (m_onCutsceneMessage != null)
                {
                    m_onCutsceneMessage(msg, null);
                }
            }
            else
            {
                if (m_onCutsceneMessage != null)
                {
                    var msgType = msg.Substring(0, index);
                    var msgParam = msg.Substring(index + 1, msg.Length - index - 1);
                    m_onCutsceneMessage(msgType, msgParam);
                }
            }
        }

        protected void OnCutsceneShipAction(TimelineShipActionInfo shipActionInfo)
        {
            if (m_onCutsceneShipActionMessage != null)
            {
                m_onCutsceneShipActionMessage(shipActionInfo);
            }
        }
    }
}

using System;
using UnityEngine;
using UnityEngine.Playables;

namespace EllaLio.ProjectX.Runtime.Timeline
{
    /// <summary>
    /// Sits on the root of a cutscene: whether the cutscene creates stand-in ships for its actors,
    /// whether it is placed relative to one actor, and the channel its timeline messages come
    /// through. When the cutscene's director stops (its timeline has run to the end, or it was
    /// stopped) the channel sends the stop message (CutSceneEventType.CutSceneStopEvent).
    /// </summary>
    public class CutsceneStageDesc : MonoBehaviour
    {
        public bool IsCreateFakeActor;
        public bool IsRelocationByActor;
        public CutsceneActorDesc ActorToRelocation;
        public TimelineShipActionEventHandler m_shipActionEventHandler;

        /// <summary>
        /// Raised with the text of each message the timeline sends ("Type|Param").
        /// </summary>
        public event Action<string> EventOnCutSceneMessage;

        private void Awake()
        {
            var director = GetComponentInChildren<PlayableDirector>(true);
            if (director != null)
            {
                director.stopped += OnDirectorStopped;
            }
        }

        /// <summary>
        /// Called by the timeline's message markers.
        /// </summary>
        public void SendCutSceneMessage(string msg)
        {
            if (string.IsNullOrEmpty(msg))
            {
                return;
            }
            if (EventOnCutSceneMessage != null)
            {
                EventOnCutSceneMessage(msg);
            }
        }

        private void OnDirectorStopped(PlayableDirector director)
        {
            SendCutSceneMessage(CutSceneEventType.CutSceneStopEvent);
        }
    }
}

using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
    /// <summary>
    /// The notices with which a space scene drives the client's presentation (camera, fades,
    /// effects, cutscenes, leaving the scene) and binds its quest. The solar system task listens
    /// to the events and plays them.
    /// </summary>
    public partial class ProjectXPlayerContext
    {
        public event Action<SceneCameraAnimationInfoNtf> EventOnSceneCameraAnimationInfoNtf;

        /// <summary>
        /// The object the camera is to look at, and whether it looks at the star instead.
        /// </summary>
        public event Action<uint, bool> EventOnSceneCameraControlNtf;

        public event Action EventOnSceneFadeInNtf;

        public event Action EventOnSceneFadeOutNtf;

        /// <summary>
        /// The kind of jump that is forbidden in the scene.
        /// </summary>
        public event Action<int> EventOnSceneJumpForbiddenNtf;

        /// <summary>
        /// The solar system time of the request, the reason, and whether the leave is forced.
        /// </summary>
        public event Action<uint, int, bool> EventOnSceneLeaveRequestNtf;

        /// <summary>
        /// A full screen effect of the scene starts or ends.
        /// </summary>
        public event Action<SceneScreenEffectType> EventOnStartSceneFullScreenEffect;

        public event Action<SceneScreenEffectType> EventOnEndSceneFullScreenEffect;

        /// <summary>
        /// The celestial body's GDB id, the ship's object id and the effect type.
        /// </summary>
        public event Action<uint, uint, int> EventOnCelestialAnimEffectNtf;

        /// <summary>
        /// The quest whose chapter cutscene starts.
        /// </summary>
        public event Action<int> EventOnChapterQuestCutsceneStartNtf;

        /// <summary>
        /// The chapter cutscene has been played out and the server told so.
        /// </summary>
        public event Action EventOnChapterQuestCutsceneEnd;

        private bool m_isInChapterQuestCutscene;

        /// <summary>
        /// From the cutscene's start notice until SendChapterQuestCutsceneEndReq.
        /// </summary>
        public bool IsInChapterQuestCutscene
        {
            get { return m_isInChapterQuestCutscene; }
        }

        /// <summary>
        /// Tells the server the chapter cutscene has ended, so the quest goes on, and ends the
        /// cutscene state here.
        /// </summary>
        public bool SendChapterQuestCutsceneEndReq()
        {
            m_isInChapterQuestCutscene = false;
            var req = new ChapterQuestCutsceneEndReq();
            bool ret = SendRequest(req, "ChapterQuestCutsceneEndReq");
            EventOnChapterQuestCutsceneEnd?.Invoke();
            return ret;
        }

        /// <summary>
        /// The scene's logic block binds the quest and raises its own bind event.
        /// </summary>
        public void OnSceneRelativeQuestBindNtf(SceneRelativeQuestBindNtf ntf)
        {
            Debug.Log(string.Format("OnSceneRelativeQuestBindNtf questId {0} questInstanceId {1}", ntf.RelativeQuestId, ntf.RelativeQuestInstanceId));
            m_lbSpaceScene.OnSceneBindQuest(ntf.RelativeQuestInstanceId, ntf.RelativeQuestId);
        }

        public void OnSceneCameraAnimationInfoNtf(SceneCameraAnimationInfoNtf ntf)
        {
            EventOnSceneCameraAnimationInfoNtf?.Invoke(ntf);
        }

        public void OnSceneFadeInNtf(SceneFadeInNtf ntf)
        {
            EventOnSceneFadeInNtf?.Invoke();
        }

        public void OnSceneFadeOutNtf(SceneFadeOutNtf ntf)
        {
            EventOnSceneFadeOutNtf?.Invoke();
        }

        public void OnSceneCameraControlNtf(SceneCameraControlNtf ntf)
        {
            EventOnSceneCameraControlNtf?.Invoke(ntf.LookAtTargetObjId, ntf.LookAtStar);
        }

        public void OnSceneJumpForbiddenNtf(SceneJumpForbiddenNtf ntf)
        {
            EventOnSceneJumpForbiddenNtf?.Invoke(ntf.ForbiddenType);
        }

        public void OnSceneFullScreenEffectNtf(SceneFullScreenEffectNtf ntf)
        {
            Action<SceneScreenEffectType> handler = ntf.IsStart ? EventOnStartSceneFullScreenEffect : EventOnEndSceneFullScreenEffect;
            handler?.Invoke((SceneScreenEffectType)ntf.EffectType);
        }

        public void OnSceneLeaveRequestNtf(SceneLeaveRequestNtf ntf)
        {
            Debug.Log(string.Format("OnSceneLeaveRequestNtf reason {0} force {1}", ntf.LeaveReason, ntf.IsForceLeave));
            EventOnSceneLeaveRequestNtf?.Invoke(ntf.SolarSystemTime, ntf.LeaveReason, ntf.IsForceLeave);
        }

        public void OnCelestialAnimEffectNtf(CelestialAnimEffectNtf ntf)
        {
            if (ntf == null)
            {
                return;
            }
            EventOnCelestialAnimEffectNtf?.Invoke(ntf.GDBId, ntf.ShipObjId, ntf.EffectType);
        }

        public void OnChapterQuestCutsceneStartNtf(ChapterQuestCutsceneStartNtf ntf)
        {
            Debug.Log(string.Format("OnChapterQuestCutsceneStartNtf questId {0}", ntf.QuestId));
            m_isInChapterQuestCutscene = true;
            EventOnChapterQuestCutsceneStartNtf?.Invoke(ntf.QuestId);
        }
    }
}

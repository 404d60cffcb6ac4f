/*
 * Tracks the teleport UI phases with Time.time timestamps that the caller polls through the Is…
 * checks. Fade in, the fade-out delay and fade out all write the same m_FadeStartTime, so each
 * Play or Start call restarts the clock, and only the most recently started of these phases can be
 * checked. The loop phase has its own start time, set by PlayTeleportAnim.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSystemTeleportUIController : UIControllerBase
    {
        [AutoBind("SolarSystemTeleportUIPrefab/FadeTime", AutoBindAttribute.InitState.NotInit, false)]
        public Text FadeTimeTxt;

        private float m_FadeStartTime;

        private float m_LoopMaintainStartTime;

        /// <summary>
        /// All durations are in seconds of Time.time.
        /// </summary>
        private const float PeriodInTime = 3f;

        private const float PeriodOutTime = 5f;

        private const float LoopMaintainTime = 3f;

        private const float FadeOutDelayTime = 3f;

        /// <summary>
        /// After Reset both timestamps are 0, so the checks count from the start of the game. For
        /// example, IsInFadeInPeriod is true only while Time.time &lt;= 3.
        /// </summary>
        public void Reset()
        {
            m_FadeStartTime = 0f;

            m_LoopMaintainStartTime = 0f;

            StopFadeIn();

            StopTelportAnim();
        }

        public void PlayFadeIn()
        {
            m_FadeStartTime = Time.time;
        }

        public void StopFadeIn()
        {
        }

        /// <summary>
        /// The bound is inclusive. With a fade started at 10, this is true up to and including
        /// Time.time 13.
        /// </summary>
        public bool IsInFadeInPeriod()
        {
            return Time.time - m_FadeStartTime <= PeriodInTime;
        }

        /// <summary>
        /// Returns an absolute time, not a remaining duration. A loop started at 7 ends at 10.
        /// </summary>
        public float GetLoopMaintainPeriodEndTime()
        {
            return m_LoopMaintainStartTime + LoopMaintainTime;
        }

        public void StartFadeOutDelay()
        {
            // PlayFadeOut writes the same field, so calling it after the delay starts a new
            // 5-second window from that moment.
            m_FadeStartTime = Time.time;
        }

        public void PlayFadeOut()
        {
            m_FadeStartTime = Time.time;

        }

        public void StopFadeOut()
        {
        }

        public bool IsInFadeOutPeriod()
        {
            return Time.time - m_FadeStartTime <= PeriodOutTime;
        }

        /// <summary>
        /// With a delay started at 20, this is true through Time.time 23.
        /// </summary>
        public bool IsInFadeOutDelayPeriod()
        {
            return Time.time - m_FadeStartTime <= FadeOutDelayTime;
        }

        public void PlayTeleportAnim()
        {
            m_LoopMaintainStartTime = Time.time;

        }

        public void StopTelportAnim()
        {
        }
    }
}

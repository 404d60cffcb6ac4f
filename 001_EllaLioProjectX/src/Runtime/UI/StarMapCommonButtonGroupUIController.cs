/*
 * Controls the star-map button strip: a back button and an orientation button toggled by view
 * mode, plus four probe buttons. Three of the probes show a count, a recovery countdown and a fill
 * bar. After binding, every probe button is hidden; callers then push counts and remaining and
 * total times through the Set...Info methods, which pick a named state on the probe's state
 * controller and, when a countdown applies, format the time as text and set a bar's fill ratio.
 * The PVE, PVP and manual-signal probes repeat the same logic on separate fields, while the guild
 * sentry probe keys its state on the countdown alone and also has a Disable state.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Each probe has a Button and a CommonUIStateController bound to the same path, with TimeText,
    /// progress-bar images and, except for the guild probe, CountText under it.
    /// </summary>
    public class StarMapCommonButtonGroupUIController : UIControllerBase
    {
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_backToPreviousStarMapButton = null;

        [AutoBind("./OrientationButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_orientationButton = null;

        [AutoBind("./PVEScanProbeButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_pveScanProbeButton = null;

        [AutoBind("./PVEScanProbeButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_pveScanProbeCtrl = null;

        [AutoBind("./PVEScanProbeButton/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_pveScanProbeRecoverTimeText = null;

        [AutoBind("./PVEScanProbeButton/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_pveScanProbeCountText = null;

        /// <summary>
        /// Filled while probes remain and a countdown runs; its NoneImageProgressBar twin is filled
        /// instead once the count has reached zero.
        /// </summary>
        [AutoBind("./PVEScanProbeButton/CDImageProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_pveCDImageProgressBar = null;

        [AutoBind("./PVEScanProbeButton/NoneImageProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_pveNoneCDImageProgressBar = null;

        [AutoBind("./ManualSignalScanProbeButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_manualSignalScanProbeButton = null;


        [AutoBind("./ManualSignalScanProbeButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_manualSignalScanProbeCtrl = null;

        [AutoBind("./ManualSignalScanProbeButton/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_manualSignalProbeRecoverTimeText = null;

        [AutoBind("./ManualSignalScanProbeButton/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_manualSignalProbeCountText = null;

        [AutoBind("./ManualSignalScanProbeButton/CDImageProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_manualSignalCDImageProgressBar = null;

        [AutoBind("./ManualSignalScanProbeButton/NoneImageProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_manualSignalNoneCDImageProgressBar = null;

        [AutoBind("./PVPScanProbeButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_pvpScanProbeButton = null;


        [AutoBind("./PVPScanProbeButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_pvpScanProbeCtrl = null;

        [AutoBind("./PVPScanProbeButton/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_pvpScanProbeRecoverTimeText = null;

        [AutoBind("./PVPScanProbeButton/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_pvpScanProbeCountText = null;

        [AutoBind("./PVPScanProbeButton/CDImageProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_pvpCDImageProgressBar = null;

        [AutoBind("./PVPScanProbeButton/NoneImageProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_pvpNoneCDImageProgressBar = null;

        [AutoBind("./GuildSentrySignalProbeButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_guildSentrySignalProbeButton = null;

        [AutoBind("./GuildSentrySignalProbeButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_guildSentrySignalProbeStateCtrl = null;

        [AutoBind("./GuildSentrySignalProbeButton/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_guildSentrySignalProbeRecoverTimeText = null;

        [AutoBind("./GuildSentrySignalProbeButton/CDImageProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_guildSentrySignalProbeProgressBar = null;

        /// <summary>
        /// AutoInitLocalizedString is assigned before the base call, so the value is already in
        /// place while the base method runs.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // All four probe buttons start hidden; the Set...Info methods below change only
            // states, text and fills, never the active flag.
            m_pveScanProbeCtrl.gameObject.SetActive(false);
            m_pvpScanProbeCtrl.gameObject.SetActive(false);
            m_manualSignalScanProbeCtrl.gameObject.SetActive(false);
            UnityUtil.SetGameObjectActive(m_guildSentrySignalProbeButton.gameObject, false);
        }

        /// <summary>
        /// Only the exact strings Starfield and SolarSystem are recognised, and any other mode,
        /// null included, leaves both buttons as they were.
        /// </summary>
        public void SetButtonGroupMode(string mode)
        {
            if (mode == "Starfield")
            {
                m_backToPreviousStarMapButton.gameObject.SetActive(false);
                m_orientationButton.gameObject.SetActive(true);
            }
            else if (mode == "SolarSystem")
            {
                m_backToPreviousStarMapButton.gameObject.SetActive(true);
                m_orientationButton.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Hides the state controller's gameObject, which is bound to the same path as the PVE
        /// button.
        /// </summary>
        public void HidePVEScanProbe()
        {
            m_pveScanProbeCtrl.gameObject.SetActive(false);
        }

        /// <summary>
        /// Three cases: a count above zero with positive totalMs gives CD and updates the time and
        /// the CD bar; a count above zero with totalMs of zero or less gives Normal and leaves the
        /// time text and bars untouched; a count of zero or less gives None and updates the time
        /// and the None bar. The count text is written first in every case. Example: (3, 30000,
        /// 120000) shows 3, state CD, text 00:00:30 and a CD fill of 0.25.
        /// </summary>
        public void SetPVEScanProbeInfo(int currCount, int countDownMs, int totalMs)
        {
            m_pveScanProbeCountText.text = currCount.ToString();
            if (currCount > 0)
            {
                if(totalMs > 0)
                {
                    m_pveScanProbeCtrl.SetToUIStateExtra("CD", false, false, null);
                    SetPVEScanProbeRecoverTime(countDownMs, totalMs, true);
                }
                else
                {
                    m_pveScanProbeCtrl.SetToUIStateExtra("Normal", false, false, null);
                }
            }
            else
            {
                m_pveScanProbeCtrl.SetToUIStateExtra("None", false, false, null);
                SetPVEScanProbeRecoverTime(countDownMs, totalMs, false);
            }
        }

        /// <summary>
        /// A zero or negative countDownMs becomes a zero span and prints 00:00:00. Milliseconds are
        /// dropped, not rounded, so 3725999 ms prints 01:02:05. From one day up, whole days move
        /// into a prefix, so the hours stay within 23: 90061000 ms prints 1d:01:01:01.
        /// </summary>
        private void SetPVEScanProbeRecoverTime(int countDownMs, int totalMs, bool hasProbe)
        {
            TimeSpan time = countDownMs > 0 ? new TimeSpan(0, 0, 0, 0, countDownMs) : new TimeSpan(0);
            if (time.Days > 0)
            {
                m_pveScanProbeRecoverTimeText.text = string.Format("{0}d:{1:D2}:{2:D2}:{3:D2}", time.Days, time.Hours, time.Minutes, time.Seconds);
            }
            else
            {
                m_pveScanProbeRecoverTimeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
            }
            // hasProbe picks which bar moves, and the other keeps its last fill. A zero countdown
            // empties the bar without dividing; otherwise the fill is remaining over total, so
            // 30000 of 120000 gives 0.25.
            Image image = hasProbe ? m_pveCDImageProgressBar: m_pveNoneCDImageProgressBar;
            image.fillAmount = countDownMs == 0 ? 0f : countDownMs / (float)totalMs;
        }

        public void HidePVPScanProbe()
        {
            m_pvpScanProbeCtrl.gameObject.SetActive(false);
        }

        /// <summary>
        /// Same three-way state choice as SetPVEScanProbeInfo, applied to the PVP fields.
        /// </summary>
        public void SetPVPScanProbeInfo(int currCount, int countDownMs, int totalMs)
        {
            m_pvpScanProbeCountText.text = currCount.ToString();
            if (currCount > 0)
            {
                if(totalMs > 0)
                {
                    m_pvpScanProbeCtrl.SetToUIStateExtra("CD", false, false, null);
                    SetPVPScanProbeRecoverTime(countDownMs, totalMs, true);
                }
                else
                {
                    m_pvpScanProbeCtrl.SetToUIStateExtra("Normal", false, false, null);
                }
            }
            else
            {
                m_pvpScanProbeCtrl.SetToUIStateExtra("None", false, false, null);
                SetPVPScanProbeRecoverTime(countDownMs, totalMs, false);
            }
        }

        /// <summary>
        /// Same formatting and fill rule as the PVE routine, so a change to the time format has to
        /// be repeated in every probe's copy.
        /// </summary>
        private void SetPVPScanProbeRecoverTime(int countDownMs, int totalMs, bool hasProbe)
        {
            TimeSpan time = countDownMs > 0 ? new TimeSpan(0, 0, 0, 0, countDownMs) : new TimeSpan(0);
            if (time.Days > 0)
            {
                m_pvpScanProbeRecoverTimeText.text = string.Format("{0}d:{1:D2}:{2:D2}:{3:D2}", time.Days, time.Hours, time.Minutes, time.Seconds);
            }
            else
            {
                m_pvpScanProbeRecoverTimeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
            }
            Image image = hasProbe ? m_pvpCDImageProgressBar : m_pvpNoneCDImageProgressBar;
            image.fillAmount = countDownMs == 0 ? 0f : countDownMs / (float)totalMs;
        }

        public void HideManualScanProbe()
        {
            m_manualSignalScanProbeCtrl.gameObject.SetActive(false);
        }
        /// <summary>
        /// Same count and total rules as the PVE probe, for the manual-signal fields.
        /// </summary>
        public void SetManualSignalScanProbeInfo(int currCount, int countDownMs, int totalMs)
        {
            m_manualSignalProbeCountText.text = currCount.ToString();
            if (currCount > 0)
            {
                if (totalMs > 0)
                {
                    m_manualSignalScanProbeCtrl.SetToUIStateExtra("CD", false, false, null);
                    SetManualSignalProbeRecoverTime(countDownMs, totalMs, true);
                }
                else
                {
                    m_manualSignalScanProbeCtrl.SetToUIStateExtra("Normal", false, false, null);
                }
            }
            else
            {
                m_manualSignalScanProbeCtrl.SetToUIStateExtra("None", false, false, null);
                SetManualSignalProbeRecoverTime(countDownMs, totalMs, false);
            }
        }

        private void SetManualSignalProbeRecoverTime(int countDownMs, int totalMs, bool hasProbe)
        {
            TimeSpan time = countDownMs > 0 ? new TimeSpan(0, 0, 0, 0, countDownMs) : new TimeSpan(0);
            if (time.Days > 0)
            {
                m_manualSignalProbeRecoverTimeText.text = string.Format("{0}d:{1:D2}:{2:D2}:{3:D2}", time.Days, time.Hours, time.Minutes, time.Seconds);
            }
            else
            {
                m_manualSignalProbeRecoverTimeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
            }
            Image image = hasProbe ? m_manualSignalCDImageProgressBar : m_manualSignalNoneCDImageProgressBar;
            image.fillAmount = countDownMs == 0 ? 0f : countDownMs / (float)totalMs;
        }

        public void HideGuildSentrySignalProbe()
        {
            UnityUtil.SetGameObjectActive(m_guildSentrySignalProbeButton.gameObject, false);
        }

        /// <summary>
        /// A later SetGuildSentrySignalProbeInfo call replaces this Disable state with CD or
        /// Normal.
        /// </summary>
        public void DisableGuildSentrySignalProbe()
        {
            m_guildSentrySignalProbeStateCtrl.SetToUIStateExtra("Disable", false, false, null);
        }

        /// <summary>
        /// There is no count here: a positive countdown selects CD and updates the time and bar,
        /// while zero or less selects Normal and leaves the time text and bar as they were.
        /// </summary>
        public void SetGuildSentrySignalProbeInfo(int countDownMs, int totalMs)
        {
            if (countDownMs > 0)
            {
                m_guildSentrySignalProbeStateCtrl.SetToUIStateExtra("CD", false, false, null);
                SetGuildSentrySignalProbeRecoverTime(countDownMs, totalMs);
            }
            else
            {
                m_guildSentrySignalProbeStateCtrl.SetToUIStateExtra("Normal", false, false, null);
            }
        }

        private void SetGuildSentrySignalProbeRecoverTime(int countDownMs, int totalMs)
        {
            TimeSpan time = countDownMs > 0 ? new TimeSpan(0, 0, 0, 0, countDownMs) : new TimeSpan(0);
            if (time.Days > 0)
            {
                m_guildSentrySignalProbeRecoverTimeText.text = string.Format("{0}d:{1:D2}:{2:D2}:{3:D2}", time.Days, time.Hours, time.Minutes, time.Seconds);
            }
            else
            {
                m_guildSentrySignalProbeRecoverTimeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
            }
            // There is no zero-countdown guard here, because the only caller passes a countDownMs
            // above zero; the fill is remaining over total, so 60000 of 240000 gives 0.25.
            m_guildSentrySignalProbeProgressBar.fillAmount = countDownMs / (float)totalMs;
        }
    }
}

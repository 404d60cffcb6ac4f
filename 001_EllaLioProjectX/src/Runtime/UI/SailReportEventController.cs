/*
 * Fills one sail report event row. It shows the event's name, looks up the event type's setting to
 * get a localized type label and a background sprite from the preloaded resource dictionary, and
 * draws the duration as text plus a colored fill bar. Death events hide the time text, both time
 * backgrounds, the type label and its backdrop. ShowEvent is called separately to play the row's
 * Show state.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;

using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SailReportEventController : UIControllerBase
    {
        [AutoBind("./")]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./VarietyText")]
        public Text m_varietyText;
        [AutoBind("./IncidentItemImage")]
        public GameObject m_timeRoundBg;
        [AutoBind("./IncidentBarBgImage")]
        public GameObject m_timeBarBg;
        [AutoBind("./IncidentNameText")]
        public Text m_nameText;
        [AutoBind("./IncidentTimeText")]
        public Text m_timeText;
        [AutoBind("./BgImage")]
        public Image m_img;
        [AutoBind("./TextBgImage")]
        public GameObject m_textBgImage;
        [AutoBind("./IncidentBarImage")]
        public Image m_incidentBarImage;
        /// <summary>
        /// Bar color for durations of one hour or more; the next color marks shorter ones.
        /// </summary>
        private static readonly Color m_moreThanHourColor = new Color(0.92f, 0.55f, 0f);
        private static readonly Color m_lessThanHourColor = new Color(0f, 0.68f, 0.92f);

        private const string StrTimeFormat = "{0}:{1}";
        private const string StrTimeMoreThanHourFormat = "{0}:{1}:{2}";
        private const string Show = "Show";

        /// <summary>
        /// resDict must already hold the background sprite path built here; the owning UI task
        /// preloads that path for every event setting. The config setting is looked up twice by the
        /// same event type.
        /// </summary>
        public void SetEvent(SailReportSolarSystemInfo.SailReportEvent reportEvent, System.Collections.Generic.Dictionary<string, UnityEngine.Object> resDict)
        {
            m_nameText.text = reportEvent.m_eventName;

            string eventName = ConfigDataLoader.GetConfigDataSailReportEventSetting((int) reportEvent.m_eventType).NameStrKey;
            m_varietyText.text = StringTableProvider.GetStringInDefaultStringTable(eventName);

            string imagePath = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ActivityImage/", ConfigDataLoader.GetConfigDataSailReportEventSetting((int)reportEvent.m_eventType).BgImage);         
            m_img.sprite = CommonUIUtil.GetSpriteFromCache(resDict, imagePath);
            // Only visibility depends on the death type; the time text, bar color and fill below
            // are still written for death events, just hidden.
            m_timeText.gameObject.SetActive(SailReportEventType.SailReportEventType_Death != reportEvent.m_eventType);
            m_timeRoundBg.SetActive(SailReportEventType.SailReportEventType_Death != reportEvent.m_eventType);
            m_timeBarBg.SetActive(SailReportEventType.SailReportEventType_Death != reportEvent.m_eventType);
            m_varietyText.gameObject.SetActive(SailReportEventType.SailReportEventType_Death != reportEvent.m_eventType);
            m_textBgImage.SetActive(SailReportEventType.SailReportEventType_Death != reportEvent.m_eventType);
            // Hour branch: 3725 seconds gives 1:2:5, since no part is zero-padded; the fill is the
            // duration divided by 86400, capped at 1.
            if (reportEvent.m_duration >= 3600)
            {
                m_timeText.text = string.Format(StrTimeMoreThanHourFormat, Mathf.FloorToInt(reportEvent.m_duration / 3600f), Mathf.FloorToInt((reportEvent.m_duration % 3600f) / 60f), Mathf.FloorToInt(reportEvent.m_duration % 60f));
                m_incidentBarImage.color = m_moreThanHourColor;
                m_incidentBarImage.fillAmount = Mathf.Min(1.0f, reportEvent.m_duration / 86400);
            }
            else
            {
                // Under an hour: 125 seconds gives 2:5 and a fill of 125/3600, about 0.035; 1800
                // seconds fills half the bar.
                m_timeText.text = string.Format(StrTimeFormat, Mathf.FloorToInt(reportEvent.m_duration / 60f), Mathf.FloorToInt(reportEvent.m_duration % 60f));
                m_incidentBarImage.color = m_lessThanHourColor;
                m_incidentBarImage.fillAmount = reportEvent.m_duration / 3600f;
            }
        
        }


        public void ShowEvent()
        {
            // Switches the root state controller to the Show state; the task calls this for each
            // row through the playAnim callback.
            m_stateCtrl.SetToUIStateExtra(Show, false, true, null);
        }

      
    }
}

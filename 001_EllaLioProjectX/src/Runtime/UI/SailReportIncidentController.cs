/*
 * Shows one star system's entry in a sail report: its name in both the incident and no-incident
 * groups, plus one pooled row per finished event. SetEvents grows a list of
 * SailReportEventController rows on demand by instantiating a prefab from the asset container. It
 * reuses those rows across calls and hides spare ones rather than destroying them.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SailReportIncidentController : UIControllerBase
    {
        [AutoBind("./")]
        public CommonUIStateController m_statCtrl;
        
        [AutoBind("./IncidentDotGroup/StarName/StarNameText")]
        public Text m_starNameOnStat;
        
        [AutoBind("./NoIncidentDotGroup/StarName/StarNameText")]
        public Text m_starNameOffStat;
        
        [AutoBind("./IncidentDotGroup/IncidentDotImage")]
        public Transform m_eventsRoot;
        
        /// <summary>
        /// Pool of rows; index i shows the i-th event that passes the stopped check. Entries are
        /// only added, never removed.
        /// </summary>
        private readonly List<SailReportEventController> m_eventList = new List<SailReportEventController>();

        public void SetName(string starName)
        {
            m_starNameOnStat.text = starName;
            m_starNameOffStat.text = starName;
        }

        public void SetEvents(IList<SailReportSolarSystemInfo.SailReportEvent> events, Dictionary<string, UnityEngine.Object> resDict, Action<SailReportEventController> playAnim = null)
        {
            var currIndex = 0;
            foreach (var reportEvent in events)
            {
                // Events whose IsEventStoped returns false get no row and do not advance the
                // index.
                if (!reportEvent.IsEventStoped())
                    continue;
                // Adds rows until one exists at currIndex; because the index rises by one per
                // shown event, each pass creates at most one row.
                while (m_eventList.Count <= currIndex)
                {
                    GameObject prefab = GetAssetInContainer<GameObject>("SailReportItemUIPrefab");
                    GameObject go = GameObject.Instantiate<GameObject>(prefab);
                    go.name = prefab.name;
                    // Passing false keeps the prefab's local layout under the parent. Controllers
                    // must be created before the component is fetched.
                    go.transform.SetParent(m_eventsRoot,false);
                    PrefabControllerCreater.CreateAllControllers(go);

                    m_eventList.Add(go.GetComponent<SailReportEventController>());
                }

                if (!m_eventList[currIndex].gameObject.activeSelf)
                {
                    m_eventList[currIndex].gameObject.SetActive(true);
                }

                // The callback runs before SetEvent fills the row.
                if (playAnim != null)
                {
                    playAnim(m_eventList[currIndex]);
                }
                m_eventList[currIndex].SetEvent(reportEvent, resDict);
                currIndex++;
            }

            // Rows left over from an earlier, longer list are deactivated. For example, three
            // pooled rows and one shown event leave two rows hidden.
            for (; currIndex < m_eventList.Count; currIndex++)
            {
                if (m_eventList[currIndex].gameObject.activeSelf)
                {
                    m_eventList[currIndex].gameObject.SetActive(false);
                }
            }
        }
    }
}

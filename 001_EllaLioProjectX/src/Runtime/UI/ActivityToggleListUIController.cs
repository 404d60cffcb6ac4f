/*
 * Builds and keeps a pool of activity toggles that share one toggle group. Once fields are bound,
 * a hidden template item is cloned from a container asset and parked under the unused root.
 * CreateAllActivityToggle grows the pool from that template and places the active items under
 * either a daily parent or a time-limited parent. UpdateAcivityItemListInfo then fills those items
 * with data. A selection on any toggle is forwarded through one event, so callers must create
 * toggles before they update or select them.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Runtime;
using EllaLio.ProjectX.Runtime.UI;
using SLua;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ActivityToggleListUIController : UIControllerBase
    {
        /// <summary>
        /// Raised with the activity of whichever pooled toggle reports a selection; every pooled
        /// toggle is wired to it through OnActivityToggleSelected.
        /// </summary>
        public event Action<ActivityInfo> EventOnActivityToggleSelected;

        protected GameObject m_itemTemplateObj;
        public const string ActivityItemPrefabName = "ActivityItemPrefab";

        [AutoBind("./Viewport/Content/", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleGroup ItemToggleGroup;
        [AutoBind("./Viewport/Content/DailyListGroup/DailyList", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject DailyActivityRoot;
        [AutoBind("./Viewport/Content/TimeLimitListGroup/TimeLimitList", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TimeLimitActivityRoot;
        [AutoBind("./Viewport/Content/UnUsedRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject UnUsedRoot;

        /// <summary>
        /// Pool of toggle controllers, indexed in the same order as the last activity list; it only
        /// grows, and surplus entries are hidden rather than destroyed.
        /// </summary>
        protected List<ActivityToggleUIController> m_toggleCtrlList = new List<ActivityToggleUIController>();

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            var tempObj = GetAssetInContainer<GameObject>(ActivityItemPrefabName);
            if (tempObj != null)
            {
                // The clone, not the container asset, becomes the template, so the controller
                // creation and deactivation below never touch the shared asset.
                m_itemTemplateObj = Instantiate(tempObj);
                PrefabControllerCreater.CreateAllControllers(m_itemTemplateObj);
                // Kept inactive so that later clones start hidden until CreateAllActivityToggle
                // enables the ones in use.
                m_itemTemplateObj.SetActive(false);
                var ctrl = m_itemTemplateObj.GetComponent<ActivityToggleUIController>();
                Debug.Log(ctrl.ToString());
                m_itemTemplateObj.transform.SetParent(UnUsedRoot.transform, false);
            }
        }

        public void CreateAllActivityToggle(List<ActivityInfo> activityList)
        {
            if (activityList == null || activityList.Count == 0)
                return;
            // The pool grows only by the shortfall: with 3 pooled toggles and 5 activities, 2 new
            // clones are made.
            if (m_toggleCtrlList.Count < activityList.Count)
            {
                var addCount = activityList.Count - m_toggleCtrlList.Count;

                for (int i = 0; i < addCount; i++)
                {
                    var toggleObj = Instantiate(m_itemTemplateObj);
                    var ctrl = toggleObj.GetComponent<ActivityToggleUIController>();
                    ctrl.InitToggleEvent(OnActivityToggleSelected);
                    // Because the toggles share one group, a toggle that turns on switches the
                    // others off.
                    ctrl.ActivityToggle.group = ItemToggleGroup;
                    m_toggleCtrlList.Add(ctrl);
                }
            }

            // Counts the activities whose config marks them daily; entries with no config count as
            // time-limited.
            int dailyNum = 0;
            foreach (var activityInfo in activityList)
            {
                var config = ConfigDataHelper.ConfigDataLoader.GetConfigDataActivityInfo((int)activityInfo.m_type);
                if (config != null && config.IsDaily)
                {
                    dailyNum++;
                }
            }

            for (int i = 0; i < m_toggleCtrlList.Count; i++)
            {
                var ctrl = m_toggleCtrlList[i];
                if (i < activityList.Count)
                {
                    ctrl.gameObject.SetActive(true);
                    // Placement is by position only. With 5 activities of which 2 are daily,
                    // toggles 0 and 1 go under the daily root and toggles 2 to 4 go under the
                    // time-limited root. The list must therefore put daily activities first for
                    // each item to land under its own root.
                    if (i < dailyNum)
                    {
                        ctrl.gameObject.transform.SetParent(DailyActivityRoot.transform, false);
                    }
                    else
                    {
                        ctrl.gameObject.transform.SetParent(TimeLimitActivityRoot.transform, false);
                    }
                    // Moving each toggle to the end, in pool order, keeps the sibling order within
                    // each parent equal to the list order, even for reused toggles.
                    ctrl.gameObject.transform.SetAsLastSibling();
                }
                else
                {
                    // Surplus pooled toggles left over from a longer earlier list are hidden, not
                    // removed.
                    ctrl.gameObject.SetActive(false);
                }
            }
        }

        public void SetToggleSelected(int index = 0)
        {
            // Only the upper bound is checked; the toggle is turned on through the shared group.
            if (m_toggleCtrlList != null && index < m_toggleCtrlList.Count)
            {
                m_toggleCtrlList[index].ActivityToggle.isOn = true;
            }
        }

        public void UpdateAcivityItemListInfo(List<ActivityInfo> activityList, List<PlayerActivityInfo> playActivityInfoList, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Indexes the pool by activity position, so CreateAllActivityToggle must already have
            // run with a list at least this long.
            for (int i = 0; i < activityList.Count; i++)
            {
                // Fallback with an invalid type for any activity the player has no record of.
                var pInfo = new PlayerActivityInfo();
                pInfo.m_type = ConfigData.ActivityType.ActivityType_Invalid;
                foreach (var playActivityInfo in playActivityInfoList)
                {
                    // There is no break, so if several records share a type, the last one wins.
                    if (playActivityInfo.m_type == activityList[i].m_type)
                    {
                        pInfo = playActivityInfo;
                    }
                }
                m_toggleCtrlList[i].UpdateActivityItemInfo(activityList[i], pInfo, resDict);
            }
        }

        protected void OnActivityToggleSelected(ActivityInfo info)
        {
            // Null when nobody has subscribed, in which case the selection is dropped.
            if (EventOnActivityToggleSelected != null)
            {
                EventOnActivityToggleSelected(info);
            }
        }

        public RectTransform GetActivityTransformByIndex(int index)
        {
            // The index runs over the whole pool, hidden toggles included.
            return m_toggleCtrlList[index].transform as RectTransform;
        }
    }
}

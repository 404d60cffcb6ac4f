/*
 * Drives a navigation strip that shows the player's current solar system on a planned route, with
 * the neighbouring route systems on either side. On bind, the children under NaviPoint are split
 * into a middle point for the current system, points before it, points after it, and a final
 * summary point. SetNavigationUIInfo is the entry point. It hides the whole UI unless the route
 * contains the current system; otherwise it recolours and shows or hides each point, then fills
 * the jump-count and route text. Each point is coloured by the system's security-level brush. The
 * stop and star-map buttons are forwarded as parameterless events.
 */
using EllaLio.ZendaNex.Runtime;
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
    public class SolarSystemNavigationUIController : UIControllerBase
    {
        [AutoBind("./NaviPoint", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_navigationPointRoot;
        /// <summary>
        /// Last child of NaviPoint; summarises the route systems that lie beyond the ordinary
        /// after-points.
        /// </summary>
        public SolarSystemNavigationFinalPointUIController m_lastNavigationCtrl;
        public SolarSystemNavigationPointUIController m_navigationCtrlForCurrSolarSystem;
        /// <summary>
        /// Ordered nearest-first, so element 0 is the child directly left of the current point.
        /// </summary>
        public List<SolarSystemNavigationPointUIController> m_navigationCtrlListBeforeCurrSolarSystem =
            new List<SolarSystemNavigationPointUIController>();
        public List<SolarSystemNavigationPointUIController> m_navigationCtrlListAfterCurrSolarSystem =
            new List<SolarSystemNavigationPointUIController>();
        [AutoBind("./StopNavigationButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_stopNavigationButton;
        [AutoBind("./JumpCountInfo/JumpCountInfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_jumoCountInfoText;
        [AutoBind("./NavigationInfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_navigationInfoText;
        [AutoBind("./StarMapButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_starMapButton;        

        protected override void OnBindFiledsCompleted()
        {
            // Example with 7 children: child 3 is the current point, before-list is children
            // [2,1,0], after-list is [4,5], and child 6 is the final point. With 6 children:
            // current is child 3, before [2,1,0], after [4], final 5.
            int navigationPointCount = m_navigationPointRoot.transform.childCount;
            int solarSystemPointIndex = navigationPointCount / 2;
            m_navigationCtrlForCurrSolarSystem = m_navigationPointRoot.transform.GetChild(solarSystemPointIndex)
                .GetComponent<SolarSystemNavigationPointUIController>();
            for (int i = solarSystemPointIndex - 1; i >= 0; i--)
            {
                SolarSystemNavigationPointUIController ctrl =
                    m_navigationPointRoot.transform.GetChild(i).GetComponent<SolarSystemNavigationPointUIController>();
                m_navigationCtrlListBeforeCurrSolarSystem.Add(ctrl);
            }
            for (int i = solarSystemPointIndex + 1; i < navigationPointCount; i++)
            {
                if (i == navigationPointCount - 1)
                {
                    m_lastNavigationCtrl = m_navigationPointRoot.transform.GetChild(i)
                        .GetComponent<SolarSystemNavigationFinalPointUIController>();
                }
                else
                {
                    SolarSystemNavigationPointUIController ctrl =
                        m_navigationPointRoot.transform.GetChild(i).GetComponent<SolarSystemNavigationPointUIController>();
                    m_navigationCtrlListAfterCurrSolarSystem.Add(ctrl);
                }
            }
            // Buttons are looked up by field name, so the strings must match the field names
            // above.
            SetButtonClickListener("m_stopNavigationButton", OnStopNavigationButtonClick);
            SetButtonClickListener("m_starMapButton", OnEnterStarMapButtonClick);
            base.OnBindFiledsCompleted();
        }

        /// <summary>
        /// Both helpers search the route for currSolarSystemId, so the Exists check guarantees they
        /// find a valid index.
        /// </summary>
        public void SetNavigationUIInfo(int currSolarSystemId, List<GDBSolarSystemSimpleInfo> navigationPathList)
        {
            if (navigationPathList == null || navigationPathList.Count == 0
                || !navigationPathList.Exists(item=>item.Id == currSolarSystemId))
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
                ShowNavigationUIPoints(currSolarSystemId, navigationPathList);
                ShowNavigationUIText(currSolarSystemId, navigationPathList);
            }
        }

        public void ShowOrHideNavigationUI(bool isShow)
        {
            this.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Maps each on-screen point to a route index relative to the current system: before-point
        /// i shows route index cur-(i+1), after-point j shows cur+(j+1), and points that fall
        /// outside the route are hidden.
        /// </summary>
        private void ShowNavigationUIPoints(int currSolarSystemId, List<GDBSolarSystemSimpleInfo> navigationPathList)
        {
            int curSolarSystemIndex =
                navigationPathList.FindIndex(delegate (GDBSolarSystemSimpleInfo elem) { return elem.Id == currSolarSystemId; });
            int navigationIndex = 0;
            SolarSystemNavigationPointUIController ctrl = null;
            for (int i = 0; i < m_navigationCtrlListBeforeCurrSolarSystem.Count; i++)
            {
                ctrl = m_navigationCtrlListBeforeCurrSolarSystem[i];
                navigationIndex = curSolarSystemIndex - (i + 1);
                if (navigationIndex < 0)
                {
                    ctrl.HideNavigationPoint();
                }
                else
                {
                    ctrl.ShowNavigationPoint(false);
                    ctrl.SetNavigationPointColor(
                        StarMapUIHelper.GetColorBySolarSystemBrushInfo(ConfigData.GEBrushType.GEBrushType_SecurityLevel,
                        navigationPathList[navigationIndex]));
                }
            }
            int navigationCtrlListAfterCurrSolarSystemCount = 0;
            for (; navigationCtrlListAfterCurrSolarSystemCount < m_navigationCtrlListAfterCurrSolarSystem.Count; 
                navigationCtrlListAfterCurrSolarSystemCount++)
            {
                ctrl = m_navigationCtrlListAfterCurrSolarSystem[navigationCtrlListAfterCurrSolarSystemCount];
                navigationIndex = curSolarSystemIndex + (navigationCtrlListAfterCurrSolarSystemCount + 1);
                if (navigationIndex < navigationPathList.Count)
                {
                    ctrl.SetNavigationPointColor(
                        StarMapUIHelper.GetColorBySolarSystemBrushInfo(ConfigData.GEBrushType.GEBrushType_SecurityLevel,
                        navigationPathList[navigationIndex]));
                    ctrl.ShowNavigationPoint(false);
                }
                else
                {
                    ctrl.HideNavigationPoint();
                }
            }
            // After the loop the counter equals the after-list length, so this is the first route
            // index not covered by an ordinary point.
            navigationIndex = curSolarSystemIndex + (navigationCtrlListAfterCurrSolarSystemCount + 1);
            if (navigationIndex > navigationPathList.Count - 1)
            {
                m_lastNavigationCtrl.HideNavigationPoint();
            }
            else
            {
                List<Color> colorList = new List<Color>();
                // Collects colours for the last up-to-four route systems that lie beyond the
                // ordinary points. Example: a 10-system route with current index 2 and two
                // after-points gives navigationIndex 5, start max(5,6)=6, so it takes indices 6 to
                // 9. A 7-system route gives start max(5,3)=5, which yields two colours.
                for (int i = Mathf.Max(navigationIndex, navigationPathList.Count -4); i < navigationPathList.Count; i++)
                {
                    if (colorList.Count < 4)
                    {
                        colorList.Add(StarMapUIHelper.GetColorBySolarSystemBrushInfo(
                            ConfigData.GEBrushType.GEBrushType_SecurityLevel, navigationPathList[i]));
                    }
                    else
                    {
                        break;
                    }
                }
                m_lastNavigationCtrl.ShowNavigationPoint(colorList);
            }
            // The current point is always shown and passes true, unlike the neighbour points.
            m_navigationCtrlForCurrSolarSystem.ShowNavigationPoint(true);
            m_navigationCtrlForCurrSolarSystem.SetNavigationPointColor(
                StarMapUIHelper.GetColorBySolarSystemBrushInfo(
                    ConfigData.GEBrushType.GEBrushType_SecurityLevel, navigationPathList[curSolarSystemIndex]));
        }

        /// <summary>
        /// Recomputes the current index independently of ShowNavigationUIPoints;
        /// SetNavigationUIInfo has already checked that it exists.
        /// </summary>
        private void ShowNavigationUIText(int currSolarSystemId, List<GDBSolarSystemSimpleInfo> navigationPathList)
        {
            int curSolarSystemIndex =
                navigationPathList.FindIndex(delegate (GDBSolarSystemSimpleInfo elem) { return elem.Id == currSolarSystemId; });
            // Jumps left to the route's end. Example: 10 systems with current index 2 give 7.
            int leftJumpCount = navigationPathList.Count - curSolarSystemIndex - 1;
            string jumpCountInfoFormatStr =
                StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NavigationJumpCountInfo);
            m_jumoCountInfoText.text = string.Format(jumpCountInfoFormatStr, leftJumpCount.ToString());
            // The format receives, in order, the route's first system, the current system looked
            // up by id in the GDB loader, and the route's last system.
            string firstSolarSystemName = CommonLogicUtil.GetSolarSystemName(navigationPathList[0]);
            string lastSolarSystemName =
                CommonLogicUtil.GetSolarSystemName(ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(currSolarSystemId));
            string navigationInfoString = CommonLogicUtil.GetSolarSystemName(navigationPathList[navigationPathList.Count - 1]);
            string navigationInfoFormatStr =
                StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NavigationSolarSystemInfo);
            m_navigationInfoText.text = string.Format(navigationInfoFormatStr, firstSolarSystemName, lastSolarSystemName,
                navigationInfoString);
        }

        /// <summary>
        /// Raised without arguments; nothing happens when no handler is attached.
        /// </summary>
        private void OnStopNavigationButtonClick(UIControllerBase ctrl)
        {
            if (EventOnStopNavigatonButtonClick != null)
            {
                EventOnStopNavigatonButtonClick();
            }
        }

        private void OnEnterStarMapButtonClick(UIControllerBase ctrl)
        {
            if (EventOnStarMapButtonClick != null)
            {
                EventOnStarMapButtonClick();
            }
        }

        public event Action EventOnStopNavigatonButtonClick;
        public event Action EventOnStarMapButtonClick;
    }
}

/*
 * Drives the driving license screen: a vertical list of license node rows, a tip window with
 * per-level ship abilities, three rank toggles and a show/close window process.
 * OnBindFiledsCompleted must run before anything else. It wires the scene's node row with both
 * click callbacks, makes it the first pooled row, and finds the ability list controller under the
 * tip content. UpdateNodeInfo fills or hides pooled rows per skill ID. Row clicks reach
 * OnGoToButtonClick and OnNodeClick, which raise EventOnCheckButtonClick and EventOnNodeClick.
 * Index-based lookups such as GetDestroyerGoToCheckButton rely on rows following the order of the
 * skill list.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DrivingLicenseInfoUIController : UIControllerBase
    {
        /// <summary>
        /// Controller of the tip window content that lists ship abilities for the selected node and
        /// level.
        /// </summary>
        DrivingAbilityItemListUIController m_abilityItemCtrl;
        /// <summary>
        /// Pool of node rows; index 0 is the scene row, later entries are clones, and index i shows
        /// skillList[i] from the last UpdateNodeInfo.
        /// </summary>
        List<DrivingLiscesceNodeListItemUIController> m_drivingLiscesceNodeListItemUICtrlList;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackButton;
        [AutoBind("./BGImages", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackGroundButton;
        /// <summary>
        /// TipWindow is bound twice: this state controller plays its Show/Close animation, while
        /// TipWindowTransform positions it.
        /// </summary>
        [AutoBind("./TipWindow", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController TipInfoCtrl;
        [AutoBind("./TipWindow", AutoBindAttribute.InitState.NotInit, false)]
        public Transform TipWindowTransform;
        [AutoBind("./TipWindow/ScrollView/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject ShipAbilityRoot;
        [AutoBind("./LicenseVerticalScrollView/RightUIDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform RightTransform;
        [AutoBind("./LicenseVerticalScrollView/LeftUIDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform LeftTransform;
        [AutoBind("./TipWindow/TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text LicenseNameText;
        [AutoBind("./RankToggleGroup/Content/T1Toggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle T1Toggle;
        [AutoBind("./RankToggleGroup/Content/T2Toggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle T2Toggle;
        [AutoBind("./RankToggleGroup/Content/T3Toggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle T3Toggle;
        [AutoBind("./LicenseVerticalScrollView/NodeListItem", AutoBindAttribute.InitState.NotInit, false)]
        public Transform DrivingLiscesceNodeListItemGroup;
        [AutoBind("./LicenseVerticalScrollView/NodeListItem/NodeList", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject DrivingLiscesceNodeListItem;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            m_drivingLiscesceNodeListItemUICtrlList = new List<DrivingLiscesceNodeListItemUIController>();
            PrefabControllerCreater.CreateAllControllers(DrivingLiscesceNodeListItem);
            var ctrl = DrivingLiscesceNodeListItem.GetComponent<DrivingLiscesceNodeListItemUIController>();
            // Every row, original or clone, gets the same two callbacks so its clicks reach this
            // controller's handlers.
            ctrl.Init(OnGoToButtonClick, OnNodeClick);
            m_drivingLiscesceNodeListItemUICtrlList.Add(ctrl);
            PrefabControllerCreater.CreateAllControllers(ShipAbilityRoot);
            m_abilityItemCtrl = ShipAbilityRoot.GetComponent<DrivingAbilityItemListUIController>();
        }

        /// <summary>
        /// Shows one row per skill ID in list order; currPlayerLevel and resDict are handed to
        /// every row unchanged.
        /// </summary>
        public void UpdateNodeInfo(List<int> skillList, int currPlayerLevel, Dictionary<string, UnityEngine.Object> resDict)
        {
            for (int i = 0; i < skillList.Count; ++i)
            {
                if (i >= m_drivingLiscesceNodeListItemUICtrlList.Count)
                {
                    // Clones are parented to the NodeListItem group, not to the original row's
                    // NodeList object.
                    GameObject go = GameObject.Instantiate(DrivingLiscesceNodeListItem);
                    go.transform.SetParent(DrivingLiscesceNodeListItemGroup, false);
                    var ctrl = go.GetComponent<DrivingLiscesceNodeListItemUIController>();
                    ctrl.Init(OnGoToButtonClick, OnNodeClick);
                    m_drivingLiscesceNodeListItemUICtrlList.Add(ctrl);
                }
                m_drivingLiscesceNodeListItemUICtrlList[i].gameObject.SetActive(true);
                m_drivingLiscesceNodeListItemUICtrlList[i].UpdateDrivingLiscesceNodeListItem(skillList[i], currPlayerLevel, resDict);
            }
            // Rows beyond the skill count stay pooled but are deactivated, e.g. 4 rows for 2
            // skills hides indices 2 and 3.
            for (int i = skillList.Count; i < m_drivingLiscesceNodeListItemUICtrlList.Count; ++i)
            {
                m_drivingLiscesceNodeListItemUICtrlList[i].gameObject.SetActive(false);
            }
        }

        public void NoticePlayerNeedSkill(int needSkillID, int skillLevel)
        {
            // Only the first row whose SkillID matches is notified; if none matches, nothing
            // happens.
            foreach (DrivingLiscesceNodeListItemUIController nodeItemCtrl in m_drivingLiscesceNodeListItemUICtrlList)
            {
                if (nodeItemCtrl.SkillID == needSkillID)
                {
                    nodeItemCtrl.NoticePlayerNeedSkill(skillLevel);
                    return ;
                }
            }
        }

        public void ShowNodeTip(ConfigDataDrivingLicenseInfo config, int level, Dictionary<string, UnityEngine.Object> resDict, Action<bool> OnAnimationEnd = null)
        {
            Vector3 tipPosition;
            // Levels below 3 place the tip at the right dummy, 3 and above at the left: level 2
            // goes right, level 3 goes left.
            if (level < 3)
            {
                tipPosition = RightTransform.position;
            }
            else
            {
                tipPosition = LeftTransform.position;
            }
            Vector3 rootLocalPosition = ShipAbilityRoot.transform.localPosition;
            // Resets the content's local y to 0, keeping x and z, so a scroll offset from an
            // earlier tip is not carried into the new one.
            ShipAbilityRoot.transform.localPosition = new Vector3(rootLocalPosition.x, 0f, rootLocalPosition.z);
            TipWindowTransform.transform.position = tipPosition;
            // OnAnimationEnd, null by default, is handed to the state change.
            TipInfoCtrl.SetToUIStateExtra("Show", false, false, OnAnimationEnd);
            string skillName = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(config.NameStrKey);
            // The localized level format gets the level inserted and is appended directly after
            // the skill name with no separator.
            string leveldesc = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Level),level);
            LicenseNameText.text = string.Format("{0}{1}",skillName,leveldesc);
            // The ability list is rebuilt under ShipAbilityRoot for this config and level.
            m_abilityItemCtrl.UpdateDrivingAbilityItemList(config, level, ShipAbilityRoot.transform, resDict);
        }

        public void HideNodeTip()
        {
            TipInfoCtrl.SetToUIStateExtra("Close", false, false, null);
        }

        /// <summary>
        /// Each branch switches the toggle off, then on. Unity's Toggle raises onValueChanged only
        /// when isOn changes, so its handlers run even if the toggle was already on. The default
        /// branch covers T1 and any other rank.
        /// </summary>
        public void ResetRankToggle(RankType rank)
        {
            switch (rank)
            {
                case RankType.RankType_T2:
                    T2Toggle.isOn = false;
                    T2Toggle.isOn = true;
                    break;
                case RankType.RankType_T3:
                    T3Toggle.isOn = false;
                    T3Toggle.isOn = true;
                    break;
                default:
                    T1Toggle.isOn = false;
                    T1Toggle.isOn = true;
                    break;
            }
        }

        /// <summary>
        /// Row index 1 is treated as the destroyer row, so at least two rows must exist; otherwise
        /// null is returned.
        /// </summary>
        public RectTransform GetDestroyerGoToCheckButtonRect()
        {
            if (m_drivingLiscesceNodeListItemUICtrlList != null && m_drivingLiscesceNodeListItemUICtrlList.Count > 1)
            {
                return m_drivingLiscesceNodeListItemUICtrlList[1].Button.transform as RectTransform;
            }
            return null;
        }

        public DrivingLiscesceNodeListItemUIController GetDestroyerGoToCheckButton()
        {
            if (m_drivingLiscesceNodeListItemUICtrlList != null && m_drivingLiscesceNodeListItemUICtrlList.Count > 1)
            {
                return m_drivingLiscesceNodeListItemUICtrlList[1];
            }
            return null;
        }

        /// <summary>
        /// The ShipType value is used as a 1-based row index: value 1 maps to row 0. The bound
        /// check counts hidden pooled rows as well.
        /// </summary>
        public RectTransform GetGoToCheckButtonRectByShipType(ShipType shipType)
        {
            if ((int)shipType <= m_drivingLiscesceNodeListItemUICtrlList.Count)
            {
                return m_drivingLiscesceNodeListItemUICtrlList[(int)(shipType) - 1].Button.transform as RectTransform;
            }
            return null;
        }

        /// <summary>
        /// Builds a process that plays "Show" or "Close" on the root state controller; mode
        /// defaults to Parallel.
        /// </summary>
        public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete,
            bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode,
                new UIPlayingEffectInfo(m_stateCtrl,
                    isShow ? "Show" : "Close",
                    immediateComplete, allowToRefreshSameState)
            );
        }

        /// <summary>
        /// Forwards the row's go-to click only when a listener is subscribed.
        /// </summary>
        protected void OnGoToButtonClick(DrivingLiscesceNodeListItemUIController ctrl)
        {
            if (EventOnCheckButtonClick != null)
            {
                EventOnCheckButtonClick(ctrl);
            }
        }

        protected void OnNodeClick(DrivingLicenseNodeInfoUIController ctrl, bool isOn)
        {
            if (EventOnNodeClick != null)
            {
                EventOnNodeClick(ctrl, isOn);
            }
        }

        /// <summary>
        /// Raised with the row whose go-to button was clicked.
        /// </summary>
        public event Action<DrivingLiscesceNodeListItemUIController> EventOnCheckButtonClick;
        /// <summary>
        /// Raised with the clicked node controller inside a row and its new on/off state.
        /// </summary>
        public event Action<DrivingLicenseNodeInfoUIController, bool> EventOnNodeClick;
    }
}

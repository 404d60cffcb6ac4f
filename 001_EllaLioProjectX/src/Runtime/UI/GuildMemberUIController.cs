/*
 * Binds the guild member screen's tab buttons, their state controllers, the member count text, the
 * apply red point and the root state controller from the prefab. m_btnStates keeps one state
 * controller per sub-system tab. UpdateToggeState selects one tab, GetUIProcess builds the root's
 * show or close effect, and the other methods set the count text and the red point.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GuildMemberUIController : UIControllerBase
    {
        [AutoBind("./BGImages/CloseButton")]
        public ButtonEx m_closeButton;

        [AutoBind("./BGImages/BackButton")]
        public ButtonEx m_backButton;

        [AutoBind("./ToggleGroup/Member")]
        public ButtonEx m_memberBtn;

        /// <summary>
        /// Uses the same path as m_memberBtn, but is bound as a state controller instead of a
        /// button.
        /// </summary>
        [AutoBind("./ToggleGroup/Member")]
        public CommonUIStateController m_memberBtnState;

        [AutoBind("./ToggleGroup/StaffingLog")]
        public ButtonEx m_staffingLogBtn;
        [AutoBind("./ToggleGroup/StaffingLog")]
        public CommonUIStateController m_staffingLogBtnState;

        [AutoBind("./ToggleGroup/ApplyFor")]
        public ButtonEx m_applyFoBtn;

        [AutoBind("./ToggleGroup/ApplyFor")]
        public CommonUIStateController m_applyForBtnState;

        [AutoBind("./ToggleGroup/ApplyFor/RedPoint")]
        public GameObject m_applyRedPoint;

        [AutoBind("./ToggleGroup/Job")]
        public ButtonEx m_jobBtn;
        [AutoBind("./ToggleGroup/Job")]
        public CommonUIStateController m_jobBtnState;

        [AutoBind("./ToggleGroup/Member/NumberText")]
        public Text m_memberCountText;

        [AutoBind("./")]
        public CommonUIStateController m_state;

        /// <summary>
        /// Filled in OnBindFiledsCompleted with four tabs and null before that, so UpdateToggeState
        /// must not run earlier.
        /// </summary>
        public Dictionary<GuildMemberUITask.SubSysType, CommonUIStateController> m_btnStates;
        
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Add throws on a duplicate key, so each SubSysType is listed once. A SubSysType value
            // not added here gets no state change in UpdateToggeState.
            m_btnStates = new Dictionary<GuildMemberUITask.SubSysType, CommonUIStateController>();
            m_btnStates.Add(GuildMemberUITask.SubSysType.MemberList, m_memberBtnState);
            m_btnStates.Add(GuildMemberUITask.SubSysType.JobCtrl, m_jobBtnState);
            m_btnStates.Add(GuildMemberUITask.SubSysType.ApplyFor, m_applyForBtnState);
            m_btnStates.Add(GuildMemberUITask.SubSysType.StaffingLog, m_staffingLogBtnState);
        }

        public void UpdateMemberCount(int totalCount, int onLineCount)
        {
            // The online count comes first, so 12 online out of 30 members shows "12/30".
            m_memberCountText.text = string.Format("{0}/{1}", onLineCount, totalCount);
        }

        public void UpdateToggeState(GuildMemberUITask.SubSysType type)
        {
            foreach (var pair in m_btnStates)
            {
                // With type ApplyFor, the ApplyFor state goes to Select and the other three go to
                // Unselect.
                string state = pair.Key == type ? "Select" : "Unselect";
                pair.Value.SetToUIStateExtra(state, false, true);
            }
        }

        public UIProcess GetUIProcess(string showToggle, UIProcess.ProcessExecMode mode, bool show, bool immediate, bool allowToRefreshSameState)
        {
            // Only show picks the state name: true plays Show and false plays Close on the root
            // state m_state.
            string state = show ? "Show" : "Close";
            UIPlayingEffectInfo info = new UIPlayingEffectInfo(m_state, state, immediate, allowToRefreshSameState);
            UIProcess process = UIProcessFactory.CreateCommonUIStateEffectProcess(mode, info);
            return process;
        }

        public void SetApplyRedPoint(bool display)
        {
            // Shows or hides the red point under the ApplyFor tab.
            UnityUtil.SetGameObjectActive(m_applyRedPoint, display);
        }
    }
}

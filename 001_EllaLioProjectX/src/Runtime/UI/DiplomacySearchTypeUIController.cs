/*
 * Runs the search-type picker panel in the diplomacy UI. It opens and closes the panel through one
 * state controller and turns the four search toggles into a single EventOnSearchTypeChanged
 * notification. OnBindFiledsCompleted puts the panel in its closed state and wires each toggle to
 * its handler by field name, so the handlers work only after field binding has completed. Each
 * handler reports its own search type, and only when its toggle turns on.
 */
using System;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class DiplomacySearchTypeUIController : UIControllerBase
    {
        /// <summary>
        /// State names on m_stateCtrl that show and hide the panel.
        /// </summary>
        private const string StatePanelOpen = "PanelOpen";
        private const string StatePanelClose = "PanelClose";

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./Player", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle m_searchPlayerToggle;
        [AutoBind("./GuildCode", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle m_searchGuildCodeToggle;
        [AutoBind("./GuildName", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle m_searchGuildNameToggle;
        [AutoBind("./Alliance", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle m_searchAllianceToggle;


        [AutoBind("./Player/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_searchPlayerText;
        [AutoBind("./GuildCode/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_searchGuildCodeText;
        [AutoBind("./GuildName/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_searchGuildNameText;
        [AutoBind("./Alliance/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_searchAllianceText;

        /// <summary>
        /// Holds the last requested visibility. It is set when the process is built, not when its
        /// effect finishes.
        /// </summary>
        private bool m_isSearchTypePanelShow;
        public event Action<DiplomacyManagementUITask.SearchType> EventOnSearchTypeChanged;

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call, so it is already on while base.OnBindFiledsCompleted runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // The panel starts closed, which matches m_isSearchTypePanelShow keeping its default
            // of false.
            m_stateCtrl.SetToUIStateExtra(StatePanelClose, true, true, null);
            // These strings match the toggle field names above, so renaming a field means updating
            // its string here.
            SetToggleValueChangedListener("m_searchPlayerToggle", OnPlayerToggleValueChange);
            SetToggleValueChangedListener("m_searchAllianceToggle", OnAllianceToggleValueChange);
            SetToggleValueChangedListener("m_searchGuildCodeToggle", OnGuildCodeToggleValueChange);
            SetToggleValueChangedListener("m_searchGuildNameToggle", OnGuildNameToggleValueChange);
        }
        public UIProcess GetSearchTypePanelUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            // The flag changes before the process is created, so IsSearchTypePanelShow reports the
            // requested state even if the returned process never runs.
            m_isSearchTypePanelShow = isShow;
            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                    UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo(
                    m_stateCtrl, isShow ? StatePanelOpen : StatePanelClose, isImmediateComplete, allowToRefreshSameState)
                );
        }

        public bool IsSearchTypePanelShow()
        {
            return m_isSearchTypePanelShow;
        }
        void OnPlayerToggleValueChange(UIControllerBase ctrl, bool isOn)
        {
            // Calls with isOn false are ignored, so only a toggle turning on reports its type.
            // With no subscriber, nothing happens.
            if (EventOnSearchTypeChanged != null && isOn)
            {
                EventOnSearchTypeChanged(DiplomacyManagementUITask.SearchType.Player);
            }
        }

        void OnGuildCodeToggleValueChange(UIControllerBase ctrl, bool isOn)
        {
            if (EventOnSearchTypeChanged != null && isOn)
            {
                EventOnSearchTypeChanged(DiplomacyManagementUITask.SearchType.GuildCode);
            }
        }

        void OnGuildNameToggleValueChange(UIControllerBase ctrl, bool isOn)
        {
            if (EventOnSearchTypeChanged != null && isOn)
            {
                EventOnSearchTypeChanged(DiplomacyManagementUITask.SearchType.GuildName);
            }
        }
        /// <summary>
        /// Follows the same pattern as the other handlers and reports Alliance only when its toggle
        /// turns on.
        /// </summary>
        void OnAllianceToggleValueChange(UIControllerBase ctrl, bool isOn)
        {
            if (EventOnSearchTypeChanged != null && isOn)
            {
                EventOnSearchTypeChanged(DiplomacyManagementUITask.SearchType.Alliance);
            }
        }
    }
}

using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The small button beside a quest, signal or jump that says whether the player may lose the
    /// ship there: "Danger" where other players may attack (security below 5), "Safety" else.
    /// A click reports which of the two it showed, so the owner can open the matching warning.
    /// </summary>
    public class LossWarningButtonUIController : UIControllerBase
    {
        // Zones of this security level or more forbid attacks on players.
        private const float SafeSecurityLevel = 5f;

        private bool m_isDanger;

        public event Action<bool> EventOnLossWarningButtonClick;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./SafetyButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SafetyButton;
        [AutoBind("./DangerButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx DangerButton;

        public bool IsDanger
        {
            get { return m_isDanger; }
        }

        public void RegistAllEvent()
        {
            SetButtonClickListener(nameof(SafetyButton), OnLossWarningButtonClick);
            SetButtonClickListener(nameof(DangerButton), OnLossWarningButtonClick);
        }

        public void UpdateLossWarningButtonState(bool isDanger)
        {
            m_isDanger = isDanger;
            m_stateCtrl.SetToUIStateExtra(isDanger ? "Danger" : "Safety");
        }

        /// <summary>
        /// A quest is dangerous when its scene lies in a solar system where players may attack;
        /// a failed quest leads nowhere and shows safe.
        /// </summary>
        public void UpdateLossWarningButtonState(ConfigDataQuestInfo questInfo, bool isQuestFail = false)
        {
            bool isDanger = !isQuestFail && questInfo != null && IsDangerSolarSystem(questInfo.QuestSceneSolarSystemId);
            UpdateLossWarningButtonState(isDanger);
        }

        /// <summary>
        /// A place in the solar system is dangerous when players may attack there.
        /// </summary>
        public void UpdateLossWarningButtonStateBySolarSystem(int solarSystemId)
        {
            UpdateLossWarningButtonState(IsDangerSolarSystem(solarSystemId));
        }

        private static bool IsDangerSolarSystem(int solarSystemId)
        {
            if (solarSystemId == 0 || ConfigDataHelper.GDBDataLoader == null)
            {
                return false;
            }
            var solarSystemInfo = ConfigDataHelper.GDBDataLoader.GetGDBSolarSystemSimpleInfo(solarSystemId);
            return solarSystemInfo != null && solarSystemInfo.EditorChannelInfo.SecurityLevel < SafeSecurityLevel;
        }

        public override void Clear()
        {
            EventOnLossWarningButtonClick = null;
            base.Clear();
        }

        private void OnLossWarningButtonClick(UIControllerBase ctrl)
        {
            if (EventOnLossWarningButtonClick != null)
            {
                EventOnLossWarningButtonClick(m_isDanger);
            }
        }
    }
}

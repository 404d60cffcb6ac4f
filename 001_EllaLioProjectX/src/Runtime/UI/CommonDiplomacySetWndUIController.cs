/*
 * Drives a diplomacy-setting popup with two groups, personal and guild, each with Friend, Neutral
 * and Enemy toggles and a grey overlay button. Once binding completes, every toggle and grey
 * button is wired to a handler. Those handlers report user choices through
 * EventOnDiplomacyStateChanged. UpdateDiplomacyPanelInfo chooses which groups are shown and
 * whether the guild group is greyed, then selects the toggles that match the given states.
 * GetDiplomacySetWndUIProcess builds the show or close animation for the whole window.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using System;
using System.Diagnostics;
using transform = UnityEngine.Transform;
using GameObject = UnityEngine.GameObject;
using Component = UnityEngine.Component;
using Debug = UnityEngine.Debug;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonDiplomacySetWndUIController : UIControllerBase
    {
		[AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_stateCtrl;
		[AutoBind("./BGClick", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_bgButton;
		[AutoBind("./Detail", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_detailStateCtrl;
		[AutoBind("/Detail/PersonalGroup", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_personalStateCtrl;
		[AutoBind("/Detail/PersonalGroup/ToggleGroup/Friend", AutoBindAttribute.InitState.NotInit, false)]
		public UnityEngine.UI.Toggle m_personalFriendToggle;
		[AutoBind("/Detail/PersonalGroup/ToggleGroup/Normal", AutoBindAttribute.InitState.NotInit, false)]
		public UnityEngine.UI.Toggle m_personalNormalToggle;
		[AutoBind("/Detail/PersonalGroup/ToggleGroup/Enemy", AutoBindAttribute.InitState.NotInit, false)]
		public UnityEngine.UI.Toggle m_personalEnemyToggle;
		[AutoBind("/Detail/PersonalGroup/GreyImage", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_personalGreyButton;
		[AutoBind("/Detail/GuildGroup", AutoBindAttribute.InitState.NotInit, false)]
		public CommonUIStateController m_guildStateCtrl;
		[AutoBind("/Detail/GuildGroup/ToggleGroup/Friend", AutoBindAttribute.InitState.NotInit, false)]
		public UnityEngine.UI.Toggle m_guildFriendToggle;
		[AutoBind("/Detail/GuildGroup/ToggleGroup/Normal", AutoBindAttribute.InitState.NotInit, false)]
		public UnityEngine.UI.Toggle m_guildNormalToggle;
		[AutoBind("/Detail/GuildGroup/ToggleGroup/Enemy", AutoBindAttribute.InitState.NotInit, false)]
		public UnityEngine.UI.Toggle m_guildEnemyToggle;
		[AutoBind("/Detail/GuildGroup/GreyImage", AutoBindAttribute.InitState.NotInit, false)]
		public ButtonEx m_guildGreyButton;

        /// <summary>
        /// Arguments are (true for the personal group and false for the guild group, the chosen
        /// state, true only for a grey-button click). Grey clicks always pass DiplomacyState.None.
        /// </summary>
        public event Action<bool, Common.DiplomacyState, bool> EventOnDiplomacyStateChanged;

		/// <summary>
		/// AutoInitLocalizedString is set ahead of the base call. Listeners are registered by
		/// field-name string, so each string must match its field name exactly.
		/// </summary>
		protected override void OnBindFiledsCompleted()
		{
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            SetToggleValueChangedListener("m_personalFriendToggle", this.OnPersonalFriendToggleValeChange);
            SetToggleValueChangedListener("m_personalEnemyToggle", this.OnPersonalEnemyToggleValeChange);
            SetToggleValueChangedListener("m_personalNormalToggle", this.OnPersonalNeutralToggleValeChange);
            SetButtonClickListener("m_personalGreyButton", this.OnPersonalGreyButtonClick);
            SetToggleValueChangedListener("m_guildFriendToggle", this.OnGuildFriendToggleValeChange);
            SetToggleValueChangedListener("m_guildEnemyToggle", this.OnGuildEnemyToggleValeChange);
            SetToggleValueChangedListener("m_guildNormalToggle", this.OnGuildNeutralToggleValeChange);
            SetButtonClickListener("m_guildGreyButton", this.OnGuildGreyButtonClick);
        }

        /// <summary>
        /// Example: hasGuild false and no permission gives the detail layout "Personage" and the
        /// guild group "Grey". Both toggle groups are set in every case, including the guild one
        /// when it is hidden. Setting isOn to true on a toggle that was off raises Unity's
        /// value-changed notification, which can reach the handlers below and raise the event.
        /// </summary>
        public void UpdateDiplomacyPanelInfo(Common.DiplomacyState personanlDiplomacyState, Common.DiplomacyState guilDiplomacyState, bool hasGuild, bool hasGuildDiplomacyUpdatePermission)
        {
            m_detailStateCtrl.SetToUIStateExtra(hasGuild ? StateGuild : StatePersonality, false, true, null);
            m_guildStateCtrl.SetToUIStateExtra(hasGuildDiplomacyUpdatePermission ? StateNormal : StateGray, false, true, null);
            SetPersonanlDiplomaticType(personanlDiplomacyState);
            SetGuildDiplomaticType(guilDiplomacyState);
        }

        /// <summary>
        /// State names passed to SetToUIStateExtra. They must match the state names configured on
        /// the bound state controllers.
        /// </summary>
        string StateNormal = "Normal";
        string StateGray = "Grey";
        string StatePersonality = "Personage";
        string StateGuild = "PersonageAndGuild";

        /// <summary>
        /// Only the matching toggle is switched on. Any other value, such as None, leaves every
        /// toggle as it was.
        /// </summary>
        public void SetPersonanlDiplomaticType(Common.DiplomacyState personanlDiplomacyState)
        {
            switch (personanlDiplomacyState)
            {
                case Common.DiplomacyState.Friend:
                    m_personalFriendToggle.isOn = true;
                    break;
                case Common.DiplomacyState.Enemy:
                    m_personalEnemyToggle.isOn = true;
                    break;
                case Common.DiplomacyState.Neutral:
                    m_personalNormalToggle.isOn = true;
                    break;
            }
        }

        /// <summary>
        /// Same mapping as the personal setter, applied to the guild toggles.
        /// </summary>
        public void SetGuildDiplomaticType(Common.DiplomacyState guildDiplomacyState)
        {
            switch (guildDiplomacyState)
            {
                case Common.DiplomacyState.Friend:
                    m_guildFriendToggle.isOn = true;
                    break;
                case Common.DiplomacyState.Enemy:
                    m_guildEnemyToggle.isOn = true;
                    break;
                case Common.DiplomacyState.Neutral:
                    m_guildNormalToggle.isOn = true;
                    break;
            }
        }

        /// <summary>
        /// The world position is applied first, and then the local z is reset to 0 so the panel
        /// stays on its parent's plane. Example: pos (3,2,5) keeps the resulting local x and y, and
        /// local z becomes 0.
        /// </summary>
        public void SetPanelPos(UnityEngine.Vector3 pos)
        {
            m_detailStateCtrl.transform.position = pos;
            var localPosition = m_detailStateCtrl.transform.localPosition;
            m_detailStateCtrl.transform.localPosition = new UnityEngine.Vector3(localPosition.x,localPosition.y,0f);
        }
		
		/// <summary>
		/// Builds a single effect on the root state controller that plays "Show" or "Close".
		/// Parallel mode with one entry simply runs that effect. The caller is responsible for
		/// starting the returned process.
		/// </summary>
		public UIProcess GetDiplomacySetWndUIProcess(bool isShow, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            UIPlayingEffectInfo[] uIPlayingEffectInfo = new UIPlayingEffectInfo[]
            {
                new UIPlayingEffectInfo(this.m_stateCtrl, (isShow ? "Show" : "Close"), isImmediateComplete, allowToRefreshSameState)
            };
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, uIPlayingEffectInfo);
        }

        /// <summary>
        /// Only the toggle being switched on reports a change. The false callback of the toggle
        /// being switched off is ignored, so one user pick yields one event.
        /// </summary>
        private void OnPersonalFriendToggleValeChange(UIControllerBase ctrl, bool isOn)
        {
            if(isOn)
                EventOnDiplomacyStateChanged?.Invoke(true, Common.DiplomacyState.Friend, false);
        }

        private void OnPersonalNeutralToggleValeChange(UIControllerBase ctrl, bool isOn)
        {
            if (isOn)
                EventOnDiplomacyStateChanged?.Invoke(true,Common.DiplomacyState.Neutral, false);
        }

        private void OnPersonalEnemyToggleValeChange(UIControllerBase ctrl, bool isOn)
        {
            if (isOn)
                EventOnDiplomacyStateChanged?.Invoke(true,Common.DiplomacyState.Enemy, false);
        }

        /// <summary>
        /// The click is reported with state None and the grey flag set, whatever the toggles show.
        /// </summary>
        private void OnPersonalGreyButtonClick(UIControllerBase ctrl)
        {
            EventOnDiplomacyStateChanged?.Invoke(true,Common.DiplomacyState.None, true);
        }

        /// <summary>
        /// Guild handlers mirror the personal ones but pass false as the first argument.
        /// </summary>
        private void OnGuildFriendToggleValeChange(UIControllerBase ctrl, bool isOn)
        {
            if (isOn)
                EventOnDiplomacyStateChanged?.Invoke(false, Common.DiplomacyState.Friend, false);
        }

        private void OnGuildNeutralToggleValeChange(UIControllerBase ctrl, bool isOn)
        {
            if (isOn)
                EventOnDiplomacyStateChanged?.Invoke(false, Common.DiplomacyState.Neutral, false);
        }

        private void OnGuildEnemyToggleValeChange(UIControllerBase ctrl, bool isOn)
        {
            if (isOn)
                EventOnDiplomacyStateChanged?.Invoke(false, Common.DiplomacyState.Enemy, false);
        }

        /// <summary>
        /// Grey overlay on the guild group. It is reported the same way as the personal grey
        /// button, but flagged as guild.
        /// </summary>
        private void OnGuildGreyButtonClick(UIControllerBase ctrl)
        {
            EventOnDiplomacyStateChanged?.Invoke(false, Common.DiplomacyState.None, true);
        }
    }
}

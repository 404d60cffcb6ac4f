/*
 * Drives the login screen's panels and texts from outside calls. SwitchMode turns the logo,
 * enter-game, account-button and input panels on or off for a mode string. It then either plays
 * the state controller's state of that name or treats the mode as shown at once. The latest mode
 * is kept, so a logo state that finishes after a later switch raises no event. Text and input
 * accessors go through small static helpers that skip unbound widgets and turn null into an empty
 * string. The network error box holds one confirm callback, which is taken and cleared on the
 * confirm click, so it runs at most once for each ShowNetworkErrorMsgBox call.
 */
using System;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The login screen. Its modes show one set of panels each: "ShowLogoAnimation" the logo
    /// (EventOnLogoAnimationFinished when the logo state has played), "ShowLogoAnimation_SDK" the
    /// enter-game panel with the platform account buttons, "LoginWithSettings" the enter-game
    /// panel alone, "LoginWithIPInput" the enter-game panel with the account, password, address
    /// and port inputs, "HideAll" none. A mode the state controller describes also plays its state.
    /// </summary>
    public class LoginUIController : UIControllerBase
    {
        public const string ModeShowLogoAnimation = "ShowLogoAnimation";
        public const string ModeShowLogoAnimationSDK = "ShowLogoAnimation_SDK";
        public const string ModeLoginWithSettings = "LoginWithSettings";
        public const string ModeLoginWithIPInput = "LoginWithIPInput";
        public const string ModeHideAll = "HideAll";

        /// <summary>
        /// Raised only from OnModeShown, for the logo mode, and only if no other mode was switched
        /// to while the logo state played.
        /// </summary>
        public event Action EventOnLogoAnimationFinished;

        /// <summary>
        /// Set by ShowNetworkErrorMsgBox and cleared by the confirm click before it runs; null
        /// means nothing to run.
        /// </summary>
        private Action m_onNetworkErrorMsgBoxConfirm;
        /// <summary>
        /// The mode of the latest SwitchMode call. OnModeShown compares against it because a
        /// state's completion callback can arrive after a later switch.
        /// </summary>
        private string m_currMode;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateController;
        [AutoBind("./LogoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_logoPanel;
        [AutoBind("./LoginPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_loginPanel;
        [AutoBind("./LoginPanel/SdkAccountPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_sdkAccountPanel;
        [AutoBind("./LoginPanel/InputPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_inputPanel;
        [AutoBind("./LoginPanel/EnterGameButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button EnterGameButton;
        [AutoBind("./LoginPanel/EnterGameButton/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_enterGameButtonText;
        [AutoBind("./LoginPanel/SdkAccountPanel/SwitchAccountButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button SwitchAccountButton;
        [AutoBind("./LoginPanel/SdkAccountPanel/AnnoucementButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button AnnoucementButton;
        [AutoBind("./LoginPanel/LanguageButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button LanguageButton;
        [AutoBind("./LoginPanel/MovieButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button MovieButton;
        [AutoBind("./LoginPanel/SendLogBtn", AutoBindAttribute.InitState.NotInit, false)]
        public Button SendLogBtn;
        [AutoBind("./LoginPanel/ServerMaintenanceTip", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_serverMaintenanceTip;
        [AutoBind("./LoginPanel/InputPanel/AccountInputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_accountInputField;
        [AutoBind("./LoginPanel/InputPanel/PasswordInputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_passwordInputField;
        [AutoBind("./LoginPanel/InputPanel/ServerIpInputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_serverIpInputField;
        [AutoBind("./LoginPanel/InputPanel/ServerPortInputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_serverPortInputField;
        [AutoBind("./VersionText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_versionText;
        [AutoBind("./LoginMessageText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_loginMessageText;
        [AutoBind("./DebugMsgText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_debugMsgText;
        [AutoBind("./LoadingEffect", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_loadingEffect;
        [AutoBind("./AnnouncementPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_announcementPanel;
        [AutoBind("./AnnouncementPanel/AnnouncementText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_announcementText;
        [AutoBind("./AnnouncementPanel/AnnoucementConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button AnnoucementConfirmButton;
        [AutoBind("./NetworkErrorMsgBox", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_networkErrorMsgBox;
        [AutoBind("./NetworkErrorMsgBox/MsgText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_networkErrorMsgText;
        [AutoBind("./NetworkErrorMsgBox/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_networkErrorConfirmButton;
        [AutoBind("./LanguageConfirmBox", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_languageConfirmBox;
        [AutoBind("./LanguageConfirmBox/ReloginButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_languageConfirmBoxReloginButton;
        [AutoBind("./LanguageConfirmBox/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_languageConfirmBoxCancelButton;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Only the network error confirm button gets a listener here. The string names the
            // field m_networkErrorConfirmButton, so keep it in step if the field is renamed.
            SetButtonClickListener("m_networkErrorConfirmButton", OnNetworkErrorConfirmButtonClick);
        }

        public void SwitchMode(string mode)
        {
            // Stored before any panel or state change, so the OnModeShown check (run now or later)
            // sees this call's mode.
            m_currMode = mode;
            SetActive(m_logoPanel, mode == ModeShowLogoAnimation);
            // Three modes share the enter-game panel; "HideAll" or any other string turns off all
            // four panels. For example, "LoginWithIPInput" gives logo off, login on, account
            // buttons off and inputs on.
            bool showLogin = mode == ModeShowLogoAnimationSDK || mode == ModeLoginWithSettings || mode == ModeLoginWithIPInput;
            SetActive(m_loginPanel, showLogin);
            // The account-button and input panels sit inside the login panel, so they appear only
            // in modes where showLogin is true.
            SetActive(m_sdkAccountPanel, mode == ModeShowLogoAnimationSDK);
            SetActive(m_inputPanel, mode == ModeLoginWithIPInput);

            // A state is played only when the controller has a state named after the mode, and
            // OnModeShown then waits for its callback. Otherwise OnModeShown runs at once, so
            // EventOnLogoAnimationFinished fires synchronously inside SwitchMode.
            if (m_stateController != null && m_stateController.GetUIStateDescByName(mode) != null)
            {
                m_stateController.SetToUIStateExtra(mode, false, true, (isComplete) => OnModeShown(mode));
                return;
            }
            OnModeShown(mode);
        }

        private void OnModeShown(string mode)
        {
            // The m_currMode check drops late callbacks. For example,
            // SwitchMode("ShowLogoAnimation") followed by SwitchMode("HideAll") before the logo
            // state ends leaves m_currMode at "HideAll", so the finished logo raises nothing.
            if (mode == ModeShowLogoAnimation && m_currMode == mode && EventOnLogoAnimationFinished != null)
            {
                EventOnLogoAnimationFinished();
            }
        }

        public void SetVersionText(string text)
        {
            SetText(m_versionText, text);
        }

        public void UpdateLoginMessage(string msg)
        {
            SetText(m_loginMessageText, msg);
        }

        /// <summary>
        /// The step the login is at, in the log and on the screen's debug line.
        /// </summary>
        public void OutputDebugMsg(string msg)
        {
            Debug.Log(string.Format("LoginUIController: {0}", msg));
            SetText(m_debugMsgText, msg);
        }

        public void SetAnnouncement(string text)
        {
            SetText(m_announcementText, text);
        }

        public void SetAnnouncementActivity(bool isActive)
        {
            SetActive(m_announcementPanel, isActive);
        }

        public void SetEnterGameButtonText(string text)
        {
            SetText(m_enterGameButtonText, text);
        }

        public void SetServerInMaintenance(bool isInMaintenance)
        {
            SetActive(m_serverMaintenanceTip, isInMaintenance);
        }

        public void SetServerIpAndPort(string ip, int port)
        {
            SetInput(m_serverIpInputField, ip);
            // A port of 0 shows as an empty field rather than "0". GetServerPort reads an empty
            // field back as 0, so 0 round-trips.
            SetInput(m_serverPortInputField, port == 0 ? string.Empty : port.ToString());
        }

        public string GetServerIp()
        {
            // Leading and trailing spaces are removed; an unbound field gives an empty string,
            // never null.
            return GetInput(m_serverIpInputField).Trim();
        }

        /// <summary>
        /// 0 when the port input is not a number.
        /// </summary>
        public int GetServerPort()
        {
            int port;
            // Trimmed first, so " 8080 " reads as 8080. Text such as "abc", an empty field, or a
            // number beyond the int range makes TryParse fail and gives 0.
            return int.TryParse(GetInput(m_serverPortInputField).Trim(), out port) ? port : 0;
        }

        public void SetAccountInput(string account)
        {
            SetInput(m_accountInputField, account);
        }

        public string GetAccountInput()
        {
            return GetInput(m_accountInputField).Trim();
        }

        public string GetPasswordInput()
        {
            // Unlike the account and address, the password comes back untrimmed, so spaces typed
            // in it are kept.
            return GetInput(m_passwordInputField);
        }

        public void EnableLoadingEffect(bool isEnable)
        {
            SetActive(m_loadingEffect, isEnable);
        }

        /// <summary>
        /// Shows the message; onConfirm runs when the player confirms it.
        /// </summary>
        public void ShowNetworkErrorMsgBox(string msg, Action onConfirm)
        {
            // A second call before the player confirms replaces the earlier callback, and the
            // earlier one then never runs.
            m_onNetworkErrorMsgBoxConfirm = onConfirm;
            SetText(m_networkErrorMsgText, msg);
            SetActive(m_networkErrorMsgBox, true);
        }

        /// <summary>
        /// The box that asks to log in again in the language chosen.
        /// </summary>
        public void SetSwitchLanguagePanelShowOrHide(bool isShow)
        {
            SetActive(m_languageConfirmBox, isShow);
        }

        private void OnNetworkErrorConfirmButtonClick(UIControllerBase ctrl)
        {
            SetActive(m_networkErrorMsgBox, false);
            // The callback is taken and the field cleared before it runs. A callback that reopens
            // the box with a new callback therefore keeps the new one, instead of having it wiped
            // afterward.
            var onConfirm = m_onNetworkErrorMsgBoxConfirm;
            m_onNetworkErrorMsgBoxConfirm = null;
            if (onConfirm != null)
            {
                onConfirm();
            }
        }

        private static void SetActive(GameObject go, bool isActive)
        {
            // A null object is ignored, and the activeSelf check skips calls that would change
            // nothing.
            if (go != null && go.activeSelf != isActive)
            {
                go.SetActive(isActive);
            }
        }

        private static void SetText(Text text, string value)
        {
            if (text != null)
            {
                // Null is written as an empty string, so an unbound Text is skipped and a bound
                // one never holds null.
                text.text = value ?? string.Empty;
            }
        }

        private static void SetInput(InputField input, string value)
        {
            if (input != null)
            {
                input.text = value ?? string.Empty;
            }
        }

        private static string GetInput(InputField input)
        {
            // An unbound field or null text gives an empty string, so the callers' Trim never
            // throws.
            return input != null && input.text != null ? input.text : string.Empty;
        }
    }
}

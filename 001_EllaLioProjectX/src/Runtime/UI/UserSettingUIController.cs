/*
 * Drives a settings panel that mirrors stored player settings into pairs of on/off toggles and
 * shows or hides the panel's sub-dialogs. When auto-binding finishes, it creates the controllers
 * inside three child prefabs (language switch, gift code, client log upload) and keeps references
 * to them. It then shows the GM button only for accounts the server config flags, and picks the
 * button-area state by platform and SDK channel. UpdateUserSettingPanel reads most values from the
 * player's setting logic block, but reads screen recording from PlayerPrefs, where
 * SetScreenRecordOn writes it. The child controller fields start null, so the language methods
 * only work after binding has completed.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using ConfigData;
    using Common;
    using UnityEngine;
    using UnityEngine.UI;
    using PlayerContext;
    using SDK;
    using ZendaNex.Runtime;
    using ZendaNex.Runtime.Prefab;
    using ZendaNex.Runtime.UI;
    using Misc;
    using EllaLio.ProjectX.Static;

    /// <summary>
    /// 用户设置UI
    /// </summary>
    class UserSettingUIController : UIControllerBase
    {
        /// <summary>
        /// Filled in OnBindFiledsCompleted from the SwitchLanguagePanel object and null before
        /// that, so SetLanguageSwitchPanelShowOrHide and UpdateLanguageSelectedPanel need binding
        /// to have run first.
        /// </summary>
        public UserSettingSwitchLanguageUIController m_userSettingSwitchLanguageUIController = null;
        public GiftCodeUIController m_giftCodeCtrl;
        public UploadClientLogUIController m_uploadClientLogUICtrl;

        /// <summary>
        /// Root state controller for the panel; GetUIProcess plays its "Show" or "Close" state.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_mainCtrl = null;

        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_closeButton = null;

        [AutoBind("./ToggleGroup/CommonSetting", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_commonSetting = null;

        [AutoBind("./ToggleGroup/DisplaySetting", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_displaySetting = null;

        /// <summary>
        /// Each boolean setting is shown as an open/off toggle pair, and UpdateUserSettingPanel
        /// always writes opposite values into the two toggles of a pair.
        /// </summary>
        [AutoBind("./CommonGroup/GameImage/TroopGroup/ToggleGroup/OpenToggle", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_troopOpenToggle = null;

        [AutoBind("./CommonGroup/GameImage/TroopGroup/ToggleGroup/OffToggle", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_troopOffToggle = null;

        [AutoBind("./CommonGroup/GameImage/MusicGroup/ToggleGroup/OpenToggle", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_musicOpenToggle = null;

        [AutoBind("./CommonGroup/GameImage/MusicGroup/ToggleGroup/OffToggle", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_musicOffToggle = null;

        [AutoBind("./CommonGroup/GameImage/SoundEffectGroup/ToggleGroup/OpenToggle", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_soundEffectOpenToggle = null;

        [AutoBind("./CommonGroup/GameImage/SoundEffectGroup/ToggleGroup/OffToggle", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_soundEffectOffToggle = null;

        [AutoBind("./CommonGroup/GameImage/IllegaAttackGroup/ToggleGroup/OpenToggle", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_illegaAttackOpenToggle = null;

        [AutoBind("./CommonGroup/GameImage/IllegaAttackGroup/ToggleGroup/OffToggle", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_illegaAttackOffToggle = null;

        [AutoBind("./CommonGroup/OtherImage/ContentImage/LanguageButtonGroup/LanguageButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_languageButton = null;

        [AutoBind("./CommonGroup/OtherImage/ContentImage/QuitButtonGroup/QuitButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_quitButton = null;

        [AutoBind("./CommonGroup/OtherImage/Button", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_GMButton = null;

        [AutoBind("./CommonGroup/OtherImage/ContentImage/ServiceCenterButtonGroup/ServiceCenterButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_helpButton = null;

        [AutoBind("./CommonGroup/OtherImage/ContentImage/AdministrationButtonGroup/AdministrationButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_administrationButton = null;

        [AutoBind("./CommonGroup/OtherImage/ContentImage/LogButtonGroup/LogButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_logButtonGroup;

        [AutoBind("./CommonGroup/OtherImage/ContentImage/ServeButtonGroup/ServeButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_serveButton = null;

        [AutoBind("./CommonGroup/OtherImage/ContentImage/PrivacyButtonGroup/PrivacyButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_privacyButton = null;

        [AutoBind("./DisplayGroup/FrameRateGroup/ToggleGroup/OpenToggle", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_frameRateOpenToggle = null;

        [AutoBind("./DisplayGroup/FrameRateGroup/ToggleGroup/OffToggle", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_frameRateOffToggle = null;

        [AutoBind("./DisplayGroup/ShipGroup/ToggleGroup/OpenToggle", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_shipOpenToggle = null;

        [AutoBind("./DisplayGroup/ShipGroup/ToggleGroup/OffToggle", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_shipOffToggle = null;

        [AutoBind("./DisplayGroup/SpecialEffectsGroup/ToggleGroup/OpenToggle", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_specialEffectsOpenToggle = null;

        [AutoBind("./DisplayGroup/SpecialEffectsGroup/ToggleGroup/OffToggle", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_specialEffectsOffToggle = null;

        [AutoBind("./DisplayGroup/NumberGroup/ToggleGroup/OpenToggle", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_damageNumberOpenToggle = null;

        [AutoBind("./DisplayGroup/NumberGroup/ToggleGroup/OffToggle", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_damageNumberOffToggle = null;


        /// <summary>
        /// Three graphics quality toggles; UpdateUserSettingPanel turns exactly one on for a known
        /// level and leaves all three untouched otherwise.
        /// </summary>
        [AutoBind("./DisplayGroup/GraphicQuality/ToggleGroup/GraphicQualityLow", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_graphicQualityLowToggle = null;

        [AutoBind("./DisplayGroup/GraphicQuality/ToggleGroup/GraphicQualityMedium", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_graphicQualityMediumToggle = null;

        [AutoBind("./DisplayGroup/GraphicQuality/ToggleGroup/GraphicQualityHigh", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_graphicQualityHighToggle = null;

        [AutoBind("./DisplayGroup/ExplainButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_explainButton = null;

        /// <summary>
        /// Explanation hint panel, toggled by SetHintGroupShowOrHide.
        /// </summary>
        [AutoBind("./DisplayGroup/HintGroup", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_hintGroup = null;

        [AutoBind("./DisplayGroup/HintGroup/BlackImage", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_hintGroupCloseButton = null;

        [AutoBind("./SwitchLanguagePanel", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_switchLanguageGroup = null;

        /// <summary>
        /// Confirm box driven by SetSwitchLanguagePanelShowOrHide, which sets its "Show" or "Close"
        /// state; the language list panel itself is handled through
        /// m_userSettingSwitchLanguageUIController.
        /// </summary>
        [AutoBind("./LanguageConfirmBox", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_languageConfirmBoxUIState = null;

        [AutoBind("./LanguageConfirmBox/Buttons/UseButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_languageConfirmBoxReloginButton = null;

        [AutoBind("./LanguageConfirmBox/Buttons/CancelButton", AutoBindAttribute.InitState.NotInit)]
        public ButtonEx m_languageConfirmBoxCancelButton = null;

        [AutoBind("./GetGiftBox", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_giftCDKeyObj;

        // 游戏回放开关
        [AutoBind("./CommonGroup/GameImage/ReplaykitGroup/ToggleGroup/OpenToggle", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_recorderOn;

        /// <summary>
        /// Off half of the screen recording pair; unlike the open toggle, it is never made
        /// non-interactable.
        /// </summary>
        [AutoBind("./CommonGroup/GameImage/ReplaykitGroup/ToggleGroup/OffToggle", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx m_recorderOff;

        /// <summary>
        /// Shown by UpdateUserSettingPanel only when CommonUIUtil.ScreenRecordEnabled() returns
        /// false.
        /// </summary>
        [AutoBind("./CommonGroup/GameImage/ReplaykitGroup/ToggleGroup/Warning", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_recordWarning;

        /// <summary>
        /// State controller for the button area; SetSettingButtonsStateByPackageConfig chooses its
        /// state from the platform.
        /// </summary>
        [AutoBind("./CommonGroup/OtherImage/ContentImage", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController m_stat;

        [AutoBind("./FeedbackBox", AutoBindAttribute.InitState.NotInit)]
        public GameObject m_uploadClientLogGameObj;


        /// <summary>
        /// State names passed to m_stat; the review state is used only on iPhone when
        /// SDKHelper.IsIosReview is set.
        /// </summary>
        private const string StateNormal = "Normal";//正常状态
        private const string StateReview = "IOSReview";//审核状态

        /// <summary>
        /// 自动绑定控件完成的事件处理，考虑到自动化，不建议手动调用
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            // Set before calling the base handler, so the flag is already on while the base
            // completion logic runs.
            AutoInitLocalizedString = true;

            base.OnBindFiledsCompleted();

            // Controllers inside each child prefab are created before GetComponent fetches the one
            // this panel drives; the gift code and log upload objects below follow the same
            // create-then-fetch order.
            PrefabControllerCreater.CreateAllControllers(m_switchLanguageGroup);
            m_userSettingSwitchLanguageUIController = m_switchLanguageGroup.GetComponent<UserSettingSwitchLanguageUIController>();

            PrefabControllerCreater.CreateAllControllers(m_giftCDKeyObj);
            m_giftCodeCtrl = m_giftCDKeyObj.GetComponent<GiftCodeUIController>();

            PrefabControllerCreater.CreateAllControllers(m_uploadClientLogGameObj);
            m_uploadClientLogUICtrl = m_uploadClientLogGameObj.GetComponent<UploadClientLogUIController>();
            // 只有特殊的账号可以看到gm按钮
            m_GMButton.gameObject.SetActive(ServerInfoTxtConfig.Instance.IsItGMUser(PlayerCtx.PlatformAuthId));

            // Runs last, after the child controllers are set up and the GM button visibility is
            // decided.
            SetSettingButtonsStateByPackageConfig();
        }

        protected void SetSettingButtonsStateByPackageConfig()
        {
            // iPhone picks Normal or IOSReview, Android always uses Normal with a second argument
            // of true, and every other platform uses Normal with false.
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    m_stat.SetToUIStateExtra(SDKHelper.IsIosReview ? StateReview : StateNormal);
                    break;
                case RuntimePlatform.Android:
                    m_stat.SetToUIStateExtra(StateNormal, true);
                    // On non-official Android channels, the parent objects of the administration
                    // and help buttons are hidden, which removes each whole button group and not
                    // just the button.
                    if (!SDKHelper.IsPdSdkOfficialChannel())
                    {
                        UnityUtil.SetGameObjectActive(m_administrationButton.transform.parent.gameObject, false);
                        UnityUtil.SetGameObjectActive(m_helpButton.transform.parent.gameObject, false);
                    }
                    break;
                default:
                    m_stat.SetToUIStateExtra(StateNormal, false);
                    break;
            }
        }

        public void UpdateUserSettingPanel()
        {
            // Uses a direct cast, so a player context of another type throws InvalidCastException
            // here, whereas the PlayerCtx property returns null in that case.
            LogicBlockUserSettingClient lbUserSetting = ((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBUserSetting();

            // 公会设置
            bool openTroopInvite = lbUserSetting.GetTroopInvitePromptState();
            // Example: if GetTroopInvitePromptState returns true, the open toggle is set on and
            // the off toggle off; false gives the reverse.
            m_troopOpenToggle.isOn = openTroopInvite;
            m_troopOffToggle.isOn = !openTroopInvite;
            // 音乐
            bool openMusic = lbUserSetting.GetMusicState();
            m_musicOpenToggle.isOn = openMusic;
            m_musicOffToggle.isOn = !openMusic;
            // 音效
            bool openSoundEffect = lbUserSetting.GetSoundEffectState();
            m_soundEffectOpenToggle.isOn = openSoundEffect;
            m_soundEffectOffToggle.isOn = !openSoundEffect;
            // 非法攻击
            bool openIllegalAttack = lbUserSetting.GetIllegalAttackPromptState();
            m_illegaAttackOpenToggle.isOn = openIllegalAttack;
            m_illegaAttackOffToggle.isOn = !openIllegalAttack;
            // 帧率限制
            bool openFrameRate = lbUserSetting.GetFrameRateLimitState();
            m_frameRateOpenToggle.isOn = openFrameRate;
            m_frameRateOffToggle.isOn = !openFrameRate;
            // 内舰船显示
            bool openShip = lbUserSetting.GetShipDisplayState();
            m_shipOpenToggle.isOn = openShip;
            m_shipOffToggle.isOn = !openShip;
            // 技能特效
            bool openSpecialEffect = lbUserSetting.GetSpecialEffectState();
            m_specialEffectsOpenToggle.isOn = openSpecialEffect;
            m_specialEffectsOffToggle.isOn = !openSpecialEffect;
            // 伤害飘字
            bool openDamageText = lbUserSetting.GetDamageTextDisplayState();
            m_damageNumberOpenToggle.isOn = openDamageText;
            m_damageNumberOffToggle.isOn = !openDamageText;
            // 屏幕录制
            bool recOn = PlayerPrefs.GetInt("ScreenRecordOpen", 0) != 0 && CommonUIUtil.ScreenRecordEnabled();
            // recOn is true only when the stored pref is non-zero and recording is enabled. For
            // example, a pref of 1 on a device where ScreenRecordEnabled() is false turns the off
            // toggle on, makes the open toggle non-interactable and shows the warning.
            m_recorderOn.isOn = recOn;
            m_recorderOff.isOn = !recOn;
            // ScreenRecordEnabled() is called three times here, so each of these lines reflects
            // its value at the moment of that call.
            m_recorderOn.interactable = CommonUIUtil.ScreenRecordEnabled();
            m_recordWarning.SetActive(!CommonUIUtil.ScreenRecordEnabled());

            // 画质设置
            switch (lbUserSetting.GetGraphicQualityLevel())
            {
                // Each case sets all three toggles explicitly so no earlier selection stays on; an
                // unrecognised level falls to default and changes nothing.
                case LogicBlockUserSettingClient.GraphicQualityLevel.Low:
                    m_graphicQualityLowToggle.isOn = true;
                    m_graphicQualityMediumToggle.isOn = false;
                    m_graphicQualityHighToggle.isOn = false;
                    break;
                case LogicBlockUserSettingClient.GraphicQualityLevel.Medium:
                    m_graphicQualityLowToggle.isOn = false;
                    m_graphicQualityMediumToggle.isOn = true;
                    m_graphicQualityHighToggle.isOn = false;
                    break;
                case LogicBlockUserSettingClient.GraphicQualityLevel.High:
                    m_graphicQualityLowToggle.isOn = false;
                    m_graphicQualityMediumToggle.isOn = false;
                    m_graphicQualityHighToggle.isOn = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 设置语言切换面板的显隐
        /// </summary>
        /// <param name="isShow"></param>
        public void SetLanguageSwitchPanelShowOrHide(bool isShow)
        {
            // Forwards to the language switch controller fetched during binding.
            m_userSettingSwitchLanguageUIController.SetSwitchLanguagePanelShowOrHide(isShow);
        }

        public void SetHintGroupShowOrHide(bool isShow)
        {
            // Directly activates or deactivates the hint object; there is no transition.
            m_hintGroup.SetActive(isShow);
        }

        public UIProcess GetUIProcess(bool isShow)
        {
            // Wraps the root controller's "Show" or "Close" state as one effect entry.
            var play = new UIPlayingEffectInfo(m_mainCtrl, isShow ? "Show" : "Close");
            // The process runs in Parallel mode, although it holds only this single effect.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, play);
        }

        /// <summary>
        /// 更新当前选中的语言选项
        /// </summary>
        /// <param name="currentLanguageType"></param>
        public void UpdateLanguageSelectedPanel(LanguageType currentLanguageType)
        {
            // Forwards the current language to the switch controller so it can mark the selected
            // option.
            m_userSettingSwitchLanguageUIController.UpdateContentInfo(currentLanguageType);
        }

        /// <summary>
        /// 设置语言确认界面的显隐
        /// </summary>
        /// <param name="isShow"></param>
        public void SetSwitchLanguagePanelShowOrHide(bool isShow)
        {
            // Moves the confirm box into its "Show" or "Close" state, passing false and true as
            // the extra arguments.
            m_languageConfirmBoxUIState.SetToUIStateExtra(isShow ? "Show" : "Close", false, true);
        }

        private ProjectXPlayerContext PlayerCtx
        {
            // Uses an as-cast, so it yields null when the player context is a different type;
            // OnBindFiledsCompleted reads PlatformAuthId through it.
            get { return GameManager.Instance.PlayerContext as ProjectXPlayerContext; }
        }

        public void SetScreenRecordOn(bool isOn)
        {
            // Stores 1 or 0 under the same key that UpdateUserSettingPanel reads with a default of
            // 0, then saves at once; the toggles are not refreshed here, so they only change on
            // the next UpdateUserSettingPanel call.
            PlayerPrefs.SetInt("ScreenRecordOpen", isOn ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}

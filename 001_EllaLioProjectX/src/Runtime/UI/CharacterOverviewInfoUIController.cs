/*
 * Displays the overview page of the character window and turns its button clicks into events for
 * the owning task, which does all the logic. OnBindFiledsCompleted runs after the fields are
 * bound: it caches the guild logo component and wires every button to its event, so the setters
 * below rely on binding having finished. The page switches between a self mode and an other-player
 * mode through one button-group state. The setters write guild, crime, property and achievement
 * data straight into the bound texts and state controllers and keep no state of their own.
 */
using System;
using System.Collections.Generic;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The overview page of the character window: the guild (name and logo), the crime level,
    /// the four basic properties with their bonuses and the free points to add, and the buttons
    /// of the page. Looking at oneself shows the self buttons (skills, licences, achievements,
    /// kill records, adding points); looking at another player the social ones (chat, mail,
    /// team, diplomacy).
    /// </summary>
    public class CharacterOverviewInfoUIController : UIControllerBase
    {
        private const string StateShow = "Show";
        private const string StateClose = "Close";
        private const string StateSelf = "Self";
        private const string StateOther = "Other";
        private const string StatePropertyChange = "Change";

        /// <summary>
        /// Read from m_guildLogoGo once, at binding. If the logo object has no such component, this
        /// stays null and SetGuildInfo always hides the logo.
        /// </summary>
        private GuildLogoController m_guildLogoCtrl;

        /// <summary>
        /// Its "Show" and "Close" states are the ones CreateMainWindowProcess plays.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateCtrl;
        /// <summary>
        /// The button group's state, "Self" or "Other", picks which set of buttons is visible.
        /// </summary>
        [AutoBind("./ButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_modeStateCtrl;

        [AutoBind("./GuildGroup/GuildNameButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_guildNameBtn;
        [AutoBind("./GuildGroup/GuildNameButton/GuildNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_guildNameText;
        [AutoBind("./GuildGroup/GuildLogo", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_guildLogoGo;
        [AutoBind("./CrimeGroup/CrimeValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_crimeLevelText;
        [AutoBind("./CrimeGroup/WantedButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_wantedInfoButton;

        /// <summary>
        /// Its "Change" state is the effect that SetBasicPropertyInfo can play.
        /// </summary>
        [AutoBind("./PropertyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_propertyGroupStateCtrl;
        [AutoBind("./PropertyGroup/Property1/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_propertyNameTextC1;
        [AutoBind("./PropertyGroup/Property2/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_propertyNameTextC2;
        [AutoBind("./PropertyGroup/Property3/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_propertyNameTextC3;
        [AutoBind("./PropertyGroup/Property4/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_propertyNameTextC4;
        /// <summary>
        /// The property slots are 1 attack, 2 defence, 3 electron and 4 drive. SetBasicPropertyInfo
        /// takes drive before electron, but the values still land in these slots.
        /// </summary>
        [AutoBind("./PropertyGroup/Property1/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_attackValueText;
        [AutoBind("./PropertyGroup/Property2/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_defenceValueText;
        [AutoBind("./PropertyGroup/Property3/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_electronValueText;
        [AutoBind("./PropertyGroup/Property4/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_driveValueText;
        [AutoBind("./PropertyGroup/Property1/AddText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_attackAddText;
        [AutoBind("./PropertyGroup/Property2/AddText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_defenceAddText;
        [AutoBind("./PropertyGroup/Property3/AddText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_electronAddText;
        [AutoBind("./PropertyGroup/Property4/AddText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_driveAddText;
        /// <summary>
        /// Each property slot has its own button, which raises its own event; the TipDummy
        /// transforms that follow are public so the task can read them.
        /// </summary>
        [AutoBind("./PropertyGroup/Property1/Button", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_weaponContrlButton;
        [AutoBind("./PropertyGroup/Property2/Button", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_defenseOperateButton;
        [AutoBind("./PropertyGroup/Property3/Button", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_electronicWarButton;
        [AutoBind("./PropertyGroup/Property4/Button", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_shipDriveButton;
        [AutoBind("./PropertyGroup/Property1/TipDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform WeaponContrlTipDummy;
        [AutoBind("./PropertyGroup/Property2/TipDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform DefenseContrlTipDummy;
        [AutoBind("./PropertyGroup/Property3/TipDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform ElectronicContrlTipDummy;
        [AutoBind("./PropertyGroup/Property4/TipDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform DriveContrlTipDummy;
        [AutoBind("./PropertyGroup/PointGroup/PointText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_propertyPointText;
        [AutoBind("./PropertyGroup/PointGroup/AddPropertyPointButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_addPropertyPointButton;
        /// <summary>
        /// The same object is bound twice by one path, once as the Button and once as its state
        /// controller.
        /// </summary>
        [AutoBind("./PropertyGroup/PointGroup/AddPropertyPointButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_addPropertyCtrl;

        [AutoBind("./ButtonGroup/SkillButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_characterSkillButton;
        /// <summary>
        /// The lock overlay's own active flag is what the skill click reports.
        /// </summary>
        [AutoBind("./ButtonGroup/SkillButton/LockGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_characterSkillButtonStateCtrl;
        [AutoBind("./ButtonGroup/DrivingLicenseButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_drivingLicenseButton;
        [AutoBind("./ButtonGroup/DrivingLicenseButton/LockGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_drivingLicenseButtonStateCtrl;
        [AutoBind("./ButtonGroup/AchievementButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_achievementButton;
        [AutoBind("./ButtonGroup/AchievementButton/CountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_achievementCountText;
        [AutoBind("./ButtonGroup/AchievementButton/RedPoint", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_achievementRedPoint;
        [AutoBind("./ButtonGroup/KillRecordButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_killRecordButton;
        [AutoBind("./ButtonGroup/ChatButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_chatButton;
        [AutoBind("./ButtonGroup/MailButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_mailButton;
        [AutoBind("./ButtonGroup/TeamButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_teamButton;
        [AutoBind("./ButtonGroup/DiplomacyButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_diplomacyButton;
        /// <summary>
        /// Transform whose position GetSetDiplomacyPanelDummy hands out.
        /// </summary>
        [AutoBind("./ButtonGroup/DiplomacyButton/PanelDummy", AutoBindAttribute.InitState.NotInit, false)]
        public Transform m_diplomacyPanelDummy;
        /// <summary>
        /// A red dot for the whole page, switched only by ShowRedPoint and separate from the
        /// achievement dot.
        /// </summary>
        [AutoBind("./RedPoint", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_redPointGo;

        /// <summary>
        /// Each event is raised by exactly one button; the skill and licence events also carry
        /// whether that feature is open.
        /// </summary>
        public event Action EventOnAchievementButtonClick;
        public event Action<bool> EventOnSkillButtonClick;
        public event Action<bool> EventOnDrivingLicenseButtonClick;
        public event Action EventOnChatButtonClick;
        public event Action EventOnDiplomacyButtonClick;
        public event Action EventOnMailButtonClick;
        public event Action EventOnTeamButtonClick;
        public event Action EventOnAddPropertyPointButtonClick;
        public event Action EventOnKillRecordButtonClick;
        public event Action EventOnWantedInfoClick;
        public event Action EventOnWeaponContrlButtonClick;
        public event Action EventOnDefenseOperateButtonClick;
        public event Action EventOnShipDriveButtonClick;
        public event Action EventOnElectronicWarButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // GetComponent gives null when the logo object lacks the component, which is the case
            // SetGuildInfo checks for.
            m_guildLogoCtrl = m_guildLogoGo.GetComponent<GuildLogoController>();

            // The lambdas read the event field on every click, so handlers added or removed after
            // binding are still honoured.
            m_achievementButton.onClick.AddListener(() => Raise(EventOnAchievementButtonClick));
            // A skill or licence button is open while its lock overlay is hidden.
            m_characterSkillButton.onClick.AddListener(() =>
            {
                if (EventOnSkillButtonClick != null)
                {
                    // activeSelf reads only the overlay's own flag, so a hidden parent does not
                    // make the feature count as locked.
                    EventOnSkillButtonClick(!m_characterSkillButtonStateCtrl.gameObject.activeSelf);
                }
            });
            m_drivingLicenseButton.onClick.AddListener(() =>
            {
                if (EventOnDrivingLicenseButtonClick != null)
                {
                    EventOnDrivingLicenseButtonClick(!m_drivingLicenseButtonStateCtrl.gameObject.activeSelf);
                }
            });
            m_chatButton.onClick.AddListener(() => Raise(EventOnChatButtonClick));
            m_diplomacyButton.onClick.AddListener(() => Raise(EventOnDiplomacyButtonClick));
            m_mailButton.onClick.AddListener(() => Raise(EventOnMailButtonClick));
            m_teamButton.onClick.AddListener(() => Raise(EventOnTeamButtonClick));
            m_addPropertyPointButton.onClick.AddListener(() => Raise(EventOnAddPropertyPointButtonClick));
            m_killRecordButton.onClick.AddListener(() => Raise(EventOnKillRecordButtonClick));
            m_wantedInfoButton.onClick.AddListener(() => Raise(EventOnWantedInfoClick));
            m_weaponContrlButton.onClick.AddListener(() => Raise(EventOnWeaponContrlButtonClick));
            m_defenseOperateButton.onClick.AddListener(() => Raise(EventOnDefenseOperateButtonClick));
            m_shipDriveButton.onClick.AddListener(() => Raise(EventOnShipDriveButtonClick));
            m_electronicWarButton.onClick.AddListener(() => Raise(EventOnElectronicWarButtonClick));
        }

        /// <summary>
        /// Takes the delegate as a value, so the null test and the call use the same snapshot even
        /// if a handler unsubscribes in between.
        /// </summary>
        private static void Raise(Action action)
        {
            if (action != null)
            {
                action();
            }
        }

        public UIProcess CreateMainWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState,
            UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            // Wraps the page's show or close state in a UI process; the mode argument lets the
            // caller combine it with other processes in parallel or another exec mode.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode,
                new UIPlayingEffectInfo(m_mainStateCtrl, isShow ? StateShow : StateClose, immediateComplete, allowToRefreshSameState));
        }

        /// <summary>
        /// The buttons of looking at oneself, or of looking at another player.
        /// </summary>
        public void SetOverviewInfoMode(bool isSelfInfoMode)
        {
            // Only the ButtonGroup's state changes here; the guild, crime and property groups are
            // left as they are.
            m_modeStateCtrl.SetToUIStateExtra(isSelfInfoMode ? StateSelf : StateOther, false, true);
        }

        /// <summary>
        /// The guild's name (or the text that there is none) and its logo, hidden without one.
        /// </summary>
        public void SetGuildInfo(string guildName, GuildLogoInfo guildLogo, Dictionary<string, UnityEngine.Object> resDict = null)
        {
            m_guildNameText.text = guildName;
            // A null logo and a missing logo component both hide the logo object rather than
            // calling into it.
            bool hasLogo = guildLogo != null && m_guildLogoCtrl != null;
            m_guildLogoGo.SetActive(hasLogo);
            if (hasLogo)
            {
                // resDict may be null, its default, and is passed on as given.
                m_guildLogoCtrl.SetLogo(guildLogo, resDict);
            }
        }

        public void SetCrimeLevelInfo(float crimeLevel)
        {
            // The shared helper turns the float level into display text; no formatting is done
            // here.
            m_crimeLevelText.text = CharacterUIHelper.GetCriminalLevelStr(crimeLevel);
        }

        public void SetPropertyPoint(int freePoint)
        {
            // Shown as a plain number, including 0 or a negative value.
            m_propertyPointText.text = freePoint.ToString();
        }

        /// <summary>
        /// The achievements still to confirm: their count and red dot, none when 0.
        /// </summary>
        public void SetCurrUnconfirmedAchievementCount(int count)
        {
            // Zero and negative counts both give empty text and no dot; for example, 3 shows "3"
            // with the dot.
            m_achievementCountText.text = count > 0 ? count.ToString() : string.Empty;
            m_achievementRedPoint.SetActive(count > 0);
        }

        public void SetKillRecordButtonActive(bool isActive)
        {
            m_killRecordButton.gameObject.SetActive(isActive);
        }

        public void ShowRedPoint(bool isShow)
        {
            m_redPointGo.SetActive(isShow);
        }

        /// <summary>
        /// The four base properties and their bonuses ("+n", nothing for 0); playChangingEffect
        /// plays the properties' change effect (after points were added).
        /// </summary>
        public void SetBasicPropertyInfo(int attack, int defence, int drive, int electron,
            int attackAdd, int defenceAdd, int driveAdd, int electronAdd, bool playChangingEffect)
        {
            // Each value goes to the slot that matches its name, not its argument position: drive
            // goes to Property4 and electron to Property3.
            m_attackValueText.text = attack.ToString();
            m_defenceValueText.text = defence.ToString();
            m_driveValueText.text = drive.ToString();
            m_electronValueText.text = electron.ToString();
            m_attackAddText.text = GetAddString(attackAdd);
            m_defenceAddText.text = GetAddString(defenceAdd);
            m_driveAddText.text = GetAddString(driveAdd);
            m_electronAddText.text = GetAddString(electronAdd);
            // Without the flag the texts change with no effect, and the property group keeps
            // whatever state it last had.
            if (playChangingEffect)
            {
                m_propertyGroupStateCtrl.SetToUIStateExtra(StatePropertyChange, false, true);
            }
        }

        private static string GetAddString(int add)
        {
            if (add == 0)
            {
                return string.Empty;
            }
            // Example: 5 gives "+5", and -3 gives "-3" because int ToString already carries the
            // minus sign; 0 returns early with empty text, so no bonus is shown.
            return add > 0 ? "+" + add : add.ToString();
        }

        /// <summary>
        /// Where the diplomacy setting window opens.
        /// </summary>
        public Vector3 GetSetDiplomacyPanelDummy()
        {
            // World position of the dummy transform, read at call time, so it follows any layout
            // change.
            return m_diplomacyPanelDummy.position;
        }
    }
}

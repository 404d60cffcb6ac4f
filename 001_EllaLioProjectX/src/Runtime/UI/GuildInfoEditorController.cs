/*
 * Fills the guild info editor with the guild's settings and fields, and lets a caller read back
 * what the player typed. The caller picks an edit with SetAction, plays the tip group in or out
 * with OpenTipGroup, and reads the result with the GetModified methods. Before sending, the caller
 * can trim texts with PostProcessAnnouncement and gate a rename on CheckCreateGuildParameter. The
 * name and code fields are checked on each change, and the results are kept in two flags and shown
 * as hint states on each field. Server errors land on the same hint states through DisplayError
 * and are reset by ClearError.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The guild info editor: the buttons of each edit (name, region, announcement, manifesto,
    /// dismiss), the tip group in which the chosen edit is typed and confirmed, and the guild's
    /// settings shown beside them (join policy, automatic compensation, dismiss countdown).
    /// </summary>
    public class GuildInfoEditorController : UIControllerBase
    {
        /// <summary>
        /// Each member's name is also the name of a tip group state through SetAction, so a renamed
        /// member selects a differently named state.
        /// </summary>
        public enum GuildInfoEditAction
        {
            ChangeName,
            ChangeRegion,
            ChangeAnnouncement,
            ChangeManifesto,
            Dismiss,
        }

        // The longest announcement or manifesto kept; the editor's own limit, chosen as the guild
        // wallet's announcement limit since no config gives one.
        private const int AnnouncementLengthLimit = 200;

        // Error codes the tip group shows beside the name or code field (the guild create
        // screen shows the same codes there).
        private const int ErrNameExists = -1823;
        private const int ErrNameIllegal = -1809;
        private const int ErrNameSensitive = -1808;
        private const int ErrCodeExists = -1822;
        private const int ErrCodeSensitive = -1824;

        /// <summary>
        /// Public, and set by SetAction together with the tip group's state.
        /// </summary>
        public GuildInfoEditAction m_action;
        /// <summary>
        /// Each flag is true only when the last check of its field passed; an empty field leaves it
        /// false. CheckCreateGuildParameter reads both.
        /// </summary>
        private bool m_nameLegitimate;
        private bool m_codeLegitimate;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./BGImages/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;
        [AutoBind("./BGImages/BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_backButton;

        [AutoBind("./InfoGroup/NameButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_nameBtn;
        [AutoBind("./InfoGroup/RegionButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_regionBtn;
        [AutoBind("./InfoGroup/AnnouncementButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_announcementBtn;
        [AutoBind("./InfoGroup/ManifestoButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_manifestoBtn;
        [AutoBind("./InfoGroup/SignButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_signBtn;
        [AutoBind("./InfoGroup/WarButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_warBtn;
        [AutoBind("./InfoGroup/WarButton/RedPoint", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_warRedPoint;
        [AutoBind("./InfoGroup/MiningButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_miningBut;
        [AutoBind("./InfoGroup/MailButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_mailBtn;
        [AutoBind("./InfoGroup/CompensationButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_compensationBtn;
        /// <summary>
        /// Both components sit on one object, as with the other pairs below that bind the same
        /// path.
        /// </summary>
        [AutoBind("./InfoGroup/CompensationButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_compensationStateCtrl;
        [AutoBind("./InfoGroup/JoinTypeSwitchButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_joinTypeSwitchButton;
        [AutoBind("./InfoGroup/JoinTypeSwitchButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_joinTypeStateCtrl;

        [AutoBind("./DismissGroup/DismissButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_dismissBtn;
        [AutoBind("./DismissGroup/UndismissButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_undismissBtn;
        [AutoBind("./DismissGroup/UndismissButton/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public FrequentChangeText m_dismissInTimeText;
        [AutoBind("./DismissGroup/QuitButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_quitBtn;

        [AutoBind("./TipGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_tipGroupStateCtrl;
        [AutoBind("./TipGroup/NameGroup/NameInputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_nameInputField;
        [AutoBind("./TipGroup/NameGroup/NameInputField", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_nameStateCtrl;
        [AutoBind("./TipGroup/NameGroup/CodeInputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_codeInputField;
        [AutoBind("./TipGroup/NameGroup/CodeInputField", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_codeStateCtrl;
        [AutoBind("./TipGroup/NameGroup/CostText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_nameCostText;
        [AutoBind("./TipGroup/NameGroup/CostText", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_nameCostStateCtrl;
        [AutoBind("./TipGroup/RegionGroup/Dropdown", AutoBindAttribute.InitState.NotInit, false)]
        public Dropdown m_languageTypeDropdown;
        /// <summary>
        /// Maps between the dropdown's option index and a language type, in both directions.
        /// </summary>
        [AutoBind("./TipGroup/RegionGroup/Dropdown", AutoBindAttribute.InitState.NotInit, false)]
        public GuildRegionController m_languageTypeList;
        [AutoBind("./TipGroup/AnnouncementGroup/InputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_announcementInputField;
        [AutoBind("./TipGroup/ManifestoGroup/InputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_manifestoInputField;
        [AutoBind("./TipGroup/DismissGroup/HintText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_dismissHint;
        [AutoBind("./TipGroup/ButtonGroup/YesButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_yesBtn;
        [AutoBind("./TipGroup/ButtonGroup/NoButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_noBtn;
        /// <summary>
        /// The dismiss confirmation has its own yes and no buttons, apart from the shared button
        /// group.
        /// </summary>
        [AutoBind("./TipGroup/DismissGroup/YesButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_yesBtn2;
        [AutoBind("./TipGroup/DismissGroup/NoButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_noBtn2;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The legitimacy flags follow the text, typed or set.
            m_nameInputField.onValueChanged.AddListener(new UnityAction<string>(CheckNameInput));
            m_nameInputField.onEndEdit.AddListener(new UnityAction<string>(CheckNameInput));
            m_codeInputField.onValueChanged.AddListener(new UnityAction<string>(CheckCodeInput));
            m_codeInputField.onEndEdit.AddListener(new UnityAction<string>(CheckCodeInput));
        }

        /// <summary>
        /// Chooses the edit the tip group shows: its state is named after the action.
        /// </summary>
        public void SetAction(GuildInfoEditAction action)
        {
            m_action = action;
            // Example: ChangeRegion switches the tip group to its state named ChangeRegion.
            m_tipGroupStateCtrl.SetToUIStateExtra(action.ToString());
        }

        /// <summary>
        /// The tip group opening or closing, as a process for the task to play.
        /// </summary>
        public UIProcess OpenTipGroup(bool isOpen, bool isImmediateComplete = false, bool allowToRefreshSameState = false)
        {
            // Plays on the root state controller, not on the tip group; allowToRefreshSameState is
            // handed through to the effect.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_stateCtrl, isOpen ? "TipShow" : "TipClose", isImmediateComplete, allowToRefreshSameState));
        }

        /// <summary>
        /// Fills the rename fields; the cost turns red when the player's money does not cover it.
        /// </summary>
        public void SetNameAndCode(string name, string code, int cost, bool isMoneyEnough)
        {
            m_nameInputField.text = name;
            m_codeInputField.text = code;
            // The cost is shown as given; the caller decides isMoneyEnough, and nothing is checked
            // here.
            m_nameCostText.text = cost.ToString();
            m_nameCostStateCtrl.SetToUIStateExtra(isMoneyEnough ? "Normal" : "Red");
        }

        public void SetLanguageType(GuildAllianceLanguageType languageType)
        {
            // A negative index, meaning a type the list lacks, leaves the dropdown at its current
            // choice.
            int index = m_languageTypeList.GetIndexOfLanguageType(languageType);
            if (index >= 0)
            {
                m_languageTypeDropdown.value = index;
                // Redraws the dropdown's caption for the new value.
                m_languageTypeDropdown.RefreshShownValue();
            }
        }

        public void SetAnnouncement(string announcement)
        {
            m_announcementInputField.text = announcement;
        }

        public void SetManifesto(string manifesto)
        {
            m_manifestoInputField.text = manifesto;
        }

        /// <summary>
        /// The join switch shows free joining (no approval) or joining on approval.
        /// </summary>
        public void SetJoinPolicy(bool isFree)
        {
            m_joinTypeStateCtrl.SetToUIStateExtra(isFree ? "Free" : "Audit");
        }

        public void SetGuildCompensationAuto(bool isAuto)
        {
            m_compensationStateCtrl.SetToUIStateExtra(isAuto ? "On" : "Off");
        }

        public void SetWarRedPoint(bool isShow)
        {
            m_warRedPoint.SetActive(isShow);
        }

        /// <summary>
        /// The buttons of functions the player has not opened yet are hidden: guild mail needs
        /// the mail function.
        /// </summary>
        public void DisableUnUsedFunctions()
        {
            // Mail is shown when its function is open and hidden otherwise; the other buttons are
            // left as they are.
            m_mailBtn.gameObject.SetActive(FunctionOpenStateUtil.IsFunctionOpen(SystemFuncType.SystemFuncType_Mail));
        }

        /// <summary>
        /// The getters read the fields as they stand at the call; nothing is kept aside.
        /// </summary>
        public string GetModifiedName()
        {
            return m_nameInputField.text;
        }

        public string GetModifiedCode()
        {
            return m_codeInputField.text;
        }

        public string GetModifiedAnnouncement()
        {
            return m_announcementInputField.text;
        }

        public string GetModifiedManifesto()
        {
            return m_manifestoInputField.text;
        }

        /// <summary>
        /// The region chosen in the dropdown, as the language type the request carries.
        /// </summary>
        public LanguageType GetModifiedLanguageType()
        {
            // The cast goes through int, so only the number carries over, and each guild language
            // type must share its number with the LanguageType it stands for.
            return (LanguageType)(int)m_languageTypeList.GetLanguageTypeOfIndex(m_languageTypeDropdown.value);
        }

        /// <summary>
        /// Cuts the announcement or the manifesto to its length limit and masks sensitive words
        /// before it is sent.
        /// </summary>
        public void PostProcessAnnouncement(GuildInfoEditAction action)
        {
            // Any other action changes nothing.
            if (action == GuildInfoEditAction.ChangeAnnouncement)
            {
                // The result is written back into the field, so a later GetModifiedAnnouncement
                // returns the processed text.
                m_announcementInputField.text = InputStringValidCheckHelper.PostProcessInputText(m_announcementInputField.text, AnnouncementLengthLimit, true);
            }
            else if (action == GuildInfoEditAction.ChangeManifesto)
            {
                // The manifesto uses the announcement's limit.
                m_manifestoInputField.text = InputStringValidCheckHelper.PostProcessInputText(m_manifestoInputField.text, AnnouncementLengthLimit, true);
            }
        }

        /// <summary>
        /// Whether the new name and code may be sent; an empty field shows its "required" hint.
        /// </summary>
        public bool CheckCreateGuildParameter()
        {
            // Example: for an empty name, the check had returned Empty, which left the state
            // Normal and the flag false. This line then shows Hint03, and the method returns
            // false.
            if (string.IsNullOrEmpty(GetModifiedName()))
            {
                m_nameStateCtrl.SetToUIStateExtra("Hint03");
            }
            // The code's required hint is Hint04, so a hint state can mean different things on the
            // two fields.
            if (string.IsNullOrEmpty(GetModifiedCode()))
            {
                m_codeStateCtrl.SetToUIStateExtra("Hint04");
            }
            // Both hints are set before returning, so two empty fields show both at once; a
            // non-empty failing field keeps the hint its check gave.
            return m_nameLegitimate && m_codeLegitimate;
        }

        /// <summary>
        /// Shows a server error beside the field it concerns; false for an error no field shows.
        /// </summary>
        public bool DisplayError(int errorCode)
        {
            // On the name field, Hint02 and Hint05 are the same states its typed check shows for
            // illegal and sensitive input. On the code field, Hint05 matches its check as well.
            switch (errorCode)
            {
                case ErrNameExists:
                    m_nameStateCtrl.SetToUIStateExtra("Hint01");
                    return true;
                case ErrNameIllegal:
                    m_nameStateCtrl.SetToUIStateExtra("Hint02");
                    return true;
                case ErrNameSensitive:
                    m_nameStateCtrl.SetToUIStateExtra("Hint05");
                    return true;
                case ErrCodeExists:
                    m_codeStateCtrl.SetToUIStateExtra("Hint03");
                    return true;
                case ErrCodeSensitive:
                    m_codeStateCtrl.SetToUIStateExtra("Hint05");
                    return true;
            }
            // Any other code leaves both fields alone, for the caller to show another way.
            return false;
        }

        public void ClearError(bool clearName, bool clearCode)
        {
            // Only the states are reset; the legitimacy flags stay as the last check left them.
            if (clearName)
            {
                m_nameStateCtrl.SetToUIStateExtra("Normal");
            }
            if (clearCode)
            {
                m_codeStateCtrl.SetToUIStateExtra("Normal");
            }
        }

        private void CheckNameInput(string str)
        {
            // Cleared first, so every result other than a pass leaves the flag false.
            m_nameLegitimate = false;
            // The name is checked for sensitive words and against the name regex. The extra
            // function fails a name whose first character is a space.
            switch (InputStringValidCheckHelper.CheckInputStringValid(str, 0, InputStringCheckFlag.CheckSensitiveWord, out _, InputType.InputType_GuildName, ProjectX.Common.GuildBase.NameRegex,
                        s => str[0] != ' '))
            {
                // An emptied field goes back to Normal with no hint; CheckCreateGuildParameter
                // shows the required hint later.
                case InputStringCheckResult.Empty:
                    m_nameStateCtrl.SetToUIStateExtra("Normal");
                    break;
                case InputStringCheckResult.SensitiveWord:
                    m_nameStateCtrl.SetToUIStateExtra("Hint05");
                    break;
                // Illegal characters and a regex miss share Hint02, which DisplayError also shows
                // for ErrNameIllegal.
                case InputStringCheckResult.CharacterIllegal:
                case InputStringCheckResult.InValidRegex:
                    m_nameStateCtrl.SetToUIStateExtra("Hint02");
                    break;
                // On this field, Hint04 means the leading-space check failed.
                case InputStringCheckResult.CustomFunctionCheckFail:
                    m_nameStateCtrl.SetToUIStateExtra("Hint04");
                    break;
                // Every result not named above passes.
                default:
                    m_nameLegitimate = true;
                    m_nameStateCtrl.SetToUIStateExtra("Normal");
                    break;
            }
        }

        private void CheckCodeInput(string str)
        {
            m_codeLegitimate = false;
            // The code has its own regex and no extra function, so there is no
            // CustomFunctionCheckFail case here.
            switch (InputStringValidCheckHelper.CheckInputStringValid(str, 0, InputStringCheckFlag.CheckSensitiveWord, out _, InputType.InputType_GuildCode, ProjectX.Common.GuildBase.CodeNameRegex))
            {
                case InputStringCheckResult.Empty:
                    m_codeStateCtrl.SetToUIStateExtra("Normal");
                    break;
                // The same state that DisplayError sets for ErrCodeSensitive.
                case InputStringCheckResult.SensitiveWord:
                    m_codeStateCtrl.SetToUIStateExtra("Hint05");
                    break;
                case InputStringCheckResult.CharacterIllegal:
                case InputStringCheckResult.InValidRegex:
                    m_codeStateCtrl.SetToUIStateExtra("Hint02");
                    break;
                // As with the name, every result not named above passes.
                default:
                    m_codeLegitimate = true;
                    m_codeStateCtrl.SetToUIStateExtra("Normal");
                    break;
            }
        }
    }
}

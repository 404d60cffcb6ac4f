/*
 * Holds the bound parts of the alliance manager window and reads and writes its editors.
 * m_activeAction records which edit the subpanel is doing; it is public and set from outside.
 * ClearAllEvents resets it to None and empties the name and announcement fields. ResetAllianceInfo
 * fills the editors from the alliance's data, and GetNameInput, GetAnnouncementInput and
 * GetModifiedLanguageType read them back. The region dropdown and the region controller share one
 * index order, which that controller maps in both directions. Show and close states come back as
 * effect infos for a caller to play.
 */
using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The alliance manager window: the buttons of the alliance's operations, each with a mask
    /// that covers it while the player may not use it, and the editor subpanel (name, region,
    /// announcement, dismiss) with its plain and its costed confirm buttons.
    /// </summary>
    public class AllianceManagerUIController : UIControllerBase
    {
        /// <summary>
        /// What the open editor subpanel changes.
        /// </summary>
        public enum DoingAction
        {
            /// <summary>
            /// No edit is open; this is the value after ClearAllEvents.
            /// </summary>
            None,
            ChangeName,
            ChangeRegion,
            ChangeAnnouncement,
            Dismiss,
        }

        /// <summary>
        /// State names used on the CommonUIStateControllers by the effect infos below.
        /// </summary>
        private const string Show = "Show";
        private const string Close = "Close";

        /// <summary>
        /// Within this class only ClearAllEvents writes it; other code sets it when opening an
        /// edit.
        /// </summary>
        public DoingAction m_activeAction = DoingAction.None;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateController;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_backButton;

        [AutoBind("./ButtonGroup/ChangeNameButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_changeNameBtn;
        [AutoBind("./ButtonGroup/ChangeNameButton/Mask", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_changeNameBtnMask;
        [AutoBind("./ButtonGroup/ChangeRegionButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_changeRegionBtn;
        [AutoBind("./ButtonGroup/ChangeRegionButton/Mask", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_changeRegionBtnMask;
        [AutoBind("./ButtonGroup/ChangeAnnouncementButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_changeAnnouncementBtn;
        [AutoBind("./ButtonGroup/ChangeAnnouncementButton/Mask", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_changeAnnouncementBtnMask;
        /// <summary>
        /// Logo, quit and send mail have buttons and masks but no DoingAction value of their own.
        /// </summary>
        [AutoBind("./ButtonGroup/ChangeLogoButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_changeLogoBtn;
        [AutoBind("./ButtonGroup/ChangeLogoButton/Mask", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_changeLogoBtnMask;
        [AutoBind("./ButtonGroup/DismissButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_dismissBtn;
        [AutoBind("./ButtonGroup/DismissButton/Mask", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_dismissBtnMask;
        [AutoBind("./ButtonGroup/QuitButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_quitBtn;
        [AutoBind("./ButtonGroup/QuitButton/Mask", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_quitBtnMask;
        [AutoBind("./ButtonGroup/SendMailButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_sendMailBtn;
        [AutoBind("./ButtonGroup/SendMailButton/Mask", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_sendMailBtnMask;

        [AutoBind("./TipGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_subpanelRootStateController;
        [AutoBind("./TipGroup/ContentGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_subpanelStateController;
        [AutoBind("./TipGroup/ContentGroup/ModificationName/NameInputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_nameInputField;
        [AutoBind("./TipGroup/ContentGroup/ModificationName/CostText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_changeNameCostText;
        /// <summary>
        /// Same CostText object as m_changeNameCostText, bound for the state controller that
        /// colours the cost.
        /// </summary>
        [AutoBind("./TipGroup/ContentGroup/ModificationName/CostText", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_changeNameCostStateCtrl;
        [AutoBind("./TipGroup/ContentGroup/ModificationRegion/Dropdown", AutoBindAttribute.InitState.NotInit, false)]
        public Dropdown m_regionDropdown;
        /// <summary>
        /// Same Dropdown object, bound for the region controller that maps between dropdown index
        /// and GuildAllianceLanguageType.
        /// </summary>
        [AutoBind("./TipGroup/ContentGroup/ModificationRegion/Dropdown", AutoBindAttribute.InitState.NotInit, false)]
        public GuildRegionController m_languageTypeController;
        [AutoBind("./TipGroup/ContentGroup/ModificationAnnouncement/AnnouncementInputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_announcementInputField;
        /// <summary>
        /// Two confirm pairs exist: the plain ButtonGroup and the CostedButtonGroup. Which one is
        /// used is left to the caller.
        /// </summary>
        [AutoBind("./TipGroup/ButtonGroup/NoButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_noBtn;
        [AutoBind("./TipGroup/ButtonGroup/YesButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_yesBtn;
        [AutoBind("./TipGroup/CostedButtonGroup/NoButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_costedNoBtn;
        [AutoBind("./TipGroup/CostedButtonGroup/YesButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_costedYesBtn;

        public UIPlayingEffectInfo GetMainStateEffectInfo(bool isShow)
        {
            // The main window's transition is never immediate.
            return new UIPlayingEffectInfo(m_mainStateController, isShow ? Show : Close, false, false);
        }

        /// <summary>
        /// Opens or closes the editor subpanel; immediately skips its animation.
        /// </summary>
        public UIPlayingEffectInfo OpenCloseSubpanelRoot(bool isOpen, bool immediately)
        {
            return new UIPlayingEffectInfo(m_subpanelRootStateController, isOpen ? Show : Close, immediately, false);
        }

        /// <summary>
        /// Fills the editors with the alliance's present name, region and announcement, so an
        /// edit starts from them.
        /// </summary>
        public void ResetAllianceInfo(AllianceBasicInfo basicInfo)
        {
            m_nameInputField.text = basicInfo.m_name;
            m_announcementInputField.text = basicInfo.m_announcement;
            // The index comes from the region controller so the dropdown shows the alliance's
            // current region. RefreshShownValue updates the caption to match the new value.
            m_regionDropdown.value = m_languageTypeController.GetIndexOfLanguageType(basicInfo.m_languageType);
            m_regionDropdown.RefreshShownValue();
        }

        /// <summary>
        /// The cost of a new name, red while the guild's trade money is short of it.
        /// </summary>
        public void SetChangeNameCost(ulong cost)
        {
            m_changeNameCostText.text = cost.ToString();
            // Reads the guild's trade money from the global player context at call time. The
            // colour reflects the money at that moment and is not updated if the money changes
            // later.
            ulong money = ((ProjectXPlayerContext)EllaLio.ZendaNex.Runtime.GameManager.Instance.PlayerContext).GetLBGuild().GetGuildCurrency().m_tradeMoney;
            // Equal money counts as enough: a cost of 500 with 500 money is "Normal", and with 499
            // it is "Red".
            m_changeNameCostStateCtrl.SetToUIStateExtra(money >= cost ? "Normal" : "Red", false, true, null);
        }

        public string GetNameInput()
        {
            return m_nameInputField.text;
        }

        public string GetAnnouncementInput()
        {
            return m_announcementInputField.text;
        }

        /// <summary>
        /// The region chosen in the dropdown, in the order the region controller gives it.
        /// </summary>
        public GuildAllianceLanguageType GetModifiedLanguageType()
        {
            // The inverse of GetIndexOfLanguageType used in ResetAllianceInfo.
            return m_languageTypeController.GetLanguageTypeOfIndex(m_regionDropdown.value);
        }

        /// <summary>
        /// Drops the edit in progress: no action is pending and the editors are empty.
        /// </summary>
        public void ClearAllEvents()
        {
            // The region dropdown is not reset here and keeps its last value until
            // ResetAllianceInfo runs.
            m_activeAction = DoingAction.None;
            m_nameInputField.text = string.Empty;
            m_announcementInputField.text = string.Empty;
        }
    }
}

/*
 * Draws the ship template screen from values the caller passes in. UpdateShipCustomTemplate
 * redraws the shown template, and the four Create…Process methods build show and close state
 * processes for the rename and unload-warning panels. GetItemSimpleInfoPos tells the caller where
 * to place item tips. No template data is kept between calls; only UI references and the click
 * event are stored. Clicks on the ship icon reach subscribers of EventOnShipIconClick through the
 * handler registered in OnBindFiledsCompleted.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The main window of the ship template screen: the menu heads of the own and guild template
    /// trees, the temporary template entry, the shown template (name and ship icon), its action
    /// buttons, the rename window and the warning window about items that would be unloaded.
    /// </summary>
    public class ShipCustomTemplateUIController : UIControllerBase
    {
        /// <summary>
        /// Each binding names a child path under this object. A path may be bound more than once to
        /// get different components of the same object.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateCtrl;
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_backButton;

        [AutoBind("./MenuGroup", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleGroup m_toggleGroup;
        [AutoBind("./MenuGroup/ShowAllToggle", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle m_showAllTemplateGroupToggle;
        /// <summary>
        /// The same object is bound as a Toggle, whose GameObject UpdateShipCustomTemplate shows or
        /// hides, and as a state controller for its look.
        /// </summary>
        [AutoBind("./MenuGroup/TemporaryMenuItem", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle m_temporaryMenuItemToggle;
        [AutoBind("./MenuGroup/TemporaryMenuItem", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_temporaryMenuItemCtrl;
        [AutoBind("./MenuGroup/TemporaryMenuItem/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_temporaryMenuItemNameText;
        [AutoBind("./MenuGroup/SelfMenuItem", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_selfMenuItemBtn;
        [AutoBind("./MenuGroup/SelfMenuItem", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_selfMenuItemStat;
        [AutoBind("./MenuGroup/SelfMenuItem/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_selfMenuItemText;
        [AutoBind("./MenuGroup/GuildMenuItem", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_guildMenuItemStat;
        [AutoBind("./MenuGroup/GuildMenuItem/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_guildMenuItemText;

        [AutoBind("./TemplateInfo/NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_templateNameText;
        [AutoBind("./TemplateInfo/ShipNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_shipNameText;
        [AutoBind("./TemplateInfo/ShipIcon/CommonItemUIPrefab", AutoBindAttribute.InitState.NotInit, false)]
        public CommonItemIconUIController m_shipIconCtrl;
        /// <summary>
        /// Empty anchors whose world positions GetItemSimpleInfoPos returns. Moving them in the
        /// prefab moves where the item tips open.
        /// </summary>
        [AutoBind("./TemplateInfo/ShipItemSimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_shipItemSimpleInfoDummy;
        [AutoBind("./TemplateInfo/EquipItemSimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_equipItemSimpleInfoDummy;
        /// <summary>
        /// Switched between the states "Applied" and "NotApplied", and hidden entirely when no
        /// template is shown.
        /// </summary>
        [AutoBind("./TemplateInfo/AppliedState", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_appliedStateCtrl;

        [AutoBind("./ButtonGroup/SaveButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_saveButton;
        [AutoBind("./ButtonGroup/SaveGuildButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_saveGuildButton;
        [AutoBind("./ButtonGroup/DeleteButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_deleteButton;
        [AutoBind("./ButtonGroup/ShareButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_shareButton;
        [AutoBind("./ButtonGroup/ApplyButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_applyButton;
        [AutoBind("./ButtonGroup/RenameButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_renameButton;
        [AutoBind("./ButtonGroup/PurchaseButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_purchaseButton;

        [AutoBind("./RenamePanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_renamePanelStateCtrl;
        [AutoBind("./RenamePanel/Detail/InputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_renameInpuField;
        [AutoBind("./RenamePanel/Detail/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_renameConfirmButton;
        [AutoBind("./RenamePanel/Detail/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_renameCancelButton;

        [AutoBind("./UnloadItemWarningPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_unloadItemWarningPanelStateCtrl;
        [AutoBind("./UnloadItemWarningPanel/Detail/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_unloadItemWarningConfirmButton;
        [AutoBind("./UnloadItemWarningPanel/Detail/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_unloadItemWarningCancelButton;

        /// <summary>
        /// Receives the icon controller that was clicked. The event stays null while nobody
        /// subscribes, which OnShipIconClick checks.
        /// </summary>
        public event Action<UIControllerBase> EventOnShipIconClick;

        /// <summary>
        /// State names used for both the rename panel and the warning panel, so both state
        /// controllers must define states with exactly these names.
        /// </summary>
        private const string StateShow = "Show";
        private const string StateClose = "Close";

        /// <summary>
        /// Runs once the fields are bound, so m_shipIconCtrl is available here for registering the
        /// click handler and initialising the icon.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            m_shipIconCtrl.RegisterItemClickEvent(OnShipIconClick);
            m_shipIconCtrl.Init(true);
        }

        /// <summary>
        /// Sets the toggle without raising its listener's work twice: the task ignores the
        /// toggle events it causes during its own view update.
        /// </summary>
        public void SetShowAllTemplateGroupToggleState(bool isShowAll)
        {
            // In Unity, assigning isOn raises onValueChanged only when the value actually changes.
            // Assigning the current value raises nothing.
            m_showAllTemplateGroupToggle.isOn = isShowAll;
        }

        /// <summary>
        /// Shows the template: its name (also on the temporary entry when that is the selection),
        /// its ship and whether the ship wears it. Save, rename and delete belong to stored
        /// templates or to the temporary one as the selection says; apply is offered when the
        /// template is not applied, share when it fits the ship's type.
        /// </summary>
        public void UpdateShipCustomTemplate(ShipCustomTemplateInfo templateInfo, bool isSelectTemporary, bool isShowTemporary,
            bool isApplied, bool isSharable, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Set before the null check, so the temporary entry follows isShowTemporary even when
            // no template is shown.
            m_temporaryMenuItemToggle.gameObject.SetActive(isShowTemporary);
            // With no template, the template-specific texts are blanked and its buttons hidden.
            // The temporary entry's name label is left as it was.
            if (templateInfo == null)
            {
                m_templateNameText.text = string.Empty;
                m_shipNameText.text = string.Empty;
                m_shipIconCtrl.gameObject.SetActive(false);
                m_saveButton.gameObject.SetActive(false);
                m_deleteButton.gameObject.SetActive(false);
                m_renameButton.gameObject.SetActive(false);
                m_applyButton.gameObject.SetActive(false);
                m_shareButton.gameObject.SetActive(false);
                m_appliedStateCtrl.gameObject.SetActive(false);
                return;
            }

            m_templateNameText.text = templateInfo.m_name;
            // Only the temporary selection copies its name onto the temporary menu entry. Showing
            // a stored template leaves that label untouched.
            if (isSelectTemporary)
            {
                m_temporaryMenuItemNameText.text = templateInfo.m_name;
            }

            // A null config, for an unknown ship id, hides the icon and blanks the ship name. The
            // buttons below are still set as usual.
            ConfigDataSpaceShipInfo shipConfInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(templateInfo.m_shipConfId);
            m_shipIconCtrl.gameObject.SetActive(shipConfInfo != null);
            if (shipConfInfo != null)
            {
                m_shipNameText.text = GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(shipConfInfo.NameStrKey);
                CommonItemIconUICtrlHelper.UpdateCommonItemIconWithShipConfigInfo(shipConfInfo, false, false, m_shipIconCtrl, resDict);
                // Besides the visuals set above, the icon gets a one-count ship ItemInfo built
                // from the template's ship config id as its data.
                ItemInfo shipItem = new ItemInfo();
                shipItem.m_type = StoreItemType.StoreItemType_Ship;
                shipItem.m_configId = templateInfo.m_shipConfId;
                shipItem.m_count = 1;
                m_shipIconCtrl.SetData(CommonItemIconUIController.CommonItemIconDataType.ItemInfo, shipItem);
            }
            else
            {
                m_shipNameText.text = string.Empty;
            }

            // Worked cases: a stored, deletable, unapplied template shows rename, delete and apply
            // but not save. The temporary selection shows save and rename, and hides delete
            // whatever m_canBeDelete says. Share follows isSharable alone.
            m_saveButton.gameObject.SetActive(isSelectTemporary);
            m_renameButton.gameObject.SetActive(true);
            m_deleteButton.gameObject.SetActive(!isSelectTemporary && templateInfo.m_canBeDelete);
            m_applyButton.gameObject.SetActive(!isApplied);
            m_shareButton.gameObject.SetActive(isSharable);
            m_appliedStateCtrl.gameObject.SetActive(true);
            // The false and true arguments mean the state change is not completed at once and is
            // played again even if the controller is already in that state.
            m_appliedStateCtrl.SetToUIStateExtra(isApplied ? "Applied" : "NotApplied", false, true);
        }

        /// <summary>
        /// The four window methods differ only in the panel and the state name. Each one delegates
        /// to CreateWindowProcess and returns the process without running it here.
        /// </summary>
        public UIProcess CreateRenameWindowShowProcess(bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            return CreateWindowProcess(m_renamePanelStateCtrl, StateShow, immediateComplete, allowToRefreshSameState, mode);
        }

        public UIProcess CreateRenameWindowCloseProcess(bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            return CreateWindowProcess(m_renamePanelStateCtrl, StateClose, immediateComplete, allowToRefreshSameState, mode);
        }

        public UIProcess CreateWarningWindowShowProcess(bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            return CreateWindowProcess(m_unloadItemWarningPanelStateCtrl, StateShow, immediateComplete, allowToRefreshSameState, mode);
        }

        public UIProcess CreateWarningWindowCloseProcess(bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            return CreateWindowProcess(m_unloadItemWarningPanelStateCtrl, StateClose, immediateComplete, allowToRefreshSameState, mode);
        }

        /// <summary>
        /// The item tips of the ship open beside the ship icon; those of equipment and the rest
        /// beside the slot groups.
        /// </summary>
        public Vector3 GetItemSimpleInfoPos(StoreItemType itemType)
        {
            // Only ships use the ship anchor; every other StoreItemType falls through to the
            // equipment anchor.
            if (itemType == StoreItemType.StoreItemType_Ship)
            {
                return m_shipItemSimpleInfoDummy.position;
            }
            return m_equipItemSimpleInfoDummy.position;
        }

        /// <summary>
        /// Builds a process of the given exec mode that plays one state on one controller, passing
        /// immediateComplete and allowToRefreshSameState through unchanged.
        /// </summary>
        private static UIProcess CreateWindowProcess(CommonUIStateController stateCtrl, string state, bool immediateComplete, bool allowToRefreshSameState, UIProcess.ProcessExecMode mode)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode,
                new UIPlayingEffectInfo(stateCtrl, state, immediateComplete, allowToRefreshSameState));
        }

        private void OnShipIconClick(UIControllerBase ctrl)
        {
            // Skips the call when there are no subscribers; otherwise it forwards the clicked
            // controller as received.
            if (EventOnShipIconClick != null)
            {
                EventOnShipIconClick(ctrl);
            }
        }
    }
}

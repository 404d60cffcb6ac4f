using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The main view of the ship hangar: the panel layout by UI mode, the function buttons, the
    /// ship feature and unique weapon tips, the rename and pack panels, the error info panel and
    /// the assembly optimization notice.
    /// </summary>
    public sealed class ShipHangarUIController : UIControllerBase
    {
        /// <summary>
        /// The button groups of the error info panel: a confirm button alone, or cancel and go.
        /// They are the state names of the panel's button group.
        /// </summary>
        public const string ErrorInfoPanelButtonState_Confirm = "Confirm";
        public const string ErrorInfoPanelButtonState_CancelAndGo = "CancelAndGo";

        public UIMode GetUIMode()
        {
            return m_currMode;
        }

        /// <summary>
        /// Plays the panel state named after the mode on the root state controller. The tips are
        /// closed first, so none stays over the new layout. With processResume false the mode is
        /// played but not recorded: GetUIMode keeps the mode the screen comes back to.
        /// </summary>
        public UIProcess SetUIMode(UIMode mode, bool immediateComplete = false, bool allowToRefreshSameState = false, bool processResume = true)
        {
            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
            process.AddChild(HideUniqueEquipWeaponTip());
            process.AddChild(HideShipFetureInfoTip());
            if (processResume)
            {
                m_currMode = mode;
            }
            process.AddChild(UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_stateCtrl, mode.ToString(), immediateComplete, allowToRefreshSameState)));
            return process;
        }

        public void EnableBackGroundButton(bool enable)
        {
            BackGroundButton.gameObject.SetActive(enable);
        }

        /// <summary>
        /// Shows the error text with the given button group, or closes the panel (at once when it
        /// is not on screen).
        /// </summary>
        public UIProcess ShowErrorInfoPanel(bool isShow, string buttonState = ErrorInfoPanelButtonState_Confirm, string errorInfo = null)
        {
            m_isErrorInfoOpen = isShow;
            if (isShow)
            {
                ErrorInfoText.text = errorInfo ?? string.Empty;
                ErrorInfoButtonGroupStateCtrl.SetToUIStateExtra(buttonState, true, true, null);
                return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                    new UIPlayingEffectInfo(ErrorInfoPanelStateCtrl, ShowState, false, true));
            }
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(ErrorInfoPanelStateCtrl, CloseState, !ErrorInfoPanelStateCtrl.gameObject.activeInHierarchy, false));
        }

        /// <summary>
        /// Toggles the ship feature tip; the background button, which closes the tips, is on while
        /// the tip shows.
        /// </summary>
        public UIProcess ShowOrHideShipFetureInfoTip(ILBStaticPlayerShip staticShip, bool showToDriverLicenseButton, Dictionary<string, Object> dynamicResCacheDict)
        {
            bool showTip;
            UIProcess result = m_shipFeaturesTipWindowUICtrl.ShowOrHideShipFeatureTipWnd(staticShip, showToDriverLicenseButton, dynamicResCacheDict, out showTip);
            EnableBackGroundButton(showTip);
            return result;
        }

        public UIProcess HideShipFetureInfoTip()
        {
            return m_shipFeaturesTipWindowUICtrl.Close();
        }

        /// <summary>
        /// Toggles the tip of one kind of unique weapon or equipment of the ship; the background
        /// button is on while the tip shows.
        /// </summary>
        public UIProcess ShowOrHideUniqueEquipWeaponTip(HangarShipUniqueWeaponEquipTipWndUIController.UniqueWeaponEquipTipState state, ILBStaticPlayerShip staticShip, Dictionary<string, Object> dynamicResCacheDict)
        {
            bool showTip;
            UIProcess result = m_uniqueWeaponEquipTipWindowUICtrl.ShowOrHideUniqueWeaponEquipTipWnd(state, staticShip, dynamicResCacheDict, out showTip);
            EnableBackGroundButton(showTip);
            return result;
        }

        public UIProcess HideUniqueEquipWeaponTip()
        {
            return m_uniqueWeaponEquipTipWindowUICtrl.Close();
        }

        public bool IsRenamePanelShow()
        {
            return m_isRenamePanelShow;
        }

        /// <summary>
        /// Opens the rename panel with an empty name, or closes it when it is on screen.
        /// </summary>
        public UIProcess ShowShipRenamePanel(bool isShow)
        {
            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel);
            m_isRenamePanelShow = isShow;
            if (isShow)
            {
                ShipRenameInputField.text = string.Empty;
                process.AddChild(UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                    new UIPlayingEffectInfo(ShipRenameStateCtrl, ShowState, false, true)));
            }
            else if (ShipRenameStateCtrl.gameObject.activeInHierarchy)
            {
                process.AddChild(UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                    new UIPlayingEffectInfo(ShipRenameStateCtrl, CloseState, false, false)));
            }
            return process;
        }

        /// <summary>
        /// Only an empty name is rejected here; the name rules are checked by the task.
        /// </summary>
        public bool CheckShipRenameLegal()
        {
            return !string.IsNullOrEmpty(ShipRenameInputField.text);
        }

        public string GetShipRenameStr()
        {
            return ShipRenameInputField.text;
        }

        public bool IsShipPackPanelShow()
        {
            return m_isShipPackPanelShow;
        }

        public UIProcess ShowShipPackPanel(bool isShow)
        {
            m_isShipPackPanelShow = isShow;
            if (isShow)
            {
                return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                    new UIPlayingEffectInfo(ShipPackPanelStateCtrl, ShowState, false, true));
            }
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(ShipPackPanelStateCtrl, CloseState, !ShipPackPanelStateCtrl.gameObject.activeInHierarchy, false));
        }

        public void ShowOrHideSystemDescriptionButton(bool isShow)
        {
            SystemDescriptionButton.gameObject.SetActive(isShow);
        }

        public void ShowAssemblyOptimizationNotice(bool isShow, bool immediateComplete, bool allowToRefreshSameState)
        {
            AssemblyOptimizationNoticeStateCtrl.SetToUIStateExtra(isShow ? ShowState : CloseState, immediateComplete, allowToRefreshSameState, null);
        }

        public void ShowAssemblyOptimizationInfoPanel(bool isShow, bool immediateComplete, bool allowToRefreshSameState)
        {
            AssemblyOptimizationInfoPanelStateCtrl.SetToUIStateExtra(isShow ? ShowState : CloseState, immediateComplete, allowToRefreshSameState, null);
        }

        /// <summary>
        /// The buttons that work on the selected ship show only while a ship is selected.
        /// </summary>
        public void UpdateFuntionButton(ILBStaticPlayerShip shipInfo)
        {
            bool hasShip = shipInfo != null;
            AmmoReloadButton.gameObject.SetActive(hasShip);
            ShipTemplateButton.gameObject.SetActive(hasShip);
            ShipPackButton.gameObject.SetActive(hasShip);
            FeaturesButton.gameObject.SetActive(hasShip);
        }

        public Vector3 GetWeaponEquipInfoPanelDummyLocation()
        {
            return CommonEquipInfoPanelDummy.transform.position;
        }

        /// <summary>
        /// Drops what the tips cached, so they are filled again after the task resumes.
        /// </summary>
        public void ClearOnPause()
        {
            m_uniqueWeaponEquipTipWindowUICtrl.ClearOnPause();
            m_isErrorInfoOpen = false;
        }

        public bool m_isErrorInfoOpen;
        private UIMode m_currMode;
        private bool m_isRenamePanelShow;
        private bool m_isShipPackPanelShow;
        private const string ShowState = "Show";
        private const string CloseState = "Close";

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./BackGroundButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button BackGroundButton;
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackButton;
        [AutoBind("./WatchButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx WatchButton;
        [AutoBind("./CancelWatchButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CancelWatchButton;
        [AutoBind("./SystemDescriptionButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SystemDescriptionButton;
        [AutoBind("./FunctionButtonGroup/FeaturesButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx FeaturesButton;
        [AutoBind("./FunctionButtonGroup/ShipPackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ShipPackButton;
        [AutoBind("./FunctionButtonGroup/ItemStoreButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ItemStoreButton;
        [AutoBind("./FunctionButtonGroup/AmmoReloadButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AmmoReloadButton;
        [AutoBind("./FunctionButtonGroup/ShipTemplateButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ShipTemplateButton;
        [AutoBind("./ShipPackPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ShipPackPanelStateCtrl;
        [AutoBind("./ShipPackPanel/ButtonGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ShipPackConfirmButton;
        [AutoBind("./ShipPackPanel/ButtonGroup/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ShipPackCancelButton;
        [AutoBind("./ShipRenamePanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ShipRenameStateCtrl;
        [AutoBind("./ShipRenamePanel/ShipNameInputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField ShipRenameInputField;
        [AutoBind("./ShipRenamePanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ShipRenameConfirmButton;
        [AutoBind("./ShipRenamePanel/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ShipRenameCancelButton;
        [AutoBind("./ErrorInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ErrorInfoPanelStateCtrl;
        [AutoBind("./ErrorInfoPanel/BackGroupButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ErrorInfoPanelBackGroupButton;
        [AutoBind("./ErrorInfoPanel/InfoText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ErrorInfoText;
        [AutoBind("./ErrorInfoPanel/ButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ErrorInfoButtonGroupStateCtrl;
        [AutoBind("./ErrorInfoPanel/ButtonGroup/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ErrorInfoPanelCancelButton;
        [AutoBind("./ErrorInfoPanel/ButtonGroup/GoButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ErrorInfoPanelGoButton;
        [AutoBind("./ErrorInfoPanel/ButtonGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ErrorInfoPanelConfirmButton;
        [AutoBind("./AssemblyOptimizationNoticeButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx AssemblyOptimizationNoticeButton;
        [AutoBind("./AssemblyOptimizationNoticeButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AssemblyOptimizationNoticeStateCtrl;
        [AutoBind("./AssemblyOptimizationInfoPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AssemblyOptimizationInfoPanelStateCtrl;
        [AutoBind("./ShipListPanel", AutoBindAttribute.InitState.NotInit, false)]
        public HangarShipListUIController m_hangarShipListUICtrl;
        [AutoBind("./ShipFeaturesTipWindow", AutoBindAttribute.InitState.NotInit, false)]
        public HangarShipFeaturesTipWndUIController m_shipFeaturesTipWindowUICtrl;
        [AutoBind("./ShipUniqueWeaponEquipTipWindows", AutoBindAttribute.InitState.NotInit, false)]
        public HangarShipUniqueWeaponEquipTipWndUIController m_uniqueWeaponEquipTipWindowUICtrl;
        [AutoBind("./CommonEquipInfoPanelDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CommonEquipInfoPanelDummy;

        /// <summary>
        /// The layouts of the hangar; each is a state of the same name on the root state
        /// controller.
        /// </summary>
        public enum UIMode
        {
            OpenAll,
            HideAll,
            OpenAllNoShip,
            HideAllNoShip,
            Close,
            CloseAll,
            CloseEmpty,
            ShipListOverViewNormal,
            ShipListOverViewWatch,
            ShipListOverViewNoShip,
            ShipListOverViewNoShipWatch,
        }
    }
}

/*
 * Drives the guild flagship hangar screen by switching named states on CommonUIStateController
 * components, and records which mode and panels it last asked for. SetUIMode,
 * ShowOrHideShipPackPanel, ShowShipRenamePanel and the tip methods return UIProcess objects for
 * the caller to run, but the mode and panel flags change as soon as the method is called. Each
 * SetUIMode call adds the close of the unique weapon equip tip as a child, next to the transition
 * of the root state controller. The rename and pack panels use their own "Show" and "Close"
 * states. The lock button's state is picked from the permission and lock flags. Scene components
 * are bound through AutoBind paths.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class GuildFlagShipHangarUIController : UIControllerBase
    {
        /// <summary>
        /// Returns the last mode given to SetUIMode. Before any call, this is the field's default
        /// value 0, which is OpenAll.
        /// </summary>
        public GuildFlagShipHangarUIController.UIMode GetUIMode()
        {
            return this.m_currMode;
        }

        /// <summary>
        /// The flag reflects the last request, not what is on screen. ShowShipRenamePanel(false)
        /// clears it even when no close transition is queued.
        /// </summary>
        public bool IsRenamePanelShow()
        {
            return this.m_isRenamePanelShow;
        }

        public bool IsShipPackPanelShow()
        {
            return this.m_isShipPackPanelShow;
        }

        /// <summary>
        /// The only check is that the text is non-empty, so a name of only spaces such as "  "
        /// passes.
        /// </summary>
        public bool CheckShipRenameLegal()
        {
            string newShipName = this.ShipRenameInputField.text;
            return !string.IsNullOrEmpty(newShipName);
        }

        public string GetShipRenameStr()
        {
            // Returns the raw input text without trimming; CheckShipRenameLegal applies the only
            // check.
            return this.ShipRenameInputField.text;
        }

        public void EnableBackGroundButton(bool enable)
        {
            BackGroundButton.gameObject.SetActive(enable);
        }

        public Vector3 GetWeaponEquipInfoPanelDummyLocation()
        {
            // This is the world-space position of the dummy object's transform.
            return this.CommonEquipInfoPanelDummy.transform.position;
        }

        public void UpdateGuildFlagShipHangarName(IGuildFlagShipHangarDataContainer hangar)
        {
            // The string-table entry, fetched with no arguments, serves as the format string. The
            // solar system name from the hangar's basic info fills its first placeholder.
            this.TitleText.text = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFlagShipHangarTitle, new object[0]), CommonLogicUtil.GetSolarSystemName(hangar.GetReadOnlyBasicInfo().m_solarSystemId));
        }

        public UIProcess SetUIMode(GuildFlagShipHangarUIController.UIMode mode, bool immediateComplete, bool allowToRefreshSameState, bool isCustomProcess = false)
        {
            // isCustomProcess picks the container type: an executor process when true, a state
            // effect process otherwise. The same flag goes to CreateMainWndWindowProcess, so the
            // children match the container. Both are parallel, so the tip close and the panel
            // transition run together.
            UIProcess uiprocess = (!isCustomProcess) ? UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[0]) : UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, new CustomUIProcess.UIProcessExecutor[0]);
            uiprocess.AddChild(this.HideUniqueEquipWeaponTip());
            // The mode is stored before the process runs, so GetUIMode reports the new mode even
            // if the returned process never executes.
            this.m_currMode = mode;
            // CloseAll and CloseEmpty share values with HideAll and HideAllNoShip, so they land in
            // those cases. An enum value outside the four cases adds only the tip close.
            switch (this.m_currMode)
            {
                case GuildFlagShipHangarUIController.UIMode.OpenAll:
                    uiprocess.AddChild(this.CreateMainWndWindowProcess(GuildFlagShipHangarUIController.PanelStateOpen, immediateComplete, allowToRefreshSameState, isCustomProcess));
                    break;
                case GuildFlagShipHangarUIController.UIMode.HideAll:
                    uiprocess.AddChild(this.CreateMainWndWindowProcess(GuildFlagShipHangarUIController.PanelStateClose, immediateComplete, allowToRefreshSameState, isCustomProcess));
                    break;
                case GuildFlagShipHangarUIController.UIMode.OpenAllNoShip:
                    uiprocess.AddChild(this.CreateMainWndWindowProcess(GuildFlagShipHangarUIController.PanelStateOpenNoShip, immediateComplete, allowToRefreshSameState, isCustomProcess));
                    break;
                case GuildFlagShipHangarUIController.UIMode.HideAllNoShip:
                    uiprocess.AddChild(this.CreateMainWndWindowProcess(GuildFlagShipHangarUIController.PanelStateCloseNoShip, immediateComplete, allowToRefreshSameState, isCustomProcess));
                    break;
            }
            return uiprocess;
        }

        private UIProcess CreateMainWndWindowProcess(string stateName, bool immediateComplete, bool allowToRefreshSameState, bool isCustomProcess = false)
        {
            // Logs a warning with the target state name on every call.
            Debug.LogWarning("<color=red>[旗舰船坞]</color>-,stateName: " + stateName);
            // The custom path passes the process's end callback into SetToUIStateExtra. The
            // executor therefore finishes only when the state controller invokes that callback.
            if (isCustomProcess)
            {
                return UIProcessFactory.CreateExecutorProcess(UIProcess.ProcessExecMode.Parallel, new CustomUIProcess.UIProcessExecutor[]
                {
                    new CustomUIProcess.UIProcessExecutor(delegate(Action<bool> end)
                    {
                        this.m_stateCtrl.SetToUIStateExtra(stateName, immediateComplete, allowToRefreshSameState, end);
                    })
                });
            }
            // Otherwise the state change is described as a UIPlayingEffectInfo on the root
            // controller and played by the effect process.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[]
            {
                new UIPlayingEffectInfo(this.m_stateCtrl, stateName, immediateComplete, allowToRefreshSameState)
            });
        }

        public UIProcess ShowOrHideUniqueEquipWeaponTip(HangarShipUniqueWeaponEquipTipWndUIController.UniqueWeaponEquipTipState state, ILBStaticFlagShip staticShip, Dictionary<string, UnityEngine.Object> dynamicResCacheDict)
        {
            bool showTipWindow;
            // The tip controller reports through showTipWindow whether the background button should be
            // active, and that is applied right away, not when the returned process runs.
            UIProcess result = this.m_shipUniqueWeaponEquipTipWindowUICtrl.ShowOrHideUniqueWeaponEquipTipWnd(state, staticShip, dynamicResCacheDict, out showTipWindow);
            BackGroundButton.gameObject.SetActive(showTipWindow);
            return result;
        }

        public UIProcess HideUniqueEquipWeaponTip()
        {
            // Returns the tip controller's close process unchanged; SetUIMode adds it to every
            // mode change.
            return this.m_shipUniqueWeaponEquipTipWindowUICtrl.Close();
        }

        public UIProcess ShowOrHideShipPackPanel(bool isShow)
        {
            // The flag is set at once, before the returned process runs.
            this.m_isShipPackPanelShow = isShow;
            if (isShow)
            {
                // Show passes true for allowToRefreshSameState, while Close passes false.
                return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[]
                {
                    new UIPlayingEffectInfo(this.ShipPackPanelCommonUIStateController, "Show", false, true)
                });
            }
            // When the pack panel object is inactive in the hierarchy, the Close state is applied
            // with immediateComplete set to true.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[]
            {
                new UIPlayingEffectInfo(this.ShipPackPanelCommonUIStateController, "Close", !ShipPackPanelCommonUIStateController.gameObject.activeInHierarchy, false)
            });
        }

        public void UpdateLockState(bool hasPermission, bool isLocked)
        {
            // Permission is checked first, so without it the state is "Gray" whatever isLocked is.
            // With permission, (true, false) gives "UnLock" and (true, true) gives "Lock".
            this.LockButtonCommonUIStateController.SetToUIStateExtra((!hasPermission) ? GuildFlagShipHangarUIController.LockingStateNoPermission : ((!isLocked) ? GuildFlagShipHangarUIController.LockingStateUnlocked : GuildFlagShipHangarUIController.LockingStateLocked), false, false, null);
        }

        public UIProcess ShowShipRenamePanel(bool isShow)
        {
            // This is an empty parallel container that gets at most one child. When hiding a panel
            // that is not active in the hierarchy, it is returned with no children.
            CommonUIStateEffectProcess commonUIStateEffectProcess = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[0]);
            this.m_isRenamePanelShow = isShow;
            if (isShow)
            {
                // The input is cleared on each show, so CheckShipRenameLegal returns false until
                // the player types something.
                this.ShipRenameInputField.text = string.Empty;
                commonUIStateEffectProcess.AddChild(UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[]
                {
                    new UIPlayingEffectInfo(this.ShipRenameStateCtrl, "Show", false, true)
                }));
            }
            else if (ShipRenameStateCtrl.gameObject.activeInHierarchy)
            {
                // The Close transition is queued only when the panel is active in the hierarchy.
                commonUIStateEffectProcess.AddChild(UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[]
                {
                    new UIPlayingEffectInfo(this.ShipRenameStateCtrl, "Close", false, false)
                }));
            }
            return commonUIStateEffectProcess;
        }

        /// <summary>
        /// These three fields are the state reported by the getters. The setter methods write them
        /// when called, not when their processes finish.
        /// </summary>
        private GuildFlagShipHangarUIController.UIMode m_currMode;
        private bool m_isRenamePanelShow;
        private bool m_isShipPackPanelShow;
        private const string ShowState = "Show";
        private const string CloseState = "Close";
        private const string CommonItemAssetName = "CommonItem";

        [AutoBind("./ShipPackPanel/ButtonGroup/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx PackCancelButton;
        [AutoBind("./ShipPackPanel/ButtonGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx PackConfirmButton;
        [AutoBind("./ShipPackPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ShipPackPanelCommonUIStateController;
        [AutoBind("./ShipWeaponEquipSlotGroup/FlagShipEnergyButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx FlagShipEnergyButton;
        [AutoBind("./ShipWeaponEquipSlotGroup/FlagShipPackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx FlagShipPackButton;
        /// <summary>
        /// The LockButton path binds both the button and the CommonUIStateController that
        /// UpdateLockState drives.
        /// </summary>
        [AutoBind("./TitleText/LockButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx LockButton;
        [AutoBind("./TitleText/LockButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController LockButtonCommonUIStateController;
        [AutoBind("./TitleText/SkipButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx HangarListButton;
        [AutoBind("./TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TitleText;
        [AutoBind("./ShipUniqueWeaponEquipTipWindows", AutoBindAttribute.InitState.NotInit, false)]
        public HangarShipUniqueWeaponEquipTipWndUIController m_shipUniqueWeaponEquipTipWindowUICtrl;
        /// <summary>
        /// The "./" path binds the controller on this object itself, the target of every SetUIMode
        /// state.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        /// <summary>
        /// Toggled by EnableBackGroundButton, and by ShowOrHideUniqueEquipWeaponTip as the tip
        /// controller reports.
        /// </summary>
        [AutoBind("./BackGroundButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button BackGroundButton;
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackButton;
        [AutoBind("./ShipRenamePanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ShipRenameConfirmButton;
        [AutoBind("./ShipRenamePanel/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ShipRenameCancelButton;
        [AutoBind("./ShipRenamePanel/ShipNameInputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField ShipRenameInputField;
        [AutoBind("./ShipRenamePanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController ShipRenameStateCtrl;
        [AutoBind("./CommonEquipInfoPanelDummy", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject CommonEquipInfoPanelDummy;

        /// <summary>
        /// These are state names passed to m_stateCtrl by CreateMainWndWindowProcess.
        /// </summary>
        private static string PanelStateOpen = "PanelOpen";
        private static string PanelStateOpenNoShip = "NoRightPanelOpen";
        private static string PanelStateNoShip = "NoShip";
        private static string PanelStateHaveShip = "HaveShip";
        private static string PanelStateClose = "PanelClose";
        private static string PanelStateCloseNoShip = "NoRightPanelClose";
        /// <summary>
        /// These are the lock button state names chosen in UpdateLockState.
        /// </summary>
        private static string LockingStateLocked = "Lock";
        private static string LockingStateUnlocked = "UnLock";
        private static string LockingStateNoPermission = "Gray";

        /// <summary>
        /// Values are OpenAll 0, HideAll 1, OpenAllNoShip 2 and HideAllNoShip 3.
        /// </summary>
        public enum UIMode
        {
            OpenAll,
            HideAll,
            OpenAllNoShip,
            HideAllNoShip,
            // Closing the screen: with a ship selected, or with none (the empty hangar).
            CloseAll = HideAll,
            CloseEmpty = HideAllNoShip
        }
    }
}

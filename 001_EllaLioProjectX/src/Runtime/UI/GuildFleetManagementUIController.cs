/*
 * Drives the guild fleet panel and forwards its clicks to a caller through the public Action
 * fields. InitPanelInfo turns a fleet list into pooled rows, and each row's detail click, the
 * create row and the name panel's confirm and cancel are passed on. The caller answers with
 * OpenPopupWindow, given a state and the clicked row's index, and with
 * SetAdministrationModeIsInFleet. It calls InitCreateFleetPopupWindow before playing the process
 * from GetCreateOrRenameFleetUIProcess. Rows are created on demand, never destroyed, and kept in
 * m_fleetItemList in fleet-list order, so a row's index is also its fleet's index.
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
    /// The guild's fleet list: a row for each fleet and a last row to create one; the popup of a
    /// fleet's operations (its state Join, Leave or Administration, beside the fleet's row); and
    /// the name panel for creating or renaming a fleet.
    /// </summary>
    public class GuildFleetManagementUIController : UIControllerBase
    {
        /// <summary>
        /// StateShow and StateClose drive the main panel; the popup also closes through StateClose.
        /// </summary>
        private const string StateShow = "Show";
        private const string StateClose = "Close";
        /// <summary>
        /// The row prefab's name, looked up in this controller's asset container by
        /// CreateFleetItem.
        /// </summary>
        private const string FleetItemAssetName = "ShipTroopsItemUIPrefab";

        /// <summary>
        /// The rows, in creation order: entry i shows fleet i of the last InitPanelInfo, and rows
        /// past the list's end are hidden, not removed.
        /// </summary>
        private readonly List<GuildFleetItemUIController> m_fleetItemList = new List<GuildFleetItemUIController>();

        /// <summary>
        /// The task's hooks; each assignment replaces the one before.
        /// </summary>
        public Action<int, GuildFleetSimpleInfo> EventOnItemDetailClick;
        public Action EventOnItemCreateFleetClick;
        public Action<string> EventOnCreateGuildFleetConfirm;
        public Action EventOnCreateGuildFleetCancel;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateCtrl;
        [AutoBind("./FleetGroup/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_fleetItemRoot;
        [AutoBind("./FleetGroup/Viewport/Content/CreateFleetItem", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_createFleetItemButton;

        [AutoBind("./PopupWindow", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_popupStateCtrl;
        [AutoBind("./PopupWindow/ContentGroup", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_popupContentRoot;
        [AutoBind("./PopupWindow/BackGroundButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_popupBackGroundButton;
        [AutoBind("./PopupWindow/ContentGroup/Join/ParticularsButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_ParticularsButton_Join;
        [AutoBind("./PopupWindow/ContentGroup/Join/JoinButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_JoinButton_Join;
        [AutoBind("./PopupWindow/ContentGroup/Leave/ParticularsButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_ParticularsButton_Leave;
        [AutoBind("./PopupWindow/ContentGroup/Leave/LeaveButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_LeaveButton_Leave;
        [AutoBind("./PopupWindow/ContentGroup/Administration/ParticularsButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_ParticularsButton_Administration;
        [AutoBind("./PopupWindow/ContentGroup/Administration/JoinButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_JoinButton_Administration;
        [AutoBind("./PopupWindow/ContentGroup/Administration/LeaveButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_LeaveButton_Administration;
        [AutoBind("./PopupWindow/ContentGroup/Administration/DissolveButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_DissolveButton_Administration;
        [AutoBind("./PopupWindow/ContentGroup/Administration/RenameButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_RenameButton_Administration;

        [AutoBind("./CreateFleetPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GuildFleetCreateUIController m_createFleetCtrl;

        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // The background button closes the popup here; the other buttons only forward to the
            // caller.
            m_createFleetItemButton.onClick.AddListener(OnCreateFleetItemClick);
            m_popupBackGroundButton.onClick.AddListener(ClosePopupWindow);
            // The name panel binds its own fields before its buttons get listeners. Its buttons
            // are named by string, and the names must match what the panel looks them up by.
            m_createFleetCtrl.BindFields();
            m_createFleetCtrl.SetButtonClickListener("m_confirmButton", OnCreateFleetConfirmClick);
            m_createFleetCtrl.SetButtonClickListener("m_cancelButton", OnCreateFleetCancelClick);
        }

        public UIProcess GetGuildInfoPanelUIProcess(bool isShow, bool immediateComplete)
        {
            // A single effect in parallel mode. immediateComplete is handed through, and the last
            // false is the same-state refresh flag, in the position where OpenTipGroup in the
            // editor passes allowToRefreshSameState.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_mainStateCtrl, isShow ? StateShow : StateClose, immediateComplete, false));
        }

        /// <summary>
        /// A row for each fleet, in the list's order, rows left over hidden; the create row stays
        /// last.
        /// </summary>
        public void InitPanelInfo(List<GuildFleetSimpleInfo> fleetList, Dictionary<string, UnityEngine.Object> resDict)
        {
            // Example: with 5 rows and 3 fleets, rows 0 to 2 are shown and filled and rows 3 and 4
            // are hidden. With 7 fleets, rows 5 and 6 are created as the loop reaches them.
            for (int i = 0; i < fleetList.Count; i++)
            {
                // At most one row is made per index, since each CreateFleetItem grows the list by
                // one.
                var item = i < m_fleetItemList.Count ? m_fleetItemList[i] : CreateFleetItem();
                if (item == null)
                {
                    // A row that cannot be made ends the method here, before the hiding loop and
                    // the move of the create row.
                    return;
                }
                item.gameObject.SetActive(true);
                item.UpdateFleetInfo(i, fleetList[i], resDict);
            }
            for (int i = fleetList.Count; i < m_fleetItemList.Count; i++)
            {
                m_fleetItemList[i].gameObject.SetActive(false);
            }
            // New rows are parented after the create row, so it is moved back to the end on each
            // call.
            m_createFleetItemButton.transform.SetAsLastSibling();
        }

        private GuildFleetItemUIController CreateFleetItem()
        {
            // Returns null when the prefab is missing from the container; InitPanelInfo stops when
            // that happens.
            var asset = GetAssetInContainer<GameObject>(FleetItemAssetName);
            if (asset == null)
            {
                Debug.LogError("GuildFleetManagementUIController: no asset " + FleetItemAssetName);
                return null;
            }
            var go = UnityEngine.Object.Instantiate(asset);
            // With false the row keeps the prefab's local layout under the content root rather
            // than its world position.
            go.transform.SetParent(m_fleetItemRoot, false);
            // Runs before GetComponent fetches the row's controller from the new object.
            PrefabControllerCreater.CreateAllControllers(go);
            var item = go.GetComponent<GuildFleetItemUIController>();
            // Subscribed once, when the row is made, so reusing the row in InitPanelInfo adds no
            // second handler.
            item.EventOnDetailClick += OnFleetItemDetailClick;
            m_fleetItemList.Add(item);
            return item;
        }

        /// <summary>
        /// Opens the popup in the state beside the row of the fleet with the index.
        /// </summary>
        public void OpenPopupWindow(string state, int index)
        {
            // An index outside the rows leaves the popup where it last was and only changes its
            // state.
            if (index >= 0 && index < m_fleetItemList.Count)
            {
                var itemRect = m_fleetItemList[index].GetItemRectTransform();
                // Only the height follows the row: the row's world y replaces the popup's, while x
                // and z stay.
                m_popupContentRoot.position = new Vector3(m_popupContentRoot.position.x, itemRect.position.y, m_popupContentRoot.position.z);
            }
            m_popupStateCtrl.SetToUIStateExtra(state, false, true);
        }

        public void ClosePopupWindow()
        {
            m_popupStateCtrl.SetToUIStateExtra(StateClose, false, true);
        }

        /// <summary>
        /// The administration popup offers leaving the fleet to a member of it and joining to
        /// anyone else.
        /// </summary>
        public void SetAdministrationModeIsInFleet(bool isInFleet)
        {
            m_JoinButton_Administration.gameObject.SetActive(!isInFleet);
            m_LeaveButton_Administration.gameObject.SetActive(isInFleet);
        }

        /// <summary>
        /// A sequence id of 0 or more creates a fleet (its default name shown); -1 renames the
        /// fleet named fleetName.
        /// </summary>
        public void InitCreateFleetPopupWindow(int fleetSeqId, string fleetName)
        {
            // Only the sign counts: 0 or 5 creates a fleet, and any negative value renames.
            bool isCreate = fleetSeqId >= 0;
            m_createFleetCtrl.SetIsCreateFleetMode(isCreate);
            // In create mode the shown name comes from the same helper the rows use, given an
            // empty custom name and the sequence id.
            m_createFleetCtrl.SetCurGuildFleetName(isCreate ? GuildUIHelper.GetGuildFleetName(string.Empty, fleetSeqId) : fleetName);
            // GuildFleetName gets fleetName in both modes; the confirm handler reports whatever
            // the panel's GuildFleetName holds when confirm is clicked.
            m_createFleetCtrl.GuildFleetName = fleetName;
        }

        /// <summary>
        /// The name panel to the state: CreatMode, RenameMod or Close.
        /// </summary>
        public UIProcess GetCreateOrRenameFleetUIProcess(string state)
        {
            return m_createFleetCtrl.GetCreateFleetUIProcess(state);
        }

        /// <summary>
        /// Forwards a row's click unchanged. The index can be passed back to OpenPopupWindow to
        /// place the popup beside that row.
        /// </summary>
        private void OnFleetItemDetailClick(int index, GuildFleetSimpleInfo fleetInfo)
        {
            if (EventOnItemDetailClick != null)
            {
                EventOnItemDetailClick(index, fleetInfo);
            }
        }

        private void OnCreateFleetItemClick()
        {
            if (EventOnItemCreateFleetClick != null)
            {
                EventOnItemCreateFleetClick();
            }
        }

        /// <summary>
        /// ctrl is ignored; the name sent is read from the panel at the moment of the click.
        /// </summary>
        private void OnCreateFleetConfirmClick(UIControllerBase ctrl)
        {
            if (EventOnCreateGuildFleetConfirm != null)
            {
                EventOnCreateGuildFleetConfirm(m_createFleetCtrl.GuildFleetName);
            }
        }

        /// <summary>
        /// ctrl is ignored here as well.
        /// </summary>
        private void OnCreateFleetCancelClick(UIControllerBase ctrl)
        {
            if (EventOnCreateGuildFleetCancel != null)
            {
                EventOnCreateGuildFleetCancel();
            }
        }
    }
}

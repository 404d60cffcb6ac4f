using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public partial class SolarSystemUITask
    {
        private const string TargetItemAssetName = "SolarSystemTargetItemUIPrefab";

        /// <summary>
        /// The tabs of the target list and the action buttons of the selected target: a tap on a
        /// tab shows its rows, a tap on a row selects its target, and the buttons send the
        /// selected target to the solar system's handlers.
        /// </summary>
        private void RegisterTargetListUIEvents()
        {
            var listCtrl = m_mainCtrl.CurrentSolarSystemTargetListUICtrl;
            AddClick(listCtrl.m_noFriendlyToggleStateCtrl, () => SetCurrTargetListTableState(TargetListTableState.NoFriendly, null));
            AddClick(listCtrl.m_friendlyToggleStateCtrl, () => SetCurrTargetListTableState(TargetListTableState.Friendly, null));
            AddClick(listCtrl.m_buildingsAndDropBoxToggleStateCtrl, () => SetCurrTargetListTableState(TargetListTableState.BuildingAndDropBox, null));

            var panel = m_mainCtrl.CurrentSolarSystemSelectedTargetUICtrl;
            panel.WatchToTargetButton.onClick.AddListener(() => RaiseForSelectedTarget(EventOnWatchTarget));
            panel.CloseToTargetButton.onClick.AddListener(() => RaiseForSelectedTarget(EventOnMoveCloseToTarget));
            panel.LeaveFromTargetButton.onClick.AddListener(() => RaiseForSelectedTarget(EventOnMoveAwayFromTarget));
            panel.AroundToTargetButton.onClick.AddListener(() => RaiseForSelectedTarget(EventOnAroundTarget));
            panel.JumpToTargetButton.onClick.AddListener(() => RaiseForSelectedTarget(EventOnJumpTarget));
            panel.InverstigateTargetButton.onClick.AddListener(OnInverstigateTargetButtonClick);
            // The buff and PVP flag details of the selected ship and of the own ship, placed at
            // their panels' dummies.
            var self = m_mainCtrl.CurrentSolarSystemSelfShipUICtrl;
            panel.BuffInfoButton.onClick.AddListener(() => StartShipDetailUITask(SolarSytemTargetBuffDetailInfoUITask.TaskName, SolarSytemTargetBuffDetailInfoUITask.SolarSystemTargetBuffDetailInfoUITaskModeNormal, m_currentSelectTarget == null ? null : m_currentSelectTarget.ShipInfo, panel.m_shipBuffDetailInfoTrans));
            panel.PVPFlagInfoButton.onClick.AddListener(() => StartShipDetailUITask(SolarSystemTargetPvpFlagDetailInfoUITask.TaskName, SolarSystemTargetPvpFlagDetailInfoUITask.SolarSystemTargetPvpFlagDetailInfoTarget, m_currentSelectTarget == null ? null : m_currentSelectTarget.ShipInfo, panel.PVPFlagInfoPanelDummy));
            self.BuffInfoCtrl.BuffInfoButton.onClick.AddListener(() => StartShipDetailUITask(SolarSytemTargetBuffDetailInfoUITask.TaskName, SolarSytemTargetBuffDetailInfoUITask.SolarSystemTargetBuffDetailInfoUITaskModeNormal, SelfShip, self.m_shipBuffDetailInfoTrans));
            self.m_selfPVPFlagButton.onClick.AddListener(() => StartShipDetailUITask(SolarSystemTargetPvpFlagDetailInfoUITask.TaskName, SolarSystemTargetPvpFlagDetailInfoUITask.SolarSystemTargetPvpFlagDetailInfoSelf, SelfShip, self.SelfPVPFlagInfoPanelDummy));
            panel.TeleportButton.onClick.AddListener(() =>
            {
                var gate = m_currentSelectTarget == null ? null : m_currentSelectTarget.SpaceObj as ClientStarGate;
                if (gate != null && EventOnTeleportToStarGate != null)
                {
                    EventOnTeleportToStarGate(gate.ConfInfo);
                }
            });
            panel.EnterStationButton.onClick.AddListener(() =>
            {
                var station = m_currentSelectTarget == null ? null : m_currentSelectTarget.SpaceObj as ClientSpaceStation;
                if (station != null && EventOnEnterStation != null)
                {
                    EventOnEnterStation(station.ConfInfo);
                }
            });
        }

        /// <summary>
        /// The selected NPC ship's interaction (its investigate button shows for investigate,
        /// teleport and jump interactions): the own ship's interaction maker checks it (range,
        /// an interaction already running) and refuses with its tip, else the server starts it.
        /// </summary>
        private void OnInverstigateTargetButtonClick()
        {
            if (m_currentSelectTarget == null || SelfShip == null)
            {
                return;
            }
            var npcObjId = m_currentSelectTarget.GetObjectID();
            int errCode;
            if (!SelfShip.GetLBInteractionMaker().CheckCondForInteractionStart(npcObjId, out errCode))
            {
                // The maker's codes are the negated ErrorCodes the tips are kept under.
                TipWindowUITask.ShowTipWindowWithErrorCode(-errCode);
                return;
            }
            PlayerCtx.SendNpcShipInteractionReq(npcObjId);
        }

        private static void AddClick(Component tab, UnityEngine.Events.UnityAction onClick)
        {
            var button = tab.GetComponent<Button>();
            if (button != null)
            {
                button.onClick.AddListener(onClick);
            }
        }

        /// <summary>
        /// The ship's buff or PVP flag detail task, with the ship and the screen position its
        /// intent reads (both tasks name them "TargetShip" and "Position").
        /// </summary>
        private static void StartShipDetailUITask(string taskName, string mode, ClientSpaceShip ship, Transform dummy)
        {
            if (ship == null)
            {
                return;
            }
            var intent = new UIIntentCustom(taskName, mode);
            intent.SetParam(SolarSytemTargetBuffDetailInfoUITask.UITaskModeParamTargetShip, ship);
            intent.SetParam(SolarSytemTargetBuffDetailInfoUITask.UITaskModeParamPosition, dummy.position);
            UIManager.Instance.StartUITask(intent);
        }

        private void RaiseForSelectedTarget(Action<SpaceObjectType, uint> uiEvent)
        {
            if (m_currentSelectTarget != null && uiEvent != null)
            {
                uiEvent(m_currentSelectTarget.SpaceObjType, m_currentSelectTarget.GetObjectID());
            }
        }

        /// <summary>
        /// The buildings tab lists the solar system's stations and star gates.
        /// </summary>
        private void InitBuildingTargetList()
        {
            var solarSystem = PlayerCtx.CurrClientSolarSystem;
            if (solarSystem == null || SelfShip == null || m_buildingAndDropBoxList.Count != 0)
            {
                return;
            }
            foreach (var info in solarSystem.GetSpaceStationList())
            {
                AddBuildingTargetItem(solarSystem.GetClientSpaceStationByGDBSolarSystemObjectId(info.Id));
            }
            foreach (var info in solarSystem.GetStarGateList())
            {
                AddBuildingTargetItem(solarSystem.GetClientStarGateByGDBSolarSystemObjectId(info.Id));
            }
        }

        private void AddBuildingTargetItem(ClientSpaceObject building)
        {
            if (building == null)
            {
                return;
            }
            var uiInfo = new TargetItemUIInfo(building, SelfShip, IFFState.Neutral);
            m_buildingAndDropBoxList.Add(uiInfo);
            m_buildingAndDropBoxListCache.Add(uiInfo);
        }

        /// <summary>
        /// One row of the list content for each target of the current tab, from the row
        /// template; rows left over are hidden.
        /// </summary>
        private void UpdateTargetListView()
        {
            InitBuildingTargetList();
            var list = CurrentTargetListTabState == TargetListTableState.NoFriendly ? m_noFriendlyList
                : CurrentTargetListTabState == TargetListTableState.Friendly ? m_friendlyList : m_buildingAndDropBoxList;
            var listCtrl = m_mainCtrl.CurrentSolarSystemTargetListUICtrl;
            Debug.Log(string.Format("SolarSystemUITask target list: tab {0}, {1} targets", CurrentTargetListTabState, list.Count));
            var content = listCtrl.m_targetListContent.transform;
            for (var i = 0; i < list.Count; i++)
            {
                SolarSystemTargetItemUIController itemCtrl;
                if (i < content.childCount)
                {
                    itemCtrl = content.GetChild(i).GetComponent<SolarSystemTargetItemUIController>();
                }
                else
                {
                    var row = UnityEngine.Object.Instantiate(listCtrl.GetAssetInContainer<GameObject>(TargetItemAssetName));
                    row.transform.SetParent(content, false);
                    PrefabControllerCreater.CreateAllControllers(row);
                    itemCtrl = row.GetComponent<SolarSystemTargetItemUIController>();
                    itemCtrl.ScrollCtrl.EventOnUIItemClick += OnTargetItemClick;
                }
                itemCtrl.gameObject.SetActive(true);
                itemCtrl.InitTargetInfoToUI(list[i], m_dynamicResCacheDict);
            }
            for (var i = list.Count; i < content.childCount; i++)
            {
                content.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The rows on show draw their targets again, so the chosen row and the one left show
        /// Select and Unselect.
        /// </summary>
        private void UpdateTargetListRows()
        {
            foreach (var itemCtrl in m_mainCtrl.CurrentSolarSystemTargetListUICtrl.m_targetListContent.GetComponentsInChildren<SolarSystemTargetItemUIController>(false))
            {
                itemCtrl.UpdateTargetInfoToUI(itemCtrl.CurrentItemUIInfo);
            }
        }

        private void OnTargetItemClick(UIControllerBase ctrl)
        {
            var itemCtrl = ctrl as SolarSystemTargetItemUIController;
            if (itemCtrl != null && itemCtrl.CurrentItemUIInfo != null)
            {
                // The panel hides itself while nothing is selected; the selection sets which of
                // its buttons show.
                m_mainCtrl.CurrentSolarSystemSelectedTargetUICtrl.ShowOrHideSelectedUI(true);
                SelectTargetItem(itemCtrl.CurrentItemUIInfo);
            }
        }
    }
}

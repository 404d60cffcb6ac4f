using System;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// What the user guides and the GM commands ask of the solar system screen: where its
    /// controls are, switching the target list's tab and picking its first target, and the ids
    /// and properties of the ships in view.
    /// </summary>
    public partial class SolarSystemUITask
    {
        public Camera GetLayerCamera()
        {
            return MainLayer.LayerCamera;
        }

        /// <summary>
        /// The action buttons of the selected target: the wormhole guide selects the back point
        /// first, so these are the buttons that take the ship back through it.
        /// </summary>
        public RectTransform GetWormholeBackPoinRectTransform()
        {
            return m_mainCtrl.CurrentSolarSystemSelectedTargetUICtrl.m_buttonsTrans as RectTransform;
        }

        /// <summary>
        /// The first row of the target list, null while the list is empty.
        /// </summary>
        public RectTransform GetFirstTargetFromCurrTargetList()
        {
            SolarSystemTargetItemUIController itemCtrl = m_mainCtrl.CurrentSolarSystemTargetListUICtrl.GetFirstTargetItemUICtrl();
            return itemCtrl == null ? null : itemCtrl.transform as RectTransform;
        }

        /// <summary>
        /// Selects the target of the list's first row, as a tap on it would; onEnd gets false
        /// when the list is empty.
        /// </summary>
        public void ClickFirstTargetInCurrTargetList(Action<bool> onEnd)
        {
            SolarSystemTargetItemUIController itemCtrl = m_mainCtrl.CurrentSolarSystemTargetListUICtrl.GetFirstTargetItemUICtrl();
            if (itemCtrl == null || itemCtrl.CurrentItemUIInfo == null)
            {
                if (onEnd != null)
                {
                    onEnd(false);
                }
                return;
            }
            SelectTargetItem(itemCtrl.CurrentItemUIInfo);
            if (onEnd != null)
            {
                onEnd(true);
            }
        }

        /// <summary>
        /// Makes the row the selected one and tells the scene which object was picked.
        /// </summary>
        private void SelectTargetItem(TargetItemUIInfo uiInfo)
        {
            if (m_currentSelectTarget != null)
            {
                m_currentSelectTarget.IsSelected = false;
            }
            m_currentSelectTarget = uiInfo;
            uiInfo.IsSelected = true;
            UpdateTargetListRows();
            UpdateSelectedTargetUI();
            if (EventOnUISelectedTarget != null)
            {
                EventOnUISelectedTarget(uiInfo.SpaceObjType, uiInfo.GetObjectID());
            }
        }

        /// <summary>
        /// Shows a tab of the target list as if the player chose it, so automatic switches hold
        /// off for a while; onEnd gets the result of the screen's update.
        /// </summary>
        public void SetCurrTargetListTableState(TargetListTableState tableState, Action<bool> onEnd)
        {
            CurrentTargetListTabState = tableState;
            OnTargetListTabChangedByUserManualSetting();
            CurrentPipeLineCtx.m_needReinitTargetList = true;
            StartUpdatePipeLine(m_currIntent, true, false, true, onEnd);
        }

        public void SetCurrTargetListTableStateWithSortRule(TargetListTableState tableState, TargetListSortState sortState, Action<bool> onEnd)
        {
            m_currentTargetListSortState = sortState;
            SetCurrTargetListTableState(tableState, onEnd);
        }

        /// <summary>
        /// The activity button, as the user guide presses it: the action plan screen opens over
        /// the solar system, which is hidden meanwhile; onEnd gets whether it started.
        /// </summary>
        public void ClickActivityButton(Action<bool> onEnd)
        {
            FakePause();
            if (ActionPlanManagerUITask.StartActionPlanUITask(m_currIntent, ActionPlanTabType.Invalid, onEnd) == null)
            {
                Debug.LogError("SolarSystemUITask::ClickActivityButton Start ActionPlanManagerUITask Fail !");
            }
        }

        /// <summary>
        /// Shows the function menu over the solar system; onEnd gets the end of its show.
        /// </summary>
        public void SolarSystemUITaskOpenMenu(Action<bool> onEnd)
        {
            MenuPanelUITask.StartShowOrHideMenuPanel(onEnd, true);
        }

        /// <summary>
        /// Hides the function menu; onEnd gets the end of its hide.
        /// </summary>
        public void SolarSystemUITaskCloseMenu(Action<bool> onEnd)
        {
            MenuPanelUITask.StartShowOrHideMenuPanel(onEnd, false);
        }

        /// <summary>
        /// The tactical view button, as a tap on it: a second tap within the retry interval is
        /// ignored.
        /// </summary>
        public void ClickFunButtonTacticalViewButton()
        {
            if ((DateTime.Now - m_lastTacticalViewButtonClickTime).TotalSeconds < m_retryTacticalViewButtonClickInterval)
            {
                return;
            }
            m_lastTacticalViewButtonClickTime = DateTime.Now;
            if (EventOnFunButtonTacticalViewButtonClick != null)
            {
                EventOnFunButtonTacticalViewButtonClick();
            }
        }

        /// <summary>
        /// The star map button of the navigation notice: opens the starfield map on the current
        /// solar system with the route being flown, if any.
        /// </summary>
        public void NoticeUI_EventOnNavigationUIStarMapButtonClickImp()
        {
            FakePause();
            LogicBlockNavigationBase lbNavigation = PlayerCtx.GetLBNavigation();
            if (lbNavigation != null && lbNavigation.IsNavigationInProcess())
            {
                StarMapManagerUITask.StartStarMapForStarfieldUITask(m_currIntent, PlayerCtx.CurrSolarSystemId, lbNavigation.StartSolarSystemId, lbNavigation.EndSolarSystemId);
            }
            else
            {
                StarMapManagerUITask.StartStarMapForStarfieldUITask(m_currIntent, PlayerCtx.CurrSolarSystemId);
            }
            if (EventOnStarMapUITaskStart != null)
            {
                EventOnStarMapUITaskStart();
            }
            if (myx != null)
            {
                myx();
            }
        }

        /// <summary>
        /// Opens the star map of the current solar system over this screen; onEnd gets whether
        /// it could be opened.
        /// </summary>
        public void OnStarMapButtonClick(Action<bool> onEnd)
        {
            FakePause();
            StarMapManagerUITask.StartStarMapForSolarSystemUITask(StarMapManagerUITask.StarMapForSolarSystemMode_NormalMode, PlayerCtx.CurrSolarSystemId, m_currIntent, null, null, null, onEnd);
            if (EventOnStarMapUITaskStart != null)
            {
                EventOnStarMapUITaskStart();
            }
            if (myx != null)
            {
                myx();
            }
        }

        /// <summary>
        /// Whether the high-slot weapon at the index could fire at the current target now.
        /// </summary>
        public bool CheckIsWeaponAbleAttack(int highSlotIndex)
        {
            if (m_mainCtrl == null || SelfShip == null)
            {
                return false;
            }
            System.Collections.Generic.List<SolarSystemWeaponEquipItemUIController> highSlotUICtrlList = m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.HighSlotUICtrlList;
            if (highSlotIndex < 0 || highSlotIndex >= highSlotUICtrlList.Count)
            {
                return false;
            }
            WeaponEquipGroupItemUIInfo weaponInfo = highSlotUICtrlList[highSlotIndex].GetWeaponEquipInfo();
            if (weaponInfo == null || !weaponInfo.IsWeaponGroup())
            {
                return false;
            }
            int errCode;
            return SelfShip.GetLBFireControll().CheckForLaunchWeaponGroup(weaponInfo.GetWeaponGroup(), GetCurrWeaponEquipAttackTarget(weaponInfo.IsHostile()), out errCode);
        }

        /// <summary>
        /// The wormhole gate guide runs: the screen keeps it in mind until it ends.
        /// </summary>
        public void WormholeEnterGuideStart()
        {
            m_inWormholeEnterGuild = true;
        }

        public void WormholeEnterGuideEnd()
        {
            m_inWormholeEnterGuild = false;
        }

        /// <summary>
        /// Points the repeatable guide at the self ship's signal scan equipment; nothing happens
        /// when the ship carries none.
        /// </summary>
        public void StartSpaceScanRepeatableUserGuide()
        {
            if (m_mainCtrl == null)
            {
                return;
            }
            foreach (SolarSystemWeaponEquipItemUIController equipCtrl in m_mainCtrl.CurrentSolarSystemWeaponEquipUICtrl.EquipSlotUICtrlList)
            {
                WeaponEquipGroupItemUIInfo equipInfo = equipCtrl.GetWeaponEquipInfo();
                if (equipInfo == null || equipInfo.GetStaticWeaponEquipInfo() == null || equipInfo.GetStaticWeaponEquipInfo().IsGroupEmpty())
                {
                    continue;
                }
                SignalType signalType = PlayerCtx.GetLBSpaceSignal().MapEquipTypeToSignalType(equipInfo.GetStaticWeaponEquipInfo().GetEquipType());
                if (signalType == 0)
                {
                    continue;
                }
                m_isRepeatableUserGuide = true;
                RepeatableUserGuideUITask.StartRepeatableUserGuideUITask(GetLayerCamera(), equipCtrl.transform as RectTransform, res => StopRepeatableUserGuide());
                return;
            }
        }

        public uint GetSelfShipID()
        {
            return SelfShip == null ? 0u : SelfShip.ObjId;
        }

        /// <summary>
        /// The selected ship's object id, 0 when nothing or no ship is selected.
        /// </summary>
        public uint GetTargetShipID()
        {
            if (m_currentSelectTarget == null || m_currentSelectTarget.ShipInfo == null)
            {
                return 0u;
            }
            return m_currentSelectTarget.ShipInfo.ObjId;
        }

        /// <summary>
        /// A property of a ship in view as the client computes it, 0 for an unknown ship.
        /// </summary>
        public float GetPropertyValue(uint shipObjId, PropertiesId propertyId)
        {
            if (SelfShip == null)
            {
                return 0f;
            }
            ClientSpaceShip ship = SelfShip.GetSpaceCtx().GetSpaceTargetById(shipObjId) as ClientSpaceShip;
            return ship == null ? 0f : ship.GetLBPropertiesCalc().CalcPropertiesById(propertyId);
        }

        public string GetLogMsg(uint shipObjId, PropertiesId propertyId, float value)
        {
            return string.Format("Ship {0} property {1} (id={1:D}) value: {2}", shipObjId, propertyId, value);
        }
    }
}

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
    /// A call for rescue in the solar system star map's list: whose delegate mission is invaded,
    /// by whom and since when, and the fleet that still holds out (the captains, or their ships,
    /// by SetFleetInfoMode). Its buttons go to the rescue, switch the fleet view and open the
    /// invader's operations; the rescue is in contested space, so its loss warning is "Danger".
    /// </summary>
    public class RescueMenuItemUIController : LossWarningMenuItemUIControllerBase
    {
        public const string FleetInfoModeCaptain = "Captain";
        public const string FleetInfoModeShip = "Ship";

        [AutoBind("./TargetInfo/Info/NameText")]
        public Text m_sourcePlayerNameText;
        [AutoBind("./Detail/InvaderTitleText/InvaderNameText")]
        public Text m_invadePlayerNameText;
        [AutoBind("./Detail/InvaderTitleText/InvaderNameText")]
        public ButtonEx m_invadePlayerButton;
        [AutoBind("./Detail/StartTimeTitleText/StartTimeText")]
        public Text m_invadeStartTimeText;
        [AutoBind("./Detail/FleetInfo")]
        public CommonUIStateController m_fleetInfoStateCtrl;
        [AutoBind("./Detail/FleetInfo/CountText")]
        public Text m_fleetCountText;
        [AutoBind("./Detail/ButtonGroup/RescueButton")]
        public ButtonEx m_rescueButton;
        [AutoBind("./Detail/ButtonGroup/ChangeCaptainShowingButton")]
        public ButtonEx m_changeCaptainShowingButton;
        [AutoBind("./Detail/AllowIn/AllowInShipType")]
        public ButtonEx m_allowInShipTypeButton;

        private LBPVPInvadeRescue m_rescueInfo;
        private string m_fleetInfoMode = FleetInfoModeCaptain;

        public event Action<LBPVPInvadeRescue, Vector3> EventOnRescueSignalOperationButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            SetButtonClickListener(nameof(m_invadePlayerButton), OnInvadePlayerButtonClick);
        }

        public override void Clear()
        {
            ClearInvadePlayerClickEvent();
            base.Clear();
        }

        public void SetInvadeRescuePVPInfoToUI(LBPVPInvadeRescue rescueInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            m_rescueInfo = rescueInfo;
            SetInstanceId(rescueInfo.GetInstanceId());
            var sourcePlayer = rescueInfo.GetSourcePlayerInfo();
            var invadePlayer = rescueInfo.GetInvadePlayerInfo();
            m_sourcePlayerNameText.text = sourcePlayer == null ? string.Empty : sourcePlayer.m_playerName;
            m_invadePlayerNameText.text = invadePlayer == null ? string.Empty : invadePlayer.m_playerName;
            m_invadeStartTimeText.text = rescueInfo.GetInvadeStartTime().ToString("HH:mm:ss");
            if (m_lossWarningButtonUICtrl != null)
            {
                m_lossWarningButtonUICtrl.UpdateLossWarningButtonState(true);
            }
            UpdateFleetInfo();
        }

        public LBPVPInvadeRescue GetRescueInfo()
        {
            return m_rescueInfo;
        }

        /// <summary>
        /// Shows the invaded fleet as its captains ("Captain") or as their ships ("Ship").
        /// </summary>
        public void SetFleetInfoMode(string mode)
        {
            m_fleetInfoMode = mode;
            m_fleetInfoStateCtrl.SetToUIStateExtra(mode);
            UpdateFleetInfo();
        }

        public string GetFleetInfoMode()
        {
            return m_fleetInfoMode;
        }

        /// <summary>
        /// The fleet still fighting: the captains not yet destroyed, out of all of them.
        /// </summary>
        private void UpdateFleetInfo()
        {
            if (m_rescueInfo == null)
            {
                return;
            }
            var captainList = m_rescueInfo.GetCaptainList();
            var destroyedList = m_rescueInfo.GetDestroyCaptainList();
            int total = captainList == null ? 0 : captainList.Count;
            int destroyed = destroyedList == null ? 0 : destroyedList.Count;
            m_fleetCountText.text = string.Format("{0}/{1}", Math.Max(0, total - destroyed), total);
        }

        public void ClearInvadePlayerClickEvent()
        {
            EventOnRescueSignalOperationButtonClick = null;
        }

        public override MenuItemType GetMenuItemType()
        {
            return MenuItemType.Rescue;
        }

        public override string GetMenuItemName()
        {
            return m_sourcePlayerNameText.text;
        }

        private void OnInvadePlayerButtonClick(UIControllerBase ctrl)
        {
            if (EventOnRescueSignalOperationButtonClick != null)
            {
                EventOnRescueSignalOperationButtonClick(m_rescueInfo, m_invadePlayerButton.transform.position);
            }
        }
    }
}

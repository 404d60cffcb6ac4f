/*
 * Confirms guild fleet position changes, either retiring from positions or transferring one.
 * Retire toggles, bound by name, keep m_retirePositions as a set of codes: 0 commander, 1
 * navigator, 2 fire controller. UpdateTransferPositionPanel picks the initial transfer position
 * and layout from the member's current positions, and the transfer toggles can change it
 * afterwards. Callers read the choices through GetRetirePositions and GetTransferPosition, and
 * drive show and close through the process from CreateConfirmPanelUIProcess. The panel is forced
 * closed as soon as its fields are bound.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    using EllaLio.ProjectX.Runtime;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public sealed class GuildFleetConfirmPanelUIController : UIControllerBase
    {
        /// <summary>
        /// Used as a set. Each retire handler removes its code before re-adding it, so a code
        /// appears at most once.
        /// </summary>
        private List<uint> m_retirePositions = new List<uint>();
        /// <summary>
        /// Holds the enum default until UpdateTransferPositionPanel or a transfer toggle assigns
        /// it.
        /// </summary>
        private EllaLio.ConfigData.FleetPosition m_transferPosition;
        [AutoBind("./TransferPosition/ContentGroup/TitleText03", AutoBindAttribute.InitState.NotInit, false)]
        public Text TitleText03;
        [AutoBind("./TransferPosition/ContentGroup/TitleText01", AutoBindAttribute.InitState.NotInit, false)]
        public Text TransferOnePositionDescText;
        [AutoBind("./TransferPosition/ContentGroup/FireController", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx TransferFireControllerToggleEx;
        [AutoBind("./TransferPosition/ContentGroup/Navigator", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx TransferNavigatorToggleEx;
        [AutoBind("./TransferPosition/ContentGroup/Buttons/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx TransferPositionCancelButton;
        [AutoBind("./TransferPosition/ContentGroup/Buttons/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx TransferPositionConfirmButton;
        [AutoBind("./TransferPosition", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController TransferPositionCommonUIStateController;
        [AutoBind("./TransferPosition", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TransferPositionGameObject;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController GuildFleetConfirmPanelUIPrefabCommonUIStateController;

        public UIProcess CreateConfirmPanelUIProcess(bool isShow, bool immediateComplete = false, bool allowToRefreshSameState = false)
        {
            // A single effect runs in Parallel mode. isShow false selects "Close" and true selects
            // "Show".
            UIPlayingEffectInfo[] effectInfos = new UIPlayingEffectInfo[] { new UIPlayingEffectInfo(this.GuildFleetConfirmPanelUIPrefabCommonUIStateController, !isShow ? "Close" : "Show", immediateComplete, allowToRefreshSameState), };
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, effectInfos);
        }

        public void UpdateTransferPositionPanel(GuildFleetMemberInfo selfMember, bool isOffLine, string transferName)
        {
            bool isNavigator = selfMember.CheckFleetPosition(EllaLio.ConfigData.FleetPosition.FleetPosition_Navigator);
            bool isFireController = selfMember.CheckFleetPosition(EllaLio.ConfigData.FleetPosition.FleetPosition_FireController);
            // Navigator wins whenever held, otherwise fire controller is chosen. A member holding
            // neither position still gets FireController.
            this.m_transferPosition = !isNavigator ? EllaLio.ConfigData.FleetPosition.FleetPosition_FireController : EllaLio.ConfigData.FleetPosition.FleetPosition_Navigator;
            // Holding both positions shows the "TwoJob" layout with navigator preselected. This
            // matches the navigator value stored just above, whether or not the toggle's listener
            // fires.
            if (isFireController && isNavigator)
            {
                this.TransferPositionCommonUIStateController.SetToUIStateExtra("TwoJob", false, false, null);
                this.TransferNavigatorToggleEx.isOn = true;
                // In the two-position layout only an offline target gets a description. An online
                // target leaves the text empty.
                this.TitleText03.text = !isOffLine ? string.Empty : string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_TransferPositionToOffLinePlayerInGuildFleetDesc, new object[0]), transferName);
            }
            else
            {
                this.TransferPositionCommonUIStateController.SetToUIStateExtra("OneJob", false, false, null);
                // In the one-position layout the self position line and the transfer line are
                // joined with a newline. The transfer line uses the offline or normal text
                // depending on isOffLine.
                string positionDesc = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildFleetMemberPositionDescOnlyForSelf, new object[0]), GuildUIHelper.GetGuildFleetPositionName(this.m_transferPosition));
                string transferDesc = string.Format(StringFormatUtil.GetStringInStringTableWithId(!isOffLine ? StringTableId.StringTableId_TransferPositionToNormalPlayerInGuildFleetDesc : StringTableId.StringTableId_TransferPositionToOffLinePlayerInGuildFleetDesc, new object[0]), transferName);
                this.TransferOnePositionDescText.text = string.Format("{0}\n{1}", positionDesc, transferDesc);
            }
        }

        public List<uint> GetRetirePositions()
        {
            // Returns the live list itself, so later toggle changes show up in what the caller
            // already holds.
            return this.m_retirePositions;
        }

        public EllaLio.ConfigData.FleetPosition GetTransferPosition()
        {
            return this.m_transferPosition;
        }

        protected override void OnBindFiledsCompleted()
        {
            base.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Listeners are attached after the base binding completes, and the toggles are looked
            // up by these name strings. The three Retire names have no matching field in this
            // class.
            base.SetToggleValueChangedListener("RetireCommanderToggleEx", (value, isOn) => this.OnRetireCommanderValueChanged(value, isOn));
            base.SetToggleValueChangedListener("RetireNavigatorToggleEx", (value, isOn) => this.OnRetireNavigatorValueChanged(value, isOn));
            base.SetToggleValueChangedListener("RetireFireControllerToggleEx", (value, isOn) => this.OnRetireFireControllerValueChanged(value, isOn));
            base.SetToggleValueChangedListener("TransferNavigatorToggleEx", (value, isOn) => this.OnTransferNavigatorValueChanged(value, isOn));
            base.SetToggleValueChangedListener("TransferFireControllerToggleEx", (value, isOn) => this.OnTransferFireControllerValueChanged(value, isOn));
            // Closing with immediate completion leaves the panel hidden from the start without
            // playing a close transition.
            this.GuildFleetConfirmPanelUIPrefabCommonUIStateController.SetToUIStateExtra("Close", true, true, null);
        }

        private void OnRetireCommanderValueChanged(UIControllerBase ctrl, bool isOn)
        {
            // Remove-then-add keeps at most one entry per code. Turning the toggle on twice leaves
            // [0], not [0, 0], and turning it off leaves no 0.
            this.m_retirePositions.Remove(0);
            if (isOn)
            {
                this.m_retirePositions.Add(0);
            }
        }

        private void OnRetireFireControllerValueChanged(UIControllerBase ctrl, bool isOn)
        {
            this.m_retirePositions.Remove(2);
            if (isOn)
            {
                this.m_retirePositions.Add(2);
            }
        }

        private void OnRetireNavigatorValueChanged(UIControllerBase ctrl, bool isOn)
        {
            this.m_retirePositions.Remove(1);
            if (isOn)
            {
                this.m_retirePositions.Add(1);
            }
        }

        private void OnTransferFireControllerValueChanged(UIControllerBase ctrl, bool isOn)
        {
            // Only a toggle turning on changes the stored position. Turning one off is ignored, so
            // the last toggle switched on decides.
            if (isOn)
            {
                this.m_transferPosition = EllaLio.ConfigData.FleetPosition.FleetPosition_FireController;
            }
        }

        private void OnTransferNavigatorValueChanged(UIControllerBase ctrl, bool isOn)
        {
            if (isOn)
            {
                this.m_transferPosition = EllaLio.ConfigData.FleetPosition.FleetPosition_Navigator;
            }
        }
    }
}

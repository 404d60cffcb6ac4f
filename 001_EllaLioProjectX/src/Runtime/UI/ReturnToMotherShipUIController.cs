/*
 * Binds the return-to-mothership dialog's text fields, buttons and state controllers, fills in the
 * destination name and jump distance, and builds the show or hide effect process that the owning
 * task plays. A cancel click is re-raised as EventOnCancelButtonClick, whose subscribers are
 * dropped in Clear.
 */
using System;
using UnityEngine.UI;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using static EllaLio.ZendaNex.Runtime.UI.UIProcess;
using UIProcessFactory = EllaLio.ZendaNex.Runtime.UI.UIProcessFactory;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ReturnToMotherShipUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        private CommonUIStateController m_mainCtrl;


        [AutoBind("./Detail/InfoGroup/TargetSpaceStationNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_targetSpaceStationNameText;

        [AutoBind("./Detail/InfoGroup/JumpDistanceText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_jumpDistanceText;

        [AutoBind("./Detail/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_cancelButton;

        [AutoBind("./Detail/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_confirmButton;

        [AutoBind("./Detail", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;

        protected override void OnBindFiledsCompleted()
        {
            SetButtonClickListener("m_cancelButton", OnCancelButtonClick);
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        public override void Clear()
        {
            // Drops all subscribers so a later use of this controller does not call handlers from
            // an earlier one.
            EventOnCancelButtonClick = null;
            base.Clear();
        }

        public void SetDestSpaceStationInfoToUI(string spaceStationName, int jumpCount, bool enterBase)
        {
            m_targetSpaceStationNameText.text = spaceStationName;
            // A jump count of -1 shows the localized unable-to-calculate text instead of a number;
            // any other value, including 0, is shown as digits.
            m_jumpDistanceText.text = jumpCount == -1
                ? StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_UnableToCalcDistance)
                : jumpCount.ToString();
            // enterBase picks between the two detail states "EneterBase" and "EnterStation".
            m_stateCtrl.SetToUIStateExtra(enterBase ? "EneterBase" : "EnterStation", false, true);
        }

        public CommonUIStateEffectProcess CreateUIShowOrHideProcess(bool isShow)
        {
            // Show plays the "Show" state on the root controller and hide plays "Close", wrapped
            // as a parallel-mode process.
            UIPlayingEffectInfo effectInfo = new UIPlayingEffectInfo(m_mainCtrl, isShow? "Show" : "Close", false, false);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, effectInfo);
        }
        #region UI事件
        private void OnCancelButtonClick(UIControllerBase ctrl)
        {
            if (EventOnCancelButtonClick != null)
            {
                EventOnCancelButtonClick();
            }
        }
        public event Action EventOnCancelButtonClick;
        #endregion
    }
}

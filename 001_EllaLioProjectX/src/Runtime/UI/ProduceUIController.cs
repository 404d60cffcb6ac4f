/*
 * Binds the production screen's frame by path, turns its button clicks into parameterless events
 * for the production task to handle, and switches the frame, money bar and confirm panels through
 * state controllers. The queue, material cost, state, helper captain and background panels are not
 * bound here; the task assigns them after binding, and the two rect getters only forward to them.
 * The no-tip toggle keeps no state of its own: a click raises an event, and the check image
 * changes only when the subscriber calls SetNoTipCheckState. Clear drops every subscriber before
 * the base clears.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The production screen's frame, shared by the player's and the guild's production: it holds
    /// the queue, material cost, state, helper captain and background panels that the task hands
    /// it, the money bar, and the two confirm panels (producing without a helper captain,
    /// producing with a bound blueprint).
    /// </summary>
    public class ProduceUIController : UIControllerBase
    {
        /// <summary>
        /// The root state controller; InitPanelState moves it to "Show" or "Close".
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_commonUIStateCtrl;

        [AutoBind("./Margin/TitleText/HelpIconButton", AutoBindAttribute.InitState.NotInit, false)]
        public SystemDescriptionController m_systemDescriptionCtrl;

        [AutoBind("./Margin/BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BackButton;
        [AutoBind("./Margin/WatchButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx WatchButton;

        // The money bar shows either the player's bind money or the guild's trade money.
        [AutoBind("./Margin/MoneyGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController MoneyGroupStateCtrl;
        /// <summary>
        /// UpdateCurrencyInfo writes only one of these two texts per call, so the other keeps
        /// whatever it last showed.
        /// </summary>
        [AutoBind("./Margin/MoneyGroup/BindMoney/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BindMoneyText;
        [AutoBind("./Margin/MoneyGroup/BindMoney/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BindMoneyAddButton;
        [AutoBind("./Margin/MoneyGroup/GuildTradeMoney/ValueText", AutoBindAttribute.InitState.NotInit, false)]
        public Text GuildTradeMoneyText;
        [AutoBind("./Margin/MoneyGroup/GuildTradeMoney/AddButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx GuildTradeMoneyAddButton;

        /// <summary>
        /// Its Cancel and Confirm buttons raise EventOnCancelButtonClick and
        /// EventOnConfirmButtonClick; the panel opens and closes through
        /// ShowOrHideNoCaptainProduceConfirmPanel.
        /// </summary>
        [AutoBind("./NoCaptainProduceConfirmPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController NoCaptainProduceConfirmPanelStateCtrl;
        [AutoBind("./NoCaptainProduceConfirmPanel/ButtonGroup/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CancelButton;
        [AutoBind("./NoCaptainProduceConfirmPanel/ButtonGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ConfirmButton;

        [AutoBind("./BindItemProduceConfirmPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController BindItemProduceConfirmPanelStateCtrl;
        [AutoBind("./BindItemProduceConfirmPanel/ButtonGroup/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BindItemProduceCancelButton;
        [AutoBind("./BindItemProduceConfirmPanel/ButtonGroup/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BindItemProduceConfirmButton;
        /// <summary>
        /// The toggle is a plain button; its checked look is the CheckImage below, set only from
        /// outside.
        /// </summary>
        [AutoBind("./BindItemProduceConfirmPanel/NoTipToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BindItemProduceNoTipButton;
        [AutoBind("./BindItemProduceConfirmPanel/NoTipToggle/CheckImage", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject BindItemProduceNoTipCheckImage;

        // The panels the task takes from its controller array and hands over after binding.
        [HideInInspector]
        public ProduceQueueUIController ProduceQueueCtrl;
        [HideInInspector]
        public ProduceMaterialCostInfoUIController ProduceMaterialCostCtrl;
        [HideInInspector]
        public ProduceStateInfoUIController ProduceStateCtrl;
        [HideInInspector]
        public ProduceSupCaptionUIController ProduceSupCaptainCtrl;
        [HideInInspector]
        public ProduceBGUIController ProduceBGUICtrl;

        /// <summary>
        /// Each event is raised by one button wired in OnBindFiledsCompleted and set to null in
        /// Clear.
        /// </summary>
        public event Action EventOnBackButtonClick;
        public event Action EventOnWatchButtonClick;
        public event Action EventOnCancelButtonClick;
        public event Action EventOnConfirmButtonClick;
        public event Action EventOnBindItemProduceCancelButtonClick;
        public event Action EventOnBindItemProduceConfirmButtonClick;
        public event Action EventOnBindItemProduceNoTipButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            // The flag is set before the base call runs, so it is already on during the base's
            // completion step.
            base.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Listeners are looked up by field name, and nameof keeps the key in step with a
            // renamed field; each lambda ignores the clicked controller and goes through Raise, so
            // a click with no subscriber does nothing.
            SetButtonClickListener(nameof(BackButton), ctrl => Raise(EventOnBackButtonClick));
            SetButtonClickListener(nameof(WatchButton), ctrl => Raise(EventOnWatchButtonClick));
            SetButtonClickListener(nameof(CancelButton), ctrl => Raise(EventOnCancelButtonClick));
            SetButtonClickListener(nameof(ConfirmButton), ctrl => Raise(EventOnConfirmButtonClick));
            SetButtonClickListener(nameof(BindItemProduceCancelButton), ctrl => Raise(EventOnBindItemProduceCancelButtonClick));
            SetButtonClickListener(nameof(BindItemProduceConfirmButton), ctrl => Raise(EventOnBindItemProduceConfirmButtonClick));
            SetButtonClickListener(nameof(BindItemProduceNoTipButton), ctrl => Raise(EventOnBindItemProduceNoTipButtonClick));
        }

        public override void Clear()
        {
            // Nulling the events unhooks whoever subscribed, so a cleared screen calls back into
            // no task.
            EventOnBackButtonClick = null;
            EventOnWatchButtonClick = null;
            EventOnCancelButtonClick = null;
            EventOnConfirmButtonClick = null;
            EventOnBindItemProduceCancelButtonClick = null;
            EventOnBindItemProduceConfirmButtonClick = null;
            EventOnBindItemProduceNoTipButtonClick = null;
            base.Clear();
        }

        /// <summary>
        /// Puts the screen in its first state at once: shown or closed, both confirm panels
        /// closed.
        /// </summary>
        public void InitPanelState(bool isShow)
        {
            // Passing "Show" or "Close" for the root while forcing both confirm panels to "Close"
            // lets a reused screen start without a confirm panel left open.
            m_commonUIStateCtrl.SetToUIStateExtra(isShow ? "Show" : "Close", true, false, null);
            NoCaptainProduceConfirmPanelStateCtrl.SetToUIStateExtra("Close", true, false, null);
            BindItemProduceConfirmPanelStateCtrl.SetToUIStateExtra("Close", true, false, null);
        }

        public void ShowOrHideNoCaptainProduceConfirmPanel(bool isShow)
        {
            // The no-captain panel is switched here directly, unlike the bind-item panel, whose
            // change is only handed back to the caller.
            NoCaptainProduceConfirmPanelStateCtrl.SetToUIStateExtra(isShow ? "Show" : "Close", false, false, null);
        }

        public UIPlayingEffectInfo GetBindItemProduceConfirmPanelShowOrHideProcess(bool isShow)
        {
            // Nothing plays here; the caller must run the returned info, for example inside a UI
            // process, for the panel to move.
            return new UIPlayingEffectInfo(BindItemProduceConfirmPanelStateCtrl, isShow ? "Show" : "Close", false, false);
        }

        public void SetNoTipCheckState(bool isChecked)
        {
            // Shows or hides the check mark only; the caller decides the toggle's value.
            BindItemProduceNoTipCheckImage.SetActive(isChecked);
        }

        /// <summary>
        /// The player's production pays in bind money, the guild's in the guild's trade money.
        /// </summary>
        public void UpdateCurrencyInfo(ulong money, bool isGuildProduce)
        {
            // The "Guild" or "Self" state picks which money row is visible, and only that row's
            // text is set below.
            MoneyGroupStateCtrl.SetToUIStateExtra(isGuildProduce ? "Guild" : "Self", true, true, null);
            // The count is shortened with the abbreviation format before display, for both money
            // kinds.
            string moneyStr = StringFormatUtil.ConvertCountToUnitString(money, DigitFormatUtil.DigitFormatType.Abbreviation);
            if (isGuildProduce)
            {
                GuildTradeMoneyText.text = moneyStr;
            }
            else
            {
                BindMoneyText.text = moneyStr;
            }
        }

        public RectTransform GetAddBlueprintRect()
        {
            // Forwards to the panel the task assigned; called before that assignment, this throws
            // a NullReferenceException.
            return ProduceMaterialCostCtrl.GetAddBlueprintRect();
        }

        public RectTransform GetFirstEmptyProduceLineRect()
        {
            // Same as above for the queue panel, which finds the first empty production line.
            return ProduceQueueCtrl.GetFirstEmptyProduceLineRect();
        }

        private static void Raise(Action action)
        {
            // A null delegate means no subscriber, so the click is dropped.
            if (action != null)
            {
                action();
            }
        }
    }
}

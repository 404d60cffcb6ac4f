/*
 * A chat panel view that binds its child widgets by path and turns pointer, click and toggle input
 * into C# events for an outside listener to handle. It also exposes setters that the listener
 * calls back into: input text, the auto-play toggle, the new-message tip, and the voice-recording
 * overlay states. Hold and release on the sound button arrive through EventTriggerListener
 * components attached during binding, while clicks and the toggle go through the base class's
 * listener registration. Update runs every frame and enables the send button only while the input
 * field holds text.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using System;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using UnityEngine;
    using UnityEngine.UI;

    public class ChatUIController : UIControllerBase
    {
        /// <summary>
        /// These names match the state strings that the state-controller calls below pass as
        /// literals.
        /// </summary>
        private const string Show = "Show";
        private const string Close = "Close";
        private const string Speak = "Speak";
        private const string Cancel = "Cancel";

        /// <summary>
        /// Each event stays null until something subscribes, and every forwarding handler checks
        /// for null first, so input with no subscriber is silently dropped.
        /// </summary>
        public event Action EventOnSendButtonClick;

        public event Action EventOnSoundButtonMoveUp;

        public event Action EventOnMoveOutButtonClick;

        public event Action EventOnSoundButtonDown;

        public event Action EventOnSoundButtonUp;

        public event Action<bool> EventOnAutoPlayToggleChange;

        public event Action EventOnBGButtonClick;

        public event Action EventOnNewMsgTipPanelClick;

        public event Action<string> EventOnInputEndEdit;

        /// <summary>
        /// OnBindFiledsCompleted overwrites this field with the listener found on SoundButton, so a
        /// value assigned earlier does not survive binding.
        /// </summary>
        public EventTriggerListener SoundTrigger;

        /// <summary>
        /// Only its onEnter callback is used: pointer entry into the cancel area image raises
        /// EventOnSoundButtonMoveUp.
        /// </summary>
        private EventTriggerListener CancelAreaTrigger;

        /// <summary>
        /// AutoBind paths are relative to this object, and "." binds the root itself, as
        /// showUIStateCtrl does.
        /// </summary>
        [AutoBind("./NewMassagePanel", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx NewMsgTipPanel;
        [AutoBind("./InPutPanel/SoundButton/CancelArea", AutoBindAttribute.InitState.NotInit, false)]
        public Image CancelArea;
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController showUIStateCtrl;
        [AutoBind("./SendSpeekMessageState", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController recordStateCtrl;
        [AutoBind("./SendSpeekMessageState/StateGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController recordCancelUIStateCtrl;
        [AutoBind("./ButtonImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BGButton;
        [AutoBind("./InPutPanel/SendButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SendButton;
        [AutoBind("./InPutPanel/SoundButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SoundButton;
        [AutoBind("./InPutPanel/InputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField InputFld;
        [AutoBind("./InPutPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject InputFldRoot;
        [AutoBind("./AutoPlay/ChoosenToggle", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject AutoPlay;
        /// <summary>
        /// This binds the same child as AutoPlay: the GameObject is used to show or hide it, and
        /// the ToggleEx to read or write its value.
        /// </summary>
        [AutoBind("./AutoPlay/ChoosenToggle", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx AutoPlayToggle;
        [AutoBind("./AutoPlay/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text AutoPlayText;
        [AutoBind("./InPutPanel/InputField/Placeholder", AutoBindAttribute.InitState.NotInit, false)]
        public Text InputTipText;
        [AutoBind("./ItemSimpleInfoDummy", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform ItemsimpleInfoDummy;
        protected override void OnBindFiledsCompleted()
        {
            // This is set before the base call so it is already false while the base method runs.
            base.AutoInitLocalizedString = false;
            base.OnBindFiledsCompleted();
            // A listener is attached at runtime because ButtonEx click handling has no separate
            // press and release callbacks, which the recording flow needs.
            this.SoundButton.gameObject.AddComponent<EventTriggerListener>();
            this.SoundTrigger = this.SoundButton.GetComponent<EventTriggerListener>();
            this.SoundTrigger.onDown += new EventTriggerListener.VoidDelegate(this.OnSoundButtonDown);
            this.SoundTrigger.onUp += new EventTriggerListener.VoidDelegate(this.OnSoundButtonUp);
            this.CancelArea.gameObject.AddComponent<EventTriggerListener>();
            this.CancelAreaTrigger = this.CancelArea.gameObject.GetComponent<EventTriggerListener>();
            this.CancelAreaTrigger.onEnter += new EventTriggerListener.VoidDelegate(this.OnSoundButtonMoveUp);
            // The listeners are looked up by field-name strings, so renaming a bound field means
            // updating the matching string here.
            base.SetToggleValueChangedListener("AutoPlayToggle", new Action<UIControllerBase, bool>(this.OnAutoPlayToggleChange));
            base.SetButtonClickListener("SendButton", new Action<UIControllerBase>(this.OnSendButtonClick));
            base.SetButtonClickListener("BGButton", new Action<UIControllerBase>(this.OnBackGroupButtonClick));
            base.SetButtonClickListener("MoveOutButton", new Action<UIControllerBase>(this.OnMoveOutButtonClick));
            base.SetButtonClickListener("NewMsgTipPanel", new Action<UIControllerBase>(this.OnNewMsgTipPanelClick));
            GraphicSettingHelper.MarginAdjustHorizontal(base.transform as RectTransform);
        }

        /// <summary>
        /// Text is polled each frame rather than tracked through change events. An empty field
        /// disables the send button and any text, even a single space, enables it. The checks skip
        /// writes when the state already matches.
        /// </summary>
        private void Update()
        {
            if (string.IsNullOrEmpty(this.InputFld.text) == true)
            {
                if (this.SendButton.enabled == true)
                {
                    this.SendButton.enabled = false;
                }
            }
            else
            {
                if (this.SendButton.enabled == false)
                {
                    this.SendButton.enabled = true;
                }
            }
        }

        /// <summary>
        /// Builds but does not run the effect: true selects "Show" and false selects "Close" on the
        /// root state controller. The list holds a single effect, so parallel mode runs just that
        /// one.
        /// </summary>
        public CommonUIStateEffectProcess GetMainUIProcess(bool isShow)
        {
            UIPlayingEffectInfo info = new UIPlayingEffectInfo(this.showUIStateCtrl, !isShow ? "Close" : "Show", false, true);
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[] { info });
        }

        /// <summary>
        /// The toggle and its label are switched together so neither is left showing without the
        /// other.
        /// </summary>
        public void EnableAutoPlayToggleAndText(bool isActive)
        {
            this.AutoPlay.SetActive(isActive);
            this.AutoPlayText.gameObject.SetActive(isActive);
        }

        public void SetAutoPlayToggleState(bool isOn)
        {
            this.AutoPlayToggle.isOn = isOn;
        }

        public bool GetAutoPlayToggleState()
        {
            return this.AutoPlayToggle.isOn;
        }

        /// <summary>
        /// Only typing and the sound button are affected; the send button stays under the per-frame
        /// rule in Update.
        /// </summary>
        public void EnableChatInput(bool enable)
        {
            this.InputFld.interactable = enable;
            this.SoundButton.interactable = enable;
        }

        /// <summary>
        /// This hides the whole input panel, including the send and sound buttons.
        /// </summary>
        public void ShowOrHideChatInput(bool isShow)
        {
            this.InputFldRoot.SetActive(isShow);
        }

        public string GetTextString()
        {
            return this.InputFld.text;
        }

        public void ClearTextString()
        {
            // Clearing the text leads Update to disable the send button on the next frame.
            this.InputFld.text = string.Empty;
        }

        public void SetInputFiledText(string inputContent)
        {
            this.InputFld.text = inputContent;
        }

        public void SetInputTipText(string tipStr)
        {
            this.InputTipText.text = tipStr;
        }

        public void SetCancelAreaState(bool active)
        {
            this.CancelArea.gameObject.SetActive(active);
        }

        /// <summary>
        /// Shows the recording overlay and resets its inner group to the speaking state, so a
        /// cancel tip left from a previous recording is replaced.
        /// </summary>
        public void PlaySoundRecordAnimation()
        {
            this.recordStateCtrl.SetToUIStateExtra("Show", false, true, null);
            this.recordCancelUIStateCtrl.SetToUIStateExtra("Speak", false, true, null);
        }

        public void StopSoundRecordAnimation()
        {
            // Only the outer overlay is closed; the inner group keeps whichever of Speak or Cancel
            // it last had until the next PlaySoundRecordAnimation call.
            this.recordStateCtrl.SetToUIStateExtra("Close", false, true, null);
        }

        /// <summary>
        /// This switches the inner group while the overlay stays open, typically after
        /// EventOnSoundButtonMoveUp.
        /// </summary>
        public void ShowCancelSoundRecordTip()
        {
            this.recordCancelUIStateCtrl.SetToUIStateExtra("Cancel", false, true, null);
        }

        public void SetNewMsgTip(bool active)
        {
            this.NewMsgTipPanel.gameObject.SetActive(active);
        }

        public bool GetNewMsgTipActiveState()
        {
            // activeInHierarchy is false whenever any parent is inactive, so this can report false
            // even after SetNewMsgTip(true).
            return this.NewMsgTipPanel.gameObject.activeInHierarchy;
        }

        public bool GetInputFieldSelectState()
        {
            // This reports keyboard focus, not whether the field contains text.
            return this.InputFld.isFocused;
        }

        private void OnNewMsgTipPanelClick(UIControllerBase uCtrl)
        {
            if (this.EventOnNewMsgTipPanelClick != null)
            {
                this.EventOnNewMsgTipPanelClick();
            }
        }

        private void OnMoveOutButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnMoveOutButtonClick != null)
            {
                this.EventOnMoveOutButtonClick();
            }
        }

        /// <summary>
        /// The new toggle value is passed through unchanged, so subscribers receive the state after
        /// the change.
        /// </summary>
        private void OnAutoPlayToggleChange(UIControllerBase uCtrl, bool currValue)
        {
            if (this.EventOnAutoPlayToggleChange != null)
            {
                this.EventOnAutoPlayToggleChange(currValue);
            }
        }

        /// <summary>
        /// The pressed GameObject is ignored, and subscribers only learn that a press began.
        /// </summary>
        private void OnSoundButtonDown(GameObject go)
        {
            if (this.EventOnSoundButtonDown != null)
            {
                this.EventOnSoundButtonDown();
            }
        }

        /// <summary>
        /// The release is forwarded whether or not the pointer entered the cancel area, so a
        /// subscriber has to combine it with EventOnSoundButtonMoveUp to tell a send from a cancel.
        /// </summary>
        private void OnSoundButtonUp(GameObject go)
        {
            if (this.EventOnSoundButtonUp != null)
            {
                this.EventOnSoundButtonUp();
            }
        }

        private void OnSoundButtonMoveUp(GameObject go)
        {
            if (this.EventOnSoundButtonMoveUp != null)
            {
                this.EventOnSoundButtonMoveUp();
            }
        }

        private void OnSendButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnSendButtonClick != null)
            {
                this.EventOnSendButtonClick();
            }
        }

        private void OnBackGroupButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnBGButtonClick != null)
            {
                this.EventOnBGButtonClick();
            }
        }

        /// <summary>
        /// The final input string is forwarded as is, including an empty string.
        /// </summary>
        private void OnInputEndEdit(string input)
        {
            if (this.EventOnInputEndEdit != null)
            {
                this.EventOnInputEndEdit(input);
            }
        }
    }
}

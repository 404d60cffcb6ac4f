/*
 * Drives a gift-code entry dialog: the confirm button raises EventOnUseGiftCodeClick with the
 * typed code, and the cancel button hides the dialog through Show(false). The owner answers a
 * submission by calling UpdateView, passing a warning to show it under the input or an empty value
 * to clear the field. Visual changes go through two state controllers, one on the input field and
 * one on the root, each switched by state name.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ProjectX.Common;
using System;
using UnityEngine.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class GiftCodeUIController : UIControllerBase
    {
        public event Action<string> EventOnUseGiftCodeClick;

        public event Action EventOnCanelBtnClick;

        [AutoBind("./InputField", AutoBindAttribute.InitState.NotInit, false)]
        public InputField m_codeInputField;

        [AutoBind("./InputField/WarningText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_warningText;

        [AutoBind("./Buttons/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_confirmBtn;

        [AutoBind("./Buttons/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_cancelBtn;

        [AutoBind("./InputField", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_inputFieldState;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_rootState;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // Listeners are keyed by the field name as a string, so renaming a button field also
            // means changing its literal here.
            SetButtonClickListener("m_confirmBtn", OnConfirmBtnClick);
            SetButtonClickListener("m_cancelBtn", OnCancelBtnClick);
        }

        public void UpdateView(string warning)
        {
            // Null or empty means the code was accepted, so the input goes back to Normal and the
            // typed code is erased; any other text selects the Hint01 state and fills the warning
            // label.
            if (string.IsNullOrEmpty(warning))
            {
                m_inputFieldState.SetToUIStateExtra("Normal", false, true, null);
                m_codeInputField.text = string.Empty;
            }
            else
            {
                m_inputFieldState.SetToUIStateExtra("Hint01", false, true, null);
                m_warningText.text = warning;
            }
        }

        public void Show(bool show)
        {
            // Every show or close resets the input first, so a reopened dialog never keeps an old
            // code or warning.
            m_inputFieldState.SetToUIStateExtra("Normal", false, true, null);
            m_codeInputField.text = string.Empty;

            string rootStateName = show != false ? "Show" : "Close";
            m_rootState.SetToUIStateExtra(rootStateName, false, true, null);
        }

        private void OnConfirmBtnClick(UIControllerBase ctrl)
        {
            if (EventOnUseGiftCodeClick != null)
            {
                EventOnUseGiftCodeClick(m_codeInputField.text);
            }
        }

        public void OnCancelBtnClick(UIControllerBase ctrl)
        {
            Show(false);
        }
    }
}

// Stand-in for the Unity engine: InputField, editable text. Setting text (as typing does) filters it
// through onValidateInput and characterLimit, shows it in textComponent and invokes onValueChanged;
// ending the edit invokes onEndEdit.
using System;
using System.Text;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Text filtering and events follow the engine, but ActivateInputField sets isFocused at once,
    /// with no caret, selection or on-screen keyboard, where the engine activates the field on its
    /// next update.
    /// </summary>
    public class InputField : Selectable
    {
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        string m_Text = string.Empty;
        int m_CharacterLimit;

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnValidateInput onValidateInput { get; set; }
        public Text textComponent { get; set; }
        public Graphic placeholder { get; set; }
        public TouchScreenKeyboardType keyboardType { get; set; }
        [field: NonSerialized] public bool isFocused { get; private set; }

        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set
            {
                m_CharacterLimit = Math.Max(0, value);
                if (m_CharacterLimit > 0 && m_Text.Length > m_CharacterLimit) SetText(m_Text.Substring(0, m_CharacterLimit), true);
            }
        }

        public string text { get { return m_Text; } set { SetText(value, true); } }

        void SetText(string value, bool sendCallback)
        {
            value = value ?? "";
            if (onValidateInput != null)
            {
                var sb = new StringBuilder();
                foreach (char c in value)
                {
                    char accepted = onValidateInput(sb.ToString(), sb.Length, c);
                    if (accepted != 0) sb.Append(accepted);
                }
                value = sb.ToString();
            }
            if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
            if (m_Text == value) return;
            m_Text = value;
            if (textComponent != null) textComponent.text = value;
            if (placeholder != null) placeholder.enabled = string.IsNullOrEmpty(value);
            if (sendCallback) onValueChanged.Invoke(m_Text);
        }

        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable()) return;
            isFocused = true;
        }

        public void DeactivateInputField()
        {
            if (!isFocused) return;
            isFocused = false;
            onEndEdit.Invoke(m_Text);
        }

        protected override void OnDisable()
        {
            DeactivateInputField();
            base.OnDisable();
        }
    }
}

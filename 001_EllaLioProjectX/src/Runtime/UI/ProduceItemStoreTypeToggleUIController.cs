/*
 * Controls a single item type toggle under a category. It keeps a type id and a name label, and
 * switches between a normal state and a "NoBlueprint" state that also locks interaction. When the
 * user turns the toggle on, it reports its type id to one handler. Changes made through
 * SetToggleState are kept from reaching that handler.
 */
using System;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Runtime;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ProduceItemStoreTypeToggleUIController : UIControllerBase
    {
        /// <summary>
        /// Only one handler is kept, and RegTypeToggleEvent replaces it. The handler receives
        /// m_type, not the toggle.
        /// </summary>
        public event Action<int> EventOnSkillTypeToggleValueChanged;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx TypeToggle;
        [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NameText;

        /// <summary>
        /// Bound to the same object as TypeToggle.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController UIStateCtrl;

        public int m_type;

        private const string NormalMode = "Normal";
        private const string NoMode = "NoBlueprint";

        /// <summary>
        /// Is false only while SetToggleState is changing isOn.
        /// </summary>
        private bool m_isTriggerEvent = true;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            SetToggleValueChangedListener("TypeToggle", OnTypeToggleValueChanged);
        }

        public void SetToNormalMode()
        {
            UIStateCtrl.SetToUIStateExtra(NormalMode, false, true, null);
            TypeToggle.interactable = true;
        }

        public void SetToNoBlueprintMode()
        {
            UIStateCtrl.SetToUIStateExtra(NoMode, false, true, null);
            // Making the toggle non-interactable keeps the user from selecting a type in the
            // "NoBlueprint" state.
            TypeToggle.interactable = false;
        }

        public void SetType(int type)
        {
            m_type = type;
        }

        public void SetTypeNameText(string skillName)
        {
            NameText.text = skillName;
        }

        public void RegTypeToggleEvent(Action<int> onSkillToggleSelected)
        {
            EventOnSkillTypeToggleValueChanged = onSkillToggleSelected;
        }

        public void SetToggleState(bool isSelect)
        {
            // The flag is lowered so the value change raised by writing isOn does not reach the
            // handler. isOn is only written when it differs from isSelect.
            m_isTriggerEvent = false;
            if (TypeToggle.isOn != isSelect)
            {
                TypeToggle.isOn = isSelect;
            }

            m_isTriggerEvent = true;
        }

        public void OnTypeToggleValueChanged(UIControllerBase uiCtrl, bool isSelected)
        {
            // Only user changes that turn the toggle on are reported. Turning it off is ignored.
            if (m_isTriggerEvent && isSelected && EventOnSkillTypeToggleValueChanged != null)
            {
                EventOnSkillTypeToggleValueChanged(m_type);
            }
        }
    }
}

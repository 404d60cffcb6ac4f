/*
 * Runs one skill type tab: it holds an integer skill type, a name label and a red point, and when
 * its toggle turns on it reports that type to a single registered handler. The listener is
 * attached once binding completes.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.Utils;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterSkillTypeToggleUIController : UIControllerBase
    {
        [AutoBind("", AutoBindAttribute.InitState.NotInit)]
        public ToggleEx SkillTypeToggle;

        [AutoBind("./SkillNameText", AutoBindAttribute.InitState.NotInit)]
        public Text SkillNameText;

        [AutoBind("./RedPoint", AutoBindAttribute.InitState.NotInit)]
        public GameObject RedPoint;

        /// <summary>
        /// Defaults to 0 until SetSkillType runs; this is the value a selection reports.
        /// </summary>
        public int m_skillType;

        public event Action<int> EventOnSkillTypeToggleValueChanged;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            SetToggleValueChangedListener("SkillTypeToggle", OnSkillTypeToggleValueChanged);
        }

        public void SetSkillType(int skillType)
        {
            m_skillType = skillType;
        }

        public void SetSkillTypeNameText(string skillName)
        {
            SkillNameText.text = skillName;
        }

        public void RegSkillTypeToggleEvent(Action<int> onSkillToggleSelected)
        {
            // Assigns rather than adds, so a new handler replaces the previous one.
            EventOnSkillTypeToggleValueChanged = onSkillToggleSelected;
        }

        /// <summary>
        /// Only ever turns the toggle on; this controller has no method that turns it off.
        /// </summary>
        public void SetToggleIsOn()
        {
            SkillTypeToggle.isOn = true;
        }

        public void ShowRedPoint(bool show)
        {
            UnityUtil.SetGameObjectActive(RedPoint, show);
        }

        public void OnSkillTypeToggleValueChanged(UIControllerBase uiCtrl, bool isSelected)
        {
            // Only a change to on is reported; turning off is ignored, so the handler hears about
            // a type only when it becomes selected.
            if (isSelected)
            {
                if (EventOnSkillTypeToggleValueChanged != null)
                {
                    EventOnSkillTypeToggleValueChanged(m_skillType);
                }
            }
        }
    }
}

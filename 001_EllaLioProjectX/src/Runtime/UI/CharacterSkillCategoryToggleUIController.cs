/*
 * Drives one collapsible category entry in the character skill list: a toggle with a title, a
 * red-point marker, a select effect and a root object holding per-skill-type child toggles. Toggle
 * changes are forwarded through EventOnToggleSelected with this controller as the argument.
 * Callers open or close the child root, set the category and name, and push red-point state down
 * to the children kept in m_skillTypeToggleList.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ConfigData;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterSkillCategoryToggleUIController : UIControllerBase
    {
        [AutoBind("./CategoryTitle/Text")] public Text m_toggleText;
        [AutoBind("")] public ToggleEx m_toggle;
        private PropertyCategory m_skillCategory;
        [AutoBind("./SkillTypeToggleRoot/SkillItemPrefab")] public GameObject SkillItemPrefab;
        [AutoBind("./SkillTypeToggleRoot")] public GameObject SkillTypeItemRoot;
        public List<CharacterSkillTypeToggleUIController> m_skillTypeToggleList = new List<CharacterSkillTypeToggleUIController>();
        [AutoBind("./CategoryTitle/EffectImage")] public CommonUIStateController ToggleEffectCtrl;
        [AutoBind("./CategoryTitle/RedPoint")] public GameObject RedPoint;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            this.SetToggleValueChangedListener("m_toggle", this.OnToggleClick);
        }

        public void SetToggleName(string name)
        {
            m_toggleText.text = name;
        }

        public void SetSkillCategory(PropertyCategory category)
        {
            m_skillCategory = category;
        }

        public void SetToggleSelected(bool isSelected)
        {
            m_toggle.isOn = isSelected;
        }

        public void RegEventOnToggleSelected(Action<CharacterSkillCategoryToggleUIController> action)
        {
            // Uses plain assignment, so it replaces any handler added earlier instead of adding
            // another.
            EventOnToggleSelected = action;
        }

        public bool IsCategoryRootOpen()
        {
            // activeInHierarchy is also false when the root itself is active but one of its
            // parents is inactive.
            return SkillTypeItemRoot.activeInHierarchy;
        }

        public void SwitchToggleState(bool isOpen)
        {
            SkillTypeItemRoot.SetActive(isOpen);
        }

        public void PlayToggleSelectEffect()
        {
            ToggleEffectCtrl.SetToUIStateExtra("Show");
        }

        /// <summary>
        /// The category marker follows show directly, while each child's marker depends only on
        /// whether its m_skillType is in canLearnSkillList. For example, the list {3, 7} lights the
        /// children of types 3 and 7 whatever show is.
        /// </summary>
        public void ShowRedPoint(bool show, List<int> canLearnSkillList)
        {
            UnityUtil.SetGameObjectActive(RedPoint, show);
            foreach (var controller in m_skillTypeToggleList)
            {
                controller.ShowRedPoint(canLearnSkillList.Contains(controller.m_skillType));
            }
        }

        public override void Clear()
        {
            // Handlers are dropped before the base clear runs, so a cleared controller no longer
            // forwards toggle changes.
            EventOnToggleSelected = null;
            base.Clear();
        }

        private void OnToggleClick(UIControllerBase ctrl, bool isSelected)
        {
            // Fires both when the toggle is switched on and when it is switched off, since
            // isSelected is not checked. The sender is cast back with as, which gives null if it
            // is another controller type.
            if (EventOnToggleSelected != null)
            {
                EventOnToggleSelected(ctrl as CharacterSkillCategoryToggleUIController);
            }
        }

        public event Action<CharacterSkillCategoryToggleUIController> EventOnToggleSelected;

        public PropertyCategory SkillCategory
        {
            get
            {
                return this.m_skillCategory;
            }
        }
    }
}

/*
 * Drives the character skill overview, which shows four category groups: weapon, defense,
 * engineering and ship. Each group has a learnt-skill count, a description, a progress bar, a
 * select effect and a button, all bound under that group's object path. The setter methods take a
 * PropertyCategory and route the value through a switch to the matching group's widget: Attack
 * goes to weapon, Defence to defense, Electron to engineering and Drive to ship. Any other
 * category changes nothing. Clicking a group raises EventOnCategoryPanelClick with that group's
 * category, so the owner decides what selection means.
 */
using System;
using EllaLio.ConfigData;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterSkillOverViewUIController : UIControllerBase
    {
        [AutoBind("./WeaponGroup/ActivateTextGroup/NumberText")] public Text WeaponSkillNumberText;
        [AutoBind("./DefenseGroup/ActivateTextGroup/NumberText")] public Text DefenseSkillNumberText;
        [AutoBind("./EngineeringGroup/ActivateTextGroup/NumberText")] public Text EngineeringSkillNumberText;
        [AutoBind("./ShipGroup/ActivateTextGroup/NumberText")] public Text DrivingSkillNumberText;

        [AutoBind("./WeaponGroup/DescText")] public Text WeaponDescText;
        [AutoBind("./DefenseGroup/DescText")] public Text DefenseDescText;
        [AutoBind("./EngineeringGroup/DescText")] public Text EngineeringDescText;
        [AutoBind("./ShipGroup/DescText")] public Text DrivingDescText;

        /// <summary>
        /// Filled by SetSkillLearntProgerssBar, which clamps the value to 0..1 first.
        /// </summary>
        [AutoBind("./WeaponGroup/Button/ProgressBarImage")] public Image WeaponProgressBar;
        [AutoBind("./DefenseGroup/Button/ProgressBarImage")] public Image DefenseProgressBar;
        [AutoBind("./EngineeringGroup/Button/ProgressBarImage")] public Image EngineeringProgressBar;
        [AutoBind("./ShipGroup/Button/ProgressBarImage")] public Image DrivingProgressBar;

        /// <summary>
        /// The effect controllers and the buttons below bind to the same group root paths, so each
        /// group object carries both a CommonUIStateController and a ButtonEx.
        /// </summary>
        [AutoBind("./WeaponGroup")] public CommonUIStateController WeaponPanelEffectCtrl;
        [AutoBind("./DefenseGroup")] public CommonUIStateController DefensePanelEffectCtrl;
        [AutoBind("./EngineeringGroup")] public CommonUIStateController ElectricPanelEffectCtrl;
        [AutoBind("./ShipGroup")] public CommonUIStateController DrivingPanelEffectCtrl;

        [AutoBind("./WeaponGroup")] public ButtonEx WeaponButton;
        [AutoBind("./DefenseGroup")] public ButtonEx DefenseButton;
        [AutoBind("./EngineeringGroup")] public ButtonEx ElectricButton;
        [AutoBind("./ShipGroup")] public ButtonEx DrivingButton;

        protected override void OnBindFiledsCompleted()
        {
            // Turned on before the base call, so it is already set while the base class completes
            // binding.
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
            // Each button gets its own handler, and each handler reports one fixed category, which
            // is what ties a group on screen to a PropertyCategory.
            this.SetButtonClickListener("WeaponButton", OnWeaponButtonClick);
            this.SetButtonClickListener("DefenseButton", OnDefenseButtonClick);
            this.SetButtonClickListener("ElectricButton", OnElectricButtonClick);
            this.SetButtonClickListener("DrivingButton", OnDrivingButtonClick);
        }

        /// <summary>
        /// Writes the count as plain text with ToString, so 12 shows as "12" and a negative number
        /// is shown as it is.
        /// </summary>
        public void SetLearntSkillNumber(PropertyCategory category, int num)
        {
            switch (category)
            {
                case PropertyCategory.PropertyCategory_Attack:
                    this.WeaponSkillNumberText.text = num.ToString();
                    break;
                case PropertyCategory.PropertyCategory_Defence:
                    this.DefenseSkillNumberText.text = num.ToString();
                    break;
                case PropertyCategory.PropertyCategory_Electron:
                    this.EngineeringSkillNumberText.text = num.ToString();
                    break;
                case PropertyCategory.PropertyCategory_Drive:
                    this.DrivingSkillNumberText.text = num.ToString();
                    break;
            }
        }

        public void SetSkillLearntProgerssBar(PropertyCategory category, float value)
        {
            // Clamps into 0..1 because fillAmount is a fraction of the bar: 1.4 becomes 1.0, -0.3
            // becomes 0.0, and 0.35 passes through unchanged.
            value = value > 1.0f ? 1.0f : value;
            value = value < 0.0f ? 0.0f : value;
            switch (category)
            {
                case PropertyCategory.PropertyCategory_Attack:
                    this.WeaponProgressBar.fillAmount = value;
                    break;
                case PropertyCategory.PropertyCategory_Defence:
                    this.DefenseProgressBar.fillAmount = value;
                    break;
                case PropertyCategory.PropertyCategory_Electron:
                    this.EngineeringProgressBar.fillAmount = value;
                    break;
                case PropertyCategory.PropertyCategory_Drive:
                    this.DrivingProgressBar.fillAmount = value;
                    break;
            }
        }

        /// <summary>
        /// The text is set exactly as given, so any formatting or localising is left to the caller.
        /// </summary>
        public void SetPropertyCategoryDesc(PropertyCategory category, string desc)
        {
            switch (category)
            {
                case PropertyCategory.PropertyCategory_Attack:
                    WeaponDescText.text = desc;
                    break;
                case PropertyCategory.PropertyCategory_Defence:
                    DefenseDescText.text = desc;
                    break;
                case PropertyCategory.PropertyCategory_Electron:
                    EngineeringDescText.text = desc;
                    break;
                case PropertyCategory.PropertyCategory_Drive:
                    DrivingDescText.text = desc;
                    break;
            }
        }

        /// <summary>
        /// Only the chosen group's effect is triggered. The other groups are not reset here, so
        /// each keeps whatever state its controller was last set to.
        /// </summary>
        public void PlayCategoryPanelSelectEffect(PropertyCategory category)
        {
            switch (category)
            {
                case PropertyCategory.PropertyCategory_Attack:
                    this.WeaponPanelEffectCtrl.SetToUIStateExtra("Show");
                    break;
                case PropertyCategory.PropertyCategory_Defence:
                    this.DefensePanelEffectCtrl.SetToUIStateExtra("Show");
                    break;
                case PropertyCategory.PropertyCategory_Electron:
                    this.ElectricPanelEffectCtrl.SetToUIStateExtra("Show");
                    break;
                case PropertyCategory.PropertyCategory_Drive:
                    this.DrivingPanelEffectCtrl.SetToUIStateExtra("Show");
                    break;
            }
        }

        /// <summary>
        /// Does nothing when no one has subscribed. The clicked control passed in is ignored
        /// because each handler has a fixed group.
        /// </summary>
        protected void OnWeaponButtonClick(UIControllerBase uCtrl)
        {
            if (EventOnCategoryPanelClick != null)
            {
                EventOnCategoryPanelClick(PropertyCategory.PropertyCategory_Attack);
            }
        }

        protected void OnDefenseButtonClick(UIControllerBase uCtrl)
        {
            if (EventOnCategoryPanelClick != null)
            {
                EventOnCategoryPanelClick(PropertyCategory.PropertyCategory_Defence);
            }
        }

        protected void OnElectricButtonClick(UIControllerBase uCtrl)
        {
            if (EventOnCategoryPanelClick != null)
            {
                EventOnCategoryPanelClick(PropertyCategory.PropertyCategory_Electron);
            }
        }

        protected void OnDrivingButtonClick(UIControllerBase uCtrl)
        {
            if (EventOnCategoryPanelClick != null)
            {
                EventOnCategoryPanelClick(PropertyCategory.PropertyCategory_Drive);
            }
        }

        /// <summary>
        /// Raised with Attack, Defence, Electron or Drive, one per group button, and it is the only
        /// way this panel reports user input.
        /// </summary>
        public event Action<PropertyCategory> EventOnCategoryPanelClick;
    }
}

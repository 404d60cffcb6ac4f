/*
 * Drives the tactical-equipment effect widget on the solar-system HUD. Four state controllers (the
 * bottom icon group, the centre bars, the number readout and the flicker) are shown or hidden from
 * a four-byte state array. Image fills and texts are pushed whenever callers report a value.
 * OnBindFiledsCompleted must run first, because it builds the controller array and the matching
 * state-name tables that SetState indexes by byte position. SetState caches the last array and
 * clears the cached number, so the next SetNumber rewrites the text. SetProgress and SetNumber
 * only touch the images and texts that are currently active.
 */
namespace EllaLio.ProjectX.Runtime.UI {
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Common;
    
    public class SolarSystemTacticalEquipEffectUIController : UIControllerBase {
        /// <summary>
        /// Filled in OnBindFiledsCompleted. Position i is driven by byte i of the SetState array
        /// and named from m_stateNames[i].
        /// </summary>
        protected CommonUIStateController[] m_states;
        protected List<string[]> m_stateNames;
        /// <summary>
        /// The last displayed value times 1000, truncated. -1 serves as "nothing cached": any value
        /// from 0 upward differs from it and is written.
        /// </summary>
        protected int m_curShowNumber = -1;
        /// <summary>
        /// A copy of the last applied state array. It starts as four zeros, so a first SetState
        /// call with four zeros is skipped unless resetState is true.
        /// </summary>
        protected byte[] m_curStateArray = new byte[4];
        
        [AutoBind("./BottomGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_bottomState;
        
        [AutoBind("./BottomGroup/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Image m_tacticalEquipIcon;
        
        [AutoBindWithParent("../../CanvasVolatile/PlayerSelfInfoPanel/TacticalEquipEffect/CentreGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_centreState;
        
        [AutoBindWithParent("../../CanvasVolatile/PlayerSelfInfoPanel/TacticalEquipEffect/CentreGroup/BlackBarImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_blackBarImage;
        
        [AutoBindWithParent("../../CanvasVolatile/PlayerSelfInfoPanel/TacticalEquipEffect/CentreGroup/CDImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_cdImage;
        
        [AutoBindWithParent("../../CanvasVolatile/PlayerSelfInfoPanel/TacticalEquipEffect/CentreGroup/ContraryImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_contraryImage;
        
        [AutoBindWithParent("../../CanvasVolatile/PlayerSelfInfoPanel/TacticalEquipEffect/CentreGroup/ContraryBlackBarImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_contraryBlackBarImage;
        
        [AutoBindWithParent("../../CanvasVolatile/PlayerSelfInfoPanel/TacticalEquipEffect/Number", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_numberState;
        
        [AutoBindWithParent("../../CanvasVolatile/PlayerSelfInfoPanel/TacticalEquipEffect/Number/NumberText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_numberText;
        
        [AutoBindWithParent("../../CanvasVolatile/PlayerSelfInfoPanel/TacticalEquipEffect/Number/PercentageText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_percentageText;
        
        [AutoBindWithParent("../../CanvasVolatile/PlayerSelfInfoPanel/TacticalEquipEffect/Number/3TierImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_3TierImage;
        
        [AutoBindWithParent("../../CanvasVolatile/PlayerSelfInfoPanel/TacticalEquipEffect/Number/4TierImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_4TierImage;
        
        [AutoBindWithParent("../../CanvasVolatile/PlayerSelfInfoPanel/TacticalEquipEffect/Number/5TierImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_5TierImage;
        
        [AutoBindWithParent("../../CanvasVolatile/PlayerSelfInfoPanel/TacticalEquipEffect/Number/6TierImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_6TierImage;
        
        [AutoBindWithParent("../../CanvasVolatile/PlayerSelfInfoPanel/TacticalEquipEffect/Number/7TierImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_7TierImage;
        
        [AutoBindWithParent("../../CanvasVolatile/PlayerSelfInfoPanel/TacticalEquipEffect/Number/8TierImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_8TierImage;
        
        [AutoBindWithParent("../../CanvasVolatile/PlayerSelfInfoPanel/TacticalEquipEffect/Flicker", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_flickerState;
        
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_tacticalEquipInfoButton;
        
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_tacticalEquipFunctionStateCtrl;
        
        /// <summary>
        /// Runs after auto-binding, so the bound controllers exist before they are placed in
        /// m_states. Both tables are built in the same order (bottom, centre, number, flicker) and
        /// must stay aligned with each other and with the byte positions callers pass to SetState.
        /// </summary>
        protected override void OnBindFiledsCompleted() {
            string[] State1;
            string[] State2;
            string[] State3;
            string[] State4;
            base.OnBindFiledsCompleted();
            this.m_states = new CommonUIStateController[4];
            this.m_states[0] = this.m_bottomState;
            this.m_states[1] = this.m_centreState;
            this.m_states[2] = this.m_numberState;
            this.m_states[3] = this.m_flickerState;
            State1 = new string[] {
                    "Dark",
                    "Bright"};
            State2 = new string[] {
                    "LineBright",
                    "LineDark",
                    "Bright",
                    "Dart"};
            State3 = new string[] {
                    "Number",
                    "Percentage",
                    "3Splits",
                    "4Splits",
                    "5Splits",
                    "6Splits",
                    "7Splits",
                    "8Splits"};
            State4 = new string[] {
                    "Once",
                    "Loop"};
            this.m_stateNames = new List<string[]>();
            this.m_stateNames.Add(State1);
            this.m_stateNames.Add(State2);
            this.m_stateNames.Add(State3);
            this.m_stateNames.Add(State4);
        }
        
        /// <summary>
        /// Applies one byte per controller: 0 hides it, and n from 1 up activates it and switches
        /// it to the n-th name of its table. For example, {2, 0, 3, 1} shows the bottom group as
        /// Bright, hides the centre group, sets the number group to 3Splits and plays the flicker
        /// Once. Nothing happens while the tactical-equipment info function is closed, and that
        /// early return leaves the cached array untouched.
        /// </summary>
        public virtual void SetState(byte[] states, bool resetState) {
            int Index;
            string[] Names;
            if (!FunctionOpenStateUtil.IsFunctionOpen(SystemFuncType.SystemFuncType_SolarSystemUITacticalEquipInfo)) {
                return;
            }
            // A null or wrongly sized array is rejected with a warning and nothing changes.
            if (((states == null) || (states.Length != 4))) {
                Debug.LogWarning("设置状态参数错误");
                return;
            }
            // The contents are compared against a private copy, so any changed bytes are treated
            // as a change; passing the same contents back skips the refresh unless resetState
            // forces it.
            if ((!System.Linq.Enumerable.SequenceEqual(this.m_curStateArray, states) || resetState)) {
                // The clone keeps later edits to the caller's array from altering the cache.
                this.m_curStateArray = (byte[])states.Clone();
                // Clearing the cached number makes the next SetNumber rewrite the texts, which
                // this state change may have just activated.
                this.m_curShowNumber = -1;
                for (Index = 0; (Index < states.Length); Index++) {
                    if ((states[Index] == 0)) {
                        this.m_states[Index].gameObject.SetActive(false);
                    }
                    else {
                        Names = this.m_stateNames[Index];
                        // A byte past the table's length logs an error and leaves that controller
                        // in whatever active and UI state it already had, while the other
                        // positions are still applied. The cache already holds the new array, so
                        // repeating the same array does not retry unless resetState is set.
                        if ((states[Index] <= Names.Length)) {
                            this.m_states[Index].gameObject.SetActive(true);
                            this.m_states[Index].SetToUIStateExtra(Names[(states[Index] - 1)], false, true, null);
                        }
                        else {
                            Debug.LogError(string.Format("状态名数组长度：{0}，传入的索引：{1}", Names.Length, states[Index]));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Fills the tier images with cur/total and shows cur as the number text. A total of zero
        /// or below gives a fill of 0 instead of dividing. For example, cur 3 and total 4 fill to
        /// 0.75 and show 3.
        /// </summary>
        public virtual void SetNumber(float cur, float total) {
            float Percent;
            Percent = ((total > 0F) ? (cur / total) : 0F);
            this.SetNumberPercent(Percent);
            this.SetNumberText(cur);
        }
        
        /// <summary>
        /// Uses the one value both as the tier fill and as the displayed number. For example, 0.5
        /// fills halfway and shows 0.5 or its percentage form, depending on which text is active.
        /// </summary>
        public virtual void SetNumber(float showValue) {
            this.SetNumberPercent(showValue);
            this.SetNumberText(showValue);
        }
        
        /// <summary>
        /// Writes the same fill to each centre bar image that is active. Inactive ones keep their
        /// previous fill, so a bar shown later by SetState keeps an old value until the next call.
        /// </summary>
        public virtual void SetProgress(float percent) {
            if (this.m_blackBarImage.gameObject.activeSelf) {
                this.m_blackBarImage.fillAmount = percent;
            }
            if (this.m_cdImage.gameObject.activeSelf) {
                this.m_cdImage.fillAmount = percent;
            }
            if (this.m_contraryImage.gameObject.activeSelf) {
                this.m_contraryImage.fillAmount = percent;
            }
            if (this.m_contraryBlackBarImage.gameObject.activeSelf) {
                this.m_contraryBlackBarImage.fillAmount = percent;
            }
        }
        
        /// <summary>
        /// Makes the info button clickable only when open, and switches this object's own state
        /// controller to the matching equipment state.
        /// </summary>
        public virtual void SetTacticalEqiupFunctionOpenState(bool isOpen) {
            this.m_tacticalEquipInfoButton.interactable = isOpen;
            this.m_tacticalEquipFunctionStateCtrl.SetToUIStateExtra((isOpen ? "EquipmentOpen" : "EquipmentOff"), true, true, null);
        }
        
        public virtual void SetTaticalEquipIcon(Sprite sprite) {
            this.m_tacticalEquipIcon.sprite = sprite;
        }
        
        /// <summary>
        /// Inactive tier images are skipped and keep their old fill.
        /// </summary>
        private void SetNumberPercent(float percent) {
            if (this.m_3TierImage.gameObject.activeSelf) {
                this.m_3TierImage.fillAmount = percent;
            }
            if (this.m_4TierImage.gameObject.activeSelf) {
                this.m_4TierImage.fillAmount = percent;
            }
            if (this.m_5TierImage.gameObject.activeSelf) {
                this.m_5TierImage.fillAmount = percent;
            }
            if (this.m_6TierImage.gameObject.activeSelf) {
                this.m_6TierImage.fillAmount = percent;
            }
            if (this.m_7TierImage.gameObject.activeSelf) {
                this.m_7TierImage.fillAmount = percent;
            }
            if (this.m_8TierImage.gameObject.activeSelf) {
                this.m_8TierImage.fillAmount = percent;
            }
        }
        
        /// <summary>
        /// Rewrites the texts only when the value changes in its third decimal place. The value is
        /// scaled by 1000 and truncated, so 0.4561 and 0.4569 both give 456 and the second call
        /// does nothing, while 0.457 gives 457 and refreshes. Each text is written only if active,
        /// but the cache updates regardless. A text activated later without a SetState call
        /// therefore keeps stale content until the value changes.
        /// </summary>
        private void SetNumberText(float number) {
            float ScaledNumber;
            int ShowNumber;
            ScaledNumber = (number * 1000F);
            ShowNumber = (int)ScaledNumber;
            if ((ShowNumber != this.m_curShowNumber)) {
                if (this.m_numberText.gameObject.activeSelf) {
                    this.m_numberText.text = number.ToString();
                }
                if (this.m_percentageText.gameObject.activeSelf) {
                    this.m_percentageText.text = StringFormatUtil.ConvertFloatToPercentageString(number);
                }
                this.m_curShowNumber = ShowNumber;
            }
        }
    }
}

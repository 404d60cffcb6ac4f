/*
 * Drives one slot widget on a cracking screen. AutoBind fills the fields from child paths, then
 * OnBindFiledsCompleted wires the item and close buttons to handlers that re-raise each click as
 * an event carrying this controller. Callers push state in through SetSlotState, which stores the
 * enum and switches the root state controller to a named visual state. Separate setters handle the
 * icon, money text, remaining-time text, progress and selection. Clear removes all subscribers
 * from both events.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CrackSlotUIController : UIControllerBase
    {
        /// <summary>
        /// The state controller binds to this object itself ("."), while SelectedCtrl and
        /// SlotButton both bind to the same "./Item" child.
        /// </summary>
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SlotStateCtrl;
        [AutoBind("./Item", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController SelectedCtrl;
        [AutoBind("./Item", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx SlotButton;
        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;
        [AutoBind("./Item/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image IconImage;
        [AutoBind("./ProgressBarGroup/ProgressImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image ProgressBarImage;
        [AutoBind("./ProgressBarGroup/Effect", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform ProgressBarLightImage;
        [AutoBind("./TimeGroup/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text RemainTimeText;
        [AutoBind("./RealMoneyGroup/RealMoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text RealMoneyText;
        private int m_slotIndex;
        /// <summary>
        /// Setting this field changes no visuals; only SetSlotState updates both the stored value
        /// and the shown state.
        /// </summary>
        private CrackSlotUIController.SlotState m_currSlotState = CrackSlotUIController.SlotState.Empty;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // nameof passes the field name as a string, so renaming the field keeps this
            // registration in step.
            this.SetButtonClickListener(nameof (SlotButton), new Action<UIControllerBase>(this.OnSlotButtonClick));
            this.SetButtonClickListener(nameof(CloseButton), new Action<UIControllerBase>(this.OnCloseButtonClick));
        }

        /// <summary>
        /// Only event subscribers are dropped; bound fields and the displayed state stay as they
        /// were.
        /// </summary>
        public override void Clear()
        {
            this.EventOnSlotButtonClick = null;
            this.EventOnCloseButtonClick = null;
        }

        public int SlotIndex
        {
            get
            {
                return this.m_slotIndex;
            }
            set
            {
                this.m_slotIndex = value;
            }
        }

        public CrackSlotUIController.SlotState CurrSlotState
        {
            get
            {
                return this.m_currSlotState;
            }
        }

        public void SetSlotState(CrackSlotUIController.SlotState slotState)
        {
            this.m_currSlotState = slotState;
            // Four states use their enum name as the UI state name, but Cracked maps to
            // "Complete". A value outside the enum is still stored above but leaves the visuals
            // unchanged.
            switch (slotState)
            {
                case CrackSlotUIController.SlotState.WaitForCrack:
                    this.SlotStateCtrl.SetToUIStateExtra("WaitForCrack", false, true, null);
                    break;
                case CrackSlotUIController.SlotState.Cracking:
                    this.SlotStateCtrl.SetToUIStateExtra("Cracking", false, true, null);
                    break;
                case CrackSlotUIController.SlotState.Cracked:
                    this.SlotStateCtrl.SetToUIStateExtra("Complete", false, true, null);
                    break;
                case CrackSlotUIController.SlotState.Empty:
                    this.SlotStateCtrl.SetToUIStateExtra("Empty", false, true, null);
                    break;
                case CrackSlotUIController.SlotState.Locked:
                    this.SlotStateCtrl.SetToUIStateExtra("Locked", false, true, null);
                    break;
            }
        }

        public void SetSlotBoxIcon(Sprite icon)
        {
            this.IconImage.sprite = icon;
        }

        public void SetRealMoneyValue(int monyeVal)
        {
            this.RealMoneyText.text = monyeVal.ToString();
        }

        public void SetRemaningTime(string timeStr)
        {
            this.RemainTimeText.text = timeStr;
        }

        public void SetProgress(float progress)
        {
            // NaN counts as finished. For example, a 0f/0f ratio becomes 1, so the bar shows full.
            // Other values pass through unclamped.
            if (float.IsNaN(progress))
                progress = 1f;
            this.ProgressBarImage.fillAmount = progress;
            // The same progress value sets the rotation of the light effect, so the effect and the
            // fill move together.
            CommonUIUtil.SetRectTransformRotationByNormalizationNum(this.ProgressBarLightImage, progress, 25f, 25f);
        }

        public void SetSelectedMode(bool selected)
        {
            // Selection uses its own controller on Item, so it is independent of the slot state
            // set above.
            this.SelectedCtrl.SetToUIStateExtra(selected ? "Selected" : "UnSelected", false, true, null);
        }

        protected void OnSlotButtonClick(UIControllerBase ctrl)
        {
            // A click with no subscriber is ignored; subscribers receive this slot rather than the
            // ctrl argument.
            if (this.EventOnSlotButtonClick == null)
                return;
            this.EventOnSlotButtonClick(this);
        }

        protected void OnCloseButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnCloseButtonClick == null)
                return;
            this.EventOnCloseButtonClick(this);
        }

        public event Action<CrackSlotUIController> EventOnSlotButtonClick;

        public event Action<CrackSlotUIController> EventOnCloseButtonClick;

        /// <summary>
        /// Cracked is the zero value, so default(SlotState) means Cracked; the field above is set
        /// to Empty explicitly.
        /// </summary>
        public enum SlotState
        {
            Cracked,
            Cracking,
            WaitForCrack,
            Empty,
            Locked,
        }
    }
}

/*
 * Connects a star map list item to the loss warning button inside it. After binding, the button's
 * own controller is fetched from the bound button object. Its click is relayed outward with this
 * item attached, so one listener can serve many items. The world position and size of the button's
 * safety mark are exposed, for placing the warning window beside it.
 */
using System;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// A star map list item with a loss warning button under "./Detail/LossWarningButton": binds
    /// the button's controller, passes its click on with this item, and places the warning tip
    /// at the button's safety mark.
    /// </summary>
    public class LossWarningMenuItemUIControllerBase : MenuItemUIControllerBase
    {
        [AutoBind("./Detail/LossWarningButton")]
        public GameObject m_lossWarningButton;
        [AutoBind("./Detail/LossWarningButton/SafetyButton")]
        public RectTransform m_lossWarningPos;

        protected LossWarningButtonUIController m_lossWarningButtonUICtrl;

        public event Action<bool, MenuItemUIControllerBase> EventOnLossWarningButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Fetched only while still null, so binding again keeps the controller found first.
            if (m_lossWarningButtonUICtrl == null)
            {
                m_lossWarningButtonUICtrl = m_lossWarningButton.GetComponent<LossWarningButtonUIController>();
            }
        }

        public override void RegistAllEvent()
        {
            base.RegistAllEvent();
            if (m_lossWarningButtonUICtrl != null)
            {
                m_lossWarningButtonUICtrl.RegistAllEvent();
                // Removing before adding leaves exactly one subscription when RegistAllEvent runs
                // more than once.
                m_lossWarningButtonUICtrl.EventOnLossWarningButtonClick -= OnLossWarningButtonClick;
                m_lossWarningButtonUICtrl.EventOnLossWarningButtonClick += OnLossWarningButtonClick;
            }
        }

        public override void Clear()
        {
            // Clears this item's listeners and, through the button controller's Clear, its click
            // event too. After Clear, RegistAllEvent must run again before clicks are relayed.
            EventOnLossWarningButtonClick = null;
            if (m_lossWarningButtonUICtrl != null)
            {
                m_lossWarningButtonUICtrl.Clear();
            }
            base.Clear();
        }

        public override Vector3 GetLossWarningButtonPos()
        {
            // The safety mark's rect stands for the whole button when placing the tip; the danger
            // mark is not consulted.
            return m_lossWarningPos.position;
        }

        public override Vector2 GetLossWarningButtonSize()
        {
            return CommonUIUtil.GetRectTransformWorldSize(m_lossWarningPos);
        }

        private void OnLossWarningButtonClick(bool isDanger)
        {
            if (EventOnLossWarningButtonClick != null)
            {
                EventOnLossWarningButtonClick(isDanger, this);
            }
        }
    }
}

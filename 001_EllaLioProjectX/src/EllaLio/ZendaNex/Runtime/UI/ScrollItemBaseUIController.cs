using System;
using UnityEngine.UI;

namespace EllaLio.ZendaNex.Runtime.UI
{
    /// <summary>
    /// Put on the cell of a loop scroll list beside the cell's own controller (the owner). The
    /// list tells it which item the cell now shows (ScrollCellIndex), and it asks the owner's
    /// listeners to fill the cell; with isCareItemClick it also reports the cell's button clicks,
    /// double clicks and long presses (the 3D touch) with the owner as sender.
    /// </summary>
    public class ScrollItemBaseUIController : UIControllerBase
    {
        protected UIControllerBase m_ownerCtrl;
        private Button m_itemButton;

        public event Action<UIControllerBase> EventOnUIItemNeedFill;
        public event Action<UIControllerBase> EventOnUIItemClick;
        public event Action<UIControllerBase> EventOnUIItemDoubleClick;
        public event Action<UIControllerBase> EventOnUIItem3DTouch;

        public int ItemIndex { get; set; }

        public void Init(UIControllerBase ownerCtrl, bool isCareItemClick = true, bool isListenDoubleClickEvent = true)
        {
            m_ownerCtrl = ownerCtrl;
            if (!isCareItemClick || m_itemButton != null)
            {
                return;
            }
            m_itemButton = GetComponent<Button>();
            if (m_itemButton == null)
            {
                return;
            }
            m_itemButton.onClick.AddListener(OnItemClick);
            var buttonEx = m_itemButton as ButtonEx;
            if (buttonEx != null)
            {
                if (isListenDoubleClickEvent)
                {
                    buttonEx.onDoubleClick.AddListener(OnItemDoubleClick);
                }
                buttonEx.onLongPressStart.AddListener(OnItem3DTouch);
            }
        }

        /// <summary>
        /// Called by the loop scroll list when the cell is given the item at index.
        /// </summary>
        public void ScrollCellIndex(int index)
        {
            ItemIndex = index;
            if (EventOnUIItemNeedFill != null)
            {
                EventOnUIItemNeedFill(Owner);
            }
        }

        private void OnItemClick()
        {
            if (EventOnUIItemClick != null)
            {
                EventOnUIItemClick(Owner);
            }
        }

        private void OnItemDoubleClick()
        {
            if (EventOnUIItemDoubleClick != null)
            {
                EventOnUIItemDoubleClick(Owner);
            }
        }

        private void OnItem3DTouch()
        {
            if (EventOnUIItem3DTouch != null)
            {
                EventOnUIItem3DTouch(Owner);
            }
        }

        private UIControllerBase Owner
        {
            get { return m_ownerCtrl != null ? m_ownerCtrl : this; }
        }
    }
}

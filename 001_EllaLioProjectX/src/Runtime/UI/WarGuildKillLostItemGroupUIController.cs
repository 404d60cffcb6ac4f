/*
 * Shows one scroll-list row that holds two guild kill/loss panels side by side, left and right,
 * each drawn by its own WarGuildKillLostItemUIController. Init must run after field binding has
 * filled m_scrollItemCtrl. It initialises both panels, subscribes to their icon clicks and
 * registers this row with the scroll item controller. A click on either panel is raised again as
 * EvenOnGuildIconClick, with this row and a flag that is true for left and false for right. Item
 * index and need-fill events are handed to the attached ScrollItemBaseUIController.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class WarGuildKillLostItemGroupUIController : UIControllerBase, IClickableScrollItem
    {
        public ScrollItemBaseUIController m_scrollItemCtrl;

        [AutoBind("./LeftLostItem", AutoBindAttribute.InitState.NotInit, false)]
        public WarGuildKillLostItemUIController m_leftLostItemUICtrl;
        [AutoBind("./RightLostItem", AutoBindAttribute.InitState.NotInit, false)]
        public WarGuildKillLostItemUIController m_rightLostItemUICtrl;
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // Looked up here because this field has no AutoBind attribute. Init, the need-fill
            // methods and the index methods all use it, so they work only after binding.
            m_scrollItemCtrl = GetComponent<ScrollItemBaseUIController>();
        }

        public void UpdateWarGuildKillLostItemGroupUI(GuildBattleGuildKillLostStatInfo leftLossInfo,
            GuildBattleGuildKillLostStatInfo rightLossInfo, Dictionary<string, UnityEngine.Object> resDict)
        {
            // A null side hides that panel. A non-null side shows it again, because the panel's
            // update turns its own GameObject on, so a reused row that was half empty comes back
            // when it is filled.
            if (leftLossInfo != null)
            {
                m_leftLostItemUICtrl.UpdateWarGuildLostItemUI(leftLossInfo, resDict);
            }
            else
            {
                UnityUtil.SetGameObjectActive(m_leftLostItemUICtrl.gameObject, false);
            }

            if (rightLossInfo != null)
            {
                m_rightLostItemUICtrl.UpdateWarGuildLostItemUI(rightLossInfo, resDict);
            }
            else
            {
                UnityUtil.SetGameObjectActive(m_rightLostItemUICtrl.gameObject, false);
            }
        }

        public void Init()
        {
            m_leftLostItemUICtrl.Init();
            m_leftLostItemUICtrl.EventOnGuildIconClick += OnLeftGuildIconClick;

            m_rightLostItemUICtrl.Init();
            m_rightLostItemUICtrl.EventOnGuildIconClick += OnRightGuildIconClick;
            // Runs after both panels are set up, and passes this row as the item the scroll
            // controller works with.
            m_scrollItemCtrl.Init(this, true);
        }

        private void OnLeftGuildIconClick(UIControllerBase ctrl)
        {
            if (EvenOnGuildIconClick != null)
            {
                // The panel that sent the click is dropped and this row is passed instead, so
                // listeners can read the row's position through GetItemIndex.
                EvenOnGuildIconClick(this, true);
            }
        }

        private void OnRightGuildIconClick(UIControllerBase ctrl)
        {
            if (EvenOnGuildIconClick != null)
            {
                EvenOnGuildIconClick(this, false);
            }
        }

        public event Action<UIControllerBase, bool> EvenOnGuildIconClick;

        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollItemCtrl.EventOnUIItemNeedFill += action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollItemCtrl.EventOnUIItemNeedFill -= action;
        }

        /// <summary>
        /// The index lives on the scroll item controller, so SetItemIndex and GetItemIndex read and
        /// write the same value.
        /// </summary>
        public int GetItemIndex()
        {
            return m_scrollItemCtrl.ItemIndex;
        }

        public void SetItemIndex(int index)
        {
            m_scrollItemCtrl.ItemIndex = index; 
        }
    }
}

/*
 * Pairs a left and a right ship-loss row into one scroll-list entry. Binding caches the
 * ScrollItemBaseUIController on the same GameObject. Init needs that cache: it initialises both
 * rows, routes each row's icon click into EvenOnShipIconClick with a side flag, and registers this
 * entry with the scroll item. UpdateWarGuildLostItemUI fills each side from its own stat info and
 * maximum, and hides a side whose info is null. The scroll-item interface passes need-fill
 * listeners and the item index through to the cached scroll controller.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class WarShipLostItemGroupUIController : UIControllerBase, IClickableScrollItem
    {
        #region 事件

        /// <summary>
        /// 舰船图标被点击的事件(控制器，是否为左侧)
        /// </summary>
        public event Action<UIControllerBase, bool> EvenOnShipIconClick;
        #endregion

        #region  属性        
        /// <summary>
        /// Null until OnBindFiledsCompleted runs. Init and the need-fill and index members all
        /// dereference it, so they must come after binding.
        /// </summary>
        public ScrollItemBaseUIController m_scrollItemCtrl = null;

        [AutoBind("./LeftLostItem", AutoBindAttribute.InitState.NotInit, false)]
        public WarShipLostItemUIController m_leftLostItemUICtrl;
        [AutoBind("./RightLostItem", AutoBindAttribute.InitState.NotInit, false)]
        public WarShipLostItemUIController m_rightLostItemUICtrl;
        #endregion


        #region 方法
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();

            // 滚动框组件
            m_scrollItemCtrl = GetComponent<ScrollItemBaseUIController>();            
        }

        public void Init()
        {
            m_leftLostItemUICtrl.Init();
            // Each Init call adds another subscription, so calling Init twice makes one icon click
            // raise EvenOnShipIconClick twice.
            m_leftLostItemUICtrl.EventOnShipIconClick += OnLeftShipIconClick;
            m_rightLostItemUICtrl.Init();
            m_rightLostItemUICtrl.EventOnShipIconClick += OnRightShipIconClick;
            m_scrollItemCtrl.Init(this);
        }

        /// <summary>
        /// 修改UI显示内容
        /// </summary>
        /// <param name="resDict"></param>
        public void UpdateWarGuildLostItemUI(GuildBattleShipLostStatInfo leftLossInfo, int maxLeftLossCount,
            GuildBattleShipLostStatInfo rightLossInfo, int maxRightLossCount, Dictionary<string, UnityEngine.Object> resDict)
        {
            if (leftLossInfo != null)
            {
                m_leftLostItemUICtrl.UpdateWarGuildLostItemUI(leftLossInfo, maxLeftLossCount, resDict);
            }
            else
            {
                // A hidden side returns only when a later update passes it non-null info, because
                // the row's own update reactivates its GameObject.
                UnityUtil.SetGameObjectActive(m_leftLostItemUICtrl.gameObject, false);
            }

            if (rightLossInfo != null)
            {
                m_rightLostItemUICtrl.UpdateWarGuildLostItemUI(rightLossInfo, maxRightLossCount, resDict);
            }
            else
            {
                UnityUtil.SetGameObjectActive(m_rightLostItemUICtrl.gameObject, false);
            }
        }
        #region 事件响应
        private void OnLeftShipIconClick(UIControllerBase ctrl)
        {
            if (EvenOnShipIconClick != null)
            {
                // The sender is this group, not the clicked row, so listeners tell the sides apart
                // by the flag: true for left, false for right.
                EvenOnShipIconClick(this, true);
            }
        }
        private void OnRightShipIconClick(UIControllerBase ctrl)
        {
            if (EvenOnShipIconClick != null)
            {
                EvenOnShipIconClick(this, false);
            }
        }
        #endregion
        #endregion
        #region 实现接口
        /// <summary>
        /// Click and double-click registration do nothing; icon clicks reach listeners only through
        /// EvenOnShipIconClick.
        /// </summary>
        public void RegisterItemClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemClickEvent(Action<UIControllerBase> action)
        {
        }

        public void RegisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            // Need-fill listeners are kept on the scroll controller, so they fire from there
            // rather than from this class.
            m_scrollItemCtrl.EventOnUIItemNeedFill += action;
        }

        public void RegisterItemDoubleClickEvent(Action<UIControllerBase> action)
        {
        }

        public void UnregisterItemNeedFillEvent(Action<UIControllerBase> action)
        {
            m_scrollItemCtrl.EventOnUIItemNeedFill -= action;
        }

        public int GetItemIndex()
        {
            // The index is stored on the scroll controller, so getting and setting go through that
            // shared value.
            return m_scrollItemCtrl.ItemIndex;
        }

        public void SetItemIndex(int index)
        {
            m_scrollItemCtrl.ItemIndex = index;
        }
        #endregion
    }
}

/*
 * Serves as the view of the team creating window. Once the bound fields are ready, it routes the
 * close and create button clicks to two plain events, which TeamCreatingUITask subscribes to. It
 * also builds the effect that plays the window's Show or Close state on its root state controller.
 * Clear drops every subscriber before the base class clears.
 */
using System;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The window shown to a player without a team: it offers to create one, or to close.
    /// </summary>
    public class TeamCreatingUIController : UIControllerBase
    {
        /// <summary>
        /// Bound to the prefab root through the empty path; its "Show" and "Close" states are the
        /// ones CreateMainWindowEffectInfo plays.
        /// </summary>
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateCtrl;

        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;

        [AutoBind("./CreateButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_createButton;

        public event Action EventOnCloseButtonClick;
        public event Action EventOnCreateButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            SetButtonClickListener(nameof(m_closeButton), OnCloseButtonClick);
            SetButtonClickListener(nameof(m_createButton), OnCreateButtonClick);
        }

        public UIPlayingEffectInfo CreateMainWindowEffectInfo(bool isShow)
        {
            // isShow true picks the "Show" state and false picks "Close"; both trailing flags go
            // to UIPlayingEffectInfo as false.
            return new UIPlayingEffectInfo(this.m_mainStateCtrl, isShow ? "Show" : "Close", false, false);
        }

        public override void Clear()
        {
            // Subscribers are dropped so that a cleared controller no longer calls back into the
            // task that subscribed.
            EventOnCloseButtonClick = null;
            EventOnCreateButtonClick = null;
            base.Clear();
        }

        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            // A click with no subscriber does nothing.
            if (EventOnCloseButtonClick != null)
            {
                EventOnCloseButtonClick();
            }
        }

        private void OnCreateButtonClick(UIControllerBase ctrl)
        {
            if (EventOnCreateButtonClick != null)
            {
                EventOnCreateButtonClick();
            }
        }
    }
}

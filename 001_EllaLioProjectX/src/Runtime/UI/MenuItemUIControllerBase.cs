/*
 * Base for menu entries. It binds the shared TargetInfo and Detail parts, keeps the detail panel
 * hidden after binding and after Clear, and lets callers toggle that panel or ask whether it is
 * showing. It also holds an instance id and plays the "PanelOpen" state, either at once or after a
 * delay that replaces any earlier one. Subclasses override the type, name, remaining-time,
 * event-registration and loss-warning-button hooks; the base versions return None, an empty string
 * or zero vectors, or do nothing.
 */
using System;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class MenuItemUIControllerBase : UIControllerBase
    {
        [AutoBind("./TargetInfo", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_targetInfoTrans;
        [AutoBind("./TargetInfo", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_menuItemIconButton;
        [AutoBind("./Detail", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_detailInfoRoot;
        [AutoBind("./TargetInfo/BGImages", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_bgImageObj;
        [AutoBind("./TargetInfo/Info/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_itemIconImage;
        [AutoBind("./TargetInfo", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_menuItemStateCtrl;

        protected override void OnBindFiledsCompleted()
        {
            // The detail panel always starts hidden; SwitchDetailInfoVisibleState is what shows
            // it.
            this.m_detailInfoRoot.SetActive(false);
            this.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        public void SwitchDetailInfoVisibleState()
        {
            if (this.m_detailInfoRoot.activeSelf == true)
            {
                this.m_detailInfoRoot.SetActive(false);
            }
            else
            {
                this.m_detailInfoRoot.SetActive(true);
            }
        }

        public bool IsDetailInfoVisible()
        {
            return this.m_detailInfoRoot.activeSelf;
        }

        public void SetInstanceId(UInt64 id)
        {
            this.m_instanceId = id;
        }

        public UInt64 GetInstanceId()
        {
            return this.m_instanceId;
        }

        public Sprite GetItemIconSprite()
        {
            return this.m_itemIconImage.sprite;
        }

        public virtual MenuItemType GetMenuItemType()
        {
            return MenuItemType.None;
        }

        public virtual string GetMenuItemName()
        {
            return string.Empty;
        }

        public void ShowMenuItemDelay(float delayTime)
        {
            // Expects the state controller to have a state named "PanelOpen".
            var tweens = this.m_menuItemStateCtrl.GetUIStateDescByName("PanelOpen").TweenAnimationList;
            foreach (var tweenMain in tweens)
            {
                // Removes the delay added by the last call before adding the new one. If a tween
                // has base delay d, a call with 0.2 gives d+0.2, and a later call with 0.5 gives
                // d+0.5, not d+0.7.
                tweenMain.delay -= this.m_allTweensPlayDelayTime;
                tweenMain.delay += delayTime;
            }
            this.m_allTweensPlayDelayTime = delayTime;
            // Differs from ShowMenuItemImmediately only in the second argument.
            this.m_menuItemStateCtrl.SetToUIStateExtra("PanelOpen", false, true);
        }

        public void ShowMenuItemImmediately()
        {
            this.m_menuItemStateCtrl.SetToUIStateExtra("PanelOpen", true, true);
        }

        public void HideMenuItem(bool immediate)
        {
        }

        public virtual void SetRemainingTimeInfo(int days, int hours, int minutes, int seconds)
        {
        }

        public virtual void DisableRemainingTimeInfo()
        {
        }

        public virtual void RegistAllEvent()
        {
        }

        public override void Clear()
        {
            this.m_detailInfoRoot.gameObject.SetActive(false);
            base.Clear();
        }

        /// <summary>
        /// Zero until SetInstanceId is called.
        /// </summary>
        private UInt64 m_instanceId;

        /// <summary>
        /// The delay last added to every "PanelOpen" tween, starting at 0; ShowMenuItemDelay needs
        /// it to undo its previous offset.
        /// </summary>
        private float m_allTweensPlayDelayTime;

        public virtual Vector3 GetLossWarningButtonPos()
        {
            return Vector3.zero;
        }

        public virtual Vector2 GetLossWarningButtonSize()
        {
            return Vector2.zero;
        }
    }
}

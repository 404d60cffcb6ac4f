/*
 * Runs a share popup whose root switches between a screenshot state and a preview state. In
 * preview, the captured texture is wrapped in a sprite for the share image, and the button group
 * is set to an internal or external state based on SDKHelper. AutoBind fills the fields from
 * prefab paths. The sprite belongs to this controller: ClearUpData destroys it and clears the
 * image.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using EllaLio.ProjectX.Runtime.SDK;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class DoShareUIController : UIControllerBase

    {
        [AutoBind("./ShareGroup/ShareButtonGroup/QQButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_doShare4QQButton = null;

        [AutoBind("./ShareGroup/ShareButtonGroup/WeiboButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_doShare4WeiBoButton = null;

        [AutoBind("./ShareGroup/ShareButtonGroup/WechatButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_doShare4WeChatFriendButton = null;

        [AutoBind("./ShareGroup/ShareButtonGroup/FaceBookButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_doShare4FaceBookButton = null;

        [AutoBind("./ShareGroup/ShareButtonGroup/TwitterButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_doShare4TwitterButton = null;

        [AutoBind("./ShareGroup/ShareButtonGroup/InstagramButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_doShare4InsButton = null;

        [AutoBind("./ShareGroup/CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_colseButton = null;

        [AutoBind("./ShareGroup/ShareImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image m_screenShootImage = null;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateCtrl = null;

        [AutoBind("./ShareGroup/ShareButtonGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_buttonGroupStateCtrl = null;

        /// <summary>
        /// Created in Update4Preview from the caller's texture and destroyed in ClearUpData.
        /// </summary>
        private Sprite m_sprite;
        /// <summary>
        /// Holds the opposite of SDKHelper.IsForExternal and selects which share-button group state
        /// is shown.
        /// </summary>
        private bool m_isInternal = true;

        public DoShareUIController()
        {

        }

        public void Update4ScreenShoot()
        {
            m_mainStateCtrl.SetToUIStateExtra("ScreenShoot", true);
        }

        public void Update4Preview(Texture2D screenTexture)
        {
            m_mainStateCtrl.SetToUIStateExtra("PreView", true);

            // The rect covers the whole texture with a centred pivot; for example, a 1920×1080
            // texture gives a 1920×1080 sprite.
            m_sprite = Sprite.Create(screenTexture, new Rect(0, 0, screenTexture.width, screenTexture.height), new Vector2(0.5f, 0.5f));
            m_screenShootImage.sprite = m_sprite;

            m_isInternal = !SDKHelper.IsForExternal();
            m_buttonGroupStateCtrl.SetToUIStateExtra(m_isInternal ? "Internal" : "External", false, true);
        }

        public void ClearUpData()
        {
            if (m_sprite != null)
            {
                // Only the sprite is destroyed; the texture passed to Update4Preview is left to
                // its owner.
                UnityEngine.Object.Destroy(m_sprite);
                m_sprite = null;
            }

            // Cleared even when no sprite exists, so the image always ends up empty.
            m_screenShootImage.sprite = null;
        }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
        }
    }
}

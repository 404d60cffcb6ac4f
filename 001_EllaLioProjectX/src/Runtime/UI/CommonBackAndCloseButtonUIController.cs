/*
 * Drives the back-and-close button bar bound from its prefab: it switches between a long-bar
 * layout that shows only the long close button and a short-bar layout with separate back and close
 * buttons, plays open and close transitions through the root state controller, and places the bar
 * on screen. Hiding deactivates the object only after the close transition reports completion, and
 * showing reactivates it before the open transition starts.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonBackAndCloseButtonUIController : UIControllerBase
    {
        #region Prefab Bind Filed

        /// <summary>
        /// Each field is filled by AutoBind from a path relative to the prefab root; "./" binds the
        /// state controller on the root object itself.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit)]
        public CommonUIStateController BackAndCloseUIStateCtrl;

        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit)]
        public Button BackButton;

        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit)]
        public Button CloseButton;

        [AutoBind("./CloseButton_Long", AutoBindAttribute.InitState.NotInit)]
        public Button CloseButtonLong;

        [AutoBind("./LongBarRoot", AutoBindAttribute.InitState.NotInit)]
        public GameObject LongBarRoot;

        [AutoBind("./LongBarRoot/Mask/AnnouncementBarText", AutoBindAttribute.InitState.NotInit)]
        public Text LongAnnouncementText;

        [AutoBind("./ShortBarRoot", AutoBindAttribute.InitState.NotInit)]
        public GameObject ShortBarRoot;

        [AutoBind("./ShortBarRoot/Mask/AnnouncementBarText", AutoBindAttribute.InitState.NotInit)]
        public Text ShortAnnouncementText;

        #endregion

        /// <summary>
        /// State names handed to BackAndCloseUIStateCtrl by the show, hide and Short-mode calls
        /// below.
        /// </summary>
        protected string BackAndCloseUIState_PanelOpen = "PanelOpen";
        protected string BackAndCloseUIState_PanelClose = "PanelClose";

        public enum CommonBackAndCloseUIMode
        {
            Long = 0,
            Short = 1,
        }

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call, so the flag is already true when
            // base.OnBindFiledsCompleted runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

        }

        public void SetUIMode(CommonBackAndCloseUIMode mode)
        {
            // Each case turns its own bar and buttons on and the other layout's off; a value
            // outside the enum matches no case and changes nothing.
            switch (mode)
            {
                case CommonBackAndCloseUIMode.Long:                    
                    LongBarRoot.SetActive(true);
                    CloseButtonLong.gameObject.SetActive(true);
                    BackButton.gameObject.SetActive(false);
                    CloseButton.gameObject.SetActive(false);
                    ShortBarRoot.SetActive(false);
                    break;
                case CommonBackAndCloseUIMode.Short:
                    BackButton.gameObject.SetActive(true);
                    CloseButton.gameObject.SetActive(true);
                    ShortBarRoot.SetActive(true);
                    LongBarRoot.SetActive(false);
                    CloseButtonLong.gameObject.SetActive(false);                    
                    // Only Short mode also jumps the state controller to PanelOpen; Long mode
                    // leaves the current state as it is.
                    BackAndCloseUIStateCtrl.SetToUIStateExtra(BackAndCloseUIState_PanelOpen, false, true, null);
                    break;
            }
        }

        public void StartShowBackAndCloseUIAnimation(Action onShowBackAndCloseUIEnd)
        {
            // The object must be active again here, because the hide path deactivates it at the
            // end of its transition.
            gameObject.SetActive(true);
            BackAndCloseUIStateCtrl.SetToUIStateExtra(BackAndCloseUIState_PanelOpen, false, true, (bo) =>
            {
                if (onShowBackAndCloseUIEnd != null)
                {
                    onShowBackAndCloseUIEnd();
                }                
            });
        }

        public void StartHideBackAndCloseUIAnimation(Action onHideBackAndCloseUIEnd)
        {
            BackAndCloseUIStateCtrl.SetToUIStateExtra(BackAndCloseUIState_PanelClose, false, true, (bo) =>
            {
               if (onHideBackAndCloseUIEnd != null)
               {
                   onHideBackAndCloseUIEnd();
               }
               // Runs after the caller's callback, so that callback still sees the object active.
               gameObject.SetActive(false);
            });
        }

        public void SetPosition(Vector3 position)
        {
            // Sets the world position first, then rewrites the anchored position keeping x and y
            // and forcing z to 0, for example an anchored (120, -40, 35) becomes (120, -40, 0);
            // the cast assumes the transform is a RectTransform.
            this.gameObject.transform.position = position;
            var pos = (this.gameObject.transform as RectTransform).anchoredPosition;
            (this.gameObject.transform as RectTransform).anchoredPosition3D = new Vector3(pos.x, pos.y, 0);
        }
    }
}

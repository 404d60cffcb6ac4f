/*
 * Builds a chat location panel by cloning a prefab from this controller's asset container under
 * its own transform, creating the prefab's controllers and wiring three named buttons on the
 * resulting solar system detail controller. Each button click is re-raised as one of this class's
 * events. The jump and star map events carry the solar system info read back from the detail
 * controller when the click happens, while the background event carries nothing.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.Resource;
    using EllaLio.ZendaNex.Runtime.UI;
    using EllaLio.ProjectX.Common;
    using System;
    using UnityEngine;

    public class ChatLocationInfoUIController : UIControllerBase
    {
        public StarMapSSDetailInfoWndUIController locationInfoCtrl;
        private const string prefabName = "ChatLocationPanelPrefab";

        public event Action<GDBSolarSystemInfo> EventOnSSDetailInfoWnd_JumpButtonClick;

        public event Action<GDBSolarSystemInfo> EventOnSSDetailInfoWnd_EnterStarMapForSSButtonClick;

        public event Action EventOnBGButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            // The literal is the same text as prefabName, so the container must hold an asset
            // under exactly that name.
            GameObject assetInContainer = base.GetAssetInContainer<GameObject>("ChatLocationPanelPrefab");
            GameObject locationInfoObj = GameObject.Instantiate(assetInContainer);
            // Passing false keeps the prefab's local position, rotation and scale relative to the
            // new parent instead of preserving its world placement.
            locationInfoObj.transform.SetParent(base.transform, false);
            // Controllers are created on the clone before the detail controller is looked up and
            // its buttons are bound.
            PrefabControllerCreater.CreateAllControllers(locationInfoObj);
            this.locationInfoCtrl = locationInfoObj.GetComponent<StarMapSSDetailInfoWndUIController>();
            // Buttons are bound by string names, which must match the names the detail controller
            // knows; the handler receives the clicked controller, which is ignored here.
            this.locationInfoCtrl.SetButtonClickListener("m_watchStarMapButton", new Action<UIControllerBase>(this.OnSSDetailInfoWnd_EnterStarMapForSSButtonClick));
            this.locationInfoCtrl.SetButtonClickListener("m_jumpButton", new Action<UIControllerBase>(this.OnSSDetailInfoWnd_JumpButtonClick));
            this.locationInfoCtrl.SetButtonClickListener("m_backgroundButton", new Action<UIControllerBase>(this.OnBGButtonClick));
        }

        private void OnBGButtonClick(UIControllerBase ctrl)
        {
            // With no subscriber the click is simply dropped.
            if (this.EventOnBGButtonClick != null)
            {
                this.EventOnBGButtonClick();
            }
        }

        private void OnSSDetailInfoWnd_EnterStarMapForSSButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnSSDetailInfoWnd_EnterStarMapForSSButtonClick != null)
            {
                // The info is read when the click happens, so it is whatever SetSolarSystemInfo
                // last stored on the detail controller.
                this.EventOnSSDetailInfoWnd_EnterStarMapForSSButtonClick(this.locationInfoCtrl.GetSolarSystemInfo());
            }
        }

        private void OnSSDetailInfoWnd_JumpButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnSSDetailInfoWnd_JumpButtonClick != null)
            {
                this.EventOnSSDetailInfoWnd_JumpButtonClick(this.locationInfoCtrl.GetSolarSystemInfo());
            }
        }
    }
}

using System;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The loss warning window: its panel shows the "Danger" or "Safety" text and sits where the
    /// task puts it; the full-screen background closes it.
    /// </summary>
    public class LossWarningWindowUIController : UIControllerBase
    {
        [AutoBind("./BGButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_bgButton;
        [AutoBind("./Panel", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_panelTrans;
        [AutoBind("./Panel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_panelStateCtrl;

        public event Action EventOnCloseButtonClick;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            SetButtonClickListener(nameof(m_bgButton), OnBGButtonClick);
        }

        public void ShowWindow(bool isDanger, Vector3 worldPos)
        {
            m_panelTrans.position = worldPos;
            m_panelStateCtrl.SetToUIStateExtra(isDanger ? "Danger" : "Safety");
        }

        private void OnBGButtonClick(UIControllerBase ctrl)
        {
            if (EventOnCloseButtonClick != null)
            {
                EventOnCloseButtonClick();
            }
        }
    }
}

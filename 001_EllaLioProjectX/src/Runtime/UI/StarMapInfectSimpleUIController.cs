/*
 * Shows a compact infection readout whose button click is re-raised as
 * EventOnInfectInfoButtonClick. Callers toggle the whole object's visibility and push in the
 * progress value, which is shown as a truncated percentage.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using System;
    using UnityEngine.UI;

    public class StarMapInfectSimpleUIController : UIControllerBase
    {
        public event Action EventOnInfectInfoButtonClick;
        [AutoBind("./InfectProgress", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_infectProgressText;
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_infectInfoButton;

        protected override void OnBindFiledsCompleted()
        {
            base.SetButtonClickListener("m_infectInfoButton", new Action<UIControllerBase>(this.OnInfectInfoButtonClick));
            base.OnBindFiledsCompleted();
        }

        public void ShowOrHideInfectSimpleUI(bool isShow)
        {
            // This activates or deactivates the entire game object, not just its children.
            base.gameObject.SetActive(isShow);
        }

        public void SetInfectSimpleUIInfo(float infectProgress)
        {
            // The value is truncated with no lower bound: 0.257 gives "25%" and 0.004 gives "0%".
            this.m_infectProgressText.text = $"{((int) (infectProgress * 100f))}%";
        }

        private void OnInfectInfoButtonClick(UIControllerBase ctrl)
        {
            Action eventOnInfectInfoButtonClick = this.EventOnInfectInfoButtonClick;
            if (eventOnInfectInfoButtonClick != null)
            {
                eventOnInfectInfoButtonClick();
            }
        }
    }
}

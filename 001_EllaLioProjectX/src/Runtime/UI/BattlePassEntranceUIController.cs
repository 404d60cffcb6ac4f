/*
 * Holds the entrance panel's bound widgets: the root state controller, the remaining-time text,
 * the continue button and a background image bound as a button. BattlePassEntranceTask sets the
 * text and state and hooks both buttons.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using UnityEngine;
    using UnityEngine.UI;
    using EllaLio.ZendaNex.Runtime.UI;

    public class BattlePassEntranceUIController : UIControllerBase
    {
        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelUIStateCtr;
        [AutoBind("./TimeGroup/TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeText;
        [AutoBind("./ContinueButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ContinueButton;
        [AutoBind("./BlackBGImage", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx BGButton;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
        }
    }
}

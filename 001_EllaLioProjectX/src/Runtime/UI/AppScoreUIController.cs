/*
 * Shows or hides an app score panel by switching the root state controller between "Show" and
 * "Close" states, and exposes its close and confirm buttons for other code to wire up.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class AppScoreUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController AppScoreStateCtrl;

        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CloseButton;

        [AutoBind("./ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ConfirmButton;
        
        public void ShowAppScorePanel(bool isShow)
        {
            // Any false value maps to "Close", so the panel has only these two states.
            string stateName = isShow ? "Show" : "Close";
            AppScoreStateCtrl.SetToUIStateExtra(stateName, false, false, null);
        }
        
        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
        }
    }
}

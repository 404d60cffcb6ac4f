/*
 * Shows a confirmation panel with continue and stop buttons and a time label. Show writes the
 * given time string and then moves the root state controller to "Show". Hide moves it to "Close".
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using UnityEngine.UI;

    public sealed class GuildFlagShipUnpackConfirmUIController : UIControllerBase
    {
        [AutoBind("./ButtonGroup/GoOnButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx GoOnButton;
        [AutoBind("./ButtonGroup/StopButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx StopButton;
        [AutoBind("./TimeText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TimeText;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController PanelUIStateController;

        protected override void OnBindFiledsCompleted()
        {
            // The flag is set before the base call so it is already in place when the base
            // completion step runs.
            base.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        public void Show(string timeStr)
        {
            this.TimeText.text = timeStr;
            // The text is written before the state change, so the panel appears with the new time.
            // Show always passes false for immediate completion, so the transition always plays.
            this.PanelUIStateController.SetToUIStateExtra("Show", false, true, null);
        }

        public void Hide(bool immediateComplete = false)
        {
            // Passing true skips the close transition and finishes at once. The default plays it.
            this.PanelUIStateController.SetToUIStateExtra("Close", immediateComplete, true, null);
        }
    }
}

/*
 * Backs the star-map infection final-battle panel. Once its fields are bound, clicks on the jump
 * button are raised as EventOnJumpToFinalBattleButtonClick for outside handlers.
 * CreateInfectFinalBattleWindowProcess wraps the root controller's "Show" or "Close" state as a
 * UIProcess for callers to run.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
    using EllaLio.ZendaNex.Runtime.Prefab;
    using EllaLio.ZendaNex.Runtime.UI;
    using System;

    public class StarMapInfectFinalBattleUIController : UIControllerBase
    {
        public event Action EventOnJumpToFinalBattleButtonClick;
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        [AutoBind("./InfectInfoRoot/InfectFinalBattleInfoRoot/JumpToFinalBattleButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_jumpToFinalBattleButton;

        protected override void OnBindFiledsCompleted()
        {
            // The field must already be bound when this runs, because the listener is found
            // through the field's name.
            base.SetButtonClickListener("m_jumpToFinalBattleButton", new Action<UIControllerBase>(this.OnJumpToFinalBattleButtonClick));
            base.AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        private void OnJumpToFinalBattleButtonClick(UIControllerBase ctrl)
        {
            // Reading the event into a local keeps the null check and the invocation on the same
            // delegate instance.
            Action eventOnJumpToFinalBattleButtonClick = this.EventOnJumpToFinalBattleButtonClick;
            if (eventOnJumpToFinalBattleButtonClick != null)
            {
                eventOnJumpToFinalBattleButtonClick();
            }
        }

        public UIProcess CreateInfectFinalBattleWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState = true, UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            // isShow picks the "Show" or "Close" state for the one effect entry. The remaining
            // flags and the exec mode go to the factory unchanged.
            UIPlayingEffectInfo[] playEffectInfos = new UIPlayingEffectInfo[] { new UIPlayingEffectInfo(this.m_stateCtrl, !isShow ? "Close" : "Show", immediateComplete, allowToRefreshSameState) };
            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, playEffectInfos);
        }
    }
}

/*
 * Exposes the invasion notification window's state controller and its cancel and confirm buttons,
 * bound by path, to InvasionNotificationUITask. CreateMainWindownEffectInfo wraps the state
 * controller in an effect that plays the "Show" state, or "Close" when isShow is false.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class InvasionNotificationUIController : UIControllerBase
    {
        [AutoBind("", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_windowStateCtrl;

        [AutoBind("./DetailPanel/CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx CancelButton;

        [AutoBind("./DetailPanel/ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx ConfirmButton;

        public UIPlayingEffectInfo CreateMainWindownEffectInfo(bool isShow = true)
        {
            return new UIPlayingEffectInfo(m_windowStateCtrl, isShow ? "Show" : "Close", false,
                false);
        }
    }
}

/*
 * Wraps the scene mask prefab's root state controller, returning a parallel UI process that plays
 * its "In" state to show the mask or "Out" to hide it.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SceneAnimationMaskUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_uiStateCtrl;

        public UIProcess CreateMainUICtrl(bool isShow)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel, new UIPlayingEffectInfo[]
            {
                new UIPlayingEffectInfo(m_uiStateCtrl,isShow?"In":"Out",false,false)
            });
        }
    }
}

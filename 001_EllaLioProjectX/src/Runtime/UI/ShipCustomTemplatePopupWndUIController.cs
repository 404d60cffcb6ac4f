/*
 * Plays a popup window's open or close animation by building a UI process that switches
 * m_panelStateCtrl to the "PanelOpen" or "PanelClose" state.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// ShipCustomTemplatePopupWndUIController
    /// </summary>
    public class ShipCustomTemplatePopupWndUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_panelStateCtrl;

        /// <summary>
        /// The caller runs the returned process. immediateComplete and allowToRefreshSameState pass
        /// straight into the effect info, and mode defaults to Parallel.
        /// </summary>
        public UIProcess CreatePopupWndWindowProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState,
            UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(
                mode,
                new UIPlayingEffectInfo(
                    m_panelStateCtrl,
                    isShow ? m_uiStatePanelOpen : m_uiStatePanelClose,
                    immediateComplete,
                    allowToRefreshSameState));
        }

        /// <summary>
        /// State names looked up on m_panelStateCtrl.
        /// </summary>
        protected static string m_uiStatePanelOpen = "PanelOpen";
        protected static string m_uiStatePanelClose = "PanelClose";
    }
}

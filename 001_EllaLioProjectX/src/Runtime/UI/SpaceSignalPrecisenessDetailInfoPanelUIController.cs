/*
 * Places a space signal precision detail panel and opens or closes it by switching the root state
 * controller between PanelOpen and PanelClose.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;

using UnityEngine;
using UnityEngine.UI;
using EllaLio.ProjectX.Common;
using EllaLio.ZendaNex.Runtime.Prefab;

namespace EllaLio.ProjectX.Runtime.UI
{
    public sealed class SpaceSignalPrecisenessDetailInfoPanelUIController : UIControllerBase
    {
        const string StateClose = "PanelClose";
        const string StateOpen = "PanelOpen";

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_stateCtrl;
        
        [AutoBind("./BgButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button m_backGroundButton;
        
        [AutoBind("./FrameImage", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_panelRoot;

        /// <summary>
        /// Returns a parallel process, for the caller to run, that plays PanelOpen or PanelClose on
        /// m_stateCtrl.
        /// </summary>
        public UIProcess GetSpaceSignalPrecisenessDetailInfoPanelUIProcess(bool isShow,
            bool immediateComplete = false, bool allowToRefreshSameState = false)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_stateCtrl, isShow ? StateOpen : StateClose, immediateComplete,
                    allowToRefreshSameState));
        }

        /// <summary>
        /// Places the frame at a world position, then rewrites its local position with only x and
        /// y. The two-argument Vector3 sets local z to 0, so the frame stays in its parent's plane
        /// whatever depth panelPos carried.
        /// </summary>
        public void SetPanelPos(Vector3 panelPos)
        {
            m_panelRoot.position = panelPos;
            m_panelRoot.localPosition = new Vector3(m_panelRoot.localPosition.x,m_panelRoot.localPosition.y);
        }
    }
}

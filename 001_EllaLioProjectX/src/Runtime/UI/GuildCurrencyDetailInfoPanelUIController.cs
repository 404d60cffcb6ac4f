/*
 * Drives a small tip panel that describes one of three guild currencies. The owner shows or closes
 * the panel through the process from GetGuildCurrencyDetailInfoPanelUIProcess, and calls one of
 * the three Update methods to pick the description and place it. Each of those passes its own
 * state name to ShowDetail.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The guild wallet's currency detail tip: the description of the information points, the
    /// tactical points or the trade money, placed at the detail button it was opened from; a
    /// click on its background closes it.
    /// </summary>
    public class GuildCurrencyDetailInfoPanelUIController : UIControllerBase
    {
        private const string StateShow = "Show";
        private const string StateClose = "Close";
        private const string StateInformationPoint = "InformationPoint";
        private const string StateTacticalPoint = "TacticalPoint";
        private const string StateTradeMoney = "TradeMoney";

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_panelStateCtrl;
        [AutoBind("./BackGroundButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button BackGroundButton;
        /// <summary>
        /// DetailGroup is bound twice: its RectTransform is moved, and its state controller picks
        /// which currency's text shows.
        /// </summary>
        [AutoBind("./DetailGroup", AutoBindAttribute.InitState.NotInit, false)]
        public RectTransform m_detailRoot;
        [AutoBind("./DetailGroup", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_detailStateCtrl;

        /// <summary>
        /// The caller starts the returned process; immediateComplete and allowToRefreshSameState go
        /// straight into the effect info.
        /// </summary>
        public UIProcess GetGuildCurrencyDetailInfoPanelUIProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState)
        {
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_panelStateCtrl, isShow ? StateShow : StateClose, immediateComplete, allowToRefreshSameState));
        }

        public void UpdateInformationPointDetail(Vector3 worldPos)
        {
            ShowDetail(StateInformationPoint, worldPos);
        }

        public void UpdateTacticalPointDetail(Vector3 worldPos)
        {
            ShowDetail(StateTacticalPoint, worldPos);
        }

        public void UpdateTrdeMoneyDetail(Vector3 worldPos)
        {
            ShowDetail(StateTradeMoney, worldPos);
        }

        private void ShowDetail(string state, Vector3 worldPos)
        {
            m_detailStateCtrl.SetToUIStateExtra(state, false, true);
            // The value is a world position, so a button's transform.position can be passed with
            // no conversion to local space.
            m_detailRoot.position = worldPos;
        }
    }
}

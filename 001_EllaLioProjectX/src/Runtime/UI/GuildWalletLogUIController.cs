/*
 * Shows the guild wallet log window's frame. GetMainUIProcess wraps its open or close in a
 * parallel state-effect process for the caller to run. SetLogTypeActive marks one of the three tab
 * buttons selected. UpdateMoney writes the two money amounts as unit strings. The back and tab
 * buttons are only bound here; this class adds no click listeners to them.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The guild wallet log window's frame: its open and close, the three log tabs (trade
    /// money, tactical points, information points) and the player's own money.
    /// </summary>
    public class GuildWalletLogUIController : UIControllerBase
    {
        private const string StateShow = "Show";
        private const string StateClose = "Close";
        private const string StateSelected = "Select";
        private const string StateNormal = "Normal";

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_mainStateCtrl;
        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button BackButton;
        [AutoBind("./TabGroup/TradeMoneyButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button TradeMoneyButton;
        /// <summary>
        /// Each tab's button and its state controller are bound from the same node, so a tab's
        /// click and its selected look sit on one object.
        /// </summary>
        [AutoBind("./TabGroup/TradeMoneyButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController TradeMoneyTabStateCtrl;
        [AutoBind("./TabGroup/TacticalPointButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button TacticalPointButton;
        [AutoBind("./TabGroup/TacticalPointButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController TacticalPointTabStateCtrl;
        [AutoBind("./TabGroup/InformationPointButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button InformationPointButton;
        [AutoBind("./TabGroup/InformationPointButton", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController InformationPointTabStateCtrl;
        [AutoBind("./MoneyGroup/BindMoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text BindMoneyText;
        [AutoBind("./MoneyGroup/TradeMoneyText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TradeMoneyText;

        protected override void OnBindFiledsCompleted()
        {
            // Set before the base call, so it is in effect while the base binding completes.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();
        }

        public UIProcess GetMainUIProcess(bool isShow, bool immediateComplete, bool allowToRefreshSameState)
        {
            // The process is built, not run. immediateComplete and allowToRefreshSameState pass
            // unchanged into the effect info.
            return UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo(m_mainStateCtrl, isShow ? StateShow : StateClose, immediateComplete, allowToRefreshSameState));
        }

        /// <summary>
        /// The tab of the log type shows selected, the others not.
        /// </summary>
        public void SetLogTypeActive(GuildWalletLogUITask.LogTabType logTabType)
        {
            // Each tab is set on every call, so the previous selection is cleared. A logTabType
            // matching none of the three leaves all tabs Normal.
            TradeMoneyTabStateCtrl.SetToUIStateExtra(logTabType == GuildWalletLogUITask.LogTabType.TradeMoney ? StateSelected : StateNormal, false, true);
            TacticalPointTabStateCtrl.SetToUIStateExtra(logTabType == GuildWalletLogUITask.LogTabType.TacticalPoint ? StateSelected : StateNormal, false, true);
            InformationPointTabStateCtrl.SetToUIStateExtra(logTabType == GuildWalletLogUITask.LogTabType.InformationPoint ? StateSelected : StateNormal, false, true);
        }

        public void UpdateMoney(ulong bindMoney, ulong tradeMoney)
        {
            // Both amounts go through ConvertCountToUnitString, so the text shows its formatted
            // result rather than the raw ulong.
            BindMoneyText.text = StringFormatUtil.ConvertCountToUnitString(bindMoney);
            TradeMoneyText.text = StringFormatUtil.ConvertCountToUnitString(tradeMoney);
        }
    }
}
